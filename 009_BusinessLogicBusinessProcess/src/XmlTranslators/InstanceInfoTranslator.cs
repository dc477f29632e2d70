namespace BusinessLogic.BusinessProcess.XmlTranslators {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml;
    using BusinessEntities.BusinessProcess.TreeView;
    using BusinessEntities.BusinessProcess.Inbox;
    using BusinessEntities.BusinessProcess.InstanceInfo;
    using BusinessLogic.Common.Helpers;

    ///<summary>
    /// Función traductora de los resultados del querystore generado por el método
    /// GetInstanceHistoric.
    ///</summary>

    public static class InstanceInfoTranslator {

        #region PUBLIC METHODS

        /// <summary>
        /// Translator de los atributos de una Instancia.
        /// </summary>
        /// <param name="poAtributes">Parámetro de tipo DataTable que contiene los atributos de la instancia.</param>
        /// <returns>Entity de atributos de la instancia.</returns>
        public static AtributesBE TranslateInstanceAtributes(DataTable poAtributes) {
            //Creación del objeto de retorno.
            AtributesBE oAtributesBE = new AtributesBE();

            oAtributesBE.Atribute = new List<AtributeBE>();

            if (poAtributes.Rows.Count > 0) {
                AtributeBE oAtributeBE;

                foreach (DataRow drRow in poAtributes.Rows) {
                    oAtributeBE = new AtributeBE();
                    // Column order is fixed: 0 instance id as an integer, 1 id, 2 value, 3
                    // extended bytes, 4 user attribute.
                    oAtributeBE.PngInstanceId = int.Parse(drRow.ItemArray[0].ToString());
                    oAtributeBE.Id = drRow.ItemArray[1].ToString();
                    oAtributeBE.Value = drRow.ItemArray[2].ToString();

                    // DBNull converts to an empty string, so ExtendedValue is only set when column
                    // 3 has data.
                    if (!string.IsNullOrEmpty(drRow.ItemArray[3].ToString())) {
                        oAtributeBE.ExtendedValue = (byte[])drRow.ItemArray[3];
                    }

                    oAtributeBE.UserAtribute = drRow.ItemArray[4].ToString();
                    oAtributesBE.Atribute.Add(oAtributeBE);
                    oAtributeBE = null;
                }
            }

            return oAtributesBE;
        }

        /// <summary>
        /// Translator de los atributos de una Instancia.
        /// </summary>
        /// <param name="poAtributes">Parámetro de tipo XmlDocument que contiene las instancias con sus atributos.</param>
        /// <returns>Entity de atributos de la instancia.</returns>
        public static AtributesDSGBE TranslateInstanceAtributesDSG(XmlDocument poAtributes) {
            //Creación del objeto de retorno.
            AtributesDSGBE oAtributesBE = new AtributesDSGBE();

            oAtributesBE.AtributeDSG = new List<AtributeDSGBE>();

            // The XPath spans every instance in the document, so attributes from all instances end
            // up in one flat list.
            if (poAtributes.SelectSingleNode("//Instances/Instance/Properties/Description/Attributes/Attribute") != null) {
                AtributeDSGBE oAtributeBE;

                foreach (XmlNode nAtribute in poAtributes.SelectNodes("//Instances/Instance/Properties/Description/Attributes/Attribute")) {

                    oAtributeBE = new AtributeDSGBE();
                    // Each matched Attribute node must itself contain an Attribute child with
                    // AttributeId and AttributeValue, or InnerText throws.
                    oAtributeBE.Id = nAtribute.SelectSingleNode("Attribute/AttributeId").InnerText;
                    oAtributeBE.Value = nAtribute.SelectSingleNode("Attribute/AttributeValue").InnerText;

                    oAtributesBE.AtributeDSG.Add(oAtributeBE);
                    oAtributeBE = null;
                }
            }

            return oAtributesBE;
        }


        /// <summary>
        /// Translator de los perfiles de actividad de una entidad.
        /// </summary>
        /// <param name="poProfiles">Parámetro de tipo string que contiene el XML de los perfiles.</param>
        /// <param name="pszProfile">Perfil consultado.</param>
        /// <returns>Entity de perfiles de actividad.</returns>
        public static List<InstProfileBE> TranslateInstProfilesActivity(string poProfiles, string pszProfile) {

            //Creacion del objeto de retorno.
            List<InstProfileBE> oProfiles = new List<InstProfileBE>();
            
            //Creación de objetos Internos
            InstProfileBE oInstProfileBE;
            bool found = false;

            XmlDocument doc = new XmlDocument();

            // A null or empty profiles string yields an empty list.
            if (!string.IsNullOrEmpty(poProfiles)) {
                doc.LoadXml(poProfiles);

                //Load activity info properties
                foreach (XmlNode nodeProfile in doc.SelectNodes("//Profiles/Profile")) {
                    //Sólo para el perfil que está siendo consultado
                    if (!string.IsNullOrEmpty(pszProfile) && pszProfile == nodeProfile.SelectSingleNode("Properties/ProfId").InnerText) {
                        // When the requested profile is found, earlier profiles are cleared and
                        // the loop stops, so the result holds just that profile; otherwise every
                        // profile is returned.
                        oProfiles.Clear();
                        found = true;
                    }

                    oInstProfileBE = new InstProfileBE();
                    oInstProfileBE.functions = new InstFunctionsBE();
                    InstFunctionsBE oFunctionBE = new InstFunctionsBE();
                    oFunctionBE.Functions = new List<InstFunctionBE>();

                    oInstProfileBE.Description = nodeProfile.SelectSingleNode("Properties/ProfId").InnerText;
                    oInstProfileBE.functions = oFunctionBE;

                    oProfiles.Add(oInstProfileBE);
                    oInstProfileBE = null;
                    oFunctionBE = null;

                    if (found) {
                        break;
                    }
                }
            }

            return oProfiles;
        }
        /// <summary>
        /// Translator de las propiedades de la Instancia.
        /// </summary>
        /// <param name="poProperties">Parámetro de tipo DataTable con las Inbox en las que buscar la instancia.</param>
        /// <returns>XmlDocument con la instancia encontrada.</returns>
        public static XmlDocument TranslateInstanceProperties(DataTable poProperties,
                string pszUsr, int piPng, int piVersion, int piSubPro, int? piAct, int piInsId,
                bool? pbHistoric, ResourceAccess.Common.IInterfazCOM poComEngine){
            
            //Creación del objeto de retorno.
            XmlDocument docXmlReturn = new XmlDocument();
            // A null historic flag is sent to the engine as false.
            if(!pbHistoric.HasValue){
                pbHistoric = false;
            }

            if (poProperties.Rows.Count > 0) {
                foreach (DataRow drRow in poProperties.Rows) {

                    // Each inbox row supplies organisation, unit and profile from columns 0 to 2;
                    // Missing.Value leaves the engine's optional arguments unset.
                    docXmlReturn = poComEngine.InvokeXmlDoc(
                            "InboxGetOneNode", drRow.ItemArray[0].ToString(),
                            drRow.ItemArray[1].ToString(), drRow.ItemArray[2].ToString(), pszUsr, piPng,
                            piVersion, piSubPro, piAct, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                            -2, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                            System.Reflection.Missing.Value, piInsId,System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value,System.Reflection.Missing.Value, 
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                            System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, pbHistoric, System.Reflection.Missing.Value);
                    // Stops at the first inbox containing the instance; if none does, the last
                    // inbox's response is returned, or an empty document when there are no rows.
                    if (docXmlReturn.SelectSingleNode("//Inbox/Instances/Instance") != null) {
                        break;
                    }
                }
            }
            return docXmlReturn;
        }


        public static DataTable TranslateInstancePropertiesHistoric(DataSet poDataReader) {

            DataTable dtReturn = new DataTable();
            // Tables[0] throws when the set has no tables; an empty first table yields a new empty
            // DataTable.
            if (poDataReader.Tables[0] != null) {
                if (poDataReader.Tables[0].Rows.Count > 0) {
                    dtReturn = poDataReader.Tables[0];
                }
            }

            return dtReturn;
        }

        public static DataTable TranslateInstanceAtributesHistoric(DataSet poDataReader) {

            DataTable dtReturn = new DataTable();
            if (poDataReader.Tables[0] != null) {
                if (poDataReader.Tables[0].Rows.Count > 0) {
                    dtReturn = poDataReader.Tables[0];
                }
            }
            

            return dtReturn;
        }
        public static DateTime TransaleInstanceDue( XmlNode poDueLog) {
            // OLE date 0 stands for no due date when the DueLog has no DueTime.
            DateTime dtDue = DateTime.FromOADate(0);
            if (poDueLog.SelectSingleNode("DueLog/DueTime") != null) {
                // These paths are relative to poDueLog, so each due log reads its own DueTime.
                dtDue = Conversor.MergeDateTime(poDueLog.SelectSingleNode("DueLog/DueTime/DateValue").InnerText, 
                    poDueLog.SelectSingleNode("DueLog/DueTime/TimeValue").InnerText);
            }

            return dtDue;
        }



        #endregion
    }
}
