/*
 * Represents one formula row of the PESteamFormulas table: expression, flags, source lookup fields
 * and a child parameter collection. The editable fields record their old value through
 * MarkForUpdation, set a dirty flag and raise FormulaChanged. Source fields only raise the event,
 * and the rest just store. CopyRecord loads a row through these same setters, so loading also
 * fires events and change tracking. SetData writes fields back into named command parameters.
 * UseExpression is shared across the Parent collection: turning it on for one formula first clears
 * it on every item there.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("PESteamFormulas")]
    [System.ComponentModel.DefaultProperty("Expression")]
    public class LRRPESteamFormula : BaseObject
    {
        private string _id, _formulaName, _formulaDescription, _expression;
        private bool _preCalc, _postCalc;
        private LRRPESteamFormulaParams _params;
        private string _sourceCollectionName, _sourceObjectID;
        private string _sourceLookupPropID, _sourceLookupQualifierID;
        /// <summary>
        /// Starts true, and stays true when a loaded row has DBNull in IsFormula.
        /// </summary>
        private bool _isFormula = true;
        private bool _useExpression;
        private string _methodName;
        private bool _isCustomFormula = false;
        
        private int _index;
        /// <summary>
        /// UserID, TimeID, SourcePropertyID and ModeID start as empty strings rather than null. As
        /// a result, SetData sends "" instead of DBNull for SourcePropertyID and ModeID when they
        /// were never set.
        /// </summary>
        private string _userID="";
        private string _timeID="";
        private string _sourcePropertyID="";
        private string _modeID="";
        /// <summary>
        /// In memory only: no data attribute maps it, and neither CopyRecord nor SetData reads or
        /// writes it.
        /// </summary>
        private bool _isOverrided = false;

        /// <summary>
        /// Occurs when the formula is changed.
        /// </summary>
        public event EventHandler FormulaChanged;

        /// <summary>
        /// Each new formula gets a GUID key and an empty parameter collection, so Params is not
        /// null unless a caller assigns null.
        /// </summary>
        public LRRPESteamFormula()
        {
            ID = Guid.NewGuid().ToString() ;
            _params = new LRRPESteamFormulaParams();
        }
        [SymDataField("ID", "ID", "Formula ID", false, 0, DisplayTypes.String, DisplayEditTypes.NotEditable)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
            }
        }
        [SymDataField("FormulaName", "FormulaName", "SID_FORMULANAME", true, 1, DisplayTypes.String, DisplayEditTypes.String)]
        public string FormulaName
        {
            get { return _formulaName; }
            set
            {
                // The old name is recorded only when it was non-empty, so a first assignment,
                // including one from CopyRecord on a fresh object, records no prior value. The
                // event fires on every assignment, even when the value is unchanged.
                if (_formulaName != null && _formulaName != "")
                {
                    MarkForUpdation("FormulaName", "FormulaName", DateTime.Now.Ticks, _formulaName);
                }
                _formulaName = value; 
                SetDirtyFlag("FormulaName");
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }
        [SymDataField("FormulaDescription", "FormulaDescription", "SID_DESCRIPTION", true, 2, DisplayTypes.String, DisplayEditTypes.String)]
        public string FormulaDescription
        {
            get { return _formulaDescription; }
            set
            {
                // Same rule as FormulaName: a null or empty old description is not recorded.
                if (_formulaDescription != null && _formulaDescription != "")
                {
                    MarkForUpdation("FormulaDescription", "FormulaDescription", DateTime.Now.Ticks, _formulaDescription);
                }
                _formulaDescription = value;
                SetDirtyFlag("FormulaDescription"); if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }
        [SymDataField("Expression", "Expression", "SID_EXPRESSION", true, 4, DisplayTypes.String, DisplayEditTypes.String,0.5,typeof(BELLATORFormula), 4000)]
        public string Expression
        {
            get { return _expression; }
            set
            {
                // Same rule as FormulaName: only a non-empty previous expression is recorded
                // before it is replaced.
                if (_expression != null && _expression != "")
                {
                    MarkForUpdation("Expression", "Expression", DateTime.Now.Ticks, _expression);
                }
                _expression = value;
                SetDirtyFlag("Expression");
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }
        [SymDataField("PreCalc", "PreCalc", "SID_PRECALC", true, 4, DisplayTypes.Bool, DisplayEditTypes.String)]
        public bool PreCalc
        {
            get { return _preCalc; }
            set
            {
                // Unlike the string fields, the old boolean is recorded on every set, even when it
                // equals the new value.
                MarkForUpdation("PreCalc", "PreCalc", DateTime.Now.Ticks, _preCalc);
                _preCalc = value;
                SetDirtyFlag("PreCalc");
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }
        [SymDataField("PostCalc", "PostCalc", "SID_POSTCALC", true, 4, DisplayTypes.Bool, DisplayEditTypes.String)]
        public bool PostCalc
        {
            get { return _postCalc; }
            set
            {
                // Follows the PreCalc rule: the old flag is recorded unconditionally.
                MarkForUpdation("PostCalc", "PostCalc", DateTime.Now.Ticks, _postCalc);
                _postCalc = value;
                SetDirtyFlag("PostCalc");
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }

        [SymChildData("ID", typeof(LRRPESteamFormulaParams), "FormulaID", "FormulaID", true)]
        public LRRPESteamFormulaParams Params
        {
            get { return _params; }
            set
            {
                // Replacing the collection raises the event before setting the dirty flag, and the
                // flag is set under "ID", the key field, not under a Params name.
                _params = value;
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("SourceCollectionName", "SourceCollectionName", "SourceCollectionName", false, 4, DisplayTypes.String, DisplayEditTypes.String)]
        public string SourceCollectionName
        {
            get { return _sourceCollectionName; }
            set
            {
                // The source fields raise FormulaChanged but do not call SetDirtyFlag.
                _sourceCollectionName = value;
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
                // SortIndex is recomputed from the collection name on every set, including during
                // CopyRecord, so ordering follows the source collection.
                SortIndex=FormulaIndexer.GetFormulaIndex(_sourceCollectionName);
            }
        }

        [SymDataField("SourceObjectID", "SourceObjectID", "SourceObjectID", false, 4, DisplayTypes.String, DisplayEditTypes.String)]
        public string SourceObjectID
        {
            get { return _sourceObjectID; }
            set
            {
                _sourceObjectID = value;
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }

        [SymDataField("SourceLookUpPropertyID", "SourceLookUpPropertyID", "SourceLookUpPropertyID", false, 10, DisplayTypes.String, DisplayEditTypes.String)]
        public string SourceLookUpPropertyID
        {
            get { return _sourceLookupPropID; }
            set
            {
                _sourceLookupPropID = value;
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }

        [SymDataField("SourceLookUpQualifierID", "SourceLookUpQualifierID", "SourceLookUpQualifierID", false, 11, DisplayTypes.String, DisplayEditTypes.String)]
        public string SourceLookUpQualifierID
        {
            get { return _sourceLookupQualifierID; }
            set
            {
                _sourceLookupQualifierID = value;
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }

        [SymDataField("IsFormula", "IsFormula", "SID_IS_FORMULA", true, 4, DisplayTypes.Bool, DisplayEditTypes.String)]
        public bool IsFormula
        {
            get { return _isFormula; }
            set
            {
                // Follows the PreCalc rule: the old value is always recorded before the new one is
                // stored.
                MarkForUpdation("IsFormula", "IsFormula", DateTime.Now.Ticks, _isFormula);
                _isFormula = value;
                SetDirtyFlag("IsFormula");
                if (FormulaChanged != null) FormulaChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The column is named "UID", and CopyRecord reads it from there.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.String, DisplayEditTypes.NotEditable)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// The column is named "TID". SetData fills that parameter with the current clock, not with
        /// this property.
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.String, DisplayEditTypes.NotEditable)]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        [SymDataField("SourcePropertyID", "SourcePropertyID", "SourcePropertyID", false, 4, DisplayTypes.String, DisplayEditTypes.String)]
        public string SourcePropertyID
        {
            get { return _sourcePropertyID; }
            set
            {
                _sourcePropertyID = value;
            }
        }

        [SymDataField("ModeID", "ModeID", "ModeID", false, 4, DisplayTypes.String, DisplayEditTypes.String)]
        public string ModeID
        {
            get { return _modeID; }
            set
            {
                _modeID = value;
            }
        }

        [SymDataField("IsCustomFormula", "IsCustomFormula", "IsCustomFormula", false, 5, DisplayTypes.Bool, DisplayEditTypes.String)]
        public bool IsCustomFormula
        {
            get { return _isCustomFormula; }
            set
            {
                _isCustomFormula = value;
            }
        }

        /// <summary>
        /// Set only by callers; nothing in this class reads it.
        /// </summary>
        public bool IsOverrided
        {
            get { return _isOverrided; }
            set
            {
                _isOverrided = value;
            }
        }

        [SymDataField("MethodName", "MethodName", "MethodName", false, 6, DisplayTypes.String, DisplayEditTypes.String)]
        public string MethodName
        {
            get { return _methodName; }
            set
            {
                _methodName = value;
            }
        }

        public bool UseExpression
        {
            get { return _useExpression; }
            set
            {

                // Siblings must be cleared before this item's value is stored. If this item is in
                // Parent, clearing the siblings would otherwise reset it too and undo a true just
                // assigned. Setting false leaves the other items as they are.
                if (value)
                    SetActiveState(false);
                
                _useExpression = value;

            }
        }

        /// <summary>
        /// Every item in Parent must be an BELLATORFormula or LRRPESteamFormula, because any other item
        /// would throw on assignment.
        /// </summary>
        private void SetActiveState(bool state)
        {
            // Without a Parent, only this object's own flag changes.
            if (Parent != null)
            {
                System.Collections.IEnumerator enumerator = Parent.GetEnumerator();
                while (enumerator.MoveNext())
                {

                    // BELLATORFormula items are tried first with a soft cast, and anything else is
                    // cast hard to LRRPESteamFormula. Because state is false here, the sibling
                    // setters skip SetActiveState, so the loop does not recurse.
                    BELLATORFormula formula = enumerator.Current as BELLATORFormula;
                    if (formula != null) formula.UseExpression = state;
                    else ((LRRPESteamFormula)enumerator.Current).UseExpression = state;

                }
            }

        }

        /// <summary>
        /// Set by SourceCollectionName through FormulaIndexer. It is neither loaded nor saved by
        /// this class.
        /// </summary>
        public int SortIndex
        {
            get { return _index; }
            set
            {
                _index = value;
            }
        }

        public override string ToString()
        {
            // A null expression shows as an empty string.
            return (Expression == null)? "" : Expression;
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column leaves the current value in place. For example, a row with DBNull in
            // Expression keeps whatever Expression held before.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["FormulaName"] != DBNull.Value) FormulaName = (string)drec["FormulaName"];
            if (drec["FormulaDescription"] != DBNull.Value) FormulaDescription = (string)drec["FormulaDescription"];
            if (drec["Expression"] != DBNull.Value) Expression = (string)drec["Expression"];
            if (drec["PreCalc"] != DBNull.Value) PreCalc = (bool)drec["PreCalc"];
            if (drec["PostCalc"] != DBNull.Value) PostCalc = (bool)drec["PostCalc"];
            // Loading this column also recomputes SortIndex through the setter.
            if (drec["SourceCollectionName"] != DBNull.Value) SourceCollectionName = (string)drec["SourceCollectionName"];
            if (drec["SourceObjectID"] != DBNull.Value) SourceObjectID = (string)drec["SourceObjectID"];
            if (drec["SourceLookUpPropertyID"] != DBNull.Value) SourceLookUpPropertyID = (string)drec["SourceLookUpPropertyID"];
            if (drec["SourceLookUpQualifierID"] != DBNull.Value) SourceLookUpQualifierID = (string)drec["SourceLookUpQualifierID"];
            if(drec["IsFormula"]!=DBNull.Value) IsFormula=(bool)drec["IsFormula"];
            if(drec["IsCustomFormula"]!=DBNull.Value) IsCustomFormula=(bool)drec["IsCustomFormula"];
            if(drec["MethodName"]!=DBNull.Value) MethodName=(string)drec["MethodName"];
            // The UID and TID columns feed UserID and TimeID. Both are plain setters, so they
            // cause no event or dirty flag.
            if(drec["UID"]!=DBNull.Value) UserID=(string)drec["UID"];
            if(drec["TID"]!=DBNull.Value) TimeID=(string)drec["TID"];
            if(drec["SourcePropertyID"]!=DBNull.Value) SourcePropertyID=(string)drec["SourcePropertyID"];
            if(drec["ModeID"]!=DBNull.Value) ModeID=(string)drec["ModeID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // Every "@" is stripped, so "@FormulaName" and "FormulaName" hit the same case.
                // Parameters with unmatched names keep their existing value.
                string name = param.ParameterName.Replace("@", "");
                switch (name)
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "FormulaName":
                        param.Value = FormulaName;
                        break;
                    case "FormulaDescription":
                        param.Value = FormulaDescription;
                        break;
                    case "Expression":
                        param.Value = Expression;
                        break;
                    case "PostCalc":
                        // Booleans are passed as boxed bool values. Whether they convert to the
                        // column type is left to the provider.
                        param.Value = PostCalc;
                        break;
                    case "PreCalc":
                        param.Value = PreCalc;
                        break;
                    case "SourceCollectionName":
                        param.Value = SourceCollectionName;
                        break;
                    case "SourceObjectID":
                        param.Value = SourceObjectID;
                        break;
                    case "SourceLookUpPropertyID":
                        param.Value = SourceLookUpPropertyID;
                        break;
                    case "SourceLookUpQualifierID":
                        param.Value = SourceLookUpQualifierID;
                        break;
                    case "SourcePropertyID":
                        param.Value = SourcePropertyID;
                        break;
                    case "IsFormula":
                        param.Value = IsFormula;
                        break;
                    case "IsCustomFormula":
                        param.Value = IsCustomFormula;
                        break;
                    case "MethodName":
                        param.Value = MethodName;
                        break;
                    case "ModeID":
                        param.Value = ModeID;
                        break;
                    case "TID":
                        // The saved time is the local clock at the moment of SetData. The ":" in
                        // the custom pattern is replaced by the current culture's time separator,
                        // so the text can differ between cultures.
                        DateTime date = DateTime.Now;
                        string dateStr = date.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = dateStr;
                        break;
                }

                // Only nulls become DBNull. Empty strings, such as a ModeID left at its default,
                // are sent as empty.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
    }
}
