namespace Deployer.BC.Jalrevik2001Cnn {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/wsdl/", ConfigurationName="Jalrevik2001Cnn.EngineSoapPort")]
    public interface EngineSoapPort {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncGetAllCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncGetAllCountResponse FncGetAllCount(FncGetAllCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.GetOneNode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        GetOneNodeResponse GetOneNode(GetOneNodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncUpdateResponse FncUpdate(FncUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncDelOne", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncDelOneResponse FncDelOne(FncDelOneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.UpdateDefinition", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        UpdateDefinitionResponse UpdateDefinition(UpdateDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncAdd", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncAddResponse FncAdd(FncAddRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.GetAllNode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        GetAllNodeResponse GetAllNode(GetAllNodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncTabsGetDefinition", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncTabsGetDefinitionResponse FncTabsGetDefinition(FncTabsGetDefinitionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncTypesGetAll", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncTypesGetAllResponse FncTypesGetAll(FncTypesGetAllRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.FncAddFncIdGet", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        FncAddFncIdGetResponse FncAddFncIdGet(FncAddFncIdGetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/action/Engine.LicenceValidateAdd", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded, Style=System.ServiceModel.OperationFormatStyle.Rpc)]
        LicenceValidateAddResponse LicenceValidateAdd(LicenceValidateAddRequest request);
    }
}
