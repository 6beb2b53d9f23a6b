using System.ComponentModel;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Xunit;

namespace Valnoria.Tests
{
    public class DashboardControlsTests
    {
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
