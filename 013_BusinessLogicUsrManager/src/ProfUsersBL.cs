using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using BusinessLogic.UsrManager.Translators;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Exceptions;
using BusinessEntities.UsrManager.ProfAddProp;
using BusinessLogic.UsrManager.Interfaces;
using ResourceAccess.UsrManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;

namespace BusinessLogic.UsrManager
{
    /// <summary>
    /// Define la clase que contiene los metodos que permiten la manipulación de 
    /// los datos de los usuarios por perfil.
    /// Se accede a través de las interfaces definidas en 
    /// el Namespace  BusinessLogic.UsrManager.Interfaces
    /// </summary>
    public class ProfUsersBL : BaseBL
    {

        private IProfUsers m_IProfUsers;
        private ProfRightsBL m_oProfRightsBL;


        /// <summary>
        /// Constructor de la Clase ProfUsersBL la cual permite
        /// obtener los usuarios por perfil
        /// </summary>
        public ProfUsersBL()
        { }

        /// <summary>
        /// Constructor de la Clase ProfUsersBL la cual permite
        /// obtener los usuarios por perfil
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIProfUsers">Interfaz de usuarios por Perfil</param>
        public ProfUsersBL(string pszLanguageId, IProfUsers poIProfUsers)
            : base(pszLanguageId)
        {
            this.m_IProfUsers = poIProfUsers;
            this.m_oProfRightsBL = Factories.ProfRigthsNETFactory.CreateProfRights();
        }

        /// <summary>
        /// Constructor de la Clase ProfUsersBL la cual permite
        /// obtener los usuarios por perfil
        /// </summary>
        /// <param name="pszLanguageId">Lenguage del Recurso</param>
        /// <param name="poIProfUsers">Interfaz de usuarios por Perfil</param>
        /// <param name="poProfRightsBL"> Interfaz de accesso a derechos de perfiles</param>
        public ProfUsersBL(string pszLanguageId, IProfUsers poIProfUsers, ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            this.m_IProfUsers = poIProfUsers;
            this.m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Método destructor de la clase, el mismo se encarga de liberar la memoria
        /// utilizada por las instancias de los objetos .NET utilizados en la clase
        /// </summary>
        ~ProfUsersBL()
        {
            this.m_IProfUsers = null;
            this.m_oProfRightsBL = null;
        }

        /// <summary>
        /// Permite asociar usuarios a un perfil
        /// </summary>
        /// <param name="pProfId">Id del Perfil</param>
        /// <param name="pUsrId">Id del usuario</param>
        /// <param name="pUsrPrfId">Id del Perfil del usuario</param>
        /// <param name="pUnAssignedUsers">Usuarios para desasignar al perfil</param>
        /// <param name="pAssignedUsers">Usuarios para asignar al perfil</param>
        /// <param name="pAssignedVerticals">Verticales para asignar al perfil</param>
        /// <param name="pUnAssignedVerticals">Verticales para desasignar al perfil</param>
        /// <param name="pszLanguage">Idioma</param>
        public void UsersAddToProfileVertical(string pProfId, string pUsrId, string pUsrPrfId,
            List<UserBE> pUnAssignedUsers, List<UserBE> pAssignedUsers, List<UserBE> pAssignedVerticals, 
            List<UserBE> pUnAssignedVerticals, string pszLanguage)
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection pNotAssignedUsersCol = null;
            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection pAssignedUsersCol = null;
            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection pNotAssignedVerticalsCol = null;
            JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection pAssignedVerticalsCol = null;


            try
            {
                if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
                {
                    //Validar que un usuario pertenezca a una Organizacion-UO
                    ValidateOrgByUser(pUsrId, pProfId, pUnAssignedUsers);
                    ValidateOrgByUser(pUsrId, pProfId, pAssignedUsers);
                    ValidateOrgByUser(pUsrId, pProfId, pAssignedVerticals);
                    ValidateOrgByUser(pUsrId, pProfId, pUnAssignedVerticals);

                    //Translado de lista a entidad de negocios para creacion de capa de datos
                    pNotAssignedUsersCol = ProfUsersTranslator.TranslateToUserCollection(pUnAssignedUsers);
                    pAssignedUsersCol = ProfUsersTranslator.TranslateToUserCollection(pAssignedUsers);
                    pNotAssignedVerticalsCol = ProfUsersTranslator.TranslateToUserCollection(pUnAssignedVerticals);
                    pAssignedVerticalsCol = ProfUsersTranslator.TranslateToUserCollection(pAssignedVerticals);


                    //Asociar Usuario y verticales a un perfil
                    m_IProfUsers.UsersAddToProfileVertical(pUsrPrfId, pNotAssignedUsersCol, pAssignedUsersCol,
                        pAssignedVerticalsCol, pNotAssignedVerticalsCol, pszLanguage);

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
                pNotAssignedUsersCol = null;
                pAssignedUsersCol = null;
                pNotAssignedVerticalsCol = null;
                pAssignedVerticalsCol = null;
            }
        }


        /// <summary>
        /// Validar que un usuario pertenezca a una Organizacion-UO
        /// </summary>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <param name="pPrfId">Id del Perfil</param>
        /// <param name="pListUserBE">Lista de usuario-Organización-UO</param>
        private void ValidateOrgByUser(string pUsrId, string pPrfId, List<UserBE> pListUserBE)
        {
            DataSet pdsOrgDataSet = null;
            string sOrgId = string.Empty;
            OrgDAC pOrgDAC = null;
            try
            {
                if (pListUserBE == null || pListUserBE.Count == 0)
                    return;

                foreach (UserBE oUserBE in pListUserBE)//Itera por cada usuario
                {
                    pOrgDAC = new OrgDAC();

                    //Obtiene las organizaciones a las que pertenece el usuario
                    if (pPrfId.Trim().ToUpper() == "SUPERADMIN")
                    {
                        pdsOrgDataSet = pOrgDAC.GetAll();
                    }
                    else
                    {
                        pdsOrgDataSet = pOrgDAC.GetOrgByUserId(pUsrId);
                    }
                    //Valida que el usuario que eta asignando los permisos pertenezca a la misma organización-UO
                    if (oUserBE.ListOrgBE != null && oUserBE.ListOrgBE.Count > 0 &&
                        pdsOrgDataSet != null && pdsOrgDataSet.Tables.Count > 0 && pdsOrgDataSet.Tables[0].Rows.Count > 0)
                    {

                        foreach (OrgBE oOrgBE in oUserBE.ListOrgBE) //Itera entre todaslas organizaciones a las que pertenece el usuario
                        {
                            sOrgId = oOrgBE.OrgId;
                            //si no encuentra el usuario-organización en la colección de organización para asignar/desasignar a perfil-vertical
                            //dispara la excepcion
                            if (pdsOrgDataSet.Tables[0].AsEnumerable().Where(p => p.Field<string>("OrgId") == sOrgId).Count() == 0)
                            {
                                throw new InvalidOrgException(GetString("InvalidOrganization"));
                            }

                        }
                    }

                }
            }
            catch
            {
                throw;
            }
            finally
            {
                pOrgDAC = null;
            }
        }

        /// <summary>
        /// Obtiene los usuarios asignados y no asignados a un perfil
        /// </summary>
        /// <param name="pProfId">Id del perfil</param>
        /// <param name="pProfIdFilter">Id del perfil a filtrar</param>
        /// <returns>Usuarios que pertenecen a un perfil en particular</returns>
        public List<UserBE> UsrByProf(string pProfId, string pProfIdFilter)
        {
            if (this.m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pProfId, "USR", "Login"))
            {
                return ProfUsersTranslator.TranslateToList(m_IProfUsers.UsrByProf(pProfIdFilter));
            }
            else
            {
                throw new PermissionDeniedException(GetString("PermissionDenied_ExecuteFunction"));
            }
        }

    }
}
