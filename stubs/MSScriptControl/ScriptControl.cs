// Stand-in for the interop types of Microsoft's Script Control (msscript.ocx, namespace
// MSScriptControl), a Windows COM component no registry serves. Only the members that 051, 057 and
// 064 call. JScript runs on Jint (NuGet); VBScript on VBScript.cs, an evaluator of what the suite's
// scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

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
        private VBScriptEngine _vbs;
        private Jint.Engine _js;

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
            if (_vbs != null) _vbs.AddObject(name, @object);
            if (_js != null) _js.SetValue(name, @object);
        }

        /// <summary> Adds code (declarations, procedures) to the module and runs its statements. </summary>
        public void AddCode(string code)
        {
            if (string.IsNullOrEmpty(Language))
                throw new InvalidOperationException("The Language property must be set before AddCode.");
            string language = Language.Trim().ToLowerInvariant();
            if (language == "vbscript")
            {
                if (_vbs == null)
                {
                    _vbs = new VBScriptEngine();
                    foreach (var o in _objects) _vbs.AddObject(o.Key, o.Value);
                }
                _vbs.AddCode(code);
            }
            else if (language == "jscript" || language == "javascript")
            {
                if (_js == null)
                {
                    _js = new Jint.Engine();
                    foreach (var o in _objects) _js.SetValue(o.Key, o.Value);
                }
                _js.Execute(code);
            }
            else
                throw new NotSupportedException("No " + Language + " script engine is hosted on this machine.");
        }

        /// <summary> Runs a procedure of the added code with the parameters. </summary>
        public object Run(string procedureName, ref object[] parameters)
        {
            if (_vbs != null) return _vbs.Run(procedureName, parameters);
            if (_js != null) return _js.Invoke(procedureName, parameters ?? new object[0]).ToObject();
            throw new InvalidOperationException("Procedure not defined: '" + procedureName + "'");
        }
    }

    /// <summary> The control's co-class, as the interop assembly names it. </summary>
    public class ScriptControlClass : ScriptControl
    {
    }
}
