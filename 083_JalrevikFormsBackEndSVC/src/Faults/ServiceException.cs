using System.Runtime.Serialization;

namespace Jalrevik.Forms.BackEnd.SVC.Faults
{
    /// <summary>
    /// Fault detail of the operations that declare it: a code the designer switches on
    /// (TABLESNOTFOUND, BADLOGIN, DEPLOYNOGENERADO, ...) and a message.
    /// </summary>
    [DataContract]
    public class ServiceException
    {
        public ServiceException(string pszCode, string pszMessage)
        {
            Code = pszCode;
            Message = pszMessage;
        }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
