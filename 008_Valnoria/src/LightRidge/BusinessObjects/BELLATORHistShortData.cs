/*
 * Maps one row of the HistData table onto an object and back. CopyRecord fills the properties from
 * a data record, and SetData fills command parameters from the properties, so both directions use
 * the same column names. The attributes on each property give the column name, key, display
 * settings and the user and time columns used by the base class. The editable string setters pass
 * the previous non-empty value to MarkForUpdation before overwriting it. BELLATORHistShortDatas is
 * a typed collection over these objects.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{

	/// <summary>
	/// Main class for BELLATORHistData
	/// </summary>
	[SymDataTable("HistData")]
	public class BELLATORHistShortData: BaseObject
	{
		/// <summary>
		/// Only _userID and _timeID start as empty strings; the other backing fields start as null.
		/// </summary>
		private string _histTagUID;
		private string _histTag;
		private string _generalDesc;
		private string _equipTag;
		private string _histDesc;
		private string _userID= "";
		private string _timeID= "";

		#region Constructors

		/// <summary>
		/// Constructor - use this to assign a uid and also to do any extra
		/// intialization specific to a new object creation
		/// </summary>
		public BELLATORHistShortData()
		{
			// A new object gets a fresh GUID string as its key, and CopyRecord overwrites it when
			// the object is filled from an existing row.
			HistTagUID = System.Guid.NewGuid().ToString();
		}
		#endregion
		
		#region Properties

		[
		SymKeyField("HistTagUID"),
		SymDataField("HistTagUID", "HistTagUID", "HistTag UID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string HistTagUID 
		{
			get{ return _histTagUID;}
			set
			{
				_histTagUID= value;
			}
		}
		
		[
		SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string HistTag 
		{
			get{ return _histTag;}
			set
			{
				// The old value is reported only when one was already set, so the first assignment
				// is not recorded, including the one CopyRecord makes on a fresh object. A later
				// change from "A" to "B" passes "A" with the current tick count.
				if (_histTag != null && _histTag != "")
				{
					MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTag);
				}
				_histTag= value;
			}
		}
		[
		SymDataField("GeneralDesc", "GeneralDesc", "SID_GENERAL_DESC", true, 2, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string GeneralDesc 
		{
			get{ return _generalDesc;}
			set
			{
				if (_generalDesc != null && _generalDesc != "")
				{
					MarkForUpdation("GeneralDesc", "GeneralDesc", DateTime.Now.Ticks, _generalDesc);
				}
				_generalDesc= value;
			}
		}
		[
		SymDataField("EquipTag", "EquipTag", "SID_EQUIPTAG", true, 3, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string EquipTag 
		{
			get{ return _equipTag;}
			set
			{
				if (_equipTag != null && _equipTag != "")
				{
					MarkForUpdation("EquipTag", "EquipTag", DateTime.Now.Ticks, _equipTag);
				}
				_equipTag= value;
			}
		}
		[
		SymDataField("HistDesc", "HistDesc", "SID_HISTDESC", true, 9, DisplayTypes.TextBox, DisplayEditTypes.Normal, 0.2)
		]
		public string HistDesc 
		{
			get{ return _histDesc;}
			set
			{
				if (_histDesc != null && _histDesc != "")
				{
					MarkForUpdation("HistDesc", "HistDesc", DateTime.Now.Ticks, _histDesc);
				}
				_histDesc= value;
			}
		}
		[
		SymUserField("UID"),
		SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string UserID 
		{
			get{ return _userID;}
			set
			{
				_userID= value;
			}
		}
		[
		SymTimeField("TID"),
		SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string TimeID 
		{
			get{ return _timeID;}
			set
			{
				_timeID= value;
			}
		}
		#endregion

		#region Methods 
		
		/// <summary>
		/// Columns holding DBNull are skipped, so the matching property keeps its earlier value.
		/// Any other value is cast to string, which throws if the column holds another type. Each
		/// assignment goes through the property setter and so takes part in its change tracking.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{

			if (drec["HistTagUID"] != System.DBNull.Value ) HistTagUID = (string) drec["HistTagUID"] ;

			if (drec["HistTag"] != System.DBNull.Value ) HistTag = (string) drec["HistTag"] ;

			if (drec["GeneralDesc"] != System.DBNull.Value ) GeneralDesc = (string) drec["GeneralDesc"] ;

			if (drec["EquipTag"] != System.DBNull.Value ) EquipTag = (string) drec["EquipTag"] ;

			if (drec["HistDesc"] != System.DBNull.Value ) HistDesc = (string) drec["HistDesc"] ;

			if (drec["UID"] != System.DBNull.Value ) UserID = (string) drec["UID"] ;

			if (drec["TID"] != System.DBNull.Value ) TimeID = (string) drec["TID"] ;

		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter iparam in IParams)
			{
				// Every '@' is removed before matching, so "@HistTag" and "HistTag" both receive
				// HistTag. A parameter whose name matches no case, such as UID, keeps the value it
				// already had.
				string strPropName= iparam.ParameterName.Replace("@", "");
				switch (strPropName)
				{
					case "HistTagUID":
						iparam.Value= HistTagUID;
						break;
					case "HistTag":
						iparam.Value= HistTag;
						break;
					case "GeneralDesc":
						iparam.Value= GeneralDesc;
						break;
					case "EquipTag":
						iparam.Value= EquipTag;
						break;
					case "HistDesc":
						iparam.Value= HistDesc;
						break;
					case "TID":
						// The time column is not taken from TimeID. It is stamped with the local
						// time at the moment of writing, as month-day-year text with 24-hour time.
						DateTime dt = DateTime.Now;
						string strdt= dt.ToString("MM-dd-yyyy HH:mm:ss");
						iparam.Value= strdt;
						break;
				}
				
				// Null values are turned into DBNull so the provider sends a database null. This
				// covers properties never set and unmatched parameters that had no value.
				if (iparam.Value == null) iparam.Value = System.DBNull.Value;

			}
		}

		#endregion
	}

	public class BELLATORHistShortDatas: CustomCollection
	{
    public BELLATORHistShortDatas(): base()
		{ base.ItemType = typeof(BELLATORHistShortData); }

    public BELLATORHistShortData this[int index]
		{
			get { return  ((BELLATORHistShortData) base[index]); }
			set { base[index] = value; }
		}

		/// <summary>
		/// Hides the base GetChanges to return the typed collection; the cast holds only when the
		/// base returns an instance of this class.
		/// </summary>
		public new BELLATORHistShortDatas GetChanges()
		{
			return (BELLATORHistShortDatas) base.GetChanges();
		}

	}

}
