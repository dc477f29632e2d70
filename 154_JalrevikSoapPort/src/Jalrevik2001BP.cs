/*
 * Serves the process-synchronization SOAP operations: the call element names the operation, which
 * selects an Engine method or a direct repository query, and user id and password are read for
 * every call. The answer is a Response document whose Errors node collects the innermost message
 * of any exception, returned as the text of Result; an unknown operation gets a fault instead.
 */
using System;
using System.Data;
using System.Web;
using System.Xml;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Designer.BPDSynchronization;

namespace Jalrevik.SoapPort
{
    /// <summary>
    /// BPDSync/Jalrevik2001BP.ASP: process synchronization for the deployer (015) and the installer
    /// helper (024). Each Result is an XML text holding an Errors element (empty on success, one
    /// Error per failure) and the operation's answer (ReturnValue, Organizations).
    /// </summary>
    public class Jalrevik2001BP : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            XmlElement call = SoapRpc.Call(context);
            string usrId = SoapRpc.Arg(call, "pUsrId");
            string usrPwd = SoapRpc.Arg(call, "pUsrPwd");
            XmlDocument result = new XmlDocument();
            // Errors exists before any operation runs, so the catch can always append to it and a
            // success answers with it empty.
            result.LoadXml("<Response><Errors /></Response>");
            Engine engine = new Engine();
            try
            {
                switch (call.LocalName)
                {
                    case "Connect":
                        // The text Connect returns is not used; only an exception from the
                        // procedure stops the operation, becoming an Error.
                        engine.Connect(usrId, usrPwd);
                        break;
                    case "OrganizationsGetAll":
                        // Checked first, so a refused user gets no Organizations node; rows
                        // appended before a later failure in the loop stay beside the Error.
                        engine.Connect(usrId, usrPwd);
                        XmlNode organizations = result.DocumentElement.AppendChild(result.CreateElement("Organizations"));
                        foreach (DataRow row in DataHelper.SPExecuteDataSet(EService.BpRepository, "BPD_SZ_OrganizationGetAll").Tables[0].Rows)
                        {
                            XmlNode organization = organizations.AppendChild(result.CreateElement("Organization"));
                            organization.AppendChild(result.CreateElement("OrgId")).InnerText = row["OrgId"].ToString();
                            organization.AppendChild(result.CreateElement("UOId")).InnerText = row["OrgUoId"].ToString();
                            organization.AppendChild(result.CreateElement("OrgDescription")).InnerText = row["OrgDescription"].ToString();
                        }
                        break;
                    case "BusinessProcessGetNewPngId":
                        result.DocumentElement.AppendChild(result.CreateElement("ReturnValue")).InnerText = engine.BusinessProcessGetNewPngId(usrId, usrPwd);
                        break;
                    case "BusinessProcessAdd":
                        // Convert.ToInt32 turns a missing argument (null from Arg) into 0, and
                        // non-numeric text throws FormatException, which lands in Errors.
                        engine.BusinessProcessAdd(usrId, usrPwd, Convert.ToInt32(SoapRpc.Arg(call, "pPngId")), Convert.ToInt32(SoapRpc.Arg(call, "pVersionId")),
                            SoapRpc.Arg(call, "pPngDescription"), SoapRpc.Arg(call, "pPngDefinition"), SoapRpc.Arg(call, "pServerId"),
                            Convert.ToInt32(SoapRpc.Arg(call, "pVersionActive")));
                        break;
                    default:
                        // Returns before Answer, so the response holds only the fault envelope.
                        SoapRpc.Fault(context, new NotSupportedException("Operation not served: " + call.LocalName));
                        return;
                }
            }
            catch (Exception ex)
            {
                result.DocumentElement["Errors"].AppendChild(result.CreateElement("Error")).InnerText = SoapRpc.Message(ex);
            }
            // The XML goes in as text, so the client gets it escaped inside Result, e.g. <Errors
            // /> as &lt;Errors /&gt;.
            SoapRpc.Answer(context, call.LocalName, result.OuterXml);
        }
    }
}
