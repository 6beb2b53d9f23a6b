/*
 * Maps one row of the UserSettings table to an object whose settings are kept as a raw byte array.
 * CopyRecord loads the columns from a data record, and SetData fills named command parameters from
 * the properties, so both must change together when a column is added.
 */
using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using System.Data;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("UserSettings")]
	public class BELLATORUserSetting : BaseObject 
	{
		#region public Functions
		public BELLATORUserSetting()
		{
			// Each new object gets a fresh GUID string as its key, set through the property so the
			// ID is flagged dirty at once.
			this.ID = System.Guid.NewGuid().ToString();
		}

		#endregion

		#region Fields
		private string _id;
		private string _uID;
		private Byte[] _userSettings=null;

		#endregion

		#region Properties
		[SymKeyField("ID")]
		[SymDataField("ID", "ID","ID", false, 0, Enums.DisplayTypes.Guid)]
		public string ID
		{
			get { return _id; }
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}
		
		[SymUserField("UID")]
		[SymDataField("UID", "UID", "UID", false, 0, Enums.DisplayTypes.Guid, Enums.DisplayEditTypes.Default)]
		public string UID
		{
			get { return _uID; }
			set
			{
				_uID = value;
				SetDirtyFlag("UID");
			}
		}
		
		[SymDataField("UserSettings", "UserSettings", "Settings Xml", false, 3, Enums.DisplayTypes.String)]
		public Byte[] UserSettings
		{
			get
			{
				return _userSettings;
			}
			set
			{
				_userSettings = value;
				SetDirtyFlag("UserSettings");
			}
		}
		#endregion

		#region Base Object Overrides

		public override void CopyRecord(IDataRecord drec)
		{
			// Columns holding DBNull are skipped, so the property keeps its earlier value rather
			// than being set to null; other values must hold the cast type or the cast throws.
			if (drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if (drec["UID"] != System.DBNull.Value) UID = (string)drec["UID"];
			if (drec["UserSettings"] != System.DBNull.Value) UserSettings = (Byte[])drec["UserSettings"];
		}

		public override void SetData (IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				// Parameter names are matched with every '@' removed, so "@UID" and "UID" both map
				// to UID; a parameter that matches no case keeps its value and becomes DBNull only
				// if that value is null.
				string name = param.ParameterName.Replace("@", "");
				switch (name)
				{
					case "ID":
						param.Value = ID;
						break;
					case "UID":
						param.Value = UID;
						break;
					case "UserSettings":
						param.Value = UserSettings;
						break;

				}
				if (param.Value == null)
					param.Value = DBNull.Value;
			}
		}
		#endregion
	}
}
