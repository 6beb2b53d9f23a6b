/*
 * Maps rows of the IndicesUsage table. Each usage links to a cross-reference by IndicesXRefID and
 * holds a parameter, a value, a description and a unit of measure chosen by type and unit. The
 * UOMTypeID property reads and writes the column named UOMType, and the UOM attributes tie the
 * unit choice to the selected type. Only Description, UOMTypeID and UOM flag themselves dirty, and
 * only the two unit setters pass old values to MarkForUpdation. The typed collection filters
 * usages by cross-reference ID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{

	/// <summary>
	/// Main class for BELLATORIndicesUsage
	/// </summary>
	[SymDataTable("IndicesUsage")]
	public class BELLATORIndicesUsage: BaseObject
	{
		#region Constructors

		/// <summary>
		/// Constructor - use this to assign a uid and also to do any extra
		/// intialization specific to a new object creation
		/// </summary>
		public BELLATORIndicesUsage()
		{
			// The id property is hardcoded since we have only one primary key
			ID = System.Guid.NewGuid().ToString();
		}
		#endregion
		
		#region Properties

		/// <summary>
		/// Key field, filled with a GUID string by the constructor and replaced by CopyRecord when
		/// loading.
		/// </summary>
		private string _id;
		[
		SymKeyField("ID"),
		SymDataField("ID", "ID", "ID", false, 1, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string ID 
		{
			get{ return _id;}
			set
			{
				_id= value;
			}
		}
		
		/// <summary>
		/// Groups usages under one cross-reference and is the value GetUsagesFromIndexRefID
		/// compares. Its setter does no change tracking.
		/// </summary>
		private string _indicesXRefID;
		[
		SymDataField("IndicesXRefID", "IndicesXRefID", "IndicesXRefID", false, 2, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string IndicesXRefID 
		{
			get{ return _indicesXRefID;}
			set
			{
				_indicesXRefID= value;
			}
		}
		
		/// <summary>
		/// UsageParameter and UsageValue have plain setters, so changes to them are neither flagged
		/// dirty nor reported to MarkForUpdation.
		/// </summary>
		private string _usageParameter;
		[
		SymDataField("UsageParameter", "UsageParameter", "SID_USAGE_PARAM", true, 3, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public string UsageParameter 
		{
			get{ return _usageParameter;}
			set
			{
				_usageParameter= value;
			}
		}
		
		private string _usageValue;
		[
		SymDataField("UsageValue", "UsageValue", "SID_USAGE_VALUE", true, 4, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public string UsageValue 
		{
			get{ return _usageValue;}
			set
			{
				_usageValue= value;
			}
		}
		
		private string _description;
		[
		SymDataField("Description", "Description", "SID_DESCRIPTION", true, 5, DisplayTypes.TextBox, DisplayEditTypes.Normal)
		]
		public string Description 
		{
			get{ return _description;}
			set
			{
				// Description is flagged dirty but no old value is reported.
				_description= value;
				SetDirtyFlag("Description");
			}
		}

		private string _uomTypeID;
		/// <summary>
		/// The data field name "UOMType" differs from the property name, and SetDirtyFlag,
		/// MarkForUpdation, CopyRecord and SetData all use "UOMType". Renaming either side has to
		/// keep these in step.
		/// </summary>
		[
		SymDataField("UOMType", "UOMTypeID", "SID_UOMTYPE", true, 6, DisplayTypes.DropDownList, DisplayEditTypes.Normal),
		SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID") 
		]
		public string UOMTypeID 
		{
			get{ return _uomTypeID;}
			set
			{
				if (_uomTypeID != null && _uomTypeID != "")
				{
					MarkForUpdation("UOMType", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
				}
				_uomTypeID= value;
				SetDirtyFlag("UOMType");
			}
		}

		private string _uom;
		/// <summary>
		/// The attributes name LRRUOMs with its Name and ID columns and refer to UOMTypeID, which
		/// ties the unit chosen here to the unit type chosen above.
		/// </summary>
		[
		SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID"),
		SymDataField("UOM", "UOM", "SID_UOM", true, 7, DisplayTypes.DropDownList, DisplayEditTypes.Normal),
		SymForeignKeyField("UOM", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true) 
		]
		public string UOM 
		{
			get{ return _uom;}
			set
			{
				if (_uom != null && _uom != "")
				{
					MarkForUpdation("UOM", "UOM", DateTime.Now.Ticks, _uom);
				}
				_uom= value;
				SetDirtyFlag("UOM");
			}
		}

		/// <summary>
		/// Starts as an empty string. CopyRecord reads it from the UID column, but SetData has no
		/// UID case.
		/// </summary>
		private string _userID= "";
		[
		SymUserField("UID"),
		SymDataField("UID", "UserID", "User ID", false, 8, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
		]
		public string UserID 
		{
			get{ return _userID;}
			set
			{
				_userID= value;
			}
		}
		private string _timeID= "";
		[
		SymTimeField("TID"),
		SymDataField("TID", "TimeID", "Time ID", false, 9, DisplayTypes.TextBox, DisplayEditTypes.ReadOnly)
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
		/// DBNull columns are skipped and leave the property unchanged; other values are cast to
		/// string, which throws if a column holds another type. Note that the UOMType column feeds
		/// the UOMTypeID property.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value ) ID = (string) drec["ID"] ;

			if (drec["IndicesXRefID"] != System.DBNull.Value ) IndicesXRefID = (string) drec["IndicesXRefID"] ;

			if (drec["UsageParameter"] != System.DBNull.Value ) UsageParameter = (string) drec["UsageParameter"] ;

			if (drec["UsageValue"] != System.DBNull.Value ) UsageValue = (string) drec["UsageValue"] ;

			if (drec["Description"] != System.DBNull.Value ) Description = (string) drec["Description"] ;

			if (drec["UOMType"] != System.DBNull.Value ) UOMTypeID = (string) drec["UOMType"] ;

			if (drec["UOM"] != System.DBNull.Value ) UOM = (string) drec["UOM"] ;

			if (drec["UID"] != System.DBNull.Value ) UserID = (string) drec["UID"] ;

			if (drec["TID"] != System.DBNull.Value ) TimeID = (string) drec["TID"] ;

		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter iparam in IParams)
			{
				// '@' is stripped from each parameter name before matching, so "@UOMType" fills
				// from UOMTypeID.
				string strPropName= iparam.ParameterName.Replace("@", "");
				switch (strPropName)
				{
					case "ID":
						iparam.Value= ID;
						break;
					case "IndicesXRefID":
						iparam.Value= IndicesXRefID;
						break;
					case "UsageParameter":
						iparam.Value= UsageParameter;
						break;
					case "UsageValue":
						iparam.Value= UsageValue;
						break;
					case "Description":
						iparam.Value= Description;
						break;
					case "UOMType":
						iparam.Value= UOMTypeID;
						break;
					case "UOM":
						iparam.Value= UOM;
						break;
					case "TID":
						// TID is stamped with the local time at write time, as month-day-year text
						// with 24-hour time, rather than taken from TimeID.
						DateTime dt = DateTime.Now;
						string strdt= dt.ToString("MM-dd-yyyy HH:mm:ss");
						iparam.Value= strdt;
						break;
				}
				
				// Null values, including unset properties and unmatched parameters such as UID,
				// are sent as DBNull.
				if (iparam.Value == null) iparam.Value = System.DBNull.Value;

			}
		}

		#endregion
	}

	public class BELLATORIndicesUsages: CustomCollection
	{
    public BELLATORIndicesUsages(): base()
		{ base.ItemType = typeof(BELLATORIndicesUsage); }

    public BELLATORIndicesUsage this[int index]
		{
			get { return  ((BELLATORIndicesUsage) base[index]); }
			set { base[index] = value; }
		}

		public new BELLATORIndicesUsages GetChanges()
		{
			return (BELLATORIndicesUsages) base.GetChanges();
		}

        /// <summary>
        /// Walks every usage and keeps those whose IndicesXRefID equals indexrefid by
        /// case-sensitive string equality. A null argument matches usages with a null
        /// IndicesXRefID, and an empty collection is returned when nothing matches.
        /// </summary>
        public BELLATORIndicesUsages GetUsagesFromIndexRefID(string indexrefid)
        {
            BELLATORIndicesUsages returnUsages = new BELLATORIndicesUsages();
            foreach (BELLATORIndicesUsage usage in this)
            {
                if (usage.IndicesXRefID == indexrefid)
                {
                    returnUsages.Add(usage);
                }
            }
            return returnUsages;
        }

	}
}
