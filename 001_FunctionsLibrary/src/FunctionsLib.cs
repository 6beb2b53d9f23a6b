using System;
using System.Collections;
using System.Reflection;

namespace FunctionsLibrary
{
   public class FunctionsLib
    {
        #region Fields
       /// <summary>
       /// Static, so every caller sees whichever list was assigned last.
       /// </summary>
       static ArrayList methodList ;
       #endregion
       
       #region Methodes

        public static double MAX(params double[] valueArray)
        {
            // Seeding with the first value lets all-negative input work, so {-5,-2} gives -2,
            // while an empty array returns 0.0. The loop rechecks index 0, which cannot change the
            // result.
            double maxvalue = valueArray.Length > 0 ? valueArray[0] : 0.0;
            for (int i = 0; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                if (value > maxvalue)
                {
                    maxvalue = value;
                }
            }
            return maxvalue;
        }
        public static double MIN(params double[] valueArray)
        {
            // There is no empty check here, so an empty array throws IndexOutOfRangeException.
            double minValue = valueArray[0];
            for (int i = 0; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                if (value < minValue)
                {
                    minValue = value;
                }
            }
            return minValue;
        }
        public static double SUM(params double[] valueArray)
        {
            double sumValue = 0.0;
            for (int i = 0; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                sumValue = sumValue + value;
            }
            return sumValue;
            
        }
        public static double MULTIPLICATION(params double[] valueArray)
        {
            
            // Starts from the first value and multiplies from index 1 on, so {2,3,4} gives 2*3*4 =
            // 24. An empty array throws IndexOutOfRangeException.
            double multiplicationValue = valueArray[0];
            for (int i = 1; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                multiplicationValue = multiplicationValue * value;
            }
            return multiplicationValue;
        }
        public static double DIVISION(double Divisor, double Divider)
        {
            // Plain double division, so a zero Divider yields infinity or NaN rather than an
            // exception: 1/0 is positive infinity and 0/0 is NaN.
            return Divisor / Divider;
        }
        public static double AVERAGE(params double[] valueArray)
        {
            double averageValue = 0;
            for (int i = 0; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                averageValue = value + averageValue;
            }
            // An empty array divides 0 by 0 and returns NaN.
            averageValue = averageValue / valueArray.Length;
            return averageValue;
        }
        public static double STDEV(params double[] valueArray)
        {
            double sumOfSquares = 0;
            int count = 0;
            double average = AVERAGE(valueArray);
            for (int i = 0; i < valueArray.Length; i++)
            {
                double value = valueArray[i];
                double deviation = average - value;
                double square = deviation * deviation;
                sumOfSquares = sumOfSquares + square;
                count++; 

            }
            // Dividing by count - 1 gives the sample standard deviation. For {2,4,6} the mean is
            // 4, the squares sum to 4+0+4 = 8, and 8/2 = 4 gives a result of 2. A single value
            // gives 0/0, which is NaN.
            return Math.Sqrt(sumOfSquares / (count - 1));
        }
        /// <summary>
        /// Max
        /// </summary>
        public static double MAX(ArrayList valueArray)
        {
            double maxvalue = valueArray.Count > 0 ? Convert.ToDouble(valueArray[0]) : 0.0;
            for (int i = 0; i < valueArray.Count; i++)
            {
                double value = Convert.ToDouble(valueArray[i]);
                if (value > maxvalue)
                {
                    maxvalue = value;
                }
            }
            return maxvalue;
        }
        public static double MIN(ArrayList valueArray)
        {
            // Unlike the params MIN, an empty list returns 0.0 here instead of throwing.
            double minvalue = valueArray.Count > 0 ? Convert.ToDouble(valueArray[0]) : 0.0;
            for (int i = 0; i < valueArray.Count; i++)
            {
                double value = Convert.ToDouble(valueArray[i]);
                if (value < minvalue)
                {
                    minvalue = value;
                }
            }
            return minvalue;
        }
        public static double SUM(ArrayList valueArray)
        {
            double sumValue = 0.0;
            for (int i = 0; i < valueArray.Count; i++)
            {
                double value = Convert.ToDouble(valueArray[i]);
                sumValue = sumValue + value;
            }
            return sumValue;
        }
        public static double AVERAGE(ArrayList valueArray)
        {
            double averageValue = 0;
            for (int i = 0; i < valueArray.Count; i++)
            {
                double value = System.Convert.ToDouble(valueArray[i]);
                averageValue = value + averageValue;
            }
            // An empty list gives 0/0, which is NaN.
            averageValue = averageValue / valueArray.Count;
            return averageValue;
        }
        public static double STDEV(ArrayList valueArray)
        {
            double sumOfSquares = 0;
            int count = 0;
            double average = AVERAGE(valueArray);
            for (int i = 0; i < valueArray.Count; i++)
            {
                double value = System.Convert.ToDouble(valueArray[i]);
                double deviation = average - value;
                double square = deviation * deviation;
                sumOfSquares = sumOfSquares + square;
                count++; 

            }
            // Same sample formula as the params STDEV, so fewer than two items yields NaN.
            return Math.Sqrt(sumOfSquares / (count - 1));
        }
       /// <summary>
       /// This funtion returns trigonometric sine of the specified angle.
       /// </summary>
        public static double SIN(int convetValue)
        {
            // Math.Sin reads the value as radians, and the int parameter admits only whole
            // radians; for example, SIN(1) is about 0.8415.
            return Math.Sin(convetValue);
        }
        /// <summary>
        /// Cosine returns trigonometric cosine of the specified angle.
        /// </summary>
        public static double COS(int convetValue)
        {
            // Also in radians, so COS(0) is 1.
            return Math.Cos(convetValue);
        }
        /// <summary>
        /// RETURNS THE POWER OF X TO Y
        /// </summary>
        public static double PowerOfXToY(double x, double y)
        {
            // For example, Math.Pow(2, 10) is 1024, and a negative x with a fractional y gives
            // NaN.
            return Math.Pow(x, y);
        }
        #endregion
        #region Properties
       
        public static ArrayList MethodList
        {
            get
            {
               return methodList;
            }
            set
            {
                methodList = value;
            }
        }
        public static void FillMethodList()
        {

            ArrayList currentMethodList = new ArrayList();
            Type functionClass = Type.GetType("FunctionsLibrary.FunctionsLib");
            // GetMethods() with no flags returns public members only. Only the public static
            // methods that work out a number are listed, so FillMethodList itself and the
            // MethodList property accessors get_MethodList and set_MethodList are left out.
            // Overloads such as the two MAX methods each add their own entry, which gives
            // duplicate names.
            MethodInfo[] methods = functionClass.GetMethods();
            LogicalFunctions logicalMethodItem;
            foreach (MethodInfo method in methods)
            {
                // Instance methods inherited from object drop out here, as do static ones with
                // other return types such as ReferenceEquals, which returns bool.
                if ( method.IsStatic && method.ReturnType == typeof(double))
                {
                    logicalMethodItem = new LogicalFunctions();
                    logicalMethodItem.FunctionName = method.Name;
                    // StartIndex receives the same method name as FunctionName.
                    logicalMethodItem.StartIndex = method.Name;
                    currentMethodList.Add(logicalMethodItem);
                }
            }
            // The field is replaced only after the loop, so MethodList returns either the previous
            // list or the complete new one, never a partly filled list.
            methodList = currentMethodList;

        }

        #endregion
    }
    /// <summary>
    /// A name record for one entry in FunctionsLib.MethodList; FillMethodList sets both of its
    /// properties.
    /// </summary>
    public class LogicalFunctions
    {
        #region Fields
        string functionName;
        string startIndex;
       #endregion
        #region Mthodes
        #region Construcktors
        public LogicalFunctions()
        {
       
        }
        #endregion
        #region Propertyes
        public string FunctionName
        {
          get
            {
               return functionName;
            }
            set
            {
                functionName = value;
            }

        }
        /// <summary>
        /// FillMethodList stores the method name here as well.
        /// </summary>
        public string StartIndex
        {
            get
            {
                return startIndex;
            }
            set
            {
                startIndex = value;
            }
        }

        #endregion

        #endregion
    }
}
