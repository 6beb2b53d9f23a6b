/*
 * Lets the user pick or type a workbook path, then passes either a grouping grid or a plain grid
 * to ExportToExcelUtility, together with whether the file already exists. The constructor used
 * decides which grid is set, and so which utility method runs. Export stays enabled only while the
 * trimmed path is non-empty, and the dialog closes with OK only when the utility reports success.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Dialog that asks for the workbook a grid is exported to and hands the export on to
    /// ExportToExcelUtility. An existing workbook is opened and added to; otherwise a new one is written.
    /// </summary>
    public class ExportToExcel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Exactly one of these two is set, by whichever constructor was called. Export checks the
        /// grouping grid first.
        /// </summary>
        private GridGroupingControl _groupingGrid;
        private GridControl _grid;
        private Label lblFile;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Button btnExport;
        private Button btnCancel;

        public ExportToExcel(GridGroupingControl grid)
        {
            InitializeComponent();
            _groupingGrid = grid;
        }

        public ExportToExcel(GridControl grid)
        {
            InitializeComponent();
            _grid = grid;
        }

        /// <summary>
        /// The workbook the grid goes to.
        /// </summary>
        public string FileName
        {
            get { return txtFileName.Text.Trim(); }
            set { txtFileName.Text = value; }
        }

        /// <summary>
        /// Writes the grid to FileName; true when the workbook was saved.
        /// </summary>
        public bool Export()
        {
            ExportToExcelUtility utility = new ExportToExcelUtility();
            // Existence is tested on the trimmed path at export time and passed to the utility,
            // which adds to an existing workbook or writes a new one.
            bool isFileExists = File.Exists(FileName);
            if (_groupingGrid != null)
                return utility.ExportToExcel(_groupingGrid, FileName, isFileExists);
            return utility.writeToExcel(_grid, FileName, isFileExists);
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.txtFileName = new TextBox();
            this.btnBrowse = new Button();
            this.btnExport = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFile.Text = "File";
            this.lblFile.Location = new System.Drawing.Point(8, 14);
            this.lblFile.Size = new System.Drawing.Size(40, 20);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Location = new System.Drawing.Point(50, 12);
            this.txtFileName.Size = new System.Drawing.Size(300, 20);
            this.txtFileName.TextChanged += new EventHandler(this.txtFileName_TextChanged);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Text = "...";
            this.btnBrowse.Location = new System.Drawing.Point(356, 10);
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(230, 44);
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(311, 44);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(396, 76);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ExportToExcel";
            this.Text = "Export To Excel";
            this.ResumeLayout(false);
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // FileName trims its text, so whitespace-only input keeps Export disabled.
            btnExport.Enabled = FileName.Length > 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Excel Workbook (*.xls)|*.xls|Excel Workbook (*.xlsx)|*.xlsx";
                // The overwrite prompt is off because an existing workbook is added to rather than
                // replaced.
                dialog.OverwritePrompt = false;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    FileName = dialog.FileName;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // When the export fails, the dialog stays open so another path can be tried.
            if (Export())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
