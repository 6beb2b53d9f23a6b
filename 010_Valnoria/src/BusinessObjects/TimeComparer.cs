/*
 * Orders UpdatedObject items through IComparer by their Tick value, largest first.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Valnoria.BusinessObjects
{
    //Custom Comparer for Sorting Based on Tick
    public class TimeComparer : IComparer
    {
        public string sortcolumn = "";
        public int sortingOrder = 0;

        public TimeComparer()
        {
        }

        public string SortColumn
        {
            get
            { return sortcolumn; }
            set
            { sortcolumn = value; }
        }

        public int SortingOrder
        {
            get
            { return sortingOrder; }
            set
            { sortingOrder = value; }
        }

        //Implementation of Compare function of IComparer Interface
        public int Compare(object x, object y)
        {

            return CheckSort(x, y, 0);

        }
        /// <summary>
        /// Both arguments must be UpdatedObject or the cast throws. Only sortLevel 0 with
        /// SortingOrder 0 compares: ticks 100 and 200 give 200.CompareTo(100), a positive result,
        /// so the larger tick sorts first. Every other combination returns -2, which callers read
        /// as x before y.
        /// </summary>
        public int CheckSort(object x, object y, int sortLevel)
        {
            //Perform Type Cast to UpdatedObject for X and Y
            UpdatedObject ob1 = (UpdatedObject)x;
            UpdatedObject ob2 = (UpdatedObject)y;

            int compare = -2;
            if (sortLevel == 0)
            {
                if (sortingOrder == 0)
                {
                    compare = ob2.Tick.CompareTo(ob1.Tick);
                }
            }
            return compare;
        }

    }
}
