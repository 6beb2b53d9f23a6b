using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.DataQualityConfiguration
{
	/// <summary>
	/// class that contains the details for the Data Quality configuration.
	/// </summary>
	[Serializable()]
	public class DQSetting
	{
		/// <summary>
		/// Minimum and maximum are strings and are neither parsed nor compared here, so a band can
		/// hold non-numeric text or a minimum above its maximum.
		/// </summary>
		private string _minimumValue = "";
		private string _maximumValue = "";
		/// <summary>
		/// Color stays null until it is set, unlike the other strings, which start empty.
		/// </summary>
		private string _Color;
		private DQStatus _enumStatus = DQStatus.NONE;
		private object _parent = null;

		public DQSetting()
		{
		}


		public string MinimumValue
		{
			get { return _minimumValue; }
			set { _minimumValue = value; }
			
		}

		public string MaximumValue
		{
			get { return _maximumValue; }
			set { _maximumValue = value; }
		}

		public string Color
		{
			get { return _Color; }
			set{ _Color = value;}
		}
		/// <summary>
		/// Gets or sets the status for this setting.
		/// </summary>
		[XmlIgnore(), Browsable(false)]
		public DQStatus StatusEnum
		{
			get { return _enumStatus; }
			set { _enumStatus = value; }
		}

		/// <summary>
		/// Gets or sets the string representing the status of this setting.
		/// </summary>
		public string Status
		{
			get
			{
				return _enumStatus.ToString(SymConverter.Culture);
			}
			set
			{
				// Parsing ignores case; text that is not a DQStatus name throws and keeps the
				// previous status.
				object oStatus = Enum.Parse(typeof(DQStatus), value, true);
				_enumStatus = (DQStatus)oStatus;
			}
		}

		/// <summary>
		/// Excluded from XML so the link back to the owning collection is not written out.
		/// </summary>
		[Browsable(false), XmlIgnore()]
		public object Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
	}
}
