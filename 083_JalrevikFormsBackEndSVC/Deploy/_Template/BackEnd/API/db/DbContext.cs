/*
 * Reads one form's definition from a SQLite file and returns it as a tree of dynamic objects. The
 * tree has the Formulario row at the top, its sections under Secciones, each section's rows under
 * Filas and each row's controls under Controles. GetFormDefinition runs all the queries over one
 * open connection. Read turns every result row into an ExpandoObject and nests any column whose
 * name contains a dot.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Dynamic;
using System.IO;
using System.Web.Hosting;

namespace JalrevikForms.WebApplication.BackEnd.API.db
{
    /// <summary>The forms' definitions the deploy writes into db/forms.sqlite3 (tables Formulario, Seccion, Fila, Control).</summary>
    public static class DbContext
    {
        private static string ConnectionString()
        {
            // ApplicationPhysicalPath is null when the code is not hosted by ASP.NET, so the path
            // then falls back to the AppDomain's base directory.
            string szRoot = HostingEnvironment.ApplicationPhysicalPath ?? System.AppDomain.CurrentDomain.BaseDirectory;
            return "Data Source=" + Path.Combine(szRoot, "db", "forms.sqlite3");
        }

        /// <summary>The form's row with its sections, each with its rows (Filas) and their controls; a column named "A.B" becomes member B of member A.</summary>
        public static ExpandoObject GetFormDefinition(int piIdFormulario)
        {
            using (var oConnection = new SQLiteConnection(ConnectionString()))
            {
                oConnection.Open();
                List<ExpandoObject> lstForm = Read(oConnection, "SELECT * FROM Formulario WHERE FormularioId = @Id", piIdFormulario);
                // An unknown id gives null rather than an empty object, so callers must check the
                // result before using it.
                if (lstForm.Count == 0)
                    return null;
                // Only the first matching row is used.
                ExpandoObject oForm = lstForm[0];
                List<ExpandoObject> lstSecciones = Read(oConnection, "SELECT * FROM Seccion WHERE FormularioId = @Id", piIdFormulario);
                foreach (IDictionary<string, object> oSeccion in lstSecciones)
                {
                    // This runs one query per section, filtered by both the form id and the
                    // section id, so each section row must have a SeccionId column for this
                    // lookup.
                    List<ExpandoObject> lstFilas = Read(oConnection, "SELECT * FROM Fila WHERE FormularioId = @Id AND SeccionId = @SeccionId", piIdFormulario, oSeccion["SeccionId"]);
                    foreach (IDictionary<string, object> oFila in lstFilas)
                        oFila["Controles"] = Read(oConnection, "SELECT * FROM Control WHERE FilaId = @Id ORDER BY Sec", oFila["FilaId"]);
                    oSeccion["Filas"] = lstFilas;
                }
                ((IDictionary<string, object>)oForm)["Secciones"] = lstSecciones;
                return oForm;
            }
        }

        private static List<ExpandoObject> Read(SQLiteConnection poConnection, string pszSql, object poId, object poSeccionId = null)
        {
            var lstRows = new List<ExpandoObject>();
            using (var oCommand = new SQLiteCommand(pszSql, poConnection))
            {
                oCommand.Parameters.AddWithValue("@Id", poId);
                if (poSeccionId != null)
                    oCommand.Parameters.AddWithValue("@SeccionId", poSeccionId);
                using (SQLiteDataReader oReader = oCommand.ExecuteReader())
                {
                    while (oReader.Read())
                    {
                        var oRow = new ExpandoObject();
                        for (int i = 0; i < oReader.FieldCount; i++)
                        {
                            IDictionary<string, object> oTarget = oRow;
                            // A column named "Tipo.Nombre" with value 5 becomes oRow.Tipo.Nombre =
                            // 5, while a name without a dot is set on the row directly.
                            string[] aszName = oReader.GetName(i).Split('.');
                            for (int j = 0; j < aszName.Length - 1; j++)
                            {
                                // An existing nested object is reused, so "A.B" and "A.C" both end
                                // up under the same A.
                                if (!oTarget.ContainsKey(aszName[j]))
                                    oTarget[aszName[j]] = new ExpandoObject();
                                oTarget = (IDictionary<string, object>)oTarget[aszName[j]];
                            }
                            // Database nulls become null rather than DBNull.
                            oTarget[aszName[aszName.Length - 1]] = oReader.IsDBNull(i) ? null : oReader.GetValue(i);
                        }
                        lstRows.Add(oRow);
                    }
                }
            }
            return lstRows;
        }
    }
}
