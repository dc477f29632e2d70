/*
 * Locates the user-settings XML file through the service configuration entry "USM" and serves it
 * in three forms: its path, the loaded document, or a deep copy of one node below its root
 * element. Each call builds a new JalrevikServiceConfig.EngineClass and rereads the file, so
 * nothing is cached and changes saved to disk show up on the next call. A separate method reads an
 * image path from the "VRT" entry instead. Any failure is sent to the log queue and rethrown as a
 * plain Exception whose message carries the original exception text.
 */
using System; 
using System.Xml; 
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;

namespace Jalrevik.UsrSettings
{
	internal class Engine
	{
		public XmlNode GetNode(String pNodeName)
		{
			JalrevikServiceConfig.EngineClass			engConfig=null;
			MSXML2.IXMLDOMNode						cfgKey=null;
			XmlDocument     						cfgDoc = null;
			String									sPathConfigXml = string.Empty;
			XmlNode									cfgNode = null;
			
			cfgNode=null;

			try 
			{
				engConfig = new JalrevikServiceConfig.EngineClass();
				cfgKey = engConfig.GetServiceConfig("USM");
				// The path is the trimmed text of Properties/UsrSettingsPath inside the USM entry.
				// If that element is absent, .text is read on null, and the resulting exception
				// goes through the catch below. GetUsrConfig and GetUsrConfigPath resolve the path
				// the same way.
				sPathConfigXml = cfgKey.selectSingleNode("Properties/UsrSettingsPath").text.Trim();
				cfgDoc = new XmlDocument();
				cfgDoc.Load(sPathConfigXml);
				String xPathQuery = "/*/" + pNodeName;
				if (cfgDoc.DocumentElement.SelectSingleNode(xPathQuery) != null)
				{
					// The deep clone gives the caller a copy of the whole subtree. When nothing
					// matches, cfgNode stays null and null is returned rather than an exception.
					cfgNode = cfgDoc.DocumentElement.SelectSingleNode(xPathQuery).CloneNode(true);
				}
				return cfgNode;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo UsrSettings.xml.\n\rDetalle: " + e.ToString());
			}
			finally
			{
				// The return value has already been taken when finally runs, so clearing cfgNode
				// here does not change what the caller receives.
				engConfig = null;
				cfgKey = null;
				cfgDoc = null;
				cfgNode = null;
				GC.Collect();
			}
		}
		//----------------------------------------------------------------------------------------
		public XmlDocument GetUsrConfig()
		{
			JalrevikServiceConfig.EngineClass			engConfig=null;
			MSXML2.IXMLDOMNode						cfgKey=null;
			XmlDocument     						cfgDoc = null;
			String									sPathConfigXml = string.Empty;

			try 
			{
				// Each call returns a newly loaded document. A caller that edits it must write it
				// back itself, as the Tools setters do, for the change to reach the file.
				engConfig = new JalrevikServiceConfig.EngineClass();
				cfgKey = engConfig.GetServiceConfig("USM");
				sPathConfigXml = cfgKey.selectSingleNode("Properties/UsrSettingsPath").text.Trim();
				cfgDoc = new XmlDocument();
				cfgDoc.Load(sPathConfigXml);
				return cfgDoc;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo UsrSettings.xml.\n\rDetalle: " + e.ToString());
			}
			finally
			{
				engConfig = null;
				cfgKey = null;
				cfgDoc = null;
				GC.Collect();
			}
		}
		//----------------------------------------------------------------------------------------
		public String GetUsrConfigPath()
		{
			JalrevikServiceConfig.EngineClass			engConfig=null;
			MSXML2.IXMLDOMNode						cfgKey=null;
			String									sPathConfigXml = string.Empty;

			try 
			{
				engConfig = new JalrevikServiceConfig.EngineClass();
				cfgKey = engConfig.GetServiceConfig("USM");
				sPathConfigXml = cfgKey.selectSingleNode("Properties/UsrSettingsPath").text.Trim();
				return sPathConfigXml;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo UsrSettings.xml.\n\rDetalle: " + e.ToString());
			}
			finally
			{
				engConfig = null;
				cfgKey = null;
				GC.Collect();
			}
		}

		/// <summary>
		/// Reads Properties/ImagesPath from the "VRT" service entry and does not open the
		/// user-settings file.
		/// </summary>
		public string GetPathImagesVerticals()
		{
			JalrevikServiceConfig.EngineClass			engConfig=null;
			MSXML2.IXMLDOMNode						cfgKey=null;

			try
			{
				string vLastKey = "ImagesPath"; 
				engConfig = new JalrevikServiceConfig.EngineClass();
				cfgKey = engConfig.GetServiceConfig("VRT");
				string sPathImgVerticalConfig = cfgKey.selectSingleNode("Properties/" + vLastKey).text.Trim();
				return sPathImgVerticalConfig;
			}
			catch(Exception e)
			{
				JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));				
				throw new Exception("Error: problemas al obtener el path de imagenespara los verticales\n\rDetalle: " + e.ToString());
			}
			finally
			{
				engConfig = null;
				cfgKey = null;
				GC.Collect();
			}
		}
	}
}
