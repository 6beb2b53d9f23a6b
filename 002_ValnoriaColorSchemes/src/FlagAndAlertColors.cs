/*
 * Keeps the flag and alert colours of a scheme in the same dual form as the other colour groups.
 * An [XmlIgnore] Color property converts through Schemes.GetColor and Schemes.SetColor, and an
 * [XmlElement] string property carries the same value as raw "A,R,G,B" text for XmlSerializer.
 * Each pair shares one private string field, so the XML text and the Color view never diverge.
 * Text is parsed lazily on read, not when the file is loaded.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace Valnoria.ColorSchemes
{
	public class FlagAndAlertColors
	{
		/// <summary>
		/// Null until the element is read or a colour is assigned; null reads back as opaque white
		/// (255,255,255,255).
		/// </summary>
		private string _uncertainBackColor;
		[XmlIgnore]
		public Color UncertainBackColor
		{
			// For example, "255,0,128,0" is split on commas, trimmed and parsed to A=255, R=0,
			// G=128, B=0, then cached by its exact text.
			get { return Schemes.GetColor(_uncertainBackColor); }
			// Stores the colour as decimal A,R,G,B text; Color.Empty becomes "255,255,255,255".
			set { _uncertainBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("UncertainBackColor")]
		public string XmlUncertainBackColor
		{
			// Raw text is kept as written, including spaces, and is only checked when the Color
			// property is read.
			get { return _uncertainBackColor; }
			set { _uncertainBackColor = value; }
		}

		private string _uncertainForeColor;
		[XmlIgnore]
		public Color UncertainForeColor
		{
			get { return Schemes.GetColor(_uncertainForeColor); }
			set { _uncertainForeColor = Schemes.SetColor(value); }
		}

		[XmlElement("UncertainForeColor")]
		public string XmlUncertainForeColor
		{
			get { return _uncertainForeColor; }
			set { _uncertainForeColor = value; }
		}

		private string _trustedBackColor;
		[XmlIgnore]
		public Color TrustedBackColor
		{
			get { return Schemes.GetColor(_trustedBackColor); }
			set { _trustedBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("TrustedBackColor")]
		public string XmlTrustedBackColor
		{
			get { return _trustedBackColor; }
			set { _trustedBackColor = value; }
		}

		private string _trustedForeColor;
		[XmlIgnore]
		public Color TrustedForeColor
		{
			get { return Schemes.GetColor(_trustedForeColor); }
			set { _trustedForeColor = Schemes.SetColor(value); }
		}

		[XmlElement("TrustedForeColor")]
		public string XmlTrustedForeColor
		{
			get { return _trustedForeColor; }
			set { _trustedForeColor = value; }
		}

		private string _tempTrustedBackColor;
		[XmlIgnore]
		public Color TempTrustedBackColor
		{
			get { return Schemes.GetColor(_tempTrustedBackColor); }
			set { _tempTrustedBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("TempTrustedBackColor")]
		public string XmlTempTrustedBackColor
		{
			get { return _tempTrustedBackColor; }
			set { _tempTrustedBackColor = value; }
		}

		private string _tempTrustedForeColor;
		[XmlIgnore]
		public Color TempTrustedForeColor
		{
			get { return Schemes.GetColor(_tempTrustedForeColor); }
			set { _tempTrustedForeColor = Schemes.SetColor(value); }
		}

		[XmlElement("TempTrustedForeColor")]
		public string XmlTempTrustedForeColor
		{
			get { return _tempTrustedForeColor; }
			set { _tempTrustedForeColor = value; }
		}

		/// <summary>
		/// Same pair pattern as above; a value outside 0–255 makes Color.FromArgb throw when this
		/// colour is read.
		/// </summary>
		private string _measDeviationFlagBackColor;
		[XmlIgnore]
		public Color MeasDeviationFlagBackColor
		{
			get { return Schemes.GetColor(_measDeviationFlagBackColor); }
			set { _measDeviationFlagBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("MeasDeviationFlagBackColor")]
		public string XmlMeasDeviationFlagBackColor
		{
			get { return _measDeviationFlagBackColor; }
			set { _measDeviationFlagBackColor = value; }
		}

		private string _ssDeviationFlagBackColor;
		[XmlIgnore]
		public Color SSDeviationFlagBackColor
		{
			get { return Schemes.GetColor(_ssDeviationFlagBackColor); }
			set { _ssDeviationFlagBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("SSDeviationFlagBackColor")]
		public string XmlSSDeviationFlagBackColor
		{
			get { return _ssDeviationFlagBackColor; }
			set { _ssDeviationFlagBackColor = value; }
		}

		private string _scenDeviationFlagBackColor;
		[XmlIgnore]
		public Color ScenDeviationFlagBackColor
		{
			get { return Schemes.GetColor(_scenDeviationFlagBackColor); }
			set { _scenDeviationFlagBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("ScenDeviationFlagBackColor")]
		public string XmlScenDeviationFlagBackColor
		{
			get { return _scenDeviationFlagBackColor; }
			set { _scenDeviationFlagBackColor = value; }
		}

		private string _otherModesDeviationFlagBackColor;
		[XmlIgnore]
		public Color OtherModesDeviationFlagBackColor
		{
			get { return Schemes.GetColor(_otherModesDeviationFlagBackColor); }
			set { _otherModesDeviationFlagBackColor = Schemes.SetColor(value); }
		}

		[XmlElement("OtherModesDeviationFlagBackColor")]
		public string XmlOtherModesDeviationFlagBackColor
		{
			get { return _otherModesDeviationFlagBackColor; }
			set { _otherModesDeviationFlagBackColor = value; }
		}

		/// <summary>
		/// An element with fewer or more than four comma parts reads as opaque white and is not
		/// cached, so it is re-split on every read.
		/// </summary>
		private string _veryHighBadBorderColor;
		[XmlIgnore]
		public Color VeryHighBadBorderColor
		{
			get { return Schemes.GetColor(_veryHighBadBorderColor); }
			set { _veryHighBadBorderColor = Schemes.SetColor(value); }
		}

		[XmlElement("VeryHighBadBorderColor")]
		public string XmlVeryHighBadBorderColor
		{
			get { return _veryHighBadBorderColor; }
			set { _veryHighBadBorderColor = value; }
		}

		private string _highBadBorderColor;
		[XmlIgnore]
		public Color HighBadBorderColor
		{
			get { return Schemes.GetColor(_highBadBorderColor); }
			set { _highBadBorderColor = Schemes.SetColor(value); }
		}

		[XmlElement("HighBadBorderColor")]
		public string XmlHighBadBorderColor
		{
			get { return _highBadBorderColor; }
			set { _highBadBorderColor = value; }
		}

		private string _goodForeColor;
		[XmlIgnore]
		public Color GoodForeColor
		{
			get { return Schemes.GetColor(_goodForeColor); }
			set { _goodForeColor = Schemes.SetColor(value); }
		}

		[XmlElement("GoodForeColor")]
		public string XmlGoodForeColor
		{
			get { return _goodForeColor; }
			set { _goodForeColor = value; }
		}

		/// <summary>
		/// The text XmlBadForeColor reads and writes.
		/// </summary>
		private string _badForeColor;
		[XmlIgnore]
		public Color BadForeColor
		{
			get { return Schemes.GetColor(_badForeColor); }
			set { _badForeColor = Schemes.SetColor(value); }
		}

		/// <summary>
		/// This Color view uses _measBackColor, which is declared at the end of the class. C# lets
		/// a member use a field declared below it, so only the layout differs from the other pairs.
		/// </summary>
		[XmlIgnore]
		public Color MeasBackColor
		{
			get { return Schemes.GetColor(_measBackColor); }
			set { _measBackColor = Schemes.SetColor(value); }
		}

		/// <summary>
		/// Pairs with BadForeColor above; the MeasBackColor view sits between them.
		/// </summary>
		[XmlElement("BadForeColor")]
		public string XmlBadForeColor
		{
			get { return _badForeColor; }
			set { _badForeColor = value; }
		}

		private string _userSuppliedForeColor;
		[XmlIgnore]
		public Color UserSuppliedForeColor
		{
			get { return Schemes.GetColor(_userSuppliedForeColor); }
			set { _userSuppliedForeColor = Schemes.SetColor(value); }
		}

		[XmlElement("UserSuppliedForeColor")]
		public string XmlUserSuppliedForeColor
		{
			get { return _userSuppliedForeColor; }
			set { _userSuppliedForeColor = value; }
		}

		/// <summary>
		/// Shared by the MeasBackColor view above and XmlMeasBackColor below.
		/// </summary>
		private string _measBackColor;
		[XmlElement("MeasBackColor")]
		public string XmlMeasBackColor
		{
			get { return _measBackColor; }
			set { _measBackColor = value; }
		}
	}
}
