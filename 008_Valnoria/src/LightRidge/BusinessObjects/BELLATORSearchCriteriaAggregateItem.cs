using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Links one aggregate item to a search criteria row in SearchCriteriaAggregateitems.
    /// </summary>
    [SymDataTable("SearchCriteriaAggregateitems")]
    public class BELLATORSearchCriteriaAggregateItem : BaseObject
    {
        #region constructors
        /// <summary>
        /// initializes a new instance of this class with a new unique ID.
        /// </summary>
        public BELLATORSearchCriteriaAggregateItem()
        {
            // New rows get a GUID key. CopyRecord replaces it when loading.
            ID = Guid.NewGuid().ToString();
        }
        #endregion

        #region fields
        private string _id;
        private string _searchCriteriaID;
        private string _aggregateItemID;
        private string _source;
        #endregion

        #region properties

        /// <summary>
        /// gets or sets the ID value depending the state of record.
        /// try any valdation code here for ID field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }

            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// gets or sets the SearchCriteriaID value depending the state of record.
        /// try any valdation code here for SearchCriteriaID field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("SearchCriteriaID", "SearchCriteriaID", "SearchCriteriaID", false, 0, Enums.DisplayTypes.ForeignKeyValue, Enums.DisplayEditTypes.Edit)]
        [SymForeignKeyField("SearchCriteriaID", typeof(BELLATORSearchCriterias), "Name", "ID")]
        public string SearchCriteriaID
        {
            get { return _searchCriteriaID; }

            set
            {
                _searchCriteriaID = value;
                SetDirtyFlag("SearchCriteriaID");
            }
        }

        /// <summary>
        /// gets or sets the AggregateItemID value depending the state of record.
        /// try any valdation code here for AggregateItemID field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("AggregateItemID", "AggregateItemID", "AggregateItemID", false, 1, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string AggregateItemID
        {
            get
            {
                return _aggregateItemID;
            }
            set
            {
                _aggregateItemID = value;
                SetDirtyFlag("AggregateItemID");
            }
        }

        /// <summary>
        /// gets or sets the Source value depending the state of record.
        /// try any valdation code here for Source field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("Source", "Source", "SID_SOURCE", true, 2, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit)]
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                // The old source is recorded only when a non-empty one existed, so the first
                // assignment marks nothing.
                if (_source != null && _source != "")
                {
                    MarkForUpdation("Source", "Source", DateTime.Now.Ticks, _source);
                }
                _source = value;
                SetDirtyFlag("Source");
            }
        }
        #endregion

        /// <summary>
        /// CopyRecord method copied to actual property value from the data record.
        /// </summary>
        /// <param name="drec">datarecord</param>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["SearchCriteriaID"] != System.DBNull.Value)
                SearchCriteriaID = (string)drec["SearchCriteriaID"];

            if (drec["AggregateItemID"] != System.DBNull.Value)
                AggregateItemID = (string)drec["AggregateItemID"];

            if (drec["Source"] != System.DBNull.Value)
                Source = (string)drec["Source"];
        }
        /// <summary>
        /// Set the field values as per data base sequence so as helpful for synchronzing with the database while upadation.
        /// </summary>
        /// <param name="IParams">IDataParametersCollection reference where as iDataparameter presents each field value.</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            string sParaname;
            foreach (IDataParameter iParam in IParams)
            {
                // A leading "@" is removed so parameter names match with or without the prefix.
                sParaname = iParam.ParameterName.Replace("@", "");
                switch (sParaname)
                {
                    case "ID":
                        iParam.Value = ID;
                        break;

                    case "SearchCriteriaID":
                        iParam.Value = SearchCriteriaID;
                        break;

                    case "AggregateItemID":
                        iParam.Value = AggregateItemID;
                        break;

                    case "Source":
                        iParam.Value = Source;
                        break;

                    default:
                        break;
                }

                // Unmatched parameters left null, and null properties, are sent as DBNull.
                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }
        }
    }
    /// <summary>
    /// A typed collection of aggregate item links.
    /// </summary>
    public class BELLATORSearchCriteriaAggregateItems : CustomCollection
    {
        public BELLATORSearchCriteriaAggregateItems()
        {
            ItemType = typeof(BELLATORSearchCriteriaAggregateItem);
        }
        public new BELLATORSearchCriteriaAggregateItem this[int index]
        {
            get
            {
                return (BELLATORSearchCriteriaAggregateItem)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        /// <summary>
        /// Hides the base GetChanges to return the typed collection. The cast assumes the base
        /// returns an instance of this type.
        /// </summary>
        public new BELLATORSearchCriteriaAggregateItems GetChanges()
        {
            return (BELLATORSearchCriteriaAggregateItems)base.GetChanges();
        }
        /// <summary>
        /// Returns a new collection holding the same item instances, not copies, so edits made
        /// through the result affect this collection's items.
        /// </summary>
        public BELLATORSearchCriteriaAggregateItems FilterAggregateItemsBySearchCriteriaID(string searchID)
        {
            BELLATORSearchCriteriaAggregateItems filterSearchCriteriaAggregateItems = new BELLATORSearchCriteriaAggregateItems();
            System.Collections.IEnumerator SearchCriteriaAggregateItemIEnums = this.GetEnumerator();
            while (SearchCriteriaAggregateItemIEnums.MoveNext())
            {
                BELLATORSearchCriteriaAggregateItem SearchCriteriaAggItem = SearchCriteriaAggregateItemIEnums.Current as BELLATORSearchCriteriaAggregateItem;
                // Matching is exact and case-sensitive. A null searchID matches only items whose
                // SearchCriteriaID is null. With no matches, an empty collection is returned.
                if (SearchCriteriaAggItem.SearchCriteriaID == searchID)
                {
                    filterSearchCriteriaAggregateItems.Add(SearchCriteriaAggItem);
                }
            }
            return filterSearchCriteriaAggregateItems;
        }
    }
}
