/*
 * Implements the business-process service contract by putting every operation through the same
 * shell and then into a private worker. The shell records the start time, checks the session,
 * calls the worker, sends any exception to ManejoException and logs the call in a finally block.
 * Each worker picks a language, validates the caller's organization, unit and profile where
 * needed, and builds a business-layer object through a factory. It then calls that object and maps
 * the returned business entity onto a data contract. Several workers write the inherited
 * LanguageId before building their business object, so that value is shared across the class.
 */
using BusinessEntities.BusinessProcess.Function;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess;
using BusinessLogic.BusinessProcess.Factories;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common.Exceptions;
using ServiceInterface.BusinessProcess.DataContracts;
using ServiceInterface.BusinessProcess.DataContracts.Inbox;
using ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo;
using ServiceInterface.BusinessProcess.MessageContracts;
using ServiceInterface.BusinessProcess.ServiceContracts;
using ServiceInterface.BusinessProcess.Translators;
using ServiceInterface.Common;
using System;
using System.Collections.Generic;
using Attribute = ServiceInterface.BusinessProcess.MessageContracts.Attribute;

namespace ServiceInterface.BusinessProcess.ServiceImplementation
{
    /// <summary>
    /// Public service contract entry points are explicit IBPService implementations, so each one
    /// can share its name with a private worker of the same signature without clashing. Inside each
    /// explicit method, an unqualified call resolves to the private worker, not back to itself.
    /// </summary>
    public class BPService : JalrevikServiceBase, IBPService
    {
        #region IBPService

        /// <summary>
        /// Used only as the first argument of CheckServiceState in the two documentation operations
        /// that check service state.
        /// </summary>
        private const string SERVICE_NAME = "JalrevikCoreServices.BPService";

        /// <summary>
        /// Tree-view entry point, and the pattern the other wrappers follow: capture time, create a
        /// default response, validate, delegate, handle the exception, log.
        /// </summary>
        GetTreeViewResponse IBPService.GetTreeView(GetTreeViewRequest request)
        {
            // Captured before the session check, so the logged duration covers validation, the
            // business call and the translation.
            DateTime _traceStartTime = DateTime.Now;
            // Pre-built so that the finally block and the return always have a non-null response
            // object, even when validation or the worker throws before an assignment.
            GetTreeViewResponse response = new GetTreeViewResponse();

            try
            {
                // A failed session check throws before the worker runs, so no business-layer
                // object is created for invalid sessions.
                ValidateSession(request);

                response = GetTreeView(request);
            }
            catch (Exception ex)
            {
                // If ManejoException returns instead of rethrowing, execution continues to the
                // return and the caller receives the default response built above.
                ManejoException(ex);
            }
            finally
            {
                // Runs on both success and failure, so every call is logged with whatever response
                // object exists at that point.
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Function lookup entry point, wrapped in the same validate, delegate and log shell.
        /// </summary>
        GetFunctionResponse IBPService.GetFunction(GetFunctionRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetFunctionResponse response = new GetFunctionResponse();

            try
            {
                // The worker does not validate organization, unit or profile, so this session
                // check is the only gate on this path.
                ValidateSession(request);

                response = GetFunction(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Activity information entry point using the standard shell.
        /// </summary>
        GetActivityInfoResponse IBPService.GetActivityInfo(GetActivityInfoRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetActivityInfoResponse response = new GetActivityInfoResponse();

            try
            {
                ValidateSession(request);

                response = GetActivityInfo(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Instance information entry point using the standard shell.
        /// </summary>
        GetInstanceInfoResponse IBPService.GetInstanceInfo(GetInstanceInfoRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInstanceInfoResponse response = new GetInstanceInfoResponse();

            try
            {
                ValidateSession(request);

                response = GetInstanceInfo(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point that returns a numeric transaction id from the package business layer.
        /// </summary>
        GetNewTrxIdResponse IBPService.GetNewTrxId(GetNewTrxIdRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetNewTrxIdResponse response = new GetNewTrxIdResponse();

            try
            {
                ValidateSession(request);

                response = GetNewTrxId(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Variant of the transaction-id entry point that reuses GetNewTrxIdRequest but returns a
        /// response with a nullable Guid id.
        /// </summary>
        GetNewTrxIdSecureResponse IBPService.GetNewTrxIdSecure(GetNewTrxIdRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetNewTrxIdSecureResponse response = new GetNewTrxIdSecureResponse();

            try
            {
                ValidateSession(request);

                response = GetNewTrxIdSecure(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Paged inbox entry point. Filter, paging and search-mode handling all happen in the
        /// private worker.
        /// </summary>
        GetInboxResponse IBPService.GetInbox(GetInboxRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInboxResponse response = new GetInboxResponse();

            try
            {
                ValidateSession(request);

                response = GetInbox(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point for the inbox across all activities. Its worker skips the organization, unit
        /// and profile validation that GetInbox performs.
        /// </summary>
        GetInboxAllResponse IBPService.GetInboxAll(GetInboxAllRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInboxAllResponse response = new GetInboxAllResponse();

            try
            {
                ValidateSession(request);

                response = GetInboxAll(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Instance viewer entry point using the standard shell.
        /// </summary>
        GetInstanceViewerResponse IBPService.GetInstanceViewer(GetInstanceViewerRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInstanceViewerResponse response = new GetInstanceViewerResponse();

            try
            {
                ValidateSession(request);

                response = GetInstanceViewer(request);

            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point that returns an instance count and, when the request asks for paging, a page
        /// count.
        /// </summary>
        GetInstanceCountResponse IBPService.GetInstanceCount(GetInstanceCountRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInstanceCountResponse response = new GetInstanceCountResponse();

            try
            {
                ValidateSession(request);

                response = GetInstanceCount(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Unlike the session-bound operations, this wrapper calls no ValidateSession, so only the
        /// worker runs before logging.
        /// </summary>
        PackageGetOneResponse IBPService.PackageGetOne(PackageGetOneRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            PackageGetOneResponse response = new PackageGetOneResponse();

            try
            {
                // Session validation is skipped, so the request goes straight to the package
                // lookup with its transaction id.
                response = PackageGetOne(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Also runs without ValidateSession, so the call goes straight to the package lookup.
        /// </summary>
        PackageGetOneResponse IBPService.PackageGetOneSecure(PackageGetOneSecureRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            PackageGetOneResponse response = new PackageGetOneResponse();

            try
            {
                response = PackageGetOneSecure(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Token-based package lookup. No session is validated here; the worker itself rejects a
        /// missing token.
        /// </summary>
        PackageGetOneResponse IBPService.PackageGetOneWithToken(PackageGetOneTokenRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            PackageGetOneResponse response = new PackageGetOneResponse();

            try
            {
                // An InvalidParameterException thrown by the worker for a null or empty token
                // reaches ManejoException in the same way as any other failure.
                response = PackageGetOneWithToken(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Lock and unlock entry point. It validates the session, then performs the lock change for
        /// its side effect.
        /// </summary>
        InstanceLockUnLockResponse IBPService.InstanceLockUnLock(InstanceLockUnLockRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            InstanceLockUnLockResponse response = new InstanceLockUnLockResponse();

            try
            {
                ValidateSession(request);

                // The worker's returned response is discarded. The caller always gets the instance
                // created in this wrapper.
                InstanceLockUnLock(request);
                //SE RETORNA ALGO VACIO
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point for the attributes that can be used as inbox filters for an activity.
        /// </summary>
        GetActivityFiltersResponse IBPService.GetActivityFilters(GetActivityFiltersRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetActivityFiltersResponse response = new GetActivityFiltersResponse();

            try
            {
                ValidateSession(request);

                response = GetActivityFilters(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point for the trace of the activities an instance went through.
        /// </summary>
        GetTraceTextResponse IBPService.GetTraceText(GetTraceTextRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetTraceTextResponse response = new GetTraceTextResponse();

            try
            {
                ValidateSession(request);

                response = GetTraceText(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Profile documentation entry point. It is one of two operations that also check service
        /// state.
        /// </summary>
        GetProfileDocumentationResponse IBPService.GetProfileDocumentation(GetProfileDocumentationRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetProfileDocumentationResponse response = new GetProfileDocumentationResponse();

            try
            {
                //SET NAME USED FOR CHECK PERMISSIONS
                CheckServiceState(SERVICE_NAME, "GetProfileDocumentation");
                // Runs only after CheckServiceState has passed, so a rejected state stops the call
                // before the session is even examined.
                ValidateSession(request);

                response = GetProfileDocumentation(request);

            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Activity documentation entry point. Unlike the process and profile variants, it does not
        /// call CheckServiceState.
        /// </summary>
        GetActivityDocumentationResponse IBPService.GetActivityDocumentation(GetActivityDocumentationRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetActivityDocumentationResponse response = new GetActivityDocumentationResponse();

            try
            {
                ValidateSession(request);

                response = GetActivityDocumentation(request);

            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Process documentation entry point. Like profile documentation, it checks service state
        /// before the session.
        /// </summary>
        GetProcessDocumentationResponse IBPService.GetProcessDocumentation(GetProcessDocumentationRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetProcessDocumentationResponse response = new GetProcessDocumentationResponse();

            try
            {
                //SET NAME USED FOR CHECK PERMISSIONS
                CheckServiceState(SERVICE_NAME, "GetProcessDocumentation");
                // Reached only if CheckServiceState for GetProcessDocumentation did not throw.
                ValidateSession(request);

                response = GetProcessDocumentation(request);

            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Entry point for the inbox count built from explicit instance filters.
        /// </summary>
        GetInboxCantResponse IBPService.GetInboxCant(GetInboxCantRequest request)
        {
            DateTime _traceStartTime = DateTime.Now;
            GetInboxCantResponse response = new GetInboxCantResponse();

            try
            {
                ValidateSession(request);

                response = GetInboxCant(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(_traceStartTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// Inbox filter entry point. It captures no start time and calls no LogServiceActivity, so
        /// its calls are not logged by the shell.
        /// </summary>
        GetInboxFiltersResponse IBPService.GetInboxInstanceFilters(GetInboxFiltersRequest request)
        {
            GetInboxFiltersResponse response = new GetInboxFiltersResponse();

            try
            {
                ValidateSession(request);

                response = GetInboxInstanceFilters(request);
            }
            catch (Exception ex)
            {
                // With no finally block here, a handled exception leaves the caller with the empty
                // response created above.
                ManejoException(ex);
            }

            return response;
        }
        #endregion

        #region Metodos Privados

        /// <summary>
        /// Resolves the language, validates the caller's organization, unit and profile, then loads
        /// and translates the tree view for that scope.
        /// </summary>
        GetTreeViewResponse GetTreeView(GetTreeViewRequest request)
        {            
            GetTreeViewResponse response = new GetTreeViewResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            // Validation runs after LanguageId is set, so any messages it produces can use the
            // resolved language.
            ValidateUserOrgUoProf(request);
           
            // The factory receives the language just resolved, not the raw request value.
            TreeViewBL result = TreeViewCOMFactory.Create(LanguageId);
            
            // Passes the organization, unit, profile and user from the request, plus a fixed 1 as
            // the last argument.
            response.TreeView = BPTreeViewTranslator.TranslateBE(result.GetTreeView(request.OrgId, request.UoId, request.ProfId, request.UsrId, 1));
            
            return response;
        }

        /// <summary>
        /// Loads one function by id. The profile argument is string.Empty, so only the user and
        /// requested language feed language resolution.
        /// </summary>
        GetFunctionResponse GetFunction(GetFunctionRequest request)
        {
            GetFunctionResponse response = new GetFunctionResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, string.Empty, request.LanguageId).LanguageId;

            // No ValidateUserOrgUoProf call precedes this, since the request carries no
            // organization or unit to check.
            FunctionBL result = FunctionCOMFactory.Create(LanguageId);
            
            response.Function = BPFunctionTranslator.TranslateBE(result.GetFunction(request.FunctionId));
            
            return response;
        }

        /// <summary>
        /// Loads activity information for a process, version and activity, with no profile-based
        /// language or scope validation.
        /// </summary>
        GetActivityInfoResponse GetActivityInfo(GetActivityInfoRequest request)
        {
            GetActivityInfoResponse response = new GetActivityInfoResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, string.Empty, request.LanguageId).LanguageId;

            ActivityInfoBL result = ActivityInfoCOMFactory.Create(LanguageId);
            
            // The resolved language goes both to the factory and to the translator, so both parts
            // use the same language.
            response.Activity = BPActivityInfoTranslator.TranslateBE(result.GetActivityInfo(request.PngId, request.VersionId, request.ActId), LanguageId);
            
            return response;
        }

        /// <summary>
        /// ProfileId is used twice, once to resolve the language and once to scope the instance
        /// lookup.
        /// </summary>
        GetInstanceInfoResponse GetInstanceInfo(GetInstanceInfoRequest request)
        {
            GetInstanceInfoResponse response = new GetInstanceInfoResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfileId, request.LanguageId).LanguageId;

            InstanceInfoBL result = InstanceInfoCOMFactory.Create(LanguageId);

            // CheckHistoric and ActId are passed through unchanged, so the business layer decides
            // whether historical instances are included.
            response.Instances = BPInstanceInfoTranslator.TranslateBE(result.GetInstanceInfo(request.InsId, request.ProfileId, request.UsrId, request.CheckHistoric, request.ActId));

            return response;
        }

        /// <summary>
        /// Creates a transaction id for the package described by the full request scope, after
        /// validating organization, unit and profile.
        /// </summary>
        GetNewTrxIdResponse GetNewTrxId(GetNewTrxIdRequest request)
        {
            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            ValidateUserOrgUoProf(request);

            PackageBL packageBL = PackageCOMFactory.Create(LanguageId);

            // Every request field is forwarded along with the resolved LanguageId; Blocked is
            // passed as given.
            long result = packageBL.GetNewTrxId(request.OrgId, request.UoId, request.ProfId, request.UsrId, request.PngId, request.VersionId, request.SubProId, request.ActId, request.InsId, request.FunctionId, request.PkgId, LanguageId, request.Blocked);

            GetNewTrxIdResponse response = new GetNewTrxIdResponse();
            response.TrxId = result;

            return response;
        }

        /// <summary>
        /// Same flow as GetNewTrxId, but the business layer returns a nullable Guid instead of a
        /// long.
        /// </summary>
        GetNewTrxIdSecureResponse GetNewTrxIdSecure(GetNewTrxIdRequest request)
        {
            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            ValidateUserOrgUoProf(request);

            PackageBL packageBL = PackageCOMFactory.Create(LanguageId);

            Guid? result = packageBL.GetNewTrxIdSecure(request.OrgId, request.UoId, request.ProfId, request.UsrId, request.PngId, request.VersionId, request.SubProId, request.ActId, request.InsId, request.FunctionId, request.PkgId, LanguageId, request.Blocked);

            GetNewTrxIdSecureResponse response = new GetNewTrxIdSecureResponse();
            // A null result from the business layer is returned as is, with no error raised here.
            response.TrxId = result;

            return response;
        }

        /// <summary>
        /// Builds the paged inbox for a scope and activity. It picks the search mode from whether
        /// instance filters were supplied.
        /// </summary>
        GetInboxResponse GetInbox(GetInboxRequest request)
        {
            GetInboxResponse response = new GetInboxResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            ValidateUserOrgUoProf(request);

            // The inbox factory takes no language, so the language is set as a property right
            // after creation and before any query.
            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = LanguageId;
            
            // Chosen only from InstanceFilters. AdvancedFilters has no effect on this choice.
            BPModeSearchBE _ModeSearch;
            // A null list and an empty list are treated the same. For example, zero filters yields
            // NoAplica, while one or more yields VistaFiltro.
            if (request.InstanceFilters != null && request.InstanceFilters.Count > 0)
            {
                _ModeSearch = BPModeSearchBE.VistaFiltro;
            }
            else
            {
                _ModeSearch = BPModeSearchBE.NoAplica;
            }

            // Passes the translated instance and advanced filters plus paging fields. The two
            // advanced string arguments are fixed at null and the history string at empty.
            InboxBE resultBE = inboxBL.GetInbox(request.PngId,
                                                request.VersionId,
                                                request.OrgId,
                                                request.UoId,
                                                request.ProfId,
                                                request.UsrId,
                                                request.SubProId,
                                                request.ActId,
                                                request.NodeKey,
                                                BPInboxTranslator.TranslateDC(request.InstanceFilters),
                                                request.OverrideExistingFilters,
                                                request.PaginateRowsByPage,
                                                request.PaginateCurrentPage,
                                                request.InsId,
                                                request.InsWhere,
                                                request.InsOrder,
                                                request.LastPage,
                                                null, //strAdvFilters
                                                null, //strAdvOrder
                                                _ModeSearch,
                                                request.ISPAState,
                                                string.Empty,     //cadena historial
                                                BPInboxTranslator.TranslateDC(request.AdvancedFilters),
                                                request.ISPADate);
            
            // Converts the inbox business entity returned above into the data contract carried by
            // the response.
            response.Inbox = BPInboxTranslator.TranslateBE(resultBE);

            return response;
        }

        /// <summary>
        /// Returns an instance viewer across activities. Unlike GetInbox, it does not validate
        /// organization, unit or profile.
        /// </summary>
        GetInboxAllResponse GetInboxAll(GetInboxAllRequest request)
        {
            GetInboxAllResponse response = new GetInboxAllResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = LanguageId;
            
            // Here the search mode comes from the request through the translator rather than from
            // the filter count, and UseHistorical is forwarded.
            InstanceViewerBE resultBE = inboxBL.GetInboxAll(request.PngId,
                                                            request.VersionId,
                                                            request.OrgId,
                                                            request.UoId,
                                                            request.ProfId,
                                                            request.UsrId,
                                                            BPInboxTranslator.TranslateDC(request.InstanceFilters),
                                                            request.OverrideExistingFilters,
                                                            request.PaginateRowsByPage,
                                                            request.InsWhere,
                                                            request.InsOrder,
                                                            request.LastPage,
                                                            BPInboxTranslator.TranslateDC(request.ModeSearch),
                                                            request.UseHistorical,
                                                            request.ISPAState);
            
            response.InstanceViewer = BPInboxTranslator.TranslateBE(resultBE);

            return response;
        }

        /// <summary>
        /// Loads the instance viewer for a process version, filtered by the translated attribute
        /// parameters.
        /// </summary>
        GetInstanceViewerResponse GetInstanceViewer(GetInstanceViewerRequest request)
        {
            GetInstanceViewerResponse response = new GetInstanceViewerResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, string.Empty, request.LanguageId).LanguageId;

            InstancesViewerBL _InstancesViewerBL = InstancesViewerCOMFactory.Create(LanguageId);

            response.ViewInstances = new InstancesViewer();

            // The value assigned here is the one the response carries.
            response.ViewInstances =
                    BPInstanceViewerTranslator.TranslateBE(_InstancesViewerBL.GetInstancesViewer(request.PngId, 
                                                                                                 request.VersionId, 
                                                                                                 request.CheckHistoric,
                                                                                                 BPInboxTranslator.TranslateDC(request.AttributesParameters)
                                                                                                 ));
            return response;
        }

        /// <summary>
        /// Counts the inbox instances matching the scope and filters, and derives a page count when
        /// a page size is given.
        /// </summary>
        GetInstanceCountResponse GetInstanceCount(GetInstanceCountRequest request)
        {
            GetInstanceCountResponse response = new GetInstanceCountResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            // Scope validation precedes the count, so an invalid organization, unit or profile
            // combination yields no count.
            ValidateUserOrgUoProf(request);

            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = LanguageId;

            // Uses the inbox count query with translated filters and the override flag. Paging
            // fields are not sent to the business layer.
            response.InstancesCount = inboxBL.GetInboxCant(request.OrgId,
                                                           request.UoId,
                                                           request.ProfId,
                                                           request.UsrId,
                                                           request.PngId,
                                                           request.VersionId,
                                                           request.SubProId,
                                                           request.ActId,
                                                           request.NodeKey,
                                                           BPInboxTranslator.TranslateDC(request.InstanceFilters),
                                                           request.OverrideExistingFilters);

            //Calculo cantidad de paginas
            if (request.PaginateRowsByPage > 0)
            {
                // Starts at zero so that an empty result gives zero pages instead of dividing.
                double pagesCount = 0;
                // Held as a double so the division below is floating point and Ceiling can round a
                // partial page up.
                double rowCount = response.InstancesCount;
                if (rowCount > 0)
                {
                    // For example, 25 instances at 10 rows per page gives 2.5, which rounds up to
                    // 3 pages; exactly 20 gives 2.
                    pagesCount = System.Math.Ceiling(rowCount / request.PaginateRowsByPage);
                }
                // Assigned only when PaginateRowsByPage is greater than zero; a page size of zero
                // or less leaves PagesCount at its default.
                response.PagesCount = (long)pagesCount;
            }

            return response;
        }

        /// <summary>
        /// Loads one package by numeric transaction id with no token, passing null as the profile
        /// for language resolution.
        /// </summary>
        PackageGetOneResponse PackageGetOne(PackageGetOneRequest request)
        {
            PackageGetOneResponse response = new PackageGetOneResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            PackageBL packageBL = PackageCOMFactory.Create(LanguageId);

            // The null second argument is the token slot that PackageGetOneWithToken fills.
            PackageBE BE = packageBL.PackageGetOne(request.TrxId, null);
            response.Package = PackageTranslator.TranslateBE(BE);

            return response;
        }

        /// <summary>
        /// Takes the same path as PackageGetOne: the numeric TrxId with a null token.
        /// </summary>
        PackageGetOneResponse PackageGetOneSecure(PackageGetOneSecureRequest request)
        {
            PackageGetOneResponse response = new PackageGetOneResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            PackageBL packageBL = PackageCOMFactory.Create(LanguageId);

            // Reads request.TrxId, not a secure id, so the result matches PackageGetOne for the
            // same id.
            PackageBE BE = packageBL.PackageGetOne(request.TrxId, null);
            response.Package = PackageTranslator.TranslateBE(BE);


            return response;
        }

        /// <summary>
        /// Loads a package with a required token, preferring the secure Guid id when the request
        /// carries one.
        /// </summary>
        PackageGetOneResponse PackageGetOneWithToken(PackageGetOneTokenRequest request)
        {
            //Valido parametro token
            if (string.IsNullOrEmpty(request.Token))
                throw new InvalidParameterException("El token es requerido.");

            // Reached only with a non-empty token, so the language lookup and business calls never
            // run for a missing token.
            PackageGetOneResponse response = new PackageGetOneResponse();

            //get language
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            PackageBL packageBL = PackageCOMFactory.Create(LanguageId);
            PackageBE BE;
            // When SecureTrxID has a value, TrxId is ignored. Otherwise the numeric TrxId is used,
            // each with the same token.
            if (request.SecureTrxID.HasValue)
                BE = packageBL.PackageGetOne(request.SecureTrxID.Value, request.Token);
            else
                BE = packageBL.PackageGetOne(request.TrxId, request.Token);

            // Both lookup branches feed the same translation.
            response.Package = PackageTranslator.TranslateBE(BE);

            return response;
        }

        /// <summary>
        /// Locks or unlocks an instance. It uses the request's language directly instead of
        /// GetDefaultLanguage and runs no scope validation.
        /// </summary>
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest req)
        {
            InstanceLockUnLockResponse response = new InstanceLockUnLockResponse();

            // Built with a constructor rather than a factory, with req.LanguageId as given, so the
            // shared LanguageId is left untouched.
            InstancesBL instanciasBL = new InstancesBL(req.LanguageId);
            instanciasBL.InstanceLockUnLock(req.Lock,
                                            req.UsrLock,
                                            req.OrgId,
                                            req.UoId,
                                            req.ProfId,
                                            req.UsrId,
                                            req.PngId,
                                            req.VersionId,
                                            req.SubProId,
                                            req.ActId,
                                            req.InsId,
                                            req.LockAdditionalData);

            // Returned empty; the lock outcome is expressed only through side effects or
            // exceptions from the business layer.
            return response;
        }

        /// <summary>
        /// Lists the filterable attributes of an activity, mapping each business attribute onto a
        /// contract Attribute.
        /// </summary>
        GetActivityFiltersResponse GetActivityFilters(GetActivityFiltersRequest request)
        {
            GetActivityFiltersResponse response = new GetActivityFiltersResponse();
            // Created before the query, so an empty attribute list yields an empty collection
            // rather than null.
            response.Attributes = new List<Attribute>();

            IInboxBL inboxBL = InboxFactory.Create();
            // Set from the request directly, bypassing default-language resolution.
            inboxBL.LanguageId = request.LanguageId;

            // Enumerated below without a null check, so the business layer must return a list.
            List<BusinessProcessAttributeBE> attList = inboxBL.GetActivityFilters(request.PngId, request.VersionId, request.ActId);

            foreach (BusinessProcessAttributeBE item in attList)
            {
                // DataType is mapped to AtrDataType, and select values go through their own
                // translator; the other fields copy across by name.
                response.Attributes.Add(new Attribute()
                {
                    AtrId = item.AtrId,
                    VisibleFilterInbox = item.VisibleFilterInbox,
                    Description = item.Description,                    
                    AtrDataType = item.DataType,
                    AtrInitialValue = item.AtrInitialValue,
                    AtrSelectValues = AtrSelectValuesTranslator.TranslateBE(item.AtrSelectValues)
                });
            }

            return response;
        }

        /// <summary>
        /// Builds an activity-by-activity trace of an instance, copying activity properties, work
        /// days, instance actions and attribute logs into contract objects.
        /// </summary>
        GetTraceTextResponse GetTraceText(GetTraceTextRequest request)
        {
            // response.Activities is appended to below without being created here, so it must
            // already exist on a new response.
            GetTraceTextResponse response = new GetTraceTextResponse();

            // The request language is both set on the object and passed to the trace query.
            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = request.LanguageId;

            //Obtengo la estructura de las actividades
            InstanceTraceBE resultTrace = inboxBL.TraceTextGetByInsId(request.PngId
                                                            , request.VersionId
                                                            , request.SubProId
                                                            , request.ActId
                                                            , request.InsId
                                                            , request.ApplyOrder
                                                            , 0
                                                            , DateTime.Now
                                                            , request.LanguageId
                                                            , request.ShowAll);

            //Recorro las actividades que se ejecutaron
            foreach (ActivityBE item in resultTrace.Activities)
            {
                // Properties, WorkDays and Instances are written into directly, so a new
                // ActivityTrace must already hold those objects.
                ActivityTrace actTrace = new ActivityTrace();

                //Property de Actividades
                actTrace.Properties.ActId = item.Properties.ActId;
                // Each scalar property, including due and lock log values, copies one to one from
                // the business activity.
                actTrace.Properties.ActDescription = item.Properties.ActDescription;
                actTrace.Properties.SubProId = item.Properties.SubProId;
                actTrace.Properties.Due = item.Properties.Due;
                actTrace.Properties.DueLog = item.Properties.DueLog;
                actTrace.Properties.DueTime = item.Properties.DueTime;
                actTrace.Properties.UnitDueTime = item.Properties.UnitDueTime;
                actTrace.Properties.LockLog = item.Properties.LockLog;

                //WorkDays de tiempos de vencimiento
                foreach (WorkDayBE wdItem in item.Properties.WorkDays)
                {
                    // Each work day keeps its week position and start and end times. Work days
                    // keep their source order.
                    actTrace.Properties.WorkDays.Add(new WorkDay()
                    {
                        WeekPosition = wdItem.WeekPosition,
                        StartWorkTime = wdItem.StartWorkTime,
                        EndWorkTime = wdItem.EndWorkTime
                    });
                }


                //Recorro las instancias
                foreach (InstanceBE instItem in item.Instances)
                {
                    // UsrProperties and AtrLogs are filled in place below, so a new InstanceTrace
                    // must already provide them.
                    InstanceTrace instTrace = new InstanceTrace();

                    instTrace.SubProId = instItem.SubProId;
                    instTrace.ActId = instItem.ActId;
                    instTrace.Action = instItem.Action;
                    instTrace.Date = instItem.Date;

                    // User details come from each trace entry, so the same user may appear on many
                    // entries.
                    instTrace.UsrProperties.UsrId = instItem.UsrProperties.UsrId;
                    instTrace.UsrProperties.FirstName = instItem.UsrProperties.FirstName;
                    instTrace.UsrProperties.LastName = instItem.UsrProperties.LastName;
                    instTrace.UsrProperties.EMail = instItem.UsrProperties.EMail;
                    instTrace.UsrProperties.Gender = instItem.UsrProperties.Gender;

                    //AtrLogs
                    foreach (BusinessEntities.BusinessProcess.Inbox.AttributeBE attItem in instItem.AtrLogs)
                    {
                        // Only the attribute id and value are carried into the trace; other
                        // attribute fields are dropped.
                        AttributeTrace attTraceAtrLogs = new AttributeTrace();
                        attTraceAtrLogs.AtrId = attItem.AtrId;
                        attTraceAtrLogs.AtrValue = attItem.AtrValue;

                        instTrace.AtrLogs.Add(attTraceAtrLogs);
                    }

                    // Entries are added in the order the business layer returned them, so any
                    // ordering requested by ApplyOrder is kept.
                    actTrace.Instances.Add(instTrace);
                }

                // Added after all its nested collections are filled, so each activity is complete
                // when it joins the response.
                response.Activities.Add(actTrace);
            }
            
            return response;
        }

        /// <summary>
        /// Returns the process documentation text for a process version in the request language.
        /// </summary>
        GetProcessDocumentationResponse GetProcessDocumentation(GetProcessDocumentationRequest request)
        {
            GetProcessDocumentationResponse resp = new GetProcessDocumentationResponse();

            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = request.LanguageId;

            // The language is passed again as an argument besides being set on the inbox object.
            resp.Description = inboxBL.GetProcessDocumentation(request.PngId, request.VersionId, request.LanguageId);

            return resp;
        }

        /// <summary>
        /// Returns the documentation text for one profile of a process version.
        /// </summary>
        GetProfileDocumentationResponse GetProfileDocumentation(GetProfileDocumentationRequest request)
        {
            GetProfileDocumentationResponse resp = new GetProfileDocumentationResponse();

            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = request.LanguageId;

            // The profile comes from request.pPrfId, not a ProfId field like the other operations
            // use.
            resp.Description = inboxBL.GetProfileDocumentation(request.PngId,request.VersionId, request.pPrfId, request.LanguageId);

            return resp;
        }

        /// <summary>
        /// Returns the documentation text for one activity of a process version.
        /// </summary>
        GetActivityDocumentationResponse GetActivityDocumentation(GetActivityDocumentationRequest request)
        {
            GetActivityDocumentationResponse resp = new GetActivityDocumentationResponse();

            IInboxBL inboxBL = InboxFactory.Create();
            inboxBL.LanguageId = request.LanguageId;

            // Scoped by process, version and activity, with the request language passed
            // explicitly.
            resp.Description = inboxBL.GetActivityDocumentation(request.PngId, request.VersionId, request.ActId, request.LanguageId);

            return resp;
        }

        /// <summary>
        /// Counts inbox instances using filters converted inline, together with the ISPADue and
        /// ISPADate values.
        /// </summary>
        GetInboxCantResponse GetInboxCant(GetInboxCantRequest req)
        {
            GetInboxCantResponse response = new GetInboxCantResponse();

            //languaje
            IInboxBL inboxBL = InboxFactory.Create();
            // Taken straight from the request, without default-language resolution.
            inboxBL.LanguageId = req.LanguageId;

            // Built here by hand instead of through BPInboxTranslator. A null InstanceFilters list
            // throws in the loop below.
            List<InstanceFilterBE> inDC = new List<InstanceFilterBE>();
            foreach (InstanceFilter item in req.InstanceFilters)
            {
                // Each enum is converted by name: ToString on the contract value is parsed into
                // the business enum, so a name missing on the business side makes Enum.Parse
                // throw.
                inDC.Add(new InstanceFilterBE { AttributeId = item.AttributeId, AttributeValue = item.AttributeValue, ConvertType = (BusinessEntities.BusinessProcess.Inbox.InstanceConvertType)Enum.Parse(typeof(BusinessEntities.BusinessProcess.Inbox.InstanceConvertType), item.ConvertType.ToString()), EvalType = (BusinessEntities.BusinessProcess.Inbox.InstanceEvalOperatorType)Enum.Parse(typeof(BusinessEntities.BusinessProcess.Inbox.InstanceEvalOperatorType), item.EvalType.ToString()) });
            }

            //GetInboxCant
            response.Cantidad = inboxBL.GetInboxCant(req.OrgId,
                                                     req.UoId,
                                                     req.ProfId,
                                                     req.UsrId,
                                                     req.PngId,
                                                     req.VersionId,
                                                     req.SubProId,
                                                     req.ActId,
                                                     inDC,
                                                     req.ISPADue,
                                                     req.ISPADate);


            // Cantidad holds the business layer's count as returned, with no page count derived.
            return response;
        }

        /// <summary>
        /// Returns the saved instance filters for an inbox scope, converting business enums back to
        /// contract enums by name.
        /// </summary>
        GetInboxFiltersResponse GetInboxInstanceFilters(GetInboxFiltersRequest request)
        {
            GetInboxFiltersResponse response = new GetInboxFiltersResponse();


            // The factory's object gets no LanguageId, and the user comes from InboxUsrId rather
            // than UsrId.
            List<InstanceFilterBE> inDC = InboxFactory.Create().GetInboxInstanceFilters(request.OrgId, request.UoId, request.ProfId,  request.InboxUsrId,
                                                    request.PngId, request.VersionId, request.SubProId, request.ActId, request.NodeKey);
            
            // A null result leaves InstanceFilters unset, while an empty list yields an empty
            // contract list.
            if (inDC != null)
            {
                response.InstanceFilters = new List<InstanceFilter>();

                foreach (InstanceFilterBE item in inDC)
                {
                    // The reverse of the GetInboxCant conversion: enum names must exist in the
                    // contract enums or Enum.Parse throws.
                    response.InstanceFilters.Add(new InstanceFilter { AttributeId = item.AttributeId, AttributeValue = item.AttributeValue, ConvertType = (DataContracts.Inbox.InstanceConvertType)Enum.Parse(typeof(DataContracts.Inbox.InstanceConvertType), item.ConvertType.ToString()), EvalType = (DataContracts.Inbox.InstanceEvalOperatorType)Enum.Parse(typeof(DataContracts.Inbox.InstanceEvalOperatorType), item.EvalType.ToString()) });
                }
            }

            // Returned with or without filters; a missing list is not treated as an error.
            return response;
        }
        #endregion
    }
}
