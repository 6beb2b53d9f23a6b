/*
 * Adds four lookup settings for a property to the shared field attribute: a source type, its key
 * field, a value field and a target field. The column name goes to SymFieldAttribute.
 */
using System;

namespace Valnoria.BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SymComplexFieldAttribute : SymFieldAttribute
    {
        Type _sourceType;
        string _sourceKeyField;
        string _valueField;
        string _targetField;

        /// <summary>
        /// Passes only the column name, so the four lookup settings stay null unless they are set
        /// by name on the attribute.
        /// </summary>
        public SymComplexFieldAttribute(string columnName) : base(columnName) { }

        /// <summary>
        /// Stores the four settings exactly as given, with no check for null.
        /// </summary>
        public SymComplexFieldAttribute(string columnName, Type sourceType, string sourceKeyField, string valueField, string targetField)
            : base(columnName)
        {
            _sourceType = sourceType;
            _sourceKeyField = sourceKeyField;
            _valueField = valueField;
            _targetField = targetField;
        }

        public Type SourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }

        public string SourceKeyField
        {
            get { return _sourceKeyField; }
            set { _sourceKeyField = value; }
        }

        public string ValueField
        {
            get { return _valueField; }
            set { _valueField = value; }
        }

        public string TargetField
        {
            get { return _targetField; }
            set { _targetField = value; }
        }
    }
}
