/*
 * Checks the dashboard controls. MeterControl, GaugeControl, SmallMeterControl and
 * LineChartControl must keep their settings and rescale correctly after a BinaryFormatter save and
 * restore. PropertyTable must expose its PropertySpecs to TypeDescriptor, so a property grid reads
 * and writes the target object or keeps the value itself, and a dashboard node must take in a
 * control's properties. Tests whose controls show the "not bound" caption call EnsureHeaderStrings
 * first, and SaveAndRestore serializes to a MemoryStream and reads the copy back.
 */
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
            // The file sits in Application.StartupPath, the running process's folder. An existing
            // file is kept, never overwritten.
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "Valnoria.LightRidge.en-US.resources");
            if (File.Exists(path)) return;
            // Disposing the writer generates and closes the file, which holds only the
            // SID_NOT_BOUND entry.
            using (ResourceWriter w = new ResourceWriter(path))
                w.AddResource("SID_NOT_BOUND", "Not bound");
        }

        [Fact]
        public void MeterKeepsItsValueScaleAndHotStyleThroughASave()
        {
            EnsureHeaderStrings();
            MeterControl meter = new MeterControl();
            // MaxValue and TargetValue are given as strings and HotValue as a number; the asserts
            // read them back as doubles from the instrument parts.
            meter.MaxValue = "200";
            meter.TargetValue = "150";
            meter.HotValue = 120;

            Instrument ins = meter.indicatorWidget1.Instrument;
            Assert.Equal(150.0, ((Slider)ins.GetObject("Slider1")).Value);
            Assert.Equal(200.0, ((Scale)ins.GetObject("Scale1")).Maximum);
            Assert.Equal("HotValue", ins.GetObject("Needle1").Style);
            // Compared with the header string lookup rather than a fixed text, so an existing
            // resources file with other wording still passes.
            Assert.Equal(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NOT_BOUND"), ((Label)ins.GetObject("Label2")).Text);

            MemoryStream saved = new MemoryStream();
            new BinaryFormatter().Serialize(saved, meter);
            // Rewinds the stream, or Deserialize would start reading at its end.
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
            // The fifth argument is the default (null) and the last is the object the property
            // reads and writes, here the link. The third becomes the category "Link".
            pt.Properties.Add(new PropertySpec("Name", typeof(string), "Link", "Link name", null, "", "", link));

            PropertyDescriptor pd = TypeDescriptor.GetProperties(pt)["Name"];
            Assert.Equal("Link", pd.Category);
            // Setting through the descriptor writes link.Name. Reading after a direct change
            // returns "Boiler 2", so the descriptor does not cache the value.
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
            // The target is the string "Circle1", which has no Radius property, so the table keeps
            // the value: the default 48 first, then 60 once set. The value reads the same through
            // the descriptor and the indexer.
            pt.Properties.Add(new PropertySpec("Radius", typeof(double), "Circle1", "Circle1 Properties", 48.0, "", "", "Circle1"));

            PropertyDescriptor pd = TypeDescriptor.GetProperties(pt)["Radius"];
            Assert.Equal(48.0, pd.GetValue(pt));
            pd.SetValue(pt, 60.0);
            Assert.Equal(60.0, pd.GetValue(pt));
            Assert.Equal(60.0, pt["Radius"]);
        }

        private static T SaveAndRestore<T>(T control)
        {
            MemoryStream saved = new MemoryStream();
            new BinaryFormatter().Serialize(saved, control);
            // Rewinds before reading the copy back, as in the meter test.
            saved.Position = 0;
            return (T)new BinaryFormatter().Deserialize(saved);
        }

        [Fact]
        public void RestoredGaugeAndMetersRescaleWhenResizedAfterBeingPlaced()
        {
            EnsureHeaderStrings();
            GaugeControl gauge = new GaugeControl();
            // Worked heights for an original height h: the gauge is saved at 2h. The restored copy
            // placed at 2h keeps the same tick distance, and resized to gauge.Height * 2 = 4h it
            // doubles that distance.
            gauge.Size = new System.Drawing.Size(gauge.Width, gauge.Height * 2);
            double gaugeTicks = ((Ticks)gauge.indicatorWidget1.Instrument.GetObject("Ticks1")).Distance;
            GaugeControl gaugeBack = SaveAndRestore(gauge);
            // The dashboard places the restored control at its node's (saved) size, then the user resizes it.
            gaugeBack.Size = gauge.Size;
            Ticks ticks = (Ticks)gaugeBack.indicatorWidget1.Instrument.GetObject("Ticks1");
            // The last argument compares to 6 decimal places, allowing for floating-point rounding
            // in the rescale.
            Assert.Equal(gaugeTicks, ticks.Distance, 6);
            gaugeBack.Size = new System.Drawing.Size(gauge.Width, gauge.Height * 2);
            Assert.Equal(gaugeTicks * 2, ticks.Distance, 6);

            MeterControl meter = new MeterControl();
            meter.Size = new System.Drawing.Size(meter.Width, meter.Height * 2);
            double meterRadius = ((Circle)meter.indicatorWidget1.Instrument.GetObject("Circle1")).Radius;
            MeterControl meterBack = SaveAndRestore(meter);
            meterBack.Size = meter.Size;
            Circle circle = (Circle)meterBack.indicatorWidget1.Instrument.GetObject("Circle1");
            Assert.Equal(meterRadius, circle.Radius, 6);
            // meter.Height is 2h here, so the copy saved at 2h is resized to h and the radius
            // halves.
            meterBack.Size = new System.Drawing.Size(meter.Width, meter.Height / 2);
            Assert.Equal(meterRadius / 2, circle.Radius, 6);

            SmallMeterControl small = new SmallMeterControl();
            small.Size = new System.Drawing.Size(small.Width, small.Height * 2);
            double smallRadius = ((Circle)small.indicatorWidget1.Instrument.GetObject("Circle1")).Radius;
            SmallMeterControl smallBack = SaveAndRestore(small);
            smallBack.Size = small.Size;
            Circle smallCircle = (Circle)smallBack.indicatorWidget1.Instrument.GetObject("Circle1");
            Assert.Equal(smallRadius, smallCircle.Radius, 6);
            // Same steps for the small meter: saved at 2h, resized to h, so the radius halves.
            smallBack.Size = new System.Drawing.Size(small.Width, small.Height / 2);
            Assert.Equal(smallRadius / 2, smallCircle.Radius, 6);
        }

        [Fact]
        public void DashboardNodeListsItsControlsPropertiesAndEditsItsOwn()
        {
            EnsureHeaderStrings();
            GaugeControl gauge = new GaugeControl();
            Valnoria.Lightridge.LRRUI.Controls.DashBoardControlProperties node = new Valnoria.Lightridge.LRRUI.Controls.DashBoardControlProperties();
            // SetPropertyTable builds the node's own table, which must list every spec in the
            // gauge's table.
            node.SetPropertyTable(gauge);
            Valnoria.Lightridge.LRRUI.PropertyTable pt = node.PT;
            foreach (PropertySpec spec in gauge.PT.Properties)
                Assert.True(pt.Properties.Contains(spec.Name), spec.Name);

            // Length set to 80 becomes the node's width. PlantItem is then kept on the node as the
            // same object.
            TypeDescriptor.GetProperties(pt)["Length"].SetValue(pt, 80f);
            Assert.Equal(80f, node.Size.Width);
            Valnoria.LightRidge.BusinessObjects.SiteItem pump = new Valnoria.LightRidge.BusinessObjects.SiteItem();
            TypeDescriptor.GetProperties(pt)["PlantItem"].SetValue(pt, pump);
            Assert.Same(pump, node.PlantItem);
        }

        [Fact]
        public void RestoredLineChartPlotsNewTargetValuesUnderOneTitle()
        {
            EnsureHeaderStrings();
            LineChartControl chart = new LineChartControl();
            chart.SourceItem = "Pump";
            chart.Attribute = "Speed";
            chart.ModeName = "Auto";
            LineChartControl restored = SaveAndRestore(chart);

            // The title joins SourceItem, Attribute and ModeName with slashes and survives the
            // restore.
            Assert.Equal("Pump/Speed/Auto", ((PerpetuumSoft.Charts.Title)restored.chartViewer1.Chart.GetObject("Title1")).Text);
            // A value set after the restore becomes a point at x 0 with the value as y.
            restored.TargetValue = "42";
            System.Collections.ArrayList points = (System.Collections.ArrayList)restored.chartViewer1.DataSources.GetByName("Points1").DataSource;
            Assert.Equal(new System.Drawing.PointF(0, 42), points[points.Count - 1]);
        }

        [Fact]
        public void LineChartPlotsSuccessiveTargetValuesInTheOrderTheyCame()
        {
            EnsureHeaderStrings();
            LineChartControl chart = new LineChartControl();
            // Each value becomes a point at the next x: 42.5 at 0, then 40 at 1.
            chart.TargetValue = "42.5";
            chart.TargetValue = "40";
            Assert.Equal(new object[] { new System.Drawing.PointF(0, 42.5f), new System.Drawing.PointF(1, 40) },
                ((System.Collections.ArrayList)chart.chartViewer1.DataSources.GetByName("Points1").DataSource).ToArray());
        }
    }
}
