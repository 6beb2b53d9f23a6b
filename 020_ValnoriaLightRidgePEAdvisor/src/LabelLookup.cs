/*
 * Holds one symbol's property lookup (symbol ID, property ID, name, mode and value) and tells
 * listeners when the value is set.
 */
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	public class LabelLookup
	{
        public LabelLookup()
        {
        }
		public string SymbolID
		{
			get
			{
				return this.symbolID;
			}
			set
			{
				this.symbolID = value;
			}
		}

		public string PropertyName
		{
			get
			{
				return this.propertyName; 
			}
			set
			{
				this.propertyName = value;
			}
		}

		public object PropertyValue
		{
			get
			{
				return this.propertyValue;
			}
			// The value is stored before the event fires, so handlers see the new value; the event
			// fires on every set, even an unchanged one, whenever a handler is attached.
			set
			{
                this.propertyValue = value;
                if (PropertyValueChanged != null) this.PropertyValueChanged(this, "PropertyValue");
			}
		}

		public string PropertyMode
		{
			get
			{
				return this.propertyMode;
			}
			set
			{
                this.propertyMode = value;
			}
		}

		public string PropertyID
		{
			get
			{
                return this.propertyID;
			}
			set
			{
                this.propertyID = value;
			}
		}        
        
        /// <summary>
        /// Only the PropertyValue setter raises this; the other setters change their fields
        /// silently.
        /// </summary>
        public event PropertyChanged PropertyValueChanged;
		
		private string symbolID;
		private string propertyID;
		private string propertyName;
		private object propertyValue;
		private string propertyMode;
	}
}
