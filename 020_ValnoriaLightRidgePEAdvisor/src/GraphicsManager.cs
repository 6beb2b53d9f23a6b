/*
 * Hosts one diagram canvas and keeps the values shown on it current. It also relays the canvas's
 * user actions to outside listeners as its own events. The constructors build the canvas
 * (optionally from a saved view), a label controller, a label lookup and a binding manager, then
 * hook the canvas events. BindSymbols and UpdateLabels pass this instance to static helper
 * classes, which reach the canvas and binding manager through the public properties. Each value
 * the binding manager pushes is converted to the target's unit, formatted and coloured by
 * _bellatorBindingManger_BindingCalled. TerminateCanvas unhooks the events, and Dispose drops the
 * references.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.PEAdvisor.UserControls;
using Valnoria.Utils.MessageLogger;
using Valnoria.Lightridge.LRRUI.Controls;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class GraphicsManager
    {
        private Canvas _canvasObj;
        private LabelController _labelControllerObj;
        private LabelLookup _labelLookupObj;
        /// <summary>
        /// Raises BindingCalled with a source value and a canvas target; the handler hooked in each
        /// constructor decides how that target is updated.
        /// </summary>
        private BELLATORBindingManager _bellatorBindingManger;
        private string _id;
        /// <summary>
        /// Read from the AppDomain slot "AppObject" with an as-cast, so it is null if that slot is
        /// empty or holds another type. It supplies number formatting and the locale used for unit
        /// lookup.
        /// </summary>
        private BELLATORApp _app;

        #region Default Constructor

        /// <summary>
        /// Builds an empty canvas with a finer scroll step than the file-based constructor, 0.05
        /// against 0.1.
        /// </summary>
        public GraphicsManager()
        {
            _labelControllerObj = new LabelController();
            _labelLookupObj = new LabelLookup();
            _canvasObj = new Canvas();
            _canvasObj.ScrollGranularity = 0.05f;
            _bellatorBindingManger = new BELLATORBindingManager();
            // Each binding push from the manager ends up in _bellatorBindingManger_BindingCalled.
            _bellatorBindingManger.BindingCalled += new BELLATORBindingManager.BindingCallDel(_bellatorBindingManger_BindingCalled);
            // A fresh GUID string each time, so two managers never share an ID even when they load
            // the same file.
            this.ID = Guid.NewGuid().ToString();
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Runs last, after the canvas exists, because wiring dereferences CanvasObj and its
            // context menu.
            WireCanvasEvents(_canvasObj);
        }


        #endregion


        #region Constructor
        /// <summary>
        /// Loads the saved view into the new canvas before the binding manager exists. Anything
        /// LoadSavedView triggers therefore cannot reach the binding handler yet.
        /// </summary>
        public GraphicsManager(string fileID)
        {
            _labelControllerObj = new LabelController();
            _labelLookupObj = new LabelLookup();
            _canvasObj = new Canvas();
            _canvasObj.ScrollGranularity = 0.1f;
            // Fills the canvas created just above; the returned reference is the same object, so
            // it is not stored again.
            LoadCanvas(fileID);
            _bellatorBindingManger = new BELLATORBindingManager();
            _bellatorBindingManger.BindingCalled += new BELLATORBindingManager.BindingCallDel(_bellatorBindingManger_BindingCalled);
            this.ID = Guid.NewGuid().ToString();
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            WireCanvasEvents(_canvasObj);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Set once per constructor; the setter lets callers replace it later.
        /// </summary>
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }

        public Canvas CanvasObj
        {
            set { _canvasObj = value; }
            get { return _canvasObj; }
        }

        public LabelController LabelControllerObj
        {
            set { _labelControllerObj = value; }
            get { return _labelControllerObj; }
        }

        public LabelLookup LabelLookupObj
        {
            set { _labelLookupObj = value; }
            get { return _labelLookupObj; }

        }

        public BELLATORBindingManager BELLATORBindingManagerObj
        {
            set { _bellatorBindingManger = value; }
            get { return _bellatorBindingManger; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Loads the saved view named by fileID into the current canvas and returns that same
        /// canvas, not a new one.
        /// </summary>
        public Canvas LoadCanvas(string fileID)
        {
            GraphicsUtilities.LoadSavedView(fileID, CanvasObj);
             return CanvasObj;
        }

        /// <summary>
        /// Passes this manager to the shared helper, which works on the canvas, labels and binding
        /// manager through the public properties.
        /// </summary>
        public void BindSymbols(BELLATORModes selectedModes, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode)
        {
            GraphicsUtilities.BindSymbols(this, selectedModes, propertiesMappingMode, userMode);
        }

        /// <summary>
        /// Same as the overload above, with an extra firsttime string passed through to the helper
        /// unchanged.
        /// </summary>
        public void BindSymbols(BELLATORModes selectedModes, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode,string firsttime)
        {
            GraphicsUtilities.BindSymbols(this, selectedModes, propertiesMappingMode, userMode, firsttime);
        }

        /// <summary>
        /// Chooses the update helper by the symbol's runtime type name, then hands it the selected
        /// properties, this manager and a new Graphics from the canvas.
        /// </summary>
        public void UpdateLabels(Group selectedSymbol, BELLATORModes selectedModes, CustomCollection selectedProperties, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode,bool setEquipmentName)
        {
            // Compares the simple type name only, so a subclass of Aggregates, whose name differs,
            // takes the site-component branch.
            if (selectedSymbol.GetType().Name == "Aggregates")
            {
                CustomCollection aggregateAttributeDefinitions = selectedProperties;
                GraphicsAggregatesUtilities.UpdateSymbolPropertiesMap(selectedSymbol, selectedModes, aggregateAttributeDefinitions, this, propertiesMappingMode, userMode, CanvasObj.CreateGraphics());
            }
            else
            {
                CustomCollection attributeDefinitions = selectedProperties;
                // Only the site-component helper receives setEquipmentName; on the aggregate path
                // the flag has no effect.
                GraphicsSiteComponentUtilities.UpdateSymbolPropertiesMap(selectedSymbol, selectedModes, attributeDefinitions, this, propertiesMappingMode, userMode, CanvasObj.CreateGraphics(), setEquipmentName);
            }
        }
      
        /// <summary>
        /// After this, LabelControllerObj and BELLATORBindingManagerObj are null, so calling this twice,
        /// or binding afterwards, would fail on them.
        /// </summary>
        public void TerminateCanvas()
        {
            // Runs before the binding manager is cleared; the unsubscribe two lines down still
            // dereferences _bellatorBindingManger, so the manager must remain set until then.
            UnWireCanvasEvents(CanvasObj);
            this.LabelControllerObj = null;
            _bellatorBindingManger.BindingCalled -= new BELLATORBindingManager.BindingCallDel(_bellatorBindingManger_BindingCalled);
            BELLATORBindingManagerObj = null;
        }
        #endregion

        #region Internal Functions

        private void UnWirePropertyValueEvent()
        {
        }

        /// <summary>
        /// Hooks every canvas event to a private handler that re-raises it from this class. The
        /// handlers use CanvasObj, not the Canvas argument.
        /// </summary>
        private void WireCanvasEvents(Canvas Canvas)
        {
            CanvasObj.MapProperties += new EventHandler(CanvasObj_MapProperties);
            CanvasObj.SelectDisplayUOM += new EventHandler(CanvasObj_SelectDisplayUOM);
            CanvasObj.ViewTrend += new EventHandler(CanvasObj_ViewTrend);
            CanvasObj.ShowAttributeDetails += new EventHandler(CanvasObj_ShowAttributeDetails);
            CanvasObj.SetLabelsVisibility += new EventHandler(CanvasObj_SetLabelsVisibility);
            CanvasObj.DoubleClick += new EventHandler(CanvasObj_NodeDoubleClick);
            CanvasObj.SelectedAttributeDetails += new EventHandler(CanvasObj_SelectedAttributeDetails);
            CanvasObj.MouseUp += new System.Windows.Forms.MouseEventHandler(CanvasObj_MouseUp);
            foreach (MenuItem item in CanvasObj.CanvasContextMenu.MenuItems)
            {
                // With this filter, menu items at indexes 0, 2–7 and 11 that exist get the
                // override handler; indexes 1, 8, 9, 10 and any above 11 do not.
                if (item.Index != 1 && item.Index != 8 && item.Index != 9 && item.Index != 10 && item.Index <= 11)
                   
                    item.Click += new EventHandler(OverRideValue_Click);
            }
            // Popup rebuilds the trend submenu each time the context menu opens.
            CanvasObj.CanvasContextMenu.Popup += new EventHandler(CanvasContextMenu_Popup);
            CanvasObj.MouseEnter += new EventHandler(Model_MouseEnter);
            CanvasObj.ChangeGridDimensions += new EventHandler(CanvasObj_ChangeGridDimensions);
            CanvasObj.RemoveRow += new EventHandler(CanvasObj_RemoveRow);
            CanvasObj.RemoveColumn += new EventHandler(CanvasObj_RemoveColumn);
            CanvasObj.ResetGridCell += new EventHandler(CanvasObj_ResetGridCell);
            CanvasObj.ResetNode += new EventHandler(CanvasObj_ResetNode);
            CanvasObj.SetCustomFormat += new EventHandler(CanvasObj_SetCustomFormat);
            CanvasObj.SetCustomFormatGridCell += new EventHandler(CanvasObj_SetCustomFormatGridCell);

            
        }

        /// <summary>
        /// Forwards with the original sender and arguments, so listeners see the canvas, not this
        /// manager, as sender.
        /// </summary>
        void CanvasObj_MouseUp(object sender, MouseEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Removes the handlers that WireCanvasEvents added, using new delegates that match by
        /// target and method.
        /// </summary>
        private void UnWireCanvasEvents(Canvas Canvas)
        {
            CanvasObj.MapProperties -= new EventHandler(CanvasObj_MapProperties);
            CanvasObj.SelectDisplayUOM -= new EventHandler(CanvasObj_SelectDisplayUOM);
            CanvasObj.ShowAttributeDetails -= new EventHandler(CanvasObj_ShowAttributeDetails);
            CanvasObj.SetLabelsVisibility -= new EventHandler(CanvasObj_SetLabelsVisibility);
            CanvasObj.DoubleClick -= new EventHandler(CanvasObj_NodeDoubleClick);
            CanvasObj.MouseUp-= new MouseEventHandler(CanvasObj_MouseUp);
            // Every menu item except the one at index 7 has the override handler removed.
            foreach (MenuItem item in CanvasObj.CanvasContextMenu.MenuItems)
            {
                if (item.Index == 7)
                    continue;

                item.Click -= new EventHandler(OverRideValue_Click);
            }
            CanvasObj.CanvasContextMenu.Popup -= new EventHandler(CanvasContextMenu_Popup);
            CanvasObj.MouseEnter -= new EventHandler(Model_MouseEnter);
            CanvasObj.ChangeGridDimensions -= new EventHandler(CanvasObj_ChangeGridDimensions);
            CanvasObj.RemoveRow -= new EventHandler(CanvasObj_RemoveRow);
            CanvasObj.RemoveColumn -= new EventHandler(CanvasObj_RemoveColumn);
            CanvasObj.ResetGridCell -= new EventHandler(CanvasObj_ResetGridCell);
            CanvasObj.ResetNode -= new EventHandler(CanvasObj_ResetNode);
            CanvasObj.SetCustomFormat -= new EventHandler(CanvasObj_SetCustomFormat);
            CanvasObj.SetCustomFormatGridCell -= new EventHandler(CanvasObj_SetCustomFormatGridCell);
        }
        #endregion

        #region Canvas Events

        #region External

        /// <summary>
        /// Public events that listeners subscribe to. Each is raised from a handler below that
        /// relays the matching canvas or menu event.
        /// </summary>
        public event NodeSelectedEventHandler CanvasSelectionChanged;
        public event CollectionExEventHandler ChildrenChangeComplete;
        public event EventHandler MapProperties;
        public event EventHandler ShowAttributeDetails;

        public event EventHandler SelectedAttributeDetails;

        public event EventHandler SetLabelsVisibility;
        public event EventHandler SelectDisplayUOM;
        public event EventHandler ViewTrend;

        public event EventHandler NodeDoubleClick;

        public event EventHandler OverRideValueClick;

        /// <summary>
        /// Raised by PropertyValueChanged with the sender and the changed property name.
        /// </summary>
        public event Valnoria.LightRidge.BusinessObjects.PropertyChanged LabelPropertyValueChanged;

        public event NodeMouseEventHandler LabelDoubleClick;

        public event EventHandler MouseEnter;

        public event EventHandler ChangeGridDimensions;
        public event EventHandler ResetGridCell;
        public event EventHandler ResetNode;

        public event EventHandler RemoveRow;
        public event EventHandler RemoveColumn;

        public event EventHandler SetCustomFormat;
        public event EventHandler SetCustomFormatGridCell;

        
        /// <summary>
        /// Named like Control.MouseUp but a plain event on this class, fed by the canvas's own
        /// MouseUp.
        /// </summary>
        public event MouseEventHandler MouseUp;
        #endregion External

        #region PropertyValue

        /// <summary>
        /// Public entry point that relays a label property change to LabelPropertyValueChanged
        /// listeners.
        /// </summary>
        public void PropertyValueChanged(object sender, string propertyName)
        {
            try
            {
                if (LabelPropertyValueChanged != null)
                {
                    LabelPropertyValueChanged(sender, propertyName);
                }
            }
            catch (Exception ex)
            {
                // A listener that throws is logged at error level and the exception goes no
                // further, so the caller of PropertyValueChanged never sees it.
                Logger.LogMessage(typeof(GraphicsManagers), "PropertyValueChanged :" + ex.Message, Logger.Level.ERROR);
            }
        }

        #endregion PropertyValue
        /// <summary>
        /// Fires on any double click on the canvas; the handler receives the canvas as sender.
        /// </summary>
        private void CanvasObj_NodeDoubleClick(object sender, EventArgs e)
        {
            if (NodeDoubleClick != null)
            {
                NodeDoubleClick.Invoke(sender, e);
            }
        }
        /// <summary>
        /// Shared by several context menu items; listeners tell them apart by sender, which is the
        /// clicked MenuItem.
        /// </summary>
        void OverRideValue_Click(object sender, EventArgs e)
        {
            if (OverRideValueClick != null)
            {
                OverRideValueClick.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Runs for each binding push, and a null source is ignored. Targets are tried in this
        /// order: an exact GridCell, a control implementing IDashBoardControl, an BELLATORLabel
        /// (subclasses included), and then any Symbol. The order matters because the first match
        /// wins.
        /// </summary>
        void _bellatorBindingManger_BindingCalled(object source, object target)
        {
            // Every branch reads target.GetType(), so target must be non-null whenever source is.
            if (source != null)
            {
                // Exact type match; a subclass of GridCell falls through to the later branches.
                if (target.GetType() == typeof(GridCell))
                {
                    GridCell gridCell = target as GridCell;
                    IPropertyValue propertyValue = gridCell.Tag as IPropertyValue;
                    // Only string sources update a grid cell; any other source type leaves it
                    // unchanged.
                    if (source.GetType() == typeof(string))
                    {
                        string toUOMID = gridCell.UIUOMID;
                        string fromUOMID=propertyValue.GetUOMID();
                        string value = source.ToString();
                       // Converts the pushed value from the property value's own unit to the unit
                       // the cell shows. For example, a value stored in one unit with the cell set
                       // to another is rewritten before display.
                       string label = GraphicsUtilities.ChangeUOM(fromUOMID, toUOMID, value,propertyValue.GetDataType());
                     // A null data type marks a numeric value, which is then formatted with the
                     // app's number settings; typed values keep the converted text as is.
                     if (propertyValue.GetDataType() == null)
                            label = GridUtilities.Utilities.FormatNumber(label, _app);
                        ((Syncfusion.Windows.Forms.Diagram.Label)gridCell).Text = label;
                        // Colour is applied after the text, from the same property value stored in
                        // the cell's Tag.
                        GraphicsUtilities.SetColor(gridCell, propertyValue);
                    }
                }
                else if (target.GetType().GetInterface("IDashBoardControl") != null)
                {
                    // The pushed source is not used on this path; ChangePropertyValue reads the
                    // current value from the model again.
                    System.Windows.Forms.Control control = target as System.Windows.Forms.Control;
                    ChangePropertyValue(control);
                }
                else if (target is BELLATORLabel)
                {
                    BELLATORLabel label = target as BELLATORLabel;
                    // The Tag's ToString result is tested by namespace prefix, so this branch
                    // needs a non-null Tag whose type or text starts with that prefix.
                    if (label.Tag.ToString().StartsWith("Valnoria.LightRidge.DashBoardControlsLibrary"))
                    {
                        System.Windows.Forms.Control control = label.Tag as System.Windows.Forms.Control;
                        // Sets the control's TargetValue by reflection to the raw source string,
                        // with no unit conversion or formatting.
                        control.GetType().GetProperty("TargetValue").SetValue(control, source.ToString(), null);
                    }
                    else
                    {
                        // The Tag may not be an IPropertyValue; the as-cast then gives null.
                        IPropertyValue bindPropertyValue = label.Tag as IPropertyValue;
                        if (source.GetType() == typeof(string))
                        {
                            string value = source.ToString();
                            // Only an exact BELLATORLabel gets its text updated here. Subclasses of
                            // BELLATORLabel reach the colour step below with their text unchanged.
                            if (target.GetType() == typeof(BELLATORLabel))
                            {
                                // A companion unit label decides the display unit. Without one, or
                                // when its Tag is null, the raw value is shown.
                                BELLATORLabel uomLabel = GraphicsUtilities.GetUOMLabel(label);
                                if (uomLabel != null && uomLabel.Tag != null)
                                {
                                    string toUOMID = uomLabel.ID;

                                    BELLATORLabel parentLabel = GraphicsUtilities.GetParentLabel(uomLabel);
                                    IProperty property = parentLabel.Tag as IProperty;
                                    string fromUOMID=bindPropertyValue.GetUOMID();
                                  // Same conversion and numeric formatting as the grid cell path,
                                  // with the unit label's ID as the target unit.
                                  string lab=GraphicsUtilities.ChangeUOM(fromUOMID, toUOMID, value, bindPropertyValue.GetDataType());
                                  if (bindPropertyValue.GetDataType() == null)
                                      lab = GridUtilities.Utilities.FormatNumber(lab, _app);
                                  label.Text=lab;
                                }
                                else
                                {
                                    label.Text = value;
                                }
                            }
                            if (label != null)
                            {
                                if (bindPropertyValue != null)
                                {
                                    GraphicsUtilities.SetColor(label, bindPropertyValue);
                                }
                            }
                        }
                        else
                        {
                            // Non-string sources change only the colour, never the text.
                            GraphicsUtilities.SetColor(label, bindPropertyValue);
                        }
                    }
                }
                else
                {
                    // Targets that are not Symbols are ignored here.
                    Symbol symbol = target as Symbol;
                    if (symbol != null)
                    {
                        // The symbol's line colour comes from the aggregate or site-component value
                        // found by CustomFormatID. If that lookup finds nothing, it falls back to the value
                        // for the SCP and ModeID pair. With no CustomFormatID, the colour is left
                        // unchanged.
                        string customFormatID = symbol.GetPropertyContainerByName("CustomFormatID") as string;
                        IPropertyValue propertyValue = null;
                        // Exact type check: only an exact Aggregates looks in the aggregate
                        // values. Every other symbol, subclasses included, looks in the
                        // site-component values.
                        if (symbol.GetType() == typeof(Aggregates))
                        {
                            propertyValue = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(customFormatID);
                        }
                        else
                        {
                            propertyValue = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(customFormatID);
                        }
                        if (customFormatID != null)
                        {
                            if (propertyValue != null)
                            {
                                symbol.LineStyle.LineColor = propertyValue.GetForeColor();
                            }
                            else
                            {
                                // The fallback key is the pair of SCP and ModeID properties on the
                                // symbol; if either is missing the colour stays as it was.
                                string sitecompPropID = symbol.GetPropertyContainerByName("SCP") as string;
                                string modeID = symbol.GetPropertyContainerByName("ModeID") as string;
                                if (sitecompPropID != null && modeID != null)
                                {
                                    propertyValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(sitecompPropID, modeID);
                                    if (propertyValue != null)
                                    {
                                        symbol.LineStyle.LineColor = propertyValue.GetForeColor();
                                    }
                                }
                            }
                        }
                    }
                }
            }   
        }


        /// <summary>
        /// Refreshes a dashboard control by reflection. It reads the SourceObjectName and
        /// SourceObjectID properties, finds that value in the model, converts it to the app
        /// locale's unit and formats it. The result is written to TargetValue.
        /// </summary>
        public void ChangePropertyValue(object objControl)
        {
            try
            {
                // Both properties are read as object and then cast to string, so a control without
                // them, or with values of another type, throws and ends up in the empty catch.
                object value = objControl.GetType().GetProperty("SourceObjectName").GetValue(objControl, null);
                object id = objControl.GetType().GetProperty("SourceObjectID").GetValue(objControl, null);
                object sourceProperty = GetSourceObject((string)value, (string)id);
                if (sourceProperty != null)
                {
                    // Only site-component property values can be shown; another source type gives
                    // null here and the next call throws into the catch.
                    BELLATORSiteComponentPropertyValue propertyValue = sourceProperty as BELLATORSiteComponentPropertyValue;
                    string UOM = propertyValue.GetUOMID();
                    BELLATORMode mode = BELLATORModel.Modes.GetModeByID(propertyValue.GetModeID());

                    string displayValue = propertyValue.GetPropertyValue();
                    BELLATORSiteComponentProperty sitecompObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyValue.SiteComponentPropertyID);
                    string UOMTypeID = sitecompObj.UOMTypeID;
                    BELLATORMeasurementSystemDefinitions measureObj=(BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                    // Looks up the unit this locale uses for the property's unit type. That unit
                    // is used only when it is non-empty and differs from the stored unit.
                    string uomStr = measureObj.GetLocaleUOM(_app.AppLocaleID, UOMTypeID);
                    if (uomStr != null && uomStr.Trim() != "" && uomStr != UOM)
                    {
                        displayValue = propertyValue.GetPropertyValueForUOM(UOM, uomStr, displayValue);
                    }
                    string dt = propertyValue.GetDataType();
                    // Unlike the binding handler, a blank data type counts the same as null and
                    // triggers numeric formatting.
                    if (dt == null || dt.Trim() == "")
                    {
                        displayValue = GridUtilities.Utilities.FormatNumber(displayValue, _app);
                    }
                    // Any exception above is swallowed, so on failure the control keeps its
                    // previous TargetValue.
                    objControl.GetType().GetProperty("TargetValue").SetValue(objControl, displayValue, null);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Looks up a model object by one of four source-type names. Any other name, including
        /// null, matches no case and returns null.
        /// </summary>
        public object GetSourceObject(string sourceObjectName, string sourceObjectID)
        {
            object obj = null;

            switch (sourceObjectName)
            {
                // Site-component values are found by site-component property ID, the same lookup
                // the symbol colour path uses.
                case "BELLATORSiteComponentPropertyValue":
                    {
                        obj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(sourceObjectID);
                        break;
                    }
                case "BELLATORSiteGroupPropertyQualifierValueID":
                    {
                        obj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sourceObjectID);
                        break;
                    }
                case "BELLATORAggregateGroupedPropertyValueID":
                    {
                        obj = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueFromID(sourceObjectID);
                        break;
                    }
                case "BELLATORAggregatePropertyValue":
                    {
                        obj = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(sourceObjectID);
                        break;
                    }
            }
            // Null also when the matching lookup finds nothing.
            return obj;

        }


        /// <summary>
        /// Relays the canvas's mouse enter; the remaining handlers below relay their canvas events
        /// in the same null-checked way.
        /// </summary>
        void Model_MouseEnter(object sender, EventArgs e)
        {
            if (MouseEnter != null)
            {
                MouseEnter.Invoke(sender, e);
            }
        }

        void CanvasObj_MapProperties(object sender, EventArgs e)
        {
            if (MapProperties != null)
            {
                MapProperties.Invoke(sender, e);
            }
        }

        void CanvasObj_SelectDisplayUOM(object sender, EventArgs e)
        {
            if (SelectDisplayUOM != null)
            {
                SelectDisplayUOM.Invoke(sender, e);
            }
        }

        void CanvasObj_ShowAttributeDetails(object sender, EventArgs e)
        {
            if (ShowAttributeDetails != null)
            {
                ShowAttributeDetails.Invoke(sender, e);
            }
        }

        void CanvasObj_SelectedAttributeDetails(object sender, EventArgs e)
        {
            if (SelectedAttributeDetails != null)
            {
                SelectedAttributeDetails.Invoke(sender, e);
            }
        }

        void CanvasObj_ViewTrend(object sender, EventArgs e)
        {
            if (ViewTrend != null)
            {
                ViewTrend.Invoke(sender, e);
            }
        }
        void CanvasObj_SetLabelsVisibility(object sender, EventArgs e)
        {
            if (SetLabelsVisibility != null)
            {
                SetLabelsVisibility.Invoke(sender, e);
            }
        }


        /// <summary>
        /// Menu index 11 is taken to be the trend item; the menu must have at least twelve items or
        /// the indexer throws.
        /// </summary>
        void CanvasContextMenu_Popup(object sender, EventArgs e)
        {
            System.Windows.Forms.ContextMenu menu = sender as System.Windows.Forms.ContextMenu;
            System.Windows.Forms.MenuItem TrendChartItem = menu.MenuItems[11];
            // A disabled trend item is left as is, so its submenu keeps whatever items it had.
            if (TrendChartItem.Enabled == true)
            {
                // Disabled while its children are rebuilt and enabled again after, so the item
                // ends enabled.
                TrendChartItem.Enabled = false;
                // Cleared first so that repeated popups do not add duplicate scheme entries.
                TrendChartItem.MenuItems.Clear();
                foreach (string key in UserControlTrendOptions.HtSchemes.Keys)
                {
                    // Each new item gets the handlers subscribed to ViewTrend when the menu opens,
                    // as one delegate. Listeners added later are not called by these items, and
                    // with no listeners the items have no click handler.
                    System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem(key, ViewTrend);
                    // Set inside the loop, so it is applied once per scheme key; with no keys it
                    // is not set at all.
                    TrendChartItem.MergeType = System.Windows.Forms.MenuMerge.Add;
                    TrendChartItem.MenuItems.Add(item);
                }
                TrendChartItem.Enabled = true;
            }
        }
        void CanvasObj_ChangeGridDimensions(object sender, EventArgs e)
        {
            if (ChangeGridDimensions != null)
            {
                ChangeGridDimensions.Invoke(sender, e);
            }
        }
        void CanvasObj_RemoveRow(object sender, EventArgs e)
        {
            if (RemoveRow != null)
            {
                RemoveRow.Invoke(sender, e);
            }
        }
        void CanvasObj_RemoveColumn(object sender, EventArgs e)
        {
            if (RemoveColumn != null)
            {
                RemoveColumn.Invoke(sender, e);
            }
        }

        void CanvasObj_ResetGridCell(object sender, EventArgs e)
        {
            if (ResetGridCell != null)
            {
                ResetGridCell.Invoke(sender, e);
            }
        }

        void CanvasObj_ResetNode(object sender, EventArgs e)
        {
            if (ResetNode != null)
            {
                ResetNode.Invoke(sender, e);
            }
        }
        void CanvasObj_SetCustomFormat(object sender, EventArgs e)
        {
            if (SetCustomFormat != null)
            {
                SetCustomFormat.Invoke(sender, e);
            }
        }
        void CanvasObj_SetCustomFormatGridCell(object sender, EventArgs e)
        {
            if (SetCustomFormatGridCell != null)
            {
                SetCustomFormatGridCell.Invoke(sender, e);
            }
        }
        /// <summary>
        /// Only clears the four references; it does not unhook canvas or binding events the way
        /// TerminateCanvas does. After this, CanvasObj and the other properties return null.
        /// </summary>
        public void Dispose()
        {
            _labelControllerObj = null;
            _labelLookupObj = null;
            _canvasObj = null;
            _bellatorBindingManger = null;
        }
        #endregion Canvas Events
    }
}
