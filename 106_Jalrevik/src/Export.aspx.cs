/*
 * Exports every extended property group with its items as an XML file download. The OK handler
 * runs only when a file name has been typed. It reads all groups from the ToolsInterface engine,
 * asks the engine again for each group's items, and builds the XML as a string with every value
 * wrapped in CDATA. The string is parsed into an XmlDocument, saved to a memory stream and written
 * to the response as an attachment. The cancel button sends the browser back to StartProps.aspx
 * with the same query string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.IO;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.ToolsInterface;

public class Export : ObneDex
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected HtmlTableCell tdFilterCaption;
    protected System.Web.UI.WebControls.Image ImgSvcWnd;
    protected HtmlGenericControl spanExportExtProp;
    protected HtmlGenericControl spanChoosePathExtProp;
    protected TextBox txtNombre;
    protected FileUpload FlUpXML;
    protected Button btnOk;
    protected Button btnCancel;

    // String Formas:
    Cultures m_eCulture;

    private Engine oEngine = new Engine();
    private XmlDocument szXmlNode = new System.Xml.XmlDocument();


    protected void Page_Init(object sender, EventArgs e)
    {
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
        if (!Page.IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, Page);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // The client script navigates in the browser and returns false, which stops the postback,
        // so btnCancel_Click runs only if this script does not. JavaScriptStringEncode keeps
        // quotes in the query string from breaking the string literal.
        btnCancel.OnClientClick = "javascript:window.location='../StartProps.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";
    }
    protected void btnOk_Click(object sender, EventArgs e)
    {
        // If the name box is empty, nothing is exported and the page simply posts back unchanged.
        if (txtNombre.Text != "")
        {
            DataTable Dt;
            DataTable DtItem;

            string text = "";
            XmlDocument xmlnode = new System.Xml.XmlDocument();


            Dt = oEngine.ExtGetAll();

            // Guarda auditoria.
            QueryStringHelper QS = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            Jalrevik.AuditInterface.Engine auditInt = new Jalrevik.AuditInterface.Engine();
            // The audit entry is recorded for the UId query parameter before the export is built,
            // so it is written even if the export later fails.
            auditInt.AddUsrAudit(QS.GetParam("UId"), 7, 9, 23);


            // XML.
            text = "<Groups>"; // INIT
            foreach (DataRow dr in Dt.Rows)
            {
                // Group
                text = text + "<Group>";
                // Group fields come from fixed column positions: Id is column 0, Description
                // column 1, User column 3 and Date column 2, so the element order does not follow
                // the column order.
                text = text + "<Id><![CDATA[" + dr.ItemArray[0].ToString() + "]]></Id>";
                text = text + "<Description><![CDATA[" + dr.ItemArray[1].ToString() + "]]></Description>";
                text = text + "<User><![CDATA[" + dr.ItemArray[3].ToString() + "]]></User>";
                text = text + "<Date><![CDATA[" + dr.ItemArray[2].ToString() + "]]></Date>";
                text = text + "<Items>"; // INIT

                // Items are fetched per group with the group's column 0 value as the key, which
                // means one engine call per group row.
                DtItem = oEngine.ExtItemGetAll(dr.ItemArray[0].ToString());

                foreach (DataRow drItem in DtItem.Rows) // iTEMS
                {
                    text = text + "<Item>";
                    // Item column 0 is not written; Id through User map to columns 1 to 6 in
                    // order.
                    text = text + "<Id><![CDATA[" + drItem.ItemArray[1].ToString() + "]]></Id>";
                    text = text + "<Description><![CDATA[" + drItem.ItemArray[2].ToString() + "]]></Description>";
                    text = text + "<Date><![CDATA[" + drItem.ItemArray[3].ToString() + "]]></Date>";
                    text = text + "<Value><![CDATA[" + drItem.ItemArray[4].ToString() + "]]></Value>";
                    text = text + "<Type><![CDATA[" + drItem.ItemArray[5].ToString() + "]]></Type>";
                    text = text + "<User><![CDATA[" + drItem.ItemArray[6].ToString() + "]]></User>";
                    text = text + "</Item>";
                }
                text = text + "</Items>"; // Fin Items
                text = text + "</Group>";
            }
            text = text + "</Groups>"; //FIN


            System.IO.MemoryStream msOutputStream;
            msOutputStream = null;
            msOutputStream = new System.IO.MemoryStream();
            // LoadXml parses the built string, so a value containing the CDATA end marker "]]>"
            // would throw here.
            xmlnode.LoadXml(text.ToString());

            // Guardamos el XML en el Ms.
            xmlnode.Save(msOutputStream);
            
            Response.Clear();
            Response.Buffer = true;
            Response.ContentType = ".xml";
            // The typed name becomes the download file name with ".xml" appended, so "props"
            // downloads as "props.xml".
            Response.AddHeader("Content-Disposition", "attachment;filename=" + txtNombre.Text + ".xml");
            Response.BinaryWrite(msOutputStream.ToArray());

            Response.End();

           Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Redirect with false does not end the request at this point.
        Response.Redirect("../StartProps.aspx?" + Request["QUERY_STRING"], false);
    }
}
