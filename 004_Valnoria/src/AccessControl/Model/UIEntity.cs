/*
 * Defines UIEntity, a screen item record with a generated GUID key and three text fields, and
 * UIEntities, a typed collection of such records. UIEntity loads itself from a data record in
 * CopyRecord and writes its values into command parameters in SetData. Both methods match values
 * by column name. UIEntities keeps a Hashtable from UIEntitiesID to entity. Its ItemAdded handler
 * fills that map, so GetUIEntityFromID can find an entity by key without scanning the list.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using System.Data;

namespace Valnoria.AccessControl.Model
{
	/// <summary>
	/// Collection of UI entities
	/// </summary>
	public class UIEntities : CustomCollection
	{
        // Added map - useful for retrieving entities quickly
        private System.Collections.Hashtable idHash = new System.Collections.Hashtable();
        /// <summary>
        /// Sets the element type and attaches the handler that fills idHash, so every instance maps
        /// its items by ID from construction on.
        /// </summary>
        public UIEntities()
            : base()
        {
            this.ItemType = typeof(UIEntity);
            this.ItemAdded += new System.EventHandler(this.UIEntities_ItemAdded);
        }
        /// <summary>
        /// Hides the base indexer so callers get a UIEntity directly; the getter's cast throws
        /// InvalidCastException if the slot holds any other type.
        /// </summary>
        public new UIEntity this[int index]
        {
            get { return (UIEntity)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>
        /// Hides the base GetChanges and casts its result, which throws if the base returns
        /// something other than UIEntities.
        /// </summary>
        public new UIEntities GetChanges()
        {
            return (UIEntities)base.GetChanges();
        }
        /// <summary>
        /// Hashtable returns null for a missing key, so an unknown id gives null. A null sID makes
        /// the Hashtable throw ArgumentNullException, which the catch also turns into null.
        /// </summary>
        public UIEntity GetUIEntityFromID(string sID)
        {
            try
            {
                return (UIEntity)this.idHash[sID];
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The handler treats the sender as the added item. Only the first entity with a given
        /// UIEntitiesID is mapped: a later one with the same ID stays in the list, but lookups keep
        /// returning the first.
        /// </summary>
        private void UIEntities_ItemAdded(Object sender, System.EventArgs e)
        {
            UIEntity uiEntity = sender as UIEntity;
            if (uiEntity != null && !this.idHash.Contains(uiEntity.UIEntitiesID))
                this.idHash.Add(uiEntity.UIEntitiesID, uiEntity);
        }

    } //end class

    /// <summary>
    /// A UI entity (screen item) whose access can be controlled.
    /// </summary>
    [SymDataTable("UIEntities")]
    public class UIEntity : BaseObject
    {
        /// <summary>
        /// Filled with a new GUID string by the constructor, so a fresh entity already has a key
        /// before any record is loaded.
        /// </summary>
        private string _UIEntitiesID;
        private string _itemName;
        private string _itemType;
        private string _itemDescription;

        public UIEntity()
        {
            _UIEntitiesID = Guid.NewGuid().ToString();
        }

        #region Properties
        [SymKeyField("UIEntitiesID")]    // This attribute maps this property to a primary key field
        [SymDataField("UIEntitiesID", "UIEntitiesID", "UIEntitiesID", false, 0, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE, 0.2)]
        public string UIEntitiesID
        {
            get { return _UIEntitiesID; }
            set 
            { 
                _UIEntitiesID = value;
                SetDirtyFlag("UIEntitiesID");
            }
        }

        [SymDataField("ItemName", "ItemName", "Screen", true, 1, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE, 0.2)]
        public string ItemName
        {
            get { return _itemName; }
            set 
            { 
                _itemName = value;
                SetDirtyFlag("ItemName");
            }
        }

        [SymDataField("ItemType", "ItemType", "Type", true, 2, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE, 0.2)]
        public string ItemType
        {
            get { return _itemType; }
            set 
            { 
                _itemType = value;
                SetDirtyFlag("ItemType");
            }
        }

        [SymDataField("ItemDescription", "ItemDescription", "Description", true, 3, DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE, 0.2)]
        public string ItemDescription
        {
            get { return _itemDescription; }
            set 
            { 
                _itemDescription = value;
                SetDirtyFlag("ItemDescription");
            }
        }

        /// <summary>
        /// Only columns that are not DBNull are assigned, so a null column keeps the current value;
        /// a null UIEntitiesID, for example, leaves the constructor's GUID. Each assignment goes
        /// through the property setter, so SetDirtyFlag is called for every column that had a
        /// value. The string casts throw InvalidCastException if a column holds another type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if(drec["UIEntitiesID"] != DBNull.Value)
            {
                UIEntitiesID = (string)drec["UIEntitiesID"];
            }
            if(drec["ItemName"] != DBNull.Value)
            {
                ItemName =(string)drec["ItemName"];
            }
            if(drec["ItemType"] != DBNull.Value)
            {
                ItemType =(string)drec["ItemType"];
            }
            if(drec["ItemDescription"] != DBNull.Value)
            {
                ItemDescription =(string)drec["ItemDescription"];
            }
        }
        
        public override void SetData(IDataParameterCollection IParams)
        {
            // Loops through the passed in collection and sees if a column name
            // maps to a property name. If it does, sets the value
            string paramname;
            foreach (IDataParameter idp in IParams)
            {
                // Replace strips every '@', so "@ItemName" becomes "ItemName" and matches the case
                // below; the switch compares names case-sensitively.
                paramname = idp.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "UIEntitiesID":
                        idp.Value = UIEntitiesID;
                        break;
                    case "ItemName":
                        idp.Value = ItemName;
                        break;
                    case "ItemType":
                        idp.Value = ItemType;
                        break;
                    case "ItemDescription":
                        idp.Value = ItemDescription;
                        break;
                }
                // Runs for every parameter, matched or not: a null property, or an unmatched
                // parameter that had no value, is sent as DBNull.Value.
                if(idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
        #endregion
    }
}
