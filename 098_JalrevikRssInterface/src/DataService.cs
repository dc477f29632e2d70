/*
 * Reads and rewrites the RSS definition XML file whose path the constructor receives, loading the
 * whole file on every call. Changes are made by building a new RssServices document as a string
 * and saving it over the file. The constructor also asks a COM component for a database connection
 * string and keeps it with its provider segment cut out. Each public method catches any failure,
 * logs it through LogManager and throws a new Exception carrying the original's text.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace Jalrevik.RssInterface
{
	internal class DataService
	{

		#region "members"
		/// <summary>
		/// Connection string from BuildCnnString with its Provider segment removed, filled by the
		/// constructor.
		/// </summary>
		private string strCnn;
		private string strPathRssFile;
		#endregion

		#region "Constructor"
		/// <summary>
		/// The connection lookup runs during construction, so a COM failure makes creating a
		/// DataService throw before any file method can run.
		/// </summary>
		public DataService(string szSitePath)
		{
			
			strPathRssFile = szSitePath;
                        strCnn = BuildCnnString();
		}

		#endregion


		#region "strings de conexion"
		private string StrCnn 
		{
			get{ 
				return strCnn;
			}
			set
			{
				strCnn	= value;
			}
		}
		
		/// <summary>
		/// Cuts the text from "Provider" through the first semicolon after it: for "Provider=X;Data
		/// Source=Y;" the indexes are 0 and 10, and Remove(0, 11) leaves "Data Source=Y;". With no
		/// "Provider", IndexOf returns -1, the second IndexOf throws, and the error is rethrown
		/// wrapped.
		/// </summary>
		private string BuildCnnString()
		{

			object myEngine;
			object[] arg;
			string strCnnHeader;
			string strCnnEnd;
			int intInit = 0;
			int intEnd = 0;


			strCnnHeader = "Provider";
			strCnnEnd = ";";


			arg = new object[1];
			arg[0] = "DigitalGate";

			try
			{

				myEngine = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");

				string szCnn = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)myEngine).InvokeString("GetCnnString", arg);
			
				intInit		= szCnn.IndexOf(strCnnHeader);
				intEnd		= szCnn.IndexOf(strCnnEnd, intInit);			
				return szCnn.Remove(intInit, (intEnd-intInit)+1);
			}
			catch(Exception ex)
			{				
				throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datos.\n\rDetalle: " + ex.ToString());
			}
			finally
			{
				arg = null;
			}		
		}
		#endregion


		/// <summary>
		/// Keeps only the services whose ServiceType text equals pszType exactly, with no trimming,
		/// and finding none yields an empty RssServices root. A service lacking ServiceType makes
		/// SelectSingleNode return null and the call fails.
		/// </summary>
		public XmlDocument USER_RSS_GetAllByWhere(string pszType)
		{
			XmlDocument objRss;
			
			try
			{
				objRss = new XmlDocument();

				
				objRss.Load(strPathRssFile);

				string XMLResult = "<RssServices>";
				foreach( XmlNode objRssNode in objRss.SelectNodes("//RssService")) 
				{					
					if (objRssNode.SelectSingleNode("ServiceType").InnerText.ToString() == pszType)
					{
						XMLResult += objRssNode.OuterXml;
					}
				}
				// The same document object is cleared and reloaded from the filtered string, so
				// matches from any depth end up directly under one RssServices root.
				objRss.RemoveAll();
				XMLResult += "</RssServices>";	
				objRss.LoadXml(XMLResult);
				return objRss;
				
			}
			catch (Exception ex) 
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo RssSource.xml.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		}


		public XmlDocument USER_RSS_GetAll()			
		{

			try
			{
				XmlDocument objRss  = new XmlDocument();
				
				objRss.Load(strPathRssFile);					
		
				return objRss;
			}
			catch (Exception ex) 
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo RssSource.xml.\n\rDetalle: " + ex.ToString()); 
			}
						
			finally
			{
				System.GC.Collect();
			}		
		}
		/// <summary>
		/// Keeps every service whose Id text differs from pszRssId, so all duplicates of that Id
		/// go, and an unknown Id rewrites the file with the same services.
		/// </summary>
		public void USER_RSS_DeleteData(string pszRssId)
		{
			
			XmlDocument objRss;
			string XMLResult	=	"";

			try
			{

				objRss = new XmlDocument();


				objRss.Load(strPathRssFile);	

				var RssNodeList =	objRss.SelectNodes("//RssService");

				XMLResult	= "<RssServices>";

				foreach (XmlNode objRssNode in RssNodeList)
				{					
					if ( objRssNode.SelectSingleNode("Id").InnerText.ToString() != pszRssId)
					{
						// Only the inner XML is copied into a fresh RssService tag, so attributes
						// on the original element are not carried over.
						XMLResult  +=   "<RssService>" + objRssNode.InnerXml + "</RssService>" ;
					}
				}

				XMLResult		+=	"</RssServices>";

			
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);


				return;
			}
			catch (Exception ex) 
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo RssSource.xml.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		}
		/// <summary>
		/// pszRssId is compared with item titles here, not with service Ids. Only services whose
		/// ServiceType equals pszRssType are searched, and the others are copied as they are.
		/// </summary>
		public void USER_RSS_DeleteDataLocal(string pszRssId, string pszRssType)
		{

			XmlDocument objRss;
			string XMLResult	=	"";

			try
			{

				objRss = new XmlDocument();


				objRss.Load(strPathRssFile);	

				var RssNodeList = objRss.SelectNodes("//RssService");

				XMLResult =   "<RssServices>";


				foreach (XmlNode objRssNode in RssNodeList)
				{					
					if (pszRssType.ToString() != objRssNode.SelectSingleNode("ServiceType").InnerText.ToString())
					{
						XMLResult  +=   "<RssService>" + objRssNode.InnerXml + "</RssService>" ;
					}
					else
					{
						// ".//item" searches from this service, so only its items whose title
						// matches are emptied.
						foreach( XmlNode objItemNode in objRssNode.SelectNodes(".//item")) 
						{
							if (objItemNode.SelectSingleNode("title").InnerXml.Trim() == pszRssId.ToString().Trim())
							{
								objItemNode.RemoveAll();
							}
						}
						// RemoveAll leaves each matched item with no content, and the Replace
						// strips the resulting <item></item> text so those items drop out of the
						// saved file.
						XMLResult  +=   "<RssService>" + objRssNode.InnerXml.Replace("<item></item>", "").ToString().Trim() + "</RssService>" ;
					}
				}

				XMLResult +=   "</RssServices>";
			
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);
				return;
			}
			catch (Exception ex) 
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo RssSource.xml.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		}
		/// <summary>
		/// A pszRsstype of "1" matches services by exact Id, and any other value matches every item
		/// in the file by the trimmed text of its first child. The loop does not stop, so the last
		/// match wins, and when nothing matches null is returned. CloneNode(true) returns a deep
		/// copy detached from the loaded document.
		/// </summary>
		public XmlNode USER_RSS_GetOneRss(string pszRssId, string pszRsstype)
		{
			XmlDocument objRss;
			XmlNode returnNode = null;
			try
			{
				objRss = new XmlDocument();

				objRss.Load(strPathRssFile);

				if (pszRsstype.ToString()=="1")
				{
					foreach( XmlNode objRssNode in objRss.SelectNodes("//RssService")) 
					{					
						if ( objRssNode.SelectSingleNode("Id").InnerText == pszRssId.ToString())
						{
							returnNode = objRssNode.CloneNode(true);
						}
					}
				}
				else
				{
					foreach( XmlNode objItemNode in objRss.SelectNodes("//item")) 
					{
						if ( objItemNode.FirstChild.InnerText.Trim() == pszRssId.ToString().Trim())
						{
							returnNode = objItemNode.CloneNode(true);
						}
					}
				}
				return returnNode;
			}
			catch (Exception ex) 
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar datos desde el archivo RssSource.xml.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		}	

	}
}
