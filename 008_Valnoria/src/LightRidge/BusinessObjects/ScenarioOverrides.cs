/*
 * Maps rows of the ScenarioOverrides table, each holding a plant item, attribute, mode, value and
 * user name under an ID and an OverrideTID. The string setters pass a non-empty previous value to
 * MarkForUpdation, but none of the setters calls SetDirtyFlag. CopyRecord and SetData copy values
 * between the object and a record or parameter list. The collection also adds each row to an
 * internal list through its ItemAdded handler, and it can filter rows by OverrideTID and user
 * name.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Database;
using FunctionsLibrary;
using System.Collections;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute ("ScenarioOverrides")]
    public class BELLATORScenarioOverride : BaseObject
    {
        #region constructor
        /// <summary>
        /// No ID is generated here, so ID stays null until set, and SetData then sends DBNull for
        /// it.
        /// </summary>
        public BELLATORScenarioOverride()
        {
        }
        #endregion

        #region Public Properties
		/// <summary>
		/// Both ID and OverrideTID carry SymKeyField attributes, and neither setter records
		/// changes.
		/// </summary>
		private string _id;
        [SymDataField("ID", "ID", "ID", true, 0, DisplayTypes.Char, DisplayEditTypes.NORMAL,0.2)]
        [SymKeyField("ID")]
		public string ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		private string _overrideTID;
        [SymKeyField("OverrideTID")]
        [SymDataField("OverrideTID", "OverrideTID", "OverrideTID", true, 0, DisplayTypes.Char, DisplayEditTypes.NORMAL, 0.2)]
        public string OverrideTID
		{
			get{ return _overrideTID; }
			set{ _overrideTID = value; }
		}

		private string _plantItem;
        [SymDataField("PlantItem", "PlantItem", "SID_USERDESC", false, 2, DisplayTypes.Char, DisplayEditTypes.READ_ONLY,0.2)]
        public string PlantItem
		{
			get{ return _plantItem; }
			// A value is handed to MarkForUpdation only when it replaces a non-empty value; the
			// first assignment from null records nothing.
			set
            {
                if (_plantItem != null && _plantItem != "")
                {
                    MarkForUpdation("PlantItem", "PlantItem", DateTime.Now.Ticks, _plantItem);
                }
                _plantItem = value;
            }
		}

		private string _attribute;
        [SymDataField("Attribute", "Attribute", "SID_USERDESC", false, 2, DisplayTypes.Char, DisplayEditTypes.READ_ONLY, 0.2)]
		public string Attribute
		{
			get{ return _attribute; }
            set
            {
                if (_attribute != null && _attribute != "")
                {
                    MarkForUpdation("Attribute", "Attribute", DateTime.Now.Ticks, _attribute);
                }
                _attribute = value;
            }
		}	

		private string _mode;
        [SymDataField("Mode", "Mode", "SID_USERDESC", false, 2, DisplayTypes.Char, DisplayEditTypes.READ_ONLY, 0.2)]
		public string Mode
		{
			get{ return _mode; }
            set
            {
                if (_mode != null && _mode != "")
                {
                    MarkForUpdation("Mode", "Mode", DateTime.Now.Ticks, _mode);
                }
                _mode = value;
            }
		}

		private string _overrideValue;
        [SymDataField("OverrideValue", "OverrideValue", "SID_USERDESC", false, 2, DisplayTypes.Char, DisplayEditTypes.READ_ONLY, 0.2)]
		public string OverrideValue
		{
			get{ return _overrideValue; }
            set
            {
                if (_overrideValue != null && _overrideValue != "")
                {
                    MarkForUpdation("OverrideValue", "OverrideValue", DateTime.Now.Ticks, _overrideValue);
                }
                _overrideValue = value;
            }
		}

        private string _userName;
        [SymDataField("UserName", "UserName", "SID_USERDESC", false, 2, DisplayTypes.Char, DisplayEditTypes.READ_ONLY, 0.2)]
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != null && _userName != "")
                {
                    MarkForUpdation("UserName", "UserName", DateTime.Now.Ticks, _userName); 
                }
                _userName = value;
            }

        }
		#endregion

		#region Public Methods

		#region Delegate Implementation
        /// <summary>
        /// Columns holding DBNull are skipped; every column named here must be present in the
        /// record.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["OverrideTID"] != DBNull.Value) OverrideTID = (string)drec["OverrideTID"];
            if (drec["PlantItem"] != DBNull.Value) PlantItem = (string)drec["PlantItem"];
            if (drec["Attribute"] != DBNull.Value) Attribute = (string)drec["Attribute"];
            if (drec["Mode"] != DBNull.Value) Mode = (string)drec["Mode"];
            if (drec["OverrideValue"] != DBNull.Value) OverrideValue = (string)drec["OverrideValue"];
            if (drec["UserName"] != DBNull.Value) UserName = (string)drec["UserName"];
        }

        /// <summary>
        /// Parameter names are matched after removing '@', and parameters left null become DBNull.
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

                    case "OverrideTID":
                        param.Value = OverrideTID;
                        break;

                    case "PlantItem":
                        param.Value = PlantItem;
                        break;

                    case "Attribute":
                        param.Value = Attribute;
                        break;

                    case "Mode":
                        param.Value = Mode;
                        break;

                    case "OverrideValue":
                        param.Value = OverrideValue;
                        break;

                    case "UserName":
                        param.Value = UserName;
                        break;
                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }
		#endregion

		#endregion
    
    }
    public class BELLATORScenarioOverrides : CustomCollection
    {
        /// <summary>
        /// At construction, the hashtable stores arrSCOver under the key "", which is tid's initial
        /// value. Because the list object itself is stored, rows appended later appear under that
        /// same key.
        /// </summary>
        Hashtable hashSCTimeDet = new Hashtable();
        ArrayList arrSCOver = new ArrayList();
        string tid = "";
        public BELLATORScenarioOverrides()
            : base()
        {
            this.ItemType = typeof(BELLATORScenarioOverride);
            this.ItemAdded += new EventHandler(BELLATORScenarioOverrides_ItemAdded);
            hashSCTimeDet.Add(tid, arrSCOver);
        }
        /// <summary>
        /// Appends each added row to arrSCOver once and copies its OverrideTID into tid. The
        /// hashtable key is not changed by this.
        /// </summary>
        private void BELLATORScenarioOverrides_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORScenarioOverride overrideRow = sender as BELLATORScenarioOverride;
                tid = overrideRow.OverrideTID;
                // A row already in the list is not appended a second time.
                if (!arrSCOver.Contains(overrideRow))
                {
                    arrSCOver.Add(overrideRow);
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message;
            }
        }

        /// <summary>
        /// Returns a new collection holding the rows whose user name and OverrideTID both match
        /// exactly, with case-sensitive comparison. Null matches null, and no match gives an empty
        /// collection. Each Add fires the new collection's own ItemAdded handler.
        /// </summary>
        public BELLATORScenarioOverrides GetScenarioVerridesForOverrideTIDandUser(string overrideTID, string userName)
        {
            BELLATORScenarioOverrides sco = new BELLATORScenarioOverrides();
            foreach (BELLATORScenarioOverride l in this)
            {
                if (l.UserName == userName && l.OverrideTID == overrideTID)
                {
                    sco.Add(l);
                }
            }
            return sco;
        }
    }
}
