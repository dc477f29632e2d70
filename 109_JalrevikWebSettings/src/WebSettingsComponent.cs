/*
 * Turns stored settings into data objects. Languages takes the XML definition from Engine and
 * loads its Languages element into a DataSet, logging and wrapping failures. Rights walks the
 * rights groups from DataService and runs one more query per group for its items, building a
 * ProfileRights list. It rethrows failures unchanged.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;

using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

#endregion

#region Languages
namespace Jalrevik.WebSettings
{
	/// <summary>
	/// Summary description for Languages.
	/// </summary>
	public class Languages
	{
		public DataSet LngGetAllNode()
		{	
			XmlNode xmlConfigNode;
			DataSet ds;
			System.IO.MemoryStream stream;

			try
			{
				Engine eng = new Engine();
				ds = new DataSet();

				// Get Configuration
				xmlConfigNode = eng.DefinitionGetOneNode();

				// Create temporary DataSet to insert languages
				string strXmlData;
				// The XPath is absolute, so it is evaluated from the document root. If no
				// Languages element exists, SelectSingleNode returns null and this access throws
				// into the catch. An empty Languages element is replaced by a placeholder holding
				// one empty Language element.
				if (xmlConfigNode.SelectSingleNode("/WebSettings/Languages").FirstChild != null)
				{
					strXmlData = xmlConfigNode.SelectSingleNode("/WebSettings/Languages").OuterXml;
				}
				else
				{
					strXmlData = "<Languages><Language /></Languages>";
				}
				if (!strXmlData.StartsWith("<?xml"))
				{
					strXmlData = "<?xml version='1.0'?>" + strXmlData;
				}
				// The string is encoded as UTF-16, and ReadXml infers the DataSet's tables from
				// the elements it reads.
				stream = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(strXmlData));
				ds.ReadXml(stream);

				return ds;
			}
			catch(Exception err)
			{	
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(err, "WebSettings"));
				throw new Exception ("Error: problemas al intentar obtener la definicion de Lenguajes de las configuracion del Sitio Web.\n\rDetalle: " + err.ToString ());
			}
			finally
			{
				stream = null;
				GC.Collect ();
			}
		}
	}
}
#endregion

#region Profile Rights
namespace Jalrevik.WebSettings
{
	/// <summary>
	/// Summary description for Rights.
	/// </summary>
	public class Rights
	{		
		public ProfileRights RightsGetAll(string pProfId)
		{
			DataService m_svcDB;
			ProfileRights pProfileRightsList;
			Groups pGroup;
			Items pItem;

			try
			{
				m_svcDB = new DataService();
				pProfileRightsList = new ProfileRights();

				//Get Group List
				using (IDataReader drGroup = m_svcDB.USR_RGT_RgtGroupsGetAll())
				while (drGroup.Read())
				{
					// The group reader stays open while a second reader fetches this group's
					// items, so two readers are live at once.
					pGroup = new Groups();
					pGroup.Id = drGroup["GrpId"].ToString();
					pGroup.Description = drGroup["GrpDescription"].ToString();
					pGroup.User = drGroup["GrpUsrId"].ToString();
					pGroup.Date = drGroup["GrpDate"].ToString();

					//Get Items by Group
					using (IDataReader drItems = m_svcDB.USR_RGT_RgtItemsGetAllByGrpId(pGroup.Id))
					while (drItems.Read())
					{						
						pItem = new Items();
						pItem.Id = drItems["ItemId"].ToString();
						pItem.Description = drItems["ItemDescription"].ToString();
						// DBNull.ToString() gives an empty string, so a null or non-numeric column
						// makes int.Parse throw and ends the whole call.
						pItem.Value = int.Parse(drItems["ItemDefValue"].ToString());
						pItem.Type = int.Parse(drItems["ItemType"].ToString());
						pItem.User = drItems["ItemUsrId"].ToString();
						pItem.Date = drItems["ItemDate"].ToString();

						//Add Item to Collection
						pGroup.ItemsCollection.Add(pItem);
					}
					//Add Group to Collection
					if (pGroup.ItemsCollection.Count > 0)
					{
						// A group whose item query returned no rows is left out of the result.
						pProfileRightsList.Add(pGroup);
					}					
				}
				return pProfileRightsList;
			}
			catch
			{
				throw;
			}
			finally
			{
				m_svcDB = null;
				// The return value was already evaluated, so nulling this local does not change
				// what the caller receives.
				pProfileRightsList = null;
				pGroup = null;
				pItem = null;
			}
		}
	}
}
#endregion
