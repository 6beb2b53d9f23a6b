/*
 * Holds composite-view rows of the CompositeView table, each tying a view ID, query ID, two type
 * strings and a user-settings ID to its owner and creation time. A collection indexes these views
 * by ID and filters them for the signed-in user. The filters go through the shared BELLATORModel.
 * For each view they look up a search group level by the view's ID and, when one exists, a
 * view-sharing record for the user and that level's LevelID. A sharing record decides by its
 * permission flag; without one, ownership decides.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("CompositeView")]
	public class BELLATORCompositeView : BaseObject
	{				
		#region Constructor
		public BELLATORCompositeView()
		{
			// A new view gets a fresh GUID as ID. Once the view is added, the collection's index
			// uses that ID as its key.
			this.ID = System.Guid.NewGuid().ToString();
		}
		#endregion
		#region Public Properties		
		[SymKeyField("ID")]
		[SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string ID 
		{
			get	{ return this._iD; }
			set
			{
				this._iD=value;
				SetDirtyFlag("ID");
			}
		}
				
		[SymDataField("Name", "Name", "SID_NAME", true, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable)]
		public  string Name 
		{
			get
			{				
				return this._name;
			}
			set
			{							
				// Name and Description hand a previous non-empty value to MarkForUpdation.
				// QueryID, ViewID, Type1, Type2 and UserSettingsID only call SetDirtyFlag.
				if(this._name!=null && this._name!="" )
				{
					string sOldValue=this._name;
					this.MarkForUpdation("Name","Name",DateTime.Now.Ticks, sOldValue);
				}
				this._name=value;
				SetDirtyFlag("Name");
			}
		}
						
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string Description 
		{
			get
			{				
				return this._description;
			}
			set
			{
							
				if(this._description!=null && this._description!="" )
				{
					string sOldValue=this._description;
					this.MarkForUpdation("Description","Description",DateTime.Now.Ticks, sOldValue);
				}
				this._description=value;
				SetDirtyFlag("Description");
			}
		}
		
		[SymDataField("QueryID", "QueryID", "QueryID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string QueryID 
		{
			get
			{				
				return this._queryID;
			}
			set
			{
				this._queryID=value;
				SetDirtyFlag("QueryID");
			}
		}
		
		
		[SymDataField("ViewID", "ViewID", "ViewID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string ViewID 
		{
			get
			{				
				return this._viewID;
			}
			set
			{
				this._viewID=value;
				SetDirtyFlag("ViewID");
			}
		}
		
		
		[SymDataField("Type1", "Type1", "Type1", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string Type1 
		{
			get
			{				
				return this._type1;
			}
			set
			{
				this._type1=value;
				SetDirtyFlag("Type1");
			}
		}
		
		
		[SymDataField("Type2", "Type2", "Type2", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string Type2 
		{
			get
			{				
				return this._type2;
			}
			set
			{
				this._type2=value;
				SetDirtyFlag("Type2");
			}
		}
		
		
		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string UserID
		{
			get { return this._userID; }
			set{ this._userID = value; }
		}
		
		
		/// <summary>
		/// TimeID is the only stamp whose attribute is marked visible, labelled
		/// SID_CREATED_DATE_TIME. Neither the UserID nor the TimeID setter calls SetDirtyFlag.
		/// </summary>
		[SymTimeField("TID") ]
		[SymDataField("TID", "TimeID", "SID_CREATED_DATE_TIME", true, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public string TimeID 
		{
			get	{return this._timeID;}
			set{this._timeID=value;}
		}
		
		
		[SymDataField("UserSettingsID", "UserSettingsID", "User persistance settings id of persistance table", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable)]
		public  string UserSettingsID 
		{
			get
			{				
				return this._userSettingsID;
			}
			set
			{
				this._userSettingsID=value;
				SetDirtyFlag("UserSettingsID");
			}
		}
		#endregion
		#region Overriden Methods
		public override void CopyRecord(IDataRecord drec)
		{						
			// Columns are copied through the setters only when not DBNull, so a loaded ID replaces
			// the constructor's GUID while a null ID keeps it.
			if(drec["ID"] != System.DBNull.Value )
				this.ID =(string) drec["ID"];;
			if(drec["Name"] != System.DBNull.Value )
				this.Name =(string) drec["Name"];
			if(drec["Description"] != System.DBNull.Value )
				this.Description =(string) drec["Description"];
			if(drec["ViewID"] != System.DBNull.Value )
				this.ViewID =(string) drec["ViewID"];
			if(drec["QueryID"] != System.DBNull.Value )
				this.QueryID =(string) drec["QueryID"];
			if(drec["Type1"] != System.DBNull.Value )
				this.Type1 =(string) drec["Type1"];
			if(drec["Type2"] != System.DBNull.Value )
				this.Type2 =(string) drec["Type2"];
			if(drec["UID"] != System.DBNull.Value )
				this.UserID=(string) drec["UID"];
			if(drec["TID"] != System.DBNull.Value )
				this.TimeID=(string) drec["TID"];
			if(drec["UserSettingsID"] != System.DBNull.Value )
				this.UserSettingsID =(string) drec["UserSettingsID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter param in IParams)
			{
				string ParamName=param.ParameterName.Replace("@","");
				switch(ParamName)
				{
					case "ID":
						param.Value=this.ID;
						break;
					case "Name":
						param.Value=this.Name;
						break;
					case "Description":
						param.Value=this.Description;
						break;
					case "ViewID":
						param.Value=this.ViewID;
						break;
					case "QueryID":
						param.Value=this.QueryID;
						break;
					case "Type1":
						param.Value=this.Type1;
						break;
					case "Type2":
						param.Value=this.Type2;
						break;
					// TID gets the local time at the moment SetData runs, month-day-year with a
					// 24-hour clock, instead of TimeID. A UID parameter has no case and keeps its
					// prior value, or DBNull.
					case "TID":
						DateTime time=System.DateTime.Now;
						string timestr=time.ToString("MM-dd-yyyy HH:mm:ss");
						param.Value=timestr;
						break;
					case "UserSettingsID":
						param.Value=this.UserSettingsID;
						break;
				}
				if(param.Value == null)
					param.Value = System.DBNull.Value;
			}
		}
		#endregion
		#region Private Fields		
		private string _iD;
		private string _name;
		private string _description;
		private string _queryID;
		private string _viewID;
		private string _type1;
		private string _type2;
		private string _userID = "";
		private string _timeID = "";
		/// <summary>
		/// UserSettingsID starts as null rather than "", so an unset value goes out of SetData as
		/// DBNull.
		/// </summary>
		private string _userSettingsID = null;
		#endregion
	}

	public class BELLATORCompositeViews : CustomCollection
	{
		#region Constuctor
		public BELLATORCompositeViews()
			: base()
		{
			this.ItemType = typeof(BELLATORCompositeView);
			// Attaching the handler here keeps the ID index in step with each item the base
			// reports as added.
			this.ItemAdded += new EventHandler(BELLATORCompositeViews_ItemAdded);            
		}
		#endregion
		#region Public Properties
		public BELLATORCompositeView this[int index]
		{
			get
			{
				return (BELLATORCompositeView)base[index];
			}
			set
			{
				base[index] = value;
			}
		}	
		#endregion
		#region Public Members
		public BELLATORCompositeViews GetChanges()
		{
			return (BELLATORCompositeViews) base.GetChanges();
		}
		
		public BELLATORCompositeView GetCompositeViewFromID(string ID)
		{
			// Answers from the ID index, returning null for a null or unknown ID. A view whose ID
			// changed after it was added is found only under its old ID.
			if(ID != null && this._compViewHash.ContainsKey(ID))
				return this._compViewHash[ID];
			return null;
		}
		
		public override void ClearCache()
		{
			base.ClearCache();
			if(this._compViewHash != null)
				this._compViewHash.Clear();
		}
		// filters the composite view by user ID
        public BELLATORCompositeViews FilterForUserByUserID()
        {
            // A view passes when a sharing record for the current user grants ChangePermission, or
            // when there is no sharing record and the user owns the view. For example, a view
            // owned by user U whose level has a sharing record for U without change permission is
            // left out, even though U owns it.
            BELLATORCompositeViews views = new BELLATORCompositeViews();
            System.Collections.IEnumerator ie = this.GetEnumerator();
            while(ie.MoveNext())
            {
                BELLATORCompositeView view = ie.Current as BELLATORCompositeView;
                // The level is found by the composite view's ID, but the sharing lookup uses the
                // level's LevelID, not the view's ViewID property.
                BELLATORSearchGroupLevel level = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(view.ID);
                if(level != null)
                {
                    string sViewID = level.LevelID;
                    string sUserID = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
                    BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(sUserID,sViewID);
                    if(viewSharing != null)
                    {
                        if(viewSharing.ChangePermission)
                            views.Add(view);
                    }
                    else if(view.UserID == sUserID)
                    {
                        views.Add(view);
                    }
                }
                else
                {
                    // Without a search group level, no sharing is consulted and only views owned
                    // by the current user pass.
                    if(view.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID)
                        views.Add(view);
                }
            }
            // The result is a new collection in enumeration order, empty when no view passes.
            return views;
        }
		public BELLATORCompositeViews FilterForUser()
		{
			// Makes the same decision as FilterForUserByUserID, but checks the sharing record's
			// ReadPermission in place of ChangePermission.
			BELLATORCompositeViews views = new BELLATORCompositeViews();
			System.Collections.IEnumerator ie = this.GetEnumerator();
			while(ie.MoveNext())
			{
				BELLATORCompositeView view = ie.Current as BELLATORCompositeView;
				BELLATORSearchGroupLevel level = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(view.ID);
				if(level != null)
				{
					string sViewID = level.LevelID;
					string sUserID = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
					BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(sUserID,sViewID);
					if(viewSharing != null)
					{
						if(viewSharing.ReadPermission)
							views.Add(view);
					}
					else if(view.UserID == sUserID)
					{
						views.Add(view);
					}
				}
				else
				{
					if(view.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID)
						views.Add(view);
				}
			}
			return views;
		}
		#endregion

		#region CallbackMethods
		private void BELLATORCompositeViews_ItemAdded(object sender,EventArgs e)
		{
			// The first view added with a given ID keeps the index entry. Later views with the
			// same ID stay in the collection but cannot be reached through GetCompositeViewFromID.
			BELLATORCompositeView view = sender as BELLATORCompositeView;
			if(!this._compViewHash.ContainsKey(view.ID))
				this._compViewHash.Add(view.ID,view);
		}
		#endregion
		#region Private Members
		private System.Collections.Generic.Dictionary<string, BELLATORCompositeView> _compViewHash = new System.Collections.Generic.Dictionary<string,BELLATORCompositeView>();
		#endregion
	}
}
