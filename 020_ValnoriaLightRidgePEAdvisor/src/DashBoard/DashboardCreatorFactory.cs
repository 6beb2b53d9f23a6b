/*
 * Builds a runtime TableLayoutPanel from an XmlDashBoard. Each cell's ControlName is resolved to a
 * type in the DashBoardControlsLibrary assembly, instantiated, docked into its grid position and
 * bound to data through a shared BELLATORBindingManager. LoadControlNames runs first on every call
 * and refreshes both the assembly and the map from short to full type names that the cell loop
 * reads. GetSourceObject supplies the source object for each value binding, and clicking any
 * created control records it in the static SelectedCtrl.
 */
using Valnoria.LightRidge.PEAdvisor.DataStore;

using System;
using System.Collections;
using System.Reflection;
using System  . Windows.Forms;
using System  . Xml.Serialization ;
using System  . Runtime.InteropServices;

using Valnoria.LightRidge.BusinessObjects;
using static Valnoria.LightRidge.BusinessObjects.BELLATORModel;
using Valnoria.BusinessObjects;
using Valnoria.Utils;


namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary> DashBoardCreatorFactory class creates the complete(fully populated)
    ///  TableLayoutPanel at runtime using .xml file by populating the properties of the 
    ///  contained controls</summary>
    public class DashBoardCreatorFactory
    {
        /// <summary>
        /// Static, so the bindings from every CreateDashBoard call are added to this same manager.
        /// </summary>
        private static BELLATORBindingManager _bellatorBindingManager = new BELLATORBindingManager();

        /// <summary> Hashtable containing existing controls from 
        /// DashBoardControlsLibrary(Acts as a class registry) </summary>
        private static Hashtable _hashControls = new Hashtable();

        /// <summary> Required: Assembly DashBoardControlsLibrary  (Reflection works here) </summary>
        private static Assembly _assembly = null;

        /// <summary>
        /// Last control clicked on any dashboard built by this class.
        /// </summary>
        private static System.Windows.Forms.Control _selectedCtrl = null;

        public DashBoardCreatorFactory()
        {
        }

        /// <summary> Create the DashBoard from XML</summary>
        public static TableLayoutPanel CreateDashBoard(XmlDashBoard dashBoardXml)
        {
            LoadControlNames();

            TableLayoutPanel TableDashBoard = new TableLayoutPanel();
            TableDashBoard.RowCount = dashBoardXml.Rows;
            TableDashBoard.ColumnCount = dashBoardXml.Cols;

            // Each cell gets an equal percent share; with 3 columns, colWidth is 33.33.
            float colWidth = 100 / (float)TableDashBoard.ColumnCount;
            float rowHeight = 100 / (float)TableDashBoard.RowCount;

            int count = 0;
            for (int iRow = 0; iRow < TableDashBoard.RowCount; iRow++)
            {
                for (int iCol = 0; iCol < TableDashBoard.ColumnCount; iCol++)
                {
                    // Cells are read in row-major order, so Cells must hold at least Rows×Cols
                    // non-null entries. This read sits outside the try, so a failure here is
                    // thrown out of CreateDashBoard.
                    Cell cell = dashBoardXml.Cells[count];

                    string controlName = cell.ControlName;
                    // A short type name is swapped for its full name. A name not in the map goes
                    // to GetType as written, so full names also work.
                    if (_hashControls.ContainsKey(controlName))
                        controlName = _hashControls[controlName] as string;

                    try // Instantiate and add control to TableLayoutPanel
                    {
                        Type type = _assembly.GetType(controlName);
                        Control objControl = Activator.CreateInstance(type) as Control;

                        TableDashBoard.Controls.Add(objControl, iCol, iRow);

                        // A column style and a row style are added for every cell, not once per
                        // column or once per row.
                        TableDashBoard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, colWidth));
                        TableDashBoard.RowStyles.Add(new RowStyle(SizeType.Percent, rowHeight));
                        objControl.Dock = DockStyle.Fill;

                        objControl.Click += new EventHandler(objControl_Click);

                        BindingInfo bindInfo = cell.BindInfo;
                        string sourceObjectName = bindInfo.SourceObjectName;
                        string sourceObjectID = bindInfo.SourceObjectID;
                        string sourceProperty = bindInfo.SourceProperty;

                        object sourceObject = GetSourceObject(sourceObjectName, sourceObjectID);
                        // The source property feeds TargetValue, and the cell's own limits feed
                        // MaxValue and MinValue.
                        _bellatorBindingManager.AddBinding(sourceObject, sourceProperty, objControl, "TargetValue");
                        _bellatorBindingManager.AddBinding(cell, "MaxLimit", objControl, "MaxValue");
                        _bellatorBindingManager.AddBinding(cell, "MinLimit", objControl, "MinValue");

                        // Site specific bindings
                        _bellatorBindingManager.AddBinding(cell.BindInfo, "SiteComponentName", objControl, "SourceItem");
                        _bellatorBindingManager.AddBinding(cell.BindInfo, "SiteComponentProperty", objControl, "Attribute");
                        _bellatorBindingManager.AddBinding(cell.BindInfo, "ModeName", objControl, "ModeName");
                    }
                    catch
                    {
                    }
                    // Any exception for a cell is swallowed and the cell is skipped; for example,
                    // an unknown type name makes GetType return null. Count still advances here,
                    // so later cells keep their positions. Work done before the failure, such as
                    // adding the control, stays in place.
                    count++;
                }
            }
            return TableDashBoard;
        }

        private static void objControl_Click(object sender, EventArgs e)
        {
            SelectedCtrl = sender as Control;
        }

        /// <summary> Get the source objects to Build Data bindings (using _bellatorBindingManager)</summary>
        private static Object GetSourceObject(string sourceObjectName, string sourceObjectID)
        {
            Object sourceObject = null;
            // Only these two source names are recognised; any other name gives null, which is
            // still passed to AddBinding. Both lookups are static members of BELLATORModel,
            // brought in by the using static directive.
            switch (sourceObjectName)
            {
                case "BELLATORSiteComponentPropertyValue":
                    sourceObject = PropertyValuesObj.FindBySiteComponentPropID(sourceObjectID);
                    break;
                case "BELLATORSiteGroupPropertyQualifierValueID":
                    sourceObject = SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sourceObjectID);
                    break;

            }
            return sourceObject;
        }

        /// <summary> Populate the available control names from the 
        /// Valnoria.LightRidge.DashBoardControlsLibrary </summary>
        private static void LoadControlNames()
        {
            // Cleared and rebuilt on every call from the freshly loaded assembly. If two types
            // share a Name, the first returned by GetTypes is kept.
            _hashControls.Clear();
            _assembly = Assembly.Load("Valnoria.LightRidge.DashBoardControlsLibrary");
            Type[] allTypes = _assembly.GetTypes();
            foreach (Type type in allTypes)
            {
                if (type.Namespace == "Valnoria.LightRidge.DashBoardControlsLibrary")
                {
                    if (!_hashControls.ContainsKey(type.Name))
                        _hashControls.Add(type.Name, type.FullName);
                }
            }
        }

        public static Control SelectedCtrl
        {
            get
            {
                return _selectedCtrl;    
            }
            set
            {
                _selectedCtrl = value;
            }
        }
    }
}
