/*
 * Reads and writes Uo data for the USR_Manager service through DataHelper stored-procedure calls.
 * Reads return the procedure's result as a DataSet, while the add and update calls run a non-query
 * and return nothing. Every method turns any failure into a plain Exception. That message names
 * the procedure and holds the original exception's full text, with no inner exception attached.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using ResourceAccess.UsrManager.Interfaces;

namespace ResourceAccess.UsrManager
{
    public class UoDAC : IUo
    {
        /// <summary>
        /// Not declared on IUo, so it is reachable only through the concrete class.
        /// </summary>
        public DataSet GetAll()
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_UO_GetAll]");

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_UO_GetAll]. " + ex.ToString());
            }
        }
        public DataSet GetUoByOrgId(string pOrgId)
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_UO_GetAllByOrg]", pOrgId);

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_UO_GetAllByOrg]. " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs the add procedure without reading a result, and no duplicate check is made here
        /// before the call.
        /// </summary>
        public void UsrAddByUo(string pOrgId, string pUoId, string pUsrId, Boolean pActivo)
        {
            try
            {
                // Arguments are passed by position, so their order of org, Uo, user and active
                // flag must match the procedure's parameters.
                DataHelper.SPExecuteNonQuery(EService.USR_Manager, "[USR_UO_UsrAddByUo]",pOrgId, pUoId, pUsrId, pActivo);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_UO_UsrAddByUo]. " + ex.ToString());
            }
        }

        public void UsrUpdateByUo(string pOrgId, string pUoId, string pUsrId, Boolean pActivo)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(EService.USR_Manager, "[USR_UO_UsrUpdateByUo]", pOrgId, pUoId, pUsrId, pActivo);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_UO_UsrUpdateByUo]. " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the procedure's DataSet unchanged, so callers must read its rows to decide
        /// whether the user is assigned.
        /// </summary>
        public DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId)
        {
            try
            {
                DataSet lDsResult;

                lDsResult = DataHelper.SPExecuteDataSet(EService.USR_Manager, "[USR_UT_ValidateUsersIsAssignedToOrgUo]", pOrgId, pUoId, pUsrId);

                return lDsResult;
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [USR_UT_ValidateUsersIsAssignedToOrgUo]. " + ex.ToString());
            }
        }
    }
}
