/*
 * Builds a dashboard from an XmlDashBoard as a TableLayoutPanel that fills the form, and lets the
 * user edit one cell through a context menu. The constructor creates a reusable
 * ControlPropertyForm and then calls CreateDashBoard, which gets the panel from
 * DashBoardCreatorFactory. The selected control is shared through
 * DashBoardCreatorFactory.SelectedCtrl, which this form only reads and clears. Popup reads it to
 * offer "Show Properties"; the click maps the control's row and column to a dashboard cell, binds
 * the property form and shows it modally. The ControlPropertiesChanged event then resizes that row
 * and column. The container-interface members answer false to every Supports query, and the
 * command methods throw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.Utils;

using Valnoria.LightRidge.DashBoardControlsLibrary.Controls;
using Valnoria.LightRidge.DashBoardControlsLibrary;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
	/// <summary>
	/// Summary description for DashBoardForm.
	/// </summary>
    public class DashBoardForm : System.Windows.Forms.Form,
        ILRRUIContainer
	{
        /// <summary>Instance of ControlPropertyForm</summary>
        private ControlPropertyForm _ctrlPropertyForm;

        /// <summary>TableLayoutPanel</summary>
        private TableLayoutPanel _tableLayoutPanel;
       

        /// <summary>XmlDashBoard instance</summary>
        private XmlDashBoard _dashBoardXML;
        
		#region Windows Forms designer generated variables

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing fields for ParentTabControl and ParentTabPage; nothing else in the form reads
        /// them.
        /// </summary>
        private TabControl _parentTabControl;
        private TabPage _parentTabPage;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor to create the instance.
		/// </summary>
		public DashBoardForm()
		{
			// This constructor leaves _dashBoardXML, _ctrlPropertyForm and _tableLayoutPanel null,
			// while the Show Properties path reads all three.
			InitializeComponent();
            
		}


        // <summary>Constructor to create instance of Class DashBoardForm</summary>
        // <paramname="dashBoardXML">XmlDashBoard instance</param>
        public DashBoardForm(XmlDashBoard dashBoardXML)
        {
            InitializeComponent();
            _dashBoardXML = dashBoardXML;
            // One property form is created per dashboard form and reused for every dialog, so its
            // handler is attached once here, before any dialog can be shown.
            _ctrlPropertyForm = new ControlPropertyForm();
            _ctrlPropertyForm.ControlPropertiesChanged += new ControlPropertyForm.ControlPropertiesDel(_ctrlPropertyForm_ControlPropertiesChanged);

            // Runs before CreateDashBoard, so the table panel is not yet among the form's controls
            // at this point.
            InternationalizationUtils.GetControlText(this, null);
            CreateDashBoard(dashBoardXML);
        }

        //pass the DashBoardSheet and create TableLayoutPanel with datagrids      
        public void CreateDashBoard(XmlDashBoard dashBoardXML)
        {
            // Each call adds another panel to the form and replaces _tableLayoutPanel; the Show
            // Properties and resize handlers use only the latest one.
            _tableLayoutPanel = DashBoardCreatorFactory.CreateDashBoard(dashBoardXML);
            this.Controls.Add(_tableLayoutPanel);
            _tableLayoutPanel.Dock = DockStyle.Fill;

            // For Popup to show the properties screen            
            ContextMenu ctxMenu = new ContextMenu();
            // The menu starts with no items; contMenu_Popup fills it each time it opens.
            _tableLayoutPanel.ContextMenu = ctxMenu;            
            ctxMenu.Popup += new EventHandler(contMenu_Popup);
        }

        /// <summary>
        /// Builds the menu at open time, so it reflects whichever control is selected at that
        /// moment.
        /// </summary>
        private void contMenu_Popup(object sender, EventArgs e)
        {
            Control control = DashBoardCreatorFactory.SelectedCtrl;
            if (control != null)
            {
                ContextMenu cm = sender as ContextMenu;
                // Clearing first keeps repeated openings from stacking duplicate items; when
                // nothing is selected the menu is left as it was, and a stale item's click then
                // does nothing because ShowProperties_Click checks the selection again.
                cm.MenuItems.Clear();
                MenuItem mitem = new MenuItem("Show Properties", new System.EventHandler(ShowProperties_Click));
                cm.MenuItems.Add(mitem);
            }
        }

        private void ShowProperties_Click(object sender, EventArgs e)
        {
            Control control = DashBoardCreatorFactory.SelectedCtrl;
            if (control != null)
            {
                // The cell entry is looked up in row order, for example row 1 and column 2 of a
                // three-column table give Cells[5].
                int row = _tableLayoutPanel.GetRow(control);
                int col = _tableLayoutPanel.GetColumn(control);   
                // The dashboard's Cells must be stored row by row with the table's column count
                // per row, or a different cell entry is bound to the dialog.
                _ctrlPropertyForm.CellControl = _dashBoardXML.Cells[row * _tableLayoutPanel.ColumnCount + col];
                _ctrlPropertyForm.IDashBoardCtrl = control as IDashBoardControl;
                // Both CellControl and IDashBoardCtrl are set before BindControl, and ShowDialog
                // blocks until the user closes the dialog.
                _ctrlPropertyForm.BindControl();
                _ctrlPropertyForm.ShowDialog();
            }
        }

        /// <summary>
        /// Raised by the property form; applies its height and width to the selected control's row
        /// and column styles.
        /// </summary>
        private void _ctrlPropertyForm_ControlPropertiesChanged(object sender, ControlPropertiesEventArgs e)
        {
            
            Control control = DashBoardCreatorFactory.SelectedCtrl;
            ControlProperties contProp = e.CtrlProperties;

            float FormHeight = contProp.Height;
            float FormWidth = contProp.Width;

            
            // A zero in either dimension skips the resize, but the selection is still cleared
            // below.
            if (FormHeight != 0 && FormWidth != 0)
            {
                int row = _tableLayoutPanel.GetRow(control);
                int col = _tableLayoutPanel.GetColumn(control);        
                
                // RowStyles and ColumnStyles need entries at the control's row and column,
                // otherwise the indexer throws; how Height and Width are read depends on each
                // style's SizeType.
                RowStyle rs = _tableLayoutPanel.RowStyles[row];
                rs.Height = FormHeight;
                ColumnStyle cs = _tableLayoutPanel.ColumnStyles[col];
                cs.Width = FormWidth;
            }

            // Clearing the selection means the next popup adds no item and ShowProperties_Click
            // does nothing until a control is selected again.
            DashBoardCreatorFactory.SelectedCtrl = null;
            
        }
            

        // <summary>Method to play with Look and Feel of TableLayoutPanel </summary>
        // <paramname="tableLayoutPanel">TableLayoutPanel</param>
        // <paramname="iRows">rows</param>
        // <paramname="iCols">Cols</param>
        private void TableLookAndFeel(TableLayoutPanel tableLayoutPanel, int iRows, int iCols)
        {
            TableLayoutRowStyleCollection rPanels = tableLayoutPanel.RowStyles;
            // Integer division gives each row an equal share, for example 100 / 3 = 33; an iRows
            // or iCols of 0 throws DivideByZeroException.
            int rowSize = 100 / iRows;

            foreach (RowStyle rowPanel in rPanels)
            {
                // With SizeType.AutoSize the layout sizes rows and columns to their contents, so
                // the stored height and width take effect only if the SizeType changes later.
                rowPanel.SizeType = SizeType.AutoSize;
                rowPanel.Height = rowSize;
            }

            TableLayoutColumnStyleCollection cPanels = tableLayoutPanel.ColumnStyles;
             int colSize  = 100/iCols;

            foreach (ColumnStyle colPanel in cPanels)
            {
                colPanel.SizeType = SizeType.AutoSize;
                colPanel.Width = colSize;
            }

        }
		#endregion 

        /// <summary>
        /// Dispose off the objects.
        /// </summary>
        /// <param name="disposing">Boolean flag which indicates disposal</param>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the base call handles the rest of the
            // form.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Code generated by the Windows Forms Designer. 
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashBoardForm));
            this.SuspendLayout();
            // 
            // DashBoardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DashBoardForm";
            this.Text = "DashBoardForm";
            this.ResumeLayout(false);
        }
        #endregion
     
        //Functional Capabilities
        public void ArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Copy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyMasterProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Delete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DownLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Export()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void InsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LeftLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void OpenView()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        

        public void PageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>Accessor method for the parent tabControl of the container control.</summary>
        public System.Windows.Forms.TabControl ParentTabControl { get { return _parentTabControl; } set { _parentTabControl = value; } }

        /// <summary>Accessor method for the parent tabPage of the container control.</summary>
        public System.Windows.Forms.TabPage ParentTabPage { get { return _parentTabPage; } set { _parentTabPage = value; } }
 
        public void Paste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Always false, so no dirty check applies to this container.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return false; }
        }

        public void Print()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PrintPreview()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightColMovement()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RightLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Save()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowComponentList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ShowPropertyList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Each Supports method returns false, and the matching command method throws when called.
        /// </summary>
        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return false;
        }

        public bool SupportsClearSort()
        {
            return false;
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

        public bool SupportsCopy()
        {
            return false;
        }


        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsExport()
        {
            return false;
        }

        public bool SupportsImportToExcel()
        {
            return false;
        }

        public bool SupportsInsertNewRows()
        {
            return false;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }

        public bool SupportsPageSetup()
        {
            return false;
        }

        public bool SupportsPaste()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return false;
        }

        public bool SupportsRefresh()
        {
            return false;
        }

        public bool SupportsResultsFilter()
        {
            return false;
        }

        public bool SupportsSave()
        {
            return false;
        }

        public bool SupportsSelectionPaste()
        {
            return false;
        }

        public bool SupportsUndo()
        {
            return false;
        }

        public void TransposeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Undo()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }
   }
}
