/*
 * Response to GetDefaultLanguage holding one Language contract. Nothing here initializes it, so it
 * stays null unless assigned. GetDescripcion returns the class name.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]

    public class GetDefaultLanguageResponse : ResponseBase
    {
        #region [ -- Response Attributes -- ]

        [MessageBodyMember(Order = 0)]

        public Language Language { get; set; }

        #endregion

        public override string GetDescripcion()
        {
            return "GetDefaultLanguageResponse";
        }
    }
}
