/*
 * Exposes user management operations (add, delete, update properties, list, fetch one,
 * organization/unit/profile lookups and default login settings) over an injected IUsrInterface
 * backend. Each public method except UsrGetOneUser first asks ProfRightsBL whether the given
 * profile holds the "USR"/"Login" right. When it does not, the method throws
 * PermissionDeniedException with a localized message from the base class. Caller-side UserBE and
 * VerticalBE objects are converted by UsrInterfaceTranslator into the User, Users and Verticals
 * entities the backend takes, and backend DataTables or Users collections are converted back.
 * GetUsers picks between the full list and a per-user list by profile name, and the three-argument
 * UsrAdd reuses it to reject an id that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessEntities.UsrManager.UserOrgUo;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.UsrManager.Exceptions;
using BusinessLogic.UsrManager.Interfaces;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;

namespace BusinessLogic.UsrManager
{
    public class UsrInterfaceBL : BaseBL 
    {
        #region "Variables Privadas"
        /// <summary>
        /// Backend that performs the actual storage operations; assigned only by the constructors
        /// and never replaced afterwards.
        /// </summary>
        private Interfaces.IUsrInterface m_oUsrInterface;
        /// <summary>
        /// Rights checker consulted before each backend call; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private ProfRightsBL m_oProfRightsBL = null;
        #endregion "Variables Privadas"

        #region "Constructores"
        /// <summary>
        /// Leaves both collaborators null, and every other method here dereferences at least
        /// m_oUsrInterface.
        /// </summary>
        public UsrInterfaceBL() { }
      
        public UsrInterfaceBL(string pszLanguageId,
                              Interfaces.IUsrInterface poUsrInterface)
            : base(pszLanguageId)
        {
            m_oUsrInterface = poUsrInterface;          
            // The rights checker comes from the factory here, while the three-argument constructor
            // lets the caller pass its own instance instead.
            m_oProfRightsBL = Factories.ProfRigthsNETFactory.CreateProfRights();
        }

        public UsrInterfaceBL(string pszLanguageId,
                              Interfaces.IUsrInterface poUsrInterface,
                              ProfRightsBL poProfRightsBL)
            : base(pszLanguageId)
        {
            m_oUsrInterface = poUsrInterface;
            m_oProfRightsBL = poProfRightsBL;
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object; it drops the two references
        /// and releases nothing else.
        /// </summary>
        ~UsrInterfaceBL()
        {
            m_oUsrInterface = null;
            m_oProfRightsBL = null;
        }
        #endregion "Constructores"

        #region "UsrAdd"
        /// <summary>
        /// Adiciona un usuario
        /// </summary>  
        /// <param name="pUserBE"></param>
        public void UsrAdd(string pUsrProfile,
                           UserBE pUserBE)
        {
            Users oUsersBE = null;
            User oUserBE = null;

            try
            {
                // The same profile/"USR"/"Login" triple guards every method that checks rights, so
                // changing the required right means editing each call.
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    // The backend's UsrAdd takes a Users collection, so the single translated user
                    // is wrapped in a one-element collection.
                    oUserBE = Translators.UsrInterfaceTranslator.TranslateUser(pUserBE);
                    oUsersBE = new Users();
                    oUsersBE.Add(oUserBE);

                    m_oUsrInterface.UsrAdd(oUsersBE);
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace, and the
                // finally block still runs on both the success path and the error path.
                throw;
            }
            finally
            {
                oUsersBE = null;
                oUserBE = null;
            }
        }

        /// <summary>
        /// Adiciona un usuario
        /// </summary>  
        /// <param name="pUserBE"></param>
        /// <param name="pListVerticalBE"></param>
        public void UsrAdd(string pUsrProfile,
                           UserBE pUserBE,
                           List<VerticalBE> pListVerticalBE)
        {
            Users oUsersBE = null;
            User oUserBE = null;
            Verticals oVerticalBE = null;
           
            try
            {
                // The duplicate check runs before the rights check and passes "SUPERADMIN" instead
                // of pUsrProfile. GetUsers therefore takes the UsrGetAll branch, and the rights
                // check made inside it is for the SUPERADMIN profile. A null pUserBE throws
                // NullReferenceException here, before anything is added.
                if (ValidarExistenciaUsuario(pUserBE.UsrId, "SUPERADMIN"))
                {
                    throw new UserAlreadyExistsException(this.GetString("UserAlreadyExistsException"));
                }

                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile, "USR", "Login"))
                {
                    oUserBE = Translators.UsrInterfaceTranslator.TranslateUser(pUserBE);
                    // The whole vertical list is translated into one Verticals object and sent
                    // with the user in a single backend call.
                    oVerticalBE = Translators.UsrInterfaceTranslator.TranslateToVerticals(pListVerticalBE);

                    oUsersBE = new Users();
                    oUsersBE.Add(oUserBE);

                    m_oUsrInterface.UsrAdd(oUsersBE, oVerticalBE);
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                oUsersBE = null;
                oUserBE = null;
                oVerticalBE = null;
            }
        }

        #endregion "UsrAdd"

        #region "UsrDelete"
        /// <summary>
        /// Elimina un usuario
        /// </summary>           
        /// <param name="pUsrId"></param>
        public void UsrDelete(string pUsrId,
                              string pUsrProfile)
        {
            // Unlike its siblings this method has no try block, but the behaviour is the same
            // because those blocks only rethrow.
            if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                          "USR",
                                                          "Login"))
            {
                m_oUsrInterface.UsrDelete(pUsrId);
            }
            else
            {
                throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
            }
        }
        #endregion "UsrDelete"

        #region "UsrUpdate"

        /// <summary>
        /// Actualiza usuario (nombres, apellidos, email, genero, password)
        /// </summary>      
        /// <param name="pUserBE"></param>       
        /// <returns></returns>
        public UserBE UsrUpdateProperties(UserBE pUserBE,
                                          string pUsrProfile)
        {
            User oUserBE = null;
            Users oUsersBE = null;

            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                              "USR",
                                                              "Login"))
                {
                    oUserBE = Translators.UsrInterfaceTranslator.TranslateUser(pUserBE);
                    oUsersBE = new Users();
                    oUsersBE.Add(oUserBE);

                    // The backend is handed the one-element collection; its returned collection
                    // replaces oUsersBE but is not translated back.
                    oUsersBE = m_oUsrInterface.UsrUpdateProperties(oUsersBE);
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }

                // The caller receives its own pUserBE object, unchanged by this method.
                return pUserBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                oUserBE = null;
                oUsersBE = null;
            }
        }
        #endregion "UsrUpdate"

        #region "UsrGet"

        public List<UserBE> UsrGetAll(string pUsrProfile)
        {
            List<UserBE> oListUsersBE = null;
            System.Data.DataTable oDtUsers = null;
            
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                              "USR",
                                                              "Login"))
                {
                    oDtUsers = m_oUsrInterface.UsrGetAll();
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }

                // A null table or one with zero rows leaves oListUsersBE null, so callers get null
                // rather than an empty list.
                if (oDtUsers != null && oDtUsers.Rows.Count > 0)
                {
                    oListUsersBE = Translators.UsrInterfaceTranslator.TraslateToListUsers(oDtUsers);
                }
                  
                return oListUsersBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The return value was already captured before this finally block runs, so
                // clearing the local does not change what the caller receives.
                oListUsersBE = null;
                oDtUsers = null;
            }
        }

        public List<UserBE> UsrGetAllByUser(string pUsrId, 
                                            string pUsrProfile)
        {
            List<UserBE> oListUsersBE = null;
            System.Data.DataTable oDtUsers = null;
           
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                              "USR",
                                                              "Login"))
                {
                    // Which users count as belonging to pUsrId is decided entirely by the
                    // backend's UsrGetAllByUser.
                    oDtUsers = m_oUsrInterface.UsrGetAllByUser(pUsrId);

                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }

                if (oDtUsers != null && oDtUsers.Rows.Count > 0)
                {
                    oListUsersBE = Translators.UsrInterfaceTranslator.TraslateToListUsers(oDtUsers);
                }
                // As in UsrGetAll, an empty or null table makes this return null.
                return oListUsersBE;
            }
            catch
            {
                throw;
            }
            finally
            {

                oListUsersBE = null;
                oDtUsers = null;
            }
        }

        public List<UserBE> GetUsers(string pUsrId,
                                     string pUsrProfile)
        {
            List<UserBE> oListUsersBE = null;
            try
            {
                // Trim and ToUpper make " superAdmin " match as well. A null profile throws
                // NullReferenceException before any rights check, and every other profile gets the
                // per-user list.
                if (pUsrProfile.Trim().ToUpper() == "SUPERADMIN")
                {
                    oListUsersBE = this.UsrGetAll(pUsrProfile);
                }
                else
                {
                    oListUsersBE = this.UsrGetAllByUser(pUsrId, pUsrProfile);
                }

                return oListUsersBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                oListUsersBE = null;
            }
        }

        /// <summary>
        /// Consulta un usuario
        /// </summary>        
        /// <param name="pUsrId"></param>
        /// <returns></returns>
        public UserBE UsrGetByUser(string pUsrId,
                                   string pUsrProfile)
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.User oUser = null;
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users oInUsers = null;
            UserBE oUserBE = null;
            Boolean UsuarioActivo;

            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                              "USR",
                                                              "Login"))
                {
                    // Only the first element of the returned collection is used, and any further
                    // entries are ignored.
                    oInUsers = m_oUsrInterface.UsrGetOneUser(pUsrId);
                    if (oInUsers != null &&
                        oInUsers.Count > 0)
                    {
                        oUser = oInUsers[0];
                    }

                    if (oUser != null)
                    {
                        // A second backend call checks whether the user is active. An inactive
                        // user yields null exactly like a missing one, so callers cannot tell the
                        // two cases apart.
                        UsuarioActivo = m_oUsrInterface.UsrGetOneUserState(oUser.UsrId);
                        if (UsuarioActivo)
                        {
                            oUserBE = Translators.UsrInterfaceTranslator.TranslateUser(oUser);
                        }
                    }
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }

                return oUserBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                oUser = null;
                oInUsers = null;
                oUserBE = null;
            }
        }

        public List<BusinessEntities.UsrManager.OrgUoProf.OrgUoProfBE> UsrGetOrgUoProfByUser(string pUsrId,
                                                                                             string pUsrProfile)
        {
            List<BusinessEntities.UsrManager.OrgUoProf.OrgUoProfBE> oListOrgUoProfBE = null;
            System.Data.DataTable oDtOrgUoProf = null;
              
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                              "USR",
                                                              "Login"))
                {
                    // Only the first table of the returned set is read, and indexing throws if the
                    // set contains no tables.
                    oDtOrgUoProf = m_oUsrInterface.UsrGetAllOrgUoProfByUser(pUsrId).Tables[0];
                    if (oDtOrgUoProf != null && oDtOrgUoProf.Rows.Count > 0)
                    {
                        // An empty table leaves the result null, the same convention the user
                        // lists follow.
                        oListOrgUoProfBE = Translators.UsrInterfaceTranslator.TraslateToListOrgUoProfs(oDtOrgUoProf);
                    }
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }

                return oListOrgUoProfBE;
            }
            catch
            {
                throw;
            }
            finally
            {
                oListOrgUoProfBE = null;
                oDtOrgUoProf = null;
            }
        }
        
        #endregion "UsrGet"

        #region "Métodos Privados"
        /// <summary>
        /// Returns true only when the list is non-null and holds an entry whose UsrId equals pUsrId
        /// by exact, case-sensitive string comparison.
        /// </summary>
        private Boolean  ValidarExistenciaUsuario(string pUsrId,
                                                     string pUsrProfile)
        {
            // Any PermissionDeniedException raised inside GetUsers propagates out of the calling
            // UsrAdd.
            List<UserBE> oListUsersBE = GetUsers(pUsrId, pUsrProfile);
            return oListUsersBE != null && oListUsersBE.Any(x => x.UsrId == pUsrId);
        }

        /// <summary>
        /// Unlike UsrGetByUser, this method performs no rights check and no active-state check; it
        /// returns the first matching user translated, or null.
        /// </summary>
        public UserBE UsrGetOneUser(string pUsrId)
        {
            JALREVIK.BPMSuite.Common.Entities.UserManagerUser.User oJalrevikUserBE = null;
            BusinessEntities.UsrManager.UserOrgUo.UserBE oUserBE = null;

            Users oInUsers = this.m_oUsrInterface.UsrGetOneUser(pUsrId);
            if (oInUsers != null && oInUsers.Count > 0)
            {
                oJalrevikUserBE = oInUsers[0];
            }

            if (oJalrevikUserBE != null)
            {
                oUserBE = Translators.UsrInterfaceTranslator.TranslateUser(oJalrevikUserBE);
            }
            
            return oUserBE;
        }

        /// <summary>
        /// Actualizar el perfil , organización y unidad operativa predeterminado
        /// </summary>
        /// <param name="pOrgId"></param>
        /// <param name="pUoId"></param>
        /// <param name="pProfId"></param>
        /// <param name="pUsrId"></param>
        /// <param name="pUsrProfile"></param>
        public void UsrSetLoginDefault(string pOrgId,
                                             string pUoId,
                                             string pProfId,
                                             string pUsrId,
                                             string pUsrProfile)
        {               
            // The catch only rethrows, and no finally block is needed because there are no locals
            // to clear.
            try
            {
                if (m_oProfRightsBL.USR_RGT_RgtGetAccessByPrf(pUsrProfile,
                                                           "USR",
                                                           "Login"))
                {                   
                    // The arguments are forwarded in the order organization, operating unit,
                    // profile, user, which differs from this method's parameter order only in that
                    // pUsrProfile is dropped.
                    m_oUsrInterface.UsrSetLoginDefault(pOrgId, pUoId, pProfId, pUsrId);
                }
                else
                {
                    throw new PermissionDeniedException(this.GetString("PermissionDenied_ExecuteFunction"));
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion "Métodos Privados"
    }
}
