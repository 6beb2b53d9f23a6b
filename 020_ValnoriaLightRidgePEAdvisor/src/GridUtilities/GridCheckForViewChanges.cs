/*
 * Runs the save-or-discard prompts for a grid view form before it closes. The form's caption is
 * compared with localized header strings to choose one of three handlers: unified views, grouped
 * plant properties, or input/output views. Each handler first offers to save the query when the
 * caller reports a change and the check did not come from a run. It then reads the pending change
 * sets held in the static BELLATORModel collections and asks whether to keep them. On Yes it saves
 * them; on No it rolls them back in place, so later readers of those collections see the original
 * values.
 */
using System;
using System.Collections.Generic;
using Valnoria.LightRidge.PEAdvisor.CommonViews;

using Valnoria.Utils;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Syncfusion.Windows.Forms.Tools;
using BELLATORHeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText;
using BELLATORMessagBox = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    /// <summary>
    /// Has no fields, so the instance built by the entry point only serves to reach the private
    /// overloads and carries no state between calls.
    /// </summary>
    class GridCheckForViewChanges
    {

        /// <summary>
        /// Routes on an exact match between frm.Text and a localized header string.
        /// "SID_UNIFIED_VIEWS" goes to the unified handler, "300" or "400" to the group handler,
        /// and "200" to the input/output handler. A caption matching none of these does nothing.
        /// Each handler uses only the arguments it needs, so the others may be passed as null for
        /// that route.
        /// </summary>
        public static void CheckForViewChanges(bool isChanged, IUnifiedGridFactory gridView, IGroupGridFactory gridViewForGPP, 
            Form frm, IGridFactory ioGridView, ResultPropertiesWindow rsProperties, bool isLastQuerySaved, ComboBox cmbOpen,
            DockingManager dockingManager1, System.Windows.Forms.Panel pnlFilterSection, 
            BELLATORApp bellatorApp, bool fromRun)
        {
            GridCheckForViewChanges object1 = new GridCheckForViewChanges();
            string frmText = frm.Text;
            if (frmText == BELLATORHeaderText.GetHeaderString("SID_UNIFIED_VIEWS"))
            {
                object1.internalCheckForViewChanges(isChanged, gridView, frm, fromRun);
            }
            else if (frmText == BELLATORHeaderText.GetHeaderString("300")||frmText== BELLATORHeaderText.GetHeaderString("400"))
            {
                // The group overload takes the Form before the grid, unlike the unified overload,
                // and that order is what tells the two apart at compile time.
                object1.internalCheckForViewChanges(isChanged, frm, gridViewForGPP, fromRun);
            }
            else if (frmText == BELLATORHeaderText.GetHeaderString("200"))
            {
                object1.internalCheckForViewChanges(isChanged, ioGridView, frm,
                    rsProperties, isLastQuerySaved, cmbOpen, dockingManager1,
                    pnlFilterSection, bellatorApp, fromRun);
            }
        }

        /// <summary>
        /// Unified-view handler. The query prompt appears only when isChanged is true and fromRun
        /// is false. The property value prompt that follows is shown whether or not a query was
        /// saved.
        /// </summary>
        private void internalCheckForViewChanges(bool isChanged, IUnifiedGridFactory gridView, Form frm, bool fromRun)
        {
            // The 'as' cast gives null for any form that is not a SavedViewForm. This reference is
            // used only on the Yes path of the property value prompt.
            SavedViewForm savedForm = frm as SavedViewForm;

            if (isChanged)
            {
                if (!fromRun)
                {
                    DialogResult result = BELLATORMessagBox.ShowMessage("SID_SAVE_QUERY",
                        "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        // Opens the query dialog, translates its control text, and saves the grid
                        // only if the dialog returns OK. Cancelling the dialog leaves the query
                        // unsaved and goes straight on to the property value check.
                        SaveQueryForm dlg = new SaveQueryForm(null, "Query");
                        InternationalizationUtils.GetControlText(dlg, null);

                        DialogResult rslt = dlg.ShowDialog();
                        if (rslt == System.Windows.Forms.DialogResult.OK)
                        {
                            // The name, description and level ID all come from the dialog after it
                            // has closed.
                            gridView.Save(dlg.queryName, dlg.queryDesc, dlg.SelectedLevel.LevelID);
                            BELLATORMessagBox.ShowMessage("SID_SAVE_VIEW_SUCCESSFULLY", true);
                            isChanged = false;
                        }
                    }
                }
            }

            // Save changes 
            BELLATORSiteComponentPropertyValues newPropValues = BELLATORModel.PropertyValuesObj.GetChanges();
            // The prompt below depends only on the three value change sets. The override change
            // sets are reached later through per-value lookups when changes are rolled back.
            BELLATORAggregatePropertyValues newAgValues = BELLATORModel.AggregatePropertyValuesObj.GetChanges();
            BELLATORSiteGroupPropertyQualifierValues newGroupSiteGroupProp = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
            BELLATOROverrides newPropOverrides = BELLATORModel.ChildModel.Overrides.GetChanges();
            BELLATORGroupOverrides newGPPOverrides = BELLATORModel.ChildModel.GroupOverrides.GetChanges();

            // Any single non-empty set is enough to prompt. For example, zero component values,
            // one aggregate value and zero qualifier values still asks the question.
            if (newPropValues.Count > 0 || newAgValues.Count > 0 || newGroupSiteGroupProp.Count > 0)
            {
                DialogResult result = BELLATORMessagBox.ShowMessage((IWin32Window)frm, "SID_SAVE_PROPVALUE",
                        "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Yes hands the whole save to the form. No commit or refresh happens here.
                    savedForm.Save();
                }
                else
                {
                    // For each changed component value, this finds the model's value object by
                    // mode, property ID and component ID and rolls it back. It then looks for an
                    // override with the same property and mode, rolls that back too and removes
                    // it, so no override is left pointing at a discarded value.
                    foreach (BELLATORSiteComponentPropertyValue scpv in newPropValues)
                    {
                        BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(scpv.SiteComponentPropertyID);
                        BELLATORSiteComponentPropertyValue originalScpv = BELLATORModel.GetPropertyValueObject(typeof(BELLATORSiteComponent),
                            scpv.ModeID, scp.ID, scp.ComponentID) as BELLATORSiteComponentPropertyValue;
                        originalScpv.RollBackChanges(true);
                        BELLATOROverride bellatorOverride = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(scpv.SiteComponentPropertyID, scpv.ModeID);
                        if (bellatorOverride != null)
                        {
                            bellatorOverride.RollBackChanges(true);
                            BELLATORModel.ChildModel.Overrides.Remove(bellatorOverride);
                        }
                    }
                    // The refresh runs once after the loop, not on each pass. Values are refreshed
                    // before overrides so the overrides sync against the restored values.
                    BELLATORModel.PropertyValuesObj.RefreshCollection();
                    BELLATORModel.ChildModel.Overrides.RefreshCollection(); // this line is to sync up the overrides with the actual values

                    // Qualifier values whose site component property cannot be found are skipped
                    // entirely, including their overrides.
                    foreach (BELLATORSiteGroupPropertyQualifierValue sgpqv in newGroupSiteGroupProp)
                    {
                        BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sgpqv.SiteComponentPropID);
                        if (scp != null)
                        {
                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(scp.ID,
                                    sgpqv.LookUpPropertiesID);

                            BELLATORLookUpQualifier LkUpQualifierID = null;
                            // A qualifier is looked up only for a non-null ID that is not blank
                            // after trimming, so an ID made only of spaces counts as none.
                            if (sgpqv.LookUpQualifierID != null && sgpqv.LookUpQualifierID.Trim() != "")
                                LkUpQualifierID = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID
                                    (sgpqv.LookUpQualifierID);
                            string lkId = LkUpQualifierID == null ? null : LkUpQualifierID.QualifierID;
                            // The original value is keyed by site group property ID, lookup
                            // properties ID, qualifier ID and mode. When no match is found, only
                            // the override handling below runs.
                            BELLATORSiteGroupPropertyQualifierValue originalValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj
                                .GetQualifierValueObjectForPropertyMode(siteGroupPropID,
                                sgpqv.LookUpPropertiesID, sgpqv.QualifierID, sgpqv.ModeID);
                            if (originalValue != null)
                            {
                                originalValue.RollBackChanges(true);
                            }
                            // Overrides are matched by the value's own ID. Before the override is
                            // rolled back and removed, the value is taken out of override state
                            // and given its actual overridden value.
                            BELLATORGroupOverride gppBellatorOverride = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(
                                sgpqv.SiteGroupPropertyQualifierValueID);
                            if (gppBellatorOverride != null)
                            {
                                sgpqv.SetOverrideState(false);
                                sgpqv.SetPropertyValue(sgpqv.GetActualOverridedValue());
                                gppBellatorOverride.RollBackChanges(true);
                                BELLATORModel.ChildModel.GroupOverrides.Remove(gppBellatorOverride);
                            }
                        }
                    }
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                    BELLATORModel.ChildModel.GroupOverrides.RefreshCollection(); // this line is to sync up the overrides with the actual values

                    // Aggregate entries are rolled back directly, with no lookup, and no
                    // collection refresh follows.
                    foreach (BELLATORAggregatePropertyValue aggregatePropertyValue in newAgValues)
                    {
                        aggregatePropertyValue.RollBackChanges(true);
                    }

                }
            }
        }

        /// <summary>
        /// Grouped plant handler. The literal caption picks the data array form, and every other
        /// caption routed here uses the properties form. Both branches clear the grid bindings and
        /// drop the reconnect subscription before any prompt. Both consider only site group
        /// qualifier changes.
        /// </summary>
        private void internalCheckForViewChanges(bool isChanged, Form frm, IGroupGridFactory gridView,
            bool fromRun)
        {
            if (frm.Text == "Plant Item Attributes (Data Arrays)")
            {

                GroupedPlantDataArrayView savedForm = frm as GroupedPlantDataArrayView;
                if (gridView != null)
                {
                    gridView.ClearAllBindings();
                    gridView.UnSubscribeReconnectCompleted();
                }

                if (isChanged)
                {
                    if (!fromRun)
                    {
                        DialogResult result = BELLATORMessagBox.ShowMessage("SID_SAVE_QUERY",
                        "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // Query saving is delegated to the form. No success message is shown
                            // here, unlike the unified handler.
                            savedForm.SaveQuery();
                        }
                    }
                }
                // Component values, aggregate values and overrides are not checked by this
                // handler.
                BELLATORSiteGroupPropertyQualifierValues newGroupSiteGroupProp = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
                if (newGroupSiteGroupProp.Count > 0)
                {
                    DialogResult result = BELLATORMessagBox.ShowMessage((IWin32Window)savedForm, "SID_SAVE_PROPVALUE",
                            "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        savedForm.Save();
                    }
                    else
                    {
                        foreach (BELLATORSiteGroupPropertyQualifierValue sgpqv in newGroupSiteGroupProp)
                        {
                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sgpqv.SiteComponentPropID);
                            
                            // The site group property ID comes from the value's own component
                            // property ID. The original is then found with the same four keys as
                            // in the unified handler and rolled back. Overrides are left as they
                            // are, and no refresh follows.
                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(sgpqv.SiteComponentPropID,
                                        sgpqv.LookUpPropertiesID);
                            BELLATORSiteGroupPropertyQualifierValue originalValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj
                                        .GetQualifierValueObjectForPropertyMode(siteGroupPropID,
                                        sgpqv.LookUpPropertiesID, sgpqv.QualifierID, sgpqv.ModeID);
                            originalValue.RollBackChanges(true);
                        }
                    }
                }
            }
            else
            {
                // Used for any "300" or "400" caption other than the data array literal. The steps
                // match the branch above but run against a GroupedPlantPropertiesView.
                GroupedPlantPropertiesView savedForm = frm as GroupedPlantPropertiesView;
                if (gridView != null)
                {
                    gridView.ClearAllBindings();
                    gridView.UnSubscribeReconnectCompleted();
                }

                if (isChanged)
                {
                    if (!fromRun)
                    {
                        DialogResult result = BELLATORMessagBox.ShowMessage("SID_SAVE_QUERY",
                        "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            savedForm.SaveQuery();
                        }
                    }
                }
                // The same qualifier-only check as above: only site group qualifier changes can
                // trigger the property value prompt.
                BELLATORSiteGroupPropertyQualifierValues newGroupSiteGroupProp = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
                if (newGroupSiteGroupProp.Count > 0)
                {
                    DialogResult result = BELLATORMessagBox.ShowMessage((IWin32Window)savedForm, "SID_SAVE_PROPVALUE",
                                "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        savedForm.Save();
                    }
                    else
                    {
                        foreach (BELLATORSiteGroupPropertyQualifierValue sgpqv in newGroupSiteGroupProp)
                        {
                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sgpqv.SiteComponentPropID);
                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(sgpqv.SiteComponentPropID,
                                  sgpqv.LookUpPropertiesID);
                            BELLATORSiteGroupPropertyQualifierValue originalValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj
                                        .GetQualifierValueObjectForPropertyMode(siteGroupPropID,
                                        sgpqv.LookUpPropertiesID, sgpqv.QualifierID, sgpqv.ModeID);
                            originalValue.RollBackChanges(true);
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Input/output handler. It releases the grid and the results window first, then runs the
        /// two prompts. Last, it stores the selected query, dock state and grid settings, whatever
        /// the user answered.
        /// </summary>
        private void internalCheckForViewChanges(bool isChanged, IGridFactory iGridView, Form frm,
            ResultPropertiesWindow rsProperties, bool isLastQuerySaved, ComboBox cmbOpen, 
            DockingManager dockingManager1, System.Windows.Forms.Panel pnlFilterSection, 
            BELLATORApp bellatorApp, bool fromRun)
        {
            InputOutputViews savedForm = frm as InputOutputViews;
            if (iGridView != null)
            {
                iGridView.ClearAllBindings();
                iGridView.UnSubscribeReconnectCompleted();
            }
            // The results window is disposed before any prompt, so it is gone even if the user
            // later discards the changes.
            rsProperties.Dispose();
            if (isChanged)
            {
                if (!fromRun)
                {
                    DialogResult result = BELLATORMessagBox.ShowMessage("SID_SAVE_QUERY",
                    "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        savedForm.SaveQuery();
                    }
                }
            }


            // Site group qualifier changes are not checked in this view, only component and
            // aggregate values.
            BELLATORSiteComponentPropertyValues newValues = BELLATORModel.PropertyValuesObj.GetChanges();
            BELLATORAggregatePropertyValues newAgValues = BELLATORModel.AggregatePropertyValuesObj.GetChanges();

            // Changed site component values or changed aggregate values trigger the prompt.
            if (newValues.Count > 0 || newAgValues.Count > 0)
            {
                DialogResult result = BELLATORMessagBox.ShowMessage((IWin32Window)savedForm, "SID_SAVE_PROPVALUE",
                    "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // Each set is committed only when it is non-empty. PropertyValuesObj is
                    // refreshed in both cases, so a save with only aggregate changes still reloads
                    // the component values.
                    if (newValues.Count > 0)
                        bellatorApp.DBManagerObj.CommitCollection(newValues);
                    BELLATORModel.PropertyValuesObj.RefreshCollection();
                    if (newAgValues.Count > 0)
                        bellatorApp.DBManagerObj.CommitCollection(newAgValues);
                    // A single confirmation follows both commits.
                    BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else if (result == DialogResult.No)
                {
                    // Rolls back the model's original component values found by mode, property ID
                    // and component ID. Overrides are not touched here, unlike the unified
                    // handler.
                    foreach (BELLATORSiteComponentPropertyValue scpv in newValues)
                    {
                        BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(scpv.SiteComponentPropertyID);
                        BELLATORSiteComponentPropertyValue originalScpv = BELLATORModel.GetPropertyValueObject(typeof(BELLATORSiteComponent), 
                            scpv.ModeID, scpv.SiteComponentPropertyID,scp.ComponentID) as BELLATORSiteComponentPropertyValue;
                        originalScpv.RollBackChanges(true);
                    }
                    foreach (BELLATORAggregatePropertyValue aggregatePropertyValue in newAgValues)
                    {
                        aggregatePropertyValue.RollBackChanges(true);
                    }
                }
            }

            // When the last query was not saved, the combo box index is stored as the selected
            // query setting. Otherwise the stored value is left unchanged.
            if(!isLastQuerySaved)
                BELLATORApplicationSettings.SSelectedQuery = cmbOpen.SelectedIndex;

            // The filter panel is set to auto-hide before the dock state is saved, so the saved
            // state records it as auto-hidden.
            dockingManager1.SetAutoHideMode(pnlFilterSection, true);
            dockingManager1.SaveDockState();

            // Runs on every close through this path, after both prompts, passing the filter panel,
            // the form and 200.
            ApplicationPersistanceUtil.SaveGridSettings(pnlFilterSection, savedForm, 200);
        }
    }
}
