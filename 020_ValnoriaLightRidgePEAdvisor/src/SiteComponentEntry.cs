/*
 * A Windows Forms editor for site components (plant items) and their property values, shown in a
 * Syncfusion grouping grid with toolbar items for master properties, derived properties, save,
 * column selection and paste. Both constructors run the same sequence: build the designer
 * controls, fetch the application object, call an InitDataSource overload, style the grid, wire
 * toolbar clicks, call InitializeGrid, then PopulatePlantItemsForRebuildWaterModel. InitDataSource
 * restores pending deletions in the shared BELLATORModel collections, takes references to them,
 * loads form-owned collections from the database, and fills the static BELLATORFormulaDataStore.
 * The parameterless path loads every component; the string path narrows the component list,
 * properties and database loads to one component ID. Closing clears the form-owned collections and
 * drops every data reference.
 */
#region Using directives
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;

using System.Data.OleDb;

using System.Xml.XPath;
using System.Xml.Xsl;

using Syncfusion.Grouping;

using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher;

using Microsoft.Win32;

using System.Collections.Generic;

#endregion


namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class SiteComponentEntry : System.Windows.Forms.Form, ILRRUIContainer
	{
		/// <summary>
		/// Set only by InitDataSource(string) to the component ID it was given; stays null when the
		/// parameterless constructor is used.
		/// </summary>
		private string _siteCompontId;
		private BELLATORSiteComponentProperties _siteCompProperties;
		private BELLATORSiteComponentAdditionalInformations _siteCompAdditionalinfos;
		private BELLATORSiteComponentPropertyUserAndTimes _siteCompPropsUserAndTimes;
		private BELLATORSiteComponentPropertyValues _siteComponentPropertyValues;
		private BELLATORSiteComponentPropertyValues _siteComponentPropertyOriginalValues;
		private BELLATORLookUpProperties _bellatorLookUpProperties;
		private BELLATORPropertyTypes _bellatorPropertyTypes;
		private BELLATORLevels _levels;
		private BELLATORHistDatas _bellatorHistdata;
		private BELLATORLevel _level;
		private BELLATORAggregates _bellatorAggregates;
		private BELLATORSiteComponentGroupProperties _siteCompGroupedProperties;
		private BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues;

		private BELLATORSiteComponents _bellatorSiteComponents=null;

		/// <summary>
		/// Starts empty. The parameterless InitDataSource replaces it with the model's full
		/// component collection, while the string overload keeps this instance and adds just the
		/// requested component, so later loops over it see a single item.
		/// </summary>
		private BELLATORSiteComponents _siteComponents = new BELLATORSiteComponents();
		private BELLATORFormulas formulasToCommit = new BELLATORFormulas();

        private GridRelatedCellStyleHelper _gridRelatedCellStyleHelper = new GridRelatedCellStyleHelper();
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        private DuplicateValidation _chkDuplicate = new DuplicateValidation();

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenuSiteCompProperties;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barMasterProperties;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barDerivedProperties;
		
		private BELLATORApp _app;
		private Valnoria.LightRidge.PEAdvisor.AggregateUtility objAggregateUtility = null;
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barSave;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barShowProperties;
		private System.Windows.Forms.Panel mainPanel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barPaste;
        private GridGroupingControl gridSiteComponent;
		private string _LocaleID;
        private ContextMenu gridContext;
		/// <summary>
		/// Filled by InitDataSource with keys 0 to 7 (model collections at 0, 6 and 7, collection
		/// names at 1 to 5) and passed to BELLATORFormulaDataStore.DataSource.
		/// </summary>
		private Hashtable bellatorFormulaSiteComponents = new Hashtable();
		
		private Hashtable bellatorMasterPropertyDirections = new Hashtable();
		private GridRecordNavigationControl gnc = new GridRecordNavigationControl();

        /// <summary>
        /// Both constructors set this to true, but at different points: after InitializeGrid in the
        /// parameterless one and before it in the component-ID one.
        /// </summary>
        private bool initializing = false;

        private Hashtable oForAlerts = null;

        private TabControl _parentTabControl = null;
        private MenuItem menuoverrideformula;
        private TabPage _parentTabPage = null;

        private bool editFlag = true;
        private bool groupPropertyeditFlag = true;
        /// <summary>
        /// List of plant item IDs for which we need to run the method to rebuild the water model
        /// </summary>
        private ArrayList _arrPlantItemsForRebuildWaterModel = new ArrayList();

        /// <summary>
        /// List of plant item IDs for which we need to run the method to rebuild the water model
        /// </summary>
        private ArrayList _arrPlantItemsForRebuildWaterModel2 = new ArrayList();

        /// <summary>
        /// Becomes true only in InitDataSource(string), which marks that the form was opened for a
        /// single component.
        /// </summary>
        private bool _called = false;
        private bool _isDeletePress = false;
        private bool _isRecordeDel = false;

		public SiteComponentEntry()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The application object must already be stored in the AppDomain under "AppObject"; if
			// it is missing or of another type, the cast yields null and the next line throws
			// NullReferenceException.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _LocaleID = _app.AppLocaleID;

			// Must come before PopulatePlantItemsForRebuildWaterModel, which iterates
			// _siteComponents as this call leaves it.
			InitDataSource();

			//grid initialization and appearance
			SyncGridUtilities.InitializeGridLookAndFeel(gridSiteComponent);
            // Duplicate checking is registered only on this constructor path; the component-ID
            // constructor does not call it.
            _chkDuplicate.ChkDuplicate(this.gridSiteComponent, "SiteComponentID","ID","Name", "Name", "ComponentID");
			//Wire event handlers
			this.Activated += new System.EventHandler(SiteComponentEntry_Activated);

			this.barDerivedProperties.Click += new EventHandler(this.bar_Click);
			this.barMasterProperties.Click += new EventHandler(this.bar_Click);
			this.barSave.Click += new EventHandler(this.barSave_Click);
			this.barShowProperties.Click += new EventHandler(this.barShowProperties_Click);
            this.barPaste.Click += new EventHandler(this.barPaste_Click);

            
            InitializeGrid();
            initializing = true;
            // Runs last so the component collection is final when the rebuild list is derived from
            // it.
            PopulatePlantItemsForRebuildWaterModel();
		}


        /// <summary>
        /// Opens the form for one component: InitDataSource(string) narrows the data, and the
        /// rebuild list is then computed from that single component.
        /// </summary>
        public SiteComponentEntry(string sSiteCompID)
        {
            InitializeComponent();
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _LocaleID = _app.AppLocaleID;
            InitDataSource(sSiteCompID);

            //grid initialization and appearance
            SyncGridUtilities.InitializeGridLookAndFeel(gridSiteComponent);
            initializing = true;
            //Wire event handlers
            this.Activated += new System.EventHandler(SiteComponentEntry_Activated);

            this.barDerivedProperties.Click += new EventHandler(this.bar_Click);
            this.barMasterProperties.Click += new EventHandler(this.bar_Click);
            this.barSave.Click += new EventHandler(this.barSave_Click);
            this.barShowProperties.Click += new EventHandler(this.barShowProperties_Click);
            this.barPaste.Click += new EventHandler(this.barPaste_Click);
            InitializeGrid();
            PopulatePlantItemsForRebuildWaterModel();
        }


		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteComponentEntry));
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
            this.menuoverrideformula = new System.Windows.Forms.MenuItem();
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
			this.barMasterProperties.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnRight;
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
			this.barDerivedProperties.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnRight;
			this.barDerivedProperties.Text = "Create Derived Properties";
			// 
			// barSave
			// 
			this.barSave.CategoryIndex = -1;
			this.barSave.ID = "Save";
			this.barSave.ImageIndex = 7;
			this.barSave.ImageList = this.imageList1;
			this.barSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnRight;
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
            this.gridSiteComponent.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridSiteComponent.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteComponent.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteComponent.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteComponent.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridSiteComponent.VersionInfo = "3.301.0.0";
            this.gridSiteComponent.TableControlCurrentCellKeyPress += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventHandler(gridSiteComponent_TableControlCurrentCellKeyPress);
            this.gridSiteComponent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridSiteComponent_KeyUp);
            this.gridSiteComponent.TableControlKeyUp += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridSiteComponent_TableControlKeyUp);
            this.gridSiteComponent.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridSiteComponent_TableControlCellClick);
            this.gridSiteComponent.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridSiteComponent_TableControlQueryAllowSortColumn);
            this.gridSiteComponent.TableControlCurrentCellKeyDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridSiteComponent_TableControlCurrentCellKeyDown);
            this.gridSiteComponent.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridSiteComponent_CurrentRecordContextChange);
            // 
            // gridContext
            // 
           
            this.gridContext.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuoverrideformula});

            //
            //menuoverrideformula
            //
            this.menuoverrideformula.Index = 0;
            this.menuoverrideformula.Text = "OverrideFormula";
            this.menuoverrideformula.Click +=new EventHandler(menuoverrideformula_Click);
			// 
			// SiteComponentEntry
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 624);
            this.Controls.Add(this.mainPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SiteComponentEntry";
			this.Tag = "SID_PLANTITEMANDATTR";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.EquipmentEntry_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SiteComponentEntry_Closing);
			this.Closed += new System.EventHandler(this.EquipmentEntry_Closed);
			this.Activated += new System.EventHandler(this.SiteComponentEntry_Activated_1);
			this.mainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSiteComponent)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void SiteComponentEntry_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{		
            // Only the collections this form loaded from the database are cleared. The shared
            // BELLATORModel collections are just dereferenced below, so other users of the model
            // keep their contents.
            if(_siteCompPropsUserAndTimes != null)
			_siteCompPropsUserAndTimes.Clear();
            if(_siteCompAdditionalinfos != null)
			_siteCompAdditionalinfos.Clear();
            if(_bellatorLookUpProperties != null)
			_bellatorLookUpProperties.Clear();
            if(_bellatorPropertyTypes != null)
			_bellatorPropertyTypes.Clear();
            
            if(_levels != null)
			_levels.Clear();

			// Dropping the references means that any handler running after Closing, such as the
			// Closed handler, sees null in these fields.
			_bellatorSiteComponents=null;
			_siteComponents=null;
			_siteCompProperties=null;
			_siteCompAdditionalinfos=null;
			_siteCompPropsUserAndTimes=null;
			_siteComponentPropertyValues=null;
			_siteComponentPropertyOriginalValues=null;

			_bellatorLookUpProperties=null;
			_bellatorPropertyTypes=null;
			_levels=null;
			_bellatorHistdata=null;
			_level=null;
			_bellatorAggregates=null;

			_siteCompGroupedProperties=null;
			_siteGroupPropertyQualifierValues=null;

			formulasToCommit=null;

			bellatorFormulaSiteComponents=null;
			bellatorMasterPropertyDirections=null;

			// Forces a full collection once the large data references above are released.
			GC.Collect();
		}

		#endregion

		#region Grid Event Handlers		

		
		private void gridSiteComponents_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
		{
			
		}

		#endregion




		public void InitDataSource()
		{
            if(_siteCompPropsUserAndTimes != null)
			_siteCompPropsUserAndTimes.Clear();

            if(_siteCompAdditionalinfos != null)
			_siteCompAdditionalinfos.Clear();

            if(_bellatorLookUpProperties != null)
			_bellatorLookUpProperties.Clear();

            if(_bellatorPropertyTypes != null)
			_bellatorPropertyTypes.Clear();

            if(_levels != null)
			_levels.Clear();

            // Pending deletions in each shared model collection are moved back into it, so this
            // form starts from collections with empty DeletedItems lists.
            ResetCollectionState(BELLATORModel.SiteComponentsObj);
            ResetCollectionState(BELLATORModel.SiteComponentPropertiesObj);
            ResetCollectionState(BELLATORModel.PropertyValuesObj);
            ResetCollectionState(BELLATORModel.SiteComponentGroupPropertiesObj);
            ResetCollectionState(BELLATORModel.HistDatas);
			ResetCollectionState(BELLATORModel.Model);
            ResetCollectionState(BELLATORModel.SiteGroupPropertyQualifierValuesObj);

			// The form works on the model's own collection objects, so edits made here are made to
			// the shared model.
			_siteComponents= BELLATORModel.SiteComponentsObj;
            _siteCompProperties = BELLATORModel.SiteComponentPropertiesObj;

			// Per-form collections are created new and loaded in full from the database on each
			// call, replacing any earlier instance.
			_siteCompPropsUserAndTimes=new BELLATORSiteComponentPropertyUserAndTimes();
			_app.DBManagerObj.PopulateCollection(_siteCompPropsUserAndTimes,false);

			_siteCompAdditionalinfos=new BELLATORSiteComponentAdditionalInformations();
			_app.DBManagerObj.PopulateCollection(_siteCompAdditionalinfos,false);

            _bellatorAggregates = BELLATORModel.AggregatesObj;

            _siteComponentPropertyValues = BELLATORModel.PropertyValuesObj;

            _siteComponentPropertyOriginalValues = _siteComponentPropertyValues;

            _siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;

            _siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;
		
			_bellatorLookUpProperties = new BELLATORLookUpProperties();
			_app.DBManagerObj.PopulateCollection(_bellatorLookUpProperties,false);


			_bellatorPropertyTypes = new BELLATORPropertyTypes();
            _app.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, false);
				

			_levels=new BELLATORLevels();
			_app.DBManagerObj.PopulateCollection(_levels,false);
            
			_bellatorHistdata =BELLATORModel.HistDatas; 

			BELLATORMasterComponents masterComponents = BELLATORModel.Model; 

			// Hashtable.Add throws ArgumentException on an existing key, so the table must be
			// emptied before refilling, because InitDataSource can run again on the same form.
			bellatorFormulaSiteComponents.Clear();
			bellatorFormulaSiteComponents.Add(0,masterComponents);
			bellatorFormulaSiteComponents.Add(1,"MasterComponents");
			bellatorFormulaSiteComponents.Add(2,"SiteComponentsObj");
			bellatorFormulaSiteComponents.Add(3,"Properties");
			bellatorFormulaSiteComponents.Add(4,"GroupPpties");
			bellatorFormulaSiteComponents.Add(5,"GroupPptiesQualifierValues");
			bellatorFormulaSiteComponents.Add(6,BELLATORModel.LookUpQualifiers);
			bellatorFormulaSiteComponents.Add(7,_bellatorAggregates);

			// The formula store is given the grouped-attribute option and the full type name of
			// BELLATORSiteComponentPropertyValue as the source collection name.
			BELLATORFormulaDataStore.ShowGroupedAttributes=true;
			BELLATORFormulaDataStore.SourceCollectionName=typeof(BELLATORSiteComponentPropertyValue).ToString();

			// BELLATORFormulaDataStore is static, so these settings apply to every user of the store,
			// not just this form. They must be set after the table above is filled.
			BELLATORFormulaDataStore.DataSource=(Object)bellatorFormulaSiteComponents;
			
			BELLATORFormulaDataStore.ModeFlag = true;


			// Sorts the property values by their ModeID column once loading is finished.
			_siteComponentPropertyValues.SortColumn="ModeID";
			_siteComponentPropertyValues.Sort();

			// A new subscription is added on every call, so _siteCompProperties_ItemAdded runs
			// whenever an item is added to the property collection assigned just above.
			_siteCompProperties.ItemAdded += new EventHandler(_siteCompProperties_ItemAdded);
        }
        /// <summary>
        /// Reset the customCollections state
        /// </summary>
        /// <param name="customCollection"></param>
        private void ResetCollectionState(Valnoria.BusinessObjects.CustomCollection customCollection)
        {
            //Move any deleted items to the main collection so that we remove
            //items that may have been deleted prior to the creation of the 
            //main form.
            foreach (BaseObject baseObject in customCollection.DeletedItems)
            {
                // The object state is reset before the item is re-added so that it is not treated
                // as deleted again.
                baseObject.ResetObjectState();
                customCollection.Add(baseObject);
            }
            // For example, with two deleted items, both are back in the main collection after the
            // loop and the deleted list is empty.
            customCollection.DeletedItems.Clear();
        }

        /// <summary>
        /// Populates plant item IDs for which we need to run the method to rebuild the water model
        /// </summary>
        private void PopulatePlantItemsForRebuildWaterModel()
        {
            // Both lists are cleared first so that repeated calls do not add duplicate entries.
            _arrPlantItemsForRebuildWaterModel.Clear();
            _arrPlantItemsForRebuildWaterModel.Add("13");
            _arrPlantItemsForRebuildWaterModel.Add("57");
            _arrPlantItemsForRebuildWaterModel.Add("111");
            _arrPlantItemsForRebuildWaterModel.Add("112");

            _arrPlantItemsForRebuildWaterModel2.Clear();
            foreach (BELLATORSiteComponent siteComponent in _siteComponents)
            {
                // The match is on the master component ID string. For example, a site component
                // whose master ID is "57" adds its own ID to the second list; a component with any
                // other master ID is skipped.
                if (_arrPlantItemsForRebuildWaterModel.Contains(siteComponent.GetMasterComponentID()))
                {
                    _arrPlantItemsForRebuildWaterModel2.Add(siteComponent.GetID());         
                }
            }
        }
        /// <summary>
        /// Does the same preparation as InitDataSource(), but restricts the component list, its
        /// properties and the two database loads to sSiteCompID.
        /// </summary>
        public void InitDataSource(string sSiteCompID)
        {
            _called = true;
            _siteCompontId = sSiteCompID;

            if (_siteCompPropsUserAndTimes != null)
                _siteCompPropsUserAndTimes.Clear();

            if (_siteCompAdditionalinfos != null)
                _siteCompAdditionalinfos.Clear();

            if (_bellatorLookUpProperties != null)
                _bellatorLookUpProperties.Clear();

            if (_levels != null)
                _levels.Clear();

            if (_bellatorPropertyTypes != null)
                _bellatorPropertyTypes.Clear();
            ResetCollectionState(BELLATORModel.SiteComponentsObj);
            ResetCollectionState(BELLATORModel.SiteComponentPropertiesObj);
            ResetCollectionState(BELLATORModel.PropertyValuesObj);
            ResetCollectionState(BELLATORModel.SiteComponentGroupPropertiesObj);
            ResetCollectionState(BELLATORModel.HistDatas);
            ResetCollectionState(BELLATORModel.Model);
            ResetCollectionState(BELLATORModel.SiteGroupPropertyQualifierValuesObj);


            // The Contains check keeps the component from being added twice when this method runs
            // again with the same ID.
            BELLATORSiteComponent _siteComponentFilter = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sSiteCompID);
            if (!_siteComponents.Contains(_siteComponentFilter))
                _siteComponents.Add(_siteComponentFilter);

            // Only the properties belonging to this component are used here, not the model's whole
            // property collection.
            _siteCompProperties = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(sSiteCompID);

            // Single quotes are doubled so the ID can sit inside a quoted SQL literal, and null
            // becomes an empty string. For example, A'1 becomes A''1.
            string escapedSiteCompID = (sSiteCompID ?? string.Empty).Replace("'", "''");
            _siteCompPropsUserAndTimes = new BELLATORSiteComponentPropertyUserAndTimes();
            // The filter is passed as raw text, so for ID X the clause reads " where ComponentID =
            // 'X' ".
            _app.DBManagerObj.PopulateCollection(_siteCompPropsUserAndTimes, " where ComponentID = '" + escapedSiteCompID + "' ", false);
            _siteCompAdditionalinfos = new BELLATORSiteComponentAdditionalInformations();
            _app.DBManagerObj.PopulateCollection(_siteCompAdditionalinfos, " where ComponentID = '" + escapedSiteCompID + "' ", false);

            _siteComponentPropertyValues = BELLATORModel.PropertyValuesObj;

            _siteComponentPropertyOriginalValues = _siteComponentPropertyValues;

            _siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;

            _siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;


            _bellatorLookUpProperties = new BELLATORLookUpProperties();
            // Lookup properties, property types and levels are not filtered by component and are
            // loaded in full, as in the parameterless overload.
            _app.DBManagerObj.PopulateCollection(_bellatorLookUpProperties, false);


            _bellatorPropertyTypes = new BELLATORPropertyTypes();
            _app.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, false);


            _levels = new BELLATORLevels();
            _app.DBManagerObj.PopulateCollection(_levels, false);

            _bellatorHistdata = BELLATORModel.HistDatas;
            _bellatorAggregates = BELLATORModel.AggregatesObj;

            BELLATORMasterComponents masterComponents = BELLATORModel.Model;

            // Cleared before refilling because Hashtable.Add rejects keys that are already
            // present.
            bellatorFormulaSiteComponents.Clear();

            bellatorFormulaSiteComponents.Add(0, masterComponents);
            bellatorFormulaSiteComponents.Add(1, "MasterComponents");
            bellatorFormulaSiteComponents.Add(2, "SiteComponentsObj");
            bellatorFormulaSiteComponents.Add(3, "Properties");
            bellatorFormulaSiteComponents.Add(4, "GroupPpties");
            bellatorFormulaSiteComponents.Add(5, "GroupPptiesQualifierValues");
            bellatorFormulaSiteComponents.Add(6, BELLATORModel.LookUpQualifiers);
            bellatorFormulaSiteComponents.Add(7, _bellatorAggregates);

            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
            BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteComponentPropertyValue).ToString();

            BELLATORFormulaDataStore.DataSource = (Object)bellatorFormulaSiteComponents;


            BELLATORFormulaDataStore.ModeFlag = true;


            _siteComponentPropertyValues.SortColumn = "ModeID";
            _siteComponentPropertyValues.Sort();
            _siteCompProperties.ItemAdded += new EventHandler(_siteCompProperties_ItemAdded);
        }
	}
}
