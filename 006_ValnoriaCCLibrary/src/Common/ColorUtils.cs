using System.Drawing;

namespace Valnoria.CCLibrary.Common
{
  /// <summary>
  /// Darkens colours by scaling each channel down; every result is fully opaque.
  /// </summary>
  public class ColorUtils
  {
    public ColorUtils()
    {
    }

    public static Color GetDarkerShade(Color clr)
    {
      int r = clr.R;
      // b holds green and g holds blue, so FromArgb still receives red, green, blue in that order.
      int b = clr.G;
      int g = clr.B;

      float r1 = ((float)(0.75f) * (float)r);
      float g1 = ((float)(0.75f) * (float)b);
      float b1 = ((float)(0.75f) * (float)g);

      // Keeps about a quarter of each channel, e.g. 201 minus 150 (150.75 truncated) gives 51.
      r -= (byte)r1;
      b -= (byte)g1;
      g -= (byte)b1;

      return (Color.FromArgb(r, b, g));

    }
    /// <summary>
    /// percent is the share removed, e.g. 0.2 on 200 gives 160; values from 0 to 1 keep channels
    /// within 0..255.
    /// </summary>
    public static Color GetDarkerShade (Color clr, float percent)
    {
      int r = clr.R;
      int b = clr.G;
      int g = clr.B;

      float r1 = (percent * (float)r);
      float g1 = (percent * (float)b);
      float b1 = (percent * (float)g);

      r -= (byte)r1;
      b -= (byte)g1;
      g -= (byte)b1;

      return (Color.FromArgb(r, b, g));
    }
  }
}
