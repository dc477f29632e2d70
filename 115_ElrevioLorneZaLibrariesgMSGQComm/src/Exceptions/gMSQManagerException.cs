/*
 * Manager exception: the parameterless constructor uses a generic message from GlobalResources,
 * while the string constructor passes the caller's text straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Elrevio.LorneZa.Libraries.gMSGQ.Common.Exceptions {
	[Serializable()]
	[DataContract]
	public class gMSQManagerException : Exception {
        public gMSQManagerException()
            : base(Elrevio.LorneZa.Libraries.gMSGQ.Common.Resources.GlobalResources.gMSGQanagerException_GenericMessage) { }
		public gMSQManagerException(String message) : base(message) { }
	}
}
