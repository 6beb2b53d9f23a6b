/*
 * Maps one row of the Actions table to an object and back. CopyRecord fills the properties from a
 * data record, and SetData writes them into command parameters matched by name. Setters report
 * each change to the base class through SetDirtyFlag, and Description also passes its previous
 * value to MarkForUpdation. BELLATORActions is the typed list the base collection fills with these
 * objects.
 */
using System;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using System.Data;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("Actions")]
    public class BELLATORAction : BaseObject
    {
        /// <summary>
        /// Key value: the constructor sets it to a new GUID string, and CopyRecord replaces that
        /// only when the row's ID column is not DBNull.
        /// </summary>
        private string _id;
        [SymDataField("ID", "ID", "ID", false, 0, DisplayTypes.None, DisplayEditTypes.None, 0.2)]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value; SetDirtyFlag("ID"); }
        }

        private string _type;
        [SymDataField("Type", "Type", "Actions", false, 0, DisplayTypes.None, DisplayEditTypes.TxtBoxEdit, 0.2)]
        public string Type
        {
            get { return _type; }
            set { _type = value; SetDirtyFlag("Type"); }
        }

        private string _description;
        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, DisplayTypes.None, DisplayEditTypes.TxtBoxEdit, 0.2)]
        public string Description
        {
            get { return _description; }
            set 
            {
                // MarkForUpdation is called only when a non-empty earlier value exists, so the
                // first assignment from null is not recorded. It must run before the field is
                // overwritten, or the old value would be lost.
                if (_description != "" && _description!=null)
                {
                    MarkForUpdation("Description", "Description", DateTime.Now.Ticks, _description);
                }
                _description = value; 
                SetDirtyFlag("Description"); 
            }
        }
            
        /// <summary>
        /// UserID and TimeID start as "" and, unlike the other properties, never call SetDirtyFlag.
        /// </summary>
        private string _userID = "";
        [SymUserField("UID")]
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _timeID = "";
        [SymTimeField("TID")]
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }
             
        public BELLATORAction()
        {
            ID = System.Guid.NewGuid().ToString();
        }
       
        /// <summary>
        /// A DBNull column leaves the property unchanged, so a null ID keeps the constructor's
        /// GUID. Values go through the setters, so loading a row also raises dirty flags and
        /// MarkForUpdation.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];
            if (drec["Type"] != System.DBNull.Value)
                Type = (string)drec["Type"];
            if (drec["Description"] != System.DBNull.Value)
                Description = (string)drec["Description"];           
            if (drec["UID"] != System.DBNull.Value)
                UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value)
                TimeID = (string)drec["TID"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter oParam in IParams)
            {
                // Every "@" is removed, so "@Type" and "Type" both match the case labels below.
                string columnName = oParam.ParameterName.Replace("@", "");

                // A parameter with no case here, such as UID, keeps whatever value it already had.
                switch (columnName)
                {
                    case "ID":
                        oParam.Value = ID;
                        break;
                    case "Type":
                        oParam.Value = Type;
                        break;
                    case "Description":
                        oParam.Value = Description;
                        break;                   
                    case "TID":
                        // TID is filled with the current local time, formatted as text with a
                        // 24-hour clock, not with the TimeID property.
                        DateTime dtNow = DateTime.Now;
                        string strDtNow = dtNow.ToString("MM-dd-yyyy HH:mm:ss");
                        oParam.Value = strDtNow;
                        break;
                }

                // Null is turned into DBNull so the provider sends a database NULL and not a
                // missing value.
                if (oParam.Value == null)
                    oParam.Value = System.DBNull.Value;
            }
        }
    }

    public class BELLATORActions : CustomCollection
    {
        public BELLATORActions()
        {
            // ItemType tells the base collection which element type to create and hold.
            ItemType = typeof(BELLATORAction);
        }
        public BELLATORAction this[int index]
        {
            get
            {
                // This is a cast, so an element of another type throws InvalidCastException here.
                return (BELLATORAction)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }
        public BELLATORActions GetChanges()
        {
            return (BELLATORActions)base.GetChanges();
        }
    }
}
