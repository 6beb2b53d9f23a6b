/*
 * Turns rows of the HistorianDataSetData table into objects of two shapes and back into command
 * parameters: LordaVexPoint holds a tag, period values, its ID and a dataset ID, while
 * LordaVexPointForHistTrend holds only the dataset ID and the average. Each tracked setter hands
 * the previous non-empty value to the base class's MarkForUpdation, with the current tick count,
 * before overwriting it. CopyRecord loads named columns through those setters, skipping DBNull,
 * and SetData copies properties into parameters whose names, without '@', match a field. All
 * values stay strings; nothing here parses or checks them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Points.
    /// </summary>
    [SymDataTable("HistorianDataSetData")]
    public class LordaVexPoint : BaseObject
    {
        /// <summary>
        /// The tag that the LordaVexPoints collection uses as its lookup key, so it is expected to
        /// be set before a point is added there.
        /// </summary>
        private string _histTag;
        /// <summary>
        /// The period values are kept as text exactly as read or assigned, with no numeric
        /// conversion.
        /// </summary>
        private string _startOfPeriodValue;
        private string _endOfPeriodValue;
        private string _spotValue;
        private string _averageValueForPeriodEntered;
        private string _id;
        private string _dataSetID;
        private string _startTime;
        private string _endTime;

        public LordaVexPoint()
        {
            // The constructor assigns a new GUID through the setter; _id is still null at that
            // point, so no update is marked.
            ID = Guid.NewGuid().ToString();
        }

        [SymKeyField("ID")]
        [SymDataField("ID", "ID", "SID_ID", true, 0, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string ID
        {
            get { return _id; }
            // The old value is recorded through MarkForUpdation only when it is non-empty, so the
            // first assignment, from null or empty, is not recorded as a change. The other
            // recorded fields follow the same rule.
            set
            {
                // Setting the same value again is still recorded, because there is no equality
                // check: with _id "A", assigning "A" records "A".
                if (_id != null && _id != "")
                {
                    // The property name is passed twice, and the tick count from the local clock
                    // is in 100-nanosecond units.
                    MarkForUpdation("ID", "ID", DateTime.Now.Ticks, _id);
                }
                // Assigned only after marking, so MarkForUpdation receives the value being
                // replaced, not the new one.
                _id = value;
            }
        }

        [SymDataField("DataSetID", "DataSetID", "SID_DATASETID", true, 0, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string DataSetID
        {
            get { return _dataSetID; }
            set
            {
                if (_dataSetID != null && _dataSetID != "")
                {
                    MarkForUpdation("DataSetID", "DataSetID", DateTime.Now.Ticks, _dataSetID);
                }
                // Once DataSetID is set to null or "", the next assignment is not recorded, just
                // as on first use.
                _dataSetID = value;
            }
        }

        [SymDataField("HistTag", "HistTag", "SID_HISTTAG", true, 0, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string HistTag
        {
            get { return _histTag; }
            set
            {
                if (_histTag != null && _histTag != "")
                {
                    MarkForUpdation("HistTag", "HistTag", DateTime.Now.Ticks, _histTag);
                }
                // Changing HistTag after a point has been added to LordaVexPoints does not update
                // that collection's index.
                _histTag = value;
            }
        }


        [SymDataField("StartOfPeriodValue", "StartOfPeriodValue", "SID_STARTOFPERIODVALUE", true, 1, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string StartOfPeriodValue
        {
            get { return _startOfPeriodValue; }
            set
            {
                if (_startOfPeriodValue != null && _startOfPeriodValue != "")
                {
                    MarkForUpdation("StartOfPeriodValue", "StartOfPeriodValue", DateTime.Now.Ticks, _startOfPeriodValue);
                }
                _startOfPeriodValue = value;
            }
        }

        [SymDataField("EndOfPeriodValue", "EndOfPeriodValue", "SID_ENDOFPERIODVALUE", true, 2, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string EndOfPeriodValue
        {
            get { return _endOfPeriodValue; }
            set
            {
                if (_endOfPeriodValue != null && _endOfPeriodValue != "")
                {
                    MarkForUpdation("EndOfPeriodValue", "EndOfPeriodValue", DateTime.Now.Ticks, _endOfPeriodValue);
                }
                _endOfPeriodValue = value;
            }
        }

        /// <summary>
        /// SpotValue, StartTime and EndTime have no SymDataField, so they are never loaded, saved
        /// or tracked.
        /// </summary>
        public string SpotValue
        {
            get { return _spotValue; }
            // Plain field assignment with no MarkForUpdation call.
            set { _spotValue = value; }
        }
        [SymDataField("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", "SID_AVERAGEVALEFORPERIODENTERD", true, 4, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string AverageValueForPeriodEntered
        {
            get { return _averageValueForPeriodEntered; }
            set
            {
                if (_averageValueForPeriodEntered != null && _averageValueForPeriodEntered != "")
                {
                    MarkForUpdation("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", DateTime.Now.Ticks, _averageValueForPeriodEntered);
                }
                _averageValueForPeriodEntered = value;
            }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        /// <summary>
        /// HistTag is read first, but ID is read after the row fields. Because the constructor has
        /// already set a GUID, loading a row's ID always records the replaced GUID through
        /// MarkForUpdation.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {
            // Each column is read by name, so a record without one of these columns throws, and
            // the casts expect string values in the row.
            if (drec["HistTag"] != DBNull.Value) HistTag = (string)drec["HistTag"];
            if (drec["StartOfPeriodValue"] != DBNull.Value) StartOfPeriodValue = (string)drec["StartOfPeriodValue"];
            if (drec["EndOfPeriodValue"] != DBNull.Value) EndOfPeriodValue = (string)drec["EndOfPeriodValue"];
            if (drec["AverageValueForPeriodEntered"] != DBNull.Value) AverageValueForPeriodEntered = (string)drec["AverageValueForPeriodEntered"];
            // Unlike the other fields, ID always holds a GUID here, so a non-null row ID is always
            // recorded as a change.
            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            // DataSetID starts null in this class, so the first load of it records nothing, unlike
            // LordaVexPointForHistTrend.
            if (drec["DataSetID"] != DBNull.Value) DataSetID = (string)drec["DataSetID"];
        }

        /// <summary>
        /// Null values become DBNull so that the provider sends SQL NULL rather than rejecting an
        /// unset parameter.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter p in IParams)
            {
                // Replace strips every '@', not only a leading one, so "@ID" and "ID" both match
                // the ID case; names that match no case fall through.
                switch(p.ParameterName.Replace("@",""))
                {
                    case "HistTag":
                        p.Value = HistTag;
                        break;
                    case "StartOfPeriodValue":
                        p.Value = StartOfPeriodValue;
                        break;
                    case "EndOfPeriodValue":
                        p.Value = EndOfPeriodValue;
                        break;
                    case "AverageValueForPeriodEntered":
                        p.Value = AverageValueForPeriodEntered;
                        break;
                    case "ID":
                        p.Value = ID;
                        break;
                    case "DataSetID":
                        p.Value = DataSetID;
                        break;

                 }
                // This runs for every parameter, matched or not, so an unmatched parameter left
                // null also becomes DBNull.
                if (p.Value == null) p.Value = DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Maps to the same HistorianDataSetData table but carries only the dataset ID and the average,
    /// for trend lookups.
    /// </summary>
    [SymDataTable("HistorianDataSetData")]
    public class LordaVexPointForHistTrend : BaseObject
    {
        private string _averageValueForPeriodEntered;
        private string _dataSetID;

        /// <summary>
        /// The generated value makes DataSetID non-empty from the start, so any later assignment,
        /// including from CopyRecord, is recorded.
        /// </summary>
        public LordaVexPointForHistTrend()
        {
            // Sets the field directly rather than through the setter, so no update is recorded for
            // the generated ID.
            _dataSetID = Guid.NewGuid().ToString();
        }

        [SymDataField("DataSetID", "DataSetID", "SID_DATASETID", true, 0, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string DataSetID
        {
            get { return _dataSetID; }
            set
            {
                // For example, a new object with a generated GUID that is then given "DS1" records
                // the GUID, and a second change to "DS2" records "DS1".
                if (_dataSetID != null && _dataSetID != "")
                {
                    MarkForUpdation("DataSetID", "DataSetID", DateTime.Now.Ticks, _dataSetID);
                }
                _dataSetID = value;
            }
        }

        /// <summary>
        /// Uses a different display text key from the same property on LordaVexPoint, though both
        /// map to the same column.
        /// </summary>
        [SymDataField("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", "SID_AVGVALUEFORPRDENTERED", true, 4, DisplayTypes.Text, DisplayEditTypes.Label, 0.2)]
        public string AverageValueForPeriodEntered
        {
            get { return _averageValueForPeriodEntered; }
            set
            {
                if (_averageValueForPeriodEntered != null && _averageValueForPeriodEntered != "")
                {
                    MarkForUpdation("AverageValueForPeriodEntered", "AverageValueForPeriodEntered", DateTime.Now.Ticks, _averageValueForPeriodEntered);
                }
                _averageValueForPeriodEntered = value;
            }
        }

        public override void CopyRecord(IDataRecord drec)
        {
            // Columns are read by name, so the record must carry both AverageValueForPeriodEntered
            // and DataSetID, even when the query needs only one.
            if (drec["AverageValueForPeriodEntered"] != DBNull.Value) AverageValueForPeriodEntered = (string)drec["AverageValueForPeriodEntered"];
            // A non-null DataSetID from the row replaces the constructor's GUID and records it
            // through MarkForUpdation.
            if (drec["DataSetID"] != DBNull.Value) DataSetID = (string)drec["DataSetID"];
        }

        /// <summary>
        /// Fills only the average and dataset ID parameters; any other parameter keeps its value,
        /// or becomes DBNull if it was null.
        /// </summary>
        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter p in IParams)
            {
                switch (p.ParameterName.Replace("@", ""))
                {
                    case "AverageValueForPeriodEntered":
                        p.Value = AverageValueForPeriodEntered;
                        break;
                    case "DataSetID":
                        p.Value = DataSetID;
                        break;

                }
                // An average that was never loaded stays null and is therefore sent as DBNull.
                if (p.Value == null) p.Value = DBNull.Value;
            }
        }
    }
}
