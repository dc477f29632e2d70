using BusinessEntities.BusinessProcess.Function;
using BusinessEntities.TorvaTra.Instance;

using ResourceAccess.TorvaTra;
using ResourceAccess.TorvaTra.Exceptions;
using ResourceAccess.TorvaTra.Interfaces;

using BusinessLogic.TorvaTra.Exceptions;

namespace BusinessLogic.TorvaTra
{
    /// <summary>
    /// Business-logic entry point for documents; it adds nothing to BaseBL yet.
    /// </summary>
    public partial class DocumentBL : BusinessLogic.Common.BaseBL
    {
    }
}
