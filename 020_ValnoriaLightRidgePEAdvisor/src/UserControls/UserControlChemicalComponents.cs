/*
 * Manages chemical component groups, the chemical components of the selected group and that
 * group's qualifiers in three linked grids: groups at top left, qualifiers below them and
 * components on the right. Construction and Refresh load every collection from the database
 * through the application's DBManagerObj, build id lookup tables and bind the grids. Selecting a
 * group row filters the working component and qualifier collections from full original copies and
 * rebinds the two dependent grids. Edits only set a string dirty flag. Save validates and commits
 * group changes first, cascading a Mode change to master, site component and group property
 * records. It then commits components and qualifiers under the group that was current when Save
 * began, and finally reloads and rebinds everything.
 */
namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	#region Using Directives

	using System;
	using System.Data;
	using System.Web;
	using System.Drawing;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Syncfusion.Windows.Forms.Grid;
	using GridUtils = Valnoria.LightRidge.PEAdvisor.GridUtilities;
	using Syncfusion.Windows.Forms.Grid.Grouping;
	using Syncfusion.Grouping;
	using Valnoria.BusinessObjects;
	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.Utils.MessageLogger;
	using Valnoria.Utils.MessageDispatcher;
	using Valnoria.Utils.HeaderDispatcher;
	using Model = Valnoria.LightRidge.BusinessObjects.BELLATORModel;
	using Valnoria.LightRidge.BusinessObjects.Utilities;
	#endregion
	
	/// <summary>
	/// Summary description for UserControlChemicalComponents:
	/// User Control to be displayed in UI tab for the option Manage->USD->ChemicalCompent
	/// Displays three grid controls namely
	/// gridConfiguration     :ChemicalComponent group hierarchy
	/// gridQualities         :List of qualifiers for the corresponsing property selected in gridConfiguration
	/// gridChemicalComponents:ChemicalComponent  pertaining to the property in gridConfiguration
	/// via which ChemicaComponent Hierarchy of USD is managed and displayed
	/// </summary>
	public class UserControlChemicalComponents : System.Windows.Forms.UserControl , Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region DataMembers
		/// <summary>
		/// Application object taken from the AppDomain in the constructor; every database read,
		/// batch update and commit in this control goes through its DBManagerObj.
		/// </summary>
		private BELLATORApp _app;
		/// <summary>
		/// Data store of the same application; used here only to get a copy of the materials
		/// collection when a component's material is changed.
		/// </summary>
		private Valnoria.LightRidge.PEAdvisor.DataStore.BELLATORDataStore _bellatorDataStore;
		
		/// <summary>
		/// Working qualifier collection bound to the lower-left grid; it starts as a full load and
		/// is replaced by a per-group subset each time a group row is selected.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers _BELLATORLookUpQualifiers = null;
		/// <summary>
		/// Working component collection bound to the right grid; it is reassigned to a per-group
		/// subset on group selection, so its contents depend on which group is current.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties _lookUpProperties = null;
		private Valnoria.LightRidge.BusinessObjects.BELLATORRefrigerants _bellatorRefregerants =null;
		/// <summary>
		/// Dirty flag kept as the string "0" or "1": a value change in any of the three grids sets
		/// "1", Refresh and a completed Save set "0", and cancelling a new group row consults it.
		/// </summary>
		private string _recordValueChanged = "0";
		/// <summary>
		/// Hold the chemical formula and phase last copied from a material into a component row.
		/// </summary>
		private string _ChemicalFormula = "";
		private string _Phase = "" ;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		/// <summary>
		/// Groups shown in the upper-left grid; Save validates and commits this collection.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORPropertyTypes _bellatorPropertyTypes=null;


		/// <summary>
		/// Unfiltered copies of all components and qualifiers; each group selection filters from
		/// these, so rows of other groups are not lost from the working sets when the selection
		/// moves.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties _orglookUpProperties=null;
		private Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers _orgLookUpQualifiers =null;

		private System.Windows.Forms.Panel panel1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridQualities;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridChemicalComponents;


		/// <summary>
		/// Components keyed by LookUpPropertiesID and qualifiers keyed by LookUpQualifierID, as
		/// they were at the last load; a key being present means the row was already stored then.
		/// </summary>
		private System.Collections.Hashtable _htLookUpProperties = null;
		private System.Collections.Hashtable _htLookUpQualifiers = null;
		/// <summary>
		/// Property type id (the empty string for a null id) mapped to true when the shared model
		/// has site component properties of that type.
		/// </summary>
		private System.Collections.Hashtable _htProperties = null;

		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed and cleared by the first RecordDeleting
		/// handler that asks for confirmation.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Last confirmation answer; it is not reset after use, so later deletions that are not
		/// preceded by a fresh Delete press follow that answer.
		/// </summary>
		private bool _isRecordeDel = false;
		/// <summary>
		/// Local snapshots read only by the group grid's delete check to find records that still
		/// refer to a group.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties siteCompPpties = null;
		private Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperties masterPpties = null;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridConfiguration;
		private Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaPropertyTypes searchCriteriaPptyTypes = null;
		private Valnoria.LightRidge.PEAdvisor.GridUtilities.GridExcelFormatter  _gridExcelFormatter = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridExcelFormatter();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor,Destructor,InitializeComponent,InitDataSource and BindChemicalComponentGroup methods

							  
		/// <summary>
		/// Constructor for chemical components user control
		/// populates all the grids and initialises grids attributes such as scrollbar etc
		/// </summary>
		/// 
		public UserControlChemicalComponents()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();

			// The host must have stored the application under "AppObject" before this control is
			// created; otherwise the as-cast yields null and the next line throws.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorDataStore = _app.BELLATORDataStoreObj;

			//Creates database objects from objects present in  data store without hitting the database
			InitDataSource();
			_gridExcelFormatter.WireGrid(gridConfiguration);
			_gridExcelFormatter.WireGrid(gridChemicalComponents);
			_gridExcelFormatter.WireGrid(gridQualities);

			// Look and feel is applied after the Excel wiring and before binding. Binding must
			// follow InitDataSource, because column setup reads the ItemType of the collections it
			// creates.
			GridUtils.SyncGridUtilities.InitializeGridLookAndFeel(gridChemicalComponents);
			GridUtils.SyncGridUtilities.InitializeGridLookAndFeel(gridConfiguration);
			GridUtils.SyncGridUtilities.InitializeGridLookAndFeel(gridQualities);

			//Binds BELLATORLookUpProperties object to the chemical components grid
			BindGridChemicalComponents();
	
			//Binds BELLATORLookUpQualifiers object to the qualifiers grid
			BindGridQualities();
	
			//Binds BELLATORPropertyTypes object to the configuration grid
			BindGridConfiguration();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are disposed here; the grids and panels are child controls
			// and are disposed by the base call.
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.gridQualities = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridConfiguration = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridChemicalComponents = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridQualities)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridConfiguration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridChemicalComponents)).BeginInit();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.splitter2);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panelCC1";
			this.panel1.Size = new System.Drawing.Size(448, 632);
			this.panel1.TabIndex = 5;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.gridQualities);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 339);
			this.panel3.Name = "panelCC3";
			this.panel3.Size = new System.Drawing.Size(448, 293);
			this.panel3.TabIndex = 2;
			// 
			// gridQualities
			// 
			this.gridQualities.BackColor = System.Drawing.SystemColors.Window;
			this.gridQualities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQualities.Location = new System.Drawing.Point(0, 0);
			this.gridQualities.Name = "gridQualities";
			this.gridQualities.Size = new System.Drawing.Size(448, 293);
			this.gridQualities.TabIndex = 9;
			this.gridQualities.TableOptions.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType);
			this.gridQualities.Text = "gridQualities";
			this.gridQualities.TopLevelGroupOptions.CaptionText = "Qualifier Selection: {RecordCount} Items";
			this.gridQualities.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridQualities.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridQualities.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridQualities.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridQualities.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridQualities.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridQualities_RecordDeleting);
			this.gridQualities.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridQualities_RecordValueChanged);
			this.gridQualities.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(this.gridQualities_TableControlCurrentCellShowingDropDown);
			this.gridQualities.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridQualities_TableControlCurrentCellCloseDropDown);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 336);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(448, 3);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridConfiguration);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panelCC2";
			this.panel2.Size = new System.Drawing.Size(448, 336);
			this.panel2.TabIndex = 0;
			// 
			// gridConfiguration
			// 
			this.gridConfiguration.BackColor = System.Drawing.SystemColors.Window;
			this.gridConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridConfiguration.Location = new System.Drawing.Point(0, 0);
			this.gridConfiguration.Name = "gridConfiguration";
			this.gridConfiguration.Size = new System.Drawing.Size(448, 336);
			this.gridConfiguration.TabIndex = 5;
			this.gridConfiguration.TableOptions.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType);
			this.gridConfiguration.TableOptions.AllowSortColumns = true;
			this.gridConfiguration.Text = "Configuration";
			this.gridConfiguration.TopLevelGroupOptions.CaptionText = "Site Chemical Component Groups: {RecordCount} Items";
			this.gridConfiguration.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridConfiguration.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridConfiguration.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridConfiguration.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridConfiguration.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridConfiguration.VersionInfo = "3.301.0.0";
			this.gridConfiguration.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridConfiguration_RecordDeleting);
			this.gridConfiguration.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridConfiguration_TableControlPrepareViewStyleInfo);
			this.gridConfiguration.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridConfiguration_RecordValueChanged);
			this.gridConfiguration.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridConfiguration_CurrentRecordContextChange);
			this.gridConfiguration.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridConfiguration_TableControlCheckBoxClick);
			// 
			// gridChemicalComponents
			// 
			this.gridChemicalComponents.BackColor = System.Drawing.SystemColors.Window;
			this.gridChemicalComponents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridChemicalComponents.Location = new System.Drawing.Point(0, 0);
			this.gridChemicalComponents.Name = "gridChemicalComponents";
			this.gridChemicalComponents.Size = new System.Drawing.Size(533, 632);
			this.gridChemicalComponents.TabIndex = 8;
			this.gridChemicalComponents.TableOptions.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType);
			this.gridChemicalComponents.Text = "gridGroupingControl1";
			this.gridChemicalComponents.TopLevelGroupOptions.CaptionText = "Chemical Components: {RecordCount} Items";
			this.gridChemicalComponents.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridChemicalComponents.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridChemicalComponents.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridChemicalComponents.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridChemicalComponents.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridChemicalComponents.VersionInfo = "3.301.0.0";
			this.gridChemicalComponents.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridChemicalComponents_RecordDeleting);
			this.gridChemicalComponents.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridChemicalComponents_TableControlPrepareViewStyleInfo);
			this.gridChemicalComponents.TableControlCurrentCellChanging += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventHandler(this.gridChemicalComponents_TableControlCurrentCellChanging);
			this.gridChemicalComponents.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridChemicalComponents_RecordValueChanged);
			this.gridChemicalComponents.TableControl.CurrentCellStartEditing += new System.ComponentModel.CancelEventHandler(this.TableControl_CurrentCellStartEditing);
			this.gridChemicalComponents.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridChemicalComponents_CurrentRecordContextChange);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(448, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 632);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.gridChemicalComponents);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(451, 0);
			this.panel4.Name = "panelCC4";
			this.panel4.Size = new System.Drawing.Size(533, 632);
			this.panel4.TabIndex = 9;
			// 
			// UserControlChemicalComponents
			// 
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Name = "UserControlChemicalComponents";
			this.Size = new System.Drawing.Size(984, 632);
			this.Tag = "SID_CHEMCOMP";
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridQualities)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridConfiguration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridChemicalComponents)).EndInit();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initialising business objects to be bound to each of the three grids  
		/// </summary>
		private void InitDataSource()
		{
			// Existing collections are cleared before new instances replace the fields, so on
			// Refresh or Save the old objects do not keep their previous rows.
			if (_bellatorRefregerants != null)
				_bellatorRefregerants.Clear();

			if (_bellatorPropertyTypes != null)
				_bellatorPropertyTypes.Clear();

			if (_orglookUpProperties != null)
				_orglookUpProperties.Clear();

			if (_orgLookUpQualifiers != null)
				_orgLookUpQualifiers.Clear();

			if (_lookUpProperties != null)
				_lookUpProperties.Clear();

			if (_BELLATORLookUpQualifiers != null)
				_BELLATORLookUpQualifiers.Clear();

			if (siteCompPpties != null)
				siteCompPpties.Clear();

			if (masterPpties != null)
				masterPpties.Clear();
			
			if (searchCriteriaPptyTypes != null)
				searchCriteriaPptyTypes.Clear();

			
			// Creates the LookUpProperty database object from data store object
			

			//Don't change the ordering of methods


			

			_lookUpProperties = new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties();			
			// The right grid starts from this filtered load rather than the full list; it is
			// replaced with a per-group subset once a group row is selected.
			_app.DBManagerObj.PopulateCollection(_lookUpProperties," where LookUpPropertiesID =null");
			
			// Full, unfiltered copy that serves as the source for per-group filtering and for the
			// stored-component lookup table.
			_orglookUpProperties = new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties();			
			_app.DBManagerObj.PopulateCollection(_orglookUpProperties);

			_bellatorRefregerants = new Valnoria.LightRidge.BusinessObjects.BELLATORRefrigerants();
			_app.DBManagerObj.PopulateCollection(_bellatorRefregerants) ;

			// Creates the LookUpQualifier database object from data store object
			
			_BELLATORLookUpQualifiers = new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers();			
			// Both qualifier collections get a full load; the working one is later replaced by a
			// subset, while the original stays complete.
			_app.DBManagerObj.PopulateCollection(_BELLATORLookUpQualifiers);

			_orgLookUpQualifiers = new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers();			
			_app.DBManagerObj.PopulateCollection(_orgLookUpQualifiers);	
			//  Creates the BELLATORPropertyTypes database business object  			
			_bellatorPropertyTypes=new Valnoria.LightRidge.BusinessObjects.BELLATORPropertyTypes();
				
			// Groups with id '1' or '2' and data-array types are left out of the grid, and
			// therefore out of validation and commit in Save. PopulateHashTables, called next,
			// reads the original components, the still-full working qualifiers and these groups,
			// so it has to follow all three loads.
			_app.DBManagerObj.PopulateCollection(_bellatorPropertyTypes,"  where id<>'1' and id <> '2' and IsDataArray=false"); 


			//To refresh/populate hashtables
			PopulateHashTables();


			// These three snapshots are not used by PopulateHashTables, so they can be loaded
			// after it.
			siteCompPpties = new Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties();
			_app.DBManagerObj.PopulateCollection(siteCompPpties);
			
			masterPpties = new Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperties();
			_app.DBManagerObj.PopulateCollection(masterPpties);
			
			searchCriteriaPptyTypes = new Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaPropertyTypes();
			_app.DBManagerObj.PopulateCollection(searchCriteriaPptyTypes);

		}

		/// <summary>
		/// Initialising Grid for lookupqualifiers
		/// </summary>
		private void BindGridQualities()
		{
			System.Collections.Hashtable ht = new Hashtable();
			System.Collections.Hashtable htDimensionType = new Hashtable();
			gridQualities.SuspendLayout();
			
			//Gets forign key lookup information from BELLATORLookUpQualifiers object
			Dictionary<string,SymForeignKeyFieldAttribute> dictFKInfo;
			Dictionary<string,SymChildDataAttribute> dictChildInfo;
			// GetObjectInfo reads the foreign-key and child-data attributes declared on the
			// qualifier item type; only the foreign-key part is used here.
			BELLATORBusinessObjectUtilities.GetObjectInfo(_BELLATORLookUpQualifiers.ItemType,out dictFKInfo,out dictChildInfo);

			//Creates collection object based on forign key lookup informarion from BELLATORLookUpQualifiers conatined in dictFKInfo
			Hashtable htLookupObjects = new Hashtable();
			// For each foreign-key field, an instance of the attribute's collection type is
			// created, filled from the database and stored under the field name, giving
			// InitializeGridColumns the rows for that column's lookup. This runs one query per
			// field on every bind.
			foreach(string strObjectName in dictFKInfo.Keys)
			{
				SymForeignKeyFieldAttribute attFGKey = dictFKInfo[strObjectName];
				object collLookupObject = System.Activator.CreateInstance(attFGKey.CollectionType);
				_app.DBManagerObj.PopulateCollection(collLookupObject);
				htLookupObjects.Add(strObjectName,collLookupObject);
			}
			
			//Initialises grid columns based on type information and forign key/child collection lookup information 
			GridUtils.SyncGridUtilities.InitializeGridColumns(gridQualities,_BELLATORLookUpQualifiers.ItemType,null,htLookupObjects);
			gridQualities.DataSource = _BELLATORLookUpQualifiers;
			
			//BUGID:510  09/09/05  Display Hierarchical Caption
			gridQualities.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_QUALIFIER_SELECTION")+" { RecordCount } "+ BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			//Sets width of grid columns
            ht.Add("QualifierID", 25);
            // Widths are keyed by column name and handed to InitializeGridColumnsWidth:
            // QualifierID 25, UOMTypeID 20.
            ht.Add("UOMTypeID", 20);
            GridUtils.SyncGridUtilities.InitializeGridColumnsWidth(gridQualities, ht);
			// Layout was suspended at the start, so the column setup, caption and width changes
			// are laid out once here.
			gridQualities.ResumeLayout(false);
			//Adds BELLATORLookUpQualifiers object as sourcelist for grid
			gridQualities.Engine.SourceListSet.Add("LookupQualifiers",_BELLATORLookUpQualifiers);
		}

		/// <summary>
		/// Initialising Grid for Lookup property
		/// </summary>
		private void BindGridChemicalComponents()
		{
			//Gets forign key lookup information from BELLATORLookUpProperties object
			Dictionary<string,SymForeignKeyFieldAttribute> dictFKInfo;
			Dictionary<string,SymChildDataAttribute> dictChildInfo;
			// Same per-foreign-key lookup build as in BindGridQualities, here for the component
			// item type.
			BELLATORBusinessObjectUtilities.GetObjectInfo(this._lookUpProperties.ItemType,out dictFKInfo,out dictChildInfo);

			//Creates collection object based on forign key lookup informarion from BELLATORLookUpProperties conatined in dictFKInfo
			Hashtable htLookupObjects = new Hashtable();
			foreach(string strObjectName in dictFKInfo.Keys)
			{
				SymForeignKeyFieldAttribute attFGKey = dictFKInfo[strObjectName];
				object collLookupObject = System.Activator.CreateInstance(attFGKey.CollectionType);
				_app.DBManagerObj.PopulateCollection(collLookupObject);
				htLookupObjects.Add(strObjectName,collLookupObject);
			}
			
			//Initialises grid columns based on type information and forign key/child collection lookup information
			GridUtils.SyncGridUtilities.InitializeGridColumns(gridChemicalComponents,gridChemicalComponents.TableDescriptor,this._lookUpProperties.ItemType,null, true, htLookupObjects,
	null, false);

			//BUGID:510  09/09/05  Display Hierarchical Caption
			gridChemicalComponents.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_CHEMICAL_COMP_SELECTION")+" { RecordCount } "+ BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			//Binds BELLATORLookProperties to grid
			gridChemicalComponents.DataSource = _lookUpProperties;
			//Adds BELLATORLookUpProperties object as sourcelist for grid
			gridChemicalComponents.SourceListSet.Add("LookupProperties",_lookUpProperties);
			
			//Hide base
			gridChemicalComponents.TableModel.Model.HideCols["Base"] = true;
			// Base stays in the model but is hidden, while Term is removed from the column
			// descriptors entirely.
			gridChemicalComponents.TableDescriptor.Columns.Remove("Term");

			// A one-row table of column name and value, here Description with "255", which
			// Validations receives together with the grid.
			string[,] validationDetails1 = new string[1,2]; 
  			validationDetails1[0,0] = "Description";
			validationDetails1[0,1] = "255";

			GridUtils.Validations validations = new Valnoria.LightRidge.PEAdvisor.GridUtilities.Validations(gridChemicalComponents,validationDetails1);
		}

		/// <summary>
		/// Initialising grid for propertytypes
		/// </summary>
		private void BindGridConfiguration()
		{
			System.Collections.Hashtable ht = new Hashtable();
			System.Collections.Hashtable htDimensionType = new Hashtable();
			gridConfiguration.SuspendLayout();

			//Initialises grid columns 
			GridUtils.SyncGridUtilities.InitializeGridColumns(gridConfiguration,gridConfiguration.TableDescriptor,_bellatorPropertyTypes.ItemType,null, true, null,
				null,true);
			
			// These four descriptors are removed after the generic column setup, so the group grid
			// does not show them.
			gridConfiguration.TableDescriptor.Columns.Remove("UOMTypeID_Name");
			gridConfiguration.TableDescriptor.Columns.Remove("InputTypeID_Name");
			gridConfiguration.TableDescriptor.Columns.Remove("Direction_Direction");
			gridConfiguration.TableDescriptor.Columns.Remove("Derivation_DerivationType");
			//Allow udpate and edit
			gridConfiguration.TableDescriptor.AllowNew=true;
			// New rows and edits are enabled on the descriptor, so groups can be added and renamed
			// in place.
			gridConfiguration.TableDescriptor.AllowEdit=true;
			
			//Binds BELLATORPropertyTypes object to grid
			gridConfiguration.DataSource = _bellatorPropertyTypes;
			
			//BUGID:510  09/09/05  Display Hierarchical Caption
			gridConfiguration.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_SITE_CHEMICALCOMP_GROUP")+" { RecordCount } "+ BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		
			gridConfiguration.ResumeLayout(false);
			//Adds BELLATORPropertyTypes object as sourcelist for grid
			gridConfiguration.Engine.SourceListSet.Add("ParentTable",_bellatorPropertyTypes);
			
			//Hide base
			gridConfiguration.TableModel.Model.HideCols["Base"] = true;

			// Same Description/"255" table as for the component grid, handed to Validations for
			// the group grid.
			string[,] validationDetails1 = new string[1,2]; 
  			validationDetails1[0,0] = "Description";
			validationDetails1[0,1] = "255";

			GridUtils.Validations validations = new Valnoria.LightRidge.PEAdvisor.GridUtilities.Validations(gridConfiguration,validationDetails1);
		}

		
		/// <summary>
		/// Repopulating the qualifiers grid on selection of a chemical component group
		/// </summary>
		private void RefreshGridQualifiers()
		{
			System.Collections.Hashtable ht = new Hashtable();
			// Gets forign key lookup information from BELLATORLookUpQualifiers object
			Dictionary<string,SymForeignKeyFieldAttribute> dictFKInfo;
			Dictionary<string,SymChildDataAttribute> dictChildInfo;
			// Rebuilds the qualifier columns and rebinds to _BELLATORLookUpQualifiers, which the
			// group selection handler has just replaced with a subset; unlike BindGridQualities it
			// does not set the caption or column widths.
			BELLATORBusinessObjectUtilities.GetObjectInfo(_BELLATORLookUpQualifiers.ItemType,out dictFKInfo,out dictChildInfo);

			//Creates collection object based on forign key lookup informarion from BELLATORLookUpQualifiers conatined in dictFKInfo
			Hashtable htLookupObjects = new Hashtable();
			foreach(string strObjectName in dictFKInfo.Keys)
			{
				SymForeignKeyFieldAttribute attFGKey = dictFKInfo[strObjectName];
				object collLookupObject = System.Activator.CreateInstance(attFGKey.CollectionType);
				_app.DBManagerObj.PopulateCollection(collLookupObject);
				htLookupObjects.Add(strObjectName,collLookupObject);
			}
			
			//Initialises grid columns based on type information and forign key/child collection lookup information 
			GridUtils.SyncGridUtilities.InitializeGridColumns(gridQualities,_BELLATORLookUpQualifiers.ItemType,null,htLookupObjects);
			gridQualities.DataSource = _BELLATORLookUpQualifiers;

			//Adds BELLATORLookUpQualifiers object as sourcelist for grid
			gridQualities.Engine.SourceListSet.Add("LookupQualifiers",_BELLATORLookUpQualifiers);
		}

		/// <summary>
		/// Repopulating the chemical components grid on selection of a chemical component group
		/// </summary>
		private void RefreshGridChemicalComponents()
		{
			//Gets forign key lookup information from BELLATORLookUpProperties object
			Dictionary<string,SymForeignKeyFieldAttribute> dictFKInfo;
			Dictionary<string,SymChildDataAttribute> dictChildInfo;
			// Rebinds the component grid to the new subset in _lookUpProperties; the caption and
			// validations from BindGridChemicalComponents are not reapplied, but Base is hidden
			// and Term removed again.
			BELLATORBusinessObjectUtilities.GetObjectInfo(this._lookUpProperties.ItemType,out dictFKInfo,out dictChildInfo);

			//Creates collection object based on forign key lookup informarion from BELLATORLookUpProperties conatined in dictFKInfo
			Hashtable htLookupObjects = new Hashtable();
			foreach(string strObjectName in dictFKInfo.Keys)
			{
				SymForeignKeyFieldAttribute attFGKey = dictFKInfo[strObjectName];
				object collLookupObject = System.Activator.CreateInstance(attFGKey.CollectionType);
				_app.DBManagerObj.PopulateCollection(collLookupObject);
				htLookupObjects.Add(strObjectName,collLookupObject);
			}
			
			//Initialises grid columns based on type information and forign key/child collection lookup information
			GridUtils.SyncGridUtilities.InitializeGridColumns(gridChemicalComponents,gridChemicalComponents.TableDescriptor,this._lookUpProperties.ItemType,null, true, htLookupObjects,
				null,false);
			
			//Binds BELLATORLookProperties to grid
			gridChemicalComponents.DataSource = _lookUpProperties;
			//Adds BELLATORLookUpProperties object as sourcelist for grid
			gridChemicalComponents.SourceListSet.Add("LookupProperties",_lookUpProperties);

			//Hide base
			gridChemicalComponents.TableModel.Model.HideCols["Base"] = true;
			gridChemicalComponents.TableDescriptor.Columns.Remove("Term");
		}

		/// <summary>
		/// Populates the hashtables with lookup properties and lookup qualifiers keyed by their ids,
		/// and with property type ids mapped to whether the property type is in use by site component properties
		/// </summary>
		private void PopulateHashTables()
		{
			//Lookup property
			_htLookUpProperties = null;
			// Built from the original, unfiltered components, so a component counts as stored
			// whichever group is selected. Hashtable.Add throws on a duplicate or null key, so
			// every loaded component must have a distinct non-null id.
			_htLookUpProperties = new System.Collections.Hashtable();
			foreach(Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperty bellatorLookupProperty in _orglookUpProperties)
			{
				_htLookUpProperties.Add(bellatorLookupProperty.LookUpPropertiesID ,bellatorLookupProperty);
			}

			//Lookup qualifier
			_htLookUpQualifiers = null;
			// Built from the working qualifiers, which still hold the full list at load time; the
			// same rule on distinct non-null ids applies.
			_htLookUpQualifiers = new System.Collections.Hashtable();
			foreach( Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifier bellatorLookupQualifier in this._BELLATORLookUpQualifiers)
			{
				_htLookUpQualifiers.Add(bellatorLookupQualifier.LookUpQualifierID,bellatorLookupQualifier);
			}

			_htProperties = null;
			_htProperties = new System.Collections.Hashtable();
			bool isInUse = false;

			string PropertyTypeID;
			foreach(Valnoria.LightRidge.BusinessObjects.BELLATORPropertyType bellatorProp in _bellatorPropertyTypes)
			{
				isInUse = false;
				// A null id becomes the empty-string key, so a second group with a null id would
				// make Add throw.
				PropertyTypeID = (bellatorProp.ID == null)? "":bellatorProp.ID.ToString();

				// In-use is judged against the shared model's site component properties, not the
				// local siteCompPpties snapshot. Example: if two site component properties have
				// type "7", key "7" maps to true.
				if(Model.SiteComponentPropertiesObj.FilterPropertiesByPropertyType(PropertyTypeID).Count > 0)
					isInUse = true;
				
				_htProperties.Add(PropertyTypeID ,isInUse);
			}
		}
		#endregion



		#region ITemplateForm Members
		/// <summary>
		/// Refreshes ui by repopulating grids on invocation on refresh menu
		/// </summary>
		public void Refresh()
		{
			// Reload first, then bind; the dependent grids are bound to the freshly loaded working
			// collections, not to any earlier group subset.
			InitDataSource();
			BindGridConfiguration();
			BindGridChemicalComponents();
			BindGridQualities();
			// Clears the dirty flag, so the CancelAddNew prompt in the group grid does not fire
			// for edits that the reload discarded.
			_recordValueChanged = "0";
		}
		
		/// <summary>
		/// Saves changes done in the three grids to the database
		/// Is invoked on selecting the save menu
		/// </summary>
		public void Save()
		{
			BELLATORPropertyType propertyType = null;
			// The group current when Save starts is captured once, and components and qualifiers
			// are saved under its ID. Position -1 means no group is current; then the component
			// and qualifier steps are skipped.
			if(gridConfiguration.CurrencyManager.Position!=-1)
			{
				propertyType = gridConfiguration.CurrencyManager.Current as BELLATORPropertyType;
			}
           
			//Normal Checking for both UOM and Name
			//for property type
			foreach(BELLATORPropertyType bellatorPropertyTypeItem in (CustomCollection)_bellatorPropertyTypes)
			{
				// Rows marked for deletion are left out of both the empty-name check and the
				// duplicate check.
				if (bellatorPropertyTypeItem.ObjectState!=Valnoria.Globals.Enums.DBOperation.Delete)
				{
					string name = (bellatorPropertyTypeItem.PropertyType == null) ? "": bellatorPropertyTypeItem.PropertyType.ToString();
					string pid  = (bellatorPropertyTypeItem.ID == null) ? "": bellatorPropertyTypeItem.ID.ToString();
					// An empty group name aborts the whole Save before anything is written.
					if(bellatorPropertyTypeItem.PropertyType == null || bellatorPropertyTypeItem.PropertyType == "")
					{
						BELLATORMessagBox.ShowMessage("SID_SAVEABORT_NAME_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
						return;
					}	
				
					foreach(BELLATORPropertyType lpt in (CustomCollection)_bellatorPropertyTypes)
					{
						// Compares against rows whose ID differs from pid, a null ID counting as
						// the empty string on this side only. Both names are upper-cased, so
						// "Solvents" and "SOLVENTS" count as the same name and Save stops.
						if(lpt.ID!=pid)
						{
							if (lpt.ObjectState!=Valnoria.Globals.Enums.DBOperation.Delete)
							{
								string propName = (lpt.PropertyType == null) ? "": lpt.PropertyType.ToString();
                                if (propName.ToUpper() == name.ToUpper())
                                {
                                    string[] param = { propName };
                                    BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE", "SID_LABEL", param, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }
							}
						}
					}		
				}
			}


			// GetChanges is evaluated separately for the count, for the Mode cascade and for the
			// commit.
			if(_bellatorPropertyTypes.GetChanges().Count > 0)
			{
				BELLATORPropertyTypes bellatorPropertyTypesCollection = _bellatorPropertyTypes.GetChanges();

				foreach (BELLATORPropertyType bellatorPropType in bellatorPropertyTypesCollection)
				{
					// Only updated groups whose changed-column list contains ModeID cascade; new
					// and deleted groups, and updates to other columns, skip this block.
					if ((bellatorPropType.ObjectState == Valnoria.Globals.Enums.DBOperation.Update) && (bellatorPropType.ArrListUpdatedColNames.Contains("ModeID")))
                    {
						ArrayList arrGPsToCreate = new ArrayList();
						ArrayList arrGPsToDelete = new ArrayList();
						
						bool sourceCompType;
						sourceCompType = bellatorPropType.ModeID;
						
						// CascadeGPChanges returns the site group property qualifier values to
						// remove and to create for the new ModeID value.
						Valnoria.LightRidge.BusinessObjects.BELLATORModel.CascadeGPChanges(bellatorPropType, sourceCompType, out arrGPsToDelete, out arrGPsToCreate); 
						
						BELLATORSiteGroupPropertyQualifierValues collGPsToRemove = new BELLATORSiteGroupPropertyQualifierValues();
						BELLATORSiteGroupPropertyQualifierValues collGPsToAdd = new BELLATORSiteGroupPropertyQualifierValues();
						// Removals and creations are both applied only when the removal list is
						// not empty. Each goes to the shared model first and then to the database,
						// with the delete before the insert, followed by a refresh of the shared
						// collection.
						if (arrGPsToDelete.Count > 0)
						{
							for(int i = 0; i < arrGPsToDelete.Count; i++)
							{
								BELLATORSiteGroupPropertyQualifierValue bellatorGPQVsite = arrGPsToDelete[i] as BELLATORSiteGroupPropertyQualifierValue;
								Model.SiteGroupPropertyQualifierValuesObj.Remove(bellatorGPQVsite);
								collGPsToRemove.Add(bellatorGPQVsite);
							}
						
							for (int j = 0; j < arrGPsToCreate.Count; j++)
							{
								BELLATORSiteGroupPropertyQualifierValue bellatorGPQVsite = arrGPsToCreate[j] as BELLATORSiteGroupPropertyQualifierValue;
							
								Model.SiteGroupPropertyQualifierValuesObj.Add(bellatorGPQVsite);
								collGPsToAdd.Add(bellatorGPQVsite);
							}

							_app.DBManagerObj.ExecuteBatchDelete (collGPsToRemove);
							_app.DBManagerObj.ExecuteBatchInsert (collGPsToAdd);
							
							Model.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
							
						}
						
						//Cascade Change to BELLATORMasterComponentProperty
						BELLATORMasterProperties collMasterPropUpdate = Valnoria.LightRidge.BusinessObjects.BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByPropType(bellatorPropType.ID);
						
						// Each master property of this group whose ModeID differs takes the new
						// value, together with its master group properties, its site component
						// properties and their site component group properties.
						foreach ( BELLATORMasterProperty bellatorMasterProp in collMasterPropUpdate )
						{
							if ( bellatorMasterProp.ModeID != sourceCompType )
							{
								bellatorMasterProp.ModeID = sourceCompType;
								//Fetch corresponding BELLATORMasterGroupProperties
								BELLATORGroupProperties collMasterGP = Valnoria.LightRidge.BusinessObjects.BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID(bellatorMasterProp.Type,bellatorMasterProp.PropID);
								
								foreach ( BELLATORGroupProperty bellatorMasterGP in collMasterGP )
								{
									bellatorMasterGP.ModeID = sourceCompType;
								}
								
								//Fetch corresponding BELLATORSiteComponentProperties
								BELLATORSiteComponentProperties collSiteCompToUpdate = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(bellatorMasterProp.PropID);
								
								// Writes go innermost first: each site component's group
								// properties, then the site component properties, then the master
								// properties, each as a batch of only the changed rows.
								foreach ( BELLATORSiteComponentProperty bellatorSiteCompProp in collSiteCompToUpdate )
								{
									bellatorSiteCompProp.ModeID = sourceCompType;
									//Fetch corresponding BELLATORSiteComponentGroupProperties
									BELLATORSiteComponentGroupProperties collSiteCompGP = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(bellatorSiteCompProp.ID);
								
									foreach ( BELLATORSiteComponentGroupProperty bellatorSiteCompGP in collSiteCompGP )
									{
										bellatorSiteCompGP.ModeID = sourceCompType;
									}	

									_app.DBManagerObj.ExecuteBatchUpdate(collSiteCompGP.GetChanges()); 
								}
								_app.DBManagerObj.ExecuteBatchUpdate(collSiteCompToUpdate.GetChanges());
								_app.DBManagerObj.ExecuteBatchUpdate (collMasterPropUpdate.GetChanges());
							}
						}
					}
				}

				// Group changes are committed only after the cascade. New groups without errors
				// are added to the shared model, so the component validation below can find them
				// by ID.
				BELLATORPropertyTypes committedTypes = _bellatorPropertyTypes.GetChanges();
				_app.DBManagerObj.CommitCollection(committedTypes) ;
				OptionsUserControl.saved = true;
				// New groups are added to the shared model so their components and qualifiers,
				// and the other screens, find them without a reload.
				foreach (BELLATORPropertyType committedType in committedTypes)
				{
					if (committedType.ObjectState == Valnoria.Globals.Enums.DBOperation.New && !committedType.HasError)
						Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.PropertyTypes.Add(committedType);
				}
			}

			// On a commit error a message is shown, but Save continues with components and
			// qualifiers; otherwise the group collection is refreshed.
			if(_bellatorPropertyTypes.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
			}
			else
			{
				_bellatorPropertyTypes.RefreshCollection();
			}
			
			// Lookup properties
			if (propertyType != null)
			{

				// Changes of the working component subset, which holds only the selected group's
				// rows.
				BELLATORLookUpProperties changes = _lookUpProperties.GetChanges();
				if(changes.Count > 0)
				{
					// Every changed component, including one marked for deletion, is assigned the
					// captured group's ID; new rows get their group here.
					foreach(BELLATORLookUpProperty prop in changes)
					{
						prop.PropertyID = propertyType.ID;

					}

					foreach(BELLATORLookUpProperty prop in changes)
					{
						// The group is looked up in the shared model, which is why new groups were
						// added there right after their commit.
						BELLATORPropertyType propertyTypeNew = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(prop.PropertyID);
						if (prop.ObjectState!=Valnoria.Globals.Enums.DBOperation.Delete)
						{
							string name = (prop.Name == null) ? "": prop.Name.ToString();
							string lkupid = (prop.LookUpPropertiesID == null) ? "": prop.LookUpPropertiesID.ToString();

							if(prop.Name == null || prop.Name == "")
							{
								BELLATORMessagBox.ShowMessage("SID_SAVEABORT_NAME_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
								return;
							}
							// For a chemical group, a component whose MaterialID prints as "0"
							// aborts Save; groups committed above stay committed.
							if (propertyTypeNew.IsChemical)
							{
								if(prop.MaterialID.ToString()=="0")
								{
									BELLATORMessagBox.ShowMessage("SID_SAVEABORT_IUPACNAME_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
									return;
								}
							}
							// The duplicate-name check runs against the working subset only, so a
							// name used by a component of another group is not compared.
							foreach(BELLATORLookUpProperty lkup in _lookUpProperties)
							{
								if(lkup.LookUpPropertiesID!=lkupid)
								{
									if (lkup.ObjectState!=Valnoria.Globals.Enums.DBOperation.Delete)
									{
										string propName = (lkup.Name == null) ? "": lkup.Name.ToString();
                                        if (propName.ToUpper() == name.ToUpper())
                                        {
                                            string[] param = { propName };
                                            BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE", "SID_LABEL", param, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                            return;
                                        }
									}
								}
							}
						}
					}
					if(changes.Count > 0)
					{

						// After the commit, new components go into the shared model, and
						// LookUpPropertiesUtility updates the master and site component lookup
						// properties of the captured group.
						_app.DBManagerObj.CommitCollection(changes) ;
						OptionsUserControl.saved = true;
					
						for(int i = 0; i < changes.Count; i++)
						{
							BELLATORLookUpProperty lookUpProp = changes[i];

							if(lookUpProp.ObjectState == Valnoria.Globals.Enums.DBOperation.New)
							{
								Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.LookUpProperties.Add(lookUpProp);
							}
						}
						LookUpPropertiesUtility lpUtil = new LookUpPropertiesUtility();
						lpUtil.UpdateMasterLookUpProperties(propertyType.ID);

						lpUtil.UpdateSiteComponentsLookUpProperties(propertyType.ID);
					
						// On error Save returns here, skipping the qualifier step and the final
						// reload, so the grids keep the unsaved state on screen.
						if(changes.HasError)
						{
							BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
							return;
						}
						else
						{
							changes.RefreshCollection();
							_lookUpProperties.RefreshCollection();
						}
					}
				}
			}
			//Lookup qualifiers
			if (propertyType != null)
			{
				// Qualifier changes of the working subset; rows marked for deletion keep their
				// existing PropertyID, while the others are moved to the captured group.
				BELLATORLookUpQualifiers changes =  _BELLATORLookUpQualifiers.GetChanges();

				if(changes.Count > 0)
				{
					foreach(BELLATORLookUpQualifier qualifier in changes)
					{
						if(qualifier.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
						{
							qualifier.PropertyID = propertyType.ID;
						}
					}
					//Validations Before Save
					foreach(BELLATORLookUpQualifier qualifier in changes)
					{
						if(qualifier.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
						{
							// A missing QualifierID or UOMTypeID aborts Save before any qualifier
							// is committed.
							if(qualifier.QualifierID == null)
							{
								BELLATORMessagBox.ShowMessage("SID_SAVEABORT_QUALIFIERNAME_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
								return;
							}
							if(qualifier.UOMTypeID == null)
							{
								BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
								return;
							}
						}
					}
					// New qualifiers enter the shared model only after all of them pass validation.
					foreach(BELLATORLookUpQualifier qualifier in changes)
					{
						// New qualifiers reach BELLATORModel.LookUpQualifiers before the commit,
						// so they are in the shared model even if the commit reports an error.
						if(qualifier.ObjectState == Valnoria.Globals.Enums.DBOperation.New)
						{
							Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpQualifiers.Add(qualifier);

						}					
					}
			        if ( changes.GetChanges().Count > 0 )
			        {
				        _app.DBManagerObj.CommitCollection(changes) ;
				        OptionsUserControl.saved = true;

			        }
					// After a clean commit, GroupedPropertiesUtility updates the grouped
					// properties of the captured group, receiving the empty string for a null ID.
					if(changes.HasError)
					{
						BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Stop );
						return;
					}
					else
					{
						changes.RefreshCollection();
						_BELLATORLookUpQualifiers.RefreshCollection();
						string PropertyTypeID = (propertyType.ID == null)? "":propertyType.ID.ToString();
                        GroupedPropertiesUtility gpUtil = new GroupedPropertiesUtility();
                        gpUtil.UpdateGroupedPropertiesByPropertyType(PropertyTypeID);
					}
				}
			}

			// The final reload and rebind run only when no step above returned early; they drop
			// the current group selection and reset the dirty flag.
			_BELLATORLookUpQualifiers.RefreshCollection();
			_bellatorPropertyTypes.RefreshCollection();
			_lookUpProperties.RefreshCollection();
			InitDataSource();
			BindGridConfiguration();
			BindGridChemicalComponents();
			BindGridQualities();
			_recordValueChanged = "0";
			
		}

		/// <summary>
		/// Invoked on selecting master properties option from go to menu of manage
		/// </summary>
		public void CopyMasterProperties()
		{
		}	

		
		/// <summary>
		/// Invoked on selecting paste from edit menu
		/// </summary>
		public void Paste()
		{
		}
		
		/// <summary>
		/// Invoked on selecting copy from edit menu
		/// </summary>
		public void Copy()
		{
		}
		
		/// <summary>
		///  Prints grids under focus on invocation on selecting print from file
		/// </summary>
		public void Print()
		{
			GridUtilities.GridGroupingPrint objPrint;
			// Each grid whose current cell is active is printed. If several are active, several
			// print jobs run in the order qualifiers, components, groups.
			if(this.gridQualities.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridQualities,true);
			}
			if (this.gridChemicalComponents.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridChemicalComponents,true);
			}
			if (this.gridConfiguration.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridConfiguration,true);
			}
		}		
		
		
		/// <summary>
		/// Invoked on selecting delete from edit menu, not acted upon
		/// </summary>
		public void Delete()
		{
		}
		
		/// <summary>
		/// Needed by clear columns,not acted upon
		/// </summary>
		public void ArrangeColumns()
		{
		}
		
		/// <summary>
		/// Invoked on clearing filters, not acted upon
		/// </summary>
		public void ClearFilter()
		{
		}

		/// <summary>
		/// Invoked on importing from excel, not acted upon
		/// </summary>
		public void ImportToExcel()
		{
		}

		/// <summary>
		/// Used to enable selection paste
		/// </summary>
		/// <returns></returns>
		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public void SelectionPaste()
		{		
			//Paste Selections Added For Excel ImportToExcel
			GridUtils.SyncGridUtilities.PasteSelection(this.gridChemicalComponents);
			// Pastes into each of the three grids in turn, components first.
			GridUtils.SyncGridUtilities.PasteSelection(this.gridQualities);
			GridUtils.SyncGridUtilities.PasteSelection(this.gridConfiguration);
		}

		// Cannot Support Drill Down
		public void RightLevel()
		{
		}

		// Cannot Support Drill Down
		public void LeftLevel()
		{
		}

		// Cannot Support Drill Down
		public void UpLevel()
		{
		}

		// Cannot Support Drill Down
		public void DownLevel()
		{
		}

		/// <summary>
		/// Used to enable Copy
		/// </summary>
		/// <returns></returns>
		public bool SupportsCopy()
		{
			return false;
		}
		
		/// <summary>
		/// Used to enable Paste
		/// </summary>
		/// <returns></returns>
		public bool SupportsPaste()
		{
			return true;
		}
		
		/// <summary>
		/// Used to enable export
		/// </summary>
		/// <returns></returns>
		public bool SupportsExport()
		{
			return true;

		}
		
		/// <summary>
		/// Used to enable Save
		/// </summary>
		/// <returns></returns>
		public bool SupportsSave()
		{
			return true;
		}
		
		/// <summary>
		/// Used to enable Refresh
		/// </summary>
		/// <returns></returns>
		public bool SupportsRefresh()
		{
			return true;
		}
		
		/// <summary>
		/// Used to enable Delete
		/// </summary>
		/// <returns></returns>
		public bool SupportsDelete()
		{	
			// Menu delete is reported as unsupported; deletions still reach the grids through the
			// Delete key, handled by ProcessCmdKey and the RecordDeleting handlers.
			return false;
			
		}

		/// <summary>
		/// Used to enable print
		/// </summary>
		/// <returns></returns>
		public bool SupportsPrint()
		{
			return true;
		}

		/// <summary>
		/// Used to enableArrangecolumns
		/// </summary>
		/// <returns></returns>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		/// <summary>
		/// Used to enableClear Filter
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearFilter()
		{
			return true;
		}
		
		/// <summary>
		/// Used to enable MasterPropertiesCopy
		/// </summary>
		/// <returns></returns>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}
		
		/// <summary>
		/// Used to enable Insert new Rows
		/// </summary>
		/// <returns></returns>
		public bool SupportsInsertNewRows()
		{
			return true;
		}

		public bool SupportsImportToExcel()
		{
			return true;
		}

		/// <summary>
		/// Used to enable Level
		/// </summary>
		/// <returns></returns>
		public bool SupportsLevel()
		{
			return false;
		}
		
		/// <summary>
		/// Ensures  that a new row is always present in the grid.not acted upon
		/// </summary>
		public void InsertNewRows()
		{
		}
		
		/// <summary>
		/// Used to export collection to excel.not acted upon
		/// </summary>
		public void Export()
		{
		}
		
		/// <summary>
		/// Set by the hosting container; this control only stores the tab control and tab page and
		/// does not read them itself.
		/// </summary>
		public TabControl ParentTabControl
		{
			get
			{
				return this._parentTabControl;
			}
			set
			{
				this._parentTabControl = value;
			}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return this._parentTabPage;
			}
			set
			{
				this._parentTabPage = value;
			}
		}

		#endregion
		#region Event Handlers
		/// <summary>
		///  On selecting a particular ChemicalComponent group in gridConfiguration, chemical componnet and qualifier belonging
		///  to that group are listed in the other two grids
		/// </summary>
		private void gridConfiguration_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			BELLATORPropertyType lrrproptype = null;
			
			// Nothing happens when the group grid has no current position.
			if(gridConfiguration.CurrencyManager.Position!=-1)
			{
				lrrproptype = gridConfiguration.CurrencyManager.Current as BELLATORPropertyType;
				if (lrrproptype != null)
				{
					// Component grid editability follows the selected group; see
					// ApplyStyleForChemicalGP.
					if(lrrproptype.IsChemical == true)
					{
						ApplyStyleForChemicalGP(true);
					}
					else
					{
						ApplyStyleForChemicalGP(false);
					}
				}

				
				//Currency Manager count is not good indicator for showing wheater any item is in the Configuration datagrid
				if (gridConfiguration.CurrencyManager.Count == 0)
				    return;
			
				// Only a plain move onto a row other than the add-new row triggers filtering; the
				// add-new row has no group yet.
				if (e.Table.CurrentRecord != null)
					if (e.Action == CurrentRecordAction.FlatItemChanged &&
						e.Table.CurrentRecord.Kind.ToString() != "AddNewRecord")
					{

						string sSelectedPropertyTypeID = lrrproptype.ID;

						// The working sets are reset to the full originals before filtering.
						// Switching from group A to group B therefore filters all rows, not A's
						// subset, which would hold none of B's rows.
						_BELLATORLookUpQualifiers = _orgLookUpQualifiers;
						_lookUpProperties = _orglookUpProperties;

						_BELLATORLookUpQualifiers = _BELLATORLookUpQualifiers.getLookUpQualifiersForPropType(sSelectedPropertyTypeID);
						_lookUpProperties = _lookUpProperties.getLookUpPropertiesForPropTypeID(sSelectedPropertyTypeID);
						
						RefreshGridQualifiers();
						RefreshGridChemicalComponents();
						return ;
					}
				// After a new group row is ended, the dependent grids are filtered with a null
				// group ID and show whatever those filters return for rows without a group.
				if ((e.Table.CurrentRecord == null && e.Action == CurrentRecordAction.EndAddNew))
				{
					string sSelectedPropertyTypeID = lrrproptype.ID;
					
					_BELLATORLookUpQualifiers = _orgLookUpQualifiers;
					_lookUpProperties = _orglookUpProperties;

					_BELLATORLookUpQualifiers = _BELLATORLookUpQualifiers.getLookUpQualifiersForPropType(null);
					_lookUpProperties = _lookUpProperties.getLookUpPropertiesForPropTypeID(null);
					
					RefreshGridQualifiers();
					RefreshGridChemicalComponents();
				}
				else
				{
					if (gridConfiguration.CurrencyManager.Count > 0)
					{
						if(lrrproptype!=null)
						{
							// Cancelling a new group row while the dirty flag is "1" asks whether
							// to save. Both answers cancel the context change: Yes runs Save, No
							// clears the flag.
							if (e.Action == CurrentRecordAction.CancelAddNew)
							{
								if (this._recordValueChanged == "1")
								{
									if (BELLATORMessagBox.ShowMessage("SID_SAVE_QUES","SID_QUES",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes )
									{
										e.Cancel=true;
										Save();
									}
									else
									{
										this._recordValueChanged = "0";
										e.Cancel=true;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// On selection of a record in gridConfiguration and changes made in  the record results 
		/// in record dirty,i.e,in RecordValueChanged becomming 1 and the following event is raised
		/// </summary>
		private void gridConfiguration_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			this._recordValueChanged = "1";
		}
		
		private void gridConfiguration_TableControlPrepareViewStyleInfo(object sender,
			GridTableControlPrepareViewStyleInfoEventArgs e)
		{
		}

		private void gridChemicalComponents_TableControlPrepareViewStyleInfo(object sender,
			GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			// Header rows up to index 3 and column 0 are skipped. For other cells, column 4 of the
			// same row is read from the model. When it is a StandardValuesCell whose value prints
			// as "True" (the bool.ToString form), the cell being drawn becomes read-only, loses
			// its buttons and is shaded light gray.
			if (e.Inner.RowIndex>3 && e.Inner.ColIndex>0) //for name works always
			{
				if(this.gridChemicalComponents.TableModel.Model[e.Inner.RowIndex, 4].CellType == "StandardValuesCell")
				{
					object value = this.gridChemicalComponents.TableModel.Model[e.Inner.RowIndex, 4].CellValue;
					if(value != null)
					{
						bool isActive = value.ToString() == true.ToString();
						if(isActive == true)
						{
							e.Inner.Style.ReadOnly = true;
							e.Inner.Style.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
							e.Inner.Style.BackColor = Color.LightGray;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// On selection of a record in gridChemicalComponents and changes made in  the record results 
		/// in record dirty,i.e,in RecordValueChanged becomming 1 and the following event is raised
		/// </summary>
		private void gridChemicalComponents_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			// Marks the control dirty, then fills ChemicalFormula and Phase from the chosen
			// material.
			this._recordValueChanged = "1";
			
			try
			{
				string Materialid="";
				Materialid=((Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperty)((Syncfusion.Grouping.Element)e.Record).GetData()).MaterialID.ToString();
			
				// A copy of the materials collection from the data store is filled with just the
				// matching row.
				Valnoria.LightRidge.BusinessObjects.BELLATORMaterials lrrmaterials =(Valnoria.LightRidge.BusinessObjects.BELLATORMaterials) (_bellatorDataStore.GetCopyOfDataStoreObject(typeof(Valnoria.LightRidge.BusinessObjects.BELLATORMaterials)));
				long materialNumber;
				// Empty, "0" or non-numeric material ids skip the lookup, and only the parsed
				// long, formatted with invariant culture, enters the where clause. Example:
				// MaterialID 42 queries "where ID=42" and copies row 0's formula and phase into
				// the record.
				if(Materialid!="" && Materialid!=null && Materialid!="0" && long.TryParse(Materialid, out materialNumber))
				{
					_app.DBManagerObj.PopulateCollection(lrrmaterials,"  where ID="+materialNumber.ToString(System.Globalization.CultureInfo.InvariantCulture));
					_ChemicalFormula=lrrmaterials[0].ChemicalFormula.ToString();
					e.Record.SetValue("ChemicalFormula",_ChemicalFormula);
	
					_Phase=lrrmaterials[0].Phase.ToString();
					e.Record.SetValue("Phase",_Phase);
					
				}
			}
			catch (Exception exp)
			{
				// Any exception in the lookup is logged at INFO level and swallowed, leaving the
				// edit as entered.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UserControlChemicalComponents),"gridChemicalComponents_RecordValueChanged Event:" + exp.Message,Valnoria.Utils.MessageLogger.Logger.Level.INFO);
			}
		}
		
		/// <summary>
		/// On selection of a record in gridQualities and changes made in  the record results 
		/// in record dirty,i.e,in RecordValueChanged becomming 1 and the following event is raised
		/// </summary>
		private void gridQualities_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			this._recordValueChanged = "1";
		}

		/// <summary>
		/// On deleting a record from gridConfiguration various checks are made
		/// for deleting the record and differnt message box's are displayed
		/// corresponding to different checks 
		/// </summary>
		private void gridConfiguration_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// The first RecordDeleting after a Delete key press asks once and stores the answer.
			// If one key press deletes several rows, the later rows reuse that answer without
			// asking.
			if(_isDeletePress)
			{
				DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if (result == DialogResult.Yes)
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}

			if(_isRecordeDel)
			{
								
				// A confirmed group is still kept if the local snapshots show site component
				// properties, master properties or search criteria property types of its type; the
				// first match shows a message and cancels.
				BELLATORPropertyType bellatorSelPropObj=e.Record.GetData() as BELLATORPropertyType;
			
				if(siteCompPpties.FilterPropertiesByPropertyType(bellatorSelPropObj.ID).Count > 0)
				{
					BELLATORMessagBox.ShowMessage("SID_CHEMCOMP_DELETE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
					e.Cancel = true;
				}
				else if(masterPpties.GetMasterPropertiesByPropType(bellatorSelPropObj.ID).Count > 0)
				{
					BELLATORMessagBox.ShowMessage("SID_CHEMCOMP_DELETE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
					e.Cancel = true;
				}
				else if(searchCriteriaPptyTypes.FilterByPropertyType(bellatorSelPropObj.ID).Count > 0)
				{
					BELLATORMessagBox.ShowMessage("SID_CHEMCOMP_DELETE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
					e.Cancel = true;
				}
			}
			else
			{
				// Without a confirmed answer the deletion is cancelled.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Invoked on pressing a command key
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Only records the key press; the key is still passed on to the base handling.
			if (keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// On deleting a record from gridQualities various checks are made
		/// for deleting the record and differnt message box's are displayed
		/// corresponding to different checks 
		/// </summary>
		private void gridQualities_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// Qualifier rows use the same ask-once confirmation as groups but have no reference
			// checks.
			if(_isDeletePress)
			{
				DialogResult result  = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question );
				if(result == DialogResult.Yes)
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			if(!_isRecordeDel)
			{
				e.Cancel = true;
			}
		}

		private void gridChemicalComponents_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// Component rows cannot be deleted from this grid; every deletion is cancelled.
			e.Cancel = true;
		}
		/// <summary>
		/// On opening the qualifier drop down, the drop down is cancelled
		/// if the qualifier belongs to a property type in use and is already stored
		/// </summary>
		private void gridQualities_TableControlCurrentCellShowingDropDown(object sender, GridTableControlCurrentCellShowingDropDownEventArgs e)
		{			
			// Applies only to the column whose header text equals the SID_QUALIFIER header string.
			if (gridQualities.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_QUALIFIER"))
			{
				BELLATORLookUpQualifier lookupqualifier = ((Syncfusion.Grouping.Element)e.TableControl.Table.CurrentRecord).GetData() as Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifier;
				if(lookupqualifier!=null)
				{
					string sPropertyTypeID = (lookupqualifier.PropertyID == null) ? "": lookupqualifier.PropertyID.ToString();
					if(sPropertyTypeID!="")
					{
						// The row's PropertyID must be a key in _htProperties, whose bool prints
						// as "True" and upper-cases to "TRUE" when in use. A qualifier already
						// present at the last load then cannot open its drop-down, while new
						// qualifiers not yet in the table still can.
						if(this._htProperties[sPropertyTypeID].ToString().ToUpper() == "TRUE")
						{
							string qualifierID = (lookupqualifier.LookUpQualifierID == null) ? "": lookupqualifier.LookUpQualifierID.ToString();
							if(this._htLookUpQualifiers.ContainsKey(qualifierID))
								e.Inner.Cancel=true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// On changing the name cell of a chemical component, the change is cancelled
		/// if the component belongs to a property type in use and is already stored
		/// </summary>
		private void gridChemicalComponents_TableControlCurrentCellChanging(object sender, GridTableControlCancelEventArgs e)
		{
			// Same guard for the Name column of components: once a component is in the last load
			// and its group is in use, the cell change is cancelled. Both guards rely on tables
			// from the last InitDataSource, so a component becomes locked after it has been saved
			// and reloaded.
			if (gridChemicalComponents.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_NAME"))
			{
				BELLATORLookUpProperty lookupChemical = ((Syncfusion.Grouping.Element)e.TableControl.Table.CurrentRecord).GetData() as Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperty;
				if(lookupChemical!=null)
				{
					string sPropertyTypeID = (lookupChemical.PropertyID == null) ? "": lookupChemical.PropertyID.ToString();
					if(sPropertyTypeID!="")
					{
						if(this._htProperties[sPropertyTypeID].ToString().ToUpper() == "TRUE")
						{
							string lkupid = (lookupChemical.LookUpPropertiesID == null) ? "": lookupChemical.LookUpPropertiesID.ToString();
							if(this._htLookUpProperties.ContainsKey(lkupid))
								e.Inner.Cancel=true;
						}
					}
				}
			}
		}

		public void ClearSort()
		{
			GridUtils.SyncGridUtilities.ClearSort(gridQualities);
			GridUtils.SyncGridUtilities.ClearSort(gridChemicalComponents);
			GridUtils.SyncGridUtilities.ClearSort(gridConfiguration);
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
			GridUtilities.GridGroupingPrint objPrint;
			// Works like Print: one job for each grid with an active current cell.
			if(this.gridQualities.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridQualities, true);
			}
			if (this.gridChemicalComponents.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridChemicalComponents,true);
			}
			if(this.gridConfiguration.TableControl.CurrentCell.IsActive)
			{
				objPrint = new GridUtilities.GridGroupingPrint();
				objPrint.PrintData(this.gridConfiguration,true);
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
		public void PageSetup()
		{
			GridUtilities.GridGroupingPrint objPrint = new GridUtilities.GridGroupingPrint();
			objPrint.PageSetUp();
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

		public bool PerformDirtyChk
		{
			get { return true;}
		}
		#endregion

		private void gridConfiguration_TableControlCheckBoxClick(object sender, GridTableControlCellClickEventArgs e)
		{
			int rowIndex = e.Inner.RowIndex;
			int colIndex = e.Inner.ColIndex;
			// Reacts only to a click in the column headed by the SID_MODE header string.
			string headerText = e.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex,colIndex).HeaderText;

			if(headerText == BELLATORHeaderText.GetHeaderString("SID_MODE"))
			{
				int propertyNameColumnNumber = 0;
				string strModechange = ((GridStyleInfo)e.TableControl.Table.TableModel[rowIndex,colIndex]).FormattedText;

				// Finds the Name column by header text, scanning from index 1; if none matches,
				// the index stays 0 and the name is read from column 0.
				for(int i = 1 ; i < e.TableControl.TableDescriptor.Columns.Count; i++)
				{
					string columnText = e.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex,i).HeaderText;
					if(columnText == BELLATORHeaderText.GetHeaderString("SID_NAME"))
					{
						propertyNameColumnNumber = i;
						break;
					}
				}
				string propertyName = ((GridStyleInfo)e.TableControl.Table.TableModel[rowIndex,propertyNameColumnNumber]).FormattedText;
				
				// The group is looked up by its displayed name in the grid's own collection.
				BELLATORPropertyType propType = _bellatorPropertyTypes.GetPropertyTypeByName(propertyName);
				
				ArrayList mapObjectsColl = new ArrayList();
				// CheckForMapping returns the BELLATORHistPropCompPropMapping objects of the
				// group; any mapping blocks the Mode change.
				mapObjectsColl = Valnoria.LightRidge.BusinessObjects.BELLATORModel.CheckForMapping(propType);

				if(mapObjectsColl.Count == 0)
				{
					// With no mappings the user confirms, and No cancels the click. The cascade to
					// related records happens later in Save, when the group's ModeID change is
					// committed.
					DialogResult dresult = BELLATORMessagBox.ShowMessage("SID_CASCADE_CHANGES_WITHOUT_RESTART","SID_LABLE",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(dresult == DialogResult.No)
					{
						e.Inner.Cancel = true;
					}
				}
				else
				{
					// With mappings a message is shown, each mapping's ComponentPropertyName and
					// HistTag are logged at DEBUG, and the click is cancelled.
					BELLATORMessagBox.ShowMessage(this,"SID_MAPPING_EXISTS","SID_LABLE",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					for (int j = 0;j<mapObjectsColl.Count;j++)
					{
						BELLATORHistPropCompPropMapping bellatorHistPropCompPropMappingObject = mapObjectsColl[j] as  BELLATORHistPropCompPropMapping;
						Logger.LogMessage(bellatorHistPropCompPropMappingObject.ComponentPropertyName + "  Mapped With HistTag  " + bellatorHistPropCompPropMappingObject.HistTag, Logger.Level.DEBUG);
					}
					
					e.Inner.Cancel = true;
					return;
				}
			}
		}

		private void gridQualities_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
		{
			// Any exception in this check is swallowed, leaving the cell as the user set it.
			try
			{
				// Runs when a drop-down in the SID_QUALIFIER column closes; filter bar cells are
				// ignored.
				if (gridQualities.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_QUALIFIER"))
				{
					if(e.TableControl.CurrentCell.Renderer.CurrentStyle.CellType == "FilterBarCell")
						return ;
					int rowIndex =  e.TableControl.CurrentCell.RowIndex;
                    int colIndex = e.TableControl.CurrentCell.ColIndex;
					string controlValue = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
					string controlText = e.TableControl.CurrentCell.Renderer.ControlText.ToString();
					string celltext = ((GridStyleInfo)e.TableControl.Table.TableModel[rowIndex,colIndex]).FormattedText;
                    // Only a changed selection is checked: the cell's formatted text is compared
                    // with the editor's text. The chosen qualifier's QualifierID is then compared
                    // with every record's QualifierID; a match shows the duplicate message and
                    // resets the cell without deactivating it.
                    if (celltext != controlText)
                    {
                        BELLATORQualifier selectedQualifierObj = Model.Qualifiers.getQualifierObjectForQualifierID(controlValue);
                        if (selectedQualifierObj != null)
                        {

                            foreach (Record recqualifires in e.TableControl.Table.Records)
                            {
                                BELLATORLookUpQualifier lookupqualifires = recqualifires.GetData() as BELLATORLookUpQualifier;
                                if (lookupqualifires.QualifierID != null)
                                {
                                    if (lookupqualifires.QualifierID == selectedQualifierObj.QualifierID)
                                    {
                                        string[] param = { selectedQualifierObj.Name };
                                        BELLATORMessagBox.ShowMessage("SID_DUPLICATE_QUALIFIERS", "SID_LABLE", param, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                        return;
                                    }
                                }
                            }
                        }
                    }
				}
			}
			catch
			{}
		}

		private void TableControl_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void gridChemicalComponents_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			// When a group is current, a component record already in the shared model for that
			// group cancels the record context change.
			if (gridConfiguration.TableControl.Table.CurrentRecord != null)
			{
				object recordObject = this.gridConfiguration.TableControl.Table.CurrentRecord.GetData();
				BELLATORPropertyType lrrpropobj = recordObject as BELLATORPropertyType;
				// Uses the shared model's components rather than the working subset, so components
				// that are not yet saved are not matched.
				BELLATORLookUpProperties chemicalComponents = Valnoria.LightRidge.BusinessObjects.BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(lrrpropobj.ID);
			
				Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl ggc = sender as Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl;
				if (e.Record != null)
				{
					object childRow = e.Record.GetData();
					if (childRow != null)
					{
						BELLATORLookUpProperty compChemObj = childRow as BELLATORLookUpProperty;
						foreach (BELLATORLookUpProperty lkcc in chemicalComponents)
						{
							if (compChemObj.LookUpPropertiesID == lkcc.LookUpPropertiesID)
							{
								e.Cancel = true;
							}
						}
					}
				}
			}
		}

		private void ApplyStyleForChemicalGP(bool isChemicalGP)
		{
			// Sets per-column styles of the component grid. Chemical groups get buttons shown,
			// every column editable and the drop-down on the column headed by SID_IUPACNAME. Other
			// groups get buttons hidden, that drop-down off, and only Name and Description
			// editable.
			foreach(Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor column in gridChemicalComponents.TableDescriptor.Columns)
			{
				if(isChemicalGP)
				{
					((GridStyleInfo)column.Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Show;
					column.ReadOnly = false;
					if(column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_IUPACNAME"))
					{
						column.AllowDropDownCell = true;
					}
				}
				else
				{
					((GridStyleInfo)column.Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
					if(column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_IUPACNAME"))
					{
						column.AllowDropDownCell = false;
					}
					if(column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_NAME") || column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"))
					{
						 column.ReadOnly = false;
					}
					else
					{
						column.ReadOnly = true;
					}
				}
			}

		}
	}
}
