using System;
using System.Collections.Generic;
using System.Reflection;
using Jint;
using Acornima.Ast;

namespace Valnoria.Scripting
{
    /// <summary>
    /// Hosts one script: the caller names the objects the script reaches as globals
    /// (CreateGlobalItem), compiles the script text and runs it. The script sets values on those
    /// objects (RESULT.PropertyValue = ...), which is how its result gets back to the caller.
    /// </summary>
    public class VsaScriptingHost : IDisposable
    {
        private readonly VsaScriptingLanguages _language;
        private readonly string _name;
        private readonly string _rootMoniker;
        private readonly string _rootNamespace;
        private readonly bool _generateDebugInfo;
        private readonly Dictionary<string, object> _globalItems = new Dictionary<string, object>();
        private Engine _engine;
        private Prepared<Script> _compiled;
        private bool _isCompiled;

        public VsaScriptingHost(VsaScriptingLanguages language, string name, string rootMoniker, string rootNamespace, bool generateDebugInfo)
        {
            _language = language;
            _name = name;
            _rootMoniker = rootMoniker;
            _rootNamespace = rootNamespace;
            _generateDebugInfo = generateDebugInfo;
        }

        /// <summary>
        /// Makes value reachable from the script under name. A later item of the same name
        /// replaces the earlier one. The objects expose no events to the script, so events is
        /// only kept for the callers' form.
        /// </summary>
        public void CreateGlobalItem(string name, object value, bool events)
        {
            _globalItems[name] = value;
        }

        /// <summary>
        /// Compiles the script; a script that does not compile throws.
        /// </summary>
        public void Compile(string script)
        {
            string errors = null;
            Compile(script, ref errors);
            if (!String.IsNullOrEmpty(errors))
                throw new InvalidOperationException(errors);
        }

        /// <summary>
        /// Compiles the script; compileResult is left empty when it compiles, else it holds the
        /// compiler's message.
        /// </summary>
        public void Compile(string script, ref string compileResult)
        {
            _isCompiled = false;
            JScriptTranslator translator = new JScriptTranslator();
            string javaScript;
            try
            {
                javaScript = translator.Translate(script);
                _compiled = Engine.PrepareScript(javaScript, _rootMoniker);
            }
            catch (Exception e)
            {
                compileResult = e.Message;
                return;
            }

            if (_engine != null) _engine.Dispose();
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            if (!assemblies.Contains(typeof(FunctionsLibrary.FunctionsLib).Assembly))
                assemblies.Add(typeof(FunctionsLibrary.FunctionsLib).Assembly);
            // BELLATORScriptParser writes the product's functions as FunctionsLib.X without an
            // import, so the host imports their namespace into every script.
            List<string> imports = new List<string>(translator.Imports);
            imports.Add(typeof(FunctionsLibrary.FunctionsLib).Namespace);
            _engine = new Engine(options => options.AllowClr(assemblies.ToArray()));
            foreach (KeyValuePair<string, object> item in _globalItems)
                _engine.SetValue(item.Key, item.Value);
            foreach (string word in translator.FreeWords)
            {
                if (_globalItems.ContainsKey(word) || _engine.Global.HasProperty(word)) continue;
                Type type = FindImportedType(word, imports, assemblies);
                if (type != null) _engine.SetValue(word, type);
            }
            compileResult = "";
            _isCompiled = true;
        }

        /// <summary>
        /// Runs the compiled script; errors the script raises are thrown to the caller.
        /// </summary>
        public void Run()
        {
            if (!_isCompiled)
                throw new InvalidOperationException("The script of " + _name + " has not been compiled.");
            try
            {
                _engine.Execute(in _compiled);
            }
            catch (JintException e)
            {
                // The engine's exceptions do not serialize, so they would not reach a caller in
                // another application domain; their message does.
                throw new InvalidOperationException(e.Message);
            }
        }

        /// <summary>
        /// Compiles and runs the script in one call.
        /// </summary>
        public void Execute(string script)
        {
            Compile(script);
            Run();
        }

        public void Dispose()
        {
            if (_engine != null)
            {
                _engine.Dispose();
                _engine = null;
            }
            _isCompiled = false;
        }

        private static Type FindImportedType(string name, List<string> imports, List<Assembly> assemblies)
        {
            foreach (string ns in imports)
                foreach (Assembly assembly in assemblies)
                {
                    Type type = assembly.GetType(ns + "." + name, false);
                    if (type != null && type.IsPublic) return type;
                }
            return null;
        }
    }
}
