/*
 * Holds only the int PkgId that serves as the Package of an InstFunction.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class FncPackage
    {
        #region Public Properties

        [DataMember()]
        public int PkgId { get; set; }

        #endregion
    }
}
