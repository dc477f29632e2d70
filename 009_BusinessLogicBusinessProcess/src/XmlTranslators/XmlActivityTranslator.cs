  /*
   * Converts the engine's activity XML into an ActivityBE: ids and types from the Activity root,
   * localized descriptions, instance attribute ids, attribute ids and inbox visibility flags. The
   * Description, InsAttributes and Attributes sections are required. InsDescription and
   * InBoxConfig are optional and yield an empty list or an all-false config when absent.
   * TranslateXmlInboxConfig reads the flags through ReadBoolean, which treats only "true" or
   * "verdadero" as set.
   */
  namespace BusinessLogic.BusinessProcess.XmlTranslators {
    using System.Collections.Generic;
    using BusinessEntities.BusinessProcess.TreeView;
    using BusinessEntities.BusinessProcess.Inbox;
    using BusinessEntities.BusinessProcess.ActivityInfo;
    using ActivityBE = BusinessEntities.BusinessProcess.ActivityInfo.ActivityBE;
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Función traductora de los resultados de la operación 'Activity' del motor.
    /// </summary>
    public static class XmlActivityTranslator {

        #region PUBLIC METHODS

        /// <summary>
        /// Translator de la descripción de una actividad.
        /// </summary>
        /// <param name="pszXmlActivity">Parámetro de tipo string que contiene el XML de la actividad devuelto por el engine.</param>
        /// <returns>ActivityBE con las configuraciones de la actividad</returns>
        public static ActivityBE TranslateXmlActivity(string pszXmlActivity) {
            ActivityBE oActivityBE = new ActivityBE();

            // XDocument.Parse throws XmlException on malformed input, and the root must be an
            // Activity element for the reads below.
            XDocument xDoc= XDocument.Parse(pszXmlActivity);

            //Datos principales
            oActivityBE.SubProId = (int)xDoc.Element("Activity").Element("SubProId");
            // The explicit int cast throws when ActId is missing or not an integer, while the
            // string casts below just yield null for a missing element.
            oActivityBE.ActId = (int)xDoc.Element("Activity").Element("ActId");
            oActivityBE.Type = (string)xDoc.Element("Activity").Element("Type");
            oActivityBE.ExecutionType = (string)xDoc.Element("Activity").Element("ExecutionType");

            //Descripions
            oActivityBE.Description = new List<ActivityDescriptionBE>();
            // These chained Element calls assume the section exists; a missing Description or
            // Languages element makes the chain throw NullReferenceException.
            foreach(XElement oNode in xDoc.Element("Activity").Element("Description").Element("Languages").Elements("Language")){
                ActivityDescriptionBE oActDescriptionBE = new ActivityDescriptionBE();
                oActDescriptionBE.LanguageId = (string)oNode.Element("LanguageId");
                oActDescriptionBE.Description = (string)oNode.Element("Description");
                // Only the exact text "1" marks a language as the default; any other value or a
                // missing Default element leaves it false.
                if((string)oNode.Element("Default") == "1") {
                    oActDescriptionBE.Default = true;
                }
                oActivityBE.Description.Add(oActDescriptionBE);
            }

            //Instance Attributes
            oActivityBE.InsAttributes = new List<InsAttributesBE>();
            foreach (XElement oNode in xDoc.Element("Activity").Element("InsAttributes").Elements("Attribute")) {
                InsAttributesBE oInsAttrBE = new InsAttributesBE();
                oInsAttrBE.AtrId = (string)oNode.Element("AtrId");
                oActivityBE.InsAttributes.Add(oInsAttrBE);
            }

            //InsDescriptioon
            oActivityBE.InsDescription = new List<ActivityDescriptionBE>();
            // Unlike Description, InsDescription is optional: each level is checked, so an
            // activity without it gets an empty list.
            if(xDoc.Element("Activity") != null && xDoc.Element("Activity").Element("InsDescription") != null &&
                xDoc.Element("Activity").Element("InsDescription").Element("Languages") != null){
                foreach (XElement oNode in xDoc.Element("Activity").Element("InsDescription").Element("Languages").Elements("Language")) {
                    ActivityDescriptionBE oActDescriptionBE = new ActivityDescriptionBE();
                    oActDescriptionBE.LanguageId = (string)oNode.Element("LanguageId");
                    oActDescriptionBE.Description = (string)oNode.Element("Description");
                    if ((string)oNode.Element("Default") == "1") {
                        oActDescriptionBE.Default = true;
                    }
                    oActivityBE.InsDescription.Add(oActDescriptionBE);
                }
            }
            //Atributes
            oActivityBE.Attributes = new List<string>();
            foreach (XElement oNode in xDoc.Element("Activity").Element("Attributes").Elements("Attribute")) {
                string sAttrId = string.Empty;
                // A missing AtrId child adds a null entry to the list rather than being skipped.
                sAttrId = (string)oNode.Element("AtrId");
                oActivityBE.Attributes.Add(sAttrId);
            }


            //InboxConfiguration
            oActivityBE.InboxConfig = new InboxConfigBE();
            // A missing InBoxConfig element is passed as null and produces a config with every
            // flag false.
            oActivityBE.InboxConfig = TranslateXmlInboxConfig(xDoc.Element("Activity").Element("InBoxConfig"));

            return oActivityBE;
        }

        #endregion

        #region PRIVATE METHODS

        private static InboxConfigBE TranslateXmlInboxConfig(XElement xElement) {
            InboxConfigBE oInboxConfigBE = new InboxConfigBE();
            // Only the first Item under Items is read. When Items is present it is expected to
            // contain an Item holding the flag elements.
            if(xElement != null && xElement.Element("Items") != null){
                oInboxConfigBE.FromIsVisible = ReadBoolean(xElement.Element("Items").Element("Item").Element("From"));
                oInboxConfigBE.StartedIsVisible = ReadBoolean(xElement.Element("Items").Element("Item").Element("Started"));
                oInboxConfigBE.DueIsVisible = ReadBoolean(xElement.Element("Items").Element("Item").Element("Due"));
                oInboxConfigBE.InstanceIsVisible = ReadBoolean(xElement.Element("Items").Element("Item").Element("Instance"));
                oInboxConfigBE.MonoInstanceButtonIsVisible = ReadBoolean(xElement.Element("Items").Element("Item").Element("MonoInstanceButton"));
            }
            return oInboxConfigBE;
        }

        private static bool ReadBoolean (XElement pElement) {
            bool bReturn = false;
            if(pElement != null) {
                // ToLower makes the comparison case-insensitive, so "True" or "VERDADERO" count as
                // true, while "1", "yes" and empty text give false.
                if(((string)pElement).ToLower() == "verdadero" ||
                    ((string)pElement).ToLower() == "true") {
                    bReturn = true;
                }
            }
            return bReturn;
        }

    #endregion
  }
}
