/*
 * Edits complex equipment definitions and the site components grouped under each one, using three
 * Syncfusion grouping grids on a Windows Forms screen. The top-left grid edits the complex
 * equipment list. The bottom-left grid lists site components with a "Select" value per row. The
 * right grid shows the groupings for the record currently selected in the top grid. Entering a
 * record in the top grid filters the master grouping list into the right grid and marks the
 * matching site components, and changing a site component's selection adds or removes a grouping
 * in the grouping lists. Save commits changed equipment and groupings through the application's DB
 * manager and then reloads through resetValues, while Refresh and Undo rebuild every collection
 * from the database.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;

using Valnoria.Utils.MessageLogger;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for ComplexEquipment.
	/// </summary>
	public class ComplexEquipment : System.Windows.Forms.Form,ILRRUIContainer
    {

        #region Private variables
        /// <summary>
        /// Complex equipment definitions shown in the top grid. Save commits the result of its
        /// GetChanges, and InsertNewRows appends blank entries to it.
        /// </summary>
        private BELLATORComplexEquipments _complexEquipmentGrpList;
		/// <summary>
		/// Groupings shown in the right grid. After InitDataSource it is the same instance as
		/// _complexEquipItemsOrg. After a record change in the top grid it is a new collection
		/// holding only that record's groupings, so additions must also reach _complexEquipItemsOrg
		/// for Save to see them.
		/// </summary>
		private BELLATORComplexEquipGroupings _complexEquipmentGrpItemList;
        /// <summary>
        /// Master list of all groupings loaded from the database.
        /// FormDataSourceForComplexEquipItems filters it, and Save reads grouping changes from it
        /// rather than from the filtered list.
        /// </summary>
        private BELLATORComplexEquipGroupings _complexEquipItemsOrg;
        /// <summary>
        /// Application object read from the AppDomain in the constructor; every database load and
        /// commit in this form goes through its DBManagerObj.
        /// </summary>
        BELLATORApp _app;
		private BELLATORSiteComponents _siteComponentsList;
		/// <summary>
		/// When this is "0", InitDataSource creates and loads new collections; when it is "1",
		/// InitDataSource calls RefreshCollection on the existing ones. resetValues sets it to "1"
		/// only for the span of its reload.
		/// </summary>
		private string _resetInvoked = "0";
        private GridRecordNavigationControl gnc = new GridRecordNavigationControl();
        /// <summary>
        /// Wired to the top grid in the constructor and unwired in the Closed handler.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        /// <summary>
        /// Supplies the selection handling for the bottom grid; its selected records are cleared
        /// and set again on each record entry in the top grid.
        /// </summary>
        private GridUnBoundColumn gridUnBoundEquip = new GridUnBoundColumn(); 

        #endregion Private variables

        private System.Windows.Forms.TabControl _parentTabControl;
        private System.Windows.Forms.Panel pnlRightCE;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridEquipmentItems;
        private System.Windows.Forms.Panel pnlleftCE;
        private System.Windows.Forms.Panel pnlFullCE;
        private System.Windows.Forms.Panel pnlLeftCEquip;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridComplexEquipment;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteComponents;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.TabPage _parentTabPage;
        private System.ComponentModel.IContainer components = null;
        
        #region Constructors and Destructors

        /// <summary>
        /// Constructor for ComplexEquipment
        /// </summary>
        public ComplexEquipment()
        {
            // Must run first so the grids exist before anything binds them.
            InitializeComponent();
            // InitDataSource dereferences _app, so the AppDomain slot "AppObject" must hold a
            // BELLATORApp before this form is built; otherwise the `as` cast yields null and the
            // load throws.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Collections must be loaded before bindGrids reads their ItemType and sets them as
            // data sources.
            InitDataSource();
            this._gridExcelFormatter.WireGrid(this.gridComplexEquipment);
            bindGrids();
        }
        #endregion Constructors and Destructors
        /// <summary>
        /// Binds the three grids in a fixed order. Refresh also calls this after InitDataSource has
        /// replaced the collections.
        /// </summary>
        public void bindGrids()
        {
            bindComplexEquipmentGrid();
            bindSiteComponents();
            bindEquipmentItemsGrid();
        }

      
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only when disposing is true; the base call runs in
            // both cases.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ComplexEquipment));
            this.pnlFullCE = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlRightCE = new System.Windows.Forms.Panel();
            this.gridEquipmentItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlleftCE = new System.Windows.Forms.Panel();
            this.pnlLeftCEquip = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.gridSiteComponents = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.gridComplexEquipment = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlFullCE.SuspendLayout();
            this.pnlRightCE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEquipmentItems)).BeginInit();
            this.pnlleftCE.SuspendLayout();
            this.pnlLeftCEquip.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponents)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComplexEquipment)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlFullCE
            // 
            this.pnlFullCE.Controls.Add(this.splitter2);
            this.pnlFullCE.Controls.Add(this.pnlRightCE);
            this.pnlFullCE.Controls.Add(this.pnlleftCE);
            this.pnlFullCE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFullCE.Location = new System.Drawing.Point(0, 0);
            this.pnlFullCE.Name = "pnlFullCE";
            this.pnlFullCE.Size = new System.Drawing.Size(1016, 590);
            this.pnlFullCE.TabIndex = 1;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(760, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 590);
            this.splitter2.TabIndex = 4;
            this.splitter2.TabStop = false;
            // 
            // pnlRightCE
            // 
            this.pnlRightCE.Controls.Add(this.gridEquipmentItems);
            this.pnlRightCE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightCE.Location = new System.Drawing.Point(760, 0);
            this.pnlRightCE.Name = "pnlRightCE";
            this.pnlRightCE.Size = new System.Drawing.Size(256, 590);
            this.pnlRightCE.TabIndex = 2;
            // 
            // gridEquipmentItems
            // 
            this.gridEquipmentItems.BackColor = System.Drawing.SystemColors.Window;
            this.gridEquipmentItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridEquipmentItems.Location = new System.Drawing.Point(0, 0);
            this.gridEquipmentItems.Name = "gridEquipmentItems";
            this.gridEquipmentItems.Size = new System.Drawing.Size(256, 590);
            this.gridEquipmentItems.TabIndex = 0;
            this.gridEquipmentItems.TableDescriptor.AllowEdit = false;
            this.gridEquipmentItems.TableDescriptor.AllowNew = false;
            this.gridEquipmentItems.TableDescriptor.AllowRemove = false;
            this.gridEquipmentItems.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple));
            this.gridEquipmentItems.Text = "gridEquipmentItems";
            this.gridEquipmentItems.TopLevelGroupOptions.CaptionText = "Plant Item(s) included in Complex Equipment : {RecordCount} Items";
            this.gridEquipmentItems.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridEquipmentItems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridEquipmentItems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridEquipmentItems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridEquipmentItems.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridEquipmentItems.VersionInfo = "3.301.0.0";
            // 
            // pnlleftCE
            // 
            this.pnlleftCE.Controls.Add(this.pnlLeftCEquip);
            this.pnlleftCE.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlleftCE.Location = new System.Drawing.Point(0, 0);
            this.pnlleftCE.Name = "pnlleftCE";
            this.pnlleftCE.Size = new System.Drawing.Size(760, 590);
            this.pnlleftCE.TabIndex = 0;
            // 
            // pnlLeftCEquip
            // 
            this.pnlLeftCEquip.Controls.Add(this.pnlBottom);
            this.pnlLeftCEquip.Controls.Add(this.splitter1);
            this.pnlLeftCEquip.Controls.Add(this.pnlTop);
            this.pnlLeftCEquip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeftCEquip.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftCEquip.Name = "pnlLeftCEquip";
            this.pnlLeftCEquip.Size = new System.Drawing.Size(760, 590);
            this.pnlLeftCEquip.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.gridSiteComponents);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 308);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(760, 282);
            this.pnlBottom.TabIndex = 6;
            // 
            // gridSiteComponents
            // 
            this.gridSiteComponents.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteComponents.Location = new System.Drawing.Point(0, 0);
            this.gridSiteComponents.Name = "gridSiteComponents";
            this.gridSiteComponents.Size = new System.Drawing.Size(760, 282);
            this.gridSiteComponents.TabIndex = 3;
            this.gridSiteComponents.Text = "gridSiteComponents";
            this.gridSiteComponents.TopLevelGroupOptions.CaptionText = "Plant Item(s) available for inclusion: {RecordCount} Items";
            this.gridSiteComponents.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteComponents.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteComponents.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteComponents.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridSiteComponents.VersionInfo = "3.301.0.0";
            this.gridSiteComponents.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridSiteComponents_RecordValueChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 304);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(760, 4);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.gridComplexEquipment);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(760, 304);
            this.pnlTop.TabIndex = 4;
            // 
            // gridComplexEquipment
            // 
            this.gridComplexEquipment.BackColor = System.Drawing.SystemColors.Window;
            this.gridComplexEquipment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridComplexEquipment.Location = new System.Drawing.Point(0, 0);
            this.gridComplexEquipment.Name = "gridComplexEquipment";
            this.gridComplexEquipment.Size = new System.Drawing.Size(760, 304);
            this.gridComplexEquipment.TabIndex = 2;
            this.gridComplexEquipment.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
            this.gridComplexEquipment.Text = "gridComplexEquipment";
            this.gridComplexEquipment.TopLevelGroupOptions.CaptionText = "Complex Equipment  Definition: {RecordCount} Items";
            this.gridComplexEquipment.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridComplexEquipment.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridComplexEquipment.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridComplexEquipment.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridComplexEquipment.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridComplexEquipment.TopLevelGroupOptions.ShowFilterBar = true;
            this.gridComplexEquipment.VersionInfo = "3.301.0.0";
            this.gridComplexEquipment.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridComplexEquipment_RecordDeleting);
            // 
            // ComplexEquipment
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1016, 590);
            this.Controls.Add(this.pnlFullCE);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ComplexEquipment";
            this.Tag = "SID_220";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ComplexEquipment_Load);
            this.Closed += new System.EventHandler(this.ComplexEquipment_Closed);
            this.pnlFullCE.ResumeLayout(false);
            this.pnlRightCE.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEquipmentItems)).EndInit();
            this.pnlleftCE.ResumeLayout(false);
            this.pnlLeftCEquip.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteComponents)).EndInit();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComplexEquipment)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets up the top grid: columns generated from the list's item type, relative widths, a
        /// localized caption, editing rights, the record-change handler and a Validations object.
        /// Called from the constructor, Refresh and resetValues.
        /// </summary>
        private void bindComplexEquipmentGrid()
        {
            Hashtable hTable = new Hashtable();
            this.gridComplexEquipment.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridComplexEquipment);
            SyncGridUtilities.InitializeGridColumns(this.gridComplexEquipment, this._complexEquipmentGrpList.ItemType, null);
            
            // Widths are handed to InitializeGridColumnsWidth keyed by column name.
            hTable.Add("Name", 40);
            hTable.Add("Description", 65);
            SyncGridUtilities.InitializeGridColumnsWidth(this.gridComplexEquipment, hTable);
            // The caption places the grid's {RecordCount} placeholder between two localized header
            // strings.
            this.gridComplexEquipment.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMPLEX_EQUIP_DEFINATION") + " { RecordCount } " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridComplexEquipment.DataSource = this._complexEquipmentGrpList;
            this.gridComplexEquipment.TableDescriptor.AllowNew = true;
            this.gridComplexEquipment.TableDescriptor.AllowRemove = true;            
            this.gridComplexEquipment.TableDescriptor.AllowEdit = true;
            this.gridComplexEquipment.TableOptions.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Column | GridSelectionFlags.Table | GridSelectionFlags.Cell | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.Keyboard | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
            this.gridComplexEquipment.ResumeLayout(false);
            // Refresh and resetValues both call this method again, so the handler is removed
            // before it is added.
            this.gridComplexEquipment.CurrentRecordContextChange -= new CurrentRecordContextChangeEventHandler(this.gridComplexEquipment_CurrentRecordContextChange);
            this.gridComplexEquipment.CurrentRecordContextChange += new CurrentRecordContextChangeEventHandler(this.gridComplexEquipment_CurrentRecordContextChange);
            // Registers the list under the name "ParentTable" in the engine's source list set; the
            // right grid registers its own list under the same name.
            this.gridComplexEquipment.Engine.SourceListSet.Add("ParentTable", _complexEquipmentGrpList);
            // Pairs the column name "Description" with the value "255" for the Validations object
            // created next.
            string[,] nColumnSetting = { { "Description", "255" } };
            
            Validations validationObj = new Validations(this.gridComplexEquipment, nColumnSetting); 

        }
        #endregion
        private void InitDataSource()
        {
            
            // A full reload clears any existing collections before replacing them. Each one is
            // null-checked because the first call, from the constructor, runs before any
            // collection exists.
            if (_resetInvoked == "0")
            {
			    if(_complexEquipmentGrpList !=null)
                    _complexEquipmentGrpList.Clear();
			    if(_complexEquipmentGrpItemList!=null)
			        _complexEquipmentGrpItemList.Clear();
                if (_complexEquipItemsOrg != null)
                    _complexEquipItemsOrg.Clear();
			    if(_siteComponentsList !=null)
                    _siteComponentsList.Clear();
			
                // Each PopulateCollection call loads one collection from the database through the
                // application's DB manager.
                _complexEquipmentGrpList = new BELLATORComplexEquipments();
                _app.DBManagerObj.PopulateCollection(_complexEquipmentGrpList, false);              
                
                _siteComponentsList = new BELLATORSiteComponents();
                _app.DBManagerObj.PopulateCollection(_siteComponentsList, false);

                _complexEquipItemsOrg = new BELLATORComplexEquipGroupings();
                _app.DBManagerObj.PopulateCollection(_complexEquipItemsOrg, false);
                // The new instance is replaced at once, so after the next line the items list and
                // the master list are the same object. The ReferenceEquals check in
                // gridSiteComponents_RecordValueChanged depends on this.
                _complexEquipmentGrpItemList = new BELLATORComplexEquipGroupings();
                _complexEquipmentGrpItemList = _complexEquipItemsOrg;
            }
            else
            {
                // This branch keeps the same instances, so grids already bound to them stay bound
                // to them.
                _complexEquipmentGrpList.RefreshCollection();
                _complexEquipmentGrpItemList.RefreshCollection();	
                _siteComponentsList.RefreshCollection();
                _complexEquipItemsOrg.RefreshCollection();
            }
        }

        /// <summary>
        /// Sets up the right grid. Column creation and data binding are left to
        /// ReSetGridComplexEquipItems, which is also called on every record entry in the top grid.
        /// </summary>
        private void bindEquipmentItemsGrid()
        {   
            Hashtable htColFilter = new Hashtable();
            Hashtable hColWidth = new Hashtable();
            this.gridEquipmentItems.SuspendLayout();
            this.gridEquipmentItems.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_INCLUDED_PLANTITEMS") + " { RecordCount } " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridEquipmentItems);
            ReSetGridComplexEquipItems();

            // Replaces the designer's Row and Multiple selection with the full flag set used by
            // the other two grids.
            this.gridEquipmentItems.TableOptions.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Column | GridSelectionFlags.Table | GridSelectionFlags.Cell | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.Keyboard | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;

            this.gridEquipmentItems.ResumeLayout(false);
            this.gridEquipmentItems.Engine.SourceListSet.Add("ParentTable", this._complexEquipmentGrpItemList);
        }

		/// <summary>
		/// Sets up the bottom grid. Columns are first generated from the item type with a filter
		/// table for Name, MasterComponentType and Description, then cleared and rebuilt by hand
		/// after the unbound column is wired.
		/// </summary>
		private void bindSiteComponents()
		{
            Hashtable hTable = new Hashtable();
            Hashtable htColFilter = new Hashtable();
			this.gridSiteComponents.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridSiteComponents);
            this.gridSiteComponents.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANTITEMS_FOR_INCLUSION") + " { RecordCount } " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS") ;

            htColFilter.Add("Name", null);
            htColFilter.Add("MasterComponentType", null);
            htColFilter.Add("Description", null);

            SyncGridUtilities.InitializeGridColumns(this.gridSiteComponents, this._siteComponentsList.ItemType, null, true, htColFilter);

            // The generated column descriptors are discarded here; only what WireGrid and the
            // three Adds below put in remain.
            gridSiteComponents.TableDescriptor.Columns.Clear();

            gridUnBoundEquip.WireGrid(gridSiteComponents);
            gridSiteComponents.TableDescriptor.Columns.Add("Name", "Name");
            gridSiteComponents.TableDescriptor.Columns.Add("Description", "Description");
            gridSiteComponents.TableDescriptor.Columns.Add("Master Component Type", "MasterComponentType_ComponentName");
            
            hTable.Add("Name", 30);
            hTable.Add("Description", 33);
            // Width keys use the mapping name, so the third added column is sized through
            // "MasterComponentType_ComponentName", not its display name.
            hTable.Add("MasterComponentType_ComponentName", 35);
            SyncGridUtilities.InitializeGridColumnsWidth(this.gridSiteComponents, hTable);


            // Indexes count over all columns present after WireGrid and the three Adds. Indexes 1
            // to 3 are made read-only below, which leaves index 0 as the only editable column
            // while AllowEdit is true.
            this.gridSiteComponents.TableDescriptor.Columns[3].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            this.gridSiteComponents.TableDescriptor.Columns[3].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            
            // Rows here can be edited but not added or removed.
            this.gridSiteComponents.TableDescriptor.AllowRemove = false;
            
            this.gridSiteComponents.TableDescriptor.AllowEdit = true;
            this.gridSiteComponents.TableDescriptor.AllowNew = false;
            this.gridSiteComponents.TableDescriptor.Columns[1].ReadOnly = true;            
            this.gridSiteComponents.TableDescriptor.Columns[2].ReadOnly = true;
            this.gridSiteComponents.TableDescriptor.Columns[3].ReadOnly = true;

            

			this.gridSiteComponents.DataSource = this._siteComponentsList;
			this.gridSiteComponents.TableOptions.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Column | GridSelectionFlags.Table | GridSelectionFlags.Cell | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.Keyboard | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
            this.gridSiteComponents.ResumeLayout(false);
            // The same list is registered in the engine's source list set under the name
            // "ChildTable".
            this.gridSiteComponents.Engine.SourceListSet.Add("ChildTable", this._siteComponentsList);
		}

		/// <summary>
		/// Method to reset/refresh 
		/// </summary>
		private void resetValues()
		{
			// Reload after a save. The application's stored equipment and grouping collections are
			// populated again, then InitDataSource runs in refresh mode so the form keeps its
			// current collection instances, and the top and bottom grids are rebound.
			this.gridComplexEquipment.TableControl.Selections.Clear();
			this.clearAllCollections();
			// Must be "1" while InitDataSource runs so it refreshes instead of replacing; it
			// returns to "0" at the end so the next InitDataSource call does a full load.
			_resetInvoked = "1";
            // Populates the objects that the application's data store returns for the two
            // collection types.
            _app.DBManagerObj.PopulateCollection(_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORComplexEquipments)));
            _app.DBManagerObj.PopulateCollection(_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORComplexEquipGroupings)));
			this.InitDataSource();
            // The right grid is not rebound here; it keeps its list until the next record entry in
            // the top grid or a Refresh.
            this.bindComplexEquipmentGrid();
            this.bindSiteComponents();
            _resetInvoked = "0";
        }

        /// <summary>
        /// methods to clean all objects
        /// </summary>
        private void clearAllCollections()
        {
            // Calls RefreshCollection on three of the four lists (_complexEquipItemsOrg is not
            // among them) and repaints the top and bottom grids. Both resetValues and Refresh
            // start with this.
            this._complexEquipmentGrpItemList.RefreshCollection();
            this._complexEquipmentGrpList.RefreshCollection();
            this._siteComponentsList.RefreshCollection();
            this.gridComplexEquipment.TableControl.Refresh();
            this.gridSiteComponents.TableControl.Refresh();
        }

        /// <summary>
        /// Refreshes the site components. With ItemFilter set to "IsSelected = true", it sets
        /// IsSelected to false for each index below Count, then sets ItemFilter back to an empty
        /// string.
        /// </summary>
        private void RefreshSiteCompList()
        {
            _siteComponentsList.RefreshCollection();         
            _siteComponentsList.ItemFilter = "IsSelected = true";
            for (int i = 0; i < _siteComponentsList.Count; i++)
            {
                _siteComponentsList[i].IsSelected = false;

            }
            _siteComponentsList.ItemFilter = "";
        } 


        /// <summary>
        /// Rebuilds the right grid for the current _complexEquipmentGrpItemList. For each
        /// foreign-key property of the item type, a new collection of the attribute's
        /// CollectionType is created and loaded from the database, so every call makes one database
        /// load per foreign key. The property-to-collection map is passed to InitializeGridColumns.
        /// </summary>
        private void ReSetGridComplexEquipItems()
        {
            gridEquipmentItems.TableDescriptor.Relations.Clear();

            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
            Dictionary<string, SymChildDataAttribute> childCollections;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_complexEquipmentGrpItemList.ItemType, out foreignKeys, out childCollections);

            Hashtable propertyCollections = new Hashtable();

            // foreignKeys is a Dictionary, so its keys are unique and the Hashtable.Add below
            // never meets a duplicate key.
            foreach (object key in foreignKeys.Keys)
            {
                string propertyName = (string)key;
                SymForeignKeyFieldAttribute attr = foreignKeys[propertyName];
                object collection = Activator.CreateInstance(attr.CollectionType);
                _app.DBManagerObj.PopulateCollection(collection, false);
                propertyCollections.Add(propertyName, collection);

            }
            SyncGridUtilities.InitializeGridColumns(this.gridEquipmentItems, this._complexEquipmentGrpItemList.ItemType, null, propertyCollections);
            Hashtable hWidth = new Hashtable();
            hWidth.Add("EquipmentID_Name", 180);
            SyncGridUtilities.InitializeGridColumnsWidth(this.gridEquipmentItems, hWidth);
            // The lookup column gets a visible button, and ExclusiveChoiceList is turned off for
            // it.
            this.gridEquipmentItems.TableDescriptor.Columns["EquipmentID_Name"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            this.gridEquipmentItems.TableDescriptor.Columns["EquipmentID_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            // Clearing DataSource first means the next assignment always changes the value, even
            // when the same list instance is passed again.
            this.gridEquipmentItems.DataSource = null;
            this.gridEquipmentItems.DataSource = _complexEquipmentGrpItemList;
            this.gridEquipmentItems.Engine.SourceListSet.Add("ParentTable", _complexEquipmentGrpItemList);
        }

        /// <summary>
        /// Builds a new collection of the groupings in _complexEquipItemsOrg whose ComplexEquipID
        /// equals the argument under string equality. Passing null, as the add-new-row branch does,
        /// selects groupings whose ComplexEquipID is null.
        /// </summary>
        private BELLATORComplexEquipGroupings FormDataSourceForComplexEquipItems(string sComplexEquipID)
        {
            BELLATORComplexEquipGroupings complexItems = new BELLATORComplexEquipGroupings();
            
            IEnumerator ce = _complexEquipItemsOrg.GetEnumerator();
            while (ce.MoveNext())
            {
                // A failure while reading one element is logged at DEBUG level and the loop moves
                // to the next element, so a bad entry leaves it out of the result without aborting
                // the filter.
                try
                {
                    BELLATORComplexEquipGrouping bellatorComplexEquipItem = (BELLATORComplexEquipGrouping)ce.Current;
                    if (bellatorComplexEquipItem != null)
                    {
                        if (bellatorComplexEquipItem.ComplexEquipID == sComplexEquipID)
                            complexItems.Add(bellatorComplexEquipItem);                     
                    }
                }
                catch (Exception ex)
                {
                    //-exception if an element is deleted in the equipment grid
                    Logger.LogMessage(typeof(ComplexEquipment), ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
                }
            }
            return complexItems;
        }
        /// <summary>
        /// gridSite Components_RecordValueChanges
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridSiteComponents_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
        {
           
            // Keeps the grouping lists in step with a site component's "Select" value for the
            // complex equipment current in the top grid. Nothing happens when the top grid has no
            // rows.
            if (gridComplexEquipment.CurrencyManager.Count > 0)
            {	
                BELLATORComplexEquipment complexEquipment = gridComplexEquipment.CurrencyManager.Current as BELLATORComplexEquipment;

                string sEquipmentID;
                // A null ComplexEquipID becomes "", and that string is what a new grouping stores
                // as its ComplexEquipID.
                string sEquipTypeAttrDistrComplexID = complexEquipment.ComplexEquipID == null ? "" : complexEquipment.ComplexEquipID.ToString(SymConverter.Culture);
                if (complexEquipment != null)
                {
                    sEquipmentID = e.Record.GetValue("SiteComponentID").ToString();
                    // "Select" is compared with "TRUE" after upper-casing, so "true" and "True"
                    // match; any other value takes the remove path.
                    if (e.Record.GetValue("Select").ToString().ToUpper() == "TRUE")
                    {
                        // Adds only when no grouping exists yet for this pair. For example, with
                        // C1 current, selecting site component S1 for the first time adds
                        // {EquipmentID S1, ComplexEquipID C1}; a repeated TRUE change finds one
                        // match and adds nothing.
                        if (_complexEquipmentGrpItemList.GetItemsByComplexEquipmentIDSiteCompID(sEquipTypeAttrDistrComplexID, sEquipmentID).Count == 0)
                        {
                            BELLATORComplexEquipGrouping equipGroupAdd = new BELLATORComplexEquipGrouping();
                            equipGroupAdd.EquipmentID = sEquipmentID;
                            equipGroupAdd.ComplexEquipID = sEquipTypeAttrDistrComplexID;
                            this._complexEquipmentGrpItemList.Add(equipGroupAdd);
                            // When the items list is the master list itself, as right after
                            // InitDataSource, the single Add already updated the master. Otherwise
                            // the grouping is added to the master too, so Save sees it.
                            if (!object.ReferenceEquals(this._complexEquipmentGrpItemList, this._complexEquipItemsOrg))
                                this._complexEquipItemsOrg.Add(equipGroupAdd);
                        }
                    }
                    else
                    {
                        if (_complexEquipmentGrpItemList.GetItemsByComplexEquipmentIDSiteCompID(sEquipTypeAttrDistrComplexID, sEquipmentID).Count > 0)
                        {
                            // Only the first matching grouping is removed, from both the filtered
                            // list and the master list.
                            BELLATORComplexEquipGrouping equipGroupRemove = this._complexEquipmentGrpItemList.GetItemsByComplexEquipmentIDSiteCompID(sEquipTypeAttrDistrComplexID, sEquipmentID)[0];
                            this._complexEquipmentGrpItemList.Remove(equipGroupRemove);
                            this._complexEquipItemsOrg.Remove(equipGroupRemove);
                        }
                    }
                }
            }
        }

       /// <summary>
       /// Syncs the right grid and the bottom grid's marks with the record entered in the top grid;
       /// the grids are updated only on EnterRecordComplete.
       /// </summary>
       private void gridComplexEquipment_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
        	this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string sEquipmentID = "";
            string sEquipTypeAttrDistrComplexID="";
            if (e.Action == CurrentRecordAction.EnterRecordComplete)
            {
                if (e.Table.CurrentRecord != null)
                {
                    // Entering the add-new row shows the groupings whose ComplexEquipID is null,
                    // clears every mark in the bottom grid and returns early.
                    if (e.Table.CurrentRecord.Kind.ToString(SymConverter.Culture) == "AddNewRecord")
                    {
                        BELLATORComplexEquipGroupings complexItems = FormDataSourceForComplexEquipItems(null);
                        _complexEquipmentGrpItemList = complexItems;
                        ReSetGridComplexEquipItems();
                        _siteComponentsList.RefreshCollection();
                        gridUnBoundEquip.ClearSelectedRecords();
                        this.gridSiteComponents.TableControl.Refresh();
                        this.gridEquipmentItems.TableControl.Refresh();
                        return;
                    }
                }
            }

            if (gridComplexEquipment.CurrencyManager.Count > 0)
            {
                BELLATORComplexEquipment complexEquipment = gridComplexEquipment.CurrencyManager.Current as BELLATORComplexEquipment;
                sEquipTypeAttrDistrComplexID = complexEquipment.ComplexEquipID == null ? "" : complexEquipment.ComplexEquipID.ToString(SymConverter.Culture);
                if (complexEquipment != null)
                {
                    if (e.Action == CurrentRecordAction.EnterRecordComplete)
                    {
                        gridUnBoundEquip.ClearSelectedRecords();
                        BELLATORComplexEquipGroupings complexItems = FormDataSourceForComplexEquipItems(sEquipTypeAttrDistrComplexID);
                        // The array is sized to the grouping count, and a slot stays null when
                        // GetSiteComponentByID finds nothing. For example, groupings for C1 with
                        // EquipmentIDs S1 and S9, where S9 is not a site component, give [S1's
                        // record, null].
                        object[] selectRecordArray = new object[complexItems.Count];
                        _complexEquipmentGrpItemList = complexItems;
                        ReSetGridComplexEquipItems();
                        
                        for(int i=0; i < _complexEquipmentGrpItemList.Count; i++)
                        {
                            sEquipmentID = _complexEquipmentGrpItemList[i].EquipmentID;
                            BELLATORSiteComponent selectedRec = _siteComponentsList.GetSiteComponentByID(sEquipmentID);
                            if (selectedRec != null)
                            {
                                selectRecordArray[i] = selectedRec;
                            }
                        }

                        // Marks the found site components; ClearSelectedRecords above removed the
                        // previous record's marks first.
                        gridUnBoundEquip.SetSelectedRecords(selectRecordArray);
                        this.gridSiteComponents.Engine.TableControl.Refresh();
                        this.gridEquipmentItems.Refresh();
                    }
                }
            } 
		}
		
		#region Interface events
		private void barItemSave_Clicked(object sender, System.EventArgs e)
		{
			this.Save();
		}


        /// <summary>
        /// Repaints the bottom grid once the form has loaded.
        /// </summary>
        private void ComplexEquipment_Load(object sender, System.EventArgs e)
        {
            this.gridSiteComponents.Refresh();
        }

        /// <summary>
        /// Releases the Excel formatter wired to the top grid in the constructor.
        /// </summary>
        private void ComplexEquipment_Closed(object sender, System.EventArgs e)
        {
            this._gridExcelFormatter.UnwireGrid();
        }

		#endregion

		#region ILRRUIContainer Members

		/// <summary>
		/// Full reload. The collections are refreshed and repainted first. Then, with _resetInvoked
		/// forced to "0", InitDataSource replaces them with new collections from the database and
		/// bindGrids binds all three grids to the new instances.
		/// </summary>
		public void Refresh()
		{
            this.clearAllCollections();
            _resetInvoked = "0";
            InitDataSource();
            this.bindGrids();
            this.gridSiteComponents.Refresh();

			
			

		}

		/// <summary>
		/// Commits the equipment list, then the groupings, then reloads through resetValues and
		/// reports whether anything was saved. A duplicate Name returns before any commit. A commit
		/// error on equipment returns before groupings are touched and without a reload.
		/// </summary>
		public void Save()
		{

            bool isSave = false;
            try
            {
                if (Utilities.CheckDuplicate(_complexEquipmentGrpList, "Name"))
                    return;
                // Count 0 here means there are no equipment changes to commit.
                BELLATORComplexEquipments     equipTypeAttribDistrIDUoms =  this._complexEquipmentGrpList.GetChanges(); 
		        if (equipTypeAttribDistrIDUoms.Count > 0)
                {
                    _app.DBManagerObj.CommitCollection(equipTypeAttribDistrIDUoms);
                    if (equipTypeAttribDistrIDUoms.HasError)
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    isSave = true;
                }

                // Grouping changes come from the master list, so edits made under every complex
                // equipment record are committed, not only those of the current one.
                BELLATORComplexEquipGroupings equipUOMGroupings = this._complexEquipItemsOrg.GetChanges();
                if (equipUOMGroupings.Count > 0)
                {
                    // Warns once if any changed grouping's EquipmentID also appears in the master
                    // list with a different ComplexEquipID, for example {E1, C1} changed while
                    // {E1, C2} exists. The warning does not stop the commit that follows.
                    bool fldFnd = false;
                    foreach (BELLATORComplexEquipGrouping objPrsEquipUOMGrouping in equipUOMGroupings)
                    {
                        string ind = objPrsEquipUOMGrouping.EquipmentID == null ? "" : objPrsEquipUOMGrouping.EquipmentID.ToString(SymConverter.Culture);
                        string uom = objPrsEquipUOMGrouping.ComplexEquipID == null ? "" : objPrsEquipUOMGrouping.ComplexEquipID.ToString(SymConverter.Culture);

                        foreach (BELLATORComplexEquipGrouping objBellatorEquipUomGrouping in this._complexEquipItemsOrg)
                        {
                            if (objBellatorEquipUomGrouping.EquipmentID == ind && objBellatorEquipUomGrouping.ComplexEquipID != uom)
                            {
                                fldFnd = true;
                                break;
                            }

                        }
                        if (fldFnd == true)
                        {
                            Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_CE_EQUIP_WARNING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }

                    // A grouping commit error shows the error message but still falls through to
                    // the reload. isSave keeps any true value already set by the equipment commit.
                    _app.DBManagerObj.CommitCollection(equipUOMGroupings);
                    if (equipUOMGroupings.HasError)
                    {
                        Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        isSave = true;
                }

                equipTypeAttribDistrIDUoms = null;
                equipUOMGroupings = null;
                // The reload runs after both commits so the grids show database state, and the
                // saved or nothing-saved message follows it.
                this.resetValues();
                if (isSave == true)
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
                }
            }
            catch (Exception e)
            {
					// An exception anywhere above is logged at FATAL level and not rethrown, which
					// skips the reload and messages after the failing step.
					Logger.LogMessage(typeof(ComplexEquipment), "Error in Save:" + e.Message, Logger.Level.FATAL);				
            }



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
        /// Method to Print 
        /// </summary>
        public void Print()
        {
            // Prints each grid whose current cell is active, so one call can print more than one
            // grid. PrintPreview repeats this with true as the second argument.
            GridGroupingPrint _gGridPrint;

            if (gridComplexEquipment.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridComplexEquipment, false);
            }
            if (gridEquipmentItems.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridEquipmentItems, false);
            }

            if (gridSiteComponents.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridSiteComponents, false);
            }

        }

        public void Delete()
        {
        }

		public void ArrangeColumns()
		{
		}

		/// <summary>
		/// Clears record filters on the top and bottom grids only; the right grid keeps its
		/// filters.
		/// </summary>
		public void ClearFilter()
		{
			this.gridComplexEquipment.TableDescriptor.RecordFilters.Clear();
			this.gridSiteComponents.TableDescriptor.RecordFilters.Clear();
		}

		public void ImportToExcel()
		{
            // Only the top grid takes part in Excel import.
            SyncGridUtilities.ImportFromExcel(this.gridComplexEquipment);
			
		}

        /// <summary>
        ///  method for to copy data from clipboard to cursor position
        /// </summary>
        public bool SupportsSelectionPaste()
        {
            return true;
        }
        public void SelectionPaste()
        {
            // Clipboard paste goes only into the top grid.
            SyncGridUtilities.PasteSelection(this.gridComplexEquipment);
        }

		#endregion

		#region SupportsMethods

		/// <summary>
		/// The level, clipboard-copy and master-property commands have empty bodies.
		/// </summary>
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
		



		/// <summary>
		/// The Supports methods report which toolbar commands this form offers; each one returns a
		/// constant.
		/// </summary>
		public bool SupportsCopy()
		{
            return false;
		}

		public bool SupportsPaste()
		{
            return true;
		}
        /// <summary>
        /// Boolean method to check wether the excel option is to be enabled or disabled in the toolbar
        /// </summary>
        /// <returns></returns>
        public bool SupportsExport()
        {
            return true;
        }
        /// <summary>
        /// Boolean method to check wether the save option is to be enabled or disabled in the toolbar
        /// </summary>
        /// <returns></returns>
        public bool SupportsSave()
        {
            return true;
        }
        /// <summary>
        /// Boolean method to check wether the refresh option is to be enabled or disabled in the toolbar
        /// </summary>
        /// <returns></returns>
        public bool SupportsRefresh()
        {
            return true;
        }
        /// <summary>
        /// Boolean method to check wether the Delete option is to be enabled or disabled in the toolbar
        /// </summary>
        /// <returns></returns>
        public bool SupportsDelete()
        {
            return false;
        }
        /// <summary>
        /// Boolean method to check wether the print option is to be enabled or disabled in the toolbar
        /// </summary>
        /// <returns></returns>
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

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return true;
        }

        public bool SupportsImportToExcel()
        {
            return true;
        }

        public bool SupportsLevel()
        {
            return false;
        }

		#endregion

        /// <summary>
        /// Asks for a row count, then appends that many blank BELLATORComplexEquipment entries to
        /// the top grid's list. The count is read whatever button closed the dialog but is used
        /// only on OK, and a count of 0 or less adds nothing.
        /// </summary>
        public void InsertNewRows()
        {
            InsertNewRowsForm _iNewRowsForm = new InsertNewRowsForm();
            DialogResult dlgResult = _iNewRowsForm.ShowDialog(this);
            int NewRows = _iNewRowsForm.iNewRows;

            if (dlgResult == DialogResult.OK)
            {
                for (int i = 0; i < NewRows; i++)
                {


                    BELLATORComplexEquipment _bellatorComplexEquipment = new BELLATORComplexEquipment();


                    this._complexEquipmentGrpList.Add(_bellatorComplexEquipment);

                }
                this.gridComplexEquipment.Refresh();

            }
            else
            {
            }
        }

        /// <summary>
        /// Exports only the top grid, and only when its current cell is active; otherwise the
        /// localized export error text is shown.
        /// </summary>
        public void Export()
        {
            if (gridComplexEquipment.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel excelExport = new ExportToExcel(this.gridComplexEquipment);
                excelExport.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }

        /// <summary>
        /// Stored as given; nothing else in this form reads it.
        /// </summary>
        public System.Windows.Forms.TabControl ParentTabControl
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

        public System.Windows.Forms.TabPage ParentTabPage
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

        #region ILRRUIContainer Members


        /// <summary>
        /// Clears sorting on the top and bottom grids only.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(this.gridComplexEquipment);
            SyncGridUtilities.ClearSort(this.gridSiteComponents);
        }

        public bool SupportsClearSort()
        {
            return true;
        }

      #endregion

        #region ILRRUIContainer Members
        /// <summary>
        /// The remaining command methods in these regions have empty bodies, and their Supports
        /// counterparts return false.
        /// </summary>
        public void CopyUOMTypes()
		{
			

		}
        #endregion

        #region ILRRUIContainer Members

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        #endregion

        #region ILRRUIContainer Members


        public void PrintPreview()
        {
            GridGroupingPrint _gGridPrint;

            if (gridComplexEquipment.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridComplexEquipment, true);
            }
            if (gridEquipmentItems.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridEquipmentItems, true);
            }

            if (gridSiteComponents.TableControl.CurrentCell.IsActive)
            {
                _gGridPrint = new GridGroupingPrint();
                _gGridPrint.PrintData(gridSiteComponents, true);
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

        #endregion

        #region ILRRUIContainer Members

        public bool SupportsResultsFilter()
        {
            return false;
        }

        #endregion

        #region ILRRUIContainer Members

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Opens page setup on a new GridGroupingPrint that is not tied to any grid.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint _gGridPrint = new GridGroupingPrint();
            _gGridPrint.PageSetUp();
        }

        /// <summary>
        /// Rolls back pending changes on all three grids, then runs Refresh, which reloads every
        /// collection from the database.
        /// </summary>
        public void Undo()
        {
            SyncGridUtilities.RollBackChanges(this.gridComplexEquipment);
            SyncGridUtilities.RollBackChanges(this.gridEquipmentItems);
            SyncGridUtilities.RollBackChanges(this.gridSiteComponents);
            this.Refresh();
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
       
      #region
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

        #endregion

        #region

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
        /// Set by ProcessCmdKey when the Delete key reaches the form;
        /// gridComplexEquipment_RecordDeleting reads it once and clears it.
        /// </summary>
        private bool _isDeletePress = false;
        /// <summary>
        /// Holds the last answer to the delete confirmation; it outlives the key press that
        /// produced it.
        /// </summary>
        private bool _isRecordeDel = false;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The flag is set, and the key is still passed on to the base handler.
            if (keyData == Keys.Delete)
            {
                _isDeletePress = true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks for confirmation only when a Delete key press preceded the deletion, then clears
        /// the press flag. Any other deletion reuses the last stored answer: it is cancelled until
        /// the user has answered Yes once, and then allowed until a later No.
        /// </summary>
        private void gridComplexEquipment_RecordDeleting(object sender, RecordEventArgs e)
        {
            if (this._isDeletePress)
            {
                DialogResult res = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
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

        #region ILRRUIContainer Members


        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
