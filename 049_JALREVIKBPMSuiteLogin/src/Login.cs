/*
 * Authenticates a user in two parts, then builds the user's profile data and, on success, an
 * encrypted query string and a tool URL. The first part is an optional directory or external
 * plug-in check, and the second is a COM-based account check. AuthenticateUser picks the optional
 * check from the LoginHelper settings and calls ValidateOnJalrevik. It then calls ValidateUser,
 * which creates the session token, reads the account status and calls BuildUserInfo. Next it
 * reconciles the two booleans, unlocking or locking the account where needed, and calls LoginUser.
 * State flows through fields: m_iValidateResult starts at -1, meaning no verdict, and ValidateUser
 * only reads the account status while it is still negative. LoginUser reads the m_tUsrInfo that
 * BuildUserInfo produced.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Login.Structs;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Utils.Reflection;
using JALREVIK.BPMSuite.Utils.Sessions;
using System;
using Exception = System.Exception;
using LogManager = JALREVIK.BPMSuite.Utils.LogManager;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Xml;

namespace JALREVIK.BPMSuite.Login
{
	public class Login
	{
		/// <summary>
		/// Session token from SessionManager; it stays empty if no token could be created, and is
		/// copied into UserInfo and appended to the query string.
		/// </summary>
		private string m_szGuid;
		private string m_szUsername;
		/// <summary>
		/// Starts as the password given; when directory or external login is enabled, BuildUserInfo
		/// replaces it with the GetUserPassword result, which LoginUser then passes to LogIn and
		/// puts in the query string.
		/// </summary>
		private string m_szPassword;
		private string m_szDomain;
		private string m_szQueryString;
		private string m_szToolUrl;
		private string m_szRemoteHost = string.Empty;
		/// <summary>
		/// Raw status code: -1 means no verdict yet and 0 to 10 match LoginState; 12 (domain
		/// context not obtained) and 13 (rejected) have no LoginState member.
		/// </summary>
		private int m_iValidateResult;
		private UserInfo m_tUsrInfo;
		private NameValueCollection m_oServerVariables;

		/// <summary>
		/// One shared COM wrapper slot; each step assigns a fresh ComApplication and sets it back
		/// to null, and the finally blocks null it again.
		/// </summary>
		private ComApplication m_oCom;

		#region "Properties"

		/// <summary>
		/// Converts the raw code with Enum.ToObject, so -1, 12 and 13 come back as unnamed numeric
		/// enum values; ValidateResultEx gives the raw int.
		/// </summary>
		public LoginState ValidateResult
		{
			get { return (LoginState)Enum.ToObject(typeof(LoginState), this.m_iValidateResult); }
		}

		public int ValidateResultEx
		{
			get { return this.m_iValidateResult; }
		}

		public UserInfo UserInfo
		{
			get { return this.m_tUsrInfo; }
		}

		public string QueryString
		{
			get { return this.m_szQueryString; }
		}

		public string ToolUrl
		{
			get { return this.m_szToolUrl; }
		}
		#endregion "Properties"

		public Login(string pszUsername, string pszPassword, string pszDomain, NameValueCollection poVariables)
		{
			this.m_szUsername = pszUsername;
			this.m_szPassword = pszPassword;
			this.m_szDomain = pszDomain;
			this.m_iValidateResult = -1;
			this.m_szGuid = string.Empty;
			this.m_oServerVariables = poVariables;
			// Revisar el Host Remoto...
			string remoteHost = Socket.OSSupportsIPv6 ? IPAddress.IPv6Loopback.ToString() : IPAddress.Loopback.ToString();
			m_szRemoteHost = remoteHost;
		}

		/// <summary>
		/// A null or empty host keeps the loopback default set by the chained constructor.
		/// </summary>
		public Login(string pszUsername, string pszPassword, string pszDomain, NameValueCollection poVariables, string pszRemoteHost) : this(pszUsername, pszPassword, pszDomain, poVariables)
		{
			if (!string.IsNullOrEmpty(pszRemoteHost))
			{
				m_szRemoteHost = pszRemoteHost;
			}
		}

		#region "Methods"

		#region "Private"

		/// <summary>
		/// Loads the plug-in assembly and collects every concrete type implementing
		/// LoginContract.ILogin. It creates the first match with its parameterless constructor and
		/// returns that object's Validar result, or false when no type matches. This method has no
		/// try block, so a missing file or a load error reaches AuthenticateUser's catch.
		/// </summary>
		private bool ValidateOnExternalLogin()
		{
			bool bRet = false;

			// CodeBase is a file URI; taking UriBuilder.Path and unescaping it yields a local path
			// with sequences such as %20 turned back into spaces.
			UriBuilder path = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
			Assembly dllAssembly = Assembly.Load(AssemblyName.GetAssemblyName(Path.GetDirectoryName(Uri.UnescapeDataString(path.Path)) + "\\ExternalLogin\\LoginGALTALIX.dll"));

			if (dllAssembly != null)
			{
				Type ILoginType = typeof(LoginContract.ILogin);
				ICollection<Type> ILoginTypes = new List<Type>();
				foreach (Type type in dllAssembly.GetTypes())
				{
					if (!type.IsInterface && !type.IsAbstract)
					{
						// Types are matched by the interface's full name through GetInterface.
						if (type.GetInterface(ILoginType.FullName) != null)
						{
							ILoginTypes.Add(type);
						}
					}
				}
				if (ILoginTypes.Count > 0)
				{
					// When several types qualify, only the first one in GetTypes order is used.
					bRet = ((LoginContract.ILogin)Activator.CreateInstance(ILoginTypes.FirstOrDefault())).Validar(m_szUsername, m_szPassword);
				}
			}

			return bRet;
		}

		/// <summary>
		/// Resolves the domain, reads its distinguishedName, and tries the configured LDAP server
		/// first, then every other domain controller, stopping at the first that accepts. The
		/// outcome codes are 12 when the domain cannot be resolved, UnknownUser when no server
		/// accepts, InvalidPassword when reading the DN throws, and -1 on success so that
		/// ValidateUser goes on.
		/// </summary>
		private bool ValidateOnActiveDirectory()
		{
			Domain oDomain;
			string szDNC;
			string szSource = string.Empty;

			// Get Current Domain Data
			try
			{
				szSource = "Obtención de contexto de Directorio";

				oDomain = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, m_szDomain));
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + szSource));
				m_iValidateResult = 12;
				oDomain = null;
				return false;
			}

			// DN Domain Context
			try
			{
				szSource = "Obtención de DN del dominio";

				szDNC = oDomain.GetDirectoryEntry().Properties["distinguishedName"][0].ToString();
				// Assume failure until a server accepts the credentials.
				m_iValidateResult = (int)LoginState.UnknownUser;

				string szLDAPServer = string.Empty;

				try
				{
					szSource = "Búsqueda de usuario en controlador principal";

					// If no preferred server is configured, this attempt is skipped, and the loop
					// below compares against an empty name, so every controller is tried.
					szLDAPServer = LoginHelper.DefaultLDAPServer;
					if (!string.IsNullOrEmpty(szLDAPServer))
					{
						if (this.UserIsInActiveDirectory(szLDAPServer, this.m_szDomain, szDNC, this.m_szUsername, this.m_szPassword))
						{
							m_iValidateResult = -1;
							return true;
						}
					}
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + szSource));
				}

				// Names are compared trimmed and lowercased so the preferred server is not tried
				// twice; an exception on one controller is logged and the next is tried.
				foreach (DomainController oDomainController in oDomain.DomainControllers)
				{
					try
					{
						if (oDomainController.Name.ToLower().Trim() != szLDAPServer.ToLower().Trim())
						{
							if (this.UserIsInActiveDirectory(oDomainController.Name, this.m_szDomain, szDNC, this.m_szUsername, this.m_szPassword))
							{
								m_iValidateResult = -1;
								return true;
							}
						}
					}
					catch (Exception ex)
					{
						LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + szSource));
					}
				}

				// No server accepted, so m_iValidateResult is left at UnknownUser.
				return false;
			}
			catch (Exception ex)
			{
				// Reached when reading the distinguishedName or listing the controllers throws.
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + szSource));
				m_iValidateResult = (int)LoginState.InvalidPassword;
				return false;
			}
			finally
			{
				oDomain = null;
				GC.Collect();
			}
		}

		private bool UserIsInActiveDirectory(string pszLDAPServer, string pszDomain, string pszDnc, string pszUser, string pszPassword)
		{
			DirectoryEntry directoryEntry;
			string logInfo = string.Empty;

			try
			{
				logInfo = "Creando entrada de Directorio";

				string strConnString = string.Format("LDAP://{0}/{1}", pszLDAPServer, pszDnc);

				if (string.IsNullOrEmpty(pszPassword))
				{
					directoryEntry = null;
					return false;
				}

				directoryEntry = new DirectoryEntry(strConnString, pszDomain + "\\" + pszUser, pszPassword);

				logInfo = "Creando buscador de Directorio";

				DirectorySearcher directorySearcher = new DirectorySearcher(directoryEntry);
				directorySearcher.Filter = "SAMAccountName=" + EscapeLdapFilterValue(pszUser);

				logInfo = "Buscando usuario en el Directorio";

				// Zero matches and several matches both count as failure.
				if (directorySearcher.FindAll().Count == 1)
				{
					return true;
				}
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + logInfo
					+ " - Usuario: " + pszUser
					+ " - Controlador: " + pszLDAPServer));
			}
			finally
			{
				directoryEntry = null;
			}

			return false;
		}

		/// <summary>
		/// Replaces the LDAP filter specials backslash, asterisk, parentheses and NUL with a
		/// backslash plus two hex digits, so "a*b" becomes "a\2ab"; null or empty input is returned
		/// as is.
		/// </summary>
		private static string EscapeLdapFilterValue(string pszValue)
		{
			if (string.IsNullOrEmpty(pszValue))
			{
				return pszValue;
			}

			StringBuilder sbEscaped = new StringBuilder();
			foreach (char cChar in pszValue)
			{
				switch (cChar)
				{
					case '\\': sbEscaped.Append("\\5c"); break;
					case '*': sbEscaped.Append("\\2a"); break;
					case '(': sbEscaped.Append("\\28"); break;
					case ')': sbEscaped.Append("\\29"); break;
					case '\0': sbEscaped.Append("\\00"); break;
					default: sbEscaped.Append(cChar); break;
				}
			}
			return sbEscaped.ToString();
		}

		private bool ValidateOnJalrevik()
		{
			// The last LogIn argument tells the engine whether a directory or external login is
			// configured; the two optional slots are passed as Missing.Value, and a non-bool
			// result makes the cast throw into the caller's catch.
			m_oCom = new ComApplication("UsrInterface.Engine");

			bool bValidateDefaultLogin = LoginHelper.UseActiveDirectory || LoginHelper.UseExternalLogin;

			return (bool)this.m_oCom.InvokeObject("LogIn", m_szUsername, m_szPassword, Missing.Value, Missing.Value, bValidateDefaultLogin);
		}

		// Processed Validation Result States
		// 0 inicio de sesión OK
		// 1 Cuenta bloqueada
		// 2 Password vencida
		// 3 Se superó la cantidad de dias máxima desde la ultima vez que ingreso y su usuario fue bloqueado.
		// 4 Usuario y password incorrectos
		// 5 Servidor temporalmente fuera de servicio
		// 6 El usuario no existe
		// 7 Error del servidor
		// 8 Se puede usar hasta 7 dias mas de haber vencido su password
		// 9 Perfil invalido (el usuario no tiene un perfil viable para ingresar a ninguna herramienta)
		// 10 El usuario no puede usar la herramienta indicada
		// 12 Servidor de dominio no disponible
		// 13 Usuario no válido en JALREVIK

		private void ValidateUser()
		{
			// Creates a session token for the user, then, only if no earlier step set a code,
			// reads the account status and builds UserInfo.
			SessionManager oSessionManager;

			if (!string.IsNullOrEmpty(m_szRemoteHost))
			{
				oSessionManager = new SessionManager(m_szRemoteHost);
			}
			else
			{
				oSessionManager = new SessionManager();
			}

			// The token is stored only when creation succeeds; otherwise m_szGuid stays empty.
			if (oSessionManager.CreateNewToken(this.m_szUsername))
			{
				this.m_szGuid = oSessionManager.Token;
			}


			oSessionManager = null;

			// A failed directory check leaves a code such as 6, which skips both the account
			// status and BuildUserInfo, so m_tUsrInfo keeps its default.
			if(this.m_iValidateResult < 0)
			{
				// Si la validación anterior fue exitosa, se continua validando la situación del usuario...
				this.m_oCom = new ComApplication("UsrInterface.Account");
				// The status comes back as text, for example "2" for PasswordExpired; non-numeric
				// text makes int.Parse throw to the caller.
				this.m_iValidateResult = int.Parse(this.m_oCom.InvokeString("AccountValidateUser", this.m_szUsername, this.m_szPassword));
				// With directory or external login enabled, a stored-password mismatch is turned
				// into LoggedOk, so the local password does not decide.
				if(this.m_iValidateResult == (int)LoginState.InvalidPassword)
				{
					if(LoginHelper.UseActiveDirectory || LoginHelper.UseExternalLogin)
					{
						this.m_iValidateResult = (int)LoginState.LoggedOk;
					}
				}
				this.m_oCom = null;

				// This must follow the status read, because BuildUserInfo skips profile fields for
				// InvalidPassword or UnknownUser and may set UnasignedProfile.
				this.BuildUserInfo();
			}
		}

		/// <summary>
		/// Calls LogIn again, resolves the language, and downgrades the status to UnasignedProfile
		/// when the profile is blank or to AccessDenied when the profile lacks the tool right. For
		/// LoggedOk or PasswordExpired it then builds the query string and reads the tool URL. Any
		/// exception is logged and rethrown.
		/// </summary>
		private void LoginUser(string pszToolId)
		{
			string szLng;
			string logInfo = string.Empty;

			try
			{
				logInfo = "Verificación First Login";

				this.m_oCom = new ComApplication("UsrInterface.Engine");

				/*its fake but neccesary for first login*/
				logInfo = "LogIn UsrInterface";
				// The converted result is discarded; unlike ValidateOnJalrevik, both optional
				// flags are true here.
				Convert.ToBoolean(this.m_oCom.InvokeObject("LogIn", m_szUsername, m_szPassword, Missing.Value, true, true));
				this.m_oCom = null;


				logInfo = "Obtención idioma por defecto del usuario";

				this.m_oCom = new ComApplication("UsrLanguages.Engine");

				try
				{
					// A failed user lookup falls back to empty so the profile default is tried
					// next.
					szLng = this.m_oCom.InvokeString("LngDefaultGetByUsr", this.m_szUsername);
				}
				catch (Exception ex)
				{
					LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + logInfo));
					szLng = string.Empty;
				}
				finally
				{
					this.m_oCom = null;
				}

				logInfo = "Obtención idioma por defecto del perfil";
				if (szLng.Trim().Length == 0)
				{
					this.m_oCom = new ComApplication("ProfLanguages.Engine");

					try
					{
						szLng = this.m_oCom.InvokeString("LngDefaultGetByProf", this.m_tUsrInfo.PrfId);
					}
					catch (Exception ex)
					{
						LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));
						// Only an exception falls back to "English"; an empty result without one
						// stays empty.
						szLng = "English";
					}
					finally
					{
						this.m_oCom = null;
					}
				}

				// m_tUsrInfo is a struct field, so this assignment changes the stored value
				// itself, unlike a change through the UserInfo property, which would change a
				// copy.
				this.m_tUsrInfo.LanguageId = szLng;

				if (this.UserInfo.PrfId.Trim().Length == 0 && this.m_iValidateResult == (int)LoginState.LoggedOk)
				{
					this.m_iValidateResult = (int)LoginState.UnasignedProfile;
				}

				// Tool rights are checked only for LoggedOk and PasswordExpired; other codes are
				// kept as they are.
				if (!LoginHelper.UserCanUseTool(this.m_tUsrInfo.PrfId, pszToolId) && (this.m_iValidateResult == (int)LoginState.LoggedOk || this.m_iValidateResult == (int)LoginState.PasswordExpired))
				{
					this.m_iValidateResult = (int)LoginState.AccessDenied;
				}


				logInfo = "Armado de URL herramienta";
				// For any other status, QueryString and ToolUrl stay null.
				if (this.m_iValidateResult == (int)LoginState.LoggedOk || this.m_iValidateResult == (int)LoginState.PasswordExpired)
				{
					// Without server variables nothing is built, even after a successful login.
					if (this.m_oServerVariables != null && this.m_oServerVariables.Count > 0)
					{
						QueryStringHelper oQs = new QueryStringHelper(this.m_oServerVariables, this.m_szGuid);
						oQs.AddParam("UId", this.m_szUsername);
						oQs.AddParam("UPwd", this.m_szPassword);
						oQs.AddParam("OId", this.m_tUsrInfo.OrgId);
						oQs.AddParam("UoId", this.m_tUsrInfo.UoId);
						oQs.AddParam("PId", this.m_tUsrInfo.PrfId);
						oQs.AddParam("ODesc", this.m_tUsrInfo.OrgDescription);
						oQs.AddParam("PDesc", this.m_tUsrInfo.PrfDescription);
						oQs.AddParam("OUoDesc", this.m_tUsrInfo.OrgUoDescription);
						oQs.AddParam("Lng", this.m_tUsrInfo.LanguageId);
						oQs.AddParam("ToolId", pszToolId);

						this.m_szQueryString = oQs.GetEncryptedQueryString();
						// GUID and ToolId are appended in clear after the encrypted part, giving,
						// for example, the encrypted text followed by "&GUID=" with the token and
						// "&ToolId=DG".
						this.m_szQueryString += "&GUID=" + this.m_szGuid;
						this.m_szQueryString += "&ToolId=" + pszToolId;

						oQs = null;

						XmlDocument xmlDocument = new XmlDocument();

						xmlDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "App_Data\\JalrevikTools.xml");

						// Selects the Tool element whose Id child equals the tool id; if none
						// exists, SelectSingleNode returns null, InnerText throws, and the catch
						// logs and rethrows.
						this.m_szToolUrl = xmlDocument.SelectSingleNode("//Tool[Id='" + pszToolId + "']/Url").InnerText;

						xmlDocument = null;
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + logInfo));
				// Rethrowing lets AuthenticateUser's catch turn the failure into a false result.
				throw;
			}
			finally
			{
				this.m_oCom = null;
				GC.Collect();
			}
		}

		/// <summary>
		/// Reads the user's property XML through DGInterface.Engine and fills a new UserInfo with
		/// the token, the name and the LoginDefault values. It sets UnasignedProfile when UoId,
		/// OrgId or PrfId is blank. Any exception leaves an entirely empty UserInfo, without token
		/// or name.
		/// </summary>
		private void BuildUserInfo()
		{
			XmlDocument xmlDocument;

			try
			{
				if (this.m_iValidateResult < 0)
				{
					this.m_tUsrInfo = new UserInfo();
				}

				xmlDocument = new XmlDocument();

				this.m_oCom = new ComApplication("DGInterface.Engine");

				xmlDocument.LoadXml(this.m_oCom.InvokeString("UsrGetPropertiesXml", this.m_szUsername));

				this.m_oCom = null;

				// Generation of UserInfo struct
				UserInfo oUsrInfo = new UserInfo();

				oUsrInfo.Guid = this.m_szGuid;
				oUsrInfo.UserName = this.m_szUsername;

				// GetUserPassword returns an empty string on failure, and that value then replaces
				// the password.
				if (LoginHelper.UseActiveDirectory || LoginHelper.UseExternalLogin)
				{
					// Ocultamiento del Password para el AD
					this.m_szPassword = this.GetUserPassword(oUsrInfo.UserName);
				}

				// Otherwise UserInfo carries only Guid and UserName.
				if (xmlDocument.HasChildNodes && this.m_iValidateResult != (int)LoginState.InvalidPassword && this.m_iValidateResult != (int)LoginState.UnknownUser)
				{
					// A missing LoginDefault child makes SelectSingleNode return null, so
					// InnerText throws and the catch below replaces UserInfo with an empty one.
					oUsrInfo.UoId = xmlDocument.SelectSingleNode("//LoginDefault/UoId").InnerText;
					if (oUsrInfo.UoId.Trim().Length == 0)
					{
						this.m_iValidateResult = (int)LoginState.UnasignedProfile;
					}

					oUsrInfo.OrgId = xmlDocument.SelectSingleNode("//LoginDefault/OrgId").InnerText;
					if (oUsrInfo.OrgId.Trim().Length == 0)
					{
						this.m_iValidateResult = (int)LoginState.UnasignedProfile;
					}

					oUsrInfo.PrfId = xmlDocument.SelectSingleNode("//LoginDefault/ProfId").InnerText;
					if (oUsrInfo.PrfId.Trim().Length == 0)
					{
						this.m_iValidateResult = (int)LoginState.UnasignedProfile;
					}

					oUsrInfo.OrgDescription = xmlDocument.SelectSingleNode("//LoginDefault/OrgDescription").InnerText;
					oUsrInfo.PrfDescription = xmlDocument.SelectSingleNode("//LoginDefault/ProfDescription").InnerText;

					// OrgUoDescription is the only optional node; the others are required.
					if (xmlDocument.SelectSingleNode("//LoginDefault/OrgUoDescription") != null)
					{
						oUsrInfo.OrgUoDescription = xmlDocument.SelectSingleNode("//LoginDefault/OrgUoDescription").InnerText;
					}

					this.m_oCom = new ComApplication("UsrLanguages.Engine");

					try
					{
						// LoginUser later resolves LanguageId again and overwrites this value.
						oUsrInfo.LanguageId = this.m_oCom.InvokeString("LngDefaultGetByUsr", this.m_szUsername);
					}
					catch (Exception ex)
					{
						LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));
						oUsrInfo.LanguageId = "English";
					}
					finally
					{
						this.m_oCom = null;
					}
				}

				this.m_tUsrInfo = oUsrInfo;
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));
				this.m_tUsrInfo = new UserInfo();
			}
			finally
			{
				xmlDocument = null;
				this.m_oCom = null;
				GC.Collect();
			}
		}

		/// <summary>
		/// Loads the stored user record through UsrInterface.Engine and passes the first record's
		/// UsrPwd through the ShieldData COM call; it returns an empty string when no record is
		/// found or anything throws.
		/// </summary>
		private string GetUserPassword(string pszUserID)
		{
			JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users colUsers;
			Jalrevik.UsrInterface.Engine oEngine;
			string szRet = string.Empty;

			oEngine = new Jalrevik.UsrInterface.Engine();

			m_oCom = new ComApplication("JalrevikShieldData.Engine");

			try
			{
				colUsers = oEngine.UsrGetOneUser(pszUserID.Trim());

				if (colUsers.Count > 0)
				{
					szRet = m_oCom.InvokeString("ShieldData", colUsers[0].UsrPwd);
				}
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));
			}
			finally
			{
				oEngine = null;
				colUsers = null;
				m_oCom = null;
			}

			return szRet;
		}

		#endregion // "Private"

		#region "Public"

		/// <summary>
		/// Main entry. The directory check takes precedence over external login, and with neither
		/// configured the optional check counts as passed. The account check and ValidateUser run
		/// whatever the optional check returned. The method returns true only after LoginUser
		/// finishes, and false on any exception.
		/// </summary>
		public bool AuthenticateUser(string pszToolId)
		{
			bool bValidateResult = false;
			bool bValidateResultCompl = false;
			string logInfo = string.Empty;

			try
			{
				if (LoginHelper.UseActiveDirectory)
				{
					logInfo = "Validación contra AD";
					bValidateResultCompl = this.ValidateOnActiveDirectory();
				}
				else if (LoginHelper.UseExternalLogin)
				{
					logInfo = "Validación con un web service externo";
					bValidateResultCompl = this.ValidateOnExternalLogin();
				}
				else
				{
					bValidateResultCompl = true;
				}

				logInfo = "Validación contra Jalrevik";
				// Runs even when the optional check failed, so ValidateUser still records the
				// account status.
				bValidateResult = this.ValidateOnJalrevik();

				logInfo = "Validación Usuario";
				this.ValidateUser();

				if (bValidateResult && bValidateResultCompl)
				{
					// Si usa SP entra acá y fue correcto el paso
					logInfo = "Jalrevik OK y AD OK";
					// ValidateResult here is the status ValidateUser just read.
					if (LoginHelper.UseActiveDirectory && this.ValidateResult == LoginState.AccountLocked)
					{
						this.m_oCom = new global::JALREVIK.BPMSuite.Utils.Reflection.ComApplication("UsrInterface.Account");
						this.m_oCom.InvokeVoid("AccountUnLock", this.m_szUsername);
						this.m_oCom = null;

						this.m_iValidateResult = (int)LoginState.LoggedOk;
					}

					if (LoginHelper.UseActiveDirectory || LoginHelper.UseExternalLogin)
					{
						// For example, with directory login on, status 2 (PasswordExpired) or 3
						// becomes 0.
						if (this.ValidateResult == LoginState.AccountExpired || this.ValidateResult == LoginState.PasswordExpired)
						{
							this.m_iValidateResult = (int)LoginState.LoggedOk;
						}
					}

					bValidateResult = true;
				}
				else if (bValidateResult && !bValidateResultCompl)
				{
					// Si usa SP entra acá y no fue correctoel paso
					logInfo = "Jalrevik OK y AD no OK";
					if (LoginHelper.UseActiveDirectory)
					{
						this.m_oCom = new global::JALREVIK.BPMSuite.Utils.Reflection.ComApplication("UsrInterface.Account");
						// The account is locked, and the status keeps whatever earlier steps left,
						// such as 6 from the directory check.
						this.m_oCom.InvokeObject("AccountLock", this.m_szUsername);
						this.m_oCom = null;

						bValidateResult = false;
					}
					else if (LoginHelper.UseExternalLogin)
					{
						// Si usó login externo y fallo...no valido...
						bValidateResult = false;
						this.m_iValidateResult = 13;
					}
					else
					{
						// No uso SP por lo tanto toma las validaciones que se hagan en el JALREVIK...
						bValidateResult = true;
					}
				}
				else if (!bValidateResult)
				{
					logInfo = "Jalrevik no OK";
					// Si ni siquiera validó en Jalrevik...
					this.m_iValidateResult = 13;
				}

				if (bValidateResult)
				{
					// The result can be true while ValidateResult reports UnasignedProfile or
					// AccessDenied, since LoginUser only changes the status.
					this.LoginUser(pszToolId);
				}

				return bValidateResult;
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login - " + logInfo));
				bValidateResult = false;
			}
			finally
			{
				this.m_oCom = null;
				GC.Collect();
			}

			return bValidateResult;
		}

		/// <summary>
		/// Acts only when directory login is enabled; otherwise it returns false without any check.
		/// It skips the directory check and runs the account check and ValidateUser. A locked
		/// account is unlocked without resetting the status, and AccountExpired becomes LoggedOk. A
		/// failed account check returns false without setting 13.
		/// </summary>
		public bool AuthenticateUserJalrevik(string pszToolId)
		{
			bool bValidateResult = false;

			try
			{
				// Es para capturar el codigo de error pero no bloquear al usuario, 
				// para tomar los errores de login del sistema JALREVIK
				if (LoginHelper.UseActiveDirectory)
				{
					// The directory step is treated as passed.
					bool bValidateResultCompl = true;

					bValidateResult = this.ValidateOnJalrevik();

					this.ValidateUser();

					if (bValidateResult && bValidateResultCompl)
					{
						// Si usa SP entra acá y fue correcto el paso
						if (LoginHelper.UseActiveDirectory && this.ValidateResult == LoginState.AccountLocked)
						{
							this.m_oCom = new global::JALREVIK.BPMSuite.Utils.Reflection.ComApplication("UsrInterface.Account");
							this.m_oCom.InvokeVoid("AccountUnLock", this.m_szUsername);
							this.m_oCom = null;
						}

						if (LoginHelper.UseActiveDirectory && this.ValidateResult == LoginState.AccountExpired)
						{
							this.m_iValidateResult = (int)LoginState.LoggedOk;
						}

						bValidateResult = true;
					}
					else if (bValidateResult && !bValidateResultCompl)
					{
						// Si usa SP entra acá y no fue correctoel paso
						if (LoginHelper.UseActiveDirectory)
						{
							this.m_oCom = new global::JALREVIK.BPMSuite.Utils.Reflection.ComApplication("UsrInterface.Account");
							this.m_oCom.InvokeObject("AccountLock", this.m_szUsername);
							this.m_oCom = null;

							bValidateResult = false;
						}
						else
						{
							// No uso SP por lo tanto toma las validaciones que se hagan en el JALREVIK...
							bValidateResult = true;
						}
					}

					if (bValidateResult)
					{
						this.LoginUser(pszToolId);
					}

					return bValidateResult;
				}
			}
			catch (Exception ex)
			{
				LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Login"));
				bValidateResult = false;
			}
			finally
			{
				this.m_oCom = null;
				GC.Collect();
			}

			return bValidateResult;
		}

		#endregion // "Public"

		#endregion "Methods"
	}
}
