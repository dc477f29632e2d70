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
    /// los datos de las unidades operativas, se accede a través de las interfaces definidas en 
    /// el Namespace  BusinessLogic.UsrManager.Interfaces
    /// </summary>
    public class UoInterfaceBL: BaseBL
    {
        private IUofInterface m_oUoInterface;
        /// <summary>
        /// Every public method checks rights through this field before it reads UOs.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL;

        /// <summary>
        /// Constructor de la Clase UoInterfaceBL la cual permite
        /// obtener los metodos para acceder a los datos de UOs
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poUoInterface">Interfaz de Unidades Operativas</param>
        /// <param name="poProfRightsBL">Interfaz de Derechos de acceso de los Perfiles</param>
        public UoInterfaceBL(string pszLanguageId, IUofInterface poUoInterface, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_oUoInterface = poUoInterface;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~UoInterfaceBL()
        {
            this.m_oUoInterface = null;
            this.m_oProfRightsBL = null;
        }

        /// <summary>
        /// Permite obtener todas las UOs
        /// </summary>
        /// <param name="pUsrProfile">Id del perfil del usuario</param>
        /// <returns>Listado de UOs</returns>
        public List<UnidOperBE> UoGetAll(string pUsrProfile)
        {
            List<UnidOperBE> plistUoBE = null;
            DataSet pdsDataSet = null;//Dataset

            try
            {
                // Rights are checked against the caller's profile, and a denial throws
                // PermissionDeniedException before any UO is read.
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    pdsDataSet = this.m_oUoInterface.UoGetAll();

                    // Returns null, not an empty list, when the data set is null or its first
                    // table has no rows.
                    if (pdsDataSet != null && pdsDataSet.Tables[0].Rows.Count > 0)
                        plistUoBE = UoTranslator.TraslateToListUos(pdsDataSet.Tables[0]);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("Empty Table"));
                }
                return plistUoBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The returned reference is captured before this finally block runs, so clearing
                // the local has no effect on the caller.
                plistUoBE = null;
                pdsDataSet = null;
            }
        }

        /// <summary>
        /// Metodo que permite obtener todas las UO's por organizacion
        /// </summary>
        /// <param name="pOrgId">Id de la organizacion</param>
        /// <param name="pUsrProfile">Id del perfil del usuario</param>
        /// <returns>Lista de UO's por organizacion</returns>
        public List<UnidOperBE> UoGetAllByOrg(string pOrgId, string pUsrProfile)
        {
            List<UnidOperBE> plistUoBE = null;
            DataSet pdsDataSet = null;//Dataset

            try
            {
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    // Same lookup as UosOrgGetAll; only the translator and the element type
                    // differ.
                    pdsDataSet = this.m_oUoInterface.UoGetAllByOrg(pOrgId);

                    if (pdsDataSet != null && pdsDataSet.Tables[0].Rows.Count > 0)
                        plistUoBE = UoTranslator.TraslateToListUos(pdsDataSet.Tables[0]);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("Empty Table"));
                }

                return plistUoBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                plistUoBE = null;
                pdsDataSet = null;
            }
        }


        /// <summary>
        /// Metodo que permite obtener todas las UO's por organizacion
        /// </summary>
        /// <param name="pOrgId">Id de la organizacion</param>
        /// <param name="pUsrProfile">Id del perfil del usuario</param>
        /// <returns>Lista de UO's por organizacion</returns>
        public List<UnidOperOrgBE> UosOrgGetAll(string pOrgId, string pUsrProfile)
        {
            List<UnidOperOrgBE> plistUoBE = null;

            // Unlike the two methods above, this one has no try/finally. The outcome is the same,
            // because those blocks only rethrow and clear locals.
            if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
            {
                DataSet pdsDataSet = this.m_oUoInterface.UoGetAllByOrg(pOrgId);//Dataset

                // TraslateToListUoOrgs builds UnidOperOrgBE items instead of UnidOperBE, and null
                // is returned when there are no rows.
                if (pdsDataSet != null && pdsDataSet.Tables[0].Rows.Count > 0)
                    plistUoBE =  UoTranslator.TraslateToListUoOrgs(pdsDataSet.Tables[0]);
            }
            else
            {
                throw new PermissionDeniedException(GetString("Empty Table"));
            }

            return plistUoBE;
        }
    }
}
