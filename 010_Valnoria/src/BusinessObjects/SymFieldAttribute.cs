/*
 * Gives a property a column name and an optional size. Both can be changed after construction
 * through their setters.
 */
using System;

namespace Valnoria.BusinessObjects
{
    /// <summary>
    /// SymFieldAttribute inherited from .NET Attribute type.
    /// Maps a BaseObject-subclass property to a column name and an optional size.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SymFieldAttribute : Attribute
    {

        private string columnName;

        /// <summary>
        /// When no size is given, Size stays at -1.
        /// </summary>
        private int _size = -1;

        public SymFieldAttribute(string colName)
        {
            columnName = colName;
        }
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }


        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }



    }
}
