/*
 * Maps one GenericFormula row onto a BaseObject. CopyRecord loads non-DBNull columns through the
 * setters, and SetData fills parameters whose names, without '@', match a column. Before changing,
 * Name, Description and Expression call MarkForUpdation with their previous value and the current
 * tick count, but only when that previous value is non-empty. So the first assignment after
 * construction records nothing, and later assignments do.
 */
#region Using directives
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals;
#endregion

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Declaration of the GenericFormula Data Table
    /// </summary>
    [SymDataTable("GenericFormula")]

    public class BELLATORGenericFormula : BaseObject
    {
        /// <summary>
        /// All start null except _userID and _timeID, which start as empty strings.
        /// </summary>
        string _id, _formulaName, _formulaDescription,_expression;
        string _userID = "", _timeID = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public BELLATORGenericFormula()
        {
        }

        /// <summary>
        /// A property which denotes the Formula ID
        /// </summary>
        [SymKeyField("FormulaID")]
        [SymDataField("FormulaID", "FormulaID", "Formula ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        public string FormulaID
        {
            get { return _id; }
            // FormulaID is the key. Unlike BELLATORFormulaParam, the constructor assigns no GUID,
            // so it stays null until it is set or loaded.
            set { _id = value; SetDirtyFlag("FormulaID"); }
        }
        /// <summary>
        /// A property which denotes the Formula name
        /// </summary>
        [SymDataField("Name", "Name", "SID_FORMULANAME", true, 1, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
        public string Name
        {
            get { return _formulaName; }
            set
            {
                // For example, with Name "A", setting "B" calls MarkForUpdation("Name", "Name",
                // ticks, "A") and then stores "B". Setting the same value again still calls it,
                // because no equality check is made.
                if (_formulaName != null && _formulaName != "")
                {
                    MarkForUpdation("Name", "Name", (DateTime.Now).Ticks, _formulaName);
                }

                _formulaName = value;
                SetDirtyFlag("Name");
            }
        }

        /// <summary>
        /// A property which denotes the Formula description
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
        public string Description
        {
            get { return _formulaDescription; }
            set
            {
                if (_formulaDescription != null && _formulaDescription != "")
                {
                    MarkForUpdation("Description", "Description", (DateTime.Now).Ticks, _formulaDescription);
                }
                _formulaDescription = value;
                SetDirtyFlag("Description");
            }
        }

        [SymDataField("Expression", "Expression", "SID_EXPRESSION", true, 4, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.AUTOSELECT)]
        public string Expression
        {
            get { return _expression; }
            set
            {
                if (_expression != null && _expression != "")
                {
                    MarkForUpdation("Expression", "Expression", (DateTime.Now).Ticks, _expression);
                }
                _expression = value;
                SetDirtyFlag("Expression");
            }
        }

        [SymDataField("UID", "UserID", "User ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            // UserID and TimeID set no dirty flag, and SetData has no UID case, so a UID parameter
            // keeps its prior value, or DBNull if that was null.
            set { _userID = value; }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, Valnoria.Globals.Enums.DisplayTypes.SIDONLY, Valnoria.Globals.Enums.DisplayEditTypes.READONLY)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                _timeID = value;
            }
        }

        /// <summary>
        /// Because the setters are used, loading a row into an object that already has Name,
        /// Description or Expression calls MarkForUpdation for each of them; loading into a new
        /// object does not.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["FormulaID"] != DBNull.Value) FormulaID = (string)drec["FormulaID"];
            if (drec["Name"] != DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["Expression"] != DBNull.Value) Expression = (string)drec["Expression"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dParam in IParams)
            {
                switch (dParam.ParameterName.Replace("@", ""))
                {
                    case "FormulaID":
                        dParam.Value = FormulaID;
                        break;
                    case "Name":
                        dParam.Value = Name;
                        break;
                    case "Description":
                        dParam.Value = Description;
                        break;
                    case "Expression":
                        dParam.Value = Expression;
                        break;
                    case "TID":
                        // TID receives the current local time, not the TimeID property.
                        DateTime _now = DateTime.Now;
                        string _objStr = _now.ToString("MM-dd-yyyy HH:mm:ss");
                        dParam.Value = _objStr;
                        break;
                }
                if (dParam.Value == null)
                    dParam.Value = DBNull.Value;
            }
        }
    }
}
