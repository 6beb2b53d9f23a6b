/*
 * Drives a screen where a user links attributes of plant site components to historian tags.
 * PopulateTreeView builds a tree of component types, master components and site components.
 * Selecting a site component node makes treeViewAdv_AfterSelect fill two grids: the attribute grid
 * with the component's simple properties and group qualifier rows, and the mapping grid with that
 * component's mappings taken from the model collection. The map button turns the current attribute
 * row and the current tag row into a new mapping, which is added both to the selected component's
 * WriteHisMaps and to the model collection. Save later walks every component reachable from
 * bellatorCompTypes, commits its changed non-override mappings and writes the tag ID onto the
 * mapped property or group qualifier value. The constructor must run BindGrids and
 * PopulateTreeView before any mapping or Save, because those steps read the grid layout and the
 * component type list they set up.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Security;
using Valnoria;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.Utils.MessageLogger;  
using Valnoria.Utils.MessageDispatcher; 
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;   
using System.Text.RegularExpressions;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// This is a Windows Form to map the Site component properties to Historian Tags .This 
    /// windows form is a child window of PEAdvisor window.
    /// </summary>
    public class PropHistorianSiteCompMapping : System.Windows.Forms.Form,  ILRRUIContainer
    {
          
        /// <summary>
        /// The components form designer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        BELLATORMasterComponents mcs = null;
        System.Windows.Forms.Panel pnlPlantStructure;
        System.Windows.Forms.Splitter splitter1;
        System.Windows.Forms.Panel pnlTreeFind;
        Syncfusion.Windows.Forms.Tools.TreeViewAdv treeViewAdv1;
        /// <summary>
        /// Component whose node was last selected in the tree. Each selection overwrites it, and it
        /// becomes null when the node is a type or master node. Both mapping methods return at once
        /// while it is null, and new mappings are attached to its WriteHisMaps.
        /// </summary>
        BELLATORSiteComponent selectedSiteComponent = null;
        BELLATORSiteComponentProperty selectedSiteComponentPpty = null;
        private System.Windows.Forms.Panel pnlMappingResults;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel pnlHistorianMap;
        private System.Windows.Forms.Panel pnlMapping;        
        /// <summary>
        /// Component types loaded from the database by PopulateTreeView. Save walks them to reach
        /// every site component, and both mapping methods read their Count, so the tree must be
        /// built first.
        /// </summary>
        BELLATORComponentTypes bellatorCompTypes = null;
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
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Button btnFind;
        private bool isFound = false;
        private ToolTip tooltip = new ToolTip();
        private ContextMenu contextMenu1;
        private MenuItem menuEdit;
        /// <summary>
        /// Index of the tree node the pointer last rested on. The mouse-move handler rebuilds a
        /// node's help text only when the hovered node's Index differs from this value. Starting at
        /// -1 makes the first hover always build the text.
        /// </summary>
        private int oldIndex = -1;
        /// <summary>
        /// Hashtable that the application's data store holds under "ObjectsChanged". It is fetched
        /// once in the constructor.
        /// </summary>
        private Hashtable _oForAlerts = null;        
        private System.Windows.Forms.TabControl _parentTabControl;
        private System.Windows.Forms.Label lblMappingName;
        private ContextMenu contextMenuOverrideMapping;
        private MenuItem menuItem1;
        private System.Windows.Forms.TabPage _parentTabPage;
        /// <summary>
        /// Application object read from AppDomain data under "AppObject". Options, the database
        /// manager, the UI manager and the historian binding are all reached through it.
        /// </summary>
        private BELLATORApp _lrrapp = null;
        /// <summary>
        /// Historian tag collection from the model. The same object is the data source of the tag
        /// grid and the lookup list behind the mapping grid's tag column.
        /// </summary>
        private BELLATORUserHistDatas _bellatorHist = null;
        /// <summary>
        /// Cache of group properties. The tree selection handler reads it to find the group
        /// attributes of each simple property.
        /// </summary>
        private BELLATORSiteComponentGroupProperties _siteCompGroupedProperties = null;
        /// <summary>
        /// Cache of group property qualifier values. The tree selection handler reads it to turn
        /// each group attribute into one attribute row per qualifier value.
        /// </summary>
        private BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues = null;
        private BELLATORSiteComponentProperties _bellatorSiteCompPpties = null;
        /// <summary>
        /// Save refreshes this collection after a save with changes, but only when it is not null.
        /// </summary>
        private BELLATORSiteGroupPropertyQualifierValues _bellatorSiteCompGrpQualifierValues = null;
        private BELLATORHistDatas _bellatorHistDataUp = null;
        private BELLATORApp bellatorApp = null;
        /// <summary>
        /// Set by ProcessCmdKey when the Delete key is pressed. The record-deleting handler asks
        /// the user only while this flag is set, and clears it after asking once.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Answer to the last delete prompt. Every record deleted in the same key press reuses it.
        /// Deletions not started by the Delete key also fall back on it: it starts false, so those
        /// deletions are cancelled until a user has answered Yes once.
        /// </summary>
        private bool _isRecordeDel = false;
        /// <summary>
        /// This constructor instantiates the component elements and controls 
        /// in the Site Component Properties user control
        /// </summary>
        public PropHistorianSiteCompMapping()
        {
            this._lrrapp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Creates every control. All later steps, including the event hookup below, refer to
            // these controls.
            InitializeComponent();
            // The tree's selection handler is attached here in code rather than in the designer
            // block. It is the entry point that fills both attribute and mapping grids.
            treeViewAdv1.AfterSelect += new EventHandler(treeViewAdv_AfterSelect);
            // The group property and qualifier value caches are stored before any node can be
            // selected, because the selection handler reads them for every site component.
            this._siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;
            this._siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;
            // Columns, lookups and styles are set up on empty grids first. The selection handler
            // later only swaps data sources and relies on those column names.
            BindGrids();
           btnMap.Click += new EventHandler(Map_Click);//Mappping button click event
            // Builds the tree and fills bellatorCompTypes. Map and Save both need that list before
            // they can run.
            PopulateTreeView();
            _oForAlerts = (Hashtable)(_lrrapp.BELLATORDataStoreObj.GetDataStoreObject("ObjectsChanged"));
            // Table descriptor names are set last, after BindGrids has cleared and rebuilt the
            // columns of these two grids.
            this.gridComponentProperties.TableDescriptor.Name = "BELLATORPlantItemProperties";
            this.gridComponentHistMapping.TableDescriptor.Name = "BELLATORCompPropHistPropMappings";

        }
        #region Inherited Methods ILRRUIContainer
        /// <summary>
        /// Checks whether a collection object is required while the mappings are updated.
        /// Generally true, override if the collection object is not required
        /// </summary>
        public bool PerformDirtyChk
        {
            // Always reports true, so the host is told that this screen's mappings must be checked
            // for unsaved changes.
            get
            {
                return true;
            }
        }
        #endregion   

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the resources used...
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Managed resources are released only on an explicit dispose. The components container
            // holds the image list created in InitializeComponent.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base form always gets its own Dispose call, whatever the value of disposing.
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method instatiates the component elements for this user control..
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropHistorianSiteCompMapping));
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
            this.lblMappingName = new System.Windows.Forms.Label();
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
            this.btnMap.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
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
            this.gridComponentHistMapping.TableOptions.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType);
            this.gridComponentHistMapping.TableOptions.AllowSortColumns = true;
            this.gridComponentHistMapping.Text = "gridGroupingControl1";
            this.gridComponentHistMapping.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridComponentHistMapping.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridComponentHistMapping.VersionInfo = "3.301.0.0";
            this.gridComponentHistMapping.TableControlCurrentCellValidating += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventHandler(this.gridComponentHistMapping_TableControlCurrentCellValidating);
            this.gridComponentHistMapping.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridComponentHistMapping_TableControlCellClick);
            this.gridComponentHistMapping.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridComponentHistMapping_QueryCellStyleInfo);
            this.gridComponentHistMapping.RecordDeleting+=new Syncfusion.Grouping.RecordEventHandler(gridComponentHistMapping_RecordDeleting);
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
            this.xpToolBar1.Click += new System.EventHandler(this.xpToolBar1_Click);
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
            // PropHistorianSiteCompMapping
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
            this.Name = "PropHistorianSiteCompMapping";
            this.Tag = "530";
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

        #region Event Handlers
        /// <summary>
        /// This method handles the tree selection change event
        /// </summary>
        /// <param name="sender">Sender object who raised the event</param>
        /// <param name="e">Event Args Associated with the event</param>
        private void treeViewAdv_AfterSelect(object sender, System.EventArgs e)
        {
            // The wait cursor is reset to the default at the end of the handler, after both grids
            // are rebound.
            this.Cursor = Cursors.WaitCursor; //set the cursor to hour glass
            bool isDirty = false;
            // Selections in all three grids are cleared first, so that highlights that belonged to
            // the previously selected component do not stay on screen.
            this.gridHistTags.TableControl.Model.Selections.Clear();
            this.gridComponentProperties.TableControl.Model.Selections.Clear();
            this.gridComponentHistMapping.TableControl.Model.Selections.Clear();      
            //build the site component properties list
            BELLATORPlantItemProperties sComponentProps = new BELLATORPlantItemProperties();
            // Fresh empty collections are used for every selection. For a dynamic component the
            // property list stays empty, so it ends up with no attribute rows and no mappings in
            // the grids.
            BELLATORSiteComponentProperties bellatorCompProps = new BELLATORSiteComponentProperties();
            BELLATORSiteComponentGroupProperties BELLATORGroupProps = new BELLATORSiteComponentGroupProperties();
            BELLATORSiteGroupPropertyQualifierValues bellatorQuaValues = new BELLATORSiteGroupPropertyQualifierValues();
            BELLATORCompPropHistPropMappings compHistPropMappings = new BELLATORCompPropHistPropMappings();
            // Only site component nodes carry an BELLATORSiteComponent tag. Component type and master
            // component nodes give null here and take the else branch, which empties both grids.
            BELLATORSiteComponent siteComponent = treeViewAdv1.SelectedNode.Tag as BELLATORSiteComponent;
            // Stored even when the cast gives null. The mapping methods then see no component and
            // do nothing.
            selectedSiteComponent = siteComponent;
            if (siteComponent != null)
            {                

                    //Is simple component
                    if (!siteComponent.IsDynamic)
                    {

                        // Only non-dynamic components get their property list, loaded by the
                        // component's ID from the model's site component properties.
                        bellatorCompProps = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(siteComponent.SiteComponentID);

                        //populate the mapping for simple properties..
                        foreach (BELLATORCompPropHistPropMapping map in BELLATORModel.CompPropHistPropMappings)
                        {
                            // Mappings are picked out of the model-wide collection by comparing
                            // each mapping's ComponentID with this component's ID. The whole
                            // collection is scanned on every selection.
                            if (map.ComponentID == siteComponent.SiteComponentID)
                            {
                                // A mapping that carries a group property qualifier value ID
                                // belongs to a group attribute. Its SiteComponentPropID is
                                // overwritten with that value ID so that the attribute column,
                                // whose lookup is keyed on BELLATORPlantItemProperty.ID, shows the
                                // group row's name. Group rows use the qualifier value ID as their
                                // ID further down.
                                if (map.GroupPropertyValID != null && !map.GroupPropertyValID.Equals(""))
                                {
                                    // The state is captured before the ID rewrite and restored
                                    // right after it. Whatever the setter does, the mapping keeps
                                    // the state it had when it was loaded, so the rewrite alone
                                    // does not count as a user edit.
                                    DBOperation temp = map.ObjectState;//dont make it dirty
                                    map.SiteComponentPropID = map.GroupPropertyValID;
                                    map.ObjectState = temp;
                                }
                                // Both simple and group mappings of this component go into the
                                // list that becomes the component's WriteHisMaps.
                                compHistPropMappings.Add(map);
                            }
                        }

                    }

                    //set the proeprties and mappings..

                    siteComponent.Properties = bellatorCompProps;
                    // WriteHisMaps is rebuilt from the model collection on every selection.
                    // Mappings made with the map button survive reselection because both mapping
                    // methods also add them to the model collection.
                    siteComponent.WriteHisMaps = compHistPropMappings;

                    //create the list entries for Site component properties
                    foreach (BELLATORSiteComponentProperty prop in siteComponent.Properties)
                    {
                        // A simple property becomes an attribute row only when its Type is "1" and
                        // its ModeID is true. Both ID and PropertyID of the row hold the
                        // property's own ID.
                        if (prop.Type == "1" && prop.ModeID)
                        {
                            BELLATORPlantItemProperty tempPrPty = new BELLATORPlantItemProperty();
                            tempPrPty.ID = prop.ID;
                            tempPrPty.PropertyID = prop.ID;
                            tempPrPty.Name = prop.Name;
                            tempPrPty.Description = prop.Description;
                            sComponentProps.Add(tempPrPty);
                            tempPrPty = null;
                        }
                        // Group attributes are looked up for every property, including ones that
                        // did not qualify as a simple row above.
                        BELLATORGroupProps = _siteCompGroupedProperties.GetSiteCompGroupPropFromSiteCompPropID(prop.ID);
                        foreach (BELLATORSiteComponentGroupProperty grppr in BELLATORGroupProps)
                        {
                            // Repeats the ID match, so that only group entries belonging to this
                            // exact property produce rows.
                            if (grppr.SiteComponentPropID != prop.ID)
                                continue;
                            // Each qualifier value of the group property is a candidate for its
                            // own attribute row.
                            System.Collections.Generic.List<IPropertyValue> filteredGroupQuaProps = _siteGroupPropertyQualifierValues.GetGroupQualifierValuesFromGroupPropID(grppr.GroupPropertyID);
                            foreach (IPropertyValue tempObj in filteredGroupQuaProps)
                            {
                                BELLATORSiteGroupPropertyQualifierValue grpQualifierProp = tempObj as BELLATORSiteGroupPropertyQualifierValue;
                                string modeID = "";
                                if (grpQualifierProp.ModeID != null)
                                {
                                    // The ModeID is converted with the culture from SymConverter
                                    // so that the comparison below is made on a culture-fixed
                                    // string.
                                    modeID = grpQualifierProp.ModeID.ToString(SymConverter.Culture);
                                }
                                else
                                {
                                    modeID = "";
                                }
                                // Only qualifier values whose ModeID converts to "1" become rows.
                                // For example, a ModeID of 1 gives "1" and a row, while a null
                                // ModeID gives "" and is skipped.
                                if (modeID == "1")
                                {
                                    string qualiferName = "";
                                    if (grpQualifierProp.QualifierID != null &&
                                        !grpQualifierProp.QualifierID.Equals(""))
                                    {
                                        // With a qualifier the row name joins three parts, for
                                        // example property "Flow", attribute "Inlet" and qualifier
                                        // "Max" give "Flow / Inlet / Max", followed by the
                                        // SID_GROUP_MAPPING message text.
                                        qualiferName = prop.Name + " / " + grppr.AttributeName + " / " +
                                            BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(grpQualifierProp.QualifierID).Name
                                            + BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");

                                    }
                                    else
                                    {
                                        // Without a qualifier the name has two parts, for example
                                        // "Flow / Inlet", followed by the SID_DATA_ARRAY_MAPPING
                                        // message text.
                                        qualiferName = prop.Name + " / " + grppr.AttributeName + BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                    }
                                    BELLATORPlantItemProperty tempPrPty = new BELLATORPlantItemProperty();
                                    // A group row takes the qualifier value ID as its ID. That is
                                    // the same value that group mappings carry in
                                    // SiteComponentPropID after the rewrite above, so grid lookups
                                    // and row highlighting match them. PropertyID keeps the owning
                                    // property's ID.
                                    tempPrPty.ID = grpQualifierProp.SiteGroupPropertyQualifierValueID;
                                    tempPrPty.PropertyID = grppr.SiteComponentPropID;
                                    tempPrPty.GroupPropertyID = grppr.GroupPropertyID;
                                    tempPrPty.SiteGroupPropertyQualifierValueID = grpQualifierProp.SiteGroupPropertyQualifierValueID;
                                    tempPrPty.Name = qualiferName;
                                    tempPrPty.Description = grppr.AttributeDescription;
                                    // The lookup qualifier and lookup property IDs ride along on
                                    // the row. The mapping methods copy them into any mapping made
                                    // from this row.
                                    tempPrPty.LookupQualifierID = grpQualifierProp.LookUpQualifierID;
                                    tempPrPty.LookupPropertiesID = grpQualifierProp.LookUpPropertiesID;
                                    sComponentProps.Add(tempPrPty);
                                    tempPrPty = null;
                                }
                            }

                        }

                    }

                    // The data source is set to null before the new list is assigned, so the grid
                    // drops its old binding and rebuilds its records from the new list.
                    gridComponentProperties.DataSource = null;
                    gridComponentProperties.DataSource = sComponentProps;
                    // The {RecordCount} placeholder in the caption is left for the grid to fill
                    // with the number of rows.
                    this.gridComponentProperties.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES_FOR") +
                         siteComponent.Name + ", [ " + BELLATORHeaderText.GetHeaderString("SID_EQUIP_TAG") + siteComponent.EquipmentTag + "] : {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                    this.gridComponentHistMapping.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_HIST_MAPPING_FOR") +
                          siteComponent.Name + ", [ " + BELLATORHeaderText.GetHeaderString("SID_EQUIP_TAG") + siteComponent.EquipmentTag + "] : {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

                    // Relations, relation child columns and grouping are cleared before rebinding.
                    // isDirty records whether the grid was grouped, so that grouping by attribute
                    // can be put back once the new data is bound.
                    gridComponentHistMapping.TableDescriptor.Relations.Clear();
                    gridComponentHistMapping.TableDescriptor.RelationChildColumns.Clear();
                    if (gridComponentHistMapping.TableDescriptor.GroupedColumns.Count > 0) isDirty = true;
                    gridComponentHistMapping.TableDescriptor.GroupedColumns.Clear();
                    gridComponentHistMapping.DataSource = null;
                    // The mapping grid shows the list that was just assigned to the component's
                    // WriteHisMaps.
                    this.gridComponentHistMapping.DataSource = siteComponent.WriteHisMaps;

                    // The attribute column is found by its header text, which BindGrids uses as
                    // the column name.
                    for (int i = 0; i < gridComponentHistMapping.TableDescriptor.Columns.Count; i++)
                    {
                        if (gridComponentHistMapping.TableDescriptor.Columns[i].Name == BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
                        {
                            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo dropdown = gridComponentHistMapping.TableDescriptor.Columns[i].Appearance.AnyRecordFieldCell;
                            // The attribute column's combo box gets the same row list as the
                            // attribute grid. With ValueMember "ID" and DisplayMember "Name" from
                            // BindGrids, each mapping's SiteComponentPropID is shown as the
                            // matching row's name, for group mappings too.
                            dropdown.DataSource = sComponentProps;
                            break;
                        }
                    }
            }
            else
            {
                // A type or master node empties both grids and leaves only the record-count
                // captions.
                this.gridComponentProperties.DataSource = null;
                //setting recoprd count as zero.
                this.gridComponentProperties.TopLevelGroupOptions.CaptionText = " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                this.gridComponentHistMapping.TopLevelGroupOptions.CaptionText = " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
                gridComponentHistMapping.TableDescriptor.Relations.Clear();
                gridComponentHistMapping.TableDescriptor.RelationChildColumns.Clear();
                // The grouping state is remembered here as well, so that the shared code below can
                // restore it for the next bound list.
                if (gridComponentHistMapping.TableDescriptor.GroupedColumns.Count > 0) isDirty = true;
                gridComponentHistMapping.TableDescriptor.GroupedColumns.Clear();
                gridComponentHistMapping.DataSource = null;
            }

            // A custom summary over SiteComponentPropID is rebuilt on every selection under the
            // name "Name" in summary row "Row 0".
            Syncfusion.Windows.Forms.Grid.Grouping.GridSummaryColumnDescriptor summaryColumnt = new Syncfusion.Windows.Forms.Grid.Grouping.GridSummaryColumnDescriptor();
            summaryColumnt.Name = "Name";
            summaryColumnt.DataMember = "SiteComponentPropID";
            summaryColumnt.DisplayColumn = "SiteComponentPropID";
            summaryColumnt.Format = "{Name}";
            summaryColumnt.SummaryType = Syncfusion.Grouping.SummaryType.Custom;
            gridComponentHistMapping.TableDescriptor.SummaryRows.Clear();
            gridComponentHistMapping.TableDescriptor.SummaryRows.Add(new Syncfusion.Windows.Forms.Grid.Grouping.GridSummaryRowDescriptor("Row 0", "Name", summaryColumnt));
            // The summary row itself stays hidden. Its value is used only inside the child group
            // caption set at the end of this handler.
            gridComponentHistMapping.TableDescriptor.SummaryRows["Row 0"].Visible = false;
            // The handler is removed before it is added, so it stays attached exactly once no
            // matter how many times a node is selected.
            gridComponentHistMapping.QueryCustomSummary -= new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryCustomSummaryEventHandler(gridComponentHistMapping_QueryCustomSummary);
            gridComponentHistMapping.QueryCustomSummary += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryCustomSummaryEventHandler(gridComponentHistMapping_QueryCustomSummary);
            // Grouping by attribute is restored only when the grid was grouped before this
            // selection. The first selection therefore shows an ungrouped list.
            if (isDirty)
                this.gridComponentHistMapping.TableDescriptor.GroupedColumns.Add("SiteComponentPropID");
            // Each attribute group's caption shows the summary value through {Row 0.Name},
            // followed by the group's record count.
            gridComponentHistMapping.ChildGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + "-{Row 0.Name}: {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            this.Cursor = Cursors.Default;//set the cursor to normal

        }
        #endregion

        /// <summary>
        /// This method handles the Mapping button click event, and does the following
        /// Create a new BELLATORCompPropHistPropMapping object , based on the selection 
        /// in the Plant Item (SiteComponent Property) Grid and Historian Tag Grid.
        /// Sets the object states accordingly for the Simple Properties, and Group Level Properties.
        /// Adds the new HistMapping object to the current selected Site Component's WriteHistMaps collection.
        /// Adds the object to the HistMappings Collection maintained in the Data Model.
        /// </summary>
        /// <param name="sender">Sender object who raised this event</param>
        /// <param name="e">Event args for the event</param>
        private void Map_Click(object sender, System.EventArgs e)
        {
            // New attribute groups open expanded, so a newly added mapping is visible inside its
            // group.
            this.gridComponentHistMapping.ChildGroupOptions.IsExpandedInitialValue = true;
            // The EnablePET option chooses the path. Without it an existing mapping for the same
            // tag can be overwritten after a prompt; with it every click adds a new mapping.
            if (!this._lrrapp.GetOptions().EnablePET)
                MappingWithoutPET();
            else
                MappingWithPET();
        }
        /// <summary>
        /// To handles the mapping when there is no Process Engineer Tool in system
        /// which is used for re-calcualtion purpose.
        /// </summary>
        private void MappingWithoutPET()
        {
            // bellatorCompTypes is filled by PopulateTreeView. This line needs the tree to have been
            // built before the first mapping is made.
            int bellatorCompTypesCount = bellatorCompTypes.Count;
            // With no site component selected there is nothing to attach a mapping to, so the
            // click is ignored.
            if (this.selectedSiteComponent == null)
                return;
            BELLATORUserHistData sHistTag = null;
            BELLATORPlantItemProperty pProperty = null;

            //source/target cells in grid selection checkups along with various..
            //views, to avoid exceptions..
            try
            {
                // The current rows of the tag grid and the attribute grid are read through their
                // currency managers. A row of another type gives null through the as casts.
                sHistTag = this.gridHistTags.CurrencyManager.Current as BELLATORUserHistData;

                pProperty = this.gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            }
            catch (Exception ex)
            {
                //customed message logging to BELLATORLog ..
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping),
                    "MappingWithoutPET:" + ex.Message, Logger.Level.ERROR);
                // If reading either current row throws, the error is logged and no mapping is
                // made.
                return;
            }

            // A mapping is made only when both a tag and an attribute row are current. Otherwise
            // the click does nothing and shows no message.
            if (sHistTag != null && pProperty != null)
            {
                try
                {
                    BELLATORCompPropHistPropMapping tempMap1 = new BELLATORCompPropHistPropMapping();

                    tempMap1.ComponentPropertyName = pProperty.Name;

                    // For a simple row this is the property ID; for a group row it is the
                    // qualifier value ID, because the row's ID was set that way when the grid was
                    // filled.
                    tempMap1.SiteComponentPropID = pProperty.ID;
                    string mapId = tempMap1.SiteComponentPropID;

                    // The first property value whose ModeID is "1" and whose
                    // SiteComponentPropertyID is not empty supplies SiteComponentPropValID. If
                    // there is no such value the field stays unset, and Save then blanks
                    // SiteComponentPropID before committing.
                    System.Collections.Generic.List<IPropertyValue> propValses = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(pProperty.ID);
                    if (propValses != null)
                    {
                        int i = 0;
                        for (; i < propValses.Count; i++)
                        {

                            BELLATORSiteComponentPropertyValue prpVal = propValses[i] as BELLATORSiteComponentPropertyValue;
                            if (prpVal.ModeID == "1" &&
                                prpVal.SiteComponentPropertyID != "" &&
                                prpVal.SiteComponentPropertyID != null)
                            {
                                tempMap1.SiteComponentPropValID = prpVal.ID;
                                break;
                            }


                        }
                    }
                    // GroupPropertyID is copied as it is; only group rows set it when the
                    // attribute grid is filled.
                    tempMap1.GroupPropertyID = pProperty.GroupPropertyID;


                    BELLATORSiteGroupPropertyQualifierValue grpObj = new BELLATORSiteGroupPropertyQualifierValue();

                    BELLATORSiteGroupPropertyQualifierValues grpVals = new BELLATORSiteGroupPropertyQualifierValues();

                    // A null qualifier value ID is turned into "" so that the single comparison
                    // below tells simple rows from group rows.
                    string tempsiteGrpValID = pProperty.SiteGroupPropertyQualifierValueID == null ? "" : pProperty.SiteGroupPropertyQualifierValueID;
                    string tempsiteGrpQualValID = pProperty.LookupQualifierID;
                    string tempsiteGrppProIDD = pProperty.LookupPropertiesID;

                    // The group value ID and both lookup IDs are copied only for group rows. Save
                    // blanks the group fields of mappings that have no group value ID.
                    if (tempsiteGrpValID != "")
                    {
                        tempMap1.GroupPropertyValID = tempsiteGrpValID;
                        tempMap1.LookupQualifierID = tempsiteGrpQualValID;
                        tempMap1.LookUpPropertiesID = tempsiteGrppProIDD;
                    }

                    // The tag's UID is the key used below to look for an existing mapping of this
                    // component.
                    tempMap1.HistPropID = sHistTag.HistTagUID;
                    // The effective time starts at year 1, the earliest value DateTime can hold.
                    // The user can change it later in the grid's calendar column.
                    tempMap1.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                    tempMap1.HistTag = sHistTag.HistTag;
                    tempMap1.ComponentID = selectedSiteComponent.SiteComponentID;


                    //To avoid duplicate mapping entry while saving
                    //To make as update record.
                    bool isDuplicateMap = false;
                    BELLATORCompPropHistPropMapping updateMapping = null;
                    string tempSite = tempMap1.SiteComponentPropID;
                    // A mapping counts as a duplicate when any mapping of this component already
                    // uses the same tag, whatever its attribute. For example, if tag T is mapped
                    // to attribute A and the user maps T to B, the prompt below appears.
                    foreach (BELLATORCompPropHistPropMapping histPropMap in selectedSiteComponent.WriteHisMaps)
                    {
                        if (histPropMap.HistPropID == tempMap1.HistPropID)
                        {
                            updateMapping = histPropMap;
                            isDuplicateMap = true;
                            break;
                        }
                    }
                    if (isDuplicateMap)
                    {
                        // Answering No leaves the existing mapping unchanged and drops the new
                        // one.
                        DialogResult res = BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (res == DialogResult.Yes)
                        {
                            // Answering Yes overwrites the existing mapping in place with the new
                            // values, so its MappingId stays the same.
                            updateMapping.SiteComponentPropID = tempMap1.SiteComponentPropID;
                            updateMapping.SiteComponentPropValID = tempMap1.SiteComponentPropValID;
                            updateMapping.GroupPropertyID = tempMap1.GroupPropertyID;
                            updateMapping.GroupPropertyValID = tempMap1.GroupPropertyValID;
                            updateMapping.LookupQualifierID = tempMap1.LookupQualifierID;
                            updateMapping.LookUpPropertiesID = tempMap1.LookUpPropertiesID;
                            updateMapping.ComponentPropertyName = tempMap1.ComponentPropertyName;
                            updateMapping.HistPropID = tempMap1.HistPropID;
                            updateMapping.HistTag = tempMap1.HistTag;
                            updateMapping.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                            updateMapping.ComponentID = selectedSiteComponent.SiteComponentID;

                            // The model's own copy of the mapping is looked up by its mapping ID
                            // and given the same values, so both copies agree when saved.
                            BELLATORCompPropHistPropMapping dbSerchMap = BELLATORModel.CompPropHistPropMappings.GetMapObjectByMappingID(updateMapping.MappingId);
                            //To make as an updated record while saving so populating..
                            dbSerchMap.SiteComponentPropID = tempMap1.SiteComponentPropID;
                            dbSerchMap.SiteComponentPropValID = tempMap1.SiteComponentPropValID;
                            dbSerchMap.GroupPropertyID = tempMap1.GroupPropertyID;
                            dbSerchMap.GroupPropertyValID = tempMap1.GroupPropertyValID;
                            dbSerchMap.LookupQualifierID = tempMap1.LookupQualifierID;
                            dbSerchMap.LookUpPropertiesID = tempMap1.LookUpPropertiesID;
                            dbSerchMap.ComponentPropertyName = tempMap1.ComponentPropertyName;
                            dbSerchMap.HistPropID = tempMap1.HistPropID;
                            dbSerchMap.HistTag = tempMap1.HistTag;
                            dbSerchMap.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                            dbSerchMap.ComponentID = selectedSiteComponent.SiteComponentID;

                            // Refresh is enough here because the grid's data source is unchanged.
                            this.gridComponentHistMapping.Refresh();

                            // The updated record is made current and selected so the user sees the
                            // result of the overwrite.
                            SetFoucsOnLastMappingRecord(dbSerchMap.MappingId);
                        }
                    }
                    else
                    {
                        // The grid is unbound before the list changes and rebound afterwards, so
                        // that the new item appears as a record.
                        this.gridComponentHistMapping.DataSource = null;
                        //to has the full list of mappings for a site -comp..
                        selectedSiteComponent.WriteHisMaps.Add(tempMap1);

                        //To add this mapping to model objects, so that it is there always for use..
                        BELLATORModel.CompPropHistPropMappings.Add(tempMap1);
                        // After rebinding, the grid is refreshed so the new record is drawn before
                        // it is selected.
                        this.gridComponentHistMapping.DataSource = this.selectedSiteComponent.WriteHisMaps;
                        this.gridComponentHistMapping.Refresh();

                        // The new record is selected by its MappingId before its state is set.
                        SetFoucsOnLastMappingRecord(tempMap1.MappingId);
                        // IsPersistent and the Add state are set after the mapping is in both
                        // collections, marking it as a new record for Save to commit.
                        tempMap1.IsPersistent = true;
                        tempMap1.ObjectState = DBOperation.Add;
                    }
                   
                }
                catch (Exception ex)
                {
                    //customed message logging to BELLATORLog ..
                    Logger.LogMessage(typeof(SiteCompPropHistorianMapping),
                        "MappingWithoutPET :" + ex.Message, Logger.Level.ERROR);
                }
            }
        }

        /// <summary>
        /// To handles the mapping when there is a Process Engineer Tool in system
        /// which is used calcualtion purpose.
        /// </summary>
        private void MappingWithPET()
        {
            // Same precondition as MappingWithoutPET: PopulateTreeView must already have filled
            // bellatorCompTypes.
            int bellatorCompTypesCount = bellatorCompTypes.Count;
            // As in the other mapping path, nothing happens until a site component is selected.
            if (this.selectedSiteComponent == null)
                return;
            BELLATORUserHistData sHistTag = null;
            BELLATORPlantItemProperty pProperty = null;

            //source/target cells in grid selection checkups along with various..
            //views, to avoid exceptions..
            try
            {
                // Both current rows are read through the currency managers, and any exception ends
                // the click after logging.
                sHistTag = this.gridHistTags.CurrencyManager.Current as BELLATORUserHistData;

                pProperty = this.gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            }
            catch (Exception ex)
            {
                //customed message logging to BELLATORLog ..
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping),
                    "MappingWithPET:" + ex.Message, Logger.Level.ERROR);
                return;
            }
            // Without both a current tag and a current attribute row no mapping is made and no
            // message is shown.
            if (sHistTag != null && pProperty != null)
            {
                try
                {
                    BELLATORCompPropHistPropMapping tempMap = new BELLATORCompPropHistPropMapping();

                    // The new mapping is filled exactly as in the other path: the name and ID come
                    // from the attribute row, the value ID from the first qualifying property
                    // value, and the group fields only for group rows.
                    tempMap.ComponentPropertyName = pProperty.Name;

                    tempMap.SiteComponentPropID = pProperty.ID;
                    string mapId = tempMap.SiteComponentPropID;

                    // The first value with ModeID "1" and a non-empty SiteComponentPropertyID
                    // supplies SiteComponentPropValID; if there is none the field stays unset.
                    System.Collections.Generic.List<IPropertyValue> propValses = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(pProperty.ID);
                    if (propValses != null)
                    {
                        int i = 0;
                        for (; i < propValses.Count; i++)
                        {

                            BELLATORSiteComponentPropertyValue prpVal = propValses[i] as BELLATORSiteComponentPropertyValue;
                            if (prpVal.ModeID == "1" &&
                                prpVal.SiteComponentPropertyID != "" &&
                                prpVal.SiteComponentPropertyID != null)
                            {
                                tempMap.SiteComponentPropValID = prpVal.ID;
                                break;
                            }


                        }
                    }
                    tempMap.GroupPropertyID = pProperty.GroupPropertyID;


                    BELLATORSiteGroupPropertyQualifierValue grpObj = new BELLATORSiteGroupPropertyQualifierValue();

                    BELLATORSiteGroupPropertyQualifierValues grpVals = new BELLATORSiteGroupPropertyQualifierValues();

                    // A null qualifier value ID becomes "" so that the comparison below separates
                    // simple rows from group rows.
                    string tempsiteGrpValID = pProperty.SiteGroupPropertyQualifierValueID == null ? "" : pProperty.SiteGroupPropertyQualifierValueID;
                    string tempsiteGrpQualValID = pProperty.LookupQualifierID;
                    string tempsiteGrppProIDD = pProperty.LookupPropertiesID;

                    if (tempsiteGrpValID != "")
                    {
                        tempMap.GroupPropertyValID = tempsiteGrpValID;
                        tempMap.LookupQualifierID = tempsiteGrpQualValID;
                        tempMap.LookUpPropertiesID = tempsiteGrppProIDD;
                    }

                    // The tag's UID and name are stored, and the effective time starts at year 1.
                    tempMap.HistPropID = sHistTag.HistTagUID;
                    tempMap.EffectivePlantTime = new DateTime(1, 1, 1, 0, 0, 0);
                    tempMap.HistTag = sHistTag.HistTag;
                    tempMap.ComponentID = selectedSiteComponent.SiteComponentID;

                    string tempSitePropID = tempMap.SiteComponentPropID;

                    // There is no duplicate check here, so the same tag may be mapped to one
                    // attribute several times. The validation on the effective time column then
                    // keeps such mappings at different times.
                    this.gridComponentHistMapping.DataSource = null;
                    //to has the full list of mappings for a site -comp..
                    selectedSiteComponent.WriteHisMaps.Add(tempMap);

                    //To add this mapping to model objects, so that it is there always for use..
                    BELLATORModel.CompPropHistPropMappings.Add(tempMap);
                    // The grid is rebound to the component's list so the added mapping appears,
                    // then refreshed.
                    this.gridComponentHistMapping.DataSource = this.selectedSiteComponent.WriteHisMaps;
                    this.gridComponentHistMapping.Refresh();

                    // The new record is selected, and only then marked persistent with the Add
                    // state so that Save commits it.
                    SetFoucsOnLastMappingRecord(tempMap.MappingId);
                    tempMap.IsPersistent = true;
                    tempMap.ObjectState = DBOperation.Add;
                }
                catch (Exception ex)
                {
                    //customed message logging to BELLATORLog ..
                    Logger.LogMessage(typeof(SiteCompPropHistorianMapping),
                        "MappingWithPET:" + ex.Message, Logger.Level.ERROR);
                }
            }
        }

        /// <summary>
        /// Save Button Click event handler
        /// </summary>
        /// <param name="sender">Sender Object who raised this event</param>
        /// <param name="e">Event Args associated with this event</param>
        private void Save_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Bind the window grids to their data sources.
        /// </summary>
        private void BindGrids()
        {      
            // The tag collection is taken from the model once per binding and shared by the tag
            // grid and the mapping grid's tag lookup.
            _bellatorHist = BELLATORModel.UserHistDatas;
          
            // The common look and feel is applied before the columns are defined, so the column
            // settings below are set on top of it.
            GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridComponentProperties);
            GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridComponentHistMapping);
            // Columns are cleared first, so calling BindGrids again from Refresh does not add them
            // twice.
            gridComponentProperties.TableDescriptor.Columns.Clear();
            // Header strings from BELLATORHeaderText are used as column names. Other code finds
            // columns by the same strings, so the two must stay identical.
            gridComponentProperties.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "Name");
            gridComponentProperties.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC"), "Description");           
            gridComponentProperties.TableOptions.AllowDropDownCell = true;
            // The caption uses the literal word "Items" here. Selecting a node replaces it with
            // the localised caption.
            this.gridComponentProperties.TopLevelGroupOptions.CaptionText = " {RecordCount} Items";
            // One handler serves the tooltips of both the attribute grid and the tag grid.
            gridComponentProperties.TableControl.ActivateToolTip += new Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventHandler(TableControl_ActivateToolTip);

            GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridHistTags);
            gridHistTags.TableDescriptor.Columns.Clear();           
            // The tag grid shows the tag name, general description, comments and interface value
            // in display units.
            gridHistTags.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag");
            gridHistTags.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC"), "GeneralDesc");
            gridHistTags.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_COMMENTS"), "Comments");
            gridHistTags.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE_UIUOM"), "DisplayInterfaceValue");

            // Only the tag name and general description columns of the tag grid can be filtered.
            gridHistTags.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;
            gridHistTags.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC")].AllowFilter = true;
            // The tag grid uses the same tooltip handler, which computes tips for both grids from
            // the hovered row index.
            gridHistTags.TableControl.ActivateToolTip += new Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventHandler(TableControl_ActivateToolTip);


            gridComponentHistMapping.TableDescriptor.Columns.Clear();
            // The first mapping column holds SiteComponentPropID and shows it as a read-only combo
            // box. Its lookup list is set on each tree selection.
            gridComponentHistMapping.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "SiteComponentPropID");
            if (gridComponentHistMapping.TableDescriptor.Columns[0].Name == BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo dropdown1 = gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell;
                dropdown1.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
                dropdown1.ReadOnly = true;
                // Display and value members match BELLATORPlantItemProperty, so an attribute row's
                // ID is shown as its Name.
                dropdown1.DisplayMember = "Name";
                dropdown1.ValueMember = "ID";
                dropdown1.AutoSize = true;
            }
            // The second column holds HistPropID and shows the tag name by matching HistTagUID in
            // the historian tag collection.
            gridComponentHistMapping.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistPropID");
            if (gridComponentHistMapping.TableDescriptor.Columns[1].Name == BELLATORHeaderText.GetHeaderString("SID_HISTTAG"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo dropdown = gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell;
                dropdown.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
                dropdown.ReadOnly = true;
                dropdown.DisplayMember = "HistTag";
                dropdown.ValueMember = "HistTagUID";
                dropdown.ReadOnly = true;
                dropdown.DataSource = _bellatorHist;
                dropdown.AutoSize = true;
            }

           // The effective time column is the only one not marked read-only. Edits to it go
           // through the cell validation handler.
           Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor c1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
                c1.HeaderText = BELLATORHeaderText.GetHeaderString("SID_EFFECTIVEPLANTTIME");
                c1.MappingName = "EffectivePlantTime";
       
                // The cell is edited with a month calendar, typed as DateTime and shown as
                // month-day-year with a 24-hour time.
                c1.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Control).CellType = "MonthCalendar";
                c1.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Control).CellValueType = DateTime.Now.GetType();
               
                c1.Appearance.GetStyle(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Control).Format = "MM-dd-yyyy HH:mm:ss";

                gridComponentHistMapping.TableDescriptor.Columns.Add(c1);
            // Editing is switched on for the mapping grid's table so that the effective time can
            // be changed.
            gridComponentHistMapping.TableDescriptor.AllowEdit = true;            
            gridHistTags.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ": {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEM");
                // Record removal is allowed, so deletions pass through the record-deleting
                // confirmation handler.
                gridComponentHistMapping.TableDescriptor.AllowRemove = true;
          
            // Filter bars appear on the top-level and nested groups, and the attribute and tag
            // columns can be filtered.
            gridComponentHistMapping.TopLevelGroupOptions.ShowFilterBar = true;
            gridComponentHistMapping.NestedTableGroupOptions.ShowFilterBar = true;
            gridComponentHistMapping.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME")].AllowFilter = true;
            gridComponentHistMapping.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;
                // Grouping is blocked on the tag and time columns, which leaves the attribute
                // column for grouping.
                gridComponentHistMapping.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowGroupByColumn = false;
            gridComponentHistMapping.TableDescriptor.Columns["EffectivePlantTime"].AllowGroupByColumn = false;
            gridComponentHistMapping.TableDescriptor.SortedColumns.Clear();
            // Mappings are sorted by attribute first and then by effective time, so each
            // attribute's mappings list in time order.
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("SiteComponentPropID");
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("EffectivePlantTime");
            // Group caption summary cells are drawn white on orange.
            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.BackColor = Color.Orange;
            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.TextColor = Color.White;
          
            // The tag grid is the only grid bound here. The other two stay empty until a site
            // component is selected.
            gridHistTags.DataSource = _bellatorHist;
            gridComponentProperties.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.ApplySelectionColor;
            // A selected attribute row is painted red.
            gridComponentProperties.TableOptions.SelectionBackColor = Color.Red; 
            Hashtable columnWidths = new Hashtable();            
            columnWidths.Add("SiteComponentPropID", 30);
            columnWidths.Add("HistTag", 50);
            columnWidths.Add("EffectivePlantTime", 20);
            
            // Both component grids are unbound, so after Refresh a component must be selected
            // again before any mapping shows.
            gridComponentProperties.DataSource = null;
            gridComponentHistMapping.DataSource = null;
            gridComponentHistMapping.Refresh();
            gridComponentProperties.Refresh();            
            gridHistTags.Refresh();
            // Leftover selections in the grids are cleared after the rebinding.
            this.gridHistTags.TableControl.Model.Selections.Clear();
            this.gridComponentProperties.TableControl.Model.Selections.Clear();
            this.gridComponentProperties.TableControl.Model.Selections.Clear();
        }

        /// <summary>
        /// This method populates the Tree View with Component Types , Component Lists, 
        /// and Site Components as its elements
        /// </summary>
        private void PopulateTreeView()
        {
            // Layout is suspended while the tree is rebuilt, and resumed at the end.
            treeViewAdv1.SuspendLayout();
            //clear tree
            treeViewAdv1.SelectedNodes.Clear();
            // The selection is cleared before the nodes, so no selected node outlives the rebuild.
            treeViewAdv1.Nodes.Clear();

            //Component Types from DB...
            bellatorCompTypes = new BELLATORComponentTypes();
            // Component types are reloaded from the database on every rebuild.
            _lrrapp.DBManagerObj.PopulateCollection(bellatorCompTypes, true);
            //Setting the Image List
            int[] images = {0};
            int[] images1 = { 1};

            // Every component type scans this whole model collection of master components.
            BELLATORMasterComponents bellatorMasterComponents = BELLATORModel.Model;

            foreach (BELLATORComponentType lrrcomptype in bellatorCompTypes)
            {
                // Collects this type's master components that have no site components. They are
                // added after the ones that do, sorted by name.
                BELLATORMasterComponents bellatorMastCpts = new BELLATORMasterComponents();
                IEnumerator myEnumerator = bellatorMasterComponents.GetEnumerator();
                //Setting the node text...
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv lrrtreeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                lrrtreeNode.Text = lrrcomptype.Name;
                lrrtreeNode.LeftImageIndices = images;
                while (myEnumerator.MoveNext())
                {
                    //Setting the ComponentList node Text...
                    BELLATORMasterComponent bellatorMasterCompList = myEnumerator.Current as BELLATORMasterComponent;
                    // A master component belongs to a type when its ComponentID equals the type's
                    // ID.
                    if (lrrcomptype.ID == bellatorMasterCompList.ComponentID)
                    {
                        // The type receives the whole model collection of master components, not
                        // only its own. Save walks the site components through this reference.
                        lrrcomptype.MasterComponentObj = bellatorMasterComponents;
                        // The master component's site components are filtered and stored here, and
                        // Save reads them back later through this property.
                        bellatorMasterCompList.SiteComponentsObj = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(bellatorMasterCompList.ID);
                        if (bellatorMasterCompList.SiteComponentsObj.Count > 0)
                        {
                            Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorMasTreeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                            bellatorMasTreeNode.Text = bellatorMasterCompList.ComponentName;
                            bellatorMasTreeNode.Tag = bellatorMasterCompList;
                            bellatorMasTreeNode.LeftImageIndices = images;
                            lrrtreeNode.Nodes.Add(bellatorMasTreeNode);
                            // The children are sorted after every add, so master nodes that have
                            // site components stay in ascending order.
                            lrrtreeNode.Nodes.Sort(SortOrder.Ascending);
                            BELLATORLevels levels = new BELLATORLevels();

                            foreach (BELLATORSiteComponent bellatorSiteComponentObj in bellatorMasterCompList.SiteComponentsObj)
                            {
                                Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorSitTreeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                                // The site component's PlantUnit is used as a level ID. If it is
                                // empty or no level matches, the text says the level is not
                                // defined.
                                string plantlevelNo = bellatorSiteComponentObj.PlantUnit == null ? "" : bellatorSiteComponentObj.PlantUnit.ToString(SymConverter.Culture);
                                if (plantlevelNo != "")
                                {
                                    BELLATORLevel tmpLLevel = BELLATORModel.ChildModel.Levels.getLevelByLevelID(plantlevelNo);
                                    if (tmpLLevel != null)
                                    {
                                        bellatorSitTreeNode.Text = bellatorSiteComponentObj.Name + " [" + tmpLLevel.Name + " ]";
                                    }
                                    else
                                        bellatorSitTreeNode.Text = bellatorSiteComponentObj.Name + " [ Level not defined ]";
                                }
                                else
                                {
                                    bellatorSitTreeNode.Text = bellatorSiteComponentObj.Name + " [ Level not defined ]";
                                }
                                // The equipment tag is appended, for example "Pump A [Unit 1 ]"
                                // becomes "Pump A [Unit 1 ] [P-101]". The Find box matches the
                                // start of this text.
                                bellatorSitTreeNode.Text = bellatorSitTreeNode.Text + " [" + bellatorSiteComponentObj.EquipmentTag + "]";
                                // The site component in Tag is what the selection handler, the
                                // edit menu and the hover help all read.
                                bellatorSitTreeNode.Tag = bellatorSiteComponentObj;
                                bellatorSitTreeNode.LeftImageIndices = images1;
                                bellatorMasTreeNode.Nodes.Add(bellatorSitTreeNode);
                                bellatorMasTreeNode.Nodes.Sort(SortOrder.Ascending);
                            }

                        }
                        else
                        {
                            bellatorMastCpts.Add(bellatorMasterCompList);
                        }
                    }

                }
                // Master components without site components are sorted by name before they are
                // appended.
                bellatorMastCpts.SortColumn = "ComponentName";
                bellatorMastCpts.Sort();
                //Logic for components with out sitecomponents..
                IEnumerator enumerableMasterCompList = bellatorMastCpts.GetEnumerator();
                while (enumerableMasterCompList.MoveNext())
                {
                    BELLATORMasterComponent bellatorMasterCompList = enumerableMasterCompList.Current as BELLATORMasterComponent;
                    // Every entry was collected under the same ID test above, so each one here
                    // passes it and becomes a childless master node.
                    if (lrrcomptype.ID == bellatorMasterCompList.ComponentID)
                    {
                        Syncfusion.Windows.Forms.Tools.TreeNodeAdv bellatorMasTreeNode = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                        bellatorMasTreeNode.Text = bellatorMasterCompList.ComponentName;
                        bellatorMasTreeNode.Tag = bellatorMasterCompList;
                        bellatorMasTreeNode.LeftImageIndices = images;
                        lrrtreeNode.Nodes.Add(bellatorMasTreeNode);
                    }

                }
                // A type node is added even when it has no master components under it.
                treeViewAdv1.Nodes.Add(lrrtreeNode);
            }
            treeViewAdv1.ResumeLayout();

        }

        /// <summary>
        /// This method finds out the given node text available under Tree.
        /// </summary>
        /// <param name="nodeCollection">collection of nodes.</param>
        /// <param name="text">node to find.</param>
        /// <returns>TreeNode that starts with the specified text argument.</returns>
        public Syncfusion.Windows.Forms.Tools.TreeNodeAdv FindNodeByText(Syncfusion.Windows.Forms.Tools.TreeNodeAdvCollection nodeCollection, string text)
        {
            // A missing collection ends that branch of the search.
            if (nodeCollection == null)
            {
                return null;
            }

            // Depth-first search: each node is tested before its children, and its children before
            // its next sibling.
            foreach (Syncfusion.Windows.Forms.Tools.TreeNodeAdv tempNode in nodeCollection)
            {
                // The match is a case-insensitive prefix test. For example, "pu" finds "Pump A
                // [Unit 1 ] [P-101]".
                if (tempNode.Text.ToUpper().StartsWith(text.ToUpper()))
                {
                    return tempNode;
                }
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv result = FindNodeByText(tempNode.Nodes, text);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// This method gets the next node in the tree
        /// </summary>
        /// <param name="node">specified node</param>
        /// <returns>TreeNode's next sibling</returns>
        public Syncfusion.Windows.Forms.Tools.TreeNodeAdv GetNextNode(Syncfusion.Windows.Forms.Tools.TreeNodeAdv node)
        {
            // Returns the next node in depth-first order: the first child, otherwise the next
            // sibling, otherwise the next sibling of the nearest ancestor that has one.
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
                    // The climb to an ancestor's next sibling is done by GetParentNode.
                    return GetParentNode(node);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A null node has no successor.
                return null;
            }
        }

        /// <summary>
        /// This method gets the parent node of the specified node
        /// </summary>
        /// <param name="node">specified node</param>
        /// <returns>parent node</returns>
        public Syncfusion.Windows.Forms.Tools.TreeNodeAdv GetParentNode(Syncfusion.Windows.Forms.Tools.TreeNodeAdv node)
        {
            // Reaching a node without a parent ends the walk with null, which marks the end of the
            // tree.
            if (node.Parent == null)
            {
                return null;
            }
            else if (node.Parent.NextNode == null)
            {
                // An ancestor with no next sibling is skipped, and the climb continues upward.
                return GetParentNode(node.Parent);
            }
            else
            {
                // The parent's next sibling is the next node after a finished subtree.
                return node.Parent.NextNode;
            }
        }

        /// <summary>
        /// This method finds out the given node text available under Tree.
        /// </summary>
        /// <param name="node">node from where to start searching .</param>
        /// <param name="text">node text to find.</param>
        /// <returns>TreeNode that starts with the specified text argument</returns>
        public Syncfusion.Windows.Forms.Tools.TreeNodeAdv FindNodeByText(Syncfusion.Windows.Forms.Tools.TreeNodeAdv node, string text)
        {
            // Searches forward from node in depth-first order, one recursive call per visited
            // node. It does not wrap around, so reaching the end of the tree returns null.
            if (node != null)
            {
                if (node.Text.ToUpper().StartsWith(text.ToUpper()))
                {
                    return node;
                }
                // The next node comes from GetNextNode, so the search continues across subtrees
                // and up to later root nodes.
                node = FindNodeByText(GetNextNode(node), text);
            }
            return node;
        }

        /// <summary>
        /// Node found by the last search. While it is null the next search starts at the tree's
        /// root nodes; otherwise it starts after the selected node. Editing the search text resets
        /// it.
        /// </summary>
        Syncfusion.Windows.Forms.Tools.TreeNodeAdv tempNode;

        /// <summary>
        /// This method handles the button click event which finds node 
        /// in the tree based on the find string
        /// </summary>
        /// <param name="sender">Sender object who raised the event</param>
        /// <param name="e">Event Args Associated with the event</param>
        private void btnFind_Click(object sender, EventArgs e)
        {
          
            //Check txtbox has value to search.
            if (txtFind.Text == null || txtFind.Text == "")
            {
                // An empty search box shows a message instead of searching.
                BELLATORMessagBox.ShowMessage("SID_NODATA_SEARCH", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The first search starts at the root nodes. Later searches start after the currently
            // selected node, so selecting another node by hand moves the starting point.
            if (tempNode == null)
                tempNode = FindNodeByText(treeViewAdv1.Nodes, txtFind.Text);
            else
                tempNode = FindNodeByText(GetNextNode(treeViewAdv1.SelectedNode), txtFind.Text);
            if (tempNode != null)
            {
                // The tree is collapsed, then the found node is selected, expanded and focused.
                // Selecting it also loads its grids through the selection handler.
                treeViewAdv1.CollapseAll();
                treeViewAdv1.SelectedNode = tempNode;
                treeViewAdv1.SelectedNode.Expand();
                treeViewAdv1.Focus();
            }
            else
            {
                // After a failed search tempNode is null, so the next click starts again from the
                // top of the tree.
                BELLATORMessagBox.ShowMessage("SID_ITEM_NOTFOUND", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// This method populates the controls based on the selection in the Mapping results grid
        /// </summary>
        /// <param name="sender">Sender object who raised the event</param>
        /// <param name="e">Event Args associated with the event</param>
        private void gridComponentHistMapping_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            // The clicked cell's identity tells the handler whether a summary row was clicked, and
            // such clicks are ignored.
            Syncfusion.Windows.Forms.Grid.GridCurrentCell cc = e.TableControl.CurrentCell;
            Syncfusion.Windows.Forms.Grid.GridCellModelBase cellModel = cc.Model;
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoIdentity tableCellStyle = e.TableControl.Model[cc.RowIndex, cc.ColIndex].CellIdentity as Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoIdentity;
            if (tableCellStyle.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.SummaryRow)
            {
                return;
            }
            // A right-click on a cell past the first four grid rows and outside the first column
            // opens the override mapping menu instead of highlighting.
            if (e.Inner.MouseEventArgs.Button == System.Windows.Forms.MouseButtons.Right && e.Inner.RowIndex > 3 && e.Inner.ColIndex >= 1)
            {
                this.contextMenuOverrideMapping.Show(this.gridComponentHistMapping, this.gridComponentHistMapping.PointToClient(Control.MousePosition));
            }
            else
            {
                //clear the selections in other 2 grid views (Historiantags and Site componentproperties)
                this.gridComponentHistMapping.TableControl.SelectRecords.Clear();
                this.gridHistTags.TableControl.Selections.Clear();
                this.gridComponentProperties.TableControl.Selections.Clear();
                //deactivating the current cell of other 2 grid views
                this.gridHistTags.TableControl.CurrentCell.Deactivate(true);
                this.gridComponentProperties.TableControl.CurrentCell.Deactivate(true);

                // The clicked mapping's SiteComponentPropID is compared with attribute row IDs.
                // Group mappings match group rows because both hold the qualifier value ID.
                BELLATORCompPropHistPropMapping map = this.gridComponentHistMapping.CurrencyManager.Current as BELLATORCompPropHistPropMapping;
                for (int i = 0; i < this.gridComponentProperties.Table.Records.Count; i++)
                {
                    BELLATORPlantItemProperty tmpProp = (this.gridComponentProperties.Table.Records[i].GetData()) as BELLATORPlantItemProperty;
                    if (map.SiteComponentPropID.ToString(SymConverter.Culture) == tmpProp.ID)
                    {
                        // The record index i is used directly as the row to activate, and the
                        // matching row is selected and made current.
                        this.gridComponentProperties.TableControl.CurrentCell.Activate(i, 0);
                        this.gridComponentProperties.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(i), false);
                        this.gridComponentProperties.Table.Records[i].SetCurrent();
                        this.gridComponentProperties.Refresh();
                        // Only the first matching attribute row is highlighted.
                        break;
                    }
                }
                //now do the same for historian tags grid
                for (int i = 0; i < this.gridHistTags.Table.Records.Count; i++)
                {
                    BELLATORUserHistData tmphist = (this.gridHistTags.Table.Records[i].GetData()) as BELLATORUserHistData;
                    // The tag grid row is matched by comparing the mapping's HistPropID with each
                    // tag's HistTagUID, and only the first match is highlighted.
                    if (map.HistPropID == tmphist.HistTagUID)
                    {
                        this.gridHistTags.TableControl.CurrentCell.Activate(i, 0);
                        this.gridHistTags.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(i), false);
                        this.gridHistTags.Table.Records[i].SetCurrent();
                        this.gridHistTags.Refresh();
                        break;
                    }
                }
            }
        }


        /// <summary>
        ///  This method populates the data on the current selected tab.
        /// </summary>
        public void Refresh()
        {
            // Rebuilds the tree and rebinds the grids under a wait cursor. BindGrids leaves both
            // component grids empty, so a node must be selected again afterwards.
            this.Cursor = Cursors.WaitCursor;
            this.PopulateTreeView();
            this.BindGrids();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// This method specifies that the Mapping UI supports Copy Record Method.
        /// </summary>
        /// <returns></returns>
        public bool SupportsCopyRecord()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that the Mapping UI supports Paste Record Method.
        /// </summary>
        /// <returns></returns>
        public bool SupportsPasteRecord()
        {
            return true;
        }

        /// <summary>
        /// This method saves the changes that has been made so far to the 
        /// data base....    
        /// </summary>        
        public void Save()
        {
            try
            {
            // Becomes true when any reached component has changes. It decides between the saved
            // and nothing-saved messages.
            bool isDirty = false;

            // Site components are reached only through types, their master component collection
            // and each master's site components, as set up by PopulateTreeView.
            foreach (BELLATORComponentType rrt in bellatorCompTypes)
            {                
                foreach (BELLATORMasterComponent rtc in rrt.MasterComponentObj)
                {                    
                    foreach (BELLATORSiteComponent scp in rtc.SiteComponentsObj)
                    {                       
                        // Only components whose WriteHisMaps report changes are processed.
                        if (scp.WriteHisMaps.GetChanges().Count != 0)
                        {
                            isDirty = true;
                          
                            BELLATORCompPropHistPropMappings myMappings = scp.WriteHisMaps.GetChanges();
                            BELLATORCompPropHistPropMappings custMappings = new BELLATORCompPropHistPropMappings();
                            foreach (BELLATORCompPropHistPropMapping tmpMap in myMappings)
                            {
                                // Override mappings are left out, so they are neither committed
                                // nor used to update tag IDs.
                                if (!tmpMap.IsOverride)
                                {
                                    custMappings.Add(tmpMap);
                                }                              


                            }
                            if (custMappings.Count > 0)
                            {
                                for (int i = 0; i < custMappings.Count; i++)
                                {
                                    bool isUpdateMapping = false;
                                    BELLATORCompPropHistPropMapping tmpMap = custMappings[i];
                                    // The mapping is first looked up as a simple property of its
                                    // component. If one is found, that property's HistTagID is set
                                    // to the mapped tag, or cleared for a deleted mapping, and
                                    // committed.
                                    BELLATORSiteComponentProperty mapProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteComPropObjForPropIDAndCompID(tmpMap.SiteComponentPropID, tmpMap.ComponentID);
                                    if (mapProp != null)
                                    {
                                        if (tmpMap.ObjectState == DBOperation.Delete)//delete
                                        {
                                            mapProp.HistTagID = "";
                                        }
                                        else
                                        {
                                            mapProp.HistTagID = tmpMap.HistPropID;
                                        }
                                        // The property is committed before the mapping's own ID
                                        // fields are blanked further down, so the lookup above
                                        // still sees the original ID.
                                        _lrrapp.DBManagerObj.CommitObject(mapProp);
                                    }
                                    else
                                    {
                                        // With no matching simple property, the mapping is treated
                                        // as a group mapping through its group value ID. A mapping
                                        // with neither leaves no tag ID anywhere.
                                        string tempGrpPropValID = tmpMap.GroupPropertyValID == null ? "" : tmpMap.GroupPropertyValID;
                                        if (tempGrpPropValID != "")
                                        {
                                            // The group qualifier value gets the mapped tag's ID,
                                            // or an empty ID for a deleted mapping, and is
                                            // committed.
                                            BELLATORSiteGroupPropertyQualifierValue mapGrpProp = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(tempGrpPropValID);
                                            if (mapGrpProp != null)
                                            {

                                                if (tmpMap.ObjectState == DBOperation.Delete)//delete
                                                {
                                                    mapGrpProp.HistTagID = "";
                                                }
                                                else
                                                {
                                                    mapGrpProp.HistTagID = tmpMap.HistPropID;
                                                }
                                                _lrrapp.DBManagerObj.CommitObject(mapGrpProp);
                                            }
                                        }
                                    }

                                    // A deleted mapping is removed from the model collection and
                                    // skips the field cleanup below.
                                    if (tmpMap.ObjectState == DBOperation.Delete)
                                    {
                                        BELLATORModel.CompPropHistPropMappings.Remove(tmpMap);
                                        isUpdateMapping = true;
                                    }
                                    if (!isUpdateMapping)
                                    {
                                        // A kept mapping with no property value ID gets an empty
                                        // SiteComponentPropID before it is committed. For a group
                                        // mapping this drops the qualifier value ID that the grids
                                        // show in that field.
                                        if (tmpMap.SiteComponentPropValID == "" || tmpMap.SiteComponentPropValID == null)
                                            tmpMap.SiteComponentPropID = "";
                                        // A kept mapping with no group value ID has all its group
                                        // fields blanked.
                                        if (tmpMap.GroupPropertyValID == null || tmpMap.GroupPropertyValID == "")
                                        {
                                            tmpMap.GroupPropertyID = "";
                                            tmpMap.LookupQualifierID = "";
                                            tmpMap.LookUpPropertiesID = "";
                                        }
                                    }



                                }
                            }
                            // All non-override changes of this component are committed together,
                            // and then the component's mapping list is refreshed.
                            _lrrapp.DBManagerObj.CommitCollection(custMappings);
                            scp.WriteHisMaps.RefreshCollection();
                        }
                    }
                }
              
            }

            if (isDirty)
            {
                // The group qualifier value collection is refreshed only after a save that had
                // changes.
                if (this._bellatorSiteCompGrpQualifierValues != null)
                    this._bellatorSiteCompGrpQualifierValues.RefreshCollection();
                // Historian bindings are registered again only when something was saved.
                _lrrapp.SetHistorianPropertyBinding(); //To register the Historian values on mapping save.
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
            {
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
            // The model's mapping collection is reloaded from the database after every Save, even
            // when nothing was saved.
            _lrrapp.DBManagerObj.PopulateCollection(BELLATORModel.CompPropHistPropMappings, false);
            // Clearing the find text also fires its change handler, which resets the search to
            // start at the top of the tree.
            txtFind.Clear();
            }
            catch (Exception ex)
            {
                // Any failure during Save is logged, at debug level, and shown to the user.
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "Save:" + ex.Message, Logger.Level.DEBUG);
                // The user sees a save error message; the log entry made just above is at debug
                // level.
                BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This method exports the gridComponentHistMapping grid content to excel file.
        /// </summary>
        public void Export()
        {
            // Export works only while the mapping grid has an active current cell; otherwise an
            // error message is shown.
            if (this.gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel exporter = new ExportToExcel(this.gridComponentHistMapping);
                exporter.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }

        /// <summary>
        /// This method specifies that this UI has no support for Copy Master Properties functionality.
        /// </summary>
        /// <returns></returns>
        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        /// <summary>
        /// Empty Implementation as Site Component UI doesn't do any copying.
        /// </summary>
        public void CopyRecord()
        {
        }

        /// <summary>
        /// Empty Implementation as Site Component UI doesn't do any pasting.
        /// </summary>
        public void PasteRecord()
        {
        }
        /// <summary>
        /// Empty Implementation - as this method is not supported.
        /// </summary>        
        public void CopyMasterProperties()
        {
        }

        /// <summary>
        /// Empty Implementation - as this method is not supported.
        /// </summary>        
        public void Paste()
        {

        }

        /// <summary>
        /// Empty Implementation - as this method is not supported.
        /// </summary>
        public void Copy()
        {

        }

        /// <summary>
        ///  This method prints the current records of grid.
        /// </summary>
        public void Print()
        {
            // Each grid whose current cell is active is printed without preview, so more than one
            // grid can be printed by one call.
            GridGroupingPrint printObj;
            if (this.gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
              printObj.PrintData(this.gridComponentHistMapping,false);
            }
            if (this.gridComponentProperties.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
                printObj.PrintData(this.gridComponentProperties,false);
            }
            if (this.gridHistTags.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
                printObj.PrintData(this.gridHistTags,false);
            }
        }

        /// <summary>        
        /// This method deletes the current records of grid.
        /// </summary>
        public void Delete()
        {
            // Deleting through the utilities raises RecordDeleting for each record. The
            // confirmation there depends on the delete flags, because this path does not press the
            // Delete key.
            SyncGridUtilities.DeleteRecords(this.gridComponentHistMapping);
        }

        /// <summary>
        /// This method specifies that one level (i.e. one grid) can be selected at a time with Arrange Columns control.
        /// </summary>
        public void ArrangeColumns()
        { 
        }

        /// <summary>
        ///  This method clears the all filters in current active grid.
        /// </summary>
        public void ClearFilter()
        {
            // Filters are cleared on all three grids, not only on the active one.
            this.gridComponentHistMapping.TableDescriptor.RecordFilters.Clear();
            this.gridHistTags.TableDescriptor.RecordFilters.Clear();
            this.gridComponentProperties.TableDescriptor.RecordFilters.Clear();
        }

        /// <summary>
        /// Empty Implementation as this UI has no support for Import from Excel functionality.
        /// </summary>
        public void ImportToExcel()
        {
        }

        /// <summary>
        /// This method specifies that this UI has no suport for Level Functionalities.
        /// </summary>
        public void RightLevel()
        {
            //For arrange hierarchical grid rows
        }
        public void LeftLevel()
        {
            //For arrange hierarchical grid rows
        }
        public void UpLevel()
        {
            //For arrange hierarchical grid rows
        }
        public void DownLevel()
        {
            //For arrange hierarchical grid rows
        }

        /// <summary>         
        /// This method specifies that this UI doesn't have Copy Functionality Supported.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsCopy()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI doesn't have Paste Functionality Supported.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsPaste()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI has no support for Export Functionality.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsExport()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI has support for Save Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsSave()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that this UI has support for Refresh Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsRefresh()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that this UI has support for Delete Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsDelete()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that this UI has support for Print Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsPrint()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that this UI has no suport for Arrange Columns Controls.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsArrangeColumns()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI has support for Clear Filter Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsClearFilter()
        {
            return true;
        }

        /// <summary>
        /// This method specifies that this UI has no suport for Inserting New Rows Functionality.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsInsertNewRows()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI has support for Selection Paste Functionality.
        /// </summary>
        /// <returns>Returns boolean true.</returns>
        public bool SupportsSelectionPaste()
        {
            return true;
        }

        /// <summary>
        /// Pastes the records held on the clipboard into the mapping grid through the shared grid
        /// utilities.
        /// </summary>
        public void SelectionPaste()
        {
            //This method paste all the selection records from clipboard to grid.
            SyncGridUtilities.PasteSelection(this.gridComponentHistMapping);
        }

        /// <summary>
        /// Empty Implementation...This method does nothing as no tabular data is available in the user control..
        /// </summary>
        public void InsertNewRows()
        {
        }

       
        /// <summary>
        /// This method specifies that this UI has no suport for Import from Excel Functionality.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsImportToExcel()
        {
            return false;
        }

        /// <summary>
        /// This method specifies that this UI has no suport for Level functionalities.
        /// </summary>
        /// <returns>Returns boolean false.</returns>
        public bool SupportsLevel()
        {
            return false;
        }

        /// <summary>
        /// This property gets the parent tab control for the object..
        /// </summary>
        public System.Windows.Forms.TabControl ParentTabControl
        {            
            set
            {
                _parentTabControl = value;
            }
            get
            {
                return this._parentTabControl;
            }
        }

        public System.Windows.Forms.TabPage ParentTabPage
        {
            set
            {
                _parentTabPage = value;
            }
            get
            {
                return this._parentTabPage;
            }
        }

        private void gridComponentProperties_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            //Highlight the corresponding records in both Historian Tag grid and
            //the Mapping Grid
            this.gridComponentHistMapping.TableControl.SelectRecords.Clear();
            this.gridComponentHistMapping.TableControl.Selections.Clear();
            this.gridHistTags.TableControl.Selections.Clear();
            this.gridComponentHistMapping.TableControl.CurrentCell.Deactivate(true);
            this.gridHistTags.TableControl.CurrentCell.Deactivate(true);
            //Highlight the corresponding site component property row
            BELLATORPlantItemProperty siteComponentProp = this.gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            BELLATORSiteComponent cp = treeViewAdv1.SelectedNode.Tag as BELLATORSiteComponent;
            // Records are scanned in their current order, and the first mapping of the clicked
            // attribute wins.
            for (int i = 0; i < this.gridComponentHistMapping.Table.Records.Count; i++)
            {
                BELLATORCompPropHistPropMapping mapp = (this.gridComponentHistMapping.Table.Records[i].GetData()) as BELLATORCompPropHistPropMapping;
                if (mapp.SiteComponentPropID.ToString(SymConverter.Culture) == siteComponentProp.ID)
                {
                    // The record index is shifted by four to get the grid row to activate, so
                    // record 0 goes to row 4.
                    this.gridComponentHistMapping.TableControl.CurrentCell.Activate(i + 4, 0);
                    this.gridComponentHistMapping.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(i + 4), true);
                    this.gridComponentHistMapping.Table.Records[i].SetCurrent();
                    this.gridComponentHistMapping.Refresh();
                    //For selecting HistTag corresponding to the SiteComponent
                    for (int j = 0; j < this.gridHistTags.Table.Records.Count; j++)
                    {
                        BELLATORUserHistData histTagObj = (this.gridHistTags.Table.Records[j].GetData()) as BELLATORUserHistData;
                        // The tag grid row whose HistTagUID equals the mapping's HistPropID is
                        // highlighted, and the search stops at the first match.
                        if (mapp.HistPropID == histTagObj.HistTagUID)
                        {
                            this.gridHistTags.TableControl.CurrentCell.Activate(j, 0);
                            this.gridHistTags.TableModel.Selections.SelectRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(j), false);
                            this.gridHistTags.Table.Records[j].SetCurrent();
                            this.gridHistTags.Refresh();
                            break;
                        }
                    }
                    // Returning here keeps the clearing below from undoing the highlight just
                    // made.
                    return;
                }
                else
                {
                    // Runs for each record that does not match, clearing selections in all three
                    // grids. If no mapping matches the clicked attribute, nothing stays selected
                    // anywhere.
                    this.gridHistTags.TableModel.Selections.Clear();
                    this.gridHistTags.Refresh();
                    this.gridComponentHistMapping.TableModel.Selections.Clear();
                    this.gridComponentHistMapping.Refresh();
                    this.gridComponentProperties.TableModel.Selections.Clear();
                    this.gridComponentProperties.Refresh();
                }

            }
        }

        private void treeViewAdv1_MouseMove(object sender, MouseEventArgs e)
        {

            // The node under the pointer is found from the mouse position; empty space gives null
            // and nothing changes.
            Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv = treeViewAdv1.GetNodeAtPoint(e.X, e.Y);
            if (treeNodeAdv != null)
            {

                string descriptionText = "";
                int index = treeNodeAdv.Index;
                // oldIndex is updated before the Tag check, so a node without a Tag is not
                // processed again while the pointer stays on it.
                if (index != oldIndex)
                {
                    oldIndex = index;
                    object treeTag = treeNodeAdv.Tag;
                    // Type nodes have no Tag and keep their current help text.
                    if (treeTag == null) return;
                    // Only site component nodes are read through reflection. Master component
                    // nodes fall through and get empty help text.
                    if (treeTag.GetType().Name.Equals("BELLATORSiteComponent"))
                    {
                        // Description, PlantUnit and EquipmentTag are read by reflection, and a
                        // null value becomes "".
                        string description = treeTag.GetType().GetProperty("Description").GetValue(treeTag, null) == null ? "" : treeTag.GetType().GetProperty("Description").GetValue(treeTag, null).ToString();
                        string plntLevelNo = treeTag.GetType().GetProperty("PlantUnit").GetValue(treeTag, null) == null ? "" : treeTag.GetType().GetProperty("PlantUnit").GetValue(treeTag, null).ToString();
                        string equiptag = treeTag.GetType().GetProperty("EquipmentTag").GetValue(treeTag, null) == null ? "" : treeTag.GetType().GetProperty("EquipmentTag").GetValue(treeTag, null).ToString();
                        BELLATORChildModel childmodel = BELLATORModel.ChildModel;
                        string leveltext = "";
                        // The plant unit is looked up as a level name only when it is not empty.
                        if (plntLevelNo != null && plntLevelNo != "")
                            leveltext = childmodel.GetPlantLevelName(plntLevelNo);
                        // The help text joins the non-empty parts with line breaks. For example
                        // description "Feed pump", level "Unit 1" and tag "P-101" give "Feed pump
                        // \n Unit 1 \n P-101". With no description it shows the level and tag
                        // only.
                        if (description == "")
                            descriptionText = leveltext + " \n " + equiptag; //show plant level+equip tag.
                        else if (leveltext == "")
                            descriptionText = description + " \n " + equiptag; //show description+equip tag.
                        else if (equiptag == "")
                            descriptionText = description + " \n " + leveltext; //show description+plant level.
                        else
                            descriptionText = description + " \n " + leveltext + " \n " + equiptag; //show all.

                    }
                    // The computed text becomes the hovered node's help text.
                    treeNodeAdv.HelpText = descriptionText;
                }

            }

        }

        private void txtFind_TextChanged(object sender, EventArgs e)
        {
            // Changing the search text means the next Find starts from the root nodes again.
            tempNode = null;
        }
        private void menuEdit_Click(object sender, System.EventArgs e)
        {
            // Editing is offered only for site component nodes; type and master nodes without a
            // matching Tag are ignored.
            Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv = treeViewAdv1.SelectedNode;
            if (treeNodeAdv != null)
            {
                object treeTagObj = treeNodeAdv.Tag;
                if (treeTagObj == null)
                {
                    return;
                }
                if (treeTagObj.GetType().Name.Equals("BELLATORSiteComponent"))
                {
                    // The site component's ID is read by reflection, turned into a string, and
                    // passed in a one-item list to the UI manager's window request.
                    string scobjid = treeTagObj.GetType().GetProperty("SiteComponentID").GetValue(treeTagObj, null) == null ? "" : treeTagObj.GetType().GetProperty("SiteComponentID").GetValue(treeTagObj, null).ToString();
                    ArrayList objectStack = new ArrayList();
                    objectStack.Add(scobjid);
                    _lrrapp.LRRUIManagerObj.ShowWindow(240, objectStack);
                    SiteComponentEntry addWindow = new SiteComponentEntry(scobjid);
                }
            }
        }
        /// <summary>
        /// This method clears the sorting in the grid.
        /// </summary>
        /// <returns></returns>
        public void ClearSort()
        {
            // Sorting is cleared on all three grids.
            GridUtilities.SyncGridUtilities.ClearSort(this.gridComponentHistMapping);
            GridUtilities.SyncGridUtilities.ClearSort(this.gridComponentProperties);
            GridUtilities.SyncGridUtilities.ClearSort(this.gridHistTags);
        }

        /// <summary>
        /// This method specifies that this UI has support for Clear Sort functionality.
        /// </summary>
        /// <returns></returns>
        public bool SupportsClearSort()
        {
            return true;
        }

        private void TableControl_ActivateToolTip(object sender, Syncfusion.Windows.Forms.Grid.GridActivateToolTipEventArgs e)
        {
            // Shared by the attribute grid and the tag grid. The sender is not checked, so one
            // hover computes tips for both grids from the same row index.
            string uomdes = null;
            try
            {

                // Records start at grid row 3, so record index is RowIndex minus 3; for example
                // row 5 shows record 2.
                if (e.RowIndex > 2)
                {
                    string modelUOM = null;
                    string uidisplay = null;
                    string Description = null;
                    string date = null;
                    //making the cellTip text to be null. if the criteria is not satisfied, 
                    //user should not find any values...
                    gridComponentProperties.TableDescriptor.Appearance.AnyRecordFieldCell.CellTipText = null;
                    gridHistTags.TableDescriptor.Appearance.AnyRecordFieldCell.CellTipText = null;

                    // Bound check: with 4 tag records, row 6 gives 4 > 4 false and reads record 3,
                    // while row 7 gives 5 > 4 and is skipped.
                    if (!(e.RowIndex - 2 > this.gridHistTags.Table.Records.Count))
                    {
                    object data = gridHistTags.Table.Records[e.RowIndex - 3].GetData();
                    if (data != null)
                    {
                        // The tag's UOM type ID is read by reflection. When present, its type name
                        // becomes uomdes.
                        string uomtypeid = data.GetType().GetProperty("UOMTypeID").GetValue(data, null) == null ? "" : data.GetType().GetProperty("UOMTypeID").GetValue(data, null).ToString();
                        if (uomtypeid != "")
                        {
                            LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomtypeid);
                            uomdes = uomTypeObj.Name;
                        }
                        // The model UOM and interface units IDs are read by reflection, with null
                        // turned into "", and converted to unit names.
                        string modelUOMID = data.GetType().GetProperty("ModelUOM").GetValue(data, null) == null ? "" : data.GetType().GetProperty("ModelUOM").GetValue(data, null).ToString();
                        if (modelUOMID != null)
                        {
                            modelUOM = BELLATORModel.ChildModel.GetUOMNameFromID(modelUOMID);
                        }
                        string uidisplayID = data.GetType().GetProperty("InterfaceUnits").GetValue(data, null) == null ? "" : data.GetType().GetProperty("InterfaceUnits").GetValue(data, null).ToString();
                        if (uidisplayID != null)
                        {
                            uidisplay = BELLATORModel.ChildModel.GetUOMNameFromID(uidisplayID);
                        }

                        // Several forms of the tip are tested in turn, and a later matching test
                        // overwrites an earlier one. With model unit, display unit and type all
                        // present, the first form lists all three.
                        if (modelUOM != "" && uidisplay != "" && uomdes != null)
                        {
                            Description = BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + modelUOM + "\n" +
                                BELLATORHeaderText.GetHeaderString("SID_UIUOM") + ":" + uidisplay + "\n" +
                                BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + uomdes;
                        }
                        if (modelUOM == "" && uidisplay != "" && uomdes != null)
                        {
                            Description = BELLATORHeaderText.GetHeaderString("SID_UIUOM") + ":" + uidisplay + "\n" +
                                uomdes;
                        }

                        if (modelUOM == "" && uidisplay == "" && uomdes != null)
                        {
                            Description = BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + uomdes;
                        }


                        if (modelUOM != null && uidisplay == null && uomdes != null)
                        {
                            Description = BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + modelUOM + "\n" +
                                BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + uomdes;
                        }
                        // The tip applies to every record cell of the tag grid.
                        gridHistTags.TableDescriptor.Appearance.AnyRecordFieldCell.CellTipText = Description;
                    }
                    }


                    // With no component selected, the attribute grid has no data and gets no tip.
                    if (this.gridComponentProperties.DataSource == null)
                    {
                        return;
                    }
                    // The same bound check as for the tag grid, against the attribute grid's
                    // record count.
                    if (e.RowIndex - 2 > this.gridComponentProperties.Table.Records.Count) return;
                    object data1 = gridComponentProperties.Table.Records[e.RowIndex - 3].GetData();
                    if (data1 != null)
                    {
                        // The row's ID is read by reflection and looked up as a site component
                        // property. When no property is found there is no tip.
                        string id1 = data1.GetType().GetProperty("ID").GetValue(data1, null) == null ? "" : data1.GetType().GetProperty("ID").GetValue(data1, null).ToString();
                        if (id1 != "")
                        {
                            BELLATORSiteComponentProperty preObj;
                            preObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(id1);
                            if (preObj == null) return;

                            // A blank or missing UOM gives an empty model unit name.
                            if (preObj.UOM != null && preObj.UOM.Trim() != "")
                            {
                                modelUOM = BELLATORModel.ChildModel.GetUOMNameFromID(preObj.UOM);
                            }

                            else
                            {
                                modelUOM = "";
                            }

                            // A blank or missing UOM type gives an empty type name.
                            if (preObj.UOMTypeID != null && preObj.UOMTypeID.Trim() != "")
                            {
                                LRRUOMType uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(preObj.UOMTypeID);
                                uomdes = uomTypeObj.Name;

                            }
                            else
                            {
                                uomdes = "";
                            }

                            // Type "1" is shown as Simple; any other value, including null, as
                            // Group.
                            string preType = preObj.Type == null ? "" : preObj.Type.ToString(SymConverter.Culture);
                            if (preType == "1")//simple
                            {
                                date = "Simple";
                            }
                            else
                            {
                                date = "Group";
                            }
                            // Both unit strings and the type label are set on every path above, so
                            // this three-line form is always built. When the model unit is empty,
                            // the next test replaces it with a two-line form.
                            if (modelUOM != null && uomdes != null && date != null)
                            {
                                Description =
                            BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + modelUOM + "\n" +
                             BELLATORHeaderText.GetHeaderString("SID_UOMTYPE") + ":" + uomdes + "\n" +
                                BELLATORHeaderText.GetHeaderString("SID_PROPERTYTYPE") + ":" + date;
                            }
                            if (modelUOM == "" && uomdes != null && date != null)
                            {
                                Description =
                            BELLATORHeaderText.GetHeaderString("SID_MODELUOM") + ":" + uomdes + "\n" +
                                BELLATORHeaderText.GetHeaderString("SID_PROPERTYTYPE") + ":" + date;
                            }
                            gridComponentProperties.TableDescriptor.Appearance.AnyRecordFieldCell.CellTipText = Description;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Any failure while building the tips is logged at error level and the tooltip is
                // left as it is.
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "TableControl_ActivateToolTip Event:" +
                                  ex.Message, Logger.Level.ERROR);
            }

        }

        public void CopyUOMTypes()
        {
           //Empty implementation..
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public void PrintPreview()
        {
            //Print with preview option.
            GridGroupingPrint printObj;
            if (this.gridComponentHistMapping.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
                printObj.PrintData(this.gridComponentHistMapping,true);
            }
            if (this.gridComponentProperties.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
                printObj.PrintData(this.gridComponentProperties,true);
            }
            if (this.gridHistTags.TableControl.CurrentCell.IsActive)
            {
                printObj = new GridGroupingPrint();
                printObj.PrintData(this.gridHistTags,true);
            }
          
        }

        public void ShowPropertyList()
        {//Empty implementation..
        }

        public void ShowComponentList()
        {//Empty implementation..
        }
        public bool SupportsResultsFilter()
        {
            return false;
        }

        /// <summary>
        /// Supplies the summary method for the column named "Name". That summary feeds the hidden
        /// summary row used in the attribute group captions.
        /// </summary>
        private void gridComponentHistMapping_QueryCustomSummary(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryCustomSummaryEventArgs e)
        {
            switch (e.SummaryColumn.Name)
            {
                case "Name":
                    e.SummaryDescriptor.CreateSummaryMethod = new Syncfusion.Grouping.CreateSummaryDelegate(PropertyNameSummary.CreateSummaryMethod);
                    break;   
            }
        }

        public void LeftColMovement()
        {//Empty implementation..
        } 
        public void RightColMovement()
        {//Empty implementation..
        } 

        /// <summary>
        /// Runs when a cell of the mapping grid is validated. Only the effective time column is
        /// editable, so a non-null control value is taken as a DateTime.
        /// </summary>
        private void gridComponentHistMapping_TableControlCurrentCellValidating(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventArgs e)
        {
            BELLATORCompPropHistPropMapping currentRecord = this.gridComponentHistMapping.CurrencyManager.Current as BELLATORCompPropHistPropMapping;
            string id = currentRecord.SiteComponentPropID;
            // An empty control value is accepted without any check.
            if (e.TableControl.CurrentCell.Renderer.ControlValue == null) return;
            DateTime p = (DateTime)e.TableControl.CurrentCell.Renderer.ControlValue;
            BELLATORCompPropHistPropMappings maps = null;
            // Mappings are gathered from the model collection: by attribute ID for simple
            // mappings, otherwise by group property ID and group value ID.
            if (id != null && id.Trim() != "")
            {
                maps = BELLATORModel.CompPropHistPropMappings.FilterBySiteCompPropID(id);
            }
            else
            {
                maps = BELLATORModel.CompPropHistPropMappings.FilterByGroupPropID(currentRecord.GroupPropertyID, currentRecord.GroupPropertyValID);
            }
            foreach (BELLATORCompPropHistPropMapping t in maps)
            {
                // A clash needs the exact same instant and a different tag. The record being
                // edited has the same tag as itself, so its own old value never counts as a clash.
                if (t.EffectivePlantTime.Subtract(p).Ticks == 0 && t.HistPropID != currentRecord.HistPropID)
                {
                    MessageBox.Show(this, "Cannot have two records with same Plant Effective Time!!");
                    // On a clash the edit is rolled back and validation is cancelled, so the cell
                    // keeps its previous time.
                    e.TableControl.CurrentCell.RejectChanges();
                    e.Inner.Cancel = true;
                    break;
                }
            }
        }
        public void PageSetup()
        {
            // Opens the page setup through the grid printing helper.
            GridGroupingPrint printObj = new GridGroupingPrint();
            printObj.PageSetUp();
        }
        public void Undo()
        {
        }


        public bool SupportsPageSetup()
        {
            return true;
        }
        public bool SupportsUndo()
        {
            return false;
        }

        public void OpenCompositeView()
        {
           //Empty implementation..
        } 

        public void TransposeView()
        {
          //Empty implementation..
        }
        
        public void OpenQuery()
        {
          //Empty implementation..
        }

        public void OpenView()
        {
        }

        public bool SupportsCompositeView()
        {
            return false;
        }
        private void SetFoucsOnLastMappingRecord(string _mappingId)
        {

            // Every record with the given MappingId is made current, selected and added to the
            // selected records; the loop does not stop at the first match.
            foreach (Syncfusion.Grouping.Record record in this.gridComponentHistMapping.TableControl.Table.Records)
            {
                BELLATORCompPropHistPropMapping mappingObject = record.GetData() as BELLATORCompPropHistPropMapping;
                if (mappingObject != null)
                {
                    if (mappingObject.MappingId == _mappingId)
                    {
                        record.SetCurrent();
                        record.SetSelected(true);
                        this.gridComponentHistMapping.TableControl.Table.SelectedRecords.Add(record);
                    }
                }

            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The Delete key sets the flag before the base class handles the key, so the grid's
            // record-deleting event sees it during the same key press.
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        void gridComponentHistMapping_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            // Only a Delete key press triggers the confirmation prompt. The answer is kept for
            // every further record deleted before the next key press.
            if (_isDeletePress)
            {
                DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _isRecordeDel = true;
                }
                else
                {
                    _isRecordeDel = false;
                }
                // The flag is cleared after one prompt, so the other records in the same deletion
                // use the stored answer without asking again.
                _isDeletePress = false;
            }
            // Deletion is cancelled unless the last stored answer was Yes.
            if (!_isRecordeDel)
            {
                 e.Cancel = true;
            }
        }

        private void gridComponentHistMapping_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            // Cells with row index -1 are skipped before the display element is examined.
            if (e.TableCellIdentity.RowIndex == -1) return;

            // Only record rows are styled. Captions, headers, filter bars and summaries keep their
            // normal look.
            if (e.TableCellIdentity.DisplayElement is Syncfusion.Windows.Forms.Grid.Grouping.GridRecordRow)
            {
                BELLATORCompPropHistPropMapping histMapping = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as BELLATORCompPropHistPropMapping;
                if (histMapping != null)
                {
                    // Override mappings get a CornflowerBlue interior in every column after the
                    // first, so they stand out from ordinary mappings.
                    if (histMapping.IsOverride)
                    {
                        if (e.TableCellIdentity.ColIndex > 0)
                        {
                            e.Style.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText,
                                Color.CornflowerBlue);

                        }

                    }
                }

            }
        }

        private void menuItem1_Click_1(object sender, EventArgs e)
        {

        }

        private void xpToolBar1_Click(object sender, EventArgs e)
        {

        }
    }
  
}
