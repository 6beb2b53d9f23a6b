using System;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	/// <summary>
	/// One condition of a unified view's search: the name of the field or item it tests, the value
	/// and operator, and the type of object it filters.
	/// </summary>
	public class SearchCondition
	{
		private string _name;
		private string _value;
		private string _operator;
		private Type _objType;

		public SearchCondition()
		{
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		public Type ObjType
		{
			get { return _objType; }
			set { _objType = value; }
		}
	}
}
