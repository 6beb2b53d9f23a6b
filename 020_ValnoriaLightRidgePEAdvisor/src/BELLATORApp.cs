/*
 * Holds the application-wide state of the advisor (options, database managers, UI manager, run
 * controller, historian caches, graphics managers, print dialogs and rollback snapshots) and
 * exposes it to the rest of the program through properties. The constructor runs the whole
 * startup: it reads a stored value, checks the arguments or the running process list, loads
 * options, builds the main window and UI manager, shows the options and login dialogs, wires the
 * run controller events and initializes recording and messaging. It then blocks in Application.Run
 * on the main window until the application closes. After each run cycle,
 * _runController_RunCycleCompleted unloads the scripting domain and repaints. It also checks
 * property values against a snapshot on a background delegate, refreshes or builds graphics
 * managers according to the publish-graphics option, and finishes with RunDQSP.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CrypKey;

using Valnoria.LightRidge.Runcontrol;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.ProjectOptions;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Database;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.Lightridge.LRRUI.Controls;


using Syncfusion.Windows;

using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;

using Syncfusion.Windows.Forms.Diagram;

using System.Security.Cryptography;
using System.Linq;
using Valnoria.Elronor.ScriptRunner;
using Valnoria.LightRidge.HistorianConnect;
using System.Resources;
using Valnoria.LightRidge.ExecutionEngine;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.DataQualityConfiguration;
using System.Collections.Generic;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class BELLATORApp
    {
        #region Application Level Variables

        /// <summary>
        /// Mode name strings. Because they are readonly instance fields rather than constants, they
        /// can only be read through a BELLATORApp instance.
        /// </summary>
        public readonly string OFFLINE = "OffLine";
        public readonly string TUNNING = "Tunning";
        public readonly string PI = "PI";

        public const string USER_KEY = "YOUR_USER_KEY";
        public const string MASTER_KEY = "YOUR_MASTER_KEY";
        /// <summary>
        /// File name of the license library. Like the keys above, it is a public constant, so other
        /// code reads it as BELLATORApp.LICENSE_FILE_NAME.
        /// </summary>
        public const string LICENSE_FILE_NAME = "MXSTEAMA.DLL";
        /// <summary>
        /// Executable name that StartService appends to the startup folder before launching it.
        /// </summary>
        public const string LICENSE_SERVICE_FILE = "SetupEx.exe";

        #region License Objects
        /// <summary>
        /// Created and shown by the constructor. Until then LoggedUser and LoggedUserPWD have no
        /// form to read from and throw NullReferenceException.
        /// </summary>
        private Login loginForm;

        /// <summary>
        /// The constructor does all of its work inside a check of this flag. With false,
        /// construction returns with every field left at its initializer value.
        /// </summary>
        private bool userAuthentication = true;
        private CrypKey.CrypKeyNET2 license;

        /// <summary>
        /// Cache written by the CurrentNumericFormat getter. It keeps the last selected format name
        /// when no format is currently selected.
        /// </summary>
        private string _currentNumericFormat;

        #endregion

        /// <summary>
        /// Default locale values, replaced through AppLocale and AppLocaleID.
        /// </summary>
        private string _appLocale = "en-US";
        private string _appLocaleID = "1";

        private string _uid = "";
        private EventHandler gk;
        private PEMainWindow _mainframe;
        private Valnoria.LightRidge.Options.BELLATOROptions _bellatorOptions;
        private Valnoria.LightRidge.ProjectOptions.BELLATORProjectOptions _bellatorProjOptions;
        private DBManager _dbManager;
        private Valnoria.Database.DataAdapter _dataAdapter;

        private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORDataStore _bellatorDataStore;

        private LRRUIManager _uiManager;
        private SymExcelWrapper _symExcelWrapper;
        /// <summary>
        /// Backing value for SetSelectedDBIndex.
        /// </summary>
        private int _nSelectedIndex;
        private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager _bindingManager;
        private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager _cascadingBindingManager;

        private bool _rememberPwd;
        private string _appPath;
        /// <summary>
        /// Created at field initialization, so it already exists when the constructor calls
        /// Initialize and subscribes its events.
        /// </summary>
        private RunController _runController = new RunController();
        private RunControlSet _activeRunControlSet;
        private RunOptions _runOptionsObj;
        private bool _onlineHistorianSimulator;
        private LastExecutedRunDel _lastExecutedMethod;

        private RecordingValuesManager _recordingValuesManager;
        private TimeWindow _timeWindow;
        private OverridesWindow _overridesWindow;
        private System.Threading.Timer _loginTimer;
        private BELLATORLogin _bellatorLogin;
        private Valnoria.Database.DBManager _dbSessionManager;
        private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager _compPropHistPropBindingManager;
        private System.Collections.Hashtable _histPropHashforHandlingPET = new System.Collections.Hashtable();

        //SiteComponent and its properties and their values
        private Hashtable _histPropHash = new Hashtable();

        //Hashtable which contains the linked history properties
        private Hashtable _histGroupPropHash = new Hashtable();

        /// <summary>
        /// Instance of the GraphicsManagers class
        /// </summary>
        private GraphicsManagers _graphicsManagers;


        private Syncfusion.Windows.Forms.Diagram.Controls.Diagram diagram1 = null;
        /// <summary>
        /// Legend details going for datagrid.
        /// </summary>
        private LegendDetails _legendDetails = new LegendDetails();
        /// <summary>
        /// Flag used while closing the application.
        /// </summary>
        private bool _isMainFrameClosingCalled = false;

        /// <summary>
        /// implication of the printpreview.
        /// </summary>
        System.Windows.Forms.PrintPreviewDialog _printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
        /// <summary>
        /// implicatoin of the print dialog
        /// </summary>
        System.Windows.Forms.PrintDialog _printDialog = new System.Windows.Forms.PrintDialog();
        /// <summary>
        /// implication of the pagesetup dialog.
        /// </summary>
        System.Windows.Forms.PageSetupDialog _pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
        // Version Infromation
        private Valnoria.LightRidge.Options.VersionInfo.BELLATORVersionInfo _bellatorVersionInfo = new Valnoria.LightRidge.Options.VersionInfo.BELLATORVersionInfo();
        private BELLATORExecutionEngine _executionEngine = new BELLATORExecutionEngine();

        Waithandle writeWaitHandle = new Waithandle();
        private ArrayList _arrValuesTransferList = new ArrayList();

        /// <summary>
        /// dissertate variable to see whether the recording is toggeled or not.
        /// </summary>
        private bool _toggleRecording = false;

        /// <summary>
        /// dissertate variable to see whether Trending is toggeled or not.
        /// </summary>
        private bool _toggleTrending = false;

        /// <summary>
        /// Contains Loaded Offline Historian Assemblies
        /// </summary>
        private Dictionary<string,IHistorian> _loadedOffLineHistorianAssemblies = new Dictionary<string,IHistorian>();

        /// <summary>
        /// Contains Loaded Online Historian Assemblies
        /// </summary>
        private Dictionary<string, IHistorian> _loadedOnLineHistorianAssemblies = new Dictionary<string,IHistorian>();

        /// <summary>
        /// Table used to to store snap shot of properties,qulaifiers used to rebuild water model based on this comparison.
        /// </summary>
        private Hashtable _htSnapShotForRebuildWaterModel = new Hashtable();

        /// <summary>
        /// Returned by ScriptingAppDomain and unloaded at the start of every completed run cycle. A
        /// reference taken before a cycle ends therefore points to an unloaded domain afterwards.
        /// </summary>
        AppDomain _scriptingAppDomain = null;


        /// <summary>
        /// Flags backing ResetNamedRangesFile and ResetMenus. They are only stored here, and both
        /// start as false.
        /// </summary>
        private bool _resetNamedRangesFile = false;
        private bool _resetMenus = false;

        /// <summary>
        /// Exposed read-only through ScriptRunner. It stays null unless another part of this
        /// partial class assigns it.
        /// </summary>
        BELLATORScriptRunner _scriptRunner = null;


        #region ChangesForRollback
       
        /// <summary>
        /// Each rollback item exists in a GSVC and a GTSVC variant: a values object, an ArrayList
        /// and a Hashtable for property values and for qualifier values, plus overrides of each
        /// kind. The two variants are kept as separate, parallel fields.
        /// </summary>
        BELLATORSiteComponentPropertyValues _rollBackPropertyValuesGSVC = new BELLATORSiteComponentPropertyValues();
        BELLATORSiteComponentPropertyValues _rollBackPropertyValuesGTSVC = new BELLATORSiteComponentPropertyValues();

        ArrayList _arrRollBakcPropertyValueGSVC = new ArrayList();
        ArrayList _arrRollBakcPropertyValueGTSVC = new ArrayList();

        public Hashtable _rollBackSettingsGSVCHash = new Hashtable();
        public Hashtable _rollBackSettingsGTSVCHash = new Hashtable();
        BELLATORSiteGroupPropertyQualifierValues _rollBackQualifierValuesGSVC = new BELLATORSiteGroupPropertyQualifierValues();
        ArrayList _arrRolleBackQualifierValuesGSVC = new ArrayList();

        public Hashtable _rollBackQualifierSettingsGSVCHash = new Hashtable();

        BELLATORSiteGroupPropertyQualifierValues _rollBackQualifierValuesGTSVC = new BELLATORSiteGroupPropertyQualifierValues();
        ArrayList _arrRolleBackQualifierValuesGTSVC = new ArrayList();
        public Hashtable _rollBackQualifierSettingsGTSVCHash = new Hashtable();
        public BELLATOROverrides _rollBackPVOverridesGSVC = new BELLATOROverrides();
        public BELLATOROverrides _rollBackPVOverridesGTSVC = new BELLATOROverrides();
        public BELLATORGroupOverrides _rollBackQVOverridesGSVC = new BELLATORGroupOverrides();
        public BELLATORGroupOverrides _rollBackQVOverridesGTSVC = new BELLATORGroupOverrides();

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of BELLATORApp
        /// </summary>
        /// <param name="args"></param>
        public BELLATORApp(string[] args)
        {
            if (userAuthentication)
            {
                // A null result stops startup at once. The constructor returns after the message,
                // with no main window created and no message loop started.
                string encodedDate = Read("");
                if (encodedDate == null)
                {
                    MessageBox.Show("Please check the previlages to run this application.", "PE-ADvisor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Int64.Parse throws FormatException or OverflowException for text that is not a
                // 64-bit integer. Nothing here catches that, so the exception leaves the
                // constructor.
                long rev = Int64.Parse(encodedDate);
                // Both values are in ticks of 100 nanoseconds, so one day of difference equals
                // 864,000,000,000.
                long now = DateTime.Now.Ticks;
                long diff = now - rev;

                // Registers this instance in the current AppDomain under "AppObject", so that
                // other code in the domain can fetch it with AppDomain.CurrentDomain.GetData. This
                // happens before the main window is built.
                AppDomain.CurrentDomain.SetData("AppObject", this);

                // OptionsFile and ProjectOptionsFile both build their full paths from this value.
                _appPath = Application.StartupPath;

                bool nIsProcessAlreadyRunning = false;
                // With arguments, only a first argument exactly equal to "BrownFox" sets the flag,
                // and any other first argument leaves it false. Without arguments, the running
                // process list decides instead.
                if (args.Length > 0)
                {
                    if (args[0] == "BrownFox")
                    {
                        nIsProcessAlreadyRunning = true;
                    }
                }
                else
                {
                    // GetProcessesByName also counts the current process, so exactly one match
                    // means this is the only instance with that name. For example, a second launch
                    // without arguments finds two processes, leaves the flag false and stops at
                    // the message below.
                    Process[] arrApps = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor");
                    if (arrApps.Length == 1)
                    {
                        nIsProcessAlreadyRunning = true;
                    }
                    else
                    {
                        // Checked only when the main process name did not give exactly one match.
                        // It uses the same one-match rule on the vshost process name.
                        Process[] arrAppsVisHost = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor.vshost");
                        if (arrAppsVisHost.Length == 1)
                        {
                            nIsProcessAlreadyRunning = true;
                        }
                    }
                }

                // Startup continues only when the flag was set by the argument or by a process
                // count of exactly one. Otherwise the user sees SID_PERUNNING and the constructor
                // returns.
                if (!nIsProcessAlreadyRunning)
                {
                    BELLATORMessagBox.ShowMessage("SID_PERUNNING", "SID_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Options must load before the main window, UI manager and login form are created,
                // because all of these read _bellatorOptions.
                if (!LoadOptions())
                    return;

                //Create the mainform
                _mainframe = new PEMainWindow(this);

                //Set the parentForm for Message box
                BELLATORMessagBox.ParentForm = _mainframe;

                // Create the User Interface Manager
                _uiManager = new LRRUIManager(_mainframe);
                // With no stored database connections, the Options dialog opens modally under the
                // "Login" context before the login form is built.
                if (_bellatorOptions.DataBaseConnectionInfosObj.Count == 0)
                {
                    Options options = new Options("Login");
                    options.ShowDialog();
                }
                // The login form receives the loaded options, and its control texts are filled by
                // InternationalizationUtils before it is shown.
                loginForm = new Login(_bellatorOptions);
                InternationalizationUtils.GetControlText(loginForm, null);
                DialogResult dlgResult = loginForm.ShowDialog();
                // Cancelling login calls Application.Exit and returns before Application.Run, so
                // the main window is never shown.
                if (dlgResult == DialogResult.Cancel)
                {
                    Application.Exit();
                    return;
                }

                // When Initialize fails, the user gets a warning and startup goes on with none of
                // the four handlers attached. RunCycleCompleted handling then never runs for this
                // controller.
                if (!_runController.Initialize())
                {
                    BELLATORMessagBox.ShowMessage("SID_RUNCONTROL_INFO", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    _runController.ReceivedPoint += new ReceivedPointDataDel(_runController_ReceivedPoint);
                    _runController.RunCycleCompleted += new EventHandler(_runController_RunCycleCompleted);
                    _runController.RunCompleted += new EventHandler(_runController_RunCompleted);
                    _runController.RunStarted += new RunStartedDel(_runController_RunStarted);
                }




                // The recording manager is created and initialized here, before messaging starts
                // and before the message loop.
                _recordingValuesManager = new RecordingValuesManager();
                _recordingValuesManager.Initialize();

                //Initialize the Messaging Server and Client
                MessagingClient.InitializeClient();

                //Add the close event for the form. This is very important in order to clean all the resources.
                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

                // Set just before the message loop starts, after all the setup above.
                Valnoria.BusinessObjects.CustomCollection.IsInitialized = true;



                // Blocks until the main window closes. The constructor therefore returns only when
                // the application has finished running.
                Application.Run(_mainframe);
            }
        }
        #endregion

        #region ClassProperties
        private void StartService()
        {
            // The full path is the startup folder, a backslash and LICENSE_SERVICE_FILE.
            ProcessStartInfo startInfo = new ProcessStartInfo(Application.StartupPath + "\\" + LICENSE_SERVICE_FILE);
            // With UseShellExecute false, the file is started directly as an executable rather
            // than through the shell. The returned Process is not kept.
            startInfo.UseShellExecute = false;
            Process.Start(startInfo);
        }

        /// <summary>
        /// Processes the snapshot of the linked parameters to water models by comparing with the current values.
        /// This will help us find if the user has made any changes to the linked parameters and thus help us to decide
        /// on re running the water model.
        /// </summary>
        private void CheckSnapShotForRebuildWaterModel()
        {
            // Reads the snapshot hashtable keyed by property value ID. IDs that are missing from
            // the snapshot are skipped.
            foreach (BELLATORSiteComponentPropertyValue pVal in BELLATORModel.PropertyValuesObj)
            {
                if (_htSnapShotForRebuildWaterModel.Contains(pVal.ID))
                {
                    // The stored entry is read with "as string", so an entry that is not a string
                    // becomes null and counts as different from any non-null PropertyValue.
                    if (_htSnapShotForRebuildWaterModel[pVal.ID] as string != pVal.PropertyValue)
                    {
                        // The first mismatch sets the flag and stops the loop. This method never
                        // sets the flag back to false. For example, a snapshot of "10" against a
                        // current value of "12" sets RebuildWaterModel.
                        BELLATORModel.RebuildWaterModel = true;
                        break;
                    }
                }
            }

        }



        /// <summary>
        /// Handler for the RunCycleCompleted Event coming from the RunController
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">EventArguments</param>
        private void _runController_RunCycleCompleted(object sender, EventArgs e)
        {
            // Any exception here is logged by the catch below. A throw in an early step
            // therefore skips the graphics refresh and RunDQSP for this cycle.
            try
            {
                // Unloading the scripting domain is the first step of cycle handling, ahead of the
                // repaint and the graphics work.
                AppDomain.Unload(_scriptingAppDomain);
                MainFrame.Invalidate(true);

                // BeginInvoke runs the snapshot check on a thread-pool thread while this handler
                // continues. EndInvoke is never called, so exceptions from the check do not reach
                // the catch below.
                ProcessSnapShotForRebuildWaterModelDel del = new ProcessSnapShotForRebuildWaterModelDel(CheckSnapShotForRebuildWaterModel);
                del.BeginInvoke(null, null);

                Logger.LogMessage("Inside Run Cycle Completed before process graphics ", Logger.Level.Info);

                bool publishToWeb = false;
                // && binds tighter than ||, so ProcessGraphics runs when publishing is on with no
                // managers, or publishing is off with managers present. Publishing on with
                // managers flags the existing canvases. The last branch covers the remaining case,
                // publishing off with no managers, and builds new managers.
                if (GetOptions().PublishGraphics && GraphicsManagersObj == null || !GetOptions().PublishGraphics && GraphicsManagersObj != null)
                {
                    ProcessGraphics();
                }
                else if (GetOptions().PublishGraphics && GraphicsManagersObj != null)
                {
                    // Publishing is already known to be on here, so whether to publish to the web
                    // depends only on the toolbar button being checked.
                    if (GetOptions().PublishGraphics && _mainframe.tlbPublishToWeb.Checked)
                    {
                        publishToWeb = true;
                    }

                    if (publishToWeb)
                    {
                        // Looks up the current user's publisher record by user ID. When none
                        // exists, a new one is built from the session user, with an empty ModeID
                        // and the machine name as IPAddress.
                        BELLATORWebPublisherUser publisher = BELLATORModel.WebPublishUsers.GetWebPublishUserFromID(DBManagerObj.AccessControlModel.UserID);
                        if (publisher == null)
                        {
                            publisher = new BELLATORWebPublisherUser();
                            publisher.PublisherName = DBManagerObj.AccessControlLayer.Model.UserName;
                            publisher.PublisherUID = DBManagerObj.AccessControlLayer.Model.UserID;
                            publisher.ModeID = "";
                            publisher.IPAddress = Environment.MachineName;
                            BELLATORModel.WebPublishUsers.Add(publisher);
                            // Only the pending changes of the collection are committed, which here
                            // means the newly added publisher.
                            DBManagerObj.CommitCollection(BELLATORModel.WebPublishUsers.GetChanges());
                        }
                    }

                    if (publishToWeb)
                    {
                        string userName = DBManagerObj.AccessControlLayer.Model.UserName;
                        // The folder is the web config path plus the user name. For example,
                        // "C:\Web" and the user "ops" give "C:\Web\ops\".
                        // Directory.CreateDirectory also creates any missing parent folders.
                        string publishPath = _bellatorOptions.WebConfigPath + "\\" + userName + "\\";
                        if (!Directory.Exists(publishPath))
                        {
                            Directory.CreateDirectory(publishPath);
                        }
                    }

                    // Each manager runs in its own empty catch, so a canvas that fails to process
                    // does not stop the rest. An entry that is not a GraphicsManager becomes null
                    // and its NullReferenceException is swallowed too.
                    foreach (DictionaryEntry entry in GraphicsManagersObj.HashGraphicsManagerList)
                    {
                        try
                        {
                            GraphicsManager manager = entry.Value as GraphicsManager;
                            ProcessCanvasForFlagging(manager.CanvasObj);
                        }
                        catch
                        {
                        }
                    }
                }
                else if (!GetOptions().PublishGraphics && GraphicsManagersObj == null)
                {
                    // The new managers object is assigned to the field first, so
                    // GraphicsManagersObj returns it in the loop below.
                    _graphicsManagers = new GraphicsManagers();
                    foreach (BELLATORSavedView savedView in BELLATORModel.SavedViews)
                    {
                        // After each saved view's manager is created, the canvas processed is the
                        // one of whichever manager is active at that point.
                        GraphicsManagersObj.CreateGraphicsManager(savedView.ID);
                        ProcessCanvasForFlagging(GraphicsManagersObj.ActiveManager.CanvasObj);
                    }
                }

                Logger.LogMessage("Inside Run Cycle Completed after process graphics ", Logger.Level.Info);
                // Runs last, and only when none of the steps above threw.
                _dbManager.RunDQSP();
            }
            catch (Exception ex)
            {
                // Failures are written at Info level with the full exception text, and the handler
                // does not rethrow.
                Logger.LogMessage("Run Cycle Completed failed: " + ex.ToString(), Logger.Level.Info);
            }
        }

        public AppDomain ScriptingAppDomain
        {
            // Returns the current domain field, whether it is null, live or already unloaded.
            get
            {
                return _scriptingAppDomain;
            }
        }

        /// <summary>
        /// The binding manager which contains the cascading data source.
        /// </summary>
        public Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager BELLATORCascadeBindingManagerObj
        {
            get
            {
                return _cascadingBindingManager;
            }
        }

        /// <summary>
        /// Flag indicating whether to reset the named ranges preference file.
        /// </summary>
        public bool ResetNamedRangesFile
        {
            set
            {
                _resetNamedRangesFile = value;
            }
            get
            {
                return _resetNamedRangesFile;
            }
        }

        /// <summary>
        /// indicating whether to reset the menu values..
        /// </summary>
        public bool ResetMenus
        {
            set
            {
                _resetMenus = value;
            }
            get
            {
                return _resetMenus;
            }
        }
        /// <summary>
        /// MainFrame of the application.
        /// </summary>
        public PEMainWindow MainFrame
        {
            // Null until the constructor has created the main window.
            get
            {
                return _mainframe;
            }
        }

        /// <summary>
        /// Returns the user name
        /// </summary>
        public string LoggedUser
        {
            // Read from the login form, so the value reflects what was entered in the dialog.
            get
            {
                return loginForm.UserName;
            }


        }
        public string LoggedUserPWD
        {
            // Returns the password text held by the login form.
            get
            {
                return loginForm.PassW;
            }
        }


        /// <summary>
        /// TimeWindow for the application
        /// </summary>
        public TimeWindow TimeWindowObj
        {
            // Plain stored reference, with no checks on get or set.
            get
            {
                return _timeWindow;
            }
            set
            {
                _timeWindow = value;
            }
        }
        public OverridesWindow OverridesWindow
        {
            get
            {
                return _overridesWindow;
            }
            set
            {
                _overridesWindow = value;
            }
        }

        /// <summary>
        /// New TransPosed View .
        /// </summary>
        private TransPosedView _transPosedView = null;
        public TransPosedView TransPosedView
        {
            get
            {
                return _transPosedView;
            }
            set
            {
                _transPosedView = value;
            }
        }

        #region ClassProperties


        /// <summary>
        /// Returns the DBManager
        /// </summary>
        public DBManager DBManagerObj
        {
            // Plain stored reference. Any caller may replace the database manager through the
            // setter.
            get
            {
                return _dbManager;
            }
            set
            {
                _dbManager = value;
            }
        }



        private Valnoria.Database.DBManager SessionDBManagerObj
        {
            // Private accessor pair for the session database manager. It is visible only inside
            // this class.
            get
            {
                return _dbSessionManager;
            }
            set
            {
                _dbSessionManager = value;
            }
        }

        /// <summary>
        /// Returns the Data Adapter
        /// </summary>
        public Valnoria.Database.DataAdapter DataAdapterObj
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
        /// Returns the DataStore
        /// </summary>
        public Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORDataStore BELLATORDataStoreObj
        {
            // Plain stored reference to the data store, with no checks on get or set.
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
        /// Returns the User Interface Manager
        /// </summary>
        public Valnoria.LightRidge.PEAdvisor.LRRUIManager LRRUIManagerObj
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
        /// Returns the Excel Wrapper
        /// </summary>
        public Valnoria.LightRidge.ExcelWrapper.SymExcelWrapper SymExcelWrapperObj
        {
            get
            {
                return _symExcelWrapper;
            }
            set
            {
                _symExcelWrapper = value;
            }
        }

        /// <summary>
        /// Gets the Application Locale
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
        /// Returns the user name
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
        /// Returns the Application Path of PEAdvisor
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

        /// <summary>
        /// Returns the Options File PEAdvisor
        /// </summary>
        public string OptionsFile
        {
            // The getter joins the startup path with the relative part, for example "C:\App" +
            // "\config\options.xml". The setter changes only the relative part, so a new value
            // needs its own leading backslash.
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
        /// Gets or Sets the Selected DB index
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

        private string projOptionsFile = "\\config\\ProjectOptions.xml";

        /// <summary>
        /// Relative path in the same leading-backslash form as the two other config file paths.
        /// </summary>
        private string versionFile = "\\config\\version.xml";

        /// <summary>
        /// Returns the Options File PEAdvisor
        /// </summary>
        public string ProjectOptionsFile
        {
            get
            {
                // Built the same way as OptionsFile, with no setter.
                return _appPath + projOptionsFile;
            }
        }

        public Valnoria.LightRidge.PEAdvisor.RunController RunControllerObj
        {

            get
            {
                // The instance created at field initialization. Its events are wired only if
                // Initialize succeeded.
                return _runController;
            }
        }

        public Valnoria.LightRidge.Runcontrol.RunControlSet ActiveRunControlSet
        {
            set
            {
                // Plain stored value, with no checks on get or set.
                _activeRunControlSet = value;
            }
            get
            {
                return _activeRunControlSet;
            }
        }

        public Valnoria.LightRidge.Runcontrol.RunOptions RunOptionsObj
        {
            set
            {
                _runOptionsObj = value;
            }
            get
            {
                return _runOptionsObj;
            }
        }

        public bool OnlineHistorianSimulator
        {
            // Plain stored flag, not read anywhere in this file.
            set
            {
                _onlineHistorianSimulator = value;
            }
            get
            {
                return _onlineHistorianSimulator;
            }
        }

        public Valnoria.LightRidge.PEAdvisor.RecordingValuesManager RecordingValuesManagerObj
        {
            set
            {
                _recordingValuesManager = value;
            }
            get
            {
                return _recordingValuesManager;
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether to close the application(ValnoriaBELLATOREngg).
        /// </summary>
        public bool IsMainFrameClosingCalled
        {
            // Plain stored flag that the getter returns unchanged.
            get
            {
                return _isMainFrameClosingCalled;
            }
            set
            {
                _isMainFrameClosingCalled = value;
            }
        }

        /// <summary>
        /// printset up values
        /// </summary>
        public System.Windows.Forms.PrintDialog PrintDialogObj
        {
            // The print, preview and page setup dialogs are created at field initialization. Every
            // caller therefore shares one instance of each unless it is replaced through a setter.
            get
            {
                return _printDialog;
            }
            set
            {
                _printDialog = value;
            }
        }


        /// <summary>
        /// print preview of the grid.
        /// </summary>
        public System.Windows.Forms.PrintPreviewDialog PrintPreviewDialogObj
        {
            get
            {
                return _printPreviewDialog;
            }
            set
            {
                _printPreviewDialog = value;
            }
        }

        /// <summary>
        /// gridformat on the grid.
        /// </summary>
        public System.Windows.Forms.PageSetupDialog PageSetupDialogObj
        {
            get
            {
                return _pageSetupDialog;
            }
            set
            {
                _pageSetupDialog = value;
            }
        }

        private string _dynamicCaseID;

        public string DynamicCaseID
        {
            // Plain stored value, null until set.
            get
            {
                return _dynamicCaseID;
            }
            set
            {
                _dynamicCaseID = value;
            }
        }

        public Valnoria.LightRidge.Options.VersionInfo.BELLATORVersionInfo VersionInfo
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

        /// <summary>
        /// Get property ToggleRecording.
        /// </summary>
        public bool ToggleRecording
        {
            // Plain stored flag, false until set.
            get
            {
                return _toggleRecording;
            }
            set
            {
                _toggleRecording = value;
            }
        }

        /// <summary>
        /// Get property ToggleTrending.
        /// </summary>
        public bool ToggleTrending
        {
            get
            {
                return _toggleTrending;
            }
            set
            {
                _toggleTrending = value;
            }
        }

        /// <summary>
        /// Gets or sets the current numerica format
        /// </summary>
        public string CurrentNumericFormat
        {
            get
            {
                // Takes the first format whose IsSelected is true. When none is selected, the
                // getter returns the previously cached name, which is null before any match. It
                // reads _bellatorOptions, so it needs options to be loaded first.
                foreach (NumericfFormatInfo numericFormat in _bellatorOptions.NumericFormat)
                {
                    if (numericFormat.IsSelected)
                    {
                        _currentNumericFormat = numericFormat.FormatName;
                        break;
                    }
                }
                return _currentNumericFormat;
            }
        }

        public GraphicsManagers GraphicsManagersObj
        {

            get
            {
                return _graphicsManagers;
            }
            set
            {
                _graphicsManagers = value;
            }
        }


        /// <summary>
        /// Returns Loaded Online Historian Assemblies.
        /// </summary>
        public Dictionary<string, IHistorian> LoadedOnLineHistorianAssemblies
        {
            // Returns the live dictionary rather than a copy, so callers add and remove historians
            // in place. There is no setter.
            get
            {
                return _loadedOnLineHistorianAssemblies;
            }
        }

        /// <summary>
        /// Returns Loaded OffLine Historian Assemblies.
        /// </summary>
        public Dictionary<string, IHistorian> LoadedOffLineHistorianAssemblies
        {
            // Returns the live dictionary in the same way as the online property.
            get
            {
                return _loadedOffLineHistorianAssemblies;
            }
        }

        /// <summary>
        /// Gets or Sets wheteher to remmber password or not.
        /// </summary>
        public bool RememberPwd
        {
            // Plain stored flag that the getter returns unchanged.
            get
            {
                return _rememberPwd;
            }
            set
            {
                _rememberPwd = value;
            }
        }

        /// <summary>
        /// Gets the scriptRunner Object .
        /// </summary>
        public BELLATORScriptRunner ScriptRunner
        {
            // Read-only access. The value is null until the field is assigned elsewhere in this
            // partial class.
            get
            {
                return _scriptRunner ;
            }
            
        }

        #endregion
        #endregion
    }
}
