/*
 * Maps an aggregate's properties onto a diagram symbol's labels and property table, and handles
 * value-override edits made on those labels. UpdateSymbolPropertiesMap is the entry point. It
 * either hands dashboard-control symbols to SetBindingForDashBoardControls and
 * InitializeLablesForDashBoard, or it unbinds the symbol's labels, arranges the modes into three
 * typed slots, and calls AddtoPropertyGrid for each selected property. The class keeps static
 * state: the application object and options, loaded once; a label cursor used by InitializeLabels;
 * and a one-shot flag that makes AddtoPropertyGrid clear old bound specs only once per mapping
 * pass. Label edits flow through SetOverRideValue, SetSiteCompPropOveride and PopulateOverrides,
 * and context-menu choices go through OnOverrideValueClickForSiteComponent.
 */
using System; 
using System.Collections; 
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design; 
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.DataStore; 
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.DashBoard;
using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Utils.MessageLogger;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;
using PropertyBag = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;


namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Used for the graphics aggregates gathering
    /// </summary>
    public class GraphicsAggregatesUtilities
    {
        #region Private Members

        /// <summary>
        /// Application object read once by the static constructor from the AppDomain data slot
        /// "AppObject". It supplies options, the locale ID, binding swaps and override-point
        /// refreshes.
        /// </summary>
        private static BELLATORApp _app;
        /// <summary>
        /// Options snapshot taken at type initialization; InitializeLabels reads its ShowLabels
        /// flag, while visibility arrays are fetched fresh through _app.GetOptions() elsewhere.
        /// </summary>
        private static BELLATOROptions _bellatorOptionsObj;
        /// <summary>
        /// Cursor into a symbol's Labels collection that InitializeLabels advances as it consumes
        /// labels; it starts at 1 so that label 0, the name label, is never treated as a property
        /// label, and UpdateSymbolPropertiesMap resets it to 1 in its finally block.
        /// </summary>
        private static int _labelindex = 1;
        /// <summary>
        /// When true, the next AddtoPropertyGrid call strips the table's existing "Bound
        /// Properties" specs and then sets it false, so a mapping pass over several properties
        /// clears the table once instead of wiping the rows added for earlier properties;
        /// UpdateSymbolPropertiesMap sets it back to true when it finishes.
        /// </summary>
        private static bool flagRemove = true;
        #endregion


        #region Constructor
        /// <summary>
        /// Runs before any member of the class is first used; if the "AppObject" slot does not hold
        /// a BELLATORApp, _app is null, GetOptions throws, and every later use of the type fails
        /// with a TypeInitializationException.
        /// </summary>
        static GraphicsAggregatesUtilities()
        {
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorOptionsObj = _app.GetOptions();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Function to update properties
        /// </summary>
        /// <param name="smbl"></param>
        /// <param name="bellatorModes"></param>
        /// <param name="mySelectedProperties"></param>
        /// <param name="gm"></param>
        /// <param name="propertiesMappingMode"></param>
        /// <param name="userMode"></param>
        /// <param name="g"></param>
        public static void UpdateSymbolPropertiesMap(Group smbl, BELLATORModes bellatorModes, CustomCollection mySelectedProperties, GraphicsManager gm, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, System.Drawing.Graphics g)
        {
            // Three-slot list indexed by mode type minus one (design, current, operating), filled
            // below and cleared in the finally block so no mode objects outlive the call.
            System.Collections.ArrayList myModes = new System.Collections.ArrayList();
            // Every failure inside is logged and swallowed; the finally block still runs on the
            // early returns, so layout is always resumed and the shared cursor and flag are always
            // reset.
            try
            {
                (gm.CanvasObj).SuspendLayout();
                Canvas diagram = gm.CanvasObj;
                // Resolves the aggregate through the site item ID stored on the symbol; a symbol
                // whose ID matches no aggregate yields null.
                BELLATORAggregate aggregateObj = GetAggregateForSymbol(smbl);
                // Only OPEN mode reacts to a missing aggregate by stripping the symbol's bound
                // properties and stopping; the other modes carry on with a null aggregate.
                if (aggregateObj == null && (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN))
                {
                    GraphicsUtilities.RemoveBoundProperties(smbl);
                    return;
                }
                LabelController labelDataObj = gm.LabelControllerObj;
                Group aggSymbol = smbl;
                BELLATORModes localBELLATORModes = bellatorModes;

                #region For Dashboard Controls
                // Exact runtime-type comparison, so only symbols whose type is exactly
                // DashBoardControlProperties take the dashboard path; a subclass would fall
                // through to the normal label mapping.
                if ((aggSymbol).GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.DashBoardControlProperties))
                {                    
                    SetBindingForDashBoardControls(aggSymbol, bellatorModes,mySelectedProperties, gm, propertiesMappingMode, userMode, g);
                    return;
                }
                #endregion

                #region Remove & Reset Properties mapped
                LabelCollection lbls = aggSymbol.Labels;
                int tmpCount = (aggSymbol.Labels).Count;
                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel currentLbl;
                // Walks labels from last to first. In operator mode every label becomes read-only,
                // and any label whose Tag is a property value loses its "PropertyValue" binding,
                // so values from a previous mapping stop updating labels that are about to be
                // reassigned. Each label is assumed to be a BELLATORLabel; any other label type
                // makes currentLbl null and the exception lands in the outer catch.
                for (; tmpCount > 0; tmpCount--)
                {
                    currentLbl = aggSymbol.Labels[tmpCount - 1] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                    if (userMode == GraphicsManagers.UserMode.OPERATOR)
                    {
                        (currentLbl).ReadOnly = true;
                    }
                    if (currentLbl.Tag != null && currentLbl.Tag is IPropertyValue)
                    {
                        gm.BELLATORBindingManagerObj.RemoveBinding(
                             currentLbl.Tag,
                             "PropertyValue",
                             (object)aggSymbol.Labels[tmpCount - 1], true);
                    }
                }
                #endregion
                 
                // Label 0 is the symbol's name label; only NORMAL mode rewrites it, taking its
                // text and name from the aggregate and its visibility from entry 0 of
                // GraphicsLblsVisibility.
                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel nameLabel = aggSymbol.Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                 
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {                     
                    nameLabel.Text = aggregateObj.Name;
                    nameLabel.Name = aggregateObj.Name;
                    nameLabel.Visible = _app.GetOptions().GraphicsLblsVisibility[0];
                    InitLabelLookFeel(nameLabel);
                }

                // An ArrayList indexer can only overwrite existing slots, so three placeholders
                // are added first; mode types "1", "2" and "3" then land at indexes 0, 1 and 2,
                // and slots with no matching mode stay null.
                myModes.Add(null); //dummy value to make three places
                myModes.Add(null);
                myModes.Add(null);

                // After sorting, if several modes share a type the one that comes later overwrites
                // the earlier one in its slot; a type ID outside 1 to 3 throws
                // ArgumentOutOfRangeException and a non-numeric one throws FormatException, both
                // ending the mapping in the catch block.
                bellatorModes.SortColumn = "ModeTypeID";
                bellatorModes.Sort();
                foreach (BELLATORMode mode in bellatorModes)
                {
                    // Modes with no type ID are skipped rather than converted, leaving their slot
                    // untouched.
                    if (mode.ModeTypeID == null || mode.ModeTypeID == "")
                        continue;
                    int modeTypeID = Convert.ToInt32(mode.ModeTypeID, Valnoria.BusinessObjects.SymConverter.Culture) - 1;
                    //Design mode-> item 0,Current mode->item1,Operating mode-> item 2
                    myModes[modeTypeID] = mode;
                }

                // Measurement font comes from label 1, so the symbol must have at least two labels
                // before this point.
                Font myFont = new Font(smbl.Labels[1].FontStyle.Family, smbl.Labels[1].FontStyle.Size);
                // The -1 values survive unchanged in every mode except NORMAL, where
                // GetOffsetLength fills them in.
                float myOffsetXPropName = -1;
                float myOffsetXPropValue = -1;
                float myOffsetXUOM = -1;
                #region Changes to calculate the length of label for depending upon size or characters in it
                // Measured widths are clamped and then negated. Name and value widths are kept
                // within 40 to 100, and the UOM width within 20 to 100. For example, a name 130
                // wide becomes -100, a value 12 wide becomes -40, and a property with no UOM
                // (still -1) becomes -20.
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {
                    GetOffsetLength(mySelectedProperties, bellatorModes, myFont, out myOffsetXPropName,
                        out myOffsetXPropValue, out myOffsetXUOM, g);
                    if (myOffsetXPropName < 40)
                    {
                        myOffsetXPropName = 40;
                    }
                    else if (myOffsetXPropName > 100)
                    {
                        myOffsetXPropName = 100;
                    }
                    if (myOffsetXPropValue < 40)
                    {
                        myOffsetXPropValue = 40;
                    }
                    else if (myOffsetXPropValue > 100)
                    {
                        myOffsetXPropValue = 100;
                    }
                    if (myOffsetXUOM < 20)
                    {
                        myOffsetXUOM = 20;
                    }
                    else if (myOffsetXUOM > 100)
                    {
                        myOffsetXUOM = 100;
                    }

                    myOffsetXPropName = -myOffsetXPropName;
                    myOffsetXPropValue = -myOffsetXPropValue;
                    myOffsetXUOM = -myOffsetXUOM;
                }
                #endregion

                // Items that are not BELLATORPlantItemProperty are skipped silently; an unexposed
                // property reaches the grid only in IMPLEMENTOR mode.
                foreach (Object obj in mySelectedProperties)
                {
                    BELLATORPlantItemProperty bellatorPlantItemProp = obj as BELLATORPlantItemProperty;
                    if (bellatorPlantItemProp != null)
                    {
                        if (bellatorPlantItemProp.IsExposed || (userMode == GraphicsManagers.UserMode.IMPLEMENTOR))                    
                            AddtoPropertyGrid(bellatorPlantItemProp, myModes, gm, aggSymbol);                    
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the message text is logged; the stack trace and inner exceptions are
                // dropped.
                Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "UpdateSymbolPropertiesMap :" + ex.Message, Logger.Level.Error);
            }
            finally
            {
                // Emptying the slot list and resetting flagRemove and the label cursor here lets
                // the next mapping pass start from the same state whether this one succeeded or
                // failed.
                myModes.Clear();
                flagRemove = true;
                (gm.CanvasObj).ResumeLayout();
                _labelindex = 1;
            }
        }

        /// <summary>
        /// Binds a dashboard control symbol to exactly one value. It reads the first "Bound
        /// Properties" spec in the symbol's property table and takes the mode from that spec's
        /// name. It then resolves either an ungrouped aggregate property value or a grouped value,
        /// and records the choice in a BindingInfo on the hosted control. Finally it binds the
        /// source's PropertyValue to both the spec's DefaultValue and label 0's Text, then fills
        /// the descriptive labels.
        /// </summary>
        private static void SetBindingForDashBoardControls(Group smbl, BELLATORModes bellatorModes, CustomCollection mySelectedProperties, GraphicsManager gm, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, System.Drawing.Graphics g)
        {
            // The explicit cast throws if the symbol is not a Node; the caller only sends symbols
            // whose type is exactly DashBoardControlProperties, so the cast and the following
            // as-conversion succeed.
            Node n = (Node)smbl;
            DashBoardControlProperties dProps = n as DashBoardControlProperties;
            // The hosted Windows Forms control lives in the last child node of the group.
            ControlNode nProp = smbl.Nodes.Last as ControlNode;
            Control propControl = nProp.HostingControl;
            BindingInfo bindingInfo = new BindingInfo();
            
            string sourceObjectName = "";
            string sourceID = "";
            string sourceProperty = "PropertyValue";
            BELLATORAggregateProperty aggProp = null;
            BELLATORAggregateGroupedProperty aggGrpProp = null;
            BELLATORMode mode = null;
            #region Bind Lookup and set discrete options
            PropertyTable pt = dProps.PT;            
            string aggID = "";            
            string modeID = "";
            PropertySpec myPropSpec = null;
            string[] split = null;
            // Spec names follow the "Name(Mode)" form produced by AddtoPropertyGrid. For
            // "Flow(Design)", text after the last ")" is cut to give "Flow(Design", the split on
            // "(" gives ["Flow", "Design"], and "Design" becomes the mode name, which is then
            // looked up for its mode ID. Only the first bound spec is used, and the symbol must
            // carry one, because myPropSpec is dereferenced below.
            foreach (PropertySpec p in pt.Properties)
            {
                if (p.Category == "Bound Properties")
                {
                    myPropSpec = p;
                    string modeStr = p.Name.ToString();
                    modeStr = modeStr.Remove(modeStr.LastIndexOf(")"));
                    split = modeStr.Split('(');
                    modeID = split[1].ToString();
                    bindingInfo.ModeName = modeID;
                    modeID = BELLATORModel.Modes.GetModeByName(modeID).ModeId;
                    break;
                }
            }
            // The first selected property alone decides between the ungrouped and grouped paths; a
            // null, empty or whitespace GroupPropertyID means ungrouped.
            BELLATORPlantItemProperty bellatorPlantItemProp1 = mySelectedProperties[0] as BELLATORPlantItemProperty;
            if (bellatorPlantItemProp1.GroupPropertyID == null ||
                bellatorPlantItemProp1.GroupPropertyID.Trim() == "")
            {
                // For ungrouped properties the spec's ObjectRef holds the aggregate property ID.
                aggID = myPropSpec.ObjectRef.ToString();

                #region AggregateProperty aggProp
                aggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggID);
                bindingInfo.SelectedSiteComponentProperties.Add(aggProp);
                bindingInfo.SelectedModes.Add(BELLATORModel.ProjectModes.GetModeByID(modeID));
                bindingInfo.SourceProperty = "PropertyValue";
                sourceObjectName = "BELLATORAggregatePropertyValue";
                bindingInfo.SourceObjectName = "BELLATORAggregatePropertyValue";
                // The value object for this mode and property supplies the source ID that the
                // binding manager later resolves back to an object.
                BELLATORAggregatePropertyValue aggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(modeID, aggID);
                bindingInfo.SourceObjectID = aggregatePropertyValue.ID;
                sourceID = aggregatePropertyValue.ID;
                bindingInfo.SiteComponentProperty = aggProp.Name;
                bindingInfo.SiteComponentName = dProps.PlantItem.Name;
                #endregion
            }
            else
            {
                string groupSiteCompID = "";
                string lookUpPropertygroupID = "";
                // Grouped specs store "siteComponentID|lookupGroupID" in ObjectRef; when there is
                // no "|", both IDs stay empty and the lookups below run with empty keys.
                if (myPropSpec.ObjectRef.ToString().IndexOf("|") != -1)
                {
                    string[] grp = myPropSpec.ObjectRef.ToString().Split(("|").ToCharArray());
                    groupSiteCompID = grp[0];
                    lookUpPropertygroupID = grp[1];
                }
                string propertyID = myPropSpec.Name;

                #region AggregateProperty Group
                sourceObjectName = "BELLATORAggregateGroupedPropertyValueID";
                bindingInfo.SourceObjectName = "BELLATORAggregateGroupedPropertyValueID";
                bindingInfo.SourceProperty = "PropertyValue";
                // The grouped value is located by lookup group, site component and mode together,
                // and its ID becomes the binding source ID.
                BELLATORAggregateGroupedPropertyValue grpPropVal =
                    BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForModeSiteCompAndLookUpProp(
                    lookUpPropertygroupID, groupSiteCompID, modeID);
                bindingInfo.SourceObjectID = grpPropVal.AggregateGroupedPropertyValueID;
                sourceID = grpPropVal.AggregateGroupedPropertyValueID;
                aggGrpProp = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(lookUpPropertygroupID);
                bindingInfo.SelectedSiteCompGroups.Add(aggGrpProp);
                bindingInfo.SiteComponentProperty = myPropSpec.Name;
                bindingInfo.SiteComponentName = dProps.PlantItem.Name;
                bindingInfo.SelectedModes.Add(BELLATORModel.ProjectModes.GetModeByID(modeID));
                #endregion
            }

            #region Attach proerty grid to text box
            // The BindingInfo on the control's Tag records what the control shows; the source
            // object is fetched from the manager by the same name and ID recorded there.
            propControl.Tag = bindingInfo;
            object sourceObj = gm.GetSourceObject(sourceObjectName, sourceID);
            #endregion
            #endregion

            #region Add bindings           
            // Label 0 keeps a reference to the hosted control in its Tag, linking the symbol's
            // first label back to the control.
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lbl1 = smbl.Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            (lbl1).Tag = propControl;
            // Both bindings follow the same source property, so a value change updates the
            // property-grid default and label 0's text together.
            gm.BELLATORBindingManagerObj.AddBinding(sourceObj, "PropertyValue", myPropSpec, "DefaultValue", true);
            gm.BELLATORBindingManagerObj.AddBinding(sourceObj, "PropertyValue", lbl1, "Text", true);            
            #region Initilaize Lables 
            // The mode is looked up again by ID in the child model and passed on so
            // InitializeLablesForDashBoard can fill the mode, value and UOM labels.
            mode = BELLATORModel.ChildModel.Modes.GetModeByID(modeID);
            InitializeLablesForDashBoard(propControl, smbl, aggProp, aggGrpProp, mode);
            #endregion
            #endregion
        }

        /// <summary>
        /// Generic function to set all the labels on the control symbol
        /// This fucntion is generally called onn intilaiztion of the symbol and not the value is change 
        /// i.e start up initailizaton
        /// </summary>
        /// <param name="objControl">The control associated with the current symbol</param>
        /// <param name="smbl">The symbol object</param>
        /// <param name="aggregateProp">The Aggreagte Property expecially for not group cases</param>
        /// <param name="aggregateGrpProp">Group property if applicable</param>
        /// <param name="mode">The mode currently set on the control UI</param>
        public static void InitializeLablesForDashBoard(Control objControl, Group smbl, BELLATORAggregateProperty aggregateProp, BELLATORAggregateGroupedProperty aggregateGrpProp, BELLATORMode mode)
        {
            string value = "";
            string attribute = "";
            string modeName = "";
            string uomName = "";
            string localeBasedUOM = "";
            string id = "";
            LRRUOMType bellatorUOMType = null;
            // Dashboard symbols use fixed label positions: 1 name, 2 value, 4 attribute, 6 mode
            // and 9 UOM, so the symbol must have at least ten labels.
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel attrLabel = smbl.Labels[4] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel modeLabel = smbl.Labels[6] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel uomLabel = smbl.Labels[9] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel nameLabel = smbl.Labels[1] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel valueLabel = smbl.Labels[2] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            
            // Read by reflection, so the control's type must expose public properties named
            // SourceItem and Attribute; Type.GetProperty returns null for a missing name, and the
            // following GetValue call then throws.
            Object objValue = objControl.GetType().GetProperty("SourceItem").GetValue(objControl, null);
            
            // Ungrouped path: the UOM type comes from the property itself, and the value label is
            // tied to the property's value for the given mode and named "Name(ModeName)"; mode
            // must be non-null here because its ModeId is read directly.
            if (aggregateProp != null)
            {
                id = aggregateProp.ID;

                bellatorUOMType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(aggregateProp.UOMTypeID);
                BELLATORAggregatePropertyValue aggPropValue = BELLATORModel.AggregatePropertyValuesObj.
                        GetAggregateValueObjectForPropertyMode(mode.ModeId, id);

                valueLabel.Tag = aggPropValue;
                valueLabel.ID = aggPropValue.ID;
                valueLabel.ParentID = id;
                valueLabel.Name = aggregateProp.Name + "(" + mode.ModeName + ")";
            }
            else
                if (aggregateGrpProp != null)
                {
                    id = aggregateGrpProp.AggregateGroupedPropertyID;
                    BELLATORPropertyType propertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(aggregateGrpProp.PropertyID);
                    string uomTypeID = propertyType.UOMTypeID;
                    bellatorUOMType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(uomTypeID);
                    BELLATORAggregateGroupedPropertyValue aggPropValue= BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggGroupValueFromAggGroupPropIDandModeID(aggregateGrpProp.AggregateGroupedPropertyID, mode.ModeId);
                    valueLabel.Tag = aggPropValue;
                    valueLabel.ID = aggPropValue.AggregateGroupedPropertyValueID;
                    valueLabel.ParentID = id;
                }
            // The UOM is looked up twice, once for the current model measurement system and once
            // for the application locale; only the locale-based ID reaches the UOM label, because
            // uomName is replaced from it further down.
            if (bellatorUOMType != null)
            {
                string CUOMId = BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID;
                string AUOMId = _app.AppLocaleID;
                uomName = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(CUOMId, bellatorUOMType.UOMTypeID);
                localeBasedUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(AUOMId, bellatorUOMType.UOMTypeID);
            }
            // The SourceItem's string form becomes the attribute label's text; a null SourceItem
            // leaves that text empty.
            if (objValue != null)
            {
                value = objValue.ToString();
            }
            if (mode != null)
            {
                modeName = mode.ModeDisplayName;
            }
            Object objAttribute = objControl.GetType().GetProperty("Attribute").GetValue(objControl, null);
            if (objAttribute != null)
            {
                attribute = objAttribute.ToString();
            }

            // The name label becomes the parent label for the value and UOM labels through a
            // shared ID. Its Tag holds the grouped property when there is one and the ungrouped
            // property otherwise, and it holds null when neither is given.
            nameLabel.ParentID = id;
            nameLabel.ID = id;
            nameLabel.IsParent = true;
            if (aggregateGrpProp != null)
            {
                nameLabel.Tag = aggregateGrpProp;
            }
            else
            {
                nameLabel.Tag = aggregateProp;
            }
            // Each label's width is its measured text width plus padding, capped at 150, and its
            // height reuses the label's OffsetY. For example, an attribute text measuring 100 gets
            // width 115 (15 padding), a mode name measuring 60 gets 65 (5 padding), and any text
            // measuring over 150 is fixed at 150.
            Graphics g = objControl.CreateGraphics();
            attrLabel.Text = value;
            attrLabel.Visible = true;
            SizeF valueSize = g.MeasureString(value, objControl.Font);
            if (valueSize.Width > 150)
            {
                attrLabel.Size = new SizeF(150,attrLabel.OffsetY);
            }
            else
            {
                attrLabel.Size = new SizeF(valueSize.Width + 15, attrLabel.OffsetY);
            }

            SizeF modeSize = g.MeasureString(modeName, objControl.Font);
            if (modeSize.Width > 150)
            {
                modeLabel.Size = new SizeF(150, modeLabel.OffsetY);
            }
            else
            {
                modeLabel.Size = new SizeF(modeSize.Width + 5, modeLabel.OffsetY);
            }                
            modeLabel.Text = modeName;
            modeLabel.Visible = true;

            // The UOM type in the Tag is what lblUom_LabelDoubleClick needs to offer unit changes.
            uomLabel.Tag = bellatorUOMType;
            uomLabel.Visible = true;
            uomName = GraphicsUtilities.GetUomName(localeBasedUOM);
            SizeF uomSize = g.MeasureString(uomName, objControl.Font);
            if (uomSize.Width > 150)
            {
                uomLabel.Size = new SizeF(150, uomLabel.OffsetY);
            }
            else
            {
                uomLabel.Size = new SizeF(uomSize.Width + 5, uomLabel.OffsetY);
            }
            uomLabel.Text = uomName;
            // The UOM label's name combines the displayed unit with the control's Attribute text
            // as "UOM(unit)-attribute".
            uomLabel.Name = "UOM(" + uomName + ")-" + attribute;
            uomLabel.ID = localeBasedUOM;
            uomLabel.IsUOM = true;
            uomLabel.ParentID = id;
            // Unsubscribing before subscribing means a second initialization of the same label
            // does not attach the double-click handler twice.
            uomLabel.LabelDoubleClick -= new NodeMouseEventHandler(lblUom_LabelDoubleClick);
            uomLabel.LabelDoubleClick += new NodeMouseEventHandler(lblUom_LabelDoubleClick);            
        }
        
        /// <summary>
        /// Backing delegate for the static LabelDoubleClick event below.
        /// </summary>
        private static NodeMouseEventHandler ei;
        public static event NodeMouseEventHandler LabelDoubleClick
        {
            // MethodImplOptions.Synchronized on a static accessor locks on the type, so concurrent
            // subscribe and unsubscribe calls run one at a time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ei += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ei -= value;
            }
        }
        #endregion

        #region Private Methods



        #region Changes to Calculate the Label Width functions
        /// <summary>
        /// Treats the first label of the clicked path node as the UOM label and starts a unit
        /// change only when that label has an ID, is flagged as UOM and carries a UOM type in its
        /// Tag; the cast to PathNode throws for other node kinds.
        /// </summary>
        static void lblUom_LabelDoubleClick(NodeMouseEventArgs evtArgs)
        {
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblUom = ((PathNode)evtArgs.Node).Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            if (lblUom.ID != null && lblUom.IsUOM && lblUom.Tag != null)
            {
                LRRUOMType currentUOMTypeObj = lblUom.Tag as LRRUOMType;
                if (currentUOMTypeObj != null)
                    GraphicsUtilities.ChangeUOMClick(lblUom, currentUOMTypeObj.UOMTypeID);
            }
        }
        /// <summary>
        /// Calculating the Suitable Length for the labels
        /// </summary>
        /// <param name="mySelectedProperties"></param>
        /// <param name="mySelectedModes"></param>
        /// <param name="myFont"></param>
        /// <param name="offsetXPropName"></param>
        /// <param name="offsetXPropValue"></param>
        /// <param name="offsetXUOM"></param>
        /// <param name="gphs"></param>
        private static void GetOffsetLength(CustomCollection mySelectedProperties, BELLATORModes mySelectedModes, Font myFont, out float offsetXPropName, out float offsetXPropValue, out float offsetXUOM, System.Drawing.Graphics gphs)
        {
            // Returns the widest text in each column across all selected properties: the name
            // width, the widest value over all given modes, and the widest UOM name. Each starts
            // at -1 and stays -1 when nothing in that column is measured. Every item must be a
            // BELLATORPlantItemProperty, since its ID is read without a null check.
            offsetXPropName = -1;
            offsetXPropValue = -1;
            offsetXUOM = -1;

            SizeF propNameSize;
            foreach (Object selProp in mySelectedProperties)
            {

                BELLATORPlantItemProperty bellatorPlantItemProp = selProp as BELLATORPlantItemProperty;
                IProperty aggProp = null;
                if (bellatorPlantItemProp.ID != null)
                {
                    // Only properties whose ID resolves to an aggregate property are measured;
                    // unresolved IDs contribute nothing.
                    aggProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorPlantItemProp.ID);
                    if (aggProp != null)
                    {
                        propNameSize = gphs.MeasureString(aggProp.GetName(), myFont);
                        if (propNameSize.Width > offsetXPropName)
                        {
                            offsetXPropName = propNameSize.Width;
                        }
                        #region Measuring String Width
                        #region Mode of value
                        BELLATORMode mode;
                        BELLATORAggregatePropertyValue aggValue;
                        String value;
                        foreach (BELLATORMode selmode in mySelectedModes)
                        {
                            mode = selmode;
                            // A mode without an aggregate value for this property is skipped, so
                            // it cannot widen the value column.
                            aggValue = aggProp.GetPropertyValueForMode(mode.ModeId) as BELLATORAggregatePropertyValue;
                            if (aggValue == null)
                                continue;
                            value = aggValue.PropertyValue;
                            propNameSize = gphs.MeasureString(value, myFont);
                            if (propNameSize.Width > offsetXPropValue)
                            {
                                offsetXPropValue = propNameSize.Width ;
                            }
                        }
                        #endregion
                        #region UOM
                        // Properties with no UOM type, or a blank one, leave the UOM column
                        // unchanged.
                        String uomTypeID = aggProp.GetUOM();
                        if (uomTypeID != null && uomTypeID.Trim() != "")
                        {
                            String uomName = BELLATORModel.ChildModel.GetUOMNameFromID(uomTypeID);
                            propNameSize = gphs.MeasureString(uomName, myFont);
                            if (propNameSize.Width > offsetXUOM)
                            {
                                offsetXUOM = propNameSize.Width;
                            }
                        }
                        #endregion
                        #endregion
                    }
                }
            }
        }

        #endregion
        #region Changed Function for Property Grid
        /// <summary>
        /// Adds one property's per-mode rows to the symbol's property table and records them in the
        /// label controller's lookup tables. It handles the three mode slots prepared by
        /// UpdateSymbolPropertiesMap and first discards entries left by an earlier mapping of the
        /// same property.
        /// </summary>
        private static void AddtoPropertyGrid(BELLATORPlantItemProperty bellatorAggregateProperty, System.Collections.ArrayList myModes, GraphicsManager gm, Group mySymbol)
        {
            // A property without an ID strips the symbol's bound properties unless it is the
            // "NullValue" placeholder, which returns without changing anything.
            if (bellatorAggregateProperty.ID == null && bellatorAggregateProperty.Name != "NullValue")
            {
                GraphicsUtilities.RemoveBoundProperties(mySymbol);
            }
            else
            {
                if (bellatorAggregateProperty.Name == "NullValue")
                { return; }

                #region 1.Initialisation & Cleaning
                // The property table lives in the symbol's "PT" property container.
                PropertyTable propertyTable = GetPropertyTableForsymbol(mySymbol);
                ArrayList removeObject = new ArrayList();
                LabelController labelDataObj = gm.LabelControllerObj;
                BELLATORBindingManager mybinding = gm.BELLATORBindingManagerObj;

                // May be null when the ID is unknown; it is then dereferenced during UOM
                // conversion, and the resulting exception is caught below.
                BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorAggregateProperty.ID);
                PropertySpec Ps;               
                // Walks backwards so a removal does not shift entries that have not been visited
                // yet; the loop stops before index 0, so the first spec in the table is never
                // examined.
                if (flagRemove)
                {
                    int count = propertyTable.Properties.Count - 1;
                    for (; count > 0; count--)
                    {
                        Ps = propertyTable.Properties[count];
                        if (Ps.Category == "Bound Properties")
                        {
                            propertyTable.Properties.Remove(Ps);
                        }
                    }
                    flagRemove = false;
                }
                try
                {
                    BELLATORLabel labelSelector = null;

                    // The UOM label tied to this property through its serialized ID; when it
                    // exists, its ID is the unit values are converted into for display.
                    labelSelector = GraphicsUtilities.GetUOMLabelFromParentID(mySymbol,
                        bellatorAggregateProperty.SerializedID);

					#region Remove labels from the collection if exist
					//removed labels from the label collection
					//this snippet clears the label data and 
					//sympopertybase data for the modes previously 
					//associated to the symbol.
					foreach (object mode in myModes)
					{
						// First pass over the modes removes stale entries for this symbol,
						// property and mode, matched on symbol ID and the "Name(ModeName)"
						// property name. Entries leave SymbolsCollection at once, but their
						// removal from SymbolObjectBinding waits until that dictionary's
						// enumeration has ended, because changing a dictionary while enumerating
						// it invalidates the enumerator. Null slots are skipped.
						BELLATORMode modeObj = (BELLATORMode)mode;
						if (modeObj != null)
						{
							foreach (DictionaryEntry de in labelDataObj.SymbolObjectBinding)
							{
								LabelLookup storedLbl = de.Key as LabelLookup;
								if (storedLbl != null && storedLbl.SymbolID == mySymbol.GetPropertyContainerByName("ID").ToString()
									&& storedLbl.PropertyName == bellatorAggregateProperty.Name + "(" + modeObj.ModeName + ")")
								{
									Ps = labelDataObj.SymbolsCollection[(object)storedLbl] as PropertySpec;
									labelDataObj.SymbolsCollection.Remove((object)storedLbl);
									removeObject.Add(storedLbl);
								}
							}
							int c = 0;
							while (c < removeObject.Count)
							{
								labelDataObj.SymbolObjectBinding.Remove(removeObject[c]);
								c++;
							}
							removeObject.Clear();
						}
					}
					#endregion

					#region Populate Labels for selected properties
					foreach (object mode in myModes)
					{
						BELLATORMode modeObj = (BELLATORMode)mode;
						if (modeObj != null)
						{
							// The lookup key identifies one row by symbol ID and "Name(ModeName)",
							// and also carries the display value, mode ID and property ID.
							LabelLookup candidate = new LabelLookup();
							candidate.SymbolID = mySymbol.GetPropertyContainerByName("ID").ToString();
							candidate.PropertyName = bellatorAggregateProperty.Name + "(" + modeObj.ModeName + ")";

							BELLATORAggregatePropertyValue aggregatePropertyValue = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(modeObj.ModeId,
								 bellatorAggregateProperty.ID);
							if (aggregatePropertyValue != null)
							{
                                // The display value is converted from the value's own unit to the
                                // UOM label's unit when such a label exists, and to the property's
                                // UI unit otherwise.
                                if (labelSelector != null)
                                {
                                    #region uomvalue
                                    String fromUOMId = aggregatePropertyValue.GetUOMID();
                                    candidate.PropertyValue = aggregatePropertyValue.GetPropertyValueForUOM(fromUOMId, labelSelector.ID, aggregatePropertyValue.GetPropertyValue());
                                    #endregion
                                }
                                else
                                {
                                    String fromUOMId = aggregatePropertyValue.GetUOMID();
                                    candidate.PropertyValue = aggregatePropertyValue.GetPropertyValueForUOM(fromUOMId, aggregateProperty.GetUIUOMID(), aggregatePropertyValue.GetPropertyValue());
                                }
							}

							candidate.PropertyMode = modeObj.ModeId;
							candidate.PropertyID = bellatorAggregateProperty.ID;

							// A spec is added only when the mode has a value and the key is not
							// already registered. The spec is named "Name(ModeName)", the format
							// SetBindingForDashBoardControls later parses. It goes in the "Bound
							// Properties" category, uses the property's display name as its
							// description, and keeps the serialized ID in its object reference.
							if (aggregatePropertyValue != null && !labelDataObj.SymbolsCollection.ContainsKey(candidate))
							{
                                int i;
                                if (labelSelector != null)
                                {
                                    #region uomvalue
                                    String fromUOMId = aggregatePropertyValue.GetUOMID();
                                    String candidateProperty = aggregatePropertyValue.GetPropertyValueForUOM(fromUOMId, labelSelector.ID, aggregatePropertyValue.GetPropertyValue());
                                    i = propertyTable.Properties.Add(new PropertySpec(bellatorAggregateProperty.Name + "(" + modeObj.ModeName + ")", typeof(System.String),
                                        "Bound Properties", aggregateProperty.GetName(), candidateProperty, "", typeof(System.String),
                                        bellatorAggregateProperty.SerializedID));

                                    #endregion
                                }
                                else
                                {
                                    String fromUOMId = aggregatePropertyValue.GetUOMID();
                                    String candidateProperty = aggregatePropertyValue.GetPropertyValueForUOM(fromUOMId, aggregateProperty.GetUIUOMID(), aggregatePropertyValue.GetPropertyValue());
                                    i = propertyTable.Properties.Add(new PropertySpec(bellatorAggregateProperty.Name + "(" + modeObj.ModeName + ")", typeof(System.String),
                                        "Bound Properties", aggregateProperty.GetName(), candidateProperty, "", typeof(System.String),
                                        bellatorAggregateProperty.SerializedID));
                                }
                                // A value that reports itself as not editable shows as read-only
                                // in the property grid.
                                System.Attribute[] attributes = new System.Attribute[1];
								Attribute attribute = new System.ComponentModel.ReadOnlyAttribute(!aggregatePropertyValue.GetEditableState());
								attributes[0] = attribute;
								propertyTable.Properties[i].AttributesNew = attributes;

								Ps = propertyTable.Properties[i];
								// The spec is registered under the key, and the graphics manager
								// subscribes to the value's change event so later edits reach the
								// manager.
								labelDataObj.SymbolsCollection.Add(candidate, Ps);
								aggregatePropertyValue.PropertyValueChanged
								   += new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gm.PropertyValueChanged);
							}
							// Every non-null mode slot gets a symbol binding entry, even when no
							// spec was added for it, and the page settings are refreshed once per
							// mode.
							labelDataObj.SymbolObjectBinding.Add(candidate, mySymbol);
							(gm.CanvasObj).View.RefreshPageSettings();
						}
					}
				#endregion
				}
				catch (Exception e)
                {
                    // Failures are logged under the GraphicsManagers type; rows added before the
                    // failure remain in the table.
                    Logger.LogMessage(typeof(GraphicsManagers), "AddtoPropertyGrid :" + e.Message, Logger.Level.Error);
                }
                #endregion
            }
        }
        #endregion
        /// <summary>
        /// Function to Intialise the Labels of the symbol with the selected properties
        /// </summary>
        /// <param name="plProp"></param>
        /// <param name="count"></param>
        /// <param name="mySymbol"></param>
        /// <param name="myModes"></param>
        /// <param name="gm"></param>
        /// <param name="propertiesMappingMode"></param>
        /// <param name="selectedProps"></param>
        /// <param name="userMode"></param>
        /// <param name="offsetXPropName"></param>
        /// <param name="offsetXPropValue"></param>
        /// <param name="offsetXUOM"></param>
        private static void InitializeLabels(BELLATORPlantItemProperty plProp, int count, PathNode mySymbol, System.Collections.ArrayList myModes, GraphicsManager gm,
            GraphicsManagers.PropertiesMappingMode propertiesMappingMode, CustomCollection selectedProps,
            GraphicsManagers.UserMode userMode, float offsetXPropName, float offsetXPropValue,
            float offsetXUOM, ref int lblVsbltyIdx)
        {
            // Lays out one property's labels by walking a 3-by-3 grid of keys "00" to "22". Key
            // "00" and the unhandled key "20" consume no label, while the seven handled keys each
            // take the label at _labelindex and advance it. As a result, successive calls for
            // successive properties fill consecutive label blocks, and the shared cursor must
            // start at 1 for the first property.
            IProperty Property = null;
            BELLATORMode modeDesignObj = null;
            IPropertyValue iPropertyDesignVal = null;
            BELLATORMode modeCurrentObj = null;
            IPropertyValue iPropertyCurrentVal = null;
            BELLATORMode modeOperatingObj = null;
            IPropertyValue iPropertyOperatingVal = null;
            BELLATORBindingManager bindingManager = gm.BELLATORBindingManagerObj;
            // Both counters run 0 to 2, giving the nine keys the switch below is built on.
            int labelsInSymbol = 3;
            int rowsInSymbol = 3;
            double propValue1 = 0;
            double propValue2 = 0.0d;
            double propValue3 = 0.0d;
            Boolean mode2Visibility = true;
            Boolean mode3Visibility = true;

            double tol = 0.0d;
            double minTol = 0.0d;
            double maxTol = 0.0d;            

            string nativeUomId = null;
            string localisedUomId = null;
            LRRUOMType propertyTypeObj = null;

            // Without an ID the property is not resolved and no mode values are read, so all value
            // objects stay null.
            if (plProp.ID != null)
            {
                Property = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(plProp.ID);
                if (Property.GetUOMType() != null)
                {
                    propertyTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(Property.GetUOMType());
                }

                // The native unit comes from the current model measurement system and the
                // localised unit from the application locale; values are converted between them
                // when no UOM label exists.
                if (propertyTypeObj != null)
                {
                    string CUOMId = BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID;
                    string AUOMId = _app.AppLocaleID;
                    nativeUomId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(CUOMId, propertyTypeObj.UOMTypeID);
                    localisedUomId = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(AUOMId, propertyTypeObj.UOMTypeID);
                }
                // The slot list holds null or one mode per type; type "1" feeds the design value,
                // "2" the current value and "3" the operating value, and each call also parses the
                // numeric value used for the tolerance comparison.
                foreach (BELLATORMode mode in myModes)
                {
                    if (mode != null)
                    {
                        if (mode.ModeTypeID == "1")
                        {
                            modeDesignObj = mode;
                            iPropertyDesignVal = SetValueObjects(mode, ref propValue1, propertyTypeObj, Property, plProp);
                        }
                        else if (mode.ModeTypeID == "2")
                        {
                            modeCurrentObj = mode;
                            iPropertyCurrentVal = SetValueObjects(mode, ref propValue2, propertyTypeObj, Property, plProp);
                        }
                        else if (mode.ModeTypeID == "3")
                        {
                            modeOperatingObj = mode;
                            iPropertyOperatingVal = SetValueObjects(mode, ref propValue3, propertyTypeObj, Property, plProp);
                        }
                    }
                }

                #region Calculating Tolerance
                // Tolerance is a fraction of the current value. With current value 200 and
                // tolerance 0.05 the band is 190 to 210. EVV types and types without a tolerance
                // leave the band at 0 to 0.
                if (propertyTypeObj != null && propertyTypeObj.Tolerance != null && (propertyTypeObj.IsEVV == false))
                {
                    tol = (double)Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), propertyTypeObj.Tolerance, typeof(double));
                    minTol = propValue2 - (propValue2 * tol);
                    maxTol = propValue2 + (propValue2 * tol);
                }
                #endregion
                #region Setting Operating and Current Mode On/Off
                // With ShowLabels off and a non-EVV type, mode2Visibility (used by the design
                // label) and mode3Visibility (used by the operating label) are true only when that
                // value lies on or outside the band and the current value is non-zero. With the
                // band 190 to 210, a design value of 215 is shown and 200 is hidden. A zero
                // tolerance collapses the band to the current value itself, so both show whenever
                // the current value is non-zero.
                if (!_bellatorOptionsObj.ShowLabels)
                {
                    if (propertyTypeObj != null && !propertyTypeObj.IsEVV)
                    {
                        if (((propValue1 >= maxTol || propValue1 <= minTol)) && (propValue2 != 0))
                        {
                            mode2Visibility = true;
                        }
                        else
                        {
                            mode2Visibility = false;
                        }
                        if (((propValue3 >= maxTol || propValue3 <= minTol)) && (propValue2 != 0))
                        {
                            mode3Visibility = true;
                        }
                        else
                        {
                            mode3Visibility = false;
                        }
                    }
                }
                #endregion
            }
            #region Remove Labels
            // The placeholder, or an unexposed property outside IMPLEMENTOR mode, blanks (Count -
            // 2) / 4 labels from the cursor onward; 30 labels gives 7. The visibility index is
            // decremented so the next property reuses this property's visibility entries.
            if (plProp.Name == "NullValue" || (!plProp.IsExposed && userMode != GraphicsManagers.UserMode.IMPLEMENTOR))
            {
                for (int labelIndex = 0; labelIndex < (((mySymbol.Labels).Count -2) / 4); labelIndex++)
                {
                    Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblDesignModeValue = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                    lblDesignModeValue.Text = "";
                    lblDesignModeValue.ParentID = "";
                    (lblDesignModeValue).BackgroundStyle.Color = Color.Transparent;
                    (lblDesignModeValue).BackgroundStyle.Color = Color.Black;
                    _labelindex++; 
                }
                lblVsbltyIdx = lblVsbltyIdx - 1;

            }
            #endregion
            else
            {
            #region To be initialized at first time

            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel uomLabel = null;
                // When reopening or in NONE mode, the linked UOM label keeps its unit if that unit
                // belongs to the property's UOM type; otherwise it is reset to the locale unit and
                // re-linked to this property.
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN ||
                    propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NONE)
                {
                    uomLabel = GraphicsUtilities.GetUOMLabel(mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel);
                    LRRUOMs selectedUnits = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(propertyTypeObj.UOMTypeID);
                    Boolean infoPresent = true;
                    foreach (LRRUOM uomTemp in selectedUnits)
                    {
                         // Finding the label's current unit among the valid units clears
                         // infoPresent, which preserves a unit the user already chose.
                         if(uomLabel != null && uomLabel.ID ==uomTemp.ID)
                         {
                             infoPresent = false;
                             break;
                         }
                    }
                    if (uomLabel != null && infoPresent)
                    {
                        string uomStr = GraphicsUtilities.GetUomName(localisedUomId);
                        uomLabel.Text = uomStr;
                        uomLabel.Name = "UOM(" + uomStr + ")-" + Property.GetName();
                        uomLabel.ParentID = plProp.SerializedID; //updated
                        uomLabel.ID = localisedUomId; //updated
                        uomLabel.IsUOM = true;
                    }
                }
            #endregion
            string output;
            for (int lblCounter = 0; lblCounter < labelsInSymbol; lblCounter++)
            {
                for (int rowCounter = 0; rowCounter < rowsInSymbol; rowCounter++)
                {
                    // The two counters are concatenated as text, so lblCounter 1 with rowCounter 2
                    // gives the key "12", the UOM case.
                    switch (lblCounter.ToString(Valnoria.BusinessObjects.SymConverter.Culture) + rowCounter.ToString(Valnoria.BusinessObjects.SymConverter.Culture))
                    {
                        case "00":
                            continue;
                        case "01":
                            //Design Value
                            {
                                // Design value: old bindings from the label's previous Tag are
                                // removed before new ones are added, so the label follows only
                                // this value's PropertyValue (text) and ErrCode (colour code).
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblDesignModeValue = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                lblDesignModeValue.Visible = true;
                                float temp = lblDesignModeValue.OffsetY;
                                _labelindex++;

                                if (iPropertyDesignVal != null)
                                {
                                    if (lblDesignModeValue.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblDesignModeValue.Tag,
                                            "PropertyValue", lblDesignModeValue, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblDesignModeValue.Tag,
                                            "ErrCode", lblDesignModeValue, true);
                                    }
                                    bindingManager.AddBinding(iPropertyDesignVal, "PropertyValue", lblDesignModeValue, "Text");
                                    bindingManager.AddBinding(iPropertyDesignVal, "ErrCode", lblDesignModeValue, "LabelColorCode");
                                    // With a UOM label, the displayed text is converted into that
                                    // label's unit; otherwise it goes from the native to the
                                    // localised unit. Values reporting no data type are
                                    // number-formatted for the application.
                                    if (uomLabel != null)
                                    {
                                        string fromUOMId = iPropertyDesignVal.GetUOMID();
                                        output = iPropertyDesignVal.GetPropertyValueForUOM(fromUOMId, uomLabel.ID, iPropertyDesignVal.GetPropertyValue());
                                        if (iPropertyDesignVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblDesignModeValue.Text = output;                                           
                                    }
                                    else
                                    {
                                        output = iPropertyDesignVal.GetPropertyValueForUOM(nativeUomId, localisedUomId, iPropertyDesignVal.GetPropertyValue());
                                        if (iPropertyDesignVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblDesignModeValue.Text = output;
                                    }
                                    lblDesignModeValue.ID = iPropertyDesignVal.GetID();
                                    lblDesignModeValue.Tag = iPropertyDesignVal;

                                    lblDesignModeValue.IsCompare1 = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        lblDesignModeValue.OffsetX = offsetXPropValue + offsetXUOM - offsetXPropValue / 2;
                                        lblDesignModeValue.OffsetX = -offsetXPropValue;
                                    }
                                    (lblDesignModeValue).BackgroundStyle.Color = iPropertyDesignVal.GetBackColor();
                                    (lblDesignModeValue).BackgroundStyle.Color = iPropertyDesignVal.GetForeColor();
                                    GraphicsUtilities.SetColor(lblDesignModeValue, iPropertyDesignVal);
                                    lblDesignModeValue.Name = plProp.Name + "(" + modeDesignObj.ModeName + ")";

                                    (lblDesignModeValue).Visible = mode2Visibility;
                                }
                                else
                                {
                                    // With no design-mode value, the label is blanked and unlinked
                                    // so it no longer shows or references an earlier property.
                                    lblDesignModeValue.Text = "";
                                    lblDesignModeValue.ID = "";
                                    lblDesignModeValue.Tag = null;
                                }

                                (lblDesignModeValue).HorizontalAlignment = System.Drawing.StringAlignment.Far;
                                lblDesignModeValue.ParentID = plProp.SerializedID; //Updated
                                InitLabelLookFeel(lblDesignModeValue);
                                // On reopening, the vertical offset captured on entry is put back
                                // so the saved layout is not disturbed.
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    lblDesignModeValue.OffsetY = temp;
                                }
                                continue;
                            }
                        case "02":
                            {
                                #region creating uom label on the fly
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel newLbl;
                                // A new label is inserted only while the symbol has fewer than 22
                                // + 2 × (selected count) labels; with 3 selected properties the
                                // limit is 28. Insertion shifts every later label one place, and
                                // the cursor then steps past the new label.
                                if (((mySymbol.Labels).Count) < (22 + (selectedProps.Count * 2)))
                                {
                                    newLbl = new Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel();

                                    mySymbol.Labels.Insert(_labelindex, (newLbl));
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        newLbl.OffsetX = (offsetXUOM) - (offsetXUOM / 2);
                                    }
                                    newLbl.HorizontalAlignment = System.Drawing.StringAlignment.Center;
                                    newLbl.VerticalAlignment = System.Drawing.StringAlignment.Far;

                                    newLbl.OffsetX = 10;
                                    newLbl.OffsetY = 10;
                                }
                                else
                                {
                                    newLbl = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                }
                                #endregion
                                // An existing label at this slot is only re-parented to the
                                // property; its text and placement are left alone.
                                float temp = newLbl.OffsetY;
                                newLbl.ParentID = plProp.SerializedID;
                                _labelindex++;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    newLbl.OffsetY = temp;
                                }
                                continue;
                            }
                        case "10":
                            //Parent Property
                            {
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblParentProperty = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                float temp = lblParentProperty.OffsetY;
                                _labelindex++;

                                Boolean statement = false;
                                // Parent-name label. In OPEN mode it is rewritten only when it
                                // points at a different property. REMAP always refreshes its text
                                // and visibility, and NORMAL and NONE only relink it. Visibility
                                // entry (index × 2) + 1 is used, so the property at index 0 reads
                                // entry 1 and the one at index 1 reads entry 3; entry 0 belongs to
                                // the name label.
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    if (lblParentProperty.ParentID != Property.GetID())
                                    {
                                        statement = true;
                                    }
                                }
                                if (statement == true)
                                {
                                    lblParentProperty.Text = plProp.Name;

                                    InitLabelLookFeel(lblParentProperty);
                                    lblParentProperty.OffsetX = (offsetXPropName + offsetXPropValue + offsetXUOM) - (offsetXPropName / 2);
                                    lblParentProperty.OffsetX = -offsetXPropName;
                                    (lblParentProperty).Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx * 2) + 1];
                                }
                                else if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.REMAP)
                                {
                                    lblParentProperty.Text = plProp.Name;
                                    (lblParentProperty).Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx * 2) + 1];
                                }
                                // Links the parent label to this property so
                                // GraphicsUtilities.GetParentLabel can find it from the value
                                // labels and SetOverRideValue can read the property from its Tag.
                                lblParentProperty.ParentID = plProp.ID; //Updated
                                lblParentProperty.ID = Property.GetID();
                                lblParentProperty.IsParent = true;
                                lblParentProperty.Tag = Property;
                                if (userMode == GraphicsManagers.UserMode.IMPLEMENTOR) (lblParentProperty).ReadOnly = false; //allowing it to be editable, once it is a control
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    lblParentProperty.OffsetY = temp;
                                }
                                continue;
                            }
                        case "11":
                            //Current Value
                            {
                                // Current value: same rebinding and conversion as the design
                                // label, but the label is flagged as the reference value and its
                                // visibility is not tied to the tolerance check.
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblCurrentModeValue = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                float temp = lblCurrentModeValue.OffsetY;
                                (lblCurrentModeValue).Visible = true;
                                _labelindex++;
                                if (iPropertyCurrentVal != null)
                                {
                                    if (lblCurrentModeValue.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblCurrentModeValue.Tag,
                                            "PropertyValue", lblCurrentModeValue, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblCurrentModeValue.Tag,
                                            "ErrCode", lblCurrentModeValue, true);
                                    }
                                    bindingManager.AddBinding(iPropertyCurrentVal, "PropertyValue", lblCurrentModeValue, "Text");
                                    bindingManager.AddBinding(iPropertyCurrentVal, "ErrCode", lblCurrentModeValue, "LabelColorCode");
                                    if (uomLabel != null)
                                    {
                                        string fromUOMId = iPropertyCurrentVal.GetUOMID();
                                        output = iPropertyCurrentVal.GetPropertyValueForUOM(fromUOMId, uomLabel.ID, iPropertyCurrentVal.GetPropertyValue());
                                        if (iPropertyCurrentVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblCurrentModeValue.Text = output;
                                    }
                                    else
                                    {
                                        output = iPropertyCurrentVal.GetPropertyValueForUOM(nativeUomId, localisedUomId, iPropertyCurrentVal.GetPropertyValue());
                                        if (iPropertyCurrentVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblCurrentModeValue.Text = output;
                                    }
                                    lblCurrentModeValue.ID = iPropertyCurrentVal.GetID();
                                    lblCurrentModeValue.Tag = iPropertyCurrentVal;

                                    lblCurrentModeValue.IsRefrence = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        lblCurrentModeValue.OffsetX = offsetXPropValue + offsetXUOM - offsetXPropValue / 2;
                                        lblCurrentModeValue.OffsetX = -offsetXPropValue;
                                    }
                                    lblCurrentModeValue.BackgroundStyle.Color = iPropertyCurrentVal.GetBackColor();
                                    lblCurrentModeValue.BackgroundStyle.Color = iPropertyCurrentVal.GetForeColor();
                                    GraphicsUtilities.SetColor(lblCurrentModeValue, iPropertyCurrentVal);
                                    lblCurrentModeValue.Name = plProp.Name + "(" + modeCurrentObj.ModeName + ")";
                                }
                                else
                                {
                                    lblCurrentModeValue.Text = "";
                                    lblCurrentModeValue.ID = "";
                                    lblCurrentModeValue.Tag = null;
                                }

                                lblCurrentModeValue.ParentID = plProp.ID; //Updated
                                InitLabelLookFeel(lblCurrentModeValue);
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    lblCurrentModeValue.OffsetY = temp;
                                }
                                continue;
                            }
                        case "12":
                            //UOM
                            {
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel uomLbl = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                float temp = uomLbl.OffsetY;
                                _labelindex++;
                                // In OPEN mode a UOM label that already has a non-empty ID keeps
                                // its unit and only gets its type and position restored.
                                // Otherwise, unless the mode is NONE, it is reset to the
                                // property's UI unit. Visibility in OPEN and REMAP uses entry
                                // (index × 2) + 2.
                                Boolean statement = true;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN && uomLbl.ID != "")
                                {
                                    statement = (uomLbl.ID == null);
                                }
                                if (!statement)
                                {
                                    uomLbl.Tag = propertyTypeObj;
                                    uomLbl.OffsetY = temp;
                                }
                                else if (propertiesMappingMode != GraphicsManagers.PropertiesMappingMode.NONE)
                                {
                                    string uomName = GraphicsUtilities.GetUomName(Property.GetUIUOMID());
                                    uomLbl.Text = uomName;
                                    uomLbl.Name = "UOM(" + uomName + ")-" + Property.GetName();
                                    uomLbl.ParentID = plProp.SerializedID; //Updated
                                    uomLbl.ID = Property.GetUIUOMID();
                                    uomLbl.IsUOM = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        uomLbl.OffsetX = (offsetXUOM ) - (offsetXUOM / 2);
                                        uomLbl.OffsetX = -offsetXUOM;
                                    }
                                    if (propertyTypeObj != null)
                                    {
                                        uomLbl.Tag = propertyTypeObj;
                                    }
                                    InitLabelLookFeel(uomLbl);
                                }
                                if ((propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)||
                                    (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.REMAP))
                                {
                                    (uomLbl).Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx * 2) + 2];
                                }
                                continue;
                            }
                        case "21":
                            //Operating Value
                            {
                                // Operating value: rebound and converted like the design label,
                                // and shown only when mode3Visibility allows it.
                                Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblOperatingModeValue = mySymbol.Labels[_labelindex] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
                                (lblOperatingModeValue).Visible = true;
                                float temp = lblOperatingModeValue.OffsetY;
                                _labelindex++;
                                if (iPropertyOperatingVal != null)
                                {
                                    if (lblOperatingModeValue.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblOperatingModeValue.Tag,
                                            "PropertyValue", lblOperatingModeValue, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(lblOperatingModeValue.Tag,
                                            "ErrCode", lblOperatingModeValue, true);
                                    }
                                    bindingManager.AddBinding(iPropertyOperatingVal, "PropertyValue", lblOperatingModeValue, "Text");
                                    bindingManager.AddBinding(iPropertyOperatingVal, "ErrCode", lblOperatingModeValue, "LabelColorCode");
                                    if (uomLabel != null)
                                    {
                                        string fromUOMId = iPropertyOperatingVal.GetUOMID();
                                        output = iPropertyOperatingVal.GetPropertyValueForUOM(fromUOMId, uomLabel.ID, iPropertyOperatingVal.GetPropertyValue());
                                        if (iPropertyOperatingVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblOperatingModeValue.Text = output;
                                    }
                                    else
                                    {
                                        output = iPropertyOperatingVal.GetPropertyValueForUOM(nativeUomId, localisedUomId, iPropertyOperatingVal.GetPropertyValue());
                                        if (iPropertyOperatingVal.GetDataType() == null)
                                            output = Utilities.FormatNumber(output, _app);
                                        lblOperatingModeValue.Text = output;
                                    }
                                    lblOperatingModeValue.ID = iPropertyOperatingVal.GetID();
                                    lblOperatingModeValue.Tag = iPropertyOperatingVal;

                                    lblOperatingModeValue.IsCompare2 = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        lblOperatingModeValue.OffsetX = offsetXPropValue + offsetXUOM - offsetXPropValue / 2;                                            
                                        lblOperatingModeValue.OffsetX = -offsetXPropValue;
                                    }
                                    (lblOperatingModeValue).BackgroundStyle.Color = iPropertyOperatingVal.GetBackColor();
                                    (lblOperatingModeValue).BackgroundStyle.Color = iPropertyOperatingVal.GetForeColor();
                                    GraphicsUtilities.SetColor(lblOperatingModeValue, iPropertyOperatingVal);
                                    lblOperatingModeValue.Name = plProp.Name + "(" + modeOperatingObj.ModeName + ")";
                                    (lblOperatingModeValue).Visible = mode3Visibility;
                                }
                                else
                                {
                                    lblOperatingModeValue.Text = "";
                                    lblOperatingModeValue.ID = "";
                                    lblOperatingModeValue.Tag = null;
                                }

                                lblOperatingModeValue.ParentID = plProp.SerializedID; //Updated
                                InitLabelLookFeel(lblOperatingModeValue);
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    lblOperatingModeValue.OffsetY = temp;
                                }
                                continue;
                            }
                        case "22":
                            {
                                // The last slot follows the same insertion limit as case "02" but
                                // only creates or skips a label without configuring it further.
                                if (((mySymbol.Labels).Count) < (22 + (selectedProps.Count * 2)))
                                {
                                    Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel newLbl = new Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel();

                                    mySymbol.Labels.Insert(_labelindex, (newLbl));
                                    newLbl.HorizontalAlignment = System.Drawing.StringAlignment.Center;
                                    newLbl.VerticalAlignment = System.Drawing.StringAlignment.Far;

                                    newLbl.OffsetX = 10;
                                    newLbl.OffsetY = 10;
                                }
                                _labelindex++;
                                continue;
                            }
                    }
                }
            }
            }

        }
        /// <summary>
        /// Returns the aggregate properties bound to the symbol
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="smbl"></param>
        /// <returns></returns>
        public static CustomCollection GetSelectedAggregateProperties(PropertyTable pt, Group smbl)
        {
            // Builds the list of plant-item properties shown on the symbol from the symbol's
            // "ArryIndexedProps" list. A "Null" entry becomes a "NullValue" placeholder, and any
            // other entry triggers a scan of the bound specs in the property table.
            PropertyBag.PropertySpecCollection props = pt.Properties;
            // Keyed by aggregate property ID across all scans. Specs already seen are skipped, so
            // the per-mode specs of one property add it once, and later non-null entries add
            // nothing the first scan already took.
            Hashtable selectedProps = new Hashtable();
            BELLATORPlantItemProperties ret = new BELLATORPlantItemProperties();
            try
            {
                ArrayList arrIndexedProp = smbl.GetPropertyContainerByName("ArryIndexedProps") as ArrayList;
                for (int i = 0; i < arrIndexedProp.Count; i++)
                {

                    // The placeholder keeps the symbol's slot positions, so InitializeLabels can
                    // blank the labels for this slot.
                    if (arrIndexedProp[i].ToString() == "Null")
                    {
                        BELLATORPlantItemProperty bellatorPlantItemProp = new BELLATORPlantItemProperty();
                        bellatorPlantItemProp.Name = "NullValue";
                        ret.Add(bellatorPlantItemProp);
                    }
                    else
                    {
                        ArrayList sheetProps = new ArrayList();

                        #region 1.Properties of graphics and sheet
                        foreach (PropertySpec p in props)
                        {
                            if (p.ObjectRef != null && (selectedProps.ContainsKey((p.ObjectRef).ToString())))
                                continue;

                            if (p.Category == "Bound Properties")
                            {
                                BELLATORAggregateProperty aggregateProperty = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID((p.ObjectRef).ToString());
                                // A single unresolved ID makes the whole method return null
                                // instead of a partial list, so callers must handle null.
                                if (aggregateProperty == null)
                                {
                                    return null;
                                }
                                // Exposure is taken from the master property; exposed and
                                // unexposed properties are both added, differing only in
                                // IsExposed.
                                BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggregateProperty.MasterPropertyID);
                                if (aggregateProperty != null && !ret.Contains(aggregateProperty) && masterProperty.IsExposed)
                                {
                                    BELLATORPlantItemProperty bellatorPlantItemProp = new BELLATORPlantItemProperty();
                                    bellatorPlantItemProp.ID = aggregateProperty.ID;
                                    bellatorPlantItemProp.PropertyID = aggregateProperty.ID;
                                    bellatorPlantItemProp.Name = aggregateProperty.Name;
                                    bellatorPlantItemProp.Description = aggregateProperty.Description;
                                    bellatorPlantItemProp.IsExposed = true;
                                    bellatorPlantItemProp.SerializedID = aggregateProperty.ID;
                                    ret.Add(bellatorPlantItemProp);
                                    selectedProps.Add(bellatorPlantItemProp.ID, bellatorPlantItemProp);
                                    bellatorPlantItemProp = null;
                                }
                                else if (aggregateProperty != null)
                                {
                                    BELLATORPlantItemProperty bellatorPlantItemProp = new BELLATORPlantItemProperty();
                                    bellatorPlantItemProp.ID = aggregateProperty.ID;
                                    bellatorPlantItemProp.PropertyID = aggregateProperty.ID;
                                    bellatorPlantItemProp.Name = aggregateProperty.Name;
                                    bellatorPlantItemProp.Description = aggregateProperty.Description;
                                    bellatorPlantItemProp.IsExposed = false;
                                    bellatorPlantItemProp.SerializedID = aggregateProperty.ID;
                                    ret.Add(bellatorPlantItemProp);
                                    selectedProps.Add(bellatorPlantItemProp.ID, bellatorPlantItemProp);
                                    bellatorPlantItemProp = null;
                                }
                                else
                                {
                                    if ((p.ObjectRef).ToString().Trim() != "")
                                    {
                                        //group properties are added if they exist
                                        sheetProps.Add(p);
                                    }
                                }

                            }
                        }
                        #endregion
                        #region 2.Remove from sheet
                        foreach (PropertySpec p in sheetProps)
                        {
                            foreach (Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lbl in (smbl.Labels))
                            {
                                if (lbl.ParentID == (p.ObjectRef).ToString())
                                {
                                    lbl.Text = "";
                                    lbl.ID = "";
                                    lbl.Tag = null;
                                }
                            }
                            props.Remove(p);
                        }
                        #endregion
                    }
                }

                // On an exception the properties gathered before the failure are returned.
                return ret;
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(ImplementerScreen), "GetSelectedAggregateProperties :" + ex.Message, Logger.Level.Error);
            }

            return ret;
        }
        /// <summary>
        /// Returns the property table object from the site component symbol
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private static PropertyTable GetPropertyTableForsymbol(Group symbol)
        {
            // Returns null when the symbol has no "PT" container or it holds another type.
            return symbol.GetPropertyContainerByName("PT") as PropertyTable;
        }
        /// <summary>
        /// Returns the BELLATOR aggregate for a symbol
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private static BELLATORAggregate GetAggregateForSymbol(Group symbol)
        {
            // Looks the aggregate up by the site item ID stored on the symbol; the result is null
            // for an unknown ID.
            String aggregateID = GraphicsUtilities.GetSiteItemIdForSymbol(symbol);
            BELLATORAggregates aggregates = BELLATORModel.AggregatesObj;
            return aggregates.GetAggregateFromID(aggregateID);
        }

        private static void InitLabelLookFeel(Syncfusion.Windows.Forms.Diagram.Label lbl)
        {

        }
        #endregion

        #region Setting Property Value

        #region Setting Overriding and Other Properties managed from UI
        /// <summary>
        /// Returns the value object for one mode: property type "1" reads the aggregate property
        /// value for the mode and property ID, and other types read the grouped value for the mode.
        /// For non-EVV UOM types the value text is also parsed into currentCompareValue, which
        /// feeds the tolerance check; text that cannot be converted throws to the caller.
        /// </summary>
        private static IPropertyValue SetValueObjects(BELLATORMode mode, ref double currentCompareValue,
            LRRUOMType uomTypeObj, IProperty myProp, BELLATORPlantItemProperty plProp)
        {

            IPropertyValue iPropertyVal = null;
            if (myProp.GetPropertyType() == "1")
            {
                iPropertyVal = BELLATORModel.AggregatePropertyValuesObj.GetAggregateValueObjectForPropertyMode(mode.ModeId,
                        myProp.GetID());
            }
            else
            {
                if(plProp.LookupQualifierID!=null && plProp.LookupQualifierID.Trim()!="")
                {
                        iPropertyVal = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueObjectForMode(
                            mode.ModeId);
                }
                else
                {
                    iPropertyVal = BELLATORModel.AggregateGroupedPropertyValuesObj.GetAggregateGroupedPropertyValueObjectForMode(
                            mode.ModeId);
                }
            }
            if (iPropertyVal != null)
            {
                if (uomTypeObj != null && uomTypeObj.IsEVV == false)
                    currentCompareValue = (double)Valnoria.BusinessObjects.SymExcelConverter.Convert(typeof(string), iPropertyVal.GetPropertyValue(), typeof(double));
            }
            return iPropertyVal;
        }
        /// <summary>
        /// Handles an edited value label by finding its parent label. Only properties of type "1"
        /// stored on that parent are forwarded to the override logic; other labels are ignored.
        /// </summary>
        public static void SetOverRideValue(Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lbl, string oldValue)
        {
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel parentLabel = GraphicsUtilities.GetParentLabel(lbl);            
            IProperty modeProp = null;
            if (parentLabel != null)
            {
                modeProp = parentLabel.Tag as IProperty;
            }
            if (modeProp != null)
            {
                if (modeProp.GetPropertyType() == "1")
                {
                    SetSiteCompPropOveride(lbl, oldValue);
                }
            }
        }
        /// <summary>
        /// Applies an edited value as an override. The typed text is converted from the unit shown
        /// on the UOM label to the locale unit. The value's override state is then updated, with
        /// its bindings detached on a change of state, before the new value is stored and the
        /// override record updated.
        /// </summary>
        private static void SetSiteCompPropOveride(Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lbl, string oldValue)
        {            
            PathNode smbl = lbl.Container.Parent as PathNode;
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel scLabel = smbl.Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            BELLATORSiteComponent siteComp = scLabel.Tag as BELLATORSiteComponent;
            
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel currentLabel = GraphicsUtilities.GetParentLabel(lbl);
            IPropertyValue propValue = lbl.Tag as IPropertyValue;
            IProperty modeProp = currentLabel.Tag as IProperty;

            string modeID = propValue.GetModeID();
            string uomTypeID = modeProp.GetUOMType();
            string nativeSelectedUomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, uomTypeID);
            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel uomLabel = GraphicsUtilities.GetUOMLabel(lbl);
            string selectedUomID = "";
            string newValue = oldValue;
            // Conversion happens only when the UOM label carries a UOM type in its Tag; otherwise
            // the text is stored exactly as typed.
            if (uomLabel != null)
            {
                if (uomLabel.Tag != null)
                {
                    selectedUomID = uomLabel.ID;
                    if (selectedUomID != null || selectedUomID != "")
                        newValue = GraphicsUtilities.ChangeUOM(selectedUomID, nativeSelectedUomID, oldValue, propValue.GetDataType());
                    else
                        newValue = GraphicsUtilities.ChangeUOM(selectedUomID, nativeSelectedUomID, oldValue, propValue.GetDataType());
                }
            }
            // Nothing happens unless the value supports overriding and the converted text differs
            // from the stored value.
            if (propValue.SupportsOverride() && (propValue.GetPropertyValue() != newValue))
            {
                // Comparing the state before and after SetOverrideState shows whether this edit
                // switched the override on or off.
                bool initialOverrideState = propValue.GetOverrideState();
                propValue.SetOverrideState(newValue);
                bool finalOverrideState = propValue.GetOverrideState();
                // When the state changes for mode "1", bindings are swapped. The pre-edit value is
                // saved as the override value before SetPropertyValue replaces it, so
                // PopulateOverrides can later record it as the pre-override value.
                if (initialOverrideState != finalOverrideState && modeID == "1")
                {
                    propValue.SetTrustedState("-1");
                    _app.SwapBindings(lbl.Tag, true);
                    propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                }
                BELLATORAggregateProperty myProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(currentLabel.ID);
                string aggregateID = myProp.AggregateID;
                // When the state changes for other modes, cascaded bindings tied to this aggregate
                // are removed instead of swapped; the pre-edit value is saved in the same way.
                if (initialOverrideState != finalOverrideState && modeID != "1")
                {
                    propValue.SetTrustedState("-1");
                    _app.RemoveCascadedBindings(lbl.Tag, typeof(BELLATORAggregate), currentLabel.ID, aggregateID, true);
                    propValue.SetOverrideValue(propValue.GetActualPropertyValue());
                }
                propValue.SetPropertyValue(newValue);
                // The parent's Tag was already used as the property above, so the override record
                // is refreshed after every accepted edit.
                if (currentLabel.Tag != null) // bind override points
                {
                    PopulateOverrides(propValue, currentLabel.ID, aggregateID, modeID, nativeSelectedUomID);
                }
            }
        }

        /// <summary>
        /// Keeps the override record for one property and mode in step with the value's override
        /// state. An active override replaces any existing record with one holding converted pre-
        /// and post-override values and a default confidence level. An inactive one deletes the
        /// record and unsubscribes. Override points are refreshed in either case.
        /// </summary>
        private static void PopulateOverrides(IPropertyValue iPropValue, string aggPropID, string aggregateID, string modeID, string sNewUOM)
        {
            BELLATORAggregateOverride newOverride = null;
            BELLATORAggregateOverride overRideObj = BELLATORModel.ChildModel.AggregateOverrides.GetOverrideObjectByAggPropertyAndModeID(aggPropID, modeID);
            if (iPropValue.GetOverrideState())
            {
                if (overRideObj != null)
                {
                    // An existing record's unit takes precedence over the passed one, so repeated
                    // edits keep the unit of the first override.
                    sNewUOM = overRideObj.UOM;
                    BELLATORModel.ChildModel.AggregateOverrides.Remove(overRideObj);
                }
                newOverride = new BELLATORAggregateOverride();
                newOverride.ModeID = modeID;
                newOverride.AggregatePropertyID = aggPropID;
                newOverride.AggregateID = aggregateID;
                String uomid = iPropValue.GetUOMID();
                // Both the pre- and post-override values are converted from the value's own unit
                // into the record's unit before storing.
                newOverride.PreOverrideValue = iPropValue.GetPropertyValueForUOM(uomid, sNewUOM, iPropValue.GetActualOverridedValue());
                newOverride.PostOverrideValue = iPropValue.GetPropertyValueForUOM(uomid, sNewUOM, iPropValue.GetActualPropertyValue());
                newOverride.UOM = sNewUOM;
                String aggregatePropDataConfidenceLevelID = null;
                // Mode IDs "1" and "2" get confidence level "3", and any other mode gets "1".
                if (modeID == "1" || modeID == "2")
                {
                    aggregatePropDataConfidenceLevelID = "3"; //confidence level of design/current is high
                }
                else
                {
                    aggregatePropDataConfidenceLevelID = "1"; // for operating confidence level is low
                }
                newOverride.DataConfidenceLevelID = aggregatePropDataConfidenceLevelID;   //default confidence levels
                BELLATORModel.ChildModel.AggregateOverrides.Add(newOverride);
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(aggregatePropDataConfidenceLevelID);
            }
            else
            {
                if (overRideObj != null)
                {
                    // A new delegate for the same static method equals the subscribed one, so this
                    // unsubscribes the handler added when the override was set.
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.AggregateOverrides.Remove(overRideObj);
                }
            }
            _app.UpdateAggregateOverridePoints();
        }
        
        /// <summary>
        /// Forwards confidence-level changes on overridden values to the shared GraphicsUtilities
        /// handler.
        /// </summary>
        private static void iPropValue_DataConfidenceValueChanged(object sender, System.EventArgs e)
        {
            GraphicsUtilities.OnDataConfidenceValueChanged(sender, e);
        }
        /// <summary>
        /// Dispatches on the context-menu item's position. Item 0 clears the override, items 2 to 4
        /// set trusted states "0" to "2", and items 5 to 7 set confidence levels "3", "1" and "2"
        /// with trusted state "-1". Item 1 and any other index do nothing, and nothing happens
        /// without an aggregate property.
        /// </summary>
        public static void OnOverrideValueClickForSiteComponent(System.Windows.Forms.MenuItem miItem, IPropertyValue iPropValue, BELLATORAggregateProperty aggProperty)
        {
            if (aggProperty != null)
            {
                switch (miItem.Index)
                {
                    case 0:
                        #region Swap Bindings
                        // Clearing the override state first makes PopulateOverrides take its
                        // removal branch. Mode "1" swaps bindings back, while other modes drop
                        // cascaded bindings, and both restore the value saved before the override.
                        iPropValue.SetOverrideState(false);
                        if (iPropValue.GetModeID() == "1")
                        {                            
                            _app.SwapBindings(iPropValue, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        else
                        {
                            _app.RemoveCascadedBindings(iPropValue, typeof(BELLATORAggregate), aggProperty.MasterPropertyID, aggProperty.AggregateID, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        #endregion
                        IProperty Property = (IProperty)aggProperty;
                        String CurrentAggregatePropID = Property.GetID();
                        String uomTypeID = Property.GetUOMType();
                        String nativeSelectedUomID = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, uomTypeID);
                        PopulateOverrides(iPropValue, aggProperty.ID,
                            aggProperty.AggregateID, iPropValue.GetModeID(), nativeSelectedUomID);
                        break;
                    case 2:
                        iPropValue.SetTrustedState("0");
                        break;
                    case 3:
                        iPropValue.SetTrustedState("1");
                        break;
                    case 4:
                        iPropValue.SetTrustedState("2");
                        break;
                    case 5:
                        iPropValue.SetDataConfidenceLevelID("3");
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 6:
                        iPropValue.SetDataConfidenceLevelID("1");
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 7:
                        iPropValue.SetDataConfidenceLevelID("2");
                        iPropValue.SetTrustedState("-1");
                        break;
                }
            }
        }
        #endregion
        #endregion

    }
}
