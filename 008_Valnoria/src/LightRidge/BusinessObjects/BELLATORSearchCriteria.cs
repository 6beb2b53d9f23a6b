/*
 * Maps one row of the SearchCriteria table to an object and back. CopyRecord fills the properties
 * from an IDataRecord, and SetData writes them into the named parameters of a database command.
 * Most persisted setters call SetDirtyFlag with their column name. Name, Description,
 * ResultViewTemplateID, Source and TimeSeriesData also pass the value being replaced to
 * MarkForUpdation first. Six child collections, created empty in the constructor, hang off the
 * criteria through SymChildData attributes. A new instance gets a fresh GUID as its ID, which
 * CopyRecord overwrites when the record's ID is not DBNull.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteria")]
    public class BELLATORSearchCriteria : BaseObject
    {
        #region declarations
        /// <summary>
        /// _userID and _timeID start as empty strings and _userSettingsID starts as null; the other
        /// reference fields start as null, and SetData turns any null value it writes into DBNull.
        /// </summary>
        private string _id;
        private string _name;
        private string _description;
        private string _searchTableId;
        private bool _timeSeriesData;
        private string _resultViewTemplateID;
        private string _userID = "";
        private string _templateClass;
        private string _timeID = "";
        private string _source;
        private string _userSettingsID = null;
        /// <summary>
        /// These collections are created in the constructor, so their getters return an empty
        /// collection rather than null unless a setter replaces one.
        /// </summary>
        private BELLATORSearchCriteriaItems _bellatorSearchCriteriaItems;
        private BELLATORSearchCriteriaLevels _bellatorSearchCriteriaLevels;
        private BELLATORSearchCriteriaModes _bellatorSearchCriteriaModes;
        private BELLATORSearchCriteriaTimeSeriesDatas _bellatorSearchCriteriaTimeSeriesDatas;
        private BELLATORSearchCriteriaPropertyTypes _bellatorSearchCriteriaPropertyTypes;
        private BELLATORSearchCriteriaQualifiers _bellatorSearchCriteriaQualifiers;
        /// <summary>
        /// Holds the array given to the setter or read by CopyRecord from the SizeXml column, as
        /// is.
        /// </summary>
        private byte[] _sizeXml;
        #endregion

        #region constructors
        /// <summary>
        /// The ID is assigned through its setter, so even a brand-new criteria already has ID
        /// flagged dirty before any other field is set.
        /// </summary>
        public BELLATORSearchCriteria()
        {
            //setting unique id for each criteria
            ID = Guid.NewGuid().ToString();
            _bellatorSearchCriteriaItems = new BELLATORSearchCriteriaItems();
            _bellatorSearchCriteriaLevels = new BELLATORSearchCriteriaLevels();
            _bellatorSearchCriteriaModes = new BELLATORSearchCriteriaModes();            
            _bellatorSearchCriteriaTimeSeriesDatas = new BELLATORSearchCriteriaTimeSeriesDatas();
            _bellatorSearchCriteriaPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();
            _bellatorSearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Key field for this table
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        //Name of the search criteria
        [SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The first assignment, while _name is still null or empty, only sets the dirty
                // flag. Later assignments also pass the previous name and the current tick count
                // to MarkForUpdation; for example, renaming Sales to Sales2 passes Sales.
                if (_name != null && _name != "")
                {
                    //If the criteria name is changed old tab's order has to be taken care of(as key [name] is changed)
                    //so keeping a track of old one
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
        }

        //description of the criteria
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Same guard as Name: a null or empty previous description is never handed to
                // MarkForUpdation.
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                SetDirtyFlag("Description");
            }
        }

        /// <summary>
        /// The setter flags this column dirty but never calls MarkForUpdation.
        /// </summary>
        [SymDataField("TemplateClass", "TemplateClass", "TemplateClass", false, 1, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string TemplateClass
        {
            get
            {
                return _templateClass;
            }
            set
            {
                _templateClass = value;
                SetDirtyFlag("TemplateClass");
            }
        }
        //The table on which the search is applied
        [SymForeignKeyField("SearchTableID", typeof(BELLATORSearchTables), "TableName", "ID")]        
        [SymDataField("SearchTableID", "SearchTableID", "SearchTableID", false, 0, Enums.DisplayTypes.ForeignKeyValue, Enums.DisplayEditTypes.Read)]
        public string SearchTableID
        {
            get
            {
                return _searchTableId;
            }
            set
            {
                _searchTableId = value;
                SetDirtyFlag("SearchTableID");
            }
        }        

       

        //Time Series data for this criteria or not
        [SymDataField("TimeSeriesData", "TimeSeriesData", "SID_TIMESERIESDATA", true, 2, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public bool TimeSeriesData
        {
            get
            {
                return _timeSeriesData;
            }
            set
            {
                // There is no guard here, so MarkForUpdation receives the old flag on every
                // assignment, including the default false before the first value is set.
                MarkForUpdation("TimeSeriesData", "TimeSeriesData", DateTime.Now.Ticks, _timeSeriesData);
                _timeSeriesData = value;
                SetDirtyFlag("TimeSeriesData");
            }
        }

        //Result view template of this criteria
        [SymDataField("ResultViewTemplateID", "ResultViewTemplateID", "SID_RESULTVIEWTEMPLATEID", true, 3, Enums.DisplayTypes.ForeignKeyValue, Enums.DisplayEditTypes.Edit)]
        [SymForeignKeyField("ResultViewTemplateID", typeof(BELLATORResultViewTemplates), "ViewName", "ID")]
        public string ResultViewTemplateID
        {
            get
            {
                return _resultViewTemplateID;
            }
            set
            {
                // Tracked like Name: only a non-empty previous template ID reaches
                // MarkForUpdation.
                if (_resultViewTemplateID != null && _resultViewTemplateID != "")
                {
                    MarkForUpdation("ResultViewTemplateID", "ResultViewTemplateID", DateTime.Now.Ticks, _resultViewTemplateID);
                }
                _resultViewTemplateID = value;
                SetDirtyFlag("ResultViewTemplateID");
            }
        }
        /// <summary>
        /// Each child attribute names ID on this object and SearchCriteriaID on the child rows. The
        /// collection setters do not call SetDirtyFlag, so replacing a collection does not mark
        /// this criteria dirty.
        /// </summary>
        [SymChildData("ID", typeof(BELLATORSearchCriteriaItems), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaItem))]
        public BELLATORSearchCriteriaItems SearchCriteriaItems
        {
            get
            {
                return _bellatorSearchCriteriaItems;
            }
            set
            {
                _bellatorSearchCriteriaItems = value;
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchCriteriaLevels), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaLevel))]
        public BELLATORSearchCriteriaLevels SearchCriteriaLevels
        {
            get
            {
                return _bellatorSearchCriteriaLevels;
            }
            set
            {
                _bellatorSearchCriteriaLevels = value;
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchCriteriaModes), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaMode))]
        public BELLATORSearchCriteriaModes SearchCriteriaModes
        {
            get
            {
                return _bellatorSearchCriteriaModes;
            }
            set
            {
                _bellatorSearchCriteriaModes = value;
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchCriteriaTimeSeriesDatas), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaTimeSeriesData))]
        public BELLATORSearchCriteriaTimeSeriesDatas SearchCriteriaTimeSeriesDatas
        {
            get
            {
                return _bellatorSearchCriteriaTimeSeriesDatas;
            }
            set
            {
                _bellatorSearchCriteriaTimeSeriesDatas = value;
            }
        }

        [SymDataField("SizeXml", "SizeXml", "Binary of the Saved Size in Xml", false, 3, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public byte[] SizeXml
        {
            get
            {
                return _sizeXml;
            }
            set
            {
                _sizeXml = value;
                SetDirtyFlag("SizeXml");
            }
        }

        /// <summary>
        /// Source uses the same non-empty guard before MarkForUpdation as Name.
        /// </summary>
        [SymDataField("Source", "Source", "SID_SOURCE", true, 2, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                if (_source != null && _source != "")
                {
                    MarkForUpdation("Source", "Source", DateTime.Now.Ticks, _source);
                }
                _source = value;
                SetDirtyFlag("Source");
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchCriteriaPropertyTypes), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaPropertyTypes))]
        public BELLATORSearchCriteriaPropertyTypes SearchCriteriaPropertyTypes
        {
            get
            {
                return _bellatorSearchCriteriaPropertyTypes;
            }
            set
            {
                _bellatorSearchCriteriaPropertyTypes = value;
            }
        }

        [SymChildData("ID", typeof(BELLATORSearchCriteriaQualifiers), "SearchCriteriaID", "SearchCriteriaID", typeof(BELLATORSearchCriteriaQualifiers))]
        public BELLATORSearchCriteriaQualifiers SearchCriteriaQualifiers
        {
            get
            {
                return _bellatorSearchCriteriaQualifiers;
            }
            set
            {
                _bellatorSearchCriteriaQualifiers = value;
            }
        }

        
                /// <summary>
        /// This is the UID used in logging to logs table
        /// </summary>
        [SymUserField("UID")]
        [SymForeignKeyField("UID", typeof(BELLATORLogins), "UserName", "UserID")]
        [SymDataField("UID", "UserID", "User", true, 3, Enums.DisplayTypes.ForeignKeyValue, Enums.DisplayEditTypes.Edit)]
        public string UserID
        {
            get
            {
                return _userID;
            }
            // The setter flags nothing dirty, and SetData has no UID case, so this value is never
            // written into command parameters by this class.
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// This is the ID used in logging to logs table
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read)]
        public string TimeID
        {
            get
            {
                return _timeID;
            }
            // Neither accessor touches the dirty flags, and SetData ignores this value, writing
            // the current clock to the TID parameter instead.
            set
            {
                _timeID = value;
            }
        }

        /// <summary>
        /// This starts as null, so SetData sends DBNull for UserSettingsID until a value is set or
        /// loaded.
        /// </summary>
        [SymDataField("UserSettingsID", "UserSettingsID", "User persistance settings id of persistance table", false, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string UserSettingsID
        {
            get
            {
                return _userSettingsID;
            }
            set
            {
                _userSettingsID = value;
                SetDirtyFlag("UserSettingsID");
            }
        }
        #endregion

        /// <summary>
        /// CopyRecord method copied to actual property value from the data record.
        /// </summary>
        /// <param name="drec">datarecord</param>
        public override void CopyRecord(IDataRecord drec)
        {
            // Every column goes through its property setter, so loading also calls SetDirtyFlag
            // and, where the old value qualifies, MarkForUpdation. A DBNull column leaves the
            // current value unchanged. The record must expose every column named here, or the name
            // lookup fails.
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];

            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];

            if (drec["SearchTableID"] != System.DBNull.Value)
                SearchTableID = (string)drec["SearchTableID"];
            // These are direct casts, so the provider must return bool here, byte[] for SizeXml
            // and string for the other columns; any other type throws InvalidCastException.
            if (drec["TimeSeriesData"] != System.DBNull.Value)
                TimeSeriesData = (bool)drec["TimeSeriesData"];

            if (drec["ResultViewTemplateID"] != System.DBNull.Value)
                ResultViewTemplateID = (string)drec["ResultViewTemplateID"];

            if (drec["TemplateClass"] != System.DBNull.Value)
                TemplateClass = (string)drec["TemplateClass"];

            if (drec["SizeXml"] != System.DBNull.Value)
                SizeXml = (byte[])drec["SizeXml"];

            if (drec["Source"] != System.DBNull.Value)
                Source = (string)drec["Source"];

            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];

            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
            if (drec["UserSettingsID"] != System.DBNull.Value)
                UserSettingsID = (string)drec["UserSettingsID"];
        }
        /// <summary>
        /// Set the field values as per data base sequence so as helpful for synchronzing with the database while upadation.
        /// </summary>
        /// <param name="IParams">IDataParametersCollection reference where as iDataparameter presents each field value.</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            // Each parameter is matched by name with '@' removed, so '@Name' and 'Name' both
            // receive Name. A parameter whose name matches no case keeps its current value.
            DateTime dtRecDate;
            string sRecDate;
            foreach (IDataParameter iParam in IParams)
            {
                switch (iParam.ParameterName.Replace("@",""))
                {
                    case "ID":
                        iParam.Value = ID;
                        break;

                    case "Name":
                        iParam.Value = Name;
                        break;

                    case "Description":
                        iParam.Value = Description;
                        break;
                    case "SearchTableID":
                        iParam.Value = SearchTableID;
                        break;
                    case "TimeSeriesData":
                        iParam.Value = TimeSeriesData;
                        break;
                    case "ResultViewTemplateID":
                        iParam.Value = ResultViewTemplateID;
                        break;

                    case "TemplateClass":
                        iParam.Value = TemplateClass;
                        break;

                    case "SizeXml":
                        iParam.Value = SizeXml;
                        break;

                    case "Source":
                        iParam.Value = Source;
                        break;

                    // The value is the time of this call, not TimeID, formatted month-day-year
                    // with a 24-hour clock. For example, 2:05:09 in the afternoon produces a time
                    // part of 14:05:09.
                    case "TID":
                        dtRecDate = DateTime.Now;
                        sRecDate = dtRecDate.ToString("MM-dd-yyyy HH:mm:ss");
                        iParam.Value = sRecDate;
                        break;

                    case "UserSettingsID":
                        iParam.Value = UserSettingsID;
                        break;

                    default:
                        break;
                }

                // This runs for every parameter, matched or not, so null properties and untouched
                // null parameters both go out as DBNull.Value, the ADO.NET representation of a
                // database null.
                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }
        }
    }
}
