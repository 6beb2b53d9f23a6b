using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums; 


namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	///  Represents the trend templates
	/// </summary>
	[SymDataTable("TrendTemplates")]
	public class BELLATORTrendTemplate : BaseObject
    {
		#region Variables

		/// <summary>
		/// The Identifier
		/// </summary>
		private string _Id;

		/// <summary>
		/// The trend name
		/// </summary>
		private string _name;

		/// <summary>
		/// The number of rows
		/// </summary>
        private int _noOfRows;

		/// <summary>
		/// The rows information
		/// </summary>
		private byte[] _rowsInfo;
		#endregion

		/// <summary>
		/// <para>Constructor</para>
		/// </summary>

		public BELLATORTrendTemplate()
        {
			// Each new template gets a fresh GUID string as its key. A record loaded later through
			// CopyRecord replaces it.
			ID = Guid.NewGuid().ToString();
        }
	
		#region Properties

		/// <summary>
		/// <para>Represents the identifier</para>
		/// </summary>
		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "Template ID", Dock = 0.2)]
		public string ID
		{
			get { return _Id; }
			set
			{
				_Id = value;
				SetDirtyFlag("ID");
			}
		}

		/// <summary>
		/// <para>Represents the template name</para>
		/// </summary>
		[SymDataField("Name", "Name", "SID_NAME", true, 1, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public string Name
		{
			get { return _name; }
			set
			{
				// Name is marked dirty but records no old value for updation, unlike the status
				// and tag importance objects.
				_name = value;
				SetDirtyFlag("Name");
			}
		}

		/// <summary>
		/// <para>Represents the number of rows</para>
		/// </summary>
		[SymDataField("NoOfRows", "NoOfRows", "No Of Rows", true, 2, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public int NoOfRows
        {
            get { return _noOfRows; }
            set
            {
                _noOfRows = value;
				SetDirtyFlag("NoOfRows");
            }
        }
		
		/// <summary>
		/// <para>Represent the rows information</para>
		/// </summary>
		[SymDataField("RowsInfo", "RowsInfo", "RowsInfo", false, 0, DisplayTypes.Label, DisplayEditTypes.Editable, Dock = 0.2)]
		public byte[] RowsInfo
        {
            get { return _rowsInfo; }
            // This setter only stores the byte array. It neither marks the field dirty nor records
            // the old value.
            set
            {
				_rowsInfo = value;
            }
        }


		/// <summary>
		/// Represents the user ID
		/// </summary>
		private string _userID = "";

		/// <summary>
		/// <para>Represents the user ID</para>
		/// </summary>
		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID")]
		public string UserID
		{
			get { return _userID; }
			set
			{
				// The user ID is stored as given, with no dirty flag or update record.
				_userID = value;
			}
		}


		/// <summary>
		/// Represents the time ID
		/// </summary>
		private string _timeID = "";

		/// <summary>
		/// <para>Represents the time ID</para>
		/// </summary>
		[SymDataField("TID", "TimeID", "Time ID")]
		[SymTimeField("TID")]
		public string TimeID
		{
			get { return _timeID; }
			set
			{
				// TimeID read back from a record is kept as a string. SetData never writes it and
				// instead stamps the current time.
				_timeID=value;
			}
		}
		
		#endregion

		#region Methods

        /// <summary>
        /// For copying the values from the record to variable names
        /// </summary>
        /// <param name="drec"> IDataRecord</param>
        /// <returns> void</returns>
        public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped, so the property keeps its current value, such as the
			// GUID from the constructor.
			if (drec["ID"] != DBNull.Value)
				ID = (string)drec["ID"];
			if (drec["Name"] != DBNull.Value)
				Name = (string)drec["Name"];
			if (drec["NoOfRows"] != DBNull.Value)
				NoOfRows = (int)drec["NoOfRows"];
			if (drec["RowsInfo"] != DBNull.Value)
				RowsInfo = (byte[])drec["RowsInfo"];
			if (drec["UID"] != DBNull.Value)
				UserID = (string)drec["UID"];
			if (drec["TID"] != DBNull.Value)
				TimeID = (string)drec["TID"];
		}

        /// <summary>
        /// For setting the objects into parameters
        /// </summary>
        /// <param name="IParams"> IDataParameterCollection</param>
        /// <returns> void</returns>
        public override void SetData(IDataParameterCollection IParams)
		{
			// Parameters are matched by name with every "@" removed. UID has no case here, so a
			// UID parameter keeps its prior value or becomes DBNull.
			foreach (IDataParameter param in IParams)
			{
				string strParam = param.ParameterName.Replace("@", "");
				switch (strParam)
				{
					case "ID":
						param.Value = ID;
						break;
					case "Name":
						param.Value = Name;
						break;
					case "NoOfRows":
						param.Value = NoOfRows;
						break;
					case "RowsInfo":
						param.Value = RowsInfo;
						break;
					case "TID":
						// TID is always stamped with the local time of the save, not the loaded
						// TimeID. The format is month-day-year with a 24-hour clock, every part
						// zero-padded, for example 09:05:03 for five past nine.
						DateTime moment = DateTime.Now;
						string value = moment.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value = value;
						break;
				}
				// A null property value, for example a missing RowsInfo, becomes DBNull.
				if (param.Value == null)
					param.Value = DBNull.Value;
			}
		}

		#endregion
    }
}
