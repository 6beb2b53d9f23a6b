using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// One row of the UnifiedViewSearchItems table; SearchCriteriaID ties the item to its saved
	/// search criteria.
	/// </summary>
	[SymDataTable("UnifiedViewSearchItems")]
	public class BELLATORUnifiedViewSearchItem : BaseObject
	{
		#region Private Members
		/// <summary>
		/// A private field that holds the value for the ID property. ID is the Key field for this class.
		/// </summary>
		private string _id;

		/// <summary>
		/// A private field that holds the value for the Type property.
		/// </summary>
		private string _type;

		/// <summary>
		/// A private field that holds the value for the SearchCriteriaID property.
		/// </summary>
		private string _searchCriteriaID;

		#region Audit 
		/// <summary>
		/// User ID
		/// </summary>
		private string _userID = "";

		/// <summary>
		/// Time ID
		/// </summary>
		private string _timeID = "";

		#endregion 		
		#endregion
		#region Constructors
		/// <summary>
		/// Every new item gets a fresh GUID key, so a record built in memory can be saved without
		/// asking the database for a key.
		/// </summary>
		public BELLATORUnifiedViewSearchItem()
		{
			this.ID = System.Guid.NewGuid().ToString();
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// A public property that holds the value of ID. ID is the Key field for this class.
		/// </summary>
		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string ID
		{
			get { return _id; }
			set { _id = value; SetDirtyFlag("ID"); }
		}

		[SymDataField("Type", "Type", "Type", true, 0, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Type
		{
			get { return _type; }
			set
			{
				// The previous value is recorded only when there was one, so the first assignment
				// on a new object or a load is not logged as a change.
				if ((_type != null) && (_type != ""))
				{
					this.MarkForUpdation("Type", "Type", DateTime.Now.Ticks, _type);
				}
				_type = value;
				SetDirtyFlag("Type");
			}
		}

		[SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string SearchCriteriaID
		{
			get { return _searchCriteriaID; }
			set 
			{ 
				if ((_searchCriteriaID != null) && (_searchCriteriaID != ""))
				{
					this.MarkForUpdation("SearchCriteriaID", "SearchCriteriaID", DateTime.Now.Ticks, _searchCriteriaID);
				}

			_searchCriteriaID = value; SetDirtyFlag("SearchCriteriaID"); 
			
			}
		}



		#region Audit 
		/// <summary>
		/// User for the login
		/// </summary>
		[SymUserField("UID")]
		[SymForeignKeyField("UID", typeof(Valnoria.LightRidge.BusinessObjects.BELLATORLogins), "UserName", "UserID")]
		[SymDataField("UID", "UserID", "User", true, 3, DisplayTypes.Linked, DisplayEditTypes.Textbox)]
		public string UserID
		{
			get { return _userID;}
			set {_userID = value;}
		}
		/// <summary>
		/// Time when the data is changed
		/// </summary>
		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		public string TimeID
		{
			get { return _timeID;}
			set {_timeID = value;}
		}

		#endregion Audit 

		#endregion


		#region Public Methods

		/// <summary>
		/// The overridden method of the BaseObject. This method is used to populate the private fields of this class
		/// with data from the IDataRecord object.
		/// </summary>
		/// <param name="drec">IDataRecord that holds the data loaded from the database.</param>
		public override void CopyRecord(IDataRecord drec)
		{
			// Columns holding DBNull are skipped, so the field keeps whatever it had, including
			// the GUID set by the constructor.
			if (drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if (drec["Type"] != System.DBNull.Value)
				this.Type = (string)drec["Type"];
			if (drec["SearchCriteriaID"] != System.DBNull.Value)
				this.SearchCriteriaID = (string)drec["SearchCriteriaID"];

			#region Audit
			if (drec["UID"] != System.DBNull.Value)
				this.UserID = (string)drec["UID"];
			if (drec["TID"] != System.DBNull.Value)
				this.TimeID = (string)drec["TID"];

			#endregion 
		}

		/// <summary>
		/// The overriden method of the BaseObject. This method is used to populate the IDataParameter objects
		/// from the values of the private fields from the object. This method does not update the database. After
		/// this method is called, the ProcessCommands method is called (unless automatic updation is turned off) and
		/// the database is updated with the correct values.
		/// </summary>
		/// <param name="IParams">IDataParameterCollection of IParamter objects obtained from the database for this class using
		/// GetParameterCollection method.</param>
		public override void SetData(IDataParameterCollection IParams)
		{
			// Parameter names arrive with an "@" prefix; stripping it lets them match the column
			// names used by the data field attributes.
			foreach (IDataParameter idata in IParams)
			{
				string columnName = idata.ParameterName.Replace("@", "");
				switch (columnName)
				{
					case "ID":
						idata.Value = this.ID;
						break;
					case "Type":
						idata.Value = this.Type;
						break;
					case "SearchCriteriaID":
						idata.Value = this.SearchCriteriaID;
						break;
					// TID is always stamped with the current local time in "MM-dd-yyyy HH:mm:ss",
					// ignoring TimeID, for example 03-07-2011 14:05:09. UID has no case here, so
					// its parameter keeps whatever value it already carried.
					case "TID":
						DateTime dt = DateTime.Now;
						string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idata.Value = s;
						break;
					
				}

				// Unmatched parameters and null properties are sent as DBNull, since a null
				// parameter value is not treated as SQL NULL.
				if (idata.Value == null)
					idata.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
}
