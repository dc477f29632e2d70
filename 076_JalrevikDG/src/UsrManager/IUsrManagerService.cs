namespace Jalrevik.DG.UsrManager
{
    using System.ServiceModel;


    /// <summary>
    /// Definisce il contratto del servizio WCF per la gestione degli utenti e delle autorizzazioni
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName = "UsrManager.IUsrManagerService")]
    public interface IUsrManagerService
    {

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/Login", ReplyAction = "http://tempuri.org/IUsrManagerService/LoginResponse")]
        LoginResponse Login(LoginRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UsrAdd", ReplyAction = "http://tempuri.org/IUsrManagerService/UsrAddResponse")]
        AddUsrResponse UsrAdd(AddUsrRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UsrDelete", ReplyAction = "http://tempuri.org/IUsrManagerService/UsrDeleteResponse")]
        UsrDeleteResponse UsrDelete(UsrDeleteRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UsrUpdateProperties", ReplyAction = "http://tempuri.org/IUsrManagerService/UsrUpdatePropertiesResponse")]
        UsrUpdateResponse UsrUpdateProperties(UsrUpdateRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UsrSetLoginDefault", ReplyAction = "http://tempuri.org/IUsrManagerService/UsrSetLoginDefaultResponse")]
        UsrSetLoginDefaultResponse UsrSetLoginDefault(UsrSetLoginDefaultRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetUsrs", ReplyAction = "http://tempuri.org/IUsrManagerService/GetUsrsResponse")]
        GetUsrResponse GetUsrs(GetUsrRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetOneUser", ReplyAction = "http://tempuri.org/IUsrManagerService/GetOneUserResponse")]
        GetOneUsrResponse GetOneUser(GetOneUsrRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetOrgs", ReplyAction = "http://tempuri.org/IUsrManagerService/GetOrgsResponse")]
        GetOrgResponse GetOrgs(GetOrgRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetUos", ReplyAction = "http://tempuri.org/IUsrManagerService/GetUosResponse")]
        GetUoResponse GetUos(GetUoRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetUosByOrg", ReplyAction = "http://tempuri.org/IUsrManagerService/GetUosByOrgResponse")]
        GetUoResponse GetUosByOrg(GetUoRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetProfsByOrgUo", ReplyAction = "http://tempuri.org/IUsrManagerService/GetProfsByOrgUoResponse")]
        GetProfResponse GetProfsByOrgUo(GetProfRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/GetOrgUoProfByUser", ReplyAction = "http://tempuri.org/IUsrManagerService/GetOrgUoProfByUserResponse")]
        GetOrgUoProfResponse GetOrgUoProfByUser(GetOrgUoProfRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UsersAddToProfileVertical", ReplyAction = "http://tempuri.org/IUsrManagerService/UsersAddToProfileVerticalResponse")]
        AddUsrToProfVertResponse UsersAddToProfileVertical(AddUsrToProfVertRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/UserAddToUoByOrg", ReplyAction = "http://tempuri.org/IUsrManagerService/UserAddToUoByOrgResponse")]
        AddUsrToUoResponse UserAddToUoByOrg(AddUsrToUoRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/AddPropsSetByProf", ReplyAction = "http://tempuri.org/IUsrManagerService/AddPropsSetByProfResponse")]
        AddPropsProfResponse AddPropsSetByProf(AddPropsProfRequest request);

        [OperationContractAttribute(Action = "http://tempuri.org/IUsrManagerService/AddPropsSetByUser", ReplyAction = "http://tempuri.org/IUsrManagerService/AddPropsSetByUserResponse")]
        AddPropsProfResponse AddPropsSetByUser(AddPropsProfRequest request);

    }
}
