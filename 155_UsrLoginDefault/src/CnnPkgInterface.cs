namespace CnnPkgInterface
{
    /// <summary>
    /// COM component CnnPkgInterface.Engine: the packages of the functions (009 FunctionCOMFactory
    /// creates it and calls nothing).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("CnnPkgInterface.Engine")]
    public class Engine
    {
    }
}
