using System;
using System.Data;
using System.Runtime.CompilerServices;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using System.Drawing;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Business class BELLATORSiteGroupPropertyQualifierValueSavedCase
	/// </summary>
	[SymDataTable("SiteGroupPropertyQualifierValueSavedCase")]
	public class BELLATORSiteGroupPropertyQualifierValueSavedCase : BaseObject
	{
		private string _actualPropertyValue;
		private string _derivation;
		private string _direction;
		private string _hisTagID;
		private DateTime _effectivePlantTime;
		private int _borderThickness;
		private string _bellatorDataType;
		private string _overridedValue;
		private string _actualOverridedValue;
		private bool _isOverrided;
		private bool _isEditable;
		private string _dataConfidenceLevelID;
		private Color _backColor;
		private Color _foreColor;
		private Color _graphicsBackgroundColor;
		private ErrorCode _errCode;
		private string _trustedState;
		private bool _underLine;
		private string _formulaID = "";
		private BELLATORFormula _formulaObj = null;

		public BELLATORSiteGroupPropertyQualifierValueSavedCase()
		{
			SiteGroupPropertyQualifierValueID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Property SiteGroupPropertyQualifierValueID
		/// </summary>
		#region SiteGroupPropertyQualifierValueID

		private string _siteGroupPropertyQualifierValueID;

		[SymKeyField("SiteGroupPropertyQualifierValueID")]
		[SymDataField("SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", "SiteGroupPropertyQualifierValueID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
		public string SiteGroupPropertyQualifierValueID
		{
			get
			{
				return _siteGroupPropertyQualifierValueID;
			}
			set
			{
				_siteGroupPropertyQualifierValueID = value;
				SetDirtyFlag("SiteGroupPropertyQualifierValueID");
			}
		}
		#endregion // SiteGroupPropertyQualifierValueID
		#region GroupPropertyID

		private string _groupPropertyID;

		[SymDataField("GroupPropertyID", "GroupPropertyID", "GroupProperty ", false, 0, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.2)]
		[SymForeignKeyField("GroupPropertyID", typeof(BELLATORSiteComponentGroupProperties), "AttributeName", "GroupPropertyID")]
		public string GroupPropertyID
		{
			get
			{
				return _groupPropertyID;
			}
			set
			{
				bool modified = false;
				if (_groupPropertyID != value)
				{
					modified = true;
				}
				_groupPropertyID = value;
				if (modified)
					SetDirtyFlag("GroupPropertyID");
			}
		}
		#endregion // GroupPropertyID

        #region ﻿LookUpQualifierID
        private string _lookUpQualifierID;

        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "LookUp Qualifiers", false, 1, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.2)]
        [SymForeignKeyField("LookUpQualifierID", typeof(BELLATORLookUpQualifiers), "LookUpQualifierID", "LookUpQualifierID")]
        public string LookUpQualifierID
        {
            get
            {
                return _lookUpQualifierID;
            }
            set
            {
                bool modified = false;
                if (_lookUpQualifierID != value)
                {
                    modified = true;
                }
                _lookUpQualifierID = value;
                if (modified)
                    SetDirtyFlag("LookUpQualifierID");
            }
        }
        #endregion // LookUpQualifierID

	    #region ﻿LookUpPropertiesID
        private string _lookUpPropertiesID = "";

        [SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 11, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.2)]
		public string LookUpPropertiesID
		{
			get
			{
				return _lookUpPropertiesID;
			}
			set
			{
				bool modified = false;
				if (_lookUpPropertiesID != value)
				{
					modified = true;
				}
				_lookUpPropertiesID = value;
				if (modified)
					SetDirtyFlag("LookUpPropertiesID");
			}
		}
		#endregion // LookUpPropertiesID
		#region PropertyID

		private string _propertyID;

		[SymDataField("PropertyID", "PropertyID", "PropertyID", false, 2, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.5)]
		public string PropertyID
		{
			get
			{
				return _propertyID;
			}
			set
			{
				bool modified = false;
				if (_propertyID != value)
				{
					modified = true;
				}
				_propertyID = value;
				if (modified)
					SetDirtyFlag("PropertyID");
			}
		}
		#endregion // PropertyID

		#region QualifierID

		private string _qualifierID;

		[SymDataField("QualifierID", "QualifierID", "QualifierID", false, 2, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.5)]
		public string QualifierID
		{
			get
			{
				return _qualifierID;
			}
			set
			{
				bool modified = false;
				if (_qualifierID != value)
				{
					modified = true;
				}
				_qualifierID = value;
				if (modified)
					SetDirtyFlag("QualifierID");
			}
		}
		#endregion // QualifierID
		#region PropertyValue
        private string _propertyValue = "";

		[SymDataField("PropertyValue", "PropertyValue", "SID_PROPERTYVALUE", true, 2, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.5)]
		public string PropertyValue
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				return _propertyValue;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                try
                {
                    if (_propertyValue != null && _propertyValue != "")
                    {
                        MarkForUpdation("PropertyValue", "PropertyValue", DateTime.Now.Ticks, _propertyValue);
                    }
                    _propertyValue = value;
				    SetDirtyFlag("PropertyValue");
                }
                catch
                { }
			}
		}
		#endregion // PropertyValue
		#region ModeID
		private string _modeID;

		[SymDataField("ModeID", "ModeID", "SID_MODENAME", true, 3, DisplayTypes.ComboBox, DisplayEditTypes.None, 0.9)]
		[SymForeignKeyField("ModeID", typeof(BELLATORDefinedModes), "ModeName", "ModeId")]
		public string ModeID
		{
			get
			{
				return _modeID;
			}
			set
			{
				_modeID = value;
				SetDirtyFlag("ModeID");
			}
		}
		#endregion // ModeID

		#region ModeTypeID

		private string _modeTypeID;

		[SymDataField("ModeTypeID", "ModeTypeID", "ModeTypeID", true, 0, DisplayTypes.None, DisplayEditTypes.None)]
		public string ModeTypeID
		{
			get
			{
				return _modeTypeID;
			}
			set
			{
				_modeTypeID = value;
				SetDirtyFlag("ModeTypeID");
			}
		}
		#endregion // ModeTypeID
        #region SavedCaseID

        private string _savedCaseID;

        [SymDataField("SavedCaseID", "SavedCaseID", "SavedCaseID", false, 0, DisplayTypes.None, DisplayEditTypes.None)]
        public string SavedCaseID
        {
            get
            {
                return _savedCaseID;
            }
            set
            {
                _savedCaseID = value;
                SetDirtyFlag("SavedCaseID");
            }
        }
        #endregion // SavedCaseID
		#region UserID

        private string _userID;

		[SymDataField("UID", "UID", "UID", false, 9, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.5)]
		[SymUserField("UID")]
		public string UserID
		{
			get
			{
				return _userID;
			}
			set
			{
				_userID = value;
				SetDirtyFlag(UserID);
			}
		}
		#endregion // UserID

		#region TID

		private string _tid;

		[SymTimeField("TID")]
		[SymDataField("TID", "TID", "TID", false, 10, DisplayTypes.DateTime, DisplayEditTypes.DisplayOnly)]
		public string TID
		{
			get
			{
				return _tid;
			}
			set
			{
				_tid = value;
				SetDirtyFlag(TID);
			}
		}
		#endregion // TID

        #region MasterPropertyID

        private string _masterPropertyID = "";

        [SymDataField("MasterPropID", "MasterPropID", "MasterPropID", false, 14, DisplayTypes.ComboBox, DisplayEditTypes.DisplayOnly, 0.4)]
        public string MasterPropID
        {
            get
            {
                return _masterPropertyID;
            }
            set
            {
                _masterPropertyID = value;
                SetDirtyFlag("MasterPropID");
            }
        }
        #endregion // MasterPropertyID

        #region QualifierName
        private string _qualifierName;
        [SymViewField("QualifierName", "QualifierName", "QualifierName", false, 15, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.4, typeof(string))]
        public string QualifierName
        {
            get
            {
                return _qualifierName;
            }
            set
            {
                _qualifierName = value;
            }
        }

        #endregion

        #region SiteComponentPropID
		private string _siteComponentPropID;

		[SymDataField("SiteComponentPropID", "SiteComponentPropID", "SiteComponentPropID", false, 16, DisplayTypes.None, DisplayEditTypes.DisplayOnly, 0.4)]
		public string SiteComponentPropID
		{
			get
			{
				return _siteComponentPropID;
			}
			set
			{
				_siteComponentPropID = value;
				SetDirtyFlag("SiteComponentPropID");
			}
		}
		#endregion // SiteComponentPropID

		#region DBSpeaker Members

		/// <summary>
		/// copies the data from the data record and sets it to business object
		/// </summary>
		/// <param name="drec">data record that contains saved data</param>
		public override void CopyRecord(IDataRecord drec)
		{

			if (!(drec["SiteGroupPropertyQualifierValueID"] == System.DBNull.Value)) SiteGroupPropertyQualifierValueID = (string)drec["SiteGroupPropertyQualifierValueID"];
			if (!(drec["LookUpPropertiesID"] == System.DBNull.Value)) LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
			if (!(drec["PropertyID"] == System.DBNull.Value)) PropertyID = (string)drec["PropertyID"];
			if (!(drec["GroupPropertyID"] == System.DBNull.Value)) GroupPropertyID = (string)drec["GroupPropertyID"];
			if (!(drec["LookUpQualifierID"] == System.DBNull.Value)) LookUpQualifierID = (string)drec["LookUpQualifierID"];
			if (!(drec["QualifierID"] == System.DBNull.Value)) QualifierID = (string)drec["QualifierID"];
			if (!(drec["ModeID"] == System.DBNull.Value)) ModeID = (string)drec["ModeID"];
			if (!(drec["ModeTypeID"] == System.DBNull.Value)) ModeTypeID = (string)drec["ModeTypeID"];
			if (!(drec["UID"] == System.DBNull.Value)) UserID = (string)drec["UID"];
			if (!(drec["TID"] == System.DBNull.Value)) TID = (string)drec["TID"];
			if (!(drec["MasterPropID"] == System.DBNull.Value)) MasterPropID = (string)drec["MasterPropID"];
			if (!(drec["PropertyValue"] == System.DBNull.Value)) PropertyValue = (string)drec["PropertyValue"];
			if (!(drec["SiteComponentPropID"] == System.DBNull.Value)) SiteComponentPropID = (string)drec["SiteComponentPropID"];
            if (!(drec["SavedCaseID"] == System.DBNull.Value)) SavedCaseID = (string)drec["SavedCaseID"];
		}

		/// <summary>
		/// sets data to be saved in the data base.
		/// </summary>
		/// <param name="IParams">Command  parameter collection that is passed to the database function. Stores data to be saved!</param>
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter idParam in IParams)
			{
				switch (idParam.ParameterName.Replace("@", ""))
				{
					case "SiteGroupPropertyQualifierValueID":
						idParam.Value = SiteGroupPropertyQualifierValueID;
						break;
					case "LookUpPropertiesID":
						idParam.Value = LookUpPropertiesID;
						break;
					case "PropertyID":
						idParam.Value = PropertyID;
						break;
					case "GroupPropertyID":
						idParam.Value = GroupPropertyID;
						break;
					case "LookUpQualifierID":
						idParam.Value = LookUpQualifierID;
						break;
					case "QualifierID":
						idParam.Value = QualifierID;
						break;
					case "ModeID":
						idParam.Value = ModeID;
						break;
					case "ModeTypeID":
						idParam.Value = ModeTypeID;
						break;
					case "TID":
						DateTime dt = DateTime.Now;
						string tid = dt.ToString("MM-dd-yyyy HH:mm:ss");
						idParam.Value = tid;
						break;
					case "MasterPropID":
						idParam.Value = MasterPropID;
						break;
					case "PropertyValue":
						idParam.Value = PropertyValue;
						break;
					case "SiteComponentPropID":
						idParam.Value = SiteComponentPropID;
						break;
                    case "SavedCaseID":
                        idParam.Value = SavedCaseID;
                        break;
				}
               
                if (idParam.Value == null)
                    idParam.Value = DBNull.Value;
			}
		}
		#endregion
	}
}
