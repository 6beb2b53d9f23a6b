/*
 * Shows the model's unit-of-measure collection in an editable grouping grid and writes the user's
 * edits back through the application's database manager. The constructor gets the application
 * object from the AppDomain, loads the collection, styles the grid and then binds it. Refresh and
 * Save reload and rebind the grid in that same order. Save checks that names are non-empty and
 * unique, raises an alert for each change, and commits the changed records. Base units are greyed
 * out and read-only, and they cannot be deleted. A Delete key press makes the next deletion ask
 * the user to confirm.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.Options;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
using Syncfusion.Grouping;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Drawing;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlUOMDefinition : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		private BELLATORApp _app;
		private BELLATOROptions _bellatorOptionsObj;

		/// <summary>
		/// Holds the collection returned by the model, not a copy made here, so grid edits change
		/// the model's objects directly. It is set again on every reload.
		/// </summary>
		private LRRUOMs _bellatorUOMs = null;
		bool isSaved = false;

		private Valnoria.Database.DBManager _dbManager;

		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUOMDefinition;

		//Required designer variable.
		private System.ComponentModel.Container components= null ;

		public UserControlUOMDefinition()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Depends on "AppObject" being stored in the AppDomain before this control is built.
			// If it is missing, `as` yields null and the next line throws.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			_bellatorOptionsObj = _app.GetOptions();
			_dbManager = _app.DBManagerObj;

			// Must run before the bind step, because binding reads _bellatorUOMs.ItemType.
			InitDataSource();
			SyncGridUtilities.InitializeGridLookAndFeel(gridUOMDefinition);
			BindGridUOMDefinition();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridUOMDefinition = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridUOMDefinition)).BeginInit();
			this.SuspendLayout();
			// 
			// gridUOMDefinition
			// 
			this.gridUOMDefinition.BackColor = System.Drawing.SystemColors.Window;
			this.gridUOMDefinition.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUOMDefinition.Location = new System.Drawing.Point(0, 0);
			this.gridUOMDefinition.Name = "gridUOMDefinition";
			this.gridUOMDefinition.Size = new System.Drawing.Size(736, 488);
			this.gridUOMDefinition.TabIndex = 6;
			this.gridUOMDefinition.TableOptions.AllowSelection = (Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType);
			this.gridUOMDefinition.Text = "gridGroupingControl1";
			this.gridUOMDefinition.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridUOMDefinition.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridUOMDefinition.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridUOMDefinition.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridUOMDefinition.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridUOMDefinition.VersionInfo = "3.301.0.0";
			this.gridUOMDefinition.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridUOMDefinition_RecordDeleting);
			this.gridUOMDefinition.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridUOMDefinition_TableControlPrepareViewStyleInfo);
			this.gridUOMDefinition.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridUOMDefinition_QueryCellStyleInfo);
			// 
			// UserControlUOMDefinition
			// 
			this.Controls.Add(this.gridUOMDefinition);
			this.Name = "UserControlUOMDefinition";
			this.Size = new System.Drawing.Size(736, 488);
			this.Tag = "SID_UOMDEFN";
			((System.ComponentModel.ISupportInitialize)(this.gridUOMDefinition)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		private void BindGridUOMDefinition()
		{
			this.gridUOMDefinition.SuspendLayout();
			// Builds the columns from the collection's item type before the data source is
			// attached, so the column layout is in place when the rows arrive.
			SyncGridUtilities.InitializeGridColumns(gridUOMDefinition,gridUOMDefinition.TableDescriptor, _bellatorUOMs.ItemType, (Hashtable) null, true, (Hashtable) null, (Hashtable) null, true);
			this.gridUOMDefinition.DataSource=_bellatorUOMs;
			gridUOMDefinition.TableDescriptor.AllowNew = true;
			gridUOMDefinition.TableDescriptor.AllowRemove = true;
			gridUOMDefinition.TableDescriptor.AllowEdit = true;

			//Specify caption text for GroupDescriptor. 
			this.gridUOMDefinition.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOMS") + "{RecordCount}" +Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			this.gridUOMDefinition.ResumeLayout(false);
			// Registers the collection under the name "ParentTable" each time the grid is bound,
			// which includes every Refresh and Save.
			this.gridUOMDefinition.Engine.SourceListSet.Add("ParentTable", _bellatorUOMs);

			// The Base column is hidden from the user, but its value still decides the locking and
			// the delete blocking further down.
			gridUOMDefinition.TableModel.Model.HideCols["Base"] = true;
			// Pairs the Description column header with the limit 255. The Validations object is
			// never used afterwards, so any effect comes from its constructor.
			string[,] validations ={{Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};
			Validations v = new Validations(gridUOMDefinition,validations);
		}

		/// <summary>
		/// Points the control at the collection that BELLATORModel.ChildModel.UOMs returns.
		/// </summary>
		private void InitDataSource()
		{
			_bellatorUOMs = new LRRUOMs();
			_bellatorUOMs = BELLATORModel.ChildModel.UOMs;
		}
		
		/// <summary>
		/// Reloads the collection from the model and rebuilds the grid binding, reusing the same
		/// path as the constructor.
		/// </summary>
		public void Refresh()
		{
			InitDataSource();
			BindGridUOMDefinition();
		}

		public void Save()
		{

			// Validation runs before anything is committed. The first failure shows a message and
			// returns, so nothing is written to the database.
			foreach(LRRUOM uom in _bellatorUOMs)
			{
				// A null name becomes "", and an empty name aborts the save.
				string name = uom.Name!=null?uom.Name.ToString(SymConverter.Culture):"";
				string id = uom.ID!=null?uom.ID.ToString(SymConverter.Culture):"";
				if(name=="")
				{
					BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				// Compares this name against every non-deleted record with a different ID,
				// ignoring case. For example, "Kg" and "KG" on two IDs show the duplicate message
				// with the other record's name.
				foreach (LRRUOM uomTemp in _bellatorUOMs)
				{
					if(uomTemp.ID!=id && uomTemp.ObjectState != DBOperation.Delete)
					{
						string uomName = uomTemp.Name!=null?uomTemp.Name.ToString(SymConverter.Culture):"";
						if(uomName.ToUpper() == name.ToUpper() )
						{
							string[] errMsg = new string[1] {uomName};
							BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE","SID_LABEL",errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			}

			// Only records whose ObjectState marks them as inserted, updated or deleted are
			// alerted and committed. If there are none, no database call is made.
			if(_bellatorUOMs.GetChanges().Count > 0)
			{
				foreach(LRRUOM uom in _bellatorUOMs.GetChanges())
				{
					if (uom.ObjectState == DBOperation.Insert)
					{
						MessagingClient.RaiseAlert("New UOM: "+ uom.Name +" added." );
					}
					if (uom.ObjectState == DBOperation.Delete)
					{
						MessagingClient.RaiseAlert("UOM: "+ uom.Name +" deleted." );
					}
					if (uom.ObjectState == DBOperation.Update)
					{
						MessagingClient.RaiseAlert("UOM: "+ uom.Name +" updated." );
					}
				}

				// Commits only the changed subset, not the whole collection.
				_app.DBManagerObj.CommitCollection(_bellatorUOMs.GetChanges());

				// Sets a static flag on OptionsUserControl to record that a save happened.
				OptionsUserControl.saved = true;

			}
			// After a commit with errors, the collection is not refreshed. The reload below still
			// rebinds the grid whichever branch runs.
			if(_bellatorUOMs.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				_bellatorUOMs.RefreshCollection() ;
			}

			InitDataSource();
			BindGridUOMDefinition();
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
			// Prints only when the grid has an active current cell; otherwise the call does
			// nothing. The second argument is false here and true in PrintPreview.
			if(gridUOMDefinition.TableControl.CurrentCell.IsActive == true)
			{
				GridGroupingPrint objGridGroupingPrint = new GridGroupingPrint();
				objGridGroupingPrint.PrintData(gridUOMDefinition,false);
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

		/// <summary>
		/// Hands the paste to the shared grid utility, so this control adds no paste logic of its
		/// own.
		/// </summary>
		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridUOMDefinition);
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

		#region SetGet
		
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
		#endregion
		private bool _isDeletePress = false;
		private bool _isRecordeDel = false;

		/// <summary>
		/// Only sets a flag and still passes the key to the base class, so the grid goes on to
		/// perform its own delete.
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
		/// Base units are always protected. Other records are deleted only when _isRecordeDel is
		/// true. That flag is set by a confirmation prompt shown only after a Delete key press, and
		/// it keeps its last value. For example, answering Yes once lets later deletions that did
		/// not come from the key go through without a prompt. Until a first Yes, every such
		/// deletion is cancelled.
		/// </summary>
		private void gridUOMDefinition_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			LRRUOM selUom = e.Record != null ? e.Record.GetData() as LRRUOM : null;
			#region Check whether delete or not
			if(selUom != null && selUom.Base)
			{
				e.Cancel = true;
				return;
                
			}

			if (_isDeletePress)
			{
				DialogResult dr;
				dr = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo, MessageBoxIcon.Question);	
				if(dr == DialogResult.Yes)
				{               
					_isRecordeDel = true;
				}
				else				
					_isRecordeDel = false;
				// Clears the key flag so that each key press leads to exactly one prompt.
				_isDeletePress = false;

			}
			if (!_isRecordeDel)
			{
				e.Cancel = true;
                
				return;
			}
			#endregion
		}

		private void gridUOMDefinition_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{

		}

		/// <summary>
		/// Skips RowIndex -1 and rows that are not record rows, then styles each cell of a
		/// base-unit record.
		/// </summary>
		private void gridUOMDefinition_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			if(e.TableCellIdentity.RowIndex!=-1)
			{

				if (e.TableCellIdentity.DisplayElement is GridRecordRow)
				{
					LRRUOM uom = ((Syncfusion.Grouping.Element)(e.TableCellIdentity.DisplayElement.ParentRecord)).GetData() as LRRUOM;
					if (uom!=null && uom.Base==true)
					{
						//For the Base Row entire style shd be readonly and light gray
						if (e.TableCellIdentity.ColIndex > 0)
						{
							e.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, System.Drawing.SystemColors.WindowText, Color.LightGray);
							e.Style.ReadOnly = true;
						}
					}
				}
			}

		}

		/// <summary>
		/// Delegates to the shared grid utility that clears the sort.
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridUOMDefinition);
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
			if(gridUOMDefinition.TableControl.CurrentCell.IsActive == true)
			{
				GridGroupingPrint objGridGroupingPrint = new GridGroupingPrint();
				objGridGroupingPrint.PrintData(gridUOMDefinition,true);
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
		/// Opens page setup through a new GridGroupingPrint, and, unlike Print, it does not check
		/// for an active cell.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint objGridGroupingPrint = new GridGroupingPrint();
			objGridGroupingPrint.PageSetUp();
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
			get
			{
				// The value is fixed at true.
				return true; //Directly Do the Save
			}
		}
	}
}
