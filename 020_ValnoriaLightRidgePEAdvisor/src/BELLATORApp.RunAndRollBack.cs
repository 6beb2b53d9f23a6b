/*
 * Keeps cascading bindings between mode values in step with their derivations, drives one model
 * run, and rolls edited property and qualifier values back to saved snapshots. A run starts on the
 * calling thread in StartExecutionEngine with pre-calculation and a cascade. ProcessReadWrite then
 * runs the engine's write, execute and read cycles on a worker thread and parks the two result
 * lists in _arrValuesTransferList. Callback ends that call and posts PostProcessReadWrite to
 * MainFrame's thread, which writes the results into the model and runs post-calculation. The
 * run-entry methods gate on CheckReadIputsFromEngine, start the run controller with the selected
 * run control set and record which entry was used so DoRun can repeat it. The rollback methods
 * delete overrides absent from both override snapshots, swap in the snapshot copy of each value
 * when one exists and restore six saved settings from the GSVC hash or, only when that is empty,
 * the GTSVC hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.DashBoardControlsLibrary;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.HistorianConnect;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class BELLATORApp
	{
        /// <summary>
        /// Re-links one qualifier value, found by group property, lookup property, qualifier and
        /// mode, to the value of the mode named by its derivation. Modes "0" and "1" are never
        /// touched. For direction "1" or "3" the old link is dropped and a new one made, to
        /// OverridedValue when the value is overridden or to ProxyPropertyValue otherwise, but only
        /// if CheckForBinding accepts the value's mode. For direction "2" the link is only dropped.
        /// </summary>
        public void AddGroupPropertyValueBindings(string groupPropID, string qualifierID, string lookUpPropID, string modeID)
        {
            if(modeID != "0" && modeID != "1")
            {
                // A null result, a null Derivation or any direction other than "1", "2" or "3"
                // leaves the bindings as they are.
                BELLATORSiteGroupPropertyQualifierValue bellatorSiteCompGroupPropQualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(groupPropID, lookUpPropID, qualifierID, modeID);
                if (bellatorSiteCompGroupPropQualifierValue != null && bellatorSiteCompGroupPropQualifierValue.Derivation != null && (bellatorSiteCompGroupPropQualifierValue.Direction == "1" || bellatorSiteCompGroupPropQualifierValue.Direction == "3"))
                {
                    // The derivation names the mode this value is taken from. A null result means
                    // no mode matched, and a derivation that names this same mode is skipped, so a
                    // value is never linked to itself.
                    string modeObjectID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorSiteCompGroupPropQualifierValue.Derivation);
                    if (modeObjectID != null && modeObjectID != modeID)
                    {
                        // The source value is looked up with the same four keys but with the
                        // derived mode; it is passed on as returned, even if null.
                        BELLATORSiteGroupPropertyQualifierValue bellatorSiteCompGroupPropQualifierValueBC = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(groupPropID, lookUpPropID, qualifierID, modeObjectID);
                        if (bellatorSiteCompGroupPropQualifierValue.IsOverrided)
                        {
                            // In both branches the removal comes first, so when CheckForBinding
                            // refuses the mode the value ends up with no link at all rather than
                            // keeping the old one.
                            _cascadingBindingManager.RemoveBinding(bellatorSiteCompGroupPropQualifierValueBC, "ActualPropertyValue", bellatorSiteCompGroupPropQualifierValue);

                            if (CheckForBinding(bellatorSiteCompGroupPropQualifierValue.ModeID))
                                _cascadingBindingManager.AddBinding(bellatorSiteCompGroupPropQualifierValueBC, "ActualPropertyValue", bellatorSiteCompGroupPropQualifierValue, "OverridedValue");
                        }
                        else
                        {
                            _cascadingBindingManager.RemoveBinding(bellatorSiteCompGroupPropQualifierValueBC, "ActualPropertyValue", bellatorSiteCompGroupPropQualifierValue);

                            if (CheckForBinding(bellatorSiteCompGroupPropQualifierValue.ModeID))
                                _cascadingBindingManager.AddBinding(bellatorSiteCompGroupPropQualifierValueBC, "ActualPropertyValue", bellatorSiteCompGroupPropQualifierValue, "ProxyPropertyValue");
                        }
                    }
                }
                // A value's direction cannot be both "2" and "1" or "3", so at most one of the two
                // blocks runs; this one only removes the link and never adds one.
                if (bellatorSiteCompGroupPropQualifierValue != null && bellatorSiteCompGroupPropQualifierValue.Derivation != null && bellatorSiteCompGroupPropQualifierValue.Direction == "2")
                {
                    string modeObjectID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorSiteCompGroupPropQualifierValue.Derivation);
                    if (modeObjectID != null && modeObjectID != modeID)
                    {
                        BELLATORSiteGroupPropertyQualifierValue bellatorSiteCompGroupPropQualifierValueBC = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(groupPropID, lookUpPropID, qualifierID, modeObjectID);
                        _cascadingBindingManager.RemoveBinding(bellatorSiteCompGroupPropQualifierValueBC, "ActualPropertyValue", bellatorSiteCompGroupPropQualifierValue);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same derivation rules as AddGroupPropertyValueBindings to every project mode
        /// of one component property, looking each mode's value up on the property itself. Unlike
        /// the qualifier version, it does not skip a derivation that names the value's own mode.
        /// </summary>
        public void AddPropertyValueBindings(BELLATORSiteComponentProperty bellatorSiteCompProp)
        {
            for (int countModeOfTheProject = 0; countModeOfTheProject < BELLATORModel.ProjectModes.Count; countModeOfTheProject++)
            {
                BELLATORMode Mode = BELLATORModel.ProjectModes[countModeOfTheProject];
                // Each pass handles one mode independently, so a property with five project modes
                // gets up to five separate link updates.
                BELLATORSiteComponentPropertyValue bellatorSiteCompPropValueBC = bellatorSiteCompProp.GetValueObjectForPropertyMode(Mode.ModeId);                
                
                if (Mode.ModeId != "0" && Mode.ModeId != "1")
                {
                    if (bellatorSiteCompPropValueBC != null && bellatorSiteCompPropValueBC.Derivation != null && (bellatorSiteCompPropValueBC.Direction == "1" || bellatorSiteCompPropValueBC.Direction == "3"))
                    {
                        string modeObjectID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorSiteCompPropValueBC.Derivation);
                        if (modeObjectID != null)
                        {
                            // The source is this property's own value in the derived mode. For
                            // example, a mode X value whose derivation resolves to mode Y is
                            // linked to the same property's mode Y value.
                            BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = bellatorSiteCompProp.GetValueObjectForPropertyMode(modeObjectID);
                            // An overridden value is linked through OverridedValue and any other
                            // through ProxyPropertyValue. In both cases the old link is removed
                            // first, so a mode refused by CheckForBinding leaves no link.
                            if (bellatorSiteCompPropValueBC.IsOverrided)
                            {
                                _cascadingBindingManager.RemoveBinding(bellatorSiteCompPropValue, "ActualPropertyValue", bellatorSiteCompPropValueBC);
                                if (CheckForBinding(bellatorSiteCompPropValueBC.ModeID))
                                {
                                    _cascadingBindingManager.AddBinding(bellatorSiteCompPropValue, "ActualPropertyValue", bellatorSiteCompPropValueBC, "OverridedValue");
                                }
                            }
                            else
                            {
                                _cascadingBindingManager.RemoveBinding(bellatorSiteCompPropValue, "ActualPropertyValue", bellatorSiteCompPropValueBC);
                                if (CheckForBinding(bellatorSiteCompPropValueBC.ModeID))
                                {
                                    _cascadingBindingManager.AddBinding(bellatorSiteCompPropValue, "ActualPropertyValue", bellatorSiteCompPropValueBC, "ProxyPropertyValue");
                                }
                            }
                        }
                    }
                    else if (bellatorSiteCompPropValueBC != null && bellatorSiteCompPropValueBC.Derivation != null && bellatorSiteCompPropValueBC.Direction == "2")
                    {
                        string modeObjectID = BELLATORModel.ModeCodes.GetModeIDFromDerivation(bellatorSiteCompPropValueBC.Derivation);
                        if (modeObjectID != null)
                        {
                            BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue = bellatorSiteCompProp.GetValueObjectForPropertyMode(modeObjectID);
                            _cascadingBindingManager.RemoveBinding(bellatorSiteCompPropValue, "ActualPropertyValue", bellatorSiteCompPropValueBC);
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Re-links every distinct property behind a collection of values. Three values of one
        /// property in different modes lead to a single AddPropertyValueBindings call. After the
        /// first call the property ID is in propDone, so later matches are skipped, and that one
        /// per-property call already walks all project modes.
        /// </summary>
        public void AddPropertyValueBindings(BELLATORSiteComponentPropertyValues bellatorSiteCompPropValues)
        {
            List<string> propDone = new List<string>();
            foreach (BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue in bellatorSiteCompPropValues)
            {
                BELLATORSiteComponentProperty bellatorSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorSiteCompPropValue.SiteComponentPropertyID);
                if (!propDone.Contains(bellatorSiteCompProp.ID))
                {
                    AddPropertyValueBindings(bellatorSiteCompProp);
                    propDone.Add(bellatorSiteCompProp.ID);
                }
            }
        }

        /// <summary>
        /// Starts ExecutionEngine for Read/Run/Write cycle
        /// </summary>
        public void StartExecutionEngine()
        {
            // Pre-calculation runs on the calling thread before the engine is configured. A
            // failure there is only logged, and the run still goes ahead with whatever values the
            // model holds.
            StringBuilder sbUIManagerMessageString;
            try
            {
                sbUIManagerMessageString = new StringBuilder(BELLATORMessages.GetMessageString("SID_EXECUTING") + " " + BELLATORMessages.GetMessageString("SID_PRE_MODEL_CALC") + "");
                LRRUIManagerObj.SetMessageOnRunStatusDialog(sbUIManagerMessageString.ToString());
                RunControllerObj.InitiatePreCalc();
                // The cascade runs after InitiatePreCalc, so values changed by pre-calculation
                // reach their bound values before the write cycle starts on the worker thread.
                _cascadingBindingManager.CallCascadeBindings(true, true);
            }
            catch (Exception eEx)
            {
                Logger.LogMessage(typeof(BELLATORApp), "StartExecutionEngine:" + eEx.Message, Logger.Level.ERROR);
            }
            // The engine's run control set, options and Excel wrapper are assigned here, before
            // the asynchronous call, because ProcessReadWrite uses the engine without setting
            // them.
            _executionEngine.RunControlSetObj = ActiveRunControlSet;
            _executionEngine.OptionsObj = GetOptions();
            _executionEngine.SymExcelWrapperObj = _symExcelWrapper;        
           
            sbUIManagerMessageString = new StringBuilder(BELLATORMessages.GetMessageString("SID_INPUT_DELOVERING"));
            LRRUIManagerObj.SetMessageOnRunStatusDialog(sbUIManagerMessageString.ToString());

            // BeginInvoke on the delegate runs ProcessReadWrite on a thread-pool thread and
            // returns at once, so this method ends before the run is done. The delegate itself is
            // passed as the state object so that Callback can call EndInvoke on it; the returned
            // IAsyncResult is not used further.
            ProcessReadWriteDelegate del = new ProcessReadWriteDelegate(this.ProcessReadWrite);

            AsyncCallback callback = new AsyncCallback(this.Callback);
            IAsyncResult result = del.BeginInvoke(callback, del);
            
        }

        /// <summary>
        /// Worker-thread part of a run. The three engine calls must stay in this order: inputs are
        /// written, the model entry point is executed, and only then are the outputs read back.
        /// </summary>
        private void ProcessReadWrite()
        {
            ArrayList arrPvtList = new ArrayList();
            ArrayList arrQvtList = new ArrayList();

            _executionEngine.internalExecuteWriteCycle();

            StringBuilder sbUIManagerMessageString = new StringBuilder(BELLATORMessages.GetMessageString("SID_EXEC_MODELENGINE"));
            LRRUIManagerObj.SetMessageOnRunStatusDialog(sbUIManagerMessageString.ToString());
            
            _executionEngine.ExecuteEntryPointMethod();
            LRRUIManagerObj.SetMessageOnRunStatusDialog("Model Execution Completed.");


            sbUIManagerMessageString = new StringBuilder(BELLATORMessages.GetMessageString("SID_OUTPUTSFROM_MODELENGINE"));
            LRRUIManagerObj.SetMessageOnRunStatusDialog(sbUIManagerMessageString.ToString());

            // The read cycle fills two lists of PropertyValueTransfer items: property value
            // transfers first, qualifier value transfers second.
            _executionEngine.internalExecuteReadCycle(out arrPvtList, out arrQvtList);

            // The shared list is cleared and refilled so that index 0 always holds the property
            // transfers and index 1 the qualifier transfers. PostProcessReadWrite reads them by
            // those positions on the UI thread.
            _arrValuesTransferList.Clear();
            _arrValuesTransferList.Add(arrPvtList);
            _arrValuesTransferList.Add(arrQvtList);
        }

        /// <summary>
        /// Runs when ProcessReadWrite finishes, still off the UI thread. EndInvoke rethrows any
        /// exception from ProcessReadWrite, and in that case neither the post-processing nor
        /// EndRunCycle happens.
        /// </summary>
        private void Callback(IAsyncResult ar)
        {
            ProcessReadWriteDelegate del = (ProcessReadWriteDelegate)ar.AsyncState;
            del.EndInvoke(ar);

            PostProcessReadWriteDel del2 = new PostProcessReadWriteDel(PostProcessReadWrite);

            // Control.BeginInvoke queues PostProcessReadWrite on MainFrame's thread without
            // waiting, so EndRunCycle below can run before the model has received the results.
            MainFrame.BeginInvoke(del2, null);
            
            RunControllerObj.EndRunCycle();
        }

        /// <summary>
        /// Copies the engine outputs into the model on the UI thread, then runs post-calculation
        /// and cascading and refreshes the data quality grid.
        /// </summary>
        private void PostProcessReadWrite()
        {
            ArrayList arrPvts = _arrValuesTransferList[0] as ArrayList;
            ArrayList arrQvts = _arrValuesTransferList[1] as ArrayList;

            // Cascading is switched off while the whole batch of results is written. It is
            // switched back on before CallCascadeBindings runs it once for all of them.
            _cascadingBindingManager.SuspendCascading = true;
            for (int iPVts = 0; iPVts < arrPvts.Count; iPVts++)
            {
                Valnoria.LightRidge.ExecutionEngine.PropertyValueTransfer pvt = arrPvts[iPVts] as Valnoria.LightRidge.ExecutionEngine.PropertyValueTransfer;

                // Each transfer carries the ID used to find the model's property value and the new
                // value. Transfers whose ID matches nothing in the model are ignored.
                string propValueID = pvt.PropValueID;

                // based on current instance get pv and set values.
                BELLATORSiteComponentPropertyValue toFindPV = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(propValueID);
                if (toFindPV != null)
                    toFindPV.PropertyValue = pvt.PropertyValue;
            }

            for (int iQvts = 0; iQvts < arrQvts.Count; iQvts++)
            {
                Valnoria.LightRidge.ExecutionEngine.PropertyValueTransfer qvt = arrQvts[iQvts] as Valnoria.LightRidge.ExecutionEngine.PropertyValueTransfer;

                // Qualifier transfers are matched by qualifier value ID in the same way, and
                // unmatched IDs are likewise ignored.
                string qvID = qvt.PropValueID;

                BELLATORSiteGroupPropertyQualifierValue toFindQV = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(qvID);
                // based on current instance get qv and set values.
                if (toFindQV != null)
                    toFindQV.PropertyValue = qvt.PropertyValue;
            }
            
            _cascadingBindingManager.SuspendCascading = false;

            // Post-calculation errors are logged and do not stop the grid refresh that follows.
            try
            {
                StringBuilder sbUIManagerMessageString = new StringBuilder(BELLATORMessages.GetMessageString("SID_EXECUTING") + " " + BELLATORMessages.GetMessageString("SID_POST_MODEL_CALC") + "");
                LRRUIManagerObj.SetMessageOnRunStatusDialog(sbUIManagerMessageString.ToString());

                RunControllerObj.InitiatePostCalc();
                _cascadingBindingManager.CallCascadeBindings(true, false);
            }
            catch (Exception eEx)
            {
                Logger.LogMessage(typeof(LRRUIManager), "StartExecutionEngine:" + eEx.Message, Logger.Level.ERROR);
            }
            LRRUIManagerObj.RefreshDataQualityGrid(false);
        }

        public void ReloadOptions()
        {
            // Options are read again through LoadOptions.
            LoadOptions();
        }

        #region RollBackChanges

        /// <summary>
        /// Snapshots kept for rollback come in two parallel sets, GSVC and GTSVC, each holding
        /// property values, qualifier values, overrides and settings hashes. ProcessRollBackForPVs
        /// and ProcessRollBackForQvs call Count and Contains on these without null checks, so each
        /// one must be set before a rollback.
        /// </summary>
        public BELLATORSiteComponentPropertyValues RollBackPropertyValuesGSVC
        {
            get { return _rollBackPropertyValuesGSVC; }
            set { _rollBackPropertyValuesGSVC = value; }
        }

        public BELLATORSiteComponentPropertyValues RollBackPropertyValuesGTSVC
        {
            get { return _rollBackPropertyValuesGTSVC; }
            set { _rollBackPropertyValuesGTSVC = value; }
        }

        /// <summary>
        /// Keyed by a property value object. Each entry is an ArrayList of six items in this order:
        /// PropertyValue, ActualPropertyValue, ErrCode, ForeColor, the UnderLine flag and
        /// TrustedState, as read back in ProcessRollBackForPVs.
        /// </summary>
        public Hashtable RollBackPropertyValueGSVCSettingsHash
        {
            get { return _rollBackSettingsGSVCHash; }
            set { _rollBackSettingsGSVCHash = value; }
        }

        public Hashtable RollBackPropertyValueGTSVCSettingsHash
        {
            get { return _rollBackSettingsGTSVCHash; }
            set { _rollBackSettingsGTSVCHash = value; }
        }

        /// <summary>
        /// Overrides that existed when the snapshot was taken. During rollback, an override on a
        /// value that is in neither this collection nor its GTSVC twin is treated as new and
        /// deleted.
        /// </summary>
        public BELLATOROverrides RollBackPVOverridesGSVC
        {
            get { return _rollBackPVOverridesGSVC; }
            set { _rollBackPVOverridesGSVC = value; }
        }

        public BELLATOROverrides RollBackPVOverridesGTSVC
        {
            get { return _rollBackPVOverridesGTSVC; }
            set { _rollBackPVOverridesGTSVC = value; }
        }

        /// <summary>
        /// Group overrides that existed when the snapshot was taken, used the same way by
        /// ProcessRollBackForQvs.
        /// </summary>
        public BELLATORGroupOverrides RollBackQVOverridesGSVC
        {
            get { return _rollBackQVOverridesGSVC; }
            set { _rollBackQVOverridesGSVC = value; }
        }

        public BELLATORGroupOverrides RollBackQVOverridesGTSVC
        {
            get { return _rollBackQVOverridesGTSVC; }
            set { _rollBackQVOverridesGTSVC = value; }
        }

        public BELLATORSiteGroupPropertyQualifierValues RollBackQualifierValuesGSVC
        {
            // Searched either by group property, lookup property, qualifier and mode, or by group
            // property and mode alone, depending on whether the value has a lookup qualifier.
            get { return _rollBackQualifierValuesGSVC; }
            set { _rollBackQualifierValuesGSVC = value; }
        }

        /// <summary>
        /// Gets or sets the hash containing the value and its corresponding underline, forecolor and error code.
        /// </summary>
        public Hashtable RollBackQualifierValueGSVCSettingsHash
        {
            // Entries use the same six-item ArrayList layout as the property value settings
            // hashes.
            get { return _rollBackQualifierSettingsGSVCHash; }
            set { _rollBackQualifierSettingsGSVCHash = value; }
        }

        public BELLATORSiteGroupPropertyQualifierValues RollBackQualifierValuesGTSVC
        {
            get { return _rollBackQualifierValuesGTSVC; }
            set { _rollBackQualifierValuesGTSVC = value; }
        }

        /// <summary>
        /// Gets or sets the hash containing the value and its corresponding underline, forecolor and error code.
        /// </summary>
        public Hashtable RollBackQualifierValueGTSVCSettingsHash
        {
            get { return _rollBackQualifierSettingsGTSVCHash; }
            set { _rollBackQualifierSettingsGTSVCHash = value; }
        }
        #endregion

        #region RunController Members

        /// <summary>
        /// Starts a single next-step run. The status dialog is shown, and the method recorded for
        /// DoRun, only when Start succeeds.
        /// </summary>
        public void RunNextStep()
        {
            if (!CheckReadIputsFromEngine()) return;

            if (!_runController.Start(RunTypeEnum.SINGLE_RUN_STEP_NEXT, _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex]))
            {
                return;
            }
            _lastExecutedMethod = new LastExecutedRunDel(RunNextStep);
            LRRUIManagerObj.ShowRunStatusDialog();
        }
        public void RunEnteredWindow()
        {
			// Unlike RunNextStep, the result of Start is ignored, no status dialog is opened, and
			// the method is recorded for DoRun even if the start failed.
			if (!CheckReadIputsFromEngine()) return;
            _runController.Start(RunTypeEnum.SINGLE_RUN_ENTERED_WINDOW, _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex]);
            _lastExecutedMethod = new LastExecutedRunDel(RunEnteredWindow);
        }
        public void RunAdvanceToNow()
        {
            // Shows the status dialog and records itself for DoRun whether or not Start succeeded.
            if (!CheckReadIputsFromEngine()) return;

            _runController.Start(RunTypeEnum.SINGLE_RUN_ADVANCE_NOW, _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex]);
            LRRUIManagerObj.ShowRunStatusDialog();
            _lastExecutedMethod = new LastExecutedRunDel(RunAdvanceToNow);
        }
        public void CheckForSaveBeforeRun()
        {
            // Walks every MDI child that asks for a dirty check and passes each of its top-level
            // controls to CheckForSaveBeforRun. The try covers one form at a time, so an exception
            // skips that form's remaining controls and moves on to the next form.
            ILRRUIContainer bellatorUIContainer;
            foreach (Form childform in MainFrame.MdiChildren)
            {
                bellatorUIContainer = childform as ILRRUIContainer;
                if (bellatorUIContainer.PerformDirtyChk == true)
                {
                    try
                    {
                        foreach (Control ctrl in childform.Controls)
                        {
                            CheckForSaveBeforRun(ctrl, bellatorUIContainer, childform);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Check the connections to the datasources.
        /// </summary>
        /// <returns></returns>
        public bool CheckConnection()
        {
            // Only the selected run control set's DataSourceType matters. "Offline" checks the
            // TUNNING connector with the active tuning DB info, "PE-Advisor Online Plant Data"
            // checks the OFFLINE connector with the active offline DB info, and any other type
            // returns true with no check at all.
            RunControlSet tempRunConntrolSet = _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex];
            bool connectionStatus = true;
            Valnoria.LightRidge.Options.DBOptions.DBInfo connectionDBInfo;

            if (tempRunConntrolSet.DataSourceType == "Offline")
            {
                connectionDBInfo = _bellatorOptions.TuningConnectionObj.GetActiveTuningDBInfo();
                // A missing connector assembly and a failed Initialize are reported the same way:
                // an error box over MainFrame and a false result.
                if (LoadedOffLineHistorianAssemblies.ContainsKey(TUNNING))
                {
                    IHistorian tunningConnector = LoadedOffLineHistorianAssemblies[TUNNING];
                    tunningConnector.Initialize(connectionDBInfo);
                    if (!tunningConnector.Initialized)
                    {
                        MessageBox.Show(MainFrame, "Run cannot be performed as connection to Offline Database could not be established \n Please update the connection settings and try again", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        connectionStatus = false;
                    }
                }
                else
                {
                    MessageBox.Show(MainFrame, "Run cannot be performed as connection to Offline Database could not be established \n Please update the connection settings and try again", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    connectionStatus = false;
                }
            }
            // The two type tests are separate ifs, but one string can match at most one of them.
            if (tempRunConntrolSet.DataSourceType == "PE-Advisor Online Plant Data")
            {
                connectionDBInfo = _bellatorOptions.OfflineConnectionObj.GetActiveOfflineDBInfo();
                if (LoadedOffLineHistorianAssemblies.ContainsKey(OFFLINE))
                {
                    IHistorian offlineConnector = LoadedOffLineHistorianAssemblies[OFFLINE];
                    offlineConnector.Initialize(connectionDBInfo);
                    if (!offlineConnector.Initialized)
                    {
                        MessageBox.Show(MainFrame, "Run cannot be performed as connection to PE-Advisor Online Plant Database could not be established \n Please update the connection settings and try again", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        connectionStatus = false;
                    }
                }
                else
                {
                    MessageBox.Show(MainFrame, "Run cannot be performed as connection to PE-Advisor Online Plant Database could not be established \n Please update the connection settings and try again", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    connectionStatus = false;
                }
            }
           
            return connectionStatus;
        }

        /// <summary>
        /// Performs a run for the selected run control set, either as auto run or by repeating
        /// the last executed run.
        /// </summary>
        public void DoRun()
        {
            // An AutoRun set always starts a fresh AUTO_RUN, whose result is ignored and which is
            // not recorded. Otherwise the last recorded entry method is repeated, which checks
            // CheckReadIputsFromEngine again, and nothing happens if no manual run has been made
            // yet.
            if (!CheckReadIputsFromEngine()) return;

            if (_runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex].AutoRun)
            {
                if (_runController.Start(RunTypeEnum.AUTO_RUN, _runOptionsObj.RunControlSetsObj[_runOptionsObj.SelectedRunControlIndex]))
                {

                }
            }
            else
            {
                if (_lastExecutedMethod != null)
                {
                    _lastExecutedMethod.Invoke();
                }
            }
        }

        #endregion

        /// <summary>
        /// Rolls back each qualifier value in toSaveQvs. First, an override of the value that is in
        /// neither override snapshot is deleted from the database and the model, its cascaded
        /// bindings are removed, and the value is reset to its actual overridden value. Then the
        /// GSVC snapshots are used when their settings hash has entries, the GTSVC ones only when
        /// it is empty; with both empty, nothing more is done for the value.
        /// </summary>
        public void ProcessRollBackForQvs(BELLATORSiteGroupPropertyQualifierValues toSaveQvs)
        {
            foreach (BELLATORSiteGroupPropertyQualifierValue qualifierVal in toSaveQvs)
            {
                BELLATORGroupOverride overrideVal = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(qualifierVal.SiteGroupPropertyQualifierValueID);
                // An override found in either snapshot existed before the edits and is kept.
                if ((null != overrideVal) && (!RollBackQVOverridesGSVC.Contains(overrideVal)) && (!RollBackQVOverridesGTSVC.Contains(overrideVal)))
                {
                    // The deletion is committed first. Only then is the override dropped from the
                    // in-memory collection, and the value unbound and reset.
                    overrideVal.ObjectState = Valnoria.Globals.Enums.DBOperation.MarkForDelete;
                    DBManagerObj.CommitObject(overrideVal);
                    BELLATORModel.ChildModel.GroupOverrides.Remove(overrideVal);
                    RemoveCascadedBindings(qualifierVal, qualifierVal.GroupPropertyID, qualifierVal.LookUpPropertiesID, qualifierVal.QualifierID, false);
                    qualifierVal.SetPropertyValue(qualifierVal.GetActualOverridedValue());
                }

                // The working object starts as the model's copy of the value, found by its ID. It
                // is replaced by the snapshot copy when one exists, and the settings hash is then
                // read with whichever object remains.
                BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropQualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(qualifierVal.SiteGroupPropertyQualifierValueID);
				
                if (_rollBackQualifierSettingsGSVCHash.Count > 0)
                {
                    if (bellatorSiteGroupPropQualifierValue != null)
                    {
                        // A value with a non-blank LookUpQualifierID is matched in the snapshot by
                        // group property, lookup property, qualifier and mode. Otherwise only
                        // group property and mode are used.
                        if (bellatorSiteGroupPropQualifierValue.LookUpQualifierID != null && bellatorSiteGroupPropQualifierValue.LookUpQualifierID.Trim() != "")
                        {
                            string lookUpQualifierID = bellatorSiteGroupPropQualifierValue.LookUpQualifierID;
                            BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropQualifierValueGroupScopeVariable = RollBackQualifierValuesGSVC.GetQualifierValueObjectForPropertyMode(qualifierVal.GroupPropertyID, qualifierVal.LookUpPropertiesID, qualifierVal.QualifierID, qualifierVal.ModeID);
                            if (bellatorSiteGroupPropQualifierValueGroupScopeVariable != null)
                            {
                                // Bindings are removed for qualifierVal using the snapshot's keys,
                                // and the snapshot copy is reset to its actual overridden value
                                // before RollBackChanges runs on it.
                                bellatorSiteGroupPropQualifierValue = bellatorSiteGroupPropQualifierValueGroupScopeVariable;
                                RemoveCascadedBindings(qualifierVal, bellatorSiteGroupPropQualifierValue.GroupPropertyID, bellatorSiteGroupPropQualifierValue.LookUpPropertiesID, bellatorSiteGroupPropQualifierValue.QualifierID, false);
                                bellatorSiteGroupPropQualifierValue.SetPropertyValue(bellatorSiteGroupPropQualifierValue.GetActualOverridedValue());
                            }
                        }
                        else
                        {
                            BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropQualifierValueGroupScopeVariable = RollBackQualifierValuesGSVC.GetGroupQualifierValueFromGroupPropIDandModeID(qualifierVal.GroupPropertyID, qualifierVal.ModeID);
                            if (bellatorSiteGroupPropQualifierValueGroupScopeVariable != null)
                            {
                                bellatorSiteGroupPropQualifierValue = bellatorSiteGroupPropQualifierValueGroupScopeVariable;
                                RemoveCascadedBindings(qualifierVal, bellatorSiteGroupPropQualifierValue.GroupPropertyID, bellatorSiteGroupPropQualifierValue.LookUpPropertiesID, bellatorSiteGroupPropQualifierValue.QualifierID, false);
                                bellatorSiteGroupPropQualifierValue.SetPropertyValue(bellatorSiteGroupPropQualifierValue.GetActualOverridedValue());
                            }
                        }
                    }
                    // With no model copy and no snapshot copy there is nothing to roll back to, so
                    // the value is skipped.
                    if (bellatorSiteGroupPropQualifierValue == null)
                        continue;
                    bellatorSiteGroupPropQualifierValue.RollBackChanges(true);
                    // If the chosen object has no entry in the hash, the six settings are left
                    // unchanged. IsOverrided is still copied and the value is still validated.
                    ArrayList rollBackSettingGSVC = _rollBackQualifierSettingsGSVCHash[bellatorSiteGroupPropQualifierValue] as ArrayList;
                    if (rollBackSettingGSVC != null)
                    {
                        // Items are read by position: 0 value, 1 actual value, 2 error code, 3
                        // fore colour, 4 underline, 5 trusted state. An entry with another layout
                        // would throw on the casts.
                        qualifierVal.PropertyValue = rollBackSettingGSVC[0].ToString();
                        qualifierVal.ActualPropertyValue = rollBackSettingGSVC[1].ToString();
                        qualifierVal.ErrCode = (Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode)rollBackSettingGSVC[2];
                        qualifierVal.ForeColor = (Color)rollBackSettingGSVC[3];
                        qualifierVal.UnderLine = (bool)rollBackSettingGSVC[4];
                        qualifierVal.TrustedState = rollBackSettingGSVC[5].ToString();
                    }
                    // Validate runs last, after the value, the settings and the override flag have
                    // all been restored.
                    qualifierVal.IsOverrided = bellatorSiteGroupPropQualifierValue.IsOverrided;
                    qualifierVal.SetOverrideState(false);
                    qualifierVal.Validate();
                }
                else if (_rollBackQualifierSettingsGTSVCHash.Count > 0)
                {
                    if (bellatorSiteGroupPropQualifierValue != null)
                    {
                        if (bellatorSiteGroupPropQualifierValue.LookUpQualifierID != null && bellatorSiteGroupPropQualifierValue.LookUpQualifierID.Trim() != "")
                        {
                            string lookUpQualifierID = bellatorSiteGroupPropQualifierValue.LookUpQualifierID;
                            BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropQualifierValueGroupTestScopeVariable = RollBackQualifierValuesGTSVC.GetQualifierValueObjectForPropertyMode(qualifierVal.GroupPropertyID, qualifierVal.LookUpPropertiesID, qualifierVal.QualifierID, qualifierVal.ModeID);
                            if (bellatorSiteGroupPropQualifierValueGroupTestScopeVariable != null)
                            {
                                bellatorSiteGroupPropQualifierValue = bellatorSiteGroupPropQualifierValueGroupTestScopeVariable;
                                RemoveCascadedBindings(qualifierVal, bellatorSiteGroupPropQualifierValue.GroupPropertyID, bellatorSiteGroupPropQualifierValue.LookUpPropertiesID, bellatorSiteGroupPropQualifierValue.QualifierID, false);
                                bellatorSiteGroupPropQualifierValue.SetPropertyValue(bellatorSiteGroupPropQualifierValue.GetActualOverridedValue());
                            }
                        }
                        else
                        {
                            BELLATORSiteGroupPropertyQualifierValue bellatorSiteGroupPropQualifierValueGroupTestScopeVariable = RollBackQualifierValuesGTSVC.GetGroupQualifierValueFromGroupPropIDandModeID(qualifierVal.GroupPropertyID, qualifierVal.ModeID);
                            if (bellatorSiteGroupPropQualifierValueGroupTestScopeVariable != null)
                            {
                                bellatorSiteGroupPropQualifierValue = bellatorSiteGroupPropQualifierValueGroupTestScopeVariable;
                                RemoveCascadedBindings(qualifierVal, bellatorSiteGroupPropQualifierValue.GroupPropertyID, bellatorSiteGroupPropQualifierValue.LookUpPropertiesID, bellatorSiteGroupPropQualifierValue.QualifierID, false);
                                bellatorSiteGroupPropQualifierValue.SetPropertyValue(bellatorSiteGroupPropQualifierValue.GetActualOverridedValue());
                            }
                        }
                    }
                    if (bellatorSiteGroupPropQualifierValue == null)
                        continue;
                    bellatorSiteGroupPropQualifierValue.RollBackChanges(true);
                    ArrayList rollBackSettingGTSVC = _rollBackQualifierSettingsGTSVCHash[bellatorSiteGroupPropQualifierValue] as ArrayList;
                    if (rollBackSettingGTSVC != null)
                    {
                        qualifierVal.PropertyValue = rollBackSettingGTSVC[0].ToString();
                        qualifierVal.ActualPropertyValue = rollBackSettingGTSVC[1].ToString();
                        qualifierVal.ErrCode = (Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode)rollBackSettingGTSVC[2];
                        qualifierVal.ForeColor = (Color)rollBackSettingGTSVC[3];
                        qualifierVal.UnderLine = (bool)rollBackSettingGTSVC[4];
                        qualifierVal.TrustedState = rollBackSettingGTSVC[5].ToString();
                    }
                    qualifierVal.IsOverrided = bellatorSiteGroupPropQualifierValue.IsOverrided;
                    qualifierVal.SetOverrideState(false);
                    qualifierVal.Validate();
                }
            }
        }

        /// <summary>
        /// Rolls back each property value in toSavePvs with the same steps as
        /// ProcessRollBackForQvs. New overrides are deleted first, then the GSVC snapshots are used
        /// when their settings hash has entries, otherwise the GTSVC ones.
        /// </summary>
        public void ProcessRollBackForPVs(BELLATORSiteComponentPropertyValues toSavePvs)
        {
            foreach (BELLATORSiteComponentPropertyValue propVal in toSavePvs)
            {
                // Get the Overrides for the particular propertval and call RemoveCascadedBindings function so that the binding is removed. 
                BELLATOROverride overrdValue = BELLATORModel.ChildModel.Overrides.GetChanges().GetOverrideObjectByPropertyAndModeID(propVal.SiteComponentPropertyID, propVal.ModeID);
                // Only overrides among the pending changes are searched. One that appears in
                // neither override snapshot is committed as deleted, removed from the model and
                // unbound, and the value is reset.
                if ((null != overrdValue) && (!RollBackPVOverridesGSVC.Contains(overrdValue)) && (!RollBackPVOverridesGTSVC.Contains(overrdValue)))
                {
                    overrdValue.ObjectState = Valnoria.Globals.Enums.DBOperation.MarkForDelete;
                    DBManagerObj.CommitObject(overrdValue);
                    BELLATORModel.ChildModel.Overrides.Remove(overrdValue);
                    RemoveCascadedBindings(propVal,false);
                    propVal.SetPropertyValue(propVal.GetActualOverridedValue());
                }

                BELLATORSiteComponentPropertyValue bellatorSiteCompPropValue;
                Hashtable rbSettingsHash;
                if (RollBackPropertyValueGSVCSettingsHash.Count > 0)
                {
                    BELLATORSiteComponentProperty bellatorSiteCompProp =BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);
					// The model's value for this property's component and the value's mode is the
					// starting object. If the lookup or the cast yields null, the value is skipped
					// further down.
					bellatorSiteCompPropValue = BELLATORModel.GetPropertyValueObject(typeof(BELLATORSiteComponent), propVal.ModeID, bellatorSiteCompProp.ID, bellatorSiteCompProp.ComponentID) as BELLATORSiteComponentPropertyValue;
					rbSettingsHash = RollBackPropertyValueGSVCSettingsHash;

                    if (bellatorSiteCompPropValue != null)
                    {
                        BELLATORSiteComponentPropertyValue prpValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(bellatorSiteCompPropValue.SiteComponentPropertyID, bellatorSiteCompPropValue.ModeID);
                        if (prpValue != null)
                        {
                            // In the GSVC branch the snapshot is consulted only when the model
                            // collection's value for the same property and mode is itself
                            // contained in RollBackPropertyValuesGSVC. The GTSVC branch below has
                            // no such check.
                            if (RollBackPropertyValuesGSVC.Contains(prpValue))
                            {
                                BELLATORSiteComponentPropertyValue bellatorSiteCompPropValueGroupScopeVariable = RollBackPropertyValuesGSVC.GetPropValueBysiteCompAndModeID(bellatorSiteCompPropValue.SiteComponentPropertyID , bellatorSiteCompPropValue.ModeID);
                                if (bellatorSiteCompPropValueGroupScopeVariable != null)
                                {
                                    // The snapshot copy replaces the working object, is unbound
                                    // and reset, and becomes the key for the settings lookup.
                                    bellatorSiteCompPropValue = bellatorSiteCompPropValueGroupScopeVariable;
                                    RemoveCascadedBindings(bellatorSiteCompPropValue,false);
                                    bellatorSiteCompPropValue.SetPropertyValue(bellatorSiteCompPropValue.GetActualOverridedValue());
                                }
                            }
                        }
                    }
                    if (bellatorSiteCompPropValue == null)
                        continue;
                    // RollBackChanges(true) runs on the chosen object before its saved settings
                    // are copied onto propVal.
                    bellatorSiteCompPropValue.RollBackChanges(true);
                    ArrayList rollBackSettingGSVC = rbSettingsHash[bellatorSiteCompPropValue] as ArrayList;
                    if (rollBackSettingGSVC != null)
                    {
                        propVal.PropertyValue = rollBackSettingGSVC[0].ToString();
                        propVal.ActualPropertyValue = rollBackSettingGSVC[1].ToString();
                        propVal.ErrCode = (Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode)rollBackSettingGSVC[2];
                        propVal.ForeColor = (Color)rollBackSettingGSVC[3];
                        propVal.UnderLine = (bool)rollBackSettingGSVC[4];
                        propVal.TrustedState = rollBackSettingGSVC[5].ToString();
                    }
                    propVal.IsOverrided = bellatorSiteCompPropValue.IsOverrided;
                    propVal.SetOverrideState(false);
                    propVal.Validate();
                }
                else if (RollBackPropertyValueGTSVCSettingsHash.Count > 0)
                {
                    BELLATORSiteComponentProperty bellatorSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propVal.SiteComponentPropertyID);
					bellatorSiteCompPropValue = BELLATORModel.GetPropertyValueObject(typeof(BELLATORSiteComponent), propVal.ModeID, bellatorSiteCompProp.ID, bellatorSiteCompProp.ComponentID) as BELLATORSiteComponentPropertyValue;

                    rbSettingsHash = RollBackPropertyValueGTSVCSettingsHash;
                    if (bellatorSiteCompPropValue != null)
                    {
                        // The GTSVC snapshot is matched by site component property and mode only.
                        BELLATORSiteComponentPropertyValue bellatorSiteCompPropValueGroupTestScopeVariable = RollBackPropertyValuesGTSVC.GetPropValueBysiteCompAndModeID(bellatorSiteCompPropValue.SiteComponentPropertyID, bellatorSiteCompPropValue.ModeID);
                        if (bellatorSiteCompPropValueGroupTestScopeVariable != null)
                        {
                            bellatorSiteCompPropValue = bellatorSiteCompPropValueGroupTestScopeVariable;
                            RemoveCascadedBindings(bellatorSiteCompPropValue, false);
                            bellatorSiteCompPropValue.SetPropertyValue(bellatorSiteCompPropValue.GetActualOverridedValue());
                        }
                    }

                    if (bellatorSiteCompPropValue == null)
                        continue;
                    // Same restore sequence as the GSVC branch, reading the GTSVC settings hash.
                    bellatorSiteCompPropValue.RollBackChanges(true);
                    ArrayList rollBackSettingGTSVC = rbSettingsHash[bellatorSiteCompPropValue] as ArrayList;
                    if (rollBackSettingGTSVC != null)
                    {
                        propVal.PropertyValue = rollBackSettingGTSVC[0].ToString();
                        propVal.ActualPropertyValue = rollBackSettingGTSVC[1].ToString();
                        propVal.ErrCode = (Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode)rollBackSettingGTSVC[2];
                        propVal.ForeColor = (Color)rollBackSettingGTSVC[3];
                        propVal.UnderLine = (bool)rollBackSettingGTSVC[4];
                        propVal.TrustedState = rollBackSettingGTSVC[5].ToString();
                    }
                    propVal.IsOverrided = bellatorSiteCompPropValue.IsOverrided;
                    propVal.SetOverrideState(false);
                    propVal.Validate();
                }
            }
        }
    }
}
