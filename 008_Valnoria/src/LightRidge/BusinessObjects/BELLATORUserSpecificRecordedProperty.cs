/*
 * Represents one row of UserSpecificRecordedAttributes: a user's choice of whether a site
 * component property is tracked. Attributes tie each property to a column and to display settings.
 * CopyRecord fills the properties from a data record, and SetData copies them into command
 * parameters. The IsTracked setter also records the change through MarkForUpdation and raises
 * IsTrackedChanged, which the other setters do not do.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using System.Data;
using System.Security.Principal;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{

	[SymDataTable("UserSpecificRecordedAttributes")]
	public class BELLATORUserSpecificRecordedProperty : Valnoria.BusinessObjects.BaseObject 
	{

		private string _ID;
		private string _name;
		private string _siteComponentPropertyID;
		private string _siteComponentID;
		private string _uid="";
		private bool _isTracked = false;

		public event System.EventHandler IsTrackedChanged;

		#region public Functions
		public BELLATORUserSpecificRecordedProperty()
		{
			// A fresh GUID string becomes the key of every new object, flagged dirty through the
			// ID setter.
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Base Object Overrides

		[SymKeyField("ID")]
		[SymDataField("ID", "ID","ID", false, 0, Enums.DisplayTypes.String)]
		public string ID
		{
			get { return _ID; }
			set
			{
				_ID = value;
				SetDirtyFlag("ID");
			}
		}

		[SymUserField("UID")]
		[SymDataField("UID","UserID","User ID",false,0,Enums.DisplayTypes.String)]
		public string UID
		{
			get
			{
				return _uid;
			}
			set
			{
				// This setter stores the value without calling SetDirtyFlag.
				_uid=value;
			}
		}

	
		[SymForeignKeyField("SiteComponentPropertyID",typeof(BELLATORSiteComponentProperties),"Name","ID")]
		[SymDataField("SiteComponentPropertyID", "SiteComponentPropertyID", "SID_ATTRIBUTE", true, 2, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Default, 0.2)]
		public string SiteComponentPropertyID
		{
			get { return _siteComponentPropertyID; }
			set
			{
				_siteComponentPropertyID = value;
				SetDirtyFlag("SiteComponentPropertyID");
			}
		}

		// used in user specific recorded properties	
		[SymDataField("IsTracked", "IsTracked","SID_ISRECORDED",false,15, Enums.DisplayTypes.Boolean,Enums.DisplayEditTypes.AlwaysShow,0.2)]
		public  bool IsTracked
		{
			get { return _isTracked; }
			set
			{
				// MarkForUpdation and IsTrackedChanged run only on a real change. MarkForUpdation
				// is called before the assignment, so it receives the old value together with the
				// current DateTime ticks. SetDirtyFlag runs even when the value is unchanged.
				if(_isTracked!=value)
				{
					MarkForUpdation("IsTracked","IsTracked",System.DateTime.Now.Ticks,_isTracked);
					_isTracked = value;
					if(IsTrackedChanged!=null)
					{
						IsTrackedChanged(this,new System.EventArgs());
					}
				}
				SetDirtyFlag("IsTracked");
			}

		}
	
		[SymForeignKeyField("SiteComponentID",typeof(BELLATORSiteComponents),"Name","SiteComponentID")]
		[SymDataField("SiteComponentID", "SiteComponentID", "SID_SITECOMPONENT", true, 1, Enums.DisplayTypes.ForeignKey, Enums.DisplayEditTypes.Default, 0.2)]
		public string SiteComponentID
		{
			get { return _siteComponentID; }
			set
			{
				_siteComponentID = value;
				SetDirtyFlag("SiteComponentID");
			}
		}

		[SymDataField("Name", "Name", "SID_ATTRIBUTENAME", true, 0, Enums.DisplayTypes.String,Enums.DisplayEditTypes.AlwaysShow)]
		public string Name
		{
			get{return _name;}
			set
			{
				_name=value;
				SetDirtyFlag("Name");
			}
		}



		#endregion

		public override void CopyRecord(IDataRecord drec)
		{
			// DBNull columns are skipped and leave the current value; other columns must hold the
			// cast type, string or bool, or the cast throws.
			if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if (drec["SiteComponentPropertyID"] != System.DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
			if (drec["UID"] != System.DBNull.Value) UID = (string)drec["UID"];
			// This goes through the IsTracked setter, so loading true into a new object, whose
			// flag starts false, calls MarkForUpdation and raises IsTrackedChanged. Because
			// SiteComponentID and Name are read after it, handlers still see their earlier values
			// at that point.
			if (drec["IsTracked"] != System.DBNull.Value) IsTracked = (bool)drec["IsTracked"];
			if (drec["SiteComponentID"] != System.DBNull.Value) SiteComponentID = (string)drec["SiteComponentID"];
			if (drec["Name"] != System.DBNull.Value) Name = (string)drec["Name"];
		}

		/// <summary>
		/// A property left null is sent as DBNull.
		/// </summary>
		public override void SetData (IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				string name = param.ParameterName.Replace("@", "");
				switch (name)
				{
					case "ID":
						param.Value = ID;
						break;
					case "UID":
						param.Value = UID;
						break;
					case "SiteComponentPropertyID":
						param.Value = SiteComponentPropertyID;
						break;
					case "IsTracked":
						param.Value = IsTracked;
						break;
					case "SiteComponentID":
						param.Value = SiteComponentID;
						break;
					case "Name":
						param.Value = Name;
						break;


				}
				if (param.Value == null) param.Value = System.DBNull.Value;
			}


		}
	}
}
