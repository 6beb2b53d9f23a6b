/*
 * Maps rows of the SavedCaseUserMap table, each pairing a saved case ID with the ID of the user
 * who opened that case. All three setters call SetDirtyFlag and none calls MarkForUpdation.
 * CopyRecord and SetData move values between the object and a record or a parameter list. The
 * collection adds only a typed indexer and a typed GetChanges, with no lookup by case or user.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Syncfusion.Grouping;
using FunctionsLibrary;
using System.Windows.Forms;
namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTableAttribute("SavedCaseUserMap")]	
    public class BELLATORSavedCaseUserMap : BaseObject
    {
        #region Constructor
        /// <summary>
        /// Gives each new mapping its own GUID key; a loaded row replaces it in CopyRecord.
        /// </summary>
        public BELLATORSavedCaseUserMap()
        {
            this.ID = System.Guid.NewGuid().ToString();
        }
        #endregion

        #region Public Properties
        private string _ID;
        [SymDataField("ID", "ID", "ID")]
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

        private string _savedCaseID;
        [SymDataField("SavedCaseID", "SavedCaseID", "SavedCaseID", true, 0)]
        public string SavedCaseID
        {
            get { return _savedCaseID; }
            set
            {
                _savedCaseID = value;
                SetDirtyFlag("SavedCaseID");
            }
        }

        private string _caseOpenedByUserID;
        [SymDataField("CaseOpenedByUserID", "CaseOpenedByUserID", "CaseOpenedByUserID", true, 1)]
        public string CaseOpenedByUserID
        {
            get { return _caseOpenedByUserID; }
            set
            {
                _caseOpenedByUserID = value;
                SetDirtyFlag("CaseOpenedByUserID"); 
            }
        }
        
        #endregion

        #region Public Methods

        #region Delegate Implementation
        /// <summary>
        /// Columns holding DBNull are skipped, so they leave the existing values in place.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["SavedCaseID"] != DBNull.Value) SavedCaseID = (string)drec["SavedCaseID"];
            if (drec["CaseOpenedByUserID"] != DBNull.Value) CaseOpenedByUserID = (string)drec["CaseOpenedByUserID"];                        
        }
        /// <summary>
        /// Parameter names are matched after removing '@'; any parameter still null afterwards,
        /// including one with an unmatched name, is set to DBNull.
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
                    case "SavedCaseID":
                        param.Value = SavedCaseID;
                        break;
                    case "CaseOpenedByUserID":
                        param.Value = CaseOpenedByUserID;
                        break;
                }
                if (param.Value == null) param.Value = DBNull.Value;
            }
        }

        #endregion

        #endregion
    }
    /// <summary>
    /// Typed wrapper; its GetChanges cast relies on the base returning this collection type.
    /// </summary>
    public class BELLATORSavedCaseUserMaps : CustomCollection
    {
        public BELLATORSavedCaseUserMaps()
            : base()
        {
            ItemType = typeof(BELLATORSavedCaseUserMap);
        }

        public BELLATORSavedCaseUserMap this[int index]
        {
            get { return (BELLATORSavedCaseUserMap)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSavedCaseUserMaps GetChanges()
        {
            return (BELLATORSavedCaseUserMaps)base.GetChanges();
        }
    }
}
