using System.Data;
using System.Runtime.InteropServices;
using System.Xml;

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
    }
}
