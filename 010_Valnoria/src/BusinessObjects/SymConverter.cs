/*
 * Converts between strings and DateTime values in one fixed month-day-year, 24-hour text format.
 * Values are read and written with a shared en-US culture that the static constructor builds once.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Valnoria.BusinessObjects
{
    public class SymConverter
    {
        //Date Time format
        public const string BELLATOR_DATE_TIME_FORMAT = "MM-dd-yyyy HH:mm:ss";

        //custom culture
        private static CultureInfo culture;

        static SymConverter()
        {
            //Initialize the custom culture
            culture = new CultureInfo("en-US");
            // Setting FullDateTimePattern makes the culture's full date-time pattern match the
            // constant format.
            culture.DateTimeFormat.FullDateTimePattern = BELLATOR_DATE_TIME_FORMAT;
        }

        // to convert the incoming source value based on source type to the target type for UI
        public static object Convert(Type sourceType, object sourceValue, Type targetType)
        {
            try
            {
                if ((sourceType == typeof(string)) && (targetType == typeof(DateTime)))
                {
                    //string -> date
                    return DateTime.ParseExact((string)sourceValue, BELLATOR_DATE_TIME_FORMAT, Culture, DateTimeStyles.NoCurrentDateDefault);
                }
                if ((sourceType == typeof(DateTime)) && (targetType == typeof(string)))
                {
                    //date -> string
                    DateTime date = (DateTime)sourceValue;
                    return date.ToString(BELLATOR_DATE_TIME_FORMAT, Culture);
                }
                // Any other type pair returns null. So does a failed parse or a value whose
                // runtime type does not match sourceType, and those failures also trigger
                // Debug.Assert in debug builds.
                return null;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.Message, e.StackTrace);
                return null;
            }
        }
        #region Properties

        public static CultureInfo Culture
        {
            get
            { return culture; }
        }
        #endregion
    }
}
