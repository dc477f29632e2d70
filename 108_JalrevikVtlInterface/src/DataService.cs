using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.VtlInterface
{
	/// <summary>
	///	DataService class for secure Verticals of BPM Suite
	/// </summary>
	internal class DataService
	{
		#region VerticalizationService

        #region VTL_US_GetAllVerticalsByUser
        /// <summary>
        /// This method execute the SP called VTL_US_GetAllVerticalsByUser.
        /// This SP return all verticals authorized to a User
        /// </summary>
        /// <returns>IDataReader</returns>
        public IDataReader VTL_US_GetAllVerticalsByUser(string pUsrId)
        {
            // Every failure is rethrown as a plain Exception whose message carries the full text
            // of the inner exception, stack trace included. The caller owns the returned reader
            // and must dispose it.
            try
            {
                // The reader comes from the User service connection. Its rows must carry
                // VerticalId, UsrId, UsrType and Validate, because
                // IsVerticalsAssignedCorruptedByOneUser reads those columns.
                return DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.User,
                    "VTL_US_GetAllVerticalsByUser",
                    pUsrId);
            }
            catch(Exception e)
            {
                throw new Exception("Error: problemas al intentar obtener verticales para un usuario.\n\r" + 
                                    "Detalle: " + e.ToString());
            }	
        }
        #endregion

        #region VTL_US_GetAllProcessByVertical

        /// <summary>
        /// This method retrives all process of one vertical
        /// </summary>
        /// <returns>IDataReader</returns>
        public IDataReader VTL_US_GetAllProcessByVertical(int piVerticalId)
        {
            try
            {
                // Only the row count of this reader is used, as the number of processes already
                // stored under the vertical.
                return DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.User,
                    "VTL_US_GetAllProcessByVerticalId",
                    piVerticalId);
            }
            catch(Exception e)
            {
                throw new Exception("Error: problemas al intentar obtener los procesos de un vertical.\n\r" + 
                    "Detalle: " + e.ToString());
            }	
        }
        #endregion

        #region VTL_US_GetAllVerticalsAndProcess

        /// <summary>
        /// This method retrives all verticals with yours process
        /// </summary>
        /// <returns>IDataReader</returns>
        public IDataReader VTL_US_GetAllVerticalsAndProcess()
        {
            try
            {
                // The rows must carry VerticalId, PngId, VersionId and Validate for the
                // per-process validation check.
                return DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.User,
                    "VTL_US_GetAllVerticalsByBusinessProcess");
            }
            catch(Exception e)
            {
                throw new Exception("Error: problemas al intentar obtener verticales y sus procesos.\n\r" + 
                    "Detalle: " + e.ToString());
            }	
        }
        #endregion

        #region VTL_PF_GetVerticalsProfilesBySecondaryUser

        /// <summary>
        /// This method retrives the verticals and profiles asociated to secondary users
        /// </summary>
        /// <returns>IDataReader</returns>
        public IDataReader VTL_PF_GetVerticalsProfilesBySecondaryUser()
        {
            try
            {
                // The rows must carry VerticalId, ProfId and Validate. Duplicate removal in
                // GetAllVerticalsProfilesBySecondaryUsers expects rows with the same VerticalId to
                // arrive next to each other.
                return DataHelper.SPExecuteDataReader(Elrevio.LorneZa.Helpers.Data.EService.User,
                    "VTL_PF_GetVerticalsProfilesBySecondaryUser");
            }
            catch(Exception e)
            {
                throw new Exception("Error: problems when trying to return the verticals and profiles asociated to secondary users.\n\r" + 
                    "Detail: " + e.ToString());
            }	
        }
        #endregion

        #endregion
    }
}
