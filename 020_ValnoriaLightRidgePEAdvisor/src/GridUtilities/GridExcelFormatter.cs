/*
 * Gives a Syncfusion GridGroupingControl spreadsheet-like behaviour by hooking its events.
 * WireGrid attaches handlers to one grid and to the paste event of every nested child-list table,
 * and wiring a different grid first unwires the previous one. A paste is blocked with an error
 * message when the selection has fewer rows or columns than the clipboard text, Ctrl+click adds or
 * flips a column sort instead of editing, and closing a dropdown commits the record. Each value
 * change outside the screen titled Options adds the edited object to the shared
 * GridChangedRecordLists under the window title. After records are added or removed, the selection
 * and scroll position move back to the current row, with lastAddNewRow linking an add to the
 * removal that follows it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    public class GridExcelFormatter
    {
        /// <summary>
        /// The grid whose events are currently hooked; null until WireGrid runs and again after
        /// UnwireGrid completes. The recursive register and unregister helpers look up child table
        /// models through it, so it must be set while they run.
        /// </summary>
        private GridGroupingControl _gridGrouping = null;
        /// <summary>
        /// Set when an Added action makes a new record current, and cleared once a later Remove has
        /// been handled; it steers the next Remove into the add-specific branch of the record
        /// context handler.
        /// </summary>
        private bool lastAddNewRow = false;
        public GridExcelFormatter()
        {
        }
        /// <summary>
        /// Comparing with the stored grid makes a repeat call for the same grid a no-op, so its
        /// handlers are not attached twice; a different grid first has the old one unwired.
        /// </summary>
        public void WireGrid(GridGroupingControl grid)
        {

            if (_gridGrouping != grid)
            {
                if (_gridGrouping != null)
                    UnwireGrid();
                _gridGrouping = grid;
                _gridGrouping.TableModel.ClipboardPaste += new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                _gridGrouping.TableControlCellClick += new GridTableControlCellClickEventHandler(_gridGrouping_TableControlCellClick);
                _gridGrouping.CurrentRecordContextChange += new CurrentRecordContextChangeEventHandler(_gridGrouping_CurrentRecordContextChange);
                _gridGrouping.TableControlCurrentCellMoved += new GridTableControlCurrentCellMovedEventHandler(_gridGrouping_TableControlCurrentCellMoved);

                _gridGrouping.RecordValueChanged += new RecordValueChangedEventHandler(_gridGrouping_RecordValueChanged);
                _gridGrouping.TableControlCurrentCellMoved += new GridTableControlCurrentCellMovedEventHandler(_gridGrouping_TableControlCurrentCellMoved);
                _gridGrouping.TableControlCurrentCellCloseDropDown += new GridTableControlPopupClosedEventHandler(_gridGrouping_TableControlCurrentCellCloseDropDown);

                // Only child-list relations are followed. Each one found here has its table
                // model's paste event hooked, then registerTableModelCopyPaste descends into its
                // nested relations. A failure to get one model is logged, and the loop moves on.
                int numOfRelations = _gridGrouping.TableDescriptor.Relations.Count;
                for (int i = 0; i < numOfRelations; i++)
                {
                    GridRelationDescriptor relDesc = _gridGrouping.TableDescriptor.Relations[i];
                    if (relDesc.RelationKind == RelationKind.ChildList)
                    {
                        try
                        {
                            GridTableModel tableModel = _gridGrouping.GetTableModel(relDesc.Name);
                            if (tableModel != null)
                            {
                                tableModel.ClipboardPaste += new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                            }
                        }
                        catch (Exception ee)
                        {
                            Logger.LogMessage(typeof(GridExcelFormatter), "WireGrid:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical);
                        }
                        registerTableModelCopyPaste(relDesc);
                    }


                }

            }

        }

        /// <summary>
        /// Ends the edit on the current record as soon as a dropdown closes, so the picked value is
        /// committed right away; with no current record it does nothing.
        /// </summary>
        private void _gridGrouping_TableControlCurrentCellCloseDropDown(object sender, GridTableControlPopupClosedEventArgs e)
        {
            if (e.TableControl.Table.CurrentRecord != null)
                e.TableControl.Table.CurrentRecord.EndEdit();
        }

        /// <summary>
        ///  Possibility of saving the modification only if the user change the value/cell explicitly
        ///  in that screen.
        /// </summary>
        private void _gridGrouping_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {

            // The owning form's title names the screen. Changed records are grouped by this text,
            // and the screen titled Options is left out of tracking.
            GridGroupingControl grd = sender as GridGroupingControl;
            Form frm = grd.FindForm();
            string screenName = frm.Text; // Name of the screen passed with the changed records
            //Skip save in option form.
            if (screenName != "Options")
            {
                // The bound object behind the edited row is what gets stored, not the grid record
                // that wraps it.
                object record = null;
                Type recordType = e.Record.GetData().GetType();
                record = e.Record.GetData();

                //Will store the changed records for the current screens
                if (GridChangedRecordLists.GetInstance().Count > 0)
                {
                    // Every stored entry whose screen name matches gets the object, and the
                    // Contains check keeps one copy per list. Example: editing two cells of the
                    // same object on screen Orders first creates an Orders entry holding it; on
                    // the second edit, the loop finds that entry, sees the object already listed
                    // and adds nothing.
                    IEnumerator enumerator = GridChangedRecordLists.GetInstance().GetEnumerator();
                    bool IsFound = false;
                    while (enumerator.MoveNext())
                    {
                        string tempScreenName = ((GridChangedRecord)enumerator.Current).ScreenName.ToString();

                        if (screenName == tempScreenName)
                        {
                            IsFound = true;
                            // A matching entry whose list is null gets a new list holding just
                            // this object.
                            if (((GridChangedRecord)enumerator.Current).ChangedRecordList != null)
                            {
                                if (!((GridChangedRecord)enumerator.Current).ChangedRecordList.Contains(record))
                                    ((GridChangedRecord)enumerator.Current).ChangedRecordList.Add(record);
                            }
                            else
                            {
                                ((GridChangedRecord)enumerator.Current).ChangedRecordList = new ArrayList();
                                ((GridChangedRecord)enumerator.Current).ChangedRecordList.Add(record);

                            }
                        }
                    }
                    // No entry exists for this screen yet, so a new one records the screen name,
                    // the object's full type name and the object.
                    if (!IsFound)
                    {
                        GridChangedRecord cRecord = new GridChangedRecord();
                        cRecord.ScreenName = screenName;
                        cRecord.DataTypeStored = record.GetType().ToString();
                        cRecord.ChangedRecordList.Add(record);
                        GridChangedRecordLists.GetInstance().Add(cRecord);
                    }
                }
                else
                {
                    // An empty store takes the same path as a screen with no entry.
                    GridChangedRecord cRecord = new GridChangedRecord();
                    cRecord.ScreenName = screenName;
                    cRecord.DataTypeStored = record.GetType().ToString();
                    cRecord.ChangedRecordList.Add(record);
                     GridChangedRecordLists.GetInstance().Add(cRecord);
                }
            }
        }


        /// <summary>
        /// Detaches the handlers from the wired grid and from every nested child-list table model,
        /// then clears the stored grid. Returns at once when nothing is wired.
        /// </summary>
        public void UnwireGrid()
        {
            try
            {
                if (_gridGrouping == null)
                    return;
                _gridGrouping.CurrentRecordContextChange -= new CurrentRecordContextChangeEventHandler(_gridGrouping_CurrentRecordContextChange);
                _gridGrouping.TableModel.ClipboardPaste -= new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                _gridGrouping.TableControlCellClick -= new GridTableControlCellClickEventHandler(_gridGrouping_TableControlCellClick);

                // Walks the relations in the same order as WireGrid, so each paste handler added
                // there is removed. The stored grid is still set at this point, which the
                // recursive helper needs for its lookups.
                int numOfRelations = _gridGrouping.TableDescriptor.Relations.Count;
                for (int i = 0; i < numOfRelations; i++)
                {
                    GridRelationDescriptor relDesc = _gridGrouping.TableDescriptor.Relations[i];
                    if (relDesc.RelationKind == RelationKind.ChildList)
                    {
                        try
                        {
                            GridTableModel tableModel = _gridGrouping.GetTableModel(relDesc.Name);
                            if (tableModel != null)
                            {
                                tableModel.ClipboardPaste -= new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                            }
                        }
                        catch (Exception ee)
                        {
                            Logger.LogMessage(typeof(GridExcelFormatter), "UnWireGrid:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical);
                        }
                        unRegisterTableModelCopyPaste(relDesc);

                    }
                }
                // Cleared last because the steps above read it. If anything above throws, the
                // outer catch logs it and the old grid stays stored.
                _gridGrouping = null;
            }
            catch (Exception ex) { Logger.LogMessage(typeof(GridExcelFormatter), "UnWireGrid:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical); }
        }
        /// <summary>
        /// Depth-first walk over the child-list relations of a child table descriptor. For each
        /// match, the table model is looked up by relation name through the wired grid and the
        /// paste handler is hooked. A lookup failure is logged, and the walk still descends into
        /// that relation. Recursion stops at a descriptor with no child-list relations.
        /// </summary>
        private void registerTableModelCopyPaste(GridRelationDescriptor grd)
        {
            int numOfRelations = grd.ChildTableDescriptor.Relations.Count;
            for (int i = 0; i < numOfRelations; i++)
            {
                GridRelationDescriptor relDesc = grd.ChildTableDescriptor.Relations[i];
                if (relDesc.RelationKind == RelationKind.ChildList)
                {
                    try
                    {
                       
                        GridTableModel tableModel = _gridGrouping.GetTableModel(relDesc.Name);
                        if (tableModel != null)
                        {
                            tableModel.ClipboardPaste += new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                        }
                       
                    }
                    catch (Exception ee)
                    {
                        Logger.LogMessage(typeof(GridExcelFormatter), "registerTableModelCopyPaste Event:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical);
                    }
                    registerTableModelCopyPaste(relDesc);
                }

            }
        }
        /// <summary>
        /// Mirror of registerTableModelCopyPaste: it detaches the same paste handler over the same
        /// relation tree, so it must run while the grid is still stored.
        /// </summary>
        private void unRegisterTableModelCopyPaste(GridRelationDescriptor grd)
        {
            int numOfRelations = grd.ChildTableDescriptor.Relations.Count;
            for (int i = 0; i < numOfRelations; i++)
            {
                GridRelationDescriptor relDesc = grd.ChildTableDescriptor.Relations[i];
                if (relDesc.RelationKind == RelationKind.ChildList)
                {
                    try
                    {
        
                        GridTableModel tableModel = _gridGrouping.GetTableModel(relDesc.Name);
                        if (tableModel != null)
                        {
                            tableModel.ClipboardPaste -= new GridCutPasteEventHandler(TableModel_ClipboardPaste);
                        }

                       
                    }
                    catch (Exception ee)
                    {
                        Logger.LogMessage(typeof(GridExcelFormatter), "unRegisterTableModelCopyPaste Event:" + ee.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical);
                    }
                    unRegisterTableModelCopyPaste(relDesc);
                }

            }
        }
        /// <summary>
        /// Checks that the selection is large enough for the clipboard text before the grid pastes
        /// it. On a mismatch it sets Handled, which stops the grid's own paste, and shows an error
        /// message.
        /// </summary>
        void TableModel_ClipboardPaste(object sender, GridCutPasteEventArgs e)
        {
            IDataObject data = Clipboard.GetDataObject();
            string clipText = (string)data.GetData(DataFormats.Text);

            // Rows are split on line feeds, and columns on tabs in the first row only. Text copied
            // as a\tb\r\nc\td\r\n splits into three row pieces, the last one empty, which the
            // Length - 1 below discounts to 2 rows; the first row gives 2 columns. With no text,
            // both arrays are empty and neither check blocks the paste.
            string[] clipRows = (clipText != null) ? clipText.Split('\n') : new string[0];
            string[] textCols = (clipText != null) ? clipRows[0].Split('\t') : new string[0];

            DialogResult result = DialogResult.OK;
            GridTableModel activeModel = null;
            // When the top table has no current record, the current element is followed down
            // through nested tables, keeping the deepest one found, and that table's model is
            // checked. If the element is not a nested table, the top-level model is used.
            if (this._gridGrouping.TableControl.Table.CurrentRecord == null)
            {
                Element activeElement = this._gridGrouping.TableControl.Table.CurrentElement;
                GridNestedTable nestTable = activeElement as GridNestedTable;
                GridNestedTable parentnestTable = nestTable;
                GridTableDescriptor parentTableDes = null;
                while (parentnestTable != null && parentnestTable.ChildTable != null)
                {
                    nestTable = parentnestTable;
                    parentnestTable = parentnestTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    parentTableDes = nestTable.ParentTable.ParentTableDescriptor;
                }
                GridChildTable childTable = nestTable != null ? nestTable.ChildTable : null;
                activeModel = childTable != null ? childTable.ParentTable.TableModel : _gridGrouping.TableModel;


            }
            else
            {

                activeModel = _gridGrouping.TableModel;
            }
            // The selected rows must cover the pasted rows, and the selected columns the first
            // row's cells. The row check runs first, so only one message appears. Example: a
            // one-row selection with the two-row text above is blocked with the rows message.
            if (activeModel.Selections.GetSelectedRows(false, true).ActiveRange.Height < clipRows.Length - 1)
            {
                e.Handled = true;
                result = BELLATORMessagBox.ShowMessage("SID_INSERT_ROWSOPTION", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
            }
            else if (activeModel.Selections.GetSelectedCols(false, true).ActiveRange.Width < textCols.Length)
            {
                    e.Handled = true;
                    result = BELLATORMessagBox.ShowMessage("SID_SELECTE_MORECOLUMN", "SID_LABEL", MessageBoxButtons.OK , MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// With Ctrl held, a click sorts instead of editing. An unsorted column is added ascending
        /// after any columns already sorted, and an already sorted one flips direction. Clicks
        /// without Ctrl pass through untouched.
        /// </summary>
        private void _gridGrouping_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                e.Inner.Cancel = true; //To avoid Edit mode at ctrl+mouse click
                GridTableDescriptor tableDesc = e.TableControl.TableDescriptor;

                // The PropertyValues table gets the edit cancel but no sorting.
                if (e.TableControl.TableDescriptor.Name == "PropertyValues")
                {
                    e.Inner.Cancel = true;
                }
                else
                {

                    GridColumnDescriptor colDesc = e.TableControl.Table.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex);
                    // There is no column descriptor at the clicked cell, so there is nothing to
                    // sort by.
                    if (colDesc == null)
                    {
                        return;
                    }
                    string colDescProperty = colDesc.Name;

                    if (tableDesc.SortedColumns.Contains(colDescProperty))
                    {
                        if (tableDesc.SortedColumns[colDescProperty].SortDirection ==
                            System.ComponentModel.ListSortDirection.Ascending)
                        {
                            tableDesc.SortedColumns[colDescProperty].SortDirection =
                                System.ComponentModel.ListSortDirection.Descending;
                        }
                        else
                        {

                            tableDesc.SortedColumns[colDescProperty].SortDirection =
                                System.ComponentModel.ListSortDirection.Ascending;
                        }
                    }
                    else
                    {
                        tableDesc.SortedColumns.Add(colDescProperty, System.ComponentModel.ListSortDirection.Ascending);
                    }
                }
            }
        }
        /// <summary>
        /// Restores selection and scrolling when records are added or removed. An added record is
        /// made current and the flag is set. A removal right after such an add, or a child-list
        /// removal, reselects the row of the remaining current record and scrolls it into view.
        /// Exceptions are logged and dropped.
        /// </summary>
        private void _gridGrouping_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
        {
            try
            {
                GridTableModel tableModel = _gridGrouping.TableModel;
                GridTable table = tableModel.Table;

                // The current cell is read before any selection change, so the add-then-remove
                // path can scroll back to it.
                int row = _gridGrouping.TableControl.CurrentCell.RowIndex;
                int col = _gridGrouping.TableControl.CurrentCell.ColIndex;

                // Selected records are cleared on every change; the branches below may then select
                // one row again.
                _gridGrouping.TableModel.Table.SelectedRecords.Clear();
                Record record = e.Record as Record;
                // A new data record becomes current and sets lastAddNewRow, so the removal that
                // follows it is told apart from other removals.
                if (e.Action == CurrentRecordAction.Added && e.Record.Kind == DisplayElementKind.Record)
                {
                    record.SetCurrent();
                    lastAddNewRow = true;
                }
                else if (lastAddNewRow == true && e.Action == CurrentRecordAction.Remove)
                {

                    // This branch comes before the child-list one, so a removal right after an add
                    // is handled here whatever its element kind. With no top-level current record
                    // but some current element, the nested-table chain is walked as in the paste
                    // handler. The parent table of the innermost current element then gets its
                    // current record's row selected, and the saved cell is scrolled into view.
                    if (_gridGrouping.TableControl.Table.CurrentRecord == null)
                    {
                        Element deleteElement = _gridGrouping.Table.GetInnerMostCurrentElement();
                        Element activeElement = _gridGrouping.TableControl.Table.CurrentElement;
                        if (activeElement != null)
                        {
                            GridTable parentTable = deleteElement.ParentTable as GridTable;
                            GridNestedTable nestTable = activeElement as GridNestedTable;
                            GridNestedTable parentnestTable = nestTable;
                            GridTableDescriptor parentTableDes = null;
                            while (parentnestTable != null && parentnestTable.ChildTable != null)
                            {
                                nestTable = parentnestTable;
                                parentnestTable = parentnestTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                                parentTableDes = nestTable.ParentTable.ParentTableDescriptor;
                            }
                            GridChildTable childTable = nestTable.ChildTable;

                            parentTable.TableModel.Selections.Clear();
                            int rowPos = parentTable.DisplayElements.IndexOf(parentTable.CurrentRecord);
                            parentTable.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowPos), true);
                            _gridGrouping.TableControl.ScrollCellInView(row, col);

                            lastAddNewRow = false;
                        }
                        else
                        {
                            // No element is current at all, so the record from the event is made
                            // current and selected.
                            record.SetCurrent();
                            record.SetSelected(true);
                        }
                    }
                    else
                    {
                        // The top table has a current record. Its display row is selected, the
                        // event's record is added to the selected records, and the row is scrolled
                        // into view. Clearing the flag sends later removals back to the ordinary
                        // handling.
                        int rowPos = table.DisplayElements.IndexOf(table.CurrentRecord);
                        _gridGrouping.TableModel.Selections.Clear();
                        _gridGrouping.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowPos), true);
                        _gridGrouping.TableModel.Table.SelectedRecords.Add(record);
                        _gridGrouping.TableModel.ScrollCellInView(GridRangeInfo.Row(rowPos), GridScrollCurrentCellReason.Every);
                        lastAddNewRow = false;
                    }
                }
                else if (e.Action == CurrentRecordAction.Remove && e.Record.Kind == DisplayElementKind.ChildList)
                {
                    // Same handling as the add-then-remove path, except that this one scrolls
                    // through the parent table model rather than to the saved cell, and it leaves
                    // lastAddNewRow untouched.
                    if (_gridGrouping.TableControl.Table.CurrentRecord == null)
                    {
                        Element deleteElement = _gridGrouping.Table.GetInnerMostCurrentElement();
                        Element activeElement = _gridGrouping.TableControl.Table.CurrentElement;
                        if (activeElement != null)
                        {
                            GridTable parentTable = deleteElement.ParentTable as GridTable;
                            GridNestedTable nestTable = activeElement as GridNestedTable;
                            GridNestedTable parentnestTable = nestTable;
                            GridTableDescriptor parentTableDes = null;
                            while (parentnestTable != null && parentnestTable.ChildTable != null)
                            {
                                nestTable = parentnestTable;
                                parentnestTable = parentnestTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                                parentTableDes = nestTable.ParentTable.ParentTableDescriptor;
                            }
                            GridChildTable childTable = nestTable.ChildTable;


                            parentTable.TableModel.Selections.Clear();
                            int rowPos = parentTable.DisplayElements.IndexOf(parentTable.CurrentRecord);
                            parentTable.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowPos), true);
                            parentTable.TableModel.ScrollCellInView(GridRangeInfo.Row(rowPos), GridScrollCurrentCellReason.Every);

                        }
                        else
                        {
                            record.SetCurrent();
                            record.SetSelected(true);
                        }
                    }
                    else
                    {
                        GridRangeInfoList temp = new GridRangeInfoList();
                        int rowPos = table.DisplayElements.IndexOf(table.CurrentRecord);
                        _gridGrouping.TableModel.Selections.Clear();
                        _gridGrouping.TableModel.Selections.SelectRange(GridRangeInfo.Row(rowPos), true);
                        _gridGrouping.TableModel.Table.SelectedRecords.Add(record);
                        _gridGrouping.TableModel.ScrollCellInView(GridRangeInfo.Row(rowPos), GridScrollCurrentCellReason.Every);
                    }
                }
            }
            catch (Exception ex) { Logger.LogMessage(typeof(GridExcelFormatter), "_gridGrouping_CurrentRecordContextChange :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.Critical); }

        }
        /// <summary>
        /// Has no body, so current-cell moves cause no action in this class.
        /// </summary>
        private void _gridGrouping_TableControlCurrentCellMoved(object sender, GridTableControlCurrentCellMovedEventArgs e)
        {

        }
    }
}
