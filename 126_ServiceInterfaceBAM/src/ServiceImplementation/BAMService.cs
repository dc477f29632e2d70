/*
 * Exposes the KPI operations as a service. Each explicit interface method records a start time,
 * checks the service state and the session, then runs the private method of the same name. That
 * method loads the language, checks organization, unit and profile access, gets a KpiBC from
 * KpiFactory, and translates its data with BAMKpiTranslator. Exceptions are passed to
 * ManejoException, and LogServiceActivity runs in finally whether or not a step threw.
 */
using System;
using System.ServiceModel;

using ServiceInterface.Common;
using ServiceInterface.Common.MessageContracts;

using BusinessLogic.BAM.Factories;
using BusinessLogic.BAM;

using ServiceInterface.BAM.DataContracts;
using ServiceInterface.BAM.Translators;
using ServiceInterface.BAM.MessageContracts;
using ServiceInterface.BAM.ServiceContracts;

namespace ServiceInterface.BAM.ServiceImplementation
{
    public class BAMService : JalrevikServiceBase, IBAMService
    {
        /// <summary>
        /// Passed to CheckServiceState together with the operation name.
        /// </summary>
        private const string SERVICE_NAME = "JalrevikCoreServices.BAMService";

        #region Service Methods
        //Obtiene los KPI de una organización, camino y perfil
        private GetAllKpiResponse GetAllKpi(GetAllKpiRequest request)
        {
            // This fresh response replaces the one created in the interface method; only KpiList
            // is filled here.
            GetAllKpiResponse response = new GetAllKpiResponse();

            //Load Language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            //Validate Permissions
            ValidateUserOrgUoProf(request);

            //Create BAM BC
            KpiBC bamBC = KpiFactory.Create();

            //Get All Kpi
            response.KpiList = BAMKpiTranslator.TranslateBE(bamBC.GetAllKpiDefByOrg_UO_Prf(request.ProfId, request.OrgId, request.UoId));

            return response;
        }

        //Obtiene los valores de un KPI
        private GetAllValuesKpiResponse GetAllValuesKpi(GetAllValuesKpiRequest request)
        {
            // GraphicType is converted to the business enum by name before the call; the other
            // request fields pass through unchanged.
            GetAllValuesKpiResponse response = new GetAllValuesKpiResponse();

            //Load Language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            //Validate Permissions
            ValidateUserOrgUoProf(request);

            //Create BAM BC
            KpiBC bamBC = KpiFactory.Create();

            //Get All Kpi 
            response.KpiValues = BAMKpiTranslator.TranslateBE(bamBC.GetAllValuesKPIById(request.KpiId, BAMKpiTranslator.TranslateDC(request.GraphicType), request.DateFrom, request.DateTo, request.CantidadMediciones));

            return response;
        }

        #endregion

        #region Service Contract Methods
        /// <summary>
        /// The simple-name call to GetAllKpi binds to the private method, because explicit
        /// interface members are reachable only through the interface, so the call does not
        /// recurse.
        /// </summary>
        GetAllKpiResponse IBAMService.GetAllKpi(GetAllKpiRequest request)
        {
            DateTime start = DateTime.Now;
            // Created up front so that logging and the return statement have a non-null response
            // even when a step throws before the operation runs.
            GetAllKpiResponse response = new GetAllKpiResponse();

            try
            {
                // Check Service State 
                CheckServiceState(SERVICE_NAME, "GetAllKpi");

                // Validate the user id, session and the profile 
                ValidateSession(request);

                //Service Operation
                response = GetAllKpi(request);
            }
            catch (Exception ex)
            {
                // If ManejoException returns instead of throwing, the empty response created at
                // the top is returned.
                ManejoException(ex);
            }
            finally
            {
                //Log Activity
                LogServiceActivity(start, request, response);
            }
            return response;
        }

        /// <summary>
        /// Follows the same sequence as GetAllKpi: state check, session check, private operation,
        /// exception handling, then logging with the start time.
        /// </summary>
        GetAllValuesKpiResponse IBAMService.GetAllValuesKpi(GetAllValuesKpiRequest request)
        {
            DateTime start = DateTime.Now;
            GetAllValuesKpiResponse response = new GetAllValuesKpiResponse();

            try
            {
                // Check Service State 
                CheckServiceState(SERVICE_NAME, "GetAllValuesKpi");

                // Validate the user id, session and the profile 
                ValidateSession(request);

                //Service Operation
                response = GetAllValuesKpi(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                //Log Activity
                LogServiceActivity(start, request, response);
            }
            return response;
        }

        #endregion
    }

}
