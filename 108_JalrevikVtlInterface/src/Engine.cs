/*
 * Reads the license XML file from the Windows system folder to list licensed verticals and process
 * limits, and checks DataService rows against an encrypted Validate column that EncodeClass
 * decrypts. GetAllVerticals parses the file into an Ent.Verticals list. GetStrAllXMLVerticals
 * serializes that list to XML text, and GetAllVerticalsDesigner loads that text and adds icon data
 * to each vertical. AllowNewProcessForVertical parses the same file on its own and compares a
 * limit from it with a process count from the database. The integrity checks and the
 * secondary-user filter each read a DataService result row by row and compare each row with its
 * decrypted Validate text.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;
using Ent = JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIKDataEncode;

namespace Jalrevik.VtlInterface
{
	/// <summary>
	/// Enumerator for the services
	/// </summary>
	public enum EService
	{
		/// <summary>
		/// Services for the BusinessProcess
		/// </summary>
		BusinessProcess,

		/// <summary>
		/// Services for the User Management
		/// </summary>
		User,

		/// <summary>
		/// Without filters on Verticals
		/// </summary>
		NoFilterJalrevik
	}

	/// <summary>
	/// Engine class is charge to secure handled of verticals and keys
	/// </summary>
	public class Engine
	{
		#region Methods 

		#region public methods

		#region GetAllVerticals

		/// <summary>
		/// Retrieves all available verticals of the license file
		/// </summary>
		/// <param name="pService">Service to validate -Ser the Enum EService-</param>
		/// <returns>Verticals</returns>
		public Ent.Verticals GetAllVerticals(EService pService)
		{
			#region variables
			XmlDocument oXDoc = new XmlDocument();
			Ent.Verticals ovVerticals = new Ent.Verticals();
			Ent.Vertical oVertical;
			FileStream fs;
			StreamReader streamReader;
			String sPath;
			String strNode;
			String strXml;
			String strService;

			// Every service other than BusinessProcess, including NoFilterJalrevik, reads the USR
			// service entry.
			switch(pService)
			{
				// BPE selects the BPE service entry in the file and also turns on the per-vertical
				// Process filter further down.
				case EService.BusinessProcess:
					strService = "BPE";
					break;
				default:
					strService = "USR";
					break;
			}
			#endregion

			try
			{
				#region read file
				sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
				fs = File.Open(sPath + @"\SRV4500.bin", FileMode.Open, FileAccess.Read);
				streamReader = new StreamReader(fs);

				strXml = streamReader.ReadLine();
				// The root element's opening tag is taken from the first line, or from the second
				// line when the first is an XML declaration; strXml still holds the whole text.
				if(strXml.IndexOf("<?xml") == - 1)
				{
					strNode = strXml;
					strXml += streamReader.ReadToEnd();
				}
				else
				{
					strNode = streamReader.ReadLine();
					strXml = strXml + strNode + streamReader.ReadToEnd();				   
				}
				fs.Close();
				fs.Dispose();
				streamReader.Close();
				streamReader.Dispose();
				#endregion

				#region Parse information
				// Turns the opening tag into its closing tag, e.g. "<Root>" becomes "</Root>".
				strNode = strNode.Replace("<", "");
				strNode = "</" + strNode; 
	
				// The text is cut right after the first closing root tag, so anything after it in
				// the file never reaches LoadXml, which rejects content after the root element.
				int iEndSizeDoc = strXml.IndexOf(strNode) + strNode.Length;
				oXDoc.LoadXml(strXml.Substring(0, iEndSizeDoc));

				#region default vertical
				// NoFilterJalrevik always gets the default suite entry; the other services get it
				// only when their Service entry has an EnabledCount other than "0", and not at all
				// when that node is missing.
				if (pService == EService.NoFilterJalrevik)
				{
					oVertical = new Ent.Vertical();
					oVertical.Id = "JALREVIK BPM Suite";
					oVertical.Description = oVertical.Id;
					ovVerticals.Add( oVertical );
					oVertical = null;
				}
				else
				{
					if (oXDoc.SelectSingleNode("//Service[SvcId='" + strService + "']/EnabledCount") != null)
					{
						if(oXDoc.SelectSingleNode("//Service[SvcId='" + strService + "']/EnabledCount").InnerText.Trim() != "0")
						{
							oVertical = new Ent.Vertical();
							oVertical.Id = "JALREVIK BPM Suite";
							oVertical.Description = oVertical.Id;
							ovVerticals.Add( oVertical );
							oVertical = null;
						} // Fin del if (oXDoc.SelectSingleNode("//Service[SvcId='" + strService + "']/EnabledCount").InnerText.Trim() != "0")
					} // Fin del if (oXDoc.SelectSingleNode("//Service[SvcId='" + strService + "']/EnabledCount") != null)
				} // Fin del else del if (pService == EService.NoFilterJalrevik)
				#endregion

				// Only the first Verticals node in document order is read; each of its child
				// elements becomes one Vertical, in file order, after any default entry.
				if (oXDoc.SelectSingleNode("//Verticals") != null)
				{
					foreach (XmlNode xNode in oXDoc.SelectSingleNode("//Verticals").ChildNodes)
					{									
						#region with filters
						// In BPE mode a vertical is skipped when its Process condition is missing
						// or its value is "0"; any other value, including "-1", keeps it.
						if (strService == "BPE")
						{
							if (xNode.SelectSingleNode("Conditions/Condition[Id='Process']/Value") != null)
							{
								if(xNode.SelectSingleNode("Conditions/Condition[Id='Process']/Value").InnerText.Trim() == "0")
								{
									continue;
								} // Fin del if(xNode.SelectSingleNode("Conditions/Condition[Id='Process']/Value").InnerText.Trim() != "0")
							}
							else
							{
								continue;
							} // Fin del else del if (xNode.SelectSingleNode("Conditions/Condition[Id='Process']/Value") != null)
						}
						#endregion

						oVertical = new Ent.Vertical();

						// Id and Description are trimmed, and they keep the entity's defaults when
						// their elements are absent.
						if (xNode.SelectSingleNode("Id") != null)
							oVertical.Id = xNode.SelectSingleNode("Id").InnerText.Trim();

						if (xNode.SelectSingleNode("Description") != null)
							oVertical.Description = xNode.SelectSingleNode("Description").InnerText.Trim();
					
						ovVerticals.Add( oVertical );
						oVertical = null;
					} // Fin del foreach (XmlNode xNode in oXDoc.SelectSingleNode("//Verticals").ChildNodes)
				} // Fin del if (oXDoc.SelectSingleNode("//Verticals") != null)

				#endregion

				return ovVerticals;
			}
			catch(Exception e)
			{
				// Every failure, including a missing file or malformed XML, is rethrown as a plain
				// Exception whose message carries the full text of the original exception.
				throw new Exception("Error: problem when try to consult the verticals licenses.\n\r" + 
					"Detail: " + e.ToString());
			}
		}
		#endregion

		#region IsVerticalsAssignedCorruptedByOneUser

		/// <summary>
		/// Return <b>false</b> if some Vertical assigned to one user is corrupted, otherwise <b>true</b>
		/// </summary>
		/// <returns>Valid or corrupted (true or false)</returns>
		public Boolean IsVerticalsAssignedCorruptedByOneUser(String pUsrId)
		{
			#region Variables
			EncodeClass oEncode;
			IDataReader drData;
			DataService oDataService = new DataService();

			oEncode = new EncodeClass();
			// Trim runs before the try block, so a null pUsrId throws a NullReferenceException
			// that the catch below does not wrap.
			String strUsrId = pUsrId.Trim();
			#endregion

			try
			{
				drData = oDataService.VTL_US_GetAllVerticalsByUser(strUsrId);
				
				// Each row must decrypt its Validate column to "VerticalId|UsrId|UsrType" of the
				// same row, compared after trimming and upper-casing; e.g. a row 3, abc, P passes
				// when Validate decrypts to "3|ABC|p". The first mismatch returns false, and a
				// user with no rows returns true.
				while(drData.Read())
				{
					String strValidate = drData["Validate"].ToString();
					String strNormal = drData["VerticalId"].ToString().Trim() + "|" +
						drData["UsrId"].ToString().Trim() + "|" +
						drData["UsrType"].ToString().Trim();
			
					String strTemp1 = oEncode.Decrypt(ref strValidate);

					if(strNormal.Trim().ToUpper() != strTemp1.Trim().ToUpper())
					{
						drData.Dispose();
						return false;
					}
				}
				drData.Dispose();
				return true;
			}
			catch(Exception e)
			{
				throw new Exception("Error: problem when try to control the verticals assigned by one user.\n\r" + 
					"Detail: " + e.ToString());
			}
			finally
			{
				oEncode = null;
				drData = null;
				oDataService = null;
			}
		}
		#endregion

		#region GetStrAllXMLVerticals

		/// <summary>
		/// This method return a string of all verticals for Designer
		/// </summary>
		/// <returns>Verticals in a string</returns>
		public String GetStrAllXMLVerticals(EService pService)
		{
			XmlSerializer	oXmlserializer;
			MemoryStream	oMemoryStream;
			XmlDocument		oXmlDoc;
			Ent.Verticals	verticals;

			try
			{
				// Uses the same filtering as GetAllVerticals for the given service; the serializer
				// output is loaded into an XmlDocument and returned as its OuterXml text.
				verticals = GetAllVerticals(pService);

				oMemoryStream = new MemoryStream();

				oXmlserializer = new XmlSerializer(typeof(Ent.Verticals));
				oXmlserializer.Serialize(oMemoryStream, verticals);

				oXmlDoc = new XmlDocument();
				oXmlDoc.LoadXml(Encoding.UTF8.GetString(oMemoryStream.ToArray()));

				if (oMemoryStream != null)
					oMemoryStream.Close();

				return oXmlDoc.OuterXml;
			}
			catch
			{
				// Errors, including the wrapped ones from GetAllVerticals, are rethrown unchanged.
				throw;
			}
			finally
			{
				oMemoryStream = null;
				verticals     = null;
			}
		}
		#endregion

		#region GetAllVerticalsDesigner

		/// <summary>
		/// This method logic to Designer for to return all verticals permissions to login
		/// </summary>
		/// <returns>Return a XmlDocument</returns>
		public XmlDocument GetAllVerticalsDesigner()
		{
			#region variables
			XmlDocument oXmlDoc;
			Jalrevik.UsrSettings.VerticalsConfig oConfigFile;
			#endregion
			
			try
			{
				oXmlDoc = new XmlDocument();
				oConfigFile = new Jalrevik.UsrSettings.VerticalsConfig();        
				
				String strPathVerticalsImages = oConfigFile.GetPathVerticalsImages();
				
				// BusinessProcess mode is used, so the list holds the default suite entry only
				// when the BPE EnabledCount is not "0", plus only the verticals whose Process
				// condition is present and not "0".
				oXmlDoc.LoadXml(GetStrAllXMLVerticals(EService.BusinessProcess));
				
				// When the image folder does not exist, the document is returned without any icon
				// elements.
				if(Directory.Exists(strPathVerticalsImages))
				{
					String strVerticalName;
					byte[] binData;
				
					// The node list is fetched again on each access; appending children to a
					// Vertical does not change how many Vertical elements exist, so index i stays
					// on the same vertical. A Vertical without an Id element throws here.
					for(int i=0; i<oXmlDoc.SelectNodes("/Verticals/Vertical").Count; i++)
					{
						strVerticalName = string.Empty;
						strVerticalName = oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).SelectSingleNode("Id").InnerText;
					
						// The icon file must be named exactly after the vertical Id, e.g. Id
						// "Sales" looks for "Sales.ico" in the image folder.
						if(File.Exists(strPathVerticalsImages + "//" + strVerticalName + ".ico"))
						{
							binData = null;
							
							// Icon16 and Icon32 both receive the same file bytes as Base64 in a
							// CDATA section, broken into lines of 76 characters by
							// InsertLineBreaks.
							binData = File.ReadAllBytes(strPathVerticalsImages + "//" + strVerticalName + ".ico");
						
							oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).AppendChild(
								oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).OwnerDocument.CreateElement("Icon16"));
						
							XmlCDataSection oCdata = oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).SelectSingleNode("Icon16").OwnerDocument.CreateCDataSection(
								Convert.ToBase64String(binData, Base64FormattingOptions.InsertLineBreaks));
						
							oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).SelectSingleNode("Icon16").AppendChild(oCdata);
						
							oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).AppendChild(
								oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).OwnerDocument.CreateElement("Icon32"));
						
							XmlCDataSection oCdata2 = oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).SelectSingleNode("Icon32").OwnerDocument.CreateCDataSection(
								Convert.ToBase64String(binData, Base64FormattingOptions.InsertLineBreaks));
						
							oXmlDoc.SelectNodes("/Verticals/Vertical").Item(i).SelectSingleNode("Icon32").AppendChild(oCdata2);
						}
					}
				}
				
				return oXmlDoc;
			}
			catch
			{
				throw;
			}
			finally
			{
				oXmlDoc    = null;
				oConfigFile = null;
			}
		}
		#endregion

		#region IsVerticalsAssignedCorruptedByProcess
		
		/// <summary>
		/// Return <b>false</b> if some Vertical assigned to one process is corrupted, otherwise <b>true</b>
		/// </summary>
		/// <returns>Valid or corrupted (true or false)</returns>
		public Boolean IsVerticalsAssignedCorruptedByProcess()
		{
			#region Variables
			EncodeClass oEncode;
			IDataReader drData;
			DataService oDataService = new DataService();

			oEncode = new EncodeClass();
			#endregion
			
			try
			{
				drData = oDataService.VTL_US_GetAllVerticalsAndProcess();
				
				while(drData.Read())
				{
					String strValidate = drData["Validate"].ToString();
					
					String strNormal = drData["VerticalId"].ToString().Trim() + "|" +
									   drData["PngId"].ToString().Trim() + "|" +
									   drData["VersionId"].ToString().Trim();
				  
					String strTemp1 = oEncode.Decrypt(ref strValidate);

					if(strNormal.Trim().ToUpper() != strTemp1.Trim().ToUpper())
					{
						drData.Dispose();
						return false;
					}
				}
				drData.Dispose();
				return true;
			}
			catch(Exception e)
			{
				throw new Exception("Error: problem when try to control the verticals and process.\n\r" + 
					"Detail: " + e.ToString());
			}
			finally
			{
				oEncode = null;
				drData = null;
				oDataService = null;
			}
		}
		#endregion

		#region AllowNewProcessForVertical

		/// <summary>
		/// Return true if it is allow modify one process, otherwise return false
		/// </summary>
		/// <param name="piVerticalId">Vertical Id (IN)</param>
		/// <param name="pszVerticalName">Vertical name (IN)</param>
		/// <param name="strTypeName">Type condition (IN)</param>
		/// <returns>Return true if it is allow modify one process, otherwise return false</returns>
		public bool AllowNewProcessForVertical(
			Int32 piVerticalId,
			String pszVerticalName,
			String strTypeName)
		{		
			XmlDocument oXDoc = new XmlDocument();
			FileStream fs;
			StreamReader streamReader;
			String sPath, strXml, strNode;
			DataTable oDT = new DataTable();
			DataService oDataService = new DataService();
			int iEndSizeDoc, iProcessDefinition;
			int iProcessCount = 0;
			
			iEndSizeDoc = 0;
			iProcessDefinition = 0;

			try
			{
				#region read file
				sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
				fs = File.Open(sPath + @"\SRV4500.bin", FileMode.Open, FileAccess.Read);
				streamReader = new StreamReader(fs);

                strXml = streamReader.ReadLine();
				if(strXml.IndexOf("<?xml") == - 1)
				{
					strNode = strXml;
					strXml += streamReader.ReadToEnd();
				}
				else
				{
					strNode = streamReader.ReadLine();
					strXml = strXml + strNode + streamReader.ReadToEnd();				   
				}
				               
				fs.Close();
				fs.Dispose();
				streamReader.Close();
				streamReader.Dispose();
				#endregion

				#region parse information
				strNode = strNode.Replace("<", "");
				strNode = "</" + strNode; 
	
				iEndSizeDoc = strXml.IndexOf(strNode) + strNode.Length;
				oXDoc.LoadXml(strXml.Substring(0, iEndSizeDoc));
				#endregion
				// The default suite name is matched case-insensitively and takes its limit from
				// the BPE service EnabledCount; any other name takes the value of the Condition
				// whose Id is strTypeName under the Vertical whose Id equals the name.
				if(pszVerticalName.ToLower() != "jalrevik bpm suite")
				{
					#region process definition condition for verticals
					// ToXPathLiteral quotes both values, so names that contain quote characters
					// still form a valid XPath expression.
					String strConditionPath = "//Verticals/Vertical[Id=" + ToXPathLiteral(pszVerticalName) + "]/Conditions/Condition[Id=" + ToXPathLiteral(strTypeName) + "]/Value";
					if (oXDoc.SelectSingleNode(strConditionPath) != null)
					{
						// int.Parse throws on a non-numeric value, and the catch below wraps that
						// error.
						iProcessDefinition = int.Parse(oXDoc.SelectSingleNode(strConditionPath).InnerText.Trim());
					}
					#endregion
				}
				else
				{
					#region process definition condition
					if (oXDoc.SelectSingleNode("//Services/Service[SvcId='BPE']/EnabledCount") != null)
					{
						iProcessDefinition = int.Parse(oXDoc.SelectSingleNode("//Services/Service[SvcId='BPE']/EnabledCount").InnerText.Trim());
					}
					#endregion
				}

				// -1 means no limit. When no matching node was found the limit stays 0, so the
				// count check below returns false for every vertical.
				if(iProcessDefinition == -1)
					return true;
			
				#region count process by vertical
				// Processes are counted by piVerticalId in the database, while the limit was
				// looked up by name in the file, so both arguments must refer to the same
				// vertical. E.g. a limit of 5 returns true with 4 rows and false with 5 rows.
				oDT.Load(oDataService.VTL_US_GetAllProcessByVertical(piVerticalId));
			
				iProcessCount = oDT.Rows.Count;

				if(iProcessCount < iProcessDefinition)
					return true;
				else
					return false;
				#endregion
			}
			catch(Exception ex)
			{
				throw new Exception("Error: problem when try to validate process by vertical.\n\r" +
					"Detail: " + ex.ToString());
			}
		}
		#endregion
		
		#region GetAllVerticalsProfilesBySecondaryUsers

		/// <summary>
		/// Return list of verticals and profiles defined to secondary users
		/// </summary>
		public DataTable GetAllVerticalsProfilesBySecondaryUsers()
		{
			EncodeClass oEncode;
			string strtNormal;
			string strtCompList;
			string strtEncode;
			DataService oDataService = new DataService();
			DataTable dtData = new DataTable();

			oEncode = new EncodeClass();
			
			try
			{
				// Rows with a non-empty ProfId are checked and dropped when they fail; rows with
				// an empty ProfId are kept without a check.
				dtData.Load(oDataService.VTL_PF_GetVerticalsProfilesBySecondaryUser());
				
				for(int i=0; i < dtData.Rows.Count; i++)
				{
					if(dtData.Rows[i]["ProfId"].ToString().Trim() != string.Empty)
					{
						strtNormal = dtData.Rows[i]["VerticalId"].ToString().Trim()
							+ "|"
							+ dtData.Rows[i]["ProfId"].ToString().Trim();

						// The decrypted text is cut at its last "|" and compared case-sensitively
						// with "VerticalId|ProfId"; e.g. "7|ADM|X" becomes "7|ADM" and keeps a row
						// with VerticalId 7 and ProfId ADM. Decrypted text with no "|" makes
						// Substring throw.
						strtCompList = dtData.Rows[i]["Validate"].ToString();
						 
						strtEncode = oEncode.Decrypt(ref strtCompList).Trim();

						if(strtEncode.Trim() != string.Empty)
							strtEncode = strtEncode.Substring(0,strtEncode.LastIndexOf("|")).Trim(); 
						
						if(strtNormal != strtEncode)
						{
							// AcceptChanges removes the deleted row, so the next row moves into
							// index i; decrementing i makes the loop's increment revisit that
							// index.
							dtData.Rows[i].Delete();
							dtData.AcceptChanges();
							i--;
							continue;
						}
					}

					// A row whose VerticalId equals that of the row just before it is removed, so
					// only the first row of each run of equal VerticalId values survives; only
					// duplicates that the reader returns next to each other are removed.
					if(i > 0 && 
						dtData.Rows[i-1] != null &&
						dtData.Rows[i-1].RowState != DataRowState.Deleted)
					{
						if(dtData.Rows[i-1]["VerticalId"].ToString() ==
							dtData.Rows[i]["VerticalId"].ToString())
						{
							dtData.Rows[i].Delete();
							dtData.AcceptChanges();
							i--;
						}
					}
				}
			
				return dtData;
			} 
			catch (System.Exception e)
			{
				// The exception is sent to the log queue under the UserManager source and then
				// rethrown unchanged.
				LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(e,"UserManager"));
				throw;
			}
		}
		#endregion

		#endregion

		#region private methods

		#region ToXPathLiteral

		/// <summary>
		/// Returns the value as a quoted XPath string literal
		/// </summary>
		/// <param name="pValue">Value to quote (IN)</param>
		/// <returns>XPath literal</returns>
		private static String ToXPathLiteral(String pValue)
		{
			// A null value becomes the empty literal ''.
			if (pValue == null)
				pValue = string.Empty;

			// Single quotes are used when possible, and double quotes when the value contains a
			// single quote but no double quote. Otherwise concat is used, e.g. a'b"c becomes
			// concat('a',"'",'b"c'), where each single quote is emitted as its own double-quoted
			// piece.
			if (pValue.IndexOf('\'') == -1)
				return "'" + pValue + "'";

			if (pValue.IndexOf('"') == -1)
				return "\"" + pValue + "\"";

			return "concat('" + pValue.Replace("'", "',\"'\",'") + "')";
		}
		#endregion

		#endregion
		#endregion
	}
}
