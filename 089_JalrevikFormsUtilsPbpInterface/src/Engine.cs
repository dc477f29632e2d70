/*
 * Parses a business process definition XML once, at construction or whenever BPDefinition is set,
 * and keeps the resulting document so each getter can query it with XPath and map nodes into the
 * entity classes. The definition may arrive either as a BPDefinition document or wrapped in a
 * designerModel root whose pBPScheme attribute carries the inner XML. GetActivities builds the
 * full activity tree of events, dispatcher conditions and dispatchers, and GetFrontActivities
 * narrows that tree to activities referenced from profile menus. GetAttributes and
 * GetUserAttributes read process attributes, and GetDocumentation reads per-activity text from the
 * graph section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Jalrevik.Forms.Utils.PbpInterface.Entities;

namespace Jalrevik.Forms.Utils.PbpInterface
{
    public class Engine
    {
        #region Attributes

        /// <summary>
        /// Raw text exactly as last assigned, including any designerModel wrapper; the getter
        /// returns this, not the unwrapped XML.
        /// </summary>
        string m_szBPDefinition;
        /// <summary>
        /// Parsed BPDefinition document that every query runs against; it is an empty document when
        /// the root matched neither known name.
        /// </summary>
        XmlDocument m_xmlBPDefinition;

        #endregion

        #region Properties
        /// <summary>
        /// Assigning re-parses and replaces the queried document; parse failures surface as a plain
        /// Exception carrying the parser's message.
        /// </summary>
        public string BPDefinition
        {
            get
            {
                return this.m_szBPDefinition;
            }
            set
            {
                XmlDocument xmlDTemp = new XmlDocument();
                // A null resolver keeps LoadXml from fetching external DTDs or entities referenced
                // by the input.
                xmlDTemp.XmlResolver = null;

                // The text is stored and the document reset before parsing, so after a failed
                // parse this property returns the new text while the document is empty.
                this.m_szBPDefinition = value;
                this.m_xmlBPDefinition = new XmlDocument();
                this.m_xmlBPDefinition.XmlResolver = null;

                try
                {
                    xmlDTemp.LoadXml(this.BPDefinition);
                    // The root name decides the format: BPDefinition is used as is, designerModel
                    // has its pBPScheme attribute parsed as a second XML string, and any other
                    // root leaves the empty document, so later queries find nothing. A
                    // designerModel without that attribute throws on the null attribute, and the
                    // catch below rewraps it.
                    if (xmlDTemp.DocumentElement.Name.Equals("BPDefinition"))
                        this.m_xmlBPDefinition = xmlDTemp;
                    else if (xmlDTemp.DocumentElement.Name.Equals("designerModel"))
                        this.m_xmlBPDefinition.LoadXml(xmlDTemp.DocumentElement.Attributes["pBPScheme"].Value);
                }
                catch (Exception ex)
                {
                    throw new Exception("No se puede interpretar el xml del proceso de negocios. Detalles: " + ex.Message);
                }
            }
        }

        #endregion

        #region Constructor(es)

        public Engine(string pszBPDefinition)
        {
            // Going through the setter means an unparseable definition makes the constructor
            // itself throw.
            this.BPDefinition = pszBPDefinition;
        }

        #endregion

        /// <summary>
        /// Returns activities a user can start from a menu: those referenced by some profile's
        /// Activity or Initial_Activity menu item and either typed 'I' or executed 'M'.
        /// </summary>
        public List<Activity> GetFrontActivities()
        {
            string szXPath = "//BPDefinition/JalrevikBPEngine/BusinessProcess/Profiles/Profile//MenuItems/MenuItem[Type='Activity' or Type='Initial_Activity']/BusinessProcessProperties/ActId";
            XmlNodeList xNodes = this.m_xmlBPDefinition.SelectNodes(szXPath);

            List<int> actAsignadas = new List<int>();

            foreach (XmlNode xn in xNodes)
            {
                // This is outside any try block, so a non-numeric ActId escapes as a raw
                // FormatException; repeated ids do no harm because only membership is tested.
                actAsignadas.Add(int.Parse(xn.InnerText));
            }

            // Example: menu items reference 3 and 5; activity 3 has Type 'I', while activity 5 has
            // Type 'A' and ExecutionType 'S', so only activity 3 is returned. Each call re-parses
            // every activity through GetActivities.
            return GetActivities().Where(p => (p.Type == "I" || p.ExecutionType == "M") && actAsignadas.Contains(p.ActId)).ToList();
        }

        /// <summary>
        /// Maps every child of the Activities node into an Activity with its descriptions, events,
        /// dispatcher conditions and dispatchers, keeping document order.
        /// </summary>
        public List<Activity> GetActivities()
        {
            List<Activity> activities = new List<Activity>();

            try
            {
                XmlNode xActivities = this.m_xmlBPDefinition.SelectSingleNode("//BPDefinition/JalrevikBPEngine/BusinessProcess/Activities");
                if (xActivities != null)
                {
                    foreach (XmlNode xActivity in xActivities)
                    {
                        Activity act = new Activity();

                        // Each child element read here must exist: a missing one gives a null
                        // node, the InnerText access throws, and the catch below rewraps it.
                        act.ActId = int.Parse(xActivity.SelectSingleNode("ActId").InnerText);
                        act.SubProId = int.Parse(xActivity.SelectSingleNode("SubProId").InnerText);
                        act.Type = xActivity.SelectSingleNode("Type").InnerText;
                        act.ExecutionType = xActivity.SelectSingleNode("ExecutionType").InnerText;
                        act.Description = new List<Language>();
                        foreach (XmlNode xLang in xActivity.SelectSingleNode("Description/Languages"))
                        {
                            Language lang = new Language();

                            lang.LanguageId = xLang.SelectSingleNode("LanguageId").InnerText;
                            lang.Description = xLang.SelectSingleNode("Description").InnerText;
                            // Default is true only for the exact text '1'; 'true' or ' 1' yields
                            // false.
                            lang.Default = xLang.SelectSingleNode("Default").InnerText.Equals("1");

                            act.Description.Add(lang);
                        }

                        act.Events = new List<Event>();
                        foreach (XmlNode xEvent in xActivity.SelectSingleNode("Events"))
                        {
                            Entities.Event mEvent = new Entities.Event();

                            mEvent.Type = xEvent.SelectSingleNode("Type").InnerText;

                            mEvent.DispatchersConditions = new List<DispatcherCondition>();
                            foreach (XmlNode xDispatcherCond in xEvent.SelectSingleNode("DispatchersConditions"))
                            {
                                DispatcherCondition dispacherCond = new DispatcherCondition();

                                dispacherCond.ConditionId = int.Parse(xDispatcherCond.SelectSingleNode("ConditionId").InnerText);
                                dispacherCond.Description = new List<Language>();
                                foreach (XmlNode xLang in xDispatcherCond.SelectSingleNode("Description/Languages"))
                                {
                                    Language lang = new Language();

                                    lang.LanguageId = xLang.SelectSingleNode("LanguageId").InnerText;
                                    lang.Description = xLang.SelectSingleNode("Description").InnerText;
                                    lang.Default = xLang.SelectSingleNode("Default").InnerText.Equals("1");

                                    dispacherCond.Description.Add(lang);
                                }
                                dispacherCond.EvalCode = xDispatcherCond.SelectSingleNode("EvalCode").InnerText;
                                dispacherCond.Dispatchers = new List<Dispatcher>();
                                foreach (XmlNode xDispatcher in xDispatcherCond.SelectSingleNode("Dispatchers"))
                                {
                                    Dispatcher dispatcher = new Dispatcher();

                                    dispatcher.DispatcherId = int.Parse(xDispatcher.SelectSingleNode("DispatcherId").InnerText);
                                    dispatcher.Description = xDispatcher.SelectSingleNode("Description").InnerText;
                                    dispatcher.DispatcherType = xDispatcher.SelectSingleNode("DispatcherType").InnerText;
                                    dispatcher.InterfaceType = xDispatcher.SelectSingleNode("InterfaceType").InnerText;
                                    // This reads a fixed nested path, so every dispatcher needs
                                    // FreeDefinition/RobotScript/Script/EvalCode, even if that
                                    // element is empty.
                                    dispatcher.RobotScriptEvalCode = xDispatcher.SelectSingleNode("FreeDefinition/RobotScript/Script/EvalCode").InnerText;

                                    dispacherCond.Dispatchers.Add(dispatcher);
                                }

                                mEvent.DispatchersConditions.Add(dispacherCond);
                            }

                            act.Events.Add(mEvent);
                        }

                        activities.Add(act);
                    }
                }
                else
                {
                    // This is thrown inside the try, so callers see this message nested after the
                    // generic prefix added by the catch below.
                    throw new Exception("La definición del proceso de negocio no contiene el nodo Activities.");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Problemas al traducir el xml de actividades. Detalle: " + ex.Message);
            }

            return activities;
        }

        /// <summary>
        /// Reads activity documentation from the JalrevikBPGraph section rather than the engine
        /// section, and returns an empty list when no matching entity exists.
        /// </summary>
        public List<Language> GetDocumentation(int pActId)
        {
            // The id is compared as text against the string value of the ActId node, so 7 matches
            // '7' but not '007'; when several entities match, SelectSingleNode takes the first.
            String szXPatch = string.Format("//BPDefinition/JalrevikBPGraph/Nets/Net/Entities/Entity[(Type='Activity' or Type='Initial_Activity') and ActId='{0}']/Documentation/Languages", pActId.ToString());
            XmlNode xDocumentationLanguages = this.m_xmlBPDefinition.SelectSingleNode(szXPatch);

            List<Language> documentations = new List<Language>();

            if (xDocumentationLanguages != null)
            {
                foreach (XmlNode xLang in xDocumentationLanguages)
                {
                    Language lang = new Language();

                    // No try block wraps this loop, so a missing LanguageId, Description or
                    // Default child throws a NullReferenceException directly to the caller.
                    lang.LanguageId = xLang.SelectSingleNode("LanguageId").InnerText;
                    lang.Description = xLang.SelectSingleNode("Description").InnerText;
                    lang.Default = xLang.SelectSingleNode("Default").InnerText.Equals("1");

                    documentations.Add(lang);
                }
            }

            return documentations;
        }

        /// <summary>
        /// Maps each child of the Attributes node into a JalrevikAttribute with its description and
        /// documentation lists.
        /// </summary>
        public List<JalrevikAttribute> GetAttributes()
        {
            List<JalrevikAttribute> attributes = new List<JalrevikAttribute>();

            try
            {
                XmlNode xAttributes = this.m_xmlBPDefinition.SelectSingleNode("//BPDefinition/JalrevikBPEngine/BusinessProcess/Attributes");
                // When the Attributes node is absent, the loop over null throws, and the catch
                // reports that as an attribute translation problem.
                foreach (XmlNode xAttr in xAttributes)
                {

                    JalrevikAttribute attr = new JalrevikAttribute();

                    // The source element is named AtrId, with a single t, while the property is
                    // AttrId.
                    attr.AttrId = xAttr.SelectSingleNode("AtrId").InnerText;
                    attr.AtrInitialValue = xAttr.SelectSingleNode("AtrInitialValue").InnerText;
                    attr.Description = new List<Language>();
                    foreach (XmlNode xLang in xAttr.SelectSingleNode("Description/Languages"))
                    {
                        Language lang = new Language();

                        lang.LanguageId = xLang.SelectSingleNode("LanguageId").InnerText;
                        lang.Description = xLang.SelectSingleNode("Description").InnerText;
                        lang.Default = xLang.SelectSingleNode("Default").InnerText.Equals("1");

                        attr.Description.Add(lang);
                    }
                    attr.Documentation = new List<Language>();
                    foreach (XmlNode xLang in xAttr.SelectSingleNode("Documentation/Languages"))
                    {
                        Language lang = new Language();

                        lang.LanguageId = xLang.SelectSingleNode("LanguageId").InnerText;
                        lang.Description = xLang.SelectSingleNode("Description").InnerText;
                        lang.Default = xLang.SelectSingleNode("Default").InnerText.Equals("1");

                        attr.Documentation.Add(lang);
                    }

                    attributes.Add(attr);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Problemas al traducir el xml de atributos. Detalle: " + ex.Message);
            }

            return attributes;
        }

        public List<JalrevikAttribute> GetUserAttributes()
        {
            // Drops attributes whose id is in the built-in list, comparing case-sensitively:
            // 'UsrId' is removed but 'usrid' is kept. The list is rebuilt for every attribute
            // tested.
            return GetAttributes().Where(x => !GetPredefinedAttributes().Contains(x.AttrId)).ToList();
        }

        /// <summary>
        /// Fixed set of attribute ids treated as built in, which GetUserAttributes excludes.
        /// </summary>
        private List<string> GetPredefinedAttributes()
        {
            return new List<string>(new string[] 
            {   "OrgId", 
                "PrfAssigned", 
                "PrfNextAssigned", 
                "UoId", 
                "UsrId", 
                "UsrIdOrgChart", 
                "ReturnData", 
                "DataFilesUpload", 
                "PathFilesUpload" 
            });
        }
    }
}
