/*
 * Localizes ASP.NET Web Forms pages through one XML file per page and culture, kept under
 * App_Data\Languages. GenerateCutureFiles walks the form's control tree and writes control texts
 * into the file's Dynamic section, while keeping the Controls and Customs sections of any earlier
 * file. TranslatePage reads the same file back and writes the Dynamic texts into controls matched
 * by ID and ClientID. It then calls TranslateCustomPage, which sets properties listed under
 * Controls by reflection; GetCustomString reads single strings from Customs. Every public method
 * finds the file through GetLocalizableFilePath and uses the per-thread path and document fields,
 * and ParseControls writes into the document that GenerateCutureFiles has just built.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Xml;
using System.Collections;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.LogManager;


namespace JALREVIK.BPMSuite.Utils.Culture
{
    /// <summary>
    /// Member names, not numbers, reach file names and the lang attribute through ToString, so
    /// renaming a member (spelling included) changes which file is written and read; English gives
    /// a name ending in ".English.xml".
    /// </summary>
    public enum Cultures
    {
        Spanish=0,
        English=1,
        Portugese=2
    }

	/// <summary>
	/// m_szFileName and m_oDom are kept per thread, so two requests running at once in the same
	/// AppDomain do not overwrite each other's document or path.
	/// </summary>
	public static class CultureHelper
	{
	    /// <summary>
	    /// Set by every public method to the file path of the page and culture it is working on.
	    /// </summary>
	    [ThreadStatic]
	    private static string m_szFileName;
        /// <summary>
        /// The document being built or read; ParseControls appends to it and searches it for
        /// //Dynamic, so it must already hold the skeleton when that method runs.
        /// </summary>
        [ThreadStatic]
        private static XmlDocument m_oDom;

        /// <summary>
        /// Returns the last URL path segment in lower case, used as the file name stem. Example:
        /// "/app//Forms/Login.aspx" becomes "app/Forms/Login.aspx" and then "login.aspx"; a URL
        /// ending in "/" gives an empty string.
        /// </summary>
        public static string GetPageName(string httpUrl)
        {
            if (httpUrl.StartsWith("/"))
            {
                httpUrl = httpUrl.Substring(1);
            }

            // Replace turns each non-overlapping "//" into "/", so "///" still leaves "//"; only
            // the last segment is used below, so this only matters for the end of the URL.
            if (httpUrl.IndexOf("//") > -1)
            {
                httpUrl = httpUrl.Replace("//", "/");           
            }



            try
            {  
                string[] szArr = httpUrl.Split('/');
                // Split always returns at least one element, so Length - 1 is a valid index.
                return szArr[szArr.Length - 1].ToLower();          
            }
            catch
            {
                return "";
            }
            finally
            {
                GC.Collect();
            }
        }


        /// <summary>
        /// Builds the path of the XML file for a page and culture without checking that the file
        /// exists, creating the Languages folder if it is missing. Example: URL /Forms/Login.aspx
        /// with English gives App_Data\Languages\login.aspx.English.xml under the application's
        /// base directory.
        /// </summary>
        public static string GetLocalizableFilePath(Page pageToLocalize, Cultures eCulture)
        {
            string szHttpAcceptLangage = pageToLocalize.Request.ServerVariables["HTTP_ACCEPT_LANGUAGE"];

            string szFilePath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\Languages\";

            if (!System.IO.Directory.Exists(szFilePath)) 
            {
                System.IO.Directory.CreateDirectory(szFilePath);
            }

            szFilePath += GetPageName(pageToLocalize.Request.ServerVariables["URL"]);

            szFilePath = szFilePath + "." + eCulture.ToString() + ".xml";

            return szFilePath;
        }

        /// <summary>
        /// Walks a control and its descendants, adding one element per control that has an ID and
        /// some text. The element is named after the ID and carries the ClientID; TranslatePage
        /// uses this pair to find the control again.
        /// </summary>
        private static void ParseControls(XmlNode xmlNode, System.Web.UI.Control genControl)
        {
            string szID = "";
            string szText = "";
            string szClientID = "";
            string szInnerHtml = "";

            try
            {
                // Exact type test: a LiteralControl itself is never written, only its children are
                // walked, and subclasses do not take this branch.
                if (genControl.GetType() == typeof(System.Web.UI.LiteralControl))
                {
                    if (genControl.Controls.Count > 0)
                    {
                        foreach (System.Web.UI.Control ctrItem in genControl.Controls)
                        {
                            // Children go to the Dynamic section of m_oDom, not to xmlNode, so the
                            // output is flat and nested controls become siblings.
                            ParseControls(m_oDom.SelectSingleNode("//Dynamic"), ctrItem);
                        }
                    }

                    return;
                }

                // Read by reflection so any control type works; a null ID makes ToString throw,
                // and the inner catch turns that into an empty ID.
                if (genControl.GetType().GetProperty("ID") != null)
                {
                    try
                    {
                        szID = genControl.GetType().GetProperty("ID").GetValue(genControl, null).ToString();
                    }
                    catch
                    {
                        szID = "";
                    }
                }

                // A control without an ID gets no element, but its children are still walked
                // below.
                if (szID.Trim().Length > 0)
                {
                    szID = szID.Trim();

                    if (genControl.GetType().GetProperty("ClientID") != null)
                    {
                        szClientID = genControl.GetType().GetProperty("ClientID").GetValue(genControl, null).ToString();
                    }

                    if (genControl.GetType().GetProperty("Text") != null)
                    {
                        szText = genControl.GetType().GetProperty("Text").GetValue(genControl, null).ToString();
                    }

                    // Value is read after Text, so when a control has both, Value wins;
                    // TranslatePage writes the same text back into both.
                    if (genControl.GetType().GetProperty("Value") != null)
                    {
                        szText = genControl.GetType().GetProperty("Value").GetValue(genControl, null).ToString();
                    }

                    if (genControl.GetType().GetProperty("InnerHtml") != null)
                    {
                        try
                        {
                            szInnerHtml = genControl.GetType().GetProperty("InnerHtml").GetValue(genControl, null).ToString();
                        }
                        catch
                        {
                            szInnerHtml = "";
                        }
                    }

                    // The three cases reduce to: Text or InnerHtml is non-empty after trimming.
                    if ((szText.Trim().Length > 0 && szInnerHtml.Trim().Length == 0) || (szText.Trim().Length > 0 && szInnerHtml.Trim().Length > 0) || (szText.Trim().Length == 0 && szInnerHtml.Trim().Length > 0))
                    {
                        // The ID becomes the element name. An ID that is not a valid XML name
                        // throws here, the outer catch logs it, and that control's children are
                        // then not walked.
                        XmlNode oNode = m_oDom.CreateElement(szID);
                        oNode.Attributes.Append(m_oDom.CreateAttribute("ClientID")).InnerText = szClientID;

                        // Compares the exact full type name, so subclasses of these controls fall
                        // through and get no text.
                        switch (genControl.GetType().ToString())
                        {
                            case "System.Web.UI.HtmlControls.HtmlGenericControl":
                            case "System.Web.UI.HtmlControls.HtmlTableCell":
                                try
                                {
                                    oNode.AppendChild(m_oDom.CreateCDataSection(szInnerHtml.Trim()));
                                }
                                catch { }
                                break;
                            case "System.Web.UI.HtmlControls.HtmlInputButton":
                            case "System.Web.UI.WebControls.LinkButton":
                            case "System.Web.UI.WebControls.Button":
                            case "System.Web.UI.WebControls.Label":
                            case "System.Web.UI.WebControls.TableCell":
                                try
                                {
                                    oNode.AppendChild(m_oDom.CreateCDataSection(szText.Trim()));
                                }
                                catch
                                { }

                                break;
                        }

                        // Attributes do not count towards InnerText, so an element holding only
                        // the ClientID, as for any type not listed above, is not added.
                        if (oNode.InnerText.Trim().Length > 0)
                        {
                            xmlNode.AppendChild(oNode);
                        }

                        oNode = null;
                    }
                }

                if (genControl.Controls.Count > 0)
                {
                    foreach (System.Web.UI.Control ctrItem in genControl.Controls)
                    {
                        // Same flat placement as for literal children: descendants are appended to
                        // Dynamic.
                        ParseControls(m_oDom.SelectSingleNode("//Dynamic"), ctrItem);
                    }
                }
            }
            catch (Exception exc)
            {
                LogManager.Engine.SendToMessageQueue(
                    LogEntityHelper.Fill(exc, "ParseControls(XmlNode xmlNode, Control genControl)::CultureHelper"));
            }
        }

        /// <summary>
        /// Writes a new file with this skeleton: Culture (page, lang) holding Dynamic, Controls and
        /// Customs. Only Dynamic is filled from the form controls; Controls and Customs are saved
        /// empty, so their entries are added to the file by other means, and a file already there
        /// keeps its own.
        /// </summary>
        public static void GenerateCutureFiles(Cultures culture, Page pageToCultorize)
        {
            // Computed outside the try, so an error while building the path reaches the caller
            // instead of the log.
            m_szFileName = GetLocalizableFilePath(pageToCultorize, culture);
            try
            {
                m_oDom = new XmlDocument();
                m_oDom.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Culture />");
                m_oDom.SelectSingleNode("/Culture").Attributes.Append(m_oDom.CreateAttribute("page")).InnerText = GetPageName(pageToCultorize.Request.ServerVariables["URL"]);
                m_oDom.SelectSingleNode("/Culture").Attributes.Append(m_oDom.CreateAttribute("lang")).InnerText = culture.ToString();
                m_oDom.SelectSingleNode("/Culture").AppendChild(m_oDom.CreateElement("Dynamic"));
                m_oDom.SelectSingleNode("/Culture").AppendChild(m_oDom.CreateElement("Controls"));
                m_oDom.SelectSingleNode("/Culture").AppendChild(m_oDom.CreateElement("Customs"));
                
                // Only Controls and Customs are carried over from the old file; the old Dynamic
                // section is discarded and rebuilt from the live page.
                if (System.IO.File.Exists(m_szFileName))
                {
                    XmlDocument oOldDom = new XmlDocument();
                    oOldDom.Load(m_szFileName);

                    foreach (string szSection in new string[] { "Controls", "Customs" })
                    {
                        XmlNode oOldSection = oOldDom.SelectSingleNode("/Culture/" + szSection);
                        if (oOldSection != null)
                        {
                            // ImportNode with deep set to true copies the old section into this
                            // document, because a node cannot be inserted into a different
                            // XmlDocument. The copy replaces the empty placeholder created above.
                            m_oDom.SelectSingleNode("/Culture").ReplaceChild(m_oDom.ImportNode(oOldSection, true), m_oDom.SelectSingleNode("/Culture/" + szSection));
                        }
                    }
                }

                // Only controls under the page's form are walked; a page without a form throws
                // here, and the catch logs it.
                foreach (System.Web.UI.Control ctrItem in pageToCultorize.Form.Controls)
                {
                    ParseControls(m_oDom.SelectSingleNode("//Dynamic"), ctrItem);

                }

                // Save replaces any existing file; its Controls and Customs entries were copied
                // in above.
                m_oDom.Save(m_szFileName);
            }
            catch (Exception exc)
            {
                LogManager.Engine.SendToMessageQueue(
                    LogEntityHelper.Fill(
                            exc, "GenerateCultureFiles(Cultures culture, Page pageToCultorize)::CultureHelper"));
            }
            finally
            {
                // Cleared even after a failure, so the thread does not keep this document for
                // later calls.
                m_oDom = null;
                GC.Collect();
            }
        }


        /// <summary>
        /// Depth-first search returning the first control whose ID and ClientID both match, or
        /// null. Matching ClientID as well separates controls that share an ID inside different
        /// naming containers.
        /// </summary>
        private static System.Web.UI.Control GetControl(string szID, string szClientID, System.Web.UI.Control sourceControl)
        {
            if (sourceControl.ID == szID && sourceControl.ClientID == szClientID)
            {
                return sourceControl;
            }
            else
            {
                if (sourceControl.Controls.Count > 0)
                {
                    foreach (Control ctrItem in sourceControl.Controls)
                    {
                        System.Web.UI.Control ctrRetorno = GetControl(szID, szClientID, ctrItem);

                        if (ctrRetorno != null)
                        {
                            return ctrRetorno;
                        }
                    }
                }

                return null;
            }
        }



        /// <summary>
        /// Applies the Dynamic section of the page's file to the live controls, then calls
        /// TranslateCustomPage even when the file is missing. Load and the ClientID lookup are
        /// outside any try, so a malformed file or an element without a ClientID attribute throws
        /// to the caller.
        /// </summary>
        public static void TranslatePage(Cultures eCulture, System.Web.UI.Page pageToTranslate)
        {
            m_szFileName = GetLocalizableFilePath(pageToTranslate, eCulture);

            if (System.IO.File.Exists(m_szFileName))
            {
                m_oDom = new XmlDocument();
                m_oDom.Load(m_szFileName);

                foreach (System.Xml.XmlNode nodeItem in m_oDom.SelectSingleNode("//Dynamic").ChildNodes)
                {
                    // The element name and ClientID attribute form the key that ParseControls
                    // wrote.
                    System.Web.UI.Control ctrItem = GetControl(nodeItem.Name, nodeItem.Attributes["ClientID"].InnerText, pageToTranslate.Form);

                    if (ctrItem != null)
                    {
                        switch (ctrItem.GetType().ToString())
                        {
                            // Mirrors ParseControls: these types got their text from InnerHtml, so
                            // it goes back there and any markup in it is rendered.
                            case "System.Web.UI.HtmlControls.HtmlGenericControl":
                            case "System.Web.UI.HtmlControls.HtmlTableCell":
                                try
                                {
                                    System.Reflection.PropertyInfo pInfo = ctrItem.GetType().GetProperty("InnerHtml");
                                    pInfo.SetValue(ctrItem, nodeItem.InnerText, null);
                                }
                                catch { }
                        break;
                            case "System.Web.UI.HtmlControls.HtmlInputButton":
                            case "System.Web.UI.WebControls.LinkButton":
                            case "System.Web.UI.WebControls.Button":
                            case "System.Web.UI.WebControls.Label":
                            case "System.Web.UI.WebControls.TableCell":

                                // Both Text and Value are set when present, because ParseControls
                                // may have taken the text from either.
                                try
                                {
                                    System.Reflection.PropertyInfo pInfo = ctrItem.GetType().GetProperty("Text");

                                    if (pInfo != null)
                                    {
                                        pInfo.SetValue(ctrItem, nodeItem.InnerText, null);
                                    }
                                    
                                    pInfo = ctrItem.GetType().GetProperty("Value");
                                    
                                    if (pInfo != null)
                                    {
                                        pInfo.SetValue(ctrItem, nodeItem.InnerText, null);
                                    }
                                }
                                catch { }
                        break;
                        }

                        
                    }
                }

                m_oDom = null;
            }

            GC.Collect();

            TranslateCustomPage(eCulture, pageToTranslate);
        }


        /// <summary>
        /// Applies each node in xmlNodeList whose Id attribute equals index, setting the property
        /// named by its Name attribute to the node's text. The top-level call passes 0, so only
        /// nodes with Id "0" apply to the control itself. For a matched node with more than one
        /// child whose property type name contains "Collection", the value is used as an IList and
        /// item x gets the child nodes whose Id is x. Example: children with Id "0" and "2" set
        /// properties on the first and third items.
        /// </summary>
        private static void SetCustomControlProperties(object source, XmlNodeList xmlNodeList, Type objType, int index)
        {
            System.Reflection.PropertyInfo propInfo = null;

            try
            {
                foreach (XmlNode nodeItem in xmlNodeList)
                {
                    if (nodeItem.Attributes["Id"].InnerText == index.ToString())
                    {
                        propInfo = objType.GetProperty(nodeItem.Attributes["Name"].InnerText);

                        // A read-only property is not set but can still be descended into below,
                        // so a collection exposed only by a getter can be translated item by item.
                        if (propInfo.CanWrite)
                        {
                            // The value is always a string, so a property of another type makes
                            // SetValue throw. An unknown Name leaves propInfo null and throws at
                            // CanWrite instead. Either error is logged and ends the loop, so later
                            // nodes in the same list are not applied.
                            propInfo.SetValue(source, nodeItem.InnerText, null);
                        }

                        if (nodeItem.ChildNodes.Count > 1 && propInfo.PropertyType.Name.IndexOf("Collection") > -1)
                        {
                            System.Collections.IList objTypeArr = (IList)propInfo.GetValue(source, null);

                            for (int x = 0; x < objTypeArr.Count; x++)
                            {
                                SetCustomControlProperties(objTypeArr[x], nodeItem.ChildNodes, objTypeArr[x].GetType(), x);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogManager.Engine.SendToMessageQueue(
                    LogEntityHelper.Fill(
                            exc,
                            "SetCustomControlProperties(object source, XmlNodeList xmlNodeList, Type objType, int index)::CultureHelper"));
            }
            finally
            {
                propInfo = null;
                GC.Collect();
            }   
        }

        /// <summary>
        /// Reads the Controls section of the same file. Each child that has child nodes names its
        /// target control in a Name attribute and lists values for SetCustomControlProperties. An
        /// error in one entry is swallowed and the next entry is tried.
        /// </summary>
        public static void TranslateCustomPage(Cultures eCulture, System.Web.UI.Page pageToTranslate)
        {
            m_szFileName = GetLocalizableFilePath(pageToTranslate, eCulture);

            if (System.IO.File.Exists(m_szFileName))
            {
                m_oDom = new XmlDocument();
                m_oDom.Load(m_szFileName);

                foreach (System.Xml.XmlNode nodeItem in m_oDom.SelectSingleNode("//Controls").ChildNodes)
                {
                    if (nodeItem.ChildNodes.Count > 0)
                    {
                        try
                        {
                            System.Web.UI.Control ctrMatch = null;

                            // A Name such as "grid|pager|lblTotal" is resolved step by step:
                            // "grid" from the form, "pager" inside it, then "lblTotal" inside
                            // that, reaching controls inside naming containers. If a step finds
                            // nothing, the next step searches from the form again.
                            if (nodeItem.Attributes["Name"].InnerText.IndexOf('|') > -1)
                            {

                                string[] connArr = nodeItem.Attributes["Name"].InnerText.Split('|');

                                foreach (string itemName in connArr)
                                {
                                    ctrMatch = (ctrMatch == null) ? pageToTranslate.Form.FindControl(itemName) : ctrMatch.FindControl(itemName);
                                }
                            }

                            // Falls back to the whole Name under the form. If that also finds
                            // nothing, GetType throws on null and the catch skips the entry.
                            if (ctrMatch == null)
                            {
                                ctrMatch = pageToTranslate.Form.FindControl(nodeItem.Attributes["Name"].InnerText);
                            }

                            SetCustomControlProperties(ctrMatch, nodeItem.ChildNodes, ctrMatch.GetType(), 0);

                            
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text of the first Customs/String element whose Id equals szStringId. It
        /// returns an empty string when the file, the element or the read is missing or fails; a
        /// null id matches an empty Id attribute. The file is read from disk on every call.
        /// </summary>
        public static string GetCustomString(Cultures eCulture, string szStringId, System.Web.UI.Page pageReference)
        {
            m_szFileName = GetLocalizableFilePath(pageReference, eCulture);
            XmlNode node = null;

            try
            {
                if (System.IO.File.Exists(m_szFileName))
                {
                    // Reuses a document already held on this thread; Load replaces its whole
                    // content, so nothing from the earlier document remains.
                    if (m_oDom == null)
	                {
                        m_oDom = new XmlDocument();
	                }

                    m_oDom.Load(m_szFileName);

                    foreach (XmlNode stringNode in m_oDom.SelectNodes("//Customs/String"))
                    {
                        XmlAttribute idAttribute = stringNode.Attributes["Id"];

                        if (idAttribute != null && idAttribute.Value == (szStringId ?? string.Empty))
                        {
                            node = stringNode;
                            break;
                        }
                    }

                    if (node != null)
                    {
                        return node.InnerText;
                    }
                    else
                    {
                        return string.Empty;
                    }                    
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception exc)
            {
                LogManager.Engine.SendToMessageQueue(
                    LogEntityHelper.Fill(
                            exc,
                            "GetCustomString(string szStringId, System.Web.UI.Page pageReference)::CultureHelper"));

                return string.Empty;
            }
            finally
            {
                node = null;
                // m_oDom is cleared even on success.
                m_oDom = null;
                GC.Collect();
            }

        }



    }
}
