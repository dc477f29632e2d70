using BusinessEntities.Common;
using BusinessLogic.Common;
using BusinessLogic.Common.Factories;
using System;
using System.ServiceModel;
using ServiceInterface.Common;
using ServiceInterface.GeneralDomain.MessageContracts;
using ServiceInterface.GeneralDomain.ServiceContracts;
using ServiceInterface.GeneralDomain.Translators;
using BusinessLogic.Common.Interfaces;
using BusinessLogic.GeneralDomain;
using BusinessLogic.GeneralDomain.Factories;

namespace ServiceInterface.GeneralDomain.ServiceImplementation
{
    /// <summary>
    /// Defines the <see cref="GDService" />
    /// </summary>
    public class GDService : JalrevikServiceBase, IGDService
    {
        /// <summary>
        /// Defines the SERVICE_NAME
        /// </summary>
        private const string SERVICE_NAME = "JalrevikCoreServices.GDService";

        /// <summary>
        /// The Login
        /// </summary>
        /// <param name="request">The request<see cref="LoginRequest"/></param>
        /// <returns>The <see cref="LoginResponse"/></returns>
        private LoginResponse Login(LoginRequest request)
        {
            // The language is resolved first because it selects the language used by the
            // authentication logic, and so the language of its messages.
            var response = new LoginResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            // The empty string is passed in the third argument; a failed login is expected to
            // surface as an exception caught by the public wrapper.
            var AuthenticatedUserBE = AuthenticationFactory.Create(LanguageId).Login(request.UsrId, request.UsrPwd, "", GetRemoteIPAddress());

            response.SessionToken = AuthenticatedUserBE.Token;
            // The token and the translated user come from the same authenticated entity, so both
            // describe the same session.
            response.User = UserInfoTranslator.TranslateBE(AuthenticatedUserBE);
            return response;
        }

        /// <summary>
        /// The Logout
        /// </summary>
        /// <param name="request">The request<see cref="LogoutRequest"/></param>
        /// <returns>The <see cref="LogoutResponse"/></returns>
        private LogoutResponse Logout(LogoutRequest request)
        {
            var response = new LogoutResponse();

            // Logout uses whatever LanguageId the base already holds; no language lookup is done
            // for this call.
            AuthenticationFactory.Create(LanguageId).Logout(request.UsrId);

            return response;
        }

        /// <summary>
        /// Login con seguridad de Windows.
        /// </summary>
        /// <param name="pszLanguageId">The pszLanguageId<see cref="string"/></param>
        /// <returns>The <see cref="LoginResponse"/></returns>
        public LoginResponse LoginWindowsSecurity(string pszLanguageId = null)
        {
            var response = new LoginResponse();

            // Both stay empty when there is no Windows identity, and the empty values are still
            // passed to the integrated login.
            var email = string.Empty;
            var domainName = string.Empty;

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(null, null, pszLanguageId).LanguageId;

            var authenticationBL = AuthenticationFactory.Create(LanguageId);

            // Current is null when the binding carries no security context; in that case no
            // impersonation happens.
            var svcSecurityContext = ServiceSecurityContext.Current;

            if (svcSecurityContext != null && svcSecurityContext.WindowsIdentity != null)
                using (svcSecurityContext.WindowsIdentity.Impersonate())
                {
                    // These must be read inside the impersonation scope; outside it they report
                    // the service process account instead of the caller.
                    email = System.Environment.UserName;
                    domainName = System.Environment.UserDomainName;
                }

            // The login call runs after the using block, so it executes under the service
            // identity, not the caller's.
            var AuthenticatedUserBE = authenticationBL.LoginConSeguridadIntegrada(email, domainName, GetRemoteIPAddress());

            response.SessionToken = AuthenticatedUserBE.Token;
            response.User = UserInfoTranslator.TranslateBE(AuthenticatedUserBE);

            return response;
        }

        /// <summary>
        /// The GetServices
        /// </summary>
        /// <param name="request">The request<see cref="GetServicesRequest"/></param>
        /// <returns>The <see cref="GetServicesResponse"/></returns>
        public GetServicesResponse GetServices(GetServicesRequest request)
        {
            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(request.UsrId, request.ProfId, request.LanguageId).LanguageId;

            //Valida el Perfil seleccionado
            ValidateUserOrgUoProf(request);

            //Trae los servicios posibles para el usuario.
            ServiceBL servicioBL = new ServiceBL(LanguageId);
            // Services are looked up only after ValidateUserOrgUoProf, so a profile the user does
            // not belong to fails before any query.
            var servicios_list =
            servicioBL.GetServicesByPrfId(request.ProfId, request.UoId, request.OrgId);

            var TranslatedServices = GDServicesTranslator.TranslateServiceBE(servicios_list);

            return new GetServicesResponse
            {
                Servicios = TranslatedServices
            };
        }

        /// <summary>
        /// The GetDefaultLanguage
        /// </summary>
        /// <param name="request">The request<see cref="GetDefaultLanguageRequest"/></param>
        /// <returns>The <see cref="GetDefaultLanguageResponse"/></returns>
        public GetDefaultLanguageResponse GetDefaultLanguage(GetDefaultLanguageRequest request)
        {
            var response = new GetDefaultLanguageResponse();

            //Seteo el Lenguaje por defecto para el LanguageId del usuario si lo tuviera
            var languageBE = GetDefaultLanguage(request.UsrId, request.ProfId, null); 
            // The stored LanguageId follows the user and profile only; no language from the
            // request is considered here.
            LanguageId = languageBE.LanguageId;

            //Reviso que exista el usuario
            var usrInterface = UsrInterfaceNETFactory.Create(languageBE.LanguageId);
            // The existence check runs after the language lookup, so an unknown user may already
            // have been given a fallback language.
            usrInterface.CheckUserExists(request.UsrId);

            response.Language = GDServicesTranslator.TranslateLanguageBE(languageBE);

            return response;
        }


        /// <summary>
        /// The GetOrgUoProf
        /// </summary>
        /// <param name="request">The request<see cref="GetOrgUoProfRequest"/></param>
        /// <returns>The <see cref="GetOrgUoProfResponse"/></returns>
        public GetOrgUoProfResponse GetOrgUoProf(GetOrgUoProfRequest request)
        {
            var response = new GetOrgUoProfResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;
            // The factory result is assigned to OrgUoProfBL, so this factory must keep returning
            // that type.
            OrgUoProfBL orgUoProfBL = UsrInterfaceNETFactory.Create(LanguageId);

            response.OrgUoProf = GDOrgUoProfTranslator.TranslateBE(orgUoProfBL.GetOrgUoProf(request.UsrId, request.PngId, request.VersionId));
            return response;
        }

        /// <summary>
        /// The AddPropPrfGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropPrfGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropPrfGetOneResponse"/></returns>
        private AddPropPrfGetOneResponse AddPropPrfGetOne(AddPropPrfGetOneRequest request)
        {
            var response = new AddPropPrfGetOneResponse();

            string value = string.Empty;

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(null, request.PrfId, string.Empty).LanguageId;

            //Instanciación de la factory.
            var addProps = AddPropsFactory.Create();
            // The language has to be set on the instance before the lookup, as the factory takes
            // no language.
            addProps.LanguageId = LanguageId;

            //Busqueda del valor para la propiedad adicional en función de los parámetros ingresados    
            value = addProps.AddPropPrfGetOne(request.PrfId, request.GrpId, request.ItemId);

            response.AddPropValue = value;
            return response;
        }

        /// <summary>
        /// The AddPropDefGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropDefGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropDefGetOneResponse"/></returns>
        private AddPropDefGetOneResponse AddPropDefGetOne(AddPropDefGetOneRequest request)
        {
            var response = new AddPropDefGetOneResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(null, null, string.Empty).LanguageId;

            //Instanciación de la factory.
            var addProps = AddPropsFactory.Create();
            addProps.LanguageId = LanguageId;

            //Busqueda del valor para la propiedad adicional en función de los parámetros ingresados. 
            string value = addProps.AddPropDefGetOne(request.GroupId, request.ItemId);
            response.DefaultAddPropValue = value;

            return response;
        }

        /// <summary>
        /// The AddPropUsrGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropUsrGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropUsrGetOneResponse"/></returns>
        private AddPropUsrGetOneResponse AddPropUsrGetOne(AddPropUsrGetOneRequest request)
        {
            var response = new AddPropUsrGetOneResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(request.UsrId, null, string.Empty).LanguageId;

            //Instanciación de la factory.
            var addProps = AddPropsFactory.Create();
            addProps.LanguageId = LanguageId;

            //Busqueda del valor para la propiedad adicional en función de los parámetros ingresados    
            var value = addProps.AddPropUsrGetOne(request.UsrId, request.GroupId, request.ItemId);
            response.AddPropValue = value;
            return response;
        }


        /// <summary>
        /// The RightDefGetOne
        /// </summary>
        /// <param name="request">The request<see cref="RightDefGetOneRequest"/></param>
        /// <returns>The <see cref="RightDefGetOneResponse"/></returns>
        private RightDefGetOneResponse RightDefGetOne(RightDefGetOneRequest request)
        {
            var response = new RightDefGetOneResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(null, null, string.Empty).LanguageId;

            //Instanciación de la factory        
            var rightsBL = RightsFactory.Create();

            // Argument order here is ItemId then GroupId, unlike the AddProp calls.
            string value = rightsBL.RightDefGetOne(request.ItemId, request.GroupId);

            response.RightDefaultValue = value;

            return response;
        }

        /// <summary>
        /// The UsrGetOneUser
        /// </summary>
        /// <param name="request">The request<see cref="UsrGetOneUserRequest"/></param>
        /// <returns>The <see cref="UsrGetOneUserResponse"/></returns>
        private UsrGetOneUserResponse UsrGetOneUser(UsrGetOneUserRequest request)
        {
            var response = new UsrGetOneUserResponse();

            //Seteo el Lenguaje por defecto del usuario
            LanguageId = GetDefaultLanguage(request.UsrId, null, request.LanguageId).LanguageId;

            // This uses the UsrManager factory, fully qualified to avoid the GeneralDomain factory
            // of the same name.
            var user = BusinessLogic.UsrManager.Factories.UsrInterfaceNETFactory.CreateUsrInterface(LanguageId).UsrGetOneUser(request.UsrId);

            // An unknown user returns a response with User left null rather than an error.
            if (user != null)
            {
                response.User = GDServicesTranslator.TranslateUserBE(user);
            }
            return response;
        }

        /// <summary>
        /// The UsrChangePassword
        /// </summary>
        /// <param name="request">The request<see cref="UsrChangePasswordRequest"/></param>
        /// <returns>The <see cref="UsrChangePasswordResponse"/></returns>
        private UsrChangePasswordResponse UsrChangePassword(UsrChangePasswordRequest request)
        {
            var response = new UsrChangePasswordResponse();
            // The language comes straight from the request, with no default lookup as in the other
            // operations.
            new BusinessLogic.UsrManager.Usr(request.LanguageId).UsrChangePassword(request.UsrId, request.CurrentPassword, request.NewPassword);
            return response;
        }
        #region Implementation of IGDService

        /// <summary>
        /// The Login
        /// </summary>
        /// <param name="request">The request<see cref="LoginRequest"/></param>
        /// <returns>The <see cref="LoginResponse"/></returns>
        LoginResponse IGDService.Login(LoginRequest request)
        {
            // Every wrapper follows the same shape: service state check, main call, exceptions to
            // ManejoException, and activity logging in finally so timing is logged even on
            // failure.
            DateTime startTime = DateTime.Now;
            LoginResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "Login");

                response = Login(request);
            }
            catch (Exception ex)
            {
                // If ManejoException returns without throwing, response stays null and null is
                // returned.
                ManejoException(ex);
            }
            finally
            {
                // Logging runs in finally, so a null response is logged when the call failed.
                LogServiceActivity(startTime, request, response);
            }

            // Login does no session validation because no session exists before login.
            return response;
        }

        /// <summary>
        /// The LoginWindowsSecurity
        /// </summary>
        /// <returns>The <see cref="LoginResponse"/></returns>
        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        LoginResponse IGDService.LoginWindowsSecurity()
        {
            // The Windows login reuses the "Login" state name, so disabling Login disables this as
            // well.
            DateTime startTime = DateTime.Now;
            LoginResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "Login");

                // Called with no argument, so the language is resolved without a requested
                // language.
                response = this.LoginWindowsSecurity();
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                // No request exists for this operation, so null is logged in its place.
                LogServiceActivity(startTime, null, response);
            }

            return response;
        }

        /// <summary>
        /// Impersonation is allowed, not required, so the inner method must handle a missing
        /// Windows identity.
        /// </summary>
        [OperationBehavior(Impersonation = ImpersonationOption.Allowed)]
        LoginResponse IGDService.LoginWindowsSecurityWithLanguage(LoginRequest request)
        {
            DateTime startTime = DateTime.Now;
            LoginResponse response = null;

            try
            {
                // This operation calls no CheckServiceState before the login.
                response = this.LoginWindowsSecurity(request.LanguageId);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, null, response);
            }

            return response;
        }

        /// <summary>
        /// The GetServices
        /// </summary>
        /// <param name="request">The request<see cref="GetServicesRequest"/></param>
        /// <returns>The <see cref="GetServicesResponse"/></returns>
        GetServicesResponse IGDService.GetServices(GetServicesRequest request)
        {
            DateTime startTime = DateTime.Now;
            // The response starts as an empty object, so a failure returns an empty response
            // instead of null.
            var response = new GetServicesResponse();

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetServices");
                // The session is validated before GetServices, so the language lookup and profile
                // check run only for a valid session.
                ValidateSession(request);
                response = GetServices(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The GetDefaultLanguage
        /// </summary>
        /// <param name="request">The request<see cref="GetDefaultLanguageRequest"/></param>
        /// <returns>The <see cref="GetDefaultLanguageResponse"/></returns>
        GetDefaultLanguageResponse IGDService.GetDefaultLanguage(GetDefaultLanguageRequest request)
        {
            DateTime startTime = DateTime.Now;
            GetDefaultLanguageResponse response = new GetDefaultLanguageResponse();

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetDefaultLanguage");
                ValidateSession(request);
                response = GetDefaultLanguage(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The GetOrgUoProf
        /// </summary>
        /// <param name="request">The request<see cref="GetOrgUoProfRequest"/></param>
        /// <returns>The <see cref="GetOrgUoProfResponse"/></returns>
        GetOrgUoProfResponse IGDService.GetOrgUoProf(GetOrgUoProfRequest request)
        {
            DateTime startTime = DateTime.Now;
            var response = new GetOrgUoProfResponse();

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetOrgUoProf");

                ValidateSession(request);
                response = GetOrgUoProf(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The AddPropPrfGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropPrfGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropPrfGetOneResponse"/></returns>
        AddPropPrfGetOneResponse IGDService.AddPropPrfGetOne(AddPropPrfGetOneRequest request)
        {
            DateTime startTime = DateTime.Now;
            AddPropPrfGetOneResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetAddPropPrf");
                ValidateSession(request);

                response = AddPropPrfGetOne(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The AddPropDefGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropDefGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropDefGetOneResponse"/></returns>
        AddPropDefGetOneResponse IGDService.AddPropDefGetOne(AddPropDefGetOneRequest request)
        {
            DateTime startTime = DateTime.Now;
            AddPropDefGetOneResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetAddPropDef");
                ValidateSession(request);

                response = AddPropDefGetOne(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The AddPropUsrGetOne
        /// </summary>
        /// <param name="request">The request<see cref="AddPropUsrGetOneRequest"/></param>
        /// <returns>The <see cref="AddPropUsrGetOneResponse"/></returns>
        AddPropUsrGetOneResponse IGDService.AddPropUsrGetOne(AddPropUsrGetOneRequest request)
        {
            DateTime startTime = DateTime.Now;
            AddPropUsrGetOneResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "GetAddPropUsr");
                ValidateSession(request);

                response = AddPropUsrGetOne(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The RightDefGetOne
        /// </summary>
        /// <param name="request">The request<see cref="RightDefGetOneRequest"/></param>
        /// <returns>The <see cref="RightDefGetOneResponse"/></returns>
        RightDefGetOneResponse IGDService.RightDefGetOne(RightDefGetOneRequest request)
        {
            DateTime startTime = DateTime.Now;
            RightDefGetOneResponse response = null;

            try
            {
                //Chequeo si el servicio esta habilitado
                CheckServiceState(SERVICE_NAME, "RightDefGetOne");
                ValidateSession(request);

                response = RightDefGetOne(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The UsrGetOneUser
        /// </summary>
        /// <param name="request">The request<see cref="UsrGetOneUserRequest"/></param>
        /// <returns>The <see cref="UsrGetOneUserResponse"/></returns>
        UsrGetOneUserResponse IGDService.UsrGetOneUser(UsrGetOneUserRequest request)
        {
            DateTime startTime = DateTime.Now;

            UsrGetOneUserResponse response = null;

            try
            {
                // No CheckServiceState here, so this operation cannot be disabled through the
                // service state.
                ValidateSession(request);
                response = UsrGetOneUser(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }
            finally
            {
                LogServiceActivity(startTime, request, response);
            }

            return response;
        }

        /// <summary>
        /// The UsrChangePassword
        /// </summary>
        /// <param name="request">The request<see cref="UsrChangePasswordRequest"/></param>
        /// <returns>The <see cref="UsrChangePasswordResponse"/></returns>
        UsrChangePasswordResponse IGDService.UsrChangePassword(UsrChangePasswordRequest request)
        {
            // No start time and no activity logging for password changes, so request passwords are
            // not passed to the log.
            UsrChangePasswordResponse response = null;

            try
            {
                ValidateSession(request);
                response = UsrChangePassword(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }

            return response;
        }

        /// <summary>
        /// The Logout
        /// </summary>
        /// <param name="request">The request<see cref="LogoutRequest"/></param>
        /// <returns>The <see cref="LogoutResponse"/></returns>
        LogoutResponse IGDService.Logout(LogoutRequest request)
        {
            LogoutResponse response = null;

            try
            {
                // The session is validated before the logout call, so an already invalid session
                // fails rather than logging out twice.
                ValidateSession(request);
                response = Logout(request);
            }
            catch (Exception ex)
            {
                ManejoException(ex);
            }

            return response;
        }

        #endregion
    }
}
