using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using PerpetuumSoft.Instrumentation.Model;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Xunit;

namespace Valnoria.Tests
{
    public class DashboardControlsTests
    {
        /// <summary>
        /// The controls take their "not bound" caption from the program's header strings, a
        /// resources file in the startup folder; the tests write a small one when none is there.
        /// </summary>
        private static void EnsureHeaderStrings()
        {
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "Valnoria.LightRidge.en-US.resources");
            if (File.Exists(path)) return;
            using (ResourceWriter w = new ResourceWriter(path))
                w.AddResource("SID_NOT_BOUND", "Not bound");
        }

        [Fact]
        public void MeterKeepsItsValueScaleAndHotStyleThroughASave()
        {
            EnsureHeaderStrings();
            MeterControl meter = new MeterControl();
            meter.MaxValue = "200";
            meter.TargetValue = "150";
            meter.HotValue = 120;

            Instrument ins = meter.indicatorWidget1.Instrument;
            Assert.Equal(150.0, ((Slider)ins.GetObject("Slider1")).Value);
            Assert.Equal(200.0, ((Scale)ins.GetObject("Scale1")).Maximum);
            Assert.Equal("HotValue", ins.GetObject("Needle1").Style);
            Assert.Equal(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NOT_BOUND"), ((Label)ins.GetObject("Label2")).Text);

            MemoryStream saved = new MemoryStream();
            new BinaryFormatter().Serialize(saved, meter);
            saved.Position = 0;
            MeterControl restored = (MeterControl)new BinaryFormatter().Deserialize(saved);

            Instrument again = restored.indicatorWidget1.Instrument;
            Assert.Equal(150.0, ((Slider)again.GetObject("Slider1")).Value);
            Assert.Equal(200.0, ((Scale)again.GetObject("Scale1")).Maximum);
            Assert.Equal(120.0, restored.HotValue);
            Assert.Equal("HotValue", again.GetObject("Needle1").Style);
        }

        [Fact]
        public void PropertyGridEditsTheControlThroughItsPropertyTable()
        {
            DashboardLink link = new DashboardLink();
            PropertyTable pt = new PropertyTable();
            pt.Properties.Add(new PropertySpec("Name", typeof(string), "Link", "Link name", null, "", "", link));

            PropertyDescriptor pd = TypeDescriptor.GetProperties(pt)["Name"];
            Assert.Equal("Link", pd.Category);
            pd.SetValue(pt, "Boiler 1");

            Assert.Equal("Boiler 1", link.Name);
            link.Name = "Boiler 2";
            Assert.Equal("Boiler 2", pd.GetValue(pt));
        }

        [Fact]
        public void ValueThatCannotReachItsObjectIsKeptAsTheDefault()
        {
            // Instrument parts are listed under the part's name, a string with no such property.
            PropertyTable pt = new PropertyTable();
            pt.Properties.Add(new PropertySpec("Radius", typeof(double), "Circle1", "Circle1 Properties", 48.0, "", "", "Circle1"));

            PropertyDescriptor pd = TypeDescriptor.GetProperties(pt)["Radius"];
            Assert.Equal(48.0, pd.GetValue(pt));
            pd.SetValue(pt, 60.0);
            Assert.Equal(60.0, pd.GetValue(pt));
            Assert.Equal(60.0, pt["Radius"]);
        }
    }
}
