/*
 * Two reflection-based IComparer implementations that order objects by a property chosen at run
 * time. GenericComparer reads the property named by SortColumn from a preset ObjectType and can
 * reverse the order. ObjectPropertyComparer looks the property up on each object's own type and
 * places null values last.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

namespace Valnoria.BusinessObjects
{
    public sealed class GenericComparer : Valnoria.BusinessObjects.IGenericComparer, IComparer
    {
       private string sortcolumn = "";
        private int sortingOrder = 0;
        public GenericComparer()
        {
        }

        public enum SortOrder : int
        {
            Ascending = 0,
            Descending = 1,
        };

        private  Type objectType;
        public Type ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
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

        /// <summary>
        /// ObjectType and SortColumn must be set first, and the property values must be IComparable
        /// or null, or the cast throws. SortingOrder 0 keeps the x, y order and any other value
        /// swaps the arguments: values 3 and 5 give a negative result ascending and a positive one
        /// descending.
        /// </summary>
        public int Compare(object x, object y)
        {
            PropertyInfo temPropertyinfoPropInfo = ObjectType.GetProperty(sortcolumn);
            IComparable propVal1 = (IComparable)temPropertyinfoPropInfo.GetValue(x, null);
            IComparable propVal2 = (IComparable)temPropertyinfoPropInfo.GetValue(y, null);

            if (sortingOrder == (int)GenericComparer.SortOrder.Ascending)
            {
                return Comparer.Default.Compare(propVal1, propVal2);
            }
            else
            {

                return Comparer.Default.Compare(propVal2, propVal1);
            }
        }
    }

   #region Custom Comparer Classes
    /// <summary>
    /// Compares two objects by the value of the named property.
    /// </summary>
    public class ObjectPropertyComparer: IComparer
    {
        private string PropertyName;
        public ObjectPropertyComparer(string propertyName)
        {
            PropertyName = propertyName;
        }
        public int Compare(object x, object y)
        {
            object propVal1 = x.GetType().GetProperty(PropertyName).GetValue(x, null);
            object propVal2 = y.GetType().GetProperty(PropertyName).GetValue(y, null);

            // Nulls sort after every non-null value: x null and y 5 returns 1, which places x
            // later.
            if (propVal1 == null && propVal2 != null)
                return 1;

            if (propVal1 != null && propVal2 == null)
                return -1;

            if (propVal1 == null && propVal2 == null)
                return 0;

            return ((IComparable)propVal1).CompareTo(propVal2);
        }

    }
    #endregion

}
