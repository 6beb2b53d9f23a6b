using System;
using System.Globalization;

namespace Valnoria.Utils.Validator
{
	/// <summary>
	/// Checks on the text that users type: numbers, codes made of letters and digits, ranges.
	/// Numbers are read in the current culture, as the screens show and parse them.
	/// </summary>
	public partial class Validator
	{
		private const NumberStyles NumberStyle = NumberStyles.Float | NumberStyles.AllowThousands;

		/// <summary>
		/// Reads value as a double; on success result holds the boxed double.
		/// </summary>
		public static bool CanConvertToDouble(string value, out object result)
		{
			double d;
			result = null;
			if (value == null || !Double.TryParse(value.Trim(), NumberStyle, CultureInfo.CurrentCulture, out d))
				return false;
			result = d;
			return true;
		}

		/// <summary>
		/// True when the whole text is a number.
		/// </summary>
		public static bool IsNumber(string value)
		{
			object result;
			return CanConvertToDouble(value, out result);
		}

		/// <summary>
		/// True when the text is not empty and holds only letters and digits (no space).
		/// </summary>
		public static bool IsAlphaNumeric(string value)
		{
			if (value == null || value.Length == 0)
				return false;
			foreach (char c in value)
			{
				if (!Char.IsLetterOrDigit(c))
					return false;
			}
			return true;
		}

		/// <summary>
		/// True when value lies between min and max, both ends included.
		/// </summary>
		public static bool IsDoubleNumberInRange(double value, double min, double max)
		{
			return value >= min && value <= max;
		}
	}
}
