using Deployer.BC.Jalrevik.JalrevikSync;

namespace Deployer.BC.Jalrevik.JalrevikSync {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessAddCompletedEventHandler(object sender, BusinessProcessAddCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessDelCompletedEventHandler(object sender, BusinessProcessDelCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetAll45CompletedEventHandler(object sender, BusinessProcessGetAll45CompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetAllCompletedEventHandler(object sender, BusinessProcessGetAllCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetNewPngIdCompletedEventHandler(object sender, BusinessProcessGetNewPngIdCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetNewVersionIdCompletedEventHandler(object sender, BusinessProcessGetNewVersionIdCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetOneAllVersionsCompletedEventHandler(object sender, BusinessProcessGetOneAllVersionsCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessGetOneCompletedEventHandler(object sender, BusinessProcessGetOneCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessSetActiveCompletedEventHandler(object sender, BusinessProcessSetActiveCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessUpdateCompletedEventHandler(object sender, BusinessProcessUpdateCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void BusinessProcessUpdateNewVersionCompletedEventHandler(object sender, BusinessProcessUpdateNewVersionCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ConnectCompletedEventHandler(object sender, ConnectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ConnectorsCategoriesGetAllNodeCompletedEventHandler(object sender, ConnectorsCategoriesGetAllNodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ConnectorsFunctionsGetAllCompletedEventHandler(object sender, ConnectorsFunctionsGetAllCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ConnectorsFunctionsGetOneCompletedEventHandler(object sender, ConnectorsFunctionsGetOneCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void ConnectorsTypesGetAllNodeCompletedEventHandler(object sender, ConnectorsTypesGetAllNodeCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void DisConnectCompletedEventHandler(object sender, DisConnectCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void OrganizationsGetAllCompletedEventHandler(object sender, OrganizationsGetAllCompletedEventArgs e);
}
