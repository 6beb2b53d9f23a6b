/*
 * A Windows Forms control that shows a read-only grid of mode names and descriptions, loaded from
 * the database through the application object stored in the AppDomain. The constructor builds the
 * grid, fills the mode collection and then binds it, and Refresh repeats that same load-then-bind
 * pair. The host drives the control through ILRRUIContainer: the Supports methods report which
 * commands apply, and print, print preview, page setup and clear sort act directly on the grid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping; 
using Valnoria.Utils ;  
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlModeDefn : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		//Application object
		BELLATORApp _app; 
		//Collections
		BELLATORModes _bellatorModes =null;
		
		//Properties
		TabControl _parentTabControl; 
		TabPage _parentTabPage; 
		GridGroupingControl gridModeDefinitions;
		private System.ComponentModel.Container components = null;
		public UserControlModeDefn()
		{
			InitializeComponent();
			// The host must store a BELLATORApp under "AppObject" before creating this control;
			// otherwise the "as" cast yields null and InitDataSource throws when it dereferences
			// _app.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// The data must be loaded before binding, because binding reads _bellatorModes.ItemType and
			// attaches the collection to the grid.
			InitDataSource();
			BindGridModeDefinitions();
		}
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
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.gridModeDefinitions = new GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridModeDefinitions)).BeginInit();
			this.SuspendLayout();
			// 
			// gridModeDefinitions
			// 
			this.gridModeDefinitions.Appearance.AnyRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightGray);
			this.gridModeDefinitions.BackColor = System.Drawing.SystemColors.Window;
			this.gridModeDefinitions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridModeDefinitions.Location = new System.Drawing.Point(0, 0);
			this.gridModeDefinitions.Name = "gridModeDefinitions";
			this.gridModeDefinitions.Size = new System.Drawing.Size(816, 512);
			this.gridModeDefinitions.TabIndex = 6;
			this.gridModeDefinitions.TableDescriptor.AllowEdit = false;
			this.gridModeDefinitions.TableDescriptor.AllowNew = false;
			this.gridModeDefinitions.TableDescriptor.AllowRemove = false;
			this.gridModeDefinitions.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.None;
			this.gridModeDefinitions.Text = "gridGroupingControl1";
			this.gridModeDefinitions.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridModeDefinitions.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridModeDefinitions.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridModeDefinitions.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridModeDefinitions.VersionInfo = "3.301.0.0";
			// 
			// UserControlModeDefn
			// 
			this.Controls.Add(this.gridModeDefinitions);
			this.Name = "UserControlModeDefn";
			this.Size = new System.Drawing.Size(816, 512);
			this.Tag = "SID_MODEDEFN";
			((System.ComponentModel.ISupportInitialize)(this.gridModeDefinitions)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private void InitDataSource()
		{
			// Initializing the data source(Business Objects Collection class) of the control
			if  (_bellatorModes != null)  _bellatorModes.Clear(); 
			// The previous collection is emptied first, but the grid keeps pointing at it until
			// BindGridModeDefinitions assigns the new instance as DataSource.
			_bellatorModes = new BELLATORModes();
			_app.DBManagerObj.PopulateCollection(_bellatorModes, false ); 
		}
		private void BindGridModeDefinitions()
		{
			Hashtable lodColumnHeaders = new Hashtable(); 
			// Paired with ResumeLayout(true) at the end, so the grid repaints once after all
			// column changes instead of after each one.
			gridModeDefinitions.SuspendLayout(); 
			// setting the cell type of the grid as Static 
			gridModeDefinitions.Appearance.AnyRecordFieldCell.CellType = "Static" ; 

			//Initializes the grid columns with default values
			SyncGridUtilities.InitializeGridColumns(gridModeDefinitions, gridModeDefinitions.TableDescriptor, _bellatorModes.ItemType, null);
			// Clears the grid columns 
			gridModeDefinitions.TableDescriptor.Columns.Clear(); 
			// Adds the ModeName and ModeDescription columns in the grid
			gridModeDefinitions.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_MODENAME"), "ModeName"); 
			gridModeDefinitions.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_MODEDESC"), "ModeDescription"); 
			
			//setting the column headers and the column widths
			lodColumnHeaders.Add(BELLATORHeaderText.GetHeaderString("SID_MODENAME"), 50); 
			lodColumnHeaders.Add(BELLATORHeaderText.GetHeaderString("SID_MODEDESC"), 50); 
			
			// sets the caption for the grid
			gridModeDefinitions.TopLevelGroupOptions.CaptionText =BELLATORHeaderText.GetHeaderString("SID_BELLATOR_MODES") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS") ; 
			// initializes the column headers and the column widths
			SyncGridUtilities.InitializeGridColumnsWidth(gridModeDefinitions, lodColumnHeaders);

			// setting selection to the desired grid
			gridModeDefinitions.Engine.SourceListSet.Add("ParentTable",  _bellatorModes); 
			// The designer set selection to None, so selection is enabled only once the data
			// source is registered.
			gridModeDefinitions.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			// binding the grid
			gridModeDefinitions.DataSource = _bellatorModes; 
			gridModeDefinitions.ResumeLayout(true);
		}
		#region ILRRUIContainer Members
		public void Refresh()
		{
			// Reload must run before rebind, because binding reads the freshly created collection;
			// Columns.Clear in the bind step keeps columns from doubling up on repeated refreshes.
			InitDataSource(); 
			BindGridModeDefinitions() ; 
		}
		
		public void Save()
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

		public void Print()
		{
			// code for the Print option
			if(gridModeDefinitions.TableControl.CurrentCell.IsActive) 
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint(); 
				// The second argument is false here and true in PrintPreview, and that flag is the
				// only difference between the two methods.
				gridPrint.PrintData(this.gridModeDefinitions,false); 
			}

		}

		public void Delete()
		{
			
		}

		public void ArrangeColumns()
		{
			
		}

		public void ClearFilter()
		{
			
		}

		public void ImportToExcel()
		{

		}

		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public void SelectionPaste()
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

		
		/// <summary>
		/// The host reads these flags to decide which commands to offer for this control.
		/// </summary>
		public bool SupportsCopy()
		{
			return false; 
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
			return false; 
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

		public void InsertNewRows()
		{
			
		}

		public void Export()
		{
		}
		//Properties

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

		public TabPage ParentTabPage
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
		public void ClearSort()
		{
			//Clear the sort order
			SyncGridUtilities.ClearSort(gridModeDefinitions); 
		}

		public bool SupportsClearSort()
		{
			return true ; 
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
			// code required for the PrintPreview
			if(gridModeDefinitions.TableControl.CurrentCell.IsActive) 
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint(); 
				gridPrint.PrintData(this.gridModeDefinitions,true); 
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
			//for grid navigation.
		}

		public void RightColMovement()
		{
			// for grid navigation.
		}

		public void PageSetup()
		{
			// Unlike Print and PrintPreview, page setup does not depend on an active current cell.
			GridGroupingPrint gridPrint = new GridGroupingPrint(); 
			gridPrint.PageSetUp(); 
		}

		public void Undo()
		{
			
		}
		public bool SupportsPageSetup()
		{
			return true ; 
		}

		public bool SupportsUndo()
		{
			return false ; 
		}

		/// <summary>
		/// Always true, so the host's dirty check applies to this control.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true ; 
			}
		}

		#endregion

		public void OpenCompositeView()
		{
			//not required here ie. View Tab Operations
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


	}
}
