using System;
using System.Collections.Generic;

namespace Jalrevik.ToolsInterface
{
    /// <summary>
    /// Group node for the tree view. Being a struct, it is copied on assignment, so changing an
    /// item taken from a list does not change the item stored in that list; the lists inside it are
    /// shared references.
    /// </summary>
    [Serializable]
    public struct ADGroup 
    {
        #region Variables miembro

        // El código del grupo.
        private int m_iId;

        // Estado de selección del grupo (en el treeview)
        private bool m_bSelected;

        // El nombre fantasía del grupo.
        private string m_szName;

        // El nombre sugerido del grupo.
        private string m_szSugestedName;

        // La lista de miembros de este grupo.
        private List<ADMember> m_lstMember;

        // La lista de usuarios que pertenecen a este grupo.
        private List<ADUser> m_lstUsers;

        /// <summary>
        /// Tree expansion state is kept as text rather than as a bool.
        /// </summary>
        private string m_Expanded;

        /// <summary>
        /// Image reference for the tree node, kept as text.
        /// </summary>
        private string m_Image;

        #endregion

        #region Propiedades

        /// <summary>
        /// Indica o establece el Id del Grupo. Nunca se actualiza en BD.
        /// </summary>
        public int Id
        {
            get
            {
                return m_iId;
            }
            set
            {
                m_iId = value;
            }
        }

        /// <summary>
        /// Indica o establece el estado de selección del grupo en el treeview.
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_bSelected;
            }
            set
            {
                m_bSelected = value;
            }
        }

        /// <summary>
        /// Indica o establece el nombre del grupo.
        /// </summary>
        public string Name
        {
            get
            {
                return m_szName;
            }
            set
            {
                m_szName = value;
            }
        }

        /// <summary>
        /// Indica o establece el nombre sugerido del grupo.
        /// </summary>
        public string SugestedName
        {
            // The property name keeps the "Sugested" spelling; renaming it would change the
            // serialized member name.
            get
            {
                return m_szSugestedName;
            }
            set
            {
                m_szSugestedName = value;
            }
        }

        /// <summary>
        /// Indica o establece la lista de miembros del grupo.
        /// </summary>
        public List<ADMember> Member
        {
            // Null unless it has been set; a default struct holds no list.
            get
            {
                return m_lstMember;
            }
            set
            {
                m_lstMember = value;
            }
        }

        /// <summary>
        /// Indica o establece la lista de usuarios del grupo.
        /// </summary>
        public List<ADUser> Users
        {
            get
            {
                return m_lstUsers;
            }
            set
            {
                m_lstUsers = value;
            }
        }
        /// <summary>
        /// Indica o establece el estado de expansión del grupo.
        /// </summary>
        public string Expanded
        {
            get
            {
                return m_Expanded;
            }
            set
            {
                m_Expanded = value;
            }
        }
        /// <summary>
        /// Indica o establece la imagen del grupo.
        /// </summary>
        public string Image
        {
            get
            {
                return m_Image;
            }
            set
            {
                m_Image = value;
            }
        }


        #endregion
    }

    /// <summary>
    /// Struct holding a single member name; the default value has a null name.
    /// </summary>
    [Serializable]
    public struct ADMember
    {
        #region Variables miembro

        // El usuario miembro
        private string m_szName;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor de la clase ADMember
        /// </summary>
        /// <param name="pszName">El usuario miembro</param>
        public ADMember(string pszName)
        {
            m_szName = pszName;
        }

        #endregion

        #region Propiedades

        public string Name
        {
            get
            {
                return m_szName;
            }
            set
            {
                m_szName = value;
            }
        }
        #endregion
        

       
    }

    /// <summary>
    /// User node for the tree view. Being a struct, a copy taken from a list must be written back
    /// for changes such as Selected to stay.
    /// </summary>
    [Serializable]
    public struct ADUser
    {
        #region Variables miembro

        // Nombre de usuario.
        private string m_szUsername;

        // Nombre del usuario.
        private string m_szFirstName;

        // Apellidos del usuario.
        private string m_szLastName;

        // El mail del usuario.
        private string m_szMail;

        // El código del usuario. Nunca se actualiza en BD.
        private int m_iId;

        // Estado de selección del usuario (en el treeview)
        private bool m_bSelected;

        #endregion

        #region Propiedades

        /// <summary>
        /// Indica o establece el Id del Usuario. Nunca se actualiza en BD.
        /// </summary>
        public int Id
        {
            // The default value is 0 when no id has been set.
            get
            {
                return m_iId;
            }
            set
            {
                m_iId = value;
            }
        }

        /// <summary>
        /// Indica o establece el estado de selección del usuario en el treeview.
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_bSelected;
            }
            set
            {
                m_bSelected = value;
            }
        }

        /// <summary>
        /// Indica o establece el nombre de usuario.
        /// </summary>
        public string Username
        {
            get
            {
                return m_szUsername;
            }
            set
            {
                m_szUsername = value;
            }
        }

        /// <summary>
        /// Indica o establece el nombre del usuario.
        /// </summary>
        public string FirstName
        {
            get
            {
                return m_szFirstName;
            }
            set
            {
                m_szFirstName = value;
            }
        }

        /// <summary>
        /// Indica o establece los apellidos del usuario.
        /// </summary>
        public string LastName
        {
            get
            {
                return m_szLastName;
            }
            set
            {
                m_szLastName = value;
            }
        }

        /// <summary>
        /// Indica o establece el mail del usuario.
        /// </summary>
        public string Mail
        {
            get
            {
                return m_szMail;
            }
            set
            {
                m_szMail = value;
            }
        }

        #endregion
    }
}
