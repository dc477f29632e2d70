/*
 * Serves the connector-function SOAP operations: each call carries UsrId and UsrPwd, and the
 * operation name selects an add, a read or a definition update on the process repository.
 * Definitions travel as XML text and are stored as UTF-16 bytes, written through UpdateDefinition
 * and read back in GetOneNode with the same encoding, so the two must change together. Any
 * failure, an unknown operation included, is answered as a SOAP fault carrying the innermost
 * exception's message.
 */
using System;
using System.Text;
using System.Web;
using System.Xml;
using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.SoapPort
{
    /// <summary>
    /// CnnSync/Jalrevik2001Cnn.ASP: the connector functions (rows of BprFunctions, definition kept as
    /// UTF-16 XML bytes) that the deployer (015) adds, reads and completes. Errors come back as faults.
    /// </summary>
    public class Jalrevik2001Cnn : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            XmlElement call = SoapRpc.Call(context);
            string usrId = SoapRpc.Arg(call, "UsrId");
            string usrPwd = SoapRpc.Arg(call, "UsrPwd");
            string result = string.Empty;
            try
            {
                switch (call.LocalName)
                {
                    case "FncAddFncIdGet":
                        // Two steps: the procedure creates the row and returns its new id in the
                        // first cell, then the definition built below is stored under that id by a
                        // second call.
                        int fncId = Convert.ToInt32(DataHelper.SPExecuteDataSet(EService.BpRepository, "BPD_SZ_FunctionAdd", usrId, usrPwd,
                            SoapRpc.Arg(call, "pstrConType"), SoapRpc.Arg(call, "pstrCategory"), SoapRpc.Arg(call, "pstrVersion"),
                            SoapRpc.Arg(call, "pstrDescription")).Tables[0].Rows[0][0]);
                        XmlDocument function = new XmlDocument();
                        // The template fixes the element layout a definition starts with; the
                        // Definition children stay empty here and are filled by a later
                        // UpdateDefinition.
                        function.LoadXml("<Function><Properties><Id /><Description /><TypeId /><Remarks /><Version /><Category /><PkgId /></Properties>" +
                            "<Definition><Url /><OpenInNewWindow /><AddTrxId /></Definition></Function>");
                        // The id alone goes in as a CDATA section; the other values are set as
                        // InnerText and escaped as needed.
                        function.SelectSingleNode("//Properties/Id").AppendChild(function.CreateCDataSection(fncId.ToString()));
                        function.SelectSingleNode("//Properties/Description").InnerText = SoapRpc.Arg(call, "pstrDescription");
                        function.SelectSingleNode("//Properties/TypeId").InnerText = SoapRpc.Arg(call, "pstrConType");
                        // Remarks and PkgId reach only the stored definition, not the add
                        // procedure.
                        function.SelectSingleNode("//Properties/Remarks").InnerText = SoapRpc.Arg(call, "pstrRemarks");
                        function.SelectSingleNode("//Properties/Version").InnerText = SoapRpc.Arg(call, "pstrVersion");
                        function.SelectSingleNode("//Properties/Category").InnerText = SoapRpc.Arg(call, "pstrCategory");
                        function.SelectSingleNode("//Properties/PkgId").InnerText = SoapRpc.Arg(call, "plngPkgId");
                        UpdateDefinition(usrId, usrPwd, fncId, function.OuterXml);
                        result = fncId.ToString();
                        break;
                    case "GetOneNode":
                        object definition = DataHelper.SPExecuteDataSet(EService.BpRepository, "BPD_SZ_FunctionGetOne", usrId, usrPwd,
                            Convert.ToInt32(SoapRpc.Arg(call, "pFncId"))).Tables[0].Rows[0][0];
                        // The cell must be a byte array; a DBNull there fails the cast, and the
                        // client gets a fault.
                        result = Encoding.Unicode.GetString((byte[])definition);
                        break;
                    case "UpdateDefinition":
                        UpdateDefinition(usrId, usrPwd, Convert.ToInt32(SoapRpc.Arg(call, "pFncId")), SoapRpc.Arg(call, "pFncDefinition"));
                        break;
                    default:
                        // Thrown inside the try so an unknown operation is answered by the same
                        // fault path.
                        throw new NotSupportedException("Operation not served: " + call.LocalName);
                }
            }
            catch (Exception ex)
            {
                // Rewrapped so the faultstring shows the innermost message; the return keeps
                // Answer from writing a second envelope.
                SoapRpc.Fault(context, new Exception(SoapRpc.Message(ex)));
                return;
            }
            // For UpdateDefinition result stays empty, so Result carries no text.
            SoapRpc.Answer(context, call.LocalName, result);
        }

        private static void UpdateDefinition(string usrId, string usrPwd, int fncId, string definition)
        {
            DataHelper.SPExecuteNonQuery(EService.BpRepository, "BPD_SZ_FunctionUpdateDefinition", usrId, usrPwd, fncId, Encoding.Unicode.GetBytes(definition));
        }
    }
}
