/*
 * Builds a new SQLite database file holding the form definitions of one project, read from SQL
 * Server, and returns the file's path. The single method creates a temporary file, runs a schema
 * script into it, then reads every form linked to the project's activities. It parses each form's
 * XML definition and turns it into Formulario, Seccion, Fila and Control rows. The SQL Server
 * reader stays open while the SQLite inserts run, so both connections are open together. All
 * inserts share one SQLite transaction, which commits only after every form is written.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Jalrevik.Forms.BackEnd.BC
{
    public class SqlServerToSqlite
    {
        /// <summary>
        /// File name of the schema script; it is combined with the bin directory and run before any
        /// row is inserted.
        /// </summary>
        private const string SQLScript = "database.sql";

        /// <summary>
        /// Takes a project id and returns the full path of the SQLite file it filled. The method
        /// does not delete that file, on success or on failure.
        /// </summary>
        public string CopySqlServerRowsToSQLiteDB(int piIdProyecto)
        {
            string lsSqlServerDBCnnString = Jalrevik.Forms.Utils.Encrypter.CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
            // Forms whose activity has no positive IdActividadJalrevik get synthetic ActIds:
            // 10000, then 10001, and so on, in reader order. Forms with a positive id keep that
            // id.
            int actId = 10000;
            // Stays empty until the temporary file is created inside the SQL Server block; that
            // path is the return value.
            string lsSQLiteDBFile = string.Empty;
            // The SQL Server connection stays open for the whole copy, because its data reader is
            // consumed while the SQLite inserts run.
            using (SqlConnection sqlConn = new SqlConnection(lsSqlServerDBCnnString))
            {
                sqlConn.Open();
                // GetTempFileName creates a zero-byte file with a unique name; CreateFile then
                // recreates it as an empty SQLite database at the same path.
                lsSQLiteDBFile = Path.GetTempFileName();
                SQLiteConnection.CreateFile(lsSQLiteDBFile);
                using (SQLiteConnection sqliteConn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", lsSQLiteDBFile)))
                {
                    sqliteConn.Open();
                    // The script path is the web application's bin folder (Mono's WCF host gives no
                    // HttpContext.Current), so this method only works in a web application. The
                    // script file must sit in the site's bin folder.
                    using (StreamReader sr = new StreamReader(Path.Combine(HttpRuntime.BinDirectory, SQLScript)))
                    {
                        // The script lines are joined with no separator between them. The script
                        // must therefore not depend on line breaks; for example, a "--" comment
                        // would run into the text that follows it.
                        string sqlQuery = "";
                        string Str;
                        while ((Str = sr.ReadLine()) != null)
                        {
                            sqlQuery += Str;
                        }
                        using (SQLiteCommand command = new SQLiteCommand(sqlQuery, sqliteConn))
                        {
                            // The whole script runs as one command text before the transaction
                            // begins. If a later insert fails, the file still keeps the tables the
                            // script created.
                            command.ExecuteNonQuery();
                        }
                    }

                    // Every insert below is bound to this transaction, so a failure anywhere in
                    // any form undoes all rows written so far.
                    SQLiteTransaction sqlTran = sqliteConn.BeginTransaction();
                    try
                    {
                        // The joins yield one row per activity of the project. A form linked to
                        // two activities comes back twice with the same IdFormulario, and its
                        // sections, rows and controls are then inserted twice. Whether that is
                        // accepted depends on the constraints the script defines. The project id
                        // is an int, so the concatenated text can only ever be a number.
                        SqlCommand cmd = new SqlCommand("SELECT F.IdFormulario, F.Nombre, F.Definicion, A.IdActividadJalrevik" +
                                                        "\r\nFROM Actividad A INNER JOIN Formulario F ON A.IdFormulario = F.IdFormulario" +
                                                        "\r\nINNER JOIN Proceso P ON P.IdProceso = A.IdProceso" +
                                                        "\r\nWHERE P.IdProyecto = " + piIdProyecto.ToString(), sqlConn);

                        // Execute the SQL Query in the SQL Server OBPI database and return a SqlDataReader
                        // to access the results of that query:
                        using (SqlDataReader sqlReader = cmd.ExecuteReader())
                        {
                            while (sqlReader.Read())
                            {
                                // The control sequence counter restarts at zero for each form, but
                                // not for each section or column. For example, a first column with
                                // 2 controls gets Sec 1 and 2, and a second column with 3 controls
                                // gets Sec 3, 4 and 5.
                                int i = 0;
                                // Column 2 is F.Definicion. It must be well-formed XML. Otherwise,
                                // Parse throws, the catch block rolls back every form, and the
                                // exception reaches the caller.
                                XDocument xDefinicion = XDocument.Parse(sqlReader.GetSqlString(2).ToString());
                                // The form id is read once and reused for the Formulario, Seccion
                                // and Fila inserts of this form.
                                int idFormulario = Convert.ToInt32(sqlReader["IdFormulario"]);
                                using (SQLiteCommand cmdSQLite = new SQLiteCommand("INSERT INTO Formulario (FormularioId, ActId, Nombre, EvitaHacerActivityEnd) VALUES (?, ?, ?, ?)", sqliteConn, sqlTran))
                                {
                                    // We create a new command (INSERT query), which will execute within an existing transaction (sqlTran) and will use the opened 
                                    // (sqliteConn) SQLite database connection to execute the query:
                                    // Now we create the parameters for this SQLite INSERT SQL statement:
                                    SQLiteParameter paramFormularioId = new SQLiteParameter("FormularioId", idFormulario);
                                    // The statement uses positional "?" placeholders, so the four
                                    // parameters must be added in column order: FormularioId,
                                    // ActId, Nombre, EvitaHacerActivityEnd.
                                    cmdSQLite.Parameters.Add(paramFormularioId);
                                    // A NULL IdActividadJalrevik makes Convert.ToInt32 throw
                                    // InvalidCastException, so that column must be non-null for
                                    // every row.
                                    if (Convert.ToInt32(sqlReader["IdActividadJalrevik"]) > 0)
                                    {
                                        // A positive id is used unchanged. For example, 57 is
                                        // stored as ActId 57 and does not advance the synthetic
                                        // counter.
                                        SQLiteParameter paramActIdFormularioId = new SQLiteParameter("ActId", Convert.ToInt32(sqlReader["IdActividadJalrevik"]));
                                        cmdSQLite.Parameters.Add(paramActIdFormularioId);
                                    }
                                    else
                                    {
                                        SQLiteParameter paramActIdFormularioId = new SQLiteParameter("ActId", actId);
                                        cmdSQLite.Parameters.Add(paramActIdFormularioId);
                                        // The counter advances only when a synthetic id is used,
                                        // so synthetic ids stay consecutive across the project's
                                        // forms.
                                        actId++;
                                    }
                                    // A database NULL in Nombre becomes an empty string through
                                    // ToString, not NULL.
                                    SQLiteParameter paramNombre = new SQLiteParameter("Nombre", sqlReader["Nombre"].ToString());
                                    cmdSQLite.Parameters.Add(paramNombre);
                                    // The definition root must have an EvitaHacerActivityEnd child
                                    // whose text Convert.ToBoolean accepts, such as "true" or
                                    // "False". A missing element throws a NullReferenceException,
                                    // and other text throws a FormatException. Either one rolls
                                    // back the whole copy.
                                    SQLiteParameter paramEvitaHacerActivityEnd = new SQLiteParameter("EvitaHacerActivityEnd", Convert.ToBoolean(xDefinicion.Root.Element("EvitaHacerActivityEnd").Value));
                                    cmdSQLite.Parameters.Add(paramEvitaHacerActivityEnd);
                                    cmdSQLite.ExecuteNonQuery();
                                }

                                string lsSQLiteInsertFormularioSecciones = "INSERT INTO Seccion (FormularioId, SeccionId, Nombre) VALUES (?, ?, ?)";
                                // Secciones must exist under the root. Only its direct Seccion
                                // children are read, and a form with none gets a Formulario row
                                // and nothing else.
                                foreach (XElement xSeccion in xDefinicion.Root.Element("Secciones").Elements("Seccion"))
                                {
                                    // The section Key is stored as text and links the Seccion row
                                    // to each Fila row created for its columns.
                                    string lsSeccionId = xSeccion.Element("Key").Value;

                                    using (SQLiteCommand cmdSQLite = new SQLiteCommand(lsSQLiteInsertFormularioSecciones, sqliteConn, sqlTran))
                                    {
                                        SQLiteParameter paramFormularioId = new SQLiteParameter("FormularioId", idFormulario);
                                        cmdSQLite.Parameters.Add(paramFormularioId);
                                        SQLiteParameter paramSeccionId = new SQLiteParameter("SeccionId", lsSeccionId);
                                        cmdSQLite.Parameters.Add(paramSeccionId);
                                        SQLiteParameter paramNombre = new SQLiteParameter("Nombre", xSeccion.Element("Nombre").Value);
                                        cmdSQLite.Parameters.Add(paramNombre);
                                        cmdSQLite.ExecuteNonQuery();
                                    }

                                    // Each Columna produces one Fila row, even when it holds no
                                    // controls.
                                    string lsSQLiteInsertControles = "INSERT INTO Fila (FormularioId, SeccionId) VALUES (?, ?)";
                                    // Esto es incorrecto, en base de datos Columna viene a ser realmente fila y está relacionada a una sección
                                    foreach (XElement xColumna in xSeccion.Element("Columnas").Elements("Columna"))
                                    {
                                        using (SQLiteCommand cmdSQLite = new SQLiteCommand(lsSQLiteInsertControles, sqliteConn, sqlTran))
                                        {
                                            SQLiteParameter paramFormularioId = new SQLiteParameter("FormularioId", idFormulario);
                                            cmdSQLite.Parameters.Add(paramFormularioId);
                                            SQLiteParameter paramSeccionId = new SQLiteParameter("SeccionId", lsSeccionId);
                                            cmdSQLite.Parameters.Add(paramSeccionId);
                                            cmdSQLite.ExecuteNonQuery();
                                        }
                                        // last_insert_rowid returns the rowid of the most recent
                                        // insert on this connection. So it must run right after
                                        // the Fila insert and before any Control insert, or the
                                        // controls would attach to the wrong row.
                                        int liFilaId = 0;
                                        using (SQLiteCommand cmdSQLite = new SQLiteCommand("select last_insert_rowid();", sqliteConn, sqlTran))
                                        {
                                            liFilaId = Convert.ToInt32(cmdSQLite.ExecuteScalar());
                                        }
                                        // Unlike the earlier inserts, this one uses named @
                                        // parameters, so the order in which they are added does
                                        // not matter. All 23 names must still be supplied; every
                                        // branch below adds the full set, either with a value or
                                        // with none.
                                        string lsInsertSQLCommand = "INSERT INTO Control (\r\nFilaId, \r\nControlId, \r\nSec, \r\nControlTypeId, \r\nNombre, \r\nInsideGrid, \r\nDescripcion, \r\nSoloLectura, \r\nRequerido, \r\nMultiLinea, \r\nMaxLength, \r\n\"OrigenDatos.Nombre\",\r\n\"OrigenDatos.Campo\", " +
                                            "\r\n\"OrigenDatos.TipoDato\", \r\nTipoDeLista, \r\n\"Lista.Ordenamiento\", \r\n\"ListaDinamica.Tabla\", \r\n\"ListaDinamica.CampoMostrar\", \r\n\"ListaDinamica.CampoValor\", \r\n\"ListaDinamica.ParentControlId\", \r\n\"ListaDinamica.CampoFiltro\", \r\nTipoValidacion, \r\n\"Validacion.Expresion\"" +
                                            "\r\n) VALUES (" +
                                            "\r\n@FilaId, " +
                                            "\r\n@ControlId, " +
                                            "\r\n@Sec, " +
                                            "\r\n@ControlTypeId, " +
                                            "\r\n@Nombre, " +
                                            "\r\n@InsideGrid, " +
                                            "\r\n@Descripcion, " +
                                            "\r\n@SoloLectura, " +
                                            "\r\n@Requerido, " +
                                            "\r\n@MultiLinea, " +
                                            "\r\n@MaxLength, " +
                                            "\r\n@OrigenDatosNombre, " +
                                            "\r\n@OrigenDatosCampo, " +
                                            "\r\n@OrigenDatosTipoDato, " +
                                            "\r\n@TipoDeLista, " +
                                            "\r\n@ListaOrdenamiento, " +
                                            "\r\n@ListaDinamicaTabla, " +
                                            "\r\n@ListaDinamicaCampoMostrar, " +
                                            "\r\n@ListaDinamicaCampoValor, " +
                                            "\r\n@ListaDinamicaParentControlId, " +
                                            "\r\n@ListaDinamicaCampoFiltro, " +
                                            "\r\n@TipoValidacion, " +
                                            "\r\n@ValidacionExpresion" +
                                            "\r\n)";

                                        // Controles must exist under each Columna, or a
                                        // NullReferenceException rolls back the copy.
                                        foreach (XElement xControl in xColumna.Element("Controles").Elements("Control"))
                                        {
                                            // Incremented before the insert, so the first control
                                            // of a form gets Sec 1.
                                            i++;
                                            using (SQLiteCommand cmd2SQLite = new SQLiteCommand(lsInsertSQLCommand, sqliteConn, sqlTran))
                                            {
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@FilaId", liFilaId));
                                                // Key, TipoDeControl and InsideGrid are read without
                                                // a null check, so each control must carry all
                                                // three.
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@ControlId", xControl.Element("Key").Value));
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@Sec", i));
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@ControlTypeId", xControl.Element("TipoDeControl").Value));
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@Nombre", xControl.Element("Nombre") != null ? xControl.Element("Nombre").Value : null));
                                                // The boolean text is stored as an integer: "true"
                                                // becomes 1 and "false" becomes 0.
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@InsideGrid", Convert.ToInt32(Convert.ToBoolean(xControl.Element("InsideGrid").Value))));
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@Descripcion", xControl.Element("Descripcion") != null ? xControl.Element("Descripcion").Value : null));
                                                // SoloLectura, Requerido and MultiLinea follow the
                                                // same rule: when the element is present, it is
                                                // stored as 1 or 0, and when it is absent, the
                                                // parameter is null.
                                                if (xControl.Element("SoloLectura") != null)
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@SoloLectura", Convert.ToInt32(Convert.ToBoolean(xControl.Element("SoloLectura").Value))));
                                                }
                                                else
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@SoloLectura", null));
                                                }
                                                if (xControl.Element("Requerido") != null)
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@Requerido", Convert.ToInt32(Convert.ToBoolean(xControl.Element("Requerido").Value))));
                                                }
                                                else
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@Requerido", null));
                                                }
                                                if (xControl.Element("MultiLinea") != null)
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@MultiLinea", Convert.ToInt32(Convert.ToBoolean(xControl.Element("MultiLinea").Value))));
                                                }
                                                else
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@MultiLinea", null));
                                                }
                                                // When present, MaxLength must be an integer string;
                                                // for example, "50" is stored as 50. Text such as
                                                // "abc" throws a FormatException. When the element
                                                // is absent, the value is null.
                                                cmd2SQLite.Parameters.Add(new SQLiteParameter("@MaxLength", xControl.Element("MaxLength") != null ? (int?)Convert.ToInt32(xControl.Element("MaxLength").Value) : (int?)null));
                                                if (xControl.Element("OrigenDatos") != null)
                                                {
                                                    XElement xOrigenDatos = xControl.Element("OrigenDatos");
                                                    // The nested OrigenDatos child fills
                                                    // OrigenDatos.Nombre, and AtributoCampo fills
                                                    // OrigenDatos.Campo. Each of the three children is
                                                    // optional on its own.
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosNombre", xOrigenDatos.Element("OrigenDatos") != null ? xOrigenDatos.Element("OrigenDatos").Value : null));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosCampo", xOrigenDatos.Element("AtributoCampo") != null ? xOrigenDatos.Element("AtributoCampo").Value : null));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosTipoDato", xOrigenDatos.Element("TipoDato") != null ? xOrigenDatos.Element("TipoDato").Value : null));
                                                }
                                                else
                                                {
                                                    // Parameters added with only a name carry no value,
                                                    // so the placeholder is still bound when the control
                                                    // has no OrigenDatos element.
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosNombre"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosCampo"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@OrigenDatosTipoDato"));
                                                }
                                                if (xControl.Element("TipoDeLista") != null)
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@TipoDeLista", xControl.Element("TipoDeLista").Value));
                                                    // Ordenamiento is read from the control element
                                                    // itself, not from ConfiguracionLista.
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaOrdenamiento", xControl.Element("Ordenamiento") != null ? xControl.Element("Ordenamiento").Value : null));
                                                    // A dynamic list counts only when ListaDinamica has
                                                    // at least one descendant element. An empty
                                                    // ListaDinamica element falls through to the
                                                    // valueless branch.
                                                    if (xControl.Element("ConfiguracionLista") != null && xControl.Element("ConfiguracionLista").Element("ListaDinamica") != null &&
                                                        xControl.Element("ConfiguracionLista").Element("ListaDinamica").Descendants().Count() > 0)
                                                    {
                                                        XElement xDinamico = xControl.Element("ConfiguracionLista").Element("ListaDinamica");
                                                        // Once a dynamic list counts, all five children
                                                        // (Tabla, CampoMostrar, CampoValor, ParentComboKey
                                                        // and IdCampoFiltro) must exist, or a
                                                        // NullReferenceException rolls back the copy.
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaTabla", xDinamico.Element("Tabla").Value));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoMostrar", xDinamico.Element("CampoMostrar").Value));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoValor", xDinamico.Element("CampoValor").Value));
                                                        // The ParentComboKey element feeds the
                                                        // ListaDinamica.ParentControlId column.
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaParentControlId", xDinamico.Element("ParentComboKey").Value));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoFiltro", xDinamico.Element("IdCampoFiltro").Value));
                                                    }
                                                    else
                                                    {
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaTabla"));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoMostrar"));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoValor"));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaParentControlId"));
                                                        cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoFiltro"));
                                                    }
                                                }
                                                else
                                                {
                                                    // Without TipoDeLista, all seven list parameters are
                                                    // added without values. Any ConfiguracionLista
                                                    // content is then ignored, even when it is filled
                                                    // in.
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@TipoDeLista"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaOrdenamiento"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaTabla"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoMostrar"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoValor"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaParentControlId"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ListaDinamicaCampoFiltro"));
                                                }
                                                // ValidacionControl is optional, and each of its two
                                                // children is optional on its own.
                                                if (xControl.Element("ValidacionControl") != null)
                                                {
                                                    XElement xValidacion = xControl.Element("ValidacionControl");
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@TipoValidacion", xValidacion.Element("TipoValidacion") != null ? xValidacion.Element("TipoValidacion").Value : null));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ValidacionExpresion", xValidacion.Element("ValidacionExpresion") != null ? xValidacion.Element("ValidacionExpresion").Value : null));
                                                }
                                                else
                                                {
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@TipoValidacion"));
                                                    cmd2SQLite.Parameters.Add(new SQLiteParameter("@ValidacionExpresion"));
                                                }
                                                cmd2SQLite.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Commit runs only after the reader has returned every form, so the file
                        // ends up with either all forms or, after a failure, no rows at all.
                        sqlTran.Commit();
                    }
                    catch (Exception)
                    {
                        sqlTran.Rollback();
                        // The original exception is rethrown after the rollback, so the caller
                        // never receives a path for a partly filled database.
                        throw;
                    }


                }

            }
            // The path returned is the temporary file created above; the file stays on disk for
            // the caller to use.
            return lsSQLiteDBFile;

        }
    }
}
