/*
 * Serves the organization sections of the user-settings file: the default definition under
 * Organizations/OrgDefinition, as a node or as an XML string, and the property tabs under
 * Organizations/PropertyTabs. Each method creates an Engine and calls GetNode. Errors from GetNode
 * arrive already logged and wrapped, and the catch here logs and wraps them again.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	public class OrganizationsConfig
	{  
		public XmlNode DefaultDefinitionGet()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Organizations/OrgDefinition");
				// A missing OrgDefinition section yields null here, not an exception.
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaorganizacion.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		public string DefaultDefinitionGetAsString()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Organizations/OrgDefinition");
				// If the section is missing, nd is null and OuterXml throws, so this variant
				// reports absence as an exception.
				return  nd.OuterXml;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaorganizacion.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
		public XmlNode OrgTabsGetDefinition()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Organizations/PropertyTabs");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaOrganizacion.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
	}
}
