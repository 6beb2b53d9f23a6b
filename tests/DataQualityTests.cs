/*
 * Checks how the data quality analysis summarizes a plant item from the codes of its tag-mapped
 * property values. MapTag adds each value to the static model's value list and maps it to a
 * component. InterpretSiteComponentDQWithTag then works over those shared collections, one
 * component at a time. The active color scheme is loaded into the validator before any analysis
 * runs.
 */
using System;
using System.Drawing;
using System.IO;
using Valnoria.ColorSchemes;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.DataQualityConfiguration;
using Valnoria.LightRidge.PEAdvisor;
using Xunit;

namespace Valnoria.Tests
{
    public class DataQualityTests
    {
        // A property value of the plant item, mapped to a historian tag, with the code the value
        // validator gives it: tag importance (VERY_HIGH .. LOW) and tag quality (GOOD or BAD).
        private static void MapTag(string siteComponentID, string valueID, ErrorCode code)
        {
            BELLATORSiteComponentPropertyValue value = new BELLATORSiteComponentPropertyValue();
            value.ID = valueID;
            value.ErrCode = code;
            // These model collections are static and nothing here removes the added entries, so
            // they stay for the rest of the test process.
            BELLATORModel.PropertyValuesObj.Add(value);
            BELLATORHistPropCompPropMapping map = new BELLATORHistPropCompPropMapping();
            map.ComponentID = siteComponentID;
            map.SiteComponentPropValID = valueID;
            BELLATORModel.HistPropMaps.Add(map);
        }

        [Fact]
        public void APlantItemShowsItsMostImportantBadTagAndTheShareOfGoodTagsByImportance()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Valnoria.sln"))) dir = Path.GetDirectoryName(dir);
            PropertyValueValidator.ClScheme = Schemes.GetActiveColorScheme(Path.Combine(dir, "002_ValnoriaColorSchemes", "config", "ColorSchemes.xml"));

            // The pump gets a bad HIGH tag, a good LOW tag and a bad LOW tag that is also TRUSTED.
            // The fan gets one good VERY_HIGH tag.
            MapTag("dq-pump", "dq-1", ErrorCode.BAD | ErrorCode.HIGH);
            MapTag("dq-pump", "dq-2", ErrorCode.GOOD | ErrorCode.LOW);
            MapTag("dq-pump", "dq-3", ErrorCode.BAD | ErrorCode.LOW | ErrorCode.TRUSTED);
            MapTag("dq-fan", "dq-4", ErrorCode.GOOD | ErrorCode.VERY_HIGH);

            DQDetails pump = AnalyzeDataQuality.InterpretSiteComponentDQWithTag("dq-pump");
            // The pump's most important bad tag is the HIGH one, so its summary image is eHIGH,
            // whose range image index is "1".
            Assert.Equal(ImageToApply.eHIGH, pump.ImageSummary);
            Assert.Equal("1", AnalyzeDataQuality.GetDQRangeImageIndex(pump.ImageSummary));
            Assert.Equal(Color.FromArgb(255, 255, 140, 0), pump.ForeColor);
            // As the asserts show, Percent holds the share of good tags per importance level. The
            // pump has no VERY_HIGH tag, so Severe shows "...". Its only HIGH tag is bad, so Bad
            // is 0. One of its two LOW tags is good, so Good is 50, and the TRUSTED flag does not
            // make the bad one count.
            Assert.Equal("...", pump.Percent[ErrorCode.Severe.ToString()]);
            Assert.Equal(0.0, pump.Percent[ErrorCode.Bad.ToString()]);
            Assert.Equal(50.0, pump.Percent[ErrorCode.Good.ToString()]);

            DQDetails fan = AnalyzeDataQuality.InterpretSiteComponentDQWithTag("dq-fan");
            Assert.Equal(ImageToApply.eGOOD, fan.ImageSummary);
            // The fan's single VERY_HIGH tag is good, so its Severe share is 100 and its summary
            // image is eGOOD.
            Assert.Equal(100.0, fan.Percent[ErrorCode.Severe.ToString()]);
        }
    }
}
