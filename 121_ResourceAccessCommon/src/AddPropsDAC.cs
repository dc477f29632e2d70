using System;
using JALREVIK.BPMSuite.Common;
using Elrevio.LorneZa.Helpers;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ResourceAccess.Common.Interfaces;
using ResourceAccess.Common;

namespace ResourceAccess.Common
{
    /// <summary>
    /// Data Access Class to for AddPropDAC.
    /// </summary>
    public class AddPropsDAC : IAddProps
    {
        /// <summary>
        /// Get the value of profile addProp
        /// </summary>
        /// <param name="pPrfId">Profile Id</param>
        /// <param name="pGroupId">Group Id</param>
        /// <param name="pItemId">Item Id</param>
        /// <returns>Return all AddProp's profile</returns>
        public DataSet AddPropPrfGetOne(string pPrfId, string pGroupId, string pItemId)
        {
            // Any failure from the stored procedure call is rethrown as a plain Exception whose
            // message carries the full text of the original, stack trace included, so callers can
            // only tell causes apart by message.
            try
            {
                // The three arguments are passed in order as the procedure's parameters;
                // reordering them here changes which value lands in which parameter.
                return DataHelper.SPExecuteDataSet(EService.SSO_SECURITY,
                    "USR_PF_GetAllAddPropsByProfId_GrpId_ItemId", pPrfId, pGroupId, pItemId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener el valor de una propiedad adicional de un perfil. " + ex.ToString());
            }
        }
        /// <summary>
        /// Gets the add prop default.
        /// </summary>
        /// <param name="pGroupId">The p group identifier.</param>
        /// <param name="pItemId">The p item identifier.</param>
        /// <returns></returns>
        public DataSet AddPropDefGetOne(string pGroupId, string pItemId)
        {
            // Same wrapping as the profile lookup: any failure becomes a plain Exception with the
            // original text appended.
            try
            {
                // Only group and item are passed, so this reads the group default and is not tied
                // to any profile or user.
                return DataHelper.SPExecuteDataSet(EService.SSO_SECURITY,
                    "USR_US_GetAddDefPropByGrpByItem", pGroupId, pItemId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener el valor por defecto de una propiedad adicional de un grupo. " + ex.ToString());
            }
        }
        /// <summary>
        /// Get the value of user addProp
        /// </summary>
        /// <param name="pUsrId">User Id</param>
        /// <param name="pGroupId">Group Id</param>
        /// <param name="pItemId">Item Id</param>
        /// <returns>Return all AddProp's user</returns>
        public DataSet AddPropUsrGetOne(string pUsrId, string pGroupId, string pItemId)
        {
            // Any failure becomes a plain Exception with the original text appended.
            try
            {
                // The procedure name is written in square brackets here, unlike the other two
                // calls in this class.
                return DataHelper.SPExecuteDataSet(EService.SSO_SECURITY, "[USR_US_GetOneAddPropByUsrByGrpByItem]", pUsrId, pGroupId, pItemId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener la propiedad adicional de un usuario. " + ex.ToString());
            }
        }
    }
}
