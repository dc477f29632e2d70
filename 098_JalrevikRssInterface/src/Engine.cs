/*
 * Public entry point for maintaining RssSource.xml under a site folder, whose full path the
 * constructor fixes. Reads and deletes go through a new DataService made for each call. Saves and
 * edits rebuild the whole RssServices markup as a string and save it over the file. Services with
 * ServiceType "0" keep their own items under rss/channel/item, while the others keep a Url and an
 * empty rss element. Errors are logged and rethrown wrapped, so a failure inside DataService is
 * logged and wrapped twice.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace Jalrevik.RssInterface
{
	public class Engine 
	{
		#region "members"

		/// <summary>
		/// Absolute path of RssSource.xml, fixed by the constructor and handed to every
		/// DataService.
		/// </summary>
		private string strPathRssFile=string.Empty;		

		#endregion


		#region "constructors"


		/// <summary>
		/// Adds a backslash when it is missing, then the fixed relative location, and
		/// FileInfo.FullName makes the path absolute, resolving a relative site path against the
		/// current directory. For example, C:\site becomes
		/// C:\site\DigitalGate\RSS\FilesDef\RssSource.xml.
		/// </summary>
		public Engine( string szSitePath )
		{

			strPathRssFile = ((szSitePath.EndsWith("\\")) ? szSitePath:szSitePath + "\\").ToString() + "DigitalGate\\RSS\\FilesDef\\RssSource.xml";
			FileInfo objFI = new FileInfo(strPathRssFile);
			strPathRssFile=objFI.FullName;
			objFI=null;
		}

	

		#endregion

		/// <summary>
		/// Escapes &lt;, &gt;, &amp;, quotes and apostrophes so user text spliced into markup
		/// strings stays text, turning "A &amp; B" into "A &amp;amp; B".
		/// </summary>
		private static string XmlText(string value)
		{
			return SecurityElement.Escape(value);
		}

		/// <summary>
		/// Parses pszProfiles as an XML fragment inside a throwaway element and returns it
		/// re-serialized, so malformed profile markup throws here before any file is written.
		/// </summary>
		private static string ProfilesXml(string pszProfiles)
		{
			XmlDocument objDoc = new XmlDocument();
			XmlElement objProfiles = objDoc.CreateElement("AssignedProfiles");
			objProfiles.InnerXml = pszProfiles;
			return objProfiles.InnerXml;
		}

		public XmlDocument RSSGetAllByWhere(string pszType)
		{
			try
			{
				DataService objRss = new DataService(strPathRssFile);

				return objRss.USER_RSS_GetAllByWhere(pszType);
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
			}
		}

		/// <summary>
		/// Appends a new Url-based service after the existing ones. The new Id is the last
		/// service's Id in document order plus one, so Ids 3, 7, 5 give 6. When there are no
		/// services, ISafeId stays empty and int.Parse throws.
		/// </summary>
		public XmlDocument RSS_SaveData(string pszTitle ,string pszLink ,string pszProfiles , string pszType)
		{

			XmlDocument objTempDoc	= new XmlDocument();
			XmlDocument objRss;
			// Made before the try, so a failure in DataService's constructor escapes without this
			// method's logging, as in the other methods that build one outside their try.
			DataService objSource	= new DataService(strPathRssFile);
			string ISafeId			= "";
			try
			{	
				objRss = objSource.USER_RSS_GetAll();	

				var RssNodeList			=	objRss.SelectNodes("//RssService");

				// Selecting from the document finds the root element only when it is named
				// RssServices, and its inner XML carries every existing service over unchanged.
				string XMLResult		=	"<RssServices>" +  objRss.SelectSingleNode ("RssServices").InnerXml ;

				
				// para obtener el iSafeId
				foreach (XmlNode objRssNode in RssNodeList)
				{
					ISafeId = objRssNode.SelectSingleNode("Id").InnerText;
				}
				XMLResult		+=	"<RssService><Id>" + (int.Parse (ISafeId.ToString()) + 1) + "</Id><ServiceType>" + XmlText(pszType.ToString()) + "</ServiceType><Title>"+ XmlText(pszTitle.ToString()) +"</Title><Definition><Url>"+ XmlText(pszLink.ToString())+ "</Url><AssignedProfiles>";
				XMLResult		+=	ProfilesXml(pszProfiles) + "</AssignedProfiles><rss/></Definition></RssService></RssServices>";
			
				// LoadXml throws on malformed markup before Save runs, so a failed build leaves
				// the file as it was.
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);
				return objRss;
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		
		}

			/// <summary>
			/// Adds one item, with escaped fields and parsed profiles, to every service whose
			/// ServiceType is exactly "0". Other services are copied as they are.
			/// </summary>
			public XmlDocument RSS_SaveDataLocal(string pszTitle ,string pszLink, string pszDesc, string pszauthor, string pszPubDate, string pszProfiles , string pszType)
		{
			XmlDocument objTempDoc	= new XmlDocument();
			XmlDocument objRss;
			DataService objSource	= new DataService(strPathRssFile);
			try
			{	
				objRss = objSource.USER_RSS_GetAll();	

				var RssNodeList			=	objRss.SelectNodes("//RssService");

				string XMLResult		=	"<RssServices>";


				foreach (XmlNode objRssNode in RssNodeList)
				{
					if (objRssNode.SelectSingleNode("ServiceType").InnerXml == "0")
					{
						string ToReplace = "";
						ToReplace		=  "</item><item><title>"+ XmlText(pszTitle.ToString()) +"</title>";
						ToReplace		+= "<description>" + XmlText(pszDesc.ToString()) +"</description><link>"+ XmlText(pszLink.ToString())+ "</link><author>" + XmlText(pszauthor.ToString()) + "</author><pubDate>" + XmlText(pszPubDate.ToString()) + "</pubDate>";
						ToReplace		+= "<AssignedProfiles>" + ProfilesXml(pszProfiles.ToString())+ "</AssignedProfiles>";
						ToReplace		+= "</item></channel></rss></Definition></RssService>";
						// The item is inserted by replacing the closing tag run, so it lands after
						// the last existing item. A type "0" service whose markup does not end
						// with exactly that run gets nothing added.
						XMLResult		+= objRssNode.OuterXml.Replace("</item></channel></rss></Definition></RssService>", ToReplace.ToString());
					}
					else
					{
						XMLResult		+= objRssNode.OuterXml;
					}
				}

				XMLResult	+= "</RssServices>";
		
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);
				return objRss;

			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		}

		public void RSS_DeleteData(string pszRssId)
		{
		
			DataService objSource	= new DataService(strPathRssFile);
			try
			{	
				objSource.USER_RSS_DeleteData(pszRssId);
				return;

			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				System.GC.Collect();
			}
		
		}

				/// <summary>
				/// pszRssId is matched against item titles inside services of type pszRssType.
				/// </summary>
				public void RSS_DeleteDataLocal(string pszRssId, string pszRssType)
		{

			DataService objSource	= new DataService(strPathRssFile);
			try
			{	
				objSource.USER_RSS_DeleteDataLocal(pszRssId, pszRssType);
				return;
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				System.GC.Collect();
			}
		}
		/// <summary>
		/// A pszRssType of "1" looks up a service by Id, and any other value looks up an item by
		/// title.
		/// </summary>
		public XmlNode RSS_GetOneRss(string pszRssId, string pszRssType)
		{

			DataService objSource	= new DataService(strPathRssFile);

			try
			{	
				return objSource.USER_RSS_GetOneRss(pszRssId, pszRssType);

			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				System.GC.Collect();
			}
		}
		/// <summary>
		/// Rebuilds every service whose ServiceType is not "0", replacing the one whose Id equals
		/// pszRssId with the arguments, and copies type "0" services unchanged. Because pszType is
		/// written as given, an edit can change a service's type.
		/// </summary>
		public XmlDocument RSS_EditData(string pszTitle,string pszLink ,string pszProfiles, string pszType, string pszRssId)
		{
			XmlDocument objTempDoc  = new XmlDocument();
			XmlDocument objRss;
			DataService objSource	= new DataService(strPathRssFile);

			try
			{	
				objRss = objSource.USER_RSS_GetAll();
				
				var  RssNodeList = objRss.SelectNodes("//RssService");

				string XMLResult	= "<RssServices>";

				foreach (XmlNode objRssNode in RssNodeList)
				{
					if (objRssNode.SelectSingleNode("ServiceType").InnerXml != "0")
					{
						if (objRssNode.SelectSingleNode("Id").InnerText == pszRssId.ToString() )
						{
							// int.Parse normalizes the Id, so "007" is saved as 7, and a
							// non-numeric Id throws.
							XMLResult		+=	"<RssService>"			+ 
												"<Id>"					+ int.Parse (pszRssId.ToString())			   + "</Id>"				+ 
												"<ServiceType>"			+ XmlText(pszType.ToString())												+ "</ServiceType>"		+
												"<Title>"				+ XmlText(pszTitle.ToString())												+ "</Title>"		    +
												"<Definition>"			+ "<Url>" + XmlText(pszLink.ToString()) + "</Url><AssignedProfiles>";
							XMLResult		+=	ProfilesXml(pszProfiles) +  "</AssignedProfiles><rss/></Definition></RssService>";
						}
						else
						{
							XMLResult		+=	"<RssService>"			+ 
												"<Id>"					+ int.Parse ( objRssNode.SelectSingleNode("Id").InnerText)			    + "</Id>"				+ 
												"<ServiceType>"			+ XmlText(objRssNode.SelectSingleNode("ServiceType").InnerText)					+ "</ServiceType>"		+
												"<Title>"				+ XmlText(objRssNode.SelectSingleNode("Title").InnerText)						+ "</Title>"		    +
												"<Definition>"			+ "<Url>" + XmlText(objRssNode.SelectSingleNode("Definition/Url").InnerText) + "</Url><AssignedProfiles>";
							// Takes the second child of the service's last child, which is
							// AssignedProfiles when Definition holds Url, AssignedProfiles and rss
							// in the order RSS_SaveData writes them. Each rebuilt service gets an
							// empty rss element, so content inside its old rss element is not
							// kept.
							XMLResult		+=	objRssNode.LastChild.FirstChild.NextSibling.InnerXml +  "</AssignedProfiles><rss/></Definition></RssService>";
						}
					}
					else
					{
						XMLResult		+= objRssNode.OuterXml;
					}
				}

				XMLResult		+= "</RssServices>";
			
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);
				return objRss;
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "UserManager"));
				throw new Exception("Error: problemas al intentar tomar la definicion de unServicio.\n\rDetalle: " + ex.ToString()); 
			}
			finally
			{
				objRss = null;
				System.GC.Collect();
			}
		
		}

			/// <summary>
			/// Loads the file directly instead of through DataService. In services whose
			/// ServiceType equals pszType, every item whose trimmed title matches gets the new
			/// values, and the title itself stays as the key.
			/// </summary>
			public XmlDocument RSS_EditDataLocal(string pszTitle,string pszLink , string pszdes , string pszauthor,string pszPubDate,  string pszProfiles, string pszType)
		{
			XmlDocument objRss;
			string XMLResult		=	"";

			try
			{
				objRss = new XmlDocument();
				objRss.Load(strPathRssFile);
				var RssNodeList = objRss.SelectNodes("//RssService");

				XMLResult		= "<RssServices>";


				foreach (XmlNode objRssNode in RssNodeList)
				{
					if (pszType.ToString() != objRssNode.SelectSingleNode("ServiceType").InnerText.ToString())
					{
						XMLResult  +=   "<RssService>" + objRssNode.InnerXml + "</RssService>" ;
					}
					else
					{
						// ".//item" searches from this service, so only its items whose title
						// matches are edited.
						foreach( XmlNode objItemNode in objRssNode.SelectNodes(".//item")) 
						{
							if ( objItemNode.SelectSingleNode("title").InnerXml.Trim() == pszTitle.ToString().Trim() )
							{
								// Setting InnerText escapes the given text itself, so no XmlText
								// call is needed here.
								objItemNode.SelectSingleNode("description").InnerText = pszdes.ToString();
								objItemNode.SelectSingleNode("link").InnerText		 = pszLink.ToString();
								objItemNode.SelectSingleNode("author").InnerText = pszauthor.ToString();
								objItemNode.SelectSingleNode("pubDate").InnerText = pszPubDate.ToString();
								// An item's last child is AssignedProfiles in the order
								// RSS_SaveDataLocal writes. InnerXml parses pszProfiles, so
								// malformed markup throws before anything is saved.
								objItemNode.LastChild.InnerXml						 = pszProfiles.ToString();
							}
						}
						XMLResult  +=   "<RssService>" + objRssNode.InnerXml + "</RssService>" ;
					}
				}

				XMLResult		+=	"</RssServices>";
			
				objRss.LoadXml (XMLResult);
				objRss.Save(strPathRssFile);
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



	}
}
