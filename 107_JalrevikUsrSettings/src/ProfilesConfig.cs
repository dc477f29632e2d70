/*
 * Reads the profile sections of the user-settings file: the default definition under
 * Profiles/ProfDefinition, its XML text, the property tabs under Profiles/PropertyTabs, and the
 * rights catalogue under Profiles/Rights. ProfRightsGetAll turns that catalogue into a
 * ProfileRights collection of Groups, each holding its Items, and filters out some groups for one
 * profile id. Each method goes through a new Engine, and failures are logged and rethrown wrapped.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	public class ProfilesConfig
	{
        public XmlNode DefaultDefinitionGet()
		{
			try 
			{
				Engine eng = new Engine();
				// A missing ProfDefinition section yields null here, not an exception.
				XmlNode nd = eng.GetNode("Profiles/ProfDefinition");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problem when try to return the definition of aProfile.\n\rDetail: " + e.ToString());
			}
			finally
			{}
		}
		public string DefaultDefinitionGetAsString()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Profiles/ProfDefinition");
				return  nd.OuterXml;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problem when try to take the definition of aProfile.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
        public XmlNode ProfTabsGetDefinition()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Profiles/PropertyTabs");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problem when try to return the tabs of aProfile.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
		public ProfileRights ProfRightsGetAll(string pProfId)
		{
			try 
			{
				Engine eng = new Engine();
				System.Xml.XmlDocument profRightsXmlDoc = new XmlDocument();

				ProfileRights oGetProfileRights = new ProfileRights();
			
				// The Rights node is copied into its own document so that Rights becomes the root
				// and the relative paths below start from it. A missing Rights section makes
				// GetNode return null, and the OuterXml call on null throws into the catch.
				profRightsXmlDoc.LoadXml(eng.GetNode("Profiles/Rights").OuterXml);
				
				// The loop counts Group elements but reads ChildNodes[i] of Groups, so this
				// assumes Groups holds only Group elements, with no comments or other nodes among
				// them. Items/Item is indexed the same way in the inner loop.
				for(int i=0; i < profRightsXmlDoc.SelectNodes("Rights/Groups/Group").Count; i++)
				{
					Groups profGroup = new Groups();
					profGroup.Id             = profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Id").InnerText;
					profGroup.Description    = profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Description").InnerText;

					for(int j=0; j < profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectNodes("Items/Item").Count; j++)
					{
						Items profItems = new Items();
						profItems.Id		 = profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Items").ChildNodes[j].SelectSingleNode("Id").InnerText;
						profItems.Description= profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Items").ChildNodes[j].SelectSingleNode("Description").InnerText;
						// Value and Type must be integer text: Int32.Parse throws on anything
						// else, and one bad item fails the whole call.
						profItems.Value      = Int32.Parse(profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Items").ChildNodes[j].SelectSingleNode("Value").InnerText);
						profItems.Type       = Int32.Parse(profRightsXmlDoc.SelectSingleNode("Rights/Groups").ChildNodes[i].SelectSingleNode("Items").ChildNodes[j].SelectSingleNode("Type").InnerText);
						profGroup.ItemsCollection.Add(profItems);
					}//Fin For
					// The comparison is exact and case-sensitive. For groups USR, ADM and USRSEC,
					// "SuperAdmin" gets only ADM, while any other id, including null, gets all
					// three.
					if (pProfId == "SuperAdmin")
					{
						#region grupos no sytemadmin
						if(profGroup.Id != "USR" && profGroup.Id != "USRSEC")
							oGetProfileRights.Add(profGroup);
						#endregion
					}
					else 
					{
						#region grupos sytemadmin
						oGetProfileRights.Add(profGroup);
						#endregion						
					}	
				} //Fin For
				return oGetProfileRights;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problem when try to return the Rights XmlNode." + "Detalle: " + e.ToString());
			}
			finally
			{}
		}
	}
}
