/*
 * Appends a framed error entry to log.txt in a given folder, creating the file if it is absent.
 * The entry holds the local time, the exception's message and full trace, and a notice to contact
 * the administrator.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Win32;

namespace Jalrevik.Forms.Utils.InstallerHelper
{
    public static class Log
    {
        public static void LogException(string pszPath, Exception poException)
        {
            try
            {
                // Passing true appends, keeping earlier entries; pszPath names the folder, joined
                // with a backslash.
                using (StreamWriter sw = new StreamWriter(pszPath + @"\log.txt", true))
                {
                    lock (sw)
                    {
                        sw.WriteLine(@"---------------------------------------------------------------");
                        sw.WriteLine(@"---------------------------------------------------------------");
                        sw.WriteLine("Fecha: " + DateTime.Now.ToString());
                        // With a null exception the framed entry is still written, just without
                        // detail lines.
                        if (poException != null)
                        {
                            sw.WriteLine("Detalle de la Excepcion: " + poException.Message);
                            sw.WriteLine("Trace de la Excepcion: " + poException.ToString());
                        }
                        sw.WriteLine("");
                        sw.WriteLine("");
                        sw.WriteLine(@"Por favor contactese con su Administrador");
                        sw.WriteLine(@"---------------------------------------------------------------");
                        sw.WriteLine(@"---------------------------------------------------------------");
                        sw.WriteLine("");
                        sw.WriteLine("");
                    }
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception)
            {
                // Any open or write failure, such as a missing folder, becomes a generic exception
                // naming the folder, without the original error attached.
                throw new Exception("No se puede crear el archivo: '" + pszPath + "'");
            }
        }
    }
}
