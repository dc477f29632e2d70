/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessAddCompletedEventHandler(object sender, BusinessProcessAddCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessDelCompletedEventHandler(object sender, BusinessProcessDelCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetAll45CompletedEventHandler(object sender, BusinessProcessGetAll45CompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetAllCompletedEventHandler(object sender, BusinessProcessGetAllCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetNewPngIdCompletedEventHandler(object sender, BusinessProcessGetNewPngIdCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetNewVersionIdCompletedEventHandler(object sender, BusinessProcessGetNewVersionIdCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetOneAllVersionsCompletedEventHandler(object sender, BusinessProcessGetOneAllVersionsCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessGetOneCompletedEventHandler(object sender, BusinessProcessGetOneCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessSetActiveCompletedEventHandler(object sender, BusinessProcessSetActiveCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessUpdateCompletedEventHandler(object sender, BusinessProcessUpdateCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void BusinessProcessUpdateNewVersionCompletedEventHandler(object sender, BusinessProcessUpdateNewVersionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ConnectCompletedEventHandler(object sender, ConnectCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ConnectorsCategoriesGetAllNodeCompletedEventHandler(object sender, ConnectorsCategoriesGetAllNodeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ConnectorsFunctionsGetAllCompletedEventHandler(object sender, ConnectorsFunctionsGetAllCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ConnectorsFunctionsGetOneCompletedEventHandler(object sender, ConnectorsFunctionsGetOneCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ConnectorsTypesGetAllNodeCompletedEventHandler(object sender, ConnectorsTypesGetAllNodeCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void DisConnectCompletedEventHandler(object sender, DisConnectCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void OrganizationsGetAllCompletedEventHandler(object sender, OrganizationsGetAllCompletedEventArgs e);
