/*
 * Holds one row of the SearchCriteriaQualifier table, linking a search criterion ID to a qualifier
 * ID. The constructor gives each instance a new GUID string as its key, and the setters record
 * changed columns through SetDirtyFlag. CopyRecord loads the columns from a data record, and
 * SetData copies them back into command parameters. The foreign key attributes tie the two link
 * columns to the BELLATORSearchCriterias and BELLATORQualifiers lists.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaQualifier")]
	public class BELLATORSearchCriteriaQualifier : BaseObject
	{
		private string _id;
		private string _searchCriteriaID;
		private string _QualifierID;

        public BELLATORSearchCriteriaQualifier()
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

		[SymForeignKeyField("QualifierID", typeof(BELLATORQualifiers), "Name", "QualifierID")]
		[SymDataField("QualifierID", "QualifierID", "QualifierID", false, 1, DisplayTypes.Text, DisplayEditTypes.EditBox)]
		public string QualifierID
		{
			set 
			{
				_QualifierID = value;
				SetDirtyFlag("QualifierID");
			}
			get
			{
				return _QualifierID;
			}
		}

		/// <summary>
		/// Each column is cast straight to string, so a non-null value of another type throws
		/// InvalidCastException; DBNull columns leave the property unchanged.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != DBNull.Value)
				this.ID = (string)drec["ID"];

			if (drec["SearchCriteriaID"] != DBNull.Value)
                this.SearchCriteriaID = (string)drec["SearchCriteriaID"];

			if (drec["QualifierID"] != DBNull.Value)
                this.QualifierID = (string)drec["QualifierID"];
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
			
					case "QualifierID":
						param.Value = this.QualifierID;
						break;
				}
                //Used to replace null values with DBNULL
                if (param.Value == null)
                    param.Value = DBNull.Value;
			}
		}
        

	}
}
