using System;
using System.Data;
using Valnoria.Globals.Enums;
namespace Valnoria.BusinessObjects
{
    /// <summary>
    /// Like the data field marker, but for a field of a view. It derives straight from Attribute,
    /// so it keeps its own ColumnName and Size instead of inheriting them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SymViewFieldAttribute : Attribute
    {
        string _columnName;
        DbType _dbType = DbType.String;
        /// <summary>
        /// A Size of -1 means no size was given. No constructor sets it, so only the named property
        /// changes it.
        /// </summary>
        int _size = -1;
        string _propName = "";
        string _displayName = "";
        bool _isVisible = false;
        int _displayIndex = 0;
        Valnoria.Globals.Enums.DisplayTypes _displayType = DisplayTypes.TEXT;
        Valnoria.Globals.Enums.DisplayEditTypes _displayEdit = DisplayEditTypes.ALLOWEDIT;
        double _colWidthPercantage = -1;
        Type _propType = null;

        /// <summary>
        /// This is the only constructor, so every view field must state all nine values.
        /// </summary>
        /// <summary>
        /// With only a column name the caption, edit mode and width are set by name on the
        /// attribute.
        /// </summary>
        public SymViewFieldAttribute(string columnName)
        {
            _columnName = columnName;
            _displayName = columnName;
        }

        public SymViewFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType) 
        {
            _columnName = columnName;
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
            _propType = propertyType;
        }

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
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

        public DbType Type
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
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
        /// The grid caption, set by name on the attribute; the same as DisplayName.
        /// </summary>
        public string Header
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// The edit mode, set by name on the attribute; the same as DisplayEdit.
        /// </summary>
        public Valnoria.Globals.Enums.DisplayEditTypes EditType
        {
            get { return _displayEdit; }
            set { _displayEdit = value; }
        }

        /// <summary>
        /// The column width as a share of the grid, set by name; the same as ColWidthPercantage.
        /// </summary>
        public double DisplayWidth
        {
            get { return _colWidthPercantage; }
            set { _colWidthPercantage = value; }
        }

        bool _trackable = false;
        Type _dynamicEditor = null;

        /// <summary>
        /// Marks a field whose changes are tracked.
        /// </summary>
        public bool Trackable
        {
            get { return _trackable; }
            set { _trackable = value; }
        }

        /// <summary>
        /// The editor class used for the field in place of the one its DisplayType gives.
        /// </summary>
        public Type DynamicEditor
        {
            get { return _dynamicEditor; }
            set { _dynamicEditor = value; }
        }
    }
}
