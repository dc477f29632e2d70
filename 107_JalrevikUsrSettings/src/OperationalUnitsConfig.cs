/*
 * Serves the operational-unit sections of the user-settings file: the default definition under
 * OperationalUnits/UoDefinition, as a node or as an XML string, and the property tabs under
 * OperationalUnits/PropertyTabs. Each method creates an Engine and calls GetNode. Errors from
 * GetNode arrive already logged and wrapped, and the catch here logs and wraps them once more.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	public class OperationalUnitsConfig
	{  
		public XmlNode DefaultDefinitionGet()
		{
			try 
			{
				Engine eng = new Engine();
				// A missing UoDefinition section yields null here, not an exception.
				XmlNode nd = eng.GetNode("OperationalUnits/UoDefinition");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaUnidad Operacional.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		public string DefaultDefinitionGetAsString()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("OperationalUnits/UoDefinition");
				// If the section is missing, nd is null and OuterXml throws, so this variant
				// reports absence as an exception.
				return  nd.OuterXml;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaUnidad Operacional.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
		//----------------------------------------------------------------------------------------
		public XmlNode UoTabsGetDefinition()
		{
			try 
			{
				Engine eng = new Engine();
				XmlNode nd = eng.GetNode("OperationalUnits/PropertyTabs");
				return nd;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unaUnidad Operacional.\n\rDetalle: " + e.ToString());
			}
			finally
			{}
		}
	}
}
