using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Deployer.BC.Jalrevik2001Cnn
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncGetAllCount", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncGetAllCountRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        public FncGetAllCountRequest()
        {
        }

        public FncGetAllCountRequest(string UsrId, string UsrPwd)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetOneNode", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class GetOneNodeRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public int pFncId;

        public GetOneNodeRequest()
        {
        }

        public GetOneNodeRequest(string UsrId, string UsrPwd, int pFncId)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pFncId = pFncId;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncUpdate", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncUpdateRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public int pFncId;

        [MessageBodyMember(Namespace = "", Order = 3)]
        public string pstrDescription;

        [MessageBodyMember(Namespace = "", Order = 4)]
        public string pstrConType;

        [MessageBodyMember(Namespace = "", Order = 5)]
        public string pstrRemarks;

        [MessageBodyMember(Namespace = "", Order = 6)]
        public string pstrVersion;

        [MessageBodyMember(Namespace = "", Order = 7)]
        public string pstrCategory;

        [MessageBodyMember(Namespace = "", Order = 8)]
        public int plngPkgId;

        [MessageBodyMember(Namespace = "", Order = 9)]
        public string pNodeImage;

        [MessageBodyMember(Namespace = "", Order = 10)]
        public string pNodePkg;

        public FncUpdateRequest()
        {
        }

        public FncUpdateRequest(string UsrId, string UsrPwd, int pFncId, string pstrDescription, string pstrConType, string pstrRemarks, string pstrVersion, string pstrCategory, int plngPkgId, string pNodeImage, string pNodePkg)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pFncId = pFncId;
            this.pstrDescription = pstrDescription;
            this.pstrConType = pstrConType;
            this.pstrRemarks = pstrRemarks;
            this.pstrVersion = pstrVersion;
            this.pstrCategory = pstrCategory;
            this.plngPkgId = plngPkgId;
            this.pNodeImage = pNodeImage;
            this.pNodePkg = pNodePkg;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncDelOne", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncDelOneRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public int pFncId;

        public FncDelOneRequest()
        {
        }

        public FncDelOneRequest(string UsrId, string UsrPwd, int pFncId)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pFncId = pFncId;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "UpdateDefinition", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class UpdateDefinitionRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public int pFncId;

        [MessageBodyMember(Namespace = "", Order = 3)]
        public string pFncDefinition;

        public UpdateDefinitionRequest()
        {
        }

        public UpdateDefinitionRequest(string UsrId, string UsrPwd, int pFncId, string pFncDefinition)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pFncId = pFncId;
            this.pFncDefinition = pFncDefinition;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncAdd", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncAddRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public string pstrDescription;

        [MessageBodyMember(Namespace = "", Order = 3)]
        public string pstrConType;

        [MessageBodyMember(Namespace = "", Order = 4)]
        public string pstrRemarks;

        [MessageBodyMember(Namespace = "", Order = 5)]
        public string pstrVersion;

        [MessageBodyMember(Namespace = "", Order = 6)]
        public string pstrCategory;

        [MessageBodyMember(Namespace = "", Order = 7)]
        public int plngPkgId;

        [MessageBodyMember(Namespace = "", Order = 8)]
        public string pNodeImage;

        [MessageBodyMember(Namespace = "", Order = 9)]
        public string pNodePkg;

        public FncAddRequest()
        {
        }

        public FncAddRequest(string UsrId, string UsrPwd, string pstrDescription, string pstrConType, string pstrRemarks, string pstrVersion, string pstrCategory, int plngPkgId, string pNodeImage, string pNodePkg)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pstrDescription = pstrDescription;
            this.pstrConType = pstrConType;
            this.pstrRemarks = pstrRemarks;
            this.pstrVersion = pstrVersion;
            this.pstrCategory = pstrCategory;
            this.plngPkgId = plngPkgId;
            this.pNodeImage = pNodeImage;
            this.pNodePkg = pNodePkg;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetAllNode", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class GetAllNodeRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool pFilterWhere;

        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool pFilterLetter;

        [MessageBodyMember(Namespace = "", Order = 4)]
        public string pLetter;

        [MessageBodyMember(Namespace = "", Order = 5)]
        public string pFilterFncId;

        [MessageBodyMember(Namespace = "", Order = 6)]
        public string pFilterFncType;

        [MessageBodyMember(Namespace = "", Order = 7)]
        public string pFilterFncVersion;

        [MessageBodyMember(Namespace = "", Order = 8)]
        public string pFilterFncCategory;

        [MessageBodyMember(Namespace = "", Order = 9)]
        public string pFilterFncDescription;

        public GetAllNodeRequest()
        {
        }

        public GetAllNodeRequest(string UsrId, string UsrPwd, bool pFilterWhere, bool pFilterLetter, string pLetter, string pFilterFncId, string pFilterFncType, string pFilterFncVersion, string pFilterFncCategory, string pFilterFncDescription)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pFilterWhere = pFilterWhere;
            this.pFilterLetter = pFilterLetter;
            this.pLetter = pLetter;
            this.pFilterFncId = pFilterFncId;
            this.pFilterFncType = pFilterFncType;
            this.pFilterFncVersion = pFilterFncVersion;
            this.pFilterFncCategory = pFilterFncCategory;
            this.pFilterFncDescription = pFilterFncDescription;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncTabsGetDefinition", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncTabsGetDefinitionRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        public FncTabsGetDefinitionRequest()
        {
        }

        public FncTabsGetDefinitionRequest(string UsrId, string UsrPwd)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncTypesGetAll", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncTypesGetAllRequest
    {

        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;

        public FncTypesGetAllRequest()
        {
        }

        public FncTypesGetAllRequest(string UsrId, string UsrPwd)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
        }
    }
}
