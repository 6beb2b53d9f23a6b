/*
 * Shows the current user's recorded properties in a grouping grid, with a check-box column that
 * marks each property as tracked. The grid is built on Load, and every item starts selected with
 * its check box ticked. Saving a cell's text asks the user for confirmation. A check-box edit then
 * marks all rows for deletion, commits them and removes them from the list, while any other edit
 * marks only the current row. Closing only hides the form; the next activation restores the
 * selection. Deactivation commits pending removals and batch-updates site component properties
 * whose IsTracked changed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Grid;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Summary description for RecordedValues.
    /// </summary>
    public class RecordedProperties : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds no value in the code shown; the grid binds to _bellatorUserSpecificRecordedProps
        /// instead.
        /// </summary>
        private Valnoria.LightRidge.BusinessObjects.BELLATORRunRecords _bellatorRunRecords;
        /// <summary>
        /// Not read or written in the code shown.
        /// </summary>
        private Valnoria.BusinessObjects.CustomCollection _bellatorRecordedVals;
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Supplies the extra "Select" column and the record selection that the check-box cells and
        /// OnActivated rely on.
        /// </summary>
        GridUnBoundColumn _unBound = new GridUnBoundColumn();
        public Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridRecordedValues;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private BELLATORRecordedProperies bellatorRecProps;

        #region Constructor
        /// <summary>
        /// Fetches the application object from the AppDomain and wires the events that
        /// InitializeComponent does not cover: building the grid on Load, rescaling columns on
        /// resize, and forwarding check-box clicks on mouse-up.
        /// </summary>
        public RecordedProperties()
        {
            InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);

            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            this.Load += new EventHandler(RecordedValues_Load);
            this.gridRecordedValues.SizeChanged += new EventHandler(gridRecordedValues_SizeChanged);

            this.gridRecordedValues.TableControl.MouseUp += new MouseEventHandler(TableControl_MouseUp);
        }
        #endregion

        void RecordedValues_Load(object sender, EventArgs e)
        {
            InitializeRecPropsGrid();
        }
     
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordedProperties));
            this.gridRecordedValues = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridRecordedValues)).BeginInit();
            this.SuspendLayout();
            // 
            // gridRecordedValues
            // 
            this.gridRecordedValues.BackColor = System.Drawing.SystemColors.Window;
            this.gridRecordedValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRecordedValues.Location = new System.Drawing.Point(0, 0);
            this.gridRecordedValues.Name = "gridRecordedValues";
            this.gridRecordedValues.Size = new System.Drawing.Size(505, 382);
            this.gridRecordedValues.TabIndex = 1;
            this.gridRecordedValues.TableOptions.ShowRowHeader = false;
            this.gridRecordedValues.Text = "Recorder Values";
            this.gridRecordedValues.VersionInfo = "3.301.0.0";
            this.gridRecordedValues.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridRecordedValues_TableControlQueryAllowSortColumn);
            this.gridRecordedValues.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridRecordedValues_QueryCellStyleInfo);
            this.gridRecordedValues.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridRecordedValues_SaveCellText);
            // 
            // RecordedProperties
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(505, 382);
            this.Controls.Add(this.gridRecordedValues);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "RecordedProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_RECORDED_VALUES";
            this.Activated += new System.EventHandler(this.RecordedProperties_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gridRecordedValues)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Grid setup runs in this order: columns, then widths, data source, descriptor options and
        /// proportional rescaling, and finally the unbound select column with every item
        /// pre-selected.
        /// </summary>
        public void InitializeRecPropsGrid()
        {
            bellatorRecProps = new BELLATORRecordedProperies();
            // The grid binds directly to the model's list, so removals made here through either
            // reference affect the same data.
            _bellatorUserSpecificRecordedProps = BELLATORModel.UserSpecificRecordedProperties;

            Hashtable propertyColumnWidths = new Hashtable();
            Hashtable readOnlyProperties = new Hashtable();


            gridRecordedValues.SuspendLayout();

            SyncGridUtilities.InitializeGridLookAndFeel(gridRecordedValues);
            // The hashtable is used as a set: only the keys matter, and each value is null.
            readOnlyProperties.Add("Name", null);
            readOnlyProperties.Add("IsTracked", null);
            readOnlyProperties.Add("SiteComponentID", null);

            SyncGridUtilities.InitializeGridColumns(gridRecordedValues, _bellatorUserSpecificRecordedProps.ItemType, (Hashtable)null, true, readOnlyProperties);

            // These starting widths are superseded for Name and SiteComponentID_Name by the fixed
            // widths below, and all widths are then rescaled to the grid width.
            propertyColumnWidths.Add("SiteComponentID_Name", ((30)));
            propertyColumnWidths.Add("Name", ((30)));
            propertyColumnWidths.Add("IsTracked", ((15)));

            SyncGridUtilities.InitializeGridColumnsWidth(gridRecordedValues, propertyColumnWidths);

            gridRecordedValues.DataSource = _bellatorUserSpecificRecordedProps;
            // Registers the bound list under the name "Parent", and registers the site components
            // list, in the engine's source list set.
            gridRecordedValues.Engine.SourceListSet.Add("Parent", _bellatorUserSpecificRecordedProps);
            gridRecordedValues.Engine.SourceListSet.Add(BELLATORModel.SiteComponentsObj);

            #region set up grid properties

            gridRecordedValues.TableDescriptor.AllowNew = false;
            gridRecordedValues.TableDescriptor.AllowRemove = false;
            gridRecordedValues.TableDescriptor.AllowEdit = true;
            gridRecordedValues.TableDescriptor.Columns["Name"].ReadOnly = true;
            gridRecordedValues.TableDescriptor.Columns["SiteComponentID_Name"].ReadOnly = true;
            gridRecordedValues.TableDescriptor.Columns["SiteComponentID_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            gridRecordedValues.TableDescriptor.Columns["Name"].Width = 161;
            gridRecordedValues.TableDescriptor.Columns["SiteComponentID_Name"].Width = 225;
            gridRecordedValues.TableDescriptor.Columns["SiteComponentID_Name"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            // {RecordCount} is a caption placeholder that the grid replaces with the number of
            // records.
            gridRecordedValues.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RECORDED_PROPERTIES") + " " + "{RecordCount}" + " " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            gridRecordedValues.TopLevelGroupOptions.ShowCaption = true;
            gridRecordedValues.TopLevelGroupOptions.ShowFilterBar = true;
            // Calling the resize handler once here stretches the columns to the current grid width
            // before the first paint.
            gridRecordedValues_SizeChanged(this.gridRecordedValues, new EventArgs());

            #endregion
            gridRecordedValues.ResumeLayout();
            _unBound.WireGrid(gridRecordedValues);
            // Every item is passed as selected, which matches the initial true value of
            // CheckBoxValue, so all check boxes start ticked.
            object[] selectedRows = new object[_bellatorUserSpecificRecordedProps.Count];
            int i = 0;
            foreach (BELLATORUserSpecificRecordedProperty item in _bellatorUserSpecificRecordedProps)
            {
                selectedRows[i] = item;
                i++;
            }
            _unBound.SetSelectedRecords(selectedRows);


        }

      


        /// <summary>
        /// Closing is cancelled and the form is hidden, so the same instance and its grid are
        /// reused. _isClose makes the next activation restore the row selection. The main frame's
        /// Export button stays enabled only while at least one tabbed MDI child is open.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            _isClose = true;
            _bellatorApp.MainFrame.Activate();
            _bellatorApp.LRRUIManagerObj.IsRecordedPropsWindowActive = false;
            if (_bellatorApp.LRRUIManagerObj.MainFrameObj.TabbedMDIChildList.TabCount == 0)
            {
                _bellatorApp.LRRUIManagerObj.MainFrameObj.tlbExport.Enabled = false;
            }
            else
            {
                _bellatorApp.LRRUIManagerObj.MainFrameObj.tlbExport.Enabled = true;
            }
        }

        /// <summary>
        /// Scales every column by one factor so that their widths fill the grid, minus a 5-pixel
        /// margin and a vertical scroll bar. For example, with a grid 505 wide, a scroll bar 17
        /// wide and columns totalling 400, the factor is 483 / 400 = 1.2075, and a 161 column
        /// becomes (int)(194.4 + 0.5) = 194.
        /// </summary>
        void gridRecordedValues_SizeChanged(object sender, EventArgs e)
        {
            int totalColwidth = 0;
            foreach (GridColumnDescriptor col in gridRecordedValues.TableDescriptor.Columns)
            {
                totalColwidth += col.Width;
            }
            int vertScrollWidth = new VScrollBar().Width;

            float colsizemul = (float)(gridRecordedValues.Width - (5 + vertScrollWidth)) / (float)totalColwidth;

            foreach (GridColumnDescriptor col in gridRecordedValues.TableDescriptor.Columns)
            {
                col.Width = (int)(col.Width * colsizemul + 0.5);
                // A column rounded to zero is kept at 1, because a zero width would stay zero
                // under every later rescale.
                if (col.Width == 0)
                    col.Width = 1;
            }
        }
        /// <summary>
        /// Scratch outputs for the "Select" column position, overwritten on every style query.
        /// </summary>
        int row, col;
        /// <summary>
        /// One value shared by every check-box cell, so all rows always show the same checked
        /// state.
        /// </summary>
        bool CheckBoxValue = true;
        private bool _isClose = false;
        /// <summary>
        /// Loaded from BELLATORModel on every grid initialization, so it is the same list the model
        /// owns, not a copy made by this form.
        /// </summary>
        BELLATORUserSpecificRecordedProperties _bellatorUserSpecificRecordedProps;
        /// <summary>
        /// Records marked for deletion accumulate here across edits and are committed on the next
        /// deactivation, after which the list is emptied.
        /// </summary>
        BELLATORUserSpecificRecordedProperties removedUserSpecificRecordedProps = new BELLATORUserSpecificRecordedProperties();
        private void gridRecordedValues_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            // The check box is drawn in the cell one column to the right of the index that
            // ColumnToRowColIndex returns for "Select".
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("Select", out row, out col);
            if ((e.TableCellIdentity.TableCellType == GridTableCellType.RecordFieldCell) && e.TableCellIdentity.ColIndex == col + 1)
            {
                e.Style.CellType = "CheckBox";

                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                e.Style.CellValue = CheckBoxValue;
                e.Style.CellValueType = typeof(System.Boolean);
                e.Style.Enabled = true;
            }
            // Handled is set for every cell, not only for the check-box cells.
            e.Handled = true;
        }

        void gridRecordedValues_SaveCellText(object sender, GridCellTextEventArgs e)
        {
            // The confirmation appears for any saved cell text. Answering No leaves the data
            // unchanged.
            DialogResult dialogResult = MessageBox.Show("This will reset all the recorded attributes. Would you like to continue?", " ", MessageBoxButtons.YesNo);
            if (dialogResult.ToString() == "Yes")
            {

                GridTableCellStyleInfo tableInfo = e.Style as GridTableCellStyleInfo;
                if (tableInfo.TableCellIdentity.TableCellType == GridTableCellType.RecordFieldCell && (tableInfo.CellType == "CheckBox"))
                {
                    // The new check-box state applies to all rows through CheckBoxValue. Each row
                    // with a matching model entry for this user is then flagged as untracked and
                    // set for Delete.
                    CheckBoxValue = bool.Parse(e.Text);
                    foreach (BELLATORUserSpecificRecordedProperty userSpecificRecordedProp in _bellatorUserSpecificRecordedProps)
                    {
                        BELLATORUserSpecificRecordedProperty bellatorUserSpecRecProp = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID , userSpecificRecordedProp.SiteComponentPropertyID);
                        if (bellatorUserSpecRecProp != null)
                        {
                            bellatorUserSpecRecProp.IsTracked = false;
                            bellatorUserSpecRecProp.UID = _bellatorApp.UID;
                            bellatorUserSpecRecProp.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                            removedUserSpecificRecordedProps.Add(userSpecificRecordedProp);
                        }
                    }
                    if (removedUserSpecificRecordedProps.Count > 0)
                    {
                        // The deletions are committed here, and only afterwards are the rows
                        // removed from the bound list. Then the pending list is replaced, so
                        // OnDeactivate does not commit these rows again.
                        _bellatorApp.DBManagerObj.CommitCollection(removedUserSpecificRecordedProps);
                    }

                    foreach (BELLATORUserSpecificRecordedProperty bellatorUserSpecRecProp in removedUserSpecificRecordedProps)
                    {
                        _bellatorUserSpecificRecordedProps.Remove(bellatorUserSpecRecProp);
                    }
                    removedUserSpecificRecordedProps = new BELLATORUserSpecificRecordedProperties();
                }
                else
                {
                    GridGroupingControl parentGrid = sender as GridGroupingControl;

                    // For other cells, only the current row is flagged. It stays in the pending
                    // list until the next deactivation commits it.
                    BELLATORUserSpecificRecordedProperty selectedRecord = parentGrid.CurrencyManager.Current as BELLATORUserSpecificRecordedProperty;
                    if (selectedRecord != null)
                    {
                        BELLATORUserSpecificRecordedProperty bellatorUserSpecRecProp = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, selectedRecord.SiteComponentPropertyID);
                        if (bellatorUserSpecRecProp != null)
                        {
                            bellatorUserSpecRecProp.IsTracked = false;
                            bellatorUserSpecRecProp.UID = _bellatorApp.UID;
                            bellatorUserSpecRecProp.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
                            removedUserSpecificRecordedProps.Add(selectedRecord);
                            BELLATORModel.UserSpecificRecordedProperties.Remove(bellatorUserSpecRecProp);
                        }
                    }
                }

            }

        }


        void gridRecordedValues_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
        {
            // The check-box column is excluded from sorting.
            if (e.Column.Name == "Select")
            {
                e.AllowSort = false;
            }
        }

        void TableControl_MouseUp(object sender, MouseEventArgs e)
        {
            int RowIndex, ColIndex;
            GridTableControl grid = sender as GridTableControl;
            IMouseController controller;
            grid.PointToRowCol(new Point(e.X, e.Y), out RowIndex, out ColIndex);
            GridTableCellStyleInfo tablecolstyle = grid.Model[RowIndex, ColIndex];
            // When the hit test returns the drag-group-header controller over a check-box cell,
            // the mouse-up is passed straight to that cell's renderer so the check box still
            // reacts to the click.
            grid.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
            if (controller != null)
                if (controller.Name == "DragGroupHeader" && tablecolstyle.CellType == "CheckBox")
                {
                    grid.GetCellRenderer(RowIndex, ColIndex).RaiseMouseUp(RowIndex, ColIndex, e);
                }
        }

        protected override void OnActivated(EventArgs e)
        {
            // Runs only after the form was hidden by OnClosing. It re-selects every item still in
            // the list; an empty list passes an empty array.
            if (_isClose)
            {
                object[] selectedRows = new object[_bellatorUserSpecificRecordedProps.Count];
                if (_bellatorUserSpecificRecordedProps.Count > 0)
                {


                    for (int i = 0; i < _bellatorUserSpecificRecordedProps.Count; ++i)
                    {
                        selectedRows[i] = _bellatorUserSpecificRecordedProps[i];
                    }
                }
                _unBound.SetSelectedRecords(selectedRows, true);

            }
        }

        /// <summary>
        /// Before handing off to the base class, this commits two kinds of change: pending
        /// deletions first, then a batch update of the site component properties whose updated
        /// column names include IsTracked.
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            BELLATORSiteComponentProperties changedSiteComponentProps = new BELLATORSiteComponentProperties();
            BELLATORSiteComponentProperties changes = BELLATORModel.SiteComponentPropertiesObj.GetChanges();
            
            foreach (BELLATORSiteComponentProperty changedSiteCompProp in changes)
            {
                if (changedSiteCompProp.ArrListUpdatedColNames.Contains("IsTracked"))
                {
                    changedSiteComponentProps.Add(changedSiteCompProp);
                }
            }

            if (removedUserSpecificRecordedProps.Count > 0)
            {
                _bellatorApp.DBManagerObj.CommitCollection(removedUserSpecificRecordedProps);
                removedUserSpecificRecordedProps = new BELLATORUserSpecificRecordedProperties();
            }

            if (changedSiteComponentProps.Count != 0)
            {
                _bellatorApp.DBManagerObj.ExecuteBatchUpdate(changedSiteComponentProps);
            }
            base.OnDeactivate(e);
        }

        private void RecordedProperties_Activated(object sender, EventArgs e)
        {

        }
    }

}
