/*
 * Checks that two forms take their images from embedded resources. The grid toolbar must open with
 * exactly eight buttons, each with a 16×16 image. Every ImageToApply summary must lead, through
 * GetDQRangeImageIndex and then GetDQRangeImage, to a 16×16 image.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.LightRidge.DataQualityConfiguration;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    /// <summary>
    /// The forms read their image lists and icons from the resources embedded in the PEAdvisor
    /// assembly under their own names (020_…/resources, written by WriteResources.cs).
    /// </summary>
    public class FormResourcesTests
    {
        [Fact]
        public void GridToolbarOpensWithAnImageForEveryButton()
        {
            using (BELLATORToolbar form = new BELLATORToolbar())
            {
                // Single throws when the form holds no XPToolBar or more than one, so the test
                // also fails if the toolbar layout changes.
                XPToolBar bar = form.Controls.OfType<XPToolBar>().Single();
                BarItem[] items = bar.Items.Cast<BarItem>().ToArray();
                Assert.Equal(8, items.Length);
                foreach (BarItem item in items)
                {
                    Assert.NotNull(item.Image);
                    Assert.Equal(new Size(16, 16), item.Image.Size);
                }
            }
        }

        [Fact]
        public void EveryDataQualitySummaryShowsTheImageTheAssemblyCarriesForIt()
        {
            foreach (ImageToApply summary in Enum.GetValues(typeof(ImageToApply)))
            {
                Image image = AnalyzeDataQuality.GetDQRangeImage(AnalyzeDataQuality.GetDQRangeImageIndex(summary));
                Assert.NotNull(image);
                Assert.Equal(new Size(16, 16), image.Size);
            }
            // The lookup takes its index as a string, and for "4" it must return null rather than
            // an image or an exception.
            Assert.Null(AnalyzeDataQuality.GetDQRangeImage("4"));
        }
    }
}
