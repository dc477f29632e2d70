/*
 * Gives callers static create, update, delete and query calls for form records, plus lookups by
 * process and by project. Each call goes to the FormularioTDG method with the same name and
 * arguments, and its DataSet or exception comes back to the caller untouched.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
	/// <summary>
	/// Summary description for FormularioDAC.
	/// </summary>
	public class FormularioDAC : DataAccessComponent
	{
		public static void Insert(FormularioBE pFormularioBE)
		{
			FormularioTDG.Insert(pFormularioBE);
		}

		public static void InsertBatch(FormularioList pFormularioList)
		{
			FormularioTDG.InsertBatch(pFormularioList);
		}
		public static void Update(FormularioBE pFormularioBE)
		{
			FormularioTDG.Update(pFormularioBE);
		}

		public static void UpdateBatch(FormularioList pFormularioList)
		{
			FormularioTDG.UpdateBatch(pFormularioList);
		}
		public static void Delete(int pIdFormulario)
		{
			FormularioTDG.Delete(pIdFormulario); 
		}

		public static DataSet GetAll()
		{
			return FormularioTDG.GetAll();        
		}

		public static DataSet GetByParam(FormularioBE pFormularioBE)
		{
			return FormularioTDG.GetByParam(pFormularioBE);        
		}

		public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
		{
			return FormularioTDG.GetAllPaginated(pPageNum, pPageSize);
		}
        /// <summary>
        /// The boolean is passed through as given. Which forms it includes or leaves out depends on
        /// FormularioTDG.GetByIdProceso.
        /// </summary>
        public static DataSet GetByIdProceso(int pIdProceso, bool pEsEstadoFianalizado)
        {
            return FormularioTDG.GetByIdProceso(pIdProceso, pEsEstadoFianalizado);
        }

        /// <summary>
        /// This is the only query here without a Get prefix. It forwards the process id to
        /// FormularioTDG.ByIdProceso_ConErrores.
        /// </summary>
        public static DataSet ByIdProceso_ConErrores(int pIdProceso)
        {
            return FormularioTDG.ByIdProceso_ConErrores(pIdProceso);
        }

        public static DataSet GetByIdProyecto(int pIdProyecto)
        {
            return FormularioTDG.GetByIdProyecto(pIdProyecto);
        }
    }
}
