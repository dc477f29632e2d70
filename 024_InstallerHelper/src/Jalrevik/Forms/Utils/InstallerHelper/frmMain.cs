/*
 * Runs as an installer step in one of two modes, chosen by Program.m_GenXml when the window loads.
 * In export mode it reads every BprFunctions row, rewrites the Id inside each Base64-encoded
 * function definition to the row's 1-based position, and saves the rows as an XML file beside the
 * executable. In import mode it reads that file back and inserts each function to get a new
 * identity. It then rewrites the matching function Ids in the business-process file, first with a
 * marker prefix and then with the plain id, and saves that file. Next it asks for a login and
 * organization, gets a PngId from a SOAP service, appends synchronization info to the
 * business-process file, registers it remotely and exits. m_CancelExit keeps the window open until
 * the chosen mode has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;
using Deployer.BC.Jalrevik.JalrevikSync;

namespace Jalrevik.Forms.Utils.InstallerHelper
{
    /// <summary>
    /// Main application form.
    /// </summary>
    public partial class frmMain : Form
    {
        #region Constant declarations

        // SQL connection string constants
        private const string C_CNNSTRING = "Password={2};Persist Security Info=True;User ID={1};Initial Catalog={3};Data Source={0}";
        /// <summary>
        /// Takes only server {0} and catalog {1}. The SQL-login form above takes server, user,
        /// password and catalog as arguments 0 to 3, which is the order both string.Format calls
        /// pass them.
        /// </summary>
        private const string C_TRUSTEDCNNSTRING = "Integrated Security=SSPI;Persist Security Info=False;Initial Catalog={1};Data Source={0}";
        /// <summary>
        /// Matches Properties elements under any Function whose Id child equals the given text,
        /// e.g. Id='7'. Callers then climb two parents, from Properties to Function to the element
        /// wrapping that Function.
        /// </summary>
        private const string C_XPATH = "//Function/Properties[Id='{0}']";
        /// <summary>
        /// Starts with a backslash because it is appended straight to the base directory.
        /// GenerateFile writes this file and CreateFunctionsAndSyncBP reads it.
        /// </summary>
        private const string C_FILENAME = "\\tplBprFunctions.xml";
        /// <summary>
        /// This business-process file is loaded, edited and saved by CreateFunctionsAndSyncBP, then
        /// loaded again from disk by SyncBPs.
        /// </summary>
        private const string C_PBP0 = "\\Desarrollo de aplicaciones para procesos.pbp";
        /// <summary>
        /// Placeholder inside each function's Definition/Url, replaced by the lowercased forms web
        /// server name on import.
        /// </summary>
        private const string C_FORMS_WEB_SERVER_ORIGINAL = "[FormsWebServerName]";
        /// <summary>
        /// Prefixed to each new id by UpdateFncId, so that a function already renamed cannot match
        /// a later old id. For example, if old 3 becomes 12 and another function's old id is 12,
        /// the renamed one would otherwise be renamed again. DeleteFncIdMark strips the prefix at
        /// the end.
        /// </summary>
        private const string C_MARK = "#REMOVE_AFTER_UPDATE#";

        #endregion

        // Variables
        private Dictionary<string, string> dFncIds = new Dictionary<string, string>();
        /// <summary>
        /// Reads frmMain's localized strings (szFinish, szErrorDB, szSync, szUpdating, szError1).
        /// </summary>
        private ComponentResourceManager m_oRes = null;
        /// <summary>
        /// Business-process document that UpdateFncId and DeleteFncIdMark edit in place. Both need
        /// it loaded first, which CreateFunctionsAndSyncBP does before its loop.
        /// </summary>
        private XmlDocument m_oDom0;
        /// <summary>
        /// While true, FormClosing cancels every close attempt; each mode clears it when its work
        /// ends, before Application.Exit.
        /// </summary>
        private bool m_CancelExit = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public frmMain()
            : base()
        {
            InitializeComponent();
            m_oRes = new ComponentResourceManager(typeof(frmMain));
        }

        // Destructor
        ~frmMain()
        {
            m_oRes = null;
            GC.Collect();
        }

        // Form's load event
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Load runs before the form is shown, so it is shown here and given half a second. The
            // work below runs synchronously on the UI thread and only pumps messages through
            // DoEvents.
            Show();
            System.Threading.Thread.Sleep(500);
            // From here on, every close request is cancelled until the running mode clears the
            // flag.
            m_CancelExit = true;

            // Check execution mode parameter
            if (Program.m_GenXml == true) // Generate XML file version
                GenerateFile();
            else // Load data into database version
                CreateFunctionsAndSyncBP();
        }

        /// <summary>
        /// Application.Exit also raises this event and stops if it is cancelled, so each mode
        /// clears the flag before calling it.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = m_CancelExit;
        }

        /// <summary>
        /// Extracts all BPR Functions data and generate a new XML file with the data
        /// </summary>
        private void GenerateFile()
        {
            // Create database connection string
            string strCnn;
            // Trusted mode uses Windows authentication and ignores the user and password.
            if (Program.m_bTrusted)
                strCnn = string.Format(C_TRUSTEDCNNSTRING, Program.m_SQLServerName, Program.m_JalrevikDataBase);
            else
                strCnn = string.Format(C_CNNSTRING, Program.m_SQLServerName, Program.m_ServerUser, Program.m_ServerPwd, Program.m_JalrevikDataBase);

            // Create SQL DataAdapter
            string strQuery = string.Format(@"SELECT * FROM [{0}]..[BprFunctions] WITH (NOLOCK)", (Program.m_JalrevikDataBase ?? string.Empty).Replace("]", "]]"));

            // The query above doubles any ] in the database name so it stays inside its brackets;
            // a]b becomes [a]]b]. An exception leaves through finally, so Application.Exit below
            // runs only after a successful save.
            try
            {
                // Obtain system functions from database
                SqlDataAdapter da = new SqlDataAdapter(strQuery, strCnn);
                DataSet oDs = new DataSet();
                XmlDocument oDomSaved = new XmlDocument();
                da.Fill(oDs);
                // GetXml writes each filled row as a Table element under the dataset root, which
                // is what the //Table queries select.
                oDomSaved.LoadXml(oDs.GetXml());
                prg.Minimum = 0;
                // Minus one because the bar is set to the zero-based index; with 5 rows the
                // maximum is 4 and the last value is 4.
                prg.Maximum = (oDomSaved.SelectNodes(@"//Table").Count - 1);

                // Iterate each system function to replace the real function Id
                for (int i = 0; i < oDomSaved.SelectNodes(@"//Table").Count; i++)
                {
                    Application.DoEvents();
                    XmlDocument oFnc = new XmlDocument();
                    // In the DataSet XML, FncDefinition is Base64 text; decoded as UTF-16 it gives
                    // the function's XML document.
                    oFnc.LoadXml(Encoding.Unicode.GetString(Convert.FromBase64String(oDomSaved.SelectNodes(@"//Table")[i].SelectSingleNode(@"FncDefinition").InnerText)));
                    oFnc.SelectSingleNode(@"//Properties/Id").RemoveAll();
                    // The Id becomes the row's 1-based position as CDATA, e.g. the third row gets
                    // 3. The next line re-encodes the XML the same way. The row's FncId column is
                    // left as is and is later read as the old id.
                    oFnc.SelectSingleNode(@"//Properties/Id").AppendChild(oFnc.CreateCDataSection((i + 1).ToString()));
                    oDomSaved.SelectNodes(@"//Table")[i].SelectSingleNode(@"FncDefinition").InnerText = Convert.ToBase64String(Encoding.Unicode.GetBytes(oFnc.OuterXml));
                    oFnc = null;
                    prg.Value = i;
                    Application.DoEvents();
                }
                oDomSaved.Save(AppDomain.CurrentDomain.BaseDirectory + C_FILENAME);
                oDs = null;
                oDomSaved = null;
            }
            finally
            {
                // Cleared here so a failed export still lets the window be closed.
                m_CancelExit = false;
                GC.Collect();
            }
            Application.Exit();
        }

        /// <summary>
        /// Create system functions and sync BP.
        /// </summary>
        private void CreateFunctionsAndSyncBP()
        {
            // Create database connection string
            string strCnn;
            if (Program.m_bTrusted)
                strCnn = string.Format(C_TRUSTEDCNNSTRING, Program.m_SQLServerName, Program.m_JalrevikDataBase);
            else
                strCnn = string.Format(C_CNNSTRING, Program.m_SQLServerName, Program.m_ServerUser, Program.m_ServerPwd, Program.m_JalrevikDataBase);

            // Create insert query
            string strInsertQuery = @"INSERT INTO [BprFunctions]
                        ([FncConType], [FncCategory], [FncVersion], [FncDescription], [FncDefinition])
                      VALUES
                        (@FncConType, @FncCategory, @FncVersion, @FncDescription, '')
                      SELECT @@IDENTITY AS 'LastIdentity'";
            // dFncIds maps each marked id to its plain new id. UpdateFncId fills it and
            // DeleteFncIdMark uses it, so it starts empty on each run.
            dFncIds.Clear();
            try
            {
                // Read internal system functions file
                DataSet oDs = new DataSet();
                // The file has no schema, so every column comes back as a string, including the
                // Base64 definition.
                oDs.ReadXml(AppDomain.CurrentDomain.BaseDirectory + C_FILENAME);

                // Load BP file
                m_oDom0 = new XmlDocument();
                m_oDom0.Load(AppDomain.CurrentDomain.BaseDirectory + C_PBP0);

                // Create command
                SqlCommand oCommand = new SqlCommand();
                // One connection stays open for all inserts and is closed after the loop; the
                // adapters below open their own connections.
                oCommand.Connection = new SqlConnection(strCnn);
                oCommand.CommandType = CommandType.Text;
                oCommand.Connection.Open();

                // Set progress bar
                prg.Minimum = 0;
                // Maximum equals the row count here because Value starts at 0 and is incremented
                // once per row.
                prg.Maximum = oDs.Tables[0].Rows.Count;
                prg.Value = 0;

                // Iterate through each row
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    // Stays "0" if the batch returns no row.
                    string lastIdentity = "0";
                    Application.DoEvents();

                    // Create new empty function
                    oCommand.CommandText = strInsertQuery;
                    oCommand.Parameters.Clear();
                    oCommand.Parameters.AddWithValue("@FncConType", dr["FncConType"]);
                    oCommand.Parameters.AddWithValue("@FncCategory", dr["FncCategory"]);
                    oCommand.Parameters.AddWithValue("@FncVersion", dr["FncVersion"]);
                    oCommand.Parameters.AddWithValue("@FncDescription", dr["FncDescription"]);
                    // The batch inserts the row and then selects @@IDENTITY; the reader must be
                    // closed before the command runs again on the same connection.
                    IDataReader reader = oCommand.ExecuteReader();
                    while (reader.Read())
                        lastIdentity = reader[0].ToString();
                    reader.Close();

                    // Obtain original definition
                    XmlDocument oFnc = new XmlDocument();
                    // Decoded the same way GenerateFile encoded it: Base64 to UTF-16 XML.
                    oFnc.LoadXml(Encoding.Unicode.GetString(Convert.FromBase64String(dr["FncDefinition"].ToString())));
                    // Update FncIds
                    UpdateFncId(dr["FncId"].ToString(), lastIdentity);
                    oFnc.SelectSingleNode(@"//Properties/Id").RemoveAll();
                    oFnc.SelectSingleNode(@"//Properties/Id").AppendChild(oFnc.CreateCDataSection(lastIdentity));
                    string szURL = oFnc.SelectSingleNode(@"//Definition/Url").InnerText;
                    // Replaces the placeholder, e.g. [FormsWebServerName] with the server name in
                    // lower case, anywhere in the URL.
                    szURL = szURL.Replace(C_FORMS_WEB_SERVER_ORIGINAL, Program.m_FormsWebServerName.ToLower());
                    oFnc.SelectSingleNode(@"//Definition/Url").InnerText = szURL;

                    // Create required SqlDataAdapter for inserting the new value
                    SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM [BprFunctions] WHERE [FncId]=@FncId", strCnn);
                    da.SelectCommand.Parameters.AddWithValue("@FncId", lastIdentity);
                    DataSet oNewDs = new DataSet();
                    da.Fill(oNewDs);

                    // Update with new values
                    oNewDs.Tables[0].Rows[0]["FncDefinition"] = Encoding.Unicode.GetBytes(oFnc.OuterXml);
                    // The builder generates the UPDATE command that da.Update uses, based on the
                    // adapter's select.
                    SqlCommandBuilder cb = new SqlCommandBuilder(da);
                    da.Update(oNewDs);

                    oFnc = null;
                    oNewDs = null;
                    // Errors from incrementing the bar are ignored.
                    try
                    {
                        prg.Value++;
                    }
                    catch { }
                    Application.DoEvents();
                }

                // Update local functions for removing the unnecesary mark for BP
                DeleteFncIdMark();

                // Finalize
                oCommand.Connection.Close();
                // All rows were processed before DeleteFncIdMark above ran, so every marker is
                // removed in one pass.
                prg.Value = 0;
                lblTask.Text = m_oRes.GetString("szFinish");
                // The business-process file is saved only if every step above succeeded.
                m_oDom0.Save(AppDomain.CurrentDomain.BaseDirectory + C_PBP0);
            }
            catch (Exception ex)
            {
                // Any error is logged and shown. The business-process file is then left unsaved,
                // but the sync below still runs.
                Log.LogException(AppDomain.CurrentDomain.BaseDirectory, ex);
                MessageBox.Show(m_oRes.GetString("szErrorDB"), "JALREVIK Technology®", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                GC.Collect();
            }

            // Runs whether the load succeeded or not.
            lblTask.Text = m_oRes.GetString("szSync");
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);

            // Sync BP file
            SyncBPs(strCnn);

            // Cleared only after SyncBPs returns, since SyncBPs may open login and organization
            // dialogs.
            m_CancelExit = false;
            Application.Exit();
        }

        /// <summary>
        /// This method cleans data loaded in BPR Functions. It is limited to de XPath document.
        /// </summary>
        private void DeleteFncIdMark()
        {
            // Replaces every marked Id left by UpdateFncId with its plain value, e.g.
            // #REMOVE_AFTER_UPDATE#12 becomes 12.
            XmlNode oCurrentFnc = null;
            XmlNode oNewFnc = null;

            foreach (KeyValuePair<string, string> oKeyPair in dFncIds)
			{
                // Checks that a match exists before iterating all matches.
                if (m_oDom0.SelectSingleNode(string.Format(C_XPATH, oKeyPair.Key)) != null)
                {
                    foreach (XmlNode oOriginalProp in m_oDom0.SelectNodes(string.Format(C_XPATH, oKeyPair.Key)))
                    {
                        // Properties to Function to the wrapping element; the wrapper's Function
                        // child is cloned and replaced below.
                        oCurrentFnc = oOriginalProp.ParentNode.ParentNode;
                        if (oCurrentFnc != null)
                        {
                            // Obtain original function with the removable id
                            oNewFnc = oCurrentFnc.SelectSingleNode("Function").Clone();
                            oNewFnc.SelectSingleNode(@"//Id").InnerText = oKeyPair.Value;
                            lblTask.Text = m_oRes.GetString("szUpdating") + ": " + oNewFnc.SelectSingleNode("//Description").InnerText;

                            // RemoveAll drops the wrapper's children and attributes, leaving the
                            // edited clone as its only child.
                            oCurrentFnc.RemoveAll();
                            oCurrentFnc.AppendChild(oNewFnc);
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                }
			}
        }

        /// <summary>
        /// This method changes real system function Id's. It is limited tot eh XPath document.
        /// </summary>
        /// <param name="pszOldFncId">Original function Id.</param>
        /// <param name="pszNewFncId">New function Id created by Forms.</param>
        private void UpdateFncId(string pszOldFncId, string pszNewFncId)
        {
            XmlNode oCurrentFnc = null;
            XmlNode oNewFnc = null;

            try
            {
                // Search old funcId
                if (m_oDom0.SelectSingleNode(string.Format(C_XPATH, pszOldFncId)) != null)
                {
                    // Every Function carrying the old id is renamed, not only the first.
                    foreach (XmlNode oOriginalProp in  m_oDom0.SelectNodes(string.Format(C_XPATH, pszOldFncId)))
                    {
                        // Process old function definition
                        oCurrentFnc = oOriginalProp.ParentNode.ParentNode;
                        if (oCurrentFnc != null)
                        {
                            // Obtain original function with the removable id
                            oNewFnc = oCurrentFnc.SelectSingleNode("Function").Clone();

                            // Update id
                            XmlNode oNode = oNewFnc.SelectSingleNode(@"//Id");
                            // For example, old id 5 and new id 12 give #REMOVE_AFTER_UPDATE#12.
                            // That text becomes the dictionary key and 12 its value.
                            oNode.InnerText = C_MARK + pszNewFncId;
                            lblTask.Text = "Sync.: " + oNewFnc.SelectSingleNode("//Description").InnerText;

                            oCurrentFnc.RemoveAll();
                            oCurrentFnc.AppendChild(oNewFnc);

                            // add to dictionary
                            if (!dFncIds.ContainsKey(oNode.InnerText))
                                dFncIds.Add(oNode.InnerText, pszNewFncId);

                            System.Threading.Thread.Sleep(100);
                        }
                    }
                }
            }
            finally
            {
                oCurrentFnc = null;
                oNewFnc = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Sync BP file with designated WS server.
        /// </summary>
        /// <param name="pszCnnString">BPs connection string.</param>
        private void SyncBPs(string pszCnnString)
        {
            XmlDocument oBP = null; // Business process to sync
            XmlDocument oResults = new XmlDocument();
            int iPngId = 0;
            bool bFailed = false; // Process failed?

            try
            {
                // Lowered so the login and organization dialogs can appear above this window;
                // raised again after them.
                TopMost = false;
                prg.Style = ProgressBarStyle.Marquee;

                // Establish BP information
                Form poFrm = new frmLogin();
                // If login is cancelled, the organization lookup is skipped and Program's
                // organization values stay as they were.
                if (poFrm.ShowDialog() != DialogResult.Cancel)
                {
                    DataTable oDt = null;
                    try
                    {
                        try
                        {
                            SqlDataAdapter oDa = new SqlDataAdapter("EXEC BPD_SZ_OrganizationGetAll", pszCnnString);
                            oDt = new DataTable();
                            oDa.Fill(oDt);

                            // A single organization is taken directly; with zero or several, the
                            // user picks one in frmOrganizations.
                            if (oDt.Rows.Count == 1)
                            {
                                Program.m_OrgId = oDt.Rows[0]["OrgId"].ToString();
                                Program.m_OrgUoId = oDt.Rows[0]["OrgUoId"].ToString();
                                Program.m_OrgDescription = oDt.Rows[0]["OrgDescription"].ToString();
                            }
                            else
                            {
                                Form poFrmOrganization = new frmOrganizations(pszCnnString);
                                ((frmOrganizations)poFrmOrganization).Organizations = oDt;
                                poFrmOrganization.ShowDialog();
                            }
                        }
                        catch { }
                    }
                    finally
                    {
                        oDt = null;
                        GC.Collect();
                    }
                }

                TopMost = true;

                // Obtain new PngId
                iPngId = 0;
                // The service URL is built from the lowercased web server name. The same URL is
                // sent to BusinessProcessAdd and written as ServerId by UpdateSyncInfo.
                Jalrevik2001BP oBs = new Jalrevik2001BP("http://" + Program.m_WebServerName.ToLower() + "/pectrasoapport");
                IAsyncResult oResult = oBs.BeginBusinessProcessGetNewPngId(Program.m_JalrevikUser, Program.m_JalrevikPwd, null, null);
                // Waiting on the handle makes the asynchronous call blocking; End then returns the
                // result XML.
                oResult.AsyncWaitHandle.WaitOne();
                string szResult = oBs.EndBusinessProcessGetNewPngId(oResult);
                oResults.LoadXml(szResult);
                // Without an Errors element the PngId stays 0. An empty Errors element means
                // success and ReturnValue holds the new id. A non-empty one throws.
                if (oResults.SelectNodes("//Errors").Count > 0)
                {
                    if (!oResults.SelectNodes("//Errors")[0].HasChildNodes)
                    {
                        XmlNode oNode = oResults.SelectSingleNode("//ReturnValue");
                        if (oNode != null)
                            iPngId = Convert.ToInt32(oNode.InnerText);
                    }
                    else
                    {
                        throw new Exception("Error obteniendo el nuevo PngId: " + oResults.SelectNodes("//Errors")[0].InnerText);
                    }
                }

                // Load system BP file and Add necessary ids
                oBP = new XmlDocument();
                // Reloads from disk the version saved by CreateFunctionsAndSyncBP, or the
                // unchanged file if that load did not succeed.
                oBP.Load(AppDomain.CurrentDomain.BaseDirectory + C_PBP0);
                UpdateSyncInfo(ref oBP, iPngId);
                Application.DoEvents();

                // Add BP remotely
                szResult = oBs.BusinessProcessAdd(Program.m_JalrevikUser, Program.m_JalrevikPwd, iPngId, 1, oBP.SelectSingleNode("//BusinessProcess/Properties/Description/Languages/Language[Default='1']/Description").InnerText, oBP.OuterXml, "http://" + Program.m_WebServerName.ToLower() + "/pectrasoapport", 1);
                oResults.LoadXml(szResult);
                if (oResults.SelectNodes("//Errors").Count > 0)
                {
                    if (oResults.SelectNodes("//Errors")[0].HasChildNodes)
                    {
                        throw new Exception("Error agregando el proceso: " + oResults.SelectNodes("//Errors")[0].InnerText);
                    }
                }

                // Saved locally only after the remote add reports no errors.
                oBP.Save(AppDomain.CurrentDomain.BaseDirectory + C_PBP0);
                oBP = null;
            }
            catch (Exception ex)
            {
                // Any error in this method is logged here and shown as a warning after cleanup.
                bFailed = true;
                Log.LogException(AppDomain.CurrentDomain.BaseDirectory, ex);
            }
            finally
            {
                oBP = null;
                GC.Collect();
            }

            // Notify error if necesary
            if (bFailed)
            {
                MessageBox.Show(m_oRes.GetString("szError1"), "JALREVIK Technology®", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// This method update BP's synchronization information.
        /// </summary>
        /// <param name="poDom">Business process information.</param>
        /// <param name="piPngId">New PngId. May be 0 if new process or new number if process already exists.</param>
        private void UpdateSyncInfo(ref XmlDocument poDom, int piPngId)
        {
            XmlNode oNewServer = null;
            XmlNode oNewOrganization = null;
            XmlNode oNewProfile = null;
            XmlNode oUserNode = null;
            XmlNode oDateNode = null;

            // No new node is attached to poDom until the final AppendChild, so an error before it
            // leaves the document unchanged.
            try
            {
                // Add new server info
                oNewServer = poDom.CreateElement("Server");
                oNewServer.AppendChild(poDom.CreateElement("ServerId")).AppendChild(poDom.CreateCDataSection("http://" + Program.m_WebServerName.ToLower() + "/pectrasoapport"));
                oNewServer.AppendChild(poDom.CreateElement("PngId")).InnerText = piPngId.ToString();
                //** Update current user info
                oUserNode = poDom.CreateElement("User");
                oUserNode.AppendChild(poDom.CreateElement("UsrId")).AppendChild(poDom.CreateCDataSection(Program.m_JalrevikUser));
                // The user name is copied into every user field except Gender.
                oUserNode.AppendChild(poDom.CreateElement("FirstName")).AppendChild(poDom.CreateCDataSection(Program.m_JalrevikUser));
                oUserNode.AppendChild(poDom.CreateElement("LastName")).AppendChild(poDom.CreateCDataSection(Program.m_JalrevikUser));
                oUserNode.AppendChild(poDom.CreateElement("Gender")).AppendChild(poDom.CreateCDataSection("M"));
                oUserNode.AppendChild(poDom.CreateElement("EMail")).AppendChild(poDom.CreateCDataSection(Program.m_JalrevikUser));
                oNewServer.AppendChild(oUserNode);
                oNewServer.AppendChild(poDom.CreateElement("VersionId")).InnerText = "1";
                oDateNode = poDom.CreateElement("LastUpdate");
                // Times are written as OLE Automation dates: days since 30 Dec 1899 as a double,
                // where 1.5 is noon on 31 Dec 1899.
                oDateNode.AppendChild(poDom.CreateElement("DateValue")).AppendChild(poDom.CreateCDataSection(DateTime.Now.ToUniversalTime().ToOADate().ToString()));
                oDateNode.AppendChild(poDom.CreateElement("TimeValue")).AppendChild(poDom.CreateCDataSection(DateTime.Now.ToUniversalTime().ToLocalTime().ToOADate().ToString()));
                oNewServer.AppendChild(oDateNode);

                // Add new organization
                oNewOrganization = poDom.CreateElement("Organization");
                // Insert organzation info
                oNewOrganization.AppendChild(poDom.CreateElement("OrgId")).AppendChild(poDom.CreateCDataSection(Program.m_OrgId));
                oNewOrganization.AppendChild(poDom.CreateElement("UOId")).AppendChild(poDom.CreateCDataSection(Program.m_OrgUoId));
                oNewOrganization.AppendChild(poDom.CreateElement("OrgDescription")).AppendChild(poDom.CreateCDataSection(Program.m_OrgDescription));
                // Insert profiles
                oNewOrganization.AppendChild(poDom.CreateElement("Profiles"));
                // One Profile per profile in the business process. Each copies only PrfId and gets
                // empty documentation, menu item and entity containers.
                foreach (XmlNode oOriginalProfile in poDom.SelectNodes("//JalrevikBPEngine/BusinessProcess/Profiles/Profile"))
                {
                    oNewProfile = poDom.CreateElement("Profile");

                    // Profile Id
                    oNewProfile.AppendChild(poDom.CreateElement("PrfId")).AppendChild(poDom.CreateCDataSection(oOriginalProfile.SelectSingleNode("PrfId").InnerText));
                    // Documentation
                    oNewProfile.AppendChild(poDom.CreateElement("Documentation")).AppendChild(poDom.CreateElement("Languages"));
                    // Extended documentation
                    oNewProfile.AppendChild(poDom.CreateElement("ExtendedDocumentation")).AppendChild(poDom.CreateElement("ExtDoc"));
                    oNewProfile.SelectSingleNode("ExtendedDocumentation/ExtDoc").AppendChild(poDom.CreateElement("Name")).AppendChild(poDom.CreateCDataSection("Extended"));
                    oNewProfile.SelectSingleNode("ExtendedDocumentation/ExtDoc").AppendChild(poDom.CreateElement("Documentation")).AppendChild(poDom.CreateElement("Languages"));

                    // Menu items and entities
                    oNewProfile.AppendChild(poDom.CreateElement("MenuItems"));
                    oNewProfile.AppendChild(poDom.CreateElement("Entities"));

                    // Assign profile info
                    oNewOrganization.SelectSingleNode("Profiles").AppendChild(oNewProfile);

                    Application.DoEvents();
                }

                // The single organization is wrapped in Organizations, and the whole Server
                // element is then appended to the Synchronize/Servers list.
                oNewServer.AppendChild(poDom.CreateElement("Organizations")).AppendChild(oNewOrganization);

                // Add node to business process
                poDom.SelectSingleNode("//JalrevikBPEngine/BusinessProcess/Properties/Synchronize/Servers").AppendChild(oNewServer);
            }
            catch { }
            finally
            {
                oDateNode = null;
                oUserNode = null;
                oNewProfile = null;
                oNewOrganization = null;
                oNewServer = null;
                GC.Collect();
            }
        }
    }
}
