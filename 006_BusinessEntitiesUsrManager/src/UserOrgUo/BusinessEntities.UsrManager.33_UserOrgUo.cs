/*
 * Data holders for a user record and what it links to: a UserBE carries profile fields, binary
 * data and lists of OrgBE and VerticalBE, and each OrgBE carries its own list of UnidOperBE.
 * UnidOperOrgBE is a flat variant of UnidOperBE that adds one more description. No class has
 * logic, so every list and array stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities.UsrManager.UserOrgUo
{
    public class OrgBE
    {
        public string OrgId { get; set; }
        public string OrgDescription { get; set; }
        public string UsrIdParent { get; set; }
        public List<UnidOperBE> ListUnidOperBE { get; set; }
    }

    public class UnidOperBE
    {
        public string UoDescription { get; set; }
        public string UoId { get; set; }
    }

    public class UnidOperOrgBE
    {
        public string UoDescription { get; set; }
        public string UoId { get; set; }
        public string OrgUoDescription { get; set; }
    }

    public class UserBE
    {
        /// <summary>
        /// Local and UTC times are separate properties for both the date and the last update, and
        /// nothing here keeps either pair consistent, so each value must be set on its own.
        /// </summary>
        public DateTime UsrDate { get; set; }
        public DateTime UsrDateUtc { get; set; }
        public byte[] UsrDefinition { get; set; }
        public string UsrEMail { get; set; }
        public string UsrFirstName { get; set; }
        public string UsrGender { get; set; }
        public string UsrId { get; set; }
        public string UsrLastName { get; set; }
        public DateTime UsrLastUpdate { get; set; }
        public DateTime UsrLastUpdateUtc { get; set; }
        public string UsrPicContentType { get; set; }
        public byte[] UsrPicture { get; set; }
        public string UsrPwd { get; set; }
        public List<OrgBE> ListOrgBE { get; set; }
        public List<VerticalBE> ListVerticalBE { get; set; }        
        public string UsrValidate { get; set; }
    }

    public class VerticalBE
    {
        public string Description { get; set; }
        public string Id { get; set; }
        public string UserType { get; set; }
        public string UserSecondaryProfile { get; set; }
        public string Name { get; set; }
    }
}
