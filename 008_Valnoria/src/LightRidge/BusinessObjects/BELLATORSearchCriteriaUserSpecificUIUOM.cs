/*
 * Represents one user's setting for a property in the SearchCriteriaUserSpecificUIUOMs table: the
 * property ID, a UIUomID value and a visibility flag. ID, PropertyID, UIUomID and IsVisible pass
 * through SetDirtyFlag when set, while UserID and TimeID are plain fields mapped to the UID and
 * TID columns. CopyRecord loads all six columns. SetData writes ID, PropertyID, UIUomID and
 * IsVisible from the object, and writes TID from the clock rather than from TimeID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("SearchCriteriaUserSpecificUIUOMs")]
	public class BELLATORSearchCriteriaUserSpecificUIUOM : BaseObject
	{
		private string _id;
		private string _uiUomID;
		private string _propertyID;
        private bool _isVisible;
        /// <summary>
        /// UserID and TimeID start as empty strings rather than null, so an unloaded object reports
        /// "" for them.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

		public BELLATORSearchCriteriaUserSpecificUIUOM()
		{
			this.ID = Guid.NewGuid().ToString();
		}

		[SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.VarChar, DisplayEditTypes.NoControl)]
		[SymKeyField("ID")]
		public string ID
		{
			set 
			{
				_id = value;
				SetDirtyFlag("ID");
			}
			get
			{
				return _id;
			}
		}

        /// <summary>
        /// PropertyID is the key that GetUIUOMObjectByPropertyID in the matching collection
        /// searches on.
        /// </summary>
        [SymDataField("PropertyID", "PropertyID", "PropertyID", false, 1, DisplayTypes.VarChar, DisplayEditTypes.EditBox)]
        public string PropertyID
		{
			set 
			{
                _propertyID = value;
                SetDirtyFlag("PropertyID");
			}
			get
			{
                return _propertyID;
			}
		}

        [SymDataField("UIUomID", "UIUomID", "UIUomID", false, 1, DisplayTypes.VarChar, DisplayEditTypes.EditBox)]
		public string UIUomID
		{
			set 
			{
                _uiUomID = value;
                SetDirtyFlag("UIUomID");
			}
			get
			{
                return _uiUomID;
			}
		}

        [SymDataField("IsVisible", "IsVisible", "IsVisible", false, 1, DisplayTypes.Bool, DisplayEditTypes.EditBox)]
        public bool IsVisible
        {
            set
            {
                _isVisible = value;
                SetDirtyFlag("IsVisible");
            }
            get
            {
                return _isVisible;
            }
        }

        /// <summary>
        /// User ID property
        /// </summary>
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.VarChar, DisplayEditTypes.NoControl)]
        public string UserID
        {
            set
            {
                _userID = value;
            }
            get
            {
                return _userID;
            }
        }

        /// <summary>
        /// Time ID property
        /// </summary>
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.VarChar, DisplayEditTypes.NoControl)]
        public string TimeID
        {
            set
            {
                _timeID = value;
            }
            get
            {
                return _timeID;
            }
        }

		/// <summary>
		/// Columns are read by name, so the record must contain UID and TID as well as the mapped
		/// properties, or the indexer lookup fails. DBNull columns are skipped.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != DBNull.Value)
				this.ID = (string)drec["ID"];

            if (drec["PropertyID"] != DBNull.Value)
                this.PropertyID = (string)drec["PropertyID"];

			if (drec["UIUomID"] != DBNull.Value)
                this.UIUomID = (string)drec["UIUomID"];

            if (drec["IsVisible"] != DBNull.Value)
                this.IsVisible = (bool)drec["IsVisible"];

            if (drec["UID"] != DBNull.Value)
                UserID = (string)drec["UID"];

            if (drec["TID"] != DBNull.Value)
                TimeID = (string)drec["TID"];

		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
                string sParam = param.ParameterName.Replace("@", "");
                switch (sParam)
				{
					case "ID":
						param.Value = this.ID;
						break;
			
					case "PropertyID":
                        param.Value = this.PropertyID;
						break;

                    case "UIUomID":
                        param.Value = this.UIUomID;
                        break;

                    case "IsVisible":
                        param.Value = this.IsVisible;
                        break;

                    // The stamp is local time in month-day-year order with a 24-hour clock, so
                    // each save writes the save time, not the loaded TimeID.
                    case "TID":
                        DateTime dtm = DateTime.Now;
                        string time = dtm.ToString("MM-dd-yyyy HH:mm:ss");
                        param.Value = time;
                        break;
				}
                //Used to replace null values with DBNULL
                if (param.Value == null)
                    param.Value = DBNull.Value;
			}
		}
	}
}
