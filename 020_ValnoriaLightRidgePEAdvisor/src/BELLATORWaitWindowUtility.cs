/*
 * Runs a named one-int method on an object by reflection while a separate ProgressIndicator.exe
 * process is shown, and ends that process when the call returns or throws. Initialize stores the
 * main form first. ExecuteMethodWithWait moves onto that form's UI thread, starts the indicator
 * named after the window for the first argument, and then runs InternalExecuteMethodWithWait
 * either synchronously on the UI thread or on a pool thread through delegate BeginInvoke. The
 * started process reaches the running call through the thread-static _currentIndicator, which the
 * runner reads and clears before invoking.
 */
using System;
using System.Xml.XPath;
using System.Reflection;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageLogger;



namespace Valnoria.LightRidge.PEAdvisor
{
	public class BELLATORWaitWindowUtility
	{

        private static System.Windows.Forms.Form _mainFrame = null;
        private static bool _isInitialized = false;
        private static ProgressWindow _pw = null;
        private static BELLATORApp bellatorApp;
        /// <summary>
        /// Most recently started indicator; each ShowPogressIndicator call overwrites it, so
        /// EndProgressIndicator only reaches the latest one.
        /// </summary>
        private static System.Diagnostics.Process p1;
        /// <summary>
        /// Per-thread hand-off slot, set on the thread that is about to run
        /// InternalExecuteMethodWithWait, so calls on other threads do not see each other's
        /// process.
        /// </summary>
        [ThreadStatic]
        private static System.Diagnostics.Process _currentIndicator;

        private static bool _inProgress;


        static BELLATORWaitWindowUtility()
        {
            // Read once per AppDomain; if the "AppObject" slot is empty or holds another type,
            // bellatorApp stays null and every later ExecuteMethodWithWait call fails and is only
            // logged.
            bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }


        /// <summary>
        /// Must run before ExecuteMethodWithWait; the form is both the target of the InvokeRequired
        /// check and the control used to marshal calls onto the UI thread.
        /// </summary>
        public static void Initialize(System.Windows.Forms.Form mainWindow)
        {
            try
            {
                _mainFrame = mainWindow;
                _isInitialized = true;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(BELLATORWaitWindowUtility), "Initialize:" + ex.Message, Logger.Level.ERROR);
                _isInitialized = false; 
            }
        }


        public static void ExecuteMethodWithWait(Object sorceObject, string methodName, object[] arguments, MethodExecutionMode execMode)
        {
            try
            {
                // Without Initialize, _mainFrame is null; this throw lands in the catch below, so
                // the call is only logged and nothing runs.
                if(!_isInitialized)
                    throw new System.Exception("Initialized not called!");

            // arguments[0] must convert to Int16, e.g. 490 from the menu handlers; an empty array
            // or out-of-range value throws and is logged before any indicator starts.
            string _windowName =  bellatorApp.LRRUIManagerObj.WindowName(Convert.ToInt16(arguments[0], SymConverter.Culture));

                if (_mainFrame.InvokeRequired)
                {
                    // When called off the UI thread it re-enters itself on the UI thread and then
                    // returns, so the indicator and the call happen once.
                    _mainFrame.Invoke(new ExecuteMethodWithWaitDel(ExecuteMethodWithWait), new object[] {sorceObject,methodName,arguments,execMode});
                    return;
                }

                
                ShowPogressIndicator(_windowName);
                // Copied to a local because a later call replaces p1 before this call's work
                // finishes.
                System.Diagnostics.Process _indicator = p1;
                object[] _args = new object[] { sorceObject, methodName, arguments, execMode };

                if(execMode == MethodExecutionMode.UI)
                {
                   // Invoke from the UI thread runs the delegate synchronously on this same
                   // thread, so the thread-static value set here is the one
                   // InternalExecuteMethodWithWait reads.
                   _currentIndicator = _indicator;
                   _mainFrame.Invoke(new ExecuteMethodWithWaitDel(InternalExecuteMethodWithWait), _args);
                }
                else
                {
                    ExecuteMethodWithWaitDel worker = delegate(object so, string mn, object[] a, MethodExecutionMode em)
                    {
                        // Set inside the worker so it lands in the pool thread's own slot rather
                        // than the UI thread's.
                        _currentIndicator = _indicator;
                        InternalExecuteMethodWithWait(so, mn, a, em);
                    };
                    // No callback is given, so an exception from the invoked method does not reach
                    // the catch below.
                    worker.BeginInvoke(sorceObject, methodName, arguments, execMode, null, null);
                }
            }
            catch (Exception ex)
            {

                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORWaitWindowUtility), "ExecuteMethodWithWait:" + ex.Message,Logger.Level.ERROR);
            }
        }

        internal static void ShowPogressIndicator(string screenName)
        {
            p1 = new System.Diagnostics.Process();
            p1.StartInfo.WorkingDirectory = bellatorApp.AppPath;
            p1.StartInfo.FileName = "ProgressIndicator.exe";
            // Windows command-line quoting: backslashes before a quote are doubled and the quote
            // escaped, so a"b becomes a\"b; the next replace doubles trailing backslashes, so dir\
            // becomes dir\\ and cannot escape the closing quote added after it.
            string _quotedName = System.Text.RegularExpressions.Regex.Replace(screenName ?? string.Empty, "(\\\\*)\"", "$1$1\\\"");
            _quotedName = System.Text.RegularExpressions.Regex.Replace(_quotedName, "(\\\\+)$", "$1$1");
            p1.StartInfo.Arguments = "\"" + _quotedName + "\"";
            p1.Start();
            p1.Refresh();

        }

        internal static void EndProgressIndicator()
        {
            try
            {
                // Kills only the latest indicator in p1; if none was started or it already exited,
                // the exception is logged instead.
                p1.Kill();
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORWaitWindowUtility), ex.Message, Logger.Level.ERROR);            
            }
        
        }

        private static void InternalExecuteMethodWithWait(object sourceObject, string methodName, object[] args, MethodExecutionMode execMode)
        {

            // Read and cleared together so a reused pool or UI thread cannot later kill a process
            // from an earlier call.
            System.Diagnostics.Process _indicator = _currentIndicator;
            _currentIndicator = null;
            // GetMethod looks for a public instance method with a single int parameter, and the
            // arguments array is passed as is, so it must hold exactly one boxed int.
            try
            {
            //Get the information of the method to invoke
        sourceObject.GetType().GetMethod(methodName, new Type[]{typeof(int)}).Invoke(sourceObject, args);
            }
            finally
            {
        try
        {
            
            // Runs whether or not the call threw; a null or already-exited process makes Kill
            // throw, which is logged, and Dispose below still runs when a process exists.
            _indicator.Kill();
        }
        catch(Exception ex)
        {
            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORWaitWindowUtility), ex.Message, Logger.Level.ERROR);
        }
        if (_indicator != null)
            _indicator.Dispose();
        } 
        }

        private static void CallBackResult(IAsyncResult result)
        {
            ExecuteMethodWithWaitDel caller = result.AsyncState as ExecuteMethodWithWaitDel;
            // AsyncState must be the delegate that was started, otherwise caller is null;
            // EndInvoke also rethrows any exception from that run.
            caller.EndInvoke(result);

        }
	}











}
