/*
 * Maps rows of the ValueOverrides table to BELLATORAggregateOverride objects and back, and keeps
 * them in a typed collection with linear-search lookups. CopyRecord reads each non-null column
 * through the property setters. Those setters call SetDirtyFlag and, when replacing a non-empty
 * value, also call MarkForUpdation with the old value and the current tick count. SetData fills
 * provider parameters by name, substituting DBNull for nulls and the current time for TID. Unlike
 * the group override, this record has no group-property, qualifier or value-ID column, and its
 * collection keeps no side index.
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
    /// BELLATORAggregateOverride class.
    /// </summary>
    /// <remarks>The class object for the database table ValueOverrides.</remarks>
    [SymDataTable("ValueOverrides")]
    public class BELLATORAggregateOverride : BaseObject
    {
        /// <summary>
        /// A new instance gets a fresh GUID string through the ID setter, so ID is dirty from
        /// construction. A non-null ID column read by CopyRecord replaces it.
        /// </summary>
        public BELLATORAggregateOverride()
           : base()
        {
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The key's setter only sets the dirty flag and never calls MarkForUpdation.
        /// </summary>
        string _ID;
        /// <summary>
        ///  [String] ID Property. 
        ///  KEY FIELD
        ///  The internal guid referring the Aggregates Overrides Key field Set.      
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
            set
            {
                // MarkForUpdation is called, with the column name twice, the current tick count
                // and the outgoing value, only when a non-empty value is replaced. Changing "A" to
                // "B" passes "A"; the first assignment on a fresh object only sets the dirty flag.
                // The other non-key setters repeat this pattern.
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
        [SymDataField("AggregatePropertyID", "AggregatePropertyID", "SID_ATTRIBUTE",2, true), SymForeignKeyField("ID", typeof(BELLATORAggregateProperties), "Name", "ID", "Name", true)]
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
        [SymDataField("DataConfidenceLevelID", "DataConfidenceLevelID", "SID_DATACONFIDENCELEVEL", 6, true, 0, Globals.Enums.DisplayEditTypes.editable), SymForeignKeyField("ConfidenceLevel", typeof(BELLATORDataConfidenceLevels), "ConfidenceLevel", "ID", "ConfidenceLevel", true)]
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
        /// UserID and TimeID default to empty strings, and their setters set no dirty flag.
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
        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        string _uom;
        [SymDataField("UOM", "UOM", "SID_UOMNAME", 3, true), SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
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
        /// <summary>
        /// Shallow copy of Database object
        /// </summary>
        /// <param name="drec">IDataReader with generic data.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            //populate the properties to object here
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            // A DBNull column leaves its property as it was, and a non-string value throws
            // InvalidCastException at the cast. Values pass through the setters, so copying over
            // existing values calls MarkForUpdation for each changed field.
            if (drec["ModeID"] != DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["AggregateID"] != DBNull.Value) AggregateID = (string)drec["AggregateID"];
            if (drec["AggregatePropertyID"] != DBNull.Value) AggregatePropertyID = (string)drec["AggregatePropertyID"];
            if (drec["PreOverrideValue"] != DBNull.Value) PreOverrideValue = (string)drec["PreOverrideValue"];
            if (drec["PostOverrideValue"] != DBNull.Value) PostOverrideValue = (string)drec["PostOverrideValue"];
            if (drec["DataConfidenceLevelID"] != DBNull.Value) DataConfidenceLevelID = (string)drec["DataConfidenceLevelID"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            // UID and TID go straight into UserID and TimeID, whose setters set no dirty flag.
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
            foreach (IDataParameter param in IParams)
            {
                // Every "@" is stripped before matching, so "@UOM" and "UOM" hit the same case.
                // UID has no case, so a UID parameter keeps its existing value, or becomes DBNull
                // if that value is null.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID": param.Value = ID; break;
                    case "ModeID": param.Value = ModeID; break;
                    case "AggregateID": param.Value = AggregateID; break;
                    case "AggregatePropertyID": param.Value = AggregatePropertyID; break;
                    case "PreOverrideValue": param.Value = PreOverrideValue; break;
                    case "PostOverrideValue": param.Value = PostOverrideValue; break;
                    case "DataConfidenceLevelID": param.Value = DataConfidenceLevelID; break;
                    case "UOM": param.Value = UOM; break;
                    // TID ignores the TimeID property and always gets the current local time as
                    // text: two-digit month, day, hour, minute and second, a four-digit year and a
                    // 24-hour clock.
                    case "TID": DateTime dt = new DateTime(); dt = System.DateTime.Now; string dtStr = dt.ToString("MM-dd-yyyy HH:mm:ss"); param.Value = dtStr; break;
                }

                // Applies to each parameter after the switch, so a null property value is sent as
                // DBNull.Value.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Collection class of type BELLATORAggregateOverride.
    /// </summary>
    public class BELLATORAggregateOverrides : CustomCollection
    {
        /// <summary>
        /// Only the element type is set. No ItemAdded handler or dictionary is kept, so both
        /// lookups below scan the whole collection.
        /// </summary>
        public BELLATORAggregateOverrides()
           : base()
        {
            ItemType = typeof(BELLATORAggregateOverride);
        }

        public BELLATORAggregateOverride this[int index]
        {
            // The getter casts the base element; an element of another type throws
            // InvalidCastException.
            get { return (BELLATORAggregateOverride)(base[index]); }
            set { base[index] = value; }
        }

        
        /// <summary>
        /// This method should be used to get only the updated observations session created, 
        /// so that they can be pushed to the database on save.
        /// </summary>
        /// <returns></returns>
        public BELLATORAggregateOverrides GetChanges()
        {
            // The cast requires base.GetChanges to return an instance of this collection type.
            return ((BELLATORAggregateOverrides)base.GetChanges());
        }

       

        /// <summary>
        /// Returns the first item, in enumeration order, whose AggregatePropertyID and ModeID both
        /// equal the arguments, or null if none do. Null arguments match null fields. Exceptions
        /// are not caught.
        /// </summary>
        public BELLATORAggregateOverride GetOverrideObjectByAggPropertyAndModeID(string aggPropID,string modeID)
        {
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORAggregateOverride ovrd = e.Current as BELLATORAggregateOverride;
                if ((ovrd.AggregatePropertyID == aggPropID) && (ovrd.ModeID == modeID))
                    return ovrd;
            }
            return null;
        }

        /// <summary>
        /// Linear search for the first item whose ID equals the argument by ordinal comparison, or
        /// null if none does. With GUID keys from the constructor, at most one match is expected
        /// unless IDs were copied between items.
        /// </summary>
        public BELLATORAggregateOverride GetOverrideObjByID(string ID)
        {
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                BELLATORAggregateOverride ovrd = e.Current as BELLATORAggregateOverride;
                if ((ovrd.ID == ID))
                    return ovrd;
            }
            return null;

        }
    }
}
