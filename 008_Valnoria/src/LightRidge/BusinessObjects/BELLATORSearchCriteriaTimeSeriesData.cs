/*
 * Stores one row of the SearchCriteriaTimeSeriesData table: a search criterion ID plus a start and
 * an end date-time, both kept as text. As in the other search criteria rows, CopyRecord fills the
 * properties from a data record, and SetData writes them into parameters matched by name. Every
 * setter calls SetDirtyFlag with its column name, and the constructor assigns a new GUID string as
 * ID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaTimeSeriesData")]
	public class BELLATORSearchCriteriaTimeSeriesData : BaseObject
	{
		private string _id;
		private string _searchCriteriaID;
        /// <summary>
        /// Start and end are held as strings and passed through unchanged; nothing here parses them
        /// or checks that start comes before end.
        /// </summary>
        private string _startDateTime;
        private string _endDateTime;

        public BELLATORSearchCriteriaTimeSeriesData()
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

        [SymDataField("StartDateTime", "StartDateTime", "StartDateTime", false, 1, DisplayTypes.VarChar, DisplayEditTypes.EditBox)]
		public string StartDateTime
		{
			set 
			{
                _startDateTime = value;
                SetDirtyFlag("StartDateTime");
			}
			get
			{
                return _startDateTime;
			}
		}

        [SymDataField("EndDateTime", "EndDateTime", "EndDateTime", false, 1, DisplayTypes.VarChar, DisplayEditTypes.EditBox)]
        public string EndDateTime
        {
            set
            {
                _endDateTime = value;
                SetDirtyFlag("EndDateTime");
            }
            get
            {
                return _endDateTime;
            }
        }

		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != DBNull.Value)
				this.ID = (string)drec["ID"];

			if (drec["SearchCriteriaID"] != DBNull.Value)
                this.SearchCriteriaID = (string)drec["SearchCriteriaID"];

			// The date-time columns are read with a string cast, so the column must come back as
			// text rather than a DateTime value, or the cast throws.
			if (drec["StartDateTime"] != DBNull.Value)
                this.StartDateTime = (string)drec["StartDateTime"];

            if (drec["EndDateTime"] != DBNull.Value)
                this.EndDateTime = (string)drec["EndDateTime"];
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
			
					case "StartDateTime":
						param.Value = this.StartDateTime;
						break;

                    case "EndDateTime":
                        param.Value = this.EndDateTime;
                        break;
				}
                //Used to replace null values with DBNULL
                if (param.Value == null)
                    param.Value = DBNull.Value;
			}
		}
	}
}
