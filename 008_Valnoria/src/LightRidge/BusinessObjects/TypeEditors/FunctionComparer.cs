/*
 * Orders LogicalOperationProperties objects by ascending StartIndex when sortingOrder is 0.
 */
using System;
using System.Collections.Generic;
namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public class FunctionComparer :
                             System.Collections.IComparer
    {
        public string sortcolumn = "";
        public int sortingOrder = 0;

        public FunctionComparer()
        {
        }

        public string SortColumn
        {
            get { return sortcolumn; }
            set { sortcolumn = value; }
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

        public int Compare(object x, object y)
        {
            return CheckSort(x, y, 0);
        }
        /// <summary>
        /// Casts both arguments to LogicalOperationProperties, so any other type throws
        /// InvalidCastException. Only level 0 with sortingOrder 0 compares; StartIndex 4 against 9
        /// gives a negative result. In every other case the result stays -2.
        /// </summary>
        public int CheckSort(object x, object y, int sortLevel)
        {
            LogicalOperationProperties lop1 = (LogicalOperationProperties)x;
            LogicalOperationProperties lop2 = (LogicalOperationProperties)y;
            int result = -2;
            if (sortLevel == 0)
            {
                if (sortingOrder == 0)
                {
                    result = lop1.StartIndex.CompareTo(lop2.StartIndex);
                }
            }
            return result;
        }
    }
}
