/*
 * Wraps a ProfRightsNET, whose ProfRigthInterface is set to a new Jalrevik.ProfRights.Engine, in a
 * ProfRightsBL; each of the other factories calls this.
 */
using BusinessLogic.UsrManager;

namespace BusinessLogic.UsrManager.Factories
{
    public static class ProfRigthsNETFactory
    {
        public static ProfRightsBL CreateProfRights ()
        {
            ProfRightsNET _ProfRightsNET = new ProfRightsNET();

            _ProfRightsNET.ProfRigthInterface = new Jalrevik.ProfRights.Engine();

            return new ProfRightsBL(_ProfRightsNET);
        }
    }
}
