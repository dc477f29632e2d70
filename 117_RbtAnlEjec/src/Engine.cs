/*
 * Builds an Excel workbook holding a pivot table from a stored analysis definition. AnlEjecute
 * gets the definition XML through DataService, reads a connection string and query from it, runs
 * the query and passes the result to ArmarCubo. ArmarCubo cleans string and date cells in place
 * and writes the rows to a hidden "Datos" sheet. It then builds a pivot on "Hoja1" whose filters,
 * columns, rows and values come from the definition's Field nodes by Type, and saves the file
 * under a folder named for the id. The folder root comes from a config XML whose path
 * AnlCubeGetCubePath and GetServiceConfig read from the registry.
 */
using System;
using System.Data;
using System.EnterpriseServices;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Elrevio.LorneZa.Helpers.Data;
using ClosedXML.Excel;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace RbtAnlEjec
{
    /// <summary>
    /// AutoDispatch exposes the class to COM clients through late-bound IDispatch, and the
    /// component does not take part in COM+ transactions.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Transaction(TransactionOption.Disabled)]
    public class Engine : ServicedComponent, IEngine
    {
        [ComVisible(true)]
        public bool AnlEjecute(int piAnlId, string pDummy)
        {
            // An empty connection string makes the other overload load the definition through
            // DataService's default, service-based lookup.
            string cnnStr = "";
            bool resultAux = false;
            return AnlEjecute(piAnlId, cnnStr, resultAux);
        }

        /// <summary>
        /// Returns true only after the workbook has been saved; every failure surfaces as an
        /// exception rather than a false result.
        /// </summary>
        public bool AnlEjecute(int piAnlId, string pszCnnStr, bool pbShowCube)
        {
            bool result = false;
            XmlDocument oXmlCubeDef = new XmlDocument();
            DataService dSet = new DataService();

            try
            {
                if (pszCnnStr == "")
                {
                    oXmlCubeDef.LoadXml(dSet.ANL_EN_AnlDefinitionGetOne(piAnlId));
                }
                else
                {
                    oXmlCubeDef.LoadXml(dSet.ANL_EN_AnlDefinitionGetOne(piAnlId, pszCnnStr));
                }
            }
            catch (Exception)
            {
                throw;
            }

            

            try
            {
                // Dado que el Anlid solo tiene la definición del analisis,
                // tenemos que obtener los datos y pasarlos como dataset
                string cnnString = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/CnnString").FirstChild.InnerText;
                string sSQLTxt = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Query").FirstChild.InnerText;

                // Only the first table of this result is used by ArmarCubo.
                DataSet ds = DataHelper.QRYExecuteDataSet(cnnString, sSQLTxt);
                
                ArmarCubo(piAnlId, ds, oXmlCubeDef);
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Matches runs of code points 0x00 to 0x1F, which includes tab, CR and LF; it is compiled
        /// once and shared by all calls.
        /// </summary>
        private static Regex regexReplaceHex = new Regex(@"[\x00-\x1F]+", RegexOptions.Compiled);

        /// <summary>
        /// Rewrites the first table of oDatos in place before it is copied into the workbook, so
        /// the caller's DataSet is changed too.
        /// </summary>
        private static void ArmarCubo(int piAnlId, DataSet oDatos, XmlDocument oXmlCubeDef)
        {
            DataTable dtDatos = oDatos.Tables[0];

            foreach (DataRow r in dtDatos.Rows)
            {
                foreach (DataColumn c in dtDatos.Columns)
                {
                    // Quitamos los caracteres de control de ASCII que no son validos en el XLSX
                    if (c.DataType == typeof(string) && r[c] != null && r[c] != System.DBNull.Value)
                    {
                        var convertedStr = ReplaceHexadecimalSymbols(r[c].ToString()).Replace("\r\n", "");
                        // El tamaño maximo de celda en Excel es de 255, asi que lo cortamos.
                        if (convertedStr.Length > 255) convertedStr = convertedStr.Substring(0,255);

                        r.SetField(c, convertedStr);
                    }

                    // miramos por fechas, ya que Excel trabaja con un tipo Double para las mismas
                    if (c.DataType == typeof(DateTime) && r[c] != null && r[c] != System.DBNull.Value)
                    {
                        // The integer part of an OLE Automation date counts days and the fraction
                        // is the time of day. Rounding to 4 places snaps times to steps of 0.0001
                        // day, which is 8.64 seconds. For example 12:00:05 is 0.5000579, which
                        // rounds to 0.5001 and comes back as 12:00:08.640.
                        var objDate = ((DateTime)r[c]).ToOADate();
                        var fecha = Math.Round(objDate, 4);
                        r.SetField(c, DateTime.FromOADate(fecha));
                    }

                }

            }


            // The using block disposes the workbook once it has been saved.
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet wsd = wb.Worksheets.Add("Datos");

                // Column names become the header row at A1, and this table's range is the pivot's
                // source.
                IXLTable t = wsd.Cell(1, 1).InsertTable(oDatos.Tables[0], true);
                wb.CalculationOnSave = true;
                IXLWorksheet wsp = wb.Worksheets.Add("Hoja1");
                // These notices sit in row 1 of the sheet where the pivot is also anchored at A1.
                wsp.Cell(1, 1).SetValue<string>("El archivo se encuentra en Vista Protegida.");
                wsp.Cell(1, 2).SetValue<string>("Presione el botón Habilitar Edicion para poder utilizarlo");
                wsp.Columns().AdjustToContents();
                IXLPivotTable pt = wsp.PivotTables.Add("pvTotals", wsp.Cell(1, 1), t.AsRange());


                pt.ShowGrandTotalsColumns = true;
                pt.ShowGrandTotalsRows = true;
                pt.ShowPropertiesInTooltips = false;
                pt.RepeatRowLabels = true;
                pt.ClassicPivotTableLayout = true;
                pt.ShowRowStripes = true;
                pt.AutofitColumns = true;

                // One counter serves all four loops and each loop resets it to 0.
                Int16 i;
                // Field Type codes map as follows: 4 to report filters, 1 to column labels, 2 to
                // row labels and 3 to values. Each block counts the fields of its type and then
                // looks them up by Order 0 to count-1, so Orders within a type must run from 0
                // without gaps. With Orders 0 and 2, the lookup for 1 finds no node and InnerText
                // throws NullReferenceException.
                if (oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '4']").Count > 0)
                {
                    // The XPath count is evaluated again on every iteration.
                    for (i = 0; i <= oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '4']").Count - 1; i++)
                    {
                        string fieldName = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Fields/Field[Order = '" + i.ToString() + "'][Type ='4']/Name").InnerText;
                        pt.ReportFilters.Add(fieldName);
                    }
                }
                if (oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '1']").Count > 0)
                {
                    IXLPivotField ptBy;
                    for (i = 0; i <= oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '1']").Count - 1; i++)
                    {
                        string fieldName = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Fields/Field[Order = '" + i.ToString() + "'][Type ='1']/Name").InnerText;
                        // Each column field uses tabular, non-compact, non-outline form, hides
                        // blank items and sorts ascending.
                        ptBy = pt.ColumnLabels.Add(fieldName);
                        ptBy.InsertBlankLines = false;
                        ptBy.Compact = false;
                        ptBy.ShowBlankItems = false;
                        ptBy.SubtotalsAtTop = true;
                        ptBy.Outline = false;
                        ptBy.SortType = XLPivotSortType.Ascending;
                    }
                }
                if (oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '2']").Count > 0)
                {
                    IXLPivotField ptBy;
                    for (i = 0; i <= oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '2']").Count - 1; i++)
                    {
                        string fieldName = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Fields/Field[Order = '" + i.ToString() + "'][Type ='2']/Name").InnerText;
                        // Row fields get the same layout and ascending sort as the column fields.
                        ptBy = pt.RowLabels.Add(fieldName);
                        ptBy.InsertBlankLines = false;
                        ptBy.Compact = false;
                        ptBy.ShowBlankItems = false;
                        ptBy.SubtotalsAtTop = true;
                        ptBy.Outline = false;
                        ptBy.SortType = XLPivotSortType.Ascending;
                    }
                }

                if (oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '3']").Count > 0)
                {
                    IXLPivotValue ptVal;
                    for (i = 0; i <= oXmlCubeDef.SelectNodes("FreeDefinition/Analyze/Fields/Field[Type = '3']").Count - 1; i++)
                    {
                        string fieldName = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Fields/Field[Order = '" + i.ToString() + "'][Type ='3']/Name").InnerText;

                        ptVal = pt.Values.Add(fieldName);
                        // A missing AgregationType element throws here before the null check,
                        // while an empty one reaches the default case and counts.
                        string fieldFunc = oXmlCubeDef.SelectSingleNode("FreeDefinition/Analyze/Fields/Field[Order = '" + i.ToString() + "'][Type ='3']/AgregationType").InnerText;
                        if (fieldFunc != null)
                        {
                            switch (fieldFunc)
                            {
                             case "0" :  
                                // suma
                                ptVal.SetSummaryFormula(XLPivotSummary.Sum);
                                break;
                             case "1" : 
                                // contar
                                ptVal.SetSummaryFormula(XLPivotSummary.Count);
                                break;
                             case "2":
                                // promedio
                                ptVal.SetSummaryFormula(XLPivotSummary.Average);
                                break;
                             case "3" :
                                // Máximo
                                ptVal.SetSummaryFormula(XLPivotSummary.Maximum);
                                break;
                             case "4" :
                                // Mínimo
                                ptVal.SetSummaryFormula(XLPivotSummary.Minimum);
                                break;
                             // Any code other than 0 to 4 falls back to Count.
                             default :
                                ptVal.SetSummaryFormula(XLPivotSummary.Count);
                                break; 
                          }
                        }
                        else
                        {
                          ptVal.SetSummaryFormula(XLPivotSummary.Count);
                        }

                    }
                }



                // Subtotals are switched off for the whole pivot after the per-field settings.
                pt.Subtotals = XLPivotSubtotals.DoNotShow;


                // Hiding the data sheet and activating the pivot sheet makes the file open on
                // Hoja1.
                wsd.Hide();
                wsp.SetTabActive();

                // Guardar como XLSX en la carpeta correcta
                String cBasePath = AnlCubeGetCubePath() + "\\" + piAnlId.ToString();
                String cFullPath = cBasePath + "\\JalrevikExcelCube.xlsx";
                if (!Directory.Exists(cBasePath))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(cBasePath);
                }
                wb.SaveAs(cFullPath);

            }
        }

        /// <summary>
        /// Checks the HKLM 32-bit view first, then the HKCU 64-bit view. The first key that exists
        /// decides the result, so a key lacking ConfigFile makes GetValue return null and ToString
        /// throw instead of falling through to the next hive.
        /// </summary>
        private static string GetServiceConfig()
        {
            // Paso 0: Obtener el archivo de configuración en Acceso directo
            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                using (RegistryKey key = localKey.OpenSubKey("Software\\Jalrevik Technology\\Suite\\Services\\Configuration\\", false))
                {
                    if(key != null)
                    {
                        // Paso 1: Leer la ruta física de ANL
                        return key.GetValue("ConfigFile").ToString();
                    }
                }
            }

            using (RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
            {
                using (RegistryKey key = localKey.OpenSubKey("Software\\Jalrevik Technology\\Suite\\Services\\Configuration\\", false))
                {
                    if (key != null)
                    {
                        // Paso 2: Leer la ruta física de ANL
                        return key.GetValue("ConfigFile").ToString();
                    }
                }
            }

            // Reached only when the key exists in neither hive.
            throw new Exception("No se pudo obtener la clave 'ConfigFile' desde la registry");
        }

        /// <summary>
        /// Returns the CubesPath text of the service whose SvcId is ANL, or "" when no such service
        /// exists. If that service has no Properties/CubesPath element, the lookup throws
        /// NullReferenceException.
        /// </summary>
        public static string AnlCubeGetCubePath()
        {
            // Paso 0: Cargar el archivo xml del archivo de configuración local
            XmlDocument doc = new XmlDocument();

            // Paso 1: Leer la ruta física de ANL
            string configFile = GetServiceConfig();
            // Load throws if the file is missing or not well-formed XML.
            doc.Load(configFile);

            if(doc is null)
            {
                throw new Exception("No se pudo cargar el xml del archivo con ruta física en: '" + configFile + "'");
            }

            // Paso 2: Leer la ruta del cubo en XML
            XmlNode node = doc.SelectSingleNode("JalrevikSvcConfig/Services/Service[SvcId='ANL']");

            if (node != null)
            {
                // FirstChild is the element's text node, so Value is the path string itself.
                return node.SelectSingleNode("Properties/CubesPath").FirstChild.Value;
            }

            return "";
        }

        /// <summary>
        /// Null and empty input come back unchanged. Any other input loses every control-character
        /// run.
        /// </summary>
        private static String ReplaceHexadecimalSymbols(String txt)
        {
            if (!String.IsNullOrEmpty(txt))
                return regexReplaceHex.Replace(txt, String.Empty);

            return txt;
        }
    }
}
