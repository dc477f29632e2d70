/*
 * Implements the analyze service. Each operation is an explicit IAnalyzeService member that runs
 * the same wrapper: record the start time, check the service state, validate the session, call the
 * private method of the same name, pass any exception to ManejoException and log the call in
 * finally. The private methods do the work through JobBC or CatalogBC, and AnalyzeTranslator
 * converts the catalog result.
 */
using System;
using BusinessEntities.Analyze;
using BusinessEntities.Analyze.TreeView;
using BusinessLogic.Analyze;
using static ResourceAccess.Analyze.JobDAC;
using ServiceInterface.Analyze.DataContracts;
using ServiceInterface.Analyze.MessageContracts;
using ServiceInterface.Analyze.ServiceContracts;
using ServiceInterface.BAM.Translators;
using ServiceInterface.Common;

namespace ServiceInterface.Analyze.ServiceImplementation
{
    public class AnalyzeService : JalrevikServiceBase, IAnalyzeService
    {
        #region Constants

        /// <summary>
        /// Catalog type codes passed to CatalogBC; CatalogsTreeViewGet picks one of them from the
        /// request's CatalogType.
        /// </summary>
        private const string TYPE_CATALOGO_ANALYZE = "ANALYZE";
        private const string TYPE_CATALOGO_SENSOR = "SENSOR";        
        private const string SERVICE_NAME = "JalrevikCoreServices.AnalyzeService";

        #endregion Constants

        #region Private Methods

        private JobGetResponse JobGet(JobGetRequest request)
        {
            return new JobGetResponse();
        }


        /// <summary>
        /// Fills different fields by job kind. For Analyze, only Path is set, from GetPathAnalyze,
        /// so State, Value and LastUpdated stay 0, 0 and DateTime.MinValue. For Sensor, the
        /// SsrValues reading supplies State, Value and LastUpdated, and Path takes SsrValueExt. A
        /// JobType that matches neither branch returns a response with all defaults.
        /// </summary>
        private JobGetResponse JobGetPath(JobGetRequest request)
        {
            JobBC objJobBC = new JobBC();
            JobGetResponse response = new JobGetResponse();

            if (request.JobType == JobTypes.Analyze)
            {
                response.Path = objJobBC.GetPathAnalyze(request.OrgId, request.UoId, request.ProfId, request.UsrId, request.JobId, request.LanguageId);
            }

            if (request.JobType == JobTypes.Sensor)
            {
                SsrValues values = objJobBC.GetPathSensor(request.OrgId, request.UoId, request.ProfId, request.UsrId, request.JobId, request.LanguageId);

                response.State = values.SsrState;
                response.Value = values.SsrValue;
                response.Path = values.SsrValueExt;
                response.LastUpdated = values.SsrDate;
            }

            return response;
        }

        /// <summary>
        /// Any CatalogType other than Analyze falls to the else branch and loads the sensor
        /// catalogs; both branches pass the same ids and language and differ only in the type code.
        /// </summary>
        private CatalogsTreeViewGetResponse CatalogsTreeViewGet(CatalogsTreeViewGetRequest request)
        {
            CatalogBC objCatalogBC = new CatalogBC();
            TreeViewBE objTreeViewBE;

            if (request.CatalogType == CatalogTypes.Analyze)
            {
                objTreeViewBE = objCatalogBC.CatalogsTreeViewGet(request.OrgId,
                                                                   request.UoId,
                                                                   request.ProfId,
                                                                   request.UsrId,
                                                                   TYPE_CATALOGO_ANALYZE,
                                                                   request.LanguageId);
            }
            else
            {
                objTreeViewBE = objCatalogBC.CatalogsTreeViewGet(request.OrgId,
                                                                   request.UoId,
                                                                   request.ProfId,
                                                                   request.UsrId,
                                                                   TYPE_CATALOGO_SENSOR,
                                                                   request.LanguageId);


            }
            return AnalyzeTranslator.TranslateBE(objTreeViewBE);
        }

        #endregion Private Methods

        #region Implementation of IAnalyzeService
        /// <summary>
        /// Reachable only through IAnalyzeService, which lets it share its name with the private
        /// worker it calls.
        /// </summary>
        CatalogsTreeViewGetResponse IAnalyzeService.CatalogsTreeViewGet(CatalogsTreeViewGetRequest request)
        {
            // Taken before the checks, so the logged duration covers them as well as the work.
            DateTime objIniciTxn = DateTime.Now;
            CatalogsTreeViewGetResponse response = new CatalogsTreeViewGetResponse();

            try
            {
                CheckServiceState(SERVICE_NAME, $"{nameof(CatalogsTreeViewGet)}");

                ValidateSession(request);

                // The response is replaced only when the worker returns; if a check or the worker
                // throws and ManejoException returns, the caller gets the empty response created
                // above.
                response = CatalogsTreeViewGet(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                // Runs on success and failure alike, so every call is logged with its request and
                // whatever response it holds at that point.
                LogServiceActivity(objIniciTxn, request, response);
            }

            return response;
        }

        JobGetResponse IAnalyzeService.JobGetPath(JobGetRequest request)
        {
            DateTime objIniciTxn = DateTime.Now;
            JobGetResponse response = new JobGetResponse();

            try
            {
                CheckServiceState(SERVICE_NAME, $"{nameof(JobGetPath)}");

                ValidateSession(request);

                response = JobGetPath(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(objIniciTxn, request, response);
            }

            return response;
        }

        #endregion

        /// <summary>
        /// Same wrapper sequence as the other operations, here around the private JobGet.
        /// </summary>
        JobGetResponse IAnalyzeService.JobGet(JobGetRequest request)
        {
            DateTime objIniciTxn = DateTime.Now;
            JobGetResponse response = new JobGetResponse();

            try
            {
                CheckServiceState(SERVICE_NAME, $"{nameof(JobGet)}");

                ValidateSession(request);

                response = JobGet(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(objIniciTxn, request, response);
            }

            return response;
        }

    }
}
