/*
 * Tests the formula scripting: BELLATORScriptRunner executed from another AppDomain and from this
 * one, the VSA scripting host's compile and run errors, and the formula parser's rewriting of
 * parameter names and library functions. FormulaScript wraps a formula body in the JScript program
 * the scripts run in. The runner takes names and objects paired by position and gives back an
 * object. The host tests compile before they run, and register RESULT before compiling the script
 * that uses it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using Valnoria.Elronor.ScriptRunner;
using Valnoria.Scripting;
using Xunit;

namespace Valnoria.Tests
{
    public class ScriptRunnerTests
    {
        // The formula script as ScriptEditor's template holds it, with a parsed formula inserted
        // into Main the way InbuildFormulas does.
        private static string FormulaScript(string body)
        {
            // The program creates a Scriptlet and calls Main at top level, so running the compiled
            // script runs the body, placed right after Main's opening brace.
            return "import System;\r\nimport System.Diagnostics;\r\nimport System.ComponentModel;\r\nimport System.Windows.Forms;\r\n\r\n" +
                "var scriptlet : Scriptlet = new Scriptlet;\r\n\r\nscriptlet.Main();\r\n\r\npublic class Scriptlet // extends Scriptlet\r\n{\t\t\r\n" +
                "\tfunction Scriptlet()\r\n\t{\r\n\t\r\n\t}\r\n\t\t\t\r\n    \tfunction Main() : void\r\n    \t{" + body + "\r\n\t\t}\r\n}";
        }

        [Fact]
        public void RunnerInItsOwnAppDomainReturnsTheValueTheScriptComputes()
        {
            // As BELLATORApp.ReloadScriptingAppDomain does: the runner lives in another domain.
            string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Valnoria.Elronor.ScriptRunner.dll");
            // This domain's setup gives the new domain the same base directory, where the runner's
            // assembly is looked for.
            AppDomain domain = AppDomain.CreateDomain(Guid.NewGuid().ToString(), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                AssemblyName name = AssemblyName.GetAssemblyName(dll);
                ObjectHandle handle = domain.CreateInstance(name.Name, "Valnoria.Elronor.ScriptRunner.BELLATORScriptRunner");
                BELLATORScriptRunner runner = (BELLATORScriptRunner)handle.Unwrap();

                // RunController passes the last property parameter's transfer object again as RESULT.
                BELLATORPropertyValueTransferObject a = new BELLATORPropertyValueTransferObject();
                a.PropertyValue = "7.5";
                a.PropertyName = "PropertyValue";
                BELLATORConstantTransferObject k = new BELLATORConstantTransferObject();
                k.Value = "3";
                // Worked through: A is 7.5, K is 3 and MAX(1, 2) is 2, so RESULT gets 7.5 × 3 + 2
                // = 24.5.
                string script = FormulaScript("var x : double = Double.Parse(A.PropertyValue);\r\nRESULT.PropertyValue = x * Double.Parse(K.Value) + FunctionsLib.MAX(1, 2);");

                // K pairs with k, and both A and RESULT with a.
                object back = runner.Execute(new[] { "K", "A", "RESULT" }, new object[] { k, a, a }, script);

                Assert.Equal("24.5", ((BELLATORPropertyValueTransferObject)back).PropertyValue);
                // Here a still holds 7.5, so the test expects the computed value only in the
                // returned object.
                Assert.Equal("7.5", a.PropertyValue);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void RunnerSkipsTheScriptWhenResultHasNoValue()
        {
            BELLATORScriptRunner runner = new BELLATORScriptRunner();
            BELLATORHistDataTransferObject h = new BELLATORHistDataTransferObject();
            h.InterfaceValue = "n/a";
            // The text could not compile, so a null with no exception shows that, with RESULT's
            // value "n/a", nothing was compiled or run.
            Assert.Null(runner.Execute(new[] { "RESULT" }, new object[] { h }, "this is not a script"));

            // Without RESULT no script runs and the last parameter comes back as it went in.
            BELLATORConstantTransferObject k = new BELLATORConstantTransferObject();
            k.Value = "1";
            Assert.Same(k, runner.Execute(new[] { "K" }, new object[] { k }, "this is not a script"));
        }

        [Fact]
        public void CompileReportsErrorsAndRunThrowsScriptErrors()
        {
            VsaScriptingHost host = new VsaScriptingHost(VsaScriptingLanguages.JScript, "MyScriptingHost", "MyScriptingHost://t", "Scripting", true);
            string result = null;
            // The empty right-hand side is a syntax error: Compile writes the errors into result,
            // and Run afterwards throws InvalidOperationException.
            host.Compile(FormulaScript("RESULT.Value = ;"), ref result);
            Assert.False(string.IsNullOrEmpty(result));
            Assert.Throws<InvalidOperationException>(() => host.Run());

            BELLATORConstantTransferObject r = new BELLATORConstantTransferObject();
            host.CreateGlobalItem("RESULT", r, false);
            host.Compile(FormulaScript("RESULT.Value = Double.Parse(\"x\");"), ref result);
            Assert.Equal("", result);
            // This script compiles, leaving result empty, but Double.Parse("x") throws at run time
            // before the assignment, so r.Value stays null.
            Assert.ThrowsAny<Exception>(() => host.Run());
            Assert.Null(r.Value);
            host.Dispose();
        }

        [Fact]
        public void TheFormulaParserReplacesAWeightParameterOnlyAsAWholeName()
        {
            // "WFA" is also the start of "WFAB"; each becomes its own historian value.
            Valnoria.LightRidge.BusinessObjects.BELLATORFormulaParams formulaParams = new Valnoria.LightRidge.BusinessObjects.BELLATORFormulaParams();
            foreach (string name in new[] { "WFA", "WFAB" })
            {
                Valnoria.LightRidge.BusinessObjects.BELLATORFormulaParam param = new Valnoria.LightRidge.BusinessObjects.BELLATORFormulaParam();
                param.ParamName = name;
                // Naming BELLATORHistData's type as the source makes each parameter a historian
                // value, read through InterfaceValue.
                param.SourceCollectioName = typeof(Valnoria.LightRidge.BusinessObjects.BELLATORHistData).ToString();
                formulaParams.Add(param);
            }
            string parsed = Valnoria.LightRidge.BusinessObjects.TypeEditors.BELLATORScriptParser.ScriptParser("RESULT = SUM(WFA,WFAB);", formulaParams, new Valnoria.LightRidge.BusinessObjects.BELLATORHistDatas());
            // Matching only whole names keeps WFAB from being taken as WFA followed by B.
            Assert.Contains("(Double.Parse(WFA.InterfaceValue),Double.Parse(WFAB.InterfaceValue))", parsed);
        }

        [Fact]
        public void TheFormulaParserPrefixesALibraryFunctionThatBeginsTheFormula()
        {
            string parsed = Valnoria.LightRidge.BusinessObjects.TypeEditors.BELLATORScriptParser.ScriptParser("MAX(1,2);", new Valnoria.LightRidge.BusinessObjects.BELLATORFormulaParams(), new Valnoria.LightRidge.BusinessObjects.BELLATORHistDatas());
            // A library function at the very start gains the FunctionsLib prefix the scripts call
            // it through, as the runner test's MAX does.
            Assert.Equal("FunctionsLib.MAX(1,2);", parsed);
        }
    }
}
