/*
 * Compares times of day and converts date strings between system time zones. Both CompareDate
 * overloads look only at hour, minute and second, so the calendar date and milliseconds never
 * affect the result. GetTimeZones builds the display-name list of the system zones once and keeps
 * it in _timezones. ConvertTime finds its target zone by matching a display name from that same
 * list, so a name picked from GetTimeZones is the form it expects. On any failure, ConvertTime
 * returns what it parsed instead of throwing.
 */
using System;
using Valnoria.BusinessObjects;
using System.Collections.ObjectModel;
namespace Fenvevel.Utils
{
    /// <summary>
    /// Summary description for DateUtils
    /// </summary>
    public class DateUtils
    {
        public DateUtils()
        {
        }
        #region Date Comparson Routine for Scheduling Screen validaitons
        /// <summary>
        /// Returns true when the destination time of day is at or after the source time of day.
        /// Example: source 10:34:20 and destination 10:34:20 gives true, while destination 09:59:59
        /// gives false even if it falls on a later day.
        /// </summary>
        public static bool CompareDate(DateTime dtSourceDate,DateTime dtDestinationDate)
        {
            int hours1,minutes1,seconds1;

            int hours2,minutes2,seconds2;
            bool boolSouceInLessOrEq=false;

            hours1=dtSourceDate.Hour;
            minutes1=dtSourceDate.Minute;
            seconds1=dtSourceDate.Second;

            hours2=dtDestinationDate.Hour;
            minutes2=dtDestinationDate.Minute;
            seconds2=dtDestinationDate.Second;


            // Hours decide first; minutes are checked only on an hour tie, and seconds only on an
            // hour and minute tie.
            if(hours2>hours1)  // True 06:34  or 10:34
                boolSouceInLessOrEq=true;
            else if (hours2==hours1)
            {
                    if(minutes2>minutes1)
                        boolSouceInLessOrEq=true;
                    else if(minutes2==minutes1)
                    {
                        // Equal seconds count as true, which makes identical times pass.
                        if(seconds2 >=seconds1)
                            boolSouceInLessOrEq=true;
                    }
                    else
                        boolSouceInLessOrEq=false;
            }
            else
                boolSouceInLessOrEq=false;

                return boolSouceInLessOrEq;
        }

        // Date comparison with advance increment
        public static bool CompareDate(DateTime dtSourceDate, DateTime dtDestinationDate, int advanceIncrement)
        {
            int hours1, minutes1, seconds1;

            int hours2, minutes2, seconds2;
            bool boolSouceInLessOrEq = false;

            hours1 = dtSourceDate.Hour;
            minutes1 = dtSourceDate.Minute;
            seconds1 = dtSourceDate.Second;

            hours2 = dtDestinationDate.Hour;
            minutes2 = dtDestinationDate.Minute;
            seconds2 = dtDestinationDate.Second;


            if (hours2 > hours1)  // True 06:34  or 10:34
                boolSouceInLessOrEq = true;
            else if (hours2 == hours1)
            {
                if (minutes2 > minutes1)
                    boolSouceInLessOrEq = true;
                else if (minutes2 == minutes1)
                {
                    // The increment applies only when hour and minute match, and seconds1 plus the
                    // increment can go past 59. Example: source 10:34:50 with increment 15 needs
                    // seconds2 of at least 65, so 10:34:59 gives false, while 10:35:00 gives true
                    // through the minutes branch.
                    if (seconds2 >= (seconds1+advanceIncrement))
                        boolSouceInLessOrEq = true;
                }
                else
                    boolSouceInLessOrEq = false;
            }
            else
                boolSouceInLessOrEq = false;

            return boolSouceInLessOrEq;
        }
        #endregion


        #region Time Zone Region
        /// <summary>
        /// Cached zone display names. The cache is filled on the first call and reused afterwards.
        /// </summary>
        private static string[] _timezones;

        /// <summary>
        /// Gets TimeZone Id's.
        /// </summary>
        /// <returns></returns>
        public static string[] GetTimeZones()
        {
            // The list is rebuilt when the cache is null or empty, so an empty system list is
            // fetched again on every call.
            if (_timezones == null || _timezones.Length == 0)
            {
                ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();
                string[] timeZoneNames = new string[timeZones.Count];

                for (int i = 0; i < timeZones.Count; i++)
                    timeZoneNames.SetValue(timeZones[i].DisplayName, i);

                _timezones = timeZoneNames;
                // The cached array itself is returned, so a caller that changes an element changes
                // what later callers get.
                return timeZoneNames;

            }

            return _timezones;
        }

        /// <summary>
        /// Convert between timezones.
        /// </summary>
        /// <returns></returns>
        public static DateTime ConvertTime(string dateTimeString, string destinationTimeZoneString)
        {
            DateTime convertedDateTime = new DateTime();
            try
            {
                // If parsing fails, the catch returns the default DateTime that was set above.
                convertedDateTime = DateTime.Parse(dateTimeString, SymConverter.Culture);

                // A null or empty zone name returns the parsed value unconverted.
                if (string.IsNullOrEmpty(destinationTimeZoneString))
                    return convertedDateTime;

                TimeZoneInfo destinationTimeZone = FindTimeZoneInfoFromDisplayName(destinationTimeZoneString);

                // TimeZoneInfo.ConvertTime takes the source zone from the value's Kind, and an
                // Unspecified value is treated as local. When the lookup found no zone, the null
                // argument throws, and the catch returns the parsed value unconverted.
                return TimeZoneInfo.ConvertTime(convertedDateTime, destinationTimeZone);
                
            }
            catch
            {
                return convertedDateTime;
            }
        }

        /// <summary>
        /// Get the TimeZoneInfo instance based on display name.
        /// </summary>
        /// <returns></returns>
        private static TimeZoneInfo FindTimeZoneInfoFromDisplayName(string displayName)
        {
            // Scans the zones in order with an exact, case-sensitive comparison, and the first
            // match wins. It returns null when no display name matches.
            ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();

            foreach (TimeZoneInfo timeZone in timeZones)
            {
                if (timeZone.DisplayName == displayName)
                    return timeZone;
            }

            return null;
        }
        #endregion

     
    }
}
