using System;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// The arguments associated with a opening run
    /// </summary>
    public class RunStartedEventArgs : EventArgs
    {
        private DateTime start;
        private DateTime end;
        /// <summary>
        /// Whether the run reads live data or a local pilot source.
        /// </summary>
        private DataSource sourceData;

        /// <summary>
        /// The start time for starting a run i.e. which is passed onto ETX
        /// </summary>
        public DateTime StartTime
        {
            get { return start; }
            set { start = value; }
        }

        /// <summary>
        /// The end time for starting a run i.e. which is passed onto ETX
        /// </summary>
        public DateTime EndTime
        {
            get { return end; }
            set { end = value; }
        }

        /// <summary>
        /// The so called source data for use i.e. live or local pilot.
        /// </summary>
        public DataSource SourceData
        {
            get { return sourceData; }
            set { sourceData = value; }
        }
    }
}
