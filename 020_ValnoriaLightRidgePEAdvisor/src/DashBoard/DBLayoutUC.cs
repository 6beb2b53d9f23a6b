/*
 * User control for laying out a dashboard: for each cell of the XmlDashBoard grid it adds a row
 * holding a label, a combo box of control type names and a Bind Cell button. The constructor that
 * takes the XML stores the dashboard and builds the rows. It then creates the ModelTree and
 * ControlPropertyForm that every button reuses. CreateLayoutPanel replaces DashBoardXML.Cells with
 * new Cell objects, and each combo box writes the chosen type name into its cell's ControlName
 * through data binding.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    public partial class DBLayoutUC : System.Windows.Forms.UserControl
    {
        private XmlDashBoard _xmlDashBoard = new XmlDashBoard();
        private ModelTree _modelTree;
        private ControlPropertyForm _ctrlPropertyForm;

        public DBLayoutUC()
        {
            InitializeComponent();
        }

        public DBLayoutUC(XmlDashBoard xmlDashBoard)
        {
            InitializeComponent();
            DashBoardXML = xmlDashBoard;
            CreateLayoutPanel();
            _modelTree = new ModelTree();
            _ctrlPropertyForm = new ControlPropertyForm();
        }

        /// <summary> Store the source XML </summary>
        public XmlDashBoard DashBoardXML
        {
            set
            {
                _xmlDashBoard = value;
            }
            get
            {
                return _xmlDashBoard;
            }
        }

        public void CreateLayoutPanel()
        {
            int cols = DashBoardXML.Cols;
            int rows = DashBoardXML.Rows;

            // There is one Cell per grid position, and any cells the dashboard already held are
            // discarded; for 2 rows by 3 columns this gives six cells and six table rows.
            Cell[] cells = new Cell[cols * rows];
            DashBoardXML.Cells = cells;

            tableLayoutPanel.Controls.Clear();
            tableLayoutPanel.RowCount = cols * rows;
            tableLayoutPanel.ColumnCount = 4;

            int count = 0;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {                    
                    Label label = new Label();
                    label.Text = "Cell {" + i + "," + j + "}";
                    ArrayList types = new ArrayList();

                    // Collects the names of the types in the DashBoardControlsLibrary namespace of
                    // that assembly; the assembly is loaded again for each cell.
                    Assembly assembly = Assembly.Load("Valnoria.LightRidge.DashBoardControlsLibrary");
                    Type[] allTypes = assembly.GetTypes();
                    foreach (Type type in allTypes)
                    {
                        if (type.Namespace == "Valnoria.LightRidge.DashBoardControlsLibrary")
                        {
                            types.Add(type.Name);
                        }
                    }

                    ComboBox control = new ComboBox();
                    control.DataSource = types;

                    Button button = new Button();
                    button.Text = "Bind Cell";
                    // The tag is the cell's index in Cells and is read back by the click handlers;
                    // for row i and column j it is i*cols+j, so cell {1,2} in a 3-column grid has
                    // index 5.
                    button.Tag = count;
                    button.Click += new EventHandler(btnBindCell_Click);

                    Cell cell = new Cell();
                    DashBoardXML.Cells[count] = cell;
                    // This binding is how the type name chosen in the combo box reaches the cell's
                    // ControlName.
                    control.DataBindings.Add("Text", cell, "ControlName");

                    tableLayoutPanel.Controls.Add(label, 0, count);
                    tableLayoutPanel.Controls.Add(control, 1, count);
                    tableLayoutPanel.Controls.Add(button, 2, count);

                    count++;
                }
            }
            TableLookAndFeel(rows, cols);            
        }

        /// <summary>
        /// Only styles already in the collections are changed, and CreateLayoutPanel adds none, so
        /// these are the two row styles and three column styles from InitializeComponent. Integer
        /// division gives a height of 33 for 3 rows. Both counts must be non-zero.
        /// </summary>
        private void TableLookAndFeel(int iRows, int iCols)
        {
            // Look and feel settings take place here.
            TableLayoutRowStyleCollection rowStyleColl = tableLayoutPanel.RowStyles;
            int percHeight = (100 / iRows);
            foreach (RowStyle rowStyle in rowStyleColl)
            {
                rowStyle.SizeType = SizeType.AutoSize;
                rowStyle.Height = percHeight;
            }

            TableLayoutColumnStyleCollection colStyleColl = tableLayoutPanel.ColumnStyles;
            int percWidth = (100 / iCols);
            foreach (ColumnStyle colStyle in colStyleColl)
            {
                colStyle.SizeType = SizeType.AutoSize;
                colStyle.Width = percWidth;
            }
        }

        private void btnBindCell_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;

            int count = (int)button.Tag;
            _modelTree.CellControl = DashBoardXML.Cells[count];
            _modelTree.ShowDialog();
        }

        private void btnPropertyGrid_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;

            int count = (int)button.Tag;
            _ctrlPropertyForm.CellControl = DashBoardXML.Cells[count];
            _ctrlPropertyForm.BindControl();
            _ctrlPropertyForm.ShowDialog();
        }
    }
}
