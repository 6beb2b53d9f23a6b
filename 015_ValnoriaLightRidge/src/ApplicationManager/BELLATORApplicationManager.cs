/*
 * Runs a LiveConnection on a background thread. The constructor creates the connection,
 * InitSettings passes the configured input file path to its InitXml, and ExecuteLiveConnection
 * starts a thread that calls ReceiveServerDetails. Dispose aborts that thread, so it assumes
 * ExecuteLiveConnection has already run; otherwise tThread is null and Dispose throws.
 */
using System;
using System.Windows.Forms;

using System.Drawing.Design;
using System.Threading;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// Summary description for BELLATORApplicationManager.
	/// </summary>
	public class BELLATORApplicationManager
	{
		public BELLATORApplicationManager()
		{
			_liveConnection = new LiveConnection();
		}

		public LiveConnection LiveConnectionObj
		{
			get
			{
				return _liveConnection;
			}
		}
      
       
		/// <summary>
		/// ReceiveServerDetails runs on a new thread. Exceptions from it are caught into
		/// _strlog and shown to the user in a message box.
		/// </summary>
		public void ExecuteLiveConnection()
		{
			try
			{
				// This try only covers creating and starting the thread; failures inside
				// ReceiveServerDetails happen on the new thread.
				ThreadStart tStart = new ThreadStart(ProcessLiveData);
				tThread = new Thread(tStart);
				tThread.Start();
			}
			catch(Exception e)
			{
				_strlog = "";
				_strlog = e.Message + " " + e.Source + " " + e.StackTrace;
			}
		}

		public void InitSettings()
		{
			_liveConnection.InitXml(ConfigurationManager.ConfigInfo.InputFilePath);
		}
		
		private void ProcessLiveData()
		{
			try
			{
                _liveConnection.ReceiveServerDetails();
			}
			catch(ThreadAbortException)
			{
				throw;
			}
			catch(Exception e)
			{
				_strlog = "";
				_strlog = e.Message + " " + e.Source + " " + e.StackTrace;
				MessageBox.Show(_strlog, "Live Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		
		#region "IDisposable Members"

		public void Dispose()
		{
			tThread.Abort();
		}

		#endregion

		private LiveConnection _liveConnection;
		private Thread tThread;
		private string _strlog = "";
	}
}
