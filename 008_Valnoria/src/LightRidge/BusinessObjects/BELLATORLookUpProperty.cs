/*
 * Maps one row of the LookUpProperties table to an object and back. Each mapped property setter
 * hands the value it replaces to MarkForUpdation, stamped with the current tick count, and then
 * flags its field with SetDirtyFlag, both inherited from BaseObject. CopyRecord fills the object
 * from a data record through those same public setters, so loading makes the same calls as an
 * edit. SetData later copies the values into command parameters matched by name. The constructor
 * gives each new instance a fresh GUID key, and CopyRecord overwrites it when the record carries a
 * non-null key.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace Valnoria.LightRidge.BusinessObjects
{
    [SymDataTable("LookUpProperties")]
    public class BELLATORLookUpProperty : BaseObject
    {
        /// <summary>
        /// Backing field for LookUpPropertiesID; it starts empty but the constructor replaces it at
        /// once with a GUID string.
        /// </summary>
        private string _propID = "";
        private string _name = "";
        private string _description = "";
        private string _propertyID = "";
        /// <summary>
        /// Defaults to false, and the Base setter passes this old value to MarkForUpdation on every
        /// assignment, including the very first one.
        /// </summary>
        private bool _base;
        /// <summary>
        /// Starts at 0, so the first MaterialID assignment on a new object records "0" as the prior
        /// value.
        /// </summary>
        private int _materialID;
        private string _chemicalFormula;
        private string _phase;
        private string _term;
        private string _molecularMass;
        private string _enthalpyMethod;
        private string _entropyMethod;
        private string _heatCapacityMethod;
        private string _heatingValueMethod;
        /// <summary>
        /// _userID and _timeID start empty and change only through their setters, which set neither
        /// a dirty flag nor a MarkForUpdation entry.
        /// </summary>
        private string _userID = "";
        private string _timeID = "";

        public BELLATORLookUpProperty()
        {
            // Assigning through the setter flags the key field dirty from construction; a loaded
            // record's non-null key later replaces this GUID in CopyRecord.
            LookUpPropertiesID = System.Guid.NewGuid().ToString();
        }

        [SymKeyField("LookUpPropertiesID"), SymDataField("LookUpPropertiesID", "LookUpPropertiesID", "LookUpPropertiesID", false, 0)]
        public string LookUpPropertiesID
        {
            get
            {
                return this._propID;
            }
            set
            {
                this._propID = value;
                this.SetDirtyFlag("LookUpPropertiesID");
            }
        }

        [SymDataField("Name", "Name", "SID_NAME", true, 1, DisplayTypes.Text, DisplayEditTypes.Text, 0.4)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // The prior value is recorded only when there was one: a null or empty name is
                // overwritten with no MarkForUpdation call, though the field is still flagged
                // dirty. Assigning the same text again still records and flags it, since no
                // equality check is made.
                if (this._name != null && this._name != "")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, this._name);
                }
                this._name = value;
                this.SetDirtyFlag("Name");
            }
        }

        [SymDataField("Description", "Description", "SID_DESCRIPTION", true, 2, DisplayTypes.Text, DisplayEditTypes.Text, 0.5)]
        public string Description
        {
            get
            {
                return this._description;

            }
            set
            {
                if (this._description != null && this._description != "")
                {
                    this.MarkForUpdation("Description", "Description", DateTime.Now.Ticks, this._description);
                }
                this._description = value;
                this.SetDirtyFlag("Description");
            }

        }

        [SymDataField("term", "Term", "SID_TERM", true, 3, DisplayTypes.Text, DisplayEditTypes.Text, 0.5)]
        public string Term
        {
            get
            {
                return this._term;
            }
            set
            {
                if (this._term != null && this._term != "")
                {
                    // The key passed here and to SetDirtyFlag is lower-case "term", matching the
                    // data field name rather than the property name.
                    this.MarkForUpdation("term", "Term", DateTime.Now.Ticks, this._term);
                }
                this._term = value;
                this.SetDirtyFlag("term");
            }

        }

        [SymForeignKeyField("PropertyID", typeof(BELLATORPropertyTypes), "PropertyType", "ID"), SymDataField("PropertyID", "PropertyID", "PropertyID", false, 4, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.5)]
        public string PropertyID
        {
            get
            {
                return this._propertyID;
            }
            set
            {
                // PropertyID keeps no history; only the dirty flag is set.
                this._propertyID = value;
                this.SetDirtyFlag("PropertyID");
            }
        }

        [SymForeignKeyField("MaterialID", typeof(BELLATORMaterials), new string[] { "IUPACName", "ChemicalFormula", "Phase" }, "ID"), SymDataField("MaterialID", "MaterialID", "SID_IUPACNAME", true, 5, DisplayTypes.Choice, DisplayEditTypes.Choice, 0.5)]
        public int MaterialID
        {
            get
            {
                return this._materialID;
            }
            set
            {
                // An int has no empty state, so the old value is always recorded as text;
                // assigning 12 to a new object passes "0" here.
                this.MarkForUpdation("MaterialID", "MaterialID", DateTime.Now.Ticks, this._materialID.ToString());
                this._materialID = value;
                this.SetDirtyFlag("MaterialID");
            }
        }

        [SymDataField("EnthalpyMethod", "EnthalpyMethod", "SID_ENTHALPYMETHOD", true, 6, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string EnthalpyMethod
        {
            get
            {
                return this._enthalpyMethod;
            }
            set
            {
                if (this._enthalpyMethod != null && this._enthalpyMethod != "")
                {
                    this.MarkForUpdation("EnthalpyMethod", "EnthalpyMethod", DateTime.Now.Ticks, this._enthalpyMethod);
                }
                this._enthalpyMethod = value;
                this.SetDirtyFlag("EnthalpyMethod");
            }
        }

        [SymDataField("EntropyMethod", "EntropyMethod", "SID_ENTROPYMETHOD", true, 7, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string EntropyMethod
        {
            get
            {
                return this._entropyMethod;
            }
            set
            {
                if (this._entropyMethod != null && this._entropyMethod != "")
                {
                    this.MarkForUpdation("EntropyMethod", "EntropyMethod", DateTime.Now.Ticks, this._entropyMethod);
                }
                this._entropyMethod = value;
                this.SetDirtyFlag("EntropyMethod");
            }
        }

        [SymDataField("HeatCapacityMethod", "HeatCapacityMethod", "SID_HEATCAPACITYMETHOD", true, 8, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string HeatCapacityMethod
        {
            get
            {
                return this._heatCapacityMethod;
            }
            set
            {
                if (this._heatCapacityMethod != null && this._heatCapacityMethod != "")
                {
                    this.MarkForUpdation("HeatCapacityMethod", "HeatCapacityMethod", DateTime.Now.Ticks, this._heatCapacityMethod);
                }
                this._heatCapacityMethod = value;
                this.SetDirtyFlag("HeatCapacityMethod");
            }
        }

        [SymDataField("HeatingValueMethod", "HeatingValueMethod", "SID_HEATINGVALUEMETHOD", true, 9, DisplayTypes.Text, DisplayEditTypes.Text)]
        public string HeatingValueMethod
        {
            get
            {
                return this._heatingValueMethod;
            }
            set
            {
                if (this._heatingValueMethod != null && this._heatingValueMethod != "")
                {
                    this.MarkForUpdation("HeatingValueMethod", "HeatingValueMethod", DateTime.Now.Ticks, this._heatingValueMethod);
                }
                this._heatingValueMethod = value;
                this.SetDirtyFlag("HeatingValueMethod");
            }
        }

        [SymDataField("Base", "Base", "SID_BASE", true, 11, DisplayTypes.Boolean, DisplayEditTypes.Text)]
        public bool Base
        {
            get
            {
                return this._base;
            }
            set
            {
                // Unlike the string setters, this passes the old bool itself rather than its text,
                // and it does so on every assignment.
                this.MarkForUpdation("Base", "Base", DateTime.Now.Ticks, this._base);
                this._base = value;
                this.SetDirtyFlag("Base");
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
        /// Copies each non-null column into the matching property; a DBNull column leaves the
        /// property at its current value, such as the constructor's GUID or an empty string. The
        /// direct casts need the columns to hold string, int and bool values as shown, otherwise
        /// they throw InvalidCastException. Because the public setters run, loading sets dirty
        /// flags and always adds MarkForUpdation entries for MaterialID and Base.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            if (!(drec["LookUpPropertiesID"] == DBNull.Value))
                LookUpPropertiesID = (string)drec["LookUpPropertiesID"];
            if (!(drec["Name"] == DBNull.Value))
                Name = (string)drec["Name"];
            if (!(drec["Description"] == DBNull.Value))
                Description = (string)drec["Description"];
            if (!(drec["PropertyID"] == DBNull.Value))
                PropertyID = (string)drec["PropertyID"];
            if (!(drec["MaterialID"] == DBNull.Value))
                MaterialID = (int)drec["MaterialID"];
            // The column is read as lower-case "term" here, matching the data field name and the
            // parameter name SetData matches.
            if (!(drec["term"] == DBNull.Value))
                Term = (string)drec["term"];
            if (!(drec["EnthalpyMethod"] == DBNull.Value))
                EnthalpyMethod = (string)drec["EnthalpyMethod"];
            if (!(drec["EntropyMethod"] == DBNull.Value))
                EntropyMethod = (string)drec["EntropyMethod"];
            if (!(drec["HeatCapacityMethod"] == DBNull.Value))
                HeatCapacityMethod = (string)drec["HeatCapacityMethod"];
            if (!(drec["HeatingValueMethod"] == DBNull.Value))
                HeatingValueMethod = (string)drec["HeatingValueMethod"];
            if (!(drec["Base"] == DBNull.Value))
                Base = (bool)drec["Base"];


            // UID and TID are read back here, but SetData has no case for UID and fills TID from
            // the clock instead of TimeID.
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
                    case "LookUpPropertiesID":
                        prm.Value = LookUpPropertiesID;
                        break;
                    case "Name":
                        prm.Value = Name;
                        break;
                    case "Description":
                        prm.Value = Description;
                        break;
                    case "PropertyID":
                        prm.Value = PropertyID;
                        break;
                    case "MaterialID":
                        prm.Value = MaterialID;
                        break;
                    case "term":
                        prm.Value = Term;
                        break;
                    case "Base":
                        prm.Value = Base;
                        break;
                    case "EnthalpyMethod":
                        prm.Value = EnthalpyMethod;
                        break;
                    case "EntropyMethod":
                        prm.Value = EntropyMethod;
                        break;
                    case "HeatCapacityMethod":
                        prm.Value = HeatCapacityMethod;
                        break;
                    case "HeatingValueMethod":
                        prm.Value = HeatingValueMethod;
                        break;
                    case "TID":
                        // The time stamp comes from the local clock, not from the TimeID property,
                        // and is formatted with the pattern "MM-dd-yyyy HH:mm:ss", so the month
                        // precedes the day and hours run 00 to 23.
                        DateTime mdate = DateTime.Now;
                        string strMoDate = mdate.ToString("MM-dd-yyyy HH:mm:ss");  
                        prm.Value = strMoDate;
                        break;
                }

                // This runs for every parameter, matched or not, so a null string property such as
                // an unset Term or EnthalpyMethod is sent as DBNull rather than null.
                if (prm.Value == null) prm.Value = DBNull.Value;

            }
        }
    }
}
