/*
 * Declares the WCF service contract for the general domain. It covers sign-in by password or
 * Windows identity, sign-out, and lookups of services, the default language, the
 * organization–unit–profile tree, single property and right values, and a user record, plus
 * password change. LoginWindowsSecurity takes no argument; every other operation takes exactly one
 * message contract and returns one. The aliases above resolve each message name to the
 * MessageContracts namespace.
 */
using System.ServiceModel;
using ServiceInterface.GeneralDomain.MessageContracts;

namespace ServiceInterface.GeneralDomain.ServiceContracts
{

    using LoginRequest = MessageContracts.LoginRequest;
    using LoginResponse = MessageContracts.LoginResponse;
    using LogoutResponse = MessageContracts.LogoutResponse;
    using LogoutRequest = MessageContracts.LogoutRequest;
    using GetServicesResponse = MessageContracts.GetServicesResponse;
    using GetServicesRequest = MessageContracts.GetServicesRequest;
    using GetDefaultLanguageResponse = MessageContracts.GetDefaultLanguageResponse;
    using GetDefaultLanguageRequest = MessageContracts.GetDefaultLanguageRequest;
    using GetOrgUoProfResponse = MessageContracts.GetOrgUoProfResponse;
    using GetOrgUoProfRequest = MessageContracts.GetOrgUoProfRequest;
    using AddPropPrfGetOneResponse = MessageContracts.AddPropPrfGetOneResponse;
    using AddPropPrfGetOneRequest = MessageContracts.AddPropPrfGetOneRequest;
    using AddPropDefGetOneResponse = MessageContracts.AddPropDefGetOneResponse;
    using AddPropDefGetOneRequest = MessageContracts.AddPropDefGetOneRequest;
    using AddPropUsrGetOneResponse = MessageContracts.AddPropUsrGetOneResponse;
    using AddPropUsrGetOneRequest = MessageContracts.AddPropUsrGetOneRequest;
    using RightDefGetOneRequest = MessageContracts.RightDefGetOneRequest;
    using RightDefGetOneResponse = MessageContracts.RightDefGetOneResponse;
    using UsrGetOneUserResponse = MessageContracts.UsrGetOneUserResponse;
    using UsrGetOneUserRequest = MessageContracts.UsrGetOneUserRequest;
    using UsrChangePasswordResponse = MessageContracts.UsrChangePasswordResponse;
    using UsrChangePasswordRequest = MessageContracts.UsrChangePasswordRequest;


    [ServiceContract]
    public interface IGDService
    {
        /// <summary>
        /// The request carries UsrId and UsrPwd; the response returns a session token and the
        /// user's defaults.
        /// </summary>
        [OperationContract]
        LoginResponse Login(LoginRequest request);


        /// <summary>
        /// This operation has no request message, so no user data travels in the body; it returns
        /// the same LoginResponse shape as Login.
        /// </summary>
        [OperationContract]

        LoginResponse LoginWindowsSecurity();


        /// <summary>
        /// Unlike LoginWindowsSecurity, this takes a LoginRequest, so the body can carry UsrId and
        /// UsrPwd.
        /// </summary>
        [OperationContract]

        LoginResponse LoginWindowsSecurityWithLanguage(LoginRequest request);


        [OperationContract]

        LogoutResponse Logout(LogoutRequest request);


        /// <summary>
        /// The request inherits ProfId from OrgUoProfRequestBase; the response lists Service
        /// entries.
        /// </summary>
        [OperationContract]

        GetServicesResponse GetServices(GetServicesRequest request);


        [OperationContract]

        GetDefaultLanguageResponse GetDefaultLanguage(GetDefaultLanguageRequest request);


        /// <summary>
        /// The request's PngId and VersionId are optional; the response returns the nested
        /// OrgUoProf tree.
        /// </summary>
        [OperationContract]

        GetOrgUoProfResponse GetOrgUoProf(GetOrgUoProfRequest request);


        [OperationContract]

        AddPropPrfGetOneResponse AddPropPrfGetOne(AddPropPrfGetOneRequest request);



        [OperationContract]

        AddPropDefGetOneResponse AddPropDefGetOne(AddPropDefGetOneRequest request);


        /// <summary>
        /// This takes a GroupId and ItemId and returns a single string, AddPropValue.
        /// </summary>
        [OperationContract]

        AddPropUsrGetOneResponse AddPropUsrGetOne(AddPropUsrGetOneRequest request);

        /// <summary>
        /// The request has the same shape as AddPropUsrGetOne; the response returns the string
        /// RightDefaultValue.
        /// </summary>
        [OperationContract]
        RightDefGetOneResponse RightDefGetOne(RightDefGetOneRequest request);

        [OperationContract]

        UsrGetOneUserResponse UsrGetOneUser(UsrGetOneUserRequest request);

        /// <summary>
        /// The request sends CurrentPassword and NewPassword; the response adds no body members of
        /// its own.
        /// </summary>
        [OperationContract]

        UsrChangePasswordResponse UsrChangePassword(UsrChangePasswordRequest request);
    }

}
