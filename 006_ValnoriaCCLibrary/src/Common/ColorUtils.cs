/*
 * Darkens a color by subtracting a fraction of each of its red, green and blue channels from
 * itself: 75 percent in one overload, and a fraction the caller gives in the other.
 */
using System.Drawing;

namespace Valnoria.CCLibrary.Common
{
  public class ColorUtils
  {
    public ColorUtils()
    {
    }

    public static Color GetDarkerShade(Color clr)
    {
      int red = clr.R;
      int green = clr.G;
      int blue = clr.B;

      float redCut = (0.75f * (float)red);
      float greenCut = (0.75f * (float)green);
      float blueCut = (0.75f * (float)blue);

      // For a red of 200 the cut is 150, which leaves 50; the byte cast drops any fraction, and
      // the three-argument FromArgb makes the result opaque.
      red -= (byte)redCut;
      green -= (byte)greenCut;
      blue -= (byte)blueCut;

      return (Color.FromArgb(red, green, blue));

    }
    public static Color GetDarkerShade (Color clr, float percent)
    {
      int red = clr.R;
      int green = clr.G;
      int blue = clr.B;

      float redCut = (percent * (float)red);
      float greenCut = (percent * (float)green);
      float blueCut = (percent * (float)blue);

      red -= (byte)redCut;
      green -= (byte)greenCut;
      blue -= (byte)blueCut;

      return (Color.FromArgb(red, green, blue));
    }
  }
}
