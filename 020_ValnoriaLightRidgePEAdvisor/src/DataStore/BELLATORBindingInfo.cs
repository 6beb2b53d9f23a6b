/*
 * Holds a target object and the name of one of its properties as a pair that can be read or
 * reassigned.
 */
using System;
using System.Runtime.CompilerServices;


namespace Valnoria.LightRidge.PEAdvisor.DataStore
{
#region class BELLATORBindingInfo
	public class BELLATORBindingInfo
	{
		#region private members

		private Object _obj;
		private string _propName;

		#endregion

		#region constructors

		public BELLATORBindingInfo(Object targetObject, string targetProperty)
		{
			_obj = targetObject;
			_propName = targetProperty;
		}

		#endregion

		#region public properties
		public object Target
		{
			// Synchronized instance accessors lock on this object, so reads and writes of both
			// fields run one at a time.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _obj; } 
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _obj = value; }
		}

		public string PropName
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _propName; } 
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _propName = value; }
		}
		#endregion
	}
	#endregion
}
