using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

namespace Jalrevik.DGInterface
{
    /// <summary>
    /// The Digital Gate's view of a user (COM DGInterface.Engine).
    /// </summary>
    [ProgId("DGInterface.Engine")]
    public class Engine
    {
        private static readonly string[] LoginDefaultColumns =
            { "OrgId", "OrgDescription", "UoId", "OrgUoDescription", "ProfId", "ProfDescription" };

        /// <summary>
        /// The user's login default (organization, operational unit and profile with their
        /// descriptions, 105 UsrGetLoginDefault) as User/LoginDefault; its values are empty when
        /// the user has none.
        /// </summary>
        public string UsrGetPropertiesXml(string pUsrId)
        {
            DataTable dtDefault = new DataTable();
            using (IDataReader drDefault = new Jalrevik.UsrInterface.Engine().UsrGetLoginDefault(pUsrId))
                dtDefault.Load(drDefault);

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlDefault = xmlDoc.AppendChild(xmlDoc.CreateElement("User")).AppendChild(xmlDoc.CreateElement("LoginDefault"));
            foreach (string stColumn in LoginDefaultColumns)
            {
                XmlNode xmlValue = xmlDefault.AppendChild(xmlDoc.CreateElement(stColumn));
                if (dtDefault.Rows.Count > 0 && dtDefault.Columns.Contains(stColumn))
                    xmlValue.InnerText = dtDefault.Rows[0][stColumn].ToString().Trim();
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// The user's languages (UsrDefinition/Languages: Language with Description and Default), an
        /// empty Languages node when the user has none.
        /// </summary>
        public string LngGetAllByUsrId(string pUsrId)
        {
            Users oUsers = new Jalrevik.UsrInterface.Engine().UsrGetOneUser(pUsrId);
            if (oUsers.Count > 0 && oUsers[0].UsrDefinition != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
                XmlNode xmlLanguages = xmlDoc.SelectSingleNode("UsrDefinition/Languages");
                if (xmlLanguages != null)
                    return xmlLanguages.OuterXml;
            }
            return "<Languages />";
        }

        /// <summary>
        /// The service windows the profile has active in the organization and unit (011 ServiceBL), as
        /// SvcWnds/SvcWnd/Properties (SvcWndId, SvcWndType, SvcWndDescription) in their order.
        /// </summary>
        public string UsrGetSvcWndsNode(string pOrgId, string pUoId, string pProfId, string pUsrId)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlSvcWnds = xmlDoc.AppendChild(xmlDoc.CreateElement("SvcWnds"));
            foreach (BusinessEntities.GeneralDomain.ServiceBE oService in new BusinessLogic.GeneralDomain.ServiceBL().GetServicesByPrfId(pProfId, pUoId, pOrgId))
            {
                if (oService.Activo == false)
                    continue;
                XmlNode xmlProperties = xmlSvcWnds.AppendChild(xmlDoc.CreateElement("SvcWnd")).AppendChild(xmlDoc.CreateElement("Properties"));
                xmlProperties.AppendChild(xmlDoc.CreateElement("SvcWndId")).InnerText = oService.Id.ToString();
                xmlProperties.AppendChild(xmlDoc.CreateElement("SvcWndType")).InnerText = oService.Type;
                xmlProperties.AppendChild(xmlDoc.CreateElement("SvcWndDescription")).InnerText = oService.Description;
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// The profile's languages (093 ProfLanguages: ProfDefinition/Languages).
        /// </summary>
        public string LngGetAllByProfId(string pPrfId)
        {
            return new Jalrevik.ProfLanguages.Engine().LngGetAllByProfId(pPrfId).xml;
        }
    }
}
