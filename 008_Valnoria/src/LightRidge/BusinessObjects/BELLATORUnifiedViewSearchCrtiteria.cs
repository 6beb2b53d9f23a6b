/*
 * Represents one saved criteria row of the UnifiedViewSearchCriteria table, with the same
 * record-copy and parameter-fill pair as the other entities here. The constructor gives each new
 * instance a fresh GUID ID, which CopyRecord replaces when the row has one. Name and Description
 * pass their prior non-empty value to MarkForUpdation and then set the dirty flag. ID,
 * TemplateClass and UserSettingsID only set the dirty flag, and UserID and TimeID do neither. On
 * save, SetData stamps TID with the current time rather than with the TimeID property.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;



namespace Valnoria.LightRidge.BusinessObjects
{
     /// <summary>
    /// It represents the LightRidgeUnifiedViewSearchCriteria entity.
    /// </summary>
    [SymDataTable("UnifiedViewSearchCriteria")]
    public class BELLATORUnifiedViewSearchCrtiteria : BaseObject
    {
        #region Properties


        private string _id;
        /// <summary>
        /// Indicates ID.
        /// </summary>
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Default, DisplayEditTypes.Readonly)]
        [SymKeyField("ID")]

        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                SetDirtyFlag("ID");

            }
        }

        private string _name;
        /// <summary>
        /// Indicates Name.
        /// </summary>
        [SymDataField("Name", "Name", "SID_NAME", true, 0, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string Name
        {
            get { return _name; }
            set
            {

                if (_name != null && _name != "")
                {
                    MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                // Because the check uses the old value, setting Name for the first time records
                // nothing before the dirty flag is set.
                _name = value;
                SetDirtyFlag("Name");

            }
        }


        private string _description;
        /// <summary>
        /// Indicates Description.
        /// </summary>
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string Description
        {
            get { return _description; }
            set
            {

                if (_description != null && _description != "")
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value;
                SetDirtyFlag("Description");

            }
        }

		/// <summary>
		/// Starts as an empty string, so it is null only if null is assigned.
		/// </summary>
		private string _userID = "";
		/// <summary>
		/// User id
		/// </summary>
		[SymForeignKeyField("UID", typeof(BELLATORLogins), "UserName", "UserID")]  
		[SymUserField("UID")]
        [SymDataField("UID", "UserID", "User", true, 3, DisplayTypes.ForeignKey, DisplayEditTypes.Readwrite)]
		public string UserID
		{
			get{ return _userID;}
			set{ _userID = value;}
		}

		/// <summary>
		/// Starts empty. It is filled only by CopyRecord from the TID column and is not read by
		/// SetData.
		/// </summary>
		private string _timeID = "";
		/// <summary>
		/// Time ID
		/// </summary>
		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Default, DisplayEditTypes.Readonly)]
		public string TimeID
		{
			get{ return _timeID;}
			set{ _timeID = value;}
		}

        private string _templateClass;
        /// <summary>
        /// Indicates TemplateClass.
        /// </summary>
        [SymDataField("TemplateClass", "TemplateClass", "TemplateClass", false, 1, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string TemplateClass
        {
            get { return _templateClass; }
            set
            {

                _templateClass = value;
                SetDirtyFlag("TemplateClass");

            }
        }

        /// <summary>
        /// Starts null, so SetData sends DBNull for it until a value is set.
        /// </summary>
        private string _userSettingsID = null;
        /// <summary>
        /// Indicates UserSettingsID.
        /// </summary>
        [SymDataField("UserSettingsID", "UserSettingsID", "User persistance settings id of persistance table", false, 0, DisplayTypes.Default, DisplayEditTypes.Readwrite)]
        public string UserSettingsID
        {
            get { return _userSettingsID; }
            set
            {

                _userSettingsID = value;
                SetDirtyFlag("UserSettingsID");

            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Base Constructor.
        /// </summary>
        public BELLATORUnifiedViewSearchCrtiteria()
        {
            // Assigning through the setter also calls SetDirtyFlag("ID"), so a new instance is
            // already marked dirty for ID.
            ID = Guid.NewGuid().ToString();
        }

        #endregion

		#region Methods

        /// <summary>
        /// It sets the properties of the BELLATORUnifiedViewSearchCriteria.
        /// </summary>
        /// <param name="drec"></param>
        public override void CopyRecord(IDataRecord drec)
        {
            // Columns holding DBNull are skipped, leaving constructor or earlier values in place;
            // for example, a row with a NULL ID keeps the generated GUID. Non-null columns are
            // cast to string and must hold strings.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["Name"] != DBNull.Value) Name = (string)drec["Name"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
			if (drec["UID"] != DBNull.Value ) UserID = (string)drec["UID"];
			if (drec["TID"] != DBNull.Value ) TimeID = (string)drec["TID"];
            if (drec["TemplateClass"] != DBNull.Value) TemplateClass = (string)drec["TemplateClass"];
            if (drec["UserSettingsID"] != DBNull.Value) UserSettingsID = (string)drec["UserSettingsID"];
     
        }

        /// <summary>
        /// It sets the BELLATORUnifiedViewSearchCriteria property values to the database parameters.
        /// </summary>
        /// <param name="IParams"></param>
        public override void SetData(IDataParameterCollection IParams)
        {
            string prop;
            foreach (IDataParameter iParam in IParams)
            {
                // Constants.IPARAM is removed from the parameter name before matching. Parameters
                // that match no case keep their existing value.
                prop = iParam.ParameterName.Replace(Constants.IPARAM, "");
                switch (prop)
                {

                    case "ID": iParam.Value = ID; break;
                    case "Name": iParam.Value = Name; break;
                    case "Description": iParam.Value = Description; break;
					// The TID parameter always receives the current local time formatted with
					// Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC, whatever TimeID holds.
					case "TID": DateTime dt = DateTime.Now; String s = dt.ToString(Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC); iParam.Value = s; break;
                    case "TemplateClass": iParam.Value = TemplateClass; break;
                    case "UserSettingsID": iParam.Value = UserSettingsID; break;
		        }
				// Applied to every parameter, so null values reach the provider as DBNull.Value.
				if(iParam.Value == null) iParam.Value = DBNull.Value;
			
            }
        }
		#endregion
    }
}
