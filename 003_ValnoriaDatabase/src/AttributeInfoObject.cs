/*
 * Holds a PropertyInfo together with an untyped attribute object in two plain get/set properties
 * with no checks, so either stays null until it is assigned.
 */
using System.Reflection;

namespace Valnoria.Database
{
	/// <summary>
	/// Summary description for AttributeInfoObject.
	/// </summary>
	public class AttributeInfoObject
	{
		private PropertyInfo _propertyInfo;
		private object		 _attribute;

		public AttributeInfoObject()
		{
		}

		public PropertyInfo PropInfoObj
		{
			get
			{
				return this._propertyInfo;
			}
			set
			{
				this._propertyInfo = value;
			}
		}

		public object AttributeObj
		{
			get
			{
				return this._attribute;
			}
			set
			{
				this._attribute = value;
			}
		}
	}
}
