/*
 * Shows the application's data type collection in an editable Syncfusion grouping grid and carries
 * out the host container's command interface for it. The constructor gets the application object
 * from the AppDomain, loads the collection from the shared model, styles the grid and binds it.
 * Save checks every row for an empty name or a name repeated regardless of case, commits the
 * pending changes, then reloads and rebinds; Refresh reloads and rebinds without saving. Rows
 * flagged Base are drawn grey, are read-only and cannot be deleted, and other deletions started by
 * the Delete key ask for confirmation first.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.Options;
using Valnoria.Database;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlDataTypeDefinition : System.Windows.Forms.UserControl, ILRRUIContainer 
	{
		BELLATORApp _app;
		BELLATOROptions _bellatorOptionsObj;
		DBManager _dbManager;

		/// <summary>
		/// Bound to the grid; InitDataSource replaces this reference on every Refresh and Save, so
		/// the grid has to be rebound afterwards.
		/// </summary>
		BELLATORDataTypes _bellatorDataTypes = null;

		private bool isSaved = false;
		private System.ComponentModel.Container components = null;

		#region Member Variables
		private GridGroupingControl gridUOMDefinition;

		private TabControl _parentTabControl;
		private TabPage _parentTabPage;
		#endregion

		/// <summary>
		/// _isDeletePress is set by ProcessCmdKey when Delete is pressed and cleared once the
		/// prompt is answered; _isRecordeDel keeps that answer, so later RecordDeleting events
		/// without a new key press reuse it.
		/// </summary>
		private bool _isDeletePress = false;
		private bool _isRecordeDel = false;
		public UserControlDataTypeDefinition()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The constructor uses _app on the next line without a check, so the "AppObject" slot
			// must already hold a BELLATORApp when this control is created.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorOptionsObj = _app.GetOptions();
			_dbManager = _app.DBManagerObj;
			// InitDataSource has to come first, because BindGridDataTypeDefinition reads
			// _bellatorDataTypes.ItemType and the field starts out null.
			InitDataSource();
			SyncGridUtilities.InitializeGridLookAndFeel(gridUOMDefinition);
			BindGridDataTypeDefinition();
		}
		#region Dispose Functions...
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
		#endregion
		#region InitializeComponent

		private void InitializeComponent()
		{
			this.gridUOMDefinition = new GridGroupingControl();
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
			this.gridUOMDefinition.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple)
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift)
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard)
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType)));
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

		#region Private Methods...
		private void BindGridDataTypeDefinition()
		{
			Hashtable lookupTbList = new Hashtable();
			Hashtable lookupDescColNm = new Hashtable();
			this.gridUOMDefinition.SuspendLayout();
			// Columns are built from the collection's item type before the data source is
			// assigned.
			SyncGridUtilities.InitializeGridColumns(this.gridUOMDefinition, this.gridUOMDefinition.TableDescriptor, _bellatorDataTypes.ItemType, null, true, null, null, true);
			this.gridUOMDefinition.DataSource = _bellatorDataTypes;
			this.gridUOMDefinition.TableDescriptor.AllowNew = true;
			this.gridUOMDefinition.TableDescriptor.AllowRemove = true;
			this.gridUOMDefinition.TableDescriptor.AllowEdit = true;
			// The grid fills {RecordCount} with the number of records, between the two localized
			// header strings.
			this.gridUOMDefinition.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_DATATYPES") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridUOMDefinition.ResumeLayout(false);
			this.gridUOMDefinition.Engine.SourceListSet.Add("ParentTable", _bellatorDataTypes);
			// The Base column is hidden, but the Base value still drives the grey styling and
			// blocks deletion through the record object.
			this.gridUOMDefinition.TableModel.Model.HideCols["Base"]= true;

			// One rule row, made of the description column's header text and the limit "255", is
			// passed with the grid to Validations; the object is kept only in a local.
			string[,] validationRules = new string[1, 2];
			validationRules[0, 0] = BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
			validationRules[0, 1] = "255";
			Validations validations = new Validations(gridUOMDefinition, validationRules);
		}
		#endregion

		#region Initialize Data Source
		private void InitDataSource()
		{
			_bellatorDataTypes = new BELLATORDataTypes();
			// The new instance is dropped at once, so the field ends up holding whatever
			// BELLATORModel.ChildModel.DataTypes returns.
			_bellatorDataTypes = BELLATORModel.ChildModel.DataTypes;
		}
		#endregion

		#region ILRRUIContainer Members
		/// <summary>
		/// Reloads and rebinds without validating or committing anything.
		/// </summary>
		public void Refresh()
		{			
			InitDataSource();
			BindGridDataTypeDefinition();
		}

		public void Save()
		{			
			// Each row is compared with every other row, and any failure returns before anything
			// is committed. For example, rows named "Flow" and "FLOW" with different IDs stop the
			// save with the duplicate message.
			foreach (BELLATORDataType dataType in _bellatorDataTypes)
			{
				string Description = dataType.Name == null ? "" : dataType.Name.ToString(SymConverter.Culture);
				string DataTypeID = dataType.ID == null ? "" : dataType.ID.ToString(SymConverter.Culture);
				if (Description == "")
				{
					BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				foreach (BELLATORDataType tempUDT in _bellatorDataTypes)
				{
					// Rows whose ID compares equal to DataTypeID are skipped, and so are rows in
					// delete state, so a name held only by a row being deleted can be reused.
					if (tempUDT.ID != DataTypeID && tempUDT.ObjectState != DBOperation.Delete)
					{
						string tempDesc = tempUDT.Name == null ? "" : tempUDT.Name.ToString(SymConverter.Culture);
						if (tempDesc.ToUpper() == Description.ToUpper())
						{
							string[] strParam = new string[1]{tempDesc};
							BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE", "SID_LABEL", strParam, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			}
			// Only changed items are committed, and OptionsUserControl.saved is set only when
			// there was something to commit.
			if (_bellatorDataTypes.GetChanges().Count > 0)
			{
				_app.DBManagerObj.CommitCollection(_bellatorDataTypes.GetChanges());
				//common place for property showing unsaved modification mark
				OptionsUserControl.saved = true;
			}

			// On error the collection is not refreshed, but it is still reloaded from the model
			// and rebound below.
			if(_bellatorDataTypes.HasError)
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
			else
				_bellatorDataTypes.RefreshCollection();
            InitDataSource();
			BindGridDataTypeDefinition();    		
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
            // Printing runs only when the grid's current cell is active; otherwise Print does
            // nothing.
            if (this.gridUOMDefinition.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint objPrint = new GridGroupingPrint();
                objPrint.PrintData(this.gridUOMDefinition, false);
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

		/// <summary>
		/// This and the other Supports* methods return fixed values that tell the container which
		/// commands this view offers.
		/// </summary>
		public bool SupportsSelectionPaste()
		{
			return true;
		}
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

		public TabControl ParentTabControl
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
			// Same guard as Print; the only difference is the true argument passed to PrintData.
			if (this.gridUOMDefinition.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint objPrint = new GridGroupingPrint();
				objPrint.PrintData(this.gridUOMDefinition, true);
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
		/// Unlike Print and PrintPreview, page setup does not depend on the grid's current cell.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint objPrint = new GridGroupingPrint();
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
			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// Only records that Delete was pressed; the key still goes on to the base handling so the
		/// grid carries out the delete.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		private void gridUOMDefinition_RecordDeleting(object sender, RecordEventArgs e)
		{
			// The record comes from e, so it is the row being deleted that decides whether the
			// deletion is allowed.
			BELLATORDataType dataType = (e.Record == null ? null : e.Record.GetData() as BELLATORDataType);
			// A Base row is always cancelled, whatever answer was given before.
			if(dataType != null && dataType.Base)
			{
				e.Cancel = true;
			}
			else
			{
				// The prompt appears once per Delete key press. Because the flag is cleared after
				// the answer, the remaining records of a multi-row delete reuse that answer.
				if(_isDeletePress)
				{
					System.Windows.Forms.DialogResult dialogResult =
						BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if(dialogResult == System.Windows.Forms.DialogResult.Yes)
					{
						_isRecordeDel = true;
					}
					else
					{
						_isRecordeDel = false;
					}
					_isDeletePress = false;
				}
				// With no earlier Yes, _isRecordeDel is false, so a delete is cancelled; this
				// covers any delete not started by the Delete key before a prompt.
				if(!_isRecordeDel)
				{
					e.Cancel = true;
				}
			}
		}

		private void gridUOMDefinition_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
		}

		private void gridUOMDefinition_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			// RowIndex -1 and display elements that are not record rows keep their default
			// styling.
			if (e.TableCellIdentity.RowIndex != -1)
			{
				if (e.TableCellIdentity.DisplayElement is GridRecordRow)
				{
					BELLATORDataType record = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as BELLATORDataType;

					if (record != null)
					{
						#region Setting attributes for Base row
						if (record.Base)
						{
							// Column 0 is left alone. Every other column of a Base row gets a
							// light grey background and is made read-only, matching the delete
							// block in RecordDeleting.
							if (e.TableCellIdentity.ColIndex > 0)
							{
								e.Style.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.LightGray);
								e.Style.ReadOnly = true;
							}
						}
						#endregion
					}
				}
			}
		}
	}
}
