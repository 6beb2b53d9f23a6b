using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// One row of UnifiedViewSearchItemCondition: a Name, an Oper and a ConditionValue, linked both
	/// to a search criteria and to one of its items.
	/// </summary>
	[SymDataTable("UnifiedViewSearchItemCondition")]
	public class BELLATORUnifiedViewSearchItemCondition : BaseObject
	{
		#region Private Members
		/// <summary>
		/// A private field that holds the value for the ID property. ID is the Key field for this class.
		/// </summary>
		private string _id;

		/// <summary>
		/// A private field that holds the value for the Name property.
		/// </summary>
		private string _name;

		/// <summary>
		/// A private field that holds the value for the ConditionValue property.
		/// </summary>
		private string _value;

		/// <summary>
		/// A private field that holds the value for the Oper property.
		/// </summary>
		private string _operator;

		/// <summary>
		/// A private field that holds the value for the SearchCriteriaID property.
		/// </summary>
		private string _searchCriteriaID;

		/// <summary>
		/// A private field that holds the value for the SearchCriteriaItemID property.
		/// </summary>
		private string _searchCriteriaItemID;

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
		/// Gives each new condition its own GUID key before any field is set.
		/// </summary>
		public BELLATORUnifiedViewSearchItemCondition()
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

		[SymDataField("Name", "Name", "SID_NAME", true, 0, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Name
		{
			get { return _name; }
			set
			{
				// Only a non-empty earlier name is passed to MarkForUpdation, so setting the first
				// value records no previous one.
				if ((_name != null) && (_name != ""))
				{
					this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
				}
				_name = value;
				SetDirtyFlag("Name");
			}
		}

		[SymDataField("ConditionValue", "ConditionValue", "ConditionValue", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string ConditionValue
		{
			get { return _value; }
			set 
			{ 
				// The same rule applies: the old ConditionValue is kept only when it was
				// non-empty, and the dirty flag is set on every assignment.
				if ((_value != null) && (_value != ""))
				{
					this.MarkForUpdation("ConditionValue", "ConditionValue", DateTime.Now.Ticks, _value);
				}

			_value = value; SetDirtyFlag("ConditionValue"); 
			
			}
		}

		[SymDataField("Oper", "Oper", "Oper", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string Oper
		{
			get { return _operator; }
			set
			{
				// Oper follows the same pattern, so blank operators are never recorded as previous
				// values.
				if ((_operator != null) && (_operator != ""))
				{
					this.MarkForUpdation("Oper", "Oper", DateTime.Now.Ticks, _operator);
				}

				_operator = value; SetDirtyFlag("Oper");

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

		[SymDataField("SearchCriteriaItemID", "SearchCriteriaItemID", "SearchCriteriaItemID", true, 1, DisplayTypes.Normal, DisplayEditTypes.Textbox)]
		public string SearchCriteriaItemID
		{
			get { return _searchCriteriaItemID; }
			set
			{
				// The link to the parent item is logged in the same way. Changing it moves the
				// condition under another item for GetItemConditionsByItemID.
				if ((_searchCriteriaItemID != null) && (_searchCriteriaItemID != ""))
				{
					this.MarkForUpdation("SearchCriteriaItemID", "SearchCriteriaItemID", DateTime.Now.Ticks, _searchCriteriaItemID);
				}

				_searchCriteriaItemID = value;
				SetDirtyFlag("SearchCriteriaItemID");

			}
		}



		#region Audit 
		/// <summary>
		/// User for the login
		/// </summary>
		[SymDataField("UID", "UserID", "User", true, 3, DisplayTypes.Linked, DisplayEditTypes.Textbox)]
		[SymForeignKeyField("UID", typeof(Valnoria.LightRidge.BusinessObjects.BELLATORLogins), "UserName", "UserID")]
		[SymUserField("UID")]
		public string UserID
		{
			get { return _userID;}
			set {_userID = value;}
		}
		/// <summary>
		/// Time when the data is changed
		/// </summary>
		[SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Normal, DisplayEditTypes.Normal)]
		[SymTimeField("TID")]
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
			// Each non-null column is copied through its setter, so loading also sets dirty flags.
			// A non-string column value would make the cast throw.
			if (drec["ID"] != System.DBNull.Value)
				this.ID = (string)drec["ID"];
			if (drec["Name"] != System.DBNull.Value)
				this.Name = (string)drec["Name"];
			if (drec["ConditionValue"] != System.DBNull.Value)
				this.ConditionValue = (string)drec["ConditionValue"];
			if (drec["Oper"] != System.DBNull.Value)
				this.Oper = (string)drec["Oper"];
			if (drec["SearchCriteriaID"] != System.DBNull.Value)
				this.SearchCriteriaID = (string)drec["SearchCriteriaID"];
			if (drec["SearchCriteriaItemID"] != System.DBNull.Value)
				this.SearchCriteriaItemID = (string)drec["SearchCriteriaItemID"];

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
			foreach (IDataParameter idata in IParams)
			{

				// The stripped parameter name selects the property; UID and any unknown parameter
				// fall through unchanged.
				switch (idata.ParameterName.Replace("@", ""))
				{
					case "ID":
						idata.Value = this.ID;
						break;
					case "Name":
						idata.Value = this.Name;
						break;
					case "ConditionValue":
						idata.Value = this.ConditionValue;
						break;
					case "Oper":
						idata.Value = this.Oper;
						break;
					case "SearchCriteriaID":
						idata.Value = this.SearchCriteriaID;
						break;
					case "SearchCriteriaItemID":
						idata.Value = this.SearchCriteriaItemID;
						break;
					// The save time is taken here and not from TimeID, so every write carries the
					// moment of the write.
					case "TID":
						DateTime dt = DateTime.Now;
						string s = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idata.Value = s;
						break;

				}

				// Any value left null becomes DBNull so the provider writes SQL NULL.
				if (idata.Value == null)
					idata.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
}
