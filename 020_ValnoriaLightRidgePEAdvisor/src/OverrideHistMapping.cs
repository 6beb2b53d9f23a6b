/*
 * Shows a dialog where the user views, adds, deletes and picks the active one of the override
 * mappings for one historian-tag-to-property mapping. The constructor reads the application object
 * and builds the controls. It then marks the model's active override in the selection helper
 * _unBound before BindGrids fills three grids: the mapping's single property, all historian tags,
 * and the override rows for the mapping id, plus a default row built from the mapping itself when
 * needed. The Map button turns the current tag and current property into a new override row, which
 * is added both to the per-mapping list overrideHistPropMappings and to the model-wide collection.
 * Moving the current cell in the override grid picks the active row, and the Save button commits
 * the model collection and copies the active or default row back into the mapping and its site
 * component property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.AccessControl;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Drawing;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Among the members in the supporting methods region, only Undo does work and only
    /// SupportsUndo returns true; every other Supports query returns false and the remaining
    /// commands have empty bodies. Saving is reached through the toolbar's Save button, not through
    /// Save.
    /// </summary>
    public class OverrideHistMapping : System.Windows.Forms.Form, ILRRUIContainer
    {
        private System.Windows.Forms.Panel panelHistMapping;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelProperty;
        private System.Windows.Forms.Panel panelHistData;
        /// <summary>
        /// gridComponentProperties shows the one property built in BindGrids, gridHistTags lists
        /// every historian tag from the model, and gridComponentHistMapping holds the override
        /// rows; Map reads the current row of the first two and adds to the third.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponentProperties;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridHistTags;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComponentHistMapping;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemMap;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
        /// <summary>
        /// The image list feeds both toolbar buttons; each button picks its picture by ImageIndex.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Owns the image list, which takes this container in its constructor, so Dispose releases
        /// it through components.Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Historian tag list taken from the model in BindGrids; it is the data source of the tag
        /// grid and of the tag column's drop-down in the override grid.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORHistDatas _bellatorHist = null;        
        private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentGroupProperties _siteCompGroupedProperties = null;
        private Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues = null;
        private BELLATORSiteComponentProperties _bellatorSiteCompPpties;
        private BELLATORSiteGroupPropertyQualifierValues _bellatorSiteCompGrpQualifierValues;
        /// <summary>
        /// The mapping passed to the constructor. Its MappingId selects the override rows, its
        /// fields seed the default row, and Save and SetActiveMapping change its IsOverride flag.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORHistPropCompPropMapping _histPropCompMapping;
        /// <summary>
        /// Read from the AppDomain in the constructor; Map reads its options and Save commits
        /// through its DBManagerObj, so the host must have stored it under "AppObject" first.
        /// </summary>
        private BELLATORApp _lrrapp = null;
        /// <summary>
        /// Override rows for this mapping id only; it is the mapping grid's data source, and Map
        /// and AddDefaultMapObject add new rows here as well as to the model-wide collection.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATOROverrideHistMappings overrideHistPropMappings;        
        /// <summary>
        /// Holds exactly one property, built in BindGrids; it backs the property grid and the
        /// drop-down of the override grid's first column.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORPlantItemProperties propertiesObj;
        private Valnoria.LightRidge.BusinessObjects.BELLATOROverrideHistMappings overrideMappings;
        /// <summary>
        /// Row the user last made current in the override grid; it stays null until
        /// TableControlCurrentCellChanging runs, and Save skips SetActiveMapping on the model while
        /// it is null.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATOROverrideHistMapping activeHistMapping = null;
        /// <summary>
        /// Default row created by AddDefaultMapObject from the fields of _histPropCompMapping.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATOROverrideHistMapping defaultMapObject = null;
        /// <summary>
        /// Selection helper wired onto the override grid; records are checked or unchecked with
        /// SetRecord, and GetSelectedRecords returns the checked ones, which this form treats as
        /// the active mapping.
        /// </summary>
        private Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn _unBound = new GridUnBoundColumn();
        /// <summary>
        /// Model-wide override collection, assigned by a field initializer so it already exists
        /// when the constructor body calls SetActiveMapping. Save commits this collection's
        /// changes.
        /// </summary>
        private BELLATOROverrideHistMappings overridHistMappingModelObject = BELLATORModel.OverrideHistPropMaps;
        private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent selectedSiteComponent = null;
        /// <summary>
        /// Site component property whose HistTagID Save rewrites and commits when the active
        /// mapping is saved.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty selectedSiteComponentPpty = null;
        /// <summary>
        /// Set to true by every current-cell change in the override grid, and reset only when the
        /// user re-picks the already active row; Save pushes the active mapping back only while it
        /// is true.
        /// </summary>
        private bool isActiveChanged = false;
        /// <summary>
        /// Set by ProcessCmdKey when Delete is pressed and cleared by RecordDeleting after it
        /// prompts, so the prompt appears once per key press.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Answer to the last delete prompt. It is kept after the prompt, so a deletion raised
        /// without a new Delete key press is allowed or cancelled by the earlier answer.
        /// </summary>
        private bool _isRecordeDel = false;

        /// <summary>
        /// Order matters here. Controls must exist before BindGrids configures them, and
        /// SetActiveMapping runs before BindGrids: when the model's active row is the default one,
        /// it sets IsOverride to false, which then lets AddDefaultMapObject create a default row if
        /// the model lacks one. Both button handlers are attached in code; the grid and form events
        /// are attached in InitializeComponent.
        /// </summary>
        public OverrideHistMapping(Valnoria.LightRidge.BusinessObjects.BELLATORHistPropCompPropMapping histPropCompMapping)
        {
            _lrrapp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _histPropCompMapping = histPropCompMapping;
            InitializeComponent();
            SetActiveMapping(histPropCompMapping.MappingId);
            _bellatorSiteCompPpties = BELLATORModel.SiteComponentPropertiesObj;
            BindGrids(_histPropCompMapping);
            barItemMap.Click += new EventHandler(barItemMap_Click);
            barItemSave.Click += new EventHandler(barItemSave_Click);
          
        }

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

        /// <summary>
        /// Builds the three grids. It reads the _histPropCompMapping field rather than the
        /// parameter; the constructor passes that same object, so both are equal on that path.
        /// </summary>
        private void BindGrids(BELLATORHistPropCompPropMapping histPropComPropObj)
        {
            // The model's tag list is captured here so that the tag grid and the tag drop-down
            // below share one source.
            _bellatorHist = BELLATORModel.HistDatas;

            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentProperties);
            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentHistMapping);
            SyncGridUtilities.InitializeGridLookAndFeel(gridHistTags);

            // Columns are cleared and added as name and mapping-name pairs; the name is the header
            // string looked up from a resource key, and the lines that follow index the columns by
            // that same string.
            gridHistTags.TableDescriptor.Columns.Clear();
            gridHistTags.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistTag");
            gridHistTags.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC"), "GeneralDesc");
            gridHistTags.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMMENTS"), "Comments");
            gridHistTags.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INTERFACEVALUE"), "DisplayInterfaceValue");
            gridHistTags.TableDescriptor.Columns[Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;
            gridHistTags.TableDescriptor.Columns[Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_GENERAL_DESC")].AllowFilter = true;
            // The grid fills {RecordCount} with the number of records when it draws the caption.
            gridHistTags.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG") + ": {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEM");
            gridHistTags.DataSource = _bellatorHist;

            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentProperties);
            SyncGridUtilities.InitializeGridLookAndFeel(gridComponentHistMapping);

            gridComponentProperties.TableDescriptor.Columns.Clear();

            gridComponentProperties.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "Name");
            gridComponentProperties.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTEDESC"), "Description");
            gridComponentProperties.TableOptions.AllowDropDownCell = true;
            gridComponentProperties.TopLevelGroupOptions.CaptionText = " {RecordCount} Items";

            // One branch below adds the single property; which one depends on whether the mapping
            // has a group property.
            propertiesObj = new BELLATORPlantItemProperties();
             
            // A plain property is looked up by SiteComponentPropID and must exist in the model,
            // since its fields are read at once. Its ID and PropertyID both take the property's
            // own ID, and that ID is what the first column's drop-down matches on.
            if (_histPropCompMapping.GroupPropertyID == null)
            {
                string propID = _histPropCompMapping.SiteComponentPropID;

                BELLATORSiteComponentProperty property =
                BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propID);

                BELLATORPlantItemProperty plantItemProp = new BELLATORPlantItemProperty();
                plantItemProp.ID = property.ID;
                plantItemProp.PropertyID = property.ID;
                plantItemProp.Name = property.Name;
                plantItemProp.Description = property.Description;
                propertiesObj.Add(plantItemProp);

            }
            else if(_histPropCompMapping.GroupPropertyID != null)
            {
                // For a group property, the plant item's ID is the qualifier value ID rather than
                // the property ID. The drop-down matches rows on ID, so override rows must carry
                // that qualifier value ID in SiteComponentPropID to show a name.
                string groupPropID = _histPropCompMapping.GroupPropertyID;

                BELLATORSiteComponentGroupProperty grpPropery =
                BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID);

                // The qualifier value is looked up by the mapping's GroupPropertyValID; together
                // with the group property it must exist, since fields of both are read below.
                BELLATORSiteGroupPropertyQualifierValue fracProp = 
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(_histPropCompMapping.GroupPropertyValID);


                BELLATORPlantItemProperty plantItemProp = new BELLATORPlantItemProperty();
                plantItemProp.ID = fracProp.SiteGroupPropertyQualifierValueID;
                plantItemProp.PropertyID = grpPropery.SiteComponentPropID;                
                plantItemProp.GroupPropertyID = grpPropery.GroupPropertyID;
                plantItemProp.SiteGroupPropertyQualifierValueID = fracProp.SiteGroupPropertyQualifierValueID;
                // The name comes from the mapping's ComponentPropertyName, while the description
                // comes from the group property.
                plantItemProp.Name = _histPropCompMapping.ComponentPropertyName;
                plantItemProp.Description = grpPropery.AttributeDescription;
                plantItemProp.LookupQualifierID = fracProp.LookUpQualifierID;
                plantItemProp.LookupPropertiesID = fracProp.LookUpPropertiesID;
                propertiesObj.Add(plantItemProp);

            }

            gridComponentProperties.DataSource = propertiesObj;

            // Only override rows whose parent mapping id matches are loaded into the local list.
            overrideHistPropMappings = overridHistMappingModelObject.GetOverrideMappingsFromHistPropMappingID(_histPropCompMapping.MappingId);

            // For rows tied to a group value, SiteComponentPropID is overwritten with
            // GroupPropertyValID so the first column's drop-down, which matches on qualifier value
            // IDs, can show the name. ObjectState is saved and put back around the assignment so
            // this display change leaves the row in the state it was loaded with.
            foreach (BELLATOROverrideHistMapping mapping in overrideHistPropMappings)
            {
                if(mapping.GroupPropertyValID != null && mapping.GroupPropertyValID != "")
                {
                    DBOperation state = mapping.ObjectState;
                    mapping.SiteComponentPropID = mapping.GroupPropertyValID;
                    mapping.ObjectState = state;
                }
            }
            // Adding default mapping on mapping id
            BELLATOROverrideHistMapping defaultMapping = overridHistMappingModelObject.GetDefaultMapping(_histPropCompMapping.MappingId);
            // AddDefaultMapObject adds a row only when the mapping is not marked as an override,
            // so a missing default row is not always created.
            if (defaultMapping == null)
            {
                AddDefaultMapObject();
            }                     
            
            // The data source is cleared before it is set again, so the grid binds afresh to the
            // list, which may have just gained the default row.
            gridComponentHistMapping.DataSource = null;
            gridComponentHistMapping.DataSource = overrideHistPropMappings;
            // The column set is rebuilt from scratch: property, historian tag and effective plant
            // time.
            gridComponentHistMapping.TableDescriptor.Relations.Clear();
            gridComponentHistMapping.TableDescriptor.Columns.Clear();

            gridComponentHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"), "SiteComponentPropID");

            // The property column is a drop-down that shows the plant item Name and stores its ID
            // in SiteComponentPropID.
            if (gridComponentHistMapping.TableDescriptor.Columns[0].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                GridStyleInfo styleInfo = gridComponentHistMapping.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell;
                styleInfo.ShowButtons = GridShowButtons.Show;
                styleInfo.ReadOnly = true;
                styleInfo.DisplayMember = "Name";
                styleInfo.ValueMember = "ID";
                styleInfo.DataSource = propertiesObj;
                styleInfo.AutoSize = true;
            }

            gridComponentHistMapping.TableDescriptor.Columns.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"), "HistPropID");

            // The tag column is a drop-down that shows HistTag and stores HistTagUID; Map writes
            // that same UID into HistPropID.
            if (gridComponentHistMapping.TableDescriptor.Columns[1].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG"))
            {
                gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
                GridStyleInfo styleInfo = gridComponentHistMapping.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell;
                styleInfo.ShowButtons = GridShowButtons.Show;
                styleInfo.ReadOnly = true;
                styleInfo.DisplayMember = "HistTag";
                styleInfo.ValueMember = "HistTagUID";
                styleInfo.ReadOnly = true;
                styleInfo.DataSource = _bellatorHist;
                styleInfo.AutoSize = true;
            }

            // The effective plant time column uses a calendar cell that holds DateTime values and
            // shows month, day, year and 24-hour time.
            GridColumnDescriptor colPlantEffTime = new GridColumnDescriptor();
            colPlantEffTime.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EFFECTIVEPLANTTIME");
            colPlantEffTime.MappingName = "EffectivePlantTime";

            GridTableCellStyleInfo cellStyle = colPlantEffTime.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
            cellStyle.CellType = "MonthCalendar";
            cellStyle.CellValueType = DateTime.Now.GetType();
            cellStyle.Format = "MM-dd-yyyy HH:mm:ss";

            gridComponentHistMapping.TableDescriptor.Columns.Add(colPlantEffTime);
            // Rows may be edited and removed, but each removal first passes through
            // gridComponentHistMapping_RecordDeleting and its confirmation.
            gridComponentHistMapping.TableDescriptor.AllowEdit = true;
            gridComponentHistMapping.TableDescriptor.AllowRemove = true;
            gridComponentHistMapping.TopLevelGroupOptions.ShowFilterBar=true;
            gridComponentHistMapping.NestedTableGroupOptions.ShowFilterBar = true;
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTENAME")].AllowFilter = true;
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowFilter = true;
            gridComponentHistMapping.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTTAG")].AllowGroupByColumn = false;
            gridComponentHistMapping.TableDescriptor.Columns["EffectivePlantTime"].AllowGroupByColumn = false;

            // Sorting by property and then by time groups each property's rows in time order; rows
            // made by Map carry DateTime(1,1,1), the smallest DateTime, so they sort first within
            // their property.
            gridComponentHistMapping.TableDescriptor.SortedColumns.Clear();
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("SiteComponentPropID");
            gridComponentHistMapping.TableDescriptor.SortedColumns.Add("EffectivePlantTime");

            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.BackColor = Color.Orange;
            gridComponentHistMapping.TableDescriptor.Appearance.GroupCaptionSummaryCell.TextColor = Color.White;

            // The loop below runs after this call and looks for a column named by the SID_SELECT
            // header; none of the three columns added above has that name.
            _unBound.WireGrid(gridComponentHistMapping);

           
            // Only the first matching column gets the header text "IsActive"; the loop stops
            // there.
            for (int i = 0; i < gridComponentHistMapping.TableDescriptor.Columns.Count; i++)
            {                           
                if(gridComponentHistMapping.TableDescriptor.Columns[i].Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT") )
                {
                    gridComponentHistMapping.TableDescriptor.Columns[i].HeaderText = "IsActive";
                    break;
                }
            }           
        }     

        /// <summary>
        /// Docked controls are laid out from the last one added to the first, so panelHistMapping
        /// takes the bottom, splitter1 sits above it, the toolbar panel takes the top, the property
        /// grid panel docks left beside splitter2, and the tag grid panel fills the rest. The
        /// override grid's four events and the form's Load and FormClosing handlers are attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverrideHistMapping));
            this.panelHistMapping = new System.Windows.Forms.Panel();
            this.gridComponentHistMapping = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelProperty = new System.Windows.Forms.Panel();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.barItemMap = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.gridComponentProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panelHistData = new System.Windows.Forms.Panel();
            this.gridHistTags = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelHistMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentHistMapping)).BeginInit();
            this.panelProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentProperties)).BeginInit();
            this.panelHistData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHistMapping
            // 
            this.panelHistMapping.Controls.Add(this.gridComponentHistMapping);
            this.panelHistMapping.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHistMapping.Location = new System.Drawing.Point(0, 318);
            this.panelHistMapping.Name = "panelHistMapping";
            this.panelHistMapping.Size = new System.Drawing.Size(592, 248);
            this.panelHistMapping.TabIndex = 0;
            // 
            // gridComponentHistMapping
            // 
            this.gridComponentHistMapping.BackColor = System.Drawing.SystemColors.Window;
            this.gridComponentHistMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComponentHistMapping.Location = new System.Drawing.Point(0, 0);
            this.gridComponentHistMapping.Name = "gridComponentHistMapping";
            this.gridComponentHistMapping.Size = new System.Drawing.Size(592, 248);
            this.gridComponentHistMapping.TabIndex = 1;
            this.gridComponentHistMapping.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridComponentHistMapping.Text = "gridGroupingControl3";
            this.gridComponentHistMapping.VersionInfo = "3.301.0.0";
            this.gridComponentHistMapping.TableControlCurrentCellChanging += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventHandler(this.gridComponentHistMapping_TableControlCurrentCellChanging);
            this.gridComponentHistMapping.TableControlCurrentCellChanged += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(this.gridComponentHistMapping_TableControlCurrentCellChanged);
            this.gridComponentHistMapping.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridComponentHistMapping_QueryCellStyleInfo);
            this.gridComponentHistMapping.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridComponentHistMapping_RecordDeleting);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 315);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(592, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panelProperty
            // 
            this.panelProperty.Controls.Add(this.xpToolBar1);
            this.panelProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProperty.Location = new System.Drawing.Point(0, 0);
            this.panelProperty.Name = "panelProperty";
            this.panelProperty.Size = new System.Drawing.Size(592, 24);
            this.panelProperty.TabIndex = 2;
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemMap,
            this.barItemSave});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(592, 25);
            this.xpToolBar1.TabIndex = 0;
            this.xpToolBar1.Text = "xpToolBar1";
            // 
            // barItemMap
            // 
            this.barItemMap.CategoryIndex = -1;
            this.barItemMap.ID = "Map";
            this.barItemMap.ImageIndex = 3;
            this.barItemMap.ImageList = this.imageList2;
            this.barItemMap.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemMap.Text = "Map";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            this.imageList2.Images.SetKeyName(4, "");
            // 
            // barItemSave
            // 
            this.barItemSave.CategoryIndex = -1;
            this.barItemSave.ID = "Save";
            this.barItemSave.ImageIndex = 4;
            this.barItemSave.ImageList = this.imageList2;
            this.barItemSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
            this.barItemSave.Text = "Save";
            // 
            // gridComponentProperties
            // 
            this.gridComponentProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridComponentProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComponentProperties.Location = new System.Drawing.Point(0, 0);
            this.gridComponentProperties.Name = "gridComponentProperties";
            this.gridComponentProperties.Size = new System.Drawing.Size(296, 291);
            this.gridComponentProperties.TabIndex = 1;
            this.gridComponentProperties.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridComponentProperties.Text = "gridGroupingControl2";
            this.gridComponentProperties.VersionInfo = "3.301.0.0";
            // 
            // panelHistData
            // 
            this.panelHistData.Controls.Add(this.gridComponentProperties);
            this.panelHistData.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelHistData.Location = new System.Drawing.Point(0, 24);
            this.panelHistData.Name = "panelHistData";
            this.panelHistData.Size = new System.Drawing.Size(296, 291);
            this.panelHistData.TabIndex = 4;
            // 
            // gridHistTags
            // 
            this.gridHistTags.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHistTags.Location = new System.Drawing.Point(0, 0);
            this.gridHistTags.Name = "gridHistTags";
            this.gridHistTags.Size = new System.Drawing.Size(293, 291);
            this.gridHistTags.TabIndex = 0;
            this.gridHistTags.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridHistTags.Text = "gridHistTags";
            this.gridHistTags.VersionInfo = "3.301.0.0";
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter2.Location = new System.Drawing.Point(296, 24);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 291);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridHistTags);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(299, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(293, 291);
            this.panel1.TabIndex = 6;
            // 
            // OverrideHistMapping
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 566);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelHistData);
            this.Controls.Add(this.panelProperty);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelHistMapping);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 600);
            this.Name = "OverrideHistMapping";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OverrideHistMapping";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OverrideHistMapping_FormClosing);
            this.Load += new System.EventHandler(this.OverrideHistMapping_Load);
            this.panelHistMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentHistMapping)).EndInit();
            this.panelProperty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponentProperties)).EndInit();
            this.panelHistData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTags)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region "supporting methods"

        /// <summary>
        /// The navigation, filter, print and clipboard commands in this region have empty bodies on
        /// this form.
        /// </summary>
        public void LeftColMovement()
        {
         
        }

        public void ClearSort()
        {

        }

        public void RightLevel()
        {

        }

        public void UpLevel()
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

        /// <summary>
        /// Returns false, so this form reports no dirty check.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return false;
            }
        }

        public bool SupportsRefresh()
        {
            return false;
        }

        /// <summary>
        /// Rolls back the override grid's edits. The unqualified Refresh call binds to the empty
        /// Refresh declared in this class, which hides Control.Refresh, so no repaint comes from
        /// it.
        /// </summary>
        public void Undo()
        {
            SyncGridUtilities.RollBackChanges(gridComponentHistMapping);
            Refresh();
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public void SelectionPaste()
        {
        }

        /// <summary>
        /// Always returns null, and assigned values are discarded.
        /// </summary>
        public TabPage ParentTabPage
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public void PageSetup()
        {
        }

        public void OpenQuery()
        {
        }

        public void Copy()
        {
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return false;
        }

        public void ShowPropertyList()
        {
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public void RightColMovement()
        {
        }

        public void LeftLevel()
        {
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public void PrintPreview()
        {
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public void Print()
        {
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public void OpenView()
        {
        }

        public void TransposeView()
        {

        }

        public void ArrangeColumns()
        {
        }

        public void Export()
        {
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public void ShowComponentList()
        {
        }

        public void ClearFilter()
        {
        }

        public void OpenCompositeView()
        {
        }

        public void Delete()
        {

        }

        public bool SupportsUndo()
        {
            return true;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public void CopyUOMTypes()
        {
        }

        public void ImportToExcel()
        {
        }

        /// <summary>
        /// Hides the inherited Control.Refresh with an empty body; calls made through a Control
        /// reference still reach the base method.
        /// </summary>
        public void Refresh()
        {
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public void DownLevel()
        {
        }

        public void Paste()
        {
        }

        public bool SupportsSave()
        {
            return false;
        }

        public void InsertNewRows()
        {
        }

        public void CopyMasterProperties()
        {
        }

        /// <summary>
        /// Empty; the commit work happens in barItemSave_Click.
        /// </summary>
        public void Save()
        {

        }

        /// <summary>
        /// Always returns null, and assigned values are discarded.
        /// </summary>
        public TabControl ParentTabControl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        #endregion

        #region "Grid Events"

        private void gridComponentHistMapping_TableControlCurrentCellChanged(object sender, GridTableControlEventArgs e)
        {
           
        }

        /// <summary>
        /// Asks the model for the active override of the given mapping id and checks it in
        /// _unBound. When the model has none, nothing is checked. When the active row is the
        /// default one, the mapping is marked as not overridden, which in turn allows
        /// AddDefaultMapObject to run in BindGrids.
        /// </summary>
        private void SetActiveMapping(string mappingId)
        {
           BELLATOROverrideHistMapping mapping= overridHistMappingModelObject.GetActiveMapping(mappingId);
           if (mapping != null)
           {
               _unBound.SetRecord(mapping, true);
               if (mapping.IsDefaultMapping)
               {
                   _histPropCompMapping.IsOverride = false;
               }
           }
        }

        private void barItemMap_Click(object sender, EventArgs e)
        {
            // New groups in the override grid start expanded, so a freshly added row is visible.
            this.gridComponentHistMapping.ChildGroupOptions.IsExpandedInitialValue = true;
            // The EnablePET option decides between the two mapping paths; both paths report an
            // existing pair as a duplicate.
            if (!_lrrapp.GetOptions().EnablePET)           
                MappingWithoutPET();
            else
                MappingWithPET();

        }

        /// <summary>
        /// Builds an override row from the tag grid's current row and the property grid's current
        /// row. A pair whose tag UID and property ID already have an override is refused with a
        /// message. This path does not assign MappingId; MappingWithoutPET does.
        /// </summary>
        private void MappingWithPET()
        {
            // Stores the mapping's site component in selectedSiteComponent.
            GetSelectedSiteComponent(_histPropCompMapping.ComponentID);
            BELLATORHistData selectedHistRecord = null;
            BELLATORPlantItemProperty selectedProperty = null;

            try
            {               
                // CurrencyManager.Current throws when a grid has no current position. That
                // exception is logged at INFO level and Map does nothing; a current row of another
                // type yields null and is skipped silently by the check below.
                selectedHistRecord = gridHistTags.CurrencyManager.Current as BELLATORHistData;
                selectedProperty = gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            }
            catch(Exception ex)
            {
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.INFO);
                return;
            }

            // Both a tag and a property must be current; otherwise the click has no effect.
            if (selectedHistRecord != null && selectedProperty != null)
            {
                try
                {
                    BELLATOROverrideHistMapping dataRow = new BELLATOROverrideHistMapping();

                    dataRow.ComponentPropertyName = selectedProperty.Name;
                    dataRow.SiteComponentPropID = selectedProperty.ID;
                    string strComponentPropID = dataRow.SiteComponentPropID;
                    // The first property value whose ModeID is "1" and whose
                    // SiteComponentPropertyID is non-empty supplies SiteComponentPropValID. If
                    // none matches or the lookup returns null, the field is left as the new object
                    // holds it.
                    List<IPropertyValue> propValues = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(selectedProperty.ID);

                    if(propValues != null)
                    {
                        for(int i=0; i<propValues.Count;i++)
                        {
                            BELLATORSiteComponentPropertyValue propertyValue = propValues[i] as BELLATORSiteComponentPropertyValue;
                            if (propertyValue.ModeID == "1" && propertyValue.SiteComponentPropertyID != ""
                                && propertyValue.SiteComponentPropertyID != null)
                            {
                                dataRow.SiteComponentPropValID = propertyValue.ID;
                                break;
                            }
                        }
                    }

                    // GroupPropertyID is always copied, while the qualifier value and both lookup
                    // IDs are copied only when the property carries a qualifier value ID; null is
                    // turned into "" first. A plain property built by BindGrids has none, so those
                    // three stay unset.
                    dataRow.GroupPropertyID = selectedProperty.GroupPropertyID;

                    BELLATORSiteGroupPropertyQualifierValue selectedPropertyQualifierVal = 
                        new BELLATORSiteGroupPropertyQualifierValue();
                    BELLATORSiteGroupPropertyQualifierValues selectedPropertyQualifierValues =
                        new BELLATORSiteGroupPropertyQualifierValues();
                    string groupPropretyValID = selectedProperty.SiteGroupPropertyQualifierValueID == null
                        ? "" : selectedProperty.SiteGroupPropertyQualifierValueID;
                    string lookupQualID = selectedProperty.LookupQualifierID;
                    string lookupPropID = selectedProperty.LookupPropertiesID;
                    
                    if (groupPropretyValID != "")
                    {
                        dataRow.GroupPropertyValID = groupPropretyValID;
                        dataRow.LookupQualifierID = lookupQualID;
                        dataRow.LookUpPropertiesID = lookupPropID;
                    }



                    dataRow.HistPropID = selectedHistRecord.HistTagUID;
                    // New rows start at DateTime(1,1,1), the smallest DateTime, until the user
                    // edits the time cell.
                    dataRow.EffectivePlantTime = new System.DateTime(1, 1, 1, 00, 00, 00);
                    dataRow.HistTag = selectedHistRecord.HistTag;
                    dataRow.ComponentID = _histPropCompMapping.ComponentID;
                    string key = dataRow.SiteComponentPropID;
                    // The grid is detached before the list changes and reattached in both branches
                    // below.
                    gridComponentHistMapping.DataSource = null;
                    
                    // In PET mode a pair of tag and property that already has an override is
                    // not added again; the grid is bound again and the user is told.
                    BELLATOROverrideHistMapping exRow = overrideHistPropMappings.GetOverrideMapingFromHistTagIDandPropID(selectedHistRecord.HistTagUID, selectedProperty.ID);

                    // Only when no override has this tag and property is the row marked for insert
                    // and added to the local list and the model-wide collection; Save commits the
                    // changes of the latter.
                    if (exRow == null)
                    {
                        string propID = BELLATORModel.HistPropMaps.GetHistTagUIDFromSiteComponentPropertyID(selectedProperty.ID);
                      
                        if (overrideHistPropMappings.Contains(dataRow) == false)
                        {
                            dataRow.IsPersistent = true;
                            dataRow.ObjectState = DBOperation.Add;
                            overrideHistPropMappings.Add(dataRow);

                            overridHistMappingModelObject.Add(dataRow);
                             
                        }

                        gridComponentHistMapping.DataSource = overrideHistPropMappings;
                        this.gridComponentHistMapping.Refresh();
                        // Tries to make the new row current and selected in the grid.
                        SetFoucsOnLastMappingRecord(dataRow.MappingId);
                    }
                    else
                    {
                        gridComponentHistMapping.DataSource = overrideHistPropMappings;
                        MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING_ERROR",
                            "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.INFO);
                }
            }
        }

        /// <summary>
        /// Builds an override row in the same way as MappingWithPET but checks for duplicates by
        /// tag text and property name, and it sets MappingId from the parent mapping. Here
        /// IsPersistent and ObjectState are assigned after the row is added and the grid rebound;
        /// the PET path assigns them before adding.
        /// </summary>
        private void MappingWithoutPET()
        {
            GetSelectedSiteComponent(_histPropCompMapping.ComponentID);
            BELLATORHistData selectedHistRecord = null;
            BELLATORPlantItemProperty selectedProperty = null;

            try
            {
                // As in the PET path, a missing current position throws; the exception is logged
                // and nothing is added.
                selectedHistRecord = gridHistTags.CurrencyManager.Current as BELLATORHistData;
                selectedProperty = gridComponentProperties.CurrencyManager.Current as BELLATORPlantItemProperty;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithoutPET:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.INFO);
                return;
            }

            if (selectedHistRecord != null && selectedProperty != null)
            {
                try
                {                                        
                    #region "check the validation "

                    // if hist tag and selected property already exist in overrideHist mapping then
                    // it is duplicate mapping
                    foreach(BELLATOROverrideHistMapping tmpMapping in overrideHistPropMappings)
                    {
                        // The match uses display values, HistTag text and ComponentPropertyName,
                        // not IDs; for example, a second row for tag "T1" on property "P" is
                        // refused even if its effective time would differ.
                        if (tmpMapping.HistTag == selectedHistRecord.HistTag
                            && tmpMapping.ComponentPropertyName == selectedProperty.Name)
                        {
                            MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING_ERROR",
                                "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    #endregion

                    BELLATOROverrideHistMapping dataRow = new BELLATOROverrideHistMapping();
                    // The new row gets the parent mapping id, so it is loaded again by
                    // GetOverrideMappingsFromHistPropMappingID the next time this form opens.
                    dataRow.MappingId = _histPropCompMapping.MappingId;
                    dataRow.ComponentPropertyName = selectedProperty.Name;
                    dataRow.SiteComponentPropID = selectedProperty.ID;
                    string strComponentPropID = dataRow.SiteComponentPropID;
                    // The property value that supplies SiteComponentPropValID is chosen with the
                    // same rule as in MappingWithPET.
                    List<IPropertyValue> propValues = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(selectedProperty.ID);

                    if (propValues != null)
                    {
                        for (int i = 0; i < propValues.Count; i++)
                        {
                            BELLATORSiteComponentPropertyValue propertyValue = propValues[i] as BELLATORSiteComponentPropertyValue;
                            if (propertyValue.ModeID == "1" && propertyValue.SiteComponentPropertyID != ""
                                && propertyValue.SiteComponentPropertyID != null)
                            {
                                dataRow.SiteComponentPropValID = propertyValue.ID;
                                break;
                            }
                        }
                    }

                    dataRow.GroupPropertyID = selectedProperty.GroupPropertyID;

                    BELLATORSiteGroupPropertyQualifierValue selectedPropertyQualifierVal =
                        new BELLATORSiteGroupPropertyQualifierValue();
                    BELLATORSiteGroupPropertyQualifierValues selectedPropertyQualifierValues =
                        new BELLATORSiteGroupPropertyQualifierValues();
                    string groupPropretyValID = selectedProperty.SiteGroupPropertyQualifierValueID == null
                        ? "" : selectedProperty.SiteGroupPropertyQualifierValueID;
                    string lookupQualID = selectedProperty.LookupQualifierID;
                    string lookupPropID = selectedProperty.LookupPropertiesID;

                    if (groupPropretyValID != "")
                    {
                        dataRow.GroupPropertyValID = groupPropretyValID;
                        dataRow.LookupQualifierID = lookupQualID;
                        dataRow.LookUpPropertiesID = lookupPropID;
                    }



                    dataRow.HistPropID = selectedHistRecord.HistTagUID;
                    dataRow.EffectivePlantTime = new System.DateTime(1, 1, 1, 00, 00, 00);
                    dataRow.HistTag = selectedHistRecord.HistTag;
                    dataRow.ComponentID = _histPropCompMapping.ComponentID;
                    string key = dataRow.SiteComponentPropID;
                    gridComponentHistMapping.DataSource = null;


                    // Without a duplicate, the row always goes into both collections; there is no
                    // Contains check on this path.
                    overrideHistPropMappings.Add(dataRow);
                    overridHistMappingModelObject.Add(dataRow);                       

                    gridComponentHistMapping.DataSource = overrideHistPropMappings;
                    this.gridComponentHistMapping.Refresh();
                    SetFoucsOnLastMappingRecord(dataRow.MappingId);
                    dataRow.IsPersistent = true;
                    dataRow.ObjectState = DBOperation.Add;

                }
                catch (Exception ex)
                {
                    Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithoutPET :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.INFO);
                }
            }
        }

        /// <summary>
        /// Scans every record of the override grid. Each record whose data has the given MappingId
        /// becomes current and is added to the selection; the loop does not stop at a match, so
        /// with several matches the last one in table order is left current.
        /// </summary>
        private void SetFoucsOnLastMappingRecord(string _mappingId)
        {
            foreach(Record recordsInTab in gridComponentHistMapping.TableControl.Table.Records)
            {
                // Records are cast to BELLATORHistPropCompPropMapping; rows of other types are skipped.
                BELLATORHistPropCompPropMapping dataRec = recordsInTab.GetData() as BELLATORHistPropCompPropMapping;
                if (dataRec != null)
                {
                    if(dataRec.MappingId==_mappingId)
                    {
                        recordsInTab.SetCurrent();
                        recordsInTab.SetSelected(true);
                        gridComponentHistMapping.TableControl.Table.SelectedRecords.Add(recordsInTab);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the model's site component for the given ID in selectedSiteComponent; it is null
        /// when no component has that ID.
        /// </summary>
        private void GetSelectedSiteComponent(string siteComponentID)
        {
            selectedSiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentID);
        }
      
        /// <summary>
        /// This method used to save all overrinde mappings 
        /// along with selcted active mapping in single click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barItemSave_Click(object sender, EventArgs e)
        {
            // When no row is checked, the default row is checked and made active and every other
            // row is made inactive, so a save without any pick falls back to the default mapping.
            object[] recs = _unBound.GetSelectedRecords();

            if (recs.Length == 0)
            {
                foreach(BELLATOROverrideHistMapping mapping in  overrideHistPropMappings)
                {
                    if(mapping.IsDefaultMapping)
                    {
                        mapping.IsActive = true;                        
                        this._unBound.SetRecord(mapping,true);

                    }
                    else
                    {
                        mapping.IsActive = false;                        
                        this._unBound.SetRecord(mapping, false);
                    }

                    this.gridComponentHistMapping.Refresh();
                }
            }

            // The row picked in the grid, if any, is passed to the model as the active override
            // before the commit.
            if (activeHistMapping != null)
            {
                overridHistMappingModelObject.SetActiveMapping(activeHistMapping);
            }

            // Rows changed in the local list decide whether anything is committed. Each row marked
            // Delete is removed from the model collection, and if it was the active one, the
            // default mapping is first copied back into the parent mapping.
            if (overrideHistPropMappings.GetChanges().Count > 0)
            {
                BELLATOROverrideHistMappings changedCollection =
                    overrideHistPropMappings.GetChanges() as BELLATOROverrideHistMappings;
                for (int i = 0; i < changedCollection.Count; i++)
                {
                    BELLATOROverrideHistMapping tmpMapping = changedCollection[i] as
                        BELLATOROverrideHistMapping;
                    if (tmpMapping != null)
                    {
                        if(tmpMapping.ObjectState==DBOperation.Delete)
                        {
                            if(tmpMapping.IsActive)
                            {
                                SetDefaultMappingActive();
                            }
                            overridHistMappingModelObject.Remove(tmpMapping);
                        }
                    }
                }

                // Commits the changes of the whole model-wide collection, which can include rows
                // of other mappings, then reloads that collection after the saved message.
                _lrrapp.DBManagerObj.CommitCollection(overridHistMappingModelObject.GetChanges());                
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                overridHistMappingModelObject.RefreshCollection();
            }
            else
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
            //save active mapping
            if (isActiveChanged)
            {
                // Runs for each checked row. A checked default row restores the default values
                // into the parent mapping and writes the default row's HistPropID into the
                // property's HistTagID. A checked override row copies activeHistMapping, the row
                // last picked in the grid, into the parent mapping and the property.
                foreach (object obj in this._unBound.GetSelectedRecords())
                {
                    BELLATOROverrideHistMapping activeMapping = obj as BELLATOROverrideHistMapping;

                    if (activeMapping.IsDefaultMapping)
                    {
                        SetDefaultMappingActive();
                        selectedSiteComponentPpty = BELLATORModel.SiteComponentPropertiesObj.
                       GetSiteCompPropFromID(activeHistMapping.SiteComponentPropID);
                        if (selectedSiteComponentPpty != null)
                        {
                            this.selectedSiteComponentPpty.HistTagID = activeMapping.HistPropID;
                            _lrrapp.DBManagerObj.CommitObject(selectedSiteComponentPpty);                       
                        }
                    }
                    else
                    {
                        string mappingId = (_histPropCompMapping.MappingId);
                        BELLATORHistPropCompPropMapping exRow = BELLATORModel.HistPropMaps.GetMapObjectByMappingID(_histPropCompMapping.MappingId);
                        
                            // Skipped when the parent mapping is not in the model or the picked
                            // row is marked Delete.
                            if (exRow != null && activeHistMapping.ObjectState != DBOperation.Delete)
                            {
                                exRow.ComponentID = activeHistMapping.ComponentID;
                                exRow.ComponentPropertyName = activeHistMapping.ComponentPropertyName;
                                exRow.EffectivePlantTime = activeHistMapping.EffectivePlantTime;
                                exRow.GroupPropertyID = activeHistMapping.GroupPropertyID;
                                exRow.GroupPropertyValID = activeHistMapping.GroupPropertyValID;
                                exRow.HistPropID = activeHistMapping.HistPropID;
                                exRow.HistTag = activeHistMapping.HistTag;
                                exRow.LookUpPropertiesID = activeHistMapping.LookUpPropertiesID;
                                exRow.LookupQualifierID = activeHistMapping.LookupQualifierID;
                                exRow.SiteComponentPropID = activeHistMapping.SiteComponentPropID;
                                exRow.SiteComponentPropValID = activeHistMapping.SiteComponentPropValID;
                                exRow.TimeID = activeHistMapping.TimeID;
                                exRow.UserID = activeHistMapping.UserID;
                                // Marks the parent mapping as overridden; on the next opening,
                                // AddDefaultMapObject adds no default row unless SetActiveMapping
                                // has reset this flag.
                                exRow.IsOverride = true;

                                // update sitecomponentendpoints tableee
                                selectedSiteComponentPpty = BELLATORModel.SiteComponentPropertiesObj.
                                    GetSiteCompPropFromID(activeHistMapping.SiteComponentPropID);
                                // The property is looked up by the picked row's
                                // SiteComponentPropID; when none is found, only the parent mapping
                                // changes.
                                if (selectedSiteComponentPpty != null)
                                {
                                    this.selectedSiteComponentPpty.HistTagID = activeHistMapping.HistPropID; ;
                                    _lrrapp.DBManagerObj.CommitObject(selectedSiteComponentPpty);
                                }
                            }                        
                                                
                    }
                }               
            }           
        }

        /// <summary>
        /// Paints the default mapping's row CornflowerBlue in every column after index 0, so it
        /// stands out from the override rows.
        /// </summary>
        private void gridComponentHistMapping_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            // Row index -1 is skipped before any record data is read.
            if (e.TableCellIdentity.RowIndex == -1)
                return;

            // Only record rows carry an override mapping; other display elements keep their style.
            if (e.TableCellIdentity.DisplayElement is GridRecordRow)
            {
                BELLATOROverrideHistMapping histMapping =
                    ((Syncfusion.Windows.Forms.Grid.Grouping.GridRecordRow)(e.TableCellIdentity.DisplayElement)).ParentRecord.GetData() as BELLATOROverrideHistMapping;

                if (histMapping != null)
                {
                    if (histMapping.IsDefaultMapping)
                    {
                        if (e.TableCellIdentity.ColIndex > 0)
                        {
                            e.Style.Interior = new BrushInfo(PatternStyle.None, System.Drawing.SystemColors.WindowText,                                                         
                          Color.CornflowerBlue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a default row copied field by field from the parent mapping, but only while the
        /// mapping is not marked as an override. The row is flagged IsDefaultMapping, checked as
        /// active in _unBound, and added to both the model-wide collection and the local list.
        /// BindGrids calls it after the group-value rewrite loop, so this row keeps the parent's
        /// SiteComponentPropID.
        /// </summary>
        private void AddDefaultMapObject()
        {
            if (!_histPropCompMapping.IsOverride)
            {
                defaultMapObject = new BELLATOROverrideHistMapping();
                defaultMapObject.ComponentID = _histPropCompMapping.ComponentID;
                defaultMapObject.MappingId = _histPropCompMapping.MappingId;
                defaultMapObject.ComponentPropertyName = _histPropCompMapping.ComponentPropertyName;
                defaultMapObject.EffectivePlantTime = _histPropCompMapping.EffectivePlantTime;
                defaultMapObject.GroupPropertyID = _histPropCompMapping.GroupPropertyID;
                defaultMapObject.GroupPropertyValID = _histPropCompMapping.GroupPropertyValID;
                defaultMapObject.HistPropID = _histPropCompMapping.HistPropID;
                defaultMapObject.HistTag = _histPropCompMapping.HistTag;
                defaultMapObject.LookUpPropertiesID = _histPropCompMapping.LookUpPropertiesID;
                defaultMapObject.LookupQualifierID = _histPropCompMapping.LookupQualifierID;
                defaultMapObject.SiteComponentPropID = _histPropCompMapping.SiteComponentPropID;
                defaultMapObject.SiteComponentPropValID = _histPropCompMapping.SiteComponentPropValID;
                defaultMapObject.TimeID = _histPropCompMapping.TimeID;
                defaultMapObject.UserID = _histPropCompMapping.UserID;
                defaultMapObject.IsDefaultMapping = true;

                this._unBound.SetRecord(defaultMapObject, true);
                overridHistMappingModelObject.Add(defaultMapObject);
                overrideHistPropMappings.Add(defaultMapObject);

            }
        }

        /// <summary>
        /// Copies the model's default row back into the parent mapping, clears IsOverride, and
        /// checks the default row as active. A default row for this mapping id must exist in the
        /// model, since its fields are read without a null check.
        /// </summary>
        private void SetDefaultMappingActive()
        {
            string mappingId = (_histPropCompMapping.MappingId);
            BELLATORHistPropCompPropMapping exRow = BELLATORModel.HistPropMaps.GetMapObjectByMappingID(_histPropCompMapping.MappingId);

            if (exRow != null)
            {
                // overridhistmapping model contains default mapping and currentmapping object both
                // as of now currentmapping object assign with with default mapping values and
                // default mapping set active in HistPropcomppropmapping table
                BELLATOROverrideHistMapping currMappingObject = 
                    overridHistMappingModelObject.GetDefaultMapping(_histPropCompMapping.MappingId);

                exRow.ComponentID = currMappingObject.ComponentID;
                exRow.ComponentPropertyName = currMappingObject.ComponentPropertyName;
                exRow.EffectivePlantTime = currMappingObject.EffectivePlantTime;
                exRow.GroupPropertyID = currMappingObject.GroupPropertyID;
                exRow.GroupPropertyValID = currMappingObject.GroupPropertyValID;
                exRow.HistPropID = currMappingObject.HistPropID;
                exRow.HistTag = currMappingObject.HistTag;
                exRow.LookUpPropertiesID = currMappingObject.LookUpPropertiesID;
                exRow.LookupQualifierID = currMappingObject.LookupQualifierID;
                exRow.SiteComponentPropID = currMappingObject.SiteComponentPropID;
                exRow.SiteComponentPropValID = currMappingObject.SiteComponentPropValID;
                exRow.TimeID = currMappingObject.TimeID;
                exRow.UserID = currMappingObject.UserID;
                exRow.IsOverride = false;

                // The default row is marked active both on the object and in _unBound, which is
                // the state Save checks.
                currMappingObject.IsActive = true;
                this._unBound.SetRecord(currMappingObject, true);
                this.gridComponentHistMapping.Refresh();    
            }
            
        }

        /// <summary>
        /// Records a Delete key press before passing the key on, so a RecordDeleting raised while
        /// the key is handled can see the flag.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // handle process command keys
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks for confirmation only when Delete was pressed, stores the answer in _isRecordeDel,
        /// and cancels the deletion unless that answer is Yes. For example, after a Yes, a later
        /// deletion without a new Delete key press goes ahead without a prompt.
        /// </summary>
        private void gridComponentHistMapping_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (_isDeletePress)
            {
                DialogResult shouldContinue = MessageDispatcher.BELLATORMessagBox.ShowMessage(
                "SID_DELETE_RECORD",
                "SID_LABEL",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question);            
                if (shouldContinue == DialogResult.Yes)
                {
                    _isRecordeDel = true;
                }
                else
                {                
                    _isRecordeDel = false;
                }
                // The flag is cleared after one prompt; further records deleted by the same key
                // press reuse the stored answer.
                _isDeletePress = false;
            }

            if (!_isRecordeDel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each move of the current cell to a record picks that record as the active mapping. If
        /// another row is checked, it is unchecked and the current record becomes
        /// activeHistMapping. If the current record is the checked one, the move is cancelled and
        /// isActiveChanged is reset. If nothing is checked, the current record is checked. For
        /// example, with row A checked, clicking B unchecks A and makes B the pick.
        /// </summary>
        private void gridComponentHistMapping_TableControlCurrentCellChanging(object sender, GridTableControlCancelEventArgs e)
        {
            Record currentRecord = ((Table)e.TableControl.Table).CurrentRecord;
            // With no current record there is nothing to pick, and the flags stay as they are.
            if (currentRecord == null)
            {
                return;
            }
            BELLATOROverrideHistMapping activeHistMap =
            currentRecord.GetData() as BELLATOROverrideHistMapping;

            isActiveChanged = true;
            object[] recs = _unBound.GetSelectedRecords();

            if (recs.Length > 0)
            {
                for (int i = 0; i < recs.Length; i++)
                {
                    BELLATOROverrideHistMapping histMap = recs[i] as BELLATOROverrideHistMapping;
                    if (histMap.OverrideMappingID != activeHistMap.OverrideMappingID)
                    {
                        activeHistMapping = new BELLATOROverrideHistMapping();
                        _unBound.SetRecord(histMap, false);
                        activeHistMapping = activeHistMap;
                        gridComponentHistMapping.Refresh();
                    }
                    else if (histMap.OverrideMappingID == activeHistMap.OverrideMappingID)
                    {
                        isActiveChanged = false;
                        e.Inner.Cancel = true;
                    }
                }
            }
            else
            {
                activeHistMapping = new BELLATOROverrideHistMapping();
                _unBound.SetRecord(activeHistMap, true);                
                activeHistMapping = activeHistMap;
                gridComponentHistMapping.Refresh();
            }

            // The current cell is deactivated after the pick, so the move ends without leaving a
            // cell in edit mode.
            e.TableControl.CurrentCell.Deactivate(false);
       }


        
        #endregion

        /// <summary>
        /// Empty handler attached in InitializeComponent; all loading happens in the constructor.
        /// </summary>
        private void OverrideHistMapping_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler attached in InitializeComponent; closing the form does not save pending
        /// changes.
        /// </summary>
        private void OverrideHistMapping_FormClosing(object sender, FormClosingEventArgs e)
        {            
        }
    } //class
} //namespace
