/*
 * Contract for storing an ExtPropCollection of extended properties under either a profile id or a
 * user id.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IProfAddProps
    {
        void AddPropsSetByProf(string pProfId, ExtPropCollection pExtPropsCollection);

        void AddPropsSetByUser(string pUserId, ExtPropCollection pExtPropsCollection);
    }
}
