/*
 * Provides a Windows Forms screen that links plant model properties to historian tags and saves
 * those links. A tree of component types, master components, site components and their properties
 * drives the screen. Selecting a node fills the attribute grid with mappable rows and the mapping
 * grid with the existing mappings, and stores the selection in shared fields. The Map toolbar
 * button pairs the current attribute row with the current historian tag row and adds the new
 * mapping to the shown list, the global model list and, for dynamic components, the dynamic model.
 * It also registers the mapping as changed for this screen. Save later reads the changes of the
 * shown list, checks access rights, updates tag importance and value derivation, and commits; a
 * tree node must have been selected first for Map or Save to have anything to work on.
 */
#region Using for this namespace

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Syncfusion.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.Utils.HeaderDispatcher;
using System.Diagnostics;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.Globals;
using Valnoria.AccessControl.Model;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using DBOperation = Valnoria.Globals.Enums.DBOperation;
using ACLPermissionAssigned = Valnoria.Globals.Enums.ACLPermissionAssigned;
using AccessCode = Valnoria.Globals.Enums.AccessCode;

#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Summary description for frmPropertyHistorianMapping.
    /// </summary>
    public class SiteCompPropHistorianMapping : System.Windows.Forms.Form, ILRRUIContainer
    {
        #region Declarations for this Class

        /// <summary>
        /// Designer container for components such as the image list; Dispose releases it together
        /// with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BELLATORMasterComponents mcs;
        
        
        #region Declarations for this Class specific

        private System.Windows.Forms.Panel pnlPlantStructure;

        /// <summary>
        /// Site component behind the selected tree node. The tree handler sets it to null when a
        /// property node, or any node whose Tag is not a site component, is selected. The Map
        /// methods check it before selectedSiteComponentPpty, so when both are set the component
        /// wins and the new mapping goes into its HisMaps.
        /// </summary>
        BELLATORSiteComponent selectedSiteComponent= null;
        /// <summary>
        /// Property behind the last selected property node. It is set only in the property branch
        /// of the tree handler. The Map methods read it only when selectedSiteComponent is null, to
        /// take the ComponentID and the IsDynamic flag.
        /// </summary>
        BELLATORSiteComponentProperty selectedSiteComponentPpty = null;

        /// <summary>
        /// Mapping collection currently bound to the mapping grid. Both branches of the tree
        /// handler point it at the collection they build, so after a component is selected it is
        /// the same object as that component's HisMaps. Save reads its changes, which means Save
        /// depends on a tree node having been selected first.
        /// </summary>
        BELLATORHistPropCompPropMappings histPropMappings = null;
        /// <summary>
        /// Component types, loaded again from the database on every PopulateTreeView call; each one
        /// becomes a top-level tree node if it gets any children.
        /// </summary>
        BELLATORComponentTypes bellatorCompTypes = null;


        #endregion

        #endregion
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlTreeFind;
        private Syncfusion.Windows.Forms.Tools.TreeViewAdv treeViewAdv1;
        private System.Windows.Forms.Panel pnlMappingResults;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel pnlHistorianMap;
        private System.Windows.Forms.Panel pnlMapping;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlHistorianTags;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistTags;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlSiteCompProps;
        private System.Windows.Forms.Panel mapToolBar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponentProperties;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponentHistMapping;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnMap;
        private System.Windows.Forms.ImageList imageList1;
        private ToolTip tooltip = new ToolTip();
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Button btnFind;
        private bool isFound;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuEdit;
        /// <summary>
        /// Sibling index of the node last hovered in the tree. The mouse move handler rebuilds help
        /// text only when the hovered node's index differs from this value. The starting value -1
        /// matches no real index, so the first hover always builds text.
        /// </summary>
        private int oldIndex = -1;
        /// <summary>
        /// Shared hashtable that the constructor fetches from the application data store under the
        /// key "ObjectsChanged".
        /// </summary>
        Hashtable _oForAlerts;
        /// <summary>
        /// Historian tag list from the model. BindGrids binds it to the tag grid and also uses it
        /// as the lookup source of the mapping grid's tag combo column, so both show the same tag
        /// objects.
        /// </summary>
        BELLATORHistDatas _bellatorHist;
        /// <summary>
        /// Model lookups cached in the constructor. The tree handler uses the first to find a
        /// property's group properties and the second to find each group property's qualifier
        /// values.
        /// </summary>
        BELLATORSiteComponentGroupProperties _siteCompGroupedProperties;
        BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues;
        BELLATORSiteComponentProperties _bellatorSiteCompPpties;
        BELLATORSiteGroupPropertyQualifierValues _bellatorSiteCompGrpQualifierValues;
        BELLATORHistDatas _bellatorHistDataUp;
        /// <summary>
        /// Application object read from AppDomain data. Every database, option, access control and
        /// window call in this form goes through it.
        /// </summary>
        private BELLATORApp _lrrapp;
        private BELLATORApp bellatorApp;

        #region Overrides method

        private System.Windows.Forms.TabControl _parentTabControl;
        /// <summary>
        /// Host tab control and tab page, stored for the container that hosts this form; no code in
        /// this form reads them.
        /// </summary>
        public System.Windows.Forms.TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        private System.Windows.Forms.TabPage _parentTabPage;
        public System.Windows.Forms.TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        #endregion

        #region NonOverriden Methods

        /// <summary>
        /// Constructor order matters: the application object must be stored before PopulateTreeView
        /// uses its database manager, and the controls must exist before any handler is attached or
        /// grid configured.
        /// </summary>
        public SiteCompPropHistorianMapping()
        {
            // AppDomain.GetData returns null when nothing was stored under "AppObject", and the
            // as-cast also yields null for an object of another type. Calls such as
            // PopulateTreeView then fail, so the host must store the application object before it
            // creates this form.
            _lrrapp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            InitializeComponent();
            // The tree selection handler is attached only after InitializeComponent has created
            // the tree. It is the entry point that fills the attribute and mapping grids.
            this.treeViewAdv1.AfterSelect += new System.EventHandler(treeViewAdv_AfterSelect);

             // The grouped property and qualifier value lookups are taken from the model once
             // here, and the tree handler reuses them on every selection.
             _siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;
             _siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;


            // BindGrids defines the columns of all three grids and binds the historian tag list.
            // The attribute and mapping grids stay unbound until a tree node is selected.
            BindGrids();
            // The Map button's click is wired here rather than in the designer code; it dispatches
            // to one of the two Map methods.
            btnMap.Click += new EventHandler(Map_Click);

            PopulateTreeView();
            // The changed-objects table comes from the application's data store and is kept on the
            // form.
            _oForAlerts = _lrrapp.BELLATORDataStoreObj.GetDataStoreObject("ObjectsChanged") as Hashtable;

            // The descriptor names are the type names of the collections that the tree handler
            // later binds to these two grids.
            gridComponentProperties.TableDescriptor.Name = "BELLATORPlantItemProperties";
            gridComponentHistMapping.TableDescriptor.Name = "BELLATORHistPropCompPropMappings";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization, as the standard dispose pattern requires.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteCompPropHistorianMapping));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.btnMap = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlPlantStructure = new System.Windows.Forms.Panel();
            this.treeViewAdv1 = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.pnlTreeFind = new System.Windows.Forms.Panel();
            this.btnFind = new System.Windows.Forms.Button();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlMappingResults = new System.Windows.Forms.Panel();
            this.pnlHistorianMap = new System.Windows.Forms.Panel();
            this.gridComponentHistMapping = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.pnlMapping = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlHistorianTags = new System.Windows.Forms.Panel();
            this.gridHistTags = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlSiteCompProps = new System.Windows.Forms.Panel();
            this.gridComponentProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.mapToolBar = new System.Windows.Forms.Panel();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.contextMenuOverrideMapping = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.lblMappingName = new System.Windows.Forms.Label();
            this.pnlPlantStructure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewAdv1)).BeginInit();
            this.pnlTreeFind.SuspendLayout();
            this.pnlHistorianMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentHistMapping)).BeginInit();
            this.pnlMapping.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlHistorianTags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).BeginInit();
            this.pnlSiteCompProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentProperties)).BeginInit();
            this.mapToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMap
            // 
            this.btnMap.CategoryIndex = -1;
            this.btnMap.ID = "MAP";
            this.btnMap.ImageIndex = 3;
            this.btnMap.ImageList = this.imageList1;
            this.btnMap.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.WhidbeyStyle;
            this.btnMap.Tag = "SID_MAPPPTY";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            // 
            // pnlPlantStructure
            // 
            this.pnlPlantStructure.Controls.Add(this.treeViewAdv1);
            this.pnlPlantStructure.Controls.Add(this.pnlTreeFind);
            this.pnlPlantStructure.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlPlantStructure.Location = new System.Drawing.Point(0, 0);
            this.pnlPlantStructure.Name = "pnlPlantStructure";
            this.pnlPlantStructure.Size = new System.Drawing.Size(280, 526);
            this.pnlPlantStructure.TabIndex = 13;
            // 
            // treeViewAdv1
            // 
            this.treeViewAdv1.AllowMouseBasedSelection = true;
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            this.treeViewAdv1.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            this.treeViewAdv1.Border3DStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.treeViewAdv1.BorderColor = System.Drawing.Color.Black;
            this.treeViewAdv1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewAdv1.ContextMenu = this.contextMenu1;
            this.treeViewAdv1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.treeViewAdv1.HelpTextControl.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.treeViewAdv1.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Info);
            this.treeViewAdv1.HelpTextControl.Border3DStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.treeViewAdv1.HelpTextControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.treeViewAdv1.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewAdv1.HelpTextControl.IgnoreKeys = true;
            this.treeViewAdv1.HelpTextControl.InheritHostCursor = true;
            this.treeViewAdv1.HelpTextControl.Location = new System.Drawing.Point(732, 0);
            this.treeViewAdv1.HelpTextControl.Name = "helpText";
            this.treeViewAdv1.HelpTextControl.RestrictWidth = 0;
            this.treeViewAdv1.HelpTextControl.Size = new System.Drawing.Size(50, 17);
            this.treeViewAdv1.HelpTextControl.TabIndex = 0;
            this.treeViewAdv1.HelpTextControl.Text = "help text";
            this.treeViewAdv1.HelpTextControl.Visible = false;
            this.treeViewAdv1.HorizontalThumbTrack = true;
            this.treeViewAdv1.KeepDottedSelection = true;
            this.treeViewAdv1.KeepDragCapturePoint = false;
            this.treeViewAdv1.LeftImageList = this.imageList1;
            this.treeViewAdv1.Location = new System.Drawing.Point(0, 40);
            this.treeViewAdv1.Name = "treeViewAdv1";
            this.treeViewAdv1.Size = new System.Drawing.Size(280, 486);
            this.treeViewAdv1.SmartSizeBox = false;
            this.treeViewAdv1.TabIndex = 2;
            this.treeViewAdv1.Text = "treeViewAdv1";
            // 
            // 
            // 
            this.treeViewAdv1.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.treeViewAdv1.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.treeViewAdv1.ToolTipControl.Border3DStyle = System.Windows.Forms.Border3DStyle.Sunken;
            this.treeViewAdv1.ToolTipControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
            this.treeViewAdv1.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewAdv1.ToolTipControl.IgnoreKeys = true;
            this.treeViewAdv1.ToolTipControl.InheritHostCursor = true;
            this.treeViewAdv1.ToolTipControl.Location = new System.Drawing.Point(642, 0);
            this.treeViewAdv1.ToolTipControl.Name = "toolTip";
            this.treeViewAdv1.ToolTipControl.RestrictWidth = 0;
            this.treeViewAdv1.ToolTipControl.Size = new System.Drawing.Size(41, 17);
            this.treeViewAdv1.ToolTipControl.TabIndex = 1;
            this.treeViewAdv1.ToolTipControl.Text = "toolTip";
            this.treeViewAdv1.ToolTipControl.Visible = false;
            this.treeViewAdv1.VerticalThumbTrack = true;
            this.treeViewAdv1.VScrollPos = 1;
            this.treeViewAdv1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeViewAdv1_MouseMove);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuEdit});
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 0;
            this.menuEdit.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.menuEdit.Text = "Modify Plant Item";
            this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
            // 
            // pnlTreeFind
            // 
            this.pnlTreeFind.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTreeFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTreeFind.Controls.Add(this.btnFind);
            this.pnlTreeFind.Controls.Add(this.txtFind);
            this.pnlTreeFind.Controls.Add(this.label1);
            this.pnlTreeFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTreeFind.Location = new System.Drawing.Point(0, 0);
            this.pnlTreeFind.Name = "pnlTreeFind";
            this.pnlTreeFind.Size = new System.Drawing.Size(280, 40);
            this.pnlTreeFind.TabIndex = 0;
            // 
            // btnFind
            // 
            this.btnFind.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnFind.ImageIndex = 2;
            this.btnFind.ImageList = this.imageList1;
            this.btnFind.Location = new System.Drawing.Point(208, 8);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(64, 24);
            this.btnFind.TabIndex = 3;
            this.btnFind.Tag = "SID_FIND";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(64, 8);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(128, 20);
            this.txtFind.TabIndex = 2;
            this.txtFind.TextChanged += new System.EventHandler(this.txtFind_TextChanged);
            // 
            // label1
            // 
            this.label1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 16);
            this.label1.TabIndex = 1;
            this.label1.Tag = "SID_FINDITEM";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(280, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 526);
            this.splitter1.TabIndex = 14;
            this.splitter1.TabStop = false;
            // 
            // pnlMappingResults
            // 
            this.pnlMappingResults.Location = new System.Drawing.Point(160, -8);
            this.pnlMappingResults.Name = "pnlMappingResults";
            this.pnlMappingResults.Size = new System.Drawing.Size(432, 216);
            this.pnlMappingResults.TabIndex = 12;
            // 
            // pnlHistorianMap
            // 
            this.pnlHistorianMap.Controls.Add(this.lblMappingName);
            this.pnlHistorianMap.Controls.Add(this.gridComponentHistMapping);
            this.pnlHistorianMap.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHistorianMap.Location = new System.Drawing.Point(283, 310);
            this.pnlHistorianMap.Name = "pnlHistorianMap";
            this.pnlHistorianMap.Size = new System.Drawing.Size(653, 216);
            this.pnlHistorianMap.TabIndex = 15;
            // 
            // gridComponentHistMapping
            // 
            this.gridComponentHistMapping.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridComponentHistMapping.Appearance.GroupCaptionCell.Trimming = System.Drawing.StringTrimming.None;
            this.gridComponentHistMapping.Appearance.GroupCaptionCell.WrapText = false;
            this.gridComponentHistMapping.BackColor = System.Drawing.SystemColors.Window;
            this.gridComponentHistMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComponentHistMapping.Location = new System.Drawing.Point(0, 0);
            this.gridComponentHistMapping.Name = "gridComponentHistMapping";
            this.gridComponentHistMapping.Size = new System.Drawing.Size(653, 216);
            this.gridComponentHistMapping.TabIndex = 0;
            this.gridComponentHistMapping.TableDescriptor.AllowEdit = false;
            this.gridComponentHistMapping.TableDescriptor.AllowNew = false;
            this.gridComponentHistMapping.TableDescriptor.AllowRemove = false;
            this.gridComponentHistMapping.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridComponentHistMapping.TableOptions.AllowSortColumns = true;
            this.gridComponentHistMapping.Text = "gridGroupingControl1";
            this.gridComponentHistMapping.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridComponentHistMapping.VersionInfo = "3.301.0.0";
            this.gridComponentHistMapping.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridComponentHistMapping_TableControlCurrentCellShowingDropDown);
            this.gridComponentHistMapping.TableControlCurrentCellShowedDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(this.gridComponentHistMapping_TableControlCurrentCellShowedDropDown);
            this.gridComponentHistMapping.TableControlCurrentCellValidating += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventHandler(this.gridComponentHistMapping_TableControlCurrentCellValidating);
            this.gridComponentHistMapping.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridComponentHistMapping_TableControlCellClick);
            this.gridComponentHistMapping.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridComponentHistMapping_QueryCellStyleInfo);
            this.gridComponentHistMapping.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridComponentHistMapping_RecordDeleting);
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter3.Location = new System.Drawing.Point(283, 307);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(653, 3);
            this.splitter3.TabIndex = 16;
            this.splitter3.TabStop = false;
            // 
            // pnlMapping
            // 
            this.pnlMapping.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMapping.Controls.Add(this.panel1);
            this.pnlMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMapping.Location = new System.Drawing.Point(283, 0);
            this.pnlMapping.Name = "pnlMapping";
            this.pnlMapping.Size = new System.Drawing.Size(653, 307);
            this.pnlMapping.TabIndex = 17;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlHistorianTags);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.pnlSiteCompProps);
            this.panel1.Controls.Add(this.mapToolBar);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(651, 305);
            this.panel1.TabIndex = 18;
            // 
            // pnlHistorianTags
            // 
            this.pnlHistorianTags.Controls.Add(this.gridHistTags);
            this.pnlHistorianTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHistorianTags.Location = new System.Drawing.Point(291, 40);
            this.pnlHistorianTags.Name = "pnlHistorianTags";
            this.pnlHistorianTags.Size = new System.Drawing.Size(360, 265);
            this.pnlHistorianTags.TabIndex = 18;
            // 
            // gridHistTags
            // 
            this.gridHistTags.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridHistTags.Appearance.GroupCaptionCell.WrapText = false;
            this.gridHistTags.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistTags.Location = new System.Drawing.Point(0, 0);
            this.gridHistTags.Name = "gridHistTags";
            this.gridHistTags.Size = new System.Drawing.Size(360, 265);
            this.gridHistTags.TabIndex = 15;
            this.gridHistTags.TableDescriptor.AllowEdit = false;
            this.gridHistTags.TableDescriptor.AllowNew = false;
            this.gridHistTags.TableDescriptor.AllowRemove = false;
            this.gridHistTags.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridHistTags.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridHistTags.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridHistTags.TableOptions.AllowSortColumns = true;
            this.gridHistTags.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridHistTags.TableOptions.ListBoxSelectionMode = SelectionMode.One;
            this.gridHistTags.Text = "gridGroupingControl1";
            this.gridHistTags.ThemesEnabled = false;
            this.gridHistTags.VersionInfo = "3.301.0.0";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(288, 40);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 265);
            this.splitter2.TabIndex = 17;
            this.splitter2.TabStop = false;
            // 
            // pnlSiteCompProps
            // 
            this.pnlSiteCompProps.Controls.Add(this.gridComponentProperties);
            this.pnlSiteCompProps.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSiteCompProps.Location = new System.Drawing.Point(0, 40);
            this.pnlSiteCompProps.Name = "pnlSiteCompProps";
            this.pnlSiteCompProps.Size = new System.Drawing.Size(288, 265);
            this.pnlSiteCompProps.TabIndex = 16;
            // 
            // gridComponentProperties
            // 
            this.gridComponentProperties.Appearance.GroupCaptionCell.AutoSize = true;
            this.gridComponentProperties.Appearance.GroupCaptionCell.WrapText = false;
            this.gridComponentProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridComponentProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComponentProperties.Location = new System.Drawing.Point(0, 0);
            this.gridComponentProperties.Name = "gridComponentProperties";
            this.gridComponentProperties.Size = new System.Drawing.Size(288, 265);
            this.gridComponentProperties.TabIndex = 16;
            this.gridComponentProperties.TableDescriptor.AllowEdit = false;
            this.gridComponentProperties.TableDescriptor.AllowNew = false;
            this.gridComponentProperties.TableDescriptor.AllowRemove = false;
            this.gridComponentProperties.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridComponentProperties.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridComponentProperties.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridComponentProperties.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridComponentProperties.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridComponentProperties.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridComponentProperties.TableOptions.AllowSortColumns = true;
            this.gridComponentProperties.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridComponentProperties.TableOptions.ListBoxSelectionMode = SelectionMode.One;
            this.gridComponentProperties.Text = "gridGroupingControl1";
            this.gridComponentProperties.ThemesEnabled = false;
            this.gridComponentProperties.VersionInfo = "3.301.0.0";
            this.gridComponentProperties.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridComponentProperties_TableControlCellClick);
            // 
            // mapToolBar
            // 
            this.mapToolBar.Controls.Add(this.xpToolBar1);
            this.mapToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.mapToolBar.Location = new System.Drawing.Point(0, 0);
            this.mapToolBar.Name = "mapToolBar";
            this.mapToolBar.Size = new System.Drawing.Size(651, 40);
            this.mapToolBar.TabIndex = 15;
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnMap});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(651, 31);
            this.xpToolBar1.TabIndex = 19;
            this.xpToolBar1.Text = "xpToolBar1";
            this.xpToolBar1.ThemesEnabled = true;
            // 
            // contextMenuOverrideMapping
            // 
            this.contextMenuOverrideMapping.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Override Mapping";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click_1);
            // 
            // lblMappingName
            // 
            this.lblMappingName.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblMappingName.Location = new System.Drawing.Point(8, 8);
            this.lblMappingName.Name = "lblMappingName";
            this.lblMappingName.Size = new System.Drawing.Size(208, 16);
            this.lblMappingName.TabIndex = 1;
            this.lblMappingName.Text = "Historian Mapping";
            this.lblMappingName.Visible = false;
            // 
            // SiteCompPropHistorianMapping
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(936, 526);
            this.Controls.Add(this.pnlMapping);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.pnlHistorianMap);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlPlantStructure);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SiteCompPropHistorianMapping";
            this.Tag = "SID_MAPSCREEN";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnlPlantStructure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeViewAdv1)).EndInit();
            this.pnlTreeFind.ResumeLayout(false);
            this.pnlTreeFind.PerformLayout();
            this.pnlHistorianMap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentHistMapping)).EndInit();
            this.pnlMapping.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlHistorianTags.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).EndInit();
            this.pnlSiteCompProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentProperties)).EndInit();
            this.mapToolBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        #region Methods for this Class

        #region Event Handlers called from BELLATOR Control Events

        /// <summary>
        /// Rebuilds the attribute and mapping grids for the node just selected. A property node
        /// yields its own simple row, if its mode flag is set, plus one row for each mode "1"
        /// qualifier value of its group properties, together with the mappings that belong to it. A
        /// site component node yields the same kinds of rows for all of its properties, together
        /// with all mappings whose ComponentID matches. Any other node binds empty collections.
        /// Finally the summary row, grouping and captions of the mapping grid are rebuilt, and the
        /// grid is regrouped by attribute if it was grouped before.
        /// </summary>
        void treeViewAdv_AfterSelect(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            bool wasGrouped = false;
            bool isPropertySelected = false;
            // Selections are cleared first, so rows highlighted for the previous node do not stay
            // marked against the new data.
            gridHistTags.TableControl.Model.Selections.Clear();
            gridComponentProperties.TableControl.Model.Selections.Clear();
            gridComponentHistMapping.TableControl.Model.Selections.Clear();

            #region Bind choosen Site Component Peoperty
            // Rows for the attribute grid are collected here. Each row's ID is the value that a
            // mapping's SiteComponentPropID is compared with, both by the attribute combo column
            // and by the two cell click handlers.
            BELLATORPlantItemProperties bellatorPlantItemProperties = new BELLATORPlantItemProperties();
            BELLATORPlantItemProperty bellatorPlantItemProperty = null;

            BELLATORSiteComponentProperties bellatorSiteCompPppties= new BELLATORSiteComponentProperties();
            BELLATORSiteComponentGroupProperties bellatorSiteGroupProps= new BELLATORSiteComponentGroupProperties();
            BELLATORSiteGroupPropertyQualifierValues bellatorSiteGroupPropQualifierVals = new BELLATORSiteGroupPropertyQualifierValues();
            // Mappings to show for this selection. The collection is new, but it is filled with
            // the objects taken from BELLATORModel.HistPropMaps or with copies of dynamic
            // mappings.
            BELLATORHistPropCompPropMappings bellatorHistMappingForProperty = new BELLATORHistPropCompPropMappings();
            // The node's Tag holds the business object that PopulateTreeView stored on it. The
            // as-cast decides which branch runs: a property gives the property branch, and
            // anything else falls through to the component branch.
            BELLATORSiteComponentProperty bellatorSiteCompProperty = treeViewAdv1.SelectedNode.Tag as BELLATORSiteComponentProperty;
            if (bellatorSiteCompProperty != null)
            {
                isPropertySelected = true;
                selectedSiteComponentPpty = bellatorSiteCompProperty;
                foreach (BELLATORHistPropCompPropMapping bellatorHistpropMapObj in BELLATORModel.HistPropMaps)
                {
                    // Type "1" properties are matched by their own ID. Other properties are
                    // matched through their group properties, so a mapping is added once for each
                    // of the property's group properties that carries its GroupPropertyID.
                    if (bellatorSiteCompProperty.Type == "1")
                    {
                        if (bellatorHistpropMapObj.SiteComponentPropID == bellatorSiteCompProperty.ID)
                        {
                            // Keeps an edit from turning an old mapping into a new one: on edit everything saves as a new object, and the old object's key does not match the new mapping.
                            if (bellatorHistpropMapObj.GroupPropertyValID != null && bellatorHistpropMapObj.GroupPropertyValID != "")
                            {
                                // ObjectState is saved and restored around the key assignment, so
                                // showing the mapping does not change the state Save later reads
                                // through GetChanges. The rewritten key equals the ID of the
                                // attribute row built for that group value, which lets the
                                // attribute combo column find and show that row's name.
                                DBOperation tempOpertaion = bellatorHistpropMapObj.ObjectState;
                                bellatorHistpropMapObj.SiteComponentPropID = bellatorHistpropMapObj.GroupPropertyValID;
                                bellatorHistpropMapObj.ObjectState = tempOpertaion;
                            }
                            // Mappings marked deleted stay in the model list until Save commits
                            // them, but they are hidden from this property view.
                            if (bellatorHistpropMapObj.ObjectState != DBOperation.deleted)
                            {
                                bellatorHistMappingForProperty.Add(bellatorHistpropMapObj);                                
                            }
                        }
                    }
                    else
                    {
                        foreach (BELLATORSiteComponentGroupProperty bellatorSiteGrpPpty in bellatorSiteCompProperty.GroupPpties)
                        {
                            if (bellatorHistpropMapObj.GroupPropertyID == bellatorSiteGrpPpty.GroupPropertyID)
                            {
                                // Keeps an edit from turning an old mapping into a new one: on edit everything saves as a new object, and the old object's key does not match the new mapping.
                                if (bellatorHistpropMapObj.GroupPropertyValID != null && bellatorHistpropMapObj.GroupPropertyValID != "")
                                {
                                    // The same key rewrite and state restore as for simple
                                    // properties, here applied to mappings matched through a group
                                    // property.
                                    DBOperation tempOpertaion = bellatorHistpropMapObj.ObjectState;
                                    bellatorHistpropMapObj.SiteComponentPropID = bellatorHistpropMapObj.GroupPropertyValID;
                                    bellatorHistpropMapObj.ObjectState = tempOpertaion;
                                }
                                if (bellatorHistpropMapObj.ObjectState != DBOperation.deleted)
                                {
                                    bellatorHistMappingForProperty.Add(bellatorHistpropMapObj);
                                }
                            }
                        }
                    }
                }
           
                if (bellatorSiteCompProperty.Type == "1")
                {
                    // ModeID on the property is a boolean flag here. Only when it is set does the
                    // property get a row of its own in the attribute grid.
                    if (bellatorSiteCompProperty.ModeID)	//Display only of mode election simple case
                    {
                        bellatorPlantItemProperty = new BELLATORPlantItemProperty();
                        // ID and PropertyID are both the property's ID, so a simple mapping whose
                        // SiteComponentPropID is this ID matches this row directly.
                        bellatorPlantItemProperty.ID= bellatorSiteCompProperty.ID;
                        bellatorPlantItemProperty.PropertyID = bellatorSiteCompProperty.ID;
                        bellatorPlantItemProperty.Name = bellatorSiteCompProperty.Name;
                        bellatorPlantItemProperty.Description= bellatorSiteCompProperty.Description;
                        bellatorPlantItemProperties.Add(bellatorPlantItemProperty);
                        // ObjectState is set after Add, so whatever state Add may give the row is
                        // overwritten with unchanged.
                        bellatorPlantItemProperty.ObjectState = DBOperation.unchanged;
                        bellatorPlantItemProperty = null;

                    }

                }

                // Group properties are looked up by the property ID. The loop below also skips any
                // entry whose SiteComponentPropID differs, so only this property's groups
                // contribute rows.
                bellatorSiteGroupProps = _siteCompGroupedProperties.GetSiteCompGroupPropFromSiteCompPropID(bellatorSiteCompProperty.ID);
                        
                foreach (BELLATORSiteComponentGroupProperty siteCompGrpObj in bellatorSiteGroupProps)
                {
                    if (siteCompGrpObj.SiteComponentPropID != bellatorSiteCompProperty.ID) continue;

                    // A null list of qualifier values adds no rows for this group property.
                    List<IPropertyValue> valQual = _siteGroupPropertyQualifierValues.GetGroupQualifierValuesFromGroupPropID(siteCompGrpObj.GroupPropertyID);
                    if (valQual != null)
                    {
                        foreach (IPropertyValue val in valQual)
                        {
                            BELLATORSiteGroupPropertyQualifierValue qval;
                            qval = val as BELLATORSiteGroupPropertyQualifierValue;
                            string mode = "";
                            // A null ModeID becomes an empty string, so it is skipped like any
                            // mode other than "1".
                            mode = qval.ModeID == null ? "" : qval.ModeID.ToString(SymConverter.Culture);
                            if (mode == "1")	//Display only of mode election simple case
                            {
                                string modeName = "";
                                // With a qualifier, the row name is the attribute name, " / ", the
                                // qualifier name and the SID_GROUP_MAPPING message; without one,
                                // it is the attribute name and the SID_DATA_ARRAY_MAPPING message.
                                // For example, attribute "Flow" with qualifier "Inlet" gives "Flow
                                // / Inlet" followed by the group message text.
                                if (qval.QualifierID != null && qval.QualifierID != "")
                                {
                                    modeName = siteCompGrpObj.AttributeName + " / " + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qval.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");                             
                                }
                                else
                                {
                                    modeName = siteCompGrpObj.AttributeName + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                }
                                bellatorPlantItemProperty = new BELLATORPlantItemProperty();
                                // The row ID is the qualifier value ID. The Map methods later
                                // store this same value as both SiteComponentPropID and
                                // GroupPropertyValID, and the key rewrite above restores it for
                                // loaded mappings, which keeps rows and mappings matched.
                                bellatorPlantItemProperty.ID = qval.SiteGroupPropertyQualifierValueID;
                                bellatorPlantItemProperty.PropertyID = siteCompGrpObj.SiteComponentPropID;
                                bellatorPlantItemProperty.GroupPropertyID = siteCompGrpObj.GroupPropertyID;
                                bellatorPlantItemProperty.SiteGroupPropertyQualifierValueID = qval.SiteGroupPropertyQualifierValueID; 
                                bellatorPlantItemProperty.Name = modeName;
                                bellatorPlantItemProperty.Description = siteCompGrpObj.AttributeDescription;
                                bellatorPlantItemProperty.LookupQualifierID= qval.LookUpQualifierID;
                                bellatorPlantItemProperty.LookupPropertiesID = qval.LookUpPropertiesID;
                                 bellatorPlantItemProperties.Add(bellatorPlantItemProperty);
                                bellatorPlantItemProperty.ObjectState = DBOperation.unchanged;
                                bellatorPlantItemProperty = null;
                            }

                        }
                    }                    
                }

                
                // {RecordCount} is a placeholder in the caption that the grouping grid replaces
                // with the number of records.
                gridComponentProperties.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES_FOR") + bellatorSiteCompProperty.Name + ",: {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                gridComponentHistMapping.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HIST_MAPPING_FOR") + bellatorSiteCompProperty.Name + ",: {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

                gridComponentProperties.DataSource = null;
                gridComponentProperties.DataSource = bellatorPlantItemProperties;

                // Relations, relation child columns and grouping are cleared before the new
                // mapping list is bound. Whether grouping was active is kept in wasGrouped, so
                // grouping can be restored after the summary row has been rebuilt.
                gridComponentHistMapping.TableDescriptor.Relations.Clear();
                gridComponentHistMapping.TableDescriptor.RelationChildColumns.Clear();
                if (gridComponentHistMapping.TableDescriptor.GroupedColumns.Count > 0) wasGrouped = true;
                gridComponentHistMapping.TableDescriptor.GroupedColumns.Clear();

                // histPropMappings is switched to this view's collection, so Save and the Map
                // methods work on the list the grid shows.
                histPropMappings = bellatorHistMappingForProperty;
                gridComponentHistMapping.DataSource = null;
                gridComponentHistMapping.DataSource = histPropMappings;

                
                // The attribute column is found by the localized header text that BindGrids gave
                // it. Its combo receives this selection's rows as its lookup source, and the loop
                // stops at the first match.
                for (int i = 0; i < gridComponentHistMapping.TableDescriptor.Columns.Count; i++)
                {
                    if (gridComponentHistMapping.TableDescriptor.Columns[i].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
                    {
                        GridTableCellStyleInfo cellStyleInfo = gridComponentHistMapping.TableDescriptor.Columns[i].Appearance.AnyRecordFieldCell ;
                        cellStyleInfo.DataSource = bellatorPlantItemProperties;
                        break;
                    }
                }

                // Clearing the component makes the Map methods use selectedSiteComponentPpty for
                // ComponentID and the dynamic check.
                selectedSiteComponent = null;
            }
            #endregion
            else if (isPropertySelected == false)
            {

                #region Bind Component
                // Type, master and category nodes carry no site component, so
                // bellatorSiteComponent is null and the grids below are bound to the empty
                // collections created above.
                BELLATORSiteComponent bellatorSiteComponent = treeViewAdv1.SelectedNode.Tag as BELLATORSiteComponent;
                // The field is assigned even when the cast gives null, so selecting a master or
                // category node clears the previous component.
                selectedSiteComponent = bellatorSiteComponent;
                if (bellatorSiteComponent != null)
                {
                    if (bellatorSiteComponent.IsDynamic == false)
                    {
                        // Static components take their properties from the model, and every model
                        // mapping with this ComponentID is listed. Unlike the property branch,
                        // mappings in the deleted state are not filtered out here.
                        bellatorSiteCompPppties = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(bellatorSiteComponent.SiteComponentID);
                        foreach (BELLATORHistPropCompPropMapping bellatorHistpropMapObj in BELLATORModel.HistPropMaps)
                        {
                            if (bellatorHistpropMapObj.ComponentID == bellatorSiteComponent.SiteComponentID)
                            {
                                // Keeps an edit from turning an old mapping into a new one: on edit everything saves as a new object, and the old object's key does not match the new mapping.
                                if (bellatorHistpropMapObj.GroupPropertyValID != null && bellatorHistpropMapObj.GroupPropertyValID != "")
                                {
                                    DBOperation tempOpertaion = bellatorHistpropMapObj.ObjectState;
                                    bellatorHistpropMapObj.SiteComponentPropID = bellatorHistpropMapObj.GroupPropertyValID;
                                    bellatorHistpropMapObj.ObjectState = tempOpertaion;
                                }
                                bellatorHistMappingForProperty.Add(bellatorHistpropMapObj);
                            }
                        }
                    }
                    else
                    {
                        //Dynamic Site Component
                        BELLATORDynamicSiteComponentProperties bellatorDynSiteComponentProperties = BELLATORDynamicModel.DynamicSiteComponentProperties.GetDynamicSiteComponentPropertiesByComponentID(bellatorSiteComponent.SiteComponentID);
                        // Each dynamic property is copied into a static property object marked
                        // IsDynamic, so the row-building loop below handles static and dynamic
                        // components alike.
                        System.Collections.IEnumerator ie;
                        ie = bellatorDynSiteComponentProperties.GetEnumerator();
                        while (ie.MoveNext())
                        {
                            BELLATORDynamicSiteComponentProperty bellatorDynSiteComponentProp;
                            bellatorDynSiteComponentProp = ie.Current as BELLATORDynamicSiteComponentProperty;
                            // Only identity, tag, time, mode, name, property ID and type are
                            // copied; the row-building loop reads only ID, Type, ModeID and Name
                            // from these objects.
                            BELLATORSiteComponentProperty staticSiteCompProperty = new BELLATORSiteComponentProperty();
                            staticSiteCompProperty.ID = bellatorDynSiteComponentProp.ID;
                            staticSiteCompProperty.HistTagID = bellatorDynSiteComponentProp.HistTagID;
                            staticSiteCompProperty.ComponentID = bellatorDynSiteComponentProp.ComponentID;
                            staticSiteCompProperty.EffectivePlantTime = bellatorDynSiteComponentProp.EffectivePlantTime;
                            staticSiteCompProperty.IsDynamic = true;
                            staticSiteCompProperty.ModeID = bellatorDynSiteComponentProp.ModeID;
                            staticSiteCompProperty.Name = bellatorDynSiteComponentProp.Name;
                            staticSiteCompProperty.PropertyID = bellatorDynSiteComponentProp.PropertyID;
                            staticSiteCompProperty.Type = bellatorDynSiteComponentProp.Type;

                            bellatorSiteCompPppties.Add(staticSiteCompProperty);
                        }
                        // Dynamic mappings of this component are copied into new static mapping
                        // objects marked IsDynamic. The grid shows and edits these copies, and
                        // Save maps them back to dynamic objects through MappingId.
                        foreach (BELLATORDynamicHistPropCompPropMapping  dynHistPropMap in BELLATORDynamicModel.DynamicHistPropCompPropMappings)
                        {
                            if (dynHistPropMap.ComponentID == bellatorSiteComponent.SiteComponentID)
                            {
                                // Keeps an edit from turning an old mapping into a new one: on edit everything saves as a new object, and the old object's key does not match the new mapping.
                                if (dynHistPropMap.GroupPropertyValID != null && dynHistPropMap.GroupPropertyValID != "")
                                {
                                    // The key rewrite runs on the dynamic object before it is
                                    // copied, so the copy receives the rewritten
                                    // SiteComponentPropID.
                                    DBOperation tempOpertaion = dynHistPropMap.ObjectState;
                                    dynHistPropMap.SiteComponentPropID = dynHistPropMap.GroupPropertyValID;
                                    dynHistPropMap.ObjectState = tempOpertaion;
                                }
                                BELLATORHistPropCompPropMapping histPropMapping = new BELLATORHistPropCompPropMapping();
                                histPropMapping.ComponentID = dynHistPropMap.ComponentID;
                                histPropMapping.ComponentPropertyName = dynHistPropMap.ComponentPropertyName;
                                histPropMapping.EffectivePlantTime = dynHistPropMap.EffectivePlantTime;
                                histPropMapping.GroupPropertyID = dynHistPropMap.GroupPropertyID;
                                histPropMapping.GroupPropertyValID = dynHistPropMap.GroupPropertyValID;
                                histPropMapping.HistPropID = dynHistPropMap.HistPropID;
                                histPropMapping.HistTag = dynHistPropMap.HistTag;
                                histPropMapping.LookUpPropertiesID = dynHistPropMap.LookUpPropertiesID;
                                histPropMapping.LookupQualifierID = dynHistPropMap.LookupQualifierID;
                                histPropMapping.MappingId = dynHistPropMap.MappingId;
                                histPropMapping.SiteComponentPropID = dynHistPropMap.SiteComponentPropID;
                                histPropMapping.SiteComponentPropValID = dynHistPropMap.SiteComponentPropValID;
                                histPropMapping.IsDynamic = true;
                                bellatorHistMappingForProperty.Add(histPropMapping);
                            }
                        }
                        
                    }
                    // Properties and HisMaps are replaced on the component object itself. The Map
                    // methods then add new mappings to HisMaps, which is the same collection that
                    // is bound to the grid and stored in histPropMappings.
                    bellatorSiteComponent.Properties = bellatorSiteCompPppties;
                    bellatorSiteComponent.HisMaps = bellatorHistMappingForProperty;

                    // SiteComponent Properties
                    foreach (BELLATORSiteComponentProperty bellatorSiteCompProperty11 in bellatorSiteComponent.Properties)
                    {

                        // Row building matches the property branch, except that group rows are
                        // named with the property name in front. For example, property "Pump",
                        // attribute "Flow" and no qualifier give "Pump / Flow" followed by the
                        // data array message.
                        if (bellatorSiteCompProperty11.Type == "1")
                        {
                            if (bellatorSiteCompProperty11.ModeID)	//Display only of mode election simple case
                            {
                                bellatorPlantItemProperty = new BELLATORPlantItemProperty();
                                bellatorPlantItemProperty.ID = bellatorSiteCompProperty11.ID;
                                bellatorPlantItemProperty.PropertyID = bellatorSiteCompProperty11.ID;
                                bellatorPlantItemProperty.Name = bellatorSiteCompProperty11.Name;
                                bellatorPlantItemProperty.Description = bellatorSiteCompProperty11.Description;
                                bellatorPlantItemProperties.Add(bellatorPlantItemProperty);
                                bellatorPlantItemProperty.ObjectState = DBOperation.unchanged;
                                bellatorPlantItemProperty = null;
                            }
                        }
                       
                        bellatorSiteGroupProps = _siteCompGroupedProperties.GetSiteCompGroupPropFromSiteCompPropID(bellatorSiteCompProperty11.ID);
                        
                        foreach (BELLATORSiteComponentGroupProperty siteCompGrpObj in bellatorSiteGroupProps)
                        {
                            if (siteCompGrpObj.SiteComponentPropID != bellatorSiteCompProperty11.ID)
                                continue;
                            
                            List<IPropertyValue> valQual = _siteGroupPropertyQualifierValues.GetGroupQualifierValuesFromGroupPropID(siteCompGrpObj.GroupPropertyID);
                            if (valQual != null)
                            {
                                foreach (IPropertyValue val in valQual)
                                {
                                    BELLATORSiteGroupPropertyQualifierValue qval;
                                    qval = val as BELLATORSiteGroupPropertyQualifierValue;
                                    string mode = "";
                                    mode = qval.ModeID == null ? "" : qval.ModeID.ToString(SymConverter.Culture);
                                    if (mode == "1")	//Display only of mode election simple case
                                    {
                                        string modeName = "";
                                        if (qval.QualifierID != null && qval.QualifierID != "")
                                        {
                                            modeName = bellatorSiteCompProperty11.Name + " / " + siteCompGrpObj.AttributeName + " / " + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qval.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");
                                        }
                                        else
                                        {
                                            modeName = bellatorSiteCompProperty11.Name + " / " + siteCompGrpObj.AttributeName + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                            
                                        }
                                        bellatorPlantItemProperty = new BELLATORPlantItemProperty();
                                        bellatorPlantItemProperty.ID = qval.SiteGroupPropertyQualifierValueID;
                                        bellatorPlantItemProperty.PropertyID = siteCompGrpObj.SiteComponentPropID;
                                        bellatorPlantItemProperty.GroupPropertyID = siteCompGrpObj.GroupPropertyID;
                                        bellatorPlantItemProperty.SiteGroupPropertyQualifierValueID= qval.SiteGroupPropertyQualifierValueID; 
                                        bellatorPlantItemProperty.Name = modeName;
                                        bellatorPlantItemProperty.Description = siteCompGrpObj.AttributeDescription;
                                        bellatorPlantItemProperty.LookupQualifierID = qval.LookUpQualifierID;
                                        bellatorPlantItemProperty.LookupPropertiesID = qval.LookUpPropertiesID;


                                        bellatorPlantItemProperties.Add(bellatorPlantItemProperty);
                                        bellatorPlantItemProperty.ObjectState = DBOperation.unchanged;
                                        bellatorPlantItemProperty = null;
                                    }

                                }
                            }      
                        }
                    }
                    // Component captions add the equipment tag in brackets after the component
                    // name, ahead of the record count placeholder.
                    gridComponentProperties.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES_FOR") + bellatorSiteComponent.Name + ", [ " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EQUIP_TAG") + bellatorSiteComponent.EquipmentTag + "] : {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                    gridComponentHistMapping.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HIST_MAPPING_FOR") + bellatorSiteComponent.Name + ", [ " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EQUIP_TAG") + bellatorSiteComponent.EquipmentTag + "] : {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                }
  
               
                gridComponentProperties.DataSource = null;
                gridComponentProperties.DataSource = bellatorPlantItemProperties;

                // Grouping is cleared and remembered in wasGrouped exactly as in the property
                // branch before the mapping list is rebound.
                gridComponentHistMapping.TableDescriptor.Relations.Clear();
                gridComponentHistMapping.TableDescriptor.RelationChildColumns.Clear();
                if (gridComponentHistMapping.TableDescriptor.GroupedColumns.Count > 0) wasGrouped = true;
                gridComponentHistMapping.TableDescriptor.GroupedColumns.Clear();

                gridComponentHistMapping.DataSource = null;
                gridComponentHistMapping.DataSource = bellatorHistMappingForProperty;

                // histPropMappings and the component's HisMaps now point at the same collection,
                // so a mapping added through either name shows up in Save's change set.
                histPropMappings = bellatorHistMappingForProperty;
                // The same lookup hookup as in the property branch: the attribute column's combo
                // receives this component's rows.
                for (int i = 0; i < gridComponentHistMapping.TableDescriptor.Columns.Count; i++)
                {
                    if (gridComponentHistMapping.TableDescriptor.Columns[i].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
                    {
                        GridTableCellStyleInfo cellStyleInfo = gridComponentHistMapping.TableDescriptor.Columns[i].Appearance.AnyRecordFieldCell;
                        cellStyleInfo.DataSource = bellatorPlantItemProperties;
                        break;
                    }
                }				
            }
            #endregion
            else
            {
                // Unbinds the attribute and mapping grids and resets both captions to the bare
                // record count.
                gridComponentProperties.DataSource = null;
                gridComponentProperties.TopLevelGroupOptions.CaptionText = " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                gridComponentHistMapping.TopLevelGroupOptions.CaptionText = " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

                gridComponentHistMapping.TableDescriptor.Relations.Clear();
                gridComponentHistMapping.TableDescriptor.RelationChildColumns.Clear();
                if (gridComponentHistMapping.TableDescriptor.GroupedColumns.Count > 0) wasGrouped = true;
                gridComponentHistMapping.TableDescriptor.GroupedColumns.Clear();

                gridComponentHistMapping.DataSource = null;

            }

            // Keep a summary row on the top of the Table
            GridSummaryColumnDescriptor summary = new GridSummaryColumnDescriptor ();
            // A custom summary named "Name" over SiteComponentPropID backs the "{Row 0.Name}"
            // placeholder in the child group caption set below. The summary row name "Row 0" and
            // the column name "Name" must match that caption text.
            summary.Name = "Name";
            summary.DataMember = "SiteComponentPropID";
            summary.DisplayColumn = "SiteComponentPropID";
            summary.Format = "{Name}";
            summary.SummaryType = Syncfusion.Grouping.SummaryType.Custom;
            // Summary rows are cleared before the add, so repeated selections do not pile up
            // copies of "Row 0".
            gridComponentHistMapping.TableDescriptor.SummaryRows.Clear();
            gridComponentHistMapping.TableDescriptor.SummaryRows.Add (new GridSummaryRowDescriptor ("Row 0","Name",summary));
            
            // Ensure that the Summary Row does not get visualized in a GroupCaption
            gridComponentHistMapping.TableDescriptor.SummaryRows["Row 0"].Visible = false;
            
            // Re-customize the summary rows
            this.gridComponentHistMapping.QueryCustomSummary -= new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryCustomSummaryEventHandler(this.gridComponentHistMapping_QueryCustomSummary);
            // The handler is removed before it is added, which keeps a single subscription even
            // though this code runs on every selection.
            this.gridComponentHistMapping.QueryCustomSummary += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryCustomSummaryEventHandler(this.gridComponentHistMapping_QueryCustomSummary);

            // Restore the grouping by the summary column
            if (wasGrouped)
                this.gridComponentHistMapping.TableDescriptor.GroupedColumns.Add ("SiteComponentPropID");
            
            // Customize the child group options
            gridComponentHistMapping.ChildGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + "-{Row 0.Name}: {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");


            // The cursor returns to normal once both grids are bound and configured.
            this.Cursor = Cursors.Default;
        }


        #endregion

        /// <summary>
        /// Expanding new child groups on creation makes a newly added mapping visible when the grid
        /// is grouped by attribute. The option chosen here decides between allowing several
        /// mappings per attribute, told apart by EffectivePlantTime, and keeping one mapping per
        /// attribute with an overwrite prompt.
        /// </summary>
        private void Map_Click(object sender, EventArgs e)
        {
            gridComponentHistMapping.ChildGroupOptions.IsExpandedInitialValue = true;

            if (!_lrrapp.GetOptions().EnablePET)
                MappingWithoutPET();
            else
                MappingWithPET();
        }

        /// <summary>
        /// Builds a new mapping from the current attribute row and the current historian tag row
        /// and always appends it, so one attribute can collect several mappings that differ by
        /// EffectivePlantTime. Nothing happens when the tree handler has set neither selection
        /// field, when reading the current rows throws, or when either grid has no current row of
        /// the expected type.
        /// </summary>
        private void MappingWithPET()
        {
            if ((selectedSiteComponent == null) && (selectedSiteComponentPpty == null))
                return;

            BELLATORHistData histData = null;
            BELLATORPlantItemProperty bellatorPlantItem = null;
            try
            {
                // The current row of each grid's binding is used, not the highlighted selection.
                // The as-cast yields null for any other object, which the check below turns into
                // doing nothing.
                histData = gridHistTags.CurrencyManager.Current as BELLATORHistData;
                bellatorPlantItem = gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
                
            }
            catch (Exception ex)
            {
                MessageLogger.Logger.LogMessage(this.GetType(), "MappingWithPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERR);
                return;
            }

            if ((histData != null) && (bellatorPlantItem != null))
            {
                try
                {
                    BELLATORHistPropCompPropMapping lrrhistPropComPropMap = new BELLATORHistPropCompPropMapping();
                    lrrhistPropComPropMap.ComponentPropertyName = bellatorPlantItem.Name;
                    lrrhistPropComPropMap.SiteComponentPropID = bellatorPlantItem.ID;
                    // The first mode "1" property value with a non-empty SiteComponentPropertyID
                    // supplies SiteComponentPropValID. When the lookup returns null or no value
                    // matches, the field keeps its default, and Save later blanks
                    // SiteComponentPropID for such a mapping.
                    List<IPropertyValue> propvals = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(bellatorPlantItem.ID);
                    if (propvals != null)
                    {
                        for (int i = 0; i < propvals.Count; i++)
                        {
                            BELLATORSiteComponentPropertyValue prop = propvals[i] as BELLATORSiteComponentPropertyValue;
                            if (prop.ModeID == "1" && prop.SiteComponentPropertyID != "" && prop.SiteComponentPropertyID != null)
                            {
                                lrrhistPropComPropMap.SiteComponentPropValID = prop.ID;
                                break;
                            }
                        }
                    }
                    lrrhistPropComPropMap.GroupPropertyID = bellatorPlantItem.GroupPropertyID;

                    // A non-empty SiteGroupPropertyQualifierValueID marks a group row. Only then
                    // are the group value ID and the two lookup IDs copied, so simple mappings
                    // leave those fields unset.
                    string val = bellatorPlantItem.SiteGroupPropertyQualifierValueID == null ? "" : bellatorPlantItem.SiteGroupPropertyQualifierValueID;
                    string LookupQualifierID = bellatorPlantItem.LookupQualifierID;
                    string LookupPropertiesID = bellatorPlantItem.LookupPropertiesID;
                    if (val != "")
                    {
                        lrrhistPropComPropMap.GroupPropertyValID = val;
                        lrrhistPropComPropMap.LookupQualifierID = LookupQualifierID;
                        lrrhistPropComPropMap.LookUpPropertiesID = LookupPropertiesID;
                    }
                    lrrhistPropComPropMap.HistPropID = histData.HistTagUID;
                    // DateTime(1,1,1) is DateTime.MinValue. The calendar drop-down handlers treat
                    // this value as no time chosen yet and open the calendar on the current date.
                    lrrhistPropComPropMap.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                    lrrhistPropComPropMap.HistTag = histData.HistTag;
                    // ComponentID comes from the selected component when there is one, and
                    // otherwise from the selected property's own ComponentID.
                    if (selectedSiteComponent != null)
                    {
                        lrrhistPropComPropMap.ComponentID = selectedSiteComponent.SiteComponentID;
                    }
                    else
                    {
                        lrrhistPropComPropMap.ComponentID = selectedSiteComponentPpty.ComponentID;
                    }

                    // The grid is unbound while the new mapping is added and rebound afterwards to
                    // the list it was added to, so the grid rebuilds its rows from the updated
                    // list.
                    gridComponentHistMapping.DataSource = null;
                    //Selected Mapping Site Component needs to be Updated.
                    if (selectedSiteComponent != null)
                    {
                        selectedSiteComponent.HisMaps.Add(lrrhistPropComPropMap);
                    }
                    else
                    {
                        histPropMappings.Add(lrrhistPropComPropMap);
                    }

                    // For dynamic selections the mapping is flagged IsDynamic, and a dynamic copy
                    // with the same keys, tag, time and lookup IDs is added to the dynamic model's
                    // mapping list.
                    if (selectedSiteComponent != null)
                    {
                        if (selectedSiteComponent.IsDynamic)
                        {
                            lrrhistPropComPropMap.IsDynamic = true;
                            BELLATORDynamicHistPropCompPropMapping newDynHistPropMapping = new BELLATORDynamicHistPropCompPropMapping();
                            newDynHistPropMapping.HistPropID = lrrhistPropComPropMap.HistPropID;
                            newDynHistPropMapping.HistTag = lrrhistPropComPropMap.HistTag;
                            newDynHistPropMapping.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                            newDynHistPropMapping.SiteComponentPropValID = lrrhistPropComPropMap.SiteComponentPropValID;							
                            newDynHistPropMapping.ComponentID = lrrhistPropComPropMap.ComponentID;
                            newDynHistPropMapping.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;							
                            newDynHistPropMapping.GroupPropertyID = lrrhistPropComPropMap.GroupPropertyID;
                            newDynHistPropMapping.GroupPropertyValID = lrrhistPropComPropMap.GroupPropertyValID;

                            newDynHistPropMapping.LookupQualifierID = lrrhistPropComPropMap.LookupQualifierID;
                            newDynHistPropMapping.EffectivePlantTime = lrrhistPropComPropMap.EffectivePlantTime;
                            newDynHistPropMapping.LookUpPropertiesID = lrrhistPropComPropMap.LookUpPropertiesID;
                            BELLATORDynamicModel.DynamicHistPropCompPropMappings.Add(newDynHistPropMapping);
                        }
                    }
                    else if (selectedSiteComponentPpty != null)
                    {
                        if (selectedSiteComponentPpty.IsDynamic)
                        {
                            lrrhistPropComPropMap.IsDynamic = true;
                            BELLATORDynamicHistPropCompPropMapping newDynHistPropMapping = new BELLATORDynamicHistPropCompPropMapping();
                            newDynHistPropMapping.HistPropID = lrrhistPropComPropMap.HistPropID;
                            newDynHistPropMapping.HistTag = lrrhistPropComPropMap.HistTag;
                            newDynHistPropMapping.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                            newDynHistPropMapping.SiteComponentPropValID = lrrhistPropComPropMap.SiteComponentPropValID;							
                            newDynHistPropMapping.ComponentID = lrrhistPropComPropMap.ComponentID;
                            newDynHistPropMapping.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;
                            newDynHistPropMapping.GroupPropertyID = lrrhistPropComPropMap.GroupPropertyID;
                            newDynHistPropMapping.GroupPropertyValID = lrrhistPropComPropMap.GroupPropertyValID;

                            newDynHistPropMapping.LookupQualifierID = lrrhistPropComPropMap.LookupQualifierID;
                            newDynHistPropMapping.EffectivePlantTime = lrrhistPropComPropMap.EffectivePlantTime;
                            newDynHistPropMapping.LookUpPropertiesID = lrrhistPropComPropMap.LookUpPropertiesID;
                            BELLATORDynamicModel.DynamicHistPropCompPropMappings.Add(newDynHistPropMapping);
                        }
                    }
                    // The mapping also joins the global model list. The tree handler reads that
                    // list on later selections, and the validating handler searches it for
                    // clashing plant times.
                    BELLATORModel.HistPropMaps.Add(lrrhistPropComPropMap);

                    if (selectedSiteComponent != null)
                    {
                        gridComponentHistMapping.DataSource = selectedSiteComponent.HisMaps;
                    }
                    else
                    {
                        gridComponentHistMapping.DataSource = histPropMappings;
                    }
                    gridComponentHistMapping.Refresh();
                    // The new record is selected by its MappingId after Refresh, so the rebound
                    // rows exist when the search runs.
                    SetFoucsOnLastMappingRecord(lrrhistPropComPropMap.MappingId);
                    // The mapping is marked persistent and fresh only after it sits in every list.
                    // Save treats fresh static mappings as new and raises tag importance for them.
                    lrrhistPropComPropMap.IsPersistent = true;
                    lrrhistPropComPropMap.ObjectState = DBOperation.fresh;
                    // Registers the mapping under this screen's name in the shared changed-record
                    // list.
                    checkForUpdate(lrrhistPropComPropMap);
                }
                catch (Exception ex)
                {
                    // Any failure while building or adding the mapping is logged, and the screen
                    // stays as it was at the point of failure.
                    MessageLogger.Logger.LogMessage(this.GetType(), "MappingWithPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERR);
                }
            }

        }

        /// <summary>
        /// Builds the mapping exactly as MappingWithPET does, but keeps at most one mapping per
        /// attribute in the shown list. If a mapping with the same SiteComponentPropID exists, the
        /// user is asked whether to overwrite it: Yes rewrites the shown object and the matching
        /// model object in place, and No leaves everything unchanged. Without a match the new
        /// mapping is appended exactly as in MappingWithPET.
        /// </summary>
        private void MappingWithoutPET()
        {
            if ((selectedSiteComponent == null) && (selectedSiteComponentPpty == null))
                return;

            BELLATORHistData histData = null;            
            BELLATORPlantItemProperty bellatorPlantItem = null;
            try
            {
                histData = gridHistTags.CurrencyManager.Current as BELLATORHistData;
                bellatorPlantItem = gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            }
            catch (Exception ex)
            {
                MessageLogger.Logger.LogMessage(this.GetType(), "MappingWithoutPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERR);
                return;
            }

            if ((histData != null) && (bellatorPlantItem != null))
            {
                try
                {
                    BELLATORHistPropCompPropMapping lrrhistPropComPropMap = new BELLATORHistPropCompPropMapping();
                    lrrhistPropComPropMap.ComponentPropertyName = bellatorPlantItem.Name;
                    lrrhistPropComPropMap.SiteComponentPropID = bellatorPlantItem.ID;
                    List<IPropertyValue> propvals = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(bellatorPlantItem.ID);
                    if (propvals != null)
                    {
                        for (int i = 0; i < propvals.Count; i++)
                        {
                            BELLATORSiteComponentPropertyValue prop = propvals[i] as BELLATORSiteComponentPropertyValue;
                            if (prop.ModeID == "1" && prop.SiteComponentPropertyID != "" && prop.SiteComponentPropertyID != null)
                            {
                                lrrhistPropComPropMap.SiteComponentPropValID = prop.ID;
                                break;
                            }
                        }
                    }
                    lrrhistPropComPropMap.GroupPropertyID = bellatorPlantItem.GroupPropertyID;

                    string val = bellatorPlantItem.SiteGroupPropertyQualifierValueID == null ? "" : bellatorPlantItem.SiteGroupPropertyQualifierValueID;
                    string LookupQualifierID = bellatorPlantItem.LookupQualifierID;
                    string LookupPropertiesID = bellatorPlantItem.LookupPropertiesID;
                    if (val != "")
                    {
                        lrrhistPropComPropMap.GroupPropertyValID = val;
                        lrrhistPropComPropMap.LookupQualifierID = LookupQualifierID;
                        lrrhistPropComPropMap.LookUpPropertiesID = LookupPropertiesID;
                    }
                    lrrhistPropComPropMap.HistPropID = histData.HistTagUID;
                    lrrhistPropComPropMap.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                    lrrhistPropComPropMap.HistTag = histData.HistTag;
                    if (selectedSiteComponent != null)
                    {
                        lrrhistPropComPropMap.ComponentID = selectedSiteComponent.SiteComponentID;
                    }
                    else
                    {
                        lrrhistPropComPropMap.ComponentID = selectedSiteComponentPpty.ComponentID;
                    }

                    // The duplicate search covers only the list shown for the current selection,
                    // not the whole model, and stops at the first match.
                    bool isfound = false;
                    BELLATORHistPropCompPropMapping tmpMap = null;

                    if (selectedSiteComponent != null)
                    {
                        foreach (BELLATORHistPropCompPropMapping tempMap in selectedSiteComponent.HisMaps)
                        {
                            if (tempMap.SiteComponentPropID == lrrhistPropComPropMap.SiteComponentPropID)
                            {
                                tmpMap = tempMap;
                                isfound = true;
                                break;
                            }
                        }
                    }
                    else if (selectedSiteComponentPpty != null)
                    {
                        foreach (BELLATORHistPropCompPropMapping tempMap in histPropMappings)
                        {
                            if (tempMap.SiteComponentPropID == lrrhistPropComPropMap.SiteComponentPropID)
                            {
                                tmpMap = tempMap;
                                isfound = true;
                                break;
                            }
                        }
                    }
                    if (isfound)
                    {
                        DialogResult result = BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // Only key, name, tag, time and component fields are overwritten; the
                            // group and lookup IDs keep their old values.
                            tmpMap.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                            tmpMap.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;
                            tmpMap.HistPropID = lrrhistPropComPropMap.HistPropID;
                            tmpMap.HistTag = lrrhistPropComPropMap.HistTag;
                            // The plant time is reset to the unset value, so an overwritten
                            // mapping again opens its calendar on the current date.
                            tmpMap.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                            if (selectedSiteComponent != null)
                            {
                                tmpMap.ComponentID = selectedSiteComponent.SiteComponentID;
                            }
                            else
                            {
                                tmpMap.ComponentID = selectedSiteComponentPpty.ComponentID;
                            }
                            // The model copy is looked up by group value ID for group rows and by
                            // SiteComponentPropID otherwise, the same way the key was stored when
                            // the mapping was built.
                            BELLATORHistPropCompPropMapping histMap1 = null;
                            if (val != "")
                            {
                                histMap1 = BELLATORModel.HistPropMaps.GetHistMapObjFromGrpValID(lrrhistPropComPropMap.GroupPropertyValID);
                            }
                            else
                            {
                                histMap1 = BELLATORModel.HistPropMaps.GetHistMapObjFromValID(lrrhistPropComPropMap.SiteComponentPropID);
                            }
                            // The model object is updated field by field with the same values as
                            // the shown object.
                            histMap1.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                            histMap1.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;
                            histMap1.HistPropID = lrrhistPropComPropMap.HistPropID;
                            histMap1.HistTag = lrrhistPropComPropMap.HistTag;
                            histMap1.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);

                            if (selectedSiteComponent != null)
                            {
                                histMap1.ComponentID = selectedSiteComponent.SiteComponentID;
                            }
                            else
                            {
                                histMap1.ComponentID = selectedSiteComponentPpty.ComponentID;
                            }
                            // A redraw is enough here because no object was added to the bound
                            // list; only field values changed.
                            gridComponentHistMapping.Refresh();
                            SetFoucsOnLastMappingRecord(histMap1.MappingId);
                            checkForUpdate(lrrhistPropComPropMap);
                        }
                    }
                    else
                    {
                        // No existing mapping was found, so the new one is added with the same
                        // unbind, add, rebind, select and register steps as in MappingWithPET.
                        gridComponentHistMapping.DataSource = null;
                        //Selected Mapping Site Component needs to be Updated.
                        if (selectedSiteComponent != null)
                        {
                            selectedSiteComponent.HisMaps.Add(lrrhistPropComPropMap);
                        }
                        else
                        {
                            histPropMappings.Add(lrrhistPropComPropMap);
                        }
                        if (selectedSiteComponent != null)
                        {
                            if (selectedSiteComponent.IsDynamic)
                            {
                                lrrhistPropComPropMap.IsDynamic = true;
                                BELLATORDynamicHistPropCompPropMapping newDynHistPropMapping = new BELLATORDynamicHistPropCompPropMapping();
                                newDynHistPropMapping.HistPropID = lrrhistPropComPropMap.HistPropID;
                                newDynHistPropMapping.HistTag = lrrhistPropComPropMap.HistTag;
                                newDynHistPropMapping.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                                newDynHistPropMapping.SiteComponentPropValID = lrrhistPropComPropMap.SiteComponentPropValID;								
                                newDynHistPropMapping.ComponentID = lrrhistPropComPropMap.ComponentID;
                                newDynHistPropMapping.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;								
                                newDynHistPropMapping.GroupPropertyID = lrrhistPropComPropMap.GroupPropertyID;
                                newDynHistPropMapping.GroupPropertyValID = lrrhistPropComPropMap.GroupPropertyValID;

                                newDynHistPropMapping.LookupQualifierID = lrrhistPropComPropMap.LookupQualifierID;
                                newDynHistPropMapping.EffectivePlantTime = lrrhistPropComPropMap.EffectivePlantTime;
                                newDynHistPropMapping.LookUpPropertiesID = lrrhistPropComPropMap.LookUpPropertiesID;
                                BELLATORDynamicModel.DynamicHistPropCompPropMappings.Add(newDynHistPropMapping);
                            }
                        }
                        else if (selectedSiteComponentPpty != null)
                        {
                            if (selectedSiteComponentPpty.IsDynamic)
                            {
                                lrrhistPropComPropMap.IsDynamic = true;
                                BELLATORDynamicHistPropCompPropMapping newDynHistPropMapping = new BELLATORDynamicHistPropCompPropMapping();
                                newDynHistPropMapping.HistPropID = lrrhistPropComPropMap.HistPropID;
                                newDynHistPropMapping.HistTag = lrrhistPropComPropMap.HistTag;
                                newDynHistPropMapping.SiteComponentPropID = lrrhistPropComPropMap.SiteComponentPropID;
                                newDynHistPropMapping.SiteComponentPropValID = lrrhistPropComPropMap.SiteComponentPropValID;								
                                newDynHistPropMapping.ComponentID = lrrhistPropComPropMap.ComponentID;
                                newDynHistPropMapping.ComponentPropertyName = lrrhistPropComPropMap.ComponentPropertyName;								
                                newDynHistPropMapping.GroupPropertyID = lrrhistPropComPropMap.GroupPropertyID;
                                newDynHistPropMapping.GroupPropertyValID = lrrhistPropComPropMap.GroupPropertyValID;

                                newDynHistPropMapping.LookupQualifierID = lrrhistPropComPropMap.LookupQualifierID;
                                newDynHistPropMapping.EffectivePlantTime = lrrhistPropComPropMap.EffectivePlantTime;
                                newDynHistPropMapping.LookUpPropertiesID = lrrhistPropComPropMap.LookUpPropertiesID;
                                BELLATORDynamicModel.DynamicHistPropCompPropMappings.Add(newDynHistPropMapping);
                            }
                        }
                        BELLATORModel.HistPropMaps.Add(lrrhistPropComPropMap);

                        if (selectedSiteComponent != null)
                        {
                            gridComponentHistMapping.DataSource = selectedSiteComponent.HisMaps;
                        }
                        else
                        {
                            gridComponentHistMapping.DataSource = histPropMappings;
                        }
                        gridComponentHistMapping.Refresh();
                        SetFoucsOnLastMappingRecord(lrrhistPropComPropMap.MappingId);
                        lrrhistPropComPropMap.IsPersistent = true;
                        lrrhistPropComPropMap.ObjectState = DBOperation.fresh;
                        checkForUpdate(lrrhistPropComPropMap);
                    }
                }
                catch (Exception ex)
                {
                    MessageLogger.Logger.LogMessage(this.GetType(),"MappingWithoutPET :"+ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERR);
                }
            }
        }

        /// <summary>
        /// Forwards the click to Save.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Defines the columns of all three grids and binds the historian tag list. Column names
        /// are the localized header strings, and other methods find columns by those same strings,
        /// so a change to a header text affects those lookups too. The attribute and mapping grids
        /// are left unbound; the tree handler binds them.
        /// </summary>
        private void BindGrids()
        {
            _bellatorHist = BELLATORModel.HistDatas;

            // The shared look-and-feel setup runs before the columns are defined, for the
            // attribute grid and the mapping grid.
            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentProperties);
            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentHistMapping);
            
           gridComponentProperties.TableDescriptor.Columns.Clear();
           // The attribute grid shows only Name and Description of the rows that the tree handler
           // builds.
           gridComponentProperties.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "Name");
           gridComponentProperties.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC"), "Description");
            gridComponentProperties.TableOptions.AllowDropDownCell = true;
            gridComponentProperties.TopLevelGroupOptions.CaptionText = " {RecordCount} Items";
            // Both the attribute grid and the tag grid share one tool tip handler, which fills
            // unit and type details on hover.
            gridComponentProperties.TableControl.ActivateToolTip += new Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventHandler(TableControl_ActivateToolTip);
            gridComponentProperties.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridComponentProperties_QueryCellStyleInfo);

            #region Hist Tags Grid Binding

            SyncGridUtilities.InitializeGridLookAndFeel(gridHistTags);
            
            gridHistTags.TableDescriptor.Columns.Clear();
            // The tag grid lists tag, description, comments and interface value; filtering is
            // enabled on the tag and description columns.
            gridHistTags.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag");
            gridHistTags.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC"), "GeneralDesc");
            gridHistTags.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMENTS"), "Comments");
            gridHistTags.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE_UIUOM"), "DisplayInterfaceValue");
            gridHistTags.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;
            gridHistTags.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC")].AllowFilter = true;
            
            gridHistTags.TableControl.ActivateToolTip += new Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventHandler(TableControl_ActivateToolTip);
            gridHistTags.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridHistTags_QueryCellStyleInfo);
            #endregion

            #region Map Grid Binding

            // Configure the columns in the grid
            gridComponentHistMapping.TableDescriptor.Columns.Clear();
            // The attribute column stores SiteComponentPropID and shows it as a read-only combo
            // with Name as display member and ID as value member. The tree handler assigns the
            // attribute rows as its source on each selection.
            gridComponentHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "SiteComponentPropID");
            // The check confirms that the column just added sits at position 0 before its style is
            // changed.
            if (gridComponentHistMapping.TableDescriptor.Columns[0].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                GridTableCellStyleInfo style = gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell;
                style.ShowButtons = GridShowButtons.Show;
                style.ReadOnly = true;
                style.DisplayMember = "Name";
                style.ValueMember = "ID";
                style.AutoSize = true;
            }

            // The tag column stores HistPropID and shows the HistTag of the historian tag whose
            // HistTagUID matches, taken from the same list that feeds the tag grid.
            gridComponentHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistPropID");
            if (gridComponentHistMapping.TableDescriptor.Columns[1].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                GridTableCellStyleInfo style = gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell;
                style.ShowButtons = GridShowButtons.Show;
                style.ReadOnly = true;
                style.DisplayMember = "HistTag";
                style.ValueMember = "HistTagUID";
                style.ReadOnly = true;
                style.DataSource = _bellatorHist;
                style.AutoSize = true;

            }

            #region EffectivePlantTime Cell
            // MonthCalendar
            GridColumnDescriptor column1 = new GridColumnDescriptor();
            // EffectivePlantTime uses a month calendar cell holding DateTime values, shown as
            // month-day-year with a 24-hour time.
            column1.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EFFECTIVEPLANTTIME");
            column1.MappingName = "EffectivePlantTime";
            GridTableCellStyleInfo dtStyle = column1.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.RecordCell);
            dtStyle.CellType = "MonthCalendar";
            dtStyle.CellValueType = DateTime.Now.GetType();
            dtStyle.Format = "MM-dd-yyyy HH:mm:ss";
            gridComponentHistMapping.TableDescriptor.Columns.Add(column1);
            // Editing is allowed on the table, but both combo columns are read-only, so the plant
            // time is the column that can be changed in place. Its edits pass through the
            // validating handler, which rejects clashing times.
            gridComponentHistMapping.TableDescriptor.AllowEdit = true;
            #endregion
            gridHistTags.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ": {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEM"); ;
            
            // AllowRemove lets grid deletes reach gridComponentHistMapping_RecordDeleting, which
            // asks for confirmation.
            gridComponentHistMapping.TableDescriptor.AllowRemove = true;
            gridComponentHistMapping.TopLevelGroupOptions.ShowFilterBar = true;
            gridComponentHistMapping.NestedTableGroupOptions.ShowFilterBar = true;
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME")].AllowFilter = true;
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;

            // Grouping is turned off for the tag and time columns, which leaves the attribute
            // column as the only groupable one of the three.
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowGroupByColumn = false;
            gridComponentHistMapping.TableDescriptor.Columns["EffectivePlantTime"].AllowGroupByColumn = false;
            gridComponentHistMapping.TableDescriptor.SortedColumns.Clear();
            // Sorting by attribute and then by plant time lists the mappings of one attribute
            // together, ordered by their plant time.
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("SiteComponentPropID");
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("EffectivePlantTime");

            // Group caption summary cells are drawn white on orange, which sets the attribute
            // captions apart from record rows.
            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.BackColor = Color.Orange;
            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.TextColor = Color.White;

            // The tag grid is the only grid bound here; it keeps this binding until the next
            // BindGrids call.
            gridHistTags.DataSource = _bellatorHist;

            // The current attribute row is marked with a red selection color, which makes the row
            // picked by the cell click handlers stand out.
            gridComponentProperties.TableOptions.ListBoxSelectionColorOptions= Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.ApplySelectionColor;
            gridComponentProperties.TableOptions.SelectionBackColor=Color.Red;

            #endregion

            // The attribute and mapping grids are unbound, so after a Refresh they stay empty
            // until a node is selected again.
            gridComponentProperties.DataSource = null;
            gridComponentHistMapping.DataSource = null;

            gridComponentHistMapping.Refresh();
            gridComponentProperties.Refresh();
            gridHistTags.Refresh();

            gridHistTags.TableControl.Model.Selections.Clear();
            gridComponentProperties.TableControl.Model.Selections.Clear();
            gridComponentProperties.TableControl.Model.Selections.Clear();
        }

        /// <summary>
        /// Sets each record cell's tip to the header string looked up under "SID_" plus the cell
        /// text plus "_DESC"; for cell text "ABC" the key is "SID_ABC_DESC". Any exception during
        /// the lookup is shown in a message box.
        /// </summary>
        void gridHistTags_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.RecordCell || e.TableCellIdentity.TableCellType == GridTableCellType.AnyRecordFieldCell)
                {
                    string tipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = tipText;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        /// <summary>
        /// Same tip lookup as for the tag grid, applied to the attribute grid's record cells.
        /// </summary>
        void gridComponentProperties_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.RecordCell || e.TableCellIdentity.TableCellType == GridTableCellType.AnyRecordFieldCell)
                {
                    string tipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = tipText;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Rebuilds the whole tree from the database and the model. The levels are component type,
        /// then master component (only masters with site components), then site component, then up
        /// to three category nodes, then property nodes. Each node that stands for a business
        /// object carries that object in its Tag, which the selection, hover and edit handlers rely
        /// on. Layout is suspended while the nodes are rebuilt.
        /// </summary>
        private void PopulateTreeView()
        {
            this.treeViewAdv1.SuspendLayout();
            this.treeViewAdv1.SelectedNodes.Clear();
            this.treeViewAdv1.Nodes.Clear();

            bellatorCompTypes = new BELLATORComponentTypes();

            // Component types are loaded from the database on every call, so Refresh also picks up
            // types added since the screen opened.
            _lrrapp.DBManagerObj.PopulateCollection(bellatorCompTypes, true);

            // Image index 0 is used for type, master and category nodes and index 1 for site
            // component nodes.
            int[] indices = { 0 };
            int[] indicesbench = { 1 };
            BELLATORMasterComponents tmpMcs = BELLATORModel.Model;
            System.Collections.IEnumerator ie;
            ie = bellatorCompTypes.GetEnumerator();
            while (ie.MoveNext())
            {
                BELLATORMasterComponents bellatorMastComps = new BELLATORMasterComponents();
                BELLATORComponentType bellatorCompType = ie.Current as BELLATORComponentType;
                System.Collections.IEnumerator ieMaster;
                ieMaster = tmpMcs.GetEnumerator();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorCompTypeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                bellatorCompTypeNode.Text = bellatorCompType.Name;
                bellatorCompTypeNode.LeftImageIndices = indices;
                while (ieMaster.MoveNext())
                {
                    BELLATORMasterComponent masterComp =  ieMaster.Current as BELLATORMasterComponent;
                    // For each master of this type, the site components are filtered by master ID
                    // and stored on the master object before its node is built.
                    if (bellatorCompType.ID == masterComp.ComponentID)
                    {
                        bellatorCompType.MasterComponentObj = tmpMcs;
                        //Fetch all site components for mater component.
                        masterComp.SiteComponentsObj = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(masterComp.ID);
                        // Masters without site components get no node.
                        if (masterComp.SiteComponentsObj.Count > 0)
                        {
                            Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorMasterCompNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                            bellatorMasterCompNode.Text = masterComp.ComponentName;
                            bellatorMasterCompNode.Tag = masterComp;
                            bellatorMasterCompNode.LeftImageIndices = indices;
                            bellatorCompTypeNode.Nodes.Add(bellatorMasterCompNode);
                            // Children are re-sorted after every add, so each level stays in
                            // ascending text order.
                            bellatorCompTypeNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);
                            
                            foreach (BELLATORSiteComponent bellatorSiteComp in masterComp.SiteComponentsObj)
                            {
                                Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorSiteCompNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                // PlantUnit is turned into a level ID. An empty value or an
                                // unknown level gives the text " Level not defined". For name
                                // "P1", level "L2" and equipment tag "T9" the node text becomes
                                // "P1 [L2 ] [T9]".
                                string strPlantLevel = bellatorSiteComp.PlantUnit== null ? "" : bellatorSiteComp.PlantUnit.ToString(SymConverter.Culture);
                                if (strPlantLevel != "")
                                {
                                    BELLATORLevel withoutchild = BELLATORModel.ChildModel.Levels.getLevelByLevelID(strPlantLevel);
                                    if (withoutchild != null)
                                    {
                                        bellatorSiteCompNode.Text = bellatorSiteComp.Name + " [" + withoutchild.Name + " ]";
                                    }
                                    else
                                        //note Plant Level is deleted.
                                        bellatorSiteCompNode.Text = bellatorSiteComp.Name + " [" + " Level not defined" + " ]";
                                }
                                else
                                {
                                    bellatorSiteCompNode.Text = bellatorSiteComp.Name + " [" + " Level not defined"+ " ]";
                                }
                                bellatorSiteCompNode.Text = bellatorSiteCompNode.Text + " [" + bellatorSiteComp.EquipmentTag + "]";
                                // The Tag stores the component itself; the tree handler, the hover
                                // help text and the edit menu all read it back from here.
                                bellatorSiteCompNode.Tag = bellatorSiteComp;
                                bellatorSiteCompNode.LeftImageIndices = indicesbench;
                                // Components without properties get no category nodes.
                                if (bellatorSiteComp.Properties.Count > 0)
                                {
                                    Syncfusion.Windows.Forms.Tools.TreeNodeAdv gpTreeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                    gpTreeNode.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GP");
                                    gpTreeNode.LeftImageIndices = indices;


                                    Syncfusion.Windows.Forms.Tools.TreeNodeAdv simplePropNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                    simplePropNode.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SIMPLE_PROP");
                                    simplePropNode.LeftImageIndices = indices;

                                    Syncfusion.Windows.Forms.Tools.TreeNodeAdv dataArrayNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                    dataArrayNode.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DATA_ARRYAS");
                                    dataArrayNode.LeftImageIndices = indices;


                                    foreach (BELLATORSiteComponentProperty siteCompProp in bellatorSiteComp.Properties)
                                    {
                                        Syncfusion.Windows.Forms.Tools.TreeNodeAdv siteCompPropNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                        siteCompPropNode.Text = siteCompProp.Name;
                                        siteCompPropNode.Tag = siteCompProp;
                                        // Placement follows the property type: data array types go
                                        // under the data array node, type ID "1" under the simple
                                        // node, and any other known type under the group node.
                                        // Properties with a null Type or an unknown type get no
                                        // node.
                                        if (siteCompProp.Type != null)
                                        {
                                            BELLATORPropertyType bellatorPropertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(siteCompProp.Type);
                                            if (bellatorPropertyType != null)
                                            {
                                                if (bellatorPropertyType.IsDataArray)
                                                {
                                                    dataArrayNode.Nodes.Add(siteCompPropNode);
                                                    dataArrayNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);

                                                }
                                                else if (bellatorPropertyType.ID == "1")
                                                {
                                                    simplePropNode.Nodes.Add(siteCompPropNode);
                                                    simplePropNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);
                                                }
                                                else
                                                {
                                                    gpTreeNode.Nodes.Add(siteCompPropNode);
                                                    gpTreeNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);
                                                }
                                            }
                                        }
                                    }
                                    // Category nodes are attached only when they have children, so
                                    // empty categories never appear.
                                    if (gpTreeNode.Nodes.Count > 0)
                                    {
                                        bellatorSiteCompNode.Nodes.Add(gpTreeNode);
                                    }
                                    if (simplePropNode.Nodes.Count > 0)
                                    {
                                        bellatorSiteCompNode.Nodes.Add(simplePropNode);
                                    }
                                    if (dataArrayNode.Nodes.Count > 0)
                                    {
                                        bellatorSiteCompNode.Nodes.Add(dataArrayNode);
                                    }
                                    bellatorSiteCompNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);
                                }
                                bellatorMasterCompNode.Nodes.Add(bellatorSiteCompNode);
                                bellatorMasterCompNode.Nodes.Sort(System.Windows.Forms.SortOrder.Ascending);

                            }
                        }
                    }
                }
                // bellatorMastComps is a new, empty collection, so this loop adds no nodes.
                bellatorMastComps.SortColumn = "ComponentName";
                bellatorMastComps.Sort();
                //Add unconstructed components.
                System.Collections.IEnumerator ieMasterBench;
                ieMasterBench = bellatorMastComps.GetEnumerator();
                while (ieMasterBench.MoveNext())
                {
                    BELLATORMasterComponent masterComp = ieMasterBench.Current as BELLATORMasterComponent;
                    if (bellatorCompType.ID == masterComp.ComponentID)
                    {
                        Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorMasterCompNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                        bellatorMasterCompNode.Text = masterComp.ComponentName;
                        bellatorMasterCompNode.Tag = masterComp;
                        bellatorMasterCompNode.LeftImageIndices = indices;
                        bellatorCompTypeNode.Nodes.Add(bellatorMasterCompNode);
                    }
                }
              
                // A type node is added to the tree only if it ended up with at least one child.
                if (bellatorCompTypeNode.Nodes.Count > 0)
                {
                    this.treeViewAdv1.Nodes.Add(bellatorCompTypeNode);
                }
            }
            this.treeViewAdv1.ResumeLayout();
        }

        #region Save Methods
        /// <summary>
        /// Registers a mapping in the process-wide changed-record list under this screen's Text. If
        /// one or more entries for this screen exist, the mapping is added to each of them, unless
        /// it is already listed there. Otherwise a new entry is created with the mapping's type
        /// name.
        /// </summary>
        private void checkForUpdate(BELLATORHistPropCompPropMapping lhpcpm)
        {
            string screenText = this.Text;
            try
            {
                if (GridChangedRecordLists.GetInstance().Count > 0)
                {
                    bool typeFound = false;
                    foreach (GridChangedRecord gcr in GridChangedRecordLists.GetInstance())
                    {
                        // Entries are matched on the form's Text, and Contains keeps a mapping
                        // from being listed twice in one entry when Map touches it again.
                        string scrnName = gcr.ScreenName.ToString();
                        if (screenText == scrnName)
                        {
                            typeFound = true;
                            if (gcr.ChangedRecordList != null)
                            {
                                if (!gcr.ChangedRecordList.Contains(lhpcpm))
                                    gcr.ChangedRecordList.Add(lhpcpm);
                            }
                            else
                            {
                                // An entry without a list gets a new one holding just this
                                // mapping.
                                gcr.ChangedRecordList = new ArrayList();
                                gcr.ChangedRecordList.Add(lhpcpm);
                            }
                        }
                    }
                    // No entry for this screen existed among the entries, so one is created and
                    // added.
                    if (typeFound == false)
                    {
                        GridChangedRecord gcr = new GridChangedRecord();
                        gcr.ScreenName = screenText;
                        gcr.DataTypeStored = lhpcpm.GetType().ToString();
                        gcr.ChangedRecordList.Add(lhpcpm);
                        GridChangedRecordLists.GetInstance().Add(gcr);
                    }
                }
                else
                {
                    GridChangedRecord gcr = new GridChangedRecord();
                    gcr.ScreenName = screenText;
                    gcr.DataTypeStored = lhpcpm.GetType().ToString();
                    gcr.ChangedRecordList.Add(lhpcpm);
                    GridChangedRecordLists.GetInstance().Add(gcr);
                }
            }
            catch (Exception ex)
            {
                Debug.Assert(true, ex.Message);
            }
        }

        #endregion

        #region Methods for Searching Nodes

        /// <summary>
        /// Depth-first search in pre-order: each node is tested before its children, and the first
        /// node whose text starts with the given text, ignoring case, is returned. A null
        /// collection returns null. An empty search text matches the first node, which is why the
        /// Find button rejects empty input.
        /// </summary>
        public TreeNodeAdv FindNodeByText(TreeNodeAdvCollection nodeCollection, string text)
        {
            if (nodeCollection == null)
            {
                return null;
            }

            foreach (TreeNodeAdv node in nodeCollection)
            {
                if (node.Text.ToUpper().StartsWith(text.ToUpper()))
                {
                    return node;
                }
                TreeNodeAdv tempNode = FindNodeByText(node.Nodes, text);
                if (tempNode != null)
                {
                    return tempNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the pre-order successor: the first child if there is one, else the next sibling,
        /// else the next sibling of the nearest ancestor that has one. Null is returned after the
        /// last node or for a null input.
        /// </summary>
        public TreeNodeAdv GetNextNode(TreeNodeAdv node)
        {
            if (node != null)
            {
                if (node.HasChildren)
                {
                    return node.Nodes[0];
                }
                else if (node.NextNode != null)
                {
                    return node.NextNode;
                }
                else if (node != null)
                {
                    return GetParentNode(node);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Climbs the ancestors until one has a next sibling and returns that sibling. It returns
        /// null when the climb reaches a node with no parent.
        /// </summary>
        public TreeNodeAdv GetParentNode(TreeNodeAdv node)
        {
            if (node.Parent == null)
            {
                return null;
            }
            if (node.Parent.NextNode == null)
            {
                return GetParentNode(node.Parent);
            }
            else
            {
                return node.Parent.NextNode;
            }
        }
        /// <summary>
        /// Tests the given node and then each following node in pre-order, by recursion, and
        /// returns the first whose text starts with the given text, ignoring case. Returns null
        /// once the walk passes the last node.
        /// </summary>
        public TreeNodeAdv FindNodeByText(TreeNodeAdv node, string text)
        {
            if (node != null)
            {
                if (node.Text.ToUpper().StartsWith(text.ToUpper()))
                {
                    return node;
                }
                node = FindNodeByText(GetNextNode(node), text);

            }
            return node;

        }
        #endregion

        /// <summary>
        /// Last search hit. Null means the next Find starts from the top of the tree; the text box
        /// handler sets it back to null whenever the search text changes.
        /// </summary>
        TreeNodeAdv tempNode;
        private System.Windows.Forms.Label lblMappingName;
        private System.Windows.Forms.ContextMenu contextMenuOverrideMapping;
        private System.Windows.Forms.MenuItem menuItem1;
        /// <summary>
        /// Finds the next node whose text starts with the search text. The first press searches
        /// from the top of the tree; later presses continue after the selected node. For example,
        /// with "pu" the first press may select "Pump A" and the next "PUMP B". When nothing
        /// further matches, a message is shown and the hit is cleared, so the next press starts
        /// over from the top.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            if (txtFind.Text == null || txtFind.Text =="")
            {
                BELLATORMessagBox.ShowMessage("SID_NODATA_SEARCH", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (tempNode == null)
            {
                tempNode = FindNodeByText(treeViewAdv1.Nodes, txtFind.Text);
            }
            else
            {
                // Later searches continue after the selected node, so a node clicked in between
                // becomes the new starting point.
                tempNode = FindNodeByText(GetNextNode(treeViewAdv1.SelectedNode), txtFind.Text);
            }
            if (tempNode != null)
            {
                // The tree is collapsed before the hit is selected and expanded, which leaves only
                // the path to the hit open.
                treeViewAdv1.CollapseAll();
                treeViewAdv1.SelectedNode = tempNode;
                treeViewAdv1.SelectedNode.Expand();
                treeViewAdv1.Focus();
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_ITEM_NOTFOUND", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Click handler of the mapping grid. Clicks in the filter bar are ignored, and some right
        /// clicks open the override menu. Any other click selects, in the attribute grid and the
        /// tag grid, the rows that belong to the current mapping, so the user can see which
        /// attribute and tag it links.
        /// </summary>
        private void gridComponentHistMapping_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            GridCurrentCell currentCell = e.TableControl.CurrentCell;
            GridTableCellStyleInfoIdentity cellIdentity = e.TableControl.Model[currentCell.RowIndex, currentCell.ColIndex].CellIdentity as GridTableCellStyleInfoIdentity;
            if (cellIdentity.TableCellType == GridTableCellType.FilterBarCell)
            {
            }
            else if (e.Inner.MouseEventArgs.Button == MouseButtons.Right && e.Inner.RowIndex > 3 && e.Inner.ColIndex >= 1)
            {
                // Right clicks with a row index above 3 and a column index of 1 or more open the
                // override menu at the mouse position.
                contextMenuOverrideMapping.Show(gridComponentHistMapping, gridComponentHistMapping.PointToClient(Control.MousePosition));
            }
            else
            {
                // Earlier selections in all three grids are cleared, and the current cells of the
                // other two grids are deactivated, before the matching rows are selected.
                gridComponentHistMapping.TableControl.SelectRecords.Clear();
                gridHistTags.TableControl.Selections.Clear();
                gridComponentProperties.TableControl.Selections.Clear();
                gridHistTags.TableControl.CurrentCell.Deactivate(true);
                gridComponentProperties.TableControl.CurrentCell.Deactivate(true);

                BELLATORHistPropCompPropMapping bellatorHistpropMap = gridComponentHistMapping.CurrencyManager.Current as BELLATORHistPropCompPropMapping;

                for (int i = 0; i < gridComponentProperties.Table.Records.Count; i++)
                {
                    BELLATORPlantItemProperty bellatorPlantItem = gridComponentProperties.Table.Records[i].GetData() as BELLATORPlantItemProperty;
                    // Attribute rows are matched by comparing their ID with the mapping's
                    // SiteComponentPropID; for group rows that ID is the qualifier value ID, the
                    // same value the key rewrite stores.
                    if (bellatorHistpropMap.SiteComponentPropID.ToString(SymConverter.Culture) == bellatorPlantItem.ID)
                    {
                        // DisplayElements.IndexOf turns the record's position into the grid row
                        // index, which also counts the caption and header rows shown above the
                        // records.
                        int rowIndex = gridComponentProperties.Table.DisplayElements.IndexOf(gridComponentProperties.Table.Records[i]);
                        gridComponentProperties.TableControl.CurrentCell.Activate(rowIndex, 0);
                        gridComponentProperties.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowIndex), false);
                        gridComponentProperties.Table.Records[i].SetCurrent();
                        gridComponentProperties.Refresh();
                        break;
                    }
                }

                // The tag grid is searched the same way, matching HistTagUID against the mapping's
                // HistPropID, and stops at the first match.
                for (int j = 0; j < gridHistTags.Table.Records.Count; j++)
                {
                    BELLATORHistData lhd = gridHistTags.Table.Records[j].GetData() as BELLATORHistData;
                    if (bellatorHistpropMap.HistPropID == lhd.HistTagUID)
                    {
                        int rowIndex = gridHistTags.Table.DisplayElements.IndexOf(gridHistTags.Table.Records[j]);
                        gridHistTags.TableControl.CurrentCell.Activate(rowIndex, 0);
                        gridHistTags.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowIndex), false);
                        gridHistTags.Table.Records[j].SetCurrent();
                        gridHistTags.Refresh();
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the tree and the grid setup. The tree is cleared, so no node stays selected,
        /// and the attribute and mapping grids stay unbound until the user selects a node.
        /// </summary>
        public void Refresh()
        {
            this.Cursor = Cursors.WaitCursor;
            this.PopulateTreeView();
            this.BindGrids();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each Supports method in this form returns a fixed value with no conditions.
        /// </summary>
        public bool SupportsCopyRecord()
        {
            return true;
        }

        public bool SupportsPasteRecord()
        {
            return true;
        }

        /// <summary>
        /// Doubles each single quote, so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. A null value stays null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Persists the changed mappings of the currently shown selection. Override mappings are
        /// skipped entirely. Dynamic mappings are copied into dynamic mapping objects, marked fresh
        /// when no dynamic object with the same MappingId exists and updated otherwise. Static
        /// mappings are checked against access rights, update tag importance and value derivation,
        /// and are then committed. A "saved" or "nothing saved" message is shown at the end, and
        /// any exception is logged and shown to the user.
        /// </summary>
        public void Save()
        {
            try
            {
                bool saved = false;
                // histPropMappings is null until a tree node that carries a property or a
                // component has been selected. Calling Save before that reaches the catch block
                // below, which logs the error and shows it to the user.
                if (histPropMappings.GetChanges().Count != 0)
                {
                    // The change set is gathered from the shown list, so only mappings from the
                    // current selection are considered.
                    BELLATORHistPropCompPropMappings bellatorChangedHistMap = null;
                    bellatorChangedHistMap = histPropMappings.GetChanges();
                    BELLATORHistPropCompPropMappings bellatorHistMaps = new BELLATORHistPropCompPropMappings();
                    BELLATORHistPropCompPropMappings allowedHistMaps = new BELLATORHistPropCompPropMappings();
                    BELLATORDynamicHistPropCompPropMappings bellatorDynamicHistMaps = new BELLATORDynamicHistPropCompPropMappings();
                    foreach (BELLATORHistPropCompPropMapping bellatorChangedHistMapObj in bellatorChangedHistMap)
                    {
                        // Override mappings are skipped entirely, both for dynamic and for static
                        // commits.
                        if (!bellatorChangedHistMapObj.IsOverride)
                        {
                            if (bellatorChangedHistMapObj.IsDynamic)
                            {
                                // An existing dynamic object is found by MappingId; without one, a
                                // new dynamic object is created and marked fresh.
                                BELLATORDynamicHistPropCompPropMapping dynHistPropMapping = BELLATORDynamicModel.DynamicHistPropCompPropMappings.GetMapObjectByMappingID(bellatorChangedHistMapObj.MappingId);
                                if (dynHistPropMapping == null)
                                {
                                    dynHistPropMapping = new BELLATORDynamicHistPropCompPropMapping();
                                    dynHistPropMapping.ObjectState = DBOperation.fresh;
                                }
                                else
                                {
                                    dynHistPropMapping.ObjectState = DBOperation.updated;
                                }
                                dynHistPropMapping.MappingId = bellatorChangedHistMapObj.MappingId;
                                dynHistPropMapping.HistPropID = bellatorChangedHistMapObj.HistPropID;
                                dynHistPropMapping.GroupPropertyID = bellatorChangedHistMapObj.GroupPropertyID;
                                dynHistPropMapping.GroupPropertyValID = bellatorChangedHistMapObj.GroupPropertyValID;
                                dynHistPropMapping.SiteComponentPropID = bellatorChangedHistMapObj.SiteComponentPropID;
                                dynHistPropMapping.SiteComponentPropValID = bellatorChangedHistMapObj.SiteComponentPropValID;
                                dynHistPropMapping.HistTag = bellatorChangedHistMapObj.HistTag;
                                dynHistPropMapping.ComponentPropertyName = bellatorChangedHistMapObj.ComponentPropertyName;
                                dynHistPropMapping.EffectivePlantTime = bellatorChangedHistMapObj.EffectivePlantTime;
                                dynHistPropMapping.ComponentID = bellatorChangedHistMapObj.ComponentID;
                                dynHistPropMapping.LookupQualifierID = bellatorChangedHistMapObj.LookupQualifierID;
                                dynHistPropMapping.LookUpPropertiesID = bellatorChangedHistMapObj.LookUpPropertiesID;

                                bellatorDynamicHistMaps.Add(dynHistPropMapping);
                            }
                            else
                            {
                                // Static changes, including deleted ones, are collected for the
                                // checks and commits below.
                                bellatorHistMaps.Add(bellatorChangedHistMapObj);
                            }
                        }
                    }
                    // Only static mappings go through this loop. Those that pass the access check
                    // are gathered and committed after it, together with the dynamic collection.
                    if (bellatorHistMaps.Count > 0)
                    {
                        for (int j = 0; j < bellatorHistMaps.Count; j++)
                        {

                            bool deleteState = false;
                            BELLATORHistPropCompPropMapping histMap = bellatorHistMaps[j];

                            // The access check runs once per static mapping, so a refusal message
                            // can appear once for each changed mapping.
                            bool isScreenAvailableToEdit = this.ScreenAvailableForSaving(histMap);
                            // histdata is the model's tag object for the mapping; its
                            // TagImportanceID is updated in memory, and a copy read from the
                            // database is committed.
                            BELLATORHistData histdata = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histMap.HistPropID);

                            // A property is found only when the mapping's SiteComponentPropID and
                            // ComponentID name a real property. Group mappings, whose key was
                            // rewritten to a group value ID, usually find none and take the group
                            // path below.
                            BELLATORSiteComponentProperty lrrscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteComPropObjForPropIDAndCompID(histMap.SiteComponentPropID, histMap.ComponentID);

                            if (isScreenAvailableToEdit == false)
                            {
                                continue;
                            }

                            if (lrrscp != null)
                            {
                                //Update the TagImportance
                                if (histMap.ObjectState == DBOperation.fresh)
                                {
                                    // The master property's ModelInputImportance is parsed as an
                                    // integer. If the tag's importance also parses and the master
                                    // value is smaller, it replaces the tag's value; if the tag's
                                    // value does not parse, the master value always replaces it.
                                    // For example, master "2" and tag "3" give "2", while master
                                    // "3" and tag "2" keep "2".
                                    BELLATORMasterProperty bellatorMastProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lrrscp.PropertyID);
                                    if (bellatorMastProp.ModelInputImportance != null)
                                    {
                                        int sessionPropImportance, histPropImportance;
                                        if (int.TryParse(bellatorMastProp.ModelInputImportance, out sessionPropImportance))
                                        {
                                            if (int.TryParse(histdata.TagImportanceID, out histPropImportance))
                                            {
                                                if (sessionPropImportance < histPropImportance)
                                                    histdata.TagImportanceID = bellatorMastProp.ModelInputImportance;
                                            }
                                            else
                                                histdata.TagImportanceID = bellatorMastProp.ModelInputImportance;

                                            // The same rule is applied to a fresh copy read from
                                            // the database by HistTagUID, which is then committed
                                            // as updated, so the stored tag changes as well as the
                                            // cached one.
                                            BELLATORHistData prevHistObject = new BELLATORHistData();
                                            _lrrapp.DBManagerObj.PopulateObject(prevHistObject, typeof(BELLATORHistData), " WHERE HistTagUID='" + EscapeSqlValue(histdata.HistTagUID) + "' ");
                                            if (prevHistObject != null)
                                            {
                                                if (int.TryParse(prevHistObject.TagImportanceID, out histPropImportance))
                                                {
                                                    if (sessionPropImportance < histPropImportance)
                                                        prevHistObject.TagImportanceID = bellatorMastProp.ModelInputImportance;
                                                }
                                                else
                                                    prevHistObject.TagImportanceID = bellatorMastProp.ModelInputImportance;

                                                prevHistObject.ObjectState = DBOperation.updated;
                                                _lrrapp.DBManagerObj.CommitObject(prevHistObject);
                                            }
                                        }
                                    }
                                }

                                // The property's values decide derivation; only the first mode "1"
                                // value is changed in either path below.
                                BELLATORSiteComponentPropertyValues bellatorSiteCompPropertyValS = lrrscp.Values;
                                // On delete, the tag's importance is set to "4" in memory and in
                                // the database, and the property's HistTagID is cleared.
                                if (histMap.ObjectState == DBOperation.deleted)
                                {
                                    histdata.TagImportanceID = "4";
                                    BELLATORHistData prevHistObject = new BELLATORHistData();
                                    _lrrapp.DBManagerObj.PopulateObject(prevHistObject, typeof(BELLATORHistData), " WHERE HistTagUID='" + EscapeSqlValue(histdata.HistTagUID) + "' ");
                                    if (prevHistObject != null)
                                    {
                                        prevHistObject.TagImportanceID = "4";

                                        _lrrapp.DBManagerObj.CommitObject(prevHistObject);
                                    }
                                    lrrscp.HistTagID = "";
                                    foreach (BELLATORSiteComponentPropertyValue lhsv1 in bellatorSiteCompPropertyValS)
                                    {
                                        if (lhsv1.ModeID == "1")
                                        {
                                            if (lhsv1.PropertyValue != null && lhsv1.PropertyValue != "") //Contains Value
                                            {
                                                lhsv1.Derivation = "4"; //Now Type will be Derived.
                                            }
                                            else
                                            {
                                                // A mode "1" value without content gets derivation
                                                // "1".
                                                lhsv1.Derivation = "1";
                                            }
                                            // The mode "2" sibling is always committed when it
                                            // exists, but its derivation changes only when its
                                            // Direction is not "2".
                                            BELLATORSiteComponentPropertyValue lhsv2 = lrrscp.GetValueObjectForPropertyMode("2");
                                            if (lhsv2 != null)
                                            {
                                                if (lhsv2.Direction != "2")
                                                {
                                                    lhsv2.Derivation = "4"; //Now Type will be Derived.
                                                }
                                                _lrrapp.DBManagerObj.CommitObject(lhsv2);
                                            }
                                            _lrrapp.DBManagerObj.CommitObject(lhsv1);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // For a kept mapping, the property points at the tag. The
                                    // first mode "1" value whose Direction is not "2" becomes
                                    // derivation "2" when the tag has neither a formula nor a
                                    // custom formula, and "3" otherwise. Its Direction is set to
                                    // "1". Mode "2" and mode "3" siblings whose Direction is not
                                    // "2" get "11" and "22". lhsv1 and those siblings are
                                    // committed here.
                                    lrrscp.HistTagID = histMap.HistPropID;
                                    foreach (BELLATORSiteComponentPropertyValue lhsv1 in bellatorSiteCompPropertyValS)
                                    {
                                        if (lhsv1.Direction != "2")
                                        {
                                            if (lhsv1.ModeID == "1")
                                            {
                                                if (string.IsNullOrEmpty(histdata.FormulaID) && string.IsNullOrEmpty(histdata.CustomFormulaID))
                                                {
                                                    lhsv1.Derivation = "2";
                                                    lhsv1.Direction = "1";
                                                    foreach (BELLATORSiteComponentPropertyValue lhsv2 in bellatorSiteCompPropertyValS)
                                                    {
                                                        if (lhsv2.Direction != "2")
                                                        {
                                                            if (lhsv2.ModeID == "2")
                                                            {
                                                                lhsv2.Derivation = "11";
                                                            }
                                                            else if (lhsv2.ModeID == "3")
                                                            {
                                                                lhsv2.Derivation = "22";
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    lhsv1.Derivation = "3";
                                                    lhsv1.Direction = "1";
                                                    foreach (BELLATORSiteComponentPropertyValue lhsv2 in bellatorSiteCompPropertyValS)
                                                    {
                                                        if (lhsv2.Direction != "2")
                                                        {
                                                            if (lhsv2.ModeID == "2")
                                                            {
                                                                lhsv2.Derivation = "11";
                                                            }
                                                            else if (lhsv2.ModeID == "3")
                                                            {
                                                                lhsv2.Derivation = "22";
                                                            }
                                                        }
                                                    }
                                                }
                                                _lrrapp.DBManagerObj.CommitObject(lhsv1);
                                                foreach (BELLATORSiteComponentPropertyValue lhsvSibling in bellatorSiteCompPropertyValS)
                                                {
                                                    if (lhsvSibling.Direction != "2" && (lhsvSibling.ModeID == "2" || lhsvSibling.ModeID == "3"))
                                                        _lrrapp.DBManagerObj.CommitObject(lhsvSibling);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The property itself is committed after its values, carrying the
                                // new or cleared HistTagID.
                                _lrrapp.DBManagerObj.CommitObject(lrrscp);
                                saved = true;
                            }
                            else
                            {
                                // Group mappings are resolved through GroupPropertyValID; an empty
                                // value leaves the mapping without any value update here.
                                string siteCmpPropGrpValID = histMap.GroupPropertyValID == null ? "" : histMap.GroupPropertyValID;
                                if (siteCmpPropGrpValID != "")
                                {
                                    BELLATORSiteGroupPropertyQualifierValue lsgpqv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(siteCmpPropGrpValID);

                                    if (lsgpqv != null)
                                    {
                                        // Deleting a group mapping mirrors the property case:
                                        // importance "4" in memory and in the database, HistTagID
                                        // cleared, and for mode "1" the derivation set to "4" with
                                        // content or "1" without, plus the mode "2" sibling.
                                        if (histMap.ObjectState == DBOperation.deleted)
                                        {
                                            histdata.TagImportanceID = "4";
                                            BELLATORHistData prevHistObject = new BELLATORHistData();
                                            _lrrapp.DBManagerObj.PopulateObject(prevHistObject, typeof(BELLATORHistData), " WHERE HistTagUID='" + EscapeSqlValue(histdata.HistTagUID) + "' ");
                                            if (prevHistObject != null)
                                            {
                                                prevHistObject.TagImportanceID = "4";

                                                _lrrapp.DBManagerObj.CommitObject(prevHistObject);
                                            }
                                            lsgpqv.HistTagID = "";
                                            if (lsgpqv.ModeID == "1")
                                            {
                                                if (lsgpqv.PropertyValue != null && lsgpqv.PropertyValue != "")
                                                {
                                                    lsgpqv.Derivation = "4";
                                                }
                                                else
                                                {
                                                    lsgpqv.Derivation = "1";
                                                }
                                                // The mode "2" sibling is found by group property,
                                                // lookup properties, qualifier and mode.
                                                BELLATORSiteGroupPropertyQualifierValue lsgpqv1 = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(lsgpqv.GroupPropertyID, lsgpqv.LookUpPropertiesID, lsgpqv.QualifierID, "2");
                                                if (lsgpqv1 != null)
                                                {
                                                    if (lsgpqv1.Direction != "2")
                                                    {
                                                        lsgpqv1.Derivation = "4"; //Now Type will be Derived.
                                                    }
                                                    _lrrapp.DBManagerObj.CommitObject(lsgpqv1);
                                                }

                                                _lrrapp.DBManagerObj.CommitObject(lsgpqv);

                                            }
                                        }
                                        else
                                        {
                                            // For a kept group mapping, importance comes from the
                                            // master group property found through the group
                                            // property's master ID and lookup properties ID, with
                                            // the same smaller-wins rule as for simple properties.
                                            BELLATORSiteComponentGroupProperty lrrscp1 = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(histMap.GroupPropertyID);

                                            BELLATORGroupProperty lrrscp1mast = BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertyForMasterPropertyIDAndLookUpPropertiesID(lrrscp1.MasterPropID, lrrscp1.LookUpPropertiesID);
                                            if (lrrscp1mast.ModelInputImportance != null)
                                            {
                                                int sessionPropImportance, histPropImportance;
                                                if (int.TryParse(lrrscp1mast.ModelInputImportance, out sessionPropImportance))
                                                {
                                                    if (int.TryParse(histdata.TagImportanceID, out histPropImportance))
                                                    {
                                                        if (sessionPropImportance < histPropImportance)
                                                            histdata.TagImportanceID = lrrscp1mast.ModelInputImportance;
                                                    }
                                                    else
                                                        histdata.TagImportanceID = lrrscp1mast.ModelInputImportance;

                                                    BELLATORHistData prevHistObject = new BELLATORHistData();
                                                    _lrrapp.DBManagerObj.PopulateObject(prevHistObject, typeof(BELLATORHistData), " WHERE HistTagUID='" + EscapeSqlValue(histdata.HistTagUID) + "' ");
                                                    if (prevHistObject != null)
                                                    {
                                                        if (int.TryParse(prevHistObject.TagImportanceID, out histPropImportance))
                                                        {
                                                            if (sessionPropImportance < histPropImportance)
                                                                prevHistObject.TagImportanceID = lrrscp1mast.ModelInputImportance;
                                                        }
                                                        else
                                                            prevHistObject.TagImportanceID = lrrscp1mast.ModelInputImportance;

                                                        prevHistObject.ObjectState = DBOperation.updated;
                                                        _lrrapp.DBManagerObj.CommitObject(prevHistObject);
                                                    }

                                                }
                                            }
                                            // The qualifier value points at the tag. Here only
                                            // FormulaID decides between derivation "2" and "3",
                                            // and only when the value's Direction is not "2".
                                            lsgpqv.HistTagID = histMap.HistPropID;

							           	    if (histdata.FormulaID == "" || histdata.FormulaID == null)
                                            {
								                if (lsgpqv.Direction != "2")
								                {
									                lsgpqv.Derivation = "2";
								                }
							                }
							                else
							                {
								                if (lsgpqv.Direction != "2")
								                {
									                lsgpqv.Derivation = "3";
								                }
							                }
							                // Mode "2" and mode "3" siblings for the same group,
							                // lookup and qualifier get "11" and "22" unless their
							                // Direction is "2".
							                BELLATORSiteGroupPropertyQualifierValue lsgpqv1 = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(lsgpqv.GroupPropertyID, lsgpqv.LookUpPropertiesID, lsgpqv.QualifierID, "2");
							                BELLATORSiteGroupPropertyQualifierValue lsgpqv2 = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(lsgpqv.GroupPropertyID, lsgpqv.LookUpPropertiesID, lsgpqv.QualifierID, "3");
							                if (lsgpqv1 != null)
							                {
								                if (lsgpqv1.Direction != "2")
								                {
									                lsgpqv1.Derivation = "11";			//Type Derived From History Tag.
								                }
							                }
							                if (lsgpqv2 != null)
							                {
								                if (lsgpqv2.Direction != "2")
								                {
									                lsgpqv2.Derivation = "22";			//Type Derived From History Tag.
								                }
							                }
							                _lrrapp.DBManagerObj.CommitObject(lsgpqv1);
							                _lrrapp.DBManagerObj.CommitObject(lsgpqv2);
											saved = true;
                                        }
                                        // The qualifier value itself is committed in both the
                                        // deleted and the kept case.
                                        _lrrapp.DBManagerObj.CommitObject(lsgpqv);
                                        saved = true;
                                    }
                                }
                            }
                            // Mappings that passed the access check are collected for one
                            // collection commit; refused ones skipped this step through the
                            // continue above.
                            if (isScreenAvailableToEdit == true)
                            {
                                if (histMap.ObjectState == DBOperation.deleted)
                                {
                                    // A mapping in the deleted state is dropped from the model's
                                    // mapping list but is still committed through bellatorHistMaps,
                                    // which lets the collection write the delete.
                                    BELLATORModel.HistPropMaps.Remove(histMap);
                                    deleteState = true;
                                }
                                if (!deleteState)
                                {
                                    // Before commit, a mapping keeps only the key set whose value
                                    // ID is filled. With an empty SiteComponentPropValID the
                                    // property key is blanked; with an empty GroupPropertyValID
                                    // the group property ID and both lookup IDs are blanked.
                                    if (histMap.SiteComponentPropValID == "" || histMap.SiteComponentPropValID == null)
                                        histMap.SiteComponentPropID = "";
                                    if (histMap.GroupPropertyValID == null || histMap.GroupPropertyValID == "")
                                    {
                                        histMap.GroupPropertyID = "";
                                        histMap.LookupQualifierID = "";
                                        histMap.LookUpPropertiesID = "";
                                    }
                                }
                                allowedHistMaps.Add(histMap);
                                saved = true;
                            }
                        }
                    }
                    // Static and dynamic mappings are committed as collections after all
                    // per-mapping work, so value and property commits come before the mapping
                    // rows.
                    if (allowedHistMaps.Count > 0)
                        _lrrapp.DBManagerObj.CommitCollection(allowedHistMaps);
                    if (bellatorDynamicHistMaps.Count > 0)
                    {
                        _lrrapp.DBManagerObj.CommitCollection(bellatorDynamicHistMaps);
                        saved = true;
                    }
                }
                // After a save, the qualifier values are refreshed if that collection exists. The
                // application's historian binding receives the change set, which is read before
                // the shown list is refreshed, and then the list itself is refreshed.
                if (saved)
                {
                    if (_bellatorSiteCompGrpQualifierValues != null)
                        _bellatorSiteCompGrpQualifierValues.RefreshCollection();
                    
                    _lrrapp.SetPropertyHistorianBinding(histPropMappings.GetChanges());
                    histPropMappings.RefreshCollection();
                    BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else
                {
                    BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
                }
                // The mapping collection in the data store is reloaded from the database whether
                // or not anything was saved, and the search box is cleared.
                _lrrapp.DBManagerObj.PopulateCollection(_lrrapp.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORHistPropCompPropMappings)), false);

                txtFind.Clear();
            }
            catch (Exception ex)
            {
                Logger.LogMessage(this.GetType(), "Save:"+ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
                MessageBox.Show(this, ex.Message);
            }                           
        }

        /// <summary>
        /// Walks the access control entries whose ID or item name equals the form's Text and
        /// returns false, with an error message, when an entry refuses the change. On an item-name
        /// match, NO_PERMISSION refuses only mappings whose state is not unchanged. Without a
        /// database manager or without entries, saving is allowed.
        /// </summary>
        private bool ScreenAvailableForSaving(BELLATORHistPropCompPropMapping map)
        {
            bool bFound = true;

            AccessControlUIEntities accessContolModelList = new AccessControlUIEntities();

            if (_lrrapp.DBManagerObj != null)
            {
                accessContolModelList = _lrrapp.DBManagerObj.AccessControlManager.GetUIAccessControlModel();
                if (accessContolModelList.Count > 0)
                {
                    System.Collections.IEnumerator iaUACM = accessContolModelList.GetEnumerator();
                    while (iaUACM.MoveNext())
                    {
                        AccessControlUIEntity uientity = (AccessControlUIEntity)iaUACM.Current;
                        UIEntity uiObj = _lrrapp.DBManagerObj.AccessControlModel.UIEntitiesDefined.GetUIEntityFromID(uientity.UIEntitiesID);
                        ACLPermissionAssigned permission;  

                        if (uientity.UIEntitiesID == this.Text.ToString())
                        {
                            permission = getUIEntityPermission(uientity);
                            if (permission == ACLPermissionAssigned.FULL_CONTROL)
                            {
                                MessageBox.Show(" The User " + _lrrapp.LoggedUser + " Does not have any permission for modification of Historian Mapping ", "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                bFound = false;
                            }
                        }
                        else if (uiObj != null && uiObj.ItemName == this.Text.ToString())
                        {
                            permission = getUIEntityPermission(uientity);
                            if (permission == ACLPermissionAssigned.FULL_CONTROL)
                            {
                                MessageBox.Show(" The User " + _lrrapp.LoggedUser + " Does not have any permission for modification of Historian Mapping ", "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                bFound = false;
                            }
                            else if (permission == ACLPermissionAssigned.NO_PERMISSION)
                            {
                                if (map.ObjectState != DBOperation.unchanged)
                                {
                                    MessageBox.Show(" Historian Mapping Screen is Read-Only for " + _lrrapp.LoggedUser, "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    bFound = false;
                                }
                            }
                        }
                    }
                }
            }
            return bFound;
        }


        /// <summary>
        /// An empty permission string yields FULL_CONTROL. Otherwise the access code from
        /// getAccessCode is stored on the entity and checked against NO_ACCESS, ADD_DELETE_UPDATE
        /// and FULL_ACCESS in that order, each matching check overriding the one before, so the
        /// result depends on the enum's flag values.
        /// </summary>
        private ACLPermissionAssigned getUIEntityPermission(AccessControlUIEntity objUIEntity)
        {
            string sAccessPermissions = objUIEntity.AccessPermissions == null ? "" : objUIEntity.AccessPermissions.ToString(SymConverter.Culture);
            if (sAccessPermissions == "")
                return ACLPermissionAssigned.FULL_CONTROL;

            ACLPermissionAssigned fPermission = ACLPermissionAssigned.FULL_CONTROL;
            AccessCode lAccessCode = getAccessCode(sAccessPermissions);
            objUIEntity.AccessPermissionCode = lAccessCode;
            if ((lAccessCode & AccessCode.NO_ACCESS) == AccessCode.NO_ACCESS)
                fPermission = ACLPermissionAssigned.NO_PERMISSION;

            if ((lAccessCode & AccessCode.ADD_DELETE_UPDATE) == AccessCode.ADD_DELETE_UPDATE)
                fPermission = ACLPermissionAssigned.READ_ONLY;

            if ((lAccessCode & AccessCode.FULL_ACCESS) == AccessCode.FULL_ACCESS)
                fPermission = ACLPermissionAssigned.FULL_CONTROL;

            return fPermission;
        }

        /// <summary>
        /// A string without "A" yields FULL_ACCESS. Otherwise the code starts at NO_ACCESS and
        /// gains ADD for "C", UPDATE for "U" and DELETE for "D", in any order; for example "ACU"
        /// gives NO_ACCESS with ADD and UPDATE.
        /// </summary>
        private AccessCode getAccessCode(string sAccessPermissions)
        {
            AccessCode accessPermission = AccessCode.FULL_ACCESS;

            int index = sAccessPermissions.IndexOf("A");
            if (index == -1)
                return AccessCode.FULL_ACCESS;

            accessPermission = AccessCode.NO_ACCESS;
            index = sAccessPermissions.IndexOf("C");
            if (index != -1)
                accessPermission |= AccessCode.ADD;

            index = sAccessPermissions.IndexOf("U");
            if (index != -1)
                accessPermission |= AccessCode.UPDATE;

            index = sAccessPermissions.IndexOf("D");
            if (index != -1)
                accessPermission |= AccessCode.DELETE;

            return accessPermission;
        }

        #region ILRRUIContainer

        /// <summary>
        /// Exports the mapping grid only when its current cell is active; otherwise a localized
        /// error message is shown.
        /// </summary>
        public void Export()
        {
            if (gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel frmPropMapExport = new ExportToExcel(gridComponentHistMapping);
                frmPropMapExport.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this,HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
            
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public void CopyRecord()
        {
        }

        public void PasteRecord()
        {            
        }

        public void CopyMasterProperties()
        {
        }

        public void Paste()
        {
        }

        public void Copy()
        {
        }

        /// <summary>
        /// Prints every grid whose current cell is active, so more than one grid can be printed by
        /// a single call.
        /// </summary>
        public void Print()
        {
            if (gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridComponentHistMapping, false);
            }
            if (gridComponentProperties.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridComponentProperties, false);
            }
            if (gridHistTags.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridHistTags, false);
            }
        }

        /// <summary>
        /// Raising _isDeletePress makes the record-deleting handler ask once. Both flags are reset
        /// afterwards, so the answer does not carry over to later deletes.
        /// </summary>
        public void Delete()
        {
            _isDeletePress = true;
            SyncGridUtilities.DeleteRecords(gridComponentHistMapping);
            _isDeletePress = false;
            _isRecordeDel = false;
        }

        public void ArrangeColumns()
        {
        }

        /// <summary>
        /// Clears record filters in all three grids; sorting and grouping stay as they are.
        /// </summary>
        public void ClearFilter()
        {
            gridComponentHistMapping.TableDescriptor.RecordFilters.Clear();
            gridHistTags.TableDescriptor.RecordFilters.Clear();
            gridComponentProperties.TableDescriptor.RecordFilters.Clear();
        }

        public void ImportToExcel()
        {
        }

        public void RightLevel()
        {
        }

        public void LeftLevel()
        {
        }

        public void UpLevel()
        {
        }

        public void DownLevel()
        {
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsSave()
        {
            return true;
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsDelete()
        {
            return true;
        }

        public bool SupportsPrint()
        {
            return true;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }


        public bool SupportsClearFilter()
        {
            return true;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return true;
        }

        /// <summary>
        /// Pastes the selection into the mapping grid through the shared grid utilities.
        /// </summary>
        public void SelectionPaste()
        {
            SyncGridUtilities.PasteSelection(gridComponentHistMapping);
        }


        public void InsertNewRows()
        {
        }

        public bool SupportsImportToExcel()
        {

            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Click handler of the attribute grid. It selects the first mapping row whose
        /// SiteComponentPropID equals the clicked row's ID and then the tag row of that mapping.
        /// Selections in all grids are cleared on every row that does not match, so when nothing
        /// matches the grids end with no selection.
        /// </summary>
        private void gridComponentProperties_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            gridComponentHistMapping.TableControl.SelectRecords.Clear();
            gridComponentHistMapping.TableControl.Selections.Clear();
            gridHistTags.TableControl.Selections.Clear();
            gridComponentHistMapping.TableControl.CurrentCell.Deactivate(true);
            gridHistTags.TableControl.CurrentCell.Deactivate(true);

   
            BELLATORPlantItemProperty bellatorPlantItem = gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            BELLATORSiteComponent selectedSiteComponent = treeViewAdv1.SelectedNode.Tag as BELLATORSiteComponent;

            for (int i = 0; i < gridComponentHistMapping.Table.Records.Count; i++)
            {
                BELLATORHistPropCompPropMapping bellatorHistpropMap = gridComponentHistMapping.Table.Records[i].GetData() as BELLATORHistPropCompPropMapping;
                if (bellatorHistpropMap.SiteComponentPropID.ToString(SymConverter.Culture) == bellatorPlantItem.ID)
                {
                    // Record index i is turned into row index i + 4; for example the first record
                    // becomes row 4. This fixed offset assumes an ungrouped grid, unlike
                    // DisplayElements.IndexOf in the mapping grid's click handler.
                    gridComponentHistMapping.TableControl.CurrentCell.Activate(i + 4, 0);

                    #region Selecting rows and clearing others
                    gridComponentHistMapping.TableModel.Selections.SelectRange(GridRangeInfo.Row(i + 4), true);
                    gridComponentHistMapping.TableModel.ScrollCellInView(GridRangeInfo.Row(i + 4), GridScrollCurrentCellReason.Any);
                    gridComponentHistMapping.Refresh();
                    for (int j = 0; j < gridHistTags.Table.Records.Count; j++)
                    {
                        BELLATORHistData lhd = gridHistTags.Table.Records[j].GetData() as BELLATORHistData;
                        if (bellatorHistpropMap.HistPropID == lhd.HistTagUID)
                        {
                            // The tag grid is addressed with the record index j directly as row
                            // index here.
                            gridHistTags.TableControl.CurrentCell.Activate(j, 0);
                            gridHistTags.TableModel.Selections.SelectRange(GridRangeInfo.Row(j), false);
                            gridHistTags.Table.Records[j].SetCurrent();
                            gridHistTags.Refresh();
                            break;
                        }
                    }
                    #endregion

                    return;
                }
                else
                {
                    gridHistTags.TableModel.Selections.Clear();
                    gridHistTags.Refresh();
                    gridComponentHistMapping.TableModel.Selections.Clear();
                    gridComponentHistMapping.Refresh();
                    gridComponentProperties.TableModel.Selections.Clear();
                    gridComponentProperties.Refresh();
                }
            }
        }

        /// <summary>
        /// Builds hover help text for site component nodes from Description, PlantUnit and
        /// EquipmentTag, read through reflection. An empty description gives level and tag; an
        /// empty level gives description and tag; an empty tag gives description and level;
        /// otherwise all three are joined with line breaks. Other nodes get empty help text.
        /// </summary>
        private void treeViewAdv1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            TreeNodeAdv tempNode = treeViewAdv1.GetNodeAtPoint(e.X, e.Y);
            if (tempNode != null)
            {
                string text = "";
                int newIndex = tempNode.Index;
                if (newIndex != oldIndex)
                {
                    oldIndex = newIndex;

                    object tag = tempNode.Tag;
                    if (tag == null) return;
                    if (tag.GetType().Name.Equals("BELLATORSiteComponent"))
                    {
                        string tempStr1 = tag.GetType().GetProperty("Description").GetValue(tag, null) == null ? "" : tag.GetType().GetProperty("Description").GetValue(tag, null).ToString();
                        string tempStr2 = tag.GetType().GetProperty("PlantUnit").GetValue(tag, null) == null ? "" : tag.GetType().GetProperty("PlantUnit").GetValue(tag, null).ToString();
                        string tempStr3 = tag.GetType().GetProperty("EquipmentTag").GetValue(tag, null) == null ? "" : tag.GetType().GetProperty("EquipmentTag").GetValue(tag, null).ToString();
                        BELLATORChildModel childModel = BELLATORModel.ChildModel;
                        string StrPlanUnit = "";
                        // PlantUnit is turned into a level name through the child model; an empty
                        // PlantUnit leaves the level text empty.
                        if (tempStr2 != null && tempStr2 != "")
                            StrPlanUnit = childModel.GetPlantLevelName(tempStr2);
                        if (tempStr1 == "")
                            text = StrPlanUnit + " \n " + tempStr3;
                        else if (StrPlanUnit == "")
                            text = tempStr1 + " \n " + tempStr3;
                        else if (tempStr3 == "")
                            text = tempStr1 + " \n " + StrPlanUnit;
                        else
                            text = tempStr1 + " \n " + StrPlanUnit + " \n " + tempStr3;
                    }
                    tempNode.HelpText = text;
                }
            }
        }

        /// <summary>
        /// Changing the search text makes the next Find start over from the top of the tree.
        /// </summary>
        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            tempNode = null;
        }

        /// <summary>
        /// For a site component node, the UI manager opens window 240 with the component's ID as
        /// its only parameter. Nodes of other kinds and nodes without a Tag do nothing.
        /// </summary>
        private void menuEdit_Click(object sender, EventArgs e)
        {
            Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNode = treeViewAdv1.SelectedNode;
            if (treeNode != null)
            {
                object tag = treeNode.Tag;
                if (tag == null) return;

                if (tag.GetType().Name.Equals("BELLATORSiteComponent"))
                {
                    string siteCompID = tag.GetType().GetProperty("SiteComponentID").GetValue(tag, null) == null ? "" : tag.GetType().GetProperty("SiteComponentID").GetValue(tag, null).ToString();
                    ArrayList prmsArray = new ArrayList();
                    prmsArray.Add(siteCompID);
                    _lrrapp.LRRUIManagerObj.ShowWindow(240, prmsArray);
                    SiteComponentEntry frmsiteCompEntry = new SiteComponentEntry(siteCompID);
                }
            }
        }

        /// <summary>
        /// Clears sorting in all three grids through the shared grid utilities.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridComponentHistMapping);
            SyncGridUtilities.ClearSort(gridComponentProperties);
            SyncGridUtilities.ClearSort(gridHistTags);
        }

        public bool SupportsClearSort()
        {
            return true;
        }



        #region UOMType Tool Tip

        /// <summary>
        /// Fills tool tips for the tag grid and the attribute grid from the hovered row. Grid row 3
        /// is read as record 0, so row r maps to record r - 3. Tag rows show model unit, interface
        /// unit and unit type; attribute rows show model unit, unit type and Simple or Group.
        /// </summary>
        private void TableControl_ActivateToolTip(object sender, Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventArgs e)
        {
            string ToolTipText = null; 
            try
            {
                // Only record rows are processed.
                if (e.RowIndex > 2)
                {
                    string strModelUOMName = null;
                    string strUIUOMName = null;
                    string strUOMTypeName = null;
                    string TempStr3 = null;
                    string TempStr4 = null;
                    string TempStr5 = null;

                    // Reset the tool tip text as it changes on mouse over.
                    ((GridStyleInfo)this.gridComponentProperties.TableDescriptor.Appearance.AnyRecordFieldCell).CellTipText = null;
                    ((GridStyleInfo)this.gridHistTags.TableDescriptor.Appearance.AnyRecordFieldCell).CellTipText = null;
                    #region HIST tags Tool Tip Code

                    // The bound check compares r - 2 with the record count; with 5 records, rows 3
                    // through 7 reach records 0 through 4.
                    if (e.RowIndex - 2 <= gridHistTags.Table.Records.Count)
                    {

                        object mapObj = gridHistTags.Table.Records[e.RowIndex - 3].GetData();
                        if (mapObj != null)
                        {
                            string TempStr1 = mapObj.GetType().GetProperty("UOMTypeID").GetValue(mapObj, null) == null ? "" : mapObj.GetType().GetProperty("UOMTypeID").GetValue(mapObj, null).ToString();
                            if (TempStr1 != "")
                            {
                                LRRUOMType bellatorUOMType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(TempStr1);
                                strUOMTypeName = bellatorUOMType.Name;
                            }

                            TempStr3 = mapObj.GetType().GetProperty("ModelUOM").GetValue(mapObj, null) == null ? "" : mapObj.GetType().GetProperty("ModelUOM").GetValue(mapObj, null).ToString();
                            if (TempStr3 != null)
                            {
                                strModelUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(TempStr3);
                            }

                            TempStr4 = mapObj.GetType().GetProperty("InterfaceUnits").GetValue(mapObj, null) == null ? "" : mapObj.GetType().GetProperty("InterfaceUnits").GetValue(mapObj, null).ToString();
                            if (TempStr4 != null)
                            {
                                strUIUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(TempStr4);
                            }

                            // The tag text depends on which names were found: model unit,
                            // interface unit and type when both unit names are present, with
                            // shorter forms when one or both are missing.
                            if (strModelUOMName != "" && strUIUOMName != "" && strUOMTypeName != null)
                                ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + strModelUOMName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UIUOM") + ":" + strUIUOMName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + strUOMTypeName;
                            if (strModelUOMName == "" && strUIUOMName != "" && strUOMTypeName != null)
                                ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UIUOM") + ":" + strUIUOMName + "\n" + strUOMTypeName;
                            if (strModelUOMName == "" && strUIUOMName == "" && strUOMTypeName != null)
                                ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + strUOMTypeName;
                            if (strModelUOMName != null && strUIUOMName == null && strUOMTypeName != null)
                                ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + strModelUOMName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + strUOMTypeName;

                            ((GridStyleInfo)this.gridHistTags.TableDescriptor.Appearance.AnyRecordFieldCell).CellTipText = ToolTipText;
                        }
                    }

                    #endregion

                    #region Site Component Properties Tool Tip Code

                    // Without a bound attribute grid, the attribute part is skipped and only the
                    // tag tip stands.
                    if (gridComponentProperties.DataSource == null)
                    {
                        return;
                    }
                    if (e.RowIndex - 2 <= gridComponentProperties.Table.Records.Count)
                    {

                        object mapObj = gridComponentProperties.Table.Records[e.RowIndex - 3].GetData();
                        if (mapObj != null)
                        {
                            string strID = mapObj.GetType().GetProperty("ID").GetValue(mapObj, null) == null ? "" : mapObj.GetType().GetProperty("ID").GetValue(mapObj, null).ToString();
                            if (strID != "")
                            {
                                BELLATORSiteComponentProperty bellatorSiteComponentProperties = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(strID);
                                // A row whose ID is not a property ID, such as a group row, finds
                                // no property and leaves the attribute tip unchanged.
                                if (bellatorSiteComponentProperties == null) return;
                                if (bellatorSiteComponentProperties.UOM != null && bellatorSiteComponentProperties.UOM.Trim() != "")
                                {
                                    strModelUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(bellatorSiteComponentProperties.UOM);
                                }
                                else
                                {
                                    strModelUOMName = "";
                                }
                                if (bellatorSiteComponentProperties.UOMTypeID != null && bellatorSiteComponentProperties.UOMTypeID.Trim() != "")
                                {
                                    LRRUOMType bellatorUOMType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(bellatorSiteComponentProperties.UOMTypeID);
                                    strUOMTypeName = bellatorUOMType.Name;
                                }
                                else
                                {
                                    strUOMTypeName = "";
                                }

                                TempStr3 = bellatorSiteComponentProperties.Type == null ? "" : bellatorSiteComponentProperties.Type.ToString(SymConverter.Culture);
                                // Type "1" is shown as "Simple"; every other value, including
                                // empty, as "Group".
                                if (TempStr3 == "1")
                                {
                                    TempStr4 = "Simple";
                                }
                                else
                                {
                                    TempStr4 = "Group";
                                }

                                if (strModelUOMName != null && strUOMTypeName != null && TempStr4 != null)
                                    ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + strModelUOMName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + strUOMTypeName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTYTYPE") + ":" + TempStr4;
                                if (strModelUOMName == "" && strUOMTypeName != null && TempStr4 != null)
                                    ToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + strUOMTypeName + "\n" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTYTYPE") + ":" + TempStr4;

                                ((GridStyleInfo)this.gridComponentProperties.TableDescriptor.Appearance.AnyRecordFieldCell).CellTipText = ToolTipText;
                            }
                        }
                    }
                    #endregion                  
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(this.GetType(),"TableControl_ActivateToolTip Event:"+ ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERR);
            }
        }
        #endregion


        #region UOMType Copy Methods

        public void CopyUOMTypes()
        {
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        /// <summary>
        /// Same selection of grids as Print, but each grid is sent to print preview.
        /// </summary>
        public void PrintPreview()
        {
            if (gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridComponentHistMapping, true);
            }
            if (gridComponentProperties.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridComponentProperties, true);
            }
            if (gridHistTags.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrint = new GridGroupingPrint();
                gridPrint.PrintData(gridHistTags, true);
            }
        }

        #endregion

        #region ILRRUIContainer Members


        public void ShowPropertyList()
        {
        }

        public void ShowComponentList()
        {
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Only the summary column named "Name", defined by the tree handler, gets its summary
        /// method from PropertyNameSummary; other summary columns are left as they are.
        /// </summary>
        private void gridComponentHistMapping_QueryCustomSummary(object sender, GridQueryCustomSummaryEventArgs e)
        {
            string propName = e.SummaryColumn.Name;
            if (propName != null)
            {
                if (propName != "Name")
                    return;

                e.SummaryDescriptor.CreateSummaryMethod = new CreateSummaryDelegate(PropertyNameSummary.CreateSummaryMethod);
            }
        }

        #region IMovableContainer Members

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        #endregion

        #region Methods to check for PEAdvisor Left Most Basic Coordinate

        /// <summary>
        /// Rejects an edited plant time when another mapping of the same attribute already has
        /// exactly that time with a different historian tag. The attribute is identified by
        /// SiteComponentPropID, or by group property and group value when that ID is empty. The
        /// search covers the whole model list, and a null edit value is accepted without checks.
        /// </summary>
        private void gridComponentHistMapping_TableControlCurrentCellValidating(object sender, GridTableControlCancelEventArgs e)
        {
            BELLATORHistPropCompPropMapping bellatorMapping = this.gridComponentHistMapping.CurrencyManager.Current as BELLATORHistPropCompPropMapping;
            string selectedSiteCompPropId = bellatorMapping.SiteComponentPropID;
            if (((GridControlBase)e.TableControl).CurrentCell.Renderer.ControlValue == null)
                return;

            DateTime effectivePlantTime = (DateTime)((GridControlBase)e.TableControl).CurrentCell.Renderer.ControlValue;

            BELLATORHistPropCompPropMappings filteredMaps = null;
            if (selectedSiteCompPropId != null && selectedSiteCompPropId.Trim() != "")
            {
				 filteredMaps = BELLATORModel.HistPropMaps.FilterBySiteCompPropID(selectedSiteCompPropId);
            }
            else
            {
				 filteredMaps = BELLATORModel.HistPropMaps.FilterByGroupPropID(bellatorMapping.GroupPropertyID,bellatorMapping.GroupPropertyValID);
            }

            foreach (BELLATORHistPropCompPropMapping map in filteredMaps)
            {
                // Zero ticks of difference means the two times are exactly equal; a record with
                // the same tag and time passes, which includes the record being edited.
                if (map.EffectivePlantTime.Subtract(effectivePlantTime).Ticks == 0)
                {
                    if (map.HistPropID != bellatorMapping.HistPropID)
                    {
                        MessageBox.Show(this, "Cannot have two records with same Plant Effective Time!!");
                        e.TableControl.CurrentCell.RejectChanges();
                        e.Inner.Cancel = true;
						return;
                    }
                }
            }
        }
        #endregion

        #region IGridFormsPageSetup Members

        /// <summary>
        /// Opens page setup on a new print helper, independent of which grid is active.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint gridPrint = new GridGroupingPrint();
            gridPrint.PageSetUp();
        }

        #endregion

        #region IGridFormsUndo Members

        /// <summary>
        /// Rolls back pending changes in the mapping grid, then rebuilds the tree and grids; the
        /// user has to select a node again.
        /// </summary>
        public void Undo()
        {
            SyncGridUtilities.RollBackChanges(gridComponentHistMapping);
			Refresh();
        }

        public bool SupportsPageSetup()
        {
            return true;
        }

        public bool SupportsUndo()
        {
            return true;
        }

        #endregion

        #region IGridFormsQuery Members

        public void OpenCompositeView()
        {
        }

        public void TransposeView()
        {
        }

        #endregion

        #region IGridFormsQuery Members

        public void OpenQuery()
        {
        }

        public void OpenView()
        {
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        #endregion

		/// <summary>
		/// Selects and makes current every record in the mapping grid whose MappingId equals the
		/// given ID; the loop does not stop at the first match.
		/// </summary>
		private void SetFoucsOnLastMappingRecord(string _mappingId)
		{
		
			foreach(Record _rc in gridComponentHistMapping.TableControl.Table.Records )
			{
				BELLATORHistPropCompPropMapping _thisMap = _rc.GetData() as BELLATORHistPropCompPropMapping;
				if (_thisMap != null)
				{
					if (_thisMap.MappingId == _mappingId)
					{
						_rc.SetCurrent();
						_rc.SetSelected(true);
						gridComponentHistMapping.TableControl.Table.SelectedRecords.Add(_rc);
					}
				}			 
			}

		}


        /// <summary>
        /// Remembers that Delete was pressed, so the record-deleting handler asks for confirmation
        /// for keyboard deletes.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Delete-confirmation flags: _isDeletePress means the next deleting event must ask, and
        /// _isRecordeDel holds the last answer used by deleting events that do not ask.
        /// </summary>
        bool _isDeletePress = false;
        bool _isRecordeDel = false;

        /// <summary>
        /// A keyboard delete asks once and remembers the answer. Later deleting events in the same
        /// operation reuse it, so a multi-row delete is confirmed once. The toolbar Delete command
        /// asks the same way. Any other delete uses the last answer given, and cancels if the user
        /// said No.
        /// </summary>
        private void gridComponentHistMapping_RecordDeleting(object sender, RecordEventArgs e)
        {
            if (this._isDeletePress)
            {
                DialogResult dr = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    this._isRecordeDel = true;
                }
                else
                {
                    this._isRecordeDel = false;
                }
                this._isDeletePress = false;
            }
            if (!this._isRecordeDel)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// Sets the same header-string tips as the other grids, then paints cells after the first
        /// column of override mappings with a cornflower blue background, so those rows, which Save
        /// skips, stand out.
        /// </summary>
        private void gridComponentHistMapping_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.RecordCell || e.TableCellIdentity.TableCellType == GridTableCellType.AnyRecordFieldCell)
                {
                    string tipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = tipText;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            if (e.TableCellIdentity.RowIndex != -1)
            {
                if (e.TableCellIdentity.DisplayElement is GridRecordRow)
                {
                    BELLATORHistPropCompPropMapping map = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as BELLATORHistPropCompPropMapping;
                    if (map != null)
                    {
                        if (map.IsOverride)
                        {
                            if (e.TableCellIdentity.ColIndex > 0)
                            {
                                e.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.CornflowerBlue);
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// When the calendar is about to open on the unset value DateTime(1,1,1), it is moved to
        /// the current date so the user does not start at year 1.
        /// </summary>
        private void gridComponentHistMapping_TableControlCurrentCellShowingDropDown(object sender, GridTableControlCurrentCellShowingDropDownEventArgs e)
        {
            GridCurrentCell cell = e.TableControl.CurrentCell;
            if (cell.Renderer is GridDropDownMonthCalendarCellRenderer)
            {
                GridDropDownMonthCalendarCellRenderer renderer = cell.Renderer as GridDropDownMonthCalendarCellRenderer;
                if (((DateTime)renderer.ControlValue).Equals(new DateTime(1, 1, 1)))
                {
                    renderer.ControlValue = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// After the calendar opens for a mapping whose time is still unset, the cell text is put
        /// back to the unset value in the grid's date format, so opening alone shows no new time in
        /// the cell.
        /// </summary>
        private void gridComponentHistMapping_TableControlCurrentCellShowedDropDown(object sender, GridTableControlEventArgs e)
        {
            GridCurrentCell cell = e.TableControl.CurrentCell;
            if (cell.Renderer is GridDropDownMonthCalendarCellRenderer)
            {
                GridDropDownMonthCalendarCellRenderer renderer = cell.Renderer as GridDropDownMonthCalendarCellRenderer;
                DateTime time = (DateTime)renderer.ControlValue;                
                BELLATORHistPropCompPropMapping map = gridComponentHistMapping.Table.CurrentRecord.GetData() as BELLATORHistPropCompPropMapping;

                if (map.EffectivePlantTime.Equals(new DateTime(1, 1, 1)))
                {
                    DateTime temp = new DateTime(1, 1, 1);
                    renderer.SetTextBoxText(temp.ToString("MM-dd-yyyy HH:mm:ss"), false);
                }
            }
        }

        /// <summary>
        /// Opens the override dialog modally for the mapping in the current record; nothing happens
        /// without a current record.
        /// </summary>
        private void menuItem1_Click_1(object sender, EventArgs e)
        {
            Syncfusion.Grouping.Record _rcDisplay = this.gridComponentHistMapping.TableControl.Table.CurrentRecord;
            if (_rcDisplay != null)
            {
                BELLATORHistPropCompPropMapping _thisMap = _rcDisplay.GetData() as BELLATORHistPropCompPropMapping;
                OverrideHistMapping _frmOverrideHistMapping = new OverrideHistMapping(_thisMap);
                _frmOverrideHistMapping.ShowDialog();
            }

        }

        #endregion

        #region IUIAccessControl Members

        /// <summary>
        /// Always true: this screen always asks for a dirty check.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }

        #endregion
    }
}
