using System;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// The look of one trend series as saved with a trend template or a named scheme: series
	/// style, symbol shape and colours (colours as the decimal text of Color.ToArgb), whether the
	/// X axis is logarithmic, and the units chosen for the X and Y axes. XML-serialized, so it
	/// keeps a public parameterless constructor and read-write properties.
	/// </summary>
	public class TrendSetting
	{
		private string _schemeName;
		private string _seriesType;
		private string _symbolShape;
		private string _symbolColor;
		private string _seriesInteriorColor;
		private bool _isXLog = false;
		private string _uom;
		private string _yUOM;

		public string SchemeName
		{
			get{return _schemeName;}
			set{_schemeName = value;}
		}

		public string SeriesType
		{
			get{return _seriesType;}
			set{_seriesType = value;}
		}

		public string SymbolShape
		{
			get{return _symbolShape;}
			set{_symbolShape = value;}
		}

		public string SymbolColor
		{
			get{return _symbolColor;}
			set{_symbolColor = value;}
		}

		public string SeriesInteriorColor
		{
			get{return _seriesInteriorColor;}
			set{_seriesInteriorColor = value;}
		}

		public bool IsXLog
		{
			get{return _isXLog;}
			set{_isXLog = value;}
		}

		public string UOM
		{
			get{return _uom;}
			set{_uom = value;}
		}

		public string YUOM
		{
			get{return _yUOM;}
			set{_yUOM = value;}
		}

		public TrendSetting()
		{
		}
	}
}
