/*
 * Returns a new DocumentBL on each call, with no locator involved.
 */
using BusinessLogic.TorvaTra.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.TorvaTra;

namespace BusinessLogic.TorvaTra.Factories
{
    public static class DocumentFactory
    {
        public static DocumentBL Create()
        {
            return new DocumentBL();
        }
    }
}
