/*
 * Options page that edits the historian text list. InitDataSource copies each string in the
 * options' HistTextCollection into a HistorianText row of a HistorianTexts collection, and
 * BindGridHistTexts shows that collection in a one-column grid. Save runs only when the collection
 * reports changes. It then rewrites the options array and HistorianUtilities.ArrHistTexts in
 * collection order and sets OptionsUserControl.saved. A grid deletion is kept only if the user
 * confirms it after pressing Delete. Most ILRRUIContainer members have empty bodies or return
 * fixed capability answers.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.Options;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    /// <summary>
    /// Options page that edits the historian text list kept in BELLATOROptions, and confirms deletions
    /// made with the Delete key.
    /// </summary>
    public class UserControlHistorianTextCollection : System.Windows.Forms.UserControl,
        ILRRUIContainer
	{
        private GridGroupingControl gridHistTexts;

        private BELLATORApp _app = null;		
        private HistorianTexts _histTexts;	        

        /// <summary>
        /// Taken from the application's GetOptions in the constructor. Save writes its
        /// HistTextCollection, and Refresh reads it again.
        /// </summary>
        public BELLATOROptions _bellatorOptionsObj = null;

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Wired in the constructor before the grid is first bound.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        /// <summary>
        /// Set by ProcessCmdKey when Delete passes through, and cleared once RecordDeleting has
        /// asked the user.
        /// </summary>
        bool _isDeletePress = false;
        /// <summary>
        /// Keeps the last answer to the delete prompt. It starts false, so a deletion before any
        /// prompt is cancelled. After a Yes, later RecordDeleting events that come without a new
        /// Delete key press are also allowed.
        /// </summary>
        bool _isRecordeDel = false;

        public UserControlHistorianTextCollection()
		{
			InitializeComponent();
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorOptionsObj = _app.GetOptions();            

            _gridExcelFormatter.WireGrid(gridHistTexts);

            InitDataSource();
            BindGridHistTexts();
		}        

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
            this.gridHistTexts = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTexts)).BeginInit();
            this.SuspendLayout();
            // 
            // gridHistTexts
            // 
            this.gridHistTexts.BackColor = System.Drawing.SystemColors.Window;
            this.gridHistTexts.Location = new System.Drawing.Point(128, 72);
            this.gridHistTexts.Name = "gridHistTexts";
            this.gridHistTexts.Size = new System.Drawing.Size(352, 224);
            this.gridHistTexts.TabIndex = 0;
            this.gridHistTexts.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row;
            this.gridHistTexts.Text = "gridGroupingControl1";
            this.gridHistTexts.VersionInfo = "3.301.0.0";
            this.gridHistTexts.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridHistTexts_RecordDeleting);
            // 
            // UserControlHistorianTextCollection
            // 
            this.Controls.Add(this.gridHistTexts);
            this.Name = "UserControlHistorianTextCollection";
            this.Size = new System.Drawing.Size(632, 408);
            this.Tag = "SID_HISTTEXT";
            ((System.ComponentModel.ISupportInitialize)(this.gridHistTexts)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion        

        private void InitDataSource()
        {
            // Always starts from a new collection, so grid edits not yet saved are dropped. For
            // example, an options array of {"a","b"} gives two rows. The HistText setter flags
            // each row as dirty, and the collection is refreshed after loading, as Save also does
            // after writing back.
            _histTexts = new HistorianTexts();
            foreach (string HistText in _bellatorOptionsObj.HistTextCollection)
            {
                HistorianText histText = new HistorianText();
                histText.HistText = HistText;
                _histTexts.Add(histText);
            }
            _histTexts.RefreshCollection();
        }

        private void BindGridHistTexts()
        {
            this.gridHistTexts.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridHistTexts);

            // Leaves the grid with a single column whose header is the localized text and which
            // maps to the HistText property. The next-but-one line looks this column up by the
            // same header string, so the two keys must stay equal.
            gridHistTexts.TableDescriptor.Columns.Clear();
            gridHistTexts.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_HIST_TEXT"), "HistText");
            gridHistTexts.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_HISTORIAN_TEXT") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            gridHistTexts.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_HIST_TEXT")].AllowFilter = true;
            gridHistTexts.NestedTableGroupOptions.ShowFilterBar = true;
            
            gridHistTexts.TableDescriptor.AllowRemove = true;
            gridHistTexts.TableDescriptor.AllowNew = true;
            gridHistTexts.TableDescriptor.AllowEdit = true;
            

            // Replaces the row-only selection set in InitializeComponent. It is applied after the
            // data source is assigned.
            gridHistTexts.DataSource = this._histTexts;
            gridHistTexts.TableOptions.AllowSelection = GridSelectionFlags.Any | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
            this.gridHistTexts.ResumeLayout(false);
        }

        /// <summary>
        /// Reloads from the options object and rebinds, dropping unsaved grid edits.
        /// </summary>
        public void Refresh()
        {
            InitDataSource();
            BindGridHistTexts();
        }

        public void Save()
        {
            // Nothing is written unless GetChanges reports at least one change. The new array is
            // sized to the current row count: three rows with one deleted give an array of two,
            // filled in collection order.
            if (_histTexts.GetChanges().Count > 0)
            {
                _bellatorOptionsObj.HistTextCollection = new string[_histTexts.Count];
                int count = 0;
                ArrayList arrHistTexts = new ArrayList();
                foreach (HistorianText histText in _histTexts)
                {
                    _bellatorOptionsObj.HistTextCollection[count] = histText.HistText;
                    arrHistTexts.Add(histText.HistText);
                    count++;
                }
                // Refreshing the collection after the write-back, and before rebinding, takes
                // these saved rows as the new starting point for the next change check.
                _histTexts.RefreshCollection();
                HistorianUtilities.ArrHistTexts = arrHistTexts;
                OptionsUserControl.saved = true;
                BindGridHistTexts();                                
            }
        }

        #region ILRRUIContainer Members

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
        /// Prints only while the grid's current cell is active. The false argument prints directly,
        /// while PrintPreview passes true for a preview.
        /// </summary>
        public void Print()
        {
            if(this.gridHistTexts.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint print = new GridGroupingPrint();			
                print.PrintData(this.gridHistTexts,false);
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

        /// <summary>
        /// Always returns null, and the setter ignores the value. ParentTabPage behaves the same
        /// way.
        /// </summary>
        public TabControl ParentTabControl
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public TabPage ParentTabPage
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Clears only the sort order and leaves any filter in place.
        /// </summary>
        public void ClearSort()
        {
            gridHistTexts.TableDescriptor.SortedColumns.Clear();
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
            if (this.gridHistTexts.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint print = new GridGroupingPrint();
                print.PrintData(this.gridHistTexts, true);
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
        /// Unlike Print and PrintPreview, this does not check the grid's current cell.
        /// </summary>
        public void PageSetup()
        {
            GridGroupingPrint print = new GridGroupingPrint();            
            print.PageSetUp();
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

        #endregion

        /// <summary>
        /// Only records that Delete was pressed and never consumes the key. The base call still
        /// lets the grid handle it, which raises RecordDeleting.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Delete)
            {
                this._isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Asks the user once per Delete press and cancels the deletion unless the stored answer is
        /// Yes.
        /// </summary>
        private void gridHistTexts_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (_isDeletePress)
            {
                DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    this._isRecordeDel = true;
                }
                else
                {
                    this._isRecordeDel = false;
                }
                this._isDeletePress = false;
            }

            if (!_isRecordeDel)
            {
                e.Cancel = true;
            }
        }

        #region ILRRUIContainer Members


        /// <summary>
        /// Always true, whatever the data state.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    /// One row of the historian text grid. Setting HistText marks the row dirty under that property
    /// name.
    /// </summary>
    public class HistorianText : BaseObject
    {
        private string _histText;

        public string HistText
        {
            get
            {
                return _histText;
            }
            set
            {
                _histText = value;
                base.SetDirtyFlag("HistText");
            }
        }

        public override void CopyRecord(System.Data.IDataRecord drec)
        {
            // A DBNull field leaves HistText unchanged and so does not mark the row dirty.
            if (!(drec["HistText"] == System.DBNull.Value)) HistText = (string)drec["HistText"];
        }

        public override void SetData(System.Data.IDataParameterCollection IParams)
        {
            foreach (System.Data.IDataParameter iparam in IParams)
            {
                String argument = iparam.ParameterName.Replace("@", "");
                switch (argument)
                {
                    case "HistText":
                        iparam.Value = HistText;
                        break;
                }
                if(iparam.Value == null) iparam.Value = System.DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Typed collection of HistorianText rows. Setting ItemType in the constructor tells the base
    /// collection which row type it holds.
    /// </summary>
    public class HistorianTexts : CustomCollection
    {
        public HistorianTexts()
        {
            ItemType = typeof(HistorianText);
        }

        public HistorianText this[int index]
        {
            get { return (HistorianText)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Hides the base GetChanges and casts its result. Save counts the items of this result.
        /// </summary>
        public new HistorianTexts GetChanges()
        {
            return (HistorianTexts)base.GetChanges();
        }
    }    
}
