/*
 * Maps rows of MultiAttributeTrends to objects that hold a template ID, a name and a serialized
 * trend blob, and keeps them in a collection that can be searched by ID. CopyRecord fills the
 * fields from a data record, and SetData writes them to command parameters while stamping TID with
 * the current time. The collection listens to its own ItemAdded event and indexes each reported
 * item by ID in a dictionary, which GetMultiTrendFromID reads.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Represents a record from a table.
    /// </summary>
    [SymDataTable("MultiAttributeTrends")]
    public class BELLATORMultiAttributeTrendInfo : BaseObject
    {
        #region Private Memebers

        private string _Id;
        private string _templateID;
        private string _name;
        /// <summary>
        /// Serialized trend settings stored as raw bytes. Setting them calls SetDirtyFlag but
        /// not MarkForUpdation.
        /// </summary>
        private byte[] _trendInfo;
        private string _userID = "";
        private string _timeID = "";

        #endregion

        #region Constructors

        public BELLATORMultiAttributeTrendInfo()
        {
            // Each new trend info gets its own GUID string as ID. CopyRecord replaces that ID when
            // the column is not DBNull.
            this.ID = System.Guid.NewGuid().ToString();
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Property for Id.
        /// </summary>
        [SymDataField("ID", "ID", "Template ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly, 0.2)]
        [SymKeyField("ID")]
        public string ID
        {
            get
            {
                return _Id;
            }
            set
            {
                this._Id = value;
                SetDirtyFlag("ID");
            }
        }

        /// <summary>
        /// TemplateID and Name only set the dirty flag. Unlike the mode set properties, they never
        /// hand an old value to MarkForUpdation.
        /// </summary>
        [SymDataField("TemplateID", "TemplateID", "Template ID", true, 1, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
        public string TemplateID
        {
            get
            {
                return _templateID;
            }
            set
            {
                this._templateID = value;
                SetDirtyFlag("TemplateID");
            }
        }

        [SymDataField("Name", "Name", "Name", true, 1, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                this._name = value;
                SetDirtyFlag("Name");
            }
        }

        [SymDataField("TrendInfo", "TrendInfo", "Trend Info", false, 0, DisplayTypes.Undefined, DisplayEditTypes.Mandatory, 0.2)]
        public byte[] TrendInfo
        {
            get
            {
                return _trendInfo;
            }
            set
            {
                // Arrays are references, so the stored blob is the caller's own array. Editing
                // that array afterwards changes this object without raising a new dirty flag.
                this._trendInfo = value;
                SetDirtyFlag("TrendInfo");
            }
        }

        /// <summary>
        /// Property for UID.
        /// </summary>
        [SymDataField("UID", "UserID", "User ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set
            {
                this._userID = value;
            }
        }

        /// <summary>
        /// Property for TID.
        /// </summary>
        [SymDataField("TID", "TimeID", "Time ID", false, 0, DisplayTypes.Undefined, DisplayEditTypes.ReadOnly)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set
            {
                this._timeID = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the data from a record.
        /// </summary>
        /// <param name="drec">Record to be copied.</param>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != System.DBNull.Value) this.ID = (string)drec["ID"];

            if (drec["TemplateID"] != System.DBNull.Value) this.TemplateID = (string)drec["TemplateID"];

            if (drec["Name"] != System.DBNull.Value) this.Name = (string)drec["Name"];

            // The blob column is cast straight to byte[], so a column holding anything other than
            // binary data throws here.
            if (drec["TrendInfo"] != System.DBNull.Value) this.TrendInfo = (byte[])drec["TrendInfo"];

            if (drec["UID"] != System.DBNull.Value) this.UserID = (string)drec["UID"];
            if (drec["TID"] != System.DBNull.Value) this.TimeID = (string)drec["TID"];
        }

        /// <summary>
        /// Populates the command parameters with the data from the business object.
        /// </summary>
        /// <param name="IParams">Parameters to be populated.</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter dataParameter in IParams)
            {
                string parameterName = dataParameter.ParameterName.Replace("@", "");
                switch (parameterName)
                {
                    case "ID":
                        dataParameter.Value = this.ID;
                        break;
                    case "TemplateID":
                        dataParameter.Value = this.TemplateID;
                        break;
                    case "Name":
                        dataParameter.Value = this.Name;
                        break;
                    case "TrendInfo":
                        // The byte array goes into the parameter as it is. A null array becomes
                        // DBNull below.
                        dataParameter.Value = this.TrendInfo;
                        break;
                    // TID is stamped with the current local time as month-day-year text on each
                    // call, not taken from TimeID. UID has no case, so that parameter keeps its
                    // prior value.
                    case "TID":
                        DateTime a = DateTime.Now;
                        string s = a.ToString("MM-dd-yyyy HH:mm:ss");
                        dataParameter.Value = s;
                        break;

                }
                if (dataParameter.Value == null)
                    dataParameter.Value = DBNull.Value;
            }
        }

        #endregion

    }
    #region class BELLATORMultiAttributeTrendInfos
    /// <summary>
    /// Represents a record collection
    /// </summary>
    [Serializable]
    public class BELLATORMultiAttributeTrendInfos : CustomCollection
    {

        /// <summary>
        /// Maps ID to item and is filled only from the ItemAdded handler. The key is the ID at the
        /// moment of adding, so changing an item's ID afterwards leaves it filed under its old key.
        /// </summary>
        Dictionary< string,BELLATORMultiAttributeTrendInfo> _htTrendsByID = new Dictionary< string,BELLATORMultiAttributeTrendInfo>();
        #region Constructors

        public BELLATORMultiAttributeTrendInfos()
            : base()
        {
            base.ItemType = typeof(BELLATORMultiAttributeTrendInfo);
            // Subscribing in the constructor means every addition the base collection reports
            // through ItemAdded reaches the ID index.
            base.ItemAdded += new EventHandler(BELLATORTrendTemplates_ItemAdded);
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Indexer of BELLATORMultiAttributeTrendInfos.
        /// </summary>
        public BELLATORMultiAttributeTrendInfo this[int index]
        {
            get { return (BELLATORMultiAttributeTrendInfo)base[index]; }
            set { base[index] = value; }
        }
        /// <summary>
        /// Returns only the changed items from this collection.
        /// </summary>
        /// <returns></returns>
        public BELLATORMultiAttributeTrendInfos GetChanges()
        {
            return (BELLATORMultiAttributeTrendInfos)base.GetChanges();
        }

        public BELLATORMultiAttributeTrendInfo GetMultiTrendFromID(string ID)
        {
            // The null check comes first because Dictionary throws ArgumentNullException on a null
            // key. An ID that was never indexed also yields null.
            if (ID != null && _htTrendsByID.ContainsKey(ID))
                return _htTrendsByID[ID];
            else
                return null;
        }

        #endregion

        void BELLATORTrendTemplates_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                // The added item arrives as the sender. If the sender is not a trend info, the
                // as-cast gives null and reading ID throws, the empty catch swallows it, and
                // nothing is indexed. When two items share an ID, the first one added stays in the
                // index.
                BELLATORMultiAttributeTrendInfo mAttributeTrendInfo = sender as BELLATORMultiAttributeTrendInfo;
                if (!_htTrendsByID.ContainsKey(mAttributeTrendInfo.ID))
                    _htTrendsByID.Add(mAttributeTrendInfo.ID, mAttributeTrendInfo);
            }
            catch (Exception) { }
        }
    }
    #endregion
}
