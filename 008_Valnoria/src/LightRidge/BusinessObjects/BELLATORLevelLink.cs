/*
 * Represents one row of the LevelLink table: an edge joining a parent ID to a child ID, with a
 * display level string. Each instance gets a GUID key on construction. Every setter calls
 * SetDirtyFlag, so all changes, whether made directly or through CopyRecord, are reported by field
 * name. CopyRecord reads the four columns from a data record, and SetData writes the same four
 * into named parameters. BELLATORLevelLinks.GetAllChildLevels selects these links by ParentID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Represents a LevelLink Object
    /// </summary>
    [SymDataTable("LevelLink")]
    public class BELLATORLevelLink : BaseObject
    {
        private string _id;
        private string _parentId;
        private string _childId;

        /// <summary>
        /// DisplayLevel is kept as a string; nothing here parses or checks it as a number.
        /// </summary>
        private string _displayLevel;

        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORLevelLink()
        {
            // Because this goes through the ID setter, a new link starts with its ID flagged
            // dirty.
            ID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Property to hold the value of ID
        /// </summary>
        [SymKeyField("ID")]
        [SymDataField("ID", "LinkID", "LinkID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string ID
        {
            get {
                return _id;
            }
            set {
                _id=value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// Gets and Set the ParentID of the link.
        /// </summary>
        [SymDataField("ParentID", "ParentID", "ParentID", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string ParentID
        {
            get {
                return _parentId;
            }
            set {
                _parentId=value;
                SetDirtyFlag("ParentID");
            }
        }

        /// <summary>
        /// Gets and Set the ChildID of the link.
        /// </summary>
        [SymDataField("ChildID", "ChildId", " ChildId", false,0,Valnoria.Globals.Enums.DisplayTypes.ptString,Valnoria.Globals.Enums.DisplayEditTypes.eReadOnly)]
        public string ChildID
        {
            get {
                return _childId;
            }
            set {
                _childId=value;
                SetDirtyFlag("ChildID");
            }
        }

        /// <summary>
        /// Gets and Set DisplayLevel
        /// </summary>
        [SymDataField("DisplayLevel", "DisplayLevel", "DisplayLevel", false, 0, Valnoria.Globals.Enums.DisplayTypes.ptString, Valnoria.Globals.Enums.DisplayEditTypes.eString)]
        public string DisplayLevel
        {
            get {
                return _displayLevel;
            }
            set {
                _displayLevel=value;
                SetDirtyFlag("DisplayLevel");
            }
        }

     
        public override void CopyRecord(IDataRecord drec)
        {
            // Null columns are skipped and keep their prior value, so a row with a null ID keeps
            // the GUID from the constructor. Non-null values must be strings for the casts to
            // succeed.
            if(drec["ID"]!=System.DBNull.Value)
                ID = (string)drec["ID"];
            if(drec["ParentID"]!=System.DBNull.Value)
                ParentID = (string)drec["ParentID"];
            if(drec["ChildID"]!=System.DBNull.Value)
                ChildID = (string)drec["ChildID"];
            if(drec["DisplayLevel"]!=System.DBNull.Value)
                DisplayLevel = (string)drec["DisplayLevel"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach(IDataParameter p in IParams)
            {
                // Stripping '@' lets "@ParentID" and "ParentID" match alike. Unmatched parameters
                // keep their value, and nulls become DBNull.Value after the switch.
                switch(p.ParameterName.Replace("@",""))
                {
                    case "ID": p.Value = ID; break;
                    case "ParentID": p.Value = ParentID; break;
                    case "ChildID": p.Value = ChildID; break;
                    case "DisplayLevel": p.Value = DisplayLevel; break;

                }
                if(p.Value==null) p.Value=DBNull.Value;
            }
        }
    }
}
