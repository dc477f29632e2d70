/*
 * Gates WCF service calls and turns failures into SOAP faults for the services built on it.
 * CheckServiceState, the two request checks and ManejoException each raise a FaultException when
 * something is wrong. The fault text comes from GetString, which reads localized resources and
 * fills LanguageId from configuration the first time it is null. LanguageId is therefore state
 * kept by the instance and shared by every fault message it produces. The public ValidateSession
 * overload instead returns a bool from the stored session row and throws nothing itself.
 */
using System;
using System.Data;
using System.ServiceModel;
using System.Text;
using BusinessEntities.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.Common.Factories;
using Microsoft.Practices.EnterpriseLibrary.Data;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using ResourceAccess.Common;
using JALREVIK.BPMSuite.Services.ServicesControlPanelInterface;
using System.Net.Configuration;
using System.Globalization;
using System.Configuration;
using System.Xml.Serialization;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.Common.Properties;

namespace ServiceInterface.Common
{
    public abstract class JalrevikServiceBase
    {
        /// <summary>
        /// Chooses the culture in GetString. When it is null, it is set from the DefaultLanguage
        /// app setting and kept for later calls.
        /// </summary>
        public string LanguageId { get; set; }

        public JalrevikServiceBase()
        { }

        /// <summary>
        /// The service flag is tested before the method flag. A disabled service therefore reports
        /// SERVICE_INACTIVE even when its method is also off.
        /// </summary>
        protected void CheckServiceState(
           string szServiceName,
           string szMethodName)
        {
            if (!Engine.GetServiceState(szServiceName))
                throw new FaultException(
                          this.GetString("SERVICE_INACTIVE"),
                          new FaultCode("ServiceInactive"));
            if (!Engine.GetMethodState(szServiceName, szMethodName))
                throw new FaultException(
                          this.GetString("OPERATION_INACTIVE"),
                          new FaultCode("OperationInactive"));
        }

        protected void LogServiceActivity(
            DateTime dtStartTime,
            RequestBase request,
            ResponseBase response)
        {
        }

        /// <summary>
        /// The token check also receives the remote IP address and may rewrite the user id through
        /// ref. That id is stored back on the request, so later checks such as
        /// ValidateUserOrgUoProf use it.
        /// </summary>
        protected void ValidateSession(
          AuthenticatedRequestBase request)
        {
            AuthenticationBL oAuthentication =
              AuthenticationFactory.Create(request.LanguageId);
            string szUsrId = request.UsrId;

            oAuthentication.CheckToken(request.SessionToken,
              GetRemoteIPAddress(), ref szUsrId);

            request.UsrId = szUsrId;
        }

        /// <summary>
        /// Rejects the first empty id, in the order OrgId, UoId, ProfId. It then asks the
        /// authentication logic whether the request's user holds that combination.
        /// </summary>
        protected void ValidateUserOrgUoProf(
            OrgUoProfRequestBase request)
        {
            if (string.IsNullOrEmpty(request.OrgId))
                throw new FaultException(
                  this.GetString("MISSING_PARAMETER", "OrgId"),
                  new FaultCode("InvalidParameter"));
            if (string.IsNullOrEmpty(request.UoId))
                throw new FaultException(
                  this.GetString("MISSING_PARAMETER", "UoId"),
                  new FaultCode("InvalidParameter"));
            if (string.IsNullOrEmpty(request.ProfId))
                throw new FaultException(
                  this.GetString("MISSING_PARAMETER", "ProfId"),
                  new FaultCode("InvalidParameter"));
            if (!AuthenticationFactory.Create(request.LanguageId).
              CheckOrgUoProfUserExists(request.UsrId,
                request.ProfId, request.UoId, request.OrgId))
                throw new FaultException(
                      this.GetString("INVALID_ORGUOPROF"),
                      new FaultCode("InvalidOrgUoProf"));
        }

        /// <summary>
        /// Accepts the latest session for the GUID only when the row's GUID matches, its DueDate is
        /// after the local time now, and its UsrId equals pszUsrId ignoring case. No row, or a null
        /// GUID or UsrId, yields false.
        /// </summary>
        public bool ValidateSession(string pszUsrId, string pszGUID)
        {
            bool bIsValid = false;
            DataTable dtToken;

            dtToken = ServiceDAC.USR_SSN_GetLastNewOneConnected(pszGUID);

            if (dtToken != null && dtToken.Rows.Count > 0 &&
              dtToken.Rows[0]["GUID"] != DBNull.Value &&
              dtToken.Rows[0]["UsrId"] != DBNull.Value)
                bIsValid = (dtToken.Rows[0]["GUID"].ToString() == pszGUID &&
                  ((DateTime)dtToken.Rows[0]["DueDate"]) > DateTime.Now &&
                  dtToken.Rows[0]["UsrId"].ToString().ToUpperInvariant() ==
                    pszUsrId.ToUpperInvariant());

            return bIsValid;
        }
        protected string GetRemoteIPAddress()
        {
            string remoteAddress = null;
            try
            {
                // With no current operation context or no remote endpoint property, this chain
                // throws. The catch then logs the error and falls back to the loopback address.
                remoteAddress = (OperationContext.Current.IncomingMessageProperties[
                                System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name]
                                as System.ServiceModel.Channels.RemoteEndpointMessageProperty).Address;
            }
            catch (Exception ex)
            {
                remoteAddress = "127.0.0.1";
                LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services. IPAddress."));
            }
            return remoteAddress;
        }

        /// <summary>
        /// A non-empty pszLanguageId is returned directly as the default. Otherwise the language is
        /// resolved by user, then by profile, then from the configuration file, stopping at the
        /// first non-null result.
        /// </summary>
        protected LanguageBE GetDefaultLanguage(
          string piUserId, string piPrfId, string pszLanguageId)
        {
            LanguageBE loLanguage;

            if (!string.IsNullOrEmpty(pszLanguageId))
                return new LanguageBE()
                         { LanguageId = pszLanguageId, Default = true };
            else
            {
                LanguageBL oLanguageBL = LanguageCOMFactory.Create(pszLanguageId); ;
                loLanguage = null;

                if (!string.IsNullOrEmpty(piUserId))
                    loLanguage = oLanguageBL.GetDefaultLanguageByUserId(piUserId);
                if (loLanguage == null)
                {
                    // When no profile id is given, the user's profile is looked up. A user with no
                    // personal default can then still get the profile's language.
                    if (string.IsNullOrEmpty(piPrfId) && !string.IsNullOrEmpty(piUserId))
                        piPrfId = ProfileFactory.Create(pszLanguageId).GetProfileByUserId(piUserId);
                    if (!string.IsNullOrEmpty(piPrfId))
                        loLanguage = oLanguageBL.GetDefaultLanguageByPrfId(piPrfId);
                }
                if (loLanguage == null)
                    loLanguage = oLanguageBL.GetDefaultLanguageByConfigFile();
            }

            return loLanguage;
        }

        /// <summary>
        /// Always throws. Business exceptions become faults carrying their own Description and
        /// Code, and existing faults are logged and rethrown. Anything else is logged and replaced
        /// by a generic INTERNAL_ERROR fault whose text carries nothing from the original
        /// exception.
        /// </summary>
        protected void ManejoException(Exception pEx)
        {
            if (pEx is BaseException)
            {
                BaseException oBEx = (BaseException)pEx;
                // Expired sessions still become faults but are not logged.
                if (!(pEx is ExpiredSessionException))
                {
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(
                        new Exception(string.Format("{0} - Details: {1}",
                        oBEx.Description, oBEx.Message), oBEx), "JALREVIK Core Services"));
                }
                throw new FaultException(oBEx.Description, new FaultCode(oBEx.Code));
            }
            else if (pEx is FaultException)
            {
                LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(pEx, "JALREVIK Core Services"));
                throw pEx;
            }
            else
            {
                try
                {
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(pEx, "JALREVIK Core Services"));
                }
                catch(Exception) { /* Evita posible pérdida de BD */ }

                throw new FaultException(
                    GetString("INTERNAL_ERROR"),
                    new FaultCode("InternalError"));
            }
        }

        /// <summary>
        /// Returns the resource text for pszString in es-ES when LanguageId is "Spanish", and in
        /// en-US for any other value. For example, GetString("MISSING_PARAMETER", "OrgId") fills
        /// that resource's placeholders with "OrgId" as argument 0.
        /// </summary>
        protected string GetString(string pszString, params string[] pDetails)
        {
            string pszLanguage = "en-US";
            string pszRetString = null;

            try
            {
                if(this.LanguageId == null)
                    this.LanguageId = System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"];
            }
            catch (Exception)
            {
            }

            if (this.LanguageId == "Spanish")
                pszLanguage = "es-ES";
            // Failures are swallowed. The result is null if the lookup failed, or the unformatted
            // text if string.Format threw.
            try
            {
                pszRetString = Properties.FaultMessages.ResourceManager.GetString(pszString, new System.Globalization.CultureInfo(pszLanguage, false));
                // With params, pDetails is an empty array rather than null when no details are
                // passed, so Format runs on every string that is found.
                if (pDetails != null)
                {
                    pszRetString = string.Format(pszRetString, pDetails);
                }
            }
            catch (Exception)
            {
            }

            return pszRetString;
        }
    }
}
