/*
 * Turns a request to launch a function into a redirect to that function's page. Page_Load reads
 * IDs from the query string, asks the service through IsLocked whether the process instance is
 * locked or gone, and sends those cases to cntInformation.aspx. Otherwise it looks up the launch
 * page with GetFunctionData, creates a transaction package with PackageCreateOne unless an origin
 * transaction ID was given, locks the instance when CheckRightLockInstance reports the site
 * setting on, and redirects to the connector root plus launch page plus the rebuilt query string.
 * Each service helper opens its own client.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
 using System;
 using System.Web;
 using System.Web.UI.WebControls;
 using System.Xml;
 using System.Data;
 using System.IO;
 using JALREVIK.BPMSuite.Utils.DigitalGate;
 using JALREVIK.BPMSuite.DigitalGate.SiteHelper;

 public class launchPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
 {
  #region UserControl Load
  /// <summary>
  /// Runs on every request, postback or not; every path that does not throw ends in
  /// Response.Redirect, so nothing renders from this control.
  /// </summary>
  protected void Page_Load(object sender, System.EventArgs e) {
   QueryStringHelper oQueryStringHelper = null;
   XmlNode oFunctionPathNode = null;
   string pszFunctionNodeValue = string.Empty;
   string pszOrganizationID = string.Empty;
   string pszOperationalUnitID = string.Empty;
   string pszProfileID = string.Empty;
   string pszUserID = string.Empty;
   string pszLanguageID = string.Empty;
   string pszConnectorManager = string.Empty;
   string pszActDesc = string.Empty;
   string pszPngDesc = string.Empty;
   string pszDynamicAtrId = string.Empty;
   string pszDynamicAtrValue = string.Empty;
   string pszNodeKey = string.Empty;
   string pszFullPath = string.Empty;
   long plPngId = 0;
   long plVersionId = 0;
   long plSubProId = 0;
   long plActId = 0;
   long plInsId = 0;
   long plFncId = 0;
   long plTrxId = 0;
   long plTrxIdOrigen = 0;
   bool pInsNotExist = false;
   // One helper both reads the incoming parameters and, through AddParam and
   // GetEncryptedQueryString, builds every outgoing query string in this method.
   oQueryStringHelper = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
   #region Path Setup

   pszFunctionNodeValue = string.Empty;
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Gets the Variables from the Query String
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   if (oQueryStringHelper.GetParam("OId") != null) {
    // Text IDs are trimmed and stay empty strings when absent.
    pszOrganizationID = oQueryStringHelper.GetParam("OId").Trim();
   }
   if (oQueryStringHelper.GetParam("UoId") != null) {
    pszOperationalUnitID = oQueryStringHelper.GetParam("UoId").Trim();
   }
   if (oQueryStringHelper.GetParam("PId") != null) {
    pszProfileID = oQueryStringHelper.GetParam("PId").Trim();
   }
   if (oQueryStringHelper.GetParam("UId") != null) {
    pszUserID = oQueryStringHelper.GetParam("UId").Trim();
   }
   if (oQueryStringHelper.GetParam("Lng") != null) {
    pszLanguageID = oQueryStringHelper.GetParam("Lng").Trim();
   }
   if (oQueryStringHelper.GetParam("ActDesc") != null) {
    pszActDesc = oQueryStringHelper.GetParam("ActDesc").Trim();
   }
   if (oQueryStringHelper.GetParam("PngDesc") != null) {
    pszPngDesc = oQueryStringHelper.GetParam("PngDesc").Trim();
   }
   if (oQueryStringHelper.GetParam("NodeKey") != null) {
    pszNodeKey = oQueryStringHelper.GetParam("NodeKey").Trim();
   }
   if (oQueryStringHelper.GetParam("DynamicAtrId") != null) {
    // The dynamic attribute pair is kept untrimmed and is forwarded only when an origin
    // transaction is given.
    pszDynamicAtrId = oQueryStringHelper.GetParam("DynamicAtrId");
   }
   if (oQueryStringHelper.GetParam("DynamicAtrValue") != null) {
    pszDynamicAtrValue = oQueryStringHelper.GetParam("DynamicAtrValue");
   }

   if (oQueryStringHelper.GetParam("PngId") != null) {
    // Numeric IDs default to 0 when absent; a present but non-numeric value makes long.Parse throw
    // FormatException before any service call.
    plPngId = long.Parse(oQueryStringHelper.GetParam("PngId"));           // BusinessProcess ID
   }
   if (oQueryStringHelper.GetParam("VersionId") != null) {
    plVersionId = long.Parse(oQueryStringHelper.GetParam("VersionId"));          // Version ID
   }
   if (oQueryStringHelper.GetParam("SubProId") != null) {
    plSubProId = long.Parse(oQueryStringHelper.GetParam("SubProId"));           // SubProcess ID
   }
   if (oQueryStringHelper.GetParam("ActId") != null) {
    plActId = long.Parse(oQueryStringHelper.GetParam("ActId"));            // Activity ID
   }
   if (oQueryStringHelper.GetParam("InsId") != null) {
    plInsId = long.Parse(oQueryStringHelper.GetParam("InsId"));            // Instance ID
   }
   if (oQueryStringHelper.GetParam("FncId") != null) {
    plFncId = long.Parse(oQueryStringHelper.GetParam("FncId"));            // Function ID
   }
   if (oQueryStringHelper.GetParam("TrxIdOrigen") != null) {
    plTrxIdOrigen = long.Parse(oQueryStringHelper.GetParam("TrxIdOrigen"));
   }
   else {
    // 0 marks a launch with no previous transaction, which later selects creating a new package.
    plTrxIdOrigen = 0;
   }
   //──────────────────────────────────────────────────────────────────────────────────────────────────────

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Checks if the Instance is locked	before making the call to the webformServer
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   if (this.IsLocked(plPngId, plVersionId, plSubProId, plActId, plInsId, out pInsNotExist)) {
    // Response.Redirect with one argument ends the response, so a locked instance never reaches
    // the checks below; the Locked parameter carries the instance ID to the information page.
    oQueryStringHelper.AddParam("Locked", plInsId.ToString());
    this.Response.Redirect("cntInformation.aspx" + oQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + this.Request["GUID"] + "&ToolId=DG");
    this.Response.End();
   }

   // Reached only when the instance is not locked, since a locked one has already redirected;
   // IsLocked can set both flags from the same row.
   if (pInsNotExist) {
    oQueryStringHelper.AddParam("InsNotExist", plInsId.ToString());
    this.Response.Redirect("cntInformation.aspx" + oQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + this.Request["GUID"] + "&ToolId=DG");
    this.Response.End();
   }
   //──────────────────────────────────────────────────────────────────────────────────────────────────────


   oQueryStringHelper.AddParam("UId", pszUserID);
   // The parameters are written back trimmed and with numbers re-rendered, so a PngId of "007"
   // goes out as "7"; the package created below receives the query string built from them.
   oQueryStringHelper.AddParam("ToolId", "DG");
   oQueryStringHelper.AddParam("Lng", pszLanguageID);
   oQueryStringHelper.AddParam("UoId", pszOperationalUnitID);
   oQueryStringHelper.AddParam("OId", pszOrganizationID);
   oQueryStringHelper.AddParam("PId", pszProfileID);
   oQueryStringHelper.AddParam("ActDesc", pszActDesc);
   oQueryStringHelper.AddParam("PngDesc", pszPngDesc);
   oQueryStringHelper.AddParam("NodeKey", pszNodeKey);
   oQueryStringHelper.AddParam("OnClickType", "2");
   oQueryStringHelper.AddParam("PngId", plPngId.ToString());
   oQueryStringHelper.AddParam("VersionId", plVersionId.ToString());
   oQueryStringHelper.AddParam("SubProId", plSubProId.ToString());
   oQueryStringHelper.AddParam("ActId", plActId.ToString());
   oQueryStringHelper.AddParam("InsId", plInsId.ToString());
   oQueryStringHelper.AddParam("FncId", plFncId.ToString());
   #endregion
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Determines the Dynamic Path of the Function Entity that is to be launched
   // Uses the Query Strings values to check what Function entity was selected in the Left Panel Tree.
   // Based on the entity the path to the Main Data is found.
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   #region Function Path Definition
   oFunctionPathNode = this.GetFunctionData(plFncId, "Function/WebSite/LaunchPage");
   // The launch page is the text of Function/WebSite/LaunchPage in the function definition;
   // without it the user goes to the information page with neither the Locked nor the InsNotExist
   // parameter.
   if (oFunctionPathNode != null) {
    pszFunctionNodeValue = oFunctionPathNode.InnerText.Trim();
   }
   else {
    this.Response.Redirect("cntInformation.aspx" + oQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + this.Request["GUID"] + "&ToolId=DG");
    this.Response.End();
   }
   //──────────────────────────────────────────────────────────────────────────────────────────────────────

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Checks if a function has been loaded before to creates a new Trx ID or clone the previous one
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   if (plTrxIdOrigen == 0) {
    // PackageCreateOne receives the query string as built so far, which does not yet include TrxId
    // or TrxIdOrigen, and its answer becomes the transaction ID; an empty answer yields 0.
    plTrxId = this.PackageCreateOne(pszOrganizationID, pszOperationalUnitID, pszProfileID, pszUserID, plPngId, plVersionId, plSubProId, plActId, plInsId, plFncId, 0, pszLanguageID, oQueryStringHelper.GetEncryptedQueryString());
   }
   else {
    // A given origin transaction is reused as the transaction ID instead of creating a new
    // package.
    plTrxId = plTrxIdOrigen;
   }

   // Both IDs go out, so the launched page sees TrxIdOrigen 0 for a fresh package and TrxId equal
   // to TrxIdOrigen for a reused one.
   oQueryStringHelper.AddParam("TrxId", plTrxId.ToString());
   oQueryStringHelper.AddParam("TrxIdOrigen", plTrxIdOrigen.ToString());

   if (plTrxIdOrigen > 0) {
    oQueryStringHelper.AddParam("DynamicAtrId", pszDynamicAtrId);
    oQueryStringHelper.AddParam("DynamicAtrValue", pszDynamicAtrValue);
   }

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Check if User have the Right Lock Instance
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   if (this.CheckRightLockInstance()) {
    // The lock is taken only after the package exists, just before the redirect, and only when the
    // site-wide setting read by CheckRightLockInstance is on.
    this.LockInstance(pszOrganizationID, pszOperationalUnitID, pszProfileID, pszUserID, plPngId, plVersionId, plSubProId, plActId, plInsId);
   }

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Gets the Path for the WebserverFarm For Interconnection Purposes
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   pszConnectorManager = this.GetConnectorManagerPath();

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Generates the complete Dynamic URL to the Entity Main Data and the WebFormServer Path.
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   pszFullPath = pszConnectorManager + pszFunctionNodeValue + oQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + this.Request["GUID"] + "&ToolId=DG";

   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   // Redirects to the new page
   //──────────────────────────────────────────────────────────────────────────────────────────────────────
   this.Response.Redirect(pszFullPath);
   this.Response.End();

   #endregion
   return;
  }
  #endregion

  #region Private Methods
  /// <summary>
  /// Reads the instance through BusinessProcess|InstanceGetOne and inspects only the first row of
  /// the first table of the answer. It returns true when the ISPALock column is "1", and sets
  /// pInsNotExist when ISPAState is "0"; missing columns, no rows or an empty answer leave both
  /// false.
  /// </summary>
  protected bool IsLocked(long plBusinessProcessID, long plVersionID, long plSubProID, long plActivityID, long plInstanceID, out bool pInsNotExist) {
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "BusinessProcess|InstanceGetOne";
   ParamList oParamList = new ParamList();
   oParamList.Add("PngId", plBusinessProcessID);
   oParamList.Add("VersionId", plVersionID);
   oParamList.Add("SubProId", plSubProID);
   oParamList.Add("ActId", plActivityID);
   oParamList.Add("InsId", plInstanceID);
   oInvokeRequest.ParamList = oParamList.ToString();
   Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse();
   // A service failure is passed to ExceptionRedirecter.HandleException and then rethrown, so the
   // caller never works with the empty default response.
   try {
    client.Open();
    oInvokeResponse = client.Invoke(oInvokeRequest);
    client.Close();
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }


   bool plLocked = false;
   pInsNotExist = false;
   // An empty answer counts as an unlocked, existing instance.
   if (oInvokeResponse.Body.Trim() == string.Empty)
    return plLocked;
   StringReader objSR = new StringReader(oInvokeResponse.Body.Trim());
   System.Data.DataSet dsDataSet = new System.Data.DataSet();
   // DataSet.ReadXml infers tables and columns from the XML, which is why each column is checked
   // for existence before its value is read.
   dsDataSet.ReadXml(objSR);
   if (dsDataSet.Tables.Count > 0 && dsDataSet.Tables[0].Rows.Count > 0) {
    // Values are compared as strings, so "1" locks while "True" or " 1" does not.
    if (dsDataSet.Tables[0].Columns["ISPALock"] != null && dsDataSet.Tables[0].Rows[0]["ISPALock"].ToString() == "1") {
     plLocked = true;
    }
    if (dsDataSet.Tables[0].Columns["ISPAState"] != null && dsDataSet.Tables[0].Rows[0]["ISPAState"].ToString() == "0") {
     pInsNotExist = true;
    }
   }

   return plLocked;
  }
  /// <summary>
  /// Fetches the function definition through Common|GetOneNode and returns the first node matching
  /// pszXmlPath, or null when the answer is empty or has no such node; malformed XML throws
  /// XmlException to the caller.
  /// </summary>
  protected System.Xml.XmlNode GetFunctionData(long plFunctionID, string pszXmlPath) {
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "Common|GetOneNode";
   ParamList oParamList = new ParamList();
   oParamList.Add("FncId", plFunctionID);
   oInvokeRequest.ParamList = oParamList.ToString();
   Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse();
   try {
    client.Open();
    oInvokeResponse = client.Invoke(oInvokeRequest);
    client.Close();
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }
   if (oInvokeResponse.Body.Trim() == string.Empty)
    return null;
   System.Xml.XmlDocument oXmlDocument = new System.Xml.XmlDocument();
   // Without a resolver, LoadXml does not fetch external DTDs or entities named in the answer.
   oXmlDocument.XmlResolver = null;
   try {
    oXmlDocument.LoadXml(oInvokeResponse.Body.Trim());
   }
   catch {
    throw;
   }
   // The path is evaluated from the document node, so Function/WebSite/LaunchPage matches only
   // when the root element is named Function.
   if (oXmlDocument.SelectSingleNode(pszXmlPath) == null)
    return null;
   return oXmlDocument.SelectSingleNode(pszXmlPath);
  }
  /// <summary>
  /// Creates a package through Common|PkgCreateOne from the full launch context and returns the new
  /// ID parsed from the answer: 0 for an empty answer, FormatException for a non-numeric one.
  /// </summary>
  protected long PackageCreateOne(string pszOrganizationID,
                  string pszOperationalUnitID,
                  string pszProfileID,
                  string pszUserID,
                  long plBusinessProcessID,
                  long plVersionID,
                  long plSubProdID,
                  long plActivityID,
                  long plInstanceID,
                  long plFunctionID,
                  long plPackageID,
                  string pszLanguageID,
                  string pszQueryString) {
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "Common|PkgCreateOne";
   ParamList oParamList = new ParamList();
   oParamList.Add("OrgId", pszOrganizationID);
   oParamList.Add("UoId", pszOperationalUnitID);
   oParamList.Add("PrfId", pszProfileID);
   oParamList.Add("UsrId", pszUserID);
   oParamList.Add("PngId", plBusinessProcessID);
   oParamList.Add("VersionId", plVersionID);
   oParamList.Add("SubProId", plSubProdID);
   oParamList.Add("ActId", plActivityID);
   oParamList.Add("InsId", plInstanceID);
   oParamList.Add("FncId", plFunctionID);
   // Page_Load always passes 0 here.
   oParamList.Add("PkgId", plPackageID);
   oParamList.Add("LanguageId", pszLanguageID);
   oParamList.Add("QueryString", pszQueryString);
   oInvokeRequest.ParamList = oParamList.ToString();
   Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse();
   try {
    client.Open();
    oInvokeResponse = client.Invoke(oInvokeRequest);
    client.Close();
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }
   if (oInvokeResponse.Body.Trim() == string.Empty)
    return 0;
   return long.Parse(oInvokeResponse.Body.Trim());
  }
  /// <summary>
  /// Reads the site value stored under DGBPInsEjecFncLock; only a trimmed answer equal to TRUE or
  /// VERDADERO in any letter case counts as on, so " true " enables locking while "1" or "yes" does
  /// not.
  /// </summary>
  protected bool CheckRightLockInstance() {
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "Common|UsrTabsGetWebSiteValue";
   ParamList oParamList = new ParamList();
   oParamList.Add("Key", "DGBPInsEjecFncLock");
   oInvokeRequest.ParamList = oParamList.ToString();
   Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse();
   try {
    client.Open();
    oInvokeResponse = client.Invoke(oInvokeRequest);
    client.Close();
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }

   if (oInvokeResponse.Body.Trim().ToUpper() == "TRUE" || oInvokeResponse.Body.Trim().ToUpper() == "VERDADERO") {
    return true;
   }
   else {
    return false;
   }
  }
  /// <summary>
  /// Asks BusinessProcess|InstanceLockUnLock to lock the instance, sending the current user both as
  /// the locking user and as the caller; the answer is not read.
  /// </summary>
  protected void LockInstance(string pszOrganizatinoID, string pszOperationalUnitID, string pszProfileID, string pszUserID, long plBusinessProcessID, long plVersionID, long plSubProID, long plActivityID, long plInstanceID) {
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = null;
   oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "BusinessProcess|InstanceLockUnLock";
   ParamList oParamList = new ParamList();
   oParamList.Add("Lock", true);
   oParamList.Add("UsrLock", pszUserID);
   oParamList.Add("OrgId", pszOrganizatinoID);
   oParamList.Add("UoId", pszOperationalUnitID);
   oParamList.Add("PrfId", pszProfileID);
   oParamList.Add("UsrId", pszUserID);
   oParamList.Add("PngId", plBusinessProcessID);
   oParamList.Add("VersionId", plVersionID);
   oParamList.Add("SubProId", plSubProID);
   oParamList.Add("ActId", plActivityID);
   oParamList.Add("InsId", plInstanceID);
   oInvokeRequest.ParamList = oParamList.ToString();
   oParamList = null;

   try {
    Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
    client.Open();
    client.Invoke(oInvokeRequest);
    client.Close();
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }
  }
  /// <summary>
  /// Returns the trimmed application value DGBPConnectorsRoot, or an empty string when unset, in
  /// which case the redirect goes to the launch page path alone.
  /// </summary>
  protected string GetConnectorManagerPath() {
   if (this.Application["DGBPConnectorsRoot"] != null)
    return this.Application["DGBPConnectorsRoot"].ToString().Trim();
   return string.Empty;
  }
  #endregion
 };
}
