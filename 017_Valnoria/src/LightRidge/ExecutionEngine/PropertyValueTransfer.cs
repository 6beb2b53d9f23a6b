using System;

namespace Valnoria.LightRidge.ExecutionEngine
{
	/// <summary>
	///     This Class provides the Information regarding Property Value.
	///     Property Value may be Proprty value in Additioanl Property,
	///     Attribute, TVP, Cell reference etc.,
	/// </summary>
	public class PropertyValueTransfer
	{
		/// <summary>
		/// Gets or Sets the value denoting "_propValueID", type: string
		/// </summary>
		private string _propValueID;

		/// <summary>
		/// Gets the value denoting "_propertyValue", type: string.
		/// </summary>
		private string _propertyValue;

		public PropertyValueTransfer()
		{
		}

		/// <summary>
		/// ID of the property value. It is not validated and may be null.
		/// </summary>
		public string PropValueID
		{
			get
			{
				return this._propValueID;
			}
			set
			{
				this._propValueID = value;
			}
		}

		public string PropertyValue
		{
			get
			{
				return this._propertyValue;
			}
			set
			{
				this._propertyValue = value;
			}
		}
	}
}
