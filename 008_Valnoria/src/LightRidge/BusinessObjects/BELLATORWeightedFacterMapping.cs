/*
 * Represents one row of the WeightedFormulaParamMapping table. It carries property,
 * weighted-property and component IDs and names, a constant name and value, an IsConstant flag and
 * user and time stamps. CopyRecord fills the fields from a data record and SetData writes them
 * into command parameters, so the column and parameter names in both must match the strings used
 * in their cases. The constructor assigns a new GUID string as ID. Every setter except ID, UserID
 * and TimeID calls SetDirtyFlag, so loading a row marks those other fields dirty.
 */
using System;
using System.ComponentModel;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [Valnoria.BusinessObjects.SymDataTableAttribute("WeightedFormulaParamMapping")]
    public class BELLATORWeightedFacterMapping : BaseObject
    {
        #region Member Variables

        private string _id;
        private string _weightedPropertyName;
        private string _weightedPropID;
        private string _propertyName;
        private string _componentID;
        private string _propID;
        private string _constantName;
        private string _constantVal;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, so they read as empty until a
        /// row supplies UID or TID.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        /// <summary>
        /// Defaults to false, so on a new object a row whose IsConstant column is DBNull reads as
        /// not constant.
        /// </summary>
        private bool _isConstant = false;
        #endregion

        #region Constructors
        public BELLATORWeightedFacterMapping()
            : base()
        {
            this.ID = Guid.NewGuid().ToString();
        }
        #endregion

        #region Public Methods
        [SymDataField("ID", "ID", "ID")]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value;}
        }
        
        [SymDataField("PropertyName", "PropertyName", "SID_PROPERTNAME", true, 0, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; SetDirtyFlag("PropertyName"); }
        }

        [SymDataField("WeightedPropertyName", "WeightedPropertyName", "SID_WEIGHTED_PROPERTNAME", true, 1, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string WeightedPropertyName
        {
            get { return _weightedPropertyName; }
            set { _weightedPropertyName = value; SetDirtyFlag("WeightedPropertyName"); }
        }

        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string PropertyID
        {
            get { return _propID; }
            set { _propID = value; SetDirtyFlag("PropertyID"); }
        }

		[SymDataField("WeightedPropertyID", "WeightedPropertyID", "WeightedPropertyID", false, 2, Valnoria.Globals.Enums.DisplayTypes.Label)]
		public string WeightedPropertyID
		{
			get { return _weightedPropID; }
			set { _weightedPropID = value; SetDirtyFlag("WeightedPropertyID"); }
		}

		[SymDataField("ComponentID", "ComponentID", "ComponentID", false, 2, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string ComponentID
		{
			get { return _componentID; }
			set { _componentID = value; SetDirtyFlag("ComponentID"); }
		}

        [SymDataField("ConstantName", "ConstantName", "SID_CONSTANT_NAME", true, 3, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string ConstantName
        {
            get { return _constantName; }
            set { _constantName = value; SetDirtyFlag("ConstantName"); }
        }
        [SymDataField("ConstantValue", "ConstantValue", "SID_CONSTANT_NAME", true, 4, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public string ConstantValue
        {
            get { return _constantVal; }
            set { _constantVal = value; SetDirtyFlag("ConstantValue"); }
        }

        /// <summary>
        /// This is the only non-string field, and SetData passes it to the parameter as a bool
        /// rather than as text.
        /// </summary>
        [SymDataField("IsConstant", "IsConstant", "IsConstant", false, 2, Valnoria.Globals.Enums.DisplayTypes.Label)]
        public bool IsConstant
        {
            get { return _isConstant; }
            set { _isConstant = value; SetDirtyFlag("IsConstant"); }
        }

        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Label, DisplayEditTypes.ReadOnly)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Label, DisplayEditTypes.ReadOnly)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        /// <summary>
        /// Each column is read only when it is not DBNull; otherwise the property keeps its current
        /// value. For example, on a new object a row with a DBNull ConstantName leaves ConstantName
        /// null. The casts are direct, so a value of another type throws InvalidCastException
        /// part-way through and leaves the earlier properties already set.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];

            if (drec["PropertyName"] != System.DBNull.Value)
                this.PropertyName = (string)drec["PropertyName"];

            if (drec["WeightedPropertyName"] != System.DBNull.Value)
                this.WeightedPropertyName = (string)drec["WeightedPropertyName"];

            if (drec["WeightedPropertyID"] != System.DBNull.Value)
                this.WeightedPropertyID = (string)drec["WeightedPropertyID"];
            
            if (drec["PropertyID"] != System.DBNull.Value)
                this.PropertyID = (string)drec["PropertyID"];

            if (drec["ComponentID"] != System.DBNull.Value)
                this.ComponentID = (string)drec["ComponentID"];

            if (drec["ConstantName"] != System.DBNull.Value)
                this.ConstantName = (string)drec["ConstantName"];

            if (drec["ConstantValue"] != System.DBNull.Value)
                this.ConstantValue = (string)drec["ConstantValue"];

            // The reader must already return a boolean here; an integer 0 or 1 would make this
            // cast throw.
            if (drec["IsConstant"] != System.DBNull.Value)
                this.IsConstant = (bool)drec["IsConstant"];

            // UID and TID go into plain fields through setters that do not call SetDirtyFlag, so
            // loading them leaves no dirty mark.
            if (drec["UID"] != System.DBNull.Value)
                this.UserID = (string)drec["UID"];

            if (drec["TID"] != System.DBNull.Value)
                this.TimeID = (string)drec["TID"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter parameter in IParams)
            {
                String paramName = parameter.ParameterName.Replace("@", "");
                switch (paramName)
                {
                    case "ID":
                        parameter.Value = this.ID;
                        break;
                    case "PropertyID":
                        parameter.Value = this.PropertyID;
                        break;
                    case "WeightedPropertyID":
                        parameter.Value = this.WeightedPropertyID;
                        break;
                    case "WeightedPropertyName":
                        parameter.Value = this.WeightedPropertyName;
                        break;
                    case "ComponentID":
                        parameter.Value = this.ComponentID;
                        break;
                    case "PropertyName":
                        parameter.Value = this.PropertyName;
                        break;
                    case "ConstantName":
                        parameter.Value = this.ConstantName;
                        break;
                    case "ConstantValue":
                        parameter.Value = this.ConstantValue;
                        break;
                    case "IsConstant":
                        parameter.Value = this.IsConstant;
                        break;
                    // TimeID is ignored on save. The parameter gets the current local time as text
                    // in month-day-year, 24-hour form, so every save restamps the row. UID has no
                    // case here.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string timeID = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        parameter.Value = timeID;
                        break;

                }
                // Unmatched parameters keep their prior value. A null, including any string
                // property that was never set, is converted to DBNull so the provider sends SQL
                // NULL.
                if (parameter.Value == null)
                    parameter.Value = System.DBNull.Value;
            }
        }
        #endregion
    }
}
