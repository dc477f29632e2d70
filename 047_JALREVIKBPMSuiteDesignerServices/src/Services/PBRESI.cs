/*
 * Implements the service contract. InvokeESB deserializes an XML request, hands it to Invoke and
 * serializes the response back to XML text. Invoke first looks on Components.BPRESI for a public
 * static method matching MethodName, ignoring case, and calls it directly; other names go through
 * BPRESI.Reflect and its mapper. BusinessProcessBPMNAdd deletes the stored definitions for a PngId
 * and VersionId and then adds each subprocess. Caught failures are sent to the log message queue
 * before being rethrown.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex.Services
{
    using System;
    using System.IO;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using JALREVIK.BPMSuite.Designer.Services.QuaroRex.Interfaces;
    using System.ServiceModel;

    public class PBRESI : IPBRESI
    {
        /// <summary>
        /// Returns the response as UTF-16 XML text; any failure, including malformed request XML,
        /// returns the exception message followed by its stack trace instead of throwing.
        /// </summary>
        public string InvokeESB(string request)
        {
            string oResult;
            MemoryStream oMemoryStream;
            // Using the base type works for both messages because of the XmlInclude attributes on
            // RequestResponseBase.
            XmlSerializer xs = new XmlSerializer(typeof(RequestResponseBase));
            RequestResponseBase oRequest;
            RequestResponseBase oResponse;
            try
            {
                oMemoryStream = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(request));
                oRequest = (RequestResponseBase)xs.Deserialize(oMemoryStream);
                oMemoryStream.Close();
                oMemoryStream = new MemoryStream();
                oResponse = Invoke(oRequest);
                // UnicodeEncoding(false, false) writes little-endian UTF-16 with no byte-order
                // mark, which matches the Encoding.Unicode decoding on the next line.
                xs.Serialize(new StreamWriter(oMemoryStream, new System.Text.UnicodeEncoding(false, false)), oResponse);
                oResult = System.Text.Encoding.Unicode.GetString(oMemoryStream.ToArray());
                oMemoryStream.Close();
            }
            catch (Exception Ex)
            {
                oResult = Ex.Message + Ex.StackTrace;
            }
            finally
            {
                oMemoryStream = null;
                xs = null;
                oRequest = null;
                oResponse = null;
            }
            return oResult;
        }

        /// <summary>
        /// Builds an InvokeResponse whose Result is the called method's text or, for a method that
        /// returns InvokeResponse, that response's Result; exceptions are logged and then rethrown.
        /// </summary>
        public RequestResponseBase Invoke(RequestResponseBase request)
        {
            Object oTemp = null;
            string szTemp = string.Empty;
            try
            {
                InvokeResponse oResponse;
                System.Reflection.MethodInfo oInfo = typeof(Components.BPRESI).GetMethod(
                    request.MethodName,
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase);

                if (oInfo != null)
                {
                    // The parsed ParamList is passed as the only argument when the request carries
                    // ParamList text and the method takes parameters; otherwise the method is
                    // called with no arguments.
                    if (request["ParamList"] != null && oInfo.GetParameters().Length > 0)
                    {
                        // Both branches invoke in the same way; the return type only decides
                        // whether the raw object is kept for its Result or turned into text now.
                        if (oInfo.ReturnType == typeof(InvokeResponse))
                        {
                            oTemp = oInfo.Invoke(null, new object[] { ParamList.GetParamList(request["ParamList"].ToString()) });
                        }
                        else
                        {
                            oTemp = oInfo.Invoke(null, new object[] { ParamList.GetParamList(request["ParamList"].ToString()) });
                            if (oTemp != null)
                            {
                                szTemp = oTemp.ToString();
                            }
                        }
                    }
                    else
                    {
                        if (oInfo.ReturnType == typeof(InvokeResponse))
                        {
                            oTemp = oInfo.Invoke(null, null);
                        }
                        else
                        {
                            oTemp = oInfo.Invoke(null, null);
                            if (oTemp != null)
                            {
                                szTemp = oTemp.ToString();
                            }
                        }
                    }
                }
                else
                {
                    // A name with no matching static method goes to Reflect, with an empty
                    // ParamList when the request has no ParamList property or value, as with a
                    // plain RequestResponseBase.
                    szTemp = Components.BPRESI.Reflect(request.MethodName, request["ParamList"] == null ? new ParamList() : ParamList.GetParamList(request["ParamList"].ToString()));
                }
                oResponse = new InvokeResponse();
                oResponse.MethodName = request.MethodName;
                if (oInfo != null)
                {
                    if (oInfo.ReturnType == typeof(InvokeResponse))
                    {
                        // Only the Result of the returned InvokeResponse is copied; its other
                        // fields are dropped.
                        oResponse.Result = ((InvokeResponse)oTemp).Result;
                    }
                    else
                    {
                        oResponse.Result = szTemp;
                    }
                }
                else
                {
                    oResponse.Result = szTemp;
                }
                return oResponse;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                // Logs the wrapper, then rethrows the exception raised inside the called method,
                // so callers see its original type.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "Designer Service Interface"));
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                else
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "Designer Service Interface"));
                throw;
            }
        }

        /// <summary>
        /// Deletes everything stored for the PngId and VersionId, then adds each SubProcesses entry
        /// in list order. Only TargetInvocationException is caught and logged; other exceptions,
        /// such as a null SubProcesses list met after the delete has run, reach the caller
        /// unlogged.
        /// </summary>
        public BusinessProcessBPMNAddResponse BusinessProcessBPMNAdd(BusinessProcessBPMNAddRequest request)
        {
            try
            {
                BusinessProcessBPMNAddResponse oResponse = new BusinessProcessBPMNAddResponse();
                JALREVIK.BPMSuite.Designer.BPDSynchronization.Engine oEngine = new BPDSynchronization.Engine();
                oEngine.BusinessProcessBPMNDel(request.PngId, request.VersionId);
                foreach (BusinessProcessBPMNDefinition elem in request.SubProcesses)
                {
                    oEngine.BusinessProcessBPMNAdd(request.PngId,
                                                   request.VersionId,
                                                   elem.PbpxDefinition,
                                                   elem.PbpxDefinitionDiag,
                                                   elem.StartLinks,
                                                   elem.NetId,
                                                   elem.ParentNetId,
                                                   elem.ProcessName,
                                                   elem.LevelNet);

                }
                return oResponse;
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "Designer Service Interface"));
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                else
                {
                    throw;
                }
            }

        }

    }
}
