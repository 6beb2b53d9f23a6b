/*
 * Root object deserialized from the colour scheme XML: one ColorScheme per repeated <ColorScheme>
 * element, plus the name that Schemes.GetActiveColorScheme looks up.
 */
using System.Xml.Serialization;

namespace Valnoria.ColorSchemes
{
	public class ColorSchemes
	{
		private ColorScheme[] _colorSchemeArray;
		[XmlElement(ElementName = "ColorScheme")]
		public ColorScheme[] ColorSchemeArray
		{
			get { return _colorSchemeArray; }
			set { _colorSchemeArray = value; }
		}

		private string _activeSchemeName;
		[XmlElement(ElementName = "ActiveSchemeName")]
		public string ActiveSchemeName
		{
			get { return _activeSchemeName; }
			set { _activeSchemeName = value; }
		}

		/// <summary>
		/// Returns the first scheme whose Name matches exactly, or null if none does; the array
		/// must be non-null.
		/// </summary>
		public ColorScheme GetScheme(string SchemeName)
		{
			ColorScheme scheme = null;
			foreach (ColorScheme sch in _colorSchemeArray)
			{
				if (sch.Name == SchemeName)
				{
					scheme = sch;					
					break;
				}
			}
			return scheme;
		}
	}
}
