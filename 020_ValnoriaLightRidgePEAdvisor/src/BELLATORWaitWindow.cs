using System;
using System.Windows.Forms;
using System.Threading;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
    /// BELLATORWaitWindow. 
    /// <para>This class will show progress window</para> 
    /// </summary>
	public class BELLATORWaitWindow
	{
		PEMainWindow _mainframe;
		ProgressWindow _pw;

		BELLATORApp lrrapp;
		int _windowID;
        string s;

        Form _objForm = new System.Windows.Forms.Form();

        /// <summary>
        /// BELLATORWaitWindow Constructor.
        /// <para>Initializes a new instance of the BELLATORWaitWindow  class </para>
        /// </summary>
        public BELLATORWaitWindow()
		{
			_mainframe=new PEMainWindow();

            lrrapp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_pw = new ProgressWindow();
		}

		/// <summary>
		/// Progress Window call back...for ShowWaitWindow method 
		/// </summary>
		/// <param name="obj"></param>
		private void BELLATORShowWaitWindow(object obj)
		{
			// On a pool thread the call re-enters itself on the main window's thread, so
			// ShowWindow and the progress dialog's refresh and dispose run on the UI thread.
			if(_mainframe.InvokeRequired)
			{
				_mainframe.Invoke(new WaitCallback(BELLATORShowWaitWindow),new object[]{null});
			}
			else
			{
				_pw.Refresh();
				lrrapp.LRRUIManagerObj.ShowWindow(_windowID);
				_pw.Dispose();
			}
		}


		/// <summary>
        /// ShowWaitWindow.
        /// <para>This function will show Wait window in existing thread  </para>
		/// </summary>
		public void ShowWaitWindow(PEMainWindow _main,BELLATORApp app,int Id)
		{
			this._mainframe = _main;
			lrrapp = app;
			_windowID = Id;
			// The work is queued before ShowDialog because ShowDialog blocks this thread until the
			// dialog is closed or disposed.
			ThreadPool.QueueUserWorkItem(new WaitCallback(BELLATORShowWaitWindow));
			_pw.ShowDialog(_mainframe); //Display.
		}


		/// <summary>
        /// ExecuteMethodWithWait.
        /// <para>This function will run a thread...for runnable methods  </para>
		/// </summary>
		/// <param name="sourceObject"></param>
		/// <param name="methodName"></param>
		/// <param name="arguments"></param>
		public void ExecuteMethodWithWait(object sourceObject,string methodName,object[] arguments)
		{
			// The method must be public and not overloaded by name; otherwise GetMethod returns
			// null or throws.
			sourceObject.GetType().GetMethod(methodName).Invoke(sourceObject,arguments);
		}

		

		
	}
}
