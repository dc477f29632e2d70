/*
 * Provides operational-unit lookups, either every unit or those of one organization, by delegating
 * to a data-access object and returning its DataSet unchanged.
 */
using System.Data;
using Jalrevik.UsrInterface;
using ResourceAccess.UsrManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class UoInterfaceNET : IUofInterface 
    {
        #region "Variables privadas"
        private UoDAC oUoDAC;
        #endregion "Variables privadas"

        #region "UoGetAll"
        public DataSet UoGetAll()
        {
            // Each call builds its own UoDAC and overwrites the field, so the two methods share no
            // data between calls.
            oUoDAC = new UoDAC();
            return oUoDAC.GetAll();
        }



        /// <summary>
        /// Consultar todas las unidades operativas  de una organizacion
        /// </summary>
        /// <param name="pOrgId"></param>
        /// <returns></returns>
        public DataSet UoGetAllByOrg(string pOrgId)
        {
            oUoDAC = new UoDAC();
            return oUoDAC.GetUoByOrgId(pOrgId);
        }
        #endregion "UoGetAll"
    }
}
