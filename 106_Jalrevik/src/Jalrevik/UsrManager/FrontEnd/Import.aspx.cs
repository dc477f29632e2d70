/*
 * Imports property groups and their items from an uploaded XML file into the engine, then returns
 * the user to StartProps. Page_Init picks the UI culture from the session and translates the page
 * on the first request. btnOk_Click saves the upload to a randomly named temp file, loads it, and
 * strips an optional AddProps wrapper. It then walks the Groups element, adding each group and
 * then each of its items, and writes an audit record. The radio list decides whether all existing
 * groups are deleted first, and the temp file is removed at the end of the handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Culture;

using Jalrevik.ToolsInterface;
using Jalrevik.Common.WebControls;

namespace Jalrevik.UsrManager.FrontEnd
{
    public partial class Tools_AddProps_Import_Import : ObneDex
    {
        #region Variables

        /// <summary>
        /// Engine used for every group and item write during the import; a new one comes with each
        /// page instance, that is, each request.
        /// </summary>
        Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();

        /// <summary>
        /// Holds the uploaded document; it is reloaded in place when the AddProps wrapper is
        /// stripped.
        /// </summary>
        XmlDocument oXmlNode = new XmlDocument();

        Cultures m_eCulture;
 
        #endregion

        #region Events

        protected void Page_Init(Object sender, EventArgs e)
        {
            // Only the exact session value "Spanish" selects Spanish; any other value, or no
            // value, falls back to English.
            if (Session["Lng"] != null)
            {
                if (Session["Lng"].ToString() == "Spanish")
                {
                    m_eCulture = Cultures.Spanish;
                }
                else
                {
                    m_eCulture = Cultures.English;
                }
            }
            else
            {
                m_eCulture = Cultures.English;
            }

            // Translation runs only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                CultureHelper.TranslatePage(m_eCulture, Page);
                // Item order matters here: index 0 gets the replace-all text and index 1 the add
                // text.
                rblOption.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "ExtPropReplaceAll", Page);
                rblOption.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "ExtPropAddAll", Page);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cancel navigates in the browser without a postback; the query string is
            // JavaScript-encoded so quotes in it cannot end the script string.
            btnCancel.OnClientClick = "javascript:window.location='../StartProps.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Server-side return path that keeps the incoming query string; passing false keeps
            // Redirect from ending the request.
            Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"],false);
        }
 
        protected void btnOk_Click(object sender, EventArgs e)
        {
            // Only a non-empty file name ending in .xml, in any letter case, is processed;
            // otherwise the click does nothing.
            if ( FlUpXML.FileName.ToString() !="" && FlUpXML.FileName.ToLower().EndsWith(".xml") )
            { 

                // A random name in the temp folder keeps concurrent uploads from overwriting one
                // another's files.
                string filename = Path.GetRandomFileName() + ".xml";
                FlUpXML.PostedFile.SaveAs(Path.Combine(Path.GetTempPath(), filename));

                // With no resolver, Load does not fetch external DTDs or entities named in the
                // uploaded file.
                oXmlNode.XmlResolver = null;
                oXmlNode.Load(Path.Combine(Path.GetTempPath(), filename));

                // The wrapper tags are removed by string replacement and the rest is reparsed, so
                // <AddProps><Groups>…</Groups></AddProps> becomes a document rooted at Groups. The
                // reparse succeeds only if a single element remains inside.
                if (oXmlNode.DocumentElement.Name == "AddProps")
                {
                    oXmlNode.LoadXml(oXmlNode.InnerXml.Replace("<AddProps>", "").Replace("</AddProps>", "").Trim());
                }

                // A document rooted at Rights is skipped: nothing is imported, no redirect
                // happens, and only the temp file is deleted.
                if (oXmlNode.DocumentElement.Name != "Rights")
                {
                    // SelectSingleNode on the document looks only at its top-level node, so Groups
                    // must be the root here; otherwise the user is sent back with nothing
                    // imported.
                    if (oXmlNode.SelectSingleNode("Groups") != null)
                    {
                        XmlNodeList oNodeGroup = oXmlNode.SelectSingleNode("Groups").ChildNodes;

                        // Value "0" means replace: all existing groups are deleted before anything
                        // is added.
                        if (rblOption.SelectedValue.ToString() == "0")
                        {
                            oEngine.ExtDeleteGroupAll();
                        }

                        // The whole document and the option value also go to Props_ImportGroup
                        // before the per-group Ext calls below.
                        oEngine.Props_ImportGroup(oXmlNode, rblOption.SelectedValue.ToString());

                        foreach (XmlNode oNodeItem in oNodeGroup)
                        {
                            // Each group node needs User, Id and Description children; if one is
                            // missing, SelectSingleNode returns null and the InnerText access
                            // throws.
                            oEngine.ExtAddNewGroup(oNodeItem.SelectSingleNode("User").InnerText.ToString(), oNodeItem.SelectSingleNode("Id").InnerText.ToString(), oNodeItem.SelectSingleNode("Description").InnerText.ToString());

                            // Items are read from the group's last child element, and each item is
                            // stored under its parent group's Id.
                            foreach (XmlNode oNodeChild in oNodeItem.LastChild.ChildNodes)
                            {
                                oEngine.ExtAddNewItem(oNodeChild.SelectSingleNode("User").InnerText.ToString(), oNodeItem.SelectSingleNode("Id").InnerText.ToString(), oNodeChild.SelectSingleNode("Id").InnerText.ToString(), oNodeChild.SelectSingleNode("Description").InnerText.ToString(), oNodeChild.SelectSingleNode("Value").InnerText.ToString());
                            }
                        }

                        QueryStringHelper objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
                        int iAudTyp = 7;
                        int iAudOp = 9;
                        int iAudSubOp = 22;
                        Jalrevik.AuditInterface.Engine oAuditEngine = new Jalrevik.AuditInterface.Engine();
                        oAuditEngine.AddUsrAudit(objQueryString.GetParam("UId"), iAudTyp, iAudOp, iAudSubOp, null, null, null);


                        // Because Redirect is told not to end the request, execution continues to
                        // the File.Delete below.
                        Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
                    }
                    else
                    {
                        Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
                    }
                }

                // Reached only when no earlier step threw; an exception while loading or importing
                // leaves the temp file in place.
                File.Delete(Path.Combine(Path.GetTempPath(), filename));
            }
          
        }
        #endregion
    }
}
