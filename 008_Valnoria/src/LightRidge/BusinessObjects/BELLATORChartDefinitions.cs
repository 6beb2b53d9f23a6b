/*
 * Maps chart layouts, chart items, cell sizes, clear cases and complex equipment connectors to
 * records. Most record classes inherit BaseObject. They fill themselves from an IDataRecord in
 * CopyRecord and write their values into command parameters in SetData. Property setters report
 * changes to the base class through SetDirtyFlag, or pass the previous value to MarkForUpdation
 * before overwriting it. Each collection derives from CustomCollection, records its element type
 * in ItemType, and hides the indexer and GetChanges with typed versions. BELLATORCharts also keeps
 * two lookup dictionaries, filled by its ItemAdded handler, trimmed by ItemDeleted and emptied by
 * ClearCache.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// One row of the ChartDefinitions table: a ChartItemID and a ChartID, plus four integers for a
    /// start row, start column, row span and column span. The integers default to 0 until they are
    /// assigned or loaded.
    /// </summary>
    [SymDataTable("ChartDefinitions")]
	public class BELLATORChartDefinition: BaseObject
	{
		private string _id;
		private string _chartItemID;
		private string _chartID;		     
        private int _startRow;
        private int _startCol;
        private int _rowSpan;
        private int _colSpan;
		/// <summary>
		/// User and time IDs start as empty strings, so their getters return "" rather than null
		/// before any assignment.
		/// </summary>
		private string _userID = "";
		private string _timeID = "";

        public BELLATORChartDefinition()
		{
			// Every new instance gets a fresh GUID string as its key. Because this goes through
			// the ID setter, ID is flagged through SetDirtyFlag at construction. CopyRecord
			// overwrites the GUID only when the record's ID column is not DBNull.
			ID = System.Guid.NewGuid().ToString();
		}

		[SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
		[SymKeyField("ID")]
		public string ID
		{
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
			get
			{
				return _id;
			}
		}

        [SymDataField("ChartItemID", "ChartItemID", "Chart Item ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public string ChartItemID
		{
            set
            {
                _chartItemID = value;
                SetDirtyFlag("ChartItemID");
            }
            get
			{
                return _chartItemID;
			}
        }

        [SymDataField("ChartID", "ChartID", "Chart ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public string ChartID
		{
            set
            {
				_chartID = value;
                SetDirtyFlag("ChartID");
			}
			get
			{
				return _chartID;
			}
		}

        [SymDataField("StartRow", "StartRow", "Start Row", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int StartRow
        {
            set
            {
                _startRow = value;
                SetDirtyFlag("StartRow");
            }
            get
            {
                return _startRow;
            }
        }

        [SymDataField("StartCol", "StartCol", "Start Col", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int StartCol
        {
            set
            {
                _startCol = value;
                SetDirtyFlag("StartCol");
            }
            get
            {
                return _startCol;
            }
        }

        [SymDataField("RowSpan", "RowSpan", "Row Span", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int RowSpan
        {
            set
            {
                _rowSpan = value;
                SetDirtyFlag("RowSpan");
            }
            get
            {
                return _rowSpan;
            }
        }

        [SymDataField("ColSpan", "ColSpan", "Col Span", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int ColSpan
        {
            set
            {
                _colSpan = value;
                SetDirtyFlag("ColSpan");
            }
            get
            {
                return _colSpan;
            }
        }

		/// <summary>
		/// Unlike the fields above, assigning UserID or TimeID does not call SetDirtyFlag.
		/// </summary>
		[SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
		[SymUserField("UID")]
		public string UserID
		{
			set
			{
				_userID = value;
			}
			get
			{
				return _userID;
			}
		}

		[SymDataField("TID", "TimeID", "Time ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
		[SymTimeField("TID")]
		public string TimeID
		{
			set
			{
				_timeID = value;
			}
			get
			{
				return _timeID;
			}
		}

        /// <summary>
        /// Each column is copied only when it is not DBNull, so a NULL column leaves the property
        /// at its current value, such as the constructor GUID for ID or 0 for the integers. The
        /// casts unbox directly, so a column must come back as exactly string or int; a long or
        /// short value throws InvalidCastException. Values go through the setters, so every loaded
        /// field is also passed to SetDirtyFlag.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if(!(drec["ID"] is DBNull))
                ID = (string) drec["ID"];

            if(!(drec["ChartItemID"] is DBNull))
                ChartItemID = (string)drec["ChartItemID"];
            
            if(!(drec["ChartID"] is DBNull))
                ChartID = (string)drec["ChartID"];
            
            if(!(drec["StartRow"] is DBNull))
                StartRow = (int) drec["StartRow"];
            
            if(!(drec["StartCol"] is DBNull))
                StartCol = (int)drec["StartCol"];
            
            if(!(drec["RowSpan"] is DBNull))
                RowSpan = (int)drec["RowSpan"];
            
            if(!(drec["ColSpan"] is DBNull))
                ColSpan = (int)drec["ColSpan"];

            // TID is the only audit column read here; UserID keeps whatever value it already had.
            if(!(drec["TID"] is DBNull))
                TimeID = (string) drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        parameter.Value = ID;
                        break;								
                    case "ChartItemID":
                        parameter.Value = ChartItemID;
                        break;								
                    case "ChartID":
                        parameter.Value = ChartID;
                        break;
                    case "StartRow":
                        parameter.Value = StartRow;
                        break;
                    case "StartCol":
                        parameter.Value = StartCol;
                        break;
                    case "RowSpan":
                        parameter.Value = RowSpan;
                        break;
                    case "ColSpan":
                        parameter.Value = ColSpan;
                        break;
                    // TID ignores the TimeID property and is stamped with the current local time
                    // as text in "MM-dd-yyyy HH:mm:ss" form. HH is 24-hour, so 9:05:07 in the
                    // evening gives a time part of 21:05:07. In .NET custom formats ":" is the
                    // current culture's time separator, while "-" is a literal.
                    case "TID":
                        System.DateTime dt = System.DateTime.Now;
                        string time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = time;	
                        break;
                }
                // This runs for each parameter after the switch. For example, a ChartItemID that
                // was never set writes DBNull.Value rather than null.
                if (parameter.Value == null)
                    parameter.Value = DBNull.Value;

            }
        }
	}

	/// <summary>
	/// Typed collection of BELLATORChartDefinition. The constructor records the element type in
	/// ItemType for the base class.
	/// </summary>
	public class BELLATORChartDefinitions: CustomCollection
	{
	    public BELLATORChartDefinitions():base() 
		{ 
			ItemType = typeof(BELLATORChartDefinition);
		}
	
		/// <summary>
		/// The indexer uses "new", so it applies only when the collection is accessed through this
		/// type; through a CustomCollection reference the base indexer runs. Reading an element of
		/// another type throws InvalidCastException.
		/// </summary>
		new public BELLATORChartDefinition this[ int index ]  
		{
			get{ return (BELLATORChartDefinition)(base[index]); }
			set{ base[index] = value; }
		}

		/// <summary>
		/// The cast requires base.GetChanges to return a BELLATORChartDefinitions instance or null;
		/// any other runtime type throws InvalidCastException.
		/// </summary>
		new public BELLATORChartDefinitions GetChanges()
		{
			return (BELLATORChartDefinitions)(base.GetChanges());
		}
	}


    /// <summary>
    /// One row of the ChartItems table, holding a name and a description under a GUID key, plus
    /// user and time IDs.
    /// </summary>
    [SymDataTable("ChartItems")]
    public class BELLATORChartItem : BaseObject
    {
        private string _id;
        private string _name;
        private string _description;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORChartItem()
        {
            ID = System.Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymKeyField("ID")]
        public string ID
        {
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
            get
            {
                return _id;
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 1, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED)]
        public string Name
        {
            set
            {
                // The previous name is handed to MarkForUpdation with the field name and the
                // current tick count before it is overwritten; after the assignment the old value
                // would be lost. When the old value is null or "", as on the first assignment or
                // first load, nothing is marked, but the change is still flagged through
                // SetDirtyFlag.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
            get
            {
                return _name;
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED)]
        public string Description
        {
            set
            {
                // Same rule as Name: only a non-empty previous description is passed to
                // MarkForUpdation, then the new value is stored and flagged.
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                SetDirtyFlag("Description");
            }
            get
            {
                return _description;
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymUserField("UID")]
        public string UserID
        {
            set
            {
                _userID = value;
            }
            get
            {
                return _userID;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymTimeField("TID")]
        public string TimeID
        {
            set
            {
                _timeID = value;
            }
            get
            {
                return _timeID;
            }
        }

        /// <summary>
        /// Unlike the chart definition, this reads both UID and TID. Name and Description go
        /// through their setters, so reloading an object that already has values passes the old
        /// values to MarkForUpdation.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (!(drec["ID"] is DBNull))
                ID = (string)drec["ID"];

            if (!(drec["Name"] is DBNull))
                Name = (string)drec["Name"];
            
            if (!(drec["Description"] is DBNull))
                Description = (string)drec["Description"];
            
            if (!(drec["UID"] is DBNull))
                UserID = (string)drec["UID"];

            if (!(drec["TID"] is DBNull))
                TimeID = (string)drec["TID"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        parameter.Value = ID;
                        break;								
                    case "Name":
                        parameter.Value = Name;
                        break;
                    case "Description":
                        parameter.Value = Description;
                        break;
                    // TID is stamped with the current local time, not with TimeID.
                    case "TID":
                        System.DateTime dt = System.DateTime.Now;
                        string time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = time;	
                        break;
                }
                if (parameter.Value == null)
                    parameter.Value = DBNull.Value;

            }
        }
    }

    /// <summary>
    /// Typed collection of BELLATORChartItem; the "new" indexer and GetChanges cast as in
    /// BELLATORChartDefinitions.
    /// </summary>
    public class BELLATORChartItems : CustomCollection
    {
        public BELLATORChartItems()
            : base()
        {
            ItemType = typeof(BELLATORChartItem);
        }

        new public BELLATORChartItem this[int index]
        {
            get { return (BELLATORChartItem)(base[index]); }
            set { base[index] = value; }
        }

        new public BELLATORChartItems GetChanges()
        {
            return (BELLATORChartItems)(base.GetChanges());
        }
    }

    /// <summary>
    /// One row of the ChartItemsCellSize table: a GUID key with integer width and height, and no
    /// user or time fields. Width and Height default to 0.
    /// </summary>
    [SymDataTable("ChartItemsCellSize")]
    public class BELLATORChartItemsCellSize : BaseObject
    {
        private string _id;
        private int _width;
        private int _height;

        public BELLATORChartItemsCellSize()
        {
            ID = System.Guid.NewGuid().ToString();
        }

        [SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymKeyField("ID")]
        public string ID
        {
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
            get
            {
                return _id;
            }
        }

        [SymDataField("Width", "Width", "Width", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int Width
        {
            set
            {
                _width = value;
                SetDirtyFlag("Width");
            }
            get
            {
                return _width;
            }
        }

        [SymDataField("Height", "Height", "Height", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.NON_EDITABLE)]
        public int Height
        {
            set
            {
                _height = value;
                SetDirtyFlag("Height");
            }
            get
            {
                return _height;
            }
        }

        /// <summary>
        /// NULL columns leave the current values in place. For example, a NULL Width keeps 0 on a
        /// fresh object. The (int) unboxing requires int columns.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (!(drec["ID"] is DBNull))
                ID = (string)drec["ID"];
            
            if (!(drec["Width"] is DBNull))
                Width = (int)drec["Width"];
            
            if (!(drec["Height"] is DBNull))
                Height = (int)drec["Height"];
        }

        /// <summary>
        /// Only ID, Width and Height are written. Width and Height are value types and never null,
        /// so only an unset ID can become DBNull.Value.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        parameter.Value = ID;
                        break;								
                    case "Width":
                        parameter.Value = Width;
                        break;
                    case "Height":
                        parameter.Value = Height;
                        break;
                }
                if (parameter.Value == null)
                    parameter.Value = DBNull.Value;

            }
        }
    }

    /// <summary>
    /// Typed collection of BELLATORChartItemsCellSize, following the same pattern as the other
    /// collections.
    /// </summary>
    public class BELLATORChartItemsCellSizes : CustomCollection
    {
        public BELLATORChartItemsCellSizes()
            : base()
        {
            ItemType = typeof(BELLATORChartItemsCellSize);
        }

        new public BELLATORChartItemsCellSize this[int index]
        {
            get { return (BELLATORChartItemsCellSize)(base[index]); }
            set { base[index] = value; }
        }

        new public BELLATORChartItemsCellSizes GetChanges()
        {
            return (BELLATORChartItemsCellSizes)(base.GetChanges());
        }
    }


    /// <summary>
    /// Collection of BELLATORChart that also supports lookup by ID and by display name through two
    /// dictionaries kept in step with the list.
    /// </summary>
    public class BELLATORCharts : CustomCollection
    {
        /// <summary>
        /// Keyed by chart ID. The default string comparer is ordinal and case-sensitive.
        /// </summary>
        private Dictionary<string, BELLATORChart> _chartsHash = new Dictionary<string, BELLATORChart>();
        /// <summary>
        /// Keyed by DisplayName, also ordinal and case-sensitive. Only the first chart added with a
        /// given name is stored here.
        /// </summary>
        private Dictionary<string, BELLATORChart> _chartsDisplayNameHash = new Dictionary<string, BELLATORChart>();
        
        public BELLATORCharts()
            : base()
        {
            ItemType = typeof(BELLATORChart);
            // The handlers below treat the event sender as the chart itself, not as this
            // collection, when adding; the delete handler ignores the sender.
            ItemAdded += new EventHandler(BELLATORCharts_ItemAdded);
            ItemDeleted += new EventHandler(BELLATORCharts_ItemDeleted);
        }

        new public BELLATORChart this[int index]
        {
            get { return (BELLATORChart)(base[index]); }
            set { base[index] = value; }
        }

        new public BELLATORCharts GetChanges()
        {
            return (BELLATORCharts)(base.GetChanges());
        }

        /// <summary>
        /// Returns null for a null or unknown ID. The null check matters because
        /// Dictionary.ContainsKey throws ArgumentNullException on a null key.
        /// </summary>
        public BELLATORChart GetChartFromID(string ID)
        {
            if(ID != null && _chartsHash.ContainsKey(ID))
                return _chartsHash[ID];
            else
                return null;
        }

        /// <summary>
        /// Same contract as GetChartFromID, keyed by display name.
        /// </summary>
        public BELLATORChart GetChartFromDisplayName(string displayName)
        {
            if(displayName != null && _chartsDisplayNameHash.ContainsKey(displayName))
                return _chartsDisplayNameHash[displayName];
            else
                return null;
        }
        
        /// <summary>
        /// Each key is added only when absent, so a second chart with an existing ID or name is not
        /// indexed and lookups keep returning the first. Keys are taken at add time, so changing a
        /// chart's ID or DisplayName later leaves it under the old key. A chart with a null ID or
        /// DisplayName makes ContainsKey throw.
        /// </summary>
        private void BELLATORCharts_ItemAdded(object sender, System.EventArgs e)
        {
            BELLATORChart aChart = sender as BELLATORChart;
            if (!_chartsHash.ContainsKey(aChart.ID))
                _chartsHash.Add(aChart.ID, aChart);
            if (!_chartsDisplayNameHash.ContainsKey(aChart.DisplayName))
                _chartsDisplayNameHash.Add(aChart.DisplayName, aChart);
        }

        private void BELLATORCharts_ItemDeleted(object sender, System.EventArgs e)
        {
            // Walks the whole DeletedItems list on every delete event and removes keys using each
            // chart's current ID and DisplayName. Charts already removed are skipped by the
            // ContainsKey checks.
            foreach (BELLATORChart aChart in DeletedItems)
            {
                if (_chartsHash.ContainsKey(aChart.ID))
                    _chartsHash.Remove(aChart.ID);
                if (_chartsDisplayNameHash.ContainsKey(aChart.DisplayName))
                    _chartsDisplayNameHash.Remove(aChart.DisplayName);
            }
        }

        /// <summary>
        /// Runs base.ClearCache first, then empties both dictionaries, so lookups return null until
        /// new ItemAdded events refill them.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_chartsHash != null)
                _chartsHash.Clear();
            if (_chartsDisplayNameHash != null)
                _chartsDisplayNameHash.Clear();
        }
    }

    /// <summary>
    /// Holds a name, a saved-case ID and three flags under a GUID key; unlike the other record
    /// classes, it has no SymDataTable attribute.
    /// </summary>
    public class BELLATORClearCase : BaseObject
    {
        private string _ID;
        private string _name;
        private string _savedCaseID;
        private bool _compare1;
        private bool _compare2;
        private bool _reference;

        public BELLATORClearCase()
        {
            ID = Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public string ID
        {
            // ID is not flagged through SetDirtyFlag when assigned, including by the constructor.
            get { return _ID; }
            set { _ID = value; }
        }

        [SymDataField("SavedCaseID", "SavedCaseID", "SavedCaseID", true, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public string SavedCaseID
        {
            get { return _savedCaseID; }
            set
            {
                // Only a non-empty previous SavedCaseID goes to MarkForUpdation; the new value is
                // then stored and flagged through SetDirtyFlag.
                if (_savedCaseID != null && _savedCaseID != "")
                {
                    MarkForUpdation("SavedCaseID", "SavedCaseID", DateTime.Now.Ticks, _savedCaseID);
                }
                _savedCaseID = value;
                SetDirtyFlag("SavedCaseID");
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Name passes a non-empty old value to MarkForUpdation but, unlike SavedCaseID,
                // never calls SetDirtyFlag.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
            }
        }

        /// <summary>
        /// The three flags are plain fields that default to false; assigning them neither marks nor
        /// flags anything.
        /// </summary>
        [SymDataField("Compare1", "Compare1", "Compare1", false, 1, Enums.DisplayTypes.CHECK_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public bool Compare1
        {
            get { return _compare1; }
            set { _compare1 = value; }
        }

        [SymDataField("Compare2", "Compare2", "Compare2", false, 1, Enums.DisplayTypes.CHECK_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public bool Compare2
        {
            get { return _compare2; }
            set { _compare2 = value; }
        }

        [SymDataField("Reference", "Reference", "Reference", false, 1, Enums.DisplayTypes.CHECK_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public bool Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        public override void CopyRecord(IDataRecord drec)
        {
        }

        public override void SetData(IDataParameterCollection IParams)
        {
        }
    }

    /// <summary>
    /// Typed collection of BELLATORClearCase, following the same pattern as the other collections.
    /// </summary>
    public class BELLATORClearCases : CustomCollection
    {
        public BELLATORClearCases()
            : base()
        {
            ItemType = typeof(BELLATORClearCase);
        }

        new public BELLATORClearCase this[int index]
        {
            get { return (BELLATORClearCase)(base[index]); }
            set { base[index] = value; }
        }

        new public BELLATORClearCases GetChanges()
        {
            return (BELLATORClearCases)(base.GetChanges());
        }
    }

    /// <summary>
    /// One row of the ComplexEquipConnector table. It links two integer node IDs and carries name,
    /// description, type and property text, plus user and time IDs. None of its setters call
    /// SetDirtyFlag; changes are reported only through MarkForUpdation.
    /// </summary>
    [SymDataTable("ComplexEquipConnector")]
    public class BELLATORComplexEquipConnector : BaseObject
    {
        private string _cEConnectorID;
        private string _name;
        private string _description;
        private int _nodeID1;
        private int _nodeID2;
        private string _type;
        private string _property;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORComplexEquipConnector()
        {
            // The key is a fresh GUID string, replaced by CopyRecord when the CEConnectorID column
            // is not DBNull.
            CEConnectorID = Guid.NewGuid().ToString();
        }

        [SymKeyField("CEConnectorID")]
        [SymDataField("CEConnectorID", "CEConnectorID", "CEConnectorID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        public string CEConnectorID
        {
            set
            {
                _cEConnectorID = value;
            }
            get
            {
                return _cEConnectorID;
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public string Name
        {
            set
            {
                // Name, Description, Type and Property share one rule: a non-null, non-empty old
                // value is passed to MarkForUpdation before it is replaced.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
            }
            get
            {
                return _name;
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public string Description
        {
            set
            {
                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
            }
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// The attribute ties the integer to BELLATORSiteComponents, naming its Name and
        /// SiteComponentID members, and the field is shown as a combo box.
        /// </summary>
        [SymForeignKeyField("NodeID1", typeof(BELLATORSiteComponents), "Name", "SiteComponentID")]
        [SymDataField("NodeID1", "NodeID1", "SID_NODEID1", true, 2, Enums.DisplayTypes.COMBO_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public int NodeID1
        {
            set
            {
                // Unlike the string setters, this marks on every assignment, even the first: a
                // fresh object passes "0", the default int converted to text.
                MarkForUpdation("NodeID1", "NodeID1", DateTime.Now.Ticks, _nodeID1.ToString());
                _nodeID1 = value;
            }
            get
            {
                return _nodeID1;
            }
        }

        [SymForeignKeyField("NodeID2", typeof(BELLATORSiteComponents), "Name", "SiteComponentID")]
        [SymDataField("NodeID2", "NodeID2", "SID_NODEID2", true, 3, Enums.DisplayTypes.COMBO_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public int NodeID2
        {
            set
            {
                // Same as NodeID1: the old integer is marked as text before the new value is
                // stored.
                MarkForUpdation("NodeID2", "NodeID2", DateTime.Now.Ticks, _nodeID2.ToString());
                _nodeID2 = value;
            }
            get
            {
                return _nodeID2;
            }
        }

        [SymDataField("Type", "Type", "SID_TYPE", true, 4, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public string Type
        {
            set
            {
                if (_type != null && _type != "")
                {
                    MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type);
                }
                _type = value;
            }
            get
            {
                return _type;
            }
        }

        [SymDataField("Property", "Property", "SID_PROPERTY", true, 5, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.LEFT_ALIGNED, 0.2)]
        public string Property
        {
            set
            {
                if (_property != null && _property != "")
                {
                    MarkForUpdation("Property", "Property", DateTime.Now.Ticks, _property);
                }
                _property = value;
            }
            get
            {
                return _property;
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymUserField("UID")]
        public string UserID
        {
            set
            {
                _userID = value;
            }
            get
            {
                return _userID;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Enums.DisplayTypes.TEXT_BOX, Enums.DisplayEditTypes.READ_ONLY)]
        [SymTimeField("TID")]
        public string TimeID
        {
            set
            {
                _timeID = value;
            }
            get
            {
                return _timeID;
            }
        }

        /// <summary>
        /// Every non-NULL column goes through its setter. Loading into a fresh object therefore
        /// calls MarkForUpdation for both node IDs with "0", and for the string fields only when
        /// they already hold text. NodeID columns must unbox as int.
        /// </summary>
        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            if (!(drec["CEConnectorID"] is DBNull))
                CEConnectorID = (string)drec["CEConnectorID"];
            if (!(drec["Name"] is DBNull))
                Name = (string)drec["Name"];
            if (!(drec["Description"] is DBNull))
                Description = (string)drec["Description"];
            if (!(drec["NodeID1"] is DBNull))
                NodeID1 = (int)drec["NodeID1"];
            if (!(drec["NodeID2"] is DBNull))
                NodeID2 = (int)drec["NodeID2"];
            if (!(drec["Type"] is DBNull))
                Type = (string)drec["Type"];
            if (!(drec["Property"] is DBNull))
                Property = (string)drec["Property"];
            if (!(drec["UID"] is DBNull))
                UserID = (string)drec["UID"];
            if (!(drec["TID"] is DBNull))
                TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// The same "@"-stripping name match and null-to-DBNull rule applies. There is no UID case,
        /// and TID is stamped with the current local time instead of TimeID.
        /// </summary>
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "CEConnectorID":
                        parameter.Value = CEConnectorID;
                        break;
                    case "Name":
                        parameter.Value = Name;
                        break;
                    case "Description":
                        parameter.Value = Description;
                        break;
                    case "NodeID1":
                        parameter.Value = NodeID1;
                        break;
                    case "NodeID2":
                        parameter.Value = NodeID2;
                        break;
                    case "Type":
                        parameter.Value = Type;
                        break;
                    case "Property":
                        parameter.Value = Property;
                        break;
                    case "TID":
                        System.DateTime dt = System.DateTime.Now;
                        string time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = time;	
                        break;
                }
                // NodeID1 and NodeID2 are ints and never null, so only unset string fields become
                // DBNull.Value here.
                if (parameter.Value == null)
                    parameter.Value = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Typed collection of BELLATORComplexEquipConnector; the "new" indexer and GetChanges cast as
    /// in the other collections.
    /// </summary>
    public class BELLATORComplexEquipConnectors : CustomCollection
    {
        public BELLATORComplexEquipConnectors()
            : base()
        {
            ItemType = typeof(BELLATORComplexEquipConnector);
        }

        new public BELLATORComplexEquipConnector this[int index]
        {
            get { return (BELLATORComplexEquipConnector)(base[index]); }
            set { base[index] = value; }
        }

        new public BELLATORComplexEquipConnectors GetChanges()
        {
            return (BELLATORComplexEquipConnectors)(base.GetChanges());
        }
    }
}
