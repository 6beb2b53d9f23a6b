/*
 * Maps one row of the GroupedPropertyQualifier table, which links a group property to a look-up
 * qualifier, and wraps a typed collection of these rows. CopyRecord loads the non-null columns
 * through the setters, and SetData writes the three fields into parameters whose names, with "@"
 * removed, match the column names. The two foreign-key setters pass any non-empty previous value
 * to MarkForUpdation before the dirty flag is set, so reloading a populated object passes its old
 * IDs along.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
    using System;
    using System.Data;
    using Valnoria.BusinessObjects;
    using Valnoria.Globals.Enums;

    /// <summary>
    /// Summary description for BELLATORGroupedPropertyQualifier.
    /// </summary>
    ///
    [SymDataTable("GroupedPropertyQualifier")]
    public class BELLATORGroupedPropertyQualifier : BaseObject
    {
        public BELLATORGroupedPropertyQualifier()
        {
            // The key is a new GUID string set through the setter, so the key field is marked
            // dirty from construction. CopyRecord overwrites it only when the column is not
            // DBNull.
            GroupedPropertyQualifierID = System.Guid.NewGuid().ToString();
        }

        private string _groupedPropertyQualifierID;

        /// <summary>
        /// Gets or Sets the GroupedPropertyQualifierID
        /// </summary>
        [SymKeyField("GroupedPropertyQualifierID")]
        [SymDataField("GroupedPropertyQualifierID", "GroupedPropertyQualifierID", "GroupedPropertyQualifierID", false, 0, DisplayTypes.Display, DisplayEditTypes.Display, .2)]
        public string GroupedPropertyQualifierID
        {
            get { return _groupedPropertyQualifierID; }
            set
            {
                // Unlike the two foreign-key setters below, the key setter records no previous
                // value, only the dirty flag.
                _groupedPropertyQualifierID = value;
                SetDirtyFlag("GroupedPropertyQualifierID");
            }
        }

        private string _groupPropertyID;

        /// <summary>
        /// Gets or Sets the GroupPropertyID
        /// </summary>
        [SymDataField("GroupPropertyID", "GroupPropertyID", "SID_GROUPPROPERTY", true, 0, DisplayTypes.List, DisplayEditTypes.List, .2)]
        [SymForeignKeyField("GroupPropertyID", typeof(BELLATORGroupProperties), "AttributeName", "GroupPropertyID")]
        public string GroupPropertyID
        {
            get { return _groupPropertyID; }
            set
            {
                // For example, changing GroupPropertyID from "G1" to "G2" passes "G1" and the
                // current ticks to MarkForUpdation. Changing it from null or "" passes nothing.
                if (_groupPropertyID != null && _groupPropertyID != "")
                {
                    MarkForUpdation("GroupPropertyID", "GroupPropertyID", DateTime.Now.Ticks, _groupPropertyID);
                }

                _groupPropertyID = value;
                SetDirtyFlag("GroupPropertyID");
            }
        }

        private string _lookUpQualifierID;

        /// <summary>
        /// Gets or Sets the LookUpQualifier
        /// </summary>
        [SymForeignKeyField("LookUpQualifierID", typeof(BELLATORLookUpQualifiers), "LookUpQualifierID", "LookUpQualifierID")]
        [SymDataField("LookUpQualifierID", "LookUpQualifierID", "SID_LOOKUPQUALIFIERS", true, 1, DisplayTypes.List, DisplayEditTypes.List, .2)]
        public string LookUpQualifierID
        {
            get { return _lookUpQualifierID; }
            set
            {
                if (_lookUpQualifierID != null && _lookUpQualifierID != "")
                {
                    MarkForUpdation("LookUpQualifierID", "LookUpQualifierID", DateTime.Now.Ticks, _lookUpQualifierID);
                }

                _lookUpQualifierID = value;
                SetDirtyFlag("LookUpQualifierID");
            }
        }

        /// <summary>
        /// Columns holding DBNull leave the current value in place. A column of any type other than
        /// string makes the cast throw InvalidCastException.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (drec["GroupedPropertyQualifierID"] != System.DBNull.Value) GroupedPropertyQualifierID = (string)drec["GroupedPropertyQualifierID"];
            if (drec["GroupPropertyID"] != System.DBNull.Value) GroupPropertyID = (string)drec["GroupPropertyID"];
            if (drec["LookUpQualifierID"] != System.DBNull.Value) LookUpQualifierID = (string)drec["LookUpQualifierID"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            string strName;

            foreach (IDataParameter param in IParams)
            {
                // Every "@" is stripped, so "@GroupPropertyID" matches the GroupPropertyID case
                // exactly.
                strName = param.ParameterName.Replace("@", "");

                switch (strName)
                {
                    case "GroupedPropertyQualifierID": param.Value = this.GroupedPropertyQualifierID; break;
                    case "GroupPropertyID": param.Value = this.GroupPropertyID; break;
                    case "LookUpQualifierID": param.Value = this.LookUpQualifierID; break;
                    default:
                        break;
                }

                // This runs for every parameter, so a null property, or an unmatched parameter
                // left at null, is sent as DBNull.Value.
                if (param.Value == null)
                    param.Value = System.DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Typed wrapper over CustomCollection whose items are BELLATORGroupedPropertyQualifier.
    /// </summary>
    public class BELLATORGroupedPropertyQualifiers : Valnoria.BusinessObjects.CustomCollection
    {
        public BELLATORGroupedPropertyQualifiers()
        {
            // Sets the element type to BELLATORGroupedPropertyQualifier; unlike the other
            // collections, this one keeps no extra index.
            ItemType = typeof(BELLATORGroupedPropertyQualifier);
        }

        public BELLATORGroupedPropertyQualifier this[int index]
        {
            get { return (BELLATORGroupedPropertyQualifier)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORGroupedPropertyQualifiers GetChanges()
        {
            // The cast throws InvalidCastException if the base result is not a
            // BELLATORGroupedPropertyQualifiers.
            return (BELLATORGroupedPropertyQualifiers)base.GetChanges();
        }
    }
}
