/*
 * Shows the model's shared UCF collection in a Syncfusion grouping grid and lets the user edit it
 * and save it to the database. The constructor takes the application object from AppDomain data,
 * then InitDataSource picks up the collections held by BELLATORModel.ChildModel and BindGridUCFs
 * binds and configures the grid. When the current record changes, or a conversion-formula cell is
 * clicked, the record's unit names, dynamic flag and source object are copied into static
 * LRRUCFDataStore fields, along with the defined constants split into user and model lists. Save
 * checks units and duplicates before committing, and raises an alert for each changed row. A
 * record delete goes ahead only after a Yes to a prompt that is shown when the Delete key started
 * it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Implements the host's ILRRUIContainer command set; most commands are empty here, and the
	/// Supports* methods report which ones the host may offer.
	/// </summary>
	public class UserControlUCFDefinition : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		private System.Windows.Forms.Panel panel1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUCF;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barAdd;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barSaveFormula;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem3;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barDelete;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Private varibles

		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		/// <summary>
		/// Read from AppDomain data in the constructor, with no check; Save needs it to be
		/// non-null.
		/// </summary>
		private BELLATORApp _app;
		private BELLATORConstants _bellatorConstants;
		private BELLATORConstHistMappings _bellatorConstHistMappings = null ;
		private LRRUCFs _bellatorUCFs = new LRRUCFs();
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		private System.Windows.Forms.Panel panelUCFD1;
		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed, and cleared by gridUCF_RecordDeleting once
		/// the user has answered the prompt.
		/// </summary>
		private bool _isDeletePress = false;
        /// <summary>
        /// Holds the last answer to the delete prompt and starts false. A deletion that did not
        /// come from the Delete key reuses this answer.
        /// </summary>
        private bool _isRecordeDel = false;
		#endregion
		
		#region Constructor

		public UserControlUCFDefinition()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// The "AppObject" entry must be in the current AppDomain before this control is built;
			// if it is missing or of another type, `as` leaves _app null.
			_app=AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			// Hooks the Excel formatter to the grid before any data is bound.
			this._gridExcelFormatter.WireGrid(this.gridUCF);
			// Order matters: BindGridUCFs reads _bellatorUCFs and its ItemType, which
			// InitDataSource sets.
			InitDataSource();			
			BindGridUCFs();
		}

		#endregion

		#region Dispose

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
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelUCFD1 = new System.Windows.Forms.Panel();
            this.gridUCF = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barAdd = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barSaveFormula = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.barCancel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.panelUCFD1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUCF)).BeginInit();
            this.SuspendLayout();
            // 
            // panelUCFD1
            // 
            this.panelUCFD1.Controls.Add(this.gridUCF);
            this.panelUCFD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUCFD1.Location = new System.Drawing.Point(0, 0);
            this.panelUCFD1.Name = "panelUCFD1";
            this.panelUCFD1.Size = new System.Drawing.Size(848, 616);
            this.panelUCFD1.TabIndex = 0;
            // 
            // gridUCF
            // 
            this.gridUCF.BackColor = System.Drawing.SystemColors.Window;
            this.gridUCF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUCF.Location = new System.Drawing.Point(0, 0);
            this.gridUCF.Name = "gridUCF";
            this.gridUCF.Size = new System.Drawing.Size(848, 616);
            this.gridUCF.TabIndex = 1;
            this.gridUCF.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
            this.gridUCF.TableOptions.AllowSortColumns = true;
            this.gridUCF.Text = "gridGroupingControl1";
            this.gridUCF.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUCF.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUCF.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUCF.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUCF.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUCF.VersionInfo = "3.301.0.0";
            this.gridUCF.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridUCF_RecordDeleting);
            this.gridUCF.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridUCF_TableControlCellClick);
            this.gridUCF.TableControlCurrentCellKeyDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventHandler(this.gridUCF_TableControlCurrentCellKeyDown);
            this.gridUCF.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridUCF_CurrentRecordContextChange);
            // 
            // barItem1
            // 
            this.barItem1.CategoryIndex = -1;
            this.barItem1.ID = "";
            // 
            // barAdd
            // 
            this.barAdd.CategoryIndex = -1;
            this.barAdd.ID = "";
            // 
            // barItem2
            // 
            this.barItem2.CategoryIndex = -1;
            this.barItem2.ID = "";
            // 
            // barSaveFormula
            // 
            this.barSaveFormula.CategoryIndex = -1;
            this.barSaveFormula.ID = "";
            // 
            // barItem3
            // 
            this.barItem3.CategoryIndex = -1;
            this.barItem3.ID = "";
            // 
            // barDelete
            // 
            this.barDelete.CategoryIndex = -1;
            this.barDelete.ID = "";
            // 
            // barItem4
            // 
            this.barItem4.CategoryIndex = -1;
            this.barItem4.ID = "";
            // 
            // barCancel
            // 
            this.barCancel.CategoryIndex = -1;
            this.barCancel.ID = "";
            // 
            // UserControlUCFDefinition
            // 
            this.Controls.Add(this.panelUCFD1);
            this.Name = "UserControlUCFDefinition";
            this.Size = new System.Drawing.Size(848, 616);
            this.Tag = "SID_UCF";
            this.panelUCFD1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUCF)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		
        /// <summary>
        /// Each new instance is replaced at once by the shared model collection, so the grid edits
        /// BELLATORModel.ChildModel.UCFs directly rather than a copy.
        /// </summary>
        private void InitDataSource()
        {
            _bellatorUCFs = new LRRUCFs();
            _bellatorUCFs = BELLATORModel.ChildModel.UCFs;
            
            _bellatorConstants = new BELLATORConstants();
            _bellatorConstants = BELLATORModel.ChildModel.ConstantsDefined;
           
            _bellatorConstHistMappings = new BELLATORConstHistMappings();
            _bellatorConstHistMappings = BELLATORModel.ChildModel.ConstantMappings;
        }		
		
		#region BindGrid

		/// <summary>
		/// Sets up the grid's look, its data source, its columns and the handler for record
		/// changes. Refresh calls this method again after each reload.
		/// </summary>
		private void BindGridUCFs()
		{
			gridUCF.SuspendLayout();
			
			//Initial LookAnd Feel settings which will be common to all grids
		    SyncGridUtilities.InitializeGridLookAndFeel(gridUCF);
			

			//Setting the Data source

			gridUCF.Engine.SourceListSet.Add("ParentTable", _bellatorUCFs);
			// The grid binds to the shared collection, so grid edits and additions land in
			// BELLATORModel.ChildModel.UCFs.
			gridUCF.DataSource = _bellatorUCFs;
			
			//Setup each columns such as style name, column header text, etc.
			SyncGridUtilities.InitializeGridColumns(gridUCF, _bellatorUCFs.ItemType, null, true, null);

			//Setting the column FromUnit as read only
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            // Existing rows show the from unit read-only with no dropdown, so a conversion's units
            // can't be changed after it is created.
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AddNewRecordFieldCell.ReadOnly = false;
            // In the add-new row the dropdown is shown and, through ExclusiveChoiceList, input is
            // held to the list's entries, so units are chosen from the list only when a row is
            // added.
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AddNewRecordFieldCell.ShowButtons = GridShowButtons.Show;
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            gridUCF.TableDescriptor.Columns["FromUnit_Name"].Appearance.AddNewRecordFieldCell.ExclusiveChoiceList = true;


			//Setting the column ToUnit as read only
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            // Same rule as for FromUnit_Name: the to unit is fixed on existing rows and picked
            // from the list only in the add-new row.
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AddNewRecordFieldCell.ReadOnly = false;
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AddNewRecordFieldCell.ShowButtons = GridShowButtons.Show;
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            gridUCF.TableDescriptor.Columns["ToUnit_Name"].Appearance.AddNewRecordFieldCell.ExclusiveChoiceList = true;
		
		    // A Static cell in the add-new row keeps the formula from being typed in before the
		    // record exists.
		    gridUCF.TableDescriptor.Columns["ConversionFormulaObj"].Appearance.AddNewRecordFieldCell.CellType = "Static";
			
		    // The caption is built from two localized header strings with the {RecordCount} token
		    // between them, and the grid fills in the token.
		    gridUCF.TopLevelGroupOptions.CaptionText=HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LRRUCF") + "{RecordCount}" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		    gridUCF.TopLevelGroupOptions.ShowFilterBar = true;

		    // Ends the layout suspension started above; passing false skips an immediate layout
		    // pass.
		    gridUCF.ResumeLayout(false);
            // This runs on every BindGridUCFs call, so each Refresh adds one more subscription of
            // TableDescriptor_CurrentRecordContextChange.
            gridUCF.TableDescriptor.CurrentRecordContextChange += new CurrentRecordContextChangeEventHandler(TableDescriptor_CurrentRecordContextChange); 
        }

		#endregion

		#region ILRR  implement

		/// <summary>
		/// Rebinds to whatever collections BELLATORModel.ChildModel holds at the time of the call.
		/// </summary>
		public void Refresh()
		{
			InitDataSource();			
			BindGridUCFs();		
		}

		/// <summary>
		/// Commits the formula changes first. It then checks every non-deleted UCF for both units
		/// and checks the changed UCFs for duplicates, raises alerts, and commits the UCF changes.
		/// Each check that fails shows a message and returns before the UCF commit.
		/// </summary>
		public void Save()
		{
             // The formula changes are committed before any UCF check, so they are saved even when
             // a later check aborts the UCF save.
             BELLATORFormulas modifiedFormulas = LRRUCFDataStore.ObjForms.GetChanges();
              
             if (modifiedFormulas.Count > 0)
             _app.DBManagerObj.CommitCollection(modifiedFormulas); 

              // Every non-deleted row is checked, not only the changed ones. For each row the from
              // unit is checked before the to unit, and the first empty one stops the save.
              foreach (LRRUCF tempUCF in _bellatorUCFs)
               {
                   
                   if (tempUCF.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
                   {
                           string FromUnit = tempUCF.FromUnit == null ? "" : tempUCF.FromUnit.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                           string ToUnit = tempUCF.ToUnit == null ? "" : tempUCF.ToUnit.ToString(Valnoria.BusinessObjects.SymConverter.Culture);

                          if (FromUnit == "")
                           {
                               BELLATORMessagBox.ShowMessage("SID_SAVEABORT_FROMUNIT_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                               return;
                           }
                         if (ToUnit == "")
                         {
                             BELLATORMessagBox.ShowMessage("SID_SAVEABORT_TOUNIT_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                             return;
                         }
                   }
               }

               // Only rows with pending changes go on to the duplicate check, the alerts and the
               // commit. With none, the method ends without touching OptionsUserControl.saved.
               LRRUCFs modifiedUcfs = _bellatorUCFs.GetChanges();
               if (modifiedUcfs.Count > 0)
               {
                   foreach (LRRUCF tempUCF in modifiedUcfs)
                   {
                       if (tempUCF.ObjectState != Valnoria.Globals.Enums.DBOperation.Delete)
                       {
                           bool IsDupl = false;
                           string ID = tempUCF.ID == null ? "" : tempUCF.ID.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                           string FromUnit = tempUCF.FromUnit == null ? "" : tempUCF.FromUnit.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                           string ToUnit = tempUCF.ToUnit == null ? "" : tempUCF.ToUnit.ToString(Valnoria.BusinessObjects.SymConverter.Culture);
                           // The key joins the two unit IDs with a pipe, e.g. from "12" and to "7"
                           // give "12|7".
                           string FromToComb = FromUnit + "|" + ToUnit;

                           // The lookup runs over _bellatorUCFs, the collection that also holds
                           // tempUCF, and any match returned aborts the whole save.
                           LRRUCF existingUCF = _bellatorUCFs.GetUCFByFromToComb(FromToComb);

                           if (existingUCF != null)
                           {
                               IsDupl = true;
                           }
                           if (IsDupl)
                           {
                               BELLATORMessagBox.ShowMessage("SID_UCF_DUPLICATE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                               return;
                           }
                       }
                   }
                   // The second pass runs only after every changed row has cleared the duplicate
                   // check. Rows whose ObjectState is None get no alert.
                   foreach (LRRUCF tempUCF in modifiedUcfs)
                   {
                       if (tempUCF.ObjectState != Valnoria.Globals.Enums.DBOperation.None)
                       {
                           try
                           {
                               // Unit IDs are turned into names through the model's UOM list for
                               // the alert text.
                               string FromUnit = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(tempUCF.FromUnit).Name;
                               string ToUnit = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(tempUCF.ToUnit).Name;

                               if (tempUCF.ObjectState == Valnoria.Globals.Enums.DBOperation.Insert)
                               {
                                   MessagingClient.RaiseAlert("New UCF: '" + FromUnit + "' to '" + ToUnit + "' added.");

                               }
                               if (tempUCF.ObjectState == Valnoria.Globals.Enums.DBOperation.Delete)
                                   MessagingClient.RaiseAlert("UCF: '" + FromUnit + "' to '" + ToUnit + "' deleted.");
                               if (tempUCF.ObjectState == Valnoria.Globals.Enums.DBOperation.Update)
                               {
                                   MessagingClient.RaiseAlert("UCF: '" + FromUnit + "' to '" + ToUnit + "' updated.");
                               }
                           }
                           catch (Exception ex)
                           {
                               // An exception while building an alert is logged at ALERTRAISE
                               // level, and the loop goes on, so a failed alert does not stop the
                               // commit below.
                               Logger.LogMessage(typeof(PEAdvisor.UserControls.UserControlUCFDefinition), "Exception on adding alert:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ALERTRAISE);
                           }
                       }
                   }
                   _app.DBManagerObj.CommitCollection(modifiedUcfs);
                                            
                   // Set only when UCF changes were committed; a save with only formula changes
                   // leaves it unchanged.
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
		
		public void Print()
		{
			// Prints only while the grid's current cell is active; otherwise nothing happens.
			if(gridUCF.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint printGrid=new GridGroupingPrint();
				printGrid.PrintData(gridUCF,false);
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
			// Pasting a selection is handed to the shared grid utility, which matches
			// SupportsSelectionPaste returning true.
			SyncGridUtilities.PasteSelection(this.gridUCF);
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

		#region Properties
		/// <summary>
		/// Plain stored references; no code in this control reads them.
		/// </summary>
		public TabControl ParentTabControl
		{
			get 
			{
				return this._parentTabControl;
			}
			
			set 
			{
				this._parentTabControl=value;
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
				this._parentTabPage=value;
			}
		}
		#endregion

		/// <summary>
		/// When a conversion-formula cell is clicked, fills LRRUCFDataStore from the current record
		/// the same way the record-positioned handler does. It ends with SetFormulaDataStrore,
		/// which sets IsUCF.
		/// </summary>
		private void gridUCF_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			GridCurrentCell currentCell=e.TableControl.CurrentCell;
			GridCellModelBase  cellModel  = currentCell.Model;
            GridTableCellStyleInfoIdentity cellIdentity = (e.TableControl.Model[currentCell.RowIndex,currentCell.ColIndex].CellIdentity) as GridTableCellStyleInfoIdentity;
			// Clicks on summary cells are ignored, because they belong to no record.
			if(cellIdentity.TableCellType == GridTableCellType.TableSummaryCells)
			{
				return ;
			}
            
			if(e.TableControl.CurrentCell.RowIndex == -1 || e.TableControl.CurrentCell.ColIndex == -1)
				return;
			
			GridTableModel tableModel=this.gridUCF.Table.TableModel;
			
			// The column is found by its localized header text, so a change to the
			// SID_CONVERSIONFORMULA string changes which column triggers this.
			if(tableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex,e.TableControl.CurrentCell.ColIndex).HeaderText == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CONVERSIONFORMULA"))
			{
				// FromUnit holds a UOM ID. It is turned into a name only when it is not blank; a
				// null or blank value leaves FromUOM as "".
				string FromUnit=e.TableControl.Table.CurrentRecord.GetValue("FromUnit")==null?"":e.TableControl.Table.CurrentRecord.GetValue("FromUnit").ToString();
                string fromUOM = "";
                if (FromUnit.Trim() != "") fromUOM = BELLATORModel.ChildModel.GetUOMNameFromID(FromUnit);
                LRRUCFDataStore.FromUOM = fromUOM;

                string ToUnit = e.TableControl.Table.CurrentRecord.GetValue("ToUnit") == null ? "" : e.TableControl.Table.CurrentRecord.GetValue("ToUnit").ToString();
                string toUOM = "";
                if (ToUnit.Trim() != "") toUOM = BELLATORModel.ChildModel.GetUOMNameFromID(ToUnit);
                LRRUCFDataStore.ToUOM = toUOM;

                string isDyn = e.TableControl.Table.CurrentRecord.GetValue("IsDynamic") == null ? "" : e.TableControl.Table.CurrentRecord.GetValue("IsDynamic").ToString();
                // A bool value's ToString gives "True" or "False", so only a true IsDynamic sets
                // the flag; null or false both give false.
                if (isDyn.Trim() == "True") LRRUCFDataStore.IsDynamic = true;
                else LRRUCFDataStore.IsDynamic = false;
					
				// Hands the formula editor the record's underlying data object.
				LRRUCFDataStore.SourceObject=e.TableControl.Table.CurrentRecord.GetData();
				
				BELLATORConstants l1=new BELLATORConstants();				
				BELLATORConstants l2=new BELLATORConstants();
				// Constants with InputSourceID "1" go to BELLATORConstUser and those with "2" go to
				// BELLATORConstModel; any other ID is left out of both.
				foreach (BELLATORConstant l in _bellatorConstants)
				{
					if (l.InputSourceID=="1")
					{
						l1.Add(l);
					}
					else if(l.InputSourceID=="2")
					{
						l2.Add(l);
					}
				}

				LRRUCFDataStore.BELLATORConstModel=l2;
				LRRUCFDataStore.BELLATORConstUser=l1;							
				SetFormulaDataStrore();
			}
		}

		/// <summary>
		/// On AfterCurrentRecordPositioned, copies the newly current record's unit names, dynamic
		/// flag, source object and split constants into LRRUCFDataStore. On ValidateCurrentRecord,
		/// rejects a record that has no to unit or no from unit.
		/// </summary>
		private void TableDescriptor_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
		{
			if (e.Action==CurrentRecordAction.AfterCurrentRecordPositioned)
			{
				string FromUnit=e.Record.GetRecord().GetValue("FromUnit")==null?"":e.Record.GetRecord().GetValue("FromUnit").ToString();
				string fromUOM="";
				if (FromUnit.Trim()!="")fromUOM = BELLATORModel.ChildModel.GetUOMNameFromID(FromUnit);
				LRRUCFDataStore.FromUOM = fromUOM;

				string ToUnit=e.Record.GetRecord().GetValue("ToUnit")==null?"":e.Record.GetRecord().GetValue("ToUnit").ToString();
				string toUOM="";
				if (ToUnit.Trim()!="") toUOM  = BELLATORModel.ChildModel.GetUOMNameFromID(ToUnit);
				LRRUCFDataStore.ToUOM = toUOM;

				string isDyn=e.Record.GetRecord().GetValue("IsDynamic")==null?"":e.Record.GetRecord().GetValue("IsDynamic").ToString();
				if (isDyn.Trim()=="True")LRRUCFDataStore.IsDynamic =true; else LRRUCFDataStore.IsDynamic=false;
				
				LRRUCFDataStore.SourceObject=e.Record.GetRecord().GetData();
				
				BELLATORConstants l1=new BELLATORConstants();				
				BELLATORConstants l2=new BELLATORConstants();
				// Same split as in the click handler: InputSourceID "1" goes to the user list, "2"
				// to the model list, and any other ID to neither.
				foreach (BELLATORConstant l in _bellatorConstants)
				{
					if (l.InputSourceID=="1")
					{
						l1.Add(l);
					}
					else if(l.InputSourceID=="2")
					{
						l2.Add(l);
					}
				}

				LRRUCFDataStore.BELLATORConstModel=l2;
				LRRUCFDataStore.BELLATORConstUser=l1;
                // Sets IsUCF directly here instead of calling SetFormulaDataStrore; the result is
                // the same.
                LRRUCFDataStore.IsUCF = true;
			}
			// Both checks run, so a record with neither unit shows two messages, the to-unit one
			// first. Either one sets Cancel and rejects the validation.
			if (e.Action==CurrentRecordAction.ValidateCurrentRecord)
			{
				Syncfusion.Grouping.Record record  = e.Record as Syncfusion.Grouping.Record;
				if (record!=null)
				{
                    object toUnit = record.GetValue("ToUnit");
                    if (toUnit == null)
                    {
                        BELLATORMessagBox.ShowMessage("SID_TOUNIT_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
                    object fromUnit = record.GetValue("FromUnit");
                    if (fromUnit == null)
                    {
                        BELLATORMessagBox.ShowMessage("SID_FROMUNIT_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Cancel = true;
                    }
				}
			}
		}

		public void ClearSort()
		{
			// Sorting is cleared through the shared grid utility, matching SupportsClearSort
			// returning true.
			SyncGridUtilities.ClearSort(this.gridUCF);
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		private void gridUCF_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			
		}

		private void gridUCF_TableControlCurrentCellKeyDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
		{
			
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
			// Same as Print except that it passes true to PrintData, and it too does nothing
			// unless the current cell is active.
			if(this.gridUCF.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint printGrid=new GridGroupingPrint();
				printGrid.PrintData(gridUCF,true);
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
			// Page setup works without any active cell, unlike Print and PrintPreview.
			GridGroupingPrint printGrid=new GridGroupingPrint();
			printGrid.PageSetUp();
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

		/// <summary>
		/// Runs before the grid handles the key, so the flag is already set when the resulting
		/// RecordDeleting fires. keyData includes modifiers, so Shift+Delete does not equal
		/// Keys.Delete and does not set the flag.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			if(keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		

		/// <summary>
		/// Cancels any deletion unless the user confirmed it. A Delete-key deletion asks the user
		/// and stores the answer. Any other deletion uses the stored answer, which stays false
		/// until the first Yes.
		/// </summary>
		private void gridUCF_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if(this._isDeletePress)
			{
				System.Windows.Forms.DialogResult result   =BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result  == DialogResult.Yes)
				{
					this._isRecordeDel =true;				
				}
				else
				{
					this._isRecordeDel =false;					
				}
				// Cleared after one prompt, so each Delete press asks only once. If a press never
				// leads to a RecordDeleting, the flag stays set until the next one does.
				this._isDeletePress =false;
			}

			if(!this._isRecordeDel)
			{
				e.Cancel=true;				
			}
		}
		
		/// <summary>
		/// Marks the shared data store as being filled from a UCF record; the grid handlers call
		/// this after loading the other fields.
		/// </summary>
		public void SetFormulaDataStrore()
		{
			
                LRRUCFDataStore.IsUCF = true;
           
			
		}

		#region ILRRUIContainer Members


        /// <summary>
        /// Always true, so the host is told to run its dirty check for this control.
        /// </summary>
        public bool PerformDirtyChk 
        {
            get { return true;}
        }

        #endregion
    }
    
	#endregion

}
