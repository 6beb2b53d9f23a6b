/*
 * Static helpers that load the colour scheme XML once, pick the active scheme from it, and convert
 * between Color values and the "A,R,G,B" text stored by the colour group classes.
 * GetActiveColorScheme calls GetColorSchemes, which deserializes the file on first use and keeps
 * the result, then selects by ActiveSchemeName. Both results live in static fields shared by the
 * whole process, so the path passed after the first successful load is ignored. GetColor keeps a
 * static cache of parsed strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

using Valnoria.Utils.XMLUtils;
using Valnoria.BusinessObjects;

namespace Valnoria.ColorSchemes
{
	public class Schemes
	{
		private static ColorScheme _activeColorScheme;

		private static Dictionary<string, Color> _colorList = new Dictionary<string,Color>();

		public static ColorScheme GetActiveColorScheme(string xmlPath)
		{
			if (_activeColorScheme == null)
			{                
				ColorSchemes schemes = GetColorSchemes(xmlPath);

				// When no scheme matches, the field stays null, so the next call searches the
				// cached schemes again.
				_activeColorScheme = schemes.GetScheme(schemes.ActiveSchemeName);
			}

			return _activeColorScheme;
		}

		private static ColorSchemes _colorSchemesObj;
		public static ColorSchemes GetColorSchemes(string xmlPath)
		{
			// Load failures are swallowed and null is returned; because the field stays null, the
			// next call tries to load again.
			try
			{
				if (_colorSchemesObj == null)
				{
					_colorSchemesObj = (ColorSchemes)SGTXmlSerializer.DeserializeXML(xmlPath, typeof(ColorSchemes));
				}
			}
			catch { }

			return _colorSchemesObj;
		}

		public static Font GetFont(string font)
		{
			// This default is returned for null text, for text without exactly three comma parts,
			// for a non-integer size and for a Font constructor failure.
			Font result = new Font("Tahoma", 9F, FontStyle.Bold);
			string[] parts = null;

			char[] sep = { ',' };

			if (font == null)
			{
				return result;
			}

			try
			{
				parts = font.Split(sep);

				if (parts != null && parts.Length == 3)
				{
					string fontName = parts[0].Trim();
					string fontSize = parts[1].Trim();
					string styleName = parts[2].Trim();
					FontStyle style = FontStyle.Bold;

					// An unmatched style name keeps Bold. For example, "Arial, 10, Italic" gives
					// Arial at size 10 in italic.
					if (FontStyle.Bold.ToString(Valnoria.BusinessObjects.SymConverter.Culture) == styleName)
						style = FontStyle.Bold;
					else if (FontStyle.Italic.ToString(Valnoria.BusinessObjects.SymConverter.Culture) == styleName)
						style = FontStyle.Italic;
					else if (FontStyle.Regular.ToString(Valnoria.BusinessObjects.SymConverter.Culture) == styleName)
						style = FontStyle.Regular;
					else if (FontStyle.Strikeout.ToString(Valnoria.BusinessObjects.SymConverter.Culture) == styleName)
						style = FontStyle.Strikeout;
					else if (FontStyle.Underline.ToString(Valnoria.BusinessObjects.SymConverter.Culture) == styleName)
						style = FontStyle.Underline;

					result = new Font(fontName, (int.Parse(fontSize, SymConverter.Culture)), style);
				}
			}
			catch
			{

			}

			return result;
		}

		public static Color GetColor(string type)
		{
			// Entries are cached by the untrimmed text, so "255, 0, 0, 0" and "255,0,0,0" are
			// cached separately. Text not in four parts returns white and is not cached, while bad
			// numbers throw.
			if (type != null && _colorList.ContainsKey(type))
			{
				return _colorList[type];
			}

			Color color = Color.FromArgb(255, 255, 255, 255);
			
			string[] parts = null;

			char[] sep = { ',' };

			if (type == null)
			{
				return color;				
			}

			parts = type.Split(sep);
			if (parts != null && parts.Length == 4)
			{
				string alpha = parts[0].Trim();
				string red = parts[1].Trim();
				string green = parts[2].Trim();
				string blue = parts[3].Trim();

				color = Color.FromArgb(int.Parse(alpha, SymConverter.Culture), int.Parse(red, SymConverter.Culture), int.Parse(green, SymConverter.Culture), int.Parse(blue, SymConverter.Culture));
				_colorList.Add(type, color);
			}
			 
			return color;
		}

		public static string SetColor(Color color)
		{
			string text = "255,255,255,255";
			// Color.Empty maps to the same opaque white that GetColor returns for null.
			if (!color.IsEmpty)
			{
				text = color.A.ToString(SymConverter.Culture) + "," + color.R.ToString(SymConverter.Culture) + "," + color.G.ToString(SymConverter.Culture) + "," + color.B.ToString(SymConverter.Culture);
			}
			return text;
		}

		public static ColorScheme ActiveColorScheme
		{
			get { return _activeColorScheme; }
		}
	}
}
