/*
 * Exposes workflow-engine operations through three routes: calls to the TorvaTra service, each
 * through a fresh channel factory in Call; stored procedures run by DataHelper against a
 * connection string that CnnString resolves; and XML built or parsed locally. The SetAttributes
 * text is the state shared between calls. Callers thread it through repeated AttributeSetValue or
 * AttributeSetValueEx calls, each returning the updated XML, then hand it to an ActivityEnd
 * overload that parses it into Attribute contracts and sends them. Reads go either to the service
 * or, in the overloads taking a package node or connection, to the stored package XML searched
 * locally. The GUID that ActivityEnd returns is the key InstanceGetOne and InstanceGetOneState
 * look up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Messaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;
using Elrevio.LorneZa.Helpers.Data;

namespace TelleTix
{
    /// <summary>
    /// The engine behind IEngine (ProgID TorvaTra.Engine, for robot scripts and 069 WFCommandsBL):
    /// transaction operations go through the TorvaTra service (130), AttributeSetValue packs one
    /// attribute into the SetAttributes XML that ActivityEnd sends, packages are read and deleted
    /// on the engine's database (or the connection given), documents go through
    /// Helper.TorvaTraServiceHelper. The endpoint is the host's "TorvaTraService.ITorvaTraService"
    /// configuration.
    /// </summary>
    [ProgId("TorvaTra.Engine")]
    public class Engine : IEngine
    {
        /// <summary>
        /// Asks the service for the attribute's value; the service decides what comes back for an
        /// unknown id, and the overload below maps null or empty to a default.
        /// </summary>
        public string AttributeGetValue(long plTrxId, string pszAtrId)
        {
            var oRequest = new EngineService.AttributeGetValueRequest { TrxID = plTrxId, AtrId = pszAtrId };
            return Call(c => c.AttributeGetValue(oRequest)).AttributeValue;
        }

        /// <summary>
        /// Adds the attribute to pszSetAttributes (an empty or unreadable text starts a new
        /// SetAttributes document), replacing an earlier one of the same id, and returns the XML.
        /// </summary>
        public string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes)
        {
            XmlDocument oDoc = new XmlDocument();
            // An empty text throws XmlException and so falls back to a fresh root; any text that
            // does parse keeps its own root element, whatever its name.
            try { oDoc.LoadXml(pszSetAttributes); }
            catch (XmlException) { oDoc.LoadXml("<SetAttributes/>"); }

            // Only direct children of the root are checked here, so an Attribute nested deeper is
            // neither matched nor removed.
            foreach (XmlNode nOld in oDoc.DocumentElement.SelectNodes("Attribute"))
                if (nOld.SelectSingleNode("AtrId")?.InnerText == pszAtrId)
                    oDoc.DocumentElement.RemoveChild(nOld);

            // The new attribute is appended at the end. Setting id "A" on
            // `<SetAttributes><Attribute><AtrId>A</AtrId>…</Attribute><Attribute><AtrId>B</AtrId>…</Attribute></SetAttributes>`
            // drops the old A and leaves the order B, A.
            XmlElement nAttribute = oDoc.CreateElement("Attribute");
            nAttribute.AppendChild(oDoc.CreateElement("AtrId")).InnerText = pszAtrId;
            nAttribute.AppendChild(oDoc.CreateElement("AtrValue")).InnerText = pszAtrValue ?? string.Empty;
            // ContentType and Data are always created, even if empty, because AttributeSetValueEx
            // selects both and sets their text without a null check.
            XmlNode nExtended = nAttribute.AppendChild(oDoc.CreateElement("AtrExtendedValue"));
            nExtended.AppendChild(oDoc.CreateElement("ContentType"));
            nExtended.AppendChild(oDoc.CreateElement("Data"));
            oDoc.DocumentElement.AppendChild(nAttribute);
            // The caller must pass this text back into the next AttributeSetValue call; nothing is
            // kept on the engine between calls.
            return oDoc.OuterXml;
        }

        /// <summary>
        /// Ends the activity of the transaction with the attributes packed by AttributeSetValue;
        /// returns the GUID the service gives the queued end.
        /// </summary>
        public string ActivityEnd(long plTrxId, string pszSetAttributes)
        {
            return ActivityEnd(plTrxId, pszSetAttributes, false);
        }

        /// <summary>
        /// The connection string and plPngInsIdEx are accepted here but not placed on the request;
        /// everything else goes into the fill action, which runs after the defaults are set.
        /// </summary>
        public string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt, long plPngId, long plSubProId, long plActId, long plInsId, long plPngInsId, long plPngInsIdEx, string pszUsrId, string pszInsOrigin, string pszCnnString, long plPriority, bool pbAttachmentsDocuments)
        {
            return ActivityEnd(plTrxId, pszSetAttributes, pbAttachmentsDocuments, r =>
            {
                r.TrxIdExt = plTrxIdExt; r.PngId = plPngId; r.SubProId = plSubProId; r.ActId = plActId; r.InsId = plInsId;
                // The long is cast straight to System.Messaging's MessagePriority, so 3 arrives as
                // Normal and 7 as Highest; a number outside the enum passes through unchecked.
                r.PngInsId = plPngInsId; r.UserId = pszUsrId; r.InsOrigin = pszInsOrigin; r.MessagePriority = (MessagePriority)plPriority;
            });
        }

        public string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt, long plPngId, long plSubProId, long plActId, long plInsId, long plPngInsId, long plPngInsIdEx, string pszUsrId, string pszInsOrigin, string pszCnnString, long plPriority)
        {
            return ActivityEnd(plTrxId, pszSetAttributes, plTrxIdExt, plPngId, plSubProId, plActId, plInsId, plPngInsId, plPngInsIdEx, pszUsrId, pszInsOrigin, pszCnnString, plPriority, false);
        }

        public string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt)
        {
            // Only TrxIdExt is overridden, so the priority stays Normal and no documents are
            // attached.
            return ActivityEnd(plTrxId, pszSetAttributes, false, r => r.TrxIdExt = plTrxIdExt);
        }

        public string ActivityEnd(long plTrxId, string pszSetAttributes, bool pbAttachmentsDocuments)
        {
            // The no-op fill leaves every request field at the defaults the private overload sets.
            return ActivityEnd(plTrxId, pszSetAttributes, pbAttachmentsDocuments, r => { });
        }

        public string ActivityEnd(long plTrxId, bool pbAttachmentsDocuments)
        {
            // A null attribute text makes the private overload send an empty attribute list rather
            // than none.
            return ActivityEnd(plTrxId, null, pbAttachmentsDocuments);
        }

        public string ActivityEnd(long plTrxId)
        {
            return ActivityEnd(plTrxId, null, false);
        }

        /// <summary>
        /// Every public ActivityEnd overload ends here. This method parses the attributes, builds
        /// the request with defaults, lets poFill override fields, and sends it through Call.
        /// </summary>
        private string ActivityEnd(long plTrxId, string pszSetAttributes, bool pbAttachmentsDocuments, Action<EngineService.ActivityEndRequest> poFill)
        {
            var lstAttributes = new List<EngineService.Attribute>();
            // Null, empty or whitespace-only text skips parsing; any other text must be
            // well-formed XML, or LoadXml throws before anything is sent.
            if (!string.IsNullOrWhiteSpace(pszSetAttributes))
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(pszSetAttributes);
                // "//Attribute" matches at any depth, unlike AttributeSetValue, which only handles
                // the root's direct children.
                foreach (XmlNode nAttribute in oDoc.SelectNodes("//Attribute"))
                {
                    // AttributeSetValue writes an empty Data element, and that becomes a null byte
                    // array on the request; a non-empty Data must be valid base64, or
                    // FromBase64String throws FormatException.
                    string szData = nAttribute.SelectSingleNode("AtrExtendedValue/Data")?.InnerText;
                    // Each Attribute must carry an AtrId child, since its text is read without a
                    // null check; AtrValue and ContentType may be missing and then travel as null.
                    lstAttributes.Add(new EngineService.Attribute
                    {
                        Id = nAttribute.SelectSingleNode("AtrId").InnerText,
                        Value = nAttribute.SelectSingleNode("AtrValue")?.InnerText,
                        AttrExtValue = new EngineService.AttributeExtendedValue
                        {
                            ContentType = nAttribute.SelectSingleNode("AtrExtendedValue/ContentType")?.InnerText,
                            Data = string.IsNullOrEmpty(szData) ? null : Convert.FromBase64String(szData)
                        }
                    });
                }
            }
            var oRequest = new EngineService.ActivityEndRequest { TrxID = plTrxId, Attributes = lstAttributes, MessagePriority = MessagePriority.Normal, AttachmentsDocuments = pbAttachmentsDocuments };
            // The fill runs after the defaults, so an overload that sets MessagePriority or other
            // fields replaces them.
            poFill(oRequest);
            // The returned GUID is what InstanceGetOne and InstanceGetOneState later look up.
            return Call(c => c.ActivityEnd(oRequest)).GUID;
        }

        #region Attributes

        public string AttributeGetValue(long plTrxId, string pszAtrId, string pszDefaultValue)
        {
            string szValue = AttributeGetValue(plTrxId, pszAtrId);
            // Null and empty both give the default; a whitespace value is returned as it is.
            return string.IsNullOrEmpty(szValue) ? pszDefaultValue : szValue;
        }

        /// <summary>Reads the attribute in the package given (its node, else the package of the
        /// transaction on the connection given).</summary>
        public string AttributeGetValue(long plTrxId, string pszAtrId, string pszDefaultValue, string pszNodePkg, string pszCnnString)
        {
            // A blank node text makes PackageAttribute load the package from the database; a
            // missing package, attribute or AtrValue, or an empty AtrValue, all give the default.
            XmlNode nValue = PackageAttribute(plTrxId, pszAtrId, pszNodePkg, pszCnnString)?.SelectSingleNode("AtrValue");
            return nValue == null || nValue.InnerText.Length == 0 ? pszDefaultValue : nValue.InnerText;
        }

        public string AttributeGetContentType(long plTrxId, string pszAtrId, string pszDefaultContentType, string pszNodePkg, string pszCnnString)
        {
            // Works like AttributeGetValue above but reads the ContentType that
            // AttributeSetValueEx writes.
            XmlNode nValue = PackageAttribute(plTrxId, pszAtrId, pszNodePkg, pszCnnString)?.SelectSingleNode("AtrExtendedValue/ContentType");
            return nValue == null || nValue.InnerText.Length == 0 ? pszDefaultContentType : nValue.InnerText;
        }

        /// <summary>
        /// The int is cast to EDataType without a range check, so the caller must pass one of its
        /// defined values.
        /// </summary>
        public object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, int piExtValDataType)
        {
            return AttributeGetValueExtended(plTrxId, pszAtrId, poDefaultValue, (EDataType)piExtValDataType);
        }

        public object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, EDataType peExtValDataType)
        {
            // EDataType is turned into the service enum through its integer value, so both enums
            // must keep the same member order.
            var oRequest = new EngineService.AttributeGetValueExtendedRequest { TrxID = plTrxId, AtrId = pszAtrId, ExtValDataType = (EngineService.AttributeExtValDataType)(int)peExtValDataType };
            // The service's Result may come back as any serialized type; ToDataType converts it,
            // or returns the default when it is null.
            return ToDataType(Call(c => c.AttributeGetValueExtended(oRequest)).Result, poDefaultValue, peExtValDataType);
        }

        public object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, int piExtValDataType, string pszPkgNode, string pszCnnString)
        {
            return AttributeGetValueExtended(plTrxId, pszAtrId, poDefaultValue, (EDataType)piExtValDataType, pszPkgNode, pszCnnString);
        }

        public object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, EDataType peExtValDataType, string pszPkgNode, string pszCnnString)
        {
            // A missing attribute, missing Data element or empty Data all fall to the default
            // below.
            string szData = PackageAttribute(plTrxId, pszAtrId, pszPkgNode, pszCnnString)?.SelectSingleNode("AtrExtendedValue/Data")?.InnerText;
            if (string.IsNullOrEmpty(szData))
                return poDefaultValue;
            byte[] aData = Convert.FromBase64String(szData);
            // For Binary the decoded bytes pass straight through. Any other type first becomes
            // UTF-8 text: Data "NDI=" decodes to the bytes of "42", and Long then yields 42L.
            return ToDataType(peExtValDataType == EDataType.Binary ? (object)aData : System.Text.Encoding.UTF8.GetString(aData), poDefaultValue, peExtValDataType);
        }

        /// <summary>The value as the data type asked; the default where there is none.</summary>
        private static object ToDataType(object poValue, object poDefaultValue, EDataType peExtValDataType)
        {
            // Only null gives the default; an empty string goes on to conversion, which throws for
            // Long, Int, Double, DateTime and Boolean.
            if (poValue == null)
                return poDefaultValue;
            switch (peExtValDataType)
            {
                // A non-byte value becomes the ASCII bytes of its text, so non-ASCII characters
                // turn into '?' here.
                case EDataType.Binary: return poValue as byte[] ?? System.Text.Encoding.ASCII.GetBytes(poValue.ToString());
                case EDataType.String: return Convert.ToString(poValue);
                // Conversions follow Convert's rules for the current culture and throw
                // FormatException or OverflowException on bad text, for example "abc" as Long.
                case EDataType.Long: return Convert.ToInt64(poValue);
                case EDataType.Int: return Convert.ToInt32(poValue);
                case EDataType.Double: return Convert.ToDouble(poValue);
                case EDataType.DateTime: return Convert.ToDateTime(poValue);
                // Boolean and any other value reach this branch; Convert.ToBoolean accepts "True"
                // or "false" text but throws on "1".
                default: return Convert.ToBoolean(poValue);
            }
        }

        /// <summary>The Attribute node of the package given: its XML, else the package of the
        /// transaction on the connection given.</summary>
        private XmlNode PackageAttribute(long plTrxId, string pszAtrId, string pszNodePkg, string pszCnnString)
        {
            // A non-blank pszNodePkg is treated as the package XML itself and the database is not
            // touched.
            string szPackage = string.IsNullOrWhiteSpace(pszNodePkg) ? PackageGetOne(plTrxId, pszCnnString) : pszNodePkg;
            // PackageGetOne gives an empty string when no package exists, and that case ends here
            // as no attribute.
            if (szPackage.Length == 0)
                return null;
            XmlDocument oDoc = new XmlDocument();
            oDoc.LoadXml(szPackage);
            // Returns the first Attribute in document order whose AtrId matches, at any depth.
            foreach (XmlNode nAttribute in oDoc.SelectNodes("//Attribute"))
                if (nAttribute.SelectSingleNode("AtrId")?.InnerText == pszAtrId)
                    return nAttribute;
            return null;
        }

        public string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue)
        {
            return AttributeSetValue(pszAtrId, pszAtrValue, pszSetAttributes, poExtendedValue, null);
        }

        /// <summary>The extended value goes as the base64 of its bytes (a text as its UTF-8 bytes,
        /// as the service reads it back).</summary>
        public string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue, string pszContentType)
        {
            // A byte array passes through as it is; any other value becomes the UTF-8 bytes of its
            // Convert.ToString text. For example, 42 gives "42" and then "NDI=" after base64, the
            // same bytes the package read above decodes.
            byte[] aData = poExtendedValue == null ? null : poExtendedValue as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(poExtendedValue));
            return AttributeSetValueEx(pszAtrId, pszAtrValue, pszSetAttributes, aData == null ? null : Convert.ToBase64String(aData), pszContentType);
        }

        /// <summary>
        /// pszExtendedValue must already be base64 text, because ActivityEnd decodes it with
        /// FromBase64String.
        /// </summary>
        public string AttributeSetValueEx(string pszAtrId, string pszAtrValue, string pszSetAttributes, string pszExtendedValue, string pszContentType)
        {
            XmlDocument oDoc = new XmlDocument();
            // Runs AttributeSetValue first, so the attribute is replaced or added with the empty
            // ContentType and Data that are filled in below.
            oDoc.LoadXml(AttributeSetValue(pszAtrId, pszAtrValue, pszSetAttributes));
            foreach (XmlNode nAttribute in oDoc.DocumentElement.SelectNodes("Attribute"))
                if (nAttribute.SelectSingleNode("AtrId").InnerText == pszAtrId)
                {
                    // Null content type and data become empty elements, which ActivityEnd then
                    // sends as null ContentType and null Data.
                    nAttribute.SelectSingleNode("AtrExtendedValue/ContentType").InnerText = pszContentType ?? string.Empty;
                    nAttribute.SelectSingleNode("AtrExtendedValue/Data").InnerText = pszExtendedValue ?? string.Empty;
                }
            return oDoc.OuterXml;
        }

        #endregion

        #region Package

        public void PackageDelOne(long plTrxId)
        {
            PackageDelOne(plTrxId, null);
        }

        /// <summary>Deletes the package on the connection given (the engine's database when none).</summary>
        public void PackageDelOne(long plTrxId, string pszConnectionString)
        {
            // The returned DataSet is ignored; only the procedure's effect matters here.
            DataHelper.SPExecuteDataSet(CnnString(pszConnectionString), "BPC_PO_PackageDelOne", plTrxId);
        }

        public string PackageGetOne(long plTrxId)
        {
            return PackageGetOne(plTrxId, null);
        }

        /// <summary>The package's XML (InstDefinition) on the connection given (the engine's
        /// database when none); empty when there is no such package.</summary>
        public string PackageGetOne(long plTrxId, string pszConnectionString)
        {
            // Runs against the connection CnnString resolves, with the transaction id as the only
            // procedure argument.
            DataSet dsPackage = DataHelper.SPExecuteDataSet(CnnString(pszConnectionString), "USP_BprPackageRepository_GetByTrxId", plTrxId);
            // A missing table, a missing row or a non-binary InstDefinition (such as DBNull) all
            // give an empty string; only the first row of the first table is read.
            if (dsPackage.Tables.Count == 0 || dsPackage.Tables[0].Rows.Count == 0 || !(dsPackage.Tables[0].Rows[0]["InstDefinition"] is byte[]))
                return string.Empty;
            // The stored bytes are decoded as UTF-16 little-endian (Encoding.Unicode), so the
            // column must hold text in that encoding.
            return System.Text.Encoding.Unicode.GetString((byte[])dsPackage.Tables[0].Rows[0]["InstDefinition"]);
        }

        public XmlNode PackageGetOneNode(long plTrxId, string pszConnectionString)
        {
            // Returns null when there is no package, because Node maps an empty text to null.
            return Node(PackageGetOne(plTrxId, pszConnectionString));
        }

        private static string CnnString(string pszConnectionString)
        {
            // Null, empty and whitespace-only strings all select the HostService connection from
            // DataHelper.
            return string.IsNullOrWhiteSpace(pszConnectionString) ? DataHelper.GetConnectionString(EService.HostService) : pszConnectionString;
        }

        #endregion

        #region Instance

        /// <summary>Deletes the instance and its activities on the connection given (the engine's
        /// database when none), as the service's InstanceDelOne does.</summary>
        public void InstanceDelOne(long plInsId, string pstrCnnString)
        {
            DataHelper.SPExecuteDataSet(CnnString(pstrCnnString), "BPC_PO_InstanceDelOne", plInsId);
        }

        public void InstanceDelOne(long plInsId)
        {
            InstanceDelOne(plInsId, null);
        }

        /// <summary>The instance (InsId) of the engine's state row of the GUID ActivityEnd gave.</summary>
        public int InstanceGetOne(string pszBisGUID)
        {
            // Returns 0 when no state row exists yet or bis_insid is null; a value outside the int
            // range throws OverflowException.
            DataRow drState = InsState(pszBisGUID);
            return drState == null || drState["bis_insid"] == DBNull.Value ? 0 : Convert.ToInt32(drState["bis_insid"]);
        }

        /// <summary>Whether the engine has processed the end the GUID names.</summary>
        public bool InstanceGetOneState(string pszBisGUID)
        {
            DataRow drState = InsState(pszBisGUID);
            // No row means false; otherwise bis_state is converted with Convert.ToBoolean, so a
            // DBNull there throws.
            return drState != null && Convert.ToBoolean(drState["bis_state"]);
        }

        private static DataRow InsState(string pszBisGUID)
        {
            // This lookup always uses a fixed service connection, not the HostService connection
            // that CnnString picks.
            DataSet dsState = DataHelper.SPExecuteDataSet(EService.Jalrevik, "USP_BPE_InsState_GetByBisGuid", pszBisGUID);
            return dsState.Tables.Count == 0 || dsState.Tables[0].Rows.Count == 0 ? null : dsState.Tables[0].Rows[0];
        }

        public int InstanceLockUnLock(long plTrxId, bool pbLockState, string pszUsrLock, string pszOrgId, string pszUoId, string pszPrfId, int plPngId, int plVersionId, int plSubProId, int plActId, int plInsId, string pszLockAddtionalData, string pszCnnString)
        {
            // Only the fields set here reach the service; the organisation, unit, profile, lock
            // data and connection arguments are not sent.
            var oRequest = new EngineService.InstanceLockUnLockRequest { TrxID = plTrxId, Lock = pbLockState, UsrLock = pszUsrLock, PngId = plPngId, VersionId = plVersionId, SubProId = plSubProId, ActId = plActId, InsId = plInsId };
            return Call(c => c.InstanceLockUnLock(oRequest)).Result;
        }

        /// <summary>Locks or unlocks the activity of the transaction's package for its user.</summary>
        public int InstanceLockUnLock(long plTrxId, bool pbLockState)
        {
            XmlDocument oDoc = new XmlDocument();
            // The package comes from the HostService database; an empty result, meaning no
            // package, makes LoadXml throw XmlException.
            oDoc.LoadXml(PackageGetOne(plTrxId));
            // Passing the loaded XML as the package node makes each lookup re-parse it locally
            // instead of querying the database again; a missing attribute gives null.
            Func<string, string> fValue = a => AttributeGetValue(plTrxId, a, null, oDoc.OuterXml, null);
            // Convert.ToInt32 turns a null value into 0, so a missing numeric attribute is sent as
            // 0, while non-numeric text throws FormatException.
            return InstanceLockUnLock(plTrxId, pbLockState, fValue("UsrId"), fValue("OrgId"), fValue("UoId"), fValue("PrfId"), Convert.ToInt32(fValue("PngId")),
                Convert.ToInt32(fValue("VersionId")), Convert.ToInt32(fValue("SubProId")), Convert.ToInt32(fValue("ActId")), Convert.ToInt32(fValue("InsId")), null, null);
        }

        /// <summary>Adds the filter to pszFilterMake (an empty or unreadable text starts a new
        /// InstanceFilters document) and returns the XML.</summary>
        public string InstanceFilterSet(string pszAtrId, string pszAtrValue, string pszEvalCondition, string pszFilterMake)
        {
            XmlDocument oDoc = new XmlDocument();
            // Same fallback as AttributeSetValue: empty or unparsable text starts a fresh
            // InstanceFilters root.
            try { oDoc.LoadXml(pszFilterMake); }
            catch (XmlException) { oDoc.LoadXml("<InstanceFilters/>"); }

            // Filters are never de-duplicated: setting the same AtrId twice leaves two
            // InstanceFilter elements, in the order they were added.
            XmlElement nFilter = oDoc.CreateElement("InstanceFilter");
            nFilter.AppendChild(oDoc.CreateElement("AtrId")).InnerText = pszAtrId;
            nFilter.AppendChild(oDoc.CreateElement("AtrValue")).InnerText = pszAtrValue ?? string.Empty;
            nFilter.AppendChild(oDoc.CreateElement("EvalCondition")).InnerText = pszEvalCondition ?? string.Empty;
            oDoc.DocumentElement.AppendChild(nFilter);
            return oDoc.OuterXml;
        }

        #endregion

        #region Registry

        /// <summary>The transaction id a function's launch leaves in the suite's registry key
        /// (076's "AddRegTrxId"); 0 when there is none.</summary>
        public long RegistryTrxIdGet()
        {
            // Registry.GetValue gives null for a missing value or key, which becomes 0; a string
            // value such as "123" converts to 123, while non-numeric text throws.
            return Convert.ToInt64(Microsoft.Win32.Registry.GetValue(RegistryKey, "TrxId", null) ?? 0L);
        }

        /// <summary>The SOAP port URL a function's launch leaves there ("AddRegSoapUrl").</summary>
        public string RegistrySoapUrlGet()
        {
            // A missing value or key gives an empty string.
            return Convert.ToString(Microsoft.Win32.Registry.GetValue(RegistryKey, "SoapUrl", null) ?? string.Empty);
        }

        /// <summary>
        /// The full path with its hive prefix, which is the form Registry.GetValue expects.
        /// </summary>
        private const string RegistryKey = @"HKEY_LOCAL_MACHINE\Software\Jalrevik Technology\Suite";

        #endregion

        #region Documents

        public bool UploadDocument(long plTrxId, string pszTargetUrl, string pszDocumentName, byte[] poDocument, bool? pbOverwrite)
        {
            return Helper.TorvaTraServiceHelper.UploadDocument(plTrxId, pszTargetUrl, pszDocumentName, poDocument, pbOverwrite);
        }

        public DocumentEntities.Document DownloadDocument(long plTrxId, string pszDocumentGuid)
        {
            return Helper.TorvaTraServiceHelper.DownloadDocument(plTrxId, pszDocumentGuid);
        }

        public bool DeleteDocument(long plTrxId, string pszDocumentGuid)
        {
            return Helper.TorvaTraServiceHelper.DeleteDocument(plTrxId, pszDocumentGuid);
        }

        /// <summary>
        /// Each string method forwards to the helper, and its XmlNode twin parses that result
        /// through Node.
        /// </summary>
        public string GetSites() { return Helper.TorvaTraServiceHelper.GetSites(); }
        public XmlNode GetSitesXmlNode() { return Node(GetSites()); }
        public string GetDocument(long plTrxId, string pszDocumentGuid) { return Helper.TorvaTraServiceHelper.GetDocument(plTrxId, pszDocumentGuid); }
        public XmlNode GetDocumentXmlNode(long plTrxId, string pszDocumentGuid) { return Node(GetDocument(plTrxId, pszDocumentGuid)); }
        public string GetDocuments(long plTrxId) { return Helper.TorvaTraServiceHelper.GetDocuments(plTrxId); }
        public XmlNode GetDocumentsXmlNode(long plTrxId) { return Node(GetDocuments(plTrxId)); }
        public string SearchDocuments(long plTrxId, string pszQuery) { return Helper.TorvaTraServiceHelper.SearchDocuments(plTrxId, pszQuery); }
        public XmlNode SearchDocumentsXmlNode(long plTrxId, string pszQuery) { return Node(SearchDocuments(plTrxId, pszQuery)); }

        /// <summary>The document element of the XML text; null for an empty text.</summary>
        private static XmlNode Node(string pszXml)
        {
            // Null or empty text gives null instead of an XmlException; any other text must be
            // well-formed XML.
            if (string.IsNullOrEmpty(pszXml))
                return null;
            XmlDocument oDoc = new XmlDocument();
            oDoc.LoadXml(pszXml);
            // Only the root element is returned; its OwnerDocument keeps the parsed document
            // reachable.
            return oDoc.DocumentElement;
        }

        #endregion

        /// <summary>
        /// Every service call goes through here. The factory reads its endpoint from the host's
        /// configuration under the contract's configuration name, so a missing entry fails when the
        /// factory is built.
        /// </summary>
        private static T Call<T>(Func<EngineService.ITorvaTraEngine, T> call)
        {
            var oFactory = new ChannelFactory<EngineService.ITorvaTraEngine>("TorvaTraService.ITorvaTraService");
            try
            {
                // The channel comes from the factory, so closing or aborting the factory also ends
                // the channel.
                T oResult = call(oFactory.CreateChannel());
                // Close sits inside the try, so a failure while closing is caught too and the
                // factory is aborted.
                oFactory.Close();
                return oResult;
            }
            catch
            {
                // Abort releases the factory without waiting after a fault, and the bare throw
                // rethrows the original exception with its stack.
                oFactory.Abort();
                throw;
            }
        }
    }

    namespace EngineService
    {
        /// <summary>The TorvaTra operations the engine calls, as 130 defines them.</summary>
        [ServiceContract(Name = "ITorvaTraService", ConfigurationName = "TorvaTraService.ITorvaTraService")]
        internal interface ITorvaTraEngine
        {
            /// <summary>
            /// The wire Name and these Action URIs must match what the service exposes, or the call
            /// fails to dispatch; the local interface name itself does not reach the wire.
            /// </summary>
            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/ActivityEnd", ReplyAction = "http://tempuri.org/ITorvaTraService/ActivityEndResponse")]
            ActivityEndResponse ActivityEnd(ActivityEndRequest request);

            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/AttributeGetValue", ReplyAction = "http://tempuri.org/ITorvaTraService/AttributeGetValueResponse")]
            AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest request);

            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/AttributeGetValueExtended", ReplyAction = "http://tempuri.org/ITorvaTraService/AttributeGetValueExtendedResponse")]
            AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedRequest request);

            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/InstanceLockUnLock", ReplyAction = "http://tempuri.org/ITorvaTraService/InstanceLockUnLockResponse")]
            InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest request);
        }

        /// <summary>
        /// Body members are serialized in their Order sequence, which must match the service's
        /// message layout.
        /// </summary>
        [MessageContract]
        internal class AttributeGetValueExtendedRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 0)] public string AtrId { get; set; }
            [MessageBodyMember(Order = 1)] public AttributeExtValDataType ExtValDataType { get; set; }
        }

        [MessageContract]
        internal class AttributeGetValueExtendedResponse
        {
            /// <summary>
            /// Typed as object, so the runtime type depends on what the service sends; ToDataType
            /// converts it.
            /// </summary>
            [MessageBodyMember(Order = 0)] public object Result { get; set; }
        }

        /// <summary>130's data types, in EDataType's order.</summary>
        [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
        internal enum AttributeExtValDataType
        {
            /// <summary>
            /// Members travel by name, so these names must stay as the service spells them, while
            /// AttributeGetValueExtended's cast relies on their positions.
            /// </summary>
            [EnumMember] Binary, [EnumMember] String, [EnumMember] Long, [EnumMember] Integer, [EnumMember] Double, [EnumMember] DateTime, [EnumMember] Boolean
        }

        [MessageContract]
        internal class InstanceLockUnLockRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 0)] public bool Lock { get; set; }
            [MessageBodyMember(Order = 1)] public string UsrLock { get; set; }
            [MessageBodyMember(Order = 2)] public int PngId { get; set; }
            [MessageBodyMember(Order = 3)] public int VersionId { get; set; }
            [MessageBodyMember(Order = 4)] public int SubProId { get; set; }
            [MessageBodyMember(Order = 5)] public int ActId { get; set; }
            [MessageBodyMember(Order = 6)] public int InsId { get; set; }
        }

        [MessageContract]
        internal class InstanceLockUnLockResponse
        {
            [MessageBodyMember(Order = 0)] public int Result { get; set; }
        }

        [MessageContract]
        internal class ActivityEndRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 0)] public long TrxIdExt { get; set; }
            /// <summary>
            /// Never null when built by ActivityEnd: an absent attribute text gives an empty list.
            /// </summary>
            [MessageBodyMember(Order = 1)] public List<Attribute> Attributes { get; set; }
            [MessageBodyMember(Order = 2)] public long PngId { get; set; }
            [MessageBodyMember(Order = 3)] public long SubProId { get; set; }
            [MessageBodyMember(Order = 4)] public long ActId { get; set; }
            [MessageBodyMember(Order = 5)] public long InsId { get; set; }
            [MessageBodyMember(Order = 6)] public string InsOrigin { get; set; }
            [MessageBodyMember(Order = 7)] public long PngInsId { get; set; }
            [MessageBodyMember(Order = 8)] public string UserId { get; set; }
            /// <summary>
            /// Defaults to Normal in ActivityEnd unless an overload's fill sets it.
            /// </summary>
            [MessageBodyMember(Order = 9)] public MessagePriority MessagePriority { get; set; }
            [MessageBodyMember(Order = 10)] public bool AttachmentsDocuments { get; set; }
        }

        [MessageContract]
        internal class ActivityEndResponse
        {
            [MessageBodyMember(Order = 0)] public string GUID { get; set; }
        }

        [MessageContract]
        internal class AttributeGetValueRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 1)] public string AtrId { get; set; }
        }

        [MessageContract]
        internal class AttributeGetValueResponse
        {
            [MessageBodyMember(Order = 0)] public string AttributeValue { get; set; }
        }

        /// <summary>
        /// The data-contract namespace must equal the service's for these types to deserialize on
        /// both sides.
        /// </summary>
        [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
        internal class Attribute
        {
            [DataMember(Order = 0)] public string Id { get; set; }
            [DataMember(Order = 1)] public string Value { get; set; }
            [DataMember(Order = 2)] public AttributeExtendedValue AttrExtValue { get; set; }
        }

        [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
        internal class AttributeExtendedValue
        {
            [DataMember(Order = 0)] public string ContentType { get; set; }
            /// <summary>
            /// Null when the packed Data is empty; otherwise it holds the bytes decoded from
            /// base64.
            /// </summary>
            [DataMember(Order = 1)] public byte[] Data { get; set; }
        }
    }
}
