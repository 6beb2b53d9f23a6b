/*
 * Holds the application's settings as one object: nested option sets such as DBConnectionInfos,
 * CalcEngineOptionsSet and GUIPreferencesSet, connection objects, display flags and small lists.
 * XML serialization attributes decide what reaches the options file. The four connection objects
 * carry XmlIgnore, and the label visibility list is written through SavedGraphicsLblsVisibility.
 * The parameterless constructor creates only empty containers, while BELLATOROptions(bool) fills
 * in defaults through LoadDefaults. LoadDefaultFormats adds the two number formats only when the
 * list is empty, so callers run it after construction or loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options.DBOptions;
using Valnoria.LightRidge.Options.TrendCompressionOptions;
using Valnoria.LightRidge.Options.GUIPreferences;
using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.Options
{
    /// <summary>
    /// Plain holder for an ID, a Type and a DatabaseName. Both public BELLATOROptions constructors
    /// start it as an empty instance with all three null.
    /// </summary>
    [Serializable]
    public class BELLATORManualEntryHistorianDataBase
    {
        private string _id;
        private string _type;
        private string _dbName;

        public BELLATORManualEntryHistorianDataBase()
        {
            
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string DatabaseName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

    }

    public class BELLATOROptions 
    {
        #region Privvate variables
        private DBOptions.DBConnectionInfos _dbConnectionInfosObj;
        private HistOptions.HistorianConnectionInfos _histConnectionInfosObj;
        private CalcEngineOptions.CalcEngineOptionsSet _calcEngineOptionsObj;
        private GUIPreferences.GUIPreferencesSet _GUIPreferencesObj;
        private FlagTolerance.FlagToleranceSet _flagToleranceObj;
        private DataHistorianOption.DataHistorianOptionSet _dataHistorianOptionsObj;        
        private Backup.BackupSet _backupOptionsObj;
        private CaseMgmtOptions.CaseMgmtOptionsSet _caseMgmntOptionsObj;
        private List<NumericfFormatInfo> _format;
        private string _overridestemplatepath;
        /// <summary>
        /// LoadDefaults sets this to 0 right after adding its single placeholder DBInfo, so the
        /// default selection is that placeholder.
        /// </summary>
        private int _selectedDBIndex = 0;
        private int _selectedHistorianIndex = 0;
        private ArrayList _dbTypes;
        private bool _disablePersistance;
        private bool _useDefaultSettings;
        private bool _useSimulator;
        private bool _enablePET;
        private bool _showRunStatus;
        private string[] _histTextCollection;
        private string _sLastLoggedInUser = "";
        private bool _showLabels;
        private bool _isTunningDBChanged;
        private BELLATORTuningConnections _tuningConnectionObj;
        private BELLATOROfflineConnections _offlineConnectionObj;
        private BELLATORRecordingValuesConnections _recordingValuesConnectionObj;
        private BELLATOROnlineAdaptorConnections _onlineAdaptorConnectionObj;
        /// <summary>
        /// The same default is applied again in LoadDefaults, so every constructor starts with
        /// OperationalIndicatorTool.
        /// </summary>
        private Valnoria.Globals.Enums.ToolTipOptions _toolTipOptions = Enums.ToolTipOptions.OperationalIndicatorTool;
        private BELLATORMessagingServerInfo _messagingServerInfoObj;
        private BELLATORManualEntryHistorianDataBase _manualEntryHistDB;
        private string _webConfigPath;
        private bool _publishGraphics;
        private bool _readInputsFromEngine = false;
        private string _lastLoggedInUserPwd;
        private bool _rememberPwd;
        private bool _useTemplateOverrides;
        private bool _publishWeb;
        private BELLATORTrendCompressionDetails _trendCompDetails = null;
        /// <summary>
        /// The initializer runs before any constructor body, including the serialization one. That
        /// is why LoadDefaults can append to this list without creating it first.
        /// </summary>
        private List<bool> _graphicsLblsVisibility = new List<bool>();

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Only the listed containers are created. The historian, calc engine, flag tolerance, data
        /// historian, backup, case management, trend and connection objects stay null, and so does
        /// HistTextCollection. Callers must check these before use.
        /// </summary>
        public BELLATOROptions()
        {
            _dbConnectionInfosObj = new DBConnectionInfos();
            _dbTypes = new ArrayList();
            _format = new List<NumericfFormatInfo>();
            _manualEntryHistDB = new BELLATORManualEntryHistorianDataBase();
            _GUIPreferencesObj = new GUIPreferencesSet();
            // Replaces the initializer's list with another empty one. The ten label defaults then
            // come from the GraphicsLblsVisibility getter on first read.
            _graphicsLblsVisibility = new List<bool>();
        }

        /// <summary>
        /// The argument is never read, so any call to this overload, with true or false, runs
        /// LoadDefaults.
        /// </summary>
        public BELLATOROptions(bool isDefault)
        {
            LoadDefaults();
        }

        #endregion

        /// <summary>
        /// The body sets nothing, so only the field initializers apply. The index fields are 0, the
        /// tooltip option is OperationalIndicatorTool, LastLoggedInUser is "", the label list is
        /// empty, and the other references are null.
        /// </summary>
        protected BELLATOROptions(SerializationInfo info,StreamingContext context)
        {
            
        }

        /// <summary>
        /// Defaults to be loaded
        /// </summary>
        private void LoadDefaults()
        {
            _dbConnectionInfosObj = new DBConnectionInfos();
            _dbTypes = new ArrayList();
            _format = new List<NumericfFormatInfo>();
            _manualEntryHistDB = new BELLATORManualEntryHistorianDataBase();
            _GUIPreferencesObj = new GUIPreferencesSet();
            
            // A placeholder entry of type ACCESS whose name asks the user to configure the
            // database. Index 0 selects it.
            DBInfo dbInfo = new DBInfo();
            dbInfo.DatabaseName = "Please Configure the database";
            dbInfo.DatabaseTypeStr = "ACCESS";
            _dbConnectionInfosObj.Add(dbInfo);
            SelectedDBIndex = 0;
            // DBTypes has no setter, so the list is filled through the instance its getter
            // returns, in the order ACCESS then SQLSERVER.
            DBTypes.Add("ACCESS");
            DBTypes.Add("SQLSERVER");
            DisablePersistance = false;
            EnablePET = false;
            ShowRunStatus = true;
            UsePreSetDefaultSetting = true;
            ReadInputsFromEngine = false;
            ShowLabels = false;
            LastLoggedInUser = "System Admin";
            _GUIPreferencesObj.RollOverLimit = 0;
            // Ten slots, each set by index from 0 to 9. Any later code reading an index past 9
            // would throw.
            HistTextCollection = new string[10];
            HistTextCollection.SetValue("ON", 0);
            HistTextCollection.SetValue("OFF", 1);
            HistTextCollection.SetValue("LOW", 2);
            HistTextCollection.SetValue("MED", 3);
            HistTextCollection.SetValue("HIGH", 4);
            HistTextCollection.SetValue("SLOW", 5);
            HistTextCollection.SetValue("RUNNING", 6);
            HistTextCollection.SetValue("STOPPED", 7);
            HistTextCollection.SetValue("NO", 8);
            HistTextCollection.SetValue("YES", 9);

            ToolTipOptions = Enums.ToolTipOptions.OperationalIndicatorTool;

            // Appends to the initializer's empty list, so construction through this overload ends
            // with exactly ten true values.
            for (int i = 0; i < 10; i++)
            {
                _graphicsLblsVisibility.Add(true);
            }
            }

        /// <summary>
        /// Runs only when the list is missing or empty, so calling it again or after loading keeps
        /// an existing list unchanged. On an empty list, en-US ends first and selected, and en-GB
        /// second and not selected.
        /// </summary>
        public void LoadDefaultFormats()
        {
            if (_format == null)
                _format = new List<NumericfFormatInfo>();

            if (_format.Count == 0)
            {
                NumericfFormatInfo usFormat = new NumericfFormatInfo();
                usFormat.DisplayName = "English (United States)";
                usFormat.FormatName = "en-US";
                usFormat.IsSelected = true;
                NumericfFormatInfo ukFormat = new NumericfFormatInfo();
                ukFormat.DisplayName = "English (United Kingdom)";
                ukFormat.FormatName = "en-GB";
                ukFormat.IsSelected = false;
                _format.Add(usFormat);
                _format.Add(ukFormat);
            }
        }

        #region Public properties

        public DBOptions.DBConnectionInfos DataBaseConnectionInfosObj
        {
            get { return _dbConnectionInfosObj; }
            set { _dbConnectionInfosObj = value; }
        }

        public HistOptions.HistorianConnectionInfos HistorianConnectionInfosObj
        {
            get { return _histConnectionInfosObj; }
            set { _histConnectionInfosObj = value; }
        }

        public CalcEngineOptions.CalcEngineOptionsSet CalcEngineOptionsObj
        {
            get { return _calcEngineOptionsObj; }
            set { _calcEngineOptionsObj = value; }
        }

        public GUIPreferences.GUIPreferencesSet GUIPreferencesObj
        {
            get { return _GUIPreferencesObj; }
            set { _GUIPreferencesObj = value; }
        }

        public FlagTolerance.FlagToleranceSet FlagToleranceObj
        {
            get { return _flagToleranceObj; }
            set { _flagToleranceObj = value; }
        }

        public DataHistorianOption.DataHistorianOptionSet DataHistorianOptionsObj
        {
            get { return _dataHistorianOptionsObj; }
            set { _dataHistorianOptionsObj = value; }
        }

        public Backup.BackupSet BackupOptionsObj
        {
            get { return _backupOptionsObj; }
            set { _backupOptionsObj = value; }
        }

        public CaseMgmtOptions.CaseMgmtOptionsSet CaseMgmntOptionsObj
        {
            get { return _caseMgmntOptionsObj; }
            set { _caseMgmntOptionsObj = value; }
        }

        public int SelectedDBIndex
        {
            get { return _selectedDBIndex; }
            set { _selectedDBIndex = value; }
        }

        public int SelectedHistorianIndex
        {
            get { return _selectedHistorianIndex; }
            set { _selectedHistorianIndex = value; }
        }

        /// <summary>
        /// Read-only: the list can only be changed through the instance returned here.
        /// </summary>
        public ArrayList DBTypes
        {
            get { return _dbTypes; }
        }

        /// <summary>
        /// XmlSerializer skips this and the other three XmlIgnore connection objects, so they are
        /// neither written to the options file nor restored from it, and must be assigned at run
        /// time.
        /// </summary>
        [XmlIgnore]
        public BELLATORRecordingValuesConnections RecordingValuesConnectionObj
        {
            get { return _recordingValuesConnectionObj; }
            set { _recordingValuesConnectionObj = value; }
        }

        [XmlIgnore]
        public BELLATORTuningConnections TuningConnectionObj
        {
            get { return _tuningConnectionObj; }
            set { _tuningConnectionObj = value; }
        }

        [XmlIgnore]
        public BELLATOROfflineConnections OfflineConnectionObj
        {
            get { return _offlineConnectionObj; }
            set { _offlineConnectionObj = value; }
        }

        [XmlIgnore]
        public BELLATORMessagingServerInfo MessagingServerInfoObj
        {
            get { return _messagingServerInfoObj; }
            set { _messagingServerInfoObj = value; }
        }

        public bool DisablePersistance
        {
            get { return _disablePersistance; }
            set { _disablePersistance = value; }
        }

        public bool UsePreSetDefaultSetting
        {
            get { return _useDefaultSettings; }
            set { _useDefaultSettings = value; }
        }

        public bool UseSimulator
        {
            get { return _useSimulator; }
            set { _useSimulator = value; }
        }

        public bool EnablePET
        {
            get { return _enablePET; }
            set { _enablePET = value; }
        }

        public bool ShowRunStatus
        {
            get { return _showRunStatus; }
            set { _showRunStatus = value; }
        }

        public string[] HistTextCollection
        {
            get { return _histTextCollection; }
            set { _histTextCollection = value; }
        }

        public string LastLoggedInUser
        {
            get { return _sLastLoggedInUser; }
            set { _sLastLoggedInUser = value; }
        }

        public string LastLoggedInUserPwd
        {
            get { return _lastLoggedInUserPwd; }
            set { _lastLoggedInUserPwd = value; }
        }

        public bool RememberPwd
        {
            get { return _rememberPwd; }
            set { _rememberPwd = value; }
        }

		public bool ReadInputsFromEngine
        {
            get { return _readInputsFromEngine; }
            set { _readInputsFromEngine = value; }
        }

        public bool ShowLabels
        {
            get { return _showLabels; }
            set { _showLabels = value; }
        }

        public bool TunningConfigurationChanged
        {
            get { return _isTunningDBChanged; }
            set { _isTunningDBChanged = value; }
        }

        public BELLATORManualEntryHistorianDataBase ManualEntryHistorianDataBaseObj
        {
            get { return _manualEntryHistDB; }
            set { _manualEntryHistDB = value; }
        }

        public Valnoria.Globals.Enums.ToolTipOptions ToolTipOptions
        {
            get { return _toolTipOptions; }
            set { _toolTipOptions = value; }
        }

        /// <summary>
        /// Non-null after either public constructor; only the serialization constructor leaves it
        /// null. LoadDefaultFormats creates it when it is null.
        /// </summary>
        public List<NumericfFormatInfo> NumericFormat
        {
            get { return _format; }
        }

        public BELLATORTrendCompressionDetails TrendCompDetails
        {
            get { return _trendCompDetails; }
            set { _trendCompDetails = value; }
        }

        public string WebConfigPath
        {
            get { return _webConfigPath; }
            set { _webConfigPath = value; }
        }

        public bool PublishGraphics 
        {
            get { return _publishGraphics; }
            set { _publishGraphics = value; }
        }

        public bool UseTemplateOverrides
        {
            get { return _useTemplateOverrides; }
            set { _useTemplateOverrides = value; }
        }

        public string OverridesTemplatePath
        {
            get { return _overridestemplatepath; }
            set { _overridestemplatepath = value; }
        }

        public bool PublishWeb
        {
            get { return _publishWeb; }
            set { _publishWeb = value; }
        }

        /// <summary>
        /// A null or empty list is refilled with ten true values on read. The options file is read
        /// through SavedGraphicsLblsVisibility, so the saved values are not added after them.
        /// </summary>
        [XmlIgnore]
        public List<bool> GraphicsLblsVisibility
        {
            get
            {
                // The getter swaps in a new list when it finds none or an empty one. Example:
                // after the serialization constructor the list is empty, so the first read here
                // yields ten true values. SavedGraphicsLblsVisibility then returns those same ten.
                if (_graphicsLblsVisibility == null || _graphicsLblsVisibility.Count == 0)
                {
                    _graphicsLblsVisibility = new List<bool>();
                    for (int i = 0; i < 10; i++)
                    {
                        _graphicsLblsVisibility.Add(true);
                    }
                }
                return _graphicsLblsVisibility;
            }
        }

        /// <summary>
        /// The same list as the options file keeps it, under the name GraphicsLblsVisibility,
        /// without the ten defaults.
        /// </summary>
        [XmlArray("GraphicsLblsVisibility")]
        [System.ComponentModel.Browsable(false)]
        public List<bool> SavedGraphicsLblsVisibility
        {
            // Returns the field as it stands, with no defaults added. It can be empty, and it is
            // null only if nothing created it.
            get { return _graphicsLblsVisibility; }
        }
        
        #endregion
    }
}
