/*
 * Edits the plant items of one dynamic case in a three-level grouping grid and writes the edits to
 * the database and into BELLATORModel. The constructor reads the app object, loads and filters the
 * shared BELLATORDynamicModel collections in InitDataSource, and only then builds the grid
 * relations in InitializeGrid, which binds to those collections; Refresh repeats the same pair.
 * Grid events keep the levels consistent: picking master properties, changing a property's
 * Simple/Grouped or Mode cell, or changing an item's master type adds or removes property values,
 * grouped properties and qualifier values in the form's collections. The form's own code commits
 * only in Save, which writes each changed collection in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.ComponentModel;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;


namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// Editor form for the plant items of one dynamic case. Its grid has three levels: plant items,
	/// then their Properties, then each property's PropertyValues. Edits stay in the bound
	/// collections until Save commits them and copies them into BELLATORModel.
	/// </summary>
	public class DynamicSiteComponentEntry : System.Windows.Forms.Form, ILRRUIContainer
	{
		#region Variable Declaration
		private string _siteCompontId;
		private BELLATORDynamicSiteComponentProperties _siteCompProperties;
		/// <summary>
		/// Backs the third grid level, PropertyValues. CreatePropertyValues and the ItemAdded
		/// handlers add rows to it. Delete, type-change and master-type-change paths remove rows
		/// from it.
		/// </summary>
		private BELLATORDynamicSiteComponentPropertyValues _siteComponentPropertyValues;
        /// <summary>
        /// InitDataSource gives this field the same collection object as
        /// _siteComponentPropertyValues, so both fields refer to one collection, not to a snapshot.
        /// </summary>
        private BELLATORDynamicSiteComponentPropertyValues _siteComponentPropertyOriginalValues;
		private BELLATORLookUpProperties _bellatorLookUpProperties;
		private BELLATORPropertyTypes _bellatorPropertyTypes;
		private BELLATORLevels _levels;
		private BELLATORHistDatas _bellatorHistdata;
		private BELLATORLevel _level;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Grouped properties created when a property is switched to a grouped type or copied from
		/// a master. Rows are matched to their property by SiteComponentPropID, not by a grid
		/// relation.
		/// </summary>
		private BELLATORDynamicSiteComponentGroupProperties _siteCompGroupedProperties;
		/// <summary>
		/// Recreated empty on every InitDataSource call. The Conver* methods fill it as grouped
		/// properties are built, and Save commits whatever it holds.
		/// </summary>
		private BELLATORDynamicSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues;
		private BELLATORDynamicSiteComponents _bellatorSiteComponents = null;
		private System.Windows.Forms.ContextMenu contextMenuSiteCompProperties;
        private BarItem barMasterProperties;
		private BarItem barDerivedProperties;
		private BELLATORApp _app;
		private System.ComponentModel.IContainer components;
        private BarItem barSave;
        private BarItem barShowProperties;
        private System.Windows.Forms.Panel mainPanel;
        private BarItem barPaste;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteComponent;
		private string _LocaleID;
		private  System.Windows.Forms.ContextMenu gridContext;
        private System.Collections.Hashtable oForAlerts;
        private GridRelatedCellStyleHelper _gridRelatedCellStyleHelper = new GridRelatedCellStyleHelper();
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		/// <summary>
		/// Configured once in the constructor against gridSiteComponent. The column names passed
		/// there are the only link between this form and the duplicate rules.
		/// </summary>
		private DuplicateValidation _chkDuplicate = new DuplicateValidation();
        private Hashtable bellatorFormulaSiteComponents = new Hashtable();
        /// <summary>
        /// Maps a master PropID to its Direction text ("" when the master has none).
        /// ConverMaterPropToSiteCompProp stores the first direction seen for each PropID and never
        /// overwrites it. The ItemAdded handlers read it back to set the direction of new value
        /// rows.
        /// </summary>
        private Hashtable bellatorMasterPropertyDirections = new Hashtable();
        private Syncfusion.Windows.Forms.Grid.GridRecordNavigationControl gnc = new GridRecordNavigationControl();
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
        private string _dynamicCaseID;

		/// <summary>
		/// Set to true by the case-filtered InitDataSource overload. The parameterless overload
		/// leaves it unchanged.
		/// </summary>
		private bool _called = false;
        private BELLATORDynamicSiteComponents _siteComponents = new BELLATORDynamicSiteComponents();    
		/// <summary>
		/// True from the end of construction and from Load until the first Activated event clears
		/// it in SiteComponentEntry_Activated_1.
		/// </summary>
		private bool initializing = false;
		/// <summary>
		/// Starts true. While it is false, the KeyPress and KeyDown handlers mark keystrokes in
		/// PropertyValues rows as handled, so those cells cannot be typed into.
		/// </summary>
		private bool editFlag = true;
		private bool groupPropertyeditFlag = true;
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed. The first RecordDeleting event after that
		/// prompts the user and clears this flag again.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Holds the answer to the last delete prompt. It is not reset after use, so every later
		/// RecordDeleting event without a fresh Delete key press reuses that answer. This covers
		/// the other rows removed in the same operation.
		/// </summary>
		private bool _isRecordeDel = false;
		#endregion Variable Declaration

		/// <summary>
		/// Order matters. The app object must be read before InitDataSource uses _app.DBManagerObj,
		/// and the collections must exist before InitializeGrid binds them. Activated is subscribed
		/// here and also in InitializeComponent, so both handlers run on each activation.
		/// </summary>
		public DynamicSiteComponentEntry()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            // The app object is read from AppDomain data under the key "AppObject". If it is
            // missing, the as-cast yields null and the next line throws a NullReferenceException.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _LocaleID = _app.AppLocaleID;
            _dynamicCaseID = _app.DynamicCaseID;
            // Loads only the plant items of the current dynamic case. Properties, values and
            // grouped properties stay unfiltered and are narrowed by the grid's relation keys.
            InitDataSource(_dynamicCaseID);
			SyncGridUtilities.InitializeGridLookAndFeel(gridSiteComponent);
			_chkDuplicate.ChkDuplicate(gridSiteComponent, "SiteComponentID", "ID", "Name", "Name", "ComponentID");
            this.Activated += new EventHandler(SiteComponentEntry_Activated);	
		
            barDerivedProperties.Click += new EventHandler(bar_Click);
            barMasterProperties.Click += new EventHandler(bar_Click);
            barSave.Click += new EventHandler(barSave_Click);
            barShowProperties.Click += new EventHandler(barShowProperties_Click);
			barPaste.Click	+=new EventHandler(barPaste_Click);
            // Must run after InitDataSource, because it reads _siteComponents,
            // _siteCompProperties, _siteComponentPropertyValues and _bellatorHistdata.
            InitializeGrid();
            // Set last, so the first Activated event, which clears this flag, can tell that
            // construction has just finished.
            initializing = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components from the designer container are released here. Grid event
			// subscriptions and the Excel formatter are handled in EquipmentEntry_Closed.
			if( disposing )
			{
				if (components != null) 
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DynamicSiteComponentEntry));
            this.barMasterProperties = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barDerivedProperties = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barShowProperties = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.contextMenuSiteCompProperties = new System.Windows.Forms.ContextMenu();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.gridSiteComponent = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridContext = new System.Windows.Forms.ContextMenu();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponent)).BeginInit();
            this.SuspendLayout();
            // 
            // barMasterProperties
            // 
            this.barMasterProperties.CategoryIndex = -1;
            this.barMasterProperties.ID = "MP";
            this.barMasterProperties.ImageIndex = 1;
            this.barMasterProperties.ImageList = this.imageList1;
            this.barMasterProperties.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.Form;
            this.barMasterProperties.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.barMasterProperties.Text = "Add MasterProperties";
            this.barMasterProperties.Tooltip = "Add the Master Properties to the Equipment/System";
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // barDerivedProperties
            // 
            this.barDerivedProperties.CategoryIndex = -1;
            this.barDerivedProperties.ID = "DP";
            this.barDerivedProperties.ImageIndex = 0;
            this.barDerivedProperties.ImageList = this.imageList1;
            this.barDerivedProperties.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.Form;
            this.barDerivedProperties.Text = "Create Derived Properties";
            // 
            // barSave
            // 
            this.barSave.CategoryIndex = -1;
            this.barSave.ID = "Save";
            this.barSave.ImageIndex = 7;
            this.barSave.ImageList = this.imageList1;
            this.barSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.Form;
            this.barSave.Text = "Save";
            // 
            // barShowProperties
            // 
            this.barShowProperties.CategoryIndex = -1;
            this.barShowProperties.ID = "Select Columns";
            this.barShowProperties.Text = "Select Columns";
            // 
            // barPaste
            // 
            this.barPaste.CategoryIndex = -1;
            this.barPaste.ID = "Paste";
            this.barPaste.Text = "Paste";
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.gridSiteComponent);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(560, 624);
            this.mainPanel.TabIndex = 1;
            // 
            // gridSiteComponent
            // 
            this.gridSiteComponent.Appearance.FilterBarCell.AllowEnter = true;
            this.gridSiteComponent.Appearance.FilterBarCell.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Exclusive;
            this.gridSiteComponent.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteComponent.Location = new System.Drawing.Point(0, 0);
            this.gridSiteComponent.Name = "gridSiteComponent";
            this.gridSiteComponent.Size = new System.Drawing.Size(560, 624);
            this.gridSiteComponent.TabIndex = 18;
            this.gridSiteComponent.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteComponent.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridSiteComponent.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridSiteComponent.TableOptions.AllowSortColumns = true;
            this.gridSiteComponent.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
            this.gridSiteComponent.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridSiteComponent.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridSiteComponent.Text = "gridSiteComponent";
            this.gridSiteComponent.ThemesEnabled = false;
            this.gridSiteComponent.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteComponent.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteComponent.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridSiteComponent.VersionInfo = "3.301.0.0";
            this.gridSiteComponent.TableControlCurrentCellKeyPress += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventHandler(this.gridSiteComponent_TableControlCurrentCellKeyPress);
            this.gridSiteComponent.TableControlKeyUp += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridSiteComponent_TableControlKeyUp);
            this.gridSiteComponent.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSiteComponent_TableControlCellClick);
            this.gridSiteComponent.TableControlCurrentCellKeyDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridSiteComponent_TableControlCurrentCellKeyDown);
            this.gridSiteComponent.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridSiteComponent_CurrentRecordContextChange);
            // 
            // DynamicSiteComponentEntry
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(560, 624);
            this.Controls.Add(this.mainPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DynamicSiteComponentEntry";
            this.Tag = "440";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.EquipmentEntry_Load);
            this.Closed += new System.EventHandler(this.EquipmentEntry_Closed);
            this.Activated += new System.EventHandler(this.SiteComponentEntry_Activated_1);
            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponent)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Empty handler. All close-dropdown logic lives in
        /// gridSiteComponent_TableControlCurrentCellCloseDropDown, which InitializeGrid wires to
        /// the table-control event.
        /// </summary>
        private void gridSiteComponents_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
          
		}

        /// <summary>
        /// Unfiltered variant of InitDataSource(string). It binds every dynamic site component in
        /// BELLATORDynamicModel rather than one case. It does not set _called, and it loads
        /// historian data before the lookup collections instead of after.
        /// </summary>
        public void InitDataSource()
        {
            // The previous lookup collections are emptied before new instances replace them below,
            // so anything still holding the old objects sees them empty.
            if (_bellatorLookUpProperties != null)
                _bellatorLookUpProperties.Clear();

            if (_bellatorPropertyTypes != null)
                _bellatorPropertyTypes.Clear();

            if (_levels != null)
                _levels.Clear();

            // Undoes deletions that were never saved. Rows removed in an earlier session go back
            // into the model collections before the grid rebinds.
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponents);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponentProperties);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponentPropertyValues);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteCompGrpProps);

            _siteComponents = BELLATORDynamicModel.DynamicSiteComponents;
            _siteCompProperties = BELLATORDynamicModel.DynamicSiteComponentProperties;
            _siteComponentPropertyValues = BELLATORDynamicModel.DynamicSiteComponentPropertyValues;
            _siteComponentPropertyOriginalValues = _siteComponentPropertyValues;
            _siteCompGroupedProperties = BELLATORDynamicModel.DynamicSiteCompGrpProps;
            // Qualifier values are never loaded from the model here. Only rows generated during
            // this session are held and later committed by Save.
            _siteGroupPropertyQualifierValues = new BELLATORDynamicSiteGroupPropertyQualifierValues();

            _bellatorHistdata = BELLATORModel.HistDatas;

            _bellatorLookUpProperties = new BELLATORLookUpProperties();
            _app.DBManagerObj.PopulateCollection(_bellatorLookUpProperties, false);

            _bellatorPropertyTypes = new BELLATORPropertyTypes();
            _app.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, false);

            _levels = new BELLATORLevels();
            _app.DBManagerObj.PopulateCollection(_levels, false);
            
            // Each new row in the properties collection triggers _siteCompProperties_ItemAdded.
            // This subscription is added on every call to this method.
            _siteCompProperties.ItemAdded += new EventHandler(this._siteCompProperties_ItemAdded);
		}

        /// <summary>
        /// Restores every item in DeletedItems: its object state is reset, it is re-added to the
        /// live collection, and the deleted list is then cleared. Example: two rows deleted but
        /// unsaved come back as rows and DeletedItems ends empty, so a later GetChanges no longer
        /// reports them as deletions.
        /// </summary>
        private void ResetCollectionState(CustomCollection customCollection)
        {
            foreach (BaseObject deletedItem in customCollection.DeletedItems)
            {
                deletedItem.ResetObjectState();
                customCollection.Add(deletedItem);
            }
            // Cleared after the loop, not inside it, so the loop never changes DeletedItems while
            // enumerating it.
            customCollection.DeletedItems.Clear();
        }


        /// <summary>
        /// Reloads all data for one dynamic case and marks _called. Refresh and the constructor
        /// both call it before InitializeGrid.
        /// </summary>
        public void InitDataSource(string dynamicCaseID)
        {
            _called = true;
            //Clear the look up properties 
            if (_bellatorLookUpProperties != null)
                _bellatorLookUpProperties.Clear();

            if (_levels != null)
                _levels.Clear();
            if (_bellatorPropertyTypes != null)
                _bellatorPropertyTypes.Clear();

            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponents);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponentProperties);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteComponentPropertyValues);
            ResetCollectionState(BELLATORDynamicModel.DynamicSiteCompGrpProps);

            // Only this collection is filtered by case. The properties, values and grouped
            // properties below are the whole model collections, and the grid shows only the
            // children whose keys match a displayed item.
            _siteComponents = BELLATORDynamicModel.DynamicSiteComponents.FilterDynamicSiteComponentsByDynamicCaseID(dynamicCaseID);
            _siteCompProperties = BELLATORDynamicModel.DynamicSiteComponentProperties;
            _siteComponentPropertyValues = BELLATORDynamicModel.DynamicSiteComponentPropertyValues;
            // Same object as _siteComponentPropertyValues, as in the parameterless overload.
            _siteComponentPropertyOriginalValues = _siteComponentPropertyValues;
            _siteCompGroupedProperties = BELLATORDynamicModel.DynamicSiteCompGrpProps;
            _siteGroupPropertyQualifierValues = new BELLATORDynamicSiteGroupPropertyQualifierValues();

            _bellatorLookUpProperties = new BELLATORLookUpProperties();
            _app.DBManagerObj.PopulateCollection(_bellatorLookUpProperties, false);

            _bellatorPropertyTypes = new BELLATORPropertyTypes();
            _app.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, false);

            _levels = new BELLATORLevels();
            _app.DBManagerObj.PopulateCollection(_levels, false);
            // Historian data comes straight from BELLATORModel. It is not loaded from the database
            // here, and it is the list behind the HistTagID dropdown.
            _bellatorHistdata = BELLATORModel.HistDatas;

            _siteCompProperties.ItemAdded += new EventHandler(this._siteCompProperties_ItemAdded);
        }

        /// <summary>
        /// Builds the three-level grid. The top level holds plant items, Properties is keyed
        /// SiteComponentID to ComponentID, and PropertyValues is keyed ID to
        /// SiteComponentPropertyID. Each relation's child table is resolved by name through
        /// SourceListSet, so the named lists must be registered for the relations to show rows.
        /// Refresh calls this again after clearing relations.
        /// </summary>
        private void InitializeGrid()
        {   
            this.gridSiteComponent.SuspendLayout();
            // Filters, relations and source lists are cleared first, so a second call starts from
            // an empty configuration instead of adding duplicate relations.
            gridSiteComponent.TableDescriptor.RecordFilters.Clear();
			// {RecordCount} is a placeholder the grid replaces with the number of records in the
			// caption. The surrounding words come from BELLATORHeaderText.
			gridSiteComponent.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");			
			gridSiteComponent.TableDescriptor.AllowNew = true;
			gridSiteComponent.TableDescriptor.AllowRemove = true;
			gridSiteComponent.TableDescriptor.AllowEdit = true;

            gridSiteComponent.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(gridSiteComponent_TableControlCurrentCellCloseDropDown);
            gridSiteComponent.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(gridSiteComponent_TableControlCurrentCellShowingDropDown);

            gridSiteComponent.TableDescriptor.Relations.Clear();
            gridSiteComponent.Engine.SourceListSet.Clear();

            Dictionary<string, SymForeignKeyFieldAttribute> oFks;
            Dictionary<string, SymChildDataAttribute> oChilds;
            // Reads the foreign-key and child-data attributes of the item type. Each foreign-key
            // field gets its own freshly loaded collection, keyed by field name in
            // Col2ListDataSource, which InitializeGridColumns uses as dropdown sources for those
            // columns.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponents.ItemType, out oFks, out oChilds);
            System.Collections.Hashtable Col2ListDataSource = new Hashtable();
            foreach (string tmpForeignObject in oFks.Keys)
            {
                string sFK = tmpForeignObject;
                SymForeignKeyFieldAttribute op = oFks[tmpForeignObject];
                object oCol = Activator.CreateInstance(op.CollectionType);
                _app.DBManagerObj.PopulateCollection(oCol, false);
                Col2ListDataSource.Add(tmpForeignObject, oCol);
            }
            SyncGridUtilities.InitializeGridColumns(gridSiteComponent, _siteComponents.ItemType, null, Col2ListDataSource);
            gridSiteComponent.Engine.SourceListSet.Add("ParentTable", _siteComponents);

            // Setting null first forces the grid to drop any previous binding before it binds to
            // the newly loaded collection.
            gridSiteComponent.DataSource = null;
            gridSiteComponent.DataSource = _siteComponents;
            GridRelationDescriptor relationDescriptor = new GridRelationDescriptor("Properties");
            relationDescriptor.ChildTableName = "Properties";
            // A property row appears under the plant item whose SiteComponentID equals the
            // property's ComponentID. That is why callers that add properties always overwrite
            // ComponentID with the item's SiteComponentID.
            relationDescriptor.RelationKeys.Add("SiteComponentID", "ComponentID");
            relationDescriptor.RelationKind = RelationKind.RelatedMasterDetails;
            relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.DarkGoldenrod;
            relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            relationDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
           
			gridSiteComponent.ShowRelationFields = ShowRelationFields.Show;
			relationDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = System.Drawing.Color.LightYellow;
            gridSiteComponent.TableDescriptor.Relations.Add(relationDescriptor);
            
            this.gridSiteComponent.NestedTableGroupOptions.ShowFilterBar = true;
            this.gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
            // Registers the list behind the "Properties" child table name. Without this entry the
            // relation above would have no rows to show.
            gridSiteComponent.Engine.SourceListSet.Add("Properties", _siteCompProperties);

            // Registers the cell type that gridSiteComponent_QueryCellStyleInfo assigns to Level
            // cells. Refresh removes it again before calling this method.
            gridSiteComponent.TableModel.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(gridSiteComponent.TableModel, new PlantLevelTreeControlStructure()));
            		
            SyncGridUtilities.InitializeGridColumns(gridSiteComponent, relationDescriptor.ChildTableDescriptor, _siteCompProperties.ItemType, null);
            gridSiteComponent.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridSiteComponent_QueryCellStyleInfo);
            // RecordExpanding may collapse a grouped-properties table depending on Type.
            // RecordCollapsing only reads Type.
            relationDescriptor.ChildTableDescriptor.RecordExpanding +=new RecordEventHandler(ChildTableDescriptor_RecordExpanding);
            relationDescriptor.ChildTableDescriptor.RecordCollapsing +=new RecordEventHandler(ChildTableDescriptor_RecordCollapsing);
			relationDescriptor.ChildTableDescriptor.Columns["UOM"].AllowFilter = false;
			relationDescriptor.ChildTableDescriptor.Columns["HistTagID"].AllowFilter = false;
			relationDescriptor.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType = "GridListControl";
			// stynfoTag styles the UOM column and stynfoUOM the HistTagID column. UOM is left
			// non-exclusive, so typed text is accepted as well as list picks.
			GridTableCellStyleInfo stynfoTag = relationDescriptor.ChildTableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;
			stynfoTag.ShowButtons = GridShowButtons.Show;
			stynfoTag.ExclusiveChoiceList = false;
			GridTableCellStyleInfo stynfoUOM = relationDescriptor.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell;
			stynfoUOM.ShowButtons = GridShowButtons.Show;
			// HistTagID cells list historian tags by HistTag and store HistTagUID in the property.
			stynfoUOM.DataSource = _bellatorHistdata;
			stynfoUOM.ValueMember = "HistTagUID";
			stynfoUOM.DisplayMember = "HistTag";
            GridRelationDescriptor relationPropertyValues = new GridRelationDescriptor("PropertyValues");
            relationPropertyValues.ChildTableName = "PropertyValues";
            // A value row appears under the property whose ID equals the value's
            // SiteComponentPropertyID, which is the link CreatePropertyValues sets.
            relationPropertyValues.RelationKeys.Add("ID", "SiteComponentPropertyID");
            relationPropertyValues.RelationKind = RelationKind.RelatedMasterDetails;
            relationPropertyValues.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.OrangeRed;
            relationPropertyValues.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            relationPropertyValues.ChildTableDescriptor.AllowEdit = true;
            // Users can edit value rows but cannot add or remove them. Value rows come only from
            // the code paths that create or delete them with their property.
            relationPropertyValues.ChildTableDescriptor.AllowRemove = false;
            relationPropertyValues.ChildTableDescriptor.AllowNew = false;
            relationPropertyValues.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_VALUES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            relationPropertyValues.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = System.Drawing.Color.LightYellow;
            relationDescriptor.ChildTableDescriptor.Relations.Add(relationPropertyValues);
            relationDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("Properties", _siteCompProperties);
            // The Properties child descriptor's engine also needs both lists by name, so the
            // nested PropertyValues relation can resolve its rows.
            relationDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("PropertyValues", _siteComponentPropertyValues);
            this.gridSiteComponent.NestedTableGroupOptions.ShowFilterBar = true;
            relationPropertyValues.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = false;
            SyncGridUtilities.InitializeGridColumns(gridSiteComponent, relationPropertyValues.ChildTableDescriptor, _siteComponentPropertyValues.ItemType, null);
            
            // The first value column shows its button and accepts free text as well as choices.
            relationPropertyValues.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            relationPropertyValues.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;


            GridTableCellStyleInfo stynfoUOM1 = relationPropertyValues.ChildTableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell;
            stynfoUOM1.ShowButtons = GridShowButtons.Show;
            stynfoUOM1.ExclusiveChoiceList = false;


			// Only a parent property whose Type is "1" may expand its value group (see
			// ChildTableDescriptor_GroupExpanding).
			relationPropertyValues.ChildTableDescriptor.GroupExpanding +=new GroupEventHandler(ChildTableDescriptor_GroupExpanding);
            this.gridSiteComponent.ResumeLayout(true);
          
            string[,] sExceptionFields = 
                              {
                                {"Description", "255"},
                                {"Comments", "255"}
                              };

            // Description and Comments are passed with their paired values to Validations. The
            // local variable is not read after construction.
            Validations sExceptionFieldcheck = new Validations(gridSiteComponent, sExceptionFields);

		}
		
		/// <summary>
		/// Runs once when the form loads. RecordDeleting is wired here rather than in
		/// InitializeGrid, so Refresh does not subscribe it a second time.
		/// </summary>
		private void EquipmentEntry_Load(object sender, System.EventArgs e)
		{
            initializing = true;
			gridSiteComponent.RecordDeleting +=new RecordEventHandler(gridSiteComponent_RecordDeleting);
            // The Excel formatter is unwired in EquipmentEntry_Closed and around each Refresh,
            // then wired again.
            _gridExcelFormatter.WireGrid(gridSiteComponent);
		}
		
        
		/// <summary>
		/// Builds a new, unattached property from a master property. UOM is resolved for the
		/// current locale from the UOM type. The master's direction is remembered by PropID. A type
		/// "1" property also gets its value rows, keyed by the new property's own ID. Callers add
		/// the result to _siteCompProperties and overwrite ComponentID with the plant item's
		/// SiteComponentID.
		/// </summary>
		private BELLATORDynamicSiteComponentProperty ConverMaterPropToSiteCompProp(BELLATORMasterProperty lmpObj)
		{						
			BELLATORDynamicSiteComponentProperty objSiteCompProp = new BELLATORDynamicSiteComponentProperty();
			objSiteCompProp.ComponentID = lmpObj.ComponentID;
			objSiteCompProp.Name = lmpObj.Name;
			objSiteCompProp.Description = lmpObj.Description;
			objSiteCompProp.UOMTypeID = lmpObj.MasterPropertyUOMTypeID;
			BELLATORMeasurementSystemDefinitions bellatorUOMObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));			
			// The measurement-system definitions come from the app data store. GetLocaleUOM picks
			// the UOM for _LocaleID within this property's UOM type.
			objSiteCompProp.UOM = bellatorUOMObj.GetLocaleUOM(this._LocaleID ,objSiteCompProp.UOMTypeID);
			// Only the first master with a given PropID is recorded. A null Direction is stored as
			// "", so later lookups find a string rather than a missing key.
			if (! bellatorMasterPropertyDirections.Contains(lmpObj.PropID))
			{
				if(lmpObj.Direction == null)
					bellatorMasterPropertyDirections.Add(lmpObj.PropID,"");
				else
					bellatorMasterPropertyDirections.Add(lmpObj.PropID,lmpObj.Direction);
			}
			objSiteCompProp.Type = lmpObj.Type;
			objSiteCompProp.ModeID = lmpObj.ModeID;
			objSiteCompProp.PropertyID = lmpObj.PropID;
			string sType = objSiteCompProp.Type == null ? "" : objSiteCompProp.Type.ToString(SymConverter.Culture);
			// Value rows are created before the property itself joins the collection. They point
			// to objSiteCompProp.ID, which must already be set by the constructor.
			if (sType == "1")
				this.CreatePropertyValues(objSiteCompProp.ModeID, objSiteCompProp.ID);
			return objSiteCompProp;
		}
        /// <summary>
        /// Builds an unattached grouped property from a master group property and adds its
        /// qualifier values to _siteGroupPropertyQualifierValues. With the mode flag set, one row
        /// is made per qualifier per project mode; otherwise one row per qualifier with ModeID "0".
        /// Example: 2 qualifiers and 3 project modes give 6 qualifier rows. Callers add the
        /// returned grouped property themselves.
        /// </summary>
        public BELLATORDynamicSiteComponentGroupProperty ConverMaterGrpPropToSiteCompGrpProp(BELLATORGroupProperty lmgp, BELLATORLookUpQualifiers objQualifiersForGrpType, bool blnModeFlag, string sPropID)
		{
			BELLATORDynamicSiteComponentGroupProperty objSiteCompGrpProp = new BELLATORDynamicSiteComponentGroupProperty();
			objSiteCompGrpProp.AttributeName = lmgp.AttributeName;
			objSiteCompGrpProp.AttributeDescription = lmgp.AttributeDescription;
			objSiteCompGrpProp.UOMTypeID = lmgp.MasterPropertyUOMTypeID;
			BELLATORMeasurementSystemDefinitions bellatorUOMObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
			objSiteCompGrpProp.ModeID = lmgp.ModeID;
			objSiteCompGrpProp.PropertyID = lmgp.PropertyID;
			objSiteCompGrpProp.LookUpPropertiesID = lmgp.LookUpPropertiesID;
			objSiteCompGrpProp.MasterPropID = lmgp.MasterPropertyID;
			foreach (BELLATORLookUpQualifier bellatorQual in objQualifiersForGrpType)
			{
				if (blnModeFlag == true)
				{
                    for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
					{
                        BELLATORMode bellatorMode = BELLATORModel.ProjectModes[i];
						BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
						// GroupPropertyID is read from the freshly built grouped property, so
						// every qualifier row shares the ID that object received on construction.
						bellatorSiteGrpPropQualValues.GroupPropertyID = objSiteCompGrpProp.GroupPropertyID;
						bellatorSiteGrpPropQualValues.LookUpQualifierID = bellatorQual.LookUpQualifierID;
						bellatorSiteGrpPropQualValues.QualifierID = bellatorQual.QualifierID;
						bellatorSiteGrpPropQualValues.LookUpPropertiesID = objSiteCompGrpProp.LookUpPropertiesID;
						bellatorSiteGrpPropQualValues.PropertyID = objSiteCompGrpProp.PropertyID;
						bellatorSiteGrpPropQualValues.ModeID = bellatorMode.ModeId;
						bellatorSiteGrpPropQualValues.SiteComponentPropID = sPropID;
						bellatorSiteGrpPropQualValues.MasterPropID = lmgp.MasterPropertyID;
						string strDirection = lmgp.Direction == null ? "" : lmgp.Direction.ToString(SymConverter.Culture);
						// Direction mapping per mode: a master direction of "Input/Output" or "3"
						// is stored as "1" for the mode whose ID is "1". Every other mode keeps
						// the master's direction text.
						if (strDirection == "Input/Output" || strDirection == "3")
						{
							if (bellatorMode.ModeId == "1")
								strDirection = "1";
						}
						bellatorSiteGrpPropQualValues.Direction = strDirection;
						bellatorSiteGrpPropQualValues.Derivation = lmgp.Derivation;
						_siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
					}
				}
				else
				{
					BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
					bellatorSiteGrpPropQualValues.GroupPropertyID = objSiteCompGrpProp.GroupPropertyID;
					bellatorSiteGrpPropQualValues.LookUpQualifierID = bellatorQual.LookUpQualifierID;
					bellatorSiteGrpPropQualValues.QualifierID = bellatorQual.QualifierID;
					bellatorSiteGrpPropQualValues.LookUpPropertiesID = objSiteCompGrpProp.LookUpPropertiesID;
					bellatorSiteGrpPropQualValues.PropertyID = objSiteCompGrpProp.PropertyID;
					// Without modes, each qualifier row carries ModeID "0" and the master's
					// direction unchanged, with no per-mode mapping.
					bellatorSiteGrpPropQualValues.ModeID = "0";
					bellatorSiteGrpPropQualValues.MasterPropID = lmgp.MasterPropertyID;
					bellatorSiteGrpPropQualValues.SiteComponentPropID = sPropID;
					string strDirection = lmgp.Direction == null ? "" : lmgp.Direction.ToString(SymConverter.Culture);
					bellatorSiteGrpPropQualValues.Direction = strDirection;
					bellatorSiteGrpPropQualValues.Derivation = lmgp.Derivation;
					_siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
				}
			}
			return objSiteCompGrpProp;
		}
		/// <summary>
		/// Same as ConverMaterGrpPropToSiteCompGrpProp, except that the attributes come from a
		/// lookup property, and direction and derivation come from its property type in
		/// _bellatorPropertyTypes.
		/// </summary>
		public BELLATORDynamicSiteComponentGroupProperty ConverLookupPropToSiteCompGrpProp(BELLATORLookUpProperty lmgp, BELLATORLookUpQualifiers objQualifiersForGrpType, bool blnModeFlag, string sPropID)
		{
			// Counterpart of the master version for properties without a master. Name and
			// description come from the lookup property, and ModeID takes the boolean mode flag
			// directly.
			BELLATORDynamicSiteComponentGroupProperty objSiteCompGrpProp = new BELLATORDynamicSiteComponentGroupProperty();
			objSiteCompGrpProp.AttributeName = lmgp.Name;
			objSiteCompGrpProp.AttributeDescription = lmgp.Description;
			BELLATORMeasurementSystemDefinitions bellatorUOMObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
			objSiteCompGrpProp.ModeID = blnModeFlag;
			objSiteCompGrpProp.PropertyID = lmgp.PropertyID;
			objSiteCompGrpProp.LookUpPropertiesID = lmgp.LookUpPropertiesID;
			foreach (BELLATORLookUpQualifier bellatorQual in objQualifiersForGrpType)
			{
				if (blnModeFlag == true)
				{
                    for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
					{
                        BELLATORMode bellatorMode = BELLATORModel.ProjectModes[i];
						BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
						bellatorSiteGrpPropQualValues.GroupPropertyID = objSiteCompGrpProp.GroupPropertyID;
						bellatorSiteGrpPropQualValues.LookUpQualifierID = bellatorQual.LookUpQualifierID;
						bellatorSiteGrpPropQualValues.QualifierID = bellatorQual.QualifierID;
						bellatorSiteGrpPropQualValues.LookUpPropertiesID = objSiteCompGrpProp.LookUpPropertiesID;
						bellatorSiteGrpPropQualValues.PropertyID = objSiteCompGrpProp.PropertyID;
						bellatorSiteGrpPropQualValues.ModeID = bellatorMode.ModeId;
						bellatorSiteGrpPropQualValues.SiteComponentPropID = sPropID;
						// Direction and derivation come from the property type whose ID equals the
						// lookup property's PropertyID. That type is looked up again for each use,
						// not cached.
						string strDirection = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction == null ? "" : _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction.ToString(SymConverter.Culture);
						bellatorSiteGrpPropQualValues.Direction = strDirection;
						bellatorSiteGrpPropQualValues.Derivation = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Derivation;
						_siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
					}
				}
				else
				{
					BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
					bellatorSiteGrpPropQualValues.GroupPropertyID = objSiteCompGrpProp.GroupPropertyID;
					bellatorSiteGrpPropQualValues.LookUpQualifierID = bellatorQual.LookUpQualifierID;
					bellatorSiteGrpPropQualValues.QualifierID = bellatorQual.QualifierID;
					bellatorSiteGrpPropQualValues.LookUpPropertiesID = objSiteCompGrpProp.LookUpPropertiesID;
					bellatorSiteGrpPropQualValues.PropertyID = objSiteCompGrpProp.PropertyID;
					bellatorSiteGrpPropQualValues.SiteComponentPropID = sPropID;
					bellatorSiteGrpPropQualValues.ModeID = "0";
					string strDirection = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction == null ? "" : _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction.ToString(SymConverter.Culture);
					bellatorSiteGrpPropQualValues.Direction = strDirection;
					bellatorSiteGrpPropQualValues.Derivation = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Derivation;
					_siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
				}
			}
			return objSiteCompGrpProp;
		}
        /// <summary>
        /// Data-array variant. It ignores the qualifier list and makes one qualifier row per
        /// project mode, or one row with ModeID "0", so LookUpQualifierID and QualifierID stay
        /// unset. Example: 3 project modes give 3 rows for each grouped property.
        /// AddMasterGroupProperties passes null for the qualifiers here.
        /// </summary>
        public BELLATORDynamicSiteComponentGroupProperty ConverMaterGrpPropToSiteCompGrpPropForDataArrays(BELLATORGroupProperty lmgp, BELLATORLookUpQualifiers objQualifiersForGrpType, bool blnModeFlag, string siteCompPropID)
        {
            BELLATORDynamicSiteComponentGroupProperty bellatorSiteCompGrpProp = new BELLATORDynamicSiteComponentGroupProperty();
            bellatorSiteCompGrpProp.AttributeName = lmgp.AttributeName;
            bellatorSiteCompGrpProp.AttributeDescription = lmgp.AttributeDescription;
            bellatorSiteCompGrpProp.UOMTypeID = lmgp.MasterPropertyUOMTypeID;
            BELLATORMeasurementSystemDefinitions bellatorUOMObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
            bellatorSiteCompGrpProp.ModeID = lmgp.ModeID;
            bellatorSiteCompGrpProp.PropertyID = lmgp.PropertyID;
            bellatorSiteCompGrpProp.LookUpPropertiesID = lmgp.LookUpPropertiesID;
            bellatorSiteCompGrpProp.MasterPropID = lmgp.MasterPropertyID;

            if (blnModeFlag == true)
            {
                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    BELLATORMode bellatorMode = BELLATORModel.ProjectModes[i];
                    BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSitegroupPrpQualVal = new BELLATORDynamicSiteGroupPropertyQualifierValue();
                    bellatorSitegroupPrpQualVal.GroupPropertyID = bellatorSiteCompGrpProp.GroupPropertyID;
                    bellatorSitegroupPrpQualVal.LookUpPropertiesID = bellatorSiteCompGrpProp.LookUpPropertiesID;
                    bellatorSitegroupPrpQualVal.PropertyID = bellatorSiteCompGrpProp.PropertyID;
                    bellatorSitegroupPrpQualVal.ModeID = bellatorMode.ModeId;
                    bellatorSitegroupPrpQualVal.MasterPropID = lmgp.MasterPropertyID;
                    bellatorSitegroupPrpQualVal.SiteComponentPropID = siteCompPropID;
                    string strDirection = lmgp.Direction == null ? "" : lmgp.Direction.ToString(SymConverter.Culture);
                    // Same per-mode direction mapping as the non-array master version:
                    // "Input/Output" or "3" becomes "1" only for mode "1".
                    if (strDirection == "Input/Output" || strDirection == "3")
                    {
                        if (bellatorMode.ModeId == "1")
                            strDirection = "1";
                    }
                    bellatorSitegroupPrpQualVal.Direction = strDirection;
                    bellatorSitegroupPrpQualVal.Derivation = lmgp.Derivation;
                    _siteGroupPropertyQualifierValues.Add(bellatorSitegroupPrpQualVal);
                }
            }
            else
            {
                BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSitegroupPrpQualVal = new BELLATORDynamicSiteGroupPropertyQualifierValue();
                bellatorSitegroupPrpQualVal.GroupPropertyID = bellatorSiteCompGrpProp.GroupPropertyID;
                bellatorSitegroupPrpQualVal.LookUpPropertiesID = bellatorSiteCompGrpProp.LookUpPropertiesID;
                bellatorSitegroupPrpQualVal.PropertyID = bellatorSiteCompGrpProp.PropertyID;
                bellatorSitegroupPrpQualVal.ModeID = "0";
                bellatorSitegroupPrpQualVal.MasterPropID = lmgp.MasterPropertyID;
                bellatorSitegroupPrpQualVal.SiteComponentPropID = siteCompPropID;
                string strDirection = lmgp.Direction == null ? "" : lmgp.Direction.ToString(SymConverter.Culture);
                bellatorSitegroupPrpQualVal.Direction = strDirection;
                bellatorSitegroupPrpQualVal.Derivation = lmgp.Derivation;
                _siteGroupPropertyQualifierValues.Add(bellatorSitegroupPrpQualVal);
            }
            return bellatorSiteCompGrpProp;
        }

        /// <summary>
        /// Data-array variant for lookup properties. It makes one qualifier row per project mode,
        /// or one with ModeID "0", and takes direction and derivation from the matching property
        /// type.
        /// </summary>
        public BELLATORDynamicSiteComponentGroupProperty ConverLookupPropToSiteCompGrpPropForDataArrays(BELLATORLookUpProperty lmgp, BELLATORLookUpQualifiers objQualifiersForGrpType, bool blnModeFlag, string siteCompPropID)
        {
            BELLATORDynamicSiteComponentGroupProperty bellatorSiteCompGrpProp = new BELLATORDynamicSiteComponentGroupProperty();
            bellatorSiteCompGrpProp.AttributeName = lmgp.Name;
            bellatorSiteCompGrpProp.AttributeDescription = lmgp.Description;
            BELLATORMeasurementSystemDefinitions bellatorUOMObj = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
            bellatorSiteCompGrpProp.ModeID = blnModeFlag;
            bellatorSiteCompGrpProp.PropertyID = lmgp.PropertyID;
            bellatorSiteCompGrpProp.LookUpPropertiesID = lmgp.LookUpPropertiesID;

            if (blnModeFlag == true)
            {
                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    BELLATORMode bellatorMode = BELLATORModel.ProjectModes[i];
                    BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
                    bellatorSiteGrpPropQualValues.GroupPropertyID = bellatorSiteCompGrpProp.GroupPropertyID;
                    bellatorSiteGrpPropQualValues.LookUpPropertiesID = bellatorSiteCompGrpProp.LookUpPropertiesID;
                    bellatorSiteGrpPropQualValues.PropertyID = bellatorSiteCompGrpProp.PropertyID;
                    bellatorSiteGrpPropQualValues.ModeID = bellatorMode.ModeId;
                    bellatorSiteGrpPropQualValues.SiteComponentPropID = siteCompPropID;
                    string strDirection = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction == null ? "" : _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction.ToString(SymConverter.Culture);
                    bellatorSiteGrpPropQualValues.Direction = strDirection;
                    bellatorSiteGrpPropQualValues.Derivation = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Derivation;
                    _siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
                }
            }
            else
            {
                BELLATORDynamicSiteGroupPropertyQualifierValue bellatorSiteGrpPropQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValue();
                bellatorSiteGrpPropQualValues.GroupPropertyID = bellatorSiteCompGrpProp.GroupPropertyID;
                bellatorSiteGrpPropQualValues.LookUpPropertiesID = bellatorSiteCompGrpProp.LookUpPropertiesID;
                bellatorSiteGrpPropQualValues.PropertyID = bellatorSiteCompGrpProp.PropertyID;
                bellatorSiteGrpPropQualValues.SiteComponentPropID = siteCompPropID;
                bellatorSiteGrpPropQualValues.ModeID = "0";
                string strDirection = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction == null ? "" : _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Direction.ToString(SymConverter.Culture);
                bellatorSiteGrpPropQualValues.Direction = strDirection;
                bellatorSiteGrpPropQualValues.Derivation = _bellatorPropertyTypes.getPropertyTypeForID(lmgp.PropertyID).Derivation;
                _siteGroupPropertyQualifierValues.Add(bellatorSiteGrpPropQualValues);
            }
            return bellatorSiteCompGrpProp;
        }

        /// <summary>
        /// Handles both property toolbar items by their ID. For "MP", it loads master properties of
        /// the current item's master type, leaving out PropertyIDs already saved for that item,
        /// shows the picker, and adds each item the picker left selected as a new property of the
        /// current plant item.
        /// </summary>
        private void bar_Click(object sender, System.EventArgs e)
		{
            BarItem objItems = sender as BarItem;
            if (objItems.ID == "MP")
            {
                BELLATORDynamicSiteComponent objSiteComponents = gridSiteComponent.CurrencyManager.Current as BELLATORDynamicSiteComponent;
                BELLATORMasterProperties bellatorMasterProperties = new BELLATORMasterProperties();

                // If the component Type is null then don't allow to select the masterproperties.
                if (objSiteComponents != null)
                {
                    // With a null or blank master type the collection stays empty, but the picker
                    // dialog is still shown.
                    if (objSiteComponents.MasterComponentType != null)

                        if (!objSiteComponents.MasterComponentType.Trim().Equals(""))
                        {
                            // Both values are passed through EscapeSqlValue before being quoted
                            // into the SQL text. The subquery drops master properties already
                            // saved for this item.
                            _app.DBManagerObj.PopulateCollection(bellatorMasterProperties, " WHERE ComponentTypeID ='" + EscapeSqlValue(objSiteComponents.MasterComponentType) + "'" + " AND PropertyID NOT IN(SELECT PropertyID FROM SiteComponentProperties WHERE ComponentID = '" + EscapeSqlValue(objSiteComponents.SiteComponentID) + "' AND PropertyID IS NOT NULL)");
                        }
                }
                if (objSiteComponents == null)
                    return;
                AddMasterProperties lmpfrmObj = new AddMasterProperties(bellatorMasterProperties, objSiteComponents.SiteComponentID);
                // The dialog's result is not checked. Whatever selection flags it left set on the
                // master properties decide what is added.
                lmpfrmObj.ShowDialog(this);

                foreach (BELLATORMasterProperty lmpObj in bellatorMasterProperties)
                {
                    BaseObject baseObj = (BaseObject)lmpObj;
                    // IsSelected is set on the master property objects by the picker dialog.
                    if (baseObj.IsSelected)
                    {
                        BELLATORDynamicSiteComponentProperty newProperty = ConverMaterPropToSiteCompProp(lmpObj);
                        newProperty.ComponentID = objSiteComponents.SiteComponentID;
                        _siteCompProperties.Add(newProperty);
                       
                    }
                }
            }
            else
            {
                BELLATORSiteComponent objSiteComponents = gridSiteComponent.CurrencyManager.Current as BELLATORSiteComponent;

            }

        }

			
		
		/// <summary>
		/// Detaches the Excel formatter when the form closes. This pairs with WireGrid in
		/// EquipmentEntry_Load.
		/// </summary>
		private void EquipmentEntry_Closed(object sender, System.EventArgs e)
		{
            _gridExcelFormatter.UnwireGrid();
		}
	
		private void barSave_Click(object sender, System.EventArgs e)
		{
            this.Save();
		}

		/// <summary>
		/// Intercepts Delete before the grid processes it, so RecordDeleting can tell a user key
		/// press from other deletions. The base call still lets the grid act on the key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
					_isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		/// <summary>
		/// Runs for each record the grid deletes. Only the first event after a Delete key press
		/// prompts; its answer in _isRecordeDel then applies to all following events. On Yes, child
		/// value rows, and property rows for an item, are removed from their collections. On No,
		/// e.Cancel keeps the record.
		/// </summary>
		private void gridSiteComponent_RecordDeleting(object sender, RecordEventArgs e)
		{
			if(_isDeletePress)
			{
				DialogResult dialogResult = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL",MessageBoxButtons.YesNo , MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					this._isRecordeDel = true;
				}
				else
				{
					this._isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			if(_isRecordeDel)
			{
				// The branches compare the record data's exact runtime type, so subclasses of
				// these types do not match either branch.
				if(e.Record.GetData().GetType()== typeof(BELLATORSiteComponent))
				{
					NestedTable ntable = e.Record.NestedTables["Properties"];
					// Children are walked from the last index down, so removing an entry does not
					// shift the indexes still to be visited.
					for(int i = ntable.ChildTable.Records.Count-1 ; i>=0; i--)
					{
						NestedTable ntable1 = ntable.ChildTable.Records[i].NestedTables["PropertyValues"];
						for(int k = ntable1.ChildTable.Records.Count-1 ; k>=0; k--)
						{
							object objt1 = ntable1.ChildTable.Records[k].GetData();
							this._siteComponentPropertyValues.Remove(objt1);
						}
						object objt = ntable.ChildTable.Records[i].GetData();	
						this._siteCompProperties.Remove(objt);
					}

				}
				else if(e.Record.GetData().GetType()== typeof(BELLATORSiteComponentProperty))
				{
					NestedTable ntable1 = e.Record.NestedTables["PropertyValues"];
					for(int k = ntable1.ChildTable.Records.Count-1 ; k>=0; k--)
					{
						object objt1 = ntable1.ChildTable.Records[k].GetData();
						this._siteComponentPropertyValues.Remove(objt1);
					}
				}
			}
			else
				e.Cancel = true;
		}

		#region BarClicks
		/// <summary>
		/// Opens the designer-style collection editor for the top-level table's Columns, which lets
		/// the user show, hide and reorder columns at run time.
		/// </summary>
		private void barShowProperties_Click(object sender, System.EventArgs e)
		{
			_ShowGridColumnsDialog(gridSiteComponent.Engine.TableDescriptor, "Columns", null, typeof(GridColumnDescriptorCollection));
		}

		/// <summary>
		/// Edits one property of any object through a design-time collection editor. The property
		/// descriptor is looked up by name, wrapped in a context with the editor service, and the
		/// editor's dialog result is returned.
		/// </summary>
		internal DialogResult _ShowGridColumnsDialog(object instance, string propertyName, IServiceProvider provider, Type type) 
		{  
			GroupingCollectionEditor editor = new GroupingCollectionEditor(type);
			WindowsFormsEditorServiceContainer editorService = new WindowsFormsEditorServiceContainer(provider);
			PropertyDescriptor pd = TypeDescriptor.GetProperties(instance)[propertyName];
			TypeDescriptorContext context = new TypeDescriptorContext(instance, pd);
			context.ServiceProvider = editorService;
			editor.EditValue(context, editorService, pd.GetValue(instance));
			return editorService.DialogResult;
		}
#endregion BarClicks
        #region Grid Event Handlers For Site Component Properties Grid
        #region Site component property added
        /// <summary>
        /// Treats the sender as the newly added property. Inside the type test, a mode-enabled
        /// property gets one value row per mode set definition. Each row's direction comes from
        /// bellatorMasterPropertyDirections, with "Input/Output" or "3" mapped to "1" for mode "1",
        /// and the grid is refreshed afterwards.
        /// </summary>
        private void _siteCompProperties_ItemAdded(object sender, System.EventArgs e)
        {            
            BELLATORDynamicSiteComponentProperty sjobj = sender as BELLATORDynamicSiteComponentProperty;       
            string sType = "";
            sType = sjobj.Type == null ? "" : sjobj.Type.ToString(SymConverter.Culture);
            if (sType == "1" && sType == "2")
            {
                if (sjobj.ModeID == true)
                {
                    BELLATORModeSetDefinitions bellatorModeSetdef = (BELLATORModeSetDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORModeSetDefinitions));

                    foreach (BELLATORModeSetDefinition lrrmodeObj in bellatorModeSetdef)
                    {
                        BELLATORSiteComponentPropertyValue objSiteVal = new BELLATORSiteComponentPropertyValue();
                        objSiteVal.ModeID = lrrmodeObj.ModeID;
                        objSiteVal.SiteComponentPropertyID = sjobj.ID;
                        // The direction lookup needs both a PropertyID and a stored direction.
                        // Otherwise the value row keeps its default direction.
                        if (sjobj.PropertyID != null)
                        {
                            if ((bellatorMasterPropertyDirections[sjobj.PropertyID.ToString(SymConverter.Culture)]) != null)
                            {
                                string strDirection = bellatorMasterPropertyDirections[sjobj.PropertyID.ToString(SymConverter.Culture)].ToString();
                                objSiteVal.Direction = strDirection;
                                if (strDirection == "Input/Output" || strDirection == "3")
                                {
                                    if (lrrmodeObj.ModeID == "1")
                                        objSiteVal.Direction = "1";
                                }
                            }

                        }
                        _siteComponentPropertyValues.Add(objSiteVal);                        
                    }
                    gridSiteComponent.Refresh();
                }

            }
        }
        #endregion
		#region Current cell close drop down
		/// <summary>
		/// Reacts when a dropdown closes. Inside a nested table, a changed Simple/Grouped or Mode
		/// cell rebuilds the property's child rows. At the top level, a changed master plant type
		/// removes the item's properties. Every exception is caught at the end and logged as
		/// critical.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
		{
            try
            {
                // A null CurrentRecord at this level means the cursor is inside a nested table, so
                // the code first locates the innermost nested table.
                if (gridSiteComponent.TableControl.Table.CurrentRecord == null)
                {
                    Syncfusion.Grouping.Element table = gridSiteComponent.TableControl.Table.CurrentElement;

                    Syncfusion.Grouping.Element element = gridSiteComponent.TableControl.Table.GetInnerMostCurrentElement();
                    if (table == null)
                        return;
                    GridNestedTable ntable = (table as GridNestedTable);
                    GridNestedTable rtable = ntable;
                    GridTableDescriptor trdescriptor = null;

                    GridTableModel gridTableModel = new GridTableModel();
                    // Follows each child table's current element while it is a nested table.
                    // ntable ends as the deepest nested table on the current path.
                    while (rtable != null && rtable.ChildTable != null)
                    {
                        ntable = rtable;
                        rtable = ntable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        trdescriptor = ntable.ParentTable.ParentTableDescriptor;
                    }

                    GridChildTable nrtable = ntable.ChildTable;
                    // The innermost table model is used because its column lookup resolves headers
                    // of nested, multi-row headers.
                    gridTableModel = nrtable.ParentTable.TableModel;


                    int iR = e.TableControl.CurrentCell.RowIndex;
                    int iC = e.TableControl.CurrentCell.ColIndex;

                    string firstHeaderString = "";
                    if (gridTableModel.GetColumnDescriptorAt(iR, iC) != null)
                    {
                        firstHeaderString = gridTableModel.GetColumnDescriptorAt(iR, iC).HeaderText; // use gridTableModel to have a better display for multiheader grids
                    }

                    // The gate uses localized header texts with StartsWith. The branches further
                    // down compare against the literal texts "Simple/Grouped" and "Mode", and any
                    // other header ends at the final return without confirming the cell.
                    if (firstHeaderString.StartsWith(BELLATORHeaderText.GetHeaderString("SID_SIMPLEGROUP")) || firstHeaderString.StartsWith(BELLATORHeaderText.GetHeaderString("SID_MODE")) || firstHeaderString.StartsWith(BELLATORHeaderText.GetHeaderString("SID_UIUOM")))
                    {
                        if (e.TableControl.CurrentCell.Renderer == null)
                            return;

                        string nControlTextNew = e.TableControl.CurrentCell.Renderer.ControlText.ToString(SymConverter.Culture);
                        string nControlVal = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();

                        string strOldControlText = (gridTableModel[iR, iC] as GridStyleInfo).FormattedText;

                        // An unchanged display text means nothing was picked, so no children are
                        // touched.
                        if (nControlTextNew == strOldControlText)
                            return;

                        string sType = "";
                        BELLATORDynamicSiteComponentProperty objCompProp = (e.TableControl.Table.CurrentRecord.GetData()) as BELLATORDynamicSiteComponentProperty;
                        string sPropID = objCompProp.ID;
                        sType = objCompProp.Type;
                        bool blnModeFlag = objCompProp.ModeID;
                        string sSiteCompPropID = objCompProp.PropertyID;

                        BELLATORDynamicSiteComponentPropertyValues objPropVal = new BELLATORDynamicSiteComponentPropertyValues();
                        BELLATORDynamicSiteComponentGroupProperties objGroupProp = new BELLATORDynamicSiteComponentGroupProperties();
                        // Grouped properties are found by SiteComponentPropID because they have no
                        // grid relation. Value rows are collected from the nested PropertyValues
                        // table instead.
                        foreach (BELLATORDynamicSiteComponentGroupProperty grpObj in _siteCompGroupedProperties)
                        {
                            if (grpObj.SiteComponentPropID == sPropID)
                                objGroupProp.Add(grpObj);
                        }
                        ArrayList childRecordsPropVal = new ArrayList();
                        // Child value rows are collected from the current record.
                        if (e.TableControl.Table.CurrentRecord.Kind == Syncfusion.Grouping.DisplayElementKind.Record)
                        {
                            childRecordsPropVal = GetChildRecords(e, "PropertyValues");
                        }

                        for (int i = 0; i < childRecordsPropVal.Count; i++)
                        {
                            objPropVal.Add(childRecordsPropVal[i]);
                        }

                        // Existing children are discarded only after confirmation. Answering No
                        // puts the old cell value back and stops, so old and new children never
                        // coexist.
                        if (objGroupProp.Count > 0 || objPropVal.Count > 0)
                        {
                            DialogResult result = BELLATORMessagBox.ShowMessage("SID_LOSE_PROPERTYVALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // Removal runs from the last index down on the local copy, so
                                // indexes stay valid while the shared collection shrinks.
                                for (int i = objGroupProp.Count - 1; i >= 0; i--)
                                {
                                    BELLATORDynamicSiteComponentGroupProperty delObj = objGroupProp[i];
                                    _siteCompGroupedProperties.Remove(delObj);

                                }

                                foreach (BELLATORDynamicSiteComponentPropertyValue dvObj in objPropVal)
                                {
                                    _siteComponentPropertyValues.Remove(dvObj);
                                }
                            }
                            else
                            {
                                e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                return;
                            }
                        }

                        if (firstHeaderString == "Simple/Grouped")
                        {
                            if (nControlTextNew == "Simple")
                            {
                                // Simple gives plain value rows keyed by the property ID. Any
                                // other choice is a property-type ID, and data-array types use the
                                // variant without qualifiers.
                                this.CreatePropertyValues(blnModeFlag, sPropID);
                            }
                            else
                            {
                                BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(nControlVal);
                                if (bellatorPropType != null && bellatorPropType.IsDataArray)
                                {
                                    this.CreateGroupPropertiesForDataArrays(blnModeFlag, objCompProp, nControlVal);
                                }
                                else
                                {
                                    this.CreateGroupProperties(blnModeFlag, objCompProp, nControlVal);
                                }
                            }
                        }

                        else if (firstHeaderString == "Mode")
                        {

                            // sPropID1 holds the property's Type text, used here as the
                            // property-type ID for grouped rebuilding.
                            string sPropID1 = objCompProp.Type == null ? "" : objCompProp.Type.ToString(SymConverter.Culture);
                            // The Mode cell text "True" rebuilds children with one row per mode.
                            // Any other text rebuilds them without modes. Type "1" gets value
                            // rows, and every other type gets grouped properties.
                            if (nControlTextNew == "True")
                            {
                                if (sType == "1")
                                {
                                    this.CreatePropertyValues(true, sPropID);

                                }
                                else
                                {
                                    BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sPropID1);
                                    if (bellatorPropType != null && bellatorPropType.IsDataArray)
                                    {
                                        this.CreateGroupPropertiesForDataArrays(true, objCompProp, sPropID1);
                                    }
                                    else
                                    {
                                        this.CreateGroupProperties(true, objCompProp, sPropID1);
                                    }

                                }

                            }
                            else
                            {
                                if (sType == "1")
                                {
                                    this.CreatePropertyValues(false, sPropID);
                                }
                                else
                                {
                                    BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sPropID1);
                                    if (bellatorPropType != null && bellatorPropType.IsDataArray)
                                    {
                                        this.CreateGroupPropertiesForDataArrays(false, objCompProp, sPropID1);
                                    }
                                    else
                                    {
                                        this.CreateGroupProperties(false, objCompProp, sPropID1);
                                    }

                                }

                            }

                        }
                        else
                        {
                            return;
                        }

                        // Commits the dropdown choice into the cell only after the child rows
                        // match it.
                        e.TableControl.CurrentCell.ConfirmChanges();
                    }//End U and G condition
                }//End record null condition
                if (e.TableControl.TableDescriptor.IsForeignKeyRelationChildTableDescriptor())
                {
                    // Column position of IsDerived equals its field index plus the indent columns.
                    // Example: field index 4 with 2 indent columns gives column 6. Any other
                    // column ends the handler.
                    int idx = e.TableControl.TableDescriptor.Fields.IndexOf("IsDerived") + e.TableControl.TableDescriptor.GetColumnIndentCount();

                    if (e.TableControl.CurrentCell.ColIndex != idx)
                        return;
                }
                else
                {
                    BELLATORDynamicSiteComponent Currentzss = gridSiteComponent.CurrencyManager.Current as BELLATORDynamicSiteComponent;
                    int iMasterPlantItem = gridSiteComponent.TableDescriptor.Fields.IndexOf("MasterComponentType") - 2;
                    // The master plant item column is recognized by its localized header text, not
                    // by its index.
                    if (gridSiteComponent.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEM"))
                    {

                        if (e.TableControl.Table.CurrentRecord == null)
                        {
                            return;
                        }
                        if (e.TableControl.Table.CurrentRecord.Kind == Syncfusion.Grouping.DisplayElementKind.Record)
                        {
                            // An item with no properties can change master type freely. Only an
                            // item that already has properties gets the confirmation.
                            if (e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable.Records.Count > 0)
                            {
                                // Filter-bar cells also raise this event, and their choices must
                                // not delete data.
                                if (e.TableControl.CurrentCell.Renderer.CurrentStyle.CellType == "FilterBarCell")
                                    return;

                                string newVal = (e.TableControl.CurrentCell.Renderer.ControlValue).ToString();
                                string oldVal = Currentzss.MasterComponentType;

                                if (oldVal != newVal)
                                {
                                    DialogResult result = BELLATORMessagBox.ShowMessage("SID_LOSE_PROPERTYVALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                    if (result == DialogResult.Yes)
                                    {
                                        for (int i = e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable.Records.Count - 1; i >= 0; i--)
                                        {
                                            object objt = e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable.Records[i].GetData();



                                            BELLATORDynamicSiteComponentProperty objSiteCompProp = objt as BELLATORDynamicSiteComponentProperty;
                                            // Each property's Values are removed from the shared
                                            // value collection before the property itself, so no
                                            // value rows are left pointing at a removed property.
                                            foreach (BELLATORDynamicSiteComponentPropertyValue objProp in objSiteCompProp.Values)
                                            {

                                                this._siteComponentPropertyValues.Remove(objProp);
                                            }

                                            this._siteCompProperties.Remove(objt);

                                        }
                                    }
                                    else
                                    {
                                        e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();

                                        return;
                                    }
                                }
                            }
                            else
                                return;
                        }
                        else
                            return;
                    }

                }
            }
            catch (Exception criticalException)
            {

                // Logging under SiteComponentEntry's type groups these messages with that form's
                // log entries.
                Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellCloseDropDown Event:" + criticalException.Message, Logger.Level.CRITICAL);
            }
		}
        #endregion
        /// <summary>
        /// Creating Group properties
        /// </summary>
        /// <param name="currentModeFlag"></param>
        /// <param name="objCompProp"></param>
        /// <param name="nControlVal"></param>
        private void CreateGroupProperties(bool currentModeFlag, BELLATORDynamicSiteComponentProperty objCompProp, string nControlVal)
        {
            // An empty PropertyID marks a property without a master. Its grouped properties come
            // from the lookup properties of the chosen type. Otherwise they come from the master
            // property's own group properties.
            string sSiteCompPropID = objCompProp.PropertyID == null ? "" : objCompProp.PropertyID.ToString(SymConverter.Culture);
            string propId = nControlVal;

            BELLATORLookUpProperties bellatorLookUpProperties = new BELLATORLookUpProperties();
            string sPropID = objCompProp.ID == null ? "" : objCompProp.ID.ToString(SymConverter.Culture);
            BELLATORLookUpQualifiers objQualifiersForGrpType = new BELLATORLookUpQualifiers();
            // Qualifiers are loaded for the chosen property type. Every grouped property built
            // below gets one qualifier row per qualifier, times the project modes when the mode
            // flag is set.
            _app.DBManagerObj.PopulateCollection(objQualifiersForGrpType, " WHERE PropertyID = '" + EscapeSqlValue(propId) + "'", false);
            if (sSiteCompPropID == "")
            {
                bellatorLookUpProperties = _bellatorLookUpProperties.getLookUpPropertiesForPropTypeID(propId);
                foreach (BELLATORLookUpProperty lmgp in bellatorLookUpProperties)
                {
                    BELLATORDynamicSiteComponentGroupProperty objSiteCompGrpProp = ConverLookupPropToSiteCompGrpProp(lmgp, objQualifiersForGrpType, currentModeFlag, sPropID);
                    objSiteCompGrpProp.SiteComponentPropID = sPropID;
                    // Each grouped property is linked to the site property by its ID. The
                    // converter already passed that ID on to the qualifier rows it created.
                    this._siteCompGroupedProperties.Add(objSiteCompGrpProp);
                }

            }

            else
            {

                BELLATORMasterProperty lmpObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sSiteCompPropID);
                // Throws if no master property has this ID. The caller's catch logs the exception.
                BELLATORGroupProperties lgpProps = lmpObj.GroupPpties;

                foreach (BELLATORGroupProperty lmgp in lgpProps)
                {
                    BELLATORDynamicSiteComponentGroupProperty objSiteCompGrpProp = ConverMaterGrpPropToSiteCompGrpProp(lmgp, objQualifiersForGrpType, currentModeFlag, sPropID);
                    objSiteCompGrpProp.SiteComponentPropID = sPropID;
                    this._siteCompGroupedProperties.Add(objSiteCompGrpProp);

                }
            }
        }

        /// <summary>
        /// Creating Group properties for data array
        /// </summary>
        /// <param name="currentModeFlag"></param>
        /// <param name="objCompProp"></param>
        /// <param name="nControlVal"></param>
        private void CreateGroupPropertiesForDataArrays(bool currentModeFlag, BELLATORDynamicSiteComponentProperty objCompProp, string nControlVal)
        {
            // Same selection as CreateGroupProperties, but through the data-array converters,
            // which make qualifier rows per mode only and ignore the loaded qualifiers.
            string sSiteCompPropID = objCompProp.PropertyID == null ? "" : objCompProp.PropertyID.ToString(SymConverter.Culture);
            string propId = nControlVal;

            BELLATORLookUpProperties bellatorLookUpProperties = new BELLATORLookUpProperties();
            string sPropID = objCompProp.ID == null ? "" : objCompProp.ID.ToString(SymConverter.Culture);
            BELLATORLookUpQualifiers objQualifiersForGrpType = new BELLATORLookUpQualifiers();
            _app.DBManagerObj.PopulateCollection(objQualifiersForGrpType, " WHERE PropertyID = '" + EscapeSqlValue(propId) + "'", false);
            if (sSiteCompPropID == "")
            {
                bellatorLookUpProperties = _bellatorLookUpProperties.getLookUpPropertiesForPropTypeID(propId);
                foreach (BELLATORLookUpProperty lmgp in bellatorLookUpProperties)
                {
                    BELLATORDynamicSiteComponentGroupProperty bellatorSiteCompGrpProp = ConverLookupPropToSiteCompGrpPropForDataArrays(lmgp, objQualifiersForGrpType, currentModeFlag, sPropID);
                    bellatorSiteCompGrpProp.SiteComponentPropID = sPropID;
                    this._siteCompGroupedProperties.Add(bellatorSiteCompGrpProp);
                }
            }
            else
            {
                BELLATORMasterProperty lmpObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(sSiteCompPropID);
                BELLATORGroupProperties lgpProps = lmpObj.GroupPpties;

                foreach (BELLATORGroupProperty lmgp in lgpProps)
                {
                    BELLATORDynamicSiteComponentGroupProperty bellatorSiteCompGrpProp = ConverMaterGrpPropToSiteCompGrpPropForDataArrays(lmgp, objQualifiersForGrpType, currentModeFlag, sPropID);
                    bellatorSiteCompGrpProp.SiteComponentPropID = sPropID;
                    this._siteCompGroupedProperties.Add(bellatorSiteCompGrpProp);
                }
            }
        }

        /// <summary>
        /// Creating proeprty values
        /// </summary>
        /// <param name="currentModeFlag"></param>
        /// <param name="sPropID"></param>
        private void CreatePropertyValues(bool currentModeFlag, string sPropID)
        {
            // With modes, one editable value row is made per project mode except mode "0".
            // Example: project modes "0", "1", "2" give two rows, for modes "1" and "2". Without
            // modes, a single row gets ModeID "0", Direction "1" and Derivation "4".
            if (currentModeFlag == true)
            {
                for (int i = 0; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    BELLATORMode bellatorMode = BELLATORModel.ProjectModes[i];
                    if (bellatorMode.ModeId != "0")
                    {
                        BELLATORDynamicSiteComponentPropertyValue objSiteVal = new BELLATORDynamicSiteComponentPropertyValue();
                        objSiteVal.ModeID = bellatorMode.ModeId;
                        objSiteVal.SiteComponentPropertyID = sPropID;
                        objSiteVal.IsEditable = true;
                        objSiteVal.ReadOnlyAccess = false;
                        _siteComponentPropertyValues.Add(objSiteVal);
                    }


                }
            }
            else
            {
                BELLATORDynamicSiteComponentPropertyValue objSiteVal = new BELLATORDynamicSiteComponentPropertyValue();
                objSiteVal.ModeID = "0";
                objSiteVal.SiteComponentPropertyID = sPropID;
                objSiteVal.Direction = "1";
                objSiteVal.Derivation = "4";
                objSiteVal.IsEditable = true;
                objSiteVal.ReadOnlyAccess = false;
                _siteComponentPropertyValues.Add(objSiteVal);
            }
        }

        /// <summary>
        /// Get Child Records for ther parent.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="childGrid"></param>
        /// <returns></returns>

        private System.Collections.ArrayList GetChildRecords(Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e, string childGrid)
        {
            // Collects the data objects of the current record's named nested table, walking from
            // the last record down, so the list is in reverse grid order. Callers only remove
            // these rows, so the order does not matter.
            ArrayList childRecords = new ArrayList();
            for (int i = (e.TableControl.Table.CurrentRecord.NestedTables[childGrid].ChildTable.Records.Count - 1); i >= 0; i--)
            {
                object objt = e.TableControl.Table.CurrentRecord.NestedTables[childGrid].ChildTable.Records[i].GetData();
                childRecords.Add(objt);
            }
            return childRecords;
        }
		#endregion


		#region Helper Methods
		/// <summary>
		/// Creates a uniform child-list relation that maps to the named property of the parent
		/// objects, adds it to the given collection and returns it for further setup.
		/// </summary>
		private GridRelationDescriptor AddRelation(string name, GridRelationDescriptorCollection relations, string propName)
		{
			GridRelationDescriptor relationDescriptor = new GridRelationDescriptor();


			relationDescriptor.RelationKind = RelationKind.UniformChildList;

			relationDescriptor.MappingName = propName;
			relationDescriptor.Name = name;
			relations.Add(relationDescriptor);
			return relationDescriptor;
		}

		/// <summary>
		/// Doubles each single quote and turns null into "", so the value can sit inside a quoted
		/// SQL literal. Example: O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		#endregion

		/// <summary>
		/// Shows the clipboard's text content in a message box and changes no grid data.
		/// </summary>
		private void barPaste_Click(object sender, System.EventArgs e)
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			string clipboardText = (string)dataObject.GetData(DataFormats.Text);
			MessageBox.Show(clipboardText);
		}

		/// <summary>
		/// Same per-mode value creation as _siteCompProperties_ItemAdded, applied to
		/// BELLATORSiteComponentProperty senders without a type test. The master direction is read
		/// for every mode row, with "Input/Output" or "3" mapped to "1" for mode "1".
		/// </summary>
		private void _siteCompPropsUserAndTimes_ItemAdded(object sender, System.EventArgs e)
		{
			BELLATORSiteComponentProperty sjobj = sender as BELLATORSiteComponentProperty;
			if (sjobj.ModeID)
			{
				BELLATORModeSetDefinitions bellatorModeSetdef = (BELLATORModeSetDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORModeSetDefinitions));
				foreach (BELLATORModeSetDefinition lrrmodeObj in bellatorModeSetdef)
				{
					BELLATORSiteComponentPropertyValue objSiteVal = new BELLATORSiteComponentPropertyValue();
					objSiteVal.ModeID = lrrmodeObj.ModeID;
					objSiteVal.SiteComponentPropertyID = sjobj.ID;
					string strDirection = bellatorMasterPropertyDirections[sjobj.PropertyID.ToString(SymConverter.Culture)].ToString();
					objSiteVal.Direction = strDirection;
					if (strDirection == "Input/Output" || strDirection == "3")
					{
						if (lrrmodeObj.ModeID == "1")
							objSiteVal.Direction = "1";
					}
					_siteComponentPropertyValues.Add(objSiteVal);
				}
				gridSiteComponent.Refresh();
			}
		}

		/// <summary>
		/// Opens the overrides dialog for the selected value row when its property is tracked. The
		/// property comes from the parent record of the innermost nested table. Existing changes
		/// for the property and mode are loaded, the first one is seeded from the current value
		/// when none exist, and the mode name is appended to the title.
		/// </summary>
		private void Override(object sender, System.EventArgs e)
		{
			Syncfusion.Grouping.Element innerElement = gridSiteComponent.Table.GetInnerMostCurrentElement();
			Syncfusion.Grouping.Element currentElement = gridSiteComponent.TableControl.Table.CurrentElement;
			GridNestedTable ntable = currentElement as GridNestedTable;
			GridNestedTable rtable = ntable;
			while (rtable != null && rtable.ChildTable != null)
			{
				ntable = rtable;
				rtable = ntable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
			}
			bool isTracked = (bool)ntable.ParentRecord.GetValue("IsTracked");
			BELLATORSiteComponentPropertyValue objPropValue = innerElement.GetRecord().GetData() as BELLATORSiteComponentPropertyValue;
			if (innerElement.GetRecord().GetData() != null && isTracked)
			{
				BELLATORSiteComponentPropertyValueChanges valueChanges = new BELLATORSiteComponentPropertyValueChanges();
				BELLATORMode bellatorMode = new BELLATORMode();
				// Change history is keyed by both the value's property and its mode, so each mode
				// row has its own override list.
				_app.DBManagerObj.PopulateCollection(valueChanges, " WHERE SiteComponentPropertyID ='" + EscapeSqlValue(objPropValue.SiteComponentPropertyID) + "' and ModeID = '" + EscapeSqlValue(objPropValue.ModeID) + "' ");
				_app.DBManagerObj.PopulateObject(bellatorMode, typeof(BELLATORMode), " Where ModeID = '" + EscapeSqlValue(objPropValue.ModeID) + "'");
				if (valueChanges.Count == 0)
				{
					// With no saved changes, the current value becomes the first entry, so the
					// dialog never opens empty.
					valueChanges.Add(ConverChanges(objPropValue));
				}
				SiteComponentPropertyValueOverrides overridesForm = new SiteComponentPropertyValueOverrides(valueChanges);
				overridesForm.Text = overridesForm.Text + " [" + bellatorMode.ModeName + "]";
				overridesForm.ShowDialog(this);
			}
			else
			{
				BELLATORMessagBox.ShowMessage("SID_PROPVALUE_OVERRIDE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Copies the identifying fields, the value and the effective plant time of a value row
		/// into a new change record. Nothing is committed here.
		/// </summary>
		private BELLATORSiteComponentPropertyValueChange ConverChanges(BELLATORSiteComponentPropertyValue objPropValue)
		{
			BELLATORSiteComponentPropertyValueChange objChange = new BELLATORSiteComponentPropertyValueChange();
			objChange.SiteComponentPropertyValueID = objPropValue.ID;
			objChange.SiteComponentPropertyID = objPropValue.SiteComponentPropertyID;
			objChange.PropertyValue = objPropValue.PropertyValue;
			objChange.ModeID = objPropValue.ModeID;
			objChange.EffectivePlantTime = objPropValue.EffectivePlantTime;
			return objChange;
		}

		/// <summary>
		/// Rebuilds the form from fresh data. The old cell model, relations and QueryCellStyleInfo
		/// subscription are removed first because InitializeGrid adds them again. Removing with a
		/// new delegate works because C# delegate equality compares target and method.
		/// </summary>
		public void Refresh()
		{
			this.Cursor = Cursors.WaitCursor;
			_gridExcelFormatter.UnwireGrid();
			InitDataSource(_dynamicCaseID);
			gridSiteComponent.TableModel.CellModels.Remove("DropDownTree");
			gridSiteComponent.TableDescriptor.Relations.Clear();
			gridSiteComponent.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridSiteComponent_QueryCellStyleInfo);
			InitializeGrid();
			_gridExcelFormatter.WireGrid(gridSiteComponent);
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Commits in order: items, then properties, then values, then grouped properties, then
		/// qualifier values, so that parents are written before their children. Each committed row
		/// is also copied into BELLATORModel.
		/// </summary>
		public void Save()
		{
			// Both tables end their edits first, so a cell still being edited reaches its object
			// before GetChanges is read.
			gridSiteComponent.Table.EndEdit();
			gridSiteComponent.GetTable("Properties").EndEdit();
			bool isDataSaved = false;

			// Plant items are validated before any commit. A blank name or a null master type
			// stops Save before anything is written. An empty master type passes this check.
			if (_siteComponents.GetChanges().Count > 0)
			{
				BELLATORDynamicSiteComponents changedComponents = _siteComponents.GetChanges();
				int changeCount = _siteComponents.GetChanges().Count;
				for (int i = 0; i < changeCount; i++)
				{
					BELLATORDynamicSiteComponent siteComponent = changedComponents[i];
					if (siteComponent.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
					{
						// The case ID is stamped on every non-deleted item before validation
						// finishes, so rows checked before a failing one keep the stamp.
						siteComponent.DynamicCaseID = _dynamicCaseID;
						if (siteComponent.Name == null || siteComponent.Name.Trim() == "")
						{
							BELLATORMessagBox.ShowMessage("SID_PLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						if (siteComponent.MasterComponentType == null)
						{
							BELLATORMessagBox.ShowMessage("SID_MASTERPLANT_NULL", "SID_LABEL", new string[] { siteComponent.Name }, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
				}
				_app.DBManagerObj.CommitCollection(changedComponents);
				// A failed item commit stops Save here, so properties, values, grouped properties
				// and qualifier values are not written.
				if (changedComponents.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_REFERENTIALINTEGRITY_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				// Saved rows go into BELLATORModel with state None, so that the model does not write
				// them a second time. Deleted rows are taken out of both models.
				foreach (object item in changedComponents)
				{
					BELLATORDynamicSiteComponent dynamicComponent = item as BELLATORDynamicSiteComponent;
					if (dynamicComponent.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
					{
						// An item already in BELLATORModel is updated in place. A new one is added
						// to both BELLATORModel and BELLATORDynamicModel.
						BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(dynamicComponent.SiteComponentID);
						bool isNewComponent = siteComponent == null;
						if (isNewComponent)
							siteComponent = new BELLATORSiteComponent();
						siteComponent.SiteComponentID = dynamicComponent.SiteComponentID;
						siteComponent.Name = dynamicComponent.Name;
						siteComponent.MasterComponentType = dynamicComponent.MasterComponentType;
						siteComponent.PlantUnit = dynamicComponent.PlantUnit;
						siteComponent.Description = dynamicComponent.Description;
						siteComponent.EquipmentTag = dynamicComponent.EquipmentTag;
						siteComponent.EffectivePlantTime = dynamicComponent.EffectivePlantTime;
						siteComponent.IsDynamic = true;
						siteComponent.ObjectState = Valnoria.Globals.Enums.DBOperation.None;
						if (isNewComponent)
						{
							BELLATORModel.SiteComponentsObj.Add(siteComponent);
							BELLATORDynamicModel.DynamicSiteComponents.Add(dynamicComponent);
						}
					}
					else
					{
						BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(dynamicComponent.SiteComponentID);
						BELLATORModel.SiteComponentsObj.Remove(siteComponent);
						BELLATORDynamicModel.DynamicSiteComponents.Remove(dynamicComponent);
					}
				}
				isDataSaved = true;
			}

			// Properties are validated only for blank names. Unlike the item stage, a commit error
			// shows a message but does not stop the later stages.
			if (_siteCompProperties.GetChanges().Count > 0)
			{
				BELLATORDynamicSiteComponentProperties changedProperties = _siteCompProperties.GetChanges();
				for (int i = 0; i < changedProperties.Count; i++)
				{
					BELLATORDynamicSiteComponentProperty siteCompProperty = changedProperties[i];
					siteCompProperty.DynamicCaseID = _dynamicCaseID;
					if (siteCompProperty.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
					{
						if (siteCompProperty.Name == null || siteCompProperty.Name.Trim() == "")
						{
							BELLATORMessagBox.ShowMessage("SID_PROPERTY_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}
				}
				_app.DBManagerObj.CommitCollection(changedProperties);
				if (changedProperties.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				foreach (object item in changedProperties)
				{
					BELLATORDynamicSiteComponentProperty dynamicProperty = item as BELLATORDynamicSiteComponentProperty;
					BELLATORSiteComponentProperty existingProperty = null;
					// The model's matching property is found by a linear search on ID. A deleted
					// property is removed from the model, and the rest are updated or added.
					foreach (BELLATORSiteComponentProperty modelProperty in BELLATORModel.SiteComponentPropertiesObj)
					{
						if (modelProperty.ID == dynamicProperty.ID)
						{
							existingProperty = modelProperty;
							break;
						}
					}
					if (dynamicProperty.ObjectState == Valnoria.Globals.Enums.DBOperation.Delete)
					{
						if (existingProperty != null)
							BELLATORModel.SiteComponentPropertiesObj.Remove(existingProperty);
						continue;
					}
					BELLATORSiteComponentProperty siteCompProperty = existingProperty != null ? existingProperty : new BELLATORSiteComponentProperty();
					siteCompProperty.ID = dynamicProperty.ID;
					siteCompProperty.Name = dynamicProperty.Name;
					siteCompProperty.Description = dynamicProperty.Description;
					siteCompProperty.UOMTypeID = dynamicProperty.UOMTypeID;
					siteCompProperty.UOM = dynamicProperty.UOM;
					siteCompProperty.ModeID = dynamicProperty.ModeID;
					siteCompProperty.ComponentID = dynamicProperty.ComponentID;
					siteCompProperty.Type = dynamicProperty.Type;
					siteCompProperty.PropertyID = dynamicProperty.PropertyID;
					siteCompProperty.IsTracked = dynamicProperty.IsTracked;
					siteCompProperty.IsTrended = dynamicProperty.IsTrended;
					siteCompProperty.EffectivePlantTime = dynamicProperty.EffectivePlantTime;
					siteCompProperty.IsDynamic = true;
					siteCompProperty.ObjectState = Valnoria.Globals.Enums.DBOperation.None;
					if (existingProperty == null)
						BELLATORModel.SiteComponentPropertiesObj.Add(siteCompProperty);
				}
				isDataSaved = true;
			}

			// Values are mirrored into BELLATORModel as new objects and the source collection is
			// refreshed before the commit. Grouped properties and qualifier values below follow
			// the same add-then-commit order, with no lookup for an existing model row.
			if (_siteComponentPropertyValues.GetChanges().Count > 0)
			{
				BELLATORDynamicSiteComponentPropertyValues changedValues = _siteComponentPropertyValues.GetChanges();
				_siteComponentPropertyValues.RefreshCollection();
				foreach (object item in changedValues)
				{
					BELLATORDynamicSiteComponentPropertyValue dynamicValue = item as BELLATORDynamicSiteComponentPropertyValue;
					dynamicValue.DynamicCaseID = _dynamicCaseID;
					BELLATORSiteComponentPropertyValue propertyValue = new BELLATORSiteComponentPropertyValue();
					propertyValue.ID = dynamicValue.ID;
					propertyValue.SiteComponentPropertyID = dynamicValue.SiteComponentPropertyID;
					propertyValue.PropertyValue = dynamicValue.PropertyValue;
					propertyValue.ActualPropertyValue = dynamicValue.ActualPropertyValue;
					propertyValue.ModelUOM = dynamicValue.ModelUOM;
					propertyValue.Derivation = dynamicValue.Derivation;
					propertyValue.ModeID = dynamicValue.ModeID;
					propertyValue.EffectivePlantTime = dynamicValue.EffectivePlantTime;
					propertyValue.Direction = dynamicValue.Direction;
					propertyValue.IsDynamic = true;
					propertyValue.ObjectState = Valnoria.Globals.Enums.DBOperation.None;
					BELLATORModel.PropertyValuesObj.Add(propertyValue);
				}
				_app.DBManagerObj.CommitCollection(changedValues);
				isDataSaved = true;
			}

			if (_siteCompGroupedProperties.GetChanges().Count > 0)
			{
				BELLATORDynamicSiteComponentGroupProperties changedGroupProperties = _siteCompGroupedProperties.GetChanges();
				foreach (object item in changedGroupProperties)
				{
					BELLATORDynamicSiteComponentGroupProperty dynamicGroupProperty = item as BELLATORDynamicSiteComponentGroupProperty;
					dynamicGroupProperty.DynamicCaseID = _dynamicCaseID;
					BELLATORSiteComponentGroupProperty groupProperty = new BELLATORSiteComponentGroupProperty();
					groupProperty.GroupPropertyID = dynamicGroupProperty.GroupPropertyID;
					groupProperty.AttributeName = dynamicGroupProperty.AttributeName;
					groupProperty.AttributeDescription = dynamicGroupProperty.AttributeDescription;
					groupProperty.SiteComponentPropID = dynamicGroupProperty.SiteComponentPropID;
					groupProperty.UOM = dynamicGroupProperty.UOM;
					groupProperty.UOMTypeID = dynamicGroupProperty.UOMTypeID;
					groupProperty.ModeID = dynamicGroupProperty.ModeID;
					groupProperty.LookUpPropertiesID = dynamicGroupProperty.LookUpPropertiesID;
					groupProperty.PropertyID = dynamicGroupProperty.PropertyID;
					groupProperty.MasterPropID = dynamicGroupProperty.MasterPropID;
					groupProperty.IsDynamic = true;
					groupProperty.ObjectState = Valnoria.Globals.Enums.DBOperation.None;
					BELLATORModel.SiteComponentGroupPropertiesObj.Add(groupProperty);
				}
				_app.DBManagerObj.CommitCollection(changedGroupProperties);
				isDataSaved = true;
			}

			if (_siteGroupPropertyQualifierValues.GetChanges().Count > 0)
			{
				BELLATORDynamicSiteGroupPropertyQualifierValues changedQualifierValues = _siteGroupPropertyQualifierValues.GetChanges();
				foreach (object item in changedQualifierValues)
				{
					BELLATORDynamicSiteGroupPropertyQualifierValue dynamicQualifierValue = item as BELLATORDynamicSiteGroupPropertyQualifierValue;
					dynamicQualifierValue.DynamicCaseID = _dynamicCaseID;
					BELLATORSiteGroupPropertyQualifierValue qualifierValue = new BELLATORSiteGroupPropertyQualifierValue();
					qualifierValue.SiteGroupPropertyQualifierValueID = dynamicQualifierValue.SiteGroupPropertyQualifierValueID;
					qualifierValue.GroupPropertyID = dynamicQualifierValue.GroupPropertyID;
					qualifierValue.LookUpQualifierID = dynamicQualifierValue.LookUpQualifierID;
					qualifierValue.LookUpPropertiesID = dynamicQualifierValue.LookUpPropertiesID;
					qualifierValue.PropertyID = dynamicQualifierValue.PropertyID;
					qualifierValue.QualifierID = dynamicQualifierValue.QualifierID;
					qualifierValue.PropertyValue = dynamicQualifierValue.PropertyValue;
					qualifierValue.ActualPropertyValue = dynamicQualifierValue.ActualPropertyValue;
					qualifierValue.ModeID = dynamicQualifierValue.ModeID;
					qualifierValue.Direction = dynamicQualifierValue.Direction;
					qualifierValue.Derivation = dynamicQualifierValue.Derivation;
					qualifierValue.MasterPropID = dynamicQualifierValue.MasterPropID;
					qualifierValue.SiteComponentPropID = dynamicQualifierValue.SiteComponentPropID;
					qualifierValue.EffectivePlantTime = dynamicQualifierValue.EffectivePlantTime;
					qualifierValue.IsDynamic = true;
					qualifierValue.ObjectState = Valnoria.Globals.Enums.DBOperation.None;
					BELLATORModel.SiteGroupPropertyQualifierValuesObj.Add(qualifierValue);
				}
				_app.DBManagerObj.CommitCollection(changedQualifierValues);
				isDataSaved = true;
			}

			// The value collection is not refreshed here because it was refreshed during its own
			// stage. Early returns skip both messages and these refreshes.
			if (!isDataSaved)
			{
				BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
			}
			else
			{
				_siteComponents.RefreshCollection();
				_siteCompProperties.RefreshCollection();
				_siteCompGroupedProperties.RefreshCollection();
				_siteGroupPropertyQualifierValues.RefreshCollection();
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
		}

		/// <summary>
		/// These Supports* members return fixed constants, independent of grid state or selection.
		/// </summary>
		public bool SupportsMasterPropertiesCopy()
		{
			return true;
		}

		/// <summary>
		/// Copies chosen master properties, with their group properties, to the current plant item,
		/// or to every item of the same master type when copyToAll is set. Any exception is caught
		/// and logged at INFO level.
		/// </summary>
		public void CopyMasterProperties()
		{
			try
			{
				if (gridSiteComponent.TableModel.Table.Records.Count == 0)
				{
					BELLATORMessagBox.ShowMessage("SID_SELECTEDITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// The current row must be a BELLATORDynamicSiteComponent. Otherwise the cast
					// throws and the catch below logs it.
					BELLATORDynamicSiteComponent currentComponent = (BELLATORDynamicSiteComponent)gridSiteComponent.TableModel.Table.GetCurrencyManager().Current;
					BELLATORMasterProperties bellatorMasterProperties = new BELLATORMasterProperties();
					BELLATORGroupProperties bellatorGroupProperties = new BELLATORGroupProperties();
					Syncfusion.Grouping.ChildTable propertiesTable = null;
					// With no top-level current record, the properties table is found from the
					// innermost element, whose parent table must be named "PropertyOverrides" or
					// "Properties".
					if (gridSiteComponent.TableModel.Table.CurrentRecord != null)
					{
						propertiesTable = gridSiteComponent.TableModel.Table.CurrentRecord.NestedTables["Properties"].ChildTable;
					}
					else
					{
						Syncfusion.Grouping.Element innerElement = gridSiteComponent.TableModel.Table.GetInnerMostCurrentElement();
						if (innerElement.ParentChildTable.Name == "PropertyOverrides")
						{
							propertiesTable = innerElement.ParentDisplayElement.ParentChildTable;
						}
						else if (innerElement.ParentChildTable.Name == "Properties")
						{
							propertiesTable = innerElement.ParentChildTable;
						}
						else
						{
							propertiesTable = null;
						}
					}
					if (propertiesTable == null)
					{
						BELLATORMessagBox.ShowMessage("SID_CHILDTABLE_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					// Builds a quoted, comma-separated list of the PropertyIDs already shown.
					// Example: A and B'C give 'A','B''C'. It is used in the NOT IN filter below.
					string existingPropertyIDs = "";
					foreach (Syncfusion.Grouping.Record record in propertiesTable.Records)
					{
						BELLATORDynamicSiteComponentProperty siteCompProperty = (BELLATORDynamicSiteComponentProperty)record.GetData();
						if (siteCompProperty.PropertyID != "")
						{
							if (existingPropertyIDs != "")
								existingPropertyIDs = existingPropertyIDs + ",'" + EscapeSqlValue(siteCompProperty.PropertyID) + "'";
							else
								existingPropertyIDs = "'" + EscapeSqlValue(siteCompProperty.PropertyID) + "'";
						}
					}

					if (currentComponent != null)
					{
						if (currentComponent.MasterComponentType != null)
						{
							if (currentComponent.MasterComponentType == "")
							{
								BELLATORMessagBox.ShowMessage("SID_SELECTEDMASTERPLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return;
							}
							if (!currentComponent.MasterComponentType.Trim().Equals(""))
							{
								// The first query asks for master properties of this type,
								// excluding PropertyIDs found in DynamicSiteComponentProperties
								// rows whose ComponentID equals the master type text. An empty
								// result ends with a message.
								_app.DBManagerObj.PopulateCollection(bellatorMasterProperties, " WHERE ComponentTypeID ='" + EscapeSqlValue(currentComponent.MasterComponentType) + "' AND PropertyID NOT IN(SELECT PropertyID FROM DynamicSiteComponentProperties WHERE ComponentID = '" + EscapeSqlValue(currentComponent.MasterComponentType) + "')");
								if (bellatorMasterProperties.Count == 0)
								{
									BELLATORMessagBox.ShowMessage("SID_MASTERPROPERTIES_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									return;
								}
								string propertyFilter = "";
								if (existingPropertyIDs != "")
								{
									propertyFilter = " AND PropertyID NOT IN(" + existingPropertyIDs + ")";
								}
								// Repopulated with the shown PropertyIDs excluded. An empty result
								// means every master property is already on the item.
								_app.DBManagerObj.PopulateCollection(bellatorMasterProperties, " WHERE ComponentTypeID ='" + EscapeSqlValue(currentComponent.MasterComponentType) + "'" + propertyFilter);
								if (bellatorMasterProperties.Count == 0)
								{
									BELLATORMessagBox.ShowMessage("SID_ALLMASTERPROPERTIES_ADDED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									return;
								}
							}
						}
						else
						{
							BELLATORMessagBox.ShowMessage("SID_SELECTEDMASTERPLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
					}

					AddMasterProperties lmpfrmObj = new AddMasterProperties(bellatorMasterProperties, currentComponent.SiteComponentID);
					lmpfrmObj.Text = lmpfrmObj.Text + " [" + currentComponent.Name + "]";
					DialogResult dialogResult = lmpfrmObj.ShowDialog(this);
					if (dialogResult == DialogResult.OK)
					{
						_LocaleID = lmpfrmObj.sLocaleID;
						_app.DBManagerObj.PopulateCollection(bellatorGroupProperties);
						// The master type is taken from the first loaded master property. Then
						// every grid item of that type is indexed by SiteComponentID, so later
						// steps can reach its Properties table.
						string componentTypeID = bellatorMasterProperties[0].ComponentID;
						ArrayList siteComponentIDs = new ArrayList();
						Hashtable recordIndexes = new Hashtable();
						for (int i = 0; i < gridSiteComponent.TableModel.Table.Records.Count; i++)
						{
							BELLATORDynamicSiteComponent siteComponent = (BELLATORDynamicSiteComponent)gridSiteComponent.TableModel.Table.Records[i].GetData();
							if (siteComponent.MasterComponentType == componentTypeID)
							{
								siteComponentIDs.Add(siteComponent.SiteComponentID);
								recordIndexes.Add(siteComponent.SiteComponentID, i);
							}
						}

						// copyToAll decides whether each selected master property goes to every
						// item of the type or only to the current item. An item that already has
						// that PropertyID is skipped.
						if (copyToAll)
						{
							foreach (BELLATORMasterProperty lmpObj in bellatorMasterProperties)
							{
								BaseObject baseObj = lmpObj;
								if (baseObj.IsSelected)
								{
									for (int j = 0; j < siteComponentIDs.Count; j++)
									{
										Hashtable existingProperties = new Hashtable();
										Syncfusion.Grouping.ChildTable childTable = gridSiteComponent.TableModel.Table.Records[(int)recordIndexes[siteComponentIDs[j]]].NestedTables["Properties"].ChildTable;
										for (int k = 0; k < childTable.Records.Count; k++)
										{
											BELLATORDynamicSiteComponentProperty siteCompProperty = (BELLATORDynamicSiteComponentProperty)childTable.Records[k].GetData();
											if (siteCompProperty.PropertyID != null && siteCompProperty.PropertyID.Trim() != "")
											{
												existingProperties.Add(siteCompProperty.PropertyID, "");
											}
										}
										if (!existingProperties.ContainsKey(lmpObj.PropID))
										{
											BELLATORDynamicSiteComponentProperty newProperty = ConverMaterPropToSiteCompProp(lmpObj);
											newProperty.ComponentID = (string)siteComponentIDs[j];
											_siteCompProperties.Add(newProperty);
											AddMasterGroupProperties(bellatorGroupProperties, lmpObj, newProperty);
										}
									}
								}
							}
						}
						else
						{
							Hashtable existingProperties = new Hashtable();
							Syncfusion.Grouping.ChildTable childTable = gridSiteComponent.TableModel.Table.Records[(int)recordIndexes[currentComponent.SiteComponentID]].NestedTables["Properties"].ChildTable;
							for (int k = 0; k < childTable.Records.Count; k++)
							{
								BELLATORDynamicSiteComponentProperty siteCompProperty = (BELLATORDynamicSiteComponentProperty)childTable.Records[k].GetData();
								if (siteCompProperty.PropertyID != null && siteCompProperty.PropertyID.Trim() != "")
								{
									existingProperties.Add(siteCompProperty.PropertyID, "");
								}
							}
							foreach (BELLATORMasterProperty lmpObj in bellatorMasterProperties)
							{
								BaseObject baseObj = lmpObj;
								if (baseObj.IsSelected)
								{
									// The master object's ComponentID is overwritten before
									// conversion, so the converted property starts with the
									// current item's ID.
									lmpObj.ComponentID = currentComponent.SiteComponentID;
									if (!existingProperties.ContainsKey(lmpObj.PropID))
									{
										BELLATORDynamicSiteComponentProperty newProperty = ConverMaterPropToSiteCompProp(lmpObj);
										newProperty.ComponentID = currentComponent.SiteComponentID;
										_siteCompProperties.Add(newProperty);
										AddMasterGroupProperties(bellatorGroupProperties, lmpObj, newProperty);
									}
								}
							}
						}
						// copyToAll is cleared after every dialog outcome, so one setting applies
						// to one copy only.
						copyToAll = false;
					}
					else
					{
						copyToAll = false;
						return;
					}
				}
			}
			catch (Exception criticalException)
			{
				Logger.LogMessage(typeof(SiteComponentEntry), "CopyMasterProperties :" + criticalException.Message, Logger.Level.INFO);
			}
		}

		/// <summary>
		/// Copies each group property whose MasterPropertyID equals the master's PropID. Data-array
		/// types use the variant without qualifiers. Other types load qualifiers for the master's
		/// Type. The mode flag comes from each group property's own ModeID.
		/// </summary>
		private void AddMasterGroupProperties(BELLATORGroupProperties bellatorGroupProperties, BELLATORMasterProperty lmpObj, BELLATORDynamicSiteComponentProperty siteCompProperty)
		{
			foreach (BELLATORGroupProperty lmgp in bellatorGroupProperties)
			{
				if (lmgp.MasterPropertyID == lmpObj.PropID)
				{
					string sType = lmpObj.Type == null ? "" : lmpObj.Type.ToString(SymConverter.Culture);
					BELLATORDynamicSiteComponentGroupProperty siteCompGrpProp = null;
					BELLATORPropertyType bellatorPropType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sType);
					if (bellatorPropType != null && bellatorPropType.IsDataArray)
					{
						siteCompGrpProp = ConverMaterGrpPropToSiteCompGrpPropForDataArrays(lmgp, null, lmgp.ModeID, siteCompProperty.ID);
					}
					else
					{
						BELLATORLookUpQualifiers objQualifiersForGrpType = new BELLATORLookUpQualifiers();
						_app.DBManagerObj.PopulateCollection(objQualifiersForGrpType, " WHERE PropertyID = '" + EscapeSqlValue(sType) + "'", false);
						siteCompGrpProp = ConverMaterGrpPropToSiteCompGrpProp(lmgp, objQualifiersForGrpType, lmgp.ModeID, siteCompProperty.ID);
					}
					siteCompGrpProp.SiteComponentPropID = siteCompProperty.ID;
					_siteCompGroupedProperties.Add(siteCompGrpProp);
				}
			}
		}

		public void Paste()
		{
		}

		public void Copy()
		{
		}

		/// <summary>
		/// Printing happens only while a grid cell is active. Otherwise the call does nothing.
		/// </summary>
		public void Print()
		{
			if (gridSiteComponent.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();
				gridPrint.PrintData(gridSiteComponent, false);
			}
		}

		/// <summary>
		/// Deletion goes through SyncGridUtilities. The per-record RecordDeleting handler still
		/// decides whether each row goes.
		/// </summary>
		public void Delete()
		{
			SyncGridUtilities.DeleteRecords(gridSiteComponent);
		}

		public void ArrangeColumns()
		{
		}

		public void ClearFilter()
		{
			this.Cursor = Cursors.WaitCursor;
			SyncGridUtilities.ClearFilter(gridSiteComponent);
			this.Cursor = Cursors.Default;
		}

		public void ImportToExcel()
		{
			SyncGridUtilities.ImportFromExcel(gridSiteComponent);
		}

		/// <summary>
		/// Export needs an active current cell. Otherwise a localized error message is shown.
		/// </summary>
		public void Export()
		{
			if (gridSiteComponent.TableControl.CurrentCell.IsActive)
			{
				ExportToExcel exportForm = new ExportToExcel(gridSiteComponent);
				exportForm.ShowDialog(this);
			}
			else
			{
				MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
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
			return true;
		}

		public bool SupportsPaste()
		{
			return true;
		}

		public bool SupportsExport()
		{
			return true;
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
			return true;
		}

		public bool SupportsImportToExcel()
		{
			return true;
		}

		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridSiteComponent);
		}

		/// <summary>
		/// The requested row count is read before the result is checked, but rows are inserted only
		/// when the dialog returns OK.
		/// </summary>
		public void InsertNewRows()
		{
			InsertNewRowsForm insertForm = new InsertNewRowsForm();
			DialogResult dialogResult = insertForm.ShowDialog(this);
			int newRows = insertForm.iNewRows;
			if (dialogResult == DialogResult.OK)
			{
				SyncGridUtilities.InsertNewRows(gridSiteComponent, newRows);
			}
		}

		public System.Windows.Forms.TabControl ParentTabControl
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

		public System.Windows.Forms.TabPage ParentTabPage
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

		private void gridSiteComponent_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
		}

		/// <summary>
		/// Before a dropdown opens in a nested UOM cell, the list is narrowed to the UOMs of the
		/// property's UOM type and sorted by name. With no UOMs, the cell is confirmed and the user
		/// is told none are defined. Filter-bar cells are left alone.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
		{
			GridCurrentCell currentCell = e.TableControl.CurrentCell;
			GridTableCellStyleInfoIdentity cellIdentity = e.TableControl.Model[currentCell.RowIndex, currentCell.ColIndex].CellIdentity as GridTableCellStyleInfoIdentity;
			if (cellIdentity.TableCellType != GridTableCellType.FilterBarCell)
			{
				GridTableModel gridTableModel = null;
				GridGroupingControl groupingControl = sender as GridGroupingControl;
				if (groupingControl.TableControl.Table.CurrentRecord == null)
				{
					Syncfusion.Grouping.Element table = groupingControl.TableControl.Table.CurrentElement;
					GridNestedTable ntable = table as GridNestedTable;
					GridNestedTable rtable = ntable;
					while (rtable != null && rtable.ChildTable != null)
					{
						ntable = rtable;
						rtable = ntable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
					}
					GridChildTable nrtable = ntable.ChildTable;
					gridTableModel = nrtable.ParentTable.TableModel;
					if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
						return;
					if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "UOM")
					{
						string sUOMTypeID = "";
						try
						{
							// A failing cast or lookup leaves sUOMTypeID empty, so the dropdown
							// keeps its current list.
							sUOMTypeID = ((BELLATORDynamicSiteComponentProperty)e.TableControl.Table.CurrentRecord.GetData()).UOMTypeID;
						}
						catch
						{
						}
						if (sUOMTypeID != "" && sUOMTypeID != null)
						{
							LRRUOMs bellatorUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(sUOMTypeID);
							GridComboBoxCellRenderer comboRenderer = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
							comboRenderer.ListBoxPart.DataSource = bellatorUOMs;
							bellatorUOMs.SortColumn = "Name";
							bellatorUOMs.Sort();
							((GridDropDownCellModel)comboRenderer.Model).SupportsChoiceList = false;
							if (bellatorUOMs.Count == 0)
							{
								e.TableControl.CurrentCell.ConfirmChanges();
								BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
					}
				}
			}
		}

		private void SiteComponentEntry_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A right click in a PropertyValues row opens gridContext at the mouse position. Like the
		/// dropdown handler, a click in a nested UOM cell rebinds the combo list to the property's
		/// UOM type, unsorted, and failures are logged.
		/// </summary>
		private void gridSiteComponent_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			if (e.Inner.MouseEventArgs.Button == MouseButtons.Right && e.TableControl.TableDescriptor.Name == "PropertyValues")
			{
				gridContext.Show(gridSiteComponent, gridSiteComponent.PointToClient(Control.MousePosition));
			}
			GridCurrentCell currentCell = e.TableControl.CurrentCell;
			GridTableCellStyleInfoIdentity cellIdentity = e.TableControl.Model[currentCell.RowIndex, currentCell.ColIndex].CellIdentity as GridTableCellStyleInfoIdentity;
			if (cellIdentity.TableCellType != GridTableCellType.FilterBarCell)
			{
				GridTableModel gridTableModel = null;
				GridGroupingControl groupingControl = sender as GridGroupingControl;
				if (groupingControl.TableControl.Table.CurrentRecord == null)
				{
					Syncfusion.Grouping.Element table = groupingControl.TableControl.Table.CurrentElement;
					GridNestedTable ntable = table as GridNestedTable;
					GridNestedTable rtable = ntable;
					while (rtable != null && rtable.ChildTable != null)
					{
						ntable = rtable;
						rtable = ntable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
					}
					if (ntable == null)
						return;
					GridChildTable nrtable = ntable.ChildTable;
					gridTableModel = nrtable.ParentTable.TableModel;
					// A row or column index of -1 means the click fell outside a cell, so no
					// column lookup is attempted.
					if (e.TableControl.CurrentCell.RowIndex == -1 || e.TableControl.CurrentCell.ColIndex == -1)
						return;
					if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
						return;
					if (gridTableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "UOM")
					{
						string sUOMTypeID = "";
						try
						{
							sUOMTypeID = ((BELLATORDynamicSiteComponentProperty)e.TableControl.Table.CurrentRecord.GetData()).UOMTypeID;
						}
						catch (Exception criticalException)
						{
							Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCellClick Event:" + criticalException.Message, Logger.Level.CRITICAL);
						}
						if (sUOMTypeID != "" && sUOMTypeID != null)
						{
							LRRUOMs bellatorUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(sUOMTypeID);
							GridComboBoxCellRenderer comboRenderer = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
							comboRenderer.ListBoxPart.DataSource = bellatorUOMs;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one grouped property per lookup property to the innermost selected site property.
		/// Each inherits that property's UOM type, mode flag and master PropertyID. Unlike the
		/// Conver* methods, no qualifier values are created.
		/// </summary>
		public void AddToGroupGrid(BELLATORLookUpProperties bellatorLookUpProperties)
		{
			BELLATORDynamicSiteComponentProperty objCompProp = gridSiteComponent.TableControl.Table.GetInnerMostCurrentElement().GetData() as BELLATORDynamicSiteComponentProperty;
			foreach (BELLATORLookUpProperty lookUpProperty in bellatorLookUpProperties)
			{
				BELLATORDynamicSiteComponentGroupProperty objSiteCompGrpProp = new BELLATORDynamicSiteComponentGroupProperty();
				objSiteCompGrpProp.AttributeName = lookUpProperty.Name;
				objSiteCompGrpProp.AttributeDescription = lookUpProperty.Description;
				objSiteCompGrpProp.PropertyID = lookUpProperty.PropertyID;
				objSiteCompGrpProp.LookUpPropertiesID = lookUpProperty.LookUpPropertiesID;
				objSiteCompGrpProp.MasterPropID = objCompProp.PropertyID;
				objSiteCompGrpProp.SiteComponentPropID = objCompProp.ID;
				objSiteCompGrpProp.UOMTypeID = objCompProp.UOMTypeID;
				objSiteCompGrpProp.ModeID = objCompProp.ModeID;
				_siteCompGroupedProperties.Add(objSiteCompGrpProp);
			}
		}

		/// <summary>
		/// Convert.ToString turns a null Type into "", so only a parent property whose Type is
		/// exactly "1" may expand its value group.
		/// </summary>
		private void ChildTableDescriptor_GroupExpanding(object sender, GroupEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridChildTable childTable = e.Group as Syncfusion.Windows.Forms.Grid.Grouping.GridChildTable;

			string pTy = Convert.ToString(childTable.ParentNestedTable.ParentRecord.GetValue("Type"));
			if (pTy != "1")
				e.Cancel = true;
		}
        /// <summary>
        /// Runs for every cell drawn. Level cells below the header rows become DropDownTree cells
        /// showing the level name for the row's PlantUnit. Example: PlantUnit 12 filters _levels
        /// with "LevelID = 12", and the first match's name is displayed.
        /// </summary>
        private void gridSiteComponent_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{
            if (e.TableCellIdentity.RowIndex < 0)
                return;
            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null)
                return;
			// RowIndex > 3 keeps the header and filter rows at the top of the table out of this
			// styling.
			if(e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText==BELLATORHeaderText.GetHeaderString("SID_LEVEL") && e.TableCellIdentity.RowIndex > 3)
			{
                
				e.Style.CellType = "DropDownTree";
                string sPlantUnit = e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit") == null ? "" : e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit").ToString();

                if (sPlantUnit != "")
                {
                   string  strFilter = "LevelID = " + sPlantUnit;
                    _levels.ItemFilter = strFilter;
                   
                    GridTableCellStyleInfo styleInfo = new GridTableCellStyleInfo();
                    styleInfo = e.Style;
                    if (styleInfo != null)
                    {
                        if(_levels.Count > 0)
                            styleInfo.FormattedText =_levels[0].Name;
                        styleInfo.WrapText = true;
                        styleInfo.AutoSize = true;
                    }
                    // The shared level list is unfiltered again after each cell, so the next cell
                    // and other readers see every level.
                    _levels.ItemFilter = "";
                    
                }
            }
		}

		/// <summary>
		/// Only clears the initializing flag on activation. It acts as a first-activation marker
		/// set by the constructor and by Load.
		/// </summary>
		private void SiteComponentEntry_Activated_1(object sender, System.EventArgs e)
		{
            if (!initializing)
            { 
                //NA
            }
            initializing = false;
		}

		/// <summary>
		/// While editFlag is false, typed characters in PropertyValues cells are swallowed.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellKeyPress(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventArgs e)
		{
			if(e.TableControl.TableDescriptor.Name == "PropertyValues" && !editFlag)
			{
					e.Inner.Handled = true;
			}
	
		}

		private void gridSiteComponent_TableControlCurrentCellKeyDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
		{
            try
            {
                // Navigation keys return at once, so moving between cells is never blocked by the
                // checks below.
                if (e.Inner.KeyCode == Keys.Tab || e.Inner.KeyCode == Keys.Left || e.Inner.KeyCode == Keys.Right || e.Inner.KeyCode == Keys.Up || e.Inner.KeyCode == Keys.Down)
                {
                    return;
                }
            }
            catch (Exception criticalException)
            {
                Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellKeyDown Event:" + criticalException.Message, Logger.Level.CRITICAL);
            }

			if(e.TableControl.TableDescriptor.Name == "PropertyValues" && !editFlag)
			{
				
					e.Inner.Handled = true;
			}
            //This option is used for the related ID cells and its editing is disabled
            try
            {
                // The column index is shifted by the indent count to index the descriptor's
                // Columns. Example: column 5 with 2 indent columns reads Columns[3]. Keystrokes in
                // related-field columns are marked handled, so those ID cells cannot be edited.
                int iIndex = e.TableControl.CurrentCell.ColIndex - e.TableControl.TableDescriptor.GetColumnIndentCount();

                if (iIndex > 0)
                {
                    if (e.TableControl.TableDescriptor.Columns[iIndex].FieldDescriptor.IsRelatedField())
                        e.Inner.Handled = true;
                }
            }
            catch (Exception criticalException)
            {
                Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellKeyDown Event:" + criticalException.Message, Logger.Level.CRITICAL);
            }
		}
		/// <summary>
		/// Types other than "0", "1", "2" or empty have their GroupedProperties nested table
		/// collapsed when the record expands, if that table exists.
		/// </summary>
		private void ChildTableDescriptor_RecordExpanding(object sender, RecordEventArgs e)
		{
			string ptype = e.Record.GetValue("Type") == null ? "" : e.Record.GetValue("Type").ToString();
			if (ptype != "0" && ptype != "1" && ptype !="2" && ptype != "" && e.Record.GetRecord().NestedTables["GroupedProperties"] != null)
				e.Record.GetRecord().NestedTables["GroupedProperties"].IsExpanded = false;
			
		}
		private void ChildTableDescriptor_RecordCollapsing(object sender, RecordEventArgs e)
		{
			string ptype = e.Record.GetValue("Type") == null ? "" : e.Record.GetValue("Type").ToString();
		}
		#region Implementation of IMDIContent Methods

		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(this.gridSiteComponent);
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
		}
        
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		/// <summary>
		/// Like Print, preview runs only while a grid cell is active.
		/// </summary>
		public void PrintPreview()
		{
			if (gridSiteComponent.TableControl.CurrentCell.IsActive) 
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();
				gridPrint.PrintData(gridSiteComponent,true);
			}
		}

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

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}
		
		/// <summary>
		/// Opens page setup on a new GridGroupingPrint each time, regardless of the grid's state.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint gridPrint = new GridGroupingPrint();
			gridPrint.PageSetUp();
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
		#endregion

        #region Property deletion
        /// <summary>
        /// Runs on key-up, after the grid has processed Delete. For every property in DeletedItems,
        /// including ones deleted earlier, it removes the historian mappings whose site-property ID
        /// matches. The mappings are walked from Count down to 1 using i-1, for example indexes 2,
        /// 1, 0 for three mappings.
        /// </summary>
        private void gridSiteComponent_TableControlKeyUp(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
        {
            if (e.Inner.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                // When a site component is deleted, its corresponding historical tags are deleted.
                if (this._siteCompProperties.DeletedItems.Count > 0)
                {
                    foreach (BELLATORSiteComponentProperty siteComponentProperty in this._siteCompProperties.DeletedItems)
                    {
                        BELLATORHistPropCompPropMappings histPropCompPropMappings = BELLATORModel.HistPropMaps.FilterBySiteCompPropID(siteComponentProperty.ID);
                        if (histPropCompPropMappings.Count > 0)
                        {
                            for (int i = histPropCompPropMappings.Count; i > 0; i--)
                            {
                                BELLATORHistPropCompPropMapping histPropCompPropMapping = histPropCompPropMappings[i-1];
                                BELLATORModel.HistPropMaps.Remove(histPropCompPropMapping);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region IMDIContent Members


        public void OpenCompositeView()
        {
        }

        public void TransposeView()
        {
        }

        public void OpenQuery()
        {
        }

        public void OpenView()
        {
        }

        public bool SupportsOpenCompositeView()
        {
            return false;
        }

        public bool SupportsTransposeView()
        {
            return false;
        }

        public bool SupportsOpenQuery()
        {
            return false;
        }

        public bool SupportsOpenView()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Always true, so the host treats this form as always needing a dirty check.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Static, so one flag is shared by every open instance of this form. It must be set before
        /// CopyMasterProperties runs, and that method clears it afterwards.
        /// </summary>
        public static bool copyToAll = false;

	}
}
