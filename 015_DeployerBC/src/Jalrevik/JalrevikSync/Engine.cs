/*
 * Uses the Jalrevik2001BP SOAP proxy to check credentials, list organizations, obtain a new PngId
 * and register a business process definition loaded from an XML file. Each public method builds
 * its own proxy from the port URL it is given and parses the service reply, which comes back as an
 * XML string. A non-empty Errors element, or for Connect and GetOrganizations any Error element,
 * marks a failed reply. SyncProcess takes a PngId, such as one from CreatePngId, and loads the
 * process file. UpdateSyncInfo then stamps server, user, timestamp and organization data under
 * Synchronize/Servers, and the edited document is uploaded with BusinessProcessAdd.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Deployer.BC.Jalrevik.JalrevikSync
{
    /// <summary>
    /// Holds no fields, so every method works only from its arguments and the service replies, and
    /// calls do not depend on each other's order.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Returns the PngId it was given, unchanged, once the service accepts the upload. Any
        /// failure in loading, editing or uploading is raised as a single wrapped Exception.
        /// </summary>
        public Int32 SyncProcess(string strOrgId, string strUOId, string strOrgDescription,
                                 Int32 iPngId, 
                                string pUsrIdWS, string pUsrPasswordWs, 
                                string pJalrevikSoapPortUrl, string pProcessFullPath)
        {
            //Leer XML del proceso.
            //Agregar PngId al myBP
            //Agregar Seccion <Synchronize>
            //hacer la llamada al ws BusinessProcessAdd
            XmlDocument oMyBPXml;
            XmlDocument objRes = new XmlDocument();
            
            try
            {
                // The proxy is bound to the caller's port URL, and the same URL is also written
                // into the document as ServerId and passed to BusinessProcessAdd.
                Jalrevik2001BP objJalreVikWs = new Jalrevik2001BP(pJalrevikSoapPortUrl);
                oMyBPXml = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // referenced by the process file.
                oMyBPXml.XmlResolver = null;

                oMyBPXml.Load(pProcessFullPath);

                // The document is edited in place. Exceptions inside UpdateSyncInfo are caught
                // there, so this call returns even if the file lacks the expected Synchronize or
                // Description nodes.
                UpdateSyncInfo(ref oMyBPXml, iPngId, pJalrevikSoapPortUrl, pUsrIdWS, pUsrPasswordWs, 
                               strOrgId, strUOId, strOrgDescription);

                //Guardando en tabla BusinessProcess
                string sResultado = objJalreVikWs.BusinessProcessAdd(pUsrIdWS, pUsrPasswordWs, iPngId, 1, 
                                        oMyBPXml.SelectSingleNode("//BusinessProcess/Properties/Description/Languages/Language[Default='1']/Description").InnerText,
                                        oMyBPXml.OuterXml, pJalrevikSoapPortUrl, 1);

                // The reply is treated as an error only when an Errors element exists and its
                // first occurrence has children. An empty <Errors/> counts as success.
                objRes.LoadXml(sResultado);
                if (objRes.SelectNodes("//Errors").Count > 0 && objRes.SelectNodes("//Errors")[0].HasChildNodes)
                {
                    // This throw is caught by the catch below, so the caller sees it wrapped a
                    // second time, with both message prefixes in the text.
                    throw (new Exception("Error agregando el proceso: " + objRes.SelectNodes("//Errors")[0].InnerText));
                }
                else
                {
                    return (iPngId);
                }
            }
            catch (Exception ex)
            {
                // The original exception is folded into the message via ToString rather than kept
                // as InnerException, so callers must read the text to see the cause.
                throw (new Exception("Error: problemas al sincronizar el proceso.\n\rDetalle: " + ex.ToString())); 
            }
            finally
            {
                oMyBPXml = null;
                GC.Collect();
            }

        }

        /// <summary>
        /// Asks the service for a fresh PngId and returns it as an int, or throws if the reply does
        /// not carry one.
        /// </summary>
        public Int32 CreatePngId(string pJalrevikUsrId, string pJalrevikUsrPassword, string pSoapPortUrl)
        {
            string sResultadoConsulta;
            XmlDocument objRes = new XmlDocument();
            Jalrevik2001BP objJalreVikWs = new Jalrevik2001BP(pSoapPortUrl);

            // The Begin/End pair is used back to back with no callback, so
            // EndBusinessProcessGetNewPngId blocks until the reply arrives and the method behaves
            // synchronously.
            IAsyncResult objAsyncResult = objJalreVikWs.BeginBusinessProcessGetNewPngId(pJalrevikUsrId, pJalrevikUsrPassword, null, null);
            sResultadoConsulta = objJalreVikWs.EndBusinessProcessGetNewPngId(objAsyncResult);
            
            objRes.LoadXml(sResultadoConsulta);
            // Success needs three things together: an Errors element present, that element empty,
            // and a ReturnValue node. Every other combination ends in an exception.
            if (objRes.SelectNodes("//Errors").Count > 0)
            {
                if (!objRes.SelectNodes("//Errors")[0].HasChildNodes)
                {
                    XmlNode nodPngId = objRes.SelectSingleNode("//ReturnValue");
                    if (nodPngId != null)
                    {
                        // Convert.ToInt32 throws if ReturnValue holds non-numeric text or a value
                        // outside the Int32 range. For example, "42" gives 42.
                        return (Convert.ToInt32(nodPngId.InnerText));
                    }
                    else
                    {
                        throw (new Exception("Error obteniendo el nuevo PngId: nodPngId Null "));
                    }
                }
                else
                {
                    throw (new Exception("Error obteniendo el nuevo PngId: " + objRes.SelectNodes("//Errors")[0].InnerText));
                }
            }
            else
            {
                throw (new Exception("Error obteniendo el nuevo PngId: " + objRes.SelectNodes("//Errors")[0].InnerText));
            }
        }

        /// <summary>
        /// Returns true when the service's Connect reply contains no Error element anywhere. The
        /// reply is not otherwise inspected.
        /// </summary>
        public Boolean Connect(string pJalrevikUsrId, string pJalrevikUsrPassword, string pSoapPortUrl)
        {
            XmlDocument objRes = new XmlDocument();
            string sResultadoConsulta;
            Boolean bResultado = false;
            Jalrevik2001BP objJalreVikWs = new Jalrevik2001BP(pSoapPortUrl);

            sResultadoConsulta = objJalreVikWs.Connect(pJalrevikUsrId, pJalrevikUsrPassword);
            objRes.LoadXml(sResultadoConsulta);

            // This tests for "Error", the singular name, unlike the "Errors" checks used by
            // SyncProcess and CreatePngId.
            if(objRes.SelectNodes("//Error").Count == 0)
            {
                bResultado = true;
            }

            return bResultado;
        }

        /// <summary>
        /// Returns one OrganizationUoBE per Organization element in the reply. The list is empty
        /// both when the reply has an Error element and when it lists no organizations.
        /// </summary>
        public List<Deployer.BE.OrganizationUoBE> GetOrganizations(string pJalrevikUsrId,
                                                            string pJalrevikUsrPassword, string pSoapPortUrl)
        {
            XmlDocument objRes = new XmlDocument();
            string sResultadoConsulta;
            List<Deployer.BE.OrganizationUoBE> colOrgs = new List<Deployer.BE.OrganizationUoBE>();
            Jalrevik2001BP objJalreVikWs = new Jalrevik2001BP(pSoapPortUrl);

            sResultadoConsulta = objJalreVikWs.OrganizationsGetAll(pJalrevikUsrId, pJalrevikUsrPassword);

            objRes.LoadXml(sResultadoConsulta);
            if (objRes.SelectNodes("//Error").Count == 0)
            {
                foreach (XmlNode orgNode in objRes.SelectNodes("//Organizations/Organization"))
                {
                    // Each Organization must have OrgId, UOId and OrgDescription children. A
                    // missing one makes SelectSingleNode return null, and InnerText then throws.
                    colOrgs.Add(new Deployer.BE.OrganizationUoBE()
                                    {
                                        OrgId = orgNode.SelectSingleNode("OrgId").InnerText,
                                        UoId = orgNode.SelectSingleNode("UOId").InnerText,
                                        OrgDescription = orgNode.SelectSingleNode("OrgDescription").InnerText
                                    }
                    );
                }
            }

            return colOrgs;
        }

        /// <summary>
        /// Adds one Server entry under BusinessProcess/Properties/Synchronize/Servers and rewrites
        /// the Spanish and English process descriptions to name the organization. Each call appends
        /// another Server, so calling it twice on one document leaves two entries. Exceptions are
        /// caught and discarded, leaving whatever was built before the failure in place.
        /// </summary>
        public void UpdateSyncInfo(ref XmlDocument poDom, Int32 piPngId, string strSoapPortUrl, 
                                                        string strUser, string strPass,
                                                        string strOrgId, string strUOId, string strOrgDescription)
        {
            XmlNode nodServer, nodOrganization, nodProfile, nodUser, nodLastStamp;
            try
            {
                //Create Server Node
                nodServer = poDom.CreateElement("Server");

                // The port URL and the user id are lowercased where they act as identifiers.
                // FirstName and LastName receive the user string in its original case.
                nodServer.AppendChild(poDom.CreateElement("ServerId"))
                    .AppendChild(poDom.CreateCDataSection(strSoapPortUrl.ToLower()));
                nodServer.AppendChild(poDom.CreateElement("PngId")).InnerText = piPngId.ToString();
                 
                //Create User Node
                nodUser = poDom.CreateElement("User");

                nodUser.AppendChild(poDom.CreateElement("UsrId"))
                    .AppendChild(poDom.CreateCDataSection(strUser.ToLower()));
                nodUser.AppendChild(poDom.CreateElement("FirstName"))
                    .AppendChild(poDom.CreateCDataSection(strUser));
                nodUser.AppendChild(poDom.CreateElement("LastName"))
                    .AppendChild(poDom.CreateCDataSection(strUser));
                nodUser.AppendChild(poDom.CreateElement("Gender"))
                    .AppendChild(poDom.CreateCDataSection("M"));
                nodUser.AppendChild(poDom.CreateElement("EMail"))
                    .AppendChild(poDom.CreateCDataSection(string.Empty));

                nodServer.AppendChild(nodUser);

                nodServer.AppendChild(poDom.CreateElement("VersionId")).InnerText = "1";

                //Create Last Update Node
                nodLastStamp = poDom.CreateElement("LastUpdate");

                // Both values are OLE Automation day numbers rendered with the current culture:
                // DateValue from UTC time and TimeValue from local time. The decimal separator
                // therefore follows the machine's culture settings.
                nodLastStamp.AppendChild(poDom.CreateElement("DateValue"))
                    .AppendChild(poDom.CreateCDataSection(DateTime.UtcNow.ToOADate().ToString()));

                nodLastStamp.AppendChild(poDom.CreateElement("TimeValue"))
                    .AppendChild(poDom.CreateCDataSection(DateTime.Now.ToOADate().ToString()));

                nodServer.AppendChild(nodLastStamp);

                //create Organization Node
                nodOrganization = poDom.CreateElement("Organization");

                // These CDATA values use the full organization description. The 30-character cut
                // further down only affects the process description text.
                nodOrganization.AppendChild(poDom.CreateElement("OrgId"))
                    .AppendChild(poDom.CreateCDataSection(strOrgId));
                nodOrganization.AppendChild(poDom.CreateElement("UOId"))
                    .AppendChild(poDom.CreateCDataSection(strUOId));
                nodOrganization.AppendChild(poDom.CreateElement("OrgDescription"))
                    .AppendChild(poDom.CreateCDataSection(strOrgDescription));

                //Create Profiles Node
                nodOrganization.AppendChild(poDom.CreateElement("Profiles"));

                // The query runs against the document before nodServer is attached, so it sees
                // only the file's own Profile elements. Only each PrfId is copied, and every copy
                // gets the same empty documentation, menu and entity skeleton.
                foreach (XmlNode profNode in poDom.SelectNodes("//JalrevikBPEngine/BusinessProcess/Profiles/Profile"))
                {
                    nodProfile = poDom.CreateElement("Profile");

                    nodProfile.AppendChild(poDom.CreateElement("PrfId"))
                        .AppendChild(poDom.CreateCDataSection(profNode.SelectSingleNode("PrfId").InnerText));
                    nodProfile.AppendChild(poDom.CreateElement("Documentation"))
                        .AppendChild(poDom.CreateElement("Languages"));
                    nodProfile.AppendChild(poDom.CreateElement("ExtendedDocumentation"))
                        .AppendChild(poDom.CreateElement("ExtDoc"));
                    nodProfile.SelectSingleNode("ExtendedDocumentation/ExtDoc")
                        .AppendChild(poDom.CreateElement("Name"))
                        .AppendChild(poDom.CreateCDataSection("Extended"));
                    nodProfile.SelectSingleNode("ExtendedDocumentation/ExtDoc")
                        .AppendChild(poDom.CreateElement("Documentation"))
                        .AppendChild(poDom.CreateElement("Languages"));
                    nodProfile.AppendChild(poDom.CreateElement("MenuItems"));
                    nodProfile.AppendChild(poDom.CreateElement("Entities"));

                    nodOrganization.SelectSingleNode("Profiles")
                        .AppendChild(nodProfile);
                }

                nodServer.AppendChild(poDom.CreateElement("Organizations"))
                    .AppendChild(nodOrganization);

                // Servers is created on first use, but Synchronize must already exist. If it does
                // not, SelectSingleNode returns null, and the exception ends the method before the
                // descriptions are updated.
                if (poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize/Servers") == null)
                {
                    poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize").AppendChild(
                        poDom.CreateElement("Servers"));
                }
                //Append first Child
                poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize/Servers")
                    .AppendChild(nodServer);

                // For example, a 45-character description keeps only its first 30 characters here,
                // so the description text stays bounded.
                if (strOrgDescription.Length > 30)
                {
                    strOrgDescription = strOrgDescription.Substring(0, 30);
                }

                //Actualizamos la descripcion de los idiomas del process para que quede reflejada la organizacion
                string sProcDesc;
                // The text is read from the language flagged Default='1' and written to both the
                // Spanish and English entries, so the two end up identical. With OrgId "07" and
                // description "Sales", "@Org-Id" becomes "07-Sales".
                sProcDesc = poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Description/Languages/Language[Default='1']/Description").InnerText;

                sProcDesc = sProcDesc.Replace("@Org-Id", strOrgId + "-" + strOrgDescription);

                poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Description/Languages/Language[LanguageId='Spanish']/Description").InnerText = sProcDesc;
                poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Description/Languages/Language[LanguageId='English']/Description").InnerText = sProcDesc;
            }
            catch
            {
            }
            finally
            {
                nodLastStamp = null;
                nodUser = null;
                nodProfile = null;
                nodOrganization = null;
                nodServer = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Works like UpdateSyncInfo, but for a JobDefinition document: it adds a Server entry
        /// carrying JobId instead of PngId. It also substitutes the organization id into the
        /// Spanish description and the sensor script. Exceptions are discarded here too.
        /// </summary>
        private void UpdateSyncInfoJob(ref XmlDocument poDom, Int32 piJobId, string strSoapPortUrl, string strUser, string strPass,
                                    string strOrgId, string strUOId, string strOrgDescription)
        {
            XmlNode nodServer, nodUser, nodLastStamp;
            try
            {
                //Create Server Node
                nodServer = poDom.CreateElement("Server");

                nodServer.AppendChild(poDom.CreateElement("ServerId")).AppendChild(poDom.CreateCDataSection(strSoapPortUrl.ToLower()));
                nodServer.AppendChild(poDom.CreateElement("JobId")).InnerText = piJobId.ToString();

                //Create User Node
                nodUser = poDom.CreateElement("User");

                nodUser.AppendChild(poDom.CreateElement("UsrId")).AppendChild(poDom.CreateCDataSection(strUser.ToLower()));
                nodUser.AppendChild(poDom.CreateElement("FirstName")).AppendChild(poDom.CreateCDataSection(strUser));
                nodUser.AppendChild(poDom.CreateElement("LastName")).AppendChild(poDom.CreateCDataSection(strUser));
                nodUser.AppendChild(poDom.CreateElement("Gender")).AppendChild(poDom.CreateCDataSection("M"));
                nodUser.AppendChild(poDom.CreateElement("EMail")).AppendChild(poDom.CreateCDataSection(string.Empty));

                nodServer.AppendChild(nodUser);

                //Create Last Update Node
                nodLastStamp = poDom.CreateElement("LastUpdate");

                nodLastStamp.AppendChild(poDom.CreateElement("DateValue"))
                    .AppendChild(poDom.CreateCDataSection(DateTime.UtcNow.ToOADate().ToString()));

                nodLastStamp.AppendChild(poDom.CreateElement("TimeValue"))
                    .AppendChild(poDom.CreateCDataSection(DateTime.Now.ToOADate().ToString()));

                nodServer.AppendChild(nodLastStamp);

                //WARNING !!! Modifica info de Synchronize....................
                poDom.SelectSingleNode("//JobDefinition/Definition/Synchronize/Servers").AppendChild(nodServer);

                //Actualizamos la descripcion de los idiomas del process para que quede reflejada la organizacion
                string sJobDesc;
                sJobDesc = sJobDesc = poDom.SelectSingleNode("//JobDefinition/Definition/Properties/Description/Languages/Language[LanguageId='Spanish']/Description").InnerText;

                // Only the organization id replaces "@Org-Id" here, with no description appended,
                // and only the Spanish description is rewritten.
                sJobDesc = sJobDesc.Replace("@Org-Id", strOrgId );

                sJobDesc = poDom.SelectSingleNode("//JobDefinition/Definition/Properties/Description/Languages/Language[LanguageId='Spanish']/Description").InnerText = sJobDesc;

                String sResultCode;
                // The script is read as plain text, so any existing CDATA is flattened into its
                // string value before "@Org-Id" is replaced.
                sResultCode = poDom.SelectSingleNode("//JobDefinition/FreeDefinition/Sensor/Script/EvalCode").InnerText;
                sResultCode = sResultCode.Replace("@Org-Id", strOrgId);
                XmlNode prevCDataCode = poDom.CreateCDataSection(sResultCode);

                // RemoveAll clears the EvalCode element's children and attributes, and the
                // rewritten script is then stored as a single CDATA section.
                poDom.SelectSingleNode("//JobDefinition/FreeDefinition/Sensor/Script/EvalCode").RemoveAll();
                poDom.SelectSingleNode("//JobDefinition/FreeDefinition/Sensor/Script/EvalCode").AppendChild(prevCDataCode);
            }
            catch
            {
            }
            finally
            {
                nodLastStamp = null;
                nodUser = null;
                nodServer = null;
                GC.Collect();
            }
        }

    }
}
