/*
 * Dispatches each request to the matching Components.PESI operation according to its MethodName.
 * InvokeESB is a text wrapper: it deserializes the XML string into a RequestResponseBase subclass,
 * calls Invoke and serializes the response back to XML. Invoke selects the operation, reads Body
 * or ParamList from the request by property name, and returns an InvokeResponse or an
 * InvokeSimpleResponse.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.ValmeRo.Components;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Services.ValmeRo.Services
{
    public class PESI : Interfaces.IPESI
    { 
        /* Enumerados. */
        public enum InvokeMethodName
        { 
            ActivityEnd,
            AttributeGetValue,
            AttributeGetValueEx,
            AttributeGetContentType,
            AttributeSetValue,
            AttributeSetValueEx,
            InstanceDelOne,
            InstanceLockUnlock,
            PackageDelOne,
            PackageGetOne
        }

        /* Métodos. */
        public string InvokeESB(string request)
        {
            string resultado = string.Empty;
            MemoryStream msIn = null;
            MemoryStream msOut = null;
            // Serializing through the base type lets the XmlInclude list on RequestResponseBase
            // map the xsi:type in the XML to the concrete subclass.
            XmlSerializer xs = new XmlSerializer(typeof(RequestResponseBase));
            RequestResponseBase oOutput = null;
            RequestResponseBase oInput = null;            

            try
            {
                // The input string is encoded as UTF-16 bytes for the deserializer, while the
                // output is decoded as UTF-8 from the serializer's bytes.
                msIn = new MemoryStream(UnicodeEncoding.Unicode.GetBytes(request));
                oInput = (RequestResponseBase)xs.Deserialize(msIn);
                msIn.Close();
                msOut = new MemoryStream();
                oOutput = Invoke(oInput);
                xs.Serialize(msOut, oOutput);
                resultado = Encoding.UTF8.GetString(msOut.ToArray());
                msOut.Close();
            }
            catch (Exception ex)
            { 
                // Failures are not thrown to the caller; instead of XML, the returned string is
                // the exception message followed by its stack trace.
                resultado = ex.Message + ex.StackTrace; 
            }
            finally
            {
                msIn = null;
                xs = null;
                oInput = null;
                oOutput = null;
            }
            return resultado;
        }
        
        public RequestResponseBase Invoke(RequestResponseBase request)
        {
            string szStep = string.Empty;

            try
            {
                Services.PESI.InvokeMethodName eMethodName = default(Services.PESI.InvokeMethodName);
                BPService.Entities.JalrevikCQ oResponse = null;
             
                // The step names the requested method, so a logged failure shows which operation
                // was being run.
                szStep = "Method name: " + request.MethodName.ToString();
                eMethodName = request.MethodName;
                switch (eMethodName)
                {
                    case InvokeMethodName.ActivityEnd:
                        // The cast expects the request to be an InvokeRequest, while the cases
                        // that read ParamList expect an InvokeSimpleRequest.
                        oResponse = Components.PESI.ActivityEnd((BPService.Entities.JalrevikCQ)request["Body"]);
                        break;
                    case InvokeMethodName.AttributeGetValue:
                        return Components.PESI.AttributeGetValue(ParamList.GetParamList(request["ParamList"].ToString()));
                    case InvokeMethodName.InstanceLockUnlock:
                        return Components.PESI.InstanceLockUnlock(ParamList.GetParamList(request["ParamList"].ToString()));
                    case InvokeMethodName.PackageDelOne:
                        Components.PESI.PackageDelOne(ParamList.GetParamList(request["ParamList"].ToString()));
                        // Result is always "OK" here, because a failed delete throws before this
                        // line is reached.
                        return new InvokeSimpleResponse() { MethodName = request.MethodName, ResultType = typeof(string).ToString(), Result = "OK"};
                }
                // The ActivityEnd result, or null for unmatched method names, is wrapped here
                // together with the request's MethodName.
                InvokeResponse oOutput = new InvokeResponse();
                szStep = "Preparo el mensaje a devolver...";
                oOutput.MethodName = request.MethodName;
                oOutput.Body = oResponse;
                return oOutput;
            }
            catch (Exception ex)
            {
                Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "Jalrevik Engine Service Interface - " + szStep));
                throw ;
            }
            finally
            {  
            }
        }
    }
}
