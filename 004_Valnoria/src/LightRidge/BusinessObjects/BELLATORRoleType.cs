/*
 * Maps the RoleType table to BELLATORRoleType, a lookup record with an ID, a type name and a
 * description, and collects these records in BELLATORRoleTypes. CopyRecord reads non-null columns
 * into the properties, and SetData writes the properties into parameters named after the columns.
 * BELLATORRoleTypes fills a Hashtable keyed by ID from its ItemAdded handler.
 * getRoleTypeObjectForRoleTypeID reads that map, so a RoleTypeID can be resolved to its type
 * without scanning the list.
 */
using System;
using System.Linq;
using System.Data;
namespace Valnoria.LightRidge.BusinessObjects
{
    using Valnoria.Globals.Enums;
    using Valnoria.BusinessObjects;

    // Put the SymDataTable attribute to specify that all the fields are mapped to corresponding columns
    [SymDataTable("RoleType")]
    public class BELLATORRoleType : BaseObject
    {
        #region private member variables
        private string _iD;
        private string _roleType;
        private string _roleDescription;
        
        
        #endregion

        #region constructor
        /// <summary>
        /// Unlike BELLATORRole, no GUID is generated here: ID stays null until it is set or loaded
        /// from a record.
        /// </summary>
        public BELLATORRoleType()
        {
            
        }
        #endregion


        #region properties public

        [SymDataField("ID", "ID", "ID", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return this._iD;
            }
            set
            {
                this._iD = value;
                SetDirtyFlag("ID");
            }
        }

        [SymDataField("RoleType", "RoleType", "RoleType", false, 0,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string RoleType
        {
            get
            {
                return this._roleType;
            }
            set
            {
                this._roleType = value;
                SetDirtyFlag("RoleType");
            }
        }

        [SymDataField("RoleDescription", "RoleDescription", "RoleDescription", false, 1,
            DisplayTypes.DTY_LABEL, DisplayEditTypes.DET_UNEDITABLE)]
        public string RoleDescription
        {
            get
            {
                return this._roleDescription;
            }
            set
            {
                this._roleDescription = value;
                SetDirtyFlag("RoleDescription");
            }
        }
        #endregion

        /// <summary>
        /// Columns holding DBNull are skipped, so those properties keep their previous values. Each
        /// assignment runs SetDirtyFlag through its setter, and the string casts throw if a column
        /// holds another type.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
            {
                ID = (string)drec["ID"];
            }
            if (drec["RoleType"] != System.DBNull.Value)
            {
                RoleType = (string)drec["RoleType"];
            }
            if (drec["RoleDescription"] != System.DBNull.Value)
            {
                RoleDescription = (string)drec["RoleDescription"];
            }
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            // Loops through the passed in collection and sees if a column name
            // maps to a property name. If it does, sets the value
            string paramname;
            foreach (IDataParameter idp in IParams)
            {
                // Strips every '@', so "@RoleType" becomes "RoleType"; the case labels must match
                // exactly, including letter case.
                paramname = idp.ParameterName.Replace("@", "");
                switch (paramname)
                {
                    case "ID":
                        idp.Value = ID;
                        break;
                    case "RoleType":
                        idp.Value = RoleType;
                        break;
                    case "RoleDescription":
                        idp.Value = RoleDescription;
                        break;

                }
                // Null properties and unmatched parameters that had no value are sent as
                // DBNull.Value.
                if (idp.Value == null)
                    idp.Value = System.DBNull.Value;
            }

        }
    }

    public class BELLATORRoleTypes : CustomCollection
    {
        // Added maps - useful for retrieving entities quickly
        private System.Collections.Hashtable RoleTypeHash = new System.Collections.Hashtable();
        public BELLATORRoleTypes()
            : base()
        {
            this.ItemType = typeof(BELLATORRoleType);
            this.ItemAdded += new System.EventHandler(this.BELLATORRoleTypes_ItemAdded);
        }
        public new BELLATORRoleType this[int index]
        {
            get { return (BELLATORRoleType)base[index]; }
            set { base[index] = value; }
        }
        public new BELLATORRoleTypes GetChanges()
        {
            return (BELLATORRoleTypes)base.GetChanges();
        }
        /// <summary>
        /// Returns null for an unmapped ID; a null ID makes the Hashtable throw
        /// ArgumentNullException, which is caught and returned as null.
        /// </summary>
        public BELLATORRoleType getRoleTypeObjectForRoleTypeID(string sRoleTypeID)
        {
            try
            {
                return (BELLATORRoleType)this.RoleTypeHash[sRoleTypeID];
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The key is read from ID at the moment the type is added, so an ID assigned afterwards is
        /// not reflected in the map. A second type with an already mapped ID stays out of the map.
        /// </summary>
        private void BELLATORRoleTypes_ItemAdded(Object sender, System.EventArgs e)
        {
            BELLATORRoleType roleType = sender as BELLATORRoleType;
            if (!RoleTypeHash.Contains(roleType.ID))
                RoleTypeHash.Add(roleType.ID, roleType);
        }

    }
}
