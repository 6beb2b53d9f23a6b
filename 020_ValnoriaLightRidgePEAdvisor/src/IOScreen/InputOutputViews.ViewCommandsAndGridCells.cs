/*
 * Draws and saves the check box columns of two grouping grids and answers the screen's command
 * calls. In the site-specific grid, each row's box reads and writes
 * siteSpecificPropsCheckBoxValue, keyed by the row record's ComponentID. The aggregates grid
 * shares one aggrCheckBoxValue across all its rows, and an edit pushes that value into every
 * aggregate. Command methods forward column moves, unit set changes and the recording trending
 * flag to iGridView when it is set. Capability methods return fixed answers, and SetPanel stacks
 * panels with splitters inside pnlGridContainer.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using System.Collections;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Summary description for InputOutputViews.
	/// </summary>
	public partial class InputOutputViews : System.Windows.Forms.Form,ILRRUIContainer,ILRRUISpecificContainer
	{
		#region INTERNAL MEMBERS DECLARATION
		/// <summary>
		/// These static fields are shared by every instance of the form, not held per window.
		/// </summary>
		public static DateTime startDateTime = new DateTime();

		public static DateTime endDateTime = new DateTime();

		public static string sRunEndTime="";

		public static string sRunStartTime="";

		#endregion

		#region OTHER MEMBERS DECLARATION
		/// <summary>
		/// Property value changed
		/// </summary>
		public static bool BPropertyValChanged = false;
		#endregion
		
		private void gridSiteSpecificProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			// Fills the row1 and col1 fields with the "IsSelected" column position on every style
			// query. The check box goes in the next column (col1+1), and only in data cells.
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row1,out col1);
			if(e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Cell&&e.TableCellIdentity.ColIndex==col1+1)
			{
				e.Style.CellType="CheckBox";
				e.Style.ReadOnly=false;
				e.Style.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
				bool chkBoxVal = false;
				// The displayed element at the cell's row is taken as the record behind the cell. If that
				// element carries no BELLATORSiteComponentProperty, the box shows unchecked.
				int recordRow=e.TableCellIdentity.RowIndex;
				BELLATORSiteComponentProperty _bellatorSiteCompprop=e.TableCellIdentity.Table.DisplayElements[recordRow].GetData() as BELLATORSiteComponentProperty;
				if(_bellatorSiteCompprop != null)
				{
					string indexKey= _bellatorSiteCompprop.ComponentID;
					if(siteSpecificPropsCheckBoxValue.ContainsKey(indexKey))
					{
						// SaveCellText only ever stores bool values, so this unboxing cast holds.
						// A ComponentID that has no entry leaves the box unchecked.
						chkBoxVal=(bool)siteSpecificPropsCheckBoxValue[indexKey];
					}
				}
				e.Style.CellValue=chkBoxVal;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled=true;
			}
			// Handled is set for every queried cell, not just the check box column.
			e.Handled=true;
		}
		private void gridSiteSpecificProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo _cellStyleInfo=((Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style);
			if (_cellStyleInfo.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Cell&&e.Style.CellType == "CheckBox")
			{
				int recordRow=_cellStyleInfo.TableCellIdentity.RowIndex;
				BELLATORSiteComponentProperty _bellatorSiteCompprop=_cellStyleInfo.TableCellIdentity.Table.DisplayElements[recordRow].GetData() as BELLATORSiteComponentProperty;
				// bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces;
				// any other text throws FormatException. The parse runs before the record check.
				bool chkBoxState=bool.Parse(e.Text);
				if(_bellatorSiteCompprop != null)
				{
					string indexKey= _bellatorSiteCompprop.ComponentID;
					// This is an add-or-update: the first edit for a ComponentID adds the key, and
					// later edits overwrite it.
					if(!siteSpecificPropsCheckBoxValue.ContainsKey(indexKey))
						siteSpecificPropsCheckBoxValue.Add(indexKey,chkBoxState);
					else
					{
						siteSpecificPropsCheckBoxValue[indexKey]=chkBoxState;
					}
					// Runs only when the row resolves to a BELLATORSiteComponentProperty, after
					// the dictionary already holds the new state.
					CheckUncheckSiteSpecificProperties(chkBoxState,indexKey);
				}
				// The edited value is written back to the cell even when no record was found, so
				// the box still shows the click.
				e.Style.CellValue=chkBoxState;
				e.Handled=true;
			}
		}
		private void gridAggregates_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{

			// Fills the aggrRow and aggrCol fields; the check box sits one column to the right of
			// "IsSelected".
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out aggrRow,out aggrCol);
			if(e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Cell
				&& ((GridStyleInfoIdentity)e.TableCellIdentity).ColIndex == aggrCol+1)
			{
				e.Style.CellType="CheckBox";
				e.Style.ReadOnly=false;
				e.Style.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
				// Every check box cell shows the single shared aggrCheckBoxValue, so all rows
				// always display the same state.
				e.Style.CellValue=aggrCheckBoxValue;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled=true;
			}
			e.Handled=true;
		}
		/// <summary>
		/// Any check box edit sets IsSelected on every BELLATORAggregate in _bellatorGridAggregates to the
		/// same value. It then refreshes the grid and calls gridPlantItems_ValueChanged so
		/// dependent views follow.
		/// </summary>
		private void gridAggregates_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo _cellStyleInfo=((Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style);
			if (_cellStyleInfo.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.Cell &&
				e.Style.CellType == "CheckBox")
			{
				aggrCheckBoxValue=bool.Parse(e.Text);
				// Items that are not BELLATORAggregate are skipped, and their selection is left as
				// it was.
				foreach(object aggr in _bellatorGridAggregates)
				{
					BELLATORAggregate _bellatorAggregate=aggr as BELLATORAggregate;
					if(_bellatorAggregate != null)
						_bellatorAggregate.IsSelected=aggrCheckBoxValue;
				}
				gridAggregates.Refresh();
				
				// Runs after the refresh, so dependent views see the updated IsSelected values.
				gridPlantItems_ValueChanged();
				e.Handled=true;
			}
			else if(!bool.Parse(e.Text))
			{
				// Text from a cell that is not a check box also clears the shared value when it
				// parses to false; here e.Handled stays false.
				aggrCheckBoxValue = false;
				gridAggregates.Refresh();
			}
		}

		private void InputOutputViews_Closed(object sender, System.EventArgs e)
		{
			// Closing the form switches the UI manager's data dirty check back on.
			_bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck=true;
		}
		private void SetPanel(ArrayList pnlCollection)
		{
			
			// Integer division splits the container height evenly. For example, 500 pixels and 3
			// panels gives 166 each, leaving 2 pixels over. An empty collection throws
			// DivideByZeroException.
			int height=pnlGridContainer.Height/pnlCollection.Count;
			int pnlPosition=0;
			// Panels are added from the last index down, with a splitter after each one except the
			// final one. Three panels yield panel2, splitter, panel1, splitter, panel0, with two
			// splitters counted by pnlPosition.
			for(int index=pnlCollection.Count-1;index>=0;index--)
			{
				// An item that is not a Panel becomes null, and the Height assignment then throws.
				Panel _v_gridPnl=pnlCollection[index] as Panel;
				_v_gridPnl.Height=height;
				pnlGridContainer.Controls.Add(_v_gridPnl);
				if(pnlPosition<pnlCollection.Count-1)
				{
					Splitter _x_vSplitter=new Splitter();
					_x_vSplitter.Dock=DockStyle.Top;
					pnlGridContainer.Controls.Add(_x_vSplitter);
					pnlPosition++;
				}
			}


            // If the container started empty, Controls[0] is the panel from the last index, and it
            // takes the remaining space.
            if (pnlGridContainer.Controls.Count > 0)
			    pnlGridContainer.Controls[0].Dock=DockStyle.Fill;
        
		}
		private void pnlGridContainer_Click(object sender, System.EventArgs e)
		{
			if(dockingManager1!=null)
			{
				// Clicking the grid area closes any docked window that is currently slid out from
				// auto-hide.
				dockingManager1.HideAutoHiddenControl();
			}
		}

		
        public void LeftColMovement()
        {
            // With no active grid view, the column move is a no-op.
            if (iGridView != null)
                iGridView.LeftColMovement();
        }
        public void RightColMovement()
        {
            if (iGridView != null)
                iGridView.RightColMovement();
        }
        public void PageSetup()
        {
            // A new print helper is created on every call; no settings are kept on the form
            // between calls.
            GridControlPrint prtGridControl = new GridControlPrint();
            prtGridControl.PageSetUp();
        }

        /// <summary>
        /// Editing undo
        /// </summary>
        public void Undo()
        {
        }

        /// <summary>
        /// Any page setup
        /// </summary>
        /// <returns></returns>
        public bool SupportsPageSetup()
        {
            return true;
        }

        /// <summary>
        /// Undo
        /// </summary>
        /// <returns></returns>
        public bool SupportsUndo()
        {
            // Undo has an empty body, which matches this false answer.
            return false;
        }

        /// <summary>
        /// OpenCompositeView
        /// </summary>
        public void OpenCompositeView()
        {
        }

        /// <summary>
        /// TransposeView
        /// </summary>
        public void TransposeView()
        {
        }


        /// <summary>
        /// OpenQuery
        /// </summary>
        public void OpenQuery()
        {
        }

        /// <summary>
        /// OpenView
        /// </summary>
        public void OpenView()
        {
        }

        /// <summary>
        /// SupportsCompositeView
        /// </summary>
        /// <returns></returns>
        public bool SupportsCompositeView()
        {
            return false;
        }

        /// <summary>
        /// PerformDirtyChk
        /// </summary>
        public bool PerformDirtyChk
        {
            // Always true, so a data dirty check is requested for this container.
            get { return true; }
        }

        /// <summary>
        /// ChangeUOMSet
        /// </summary>
        public void ChangeUOMSet()
        {
            if (iGridView != null)
            {
                ChangeUOMSetDefinitionForm _changeUOMSetDefinitionForm =
                    new ChangeUOMSetDefinitionForm();

                DialogResult _dialogResult = _changeUOMSetDefinitionForm.ShowDialog();

                // The units change only on OK with a measurement system chosen; Cancel or a null
                // MeasSysID leaves the grid as it was.
                if (_dialogResult == DialogResult.OK && _changeUOMSetDefinitionForm.MeasSysID != null)
                {
                    iGridView.ChangeUOMSet(_changeUOMSetDefinitionForm.MeasSysID);
                }
            }
        }

        /// <summary>
        /// SupportsChangeUOMSet
        /// </summary>
        public bool SupportsChangeUOMSet()
        {
            return true;
        }

        /// <summary>
        /// Set the max width on dropdown for list of reports
        /// </summary>
        /// <param name="sender">object - cmbOpen</param>
        /// <param name="e">EventArgs</param>
        private void cmbOpen_DropDown(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;

            // The search starts from the current DropDownWidth, so the width only grows across
            // openings. For example, items measuring 120 and 180, with more items than
            // MaxDropDownItems and a 17-pixel scroll bar, widen a 150 list to 197.
            int width = combo.DropDownWidth;
            Graphics g = combo.CreateGraphics();
            Font font = combo.Font;

            //Check if the items count is more than the max drop down count
            int vertScrollBarWidth =
                (combo.Items.Count > combo.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;

            // Every item must be an BELLATORSearchCriteria, otherwise the foreach cast throws.
            foreach (BELLATORSearchCriteria s in ((ComboBox)sender).Items)
            {
                string name = s.Name;
                // MeasureString returns a float, and the cast truncates it. The scroll bar width
                // is added so the longest name is not hidden behind the bar.
                newWidth = (int)g.MeasureString(name, font).Width
                   + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            } 
            combo.DropDownWidth = width;
        }

        private void dockingManager1_AutoHideAnimationStart(object sender, AutoHideAnimationEventArgs arg)
        {
            if (!isOpen)
            {
                // While isOpen is false, the start of an auto-hide animation reloads the localized
                // texts of the form's components.
                InternationalizationUtils.GetControlText(this, this.components.Components);
            }
        }
        private void chkRecTrendingFlag_CheckedChanged(object sender, EventArgs e)
        {
            // The wait cursor shows while the grid view recomputes the display for the new check
            // box state.
            Cursor.Current = Cursors.WaitCursor;
            if (iGridView != null)
                iGridView.ResetRecordingTrendingDisplayFlag(chkRecTrendingFlag.Checked);

            Cursor.Current = Cursors.Default;
        }
    }
}
