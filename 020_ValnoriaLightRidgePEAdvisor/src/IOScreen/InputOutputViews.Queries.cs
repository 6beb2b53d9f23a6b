/*
 * Runs the input/output query for this form and saves it. btnExec_Click checks the date range and
 * that at least one mode is selected. It then gathers each selected site component with its
 * selected master and plant-specific properties, adds the selected aggregates through
 * createAggregateCollection, and loads both into a new grid controller and the result property and
 * component windows. PrepareQuery turns the current selections into a SearchCriteria bundle stored
 * on that controller. SaveQuery calls PrepareQuery after optionally replacing a same-named saved
 * query, then reloads the saved-query tables and rebinds cmbOpen. Save commits pending value edits
 * and stores the docking and grid layout. SaveQuery returns at once while iGridView is null, and
 * btnExec_Click is where this file creates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Valnoria.Globals.Enums;
using Syncfusion.Windows.Forms.Tools.XPMenus;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;

using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public partial class InputOutputViews : System.Windows.Forms.Form, ILRRUIContainer, ILRRUISpecificContainer
    {
        // a) For the selected modes, split up the site components that can be added to Input/Output graph by Master Component type.  
        //    The site comp type for which Site component properties are selected as a grid column one by one is retrieved.
        // b) Find the properties selected in the entire display
        // c) For modes and properties selected,  restructure data in component-modes-properties arrangement for display.
        private void btnExec_Click(object sender, EventArgs e)
        {

            try
            {
                // Reset at the very start of each run, before any of the checks below can return.
                transposeFlag = false;

                // The span is negative when the end is before the start, so its parts go negative
                // too. For example, an end one hour before the start gives Hours = -1 and the run
                // stops. A negative span under one second has all four parts at zero and passes.
                TimeSpan ts = endDateTime.Subtract(startDateTime);
                if (ts.Days < 0 || ts.Hours < 0 || ts.Minutes < 0 || ts.Seconds < 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_DATE_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // Only whether any mode has ViewSelection set matters here. The count is tested
                // against zero and later in the aggregate check.
                int modes = 0;
                foreach (BELLATORMode mode in Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes)
                {
                    if (mode.ViewSelection)
                        modes++;
                }
                if (modes == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_SELECT_MODE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // Opens the modes dialog so the user can pick modes. The run then ends and
                    // must be started again.
                    _bellatorApp.LRRUIManagerObj.ShowModesDialog();
                    return;
                }
                // Releases the previous controller's bindings and reconnect subscription before
                // the field is overwritten below.
                if (iGridView != null)
                {
                    iGridView.ClearAllBindings();
                    iGridView.UnSubscribeReconnectCompleted();
                }

                // The group-mode checkbox decides which controller type shows the results. A new
                // controller is built on every run.
                if (chkGroupMode.Checked)
                {
                    iGridView = new GridSimpleGroupedModeViewController();
                }
                else
                {
                    iGridView = new GridSimpleViewController();
                }

                int sites = 0;
                int properties = 0;
                BELLATORSiteComponents sComps = new BELLATORSiteComponents();
                BELLATORSiteComponentProperties allSiteCompProperties = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj;
                // Sorting by Name makes components reach sComps, and so the grid, in name order.
                _bellatorSiteComps.SortColumn = "Name";
                _bellatorSiteComps.Sort();
                for (int i = 0; i < _bellatorSiteComps.Count; i++)
                {
                    BELLATORSiteComponent sComp = _bellatorSiteComps[i];
                    BaseObject obj = sComp as BaseObject;
                    if (!obj.IsSelected) continue;
                    BELLATORSiteComponent pcSiteComp = sComp;
                    BELLATORSiteComponentProperties siteCompProperties = new BELLATORSiteComponentProperties();
                    foreach (BELLATORMasterProperty prop in _bellatorMasterProperties)
                    {
                        if (pcSiteComp == null) break;

                        // A master property applies to a component only when it is selected and
                        // its ComponentID equals the component's master type. For example, a
                        // selected property of type X is skipped for a component of type Y.
                        if (!prop.IsSelected || prop.ComponentID != pcSiteComp.MasterComponentType) continue;
                        // Looks up the component's own instance of the master property. A null
                        // result means this component does not carry it, so it is neither added
                        // nor counted.
                        BELLATORSiteComponentProperty siteProp = allSiteCompProperties.GetSiteCompPropFromMasterPropertyID(pcSiteComp.SiteComponentID, prop.PropID);
                        if (null == siteProp) continue;
                        string uom = siteProp.UOM;
                        // The site property object taken from the model collection is given the
                        // display unit chosen on the master property.
                        siteProp.UIUomID = prop.UIUomID;
                        siteCompProperties.Add(siteProp);
                        properties++;
                    }
                    // Plant-specific properties belong to a single site component, so they are
                    // matched on SiteComponentID rather than on master type.
                    foreach (BELLATORSiteComponentProperty prop in siteComponentPlantSpecificProps)
                    {
                        if (!prop.IsSelected || prop.ComponentID != sComp.SiteComponentID) continue;
                        BELLATORSiteComponentProperty siteProp = allSiteCompProperties.GetSiteCompPropFromID(prop.ID);
                        string uom = siteProp.UOM;
                        siteCompProperties.Add(siteProp);
                        properties++;
                    }
                    // Replaces the component's Properties with only the selected ones. pcSiteComp
                    // is the same object held in _bellatorSiteComps.
                    pcSiteComp.Properties = siteCompProperties;
                    sComps.Add(pcSiteComp);
                    // A selected component counts as a site even when none of its properties were
                    // selected.
                    sites++;
                }
                // The clone is used only to count distinct master component types below.
                BELLATORSiteComponents subCreatedCollection = sComps.Clone() as BELLATORSiteComponents;
                Hashtable htComps = new Hashtable();
                int id = 0;
                foreach (BELLATORSiteComponent sc in subCreatedCollection)
                {
                    // A component without a master type is keyed as the empty string, so all such
                    // components count as one type.
                    String mcType = (sc.MasterComponentType == null) ? "" : sc.MasterComponentType.ToString(SymConverter.Culture);
                    // The id rises by one per new type, so the sixth distinct type makes id 6 and
                    // stops the run. With types A to E the loop passes. A sixth type F shows the
                    // narrow-down message and returns before _siteComponents is replaced.
                    if (!htComps.ContainsValue(mcType))
                    {
                        htComps.Add(id, mcType);
                        id++;
                        if (id > 5)
                        {
                            BELLATORMessagBox.ShowMessage("SID_NERROW_DOWN_SEARCH", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                // The previous result set is emptied and then swapped for the collection built
                // above.
                _siteComponents.Clear();
                _siteComponents = sComps;
                // Fills _bellatorResultAggregates and returns the number of aggregate properties
                // selected. Each selected aggregate then counts as a site, so 0 components and 2
                // aggregates give sites = 2.
                int aggregates = createAggregateCollection();
                sites += _bellatorResultAggregates.Count;
                if (modes == 0 && sites == 0)
                {
                    BELLATORMessagBox.ShowMessage("SIT_ATLEASTMODE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (sites == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_ATLEASTSITE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Component and aggregate properties are counted together. For example, 0
                // component properties and 3 aggregate properties give 3, and the run continues.
                properties = properties + aggregates;
                if (properties == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_ATLEASTPROP", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The finally block closes this indicator on every exit path, including the early
                // returns above.
                BELLATORWaitWindowUtility.ShowPogressIndicator(BELLATORHeaderText.GetHeaderString(""));
                pnlGridContainer.Controls.Clear();
                // LoadPanel receives site components at index 0 and aggregates at index 1.
                ArrayList panelData = new ArrayList();
                panelData.Add(_siteComponents);
                panelData.Add(_bellatorResultAggregates);
                BELLATORSearchCriteriaItemProperties columnDataOrder = null;
                BELLATORSearchCriteria bellatorSearchCriteria = cmbOpen.SelectedItem as BELLATORSearchCriteria;
                // A saved query, other than the one with ID "0", supplies its stored column order.
                // Otherwise columnDataOrder stays null. The ID is quote-escaped because it is
                // placed inside a quoted SQL literal.
                if (null != bellatorSearchCriteria && !bellatorSearchCriteria.ID.Equals("0"))
                {
                    columnDataOrder = new BELLATORSearchCriteriaItemProperties();
                    _bellatorApp.DBManagerObj.PopulateCollection(columnDataOrder, " where SearchCriteriaID = '" + EscapeSqlLiteral(bellatorSearchCriteria.ID) + "'");
                }
                iGridView.LoadPanel(panelData, columnDataOrder);
                // Passes the recording/trending checkbox state to the new controller after the
                // panel is loaded.
                iGridView.ResetRecordingTrendingDisplayFlag(chkRecTrendingFlag.Checked);
                ArrayList colPanel = iGridView.GetPanelCollection();

                SetPanel(colPanel);

                if (null != dockingManager1)
                {
                    dockingManager1.HideAutoHiddenControl();
                    // Left padding equals the dock tab height, so the grid area starts beside the
                    // auto-hidden tab strip.
                    pnlFull.DockPadding.Left = dockingManager1.DockTabHeight;
                }
                pnlRun.Visible = true;
                // Both result windows are filled from the same two collections passed to the grid.
                // Each is bound, owned by this form, and wired to a selection-changed handler.
                _rsProperties.PropertyCollection = SearchRetrievalUtility.ShowPropertiesWindow(_siteComponents, _bellatorResultAggregates);
                _rsProperties.Text = "Result Properties Window";
                _rsProperties.BindGrid();
                _rsProperties.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(rsProperties_SelectedProperties);
                _rsProperties.Owner = this;
                _rsComponents.PropertyCollection = SearchRetrievalUtility.ShowComponents(_siteComponents, _bellatorResultAggregates);
                _rsComponents.Text = "Result Components Window";
                _rsComponents.BindGrid();
                _rsComponents.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
                _rsComponents.Owner = this;
                Bar searchBar = _bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
                _bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(searchBar, true);
                // The new grid hides whatever the two windows report as unselected.
                iGridView.HideProperties(_rsProperties.UnSelectedRecords);
                iGridView.HideComponents(_rsComponents.UnSelectedRecords);
                // Marks the run as unsaved; SaveQuery sets it back to false.
                IsChanged = true;
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no message to the user. The progress indicator is
                // still closed in finally.
                Logger.LogMessage(typeof(InputOutputViews), "ExecuteClick: " + ex, Logger.Level.ERROR);
            }
            finally
            {
                BELLATORWaitWindowUtility.EndProgressIndicator();
            }
        }

        /// <summary>
        /// Rebuilds _bellatorResultAggregates from the selected aggregates and returns how many
        /// aggregate properties were picked. A selected aggregate with no matching properties is
        /// still added, with an empty property list.
        /// </summary>
        private int createAggregateCollection()
        {
            _bellatorResultAggregates.Clear();
            int aggrProp = 0;
            foreach (BELLATORAggregate aggr in _bellatorGridAggregates)
            {
                if (aggr.IsSelected)
                {
                    // All aggregate properties that belong to this aggregate, before the master
                    // property selection is applied.
                    BELLATORAggregateProperties selectedAggrProps = Valnoria.LightRidge.BusinessObjects.BELLATORModel.AggregatePropertiesObj.FilterPropertiesByAggregate(aggr.AggregateID);
                    BELLATORAggregateProperties properties = new BELLATORAggregateProperties();
                    // For each selected master property, only the first matching aggregate
                    // property is added, because of the break. The result follows master property
                    // order. For example, with P1 and P3 selected out of P1–P3 and the aggregate
                    // having all three, P1 and P3 are added and aggrProp rises by 2.
                    foreach (BELLATORMasterProperty prop in _bellatorMasterProperties)
                    {
                        foreach (BELLATORAggregateProperty ap in selectedAggrProps)
                        {
                            if (prop.IsSelected && prop.PropID == ap.MasterPropertyID)
                            {
                                string uom = ap.UOM;

                                properties.Add(ap);
                                aggrProp++;
                                break;
                            }
                        }
                    }
                    // Overwrites the property list on the aggregate object itself, and the same
                    // object is added to the result list.
                    aggr.AggregateProperties = properties;
                    _bellatorResultAggregates.Add(aggr);
                }
            }
            return aggrProp;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, and null stays
        /// null. For example, ab'c becomes ab''c.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the full criteria bundle from the current selections and stores it on iGridView;
        /// nothing is written to the database here. A null searchQueryID leaves the new criteria's
        /// own ID in place. SaveQuery passes the ID of an overwritten query so the new one reuses
        /// it.
        /// </summary>
        public void PrepareQuery(string searchQueryID)
        {
            SearchCriteria searchData = new SearchCriteria();
            BELLATORSearchCriteria searchCriteria = new BELLATORSearchCriteria();
            if (null != searchQueryID)
                searchCriteria.ID = searchQueryID;
            BELLATORSearchCriterias searchCriterias = new BELLATORSearchCriterias();

            searchCriteria.SearchTableID = "1";
            searchCriteria.Source = "I/O";

            BELLATORSearchCriteriaModes searchModes = new BELLATORSearchCriteriaModes();

            // Every project mode is recorded, whether or not its ViewSelection is set.
            foreach (BELLATORMode mode in Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes)
            {
                BELLATORSearchCriteriaMode searchMode = new BELLATORSearchCriteriaMode();

                searchMode.SearchCriteriaID = searchCriteria.ID;
                searchMode.ModeID = mode.ModeId;
                searchMode.Source = "I/O";
                searchModes.Add(searchMode);
            }
            BELLATORSearchCriteriaLevels searchLevels = new BELLATORSearchCriteriaLevels();
            // Every entry of arLevels is recorded and must be a BELLATORLevel.
            for (int i = 0; i < arLevels.Count; i++)
            {
                BELLATORSearchCriteriaLevel searchLevel = new BELLATORSearchCriteriaLevel();
                BELLATORLevel level = arLevels[i] as BELLATORLevel;
                searchLevel.LevelID = level.LevelID;
                searchLevel.SearchCriteriaID = searchCriteria.ID;
                searchLevels.Add(searchLevel);
            }
            BELLATORSearchCriteriaItems searchCriteriaItems = new BELLATORSearchCriteriaItems();
            // Only selected site components become criteria items, each tagged with the I/O
            // source.
            foreach (BELLATORSiteComponent sc in _bellatorSiteComps)
            {
                BaseObject obj = sc as BaseObject;
                if (!obj.IsSelected) continue;
                BELLATORSearchCriteriaItem searchItem = new BELLATORSearchCriteriaItem();
                searchItem.SearchCriteriaID = searchCriteria.ID;
                searchItem.ItemID = sc.SiteComponentID;
                searchItem.Source = "I/O";
                searchCriteriaItems.Add(searchItem);
            }
            BELLATORSearchCriteriaAggregateItems searchCriteriaAggregateItems = new BELLATORSearchCriteriaAggregateItems();
            foreach (BELLATORAggregate aggr in _bellatorGridAggregates)
            {
                BaseObject obj = aggr as BaseObject;
                if (!obj.IsSelected) continue;
                BELLATORSearchCriteriaAggregateItem searchAggrItem = new BELLATORSearchCriteriaAggregateItem();
                searchAggrItem.SearchCriteriaID = searchCriteria.ID;
                searchAggrItem.AggregateItemID = aggr.AggregateID;
                searchAggrItem.Source = "I/O";
                searchCriteriaAggregateItems.Add(searchAggrItem);
            }
            BELLATORSearchCriteriaItemProperties searchCriteriaItemProperties = new BELLATORSearchCriteriaItemProperties();
            // Master property entries carry only ItemPropertyID. Plant-specific entries below also
            // set ItemID to the owning component, which tells the two kinds apart.
            foreach (BELLATORMasterProperty prop in _bellatorMasterProperties)
            {
                BaseObject obj = prop as BaseObject;
                if (!obj.IsSelected) continue;
                BELLATORSearchCriteriaItemProperty searchItemProp = new BELLATORSearchCriteriaItemProperty();
                searchItemProp.SearchCriteriaID = searchCriteria.ID;
                searchItemProp.ItemPropertyID = prop.PropID;
                searchCriteriaItemProperties.Add(searchItemProp);
            }
            foreach (BELLATORSiteComponentProperty prop in siteComponentPlantSpecificProps)
            {
                BaseObject obj = prop as BaseObject;
                if (!obj.IsSelected) continue;
                BELLATORSearchCriteriaItemProperty searchItemProp = new BELLATORSearchCriteriaItemProperty();
                searchItemProp.SearchCriteriaID = searchCriteria.ID;
                searchItemProp.ItemPropertyID = prop.ID;
                searchItemProp.ItemID = prop.ComponentID;
                searchCriteriaItemProperties.Add(searchItemProp);
            }
            BELLATORSearchCriteriaMasterItems searchCriteriaMasterItems = new BELLATORSearchCriteriaMasterItems();
            foreach (BELLATORMasterComponent mc in _bellatorMasterComponents)
            {
                BaseObject obj = mc as BaseObject;
                if (!obj.IsSelected) continue;
                BELLATORSearchCriteriaMasterItem masterItem = new BELLATORSearchCriteriaMasterItem();
                masterItem.SearchCriteriaID = searchCriteria.ID;
                masterItem.ComponentID = mc.ID;
                searchCriteriaMasterItems.Add(masterItem);
            }
            BELLATORSearchCriteriaComponentTypes searchCriteriaComptTypes = new BELLATORSearchCriteriaComponentTypes();
            // Each checked item's text is looked up by name to get its component type ID.
            for (int j = 0; j < checkedListBox1.CheckedItems.Count; j++)
            {
                BELLATORSearchCriteriaComponentType compType = new BELLATORSearchCriteriaComponentType();
                compType.SearchCriteriaID = searchCriteria.ID;
                string val = checkedListBox1.CheckedItems[j].ToString();
                compType.ComponentType = bellatorComptypes.GetComponentTypeByName(val).ID;
                searchCriteriaComptTypes.Add(compType);
            }
            searchData.SearchQuery = searchCriteria;
            searchData.SearchCriteriaItems = searchCriteriaItems;
            searchData.SearchCriteriaAggrItems = searchCriteriaAggregateItems;
            searchData.SearchCriteriaMasterItems = searchCriteriaMasterItems;
            searchData.SearchCriteriaItemProps = searchCriteriaItemProperties;
            searchData.SearchCriteriaLevels = searchLevels;
            searchData.SearchCriteriaModes = searchModes;
            searchData.SearchCriteriaCompTypes = searchCriteriaComptTypes;
            // The grid controller keeps the bundle and later saves it in iGridView.Save.
            iGridView.SearchQuery = searchData;
        }
        public void SaveQuery(string name, string desc, BELLATORSearchGroupLevel groupLevel, bool isPublished)
        {
            if (iGridView == null) return;
            string searchCriteriaID = iGridView.SearchQuery.SearchQuery.ID;
            String settingsID = null;
            string deleteID = null;
            // Defaults to the current user, but is replaced by the owner of a query being
            // overwritten.
            string userName = _bellatorApp.DBManagerObj.AccessControlModel.UserID;

            // Names are compared exactly, case included. Answering No to the duplicate prompt
            // cancels the whole save.
            foreach (BELLATORSearchCriteria tmpSrchCrt in Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias)
            {
                if (tmpSrchCrt.Name == name)
                {
                    DialogResult dr = BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (DialogResult.No == dr)
                    {
                        return;
                    }

                    deleteID = tmpSrchCrt.ID;
                    // The saved query is deleted in the database first. Then its model copy is
                    // removed, and the group level and the group link rows keyed by its ID are
                    // deleted.
                    tmpSrchCrt.ObjectState = DBOperation.Delete;
                    _bellatorApp.DBManagerObj.CommitObject(tmpSrchCrt);

                    BELLATORSearchCriteria delSrchCrt = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(tmpSrchCrt.ID);
                    if (delSrchCrt != null)
                    {
                        // Keeps the old owner and settings ID so the replacement query inherits
                        // them.
                        userName = delSrchCrt.UserID;
                        settingsID = delSrchCrt.UserSettingsID;
                        delSrchCrt.ObjectState = DBOperation.Delete;
                        Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias.Remove(delSrchCrt);

                        BELLATORSearchGroupLevel tmpSearchGroupLevel = new BELLATORSearchGroupLevel();
                        tmpSearchGroupLevel.LevelID = delSrchCrt.ID;
                        tmpSearchGroupLevel.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(tmpSearchGroupLevel);

                        BELLATORSearchGroupLevelLink tmpSearchGroupLevelLink = new BELLATORSearchGroupLevelLink();
                        _bellatorApp.DBManagerObj.PopulateObject(tmpSearchGroupLevelLink, typeof(BELLATORSearchGroupLevelLink), " where ChildID = '" + EscapeSqlLiteral(delSrchCrt.ID) + "'");
                        tmpSearchGroupLevelLink.ObjectState = DBOperation.Delete;
                        _bellatorApp.DBManagerObj.CommitObject(tmpSearchGroupLevelLink);
                    }
                    // Overwriting adds no new combo entry, so this decrement offsets the increment
                    // made at the end of the save.
                    _newSavedQueryCount--;
                    break;
                }
            }
            if (iGridView != null)
            {
                // deleteID is null when no query was replaced, so PrepareQuery keeps a fresh ID.
                PrepareQuery(deleteID);
                // Falls back to the current user when the replaced query had no owner.
                if (userName == null || userName.Trim() == "")
                    userName = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
                iGridView.SearchQuery.UserID = userName;
                iGridView.SearchQuery.SearchQuery.UserSettingsID = settingsID;
                iGridView.Save(name, desc, groupLevel, isPublished);
            }
            else return;

            // After saving, every saved-query table is cleared and reloaded, so cmbOpen lists the
            // new query.
            BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            bFlag = false;
            if (null != _SearchModes)
                _SearchModes.Clear();
            if (null != _SearchLevels)
                _SearchLevels.Clear();
            if (null != _SearchCriteriaItems)
                _SearchCriteriaItems.Clear();
            if (null != _SearchCriterias)
                _SearchCriterias.Clear();
            if (null != _SearchCriteriaAggregateItems)
                _SearchCriteriaAggregateItems.Clear();
            if (null != _SearchCriteriaItemProperties)
                _SearchCriteriaItemProperties.Clear();
            if (null != _SearchCriteriaMasterItems)
                _SearchCriteriaMasterItems.Clear();
            if (null != _SearchCriteriaComponentTypes)
                _SearchCriteriaComponentTypes.Clear();

            // Modes, items, criteria and aggregate items are limited to the I/O source or rows
            // without a source; the other tables load without a filter.
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchModes, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchLevels, "", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItems, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriterias, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            // Only queries visible to the current user are kept.
            _SearchCriterias = _SearchCriterias.FilterForUserByUserID();
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaAggregateItems, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItemProperties, "", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaMasterItems, "", false, true);
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaComponentTypes, "", false, true);

            #region Reset for updating the cmbOpen
            _bellatorSearchCriterias = _SearchCriterias;
            // The saved query is also added to the model's list, which the duplicate-name check
            // above searches.
            Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.SearchCriterias.Add(iGridView.SearchQuery.SearchQuery);

            // Rebinding the combo box shows names and uses IDs as values. The saved query is then
            // reselected by its ID when it is found.
            cmbOpen.DataSource = _bellatorSearchCriterias;
            cmbOpen.DisplayMember = "Name";
            cmbOpen.ValueMember = "ID";

            BELLATORSearchCriteria tmpSearchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(iGridView.SearchQuery.SearchQuery.ID);
            if (null != tmpSearchCriteria)
                cmbOpen.SelectedItem = tmpSearchCriteria;
            IsChanged = false;
            int indx = this.cmbOpen.Items.Count;
            // Stores the item count plus the pending-save count, then increments that count. For
            // example, with 4 items and a count of 0, the stored value is 4 and the count becomes
            // 1.
            BELLATORApplicationSettings.SSelectedQuery = indx + _newSavedQueryCount++;
            // Tells Save to keep this stored index instead of using cmbOpen.SelectedIndex.
            _isLastQuerySaved = true;

            #endregion Reset
        }
        public void Refresh()
        {
        }

        /// <summary>
        /// Call to save the value changes made in grid
        /// </summary>
        public void Save()
        {
            // Only changed values are fetched; counts of zero mean there is nothing to commit for
            // that kind.
            BELLATORSiteComponentPropertyValues mypc = Valnoria.LightRidge.BusinessObjects.BELLATORModel.PropertyValuesObj.GetChanges();
            BELLATORAggregatePropertyValues myAggProps = Valnoria.LightRidge.BusinessObjects.BELLATORModel.AggregatePropertyValuesObj.GetChanges();
            // Component and aggregate value changes are each written when present; only when
            // neither has changes is the user told that nothing was saved.
            if (mypc.Count > 0 || myAggProps.Count > 0)
            {
                if (mypc.Count > 0)
                    _bellatorApp.DBManagerObj.CommitCollection(mypc);
                if (myAggProps.Count > 0)
                    _bellatorApp.DBManagerObj.CommitCollection(myAggProps);
                // Both value collections are refreshed only after a commit.
                Valnoria.LightRidge.BusinessObjects.BELLATORModel.PropertyValuesObj.RefreshCollection();
                Valnoria.LightRidge.BusinessObjects.BELLATORModel.AggregatePropertyValuesObj.RefreshCollection();
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }
            else
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            // The ModesChanged handler is detached whether or not anything was saved.
            Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
            if (!_isLastQuerySaved)
                BELLATORApplicationSettings.SSelectedQuery = cmbOpen.SelectedIndex;
            // Auto-hide is set on the filter panel before the dock state is saved, so it is stored
            // in that mode.
            dockingManager1.SetAutoHideMode(pnlFilterSection, true);
            dockingManager1.SaveDockState();
            ApplicationPersistanceUtil.SaveGridSettings(pnlFilterSection, this, 200);
            // Clears the value-changed flag once changes are written or found to be empty.
            BPropertyValChanged = false;
        }
    }
}
