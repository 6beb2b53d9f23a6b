/*
 * Shows execution engine models in an editable grouping grid and backs the container commands that
 * implement ILRRUIContainer. The Load event and Refresh both rebuild the model collection from the
 * application's database manager and bind it to the grid. The prepare-view-style handler colors
 * checkbox cells green or orange by their value. Save and InsertNewRows work on that same
 * collection field, so they need Load or Refresh to have run first. Many command methods are
 * empty, and the Supports methods report which commands this form offers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The form is maximized and filled by the grid; its Tag holds the resource id that the
	/// constructor's localization call can use.
	/// </summary>
	public class ExecutionEngineModel :  System.Windows.Forms.Form,Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region Private Fields.
		/// <summary>
		/// Stays null until BingGridExecutionEngineModel runs; Save and InsertNewRows dereference
		/// it without a null check.
		/// </summary>
		private BELLATORExecutionEngineModels _bellatorExecutionEngineModels = null;
		private int checkBoxCol = 0;
		/// <summary>
		/// Read from AppDomain data with "as", so it is null when "AppObject" is missing or is
		/// another type.
		/// </summary>
		private BELLATORApp _app;
		#endregion

		#region Windows Control Objects.
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridExecutionEngineModel;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors and Destructors.

		/// <summary>
		/// Constructor of ExecutionEngineModel.
		/// </summary>
		public ExecutionEngineModel()
		{
			InitializeComponent();
			_app = AppDomain.CurrentDomain.GetData("AppObject" )as BELLATORApp;
            // Runs after InitializeComponent, so the grid and form properties it may touch already
            // exist.
            InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            gridExecutionEngineModel = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(gridExecutionEngineModel)).BeginInit();
            SuspendLayout();
            // 
            // gridExecutionEngineModel
            // 
            gridExecutionEngineModel.Appearance.AnyHeaderCell.Font.Bold = true;
            gridExecutionEngineModel.BackColor = System.Drawing.SystemColors.Window;
            gridExecutionEngineModel.Dock = System.Windows.Forms.DockStyle.Fill;
            gridExecutionEngineModel.Location = new System.Drawing.Point(0, 0);
            gridExecutionEngineModel.Name = "gridExecutionEngineModel";
            gridExecutionEngineModel.Size = new System.Drawing.Size(792, 486);
            gridExecutionEngineModel.TabIndex = 0;
            gridExecutionEngineModel.TableOptions.AllowSortColumns = false;
            gridExecutionEngineModel.Text = "gridGroupingControl1";
            gridExecutionEngineModel.ThemesEnabled = false;
            gridExecutionEngineModel.TopLevelGroupOptions.CaptionText = "";
            gridExecutionEngineModel.TopLevelGroupOptions.IsExpandedInitialValue = true;
            gridExecutionEngineModel.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            gridExecutionEngineModel.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            gridExecutionEngineModel.TopLevelGroupOptions.ShowCaption = false;
            gridExecutionEngineModel.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            gridExecutionEngineModel.TopLevelGroupOptions.ShowColumnHeaders = true;
            gridExecutionEngineModel.VersionInfo = "3.301.0.0";
            gridExecutionEngineModel.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(gridExecutionEngineModel_TableControlCellButtonClicked);
            gridExecutionEngineModel.TableControlCurrentCellChanged += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(gridExecutionEngineModel_TableControlCurrentCellChanged);
            gridExecutionEngineModel.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(gridExecutionEngineModel_TableControlPrepareViewStyleInfo);
            // 
            // ExecutionEngineModel
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(792, 486);
            Controls.Add(gridExecutionEngineModel);
            Name = "ExecutionEngineModel";
            Tag = "SID_EX_ENGINE_MODEL";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += new System.EventHandler(ExecutionEngineModel_Load);
            ((System.ComponentModel.ISupportInitialize)(gridExecutionEngineModel)).EndInit();
            ResumeLayout(false);

		}
		#endregion

		#region Functions.
		/// <summary>
		/// Function to Bind BELLATORExecutionEngineModels.
		/// </summary>
		private void BingGridExecutionEngineModel()
		{
			// A new collection replaces the old one, so edits not yet saved drop out of what Save
			// can see after a refresh.
			_bellatorExecutionEngineModels = new BELLATORExecutionEngineModels();
			_app.DBManagerObj.PopulateCollection(_bellatorExecutionEngineModels,false);
			// Layout is held while columns are built and data is bound, then applied once by
			// ResumeLayout(true).
			gridExecutionEngineModel.SuspendLayout();
			// Columns are laid out from the collection's item type before DataSource is set, so
			// binding uses these descriptors.
			SyncGridUtilities.InitializeGridColumns(gridExecutionEngineModel,gridExecutionEngineModel.TableDescriptor,_bellatorExecutionEngineModels.ItemType,null,true,null,null,true);
			gridExecutionEngineModel.DataSource = _bellatorExecutionEngineModels;
			gridExecutionEngineModel.ResumeLayout(true);
			// Each row pairs a column name with a value for the Validations helper; the helper is
			// given the grid, and the local is not kept.
			string[,] validationDetails = {{ "ModelDescription", "255"}};
			Validations validations = new Validations(gridExecutionEngineModel, validationDetails);
		}
		#endregion

		#region Grid Events.

		/// <summary>
		/// Subscribed in InitializeComponent but empty, so button clicks keep the grid's default
		/// behavior.
		/// </summary>
		private void gridExecutionEngineModel_TableControlCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventArgs e)
		{
		}

		private void gridExecutionEngineModel_TableControlCurrentCellChanged(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventArgs e)
		{
		}

		private void gridExecutionEngineModel_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{	
            try
			{
			
				// Row and column index 0 are skipped, so header cells keep their default style.
				if(e.Inner.RowIndex > 0 && e.Inner.ColIndex > 0)
				{
					if(gridExecutionEngineModel.TableModel[e.Inner.RowIndex,e.Inner.ColIndex].CellType == "CheckBox")
					{
						object cellValue = gridExecutionEngineModel.TableModel[e.Inner.RowIndex,e.Inner.ColIndex].CellValue;
						// Null cell values match neither branch and keep the default background.
						if(cellValue != null)
						{
							// Boolean.ToString ignores the culture and yields "True", so the check
							// is case-sensitive: a value of true gives "True" and goes green,
							// while a stored string "true" goes orange.
							bool result = (cellValue.ToString() == true.ToString(SymConverter.Culture));
							if(result)
							{
								e.Inner.Style.BackColor = System.Drawing.Color.FromArgb(153,204,0);//green color
							}
							else if(result == false)
								e.Inner.Style.BackColor = System.Drawing.Color.FromArgb(255,102,0);//orange color
						}
					}
				}
			}
			catch(Exception err)	
			{
				// The exception is logged at FATAL and swallowed, so the grid keeps painting the
				// remaining cells.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(ExecutionEngineModel), err.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);	
			}
		}

		#endregion

		#region ILRRUIContainer Members

        public void Refresh()
        {
            // Reloads from the database and rebinds; see BingGridExecutionEngineModel for the
            // effect on unsaved edits.
            BingGridExecutionEngineModel();
        }


        public void Save()
        {
            // When there are no pending changes, nothing is committed and no message appears.
            if (_bellatorExecutionEngineModels.GetChanges().Count > 0)
            {
                _app.DBManagerObj.CommitCollection(_bellatorExecutionEngineModels.GetChanges());
                // HasError is read after the commit to choose between the error message and the
                // saved message.
                if (_bellatorExecutionEngineModels.HasError)
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                else
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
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
        }

        public void Delete()
        {
        }

        public void ArrangeColumns()
        {
        }

        public void ClearFilter()
        {

            // Removes every record filter on the table, not just those the user added last.
            gridExecutionEngineModel.TableDescriptor.RecordFilters.Clear();
        }

        public void ImportToExcel()
        {
            SyncGridUtilities.ImportFromExcel(gridExecutionEngineModel);
        }

        public bool SupportsSelectionPaste()
        {
            return true;
        }

        public void SelectionPaste()
        {
            SyncGridUtilities.PasteSelection(gridExecutionEngineModel);
        }

        #region Not Implemented Methods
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

        #endregion Not Implemented Methods

        #region Supports Methods

        /// <summary>
        /// Copy, Delete, Print, ArrangeColumns, CopyMasterProperties and the level moves report
        /// false here, matching their empty bodies.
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
            return false;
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
        #endregion

        #region New Methods

        /// <summary>
        /// This method inserts a row into grid
        /// </summary>
        public void InsertNewRows()
        {
            InsertNewRowsForm objInsNewRow = new InsertNewRowsForm();
            System.Windows.Forms.DialogResult res = objInsNewRow.ShowDialog(this);
            // The count is read before the result is checked, but it is used only when the dialog
            // returns OK.
            int intNewRows = objInsNewRow.iNewRows;
            if (res == DialogResult.OK)
            {
                // Each pass adds a blank model to the bound collection; a count of 0 adds nothing,
                // though the grid still refreshes.
                for (int ctr = 0; ctr < intNewRows; ctr++)
                {
                    BELLATORExecutionEngineModel objBELLATORExecutionEngineModel = new BELLATORExecutionEngineModel();
                    _bellatorExecutionEngineModels.Add(objBELLATORExecutionEngineModel);
                }

                gridExecutionEngineModel.Refresh();
            }
        }


        public void Export()
        {
            // Export runs only while the grid's current cell is active; otherwise a localized
            // error message is shown.
            if (gridExecutionEngineModel.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel objExport = new ExportToExcel(gridExecutionEngineModel);
                objExport.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this,Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }


        #endregion

        #endregion

		#region Windows Control Events.
		private void ExecutionEngineModel_Load(object sender, System.EventArgs e)
		{
			BingGridExecutionEngineModel();
		}
		#endregion
   
        #region ILRRUIContainer Members

        /// <summary>
        /// Stored as given; this form only keeps the value and does not read it.
        /// </summary>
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

        public void ClearSort() {}

        public bool SupportsClearSort()
        {
            return false;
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
        }

        public void ShowPropertyList()
        {
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public void ShowComponentList()
        {
        }

        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        public void PageSetup()
        {
            // A new print helper is created for each call and is not given this grid.
            Valnoria.LightRidge.PEAdvisor.GridUtilities.GridGroupingPrint myPrint = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridGroupingPrint();
            myPrint.PageSetUp();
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


        #endregion

        #region Views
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



        #region ILRRUIContainer Members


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

        #endregion

        public bool SupportsCompositeView()
        {
            return false;
        }
        #endregion


        #region ILRRUIContainer Members


        /// <summary>
        /// Always true, regardless of whether the collection has pending changes.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
