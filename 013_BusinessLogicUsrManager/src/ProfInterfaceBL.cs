using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using System.Data;
using System.Collections.Generic;
using BusinessLogic.UsrManager.Translators;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Define la clase que contiene los metodos que permiten la manipulación de 
    /// los datos de los perfiles, se accede a través de las interfaces definidas en 
    /// el Namespace  BusinessLogic.UsrManager.Interfaces
    /// </summary>
    public class ProfInterfaceBL : BaseBL
    {
        private IProfInterface m_oProfInterface;
        /// <summary>
        /// Every public method checks rights through this field before it touches m_oProfInterface.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor de la Clase ProfInterfaceBL la cual permite
        /// obtener los metodos para acceder a los datos de Perfiles
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poProfInterface">Interfaz de Perfiles</param>
        /// <param name="poProfRightsBL"> Interfaz de accesso a derechos de perfiles</param>
        public ProfInterfaceBL(string pszLanguageId, IProfInterface poProfInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_oProfInterface = poProfInterface;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~ProfInterfaceBL()
        {
            this.m_oProfInterface = null;
            this.m_oProfRightsBL = null;
        }

        /// <summary>
        /// Permite obtener el listado de perfiles por Organizacion y Unidad Operativa.
        /// </summary>
        /// <param name="pOrgId">Id de la Organizacion</param>
        /// <param name="pUoId">Id de la Unidad Operativa</param>
        /// <param name="pUsrProfile">Id del perfil del usuario</param>
        /// <returns>Listado de Perfiles</returns>
        public List<ItemBE> ProfGetAllByOrgUo(string pOrgId, string pUoId, string pUsrProfile)
        {
            List<ItemBE> plistItemBE = null;
            DataSet pdsDataSet = null;//Dataset
            try
            {
                // The rights check uses the caller's profile, pUsrProfile, not the organization or
                // UO being listed. A denial throws PermissionDeniedException.
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    pdsDataSet = this.m_oProfInterface.ProfGetAllByOrgUo(pOrgId, pUoId);

                    // A null data set or an empty first table leaves the result null, so an
                    // organization-UO pair with no profiles yields null, not an empty list.
                    if (pdsDataSet != null && pdsDataSet.Tables[0].Rows.Count > 0)
                        plistItemBE = ProfTranslator.TraslateToListProfs(pdsDataSet.Tables[0]);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("Empty Table"));
                }
                return plistItemBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Nulling the local does not change the value already returned to the caller.
                plistItemBE = null;
                pdsDataSet = null;
            }
        }
    }
}
