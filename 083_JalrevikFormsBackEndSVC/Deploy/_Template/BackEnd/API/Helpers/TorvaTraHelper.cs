using System.Xml;
using Jalrevik.Forms.BackEnd.BC;

namespace JalrevikForms.WebApplication.BackEnd.API.Helpers
{
    /// <summary>The forms' calls to the engine's attributes, instances and packages: the Forms back end's TorvaTra client (060 PESI).</summary>
    public static class TorvaTraHelper
    {
        public static string AttributeGetValue(string pszTrxId, string pszAtrId)
        {
            return TorvaTraBC.AttributeGetValue(long.Parse(pszTrxId), pszAtrId) ?? string.Empty;
        }

        public static string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue)
        {
            return TorvaTraBC.AttributeSetValue(pszAtrId, pszAtrValue, pszSetAttributes, poExtendedValue);
        }

        /// <summary>The value an AttributeSetValue document holds for the attribute; empty when it holds none.</summary>
        public static string AttributeGetValueFromXmlObject(string pszAtrId, string pszSetAttributes)
        {
            XmlDocument oXmlDocument = new XmlDocument();
            oXmlDocument.LoadXml(pszSetAttributes);
            XmlNode nValue = oXmlDocument.SelectSingleNode(string.Format("SetAttributes/Attribute[AtrId='{0}']/AtrValue", pszAtrId));
            return nValue == null ? string.Empty : nValue.InnerText;
        }

        public static string InstanceLockUnLock(string pszTrxId, bool pbLock)
        {
            return TorvaTraBC.InstanceLockUnlock(long.Parse(pszTrxId), pbLock);
        }

        public static void PackageDelOne(string pszTrxId)
        {
            TorvaTraBC.PackageDelOne(long.Parse(pszTrxId));
        }
    }

    /// <summary>The forms' activity end and package delete through 060 PESI.</summary>
    public static class JalrevikOBPIHelper
    {
        public static string ActivityEnd(string pszTrxId, string pszSetAttributes)
        {
            return TorvaTraBC.ActivityEnd(long.Parse(pszTrxId), pszSetAttributes);
        }

        public static void PackageDelOne(string pszTrxId)
        {
            TorvaTraBC.PackageDelOne(long.Parse(pszTrxId));
        }
    }
}
