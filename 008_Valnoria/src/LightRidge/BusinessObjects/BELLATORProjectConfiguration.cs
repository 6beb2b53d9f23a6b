/*
 * Maps one row of the ProjectConfigurations table to an object and back: CopyRecord fills the
 * properties from a data record, and SetData writes them into command parameters matched by name.
 * The Sym attributes tie each property to its column, with ID as the key and UID and TID as the
 * user and time fields. The setters of Name, the two measurement system IDs, SelectedModeSetID and
 * EnablePET call SetDirtyFlag, inherited from BaseObject, with the column name. Where there is an
 * earlier value, they also call MarkForUpdation.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Globals;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Business Object class for the BELLATOR_ProjectConfigurations table
    /// </summary>
    [SymDataTable("ProjectConfigurations")]
    public class BELLATORProjectConfiguration : BaseObject
    {
        #region Private fields declarations
        private string _id;
        private string _name;
        private bool _enablePET;
        private string _measurementSystemID;
        private string _selectedModeSetID;
        private string _measurementSystemCEID;
        /// <summary>
        /// Both start as empty strings, so their getters return "" rather than null until
        /// CopyRecord finds a non-null UID or TID column.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";
        #endregion

        public BELLATORProjectConfiguration()
        {
            // Each new instance gets a fresh GUID string as its key, so an object built in code
            // already has an ID. CopyRecord replaces it only when the record's ID column is
            // non-null.
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Property to return the ID for the Project Configuration
        /// Mapping - BELLATOR_ProjectConfigurations.ID 
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Property to return the Name for the Project Configuration
        /// Mapping - BELLATOR_ProjectConfigurations.Name 
        /// </summary>
        [SymDataField("Name", "Name", "SID_NAME", true, 0, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string Name
        {
            get { return _name; }
            set
            {
                // Only a non-empty previous value is passed to MarkForUpdation. The first
                // assignment from null, such as the one CopyRecord makes on a fresh object, skips
                // that call but still sets the dirty flag.
                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
                SetDirtyFlag("Name");
            }
        }

        /// <summary>
        /// Property to return the MeasurementSystemID for the Project Configuration
        /// Mapping - BELLATOR_ProjectConfigurations.MeasurementSystemID 
        /// </summary>
        [SymDataField("MeasurementSystemID", "MeasurementSystemUserInterfaceID", "SID_MSID", true, 1, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string MeasurementSystemUserInterfaceID
        {
            get { return _measurementSystemID; }
            set
            {
                if (_measurementSystemID != null && _measurementSystemID != "")
                {
                    // The column name MeasurementSystemID is used for both MarkForUpdation and
                    // SetDirtyFlag, while the property is MeasurementSystemUserInterfaceID. The
                    // SymDataField attribute above carries the same pairing.
                    MarkForUpdation("MeasurementSystemID", "MeasurementSystemUserInterfaceID", DateTime.Now.Ticks, _measurementSystemID);
                }
                _measurementSystemID = value;
                SetDirtyFlag("MeasurementSystemID");
            }
        }

        /// <summary>
        /// Property to return the MeasurementSystemCE_ID for the Project Configuration
        /// Mapping - BELLATOR_ProjectConfigurations.MeasurementSystemCE_ID 
        /// </summary>
        [SymDataField("MeasurementSystemCE_ID", "MeasurementSystemCEID", "SID_MSCEID", true, 1, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string MeasurementSystemCEID
        {
            get { return _measurementSystemCEID; }
            set
            {
                if (_measurementSystemCEID != null && _measurementSystemCEID != "")
                {
                    MarkForUpdation("MeasurementSystemCE_ID", "MeasurementSystemCEID", DateTime.Now.Ticks, _measurementSystemCEID);
                }
                _measurementSystemCEID = value;
                SetDirtyFlag("MeasurementSystemCE_ID");
            }
        }

        /// <summary>
        /// Property to return the SelectedModeSetID for the Project Configuration
        /// Mapping - BELLATOR_ProjectConfigurations.SelectedModeSetID 
        /// </summary>
        [SymDataField("SelectedModeSetID", "SelectedModeSetID", "SID_SELMODSETID", true, 1, DisplayTypes.Text, DisplayEditTypes.Yes)]
        public string SelectedModeSetID
        {
            get { return _selectedModeSetID; }
            set
            {
                if (_selectedModeSetID != null && _selectedModeSetID != "")
                {
                    MarkForUpdation("SelectedModeSetID", "SelectedModeSetID", DateTime.Now.Ticks, _selectedModeSetID);
                }
                _selectedModeSetID = value;
                SetDirtyFlag("SelectedModeSetID");
            }
        }

        [SymDataField("EnablePET", "EnablePET", "SID_ENABLEPET", true, 1, DisplayTypes.Check, DisplayEditTypes.Yes)]
        public bool EnablePET
        {
            get { return _enablePET; }
            set
            {
                // Unlike the string setters this always records the old value, even false on first
                // load, and flags the column "EnablePET".
                MarkForUpdation("EnablePET", "EnablePET", DateTime.Now.Ticks, _enablePET);
                _enablePET = value;
                SetDirtyFlag("EnablePET");
            }
        }


        /// <summary>
        /// The UserID and TimeID setters neither call MarkForUpdation nor set a dirty flag, so
        /// changing only these leaves no dirty column.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// This method copies the given data reader object to this object's attributes.
        /// </summary>
        /// <param name="drec">Record.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            // Assigning through the properties runs their setters. Each non-null column loaded
            // into Name, the measurement system IDs, SelectedModeSetID or EnablePET therefore also
            // sets its dirty flag. A DBNull column leaves the current value, so ID keeps the
            // constructor GUID. The casts throw InvalidCastException if a column holds another
            // type.
            if (drec["ID"] != DBNull.Value)
                this.ID = (string)drec["ID"];
            if (drec["Name"] != DBNull.Value)
                this.Name = (string)drec["Name"];
            if (drec["MeasurementSystemID"] != DBNull.Value)
                this.MeasurementSystemUserInterfaceID = (string)drec["MeasurementSystemID"];
            if (drec["SelectedModeSetID"] != DBNull.Value)
                this.SelectedModeSetID = (string)drec["SelectedModeSetID"];
            if (drec["MeasurementSystemCE_ID"] != DBNull.Value)
                this.MeasurementSystemCEID = (string)drec["MeasurementSystemCE_ID"];
            if (drec["EnablePET"] != DBNull.Value)
                this.EnablePET = (bool)drec["EnablePET"];
            if (drec["UID"] != DBNull.Value)
                this.UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value)
                this.TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter idp in IParams)
            {
                // Names are compared after removing every "@", so "@Name" and "Name" both reach
                // the Name case. The comparison is case-sensitive.
                switch (idp.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        idp.Value = this.ID;
                        break;
                    case "Name":
                        idp.Value = this.Name;
                        break;
                    case "MeasurementSystemID":
                        idp.Value = this.MeasurementSystemUserInterfaceID;
                        break;
                    case "MeasurementSystemCE_ID":
                        idp.Value = this.MeasurementSystemCEID;
                        break;
                    case "SelectedModeSetID":
                        idp.Value = this.SelectedModeSetID;
                        break;
                    case "EnablePET":
                        idp.Value = this.EnablePET;
                        break;
                    // TID is not taken from the TimeID property. Each SetData call stamps the
                    // current local time as text, month-day-year with a 24-hour clock.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
                        idp.Value = s;
                        break;
                }
                // Runs for every parameter, matched or not, so a null property such as an unset
                // Name is sent as DBNull. A parameter with no case, such as one named UID, keeps
                // its prior value and becomes DBNull only if that value was null.
                if (idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
    }
}
