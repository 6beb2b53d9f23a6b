/*
 * Binds diagram symbols to site component and group property values, and keeps their labels,
 * property grid entries and override records in step. UpdateSymbolPropertiesMap first unbinds a
 * symbol's old labels. It then sorts the modes into three slots and measures column widths with
 * GetOffsetLength. For each selected property it lays out labels through InitializeLabels and adds
 * grid entries through AddtoPropertyGrid. Dashboard control symbols take their own path through
 * SetBindingForDashBoardControls and InitializeLablesForDashBoard. The static _labelindex cursor
 * and flagRemove are shared by these calls and reset in UpdateSymbolPropertiesMap's finally block,
 * so symbol updates must run one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Diagnostics.Contracts;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Drawing;

using Valnoria.Lightridge.LRRUI;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.DataStore;
using Valnoria.LightRidge.Options;
using Valnoria.Utils;
using DiagramLabel = Syncfusion.Windows.Forms.Diagram.Label;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;
using PropertyBag = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary> This class provides utility methods that are required for the handling of graphics symbols corresponding to the site components. </summary>
    public class GraphicsSiteComponentUtilities
    {
        /// <summary>
        /// _app is read from the application domain's "AppObject" slot when the class is first
        /// used. If that slot does not hold a BELLATORApp, _app is null and the next field
        /// initializer's GetOptions call throws, so the whole type fails to initialize. The slot
        /// must therefore be filled before any member of this class is touched.
        /// </summary>
        static BELLATORApp _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        /// <summary>
        /// Options are captured once here, so later reads of _bellatorOptionsObj.ShowLabels see this
        /// object, not a fresh GetOptions() result.
        /// </summary>
        static BELLATOROptions _bellatorOptionsObj = _app.GetOptions();
        /// <summary>
        /// Shared cursor into the current symbol's Labels. InitializeLabels reads the label at this
        /// index and advances it once per cell it handles, so successive properties of one update
        /// land on successive runs of labels. UpdateSymbolPropertiesMap resets it to 1 in its
        /// finally block, which skips label 0, the equipment name label.
        /// </summary>
        static int _labelindex = 1;
        /// <summary>
        /// True at the start of each symbol update. The first AddtoPropertyGrid call of that update
        /// strips the old "Bound Properties" entries from the property table and then clears this
        /// flag, so later properties in the same update keep the entries added before them.
        /// UpdateSymbolPropertiesMap sets it back to true in its finally block.
        /// </summary>
        static bool flagRemove = true;
        /// <summary>
        /// Backing delegate for LabelTextChanged. The accessors below combine into and remove from
        /// it with Delegate.Combine and Delegate.Remove, which give null once the last handler is
        /// removed.
        /// </summary>
        static Valnoria.LightRidge.BusinessObjects.PropertyChanged labelTextChanged;

        /// <summary> The event that is triggered when the text in any label on the symbol has changed. </summary>
        public static event Valnoria.LightRidge.BusinessObjects.PropertyChanged LabelTextChanged
        {
            // Subscriptions live in a static field, so they outlive any single symbol or graphics
            // manager until they are removed.
            add
            {
                labelTextChanged = (Valnoria.LightRidge.BusinessObjects.PropertyChanged)Delegate.Combine(labelTextChanged, value);
            }
            remove
            {
                labelTextChanged = (Valnoria.LightRidge.BusinessObjects.PropertyChanged)Delegate.Remove(labelTextChanged, value);
            }
        }

        /// <summary>
        /// Backing delegate for LabelDoubleClick. smblLbl_LabelDoubleClick invokes it for a
        /// double-clicked label that is not a UOM label, and checks it for null first because no
        /// subscriber leaves it null.
        /// </summary>
        static NodeMouseEventHandler labelDoubleClick;

		public static event NodeMouseEventHandler LabelDoubleClick
		{
			 // Like LabelTextChanged, subscribers are held statically and shared by every symbol
			 // handled through this class.
			 add { labelDoubleClick += value; }
             remove { labelDoubleClick -=value; }
		}

        /// <summary> This method updates a given symbol with the data corresponding to the properties selected by the user. </summary>
        /// <param name="smbl"> The symbol to be updated.</param>
        /// <param name="bellatorModes"> The modes that are to be displayed.</param>
        /// <param name="mySelectedProperties"> The properties to be displayed.</param>
        /// <param name="gm"> A reference to the graphics manager object.</param>
        /// <param name="g"> A reference to the graphics object referring which the update is to happen.</param>
        public static void UpdateSymbolPropertiesMap(Group smbl, BELLATORModes bellatorModes, CustomCollection mySelectedProperties, GraphicsManager gm, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, Graphics g)
        {
            // Three slots, one per mode type, filled further down. The list is cleared in the
            // finally block whether or not the update completes.
            ArrayList lstModes = new ArrayList();
            try
            {
                // Layout is suspended for the whole rebuild and resumed in finally, so an
                // exception thrown midway still leaves the canvas resumed.
                gm.CanvasObj.SuspendLayout();
                Canvas sheet = gm.CanvasObj;

                // The site component is found through the symbol's site item ID. It can be null
                // when no component matches that ID.
                BELLATORSiteComponent currSiteComp = GetSiteComponentForSymbol(smbl);

                // In OPEN mode, a symbol with no site component has its bound properties removed
                // and the update stops; the finally block still resets the shared state. In other
                // modes the update goes on with a null component, which leaves the name label's
                // text unchanged and its Tag null.
                if (currSiteComp == null && propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                {
                    GraphicsUtilities.RemoveBoundProperties(smbl);
                    return;
                }

                LabelController lblController = gm.LabelControllerObj;
                Group mySymbol = smbl;
                BELLATORModes bellatorMode = bellatorModes;


                #region Dash Board Controls

                // The check compares exact types, so only a DashBoardControlProperties instance
                // itself matches, not a subclass. Dashboard symbols are bound through
                // SetBindingForDashBoardControls instead of the label grid, and they return before
                // any label is unbound.
                if (mySymbol.GetType() == typeof(DashBoardControlProperties))
                {
                    SetBindingForDashBoardControls(mySymbol, bellatorModes, mySelectedProperties, gm, propertiesMappingMode, userMode, g);
                    return;
                }
                #endregion

                #region Remove Old Data

                LabelCollection labelCollToCheck = mySymbol.Labels;

                BELLATORLabel val;
                // Walks the labels from last to first and clears the value bindings left by the
                // previous update, so the re-binding below does not stack a second binding on the
                // same label. In OPERATOR mode each label is also made read-only.
                int j = mySymbol.Labels.Count;
                for (; j > 0; j--)
                {
                    // The as-cast gives null for a label that is not an BELLATORLabel, and the next
                    // line would then throw into the catch below, ending the update.
                    val = mySymbol.Labels[j - 1] as BELLATORLabel;
                    if (userMode == GraphicsManagers.UserMode.OPERATOR)
                    {
                        val.ReadOnly = true;
                    }
                    // Only labels whose Tag is a property value carry bindings. Name and UOM
                    // labels hold other objects in Tag and are passed over.
                    if (val.Tag != null && val.Tag is IPropertyValue)
                    {
                        gm.BELLATORBindingManagerObj.RemoveBinding(val.Tag, "PropertyValue", mySymbol.Labels[j - 1], true);
                        gm.BELLATORBindingManagerObj.RemoveBinding(val.Tag, "ErrCode", val, true);
                    }
                }
                #endregion

                // Label 0 is the equipment name label. Its text and name are replaced with the
                // component name whenever the text is not already the component's equipment tag.
                // For example, text equal to the tag is kept, and any other text becomes the
                // component name.
                BELLATORLabel lblName = mySymbol.Labels[0] as BELLATORLabel;
                if (currSiteComp != null)
                {
                    if (currSiteComp.EquipmentTag != lblName.Text)
                    {
                        lblName.Text = currSiteComp.Name;
                        lblName.Name = currSiteComp.Name;
                    }
                }
                // Only NORMAL mode applies the user's visibility choice. Slot 0 of
                // GraphicsLblsVisibility belongs to the name label, and each property row uses the
                // two slots after it.
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {
                    lblName.Visible = _app.GetOptions().GraphicsLblsVisibility[0];
                }
                // The component is kept in the name label's Tag. The label-based override path
                // reads it back from label 0 to get the SiteComponentID for cascade removal and
                // the override record.
                lblName.Tag = currSiteComp;

                int myRow = 0;
                int myCol = 0;

                // lstModes holds exactly three slots, indexed by ModeTypeID minus one, so
                // InitializeLabels can tell which of the three value columns has a mode. A slot
                // with no mode stays null.
                for (j = 0; j < 3; j++)
                {
                    lstModes.Add(null);
                }
                // Modes are sorted by ModeTypeID before they are slotted, so for two modes with
                // the same type the later one in sorted order overwrites the slot. A blank type ID
                // is skipped.
                bellatorModes.SortColumn = "ModeTypeID";
                bellatorModes.Sort();
                foreach (BELLATORMode m in bellatorModes)
                {
                    if (m.ModeTypeID == null || m.ModeTypeID == "") continue;
                    // Example: ModeTypeID "2" parses to 2 and lands in slot 1. An ID outside 1 to
                    // 3, or one that is not an integer, throws into the catch and ends the update.
                    int x = int.Parse(m.ModeTypeID, SymConverter.Culture) - 1;
                    lstModes[x] = m;
                }
                // Labels[1] supplies the font used to measure text widths, so every symbol must
                // carry at least two labels.
                System.Drawing.Font f = new System.Drawing.Font(smbl.Labels[1].FontStyle.Family, smbl.Labels[1].FontStyle.Size);

                float offsetXPropName = -1; float offsetXPropValue = -1; float offsetXUOM = -1;
                // Column widths are measured only in NORMAL mode; in other modes all three offsets
                // keep their starting value of -1.
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {
                    GetOffsetLength(mySelectedProperties, bellatorMode, f, out offsetXPropName, out offsetXPropValue, out offsetXUOM, g);
                    // Each measured width is clamped, name and value widths to 40..100 and the UOM
                    // width to 20..100, and then negated to become a leftward X offset. Example: a
                    // widest name of 130 becomes 100, then -100. A widest value of 25 becomes 40,
                    // then -40. No UOM measured leaves -1, which becomes 20, then -20.
                    if (offsetXPropName < 40)
                    {
                        offsetXPropName = 40;
                    }
                    else if (offsetXPropName > 100)
                    {
                        offsetXPropName = 100;
                    }
                    if (offsetXPropValue < 40)
                    {
                        offsetXPropValue = 40;
                    }
                    else if (offsetXPropValue > 100)
                    {
                        offsetXPropValue = 100;
                    }
                    if (offsetXUOM < 20)
                    {
                        offsetXUOM = 20;
                    }
                    else if (offsetXUOM > 100)
                    {
                        offsetXUOM = 100;
                    }

                    offsetXPropName = -offsetXPropName;
                    offsetXPropValue = -offsetXPropValue;
                    offsetXUOM = -offsetXUOM;
                }

                // lblVsbltyIdx counts visible property rows and picks each row's visibility slots.
                // InitializeLabels lowers it by one for a NullValue or hidden row, so the
                // increment below leaves it unchanged and the next visible row reuses that slot.
                int lblVsbltyIdx = 0;
                // Each non-null selected property gets its label run laid out. Exposed properties,
                // or every property in IMPLEMENTOR mode, are then added to the property grid. This
                // order matters: InitializeLabels gives the UOM label the property's SerializedID
                // as ParentID, and AddtoPropertyGrid then finds that label by it.
                foreach (BELLATORPlantItemProperty lrcp in mySelectedProperties)
                {
                    if (lrcp != null)
                    {
                        InitializeLabels(lrcp, myRow, mySymbol, lstModes, gm, propertiesMappingMode, mySelectedProperties, userMode, offsetXPropName, offsetXPropValue, offsetXUOM, ref lblVsbltyIdx);
                        if (lrcp.IsExposed || userMode == GraphicsManagers.UserMode.IMPLEMENTOR)
                            AddtoPropertyGrid(lrcp, lstModes, gm, mySymbol);
                        myRow++;
                        myCol++;
                        lblVsbltyIdx++;
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure is logged with its message only and swallowed. Labels processed
                // before the failure keep their new state.
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "UpdateSymbolPropertiesMap :" + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.NORMAL);
            }
            finally
            {
                // Resetting flagRemove and _labelindex here prepares the shared state for the next
                // symbol, whether the update returned early, failed or finished.
                lstModes.Clear();
                flagRemove = true;
                gm.CanvasObj.ResumeLayout();
                _labelindex = 1;
            }
        }

        /// <summary>  This method updates a given symbol with the data corresponding to the properties selected by the user. </summary>
        /// <param name="smbl">The symbol to be updated.</param>
        /// <param name="bellatorModes">The modes that are to be displayed.</param>
        /// <param name="mySelectedProperties">The properties to be displayed.</param>
        /// <param name="gm">A reference to the calling graphics manager object.</param>
        /// <param name="gr">A reference to the graphics object referring which the update is to happen.</param>
        public static void UpdateSymbolPropertiesMap(Group smbl, BELLATORModes bellatorModes, CustomCollection mySelectedProperties, GraphicsManager gm, GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, Graphics gr, bool setEquipmentName)
        {
            // Follows the same flow as the overload above, with two differences: the name label is
            // set according to setEquipmentName, and there is no early exit for a symbol without a
            // site component.
            ArrayList lstModes = new ArrayList();
            try
            {
                gm.CanvasObj.SuspendLayout();
                Canvas sheet = gm.CanvasObj;

                BELLATORSiteComponent currSiteComp = GetSiteComponentForSymbol(smbl);

                LabelController lblController = gm.LabelControllerObj;
                Group mySymbol = smbl;
                BELLATORModes bellatorMode = bellatorModes;


                #region Dash Board Controls

                if (mySymbol.GetType() == typeof(DashBoardControlProperties))
                {
                    SetBindingForDashBoardControls(mySymbol, bellatorModes, mySelectedProperties, gm, propertiesMappingMode, userMode, gr);
                    return;
                }
                #endregion

                #region Remove Old Data

                LabelCollection labelCollToCheck = mySymbol.Labels;

                BELLATORLabel val;
                int j = mySymbol.Labels.Count;
                for (; j > 0; j--)
                {
                    val = mySymbol.Labels[j - 1] as BELLATORLabel;
                    if (userMode == GraphicsManagers.UserMode.OPERATOR)
                    {
                        val.ReadOnly = true;
                    }
                    if (val.Tag != null && val.Tag is IPropertyValue)
                    {
                        gm.BELLATORBindingManagerObj.RemoveBinding(val.Tag, "PropertyValue", mySymbol.Labels[j - 1], true);
                        gm.BELLATORBindingManagerObj.RemoveBinding(val.Tag, "ErrCode", val, true);
                    }
                }
                #endregion

                BELLATORLabel lblName = mySymbol.Labels[0] as BELLATORLabel;
                // With setEquipmentName the label shows the component name. Otherwise it shows the
                // equipment tag, or a fixed notice when the tag is null, while Name takes the tag
                // even when that is null.
                if(setEquipmentName)
                {
                    lblName.Text = currSiteComp.Name;
                    lblName.Name = currSiteComp.Name;
                }
                else
                {
                    if(currSiteComp.EquipmentTag == null)
                    {
                        lblName.Text ="Equipment tag not available";
                    }
                    else
                    {
                        lblName.Text = currSiteComp.EquipmentTag;
                    }
                    lblName.Name = currSiteComp.EquipmentTag;
                }
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {
                    lblName.Visible = _app.GetOptions().GraphicsLblsVisibility[0];
                }
                lblName.Tag = currSiteComp;

                int myRow = 0;
                int myCol = 0;

                for (j = 0; j < 3; j++)
                {
                    lstModes.Add(null);
                }
                // Slotting works as in the first overload; for example, ModeTypeID "3" lands in
                // slot 2.
                bellatorModes.SortColumn = "ModeTypeID";
                bellatorModes.Sort();
                foreach (BELLATORMode m in bellatorModes)
                {
                    if (m.ModeTypeID == null || m.ModeTypeID == "") continue;
                    int x = int.Parse(m.ModeTypeID, SymConverter.Culture) - 1;
                    lstModes[x] = m;
                }
                System.Drawing.Font f = new System.Drawing.Font(smbl.Labels[1].FontStyle.Family, smbl.Labels[1].FontStyle.Size);

                float offsetXPropName = -1; float offsetXPropValue = -1; float offsetXUOM = -1;
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                {
                    GetOffsetLength(mySelectedProperties, bellatorMode, f, out offsetXPropName, out offsetXPropValue, out offsetXUOM, gr);
                    if (offsetXPropName < 40)
                    {
                        offsetXPropName = 40;
                    }
                    else if (offsetXPropName > 100)
                    {
                        offsetXPropName = 100;
                    }
                    if (offsetXPropValue < 40)
                    {
                        offsetXPropValue = 40;
                    }
                    else if (offsetXPropValue > 100)
                    {
                        offsetXPropValue = 100;
                    }
                    if (offsetXUOM < 20)
                    {
                        offsetXUOM = 20;
                    }
                    else if (offsetXUOM > 100)
                    {
                        offsetXUOM = 100;
                    }

                    offsetXPropName = -offsetXPropName;
                    offsetXPropValue = -offsetXPropValue;
                    offsetXUOM = -offsetXUOM;
                }

                int lblVsbltyIdx = 0;
                // As above, the label run is laid out before the grid entry, so the UOM label
                // already carries the property's SerializedID when AddtoPropertyGrid looks for it.
                foreach (BELLATORPlantItemProperty lrcp in mySelectedProperties)
                {
                    if (lrcp != null)
                    {
                        InitializeLabels(lrcp, myRow, mySymbol, lstModes, gm, propertiesMappingMode, mySelectedProperties, userMode, offsetXPropName, offsetXPropValue, offsetXUOM, ref lblVsbltyIdx);
                        if (lrcp.IsExposed || userMode == GraphicsManagers.UserMode.IMPLEMENTOR)
                            AddtoPropertyGrid(lrcp, lstModes, gm, mySymbol);
                        myRow++;
                        myCol++;
                        lblVsbltyIdx++;
                    }
                }
            }
            catch (Exception err)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "UpdateSymbolPropertiesMap :" + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.NORMAL);
            }
            finally
            {
                lstModes.Clear();
                flagRemove = true;
                gm.CanvasObj.ResumeLayout();
                _labelindex = 1;
            }
        }

        /// <summary> This method places dash board controls in the symbol.</summary>
        /// <param name="smbl">The symbol object in which the labels are to be placed</param>
        /// <param name="bellatorModes">Input the modes selected for BELLATOR</param>
        /// <param name="mySelectedProperties">Site component properties</param>
        /// <param name="gm">Graphics Manager object calling it</param>
        /// <param name="propertiesMappingMode">Properties mapping mode opened for (normal, remap, open)</param>
        /// <param name="userMode">Implementer/Operator</param>
        /// <param name="g">Graphics object</param>
        static void SetBindingForDashBoardControls(Group smbl, BELLATORModes bellatorModes, CustomCollection mySelectedProperties, GraphicsManager gm,
		GraphicsManagers.PropertiesMappingMode propertiesMappingMode, GraphicsManagers.UserMode userMode, Graphics g)
        {
            // The symbol is itself the DashBoardControlProperties node. Its last child node is the
            // ControlNode hosting the real control, and that control receives the BindingInfo
            // built here.
            DashBoardControlProperties dbCtrlProps = (Node)smbl as DashBoardControlProperties;
            ControlNode lastNode = smbl.Nodes.Last as ControlNode;
            Control objControl = lastNode.HostingControl;

            DashBoard.BindingInfo bindInfo = new DashBoard.BindingInfo();
            string strObjectType="", strObjectID="", sourceProperty = "PropertyValue";

            BELLATORSiteComponentProperty lsp = null;
            BELLATORSiteComponentGroupProperty lscgp = null;
            BELLATORMode currPropMode = null;

            PropertyTable ipt = dbCtrlProps.PT;
            string objectID = "";
            string modeName = "";
            PropertySpec selectedBoundProp = null;
            string[] arrBoundProps = null;
            char[] delim = { '(' };

            // Only the first property-table entry in the "Bound Properties" category is used. Its
            // name has the form built by AddtoPropertyGrid, the property name followed by the mode
            // name in parentheses. "Flow(Rated)" is cut at the last ')' to "Flow(Rated" and split
            // on '(', so piece 1 gives the mode name "Rated", which is then swapped for its mode
            // ID.
            foreach (PropertySpec prop in ipt.Properties)
            {
                if (prop.Category == "Bound Properties")
                {
                    selectedBoundProp = prop;
                    string item = prop.Name;
                    item = item.Remove(item.LastIndexOf(')'));
                    arrBoundProps = item.Split(delim);
                    modeName = arrBoundProps[1].ToString();
                    bindInfo.ModeName = modeName;
                    modeName = BELLATORModel.Modes.GetModeByName(modeName).ModeId;
                    break;
                }
            }

            // The first selected property decides the branch. Without a GroupPropertyID, the bound
            // entry's ObjectRef is a site component property ID; with one, it is a '|'-joined pair
            // of IDs.
            BELLATORPlantItemProperty je = mySelectedProperties[0] as BELLATORPlantItemProperty;

            if (je.GroupPropertyID == null || je.GroupPropertyID.Trim() == "")
            {
                objectID = selectedBoundProp.ObjectRef.ToString();
                lsp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(objectID);
                bindInfo.SelectedSiteComponentProperties.Add(lsp);
                bindInfo.SelectedModes.Add(BELLATORModel.ProjectModes.GetModeByID(modeName));

                bindInfo.SourceProperty = "PropertyValue";
                strObjectType = "BELLATORSiteComponentPropertyValue";
                // Any SourceObjectName other than the group one sends SetOverRideValue(Control,
                // string) down the plain-property path, which looks the value up by
                // SourceObjectID.
                bindInfo.SourceObjectName = "BELLATORSiteComponentPropertyValue";

                BELLATORSiteComponentPropertyValue siteCompPropValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(objectID, modeName);
                // The value for this property and mode is looked up here. If none exists, this
                // line throws, and since nothing in this method catches it, the exception reaches
                // UpdateSymbolPropertiesMap's catch.
                bindInfo.SourceObjectID = siteCompPropValue.ID;
                strObjectID = siteCompPropValue.ID;
                bindInfo.SiteComponentProperty = lsp.Name;
                bindInfo.SiteComponentName = dbCtrlProps.PlantItem.Name;
            }
            else
            {
                //group Proparty
                string groupPropId = "";
                string qualifierValueID = "";

                // For "A|B", the first part becomes groupPropId and the second qualifierValueID.
                // Without a '|', both stay empty strings.
                if (selectedBoundProp.ObjectRef.ToString().IndexOf('|') != -1)
                {
                    //has both Looku Up and grp prop ids
                    string[] arrIds = selectedBoundProp.ObjectRef.ToString().Split("|".ToCharArray());
                    groupPropId = arrIds[0];
                    qualifierValueID = arrIds[1];
                }
                // SetOverRideValue(Control, string) compares SourceObjectName against exactly this
                // text to choose the group path, so the two strings must stay identical.
                strObjectType = "BELLATORSiteGroupPropertyQualifierValueID";
                bindInfo.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                bindInfo.SourceProperty = "PropertyValue";
                string propertyID = selectedBoundProp.Name;

                BELLATORSiteGroupPropertyQualifierValue qualifierValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(qualifierValueID, groupPropId, modeName);
                bindInfo.SourceObjectID = qualifierValue.SiteGroupPropertyQualifierValueID;
                strObjectID = qualifierValue.SiteGroupPropertyQualifierValueID;

                // The group property is looked up by qualifierValueID and recorded in the
                // binding's selected groups.
                lscgp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(qualifierValueID);
                bindInfo.SelectedSiteCompGroups.Add(lscgp);
                bindInfo.SiteComponentProperty = selectedBoundProp.Name;
                bindInfo.SiteComponentName = dbCtrlProps.PlantItem.Name;
                bindInfo.SelectedModes.Add(BELLATORModel.ProjectModes.GetModeByID(modeName));
            }

            // The control's Tag holds the BindingInfo, and label 0's Tag holds the control. This
            // chain links the symbol's name label to the control's binding.
            objControl.Tag = bindInfo;

            object objToBind = gm.GetSourceObject(strObjectType, strObjectID);

            BELLATORLabel bellatorLbl = smbl.Labels[0] as BELLATORLabel;

            bellatorLbl.Tag = objControl;

            // Two bindings are made from the same value: one keeps the property-table entry's
            // DefaultValue in step, and the other the name label's Text.
            gm.BELLATORBindingManagerObj.AddBinding(objToBind, "PropertyValue", selectedBoundProp, "DefaultValue", true);
            gm.BELLATORBindingManagerObj.AddBinding(objToBind, "PropertyValue", bellatorLbl, "Text", true);

            // The mode is looked up again from the child model by ID and passed on, so the
            // dashboard labels show its display name and the matching value.
            currPropMode = BELLATORModel.ChildModel.Modes.GetModeByID(modeName);
            InitializeLablesForDashBoard(objControl, smbl, lsp, lscgp, currPropMode);
            int lblVsbltyIdx = 0;
        }

        /// <summary> This method adds the dash board controls which are dragged from the ToolBox.</summary>
        /// <param name="objControl">Reference of the real control object held by the symbol</param>
        /// <param name="smbl">The symbol group onto which the control is dragged</param>
        /// <param name="lscp">The new site component property</param>
        /// <param name="lscgp">The new site component group property</param>
        /// <param name="mode">The new mode</param>
        public static void InitializeLablesForDashBoard(Control objControl, Group smbl, BELLATORSiteComponentProperty lscp,
            BELLATORSiteComponentGroupProperty lscgp, BELLATORMode mode)
        {
            string objName = "";
            string compName = "";
            string modeName = "";
            string showModeName = "";
            string tempUOM = "";
            string localeUOM = "";


            string sPropUID = "";
            LRRUOMType uomtype = null;

            // These are fixed label slots on a dashboard symbol: 4 for the source, 6 for the mode
            // name, 9 for the UOM, 1 for the hidden parent label and 2 for the mode label bound to
            // the value. The symbol must carry at least ten labels, and each slot must be a
            // BELLATORLabel, or the property writes below throw.
            BELLATORLabel sourceLbl = smbl.Labels[4] as BELLATORLabel;
            BELLATORLabel targetLbl = smbl.Labels[6] as BELLATORLabel;
            BELLATORLabel uomLbl = smbl.Labels[9] as BELLATORLabel;
            BELLATORLabel hiddenLbl = smbl.Labels[1] as BELLATORLabel;
            BELLATORLabel modeLbl = smbl.Labels[2] as BELLATORLabel;

            // The control is read by reflection, so its type must expose public SourceItem and
            // Attribute properties. Type.GetProperty returns null for a missing property, and the
            // GetValue call on that null then throws.
            object objSource = objControl.GetType().GetProperty("SourceItem").GetValue(objControl, null);

            // lscp takes precedence when both are set. When neither is set, no UOM type is found,
            // the UOM label stays blank and the hidden label's Tag ends up null.
            if (lscp != null)
            {
                // The mode label keeps the value for this mode in Tag and its ID, with the
                // property ID as ParentID. Its name takes the same "property(mode)" form used for
                // property grid entries.
                sPropUID = lscp.ID;
                uomtype = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lscp.UOMTypeID);
                BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(sPropUID, mode.ModeId);
                modeLbl.Tag = propValue;
                modeLbl.ID = propValue.ID;
                modeLbl.ParentID = sPropUID;
                modeLbl.Name = lscp.Name + "(" + mode.ModeName + ")";
            }
            else if(lscgp != null)
            {
                sPropUID = lscgp.GroupPropertyID;

                BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(lscgp.PropertyID);
                string UOMtypeID = propType.UOMTypeID;
                uomtype = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(UOMtypeID);
                BELLATORSiteGroupPropertyQualifierValue groupValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValueFromGroupPropIDandModeID(lscgp.GroupPropertyID, mode.ModeId);
                modeLbl.Tag = groupValue;
                modeLbl.ID = groupValue.SiteGroupPropertyQualifierValueID;
                modeLbl.ParentID = sPropUID;
            }

            // localeUOM, the unit for the application locale, is what the UOM label shows and
            // keeps as its ID.
            if (uomtype != null)
            {
                string currMeasSysId = BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID;
                string localeID = _app.AppLocaleID;

                tempUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(currMeasSysId, uomtype.UOMTypeID);
                localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(localeID, uomtype.UOMTypeID);
            }

            if (objSource != null)
            {
                objName = objSource.ToString();
            }
            if (mode != null)
            {
                showModeName = mode.ModeDisplayName;
            }

            object objAttr = objControl.GetType().GetProperty("Attribute").GetValue(objControl, null);
            if (objAttr != null)
            {
                compName = objAttr.ToString();
            }

            // The hidden label acts as the parent label. Its ID and ParentID both carry the
            // property or group property ID, and its Tag holds the property object itself.
            hiddenLbl.ParentID = sPropUID;
            hiddenLbl.ID = sPropUID;
            hiddenLbl.IsParent = true;
            if (lscgp != null)
            {
                hiddenLbl.Tag = lscgp;
            }
            else
            {
                hiddenLbl.Tag = lscp;
            }

            // Widths are measured with the control's font. The source label gets 15 extra, the
            // mode and UOM labels 5 extra, each capped at 150, and each label's own OffsetY is
            // used as the height. Example: source text 60 wide gives 75, and text 170 wide gives
            // 150.
            System.Drawing.Graphics gs = objControl.CreateGraphics();
            sourceLbl.Text = objName;
            sourceLbl.Visible = true;
            System.Drawing.SizeF stringLength = gs.MeasureString(objName, objControl.Font);

            if (stringLength.Width > 150)
            {
                sourceLbl.Size = new System.Drawing.SizeF( 150, sourceLbl.OffsetY);
            }
            else
            {
                sourceLbl.Size = new System.Drawing.SizeF( stringLength.Width + 15, sourceLbl.OffsetY);
            }

            System.Drawing.SizeF modeLength = gs.MeasureString(showModeName, objControl.Font);

            if (modeLength.Width > 150)
            {
                targetLbl.Size = new System.Drawing.SizeF(150, targetLbl.OffsetY);
            }
            else
            {
                targetLbl.Size = new System.Drawing.SizeF(modeLength.Width + 5, targetLbl.OffsetY);
            }
            targetLbl.Text = showModeName;
            targetLbl.Visible = true;

            uomLbl.Tag = uomtype;
            uomLbl.Visible = true;

            string sUOM = GraphicsUtilities.GetUomName(localeUOM);
            System.Drawing.SizeF uomLength = gs.MeasureString(sUOM, objControl.Font);

            if (uomLength.Width > 150)
            {
                uomLbl.Size = new System.Drawing.SizeF(150, uomLbl.OffsetY);
            }
            else
            {
                uomLbl.Size = new System.Drawing.SizeF(uomLength.Width + 5, uomLbl.OffsetY);
            }
            uomLbl.Text = sUOM;
            // The UOM label's name follows the "UOM(unit)-name" pattern also used for symbol UOM
            // labels, here with the control's Attribute text as the name part.
            uomLbl.Name = "UOM(" + sUOM + ")-" + compName;
            uomLbl.ID = localeUOM;
            uomLbl.IsUOM = true;
            uomLbl.ParentID = sPropUID;
            // Removing before adding keeps exactly one subscription per label across repeated
            // calls, because a new delegate to the same static method compares equal on removal.
            uomLbl.LabelDoubleClick -= new NodeMouseEventHandler(lblUom_LabelDoubleClick);
            uomLbl.LabelDoubleClick += new NodeMouseEventHandler(lblUom_LabelDoubleClick);
        }

        /// <summary>Event triggered when double clicking a uom or parent label on a dash board control</summary>
        public static void lblUom_LabelDoubleClick(NodeMouseEventArgs evtArgs)
        {
            // Reads label 0 of the clicked node. Only a UOM label with an ID and an LRRUOMType in
            // Tag triggers a unit change; any other label is ignored.
            BELLATORLabel dblClickedLbl = ((PathNode)evtArgs.Node).Labels[0] as BELLATORLabel;

            if (dblClickedLbl.ID != null && dblClickedLbl.IsUOM && dblClickedLbl.Tag != null)
            {
                //uom label double clicked

                LRRUOMType uomTypeObj = dblClickedLbl.Tag as LRRUOMType;

                if (uomTypeObj != null)
                    GraphicsUtilities.ChangeUOMClick(dblClickedLbl, uomTypeObj.UOMTypeID);
            }
        }

        /// <summary> This method gets the offsets which would be used to place the labels on the symbol depending on the properties that have been selected.</summary>
        /// <param name="mySelectedProperties">The list of properties selected for mapping</param>
        /// <param name="mySelectedModes">The modes currently selected for showing in the symbol</param>
        /// <param name="myFont">The font for the text in the labels of the symbol</param>
        /// <param name="offsetXPropName">The horizontal offset of the property labels</param>
        /// <param name="offsetXPropValue">The horizontal offset of the property reference labels</param>
        /// <param name="offsetXUOM">The horizontal offset for the UOM labels</param>
        /// <param name="gphs">Reference to the graphics object in use</param>
        private static void GetOffsetLength(CustomCollection mySelectedProperties, BELLATORModes mySelectedModes, System.Drawing.Font myFont, out float offsetXPropName, out float offsetXPropValue, out float offsetXUOM, System.Drawing.Graphics gphs)
        {
            // Each result stays -1 when nothing of its kind is measured, and the caller's clamp
            // turns -1 into the lower bound.
            offsetXPropName = -1;
            offsetXPropValue = -1;
            offsetXUOM = -1;

            SizeF lf;

            IEnumerator enGruopProperties = mySelectedProperties.GetEnumerator();
            LRRUOMType uomTypeObj = null;
            // For each property, the loop resolves the property and finds its UOM type. It then
            // widens the three maxima with the property name, every value in the selected modes
            // and the locale UOM name.
            while (enGruopProperties.MoveNext())
            {
                BELLATORPlantItemProperty bellatorPIP = enGruopProperties.Current as BELLATORPlantItemProperty;
                IProperty myProp = null;
                // A missing qualifier-value ID marks a plain site component property. Note that
                // the group branch still tests bellatorPIP.ID, not GroupPropertyID.
                if (bellatorPIP.SiteGroupPropertyQualifierValueID == null && bellatorPIP.ID != null)
                {
                    myProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorPIP.ID);
                }
                else if (bellatorPIP.ID != null)
                {
                    myProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorPIP.GroupPropertyID);
                }

                if (myProp != null)
                {
                    // Property type "1" reads the UOM type from the property itself. Any other
                    // type takes it from the lookup qualifier when one is given, and otherwise
                    // from the property type record.
                    if (myProp.GetPropertyType() == "1")
                    {
                        if (myProp.GetUOMType() != null)
                        {
                            uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(myProp.GetUOMType());
                        }
                    }
                    else
                    {
                        if (bellatorPIP.LookupQualifierID != null && bellatorPIP.LookupQualifierID.Trim() != "")
                        {
                            BELLATORLookUpQualifier lookQual = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorPIP.LookupQualifierID);
                            if (lookQual != null)
                                uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lookQual.UOMTypeID);
                        }
                        else
                        {
                            BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(myProp.GetPropertyType());
                            if (propType != null)
                                uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(propType.UOMTypeID);
                        }
                    }
                }

                if (myProp != null)
                {
                    lf = gphs.MeasureString(bellatorPIP.Name, myFont);
                    if (lf.Width > offsetXPropName)
                    {
                        offsetXPropName = lf.Width;
                    }


                    // For each selected mode, every value of the property whose mode ID matches is
                    // measured, so the value column fits the widest value shown in any mode.
                    foreach (BELLATORMode jItem in mySelectedModes)
                    {
                        List<IPropertyValue> propArrayList = new List<IPropertyValue>();

                        if (myProp.GetPropertyType() == "1")
                        {
                            propArrayList = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(myProp.GetID());
                        }
                        else
                        {
                            if (bellatorPIP.LookupQualifierID != null && bellatorPIP.LookupQualifierID.Trim() != "")
                                propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(bellatorPIP.GroupPropertyID, bellatorPIP.LookupQualifierID);
                            else
                                propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesinArrayFromGroupPropID(bellatorPIP.GroupPropertyID);
                        }
                        if (propArrayList != null)
                        {
                            IEnumerator groupEnm = (IEnumerator)propArrayList.GetEnumerator();
                            while (groupEnm.MoveNext())
                            {
                                IPropertyValue q = groupEnm.Current as IPropertyValue;
                                if (q.GetModeID() == jItem.ModeId)
                                {
                                    lf = gphs.MeasureString(q.GetPropertyValue(), myFont);
                                    if (lf.Width > offsetXPropValue)
                                    {
                                        offsetXPropValue = lf.Width;
                                    }
                                }
                            }
                        }
                        else if (myProp.GetName() == "NullValue")
                        {
                            // When no value list comes back and the property is named NullValue,
                            // the single value for the mode is measured. A mode with no value is
                            // skipped.
                            IPropertyValue nullPropVal = myProp.GetPropertyValueForMode(jItem.ModeId) as IPropertyValue;
                            if (nullPropVal == null)
                            {
                                continue;
                            }
                            lf = gphs.MeasureString(nullPropVal.GetPropertyValue(), myFont);
                            if (lf.Width > offsetXPropValue)
                            {
                                offsetXPropValue = lf.Width;
                            }
                        }
                    }

                    // The UOM width uses the unit for the application locale, converted to its
                    // display name, which matches the unit the UOM labels show.
                    string localeUOM = null;
                    if (uomTypeObj != null)
                        localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, uomTypeObj.UOMTypeID);

                    if (localeUOM != null && localeUOM.Trim() != "")
                    {
                        string usableUOM = BELLATORModel.ChildModel.GetUOMNameFromID(localeUOM);

                        lf = gphs.MeasureString(usableUOM, myFont);
                        if (lf.Width > offsetXUOM)
                        {
                            offsetXUOM = lf.Width;
                        }
                    }
                }
            }
        }

        /// <summary>This adds the property name, UOM, mode values to the property grid </summary>
        /// <param name="lrcp">Property</param>
        /// <param name="myModes">Modes ArrayList</param>
        /// <param name="gm">GraphicsManger </param>
        /// <param name="mySymbol">Symbol Pathnode</param>
        private static void AddtoPropertyGrid(BELLATORPlantItemProperty lrcp, ArrayList myModes, GraphicsManager gm, Group mySymbol)
        {
            // A property with no ID that is not the NullValue placeholder clears all bound
            // properties from the symbol and adds nothing. The placeholder itself adds nothing
            // either.
            if (lrcp.ID == null && lrcp.Name != "NullValue")
            {
                GraphicsUtilities.RemoveBoundProperties(mySymbol);
            }
            else
            {
                if (lrcp.Name == "NullValue")
                {
                    return;
                }

                IProperty myProp;
                // A null GroupPropertyID means a site component property; otherwise the group
                // property is looked up by group ID.
                if (lrcp.GroupPropertyID == null)
                {
                    myProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lrcp.ID);
                }
                else
                {
                    myProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(lrcp.GroupPropertyID);
                }
                // The symbol's "PT" container holds the grid entries. The LabelController keeps
                // two tables keyed by LabelLookup: SymbolsCollection maps a key to its grid entry,
                // and SymbolObjectBinding maps it to the symbol.
                PropertyTable pt = GetPropertyTableForsymbol(mySymbol);
                ArrayList Bindings = new ArrayList();
                LabelController labCon = gm.LabelControllerObj;
                BELLATORBindingManager bellatorBM = gm.BELLATORBindingManagerObj;

                int g;

                // Walks the table from the end, so Remove does not shift the entries still to be
                // visited.
                if (flagRemove)
                {
                    g = pt.Properties.Count - 1;
                    for (; g > 0; g--)
                    {
                        PropertySpec pt1 = pt.Properties[g];
                        if (pt1.Category == "Bound Properties")
                        {
                            pt.Properties.Remove(pt1);
                        }
                    }
                    flagRemove = false;
                }

                try
                {
                    BELLATORLabel uomLbl = null;

                    // The UOM label is found by the property's SerializedID as its ParentID. When
                    // it is found, grid values are shown in that label's unit.
                    uomLbl = GraphicsUtilities.GetUOMLabelFromParentID(mySymbol, lrcp.SerializedID);

                    // First pass: for each mode, drop this symbol's LabelLookup entries for the
                    // property from both tables, matching them by symbol ID and by the
                    // "property(mode)" name.
                    foreach (object je in myModes)
                    {
                        BELLATORMode mode = (BELLATORMode)je;
                        if (mode != null)
                        {

                            IPropertyValue propValue = null;

                            List<IPropertyValue> propArrayList = new List<IPropertyValue>();

                            if (myProp.GetPropertyType() == "1")
                            {
                                propArrayList = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(myProp.GetID());
                            }
                            else
                            {
                                if (lrcp.LookupQualifierID != null && lrcp.LookupQualifierID.Trim() != "")
                                    propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(lrcp.GroupPropertyID, lrcp.LookupQualifierID);
                                else
                                    propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesinArrayFromGroupPropID(lrcp.GroupPropertyID);
                            }
                            if (propArrayList != null)
                            {
                                IEnumerator groupEnm = (IEnumerator)propArrayList.GetEnumerator();
                                while (groupEnm.MoveNext())
                                {
                                    IPropertyValue q = groupEnm.Current as IPropertyValue;
                                    if (q.GetModeID() == mode.ModeId)
                                    {
                                        propValue = q;
                                    }
                                }
                            }

                            // Matching keys are collected first and removed from
                            // SymbolObjectBinding after the loop, because changing a standard
                            // dictionary while it is being enumerated makes the enumerator throw.
                            foreach (DictionaryEntry bindingEntry in labCon.SymbolObjectBinding)
                            {
                                LabelLookup sh = bindingEntry.Key as LabelLookup;
                                if (sh.SymbolID == mySymbol.GetPropertyContainerByName("ID").ToString()
                                    && sh.PropertyName == myProp.GetName() + "(" + mode.ModeName + ")")
                                {
                                    PropertySpec keyValue = labCon.SymbolsCollection[sh] as PropertySpec;
                                    labCon.SymbolsCollection.Remove(sh);
                                    Bindings.Add(sh);
                                }
                            }

                            for (g = 0; g < Bindings.Count; g++)
                            {
                                labCon.SymbolObjectBinding.Remove(Bindings[g]);
                            }
                            Bindings.Clear();
                        }
                    }

                    // Second pass: build a key per mode, then find the value for that mode and
                    // convert it to the UOM label's unit, or to the property's UI unit when there
                    // is no UOM label.
                    foreach (object je in myModes)
                    {
                        BELLATORMode mode = (BELLATORMode)je;
                        if (mode != null)
                        {

                            LabelLookup lll = new LabelLookup();
                            lll.SymbolID = mySymbol.GetPropertyContainerByName("ID").ToString();
                            lll.PropertyName = myProp.GetName() + "(" + mode.ModeName + ")";

                            IPropertyValue propValue = null;

                            List<IPropertyValue> propArrayList = new List<IPropertyValue>();

                            if (myProp.GetPropertyType() == "1")
                            {
                                propArrayList = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(myProp.GetID());
                            }
                            else
                            {
                                if (lrcp.LookupQualifierID != null && lrcp.LookupQualifierID.Trim() != "")
                                    propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValuesFromGrpPropIdAndLkupQualId(lrcp.GroupPropertyID, lrcp.LookupQualifierID);
                                else
                                    propArrayList = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesinArrayFromGroupPropID(lrcp.GroupPropertyID);
                            }
                            IPropertyValue currObj = null;

                            if (propArrayList != null)
                            {
                                IEnumerator groupEnm = (IEnumerator)propArrayList.GetEnumerator();
                                while (groupEnm.MoveNext())
                                {
                                    IPropertyValue q = groupEnm.Current as IPropertyValue;
                                    if (q.GetModeID() == mode.ModeId)
                                    {
                                        if (uomLbl != null)
                                        {
                                            string sCurrDispUOM = q.GetUOMID();
                                            // Each matching value overwrites lll.PropertyValue and
                                            // currObj, so if several values share the mode, the
                                            // last one wins.
                                            lll.PropertyValue = q.GetPropertyValueForUOM(sCurrDispUOM, uomLbl.ID, q.GetPropertyValue());
                                        }
                                        else
                                        {
                                            string sCurrDispUOM = q.GetUOMID();
                                            lll.PropertyValue = q.GetPropertyValueForUOM(sCurrDispUOM, myProp.GetUIUOMID(), q.GetPropertyValue());
                                        }

                                        currObj = q;
                                    }
                                }
                            }
                            
                            lll.PropertyMode = mode.ModeId;
                            lll.PropertyID = myProp.GetID();

                            propValue = currObj;

                            // A grid entry is added only when its key is not already present. The
                            // entry is named "property(mode)", for example "Flow(Rated)", which
                            // SetBindingForDashBoardControls later splits to recover the mode.
                            if (propValue != null && (!labCon.SymbolsCollection.ContainsKey(lll)))
                            {
                                // With no UOM label the value is listed as it is.
                                int k = -1;
                                if (uomLbl != null)
                                {
                                    string sCurrDispUOM = propValue.GetUOMID();
                                    LRRUOMType currUOM = uomLbl.Tag as LRRUOMType;
                                    // For a non-EVV unit, the converted value is formatted as a
                                    // number when it has no data type. An EVV unit keeps the
                                    // converted text as is and gets an EVVTypeEditor.
                                    if (!currUOM.IsEVV)
                                    {
                                        string localeValue = propValue.GetPropertyValueForUOM(sCurrDispUOM, uomLbl.ID,
                                            propValue.GetPropertyValue());
                                        if (propValue.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        k = pt.Properties.Add(new PropertySpec(lrcp.Name + "(" + mode.ModeName + ")", typeof(string), "Bound Properties",
                                          myProp.GetName(), localeValue, "", typeof(string), lrcp.SerializedID));
                                    }
                                    else
                                    {
                                        string evvValue = propValue.GetPropertyValueForUOM(sCurrDispUOM, uomLbl.ID,
                                            propValue.GetPropertyValue());
                                        k = pt.Properties.Add(new PropertySpec(lrcp.Name + "(" + mode.ModeName + ")", typeof(string), "Bound Properties",
                                          myProp.GetName(), evvValue, typeof(EVVTypeEditor), "", lrcp.SerializedID));
                                    }
                                }
                                else
                                    k = pt.Properties.Add(new PropertySpec(lrcp.Name + "(" + mode.ModeName + ")", typeof(string), "Bound Properties",
                                      myProp.GetName(), propValue.GetPropertyValue(), "", typeof(string), lrcp.SerializedID));

                                // The entry is read-only exactly when the value reports that it is
                                // not editable.
                                Attribute[] lstAttr = new Attribute[1];
                                ReadOnlyAttribute ro = new ReadOnlyAttribute(!propValue.GetEditableState());
                                lstAttr[0] = ro;
                                pt.Properties[k].AttributesNew = lstAttr;

                                PropertySpec pp = pt.Properties[k];
                                labCon.SymbolsCollection.Add(lll, pp);
                                // The graphics manager's PropertyValueChanged handler is
                                // subscribed to the value once for each new grid entry.
                                propValue.PropertyValueChanged += new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gm.PropertyValueChanged);
                            }

                            // The key is added to SymbolObjectBinding even when no value was found
                            // for the mode or the grid entry already existed.
                            labCon.SymbolObjectBinding.Add(lll, mySymbol);
                        }
                    }
                }
                catch (Exception err)
                {
                    // A failure stops the remaining modes for this property, but not the caller's
                    // loop over the other properties.
                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "AddtoPropertyGrid :" + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.NORMAL);
                }
            }
        }

        /// <summary>Initializes the labels on the symbol </summary>
        /// <param name="plProp">BELLATORPlant item property</param>
        /// <param name="count">Label Count</param>
        /// <param name="mySymbol">PathNode</param>
        /// <param name="myModes">Modes ArrayList</param>
        /// <param name="gm">GraphicsManager instance</param>
        static void InitializeLabels(BELLATORPlantItemProperty plProp, int count, PathNode mySymbol, ArrayList myModes, GraphicsManager gm,
            GraphicsManagers.PropertiesMappingMode propertiesMappingMode, CustomCollection selectedProps, GraphicsManagers.UserMode userMode, float offsetXPropName, float offsetXPropValue,
            float offsetXUOM, ref int lblVsbltyIdx)
        {
            // Each of the three value columns pairs a mode with its value. A column whose mode
            // slot is empty keeps null, and its label is blanked.
            BELLATORMode V1Mode = null;
            IPropertyValue V1Value = null;

            BELLATORMode V2Mode = null;
            IPropertyValue V2Value = null;

            BELLATORMode V3Mode = null;
            IPropertyValue V3Value = null;

            bool lblVisible1 = true;
            bool lblVisible3 = true;

            // These hold the numeric values of the three modes for the tolerance check. They stay
            // 0 when a value is missing or the unit is EVV.
            double currV2Value = 0;
            double lowerLimit = 0;
            double upperLimit = 0;

            double currV1Value = 0;
            double currV3Value = 0;

            BELLATORBindingManager bellatorLBBindingManager = gm.BELLATORBindingManagerObj;

            // The cells of a 3x3 grid are visited column by row; each handled cell consumes the
            // label at _labelindex and advances it.
            int numPrimaryRows = 3;
            int numPrimaryColumns = 3;

            IProperty myProp = null;
            LRRUOMType uomTypeObj = null;
            string currDefUOM = null;
            string showDefUOM = null;

            // A property without an ID skips all lookups, which leaves myProp null and the unit,
            // values and limits at their defaults.
            if (plProp.ID != null)
            {
                // A null GroupPropertyID selects the site component property; otherwise the group
                // property is looked up by group ID.
                if (plProp.GroupPropertyID == null && plProp.ID != null)
                {
                    myProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(plProp.ID);
                }
                else if (plProp.GroupPropertyID != null)
                {
                    myProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(plProp.GroupPropertyID);
                }

                // The UOM type is found the same way as in GetOffsetLength.
                if (myProp.GetPropertyType() == "1")
                {
                    if (myProp.GetUOMType() != null)
                    {
                        uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(myProp.GetUOMType());
                    }
                }
                else
                {
                    if (plProp.LookupQualifierID != null && plProp.LookupQualifierID.Trim() != "")
                    {
                        BELLATORLookUpQualifier lookQual = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(plProp.LookupQualifierID);
                        if (lookQual != null)
                            uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lookQual.UOMTypeID);
                    }
                    else
                    {
                        BELLATORPropertyType propType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(myProp.GetPropertyType());
                        if (propType != null)
                            uomTypeObj = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(propType.UOMTypeID);
                    }
                }

                // currDefUOM is the unit of the current model measurement system, and showDefUOM
                // is the unit for the application locale. Values are converted from the first into
                // the UOM label's unit, or into the second when there is no UOM label.
                if (uomTypeObj != null)
                {
                    string currMeasSysId = BELLATORModel.MeasurementSystems.GetCurrentModelUOM().ID;
                    string localeUOM = _app.AppLocaleID;

                    currDefUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(currMeasSysId, uomTypeObj.UOMTypeID);
                    showDefUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(localeUOM, uomTypeObj.UOMTypeID);
                }

                // Modes are matched to columns by ModeTypeID "1", "2" and "3". SetValueObjects
                // also stores each mode's numeric value for the tolerance check.
                foreach (BELLATORMode jItem in myModes)
                {
                    if (jItem != null)
                    {
                        if (jItem.ModeTypeID == "1")
                        {
                            V1Mode = jItem;
                            IPropertyValue satRowObjValue = SetValueObjects(jItem, ref currV1Value, uomTypeObj, myProp, plProp);
                            V1Value = satRowObjValue;
                        }
                        else if (jItem.ModeTypeID == "2")
                        {
                            V2Mode = jItem;
                            IPropertyValue satRowObjValue = SetValueObjects(jItem, ref currV2Value, uomTypeObj, myProp, plProp);
                            V2Value = satRowObjValue;
                        }
                        else if (jItem.ModeTypeID == "3")
                        {
                            V3Mode = jItem;
                            IPropertyValue satRowObjValue = SetValueObjects(jItem, ref currV3Value, uomTypeObj, myProp, plProp);
                            V3Value = satRowObjValue;
                        }
                    }
                }
                // The tolerance is a fraction of the mode 2 value. Example: V2 = 100 with
                // tolerance 0.05 gives limits 95 and 105.
                if (uomTypeObj != null && uomTypeObj.Tolerance != null && !uomTypeObj.IsEVV)
                {
                    //Tolerance Percentage
                    double dOffset = (double)SymExcelConverter.Convert(typeof(String), uomTypeObj.Tolerance, typeof(double));
                    lowerLimit = currV2Value - ((currV2Value * dOffset));
                    upperLimit = currV2Value + ((currV2Value * dOffset));
                }


                // With ShowLabels off, the V1 and V3 labels show only when their value is at or
                // outside the limits and V2 is non-zero. Example with limits 95 and 105: V1 = 103
                // is hidden, while V1 = 110 or 95 is shown. With ShowLabels on, or with an EVV or
                // missing unit, both stay visible.
                if (!_bellatorOptionsObj.ShowLabels)
                {
                    if (uomTypeObj != null && !uomTypeObj.IsEVV)
                    {
                        if ((currV1Value >= upperLimit || currV1Value <= lowerLimit) && currV2Value != 0)
                        {
                            lblVisible1 = true;
                        }
                        else
                        {
                            lblVisible1 = false;
                        }
                        if ((currV3Value >= upperLimit || currV3Value <= lowerLimit) && currV2Value != 0)
                        {
                            lblVisible3 = true;
                        }
                        else
                        {
                            lblVisible3 = false;
                        }
                    }
                }
            }

            // A NullValue placeholder, or a property hidden from a user who is not an IMPLEMENTOR,
            // blanks (Labels.Count - 2) / 4 labels from the cursor, for example 7 labels on a
            // 30-label symbol, and gives back its visibility slot.
            if (plProp.Name == "NullValue" || (!plProp.IsExposed && userMode != GraphicsManagers.UserMode.IMPLEMENTOR) )
            {
                for (int x = 0; x < ((mySymbol.Labels.Count - 2) / 4); x++)
                {
                    BELLATORLabel lring = mySymbol.Labels[_labelindex] as BELLATORLabel;
                    lring.Text = "";
                    lring.ParentID = "";
                    lring.BackgroundStyle.Color = Color.Transparent;
                    _labelindex++;
                }
                lblVsbltyIdx = lblVsbltyIdx - 1;
            }
            else
            {
                BELLATORLabel uomLbl = null;
                // In OPEN and NONE modes, the UOM label already on the symbol is kept when its ID
                // is one of the units of this property's UOM type. Otherwise it is reset to the
                // locale unit and named in the "UOM(unit)-property" form.
                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN || propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NONE)
                {
                    // uomLbl is used here before any null check.
                    uomLbl = GraphicsUtilities.GetUOMLabel(mySymbol.Labels[_labelindex] as BELLATORLabel);
                    LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeObj == null ? null : uomTypeObj.UOMTypeID);
                    bool addUOMLbl = true;
                    foreach(LRRUOM uom in uoms)
                    {
                        if(uomLbl.ID == uom.ID)
                        {
                            addUOMLbl =false;
                            break;
                        }
                    }

                    if (uomLbl != null && addUOMLbl)
                    {
                        string usableUOM = GraphicsUtilities.GetUomName(showDefUOM);
                        uomLbl.Text = usableUOM;
                        uomLbl.Name = "UOM(" + usableUOM + ")-" + myProp.GetName();
                        uomLbl.ParentID = plProp.SerializedID;
                        uomLbl.ID = showDefUOM;
                        uomLbl.IsUOM = true;
                    }
                }


                // Cell order for each property is: 01 V1 value, 02 extra label, 10 property name,
                // 11 V2 value, 12 UOM, 21 V3 value, 22 extra label. Cells 00 and 20 use no label,
                // so each property consumes seven labels from the cursor.
                for (int i = 0; i < numPrimaryColumns; i++)
                {
                    for (int j = 0; j < numPrimaryRows; j++)
                    {
                        // The key joins the column and row digits; for example, i = 1 and j = 2
                        // give "12".
                        switch (i.ToString(SymConverter.Culture) + j.ToString(SymConverter.Culture))
                        {
                            case "00":
                                continue;
                            case "01":
                                //Mode V1
                                BELLATORLabel valLbl01 = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                valLbl01.Visible = true;
                                // OffsetY is saved before any change, so OPEN mode can put the
                                // label back at its stored vertical position.
                                float labOffsetY = valLbl01.OffsetY;
                                _labelindex++;
                                if (V1Value != null)
                                {
                                    // Bindings to the label's previous value are removed before
                                    // the new value is bound, so one label never follows two
                                    // values.
                                    if (valLbl01.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(valLbl01.Tag, "PropertyValue", valLbl01, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(valLbl01.Tag, "ErrCode", valLbl01, true);
                                    }
                                    // PropertyValue drives the label's text and ErrCode its color
                                    // code. The text set just after this shows the value converted
                                    // for display.
                                    bellatorLBBindingManager.AddBinding(V1Value, "PropertyValue", valLbl01, "Text");
                                    bellatorLBBindingManager.AddBinding(V1Value, "ErrCode", valLbl01, "LabelColorCode");
                                    if (uomLbl != null)
                                    {
                                        // Conversion goes from the model unit to the UOM label's
                                        // unit when there is one, and otherwise to the locale
                                        // unit. A value with no data type is also run through
                                        // number formatting.
                                        string localeValue = V1Value.GetPropertyValueForUOM(currDefUOM, uomLbl.ID,
                                      V1Value.GetPropertyValue());
                                        if (V1Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        valLbl01.Text = localeValue;
                                    }
                                    else
                                    {
                                        string localeValue = V1Value.GetPropertyValueForUOM(currDefUOM, showDefUOM,
                                      V1Value.GetPropertyValue());
                                        if (V1Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        valLbl01.Text = localeValue;
                                    }
                                    valLbl01.ID = V1Value.GetID();
                                    valLbl01.Tag = V1Value;
                                    // IsCompare1 marks this as the V1 column. V3 uses IsCompare2,
                                    // and V2 uses IsRefrence, the value the tolerance limits are
                                    // built on.
                                    valLbl01.IsCompare1 = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        valLbl01.OffsetX = offsetXPropValue + offsetXUOM - (offsetXPropValue) / 2;
                                        valLbl01.OffsetX = -offsetXPropValue;
                                    }
                                    ((DiagramLabel)valLbl01).BackgroundStyle.Color =
                                        V1Value.GetBackColor();
                                    ((DiagramLabel)valLbl01).BackgroundStyle.Color =
                                        V1Value.GetForeColor();
                                    GraphicsUtilities.SetColor(valLbl01, V1Value);
                                    valLbl01.Name = plProp.Name + "(" + V1Mode.ModeName + ")";
                                    // Visibility comes from the tolerance check above.
                                    valLbl01.Visible = lblVisible1;
                                }
                                else
                                {
                                    // With no value for this column, the label is emptied and
                                    // unlinked, so no stale ID or value remains on it.
                                    valLbl01.Text = "";
                                    valLbl01.ID = "";
                                    valLbl01.Tag = null;
                                }
                                valLbl01.HorizontalAlignment = StringAlignment.Far;
                                valLbl01.ParentID = plProp.SerializedID;
                                InitLabelLookFeel(valLbl01);
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    valLbl01.OffsetY = labOffsetY;
                                }
                                continue;
                            case "02":
                                BELLATORLabel lbl02;
                                // An extra label is inserted only while the symbol has fewer than
                                // 22 + 2 × selected labels, for example fewer than 28 with three
                                // selected properties; otherwise the existing label at the cursor
                                // is reused. Inserting at the cursor shifts every later label by
                                // one.
                                if (mySymbol.Labels.Count < (22 + selectedProps.Count * 2))
                                {
                                    lbl02 = new BELLATORLabel();
                                    lbl02.Anchor = Position.TopLeft;
                                    mySymbol.Labels.Insert(_labelindex, lbl02);
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        lbl02.OffsetX = offsetXUOM - (offsetXUOM) / 2;
                                    }
                                    lbl02.HorizontalAlignment = StringAlignment.Center;
                                    lbl02.VerticalAlignment = StringAlignment.Far;
                                    lbl02.OffsetX = 10;
                                    lbl02.OffsetY = 10;
                                }
                                else
                                {
                                    lbl02 = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                }
                                labOffsetY = lbl02.OffsetY;
                                lbl02.ParentID = plProp.SerializedID;
                                _labelindex++;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    lbl02.OffsetY = labOffsetY;
                                }
                                continue;

                            case "10":
                                //Property name
                                BELLATORLabel modeLbl0 = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                labOffsetY = modeLbl0.OffsetY;
                                _labelindex++;
                                // In OPEN mode, a name label whose ParentID already matches the
                                // property's SerializedID keeps its placement. A label taken over
                                // from another row gets its text, X offset and visibility reset.
                                // REMAP only refreshes visibility; for example, the second visible
                                // row reads slot 3.
                                bool isLableVisible = false;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    if ((modeLbl0.ParentID == plProp.SerializedID))
                                    {
                                        isLableVisible = true;
                                    }
                                }
                                else
                                {
                                    isLableVisible = true;
                                }

                                if (!isLableVisible)
                                {
                                    modeLbl0.Text = plProp.Name;
                                    InitLabelLookFeel(modeLbl0);
                                    modeLbl0.OffsetX = offsetXPropName + offsetXPropValue + offsetXUOM - (offsetXPropName) / 2;
                                    modeLbl0.OffsetX = -offsetXPropName;
                                    modeLbl0.Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx) * 2 + 1];
                                }
                                else if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.REMAP)
                                {
                                    modeLbl0.Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx) * 2 + 1];
                                }
                                // The name label is the row's parent label. Other labels find it
                                // through ParentID, and its Tag holds the property that the
                                // override code reads.
                                modeLbl0.Text = plProp.Name;
                                modeLbl0.ParentID = plProp.SerializedID;
                                modeLbl0.ID = myProp.GetID();
                                modeLbl0.IsParent = true;
                                modeLbl0.Tag = myProp;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    modeLbl0.OffsetY = labOffsetY;
                                }
                                continue;
                            case "11":
                                //Mode V2
                                BELLATORLabel cBen = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                labOffsetY = cBen.OffsetY;
                                // The V2 label is always made visible; the tolerance check governs
                                // only V1 and V3.
                                cBen.Visible = true;
                                _labelindex++;
                                if (V2Value != null)
                                {
                                    if (cBen.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(cBen.Tag, "PropertyValue", cBen, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(cBen.Tag, "ErrCode", cBen, true);
                                    }
                                    bellatorLBBindingManager.AddBinding(V2Value, "PropertyValue", cBen, "Text");
                                    bellatorLBBindingManager.AddBinding(V2Value, "ErrCode", cBen, "LabelColorCode");
                                    if (uomLbl != null)
                                    {
                                        string localeValue = V2Value.GetPropertyValueForUOM(currDefUOM, uomLbl.ID,
                                         V2Value.GetPropertyValue());
                                        if (V2Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        cBen.Text = localeValue;
                                    }
                                    else
                                    {
                                        string localeValue = V2Value.GetPropertyValueForUOM(currDefUOM, showDefUOM,
                                          V2Value.GetPropertyValue());
                                        if (V2Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        cBen.Text = localeValue;
                                    }
                                    cBen.ID = V2Value.GetID();
                                    cBen.Tag = V2Value;
                                    cBen.IsRefrence = true;
                                    ((DiagramLabel)cBen).BackgroundStyle.Color = V2Value.GetBackColor();
                                    ((DiagramLabel)cBen).BackgroundStyle.Color = V2Value.GetForeColor();
                                    GraphicsUtilities.SetColor(cBen, V2Value);
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        cBen.OffsetX = offsetXPropValue + offsetXUOM - (offsetXPropValue) / 2;
                                        cBen.OffsetX = -offsetXPropValue;
                                    }

                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                    {
                                        cBen.OffsetY = labOffsetY;
                                    }
                                    cBen.Name = plProp.Name + "(" + V2Mode.ModeName + ")";
                                }
                                else
                                {
                                    cBen.Text = "";
                                    cBen.ID = "";
                                    cBen.Tag = null;
                                }
                                cBen.ParentID = plProp.SerializedID;
                                InitLabelLookFeel(cBen);
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    cBen.OffsetY = labOffsetY;
                                }
                                continue;
                            case "12":
                                //UOM Position
                                BELLATORLabel uomLbl10 = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                labOffsetY = uomLbl10.OffsetY;
                                _labelindex++;
                                // In OPEN mode, a UOM label with a non-empty ID keeps its unit and
                                // gets only the UOM type and its saved vertical position. A label
                                // with a null or empty ID, and every UOM label outside OPEN mode,
                                // is rewritten with the locale unit, except in NONE mode, where it
                                // is left as it is.
                                bool isTrue1 = false;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN && (uomLbl10.ID != ""))
                                {
                                    isTrue1 = uomLbl10.ID == null;
                                }
                                else
                                {
                                    isTrue1 = true;
                                }
                                if (!isTrue1)
                                {
                                    uomLbl10.Tag = uomTypeObj;
                                    uomLbl10.OffsetY = labOffsetY;
                                }
                                else if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NONE)
                                {
                                    // The continue takes NONE mode past the visibility step below;
                                    // _labelindex has already moved on.
                                    continue;
                                }
                                else
                                {
                                    string usableUOM = GraphicsUtilities.GetUomName(showDefUOM);
                                    uomLbl10.Text = usableUOM;
                                    uomLbl10.Name = "UOM(" + usableUOM + ")-" + myProp.GetName();
                                    uomLbl10.ParentID = plProp.SerializedID;
                                    uomLbl10.ID = showDefUOM;
                                    uomLbl10.IsUOM = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        uomLbl10.OffsetX = offsetXUOM - (offsetXUOM) / 2;
                                        uomLbl10.OffsetX = -offsetXUOM;
                                    }
                                    uomLbl10.Tag = uomTypeObj;

                                    InitLabelLookFeel(uomLbl10);

                                }
                                // UOM visibility uses the slot after the name label's. Row 0 uses
                                // slot 1 for the name and slot 2 for the UOM; row 1 uses slots 3
                                // and 4.
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN || propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.REMAP)
                                {
                                    uomLbl10.Visible = _app.GetOptions().GraphicsLblsVisibility[(lblVsbltyIdx) * 2 + 2];
                                }

                                continue;

                            case "21":
                                //Mode V3
                                BELLATORLabel ctrckBen = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                ctrckBen.Visible = true;
                                labOffsetY = ctrckBen.OffsetY;
                                _labelindex++;
                                if (V3Value != null)
                                {
                                    if (ctrckBen.Tag != null)
                                    {
                                        gm.BELLATORBindingManagerObj.RemoveBinding(ctrckBen.Tag, "PropertyValue", ctrckBen, true);
                                        gm.BELLATORBindingManagerObj.RemoveBinding(ctrckBen.Tag, "ErrCode", ctrckBen, true);
                                    }
                                    bellatorLBBindingManager.AddBinding(V3Value, "PropertyValue", ctrckBen, "Text");
                                    bellatorLBBindingManager.AddBinding(V3Value, "ErrCode", ctrckBen, "LabelColorCode");
                                    if (uomLbl != null)
                                    {
                                        string localeValue = V3Value.GetPropertyValueForUOM(currDefUOM, uomLbl.ID,
                                        V3Value.GetPropertyValue());
                                        if (V3Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        ctrckBen.Text = localeValue;
                                    }
                                    else
                                    {
                                        string localeValue = V3Value.GetPropertyValueForUOM(currDefUOM, showDefUOM,
                                          V3Value.GetPropertyValue());
                                        if (V3Value.GetDataType() == null)
                                            localeValue = GridUtilities.Utilities.FormatNumber(localeValue, _app);
                                        ctrckBen.Text = localeValue;
                                    }
                                    ctrckBen.ID = V3Value.GetID();
                                    ctrckBen.IsCompare2 = true;
                                    if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.NORMAL)
                                    {
                                        ctrckBen.OffsetX = offsetXPropValue + offsetXUOM - (offsetXPropValue) / 2;
                                        ctrckBen.OffsetX = -offsetXPropValue;
                                    }
                                    ctrckBen.Tag = V3Value;
                                    ((DiagramLabel)ctrckBen).BackgroundStyle.Color = V3Value.GetBackColor();
                                    ((DiagramLabel)ctrckBen).BackgroundStyle.Color = V3Value.GetForeColor();
                                    GraphicsUtilities.SetColor(ctrckBen, V3Value);
                                    ctrckBen.Name = plProp.Name + "(" + V3Mode.ModeName + ")";
                                    ((DiagramLabel)ctrckBen).Visible = lblVisible3;
                                }
                                else
                                {
                                    ctrckBen.Text = "";
                                    ctrckBen.ID = "";
                                    ctrckBen.Tag = null;
                                }
                                ctrckBen.ParentID = plProp.SerializedID;
                                InitLabelLookFeel(ctrckBen);
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    ctrckBen.OffsetY = labOffsetY;
                                }
                                continue;

                            case "22":
                                // Follows the same insertion rule as cell 02, with the same
                                // alignment and offsets.
                                if (mySymbol.Labels.Count < (22 + selectedProps.Count * 2))
                                {
                                    ctrckBen = new BELLATORLabel();
                                    ctrckBen.Anchor = Position.TopLeft;
                                    mySymbol.Labels.Insert(_labelindex, ctrckBen);
                                    ctrckBen.HorizontalAlignment = StringAlignment.Center;
                                    ctrckBen.VerticalAlignment = StringAlignment.Far;
                                    ctrckBen.OffsetX = 10;
                                    ctrckBen.OffsetY = 10;
                                }
                                else
                                {
                                    ctrckBen = mySymbol.Labels[_labelindex] as BELLATORLabel;
                                }
                                labOffsetY = ctrckBen.OffsetY;
                                _labelindex++;
                                if (propertiesMappingMode == GraphicsManagers.PropertiesMappingMode.OPEN)
                                {
                                    ctrckBen.OffsetY = labOffsetY;
                                }
                                continue;
                        }
                    }
                }
            }
        }

        /// <summary> This method collects all the SiteComponentProperty ids that the user has selected in the Site Component Properties selection window.</summary>
        /// <param name="pt">The property table, which is obtained from the symbol on which user right clicked.</param>
        /// <param name="smbl">The symbol on which the user right clicked.</param>
        public static CustomCollection GetSelectedSiteComponentProperties(PropertyTable pt, Group smbl)
        {
            // htCheck records each ObjectRef already turned into a selected property, across all
            // entries of the outer loop, so each bound property is added only once.
            Hashtable htCheck = new Hashtable();
            BELLATORPlantItemProperties selectedProps = new BELLATORPlantItemProperties();
            try
            {
                // ArryIndexedProps lists the symbol's label rows. A "Null" entry becomes a
                // NullValue placeholder at its position. The first other entry scans the whole
                // property table and adds every bound property, and later entries add only what
                // htCheck has not seen. Example: [Null, a, b] gives the placeholder followed by
                // all bound properties.
                ArrayList oriNamesArry = smbl.GetPropertyContainerByName("ArryIndexedProps") as ArrayList;
                for (int x = 0; x < oriNamesArry.Count; x++)
                {
                    if (oriNamesArry[x].ToString() == "Null")
                    {
                        BELLATORPlantItemProperty plProp = new BELLATORPlantItemProperty();
                        plProp.Name = "NullValue";
                        selectedProps.Add(plProp);
                    }
                    else
                    {
                        PropertyTable pgp = pt;
                        ArrayList groupProperties = new ArrayList();
                        PropertyBag.PropertySpecCollection pbc = pt.Properties;

                        foreach (PropertySpec ps in pbc)
                        {
                            if (ps.ObjectRef != null && htCheck.ContainsKey(ps.ObjectRef.ToString()))
                            {
                            }
                            else
                            {
                                // The PlantItem entry's site item is renamed to show the component
                                // name, plant level and equipment tag. Example: name C1, level L2
                                // and tag T9 give "C1[L2 ][T9]"; with no level, the result is "C1[
                                // Level not defined ][T9]".
                                if (ps.Name == "PlantItem")
                                {
                                    //Adding station level Data
                                    if (ps.ObjectRef != null && ps.ObjectRef.GetType().GetProperty("PlantItem") != null)
                                    {
                                        SiteItem plantObj = ps.ObjectRef.GetType().GetProperty("PlantItem").GetValue(ps.ObjectRef, null) as SiteItem;
                                        BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(plantObj.ID);
                                        if (siteComp != null)
                                        {
                                            string stationLevel = BELLATORModel.ChildModel.GetPlantLevelName(siteComp.PlantUnit);
                                            string lsName = siteComp.Name;
                                            if (stationLevel != null && stationLevel.Trim() != "")
                                                lsName = lsName + "[" + stationLevel + " ]";
                                            else
                                                lsName += "[ Level not defined ]";
                                            lsName = lsName + "[" + siteComp.EquipmentTag + "]";
                                            plantObj.Name = lsName;
                                        }
                                    }
                                }
                                // A "Bound Properties" entry is first tried as a site component
                                // property ID. If that fails, its ObjectRef is read as a
                                // "lookup|group" pair.
                                if (ps.Category == "Bound Properties")
                                {
                                    BELLATORSiteComponentProperty lapd = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(ps.ObjectRef.ToString());
                                    // Contains is given the site component property itself, while
                                    // the list holds new BELLATORPlantItemProperty objects.
                                    if (lapd != null && !selectedProps.Contains(lapd))
                                    {
                                        BELLATORMasterProperty mspProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lapd.PropertyID);
                                        // Both branches build the same entry and differ only in
                                        // IsExposed, which follows the master property's flag.
                                        // SerializedID is the property ID here, and the label code
                                        // later matches it against ParentID.
                                        if (mspProp.IsExposed)
                                        {
                                            BELLATORPlantItemProperty plantLabelProp = new BELLATORPlantItemProperty();
                                            plantLabelProp.ID = lapd.ID;
                                            plantLabelProp.PropertyID = lapd.ID;
                                            plantLabelProp.Name = lapd.Name;
                                            plantLabelProp.Description = lapd.Description;
                                            plantLabelProp.SerializedID = lapd.ID;
                                            selectedProps.Add(plantLabelProp);
                                            plantLabelProp.IsExposed = true;
                                            // Recording the ObjectRef keeps later passes of the
                                            // outer loop from adding this property again.
                                            htCheck.Add(ps.ObjectRef.ToString(), plantLabelProp);
                                            plantLabelProp = null;
                                        }
                                        else
                                        {
                                            BELLATORPlantItemProperty plantLabelProp = new BELLATORPlantItemProperty();
                                            plantLabelProp.ID = lapd.ID;
                                            plantLabelProp.PropertyID = lapd.ID;
                                            plantLabelProp.SerializedID = lapd.ID;
                                            plantLabelProp.Name = lapd.Name;
                                            plantLabelProp.Description = lapd.Description;
                                            plantLabelProp.IsExposed = false;
                                            selectedProps.Add(plantLabelProp);
                                            htCheck.Add(ps.ObjectRef.ToString(), plantLabelProp);
                                            plantLabelProp = null;
                                        }
                                    }
                                    else
                                    {
                                        string grpProp = "";
                                        string lkUpProp = "";
                                        string actualProp = "";

                                        // For "A|B", the lookup qualifier ID is A and the group
                                        // property ID is B. An ObjectRef without '|' that is not
                                        // blank is set aside for removal from the table, and the
                                        // loop moves on.
                                        if (ps.ObjectRef.ToString().IndexOf('|') != -1)
                                        {
                                            //has both Looku Up and grp prop ids
                                            string[] arrIds = ps.ObjectRef.ToString().Split("|".ToCharArray());
                                            lkUpProp = arrIds[0];
                                            grpProp = arrIds[1];
                                        }
                                        else
                                        {
                                            if (ps.ObjectRef.ToString().Trim() != "")
                                            {
                                                groupProperties.Add(ps);
                                            }
                                            continue;
                                        }
                                        BELLATORSiteComponentGroupProperty scgp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(grpProp);
                                        // A pair whose group property is unknown is also set aside
                                        // for removal.
                                        if (scgp != null)
                                        {
                                            actualProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(grpProp).MasterPropID;
                                            if (BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(actualProp).IsExposed)
                                            {
                                                BELLATORPlantItemProperty plantLabelProp = new BELLATORPlantItemProperty();
                                                string propertyName1 = "";
                                                string qualName1 = "";
                                                string attName1 = "";
                                                string qualValName1 = "";

                                                plantLabelProp.ID = grpProp;        //groupproperty Id
                                                plantLabelProp.GroupPropertyID = grpProp;
                                                plantLabelProp.LookupQualifierID = lkUpProp;
                                                plantLabelProp.PropertyID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(grpProp).SiteComponentPropID;
                                                plantLabelProp.IsExposed = true;
                                                propertyName1 = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(plantLabelProp.PropertyID).Name;

                                                attName1 = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(plantLabelProp.GroupPropertyID).AttributeName;
                                                // A non-blank lookup ID names the entry "property /
                                                // attribute / qualifier [ Grouped ]"; a blank one
                                                // names it "property / attribute [ Data Array ]".
                                                if (lkUpProp != null && lkUpProp.Trim() != "")
                                                {
                                                    qualName1 = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(plantLabelProp.LookupQualifierID).QualifierID;
                                                    qualValName1 = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualName1).Name;
                                                    plantLabelProp.Name = propertyName1 + " / " + attName1 + " / " + qualValName1 + " [ Grouped ]";
                                                }
                                                else
                                                {
                                                    plantLabelProp.Name = propertyName1 + " / " + attName1 + " [ Data Array ]";
                                                }
                                                // SerializedID rebuilds the "lookup|group" form, so
                                                // it equals the ObjectRef that was split above.
                                                plantLabelProp.SerializedID = plantLabelProp.LookupQualifierID + "|" + plantLabelProp.GroupPropertyID;
                                                selectedProps.Add(plantLabelProp);
                                                htCheck.Add(ps.ObjectRef.ToString(), plantLabelProp);
                                                plantLabelProp = null;
                                            }
                                            else
                                            {
                                                BELLATORPlantItemProperty plantLabelProp = new BELLATORPlantItemProperty();
                                                string propertyName1 = "";
                                                string qualName1 = "";
                                                string attName1 = "";
                                                string qualValName1 = "";

                                                plantLabelProp.ID = grpProp;        //groupproperty Id
                                                plantLabelProp.GroupPropertyID = grpProp;
                                                plantLabelProp.LookupQualifierID = lkUpProp;
                                                plantLabelProp.PropertyID = scgp.SiteComponentPropID;
                                                plantLabelProp.IsExposed = false;
                                                propertyName1 = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(plantLabelProp.PropertyID).Name;

                                                attName1 = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(plantLabelProp.GroupPropertyID).AttributeName;
                                                // As in the exposed branch, a blank lookup ID is
                                                // a Data Array.
                                                if (lkUpProp == null || lkUpProp.Trim() == "")
                                                {
                                                    plantLabelProp.Name = propertyName1 + " / " + attName1 + " [ Data Array ]";
                                                }
                                                else
                                                {
                                                    qualName1 = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(plantLabelProp.LookupQualifierID).QualifierID;
                                                    qualValName1 = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualName1).Name;
                                                    plantLabelProp.Name = propertyName1 + " / " + attName1 + " / " + qualValName1 + " [ Grouped ]";
                                                }
                                                plantLabelProp.SerializedID = plantLabelProp.LookupQualifierID + "|" + plantLabelProp.GroupPropertyID;
                                                selectedProps.Add(plantLabelProp);
                                                htCheck.Add(ps.ObjectRef.ToString(), plantLabelProp);
                                                plantLabelProp = null;
                                            }
                                        }
                                        else
                                        {
                                            groupProperties.Add(ps);
                                        }
                                    }
                                }
                            }
                        }

                        // Entries set aside are dropped here. Every label whose ParentID equals an
                        // entry's ObjectRef is blanked and unlinked, and then the entry is removed
                        // from the table. This runs after the scan, so the table is not changed
                        // while it is being enumerated.
                        foreach (PropertySpec ps in groupProperties)
                        {
                            foreach (BELLATORLabel bellatorLabel in smbl.Labels)
                            {
                                if (bellatorLabel.ParentID == ps.ObjectRef.ToString())
                                {
                                    bellatorLabel.Text = "";
                                    bellatorLabel.ID = "";
                                    bellatorLabel.Tag = null;
                                }
                            }
                            pt.Properties.Remove(ps);
                        }

                    }
                }
                // Both on success and on any exception, the method returns whatever it has
                // collected, so a failure gives a partial list rather than null.
                return selectedProps;
            }
            catch (Exception err)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(GraphicsSiteComponentUtilities), "GetSelectedSiteComponentProperties :" + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.NORMAL);
                return selectedProps;
            }
        }

        /// <summary>  This method sets the value by getting values corresponding to the unit of measurement type and mode selected. </summary>
        /// <param name="mode">The Mode</param>
        /// <param name="currentCompareValue">The current numeric value for the mode</param>
        /// <param name="uomTypeObj">UOMType</param>
        /// <param name="myProp">The property for which the values are retrieved</param>
        private static IPropertyValue SetValueObjects(BELLATORMode mode, ref double currentCompareValue, LRRUOMType uomTypeObj, IProperty myProp, BELLATORPlantItemProperty plProp)
        {
            IPropertyValue Value = null;

            // Property type "1" reads the site component value for the mode. Other types read the
            // group value: by lookup qualifier when one is given, and otherwise by group property
            // alone.
            if (myProp.GetPropertyType() == "1")
            {
                Value =
                    BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(myProp.GetID(), mode.ModeId);
            }
            else
            {
                if (plProp.LookupQualifierID != null && plProp.LookupQualifierID.Trim() != "")
                {
                    Value = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(plProp.GroupPropertyID, plProp.LookupQualifierID, mode.ModeId);
                }
                else
                {
                    Value = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValueFromGroupPropIDandModeID(plProp.GroupPropertyID, mode.ModeId);
                }
            }
            // The numeric value is updated only for a found value with a non-EVV unit; otherwise
            // the caller's value, 0 at the start, is left as it is.
            if (Value != null)
            {
                if (uomTypeObj != null && !uomTypeObj.IsEVV)
                    currentCompareValue = (double)SymExcelConverter.Convert(typeof(String), Value.GetPropertyValue(), typeof(double));
            }
            return Value;
        }

        /// <summary> This method gets the PropertyTable corresponding to a symbol. </summary>
        /// <param name="symbol"> The symbol whose property table is required.</param>
        /// <returns> The property table of the symbol.</returns>
        static PropertyTable GetPropertyTableForsymbol(Group symbol)
        {
            // The table is stored in the symbol's "PT" property container. The as-cast gives null
            // when that container holds anything else.
            return symbol.GetPropertyContainerByName("PT") as PropertyTable;
        }

        /// <summary>  This method gets the Site Component corresponding to a symbol.</summary>
        /// <param name="symbol"> The symbol whose site component is required.</param>
        /// <returns> The site compoentent corresponding to the symbol.</returns>
        static BELLATORSiteComponent GetSiteComponentForSymbol(Group symbol)
        {
            // Maps the symbol to its site item ID, then to the site component with that ID.
            string mySip = GraphicsUtilities.GetSiteItemIdForSymbol(symbol);

            BELLATORSiteComponents sComps = BELLATORModel.SiteComponentsObj;
            return sComps.GetSiteComponentByID(mySip);
        }

        /// <summary> This method provides the font, color and size of the label text.</summary>
        /// <param name="lbl"> The label for whcih the properties are to be set.</param>
        static void InitLabelLookFeel(DiagramLabel lbl)
        {
        }

        /// <summary> This method overrides a given value for a site component or or group property. </summary>
        /// <param name="lbl"> The label containing the value which is to be overridden.</param>
        /// <param name="oldValue"> The current value.</param>
        public static void SetOverRideValue(BELLATORLabel lbl, string oldValue)
        {
            // The parent label's Tag decides the path: property type "1" goes to the site
            // component override, and any other type to the group override. With no parent label,
            // or a Tag that is not an IProperty, nothing changes.
            BELLATORLabel propLabl = GraphicsUtilities.GetParentLabel(lbl);
            IProperty ip = null;
            if (propLabl != null)
            {
                ip = propLabl.Tag as IProperty;
            }
            if (ip != null)
            {
                if (ip.GetPropertyType() == "1")
                {
                    SetSiteCompPropOveride(lbl, oldValue);
                }
                else
                {
                    SetGroupPropOverride(lbl, oldValue);
                }
            }
        }

        /// <summary>Sets the value for CTDs or any other custom control</summary>
        /// <param name="objControl">Real Control used</param>
        /// <param name="oldValue">The old value used for undo</param>
        public static void SetOverRideValue(Control objControl, string oldValue)
        {
            IProperty ip = null;
            // The BindingInfo that SetBindingForDashBoardControls put in the control's Tag decides
            // the path through its SourceObjectName. SourceObjectID names a group qualifier value
            // in one case and a site component property value in the other.
            DashBoard.BindingInfo bindInfo = objControl.Tag as DashBoard.BindingInfo;

            if (bindInfo.SourceObjectName == "BELLATORSiteGroupPropertyQualifierValueID")
            {
                //groupPropValue
                BELLATORSiteGroupPropertyQualifierValue groupValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(bindInfo.SourceObjectID);
                BELLATORSiteComponentProperty lscSource = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(groupValue.SiteComponentPropID);

                SetSiteCompPropOveride(groupValue, lscSource, oldValue);

            }
            else
            {
                BELLATORSiteComponentPropertyValue siteComp = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(bindInfo.SourceObjectID);
                BELLATORSiteComponentProperty lscSource = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(siteComp.SiteComponentPropertyID);

                SetSiteCompPropOveride(siteComp, lscSource, oldValue);
            }
        }

        /// <summary>Method that sets the overrides</summary>
        /// <param name="lscpv">BELLATORSiteComponentPropertyValue that corresponds to the lable clicked on</param>
        /// <param name="lscp">BELLATORSiteComponentProperty that corresponds to the lable clicked on</param>
        /// <param name="oldValue">The old value used for undo-redo</param>
        private static void SetSiteCompPropOveride(BELLATORSiteComponentPropertyValue lscpv , BELLATORSiteComponentProperty lscp,string oldValue)
        {
             // The new text is applied only when the value supports overrides and the text differs
             // from the current value. Toggling the override state from that text decides what
             // happens to bindings: in mode "1" they are swapped, and in other modes cascaded
             // bindings are removed. In both cases the override value is reset from the actual
             // value before the new text is written.
             IProperty ip = lscp ;
            IPropertyValue iPropValue = lscpv ;

            // The override record is written in the locale unit for the property's UOM type,
            // unless an existing record already names a unit.
            string modeID = iPropValue.GetModeID();
            string propUOMTypeID = ip.GetUOMType();
            // Get the new UOM for the Mode corresponding to the BELLATORSiteComponentPropertyValue
            string sNewUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, propUOMTypeID);

            string sOldUOM = "";
            string sOldValue = "";
            sOldValue = oldValue;

            if (iPropValue.SupportsOverride())
            {
                if (iPropValue.GetPropertyValue() != sOldValue)
                {
                    bool oldOverRideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sOldValue);
                    bool isOverriden = iPropValue.GetOverrideState();
                    if (oldOverRideState != isOverriden && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _app.SwapBindings(iPropValue, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    //comparing old override state with the current override state.
                    //if old override state changed definitly group state has been changed
                    // thus removing the grouped binding for comparison
                    if (oldOverRideState != isOverriden && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _app.RemoveCascadedBindings(iPropValue, typeof(BELLATORSiteComponent), lscp.ID, lscp.ComponentID, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(sOldValue);

                    // The override record is refreshed after the value is written, so it captures
                    // the new override state.
                    if (lscp != null)
                    {
                        PopulateOverrides(iPropValue, lscp.ID, lscp.ComponentID, modeID, sNewUOM);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same steps as the overload above, for a group qualifier value bound to a
        /// dashboard control. The record is still written through PopulateOverrides with the site
        /// component property and component IDs, not through PopulateGroupOverrides.
        /// </summary>
        private static void SetSiteCompPropOveride(BELLATORSiteGroupPropertyQualifierValue lsgpqv, BELLATORSiteComponentProperty lscp, string oldValue)
        {
            IProperty ip = lscp;
            IPropertyValue iPropValue = lsgpqv;

            string modeID = iPropValue.GetModeID();
            string propUOMTypeID = ip.GetUOMType();
            // Get the new UOM for the Mode corresponding to the BELLATORSiteComponentPropertyValue
            string sNewUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, propUOMTypeID);

            string sOldUOM = "";
            string sOldValue = "";
            sOldValue = oldValue;

            if (iPropValue.SupportsOverride())
            {
                if (iPropValue.GetPropertyValue() != sOldValue)
                {
                    bool oldOverRideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sOldValue);
                    bool isOverriden = iPropValue.GetOverrideState();
                    if (oldOverRideState != isOverriden && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _app.SwapBindings(iPropValue, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    //comparing old override state with the current override state.
                    //if old override state changed definitly group state has been changed
                    // thus removing the grouped binding forcomparison
                    if (oldOverRideState != isOverriden && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _app.RemoveCascadedBindings(iPropValue, typeof(BELLATORSiteComponent), lscp.ID, lscp.ComponentID, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(sOldValue);

                    if (lscp != null)
                    {
                        PopulateOverrides(iPropValue, lscp.ID, lscp.ComponentID, modeID, sNewUOM);
                    }
                }
            }
        }

        /// <summary>Method that sets the value Overrides</summary>
        /// <param name="lbl">BELLATORLabel that was clicked on</param>
        /// <param name="oldValue">The old value used to undo-redo value when the override is called</param>
        private static void SetSiteCompPropOveride(BELLATORLabel lbl, string oldValue)
        {
            // The parent node of the label's container is the symbol. Its label 0 Tag holds the
            // site component set by UpdateSymbolPropertiesMap, whose SiteComponentID goes into the
            // cascade removal and the override record.
            PathNode pn = lbl.Container.Parent as PathNode;

            BELLATORLabel siteCompLbl = pn.Labels[0] as BELLATORLabel;
            BELLATORSiteComponent targetComp = siteCompLbl.Tag as BELLATORSiteComponent;

            BELLATORLabel propLabl = GraphicsUtilities.GetParentLabel(lbl);
            IPropertyValue iPropValue = lbl.Tag as IPropertyValue;
            IProperty ip = propLabl.Tag as IProperty;

            string modeID = iPropValue.GetModeID();
            string propUOMTypeID = ip.GetUOMType();
            // Get the new UOM for the Mode corresponding to the BELLATORSiteComponentPropertyValue
            string sNewUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, propUOMTypeID);

            BELLATORLabel uomLbl = GraphicsUtilities.GetUOMLabel(lbl);
            string sOldUOM = "";
            string sOldValue = oldValue;

            // The edited text is in the UOM label's unit, so it is converted to the locale unit
            // before the comparison. That way the same amount shown in another unit does not count
            // as a change. Without a UOM label that has a Tag, the text is used as it is.
            if (uomLbl != null && uomLbl.Tag != null)
            {
                sOldUOM = uomLbl.ID;
                sOldValue = GraphicsUtilities.ChangeUOM(sOldUOM, sNewUOM, oldValue, iPropValue.GetDataType());
            }

            if (iPropValue.SupportsOverride())
            {
                if (iPropValue.GetPropertyValue() != sOldValue)
                {
                    bool oldOverRideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sOldValue);
                    bool isOverriden = iPropValue.GetOverrideState();
                    if (oldOverRideState != isOverriden && modeID == "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        // Bindings are keyed by the label's Tag, which is the same value object as
                        // iPropValue.
                        _app.SwapBindings(lbl.Tag, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    //comparing old override state with the current override state.
                    //if old override state changed definitly group state has been changed
                    // thus removing the grouped binding forcomparison
                    if (oldOverRideState != isOverriden && modeID != "1")
                    {
                        iPropValue.SetTrustedState("-1");
                        _app.RemoveCascadedBindings(lbl.Tag, typeof(BELLATORSiteComponent), propLabl.ID, targetComp.SiteComponentID, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(sOldValue);

                    if (propLabl.Tag != null)
                    {
                        // The parent label's ID, which is the property ID set by InitializeLabels,
                        // keys the override record.
                        PopulateOverrides(iPropValue, propLabl.ID, targetComp.SiteComponentID, modeID, sNewUOM);
                    }
                }
            }
        }

        /// <summary>Method that sets the value Overrides</summary>
        /// <param name="lbl">BELLATORLabel that was clicked on</param>
        /// <param name="oldValue">The old value used to undo-redo value when the override is called</param>
        private static void SetGroupPropOverride(BELLATORLabel lbl, string oldValue)
        {
            // The parent label, UOM label and value label must all be present with the expected
            // Tag types. The group value supplies the IDs used for cascade removal and for the
            // group override record.
            BELLATORLabel propLabl = GraphicsUtilities.GetParentLabel(lbl);
            BELLATORLabel uomLbl = GraphicsUtilities.GetUOMLabel(lbl);

            IProperty ip = propLabl.Tag as IProperty;
            IPropertyValue iPropValue = lbl.Tag as IPropertyValue;
            BELLATORSiteGroupPropertyQualifierValue bellatorGroupValue = iPropValue as BELLATORSiteGroupPropertyQualifierValue;

            string grpPropertyID = bellatorGroupValue.GroupPropertyID;
            string qualifierID = bellatorGroupValue.QualifierID;
            string siteCompPropMasterPropID = bellatorGroupValue.LookUpPropertiesID;

            BELLATORLookUpQualifier lQualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(qualifierID, bellatorGroupValue.PropertyID);
            string propUOM = null;
            string sNewUOM = null;

            if (ip != null)
            {
                // In case of a mode 1(measurment mode), we need to get the UOM that each group is having compared to a 
                // new UOM if it changes.

                propUOM = ip.GetUOMType();
                BELLATORMeasurementSystemDefinitions msd = (BELLATORMeasurementSystemDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORMeasurementSystemDefinitions));
                // The target unit is the value's own UOM, so the edited text is converted from the
                // UOM label's unit into the unit the value is stored in.
                sNewUOM = iPropValue.GetUOMID();
            }


            string sOldUOM = "";
            sOldUOM = uomLbl.ID;

            string sOldValue = GraphicsUtilities.ChangeUOM(sOldUOM, sNewUOM, oldValue, bellatorGroupValue.BELLATORDataType);

            // Unlike the site component path, this path leaves the trusted state unchanged and
            // swaps group bindings with SwapGroupPropBindings.
            if (iPropValue.SupportsOverride())
            {
                if (iPropValue.GetPropertyValue() != sOldValue)
                {
                    bool oldOverRideState = iPropValue.GetOverrideState();
                    iPropValue.SetOverrideState(sOldValue);
                    bool isOverriden = iPropValue.GetOverrideState();

                    //should swap bindings only when it's default view
                    if (oldOverRideState != isOverriden && iPropValue.GetModeID() == "1")
                    {
                        _app.SwapGroupPropBindings(lbl.Tag, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    // comparing old override state with the current override state.
                    // if old override state changed definitly group state has been changed
                    // thus removing the grouped binding forcomparison

                    if (oldOverRideState != isOverriden && iPropValue.GetModeID() != "1")
                    {
                        _app.RemoveCascadedBindings(lbl.Tag, grpPropertyID, siteCompPropMasterPropID, qualifierID, true);
                        iPropValue.SetOverrideValue(iPropValue.GetActualPropertyValue());
                    }
                    iPropValue.SetPropertyValue(sOldValue);
                    // The group record is refreshed after every applied change and is keyed by the
                    // value's ID.
                    PopulateGroupOverrides(iPropValue, grpPropertyID, qualifierID);
                }
            }
        }

        /// <summary>
        ///  This method updates the override records for a site component property value.
        /// </summary>
        private static void PopulateOverrides(IPropertyValue iPropValue, string propertyID, string compID, string modeID, string sNewUOM)
        {
            // At most one record per property and mode is kept: an existing one is removed and,
            // while the value is overridden, replaced by a new one.
            BELLATOROverride ovr = BELLATORModel.ChildModel.Overrides.GetOverrideObjectByPropertyAndModeID(propertyID, modeID);
            if (iPropValue.GetOverrideState())
            {
                if (ovr != null)
                {
                    // An existing record's UOM takes precedence over the passed unit, so a
                    // re-override keeps the unit the earlier record was written in.
                    sNewUOM = ovr.UOM;
                    BELLATORModel.ChildModel.Overrides.Remove(ovr);
                }
                BELLATOROverride newOvr = new BELLATOROverride();
                newOvr.ModeID = modeID;
                newOvr.SiteComponentPropertyID = propertyID;
                newOvr.SiteComponentID = compID;
                string currDispUOM = iPropValue.GetUOMID();
                // Both values are converted from the value's own unit to the record's unit. Pre
                // holds the value before the override and post the value after it.
                newOvr.PreOverrideValue = iPropValue.GetPropertyValueForUOM(currDispUOM, sNewUOM, iPropValue.GetActualOverridedValue());
                newOvr.PostOverrideValue = iPropValue.GetPropertyValueForUOM(currDispUOM, sNewUOM, iPropValue.GetActualPropertyValue());
                newOvr.UOM = sNewUOM;
                string dataConfLvlId = null;
                // Modes "1" and "2" mark the override with confidence level "3", which the menu
                // handlers label Estimate; other modes use "1", labelled Specified.
                if (modeID == "1" || modeID == "2")
                {
                    dataConfLvlId = "3";
                }
                else
                {
                    dataConfLvlId = "1";
                }

                newOvr.DataConfidenceLevelID = dataConfLvlId;
                BELLATORModel.ChildModel.Overrides.Add(newOvr);
                // The handler is attached before the level is set. It is detached with a new
                // delegate to the same static method, which removes an earlier subscription
                // because such delegates compare equal.
                iPropValue.DataConfidenceValueChanged += new EventHandler(iPropValue_DataConfidenceValueChanged);
                iPropValue.SetDataConfidenceLevelID(dataConfLvlId);
            }
            else
            {
                if (ovr != null)
                {
                    iPropValue.DataConfidenceValueChanged -= new EventHandler(iPropValue_DataConfidenceValueChanged);
                    BELLATORModel.ChildModel.Overrides.Remove(ovr);
                }
            }
            // Override points are refreshed after every call, whether a record was added, removed
            // or neither.
            _app.UpdateOverridePoints();
        }

        /// <summary>
        /// This method updates the override records for a group property value.
        /// </summary>
        private static void PopulateGroupOverrides(IPropertyValue iPropValue, string groupPropID, string qualifierID)
        {
            // Records are keyed by the value's own ID rather than by property and mode. They keep
            // the raw values and the value's unit with no conversion, and override points are not
            // refreshed here.
            BELLATORGroupOverride ovr = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(iPropValue.GetID());
            if (iPropValue.GetOverrideState())
            {
                if (ovr != null)
                {
                    BELLATORModel.ChildModel.GroupOverrides.Remove(ovr);
                }
                BELLATORGroupOverride newOvr = new BELLATORGroupOverride();
                // The component ID is reached in two steps: from the group property to its site
                // component property, then from that property to its component.
                string sitecompPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(groupPropID).SiteComponentPropID;
                string compId = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sitecompPropID).ComponentID;
                string modeID = iPropValue.GetModeID();
                newOvr.ModeID = modeID;
                newOvr.SiteComponentPropertyID = sitecompPropID;
                newOvr.SiteComponentID = compId;
                newOvr.PreOverrideValue = iPropValue.GetActualOverridedValue();
                newOvr.PostOverrideValue = iPropValue.GetActualPropertyValue();
                newOvr.UOM = iPropValue.GetUOMID();
                newOvr.GroupPropertyID = groupPropID;
                newOvr.SiteGroupPropertyQualifierValueID = iPropValue.GetID();
                newOvr.QualifierID = qualifierID;
                string dataConfLvlId = null;
                if (modeID == "1" || modeID == "2")
                {
                    dataConfLvlId = "3";
                }
                else
                {
                    dataConfLvlId = "1";
                }

                newOvr.DataConfidenceLevelID = dataConfLvlId;
                BELLATORModel.ChildModel.GroupOverrides.Add(newOvr);
                iPropValue.SetDataConfidenceLevelID(dataConfLvlId);
            }
            else
            {
                if (ovr != null)
                {
                    BELLATORModel.ChildModel.GroupOverrides.Remove(ovr);
                }
            }
        }

        /// <summary>Handles a double click on a symbol label: changes the UOM of a UOM label, otherwise raises LabelDoubleClick.</summary>
        /// <param name="sender"></param>
        /// <param name="evtArgs"></param>
        static void smblLbl_LabelDoubleClick(object sender, NodeMouseEventArgs evtArgs)
        {
            // Only label 0 of the clicked node is examined. A UOM label opens the unit change for
            // its UOM type, and any other label is passed to LabelDoubleClick subscribers. Errors
            // are logged and swallowed.
            BELLATORLabel dblClickedLbl = ((PathNode)(evtArgs.Node)).Labels[0] as BELLATORLabel;

            if (dblClickedLbl != null)
            {
                try
                {
                    if (dblClickedLbl.ID != null && dblClickedLbl.IsUOM && dblClickedLbl.Tag != null)
                    {
                        LRRUOMType uomTypeObj = dblClickedLbl.Tag as LRRUOMType;

                        if (uomTypeObj != null)
                            GraphicsUtilities.ChangeUOMClick(dblClickedLbl, uomTypeObj.UOMTypeID);
                    }
                    else
                    {
                        if (labelDoubleClick != null)
                        {
                            labelDoubleClick(evtArgs);
                        }
                    }
                }
                catch (Exception err)
                {
                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(ImplementerScreen), "gms_LabelDoubleClick :" + err.Message, Valnoria.Utils.MessageLogger.Logger.Level.NORMAL);
                }
            }
        }

        /// <summary> This method overrides the site component properties the user wants to override.</summary>
        /// <param name="miItem"> The menu from which the user selected the override option.</param>
        /// <param name="iPropValue"> The site component property talue for which the user desires the override.</param>
        public static void OnOverrideValueClickForSiteComponent(MenuItem miItem, IPropertyValue iPropValue, BELLATORSiteComponentProperty bellatorScp)
        {
            // Menu items are handled by position: 0 removes the override, 2 to 4 set the trusted
            // state, and 5 to 7 set the confidence level and clear the trusted state with "-1".
            // Index 1 and any other index change nothing, and a null property ignores the click
            // entirely.
            if (bellatorScp != null)
            {
                switch (miItem.Index)
                {
                    case 0: // Override Value.
                        // Removing an override undoes the binding change made when it was set:
                        // bindings are swapped back in mode "1" and cascaded bindings are removed
                        // in other modes. The value goes back to its pre-override text, and
                        // PopulateOverrides then reconciles the record with the new state.
                        iPropValue.SetOverrideState(false);
                        if (iPropValue.GetModeID() == "1")
                        {
                            _app.SwapBindings(iPropValue, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        else
                        {
                            // The cascaded-binding removal here passes bellatorScp.PropertyID, whereas
                            // the label path passes the label ID.
                            _app.RemoveCascadedBindings(iPropValue, typeof(BELLATORSiteComponent), bellatorScp.PropertyID, bellatorScp.ComponentID, false);
                            iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                        }
                        IProperty prop = bellatorScp;
                        string propertyID = prop.GetID();
                        string propUomType = prop.GetUOMType();
                        // The record unit is the locale unit for the property's UOM type, as in
                        // the label path.
                        string localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(_app.AppLocaleID, propUomType);
                        PopulateOverrides(iPropValue, propertyID, bellatorScp.ComponentID, iPropValue.GetModeID(), localeUOM);
                        break;
                    case 2:
                        iPropValue.SetTrustedState("0"); //None
                        break;
                    case 3:
                        iPropValue.SetTrustedState("1"); //Favorable
                        break;
                    case 4:
                        iPropValue.SetTrustedState("2"); //Unfavorable
                        break;
                    case 5:
                        iPropValue.SetDataConfidenceLevelID("3"); //Estimate
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 6:
                        iPropValue.SetDataConfidenceLevelID("1"); //Specified
                        iPropValue.SetTrustedState("-1");
                        break;
                    case 7:
                        iPropValue.SetDataConfidenceLevelID("2"); //Design
                        iPropValue.SetTrustedState("-1");
                        break;
                }
            }
        }

        /// <summary> This method overrides the group properties the user wants to override.</summary>
        /// <param name="miItem"> The menu from which the user selected the override option.</param>
        /// <param name="iPropValue"> The group property talue for which the user desires the override.</param>
        public static void OnOverrideValueClickForGroupProp(MenuItem miItem, IPropertyValue iPropValue)
        {
            // The value must be a group qualifier value. Its group property, qualifier and lookup
            // property IDs drive the binding removal and the group record. Menu positions mean the
            // same as in the site component handler.
            BELLATORSiteGroupPropertyQualifierValue bellatorGPQV = iPropValue as BELLATORSiteGroupPropertyQualifierValue;
            string groupPropertyID = bellatorGPQV.GroupPropertyID;
            string qualifierID = bellatorGPQV.QualifierID;
            string siteCompPropMasterPropID = bellatorGPQV.LookUpPropertiesID;

            switch (miItem.Index)
            {
                case 0: // Override Value.
                    iPropValue.SetOverrideState(false);
                    if (iPropValue.GetModeID() == "1")
                    {
                        _app.SwapGroupPropBindings(iPropValue, false);
                        iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                    }
                    else
                    {
                        _app.RemoveCascadedBindings(iPropValue, groupPropertyID, siteCompPropMasterPropID, qualifierID, false);
                        iPropValue.SetPropertyValue(iPropValue.GetActualOverridedValue());
                    }
                    PopulateGroupOverrides(iPropValue, groupPropertyID, qualifierID);
                    break;
                case 2:
                    iPropValue.SetTrustedState("0"); //None
                    break;
                case 3:
                    iPropValue.SetTrustedState("1"); //Favorable
                    break;
                case 4:
                    iPropValue.SetTrustedState("2"); //Unfavorable
                    break;
                case 5:
                    iPropValue.SetDataConfidenceLevelID("3"); //Estimate
                    iPropValue.SetTrustedState("-1");
                    break;
                case 6:
                    iPropValue.SetDataConfidenceLevelID("1"); //Specified
                    iPropValue.SetTrustedState("-1");
                    break;
                case 7:
                    iPropValue.SetDataConfidenceLevelID("2"); //Design
                    iPropValue.SetTrustedState("-1");
                    break;
            }
        }

        /// <summary>
        /// Forwards confidence changes of overridden values to GraphicsUtilities. PopulateOverrides
        /// attaches and detaches this handler.
        /// </summary>
        static void iPropValue_DataConfidenceValueChanged(object sender, EventArgs e)
        {
            GraphicsUtilities.OnDataConfidenceValueChanged(sender, e);

        }
        
    }
}
