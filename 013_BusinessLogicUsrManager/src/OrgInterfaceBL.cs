using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using System.Data;
using System.Collections.Generic;
using BusinessLogic.UsrManager.Translators;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Define la clase que contiene los metodos que permiten la manipulación de 
    /// los datos de las organizaciones, se accede a través de las interfaces definidas en 
    /// el Namespace  BusinessLogic.UsrManager.Interfaces
    /// </summary>
    public class OrgInterfaceBL: BaseBL
    {
        /// <summary>
        /// Both dependencies are required: every public method checks rights through
        /// m_oProfRightsBL before it reads organizations.
        /// </summary>
        private IOrgInterface m_oOrgInterface;
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor de la Clase OrgInterfaceBL la cual permite
        /// obtener los metodos para acceder a los datos de Organizaciones
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poOrgInterface">Interfaz de Organizaciones</param>
        /// <param name="poProfRightsBL">Interfaz de Derechos de acceso de los Perfiles</param>
        public OrgInterfaceBL(string pszLanguageId, IOrgInterface poOrgInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_oOrgInterface = poOrgInterface;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~OrgInterfaceBL()
        {
            this.m_oOrgInterface = null;
            this.m_oProfRightsBL = null;
        }

        /// <summary>
        /// Permite obtener todas las organizaciones
        /// </summary>
        /// <param name="pUsrProfile">Id del perfil del usuario</param>
        /// <returns>Listado de Organizaciones</returns>
        public List<OrgBE> OrgGetAll(string pUsrProfile)
        {
            List<OrgBE> plistOrgBE = null;
            DataSet pdsDataSet = null;//Dataset
            try
            {
                // Access is checked against the caller's profile with module "USR" and function
                // "Login". If it is denied, PermissionDeniedException is thrown and no data is
                // read.
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    pdsDataSet = this.m_oOrgInterface.OrgGetAll();

                    // Returns null, not an empty list, when the data set is null or its first
                    // table has no rows, so callers must handle null.
                    if (pdsDataSet != null && pdsDataSet.Tables[0].Rows.Count > 0)
                        plistOrgBE = OrgTranslator.TraslateToListOrgs(pdsDataSet.Tables[0]);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("Empty Table"));
                }

                return plistOrgBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the locals here does not change the result, because the returned
                // reference is captured before the finally block runs.
                plistOrgBE = null;
                pdsDataSet = null;
            }
        }
    }
}
