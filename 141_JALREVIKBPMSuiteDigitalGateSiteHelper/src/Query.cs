using System;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>
    /// The signed-in user's context that the DigitalGate pages keep in Session["Query"]: user,
    /// password, organization, operational unit, profile and language, decrypted from the
    /// query string the login sends.
    /// </summary>
    [Serializable]
    public class Query
    {
        public string UserID { get; set; }
        public string UserPwd { get; set; }
        public string ProfileID { get; set; }
        public string OperationalUnitID { get; set; }
        public string OrganizationID { get; set; }
        public string ProfileDescription { get; set; }
        public string OrgUoDescription { get; set; }
        public string OrganizationDescription { get; set; }
        public string LanguageID { get; set; }
    }
}
