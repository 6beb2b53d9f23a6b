/*
 * Represents one row of the SearchCriteriaPropertyTypes table, tying a search criterion ID to a
 * property type, with all three columns held as strings. Rows are read in through CopyRecord and
 * written out through SetData, which fills command parameters by name. Each property setter calls
 * SetDirtyFlag with its column name, so values loaded by CopyRecord pass through that call too. A
 * new object starts with a fresh GUID string as its ID, which CopyRecord overwrites when the row
 * has a non-null ID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("SearchCriteriaPropertyTypes")]
	public class BELLATORSearchCriteriaPropertyType : BaseObject
	{
		private string _id;
		private string _searchCriteriaID;
		private string _propertyTypeID;

		public BELLATORSearchCriteriaPropertyType()
		{
			this.ID = Guid.NewGuid().ToString();
		}

		[SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.VarChar, DisplayEditTypes.NoControl)]
		[SymKeyField("ID")]
		public string ID
		{
			set 
			{
				_id = value;
				SetDirtyFlag("ID");
			}
			get
			{
				return _id;
			}
		}

		[SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", false, 0, DisplayTypes.Text, DisplayEditTypes.EditBox)]
		[SymForeignKeyField("SearchCriteriaID", typeof(BELLATORSearchCriterias), "Name", "ID")]
		public string SearchCriteriaID
		{
			set 
			{
				_searchCriteriaID = value;
				SetDirtyFlag("SearchCriteriaID");
			}
			get
			{
				return _searchCriteriaID;
			}
		}

		/// <summary>
		/// Backed by _propertyTypeID but stored in the PropertyType column, which is also the
		/// parameter name SetData matches.
		/// </summary>
		[SymForeignKeyField("PropertyType", typeof(BELLATORPropertyTypes), "PropertyType", "ID")]
		[SymDataField("PropertyType", "PropertyType", "PropertyType", false, 1, DisplayTypes.Text, DisplayEditTypes.EditBox)]
		public string PropertyType
		{
			set 
			{
				_propertyTypeID = value;
				SetDirtyFlag("PropertyType");
			}
			get
			{
				return _propertyTypeID;
			}
		}

		/// <summary>
		/// Null columns are skipped, so the object keeps its earlier value, such as the
		/// constructor's GUID for ID.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != DBNull.Value)
				this.ID = (string)drec["ID"];

			if (drec["SearchCriteriaID"] != DBNull.Value)
                this.SearchCriteriaID = (string)drec["SearchCriteriaID"];

			if (drec["PropertyType"] != DBNull.Value)
                this.PropertyType = (string)drec["PropertyType"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
                string sParam = param.ParameterName.Replace("@", "");
                switch (sParam)
				{
					case "ID":
						param.Value = this.ID;
						break;
			
					case "SearchCriteriaID":
						param.Value = this.SearchCriteriaID;
						break;
			
					case "PropertyType":
						param.Value = this.PropertyType;
						break;
				}
                //Used to replace null values with DBNULL
                if (param.Value == null)
                    param.Value = DBNull.Value;
			}
		}
	}
}
