/*
 * Starts the desktop application and holds its shared state. The constructor handles a second
 * running copy, loads the options and version XML, shows the login dialog and then runs the main
 * window's message loop until exit, so Main only has to construct the object. Initialize works
 * against the login form: it reports progress and errors there, opens the database with the typed
 * credentials, records a login session and builds the data adapter, data store and model, and on
 * success sets the dialog's DialogResult to OK. A thread-pool timer keeps the session record
 * fresh. Other code reaches the instance through the app domain slot "AppObject" and the public
 * properties. Terminate re-encrypts the stored passwords, writes the options file back and marks
 * the session logged out.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections;

using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.Globals;
using Valnoria.Utils.XMLUtils;
using Valnoria.Database;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.Options.VersionInfo;
using Valnoria.LightRidge.ProjectOptions;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.ApplicationManager.DataStore;

using Valnoria.LightRidge.ExecutionEngine;



namespace Valnoria.LightRidge.ApplicationManager
{
	public class  BELLATORApp
	{
        private frmLogin loginForm;
        private RunControlSet       _activeRunControlSet = null;  /// Holds the active reference of the RunControlSet
        private SymExcelWrapper     _symExcelWrapper = null;      /// Handle to excel wrapper
        /// <summary>
        /// Thread-pool timer started by Initialize; it must stay referenced in this field, because
        /// a System.Threading.Timer with no live reference can be collected and stop firing.
        /// </summary>
        private System.Threading.Timer _loginTimer;
		/// <summary>
		/// Session record for the logged-in user, loaded in Initialize and written by UpdateSession
		/// and TerminateSession; both dereference it, so they need Initialize to have passed the
		/// login step.
		/// </summary>
		private BELLATORLogin _bellatorLogin;

        private DBManager _dbSessionManager;	// holds the instance of the Svi DBManager object

		private MainWindow					_mainframe;
		private BELLATOROptions					_bellatorOptions;
		private BELLATORProjectOptions			_bellatorProjOptions;
		private DBManager					_dbManager;
        private DataAdapter                 _dataAdapter;
        private BELLATORDataStore				_bellatorDataStore;
		private LRRUIManager				_uiManager;
        private int                         _nSelectedIndex = 0;

        /// <summary>
        /// Set to Application.StartupPath in the constructor; relative database paths and both
        /// config file paths are resolved against it.
        /// </summary>
        private string	_appPath = "";
        private bool    _updateSuspended = false;
        private string _appLocale = "en-US";
        /// <summary>
        /// Replaced in Initialize by the project configuration's MeasurementSystemUserInterfaceID.
        /// </summary>
        private string _appLocaleID = "1";
		private string _uid = "";

        // Hash tables to store Historical Properties
        private Hashtable _histPropHash = new Hashtable();
        private Hashtable _histGroupPropHash = new Hashtable();

        private DBInfo _dbinf;

        /// <summary>
        /// Read by Application_ApplicationExit, which skips closing the main window when it is
        /// true; other code sets it through IsMainFrameClosingCalled.
        /// </summary>
        private bool _isMainFrameClosingCalled = false;
        private BELLATORVersionInfo _bellatorVersionInfo = new BELLATORVersionInfo();

        /// <summary>
        /// Constructor for this class.
        /// </summary>
        public BELLATORApp()
        {
            // Stored before anything else, so code running later in construction, including the
            // login dialog and the main window, can fetch this instance with
            // AppDomain.CurrentDomain.GetData("AppObject").
            AppDomain.CurrentDomain.SetData("AppObject", this);
            _appPath = Application.StartupPath;
            
            // Check whether Analysis Tool process is already running
            Process currentProcess = Process.GetCurrentProcess();
            // Matching is by process name only, so any process with the same executable name
            // counts; the array also contains the current process, hence the test for more than
            // one.
            Process[] matchingProcesses = Process.GetProcessesByName(currentProcess.ProcessName);
            if (matchingProcesses.Length > 1)
            {
                switch(MessageBox.Show(Application.ProductName + " is already running on this machine. " + Environment.NewLine +
                    Environment.NewLine + "Please click: " + Environment.NewLine + " - 'Retry' to exit the other instance and try again, or " +
                    Environment.NewLine + " - 'Cancel' to exit now." + Environment.NewLine, Application.ProductName,
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning))
                {
                    case DialogResult.Cancel:
                        // Returning from the constructor makes Main return too, so the process
                        // ends without showing any window.
                        return;
                    case DialogResult.Retry:
                        // Every other process with the same name is killed, and startup then
                        // continues in this process.
                        foreach(Process p in matchingProcesses)
                        {
                            if (p.Id != currentProcess.Id)
                            {
                                p.Kill();    
                            }
                        }
                        break;
                }
            }
            // False means the options or version file could not be read; construction stops and
            // the application exits.
            if(!LoadOptions())
                return;
            _mainframe = new MainWindow();
            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ParentForm = _mainframe;
            _uiManager = new LRRUIManager(_mainframe);
            
            loginForm = new frmLogin(_bellatorOptions);
            // Blocks until the dialog closes; Initialize closes it with OK by setting its
            // DialogResult, while Cancel stops startup here.
            DialogResult res = loginForm.ShowDialog();
            if(res == DialogResult.Cancel)
                return;

			// Registered only after a successful login, so Application_ApplicationExit is not
			// wired when startup stops earlier.
			Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

			// Runs the message loop on this thread until the main window closes, so the
			// constructor returns only at shutdown.
			Application.Run(_mainframe);
           
        }

		public MainWindow MainFrame
		{
			get
			{
				return _mainframe;
			}
		}

        /// <summary>
        /// Reads what was typed in the login dialog; it throws if the constructor stopped before
        /// creating the form.
        /// </summary>
        public string LoggedUser
        {
            get
            {
                return loginForm.UserName;
            }
        }

        public string LoggedUserPWD
        {
            get
            {
                return loginForm.PassW;
            }
        }

		/// <summary>
		/// Propert to set and return the Database manager object
		/// </summary>
		public DBManager DBManagerObj
		{
			get
			{
				return _dbManager;
			}
			set
			{
				_dbManager = value;
			}
		}
		
		public DataAdapter DataAdapterObj
		{
			get
			{
				return _dataAdapter;
			}
			set
			{
				_dataAdapter = value;
			}
		}
		/// <summary>
		/// Propert to set and return the LRD DataStore object
		/// </summary>
		public BELLATORDataStore BELLATORDataStoreObj
		{
			get
			{
				return _bellatorDataStore;
			}
			set
			{
				_bellatorDataStore = value;
			}
		}

		/// <summary>
		/// Propert to set and return the UI Manager
		/// </summary>
		public LRRUIManager LRRUIManagerObj
		{
			get
			{
				return _uiManager;
			}
			set
			{
				_uiManager = value;
			}
		}

        /// <summary>
        /// Gets  sets the culture value for the current user 
        /// </summary>
		public string AppLocale
		{
			get
			{
				return _appLocale;
			}
			set
			{
				_appLocale = value;
			}

		}
        /// <summary>
        /// Gets  sets the culture value for the current user 
        /// </summary>
        public string AppLocaleID
        {
            get
            {
                return _appLocaleID;
            }
            set
            {
                _appLocaleID = value;
            }

        }

		/// <summary>
		/// gets, sets the UID for the record corresponding to logged in user 
		/// </summary>
		public string UID
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid = value;
			}

		}
		/// <summary>
		/// Application Path
		/// </summary>
		public string AppPath
		{
			get
			{
				return _appPath;
			}
			set
			{
				_appPath = value;
			}
		}
		private string optionsFile = "\\config\\options.xml";
		private string versionFile = "\\config\\version.xml";
		/// <summary>
		/// The getter prefixes AppPath but the setter replaces only the relative part, so assign a
		/// value such as "\config\other.xml"; LoadOptions and GetOptionFileName build the path from
		/// the same field.
		/// </summary>
		public string OptionsFile
		{
			get
			{
				return _appPath + optionsFile;
			}
			set
			{
				optionsFile = value;
			}
		}

        /// <summary>
        /// Sets the selected db index.
        /// </summary>
        public int SetSelectedDBIndex
        {
            get
            {
                return _nSelectedIndex;
            }
            set
            {
                _nSelectedIndex = value;
            }
        }

        public bool IsMainFrameClosingCalled
        {
            get 
            {
                return _isMainFrameClosingCalled;
            }
            set
            {
                _isMainFrameClosingCalled = value;
            }
        }

		public DBInfo dbinfObj
		{
			get
			{
				return _dbinf;
			}
		}

        public BELLATORVersionInfo VersionInfo
        {
            get
            {
                return _bellatorVersionInfo;
            }
            set
            {
                _bellatorVersionInfo = value;
            }
        }
		#region Session Managers
        /// <summary>
        /// Gets/ Sets the database manager object used to maintain user sessions
        /// </summary>
        private DBManager SessionDBManagerObj
        {
            get
            {
                return _dbSessionManager;
            }
            set
            {
                _dbSessionManager = value;
            }
        }

        public bool IsUpdateSessionSuspended
        {
            get 
            {
                return _updateSuspended;
            }
            set
            {
                _updateSuspended = value;
            }
        }
		#endregion

		#region "BaseMethod Implementations"
		/// <summary>
		/// Initializes the underlying components of the XDF
		/// </summary>
		public void Initialize()
		{
			/// Initialize the DBManager object
			int nSelIndex = _bellatorOptions.SelectedDBIndex;
			// A path starting with .\ is expanded against AppPath, so .\data\x.db becomes AppPath
			// + \data\x.db.
			DBInfo dbinf = _bellatorOptions.DataBaseConnectionInfosObj[nSelIndex];
			if(dbinf.DatabaseFilePath.StartsWith(@".\"))
			{
				dbinf.DatabaseFilePath = dbinf.DatabaseFilePath.Replace(@".\", _appPath + @"\"); 
			}
			_dbinf = dbinf;
            loginForm.ShowProgress("Initializing Database Manager...");
            // Each failure below writes its message to the login form and returns without setting
            // the form's DialogResult, which leaves the dialog open.
            try
            {
                _dbManager = new DBManager(dbinf);
            }
            catch (Exception ex)
            {
                loginForm.ErrorMessage = ex.Message;
                return;
            }
            string errMsg;
            try
            {
                if(!_dbManager.Login(loginForm.UserName, loginForm.PassW))
                {
                    errMsg = "Invalid User Name & Password. Retry!";
                    loginForm.ErrorMessage = errMsg;
                    return;
                }
            }
            catch (Exception ex)
            {
                loginForm.ErrorMessage = ex.Message;
                return;
            }

			#region update session
			_bellatorLogin = new BELLATORLogin();
			// Loads the current user's session row; single quotes in the user ID are doubled so
			// the value stays inside the quoted SQL literal, and prefixing "" turns a null UserID
			// into an empty string.
			DBManagerObj.PopulateObject(_bellatorLogin,typeof(BELLATORLogin)," where UserID = '" + ("" + DBManagerObj.AccessControlModel.UserID).Replace("'", "''") + "'");
			_bellatorLogin.LoginDateTime = DateTime.UtcNow;
			if(dbinf != null)
			{
				// The session manager is a second DBManager on the same connection info and is
				// created only once, so a repeated Initialize reuses it; if creating it fails,
				// Initialize returns without an error message and without starting the timer.
				if(this.SessionDBManagerObj == null)
				{
					try
					{
						this.SessionDBManagerObj = new DBManager(dbinf);
					}
					catch
					{
						return;
					}
				}
				this.SessionDBManagerObj.Login(loginForm.UserName, loginForm.PassW, true);
			}
			// Marks the session logged in at once. The timer created next has due time 0 and a
			// period of 30000 ms, so loginTimer_Tick also calls UpdateSession on a thread-pool
			// thread immediately and then every 30 seconds.
			this.UpdateSession();

			/// Initialize the session update timer
			_loginTimer = new System.Threading.Timer(new TimerCallback(loginTimer_Tick), null, 0, 30000);
			#endregion

            // The login form's controls stay disabled while the remaining components load and are
            // enabled again at the end.
            loginForm.SetControlEnabledState(false);
			/// Initialize the DataAdapter object
			_dataAdapter = new DataAdapter();
            _dataAdapter.Initialized(dbinf);

			/// Initialize the DataStore object
			loginForm.ShowProgress("Initializing Data Store.....");
			_bellatorDataStore	= new BELLATORDataStore(_dbManager);

			/// Initialize the MainWindow
			loginForm.ShowProgress("Initializing Main Frame...");
			loginForm.ShowProgress("Loading Project Configuration...");
			BELLATORProjectConfiguration bellatorProjectConfigObj = new BELLATORProjectConfiguration();
			loginForm.ShowProgress("Populating Project Configuration...");
			_dbManager.PopulateObject(bellatorProjectConfigObj, typeof(BELLATORProjectConfiguration), null);
            // The user-interface locale ID comes from the project configuration and replaces the
            // default "1".
            _appLocaleID = bellatorProjectConfigObj.MeasurementSystemUserInterfaceID;
            loginForm.ShowProgress("Loading Main Frame...");

			SetPEStatusBar(dbinf);
			BELLATORModel.Initialize(_dbManager);
			
			CustomCollection.IsInitialized = true;

            // Setting DialogResult on the modal login form closes it, so ShowDialog in the
            // constructor returns OK and the main window starts.
            this.loginForm.DialogResult = DialogResult.OK;
            loginForm.SetControlEnabledState(true);
		}

		private void SetPEStatusBar(DBInfo dbinf)
		{
            string dbName = string.Empty;
            dbName = dbinf.DatabaseFilePath;
            // An empty file path means a server-based database, so the server name is used as the
            // name.
            if (dbName == "")
                dbName = dbinf.ServerName;
		}
		#endregion

		#region "Settings Methods"
		
        /// <summary>
        /// Encrypties the passwords in the options
        /// </summary>
        /// <param name="bellatorOptionsObj"></param>
        private void EnCryptyPassword(BELLATOROptions bellatorOptionsObj)
		{
			// Encrypts every non-empty password in place and leaves null or empty ones as they
			// are; it changes the object it is given, which in Terminate is the live options
			// object.
			int i = 0;
			int connectionCount;
            DBConnectionInfos dbconninfo = bellatorOptionsObj.DataBaseConnectionInfosObj;
			connectionCount = dbconninfo.Count;
			for(i=0;i<connectionCount;i++)
			{
                string strDBpwd = (dbconninfo[i].DatabasePWD == null) ? "" : dbconninfo[i].DatabasePWD.ToString();
				if(strDBpwd != "")
				{
					strDBpwd = clsCryptography.EncryptedPassword(strDBpwd);
					dbconninfo[i].DatabasePWD = strDBpwd;
				}
			}
		}
		
        /// <summary>
        /// Decrty the passwords in the options
        /// </summary>
		private void DecryptyPassword()
		{
			// Reverses EnCryptyPassword in place on the loaded options, so after LoadOptions the
			// in-memory connection infos hold plain passwords.
			int i = 0;
			int connectionCount;
            DBConnectionInfos dbconninfo = _bellatorOptions.DataBaseConnectionInfosObj;
			connectionCount = dbconninfo.Count;
			for(i=0;i<connectionCount;i++)
			{
                string strDBpwd = (dbconninfo[i].DatabasePWD == null) ? "" : dbconninfo[i].DatabasePWD.ToString();
				if(strDBpwd != "")
				{
					strDBpwd = clsCryptography.DecryptPassword(strDBpwd);
                    dbconninfo[i].DatabasePWD = strDBpwd;
				}
			}
		}
		#endregion

		#region "Terminate Method"
		/// <summary>
		/// Terminates the underlying components of the XDF
		/// </summary>
		public void Terminate()
		{

			// The in-memory options are encrypted before they are written, so afterwards they hold
			// encrypted passwords until ReloadOptions reads the file again.
			EnCryptyPassword(GetOptions());
			SGTXmlSerializer.SerializeAsXML(GetOptionFileName(),typeof(BELLATOROptions),GetOptions());
			// TerminateSession needs the session record and session manager that Initialize
			// creates.
			this.TerminateSession();
		}
		#endregion

		#region "Session Tracking"
        /// <summary>
        /// Update session information to indicate that Explorer is still running
        /// </summary>
		private void UpdateSession()
		{
            // While suspended, the timer keeps firing but nothing is written.
            if (!this.IsUpdateSessionSuspended)
            {
                this._bellatorLogin.CurrentDateTime = System.DateTime.UtcNow;
                this._bellatorLogin.IsLoggedIn = true; //update the session information.
                SessionDBManagerObj.CommitObject(this._bellatorLogin);
            }
		}
        /// <summary>
        /// Update session information to indicate that Explorer is terminated
        /// </summary>
        private void TerminateSession()
        {
			// Unlike UpdateSession, this write ignores IsUpdateSessionSuspended.
			this._bellatorLogin.CurrentDateTime	= System.DateTime.UtcNow;
            this._bellatorLogin.IsLoggedIn = false; //update the session information.
            SessionDBManagerObj.CommitObject(this._bellatorLogin);
        }

		#endregion
        /// <summary>
        /// Main entry point of the application
        /// </summary>
        [STAThread]
        static void Main()
        {
            // All startup work and the message loop run inside the constructor, so this line
            // completes only when the application ends.
            BELLATORApp laApp = new BELLATORApp();
            return;
        }

        #region "ProjectOptions Methods"
		public BELLATOROptions GetOptions()
		{
			return _bellatorOptions;
		}
		public string GetOptionFileName()
		{
			return _appPath + optionsFile;
		}

        /// <summary>
        /// Replaces the in-memory options and ignores the result. A failed load can leave
        /// _bellatorOptions or _bellatorVersionInfo null.
        /// </summary>
        public void ReloadOptions()
        {
            LoadOptions();
        }

		public void SetReadInputFromEngineState(bool state)
		{
		}

		/// <summary>
		/// Method to invoke in core which access Options.xml file to deserialize the data.
		/// Returns true if success otherwise returns false.
		/// </summary>
		private bool LoadOptions()
		{
            try
            {
                // The as cast yields null when the deserialized result is not a BELLATOROptions.
                _bellatorOptions = SGTXmlSerializer.DeserializeXML(_appPath + optionsFile, typeof(BELLATOROptions)) as BELLATOROptions;
                if (_bellatorOptions == null)
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_LOADOPTION", 
                        "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                
                // get version infor
                _bellatorVersionInfo = SGTXmlSerializer.DeserializeXML(_appPath + versionFile, typeof(BELLATORVersionInfo)) as BELLATORVersionInfo;
                if (_bellatorVersionInfo == null)
                {
                    // A missing or unreadable version file fails startup without showing a
                    // message.
                    return false;
                }

				int nSelIndex = _bellatorOptions.SelectedDBIndex;
                // With zero connections, path expansion and decryption are skipped and loading
                // still succeeds; otherwise SelectedDBIndex must be a valid index into the list.
                if (_bellatorOptions.DataBaseConnectionInfosObj.Count > 0)
                {

                    DBInfo dbinf = _bellatorOptions.DataBaseConnectionInfosObj[nSelIndex];

                    if (dbinf.DatabaseFilePath.StartsWith(@".\"))
                    {
                        dbinf.DatabaseFilePath = dbinf.DatabaseFilePath.Replace(@".\", _appPath + @"\");
                    }

                    DecryptyPassword();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception lands here; Debug.Assert shows the message only in debug builds,
                // and the caller just sees false.
                Debug.Assert(false, ex.Message);
                return false;
            }

		}
        #endregion

		#region "Xml Deserializing Methods"
        /// <summary>
        /// Get / set the RunControlSet that is active.  There might be multiple objects,
        /// but this should only be set to the (currently) selected one.
        /// </summary>
        public RunControlSet ActiveRunControlSet 
        {
            set 
            {
               _activeRunControlSet = value;
            }
            get 
            {
                return _activeRunControlSet;
            }
        }

        /// <summary>
        /// Gets or sets the SymExcelWrapperObj .
        /// </summary>
        public SymExcelWrapper SymExcelWrapperObj
        {
          set 
            {
                _symExcelWrapper = value;
            }
          get
            {
                return _symExcelWrapper;
            }
        }
        #endregion

        /// <summary>
        /// Called by the thread-pool timer rather than on the UI thread.
        /// </summary>
        private void loginTimer_Tick(object sender)
        {
            try
            {
                this.UpdateSession();
            }
            catch (Exception ex)
            {
                // The next tick tries the update again.
                Debug.WriteLine(ex.Message);
            }
        }

		private void Application_ApplicationExit(object sender, EventArgs e)
		{
            // Closes the main window on exit unless the flag shows that its closing has already
            // been handled.
            if (!this._isMainFrameClosingCalled)
                this._mainframe.Close();
		}
	}
}
