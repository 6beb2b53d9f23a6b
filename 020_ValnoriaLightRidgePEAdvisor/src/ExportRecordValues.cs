/*
 * Lists the recorded run sets for the app's UID in a drop-down, lets the user pick a target file
 * with a save dialog, and on OK exports the values recorded for every run of the chosen set. The
 * constructor loads the run sets through the app's recording values manager and binds them to the
 * combo. Browse keeps the chosen path in fname, which btnOK_Click hands to Export through an
 * asynchronously invoked delegate that it then waits on. Export loads the run records of the
 * selected set and the value changes, then writes each run's subset in turn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using MessageLogger = Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.HistorianConnect;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Dialog that lists the recorded run sets for the current app UID and, on OK, writes the values
    /// recorded by the runs of the selected run set to the chosen file.
    /// </summary>
    public class ExportRecordValues : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox txtExcel;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblRun;
        private System.Windows.Forms.Label lblExcel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cmbRun;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;

        private BELLATORApp _bellatorApp;
        private BELLATORSiteComponentPropertyValueChangeUserAndTimes _bellatorSiteCompPropValues;
        private BELLATORRunRecords _bellatorRunRecords;
        private BELLATORRunSet _lrrrunset;
        private BELLATORRunSets _bellatorRunRecSets;

        private BELLATORRunSet _runset = null;

        private string fname = null;

        public ExportRecordValues()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);
            // The app object is read from the AppDomain slot "AppObject"; the constructor
            // dereferences it directly, so that slot must hold an BELLATORApp before this form is
            // created.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // When there is no recording values manager, the combo stays unbound and OK keeps its
            // designer state, which never sets Enabled.
            if (_bellatorApp.RecordingValuesManagerObj != null)
            {
                this._bellatorRunRecSets = new BELLATORRunSets();
                // Single quotes in the UID are doubled so the value stays inside the quoted
                // literal of the filter clause.
                _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorRunRecSets, " where UID = '" + Convert.ToString(_bellatorApp.UID).Replace("'", "''") + "'");

                // Created empty here; it is filled only when Export runs.
                this._bellatorSiteCompPropValues = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
                // OK is enabled only when at least one run set matched the UID, so a selection
                // exists whenever OK can be clicked.
                if (_bellatorRunRecSets.Count == 0)
                {
                    btnOK.Enabled = false;
                }
                else
                {
                    btnOK.Enabled = true;
                }

                // The combo shows RunName but carries RunID as its value; the selected item itself
                // is read back as an BELLATORRunSet on OK.
                cmbRun.DataSource = _bellatorRunRecSets;
                cmbRun.DisplayMember = "RunName";
                cmbRun.ValueMember = "RunID";
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportRecordValues));
            this.lblRun = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.txtExcel = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblExcel = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmbRun = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            //
            // lblRun
            //
            this.lblRun.Location = new System.Drawing.Point(8, 16);
            this.lblRun.Name = "lblRun";
            this.lblRun.Size = new System.Drawing.Size(144, 23);
            this.lblRun.TabIndex = 0;
            this.lblRun.Tag = "SID_SELE_RUN_TO_EXPORT";
            //
            // saveFileDialog
            //
            this.saveFileDialog.RestoreDirectory = true;
            //
            // txtExcel
            //
            this.txtExcel.Location = new System.Drawing.Point(160, 48);
            this.txtExcel.Name = "txtExcel";
            this.txtExcel.Size = new System.Drawing.Size(200, 20);
            this.txtExcel.TabIndex = 2;
            //
            // btnBrowse
            //
            this.btnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowse.ImageIndex = 0;
            this.btnBrowse.ImageList = this.imageList1;
            this.btnBrowse.Location = new System.Drawing.Point(368, 48);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Tag = "SID_BROWSE";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            //
            // lblExcel
            //
            this.lblExcel.Location = new System.Drawing.Point(8, 48);
            this.lblExcel.Name = "lblExcel";
            this.lblExcel.Size = new System.Drawing.Size(128, 23);
            this.lblExcel.TabIndex = 3;
            this.lblExcel.Tag = "SID_SELE_EXCEL_FILE";
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(312, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "SID_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.ImageIndex = 4;
            this.btnCancel.ImageList = this.imageList1;
            this.btnCancel.Location = new System.Drawing.Point(392, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "SID_CANCEL";
            //
            // cmbRun
            //
            this.cmbRun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRun.Location = new System.Drawing.Point(160, 16);
            this.cmbRun.Name = "cmbRun";
            this.cmbRun.Size = new System.Drawing.Size(200, 21);
            this.cmbRun.TabIndex = 1;
            //
            // ExportRecordValues
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 112);
            this.Controls.Add(this.cmbRun);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblExcel);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtExcel);
            this.Controls.Add(this.lblRun);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportRecordValues";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_EXPORT_RECORDED_VALUES";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region button events
        /// <summary>
        /// Only .xls files are offered; the path is stored in fname, which btnOK_Click passes to
        /// Export, and is echoed in the text box.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            saveFileDialog.Filter = "Excel Files|*.xls";
            saveFileDialog.ShowDialog();
            fname = saveFileDialog.FileName;
            txtExcel.Text = fname;
        }

        /// <summary>
        /// Runs on the delegate's worker thread and reads _runset, which btnOK_Click assigns before
        /// invoking it.
        /// </summary>
        private void Export(string fileName)
        {
            _bellatorRunRecords = new BELLATORRunRecords();
            // Run records are filtered by the selected run set's RunID, with quotes doubled as in
            // the constructor.
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorRunRecords, " where RunSetID = '" + Convert.ToString(_runset.RunID).Replace("'", "''") + "'");
            // Each run's recorded values follow the rows of the runs before it in the file.
            _bellatorApp.RecordingValuesManagerObj.PopulateCollection(_bellatorSiteCompPropValues);
            // The last argument is false only for the first run and true for the rest; with three
            // runs it is false, true, true.
            for (int i = 0; i < _bellatorRunRecords.Count; i++)
                ExportRecordedValuesUtiility.writeToExcel(fileName, _bellatorSiteCompPropValues.GetSCPVChangeUserAndTimesByRunID(_bellatorRunRecords[i].RunID), _bellatorRunRecords[i], i > 0);
        }

        /// <summary>
        /// btnOK has DialogResult OK, so the form closes after this handler returns, whether or not
        /// the export threw.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SelectedItem is the bound object from the run set collection; the as-cast yields
                // null for any other type.
                _runset = cmbRun.SelectedItem as BELLATORRunSet;
                BELLATORWaitWindowUtility.ShowPogressIndicator("Please wait while Time and Attribute framework is created in Excel....");
                ExportData exportData = new ExportData(this.Export);
                IAsyncResult itfAsync = exportData.BeginInvoke(fname, null, null);
                // EndInvoke blocks the UI thread until Export finishes and rethrows any exception
                // it raised; the progress indicator is ended here on success and in the catch otherwise.
                exportData.EndInvoke(itfAsync);
                // After EndInvoke returns without throwing, IsCompleted is true, so this branch
                // runs on every successful export.
                if (itfAsync.IsCompleted)
                {
                    BELLATORWaitWindowUtility.EndProgressIndicator();
                    MessageBox.Show(" Time and Attribute framework created at : " + fname + " Please access the framework to export recorded data ");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one rethrown from Export by EndInvoke, ends the indicator
                // and shows only the exception message.
                BELLATORWaitWindowUtility.EndProgressIndicator();
                MessageBox.Show(ex.Message);
            }
            finally
            {

            }
        }
        #endregion

    }
}
