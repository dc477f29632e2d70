/*
 * Stores and reads Formulario rows through SQL Server stored procedures, and each static method
 * builds its own SqlDatabase from the connection string kept under the DefaultConnectionString
 * key. Insert, Update, Delete and the queries bind typed parameters to the Formulario_i, _u, _d,
 * _s, _g and _sp procedures, plus three lookups by process or project. InsertBatch and UpdateBatch
 * chain one Exec per form into a single text command. They inline the id, name and flag, but bind
 * each title and definition as a numbered parameter. Insert alone writes a value back into the
 * entity it receives: the generated IdFormulario.
 */
using System.Data;
using System.Text;
using Elrevio.Framework.Bases.BackEnd;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using Jalrevik.Forms.Utils.Encrypter;


namespace Jalrevik.Forms.BackEnd.TDG
{
    /// <summary>
    /// Represents the TDG for Formulario
    /// </summary>
    public class FormularioTDG : TableDataGateway
    {

        /// <summary>
        /// Insert a Formulario
        /// </summary>
        /// <param name="pFormularioBE"></param>
        public static void Insert(Jalrevik.Forms.BackEnd.BE.FormularioBE pFormularioBE)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_i"))
            {
                // Declared before execution so Formulario_i can return the new key in it; 4 is the
                // byte size of an Int32.
                dtb.AddOutParameter(cmd, "IdFormulario", DbType.Int32, 4);
                dtb.AddInParameter(cmd, "Nombre", DbType.String, pFormularioBE.Nombre);
                dtb.AddInParameter(cmd, "Titulo", DbType.String, pFormularioBE.Titulo);
                // The definition is sent typed as XML and the Finalizado flag as a boolean.
                dtb.AddInParameter(cmd, "Definicion", DbType.Xml, pFormularioBE.Definicion);
                dtb.AddInParameter(cmd, "Finalizado", DbType.Boolean, pFormularioBE.Finalizado);                
                dtb.ExecuteNonQuery(cmd);
                // Reading the output back is how the caller's entity receives its generated
                // IdFormulario; the cast expects the procedure to have set an integer.
                pFormularioBE.IdFormulario = (System.Int32)dtb.GetParameterValue(cmd, "IdFormulario");
            }
        }


        /// <summary>
        /// Insert a Formulario List
        /// </summary>
        /// <param name="pFormularioList"></param>
        public static void InsertBatch(Jalrevik.Forms.BackEnd.BE.FormularioList pFormularioList)
        {
            StringBuilder sb = new StringBuilder();
            // Title and definition are bound as parameters @p0, @p1, ... in the order they appear.
            var parametros = new System.Collections.Generic.List<string>();
            Database dtb = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            foreach (Jalrevik.Forms.BackEnd.BE.FormularioBE obj in pFormularioList)
            {
                // Each form adds one Exec statement; nothing reaches the server until the loop has
                // finished.
                sb.Append(" Exec Formulario_i ");
                sb.Append(("@IdFormulario = "));
                // A null or negative id is sent as NULL; no generated ids are read back into the
                // list items.
                if (obj.IdFormulario == null || obj.IdFormulario < 0) { sb.Append(("NULL")); }
                else
                { sb.Append((obj.IdFormulario)); }
                sb.Append(",");
                sb.Append(("@Nombre = "));
                // The name is inlined in quotes with every apostrophe removed, so "it's" becomes
                // 'its'.
                if (obj.Nombre != null) { sb.Append(("'" + obj.Nombre.ToString().Replace("'", "") + "'")); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Titulo = "));
                // The placeholder number is taken from the list count before the value is added,
                // so numbers stay consecutive. A first form with both a title and a definition,
                // followed by a second form with only a title, gives @p0 and @p1, then @p2
                // followed by NULL.
                if (obj.Titulo != null) { sb.Append(("@p" + parametros.Count)); parametros.Add(obj.Titulo.ToString()); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Definicion = "));
                if (obj.Definicion != null) { sb.Append(("@p" + parametros.Count)); parametros.Add(obj.Definicion.ToString()); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Finalizado = "));
                // The flag is written as the literal 1 or 0, and a null flag as NULL.
                if (obj.Finalizado != null) { sb.Append(((obj.Finalizado == true ? "1" : "0"))); }
                else
                { sb.Append(("NULL")); }
                sb.Append(";");
            }

            // The command is disposed at the end of this block, after its connection has been
            // closed.
            using (DbCommand cmd = dtb.GetSqlStringCommand(sb.ToString()))
            {
                cmd.CommandType = CommandType.Text;
                // Binds each collected value under the names p0, p1 and so on, matching the
                // placeholders in the text; definitions are bound with DbType.String here, just
                // like titles.
                for (int i = 0; i < parametros.Count; i++)
                    dtb.AddInParameter(cmd, "p" + i, DbType.String, parametros[i]);
                // For an empty list the text is empty and no parameters exist, so nothing is
                // executed.
                if (sb.Length > 0) dtb.ExecuteNonQuery(cmd);
                if (cmd.Connection != null) cmd.Connection.Close();
            }
        }


        /// <summary>
        /// Update a Formulario
        /// </summary>
        /// <param name="pFormularioBE"></param>
        public static void Update(Jalrevik.Forms.BackEnd.BE.FormularioBE pFormularioBE)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_u"))
            {
                // All five fields are passed, nulls included, so Formulario_u receives the
                // entity's complete current values.
                dtb.AddInParameter(cmd, "IdFormulario", DbType.Int32, pFormularioBE.IdFormulario);
                dtb.AddInParameter(cmd, "Nombre", DbType.String, pFormularioBE.Nombre);
                dtb.AddInParameter(cmd, "Titulo", DbType.String, pFormularioBE.Titulo);
                dtb.AddInParameter(cmd, "Definicion", DbType.Xml, pFormularioBE.Definicion);
                dtb.AddInParameter(cmd, "Finalizado", DbType.Boolean, pFormularioBE.Finalizado);
                dtb.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Update a Formulario List
        /// </summary>
        /// <param name="pFormularioList"></param>
        public static void UpdateBatch(Jalrevik.Forms.BackEnd.BE.FormularioList pFormularioList)
        {
            StringBuilder sb = new StringBuilder();
            // Title and definition are bound as parameters @p0, @p1, ... in the order they appear.
            var parametros = new System.Collections.Generic.List<string>();
            Database dtb = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            foreach (Jalrevik.Forms.BackEnd.BE.FormularioBE obj in pFormularioList)
            {
                // Same statement layout and parameter numbering as InsertBatch, but calling
                // Formulario_u; a form whose IdFormulario is null or negative is sent with a NULL
                // key.
                sb.Append(" Exec Formulario_u ");
                sb.Append(("@IdFormulario = "));
                if (obj.IdFormulario == null || obj.IdFormulario < 0) { sb.Append(("NULL")); }
                else
                { sb.Append((obj.IdFormulario)); }
                sb.Append(",");
                sb.Append(("@Nombre = "));
                if (obj.Nombre != null) { sb.Append(("'" + obj.Nombre.ToString().Replace("'", "") + "'")); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Titulo = "));
                // The title is replaced by the next @p placeholder, and its value is queued for
                // binding after the loop.
                if (obj.Titulo != null) { sb.Append(("@p" + parametros.Count)); parametros.Add(obj.Titulo.ToString()); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Definicion = "));
                if (obj.Definicion != null) { sb.Append(("@p" + parametros.Count)); parametros.Add(obj.Definicion.ToString()); }
                else
                { sb.Append(("NULL")); }
                sb.Append(",");
                sb.Append(("@Finalizado = "));
                // The flag is inlined as 1 or 0, or as NULL when it is null.
                if (obj.Finalizado != null) { sb.Append(((obj.Finalizado == true ? "1" : "0"))); }
                else
                { sb.Append(("NULL")); }
                sb.Append(";");
            }

            using (DbCommand cmd = dtb.GetSqlStringCommand(sb.ToString()))
            {
                cmd.CommandType = CommandType.Text;
                // The parameter names built here must stay in step with the @p numbers written in
                // the loop above, or the statements will reference parameters that do not exist.
                for (int i = 0; i < parametros.Count; i++)
                    dtb.AddInParameter(cmd, "p" + i, DbType.String, parametros[i]);
                // As in InsertBatch, an empty list leaves empty text that is never executed.
                if (sb.Length > 0) dtb.ExecuteNonQuery(cmd);
                if (cmd.Connection != null) cmd.Connection.Close();
            }
        }
		
        /// <summary>
        /// Delete a Formulario
        /// </summary>
        /// <param name="pIdFormulario"></param>
        public static void Delete(int pIdFormulario)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_d"))
            {
                // Only the form's key is sent to Formulario_d.
                dtb.AddInParameter(cmd, "IdFormulario", DbType.Int32, pIdFormulario);
                dtb.ExecuteNonQuery(cmd);
            }
        }
    	
    	
        /// <summary>
        /// Obtiene todos los Formulario existentes
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAll()
        {
            Database dtb = null;
            DbCommand cwdCmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cwdCmd = dtb.GetStoredProcCommand("Formulario_s"))
            {
                // Returns the result sets Formulario_s produces, filled into one DataSet.
                return dtb.ExecuteDataSet(cwdCmd);
            }
        }

        /// <summary>
        /// GetByParam a Formulario
        /// </summary>
        /// <param name="pFormularioBE"></param>
        public static DataSet GetByParam(Jalrevik.Forms.BackEnd.BE.FormularioBE pFormularioBE)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_g"))
            {
                // Unlike ActividadTDG.GetByParam, only IdFormulario is sent, so the entity's other
                // fields have no effect on the lookup.
                dtb.AddInParameter(cmd, "IdFormulario", DbType.Int32, pFormularioBE.IdFormulario);
                return dtb.ExecuteDataSet(cmd);
            }
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_sp"))
            {
                // Page number and size reach Formulario_sp unchanged; zero or negative values are
                // not checked here.
                dtb.AddInParameter(cmd, "PageNum", DbType.Int32, pPageNum);
                dtb.AddInParameter(cmd, "PageSize", DbType.Int32, pPageSize);
                return dtb.ExecuteDataSet(cmd);
            }
        }

        /// <summary>
        /// GetByIdProceso
        /// </summary>
        /// <param name="pIdProceso"></param>
        /// <param name="pEsEstadoFianalizado"></param>
        public static DataSet GetByIdProceso(int pIdProceso, bool pEsEstadoFianalizado)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_g_ByIdProceso"))
            {
                // The boolean is sent as the Finalizado parameter alongside the process id.
                dtb.AddInParameter(cmd, "IdProceso", DbType.Int32, pIdProceso);
                dtb.AddInParameter(cmd, "Finalizado", DbType.Boolean, pEsEstadoFianalizado);
                return dtb.ExecuteDataSet(cmd);
            }
        }

        public static DataSet GetByIdProyecto(int pIdProyecto)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_g_ByIdProyecto"))
            {
                // The project id is the only input to Formulario_g_ByIdProyecto.
                dtb.AddInParameter(cmd, "IdProyecto", DbType.Int32, pIdProyecto);
                return dtb.ExecuteDataSet(cmd);
            }
        }

        public static DataSet ByIdProceso_ConErrores(int pIdProceso)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Formulario_g_ByIdProceso_ConErrores"))
            {
                // The process id is the only input to Formulario_g_ByIdProceso_ConErrores, and the
                // DataSet holds whatever rows it returns.
                dtb.AddInParameter(cmd, "IdProceso", DbType.Int32, pIdProceso);
                return dtb.ExecuteDataSet(cmd);
            }
        }


    }
}
