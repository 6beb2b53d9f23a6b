/*
 * Shows site components in a Syncfusion grouping grid, with each component's properties nested
 * under it as a master-detail table. The constructor fetches components, properties and modes from
 * the application's data store, and the Load event builds the grid from them. Grid setup registers
 * the source lists, joins SiteComponentID to ComponentID, adds group drop areas recursively and
 * blocks adding, editing and removing rows at every level. Each ILRRUIContainer command is a
 * no-op, and each Supports* member returns false.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;


using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals.Enums;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for PlantItemSingleView.
	/// </summary>
	public class PlantItemSingleView : System.Windows.Forms.Form, ILRRUIContainer
	{
		private System.ComponentModel.IContainer components;
		private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponents _siteComponents;
		private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties _siteCompProperties;
		private Valnoria.LightRidge.BusinessObjects.BELLATORModes _modes;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl plantItemSingleViewGrid;
		private BELLATORApp _app;
		private bool needRefresh = false;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		/// <summary>
		/// Only the data is fetched here; the grid is configured in the Load handler, after the
		/// designer controls exist.
		/// </summary>
		public PlantItemSingleView()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			InitDataSource();
		}

		/// <summary>
		/// This needs the "AppObject" entry in the AppDomain data to be an BELLATORApp. Otherwise _app
		/// is null and this throws from the constructor.
		/// </summary>
		private void InitDataSource() 
		{
			// The as casts give null if the data store returns another type, which makes the grid
			// setup fail at _siteComponents.ItemType.
			_siteComponents = _app.BELLATORDataStoreObj.GetDataStoreObject(typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponents))
				as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponents;
			
			_siteCompProperties = _app.BELLATORDataStoreObj.GetDataStoreObject(typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties))
				as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties;

			_modes = _app.BELLATORDataStoreObj.GetDataStoreObject(typeof(Valnoria.LightRidge.BusinessObjects.BELLATORModes))
				as Valnoria.LightRidge.BusinessObjects.BELLATORModes;
		}

		

		/// <summary>
		/// Runs once from the Load handler; the relation is added to TableDescriptor before
		/// DataSource is set, and drop areas and read-only flags are applied after it.
		/// </summary>
		private void InitializePlantItemSingleViewGrid()
		{
			SyncGridUtilities.InitializeGridLookAndFeel( plantItemSingleViewGrid);

			plantItemSingleViewGrid.TableControl.CurrentCellActivated += new System.EventHandler(TableControl_CurrentCellActivated);
			plantItemSingleViewGrid.ShowGroupDropArea = true;
			plantItemSingleViewGrid.Engine.SourceListSet.Add("\t",(IEnumerable)_siteComponents);
			// The list name must equal relDesc.ChildTableName, which is how the relation finds the
			// child list.
			plantItemSingleViewGrid.Engine.SourceListSet.Add("ComponentProperties",(IEnumerable)_siteCompProperties);
			
			GridRelationDescriptor relDesc = new GridRelationDescriptor();
			relDesc.ChildTableName = "ComponentProperties";
			// Each component shows the property rows whose ComponentID equals its SiteComponentID.
			relDesc.RelationKeys.Add ("SiteComponentID",		// Master Table Column
				"ComponentID");										// Child Table Column
			relDesc.RelationKind = RelationKind.RelatedMasterDetails;
			
			relDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.DarkGoldenrod;
			relDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
			
			// The grid replaces {RecordCount} with the number of child rows, placed between the
			// two localized header strings.
			relDesc.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROP") 
				+ " {RecordCount} " + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			plantItemSingleViewGrid.ShowRelationFields = ShowRelationFields.ShowDisabledAtEnd;
			SyncGridUtilities.InitializeGridColumns(plantItemSingleViewGrid, _siteComponents.ItemType, null);
			
			plantItemSingleViewGrid.TableDescriptor.Relations.Add(relDesc);
			plantItemSingleViewGrid.NestedTableGroupOptions.ShowFilterBar = true;
			plantItemSingleViewGrid.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
			plantItemSingleViewGrid.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
			plantItemSingleViewGrid.Engine.SourceListSet.Add("ComponentProperties",(IEnumerable)_siteCompProperties);
			plantItemSingleViewGrid.DataSource = _siteComponents;
			// Called after DataSource is set so that Table already has its related tables.
			AddGroupDropAreas(plantItemSingleViewGrid.Table);
			// Only the top table is made read-only here; nested tables are handled inside
			// AddGroupDropAreas.
			SetTableAsReadOnly(plantItemSingleViewGrid.Table);
	
		}

		private void grid_PropertyChanged(object sender, Syncfusion.Grouping.DescriptorPropertyChangedEventArgs e)
		{
		}

		private void TableDescriptor_PropertyChanged(object sender, Syncfusion.Grouping.DescriptorPropertyChangedEventArgs e)
		{
			RefreshGroupGrid(sender);
		}

		private void Engine_SourceListChanged(object sender, System.EventArgs e)
		{
			RefreshGroupGrid(sender);
		}
		
		/// <summary>
		/// Repaints only when the grid exists and is attached to a parent; sender is not used.
		/// </summary>
		private void RefreshGroupGrid(object sender)
		{
			if (plantItemSingleViewGrid != null && plantItemSingleViewGrid.Parent != null)
			{
				this.plantItemSingleViewGrid.Refresh();
			}		
		}

		/// <summary>
		/// Recursive: a table whose parent relation is not master-details stops the walk, and the
		/// root table passes because its parent relation is null. Each related table gets a drop
		/// area, has its own children visited, and is made read-only.
		/// </summary>
		private void AddGroupDropAreas(GridTable table)
		{
			RelationDescriptor parentRelation = table.TableDescriptor.ParentRelation;
			if (parentRelation != null)
				if (parentRelation.RelationKind != RelationKind.RelatedMasterDetails)
					return;

			foreach (GridTable gridTable in table.RelatedTables)
			{ 
				plantItemSingleViewGrid.AddGroupDropArea(gridTable);
				AddGroupDropAreas(gridTable);
				SetTableAsReadOnly(gridTable);
			}
		}


		private void SetTableAsReadOnly(GridTable table)
		{
			// To make grid view as read only do not allow any of add , remove and edit operations on Table.
			table.TableDescriptor.AllowNew = false;
			table.TableDescriptor.AllowEdit = false;
			table.TableDescriptor.AllowRemove = false;			
		}

		/// <summary>
		/// Scrolls the newly activated cell into view; a sender that is not a GridControlBase is
		/// ignored.
		/// </summary>
		private void TableControl_CurrentCellActivated(object sender, System.EventArgs e)
		{
			GridControlBase gcBase = sender as GridControlBase;
			if (gcBase != null)
				gcBase.CurrentCell.ScrollInView();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlantItemSingleView));
			this.plantItemSingleViewGrid = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.plantItemSingleViewGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// plantItemSingleViewGrid
			// 
			this.plantItemSingleViewGrid.AllowDrop = true;
			this.plantItemSingleViewGrid.BackColor = System.Drawing.SystemColors.Window;
			this.plantItemSingleViewGrid.Location = new System.Drawing.Point(16, 24);
			this.plantItemSingleViewGrid.Name = "plantItemSingleViewGrid";
			this.plantItemSingleViewGrid.Size = new System.Drawing.Size(936, 700);
			this.plantItemSingleViewGrid.TabIndex = 0;
			this.plantItemSingleViewGrid.Text = "plantItemSingleViewGrid";
			this.plantItemSingleViewGrid.VersionInfo = "3.301.0.0";
			// 
			// PlantItemSingleView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(968, 742);
			this.Controls.Add(this.plantItemSingleViewGrid);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PlantItemSingleView";
			this.Tag = "SID_PLANTSINGLEVIEW";
			this.Load += new System.EventHandler(this.PlantItemSingleView_Load);
			((System.ComponentModel.ISupportInitialize)(this.plantItemSingleViewGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Grid configuration waits for Load, so it runs once the form is being shown rather than
		/// when it is constructed.
		/// </summary>
		private void PlantItemSingleView_Load(object sender, System.EventArgs e)
		{
			this.InitializePlantItemSingleViewGrid();
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// ILRRUIContainer: the screen offers none of the toolbar's commands; Refresh is the
		/// form's own repaint.
		/// </summary>
		public bool PerformDirtyChk
		{
			get { return false; }
		}

		public TabControl ParentTabControl
		{
			get { return this._parentTabControl; }
			set { this._parentTabControl = value; }
		}

		public TabPage ParentTabPage
		{
			get { return this._parentTabPage; }
			set { this._parentTabPage = value; }
		}

		/// <summary>
		/// Every command is a no-op.
		/// </summary>
		public void Save() { }
		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }
		public void Print() { }
		public void PrintPreview() { }
		public void PageSetup() { }
		public void Undo() { }
		public void Delete() { }
		public void ArrangeColumns() { }
		public void ClearFilter() { }
		public void InsertNewRows() { }
		public void ImportToExcel() { }
		public void Export() { }
		public void SelectionPaste() { }
		public void RightLevel() { }
		public void LeftLevel() { }
		public void UpLevel() { }
		public void DownLevel() { }
		public void ClearSort() { }
		public void CopyUOMTypes() { }
		public void ShowPropertyList() { }
		public void ShowComponentList() { }
		public void LeftColMovement() { }
		public void RightColMovement() { }
		public void OpenCompositeView() { }
		public void TransposeView() { }
		public void OpenQuery() { }
		public void OpenView() { }

		/// <summary>
		/// Each of these returns false, including SupportsRefresh and SupportsPageSetup.
		/// </summary>
		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return false; }
		public bool SupportsRefresh() { return false; }
		public bool SupportsDelete() { return false; }
		public bool SupportsPrint() { return false; }
		public bool SupportsArrangeColumns() { return false; }
		public bool SupportsClearFilter() { return false; }
		public bool SupportsInsertNewRows() { return false; }
		public bool SupportsImportToExcel() { return false; }
		public bool SupportsSelectionPaste() { return false; }
		public bool SupportsLevel() { return false; }
		public bool SupportsClearSort() { return false; }
		public bool SupportsCopyUOMTypes() { return false; }
		public bool SupportsResultsFilter() { return false; }
		public bool SupportsCompositeView() { return false; }
		public bool SupportsPageSetup() { return false; }
		public bool SupportsUndo() { return false; }

		#endregion
	}
}
