/*
 * Provides one row of trend series settings: a series style list, a symbol shape list, a log check
 * box, two color pickers and a unit combo box whose items are filled elsewhere. The constructor
 * fills the two lists from the chart library's enums and translates the button captions, and a
 * resize handler spreads the child controls evenly across the row's width. The chosen colors are
 * kept as the BackColor of the public color labels, which a caller reads along with the public
 * combo boxes and check box. The container interface is implemented only as a set of do-nothing
 * actions that report no support.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Chart;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    public partial class UserControlTrendTemplateRowsWithUOM : UserControl, ILRRUIContainer
    {
        public UserControlTrendTemplateRowsWithUOM()
        {
            InitializeComponent();
            string[] seriesType = Enum.GetNames(typeof(ChartSeriesType));
            ArrayList seriesTypesList = new ArrayList();
           
            // The loop stops one short of the array length, so the last enum name is never
            // offered; with N names the list starts with N-1 entries before the four removals
            // below.
            for (int i = 0; i < seriesType.Length - 1; i++)
            {
                        seriesTypesList.Add(seriesType[i]);
            }
            // Remove drops the first matching string and does nothing if the name is absent, so
            // these lines cannot fail if a name is missing.
            seriesTypesList.Remove("Spline");
            seriesTypesList.Remove("RotatedSpline");
            seriesTypesList.Remove("Bar");
            seriesTypesList.Remove("SplineArea");
            comboBoxSeriesStyle.DataSource = seriesTypesList;

            string[] symbolShape = Enum.GetNames(typeof(ChartSymbolShape));
            string[] symbolShapeNames = new string[symbolShape.Length - 1];
            // Starting at index 1 skips the first enum name, so the array is exactly one shorter
            // than the enum's name list and has no gaps.
            for (int i = 1; i < symbolShape.Length; i++)
            {
                    symbolShapeNames[i - 1] = symbolShape[i];
            }
            comboBoxSymbolShape.DataSource = symbolShapeNames;
            // The caption set in the designer is passed as the lookup key and replaced with the
            // returned header string.
            buttonSeriesColor.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonSeriesColor.Text);
            buttonSymbolColor.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(buttonSymbolColor.Text);

            // The handler is attached after InitializeComponent, so the designer's initial Size
            // does not trigger it during construction.
            this.Resize +=new EventHandler(UserControlTrendTemplateRows_Resize);

        }

         private void UserControlTrendTemplateRows_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Controls are walked from the last index to the first, which is reverse Add order, so
        /// labelID goes leftmost and comboBoxUOM rightmost; only X changes and each Y is kept. At
        /// the designer width 884 with 7 controls the slot is 126 (integer division), giving
        /// labelID 63, checkBoxLog 126, series style 252, symbol shape 378, symbol color 504,
        /// series color 630 and UOM 756.
        /// </summary>
        private void UserControlTrendTemplateRows_Resize(object sender, EventArgs e)
        {
            int noOfControls = this.Controls.Count;
            int singleControlWidth = this.Width / noOfControls;
            for (int i = 0; i < noOfControls; i++)
            {
                if (i == 0)
                {
                    // The first control gets half a slot instead of zero, leaving a left margin.
                    this.Controls[noOfControls - i - 1].Location = new System.Drawing.Point(singleControlWidth / 2, this.Controls[noOfControls - i - 1].Location.Y);
                }
                else
                {
                    this.Controls[noOfControls - i - 1].Location = new System.Drawing.Point(i * singleControlWidth, this.Controls[noOfControls - i - 1].Location.Y);
                }
                
            }
        }

        /// <summary>
        /// Both color buttons share colorDialog1, so the dialog opens on whichever color was last
        /// picked by either button; Cancel leaves the label unchanged.
        /// </summary>
        private void buttonSymbolColor_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                labelSymbolColor.BackColor = colorDialog1.Color;
        }

        private void buttonSeriesColor_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                labelSeriesColor.BackColor = colorDialog1.Color;
        }

        #region ILRRUIContainer Members
        /// <summary>
        /// Every action in this region does nothing and every Supports method returns false, so a
        /// host that checks Supports first never calls the empty actions.
        /// </summary>
        public void ArrangeColumns()
        {
           
        }

        public void ClearFilter()
        {
          
        }

        public void ClearSort()
        {
           
        }

        public void Copy()
        {
          
        }

        public void CopyMasterProperties()
        {
           
        }

        public void CopyUOMTypes()
        {
            
        }

        public void Delete()
        {
           
        }

        public void DownLevel()
        {
           
        }

        public void Export()
        {
            
        }

        public void ImportToExcel()
        {
           
        }

        public void InsertNewRows()
        {
            
        }

        public void LeftColMovement()
        {
        }

        public void LeftLevel()
        {            
        }

        public void OpenCompositeView()
        {          
        }

        public void OpenQuery()
        {           
        }

        public void OpenView()
        {          
        }

        public void PageSetup()
        {  
        }

        public TabControl ParentTabControl
        {
            get
            {               
                // The getter always returns null and the setter discards the value, so the row
                // never reports a parent tab control.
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

        public void Paste()
        {          
        }

        public bool PerformDirtyChk
        {
            // Always true, the one member here that does not report "no support".
            get { return true; }
        }

        public void Print()
        {          
        }

        public void PrintPreview()
        {         
        }

        public void RightColMovement()
        {            
        }

        public void RightLevel()
        {            
        }

        public void Save()
        {
        }

        public void SelectionPaste()
        {           
        }

        public void ShowComponentList()
        {            
        }

        public void ShowPropertyList()
        {            
        }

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
           
        }

        public void Undo()
        {
            
        }

        public void UpLevel()
        {      
        }

        #endregion
    }
}
