/*
 * Reads localized documentation text for a process, an activity or a profile from the stored XML
 * definition of a business process version, and counts inbox items for an activity with optional
 * instance filters. Each documentation method loads the version row through the same stored
 * procedure and decodes the definition bytes as UTF-16 XML. It then selects Language nodes under a
 * path and returns the Description of the first node whose LanguageId equals the requested
 * language, or an empty string. The public count overloads build a filter list, turn it into a SQL
 * filter string through SQLQueryFilterMakeFromNode and hand it to the private overload, which runs
 * the count procedure. GetInboxInstanceFilters validates its inputs and returns the profile's menu
 * filters after value replacement, without counting.
 */
using BusinessEntities.BusinessProcess;
using BusinessEntities.BusinessProcess.ActivityInfo;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.BusinessProcess.Factories;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using Dapper;
using JALREVIK.BPMSuite.Common.BPInterface;
using JALREVIK.BPMSuite.Common.LantaNix;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Utils.Reflection;
using Elrevio.LorneZa.Helpers.Serialization;
using ResourceAccess.BusinessProcess;
using ResourceAccess.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// Obtiene la documentación de un perfil específico en el idioma indicado
        /// </summary>
        /// <param name="piPngId"></param>
        /// <param name="piVersionId"></param>
        /// <param name="pPrfId"></param>
        /// <param name="pszLanguageId"></param>
        /// <returns></returns>
        public string GetProfileDocumentation(int piPngId, int piVersionId, string pPrfId, string pszLanguageId)
        {
            // Starting from an empty string means a null definition, an unmatched profile or
            // language, or a missing Description all yield an empty string rather than null.
            var szDocumentation = string.Empty;
            using (var oCnn = BaseDAC.GetConnection())
            {
                var procModel = (from p in oCnn.Query("BPI_EN_BusinessProcessGetOne", new {
                    PngId = piPngId,
                    VersionId = piVersionId }, commandType: System.Data.CommandType.StoredProcedure, transaction: null, buffered: true) select p).FirstOrDefault<dynamic>();
                XmlDocument oXmlDoc = new XmlDocument();
                // PngDefinition holds the definition as bytes; when it is null nothing is parsed
                // and the empty default is returned.
                if (procModel.PngDefinition != null)
                {
                    // load the XML encoded definition
                    oXmlDoc.LoadXml(Encoding.Unicode.GetString((byte[])procModel.PngDefinition));
                    // Profiles live under JalrevikBPEngine, while activities and the process live
                    // under JalrevikBPGraph. The path is relative to the document element, so that
                    // root element itself is not part of it. If the profile id matches nothing,
                    // the result is an empty node list, so the method returns an empty string.
                    var oLanguagesNl = oXmlDoc.DocumentElement.SelectNodes("JalrevikBPEngine/BusinessProcess/Profiles/Profile[PrfId='" + pPrfId + "']/Documentation/Languages/Language");
                    if (oLanguagesNl != null)
                    {
                        foreach (XmlNode node in oLanguagesNl)
                        {
                            var oLanguageIdNode = node.SelectSingleNode("LanguageId");
                            // The language comparison is ordinal and case-sensitive, so a request
                            // for "es" does not match a node containing "ES".
                            if (oLanguageIdNode != null && oLanguageIdNode.InnerText == pszLanguageId)
                            {
                                var oDocNode = node.SelectSingleNode("Description");
                                if (oDocNode != null)
                                    szDocumentation = oDocNode.InnerText;
                                // The loop stops at the first Language node whose LanguageId
                                // matches, even when that node has no Description, so a later
                                // entry for the same language is never read.
                                break;
                            }
                        }

                    }
                }
            }
            return szDocumentation;
        }

        /// <summary>
        /// Obtiene la documentación de una actividad específica en el idioma indicado
        /// </summary>
        /// <param name="piPngId"></param>
        /// <param name="piVersionId"></param>
        /// <param name="piActId"></param>
        /// <param name="pszLanguageId"></param>
        /// <returns></returns>
        public string GetActivityDocumentation(int piPngId, int piVersionId, int piActId, string pszLanguageId)
        {
            var szDocumentation = string.Empty;
            using (var oCnn = BaseDAC.GetConnection())
            {
                var procModel = (from p in oCnn.Query("BPI_EN_BusinessProcessGetOne", new {
                    PngId = piPngId,
                    VersionId = piVersionId }, commandType: System.Data.CommandType.StoredProcedure, transaction: null, buffered: true) select p).FirstOrDefault<dynamic>();
                XmlDocument oXmlDoc = new XmlDocument();
                if (procModel.PngDefinition != null)
                {
                    // load the XML encoded definition
                    oXmlDoc.LoadXml(Encoding.Unicode.GetString((byte[])procModel.PngDefinition));
                    // Entities are matched on the exact text of their ActId element; for piActId 5
                    // the predicate is [ActId='5'], so "05" would not match. Matching entities
                    // from every Net are gathered in document order, and the first match for the
                    // language wins.
                    var oLanguagesNl = oXmlDoc.DocumentElement.SelectNodes("JalrevikBPGraph/Nets/Net/Entities/Entity[ActId='" + piActId.ToString() + "']/Documentation/Languages/Language");
                    if (oLanguagesNl != null)
                    {
                        foreach(XmlNode node in oLanguagesNl)
                        {
                            var oLanguageIdNode = node.SelectSingleNode("LanguageId");
                            if (oLanguageIdNode != null && oLanguageIdNode.InnerText == pszLanguageId)
                            {
                                var oDocNode = node.SelectSingleNode("Description");
                                if (oDocNode != null)
                                    szDocumentation = oDocNode.InnerText;
                                break;
                            }
                        }
                        
                    }
                }
            }
            return szDocumentation;
        }

        public string GetProcessDocumentation(int piPngId, int piVersionId, string pszLanguageId)
        {
            var szDocumentation = string.Empty;
            using (var oCnn = BaseDAC.GetConnection())
            {
                var procModel = (from p in oCnn.Query("BPI_EN_BusinessProcessGetOne", new { PngId = piPngId, VersionId = piVersionId }, commandType: System.Data.CommandType.StoredProcedure, transaction: null, buffered: true) select p).FirstOrDefault<dynamic>();
                XmlDocument oXmlDoc = new XmlDocument();
                if (procModel.PngDefinition != null)
                {
                    // load the XML encoded definition
                    oXmlDoc.LoadXml(Encoding.Unicode.GetString((byte[])procModel.PngDefinition));
                    // This path has no key predicate, so Language nodes from every Net are
                    // collected; with several nets, the first net in document order that has the
                    // language supplies the text.
                    var oLanguagesNl = oXmlDoc.DocumentElement.SelectNodes("JalrevikBPGraph/Nets/Net/Documentation/Languages/Language");
                    if (oLanguagesNl != null)
                    {
                        foreach (XmlNode node in oLanguagesNl)
                        {
                            var oLanguageIdNode = node.SelectSingleNode("LanguageId");
                            if (oLanguageIdNode != null && oLanguageIdNode.InnerText == pszLanguageId)
                            {
                                var oDocNode = node.SelectSingleNode("Description");
                                if (oDocNode != null)
                                    szDocumentation = oDocNode.InnerText;
                                break;
                            }
                        }

                    }
                }
            }
            return szDocumentation;
        }
        

        private int GetInboxCant(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, string pszInstanceFilters, bool pbHayFiltros, int? piISPADue = null, DateTime? pdtISPADate = null)
        {
            // The count stays 0 when the procedure returns no scalar.
            int icant = 0;
            // Only the process, version, subprocess, activity, filter and due-date arguments reach
            // the procedure; the organization, unit, profile and user ids are not sent. A
            // piSubProId of 0 is sent as NULL, and the filter string is sent only when
            // pbHayFiltros is true.
            using (var oCnn = BaseDAC.GetConnection())
            {
                //Llamo al procedimiento almacenado
                var res = oCnn.ExecuteScalar("BPI_EN_ActivityInboxGetCountByActivity", new
                {
                    PiPngId = piPngId,
                    PiVersionId = piVersionId,
                    PiSubProId = (piSubProId != 0) ? (int?)piSubProId : null,
                    PiActId = piActId,
                    PsrInstanceFilters = pbHayFiltros ? pszInstanceFilters : null,
                    PiISPADue = piISPADue,
                    PdtISPADate = pdtISPADate
                }, commandType: System.Data.CommandType.StoredProcedure);

                // A non-null scalar is converted with Convert.ToInt32, so a numeric 12 of another
                // integral type becomes 12.
                if (res != null)
                   icant =  Convert.ToInt32(res);
                
                return icant;
            }
        }

        /// <summary>
        /// This overload uses only the caller's filters and never reads the profile's menu filters;
        /// a null or empty list leaves the filter string null and pbHayFiltros false, so the count
        /// is unfiltered.
        /// </summary>
        public int GetInboxCant(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, List<InstanceFilterBE> pLstInstanceFilters, int? piISPADue = null, DateTime? pdtISPADate = null)
        {
            string pszInstanceFilters = null;
            bool pbHayFiltros = false;
            if (pLstInstanceFilters != null && pLstInstanceFilters.Count > 0)
            {
                // Placeholders in the caller's filters are replaced with values for this
                // organization, unit, profile, user, process and activity before any SQL is built.
                var lstInstanceFilters = this.NodeFilterReplaceValues(pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId, piActId, piSubProId, pLstInstanceFilters);
                // pbHayFiltros comes from SQLQueryFilterMakeFromNode, so a non-empty list can
                // still produce no filter to send.
                pszInstanceFilters = SQLQueryFilterMakeFromNode(lstInstanceFilters, piPngId, out pbHayFiltros);
            }
            // The optional due-date arguments pass straight through to the count procedure.
            return GetInboxCant(pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId, piSubProId, piActId, pszInstanceFilters, pbHayFiltros, piISPADue, pdtISPADate);
        }


        /// <summary>
        /// Obtener un item de inbox calculándole los filtros
        /// </summary>
        /// <param name="pszOrgId"></param>
        /// <param name="pszUoId"></param>
        /// <param name="pszProfId"></param>
        /// <param name="pszUsrId"></param>
        /// <param name="piPngId"></param>
        /// <param name="piVersionId"></param>
        /// <param name="piSubProId"></param>
        /// <param name="piActId"></param>
        /// <param name="pszNodeKey"></param>
        /// <param name="poInstanceFilters"></param>
        /// <param name="pbOverrideExistingFilters"></param>
        /// <returns></returns>
        public int GetInboxCant(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, string pszNodeKey, List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters)
        {
            //perfil
            var oProfile = new ProfileBE();
            // The cached profile is looked up only when organization, unit and profile ids are all
            // non-empty; otherwise an empty ProfileBE stands in. The as cast yields null when the
            // cache returns nothing or another type, which the check below handles.
            if (!(string.IsNullOrEmpty(pszOrgId) || string.IsNullOrEmpty(pszUoId) || string.IsNullOrEmpty(pszProfId)))
                oProfile = (ProfileCache.GetItem(pszOrgId, pszUoId, pszProfId, piPngId, piVersionId) as ProfileBE);

            var oNodeFilters = new List<InstanceFilterBE>();
            var lstInstanceFilters = new List<InstanceFilterBE>();

            if (oProfile != null && oProfile.MenuItems != null)
            {
                // FiltersGetAllByAct fills oNodeFilters by reference from the profile menu items
                // for the given subprocess, activity and node key.
                FiltersGetAllByAct(ref oNodeFilters, oProfile.MenuItems, piSubProId, piActId, pszNodeKey);
                oNodeFilters = NodeFilterReplaceValues(pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId, piActId, piSubProId, oNodeFilters);
            }

            // Three cases: without caller filters only the profile filters are used; with
            // pbOverrideExistingFilters the two lists are combined through MergeFilters; otherwise
            // only the caller filters are used and the profile filters are dropped. Caller filters
            // here do not go through NodeFilterReplaceValues.
            if (poInstanceFilters == null || poInstanceFilters.Count == 0)
            {
                lstInstanceFilters = oNodeFilters;
            }
            else if (pbOverrideExistingFilters)
            {
                lstInstanceFilters = MergeFilters(poInstanceFilters, oNodeFilters);
            }
            else
            {
                lstInstanceFilters.AddRange(poInstanceFilters);
            }

            bool pbHayFiltros;
            var pszInstanceFilters = SQLQueryFilterMakeFromNode(lstInstanceFilters, piPngId, out pbHayFiltros);
            // The due-date arguments are not passed, so the count procedure receives them as null.
            return GetInboxCant(pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId, piSubProId, piActId, pszInstanceFilters, pbHayFiltros );
        }

        /// <summary>
        /// Toma los filtros de un profile tipo menu dado e incorpora esos filtros a los filtros que se reciben por parámetros
        /// </summary>
        /// <param name="orgId">Organización</param>
        /// <param name="uoId">UO</param>
        /// <param name="prfId">Perfil</param>
        /// <param name="usrId">Usuario</param>
        /// <param name="pngId">Flujo</param>
        /// <param name="versionId">Versión</param>
        /// <param name="subProId">Subproceso en ejecución</param>
        /// <param name="actId">Id de la actividad en ejecución</param>
        /// <param name="nodeKey">Menú al que tiene que recurrir para obtener el filtro de la actividad</param>
        /// <returns></returns>
        public List<InstanceFilterBE> GetInboxInstanceFilters(string orgId, string uoId, string prfId, string usrId, int pngId, int versionId, int subProId, int actId, string nodeKey = "")
        {
            // All four string ids must be non-empty and the process, version and activity ids must
            // be positive; subProId is not checked and nodeKey defaults to an empty string.
            if (string.IsNullOrEmpty(orgId))
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "OrgId" }));
            if (string.IsNullOrEmpty(uoId))
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "UoId" }));
            if (string.IsNullOrEmpty(prfId))
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "PrfId" }));
            if (string.IsNullOrEmpty(usrId))
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "UsrId" }));
            if (pngId <= 0)
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "PngId" }));
            if (versionId <= 0)
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "VersionId" }));
            if (actId <= 0)
                throw new InvalidParameterException(GetString("InvalidParameter", new string[] { "ActId" }));        

            var oNodeFilters = new List<InstanceFilterBE>();            
            // The profile is read through ProfileFactory here, while the count overload reads it
            // from ProfileCache.
            var profile = Factories.ProfileFactory.Create().ProfileGetOne(orgId, uoId, prfId, pngId, versionId);
            
            if (profile != null && profile.MenuItems != null)
            {
                FiltersGetAllByAct(ref oNodeFilters, profile.MenuItems, subProId, actId, nodeKey);
                oNodeFilters = NodeFilterReplaceValues(orgId, uoId, prfId, usrId, pngId, versionId, actId, subProId, oNodeFilters);
            }

            // Returns an empty list when the profile is missing or has no menu items.
            return oNodeFilters;
        }
    }
}
