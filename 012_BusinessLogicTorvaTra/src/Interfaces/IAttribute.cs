/*
 * Contract for reading an attribute of a transaction: its value as a string, its content type, or
 * a value shaped by an extended data type.
 */
using BusinessEntities.TorvaTra.Instance;
using BusinessEntities.BusinessProcess.Function;

namespace BusinessLogic.TorvaTra.Interfaces
{
    public interface IAttribute
    {   
        string AttributeGetValue(long plTrxId, string pszAtrId, PackageBE pPackage);
        string AttributeGetContentType(long plTrxId, string pszAtrId, PackageBE pPackage);
        object AttributeGetValueExtended(long plTrxId, string pszAtrId, AttributeExtValDataType pExtValDataType, PackageBE pPackage);   
    }
}
