/*
 * Exception whose parameterless constructor takes its message from the resource string
 * InvalidQueueObjectException_DefaultMessage and adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Elrevio.LorneZa.Libraries.gMSGQ.Common.Exceptions {
    [Serializable()]
    [DataContract]
	public class InvalidQueueObjectException : Exception{
        public InvalidQueueObjectException()
            : base(Elrevio.LorneZa.Libraries.gMSGQ.Common.Resources.GlobalResources.InvalidQueueObjectException_DefaultMessage) { }
	}
}
