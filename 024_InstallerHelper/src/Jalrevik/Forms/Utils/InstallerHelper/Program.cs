/*
 * Reads the installer's command-line switches into public static fields, then starts the main
 * form. Each value switch is found by its prefix, and the first matching argument wins. A missing
 * or empty value adds one line to a shared error buffer instead of stopping the parse, so all gaps
 * are reported together. If the buffer is not empty, one exception carries every message to the
 * catch block, which logs it under the application's base directory and shows a message box;
 * otherwise the thread culture is set and frmMain runs.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Linq;

namespace Jalrevik.Forms.Utils.InstallerHelper
{
    static class Program
    {
        /// <summary>
        /// Set only by an argument that is exactly "/X"; the match is case-sensitive.
        /// </summary>
        public static bool m_GenXml;            // generador de archivo xml con los datos de la config
        public static string m_WebServerName;   // app server donde se ejecutará el WS
        public static string m_FormsWebServerName;   // app server donde se ejecutará el WS
        public static string m_SQLServerName;   // BD
        /// <summary>
        /// True only when an argument is exactly "/T"; when it is false, /U: and /P: become
        /// required.
        /// </summary>
        public static bool m_bTrusted;          // si falso los siguientes datos son nulos
        public static string m_ServerUser;      // BD
        public static string m_ServerPwd;       // BD

        public static string m_JalrevikDataBase;  // BD para asistencia
        public static string m_JalrevikUser;      // BD para asistencia
        public static string m_JalrevikPwd;       // BD para asistencia

        public static string m_OrgId;           // org para asistencia
        public static string m_OrgUoId;         // uo para asistencia
        public static string m_OrgDescription;  // org para asistencia

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            // Collects one line per missing switch, and its length later decides whether the form
            // starts.
            StringBuilder exception = new StringBuilder();

            try
            {
                #region parametros envía instalador
                string param = args.FirstOrDefault(s => s == "/X");
                m_GenXml = param == null ? false : true;

                param = args.FirstOrDefault(s => s.StartsWith("/JalrevikWebServer:"));
                if (param != null)
                {
                    // Split at the first ':' only, so the server and password values keep any
                    // further colon: "/JalrevikWebServer:host:8080" yields "host:8080".
                    string[] parts = param.Split(new[] { ':' }, 2);
                    if (parts.Length > 1)
                    {
                        m_WebServerName = parts[1];
                    }
                }
                // Also catches "/JalrevikWebServer:" with nothing after the colon, because
                // parts[1] is then an empty string.
                if (String.IsNullOrEmpty(m_WebServerName))
                    exception.AppendLine("Falta /JalrevikWebServer:.");

                param = args.FirstOrDefault(s => s.StartsWith("/FormsWebServer:"));
                if (param != null)
                {
                    string[] parts = param.Split(new[] { ':' }, 2);
                    if (parts.Length > 1)
                    {
                        m_FormsWebServerName = parts[1];
                    }
                }
                if (String.IsNullOrEmpty(m_FormsWebServerName))
                    exception.AppendLine("Falta /FormsWebServer:.");


                param = args.FirstOrDefault(s => s.StartsWith("/JalrevikSqlServer:"));
                if (param != null) 
                {
                    string[] parts = param.Split(new[] { ':' }, 2);
                    if (parts.Length > 1)
                    {
                        m_SQLServerName = parts[1];
                    }
                }
                if (String.IsNullOrEmpty(m_SQLServerName))
                    exception.AppendLine("Falta /JalrevikSqlServer:.");

                param = args.FirstOrDefault(s => s.StartsWith("/JalrevikDB:"));
                if (param != null)
                {
                    // This split has no limit, so it cuts at every ':'. For "/JalrevikDB:name:x",
                    // parts[1] is "name" and the text after the second colon is not used.
                    string[] parts = param.Split(new[] { ':' });
                    if (parts.Length > 1)
                    {
                        m_JalrevikDataBase = parts[1];
                    }
                }
                if (String.IsNullOrEmpty(m_JalrevikDataBase))
                    exception.AppendLine("Falta /JalrevikDB:.");

                param = args.FirstOrDefault(s => s == "/T");
                m_bTrusted = param == null ? false : true;

                // The prefix "/U:" cannot match "/JalrevikWebServer:" and similar options, because
                // StartsWith compares from the first character.
                param = args.FirstOrDefault(s => s.StartsWith("/U:"));
                if (param != null)
                {
                    string[] parts = param.Split(new[] { ':' });
                    if (parts.Length > 1)
                    {
                        m_ServerUser = parts[1];
                    }
                }
                // With /T present, a missing user is accepted and m_ServerUser stays null.
                if (m_bTrusted == false && String.IsNullOrEmpty(m_ServerUser))
                    exception.AppendLine("Falta usuario de base de datos (/U:).");

                param = args.FirstOrDefault(s => s.StartsWith("/P:"));
                if (param != null)
                {
                    string[] parts = param.Split(new[] { ':' }, 2);
                    if (parts.Length > 1)
                    {
                        m_ServerPwd = parts[1];
                    }
                }
                if (m_bTrusted == false && String.IsNullOrEmpty(m_ServerPwd))
                    exception.AppendLine("Falta password de base de datos (/P:).");

                string CultureCode = "en-US";
                // Any argument that begins with "/spanish" selects es-ES; without one the culture
                // stays en-US.
                param = args.FirstOrDefault(s => s.StartsWith("/spanish"));
                if (param != null)
                    CultureCode = "es-ES";
                #endregion

                // Thrown before any window is created or any culture changes, so the form never
                // starts while a required value is missing.
                if (exception.Length > 0) throw new Exception(exception.ToString());

                // Must run before the first window is created in the process; otherwise Windows
                // Forms throws InvalidOperationException, which the catch below would handle.
                Application.SetCompatibleTextRenderingDefault(false);
                // Both cultures are set on this thread before Run. CurrentCulture controls how
                // numbers and dates are formatted, and CurrentUICulture controls which localized
                // resources the form loads.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureCode);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureCode);
                Application.Run(new frmMain());
                
            }
            catch (Exception doh)
            {
                // Every exception lands here, including ones thrown by frmMain during
                // Application.Run. The same log entry and message box therefore appear for both
                // failed startup validation and later runtime errors.
                Log.LogException(AppDomain.CurrentDomain.BaseDirectory, doh);
                MessageBox.Show("This program can't be run in GUI mode.", "JALREVIK Technology®", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
