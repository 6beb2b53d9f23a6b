using System;

namespace Valnoria.BusinessObjects
{
	/// <summary>
	/// SymDataFilterAttribute will be used for sub objects of the 
	/// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SymDataFilterAttribute : Attribute
    {
        string sourceFilterPropertyName;
        Type sourceObjectType = null;
		/// <param name="srcType">
		/// Source object for filtering few properties of the sourceType is considered
		/// </param>
		/// <param name="srcFilterPropertyName">
		/// Source property name that takes as filter criteria
		/// </param>
        public SymDataFilterAttribute(Type srcType, string srcFilterPropertyName)
        {
            sourceFilterPropertyName = srcFilterPropertyName;
            sourceObjectType = srcType;
        }

		/// <summary>
		/// Source filter property name that considered as filter
		/// </summary>
        public string SourceFilterPropertyName
        {
            get { return sourceFilterPropertyName; }
            set { sourceFilterPropertyName = value; }
        }

		public Type SourceObjectType
		{
            get { return sourceObjectType; }
			set { sourceObjectType = value; }
		}
    }
}
