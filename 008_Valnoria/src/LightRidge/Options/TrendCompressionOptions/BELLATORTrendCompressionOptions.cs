/*
 * Serializable settings for trend compression: a run count and an array of periods. Each period is
 * paired with a number of points and written as a string of hours. PeriodsDetails starts null and
 * NumberOfRuns starts 0 until set.
 */
using System;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.TrendCompressionOptions
{
    [Serializable]
    public class BELLATORTrendCompressionDetails
    {
        #region Declarations

        private BELLATORTrendCompressionPeriodDetails[] _periodsDetails;
        private int _noOfRuns;

        #endregion

        public BELLATORTrendCompressionDetails()
        {
        }

        #region Properties

        public BELLATORTrendCompressionPeriodDetails[] PeriodsDetails
        {
            get { return _periodsDetails; }
            set { _periodsDetails = value; }
        }

        public int NumberOfRuns
        {
            get { return _noOfRuns; }
            set { _noOfRuns = value; }
        }

        #endregion
    }

    [Serializable]
    public class BELLATORTrendCompressionPeriodDetails
    {
        #region Declarations

        private TimeSpan _period;
        private int _noOfPoints;

        #endregion

        #region Properties

        public String Period
        {
            // Returns the period in hours as text, for example "24" for one day. A fractional
            // value such as 1.5 hours would print with the current culture's decimal separator.
            get { return _period.TotalHours.ToString(); }
            // The text must parse as a whole number, so "1.5" throws FormatException and "24"
            // becomes a one-day TimeSpan.
            set { _period = TimeSpan.FromHours(int.Parse(value)); }
        }

        public int NumberOfPoints
        {
            get { return _noOfPoints; }
            set { _noOfPoints = value; }
        }

        #endregion

        public BELLATORTrendCompressionPeriodDetails()
        {
        }
    }
}
