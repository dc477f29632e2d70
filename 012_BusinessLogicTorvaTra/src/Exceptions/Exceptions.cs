/*
 * Defines three business-logic exceptions, each passing its description to BaseException and
 * overriding Code with a fixed identifier string that names the error apart from the description
 * text. With no access modifier the classes are internal, so code outside this assembly cannot
 * name these types directly.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.TorvaTra.Exceptions
{
    class ServiceManagerNotConfiguredException : BaseException
    {
        public ServiceManagerNotConfiguredException(string pszDescription) : 
            base(pszDescription)
        { 
        }

        /// <summary>
        /// Same value for every instance, whatever description was given.
        /// </summary>
        public override string Code
        {
            get
            {
                return "ServiceManagerNotConfigured";
            }
        }


    }

    class DocumentNotExistsException : BaseException
    {
        public DocumentNotExistsException(string pszDescription) :
            base(pszDescription)
        {
        }

        public override string Code
        {
            get
            {
                return "DocumentNotExists";
            }
        }


    }

    class TrxIdNotFoundException : BaseException
    {
        public TrxIdNotFoundException(string pszDescription) :
            base(pszDescription)
        {
        }

        public override string Code
        {
            get
            {
                return "TrxIdNotFound";
            }
        }


    }
}
