/*
 * Static settings and access helpers. Each of the four properties reads the UsrSettingsPath value
 * under the UserManager registry key, loads that XML file on every call, and reads one node under
 * the Tab whose Caption is ADSIImpUsers. Failures are logged and yield false or an empty string.
 * IsUserFirstLogin keeps per-user login counters in App_Data\LoggedUsers.xml, and UserCanUseTool
 * asks the profile-rights engine.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Utils.LogManager;
using Jalrevik.ProfRights;
using System;
using Exception = System.Exception;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using System.Xml;

namespace JALREVIK.BPMSuite.Login
{
	public static class LoginHelper
	{
		/// <summary>
		/// Highly requested property to know if UserManager is configured to use AD.
		/// </summary>
		public static bool UseActiveDirectory
		{
			get
			{
				try
				{
					string pszXMLUsrSettingsPath;
					Microsoft.Win32.RegistryKey oRgKey;

					oRgKey = Microsoft.Win32.Registry.LocalMachine;
					// OpenSubKey returns null when the key is missing, and the next call then
					// throws into the catch, which returns false.
					oRgKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\UserManager", false);
					pszXMLUsrSettingsPath = oRgKey.GetValue("UsrSettingsPath").ToString();

					XmlDocument oXmlDoc = new XmlDocument();
					oXmlDoc.Load(pszXMLUsrSettingsPath);

					// A missing Enabled node makes InnerText throw, so the result is false.
					string sActiveDirectoryEnabled = oXmlDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ActiveDirectory/Enabled").InnerText;

					oRgKey.Close();

					// For example, "1" gives true and "0" gives false; non-numeric text throws and
					// yields false.
					return (int.Parse(sActiveDirectoryEnabled) > 0);
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

					return false;
				}
				finally
				{
					GC.Collect();
				}
			}
		}

		/// <summary>
		/// Highly requested property to know if UserManager is configured to use external login via a web service.
		/// </summary>
		public static bool UseExternalLogin
		{
			get
			{
				try
				{
					string pszXMLUsrSettingsPath;
					string sExternalLoginEnabled = null;
					bool externalLoginEnabled = false;

					Microsoft.Win32.RegistryKey oRgKey = Microsoft.Win32.Registry.LocalMachine;
					oRgKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\UserManager", false);
					pszXMLUsrSettingsPath = oRgKey.GetValue("UsrSettingsPath").ToString();

					XmlDocument oXmlDoc = new XmlDocument();
					oXmlDoc.Load(pszXMLUsrSettingsPath);

					// A missing node or non-numeric text here yields false without logging, while
					// registry or file errors are still logged.
					XmlNode node = oXmlDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ExternalLogin/Enabled");
					if (node != null)
					{
						sExternalLoginEnabled = node.InnerText;
					}
					oRgKey.Close();

					if (!string.IsNullOrEmpty(sExternalLoginEnabled))
					{
						int externalLoginEnabledInt;

						if (int.TryParse(sExternalLoginEnabled, out externalLoginEnabledInt))
						{
							externalLoginEnabled = (externalLoginEnabledInt > 0);
						}
					}

					return externalLoginEnabled;
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

					return false;
				}
			}
		}

		/// <summary>
		/// UserManager default domain
		/// </summary>
		public static string DefaultDomain
		{
			get
			{
				try
				{
					string pszXMLUsrSettingsPath;
					Microsoft.Win32.RegistryKey oRgKey;
					oRgKey = Microsoft.Win32.Registry.LocalMachine;
					oRgKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\UserManager", false);
					pszXMLUsrSettingsPath = oRgKey.GetValue("UsrSettingsPath").ToString();

					XmlDocument oXmlDoc = new XmlDocument();
					oXmlDoc.Load(pszXMLUsrSettingsPath);
					// A missing Domain node throws and yields an empty string.
					string sDomain = oXmlDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ActiveDirectory/Domain").InnerText;
					oRgKey.Close();

					return sDomain;
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

					return string.Empty;
				}
				finally
				{
					GC.Collect();
				}
			}
		}

		/// <summary>
		/// Default LDAP Server
		/// </summary>
		public static string DefaultLDAPServer
		{
			get
			{
				string strXMLUsrSettingsPath = string.Empty;

				try
				{
					Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
					rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\UserManager", false);

					strXMLUsrSettingsPath = rk.GetValue("UsrSettingsPath").ToString();
					rk.Close();

					// Obtener el servidor LDAP en donde autentificar
					XmlDocument oXmlDoc = new XmlDocument();
					oXmlDoc.Load(strXMLUsrSettingsPath);
					// An empty or missing server makes ValidateOnActiveDirectory skip its
					// preferred-server attempt.
					return oXmlDoc.SelectSingleNode("//Tools/PropertyTabs/Tab[Caption='ADSIImpUsers']/ActiveDirectory/LDAPServer").InnerText;
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

					return string.Empty;
				}
			}
		}

		/// <summary>
		/// To know if it`s user`s first login
		/// </summary>
		/// <param name="pszUsername">User Name</param>
		/// <param name="pszToolId">Tool Id</param>
		/// <returns></returns>
		public static bool IsUserFirstLogin(string pszUsername, string pszToolId)
		{
			// Looks up the lowercased user id, increments Logged, records LastToolId and saves. It
			// returns true when the stored count was 0 before the increment, or when the user was
			// absent and has just been added with Logged set to 1. For example, 0 becomes 1 and
			// returns true, while 3 becomes 4 and returns false. A missing file or parse error is
			// logged and returns false.
			XmlDocument oDoc;
			XmlNode oUser;

			try
			{
				// Se obtiene el path donde se va a guardar el archivo de usuarios logiados
				// Esto se hace con el objetivo de actualizar los usuarios logiados para comprobar
				// que el usuario no sea la primera vez que se logie
				string szXmlpath = AppDomain.CurrentDomain.BaseDirectory + "App_Data\\LoggedUsers.xml";

				oDoc = new XmlDocument();
				oDoc.Load(szXmlpath);
				// Ids are lowercased both when written and when searched, so lookup ignores case.
				oUser = oDoc.SelectSingleNode("//User[Id=" + XPathLiteral(pszUsername.ToLower()) + "]");

				if (oUser != null)
				{
					int iLoggedTimes = int.Parse(oUser.SelectSingleNode("Logged").InnerText);
					bool bLoggedInFirstTime = iLoggedTimes == 0;
					iLoggedTimes++;

					// RemoveAll clears the old content before the new CDATA value is appended.
					oUser.SelectSingleNode("Logged").RemoveAll();
					oUser.SelectSingleNode("LastToolId").RemoveAll();
					oUser.SelectSingleNode("Logged").AppendChild(oDoc.CreateCDataSection(iLoggedTimes.ToString()));
					oUser.SelectSingleNode("LastToolId").AppendChild(oDoc.CreateCDataSection(pszToolId));

					oDoc.Save(szXmlpath);

					return bLoggedInFirstTime;
				}
				else
				{
					oUser = oDoc.CreateElement("User");

					XmlNode oXmlNode = oUser.AppendChild(oDoc.CreateElement("Id"));
					oXmlNode.AppendChild(oDoc.CreateCDataSection(pszUsername.ToLower()));

					oXmlNode = oUser.AppendChild(oDoc.CreateElement("LastToolId"));
					oXmlNode.AppendChild(oDoc.CreateCDataSection(pszToolId));

					oXmlNode = oUser.AppendChild(oDoc.CreateElement("Logged"));
					oXmlNode.AppendChild(oDoc.CreateCDataSection("1"));

					// The new user is added under the root element, which must be named Users.
					oDoc.SelectSingleNode("/Users").AppendChild(oUser);

					oDoc.Save(szXmlpath);

					return true;
				}
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

				return false;
			}
			finally
			{
				oUser = null;
				oDoc = null;
				GC.Collect();
			}
		}

		/// <summary>
		/// Quotes a value for XPath: single quotes if it has none, otherwise double quotes,
		/// otherwise concat; for example, a'b"c becomes concat('a',"'",'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (!value.Contains("'"))
			{ return "'" + value + "'"; }
			if (!value.Contains("\""))
			{ return "\"" + value + "\""; }
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Checks if the user can use the Tool.
		/// </summary>
		/// <param name="pszProfId">User profile</param>
		/// <param name="pszToolId">Tool Id</param>
		/// <returns>Boolean</returns>
		public static bool UserCanUseTool(string pszProfId, string pszToolId)
		{
			try
			{
				Jalrevik.ProfRights.Engine oEngine = new Jalrevik.ProfRights.Engine();

				// DGLITE is checked against the DG rights.
				if (pszToolId == "DGLITE")
				{ pszToolId = "DG"; }

				// Access is granted only when the engine's answer converts to 1; 0 or any other
				// value, or an exception, gives false.
				return (Convert.ToInt32(
						oEngine.USR_RGT_RgtGetAccessByPrf(
							pszProfId, pszToolId, "Login"
							)
						) == 1);
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));

				return false;
			}
			finally
			{
				GC.Collect();
			}
		}
	}
}
