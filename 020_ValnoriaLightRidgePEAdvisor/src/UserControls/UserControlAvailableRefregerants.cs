/*
 * Shows the refrigerant collection loaded through the application's database manager in an
 * editable grouping grid, and answers the container's command and capability calls through
 * ILRRUIContainer. The constructor loads the collection, then wires the Excel formatter and look
 * and feel, and finally binds columns, caption, the hidden Base column and a length rule on the
 * description. Save commits pending changes and, when the collection reports no error, reloads and
 * rebinds; Refresh reloads without committing. Deletion is gated by two flags shared between the
 * key handler and the RecordDeleting handler, and base records are both undeletable and drawn
 * read-only.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.Utils;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlAvailableRefregerants.
	/// </summary>
	public class UserControlAvailableRefregerants : System.Windows.Forms.UserControl,ILRRUIContainer
	{
    

		Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAvailableRefrigerants;

		// application object
		private BELLATORApp _app;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private BELLATORRefrigerants _bellatorRefregerants = null;
		//instance of GridExcelFormatter
		private GridExcelFormatter _gridExcelFormatter= new GridExcelFormatter();
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed and cleared after the confirmation prompt,
		/// so the prompt appears once per key press rather than once per record.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Holds the user's last answer to the delete prompt. It stays set until the next Delete
		/// key prompt, so a deletion raised without a key press follows the previous answer.
		/// </summary>
		private bool _isRecordeDel=false;
		
		public UserControlAvailableRefregerants()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run before InitDataSource, which reads DBManagerObj from this object.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			this._gridExcelFormatter.WireGrid(gridAvailableRefrigerants);  
			SyncGridUtilities.InitializeGridLookAndFeel(gridAvailableRefrigerants);
			// Binding comes after look and feel so the column setup applies to an already styled
			// grid.
			BIndGridAvailableRefrigerants();
			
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
			this.gridAvailableRefrigerants = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridAvailableRefrigerants)).BeginInit();
			this.SuspendLayout();

			//
			// gridAvailableRefrigerants
			//
			this.gridAvailableRefrigerants.BackColor = System.Drawing.SystemColors.Window;
			this.gridAvailableRefrigerants.Dock = System.Windows.Forms.DockStyle.Fill;
			
			this.gridAvailableRefrigerants.Location = new System.Drawing.Point(0, 0);
			this.gridAvailableRefrigerants.Name = "gridAvailableRefrigerants";
			this.gridAvailableRefrigerants.Size = new System.Drawing.Size(736, 448);
			this.gridAvailableRefrigerants.TabIndex = 1;
			this.gridAvailableRefrigerants.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
			this.gridAvailableRefrigerants.Text = "gridGroupingControl1";
			
			this.gridAvailableRefrigerants.TopLevelGroupOptions.CaptionText = "Available Refrigerants: {RecordCount} Items";
			this.gridAvailableRefrigerants.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridAvailableRefrigerants.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridAvailableRefrigerants.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridAvailableRefrigerants.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridAvailableRefrigerants.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridAvailableRefrigerants.VersionInfo = "3.301.0.0";
			this.gridAvailableRefrigerants.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridAvailableRefrigerants_RecordDeleting);
			this.gridAvailableRefrigerants.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridAvailableRefrigerants_TableControlPrepareViewStyleInfo);
			//
			// UserControlAvailableRefregerants
			//
			this.Controls.Add(this.gridAvailableRefrigerants);
			this.Name = "UserControlAvailableRefregerants";
			this.Size = new System.Drawing.Size(736, 448);
			this.Tag = "SID_REFREG";
			((System.ComponentModel.ISupportInitialize)(this.gridAvailableRefrigerants)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private void InitDataSource()
		{
			// The previous collection is emptied before a fresh one is populated from the
			// database. This discards any uncommitted edits it held.
			if(_bellatorRefregerants != null) this._bellatorRefregerants.Clear();
			_bellatorRefregerants = new BELLATORRefrigerants();
			_app.DBManagerObj.PopulateCollection(_bellatorRefregerants,false); 
		}
		private void BIndGridAvailableRefrigerants()
		{
			Hashtable groupable = new Hashtable();
			Hashtable columns = new Hashtable();

			
			//Field column
			gridAvailableRefrigerants.SuspendLayout();
			// Columns are built from the collection's ItemType before DataSource is assigned,
			// inside SuspendLayout/ResumeLayout so the grid lays out once.
			SyncGridUtilities.InitializeGridColumns(gridAvailableRefrigerants, 
				this.gridAvailableRefrigerants.TableDescriptor,_bellatorRefregerants.ItemType, null, true,  null, null, true);
			
			
			this.gridAvailableRefrigerants.DataSource = _bellatorRefregerants;
			gridAvailableRefrigerants.ResumeLayout(false);
			// Replaces the designer caption with localized header strings; the grid substitutes
			// the record count for {RecordCount}, so five records show the count 5 between the two
			// strings.
			this.gridAvailableRefrigerants.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_REFRIGERANTS") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			// Add business object to source list
			gridAvailableRefrigerants.Engine.SourceListSet.Add("ParentTable",_bellatorRefregerants);//for cascading

			// The Base column is hidden, but base status still drives the delete handler and the
			// read-only styling.
			this.gridAvailableRefrigerants.TableModel.Model.HideCols["Base"] = true;
			// validations
			string[,] arrValidations = new string[1,2]  {
											{"RefrigerantDescription","255"}
										   };
			// Each row of the array pairs a column name with a value, here RefrigerantDescription
			// with 255.
			Validations validations;
			validations = new Validations(this.gridAvailableRefrigerants, arrValidations);


		}

		
		public void Refresh()
		{
			// Reloads from the database and rebinds; unsaved grid edits are lost because
			// InitDataSource clears the old collection.
			InitDataSource();
			BIndGridAvailableRefrigerants();	
		}

		public void Save()
		{
			// fix for savehappend
			if(_bellatorRefregerants.GetChanges().Count >0)
			{
				// Only the changed items are committed, and the static saved flag on
				// OptionsUserControl is raised only when something was actually written.
				_app.DBManagerObj.CommitCollection(_bellatorRefregerants.GetChanges());	
				OptionsUserControl.saved = true;
			}
			// Checked even when nothing was committed. On error the collection is kept as is, so
			// the user still sees the rows that failed.
			if(_bellatorRefregerants.HasError)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
			else
			{
				// Reload happens only on a clean save, so failed edits are never overwritten by
				// stored data.
				_bellatorRefregerants.RefreshCollection();	
				// Reloading from the database after a clean save makes the grid show what is stored.
				InitDataSource();
				BIndGridAvailableRefrigerants();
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

		public void Print()
		{
			// Printing only runs while the grid's current cell is active; otherwise the call does
			// nothing.
			if (this.gridAvailableRefrigerants.TableControl.CurrentCell.IsActive == true )
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();

				//this is not Hyperlink grid, hence passing false
				gridPrint.PrintData(this.gridAvailableRefrigerants,false);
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

		#region "Method checkOn / CheckOff support in tool bar"
		/// <summary>
		/// Each Supports method returns a constant, so the answers never depend on grid state,
		/// selection or pending changes.
		/// </summary>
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

		//supports ImportToExcel
		public bool SupportsImportToExcel()
		{
			return true;
		}
		#endregion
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
	
		#region Implementation of ILRRUIContainer

		/// <summary>
		/// ParentTabControl and ParentTabPage are only stored here; nothing in this class reads
		/// them.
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
		#endregion Implementation of ILRRUIContainer

		#region Grid Events

		/// <summary>
		/// Processes a command key.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only a bare Delete key matches; Shift+Delete or Ctrl+Delete give a different
			// keyData. The key is still passed to the base so the grid performs its own delete and
			// raises RecordDeleting.
			if(keyData == Keys.Delete){
				this._isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// for deleting non-base records
		/// </summary>
		private void gridAvailableRefrigerants_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// With three selected records and one Delete press, the first RecordDeleting event
			// shows the prompt and clears _isDeletePress; the other two reuse _isRecordeDel
			// without asking again.
			if(this._isDeletePress){
				DialogResult result;
				result = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					this._isRecordeDel = true;
				}
				else
				{
					this._isRecordeDel = false;
				}

				this._isDeletePress = false;
			}
			// Even after a Yes, a record whose Base is true is cancelled, so base records survive;
			// a No cancels every record.
			if(this._isRecordeDel)
			{
				BELLATORRefrigerant bellatorRefregerant = e.Record.GetData() as BELLATORRefrigerant;
				if(bellatorRefregerant.Base == true)
					e.Cancel = true;
			}
			else
			{
				e.Cancel = true;
			}
			
		}

		/// <summary>
		/// Disables Editing of base level records and Shows Normal Boxes for Code
		/// </summary>
		private void gridAvailableRefrigerants_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			
			// Rows up to index 3 and column 0 are never restyled. For later rows the check reads
			// column 3 of the same row, so every cell from column 1 onward, column 3 included,
			// follows that one value.
			if(e.Inner.RowIndex > 3 && e.Inner.ColIndex > 0)
			{
				if(this.gridAvailableRefrigerants.TableModel.Model[e.Inner.RowIndex, 3].CellType == "CheckBox")
				{
					object ABC = this.gridAvailableRefrigerants.TableModel.Model[e.Inner.RowIndex, 3].CellValue;
					//if the row is base row, 
					if(ABC != null)
					{
						// Boolean.ToString returns "True" for any format provider, so the test
						// matches a cell value that prints as True; false or null leaves the
						// default style.
						if(ABC.ToString() == true.ToString(SymConverter.Culture))
						{
							// A Static cell cannot be edited, and the grey background marks the
							// row as a base record.
							e.Inner.Style.CellType = "Static";
							e.Inner.Style.BackColor = Color.LightGray;
						}
					}
				}
			}
		}
		#endregion Grid Events


		/// <summary>
		/// Clears the sort of the Grid
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(this.gridAvailableRefrigerants);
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

		/// <summary>
		/// Same as Print except that true is passed as the second argument to PrintData.
		/// </summary>
		public void PrintPreview()
		{
			if (this.gridAvailableRefrigerants.TableControl.CurrentCell.IsActive == true )
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();

				//this is not Hyperlink grid, hence passing false
				gridPrint.PrintData(this.gridAvailableRefrigerants,true);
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

		}

		public void Undo()
		{
			// Undo runs GridGroupingPrint's page setup, while PageSetup itself is empty;
			// SupportsUndo reports false and SupportsPageSetup true.
			GridGroupingPrint gridPrint = new GridGroupingPrint();
			gridPrint.PageSetUp();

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

		/// <summary>
		/// if false, data is refreshed without dirty checks
		/// </summary>
		public bool PerformDirtyChk
		{
			// Fixed at true, so callers are told to run dirty checks before refreshing this
			// control.
			get{return true;}
		}


	}
}
