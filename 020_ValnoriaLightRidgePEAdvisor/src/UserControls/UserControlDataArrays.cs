/*
 * Shows the standard and user-defined data-array property types, each in an upper grid, with a
 * lower grid listing the lookup elements that belong to the selected array, and writes grid edits
 * back through the application's database manager. InitDataSource loads every collection and the
 * four Bind methods set up columns and bind each grid; the constructor, Refresh and the end of
 * Save all run that same sequence, so each reload replaces the collection objects. Leaving a row
 * in an array grid defers a filter that cuts the full element lists down to that array's ID.
 * Deletions pass a Delete-key confirmation and a Base check that set per-grid flags, which Save
 * reads. Save commits standard elements first, then, only while the user-defined grid has a
 * current row, commits array types (cascading ModeID changes) and their elements.
 */
#region System

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Windows.Forms;

#endregion

#region Valnoria

using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;

#endregion

#region Syncfusion

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms;
using System.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using Syncfusion.Grouping;
using Syncfusion.Styles;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// This user control lets you create arrays defining data, as well as define the standard arrays within the LightRidge system.
	/// </summary>
	public class UserControlDataArrays: System.Windows.Forms.UserControl, ILRRUIContainer
	{
		#region Variables
		/// <summary>
		/// Read from the AppDomain slot "AppObject" in the constructor; every database call in this
		/// control goes through its DBManagerObj.
		/// </summary>
		private BELLATORApp _app ;
		private TabControl _parentTabControl ;
		private TabPage _parentTabPage ;

		/// <summary>
		/// Array lists for the two upper grids: standard arrays are loaded with IsStandard=true,
		/// user-defined ones with IsStandard=false and IsDataArray=true.
		/// </summary>
		private BELLATORPropertyTypes _bellatorPropertyTypesforStandardArrays = null ;
		private BELLATORPropertyTypes _bellatorPropertyTypesforUserDefinedArrays = null ;

		/// <summary>
		/// The _org lists hold every lookup element unfiltered; the matching _bellator lists are
		/// the per-array subsets actually bound to the element grids and are replaced on each
		/// filter.
		/// </summary>
		private BELLATORLookUpProperties _orgStdElements = null ;
		private BELLATORLookUpProperties _bellatorStandardElements = null ;
		private BELLATORLookUpProperties _orgUDElements = null ;
		private BELLATORLookUpProperties _bellatorUserDefinedElements = null ;

		/// <summary>
		/// Taken from the shared child model rather than loaded here: UOM types feed the standard
		/// grid's combo column, and property types are used to resolve a type by name on checkbox
		/// clicks.
		/// </summary>
		private LRRUOMTypes _bellatorUOMTypes = null;
		private BELLATORPropertyTypes _bellatorPropertyTypes = null ;

		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private bool isSaved = false;

		/// <summary>
		/// Wired only to the two editable user-defined grids in the constructor.
		/// </summary>
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		private System.ComponentModel.Container components = null;

		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridStandard;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUserDefined;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUserDefinedElements;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panelDA1;
		private System.Windows.Forms.Panel panelDA2;
		private System.Windows.Forms.Panel panelDA3;
		private System.Windows.Forms.Panel panelDA5;
		private System.Windows.Forms.Panel panel4;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridStandardElements;

		#endregion

		private void InitDataSource()
		{
			// Old collections are emptied before new ones replace them, so anything still bound to
			// or holding the previous objects sees them empty rather than stale.
			if(_bellatorPropertyTypesforStandardArrays != null) _bellatorPropertyTypesforStandardArrays.Clear();
			if(_bellatorPropertyTypesforUserDefinedArrays != null) _bellatorPropertyTypesforUserDefinedArrays.Clear();
			if(_bellatorUserDefinedElements != null) _bellatorUserDefinedElements.Clear();
			if(_bellatorStandardElements != null) _bellatorStandardElements.Clear();
			if(_orgUDElements != null) _orgUDElements.Clear();
			if(_orgStdElements != null) _orgStdElements.Clear();

			_bellatorPropertyTypesforStandardArrays = new BELLATORPropertyTypes();
			_app.DBManagerObj.PopulateCollection(_bellatorPropertyTypesforStandardArrays, " where IsStandard=true", false);

			_bellatorPropertyTypesforUserDefinedArrays = new BELLATORPropertyTypes();
			_app.DBManagerObj.PopulateCollection(_bellatorPropertyTypesforUserDefinedArrays, " where IsStandard=false and IsDataArray=true", false);

			// Both displayed element lists start from this query and stay that way until a row
			// change in an array grid filters them.
			_bellatorStandardElements = new BELLATORLookUpProperties();
			_app.DBManagerObj.PopulateCollection(_bellatorStandardElements, "  where PropertyID=''", false);

			_bellatorUserDefinedElements = new BELLATORLookUpProperties();
			_app.DBManagerObj.PopulateCollection(_bellatorUserDefinedElements, "  where PropertyID=''", false);

			// The unfiltered sources for FilterStandardElementsForCurrent and
			// FilterUserDefinedElementsForCurrent; each filter draws from these, never from the
			// current subset.
			_orgUDElements = new BELLATORLookUpProperties();
			_app.DBManagerObj.PopulateCollection(_orgUDElements, false);

			_orgStdElements = new BELLATORLookUpProperties();
			_app.DBManagerObj.PopulateCollection(_orgStdElements, false);

			_bellatorUOMTypes = BELLATORModel.ChildModel.UomTypes;
			_bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;
		}

		/// <summary>
		/// Sets up the standard-arrays grid as view-only: no add, remove or edit, with a UOM-type
		/// combo display and the Base and InputType columns hidden.
		/// </summary>
		private void BindGridStandard()
		{
			Hashtable hashsizeCol = new Hashtable();
			gridStandard.SuspendLayout();

			// Columns are generated from the collection's item type, so InitDataSource must have
			// run first or ItemType is read from a null collection.
			SyncGridUtilities.InitializeGridColumns(gridStandard,
				gridStandard.TableDescriptor, _bellatorPropertyTypesforStandardArrays.ItemType, null);
			gridStandard.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_STANDARD_DATA_ARRAYS") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			// Width keys are localized header strings, so they only take effect when they equal
			// the header texts produced by InitializeGridColumns.
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"), 50);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), 50);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_MODE"), 20);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_UOM_TYPE"), 50);
			
			SyncGridUtilities.InitializeGridColumnsWidth(gridStandard, hashsizeCol);

			foreach(GridColumnDescriptor gridColumnDescriptor in gridStandard.TableDescriptor.Columns)
			{
				if(gridColumnDescriptor.HeaderText == BELLATORHeaderText.GetHeaderString( "SID_UOM_TYPE" ))
				{
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.CellType = "ComboBox";
					// ExclusiveChoiceList false lets a cell hold a UOMTypeID that is not in the
					// list; the combo maps UOMTypeID values to their Name for display.
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.DataSource = _bellatorUOMTypes;
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.ValueMember = "UOMTypeID";
					gridColumnDescriptor.Appearance.AnyRecordFieldCell.DisplayMember = "Name";
				}
			}

			foreach(GridColumnDescriptor gridColumnDescriptor in gridStandard.TableDescriptor.Columns)
			{
				// Hidden by mapping name through the model's HideCols, so the columns stay in the
				// descriptor and remain bound.
				if(gridColumnDescriptor.HeaderText == BELLATORHeaderText.GetHeaderString( "SID_BASE" ) || gridColumnDescriptor.HeaderText == BELLATORHeaderText.GetHeaderString( "SID_INPUTTYPE" ))
				{
					gridStandard.TableModel.Model.HideCols[gridColumnDescriptor.MappingName] = true;
				}
			}

				gridStandard.TableDescriptor.AllowNew = false;
				gridStandard.TableDescriptor.AllowRemove = false;
				gridStandard.TableDescriptor.AllowEdit = false;
				gridStandard.TableOptions.AllowSelection = GridSelectionFlags.Any;
				gridStandard.DataSource = _bellatorPropertyTypesforStandardArrays;

				gridStandard.ResumeLayout(false);
			
			// The bound collection is also registered with the grid engine under the name
			// "ParentTable"; the refresh methods repeat this after each filter swap.
			gridStandard.Engine.SourceListSet.Add("ParentTable", _bellatorPropertyTypesforStandardArrays);

			// One row of (column header, value) pairs handed to Validations together with the
			// grid.
			string[,] threedigits = new string[1,2]
				{{BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};

			Validations valid = new Validations(gridStandard,threedigits);
		}

		/// <summary>
		/// Sets up the user-defined arrays grid as fully editable; unlike the standard grid, its
		/// Base column is removed rather than hidden.
		/// </summary>
		private void BindGridUserDefined()
		{
			Hashtable hashsizeCol = new Hashtable();
			gridUserDefined.SuspendLayout();

			SyncGridUtilities.InitializeGridColumns(gridUserDefined,
				gridUserDefined.TableDescriptor, _bellatorPropertyTypesforUserDefinedArrays.ItemType, null);
			gridUserDefined.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_USER_DEFINED_DATA_ARRAYS") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"), 60);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), 97);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_MODE"), 20);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_UOM_TYPE"), 50);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_I/O"), 30);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_DERIVATIONTYPE"), 50);
			
			SyncGridUtilities.InitializeGridColumnsWidth(gridUserDefined, hashsizeCol);

			// The Base column's mapping name is only recorded inside the loop and removed
			// afterwards, since removing from Columns while enumerating it would break the
			// foreach.
			string baseColumnName = null;
			foreach(GridColumnDescriptor gridColumnDescriptor in gridUserDefined.TableDescriptor.Columns)
			{
				if(gridColumnDescriptor.HeaderText == BELLATORHeaderText.GetHeaderString( "SID_BASE" ))
				{
					baseColumnName = gridColumnDescriptor.MappingName;
				}
				if(gridColumnDescriptor.HeaderText == BELLATORHeaderText.GetHeaderString( "SID_INPUTTYPE" ))
				{
					gridUserDefined.TableModel.Model.HideCols[gridColumnDescriptor.MappingName] = true;
				}
			}
			if(baseColumnName != null)
				gridUserDefined.TableDescriptor.Columns.Remove(baseColumnName);

				gridUserDefined.TableDescriptor.AllowNew = true;
				gridUserDefined.TableDescriptor.AllowRemove = true;
				gridUserDefined.TableDescriptor.AllowEdit = true;
				gridUserDefined.TableOptions.AllowSelection = GridSelectionFlags.Any;
				gridUserDefined.DataSource = _bellatorPropertyTypesforUserDefinedArrays;

				gridUserDefined.ResumeLayout(false);
			
			gridUserDefined.Engine.SourceListSet.Add("ParentTable", _bellatorPropertyTypesforUserDefinedArrays);

			string[,] threedigits = new string[1,2]
				{{BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};

			Validations valid = new Validations(gridUserDefined,threedigits);
		}

		/// <summary>
		/// Sets up the standard element grid with exactly three columns, Name, Description and
		/// Term, where only Term can be edited.
		/// </summary>
		private void BindGridStandardElements()
		{
			Hashtable hashsizeCol = new Hashtable();
			Hashtable alignCol = new Hashtable();
			gridStandardElements.SuspendLayout();

			// Maps property names to header texts for the extended InitializeGridColumns overload.
			alignCol.Add("Name", BELLATORHeaderText.GetHeaderString("SID_NAME"));
			alignCol.Add("Description", BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"));
			alignCol.Add("Term", BELLATORHeaderText.GetHeaderString("SID_TERM"));

			SyncGridUtilities.InitializeGridColumns(gridStandardElements,
				gridStandardElements.TableDescriptor, _bellatorStandardElements.ItemType, null, true, null, alignCol, false);

			// Whatever columns the generator produced are dropped so that only the three added
			// below remain.
			gridStandardElements.TableDescriptor.Columns.Clear();

			gridStandardElements.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_CONSTITUENTS_SELECTION") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			gridStandardElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"),"Name");
			gridStandardElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"Description");
			gridStandardElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_TERM"),"Term");

			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"), 43);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), 45);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_TERM"), 28);
			// Name and Description become static, read-only and light gray, leaving Term as the
			// only editable cell; rows cannot be added or removed.
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_NAME")].Appearance.AnyRecordFieldCell.CellType = "Static";
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION")].Appearance.AnyRecordFieldCell.CellType = "Static";
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_NAME")].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION")].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_NAME")].Appearance.AnyRecordFieldCell.BackColor = Color.LightGray;
			gridStandardElements.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION")].Appearance.AnyRecordFieldCell.BackColor = Color.LightGray;

			gridStandardElements.TableControl.Refresh();

			gridStandardElements.TableDescriptor.AllowNew = false;
			gridStandardElements.TableDescriptor.AllowRemove = false;

			gridStandardElements.TableDescriptor.AllowEdit = true;
			gridStandardElements.DataSource = _bellatorStandardElements;
			gridStandardElements.TableOptions.AllowSelection = GridSelectionFlags.Any;
			gridStandardElements.ResumeLayout(false);
			
			gridStandardElements.Engine.SourceListSet.Add("ParentTable", _bellatorStandardElements);

			string[,] threedigits = new string[1,2]
				{{BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};
			
			Validations valid = new Validations(gridStandardElements,threedigits);
		}

		/// <summary>
		/// Sets up the user-defined element grid with the same three columns as the standard one,
		/// but all editable and with rows that can be added and removed.
		/// </summary>
		private void BindGridUserDefinedElements()
		{
			Hashtable hashsizeCol = new Hashtable();

			SyncGridUtilities.InitializeGridColumns(gridUserDefinedElements,
				gridUserDefinedElements.TableDescriptor, _bellatorUserDefinedElements.ItemType, null);

			gridUserDefinedElements.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_CONSTITUENTS_SELECTION") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			gridUserDefinedElements.TableDescriptor.Columns.Clear();
			gridUserDefinedElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"),"Name");
			gridUserDefinedElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"Description");
			gridUserDefinedElements.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_TERM"),"Term");

			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"), 50);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), 83);
			hashsizeCol.Add(BELLATORHeaderText.GetHeaderString("SID_TERM"), 25);
			
			SyncGridUtilities.InitializeGridColumnsWidth(gridUserDefinedElements, hashsizeCol);
			gridUserDefinedElements.TableControl.Refresh();

			gridUserDefinedElements.TableDescriptor.AllowNew = true;
			gridUserDefinedElements.TableDescriptor.AllowRemove = true;
			
			gridUserDefinedElements.TableDescriptor.AllowEdit = true;
			gridUserDefinedElements.DataSource = _bellatorUserDefinedElements;
			gridUserDefinedElements.TableOptions.AllowSelection = GridSelectionFlags.Any;
			gridUserDefinedElements.ResumeLayout(false);
			
			gridUserDefinedElements.Engine.SourceListSet.Add("ParentTable", _bellatorUserDefinedElements);

			string[,] threedigits = new string[1,2]
				{{BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};
			
			Validations valid = new Validations(gridUserDefinedElements,threedigits);
		}

		/// <summary>
		/// Rebinds after a filter has replaced _bellatorUserDefinedElements with a new collection
		/// object; the grid would otherwise still show the old one.
		/// </summary>
		private void RefreshUserDefinedElements()
		{
			gridUserDefinedElements.DataSource = _bellatorUserDefinedElements;	
			gridUserDefinedElements.Engine.SourceListSet.Add("ParentTable", _bellatorUserDefinedElements);				
		}

		/// <summary>
		/// Run through BeginInvoke after a row exit, so by then the currency manager points at the
		/// newly selected array; it does nothing when no row is current or the current item is not
		/// a BELLATORPropertyType.
		/// </summary>
		private void FilterStandardElementsForCurrent()
		{
			if(gridStandard.CurrencyManager.Position == -1) return;
			BELLATORPropertyType bellatorPropType = gridStandard.CurrencyManager.Current as BELLATORPropertyType;
			if(bellatorPropType == null) return;
			// A subset is built from the full list by the array's ID, for example an array with ID
			// "A" shows only elements whose property type ID is "A".
			_bellatorStandardElements = _orgStdElements.getLookUpPropertiesForPropTypeID(bellatorPropType.ID);
			RefreshStandardElements();
		}

		private void FilterUserDefinedElementsForCurrent()
		{
			if(gridUserDefined.CurrencyManager.Position == -1) return;
			BELLATORPropertyType bellatorPropType = gridUserDefined.CurrencyManager.Current as BELLATORPropertyType;
			if(bellatorPropType == null) return;
			// Unlike the standard filter, the subset is refreshed before rebinding.
			_bellatorUserDefinedElements = _orgUDElements.getLookUpPropertiesForPropTypeID(bellatorPropType.ID);
			_bellatorUserDefinedElements.RefreshCollection();
			RefreshUserDefinedElements();
		}

		/// <summary>
		/// Same rebinding step as RefreshUserDefinedElements, for the standard element grid.
		/// </summary>
		private void RefreshStandardElements()
		{
			gridStandardElements.DataSource = _bellatorStandardElements;	
			gridStandardElements.Engine.SourceListSet.Add("ParentTable",_bellatorStandardElements );				
		}

		#region Component Designer generated code

		/// <summary>
		/// Constructor : Creates an instance of the control
		/// </summary>
		public UserControlDataArrays()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This slot must already hold the application object; InitDataSource dereferences _app
			// right away.
			_app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_gridExcelFormatter.WireGrid(gridUserDefined);
			_gridExcelFormatter.WireGrid(gridUserDefinedElements);

			//Binding the Grid to the collection
			InitDataSource();

			// gridStandard does not get the shared look and feel, so it keeps the static,
			// light-gray appearance set in InitializeComponent.
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridUserDefined );
			SyncGridUtilities.InitializeGridLookAndFeel( this.gridStandardElements );
 			SyncGridUtilities.InitializeGridLookAndFeel(this.gridUserDefinedElements );
		  
			// Each Bind reads the ItemType of a collection created by InitDataSource, so that call
			// must stay first.
			BindGridStandard();
			BindGridStandardElements();
			BindGridUserDefined();
			BindGridUserDefinedElements();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the grids are released through the
			// control's child collection by base.Dispose.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
		
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridStandard = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridUserDefined = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridUserDefinedElements = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panelDA1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelDA2 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelDA3 = new System.Windows.Forms.Panel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panelDA5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gridStandardElements = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridStandard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefined)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefinedElements)).BeginInit();
            this.panelDA1.SuspendLayout();
            this.panelDA2.SuspendLayout();
            this.panelDA3.SuspendLayout();
            this.panelDA5.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridStandardElements)).BeginInit();
            this.SuspendLayout();
            // 
            // gridStandard
            // 
            this.gridStandard.Appearance.AnyRecordFieldCell.CellType = "Static";
            this.gridStandard.Appearance.AnyRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
            this.gridStandard.BackColor = System.Drawing.SystemColors.Window;
            this.gridStandard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridStandard.Location = new System.Drawing.Point(0, 0);
            this.gridStandard.Name = "gridStandard";
            this.gridStandard.Size = new System.Drawing.Size(200, 100);
            this.gridStandard.TabIndex = 1;
            this.gridStandard.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple;
            this.gridStandard.Text = "gridGroupingControl1";
            this.gridStandard.TopLevelGroupOptions.CaptionText = "Standard  Data  Arrays: {RecordCount} Items";
            this.gridStandard.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridStandard.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridStandard.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridStandard.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridStandard.VersionInfo = "3.301.0.0";
            this.gridStandard.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridStandard_RecordDeleting);
            this.gridStandard.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridStandard_CurrentRecordContextChange);
            this.gridStandard.Click += new System.EventHandler(this.gridStandard_Click);
            // 
            // gridUserDefined
            // 
            this.gridUserDefined.BackColor = System.Drawing.SystemColors.Window;
            this.gridUserDefined.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUserDefined.Location = new System.Drawing.Point(0, 0);
            this.gridUserDefined.Name = "gridUserDefined";
            this.gridUserDefined.Size = new System.Drawing.Size(781, 100);
            this.gridUserDefined.TabIndex = 3;
            this.gridUserDefined.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridUserDefined.Text = "gridGroupingControl4";
            this.gridUserDefined.TopLevelGroupOptions.CaptionText = "User Defined  Data Arrays: {RecordCount} Items";
            this.gridUserDefined.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUserDefined.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUserDefined.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUserDefined.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUserDefined.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUserDefined.VersionInfo = "3.301.0.0";
            this.gridUserDefined.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridUserDefined_RecordDeleting);
            this.gridUserDefined.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridUserDefined_TableControlCheckBoxClick);
            this.gridUserDefined.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridUserDefined_CurrentRecordContextChange);
            // 
            // gridUserDefinedElements
            // 
            this.gridUserDefinedElements.BackColor = System.Drawing.SystemColors.Window;
            this.gridUserDefinedElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUserDefinedElements.Location = new System.Drawing.Point(0, 0);
            this.gridUserDefinedElements.Name = "gridUserDefinedElements";
            this.gridUserDefinedElements.Size = new System.Drawing.Size(781, 481);
            this.gridUserDefinedElements.TabIndex = 2;
            this.gridUserDefinedElements.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridUserDefinedElements.Text = "gridGroupingControl3";
            this.gridUserDefinedElements.TopLevelGroupOptions.CaptionText = "Constituents Selection : {RecordCount} Items";
            this.gridUserDefinedElements.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUserDefinedElements.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUserDefinedElements.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUserDefinedElements.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUserDefinedElements.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUserDefinedElements.VersionInfo = "3.301.0.0";
            this.gridUserDefinedElements.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridUserDefinedElements_RecordDeleting);
            this.gridUserDefinedElements.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridUserDefinedElements_RecordValueChanged);
            this.gridUserDefinedElements.RecordValueChanging += new Syncfusion.Grouping.RecordValueChangingEventHandler(this.gridUserDefinedElements_RecordValueChanging);
            this.gridUserDefinedElements.Click += new System.EventHandler(this.gridUserDefinedElements_Click);
            // 
            // panelDA1
            // 
            this.panelDA1.Controls.Add(this.panel4);
            this.panelDA1.Controls.Add(this.splitter1);
            this.panelDA1.Controls.Add(this.panelDA2);
            this.panelDA1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDA1.Location = new System.Drawing.Point(0, 0);
            this.panelDA1.Name = "panelDA1";
            this.panelDA1.Size = new System.Drawing.Size(200, 584);
            this.panelDA1.TabIndex = 9;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 100);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(200, 3);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // panelDA2
            // 
            this.panelDA2.Controls.Add(this.gridStandard);
            this.panelDA2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDA2.Location = new System.Drawing.Point(0, 0);
            this.panelDA2.Name = "panelDA2";
            this.panelDA2.TabIndex = 5;
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(200, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 584);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // panelDA3
            // 
            this.panelDA3.Controls.Add(this.gridUserDefined);
            this.panelDA3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDA3.Location = new System.Drawing.Point(203, 0);
            this.panelDA3.Name = "panelDA3";
            this.panelDA3.Size = new System.Drawing.Size(781, 100);
            this.panelDA3.TabIndex = 8;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(203, 100);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(781, 3);
            this.splitter3.TabIndex = 7;
            this.splitter3.TabStop = false;
            // 
            // panelDA5
            // 
            this.panelDA5.Controls.Add(this.gridUserDefinedElements);
            this.panelDA5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDA5.Location = new System.Drawing.Point(203, 103);
            this.panelDA5.Name = "panelDA5";
            this.panelDA5.Size = new System.Drawing.Size(781, 481);
            this.panelDA5.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.gridStandardElements);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 103);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 481);
            this.panel4.TabIndex = 6;
            // 
            // gridStandardElements
            // 
            this.gridStandardElements.BackColor = System.Drawing.SystemColors.Window;
            this.gridStandardElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridStandardElements.Location = new System.Drawing.Point(0, 0);
            this.gridStandardElements.Name = "gridStandardElements";
            this.gridStandardElements.Size = new System.Drawing.Size(200, 481);
            this.gridStandardElements.TabIndex = 3;
            this.gridStandardElements.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridStandardElements.Text = "gridGroupingControl3";
            this.gridStandardElements.TopLevelGroupOptions.CaptionText = "Constituents Selection : {RecordCount} Items";
            this.gridStandardElements.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridStandardElements.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridStandardElements.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridStandardElements.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridStandardElements.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridStandardElements.VersionInfo = "3.301.0.0";
            // 
            // UserControlDataArrays
            // 
            this.Controls.Add(this.panelDA5);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.panelDA3);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelDA1);
            this.Name = "UserControlDataArrays";
            this.Size = new System.Drawing.Size(984, 584);
            ((System.ComponentModel.ISupportInitialize)(this.gridStandard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefined)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserDefinedElements)).EndInit();
            this.panelDA1.ResumeLayout(false);
            this.panelDA2.ResumeLayout(false);
            this.panelDA3.ResumeLayout(false);
            this.panelDA5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridStandardElements)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
		 

		#region Delete and spacebar comparison

		/// <summary>
		/// Set when Delete is pressed and consumed by the first RecordDeleting handler that runs;
		/// _isRecordeDel holds the last confirmation answer and is shared by all four grids.
		/// </summary>
		private bool _isDeletePress = false;
		private bool _isRecordeDel = false;


		/// <summary>
		/// Only a bare Delete matches, since keyData includes modifiers, so Shift+Delete leaves the
		/// flag unset; the key is still passed on to base for normal handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData )
		{
			if ( keyData == Keys.Delete )
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey( ref msg, keyData );
		}
		/// <summary>
		/// Record get deleting
		/// </summary>		
		private void gridStandardElements_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// The prompt appears only when Delete set the flag; otherwise the last answer stored
			// in _isRecordeDel decides, and it starts out false, so deletes are cancelled.
			if( _isDeletePress )
			{
				DialogResult res = BELLATORMessagBox.ShowMessage( "SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo , MessageBoxIcon.Question );
				if ( res == DialogResult.Yes )
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			
			if ( _isRecordeDel )
			{
				BELLATORLookUpProperty bellatorLkPropty = e.Record.GetData() as BELLATORLookUpProperty;
				// Base elements are never removed, whatever the answer; e.g. Delete, then Yes, on
				// a Base row still cancels.
				if ( bellatorLkPropty.Base )
				{
					e.Cancel = true;
				}
				else
				{
					gridStandardElmntsRecordDeleting = true;
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Record get Value changed
		/// </summary>		
		private void gridStandardElements_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			// Any value change marks the control dirty, which the array grids' RowMoved branch
			// checks before prompting to save.
			_recordValueChanged = "1";
		}

		/// <summary>
		/// Which cells r going to be read only indicates thro backcolor gray
		/// </summary>		
		private void gridStandardElements_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			// Applies only to rows past index 3 and columns past 0; a row whose column 3 checkbox
			// holds true (in the SymConverter culture) is shown gray and read-only.
			if(e.Inner.RowIndex > 3 && e.Inner.ColIndex > 0)
			{
				if( gridStandardElements.TableModel.Model[e.Inner.RowIndex,3].CellType =="CheckBox")
				{
					object val = gridStandardElements.TableModel.Model[e.Inner.RowIndex,3].CellValue;
					if( val != null)
					{
						if( val.ToString() == true.ToString(SymConverter.Culture ))
						{
							e.Inner.Style.ReadOnly = true;
							e.Inner.Style.BackColor = Color.LightGray;
						}
					}
				
				}
			}
		}
		
		/// <summary>
		/// Reacts to current-record changes in the standard arrays grid: rebuilds the element grid
		/// on row exit, clears it for a new row, and offers to save pending edits when the row
		/// moves.
		/// </summary>
		private void gridStandard_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
		{
			BELLATORPropertyType bellatorPropType = null;

			// Nothing happens without a current position or with an empty list; the later Position
			// check therefore always succeeds.
			if(gridStandard.CurrencyManager.Position == -1 ) return;

			// Get the current BELLATORPropertyType
			if(gridStandard.CurrencyManager.Position != -1)
			{
				bellatorPropType = gridStandard.CurrencyManager.Current as BELLATORPropertyType;
			}

			if(gridStandard.CurrencyManager.Count == 0)
				return;

			if(e.Table.CurrentRecord != null)
			{
				// An AddNewRecord row exit is excluded, so leaving the add-new row does not filter
				// the element grid.
				if(e.Action == CurrentRecordAction.RowExit && e.Table.CurrentRecord.Kind.ToString(SymConverter.Culture) != "AddNewRecord")
				{
					// When the row is left, the element grid is rebuilt once the move completes,
					// for the array the currency manager then holds.
					// The filter is run on the full, unfiltered element list each time, so moving
					// between arrays never narrows an already filtered subset.
					BeginInvoke(new MethodInvoker(FilterStandardElementsForCurrent));

					return;
				}
			}

			// Starting a new record shows the subset for a null type ID in place of the previous
			// array's elements.
			if((e.Table.CurrentRecord == null) &&
				(e.Action == CurrentRecordAction.BeginAdd))
			{
				string propID = bellatorPropType.ID;
			
				_bellatorStandardElements = _orgStdElements;
				_bellatorStandardElements = _bellatorStandardElements.getLookUpPropertiesForPropTypeID(null);
				RefreshStandardElements();
			}
			else
			{
				if(gridStandard.CurrencyManager.Count > 0)
				{
					if(bellatorPropType != null)
					{

						// Ask the user if he wants to save changes made to the primary collection
						if(e.Action == CurrentRecordAction.RowMoved)
						{
							// _recordValueChanged is "1" after an element edit; Yes cancels the
							// move and saves, while No only clears the flag and leaves the edits
							// in memory.
							if(_recordValueChanged=="1")
							{
								if ( BELLATORMessagBox.ShowMessage( "SID_SAVE_QUES", "SID_QUES", MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									e.Cancel = true;
									Save();
								}
								else
									_recordValueChanged="0";
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Same confirmation and Base rule as the element handler, applied to standard array types;
		/// a kept deletion sets gridStandardRecordDeleting.
		/// </summary>
		private void gridStandard_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if( _isDeletePress )
			{
				DialogResult res = BELLATORMessagBox.ShowMessage( "SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo , MessageBoxIcon.Question );
				if ( res == DialogResult.Yes )
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			
			if ( _isRecordeDel )
			{
				BELLATORPropertyType bellatorPropty = e.Record.GetData() as BELLATORPropertyType;
				if ( bellatorPropty.Base )
				{
					e.Cancel = true;
				}
				else
				{
					gridStandardRecordDeleting = true;
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Confirms deletion of user-defined elements; a kept deletion sets
		/// gridUserDefinedElmntsRecordDeleting so Save commits it.
		/// </summary>
		private void gridUserDefinedElements_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if( _isDeletePress )
			{
				DialogResult res = BELLATORMessagBox.ShowMessage( "SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo , MessageBoxIcon.Question );
				if ( res == DialogResult.Yes )
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			
			if ( _isRecordeDel )
			{
				BELLATORLookUpProperty bellatorLkPropty = e.Record.GetData() as BELLATORLookUpProperty;
				if ( bellatorLkPropty.Base )
				{
					e.Cancel = true;
				}
				else
				{
					gridUserDefinedElmntsRecordDeleting = true;
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same flow as the standard grid's handler, acting on the user-defined arrays and their
		/// element grid.
		/// </summary>
		private void gridUserDefined_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
		{
			BELLATORPropertyType bellatorPropType = null;

			if(gridUserDefined.CurrencyManager.Position == -1 ) return;

			// Get the current BELLATORPropertyType
			if(gridUserDefined.CurrencyManager.Position != -1)
			{
				bellatorPropType = gridUserDefined.CurrencyManager.Current as BELLATORPropertyType;
			}

			if(gridUserDefined.CurrencyManager.Count == 0)
				return;

			if(e.Table.CurrentRecord != null)
			{
				if(e.Action == CurrentRecordAction.RowExit && e.Table.CurrentRecord.Kind.ToString(SymConverter.Culture) != "AddNewRecord")
				{
					BeginInvoke(new MethodInvoker(FilterUserDefinedElementsForCurrent));

					return;
				}
			}

			if((e.Table.CurrentRecord == null) &&
				(e.Action == CurrentRecordAction.BeginAdd))
			{
				string propID = bellatorPropType.ID;
			
				_bellatorUserDefinedElements = _orgUDElements;
				_bellatorUserDefinedElements = _bellatorUserDefinedElements.getLookUpPropertiesForPropTypeID(null);
				RefreshUserDefinedElements();
			}
			else
			{
				if(gridUserDefined.CurrencyManager.Count > 0)
				{
					if(bellatorPropType != null)
					{

						// Ask the user if he wants to save changes made to the primary collection
						if(e.Action == CurrentRecordAction.RowMoved)
						{
							if(_recordValueChanged=="1")
							{
								if ( BELLATORMessagBox.ShowMessage( "SID_SAVE_QUES", "SID_QUES", MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									e.Cancel = true;
									Save();
								}
								else
									_recordValueChanged="0";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Confirms deletion of user-defined array types; a kept deletion sets
		/// gridUDRecordDeleting, which makes Save commit the type changes before validating names.
		/// </summary>
		private void gridUserDefined_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if( _isDeletePress )
			{
				DialogResult res = BELLATORMessagBox.ShowMessage( "SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo , MessageBoxIcon.Question );
				if ( res == DialogResult.Yes )
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
				
			if ( _isRecordeDel )
			{
				BELLATORPropertyType bellatorPropty = e.Record.GetData() as BELLATORPropertyType;
				if ( bellatorPropty.Base )
				{
					e.Cancel = true;
				}
				else
				{
					gridUDRecordDeleting = true;
				}
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Record get Value changed
		/// </summary>		
		private void gridUserDefinedElements_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			_recordValueChanged = "1";
		}

		#endregion


		#region ILRRUIComponent Members

		/// <summary>
		/// Used to reflect refresh request from MainMenu
		/// </summary>
		public void Refresh()
		{
			// Reloads everything from the database into new collections, so unsaved edits in the
			// grids are dropped.
			InitDataSource();
			BindGridStandard();
			BindGridStandardElements();
			BindGridUserDefined();
			BindGridUserDefinedElements();	

			_recordValueChanged = "0";
		}

		/// <summary>
		/// Per-grid flags set by the RecordDeleting handlers when a deletion is let through; Save
		/// clears the two user-defined ones after committing.
		/// </summary>
		private bool gridStandardElmntsRecordDeleting = false;
		private bool gridUserDefinedElmntsRecordDeleting = false;
		private bool gridStandardRecordDeleting = false;
		private bool gridUDRecordDeleting = false;

		/// <summary>
		/// Used to reflect Save request from MainMenu - Saves the changed records in the grids on Data Arrays Tab.
		/// </summary>
		public void Save()
		{
			//Should be saved before the User Defined Arrays
			BELLATORLookUpProperties CheckChangesbeforeUserdefinedtypechanges = _bellatorStandardElements.GetChanges();
			// Standard element edits (the Term column) are committed whether or not any
			// user-defined row is current.
			if((CheckChangesbeforeUserdefinedtypechanges.Count > 0) )
			{
				_app.DBManagerObj.CommitCollection(CheckChangesbeforeUserdefinedtypechanges);
				OptionsUserControl.saved = true;
				CheckChangesbeforeUserdefinedtypechanges.RefreshCollection();
				_bellatorStandardElements.RefreshCollection();
			}

			// All user-defined work below is skipped when that grid has no current row, and the
			// reload at the end still runs.
			if(gridUserDefined.CurrencyManager.Position != -1)
			{
				// Pending deletions of array types are committed first, ahead of the name check,
				// so they persist even when the save is aborted below.
				if(gridUDRecordDeleting)
				{
					BELLATORPropertyTypes bellatorPropertyTypesChanges = _bellatorPropertyTypesforUserDefinedArrays.GetChanges();
					if((bellatorPropertyTypesChanges.Count > 0) )
					{
						_app.DBManagerObj.CommitCollection(bellatorPropertyTypesChanges);
						OptionsUserControl.saved = true;
						gridUDRecordDeleting = false;
					}
				}
			
				// Any user-defined array whose PropertyType is null or empty stops the save with a
				// message; the method returns before the reload, so the grids keep their unsaved
				// state.
				foreach(BELLATORPropertyType prop in _bellatorPropertyTypesforUserDefinedArrays)
				{
					if(prop.PropertyType == null || prop.PropertyType == "")
					{
						BELLATORMessagBox.ShowMessage( "SID_SAVEABORT_NAME_NULL", "SID_LABEL", MessageBoxButtons.OK , MessageBoxIcon.Error);
						return;
					}
				}
			
				if(gridUserDefined.CurrencyManager.Position != -1)
				{
					BELLATORPropertyType prop = null;
					BELLATORPropertyTypes propTypes = gridUserDefined.CurrencyManager.List as BELLATORPropertyTypes;
					// Every row in the grid is forced to IsDataArray true, so new rows entered
					// here are stored as data arrays.
					for(int i=0;i<propTypes.Count;i++)
					{
						prop = propTypes[i];
						if(!prop.IsDataArray)
							prop.IsDataArray = true;
					}

					if(propTypes.GetChanges().Count > 0)
					{
						BELLATORPropertyTypes changes = propTypes.GetChanges();
						foreach(BELLATORPropertyType pt in changes)
						{
							// Only updated types whose changed columns include ModeID cascade the
							// new ModeID value to dependent records.
							if(pt.ObjectState == DBOperation.Update && pt.ArrListUpdatedColNames.Contains("ModeID"))
							{
								System.Collections.ArrayList changedSiteGroupPropertyQualifierValues = new System.Collections.ArrayList();
								System.Collections.ArrayList siteGroupPropertyQualifierValues = new System.Collections.ArrayList();
								bool propMode = pt.ModeID;

								// Returns the qualifier values to drop and their replacements;
								// both lists are applied to the in-memory model and to the
								// database.
								BELLATORModel.CascadeGPChanges(pt, propMode, out siteGroupPropertyQualifierValues, out changedSiteGroupPropertyQualifierValues);

								BELLATORSiteGroupPropertyQualifierValues toBeRemSiteGroupPropertyQualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
								BELLATORSiteGroupPropertyQualifierValues toBeAddedSiteGroupPropertyQualifierValues = new BELLATORSiteGroupPropertyQualifierValues();
						
								// Replacements are only added when there is something to remove,
								// because the add loop sits inside this check.
								if(siteGroupPropertyQualifierValues.Count > 0)
								{
									for(int i = 0; i < siteGroupPropertyQualifierValues.Count; i++)
									{
										BELLATORSiteGroupPropertyQualifierValue sgpq = siteGroupPropertyQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
										BELLATORModel.SiteGroupPropertyQualifierValuesObj.Remove(sgpq);
										toBeRemSiteGroupPropertyQualifierValues.Add(sgpq);
									}
							
									for(int i = 0; i < changedSiteGroupPropertyQualifierValues.Count; i++)
									{
										BELLATORSiteGroupPropertyQualifierValue sgpq = changedSiteGroupPropertyQualifierValues[i] as BELLATORSiteGroupPropertyQualifierValue;
										BELLATORModel.SiteGroupPropertyQualifierValuesObj.Add(sgpq);
										toBeAddedSiteGroupPropertyQualifierValues.Add(sgpq);
									}
								
									_app.DBManagerObj.ExecuteBatchDelete(toBeRemSiteGroupPropertyQualifierValues);
									_app.DBManagerObj.ExecuteBatchInsert(toBeAddedSiteGroupPropertyQualifierValues);
									
									BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection() ;
								}
	
								// Each master property of this type with a different ModeID is
								// updated, along with its group properties, site component
								// properties and their group properties, each level written as a
								// batch update of its changes.
								BELLATORMasterProperties mcps = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByPropType(pt.ID);
								foreach(BELLATORMasterProperty mcp in mcps)
								{
									if(mcp.ModeID != propMode)
									{
										mcp.ModeID = propMode;

										BELLATORGroupProperties mgps = BELLATORModel.MasterGroupPropertiesObj.GetGroupPropertiesForPropTypeAndPropertyID(mcp.Type, mcp.PropID);
										foreach(BELLATORGroupProperty mgp in mgps)
										{
											mgp.ModeID = propMode;
										}

										BELLATORSiteComponentProperties scps = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropsFromMasterPropertyID(mcp.PropID);
										foreach(BELLATORSiteComponentProperty scp in scps)
										{
											scp.ModeID = propMode;
											BELLATORSiteComponentGroupProperties sgps = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromSiteCompPropID(scp.ID);
											foreach(BELLATORSiteComponentGroupProperty sgp in sgps)
											{
												sgp.ModeID = propMode;
											}
											_app.DBManagerObj.ExecuteBatchUpdate(sgps.GetChanges());																						
										}
										_app.DBManagerObj.ExecuteBatchUpdate(scps.GetChanges());						
										_app.DBManagerObj.ExecuteBatchUpdate(mcps.GetChanges());						

									}
								}
						

							}
						}
						// The array types themselves are committed only after the cascade has
						// written the dependent records.
						_app.DBManagerObj.CommitCollection(propTypes.GetChanges());
						OptionsUserControl.saved = true;
					}
				}

			
				if(gridUserDefined.CurrencyManager.Position != -1 )
				{
					BELLATORPropertyTypes propTypes = gridUserDefined.CurrencyManager.List as BELLATORPropertyTypes;
					// With errors, the collections are not refreshed so the failing rows stay
					// visible next to the message.
					if(propTypes.HasError)
					{
						BELLATORMessagBox.ShowMessage( "SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					else
					{
						propTypes.RefreshCollection();
						_bellatorPropertyTypesforUserDefinedArrays.RefreshCollection();
					}
				}

				// Pending element deletions are committed before element names are validated, so
				// they persist even when the check below aborts.
				if(gridUserDefinedElmntsRecordDeleting)
				{
					BELLATORLookUpProperties bellatorLookUpProperties = _bellatorUserDefinedElements.GetChanges();
					if((bellatorLookUpProperties.Count > 0) )
					{
						_app.DBManagerObj.CommitCollection(bellatorLookUpProperties);
						gridUserDefinedElmntsRecordDeleting = false;
						OptionsUserControl.saved = true;
					}
				}

				// An element with a null or empty Name aborts the rest of the save, including the
				// final reload.
				foreach(BELLATORLookUpProperty prop in _bellatorUserDefinedElements)
				{
					if(prop.Name == null || prop.Name == "")
					{
						BELLATORMessagBox.ShowMessage( "SID_SAVEABORT_NAME_NULL", "SID_LABEL", MessageBoxButtons.OK , MessageBoxIcon.Error);
						return;
					}
				}
			
				// Element changes belong to the array current in the grid; RecordValueChanging
				// stamps that array's ID on each edited element.
				if(gridUserDefined.CurrencyManager.Current is BELLATORPropertyType)
				{
					BELLATORPropertyType prop = gridUserDefined.CurrencyManager.Current as BELLATORPropertyType;

					BELLATORLookUpProperties bellatorLookUpProperties = _bellatorUserDefinedElements.GetChanges();
					if(bellatorLookUpProperties.Count > 0)
					{
						_app.DBManagerObj.CommitCollection(bellatorLookUpProperties);
						for(int i=0;i<bellatorLookUpProperties.Count;i++)
						{
							BELLATORLookUpProperty lrrlp = bellatorLookUpProperties[i];

							// Newly inserted elements are also added to the shared child model's
							// lookup list so other views see them without reloading.
							if(lrrlp.ObjectState == DBOperation.Insert)
							{
								BELLATORModel.ChildModel.LookUpProperties.Add(bellatorLookUpProperties[i]);

							}
						}

						// Master and site component lookup properties for this array are then
						// updated from the committed elements.
						LookUpPropertiesUtility lpUtil = new LookUpPropertiesUtility();
						lpUtil.UpdateMasterLookUpProperties(prop.ID);
						lpUtil.UpdateSiteComponentsLookUpProperties(prop.ID);

						OptionsUserControl.saved = true;

						if(bellatorLookUpProperties.HasError)
						{
							BELLATORMessagBox.ShowMessage( "SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						else
						{
							bellatorLookUpProperties.RefreshCollection();
							_bellatorStandardElements.RefreshCollection();
						}
					}
				}
			}

			// A full reload rebinds every grid to fresh collections and clears the dirty flag; it
			// runs only when no check above returned early.
			InitDataSource();
			BindGridStandard();
			BindGridStandardElements();
			BindGridUserDefined();
			BindGridUserDefinedElements();	

			_recordValueChanged = "0";
		}

		/// <summary>
		/// The empty members below satisfy the host interface; their Supports methods tell the host
		/// which menu commands to offer.
		/// </summary>
		public void CopyMasterProperties()
		{
			return ;
		}

		public void Paste()
		{}
		public void Copy()
		{}
 
		/// <summary>
		/// Used to reflect print request from MainMenu
		/// </summary>
		public void Print()
		{
			if(gridStandard.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridStandard, false);
			}
			if(gridUserDefined.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridUserDefined, false);
			}
			if(gridStandardElements.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridStandardElements, false);
			}
			if(gridUserDefinedElements.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridUserDefinedElements, false);
			}
		}

		public void Delete()
		{}

		public void ArrangeColumns()
		{} //Not Implemented.. For backward compatibility

		public void ClearFilter()
		{
		} //Not Implemented.. For backward compatibility

		public void ImportToExcel()
		{} //Not Implemented.. For backward compatibility
		public bool SupportsSelectionPaste()
		{
			return true ;
		}
		/// <summary>
		/// Pastes into both editable grids, the user-defined arrays and their elements.
		/// </summary>
		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridUserDefined) ;
			SyncGridUtilities.PasteSelection(gridUserDefinedElements) ;
			return ;
		}

		// leave the grid at where it is
		public void RightLevel()
		{
			return ;
		}
		public void LeftLevel()
		{
			return ;
		}
		public void UpLevel()
		{
			return ;
		}
		public void DownLevel()
		{
			return;
		}

		public bool SupportsCopy()
		{
			return false ;
		}
		public bool SupportsPaste()
		{
			return true ;
		}
		public bool SupportsExport()
		{
			return true ;
		}
		public bool SupportsSave()
		{
			return true ;
		}
		public bool SupportsRefresh()
		{
			return true ;
		}
		public bool SupportsDelete()
		{
			return false ;
		}
		public bool SupportsPrint()
		{
			return true ;
		}
		public bool SupportsArrangeColumns()
		{
			return false ;
		}
		public bool SupportsClearFilter()
		{
			return true ;
		}
		public bool SupportsMasterPropertiesCopy()
		{
			return false ;
		}
		public bool SupportsInsertNewRows()
		{
			return true ;
		}
		public bool SupportsImportToExcel()
		{
			return true ;
		}
		public bool SupportsLevel()
		{
			return false ;
		}

		// no insert new row either
		public void InsertNewRows()
		{} 
		public void Export()
		{}

		/// <summary>
		/// Stored for the host, which sets the tab control and page this control lives on.
		/// </summary>
		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl ;
			}
			set
			{
				_parentTabControl = value ;
				return;
			}
		}

		public System.Windows.Forms.TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage ;
			}
			set
			{
				_parentTabPage = value ;
				return;
			}
		}

		/// <summary>
		/// Clears sorting on all four grids.
		/// </summary>
		public void ClearSort()
		{
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.ClearSort(gridStandard);
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.ClearSort(gridStandardElements);
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.ClearSort(gridUserDefined);
			Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.ClearSort(gridUserDefinedElements);
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		#endregion

		/// <summary>
		/// Before an element value changes, its PropertyID is set to the current user-defined
		/// array's ID; e.g. editing a row while array "A" is current assigns it to "A", which is
		/// how new elements join the selected array.
		/// </summary>
		private void gridUserDefinedElements_RecordValueChanging(object sender, Syncfusion.Grouping.RecordValueChangingEventArgs e)
		{
		
			if(this.gridUserDefined.CurrencyManager.Position != -1)
			{
				BELLATORPropertyType prop = gridUserDefined.CurrencyManager.Current as BELLATORPropertyType;
				if(prop != null)
				{		
					BELLATORLookUpProperty luProp = e.Record.GetData() as BELLATORLookUpProperty;

					luProp.PropertyID = prop.ID;
				}
			}
		}
		/// <summary>
		/// Dirty flag kept as the string "0" or "1"; set by element value changes, reset by
		/// Refresh, by the end of Save and by declining the save prompt.
		/// </summary>
		private string _recordValueChanged = "0";

		#region Memebrs of Graph
		public void CopyUOMTypes()
		{}
		public bool SupportsCopyUOMTypes()
		{
			return false ;
		}
		#endregion

		private void gridUserDefinedElements_Click(object sender, System.EventArgs e)
		{
		}

		private void gridStandard_Click(object sender, System.EventArgs e)
		{

		}

		#region ILRRUIComponent Members


		/// <summary>
		/// Same selection rule as Print, but each active grid is opened in preview.
		/// </summary>
		public void PrintPreview()
		{
			if(gridStandard.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridStandard, true);
			}
			if(gridUserDefined.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridUserDefined, true);
			}
			if(gridStandardElements.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridStandardElements, true);
			}
			if(gridUserDefinedElements.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint p = new GridGroupingPrint();
				p.PrintData(gridUserDefinedElements, true);
			}
		}

		//Not Implemented - for backwrad compatibility
		public void ShowPropertyList()
		{
		}
		//Not Implemented - for backwrad compatibility
		public void ShowComponentList()
		{
		}
		//Not Implemented - for backwrad compatibility
		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void LeftColMovement()
		{}

		public void RightColMovement()
		{}

		/// <summary>
		/// Opens page setup on a new print helper, separate from the helpers Print and PrintPreview
		/// create.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint gpp = new GridGroupingPrint();
			gpp.PageSetUp();
		}
		public void Undo()
		{}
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

		/// <summary>
		/// Always true, so the host runs its dirty check for this control.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// Decides whether a checkbox click in the user-defined arrays grid goes through: it
		/// resolves the row's array by its Name cell and checks it for existing mappings.
		/// </summary>
		private void gridUserDefined_TableControlCheckBoxClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			int rowIndex = e.Inner.RowIndex;
			int Colindex = e.Inner.ColIndex;
			int NameIndex = 0;

			// getting propertyType as string
			string str = e.TableControl.Table.TableModel[rowIndex,Colindex].FormattedText;

			//getting the index of the colimn which contains the name of the collection;
			for( int j = 1; j < e.TableControl.TableDescriptor.Columns.Count; j++)
			{
				string s = e.TableControl.Table.TableModel.GetColumnDescriptorAt( rowIndex, j).HeaderText;
				if(s== BELLATORHeaderText.GetHeaderString("SID_NAME"))
				{
					NameIndex = j;
					break;
				}
			}

			string TypeOfProperty =  e.TableControl.Table.TableModel[rowIndex,NameIndex].FormattedText;

			// The name is resolved against the shared model's property types, not the collection
			// bound to this grid.
			BELLATORPropertyType PropTypesfromtype =  _bellatorPropertyTypes.GetPropertyTypeByName(TypeOfProperty);

			ArrayList PropertiesPresentInLookUpForArray = new ArrayList();

			PropertiesPresentInLookUpForArray =  Valnoria.LightRidge.BusinessObjects.BELLATORModel.CheckForMapping(PropTypesfromtype);

			// With no mappings the user confirms and No cancels the click; with mappings the click
			// is always cancelled, and each mapping is logged at EXCEPTION level after the
			// message.
			if(PropertiesPresentInLookUpForArray.Count ==0)
			{
				DialogResult res = BELLATORMessagBox.ShowMessage( "SID_CASCADE_CHANGES_WITHOUT_RESTART", "SID_LABLE", MessageBoxButtons.YesNo , MessageBoxIcon.Question );
				if ( res == DialogResult.No )
				{		
					e.Inner.Cancel = true;
				}
			}
			else
			{
				BELLATORMessagBox.ShowMessage( this, "SID_MAPPING_EXISTS", "SID_LABLE" , MessageBoxButtons.OK, MessageBoxIcon.Information );

				for(int p = 0; p < PropertiesPresentInLookUpForArray.Count ; p++)
				{
					BELLATORHistPropCompPropMapping ObjForAssigned =  PropertiesPresentInLookUpForArray[p] as BELLATORHistPropCompPropMapping;
					Logger.LogMessage(ObjForAssigned.ComponentPropertyName + "  Mapped With HistTag  " + ObjForAssigned.HistTag, Logger.Level.EXCEPTION);
				}
				e.Inner.Cancel = true;
			}
		}
	}
}
