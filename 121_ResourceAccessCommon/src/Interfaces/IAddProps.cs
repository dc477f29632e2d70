using Microsoft.Practices.EnterpriseLibrary.Data;

namespace ResourceAccess.Common.Interfaces
{
    /// <summary>
    /// Interface's Addprops
    /// </summary>
    public interface IAddProps
    {
        /// <summary>
        /// Get value's addProp from profile
        /// </summary>
        /// <param name="pPrfId">Profile's Id</param>
        /// <param name="pGroupId">Group's Id</param>
        /// <param name="pItemId">Item's Id</param>
        /// <returns>Return addProps's profile</returns>
        System.Data.DataSet AddPropPrfGetOne(string pPrfId, string pGroupId, string pItemId);
        /// <summary>
        /// Gets the add prop default.
        /// </summary>
        /// <param name="pGroupId">The p group identifier.</param>
        /// <param name="pItemId">The p item identifier.</param>
        /// <returns></returns>
        System.Data.DataSet AddPropDefGetOne(string pGroupId, string pItemId);
        /// <summary>
        /// Get value's addProp from user
        /// </summary>
        /// <param name="pUsrId">User's Id</param>
        /// <param name="pGroupId">Group's Id</param>
        /// <param name="pItemId">Item's Id</param>
        /// <returns>Return addProps's user</returns>
        System.Data.DataSet AddPropUsrGetOne(string pUsrId, string pGroupId, string pItemId);
    }
}
