using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.Common;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using BusinessLogic.UsrManager.Translators;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Define la clase que contiene los metodos que permiten la manipulación de 
    /// los datos de atributos adicionales, los mismos se relacionan a los Perfiles
    /// o a los usuarios.
    /// Se accede a través de las interfaces definidas en 
    /// el Namespace  BusinessLogic.UsrManager.Interfaces
    /// </summary>
    public class ProfAddPropsBL : BaseBL
    {
        private IProfAddProps m_IProfAddProps;
        private ProfRightsBL m_oProfRightsBL;


        /// <summary>
        /// Constructor de la Clase ProfAddProps la cual permite
        /// guardar valores de atributos en un perfil
        /// </summary>
        public ProfAddPropsBL()
        { }

        /// <summary>
        /// Constructor de la Clase ProfAddProps la cual permite
        /// guardar valores de atributos en un perfil
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIProfAddProps">Interfaz de propiedades en un perfil</param>
        public ProfAddPropsBL(string pszLanguageId, IProfAddProps poIProfAddProps)
            : base(pszLanguageId)
        {
            this.m_IProfAddProps = poIProfAddProps;
            this.m_oProfRightsBL = Factories.ProfRigthsNETFactory.CreateProfRights();
        }



        /// <summary>
        /// Constructor de la Clase ProfAddProps la cual permite
        /// guardar valores de atributos en un perfil
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIProfAddProps">Interfaz de propiedades en un perfil</param>
        /// <param name="poProfRightsBL"> Interfaz de accesso a derechos de perfiles</param>
        public ProfAddPropsBL(string pszLanguageId, IProfAddProps poIProfAddProps, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_IProfAddProps = poIProfAddProps;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~ProfAddPropsBL()
        {
            this.m_IProfAddProps = null;
            this.m_oProfRightsBL = null;
        }


        /// <summary>
        /// Permite guardar propiedades-valor en un perfil
        /// </summary>
        /// <param name="pProfId">Id de Perfil</param>
        /// <param name="pListExtPropBE">Lista de Propiedades adicionales</param>
        public void AddPropsSetByProf(string pProfId, List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection pExtPropCollection = null;
            try
            {
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    //Translado de lista a entidad de negocios para creacion de capa de datos
                    pExtPropCollection = PropUsersTranslator.TranslateToExtPropCollection(pListExtPropBE);

                    //Guardar Atributos a un Perfil
                    m_IProfAddProps.AddPropsSetByProf(pProfId, pExtPropCollection);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("PermissionDenied_ExecuteFunction"));
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                pExtPropCollection = null;
            }
        }


        /// <summary>
        /// Permite guardar propiedades-valor en un usuario
        /// </summary>
        /// <param name="pUserId">Id del Usuario</param>
        /// <param name="pProfId">Id de Perfil</param>
        /// <param name="pListExtPropBE">Lista de Propiedades adicionales</param>
        public void AddPropsSetByUser(string pUserId, string pProfId, List<ExtPropBE> pListExtPropBE)
        {
            ExtPropCollection pExtPropCollection = null;
            try
            {
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    //Translado de lista a entidad de negocios para creacion de capa de datos
                    pExtPropCollection = PropUsersTranslator.TranslateToExtPropCollection(pListExtPropBE);

                    //Guardar Atributos a un Usuario
                    m_IProfAddProps.AddPropsSetByUser(pUserId, pExtPropCollection);
                }
                else
                {
                    throw new PermissionDeniedException(GetString("PermissionDenied_ExecuteFunction"));
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                pExtPropCollection = null;
            }
        }

    }
}
