/*
 * Maps one row of the UIEntities table, four string columns keyed by UIEntitiesID, to and from the
 * database. Each setter stores its value and calls SetDirtyFlag with the property name; none of
 * them passes a prior value to MarkForUpdation. LRRUIEntities indexes these objects by ItemName.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using System.Drawing.Design;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("UIEntities")]
    public class LRRUIEntity : BaseObject
    {
        private string _uiEntityID;
        private string _itemName;
        private string _itemType;
        private string _itemDescription;

        /// <summary>
        /// Leaves all four fields null until they are set or loaded.
        /// </summary>
        public LRRUIEntity()
        {        
        }


        [SymDataField("UIEntitiesID", "UIEntitiesID", "UIEntitiesID", false, 0, DisplayTypes.Default, DisplayEditTypes.Readonly)]
        [SymKeyField("UIEntitiesID")]
        public string UIEntitiesID
        {
            get { return _uiEntityID; }
            set
            {
                _uiEntityID = value;
                SetDirtyFlag("UIEntitiesID");
            }
        }

        /// <summary>
        /// ItemName is the lookup key that LRRUIEntities uses, read when the entity is added to it.
        /// </summary>
        [SymDataField("ItemName", "ItemName", "ItemName", false, 2, DisplayTypes.ForeignKey, DisplayEditTypes.Readonly, Constants.DEFAULT_CTRL_WIDTH)]
        public string ItemName
        {
            get { return _itemName; }
            set
            {
                _itemName = value;
                SetDirtyFlag("ItemName");
            }
        }

        [SymDataField("ItemType", "ItemType", "ItemType", false, 2, DisplayTypes.ForeignKey, DisplayEditTypes.Readonly, Constants.DEFAULT_CTRL_WIDTH)]
        public string ItemType
        {
            get { return _itemType; }
            set
            {
                _itemType = value;
                SetDirtyFlag("ItemType");
            }
        }

        [SymDataField("ItemDescription", "ItemDescription", "ItemDescription", false, 2, DisplayTypes.ForeignKey, DisplayEditTypes.Readonly, Constants.DEFAULT_CTRL_WIDTH)]
        public string ItemDescription
        {
            get { return _itemDescription; }
            set
            {
                _itemDescription = value;
                SetDirtyFlag("ItemDescription");
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Columns holding DBNull are skipped, leaving the field at its prior value, which is
            // null on a new object. Non-null columns are cast to string and must hold strings, and
            // each assignment marks its property dirty.
            if (drec["UIEntitiesID"] != DBNull.Value) UIEntitiesID = (string)drec["UIEntitiesID"];
            if (drec["ItemName"] != DBNull.Value) ItemName = (string)drec["ItemName"];
            if (drec["ItemType"] != DBNull.Value) ItemType = (string)drec["ItemType"];
            if (drec["ItemDescription"] != DBNull.Value) ItemDescription = (string)drec["ItemDescription"];
           
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            string prop;
            foreach (IDataParameter iParam in IParams)
            {
                // Constants.IPARAM is removed from the parameter name before matching the four
                // column names. Any other parameter keeps its existing value, and a null property
                // is assigned as null.
                prop = iParam.ParameterName.Replace(Constants.IPARAM, "");
                switch (prop)
                {
                    case "UIEntitiesID": iParam.Value = UIEntitiesID; break;
                    case "ItemName": iParam.Value = ItemName; break;
                    case "ItemType": iParam.Value = ItemType; break;
                    case "ItemDescription": iParam.Value = ItemDescription; break;
                   
                }

            }
        }
    }
}
