/*
 * Holds the form's command methods and UI event handlers for a query results view. Container
 * commands such as save, print, preview, export and clear sort act on the current grid view
 * controller held in iGridView, and do nothing or show a prompt when it has not been created.
 * Checking site components, component types or aggregates rebuilds the derived master and
 * site-specific property lists, always followed by createAggregateProperties. The transpose button
 * picks one of four grid controllers from transposeFlag and the group-mode checkbox, then reloads
 * its panels and reapplies the hidden properties and components from the two filter windows.
 * Header checkbox cells keep their state in CheckBoxValue for the plant items grid and in
 * propertiesCheckBoxValue, keyed by component ID, for the properties grid.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.ColorSchemes;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.Utils;
using Fenvevel.Utils;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    /// <summary>
    /// Summary description for InputOutputViews.
    /// </summary>
    public partial class InputOutputViews : Form, ILRRUIContainer, ILRRUISpecificContainer
    {
        /// <summary>
        /// SaveQuery
        /// </summary>
        public void SaveQuery()
        {
            // With no grid view controller there is no result to save, so only a prompt is shown
            // and IsChanged is left as it was.
            if (iGridView == null)
            {
                MessageBox.Show("Please execute the query before saving!");
            }
            else
            {
                string queryName = cmbOpen.Text;
                // A selected item whose value is "0" is not taken as a named query, so the dialog
                // opens with a blank name instead of the combo text; btnTranspose_Click likewise
                // loads no saved criteria items for ID "0".
                if ((cmbOpen.SelectedValue != null) && (cmbOpen.SelectedValue.ToString() == "0")) queryName = "";
                // The dialog text is localised before it is shown, and its name, description,
                // level and published flag are passed on to the four-argument SaveQuery overload.
                SaveQueryForm dlg1 = new SaveQueryForm(queryName,"Query");
                //Starts: Language localization
                InternationalizationUtils.GetControlText(dlg1, null);
                //Ends: Language localization
                DialogResult res = dlg1.ShowDialog();
                if (res == DialogResult.OK)
                {
                    SaveQuery(dlg1.queryName, dlg1.queryDesc, dlg1.SelectedLevel, dlg1.IsPublished);
                    // IsChanged is cleared only when the query was saved.
                    IsChanged = false;
                }
            }
        }

        /// <summary>
        /// CopyMasterProperties
        /// </summary>
        public void CopyMasterProperties()
        {
        }

        /// <summary>
        /// Paste
        /// </summary>
        public void Paste()
        {
        }

        /// <summary>
        /// Copy
        /// </summary>
        public void Copy()
        {
        }

        /// <summary>
        /// Print
        /// </summary>
        public void Print()
        {
            // Printing goes through the current controller; with no controller yet the call has no
            // effect.
            if (iGridView != null)
                iGridView.Print();
        }

        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
        }

        /// <summary>
        /// ArrangeColumns
        /// </summary>
        public void ArrangeColumns()
        {
        }

        /// <summary>
        /// ClearFilter
        /// </summary>
        public void ClearFilter()
        {
        }

        /// <summary>
        /// InsertNewRows
        /// </summary>
        public void InsertNewRows()
        {
        }

        /// <summary>
        /// ImportToExcel
        /// </summary>
        public void ImportToExcel()
        {
        }

        /// <summary>
        /// Export
        /// </summary>
        public void Export()
        {
            // Export() is called twice, once to test for null and once to get the data for the
            // dialog; if either the controller or its export result is missing, the localised
            // export error is shown instead.
            if (iGridView != null && iGridView.Export() != null)
            {
                ExportToExcel exportToExcelDialog = new ExportToExcel(iGridView.Export());
                exportToExcelDialog.ShowDialog(this);
            }
            else
            {
                MessageBox.Show(this, HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
            }
        }

        /// <summary>
        /// SelectionPaste
        /// </summary>
        public void SelectionPaste()
        {
        }

        /// <summary>
        /// RightLevel
        /// </summary>
        public void RightLevel()
        {
        }

        /// <summary>
        /// LeftLevel
        /// </summary>
        public void LeftLevel()
        {
        }

        /// <summary>
        /// UpLevel	
        /// </summary>
        public void UpLevel()
        {
        }

        /// <summary>
        /// DownLevel
        /// </summary>
        public void DownLevel()
        {
        }

        /// <summary>
        /// SupportsMasterPropertiesCopy
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsMasterPropertiesCopy()
        {
            // Of the Supports queries here, only export, save, print, clear sort and results
            // filter answer true; all the others answer false.
            return false;
        }

        /// <summary>
        /// SupportsCopy
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsCopy()
        {
            return false;
        }

        /// <summary>
        /// SupportsPaste
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsPaste()
        {
            return false;
        }

        /// <summary>
        /// SupportsExport
        /// </summary>
        /// <returns>true</returns>
        public bool SupportsExport()
        {
            return true;
        }

        /// <summary>
        /// SupportsSave
        /// </summary>
        /// <returns>true</returns>
        public bool SupportsSave()
        {
            return true;
        }

        /// <summary>
        /// SupportsRefresh
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsRefresh()
        {
            return false;
        }

        /// <summary>
        /// SupportsDelete
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsDelete()
        {
            return false;
        }

        /// <summary>
        /// SupportsPrint
        /// </summary>
        /// <returns>true</returns>
        public bool SupportsPrint()
        {
            return true;
        }

        /// <summary>
        /// SupportsArrangeColumns
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsArrangeColumns()
        {
            return false;
        }

        /// <summary>
        /// SupportsClearFilter
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsClearFilter()
        {
            return false;
        }

        /// <summary>
        /// SupportsInsertNewRows
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsInsertNewRows()
        {
            return false;
        }

        /// <summary>
        /// SupportsImportToExcel
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsImportToExcel()
        {
            return false;
        }

        /// <summary>
        /// SupportsSelectionPaste
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsSelectionPaste()
        {
            return false;
        }

        /// <summary>
        /// SupportsLevel	
        /// </summary>
        /// <returns>false</returns>
        public bool SupportsLevel()
        {
            return false;
        }

        /// <summary>
        /// ParentTabControl
        /// </summary>
        public TabControl ParentTabControl
        {
            // Plain accessors over _parentTabControl and _parentTabPage; nothing in these handlers
            // reads them.
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        /// <summary>
        /// ParentTabPage
        /// </summary>
        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }

        /// <summary>
        /// cmbOpen_DataSourceChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOpen_DataSourceChanged(object sender, EventArgs e)
        {
            cmbOpen.Refresh();
        }

        /// <summary>
        /// dateTimePicker2_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            // dateTimePicker2 feeds startDateTime and dateTimePicker1 feeds endDateTime, each
            // updated on every value change.
            startDateTime = dateTimePicker2.Value;
        }

        /// <summary>
        /// dateTimePicker1_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            endDateTime = dateTimePicker1.Value;
        }

        /// <summary>
        /// btnSelectAll_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            bool checkedFlag = false;

            // The button text doubles as the toggle state: "Check All" selects everything and
            // flips the label, "Uncheck All" does the reverse. Any other text leaves the label as
            // it is and checkedFlag false, so every site component is deselected.
            if (btnSelectAll.Text == "Check All")
            {
                checkedFlag = true;
                btnSelectAll.Text = "Uncheck All";
            }
            else if (btnSelectAll.Text == "Uncheck All")
            {
                checkedFlag = false;
                btnSelectAll.Text = "Check All";
            }

            // Non-site-component items are skipped by the as-cast null test instead of throwing.
            IEnumerator myEnumerator = _bellatorSiteComps.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSiteComponent sitecomp = myEnumerator.Current as BELLATORSiteComponent;
                if (sitecomp != null)
                    sitecomp.IsSelected = checkedFlag;
            }
            // The grid is refreshed to show the new check states, and then the derived property
            // lists are rebuilt from the changed selection.
            gridPlantItems.Refresh();
            gridPlantItems_ValueChanged();
        }

        /// <summary>
        /// CheckUncheckMasterProperties
        /// </summary>
        /// <param name="checkedFlag"></param>
        /// <param name="compID"></param>
        private void CheckUncheckMasterProperties(bool checkedFlag, string compID)
        {
            // Selects or clears every master property belonging to one component;
            // gridProperties2_SaveCellText calls it when that component's header checkbox changes.
            // Example: compID "C1" with checkedFlag true marks every property whose ComponentID is
            // "C1" and leaves the others alone.
            IEnumerator myEnumerator = _bellatorMasterProperties.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORMasterProperty masterProperty = myEnumerator.Current as BELLATORMasterProperty;
                if (masterProperty != null && masterProperty.ComponentID == compID)
                    masterProperty.IsSelected = checkedFlag;
            }
            gridProperties2.Refresh();
        }

        /// <summary>
        /// CheckUncheckSiteSpecificProperties
        /// </summary>
        /// <param name="checkedFlag"></param>
        /// <param name="siteCompID"></param>
        private void CheckUncheckSiteSpecificProperties(bool checkedFlag, string siteCompID)
        {
            // Same pattern as CheckUncheckMasterProperties, applied to the plant-specific site
            // properties and matched on ComponentID.
            IEnumerator myEnumerator = siteComponentPlantSpecificProps.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                BELLATORSiteComponentProperty siteProp = myEnumerator.Current as BELLATORSiteComponentProperty;
                // Every item is cast without a null check, so the collection must hold only
                // BELLATORSiteComponentProperty objects.
                if (siteProp.ComponentID == siteCompID)
                    siteProp.IsSelected = checkedFlag;
            }
            gridSiteSpecificProperties.Refresh();
        }

        /// <summary>
        /// CheckForIOViewsChanges
        /// </summary>
        public void CheckForIOViewsChanges(Form frm, bool fromRun)
        {
            // The shared check gets all the state it needs as arguments: the changed flag, the
            // current controller, the property filter window, the last-saved flag, the query
            // combo, docking manager, filter panel and application object. fromRun is true when a
            // run started the check and false when closing does.
            GridCheckForViewChanges.CheckForViewChanges(IsChanged, null, null, frm, iGridView, _rsProperties, _isLastQuerySaved, cmbOpen, dockingManager1, pnlFilterSection, _bellatorApp, fromRun);
          
        }

        /// <summary>
        /// gridPlantItems_ValueChanged
        /// </summary>
        private void gridPlantItems_ValueChanged()
        {
            // The order matters to callers: the master and site-specific lists are rebuilt first,
            // then the aggregate properties.
            createMasterAndSiteSpecificProperties();
            createAggregateProperties();
        }

        /// <summary>
        /// createMasterAndSiteSpecificProperties
        /// </summary>
        private void createMasterAndSiteSpecificProperties()
        {
            // All four derived collections are emptied first, so the result depends only on the
            // current selection. With no selected site component, they all stay empty.
            _bellatorMasterComponents2.Clear();
            _bellatorMasterProperties.Clear();
            siteComponentPlantSpecificProps.Clear();
            siteComponentPlantSpecific.Clear();
            ArrayList mastercheckedarray = new ArrayList();
            ArrayList propsCheckedArray = new ArrayList();

            // foreach casts each item, so _bellatorSiteComps must hold only BELLATORSiteComponent
            // objects.
            foreach (BELLATORSiteComponent sitecomp in _bellatorSiteComps)
            {
                if (sitecomp.IsSelected)
                {
                    // Properties are fetched per selected site component; with n selected
                    // components there are n lookups.
                    BELLATORSiteComponentProperties propColl = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(sitecomp.SiteComponentID);

                    foreach (BELLATORSiteComponentProperty siteComponentProperty in propColl)
                    {
                        // A property with no PropertyID and Type "1" counts as plant specific: it
                        // goes to siteComponentPlantSpecificProps, and its owning site component
                        // goes to siteComponentPlantSpecific at most once.
                        if (siteComponentProperty.PropertyID == null || siteComponentProperty.PropertyID == "")
                        {
                            if (siteComponentProperty.Type == "1")
                            {
                                siteComponentPlantSpecificProps.Add(siteComponentProperty);
                                BELLATORSiteComponent masterComp = _bellatorSiteComps.GetSiteComponentByID(siteComponentProperty.ComponentID);
                                if (!(siteComponentPlantSpecific.Contains(masterComp)))
                                    siteComponentPlantSpecific.Add(masterComp);                                
                            }
                        }
                        // Every property's PropertyID is recorded once, including null or empty
                        // ones. Two selected components that both carry property "P7" add "P7" a
                        // single time, so its master properties are matched once.
                        if (!propsCheckedArray.Contains(siteComponentProperty.PropertyID))
                        {
                            propsCheckedArray.Add(siteComponentProperty.PropertyID);
                        }
                            
                    }

                    // Each master component type is added to _bellatorMasterComponents2 only once,
                    // however many selected site components share it.
                    if (!mastercheckedarray.Contains(sitecomp.MasterComponentType))
                    {
                        BELLATORMasterComponent mastercomp = _bellatorMasterComponents.GetMasterComponentByID(sitecomp.MasterComponentType);
                        _bellatorMasterComponents2.Add(mastercomp);
                        mastercheckedarray.Add(sitecomp.MasterComponentType);
                    }
                }
            }

            for (int i = 0; i < propsCheckedArray.Count; i++)
            {
                // A null ID becomes "", so it can only match master properties whose PropID equals
                // "". The order of IDs here sets the order of _bellatorMasterProperties.
                string propertyID = propsCheckedArray[i] == null ? "" : propsCheckedArray[i].ToString();
                foreach (BELLATORMasterProperty masterproperty in bellatorMasterProperties)
                {
                    // With bImplementer set, every Type "1" master property matching an ID is
                    // listed; otherwise only those with IsExposed. A master property is added once
                    // for each matching ID, so duplicate PropIDs in bellatorMasterProperties give
                    // duplicate rows.
                    if (bImplementer)
                    {
                        if (masterproperty.PropID == propertyID && masterproperty.Type == "1")
                        {
                            _bellatorMasterProperties.Add(masterproperty);
                        }
                    }
                    else
                    {

                        if (masterproperty.PropID == propertyID && masterproperty.Type == "1" && masterproperty.IsExposed)
                        {
                            _bellatorMasterProperties.Add(masterproperty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// gridPlantItems_RecordValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridPlantItems_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            gridPlantItems_ValueChanged();
        }

        /// <summary>
        /// gridMasterPlantItems_RecordValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridMasterPlantItems_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            checkPlantItems();
            checkAggregates();
        }

        /// <summary>
        /// InputOutputViews_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputOutputViews_Closing(object sender, CancelEventArgs e)
        {
            // The unsaved-changes check runs before the flags are reset, because it reads
            // IsChanged; it is told that a run did not trigger it.
            Form ioView = sender as Form;
            CheckForIOViewsChanges(ioView, false);
           BPropertyValChanged = false;
           IsChanged = false;
           // Unsubscribing stops the project modes event from keeping a reference to this form and
           // calling ProjectModes_ModesChanged after it closes.
           BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged); 
        }

        /// <summary>
        /// btnTranspose_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTranspose_Click(object sender, EventArgs e)
        {
            // Each click flips transposeFlag, so two clicks return to the original layout.
            if (transposeFlag == false)
                transposeFlag = true;
            else
                transposeFlag = false;
         

            if (iGridView != null)
            {
                // The outgoing controller has its bindings cleared and its reconnect handler
                // unsubscribed before the field is replaced.
                iGridView.ClearAllBindings();
                iGridView.UnSubscribeReconnectCompleted();
            }

            // The two if/else pairs together cover all four combinations of transposeFlag and
            // group mode, so exactly one new controller is always assigned: transposed or simple,
            // grouped or not.
            if (transposeFlag && !chkGroupMode.Checked)
            {
                iGridView = new GridTransposedViewController();

            }
            else if (!transposeFlag && !chkGroupMode.Checked)
            {
                iGridView = new GridSimpleViewController();
            }

            if (transposeFlag && chkGroupMode.Checked)
            {
                iGridView = new GridTransposedGroupedModeViewController();
            }
            else if (!transposeFlag && chkGroupMode.Checked)
            {
                iGridView = new GridSimpleGroupedModeViewController();
            }

            this.SuspendLayout();
            // arrange in the same order as the panel get arranged.
            ArrayList criteriaItems = new ArrayList();
            criteriaItems.Add(_siteComponents);
            criteriaItems.Add(_bellatorResultAggregates);

            BELLATORSearchCriteriaItemProperties itemProps = null;
            BELLATORSearchCriteria selectedSearchCriteria = cmbOpen.SelectedItem as BELLATORSearchCriteria;
            // A query is selected and is not the "0" item, so its saved criteria items are loaded
            // by ID. Single quotes in the ID are doubled so it stays one string literal in the
            // where clause. Otherwise itemProps stays null and LoadPanel gets null.
            if (selectedSearchCriteria != null && !selectedSearchCriteria.ID.Equals("0"))
            {
                itemProps = new BELLATORSearchCriteriaItemProperties();
                _bellatorApp.DBManagerObj.PopulateCollection(itemProps, " where SearchCriteriaID = '" + selectedSearchCriteria.ID.Replace("'", "''") + "'", false, true);
            }
            iGridView.LoadPanel(criteriaItems, itemProps);
            // The new controller takes the recording and trending flag from its checkbox before
            // its panels are collected.
            iGridView.ResetRecordingTrendingDisplayFlag(chkRecTrendingFlag.Checked);

            ArrayList ctrlCollection = iGridView.GetPanelCollection();
            // Old panels are removed before SetPanel adds the new controller's panel collection.
            // Layout stays suspended across the swap and is resumed with a full layout pass
            // afterwards.
            pnlGridContainer.Controls.Clear();


               SetPanel(ctrlCollection);
                this.ResumeLayout(true);
                pnlRun.Visible = true;
   
            // Unselected entries from the property and component filter windows are reapplied to
            // the new controller, so swapping the layout keeps the user's filtering.
            iGridView.HideProperties(_rsProperties.UnSelectedRecords);
            iGridView.HideComponents(_rsComponents.UnSelectedRecords);
        }

        /// <summary>
        /// SetPanelHeight
        /// </summary>

        private void SetPanelHeight()
        {
            // The panel count is half the container's child count. Example: 4 children give 2
            // panels, and with pnlFull 600 high, pnlRun 40 and a 17-pixel scroll bar, each panel
            // gets (600 - 57) / 2 = 271 with integer division. With fewer than two children
            // nothing is resized.
            int panelCount = pnlGridContainer.Controls.Count / 2;
            if (panelCount!=0)
            {
                int height = pnlFull.Height - (pnlRun.Size.Height+ SystemInformation.HorizontalScrollBarHeight);
                int noPnlHeight = height / panelCount;
                foreach (Control ctrl in pnlGridContainer.Controls)
                {
                    // Only children whose exact runtime type is Panel are resized; subclasses of
                    // Panel do not match this test.
                    if (ctrl.GetType() == typeof(System.Windows.Forms.Panel))
                    {
                        ctrl.Height = noPnlHeight;
                    }
                }
            }
     

        }
        /// <summary>
        /// checkedListBox1_ItemCheck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so the handler relies on e.NewValue
            // and not on CheckedItems. The component type is found by the item's display text.
            string compTypeName = checkedListBox1.Items[e.Index].ToString();
            BELLATORComponentType compType = bellatorComptypes.GetComponentTypeByName(compTypeName);

            // Every master component of that type is resolved in turn against
            // _bellatorMasterComponents by ID, and the site components linked to it are then added
            // or removed.
            BELLATORMasterComponents filteredMasterComponents = BELLATORModel.Model.FilterMasterComponentsByComponentTypeID(compType.ID);

            foreach (BELLATORMasterComponent filteredMaster in filteredMasterComponents)
            {
                BELLATORMasterComponent masterComponent = _bellatorMasterComponents.GetMasterComponentByID(filteredMaster.ID);
                // Both branches reset the master component's IsSelected to false. Checking a type
                // adds its site components to _bellatorSiteComps only when missing; unchecking removes
                // them only when present.
                if (e.NewValue == CheckState.Checked)
                {
                    masterComponent.IsSelected = false;
                    _bellatorMasterComponents.Add(masterComponent);
                    if (_bellatorSiteComps2 != null)
                    {
                        // _bellatorSiteComps2 supplies the site components to consider; each one
                        // whose master type matches the current master component is handled below.
                        // When it is null, only the master component list changes.
                        IEnumerator myEnumerator = _bellatorSiteComps2.GetEnumerator();
                        while (myEnumerator.MoveNext())
                        {
                            BELLATORSiteComponent sitecomp = myEnumerator.Current as BELLATORSiteComponent;
                            if (sitecomp.MasterComponentType == masterComponent.ID)
                            {
                                BELLATORSiteComponent sitePlant = _bellatorSiteComps.GetSiteComponentByID(sitecomp.SiteComponentID);
                                if (!_bellatorSiteComps.Contains(sitePlant))
                                {
                                    _bellatorSiteComps.Add(sitePlant);
                                }
                            }

                        }
                    }
                }
                else
                {
                    masterComponent.IsSelected = false;
                    _bellatorMasterComponents.Remove(masterComponent);
                    if (_bellatorSiteComps2 != null)
                    {
                        IEnumerator myEnumerator = _bellatorSiteComps2.GetEnumerator();
                        while (myEnumerator.MoveNext())
                        {
                            BELLATORSiteComponent sitecomp = myEnumerator.Current as BELLATORSiteComponent;
                            if (sitecomp.MasterComponentType == masterComponent.ID)
                            {
                                BELLATORSiteComponent sitePlant = _bellatorSiteComps.GetSiteComponentByID(sitecomp.SiteComponentID);
                                if (_bellatorSiteComps.Contains(sitePlant))
                                {
                                    _bellatorSiteComps.Remove(sitePlant);
                                }
                            }

                        }
                    }
                }
            }
            // Whatever branch ran, the derived property and aggregate lists are rebuilt from the
            // changed site component set.
            createMasterAndSiteSpecificProperties();
            createAggregateProperties();

        }

        /// <summary>
        /// FilterSiteComponents
        /// </summary>
        private void FilterSiteComponents()
        {
            IEnumerator myEnumerator = _bellatorSiteComps.GetEnumerator();
            // Items are gathered first and removed afterwards, because removing from _bellatorSiteComps
            // while its enumerator runs would invalidate it.
            ArrayList removeList = new ArrayList();
            while (myEnumerator.MoveNext())
            {
                BELLATORSiteComponent sitecomp = myEnumerator.Current as BELLATORSiteComponent;
                // Each site component is traced through its master component's ComponentID to a
                // component type, and kept only if that type's name is among the checked items in
                // checkedListBox1.
                string compID = BELLATORModel.Model.GetMasterComponentByID(sitecomp.MasterComponentType).ComponentID;
                BELLATORComponentType compType = bellatorComptypes.GetComponentTypeByID(compID);

                if (!checkedListBox1.CheckedItems.Contains(compType.Name))
                {
                    removeList.Add(sitecomp);
                }
            }
            for (int k = 0; k < removeList.Count; k++)
            {
                BELLATORSiteComponent sitecomp = removeList[k] as BELLATORSiteComponent;
                _bellatorSiteComps.Remove(sitecomp);
            }
        }

        /// <summary>
        /// btnPrint_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// dtPickerEnd_Validated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtPickerEnd_Validated(object sender, EventArgs e)
        {
            // Only a warning is shown; neither picker's value is changed, so an end before the
            // start stays in place.
            if (dtPickerEnd.Value < dtPickerStart.Value)
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DATE_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBoxBase1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string name;
            string bind = null;

            if (checkedListBox1.CheckedItems.Count > 0)
            {
                // Checked type names are joined with commas in list order. Example: "Pump" and
                // "Valve" checked give "Pump,Valve"; with nothing checked the text is cleared.
                for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
                {
                    name = checkedListBox1.CheckedItems[i].ToString();
                    bind = bind == null ? name : bind + "," + name;
                }
                comboBoxBase1.TextBox.Text = bind;
            }
            else
            {
                comboBoxBase1.TextBox.Text = "";
            }
        }

        private void ProjectModes_ModesChanged(object sender, EventArgs e)
        {
            // Mode changes can arrive before any controller exists; in that case there is nothing
            // to hide.
            if (iGridView == null)
                return;
            iGridView.HideModes();
        }

        public void ClearSort()
        {
            // Sorting is cleared on all five selection grids and then on the result view, when one
            // exists.
            GridUtilities.SyncGridUtilities.ClearSort(gridMasterPlantItems);
            GridUtilities.SyncGridUtilities.ClearSort(gridPlantItems);
            GridUtilities.SyncGridUtilities.ClearSort(gridProperties2);
            GridUtilities.SyncGridUtilities.ClearSort(gridSiteSpecificProperties);
            GridUtilities.SyncGridUtilities.ClearSort(gridAggregates);
            if (iGridView != null)
                iGridView.ClearSort();
        }

        public bool SupportsClearSort()
        {
            return true;
        }


        private void gridProperties2_TableControlCurrentCellKeyDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
        {
            // Marking the inner key event handled on the "Properties" table swallows keystrokes in
            // its current cell, so typing does not edit that table; other tables still get their
            // keys.
            if (e.TableControl.TableDescriptor.Name == "Properties")
            {
                e.Inner.Handled = true;
            }
        }

        private void gridProperties2_TableControlCurrentCellKeyPress(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventArgs e)
        {
            if (e.TableControl.TableDescriptor.Name == "Properties")
            {
                e.Inner.Handled = true;
            }
        }

        public void CopyUOMTypes()
        {
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

        private void gridAggregates_RecordValueChanged(object sender, RecordValueChangedEventArgs e)
        {
            // Any change in the aggregates grid triggers the same full rebuild as a change to the
            // plant item selection.
            createMasterAndSiteSpecificProperties();
            createAggregateProperties();
        }

        public void PrintPreview()
        {
            if (iGridView != null)
                iGridView.PrintPreview();
        }

        private void rsProperties_SelectedProperties(ArrayList arrayUnSelectedRecords)
        {
            // The filter window passes the records the user left unselected; iGridView must
            // already exist when this fires.
            iGridView.HideProperties(arrayUnSelectedRecords);
        }

        private void InputOutputViews_Activated(object sender, EventArgs e)
        {
            // A filter window reappears on activation only if ShowPropertyList or
            // ShowComponentList opened it, which sets IsWindowOpen.
            if (_rsProperties != null && _rsProperties.IsWindowOpen == true)
                _rsProperties.Show();
            if (_rsComponents != null && _rsComponents.IsWindowOpen == true)
                _rsComponents.Show();
        }

        private void InputOutputViews_Deactivate(object sender, EventArgs e)
        {
            // Both filter windows are hidden whenever the form loses activation; IsWindowOpen is
            // kept, so Activated can show them again.
            if (_rsProperties != null)
                _rsProperties.Hide();
            if (_rsComponents != null)
                _rsComponents.Hide();
        }

        public void ShowPropertyList()
        {
            if (_rsProperties != null)
            {
                // Setting IsWindowOpen first lets InputOutputViews_Activated bring the window back
                // after the form is deactivated and reactivated.
                _rsProperties.IsWindowOpen = true;
                _rsProperties.Show();
            }
        }

        public void ShowComponentList()
        {
            if (_rsComponents != null)
            {
                _rsComponents.IsWindowOpen = true;
                _rsComponents.Show();
            }
        }

        public bool SupportsResultsFilter()
        {
            return true;
        }

        private void _rsComponents_SelectedProperties(ArrayList arrayUnSelectedRecords)
        {
            // Same as rsProperties_SelectedProperties but for components; iGridView must already
            // exist.
            iGridView.HideComponents(arrayUnSelectedRecords);
        }

        private void gridPlantItems_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
        {
            // The checkbox column cannot be sorted, so a click on its header reaches the header
            // checkbox set up in gridPlantItems_QueryCellStyleInfo.
            if (e.Column.Name == "IsSelected")
            {
                e.AllowSort = false;
            }
        }
        private void TableControl_MouseUp(object sender, MouseEventArgs e)
        {
            int r, c;
            GridTableControl tableControl = sender as GridTableControl;
            // The mouse point is turned into a row and column, then hit-tested for the mouse
            // controller that would take the event.
            tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
            GridTableCellStyleInfo cell = tableControl.Model[r, c];
            Syncfusion.Windows.Forms.IMouseController controller;
            tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
            // When the hit test picks the controller named DragGroupHeader over a CheckBox cell,
            // the mouse-up is passed straight to that cell's renderer so the checkbox still gets
            // the click. sender must be a GridTableControl.
            if (controller != null && controller.Name == "DragGroupHeader" && cell.CellType == "CheckBox")
            {
                tableControl.GetCellRenderer(r, c).RaiseMouseUp(r, c, e);
            }

           
        }
        private void TableControl_MouseUp1(object sender, MouseEventArgs e)
        {
            int r, c;
            // Same handling as TableControl_MouseUp, but always for the "Properties" table of
            // gridProperties2, whatever the sender is.
            GridTableControl tableControl = gridProperties2.GetTableControl("Properties");
            tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
            GridTableCellStyleInfo cell = tableControl.Model[r, c];
            Syncfusion.Windows.Forms.IMouseController controller;
            tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
            if (controller != null && controller.Name == "DragGroupHeader" && cell.CellType == "CheckBox")
            {
                tableControl.GetCellRenderer(r, c).RaiseMouseUp(r, c, e);
            }


        }

        private void TableControl_MouseUp2(object sender, MouseEventArgs e)
        {
            int r, c;
            // Same handling again, for the "Properties" table of gridSiteSpecificProperties.
            GridTableControl tableControl = gridSiteSpecificProperties.GetTableControl("Properties");
            tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
            GridTableCellStyleInfo cell = tableControl.Model[r, c];
            Syncfusion.Windows.Forms.IMouseController controller;
            tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
            if (controller != null && controller.Name == "DragGroupHeader" && cell.CellType == "CheckBox")
            {
                tableControl.GetCellRenderer(r, c).RaiseMouseUp(r, c, e);
            }
        }


        private void gridPlantItems_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            // The IsSelected column's position is written into the class fields row and col on
            // every call. The header cell one column to its right becomes the checkbox: if
            // IsSelected maps to column 2, the header cell at ColIndex 3 is restyled.
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
            if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                // The header shows CheckBoxValue, which gridPlantItems_SaveCellText keeps up to
                // date.
                e.Style.CellValue = CheckBoxValue;
                e.Style.CellValueType = typeof(bool);
                e.Style.Enabled = true;
            }
            // The event is marked handled for every cell, not only the header checkbox.
            e.Handled = true;
        }

        private void gridPlantItems_SaveCellText(object sender, GridCellTextEventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo grStyle = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style;
            if (grStyle.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
            {
                // e.Text must parse as a Boolean ("True" or "False", any case); other text makes
                // bool.Parse throw. The parsed value is applied to every site component, and then
                // the derived lists are rebuilt.
                CheckBoxValue = bool.Parse(e.Text);
                IEnumerator myEnumerator = _bellatorSiteComps.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    BELLATORSiteComponent sitecomp = myEnumerator.Current as BELLATORSiteComponent;
                    if (sitecomp != null)
                        sitecomp.IsSelected = CheckBoxValue;
                }
                gridPlantItems.Refresh();
                gridPlantItems_ValueChanged();
                e.Handled = true;
            }
            else
            {
                // Any other saved cell whose text parses as false clears the header state, so the
                // header checkbox stops showing checked once a single row is unchecked. A true
                // value leaves the header as it is.
                if (!bool.Parse(e.Text))
                {
                    CheckBoxValue = false;
                    gridPlantItems.Refresh();
                }
            }
        }
        private void gridProperties2_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
        {
            e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row1, out col1);
            if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col1 + 1)
            {
                e.Style.CellType = "CheckBox";
                e.Style.ReadOnly = false;
                e.Style.CellAppearance = GridCellAppearance.Raised;
                bool value = false;
                // The header state is read for the component of the table's last element. Example:
                // if that element is a master property of component "C1" and
                // propertiesCheckBoxValue holds true for "C1", the header shows checked; with no
                // entry, or with other data, it shows false.
                int count = e.TableCellIdentity.Table.Elements.Count - 1;
                BELLATORMasterProperty prop = e.TableCellIdentity.Table.Elements[count].GetData() as BELLATORMasterProperty;
               
                if (prop != null)
                {
                    string compID = prop.ComponentID;
                    if (propertiesCheckBoxValue.ContainsKey(compID))
                    {
                        value = (bool)propertiesCheckBoxValue[compID];
                    }
                }
                e.Style.CellValue = value;
                e.Style.CellValueType = typeof(bool);
                e.Style.Enabled = true;
            }
            e.Handled = true;
        }
        private void gridProperties2_SaveCellText(object sender, GridCellTextEventArgs e)
        {
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo grStyle = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style;
            if (grStyle.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
            {

                // The component is taken from the table's last element, as in
                // gridProperties2_QueryCellStyleInfo, so both handlers read and write the same
                // key.
                int count = grStyle.TableCellIdentity.Table.Elements.Count - 1;
                BELLATORMasterProperty prop = grStyle.TableCellIdentity.Table.Elements[count].GetData() as BELLATORMasterProperty;
                bool value = bool.Parse(e.Text);
                if (prop != null)
                {
                    string compID = prop.ComponentID;
                    // The first save for a component adds its entry and later saves overwrite it.
                    // The matching master properties are then set to the same value and the grid
                    // refreshed.
                    if (!propertiesCheckBoxValue.ContainsKey(compID))
                        propertiesCheckBoxValue.Add(compID, value);
                    else
                    {
                        propertiesCheckBoxValue[compID] = value;
                    }
                    CheckUncheckMasterProperties(value, compID);
                }
                // The cell value is set and the event handled even when the last element is not a
                // master property; in that case no per-component state is stored.
                e.Style.CellValue = value;
                e.Handled = true;

            }

        }

    }



}
