/*
 * Maps one row of Constants: an ID key, a name, a description, an input source reference and the
 * constant's value, all held as strings. CopyRecord loads a row through the setters, so each
 * loaded column raises its dirty flag. A setter that already held a non-empty value passes it to
 * MarkForUpdation before overwriting it. SetData writes the same properties back into the insert
 * or update parameters and stamps TID with the local time.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Maps to the Constants table with the key ID. BELLATORConstants indexes these objects by Name and
    /// by ID when they are added.
    /// </summary>
    [SymDataTable("Constants")]
    public class BELLATORConstant : BaseObject
    {
        #region Private Variable
        string _constantId;
        string _constantName;
        string _constantDescription;
        string _constantSource;
        string _constantValue;
        string _userID = "";
        string _timeID = "";

        #endregion Private Variable

        #region Constructor

        public BELLATORConstant()
        {
            // The fresh GUID is assigned through ID, so the key is dirty from construction and is
            // replaced when a stored row is loaded.
            ID = Guid.NewGuid().ToString();
        }

        #endregion Constructor   

        #region Public Properties

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.STRING, DisplayEditTypes.DISABLED, 0.20)]
        public string ID
        {
            get { return _constantId; }
            // Changing ID after the object is in an BELLATORConstants collection leaves that
            // collection's ID lookup under the old key.
            set { _constantId = value; this.SetDirtyFlag("ID"); }            
        }

        [SymDataField("Name", "Name", "SID_CONSTANT", true, 1, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]  
        public string Name
        {
            get { return _constantName; }
            set
            {
                // Only a previously non-empty name is logged, so the first assignment, whether
                // from a load or from a caller, adds no history entry.
                if( _constantName!=null && _constantName !="")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _constantName);
                }
                _constantName = value;
                this.SetDirtyFlag("Name"); 
            }           
        }

        [SymDataField("Description", "Description", "SID_CONSTANT_DESC", true, 2, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]
        public string Description
        {
            get { return _constantDescription; }
            set 
            {
                if (_constantDescription != null && _constantDescription != "")
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _constantDescription);
                }
                _constantDescription = value;
                this.SetDirtyFlag("Description"); 
            }            
        }

        /// <summary>
        /// Holds an ID into BELLATORConstantsources, shown there as Source. A non-empty prior value is
        /// recorded before it is replaced.
        /// </summary>
        [SymDataField("InputSourceID", "InputSourceID", "SID_INPUTSOURCE", true, 3, DisplayTypes.NUMERIC, DisplayEditTypes.REQUIRED, 0.20)]
        [SymForeignKeyField("InputSourceID", typeof(BELLATORConstantsources), "Source", "ID")]
        public string InputSourceID
        {
            get { return _constantSource; }
            set 
            {
                if (_constantSource != null && _constantSource != "")
                {
                    this.MarkForUpdation("InputSourceID", "InputSourceID", DateTime.Now.Ticks, _constantSource);
                }
                _constantSource = value;
                this.SetDirtyFlag("InputSourceID"); 
            }
        }

        [SymDataField("ConstantValue", "Value", "SID_VALUE", true, 4, DisplayTypes.STRING, DisplayEditTypes.REQUIRED, 0.20)]
        public string Value
        {
            get { return _constantValue; }
            set
            {
                
                // The first two arguments repeat the data-field attribute's column, ConstantValue,
                // and property, Value, and the dirty flag uses the column name. Changing "10" to
                // "12" records "10" with the current tick count.
                if (_constantValue != null && _constantValue != "")
                {
                    this.MarkForUpdation("ConstantValue", "Value", DateTime.Now.Ticks, _constantValue);
                }
                _constantValue = value;
                this.SetDirtyFlag("ConstantValue");                 
            }            
        }
        /// <summary>
        /// Get/Set UserID
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false)]
        [SymUserField("UID")]
        public string UserID
        {
            // The user and time stamps raise no dirty flag and record no history.
            get { return _userID; }
            set { _userID = value; }
        }
        /// <summary>
        /// Get/Set TimeID
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
        #endregion Public Properties

        #region BA Methods

        public override void CopyRecord(IDataRecord drec)
        {
            // A DBNull column leaves the property as it is, so a row with a null Name keeps a new
            // object's null Name. A column that is not a string makes its cast throw.
            if (!(drec["ID"] == DBNull.Value)) this.ID = (string)drec["ID"];
            if (!(drec["Name"] == DBNull.Value)) this.Name = (string)drec["Name"];
            if (!(drec["Description"] == DBNull.Value)) this.Description = (string)drec["Description"];
            if (!(drec["InputSourceID"] == DBNull.Value)) this.InputSourceID = (string)drec["InputSourceID"];
            // The ConstantValue column lands in the Value property, through the same tracked
            // setter.
            if (!(drec["ConstantValue"] == DBNull.Value)) this.Value = (string)drec["ConstantValue"];
            if (!(drec["UID"] == DBNull.Value)) this.UserID = (string)drec["UID"];
            if (!(drec["TID"] == DBNull.Value)) this.TimeID = (string)drec["TID"];
        }

       
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                string str_paramname;
                str_paramname = param.ParameterName.Replace("@", "");

                // Once the @ is stripped, only ID, Name, Description, InputSourceID, ConstantValue
                // and TID are filled. Any other parameter keeps its value, which becomes DBNull
                // only if it is null.
                switch (str_paramname)
                {
                    case "ID":
                        param.Value = this.ID;
                        break;
                    case "Name":
                        param.Value = this.Name;
                        break;
                    case "Description":
                        param.Value = this.Description;
                        break;
                    case "InputSourceID":
                         param.Value = this.InputSourceID;
                        break;
                    case "ConstantValue":
                         param.Value = this.Value;
                        break;
                    case "TID":
                            // TID comes from the clock at save time in month-day-year, 24-hour
                            // form. The TimeID loaded by CopyRecord is not sent back.
                            DateTime tempTime = DateTime.Now;
                            string pTime = tempTime.ToString("MM-dd-yyyy HH:mm:ss");
                            param.Value = pTime;
                            break;
                }
                //Check for the Default values
                if (param.Value == null) param.Value = DBNull.Value;
            }

        }
        #endregion BA Methods
    }
}
