/*
 * Maps one row of the MasterProperties table to an editable object and back. CopyRecord fills the
 * properties from a data record through their setters. SetData writes the properties into the
 * parameters of a database command, matching each parameter by its name with the @ removed. Most
 * setters pass the value being replaced and the current tick count to MarkForUpdation, then call
 * SetDirtyFlag with the column name, so loading a record runs the same change tracking as an edit.
 * The index rule is held both as an ID and as a formula object. Assigning the object, or a
 * FormulaChanged event from it, copies the formula's ID into IndexRuleFormulaID.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using System.ComponentModel;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;


namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// The first argument of each SymDataField is the column name, and CopyRecord reads and SetData
    /// matches those same names, so MasterPropertyUOMTypeID travels as UOMTypeID and Direction as
    /// DirectionType.
    /// </summary>
    [SymDataTable("MasterProperties")]
    public class BELLATORMasterProperty : BaseObject
    {
        string _uom;
        /// <summary>
        /// These fields back Direction, Type, CountIF and UIUomID further down and start as null,
        /// unlike the fields declared beside their properties, which start as an empty string.
        /// </summary>
        string _direction;
        string _derivation;
        string _type;
        string _uiUomID;
        string _countIF;
        #region Properties

        private string _propID = "";
        /// <summary>
        /// Key column PropertyID. The constructor assigns a new GUID string through this setter, so
        /// a new object already has PropertyID flagged dirty. CopyRecord replaces that GUID with
        /// the stored key when the column is not null.
        /// </summary>
        [SymDataField("PropertyID", "PropID", "Component Property ID")]
        [SymKeyField("PropertyID")]
        public string PropID
        {
            get { return _propID; }
            set
            {
                _propID = value;
                SetDirtyFlag("PropertyID");
            }
        }

        private string _name = "";
        [SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 1, Valnoria.Globals.Enums.DisplayTypes.String, Globals.Enums.DisplayEditTypes.Text, 0.4, true)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Only an empty string skips the record of the earlier value here, so the first
                // assignment after construction, while the field is still "", is tracked by the
                // dirty flag alone.
                if (_name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
        }

        private string _description = "";
        [SymDataField("Description", "Description", "SID_ATTRIBUTEDESC", true, 2, Valnoria.Globals.Enums.DisplayTypes.String, Globals.Enums.DisplayEditTypes.Text, 0.5)]
        public string Description
        {
            get { return _description; }
            set
            {
                // The earlier value is recorded only when it is neither null nor empty. The dirty
                // flag is set on every assignment, even when the new value equals the old one.
                if (_description != "" && _description != null)
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description.ToString());
                }
                _description = value;
                SetDirtyFlag("Description");
            }
        }

        private string _componentID = "";
        [SymDataField("ComponentTypeID", "ComponentID", "Component Type", false, 3, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text)]
        public string ComponentID
        {
            get { return _componentID; }
            set
            {
                // No dirty flag is set and no earlier value is recorded, so changing ComponentID
                // does not by itself flag any column through this setter.
                _componentID = value;
            }

        }

        private string _displayLevel = "";
        [SymDataField("DisplayLevel", "DisplayLevel", "Display Level", false, 6, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.3)]
        public string DisplayLevel
        {
            get { return _displayLevel; }
            set
            {
                _displayLevel = value;
                SetDirtyFlag("DisplayLevel");
            }
        }

        private string _masterPropertyUOMTypeID = "";
        [SymDataField("UOMTypeID", "MasterPropertyUOMTypeID", "SID_UOM_TYPE", true, 4, Valnoria.Globals.Enums.DisplayTypes.Foreign, Globals.Enums.DisplayEditTypes.Combo, 0.4, true)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]

        public string MasterPropertyUOMTypeID
        {
            get { return _masterPropertyUOMTypeID; }
            set
            {
                // The same null-or-empty test as Description applies, so loading a UOM type into a
                // new object records nothing and only flags UOMTypeID dirty.
                if (_masterPropertyUOMTypeID != "" && _masterPropertyUOMTypeID != null)
                {
                    MarkForUpdation("UOMTypeID", "MasterPropertyUOMTypeID", DateTime.Now.Ticks, _masterPropertyUOMTypeID.ToString());
                }
                _masterPropertyUOMTypeID = value;
                SetDirtyFlag("UOMTypeID");
            }
        }

        private string _rollUpType = "";
        [SymDataField("RollUpTypeID", "RollUpTypeID", "SID_ROLL_UP_TYPE", true, 3, Valnoria.Globals.Enums.DisplayTypes.Foreign, Valnoria.Globals.Enums.DisplayEditTypes.Combo, 0.4, false)]
        [SymForeignKeyField("RollUpTypeID", typeof(BELLATORRollUpTypes), "RollUpType", "ID")]
        public string RollUpTypeID
        {
            get { return _rollUpType; }
            set
            {
                // The backing field is named _rollUpType, but it holds the RollUpTypeID value that
                // CopyRecord reads from the RollUpTypeID column.
                if (_rollUpType != "" && _rollUpType != null)
                    MarkForUpdation("RollUpTypeID", "RollUpTypeID", DateTime.Now.Ticks, _rollUpType.ToString());

                _rollUpType = value;
                SetDirtyFlag("RollUpTypeID");
            }
        }

        private bool _isAggregatable = false;
        [SymDataField("Aggregatable", "IsAggregatable", "SID_AGGREGATABLE", true, 7, Valnoria.Globals.Enums.DisplayTypes.Bool, Globals.Enums.DisplayEditTypes.Text, 0.4)]
        public bool IsAggregatable
        {
            get { return _isAggregatable; }
            set
            {
                // Boolean setters have no empty-value test, so every assignment passes the old
                // value to MarkForUpdation, including the assignment CopyRecord makes when it
                // loads the column.
                MarkForUpdation("Aggregatable", "IsAggregatable", DateTime.Now.Ticks, _isAggregatable);
                _isAggregatable = value;
                SetDirtyFlag("Aggregatable");
            }
        }

        private string _aggregationRule = "";
        [SymDataField("AggregationRule", "AggregationRule", "SID_AGGRAGATIONRULE", true, 8, Valnoria.Globals.Enums.DisplayTypes.Foreign, Globals.Enums.DisplayEditTypes.Combo, 0.4)]
        [SymForeignKeyField("AggregationRule", typeof(BELLATORGenericFormulas), "Expression", "FormulaID")]
        public string AggregationRule
        {
            get { return _aggregationRule; }
            set
            {
                if (_aggregationRule != "" && _aggregationRule != null)
                {
                    MarkForUpdation("AggregationRule", "AggregationRule", DateTime.Now.Ticks, _aggregationRule.ToString());
                }
                _aggregationRule = value;
                SetDirtyFlag("AggregationRule");
            }
        }

        /// <summary>
        /// ModeID, Overridable and IsExposed default to true, so a new object saves true in those
        /// columns until they are set otherwise.
        /// </summary>
        private bool _modeID = true;
        [SymDataField("ModeID", "ModeID", "SID_MODES", true, 11, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.2)]
        public bool ModeID
        {
            get { return _modeID; }
            set
            {
                MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                _modeID = value;
                SetDirtyFlag("ModeID");
            }
        }

        [SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        [SymDataField("DirectionType", "Direction", "SID_I/O", true, 12, Valnoria.Globals.Enums.DisplayTypes.Foreign, Globals.Enums.DisplayEditTypes.Combo, 0.4)]
        public string Direction
        {
            get { return _direction; }
            set
            {
                // _direction starts as null, so the first assignment records nothing and only
                // flags DirectionType dirty.
                if (_direction != null && _direction != "")
                {
                    MarkForUpdation("DirectionType", "Direction", DateTime.Now.Ticks, _direction.ToString());
                }
                _direction = value;
                SetDirtyFlag("DirectionType");
            }
        }

        private bool _overridable = true;
        [SymDataField("Overridable", "Overridable", "SID_OVERRIDABLE", true, 15, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.2)]
        public bool Overridable
        {
            get { return _overridable; }
            set
            {
                MarkForUpdation("Overridable", "Overridable", DateTime.Now.Ticks, _overridable);
                _overridable = value;
                SetDirtyFlag("Overridable");
            }
        }

        [SymForeignKeyField("Type", typeof(BELLATORPropertyTypes), "PropertyType", "ID")]
        [SymDataField("Type", "Type", "SID_SIMPLEGROUP", true, 14, Valnoria.Globals.Enums.DisplayTypes.Foreign, Globals.Enums.DisplayEditTypes.Combo, 0.4)]
        public string Type
        {
            get { return _type; }
            set
            {
                // This follows the same pattern as Direction: _type starts as null, so the first
                // assignment on a fresh object records no earlier value.
                if (_type != null && _type != "")
                {
                    MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type.ToString());
                }
                _type = value;
                SetDirtyFlag("Type");
            }
        }

        private string _userID = "";
        /// <summary>
        /// The setter sets no dirty flag. SetData has no case for UID, so a UID parameter keeps
        /// whatever value it already had, or becomes DBNull if that value was null.
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID")]
        public string UserID
        {
            get { return _userID; }
            set
            {
                _userID = value;
            }
        }

        private string _timeID = "";
        /// <summary>
        /// SetData does not write this value. It fills the TID parameter with the current time at
        /// save time instead.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        private BELLATORGroupProperties _groupPpties = new BELLATORGroupProperties();

        /// <summary>
        /// Child rows are linked through PropertyID to MasterPropertyID on BELLATORGroupProperties.
        /// </summary>
        [SymChildData("PropertyID", typeof(BELLATORGroupProperties), "MasterPropertyID", "MasterPropertyID", typeof(BELLATORGroupProperty))]
        public BELLATORGroupProperties GroupPpties
        {
            get { return _groupPpties; }
            // Replacing the whole child collection sets no dirty flag on this object.
            set { _groupPpties = value; }
        }

        private bool _isExposed = true;
        [SymDataField("IsExposed", "IsExposed", "SID_ISEXPOSED", true, 16, Valnoria.Globals.Enums.DisplayTypes.Bool, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.2)]
        public bool IsExposed
        {
            get { return _isExposed; }
            set
            {
                MarkForUpdation("IsExposed", "IsExposed", DateTime.Now.Ticks, _isExposed);
                _isExposed = value;
                SetDirtyFlag("IsExposed");
            }
        }

        private BELLATORFormula _formulaObj = null;

        private string _indexRuleFormulaID = "";
        [SymDataField("IndexRuleFormulaID", "IndexRuleFormulaID", "IndexRuleFormulaID", false, 6, Valnoria.Globals.Enums.DisplayTypes.String, Globals.Enums.DisplayEditTypes.Text, 0.8, typeof(BELLATORFormula))]
        public string IndexRuleFormulaID
        {
            get { return _indexRuleFormulaID; }
            set
            {
                // A null ID is ignored and the old ID is kept. This is also what makes the
                // FormulaChanged handler leave the ID alone when a formula has no ID.
                if (value != null)
                {
                    bool isChanged = false;
                    // The change test runs before the assignment, so the dirty flag below is set
                    // only when the ID really differs. The earlier value, however, is recorded
                    // whenever it was non-empty, even if the new ID is the same.
                    if (_indexRuleFormulaID != value)
                    {
                        isChanged = true;
                    }
                    if (_indexRuleFormulaID != "" && _indexRuleFormulaID != null)
                    {
                        MarkForUpdation("IndexRuleFormulaID", "IndexRuleFormulaID", DateTime.Now.Ticks, _indexRuleFormulaID.ToString());
                    }
                    _indexRuleFormulaID = value;
                    if (isChanged)
                        SetDirtyFlag("IndexRuleFormulaID");
                }
            }
        }

        private BELLATORFormula _indexRulFormulaObj = null;

        [Editor(typeof(BELLATORIndexRuleFormulaEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SymViewField("IndexRuleFormulaObj", "IndexRuleFormulaObj", "SID_INDEX_RULE_FORMULA", true, 6, Valnoria.Globals.Enums.DisplayTypes.Object, Valnoria.Globals.Enums.DisplayEditTypes.Combo, 0.8, typeof(BELLATORFormula))]
        public BELLATORFormula IndexRuleFormulaObj
        {
            get { return _indexRulFormulaObj; }
            set
            {
                // A null is ignored and the previous formula is kept, as IndexRuleFormulaID does
                // with a null ID.
                if (value == null)
                    return;
                bool isChanged = false;

                // This compares references, so assigning the same formula object again leaves
                // isChanged false, even if that formula's ID has changed since.
                if (_indexRulFormulaObj != value)
                {
                    isChanged = true;
                }
                _indexRulFormulaObj = value;
                // The field is never null here because a null value returns above.
                IndexRuleFormulaID = _indexRulFormulaObj.ID;
                // Removing the handler before adding it keeps this object subscribed only once
                // when the same formula is assigned again, so one FormulaChanged event updates the
                // ID a single time.
                _indexRulFormulaObj.FormulaChanged -= new EventHandler(IndexRuleFormulaObj_FormulaChanged);
                _indexRulFormulaObj.FormulaChanged += new EventHandler(IndexRuleFormulaObj_FormulaChanged);
                // IndexRuleFormulaObj is flagged dirty only for a different object.
                // IndexRuleFormulaID was flagged above only if the ID text changed.
                if (isChanged)
                    SetDirtyFlag("IndexRuleFormulaObj");
            }
        }

        private string _modelInputImportance = "";
        [SymForeignKeyField("TagImportanceID", typeof(BELLATORTagImportances), new string[] { "Type", "Description" }, "ID", true)]
        [SymDataField("ModelInputImportance", "ModelInputImportance", "SID_MODEL_INPUT_IMPORTANCE", true, 20, Valnoria.Globals.Enums.DisplayTypes.Foreign, Globals.Enums.DisplayEditTypes.Combo, 0.4, false)]
        public string ModelInputImportance
        {
            get { return _modelInputImportance; }
            set
            {
                // _modelInputImportance starts as "", so the first assignment records nothing.
                // There is no null test, so after a null has been assigned, the next assignment
                // passes null as the earlier value.
                if (_modelInputImportance != "")
                {
                    MarkForUpdation("ModelInputImportance", "ModelInputImportance", DateTime.Now.Ticks, _modelInputImportance);
                }
                _modelInputImportance = value;
                SetDirtyFlag("ModelInputImportance");
            }
        }

        [SymDataField("CountIF", "CountIF", "SID_CountIF", true, 20, Valnoria.Globals.Enums.DisplayTypes.String, Valnoria.Globals.Enums.DisplayEditTypes.Text, 0.4, false)]
        public string CountIF
        {
            get { return _countIF; }
            set {               
                // _countIF starts as null, and null is not equal to "", so the first assignment on
                // a new object already calls MarkForUpdation, with null as the earlier value.
                if (_countIF != "")
                {
                    MarkForUpdation("CountIF", "CountIF", DateTime.Now.Ticks, _countIF);
                }
                _countIF = value;
                SetDirtyFlag("CountIF");
            }
        }        
        #endregion

        #region UOM Conversion
        /// <summary>
        /// Held in memory only: it has no SymDataField, and neither CopyRecord nor SetData reads or
        /// writes it.
        /// </summary>
        public string UIUomID
        {
            get { return _uiUomID; }
            set { _uiUomID = value; }
        }
        #endregion

        #region Constructor
        public BELLATORMasterProperty()
        {
            // Assigning through the setter flags PropertyID dirty, so a newly built object counts
            // as changed before any edit.
            PropID = Guid.NewGuid().ToString();
            _groupPpties = new BELLATORGroupProperties();
            // A fresh empty formula is created so IndexRuleFormulaObj is never null on a new
            // object. The handler is attached straight to this formula and
            // does not pass through the setter.
            _indexRulFormulaObj = new BELLATORFormula();
            IndexRuleFormulaObj.FormulaChanged -= new EventHandler(IndexRuleFormulaObj_FormulaChanged);
            IndexRuleFormulaObj.FormulaChanged += new EventHandler(IndexRuleFormulaObj_FormulaChanged);
        }

        /// <summary>
        /// Runs when the formula this object is subscribed to raises FormulaChanged. It copies that
        /// formula's ID through IndexRuleFormulaID, so the saved ID follows edits made inside the
        /// formula.
        /// </summary>
        private void IndexRuleFormulaObj_FormulaChanged(object sender, EventArgs e)
        {
            BELLATORFormula formulaObj = sender as BELLATORFormula;
            IndexRuleFormulaID = formulaObj.ID;
        }
        #endregion Constructor

        #region Copy Record
        /// <summary>
        /// Each column is copied only when it is not DBNull, so a null column leaves the property
        /// at its current value, such as a constructor default of true for ModeID. The casts
        /// require string columns, and boolean values for Aggregatable, ModeID, Overridable and
        /// IsExposed. A value of any other type makes the cast throw InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            // PropertyID is read first, replacing the GUID made by the constructor before any
            // other column is set.
            if (drec["PropertyID"] != System.DBNull.Value)
                PropID = (string)drec["PropertyID"];
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
            if (drec["Name"] != System.DBNull.Value)
                Name = (string)drec["Name"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];
            if (drec["ComponentTypeID"] != System.DBNull.Value)
                ComponentID = (string)drec["ComponentTypeID"];
            if (drec["DisplayLevel"] != System.DBNull.Value)
                DisplayLevel = (string)drec["DisplayLevel"];
            if (drec["UOMTypeID"] != System.DBNull.Value)
                MasterPropertyUOMTypeID = (string)drec["UOMTypeID"];
            if (drec["RollUpTypeID"] != System.DBNull.Value)
                RollUpTypeID = (string)drec["RollUpTypeID"];
            // Loading goes through the setter, so even an unchanged stored value is recorded
            // through MarkForUpdation and flagged dirty.
            if (drec["Aggregatable"] != System.DBNull.Value)
                IsAggregatable = (bool)drec["Aggregatable"];
            if (drec["AggregationRule"] != System.DBNull.Value)
                AggregationRule = (string)drec["AggregationRule"];
            if (drec["ModeID"] != System.DBNull.Value)
                ModeID = (bool)drec["ModeID"];
            if (drec["DirectionType"] != System.DBNull.Value)
                Direction = (string)drec["DirectionType"];
            if (drec["Type"] != System.DBNull.Value)
                Type = (string)drec["Type"];
            if (drec["Overridable"] != System.DBNull.Value)
                Overridable = (bool)drec["Overridable"];
            if (drec["IsExposed"] != System.DBNull.Value)
                IsExposed = (bool)drec["IsExposed"];
            // Only the ID is loaded. Setting IndexRuleFormulaID does not replace
            // IndexRuleFormulaObj, which keeps the empty formula created by the constructor.
            if (drec["IndexRuleFormulaID"] != System.DBNull.Value)
                IndexRuleFormulaID = (string)drec["IndexRuleFormulaID"];
            if (drec["ModelInputImportance"] != System.DBNull.Value)
                ModelInputImportance = (string)drec["ModelInputImportance"];
            if (drec["CountIF"] != System.DBNull.Value)
                CountIF = (string)drec["CountIF"];
        }
        #endregion

        #region SetData
        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                switch (parameter.ParameterName.Replace("@", ""))
                {
                    case "PropertyID":
                        parameter.Value = PropID;
                        break;
                    case "Name":
                        parameter.Value = Name;
                        break;
                    case "Description":
                        parameter.Value = Description;
                        break;
                    case "ComponentTypeID":
                        parameter.Value = ComponentID;
                        break;
                    case "DisplayLevel":
                        parameter.Value = DisplayLevel;
                        break;
                    case "Aggregatable":
                        parameter.Value = IsAggregatable;
                        break;
                    case "UOMTypeID":
                        parameter.Value = MasterPropertyUOMTypeID;
                        break;
                    case "RollUpTypeID":
                        parameter.Value = RollUpTypeID;
                        break;
                    case "AggregationRule":
                        parameter.Value = AggregationRule;
                        break;
                    case "ModeID":
                        parameter.Value = ModeID;
                        break;
                    case "DirectionType":
                        parameter.Value = Direction;
                        break;
                    case "Type":
                        parameter.Value = Type;
                        break;
                    case "Overridable":
                        parameter.Value = Overridable;
                        break;
                    case "TID":
                        // TID is stamped from the local clock at save time, not taken from TimeID.
                        // In a custom format string the colon is the current culture's time
                        // separator, so the exact text can vary with culture.
                        DateTime dtTime = DateTime.Now;
                        string strDtTime = dtTime.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = strDtTime;
                        break;
                    case "IsExposed":
                        parameter.Value = IsExposed;
                        break;
                    case "IndexRuleFormulaID":
                        parameter.Value = IndexRuleFormulaID;
                        break;
                    case "ModelInputImportance":
                        parameter.Value = ModelInputImportance;
                        break;
                    case "CountIF":
                        parameter.Value = CountIF;
                        break;

                }
                // Runs for every parameter, matched or not. It turns a null value, such as a
                // Direction never set, into DBNull.Value, which ADO.NET providers send as a
                // database NULL.
                if (parameter.Value == null)
                    parameter.Value = System.DBNull.Value;
            }
        }
        #endregion
    }

}
