/*
 * Shows a saved dashboard diagram and binds the controls hosted inside it to model values.
 * DashBoardViewer fetches a view record by ID through the application's database manager and loads
 * that record's binary blob into a Syncfusion diagram. When it is built for a given view, it also
 * walks the diagram's nodes, binds each hosted control through a binding manager, and hooks each
 * control's AttributeDetailsCalled event to one reusable details dialog. Both constructors read
 * the application object from the AppDomain, and it must be in place before the record is fetched.
 * DBScreen1UC is a separate template screen that holds an XmlDashBoard and lays out template
 * buttons beside a list view.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Valnoria.ColorSchemes;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.DashBoardControlsLibrary;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer.
    /// Form view for the DashBoard Viewer screen.
    /// </summary>
    public class DashBoardViewer : System.Windows.Forms.Form, ILRRUIContainer
    {
        //DashBoardViewer
        #region Private Variables

        private BELLATORDashBoardViewData _bellatorDashBoardViewData;

        /// <summary>
        /// Null when the parameterless constructor is used; InitDataSource then builds its filter
        /// from an empty ID.
        /// </summary>
        private BELLATORDashBoardView _bellatorDashBoardView = null;
        /// <summary>
        /// Taken from AppDomain data under the key "AppObject". Both constructors and
        /// InitDataSource dereference it, so a host that has not stored a BELLATORApp there causes
        /// a NullReferenceException during construction.
        /// </summary>
        private BELLATORApp _bellatorApp = null;
        /// <summary>
        /// Created with the form, one per viewer; AddBinding registers every hosted control with
        /// this instance.
        /// </summary>
        private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager _bellatorBindingManager = new Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORBindingManager();

        /// <summary>
        /// Backing stores for the ParentTabControl and ParentTabPage properties of ILRRUIContainer,
        /// kept exactly as assigned.
        /// </summary>
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;
        /// <summary>
        /// Single details dialog shared by all hosted controls; AttributeDetailsCalled creates a
        /// replacement once this one has been disposed.
        /// </summary>
        private AttributeDetailsDialog _attrDetDialog;
        #endregion
        #region Controls
        /// <summary>
        /// Designer-created diagram surface. OpenDashBoard fills its model from the stored blob,
        /// and the second constructor walks that model's nodes.
        /// </summary>
        Syncfusion.Windows.Forms.Diagram.Controls.Diagram diagram1;

        #endregion
        private System.ComponentModel.IContainer components = null;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer"/> class.
        /// </summary>
        public DashBoardViewer()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run before InitDataSource, which queries through this object's DBManagerObj.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            this.AutoScroll = true;
            // InitDataSource fills the record that OpenDashBoard reads, so their order is fixed.
            InitDataSource();
            OpenDashBoard();
            // Subscribing for Run Cycle Complete event.
            _bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
            _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);
            // The dialog is created here and reused by AttributeDetailsCalled until it is closed.
            _attrDetDialog = new AttributeDetailsDialog();            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Valnoria.LightRidge.PEAdvisor.DashBoard.DashBoardViewer"/> class.
        /// </summary>
        /// <param name="bellatorDashBoardView">The BELLATOR dash board view.</param>
        public DashBoardViewer(BELLATORDashBoardView bellatorDashBoardView)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Stored before InitDataSource so that the query uses this view's ID.
            _bellatorDashBoardView = bellatorDashBoardView;
            InitDataSource();
            OpenDashBoard();
            this.AutoScroll = true;

            // Only this constructor binds controls and hooks detail requests; the parameterless
            // one loads the diagram but leaves its controls unbound. Each top-level node is
            // expected to be a SymbolPalette whose first child is a ControlNode. Any other node
            // makes the as-casts yield null, and the next dereference throws.
            foreach (Syncfusion.Windows.Forms.Diagram.INode node in this.diagram1.Model.Nodes)
            {
                Syncfusion.Windows.Forms.Diagram.SymbolPalette symbolPalette = node as Syncfusion.Windows.Forms.Diagram.SymbolPalette;
                Syncfusion.Windows.Forms.Diagram.ControlNode controlNode = symbolPalette.Nodes.First as Syncfusion.Windows.Forms.Diagram.ControlNode;
                //Bind the Control.
                AddBinding(controlNode.HostingControl);

                // The event is looked up by name on the control's own type, because DeclaredOnly
                // excludes inherited events. It is bound to the private AttributeDetailsCalled
                // method by name, so the control must declare a public instance
                // AttributeDetailsCalled event of type AttributeDetailsDel, and this method's
                // signature must match that delegate.
                controlNode.HostingControl.GetType().GetEvent(
                    "AttributeDetailsCalled",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Instance).AddEventHandler(controlNode.HostingControl,
                    Delegate.CreateDelegate(typeof(AttributeDetailsDel), this, "AttributeDetailsCalled"));

            }

            //Subscribing for Run Cycle Complete event.
            _bellatorApp.RunControllerObj.RunCycleCompleted -= new EventHandler(RunControllerObj_RunCycleCompleted);
            _bellatorApp.RunControllerObj.RunCycleCompleted += new EventHandler(RunControllerObj_RunCycleCompleted);

            // Assigned after the handlers are hooked; AttributeDetailsCalled reads this field, so
            // it must be set before any control raises the event.
            _attrDetDialog = new AttributeDetailsDialog();

        }

        #endregion


        /// <summary>
        /// Invokes if the run cycle is complete..
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RunControllerObj_RunCycleCompleted(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Attributes the details called.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Valnoria.LightRidge.DashBoardControlsLibrary.AttributeDetailsEventArgs"/> instance containing the event data.</param>
        private void AttributeDetailsCalled(object sender, AttributeDetailsEventArgs e)
        {
            // One dialog instance serves every request until it is closed. Its content is replaced
            // before it is shown, so it always reflects the latest event.
            if (_attrDetDialog.IsDisposed)
                _attrDetDialog = new AttributeDetailsDialog();
            // A dialog opened with Show is disposed when the user closes it, which is the state
            // the IsDisposed check above detects before the new details are loaded.
            _attrDetDialog.UpdatePropertyDetailsPanel(e);
            // Setting Owner on every call keeps the dialog above this form and ties it to this
            // form's minimizing and closing.
            _attrDetDialog.Owner = this;
            _attrDetDialog.Show();
            // Set after Show so that a dialog the user had minimized is restored when a new
            // request arrives.
            _attrDetDialog.WindowState = FormWindowState.Normal;
        }
 
        /// <summary>
        /// Inits the data source.
        /// </summary>
        private void InitDataSource()
        {
            // A fresh record is created on each call, so calling this again would discard any
            // previously loaded blob.
            _bellatorDashBoardViewData = new BELLATORDashBoardViewData();
            // string.Concat turns a null view into an empty string rather than throwing. Doubling
            // each apostrophe keeps the ID inside the quoted literal; for example, an ID of AB'C
            // becomes AB''C.
            string viewID = string.Concat(_bellatorDashBoardView == null ? null : (object)_bellatorDashBoardView.ID).Replace("'", "''");
            // PopulateObject receives the record, its type and a raw where clause. OpenDashBoard
            // then reads the record's ViewBlob, so that field must be filled by this call for
            // anything to be drawn.
            _bellatorApp.DBManagerObj.PopulateObject(_bellatorDashBoardViewData, typeof(BELLATORDashBoardViewData), " where ID = '" + viewID + "'");
        }

        /// <summary>
        /// Opens the dash board.
        /// </summary>
        private void OpenDashBoard()
        {
            // The local variable has the same name as the field and refers to the same record.
            BELLATORDashBoardViewData _bellatorDashBoardViewData = this._bellatorDashBoardViewData;
            byte[] byteMemoryStream = _bellatorDashBoardViewData.ViewBlob;

            // With no stored blob, the diagram stays exactly as InitializeComponent configured it,
            // holding no nodes.
            if (byteMemoryStream == null)
                return;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream(byteMemoryStream);
                if (ms != null)
                {
                    // LoadBinary replaces the diagram model with the serialized one; the nodes
                    // that the second constructor later walks come only from here.
                    this.diagram1.LoadBinary(ms);
                    ms.Close();
                    // This only drops the local reference; the record in _bellatorDashBoardViewData
                    // still holds the array.
                    byteMemoryStream = null;
                }
            }
            catch (Exception)
            {
                // A blob that fails to load is ignored once the stream is closed, so the form
                // still opens with whatever the diagram held.
                if (ms != null) ms.Close();
            }
        }

        #region GetSourceObject
        /// <summary>
        /// Gets the source object.
        /// </summary>
        /// <param name="sourceObjectName">Name of the source object.</param>
        /// <param name="sourceObjectID">The source object ID.</param>
        /// <returns></returns>
        private object GetSourceObject(string sourceObjectName, string sourceObjectID)
        {
            // Stays null for any name other than the two handled below, including the empty string
            // that AddBinding passes when the control has no SourceObjectName.
            object sourceObject = null;
            // The case labels must match the controls' SourceObjectName text exactly, since a
            // string switch compares case-sensitively.
            switch (sourceObjectName)
            {
                case "BELLATORSiteComponentPropertyValue":
                    sourceObject = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(sourceObjectID);
                    break;
                case "BELLATORSiteGroupPropertyQualifierValueID":
                    sourceObject = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sourceObjectID);
                    break;
            }//End of switch
            return sourceObject;
        }
        #endregion GetSourceObject

        /// <summary>
        /// Binds the control.
        /// </summary>
        /// <param name="objControl">Control.</param>
        private void AddBinding(Control objControl)
        {
            // Each of the three reads calls GetValue twice, once for the null test and once for
            // the text, and maps a null value to an empty string. GetProperty returns null when
            // the control has no such public property, so every hosted control must expose
            // SourceObjectName, SourceObjectID and SourceProperty, or the read throws.
            string sourceObjectName = objControl.GetType().GetProperty("SourceObjectName").GetValue(
                objControl, null) == null ? "" : objControl.GetType().GetProperty("SourceObjectName").GetValue(objControl, null).ToString();

            string sourceObjectID = objControl.GetType().GetProperty("SourceObjectID").GetValue(
                objControl, null) == null ? "" : objControl.GetType().GetProperty("SourceObjectID").GetValue(objControl, null).ToString();

            string sourceProperty = objControl.GetType().GetProperty("SourceProperty").GetValue(
                objControl, null) == null ? "" : objControl.GetType().GetProperty("SourceProperty").GetValue(objControl, null).ToString();

            // An unrecognised source name gives a null source object, which is still passed to the
            // binding manager below.
            object sourceObject = GetSourceObject(sourceObjectName, sourceObjectID);

            // Any exception from the binding manager is discarded, so one control that cannot be
            // bound does not stop the constructor's loop over the remaining nodes.
            try
            {
                // The control's TargetValue property is the binding target, and sourceProperty
                // names the member on the source object.
                _bellatorBindingManager.AddBinding(sourceObject, sourceProperty, objControl, "TargetValue");
            }
            catch (Exception)
            {
            }
        }            

        #region ILRRUIContainer Members

        /// <summary>
        /// Arranges the columns.
        /// </summary>
        public void ArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Clears the filter.
        /// </summary>
        public void ClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Clears the sort.
        /// </summary>
        public void ClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        public void Copy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Copies the master properties.
        /// </summary>
        public void CopyMasterProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Copies the UOM types.
        /// </summary>
        public void CopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        public void Delete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Downs the level.
        /// </summary>
        public void DownLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Exports this instance.
        /// </summary>
        public void Export()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Imports to excel.
        /// </summary>
        public void ImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Inserts the new rows.
        /// </summary>
        public void InsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Lefts the col movement.
        /// </summary>
        public void LeftColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Lefts the level.
        /// </summary>
        public void LeftLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Opens the composite view.
        /// </summary>
        public void OpenCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Opens the query.
        /// </summary>
        public void OpenQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Opens the view.
        /// </summary>
        public void OpenView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Sets up the page.
        /// </summary>
        public void PageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets or sets the parent tab control.
        /// </summary>
        /// <value></value>
        public TabControl ParentTabControl
        {
            get
            {
                return _parentTabControl;
            }
            set
            {
                // Stored as given, with no null check or other side effect; ParentTabPage below
                // behaves the same way.
                _parentTabControl = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent tab page.
        /// </summary>
        /// <value></value>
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

        /// <summary>
        /// Pastes this instance.
        /// </summary>
        public void Paste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Gets a value indicating whether [perform dirty CHK].
        /// </summary>
        /// <value><c>true</c> if [perform dirty CHK]; otherwise, <c>false</c>.</value>
        public bool PerformDirtyChk
        {
            get
            {
                // Fixed at false; the form keeps no dirty flag of its own.
                return false;
            }
        }

        /// <summary>
        /// Prints this instance.
        /// </summary>
        public void Print()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Prints the preview.
        /// </summary>
        public void PrintPreview()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Rights the col movement.
        /// </summary>
        public void RightColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Rights the level.
        /// </summary>
        public void RightLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Selections the paste.
        /// </summary>
        public void SelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Shows the component list.
        /// </summary>
        public void ShowComponentList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Shows the property list.
        /// </summary>
        public void ShowPropertyList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Supportses the arrange columns.
        /// </summary>
        /// <returns></returns>
        public bool SupportsArrangeColumns()
        {
            // Every Supports method in this region returns false, reporting each optional command
            // as unavailable for this view.
            return false;
        }

        /// <summary>
        /// Supportses the clear filter.
        /// </summary>
        /// <returns></returns>
        public bool SupportsClearFilter()
        {
            return false;
        }

        /// <summary>
        /// Supportses the clear sort.
        /// </summary>
        /// <returns></returns>
        public bool SupportsClearSort()
        {
            return false;
        }

        /// <summary>
        /// Supportses the composite view.
        /// </summary>
        /// <returns></returns>
        public bool SupportsCompositeView()
        {
            return false;
        }

        /// <summary>
        /// Supportses the copy.
        /// </summary>
        /// <returns></returns>
        public bool SupportsCopy()
        {
            return false;
        }

        /// <summary>
        /// Supportses the copy UOM types.
        /// </summary>
        /// <returns></returns>
        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        /// <summary>
        /// Supportses the delete.
        /// </summary>
        /// <returns></returns>
        public bool SupportsDelete()
        {
            return false;
        }

        /// <summary>
        /// Supportses the export.
        /// </summary>
        /// <returns></returns>
        public bool SupportsExport()
        {
            return false;
        }

        /// <summary>
        /// Supportses the import to excel.
        /// </summary>
        /// <returns></returns>
        public bool SupportsImportToExcel()
        {
            return false;
        }

        /// <summary>
        /// Supportses the insert new rows.
        /// </summary>
        /// <returns></returns>
        public bool SupportsInsertNewRows()
        {
            return false;
        }

        /// <summary>
        /// Supportses the level.
        /// </summary>
        /// <returns></returns>
        public bool SupportsLevel()
        {
            return false;
        }

        /// <summary>
        /// Supportses the master properties copy.
        /// </summary>
        /// <returns></returns>
        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        /// <summary>
        /// Supportses the page setup.
        /// </summary>
        /// <returns></returns>
        public bool SupportsPageSetup()
        {
            return false;
        }

        /// <summary>
        /// Supportses the paste.
        /// </summary>
        /// <returns></returns>
        public bool SupportsPaste()
        {
            return false;
        }

        /// <summary>
        /// Supportses the print.
        /// </summary>
        /// <returns></returns>
        public bool SupportsPrint()
        {
            return false;
        }

        /// <summary>
        /// Supportses the refresh.
        /// </summary>
        /// <returns></returns>
        public bool SupportsRefresh()
        {
            return false;
        }

        /// <summary>
        /// Supportses the results filter.
        /// </summary>
        /// <returns></returns>
        public bool SupportsResultsFilter()
        {
            return false;
        }

        /// <summary>
        /// Supportses the save.
        /// </summary>
        /// <returns></returns>
        public bool SupportsSave()
        {
            return false;
        }

        /// <summary>
        /// Supportses the selection paste.
        /// </summary>
        /// <returns></returns>
        public bool SupportsSelectionPaste()
        {
            return false;
        }

        /// <summary>
        /// Supportses the undo.
        /// </summary>
        /// <returns></returns>
        public bool SupportsUndo()
        {
            return false;
        }        

        /// <summary>
        /// Transposes the view.
        /// </summary>
        public void TransposeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public void Undo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Ups the level.
        /// </summary>
        public void UpLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
  
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // base.Dispose also disposes the form's child controls, which include diagram1.
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashBoardViewer));
            this.diagram1 = new Syncfusion.Windows.Forms.Diagram.Controls.Diagram();
            this.diagram1.Model.BeginInit();
            this.SuspendLayout();
            // 
            // diagram1
            // 
            this.diagram1.AllowDrop = true;
            this.diagram1.HScroll = true;
            this.diagram1.LayoutManager = null;
            this.diagram1.Location = new System.Drawing.Point(0, 0);
            this.diagram1.Model.BackgroundStyle.Color = System.Drawing.Color.White;
            this.diagram1.Model.BackgroundStyle.GradientAngle = 90F;
            this.diagram1.Model.BackgroundStyle.Texture = null;
            this.diagram1.Model.BackgroundStyle.TextureWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            this.diagram1.Model.BackgroundStyle.Type = Syncfusion.Windows.Forms.Diagram.FillStyleType.Solid;
            this.diagram1.Model.BoundaryConstraintsEnabled = true;
            this.diagram1.Model.BackgroundStyle.ColorAlphaFactor = 255;
            this.diagram1.Model.BackgroundStyle.Color = System.Drawing.Color.LightGray;
            this.diagram1.Model.BackgroundStyle.GradientAngle = 90F;
            this.diagram1.Model.BackgroundStyle.Texture = null;
            this.diagram1.Model.BackgroundStyle.TextureWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            this.diagram1.Model.BackgroundStyle.Type = Syncfusion.Windows.Forms.Diagram.FillStyleType.Solid;
            this.diagram1.Model.LineStyle.DashCap = System.Drawing.Drawing2D.DashCap.Flat;
            this.diagram1.Model.LineStyle.DashOffset = 0F;
            this.diagram1.Model.LineStyle.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.diagram1.Model.LineStyle.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
            this.diagram1.Model.LineStyle.LineColor = System.Drawing.Color.Black;
            this.diagram1.Model.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
            this.diagram1.Model.LineStyle.LineWidth = 2F;
            this.diagram1.Model.LineStyle.MiterLimit = 10F;
            this.diagram1.Model.Name = "Model";
            this.diagram1.Model.RenderingStyle.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            this.diagram1.Model.ShadowStyle.ColorAlphaFactor = 128;
            this.diagram1.Model.ShadowStyle.Color = System.Drawing.Color.LightGray;
            this.diagram1.Model.ShadowStyle.OffsetX = 6F;
            this.diagram1.Model.ShadowStyle.OffsetY = 6F;
            this.diagram1.Model.ShadowStyle.Visible = false;
            this.diagram1.Name = "diagram1";
            this.diagram1.NudgeIncrement = 1F;
            this.diagram1.ScrollGranularity = 0.5F;
            this.diagram1.Size = new System.Drawing.Size(2000, 2000);
            this.diagram1.SmartSizeBox = false;
            this.diagram1.TabIndex = 0;
            this.diagram1.Text = "diagram1";
            this.diagram1.View.BackgroundColor = System.Drawing.Color.DarkGray;
            this.diagram1.View.Grid.Color = System.Drawing.Color.Black;
            this.diagram1.View.Grid.DashOffset = 4F;
            this.diagram1.View.Grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.diagram1.View.Grid.GridStyle = Syncfusion.Windows.Forms.Diagram.GridStyle.Point;
            this.diagram1.View.Grid.HorizontalSpacing = 10F;
            this.diagram1.View.Grid.SnapToGrid = true;
            this.diagram1.View.Grid.VerticalSpacing = 10F;
            this.diagram1.View.Grid.Visible = true;
            this.diagram1.View.HandleAnchorColor = System.Drawing.Color.LightGray;
            this.diagram1.View.HandleColor = System.Drawing.Color.White;
            this.diagram1.View.HandleDisabledColor = System.Drawing.Color.Black;
            this.diagram1.View.HandleSize = 6;
            this.diagram1.View.MouseTrackingEnabled = true;
            this.diagram1.View.PasteOffsetX = 10;
            this.diagram1.View.PasteOffsetY = 10;
            this.diagram1.VScroll = true;
            // 
            // DashBoardViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(708, 509);
            this.Controls.Add(this.diagram1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DashBoardViewer";
            this.Text = "DashBoardViewer";
            this.WindowState = FormWindowState.Maximized;
            this.diagram1.Model.EndInit();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
    }

    /// <summary>
    /// Summary description for DashBoardScreen1.
    /// </summary>
    public class DBScreen1UC : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer fields: a header panel with a title label, a blank button and five numbered
        /// template buttons down the left, and a list view to their right.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBlank;
        private System.Windows.Forms.Button tbnTemplate3;
        private System.Windows.Forms.Button tbnTemplate7;
        private System.Windows.Forms.Button tbnTemplate4;
        private System.Windows.Forms.Button tbnTemplate2;
        private System.Windows.Forms.Button tbnTemplate1;
        private System.Windows.Forms.ListView listView1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBlank = new System.Windows.Forms.Button();
            this.tbnTemplate3 = new System.Windows.Forms.Button();
            this.tbnTemplate7 = new System.Windows.Forms.Button();
            this.tbnTemplate4 = new System.Windows.Forms.Button();
            this.tbnTemplate2 = new System.Windows.Forms.Button();
            this.tbnTemplate1 = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(550, 50);
            this.panel1.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(179, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "Templates";
            // 
            // btnBlank
            // 
            this.btnBlank.Location = new System.Drawing.Point(24, 345);
            this.btnBlank.Name = "btnBlank";
            this.btnBlank.Size = new System.Drawing.Size(146, 23);
            this.btnBlank.TabIndex = 23;
            this.btnBlank.Text = "btnBank";
            this.btnBlank.UseVisualStyleBackColor = true;
            // 
            // tbnTemplate3
            // 
            this.tbnTemplate3.Location = new System.Drawing.Point(24, 222);
            this.tbnTemplate3.Name = "tbnTemplate3";
            this.tbnTemplate3.Size = new System.Drawing.Size(146, 23);
            this.tbnTemplate3.TabIndex = 22;
            this.tbnTemplate3.Text = "Template3";
            this.tbnTemplate3.UseVisualStyleBackColor = true;
            // 
            // tbnTemplate7
            // 
            this.tbnTemplate7.Location = new System.Drawing.Point(24, 303);
            this.tbnTemplate7.Name = "tbnTemplate7";
            this.tbnTemplate7.Size = new System.Drawing.Size(146, 23);
            this.tbnTemplate7.TabIndex = 19;
            this.tbnTemplate7.Text = "Template7";
            this.tbnTemplate7.UseVisualStyleBackColor = true;
            // 
            // tbnTemplate4
            // 
            this.tbnTemplate4.Location = new System.Drawing.Point(24, 261);
            this.tbnTemplate4.Name = "tbnTemplate4";
            this.tbnTemplate4.Size = new System.Drawing.Size(146, 23);
            this.tbnTemplate4.TabIndex = 18;
            this.tbnTemplate4.Text = "Template4";
            this.tbnTemplate4.UseVisualStyleBackColor = true;
            // 
            // tbnTemplate2
            // 
            this.tbnTemplate2.Location = new System.Drawing.Point(24, 180);
            this.tbnTemplate2.Name = "tbnTemplate2";
            this.tbnTemplate2.Size = new System.Drawing.Size(146, 23);
            this.tbnTemplate2.TabIndex = 17;
            this.tbnTemplate2.Text = "Template2";
            this.tbnTemplate2.UseVisualStyleBackColor = true;
            // 
            // tbnTemplate1
            // 
            this.tbnTemplate1.Location = new System.Drawing.Point(24, 141);
            this.tbnTemplate1.Name = "tbnTemplate1";
            this.tbnTemplate1.Size = new System.Drawing.Size(146, 23);
            this.tbnTemplate1.TabIndex = 16;
            this.tbnTemplate1.Text = "Template1";
            this.tbnTemplate1.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Location = new System.Drawing.Point(210, 141);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(315, 227);
            this.listView1.TabIndex = 24;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // DBScreen1UC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnBlank);
            this.Controls.Add(this.tbnTemplate3);
            this.Controls.Add(this.tbnTemplate7);
            this.Controls.Add(this.tbnTemplate4);
            this.Controls.Add(this.tbnTemplate2);
            this.Controls.Add(this.tbnTemplate1);
            this.Controls.Add(this.panel1);
            this.Name = "DBScreen1UC";
            this.Size = new System.Drawing.Size(550, 425);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts as a new instance, so DashBoardXML is non-null after the parameterless
        /// constructor unless a caller assigns null.
        /// </summary>
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();
        public DBScreen1UC()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Assigns through the property after InitializeComponent, replacing the instance created
        /// by the field initializer.
        /// </summary>
        public DBScreen1UC(XmlDashBoard xmlDashBoard)
        {
            InitializeComponent();

            this.DashBoardXML = xmlDashBoard;
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            // Accepts any value, including null, and has no further effect on the controls.
            set { _xmlDashBoard = value; }
        }
    }
}
