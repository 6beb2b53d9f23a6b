/*
 * Keeps the canvas colours of one scheme as comma-separated "A,R,G,B" text that XmlSerializer
 * reads and writes, and offers each one as a System.Drawing.Color. Every colour is a pair of
 * properties over one private string field. One is an [XmlIgnore] Color property that converts
 * through Schemes.GetColor and Schemes.SetColor. The other is an [XmlElement] string property that
 * passes the raw text through unchanged. A value set through either property is seen by the other,
 * and a colour whose element is absent stays null and reads as opaque white.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace Valnoria.ColorSchemes
{
	public class CanvasColors
	{
		/// <summary>
		/// Stored text, for example "255,240,240,240"; it stays null until its element is read or a
		/// colour is assigned.
		/// </summary>
		private string _backgroundColor;
		[XmlIgnore]
		public Color BackgroundColor
		{
			// The text is parsed on read, not when XmlSerializer loads it, so malformed numbers
			// throw here from int.Parse. Schemes caches each parsed string, so repeated reads of
			// the same text are a dictionary lookup.
			get { return Schemes.GetColor(_backgroundColor); }
			// Assigning Color.Empty stores "255,255,255,255", so the value reads back as opaque
			// white rather than Empty.
			set { _backgroundColor = Schemes.SetColor(value); }
		}
		
		/// <summary>
		/// The XML file must use this element name; the text is stored without any validation.
		/// </summary>
		[XmlElement("BackgroundColor")]
		public string XmlBackgroundColor
		{
			get { return _backgroundColor; }
			set { _backgroundColor = value; }
		}

		private string _gradientStartColor;
		[XmlIgnore]
		public Color GradientStartColor
		{
			get { return Schemes.GetColor(_gradientStartColor); }
			set { _gradientStartColor = Schemes.SetColor(value); }
		}

		[XmlElement("GradientStartColor")]
		public string XmlGradientStartColor
		{
			get { return _gradientStartColor; }
			set { _gradientStartColor = value; }
		}

		private string _fillStyleColor;
		[XmlIgnore]
		public Color FillStyleColor
		{
			get { return Schemes.GetColor(_fillStyleColor); }
			set { _fillStyleColor = Schemes.SetColor(value); }
		}

		[XmlElement("FillStyleColor")]
		public string XmlFillStyleColor
		{
			get { return _fillStyleColor; }
			set { _fillStyleColor = value; }
		}

		private string _fillStyleGradientStartColor;
		[XmlIgnore]
		public Color FillStyleGradientStartColor
		{
			get { return Schemes.GetColor(_fillStyleGradientStartColor); }
			set { _fillStyleGradientStartColor = Schemes.SetColor(value); }
		}

		[XmlElement("FillStyleGradientStartColor")]
		public string XmlFillStyleGradientStartColor
		{
			get { return _fillStyleGradientStartColor; }
			set { _fillStyleGradientStartColor = value; }
		}

		private string _lineColor;
		[XmlIgnore]
		public Color LineColor
		{
			get { return Schemes.GetColor(_lineColor); }
			set { _lineColor = Schemes.SetColor(value); }
		}

		[XmlElement("LineColor")]
		public string XmlLineColor
		{
			get { return _lineColor; }
			set { _lineColor = value; }
		}

		private string _shadowColor;
		[XmlIgnore]
		public Color ShadowColor
		{
			get { return Schemes.GetColor(_shadowColor); }
			set { _shadowColor = Schemes.SetColor(value); }
		}

		[XmlElement("ShadowColor")]
		public string XmlShadowColor
		{
			get { return _shadowColor; }
			set { _shadowColor = value; }
		}

		private string _gridColor;
		[XmlIgnore]
		public Color GridColor
		{
			get { return Schemes.GetColor(_gridColor); }
			set { _gridColor = Schemes.SetColor(value); }
		}

		[XmlElement("GridColor")]
		public string XmlGridColor
		{
			get { return _gridColor; }
			set { _gridColor = value; }
		}

		private string _handleColor;
		[XmlIgnore]
		public Color HandleColor
		{
			get { return Schemes.GetColor(_handleColor); }
			set { _handleColor = Schemes.SetColor(value); }
		}

		[XmlElement("HandleColor")]
		public string XmlHandleColor
		{
			get { return _handleColor; }
			set { _handleColor = value; }
		}

		private string _handleAnchorColor;
		[XmlIgnore]
		public Color HandleAnchorColor
		{
			get { return Schemes.GetColor(_handleAnchorColor); }
			set { _handleAnchorColor = Schemes.SetColor(value); }
		}

		[XmlElement("HandleAnchorColor")]
		public string XmlHandleAnchorColor
		{
			get { return _handleAnchorColor; }
			set { _handleAnchorColor = value; }
		}

		private string _disableColor;
		[XmlIgnore]
		public Color DisableColor
		{
			get { return Schemes.GetColor(_disableColor); }
			set { _disableColor = Schemes.SetColor(value); }
		}

		[XmlElement("DisableColor")]
		public string XmlDisableColor
		{
			get { return _disableColor; }
			set { _disableColor = value; }
		}

		private string _rulerFillColor;
		[XmlIgnore]
		public Color RulerFillColor
		{
			get { return Schemes.GetColor(_rulerFillColor); }
			set { _rulerFillColor = Schemes.SetColor(value); }
		}

		[XmlElement("RulerFillColor")]
		public string XmlRulerFillColor
		{
			get { return _rulerFillColor; }
			set { _rulerFillColor = value; }
		}

		/// <summary>
		/// Adding a colour takes three members: a string field, an [XmlIgnore] Color property over
		/// it, and an [XmlElement] string property over the same field.
		/// </summary>
		private string _rulerLineColor;
		[XmlIgnore]
		public Color RulerLineColor
		{
			get { return Schemes.GetColor(_rulerLineColor); }
			set { _rulerLineColor = Schemes.SetColor(value); }
		}

		[XmlElement("RulerLineColor")]
		public string XmlRulerLineColor
		{
			get { return _rulerLineColor; }
			set { _rulerLineColor = value; }
		}
	}
}
