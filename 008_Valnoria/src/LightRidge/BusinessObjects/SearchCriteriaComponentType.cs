/*
 * Stores a search criteria ID paired with a component type string as one row of
 * SearchCriteriaComponentTypes, alongside a collection that indexes those rows. The row object
 * reads its three columns from an IDataRecord in CopyRecord and writes them to command parameters
 * in SetData. The collection handles its own ItemAdded event, treating the sender as the added
 * item and filing it in two dictionaries, one keyed by ID and one by ComponentType. The lookup
 * methods read these dictionaries, and ClearCache empties them after clearing the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("SearchCriteriaComponentTypes")]
    public class BELLATORSearchCriteriaComponentType : BaseObject
    {
        #region declarations
        private string _ID;
        private string _SearchCriteriaID;
        private string _ComponentType;
        #endregion

        #region constructors

        /// <summary>
        /// The ID setter runs here, so every new instance carries a GUID and a dirty ID before
        /// CopyRecord or the caller sets anything else.
        /// </summary>
        public BELLATORSearchCriteriaComponentType()
        {
            ID = Guid.NewGuid().ToString();
        }

        #endregion

        #region Properties

        #region [ID (key field)] Property Definition

        [SymDataField("ID", "ID", "SID_ID", false, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _ID; }

            set
            {
                _ID = value;
                SetDirtyFlag("ID");
            }
        }

        #endregion
      
        #region [Search Criteria] Property Definition

        /// <summary>
        /// None of these setters calls MarkForUpdation; changes are recorded only through
        /// SetDirtyFlag.
        /// </summary>
        [SymDataField("SearchCriteriaID", "SearchCriteriaID", "SID_SearchCriteriaID", false, 1,Enums.DisplayTypes.Text,Enums.DisplayEditTypes.Read)]
        public string SearchCriteriaID
        {
            get 
            {
               
                return _SearchCriteriaID; 
            }
            set
            {
                _SearchCriteriaID = value;
                SetDirtyFlag("SearchCriteriaID");
            }
        }

        #endregion

        #region[Component Type] Property Definition

        [SymDataField("ComponentType", "ComponentType", "SID_ComponentType", false, 2, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read)]
        public string ComponentType
        {
            get 
            { 
                return _ComponentType; 
            }
            set
            {
                _ComponentType = value;
                SetDirtyFlag("ComponentType");
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// A DBNull column keeps the constructor's GUID or the earlier value. The casts require the
        /// provider to return strings for all three columns.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
            {
                ID = (string)drec["ID"];
            }

            if (drec["SearchCriteriaID"] != DBNull.Value)
            {
                SearchCriteriaID = (string)drec["SearchCriteriaID"];
            }
            if (drec["ComponentType"] != DBNull.Value)
            {
                ComponentType = (string)drec["ComponentType"];
            }            
        }
       
        /// <summary>
        /// '@' is stripped from each parameter name, unmatched parameters keep their value, and any
        /// null value is replaced by DBNull after the switch.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            string sParaname;

            foreach (IDataParameter iParam in IParams)
            {
                sParaname = iParam.ParameterName.Replace("@", "");

                switch (sParaname)
                {
                    case "ID":
                        iParam.Value = ID;
                        break;

                    case "SearchCriteriaID":
                        iParam.Value = SearchCriteriaID;
                        break;

                    case "ComponentType":
                        iParam.Value = ComponentType;
                        break;                                      

                    default:
                        break;
                }

                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }
        }

        #endregion
    }

    public class BELLATORSearchCriteriaComponentTypes : CustomCollection
    {

        #region declarations
        /// <summary>
        /// These indexes are filled only by the ItemAdded handler. An item whose ID or
        /// ComponentType changes after it was added stays filed under its old keys.
        /// </summary>
        private Dictionary<string, BELLATORSearchCriteriaComponentType> _SearchCriteriaComponentTypesID = new Dictionary<string, BELLATORSearchCriteriaComponentType>();
        private Dictionary<string, BELLATORSearchCriteriaComponentType> _SearchCriteriaComponentTypesName = new Dictionary<string, BELLATORSearchCriteriaComponentType>();
        #endregion

        #region constructors

        /// <summary>
        /// Subscribing to its own ItemAdded lets each added item be indexed as it arrives.
        /// </summary>
        public BELLATORSearchCriteriaComponentTypes()
        {

            ItemType = typeof(BELLATORSearchCriteriaComponentType);
            this.ItemAdded+=new EventHandler(BELLATORSearchCriteriaComponentTypes_ItemAdded);

        }
        #endregion

        #region Properties

        public new BELLATORSearchCriteriaComponentType this[int index]
        {
            get
            {
                return (BELLATORSearchCriteriaComponentType)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

       

        /// <summary>
        /// Each read calls base.GetChanges again and casts the result to this collection type.
        /// </summary>
        public BELLATORSearchCriteriaComponentTypes GetChanges
        {
            get { return (BELLATORSearchCriteriaComponentTypes)base.GetChanges(); }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Returns null for a null ID, where ContainsKey would otherwise throw, and for an ID that
        /// was never added.
        /// </summary>
        public BELLATORSearchCriteriaComponentType GetSearchCriteriaComponentTypesByID(string sID)
        {
            if (sID != null && _SearchCriteriaComponentTypesID.ContainsKey(sID))
            {
                return _SearchCriteriaComponentTypesID[sID];
            }

            return null;
        }

        public BELLATORSearchCriteriaComponentType GetSearchCriteriaComponentTypesByName(string sName)
        {
            if (sName != null && _SearchCriteriaComponentTypesName.ContainsKey(sName))
            {
                return _SearchCriteriaComponentTypesName[sName];
            }

            return null;
        }


        /// <summary>
        /// Items are compared by string equality, so a null searchID selects items whose
        /// SearchCriteriaID is null. The result is a new collection with its own ItemAdded
        /// subscription.
        /// </summary>
        public BELLATORSearchCriteriaComponentTypes FilterCompTypesBySearchCriteriaID(string searchID)
        {
            BELLATORSearchCriteriaComponentTypes c = new BELLATORSearchCriteriaComponentTypes();
            System.Collections.IEnumerator ien = this.GetEnumerator();
            while (ien.MoveNext())
            {
                BELLATORSearchCriteriaComponentType sc = ien.Current as BELLATORSearchCriteriaComponentType;
                if (sc.SearchCriteriaID == searchID)
                {
                    c.Add(sc);
                }
            }
            return c;
        }

        /// <summary>
        /// After this runs, both lookups return null until items are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_SearchCriteriaComponentTypesID != null)
                _SearchCriteriaComponentTypesID.Clear();

            if (_SearchCriteriaComponentTypesName != null)
                _SearchCriteriaComponentTypesName.Clear();
        }

        #endregion

        #region Event Handlers

        public void BELLATORSearchCriteriaComponentTypes_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSearchCriteriaComponentType fn = sender as BELLATORSearchCriteriaComponentType;

            // ID must be non-null when an item is added, because ContainsKey throws on a null key;
            // an item with a null ComponentType is not indexed by name. For duplicates, the first item is kept.
            if(!_SearchCriteriaComponentTypesID.ContainsKey(fn.ID))
            _SearchCriteriaComponentTypesID.Add(fn.ID, fn);
            // Example: items with IDs a1 and b2 that share the type Pump are both found by ID, but
            // a lookup by the name Pump returns the a1 item.
            if(fn.ComponentType != null && !_SearchCriteriaComponentTypesName.ContainsKey(fn.ComponentType))
            _SearchCriteriaComponentTypesName.Add(fn.ComponentType, fn);

        }
        #endregion
    }
}
