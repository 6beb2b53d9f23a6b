/*
 * Describes, on a property, how its child data is reached: a source property on the owner, a
 * target object type, a filter property and, in the longer forms, a target property name, an item
 * type and a change tracking flag. Each constructor fills a growing subset of these six settings,
 * and anything it skips keeps its field default. Every setting also has a public setter, so named
 * arguments on the attribute can fill in what a constructor leaves out.
 */
using System;

namespace Valnoria.BusinessObjects
{
	/// <summary>
    /// Summary description for SymChildDataAttribute.
	/// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SymChildDataAttribute : Attribute
    {
		private string _tagetFilterProperty;
		/// <summary>
		/// Stays null when the three-argument constructor is used.
		/// </summary>
		private string _targetPropertyName;
		private Type _targetObjectType = null;
		private string _sourcePropertyName = "";
		private Type _targetItemType = null;
		/// <summary>
		/// False unless one of the two constructors taking trackChanges is used or TrackChanges is
		/// set by name.
		/// </summary>
		private bool _trackChanges = false;
		
        public SymChildDataAttribute(string sourcePropertyName, Type targetType, string tagetFilterProperty)
        {
			_sourcePropertyName = sourcePropertyName;
			_targetObjectType = targetType;
			_tagetFilterProperty = tagetFilterProperty;
        }
		
		public SymChildDataAttribute(string sourcePropertyName, Type targetType, string tagetFilterProperty, string targetTableColumn)
        {
			_sourcePropertyName = sourcePropertyName;
			_targetObjectType = targetType;
			_tagetFilterProperty = tagetFilterProperty;
			_targetPropertyName = targetTableColumn;
        }
		
		public SymChildDataAttribute(string sourcePropertyName, Type targetType, string tagetFilterProperty, string targetTableColumn, bool trackChanges)
		{
			_sourcePropertyName = sourcePropertyName;
			_targetObjectType = targetType;
			_tagetFilterProperty = tagetFilterProperty;
			_targetPropertyName = targetTableColumn;
            _trackChanges = trackChanges;
		}
		
		/// <summary>
		/// Parent and child names go into the same fields as the other forms: parentKeyField to
		/// SourcePropertyName, parentField to TagetFilterProperty, childField to
		/// TargetPropertyName, the collection type to TargetObjectType and the schema type to
		/// TargetItemType. Tracking stays off.
		/// </summary>
		public SymChildDataAttribute(string parentKeyField, Type ChildBusinessObjectCollectionType, string parentField, string childField, Type SchemaObjectType)
		{
			_sourcePropertyName = parentKeyField;
			_targetObjectType = ChildBusinessObjectCollectionType;
			_tagetFilterProperty = parentField;
			_targetPropertyName = childField;
			_targetItemType = SchemaObjectType;
		}
		
        /// <summary>
        /// The only form that sets both TargetItemType and TrackChanges.
        /// </summary>
        public SymChildDataAttribute(string sourcePropertyName, Type targetType, string tagetFilterProperty, string targetTableColumn, Type targetItemType, bool trackChanges)
        {
            _sourcePropertyName = sourcePropertyName;
            _targetObjectType = targetType;
            _tagetFilterProperty = tagetFilterProperty;
            _targetPropertyName = targetTableColumn;
            _targetItemType = targetItemType;
            _trackChanges = trackChanges;
        }
		
		public string SourcePropertyName
		{
			get { return _sourcePropertyName; }
			set { _sourcePropertyName = value; }
		}
		
		public Type TargetObjectType
		{
			get { return _targetObjectType; }
			set { _targetObjectType = value; }
		}
		
		public string TagetFilterProperty
		{
			get { return _tagetFilterProperty; }
			set { _tagetFilterProperty = value; }	
		}
		
		public string TargetPropertyName
		{
			get { return _targetPropertyName; }
			set { _targetPropertyName = value; }
		}
		
		public Type TargetItemType
		{
			get { return _targetItemType; }
			set { _targetItemType = value; }
		}

        public bool TrackChanges
        {
            get { return _trackChanges; }
            set { _trackChanges = value; }
        }
    }
}
