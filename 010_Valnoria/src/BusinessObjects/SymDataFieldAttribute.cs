/*
 * Describes how one property maps to a column and how a grid shows it: database type, property
 * name, caption, visibility, order, display and edit types, width share, property type, mandatory
 * flag and several marker flags. Every constructor hands the column name to SymFieldAttribute and
 * sets one subset of these values. The rest keep the field defaults, and every value can also be
 * set by name. Header reads and writes the same field as DisplayName, and DisplayWidth and Dock
 * share one field with ColWidthPercantage. EditType is its own auto-property and does not feed
 * DisplayEdit. CompareTo orders instances by DisplayIndex.
 */
using System;
using System.Data;
using Valnoria.Globals.Enums;
namespace Valnoria.BusinessObjects
{    
    [AttributeUsage(AttributeTargets.Property)]
	public class SymDataFieldAttribute : SymFieldAttribute, IComparable
	{

        /// <summary>
        /// No constructor sets the database type, so it stays String unless Type is set by name on
        /// the attribute.
        /// </summary>
        DbType _dbType = DbType.String;
        string _propName = "";
        string _displayName = "";
        /// <summary>
        /// Hidden and at index 0 by default; only constructors taking isVisible or displayIndex
        /// change them.
        /// </summary>
        bool _isVisible = false;
        int _displayIndex = 0;
        /// <summary>
        /// Text display with editing allowed, unless a constructor taking DisplayTypes or
        /// DisplayEditTypes, or a named argument, overrides them.
        /// </summary>
        Valnoria.Globals.Enums.DisplayTypes _displayType = DisplayTypes.TEXT;
        Valnoria.Globals.Enums.DisplayEditTypes _displayEdit = DisplayEditTypes.ALLOWEDIT;
        /// <summary>
        /// Stays -1 unless a constructor with a width argument sets it, or DisplayWidth, Dock or
        /// ColWidthPercantage is set by name.
        /// </summary>
        double _colWidthPercantage = -1;
        Type _propType = null;
        /// <summary>
        /// Set only by the constructors whose last argument is isMandatory, or by name.
        /// </summary>
        bool _isMandatory = false;
        
        /// <summary>
        /// The only constructor that copies the column name into the caption; every other form
        /// takes the caption as its own argument.
        /// </summary>
        public SymDataFieldAttribute(string columnName) : base (columnName) 
        {
            _displayName = columnName;
        }

        /// <summary>
        /// Visibility, index and both display types stay at their defaults.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName,string displayName) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
        }

        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible) : base(columnName) 
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
        }

        /// <summary>
        /// The forms that give the editor without the visibility and position keep them at their
        /// defaults: hidden, index 0.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, DisplayTypes displayType) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _displayType = displayType;
        }

        public SymDataFieldAttribute(string columnName, string propName, string displayName, DisplayTypes displayType, DisplayEditTypes displayEdit) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _displayType = displayType;
            _displayEdit = displayEdit;
        }

        /// <summary>
        /// Adds the display index to the previous form, but visibility still stays false.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, DisplayTypes displayType, DisplayEditTypes displayEdit, int displayIndex) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _displayIndex = displayIndex;
        }

        /// <summary>
        /// Sets the same fields as the form with isVisible before displayIndex; only the argument
        /// order differs. The compiler picks between them by whether an int or a bool comes fourth.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, int displayIndex, bool isVisible) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
        }

        /// <summary>
        /// Takes the index before visibility and adds the display and edit types.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, int displayIndex, bool isVisible, DisplayTypes displayType, DisplayEditTypes displayEdit) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
        }

        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
        }

        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
        }

        /// <summary>
        /// Sets the same six values as the index-first seven-argument form; only the order of
        /// visibility and index differs.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
        }

        /// <summary>
        /// colProportion goes into the same width field that DisplayWidth and Dock expose.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double colProportion) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = colProportion;
        }

        /// <summary>
        /// The property type goes to PropType and is separate from the DbType held in Type.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType) : base(columnName)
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

        /// <summary>
        /// Size is not declared in this class, so the value goes to the member of that name
        /// inherited through SymFieldAttribute.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType, int size)
            : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
            _propType = propertyType;
            Size = size;
        }

        /// <summary>
        /// Sets the mandatory flag without an index, so the field keeps index 0.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, bool isMandatory) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _isMandatory = isMandatory;
        }

        /// <summary>
        /// Differs from the isVisible, displayIndex, DisplayTypes form only in its last argument. A
        /// bool there picks this form, which sets IsMandatory instead of the display type.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, bool isMandatory) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _isMandatory = isMandatory;
        }

        /// <summary>
        /// With a bool last, the mandatory flag is set and the edit type stays ALLOWEDIT.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, bool isMandatory) : base(columnName)
        {

            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _isMandatory = isMandatory;
            _displayIndex = displayIndex;
            _displayType = displayType;
        }

        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, bool isMandatory) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _isMandatory = isMandatory;
            _displayEdit = displayEdit;
        }

        /// <summary>
        /// Like the eight-argument width form with the mandatory flag added at the end; the
        /// property type stays null.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, bool isMandatory) : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _isMandatory = isMandatory;
            _colWidthPercantage = percentColWidth;
        }

        /// <summary>
        /// Same as the nine-argument property type form plus the mandatory flag; Size is not
        /// touched here.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType, bool isMandatory)
            : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
            _isMandatory = isMandatory;
            _propType = propertyType;
        }

        /// <summary>
        /// The fullest form sets every value a constructor can set, Size included. Only the
        /// database type and the marker flags are left to named arguments.
        /// </summary>
        public SymDataFieldAttribute(string columnName, string propName, string displayName, bool isVisible, int displayIndex, DisplayTypes displayType, DisplayEditTypes displayEdit, double percentColWidth, Type propertyType, int size, bool isMandatory)
            : base(columnName)
        {
            _propName = propName;
            _displayName = displayName;
            _isVisible = isVisible;
            _displayIndex = displayIndex;
            _displayType = displayType;
            _displayEdit = displayEdit;
            _colWidthPercantage = percentColWidth;
            _propType = propertyType;
            _isMandatory = isMandatory;
            Size = size;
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
        /// Named Type but holds a DbType; the property's own type is held in PropType.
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
        /// For the items which are mandatory, this flag will be set to TRUE
        /// </summary>
        public bool IsMandatory
        {
            get { return _isMandatory; }
            set { _isMandatory = value; }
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
        /// The edit type named on the attribute (historian points); the grids read DisplayEdit, and 150
        /// sets its read-only columns itself, so its key and lists are typed.
        /// </summary>
        public Valnoria.Globals.Enums.DisplayEditTypes EditType { get; set; }

        /// <summary>
        /// The column width as a share of the grid, set by name; the same as ColWidthPercantage.
        /// </summary>
        public double DisplayWidth
        {
            // Setting this also changes what Dock and ColWidthPercantage return.
            get { return _colWidthPercantage; }
            set { _colWidthPercantage = value; }
        }

        /// <summary>
        /// The column width as a share of the grid, set by name; the same as ColWidthPercantage.
        /// </summary>
        public double Dock
        {
            // A third name for the width field: a named Dock value of 25 reads back as 25 from
            // DisplayWidth and ColWidthPercantage.
            get { return _colWidthPercantage; }
            set { _colWidthPercantage = value; }
        }

        /// <summary>
        /// These four settings have no constructor arguments and are set only by name on the
        /// attribute; they default to false and null.
        /// </summary>
        bool _trackable = false;
        bool _xmlIgnore = false;
        bool _defaultSortField = false;
        Type _dynamicEditor = null;

        /// <summary>
        /// Marks a column whose changes are tracked.
        /// </summary>
        public bool Trackable
        {
            get { return _trackable; }
            set { _trackable = value; }
        }

        /// <summary>
        /// Marks a column left out of the XML form of the record.
        /// </summary>
        public bool XmlIgnore
        {
            get { return _xmlIgnore; }
            set { _xmlIgnore = value; }
        }

        /// <summary>
        /// Marks the column a grid sorts by first.
        /// </summary>
        public bool DefaultSortField
        {
            get { return _defaultSortField; }
            set { _defaultSortField = value; }
        }

        /// <summary>
        /// The editor class used for the column in place of the one its DisplayType gives.
        /// </summary>
        public Type DynamicEditor
        {
            get { return _dynamicEditor; }
            set { _dynamicEditor = value; }
        }


        /// <summary>
        /// Orders by DisplayIndex alone, so an array of these sorted with this comparison follows
        /// the grid column order. Ties give 0, which leaves equal indexes in whatever order the
        /// sort produces. Example: this index 2 against another at 5 gives -1, placing this
        /// attribute first.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Null, or any object of another type, throws InvalidCastException instead of
            // returning a value.
            if (!(obj is SymDataFieldAttribute)) throw new InvalidCastException("This object is not of type SymDataFieldAttribute");
            SymDataFieldAttribute other = obj as SymDataFieldAttribute;
            return this.DisplayIndex.CompareTo(other.DisplayIndex);
        }
	}
}
