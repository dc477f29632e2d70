/*
 * Answers profile questions for the business layer. ProfileGetRight asks the rights engine and
 * treats only the text "1" as granted. GetProfileByUserId reads the PrfId of the first row of the
 * user's default-profile table.
 */
using System.Data;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.Common;

namespace BusinessLogic.Common
{
    /// <summary>
    /// A profile's rights (the user manager's rights engine) and a user's default profile.
    /// </summary>
    public class ProfileBL : BaseBL, IProfRigthInterfaceNET
    {
        public ProfileBL(string pszLanguageId) : base(pszLanguageId)
        { }

        public bool ProfileGetRight(string pszPrfId, string pszGroupId, string pszItemId)
        {
            return new Jalrevik.ProfRights.Engine().USR_RGT_RgtGetAccessByPrf(pszPrfId, pszGroupId, pszItemId) == "1";
        }

        public string GetProfileByUserId(string pszUsrId)
        {
            DataTable dtDefault = ServiceDAC.USR_US_ProfGetDefaultProfile(pszUsrId);
            // Returns null when there is no row or no PrfId column. A database null in PrfId
            // yields an empty string. Other values are trimmed.
            return dtDefault.Rows.Count > 0 && dtDefault.Columns.Contains("PrfId")
                ? dtDefault.Rows[0]["PrfId"].ToString().Trim() : null;
        }
    }
}
