/*
 * Measures the pixel width and height a string takes when drawn in a given font inside a given
 * layout area, using GDI+ character-range measurement.
 */
using System.Drawing;

namespace Valnoria.CCLibrary.Common
{
  public class TextUtil
  {
    // works with empty strings as well
    public static Size GetTextSize(Graphics graphics, string text, System.Drawing.Font font, Size size)
    {
      if (text.Length == 0)
        return System.Drawing.Size.Empty;

      StringFormat format = new StringFormat();
      format.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox;

      // The layout rectangle starts at the origin and is as large as size, so the measured bounds
      // reflect layout within that width and height.
      System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(0, 0, size.Width, size.Height);

      // A single range covers the whole text, so the returned Region array has one entry, which is
      // read at index zero below.
      System.Drawing.CharacterRange[] chars = new System.Drawing.CharacterRange[] { new System.Drawing.CharacterRange(0, text.Length) };

      System.Drawing.Region[] customMeasures = new System.Drawing.Region[1];

      format.SetMeasurableCharacterRanges(chars);

      customMeasures = graphics.MeasureCharacterRanges(text, font, bounds, format);

      // GetBounds gives float bounds that are rounded to whole pixels; only the width and height
      // are returned, not the offset.
      System.Drawing.Rectangle rect = System.Drawing.Rectangle.Round(customMeasures[0].GetBounds(graphics));

      return new Size(rect.Width, rect.Height);
    }

    private TextUtil()
    {

    }
  }
}
