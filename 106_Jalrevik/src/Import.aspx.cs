/*
 * Imports an uploaded XML file of rights groups and their items. After checking the file name, it
 * loads the document and rewrites a Rights-rooted file into GroupsRgt form. When the root is
 * GroupsRgt, it can first delete every group, then adds each group and its items through the tools
 * engine and writes an audit entry. Page_Init picks the culture from the session and uses it to
 * translate the page and the two import-option labels. Both import and cancel return to
 * StartRgt.aspx with the current query string.
 */
using System;
using System.IO;
using System.Xml;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Jalrevik.Common.WebControls;
using Jalrevik.ToolsInterface;
using JALREVIK.BPMSuite.Utils.Culture;
using Jalrevik.AuditInterface;


public partial class Import : ObneDex
{
    #region Declarations
    /// <summary>
    /// Tools engine that btnOk_Click uses to delete and add groups and items.
    /// </summary>
    private Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();
    /// <summary>
    /// Holds the uploaded document, which btnOk_Click loads and may reload with rewritten text.
    /// </summary>
    private XmlDocument oXmlNode = new XmlDocument();
    #endregion

    private JALREVIK.BPMSuite.Utils.Culture.Cultures m_eCulture;
    #region Events


    protected void Page_Init(object sender, EventArgs e)
    {
        // No session value, or any value other than exactly "Spanish", gives English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish") { m_eCulture = Cultures.Spanish; }
            else { m_eCulture = Cultures.English; }
        }
        else { m_eCulture = Cultures.English; }

        if (!IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);

            // Item 0 is the replace option, whose value "0" makes btnOk_Click delete all groups
            // first; item 1 is the add option.
            rblOption.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "ExtRgtReplaceAll", this);
            rblOption.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "ExtRgtAddAll", this);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Passing false ends the response without aborting the request thread.
        Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        // The name must contain ".xml" after its first character. For example, "rights.xml" gives
        // index 6 and passes, while ".xml" alone gives 0 and is skipped, so the page neither
        // imports nor redirects.
        if (FlUpXML.FileName.ToString() != "" && FlUpXML.FileName.ToLower().IndexOf(".xml") > 0)
        {
            // With no resolver, external resources such as DTDs referenced by the upload are not
            // fetched.
            oXmlNode.XmlResolver = null;
            oXmlNode.Load(FlUpXML.PostedFile.InputStream);

            if (oXmlNode.DocumentElement.Name == "Rights")
            {
                // Text replacement drops the Rights tags and renames Groups to GroupsRgt, so the
                // rewritten document follows the GroupsRgt path below. LoadXml throws if Rights
                // held more than one child, since the result would have no single root.
                oXmlNode.LoadXml(oXmlNode.InnerXml.Replace("<Rights>", "").Replace("</Rights>", "").Replace("<Groups>", "<GroupsRgt>").Replace("</Groups>", "</GroupsRgt>").Trim());
            }

            ////only is Group Rights
            if (oXmlNode.DocumentElement.Name != "AddProps")
            {
                // From the document node, a relative name matches only the root element, so this
                // checks that the root is GroupsRgt; otherwise the user is only sent back.
                if (oXmlNode.SelectSingleNode("GroupsRgt") != null)
                {
                    // Each child of the root is one group.
                    XmlNodeList oXlnNls = oXmlNode.DocumentElement.ChildNodes;
                    // Delete all Groups
                    if (rblOption.SelectedValue.ToString() == "0")
                    {
                        oEngine.RgtDeleteGroupAll();
                    }

                    foreach (XmlNode oXlnNl in oXlnNls)
                    {
                        // Each group needs User, Id and Description children; if one is missing,
                        // SelectSingleNode returns null and reading InnerText throws.
                        oEngine.RgtAddNewGroup(oXlnNl.SelectSingleNode("User").InnerText.ToString(),
                            oXlnNl.SelectSingleNode("Id").InnerText.ToString(), oXlnNl.SelectSingleNode("Description").InnerText.ToString());

                        // Items are read from the group's last child node, whatever its name, and
                        // each is added under the group's Id with its own User, Id, Description
                        // and Value.
                        foreach (XmlNode oXlnOItem in oXlnNl.LastChild.ChildNodes)
                        {
                            oEngine.RgtAddNewItem(oXlnOItem.SelectSingleNode("User").InnerText.ToString(), oXlnNl.SelectSingleNode("Id").InnerText.ToString(),
                                oXlnOItem.SelectSingleNode("Id").InnerText.ToString(), oXlnOItem.SelectSingleNode("Description").InnerText.ToString(),
                                oXlnOItem.SelectSingleNode("Value").InnerText.ToString());
                        }
                    }

                    JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
                    // Logs the import against the UId query parameter once all groups are added.
                    Jalrevik.AuditInterface.Engine objAudit = new Jalrevik.AuditInterface.Engine(); objAudit.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 33, null, null, null); // add audit

                    Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
                }
                else
                {
                    Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
                }
            }

        }
    }


    #endregion
}
