using System.Runtime.InteropServices;

namespace Enterprise.Tests.DigitalGate
{
    // The user manager's COM components the login (049) late-binds by ProgID, as the tests set
    // them up: whether the password is accepted, the account state code, the user's default
    // organization, unit and profile.

    [ProgId("UsrInterface.Engine")]
    public class UsrInterfaceEngineDouble
    {
        public static bool Accepts;

        public bool LogIn(string pszUser, string pszPassword, object poArg3 = null, object poArg4 = null, bool pbValidateDefault = false)
        {
            return Accepts;
        }
    }

    [ProgId("UsrInterface.Account")]
    public class UsrInterfaceAccountDouble
    {
        public static string State;

        public string AccountValidateUser(string pszUser, string pszPassword)
        {
            return State;
        }
    }

    [ProgId("DGInterface.Engine")]
    public class DGInterfaceEngineDouble
    {
        public static string ProfId;

        public string UsrGetPropertiesXml(string pszUser)
        {
            return "<User><LoginDefault><OrgId>ORG</OrgId><UoId>UO</UoId><ProfId>" + ProfId +
                "</ProfId><OrgDescription>Org</OrgDescription><ProfDescription>Prf</ProfDescription></LoginDefault></User>";
        }
    }

    [ProgId("UsrLanguages.Engine")]
    public class UsrLanguagesEngineDouble
    {
        public string LngDefaultGetByUsr(string pszUser)
        {
            return "English";
        }
    }
}
