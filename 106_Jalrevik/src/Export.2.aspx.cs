/*
 * Builds a downloadable XML export of all rights groups and their items. On the OK click it reads
 * the groups from the tools engine. For each group it asks the engine for that group's items and
 * appends every value to one string inside CDATA sections. The string is parsed into an
 * XmlDocument, saved to a memory stream and written to the response as an attachment named after
 * the text box. Page_Init picks Spanish or English from the session, and Cancel returns to the
 * rights start page with the current query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jalrevik.ToolsInterface;
using System.Xml;
using System.IO;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;

public partial class Tools_RightsMng_Export_Export : ObneDex
{
    /// <summary>
    /// One engine instance serves both the group query and the per-group item queries in
    /// btnOk_Click.
    /// </summary>
    private Jalrevik.ToolsInterface.Engine oEngine = new Jalrevik.ToolsInterface.Engine();
    private Cultures m_eCulture = new Cultures();
    XmlDocument szXmlNode = new XmlDocument();

    protected void Page_Init(object sender, EventArgs e)
    {
        // Only the exact session value "Spanish" selects Spanish; any other value, or no value at
        // all, falls back to English.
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

        // Translation runs on the first request only, not on postbacks.
        if (!IsPostBack)
        {
            //----------------------------------
            // LLAMADA A función de traducción
            //----------------------------------
            CultureHelper.TranslatePage(m_eCulture, this.Page);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Passing false lets the request finish normally instead of aborting it. The raw query
        // string is carried back so the start page gets the same parameters.
        Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"],false);
    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        // An empty file name does nothing: no audit entry is written and no export is sent.
        if (txtNombre.Text != "")
        {
            DataTable ds_grp = new DataTable();
            DataTable ds_rgt = new DataTable();
            string strXMl = "";

            XmlDocument oXMlFile = new XmlDocument();

            // Group rows are read by position: column 0 is the id, 1 the description, 2 the date
            // and 3 the user.
            ds_grp = oEngine.RgtGetAll(); 
            QueryStringHelper objQueryString = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);

            Jalrevik.AuditInterface.Engine oAuditInt = new Jalrevik.AuditInterface.Engine();
            // The audit entry is recorded with fixed codes before the XML is built.
            oAuditInt.AddUsrAudit(objQueryString.GetParam("UId"), 7, 9, 34, null, null, null);

            
            strXMl = "<GroupsRgt>";
            // Each group writes Id, Description, User and Date, then an Items list. For example, a
            // group with two items yields one Group element holding two Item elements inside
            // Items.
            foreach (DataRow row_grp in ds_grp.Rows)
            {
                strXMl += "<Group>";
                strXMl += "<Id><![CDATA[" + row_grp.ItemArray[0].ToString() + "]]></Id>";
                strXMl += "<Description><![CDATA[" + row_grp.ItemArray[1].ToString() + "]]></Description>";
                strXMl += "<User><![CDATA[" + row_grp.ItemArray[3].ToString() + "]]></User>";
                strXMl += "<Date><![CDATA[" + row_grp.ItemArray[2].ToString() + "]]></Date>";
                strXMl += "<Items>";

                // Items are fetched once per group, keyed by the group id from column 0. Item
                // columns 1 to 6 are written, and column 0 of the item row is not exported.
                foreach (DataRow row_rgt in oEngine.RgtItemGetAll(row_grp.ItemArray[0].ToString()).Rows)
                {
                    strXMl += "<Item>";
                    strXMl += "<Id><![CDATA[" + row_rgt.ItemArray[1].ToString() + "]]></Id>";
                    strXMl += "<Description><![CDATA[" + row_rgt.ItemArray[2].ToString() + "]]></Description>";
                    strXMl += "<Date><![CDATA[" + row_rgt.ItemArray[3].ToString() + "]]></Date>";
                    strXMl += "<Value><![CDATA[" + row_rgt.ItemArray[4].ToString() + "]]></Value>";
                    strXMl += "<Type><![CDATA[" + row_rgt.ItemArray[5].ToString() + "]]></Type>";
                    strXMl += "<User><![CDATA[" + row_rgt.ItemArray[6].ToString() + "]]></User>";
                    strXMl += "</Item>";
                }
                strXMl += "</Items></Group>";
            }
            strXMl += "</GroupsRgt>";

            MemoryStream ms2 = new MemoryStream();
            // LoadXml parses the built string, so text that is not well formed throws here, before
            // any response output is touched.
            oXMlFile.LoadXml(strXMl.ToString());
            oXMlFile.Save(ms2);
            // Clearing drops any page output buffered so far, so the download contains only the
            // XML bytes.
            Response.Clear();
            Response.Buffer = true;
            Response.ContentType = ".xml";
            // The attachment name is the trimmed text box value with ".xml" appended.
            Response.AddHeader("Content-Disposition", "attachment;filename=" + txtNombre.Text.Trim() + ".xml");
            Response.BinaryWrite(ms2.ToArray());
            Response.End();

            Response.Redirect("../StartRgt.aspx?" + Request["QUERY_STRING"], false);
        }
    }
}
