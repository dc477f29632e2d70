namespace UsrLoginDefault
{
    /// <summary>
    /// COM component UsrLoginDefault.Engine: the organizations and profiles a user logs in with
    /// (009 InstanceInfoBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("UsrLoginDefault.Engine")]
    public class Engine
    {
    }
}
