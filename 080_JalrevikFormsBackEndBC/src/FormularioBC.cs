/*
 * Passes form records between callers and FormularioDAC, and turns the DataSets it returns into
 * FormularioList, AtributoFormularioList or a list of ids. The typed lists are built the same way:
 * rename the DataSet and its first table, serialize it with GetXml, and parse that XML. Update
 * also compares the stored name with the new one before saving. When the names differ, it deletes
 * the page files built for the old name from the front-end project folder that DeployBC reports.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;
using System.IO;

namespace Jalrevik.Forms.BackEnd.BC
{
	public class FormularioBC : BusinessComponent
	{
		public static void Insert(FormularioBE pFormularioBE)
		{
           FormularioDAC.Insert(pFormularioBE);
		}
		
		
		public static void InsertBatch(FormularioList pFormularioList)
		{
           FormularioDAC.InsertBatch(pFormularioList);
		}

		public static void Update(FormularioBE pFormularioBE, ProyectoBE pProyectoBE)
		{
            // File cleanup needs both a form id and a project; without them the record is still
            // saved below and no files are touched.
            if (pFormularioBE.IdFormulario != null && pProyectoBE != null)
            {
                // The stored record is read back by id to learn the name the existing page files
                // were built from.
                FormularioBE formularioBD = GetByParam(new FormularioBE { IdFormulario = pFormularioBE.IdFormulario })[0];

                if (formularioBD != null && !string.IsNullOrEmpty(formularioBD.Nombre) && !formularioBD.Nombre.Equals(pFormularioBE.Nombre)) //Si el nombre cambió, hay que reemplazar la página.
                {
                    // Every character from Path.GetInvalidFileNameChars is escaped and put in a
                    // character class, so the pattern strips runs of those characters from the old
                    // name.
                    string rgxChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                    string rgxPattern = string.Format("[{0}]+", rgxChars);
                    string strNombreViejo = Regex.Replace(formularioBD.Nombre, rgxPattern, "");
                    string path = DeployBC.GetFrontEndProjectFolderPath((int)pProyectoBE.IdProyecto, pProyectoBE.Nombre) + "\\";

                    // The cleaned name is cut to its first 30 characters, then spaces are removed
                    // and the form id is appended. For example, "Alta/Cliente Nuevo" with id 7
                    // becomes "AltaCliente Nuevo", then "AltaClienteNuevo", so the files sought
                    // are AltaClienteNuevo7.aspx, .aspx.cs and .aspx.designer.cs.
                    if (strNombreViejo.Length > 30)
                    {
                        strNombreViejo = Regex.Replace(formularioBD.Nombre, rgxPattern, "").Substring(0, 30);
                    }
                    else
                    {
                        strNombreViejo = Regex.Replace(formularioBD.Nombre, rgxPattern, "");
                    }

                    //Elimino los archivos del nombre viejo. El aspx, cs y el designer
                    string strPathDesignerNuevo = path + strNombreViejo.Replace(" ", string.Empty) + pFormularioBE.IdFormulario + ".aspx.designer.cs";
                    string strPathCsNuevo = path + strNombreViejo.Replace(" ", string.Empty) + pFormularioBE.IdFormulario + ".aspx.cs";
                    string strPathAspxNuevo = path + strNombreViejo.Replace(" ", string.Empty) + pFormularioBE.IdFormulario + ".aspx";
                    // Each file is deleted only if it exists, so a page that was never generated,
                    // or was already removed, raises no error.
                    if (File.Exists(strPathDesignerNuevo))
                        File.Delete(strPathDesignerNuevo);
                    if (File.Exists(strPathCsNuevo))
                        File.Delete(strPathCsNuevo);
                    if (File.Exists(strPathAspxNuevo))
                        File.Delete(strPathAspxNuevo);
                }
            }

            // The record is saved whether or not files were removed, and only after any deletions
            // have run.
            FormularioDAC.Update(pFormularioBE);
		}
		
		
		public static void UpdateBatch(FormularioList pFormularioList)
		{
           FormularioDAC.UpdateBatch(pFormularioList);
		}
		
		
		public static void Delete(int pIdFormulario)
		{
            FormularioDAC.Delete(pIdFormulario);
		}
		
		
		public static DataSet GetAll()
        {
            return FormularioDAC.GetAll();
		}

        public static FormularioList GetByParam(FormularioBE pFormularioBE)
        {
            FormularioBE formularioBE = new FormularioBE();
            DataSet ds;

            var resultado = new FormularioList();

            ds = FormularioDAC.GetByParam(pFormularioBE);
            // No DataSet, or one with no tables, yields an empty list rather than null.
            if (ds != null && ds.Tables.Count > 0)
            {
                ds.DataSetName = "FormularioList";
                ds.Tables[0].TableName = "FormularioBE";

                resultado = FormularioList.GetFormularioListFromXml(ds.GetXml());
            }

            return resultado;
        }


        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
			return FormularioDAC.GetAllPaginated(pPageNum, pPageSize);
		}


        #region Consultas particulares.
        public static FormularioList GetByIdProceso(int pIdProceso, bool pEsEstadoFianalizado)
        {
            FormularioBE formularioBE = new FormularioBE();
            DataSet ds;

            var resultado = new FormularioList();

            ds = FormularioDAC.GetByIdProceso(pIdProceso, pEsEstadoFianalizado);
            if (ds != null && ds.Tables.Count > 0)
            {
                ds.DataSetName = "FormularioList";
                ds.Tables[0].TableName = "FormularioBE";

                resultado = FormularioList.GetFormularioListFromXml(ds.GetXml());
            }

            return resultado;
        }

        public static AtributoFormularioList ByIdProceso_ConErrores(int pIdProceso)
        {
            AtributoFormularioBE atributoFormularioBE = new AtributoFormularioBE();
            DataSet ds;

            var resultado = new AtributoFormularioList();

            // The rows returned here are parsed as form attribute entries, through
            // AtributoFormularioList, rather than as forms.
            ds = FormularioDAC.ByIdProceso_ConErrores(pIdProceso);
            if (ds != null && ds.Tables.Count > 0)
            {
                ds.DataSetName = "AtributoFormularioList";
                ds.Tables[0].TableName = "AtributoFormularioBE";

                resultado = AtributoFormularioList.GetAtributoFormularioListFromXml(ds.GetXml());
            }

            return resultado;
        }

        public static DataSet GetByIdProyecto(int pIdProyecto)
        {
            return FormularioDAC.GetByIdProyecto(pIdProyecto);
        }

        public static List<int> GetListByIdProyecto(int pIdProyecto)
        {
            FormularioBE formularioBE = new FormularioBE();
            DataSet ds;

            var resultado = new List<int>();

            ds = FormularioDAC.GetByIdProyecto(pIdProyecto);
            if (ds != null && ds.Tables.Count > 0)
            {
                ds.DataSetName = "FormularioList";
                ds.Tables[0].TableName = "FormularioBE";

                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    // A database null turns into an empty string through ToString, so rows with no
                    // IdFormulario are skipped. Every other value must already be a boxed int for
                    // the cast to succeed.
                    if (r["IdFormulario"] != null && r["IdFormulario"].ToString() != "")
                        resultado.Add((int)r["IdFormulario"]);
                }
            }

            return resultado;
        }
        #endregion Consultas particulares.
    }
}
