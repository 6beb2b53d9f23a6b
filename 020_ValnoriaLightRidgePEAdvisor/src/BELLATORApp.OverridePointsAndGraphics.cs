/*
 * Builds data-confidence legend counts from override points, colours bound grid cells on
 * saved-view canvases by comparing their values against a reference mode, prepares folders for web
 * publishing, loads canvases for publishing, and reads a machine-wide registry value. Both legend
 * builders refill the shared _legendDetails list, so whichever runs last decides what the legend
 * holds. ProcessGraphics replaces _graphicsManagers, creates a manager for each saved view and
 * passes its canvas to ProcessCanvasForFlagging. That method takes its reference mode from
 * GetReferenceMode and then checks each bound cell against the reference value's range.
 * LoadPublishCanvas registers a canvas in the same _graphicsManagers collection.
 */
using System;
using System.Drawing;
using Valnoria.LightRidge.PEAdvisor;
using System.Windows.Forms;
using System.Data;
using Valnoria.BusinessObjects;
using System.IO;
using System.Text;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.LightRidge.BusinessObjects;
using System.Drawing.Imaging;
using Valnoria.ColorSchemes;
using Valnoria.Database;
using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;
using BOUtility = Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.HistorianConnect;
using System.Xml.Serialization;
using System.Security;
using Syncfusion.Windows.Forms.Diagram.Controls;
using System.Drawing.Drawing2D;
using Syncfusion.Windows.Forms;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;
using Label = Syncfusion.Windows.Forms.Diagram.Label;

namespace Valnoria.LightRidge.PEAdvisor
{
    public partial class BELLATORApp
    {
        /// <summary>
        /// Fills _legendDetails with three entries from the aggregate overrides, in the order high,
        /// medium, low. Each entry's name comes from confidence level ID 3, 2 or 1, and its value
        /// is the number of overrides with that ID. For example, overrides with level IDs 1, 1 and
        /// 3 give high "1", medium "0" and low "2". If the confidence-level store object is missing
        /// or empty, the legend is left empty.
        /// </summary>
        public void InitializeAggregateOverridePoints()
        {
            // Clearing first keeps repeated calls from stacking entries, and it leaves the legend
            // empty when no confidence levels are found.
            _legendDetails.Clear();
            BELLATORAggregateOverrides bellatorAggregateOverrides = BELLATORModel.ChildModel.AggregateOverrides;
            // The "as" cast gives null when the store holds no object of this type, and the null
            // check below then skips the whole build.
            BELLATORDataConfidenceLevels conLevels = BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORDataConfidenceLevels)) as BELLATORDataConfidenceLevels;
            if (conLevels != null)
            {
                if (conLevels.Count > 0)
                {
                    int red = 0;
                    int yellow = 0;
                    int green = 0;
                    string high = "";
                    string medium = "";
                    string low = "";
                    string id = "";
                    id = "1";
                    // Levels with IDs "1", "2" and "3" are expected to exist, because each lookup
                    // result is dereferenced directly. ID 1 supplies the low name, 2 the medium
                    // name and 3 the high name.
                    BELLATORDataConfidenceLevel confLevel = conLevels.GetConfidenceLevelFromID(id);
                    low = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "2";
                    confLevel = conLevels.GetConfidenceLevelFromID(id);
                    medium = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "3";
                    confLevel = conLevels.GetConfidenceLevelFromID(id);
                    high = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "";
                    foreach (BELLATORAggregateOverride bellatorOverridePoint in bellatorAggregateOverrides)
                    {
                        // An override with no level ID becomes "0". That value, like any ID other
                        // than 1 to 3, matches no case below and is not counted in any bucket.
                        id = bellatorOverridePoint.DataConfidenceLevelID == null ? "0" : bellatorOverridePoint.DataConfidenceLevelID.ToString(SymConverter.Culture);
                        confLevel = conLevels.GetConfidenceLevelFromID(id);
                        // ID 1 is counted as red (low), 2 as yellow (medium) and 3 as green
                        // (high). These counters pair with the names read above.
                        switch (id)
                        {
                            case "1":
                                red++;
                                break;
                            case "2":
                                yellow++;
                                break;
                            case "3":
                                green++;
                                break;
                        }
                    }
                    // Entries are added in the order high, medium, low, and each count is
                    // formatted with SymConverter.Culture so it matches the names.
                    DataQualityConfiguration.LegendDetail ldHigh = new DataQualityConfiguration.LegendDetail();
                    ldHigh.Name = high;
                    ldHigh.Value = green.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldHigh);
                    DataQualityConfiguration.LegendDetail ldMedium = new DataQualityConfiguration.LegendDetail();
                    ldMedium.Name = medium;
                    ldMedium.Value = yellow.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldMedium);
                    DataQualityConfiguration.LegendDetail ldLow = new DataQualityConfiguration.LegendDetail();
                    ldLow.Name = low;
                    ldLow.Value = red.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldLow);
                }
            }
        }
        /// <summary>
        /// Does the same as InitializeAggregateOverridePoints, but counts the plain overrides of
        /// the child model. It writes into the same _legendDetails list, so calling one replaces
        /// what the other built.
        /// </summary>
        public void InitializeOverridePoints()
        {
            // This reset means the legend shows only these overrides, even if aggregate overrides
            // were loaded just before.
            _legendDetails.Clear();
            BELLATOROverrides bellatorOverridePoints = BELLATORModel.ChildModel.Overrides;
            BELLATORDataConfidenceLevels conLevels = BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORDataConfidenceLevels)) as BELLATORDataConfidenceLevels;
            if (conLevels != null)
            {
                if (conLevels.Count > 0)
                {
                    int red = 0;
                    int yellow = 0;
                    int green = 0;
                    string high = "";
                    string medium = "";
                    string low = "";
                    string id = "";
                    id = "1";
                    BELLATORDataConfidenceLevel confLevel = conLevels.GetConfidenceLevelFromID(id);
                    low = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "2";
                    confLevel = conLevels.GetConfidenceLevelFromID(id);
                    medium = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "3";
                    confLevel = conLevels.GetConfidenceLevelFromID(id);
                    high = confLevel.ConfidenceLevel == null ? "" : confLevel.ConfidenceLevel.ToString(SymConverter.Culture);
                    id = "";
                    // An override whose level ID is null or outside 1 to 3 is left out of all
                    // three counts.
                    foreach (BELLATOROverride bellatorOverridePoint in bellatorOverridePoints)
                    {
                        id = bellatorOverridePoint.DataConfidenceLevelID == null ? "0" : bellatorOverridePoint.DataConfidenceLevelID.ToString(SymConverter.Culture);
                        confLevel = conLevels.GetConfidenceLevelFromID(id);
                        switch (id)
                        {
                            case "1":
                                red++;
                                break;
                            case "2":
                                yellow++;
                                break;
                            case "3":
                                green++;
                                break;
                        }
                    }
                    // The order high, medium, low matches InitializeAggregateOverridePoints, so
                    // legend consumers see the same layout from either builder.
                    DataQualityConfiguration.LegendDetail ldHigh = new DataQualityConfiguration.LegendDetail();
                    ldHigh.Name = high;
                    ldHigh.Value = green.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldHigh);
                    DataQualityConfiguration.LegendDetail ldMedium = new DataQualityConfiguration.LegendDetail();
                    ldMedium.Name = medium;
                    ldMedium.Value = yellow.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldMedium);
                    DataQualityConfiguration.LegendDetail ldLow = new DataQualityConfiguration.LegendDetail();
                    ldLow.Name = low;
                    ldLow.Value = red.ToString(SymConverter.Culture);
                    _legendDetails.Add(ldLow);
                }
            }
        }
        /// <summary>
        /// Returns false when the mode slot for the mode's type has a REMOTE or LIVE source, and
        /// true otherwise, including when there is no slot. The mode ID must resolve to a mode,
        /// because m is dereferenced without a check.
        /// </summary>
        bool CheckForBinding(string modeID)
        {
            BELLATORMode m = BELLATORModel.ProjectModes.GetModeByID(modeID);
            SavedViews.ModeSlot slot = TimeWindowObj.ModeSlotsObj.GetModeSlot(m.ModeTypeID);
            // A slot sourced REMOTE or LIVE gives false. Any other source, or a missing slot,
            // falls through to true.
            if (slot != null && (slot.Source == SavedViews.SourceEnum.REMOTE || slot.Source == SavedViews.SourceEnum.LIVE))
                return false;
            else
                return true;
        }
        /// <summary>
        /// On application exit, the main frame is closed only if its closing path has not already
        /// run. The flag prevents a second Close during shutdown.
        /// </summary>
        private void Application_ApplicationExit(System.Object sender, System.EventArgs e)
        {
            if (!_isMainFrameClosingCalled)
                _mainframe.Close();
        }
        /// <summary>
        /// Opens the fixed key under LocalMachine. If the key is missing, the method creates it,
        /// stores the current tick count as WINDOWS_TCODE and returns that same string. If the key
        /// exists, it returns the stored value instead. The result is null when the value is
        /// absent, is not a string, or when the registry access fails.
        /// </summary>
        public string Read(string KeyName)
        {
            try
            {
                Microsoft.Win32.RegistryKey regKeyPE = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\LSoftPE\\{{{{C77CB689-26C1-45c7-9494-E53836AE17EB}}}}");
                // A missing key is treated as a first run: the key is created and seeded here, so
                // the next call reads the stored value instead.
                if (regKeyPE == null)
                {
                    regKeyPE = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\LSoftPE\\{{{{C77CB689-26C1-45c7-9494-E53836AE17EB}}}}");
                    // DateTime.Now.Ticks counts 100-nanosecond intervals, so this gives a long
                    // decimal string that grows with time.
                    string winTicks = System.DateTime.Now.Ticks.ToString();
                    regKeyPE.SetValue("WINDOWS_TCODE", winTicks);
                    return winTicks;
                }
                else
                {
                    // If Key exists, If value doesn't exist , return null .
                    try
                    {
                        // GetValue returns null for a missing value. A value of another type makes
                        // the cast throw, and the inner catch turns that into null.
                        string Value = (string)regKeyPE.GetValue("WINDOWS_TCODE");
                        return Value;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            catch
            {
                // Any failure, such as lacking rights to open or create under LocalMachine, is
                // reported as null rather than thrown.
                return null;
            }
        }
        /// <summary>
        /// Works out the publish flags from the options and the publish-to-web toolbar button. For
        /// publishing, it makes sure a publisher record and the web folders exist. Then it creates
        /// a graphics manager for every saved view and flags each view's canvas. Every error is
        /// caught and dropped, so the caller sees no failure.
        /// </summary>
        public void ProcessGraphics()
        {
            try
            {
                string webpath = "";
                bool savesvgtohddWeb = false, savesvgtohdd = false, sendpublishdata = false;

                // Data is published only when the PublishGraphics option is on and the
                // publish-to-web button is checked.
                if (GetOptions().PublishGraphics && _mainframe.tlbPublishToWeb.Checked)
                    sendpublishdata = true;
                if (GetOptions().PublishGraphics)
                {
                    savesvgtohdd = true;
                    if (_mainframe.tlbPublishToWeb.Checked)
                        savesvgtohddWeb = true;
                }
                else
                    if (_mainframe.tlbPublishToWeb.Checked)
                    {
                        savesvgtohddWeb = true;
                        savesvgtohdd = false;
                    }
                    else
                    {
                        savesvgtohdd = false;
                    }

                if (sendpublishdata)
                {
                    // Looks up a web-publisher record for the current user. If there is none, a
                    // new one is built from the signed-in user and the machine name, then
                    // committed.
                    BELLATORWebPublisherUser webUser = BELLATORModel.WebPublishUsers.GetWebPublishUserFromID(this.DBManagerObj.AccessControlModel.UserID);

                    if (webUser == null)
                    {
                        webUser = new BELLATORWebPublisherUser();
                        webUser.PublisherName = this.DBManagerObj.AccessControlLayer.Model.UserName;
                        webUser.PublisherUID = this.DBManagerObj.AccessControlLayer.Model.UserID;
                        webUser.ModeID = "";
                        webUser.IPAddress = System.Environment.MachineName;
                        BELLATORModel.WebPublishUsers.Add(webUser);
                        // GetChanges passes only the pending changes, which here include the newly
                        // added publisher.
                        DBManagerObj.CommitCollection(BELLATORModel.WebPublishUsers.GetChanges());
                    }
                }

                if (sendpublishdata)
                {
                    // The root web-config folder must exist before per-user folders are created
                    // under it further down.
                    if (!Directory.Exists(_bellatorOptions.WebConfigPath))
                    {
                        Directory.CreateDirectory(_bellatorOptions.WebConfigPath);
                    }
                }

                BELLATORModes bellatorModes = new BELLATORModes();
                // Starts at index 1, so the mode at index 0 is not copied into bellatorModes.
                for (int i = 1; i < BELLATORModel.ProjectModes.Count; i++)
                {
                    bellatorModes.Add(BELLATORModel.ProjectModes[i]);
                }
                // A new manager collection replaces any previous one, so managers from an earlier
                // run are not reused.
                _graphicsManagers = new GraphicsManagers();
                foreach (Object obj in BELLATORModel.SavedViews)
                {
                    // Each view is handled inside its own try block, so an exception in one view
                    // is swallowed and the loop moves on to the next.
                    try
                    {
                        BELLATORSavedView bellatorView = obj as BELLATORSavedView;
                        // The code expects the newly created manager to become ActiveManager,
                        // because the canvas is read from ActiveManager on the next step.
                        GraphicsManagersObj.CreateGraphicsManager(bellatorView.ID);

                        Canvas canvas = GraphicsManagersObj.ActiveManager.CanvasObj;

                        // Cells are flagged before any publish folders are created, and this
                        // happens whether or not data is published.
                        ProcessCanvasForFlagging(canvas);
                        BELLATORUserRoleMapping userRoleMapping = BELLATORModel.UserRoleMappings.GetUserRoleMappingForUserId(this.DBManagerObj.AccessControlModel.UserID);
                        // Role "1" skips the sharing check. Any other role gets a per-user folder
                        // only if a view-sharing record exists for that role and view.
                        if (userRoleMapping.RoleID != "1")
                        {
                            BELLATORViewSharing viewSharing = BELLATORModel.ViewSharings.GetViewSharingByRoleIDAndViewID(userRoleMapping.RoleID, bellatorView.ID);
                            if (viewSharing != null)
                                if (sendpublishdata)
                                {
                                    string userName = this.DBManagerObj.AccessControlLayer.Model.UserName;
                                    webpath = _bellatorOptions.WebConfigPath + @"\" + userName + @"\";

                                    if (!Directory.Exists(webpath))
                                    {
                                        Directory.CreateDirectory(webpath);
                                    }
                                }                                
                        }
                        else
                            if (sendpublishdata)
                            {
                                string userName = this.DBManagerObj.AccessControlLayer.Model.UserName;
                                // This is the same per-user folder as in the shared-view branch,
                                // reached here without any sharing check.
                                webpath = _bellatorOptions.WebConfigPath + @"\" + userName + @"\";

                                if (!Directory.Exists(webpath))
                                {
                                    Directory.CreateDirectory(webpath);
                                }
                            }                        
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Walks the canvas nodes and handles only groups whose exact type is DynamicGridcontainer.
        /// Inside each one, it skips header cells and unbound cells. Each bound cell with a unit
        /// type is either validated directly or compared with the reference-mode value of the same
        /// property. The cell is then recoloured and the resulting error code is saved on the
        /// value.
        /// </summary>
        public void ProcessCanvasForFlagging(Canvas canvas)
        {
            // The reference mode is looked up once for the whole canvas, and its ModeId is
            // compared with each cell's value mode below.
            BELLATORMode bellatorOperatorMode = GetReferenceMode();

            foreach (INode iNode in canvas.Model.Nodes)
            {
                Group group = iNode as Group;
                // Comparing with GetType() matches only DynamicGridcontainer itself, so groups of
                // derived types are not flagged.
                if (group != null && group.GetType() == typeof(DynamicGridcontainer))
                {

                    foreach (Label label in group.Labels)
                    {
                        // Header cells hold no bound value, so they are passed over.
                        if (label.GetType() == typeof(GridHeaderCell))
                        {
                            continue;
                        }
                        else
                        {
                            GridCell gCell = label as GridCell;

                            // Cells that are not bound to a property value have nothing to compare
                            // and keep their current look.
                            if (!gCell.IsBinded)
                            {
                                continue;
                            }
                            double propLowValue = 0;
                            double propUpValue = 0;
                            double currValue = 0;
                            // Branches on the name of the bound value's type. Names other than
                            // these two leave the cell unchanged.
                            switch (gCell.Type.Name)
                            {
                                case "BELLATORSiteComponentPropertyValue":
                                    BELLATORSiteComponentProperty prop = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gCell.PropertyID);
                                    LRRUOMType DerivedUOM = null;
                                    if (prop == null)
                                    {
                                        continue;
                                    }
                                    BOUtility.ErrorCode errcode = BOUtility.ErrorCode.NOERROR;
                                    // The value is looked up with the property ID first and then
                                    // the cell's mode ID.
                                    BELLATORSiteComponentPropertyValue propertyValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(gCell.PropertyID, gCell.ModeID); 
                                    if (propertyValue == null)
                                    {
                                        continue;
                                    }
                                    string propertyModelMode = propertyValue.ModeID;                                   
                                    // Only properties with a unit type are flagged, and a unit ID
                                    // that does not resolve skips the cell. Cells without a unit
                                    // are left as they are.
                                    if (prop.UOMTypeID != null && prop.UOMTypeID != "")
                                    {
                                        DerivedUOM = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(prop.UOMTypeID);

                                        if (DerivedUOM == null)
                                            continue;
                                        // A value that already belongs to the reference mode goes
                                        // to Validate instead of being compared with itself.
                                        if (propertyModelMode == bellatorOperatorMode.ModeId)
                                        {
                                            Validate(propertyValue);
                                        }
                                        else
                                        {
                                            // Fetches the same property's value in the reference
                                            // mode. Its range is the yardstick for the cell's
                                            // value.
                                            BELLATORSiteComponentPropertyValue refpropValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(prop.ID, bellatorOperatorMode.ModeId);

                                            // Without a reference value, or without its Direction,
                                            // no range can be built, so the cell keeps its colour.
                                            if (refpropValue == null || refpropValue.Direction == null)
                                            {
                                                errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                                continue;
                                            }

                                            // An empty reference value does not skip the cell. The
                                            // error code stays NOERROR, and the range is still
                                            // worked out from it.
                                            if (refpropValue.ActualPropertyValue == null || refpropValue.ActualPropertyValue.Trim() == "")
                                            {
                                                errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                            }

                                            string value = propertyValue.ActualPropertyValue;
                                            // An empty current value cannot be compared, so the
                                            // cell is skipped.
                                            if (value == null || value.Trim() == "")
                                            {
                                                errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                                continue;
                                            }
                                            GetReferenceValues(DerivedUOM, refpropValue, out propLowValue, out propUpValue);
                                            // Sorts the bounds so that low is not above up,
                                            // whatever order GetReferenceValues returned them in.
                                            // For example, 50 and 10 become low 10 and up 50.
                                            double low = Math.Min(propLowValue, propUpValue);
                                            propUpValue = Math.Max(propLowValue, propUpValue);
                                            propLowValue = low;
                                            if (value != null && value.Trim() != "")
                                                currValue = (double)SymExcelConverter.Convert(typeof(string), value, typeof(double));
                                            // A range of zero width that equals the value counts
                                            // as in range. Otherwise both bounds are inclusive
                                            // breaches. With low 10 and up 50, the values 10, 50
                                            // and 60 are flagged but 30 is not. With low and up
                                            // both 20, a value of 21 is flagged because it is at
                                            // least 20.
                                            if (propLowValue == propUpValue && propLowValue == currValue)
                                            { }
                                            else if (currValue >= propUpValue || currValue <= propLowValue)
                                            {
                                                // The code is chosen by the value's mode ID: "1"
                                                // gives DERIVED_HIGH, "2" METRIC_HIGH, "3"
                                                // COSTMETRIC_HIGH, and any other gives GENERAL_HIGH.
                                                // A value below the range gets the same HIGH code.
                                                if (propertyValue.ModeID == "1")
                                                {
                                                    errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.DERIVED_HIGH;
                                                }
                                                else if (propertyValue.ModeID == "2")
                                                {
                                                    errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.METRIC_HIGH;
                                                }
                                                else if (propertyValue.ModeID == "3")
                                                {
                                                    errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.COSTMETRIC_HIGH;
                                                }
                                                else
                                                {
                                                    errcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.GENERAL_HIGH;
                                                }

                                            }
                                            // Maps the error code to colours and stores the code
                                            // on the property value, so other code can read the
                                            // result of this check.
                                            Valnoria.LightRidge.BusinessObjects.ColourCodes colourCodes = new Valnoria.LightRidge.BusinessObjects.ColourCodes();
                                            colourCodes.SetColor(errcode);
                                            propertyValue.ErrCode = errcode;

                                            // The cell background takes its colour from the
                                            // mapping for the code, so in-range cells are also
                                            // recoloured here (to the NOERROR colour).
                                            gCell.BackgroundStyle.Color = colourCodes.ForeColor;
                                            gCell.BackgroundStyle.Color = colourCodes.BackColor;
                                            Color borderColor = propertyValue.GetBorderColor();
                                            int borderThickness = propertyValue.GetBorderThickness();
                                        }
                                    }

                                    break;
                                // Mirrors the site-property branch, but uses aggregate properties,
                                // their values and ValidateAgPV.
                                case "BELLATORAggregatePropertyValue":
                                    BELLATORAggregateProperty aggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(gCell.PropertyID);
                                    LRRUOMType aggDerivedUOM = null;

                                    if (aggProp == null)
                                    {
                                        continue;
                                    }
                                    BOUtility.ErrorCode aggErrcode = BOUtility.ErrorCode.NOERROR;
                                    // This lookup takes the mode ID first and the property ID
                                    // second, which is the reverse of the site-property lookup.
                                    BELLATORAggregatePropertyValue aggpropertyValue = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(gCell.ModeID, gCell.PropertyID);
                                    if (aggpropertyValue == null)
                                    {
                                        continue;
                                    }
                                    string aggPropertyModelMode = aggpropertyValue.ModeID;
                                    if (aggProp.UOMTypeID != null && aggProp.UOMTypeID != "")
                                    {
                                        aggDerivedUOM = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(aggProp.UOMTypeID);

                                        if (aggDerivedUOM == null)
                                            continue;
                                        // Values in the reference mode go to ValidateAgPV instead
                                        // of the range comparison.
                                        if (aggPropertyModelMode == bellatorOperatorMode.ModeId)
                                        {
                                            ValidateAgPV(aggpropertyValue);
                                        }
                                        else
                                        {
                                            // Fetches the aggregate's value in the reference mode,
                                            // with the mode ID again passed first.
                                            BELLATORAggregatePropertyValue refaggpropValue = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(bellatorOperatorMode.ModeId, aggProp.ID);

                                            // With no reference value or Direction, there is no
                                            // range, and the cell is left as it is.
                                            if (refaggpropValue == null || refaggpropValue.Direction == null)
                                            {
                                                aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                                continue;
                                            }

                                            if (refaggpropValue.ActualPropertyValue == null || refaggpropValue.ActualPropertyValue.Trim() == "")
                                            {
                                                aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                            }

                                            string value = aggpropertyValue.ActualPropertyValue;
                                            // An empty current value is skipped, just as in the
                                            // site-property branch.
                                            if (value == null || value.Trim() == "")
                                            {
                                                aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.NOERROR;
                                                continue;
                                            }
                                            GetReferenceValuesforAgPV(aggDerivedUOM, refaggpropValue, out propLowValue, out propUpValue);
                                            // Sorts the bounds so that low is not above up. For
                                            // example, 8 and 2 become low 2 and up 8.
                                            double low = Math.Min(propLowValue, propUpValue);
                                            propUpValue = Math.Max(propLowValue, propUpValue);
                                            propLowValue = low;
                                            if (value != null && value.Trim() != "")
                                                currValue = (double)SymExcelConverter.Convert(typeof(string), value, typeof(double));
                                            // The range rules match the site-property branch: a
                                            // zero-width range equal to the value passes, and
                                            // reaching either bound is a breach.
                                            if (propLowValue == propUpValue && propLowValue == currValue)
                                            { }
                                            else if (currValue >= propUpValue || currValue <= propLowValue)
                                            {
                                                // The mode ID picks the code in the same way as
                                                // above, with "1", "2" and "3" mapped to specific
                                                // codes and any other ID to GENERAL_HIGH.
                                                if (aggpropertyValue.ModeID == "1")
                                                {
                                                    aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.DERIVED_HIGH;
                                                }
                                                else if (aggpropertyValue.ModeID == "2")
                                                {
                                                    aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.METRIC_HIGH;
                                                }
                                                else if (aggpropertyValue.ModeID == "3")
                                                {
                                                    aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.COSTMETRIC_HIGH;
                                                }
                                                else
                                                {
                                                    aggErrcode = Valnoria.LightRidge.BusinessObjects.Utilities.ErrorCode.GENERAL_HIGH;
                                                }

                                            }
                                            // The code is stored on the aggregate value, and its
                                            // mapped colour is applied to the cell.
                                            Valnoria.LightRidge.BusinessObjects.ColourCodes colourCodes = new Valnoria.LightRidge.BusinessObjects.ColourCodes();
                                            colourCodes.SetColor(aggErrcode);
                                            aggpropertyValue.ErrCode = aggErrcode;

                                            gCell.BackgroundStyle.Color = colourCodes.ForeColor;
                                            gCell.BackgroundStyle.Color = colourCodes.BackColor;
                                            Color borderColor = aggpropertyValue.GetBorderColor();
                                            int borderThickness = aggpropertyValue.GetBorderThickness();
                                        }
                                    }

                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites the cell text by converting the bound value from its own unit into the cell's
        /// UI unit. It then updates the last "Bound Properties" entry of the cell's property table.
        /// The cell's Tag must hold an IPropertyValue.
        /// </summary>
        public static void UpdateGridCell(GridCell gCell)
        {
            // The current UI unit is captured first and written back at the end, so the call
            // leaves the cell's unit ID as it was.
            string previousUIUOMID = gCell.UIUOMID;

            IPropertyValue propValue = gCell.Tag as IPropertyValue;
            gCell.Text = GraphicsUtilities.ChangeUOM(propValue.GetUOMID(), previousUIUOMID, propValue.GetPropertyValue(), propValue.GetDataType());
            
            PropertyTable tableInfo = gCell.PT;
            int count = tableInfo.Properties.Count;
           
            // The table is searched from its end, so only the last spec in the "Bound Properties"
            // category is updated, and the loop stops there.
            for (; count > 0; count--)
            {
                PropertySpec item = tableInfo.Properties[count - 1];
                if (item.Category == "Bound Properties")
                {
                    // The spec's default takes the converted text and is hidden from the property
                    // grid with Browsable(false).
                    item.DefaultValue = gCell.Text;
                    Attribute[] propertyAttributes = new Attribute[1];
                    Attribute propertyAttribute = new System.ComponentModel.BrowsableAttribute(false);
                    propertyAttributes[0] = propertyAttribute;
                    item.AttributesNew = propertyAttributes;
                    break;
                }
            }
            string presentUOMName = BELLATORModel.ChildModel.GetUOMNameFromID(previousUIUOMID);

            gCell.UIUOMID = previousUIUOMID;
        }
        /// <summary>
        /// Creates a new graphics manager and loads the saved view's canvas into it. It names the
        /// canvas after the view and binds its symbols for the given modes in OPEN and OPERATOR
        /// mode. It then records the canvas in the same _graphicsManagers collection that
        /// ProcessGraphics sets.
        /// </summary>
        public Canvas LoadPublishCanvas(BELLATORModes bellatorModes, BELLATORSavedView bellatorSavedView)
        {
            _graphicsManagers.CreateGraphicsManager();
            Canvas canvas = _graphicsManagers.ActiveManager.LoadCanvas(bellatorSavedView.ID);
            canvas.FileName = bellatorSavedView.SavedViewName;
            canvas.FileID = bellatorSavedView.ID;
            // Binding runs on the active manager right after loading, so it acts on the canvas
            // just created.
            _graphicsManagers.ActiveManager.BindSymbols(bellatorModes, GraphicsManagers.PropertiesMappingMode.OPEN, GraphicsManagers.UserMode.OPERATOR);
            // Using the indexer for an existing key replaces the old entry, so loading the same
            // view twice does not throw as Add would.
            if (_graphicsManagers.OpenedViews.ContainsKey(bellatorSavedView.ID))
            {
                _graphicsManagers.OpenedViews[bellatorSavedView.ID] = canvas;
            }
            else
            {
                _graphicsManagers.OpenedViews.Add(bellatorSavedView.ID, canvas);
            }

            // FileID was set to the view ID above. This map links that ID to the manager holding
            // the canvas and overwrites any earlier mapping.
            if (_graphicsManagers.HashGmIDFileIDMap.ContainsKey(canvas.FileID))
            {
                _graphicsManagers.HashGmIDFileIDMap[canvas.FileID] = _graphicsManagers.ActiveManager.ID;
            }
            else
            {
                _graphicsManagers.HashGmIDFileIDMap.Add(canvas.FileID, _graphicsManagers.ActiveManager.ID);
            }

            return canvas;
        }
        /// <summary>
        /// Returns the first project mode whose ModeTypeID is "2", or null if there is none. For
        /// example, with types "1", "2", "2", the mode at index 1 is returned.
        /// </summary>
        private static BELLATORMode GetReferenceMode()
        {
            BELLATORMode result = null;
            BELLATORModes modes = BELLATORModel.ProjectModes;
            for (int i = 0; i < modes.Count; i++)
            {
                BELLATORMode item = modes[i];
                if (item.ModeTypeID != null && item.ModeTypeID == "2")
                {
                    result = item;
                    break;
                }
            }
            return result;
        }
    }
}
