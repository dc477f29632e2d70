/*
 * Declares the IDispatch COM interface Engine implements, exposing both AnlEjecute overloads.
 */
namespace RbtAnlEjec
{
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IEngine
    {
        [ComVisible(true)]
        bool AnlEjecute(int piAnlId, string pDummy);
        bool AnlEjecute(int piAnlId, string pszCnnStr, bool pbShowCube);
    }
}
