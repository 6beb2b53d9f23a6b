/*
 * Receives value-change, calibration and alert notifications and applies them to the shared
 * BELLATORModel on the main frame's UI thread. The overridden Internal* entry points post the
 * matching On* handler to MainFrame with BeginInvoke, using delegate instances built once in the
 * constructor. The calibration entry point re-posts itself only when InvokeRequired is true. The
 * value handlers write new values into the model and mark some changed objects with
 * DBOperation.UPDATE. InternalCommitUpdate is not marshalled: it reads the model's pending changes
 * and writes each collection to the database in its own transaction.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.MessageService;
using Valnoria.Utils.Alert.Messages;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Holds the delegates and the application object that every callback needs; the Internal*
    /// overrides run on whatever thread calls them, and the On* handlers run on the UI thread.
    /// </summary>
    public class CallbackClass : MessageComponentDelegatableObject
    {
        #region Variable & Constructor
        
        /// <summary>
        /// The delegate fields are built once in the constructor, so each BeginInvoke reuses the
        /// same instance instead of allocating a new delegate per notification.
        /// </summary>
        private PropertyValueChangedCallback _propValueChangedCallback;
        private GroupedPropertyValueChangedCallback _groupedPropValueChangedCallback;
        private ShowAlertCallback _showAlertCallback;
        /// <summary>
        /// MainFrame is the target for marshalling to the UI thread and DBManagerObj runs the
        /// commit; the constructor does not check for null, so a null app fails on the first
        /// callback.
        /// </summary>
        private BELLATORApp _mainApp = null;

        /// <summary>
        /// Each delegate field is bound to the On* handler whose signature it matches, so
        /// BeginInvoke can pass the argument array straight through.
        /// </summary>
        public CallbackClass(BELLATORApp _app)
        {
            _mainApp = _app;

            _propValueChangedCallback = 
                new PropertyValueChangedCallback(OnPropertyValueChangedCallback);
            _groupedPropValueChangedCallback = 
                new GroupedPropertyValueChangedCallback(OnGroupedPropertyValueUpdateCallback);
            _showAlertCallback = 
                new ShowAlertCallback(OnShowAlertCallback);
        }      

        #endregion Variable & Constructor

        #region Synchronization Callback Methods

        

        #region Internal Callback

        /// <summary>
        /// Like the other callbacks, this one is marshalled to the UI thread with BeginInvoke.
        /// histTagUid must be a key in BELLATORModel.HistDatas.
        /// </summary>
        protected override void InternalCalibrationFactorUpdateCallback(string histTagUid,
            string calibrationFactor, string preFilterUserOverride, string postFilterUserOverride)
        {
            // Off the UI thread this re-posts the same method with its four arguments in parameter
            // order, and the posted call then runs on the UI thread where InvokeRequired is false.
            if (_mainApp.MainFrame.InvokeRequired)
            {
                _mainApp.MainFrame.BeginInvoke(
                    new CalibrationFactorUpdateCallback(InternalCalibrationFactorUpdateCallback),
                    new object[] { histTagUid, calibrationFactor, preFilterUserOverride, postFilterUserOverride });
                // Without this return the hist data would also be changed on the calling thread,
                // and then a second time when the posted call runs.
                return;
            }
            BELLATORHistData ht = BELLATORModel.HistDatas[histTagUid];
            bool hasChanges = false;
            string logMessage = "HistTag: ";
            logMessage += ht.HistTag;
            // Each of the three values is compared and written on its own, and only the ones that
            // differ raise an alert; for example, if only the pre-filter override differs, exactly
            // one alert is added. The != is string value equality, so null versus an empty string
            // counts as a change.
            if (ht.CalibrationFactor != calibrationFactor)
            {
                ht.CalibrationFactor = calibrationFactor;
                logMessage += " CalibrationFactor = " + ht.CalibrationFactor;
                hasChanges = true;

                //calibration factor change added in alert
                BELLATORAlert.AddAlert(
                    MessageType.Information,
                    "Calibration factor changed for hist tag " + ht.HistTag);
            }
            if (ht.PreFilterUserOverride != preFilterUserOverride)
            {
                ht.PreFilterUserOverride = preFilterUserOverride;
                logMessage += " PreFilterUserOverride = " + ht.PreFilterUserOverride;
                hasChanges = true;

                BELLATORAlert.AddAlert(
                    MessageType.Information,
                    "Pre Filter User Override changed for hist tag " + ht.HistTag);

            }
            if (ht.PostFilterUserOverride != postFilterUserOverride)
            {
                ht.PostFilterUserOverride = postFilterUserOverride;
                logMessage += " PostFilterUserOverride = " + ht.PostFilterUserOverride;
                hasChanges = true;

                BELLATORAlert.AddAlert(
                    MessageType.Information,
                    "Post Filter User Override changed for hist tag " + ht.HistTag);
               
            }
            // The object is marked for update only when at least one value changed, so a repeated
            // notification with identical values leaves ObjectState as it was.
            if (hasChanges)
            {
                ht.ObjectState = DBOperation.UPDATE;
                hasChanges = false;
            }
                   
                        
        }
        
        /// <summary>
        /// Unlike the calibration callback this always uses BeginInvoke, so even a call made on the
        /// UI thread is deferred to a later pass of the message loop.
        /// </summary>
        protected override void InternalGroupedPropertyValueUpdateCallback(string
            lookupQualifierID, string groupPropID, string modeID, string groupPropVal)
        {
            // The array must follow the parameter order of GroupedPropertyValueChangedCallback;
            // all four are strings, so a swapped order would not fail, it would only store values
            // in the wrong fields.
            object[] args = new object[] { lookupQualifierID, groupPropID, modeID, 
                    groupPropVal };

            _mainApp.MainFrame.BeginInvoke(
                _groupedPropValueChangedCallback, args);
        }

        /// <summary>
        /// Always posts to the UI thread; the three arguments are bound by position to
        /// OnPropertyValueChangedCallback.
        /// </summary>
        protected override void InternalPropertyValueChangedUpdateCallback(string 
            propertyId, string propertyValue, string modeID)
        {
            object[] args = new object[] { propertyId, propertyValue, modeID };

            _mainApp.MainFrame.BeginInvoke(
                _propValueChangedCallback, args);

        }
        #endregion Internal Callback

        #region Private Methods
        
        /// <summary>
        /// Call Back Method for PropertyValueChanged
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="propertyValue"></param>
        /// <param name="modeID"></param>
        protected void OnPropertyValueChangedCallback(
                string propertyId, string propertyValue, string modeID)
        {
            // The empty catch ends the handler silently on any failure, for example a null from
            // GetSiteCompPropFromID for an unknown propertyId.
            try
            {
                string logMessage = "Plant Attribute: ";

                BELLATORSiteComponentProperty scp =
                    BELLATORModel.SiteComponentPropertiesObj.
                        GetSiteCompPropFromID(propertyId);


                //Find out the corresponding SiteCompPropVal object;                    

                BELLATORSiteComponentPropertyValue scpv =
                    scp.GetPropertyValueForMode(modeID) as
                    BELLATORSiteComponentPropertyValue;


                // scpv is null when no value exists for the mode or the returned object is not a
                // BELLATORSiteComponentPropertyValue, and then nothing changes.
                if (scpv != null)
                {
                    // The value is assigned before the mode lookup below, so a failure in
                    // GetModeByID still leaves the new value in place.
                    if (scpv.PropertyValue != propertyValue)
                    {
                        scpv.PropertyValue = propertyValue;                        
                        logMessage += scp.Name;
                        logMessage += "(" + (BELLATORModel.Modes.GetModeByID(modeID)).ModeDisplayName + ")";
                        logMessage += " Value = " + propertyValue;
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread after InternalRaiseAlertCallback posts it; the message "X" becomes
        /// "X Please restart PE-Advisor for changes to reflect."
        /// </summary>
        protected void OnShowAlertCallback(string msg)
        {
            BELLATORAlert.AddAlert(Valnoria.Globals.Enums.MessageType.Information, 
                msg + " Please restart PE-Advisor for changes to reflect.");
        }

        /// <summary>
        /// Posts the alert to the UI thread without waiting, so the caller returns before the alert
        /// is added.
        /// </summary>
        protected override void InternalRaiseAlertCallback(string msg)
        {
            object[] args = new object[] { msg };

            _mainApp.MainFrame.BeginInvoke(_showAlertCallback, args);
        }

        
        /// <summary>
        /// Call Back Method for GroupPropertyValue Changed
        /// </summary>
        /// <param name="lookupQualifierID"></param>
        /// <param name="groupPropID"></param>
        /// <param name="modeID"></param>
        /// <param name="groupPropVal"></param>
        protected void OnGroupedPropertyValueUpdateCallback(
                string lookupQualifierID, string groupPropID, string modeID, string groupPropVal)
        {
            // Any exception, including one from the casts or lookups below, is swallowed, and the
            // entries after the failing one in the list are not processed.
            try
            {
                string logMessage = "Group Property: ";

                // A null list means there is nothing to update for this group property and lookup
                // qualifier pair.
                List<IPropertyValue> propQualValues = 
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                        GetQualifierValuesFromGrpPropIdAndLkupQualId(groupPropID, lookupQualifierID);


                if (propQualValues != null)
                {                  
                    // The foreach casts each IPropertyValue to
                    // BELLATORSiteGroupPropertyQualifierValue: an element of another type throws
                    // into the catch, and null elements pass the cast and are skipped below.
                    foreach (BELLATORSiteGroupPropertyQualifierValue s in propQualValues)
                    {
                        if (s != null)
                        {                            
                            // Only the entry for the notified mode is considered, and it is
                            // written only when its value differs.
                            if (s.ModeID == modeID)
                            {
                                if (s.PropertyValue != groupPropVal)
                                {
                                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.
                                        WriteQualifierValueForPropertyMode(modeID, groupPropVal);
                                    // Entries are marked UPDATE as soon as their value has been
                                    // written, before the lookups below.
                                    s.ObjectState = DBOperation.UPDATE;

                                    // The lookups walk from group property to component property
                                    // and from lookup qualifier to qualifier to build the text; a
                                    // null at any step throws into the catch after the entry is
                                    // already marked UPDATE.
                                    BELLATORSiteComponentGroupProperty sisGrop =
                                        BELLATORModel.SiteComponentGroupPropertiesObj.
                                            GetSiteCompGroupPropFromID(groupPropID);


                                    BELLATORSiteComponentProperty sisComp =
                                        BELLATORModel.SiteComponentPropertiesObj.
                                            GetSiteCompPropFromID(sisGrop.SiteComponentPropID);

                                    BELLATORLookUpQualifier lkupQual =
                                        BELLATORModel.LookUpQualifiers.
                                            getLookUpQualifierForLkupQualifierID(lookupQualifierID);

                                    BELLATORQualifier qual =
                                        BELLATORModel.Qualifiers.
                                            getQualifierObjectForQualifierID(lkupQual.QualifierID);

                                    logMessage += sisComp.Name + @"\";
                                    logMessage += qual.Name + @"\";
                                    logMessage += (BELLATORModel.SiteComponentGroupPropertiesObj.
                                        GetSiteCompGroupPropFromID(groupPropID)).AttributeName;
                                    logMessage += "(" + (BELLATORModel.Modes.GetModeByID(modeID)).ModeDisplayName + ")";
                                    logMessage += " Value = " + groupPropVal;

                                }
                            }
                        }           
                    }
                    
                }

            }
            catch
            {
            }
        }

        #endregion Private Methods

        #region Remoted Object Management Methods

        /// <summary>
        /// code to prevent .net remoting object from expiring
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Returning null from InitializeLifetimeService gives the object an infinite lease
            // under .NET remoting, so it is not collected when its lease would otherwise run out.
            return null;
        }

        #endregion 

        #region Internal Commit Method

        /// <summary>
        /// Commit updates internally by building and Executing SynchronizationProcedureItems List 
        /// </summary>

        protected override void InternalCommitUpdate()
        {
            // The outer catch only logs the message, so an error in the first batch also skips the
            // second, and the caller never sees the exception.
            try
            {
                BELLATORSiteGroupPropertyQualifierValues custColl =
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
               
                BELLATORSiteComponentPropertyValues custColl1 = 
                    BELLATORModel.PropertyValuesObj.GetChanges();

                
                // Check for Qualifier Values. Commit if necessary.
                if (custColl.Count > 0)
                {                    
                    // Qualifier values commit in their own transaction before property values are
                    // tried, so if the second batch fails the first stays committed.
                    _mainApp.DBManagerObj.BeginTransaction();
                    try
                    {
                        _mainApp.DBManagerObj.ExecuteBatchUpdate(custColl);
                        _mainApp.DBManagerObj.CommitTransaction();
                    }
                    catch
                    {
                        _mainApp.DBManagerObj.RollbackTransaction();
                        throw;
                    }
                    // RefreshCollection is reached only after a successful commit, because the
                    // rethrow after rollback skips it.
                    custColl.RefreshCollection();
                }

                // Check for Site Component Property Values. Commit if necessary.
                if (custColl1.Count > 0)
                {                    
                    // Same pattern as the qualifier batch: rollback and rethrow on failure,
                    // RefreshCollection only after commit.
                    _mainApp.DBManagerObj.BeginTransaction();
                    try
                    {
                        _mainApp.DBManagerObj.ExecuteBatchUpdate(custColl1);
                        _mainApp.DBManagerObj.CommitTransaction();
                    }
                    catch
                    {
                        _mainApp.DBManagerObj.RollbackTransaction();
                        throw;
                    }
                    custColl1.RefreshCollection();
                }

               
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CallbackClass), "InternalCommitUpdate:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
            }
        }
        #endregion
               
        #region Delegates

        /// <summary>
        /// Each signature matches an On* handler so BeginInvoke can bind the object[] arguments by
        /// position.
        /// </summary>
        private delegate void GroupedPropertyValueChangedCallback(string
            lookupQualifierID, string groupPropID, string modeID, string groupPropVal);
        private delegate void PropertyValueChangedCallback(string
            propertyId, string propertyValue, string modeID);
        private delegate void ShowAlertCallback(string msg);
        /// <summary>
        /// Used only to re-post InternalCalibrationFactorUpdateCallback to the UI thread.
        /// </summary>
        private delegate void CalibrationFactorUpdateCallback(string histTagUid,
            string calibrationFactor, string preFilterUserOverride, string postFilterUserOverride);
        
        #endregion

        #endregion Synchronization Callback Methods

    }
}
