using BusinessLogic.Common;
using System.Data;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Define la clase que contiene los metodos que permiten añadir o actualizar 
    /// los usuarios en las unidades operativas
    /// </summary>
    public class UoUsersBL : BaseBL
    {

        private IUoUsers m_IUoUsers;
        private ProfRightsBL m_oProfRightsBL;


        /// <summary>
        /// Constructor de la Clase UoUsersBL. Permite añadir o editar usuarios en un UO
        /// </summary>
        public UoUsersBL()
        { }

        /// <summary>
        /// Constructor de la Clase UoUsersBL. Permite añadir o editar usuarios en un UO
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIUoUsers">Interfaz de añadir o editar usurios en un UO</param>
        public UoUsersBL(string pszLanguageId, IUoUsers poIUoUsers)
            : base(pszLanguageId)
        {
            this.m_IUoUsers = poIUoUsers;
            this.m_oProfRightsBL = Factories.ProfRigthsNETFactory.CreateProfRights();
        }
        /// <summary>
        /// Constructor de la Clase UoUsersBL. 
        /// Permite añadir o editar usuarios en una Unidad Operativa
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIUoUsers">Interfaz de añadir o editar usurios en un UO</param>
        /// <param name="poProfRightsBL"> Interfaz de accesso a derechos de perfiles</param>
        public UoUsersBL(string pszLanguageId, IUoUsers poIUoUsers, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_IUoUsers = poIUoUsers;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~UoUsersBL()
        {
            this.m_IUoUsers = null;
            this.m_oProfRightsBL = null;
        }



        /// <summary>
        /// Permite actualizar el estado de asignación de un usuario a un UO
        /// </summary>
        /// <param name="pProfId">Id de Perfil</param>
        /// <param name="pOrgId">Id de la Organización</param>
        /// <param name="pUoId">Id de la Unidad Operativa</param>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <param name="pActivo">Indca si el usuario está asignado o no al UO</param>
        public void UserAddToUo(string pProfId, string pOrgId, string pUoId, string pUsrId, bool pActivo)
        {
            try
            {
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    if (ValidateUsersIsAssignedToOrgUo(pOrgId, pUoId, pUsrId))
                    {
                        //Actualiza el estado de asignación del usuario a una UO
                        m_IUoUsers.UserUpdateToUo(pOrgId, pUoId, pUsrId, pActivo);
                    }
                    else
                    {
                        //Asigna el usuario a un UO
                        m_IUoUsers.UserAddToUo(pOrgId, pUoId, pUsrId, pActivo);
                    }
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

        }


        /// <summary>
        /// Validad que un usuario ya está asignado a una Organización y UO
        /// </summary>
        /// <param name="pOrgId">Id de la Organización</param>
        /// <param name="pUoId">Id del UO</param>
        /// <param name="pUsrId">Id del usuario</param>
        /// <returns>true:Si el usuario ya está asignado; false:No está asignado</returns>
        private bool ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId)
        {
            DataSet pdsData = null;
            try
            {
                pdsData = this.m_IUoUsers.ValidateUsersIsAssignedToOrgUo(pOrgId, pUoId, pUsrId);
                if (pdsData != null && pdsData.Tables.Count > 0 && pdsData.Tables[0].Rows.Count == 1)
                    return true;
                else
                    return false;
            }
            catch
            {
                throw;
            }
            finally
            {
                pdsData = null;
            }
        }


    }
}
