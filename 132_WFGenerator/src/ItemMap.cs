/*
 * Holds a WF and Jalrevik string pair; Engine casts incoming arguments to it before XML
 * serialization.
 */
using System.EnterpriseServices;

namespace WFGenerator
{

   public interface IItemMap
   {
        string WF { get;set; }   
        string Jalrevik { get;set; }
    }

    [Transaction(TransactionOption.NotSupported)]

    public class ItemMap : ServicedComponent,IItemMap
    {
        public string WF { get; set; }
        public string Jalrevik { get; set; }
    }

}
