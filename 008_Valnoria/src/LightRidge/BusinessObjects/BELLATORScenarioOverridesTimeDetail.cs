using System;
using System.Collections.Generic;
using System.Text;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// One time window for scenario overrides, stored in ScenarioOverridesTimeDetail and keyed by
    /// ID.
    /// </summary>
    [SymDataTable("ScenarioOverridesTimeDetail")]
    public class BELLATORScenarioOverridesTimeDetail : BaseObject
    {
        #region fields
        private string _id;
        private DateTime _startTime;
        private DateTime _endTime;
        #endregion

        #region constructors
        /// <summary>
        /// initializes a new instance of this class.
        /// </summary>
        public BELLATORScenarioOverridesTimeDetail()
        {
        }
        #endregion

        #region properties

        /// <summary>
        /// gets or sets the ID value depending the state of record.
        /// </summary> 
        [SymDataField("ID", "ID", "ID", true, 0, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Read, 0.2)]
        [SymKeyField("ID")]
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

        /// <summary>
        /// gets or sets the StartTime value depending the state of record.
        /// try any valdation code here for StartTime field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("StartTime", "StartTime", "SID_STARTTIME", true, 3, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit, 0.2)]
        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                // The old start time is captured as text before the assignment, so MarkForUpdation
                // receives the previous value. Moving this below the assignment would record the
                // new value instead.
                MarkForUpdation("StartTime", "StartTime", DateTime.Now.Ticks, _startTime.ToString());
                _startTime = value;
                SetDirtyFlag("StartTime");
            }
        }

        /// <summary>
        /// gets or sets the EndTime value depending the state of record.
        /// try any valdation code here for EndTime field.
        /// use dirty flag to maintain the state of field for dabase opreation.
        /// </summary> 
        [SymDataField("EndTime", "EndTime", "SID_ENDTIME", true, 4, Enums.DisplayTypes.Text, Enums.DisplayEditTypes.Edit, 0.2)]
        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                // The old end time is captured before the assignment, the same way as StartTime.
                MarkForUpdation("EndTime", "EndTime", DateTime.Now.Ticks, _endTime.ToString());
                _endTime = value;
                SetDirtyFlag("EndTime");
            }
        }
        #endregion

        /// <summary>
        /// CopyRecord method copied to actual property value from the data record.
        /// </summary>
        /// <param name="drec">datarecord</param>
        public override void CopyRecord(IDataRecord drec)
        {
            // DBNull columns are skipped, so the property keeps its current value. On a new
            // instance that value is DateTime.MinValue.
            if (drec["ID"] != System.DBNull.Value)
                ID = (string)drec["ID"];

            if (drec["StartTime"] != System.DBNull.Value)
                StartTime = (DateTime)SymConverter.Convert(drec["StartTime"].GetType(), drec["StartTime"], StartTime.GetType());

            if (drec["EndTime"] != System.DBNull.Value)
                EndTime = (DateTime)SymConverter.Convert(drec["EndTime"].GetType(), drec["EndTime"], EndTime.GetType());
        }
        /// <summary>
        /// Set the field values as per data base sequence so as helpful for synchronzing with the database while upadation.
        /// </summary>
        /// <param name="IParams">IDataParametersCollection reference where as iDataparameter presents each field value.</param>
        public override void SetData(IDataParameterCollection IParams)
        {
            string sParaname;
            foreach (IDataParameter iParam in IParams)
            {
                // A leading "@" is removed, so "@StartTime" and "StartTime" both match the cases
                // below.
                sParaname = iParam.ParameterName.Replace("@", "");
                switch (sParaname)
                {
                    case "ID":
                        iParam.Value = ID;
                        break;

                    case "StartTime":
                        // Times are sent to the parameter as strings produced by SymConverter, not
                        // as DateTime values.
                        iParam.Value = SymConverter.Convert(typeof(DateTime), this.StartTime, typeof(string));
                        break;

                    case "EndTime":
                        iParam.Value = SymConverter.Convert(typeof(DateTime), this.EndTime, typeof(string));
                        break;

                    // Parameters with names not listed here keep whatever value they already had.
                    default:
                        break;
                }

                // A null value becomes DBNull, so the column receives SQL NULL.
                if (iParam.Value == null)
                    iParam.Value = DBNull.Value;
            }
        }
    }
    /// <summary>
    /// A collection of time windows that can be looked up by the text of their start and end times.
    /// </summary>
    public class BELLATORScenarioOverridesTimeDetails : CustomCollection
    {
        private Dictionary<string, BELLATORScenarioOverridesTimeDetail> scenarioOverrideTimeDetailFinder = new Dictionary<string, BELLATORScenarioOverridesTimeDetail>();

        public BELLATORScenarioOverridesTimeDetails()
        {
            ItemType = typeof(BELLATORScenarioOverridesTimeDetail);
            this.ItemAdded+=new EventHandler(BELLATORScenarioOverridesTimeDetails_ItemAdded);
        }

        private void BELLATORScenarioOverridesTimeDetails_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORScenarioOverridesTimeDetail scenarioOverrideTimeDetail = sender as BELLATORScenarioOverridesTimeDetail;
                // The key joins two 19-character "MM-dd-yyyy HH:mm:ss" strings into one
                // 38-character key. Callers of the lookup must use the same format.
                string sStartTime = scenarioOverrideTimeDetail.StartTime.ToString("MM-dd-yyyy HH:mm:ss");
                string sEndTime = scenarioOverrideTimeDetail.EndTime.ToString("MM-dd-yyyy HH:mm:ss");
                // If a window with the same start and end already exists, the first one stays
                // indexed and the later one is only in the list. The key is built when the item is
                // added. Later changes to StartTime or EndTime do not re-key it.
                if (!scenarioOverrideTimeDetailFinder.ContainsKey(sStartTime + sEndTime))
                {
                    scenarioOverrideTimeDetailFinder.Add(sStartTime + sEndTime, scenarioOverrideTimeDetail);

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// startTime and endTime must already be in "MM-dd-yyyy HH:mm:ss" form. An unknown pair
        /// raises KeyNotFoundException, which is caught, and null is returned.
        /// </summary>
        public BELLATORScenarioOverridesTimeDetail GetScenarioOverrideTimeDetailfromStartTimeandEndTime(string startTime, string endTime)
        {
            try
            {
                return scenarioOverrideTimeDetailFinder[startTime + endTime];
            }
            catch (Exception ex)
            {
                string sMsg = ex.Message;
                return null;
            }
        }
    }

}
