/*
 * Maps one row of SearchCriteriaItemProperties, keyed by a GUID ID. The row ties an item property
 * ID and a UI unit of measure ID to an item under a search criteria. CopyRecord copies each
 * non-DBNull string column in through the setters, and SetData writes the properties out to
 * parameters matched by name. Each setter calls SetDirtyFlag with its field name.
 * BELLATORSearchCriteriaItemProperties groups these rows and looks one up by ItemPropertyID.
 */
using System;
using System.Data;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// This class defined for managing the properties of an item within a search criteria.The class actually holds search criteria id,Item id,item property id and UI UOM id use for
    /// doing crud operations.
    /// </summary>
	[SymDataTable("SearchCriteriaItemProperties")]	
	public class BELLATORSearchCriteriaItemProperty : BaseObject
	{
		/// Standard class code for "BELLATORSearchCriteriaItemProperty"
		
		private string _id;
		private string _searchCriteriaID;
		private string _itemID;
		private string _itemPropertyID;
		private string _uiUomID;
		
		public BELLATORSearchCriteriaItemProperty()
		{
		  // The new GUID string becomes the ID through the setter, so new objects start with the
		  // ID field flagged. CopyRecord replaces it only when the row's ID is not DBNull.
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
		
		[SymDataField("ItemPropertyID", "ItemPropertyID", "ItemPropertyID", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string ItemPropertyID
		{
		  get { return _itemPropertyID; }
		  set { _itemPropertyID = value; SetDirtyFlag("ItemPropertyID"); }
		}
		
		[SymDataField("UIUomID", "UIUomID", "UIUomID", false, 1,  DisplayTypes.HiddenControl, DisplayEditTypes.AllowNulls)]	
		public string UIUomID
		{
		  get { return _uiUomID; }
		  set { _uiUomID = value; SetDirtyFlag("UIUomID"); }
		}
		
		public override void CopyRecord(IDataRecord drec)
        {
		// Each column is checked against DBNull first, and a null column leaves the property
		// unchanged instead of clearing it. A non-string value would make the cast throw
		// InvalidCastException.
		if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
		if(drec["SearchCriteriaID"] != System.DBNull.Value) SearchCriteriaID = (string)drec["SearchCriteriaID"];
		if(drec["ItemID"] != System.DBNull.Value) ItemID = (string)drec["ItemID"];
		if(drec["ItemPropertyID"] != System.DBNull.Value) ItemPropertyID = (string)drec["ItemPropertyID"];
		if(drec["UIUomID"] != System.DBNull.Value) UIUomID = (string)drec["UIUomID"];
        }
		
		public override void SetData(System.Data.IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				string param_name;
				// Removing every "@" lets "@ItemPropertyID" match the case "ItemPropertyID".
				// Matching is case-sensitive.
				param_name = param.ParameterName.Replace("@", "");
				switch (param_name)
				{
				case "ID" :                  param.Value = ID;  break;
				case "SearchCriteriaID" :                  param.Value = SearchCriteriaID;  break;
				case "ItemID" :                  param.Value = ItemID;  break;
				case "ItemPropertyID" :                  param.Value = ItemPropertyID;  break;
				case "UIUomID" :                  param.Value = UIUomID;  break;
				}
				// Runs for every parameter, matched or not, so any null value, including an unset
				// ItemPropertyID, becomes DBNull.Value.
				if(param.Value == null) param.Value = System.DBNull.Value;
			}
		}
		
	}
}
