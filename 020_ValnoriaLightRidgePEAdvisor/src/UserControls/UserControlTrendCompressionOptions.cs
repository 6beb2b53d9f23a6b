/*
 * Edits trend compression settings, stores them in the application options, and runs a compression
 * that thins out recorded value changes. The count combo box rebuilds one resolution row per
 * period, adding the rows in reverse, so Controls[Count-1] is period 1 and each loop reads from
 * Count-1 down to 0. The constructor fills the rows from saved options, and Save turns the rows
 * into hour-based period details when _toSave is set. The compress button runs DoCompression on a
 * thread-pool thread, which keeps one record per value ID in each time interval and batch-deletes
 * the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlTrendCompressionOptions : System.Windows.Forms.UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
        /// <summary>
        /// Lets the worker thread post message IDs to the main frame's thread.
        /// </summary>
        private delegate void ShowMessageDel(string messageID);

		private System.Windows.Forms.Label labelNoOFRuns;
		private System.Windows.Forms.TextBox textBoxNoOfRuns;
		private System.Windows.Forms.Label labelNoOfRes;
		private System.Windows.Forms.ComboBox comboBoxNoOfRes;
 		private System.Windows.Forms.Panel panelResolutionDetails;
		private System.Windows.Forms.Button buttonCompress;

        /// <summary>
        /// Maps 1-based period numbers to their row controls; it is cleared and refilled on each
        /// change of the period count.
        /// </summary>
        private Hashtable _htResolutionsDetails = new Hashtable();

        /// <summary>
        /// Taken from the AppDomain slot "AppObject"; GetOptions, RecordingValuesManagerObj and
        /// MainFrame are all reached through it.
        /// </summary>
        private BELLATORApp _bellatorApp = null;
		private System.ComponentModel.Container components = null;

        //called by the thread for compression process
        private delegate void CompressionDel();

        /// <summary>
        /// Set by row edits and by count changes after the first one; Save does nothing while it is
        /// false.
        /// </summary>
        private bool _toSave = false;
        /// <summary>
        /// True until the first SelectedIndexChanged, so the initial row build from the constructor
        /// does not mark the options as changed.
        /// </summary>
        private bool _isFirstTime = true;

        #region constructorAndDestructor

        /// <summary>
        /// Constructor
        /// </summary>
		public UserControlTrendCompressionOptions()
        {
			InitializeComponent();
            // Setting index 0 fires SelectedIndexChanged, which builds one row and clears
            // _isFirstTime before saved options are applied.
            comboBoxNoOfRes.SelectedIndex = 0;
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            Valnoria.LightRidge.Options.BELLATOROptions options = _bellatorApp.GetOptions();
            Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionDetails trendCompDetails = options.TrendCompDetails;
            
            if (trendCompDetails != null)
            {
                textBoxNoOfRuns.Text = trendCompDetails.NumberOfRuns.ToString();
                int nPeriodDetails = trendCompDetails.PeriodsDetails.Length;
                // The period count must be 1 to 5 to match the combo items; an empty array sets
                // index -1, which makes the handler build no rows. Changing the index here
                // rebuilds the rows and sets _toSave.
                comboBoxNoOfRes.SelectedIndex = nPeriodDetails - 1;
                int counter = 0;
                // Rows are stored in reverse, so PeriodsDetails[0] goes to Controls[n-1]; with 3
                // periods, Controls[2], [1] and [0] get entries 0, 1 and 2.
                for (int i = nPeriodDetails - 1; i >=0; i--)
                {
                    UserControlTrendCompressionResolution obj = panelResolutionDetails.Controls[i] as UserControlTrendCompressionResolution;
                    Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails periodDetail = trendCompDetails.PeriodsDetails[counter];
                    // Setting these texts fires the rows' TextChanged handlers, so _toSave is
                    // already true once saved details are loaded.
                    obj.textBoxPeriodValue.Text = periodDetail.Period;
                    obj.textBoxNoOfPoints.Text = periodDetail.NumberOfPoints.ToString();
                    obj.AdjustUnit();
                    counter++;
                }
            }
            InternationalizationUtils.GetControlText(this, null);
        }

        /// <summary>
        /// Dispose function
        /// </summary>
		protected override void Dispose(bool disposing)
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
			this.labelNoOFRuns = new System.Windows.Forms.Label();
			this.textBoxNoOfRuns = new System.Windows.Forms.TextBox();
			this.labelNoOfRes = new System.Windows.Forms.Label();
			this.comboBoxNoOfRes = new System.Windows.Forms.ComboBox();
			this.panelResolutionDetails = new System.Windows.Forms.Panel();
			this.buttonCompress = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelNoOFRuns
			// 
			this.labelNoOFRuns.AutoSize = true;
			this.labelNoOFRuns.Location = new System.Drawing.Point(48, 40);
			this.labelNoOFRuns.Name = "labelNoOFRuns";
			this.labelNoOFRuns.Size = new System.Drawing.Size(0, 13);
			this.labelNoOFRuns.TabIndex = 0;
			this.labelNoOFRuns.Tag = "NO_OF_RUN_COMPRESS";
			// 
			// textBoxNoOfRuns
			// 
			this.textBoxNoOfRuns.Location = new System.Drawing.Point(51, 66);
			this.textBoxNoOfRuns.Name = "textBoxNoOfRuns";
			this.textBoxNoOfRuns.Size = new System.Drawing.Size(56, 20);
			this.textBoxNoOfRuns.TabIndex = 1;
			this.textBoxNoOfRuns.Text = "30";
			// 
			// labelNoOfRes
			// 
			this.labelNoOfRes.AutoSize = true;
			this.labelNoOfRes.Location = new System.Drawing.Point(48, 107);
			this.labelNoOfRes.Name = "labelNoOfRes";
			this.labelNoOfRes.Size = new System.Drawing.Size(0, 13);
			this.labelNoOfRes.TabIndex = 2;
			this.labelNoOfRes.Tag = "NO_OF_RES";
			// 
			// comboBoxNoOfRes
			// 
			this.comboBoxNoOfRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNoOfRes.Items.AddRange(new object[] {
																 "1",
																 "2",
																 "3",
																 "4",
																 "5"});
			this.comboBoxNoOfRes.Location = new System.Drawing.Point(51, 133);
			this.comboBoxNoOfRes.Name = "comboBoxNoOfRes";
			this.comboBoxNoOfRes.Size = new System.Drawing.Size(40, 21);
			this.comboBoxNoOfRes.TabIndex = 3;
			this.comboBoxNoOfRes.SelectedIndexChanged += new System.EventHandler(this.comboBoxNoOfRes_SelectedIndexChanged);
			// 
			// panelResolutionDetails
			// 
			this.panelResolutionDetails.Location = new System.Drawing.Point(48, 216);
			this.panelResolutionDetails.Name = "panelResolutionDetails";
			this.panelResolutionDetails.Size = new System.Drawing.Size(879, 293);
			this.panelResolutionDetails.TabIndex = 4;
			// 
			// buttonCompress
			// 
			this.buttonCompress.AutoSize = true;
			this.buttonCompress.Location = new System.Drawing.Point(282, 133);
			this.buttonCompress.Name = "buttonCompress";
			this.buttonCompress.Size = new System.Drawing.Size(96, 23);
			this.buttonCompress.TabIndex = 5;
			this.buttonCompress.Tag = "DO_COMPRESS";
			this.buttonCompress.Click += new System.EventHandler(this.buttonCompress_Click);
			// 
			// UserControlTrendCompressionOptions
			// 
			this.Controls.Add(this.buttonCompress);
			this.Controls.Add(this.panelResolutionDetails);
			this.Controls.Add(this.comboBoxNoOfRes);
			this.Controls.Add(this.labelNoOfRes);
			this.Controls.Add(this.textBoxNoOfRuns);
			this.Controls.Add(this.labelNoOFRuns);
			this.Name = "UserControlTrendCompressionOptions";
			this.Size = new System.Drawing.Size(944, 578);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

       #region PrivateMethods
	    
        /// <summary>
        /// Shows messagebox 
        /// </summary>
        private void ShowMessage(string messageID)
        {
            BELLATORMessagBox.ShowMessage(messageID, true);
        }

        /// <summary>
        /// Executes trend database compression process
        /// </summary>
        private void DoCompression()
        {
            // Runs on a thread-pool thread; any exception is reported through Debug.Assert and a
            // message box shown on the main frame.
            try
            {
                ShowMessageDel showMessageDel = ShowMessage;
                // BeginInvoke posts the message to the main frame without waiting, so compression
                // goes on while the box is shown.
                _bellatorApp.MainFrame.BeginInvoke(showMessageDel, new object[] { "SID_COMPRESSION_STARTED" });

                Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionDetails trendCompDetails = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionDetails();
                int counter = 0;
                bool valid = true;
                // Row controls are read through a synchronous Invoke because they belong to the UI
                // thread; the worker waits until all rows are converted.
                this.Invoke((MethodInvoker)delegate
                {
                int count = panelResolutionDetails.Controls.Count;
                trendCompDetails.PeriodsDetails = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails[count];

                for (int i = count - 1; i >= 0 ; i--)
                {
                    UserControlTrendCompressionResolution obj = panelResolutionDetails.Controls[i] as UserControlTrendCompressionResolution;
                    // A row that fails Validate stops the conversion; the return leaves only the
                    // delegate, and valid tells the worker to stop before any data is loaded.
                    if (!obj.Validate()) { valid = false; return; }
                    
                    Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails periodDetails;
                    periodDetails = trendCompDetails.PeriodsDetails[counter] = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails();
                    
                    // Unit index 0 to 4 means hours, days, weeks of 7 days, months of 30 days and
                    // years of 365 days; any other index keeps 3650 days.
                    TimeSpan period = TimeSpan.FromDays(3650);
                    int tmp = Int32.Parse(obj.textBoxPeriodValue.Text);
                    switch (obj.comboBoxPeriodUnit.SelectedIndex)
                    {
                        case 0: period = new TimeSpan(tmp, 0, 0); break;
                        case 1: period = new TimeSpan(tmp, 0, 0, 0); break;
                        case 2: period = new TimeSpan(tmp * 7, 0, 0, 0); break;
                        case 3: period = new TimeSpan(30 * tmp, 0, 0, 0); break;
                        case 4: period = new TimeSpan(tmp * 365, 0, 0, 0); break;
                        default: break;
                    }
                    // Stored as total hours: 2 weeks become 14 days, then 336 hours, then the
                    // string "336", which the loop below parses back with Int32.Parse.
                    periodDetails.Period = period.TotalHours.ToString();
                    periodDetails.NumberOfPoints = Int32.Parse(obj.textBoxNoOfPoints.Text);
                    counter++;
                }
                });
                if (!valid) return;

                BELLATORSiteComponentPropertyValueChangeUserAndTimes datas = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                // Loads the recorded value changes into datas; the compression then works on this
                // set in memory.
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(datas);

                // Groups the loaded records into lists by SiteComponentPropertyValueID, keeping
                // their load order inside each list.
                Hashtable table = new Hashtable();
                // Collects each record that fell inside some interval, whether kept or marked for
                // deletion.
                ArrayList allData = new ArrayList();
                foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime data in datas)
                {
                    if (!table.Contains(data.SiteComponentPropertyValueID))
                    {
                        table.Add(data.SiteComponentPropertyValueID, new ArrayList());
                    }
                    (table[data.SiteComponentPropertyValueID] as ArrayList).Add(data);
                }

                // Periods are laid back to back going into the past: period 1 ends now, and each
                // next period ends where the previous one started.
                DateTime previousInterval = DateTime.Now;
                // PeriodsDetails is in row order, so period 1 covers the newest span.
                for (int i = 0; i < trendCompDetails.PeriodsDetails.Length; i++)
                {
                    counter = 0;
                    Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails periodDetails = trendCompDetails.PeriodsDetails[i];
                    DateTime startDate = previousInterval.AddHours(-1 * Int32.Parse(periodDetails.Period));
                    TimeSpan totalPeriod = previousInterval - startDate;
                    // Each period is split into NumberOfPoints equal intervals; 24 hours with 4
                    // points gives 6-hour intervals starting 24, 18, 12 and 6 hours before the
                    // period end.
                    TimeSpan gap = TimeSpan.FromMilliseconds(totalPeriod.TotalMilliseconds / periodDetails.NumberOfPoints);
                    for (DateTime intervalStart = startDate; intervalStart < previousInterval; intervalStart = intervalStart.Add(gap))
                    {
                        foreach (string key in table.Keys)
                        {
                            // Reset for each value ID in each interval, so every ID keeps its own
                            // first record per interval.
                            counter = 0;
                            ArrayList tempData = table[key] as ArrayList;
                            foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime data in tempData)
                            {
                                // StartTime is a string parsed with SymConverter.Culture; a value
                                // it cannot parse throws and ends the whole run in the catch
                                // block.
                                DateTime temp = DateTime.Parse(data.StartTime, SymConverter.Culture);

                                if (temp >= intervalStart && temp < intervalStart.Add(gap))
                                {
                                    // The first record of this ID found in the interval keeps its
                                    // state; later ones are marked DELETE.
                                    if (counter > 0)
                                    {
                                        data.ObjectState = Valnoria.Globals.Enums.DBOperation.DELETE;
                                    }
                                    if (!allData.Contains(data))
                                        allData.Add(data);
                                    counter++;
                                }
                            }
                        }
                    }
                    previousInterval = startDate;
                }

                BELLATORSiteComponentPropertyValueChangeUserAndTimes foundData = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                // Records marked DELETE, and records that lie in no interval at all, such as those
                // older than the sum of all periods, are passed to the batch delete.
                foreach (BELLATORSiteComponentPropertyValueChangeUserAndTime data in datas)
                {
                    if (!allData.Contains(data) || data.ObjectState == Valnoria.Globals.Enums.DBOperation.DELETE)
                        foundData.Add(data);
                }

                // The deletion is done in one call; records in allData whose state was left
                // unchanged stay in the database.
                _bellatorApp.RecordingValuesManagerObj.ExecuteBatchDelete(foundData);


                _bellatorApp.MainFrame.BeginInvoke(showMessageDel, new object[] { "SID_COMPRESSION_COMPLETE" });

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message, ex.StackTrace);
                _bellatorApp.MainFrame.BeginInvoke((MethodInvoker)delegate { MessageBox.Show(ex.Message); });
            }
        }

        #endregion

        #region EventHandlers
        
        private void comboBoxNoOfRes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any count change after the first one counts as an edit.
            if (!_isFirstTime) _toSave = true;
            int nCount = comboBoxNoOfRes.SelectedIndex + 1;
            // Rows are rebuilt from scratch, so values typed into earlier rows are lost when the
            // count changes.
            _htResolutionsDetails.Clear();
            for ( int nIndex = 1 ; nIndex <= nCount ; nIndex++)
			{
                UserControlTrendCompressionResolution objNew = new UserControlTrendCompressionResolution();
                // Every row, also those built by later count changes, sets _toSave when edited.
                objNew.textBoxNoOfPoints.TextChanged += new EventHandler(textBoxPeriodValue_TextChanged);
                objNew.textBoxPeriodValue.TextChanged += new EventHandler(textBoxPeriodValue_TextChanged);
				_htResolutionsDetails.Add(nIndex, objNew);
				objNew.Dock = DockStyle.Top;
				objNew.labelPeriod.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PERIOD") + " "+ nIndex.ToString() +":";
			}
			// Adding from the highest number down puts period nCount at Controls[0] and period 1
			// at the last index, the order the other loops rely on.
			panelResolutionDetails.Controls.Clear();
			for ( int nCount1 = nCount ; nCount1 >=1 ; nCount1--)
			{
				panelResolutionDetails.Controls.Add(( _htResolutionsDetails[nCount1] as System.Windows.Forms.Control));
			}
            if (_isFirstTime) _isFirstTime = false;
		}

        private void textBoxPeriodValue_TextChanged(object sender, EventArgs e)
        {
            _toSave = true;
        }

        /// <summary>
        /// Calls the actual compression function in a new thread
        /// </summary>
        private void buttonCompress_Click(object sender, System.EventArgs e)
        {
            // Compression does not start unless the recording database exists; the error text is
            // shown before returning.
            if (!_bellatorApp.RecordingValuesManagerObj.ExistsRecordingDB())
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_TREND_DB_ERROR"));
                return;
            }

            CompressionDel compressionDel = DoCompression;
            // Delegate BeginInvoke runs DoCompression on a thread-pool thread and returns at once,
            // leaving errors to DoCompression's own catch.
            compressionDel.BeginInvoke( null, null );
        }

        #endregion

        #region Implemented interface methods

        public void LeftColMovement()
        {
        }

        public void ClearSort()
        {
        }

        public void RightLevel()
        {
        }

        public void UpLevel()
        {
        }

        public bool SupportsImportToExcel()
        {
            return false;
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
            return false;
        }

        public void Undo()
        {
        }

        public bool SupportsCopy()
        {
            return false;
        }

        public void SelectionPaste()
        {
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
            return false;
        }

        public void RightColMovement()
        {
        }

        public void LeftLevel()
        {
        }

        public bool SupportsClearFilter()
        {
            return false;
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
        }

        public void OpenCompositeView()
        {
        }

        public void Delete()
        {
        }

        public bool SupportsUndo()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public void CopyUOMTypes()
        {
        }

        public void ImportToExcel()
        {
        }

        public void Refresh()
        {
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public void DownLevel()
        {
        }

        public void Paste()
        {
        }

        /// <summary>
        /// The only Supports method in this control that returns true.
        /// </summary>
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
            // Nothing is rebuilt unless a row, the count or a loaded value changed since the last
            // save.
            if (_toSave)
            {
                try
                {
                    Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionDetails trendCompDetails = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionDetails();
                    // A run count that is not a number throws here, and the catch below swallows
                    // it, which leaves the options unchanged.
                    trendCompDetails.NumberOfRuns = Int32.Parse(textBoxNoOfRuns.Text);
                    int count = panelResolutionDetails.Controls.Count;
                    trendCompDetails.PeriodsDetails = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails[count];
                    int counter = 0;
                    // Same conversion as in DoCompression: rows are read from the last index,
                    // which is period 1, down to the first.
                    for (int i = count - 1; i >= 0; i--)
                    {
                        UserControlTrendCompressionResolution obj = panelResolutionDetails.Controls[i] as UserControlTrendCompressionResolution;
                        // A row that fails Validate returns before _toSave is cleared, so the next
                        // Save tries again.
                        if (!obj.Validate()) return;

                        Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails periodDetails;
                        periodDetails = trendCompDetails.PeriodsDetails[counter] = new Valnoria.LightRidge.Options.TrendCompressionOptions.BELLATORTrendCompressionPeriodDetails();

                        TimeSpan period = TimeSpan.FromDays(3650);
                        int tmp = Int32.Parse(obj.textBoxPeriodValue.Text);
                        switch (obj.comboBoxPeriodUnit.SelectedIndex)
                        {
                            case 0: period = new TimeSpan(tmp, 0, 0); break;
                            case 1: period = new TimeSpan(tmp, 0, 0, 0); break;
                            case 2: period = new TimeSpan(tmp * 7, 0, 0, 0); break;
                            case 3: period = new TimeSpan(30 * tmp, 0, 0, 0); break;
                            case 4: period = new TimeSpan(tmp * 365, 0, 0, 0); break;
                            default: break;
                        }
                        periodDetails.Period = period.TotalHours.ToString();
                        periodDetails.NumberOfPoints = Int32.Parse(obj.textBoxNoOfPoints.Text);
                        counter++;
                    }
                    Valnoria.LightRidge.Options.BELLATOROptions options = _bellatorApp.GetOptions();
                    // The new details replace the ones held by the options object that GetOptions
                    // returns.
                    options.TrendCompDetails = trendCompDetails;
                    OptionsUserControl.saved = true;
                }
                catch { }
                // Cleared both after success and after a swallowed exception.
                _toSave = false;
            }
        }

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

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        #endregion
	}
    
}
