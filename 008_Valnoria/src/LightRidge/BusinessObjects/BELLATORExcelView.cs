/*
 * Defines a persisted excel view record with ID, ViewID, ViewType, user and time fields, mapped to
 * the ExcelViews table through attributes, plus a collection that indexes its items by ID and by
 * ViewID. The ViewID and ViewType setters log the previous value through MarkForUpdation before
 * replacing it, then flag the field dirty. CopyRecord loads row columns through those setters, and
 * SetData fills command parameters from the properties. The collection keeps its two dictionaries
 * in step with the base list through the ItemAdded and ItemDeleted events.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("ExcelViews")]
	public class BELLATORExcelView : BaseObject
	{
		// Private Variables
		private string _id;
		private string _viewID;
		private string _viewType;
		private string _userID = "";
		private string _timeID = "";

		/// <summary>
		/// Each new instance gets a fresh GUID string as its ID, so an unsaved record already has a
		/// key before CopyRecord replaces it.
		/// </summary>
		public BELLATORExcelView()
		{
			this.ID = Guid.NewGuid().ToString();
		}

		[SymDataField("ID","ID","ID",false, 0, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.NONE)]
		[SymKeyField("ID")]
		public string ID
		{
			get{return _id;}
			set
			{
				_id = value;
				this.SetDirtyFlag("ID");
			}
		}

		[SymDataField("ViewID","ViewID","SID_VIEWID",true, 1, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.EDITABLE	)]
		public string ViewID
		{
			get{return _viewID;}
			set
			{
				// The old value is logged only when one was already set. The first assignment,
				// from null or empty, just stores the value and flags it.
				if(_viewID != null && _viewID != "")
				{
					this.MarkForUpdation("ViewID","ViewID", ((DateTime.Now).Ticks),_viewID);
				}
				_viewID = value;
				this.SetDirtyFlag("ViewID");
			}
		}

		[SymDataField("ViewType","ViewType","SID_VIEWTYPE",true, 2 , Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.EDITABLE)]
		public string ViewType
		{
			get{return _viewType;}
			set
			{
				if(_viewType != null && _viewType != "")
				{
					this.MarkForUpdation("ViewType","ViewType", ((DateTime.Now).Ticks),_viewType);
				}
				_viewType = value;
				this.SetDirtyFlag("ViewType");
			}
		}

		/// <summary>
		/// The UserID and TimeID setters neither mark the field dirty nor log the old value.
		/// </summary>
		[SymDataField("UID","UserID","User ID",false, 0, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.NONE)]
		[SymUserField("UID")]
		public string UserID
		{
			get{return _userID;}
			set{_userID = value;}
		}

		[SymDataField("TID","TimeID","Time ID",false, 0, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.NONE)]
		[SymTimeField("TID")]
		public string TimeID
		{
			get{return _timeID;}
			set{_timeID = value;}
		}

		
		#region Abstract Methods Implementation
		/// <summary>
		/// Each column is copied only when it is not DBNull, so a null column leaves the property
		/// at its current value. The copies go through the setters and therefore flag the fields
		/// dirty.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"]!=System.DBNull.Value)
				ID=(string)drec["ID"];
			if(drec["ViewID"]!=System.DBNull.Value)
				ViewID=(string)drec["ViewID"];
			if(drec["ViewType"]!=System.DBNull.Value)
				ViewType=(string)drec["ViewType"];
			if(drec["UID"]!=System.DBNull.Value)
				UserID =(string)drec["UID"];
			if(drec["TID"]!=System.DBNull.Value)
				TimeID =(string)drec["TID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter objParam in IParams)
			{
				// Parameter names are compared with any '@' removed, so '@ViewID' and 'ViewID'
				// both match the ViewID case.
				string strParamName = objParam.ParameterName.Replace("@", "");
				switch (strParamName)
				{
					case "ID":
						objParam.Value = ID;
						break;

					case "ViewID":
						objParam.Value = ViewID;
						break;

					case "ViewType":
						objParam.Value = ViewType;
						break;

					// TID is not taken from TimeID. It is set to the current local time as text,
					// formatted month-day-year with a 24-hour clock, so 3 PM gives a time part of
					// 15:00:00.
					case "TID":
						System.DateTime dt = System.DateTime.Now;
						string strDT = dt.ToString("MM-dd-yyyy HH:mm:ss");
						objParam.Value = strDT;
						break;
				}
				// Any parameter left null, including one whose name matched no case, is sent as
				// DBNull.
				if(objParam.Value == null)
					objParam.Value = System.DBNull.Value;
			}
		}
		#endregion
	}	

	public class BELLATORExcelViews : CustomCollection
	{
		//hashtable to store excelview objects: key = excelviewid, value = excelview object
		private System.Collections.Generic.Dictionary<string, BELLATORExcelView> _excelViewsHash = new System.Collections.Generic.Dictionary<string, BELLATORExcelView>();
		//hashtable to store excelview objects: key = viewID, value = excelview object
		private System.Collections.Generic.Dictionary<string, BELLATORExcelView> _excelViewIDsHash = new System.Collections.Generic.Dictionary<string, BELLATORExcelView>();
		#region Constructor
		/// <summary>
		/// Both handlers must be attached for the two dictionaries to follow additions and
		/// deletions.
		/// </summary>
		public BELLATORExcelViews()
		{
			ItemType=typeof(BELLATORExcelView);
			ItemAdded+=new EventHandler(BELLATORExcelViews_ItemAdded);
			ItemDeleted+=new EventHandler(BELLATORExcelViews_ItemDeleted);
		}
		#endregion

		#region Indexer
		public BELLATORExcelView this[int index] 
		{
			get 
			{ 
				return (BELLATORExcelView) base[index]; 
			} 
			set 
			{ 
				base[index] = value; 
			}
		}
		#endregion
		
		#region Accessors

		public BELLATORExcelViews GetChanges()
		{
			return (BELLATORExcelViews) base.GetChanges();
		}

		public BELLATORExcelView GetExcelViewFromID(string ID)
		{
			if(ID!=null)
			{
				if(_excelViewsHash.ContainsKey(ID))
					return _excelViewsHash[ID];
				else
					return null;
			}
			else
				return null;
		}
		/// <summary>
		/// Looks up by ViewID rather than by the record key, and returns null for a null or unknown
		/// ViewID.
		/// </summary>
		public BELLATORExcelView GetExcelViewFromViewID(string viewID)
		{
			if(viewID != null)
			{
				if(_excelViewIDsHash.ContainsKey(viewID))
					return _excelViewIDsHash[viewID];
				else
					return null;
			}
			else
				return null;
		}
		#endregion
		
		#region Override Functions

		public override void ClearCache()
		{
			base.ClearCache();
			//hashtable
			if(_excelViewsHash!=null)
				_excelViewsHash.Clear();
			if(_excelViewIDsHash!=null)
				_excelViewIDsHash.Clear();
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// Keys are read when the item is added, so a later change to an item's ID or ViewID is not
		/// reflected in the dictionaries. A duplicate key keeps the earlier item.
		/// </summary>
		void BELLATORExcelViews_ItemAdded(object sender, EventArgs e)
		{
			BELLATORExcelView role = sender as BELLATORExcelView;

			if(!_excelViewsHash.ContainsKey(role.ID))
				_excelViewsHash.Add(role.ID, role);
			if(!_excelViewIDsHash.ContainsKey(role.ViewID))
				_excelViewIDsHash.Add(role.ViewID, role);
		}

		/// <summary>
		/// Walks the whole DeletedItems list on each call and removes each deleted item's ID and
		/// ViewID entries. The ContainsKey checks skip keys that are already gone.
		/// </summary>
		void BELLATORExcelViews_ItemDeleted(object sender,EventArgs e)
		{
			foreach (BELLATORExcelView role in DeletedItems)
			{
				if(_excelViewsHash.ContainsKey(role.ID))
					_excelViewsHash.Remove(role.ID);
				if(_excelViewIDsHash.ContainsKey(role.ViewID))
					_excelViewIDsHash.Remove(role.ViewID);
			}
		}
		#endregion
	}
}
