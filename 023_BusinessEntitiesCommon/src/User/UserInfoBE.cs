namespace BusinessEntities.Common.User
{
    /// <summary>
    /// Entidad UserInfo con los datos del usuario autenticado
    /// </summary>
    public class AuthenticatedUserInfoBE : UserInfoBE
    {
        /// <summary>
        /// Gets or sets the Authentication Token.
        /// </summary>
        public string Token { get; set; }        
    }
    /// <summary>
    /// Entidad UserInfo con los datos del usuario autenticado
    /// </summary>
    public class UserInfoBE
    {
        /// <summary>
        /// Gets or sets the user's Profile Identifier.
        /// </summary>
        public string ProfId { get; set; }

        /// <summary>
        /// Gets or sets the user's profile description.
        /// </summary>
        public string ProfDescription { get; set; }

        /// <summary>
        /// Gets or sets the User Organizational Unit.
        /// </summary>
        public string UoId { get; set; }  

        /// <summary>
        /// Gets or sets the Organizational Unit description.
        /// </summary>      
        public string OrgUoDescription { get; set; }

        /// <summary>
        /// Gets or sets the Organization Identifier.
        /// </summary>
        public string OrgId { get; set; }

        /// <summary>
        /// Gets or sets the Organization description.
        /// </summary>
        public string OrgDescription { get; set; }

        /// <summary>
        /// Gets or sets the user LanguageId.
        /// </summary>
        public string LanguageId { get; set; }       
    }
}
