/*
 * Shows the remoting connection records in a grouping grid and lets the hosting container save
 * edits made to them. The constructor takes the application object from the AppDomain slot
 * "AppObject", fills a fresh collection through its DBManagerObj and binds that same collection to
 * the grid. Grid edits therefore change the collection that Save later reads, and Save commits
 * only the changed items. Print and PrintPreview work only while the grid's current cell is
 * active. Most other container commands are empty, and their Supports methods return false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlRemotingConnectionInfos : System.Windows.Forms.UserControl,Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region "Class member section"

		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridRemotingConnectInfos;
		
		/// <summary>
		/// Set once in the constructor; its DBManagerObj loads the collection and commits changes.
		/// </summary>
		private BELLATORApp							_bellatorApp;
		/// <summary>
		/// Serves both as the grid's data source and as the place Save collects changes from, so it
		/// must be the object bound in BindGrid.
		/// </summary>
		private BELLATORRemotingConnectionInfos		_bellatorRemotingConnectInfos;

		private System.ComponentModel.Container components = null;

		#endregion "End Section"

		#region "Construction and Destruction"

		public UserControlRemotingConnectionInfos()
		{
			InitializeComponent();

			// The as cast yields null if the slot holds no BELLATORApp, and InitDataSource uses
			// the result at once, so the slot has to be filled before this control is created.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// The collection must be loaded before BindGrid, which reads its ItemType to build the
			// columns.
			InitDataSource();
			BindGrid();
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

		#endregion "End Section"

		#region "Component Designer generated code"
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridRemotingConnectInfos = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridRemotingConnectInfos)).BeginInit();
			this.SuspendLayout();
			// 
			// gridRemotingConnectInfos
			// 
			this.gridRemotingConnectInfos.BackColor = System.Drawing.SystemColors.Window;
			this.gridRemotingConnectInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRemotingConnectInfos.Location = new System.Drawing.Point(0, 0);
			this.gridRemotingConnectInfos.Name = "gridRemotingConnectInfos";
			this.gridRemotingConnectInfos.Size = new System.Drawing.Size(760, 336);
			this.gridRemotingConnectInfos.TabIndex = 0;
			this.gridRemotingConnectInfos.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridRemotingConnectInfos.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridRemotingConnectInfos.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridRemotingConnectInfos.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridRemotingConnectInfos.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridRemotingConnectInfos.VersionInfo = "3.301.0.0";
			// 
			// UserControlRemotingConnectionInfos
			// 
			this.Controls.Add(this.gridRemotingConnectInfos);
			this.Name = "UserControlRemotingConnectionInfos";
			this.Size = new System.Drawing.Size(760, 336);
			this.Tag = "SID_REMOTINGCONNECT";
			((System.ComponentModel.ISupportInitialize)(this.gridRemotingConnectInfos)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion "End Section"

		#region "Public methods section"

		public void Refresh()
		{
		}

		/// <summary>
		/// Save all modified data.
		/// </summary>
		public void Save()
		{
			// GetChanges gives only the edited items, so with no edits nothing is committed and
			// the saved flag stays as it was.
			BELLATORRemotingConnectionInfos	outCollection = _bellatorRemotingConnectInfos.GetChanges();
			if (outCollection.Count > 0)
			{
				_bellatorApp.DBManagerObj.CommitCollection(outCollection);
				_bellatorRemotingConnectInfos.RefreshCollection();
				// Set only after a commit that carried at least one change.
				OptionsUserControl.saved = true;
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
		/// Used for printing.
		/// </summary>
		public void Print()
		{
			// Without an active current cell the call does nothing and shows no message.
			if(this.gridRemotingConnectInfos.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint objPrint = new GridGroupingPrint();
				// The second argument is false here and true in PrintPreview; that is the only
				// difference between the two methods.
				objPrint.PrintData(this.gridRemotingConnectInfos, false);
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

		public void InsertNewRows()
		{
		}

		public void ImportToExcel()
		{ 
		}

		public void Export()
		{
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

		public bool SupportsMasterPropertiesCopy()
		{ return false; }

		public bool SupportsCopy()
		{ return false; }

		public bool SupportsPaste()
		{ return false; }

		public bool SupportsExport()
		{ return false; }

		public bool SupportsSave()
		{ return false; }

		public bool SupportsRefresh()
		{ return false; }

		public bool SupportsDelete()
		{ return false; }

		public bool SupportsPrint()
		{ return true; }

		public bool SupportsArrangeColumns()
		{ return false;}

		public bool SupportsClearFilter()
		{ return false;}

		public bool SupportsInsertNewRows()
		{return false;}

		public bool SupportsImportToExcel()
		{ return false;}

		public bool SupportsSelectionPaste()
		{ return false;}

		public bool SupportsLevel()
		{ return false;}
	
		public TabControl ParentTabControl
		{
			get
			{
				return null;
			}
			set{}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return null;
			}
			set
			{}
		}

		#endregion "End Section"

		#region "Private methods section"

		private void InitDataSource()
		{
			//Initializing data object for the grid
			if (_bellatorRemotingConnectInfos != null)
				_bellatorRemotingConnectInfos.Clear();

			// A new collection replaces the cleared one, so items from an earlier load are not
			// mixed into the new data.
			_bellatorRemotingConnectInfos = new BELLATORRemotingConnectionInfos();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorRemotingConnectInfos);
		}

		/// <summary>
		/// Method which does the remoting collection to grid binding.
		/// </summary>
		public void BindGrid()
		{
			SyncGridUtilities.InitializeGridLookAndFeel(gridRemotingConnectInfos);

			// Columns come from the collection's item type and are set up before the data source
			// is attached.
			SyncGridUtilities.InitializeGridColumns(this.gridRemotingConnectInfos,_bellatorRemotingConnectInfos.ItemType,null,true,null);
			this.gridRemotingConnectInfos.SourceListSet.Add("Parent", this._bellatorRemotingConnectInfos);
			this.gridRemotingConnectInfos.DataSource = _bellatorRemotingConnectInfos;

			// The caption is the localized title, then the {RecordCount} token the grid fills in,
			// then the localized items text, with no spaces added between them.
			gridRemotingConnectInfos.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_BELLATOR_REMOTING_CONN_INFO") + 
				"{RecordCount}" +
				HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		}


		/// <summary>
		/// Method to clear the sorting applied on the Grid.
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(this.gridRemotingConnectInfos);
		}

		public bool SupportsClearSort()
		{ return true;}

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{ return false; }

		public void PrintPreview()
		{
			if(this.gridRemotingConnectInfos.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint objPrint = new GridGroupingPrint();
				objPrint.PrintData(this.gridRemotingConnectInfos, true);
			}
		}

		public void ShowPropertyList()
		{
		}
		
		public void ShowComponentList()
		{
		}
			
		public bool SupportsResultsFilter()
		{ return false;}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			// Unlike Print, page setup does not depend on the grid's current cell.
			GridGroupingPrint objPrint = new GridGroupingPrint();
			objPrint.PageSetUp();
		}

		public void Undo()
		{
		}

		public bool SupportsPageSetup()
		{ return true; }

		public bool SupportsUndo()
		{ return false; }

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
		{ return false; }

		public bool SupportsTransposeView()
		{ return false; }

		public bool SupportsOpenQuery()
		{ return false; }

		public bool SupportsOpenView()
		{ return false; }

		public bool SupportsCompositeView()
		{ return false; }

		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		#endregion "End Section"

	}
}
