/*
 * Orders ListView rows by the text of one column, read as text, date, integer or number depending
 * on the subclass. Compare first walks the column sort table. Each other column whose sort
 * sequence lies between zero and the sorted column's gets a comparer of that column's registered
 * type, built by reflection, and the first non-zero result decides. Otherwise OnCompare, which
 * each subclass routes to its own CompareString, compares the sorted column, and the sign is
 * flipped for descending order. ColumnSortingInfo holds each column's sequence and comparer type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
#region Application Specific
using Valnoria.BusinessObjects;
#endregion //Application Specific
namespace Valnoria.CCLibrary.Controls
{
	public class ListViewTextSort : IComparer
	{
		int column;
		bool bAscending;
		/// <summary>
		/// Keyed by column index as an int, with a ColumnSortingInfo value for each column that
		/// takes part in sorting.
		/// </summary>
		Hashtable columnSortingInfoList;
		NumberFormatInfo numInfo;
		protected string dateFormat;
        private string timeFormat;
	
		public ListViewTextSort(Hashtable colSortInfoList, int sortColumn, bool ascending, System.Globalization.NumberFormatInfo _numInfo, string _dateFormat, string _timeFormat)
		{
			column = sortColumn;
			bAscending = ascending;
			columnSortingInfoList = colSortInfoList;
			numInfo = _numInfo;
			dateFormat = _dateFormat;
            timeFormat = _timeFormat;
		}

		public int Compare(object lhs, object rhs)
		{
			ListViewItem lviLhs = lhs as ListViewItem;
			ListViewItem lviRhs = rhs as ListViewItem;
			// Anything that is not a ListViewItem compares as equal.
			if(lviLhs == null || lviRhs == null)
				return 0;

			ListViewItem.ListViewSubItemCollection lviSubItemsLhs = lviLhs.SubItems;
			ListViewItem.ListViewSubItemCollection lviSubItemsRhs = lviRhs.SubItems;
			// A row with fewer sub-items than the sorted column compares as an empty string.
			string lhsSubItemText = lviSubItemsLhs.Count > column ? lviSubItemsLhs[column].Text : string.Empty;
			string rhsSubItemText = lviSubItemsRhs.Count > column ? lviSubItemsRhs[column].Text : string.Empty;

			int compareValue = 0;
			// Null when the sorted column has no entry, in which case the loop below tests nothing
			// and only the sorted column is compared.
			ColumnSortingInfo colInfo = columnSortingInfoList[column] as ColumnSortingInfo;
			foreach(int col in columnSortingInfoList.Keys)
			{
				ColumnSortingInfo colInfoItem = columnSortingInfoList[col] as ColumnSortingInfo;
				// Keys come in Hashtable order, not in sequence order, so when several columns
				// qualify, the first one met that differs decides. A negative sequence keeps a
				// column out. For example, with the sorted column at sequence 2, columns at 0, 1
				// and 2 are consulted and one at 3 is not.
				if(colInfo != null && colInfoItem != null && colInfoItem.SortingSequence >= 0 && colInfoItem.SortingSequence <= colInfo.SortingSequence && col != column)
				{
					
					// ColumnDataType must be a ListViewTextSort type with this six-argument
					// constructor. The table argument is null because only CompareString is called
					// on this helper.
					ListViewTextSort objInstance = Activator.CreateInstance(colInfoItem.ColumnDataType, new object[]{null, column, bAscending, numInfo, dateFormat, timeFormat}) as ListViewTextSort;
                    // Rows that are short of col compare as an empty string.
                    string lhsColText = lviSubItemsLhs.Count > col ? lviSubItemsLhs[col].Text : string.Empty;
                    string rhsColText = lviSubItemsRhs.Count > col ? lviSubItemsRhs[col].Text : string.Empty;
                    compareValue = objInstance.CompareString(lhsColText, rhsColText);

					// This result is returned before the bAscending reversal below, so tie-break
					// columns always sort in their comparer's own order.
					if(compareValue != 0)
						return compareValue;
				}
			}

			compareValue = OnCompare(lhsSubItemText, rhsSubItemText);

			// Flipping the sign turns ascending into descending; for example, a result of 1
			// becomes -1.
			if (!bAscending)
				compareValue = -compareValue;
			return compareValue;
		}

		#region virtual methods
		protected virtual int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		/// <summary>
		/// Case-sensitive comparison in the current culture. Subclasses override this with their
		/// own parsing, and Compare calls it directly on tie-break columns.
		/// </summary>
		public virtual int CompareString(string lhs, string rhs)
		{
			return String.Compare(lhs, rhs, false);
		}
		#endregion //virtual methods
	}

	public class ListViewTextCaseInsensitiveSort : ListViewTextSort
	{
		public ListViewTextCaseInsensitiveSort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
			// Ignores case, so "abc" and "ABC" compare as equal.
			return String.Compare(lhs, rhs, true);
		}
	}

	public class ListViewDateSort : ListViewTextSort
	{
        private string dateFormatValue;
        private string timeFormatValue;
		public ListViewDateSort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{
            dateFormatValue = dateFormat;
            timeFormatValue = timeFormat;
		}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
            int result = 0;
            try
            {
                string timeFormat = timeFormatValue;
                // For a time format such as "HH:mm:ss.zzz", the format becomes "HH:mm:ss." and the
                // last three characters of each text are cut, so the parse never sees them. A text
                // shorter than three characters makes Remove throw, and the catch below turns that
                // into equality.
                if (timeFormat.EndsWith("zzz"))
                {
                    timeFormat = timeFormat.Replace("zzz", "");
                    // Strip off the last 3 characters of milliseconds and the decimal point which would be remain from above replace
                    lhs = lhs.Remove(lhs.Length - 3, 3);
                    rhs = rhs.Remove(rhs.Length - 3, 3);
                }

                // The date and time parts are expected to be separated by two spaces.
                // AllowWhiteSpaces also lets extra leading, trailing and inner spaces through.
                result = System.DateTime.ParseExact(lhs, dateFormatValue + "  " + timeFormat, SymConverter.Culture, DateTimeStyles.AllowWhiteSpaces).CompareTo(System.DateTime.ParseExact(rhs, dateFormatValue + "  " + timeFormat, SymConverter.Culture, DateTimeStyles.AllowWhiteSpaces));

            }
            catch
            {
                // Any text that fails to parse makes the pair compare as equal.
                result = 0;
            }
            return result;
		}
	}

	public class ListViewDateTimeSort : ListViewTextSort
	{
		public ListViewDateTimeSort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
			// Parses with the date format alone and no whitespace allowance. A text that does not
			// parse throws out of the comparison.
			return System.DateTime.ParseExact(lhs, dateFormat, SymConverter.Culture, DateTimeStyles.None).CompareTo(System.DateTime.ParseExact(rhs, dateFormat, SymConverter.Culture, DateTimeStyles.None));
		}
	}

	public class ListViewInt32Sort : ListViewTextSort
	{
		private NumberFormatInfo numInfoObj;

		public ListViewInt32Sort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{
			numInfoObj = numInfo;
		}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
            if (numInfoObj != null)
                numInfoObj.ToString();

			// NumberStyles.None accepts only digits, so both values are non-negative and their
			// difference cannot overflow. For example, "12" and "7" give 5, which sorts "7" first.
			return Int32.Parse(lhs, NumberStyles.None, numInfoObj) - Int32.Parse(rhs, NumberStyles.None, numInfoObj);
		}
	}

	public class ListViewInt64Sort : ListViewTextSort
	{
		private NumberFormatInfo numInfoObj;

		public ListViewInt64Sort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{
			numInfoObj = numInfo;
		}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
			// NumberStyles.Number allows a sign and group separators taken from numInfoObj. For
			// example, with a comma group separator, "-1,200" sorts before "15".
			return Int64.Parse(lhs, NumberStyles.Number, numInfoObj).CompareTo(Int64.Parse(rhs, NumberStyles.Number, numInfoObj));
		}
	}

	public class ListViewDoubleSort : ListViewTextSort
	{
		public ListViewDoubleSort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{

		}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
			double result = double.Parse(lhs, SymConverter.Culture) - double.Parse(rhs,  SymConverter.Culture);

			// The difference is reduced to -1, 0 or 1, so a fractional gap such as 0.25 still
			// gives a non-zero result.
			if(result > 0)
				return 1;
			else if(result < 0)
				return -1;
			else
				return 0;
		}
	}

	public class ListViewAmountSort: ListViewTextSort
	{
		private NumberFormatInfo numInfoObj;

		public ListViewAmountSort(Hashtable columnSortingInfoList, int sortColumn, bool ascending, NumberFormatInfo numInfo, string dateFormat, string timeFormat) : base(columnSortingInfoList, sortColumn, ascending, numInfo, dateFormat, timeFormat)
		{
			numInfoObj = numInfo;
		}

		protected override int OnCompare(string lhs, string rhs)
		{
			return CompareString(lhs, rhs);
		}

		public override int CompareString(string lhs, string rhs)
		{
			// Parses with NumberStyles.Number and the given NumberFormatInfo, so a signed amount
			// with group separators, such as "1,250.00" under a comma group separator, is
			// accepted.
			double result = double.Parse(lhs, NumberStyles.Number, numInfoObj) - double.Parse(rhs, NumberStyles.Number, numInfoObj);

			if(result > 0)
				return 1;
			else if(result < 0)
				return -1;
			else
				return 0;
		}
	}

    public class ColumnSortingInfo
    {
        /// <summary>
        /// Rank among sort columns. Compare lets a column whose rank lies between zero and the
        /// sorted column's rank break ties.
        /// </summary>
        private int sortingSequence;
        private int columnIndex;
        private SortOrder sortingOrder;
        /// <summary>
        /// Comparer type that Compare creates for this column when the column breaks ties.
        /// </summary>
        private Type columnDataType;

        public ColumnSortingInfo(int _sortingSequence, SortOrder _sortingOrder, Type _columnDataType)
        {
            sortingSequence = _sortingSequence;
            sortingOrder = _sortingOrder;            
            columnDataType = _columnDataType;
        }

        public int SortingSequence
        {
            get { return sortingSequence; }
            set { sortingSequence = value; }
        }

        public SortOrder SortingOrder
        {
            get { return sortingOrder; }
            set { sortingOrder = value; }
        }

        /// <summary>
        /// Not set by the constructor, so it stays 0 until it is assigned.
        /// </summary>
        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        public Type ColumnDataType
        {
            get { return columnDataType; }
        }
    }
}
