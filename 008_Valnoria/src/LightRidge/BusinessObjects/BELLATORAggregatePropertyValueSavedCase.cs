/*
 * Holds one saved-case value for an aggregate property and maps it to and from the
 * AggregatePropertyValueSavedCase table. CopyRecord loads a row through the property setters, and
 * SetData fills command parameters by name for writing it back. Setters call SetDirtyFlag, and
 * ModeID and ModeTypeID also pass their previous non-empty value to MarkForUpdation. The getter
 * and setter methods in the IPropertyValueRule Members region mostly return fixed values. Only the
 * value, ID, mode and unit-of-measure lookups come from the object's data.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using System.Drawing;
using System.Runtime.CompilerServices;
using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Each instance is one row of this table, keyed by ID and tied to an aggregate property
    /// through AggregateID.
    /// </summary>
    [SymDataTable("AggregatePropertyValueSavedCase")]
    public class BELLATORAggregatePropertyValueSavedCase : BaseObject
    {
        private string _id;
        private string _aggregateID;
        private string _formulaID = "";
        /// <summary>
        /// User and time IDs start as empty strings rather than null, so UserID and TimeID return
        /// "" until a record or caller sets them.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        private string _uid;
        private string _tid;

        private string _propertyValue;
        private string _modeID;
         private DateTime _effectivePlantTime;
        private string _derivation;
        private string _direction;
        private Color _foreColor,_backColor;
        private string _savedCaseID;
        private BELLATORFormula _formulaObj = null;
        private string _modeTypeID;
       
        #region PropertyChangedEvent
        /// <summary>
        /// Private delegate behind the public PropertyValueChanged event; it is raised only from
        /// the PropertyValue setter.
        /// </summary>
        event PropertyChanged PropertyValueChangedEvent;
        #endregion
        public BELLATORAggregatePropertyValueSavedCase()
        {
            // Every new instance gets a fresh GUID string as its key. CopyRecord replaces it when
            // the loaded row has a non-null ID.
            this.ID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false)]
        public string ID
        {
            get { return this._id; }
            set
            {
                this._id = value;
                this.SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// The foreign key points at BELLATORAggregateProperties by ID. GetUOMID resolves this same
        /// ID through BELLATORModel.AggregatePropertiesObj.
        /// </summary>
        [SymForeignKeyField("AggregateID", typeof(BELLATORAggregateProperties), "Name", "ID")]
        [SymDataField("AggregateID", "AggregateID", "AggregateID", false)]
        public string AggregateID
        {
            get { return this._aggregateID; }
            set
            {
                this._aggregateID = value;
                this.SetDirtyFlag("AggregateID");
            }
        }

        [SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true,1)]
        public string PropertyValue
        {
            // Both accessors are synchronized on the instance, so a read cannot interleave with
            // the setter's store, notify and dirty-flag sequence.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return this._propertyValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._propertyValue = value;
                // Subscribers are notified with the name "PropertyValue" before the dirty flag is
                // set. When nothing has subscribed, the null check skips the call.
                if (this.PropertyValueChangedEvent != null)
                    this.PropertyValueChangedEvent(this, "PropertyValue");
                this.SetDirtyFlag("PropertyValue");
            }
        }

        [SymDataField("ModeID", "ModeID", "SID_MODE", true)]
        public string ModeID
        {
            get { return this._modeID; }
            set
            {
                // The previous mode is recorded with the current tick count only when it was
                // non-null and non-empty, so the first assignment logs nothing. For example,
                // setting "A" and then "B" makes one MarkForUpdation call carrying "A".
                if (this._modeID!=null && this._modeID !="")
                {
                    this.MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                }
                this._modeID = value;
                this.SetDirtyFlag("ModeID");
            }
        }

        [SymDataField("ModeTypeID", "ModeTypeID", "ModeTypeID", true)]
        public string ModeTypeID
        {
            get { return this._modeTypeID; }
            set
            {
                // Same rule as ModeID: only a previously non-empty mode type is passed to
                // MarkForUpdation before it is overwritten.
                if (this._modeTypeID != null && this._modeTypeID != "")
                {
                    this.MarkForUpdation("ModeTypeID", "ModeTypeID", DateTime.Now.Ticks, _modeTypeID);
                }
                this._modeTypeID = value;
                this.SetDirtyFlag("ModeTypeID");
            }
        }

        [SymDataField("SavedCaseID", "SavedCaseID", "SavedCaseID", false)]
        public string SavedCaseID
        {
            get { return this._savedCaseID; }
            set
            {
                this._savedCaseID = value;
                this.SetDirtyFlag("SavedCaseID");
            }
        }

        /// <summary>
        /// The UserID and TimeID setters do not call SetDirtyFlag, so changing only these does not
        /// mark the object as changed.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return this._userID; }
            set
            {
                this._userID = value;
            }
        }

        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return this._timeID; }
            set
            {
                this._timeID = value;
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // A column is copied only when it is not DBNull; a DBNull column leaves the current
            // value, such as the constructor's GUID. Because values go through the setters,
            // loading marks fields dirty and raises PropertyValueChanged. A column holding a
            // non-string type throws InvalidCastException.
            if (drec["ID"] != DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["AggregateID"] != DBNull.Value)
                this.AggregateID = (string)drec["AggregateID"];
            if (drec["UID"] != DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value)
                this.TimeID = (string)drec["TID"];
            if (drec["PropertyValue"] != DBNull.Value)
                this.PropertyValue = (string)drec["PropertyValue"];
            if (drec["SavedCaseID"] != DBNull.Value)
                this.SavedCaseID = (string)drec["SavedCaseID"];
            if (drec["ModeID"] != DBNull.Value)
                this.ModeID = (string)drec["ModeID"];
            if (drec["ModeTypeID"] != DBNull.Value)
                this.ModeTypeID = (string)drec["ModeTypeID"];
            
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            System.DateTime dt;
            string time;
            foreach (IDataParameter Iparam in IParams)
            {
                switch (Iparam.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        Iparam.Value = this.ID;
                        break;
                    case "AggregateID":
                        Iparam.Value = this.AggregateID;
                        break;
                    case "PropertyValue":
                        Iparam.Value = this.PropertyValue;
                        break;
                    case "ModeID":
                        Iparam.Value = this.ModeID;
                        break;
                    case "ModeTypeID":
                        Iparam.Value = this.ModeTypeID;
                        break;
                    case "SavedCaseID":
                        Iparam.Value = this.SavedCaseID;
                        break;
                    case "TID":
                        // TID is not taken from TimeID. It is the current local time, formatted
                        // with two-digit month and day first and a 24-hour clock, for example
                        // "…14:05:09".
                        dt = System.DateTime.Now;
                        time = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        Iparam.Value = time;
                        break;

                }

                // A null value, from an unset property or an unmatched parameter, is replaced with
                // DBNull.Value, which ADO.NET sends as SQL NULL.
                if (Iparam.Value == null)
                    Iparam.Value = DBNull.Value;
            }
        }
        #region IPropertyValueRule Members

        /// <summary>
        /// The public event forwards add and remove to the private PropertyValueChangedEvent
        /// delegate.
        /// </summary>
        public event PropertyChanged PropertyValueChanged
        {
            add { PropertyValueChangedEvent += value; }
            remove { PropertyValueChangedEvent -= value; }
        }

        public string GetPropertyValue()
        {
            return this.PropertyValue;
        }

        /// <summary>
        /// The getters from here on return fixed values unless they read ID, ModeID or
        /// PropertyValue: null text, no override, not editable, light-gray back and black fore
        /// colors, border thickness 1, and ErrorCode.NONE.
        /// </summary>
        public string GetOverridedValue()
        {
            return null;
        }

        public string GetActualPropertyValue()
        {
            return null;
        }

        public string GetActualOverridedValue()
        {
            return null;
        }

        public bool GetOverrideState()
        {
            return false;
        }

        public bool GetEditableState()
        {
            return false;
        }

        public System.Drawing.Color GetBackColor()
        {
            return Color.LightGray;
        }

        public System.Drawing.Color GetForeColor()
        {
            return Color.Black;
        }

        public System.Drawing.Color GetGraphicsBackColor()
        {
            return Color.Transparent;
        }

        public System.Drawing.Color GetBorderColor()
        {
            return Color.Black;
        }

        public int GetBorderThickness()
        {
            return 1;

        }

        public ErrorCode GetErrorCode()
        {
            return ErrorCode.NONE;
        }

        public bool GetUnderLine()
        {
            return false;
        }

        public string GetVaidatorCode()
        {
            return null;
        }

        public string GetDataType()
        {
            return null;
        }

        public string GetID()
        {
            return this.ID;
        }

        public string GetDerivation()
        {
            return null;
        }

        public string GetModeID()
        {
            return this.ModeID;
        }

        /// <summary>
        /// Looks up the aggregate property whose ID equals AggregateID in the model's shared
        /// collection and returns its UOM. Returns null when no property is found.
        /// </summary>
        public string GetUOMID()
        {
            BELLATORAggregateProperty property = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(this.AggregateID);
            if (property != null)
                return property.UOM;
            else
                return null;
        }

        public string GetDataConfidenceLevelID()
        {
            return null;
        }

        public string GetPropertyID()
        {
            return null;
        }

        /// <summary>
        /// Goes through the PropertyValue setter, so the change event fires and the field is marked
        /// dirty.
        /// </summary>
        public void SetPropertyValue(string propertyValue)
        {
            this.PropertyValue = propertyValue;
        }

        public void SetTrustedState(string trustedState)
        {
        }

        public void SetOverrideState(bool overrideState)
        {
        }

        public void SetOverrideValue(string propertyValue)
        {
        }

        public void SetOverrideState(string currentPropertyValue)
        {
        }

        public void SetDataConfidenceLevelID(string dataConfidenceLevelID)
        {
        }

        public void Validate()
        {
        }

        public bool SupportsOverride()
        {
            return false;
        }

        public event EventHandler DataConfidenceValueChanged;

        public event EventHandler ForeColorChanged;

        public event EventHandler BackColorChanged; 
        #endregion
    }
}
