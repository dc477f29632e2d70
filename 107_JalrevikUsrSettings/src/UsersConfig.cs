/*
 * Serves the user sections of the user-settings file: the default definition under
 * Users/UsrDefinition, as a node or as an XML string, and the property tabs under
 * Users/PropertyTabs. Each method creates an Engine and calls GetNode. Errors from GetNode arrive
 * already logged and wrapped, and the catch here logs and wraps them again.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	public class UsersConfig
	{  
		public XmlNode DefaultDefinitionGet()
		{
			try 
			{
				Engine eng = new Engine();
				// A missing UsrDefinition section yields null here, not an exception.
				XmlNode nd = eng.GetNode("Users/UsrDefinition");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unUsuario.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		public string DefaultDefinitionGetAsString()
		{
			try 
			{
				Engine eng = new Engine();
				// If the section is missing, nd is null and OuterXml throws, so this variant
				// reports absence as an exception.
				XmlNode nd = eng.GetNode("Users/UsrDefinition");
				return  nd.OuterXml;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unUsuario.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
		public XmlNode UsrTabsGetDefinition()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("Users/PropertyTabs");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unUsuario.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
	}
}
