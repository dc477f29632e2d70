/*
 * Wires an OrgUoProfBL to the external user engine: a new Engine goes into a UsrInterfaceNET,
 * which becomes the business object's data source.
 */
namespace BusinessLogic.GeneralDomain.Factories
{
    using Jalrevik.UsrInterface;
    using BusinessLogic.GeneralDomain.InterfacesNET;

    public static class UsrInterfaceNETFactory
    {
        public static OrgUoProfBL Create(string pszLanguageId)
        {
            UsrInterfaceNET usrInterface = new UsrInterfaceNET();
            usrInterface.UsrInterface = new Jalrevik.UsrInterface.Engine();

            return new OrgUoProfBL(
                pszLanguageId,
                usrInterface);
        }
    }
}
