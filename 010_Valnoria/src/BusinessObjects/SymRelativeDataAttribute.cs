/*
 * Links a property to related data through a source property name, a target type, and the display
 * and value member names to take from it. The array constructor forwards its first element as the
 * display member. A null array therefore throws NullReferenceException, and an empty one throws
 * IndexOutOfRangeException, before any field is set.
 */
using System;

namespace Valnoria.BusinessObjects
{
	/// <summary>
    /// Summary description for SymRelativeDataAttribute.
	/// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SymRelativeDataAttribute : Attribute
	{
		#region -- Class Member Fields --
		
		private string _displayMemberName;
		private string _valueMembername;
		private Type _targetObjectType = null;
		/// <summary>
		/// Starts empty, but both constructors overwrite it.
		/// </summary>
		private string _sourcePropertyName = "";
		
    	#endregion
	
        /// <summary>
        /// Stores the four values as given; the array form also ends up here.
        /// </summary>
        public SymRelativeDataAttribute(string sourcePropertyName, Type targetType, string displayMember, string valueMember)
        {
			_sourcePropertyName = sourcePropertyName;
			_targetObjectType = targetType;
			_displayMemberName = displayMember;
			_valueMembername = valueMember;
		}
		
		/// <summary>
		/// With several display members the first one is shown.
		/// </summary>
		public SymRelativeDataAttribute(string sourcePropertyName, Type targetType, string[] displayMembers, string valueMember)
			: this(sourcePropertyName, targetType, displayMembers[0], valueMember)
		{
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
		
		public string DisplayMemberName
		{
			get { return _displayMemberName; }
			set { _displayMemberName = value; }
		}
		
		public string ValueMemberName
		{
			get { return _valueMembername; }
			set { _valueMembername = value; }
		}
    }
}
