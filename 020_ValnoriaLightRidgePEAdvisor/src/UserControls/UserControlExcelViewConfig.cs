/*
 * Lets the user pick a stored Excel view from a combo bound to the model's chart list, or pick its
 * "0" entry to make a new one, and then edit it in one of three config panels. The three option
 * buttons decide which panel sits in panelUCContainer: the designer's chart config, or one of two
 * config controls held in fields and swapped in by the CheckedChanged handlers. Selecting a stored
 * chart locks the option buttons to its kind and fills its panel. Save either adds a new view
 * through the shown panel or updates the selected one, then commits the model's changed charts and
 * views. Delete removes the view's menu item, drops both objects from the model and commits their
 * deletion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.Globals;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
    public partial class UserControlExcelViewConfig : UserControl, ILRRUIContainer
    {
        /// <summary>
        /// Read from the AppDomain in the constructor and null when that slot holds no BELLATORApp.
        /// Delete and Save use its MainFrame for menu items and its DBManagerObj for commits.
        /// </summary>
        BELLATORApp _app = null;
        /// <summary>
        /// Created here rather than by the designer, so it lives on while it is out of the panel.
        /// It is added to panelUCContainer when Chart Sheet is checked.
        /// </summary>
        UserControlChartSheetsConfig _userControlCharSheetsConfig1 = new UserControlChartSheetsConfig();
        /// <summary>
        /// Held the same way as the chart sheet config; it is shown when Named Range is checked.
        /// </summary>
        UserControlExcelNamedRangeConfig _userControlExcelNamedRangeConfig1 = new UserControlExcelNamedRangeConfig();
        
        /// <summary>
        /// Order matters. The chart list is sorted and bound before the selection handler is
        /// attached, so the combo settles on its first selection without running the handler. That
        /// leaves the designer's state: Chart checked, the chart config shown and all option
        /// buttons enabled.
        /// </summary>
        public UserControlExcelViewConfig()
        {
            InitializeComponent();
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // The text lookup runs separately on the two field-held panels, because they are not
            // in this control's tree at this point.
            InternationalizationUtils.GetControlText(this, null);
            InternationalizationUtils.GetControlText(_userControlCharSheetsConfig1, null);
            InternationalizationUtils.GetControlText(_userControlExcelNamedRangeConfig1, null);

            // Sorts the shared chart collection by its ID column before binding, so the combo
            // lists the charts in that order. Anything else reading ExcelCharts sees the same
            // order.
            BELLATORModel.ChildModel.ExcelCharts.SortColumn = "ID";
            BELLATORModel.ChildModel.ExcelCharts.Sort();
            BindCombo();
            // The first selection never passes through the handler, so Delete is turned off here.
            // It turns on only when an entry other than "0" is selected.
            buttonDelete.Enabled = false;
            comboBoxExcelViews.SelectedIndexChanged +=new EventHandler(comboBoxExcelViews_SelectedIndexChanged);

        }

        /// <summary>
        /// Each combo item is a BELLATORChart from the model collection itself. The handlers cast
        /// SelectedItem back to that type, and Save and Delete refresh this binding's
        /// CurrencyManager after the list changes.
        /// </summary>
        private void BindCombo()
        {
            comboBoxExcelViews.DataSource = BELLATORModel.ChildModel.ExcelCharts;
            comboBoxExcelViews.DisplayMember = "DisplayName";
            comboBoxExcelViews.ValueMember = "ID";
        }

        /// <summary>
        /// The "0" entry stands for a new view: all three panels are reset and the option buttons
        /// unlocked so the user can choose a kind. Any other entry is a stored view: Delete is
        /// enabled, the buttons are locked, and its data fills the panel for its kind. Checking a
        /// button here runs that button's CheckedChanged handler, which puts the panel in the
        /// container.
        /// </summary>
        private void comboBoxExcelViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            BELLATORChart objBELLATORChart = comboBoxExcelViews.SelectedItem as BELLATORChart;
            
            if (objBELLATORChart.ID == "0")
            {
                buttonDelete.Enabled=false;
                userControlChartsConfig1.Reset();
                _userControlCharSheetsConfig1.Reset();
                _userControlExcelNamedRangeConfig1.Reset();
                radioButtonChart.Enabled = true;
                radioButtonChartSheet.Enabled = true;
                radioButtonNameRange.Enabled = true;                
            }
            else
            {
                buttonDelete.Enabled = true;
                radioButtonChart.Enabled = false;
                radioButtonChartSheet.Enabled = false;
                radioButtonNameRange.Enabled = false;

                // ChartData with a blank or whitespace SheetName uses the chart sheet panel, and
                // with a sheet name it uses the chart panel. For example, "  " trims to empty and
                // picks Chart Sheet, while "Sheet1" picks Chart. Any other DataType leaves the
                // panel and the checked button as they were.
                if (objBELLATORChart.DataType == "ChartData")
                {
                    if (objBELLATORChart.SheetName == null || objBELLATORChart.SheetName.Trim() == string.Empty)
                    {
                        _userControlCharSheetsConfig1.PopulateChart(objBELLATORChart);
                        radioButtonChartSheet.Checked = true;
                    }
                    else
                    {
                        userControlChartsConfig1.PopulateChart(objBELLATORChart);
                        radioButtonChart.Checked = true;
                    }
                }
                else if (objBELLATORChart.DataType == "TabularData")
                {
                    // TabularData is edited through the named range panel.
                    _userControlExcelNamedRangeConfig1.PopulateChart(objBELLATORChart);
                    radioButtonNameRange.Checked = true;
                }
            }
        }

        /// <summary>
        /// Each handler acts only when its own button becomes checked, so the calls for buttons
        /// turning unchecked do nothing. Clearing the panel only detaches the previous config,
        /// which its field still holds, so the values entered in it survive a switch back.
        /// </summary>
        private void radioButtonChart_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonChart.Checked)
            {
                radioButtonChartSheet.Checked = false;
                radioButtonNameRange.Checked = false;
                panelUCContainer.Controls.Clear();
                userControlChartsConfig1.Dock = DockStyle.Top;
                panelUCContainer.Controls.Add(userControlChartsConfig1);
            }
        }

        /// <summary>
        /// Swaps the chart sheet config into the panel in the same way.
        /// </summary>
        private void radioButtonChartSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonChartSheet.Checked)
            {
                radioButtonChart.Checked = false;
                radioButtonNameRange.Checked = false;
                panelUCContainer.Controls.Clear();
                _userControlCharSheetsConfig1.Dock = DockStyle.Top;
                panelUCContainer.Controls.Add(_userControlCharSheetsConfig1);
            }
        }

        /// <summary>
        /// Swaps the named range config into the panel.
        /// </summary>
        private void radioButtonNameRange_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNameRange.Checked)
            {
                radioButtonChartSheet.Checked = false;
                radioButtonChart.Checked = false;
                panelUCContainer.Controls.Clear();
                userControlChartsConfig1.Dock = DockStyle.Top;
                panelUCContainer.Controls.Add(_userControlExcelNamedRangeConfig1);
            }
        }

        /// <summary>
        /// After a Yes, finds the excel view whose view ID matches the selected chart's ID. It then
        /// removes that view's menu item (the chart menu for ChartData, the misc menu for
        /// TabularData), drops both objects from the model lists, marks them for deletion and
        /// commits each one. The binding is refreshed straight after the removal, so the combo
        /// stops listing the chart before the commits run.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (BELLATORMessagBox.ShowMessage(this, "SID_EXCEL_VIEW_DELETE_CONFIRM", "SID_WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                BELLATORChart objBELLATORChart = comboBoxExcelViews.SelectedItem as BELLATORChart;
                BELLATORExcelView objBELLATORExcelView = BELLATORModel.ChildModel.ExcelViews.GetExcelViewFromViewID(objBELLATORChart.ID);

                if (objBELLATORChart.DataType == "ChartData")
                {
                    _app.MainFrame.RemoveChartMenuItem(objBELLATORExcelView.ID);
                }
                else if (objBELLATORChart.DataType == "TabularData")
                {
                    _app.MainFrame.RemoveMiscMenuItem(objBELLATORExcelView.ID);

                }

                BELLATORModel.ChildModel.ExcelViews.Remove(objBELLATORExcelView);
                BELLATORModel.ChildModel.ExcelCharts.Remove(objBELLATORChart);
                ((CurrencyManager)comboBoxExcelViews.BindingContext[comboBoxExcelViews.DataSource]).Refresh();
                
                // The delete state is set after the objects have left the collections. Each object
                // is committed by itself through CommitObject, not through the GetChanges sets
                // that Save uses.
                objBELLATORChart.ObjectState=DBOperation.Delete;
                objBELLATORExcelView.ObjectState=DBOperation.Delete;

                _app.DBManagerObj.CommitObject(objBELLATORChart);
                _app.DBManagerObj.CommitObject(objBELLATORExcelView);

                // The refresh moves the selection to another entry. The handler is called directly
                // so Delete, the option buttons and the panel follow that entry whether or not the
                // refresh raised SelectedIndexChanged. The handler never reads its sender.
                objBELLATORChart = comboBoxExcelViews.SelectedItem as BELLATORChart; 
                comboBoxExcelViews_SelectedIndexChanged(objBELLATORChart, new EventArgs());
            }
        }

        #region ILRRUIContainer Members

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

        public TabControl ParentTabControl
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public TabPage ParentTabPage
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void Paste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool PerformDirtyChk
        {
            get { throw new Exception("The method or operation is not implemented."); }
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

        /// <summary>
        /// Adds or updates, then commits. For the "0" entry, the checked button picks which panel
        /// builds the new chart and which menu gets an item: Chart and Chart Sheet both go to the
        /// chart menu, and Named Range goes to the misc menu. For a stored entry, the panel of the
        /// locked, checked button writes its values back into the selected chart.
        /// </summary>
        public void Save()
        {
            try
            {
                BELLATORChart objBELLATORChart = comboBoxExcelViews.SelectedItem as BELLATORChart;
                if (objBELLATORChart.ID == "0")
                {
                    // The page only looked at, with no display name typed in the shown panel,
                    // has no new view to add (the "0" entry's own name is the empty one).
                    if (panelUCContainer.Controls[0].Controls["textBoxDisplayName"].Text == "")
                        return;
                    if (radioButtonChart.Checked)
                    {
                        objBELLATORChart = userControlChartsConfig1.AddNewExcelView();
                        _app.MainFrame.AddChartMenuItem(objBELLATORChart);
                    }
                    else if (radioButtonChartSheet.Checked)
                    {
                        objBELLATORChart = _userControlCharSheetsConfig1.AddNewExcelView();
                        _app.MainFrame.AddChartMenuItem(objBELLATORChart);
                    }
                    else if (radioButtonNameRange.Checked)
                    {
                        objBELLATORChart = _userControlExcelNamedRangeConfig1.AddNewExcelView();
                        _app.MainFrame.AddMiscMenuItem(objBELLATORChart);
                    }
                    // The list is not told of the added chart, so the combo's binding re-reads it.
                    // Selecting the new chart runs the selection handler. That enables Delete and
                    // locks the type buttons for the view just made.
                    ((CurrencyManager)comboBoxExcelViews.BindingContext[comboBoxExcelViews.DataSource]).Refresh();
                    comboBoxExcelViews.SelectedItem = objBELLATORChart;
                }
                else
                {
                    // The option buttons were set to the chart's kind when it was selected and
                    // then locked, so the checked one names the panel that was filled from this
                    // chart.
                    if (radioButtonChart.Checked)
                    {
                        userControlChartsConfig1.UpdateChartObject(objBELLATORChart);
                    }
                    else if (radioButtonChartSheet.Checked)
                    {
                        _userControlCharSheetsConfig1.UpdateChartObject(objBELLATORChart);
                    }
                    else if (radioButtonNameRange.Checked)
                    {
                        _userControlExcelNamedRangeConfig1.UpdateChartObject(objBELLATORChart);
                    }
                }
                // Collects only the changed charts and views. A commit is made for a set only when
                // it is not empty, and both lists are refreshed either way.
                BELLATORCharts bellatorExistingChartsColl = BELLATORModel.ChildModel.ExcelCharts.GetChanges();
                BELLATORExcelViews bellatorExistingExcelViewsColl = BELLATORModel.ChildModel.ExcelViews.GetChanges();
                
                if (bellatorExistingChartsColl.Count > 0)
                {
                    _app.DBManagerObj.CommitCollection(bellatorExistingChartsColl);
                }
                if (bellatorExistingExcelViewsColl.Count > 0)
                {
                    _app.DBManagerObj.CommitCollection(bellatorExistingExcelViewsColl);
                }
                BELLATORModel.ChildModel.ExcelCharts.RefreshCollection();
                BELLATORModel.ChildModel.ExcelViews.RefreshCollection();
            }
            catch (System.Data.DuplicateNameException ex)
            {
                // Only a DuplicateNameException becomes an error box here, and it skips the
                // commits and refreshes still ahead. Any other exception goes on to the caller.
                MessageBox.Show(this, ex.Message, Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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

        public bool SupportsArrangeColumns()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsClearFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsClearSort()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCompositeView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCopy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsCopyUOMTypes()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsDelete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsExport()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsImportToExcel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsInsertNewRows()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsLevel()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsMasterPropertiesCopy()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPageSetup()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsPrint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsRefresh()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsResultsFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Answers true, so the host can offer Save for this page.
        /// </summary>
        public bool SupportsSave()
        {
            return true;
        }

        public bool SupportsSelectionPaste()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SupportsUndo()
        {
            throw new Exception("The method or operation is not implemented.");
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

        #endregion
    }
}
