/*
 * Holds one formula override record, maps it to and from database rows, and keeps a collection of
 * such records with an index by ID. Attributes on each property name the table, key field, child
 * data and columns. CopyRecord fills the object from an IDataRecord through the property setters,
 * and SetData copies property values into command parameters by name. Several setters pass the
 * previous value to MarkForUpdation and call SetDirtyFlag, so a load through CopyRecord runs that
 * tracking too. The collection indexes each added item by ID from its ItemAdded event and offers
 * lookups by formula ID and source object ID, plus a method that marks one override active within
 * its formula group.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// The attribute maps the class to the FormulaOverride table; ID is the key field and Params is
    /// declared as child data of type BELLATORFormulaParams.
    /// </summary>
    [SymDataTableAttribute("FormulaOverride")]
    public class BELLATORFormulaOverride : BaseObject
    {
        private string _id;
        private string _formulaID;
        private string _formulaName;
        private string _formulaDescription; 
        private string _expression;
        /// <summary>
        /// These four start as empty strings rather than null; for SourcePropertyID and ModeID this
        /// means SetData writes an empty string, not DBNull, unless they are set to null.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private string _sourcePropertyID = "";
        private string _modeID = "";
        private bool _preCalc;
        private bool _postCalc;
        /// <summary>
        /// IsFormula starts true, and CopyRecord keeps that value when the IsFormula column is
        /// DBNull.
        /// </summary>
        private bool _isFormula = true;
        private BELLATORFormulaParams _params;
        private string _sourceCollectionName;
        private string _sourceObjectID;
        private string _sourceLookupPropID;
        private string _sourceLookupQualifierID;
        private string _methodName;
        private bool _isCustomFormula;
        private bool _isActive;
        private bool _isDefault;

        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORFormulaOverride()
        {
            // Every new instance gets a fresh GUID string as its ID; CopyRecord replaces it only
            // when the row's ID column is not DBNull.
            ID = Guid.NewGuid().ToString();
            // Params starts as a new BELLATORFormulaParams instance rather than null.
            _params = new BELLATORFormulaParams();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "FormulaOverride ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                // ID, FormulaID, the source fields, UserID, TimeID and ModeID store the value
                // directly and make no MarkForUpdation or SetDirtyFlag call.
                _id = value;
            }
        }

        [SymDataField("FormulaID", "FormulaID", "Formula ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        public string FormulaID
        {
            get
            {
                return _formulaID;
            }
            set
            {
                _formulaID = value;
            }
        }
		
		[SymDataField("FormulaName", "FormulaName", "SID_FORMULANAME", true, 1, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string FormulaName
        {
            get
            {
                return _formulaName;
            }
            set
            {
                // The previous name is passed to MarkForUpdation only when it is non-null and
                // non-empty, so the first assignment after construction skips it; SetDirtyFlag
                // runs on every assignment, even when the new value equals the old one.
                if (_formulaName != null && _formulaName != "")
                {
                    MarkForUpdation("FormulaName", "FormulaName", DateTime.Now.Ticks, _formulaName);
                }
                _formulaName = value;
                SetDirtyFlag("FormulaName");
            }
        }

        [SymDataField("FormulaDescription", "FormulaDescription", "SID_DESCRIPTION", true, 2, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string FormulaDescription
        {
            get
            {
                return _formulaDescription;
            }
            set
            {
                // Same rule as FormulaName: the previous description is recorded only when it is
                // non-empty.
                if (_formulaDescription != null && _formulaDescription != "")
                {
                    MarkForUpdation("FormulaDescription", "FormulaDescription", DateTime.Now.Ticks, _formulaDescription);
                }
                _formulaDescription = value;
                SetDirtyFlag("FormulaDescription");
            }
        }
        
        [SymDataField("Expression", "Expression", "SID_EXPRESSION", true, 4, DisplayTypes.Text, DisplayEditTypes.ReadWrite, 500, typeof(BELLATORFormula),4000)]
        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                // Same rule as FormulaName: the previous expression is recorded only when it is
                // non-empty.
                if (_expression != null && _expression != "")
                {
                    MarkForUpdation("Expression", "Expression", DateTime.Now.Ticks, _expression);
                }
                _expression = value;
                SetDirtyFlag("Expression");
            }
        }

        [SymDataField("PreCalc", "PreCalc", "SID_PRECALC", false, 4, DisplayTypes.YesNo, DisplayEditTypes.ReadWrite)]
        public bool PreCalc
        {
            get
            {
                return _preCalc;
            }
            set
            {
                // Bool setters have no emptiness check, so MarkForUpdation receives the old value
                // on every assignment, including a load from a row or a re-assignment of the same
                // value.
                MarkForUpdation("PreCalc", "PreCalc", DateTime.Now.Ticks, _preCalc);
                _preCalc = value;
                SetDirtyFlag("PreCalc");
            }
        }

        [SymDataField("PostCalc", "PostCalc", "SID_POSTCALC", false, 4, DisplayTypes.YesNo, DisplayEditTypes.ReadWrite)]
        public bool PostCalc
        {
            get
            {
                return _postCalc;
            }
            set
            {
                MarkForUpdation("PostCalc", "PostCalc", DateTime.Now.Ticks, _postCalc);
                _postCalc = value;
                SetDirtyFlag("PostCalc");
            }
        }

        [SymDataField("SourceCollectionName", "SourceCollectionName", "SourceCollectionName", false, 4, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string SourceCollectionName
        {
            get
            {
                return _sourceCollectionName;
            }
            set
            {
                _sourceCollectionName = value;
            }
        }

        [SymDataField("SourceObjectID", "SourceObjectID", "SourceObjectID", false, 4, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string SourceObjectID
        {
            get
            {
                return _sourceObjectID;
            }
            set
            {
                _sourceObjectID = value;
            }
        }

        [SymDataField("SourceLookUpPropertyID", "SourceLookUpPropertyID", "SourceLookUpPropertyID", false, 10, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string SourceLookUpPropertyID
        {
            get
            {
                return _sourceLookupPropID;
            }
            set
            {
                _sourceLookupPropID = value;
            }
        }

        [SymDataField("SourceLookUpQualifierID", "SourceLookUpQualifierID", "SourceLookUpQualifierID", false, 11, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string SourceLookUpQualifierID
        {
            get
            {
                return _sourceLookupQualifierID;
            }
            set
            {
                _sourceLookupQualifierID = value;
            }
        }
		
		[SymDataField("IsFormula","IsFormula","SID_IS_FORMULA",false,4,DisplayTypes.YesNo,DisplayEditTypes.ReadWrite)]
        public bool IsFormula
        {
            get
            {
                return _isFormula;
            }
            set
            {
                MarkForUpdation("IsFormula","IsFormula",DateTime.Now.Ticks, _isFormula);
                _isFormula = value;
                SetDirtyFlag("IsFormula");
            }
        }

        [SymChildData("ID", typeof(BELLATORFormulaParams), "FormulaID", "FormulaID", true)]
        public BELLATORFormulaParams Params
        {
            get
            {
                return _params;
            }
            set
            {
                _params = value;
                // Replacing the child collection marks the field name "ID" dirty, the same name
                // given as the first argument of the SymChildData attribute.
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        [SymUserField("UID")]
        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                // UserID is read from the UID column in CopyRecord but has no case in SetData, so
                // a UID parameter keeps whatever value it already had, or gets DBNull if that was
                // null.
                _userID = value;
            }
        }
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get
            {
                return _timeID;
            }
            set
            {
                // TimeID is loaded from the TID column, but SetData never writes it; the TID
                // parameter gets the current local time instead.
                _timeID = value;
            }
        }

        [SymDataField("SourcePropertyID", "SourcePropertyID", "SourcePropertyID", false, 4, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string SourcePropertyID
        {
            get
            {
                return _sourcePropertyID;
            }
            set
            {
                _sourcePropertyID = value;
            }
        }
        [SymDataField("ModeID", "ModeID", "ModeID", false, 4, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string ModeID
        {
            get
            {
                return _modeID;
            }
            set
            {
                _modeID = value;
            }
        }

        [SymDataField("IsCustomFormula", "IsCustomFormula", "IsCustomFormula", false, 5, DisplayTypes.YesNo, DisplayEditTypes.ReadWrite)]
        public bool IsCustomFormula
        {
            get { return _isCustomFormula; }
            // IsCustomFormula and MethodName have plain setters, unlike the other flags and text
            // fields, so they never call MarkForUpdation or SetDirtyFlag.
            set { _isCustomFormula = value; }
        }

        [SymDataField("MethodName", "MethodName", "MethodName", false, 6, DisplayTypes.Text, DisplayEditTypes.ReadWrite)]
        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        [SymDataField("IsActive", "IsActive", "SID_IS_ACTIVE", false, 5, DisplayTypes.YesNo, DisplayEditTypes.ReadWrite)]
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                MarkForUpdation("IsActive", "IsActive", DateTime.Now.Ticks, _isActive);
                _isActive = value;
                SetDirtyFlag("IsActive");
            }
        }

        [SymDataField("IsDefault", "IsDefault", "SID_IS_ACTIVE", false, 5, DisplayTypes.YesNo, DisplayEditTypes.ReadWrite)]
        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                MarkForUpdation("IsDefault", "IsDefault", DateTime.Now.Ticks, _isDefault);
                _isDefault = value;
                SetDirtyFlag("IsDefault");
            }
        }

        /// <summary>
        /// Copies each non-DBNull column into the matching property; a DBNull column leaves the
        /// current value, so constructor defaults or earlier assignments survive. Values are cast
        /// directly, so a column that does not hold a string or bool as expected throws
        /// InvalidCastException. Because assignment goes through the setters, a load calls
        /// SetDirtyFlag for the tracked fields and MarkForUpdation for each bool flag.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["FormulaID"] != DBNull.Value) FormulaID = (string)drec["FormulaID"];
            // Example: on a fresh object _formulaName is null, so this load calls
            // SetDirtyFlag("FormulaName") but not MarkForUpdation; loading a second row into the
            // same object does pass the first name to MarkForUpdation.
            if (drec["FormulaName"] != DBNull.Value) FormulaName = (string)drec["FormulaName"];
            if (drec["FormulaDescription"] != DBNull.Value) FormulaDescription = (string)drec["FormulaDescription"];
            if (drec["Expression"] != DBNull.Value) Expression = (string)drec["Expression"];
            if (drec["PreCalc"] != DBNull.Value) PreCalc = (bool)drec["PreCalc"];
            if (drec["PostCalc"] != DBNull.Value) PostCalc = (bool)drec["PostCalc"];
            if (drec["SourceCollectionName"] != DBNull.Value) SourceCollectionName = (string)drec["SourceCollectionName"];
            if (drec["SourceObjectID"] != DBNull.Value) SourceObjectID = (string)drec["SourceObjectID"];
            if (drec["SourceLookUpPropertyID"] != DBNull.Value) SourceLookUpPropertyID = (string)drec["SourceLookUpPropertyID"];
            if (drec["SourceLookUpQualifierID"] != DBNull.Value) SourceLookUpQualifierID = (string)drec["SourceLookUpQualifierID"];
            if (drec["IsFormula"] != DBNull.Value) IsFormula = (bool)drec["IsFormula"];
            if (drec["IsCustomFormula"] != DBNull.Value) IsCustomFormula = (bool)drec["IsCustomFormula"];
            if (drec["MethodName"] != DBNull.Value) MethodName = (string)drec["MethodName"];
            // The UID and TID columns fill UserID and TimeID, matching the column names in their
            // SymDataField attributes.
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
            if (drec["SourcePropertyID"] != DBNull.Value) SourcePropertyID = (string)drec["SourcePropertyID"];
            if (drec["ModeID"] != DBNull.Value) ModeID = (string)drec["ModeID"];
            if (drec["IsActive"] != DBNull.Value) IsActive = (bool)drec["IsActive"];
            if (drec["IsDefault"] != DBNull.Value) IsDefault = (bool)drec["IsDefault"];
        }
        
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dparam in IParams)
            {
                switch (dparam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        dparam.Value = ID;
                        break;
                    case "FormulaID":
                        dparam.Value = FormulaID;
                        break;
                    case "FormulaName":
                        dparam.Value = FormulaName;
                        break;
                    case "FormulaDescription":
                        dparam.Value = FormulaDescription;
                        break;
                    case "Expression":
                        dparam.Value = Expression;
                        break;
                    case "PostCalc":
                        dparam.Value = PostCalc;
                        break;
                    case "PreCalc":
                        dparam.Value = PreCalc;
                        break;
                    case "SourceCollectionName":
                        dparam.Value = SourceCollectionName;
                        break;
                    case "SourceObjectID":
                        dparam.Value = SourceObjectID;
                        break;
                    case "SourceLookUpPropertyID":
                        dparam.Value = SourceLookUpPropertyID;
                        break;
                    case "SourceLookUpQualifierID":
                        dparam.Value = SourceLookUpQualifierID;
                        break;
                    case "SourcePropertyID":
                        dparam.Value = SourcePropertyID;
                        break;
                    case "IsFormula":
                        dparam.Value = IsFormula;
                        break;
                    case "IsCustomFormula":
                        dparam.Value = IsCustomFormula;
                        break;
                    case "MethodName":
                        dparam.Value = MethodName;
                        break;
                    case "ModeID":
                        dparam.Value = ModeID;
                        break;
                    case "TID":
                        // TID always gets the current local time as text in month-day-year,
                        // 24-hour form, never the TimeID property. In a .NET custom format string
                        // ":" stands for the current culture's time separator, so the exact text
                        // depends on culture settings.
                        DateTime datetime = DateTime.Now;
                        string dt = datetime.ToString("MM-dd-yyyy HH:mm:ss");
                        dparam.Value = dt;
                        break;
                    case "IsActive":
                        dparam.Value = IsActive;
                        break;
                    case "IsDefault":
                        dparam.Value = IsDefault;
                        break;
                }

                // Null strings become DBNull here, as does any unmatched parameter whose value was
                // already null; bool properties never reach this branch.
                if (dparam.Value == null)
                    dparam.Value = DBNull.Value;
            }
        }     
    }

    /// <summary>
    /// Collection of formula overrides that keeps a dictionary from ID to object, filled only by
    /// the ItemAdded handler below.
    /// </summary>
    public class BELLATORFormulaOverrides : CustomCollection
    {
        /// <summary>
        /// Keyed by each item's ID as it was when the item was added; changing an item's ID later
        /// does not move its entry.
        /// </summary>
        Dictionary<string, BELLATORFormulaOverride> _formulaOverrideHash;

        public BELLATORFormulaOverrides()
        {
            // ItemType gives the base collection its element type, and the handler is attached
            // here so every instance, including those built by FilterFormulasBySourceObjectID,
            // indexes its own items.
            ItemType = typeof(BELLATORFormulaOverride);
            _formulaOverrideHash = new Dictionary<string, BELLATORFormulaOverride>();
            this.ItemAdded += new EventHandler(BELLATORFormulaOverrides_ItemAdded);
        }

        public new BELLATORFormulaOverride this[int index]
        {
            get
            {
                // Casts the stored base item, so an element of another type throws
                // InvalidCastException here.
                return (BELLATORFormulaOverride)base[index];
            }
            set
            {
                // Assignment goes straight to the base; the dictionary changes only if the base
                // raises ItemAdded for it.
                base[index] = value;
            }
        }

        /// <summary>
        /// The cast relies on base.GetChanges returning an BELLATORFormulaOverrides.
        /// </summary>
        public new BELLATORFormulaOverrides GetChanges()
        {
            return (BELLATORFormulaOverrides)base.GetChanges();
        }

        public BELLATORFormulaOverride GetFormulaOverrideObjFromID(string ID)
        {
            // A null ID returns null before the lookup, since Dictionary throws on a null key. The
            // match is exact and case-sensitive, and an item whose ID changed after it was added
            // is found only under its old ID.
            if (ID != null && _formulaOverrideHash.ContainsKey(ID))
                return _formulaOverrideHash[ID]; 
            else
                return null;  
        }

        public override void ClearCache()
        {
            // The dictionary is emptied after the base cache, so GetFormulaOverrideObjFromID
            // returns null for every ID afterwards unless items are added again.
            base.ClearCache();
            if (_formulaOverrideHash != null)
                _formulaOverrideHash.Clear();
        }
                    
        public BELLATORFormulaOverrides FilterFormulasBySourceObjectID(string sSourceObjectID)
        {
            // The result is a new collection holding the same instances, not copies, so edits to a
            // filtered item show in this collection too. Matching uses string equality, which is
            // case-sensitive, and a null argument matches items whose SourceObjectID is null; no
            // match gives an empty collection.
            BELLATORFormulaOverrides formulaobjs = new BELLATORFormulaOverrides();

            foreach (BELLATORFormulaOverride formulaobj in this)
            {
                if (sSourceObjectID == formulaobj.SourceObjectID)
                    formulaobjs.Add(formulaobj);
            }
            return formulaobjs;
        }

        public BELLATORFormulaOverride GetDefaultFormulaObj(string formulaObjID)
        {
            foreach (BELLATORFormulaOverride formulaObj in this)
            {
                // Returns the first item in enumeration order with this FormulaID and IsDefault
                // set; later defaults for the same formula are ignored, and null means none is
                // marked.
                if (formulaObj.FormulaID == formulaObjID)
                {
                    if (formulaObj.IsDefault)
                    {
                        return formulaObj;
                    }
                }
            }

            return null;
        }

        public BELLATORFormulaOverride GetDefaultFormulaObjbysourceobjectID(string sourceobjID)
        {
            foreach (BELLATORFormulaOverride formulaObj in this)
            {
                // Same search as GetDefaultFormulaObj, keyed on SourceObjectID instead of
                // FormulaID.
                if (formulaObj.SourceObjectID == sourceobjID)
                {
                    if (formulaObj.IsDefault)
                    {
                        return formulaObj;
                    }
                }
            }

            return null;
        }

        public void SetActiveFormulaOverride(BELLATORFormulaOverride activeObject)
        {
            // Only items sharing activeObject's FormulaID are touched: the one with the same ID
            // becomes active and the rest inactive. Example: overrides A and B of formula F plus C
            // of formula G, called with B, leave B true, A false and C unchanged. If no item has
            // activeObject's ID, every override of that formula ends up inactive; a null
            // activeObject throws NullReferenceException.
            foreach (BELLATORFormulaOverride obj in this)
            {
                if (obj.FormulaID == activeObject.FormulaID)
                {
                    if (obj.ID == activeObject.ID)
                    {
                        // Each assignment goes through the IsActive setter, so MarkForUpdation and
                        // SetDirtyFlag run even for items whose flag already had that value.
                        obj.IsActive = true;
                    }
                    else
                    {
                        obj.IsActive = false;
                    }
                }
            }
        }

        private void BELLATORFormulaOverrides_ItemAdded(object sender, System.EventArgs e)
        {
            BELLATORFormulaOverride formulaOverrideObj = sender as BELLATORFormulaOverride;

            // The index keeps only the first object added for an ID; a later object with the same
            // ID stays in the list but is not returned by GetFormulaOverrideObjFromID. The event
            // sender is taken to be the added item, and a sender that is not an BELLATORFormulaOverride
            // gives a null here.
            if (formulaOverrideObj.ID != null && !_formulaOverrideHash.ContainsKey(formulaOverrideObj.ID))
                _formulaOverrideHash.Add(formulaOverrideObj.ID, formulaOverrideObj);
        }        
    }
}
