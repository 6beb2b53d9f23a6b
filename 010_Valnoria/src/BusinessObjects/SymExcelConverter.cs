using System;
using System.Globalization;

namespace Valnoria.BusinessObjects
{
    public class SymExcelConverter : SymConverter
    {
        static SymExcelConverter()
        {
        }

        // to convert the incoming source value based on source type to the target type
        public new static object Convert(Type sourceType, object sourceValue, Type targetType)
        {
            try
            {
                //If same, dont have to convert
                if (sourceType.Equals(targetType))
                {
                    // The same instance is returned as is when no conversion is needed.
                    return sourceValue;
                }
                //Captures all Source type - string to Target type DateTime
                else if ((sourceType == typeof(string)) && (targetType == typeof(DateTime)))
                {
                    //string -> date
                    return DateTime.ParseExact((string)sourceValue, BELLATOR_DATE_TIME_FORMAT, SymConverter.Culture, DateTimeStyles.NoCurrentDateDefault);
                }
                //Captures all Source type - double to Target type string
                else if ((sourceType == typeof(double)) && (targetType == typeof(string)))
                {
                    // The en-US culture always writes a period as the decimal point, e.g. 1234.5
                    // gives "1234.5".
                    return System.Convert.ToString((double)sourceValue, SymConverter.Culture);
                }
                //Captures all Source type - int to Target type string
                else if ((sourceType == typeof(int)) && (targetType == typeof(string)))
                {
                    return System.Convert.ToString((int)sourceValue, SymConverter.Culture);
                }
                //Captures all Source type - string to Target type double
                else if ((sourceType == typeof(string)) && (targetType == typeof(double)))
                {
                    double d;
                    // Accepts thousands separators, exponents and a trailing sign, e.g. "1,234.5"
                    // gives 1234.5 and "12-" gives -12.
                    double.TryParse((string)sourceValue,
                        NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                        NumberStyles.AllowThousands | NumberStyles.AllowExponent |
                        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                        NumberStyles.AllowTrailingSign, SymConverter.Culture,
                        out d);
                    // An unparsable string yields 0.0, not null.
                    return d;
                }
                //Captures all Source type - string to Target type int
                else if ((sourceType == typeof(string)) && (targetType == typeof(int)))
                {
                    // Malformed or out-of-range text throws here, and the catch turns that into
                    // null.
                    return System.Convert.ToInt32((string)sourceValue, SymConverter.Culture);
                }
                //Captures all Source type - bool to Target type int
                else if ((sourceType == typeof(bool)) && (targetType == typeof(int)))
                {
                    // true gives 1, false gives 0.
                    return System.Convert.ToInt32((bool)sourceValue, SymConverter.Culture);
                }
                //Captures all Source type - bool to Target type string
                else if ((sourceType == typeof(bool)) && (targetType == typeof(string)))
                {
                    // Gives "True" or "False".
                    return System.Convert.ToString((bool)sourceValue, SymConverter.Culture);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // Unlike the base converter, failures return null without a debug assertion.
                return null;
            }
        }
    }
}
