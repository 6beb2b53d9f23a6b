using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// BELLATORConnecitonType class.
    /// </summary>
    /// <remarks>The class object for the database table ConnectionType.</remarks>
    [SymDataTable("ConnectionType")]
    public class BELLATORConnectionType : BaseObject
    {
        /// <summary>
        /// The key starts as a new GUID string. The ID setter does not call SetDirtyFlag, so
        /// changing the key alone does not mark the record dirty.
        /// </summary>
        public BELLATORConnectionType()
            : base()
        {
            ID = Guid.NewGuid().ToString();
        }

        string _id;
        /// <summary>
        /// ID property.
        /// </summary>
        [SymKeyField("ID"),SymDataField("ID", "ID", "ID", false, 0, Globals.Enums.DisplayTypes.SHOW ,Globals.Enums.DisplayEditTypes.editable, 0.2)]
        public string ID
        {
            get { return _id; }
            set { _id = value;}
        }

        string _connectionType;
        [SymDataField("ConnectionType", "ConnectionType", "SID_CONNECTION_TYPE", true, 1, 0, Globals.Enums.DisplayEditTypes.editable, 0.2)]
        public string ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; SetDirtyFlag("ConnectionType"); }
        }

 
        string  _description;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, 0, Globals.Enums.DisplayEditTypes.editable, 0.2)]
        public string Description
        {
            get { return _description; }
            set { _description = value; SetDirtyFlag("Description"); }
        }
       

        
        string _userID = "";
        /// <summary>
        /// UserID Property.
        /// </summary>
        [SymUserField("UID"),SymDataField("UID", "UserID", "User ID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        string _timeID = "";
        /// <summary>
        /// TimeID Property.
        /// </summary>
        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }

        /// <summary>
        /// Shallow copy of Database object
        /// </summary>
        /// <param name="drec">IDataReader with generic data.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            //populate the properties to object here
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            // Null columns leave the property unchanged. The cast requires string-typed columns.
            if (drec["ConnectionType"] != DBNull.Value) ConnectionType = (string)drec["ConnectionType"];
            if (drec["Description"] != DBNull.Value) Description = (string)drec["Description"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// New Method which replaces ToInsertString/ToSelectString/ToUpdateString.
        /// It sets the IParameterDataCollection Values passed for every property with the actual values. This method
        /// can be used in Create/Insert, Read/Select, Update and Remove/Delete.
        /// </summary>
        /// <param name="IParams">IParamterDataCollection specific to Database Provider (TypeName attribute of SymDatabaseConnection 
        /// attribute).Populated IDataParameter properties received accoring to the SymDataField attribute metadata of the property.
        /// Value must be set accordingly on each IDataParameter IDataParameter.Value = value</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                // UID has no case, so a UID parameter keeps its existing value, or DBNull if that
                // was null.
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID": param.Value = ID; break;
                    case "ConnectionType": param.Value = ConnectionType; break;
                    case "Description": param.Value = Description; break;
                    // TID is always stamped with the current local time as MM-dd-yyyy HH:mm:ss
                    // rather than taken from TimeID.
                    case "TID": DateTime dt = new DateTime(); dt = System.DateTime.Now; string dtStr = dt.ToString("MM-dd-yyyy HH:mm:ss"); param.Value = dtStr; break;
                }

                // Null values are converted to DBNull.Value so the provider sends SQL NULL.
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Collection class of type BELLATORConnectionType.
    /// </summary>
    public class BELLATORConnectionTypes : CustomCollection
    {
        /// <summary>
        /// Maps ID to item and is filled only through ItemAdded, so an ID changed after adding is
        /// not re-keyed.
        /// </summary>
        Dictionary<string, BELLATORConnectionType> ConnectionTypeDict = new Dictionary<string, BELLATORConnectionType>();
        public BELLATORConnectionTypes()
            : base()
        {
            ItemType = typeof(BELLATORConnectionType);
            this.ItemAdded += new EventHandler(BELLATORConnectionTypes_ItemAdded);
            
        }

        private void BELLATORConnectionTypes_ItemAdded(object sender, EventArgs e)
        {
            BELLATORConnectionType confType = sender as BELLATORConnectionType;
            // The first item added with a given ID wins, and later duplicates are ignored rather
            // than throwing. A null ID would throw from ContainsKey.
            if (!ConnectionTypeDict.ContainsKey(confType.ID)) ConnectionTypeDict.Add(confType.ID, confType);
        }

        public BELLATORConnectionType this[int index]
        {
            get { return (BELLATORConnectionType)(base[index]); }
            set { base[index] = value; }
        }

        /// <summary>
        /// This method should be used to get only the updated observations session created, 
        /// so that they can be pushed to the database on save.
        /// </summary>
        /// <returns></returns>
        public BELLATORConnectionTypes GetChanges()
        {
            return ((BELLATORConnectionTypes)base.GetChanges());
        }

        /// <summary>
        /// GetConnectionTypeFromID.
        /// </summary>
        /// <param name="connectionTypeID"></param>
        /// <returns></returns>
        public BELLATORConnectionType GetConnectionTypeFromID(string connectionTypeID)
        {
            BELLATORConnectionType conInfo;
            // A null ID returns null instead of letting TryGetValue throw. Only items added after
            // construction through ItemAdded can be found here.
            if (connectionTypeID != null && ConnectionTypeDict.TryGetValue(connectionTypeID, out conInfo) && conInfo != null)
            {
                return conInfo;
            }
            return null;
        }
    }
}
