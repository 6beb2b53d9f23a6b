/*
 * Shows a modal tree of bindable property values and hands back the one the user picks. Each
 * constructor creates the controls, sets control text, fetches the application object from the
 * AppDomain, fills the data fields through an InitDataSource overload and then builds the tree
 * with the matching InitializeTreeView overload. The parameterless path covers every component
 * type, master component and site component, while the other two cover one site component or one
 * aggregate. Only mode leaf nodes carry a BindingInfo in their Tag, and the OK click copies the
 * selected leaf's BindingInfo into BindInfo, which the caller reads after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;   
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.DashBoard
{
    public partial class BindTree : Form
    {
        // bellatorApp obj.
        private BELLATORApp _bellatorApp;
        // to set properties based on type
        BELLATORPropertyTypes _bellatorPropertyTypes;
   
        /// <summary>
        /// Filled from the database by every InitDataSource overload; the parameterless tree walks
        /// it as the level directly below the plant item type header node.
        /// </summary>
        BELLATORComponentTypes _bellatorCompTypes;
        /// <summary>
        /// The empty collection created here is replaced by BELLATORModel.Model in each
        /// InitDataSource overload, so the tree filters master components from that model object
        /// and never from this instance.
        /// </summary>
        BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();
        /// <summary>
        /// Set only by the site component InitDataSource overload and read by the site component
        /// tree; it stays null when the form is opened through the other constructors.
        /// </summary>
        BELLATORSiteComponentProperties _siteComponentProperties;
        /// <summary>
        /// Set only by the aggregate InitDataSource overload and read by the aggregate tree; it
        /// stays null on the other two paths.
        /// </summary>
        BELLATORAggregateProperties _aggregateProperties;
    
        /// <summary>
        /// binding info
        /// </summary>
        private BindingInfo _bindInfo;

        #region constructors
        /// <summary>
        /// Needed for Windows Form Designer support
        /// </summary>
        public BindTree()
        {
            // Must run first: it creates trvView and the OK and Cancel buttons, and trvView is
            // null until then, so adding tree nodes before this call would throw.
            InitializeComponent();

            // Receives the form once its controls exist, so it has to come after
            // InitializeComponent and before any tree nodes are added.
            InternationalizationUtils.GetControlText(this, null);
            
            // The application object is read from the AppDomain data slot. If it is missing or of
            // another type, _bellatorApp is null and InitDataSource fails on its first database call.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // Loads master components, property types and component types into fields; the tree
            // built on the next line reads _bellatorCompTypes, _bellatorMasterComps and
            // _bellatorPropertyTypes, so this call must come before it.
            InitDataSource();
            
            // Builds the full tree: a header node, then component types, master components and
            // site components, then each site component's properties down to mode leaves.
            InitializeTreeView();
        }


        /// <summary>
        /// Opens the dialog for a single site component; the root node carries that component's
        /// name and lists only its own properties, with no component type or master component
        /// levels above it.
        /// </summary>
        public BindTree(BELLATORSiteComponent siteComponent)
        {
            // Same order as the parameterless constructor: controls first, then control text, then
            // the application object, then data, then the tree.
            InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);

            // _bellatorApp must be set before InitDataSource, because InitDataSource reads component
            // types through _bellatorApp.DBManagerObj.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // This call fills _siteComponentProperties and _bellatorPropertyTypes, and the tree built
            // on the next line reads both, so the order must stay.
            InitDataSource(siteComponent);

            // The field is passed as the argument; the method's parameter has the same name as the
            // field and hides it inside the method, so the method walks exactly what
            // InitDataSource stored.
            InitializeTreeView(siteComponent, _siteComponentProperties);
        }

        /// <summary>
        /// Opens the dialog for a single aggregate; its properties are filtered by AggregateID, and
        /// each property's type is read from its master property rather than from the property
        /// itself.
        /// </summary>
        public BindTree(BELLATORAggregate aggregate)
        {
            InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);

            // Same AppDomain lookup as the other constructors; a null result makes
            // InitDataSource(aggregate) throw when it reaches the component type load through
            // _bellatorApp.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

            // This call fills _aggregateProperties and _bellatorPropertyTypes, and the tree built on
            // the next line depends on both.
            InitDataSource(aggregate);

            // As with the site component constructor, the field filled by InitDataSource is handed
            // in as the argument.
            InitializeTreeView(aggregate, _aggregateProperties);
        }
        #endregion //consturcotrs

        #region Normal Component

        /// <summary>
        /// Builds one root node named after the aggregate. For each property the master property
        /// decides the layout: Type "1" gives property then mode leaves; another type that is not a
        /// data array gives property, qualifier, lookup property, then mode leaves; a data array
        /// type gives property, lookup property, then mode leaves. A property whose master Type is
        /// null gets no node at all. Every leaf's Tag holds a BindingInfo, and the finished root is
        /// added to trvView and sorted.
        /// </summary>
        private void InitializeTreeView(BELLATORAggregate aggregate, BELLATORAggregateProperties _aggregateProperties)
        {
            // The root collects every child first and is attached to trvView only at the end,
            // after the whole subtree is built.
            TreeNode siteCompTree = new TreeNode(aggregate.Name);

            // build the tree
            foreach (BELLATORAggregateProperty aggregateProperty in _aggregateProperties)
            {         
                // get master property type for the current property
                BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggregateProperty.MasterPropertyID);
                // if pType == 1 is a normal property (non-lookup) - otherwise the type is a lookup
                if (masterProperty.Type == "1")
                {
                    // create a new tree node for the property
                    TreeNode aggregatePropertyNode = new TreeNode(aggregateProperty.Name);
                    // The property node is added before any mode value is checked, so a property
                    // with no values for any mode still shows, but without leaves.
                    siteCompTree.Nodes.Add(aggregatePropertyNode);

                    // create a new tree node for each property mode
                    for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                    {
                        // The loop starts at index 1, so ProjectModes[0] never gets a leaf; with
                        // Count 4 the modes at indexes 1, 2 and 3 are tried, giving at most three
                        // leaves per property, and with Count 0 or 1 the body never runs.
                        BELLATORMode mode = BELLATORModel.ProjectModes[i];

                        // Looks up this property's value object for the mode by ModeId; a null
                        // result means this mode gets no leaf.
                        BELLATORAggregatePropertyValue aggregatePropertyValue = aggregateProperty.GetValueObjectForPropertyMode(mode.ModeId);
                        // there's not guarantee that a mode value will be foudn in the collection, so lets test for NULL
                        if (aggregatePropertyValue != null)
                        {
                            // Each leaf gets its own BindingInfo object, and btnOk_Click later
                            // hands back that very object as BindInfo.
                            BindingInfo bindInfo = new BindingInfo();
                            // Names the kind of source object for this plain property case; the
                            // value object's ID goes into SourceObjectID a few lines down.
                            bindInfo.SourceObjectName = "BELLATORAggregatePropertyValue";
                            // The property itself goes into the selection list, and the mode added
                            // on the next line is looked up again through the value's ModeID
                            // rather than reused from the loop variable.
                            bindInfo.SelectedSiteComponentProperties.Add(aggregateProperty);
                            ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(aggregatePropertyValue.ModeID));                            
                            bindInfo.SourceObjectID = aggregatePropertyValue.ID;
                            // Every leaf built in this form binds to the member named
                            // "PropertyValue"; only the source object name, the ID and the labels
                            // differ between the branches.
                            bindInfo.SourceProperty = "PropertyValue";
                            // The binding names its mode by the mode's display name.
                            bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(aggregatePropertyValue.ModeID).ModeDisplayName;
                            // In the plain property case the label is just the property name; the
                            // grouped cases further down append the lookup property, the qualifier
                            // and a localized suffix.
                            bindInfo.SiteComponentProperty = aggregateProperty.Name;
                            bindInfo.SiteComponentName = aggregate.Name;

                            // The node text uses ModeName while the BindingInfo stores
                            // ModeDisplayName, so the text shown in the tree and the mode name the
                            // binding carries can differ.
                            TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                            // Only mode leaves get a Tag; root, property, qualifier and lookup
                            // property nodes have none, so pressing OK on them leaves BindInfo
                            // unchanged.
                            siteCompPropTreeView.Tag = bindInfo;
                            // add it to the tree
                            aggregatePropertyNode.Nodes.Add(siteCompPropTreeView);
                        }
                    }                
                }
                else if (masterProperty.Type != null && masterProperty.Type != "1")
                {
                    // Reached for any master Type other than "1" and null; the Type string itself
                    // serves as the property type ID for this lookup.
                    BELLATORPropertyType propType = _bellatorPropertyTypes.getPropertyTypeForID(masterProperty.Type);
                    // Joins the property name and the property type name with a hyphen, so a
                    // property "Flow" of type "Curve" shows as "Flow-Curve".
                    TreeNode propNode = new TreeNode(aggregateProperty.Name + "-" + propType.PropertyType);
                    siteCompTree.Nodes.Add(propNode);

                    // IsDataArray picks the layout: false nests qualifier, then lookup property,
                    // then mode; true drops the qualifier level and looks values up with null in
                    // place of a qualifier ID.
                    if (!propType.IsDataArray)
                    {
                        // The qualifiers attached to this property type each become a child node,
                        // so a type with 2 qualifiers and 3 lookup properties yields 6 lookup
                        // property nodes under the property.
                        BELLATORLookUpQualifiers aggregateGroupQualifiers = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(propType.ID);
                        foreach (BELLATORLookUpQualifier lookQualifier in aggregateGroupQualifiers)
                        {
                            // The qualifier object supplies both the node text and the QualifierID
                            // used in the value lookup further down.
                            BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookQualifier.QualifierID);
                            TreeNode qualifierNode = new TreeNode(qualifier.Name);
                            propNode.Nodes.Add(qualifierNode);
                            // The same lookup property list is fetched again for each qualifier,
                            // so every qualifier node receives the full set of lookup properties.
                            BELLATORLookUpProperties props = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                            foreach (BELLATORLookUpProperty lookupProp in props)
                            {
                                // Added before any value is checked, so a lookup property with no
                                // stored values shows without leaves.
                                TreeNode siteCompPropNode = new TreeNode(lookupProp.Name);
                                qualifierNode.Nodes.Add(siteCompPropNode);

                                // create a new tree node for each property mode
                                for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                                {
                                    // Same start at index 1 as the plain property loop, so the
                                    // first project mode is skipped here too.
                                    BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                    // now lets find the SiteCompGroupProp from the collection
                                    String aggregateGroupPropID = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropID(aggregateProperty.ID, lookupProp.LookUpPropertiesID);
                                    // The grouped property object found here is used only when a
                                    // value exists, where it goes into SelectedSiteCompGroups.
                                    BELLATORAggregateGroupedProperty aggregateGroupProp = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(aggregateGroupPropID);

                                    // The value is found by four parts: grouped property ID,
                                    // lookup property ID, qualifier ID and mode ID; a null result
                                    // gives no leaf for that combination.
                                    BELLATORAggregateGroupedPropertyValue aggregateGroupPropValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(aggregateGroupPropID, lookupProp.LookUpPropertiesID, qualifier.QualifierID, mode.ModeId);
                                    // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                    if (aggregateGroupPropValue != null)
                                    {
                                        BindingInfo bindInfo = new BindingInfo();
                                        // Unlike the plain property branch, this source object
                                        // name ends in "ValueID", and the ID is taken from
                                        // AggregateGroupedPropertyValueID.
                                        bindInfo.SourceObjectName = "BELLATORAggregateGroupedPropertyValueID";
                                        bindInfo.SourceObjectID = aggregateGroupPropValue.AggregateGroupedPropertyValueID;
                                        bindInfo.SourceProperty = "PropertyValue";
                                        bindInfo.SelectedSiteCompGroups.Add(aggregateGroupProp);
                                        ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(aggregateGroupPropValue.ModeID));
                                        // The binding names its mode by the mode's display name.
                                        bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(aggregateGroupPropValue.ModeID).ModeDisplayName;
                                        // Builds "property / lookup property / qualifier" plus the
                                        // localized SID_GROUP_MAPPING text, for example "Pump /
                                        // Speed / Max" followed by that text; the qualifier name
                                        // is resolved again from the value's QualifierID rather
                                        // than taken from the loop's qualifier.
                                        bindInfo.SiteComponentProperty = aggregateProperty.Name + " / " + lookupProp.Name + " / " + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(aggregateGroupPropValue.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");
                                        bindInfo.SiteComponentName = aggregate.Name;

                                        TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                                        siteCompPropTreeView.Tag = bindInfo;
                                        // add it to the tree
                                        siteCompPropNode.Nodes.Add(siteCompPropTreeView);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Data array layout: lookup properties hang directly under the property
                        // node with no qualifier level between them.
                        BELLATORLookUpProperties lookUpProperties = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                        foreach (BELLATORLookUpProperty lookupProp in lookUpProperties)
                        {
                            TreeNode aggrPropNode = new TreeNode(lookupProp.Name);
                            propNode.Nodes.Add(aggrPropNode);
                            // create a new tree node for each property mode
                            for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                            {
                                BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                // now lets find the SiteCompGroupProp from the collection
                                String aggregateGroupPropID = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropID(aggregateProperty.ID, lookupProp.LookUpPropertiesID);
                                // Passes null where the qualifier branch passes a QualifierID, so
                                // the search uses only the grouped property ID, lookup property ID
                                // and mode ID.
                                BELLATORAggregateGroupedPropertyValue aggregateGroupPropValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValueObjectForPropertyMode(aggregateGroupPropID, lookupProp.LookUpPropertiesID, null, mode.ModeId);
                                // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                if (aggregateGroupPropValue != null)
                                {
                                    // This branch fills neither SelectedModes nor
                                    // SelectedSiteCompGroups; the binding carries only the source
                                    // name and ID, the member name, the mode display name and the
                                    // labels.
                                    BindingInfo bindInfo = new BindingInfo();
                                    bindInfo.SourceObjectName = "BELLATORAggregateGroupedPropertyValueID";
                                    bindInfo.SourceObjectID = aggregateGroupPropValue.AggregateGroupedPropertyValueID;
                                    bindInfo.SourceProperty = "PropertyValue";
                                    // The binding names its mode by the mode's display name.
                                    bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(aggregateGroupPropValue.ModeID).ModeDisplayName;
                                    // Joins with "/" and no spaces, unlike " / " in the qualifier
                                    // branch, then appends the localized SID_DATA_ARRAY_MAPPING
                                    // text.
                                    bindInfo.SiteComponentProperty = aggregateProperty.Name + "/" + lookupProp.Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                    bindInfo.SiteComponentName = aggregate.Name;

                                    TreeNode aggregateCompPropTreeView = new TreeNode(mode.ModeName);
                                    aggregateCompPropTreeView.Tag = bindInfo;
                                    // add it to the tree
                                    aggrPropNode.Nodes.Add(aggregateCompPropTreeView);
                                }
                            }
                        }
                    }
                }
            }
            // The root is attached last; Sort then orders sibling nodes alphabetically by text at
            // every level, so mode leaves appear in name order, not in ProjectModes order.
            trvView.Nodes.Add(siteCompTree);
            trvView.Sort();
        }

        /// <summary>
        /// Builds the tree for one site component with the same three layouts as the aggregate
        /// version, but the Type is read straight from each property and grouped values come from
        /// the site group property collections. The parameter shares the field's name and hides it
        /// inside this method.
        /// </summary>
        private void InitializeTreeView(BELLATORSiteComponent siteComponent, BELLATORSiteComponentProperties _siteComponentProperties)
        {
            // The root shows the component's name; it is attached to trvView only after all
            // properties are walked.
            TreeNode siteCompTree = new TreeNode(siteComponent.Name);

            // build the tree
            foreach (BELLATORSiteComponentProperty siteCompProp in _siteComponentProperties)
            {
                // if pType == 1 is a normal property (non-lookup) - otherwise the type is a lookup
                if (siteCompProp.Type == "1")
                {
                    // create a new tree node for the property
                    TreeNode siteCompPropTreeView = new TreeNode(siteCompProp.Name);
                    // As in the aggregate tree, the property node is added even when no mode
                    // yields a value.
                    siteCompTree.Nodes.Add(siteCompPropTreeView);

                    // create a new tree node for each property mode
                    for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                    {
                        // Starts at index 1, skipping ProjectModes[0]; with Count 3 only the modes
                        // at indexes 1 and 2 are tried.
                        BELLATORMode mode = BELLATORModel.ProjectModes[i];

                        // A null value object means no leaf for this mode.
                        BELLATORSiteComponentPropertyValue siteCompPropValue = siteCompProp.GetValueObjectForPropertyMode(mode.ModeId);
                        // there's not guarantee that a mode value will be foudn in the collection, so lets test for NULL
                        if (siteCompPropValue != null)
                        {
                            BindingInfo bindInfo = new BindingInfo();
                            bindInfo.SourceObjectName = "BELLATORSiteComponentPropertyValue";
                            // The site property goes into the selection list, and the mode is
                            // looked up again through the value's ModeID.
                            bindInfo.SelectedSiteComponentProperties.Add(siteCompProp);
                            ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(siteCompPropValue.ModeID));
                            bindInfo.SourceObjectID = siteCompPropValue.ID;
                            bindInfo.SourceProperty = "PropertyValue";
                            // The binding names its mode by the mode's display name.
                            bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompPropValue.ModeID).ModeDisplayName;
                            bindInfo.SiteComponentProperty = siteCompProp.Name;
                            bindInfo.SiteComponentName = siteComponent.Name;

                            TreeNode siteCompPropModeTreeView = new TreeNode(mode.ModeName);
                            siteCompPropModeTreeView.Tag = bindInfo;
                            // add it to the tree
                            siteCompPropTreeView.Nodes.Add(siteCompPropModeTreeView);
                        }
                    }                
                }
                else if (siteCompProp.Type != null && siteCompProp.Type != "1")
                {
                    // Here the property's own Type is the property type ID; no master property
                    // lookup takes place as it does for aggregates.
                    BELLATORPropertyType propType = _bellatorPropertyTypes.getPropertyTypeForID(siteCompProp.Type);
                    TreeNode propTreeNode = new TreeNode(siteCompProp.Name + "-" + propType.PropertyType);
                    siteCompTree.Nodes.Add(propTreeNode);

                    if (!propType.IsDataArray)
                    {
                        BELLATORLookUpQualifiers siteCompGrpQualifiers = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(propType.ID);
                        foreach (BELLATORLookUpQualifier lookupQualifier in siteCompGrpQualifiers)
                        {
                            BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookupQualifier.QualifierID);
                            TreeNode qualifierNode = new TreeNode(qualifier.Name);
                            propTreeNode.Nodes.Add(qualifierNode);
                            BELLATORLookUpProperties props = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                            foreach (BELLATORLookUpProperty lookupProp in props)
                            {
                                TreeNode siteCompPropNode = new TreeNode(lookupProp.Name);
                                qualifierNode.Nodes.Add(siteCompPropNode);

                                // create a new tree node for each property mode
                                for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                                {
                                    BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                    // now lets find the SiteCompGroupProp from the collection
                                    String siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookupProp.LookUpPropertiesID);
                                    // The grouped property is found through
                                    // SiteComponentGroupPropertiesObj, using the site property's
                                    // ID and the lookup property's ID to get its ID first.
                                    BELLATORSiteComponentGroupProperty siteCompGroupProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGroupPropID);

                                    // Same four-part lookup as in the aggregate tree: grouped
                                    // property ID, lookup property ID, qualifier ID and mode ID;
                                    // null means no leaf.
                                    BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookupProp.LookUpPropertiesID, qualifier.QualifierID, mode.ModeId);
                                    // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                    if (siteCompGroupPropValue != null)
                                    {
                                        BindingInfo bindInfo = new BindingInfo();
                                        // The ID comes from SiteGroupPropertyQualifierValueID,
                                        // matching this source object name.
                                        bindInfo.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                        bindInfo.SourceObjectID = siteCompGroupPropValue.SiteGroupPropertyQualifierValueID;
                                        bindInfo.SourceProperty = "PropertyValue";
                                        bindInfo.SelectedSiteCompGroups.Add(siteCompGroupProp);
                                        ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID));
                                        // The binding names its mode by the mode's display name.
                                        bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID).ModeDisplayName;
                                        // Label is "property / lookup property / qualifier" plus
                                        // the localized SID_GROUP_MAPPING text, with the qualifier
                                        // name resolved from the value's QualifierID.
                                        bindInfo.SiteComponentProperty = siteCompProp.Name + " / " + lookupProp.Name + " / " + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(siteCompGroupPropValue.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");
                                        bindInfo.SiteComponentName = siteComponent.Name;

                                        TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                                        siteCompPropTreeView.Tag = bindInfo;
                                        // add it to the tree
                                        siteCompPropNode.Nodes.Add(siteCompPropTreeView);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Data array layout: no qualifier level, lookup properties sit directly
                        // under the property node.
                        BELLATORLookUpProperties lookUpProperties = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                        foreach (BELLATORLookUpProperty lookupProp in lookUpProperties)
                        {
                            TreeNode propNode = new TreeNode(lookupProp.Name);
                            propTreeNode.Nodes.Add(propNode);
                            // create a new tree node for each property mode
                            for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                            {
                                BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                // now lets find the SiteCompGroupProp from the collection
                                String siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookupProp.LookUpPropertiesID);
                                // Passes null in place of a qualifier ID, so only the grouped
                                // property ID, lookup property ID and mode ID select the value.
                                BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookupProp.LookUpPropertiesID, null, mode.ModeId);
                                // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                if (siteCompGroupPropValue != null)
                                {
                                    // As in the aggregate data array branch, neither SelectedModes
                                    // nor SelectedSiteCompGroups is filled here.
                                    BindingInfo bindInfo = new BindingInfo();
                                    bindInfo.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                    bindInfo.SourceObjectID = siteCompGroupPropValue.SiteGroupPropertyQualifierValueID;
                                    bindInfo.SourceProperty = "PropertyValue";
                                    // The binding names its mode by the mode's display name.
                                    bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID).ModeDisplayName;
                                    bindInfo.SiteComponentProperty = siteCompProp.Name + "/" + lookupProp.Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                    bindInfo.SiteComponentName = siteComponent.Name;

                                    TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                                    siteCompPropTreeView.Tag = bindInfo;
                                    // add it to the tree
                                    propNode.Nodes.Add(siteCompPropTreeView);
                                }
                            }
                        }
                    }
                }
            }
            // The root is added last and Sort orders every level alphabetically by node text.
            trvView.Nodes.Add(siteCompTree);
            trvView.Sort();
        }

        //initialize collection to enable binding
        private void InitializeTreeView()
        {
            // add the plant item type
            TreeNode plantItemType = new TreeNode( HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEMTYPE") );

            // One node per component type loaded from the database in InitDataSource; if that load
            // returns nothing, the header node ends up with no children.
            foreach( BELLATORComponentType pi in _bellatorCompTypes)
            {
                // this will be added to the tree
                TreeNode plantItem = new TreeNode(pi.Name);
                plantItemType.Nodes.Add(plantItem);

                // Master components of this type are filtered from BELLATORModel.Model, which
                // InitDataSource put into this field.
                BELLATORMasterComponents masterComponents = _bellatorMasterComps.FilterMasterComponentsByComponentTypeID(pi.ID);
                foreach( BELLATORMasterComponent masterItem in masterComponents )
                {
                    TreeNode plantItemMaster = new TreeNode( masterItem.ComponentName );
                    plantItem.Nodes.Add(plantItemMaster);

                    // Site components are filtered by master component ID; each one becomes a
                    // subtree laid out like the single site component tree.
                    BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(masterItem.ID);
                    foreach( BELLATORSiteComponent siteCompItem in siteComponents)
                    {
                        TreeNode siteCompTree = new TreeNode(siteCompItem.Name);
                        plantItemMaster.Nodes.Add(siteCompTree);

                        // Properties come from the site component's own Properties collection,
                        // whereas the single component constructor fetches them through
                        // GetAllSiteComponentPropertiesByComponentID.
                        BELLATORSiteComponentProperties siteCompProps = siteCompItem.Properties;
                        foreach(BELLATORSiteComponentProperty siteCompProp in siteCompProps)
                        {
                            // if pType == 1 is a normal property (non-lookup) - otherwise the type is a lookup
                            if (siteCompProp.Type == "1") 
                            {
                                // create a new tree node for the property
                                TreeNode siteCompPropTreeView = new TreeNode(siteCompProp.Name);
                                siteCompTree.Nodes.Add(siteCompPropTreeView);
                                
                                // create a new tree node for each property mode
                                for( int i=1; i<BELLATORModel.ProjectModes.Count; ++i )
                                {
                                    // Index 1 start again; with header, type, master, site
                                    // component, property, qualifier, lookup property and mode, a
                                    // leaf in the qualifier layout sits eight levels deep.
                                    BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                    BELLATORSiteComponentPropertyValue siteCompPropValue = siteCompProp.GetValueObjectForPropertyMode( mode.ModeId );
                                    // there's not guarantee that a mode value will be foudn in the collection, so lets test for NULL
                                    if( siteCompPropValue != null )
                                    {
                                        BindingInfo bindInfo = new BindingInfo();
                                        bindInfo.SourceObjectName = "BELLATORSiteComponentPropertyValue";                                       
                                        bindInfo.SelectedSiteComponentProperties.Add(siteCompProp);
                                        ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(siteCompPropValue.ModeID));
                                        bindInfo.SourceObjectID = siteCompPropValue.ID;
                                        bindInfo.SourceProperty = "PropertyValue";
                                        // The binding names its mode by the mode's display name.
                                        bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompPropValue.ModeID).ModeDisplayName;
                                        bindInfo.SiteComponentProperty = siteCompProp.Name;
                                        bindInfo.SiteComponentName = siteCompItem.Name;

                                        TreeNode siteCompPropModeTreeView = new TreeNode(mode.ModeName);
                                        siteCompPropModeTreeView.Tag = bindInfo; 
                                        // add it to the tree
                                        siteCompPropTreeView.Nodes.Add(siteCompPropModeTreeView);
                                    }
                                }
                            }
                            else if (siteCompProp.Type != null && siteCompProp.Type != "1")
                            {
                                // The property's own Type serves as the property type ID, as in
                                // the single site component tree.
                                BELLATORPropertyType propType = _bellatorPropertyTypes.getPropertyTypeForID(siteCompProp.Type);
                                TreeNode propTreeNode = new TreeNode(siteCompProp.Name + "-" + propType.PropertyType);
                                siteCompTree.Nodes.Add(propTreeNode);

                                if (!propType.IsDataArray)
                                {
                                    BELLATORLookUpQualifiers siteCompGrpQualifiers = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(propType.ID);
                                    foreach (BELLATORLookUpQualifier lookupQualifier in siteCompGrpQualifiers)
                                    {
                                        BELLATORQualifier qualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lookupQualifier.QualifierID);
                                        TreeNode qualifierNode = new TreeNode(qualifier.Name);
                                        propTreeNode.Nodes.Add(qualifierNode);
                                        BELLATORLookUpProperties props = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                                        foreach (BELLATORLookUpProperty lookupProp in props)
                                        {
                                            TreeNode siteCompPropNode = new TreeNode(lookupProp.Name);
                                            qualifierNode.Nodes.Add(siteCompPropNode);

                                            // create a new tree node for each property mode
                                            for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                                            {
                                                
                                                BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                                // now lets find the SiteCompGroupProp from the collection
                                                String siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookupProp.LookUpPropertiesID);
                                                BELLATORSiteComponentGroupProperty siteCompGroupProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(siteGroupPropID);

                                                // Same four-part value lookup as in the other
                                                // qualifier branches; a null result adds no leaf.
                                                BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookupProp.LookUpPropertiesID, qualifier.QualifierID, mode.ModeId);
                                                // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                                if (siteCompGroupPropValue != null)
                                                {
                                                    BindingInfo bindInfo = new BindingInfo();
                                                    bindInfo.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                                    bindInfo.SourceObjectID = siteCompGroupPropValue.SiteGroupPropertyQualifierValueID;
                                                    bindInfo.SourceProperty = "PropertyValue";
                                                    bindInfo.SelectedSiteCompGroups.Add(siteCompGroupProp);
                                                    ((CustomCollection)bindInfo.SelectedModes).Add(BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID));
                                                    // The binding names its mode by the mode's display name.
                                                    bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID).ModeDisplayName;
                                                    // The label carries the site component property,
                                                    // lookup property and qualifier names, while
                                                    // SiteComponentName on the next line names the
                                                    // enclosing site component, not the master component
                                                    // or type.
                                                    bindInfo.SiteComponentProperty = siteCompProp.Name + " / " + lookupProp.Name + " / " + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(siteCompGroupPropValue.QualifierID).Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_GROUP_MAPPING");
                                                    bindInfo.SiteComponentName = siteCompItem.Name;

                                                    TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                                                    siteCompPropTreeView.Tag = bindInfo;
                                                    // add it to the tree
                                                    siteCompPropNode.Nodes.Add(siteCompPropTreeView);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    BELLATORLookUpProperties lookUpProperties = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(propType.ID);
                                    foreach (BELLATORLookUpProperty lookupProp in lookUpProperties)
                                    {
                                        TreeNode propNode = new TreeNode(lookupProp.Name);
                                        propTreeNode.Nodes.Add(propNode);
                                        // create a new tree node for each property mode
                                        for (int i = 1; i < BELLATORModel.ProjectModes.Count; ++i)
                                        {
                                            BELLATORMode mode = BELLATORModel.ProjectModes[i];

                                            // now lets find the SiteCompGroupProp from the collection
                                            String siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(siteCompProp.ID, lookupProp.LookUpPropertiesID);
                                            // Null in place of a qualifier ID, as in the other
                                            // data array branches.
                                            BELLATORSiteGroupPropertyQualifierValue siteCompGroupPropValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID, lookupProp.LookUpPropertiesID, null, mode.ModeId);
                                            // there's not guarantee that a mode value will be found in the collection, so lets test for NULL                               
                                            if (siteCompGroupPropValue != null)
                                            {
                                                BindingInfo bindInfo = new BindingInfo();
                                                bindInfo.SourceObjectName = "BELLATORSiteGroupPropertyQualifierValueID";
                                                bindInfo.SourceObjectID = siteCompGroupPropValue.SiteGroupPropertyQualifierValueID;
                                                bindInfo.SourceProperty = "PropertyValue";
                                                // The binding names its mode by the mode's display name.
                                                bindInfo.ModeName = BELLATORModel.ProjectModes.GetModeByID(siteCompGroupPropValue.ModeID).ModeDisplayName;
                                                // Slash without spaces plus the localized data array
                                                // suffix, matching the single component data array
                                                // label.
                                                bindInfo.SiteComponentProperty = siteCompProp.Name + "/" + lookupProp.Name + MessageDispatcher.BELLATORMessages.GetMessageString("SID_DATA_ARRAY_MAPPING");
                                                bindInfo.SiteComponentName = siteCompItem.Name;

                                                TreeNode siteCompPropTreeView = new TreeNode(mode.ModeName);
                                                siteCompPropTreeView.Tag = bindInfo;
                                                // add it to the tree
                                                propNode.Nodes.Add(siteCompPropTreeView);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The header node is the single root here; Sort then orders type, master, site
            // component, property and mode nodes alphabetically at each level.
            trvView.Nodes.Add(plantItemType);
            trvView.Sort();
        }
        /// <summary>
        /// Fills only the shared fields; no property collection is loaded because the tree reads
        /// each site component's Properties directly.
        /// </summary>
        private void InitDataSource()
        {
            // The model's master component collection is used directly rather than loaded afresh.
            this._bellatorMasterComps = BELLATORModel.Model;
            this._bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;

            _bellatorCompTypes = new BELLATORComponentTypes();
            // The only database call here; master components and property types both come from
            // BELLATORModel.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
        }

        // Lists only the properties of the given aggregate.
        private void InitDataSource(BELLATORAggregate aggregate)
        {
            // The aggregate tree walks exactly this filtered collection, so only properties whose
            // aggregate matches AggregateID appear.
            _aggregateProperties = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByAggregate(aggregate.AggregateID);
            this._bellatorMasterComps = BELLATORModel.Model;
            this._bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;

            _bellatorCompTypes = new BELLATORComponentTypes();
            // Component types are loaded here as in the other overloads, after the property fields
            // are set.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
        }

        // Lists only the properties of the given plant item.
        private void InitDataSource(BELLATORSiteComponent siteComponent)
        {
            //set property for buildTree
            _siteComponentProperties = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(siteComponent.SiteComponentID);
            // The shared fields are set after the property collection, in the same order as the
            // aggregate overload.
            this._bellatorMasterComps = BELLATORModel.Model;
            this._bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;

            _bellatorCompTypes = new BELLATORComponentTypes();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
        }

        #endregion Normal Component

        /// <summary>
        /// bind info
        /// </summary>
        public BindingInfo BindInfo
        {
            // Null until an OK click finds a selected leaf, unless a caller has assigned a value
            // first.
            get { return _bindInfo; }
            // btnOk_Click writes through this setter, and only when the selected node carries a
            // BindingInfo.
            set { _bindInfo = value; }
        }

        /// <summary>
        /// btnOk has DialogResult OK, so the dialog closes with OK once the click is handled even
        /// when nothing was bound; a caller has to test BindInfo for null rather than trust the
        /// dialog result alone.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // SelectedNode is null when the user has not selected any node.
            TreeNode SelNode = trvView.SelectedNode;

            if ( SelNode != null )
            {
                // The as cast yields null for nodes without a BindingInfo Tag, which covers the
                // root, property, qualifier and lookup property nodes.
                BindingInfo bindInfo = SelNode.Tag as BindingInfo;

                if ( bindInfo != null )
                {
                    // Stores the same BindingInfo object held in the node's Tag, not a copy.
                    BindInfo = bindInfo;
                }
            }
        }
    }
}
