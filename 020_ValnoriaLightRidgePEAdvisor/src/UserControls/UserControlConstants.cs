/*
 * Shows constant records in a Syncfusion grouping grid where the user can edit, delete, print and
 * save them, and answers the host's command queries through ILRRUIContainer. The constructor loads
 * three collections through the application's DB manager (constants, constant sources and constant
 * history mappings), styles the grid and binds it to the constants. The key handlers, the
 * drop-down handler and the delete handler all scan the history mapping collection, so a constant
 * that has a mapping is locked against typing, input source changes and deletion. Save commits the
 * changed records and then reloads and rebinds everything, and Refresh does only the reload and
 * rebind. ProcessCmdKey and gridConstants_RecordDeleting share two flags, so a Delete key press
 * prompts once and that answer decides the deletions that follow.
 */
#region namespaces

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;

#endregion
namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Grid for viewing and editing the constants.
	/// </summary>
	public class UserControlConstants : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		#region Private Variables
		
		/// <summary>
		/// Taken from the AppDomain data slot "AppObject"; its DBManagerObj performs every load and
		/// commit in this control, so if the slot holds another type the cast yields null and the
		/// constructor fails in InitDataSource.
		/// </summary>
		private BELLATORApp _app;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridConstants;
		private BELLATORConstants _bellatorConstants = null;
		private BELLATORConstantsources _bellatorConstantSource = null;
		/// <summary>
		/// Scanned item by item by every key, drop-down and delete handler; a constant counts as
		/// having history when any mapping's ConstID equals its ID.
		/// </summary>
		private BELLATORConstHistMappings _bellatorConstHistMapping = null;
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed and reset by the next
		/// gridConstants_RecordDeleting call, so only that first deletion shows the confirmation
		/// prompt.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Keeps the user's last Yes or No. Deletions raised without a fresh Delete key press reuse
		/// it, and it starts false, so such deletions are cancelled until the user has once
		/// answered Yes.
		/// </summary>
		private bool _isRecordeDel = false;
		#endregion	
	
		#region Constructors
		public UserControlConstants()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// The formatter is wired before the data is loaded and bound.
			this._gridExcelFormatter.WireGrid(this.gridConstants);
			// Must run before BindGridConstant, which reads _bellatorConstants.ItemType and
			// assigns the collection as the grid's DataSource.
			this.InitDataSource();
			
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridConstants);
			this.BindGridConstant();
		}

		#endregion

		#region Other Methods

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
            this.gridConstants = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstants)).BeginInit();
            this.SuspendLayout();
            // 
            // gridConstants
            // 
            this.gridConstants.BackColor = System.Drawing.SystemColors.Window;
            this.gridConstants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridConstants.Location = new System.Drawing.Point(0, 0);
            this.gridConstants.Name = "gridConstants";
            this.gridConstants.Size = new System.Drawing.Size(368, 440);
            this.gridConstants.TabIndex = 0;
            this.gridConstants.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridConstants.Text = "gridGroupingControl1";
            this.gridConstants.TopLevelGroupOptions.CaptionText = "Constants for Formula: {RecordCount} Items";
            this.gridConstants.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridConstants.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridConstants.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridConstants.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridConstants.TopLevelGroupOptions.ShowFilterBar = false;
            this.gridConstants.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridConstants.VersionInfo = "3.301.0.0";
            this.gridConstants.TableControlCurrentCellKeyPress += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventHandler(this.gridConstants_TableControlCurrentCellKeyPress);
            this.gridConstants.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridConstants_RecordDeleting);
            this.gridConstants.TableControlCurrentCellKeyDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridConstants_TableControlCurrentCellKeyDown);
            this.gridConstants.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridConstants_TableControlCurrentCellCloseDropDown);
            // 
            // UserControlConstants
            // 
            this.Controls.Add(this.gridConstants);
            this.Name = "UserControlConstants";
            this.Size = new System.Drawing.Size(368, 440);
            this.Tag = "SID_CONSTANTS";
            ((System.ComponentModel.ISupportInitialize)(this.gridConstants)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		
		private void InitDataSource()
		{
			// Any previous collections are emptied before they are replaced, so code still holding
			// a reference to an old collection sees it empty rather than stale.
			if(this._bellatorConstants != null) this._bellatorConstants.Clear();
			if(this._bellatorConstantSource != null) this._bellatorConstantSource.Clear();
			if(this._bellatorConstHistMapping != null) this._bellatorConstHistMapping.Clear();
			this._bellatorConstHistMapping = new BELLATORConstHistMappings();
			this._app.DBManagerObj.PopulateCollection(this._bellatorConstHistMapping,false);
			this._bellatorConstants = new BELLATORConstants();
			// The string is passed to the DB manager as a where clause; it leaves out the row
			// whose ID is '0'.
			this._app.DBManagerObj.PopulateCollection(this._bellatorConstants," Where ID <> '0'", false);
			this._bellatorConstantSource = new BELLATORConstantsources();
			this._app.DBManagerObj.PopulateCollection(this._bellatorConstantSource, false);
		}
	
		private void BindGridConstant()
		{
			System.Collections.Hashtable propertyItemHT = new System.Collections.Hashtable();
			System.Collections.Hashtable propertyCollectionHT = new System.Collections.Hashtable();
			
			this.gridConstants.SuspendLayout();

			System.Collections.Generic.Dictionary<string, SymForeignKeyFieldAttribute> colDic;
			System.Collections.Generic.Dictionary<string, SymChildDataAttribute> childDic;
			
			// colDic maps each property of the constant item type that has a foreign-key attribute
			// to that attribute; childDic is not used here.
			BELLATORBusinessObjectUtilities.GetObjectInfo(this._bellatorConstants.ItemType, out colDic, out childDic);
			System.Collections.Hashtable hashTable2 = new System.Collections.Hashtable();
			foreach(object propKey in colDic.Keys)
			{
				string propName = (string)propKey;
				SymForeignKeyFieldAttribute symFK = colDic[propName];
				// The attribute's CollectionType is created through its parameterless constructor
				// and then filled from the database. Keyed by property name in hashTable2, it
				// gives InitializeGridColumns the lookup rows for that column. The keys come from
				// a dictionary, so Add never meets a duplicate.
				object history = System.Activator.CreateInstance(symFK.CollectionType);
				this._app.DBManagerObj.PopulateCollection(history, false);
				hashTable2.Add(propName, history);
			}
			
			SyncGridUtilities.InitializeGridColumns(this.gridConstants, this._bellatorConstants.ItemType, null, hashTable2);
			this.gridConstants.DataSource = this._bellatorConstants;
			gridConstants.ResumeLayout(true);
			// The caption is built from localized header strings around the {RecordCount}
			// placeholder, which the grid replaces with the current record count.
			this.gridConstants.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_CONSTANTS") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridConstants.Engine.SourceListSet.Add("ParentTable",this._bellatorConstants);
			

			Validations validation1;
			// Each row of the array pairs a column name with a length; here Description is paired
			// with 255.
			string[,] columns = new string[1,2] {{"Description","255"}};
			validation1 = new Validations(this.gridConstants,columns);

			
		}
									
		/// <summary>
		/// Discards unsaved grid edits, because InitDataSource replaces the bound collection with
		/// fresh database data.
		/// </summary>
		public void Refresh()
		{
			this.InitDataSource();
			this.BindGridConstant();
		}

		public void Save()
		{
			// GetChanges returns only the records whose state changed. An empty result skips the
			// commit, but the method still reloads and rebinds the grid.
			BELLATORConstants result = this._bellatorConstants.GetChanges();
			int count = 0;

			count = result.Count;
			

			if(count > 0)
			{
				for(int i = 0; i < count; i++)
				{
					BELLATORConstant constant = result[i];
					// Only inserts are checked. The first insert that fails a check shows a
					// message and returns before CommitCollection, so nothing is saved and the
					// user's edits stay in the grid. Example: the changes are an update and then
					// an insert named like an existing constant; the SID_CONST_EXIST message
					// appears and neither record is committed.
					if(constant.ObjectState == Valnoria.Globals.Enums.DBOperation.Insert)
					{
						BELLATORConstant cloneConst = this._bellatorConstants.getConstantName(constant.Name);
						
						if(cloneConst == null)
						{
							// The empty-name check only runs when getConstantName found no
							// constant with that name.
							if(constant.Name == null || constant.Name.Trim() =="")
							{
								BELLATORMessagBox.ShowMessage("SID_NAME_NULL_ERROR","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Error);
								return ;
							}
						}
						else
						{
							BELLATORMessagBox.ShowMessage("SID_CONST_EXIST","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
							return ;
						}
					}
				}
				bool ret = this._app.DBManagerObj.CommitCollection(result);
				// The static flag is set after every commit attempt; the returned value is not
				// checked first.
				OptionsUserControl.saved = true;
			}	

			// HasError is read from the full loaded collection after the commit. In both branches
			// the data is reloaded and rebound afterwards, so the grid ends up showing the
			// database state.
			if(this._bellatorConstants.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				this._bellatorConstants.RefreshCollection();
			}
			this.InitDataSource();
			this.BindGridConstant();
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
			// Printing happens only while the grid's current cell is active; otherwise the call
			// does nothing.
			if(this.gridConstants.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gp = new GridGroupingPrint();
				gp.PrintData(this.gridConstants,false);
			}
		}

		public void Delete()
		{
			SyncGridUtilities.DeleteRecords(this.gridConstants);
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
		/// Works together with SupportsSelectionPaste returning true, which tells the host this
		/// command is available.
		/// </summary>
		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(this.gridConstants);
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
		#endregion

		#region ILRRUIContainer Members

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
			return true;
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
				this._parentTabControl = value;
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
				this._parentTabPage = value;
			}
		}
		#endregion

		#region ILRRUIFeatures Members

		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(this.gridConstants);
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		#endregion

		#region ILRRUIContainer Members

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		#endregion

		#region Member Variables & Functions
		
		/// <summary>
		///This event is fired when any keyPress is triggered
		///It restricts the key Press if the column is Value and the user Input Source is model
		///It also restricts the key press when the constant HasHistory
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridConstants_TableControlCurrentCellKeyPress(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventArgs e)
		{
			GridTableModel model = this.gridConstants.Table.TableModel;
			// The row and column indexes come from the table control's current cell and select the
			// column descriptor whose header is tested below.
			int row = e.TableControl.CurrentCell.RowIndex;
			int col = e.TableControl.CurrentCell.ColIndex;
			// Without a current record neither rule applies, so the key press passes through
			// untouched.
			if(e.TableControl.Table.CurrentRecord == null) return;
			BELLATORConstant constant=((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORConstant;
			string strColumn = "";

			// Cells with no column descriptor leave strColumn empty.
			if(model.GetColumnDescriptorAt(row,col) != null)
			{
				strColumn = model.GetColumnDescriptorAt(row,col).HeaderText;
			}

			// The column is recognized by the start of its localized header text, so changing that
			// header string changes which column is protected.
			if(strColumn.StartsWith(BELLATORHeaderText.GetHeaderString("SID_VALUE")))
			{
				// A null constant or a null InputSourceID gives "" here, so typing in the Value
				// column is allowed. Only an input source whose text is "2" blocks it.
				string val = constant == null || constant.InputSourceID == null ?"": constant.InputSourceID.ToString(SymConverter.Culture);

				if(val=="2")//model
				{
					e.Inner.Handled=true;
				}
				else
				{
					e.Inner.Handled=false;
				}
			}
			// This check runs after the column rule and can override it: a constant with history
			// swallows key presses in every column. Example: a constant with ID 7 and a mapping
			// with ConstID 7 make every keystroke handled. The loop does not stop at the first
			// match.
			if(constant!=null)
			{
				IEnumerator ienumerator=this._bellatorConstHistMapping.GetEnumerator();
				while(ienumerator.MoveNext())
				{
					BELLATORConstantHistMapping histMap = ienumerator.Current as BELLATORConstantHistMapping;
					if(constant.ID==histMap.ConstID)
					{
						e.Inner.Handled=true;
					}
				}
			}
		}
		/// <summary>
		///This event is fired when a key goes down in the current cell
		///It restricts the key if the column is Value and the Input Source is model
		///It also restricts the key if the constant has history
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void gridConstants_TableControlCurrentCellKeyDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
		{
			// Follows the same rules as the key press handler, applied to key-down events, which
			// also covers keys such as Delete that raise no KeyPress.
			GridTableModel model = this.gridConstants.Table.TableModel;
			int row = e.TableControl.CurrentCell.RowIndex;
			int col = e.TableControl.CurrentCell.ColIndex;
			if(e.TableControl.Table.CurrentRecord!=null)
			{
				BELLATORConstant constant=((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORConstant;
				string strColumn = "";

				if(model.GetColumnDescriptorAt(row,col) != null)
				{
					strColumn = model.GetColumnDescriptorAt(row,col).HeaderText;
				}

				if(strColumn.StartsWith(BELLATORHeaderText.GetHeaderString("SID_VALUE")))
				{
					string val = constant == null || constant.InputSourceID == null ?"":constant.InputSourceID.ToString(SymConverter.Culture);

					if(val=="2")//model
					{
						e.Inner.Handled=true;
					}
					else
					{
						e.Inner.Handled=false;
					}
				}
				if(constant!=null)
				{
					IEnumerator ienumerator=this._bellatorConstHistMapping.GetEnumerator();
					while(ienumerator.MoveNext())
					{
						BELLATORConstantHistMapping histMap = ienumerator.Current as BELLATORConstantHistMapping;
						if(constant.ID==histMap.ConstID)
						{
							e.Inner.Handled=true;
						}
					}
				}
			}
		}
		/// <summary>
		///This event is fired when DropDown just closes. 
		///Main purpose of this event is to clear values based on the new Selection
		///If New Selection is Model then it clears the existing Value
		///It Also checks for the historyAtribute to clear the cellSelction
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridConstants_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
		{
			GridTableModel model = this.gridConstants.Table.TableModel;
			int row=e.TableControl.CurrentCell.RowIndex; 
			int col=e.TableControl.CurrentCell.ColIndex;
			string strColumn = "";

			if(model.GetColumnDescriptorAt(row,col) != null)
			{
				strColumn = model.GetColumnDescriptorAt(row,col).HeaderText;
			}

			// Only the Input Source column is handled when a drop-down closes.
			if(strColumn.StartsWith(BELLATORHeaderText.GetHeaderString("SID_INPUTSOURCE")))
			{
				// A missing control value becomes "", which the mapping below turns into "Model".
				string currentCellValue = e.TableControl.CurrentCell.Renderer.ControlValue == null ? "": e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
				BELLATORConstant constant = e.TableControl.Table.CurrentRecord == null ? null : ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORConstant;

				if(constant!=null)
				{
					IEnumerator ienumerator=this._bellatorConstHistMapping.GetEnumerator();
					while(ienumerator.MoveNext())
					{
						BELLATORConstantHistMapping histMap = ienumerator.Current as BELLATORConstantHistMapping;
						if(constant.ID==histMap.ConstID)
						{
							// For a constant with history, the cell is put back to its original
							// value without leaving it, so its input source cannot be changed.
							e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
							return;
						}
					}
				}
				// The code value "1" maps to "User" and any other value maps to "Model", so that
				// the value can be compared with the text the cell displayed before the change.
				if(currentCellValue == "1")
				{
					currentCellValue = "User";
				}
				else
				{
					currentCellValue = "Model";
				}
				string origCellValue = ((GridStyleInfo)model[row,col]).FormattedText;
				// Example: the cell showed "User" and the user picks a value other than "1";
				// currentCellValue becomes "Model", which differs from "User", so the constant's
				// Value is cleared. Picking Model again, or picking User, leaves Value as it is.
				if(constant != null && currentCellValue != origCellValue && currentCellValue == "Model")
				{
					constant.Value="";
				}
				// Ends the edit on the current record so the new input source and the cleared
				// Value are applied to the constant.
				if(e.TableControl.Table.CurrentRecord != null) e.TableControl.Table.CurrentRecord.EndEdit();
			}
		}
		
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// keyData includes modifier flags, so only a plain Delete sets the flag; Shift+Delete
			// does not. The base processing still runs in every case.
			if (keyData == Keys.Delete) 
			{
				this._isDeletePress = true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		/// <summary>
		///This event is fired when a record/row gets deleted using message box
		///Message box will be opened only when the Delete key was pressed
		///A check is placed to acheive the same
		///Also It checks whether the deleted constant has a history mapping
		///If it has one then the message box is shown to user
		///otherwise deletes the record from the screen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridConstants_RecordDeleting(object sender, RecordEventArgs e)
		{
            // The prompt appears only for the deletion that directly follows a Delete key press,
            // and the flag is cleared at once so later deletions reuse the stored answer.
            if (_isDeletePress)
            {
                DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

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
            if (_isRecordeDel)
            {
			    BELLATORConstant constant = ((Element)e.Record).GetData() as BELLATORConstant;
			    if(constant!=null)
			    {
				    IEnumerator ienumerator=this._bellatorConstHistMapping.GetEnumerator();
				    while(ienumerator.MoveNext())
				    {
					    BELLATORConstantHistMapping histMap = ienumerator.Current as BELLATORConstantHistMapping;
					    // Even after the user answers Yes, a constant that has a history mapping
					    // is kept: an information message is shown and the deletion is cancelled.
					    if(constant.ID==histMap.ConstID)
					    {
						    BELLATORMessagBox.ShowMessage("SID_CONSTANT_MAPPED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Information);
						    e.Cancel=true;
						    return;
					    }
				    }
			    }
            }
            else
            {
                // Cancels the deletion when the last answer was No or no prompt has been answered
                // yet.
                e.Cancel = true;
            }
		}

		public void PrintPreview()
		{
			// Works like Print but passes true for the second argument, which is the only
			// difference between the two calls.
			if(this.gridConstants.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gp = new GridGroupingPrint();
				gp.PrintData(this.gridConstants,true);
			}
		}

		public void ShowPropertyList()
		{
		}

		public void ShowComponentList()
		{
		}

		#endregion 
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
			// Unlike Print and PrintPreview, page setup does not require an active current cell.
			GridGroupingPrint gp = new GridGroupingPrint();
			gp.PageSetUp();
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
	}
}
