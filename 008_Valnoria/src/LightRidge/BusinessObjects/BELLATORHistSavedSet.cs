/*
 * Holds one saved historian data set (key, name, two descriptions, start and end time) mapped to
 * the HistorianDataSets table through attributes, together with a typed collection of such sets. A
 * record is filled from a data row by CopyRecord and written back by SetData, which fills named
 * command parameters from the properties. The Name, description and time setters pass the previous
 * value to MarkForUpdation before storing the new one. The collection only fixes its item type and
 * casts the results of its indexer and GetChanges.
 */
using System;
using System.Data;
using System.Text;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Represents a single record of the HistorianDataSets table or the saved sets.
    /// </summary>
    [SymDataTable("HistorianDataSets")]
	public class BELLATORHistSavedSet : BaseObject
	{
		#region Members.
        private string _id;
        private string _name;
        private string _autoDescription;
        private string _userDescription;
        /// <summary>
        /// Both times default to DateTime.MinValue until they are set, and SetData still converts
        /// and sends that default value when a row never supplied a time.
        /// </summary>
        private DateTime _startTime;
        private DateTime _endTime;
        #endregion Members.

        #region Constructor.
        public BELLATORHistSavedSet()
        {
            // A new set gets a generated key; CopyRecord replaces it when loading a stored row.
            ID = Guid.NewGuid().ToString();
        }
        #endregion Constructor.

		#region Properties.
        /// <summary>
        /// The key setter calls no MarkForUpdation, so replacing the ID is not recorded the way a
        /// changed name or description is.
        /// </summary>
        [SymKeyField("ID"), SymDataField("ID", "ID", "Set ID", false, 0, DisplayTypes.DtNone, DisplayEditTypes.EtValue, 0.2)]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [SymDataField("Name", "Name", "SID_SETNAME", true, 0, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
		public string Name
		{
			get
			{
                return _name;
			}
			set
			{
                // Changes are tracked only once a value exists. Unlike the mapping record, no
                // dirty flag is set in these setters.
                if (_name != null && _name != "")
                {
                    this.MarkForUpdation("Name", "Name", DateTime.Now.Ticks, _name);
                }
                _name = value;
			}
		}

        [SymDataField("AutoDescription", "AutoDescription", "SID_DESCRIPTION", true, 1, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
		public string AutoDescription
		{
			get
			{
                return _autoDescription;
			}
			set
			{
                if (_autoDescription != null && _autoDescription != "")
                {
                    this.MarkForUpdation("AutoDescription", "AutoDescription", DateTime.Now.Ticks, _autoDescription);
                }
                _autoDescription = value;
			}
		}

        [SymDataField("UserDescription", "UserDescription", "SID_USERDESC", true, 2, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
		public string UserDescription
		{
			get
			{
                return _userDescription;
			}
			set
			{
                if (_userDescription != null && _userDescription != "")
                {
                    this.MarkForUpdation("UserDescription", "UserDescription", DateTime.Now.Ticks, _userDescription);
                }
                _userDescription = value;
			}
		}

        [SymDataField("StartTime", "StartTime", "SID_STARTTIME", true, 3, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                // Every assignment records the previous time, including the default value on first
                // load.
                this.MarkForUpdation("StartTime", "StartTime", DateTime.Now.Ticks, _startTime.ToString());
                _startTime = value;
            }
        }

        [SymDataField("EndTime", "EndTime", "SID_ENDTIME", true, 4, DisplayTypes.DtNone, DisplayEditTypes.EtDescription, 0.2)]
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                this.MarkForUpdation("EndTime", "EndTime", DateTime.Now.Ticks, _endTime.ToString());
                _endTime = value;
            }
        }
        #endregion Properties.
        #region Functions.
        /// <summary>
        /// DBNull columns are skipped, leaving the constructor key and default times in place.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            // Each string column is cast directly, so a non-null value of any other type makes the
            // cast throw InvalidCastException instead of being converted.
            if (drec["ID"] != System.DBNull.Value)
                this.ID = (string)drec["ID"];

            if (drec["Name"] != System.DBNull.Value)
                this.Name = (string)drec["Name"];

            if (drec["AutoDescription"] != System.DBNull.Value)
                this.AutoDescription = (string)drec["AutoDescription"];

            if (drec["UserDescription"] != System.DBNull.Value)
                this.UserDescription = (string)drec["UserDescription"];

            if (drec["StartTime"] != System.DBNull.Value)
            {
                // The source type comes from the value itself and the target from the property,
                // which is always DateTime, so the cast expects SymConverter to return a DateTime
                // for whatever type the provider supplies.
                this.StartTime = (DateTime)SymConverter.Convert(drec["StartTime"].GetType(), drec["StartTime"], this.StartTime.GetType());
            }

            if (drec["EndTime"] != System.DBNull.Value)
            {
                this.EndTime = (DateTime)SymConverter.Convert(drec["EndTime"].GetType(), drec["EndTime"], this.EndTime.GetType());
            }
		}

        /// <summary>
        /// Only null is turned into DBNull here; an empty string is written as it is, unlike in the
        /// mapping record.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter it in IParams)
            {
                // Every "@" is stripped before matching, so "@Name" and "Name" select the same
                // case, and the comparison is case-sensitive, so "@name" matches no case.
                string paramName = it.ParameterName.Replace("@", "");
                // A parameter whose name matches no case keeps its existing value; only a null
                // there is later replaced by DBNull.
                switch (paramName)
                {
                    case "ID": it.Value = this.ID; break;
                    case "Name": it.Value = this.Name; break;
                    case "AutoDescription": it.Value = this.AutoDescription; break;
                    case "UserDescription": it.Value = this.UserDescription; break;
                    // Times are sent as strings produced by SymConverter, matching the format that
                    // CopyRecord converts back.
                    case "StartTime": it.Value = SymConverter.Convert(typeof(DateTime), this.StartTime, typeof(string)); break;
                    // An unset EndTime is still sent as the converted DateTime.MinValue, because a
                    // DateTime can never be null and so never becomes DBNull.
                    case "EndTime": it.Value = SymConverter.Convert(typeof(DateTime), this.EndTime, typeof(string)); break;
                }
                // Set the null data.
                if (it.Value == null)
                    it.Value = System.DBNull.Value;
            }
        }
		#endregion Functions.
	}

    /// <summary>
    /// Unlike the mapping collection, this one subscribes to no item events and keeps no extra
    /// indexes, so it has nothing to clear or keep in step when items change.
    /// </summary>
    public class BELLATORHistSavedSets : CustomCollection
    {
        #region Constructor.
        public BELLATORHistSavedSets()
        {
            this.ItemType = typeof(BELLATORHistSavedSet);
        }
        #endregion Constructor.

        #region Properties.
        /// <summary>
        /// The getter casts whatever the base holds at that position, so an item of another type
        /// stored through the base collection makes this throw InvalidCastException.
        /// </summary>
        public BELLATORHistSavedSet this[int index]
        {
            get
            {
                return (BELLATORHistSavedSet)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        #endregion Properties.

        #region Functions.
        /// <summary>
        /// The base result is cast to this type, so the call relies on base.GetChanges returning an
        /// instance of this collection; any other collection type makes the cast throw.
        /// </summary>
        public BELLATORHistSavedSets GetChanges()
        {
            return (BELLATORHistSavedSets)base.GetChanges();
        }
        #endregion Functions.
    }
}
