/*
 * Adapts the ILordaVex interface to native exports of PISDKWrapper.dll through P/Invoke. Each
 * interface method allocates 255-character StringBuilder buffers for value and error text and
 * formats any DateTime as "dd-MMM-yy HH:mm:ss" with the invariant culture. It then calls the
 * native routine and converts its result: a zero code gives a HistValue, true or a parsed date,
 * and a nonzero code logs the native error text and returns null, false or DateTime(1,1,1). The
 * class has no fields, so the adapter keeps no connection state of its own between Connect, the
 * reads and writes, and Terminate.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using LordaVex;
using System.Globalization;
using Valnoria.Utils.MessageLogger;

namespace PISDKAdapter
{
    /// <summary>
    /// Deriving from MarshalByRefObject means callers in another application domain reach this
    /// instance through a proxy instead of receiving a copy.
    /// </summary>
    public class LRRPIAdapter : MarshalByRefObject, ILordaVex
    {
        //Definitions of imported routines
        [DllImport("PISDKWrapper.dll")]
        public static extern int GetSnapShot(string tagName, string serverName, StringBuilder valString,
            int maxValCount, StringBuilder errString, int maxErrorStringCount);

        [DllImport("PISDKWrapper.dll")]
        public static extern int GetArcValue(string tagName, string serverName, string time, StringBuilder valString,
            int maxValCount, StringBuilder errString, int maxErrorStringCount);

        [DllImport("PISDKWrapper.dll")]
        public static extern int GetCalcValue(string tagName, string serverName, string timeStart, string endTime,
            StringBuilder valString, int maxValCount, StringBuilder errString, int maxErrorStringCount);

        [DllImport("PISDKWrapper.dll")]
        public static extern int Connect(string serverName, StringBuilder errString, int maxErrorStringCount);

        [DllImport("PISDKWrapper.dll")]
        public static extern int Terminate();

        [DllImport("PISDKWrapper.dll")]
        public static extern int PutValue(string tagName, string serverName, string time, float val, StringBuilder errString, int maxErrorStringCount);

        [DllImport("PISDKWrapper.dll")]
        public static extern int GetCreationDate(string tagName, string serverName, StringBuilder valString, 
            int maxValCount, StringBuilder errString, int maxErrorStringCount);

        /// <summary>
        /// Unlike the others this export returns a string. The unit text is read from valString,
        /// and the return is only compared with null.
        /// </summary>
        [DllImport("PISDKWrapper.dll")]
        public static extern string GetPointUnitString(string tagName, string serverName, StringBuilder valString,
            int maxValCount, StringBuilder errString, int maxErrorStringCount);

        public LRRPIAdapter()
        {
        }

        /// <summary>
        /// The native return code is discarded, so this always reports true, and
        /// ILordaVex.Terminate drops even that.
        /// </summary>
        private bool TerminatePISDK()
        {
            Terminate();
            return true;
        }

        HistValue ILordaVex.GetCurrentValue(string tagName,string serverName)
        {

            HistValue histValue = null;
            // The capacity of 255 equals the max count passed to the native call, so the routine
            // is never told it has more room than the buffer holds.
            StringBuilder valString = new StringBuilder(255);
            StringBuilder errString = new StringBuilder(255);

            int errVal = GetSnapShot(tagName,serverName, valString, 255, errString, 255);
            // On a nonzero code the method returns null, so callers must handle a missing
            // HistValue.
            if (errVal != 0)
            {
                Logger.LogMessage(" Error in GetCurrentValue :" + errString.ToString(), Logger.Level.ERROR);

                return histValue;
            }
            else
            {
                histValue = new HistValue();
                histValue.Value = valString.ToString();
                return histValue;
            }
        }

        HistValue ILordaVex.GetArchiveValue(DateTime time, string tagName,string serverName)
        {
            HistValue histValue = null;
            // The invariant culture keeps the month abbreviation English whatever the thread
            // culture is, so the native side always gets the same layout.
            string timeString = time.ToString("dd-MMM-yy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            StringBuilder valString = new StringBuilder(255);
            StringBuilder errString = new StringBuilder(255);

            int errVal = GetArcValue(tagName, serverName, timeString, valString, 255, errString, 255);
            if (errVal != 0)
            {
                Logger.LogMessage(" Error in GetArchiveValue :" + errString.ToString(), Logger.Level.ERROR);
                return histValue;
            }
            else
            {
                histValue = new HistValue();
                histValue.Value = valString.ToString();
                return histValue;
            }
        }

        HistValue ILordaVex.GetCalculateValue(DateTime startTime, DateTime endTime, string tagName, string serverName)
        {
            HistValue histValue = null;
            
            // Both bounds use the same layout and are passed start first, then end.
            string startTimeString = startTime.ToString("dd-MMM-yy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            string endTimeString = endTime.ToString("dd-MMM-yy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            StringBuilder valString = new StringBuilder(255);
            StringBuilder errString = new StringBuilder(255);

            int errVal = GetCalcValue(tagName, serverName, startTimeString, endTimeString, valString, 255, errString, 255);
            if (errVal != 0)
            {
                Logger.LogMessage(" Error in GetCalculateValue :" + errString.ToString(), Logger.Level.ERROR);
                return histValue;
            }
            else
            {
                histValue = new HistValue();
                histValue.Value = valString.ToString();
                return histValue;
            }
        }
        void ILordaVex.Terminate()
        {
            TerminatePISDK();
        }
        /// <summary>
        /// The native code is returned unchanged; the caller owns errString and must pass its real
        /// capacity as maxErrorStringCount.
        /// </summary>
        int ILordaVex.Connect(string serverName, StringBuilder errString, int maxErrorStringCount)
        {
            return Connect(serverName, errString, maxErrorStringCount);
        }

        bool ILordaVex.PutValue(string tagName, string serverName, DateTime time, float val)
        {
            string timeString = time.ToString("dd-MMM-yy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            StringBuilder errString = new StringBuilder(255);

            // The float is passed straight through, and success depends only on the native code
            // being zero.
            int errVal = PutValue(tagName, serverName, timeString , val, errString, 255);

            if (errVal != 0)
            {
                Logger.LogMessage(" Error in PutValue :" + errString.ToString(), Logger.Level.ERROR);
                return false;
            }
            else
            {
                return true;
            }
        }
        DateTime ILordaVex.GetPointCreationDateTime(string tagName,string serverName)
        {
            int errVal;
            StringBuilder valReturnString = new StringBuilder(255);
            StringBuilder errReturnString = new StringBuilder(255);

            errVal= GetCreationDate(tagName,serverName,valReturnString, 255,  errReturnString, 255);
            if(errVal != 0)
            {
                Logger.LogMessage(" Error in PutValue :" + errReturnString.ToString(), Logger.Level.ERROR);
                // DateTime(1,1,1) equals DateTime.MinValue and serves as the failure result, since
                // a DateTime cannot be null.
                return new DateTime(1, 1, 1);
            }
            else
            {
                // DateTime.Parse with the en-US culture reads English month abbreviations, and it
                // throws FormatException if the returned text cannot be parsed.
                CultureInfo provider = new CultureInfo("en-US");
                provider.DateTimeFormat.FullDateTimePattern = "DD-MMM-YY HH:MM:SS";
                return DateTime.Parse(valReturnString.ToString(),provider);
            }

        }  
        string ILordaVex.GetPointUnitString(string tagName, string serverName)
        {
            string pointStringVal;
            StringBuilder valReturnString = new StringBuilder(255);
            StringBuilder errReturnString = new StringBuilder(255);


            // Both branches return the contents of valReturnString, so the result is the same
            // either way; only the logging depends on pointStringVal.
            pointStringVal = GetPointUnitString(tagName, serverName, valReturnString, 255, errReturnString, 255);
            if (pointStringVal != null)
            {
                Logger.LogMessage(" Error in PutValue :" + errReturnString.ToString(), Logger.Level.ERROR);
                return valReturnString.ToString();
            }
            else
            {
                return valReturnString.ToString();
            }
            
        }
    }
}
