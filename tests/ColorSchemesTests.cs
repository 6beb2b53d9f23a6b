/*
 * Loads the active colour scheme from the scheme file in the source tree and checks a few of its
 * colours, plus the default of an unset colour.
 */
using System;
using System.Drawing;
using System.IO;
using Valnoria.ColorSchemes;
using Xunit;

namespace Valnoria.Tests
{
    public class ColorSchemesTests
    {
        [Fact]
        public void TheShippedSchemeFileGivesTheActiveSchemesColours()
        {
            // Climbs from the test's base folder to the one holding Valnoria.sln; outside the
            // source tree GetDirectoryName reaches null at the root and Path.Combine then throws
            // ArgumentNullException.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Valnoria.sln"))) dir = Path.GetDirectoryName(dir);

            ColorScheme scheme = Schemes.GetActiveColorScheme(Path.Combine(dir, "002_ValnoriaColorSchemes", "config", "ColorSchemes.xml"));

            Assert.Equal("Standard", scheme.Name);
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), scheme.Flags.VeryHighBadBorderColor);
            Assert.Equal(Color.FromArgb(255, 176, 196, 222), scheme.GroupPropertiesColors.HeaderBackColor);
            // An unset colour reads as opaque white.
            Assert.Equal(Color.FromArgb(255, 255, 255, 255), new CanvasColors().LineColor);
        }
    }
}
