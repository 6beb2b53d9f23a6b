/*
 * Shows a grid of historian points for which the active data source's historian reports a creation
 * time of exactly DateTime(1,1,1), and lets the user type values for them. On Save, the edited
 * rows are committed to the tuning or offline store, stamped with the time in the date picker. The
 * constructor and Refresh both run InitDataSource and then BindGrid. InitDataSource builds a new
 * point collection through the static GetHistPointsForManualEntry and reloads the levels. BindGrid
 * wires that collection, a custom cell model and a style handler into the grid. The static
 * application object must be set by the constructor before any point lookup, and the levels
 * collection is shared with the style handler, which uses it to turn plant unit IDs into names.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;


using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using System.Resources;

using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.Options;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Hosted as an ILRRUIContainer: the Supports* methods report fixed capabilities to the host,
	/// and actions this form does not offer are left as empty methods.
	/// </summary>
	public class ManualEntryForHistPoints : Form, ILRRUIContainer
	{
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Label lblDateTime;
        private System.Windows.Forms.DateTimePicker dtDataSetTime;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridManualEntryHistPoints;
		
		/// <summary>
		/// Static, so every instance shares it, and each constructor overwrites it.
		/// GetHistPointsForManualEntry is static and reads it, so at least one form must be
		/// constructed before that method is called.
		/// </summary>
		private static BELLATORApp _bellatorApp;
		/// <summary>
		/// Replaced by a new collection on every InitDataSource, so edits not yet saved are lost on
		/// Refresh or Undo. Save reads this collection's pending changes.
		/// </summary>
		private BELLATORManualEntryHistorianDataSetDatas _bellatorManualEntryHistDataSetDatas;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		/// <summary>
		/// Used only to turn a row's PlantUnit ID into a level name while the level column is
		/// painted.
		/// </summary>
		private BELLATORLevels _levels;
		

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #region Construction Destruction

        public ManualEntryForHistPoints()
		{
			InitializeComponent();
				
			InternationalizationUtils.GetControlText(this, null);
			// Replaces the fixed design-time value with the current time. Whatever the picker
			// holds at save time becomes the EffectiveTime of the committed dataset and of all its
			// rows.
			dtDataSetTime.Value = DateTime.Now;

			// Must come before InitDataSource, which reads the application object for the data
			// source type and the loaded historians. The as cast yields null if the AppDomain slot
			// holds another type.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// InitDataSource must run first, because BindGrid reads the ItemType of the collection
			// it creates to build the grid columns.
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

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManualEntryForHistPoints));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.gridManualEntryHistPoints = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.dtDataSetTime = new System.Windows.Forms.DateTimePicker();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridManualEntryHistPoints)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBottom.Controls.Add(this.gridManualEntryHistPoints);
            this.pnlBottom.Controls.Add(this.splitter1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 30);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(646, 289);
            this.pnlBottom.TabIndex = 4;
            // 
            // gridManualEntryHistPoints
            // 
            this.gridManualEntryHistPoints.BackColor = System.Drawing.SystemColors.Window;
            this.gridManualEntryHistPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridManualEntryHistPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridManualEntryHistPoints.Location = new System.Drawing.Point(0, 1);
            this.gridManualEntryHistPoints.Name = "gridManualEntryHistPoints";
            this.gridManualEntryHistPoints.Size = new System.Drawing.Size(646, 288);
            this.gridManualEntryHistPoints.TabIndex = 2;
            this.gridManualEntryHistPoints.TableOptions.AllowDropDownCell = false;
            this.gridManualEntryHistPoints.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
            this.gridManualEntryHistPoints.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.OneColor;
            this.gridManualEntryHistPoints.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
            this.gridManualEntryHistPoints.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridManualEntryHistPoints.Text = "gridGroupingControl1";
            this.gridManualEntryHistPoints.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridManualEntryHistPoints.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridManualEntryHistPoints.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridManualEntryHistPoints.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridManualEntryHistPoints.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridManualEntryHistPoints.VersionInfo = "3.301.0.0";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(646, 1);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlTop.Controls.Add(this.lblDateTime);
            this.pnlTop.Controls.Add(this.dtDataSetTime);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(646, 30);
            this.pnlTop.TabIndex = 6;
            // 
            // lblDateTime
            // 
            this.lblDateTime.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblDateTime.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDateTime.Location = new System.Drawing.Point(15, 8);
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(152, 10);
            this.lblDateTime.TabIndex = 1;
            this.lblDateTime.Tag = "SID_DATE_TIME";
            this.lblDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dtDataSetTime
            // 
            this.dtDataSetTime.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
            this.dtDataSetTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDataSetTime.Location = new System.Drawing.Point(171, 0);
            this.dtDataSetTime.Name = "dtDataSetTime";
            this.dtDataSetTime.Size = new System.Drawing.Size(139, 20);
            this.dtDataSetTime.TabIndex = 2;
            this.dtDataSetTime.Value = new System.DateTime(2006, 12, 6, 0, 0, 0, 0);
            // 
            // ManualEntryForHistPoints
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(646, 319);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManualEntryForHistPoints";
            this.Tag = "SID_MANUAL_ENTRY_HIST_POINTS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridManualEntryHistPoints)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region ILRRUIContainer Members

		public void LeftColMovement()
		{
		}

		/// <summary>
		/// SupportsClearSort, SupportsClearFilter, SupportsSelectionPaste and SupportsImportToExcel
		/// return true, and their matching actions pass the grid to SyncGridUtilities.
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridManualEntryHistPoints);
		}

		public void RightLevel()
		{
		}

		public void UpLevel()
		{
		}

		public bool SupportsImportToExcel()
		{
			return true;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool PerformDirtyChk
		{
			get
			{
				return false;
			}
		}
		public bool SupportsRefresh()
		{
			return true;
		}

		/// <summary>
		/// Rolls back the grid edits and then reloads everything from the historian. Within this
		/// class, Refresh resolves to the form's own method, which hides Control.Refresh, not to
		/// the base repaint.
		/// </summary>
		public void Undo()
		{
			SyncGridUtilities.RollBackChanges(gridManualEntryHistPoints);
			Refresh();	
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public void SelectionPaste()
		{
			SyncGridUtilities.PasteSelection(gridManualEntryHistPoints);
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

		public void PageSetup()
		{
		}

		public void OpenQuery()
		{
		}

		public void Copy()
		{
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsPageSetup()
		{
			return false;
		}

		public void ShowPropertyList()
		{
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void RightColMovement()
		{
		}

		public void LeftLevel()
		{
		}

		public bool SupportsClearFilter()
		{
			return true;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public void PrintPreview()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public void Print()
		{
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

        public bool SupportsPrint()
		{
			return false;
		}

		public void OpenView()
		{
		}

		public void TransposeView()
		{
		}

		public void ArrangeColumns()
		{
		}

		public void Export()
		{
			// The export dialog opens only while the grid's current cell is active. Otherwise the
			// localized export error is shown.
			if(gridManualEntryHistPoints.TableControl.CurrentCell.IsActive)
			{
				PEAdvisor.ExportToExcel excel=new ExportToExcel(gridManualEntryHistPoints);
				excel.ShowDialog(this);
			}
			else
			{	
				MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void ClearFilter()
		{
			SyncGridUtilities.ClearFilter(gridManualEntryHistPoints);
		}

		public void OpenCompositeView()
		{
		}

		public void Delete()
		{
		}

		public bool SupportsUndo()
		{
			return true;
		}

		public bool SupportsExport()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
		}

		public void ImportToExcel()
		{
			SyncGridUtilities.ImportFromExcel(gridManualEntryHistPoints);
		}

		/// <summary>
		/// Takes off the cell model, the relations and the style handler that BindGrid adds, so the
		/// following BindGrid registers each once. Without the unsubscribe, the handler would run
		/// one extra time per cell after every refresh.
		/// </summary>
		public void Refresh()
		{
			this.gridManualEntryHistPoints.TableModel.CellModels.Remove("DropDownTree");
			gridManualEntryHistPoints.TableDescriptor.Relations.Clear();
            this.gridManualEntryHistPoints.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridManualEntryHistPoints_QueryCellStyleInfo);
			
			InitDataSource();
			BindGrid();
		}

		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public void DownLevel()
		{
		}

		public void Paste()
		{
		}
		public bool SupportsSave()
		{
			return true;
		}

		public void InsertNewRows()
		{
		}

		public void CopyMasterProperties()
		{
		}

		public void Save()
		{
			// Only rows the user edited count, because GetHistPointsForManualEntry resets the
			// state of each row it builds. Example: 10 points listed with values typed into 3
			// gives a Count of 3, which becomes one new dataset holding 3 rows.
			BELLATORManualEntryHistorianDataSetDatas changed = _bellatorManualEntryHistDataSetDatas.GetChanges();
			
			
			if(changed.Count > 0)
			{
				BELLATORManualEntryHistorianDataSet histSet = new BELLATORManualEntryHistorianDataSet();
				histSet.EffectiveTime = dtDataSetTime.Value;
				// Marks the dataset for insertion. Every save creates a new dataset and never
				// updates an earlier one.
				histSet.ObjectState = Valnoria.Globals.Enums.DBOperation.Create;

				IEnumerator etr = changed.GetEnumerator();
				while(etr.MoveNext())
				{
					// Each changed row is linked to the new dataset's ID and takes on its
					// effective time before either is committed.
					BELLATORManualEntryHistorianDataSetData histData = etr.Current as BELLATORManualEntryHistorianDataSetData;
					histData.DataSetID = histSet.ID;
					histData.EffectiveTime = histSet.EffectiveTime;
				}


                // The target store comes from the options, matched by exact string comparison
                // against localized header text. A null option or any type other than the two
                // checked ends in the error branch, and nothing is committed.
                BELLATORManualEntryHistorianDataBase manhistDataBase = _bellatorApp.GetOptions().ManualEntryHistorianDataBaseObj; 
                if (manhistDataBase != null && manhistDataBase.Type == BELLATORHeaderText.GetHeaderString("SID_TUNING"))
                {
                    // If the configured store's assembly is not loaded, nothing is committed. An
                    // error is shown and the grid keeps the user's edits.
                    if (_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.TUNNING))
                    {
                        TuningHistorian tuningHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.TUNNING] as TuningHistorian;
                        // The dataset is committed first, then the rows that carry its ID.
                        tuningHist.CommitObject(histSet);  //Committing the manual entry dataset records
                        tuningHist.CommitCollection(changed);   //Committing the manual entry datasetdatas
                    }
                    else
                    {
                        BELLATORMessagBox.ShowMessage("SID_MANUAL_HISTDB_CONFIG", "SID_LABEL",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
                        return;
                    }

                }
                else if (manhistDataBase != null && manhistDataBase.Type == BELLATORHeaderText.GetHeaderString("SID_OFFLINE"))
                {
                    // Same as the tuning branch, using the offline historian entry: on a missing
                    // assembly the edits stay in the grid and an error is shown.
                    if (_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.OFFLINE))
                    {
                        OffLineHistorian offlineHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.OFFLINE] as OffLineHistorian;
                        offlineHist.CommitObject(histSet);  
                        offlineHist.CommitCollection(changed);   
                    }
                    else
                    {
                        BELLATORMessagBox.ShowMessage("SID_MANUAL_HISTDB_CONFIG", "SID_LABEL",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    // The method returns before Refresh, so the user's edits stay in the grid.
                    BELLATORMessagBox.ShowMessage("SID_MANUAL_HISTDB_CONFIG", "SID_LABEL",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
                    return;
                }

				// Reloads the point list from the historian and rebinds the grid, discarding the
				// grid's current contents, before the saved message appears.
				Refresh();
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO",true);
			}
			else
			{
				// Shown when nothing was edited. No dataset is created.
				BELLATORMessagBox.ShowMessage("SID_NODATASAVED",true);
			}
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
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
        #endregion
        #region Private methods

        //Picks up the manual entry histpointsdata from the historian of the active run control set's data source
        public static BELLATORManualEntryHistorianDataSetDatas GetHistPointsForManualEntry()
        {
            // If the data source type matches none of the three header strings, type stays empty,
            // no historian is chosen for any point, and an empty collection is returned.
            string type = "";

            HistorianConnectionType histConnectType = HistorianConnectionType.OnLineDB;

            // The comparisons ignore case because both sides are converted with ToUpper.
            if (_bellatorApp.ActiveRunControlSet.DataSourceType.ToUpper() == BELLATORHeaderText.GetHeaderString("SID_TUNING").ToUpper())
            {
                histConnectType = HistorianConnectionType.TuningDB;
                type = _bellatorApp.TUNNING;
            }
            else if (_bellatorApp.ActiveRunControlSet.DataSourceType.ToUpper() == BELLATORHeaderText.GetHeaderString("SID_ONLINE").ToUpper())
            {
                histConnectType = HistorianConnectionType.OnLineDB;
                // Any value other than the tuning or offline keys takes the per-point branch in
                // the loop, where each point picks its own online historian.
                type = "Online";
            }
            else if (_bellatorApp.ActiveRunControlSet.DataSourceType.ToUpper() == BELLATORHeaderText.GetHeaderString("SID_OFFLINE").ToUpper())
            {
                histConnectType = HistorianConnectionType.OfflineExcelDB;
                type = _bellatorApp.OFFLINE;
            }

            BELLATORHistDatas histDatas = BELLATORModel.HistDatas;
			
			

			BELLATORManualEntryHistorianDataSetDatas _manualHistDatas = new BELLATORManualEntryHistorianDataSetDatas();
			
			
			// Equal to DateTime.MinValue. A point is listed only when its historian returns
			// exactly this value for its tag and server.
			DateTime dbTime = new DateTime(1,1,1);
			foreach(BELLATORHistData histData in histDatas)
			{
				IHistorian hist = null;
				if(type != "")
				{
					if(type == _bellatorApp.TUNNING)
					{
						if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.TUNNING))
							hist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.TUNNING];

						
					}
					else if(type == _bellatorApp.OFFLINE)
					{
						if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.OFFLINE))
							hist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.OFFLINE];
					}
					else
					{
						// For online sources, the historian is looked up by the point's own
						// SourceType. Points with a null or blank source type, or one that is not
						// loaded, are skipped.
						string srcType = histData.SourceType;
						if(srcType != null && srcType.Trim() != "")
						{
							if(_bellatorApp.LoadedOnLineHistorianAssemblies.ContainsKey(srcType))
								hist = _bellatorApp.LoadedOnLineHistorianAssemblies[srcType];
						}
					}
				}

				if(hist != null)
				{
					// Example: a tag whose historian returns DateTime(1,1,1) gets a row, and one
					// that returns any other time does not.
					if(hist.GetCreationDateTime(histData.HistTag,histData.ServerID).CompareTo(dbTime) == 0)
					{
						BELLATORManualEntryHistorianDataSetData manHistData = new BELLATORManualEntryHistorianDataSetData();
						
						manHistData.HistTag = histData.HistTag;
						// The row's UOM is copied from the point's InterfaceUnits, not from a
						// separate UOM field.
						manHistData.UOM = histData.InterfaceUnits;
						manHistData.PlantUnit = histData.PlantUnit;
						// Filling the row is no edit: only a value the user types makes it a row to save.
						manHistData.ResetObjectState();
						_manualHistDatas.Add(manHistData);
					}

				}
			}
			
			return _manualHistDatas;
        }
        #endregion

        #region Grid methods
        void BindGrid()
		{
			this.gridManualEntryHistPoints.SuspendLayout();

			SyncGridUtilities.InitializeGridLookAndFeel(gridManualEntryHistPoints);
            // Columns are generated from the collection's item type, so the later lookups of
            // HistTag, PlantUnit_Name and UOM rely on that type exposing those columns.
            SyncGridUtilities.InitializeGridColumns(gridManualEntryHistPoints, _bellatorManualEntryHistDataSetDatas.ItemType, null, true, null);

			
			gridManualEntryHistPoints.Appearance.AnyHeaderCell.Font.Bold=true;
			gridManualEntryHistPoints.Appearance.AnyHeaderCell.Interior=new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			gridManualEntryHistPoints.BackColor = SystemColors.Window;

			((GridStyleInfo)gridManualEntryHistPoints.TableDescriptor.Appearance.AlternateRecordFieldCell).Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			((GridStyleInfo)gridManualEntryHistPoints.TableDescriptor.Appearance.AnyHeaderCell).Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			((GridStyleInfo)gridManualEntryHistPoints.TableDescriptor.Appearance.GroupCaptionCell).Font.Bold=true;
			((GridStyleInfo)gridManualEntryHistPoints.TableDescriptor.Appearance.GroupCaptionCell).Interior=new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None,SystemColors.WindowText,Color.RoyalBlue);
			// {RecordCount} is filled in by the grid, so the caption shows the number of listed
			// points.
			gridManualEntryHistPoints.TableDescriptor.TopLevelGroupOptions.CaptionText=BELLATORHeaderText.GetHeaderString("SID_HIST_POINTS") +":{RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			((GridStyleInfo)gridManualEntryHistPoints.TableDescriptor.Appearance.GroupCaptionCell).TextColor=Color.White;
			gridManualEntryHistPoints.GridGroupDropArea.Text=BELLATORHeaderText.GetHeaderString("SID_HIST_POINTS");
			gridManualEntryHistPoints.TopLevelGroupOptions.ShowFilterBar=true;
			gridManualEntryHistPoints.TableDescriptor.AllowNew=true;
			gridManualEntryHistPoints.TableDescriptor.AllowEdit=true;
			gridManualEntryHistPoints.TableDescriptor.AllowRemove=false; 
			
			this.gridManualEntryHistPoints.SourceListSet.Add("Parent" , this._bellatorManualEntryHistDataSetDatas);

			this.gridManualEntryHistPoints.TableDescriptor.Relations.Clear();
			// Sets the source to null before assigning the new collection, which drops the
			// previous binding first.
			this.gridManualEntryHistPoints.DataSource = null;
			this.gridManualEntryHistPoints.DataSource = this._bellatorManualEntryHistDataSetDatas;
			
			// Registers the cell model that QueryCellStyleInfo assigns to the level column.
			// Refresh removes it by the same key.
			this.gridManualEntryHistPoints.TableModel.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(this.gridManualEntryHistPoints.TableModel, new PlantLevelTreeControlStructure()));
			this.gridManualEntryHistPoints.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(this.gridManualEntryHistPoints_QueryCellStyleInfo);

			// The tag identifies the historian point, so it cannot be edited.
			GridTableCellStyleInfo style = this.gridManualEntryHistPoints.TableDescriptor.Columns["HistTag"].Appearance.AnyRecordFieldCell;
			style.ReadOnly = true;

			GridTableCellStyleInfo plantUnitNameStyle = gridManualEntryHistPoints.TableDescriptor.Columns["PlantUnit_Name"].Appearance.AnyRecordFieldCell;
			// UOM and plant unit cells show their buttons but stay read-only.
			plantUnitNameStyle.ShowButtons = GridShowButtons.Show;
			plantUnitNameStyle.ExclusiveChoiceList = false;
			plantUnitNameStyle.ReadOnly = true;
			

			GridTableCellStyleInfo UOMStyle = this.gridManualEntryHistPoints.TableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;
			UOMStyle.ShowButtons = GridShowButtons.Show;
			UOMStyle.ExclusiveChoiceList = false;
			UOMStyle.ReadOnly = true;


			//Context menu
			this.gridManualEntryHistPoints.ContextMenu = _contMenuViewHistory;
			// Cleared before the single item is added, so repeated BindGrid calls leave one menu
			// entry.
			_contMenuViewHistory.MenuItems.Clear();
			_contMenuViewHistory.MenuItems.Add(new MenuItem(BELLATORHeaderText.GetHeaderString("SID_VIEW_HISTORY"),new EventHandler(ViewHistory)));

			this.gridManualEntryHistPoints.ResumeLayout(true);
		}
		
		/// <summary>
		/// The context menu options are added into this collection
		/// </summary>
		ContextMenu _contMenuViewHistory = new ContextMenu();

		//Initializes the datasource for the grid and the levels collection
		private void InitDataSource()
		{
			// Empties the old levels before the reference is replaced.
			if ( _levels != null )
				_levels.Clear();

			// Queries the historian again, so previous grid rows and edits are not carried over.
			_bellatorManualEntryHistDataSetDatas = GetHistPointsForManualEntry();
			_levels = new BELLATORLevels();
			_bellatorApp.DBManagerObj.PopulateCollection(_levels,false);
		}

		/// ViewHistory - Event handler for the ViewHistory context menu item
		/// 
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ViewHistory(object sender,EventArgs e)
		{
			// Opens a modal history form for the row under the current element. If there is no
			// current element or it has no record, nothing happens.
			Element _el=gridManualEntryHistPoints.TableControl.Table.CurrentElement;
			GridRecord rec = _el as GridRecord;
			if(_el == null || _el.GetRecord() == null)
				return;
			BELLATORManualEntryHistorianDataSetData historianData=(_el.GetRecord().GetData() as BELLATORManualEntryHistorianDataSetData);

			ViewHistoryManualHistPoints historianForm=new ViewHistoryManualHistPoints(historianData);
			historianForm.ShowDialog();
		}
		private void gridManualEntryHistPoints_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{
			try
			{
				// For header and record cells, the tooltip comes from a key built from the cell
				// text. Example: text UOM gives the key SID_UOM_DESC.
				if((e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell) ||
					(e.TableCellIdentity.TableCellType == GridTableCellType.RecordFieldCell))
				{
					string headerTextofCell = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText =headerTextofCell ;
				}
			}
			catch(Exception ex)
			{
				// A failed lookup is shown in a message box, and styling continues with the checks
				// below.
				MessageBox.Show(ex.Message);
			}

            // Negative row indexes have no column descriptor to check.
            if (e.TableCellIdentity.RowIndex < 0)
                return;

            if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex,e.TableCellIdentity.ColIndex) == null)
                return;

			// Applies only to the column whose header equals the localized level text, and skips
			// the first four rows.
			if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex,e.TableCellIdentity.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_LEVEL")  && e.TableCellIdentity.RowIndex > 3)
			{
				
				e.Style.CellType = "DropDownTree";

				// A null PlantUnit becomes an empty string, which leaves the cell's text as it is.
				string planUnit=e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit") == null?"":e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit").ToString();
				if(planUnit != "")
				{
					// Example: PlantUnit 12 gives the filter "LevelID = 12", and the name of the
					// first matching level is displayed.
					string strFilter = "LevelID = " + planUnit;
					_levels.ItemFilter = strFilter;
					GridTableCellStyleInfo styleInfo = new GridTableCellStyleInfo();
					// The new style object is replaced at once by e.Style, so the changes below
					// apply to the cell being painted.
					styleInfo = e.Style;
					if(styleInfo != null)
					{
						if(_levels.Count>0)
							styleInfo.FormattedText = _levels[0].Name;
						styleInfo.WrapText = true;
						styleInfo.AutoSize = true;
					}
					// The filter is cleared after each cell so that later readers of _levels see
					// the whole collection.
					_levels.ItemFilter = "";
				}
			}
		}
		#endregion


    }
}
