/*
 * Maps one row of the SearchCriteriaGroupPropertiesUIUOM table, identified by a GUID ID.
 * CopyRecord loads each column that is not DBNull through the property setters. SetData fills
 * command parameters whose names, once "@" is removed, equal the property names. Every setter
 * passes its field name to SetDirtyFlag, so both loading and editing mark fields. The companion
 * collection finds a row by matching ItemID, QualifierID and PropertyType together and reads its
 * UIUomID.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// This class defined for managing the UI unit of measure of an item property within a search criteria.The class actually holds search criteria id,Item id,qualifer id,property type and UI UOM id use for
    /// doing crud operations.
    /// </summary>
	[SymDataTable("SearchCriteriaGroupPropertiesUIUOM")]	
	public class BELLATORSearchCriteriaItemGroupPropertiesUIUOM : BaseObject
	{
		/// Standard class code for "BELLATORSearchCriteriaItemGroupPropertiesUIUOM"
		
		private string _id;
		private string _searchCriteriaID;
		private string _itemID;
		private string _qualifierID;
		
		private string _propertyType;
		private string _uiUomID;
		
		public BELLATORSearchCriteriaItemGroupPropertiesUIUOM()
		{
		  // The GUID key is set through the setter, so SetDirtyFlag("ID") runs at construction. A
		  // non-null ID loaded from a row replaces it.
		  ID = Guid.NewGuid().ToString();
		}
		
		[SymDataField("ID", "ID", "ID", false, 0,  DisplayTypes.HiddenControl, DisplayEditTypes.Hidden)]	
		[SymKeyField("ID")]
		public string ID
		{
		  get { return _id; }
		  set { _id = value; SetDirtyFlag("ID"); }
		}
		
		[SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", false, 0,  DisplayTypes.ComboControl , DisplayEditTypes.AllowNulls)]
		[SymForeignKeyField("SearchCriteriaID", typeof(BELLATORSearchCriterias), "Name", "ID")]
		public string SearchCriteriaID
		{
		  get { return _searchCriteriaID; }
		  set { _searchCriteriaID = value; SetDirtyFlag("SearchCriteriaID"); }
		}
		
		[SymDataField("ItemID", "ItemID", "ItemID", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string ItemID
		{
		  get { return _itemID; }
		  set { _itemID = value; SetDirtyFlag("ItemID"); }
		}
		
		[SymDataField("QualifierID", "QualifierID", "QualifierID", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string QualifierID
		{
		  get { return _qualifierID; }
		  set { _qualifierID = value; SetDirtyFlag("QualifierID"); }
		}
		
		[SymDataField("PropertyType", "PropertyType", "PropertyType", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string PropertyType
		{
		  get { return _propertyType; }
		  set { _propertyType = value; SetDirtyFlag("PropertyType"); }
		}
		
		[SymDataField("UIUomID", "UIUomID", "UIUomID", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string UIUomID
		{
		  get { return _uiUomID; }
		  set { _uiUomID = value; SetDirtyFlag("UIUomID"); }
		}
		
		public override void CopyRecord(IDataRecord drec)
        {
		// Only non-DBNull columns are copied. A null QualifierID or PropertyType in the row leaves
		// the property's earlier value, which is null on a new object. Each non-null column must
		// be a string or the cast throws.
		if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
		if(drec["SearchCriteriaID"] != System.DBNull.Value) SearchCriteriaID = (string)drec["SearchCriteriaID"];
		if(drec["ItemID"] != System.DBNull.Value) ItemID = (string)drec["ItemID"];
		if(drec["QualifierID"] != System.DBNull.Value) QualifierID = (string)drec["QualifierID"];
		if(drec["PropertyType"] != System.DBNull.Value) PropertyType = (string)drec["PropertyType"];
		if(drec["UIUomID"] != System.DBNull.Value) UIUomID = (string)drec["UIUomID"];
        }
		
		public override void SetData(System.Data.IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				string param_name;
				// Every "@" is stripped, so "@UIUomID" matches the case "UIUomID". Matching is
				// case-sensitive, so a parameter named "@UiUomId" matches no case and keeps its
				// existing value.
				param_name = param.ParameterName.Replace("@", "");
				switch (param_name)
				{
				case "ID" :                  param.Value = ID;  break;
				case "SearchCriteriaID" :                  param.Value = SearchCriteriaID;  break;
				case "ItemID" :                  param.Value = ItemID;  break;
				case "QualifierID" :                  param.Value = QualifierID;  break;
				case "PropertyType" :                  param.Value = PropertyType;  break;
				case "UIUomID" :                  param.Value = UIUomID;  break;
				}
				// Applied to every parameter after the switch, so a property that was never set,
				// such as QualifierID, is given DBNull.Value instead of null.
				if(param.Value == null) param.Value = System.DBNull.Value;
			}
		}
		
	}
}
