/*
 * Abstract message contract: every derived request inherits TrxID as body member 0.
 */
using System;
using System.ServiceModel;

namespace ServiceInterface.TorvaTra.Bases
{
    [MessageContract]
    public abstract class RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public long TrxID { get; set; }

        public abstract String GetDescripcion();
    }
}
