/*
 * Holds a dashboard template's name and identifier as two plain read/write string properties. Both
 * start as null, and nothing here validates them or ties them to each other.
 */
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    public class DashBoardTemplateSetting
    {
        private string _name;
        private string _id;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

    }
}
