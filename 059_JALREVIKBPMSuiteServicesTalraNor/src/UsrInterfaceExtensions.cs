using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    /// <summary>
    /// UsrCheckPassword, which PDGS calls on the user-manager engine (105) and which that engine
    /// does not hold: the user's stored password is the shielded form UsrAdd writes, so the given
    /// one is shielded the same way and compared.
    /// </summary>
    internal static class UsrInterfaceExtensions
    {
        public static bool UsrCheckPassword(this Jalrevik.UsrInterface.Engine poEngine, string pszUsrId, string pszUsrPwd)
        {
            Users oUsers = poEngine.UsrGetOneUser(pszUsrId);
            return oUsers != null && oUsers.Count > 0 &&
                oUsers[0].UsrPwd == JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData(pszUsrPwd).Trim();
        }
    }
}
