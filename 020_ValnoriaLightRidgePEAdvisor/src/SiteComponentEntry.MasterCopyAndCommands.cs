/*
 * Copies master property definitions onto the plant items ("site components") shown in a
 * Syncfusion grouping grid, and supplies the form's toolbar commands and grid event handling.
 * CopyMasterProperties checks the role's create permission and works out which component and
 * property list the grid cursor is on. It queries the master properties not yet present, lets the
 * user pick some in a dialog, and adds the picks either to that component or to every component
 * with the same master type. It then commits index-rule formulas for the added rows. The command
 * methods and Supports* answers serve the ILRRUIContainer interface. The current-record handler
 * sets editFlag and the static formula context from the selected property value.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Windows.Forms;


using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Grouping;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Globals;
using Valnoria.AccessControl;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Summary description for SiteComponentEntry.
    /// </summary>
    public partial class SiteComponentEntry : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer
    {
        /// <summary>
        /// Doubles single quotes so that a value can be placed inside a SQL string literal.
        /// </summary>
        private static string SqlEscape(string value)
        {
            // A null input stays null. Otherwise each quote is doubled, so "O'Neil" becomes
            // "O''Neil". Every value this file splices into a WHERE clause goes through here
            // first.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// To copy Properties from MasterComponentProperties to SiteComponentProperties
        /// </summary>
        public void CopyMasterProperties()
        {
            // Any exception in the copy is logged at error level and swallowed, so the caller gets
            // no signal that the copy failed.
            try
            {
                // Only a role whose permission string for the "Plant Items Attributes" entity
                // contains "C" may copy. If the entity lookup or the role's access entry returns
                // null, writeAccess stays false and the method ends without showing any message.
                bool writeAccess = false; //To check write access
                LRRUIEntity uiEntity = BELLATORModel.UIEntities.GetUIEntityByName("Plant Items Attributes");
                if (uiEntity != null)
                {
                    BELLATORAccessControlUIEntity accessEntity = BELLATORModel.AccessControlUIEntities.GetUIAccessControlByRoleIDandEntityID(BELLATORModel.CurrentRoleID, uiEntity.UIEntitiesID);
                    if (accessEntity != null)
                    {
                        if (!accessEntity.AccessPermissions.Contains("C"))
                        {
                            MessageBox.Show(" User " + _app.LoggedUser + " does not have the creating previlages for this screen", "PE-ADvisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            writeAccess = true;
                        }
                    }
                }
                // An empty top-level grid gives an information message. With write access the
                // method still falls through to the formula step at the end.
                if (gridSiteComponent.TableModel.Table.Records.Count == 0 && writeAccess)
                {
                    BELLATORMessagBox.ShowMessage("SID_SELECTEDITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (writeAccess)
                {
                    // The currency manager's current item is taken to be the selected plant item.
                    // Its master type decides which master properties are offered.
                    BELLATORSiteComponent deviceOrGrp = (BELLATORSiteComponent)gridSiteComponent.TableModel.Table.GetCurrencyManager().Current;
                    BELLATORMasterProperties masterProps = new BELLATORMasterProperties();
                    BELLATORGroupProperties masterGrpProps = new BELLATORGroupProperties();
                    Group detailChildTable = null;

                    // If we are positioned in a detail "row" then we are either on a "Properties" record, a "PropertyValues" record or one
                    // of the nested grouping levels for "PropertyValues".

                    if (gridSiteComponent.TableModel.Table.CurrentRecord != null)
                    {
                        // We are positioned in a detail record.
                        detailChildTable = gridSiteComponent.TableModel.Table.CurrentRecord.NestedTables["Properties"].ChildTable;
                    }
                    else
                    {
                        // We are positioned in a summary record.

                        // Get currency manager's current element.
                        Syncfusion.Grouping.Element curExGroupData = gridSiteComponent.TableModel.Table.GetInnerMostCurrentElement();
                        // On a summary or caption element inside the nested "PropertyOverrides"
                        // level, the method steps up one display element to reach the "Properties"
                        // table that contains it. Any other level leaves no property table, which
                        // triggers the warning below.
                        if (curExGroupData.ParentChildTable.Name == "PropertyOverrides")
                            detailChildTable = curExGroupData.ParentDisplayElement.ParentChildTable;
                        else if (curExGroupData.ParentChildTable.Name == "Properties")
                            detailChildTable = curExGroupData.ParentChildTable;
                        else
                            detailChildTable = null;
                    }

                    if (detailChildTable == null)
                    {
                        BELLATORMessagBox.ShowMessage("SID_CHILDTABLE_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Builds a quoted, comma-separated list of the property IDs the table already
                    // has, skipping empty IDs. For IDs P1 and P2 this gives "'P1','P2'", ready for
                    // a SQL IN clause.
                    string existsProperties = "";
                    foreach (Syncfusion.Grouping.Record r in detailChildTable.Records)
                    {
                        BELLATORSiteComponentProperty scParty = (BELLATORSiteComponentProperty)r.GetData();
                        if (scParty.PropertyID != "")
                        {
                            if (existsProperties != "")
                                existsProperties += ",'" + SqlEscape(scParty.PropertyID) + "'";
                            else
                                existsProperties = "'" + SqlEscape(scParty.PropertyID) + "'";
                        }
                    }
                    if (deviceOrGrp != null)
                    {
                        if (deviceOrGrp.MasterComponentType != null)
                        {
                            // An empty master type is an error and stops the copy. A master type
                            // that is only whitespace passes this test but fails the Trim test
                            // below, so neither query runs.
                            if (deviceOrGrp.MasterComponentType == "")
                            {
                                BELLATORMessagBox.ShowMessage("SID_SELECTEDMASTERPLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            else
                            {
                                if (!deviceOrGrp.MasterComponentType.Trim().Equals(""))
                                {
                                    // The first query loads master properties of the component
                                    // type, leaving out IDs already in SiteComponentProperties
                                    // under a ComponentID equal to that same type value. If the
                                    // result is empty, the user is told no master properties exist
                                    // and the copy stops.
                                    _app.DBManagerObj.PopulateCollection(masterProps, " WHERE ComponentTypeID ='" + SqlEscape(deviceOrGrp.MasterComponentType) + "'" + " AND PropertyID NOT IN(SELECT PropertyID FROM SiteComponentProperties WHERE ComponentID = '" + SqlEscape(deviceOrGrp.MasterComponentType) + "')");
                                    if (masterProps.Count == 0)
                                    {
                                        BELLATORMessagBox.ShowMessage("SID_MASTERPROPERTIES_NOTEXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    string str = "";
                                    // The NOT IN filter is added only when existsProperties is
                                    // non-empty, because "NOT IN()" with an empty list would not
                                    // be valid SQL.
                                    if (existsProperties != "") str = " AND PropertyID NOT IN(" + existsProperties + ")";
                                    // The second query reloads masterProps without the properties
                                    // already shown in the grid table. An empty result means every
                                    // master property is already present.
                                    _app.DBManagerObj.PopulateCollection(masterProps, " WHERE ComponentTypeID ='" + SqlEscape(deviceOrGrp.MasterComponentType) + "'" + str);
                                    if (masterProps.Count == 0)
                                    {
                                        BELLATORMessagBox.ShowMessage("SID_ALLMASTERPROPERTIES_ADDED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            BELLATORMessagBox.ShowMessage("SID_SELECTEDMASTERPLANTITEM_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // The dialog gets the candidate list and the selected component's ID, and its
                    // title gets " [name]" appended. The user's choices come back through each
                    // master property's IsSelected flag.
                    AddMasterProperties spdlg = new AddMasterProperties(masterProps, deviceOrGrp.SiteComponentID);
                    spdlg.Text += " [" + deviceOrGrp.Name + "]";
                    System.Windows.Forms.DialogResult dr = spdlg.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        // The dialog's locale ID is kept in the form's _LocaleID field for later
                        // use.
                        _LocaleID = spdlg.sLocaleID;
                        _app.DBManagerObj.PopulateCollection(masterGrpProps);

                        // The first candidate's ComponentID is taken as the master type shared by
                        // all candidates, since both queries filtered on a single ComponentTypeID.
                        string curMasterComponentID = masterProps[0].ComponentID;
                        ArrayList siteCompIds = new ArrayList();
                        Hashtable recordMap = new Hashtable();
                        // Maps each top-level grid record whose master type matches to its record
                        // index. Later steps use this to reach that record's nested "Properties"
                        // table. Hashtable.Add throws on a repeated SiteComponentID, and the outer
                        // catch then ends the copy.
                        for (int i = 0; i < gridSiteComponent.TableModel.Table.Records.Count; i++)
                        {
                            BELLATORSiteComponent sc = (BELLATORSiteComponent)((Syncfusion.Grouping.Element)gridSiteComponent.TableModel.Table.Records[i]).GetData();
                            if (sc.MasterComponentType == curMasterComponentID)
                            {
                                siteCompIds.Add(sc.SiteComponentID);
                                recordMap.Add(sc.SiteComponentID, i);
                            }
                        }

                        // copyToAll is a form field. Either branch of the dialog result resets it
                        // to false, so the choice applies to one copy only.
                        if (copyToAll)
                        {
                            foreach (BELLATORMasterProperty siteProp in masterProps)
                            {
                                if (siteProp.IsSelected)
                                {
                                    for (int scIndex = 0; scIndex < siteCompIds.Count; scIndex++)
                                    {
                                        // The set of existing property IDs is rebuilt from the
                                        // grid for each pair of selected property and target
                                        // component. A property the component already has is
                                        // therefore skipped rather than duplicated.
                                        Hashtable allExistProps = new Hashtable();
                                        //Get All Site Component Properties
                                        Group siteAllPropsGroup = (Group)gridSiteComponent.TableModel.Table.Records[((int)recordMap[siteCompIds[scIndex]])].NestedTables["Properties"].ChildTable;
                                        for (int i = 0; i < siteAllPropsGroup.Records.Count; i++)
                                        {
                                            BELLATORSiteComponentProperty scProp = (BELLATORSiteComponentProperty)((Syncfusion.Grouping.Element)siteAllPropsGroup.Records[i]).GetData();
                                            if (scProp.PropertyID != null && scProp.PropertyID.Trim() != "")
                                            {
                                                // Hashtable.Add throws if the grid table holds the
                                                // same PropertyID twice. The outer catch would then
                                                // stop the whole copy.
                                                allExistProps.Add(scProp.PropertyID, "");
                                            }
                                        }
                                        if (!allExistProps.ContainsKey(siteProp.PropID))
                                        {
                                            // The converted property gets the target component's
                                            // ID. It is added both to the form's
                                            // _siteCompProperties change collection and to the
                                            // model's component object, when the model finds one.
                                            BELLATORSiteComponentProperty newSiteCompProp = ConverMaterPropToSiteCompProp(siteProp);
                                            newSiteCompProp.ComponentID = (string)siteCompIds[scIndex];
                                            _siteCompProperties.Add(newSiteCompProp);

                                            BELLATORSiteComponent curSC = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(newSiteCompProp.ComponentID);
                                            if (curSC != null)
                                                curSC.Properties.Add(newSiteCompProp);
                                            // Type is turned into text with SymConverter.Culture.
                                            // The value "1" (grouped) gets property values created
                                            // from its mode. Every other type, including a null
                                            // Type, goes through the group-property conversion
                                            // instead.
                                            string sType = (newSiteCompProp.Type == null) ? "" : newSiteCompProp.Type.ToString(SymConverter.Culture);
                                            if (sType == "1") //Type=1--Grouped Property
                                                CreatePropertyValues(newSiteCompProp.ModeID, newSiteCompProp.ID);
                                            else
                                                ConvertMasterGrpPropertiesToSiteGroupProperties(newSiteCompProp, false);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Single-target copy: the existing property IDs of the selected
                            // component are collected once, because only that one component
                            // receives properties here.
                            Hashtable allExistProps = new Hashtable();
                            Group siteAllPropsGroup = (Group)gridSiteComponent.TableModel.Table.Records[((int)recordMap[deviceOrGrp.SiteComponentID])].NestedTables["Properties"].ChildTable;
                            for (int i = 0; i < siteAllPropsGroup.Records.Count; i++)
                            {
                                BELLATORSiteComponentProperty scProp = (BELLATORSiteComponentProperty)((Syncfusion.Grouping.Element)siteAllPropsGroup.Records[i]).GetData();
                                if (scProp.PropertyID != null && scProp.PropertyID.Trim() != "")
                                {
                                    allExistProps.Add(scProp.PropertyID, "");
                                }
                            }

                            foreach (BELLATORMasterProperty siteProp in masterProps)
                            {
                                if (siteProp.IsSelected)
                                {
                                    // Each selected master property is stamped with the target
                                    // component's ID before it is converted.
                                    siteProp.ComponentID = deviceOrGrp.SiteComponentID;
                                    if (!allExistProps.ContainsKey(siteProp.PropID))
                                    {
                                        BELLATORSiteComponentProperty newSiteCompProp = ConverMaterPropToSiteCompProp(siteProp);
                                        newSiteCompProp.ComponentID = deviceOrGrp.SiteComponentID;
                                        _siteCompProperties.Add(newSiteCompProp);
                                        // The new property goes into the form's change collection
                                        // and into the selected component's own Properties list.
                                        deviceOrGrp.Properties.Add(newSiteCompProp);

                                        string sType = (newSiteCompProp.Type == null) ? "" : newSiteCompProp.Type.ToString(SymConverter.Culture);
                                        if (sType == "1")//Type=1--Grouped Property 
                                            CreatePropertyValues(newSiteCompProp.ModeID, newSiteCompProp.ID);
                                        else
                                            ConvertMasterGrpPropertiesToSiteGroupProperties(newSiteCompProp, false);
                                    }
                                }
                            }
                        }
                        copyToAll = false;
                    }
                    else
                    {
                        copyToAll = false;
                        return;
                    }
                }
                if (writeAccess)
                {
                    // Every property still marked as an Add in the change collection gets its
                    // index-rule formulas created. The accumulated formulasToCommit collection is
                    // then committed in one call. This runs even when the grid was empty, in which
                    // case only earlier pending adds are processed.
                    foreach (BELLATORSiteComponentProperty siteCompProp in _siteCompProperties.GetChanges())
                    {
                        if (siteCompProp.ObjectState == Valnoria.Globals.Enums.DBOperation.Add)
                        {
                            CreateIndexRuleFormulas(siteCompProp);
                        }
                    }
                    _app.DBManagerObj.CommitCollection(formulasToCommit);
                }
            }
            catch (Exception exp)
            {
                Logger.LogMessage(typeof(SiteComponentEntry), "CopyMasterProperties :" + exp.Message, Logger.Level.Error);
            }
        }

        /// <summary>
        /// Does nothing, although SupportsPaste reports true.
        /// </summary>
        public void Paste()
        {

        }
        /// <summary>
        /// Does nothing, although SupportsCopy reports true.
        /// </summary>
        public void Copy()
        {

        }
        /// <summary>
        /// Prints the grid only while a cell is active. The false argument is passed straight
        /// through to PrintData.
        /// </summary>
        public void Print()
        {
            // Trigger printing of grid if the current table has an active call.
            if (gridSiteComponent.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
                gridGroupingPrint.PrintData(gridSiteComponent,false);
            }
        }
        /// <summary>
        /// Does nothing. SupportsDelete reports false, so the container is told delete is not
        /// offered.
        /// </summary>
        public void Delete()
        {
            
        }

        /// <summary>
        /// Does nothing. SupportsArrangeColumns reports false.
        /// </summary>
        public void ArrangeColumns()
        {
        }
        /// <summary>
        /// Shows the wait cursor while the shared grid utility clears the grid's filters, then
        /// restores the default cursor.
        /// </summary>
        public void ClearFilter()
        {
            this.Cursor = Cursors.WaitCursor;
            SyncGridUtilities.ClearFilter(gridSiteComponent);
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Import is refused with an information message unless the grid cursor is on a data record
        /// rather than a caption, summary or nested-table element.
        /// </summary>
        public void ImportToExcel()
        {
            // Trigger excel import for the grid.
            if (gridSiteComponent.TableControl.Table.CurrentRecord == null)
            {
                BELLATORMessagBox.ShowMessage("SID_IMPORT_FROM_EXCEL_DENIED", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }            SyncGridUtilities.ImportFromExcel(gridSiteComponent);

        }
        /// <summary>
        /// Opens the export dialog over this grid only while a cell is active. Otherwise it shows
        /// the localized export-error text.
        /// </summary>
        public void Export()
        {
            // Trigger excel export if a cell in the grid is active.
            if (gridSiteComponent.TableControl.CurrentCell.IsActive == true)
            {
                ExportToExcel exportToExcel = new ExportToExcel(gridSiteComponent);
                exportToExcel.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }
        /// <summary>
        /// Level navigation does nothing here, consistent with SupportsLevel returning false.
        /// </summary>
        public void RightLevel()
        {
        }
        public void LeftLevel()
        {

        }
        public void UpLevel()
        {
        }
        public void DownLevel()
        {
        }

        /// <summary>
        /// The Supports* methods give fixed answers that tell the ILRRUIContainer host which
        /// commands this form takes part in. Each returns a constant, so the answers never depend
        /// on grid state.
        /// </summary>
        public bool SupportsCopy()
        {
            return true;
        }

        public bool SupportsPaste()
        {
            return true;
        }

        public bool SupportsExport()
        {
            return true;
        }

        public bool SupportsSave()
        {
            return true;
        }

        public bool SupportsRefresh()
        {
            return true;
        }

        public bool SupportsDelete()
        {
            return false;
        }

        public bool SupportsPrint()
        {
            return true;
        }

        public bool SupportsArrangeColumns()
        {
            return false;
        }

        public bool SupportsClearFilter()
        {
            return true;
        }

        public bool SupportsInsertNewRows()
        {
            return true;
        }

        public bool SupportsImportToExcel()
        {
            return true;
        }

        public bool SupportsSelectionPaste()
        {
            return true;
        }

        public bool SupportsLevel()
        {
            return false;
        }

        /// <summary>
        /// Pastes the selection; for the master plant item column the top value is copied down
        /// to the rows below until the next plant item that has a master plant item.
        /// </summary>
        public void SelectionPaste()
        {
            // Failures are logged at debug level and swallowed, so a failed paste leaves the grid
            // as it was at the point of failure.
            try
            {
                int rowIndex = gridSiteComponent.TableControl.CurrentCell.RowIndex;
                int colIndex = gridSiteComponent.TableControl.CurrentCell.ColIndex;
                // The header text of the current cell's column is compared with the localized
                // "master plant item" header. Only that column gets the fill-down behaviour. Every
                // other column uses the generic selection paste.
                string headerText = gridSiteComponent.TableControl.Table.TableModel.GetColumnDescriptorAt(rowIndex, colIndex).HeaderText;
                if (headerText == BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEM"))
                {
                    GridRangeInfoList selectedRanges = gridSiteComponent.TableControl.Model.SelectedRanges;
                    if (selectedRanges == null)
                        return;
                    // Fill-down runs only for a single rectangular block of cells. Multiple
                    // ranges, or whole-row or whole-column selections, do nothing in this column.
                    if (selectedRanges.Count == 1 && selectedRanges.ActiveRange.IsCells)
                    {
                        GridRangeInfo activeRange = selectedRanges.ActiveRange;
                        if (activeRange == null)
                            return;
                        for (int col = activeRange.Left; col <= activeRange.Right; col++)
                        {
                            // Copying happens only when the current record is a plant item whose
                            // MasterComponentType is not null. The current record, not the top row
                            // of the range, makes this check.
                            GridRecord currentRecord = gridSiteComponent.TableControl.Table.CurrentRecord as GridRecord;
                            if (currentRecord == null)
                                return;
                            BELLATORSiteComponent siteComp = currentRecord.GetData() as BELLATORSiteComponent;
                            if (siteComp != null && siteComp.MasterComponentType != null)
                            {
                                // The top cell's value is copied downward and stops just before
                                // the first row whose plant item already has a master type. For a
                                // selection of rows 3 to 6 where row 5 has a master type, only row
                                // 4 is filled, and rows 5 and 6 keep their values.
                                object topValue = gridSiteComponent.TableControl.Model[activeRange.Top, col].CellValue;
                                for (int row = activeRange.Top + 1; row <= activeRange.Bottom; row++)
                                {
                                    BELLATORSiteComponent rowSiteComp = gridSiteComponent.TableControl.Model.GetDisplayElementAt(row).GetData() as BELLATORSiteComponent;
                                    if (rowSiteComp != null && rowSiteComp.MasterComponentType != null)
                                    {
                                        break;
                                    }
                                    gridSiteComponent.TableControl.Model[row, col].CellValue = topValue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    SyncGridUtilities.PasteSelection(gridSiteComponent);
                }
            }
            catch (Exception exp)
            {
                Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellKeyDown Event:" + exp.Message, Logger.Level.Debug);
            }
        }

        public void InsertNewRows()
        {
            // The requested row count is read before the result is checked, but rows are inserted
            // only when the dialog closes with OK.
            InsertNewRowsForm insertNewRowsForm = new InsertNewRowsForm();
            System.Windows.Forms.DialogResult dr = insertNewRowsForm.ShowDialog(this);
            int newRows = insertNewRowsForm.iNewRows;
            if (dr == DialogResult.OK)
            {
                SyncGridUtilities.InsertNewRows(gridSiteComponent, newRows);
            }
        }

        /// <summary>
        /// The tab control hosting this form, kept in _parentTabControl for the container.
        /// </summary>
        public System.Windows.Forms.TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        /// <summary>
        /// The tab page hosting this form, kept in _parentTabPage.
        /// </summary>
        public System.Windows.Forms.TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }
        #region Event Calls
        /// <summary>
        /// Validate user write access for editing for SiteComponents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridSiteComponent_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            //Check Access Control to update
            bool writeAccess = false;
            // editFlag is cleared at the start of every context change. It becomes true again only
            // through the PropertyValues branch below.
            editFlag = false;
            // The permission check runs for focus changes and record changes alike. It needs "U"
            // in the role's permission string for the "Plant Items Attributes" entity.
            if (e.Action == CurrentRecordAction.CurrentFocusChange || e.Action == CurrentRecordAction.CurrentRecordChange)
            {
                LRRUIEntity uiEntity = BELLATORModel.UIEntities.GetUIEntityByName("Plant Items Attributes");
                if (uiEntity != null)
                {
                    BELLATORAccessControlUIEntity accessEntity = BELLATORModel.AccessControlUIEntities.GetUIAccessControlByRoleIDandEntityID(BELLATORModel.CurrentRoleID, uiEntity.UIEntitiesID);
                    if (accessEntity != null)
                    {
                        if (!accessEntity.AccessPermissions.Contains("U"))
                        {
                            // A record change only publishes the formula context; the refusal is told on a focus change.
                            if (e.Action == CurrentRecordAction.CurrentFocusChange)
                            {
                                // Setting Cancel on the focus change keeps the cursor from moving
                                // into a position this role may not edit.
                                MessageBox.Show(" User " + _app.LoggedUser + " does not have the updating previlages for this screen", "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            writeAccess = true;
                        }
                    }
                }

                // On a focus change to a non-record element, the loop follows the table's current
                // element through nested tables. It keeps the last nested table that has a child
                // table. When that innermost table is "Properties", the record's unit is set for
                // the model's current measurement system.
                if (gridSiteComponent.TableControl.Table.CurrentRecord == null && writeAccess && e.Action == CurrentRecordAction.CurrentFocusChange)
                {
                    Syncfusion.Grouping.Element curEx = gridSiteComponent.TableControl.Table.CurrentElement;
                    GridNestedTable gridNestedtable = curEx as GridNestedTable;

                    GridNestedTable nextNestedTable;
                    nextNestedTable = gridNestedtable;

                    GridTableDescriptor descriptor = null;
                    GridTableModel gridtable = new GridTableModel();
                    while (nextNestedTable != null && nextNestedTable.ChildTable != null)
                    {
                        gridNestedtable = nextNestedTable;
                        nextNestedTable = gridNestedtable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        descriptor = gridNestedtable.ParentTable.ParentTableDescriptor;
                    }

                    Group childGroup = gridNestedtable.ChildTable;
                    if (childGroup.Name == "Properties")
                    {
                        BELLATORMeasurementSystem measSystem = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
                        BELLATORMeasurementSystemDefinitions measSystemDef = BELLATORModel.ChildModel.MeasSysDef.GetUOMTypesForMSID(measSystem.ID);

                        BELLATORSiteComponentProperty scProperty = e.Record.GetData() as BELLATORSiteComponentProperty;
                        if (scProperty != null)
                        {
                            // The locale unit for the property's UOM type is written to the
                            // property, and the same value becomes ModelUOM on each of its stored
                            // property values.
                            string modelUnit = measSystemDef.GetLocaleUOM(measSystem.ID, scProperty.UOMTypeID);
                            scProperty.UOM = modelUnit;
                            List<IPropertyValue> spv = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(scProperty.ID);
                            if (spv != null)
                            {
                                for (int scpIndex = 0; scpIndex < spv.Count; scpIndex++)
                                {
                                    BELLATORSiteComponentPropertyValue scpv = spv[scpIndex] as BELLATORSiteComponentPropertyValue;
                                    scpv.ModelUOM = modelUnit;
                                }
                            }
                        }
                    }
                }
            }
            // Record changes are handled only when write access was granted in this same call.
            if (e.Action == CurrentRecordAction.CurrentRecordChange && writeAccess)
            {
                if (gridSiteComponent.TableControl.Table.CurrentRecord == null)
                {
                    Syncfusion.Grouping.Element curEx = gridSiteComponent.TableControl.Table.CurrentElement;
                    GridNestedTable gridNestedtable = curEx as GridNestedTable;

                    GridNestedTable nextNestedTable;
                    nextNestedTable = gridNestedtable;

                    GridTableDescriptor descriptor = null;
                    GridTableModel gridtable = new GridTableModel();
                    while (nextNestedTable != null && nextNestedTable.ChildTable != null)
                    {
                        gridNestedtable = nextNestedTable;
                        nextNestedTable = gridNestedtable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        descriptor = gridNestedtable.ParentTable.ParentTableDescriptor;
                    }


                    // The parent record's Type is read as text, with null read as an empty string.
                    string typeid = gridNestedtable.ParentRecord.GetValue("Type") == null ? "" : gridNestedtable.ParentRecord.GetValue("Type").ToString();
                    Group childGroup = gridNestedtable.ChildTable;
                   

                  

                    if (childGroup.Name.Equals("PropertyValues"))
                    {
                        
                        // Caption rows of the PropertyValues table carry no value record, so they
                        // leave the formula context unchanged.
                        if (e.Record.IsCaption())
                            return;

                        string currentmode = e.Record.GetRecord().GetValue("ModeID") == null ? "" : e.Record.GetRecord().GetValue("ModeID").ToString();
                        string PrentModeID = gridNestedtable.ParentRecord.GetValue("ModeID") == null ? "" : gridNestedtable.ParentRecord.GetValue("ModeID").ToString();
                        string PrentSCID = e.Record.GetRecord().GetValue("ID") == null ? "" : e.Record.GetRecord().GetValue("ID").ToString();

                        // The static formula data store is pointed at the selected property value.
                        // It gets the value's mode and ID, grouped attributes are shown, the
                        // lookup IDs are cleared, and the source collection is named by type. This
                        // context stays in place for whatever reads it after this event.
                        BELLATORFormulaDataStore.ModeID = currentmode;
                        BELLATORFormulaDataStore.SourceObjectID = PrentSCID;
                        BELLATORFormulaDataStore.ShowGroupedAttributes = true;
                        BELLATORFormulaDataStore.SourceLookupPropertyID = null;
                        BELLATORFormulaDataStore.SourceLookupQualifierID = null;
                        BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteComponentPropertyValue).ToString();

                        string collPID = gridNestedtable.ParentRecord.GetValue("PropertyID") == null ? "" : gridNestedtable.ParentRecord.GetValue("PropertyID").ToString();

                        BELLATORSiteComponentPropertyValue propValue = null;
                        try
                        {
                            // A record whose data is not a site-component property value fails the
                            // cast. The failure is logged and propValue stays null, so the parent
                            // row's PropertyID is used as the source property instead.
                            propValue = (BELLATORSiteComponentPropertyValue)e.Record.GetData();
                        }
                        catch (Exception exp)
                        {
                            Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_CurrentRecordContextChange Event:" + exp.Message, Logger.Level.Debug);
                        }
                        if (propValue != null)
                        {
                            BELLATORFormulaDataStore.SourcePropertyID = propValue.SiteComponentPropertyID;
                        }
                        else
                        {
                            BELLATORFormulaDataStore.SourcePropertyID = collPID;
                        }

                        // With a master property ID and a value object, editability comes from the
                        // value's own GetEditableState. Without either one, the cell is editable.
                        if (collPID != "")
                        {
                            bool oValue = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(collPID).Overridable;
                            if (propValue != null)
                            {
                                IPropertyValue propertyValue = propValue;
                                editFlag = propertyValue.GetEditableState();
                            }
                            else
                            {
                                editFlag = true;
                            }
                        }
                        else
                        {
                            editFlag = true;
                        }
                        
                    }

                    string str = "";
                }
            }
        }

        /// <summary>
        /// The start-editing event is wired to this handler, but the handler takes no action.
        /// </summary>
        private void gridSiteComponent_TableControlCurrentCellStartEditing(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventArgs e)
        {
           
        }
        #endregion
    }
}
