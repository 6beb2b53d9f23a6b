/*
 * Plain data holders for conditional formatting. ConditionalFormats wraps an array of
 * ConditionalFormat. Each ConditionalFormat carries a value range, a condition, font settings,
 * colours and IDs as get/set properties with no checks or side effects. Nothing here reads or
 * writes a database, and unset fields keep their defaults: 0 for numbers, false for flags and null
 * for strings.
 */
namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for ConditionalFormat.
	/// </summary>
	public class ConditionalFormats
	{
		/// <summary>
		/// Null until CondFormats is set; the getter returns the same array, so element changes are
		/// seen by every holder of it.
		/// </summary>
		private ConditionalFormat[] _condFormats;
		public ConditionalFormat[] CondFormats 
		{
			get 
			{
				return _condFormats;
			}
			set 
			{
				_condFormats = value;
			}
		}
	
		public ConditionalFormats()
		{
		}
	}
	public class ConditionalFormat
	{
		/// <summary>
		/// MinValue and MaxValue are stored as given; nothing here orders them or ties them to
		/// Condition.
		/// </summary>
		private double _minValue;
		private double _maxValue;
		private string _modeID;
		private string _fontName;
		/// <summary>
		/// FontSize is 0 when never set.
		/// </summary>
		private int _fontSize;
		private bool _bold;
		private bool _italic;
		private bool _strikeOut;
		private bool _underLine;
		/// <summary>
		/// Colours are plain strings; no format is enforced here.
		/// </summary>
		private string _foreColor;
		private string _id;
		private string _propertyID;
		private string _conditionID;
		private string _condition;
		private string _backColor;
		private bool _isAppliedToSymbol;

		public ConditionalFormat()
		{
		}	
		public bool IsAppliedToSymbol
		{
			get 
			{
				return _isAppliedToSymbol;
			}
			set 
			{
				_isAppliedToSymbol = value;
			}
		}
		public string ID
		{
			get 
			{
				return _id;
			}
			set 
			{
				_id = value;
			}
		}
		public string PropertyID
		{
			get 
			{
				return _propertyID;
			}
			set 
			{
				_propertyID = value;
			}
		}
		public double MinValue
		{
			get 
			{
				return _minValue;
			}
			set 
			{
				_minValue = value;
			}
		}
		public double MaxValue
		{
			get 
			{
				return _maxValue;
			}
			set 
			{
				_maxValue = value;
			}
		}
		public string ModeID
		{
			get 
			{
				return _modeID;
			}
			set 
			{
				_modeID = value;
			}
		}
		public string FontName
		{
			get 
			{
				return _fontName;
			}
			set 
			{
				_fontName = value;
			}
		}
		public int FontSize
		{
			get 
			{
				return _fontSize;
			}
			set 
			{
				_fontSize = value;
			}
		}
		public bool Bold
		{
			get 
			{
				return _bold;
			}
			set 
			{
				_bold = value;
			}
		}
		public bool Italic
		{
			get 
			{
				return _italic;
			}
			set 
			{
				_italic = value;
			}
		}
		public bool StrikeOut
		{
			get 
			{
				return _strikeOut;
			}
			set 
			{
				_strikeOut = value;
			}
		}
		public bool UnderLine
		{
			get 
			{
				return _underLine;
			}
			set 
			{
				_underLine = value;
			}
		}
		public string ForeColor
		{
			get 
			{
				return _foreColor;
			}
			set 
			{
				_foreColor = value;
			}
		}
		public string BackColor
		{
			get 
			{
				return _backColor;
			}
			set 
			{
				_backColor = value;
			}
		}
		public string Condition
		{
			get 
			{
				return _condition;
			}
			set 
			{
				_condition = value;
			}
		}
		public string ConditionID
		{
			get 
			{
				return _conditionID;
			}
			set 
			{
				_conditionID = value;
			}
		}
	}
}	
