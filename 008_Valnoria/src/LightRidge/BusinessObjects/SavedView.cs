/*
 * Keeps each saved view as two records: name, description and owner in SavedViews, and the
 * serialized view bytes in SavedData, with the two records sharing one ID. Each collection indexes
 * its items in dictionaries that its own ItemAdded handler fills, so lookups by ID or name cost no
 * scan but see only items added through that event. FilterForUser reads the global BELLATORModel
 * to decide which views the current user may see. ClearCache empties the dictionaries along with
 * the base cache.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using FunctionsLibrary;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("SavedViews")]
    public class BELLATORSavedView : BaseObject
    {
        #region Constructor
        /// <summary>
        /// The GUID assigned here also keys the matching BELLATORSavedViewData, so both objects need the
        /// same ID when a view is stored.
        /// </summary>
        public BELLATORSavedView()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The ID setter, unlike the name and description setters, sets no dirty flag.
        /// </summary>
        private string _savedViewID;
        [SymDataField("ID", "ID", "Saved View")]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _savedViewID; }
            set { _savedViewID = value; }
        }


        private string _savedViewName;
        [SymDataField("SavedViewName", "SavedViewName", "SID_FILENAME", true, 1, DisplayTypes.Char, DisplayEditTypes.NORMAL,200)]
        public string SavedViewName
        {
            get { return _savedViewName; }
            set 
            { 
                _savedViewName = value;
                SetDirtyFlag("SavedViewName");
            }
        }

        private string _savedViewDescription;
        [SymDataField("SavedViewDescription", "SavedViewDescription", "SID_DESCRIPTIONOFSAVEDVIEW", true, 2, DisplayTypes.Char, DisplayEditTypes.NORMAL, 200)]
        public string SavedViewDescription
        {
            get { return _savedViewDescription; }
            set { _savedViewDescription = value;
                SetDirtyFlag("SavedViewDescription");
            }
        }

        /// <summary>
        /// UserID has no case in SetData, so it is never written from this object's property.
        /// </summary>
        private string _userID = "";
        [SymDataField("UID", "UserID", "User ID")]  
        [SymUserField("UID")]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        private string _timeID = "";
        [SymDataField("TID", "TimeID", "SID_CREATED_DATE_TIME", true, 0)]
        [SymTimeField("TID")]
        public string TimeID
        {
            get { return _timeID; }
            set { _timeID = value; }
        }


        #endregion



        #region Delegate Implementation
        /// <summary>
        /// Columns holding DBNull are skipped and leave the current values, for example the
        /// constructor's GUID for ID.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["SavedViewName"] != DBNull.Value) SavedViewName = (string)drec["SavedViewName"];
            if (drec["SavedViewDescription"] != DBNull.Value) SavedViewDescription = (string)drec["SavedViewDescription"];
            if (drec["UID"] != DBNull.Value) UserID = (string)drec["UID"];
            if (drec["TID"] != DBNull.Value) TimeID = (string)drec["TID"];
        }
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "SavedViewName":
                        param.Value = SavedViewName;
                        break;
                    case "SavedViewDescription":
                        param.Value = SavedViewDescription;
                        break;
                    // The TID parameter receives the current local time, not the TimeID property.
                    // The format puts the month first and uses a 24-hour clock; the ':' in a
                    // custom format string is the culture's time separator.
                    case "TID":
                        DateTime dt = DateTime.Now;
                        string format = "MM-dd-yyyy HH:mm:ss";
                        string timeId = dt.ToString(format);
                        param.Value = timeId;
                        break;

                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion

    }
    [SymDataTableAttribute("SavedData")]
    public class BELLATORSavedViewData : BaseObject
	{

        #region Constructor
        public BELLATORSavedViewData()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }
		#endregion


        #region Public Properties

        private string _id;
        [SymDataField("ID", "ID", "Saved View")]
        [SymKeyField("ID")]
        public string ID
        {
            get { return _id; }
            set { _id = value;  }
        }

		/// <summary>
		/// The property is named ViewBlob but is bound to the ViewObj column, which is why the
		/// setter flags "ViewObj".
		/// </summary>
		private byte[] _view;
        [SymDataField("ViewObj", "ViewBlob", "Binary of the Saved View", false, 3, DisplayTypes.Char, DisplayEditTypes.READ_ONLY)]
        public byte[] ViewBlob
        {
            get { return _view; }
            set 
            { 
                _view = value;
                SetDirtyFlag("ViewObj");
            }
        }




        #endregion

        #region Delegate Implementation
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            // Requires the ViewObj column to hold a binary value that casts directly to byte[].
            if (drec["ViewObj"] != DBNull.Value) ViewBlob = (byte[])drec["ViewObj"];
        }
        /// <summary>
        /// A null ViewBlob becomes DBNull on the ViewObj parameter.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter param in IParams)
            {
                switch (param.ParameterName.Replace("@", ""))
                {
                    case "ID":
                        param.Value = ID;
                        break;
                    case "ViewObj":
                        param.Value = ViewBlob;
                        break;
                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion

	}

    public class BELLATORSavedViews : CustomCollection
    {
        /// <summary>
        /// These are lookup caches keyed by ID and by SavedViewName. They are filled only when
        /// ItemAdded fires and emptied by ClearCache.
        /// </summary>
        Dictionary<String, BELLATORSavedView> savedViewHash = new Dictionary<string, BELLATORSavedView>();
        Dictionary<String, BELLATORSavedView> savedViewNameHash = new Dictionary<string, BELLATORSavedView>();

        public BELLATORSavedViews() : base()
        {
            ItemType = typeof(BELLATORSavedView);
            // The handler treats sender as the added item, so the event must be raised with the
            // view itself as sender.
            ItemAdded += new EventHandler(BELLATORSavedViews_ItemAdded);
        }

        public BELLATORSavedView this[int index]
        {
            get { return (BELLATORSavedView)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSavedViews GetChanges()
        {
            return (BELLATORSavedViews)base.GetChanges();
        }

        /// <summary>
        /// A null ID or an unknown ID returns null instead of throwing.
        /// </summary>
        public BELLATORSavedView GetSavedViewFromID(String ID)
        {
            if (ID != null && savedViewHash.ContainsKey(ID))
                return savedViewHash[ID];

            return null;
        }

        /// <summary>
        /// Looks up the name as it was when the view was added; a later rename does not update this
        /// dictionary.
        /// </summary>
        public BELLATORSavedView GetSavedViewFromName(String name)
        {
            if (name != null && savedViewNameHash.ContainsKey(name))
                return savedViewNameHash[name];
            
            return null;
        }

        /// <summary>
        /// Builds a new collection of the views the current user may read. A view that is also a
        /// search group level is governed by the sharing record for that level and the current
        /// user. If no such record exists, or the view is not a level, only the owner's own views
        /// pass.
        /// </summary>
        public BELLATORSavedViews FilterForUser()
        {
            BELLATORSavedViews savedViews = new BELLATORSavedViews();
            foreach (BELLATORSavedView savedView in this)
            {
                // The saved view's ID is used as the search group level's ID.
                BELLATORSearchGroupLevel searchGroupLevel = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(savedView.ID);
                if (searchGroupLevel != null)
                {
                    String levelName = searchGroupLevel.LevelID;
                    String userName = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
                    BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(userName, levelName);
                    if (viewSharing != null)
                    {
                        // When a sharing record exists, its ReadPermission decides alone, so even
                        // the owner is excluded if that record denies read access.
                        if (viewSharing.ReadPermission == true)
                        {
                            savedViews.Add(savedView);
                        }
                    }
                    else
                    {
                        if (savedView.UserID == userName)
                        {
                            savedViews.Add(savedView);
                        }
                    }
                }
                else
                {
                    if (savedView.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID)
                    {
                        savedViews.Add(savedView);
                    }
                }
            }
            return savedViews;
        }

        /// <summary>
        /// Clears the base cache first and then the two lookup dictionaries, so the name and ID
        /// lookups return null until items are added again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (savedViewHash != null)
                savedViewHash.Clear();
            if (savedViewNameHash != null)
                savedViewNameHash.Clear();
        }

        /// <summary>
        /// For a duplicate ID or name, the first view added stays in the dictionary and later ones
        /// are ignored. A view with a null name goes only into the ID dictionary.
        /// </summary>
        private void BELLATORSavedViews_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSavedView savedView = sender as BELLATORSavedView;
            if (!savedViewHash.ContainsKey(savedView.ID))

                savedViewHash.Add(savedView.ID, savedView);

            if (savedView.SavedViewName != null && !savedViewNameHash.ContainsKey(savedView.SavedViewName))
                savedViewNameHash.Add(savedView.SavedViewName, savedView);
        }
    }
    /// <summary>
    /// Collection of view blobs indexed by ID, so the bytes for a BELLATORSavedView are found with
    /// that view's ID.
    /// </summary>
    public class BELLATORSavedViewDatas : CustomCollection
    {
        Dictionary<String, BELLATORSavedViewData> savedViewDataHash =
          new Dictionary<string, BELLATORSavedViewData>();

        public BELLATORSavedViewDatas()
            : base()
        {
            ItemType = typeof(BELLATORSavedViewData);
            ItemAdded += new EventHandler(BELLATORSavedViewDatas_ItemAdded);
        }

        public BELLATORSavedViewData this[int index]
        {
            get { return (BELLATORSavedViewData)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSavedViewDatas GetChanges()
        {
            return (BELLATORSavedViewDatas)base.GetChanges();
        }

        /// <summary>
        /// A null ID or an unknown ID gives null.
        /// </summary>
        public BELLATORSavedViewData GetSavedViewDataFromID(String ID)
        {
            if (ID != null && savedViewDataHash.ContainsKey(ID))
                return savedViewDataHash[ID];

            return null;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (savedViewDataHash != null)
                savedViewDataHash.Clear();
        }
        /// <summary>
        /// The first blob added for an ID is kept, and later duplicates are not indexed.
        /// </summary>
        private void BELLATORSavedViewDatas_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSavedViewData savedViewData = sender as BELLATORSavedViewData;
            if (!savedViewDataHash.ContainsKey(savedViewData.ID))
                savedViewDataHash.Add(savedViewData.ID, savedViewData);
        }
    }
}
