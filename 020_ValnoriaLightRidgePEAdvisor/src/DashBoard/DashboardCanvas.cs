/*
 * A Windows Forms window that lays out dashboard controls on a Syncfusion diagram, binds each
 * hosted control to a model value, and stores the whole diagram as a binary blob in the database.
 * Controls come in as diagram nodes. Each insertion wires the control's events by reflection and,
 * when the control names a source, binds that source's value to its TargetValue through a binding
 * manager shared by all canvases. Whenever a binding fires, ChangePropertyValue converts the value
 * to the locale's unit and formats it before writing TargetValue. Open loads a view's data row and
 * then its blob. Save either prompts for a name and creates a new view, or replaces the blob of
 * the view last opened.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using System.IO;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Syncfusion.Windows.Forms;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using System.Reflection;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// Implements ILRRUIContainer. Of its Supports methods, only SupportsRefresh and SupportsSave
    /// return true.
    /// </summary>
    public class DashboardCanvas : System.Windows.Forms.Form, ILRRUIContainer
    {
        private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager1;
        private Syncfusion.Windows.Forms.Tools.DockingClientPanel dockingClientPanel1;
        private Syncfusion.Windows.Forms.Diagram.Controls.Diagram diagram1;
        private Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView paletteGroupView1;
        private PropertyEditor propertyGrid;
        private XPToolBar xpToolBar1;
		private BarItem barItem1;		
		private System.Windows.Forms.Button openButton;
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;
        private BELLATORApp _app;
        /// <summary>
        /// Created once in the constructor and reused, so repeated attribute-detail requests update
        /// and show the same modeless window.
        /// </summary>
        private AttributeDetailsDialog _attrDetDialog;
        /// <summary>
        /// Static, so one manager and all its bindings are shared by every DashboardCanvas. Each
        /// canvas adds its own BindingCalled handler, and Dispose must take it off again, or the
        /// static event keeps the form reachable.
        /// </summary>
        private static BELLATORBindingManager _bellatorBindingManager = new BELLATORBindingManager();

        /// <summary>
        /// The row holding the serialized diagram for the opened view. InitDataSource fills it, and
        /// Save rewrites it in place.
        /// </summary>
        private BELLATORDashBoardViewData _bellatorDashBoardViewData;
        /// <summary>
        /// Null until a view is chosen through Open. Save uses it to choose between creating a new
        /// view and replacing the opened view's blob.
        /// </summary>
        private BELLATORDashBoardView _bellatorDashBoardView;

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The run controller and the static binding manager both outlive this form, so
				// both handlers are detached here. Removing a freshly created delegate works
				// because delegates compare equal by target and method.
				if (_app != null)
				{
					_app.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
				}
				_bellatorBindingManager.BindingCalled -= new BELLATORBindingManager.BindingCallDel(_bellatorBindingManager_BindingCalled);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.dockingClientPanel1 = new Syncfusion.Windows.Forms.Tools.DockingClientPanel();
            this.diagram1 = new Syncfusion.Windows.Forms.Diagram.Controls.Diagram();
            this.paletteGroupView1 = new Syncfusion.Windows.Forms.Diagram.Controls.PaletteGroupView();
            this.propertyGrid = new PropertyEditor();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.openButton = new System.Windows.Forms.Button();
            this.dockingClientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockingManager1
            // 
            this.dockingManager1.HostControl = this;
            this.dockingManager1.SetEnableDocking(this.paletteGroupView1, true);
            this.dockingManager1.SetDockLabel(this.paletteGroupView1, "DashBoard Controls");
            this.dockingManager1.SetEnableDocking(this.propertyGrid, true);
            this.dockingManager1.SetDockLabel(this.propertyGrid, "Properties");
            // 
            // diagram1
            // 
            this.diagram1.AllowDrop = true;
            this.diagram1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagram1.Name = "diagram1";
            // 
            // dockingClientPanel1
            // 
            this.dockingClientPanel1.Controls.Add(this.diagram1);
            this.dockingClientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingClientPanel1.Name = "dockingClientPanel1";
            // 
            // paletteGroupView1: the dashboard controls' palette, whose items are dragged onto diagram1
            // 
            this.paletteGroupView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.paletteGroupView1.Name = "paletteGroupView1";
            this.paletteGroupView1.Width = 150;
            this.paletteGroupView1.Palette = (SymbolPalette)new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Deserialize(
                typeof(DashboardCanvas).Assembly.GetManifestResourceStream("Valnoria.Lightridge.LRRUI.Controls.DashBoardControls.DashBoard.edp"));
            // 
            // propertyGrid: the properties of the node selected on diagram1
            // 
            this.propertyGrid.Canvas = this.diagram1;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Width = 220;
            // 
            // barItem1
            // 
            this.barItem1.Text = "Open";
            this.barItem1.Click += new System.EventHandler(this.barItem1_Click);
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.Add(this.barItem1);
            this.xpToolBar1.Name = "xpToolBar1";
            // 
            // openButton
            // 
            this.openButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.openButton.Name = "openButton";
            this.openButton.Text = "Open";
            this.openButton.Click += new System.EventHandler(this.barItem1_Click);
            // 
            // DashboardCanvas
            // 
            this.ClientSize = new System.Drawing.Size(749, 425);
            this.Controls.Add(this.dockingClientPanel1);
            this.Controls.Add(this.paletteGroupView1);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.xpToolBar1);
            this.Name = "DashboardCanvas";
            this.dockingClientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		



        /// <summary>
        /// Container for designer-created components such as dockingManager1; Dispose disposes it
        /// when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components=null;
    
        public DashboardCanvas()
        {
            // Required for win forms. 
            InitializeComponent();
            // The application object is read from the AppDomain slot "AppObject"; if that slot is
            // not set to an BELLATORApp, the next line throws.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            //Register for 'RunCycleCompleted' event in the run controller class to update the diagram view after each run cycle
            _app.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
            // The run controller holds a reference to this form through this handler, and Dispose
            // detaches it.
            _app.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);

            // Every node insertion into the model is routed to diagram1_ChildrenChangeComplete,
            // which wires up the hosted control.
            this.diagram1.Model.EventSink.NodeCollectionChanged += new CollectionExEventHandler(diagram1_ChildrenChangeComplete);
            // Handles double-clicks on diagram nodes. Double-clicks on a hosted control itself go
            // to DoubleClickHandler instead.
            diagram1.EventSink.NodeDoubleClick += new NodeMouseEventHandler(diagram1_NodeDoubleClick);
            _attrDetDialog = new AttributeDetailsDialog();
        }

        /// <summary>
        /// Shared by the toolbar's Open item and the Open button. Cancel, or no selected view,
        /// changes nothing. Otherwise the chosen view becomes the current one, so later Saves
        /// replace its blob instead of creating a new view.
        /// </summary>
        private void barItem1_Click(object sender, EventArgs e)
        {
            OpenDashBoardForm objOpenDBForm = new OpenDashBoardForm();
            if (objOpenDBForm.ShowDialog() == DialogResult.OK)
            {
                if (objOpenDBForm.SelectedDashBoardView != null)
                {
                    _bellatorDashBoardView = objOpenDBForm.SelectedDashBoardView;
                    // Must run before OpenDashBoard, which reads the data row this loads.
                    InitDataSource();
                    OpenDashBoard();
                }
            }

        }

        /// <summary>
        /// Redraws diagram1 after each run cycle; Refresh does the same on request.
        /// </summary>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
            diagram1.UpdateView();
        }

        /// <summary>
        /// Only Insert changes are acted on. Removals and every other change type fall to default
        /// and leave the control's event handlers and bindings as they were.
        /// </summary>
        private void diagram1_ChildrenChangeComplete(CollectionExEventArgs evtArgs)
        {
            if (evtArgs.Element != null)
            {
                
                Node n = evtArgs.Element as Node;
                switch (evtArgs.ChangeType)
                {
                    case CollectionExChangeType.Insert:
                        {
                            ControlNode cn;
                            // A control dropped from the palette comes as its palette, whose
                            // first node is the ControlNode.
                            cn = n as ControlNode;
                            if (cn == null && n is Group)
                                cn = ((Group)n).Nodes.First as ControlNode;
                            // The hosted control must expose a public AddBindingCalled event;
                            // otherwise GetEvent returns null and this line throws.
                            cn.HostingControl.GetType().GetEvent("AddBindingCalled").AddEventHandler(cn.HostingControl,
                            new System.EventHandler(this.AddBindingCalled));
                            
                            // DeclaredOnly means AttributeDetailsCalled must be declared on the
                            // control's own class, not inherited. The delegate is bound to this
                            // form's AttributeDetailsCalled method by name, so renaming that
                            // method breaks this at run time rather than at compile time.
                            cn.HostingControl.GetType().GetEvent("AttributeDetailsCalled",
                            BindingFlags.Public | BindingFlags.DeclaredOnly |
                            BindingFlags.Instance).AddEventHandler(cn.HostingControl,
                            Delegate.CreateDelegate(typeof(AttributeDetailsDel),
                            this, "AttributeDetailsCalled"));

                            // The control's DoubleClick is routed to DoubleClickHandler.
                            cn.HostingControl.GetType().GetEvent("DoubleClick").AddEventHandler(cn.HostingControl,
                            new System.EventHandler(this.DoubleClickHandler));

                            // A control loaded by Open is bound again to its saved source, as Add Binding bound it.
                            object source = GetSourceObject(cn.HostingControl.GetType().GetProperty("SourceObjectName").GetValue(cn.HostingControl, null) as string,
                                cn.HostingControl.GetType().GetProperty("SourceObjectID").GetValue(cn.HostingControl, null) as string);
                            // A control with no saved source, or one naming a source type
                            // GetSourceObject does not know, resolves to null and stays unbound.
                            if (source != null)
                            {
                                // Detaching before attaching keeps this canvas subscribed to the
                                // shared manager only once, however many controls are inserted.
                                _bellatorBindingManager.BindingCalled -= new BELLATORBindingManager.BindingCallDel(_bellatorBindingManager_BindingCalled);
                                _bellatorBindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(_bellatorBindingManager_BindingCalled);
                                _bellatorBindingManager.AddBinding(source, cn.HostingControl.GetType().GetProperty("SourceProperty").GetValue(cn.HostingControl, null) as string, cn.HostingControl, "TargetValue", true);
                                // Sets the converted value now, without waiting for the binding to
                                // fire.
                                ChangePropertyValue(cn.HostingControl);
                            }
                        }
                        break;
                    default:
                        break;

                }
            }
        }

        /// <summary>
        /// Runs when a hosted control asks for a binding. The BindTree dialog picks a source, the
        /// old bindings are cleared, and the control gets one value binding plus six bindings from
        /// the chosen BindingInfo. Those six copy the site component, property, mode and source
        /// keys onto the control. Cancel, or a null BindInfo, changes nothing.
        /// </summary>
        private void AddBindingCalled(object sender, EventArgs e)
        {
            Control hostingControl = sender as Control;
            BindTree bindObj = new BindTree();
            DialogResult dlgResult = bindObj.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                BindingInfo objBindInfo = bindObj.BindInfo;
                if (objBindInfo != null)
                {
                    //Get the source property from the binding info
                    string objSouceObjectName = objBindInfo.SourceObjectName;
                    string sourceObjectID = objBindInfo.SourceObjectID;
                    string sourceProperty = objBindInfo.SourceProperty;
                    // Null when SourceObjectName is neither of the two names GetSourceObject
                    // handles.
                    object objBindingSource = GetSourceObject(objSouceObjectName, sourceObjectID);
                    // Any exception in the steps below is swallowed, and bindings added before the
                    // failing step remain.
                    try
                    {
                        //Clear the existing bindings if any, else creating new bindings will throw error
                        // The existing bindings are those of the source the control is bound to now.
                        ClearBindings(GetSourceObject(hostingControl.GetType().GetProperty("SourceObjectName").GetValue(hostingControl, null) as string,
                            hostingControl.GetType().GetProperty("SourceObjectID").GetValue(hostingControl, null) as string),
                            hostingControl, hostingControl.GetType().GetProperty("SourceProperty").GetValue(hostingControl, null) as string);
                        // The handler is detached first so that this canvas stays subscribed
                        // only once.
                        _bellatorBindingManager.BindingCalled -= new BELLATORBindingManager.BindingCallDel(_bellatorBindingManager_BindingCalled);
                        _bellatorBindingManager.BindingCalled += new BELLATORBindingManager.BindingCallDel(_bellatorBindingManager_BindingCalled);
                        // ClearBindings above reads the control's current SourceObjectName,
                        // SourceObjectID and SourceProperty. It must therefore stay ahead of these
                        // bindings, which target those same properties.
                        _bellatorBindingManager.AddBinding(objBindingSource, sourceProperty, hostingControl, "TargetValue", true);
                        // These bind the BindingInfo's fields to same-named or same-role
                        // properties on the control. The SourceObjectName, SourceObjectID and
                        // SourceProperty ones are what diagram1_ChildrenChangeComplete and
                        // ChangePropertyValue read back later.
                        _bellatorBindingManager.AddBinding(objBindInfo, "SiteComponentName", hostingControl, "SourceItem");
                        _bellatorBindingManager.AddBinding(objBindInfo, "SiteComponentProperty", hostingControl, "Attribute");
                        _bellatorBindingManager.AddBinding(objBindInfo, "ModeName", hostingControl, "ModeName");
                        _bellatorBindingManager.AddBinding(objBindInfo, "SourceObjectName", hostingControl, "SourceObjectName");
                        _bellatorBindingManager.AddBinding(objBindInfo, "SourceObjectID", hostingControl, "SourceObjectID");
                        _bellatorBindingManager.AddBinding(objBindInfo, "SourceProperty", hostingControl, "SourceProperty");
                        // Shows the converted value at once, with the same conversion a later
                        // binding call applies.
                        ChangePropertyValue(hostingControl);                    
                    }
                    catch
                    {}
                }
            }
        }
        /// <summary>
        /// Called by the shared manager with the binding's target. A target that is not a Control
        /// becomes null, and ChangePropertyValue's own catch absorbs the resulting exception.
        /// </summary>
        private void _bellatorBindingManager_BindingCalled(object source, object target)
        {
            try
            {
                Control hostingControl = target as Control;
                ChangePropertyValue(hostingControl);
            }
            catch
            {}
        }
        /// <summary>
        /// Recomputes a control's TargetValue from its stored source. It resolves the source and
        /// converts the value to the unit the application locale prefers for that property's UOM
        /// type. A numeric value is then formatted, and the result is written through reflection.
        /// Any exception ends in the empty catch with TargetValue unchanged. This includes a source
        /// that is not a BELLATORSiteComponentPropertyValue, because the as-cast gives null.
        /// </summary>
        private void ChangePropertyValue(Control objControl)
        {
            try
            {
                //Get the Source Property from control
                object sourceObjectName = objControl.GetType().GetProperty("SourceObjectName").GetValue(objControl, null);
                object sourceObjectID = objControl.GetType().GetProperty("SourceObjectID").GetValue(objControl,null);
                object objSourceObject = GetSourceObject((string)sourceObjectName, (string)sourceObjectID);
                // A null source, from an unknown name or no match for the ID, leaves TargetValue
                // untouched.
                if (objSourceObject != null)
                {
                    //Get SourceValueUOM value to perform conversion
                    BELLATORSiteComponentPropertyValue objPropertyValue = objSourceObject as BELLATORSiteComponentPropertyValue;
                    string sourceUOM = objPropertyValue.GetUOMID();
                    //Get UOMValue from the Source Object
                    string sourceValue = objPropertyValue.GetPropertyValue();
                    //Get the UOM Type from the Site Comp Prop
                    BELLATORSiteComponentProperty scProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(objPropertyValue.ID);
                    string uomTypeID = scProp.UOMTypeID;
                    // The measurement-system definitions are fetched from the application's data
                    // store by their type.
                    BELLATORMeasurementSystemDefinitions objMeasSystemObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                    //Get the destination Locale UOM based on the UOM Type
                    string destinationUOM = objMeasSystemObj.GetLocaleUOM(_app.AppLocaleID, uomTypeID);

                    // Converts only when the locale names a non-blank unit different from the
                    // source's. A locale unit equal to the source unit, or an empty one, keeps the
                    // stored value as is.
                    if(destinationUOM != null && destinationUOM.Trim() != "" && destinationUOM != sourceUOM)
                    {
                        //Get the Value from the UOMID
                        sourceValue = objPropertyValue.GetPropertyValueForUOM(sourceUOM,
                            destinationUOM, sourceValue);
                    }
                    //Check if the Datatype is Text OR Number
                    string objDataType = objPropertyValue.GetDataType();
                    // A blank data type is treated as numeric and passed with _app to
                    // Utilities.FormatNumber. Any non-blank data type leaves the text unformatted.
                    if (objDataType == null || objDataType.Trim() == "")
                    {
                        //Format the Number
                        sourceValue = Utilities.FormatNumber(sourceValue,_app);
                    }

                    //Set the Target Value
                    objControl.GetType().GetProperty("TargetValue").SetValue(objControl, sourceValue,null);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Refreshes the reused details window with the event's data and shows it modeless, owned
        /// by this form. Setting WindowState to Normal brings it back if it was minimized or
        /// maximized.
        /// </summary>
        private void AttributeDetailsCalled(object sender, AttributeDetailsEventArgs e)
        {
            _attrDetDialog.UpdatePropertyDetailsPanel(e);
            _attrDetDialog.Owner = this;
            _attrDetDialog.Show();
            _attrDetDialog.WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// Uses the first item in the selection, not the sender, and assumes it is a Group whose
        /// first node is a ControlNode. With nothing selected, or any other selection, it does nothing.
        /// </summary>
        private void DoubleClickHandler(object sender, EventArgs e)
        {
            if (diagram1.View.SelectionList.Count == 0)
                return;
            Group g = diagram1.View.SelectionList[0] as Group;
            ControlNode c = g != null ? g.Nodes.First as ControlNode : null;
            if (c == null)
                return;
            // The hosted control must expose a Link property. A null link means double-clicking
            // does nothing.
            DashboardLink link = c.HostingControl.GetType().GetProperty("Link").GetValue(c.HostingControl, null) as DashboardLink;
            if (link != null)
            {
                int linkType = link.LinkTypeID;
                string linkViewID = link.ID;
                ScreenListView ctrlScreenListView = new ScreenListView();
                // Opens the views for the link's type and ID through a fresh ScreenListView.
                ctrlScreenListView.OpenViews(linkType, linkViewID);
            }
        }
        
        /// <summary>
        /// Handles a double-click on a node itself. It acts only when the node's class derives
        /// directly from Group, since BaseType is compared exactly, so a plain Group or a
        /// grandchild class of Group is ignored. The group's first node is taken as the
        /// ControlNode, as in DoubleClickHandler.
        /// </summary>
        private void diagram1_NodeDoubleClick(NodeMouseEventArgs evtArgs)
        {
            if (evtArgs.Node.GetType().BaseType == typeof(Group))
            {
                Group g = evtArgs.Node as Group;
                ControlNode c = g.Nodes.First as ControlNode;
                DashboardLink link = c.HostingControl.GetType().GetProperty("Link").GetValue(c.HostingControl, null) as DashboardLink;
                if (link != null)
                {
                    int linkType = link.LinkTypeID;
                    string linkViewID = link.ID;
                    ScreenListView ctrlScreenListView = new ScreenListView();
                    ctrlScreenListView.OpenViews(linkType, linkViewID);
                }
            }
        }
        //Key Down event to handle the dashboard delete functionality
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete asks for confirmation only when something is selected; otherwise the key goes
            // straight to the base class.
            if (keyData == Keys.Delete)
            {
                if (diagram1.View.SelectionList.Count > 0)
                {
                    DialogResult dlgResult = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_CONTROL",
                        "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlgResult == DialogResult.Yes)
                    {
                        // Each selected group's hosted WinForms control is taken out of
                        // diagram1.Controls first. Controller.Delete then deletes the selected
                        // nodes, including selections that are not groups, which this loop skips.
                        for (int i = 0; i < diagram1.View.SelectionList.Count; i++)
                        {
                            Group g = diagram1.View.SelectionList[i] as Group;
                            ControlNode c = g != null ? g.Nodes.First as ControlNode : null;
                            if (c != null)
                                diagram1.Controls.Remove(c.HostingControl);
                        }
                        diagram1.Controller.Delete();
                        diagram1.Refresh();
                    }
                }

            }
            // The key is always passed on to the base class, even after a delete.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Maps a stored type name and ID to the live model object. Property values are looked up
        /// by site-component property ID, and qualifier values by their own ID. Any other name,
        /// including null, returns null.
        /// </summary>
        private object GetSourceObject(string sourceObjectName,string sourceObjectID)
        {
            object objBindingSource = null;
            switch (sourceObjectName)
            {
                case "BELLATORSiteComponentPropertyValue":
                    {
                        objBindingSource = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(sourceObjectID);
                    }
                    break;
                case "BELLATORSiteGroupPropertyQualifierValueID":
                    {
                        objBindingSource = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sourceObjectID);
                    }
                    break;
                default:
                    break;
            }
            return objBindingSource;
        }

        /// <summary>
        /// Loads the stored row for _bellatorDashBoardView, which must already be set, into a new
        /// data object using a literal where clause. Single quotes are doubled, so an ID of a'b
        /// becomes where ID = 'a''b'; a null ID becomes ''.
        /// </summary>
        private void InitDataSource()             
        { 
            _bellatorDashBoardViewData = new BELLATORDashBoardViewData();
            string viewID = (_bellatorDashBoardView.ID ?? "").Replace("'", "''");
            _app.DBManagerObj.PopulateObject(_bellatorDashBoardViewData,typeof(BELLATORDashBoardViewData), " where ID = '" + viewID +"'");       
	    }
        
        /// <summary>
        /// Replaces the diagram with the blob stored for the opened view. A missing blob leaves the
        /// current diagram in place. A load failure is swallowed after the stream is closed.
        /// </summary>
        private void OpenDashBoard()
        {
            BELLATORDashBoardViewData objDashBoardViewData = _bellatorDashBoardViewData;
            byte[] dashboardObject = objDashBoardViewData.ViewBlob;
            if (dashboardObject == null)
                return;
            //Build the diagram using serialization object
            MemoryStream memStream = null;
            try
            {
                memStream = new MemoryStream(dashboardObject);
                if (memStream != null)
                {
                    diagram1.LoadBinary(memStream);
                    memStream.Close();
                    dashboardObject = null;
                }
            }
            catch (Exception)
            {
                if (memStream != null)
                {
                    memStream.Close();
                }
            }
        }
        /// <summary>
        /// Creates a new saved view. The diagram's model and view are serialized together into one
        /// blob. The view record and then its data row are committed, sharing the view's ID. On
        /// success it clears the model's Modified flag and returns true; any failure is logged at
        /// INFO and returns false.
        /// </summary>
        private bool SaveFile(string name, string desc)    
        { 	
            //Serialize the diagram into database
            MemoryStream ms = null;  
            BinaryReader reader = null;   	
            try    
            {       	
                ms = new MemoryStream();    
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();    
                formatter.Binder = Syncfusion.Runtime.Serialization.AppStateSerializer.CustomBinder;    
                // The simple assembly style lets deserialization accept an assembly that does not
                // match the saving one exactly. The binder is Syncfusion's
                // AppStateSerializer.CustomBinder.
                formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;    
                Syncfusion.Windows.Forms.Diagram.DiagramDocument dg1 = new Syncfusion.Windows.Forms.Diagram.DiagramDocument(diagram1.Model, diagram1.View);    
                formatter.Serialize(ms, dg1);      
                ms.Position = 0;      
                reader = new BinaryReader(ms);    
                // Position was reset to 0, so this reads back every serialized byte as the blob.
                byte[] viewData = reader.ReadBytes((int)ms.Length);    
                // Create a new dashboard object   
                BELLATORDashBoardView objDashBoardView = new BELLATORDashBoardView();    
                objDashBoardView.SavedViewName = name;  
                objDashBoardView.SavedViewDescription = desc;    
                BELLATORDashBoardViewData objDashBoardViewData = new BELLATORDashBoardViewData();    
                // Takes the ID from a freshly created view object, which assumes BELLATORDashBoardView
                // assigns its ID when it is constructed.
                objDashBoardViewData.ID = objDashBoardView.ID;    
                objDashBoardViewData.ViewBlob = viewData;    
                // The view is committed before its data row.
                _app.DBManagerObj.CommitObject(objDashBoardView);    
                _app.DBManagerObj.CommitObject(objDashBoardViewData);    
                diagram1.Model.Modified = false;  
                return true;
            }     
            catch(Exception ex)    
            {  
                Logger.LogMessage(typeof(ImplementerScreen),"DashBoard Files :" + ex.Message,Logger.Level.INFO);
            }     
            finally     
            {       
                // Closing the reader also closes ms, and closing a MemoryStream a second time is
                // harmless.
                if (reader != null) reader.Close();      
                if (ms != null) ms.Close();    
                ms = null;
                reader = null;
            }  
            return false;
         }

        /// <summary>
        /// Removes the value binding and the six key bindings for a control. With a null source,
        /// only the value removal is skipped; the six other removals still run with a null source.
        /// </summary>
        private void ClearBindings(object source, object target, string sourceProperty)
        {
            // A control has no key field, so its value binding is found by the control itself.
            if (source != null)
                _bellatorBindingManager.RemoveBinding(source, sourceProperty, target, true);
            _bellatorBindingManager.RemoveBinding(source, "SiteComponentName", target);
            _bellatorBindingManager.RemoveBinding(source, "SiteComponentProperty", target);
            _bellatorBindingManager.RemoveBinding(source, "ModeName", target);
            _bellatorBindingManager.RemoveBinding(source, "SourceObjectName", target);
            _bellatorBindingManager.RemoveBinding(source, "SourceObjectID", target);
            _bellatorBindingManager.RemoveBinding(source, "SourceProperty", target);
        }
        #region ILRRUIContainer Members

        public void ArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Copy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyMasterProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Delete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DownLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Export()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Stored for the hosting screen; nothing in this class reads it.
        /// </summary>
        public TabControl ParentTabControl
        {
            get
            {
                return _parentTabControl;
            }
            set
            {
                _parentTabControl = value;
            }
        }

        /// <summary>
        /// Stored for the hosting screen; nothing in this class reads it.
        /// </summary>
        public TabPage ParentTabPage
        {
            get
            {
                return _parentTabPage;
            }
            set
            {
                _parentTabPage = value;
            }
        }

        public void Paste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Always false; diagram1.Model.Modified is not consulted.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return false;
            }
        }

        public void Print()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PrintPreview()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Redraws diagram1, the same as after each run cycle.
        /// </summary>
        public void Refresh()
        {
            diagram1.UpdateView();
        }

        /// <summary>
        /// With no opened view, it prompts for a name and description and creates a new view
        /// through SaveFile. With an opened view, it serializes the diagram the same way as
        /// SaveFile and replaces that view's data row.
        /// </summary>
        public void Save()
        {
            if (_bellatorDashBoardView == null)
            {
                SaveDataSetForm frmName = new SaveDataSetForm();
                DialogResult dgRes = frmName.ShowDialog();
                if (dgRes == DialogResult.OK)
                {
                    if (SaveFile(frmName.Name, frmName.Desc))
                        MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
            }
            else
            {
                MemoryStream ms = null;
                BinaryReader reader = null;
                try
                {
                    ms = new MemoryStream();
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Binder = Syncfusion.Runtime.Serialization.AppStateSerializer.CustomBinder;
                    formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    Syncfusion.Windows.Forms.Diagram.DiagramDocument dg1
                        = new Syncfusion.Windows.Forms.Diagram.DiagramDocument(diagram1.Model, diagram1.View);
                    formatter.Serialize(ms, dg1);
                    ms.Position = 0;
                    reader = new BinaryReader(ms);
                    byte[] viewData = reader.ReadBytes((int)ms.Length);
                    // The row is committed as a delete, then recommitted as a create with the
                    // view's ID and the new blob. These are two separate commits, so if the second
                    // one throws, the delete is already committed and the exception is only
                    // logged.
                    _bellatorDashBoardViewData.ObjectState = DBOperation.Delete;
                    _app.DBManagerObj.CommitObject(_bellatorDashBoardViewData);
                    _bellatorDashBoardViewData.ObjectState = DBOperation.Create;
                    _bellatorDashBoardViewData.ID = _bellatorDashBoardView.ID;
                    _bellatorDashBoardViewData.ViewBlob = viewData;
                    _app.DBManagerObj.CommitObject(_bellatorDashBoardViewData);
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);

                }
                catch (Exception ex)
                {
                    // Failures are logged at INFO, and the saved message is not shown.
                    Logger.LogMessage(typeof(ImplementerScreen), "DashBoard Files :" + ex.Message, Logger.Level.INFO);
                }
                finally
                {
                    if (reader != null) reader.Close();
                    if (ms != null) ms.Close();
                    ms = null;
                    reader = null;
                }    
                }
        }

        public void SelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowComponentList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowPropertyList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        /// <summary>
        /// Save works both for a new dashboard and for one opened through Open.
        /// </summary>
        public bool SupportsSave()
        {
            return true;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        public void TransposeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Undo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
