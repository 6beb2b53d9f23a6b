/*
 * Keeps the colours of the search view for one scheme. Each colour is a private "A,R,G,B" string
 * field exposed twice: once as an [XmlIgnore] Color that Schemes.GetColor and Schemes.SetColor
 * convert, and once as an [XmlElement] string that XmlSerializer fills and writes verbatim.
 * Deserialization only stores text. Parsing happens on the first Color read of each distinct
 * string, and the result is cached process-wide by Schemes.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace Valnoria.ColorSchemes
{
	public class SearchColors
	{
		/// <summary>
		/// Holds text such as "255,200,200,200"; it stays null, and reads as opaque white, until
		/// its element is read or a colour is assigned.
		/// </summary>
		private string _headerBackColor;
		[XmlIgnore]
		public Color HeaderBackColor
		{
			// Returns the cached Color for this exact text when one exists; otherwise it splits on
			// commas, trims, parses the four numbers with SymConverter.Culture and caches the
			// result.
			get { return Schemes.GetColor(_headerBackColor); }
			// Writes A, R, G and B as decimal text in that order, so the getter parses the value
			// back to the same colour. Color.Empty is stored as "255,255,255,255".
			set { _headerBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("HeaderBackColor")]
		public string XmlHeaderBackColor
		{
			// The text is returned as stored, so whitespace in the file is kept when the scheme is
			// serialized again.
			get { return _headerBackColor; }
			set { _headerBackColor = value; }
		}

		private string _columnHeaderBackColor;
		[XmlIgnore]
		public Color ColumnHeaderBackColor
		{
			get { return Schemes.GetColor(_columnHeaderBackColor); }
			set { _columnHeaderBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("ColumnHeaderBackColor")]
		public string XmlColumnHeaderBackColor
		{
			get { return _columnHeaderBackColor; }
			set { _columnHeaderBackColor = value; }
		}

		private string _columnHeaderTextColor;
		[XmlIgnore]
		public Color ColumnHeaderTextColor
		{
			get { return Schemes.GetColor(_columnHeaderTextColor); }
			set { _columnHeaderTextColor = Schemes.SetColor(value); }
		}

		[XmlElement("ColumnHeaderTextColor")]
		public string XmlColumnHeaderTextColor
		{
			get { return _columnHeaderTextColor; }
			set { _columnHeaderTextColor = value; }
		}

		private string _rowHeaderBackColor;
		[XmlIgnore]
		public Color RowHeaderBackColor
		{
			get { return Schemes.GetColor(_rowHeaderBackColor); }
			set { _rowHeaderBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("RowHeaderBackColor")]
		public string XmlRowHeaderBackColor
		{
			get { return _rowHeaderBackColor; }
			set { _rowHeaderBackColor = value; }
		}

		private string _attributesBackColor;
		[XmlIgnore]
		public Color AttributesBackColor
		{
			get { return Schemes.GetColor(_attributesBackColor); }
			set { _attributesBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("AttributesBackColor")]
		public string XmlAttributesBackColor
		{
			get { return _attributesBackColor; }
			set { _attributesBackColor = value; }
		}

		private string _propertiesBackColor;
		[XmlIgnore]
		public Color PropertiesBackColor
		{
			get { return Schemes.GetColor(_propertiesBackColor); }
			set { _propertiesBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("PropertiesBackColor")]
		public string XmlPropertiesBackColor
		{
			get { return _propertiesBackColor; }
			set { _propertiesBackColor = value; }
		}

		private string _gridLineColor;
		[XmlIgnore]
		public Color GridLineColor
		{
			get { return Schemes.GetColor(_gridLineColor); }
			set { _gridLineColor = Schemes.SetColor(value); }
		}

		[XmlElement("GridLineColor")]
		public string XmlGridLineColor
		{
			get { return _gridLineColor; }
			set { _gridLineColor = value; }
		}

		private string _gridPropValueLineColor;
		[XmlIgnore]
		public Color GridPropValueLineColor
		{
			get { return Schemes.GetColor(_gridPropValueLineColor); }
			set { _gridPropValueLineColor = Schemes.SetColor(value); }
		}

		/// <summary>
		/// The element name is spelled differently from the property. XML element names are
		/// case-sensitive, so the file must use exactly "GridPROPVALUELineColor" or this colour
		/// stays null and reads as white.
		/// </summary>
		[XmlElement("GridPROPVALUELineColor")]
		public string XmlGridPropValueLineColor
		{
			get { return _gridPropValueLineColor; }
			set { _gridPropValueLineColor = value; }
		}

		private string _gridRowColor;
		[XmlIgnore]
		public Color GridRowColor
		{
			get { return Schemes.GetColor(_gridRowColor); }
			set { _gridRowColor = Schemes.SetColor(value); }
		}

		[XmlElement("GridRowColor")]
		public string XmlGridRowColor
		{
			get { return _gridRowColor; }
			set { _gridRowColor = value; }
		}

		/// <summary>
		/// An empty element gives an empty string, which splits into one part, reads as opaque
		/// white and is not cached.
		/// </summary>
		private string _defaultModeColor;
		[XmlIgnore]
		public Color DefaultModeColor
		{
			get { return Schemes.GetColor(_defaultModeColor); }
			set { _defaultModeColor = Schemes.SetColor(value); }
		}

		[XmlElement("DefaultModeColor")]
		public string XmlDefaultModeColor
		{
			get { return _defaultModeColor; }
			set { _defaultModeColor = value; }
		}

		private string _measModeColor;
		[XmlIgnore]
		public Color MeasModeColor
		{
			get { return Schemes.GetColor(_measModeColor); }
			set { _measModeColor = Schemes.SetColor(value); }
		}

		[XmlElement("MeasModeColor")]
		public string XmlMeasModeColor
		{
			get { return _measModeColor; }
			set { _measModeColor = value; }
		}

		private string _ssModeColor;
		[XmlIgnore]
		public Color SsModeColor
		{
			// Values outside 0–255 pass int.Parse but make Color.FromArgb throw on read.
			get { return Schemes.GetColor(_ssModeColor); }
			set { _ssModeColor = Schemes.SetColor(value); }
		}

		[XmlElement("SsModeColor")]
		public string XmlSsModeColor
		{
			get { return _ssModeColor; }
			set { _ssModeColor = value; }
		}

		private string _scenarioModeColor;
		[XmlIgnore]
		public Color ScenarioModeColor
		{
			get { return Schemes.GetColor(_scenarioModeColor); }
			set { _scenarioModeColor = Schemes.SetColor(value); }
		}

		[XmlElement("ScenarioModeColor")]
		public string XmlScenarioModeColor
		{
			get { return _scenarioModeColor; }
			set { _scenarioModeColor = value; }
		}

		private string _modeTextColor;
		[XmlIgnore]
		public Color ModeTextColor
		{
			get { return Schemes.GetColor(_modeTextColor); }
			set { _modeTextColor = Schemes.SetColor(value); }
		}

		[XmlElement("ModeTextColor")]
		public string XmlModeTextColor
		{
			get { return _modeTextColor; }
			set { _modeTextColor = value; }
		}

		private string _componentBackColor;
		[XmlIgnore]
		public Color ComponentBackColor
		{
			get { return Schemes.GetColor(_componentBackColor); }
			set { _componentBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("ComponentBackColor")]
		public string XmlComponentBackColor
		{
			get { return _componentBackColor; }
			set { _componentBackColor = value; }
		}

		private string _uomBackColor;
		[XmlIgnore]
		public Color UomBackColor
		{
			get { return Schemes.GetColor(_uomBackColor); }
			set { _uomBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("UomBackColor")]
		public string XmlUomBackColor
		{
			get { return _uomBackColor; }
			set { _uomBackColor = value; }
		}

		private string _gridBackColor;
		[XmlIgnore]
		public Color GridBackColor
		{
			get { return Schemes.GetColor(_gridBackColor); }
			set { _gridBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("GridBackColor")]
		public string XmlGridBackColor
		{
			get { return _gridBackColor; }
			set { _gridBackColor = value; }
		}

		private string _normalBackColor;
		[XmlIgnore]
		public Color NormalBackColor
		{
			get { return Schemes.GetColor(_normalBackColor); }
			set { _normalBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("NormalBackColor")]
		public string XmlNormalBackColor
		{
			get { return _normalBackColor; }
			set { _normalBackColor = value; }
		}

		/// <summary>
		/// Same pair pattern as above; any new colour needs a field, an [XmlIgnore] Color property
		/// and an [XmlElement] string property over that field.
		/// </summary>
		private string _recordedBackColor;
		[XmlIgnore]
		public Color RecordedBackColor
		{
			get { return Schemes.GetColor(_recordedBackColor); }
			set { _recordedBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("RecordedBackColor")]
		public string XmlRecordedBackColor
		{
			get { return _recordedBackColor; }
			set { _recordedBackColor = value; }
		}
	}
}
