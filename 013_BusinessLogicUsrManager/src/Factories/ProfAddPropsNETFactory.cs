/*
 * Assembles a ProfAddPropsBL: a new ProfAddPropsNET gets a new Jalrevik.ProfAddProps.Engine as
 * ProfAddProps, then it is combined with a fresh ProfRightsBL and the language id.
 */
using BusinessLogic.UsrManager;
using Jalrevik.ProfAddProps;

namespace BusinessLogic.UsrManager.Factories
{
    public static class ProfAddPropsNETFactory
    {
        public static ProfAddPropsBL CreateProfAddProps(string pszLanguageId)
        {
            ProfAddPropsNET _ProfAddPropsNET = new ProfAddPropsNET();

            _ProfAddPropsNET.ProfAddProps = new Jalrevik.ProfAddProps.Engine();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new ProfAddPropsBL(pszLanguageId, _ProfAddPropsNET, _ProfRightsBL);
        }
    }
}
