/*
 * Builds the runtime attribute values of a business process instance by combining the process
 * definition's attributes with values stored for that instance. GetDataRiverByInsIdEx drives the
 * work. It loads the definition attributes through BusinessProcessFactory when none are passed and
 * loads the instance's stored attributes once through the injected data-access object. It then
 * produces one entry per definition attribute. GetValueByInsId reads one value from the preloaded
 * list when one is given and from the database otherwise, while GetExtendedValueByInsId always
 * queries the database.
 */
using System.Collections.Generic;
using System.Data;
using BusinessLogic.Common;
using ResourceAccess.BusinessProcess;
using BusinessEntities.BusinessProcess;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess.Factories;
using ResourceAccess.BusinessProcess.Interfaces;
using BusinessLogic.BusinessProcess.XmlTranslators;
using BusinessLogic.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess
{
    public class InstAttributeBL : BaseBL, IInstAttributeBL
    {
        /// <summary>
        /// Data-access object for instance attributes; every database read in this class goes
        /// through it.
        /// </summary>
        private IInstAttribute m_AttributeDAC;

        public InstAttributeBL(IInstAttribute pAttributeDAC)
        {
            m_AttributeDAC = pAttributeDAC;
        }

        /// <summary>
        /// Callers may pass pBPAttrs and polstInboxAttribute to skip their queries; either one left
        /// null is loaded here. A pInsId of 0 means a new instance that takes the design-time
        /// initial values. Example: pInsId 5 with no stored rows leaves the list null, so each
        /// attribute's value is then fetched by its own query inside GetValueByInsId.
        /// </summary>
        public DataRiverAttributesBE GetDataRiverByInsIdEx(int pPngId, int pVersionId, long pInsId,
                                                           bool pGetExtendedValues,
                                                           List<BusinessProcessAttributeBE> pBPAttrs,
                                                           List<InboxAttributeBE> polstInboxAttribute, string pszConnectionString)
        {
            DataRiverAttributesBE oDataRiverAttributesExBE = new DataRiverAttributesBE();

            //Get the list of attributes.
            if (pBPAttrs == null)
            {
                pBPAttrs = BusinessProcessFactory.Create().GetAttributes(pPngId, pVersionId, pszConnectionString);
            }

            //Si es una instancia ya existente obtenemos los valores de la base de datos
            if (pInsId > 0 && polstInboxAttribute == null)
            {
                DataSet ds = null;
                ds = m_AttributeDAC.DataRiverGetAllByInsId(pInsId, pszConnectionString);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    polstInboxAttribute = XmlInboxTranslator.TranslateXmlInstAttributes(ds);
                }
            }
            //Si es una nueva instancia iniciamos los valores con los valores establecidos en el diseño.

            oDataRiverAttributesExBE.DataRiverAttributes = new List<DataRiverAttributeBE>();

            // Output order and count follow the definition attributes; stored values with no
            // matching definition attribute are dropped.
            foreach (BusinessProcessAttributeBE oBPAttr in pBPAttrs)
            {
                DataRiverAttributeBE oAttributeBE = new DataRiverAttributeBE();
                oAttributeBE.AtrId = oBPAttr.AtrId;
                if (pInsId == 0)
                {
                    oAttributeBE.AtrValue = oBPAttr.AtrInitialValue;
                }
                else
                {
                    oAttributeBE.AtrValue = GetValueByInsId(pInsId, oBPAttr.AtrId, polstInboxAttribute);                    
                }

                // Extended values are built only on request; otherwise AtrExtendedValue is not
                // assigned here. The content type comes only from the definition, never from the
                // instance.
                if (pGetExtendedValues)
                {                                        
                    oAttributeBE.AtrExtendedValue = new DataRiverAtrExtendedValueBE();

                    if (oBPAttr.AtrInitialExtendedValue != null)
                    {
                        oAttributeBE.AtrExtendedValue.ContentType = oBPAttr.AtrInitialExtendedValue.ContentType;
                    }

                    if (pInsId == 0)
                    {
                        if (oBPAttr.AtrInitialExtendedValue != null)
                        {
                            oAttributeBE.AtrExtendedValue.Data = oBPAttr.AtrInitialExtendedValue.Data;
                        }
                    }
                    else
                    {                        
                        // This is one database query per attribute, made whether or not a
                        // preloaded list was supplied.
                        oAttributeBE.AtrExtendedValue.Data = GetExtendedValueByInsId(pInsId, oBPAttr.AtrId);

                        // An empty or null stored grid/xml value falls back to the design-time
                        // data, except for DataFilesUpload, which keeps its stored value.
                        if ((oAttributeBE.AtrExtendedValue.Data == null || oAttributeBE.AtrExtendedValue.Data.Length == 0) && 
                            oAttributeBE.AtrExtendedValue.ContentType == "grid/xml" &&
                            oAttributeBE.AtrId != "DataFilesUpload")
                        {
                            oAttributeBE.AtrExtendedValue.Data = oBPAttr.AtrInitialExtendedValue.Data;
                        }
                    }
                }                
                oDataRiverAttributesExBE.DataRiverAttributes.Add(oAttributeBE);
            }

            return oDataRiverAttributesExBE;
        }

        public string GetValueByInsId(long pInsId, string pAttrId, List<InboxAttributeBE> polstInboxAttribute)
        {
            DataSet ds;
            string pszValue = string.Empty;
            
            // A preloaded list, even an empty one, is searched without a database call; an id not
            // in it gives an empty string.
            if (polstInboxAttribute != null)
            {
              if ( polstInboxAttribute.Exists(_Attr => _Attr.Id == pAttrId ))
              {
                pszValue = polstInboxAttribute.Find(_Attr => _Attr.Id == pAttrId).Value;
              } else 
              {
                pszValue = string.Empty;
              }
            }
            else
            {
                // Without a list, only this attribute is queried and its AtrValue is converted to
                // a string; no row leaves the empty string.
                ds = m_AttributeDAC.GetValueByInsId(pInsId, pAttrId);

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    pszValue = ds.Tables[0].Rows[0]["AtrValue"].ToString();
                }
            }

            return pszValue;           
        }

        public List<InboxAttributeBE> InstanceGetAttributes(long pInsId, string pszConnectionString)
        {
            DataSet ds;
            Dictionary<string, string> lstInputs;
            List<InboxAttributeBE> InboxAttibutes = new List<InboxAttributeBE>();
            lstInputs = new Dictionary<string, string>();
            lstInputs.Add("InsId", pInsId.ToString());
            ValidarParametros(lstInputs);
            ds = m_AttributeDAC.DataRiverGetAllByInsId(pInsId, pszConnectionString);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                InboxAttibutes = XmlInboxTranslator.TranslateXmlInstAttributes(ds);
            }
            return InboxAttibutes;
        }

        public byte[] GetExtendedValueByInsId(long pInsId, string pAttrId)
        {
            DataSet ds;
            byte[] extendedValueData = null;

            ds = m_AttributeDAC.GetExtendedValueByInsId(pInsId, pAttrId);

            // Returns null when there is no row or AtrValue is not binary; the caller treats null
            // like an empty array for the grid/xml fallback.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                extendedValueData = ds.Tables[0].Rows[0]["AtrValue"] as byte[];
            }

            return extendedValueData;          
        }
    }
}
