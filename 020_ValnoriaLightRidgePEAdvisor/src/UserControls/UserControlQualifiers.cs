using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Lightridge.LRRUI;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils;
using Valnoria.Globals.Enums;
using Syncfusion.Windows.Forms;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlQualifiers : System.Windows.Forms.UserControl,Valnoria.BusinessObjects.ILRRUIContainer
	{
		/// <summary>
		///  LR Application Object
		/// </summary>
		private BELLATORApp _app;

		/// <summary>
		/// This variable stores the qualifier list related to selected surface.
		/// </summary>
		private BELLATORQualifiers _bellatorQualifiers;
		
		/// <summary>
		/// List of Qualifiers for surface and qualifier.
		/// </summary>
		private BELLATORLookUpQualifiers _bellatorLookUpQualifiers;

		/// <summary>
		/// Parent Tab Control
		/// </summary>
		private TabControl _parentTabControl;

		/// <summary>
		/// Parent Tab Page
		/// </summary>
		private TabPage _parentTabPage;
		
		private bool deleteLookUpQualifier=false;
		
		private GridGroupingControl gridQualifiers;
	
		/// <summary>
		/// Gets or sets a flag to check if delete key is pressed.
		/// </summary>
		private bool _isDeletePress =false;
		
		/// <summary>
		/// Gets or sets a flag to delete record.
		/// </summary>
		private bool _isRecordeDel = false;
		
		/// <summary>
		/// Holds reference excel formatter class.
		/// </summary>
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		
		/// <summary>
		/// Checks if data is saved
		/// </summary>
		private bool isSaved=false;
		
		/// <summary>
		/// Holds the qualifiers in database
		/// </summary>
		private ArrayList _arrQualifiers = new ArrayList();

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The order matters. _app must be read before InitDataSource uses DBManagerObj, and the
		/// data must be loaded before BindgridQualifier binds _bellatorQualifiers.
		/// </summary>
		public UserControlQualifiers()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_app =AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_gridExcelFormatter.WireGrid(gridQualifiers);
			InitDataSource();
			SyncGridUtilities.InitializeGridLookAndFeel(gridQualifiers);			
			BindgridQualifier();
						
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
			this.gridQualifiers = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridQualifiers)).BeginInit();
			this.SuspendLayout();
			// 
			// UserControlQualifiers
			// 
			this.gridQualifiers.BackColor = System.Drawing.SystemColors.Window;
			this.gridQualifiers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQualifiers.Location = new System.Drawing.Point(0, 0);
			this.gridQualifiers.Name = "gridQualifiers";
			this.gridQualifiers.Size = new System.Drawing.Size(744, 376);
			this.gridQualifiers.TabIndex = 6;
			this.gridQualifiers.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Alt | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Control) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Mouse) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard)));
			this.gridQualifiers.Text = "gridGroupingControl1";
			this.gridQualifiers.TopLevelGroupOptions.CaptionText = "Qualifiers : {RecordCount} Items";
			this.gridQualifiers.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridQualifiers.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridQualifiers.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridQualifiers.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridQualifiers.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridQualifiers.VersionInfo = "3.301.0.0";
			this.gridQualifiers.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridQualifiers_RecordDeleting);
			this.Controls.Add(this.gridQualifiers);
			this.Name = "UserControlQualifiers";
			this.Size = new System.Drawing.Size(744, 376);
			this.Tag = "SID_QUALIFIER";


			((System.ComponentModel.ISupportInitialize)(this.gridQualifiers)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reloads both collections from the database. _bellatorLookUpQualifiers is used by the delete
		/// check to find qualifiers in use.
		/// </summary>
		private void InitDataSource()
		{
			if(_bellatorQualifiers!=null)
				_bellatorQualifiers.Clear();
			_bellatorQualifiers = new BELLATORQualifiers();
			_app.DBManagerObj.PopulateCollection(_bellatorQualifiers, false);
			// Names are appended to _arrQualifiers, which is not cleared here, so every reload
			// adds the names again.
			foreach(BELLATORQualifier qualifier in _bellatorQualifiers)
			{
				_arrQualifiers.Add(qualifier.Name);
			}

			if(_bellatorLookUpQualifiers != null)
				_bellatorLookUpQualifiers.Clear();
			_bellatorLookUpQualifiers = new BELLATORLookUpQualifiers();
			_app.DBManagerObj.PopulateCollection(_bellatorLookUpQualifiers, false);
		}
		private void BindgridQualifier()
		{
			Hashtable htColumnWidth = new Hashtable();
			Hashtable htColumnList = new Hashtable();
			gridQualifiers.SuspendLayout();
			// Columns are created from the item type first, because the width table refers to them
			// by their header text.
			SyncGridUtilities.InitializeGridColumns(gridQualifiers,gridQualifiers.TableDescriptor,_bellatorQualifiers.ItemType,null);
			htColumnWidth.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME"),50);
			htColumnWidth.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),70);
			// The caption wraps the localized label around the grid's {RecordCount} token, which
			// the grid replaces with the number of rows.
			gridQualifiers.TopLevelGroupOptions.CaptionText =HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_QUALIFIER")+"{RecordCount}"+HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");							
			SyncGridUtilities.InitializeGridColumnsWidth(gridQualifiers,htColumnWidth);
			gridQualifiers.DataSource = _bellatorQualifiers;			
			gridQualifiers.TableDescriptor.AllowNew = true;
			gridQualifiers.TableDescriptor.AllowRemove=true;
			gridQualifiers.TableDescriptor.AllowEdit =true;
			gridQualifiers.ResumeLayout(false);
			// Registers the bound collection under the name "ParentTable" with the grid engine.
			gridQualifiers.Engine.SourceListSet.Add("ParentTable",_bellatorQualifiers);
			// Limits Description entries to 255.
			string[,] arrColsProeperty={{HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),"255"}};
			Validations validator = new Validations(gridQualifiers,arrColsProeperty);
		}

		/// <summary>
		/// Discards unsaved grid edits by reloading from the database.
		/// </summary>
		public void Refresh()
		{
			InitDataSource();			
			BindgridQualifier();

		}

		/// <summary>
		/// Validates every row that is not marked for removal before anything is committed. One
		/// blank name or one duplicate stops the whole save, and nothing is written.
		/// </summary>
		public void Save()
		{
			// The system must not allow duplicate qualifier names.
			//Validate for duplicate qualifiers before Save
			foreach(BELLATORQualifier qualifier in _bellatorQualifiers)
			{
				if(qualifier.ObjectState != DBOperation.Remove)
				{
					string qualifierName = (qualifier.Name == null) ? "" : qualifier.Name.ToString(SymConverter.Culture);
					string qualifierId = (qualifier.QualifierID == null) ? "" : qualifier.QualifierID.ToString(SymConverter.Culture);
					//An empty qualifier name aborts the save
					if(qualifierName == "")
					{
						MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_QUALIFIERNAME_NULL","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return ;
					}
					foreach(BELLATORQualifier referenceQualifier in _bellatorQualifiers)
					{
						// Rows are compared with each other by QualifierID, so a row is never
						// matched against itself. Rows marked for removal are ignored, which lets
						// a deleted name be reused in the same save.
						if(referenceQualifier.QualifierID != qualifierId && referenceQualifier.ObjectState != DBOperation.Remove )
						{
							string referenceQualifierName = (referenceQualifier.Name == null) ? "" : referenceQualifier.Name.ToString(SymConverter.Culture);
							// Names are compared case-insensitively, so "Flow" and "FLOW" count as
							// duplicates.
							if(referenceQualifierName.ToUpper() == qualifierName.ToUpper())
							{
								string[] sMsg = {referenceQualifierName};
								MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE","SID_LABEL",sMsg, MessageBoxButtons.OK,MessageBoxIcon.Error);
								return;
							}
						}
					}
				}
			}

			// Alerts are raised before the commit, so one is raised even if the commit later
			// reports an error.
			if(_bellatorQualifiers.GetChanges().Count > 0)
			{
				foreach(BELLATORQualifier qualifier in _bellatorQualifiers.GetChanges())
				{
					if(qualifier.ObjectState == DBOperation.Add)
					{
						MessagingClient.RaiseAlert("Qualifier: " + qualifier.Name + " added.");
						// The shared model takes the new qualifier, as the Chemical Components page
						// gives it its groups, so its lookup qualifiers show and the grouped views
						// find it without a reload.
						BELLATORModel.Qualifiers.Add(qualifier);
						// A newly added name is recorded before the checks below, so it counts as
						// known in later rounds.
						if(!_arrQualifiers.Contains(qualifier.Name))
							_arrQualifiers.Add(qualifier.Name);
					}
					// Updated and deleted alerts are raised only for names already in
					// _arrQualifiers.
					if(_arrQualifiers.Contains(qualifier.Name))
					{
						if(qualifier.ObjectState == DBOperation.Edit)
							MessagingClient.RaiseAlert("Qualifier: " + qualifier.Name + " updated.");
						if(qualifier.ObjectState == DBOperation.Remove)
						{
							MessagingClient.RaiseAlert("Qualifier: " + qualifier.Name + " deleted.");
							_arrQualifiers.Remove(qualifier.Name);
						}
					}
				}
				_app.DBManagerObj.CommitCollection(_bellatorQualifiers.GetChanges());
				OptionsUserControl.saved = true;								
			}
			// Only an error-free save refreshes the collection. Either way, the data is then
			// reloaded from the database and rebound, so any edits still pending in the grid are
			// replaced.
			if(_bellatorQualifiers.HasError)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR","SID_LABEL",MessageBoxButtons.OK, MessageBoxIcon.Error); 
			}
			else
			{
				_bellatorQualifiers.RefreshCollection();
			}
			InitDataSource();
			BindgridQualifier();
		}

		public void CopyMasterProperties()
		{
			// Not Supported
		}

		public void Paste()
		{
			// Not Supported
		}

		public void Copy()
		{		
		     // Not Supported
		}

		public void Print()
		{
			// Prints only while a grid cell is active; otherwise the call does nothing.
			if(gridQualifiers.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();
				gridPrint.PrintData(gridQualifiers,false);
			}
		}

		public void Delete()
		{
			// Not Supported
		}

		public void ArrangeColumns()
		{
			// Not Supported
		}

		public void ClearFilter()
		{
			// Not Supported
		}
		
		public void ImportToExcel()
		{
			// Not Supported
		}

		public bool SupportsSelectionPaste()
		{
			return true;
		}
		
		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridQualifiers);
		}
         
		public void RightLevel()
		{
			//Not supported
		}
		
		public void LeftLevel()
		{
			//Not supported
		}

		public void UpLevel()
		{
			//Not supported
		}
		
		public void DownLevel()
		{
			//Not supported
		}

		public bool SupportsCopy()
		{
		    //Not Supported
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
			//Not Supported
			return false;
		}

		public bool SupportsPrint()
		{
			return true;
		}

		public bool SupportsArrangeColumns()
		{
			//Not Supported
			return false;
		}

		public bool SupportsClearFilter()
		{
			return true;
		}

		public bool SupportsMasterPropertiesCopy()
		{
			// Not Supported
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
			//Not supported
			return false;
		}

		public void InsertNewRows()
		{
			// Not Supported
		}

		public void Export()
		{
			// Not supported
		}

		public TabControl ParentTabControl
		{
			get {return _parentTabControl;}	
			set	{_parentTabControl = value;	}
		}

		public TabPage ParentTabPage
		{
			get { return _parentTabPage; }
			set { _parentTabPage = value; }
		}	

		/// <summary>
		/// Raises the flag before the base class routes the key, so the grid's RecordDeleting
		/// handler, which runs during that routing, can see that the user pressed Delete.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		
		/// <summary>
		/// Decides whether a grid deletion may go ahead. Only a deletion that follows a Delete key
		/// press shows the confirmation. The answer is kept in _isRecordeDel, so later deletions
		/// with no key press reuse the last answer, and they are cancelled if no Yes has been given
		/// yet.
		/// </summary>
		private void gridQualifiers_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if(_isDeletePress)
			{
				DialogResult rslt = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(rslt == DialogResult.Yes)
				{
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				// Resetting here makes the next Delete key press ask again instead of reusing this
				// answer.
				_isDeletePress=false;
			}
			if(_isRecordeDel)
			{
				// A qualifier still referenced by any lookup qualifier (same QualifierID) cannot
				// be removed. The first match cancels the deletion and stops the scan.
				deleteLookUpQualifier = true;			
				BELLATORQualifier qualifier = e.Record.GetData() as BELLATORQualifier;
				if(qualifier != null)
				{
					IEnumerator ienumLookUp = _bellatorLookUpQualifiers.GetEnumerator();
					while(ienumLookUp.MoveNext())
					{
						BELLATORLookUpQualifier lookUpQualifier = ienumLookUp.Current as BELLATORLookUpQualifier;
						if(lookUpQualifier.QualifierID == qualifier.QualifierID)
						{
							MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_QUALIFIER_DELETE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Information);
							e.Cancel = true;
							return ;
						}
					}
				}			
			}
			else
			{
				e.Cancel = true;
			}			
		}

		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridQualifiers);
		}

		public bool SupportsClearSort()
		{
			return true;
		}
		
		public void CopyUOMTypes()
		{
			//Not supported
		}
		
		public bool SupportsCopyUOMTypes()
		{
			//Not Supported
			return false;
		}
		
		public void PrintPreview()
		{
			// Same rule as Print, but the second argument asks for a preview.
			if(gridQualifiers.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridPrint = new GridGroupingPrint();
				gridPrint.PrintData(gridQualifiers,true);
			}
		}

		public void ShowPropertyList()
		{
			//Not Supported
		}

		public void ShowComponentList()
		{
			//Not Supported
		}
		
		public bool SupportsResultsFilter()
		{
			//Not Supported
			return false;
		}

		public void LeftColMovement()
		{
			//Not Supported
		}
		
		public void RightColMovement()
		{
			//Not Supported
		}

		public void PageSetup()
		{
			GridGroupingPrint gridPrint = new GridGroupingPrint();
			gridPrint.PageSetUp();
		}

		public void Undo()
		{
			//Not Supported
		}

		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			//Not Supported
			return false;
		}
		public void OpenCompositeView()
		{
			// Not Supported
		}

		public void TransposeView()
		{
			// Not Supported
		}
		
		public void OpenQuery()
		{
			// Not Supported
		}

		public void OpenView()
		{
			// Not Supported
		}
		public bool SupportsOpenCompositeView()
		{
			// Not Supported
			return false;
		}

		public bool SupportsTransposeView()
		{
			// Not Supported
			return false;
		}

		public bool SupportsOpenQuery()
		{
			// Not Supported
			return false;
		}
		
		public bool SupportsOpenView()
		{
			// Not Supported
			return false;
		}

		public bool SupportsCompositeView()
		{
			// Not Supported
			return false;
		}

		#region ILRRUIContainer Members

        public bool PerformDirtyChk
        {
            get {
                return true;
            }
        }

		#endregion
	}
}
