/*
 * Holds one dispatcher read from a dispatcher condition, including its robot script evaluation
 * code text.
 */
namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class Dispatcher
    {
        public int DispatcherId { get; set; }
        public string DispatcherType { get; set; }
        public string InterfaceType { get; set; }
        public string Description { get; set; }
        public string RobotScriptEvalCode { get; set; }
    }
}
