/*
 * Provides the wizard's pages. Each page holds a reference to the same XmlDashBoard layout handed
 * in through DashBoardXML, so an edit on one page shows on the next. The welcome page chooses
 * between a new layout and a stored one, and reads the stored names from the database only the
 * first time they are needed. The name-and-grid page writes straight into the layout through data
 * binding, and the preview page rebuilds its content from the layout each time it is asked. The
 * finish page and the opened-dashboard page only display text.
 */
using System;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    /// <summary>
    /// First page of the dashboard wizard: create a new dashboard or open one of the saved ones.
    /// The wizard reads CreateNew and, when it is false, loads DBoardTemplateSetting's layout.
    /// </summary>
    public class DBWelcomeScreenUC : System.Windows.Forms.UserControl
    {
        private RadioButton rbCreateNew;
        private RadioButton rbOpenExisting;
        private ListBox lstDashBoards;
        /// <summary>
        /// Each page starts with its own empty layout until the shared one is handed in through
        /// DashBoardXML.
        /// </summary>
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();
        /// <summary>
        /// Set once the saved dashboards are listed, so switching the radio buttons back and forth
        /// never adds them twice.
        /// </summary>
        private bool _loaded = false;

        public DBWelcomeScreenUC()
        {
            InitializeComponent();
        }

        public DBWelcomeScreenUC(XmlDashBoard xmlDashBoard)
        {
            InitializeComponent();
            this.DashBoardXML = xmlDashBoard;
        }

        private void InitializeComponent()
        {
            this.rbCreateNew = new RadioButton();
            this.rbOpenExisting = new RadioButton();
            this.lstDashBoards = new ListBox();
            this.SuspendLayout();
            this.rbCreateNew.Location = new System.Drawing.Point(20, 20);
            this.rbCreateNew.Size = new System.Drawing.Size(300, 24);
            this.rbCreateNew.Name = "rbCreateNew";
            this.rbCreateNew.Text = "Create a new dashboard";
            this.rbCreateNew.Checked = true;
            this.rbOpenExisting.Location = new System.Drawing.Point(20, 50);
            this.rbOpenExisting.Size = new System.Drawing.Size(300, 24);
            this.rbOpenExisting.Name = "rbOpenExisting";
            this.rbOpenExisting.Text = "Open an existing dashboard";
            this.rbOpenExisting.CheckedChanged += new EventHandler(rbOpenExisting_CheckedChanged);
            this.lstDashBoards.Location = new System.Drawing.Point(40, 80);
            this.lstDashBoards.Size = new System.Drawing.Size(300, 200);
            this.lstDashBoards.Name = "lstDashBoards";
            this.lstDashBoards.DisplayMember = "Name";
            this.lstDashBoards.Enabled = false;
            this.Controls.Add(this.rbCreateNew);
            this.Controls.Add(this.rbOpenExisting);
            this.Controls.Add(this.lstDashBoards);
            this.Name = "DBWelcomeScreenUC";
            this.Size = new System.Drawing.Size(550, 425);
            this.ResumeLayout(false);
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            set { _xmlDashBoard = value; }
        }

        /// <summary>True when a new dashboard is to be made, false when a saved one is opened.</summary>
        public bool CreateNew
        {
            // Returns true when "open" is chosen but nothing is selected. Because of this,
            // DBoardTemplateSetting is never null whenever CreateNew is false.
            get { return rbCreateNew.Checked || lstDashBoards.SelectedItem == null; }
        }

        /// <summary>The saved dashboard chosen in the list, or null.</summary>
        public DashBoardTemplateSetting DBoardTemplateSetting
        {
            get { return lstDashBoards.SelectedItem as DashBoardTemplateSetting; }
        }

        /// <summary>
        /// The saved dashboards are read from the database the first time "open" is chosen.
        /// </summary>
        private void rbOpenExisting_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both checking and unchecking, so the list is enabled or
            // disabled here first, and the early return below handles the uncheck.
            lstDashBoards.Enabled = rbOpenExisting.Checked;
            if (!rbOpenExisting.Checked || _loaded) return;

            // Without the application object nothing is listed and _loaded stays false, so the
            // next switch to "open" tries again.
            BELLATORApp bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            if (bellatorApp == null) return;

            BELLATORDashBoardSettings settings = new BELLATORDashBoardSettings();
            bellatorApp.DBManagerObj.PopulateCollection(settings);
            foreach (BELLATORDashBoardSetting setting in settings)
            {
                // Only ID and Name are copied. The list displays Name through DisplayMember.
                DashBoardTemplateSetting template = new DashBoardTemplateSetting();
                template.ID = setting.ID;
                template.Name = setting.Name;
                lstDashBoards.Items.Add(template);
            }
            _loaded = true;
        }
    }

    /// <summary>
    /// Second page: the dashboard's name and its grid of rows and columns.
    /// </summary>
    public class DBScreen2UC : System.Windows.Forms.UserControl
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblRows;
        private NumericUpDown nudRows;
        private Label lblCols;
        private NumericUpDown nudCols;
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();

        public DBScreen2UC()
        {
            InitializeComponent();
        }

        public DBScreen2UC(XmlDashBoard xmlDashBoard)
        {
            InitializeComponent();
            this.DashBoardXML = xmlDashBoard;
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblRows = new Label();
            this.nudRows = new NumericUpDown();
            this.lblCols = new Label();
            this.nudCols = new NumericUpDown();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(20, 20);
            this.lblName.Size = new System.Drawing.Size(100, 20);
            this.lblName.Text = "Name";
            this.txtName.Location = new System.Drawing.Point(130, 20);
            this.txtName.Size = new System.Drawing.Size(250, 20);
            this.txtName.Name = "txtName";
            this.lblRows.Location = new System.Drawing.Point(20, 55);
            this.lblRows.Size = new System.Drawing.Size(100, 20);
            this.lblRows.Text = "Rows";
            this.nudRows.Location = new System.Drawing.Point(130, 55);
            this.nudRows.Name = "nudRows";
            this.nudRows.Maximum = 10;
            this.lblCols.Location = new System.Drawing.Point(20, 90);
            this.lblCols.Size = new System.Drawing.Size(100, 20);
            this.lblCols.Text = "Columns";
            this.nudCols.Location = new System.Drawing.Point(130, 90);
            this.nudCols.Name = "nudCols";
            this.nudCols.Maximum = 10;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblRows);
            this.Controls.Add(this.nudRows);
            this.Controls.Add(this.lblCols);
            this.Controls.Add(this.nudCols);
            this.Name = "DBScreen2UC";
            this.Size = new System.Drawing.Size(550, 425);
            this.ResumeLayout(false);
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            set { _xmlDashBoard = value; }
        }

        /// <summary>
        /// Binds the name, rows and columns boxes to the current DashBoardXML, so what is typed
        /// goes straight into the layout the wizard saves.
        /// </summary>
        public void BindControls()
        {
            // Existing bindings are cleared first because WinForms throws when a second binding
            // targets the same control property. This lets BindControls run again after
            // DashBoardXML is replaced.
            txtName.DataBindings.Clear();
            nudRows.DataBindings.Clear();
            nudCols.DataBindings.Clear();
            // OnPropertyChanged pushes each keystroke or spin into the layout at once, not when
            // focus leaves. Both spinners accept 0 to 10.
            txtName.DataBindings.Add("Text", _xmlDashBoard, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            nudRows.DataBindings.Add("Value", _xmlDashBoard, "Rows", false, DataSourceUpdateMode.OnPropertyChanged);
            nudCols.DataBindings.Add("Value", _xmlDashBoard, "Cols", false, DataSourceUpdateMode.OnPropertyChanged);
        }
    }

    /// <summary>
    /// Preview page: the dashboard as DashBoardCreatorFactory builds it from DashBoardXML.
    /// </summary>
    public class DBPreviewScreenUC : System.Windows.Forms.UserControl
    {
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();

        public DBPreviewScreenUC()
        {
            this.Name = "DBPreviewScreenUC";
            this.Size = new System.Drawing.Size(550, 425);
        }

        public DBPreviewScreenUC(XmlDashBoard xmlDashBoard) : this()
        {
            this.DashBoardXML = xmlDashBoard;
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            set { _xmlDashBoard = value; }
        }

        /// <summary>Replaces the preview with a dashboard built from the current layout.</summary>
        public void CreateDashBoard()
        {
            // The old preview is removed first, so repeated calls never stack tables on the page.
            this.Controls.Clear();
            TableLayoutPanel table = DashBoardCreatorFactory.CreateDashBoard(_xmlDashBoard);
            // Fill stretches the built table over the whole 550 x 425 page.
            table.Dock = DockStyle.Fill;
            this.Controls.Add(table);
        }
    }

    /// <summary>
    /// Last page: says where the dashboard will be saved; the wizard saves on Finish.
    /// </summary>
    public class DBFinishScreenUC : System.Windows.Forms.UserControl
    {
        private Label lblFinish;
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();

        public DBFinishScreenUC()
        {
            this.lblFinish = new Label();
            this.lblFinish.Location = new System.Drawing.Point(20, 20);
            this.lblFinish.Size = new System.Drawing.Size(500, 60);
            this.lblFinish.Text = "Press Finish to save the dashboard and open it.";
            this.Controls.Add(this.lblFinish);
            this.Name = "DBFinishScreenUC";
            this.Size = new System.Drawing.Size(550, 425);
        }

        public DBFinishScreenUC(XmlDashBoard xmlDashBoard) : this()
        {
            this.DashBoardXML = xmlDashBoard;
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            set { _xmlDashBoard = value; }
        }
    }

    /// <summary>
    /// Page shown for an opened dashboard: its name and grid size as loaded.
    /// </summary>
    public class DBLoadExistingUC : System.Windows.Forms.UserControl
    {
        private Label lblDashBoard;
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();

        public DBLoadExistingUC()
        {
            this.lblDashBoard = new Label();
            this.lblDashBoard.Location = new System.Drawing.Point(20, 20);
            this.lblDashBoard.Size = new System.Drawing.Size(500, 40);
            this.Controls.Add(this.lblDashBoard);
            this.Name = "DBLoadExistingUC";
            this.Size = new System.Drawing.Size(550, 425);
        }

        /// <summary>
        /// Calling this() first creates lblDashBoard before the DashBoardXML setter writes to it.
        /// </summary>
        public DBLoadExistingUC(XmlDashBoard xmlDashBoard) : this()
        {
            this.DashBoardXML = xmlDashBoard;
        }

        public XmlDashBoard DashBoardXML
        {
            get { return _xmlDashBoard; }
            set
            {
                _xmlDashBoard = value;
                // A null layout blanks the label. Otherwise Name Boiler with 3 rows and 2 columns
                // reads "Boiler (3 x 2)".
                lblDashBoard.Text = value == null ? "" : value.Name + " (" + value.Rows + " x " + value.Cols + ")";
            }
        }
    }
}
