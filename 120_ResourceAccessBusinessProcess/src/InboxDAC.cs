using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;

namespace ResourceAccess.BusinessProcess
{
	/// <summary>
	/// Inbox queries. InboxGet and ActivityInboxGetCount use the connection string supplied by the
	/// caller; InboxsDefinitionGet always uses EService.Engine.
	/// </summary>
	public class InboxDAC:  IInbox
    {
        //*******************************************************************************************************************
        public DataSet InboxGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int plngPngId, int plngVersionId,
            int plngSubProId, int plngActId, int plngInsId, string pSqlFilter, int plngISPAState, int plngInsTop, int plngInsWhere,
            int plngInsOrder, int plngInsDirection, int pStartRowIndex, bool pUseHistorical, bool pLastPage, string pszConnectionString,
            DateTime? pdtISPADate)
        {
            try
            {
                // The procedure's parameter order differs from this method's signature: plngInsId
                // goes after plngISPAState, and pdtISPADate goes last. Keep this order if either
                // list changes.
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_InboxGet]", pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId,
                    plngPngId, plngVersionId, plngSubProId, plngActId, pSqlFilter, plngISPAState, plngInsId, plngInsTop, plngInsWhere,
                    plngInsOrder, plngInsDirection, pStartRowIndex, pUseHistorical, pLastPage, pdtISPADate);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_InboxGet]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método que calcula los inboxes que deberían haber para una organización, unidad organizativa, perfil y usuario determinado
        /// </summary>
        /// <param name="pstrOrgId">Id de la organización</param>
        /// <param name="pstrUoId">Id de la unidad organizativa</param>
        /// <param name="pstrPrfId">Id del perfil</param>
        /// <param name="pstrUsrId">Usuario de red</param>
        /// <returns>El resultado será la vista de la definición de las bandejas</returns>
        public DataSet InboxsDefinitionGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId)
        {
            try
            {
                // Calls the procedure whose name ends in "2"; the name is not built from the
                // method name.
                return DataHelper.SPExecuteDataSet(EService.Engine, "[BPI_EN_InboxsDefinitionGet2]", pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_InboxsDefinitionGet2]. " + ex.ToString());
            }
        }

        //*******************************************************************************************************************
        /// <summary>
        /// Método que nos devuelve el número de instancias worklist para un actividad específica según los
        /// filtros establecidos
        /// </summary>
        public DataSet ActivityInboxGetCount(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int plngPngId,
            int plngVersionId, int plngSubProId, int plngActId, string pSqlFilter, string pszConnectionString)
        {

            try
            {
                // The two trailing nulls fill the procedure's extra positional parameters.
                // Removing them changes the number of arguments sent.
                return DataHelper.SPExecuteDataSet(pszConnectionString, "[BPI_EN_ActivityInboxGetCount]", pstrOrgId, pstrUoId, pstrPrfId,pstrUsrId,
                    plngPngId, plngVersionId, plngSubProId, plngActId, pSqlFilter, null, null);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al llamar a [BPI_EN_ActivityInboxGetCount]. " + ex.ToString());
            }

        }
    }
}
