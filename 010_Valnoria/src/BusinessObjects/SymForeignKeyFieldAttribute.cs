/*
 * Describes a property whose value is a key into another collection. It holds the collection type,
 * the member to show, the member holding the value, the column the value comes from, an optional
 * list of display members and two flags. Constructors taking a string array use its first element
 * as the single display member and keep the whole array; those taking one string leave the array
 * null. The source column equals the value member unless a constructor passes sourceColumn, and
 * both flags stay false unless given.
 */
using System;

namespace Valnoria.BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SymForeignKeyFieldAttribute : SymFieldAttribute
    {        
        Type _collectionType;
        string _displayMember = "";
        string _valueMember = "";
        string _sourceColumn = "";
        /// <summary>
        /// Null unless one of the array constructors was used.
        /// </summary>
        string[] _displayMembers = null;
        bool _showSimple = false;
        bool _sortByID = false;

        public SymForeignKeyFieldAttribute(string columnName) : base(columnName) { }

        /// <summary>
        /// The value member doubles as the source column, so with "Name" and "Id" as display and
        /// value members, SourceColumn reads "Id".
        /// </summary>
        public SymForeignKeyFieldAttribute(string columnName, Type collectionType, string displayMember, string valueMember) : base(columnName)
        {
            _collectionType = collectionType;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _sourceColumn = valueMember;
        }
		
		/// <summary>
		/// displayMembers[0] is read first, so a null array throws NullReferenceException and an
		/// empty one throws IndexOutOfRangeException. Example: {"Name", "Code"} gives
		/// DisplayMemeber "Name" and keeps both entries in DisplayMembers.
		/// </summary>
		public SymForeignKeyFieldAttribute(string columnName, Type collectionType,string[] displayMembers, string valueMember) : base(columnName)
        {
            _collectionType = collectionType;
			_displayMember = displayMembers[0];
			_valueMember = valueMember;
            _sourceColumn = valueMember;
            _displayMembers = displayMembers;
		}
        /// <summary>
        /// Same as above, with the same need for at least one display member, plus the SortByID
        /// flag.
        /// </summary>
        /// <summary>
        /// Without a column name the key is the column of the property the attribute is on.
        /// </summary>
        public SymForeignKeyFieldAttribute(Type collectionType, string[] displayMembers, string valueMember)
            : this("", collectionType, displayMembers, valueMember)
        {
        }

        /// <summary>
        /// Chains to the sortByID form with an empty column name, so the same first-element rule
        /// applies.
        /// </summary>
        public SymForeignKeyFieldAttribute(Type collectionType, string[] displayMembers, string valueMember, bool sortByID)
            : this("", collectionType, displayMembers, valueMember, sortByID)
        {
        }

        /// <summary>
        /// Runs the four-argument array form first, then replaces the source column it copied from
        /// valueMember and sets ShowSimple.
        /// </summary>
        public SymForeignKeyFieldAttribute(string columnName, Type collectionType, string[] displayMembers, string valueMember, string sourceColumn, bool showSimple)
            : this(columnName, collectionType, displayMembers, valueMember)
        {
            _sourceColumn = sourceColumn;
            _showSimple = showSimple;
        }

        /// <summary>
        /// Repeats the array form's assignments instead of chaining and adds SortByID; the
        /// first-element rule and its exceptions apply here too.
        /// </summary>
        public SymForeignKeyFieldAttribute(string columnName, Type collectionType, string[] displayMembers, string valueMember,bool sortByID)
            : base(columnName)
        {
            _collectionType = collectionType;
            _displayMember = displayMembers[0];
            _valueMember = valueMember;
            _sourceColumn = valueMember;
            _displayMembers = displayMembers;
            _sortByID = sortByID;
        }
        /// <summary>
        /// Takes the source column separately, so it can differ from the value member;
        /// DisplayMembers stays null.
        /// </summary>
        public SymForeignKeyFieldAttribute(string columnName, Type collectionType, string displayMember, string valueMember, string sourceColumn) : base(columnName)
        {
            _collectionType = collectionType;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _sourceColumn = sourceColumn;
        }
        /// <summary>
        /// Differs from the array-based form with the same tail only by taking a single display
        /// member string.
        /// </summary>
        public SymForeignKeyFieldAttribute(string columnName, Type collectionType, string displayMember, string valueMember, string sourceColumn, bool showSimple)
            : base(columnName)
        {
            _collectionType = collectionType;
            _displayMember = displayMember;
            _valueMember = valueMember;
            _sourceColumn = sourceColumn;
            _showSimple = showSimple;
        }

        public Type CollectionType
        {
            get { return _collectionType; }
            set { _collectionType = value; }
        }

        public string DisplayMemeber
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }

        public string ValueMemeber
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }

        public string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value; }
        }

        public string[] DisplayMembers
        {
            get { return _displayMembers; }
            set { _displayMembers = value; }
        }

        public bool ShowSimple
        {
            get { return _showSimple; }
            set { _showSimple = value; }
        }

        public bool SortByID
        {
            get { return _sortByID; }
            set { _sortByID = value; }
        }
    }
}
