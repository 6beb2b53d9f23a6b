/*
 * Builds one shared WinForms tree of the objects a formula can refer to, from the hashtable in
 * BELLATORFormulaDataStore.DataSource. GetInstance first loads the static data slots through
 * PreLodeTreeActions. It then adds a site-component root through InitializeTree and an aggregate
 * root through InitializeAggTree, and sorts the tree with TreeNodeSorter. Both builders hand each
 * component or aggregate to the recursive ChildTree, which reads further hashtable slots as
 * property names to walk deeper. Value leaves are made only for modes present in ModeHash, and
 * ObjectIDNodeMap records nodes under ID-based keys so callers can look up the node for an object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Design;
using System.Reflection;
using System.Data;
using Valnoria.BusinessObjects;
using TreeNodeSorter = Valnoria.LightRidge.PEAdvisor.TreeNodeSorter;
namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    /// <summary>
    /// Each node's Tag holds the business object behind it, and its caption is built from names,
    /// attribute names, qualifier names and mode names.
    /// </summary>
    public class FormulaWndTreeView :
        TreeView
    {
        /// <summary>
        /// Keys are of mixed kinds, depending on which branch added the node: a HistTagUID string,
        /// ID text joined to mode ID text, group value IDs joined with lookup, qualifier and mode
        /// IDs, or a raw ID object.
        /// </summary>
        private Dictionary<object, TreeNode> objectIDNodeMap = new Dictionary<object, TreeNode>();

        /// <summary>
        /// Private, so the only instance is the one GetInstance creates and keeps in
        /// formulaWindoTreeView.
        /// </summary>
        private FormulaWndTreeView()
        {
        }
        /// <summary>
        /// Replacing the map does not touch the nodes, and GetInstance clears whatever map is set
        /// here before it rebuilds.
        /// </summary>
        public Dictionary<object, TreeNode> ObjectIDNodeMap
        {
            set { objectIDNodeMap = value; }
            get { return objectIDNodeMap; }
        }
        /// <summary>
        /// The shared instance stays alive across calls, so emptying its Nodes is what makes the
        /// next GetInstance rebuild.
        /// </summary>
        private static FormulaWndTreeView formulaWindoTreeView = null;
        /// <summary>
        /// Slot 0 of htdataSource, holding the top-level items that both builders loop over.
        /// </summary>
        private static CustomCollection dataSource = null;
        /// <summary>
        /// Integer-keyed slots. Slot 0 holds the items, slot 1 a root caption for history data,
        /// slot 6 optional lookup qualifiers, and other slots are read as property names by
        /// InitializeTree and ChildTree. A missing key reads as null.
        /// </summary>
        private static Hashtable htdataSource = new Hashtable();
        /// <summary>
        /// Used only to turn a qualifier value's LookUpQualifierID into its qualifier. It is
        /// replaced only when slot 6 is non-null; otherwise the earlier or empty collection stays.
        /// </summary>
        private static BELLATORLookUpQualifiers _bellatorLkupQualifiers = new BELLATORLookUpQualifiers();
        /// <summary>
        /// Reloaded from BELLATORModel.ChildModel.Qualifiers on every build.
        /// </summary>
        private static BELLATORQualifiers _bellatorQualifiers = new BELLATORQualifiers();
        /// <summary>
        /// Maps mode IDs to display names. Only values whose ModeID is a key get a node, and the
        /// name becomes the " -name" suffix of the caption, so an empty map leaves every value leaf
        /// out.
        /// </summary>
        private static Dictionary<object, string> modesHash = new Dictionary<object, string>();

        /// <summary>
        /// The map is read only while the tree is built, so a change shows only after Nodes is
        /// cleared and GetInstance runs again.
        /// </summary>
        public static Dictionary<object, string> ModeHash
        {
            set { modesHash = value; }
            get { return modesHash; }
        }

        /// <summary>
        /// Builds the tree only on first use or when Nodes is empty. Clearing Nodes is the way to
        /// force a reload from the current BELLATORFormulaDataStore. ObjectIDNodeMap is cleared
        /// before a rebuild, so the map holds only the nodes of the new tree.
        /// </summary>
        public static FormulaWndTreeView GetInstance()
        {
            if (formulaWindoTreeView == null)
            {
                formulaWindoTreeView = new FormulaWndTreeView();
                // PreLodeTreeActions must come first because both builders read the static slots
                // it fills; without it they would use whatever the previous build left.
                formulaWindoTreeView.PreLodeTreeActions();
                formulaWindoTreeView.InitializeTree();
                formulaWindoTreeView.InitializeAggTree();
                // Set only after both roots are added, so the sort covers the finished tree.
                formulaWindoTreeView.TreeViewNodeSorter = new TreeNodeSorter();
                formulaWindoTreeView.Sort();
            }
            else if (formulaWindoTreeView.Nodes.Count == 0)
            {
                // Cleared before the rebuild so that keys from the old tree neither point at
                // detached nodes nor collide with new ones. Some Add calls in the builders throw
                // on a repeated key.
                formulaWindoTreeView.objectIDNodeMap.Clear();
                formulaWindoTreeView.PreLodeTreeActions();
                formulaWindoTreeView.InitializeTree();
                formulaWindoTreeView.InitializeAggTree();
                formulaWindoTreeView.TreeViewNodeSorter = new TreeNodeSorter();
                formulaWindoTreeView.Sort();
            }
            return formulaWindoTreeView;
        }
        /// <summary>
        /// Refreshes the static slots from the current data store. The cast expects DataSource to
        /// be a Hashtable with a CustomCollection at key 0.
        /// </summary>
        private void PreLodeTreeActions()
        {
            htdataSource = BELLATORFormulaDataStore.DataSource as Hashtable;
            dataSource = htdataSource[0] as CustomCollection;
            // Slot 6 is optional; when it is absent, _bellatorLkupQualifiers keeps its earlier
            // value.
            if (htdataSource[6] != null)
            {
                _bellatorLkupQualifiers = htdataSource[6] as BELLATORLookUpQualifiers;
            }
            _bellatorQualifiers = BELLATORModel.ChildModel.Qualifiers;
        }
        /// <summary>
        /// Builds the second root: one node per aggregate found in the data slots, each with its
        /// aggregate properties added beneath it by ChildTree.
        /// </summary>
        private void InitializeAggTree()
        {
            TreeNode tr = null;
            // When the formula belongs to an aggregate property value, only aggregates listed in
            // BELLATORFormulaDataStore.Aggregates are shown.
            bool isAggregateSource = false;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
                isAggregateSource = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregateSource = true;

            // Declared outside the item loop, so aggregate nodes are made on the first pass over
            // dataSource only, because later passes find every name already present. If dataSource
            // is empty, the loop never runs and the root stays empty.
            Hashtable aggHash = new Hashtable();
            // History data takes its root caption from slot 1; any other data gets a fixed
            // caption.
            if (dataSource.ItemType == typeof(BELLATORHistData))
                tr = new TreeNode(htdataSource[1].ToString());
            else
            {
                tr = new TreeNode("Aggregates");
            }
            tr.Expand();
            try
            {
                for (int i = 0; i < dataSource.Count; i++)
                {
                    string propName = "";
                    if (dataSource.ItemType == typeof(BELLATORHistData))
                    {
                        propName = "HistTag";
                    }
                    else
                    {
                        propName = "ID";
                    }
                    string itmName = dataSource[i].GetType().GetProperty(propName).GetValue(dataSource[i], null) == null ? "" : dataSource[i].GetType().GetProperty(propName).GetValue(dataSource[i], null).ToString();
                    TreeNode tn = null;
                    if (propName != "ID")
                    {
                        tn = new TreeNode(itmName);
                        tn.Tag = dataSource[i];
                    }
                    CustomCollection objColl = null;
                    int index = 0;
                    // If several slots hold BELLATORAggregates, the last one wins. index + 1 is then
                    // the slot that names the next level.
                    for (int j = 0; j < htdataSource.Count; j++)
                    {
                        // GetType is called on every slot value, so a null slot throws, and the
                        // catch below ends the build with the nodes made so far.
                        if (htdataSource[j].GetType() == typeof(BELLATORAggregates))
                        {
                            objColl = htdataSource[j] as CustomCollection;
                            index = j;
                        }
                    }
                    // If no slot held BELLATORAggregates, objColl is null here; the exception is
                    // caught, and the root is left without children.
                    if (objColl.ItemType == typeof(BELLATORAggregate))
                    {
                        for (int k = 0; k < objColl.Count; k++)
                        {
                            string propNameInner = objColl[k].GetType().GetProperty("Name").GetValue(objColl[k], null) == null ? "" : objColl[k].GetType().GetProperty("Name").GetValue(objColl[k], null).ToString();
                            string propNameIDInner = objColl[k].GetType().GetProperty("AggregateID").GetValue(objColl[k], null) == null ? "" : objColl[k].GetType().GetProperty("AggregateID").GetValue(objColl[k], null).ToString();
                            // Keyed by name, so of two aggregates with the same name only the
                            // first is shown. The stored AggregateID is not read again; the
                            // hashtable serves only this check.
                            if (!aggHash.ContainsKey(propNameInner))
                            {
                                aggHash.Add(propNameInner, propNameIDInner);
                                if (isAggregateSource)
                                {
                                    if (BELLATORFormulaDataStore.Aggregates.ContainsKey(propNameIDInner))
                                    {
                                        // Both a key and a non-null entry are needed, so a key
                                        // mapped to null hides the aggregate just as a missing key
                                        // does.
                                        if (BELLATORFormulaDataStore.Aggregates[propNameIDInner] != null)
                                        {

                                            tn = new TreeNode(propNameInner);
                                            tn.Tag = objColl[k];
                                            tr.Nodes.Add(tn);
                                            CustomCollection _objChildAggregateProperty = objColl[k].GetType().GetProperty("AggregateProperties").GetValue(objColl[k], null) as CustomCollection;
                                            // Aggregate properties go to ChildTree's
                                            // aggregate-property branch, which makes one leaf for
                                            // each entry of a property's Values collection whose
                                            // mode is in modesHash.
                                            ChildTree(_objChildAggregateProperty, tn, htdataSource, index + 1, "Values");

                                        }
                                    }
                                }
                                else
                                {
                                    tn = new TreeNode(propNameInner);
                                    tn.Tag = objColl[k];
                                    tr.Nodes.Add(tn);
                                    CustomCollection _objChildAggregateProperty = objColl[k].GetType().GetProperty("AggregateProperties").GetValue(objColl[k], null) as CustomCollection;
                                    ChildTree(_objChildAggregateProperty, tn, htdataSource, index + 1, "Values");
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            // Runs after the try, so the root is added even when an exception cut the loop short.
            this.Nodes.Add(tr);
        }
        /// <summary>
        /// Builds the first root. With more than two slots, the collection named by slot 2 on each
        /// item supplies site components, each with its properties added below by ChildTree. With
        /// two slots or fewer, history items become flat leaves keyed by HistTagUID.
        /// </summary>
        private void InitializeTree()
        {
            TreeNode tr = null;
            bool isAggregateSource = false;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregatePropertyValue).ToString())
                isAggregateSource = true;
            if (BELLATORFormulaDataStore.ObjectSource == typeof(BELLATORAggregateGroupedPropertyValue).ToString())
                isAggregateSource = true;
            if (dataSource.ItemType == typeof(BELLATORHistData))
                tr = new TreeNode(htdataSource[1].ToString());
            else
            {
                tr = new TreeNode("SiteComponents");
            }
            tr.Expand();
            try
            {
                for (int i = 0; i < dataSource.Count; i++)
                {
                    string propName = "";
                    if (dataSource.ItemType == typeof(BELLATORHistData))
                    {
                        propName = "HistTag";
                    }
                    else
                    {
                        propName = "ID";
                    }
                    string itmName = dataSource[i].GetType().GetProperty(propName).GetValue(dataSource[i], null) == null ? "" : dataSource[i].GetType().GetProperty(propName).GetValue(dataSource[i], null).ToString();
                    TreeNode tn = null;
                    // Only history items get a node here; for ID-named items tn stays null until a
                    // component node replaces it.
                    if (propName != "ID")
                    {
                        tn = new TreeNode(itmName);
                        tn.Tag = dataSource[i];
                    }
                    object obj = dataSource[i];
                    CustomCollection _objChild = null;
                    int index = 2;
                    // More than two slots means slot 2 holds the name of a collection property on
                    // each item; otherwise the items themselves become the leaves.
                    if (htdataSource.Count > 2)
                    {

                        // If the named property's value is not a CustomCollection, the cast gives
                        // null, and the next line throws into the catch.
                        _objChild = obj.GetType().GetProperty(htdataSource[index].ToString()).GetValue(obj, null) as CustomCollection;
                        if (_objChild.ItemType == typeof(BELLATORSiteComponent))
                        {
                            for (int j = 0; j < _objChild.Count; j++)
                            {
                                string propNameInner = _objChild[j].GetType().GetProperty("Name").GetValue(_objChild[j], null) == null ? "" : _objChild[j].GetType().GetProperty("Name").GetValue(_objChild[j], null).ToString();
                                string propNameIDInner = _objChild[j].GetType().GetProperty("SiteComponentID").GetValue(_objChild[j], null) == null ? "" : _objChild[j].GetType().GetProperty("SiteComponentID").GetValue(_objChild[j], null).ToString();

                                // Formulas of aggregate property values see only components whose
                                // SiteComponentID is a key in the store's SiteComponents with a
                                // non-null value.
                                if (isAggregateSource)
                                {
                                    if (BELLATORFormulaDataStore.SiteComponents.ContainsKey(propNameIDInner))
                                    {
                                        if (BELLATORFormulaDataStore.SiteComponents[propNameIDInner] != null)
                                        {
                                            tn = new TreeNode(propNameInner);
                                            tn.Tag = _objChild[j];
                                            tr.Nodes.Add(tn);
                                            CustomCollection _objChildProperty = _objChild[j].GetType().GetProperty("Properties").GetValue(_objChild[j], null) as CustomCollection;
                                            // index + 1 is 3 here, so on each property ChildTree
                                            // reads slot 4 for grouped attributes and slot 5 for
                                            // their values.
                                            ChildTree(_objChildProperty, tn, htdataSource, index + 1, "Values");
                                        }
                                    }
                                }
                                else
                                {
                                    tn = new TreeNode(propNameInner);
                                    tn.Tag = _objChild[j];
                                    tr.Nodes.Add(tn);
                                    CustomCollection _objChildProperty = _objChild[j].GetType().GetProperty("Properties").GetValue(_objChild[j], null) as CustomCollection;
                                    ChildTree(_objChildProperty, tn, htdataSource, index + 1, "Values");
                                }
                            }
                        }
                    }
                    else {
                        if (dataSource.ItemType == typeof(BELLATORHistData))
                        {
                            BELLATORHistData lhd = dataSource[i] as BELLATORHistData;
                            string _formulaId = lhd.FormulaID;
                            bool _addToTree = true;
                            // A history item is hidden only when its formula ID resolves to a
                            // formula whose Expression is null or empty. Having no ID, or an ID
                            // with no formula, keeps the item.
                            if (_formulaId != null && _formulaId != "")
                            {
                                BELLATORFormula lf = BELLATORModel.FormulasObj.GetFormulaObjFromID(_formulaId);
                                if (lf != null)
                                {
                                    if (lf.Expression == null || lf.Expression == "")
                                    {
                                        _addToTree = false;
                                    }
                                }
                            }
                            if (_addToTree)
                            {
                                string _histTagUID = dataSource[i].GetType().GetProperty("HistTagUID").GetValue(dataSource[i], null).ToString();
                                // Dictionary.Add throws on a repeated HistTagUID; the catch then
                                // ends the loop, so later items are left out.
                                objectIDNodeMap.Add(_histTagUID, tn);
                                tr.Nodes.Add(tn);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Added even after a swallowed exception, holding whatever nodes were built.
            this.Nodes.Add(tr);
        }

        /// <summary>
        /// Adds one level of nodes under sc for childData and recurses for deeper levels. index
        /// points at the hashtable slot that names the next child collection, and sValues names the
        /// value collection read by the property branches. The item type decides both the caption
        /// and the branch.
        /// </summary>
        private void ChildTree(CustomCollection childData, TreeNode sc, Hashtable htdataSource, int index, string sValues)
        {
            for (int i = 0; i < childData.Count; i++)
            {
                object propName = null;
                object propNameID = null;
                string qualifierName = "";
                // Caption and ID come first. Group properties use AttributeName and
                // GroupPropertyID, qualifier values use a lookup property or qualifier name with
                // SiteGroupPropertyQualifierValueID, and any other type uses Name and ID.
                if (childData.ItemType == typeof(BELLATORSiteComponentGroupProperty))
                {
                    propName = childData[i].GetType().GetProperty("AttributeName").GetValue(childData[i], null);
                    propNameID = childData[i].GetType().GetProperty("GroupPropertyID").GetValue(childData[i], null);
                }
                else if (childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    object oLookID = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                    // Without a lookup qualifier, the caption comes from the lookup property's
                    // name. With one, the qualifier name goes into qualifierName, and that is what the
                    // group qualifier branch shows.
                    if (oLookID == null)
                    {
                        object lkPropID = childData[i].GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i], null);
                        propName = BELLATORModel.ChildModel.LookUpProperties.getLookUpPropertyForLkupPropID(lkPropID.ToString()).Name.ToString(SymConverter.Culture);
                    }
                    else
                    {
                        BELLATORLookUpQualifier lkQ = _bellatorLkupQualifiers.getLookUpQualifierForLkupQualifierID(oLookID.ToString());
                        qualifierName = _bellatorQualifiers.getQualifierObjectForQualifierID(lkQ.QualifierID.ToString(SymConverter.Culture)).Name.ToString(SymConverter.Culture);
                        // propName then holds the lookup qualifier ID; the caption shown for this
                        // value is built from qualifierName instead.
                        propName = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                    }
                    propNameID = childData[i].GetType().GetProperty("SiteGroupPropertyQualifierValueID").GetValue(childData[i], null);
                }
                else
                {
                    propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i], null);
                    propNameID = childData[i].GetType().GetProperty("ID").GetValue(childData[i], null);
                }
                // A site component property gets one leaf for each entry of its sValues collection
                // whose ModeID is in modesHash, and then, optionally, its grouped attributes.
                if (childData.ItemType == typeof(BELLATORSiteComponentProperty))
                {
                    CustomCollection _objSSIteComponents = childData[i].GetType().GetProperty(sValues).GetValue(childData[i], null) as CustomCollection;
                    for (int j = 0; j < _objSSIteComponents.Count; j++)
                    {
                        object oModeID = _objSSIteComponents[j].GetType().GetProperty("ModeID").GetValue(_objSSIteComponents[j], null);
                        if (modesHash.ContainsKey(oModeID))
                        {
                           
                            if (propName != null)
                            {
                                TreeNode tn = new TreeNode(propName.ToString() + " -" + modesHash[oModeID]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                // The key is ID text joined to mode ID text, so ID 12 in mode 3
                                // gives "123". Each matching value adds a node, but only the first
                                // node for a key is kept in the map.
                                if (!objectIDNodeMap.ContainsKey(propNameID.ToString() + oModeID.ToString()))
                                    objectIDNodeMap.Add(propNameID.ToString() + oModeID.ToString(), tn);
                            }
                        }
                    }
                    // Grouped attributes need both ShowGroupedAttributes and slot index + 1.
                    // Called from InitializeTree, index is 3, so slot 4 names the group property
                    // collection and slot 5 the collection of their values.
                    if (BELLATORFormulaDataStore.ShowGroupedAttributes)
                    {
                    if (htdataSource[index + 1] != null)
                    {
                        
                        propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i], null);
                        string propNameSCPpty= propName.ToString();
                        CustomCollection _objChildPpty = childData[i].GetType().GetProperty(htdataSource[index + 1].ToString()).GetValue(childData[i], null) as CustomCollection;
                        object oPptyTypeID = childData[i].GetType().GetProperty("Type").GetValue(childData[i], null);
                        bool bIsDataArray = false;
                        if (oPptyTypeID != null)
                            bIsDataArray = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(oPptyTypeID.ToString()).IsDataArray;
                        if (_objChildPpty.Count > 0)
                        {
                            for (int j = 0; j < _objChildPpty.Count; j++)
                            {
                                propName = _objChildPpty[j].GetType().GetProperty("AttributeName").GetValue(_objChildPpty[j], null);
                                propNameID = _objChildPpty[j].GetType().GetProperty("GroupPropertyID").GetValue(_objChildPpty[j], null);

                                // Gated on slot index, while the values collection comes from the
                                // property named by slot index + 2. That collection is used only
                                // in the non-array branch.
                                if (htdataSource[index] != null)
                                {

                                    CustomCollection _objChildPptyValues = _objChildPpty[j].GetType().GetProperty(htdataSource[index + 2].ToString()).GetValue(_objChildPpty[j], null) as CustomCollection;
                                    if (bIsDataArray)
                                    {
                                        CustomCollection _values = _objChildPpty[j].GetType().GetProperty("GroupPptiesQualifierValues").GetValue(_objChildPpty[j], null) as CustomCollection;
                                        for (int h = 0; h < _values.Count; h++)
                                        {
                                            object oModeID = _values[h].GetType().GetProperty("ModeID").GetValue(_values[h], null);
                                            object opropID = _values[h].GetType().GetProperty("GroupPropertyID").GetValue(_values[h], null);
                                            object oLookID = _values[h].GetType().GetProperty("LookUpQualifierID").GetValue(_values[h], null);
                                            object lkPropID = _values[h].GetType().GetProperty("LookUpPropertiesID").GetValue(_values[h], null);
                                            string sQualID = oLookID == null ? "" : oLookID.ToString();
                                            if (modesHash.ContainsKey(oModeID))
                                            {
                                               
                                                if (propName != null)
                                                {
                                                    // Attribute A of property P in mode M reads "A [P]
                                                    // -M". These leaves go straight under sc, beside the
                                                    // property leaves.
                                                    TreeNode tn = new TreeNode(propName.ToString() + " ["+ propNameSCPpty+"] -" + modesHash[oModeID]);
                                                    tn.Tag = _values[h];
                                                    sc.Nodes.Add(tn);

                                                    // The key joins the group property, lookup property,
                                                    // qualifier and mode IDs; a value with no qualifier
                                                    // adds empty text.
                                                    if (!objectIDNodeMap.ContainsKey(opropID.ToString() + lkPropID.ToString() + sQualID + oModeID.ToString()))
                                                        objectIDNodeMap.Add(opropID.ToString() + lkPropID.ToString() + sQualID + oModeID.ToString(), tn);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A non-array attribute becomes an expanded node whose
                                        // children are its qualifier values.
                                        TreeNode tn = new TreeNode(propName.ToString() + " [" + propNameSCPpty + "]");
                                        tn.Tag = _objChildPpty[j]; 
                                        sc.Nodes.Add(tn);
                                        tn.Expand();
                                        // index + 2 and "GroupPptiesQualifierValues" send the
                                        // values to the group-value branch below, which does not
                                        // read index.
                                        ChildTree(_objChildPptyValues, tn, htdataSource, index + 2, "GroupPptiesQualifierValues");
                                    }
                                }
                            }
                        }
                    }}
                   
                }
                else if (childData.ItemType == typeof(BELLATORSiteComponentGroupProperty) || childData.ItemType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                {
                    // Group items reach here only as qualifier values. Nodes are added only when a
                    // qualifier name was resolved into qualifierName, so values without a qualifier add
                    // nothing.
                    if (sValues == "GroupPptiesQualifierValues")
                    {
                        object oModeID = childData[i].GetType().GetProperty("ModeID").GetValue(childData[i], null);
                        object opropID = childData[i].GetType().GetProperty("GroupPropertyID").GetValue(childData[i], null);
                        object oLookID = childData[i].GetType().GetProperty("LookUpQualifierID").GetValue(childData[i], null);
                        object lkPropID = childData[i].GetType().GetProperty("LookUpPropertiesID").GetValue(childData[i], null);
                        string sQualID = oLookID == null ? "" : oLookID.ToString();
                        if (modesHash.ContainsKey(oModeID))
                        {
                           
                            if (qualifierName != "")
                            {
                                TreeNode tn = new TreeNode(qualifierName + " -" + modesHash[oModeID]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                tn.Expand();
                                // Same key form as the data-array leaves, so a value reached
                                // either way maps to the same key, and the first node stored for
                                // it wins.
                                if (!objectIDNodeMap.ContainsKey(opropID.ToString() + lkPropID.ToString() + sQualID + oModeID.ToString()))
                                    objectIDNodeMap.Add(opropID.ToString() + lkPropID.ToString() + sQualID + oModeID.ToString(), tn); 
                            }
                        }
                    }
                }
                else if (childData.ItemType == typeof(BELLATORAggregateProperty))
                {
                    // An aggregate property gets one leaf for each entry of its sValues collection
                    // with a known mode, keyed like site component property leaves: ID text plus
                    // mode ID text.
                    CustomCollection _objSSIteComponents = childData[i].GetType().GetProperty(sValues).GetValue(childData[i], null) as CustomCollection;
                    for (int j = 0; j < _objSSIteComponents.Count; j++)
                    {
                        object oModeID = _objSSIteComponents[j].GetType().GetProperty("ModeID").GetValue(_objSSIteComponents[j], null);
                        propName = childData[i].GetType().GetProperty("Name").GetValue(childData[i], null);
                        propNameID = childData[i].GetType().GetProperty("ID").GetValue(childData[i], null);
                        if (modesHash.ContainsKey(oModeID))
                        {
                          
                            if (propName != null)
                            {
                                TreeNode tn = new TreeNode(propName.ToString() + " -" + modesHash[oModeID]);
                                tn.Tag = childData[i];
                                sc.Nodes.Add(tn);
                                if (!objectIDNodeMap.ContainsKey(propNameID.ToString() + oModeID.ToString()))
                                    objectIDNodeMap.Add(propNameID.ToString() + oModeID.ToString(), tn);
                            }
                        }
                    }
                }
                else
                {
                    // Any other item type becomes a plain node captioned by Name, and slot index
                    // names its child collection for the next level.
                    if (propName != null)
                    {
                        TreeNode tn = new TreeNode(propName.ToString());
                        tn.Tag = childData[i];
                        sc.Nodes.Add(tn);
                        // Keyed by the raw ID object. Add throws on a repeat, which ends the
                        // calling builder's loop through its catch.
                        objectIDNodeMap.Add(propNameID, tn);
                        // A missing slot reads as null from the Hashtable, which stops the
                        // recursion; each level moves one slot further on.
                        if (htdataSource[index] != null)
                        {
                            CustomCollection _objChildPpty = childData[i].GetType().GetProperty(htdataSource[index].ToString()).GetValue(childData[i], null) as CustomCollection;
                            ChildTree(_objChildPpty, tn, htdataSource, index + 1, "");
                        }
                    }
                }
            }
        }
    }
}
