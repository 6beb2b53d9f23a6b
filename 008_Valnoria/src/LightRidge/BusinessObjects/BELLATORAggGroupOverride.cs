/*
 * Maps rows of the AggGroupOverrides table to BELLATORAggGroupOverride objects and back, and keeps
 * them in a typed collection. Reading goes through CopyRecord, which feeds each non-null column
 * through the property setters. Those setters call SetDirtyFlag and, when a field already held a
 * non-empty value, also call MarkForUpdation with the old value and the current tick count.
 * Writing goes through SetData, which fills provider parameters by name from the properties and
 * stamps TID with the current time. BELLATORAggGroupOverrides adds lookups by value ID and by
 * attribute plus mode, and keeps a value-ID index that is built as items are added and emptied by
 * ClearCache.
 */
#define GRID
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// BELLATORAggGroupOverride class.
    /// </summary>
    /// <remarks>The class object for the database table AggGroupOverrides.</remarks>
    [SymDataTable("AggGroupOverrides")]
    public class BELLATORAggGroupOverride : BaseObject
    {
        /// <summary>
        /// Each new instance starts with a fresh GUID string as its key. The value goes through the
        /// ID setter, so ID is flagged dirty from construction. CopyRecord replaces this GUID
        /// whenever the row's ID column is not DBNull.
        /// </summary>
        public BELLATORAggGroupOverride()
           : base()
        {
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Backing field for the key. Its setter never calls MarkForUpdation, so the dirty flag is
        /// the only record of a key change.
        /// </summary>
        string _ID;
        /// <summary>
        ///  [String] ID Property. 
        ///  KEY FIELD
        ///  The internal guid referring the Aggregates Group Overrides Key field Set.      
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, Globals.Enums.DisplayTypes.SHOW, 0, 0.2), SymKeyField("ID")]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; SetDirtyFlag("ID"); }
        }


        string _modeID;
        /// <summary>
        /// ModeID property.
        /// </summary>
        [SymDataField("ModeID", "ModeID", "SID_MODENAME", 2, true), SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId", "ModeName", true)]
        public string ModeID
        {
            get { return _modeID; }
            // The foreign-key and value setters all follow this pattern. MarkForUpdation receives
            // the column name twice, DateTime.Now.Ticks and the outgoing value, but only when the
            // old value is non-null and non-empty. On a fresh object the first assignment only
            // sets the dirty flag. A second assignment, for example changing the mode from "A" to
            // "B", also passes "A" as the prior value.
            set
            {
                if (_modeID != null && _modeID != "")
                    MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);

                _modeID = value; SetDirtyFlag("ModeID");
            }
        }

        string _aggID;
        [SymDataField("AggregateID", "AggregateID", "SID_AGGREGATE",1,true),SymForeignKeyField("AggregateID", typeof(BELLATORAggregates), "Name", "AggregateID", "Name", true)]
        public string AggregateID
        {
            get { return _aggID; }
            set
            {
                if (_aggID != null && _aggID != "")
                    MarkForUpdation("AggregateID", "AggregateID", DateTime.Now.Ticks, _aggID);

                _aggID = value; SetDirtyFlag("AggregateID");
            }
        }

        string _aggPropertyID;
        [SymDataField("AggregatePropertyID", "AggregatePropertyID", "SID_ATTRIBUTE",1,true), SymForeignKeyField("ID", typeof(BELLATORAggregateProperties), "Name", "ID", "Name", true)]
        public string AggregatePropertyID
        {
            get { return _aggPropertyID; }
            set
            {
                if (_aggPropertyID != null && _aggPropertyID != "")
                    MarkForUpdation("AggregatePropertyID", "AggregatePropertyID", DateTime.Now.Ticks, _aggPropertyID);

                _aggPropertyID = value; SetDirtyFlag("AggregatePropertyID");
            }
        }

        string _aggGroupPropertyID;
        [SymDataField("AggregateGroupPropertyID", "AggregateGroupPropertyID", "AggregateGroupPropertyID",3,true), SymForeignKeyField("AggregateGroupPropertyID", typeof(BELLATORAggregateGroupedProperties), "AttributeName", "AggregateGroupPropertyID", "AttributeName", true)]
        public string AggGroupPropertyID
        {
            get { return _aggGroupPropertyID; }
            set
            {
                // The property is named AggGroupPropertyID, but MarkForUpdation and SetDirtyFlag
                // use the column name AggregateGroupPropertyID, matching the attribute, CopyRecord
                // and SetData.
                if (_aggGroupPropertyID != null && _aggGroupPropertyID != "")
                    MarkForUpdation("AggregateGroupPropertyID", "AggregateGroupPropertyID", DateTime.Now.Ticks, _aggGroupPropertyID);

                _aggGroupPropertyID = value; SetDirtyFlag("AggregateGroupPropertyID");
            }
        }

        string _qualifierID;
        [SymDataField("QualifierID", "QualifierID", "SID_QUALIFIER",4,true), SymForeignKeyField("QualifierID", typeof(BELLATORQualifiers), "Name", "QualifierID", "Name", true)]
        public string QualifierID
        {
            get { return _qualifierID; }
            set
            {
                if (_qualifierID != null && _qualifierID != "")
                    MarkForUpdation("QualifierID", "QualifierID", DateTime.Now.Ticks, _qualifierID);

                _qualifierID = value; SetDirtyFlag("QualifierID");
            }
        }

        string _aggregatePropertyValueID;
        /// <summary>
        /// This is the key that the collection's value-ID index and GetOverrideObjectByValueID
        /// match on. Its setter only sets the dirty flag and never calls MarkForUpdation.
        /// </summary>
        [SymDataField("AggregatePropertyValueID", "AggregatePropertyValueID", "Aggregate GroupProperty  Value", false, 2, Globals.Enums.DisplayTypes.HIDE, 0, 0.2)]
        public string AggregatePropertyValueID
        {
            get { return _aggregatePropertyValueID; }
            set { _aggregatePropertyValueID = value; SetDirtyFlag("AggregatePropertyValueID"); }
        }

        string _uom;
        [SymDataField("UOM", "UOM", "SID_UOMNAME", 5, true), SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
        public string UOM
        {
            get { return _uom; }
            set
            {
                if (_uom != null && _uom != "")
                    MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);

                _uom = value; SetDirtyFlag("UOM");
            }
        }

        string _preOverrideValue;
        [SymDataField("PreOverrideValue", "PreOverrideValue", "SID_PREOVERRIDEVALUE", 4, true)]
        public string PreOverrideValue
        {
            get { return _preOverrideValue; }
            set
            {
                if (_preOverrideValue != null && _preOverrideValue != "")
                    MarkForUpdation("PreOverrideValue", "PreOverrideValue", DateTime.Now.Ticks, _preOverrideValue);

                _preOverrideValue = value; SetDirtyFlag("PreOverrideValue");
            }
        }

        string _postOverrideValue;
        [SymDataField("PostOverrideValue", "PostOverrideValue", "SID_POSTOVERRIDEVALUE", 5, true, 0, Globals.Enums.DisplayEditTypes.editable)]
        public string PostOverrideValue
        {
            get { return _postOverrideValue; }
            set
            {
                if (_postOverrideValue != null && _postOverrideValue != "")
                    MarkForUpdation("PostOverrideValue", "PostOverrideValue", DateTime.Now.Ticks, _postOverrideValue);

                _postOverrideValue = value; SetDirtyFlag("PostOverrideValue");
            }
        }

        string _dataConfidenceLevelID;
        [SymDataField("DataConfidenceLevelID", "DataConfidenceLevelID", "SID_DATACONFIDENCELEVEL", 7, true, 0, Globals.Enums.DisplayEditTypes.editable), SymForeignKeyField("ConfidenceLevel", typeof(BELLATORDataConfidenceLevels), "ConfidenceLevel", "ID", "ConfidenceLevel", true)]
        public string DataConfidenceLevelID
        {
            get { return _dataConfidenceLevelID; }
            set
            {
                if (_dataConfidenceLevelID != null && _dataConfidenceLevelID != "")
                    MarkForUpdation("DataConfidenceLevelID", "DataConfidenceLevelID", DateTime.Now.Ticks, _dataConfidenceLevelID);

                _dataConfidenceLevelID = value; SetDirtyFlag("DataConfidenceLevelID");
            }
        }






        /// <summary>
        /// UserID and TimeID start as empty strings rather than null. Their setters set no dirty
        /// flag, so changing only these two leaves no SetDirtyFlag record.
        /// </summary>
        string _userID = "";
        /// <summary>
        /// UserID Property.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID"), SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        string _timeID = "";
        /// <summary>
        /// TimeID Property.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID"), SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Shallow copy of Database object
        /// </summary>
        /// <param name="drec">IDataReader with generic data.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            //populate the properties to object here
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            // A column holding DBNull leaves its property unchanged; for example, a null ID column
            // keeps the constructor's GUID. Any other non-string value makes the cast throw
            // InvalidCastException. Values go through the setters, so copying into an object that
            // already holds values calls MarkForUpdation for each such field.
            if (drec["ModeID"] != DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["AggregateID"] != DBNull.Value) AggregateID = (string)drec["AggregateID"];
            if (drec["AggregatePropertyID"] != DBNull.Value) AggregatePropertyID = (string)drec["AggregatePropertyID"];
            if (drec["AggregateGroupPropertyID"] != DBNull.Value) AggGroupPropertyID = (string)drec["AggregateGroupPropertyID"];
            if (drec["QualifierID"] != DBNull.Value) QualifierID = (string)drec["QualifierID"];
            if (drec["AggregatePropertyValueID"] != DBNull.Value) AggregatePropertyValueID = (string)drec["AggregatePropertyValueID"];
            if (drec["DataConfidenceLevelID"] != DBNull.Value) DataConfidenceLevelID = (string)drec["DataConfidenceLevelID"];
            if (drec["PreOverrideValue"] != DBNull.Value) PreOverrideValue = (string)drec["PreOverrideValue"];
            if (drec["PostOverrideValue"] != DBNull.Value) PostOverrideValue = (string)drec["PostOverrideValue"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["UOM"] != DBNull.Value) UOM = (string)drec["UOM"];
        }

        /// <summary>
        /// New Method which replaces ToInsertString/ToSelectString/ToUpdateString.
        /// It sets the IParameterDataCollection Values passed for every property with the actual values. This method
        /// can be used in Create/Insert, Read/Select, Update and Remove/Delete.
        /// </summary>
        /// <param name="IParams">IParamterDataCollection specific to Database Provider (TypeName attribute of SymDatabaseConnection 
        /// attribute).Populated IDataParameter properties received accoring to the SymDataField attribute metadata of the property.
        /// Value must be set accordingly on each IDataParameter IDataParameter.Value = value</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            // Parameter names are matched after every "@" is removed, so "@ModeID" and "ModeID"
            // reach the same case. A parameter that matches no case, such as UID, keeps whatever
            // value it already had.
            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID": param.Value = ID; break;
                    case "ModeID": param.Value = ModeID; break;
                    case "AggregateID": param.Value = AggregateID; break;
                    case "AggregatePropertyID": param.Value = AggregatePropertyID; break;
                    // The case label follows the column name AggregateGroupPropertyID, not the
                    // property name.
                    case "AggregateGroupPropertyID": param.Value = AggGroupPropertyID; break;
                    case "QualifierID": param.Value = QualifierID; break;
                    case "AggregatePropertyValueID": param.Value = AggregatePropertyValueID; break;
                    case "PreOverrideValue": param.Value = PreOverrideValue; break;
                    case "PostOverrideValue": param.Value = PostOverrideValue; break;
                    case "DataConfidenceLevelID": param.Value = DataConfidenceLevelID; break;
                    case "UOM": param.Value = UOM; break;
                    // TID is not taken from the TimeID property. It gets the current local time as
                    // text, with two-digit month, day, hour, minute and second, a four-digit year
                    // and a 24-hour clock. As a result, every SetData call restamps the row.
                    case "TID": DateTime dt = new DateTime(); dt = System.DateTime.Now; string dtStr = dt.ToString("MM-dd-yyyy HH:mm:ss"); param.Value = dtStr; break;
                }

                // This runs after the switch for each parameter. A null property value, or an
                // unmatched parameter still holding null, is therefore sent as DBNull.Value.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Collection class of type BELLATORAggGroupOverride.
    /// </summary>
    public class BELLATORAggGroupOverrides : CustomCollection
    {
        /// <summary>
        /// Maps AggregatePropertyValueID to the first item added with that value. It is filled only
        /// by the ItemAdded handler and emptied by ClearCache. An entry is not re-keyed if the
        /// item's value ID changes after it was added.
        /// </summary>
        Dictionary<string, BELLATORAggGroupOverride> qualifierIDHash = new Dictionary<string, BELLATORAggGroupOverride>();

        public BELLATORAggGroupOverrides()
           : base()
        {
            // ItemType tells the base collection which element type it holds. The handler is
            // subscribed here so that each add that raises ItemAdded feeds qualifierIDHash.
            ItemType = typeof(BELLATORAggGroupOverride);
            ItemAdded += new EventHandler(BELLATORAggGroupOverrides_ItemAdded);
        }

        public BELLATORAggGroupOverride this[int index]
        {
            // The getter casts the base element, so an element of another type throws
            // InvalidCastException.
            get { return (BELLATORAggGroupOverride)(base[index]); }
            set { base[index] = value; }
        }

        /// <summary>
        /// This method should be used to get only the updated observations session created, 
        /// so that they can be pushed to the database on save.
        /// </summary>
        /// <returns></returns>
        public BELLATORAggGroupOverrides GetChanges()
        {
            // The cast requires base.GetChanges to return an instance of this collection type; any
            // other type throws InvalidCastException.
            return ((BELLATORAggGroupOverrides)base.GetChanges());
        }

   

        /// <summary>
        /// Scans in enumeration order and returns the first item whose AggregatePropertyValueID
        /// equals the argument by ordinal string comparison. Despite the parameter name, it
        /// compares value IDs, not qualifiers. A null argument matches an item whose value ID is
        /// null. Any exception during the scan, such as a non-matching element becoming null
        /// through the as cast, also yields null, so a null result does not tell "not found" apart
        /// from "failed".
        /// </summary>
        public BELLATORAggGroupOverride GetOverrideObjectByValueID(string qualifierValueID)
        {
            try
            {
                IEnumerator e = this.GetEnumerator();
                while (e.MoveNext())
                {
                    BELLATORAggGroupOverride ovrd = e.Current as BELLATORAggGroupOverride;
                    if (ovrd.AggregatePropertyValueID == qualifierValueID)
                        return ovrd;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first item whose AggregatePropertyID and ModeID both equal the arguments;
        /// null arguments match null fields. There is no try/catch here, so exceptions reach the
        /// caller.
        /// </summary>
        public BELLATORAggGroupOverride GetOverrideObjectByAggPropertyAndModeID(string aggPropID, string modeID)
        {
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORAggGroupOverride ovrd = e.Current as BELLATORAggGroupOverride;
                if ((ovrd.AggregatePropertyID == aggPropID) && (ovrd.ModeID == modeID))
                    return ovrd;
            }
            return null;
        }

        public override void ClearCache()
        {
            // The base cache is cleared first, then the value-ID index. The null check covers a
            // field that is otherwise set at declaration.
            base.ClearCache();
            if(qualifierIDHash != null)
            qualifierIDHash.Clear();
        }

        void BELLATORAggGroupOverrides_ItemAdded(object sender, EventArgs e)
        {
            // The handler takes the sender as the added item. If the sender were anything else,
            // refOvrd would be null and the next line would throw.
            BELLATORAggGroupOverride refOvrd = sender as BELLATORAggGroupOverride;
            string valueIDParam = refOvrd.AggregatePropertyValueID;
            // Items whose value ID is null, empty or whitespace are not indexed. For duplicates
            // the first item wins: adding two overrides that both have value ID "V1" leaves the
            // first one in the dictionary.
            if (valueIDParam != null && valueIDParam.Trim() != "" && !qualifierIDHash.ContainsKey(valueIDParam))
            {
                qualifierIDHash.Add(valueIDParam, refOvrd);
            }
        }
    }
}
