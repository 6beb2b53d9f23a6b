/*
 * Holds the display data for one IO-screen entry: name, unit-of-measure IDs and names, recorded
 * and visible flags, and an object type. It also supplies two IComparer implementations for
 * sorting lists. Comparer casts both arguments to IOSortManager and orders them by Name or
 * UOMDisplayName, ascending or descending, using SortColumn and SortingOrder, which must be set
 * before sorting. GridControlComparer orders Syncfusion grid style stores by the text of their
 * CellValue property. Neither comparer keeps state beyond these settings, so one instance can
 * serve repeated sorts.
 */
using System;
using System.Collections;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Plain property bag with no validation; every string property stays null until set, so
	/// comparisons of unset items rely on string.Compare accepting null.
	/// </summary>
	public class IOSortManager
	{
		public IOSortManager()
		{
		}

		private string _name;
		/// <summary>
		/// Gets or Sets Name
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		private string _uomName;
		/// <summary>
		/// Gets or Sets UOM Name
		/// </summary>
		public string UOMName
		{
			get
			{
				return _uomName;
			}
			set
			{
				_uomName = value;
			}
		}
		private string _uomDisplayName;

		/// <summary>
		/// Comparer reads this text, not UOMName, when the sort column is "UOMName".
		/// </summary>
		public string UOMDisplayName
		{
			get { return _uomDisplayName; }
			set { _uomDisplayName = value; }
		}
		private string _id;
        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        private string _uiUOMID;
        /// <summary>
        /// Gets ot Sets Tag UI UOMID
        /// </summary>
        public string UIUOMId
        {
            get
            {
                return _uiUOMID;
            }
            set
            {
                _uiUOMID = value;
            }
        }
        private string _uomID;
        /// <summary>
        /// Gets or Sets UOMID
        /// </summary>
        public string UOMID
        {
            get
            {
                return _uomID;
            }
            set
            {
                _uomID = value;
            }
        }
        private string _uomTypeId;
        /// <summary>
        /// Gets or Sets UOMTypeID
        /// </summary>
        public string UOMTypeId
        {
            get
            {
                return _uomTypeId;
            }
            set
            {
                _uomTypeId = value;
            }
        }
        private bool _isRecorded = false;

        public bool IsRecorded
        {
            get { return _isRecorded; }
            set { _isRecorded = value; }
        }
        private System.Type _objectType;

        public System.Type ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }
        /// <summary>
        /// A new instance counts as visible until a caller sets this to false.
        /// </summary>
        private bool _isVisible=true;

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }
		
	}
    public class Comparer : IComparer
    {

        public Comparer()
        {
        }
        /// <summary>
        /// Matched literally and case-sensitively against "Name" and "UOMName"; any other value,
        /// including the empty default, leaves CheckSort returning -2.
        /// </summary>
        public string sortcolumn = "";
        /// <summary>
        /// 0 sorts ascending and 1 descending; any other value matches neither branch, so CheckSort
        /// returns -2.
        /// </summary>
        public int sortingOrder = 0;

        public string SortColumn
        {
            get
            {
                return sortcolumn;
            }
            set
            {
                sortcolumn = value;
            }
        }
        public int SortingOrder
        {
            get
            {
                return sortingOrder;
            }
            set
            {
                sortingOrder = value;
            }
        }
        #region IComparer Members

        /// <summary>
        /// Always starts at sort level 0, the only level CheckSort handles.
        /// </summary>
        public int Compare(object x, object y)
        {
            return CheckSort(x, y, 0);
        }

        #endregion
        /// <summary>
        /// Both arguments must be IOSortManager instances or the casts throw InvalidCastException.
        /// Descending order swaps the operands rather than negating the result: with names "Alpha"
        /// and "Beta", ascending yields a negative value, while descending compares "Beta" to
        /// "Alpha" and yields a positive one. string.Compare places null before any string, so
        /// unnamed items come first ascending and last descending.
        /// </summary>
        public int CheckSort(object x, object y, int sortLevel)
        {
            IOSortManager objMap1 = (IOSortManager)x;
            IOSortManager objMap2 = (IOSortManager)y;
            // Returned unchanged when no level, order or column branch matches; being negative,
            // sorting treats it as x before y.
            int result = -2;


            if (sortLevel == 0)
            {
                if (sortingOrder == 0)
                {
                    switch (sortcolumn)
                    {
                        case "Name":
                            result = string.Compare(objMap1.Name, objMap2.Name);
                            break;
                        case "UOMName":
                            result = string.Compare(objMap1.UOMDisplayName, objMap2.UOMDisplayName);
                            break;
                    }
                }
                if (sortingOrder == 1)
                {
                    switch (sortcolumn)
                    {
                        case "Name":
                            result = string.Compare(objMap2.Name, objMap1.Name);
                            break;
                        case "UOMName":
                            result = string.Compare(objMap2.UOMDisplayName, objMap1.UOMDisplayName);
                            break;
                    }
                }
            }
            return result;
        }

    }
    public class GridControlComparer : IComparer
    {

        public GridControlComparer()
        {
        }
        public string sortcolumn = "";
        public int sortingOrder = 0;

        public string SortColumn
        {
            get
            {
                return sortcolumn;
            }
            set
            {
                sortcolumn = value;
            }
        }
        public int SortingOrder
        {
            get
            {
                return sortingOrder;
            }
            set
            {
                sortingOrder = value;
            }
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Both arguments must be GridStyleInfoStore instances; each cell value is found
            // through its "CellValue" style property.
            Syncfusion.Windows.Forms.Grid.GridStyleInfoStore s1 = (Syncfusion.Windows.Forms.Grid.GridStyleInfoStore)x;
            Syncfusion.Windows.Forms.Grid.GridStyleInfoStore s2 = (Syncfusion.Windows.Forms.Grid.GridStyleInfoStore)y;
            Syncfusion.Styles.StyleInfoProperty property1 = s1.FindStyleInfoProperty("CellValue");
            Syncfusion.Styles.StyleInfoProperty property2 = s2.FindStyleInfoProperty("CellValue");
            // A null cell value becomes the empty string, so empty cells sort before any text.
            // Values compare as text, so numbers order as strings: "10" comes before "9".
            string s = (s1.GetValue(property1) == null) ? "" : s1.GetValue(property1).ToString();
            string otherValue = (s2.GetValue(property2) == null) ? "" : s2.GetValue(property2).ToString();
            // Always ascending, because this comparer never reads SortColumn or SortingOrder.
            return s.CompareTo(otherValue);
        }

        #endregion
    }
}
