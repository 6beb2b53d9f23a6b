/*
 * Holds a back and fore colour pair that defaults to a white background with black text; the
 * public fields and the properties read and write the same two values.
 */
using System.Drawing;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
	public class ColourCodesContainer
	{
		public Color _backColor=Color.White;
		public Color _foreColor=Color.Black;
		#region Constructor

		public ColourCodesContainer()
		{
			
		}
		#endregion

		#region Properties

        public Color BackColor
		{
			get{
				return _backColor;
			}
			set{
                _backColor=value;
			}
		}

		public Color ForeColor
		{
			get{
                return _foreColor;
			}
			set{
				_foreColor=value;
			}
		}

		#endregion
	}
}
