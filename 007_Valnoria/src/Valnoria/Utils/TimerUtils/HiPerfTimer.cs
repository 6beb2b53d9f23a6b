using System.Diagnostics;

namespace Valnoria.Utils.TimerUtils
{
    /// <summary>
    /// Measures the time taken by a piece of work: Start, Stop, then Duration in seconds.
    /// </summary>
    public class HiPerfTimer
    {
        private long _startTicks;
        private long _stopTicks;

        public HiPerfTimer()
        {
        }

        public void Start()
        {
            _startTicks = Stopwatch.GetTimestamp();
        }

        public void Stop()
        {
            _stopTicks = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Seconds between the last Start and Stop.
        /// </summary>
        public double Duration
        {
            get { return (double)(_stopTicks - _startTicks) / Stopwatch.Frequency; }
        }
    }
}
