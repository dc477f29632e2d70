// Stand-in for the interop types of Microsoft's Script Control (msscript.ocx, namespace
// MSScriptControl), a Windows COM component no registry serves. Only the members that 051, 057 and
// 064 call. It keeps the language, the settings, the named objects and the code added; running a
// procedure needs a script engine for that language, which this host does not have yet, so Run
// says so instead of answering.
using System;
using System.Collections.Generic;
using System.Text;

namespace MSScriptControl
{
    /// <summary> Whether the control's objects are connected for events. </summary>
    public enum ScriptControlStates
    {
        Initialized = 0,
        Connected = 1
    }

    /// <summary> The script control: a language, named host objects, code, and procedures to run. </summary>
    public class ScriptControl
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly StringBuilder _code = new StringBuilder();

        /// <summary> "VBScript" or "JScript". </summary>
        public string Language { get; set; }

        public bool AllowUI { get; set; }

        /// <summary> Milliseconds a call may run; -1 for no limit. </summary>
        public int Timeout { get; set; }

        public ScriptControlStates State { get; set; }

        /// <summary> Makes a host object visible to the scripts under the name. </summary>
        public void AddObject(string name, object @object, bool addMembers)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            _objects[name] = @object;
        }

        /// <summary> Adds code (declarations, procedures) to the module. </summary>
        public void AddCode(string code)
        {
            if (string.IsNullOrEmpty(Language))
                throw new InvalidOperationException("The Language property must be set before AddCode.");
            _code.AppendLine(code);
        }

        /// <summary> Runs a procedure of the added code with the parameters. </summary>
        public object Run(string procedureName, ref object[] parameters)
        {
            throw new NotSupportedException("No " + Language + " script engine is hosted on this machine to run " + procedureName + ".");
        }
    }

    /// <summary> The control's co-class, as the interop assembly names it. </summary>
    public class ScriptControlClass : ScriptControl
    {
    }
}
