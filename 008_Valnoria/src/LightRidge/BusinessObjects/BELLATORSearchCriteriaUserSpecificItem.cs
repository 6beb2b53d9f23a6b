/*
 * Stores one user's visibility setting for an item in the SearchCriteriaUserSpecificItems table.
 * ID, ItemID and IsVisible call SetDirtyFlag when set. UserID and TimeID, mapped to the UID and
 * TID columns, only store the value and start as empty strings. CopyRecord reads all five columns
 * from a data record. SetData fills parameters for ID, ItemID and IsVisible from the properties
 * and stamps TID with the current local time.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("SearchCriteriaUserSpecificItems")]
	public class BELLATORSearchCriteriaUserSpecificItem : BaseObject
	{
		private string _id;
		private string _itemID;
        /// <summary>
        /// Defaults to false, so a row whose IsVisible column is DBNull loads as not visible on a
        /// new object.
        /// </summary>
        private bool _isVisible;
        private string _userID = "";
        private string _timeID = "";

		public BELLATORSearchCriteriaUserSpecificItem()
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

        [SymDataField("ItemID", "ItemID", "ItemID", false, 1, DisplayTypes.VarChar, DisplayEditTypes.EditBox)]
        public string ItemID
		{
			set 
			{
                _itemID = value;
                SetDirtyFlag("ItemID");
			}
			get
			{
                return _itemID;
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
            // The value is not passed to SetDirtyFlag, unlike ID, ItemID and IsVisible.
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

		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != DBNull.Value)
				this.ID = (string)drec["ID"];

            if (drec["ItemID"] != DBNull.Value)
                this.ItemID = (string)drec["ItemID"];

            // The column is cast to bool, so it must come back as a boolean type, or the cast
            // throws.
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
			
					case "ItemID":
						param.Value = this.ItemID;
						break;

                    case "IsVisible":
                        param.Value = this.IsVisible;
                        break;

                    // TID is filled from DateTime.Now at the moment SetData runs, not from TimeID.
                    // The format puts month-day-year first and then a 24-hour time, so 2:05:09 PM
                    // is written as 14:05:09. UID has no case, so a '@UID' parameter keeps its
                    // existing value, or becomes DBNull if that value was null.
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
