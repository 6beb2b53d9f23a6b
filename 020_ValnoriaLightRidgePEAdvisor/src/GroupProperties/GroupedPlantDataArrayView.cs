/*
 * Lets the user pick data-array property types (standard and user-defined) and plant items, then
 * shows their values in result panels built by a grid controller. The constructor loads the data
 * sources with InitDataSource before binding the three selection grids, and publishes a lookup
 * table to BELLATORFormulaDataStore. Ticking property types rebuilds two things: the combined
 * selected-type list in ReBindQualifierGrid and the plant-item list in
 * bindSiteComponentsOnCheckChanged. Execute or Transpose then hands both lists to a new controller
 * kept in gridView, and SetPanel stacks the panels that controller returns. SaveQuery stores the
 * current ticks as a named search criteria, and choosing an entry in the query combo re-applies
 * the stored ticks.
 */
#region NameSpaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Syncfusion.Windows.Forms.Grid.Grouping ;
using Syncfusion.Grouping ;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus ;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;
using Valnoria.LightRidge.PEAdvisor.IOScreen;

using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;

using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using Logger = Valnoria.Utils.MessageLogger.Logger;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;


#endregion

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    /// <summary>
    /// 
    /// </summary>
    public class GroupedPlantDataArrayView : System.Windows.Forms.Form, ILRRUIContainer, ILRRUISpecificContainer
    {

        #region Member variables
        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlGroupedPropMain;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemCopy;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemClear;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemArrangeCols;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemExport;
        private System.Windows.Forms.Splitter splitter1;        
        private DockingManager dockingManager1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.ImageList imageList3;
        private System.Windows.Forms.TabControl _parentTabControl;
        private System.Windows.Forms.ImageList imageList2;
        private Panel pnlSeachMain;
        private Panel pnlQuery;
        private Splitter splitter3;
        private Panel pnlSearchCriteria;
        private Panel pnlGroupedProperties;
        private Panel pnlPlantItems;
        private GridGroupingControl gridPlantItems;
        private Splitter splitter7;
        private BELLATORApp _bellatorApp;
        private Button btnExecute;
        private Label lblQuery;
        private ComboBox cmbQueryList;
        private Splitter splitter5;
        private Panel pnlGrpPropQualifierModes;
        private Panel pnlGroupedProp;
        private TabPage _parentTabPage;
        private GridGroupingControl gridGroupedProperties;
        public System.Windows.Forms.Panel pnlGridContainer;
        private Splitter splitter6;
        private Panel pnlGroupedPropertiesOutput;
        private Panel pnlUserDefinedArrays;
        private Splitter splitter4;
        private GridGroupingControl gridUserDefinedArrays;
        private Panel pnlRun;
        private Button btnTranspose;
        private Button btnSaveView;
        private ImageList imageList1;
        /// <summary>
        /// Controller for the current result view; it stays null until Execute or Transpose
        /// succeeds, so Save, Print, Export, ClearSort and ChangeUOMSet all test it before use.
        /// </summary>
        public IGroupGridFactory gridView;

        /// <summary>
        /// Keys 0 to 6 are filled in the constructor and handed to BELLATORFormulaDataStore, and
        /// the Activated handler hands them over again whenever this form comes to the front.
        /// </summary>
        private Hashtable bellatorFormulaGroupedProperties = new Hashtable();	// For data storage in expression builder

        private BELLATORSearchCriterias _bellatorSearchCriterias;

        /// <summary>
        /// Set to true after a successful Execute and cleared after a save, after a query is chosen
        /// in the combo, or on closing; the Closing handler passes it to CheckForViewChanges.
        /// </summary>
        public bool IsChanged= false;
        /// <summary>
        /// Output of ColumnToRowColIndex in both QueryCellStyleInfo handlers; the two grids share
        /// these fields and overwrite them on every styled cell.
        /// </summary>
        int row;
        int col;
        /// <summary>
        /// Chooses between the transposed and the normal controller on Transpose; Execute resets it
        /// to false, so the first Transpose after an Execute gives the transposed view.
        /// </summary>
        bool transposeFlag = false;

        private BELLATORLookUpProperties _objLookUpProperties = new BELLATORLookUpProperties();

        // Grid DataSources
        private BELLATORPropertyTypes _objPropertyTypes = null;
        /// <summary>
        /// Data source of the plant-items grid; bindSiteComponentsOnCheckChanged later replaces it
        /// with a list of clones filtered by the ticked property types.
        /// </summary>
        private BELLATORSiteComponents _objSiteComponents = null;
        private BELLATORSiteComponents _objSelectedComponents = null;
        private BELLATORModes _objSelectedModes = null;
        private BELLATORQualifiers _objQualifiers = null;
        private BELLATORLookUpQualifiers _objLookupQualifiers = null;
        
        Hashtable _AllQualifiers = new Hashtable();
        /// <summary>
        /// Maps SiteComponentID to every component loaded by InitDataSource, so a saved query can
        /// put an item back into the plant list after filtering has removed it.
        /// </summary>
        Hashtable _AllComponents = new Hashtable();
        private BELLATORSiteComponents _bellatorSiteComps2 = null;
        
        /// <summary>
        /// Built anew on each check change from the components of the ticked property types, and
        /// then becomes _objSiteComponents.
        /// </summary>
        BELLATORSiteComponents _bellatorSiteCompsList = new BELLATORSiteComponents();



        ArrayList gridCollection = new ArrayList();
        ArrayList gridInstanceCollection = new ArrayList();

        /// <summary>
        /// The search tables are loaded on Load and reloaded after a save; _SearchCriteriaItems and
        /// _SearchCriteriaPropertyTypes are narrowed by ItemFilter when a query is chosen.
        /// </summary>
        BELLATORSearchCriterias _SearchCriterias = new BELLATORSearchCriterias();
        BELLATORSearchCriteriaModes _SearchModes = new BELLATORSearchCriteriaModes();
        BELLATORSearchCriteriaItems _SearchCriteriaItems = new BELLATORSearchCriteriaItems();
        BELLATORSearchCriteriaQualifiers _SearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
        BELLATORSearchCriteriaPropertyTypes _SearchCriteriaPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();

        /// <summary>
        /// When false, the next SelectedIndexChanged of the query combo is ignored and sets the
        /// flag back to true; SaveQuery clears it before rebinding the combo.
        /// </summary>
        bool bFlag = true;
        private BELLATORPropertyTypes _bellatorPropTypes = null;
        ArrayList arrPptytype = new ArrayList();
        /// <summary>
        /// Union of the ticked standard and user-defined property types, without repeats by ID;
        /// Execute and Transpose read only this list.
        /// </summary>
        private BELLATORPropertyTypes _bellatorPropertyTypes = new BELLATORPropertyTypes();
        private BELLATORLookUpQualifiers _bellatorLookUpQualifiers = new BELLATORLookUpQualifiers();
        /// <summary>
        /// Non-standard property types marked as data arrays, shown in the user-defined arrays
        /// grid.
        /// </summary>
        private BELLATORPropertyTypes _bellatorPropertyTypesforUserDefinedArrays = new BELLATORPropertyTypes();       

        #endregion

        #region Event Handling

        /// <summary>
        /// Static, so every instance of this form shares it; Save and the Closing handler reset it.
        /// </summary>
        public static bool BPropertyValChanged = false;
        

        #endregion     
       
        #region Methods

        #region Constructor,Disposer

		/// <summary>
		/// 
		/// </summary>
		public GroupedPlantDataArrayView():base()
        {
            
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The shared application object is read from the AppDomain. Construction fails if it
            // is not of type BELLATORApp.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // The application's dirty-data check is off while this form is open; the Closed
            // handler switches it back on.
            _bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck = false;
            // Must come before the Bind calls, because they read the collections that
            // InitDataSource creates.
            InitDataSource();          

            BindGridGroupedProperties();
            BindGridPlantItems();   
            BindGridUserDefinedArrays();         

            BELLATORMasterComponents bellatorMasterComps = BELLATORModel.Model;

            //Clearing the Hashtable First
            bellatorFormulaGroupedProperties.Clear();

            // Key 0 holds the master components model and keys 1 to 5 hold fixed name strings. Key
            // 6 holds _objLookupQualifiers, which nothing in this class assigns before this point,
            // so it is null here.
            bellatorFormulaGroupedProperties.Add(0, bellatorMasterComps);
            bellatorFormulaGroupedProperties.Add(1,"MasterComponents");
            bellatorFormulaGroupedProperties.Add(2,"SiteComponentsObj");
            bellatorFormulaGroupedProperties.Add(3,"Properties");
            bellatorFormulaGroupedProperties.Add(4,"GroupPpties");
            bellatorFormulaGroupedProperties.Add(5,"GroupPptiesQualifierValues");

            bellatorFormulaGroupedProperties.Add(6, _objLookupQualifiers);

            // The data store is static, so the form that registers last wins; the Activated
            // handler registers again so the active form's table is current.
            BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
            BELLATORFormulaDataStore.ModeFlag = true;
            
            this.Closing += new CancelEventHandler(GroupedPlantPropertiesView_Closing);

            // Removed again in the Closing handler, so a closed form no longer reacts to mode
            // changes.
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
        }

        /// <summary>
        /// Skips InitializeComponent, data loading and grid binding; only the formula data store
        /// and the two event subscriptions are set up, so the grids and panels of this form are not
        /// created.
        /// </summary>
        public GroupedPlantDataArrayView(bool b): base()
        {            
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            
            BELLATORMasterComponents bellatorMasterComps = BELLATORModel.Model;

            //Clearing the Hashtable First
            bellatorFormulaGroupedProperties.Clear();

            bellatorFormulaGroupedProperties.Add(0, bellatorMasterComps);
            bellatorFormulaGroupedProperties.Add(1,"MasterComponents");
            bellatorFormulaGroupedProperties.Add(2,"SiteComponentsObj");
            bellatorFormulaGroupedProperties.Add(3,"Properties");
            bellatorFormulaGroupedProperties.Add(4,"GroupPpties");
            bellatorFormulaGroupedProperties.Add(5,"GroupPptiesQualifierValues");
           

            bellatorFormulaGroupedProperties.Add(6, _objLookupQualifiers);


            BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
            BELLATORFormulaDataStore.ModeFlag = true;
            
            this.Closing += new CancelEventHandler(GroupedPlantPropertiesView_Closing);
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The ImageLists and the DockingManager were created with this.components, so
            // disposing the container releases them as well.
            if(disposing ) 
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
        }


        #endregion

        #region Initialization Methods

        /// <summary>
        /// Builds the layout. The criteria side (query bar plus the three selection grids) sits in
        /// pnlGroupedPropMain, which the docking manager auto-hides on load. The output side is
        /// pnlGridContainer, which SetPanel later refills with result panels. Buttons and bar items
        /// carry SID_ tags.
        /// </summary>
        private void InitializeComponent()
        {            
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupedPlantDataArrayView));
            this.pnlGroupedPropMain = new System.Windows.Forms.Panel();
            this.pnlSeachMain = new System.Windows.Forms.Panel();
            this.pnlSearchCriteria = new System.Windows.Forms.Panel();
            this.pnlGroupedProperties = new System.Windows.Forms.Panel();
            this.pnlGrpPropQualifierModes = new System.Windows.Forms.Panel();
            this.pnlUserDefinedArrays = new System.Windows.Forms.Panel();
            this.gridUserDefinedArrays = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlGroupedProp = new System.Windows.Forms.Panel();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.gridGroupedProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter5 = new System.Windows.Forms.Splitter();
            this.pnlPlantItems = new System.Windows.Forms.Panel();
            this.gridPlantItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter7 = new System.Windows.Forms.Splitter();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.pnlQuery = new System.Windows.Forms.Panel();
            this.cmbQueryList = new System.Windows.Forms.ComboBox();
            this.lblQuery = new System.Windows.Forms.Label();
            this.btnExecute = new System.Windows.Forms.Button();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.btnTranspose = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSaveView = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemClear = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemArrangeCols = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItemExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
            this.pnlGridContainer = new System.Windows.Forms.Panel();
            this.pnlRun = new System.Windows.Forms.Panel();
            this.splitter6 = new System.Windows.Forms.Splitter();
            this.pnlGroupedPropertiesOutput = new System.Windows.Forms.Panel();
            this.pnlGroupedPropMain.SuspendLayout();
            this.pnlSeachMain.SuspendLayout();
            this.pnlSearchCriteria.SuspendLayout();
            this.pnlGroupedProperties.SuspendLayout();
            this.pnlGrpPropQualifierModes.SuspendLayout();
            this.pnlUserDefinedArrays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefinedArrays)).BeginInit();
            this.pnlGroupedProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupedProperties)).BeginInit();
            this.pnlPlantItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).BeginInit();
            this.pnlQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
            this.pnlGridContainer.SuspendLayout();
            this.pnlGroupedPropertiesOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGroupedPropMain
            // 
            this.pnlGroupedPropMain.AutoScroll = true;
            this.pnlGroupedPropMain.Controls.Add(this.pnlSeachMain);
            this.pnlGroupedPropMain.Controls.Add(this.splitter2);
            this.dockingManager1.SetEnableDocking(this.pnlGroupedPropMain, true);
            this.pnlGroupedPropMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlGroupedPropMain.Location = new System.Drawing.Point(1, 21);
            this.pnlGroupedPropMain.Name = "pnlGroupedPropMain";
            this.pnlGroupedPropMain.Size = new System.Drawing.Size(659, 597);
            this.pnlGroupedPropMain.TabIndex = 0;
            // 
            // pnlSeachMain
            // 
            this.pnlSeachMain.Controls.Add(this.pnlSearchCriteria);
            this.pnlSeachMain.Controls.Add(this.splitter3);
            this.pnlSeachMain.Controls.Add(this.pnlQuery);
            this.pnlSeachMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSeachMain.Location = new System.Drawing.Point(0, 2);
            this.pnlSeachMain.Name = "pnlSeachMain";
            this.pnlSeachMain.Size = new System.Drawing.Size(659, 595);
            this.pnlSeachMain.TabIndex = 2;
            // 
            // pnlSearchCriteria
            // 
            this.pnlSearchCriteria.Controls.Add(this.pnlGroupedProperties);
            this.pnlSearchCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSearchCriteria.Location = new System.Drawing.Point(0, 74);
            this.pnlSearchCriteria.Name = "pnlSearchCriteria";
            this.pnlSearchCriteria.Size = new System.Drawing.Size(659, 521);
            this.pnlSearchCriteria.TabIndex = 2;
            // 
            // pnlGroupedProperties
            // 
            this.pnlGroupedProperties.Controls.Add(this.pnlGrpPropQualifierModes);
            this.pnlGroupedProperties.Controls.Add(this.splitter5);
            this.pnlGroupedProperties.Controls.Add(this.pnlPlantItems);
            this.pnlGroupedProperties.Controls.Add(this.splitter7);
            this.pnlGroupedProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGroupedProperties.Location = new System.Drawing.Point(0, 0);
            this.pnlGroupedProperties.Name = "pnlGroupedProperties";
            this.pnlGroupedProperties.Size = new System.Drawing.Size(659, 521);
            this.pnlGroupedProperties.TabIndex = 8;
            // 
            // pnlGrpPropQualifierModes
            // 
            this.pnlGrpPropQualifierModes.Controls.Add(this.pnlUserDefinedArrays);
            this.pnlGrpPropQualifierModes.Controls.Add(this.pnlGroupedProp);
            this.pnlGrpPropQualifierModes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrpPropQualifierModes.Location = new System.Drawing.Point(2, 0);
            this.pnlGrpPropQualifierModes.Name = "pnlGrpPropQualifierModes";
            this.pnlGrpPropQualifierModes.Size = new System.Drawing.Size(286, 521);
            this.pnlGrpPropQualifierModes.TabIndex = 4;
            // 
            // pnlUserDefinedArrays
            // 
            this.pnlUserDefinedArrays.Controls.Add(this.gridUserDefinedArrays);
            this.pnlUserDefinedArrays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUserDefinedArrays.Location = new System.Drawing.Point(0, 264);
            this.pnlUserDefinedArrays.Name = "pnlUserDefinedArrays";
            this.pnlUserDefinedArrays.Size = new System.Drawing.Size(286, 257);
            this.pnlUserDefinedArrays.TabIndex = 1;
            // 
            // gridUserDefinedArrays
            // 
            this.gridUserDefinedArrays.BackColor = System.Drawing.SystemColors.Window;
            this.gridUserDefinedArrays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUserDefinedArrays.Location = new System.Drawing.Point(0, 0);
            this.gridUserDefinedArrays.Name = "gridUserDefinedArrays";
            this.gridUserDefinedArrays.Size = new System.Drawing.Size(286, 257);
            this.gridUserDefinedArrays.TabIndex = 0;
            this.gridUserDefinedArrays.Text = "gridGroupingControl1";
            this.gridUserDefinedArrays.VersionInfo = "3.301.0.0";
            this.gridUserDefinedArrays.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridUserDefinedArrays_RecordValueChanged);
            // 
            // pnlGroupedProp
            // 
            this.pnlGroupedProp.Controls.Add(this.splitter4);
            this.pnlGroupedProp.Controls.Add(this.gridGroupedProperties);
            this.pnlGroupedProp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGroupedProp.Location = new System.Drawing.Point(0, 0);
            this.pnlGroupedProp.Name = "pnlGroupedProp";
            this.pnlGroupedProp.Size = new System.Drawing.Size(286, 264);
            this.pnlGroupedProp.TabIndex = 0;
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter4.Location = new System.Drawing.Point(0, 262);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(286, 2);
            this.splitter4.TabIndex = 1;
            this.splitter4.TabStop = false;
            // 
            // gridGroupedProperties
            // 
            this.gridGroupedProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridGroupedProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGroupedProperties.Location = new System.Drawing.Point(0, 0);
            this.gridGroupedProperties.Name = "gridGroupedProperties";
            this.gridGroupedProperties.Size = new System.Drawing.Size(286, 264);
            this.gridGroupedProperties.TabIndex = 0;
            this.gridGroupedProperties.Text = "gridGroupingControl3";
            this.gridGroupedProperties.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridGroupedProperties.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridGroupedProperties.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridGroupedProperties.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridGroupedProperties.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridGroupedProperties.VersionInfo = "3.301.0.0";
            this.gridGroupedProperties.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridGroupedProperties_RecordValueChanged);
            // 
            // splitter5
            // 
            this.splitter5.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter5.Location = new System.Drawing.Point(288, 0);
            this.splitter5.Name = "splitter5";
            this.splitter5.Size = new System.Drawing.Size(2, 521);
            this.splitter5.TabIndex = 3;
            this.splitter5.TabStop = false;
            // 
            // pnlPlantItems
            // 
            this.pnlPlantItems.Controls.Add(this.gridPlantItems);
            this.pnlPlantItems.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlPlantItems.Location = new System.Drawing.Point(290, 0);
            this.pnlPlantItems.Name = "pnlPlantItems";
            this.pnlPlantItems.Size = new System.Drawing.Size(369, 521);
            this.pnlPlantItems.TabIndex = 2;
            // 
            // gridPlantItems
            // 
            this.gridPlantItems.BackColor = System.Drawing.SystemColors.Window;
            this.gridPlantItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPlantItems.Location = new System.Drawing.Point(0, 0);
            this.gridPlantItems.Name = "gridPlantItems";
            this.gridPlantItems.Size = new System.Drawing.Size(369, 521);
            this.gridPlantItems.TabIndex = 0;
            this.gridPlantItems.Text = "gridGroupingControl2";
            this.gridPlantItems.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridPlantItems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridPlantItems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridPlantItems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridPlantItems.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridPlantItems.VersionInfo = "3.301.0.0";
            // 
            // splitter7
            // 
            this.splitter7.Location = new System.Drawing.Point(0, 0);
            this.splitter7.Name = "splitter7";
            this.splitter7.Size = new System.Drawing.Size(2, 521);
            this.splitter7.TabIndex = 1;
            this.splitter7.TabStop = false;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 72);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(659, 2);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // pnlQuery
            // 
            this.pnlQuery.Controls.Add(this.cmbQueryList);
            this.pnlQuery.Controls.Add(this.lblQuery);
            this.pnlQuery.Controls.Add(this.btnExecute);
            this.pnlQuery.Controls.Add(this.btnTranspose);
            this.pnlQuery.Controls.Add(this.btnSaveView);
            this.pnlQuery.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlQuery.Location = new System.Drawing.Point(0, 0);
            this.pnlQuery.Name = "pnlQuery";
            this.pnlQuery.Size = new System.Drawing.Size(659, 72);
            this.pnlQuery.TabIndex = 0;
            // 
            // cmbQueryList
            // 
            this.cmbQueryList.Location = new System.Drawing.Point(88, 24);
            this.cmbQueryList.Name = "cmbQueryList";
            this.cmbQueryList.Size = new System.Drawing.Size(192, 21);
            this.cmbQueryList.TabIndex = 13;
            this.cmbQueryList.Tag = "SID_QUERY_LIST";
            this.cmbQueryList.SelectedIndexChanged += new System.EventHandler(this.cmbQueryList_SelectedIndexChanged);
            this.cmbQueryList.DropDown += new System.EventHandler(this.cmbQueryList_DropDown);
            // 
            // lblQuery
            // 
            this.lblQuery.Location = new System.Drawing.Point(8, 24);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.Size = new System.Drawing.Size(72, 24);
            this.lblQuery.TabIndex = 12;
            this.lblQuery.Tag = "SID_QUERY";
            // 
            // btnExecute
            // 
            this.btnExecute.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.btnExecute.ImageIndex = 8;
            this.btnExecute.ImageList = this.imageList3;
            this.btnExecute.Location = new System.Drawing.Point(576, 23);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(72, 24);
            this.btnExecute.TabIndex = 7;
            this.btnExecute.Tag = "SID_EXECUTE";
            this.btnExecute.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.SystemColors.Desktop;
            this.imageList3.Images.SetKeyName(0, "");
            this.imageList3.Images.SetKeyName(1, "");
            this.imageList3.Images.SetKeyName(2, "");
            this.imageList3.Images.SetKeyName(3, "");
            this.imageList3.Images.SetKeyName(4, "");
            this.imageList3.Images.SetKeyName(5, "");
            this.imageList3.Images.SetKeyName(6, "");
            this.imageList3.Images.SetKeyName(7, "");
            this.imageList3.Images.SetKeyName(8, "");
            // 
            // btnTranspose
            // 
            this.btnTranspose.BackColor = System.Drawing.SystemColors.Control;
            this.btnTranspose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTranspose.ImageIndex = 11;
            this.btnTranspose.ImageList = this.imageList1;
            this.btnTranspose.Location = new System.Drawing.Point(415, 24);
            this.btnTranspose.Name = "btnTranspose";
            this.btnTranspose.Size = new System.Drawing.Size(80, 23);
            this.btnTranspose.TabIndex = 34;
            this.btnTranspose.Tag = "SID_TRANSPOSE";
            this.btnTranspose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTranspose.UseVisualStyleBackColor = false;
            this.btnTranspose.Click += new System.EventHandler(this.btnTranspose_Click);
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
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            // 
            // btnSaveView
            // 
            this.btnSaveView.Location = new System.Drawing.Point(500, 24);
            this.btnSaveView.Name = "btnSaveView";
            this.btnSaveView.Size = new System.Drawing.Size(70, 23);
            this.btnSaveView.TabIndex = 34;
            this.btnSaveView.Tag = "SID_SAVE_VIEW";
            this.btnSaveView.Click += new System.EventHandler(this.btnSaveView_Click);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(659, 2);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // barItemSave
            // 
            this.barItemSave.CategoryIndex = -1;
            this.barItemSave.ID = "Save";
            this.barItemSave.ImageIndex = 0;
            this.barItemSave.ImageList = this.imageList2;
            this.barItemSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemSave.Tag = "SID_SAVE";
            this.barItemSave.Tooltip = "Click here to save";
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.SystemColors.Desktop;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            this.imageList2.Images.SetKeyName(4, "");
            this.imageList2.Images.SetKeyName(5, "");
            this.imageList2.Images.SetKeyName(6, "");
            this.imageList2.Images.SetKeyName(7, "");
            this.imageList2.Images.SetKeyName(8, "");
            this.imageList2.Images.SetKeyName(9, "");
            this.imageList2.Images.SetKeyName(10, "");
            this.imageList2.Images.SetKeyName(11, "");
            this.imageList2.Images.SetKeyName(12, "");
            this.imageList2.Images.SetKeyName(13, "");
            // 
            // barItemPrint
            // 
            this.barItemPrint.CategoryIndex = -1;
            this.barItemPrint.ID = "Print";
            this.barItemPrint.ImageIndex = 1;
            this.barItemPrint.ImageList = this.imageList2;
            this.barItemPrint.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemPrint.Tag = "SID_PRINT";
            this.barItemPrint.Tooltip = "Click here to print.";
            // 
            // barItemCopy
            // 
            this.barItemCopy.CategoryIndex = -1;
            this.barItemCopy.ID = "Copy";
            this.barItemCopy.ImageIndex = 2;
            this.barItemCopy.ImageList = this.imageList2;
            this.barItemCopy.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.barItemCopy.Tag = "SID_COPY";
            this.barItemCopy.Tooltip = "Click here to copy a row or the selection";
            // 
            // barItemPaste
            // 
            this.barItemPaste.CategoryIndex = -1;
            this.barItemPaste.ID = "Paste";
            this.barItemPaste.ImageIndex = 3;
            this.barItemPaste.ImageList = this.imageList2;
            this.barItemPaste.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.barItemPaste.Tag = "SID_PASTE";
            this.barItemPaste.Tooltip = "Click here to paste a row or the selection";
            // 
            // barItemDelete
            // 
            this.barItemDelete.CategoryIndex = -1;
            this.barItemDelete.ID = "Delete";
            this.barItemDelete.ImageIndex = 4;
            this.barItemDelete.ImageList = this.imageList2;
            this.barItemDelete.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemDelete.Tag = "SID_DEL";
            this.barItemDelete.Tooltip = "Click here to delete the row.";
            // 
            // barItemClear
            // 
            this.barItemClear.CategoryIndex = -1;
            this.barItemClear.ID = "Clear Filter";
            this.barItemClear.ImageIndex = 5;
            this.barItemClear.ImageList = this.imageList2;
            this.barItemClear.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemClear.Tag = "SID_CLEAR_FILTER";
            this.barItemClear.Tooltip = "Click here to clear the filter criteria specified.";
            // 
            // barItemArrangeCols
            // 
            this.barItemArrangeCols.CategoryIndex = -1;
            this.barItemArrangeCols.ID = "Arrange columns";
            this.barItemArrangeCols.ImageIndex = 7;
            this.barItemArrangeCols.ImageList = this.imageList2;
            this.barItemArrangeCols.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemArrangeCols.Tag = "SID_ARRANGE_COL";
            this.barItemArrangeCols.Tooltip = "Click here to specify the columns";
            // 
            // barItemExport
            // 
            this.barItemExport.CategoryIndex = -1;
            this.barItemExport.ID = "Export";
            this.barItemExport.ImageIndex = 6;
            this.barItemExport.ImageList = this.imageList2;
            this.barItemExport.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenu;
            this.barItemExport.Tag = "SID_EXPORT";
            this.barItemExport.Tooltip = "Click here to export the data";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1028, 2);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // dockingManager1
            // 
            this.dockingManager1.AutoHideInterval = 200;
            this.dockingManager1.CloseEnabled = false;
            this.dockingManager1.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager1.DockLayoutStream")));
            this.dockingManager1.HostControl = this;
            this.dockingManager1.ShowToolTips = true;
            this.dockingManager1.AutoHideAnimationStart += new Syncfusion.Windows.Forms.Tools.AutoHideAnimationEventHandler(this.dockingManager1_AutoHideAnimationStart);
            this.dockingManager1.SetDockLabel(this.pnlGroupedPropMain, "View Criteria");
            this.dockingManager1.SetAutoHideOnLoad(this.pnlGroupedPropMain, true);
            // 
            // pnlGridContainer
            // 
            this.pnlGridContainer.AutoScroll = true;
            this.pnlGridContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGridContainer.Controls.Add(this.pnlRun);
            this.pnlGridContainer.Controls.Add(this.splitter6);
            this.pnlGridContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGridContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlGridContainer.Name = "pnlGridContainer";
            this.pnlGridContainer.Size = new System.Drawing.Size(1028, 619);
            this.pnlGridContainer.TabIndex = 9;
            // 
            // pnlRun
            // 
            this.pnlRun.AutoScroll = true;
            this.pnlRun.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRun.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRun.Location = new System.Drawing.Point(0, 0);
            this.pnlRun.Name = "pnlRun";
            this.pnlRun.Size = new System.Drawing.Size(1026, 54);
            this.pnlRun.TabIndex = 5;
            // 
            // splitter6
            // 
            this.splitter6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter6.Location = new System.Drawing.Point(0, 614);
            this.splitter6.Name = "splitter6";
            this.splitter6.Size = new System.Drawing.Size(1026, 3);
            this.splitter6.TabIndex = 0;
            this.splitter6.TabStop = false;
            // 
            // pnlGroupedPropertiesOutput
            // 
            this.pnlGroupedPropertiesOutput.AutoScroll = true;
            this.pnlGroupedPropertiesOutput.Controls.Add(this.pnlGridContainer);
            this.pnlGroupedPropertiesOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGroupedPropertiesOutput.Location = new System.Drawing.Point(0, 2);
            this.pnlGroupedPropertiesOutput.Name = "pnlGroupedPropertiesOutput";
            this.pnlGroupedPropertiesOutput.Size = new System.Drawing.Size(1028, 619);
            this.pnlGroupedPropertiesOutput.TabIndex = 8;
            // 
            // GroupedPlantDataArrayView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1028, 621);
            this.Controls.Add(this.pnlGroupedPropertiesOutput);
            this.Controls.Add(this.splitter1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GroupedPlantDataArrayView";
            this.Tag = "SID_PIP_DATA_ARRAYS_VIEWS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.GroupedPlantPropertiesView_Load);
            this.Closed += new System.EventHandler(this.GroupedPlantPropertiesView_Closed);
            this.Activated += new System.EventHandler(this.GroupedPlantPropertiesView_Activated);
            this.pnlGroupedPropMain.ResumeLayout(false);
            this.pnlSeachMain.ResumeLayout(false);
            this.pnlSearchCriteria.ResumeLayout(false);
            this.pnlGroupedProperties.ResumeLayout(false);
            this.pnlGrpPropQualifierModes.ResumeLayout(false);
            this.pnlUserDefinedArrays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefinedArrays)).EndInit();
            this.pnlGroupedProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupedProperties)).EndInit();
            this.pnlPlantItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).EndInit();
            this.pnlQuery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
            this.pnlGridContainer.ResumeLayout(false);
            this.pnlGroupedPropertiesOutput.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Works the same way as the parameterless SaveQuery: a result view must exist, the name is
        /// taken from the dialog, and the work is done by SaveQuery(name, desc, level, published).
        /// </summary>
        private void btnSaveView_Click(object sender, System.EventArgs e)
        {

            if (gridView == null)
            {
                MessageBox.Show("Please execute the query before saving!");
                return;
            } 

            // The combo text becomes the default name, except for the entry with ID "0", which
            // Load selects as the starting entry; for it the dialog opens with an empty name.
            string strQryName = cmbQueryList.Text;
            if (cmbQueryList.SelectedValue != null)
            {
                if (cmbQueryList.SelectedValue.ToString() == "0")
                    strQryName = "";
            }

            SaveQueryForm frmSaveQry = new SaveQueryForm(strQryName, "Query");

            // Both branches show the dialog and save on OK. Only the else branch, taken when the
            // container holds at most one control, also clears IsChanged, and it does so even when
            // the dialog is cancelled.
            if (this.pnlGridContainer.Controls.Count > 1)
            {
                DialogResult dgResult = frmSaveQry.ShowDialog();
                if (dgResult == DialogResult.OK)
                {
                    SaveQuery(frmSaveQry.queryName, frmSaveQry.queryDesc, frmSaveQry.SelectedLevel, frmSaveQry.IsPublished);
                }
            }
            else
            {
                DialogResult dgResult = frmSaveQry.ShowDialog();
                if (dgResult == DialogResult.OK)
                {
                    SaveQuery(frmSaveQry.queryName, frmSaveQry.queryDesc, frmSaveQry.SelectedLevel, frmSaveQry.IsPublished);
                }

                IsChanged = false;
            }

        }        

        #endregion

        #region ILRRUIContainer Members

        /// <summary>
        /// .
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// .
        /// </summary>
        public void Save()
        {
            // Only the qualifier values changed since the last load are committed; with no changes
            // the user is just told nothing was saved.
            BELLATORSiteGroupPropertyQualifierValues changedCollection = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
            if (changedCollection.Count > 0)
            {
                _bellatorApp.DBManagerObj.CommitCollection(changedCollection);
                // When the commit reports an error, the method stops before any notification,
                // binding update or refresh, and BPropertyValChanged stays as it was.
                if (((CustomCollection)changedCollection).HasError)
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PLANTEFFICTIVETIME_BLANK_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                foreach (BELLATORSiteGroupPropertyQualifierValue objPQV in changedCollection)
                {
                    // Only changed values whose Direction is "1" and whose Derivation is "4" are
                    // passed on to MessagingClient.
                    if (objPQV.Direction == "1" && objPQV.Derivation == "4")
                    {
                        MessagingClient.GroupedPropertyValueChanged(objPQV.LookUpQualifierID, objPQV.GroupPropertyID, objPQV.ModeID, objPQV.PropertyValue);
                    }
                }
                // Runs after the notifications and before RefreshCollection, so the bindings are
                // updated from the committed collection.
                _bellatorApp.SetGroupPropertyValueBinding(changedCollection);
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_UPDATED_QUALIFIER", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ((CustomCollection)(BELLATORModel.SiteGroupPropertyQualifierValuesObj)).RefreshCollection();
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            BPropertyValChanged = false;

        }

        /// <summary>
        /// .
        /// </summary>
        public void SaveOutput()
        {
          
        }


        /// <summary>
        /// .
        /// </summary>
        public void SaveQuery()
        {
            // Entry point from the host's save command; its logic matches btnSaveView_Click.
            if (gridView == null)
            {
                MessageBox.Show("Please execute the query before saving!");
                return;
            } 

            
            string strQryName= cmbQueryList.Text;
            if (cmbQueryList.SelectedValue != null)
            {
                if (cmbQueryList.SelectedValue.ToString() == "0")
                    strQryName = "";
            }

            SaveQueryForm frmSaveQry = new SaveQueryForm(strQryName, "Query");

            // As in btnSaveView_Click, IsChanged is cleared only when the output container holds
            // one control or none.
            if (this.pnlGridContainer.Controls.Count > 1)
            {
                DialogResult dgResult = frmSaveQry.ShowDialog();
                if (dgResult == DialogResult.OK)
                {
                    SaveQuery(frmSaveQry.queryName, frmSaveQry.queryDesc, frmSaveQry.SelectedLevel, frmSaveQry.IsPublished);
                }
            }
            else
            {
                DialogResult dgResult = frmSaveQry.ShowDialog();
                if (dgResult == DialogResult.OK)
                {
                    SaveQuery(frmSaveQry.queryName, frmSaveQry.queryDesc, frmSaveQry.SelectedLevel, frmSaveQry.IsPublished);
                }

                IsChanged = false;
            }
        }

        /// <summary>
        /// .
        /// </summary>
        public void CopyMasterProperties()
        {
        }


        /// <summary>
        /// .
        /// </summary>
        public void Paste()
        {
          
        }

		/// <summary>
		/// 
		/// </summary>
		public void Copy()
		{

        }



		/// <summary>
		/// 
		/// </summary>
		public void Print()
		{
            // Does nothing until Execute or Transpose has created a result view.
            if (gridView != null)
                gridView.Print();
        }

		/// <summary>
		/// 
		/// </summary>
		public void Delete()
		{
           
		}

		/// <summary>
		/// 
		/// </summary>
		public void ArrangeColumns()
		{

		}

		/// <summary>
		/// 
		/// </summary>
		public void ClearFilter()
		{
		
		}

		/// <summary>
		/// 
		/// </summary>
		public void InsertNewRows()
		{
		}

		/// <summary>
		/// 
		/// </summary>
        public void ImportToExcel()
        {
            
        }

		/// <summary>
		/// 
		/// </summary>
		public void Export()
		{
            // Export() is called once to test for null and again to feed the dialog; with no view,
            // or a null export, a localized error message is shown.
            if (gridView != null && gridView.Export() != null)
            {
                ExportToExcel expExcelForm = new ExportToExcel(gridView.Export());
                expExcelForm.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }

		/// <summary>
		/// 
		/// </summary>
		public void SelectionPaste()
		{
		}


		/// <summary>
		/// 
		/// </summary>
		public void RightLevel()
		{
        }

		/// <summary>
		/// 
		/// </summary>
		public void LeftLevel()
		{
		}

		/// <summary>
		/// 
		/// </summary>
		public void UpLevel()
		{
        }

		/// <summary>
		/// 
		/// </summary>
		public void DownLevel()
		{
		}

        /// <summary>
        /// These flags tell the host which commands to enable. Each true value here goes with a
        /// member that does work: Export, Save, Print, ClearFilter (an empty method) and the ones
        /// further down.
        /// </summary>
        public bool SupportsMasterPropertiesCopy() { return false; }
        public bool SupportsCopy() { return false; }
        public bool SupportsPaste() { return false; }
        public bool SupportsExport() { return true; }
        public bool SupportsSave() { return true; }
        public bool SupportsRefresh() { return false; }
        public bool SupportsDelete() { return false; }
        public bool SupportsPrint() { return true; }
        public bool SupportsArrangeColumns() { return false; }
        public bool SupportsClearFilter() { return true; }
        public bool SupportsInsertNewRows() { return false; }
        public bool SupportsSelectionPaste() { return false; }
        public bool SupportsLevel() { return false; }
        public bool SupportsImportToExcel(){ return false;}
        public System.Windows.Forms.TabControl ParentTabControl
        {
            set{ _parentTabControl = value;}
            get { return _parentTabControl; }
        }
        public System.Windows.Forms.TabPage ParentTabPage
        {
            set{ _parentTabPage = value;}
            get { return _parentTabPage; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears any existing collections, then reloads them from the database. _AllComponents is
        /// not cleared, so this runs once per form; Hashtable.Add throws on an ID it already holds.
        /// </summary>
        private void InitDataSource()
        {

            if (_objPropertyTypes != null)
                _objPropertyTypes.Clear();

            if (_objSiteComponents != null)
                _objSiteComponents.Clear();

            if (_bellatorSearchCriterias != null)
                _bellatorSearchCriterias.Clear();

            if (_objLookUpProperties != null)
                _objLookUpProperties.Clear();

            if (_bellatorPropertyTypesforUserDefinedArrays != null)
                _bellatorPropertyTypesforUserDefinedArrays.Clear();


            _objPropertyTypes  = new BELLATORPropertyTypes();
            // Standard property types, without the IDs '0', '1' and '2'; BindGridGroupedProperties
            // narrows these further to data arrays.
            _bellatorApp.DBManagerObj.PopulateCollection( _objPropertyTypes," WHERE ID NOT IN ('0','1','2') And IsStandard=true",false);
            
            _objSiteComponents = new BELLATORSiteComponents();
            _bellatorApp.DBManagerObj.PopulateCollection(_objSiteComponents, false);
            
            _bellatorSearchCriterias= new BELLATORSearchCriterias();
            // Search criteria with Source 'DA' or no source, then narrowed by
            // FilterForUserByUserID; Load binds the query combo to this list.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriterias, " WHERE (Source = 'DA' OR  Source is null) ",false,true);
            _bellatorSearchCriterias = _bellatorSearchCriterias.FilterForUserByUserID();


            // Fills the ID lookup that cmbQueryList_SelectedIndexChanged uses to put components
            // back into the list.
            for (int i = 0; i < this._objSiteComponents.Count; i++)
            {

                _AllComponents.Add(_objSiteComponents[i].SiteComponentID, _objSiteComponents[i]);
            }

            _bellatorPropertyTypesforUserDefinedArrays = new BELLATORPropertyTypes();
            // User-defined arrays are the property types with IsStandard false and IsDataArray
            // true.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorPropertyTypesforUserDefinedArrays, " where IsStandard=false and IsDataArray=true", false);
        }

        /// <summary>
        /// Binds the standard data-array grid. Only the IsSelected column can be edited, so ticking
        /// a row raises RecordValueChanged, which rebuilds the selection lists.
        /// </summary>
        private void BindGridGroupedProperties()
        {
            Hashtable gridAttrColMapping = new Hashtable();
            Hashtable gridAttrColHabit = new Hashtable();
            this.gridGroupedProperties.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridGroupedProperties);
            
            // Keys of this table name the columns passed to InitializeGridColumns; the values are
            // not used.
            gridAttrColHabit.Add("IsSelected", null);
            gridAttrColHabit.Add("PropertyType", null);

            // The field itself is replaced by the filtered list, so ReBindQualifierGrid,
            // PrepareQuery and the header checkbox all work on data-array types only.
            _objPropertyTypes = _objPropertyTypes.FilterPropertyTypesByDataArray(true);
            
            SyncGridUtilities.InitializeGridColumns(gridGroupedProperties, _objPropertyTypes.ItemType, null, true, gridAttrColHabit);
            
            // Width table keyed by column mapping name, applied by InitializeGridColumnsWidth.
            gridAttrColMapping.Add("IsSelected", 16);
            gridAttrColMapping.Add("PropertyType", 80);
            
            SyncGridUtilities.InitializeGridColumnsWidth(gridGroupedProperties, gridAttrColMapping);
            gridGroupedProperties.DataSource = _objPropertyTypes;
            gridGroupedProperties.TableDescriptor.AllowNew = false;
            gridGroupedProperties.TableDescriptor.AllowRemove = false;
            gridGroupedProperties.TableDescriptor.AllowEdit = true;


            // Every column except the checkbox is made read-only, so the selection flag is the
            // only value the user can change.
            foreach (GridColumnDescriptor col in gridGroupedProperties.TableDescriptor.Columns)
            {
                if (col.MappingName != "IsSelected")
                    col.ReadOnly = true;
            }
            // The grid fills in {RecordCount} itself, giving a caption such as "<arrays text> 12
            // <items text>".
            gridGroupedProperties.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DATA_ARRYAS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            gridGroupedProperties.ResumeLayout(false);
            Syncfusion.Grouping.Engine engine = gridGroupedProperties.Engine;
            engine.SourceListSet.Add("ParentTable", _objPropertyTypes);
            // The sort guard and the MouseUp forwarder are shared with the plant-items grid;
            // QueryCellStyleInfo and SaveCellText add the select-all checkbox to the header.
            this.gridGroupedProperties.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(this.gridGroupedProperties_TableControlQueryAllowSortColumn);
            this.gridGroupedProperties.TableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TableControl_MouseUp);
            this.gridGroupedProperties.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridGroupedProperties_QueryCellStyleInfo);
            this.gridGroupedProperties.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridGroupedProperties_SaveCellText);
        }

        /// <summary>
        /// Binds the plant-items grid, sorted by Name, with a filter bar and lookup columns
        /// resolved through foreign-key collections.
        /// </summary>
        private void BindGridPlantItems()
        {
            Hashtable gridAttrColMapping = new Hashtable();
            Hashtable gridAttrColHabit = new Hashtable();
            this.gridPlantItems.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridPlantItems);
            
            gridAttrColHabit.Add("IsSelected", null);
            gridAttrColHabit.Add("Name", null);
            gridAttrColHabit.Add("MasterComponentType", null);
            
            // Sorting by Name is set before the columns and data source, so the items appear in
            // name order as soon as they are bound.
            int intSortIndex = this.gridPlantItems.TableDescriptor.SortedColumns.Add("Name");

            // Foreign key collections for the lookup columns.
            Dictionary<string, SymForeignKeyFieldAttribute> DictForeign;
            Dictionary<string, SymChildDataAttribute> DictChild;
            // Reads the foreign-key attributes of the component type. For each one, an empty
            // collection of the attribute's CollectionType is created, filled from the database
            // and stored under the attribute name, so lookup columns such as
            // MasterComponentType_ComponentName can show names instead of IDs.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_objSiteComponents.ItemType, out DictForeign, out DictChild);
            Hashtable foreigns = new Hashtable();
            foreach (object key in DictForeign.Keys)
            {
                string attName = (string)key;
                SymForeignKeyFieldAttribute foreignAtt = DictForeign[attName];
                object foreignObj = Activator.CreateInstance(foreignAtt.CollectionType);
                _bellatorApp.DBManagerObj.PopulateCollection(foreignObj, false);
                foreigns.Add(attName, foreignObj);
            }

            SyncGridUtilities.InitializeGridColumns(gridPlantItems, this._objSiteComponents.ItemType, null, true, gridAttrColHabit, foreigns);
           
            
            gridAttrColMapping.Add("IsSelected", 5);
            gridAttrColMapping.Add("Name", 30);
            // The lookup column is sized by its generated name, which joins the key column name
            // and the displayed field with an underscore.
            gridAttrColMapping.Add("MasterComponentType_ComponentName", 60);
            
            SyncGridUtilities.InitializeGridColumnsWidth(gridPlantItems, gridAttrColMapping);
            gridPlantItems.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            gridPlantItems.TableDescriptor.AllowEdit = true;
            gridPlantItems.TableDescriptor.AllowNew = false;
            gridPlantItems.TableDescriptor.AllowRemove = false;

            gridPlantItems.TopLevelGroupOptions.ShowFilterBar = true;
            gridPlantItems.TableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Show;
            
            foreach (GridColumnDescriptor col in gridPlantItems.TableDescriptor.Columns)
            {
                if (col.MappingName != "IsSelected")
                    col.ReadOnly = true;
            }

            gridPlantItems.DataSource = _objSiteComponents;
            gridPlantItems.ResumeLayout(false);

            Syncfusion.Grouping.Engine engine = gridPlantItems.Engine;
            engine.SourceListSet.Add("ParentTable", _objSiteComponents);

            // Reuses the grouped-properties sort guard, so the IsSelected column cannot be sorted
            // here either.
            this.gridPlantItems.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(this.gridGroupedProperties_TableControlQueryAllowSortColumn);
            this.gridPlantItems.TableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TableControl_MouseUp);
            this.gridPlantItems.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridPlantItems_QueryCellStyleInfo);
            this.gridPlantItems.SaveCellText+=new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(gridPlantItems_SaveCellText);

        }

        /// <summary>
        /// Binds the user-defined arrays grid. It gets no header checkbox, sort guard or MouseUp
        /// forwarder; its RecordValueChanged handler is wired in InitializeComponent.
        /// </summary>
        private void BindGridUserDefinedArrays()
        {
            Hashtable gridAttrColMapping = new Hashtable();
            Hashtable gridAttrColHabit = new Hashtable();
            this.gridUserDefinedArrays.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridUserDefinedArrays);

            gridAttrColHabit.Add("IsSelected", null);
            gridAttrColHabit.Add("PropertyType", null);
            gridAttrColHabit.Add("Description", null);

            SyncGridUtilities.InitializeGridColumns(gridUserDefinedArrays, _bellatorPropertyTypesforUserDefinedArrays.ItemType, null, true, gridAttrColHabit);

            gridAttrColMapping.Add("IsSelected", 16);
            gridAttrColMapping.Add("PropertyType", 80);
            gridAttrColMapping.Add("Description", 80);
            SyncGridUtilities.InitializeGridColumnsWidth(gridUserDefinedArrays, gridAttrColMapping);
            gridUserDefinedArrays.DataSource = _bellatorPropertyTypesforUserDefinedArrays;
            gridUserDefinedArrays.TableDescriptor.AllowNew = false;
            gridUserDefinedArrays.TableDescriptor.AllowRemove = false;
            gridUserDefinedArrays.TableDescriptor.AllowEdit = true;


            foreach (GridColumnDescriptor col in gridUserDefinedArrays.TableDescriptor.Columns)
            {
                if (col.MappingName != "IsSelected")
                    col.ReadOnly = true;
            }
            gridUserDefinedArrays.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_USER_DEFINED_DATA_ARRAYS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            gridUserDefinedArrays.ResumeLayout(false);
            Syncfusion.Grouping.Engine engine = gridUserDefinedArrays.Engine;
            engine.SourceListSet.Add("ParentTable", this._bellatorPropertyTypesforUserDefinedArrays);
        }
        #endregion

        #region GridEvents

        /// <summary>
        /// Any edited record, in practice a changed tick, rebuilds both the selected-type list and
        /// the plant-item list.
        /// </summary>
        void gridGroupedProperties_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
            CheckUncheckGroupProps();

        }
        /// <summary>
        /// The two steps are independent: one rebuilds _bellatorPropertyTypes, the other rebuilds
        /// the plant-item list from the same IsSelected flags.
        /// </summary>
        private void CheckUncheckGroupProps()
        {               
            ReBindQualifierGrid();
            bindSiteComponentsOnCheckChanged();
        }
    
        /// <summary>
        /// Clears the shared list in place and refills it with the ticked types, standard first and
        /// user-defined second, skipping repeated IDs. Example: standard A and B plus user-defined
        /// B ticked gives [A, B], where B is the standard instance.
        /// </summary>
        private void ReBindQualifierGrid()
        {
            _bellatorPropertyTypes.Clear();
            ArrayList arrChkPrptyID = new ArrayList();
            
            foreach (BELLATORPropertyType objPropertyType in _objPropertyTypes)
            {
                if (objPropertyType.IsSelected)
                {
                    string GrpId = (object)objPropertyType.ID == null ? "" : objPropertyType.ID.ToString(SymConverter.Culture);
                    if (!arrChkPrptyID.Contains(objPropertyType.ID))
                    {
                        arrChkPrptyID.Add(objPropertyType.ID);
                        _bellatorPropertyTypes.Add(objPropertyType);
                    }
                }
                
            }
            foreach (BELLATORPropertyType udaObjPropertyType in _bellatorPropertyTypesforUserDefinedArrays)
            {
                if (udaObjPropertyType.IsSelected)
                { 
                    string GrpId = (object)udaObjPropertyType.ID == null ? "" : udaObjPropertyType.ID.ToString(SymConverter.Culture);

                    if (!arrChkPrptyID.Contains(udaObjPropertyType.ID))
                    {
                        arrChkPrptyID.Add(udaObjPropertyType.ID);
                        _bellatorPropertyTypes.Add(udaObjPropertyType);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the chosen saved query to the three grids, or clears every tick when the entry
        /// with ID "0" is chosen.
        /// </summary>
        private void cmbQueryList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Swallows the one change event raised while SaveQuery rebinds the combo, then re-arms
            // the handler.
            if (!bFlag)
            {
                bFlag = true;
                return;
            }

            BELLATORSearchCriteria objSearchCriterias = this.cmbQueryList.SelectedItem as BELLATORSearchCriteria;


            // All three lists are refreshed before the stored ticks are applied on top of them.
            _objSiteComponents.RefreshCollection();
            _objPropertyTypes.RefreshCollection();
            _bellatorPropertyTypesforUserDefinedArrays.RefreshCollection();

            if (!objSearchCriterias.ID.Equals("0"))
            {
                // Restricts the item and property-type tables, loaded on Load, to the rows of this
                // query.
                _SearchCriteriaItems.ItemFilter = "SearchCriteriaID = '" + objSearchCriterias.ID + "'";

                _SearchCriteriaPropertyTypes.ItemFilter = "SearchCriteriaID = '" + objSearchCriterias.ID + "'";

                foreach (BELLATORSearchCriteriaItem objSearchItemCriteria in _SearchCriteriaItems)
                {
                    // A stored item that is still listed is ticked and its stored display units
                    // are copied onto the model's component properties. An item that is not listed
                    // but is known in _AllComponents is added back without a tick.
                    BELLATORSiteComponent objSelectedComponent = _objSiteComponents.GetSiteComponentByID(objSearchItemCriteria.ItemID);

                    if (objSelectedComponent != null)
                    {
                        objSelectedComponent.IsSelected = true;
                        BELLATORSearchCriteriaItemProperties objItemProName = new BELLATORSearchCriteriaItemProperties();
                        // Single quotes in the ID are doubled before it is placed inside the
                        // quoted where clause.
                        string itemID = objSelectedComponent.SiteComponentID == null ? null : objSelectedComponent.SiteComponentID.Replace("'", "''");
                        _bellatorApp.DBManagerObj.PopulateCollection(objItemProName, " where ItemID = '" + itemID + "'", false, true);
                        foreach (BELLATORSearchCriteriaItemProperty objSearchPtyCriteria in objItemProName)
                        {
                            BELLATORSiteComponentProperty objSelectedComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(objSearchPtyCriteria.ItemPropertyID);
                            if (objSelectedComponentProperty != null)
                            {
                                objSelectedComponentProperty.UIUomID = objSearchPtyCriteria.UIUomID;
                            }
                        }
                    }
                    else
                    {
                        if (_AllComponents[objSearchItemCriteria.ItemID] != null)
                        {
                            _objSiteComponents.Add(_AllComponents[objSearchItemCriteria.ItemID] as BELLATORSiteComponent);
                        }
                    }

                }
                // Ticks every standard type whose ID matches a stored property type; the next loop
                // does the same for the user-defined arrays.
                foreach (BELLATORSearchCriteriaPropertyType objSearchPtyTypeCriteria in _SearchCriteriaPropertyTypes)
                {
                    foreach (BELLATORPropertyType objSelectedComponentPropertyType in _objPropertyTypes)
                    {
                        if (objSearchPtyTypeCriteria.PropertyType == objSelectedComponentPropertyType.ID)
                        {
                            objSelectedComponentPropertyType.IsSelected = true;
                        }
                    }
                }
                foreach (BELLATORSearchCriteriaPropertyType objSearchPtyTypeCriteria in _SearchCriteriaPropertyTypes)
                {
                    foreach (BELLATORPropertyType objSelectedComponentPropertyType in _bellatorPropertyTypesforUserDefinedArrays)
                    {
                        if (objSearchPtyTypeCriteria.PropertyType == objSelectedComponentPropertyType.ID)
                        {
                            objSelectedComponentPropertyType.IsSelected = true;
                        }
                    }
                }
                // _bellatorPropertyTypes has to be rebuilt from the new IsSelected flags, because
                // Execute and Transpose read only that list.
                ReBindQualifierGrid();
            }
            else
            {
                foreach (BELLATORPropertyType objSelectedComponentPropertyType in _objPropertyTypes)
                {

                    objSelectedComponentPropertyType.IsSelected = false;
                }
                foreach (BELLATORPropertyType objSelectedComponentPropertyType in _bellatorPropertyTypesforUserDefinedArrays)
                {

                    objSelectedComponentPropertyType.IsSelected = false;
                }
                foreach (BELLATORSiteComponent objSiteCompSaved in _objSiteComponents)
                {
                    objSiteCompSaved.IsSelected = false;
                }
                ReBindQualifierGrid();
            }
            // The grids are repainted to show the changed flags, and the view counts as unchanged
            // because it now matches the chosen query.
            gridGroupedProperties.Refresh();            
            gridPlantItems.Refresh();
            gridUserDefinedArrays.Refresh();
            IsChanged = false;
        }

        /// <summary>
        /// Builds a GroupSearchCriteria from the current ticks and assigns it to the result view,
        /// which must already exist. A null ID leaves the new criteria's ID at its default;
        /// SaveQuery passes the ID of a query being replaced so the saved query keeps it.
        /// </summary>
        public void PrepareQuery(string searchQueryID)
        {

            GroupSearchCriteria objSearchQuery = new GroupSearchCriteria();
            BELLATORSearchCriteria Searchquery = new BELLATORSearchCriteria();
            if (searchQueryID != null)
                Searchquery.ID = searchQueryID;

            Searchquery.Source = "DA";
            string Stemplateclass = "";
            // The controller class name is stored with the query as a string.
            Stemplateclass = "Valnoria.LightRidge.PEAdvisor.GroupProperties.GridDataArrayViewController";
            Searchquery.TemplateClass = Stemplateclass;
           
            BELLATORSearchCriteriaPropertyTypes ComponentPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();

            // Ticked standard and then ticked user-defined property types become rows linked to
            // the query ID; these rows get no Source, while item rows get "DA".
            foreach (BELLATORPropertyType objComponentPropertyType in _objPropertyTypes)
            {
                BaseObject baseobj = objComponentPropertyType;
                if (baseobj.IsSelected)
                {
                    BELLATORSearchCriteriaPropertyType searchPropertyType = new BELLATORSearchCriteriaPropertyType();
                    searchPropertyType.SearchCriteriaID = Searchquery.ID;
                    searchPropertyType.PropertyType = objComponentPropertyType.ID;
                    ComponentPropertyTypes.Add(searchPropertyType);
                }

            }

            foreach (BELLATORPropertyType objComponentPropertyType in _bellatorPropertyTypesforUserDefinedArrays)
            {
                BaseObject baseobj = objComponentPropertyType;
                if (baseobj.IsSelected)
                {
                    BELLATORSearchCriteriaPropertyType searchPropertyType = new BELLATORSearchCriteriaPropertyType();
                    searchPropertyType.SearchCriteriaID = Searchquery.ID;
                    searchPropertyType.PropertyType = objComponentPropertyType.ID;
                    ComponentPropertyTypes.Add(searchPropertyType);
                }

            }


            BELLATORSearchCriteriaItems SiteComponents = new BELLATORSearchCriteriaItems();
            BELLATORSearchCriteriaItemProperties ItemProperties = new BELLATORSearchCriteriaItemProperties();
            // Reads the current plant list, which after a check change holds clones, so the stored
            // item IDs are those of the visible rows.
            foreach (BELLATORSiteComponent objSiteComponent in _objSiteComponents)
            {
                BaseObject baseobj = objSiteComponent;
                if (baseobj.IsSelected)
                {
                    BELLATORSearchCriteriaItem searchItem = new BELLATORSearchCriteriaItem();
                    searchItem.SearchCriteriaID = Searchquery.ID;
                    searchItem.ItemID = objSiteComponent.SiteComponentID;
                    searchItem.Source = "DA";
                    SiteComponents.Add(searchItem);
                }

            }
            objSearchQuery.SearchQuery = Searchquery;
            objSearchQuery.SearchCriteriaItems = SiteComponents;
            objSearchQuery.SearchCriteriaPropTypes = ComponentPropertyTypes;
            gridView.SearchQuery = objSearchQuery;
        }

        /// <summary>
        /// Registers this form's lookup table again, because another form may have replaced the
        /// static data source meanwhile.
        /// </summary>
        private void GroupedPlantPropertiesView_Activated(object sender, System.EventArgs e)
        {
            BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
            BELLATORFormulaDataStore.ModeFlag = true;
        }


        #endregion

        private void gridOutputModes_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the result view in step with the project modes whenever they change.
        /// </summary>
        private void ProjectModes_ModesChanged(object sender, EventArgs e)
        {
            if (gridView != null)
                gridView.HideModes();
        }

        private void GroupedPlantPropertiesView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Form frm = sender as Form;

            // Lets the user deal with an unsaved view before the form closes, based on IsChanged.
            GridCheckForViewChanges.CheckForViewChanges(IsChanged, null, gridView, frm, null,null,false, 
                null,null,null,null,false);
            // A new delegate for the same instance and method compares equal, so this removes the
            // subscription made in the constructor.
            BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
            this.IsChanged = false;
            BPropertyValChanged = false;
        }

        /// <summary>
        /// Clears sorting in the plant-items and grouped-properties grids and, when a result view
        /// exists, in the view as well.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(gridPlantItems);
            SyncGridUtilities.ClearSort(gridGroupedProperties);

            if (gridView != null)
            {
                gridView.ClearSort();
            }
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

        public void PrintPreview()
        {
            if (gridView != null)
                gridView.PrintPreview();
        }

        /// <summary>
        /// Both windows are created along with the form and refilled with new data on each Execute.
        /// </summary>
        ResultPropertiesWindow _rsProperties = new ResultPropertiesWindow();
        ResultPropertiesWindow _rsComponents = new ResultPropertiesWindow();
        /// <summary>
        /// Value shown by the select-all checkbox in the grouped-properties header;
        /// siteCompCheckBoxValue does the same for the plant-items header.
        /// </summary>
        bool CheckBoxValue = false;
        bool siteCompCheckBoxValue = false;

        /// <summary>
        /// The window is only shown here; its contents are set by Execute.
        /// </summary>
        public void ShowPropertyList()
        {
            if (_rsProperties != null)
            {
                _rsProperties.IsWindowOpen = true;
                _rsProperties.Show();
            }
        }

        public bool SupportsResultsFilter()
        {
            return true;
        }

        public void ShowComponentList()
        {
            if (_rsComponents != null)
            {
                _rsComponents.IsWindowOpen = true;
                _rsComponents.Show();
            }
        }

        /// <summary>
        /// Switches the application's dirty-data check back on, since the constructor turned it
        /// off.
        /// </summary>
        private void GroupedPlantPropertiesView_Closed(object sender, EventArgs e)
        {
            _bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck = true;
        }

        /// <summary>
        /// Blocks sorting on the checkbox column, whose header doubles as the select-all checkbox.
        /// </summary>
        private void gridGroupedProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
        {
            if (e.Column.Name == "IsSelected")
            {
                e.AllowSort = false;
            }

        }

        /// <summary>
        /// When a mouse-up lands on a header checkbox cell and the hit-tested mouse controller is
        /// the one named "DragGroupHeader", the event is passed straight to that cell's renderer,
        /// so the header checkbox gets the mouse-up.
        /// </summary>
        private void TableControl_MouseUp(object sender, MouseEventArgs e)
        {
            //Code for CheckBox Header       
            int hitRow, hitCol;
            GridTableControl tableControl = sender as GridTableControl;
            tableControl.PointToRowCol(new Point(e.X, e.Y), out hitRow, out hitCol);
            GridTableCellStyleInfo hitStyleInfo = tableControl.Model[hitRow, hitCol];
            IMouseController mouseController;
            tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mouseController);
            if (mouseController != null && mouseController.Name == "DragGroupHeader")
            {
                if (hitStyleInfo.CellType == "CheckBox")
                {
                    tableControl.GetCellRenderer(hitRow, hitCol).RaiseMouseUp(hitRow, hitCol, e);
                }
            }
        }



        //Cell Model Property
        private void gridGroupedProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            // Column and top-left header cells get a tooltip from the key "SID_" + header text +
            // "_DESC", for example "SID_PropertyType_DESC". A lookup failure is shown in a message
            // box instead of stopping the styling.
            try
            {
            if (e.TableCellIdentity.TableCellType == GridTableCellType.TopLeftHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell)
            {
                string strheader = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                e.Style.CellTipText = strheader;

            }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            // The header cell one column right of the index returned for IsSelected becomes an
            // editable checkbox showing CheckBoxValue. For example, a returned col of 1 styles the
            // header at ColIndex 2.
            if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = this.CheckBoxValue;
                e.Style.CellValueType = typeof(System.Boolean);
                e.Style.Enabled = true;
            }
            // Marked handled for every cell, not only the checkbox header.
            e.Handled = true;
        }


        // for CheckBox event Handler
        private void gridGroupedProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            // A header checkbox edit ticks or clears every data-array type, then rebuilds the
            // dependent lists. Boolean.Parse accepts "True" or "False" in any case and throws on
            // any other text.
            GridTableCellStyleInfo cellStyleInfo = (GridTableCellStyleInfo)e.Style;
            if (cellStyleInfo.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
            {
                this.CheckBoxValue = Boolean.Parse(e.Text);
                foreach (BELLATORPropertyType objPropertyType in _objPropertyTypes)
                {
                   
                    
                    if (objPropertyType != null)
                        objPropertyType.IsSelected = CheckBoxValue;
                }
                this.gridGroupedProperties.Refresh();

                CheckUncheckGroupProps();                       
                e.Handled = true;
            }
        }

     
        // for CheckBox event Handler
        private void gridPlantItems_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.TopLeftHeaderCell || e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell)
                {
                    string strheader = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = strheader;

                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = this.siteCompCheckBoxValue;
                e.Style.CellValueType = typeof(System.Boolean);
                e.Style.Enabled = true;
            }
            e.Handled = true;
        }

        // for CheckBox event Handler
        private void gridPlantItems_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            GridTableCellStyleInfo cellStyleInfo = (GridTableCellStyleInfo)e.Style;
            if (cellStyleInfo.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
            {

                this.siteCompCheckBoxValue = Boolean.Parse(e.Text);
                foreach (BELLATORSiteComponent objPropertyType in _objSiteComponents)
                {


                    if (objPropertyType != null)
                        objPropertyType.IsSelected = siteCompCheckBoxValue;
                }
                this.gridPlantItems.Refresh();

                e.Handled = true;
            }
        }


        public void LeftColMovement()
        {
            if (gridView != null)
                gridView.LeftColMovement();
        }

        public void RightColMovement()
        {
            if (gridView != null)
                gridView.RightColMovement();
        }

        /// <summary>
        /// A new print object is created for each call, so page settings are not kept on this form.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint print = new GridGroupingPrint();
            print.PageSetUp();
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

        /// <summary>
        /// Ticks in the user-defined grid lead to the same rebuild as ticks in the standard grid.
        /// </summary>
        private void gridUserDefinedArrays_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            CheckUncheckGroupProps();
        }

        public void OpenCompositeView() { }
        public void TransposeView() { }
        public void OpenQuery() { }
        public void OpenView() { }

        public bool SupportsCompositeView() { return false; }

        public bool PerformDirtyChk
        {
            get { return true; }
        }

        /// <summary>
        /// Only offered when a result view exists; the measurement system picked in the dialog is
        /// passed to it on OK.
        /// </summary>
        public void ChangeUOMSet()
        {
            if (gridView != null)
            {
                ChangeUOMSetDefinitionForm frm = new ChangeUOMSetDefinitionForm();

                DialogResult dgResult = frm.ShowDialog();
                if (dgResult == DialogResult.OK)
                {                    
                    gridView.ChangeUOMSet(frm.MeasSysID);
                }
            }
        }

        public bool SupportsChangeUOMSet()
        {
            return true;
        }


        /// <summary>
        /// Widens the drop-down to fit the longest query name, never narrowing it. Example: with a
        /// width of 192, a longest name measuring 230 and more items than MaxDropDownItems, the
        /// width becomes 230 plus the system scrollbar width.
        /// </summary>
        private void cmbQueryList_DropDown(object sender, System.EventArgs e)
        {
            ComboBox queryCombo = (ComboBox)sender;

            // Calculate the necessary width needed for the longest search name     
            int longestEntryWidth = queryCombo.DropDownWidth;
            Graphics g = queryCombo.CreateGraphics();

            // Get the applicable font and scrollbar size
            Font queryComboFont = queryCombo.Font;
            int vertScrollBarWidth =
                (queryCombo.Items.Count > queryCombo.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            // Check each item and expand the width if necessary
            int newWidth;
            // Items come from the bound search criteria list, so each one can be cast to
            // BELLATORSearchCriteria.
            foreach (BELLATORSearchCriteria s in ((ComboBox)sender).Items)
            {
                string queryName = s.Name;
                newWidth = (int)g.MeasureString(queryName, queryComboFont).Width + vertScrollBarWidth;
                if (longestEntryWidth < newWidth)
                {
                    longestEntryWidth = newWidth;
                }
            }

            // Adjust dropdown width if the longest entry is longer
            queryCombo.DropDownWidth = longestEntryWidth;

        }

        /// <summary>
        /// Nothing in this class sets isOpen, so every auto-hide animation start runs
        /// GetControlText again.
        /// </summary>
        bool isOpen = false;

        private void dockingManager1_AutoHideAnimationStart(object sender,
          Syncfusion.Windows.Forms.Tools.AutoHideAnimationEventArgs arg)
        {
            if (!isOpen)
            {
                InternationalizationUtils.GetControlText(this, components.Components);
            }
        }

        /// <summary>
        /// Rebuilds the result view from the current ticks and switches between the transposed and
        /// the normal controller on each click. Unlike Execute, no mode, item or count checks run,
        /// IsChanged is left as it was, and the result windows keep their old contents.
        /// </summary>
        private void btnTranspose_Click(object sender, System.EventArgs e)
        {
            BELLATORSiteComponents allBellatorSiteComps = BELLATORModel.SiteComponentsObj;
            BELLATORSiteComponents bellatorSiteComps = new BELLATORSiteComponents();
            foreach (BELLATORSiteComponent objSC in this._objSiteComponents)
            {
                if (objSC.IsSelected)
                {
                    // The grid rows may be clones, so the matching model instance is looked up by
                    // ID and passed on instead.
                    BELLATORSiteComponent bellatorSiteComp = allBellatorSiteComps.GetSiteComponentByID(objSC.SiteComponentID);
                    bellatorSiteComps.Add(bellatorSiteComp);
                }
            }
            BELLATORPropertyTypes bellatorPropTypes = new BELLATORPropertyTypes();
            foreach (BELLATORPropertyType objPptyType in this._bellatorPropertyTypes)
            {
                if (objPptyType.IsSelected)
                {
                    bellatorPropTypes.Add(objPptyType);
                }
            }
            // Switches between the two layouts; Execute always starts from the normal one.
            if (!transposeFlag)
                transposeFlag = true;
            else
                transposeFlag = false;

            if (gridView != null)
            {
                // Bindings and the reconnect subscription of the previous view are released before
                // it is replaced.
                gridView.ClearAllBindings();
                gridView.UnSubscribeReconnectCompleted();
            }

            if (transposeFlag)
                gridView = new GridDataArrayTransposeViewController();
            else
              gridView = new GridDataArrayViewController();


            // LoadPanel receives property types first and site components second, the same order
            // Execute uses.
            ArrayList collection = new ArrayList();
            collection.Add(bellatorPropTypes);
            collection.Add(bellatorSiteComps);
            
            gridView.LoadPanel(collection, null);
            ArrayList pnlCollection;
            pnlCollection = gridView.GetPanelCollection();

            // The container is only emptied when the new view returns panels, so an empty result
            // leaves the old panels on screen.
            if (pnlCollection != null && pnlCollection.Count > 0)
            {
                this.pnlGridContainer.Controls.Clear();
                this.SetPanel(pnlCollection);
                gridView.HideModes();

                if (dockingManager1 != null)
                {
                    dockingManager1.HideAutoHiddenControl();
                    // Pads the output by the dock tab height so the tab of the hidden criteria
                    // panel does not cover the results.
                    this.pnlGroupedPropertiesOutput.DockPadding.Left = dockingManager1.DockTabHeight;
                }

                this._objSiteComponents.RefreshCollection();
                bellatorSiteComps.RefreshCollection();

                // The results filter bar is shown once a view exists; Load hides it.
                Bar barFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
                this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(barFilter, true);
            }
        }

        #region Event Handler

        /// <summary>
        /// Checks the selection, builds a normal (not transposed) view from it, and fills the
        /// result property and component windows. Every path, including the early validation
        /// returns, ends in the finally block that closes the progress indicator.
        /// </summary>
        private void btnExecute_Click(object sender, System.EventArgs e)
        {
             try
            {
            transposeFlag = false;
            int modeCount = 0;
            BELLATORSiteComponents bellatorSiteComps = new BELLATORSiteComponents();
            BELLATORSiteComponents allBellatorSiteComps = BELLATORModel.SiteComponentsObj;
            BELLATORLookUpQualifiers lrrlrrLookUpQualifiers = new BELLATORLookUpQualifiers();
            // At least one project mode must have ViewSelection set, and at least one plant item
            // must be ticked.
            foreach (BELLATORMode objMode in BELLATORModel.ProjectModes)
            {
                if (objMode.ViewSelection) modeCount++;
            }
            //Validate if atleast one mode and one plant item is selected
            if (modeCount == 0)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_MODENOTSPECIFIED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            foreach (BELLATORSiteComponent objSC in this._objSiteComponents)
            {
                if (objSC.IsSelected)
                {
                    BELLATORSiteComponent bellatorSiteComp = allBellatorSiteComps.GetSiteComponentByID(objSC.SiteComponentID);
                    bellatorSiteComps.Add(bellatorSiteComp);
                }
            }
            if (bellatorSiteComps.Count == 0)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PLANTITEMNOTSPECIFIED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);

                return;
            }

            // The old panels and the old view's bindings are removed before the property-type
            // count is checked.
            this.pnlGridContainer.Controls.Clear();

            if (gridView != null)
            {
                gridView.ClearAllBindings();
                gridView.UnSubscribeReconnectCompleted();
            }
            ArrayList collection = new ArrayList();
            BELLATORPropertyTypes bellatorPropertyTypes = new BELLATORPropertyTypes();
            foreach (BELLATORPropertyType objPrprTyp in this._bellatorPropertyTypes)
            {
                if (objPrprTyp.IsSelected)
                {
                    bellatorPropertyTypes.Add(objPrprTyp);
                }
            }
            // More than five ticked property types stops the run with a message: six stops, five
            // goes ahead.
            if (bellatorPropertyTypes.Count >5)
            { MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NERROW_DOWN_SEARCH", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop); return; }
                 
                BELLATORWaitWindowUtility.ShowPogressIndicator(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(""));
            collection.Add(bellatorPropertyTypes);
            collection.Add(bellatorSiteComps);

            gridView = new GridDataArrayViewController();

            gridView.LoadPanel(collection, null);
            // The result properties window lists the properties of the chosen items and types; the
            // records it leaves unticked are hidden in the new view.
            BELLATORResultProperties objSelectedAtrrinbutes = SearchRetrievalUtility.ShowGroupedPropertiesWindow(bellatorSiteComps, bellatorPropertyTypes, typeof(GroupedPlantDataArrayView));
            _rsProperties.PropertyCollection = objSelectedAtrrinbutes;
            _rsProperties.Text = "Result Properties Window";
            _rsProperties.BindGrid();
            _rsProperties.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsProperties_SelectedProperties);
            _rsProperties.Owner = this;

            // The components window is filled the same way, and its unticked records are hidden in
            // the view.
            BELLATORResultProperties objSelectedcomponents = SearchRetrievalUtility.ShowComponents(bellatorSiteComps, null);// Displaying Component list
            _rsComponents.PropertyCollection = objSelectedcomponents;
            _rsComponents.Text = "Result Components Window";
            _rsComponents.BindGrid();
            _rsComponents.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
            _rsComponents.Owner = this;
            gridView.HideProperties(_rsProperties.UnSelectedRecords);
            gridView.HideComponents(_rsComponents.UnSelectedRecords);

            ArrayList pnlCollection;
            pnlCollection = gridView.GetPanelCollection();

                // When the view returns no panels, the query counts as invalid and IsChanged is
                // left as it was.
                if (pnlCollection != null && pnlCollection.Count > 0)
                {
                    SetPanel(pnlCollection);
                    gridView.HideModes();

                    if (dockingManager1 != null)
                    {
                        dockingManager1.HideAutoHiddenControl();
                        this.pnlGroupedPropertiesOutput.DockPadding.Left = dockingManager1.DockTabHeight;
                    }

                    this._objSiteComponents.RefreshCollection();
                    bellatorSiteComps.RefreshCollection();

                    Bar barFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
                    this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(barFilter, true);
                }
                else
                {
                    MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_INVALID_QUERY", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                          
            // Marks the view as unsaved, so closing asks about it through CheckForViewChanges.
            IsChanged = true;
            }
            catch (System.Exception ex)
            {
                // Failures are only logged; the user sees no message, and the finally block still
                // closes the progress indicator.
                Logger.LogMessage(typeof(GroupedPlantDataArrayView), "ExecuteClick: " + ex, Logger.Level.Error);

            }

            finally
            {
                BELLATORWaitWindowUtility.EndProgressIndicator();
            }
        }

        /// <summary>
        /// Divides the container height evenly and adds the panels in reverse order with a
        /// top-docked splitter between each pair. Example: height 600 with 3 panels gives 200 each,
        /// added as p2, splitter, p1, splitter, p0, and Controls[0], here p2, is then set to fill.
        /// Callers pass a non-empty list; an empty one would divide by zero.
        /// </summary>
        private void SetPanel(ArrayList pnlCollection)
        {
            int intWidth = this.pnlGridContainer.Height / pnlCollection.Count;

            int i = 0;
            for (int j = (pnlCollection.Count - 1); j >= 0; j--)
            {
                Panel pnl = pnlCollection[j] as Panel;
                pnl.Height = intWidth;
                this.pnlGridContainer.Controls.Add(pnl);
                if (i < (pnlCollection.Count - 1))
                {
                    Splitter src = new Splitter();
                    src.Dock = DockStyle.Top;
                    this.pnlGridContainer.Controls.Add(src);
                    i++;
                }
            }

            if (this.pnlGridContainer.Controls.Count > 0)
                this.pnlGridContainer.Controls[0].Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Counts panels as half the container's controls, takes the output height minus the
        /// horizontal scrollbar height and shares it out. Example: 6 controls make 3 panels, and
        /// 621 minus a 17-pixel scrollbar gives 604, so each panel gets 201.
        /// </summary>
        private void SetPanelHeight()
        {
            int panelCount = pnlGridContainer.Controls.Count / 2;//No of subpanels created

            if ( panelCount != 0)
            {
                int panelHeight =  pnlGroupedPropertiesOutput.Height - SystemInformation.HorizontalScrollBarHeight; //Get the Panel Height
                int outputpnlHeight = panelHeight / panelCount;

                foreach (Control ctrl in pnlGridContainer.Controls)
                {
                    if (ctrl.GetType() == typeof(Panel))
                    {
                        ctrl.Height = outputpnlHeight;
                    }
                }
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The result properties window reports the records left unticked, and the view hides them.
        /// </summary>
        void _rsProperties_SelectedProperties(System.Collections.ArrayList arrayUnSelectedRecords)
        {
            gridView.HideProperties(arrayUnSelectedRecords);
            
        }
        /// <summary>
        /// Same for the components window: the unticked components are hidden in the view.
        /// </summary>
        void _rsComponents_SelectedProperties(System.Collections.ArrayList arrayUnSelectedRecords)
        {
            gridView.HideComponents(arrayUnSelectedRecords);

        }

        #endregion



        #region Functionalities

        /// <summary>
        /// Loads the search tables used when a query is chosen. The combo is bound to the criteria
        /// list loaded by InitDataSource and starts on the entry with ID "0", when one exists.
        /// </summary>
        private void GroupedPlantPropertiesView_Load(object sender, System.EventArgs e)
        {
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriterias, " WHERE (Source = 'DA' OR  Source is null) ", false, true);
            _SearchCriterias = _SearchCriterias.FilterForUserByUserID();
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchModes, " WHERE (Source = 'DA' OR  Source is null) ", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItems, " WHERE (Source = 'DA' OR  Source is null) ", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaPropertyTypes, "", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaQualifiers, "", false, true);
            cmbQueryList.DataSource = _bellatorSearchCriterias;
            cmbQueryList.DisplayMember = "Name";
            cmbQueryList.ValueMember = "ID";
            BELLATORSearchCriteria objSearchCriterias = _bellatorSearchCriterias.GetSearchCriteriaByID("0");
            if (objSearchCriterias != null)
                cmbQueryList.SelectedItem = objSearchCriterias;

            // No results exist yet, so the results filter bar and the run panel stay hidden until
            // Execute or Transpose.
            Bar barFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
            this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(barFilter, false);
            pnlRun.Visible = false;
        }       

        #endregion

        #region Method Definitions

        /// <summary>
        /// For each ticked property type, the model's components of that type are cloned into a new
        /// list, skipping IDs already present. Example: type A has items 1 and 2, type B has items
        /// 2 and 3; ticking both gives 1, 2, 3, with item 2 cloned once. For each unticked type,
        /// the model's own components lose their tick.
        /// </summary>
        private void bindSiteComponentsOnCheckChanged()
        {
            _bellatorSiteCompsList = new BELLATORSiteComponents();
            foreach (BELLATORPropertyType bellatorPropertyType in this._objPropertyTypes)
            {
                if (bellatorPropertyType.IsSelected)
                {
                    _bellatorSiteComps2 = new BELLATORSiteComponents();
                    _bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
                    _objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(bellatorPropertyType.ID.ToString(SymConverter.Culture));
              

                    foreach (BELLATORSiteComponent bellatorSiteComp in _objSelectedComponents)
                    {
                        // Clones go into the grid, so ticking rows does not change the model
                        // objects; Execute maps ticked clones back to model instances by ID.
                        BELLATORSiteComponent comp = bellatorSiteComp.Clone() as BELLATORSiteComponent;
                        bool isDupi = false;
                        foreach (BELLATORSiteComponent bellatorSiteCompList in _bellatorSiteCompsList)
                        {
                            if (bellatorSiteCompList.SiteComponentID.Equals(comp.SiteComponentID.ToString(SymConverter.Culture))) isDupi = true;
                        }
                        if (!isDupi) _bellatorSiteCompsList.Add(comp);
                    }
                }
                else
                {
                    _bellatorSiteComps2 = new BELLATORSiteComponents();
                    _bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
                    _objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(bellatorPropertyType.ID);

                    foreach (BELLATORSiteComponent bellatorSiteComp in _objSelectedComponents)
                    {
                        bellatorSiteComp.IsSelected = false;
                    }
                }
            }
            foreach (BELLATORPropertyType bellatorPropertyType in this._bellatorPropertyTypesforUserDefinedArrays)
            {
                if (bellatorPropertyType.IsSelected)
                {
                    _bellatorSiteComps2 = new BELLATORSiteComponents();
                    _bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
                    _objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(bellatorPropertyType.ID);


                    foreach (BELLATORSiteComponent bellatorSiteComp in _objSelectedComponents)
                    {
                        BELLATORSiteComponent comp = bellatorSiteComp.Clone() as BELLATORSiteComponent;
                        bool isDupi = false;
                        foreach (BELLATORSiteComponent bellatorSiteCompList in _bellatorSiteCompsList)
                        {
                            if (bellatorSiteCompList.SiteComponentID.Equals(comp.SiteComponentID)) isDupi = true;
                        }
                        if (!isDupi) _bellatorSiteCompsList.Add(comp);
                    }
                }
                else
                {
                    _bellatorSiteComps2 = new BELLATORSiteComponents();
                    _bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
                    _objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(bellatorPropertyType.ID);

                    foreach (BELLATORSiteComponent bellatorSiteComp in _objSelectedComponents)
                    {
                        bellatorSiteComp.IsSelected = false;
                    }
                }
            }
            // The field now points at the new list, while the grid keeps the list it was first
            // bound to. That bound list is emptied and refilled from the new one, so the grid
            // shows the new items.
            this._objSiteComponents = _bellatorSiteCompsList;

            gridPlantItems.CurrencyManager.List.Clear();
            foreach (BELLATORSiteComponent sitecomp in  _objSiteComponents)
            {
                gridPlantItems.CurrencyManager.List.Add(sitecomp);
            }          

            // Column settings are applied again after the rows are replaced, so the name and type
            // columns stay read-only and the lookup column does not force its choice list.
            gridPlantItems.TableDescriptor.Columns["Name"].ReadOnly = true;
            gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].ReadOnly = true;
            this.gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            gridPlantItems.TableDescriptor.Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
        }

        #endregion

        #region Save Query

        /// <summary>
        /// Saves the current ticks through the result view under the given name. A query of the
        /// same name is replaced after the user confirms: its ID, user settings ID and owner are
        /// reused. Afterwards the search tables and the combo are reloaded, and the new query is
        /// selected.
        /// </summary>
        public void SaveQuery(string name, string desc, BELLATORSearchGroupLevel groupLevel, bool isPublished)
        {
            string queryId = null;
            string userSettingsID = null;
            string userID = this._bellatorApp.DBManagerObj.AccessControlModel.UserID;

            #region Remove Query with same name
            foreach (BELLATORSearchCriteria Loopingqry in Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias)
            {

                if (Loopingqry.Name == name)
                {

                    // Choosing No keeps the existing query and stops the save.
                    DialogResult rsult = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE","SID_LABEL",  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rsult == DialogResult.No)
                    {
                        return;
                    }

                    queryId = Loopingqry.ID;
                    userSettingsID = Loopingqry.UserSettingsID;
                    // The old query is deleted in the database, then removed from the model
                    // together with its group level row and the link rows that point to it as a
                    // child.
                    Loopingqry.ObjectState = DBOperation.Delete;
                    _bellatorApp.DBManagerObj.CommitObject(Loopingqry);
                    BELLATORSearchCriteria oldedSearchCriteria = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(Loopingqry.ID);
                    if (oldedSearchCriteria != null)
                    {
                        userID = oldedSearchCriteria.UserID;                       
                        oldedSearchCriteria.ObjectState = DBOperation.Delete;
                        Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias.Remove(oldedSearchCriteria);
                        BELLATORSearchGroupLevel deletedQueryGroupLevel = new BELLATORSearchGroupLevel();
                        deletedQueryGroupLevel.LevelID = oldedSearchCriteria.ID;
                        deletedQueryGroupLevel.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(deletedQueryGroupLevel);
                        //This is to delete child link of the deleted query
                        BELLATORSearchGroupLevelLink deletedQueryLink = new BELLATORSearchGroupLevelLink();
                        string childID = oldedSearchCriteria.ID == null ? null : oldedSearchCriteria.ID.Replace("'", "''");
                        // Single quotes in the ID are doubled before it is placed inside the
                        // quoted where clause.
                        _bellatorApp.DBManagerObj.PopulateObject(deletedQueryLink, typeof(BELLATORSearchGroupLevelLink), " where ChildID = '" + childID + "'");
                        deletedQueryLink.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(deletedQueryLink);
                    }
                    // Leaves the loop right after Remove, so the foreach never moves on over the
                    // collection it just changed.
                    break;
                }
            }

            #endregion

            // PrepareQuery sets SearchQuery on the view, so the save runs only when a view exists;
            // without one the method returns without a message.
            if (gridView != null)
            {
                PrepareQuery(queryId);
                // A replaced query keeps its owner; a new query, or one with a blank owner,
                // belongs to the current user.
                if (userID == null || userID.Trim() == "")
                    userID =  this._bellatorApp.DBManagerObj.AccessControlModel.UserID;

                gridView.SearchQuery.UserID = userID;
                gridView.SearchQuery.SearchQuery.UserSettingsID = userSettingsID;
                gridView.Save(name, desc, groupLevel, isPublished);
            }
            else return;
            MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            // Setting the combo's DataSource below raises a change event; with bFlag false that
            // first event is ignored, so the ticks just saved are not reapplied.
            bFlag = false;
            if (_SearchCriteriaItems != null)
                _SearchCriteriaItems.Clear();
            if (_SearchCriterias != null)
                _SearchCriterias = new BELLATORSearchCriterias();
            if (_SearchCriteriaPropertyTypes != null)
                _SearchCriteriaPropertyTypes.Clear();


            // The search tables are reloaded so that choosing the saved query later finds its new
            // rows.
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriterias, " WHERE (Source = 'DA' OR  Source is null) ", false, true);
            _SearchCriterias = _SearchCriterias.FilterForUserByUserID();
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaPropertyTypes, null, false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItems, " WHERE (Source = 'DA' OR  Source is null) ", false, true);

            _bellatorSearchCriterias = _SearchCriterias;
            cmbQueryList.DataSource = _bellatorSearchCriterias;
            // The combo jumps to the query that was just saved, found by the ID on the view's
            // search query.
            BELLATORSearchCriteria objSearchCriterias = _bellatorSearchCriterias.GetSearchCriteriaByID(gridView.SearchQuery.SearchQuery.ID);
            if (objSearchCriterias != null)
                cmbQueryList.SelectedItem = objSearchCriterias;
            
            // The full criteria list is loaded into the child model, so the next duplicate-name
            // check sees the new query.
            BELLATORSearchCriterias searchCriterias = new BELLATORSearchCriterias();
            _bellatorApp.DBManagerObj.PopulateCollection(searchCriterias, "", false, true);
            BELLATORModel.ChildModel.SearchCriterias = searchCriterias;
            IsChanged = false;
        }


        #endregion

        #endregion
  
    }
}
