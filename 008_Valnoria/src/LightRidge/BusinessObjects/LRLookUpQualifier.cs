/*
 * Maps LookUpQualifier rows, each tying a qualifier to a property type together with a UOM type, a
 * direction and a derivation. It also gathers them in a collection that finds items by key, by
 * property type, or by qualifier and property type together. The row class works like the other
 * mapped objects: setters record replaced non-empty values with MarkForUpdation and set dirty
 * flags, CopyRecord loads through them, and SetData fills parameters matched by name. The
 * collection keeps a dictionary keyed by LookUpQualifierID, filled from its ItemAdded event and
 * emptied by ClearCache, so keyed lookups see only items added since the last clear.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;
using System.Data;
using Valnoria.Globals.Enums;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("LookUpQualifier")]
    public class BELLATORLookUpQualifier : BaseObject
    {
        private string _lookUpQualifierID;
        private string _QualifierID;
        private string _propertyID;
        private string _UOMTypeID;
        private string _derivation;
        private string _directionType;
        private string _uiUomID;
        private string _userID = "";
        private string _timeID = "";

        public BELLATORLookUpQualifier()
        {
            // Assigning through the setter flags the key dirty from construction and gives it a
            // non-empty GUID, so the collection can index the item when it is added.
            LookUpQualifierID = Guid.NewGuid().ToString();
        }

        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "LookUpQualifierID", false, 0, DisplayTypes.Text, DisplayEditTypes.Text,0.2)]
        [SymKeyField("LookUpQualifierID")]
        public string LookUpQualifierID
        {
            get
            {
                return this._lookUpQualifierID;
            }
            set
            {
                this._lookUpQualifierID = value;
                this.SetDirtyFlag("LookUpQualifierID");
            }
        }

        [SymDataField("QualifierID", "QualifierID", "SID_QUALIFIER", true, 0, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.2)]
		[SymForeignKeyField("QualifierID", typeof(BELLATORQualifiers), "Name", "QualifierID")]
        public string QualifierID
        {
            get
            {
                return this._QualifierID;
            }
            set
            {
                if (this._QualifierID != null && this._QualifierID != "")
                {
                    this.MarkForUpdation("QualifierID", "QualifierID", DateTime.Now.Ticks, this._QualifierID);
                }
                this._QualifierID = value;
                this.SetDirtyFlag("QualifierID");
            }
        }

        [SymDataField("Direction", "Direction", "SID_I/O", true, 8, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.4)]
        [SymForeignKeyField("DirectionType", typeof(BELLATORPropertyDirections), "Direction", "ID")]
        public string Direction
        {
            get
            {
                return this._directionType;
            }
            set
            {
                if (this._directionType != null && this._directionType != "")
                {
                    this.MarkForUpdation("Direction", "Direction", DateTime.Now.Ticks, this._directionType);
                }
                this._directionType = value;
                this.SetDirtyFlag("Direction");
            }
        }

        [SymForeignKeyField("Derivation", typeof(BELLATORPropertyDerivationTypes), "DerivationType", "ID"), SymDataField("Derivation", "Derivation", "SID_DERIVATIONTYPE", true, 9, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.4)]
        public string Derivation
        {
            get
            {
                return this._derivation;
            }
            set
            {
                if (this._derivation != null && this._derivation != "")
                {
                    this.MarkForUpdation("Derivation", "Derivation", DateTime.Now.Ticks, this._derivation);
                }
                this._derivation = value;
                this.SetDirtyFlag("Derivation");
            }
        }

        [SymDataField("PropertyID", "PropertyID", "Property", false, 1, DisplayTypes.Choice, DisplayEditTypes.Choice,0.2)]
        [SymForeignKeyField("PropertyID", typeof(BELLATORPropertyTypes), "PropertyType", "ID")]
        public string PropertyID
        {
            get
            {
                return this._propertyID;
            }
            set
            {
                // PropertyID keeps no history. Both getLookUpQualifiersForPropType and
                // GetLookUpQualifierForPropTypeAndQualifierID match on this value.
                this._propertyID = value;
                this.SetDirtyFlag("PropertyID");
            }
        }

        [SymDataField("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE", true, 1, DisplayTypes.Choice, DisplayEditTypes.Choice,0.2)]
        [SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
        public string UOMTypeID
        {
            get
            {
                return this._UOMTypeID;
            }
            set
            {
                if (this._UOMTypeID != null && this._UOMTypeID != "")
                {
                    this.MarkForUpdation("UOMTypeID", "UOMTypeID", DateTime.Now.Ticks, this._UOMTypeID);
                }
                this._UOMTypeID = value;
                this.SetDirtyFlag("UOMTypeID");
            }
        }

        [SymUserField("UID"), SymDataField("UID", "UserID", "User ID", false, 0)]
        public string UserID
        {
            get
            {
                return this._userID;
            }
            set
            {
                this._userID = value;
            }
        }
        [SymTimeField("TID"), SymDataField("TID", "TimeID", "Time ID", false, 0)]
        public string TimeID
        {
            get
            {
                return this._timeID;
            }
            set
            {
                this._timeID = value;
            }
        }

        /// <summary>
        /// UIUomID carries no data-field attributes, and neither CopyRecord nor SetData touches it,
        /// so its value exists only in memory.
        /// </summary>
        public string UIUomID
        {
            get
            {
                return this._uiUomID;
            }
            set
            {
                this._uiUomID = value;
            }
        }

        /// <summary>
        /// A null column leaves the current value. The ID loaded here is the one the collection
        /// indexes if the object is added to it afterwards.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
             if (!(drec["LookUpQualifierID"] == DBNull.Value))
                LookUpQualifierID = (string)drec["LookUpQualifierID"];
            if (!(drec["QualifierID"] == DBNull.Value))
                QualifierID = (string)drec["QualifierID"];

            if (!(drec["PropertyID"] == DBNull.Value))
                PropertyID = (string)drec["PropertyID"];

            if (!(drec["UOMTypeID"] == DBNull.Value))
                UOMTypeID = (string)drec["UOMTypeID"];

            if (!(drec["Direction"] == DBNull.Value))
                Direction = (string)drec["Direction"];

            if (!(drec["Derivation"] == DBNull.Value))
                Derivation = (string)drec["Derivation"];

            if (!(drec["UID"] == DBNull.Value))
                UserID = (string)drec["UID"];
            if (!(drec["TID"] == DBNull.Value))
                TimeID = (string)drec["TID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
             foreach (IDataParameter prm in IParams)
            {
                switch (prm.ParameterName.Replace("@", ""))
                {
                    case "LookUpQualifierID":
                        prm.Value = LookUpQualifierID;
                        break;
                    case "QualifierID":
                        prm.Value = QualifierID;
                        break;
                    case "PropertyID":
                        prm.Value = PropertyID;
                        break;
                    case "UOMTypeID":
                        prm.Value = UOMTypeID;
                        break;
                    case "Derivation":
                        prm.Value = Derivation;
                        break;
                    case "Direction":
                        prm.Value = Direction;
                        break;
                    case "TID":
                        // As in BELLATORLookUpProperty, the stamp comes from the local clock in
                        // the month-first "MM-dd-yyyy HH:mm:ss" form, not from TimeID.
                        DateTime mdate = DateTime.Now;
                        string strMoDate = mdate.ToString("MM-dd-yyyy HH:mm:ss");  
                        prm.Value = strMoDate;
                        break;
                }

                // This also covers unmatched parameters, so any null value becomes DBNull.
                if (prm.Value == null) prm.Value = DBNull.Value;

            }
        }
    }

    /// <summary>
    /// Holds BELLATORLookUpQualifier items along with a side index by LookUpQualifierID. The index
    /// and the base collection are separate, so they can disagree after an item's ID changes.
    /// </summary>
    public class BELLATORLookUpQualifiers : CustomCollection
    {
        /// <summary>
        /// Keeps the first item added under each ID. Later items with the same ID stay in the
        /// collection but cannot be reached through getLookUpQualifierForLkupQualifierID.
        /// </summary>
        Dictionary<string, BELLATORLookUpQualifier> lookUpQualifierHash = new Dictionary<string, BELLATORLookUpQualifier>();

        public BELLATORLookUpQualifiers()
        {
            ItemType = typeof(BELLATORLookUpQualifier);
            // The handler is attached in the constructor, so items added to this instance reach
            // the index through ItemAdded.
            ItemAdded += new EventHandler(BELLATORLookUpQualifiers_ItemAdded);
        }
        public BELLATORLookUpQualifier this[int index]
        {
            get
            {
                // Casts the stored item, so this typed indexer relies on every element being a
                // BELLATORLookUpQualifier.
                return (BELLATORLookUpQualifier)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public BELLATORLookUpQualifiers GetChanges()
        {
            return (BELLATORLookUpQualifiers)base.GetChanges();
        }

        void BELLATORLookUpQualifiers_ItemAdded(object sender, EventArgs e)
        {
            // The sender is taken to be the added item. The key is its ID at this moment, and
            // later changes to that ID are not reflected. A null, empty or all-whitespace ID is
            // not indexed, and a duplicate leaves the earlier entry in place.
            BELLATORLookUpQualifier lq = sender as BELLATORLookUpQualifier;
            if (lq.LookUpQualifierID != null && lq.LookUpQualifierID.Trim() != "" && !lookUpQualifierHash.ContainsKey(lq.LookUpQualifierID))
                lookUpQualifierHash.Add(lq.LookUpQualifierID, lq);
        }
        public BELLATORLookUpQualifier getLookUpQualifierForLkupQualifierID(string LookUpQualifierID)
        {
            // A null or unknown key returns null instead of throwing, as Dictionary's indexer
            // would for a missing key.
            if (LookUpQualifierID != null && lookUpQualifierHash.ContainsKey(LookUpQualifierID))
                return lookUpQualifierHash[LookUpQualifierID];
            else
                return null;
        }
        /// <summary>
        /// Despite the parameter name, the argument is compared with each item's PropertyID. The
        /// scan walks the whole collection in enumeration order and returns a new collection, which
        /// is empty when nothing matches.
        /// </summary>
        public BELLATORLookUpQualifiers getLookUpQualifiersForPropType(string LookUpQualifierID)
        {
            BELLATORLookUpQualifiers lqf = new BELLATORLookUpQualifiers();
            IEnumerator lqs = GetEnumerator();
            while (lqs.MoveNext())
            {
                BELLATORLookUpQualifier lq1 = lqs.Current as BELLATORLookUpQualifier;
                if (lq1.PropertyID == LookUpQualifierID)
                    lqf.Add(lq1);
            }
            return lqf;
        }

        /// <summary>
        /// Returns the first item, in enumeration order, whose QualifierID and PropertyID both
        /// equal the arguments under ordinal string equality, or null when none match. Note that
        /// qualifierID is the first argument.
        /// </summary>
        public BELLATORLookUpQualifier GetLookUpQualifierForPropTypeAndQualifierID(string qualifierID, string propertyType)
        {
            IEnumerator lq1 = GetEnumerator();
            while (lq1.MoveNext())
            {
                BELLATORLookUpQualifier LookUp = lq1.Current as BELLATORLookUpQualifier;
                if (LookUp.QualifierID == qualifierID && LookUp.PropertyID == propertyType)
                {
                    return LookUp;
                }
            }
            return null;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            // After this, getLookUpQualifierForLkupQualifierID returns null for every key until
            // ItemAdded fires again, whatever the base collection still holds.
            if (lookUpQualifierHash != null)
                lookUpQualifierHash.Clear();
        }
    }


}
