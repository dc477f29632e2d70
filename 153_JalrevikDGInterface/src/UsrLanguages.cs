using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

namespace Jalrevik.DGInterface
{
    /// <summary>
    /// A user's languages (COM UsrLanguages.Engine), as the user manager writes them in
    /// UsrDefinition/Languages.
    /// </summary>
    [ProgId("UsrLanguages.Engine")]
    public class UsrLanguages
    {
        /// <summary>
        /// The user's default language (the Language marked Default), empty when none is.
        /// </summary>
        public string LngDefaultGetByUsr(string pUsrId)
        {
            Users oUsers = new Jalrevik.UsrInterface.Engine().UsrGetOneUser(pUsrId);
            if (oUsers.Count == 0 || oUsers[0].UsrDefinition == null)
                return string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
            XmlNode xmlLanguage = xmlDoc.SelectSingleNode("UsrDefinition/Languages/Language[normalize-space(Default)='1']/Description");
            return xmlLanguage == null ? string.Empty : xmlLanguage.InnerText.Trim();
        }
    }
}
