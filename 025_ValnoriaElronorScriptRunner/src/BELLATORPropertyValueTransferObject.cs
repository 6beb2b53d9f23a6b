/*
 * Serializable record of a property's name, value and timestamp, all kept as plain unvalidated
 * strings.
 */
using System;

namespace Valnoria.Elronor.ScriptRunner
{
	[Serializable]
	public class BELLATORPropertyValueTransferObject
	{
		// Public Properties
		private string _timeStamp = null;
		public string TimeStamp
		{
			get { return _timeStamp; }
			set { _timeStamp = value; }
		}

        private string _propertyValue = null;
		public string PropertyValue
		{
            get { return _propertyValue; }
            set { _propertyValue = value; }
		}


		/// <summary>
		/// Has no explicit initializer, yet like the other string fields it starts as null.
		/// </summary>
		private string _propertyName;
		public string PropertyName
		{
            get { return _propertyName; }
            set { _propertyName = value; }
		}

	}
}
