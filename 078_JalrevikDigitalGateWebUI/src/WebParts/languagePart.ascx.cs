/*
 * Lists the languages available to the user in a tree and stores the chosen one in the session. On
 * the first load, Page_Load takes the Query object from session state and GetLanguages fetches the
 * list from the service client, first by user ID and, when that answer is empty, by profile ID.
 * Choosing a node writes its value into the same session Query as LanguageID and redirects to the
 * default page, so the session Query is the state both handlers share.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
 using System;
 using System.Web;
 using System.Web.UI.WebControls;
 using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
 using System.Xml;

 public class languagePart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
 {
  /// <summary>
  /// Reloaded from session in each handler; it carries nothing between requests by itself.
  /// </summary>
  private Query m_oQuery;

  protected System.Web.UI.WebControls.Panel pnlSelection_Header;
  protected System.Web.UI.WebControls.Label lblSelection;
  protected System.Web.UI.WebControls.Panel pnlSelection_Content;
  protected System.Web.UI.WebControls.TreeView tvwLanguages;

  protected void Page_Load(object sender, System.EventArgs e) {
   this.HeaderText = this.GetLocalResourceObject("zHeader").ToString();

   // The tree is filled only on the first request and is not rebuilt here on postbacks; without a
   // session Query it stays empty.
   if (this.IsPostBack == false) {
    this.m_oQuery = this.Session["Query"] as Query;

    if (this.m_oQuery != null) {
     this.GetLanguages(this.m_oQuery.UserID, this.m_oQuery.ProfileID);
    }
   }
  }
  protected void tvwLanguages_SelectedNodeChanged(object sender, System.EventArgs e) {
   this.m_oQuery = this.Session["Query"] as Query;
   if (this.m_oQuery != null) {
    this.m_oQuery.LanguageID = this.tvwLanguages.SelectedNode.Value.Trim();
    this.Session["Query"] = this.m_oQuery;
   }
   // Redirects even when no Query was in session, passing the current query string through
   // unchanged.
   this.Response.Redirect("../default.aspx?" + this.Request["QUERY_STRING"]);
  }

  protected void GetLanguages(string pszUserID, string pszProfileID) {
   XmlDocument oResponseXmlDocument = new XmlDocument();
   oResponseXmlDocument.XmlResolver = null;
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
   oInvokeRequest.MethodName = "DigitalGate|LngGetAllByUsrId";
   ParamList oParamList = new ParamList();
   oParamList.Add("UsrId", pszUserID.Trim());
   oInvokeRequest.ParamList = oParamList.ToString();
   Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient client = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
   Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oInvokeResponse = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse();
   try {
    client.Open();
    oInvokeResponse = client.Invoke(oInvokeRequest);
   }
   catch (Exception exc) {
    Jalrevik.DigitalGate.Web.UI.ExceptionRedirecter.HandleException(exc);
    throw;
   }

   if (oInvokeResponse.Body.Trim() != string.Empty) {
    oResponseXmlDocument.LoadXml(oInvokeResponse.Body);

    // A user lookup whose root element has no children triggers a second request by profile ID,
    // reusing the still-open client.
    if (oResponseXmlDocument.FirstChild.HasChildNodes == false) {
     oInvokeRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
     oInvokeRequest.MethodName = "DigitalGate|LngGetAllByProfId";
     oParamList = new ParamList();
     oParamList.Add("PrfId", pszProfileID.Trim());
     oInvokeRequest.ParamList = oParamList.ToString();
     oInvokeResponse = client.Invoke(oInvokeRequest);
     if (oInvokeResponse.Body.Trim() != string.Empty) {
      oResponseXmlDocument.LoadXml(oInvokeResponse.Body);
     }
    }

    // If neither answer holds a Language element, the existing tree nodes are kept as they were.
    if (oResponseXmlDocument.SelectSingleNode("//Language") != null) {
     this.tvwLanguages.Nodes.Clear();

     foreach (XmlNode oXmlNode in oResponseXmlDocument.SelectNodes("//Language")) {
      TreeNode oTreeNode = new TreeNode();
      oTreeNode.Value = oXmlNode.SelectSingleNode("Description").InnerText.Trim();
      // Value keeps the raw Description for LanguageID, while Text is the local resource named "z"
      // plus that Description, so every description needs a matching resource entry.
      oTreeNode.Text = GetLocalResourceObject("z" + oXmlNode.SelectSingleNode("Description").InnerText.Trim()).ToString();
      // A Default of "1" appends the localized zDefault text in bold, giving for example "English
      // <b>(Default)</b>".
      if (oXmlNode.SelectSingleNode("Default").InnerText.Trim() == "1") {
       oTreeNode.Text = oTreeNode.Text + " " + this.Server.HtmlDecode("<b>") + "(" + GetLocalResourceObject("zDefault").ToString() + ")" + this.Server.HtmlDecode("</b>");
      }
      this.tvwLanguages.Nodes.Add(oTreeNode);
     }
    }
   }

   client.Close();
  }
 };
}
