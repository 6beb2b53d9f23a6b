/*
 * Shows a read-only grid of the databases in use. On load it reads the application options and
 * writes localized column headings. It then fills one row for the selected database and one row
 * for each active historian connection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.Options;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Summary description for ActiveDBs.
    /// </summary>
    public class ActiveDBs : Form
    {    
        private GridControl gridActiveDBs;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ActiveDBs()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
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
            this.gridActiveDBs = new Syncfusion.Windows.Forms.Grid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridActiveDBs)).BeginInit();
            this.SuspendLayout();
            // 
            // gridActiveDBs
            // 
            this.gridActiveDBs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridActiveDBs.HScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
            this.gridActiveDBs.Location = new System.Drawing.Point(0, 0);
            this.gridActiveDBs.Name = "gridActiveDBs";
            this.gridActiveDBs.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid)
                        | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)
                        | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineBounds)));
            this.gridActiveDBs.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid)
                        | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)
                        | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineBounds)));
            this.gridActiveDBs.ScrollFrozen = false;
            this.gridActiveDBs.Size = new System.Drawing.Size(784, 118);
            this.gridActiveDBs.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
            this.gridActiveDBs.SmartSizeBox = false;
            this.gridActiveDBs.TabIndex = 0;
            this.gridActiveDBs.Text = "gridActiveDBs";
            this.gridActiveDBs.VScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
            // 
            // ActiveDBs
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(784, 118);
            this.Controls.Add(this.gridActiveDBs);
            this.Name = "ActiveDBs";
            this.Tag = "SID_ACTIVEDBS";
            this.Load += new System.EventHandler(this.ActiveDBs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridActiveDBs)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion	
        #region Methods
        private void ActiveDBs_Load(object sender, System.EventArgs e)
        {
            // The application object is fetched from AppDomain data under the key "AppObject", so
            // it must be stored there before this form loads. The options read from it drive every
            // row below.
            BELLATORApp oApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            BELLATOROptions oPrefs = oApp.GetOptions();
            // Column 0 is the grid's row-header column, so the four data columns are indexed 1 to
            // 4; widths are in pixels.
            gridActiveDBs.ColCount = 4;
            gridActiveDBs.ColWidths[1] = 150;
            gridActiveDBs.ColWidths[2] = 100;
            gridActiveDBs.ColWidths[3] = 100;
            gridActiveDBs.ColWidths[4] = 300;
            
            // Row 0 is the header row, and each heading comes from the localized string table by
            // its string ID.
            gridActiveDBs[0, 1].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ACTIVEDBS");
            gridActiveDBs[0, 2].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBENAME");
            gridActiveDBs[0, 3].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBTYPE");
            gridActiveDBs[0, 4].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DBEPATH");

            int rowIndex = 0;

            int index = oPrefs.SelectedDBIndex;

            // The selected database always takes row 1 and is looked up by SelectedDBIndex in the
            // connection list. RowCount is raised before the row's cells are written.
            rowIndex++;
            gridActiveDBs.RowCount = rowIndex;
            gridActiveDBs[rowIndex, 0].Text = " ";
            gridActiveDBs[rowIndex, 1].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_BELLATOR_DATABASE");
            gridActiveDBs[rowIndex, 2].Text = oPrefs.DataBaseConnectionInfosObj[index].DatabaseName;
            gridActiveDBs[rowIndex, 3].Text = oPrefs.DataBaseConnectionInfosObj[index].DatabaseType.ToString(SymConverter.Culture);
            gridActiveDBs[rowIndex, 4].Text = oPrefs.DataBaseConnectionInfosObj[index].DatabaseFilePath;

            // Inactive historians are skipped. With three historians of which only the second is
            // active, the grid ends with two rows: row 1 for the database and row 2 for that
            // historian.
            for (int i = 0; i < oPrefs.HistorianConnectionInfosObj.Count; i ++)
            {
                if (oPrefs.HistorianConnectionInfosObj[i].IsActive)
                {
                    rowIndex ++;
                    gridActiveDBs.RowCount = rowIndex;
                    gridActiveDBs[rowIndex, 0].Text = " ";
                    gridActiveDBs[rowIndex, 1].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_HISTORIAN") + " - " + oPrefs.HistorianConnectionInfosObj[i].HistorainType.ToString(SymConverter.Culture);
                    gridActiveDBs[rowIndex, 2].Text = oPrefs.HistorianConnectionInfosObj[i].DatabaseName;
                    gridActiveDBs[rowIndex, 3].Text = oPrefs.HistorianConnectionInfosObj[i].DatabaseType.ToString(SymConverter.Culture);
                    gridActiveDBs[rowIndex, 4].Text = oPrefs.HistorianConnectionInfosObj[i].DBLocation;
                }
            }
            // Read-only is set only after every row is filled, so the listing can be viewed but
            // not edited.
            gridActiveDBs.ReadOnly = true;
        }
        #endregion
    }
}
