/*
 * Maps one row of the TuningOverrides table onto a BaseObject and back. CopyRecord reads an
 * IDataRecord column by column through the property setters, and SetData fills a command's
 * parameters from the same properties by matching parameter names. The setters feed BaseObject's
 * change tracking. The two time setters pass the prior value to MarkForUpdation and then call
 * SetDirtyFlag, while the string setters pass the prior value only when it was non-empty.
 * BELLATORTuningOverrides indexes these objects by their times and strings when they are added to
 * it.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using System.Drawing.Design;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// It represents the  TuningOverrides entity.
    /// </summary>
    [SymDataTable("TuningOverrides")]
    public class BELLATORTuningOverride : BaseObject
    {
        #region Properties

        /// <summary>
        /// Key field ID. Its setter only stores the value, so assigning it records nothing through
        /// MarkForUpdation or SetDirtyFlag.
        /// </summary>
        private string _id;
        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "ID", true, 0, DisplayTypes.Default, DisplayEditTypes.Readonly, Constants.DEFAULT_CTRL_WIDTH)]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;

            }
        }

        private DateTime _startTime;
        /// <summary>
        /// Indicates StartTime.
        /// </summary>
        [SymDataField("StartTime", "StartTime", "SID_STARTTIME", true, 3, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {

                // The prior value is captured before the assignment and formatted with
                // DateTime.ToString in the current culture. On the first assignment it is the
                // default DateTime (DateTime.MinValue), because the field starts unset; EndTime
                // follows the same steps.
                MarkForUpdation("StartTime", "StartTime", DateTime.Now.Ticks, _startTime.ToString());
                _startTime = value;
                SetDirtyFlag("StartTime");

            }
        }

        private DateTime _endTime;
        /// <summary>
        /// Indicates EndTime.
        /// </summary>
        [SymDataField("EndTime", "EndTime", "SID_ENDTIME", true, 4, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {

                MarkForUpdation("EndTime", "EndTime", DateTime.Now.Ticks, _endTime.ToString());
                _endTime = value;
                SetDirtyFlag("EndTime");

            }
        }

        private string _plantItem;
        /// <summary>
        /// Indicates PlantItem.
        /// </summary>
        [SymDataField("PlantItem", "PlantItem", "SID_USERDESC", false, 2, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public string PlantItem
        {
            get { return _plantItem; }
            set
            {
                // The prior value is recorded only when it is neither null nor empty, so a first
                // assignment, such as the one CopyRecord makes on a fresh object, records nothing.
                // Attribute, Mode, OverrideValue and UserName use the same check.
                if (_plantItem != null && _plantItem != "")
                {
                    MarkForUpdation("PlantItem", "PlantItem", DateTime.Now.Ticks, _plantItem);
                }
                _plantItem = value;

            }
        }

        private string _attribute;
        /// <summary>
        /// Indicates Attribute.
        /// </summary>
        [SymDataField("Attribute", "Attribute", "SID_USERDESC", false, 2, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public string Attribute
        {
            get { return _attribute; }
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
        /// <summary>
        /// Indicates Mode.
        /// </summary>
        [SymDataField("Mode", "Mode", "SID_USERDESC", false, 2, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public string Mode
        {
            get { return _mode; }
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
        /// <summary>
        /// Indicates OverrideValue.
        /// </summary>
        [SymDataField("OverrideValue", "OverrideValue", "SID_USERDESC", false, 2, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
        public string OverrideValue
        {
            get { return _overrideValue; }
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
        /// <summary>
        /// Indicates UserName.
        /// </summary>
        [SymDataField("UserName", "UserName", "SID_USERDESC", false, 2, DisplayTypes.Default, DisplayEditTypes.Readwrite, Constants.DEFAULT_CTRL_WIDTH)]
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
		#region Constructor

		/// <summary>
        /// Base Constructor.
		/// </summary>
         public BELLATORTuningOverride()
		{
		}
		#endregion
		
		#region Methods

        /// <summary>
        /// It sets the properties of the BELLATORTuningOverride.
        /// </summary>
        /// <param name="drec"></param>
        public override void CopyRecord(IDataRecord drec)
        {
        // Each column is copied only when it is not DBNull, so a NULL column leaves the property
        // at its current value. String columns are cast directly and must hold strings. Because
        // every assignment goes through a setter, loading also reaches the setters'
        // MarkForUpdation and SetDirtyFlag calls.
        if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
        // The time columns go through SymConverter from the column's runtime type to DateTime, so
        // the column need not already hold a DateTime. StartTime.GetType() always yields
        // typeof(DateTime) here.
        if (drec["StartTime"] != DBNull.Value) StartTime = (DateTime)SymConverter.Convert(drec["StartTime"].GetType(), drec["StartTime"], StartTime.GetType());
        if (drec["EndTime"] != DBNull.Value) EndTime = (DateTime)SymConverter.Convert(drec["EndTime"].GetType(), drec["EndTime"], EndTime.GetType());
        if (drec["PlantItem"] != DBNull.Value) PlantItem = (string)drec["PlantItem"];
        if (drec["Attribute"] != DBNull.Value) Attribute = (string)drec["Attribute"];
        if (drec["Mode"] != DBNull.Value) Mode = (string)drec["Mode"];
        if (drec["OverrideValue"] != DBNull.Value) OverrideValue = (string)drec["OverrideValue"];
        if (drec["UserName"] != DBNull.Value) UserName = (string)drec["UserName"];
        }

        /// <summary>
        /// It sets the BELLATORTuningOverride property values to the database parameters.
        /// </summary>
        /// <param name="IParams"></param>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter iParam in IParams)
            {
                // Constants.IPARAM is removed wherever it occurs in the parameter name before
                // matching, so the case labels are bare column names. A parameter whose stripped
                // name matches no case keeps the value it already had.
                switch (iParam.ParameterName.Replace(Constants.IPARAM, ""))
                {

                    case "ID": iParam.Value = ID; break;
                    // Times are written as strings produced by SymConverter rather than as
                    // DateTime values.
                    case "StartTime": iParam.Value = SymConverter.Convert(typeof(DateTime), StartTime, typeof(string)); break;
                    case "EndTime": iParam.Value = SymConverter.Convert(typeof(DateTime), EndTime, typeof(string)); break;
                    case "PlantItem": iParam.Value = PlantItem; break;
                    case "Attribute": iParam.Value = Attribute; break;
                    case "Mode": iParam.Value = Mode; break;
                    case "OverrideValue": iParam.Value = OverrideValue; break;
                    case "UserName": iParam.Value = UserName; break;
                }
                // This runs for every parameter, matched or not, so a null property or an unset
                // parameter is sent as DBNull.Value instead of null.
                if (iParam.Value == null) iParam.Value = DBNull.Value;

            }
        }
        #endregion
    }
}
