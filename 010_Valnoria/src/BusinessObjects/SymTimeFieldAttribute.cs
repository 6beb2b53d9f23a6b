/*
 * Holds the column and grid settings of SymDataFieldAttribute, without the mandatory flag, size,
 * aliases and marker flags. These are the database type, property name, caption, visibility,
 * index, display and edit types, width share and property type. The constructors grow from one to
 * nine arguments, and each one past three adds the next value in a fixed order after the column
 * name, which goes to SymFieldAttribute. Unlike the other classes here that extend
 * SymFieldAttribute, it declares no AttributeUsage of its own. CompareTo sorts instances by
 * DisplayIndex.
 */
using System;
using System.Data;
using Valnoria.Globals.Enums;
namespace Valnoria.BusinessObjects
{    
	public class SymTimeFieldAttribute : SymFieldAttribute, IComparable
	{

        /// <summary>
        /// No constructor sets this, so only a named Type value changes it from String.
        /// </summary>
        DbType _dbType = DbType.String;
        string _propName = "";
        string _displayName = "";
        bool _isVisible = false;
        int _displayIndex = 0;
        Valnoria.Globals.Enums.DisplayTypes _displayType = DisplayTypes.TEXT;
        Valnoria.Globals.Enums.DisplayEditTypes _displayEdit = DisplayEditTypes.ALLOWEDIT;
        /// <summary>
        /// Stays -1 until the eight- or nine-argument constructor or a named ColWidthPercantage
        /// supplies a width.
        /// </summary>
        double _colWidthPercantage = -1;
        Type _propType = null;
        
        /// <summary>
        /// The only form that uses the column name as the caption; the others take displayName.
        /// </summary>
        public SymTimeFieldAttribute(string columnName) : base (columnName) 
        {
            _displayName = columnName;
        }

        /// <summary>
        /// Leaves the field hidden at index 0, with text display and editing allowed.
        /// </summary>
        public SymTimeFieldAttribute(string columnName, string propName,string displayName) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
        }

        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible) : base(columnName) 
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
        }

        /// <summary>
        /// Visibility must come before the index; there is no index-first form as there is in
        /// SymDataFieldAttribute.
        /// </summary>
        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
        }

        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
        }

        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
        }

        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
        }

        /// <summary>
        /// The longest form; only the database type is left to a named argument.
        /// </summary>
        public SymTimeFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
            _propType = propertyType;
        }

        public string PropName
        {
            get { return _propName; }
            set { _propName = value; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        /// <summary>
        /// Holds a DbType despite its name; the property's own type is PropType.
        /// </summary>
        public DbType Type 
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public int DisplayIndex
        {
            get { return _displayIndex; }
            set { _displayIndex = value; }
        }

        public Valnoria.Globals.Enums.DisplayTypes DisplayType
        {
            get { return _displayType; }
            set { _displayType = value; }
        }

        public Valnoria.Globals.Enums.DisplayEditTypes DisplayEdit
        {
            get { return _displayEdit; }
            set { _displayEdit = value; }
        }

        public double ColWidthPercantage
        {
            get { return _colWidthPercantage; }
            set { _colWidthPercantage = value; }
        }

        public Type PropType
        {
            get { return _propType; }
            set { _propType = value; }
        }
				 

        /// <summary>
        /// Compares DisplayIndex only, so sorting these gives column order and leaves equal indexes
        /// in whatever order the sort produces. Example: index 3 against 1 returns 1, placing this
        /// attribute after the other.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Null or any other attribute type, even a SymDataFieldAttribute, throws
            // InvalidCastException.
            if (!(obj is SymTimeFieldAttribute)) throw new InvalidCastException("This object is not of type SymTimeFieldAttribute");
            SymTimeFieldAttribute other = obj as SymTimeFieldAttribute;
            return this.DisplayIndex.CompareTo(other.DisplayIndex);
        }
	}
}
