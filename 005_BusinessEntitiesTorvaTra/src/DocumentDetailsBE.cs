/*
 * Declares an internal, empty document-details type with only a parameterless constructor.
 */
using System.Diagnostics.Contracts;

namespace BusinessEntities.TorvaTra
{
    class DocumentDetailsBE
    {
        public DocumentDetailsBE()
        {
        
        }

        
    }
}
