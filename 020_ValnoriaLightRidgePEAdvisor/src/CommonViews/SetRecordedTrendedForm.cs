/*
 * Lets the user choose which site component properties are recorded for the current user or, when
 * opened for trends, trended, per plant item and per master attribute. BindTree fills the left
 * tree (master plant item, a "Plant Items" header, one node per site component) and the right tree
 * ("Master Attributes" header, one node per master property) from header cell ID lists. It checks
 * and colours the nodes from the model's user-specific entries. Check changes in either tree go
 * into pending entry collections, one per user and site component property, and each processed
 * change ends in RefreshScreen, which re-evaluates both trees. Apply commits the pending entries;
 * Cancel rolls back updated site component properties. The refreshScreen field decides whether
 * programmatic check changes are handled by the AfterCheck handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Valnoria;
using Valnoria.LightRidge.PEAdvisor.CommonViews;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    public partial class SetRecordedTrendedForm : Form
    {
        /// <summary>
        /// Application object read from the AppDomain slot in the constructor; it supplies the user
        /// ID for every entry lookup and the DB manager used by Apply. The "as" cast leaves it null
        /// if the slot holds another type.
        /// </summary>
        private BELLATORApp _bellatorApp = null;
        private bool _isTrended = false;
        private List<string> _listSelectedCompCollection = new List<string>();
        private List<string> _listSelectedAttributes = new List<string>();
        //Header
        private TreeNode _siteItemsHeaderNode = null;
        List<string> checkedAttrListForRec = new List<string>();
        List<string> unCheckedAttrListForRec = new List<string>();

        List<string> checkedAttrListForTrend = new List<string>();
        List<string> unCheckedAttrListForTrend = new List<string>();
        List<string> trendedMasterPropID = new List<string>();
        List<string> nonTrendedMPID = new List<string>();
        List<string> trendedSC = new List<string>();
        List<string> trendedSCP = new List<string>();
        /// <summary>
        /// Distinct master property IDs from the attribute header cells, filled by
        /// PopulateSCPandMPList; the outer loop of both BindTree and RefreshScreen walks it.
        /// </summary>
        List<string> mpList = new List<string>();
        List<string> siteCompList = new List<string>();
        /// <summary>
        /// Names, not IDs, of site components that have at least one tracked entry for a listed
        /// attribute; rebuilt in each evaluation pass and used as keys into the name-to-node table.
        /// </summary>
        List<string> recordedSCList = new List<string>();
        List<string> recordedMasterPropID = new List<string>();
        List<string> recordedSCP = new List<string>();
        List<string> nonRecMPID = new List<string>();
        List<string> nonRecSCP = new List<string>();
        /// <summary>
        /// These three lists sort master property IDs into fully, partly and not tracked; each pass
        /// clears and refills them.
        /// </summary>
        List<string> allRecordedList = new List<string>();
        List<string> partiallyRecordedList = new List<string>();
        List<string> notRecordedList = new List<string>();
        /// <summary>
        /// Copied from BindTree's isTrended and read by RefreshScreen and both AfterCheck handlers
        /// to pick the trended branch over the recorded one; it is separate from the constructor's
        /// flag.
        /// </summary>
        private bool calledFromTrendsWindow = false;
        /// <summary>
        /// Site component IDs whose properties take part in the evaluation and in attribute check
        /// changes. BindTree clears and refills it, RefreshScreen only adds to it, and the
        /// left-tree handler adds or removes an ID as its node is checked or unchecked.
        /// </summary>
        List<string> sitCompIDWithRecordedAttributes = new List<string>();
        /// <summary>
        /// Master property IDs for which at least one plant item has a tracked entry; a plant item
        /// counts as partial only for an attribute in this list.
        /// </summary>
        List<string> recordedMasterPropList = new List<string>();
        List<string> recSCPHas = new List<string>();

        /// <summary>
        /// Pending recorded entries, one per user and site component property; IsTracked on each
        /// holds the latest check state, and Apply turns them into adds or deletes.
        /// </summary>
        BELLATORUserSpecificRecordedProperties useSpecificAtts = new BELLATORUserSpecificRecordedProperties();
        /// <summary>
        /// Trended counterpart of the pending recorded entries, filled only while
        /// calledFromTrendsWindow is set.
        /// </summary>
        BELLATORUserSpecificTrendedProperties useSpecificTrAttrs = new BELLATORUserSpecificTrendedProperties();
        /// <summary>
        /// Master property IDs whose recorded entries follow plant item check changes in the left
        /// tree; BindTree adds to it and does not clear it.
        /// </summary>
        List<string> mpS = new List<string>();
        /// <summary>
        /// Trended counterpart of mpS, filled by the trended branch of BindTree and by attribute
        /// checks in trended mode.
        /// </summary>
        List<string> tMps = new List<string>();
        List<string> notRecordedSCP = new List<string>();
        List<string> notRecordedMP = new List<string>();
        private string _masterPlantItemName;
        /// <summary>
        /// Gate for the AfterCheck handlers: a programmatic check change is handled only while this
        /// is true. GetAllChildNodes sets it so cascaded changes are handled; RefreshScreen clears
        /// it before its own checks so they are not.
        /// </summary>
        bool refreshScreen = false;

        List<string> scs = new List<string>();
        List<string> scpS = new List<string>();

        List<string> removedSCList = new List<string>();

        /// <summary>
        /// Builds the designer controls, then reads the shared application object and turns on
        /// checkboxes for the left tree; the right tree already has them from the designer.
        /// </summary>
        public SetRecordedTrendedForm(bool isTrended)
        {
            InitializeComponent();


            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _isTrended = isTrended;
            treeViewLeftRecordedTrended.CheckBoxes = true;
        }


        /// <summary>
        /// Appends the IDs of the header cells to siteCompList and mpList, skipping duplicates; it
        /// does not clear them, so BindTree clears both first. Every element must be a CellHeader,
        /// or the foreach cast throws. The last two parameters are not read.
        /// </summary>
        public void PopulateSCPandMPList(ArrayList compHeaderCellList, ArrayList attributeHeaderCellList, string masterPlantItemName, bool isTrended)
        {
            foreach (CellHeader cell in compHeaderCellList)
            {
                if (!siteCompList.Contains(cell.ID))
                {
                    siteCompList.Add(cell.ID);

                }
            }
            foreach (CellHeader cell in attributeHeaderCellList)
            {
                if (!mpList.Contains(cell.ID))
                    mpList.Add(cell.ID);
            }
        }


        /// <summary>
        /// Rebuilds both trees from scratch for one opening of the form. A first pass creates the
        /// plant item nodes and finds which plant items and attributes have entries in the model; a
        /// second pass classifies each attribute as fully, partly or not tracked. Last, it checks
        /// and colours the nodes from that result. RefreshScreen works on the nodes built here and
        /// returns early until this has run.
        /// </summary>
        public void BindTree(ArrayList compHeaderCellList, ArrayList attributeHeaderCellList, string masterPlantItemName, bool isTrended)
       {
            _masterPlantItemName = masterPlantItemName;

            recordedSCList.Clear();
            // Check changes left pending by an opening that was cancelled are not applied later.
            useSpecificAtts.Clear();
            useSpecificTrAttrs.Clear();
              
            // Set when any attribute is only partly tracked, to colour the attribute header
            // orange-red at the end.
            bool foundOneRecored = false;
            calledFromTrendsWindow = isTrended;
            siteCompList.Clear();
            mpList.Clear();
            recordedSCP.Clear();
            recordedMasterPropID.Clear();
            nonRecSCP.Clear();
            nonRecMPID.Clear();

            scs.Clear();
            scpS.Clear();

            recordedMasterPropList.Clear();
            treeViewLeftRecordedTrended.Nodes.Clear(); 
            treeViewRightRecordedTrendedAttr.Nodes.Clear();
    
            // Root of the right tree; RefreshScreen takes it back as the first root node and finds
            // the attribute nodes under it by name.
            TreeNode attrHeaderNode = new TreeNode("Master Attributes");
            attrHeaderNode.Name = "Master Attributes";
            treeViewRightRecordedTrendedAttr.Nodes.Add(attrHeaderNode);
            // Must run after the clears above, since PopulateSCPandMPList only appends.
            PopulateSCPandMPList(compHeaderCellList, attributeHeaderCellList, masterPlantItemName, isTrended);            

            notRecordedList.Clear();
            partiallyRecordedList.Clear();
            allRecordedList.Clear();

            // Names of plant items that lack an entry for an attribute some other plant item has;
            // these are coloured orange-red at the end.
            List<string> parialScp = new List<string>();
            parialScp.Clear();

            string temp = "";

            // RefreshScreen finds this node as the first root and the header below it by the name
            // "Plant Items", so the two names set here must stay in step with that lookup.
            TreeNode masterPlantNode = new TreeNode(masterPlantItemName);
            masterPlantNode.Name = masterPlantItemName;
            treeViewLeftRecordedTrended.Nodes.Add(masterPlantNode);

            TreeNode headerSiteCompNode = new TreeNode("Plant Items");
            headerSiteCompNode.Name = "Plant Items";
            masterPlantNode.Nodes.Add(headerSiteCompNode);
      
            sitCompIDWithRecordedAttributes.Clear(); 

            // Maps a site component name to its tree node, so each name gets one node even though
            // the loops below visit each plant item once per attribute.
            Hashtable ht = new Hashtable();

    
            // First pass: for every attribute and plant item pair, look up the site component
            // property and the user's entry for it in the model.
            foreach (string masterPropId in mpList)
            {


                foreach (string siteCompId in siteCompList)
                {

                    BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteCompId, masterPropId);

                    BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompId);
                    // siteCompNode stays null on every later visit of the same plant item, so the
                    // check below applies only on the visit that created the node; the
                    // recordedSCList loop further down checks the rest.
                    TreeNode siteCompNode = null;
                    if (siteCompObj != null)
                    {
                        temp = siteCompObj.Name;
                        if (!ht.ContainsKey(siteCompObj.Name))
                        {
                            siteCompNode = new TreeNode(siteCompObj.Name);
                            siteCompNode.Tag = siteCompId;
                            siteCompNode.Name = siteCompObj.Name;
                            headerSiteCompNode.Nodes.Add(siteCompNode);
                            ht.Add(siteCompObj.Name, siteCompNode);
                        }
                    }

                    // Recorded mode reads UserSpecificRecordedProperties and fills mpS; trended
                    // mode reads UserSpecificTrendedProperties and fills tMps. Both fill the same
                    // plant item and attribute lists.
                    if (!isTrended)
                    {
                        if (scp != null)
                        {
                            // Only the model's saved entries are read here; pending entries were
                            // cleared above.
                            BELLATORUserSpecificRecordedProperty usAtt = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                            if (usAtt != null)
                            {
                                if (!isTrended)
                                {
                                                                        

                                    if (siteCompNode != null)
                                    {

                                        // Setting Checked raises AfterCheck with an Unknown
                                        // action, which the handler processes only when
                                        // refreshScreen is true.
                                        if (!siteCompNode.Checked) siteCompNode.Checked = true;
                                    }

                                    if (!sitCompIDWithRecordedAttributes.Contains(siteCompId))
                                    {
                                        sitCompIDWithRecordedAttributes.Add(siteCompId);
                                    }
                                    if (!recordedMasterPropList.Contains(masterPropId))
                                    {
                                        recordedMasterPropList.Add(masterPropId);
                                    }
                                    if (!mpS.Contains(masterPropId))
                                    {
                                        mpS.Add(masterPropId);
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        if (scp != null)
                        {
                            BELLATORUserSpecificTrendedProperty usTrendedAttr = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                            if (usTrendedAttr != null)
                            {

                                if (siteCompNode != null)
                                {

                                    if (!siteCompNode.Checked) siteCompNode.Checked = true;
                                }
                                if (!sitCompIDWithRecordedAttributes.Contains(siteCompId))
                                {
                                    sitCompIDWithRecordedAttributes.Add(siteCompId);
                                }
                                if (!recordedMasterPropList.Contains(masterPropId))
                                {
                                    recordedMasterPropList.Add(masterPropId);
                                }
                                if (!tMps.Contains(masterPropId))
                                {
                                    tMps.Add(masterPropId);
                                }
                            }
                        }
                    }
                }
            }


            bool foundAtLeastOneMPorSCP = false;

            foreach (string masterPropId in mpList)
            {

                // Both flags start true and are only ever cleared: a missing entry clears
                // "tracked" and a found entry clears "no tracked", so their pair after the loop
                // tells the case.
                bool isAnyScpHasNoTrackedAttribute = true;
                bool isAnyScpHasTrackedAttribute = true;
                // Only plant items found with at least one entry are compared, so a plant item
                // with no entries at all does not make an attribute partial.
                foreach (string siteCompId in sitCompIDWithRecordedAttributes)
                {
                    
                    BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteCompId, masterPropId);
                    
                    BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompId);

                    temp = siteCompObj.Name;
                    
                    if (scp != null)
                    {
                        if (!isTrended)
                        {
                            BELLATORUserSpecificRecordedProperty usAtt = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                            if (usAtt == null)
                            {                    
                                isAnyScpHasTrackedAttribute = false;                                
                                // The plant item is marked partial only for an attribute that some
                                // plant item tracks; an attribute nobody tracks leaves it
                                // uncoloured.
                                if (!parialScp.Contains(siteCompObj.Name) && recordedMasterPropList.Contains(masterPropId)) 
                                    parialScp.Add(siteCompObj.Name);                               
                            }
                            else
                            {
                                // Adding a name once keeps the check loop below from visiting the
                                // same node twice.
                                if (!recordedSCList.Contains(siteCompObj.Name)) recordedSCList.Add(siteCompObj.Name);

                                isAnyScpHasNoTrackedAttribute = false;
                            }

                        }
                        else
                        {
                            BELLATORUserSpecificTrendedProperty usTrAtt = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                            if (usTrAtt == null)
                            {
                                isAnyScpHasTrackedAttribute = false;
                                if (!parialScp.Contains(siteCompObj.Name) && recordedMasterPropList.Contains(masterPropId)) parialScp.Add(siteCompObj.Name);
                            }
                            else
                            {
                                if (!recordedSCList.Contains(siteCompObj.Name)) recordedSCList.Add(siteCompObj.Name);

                                isAnyScpHasNoTrackedAttribute = false;
                            }
                        }
                    }
                }

                // Attribute nodes are created only for IDs the model resolves; an unknown ID gets
                // no node and no classification.
                BELLATORMasterProperty masterPropObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropId);
                if (masterPropObj != null)
                {
                    TreeNode attrNode = new TreeNode(masterPropObj.Name);
                    attrNode.Name = masterPropObj.Name;
                    // The tag carries the property ID that the attribute AfterCheck handler uses
                    // to find each plant item's property.
                    attrNode.Tag = masterPropObj.PropID;
                    attrHeaderNode.Nodes.Add(attrNode);

                    // With plant items S1 and S2 compared and S1 having an entry for attribute A's
                    // property while S2 has the property but none, S1 clears the "no tracked" flag
                    // and S2 clears the "tracked" flag, so A lands in the partial branch. If no
                    // compared plant item has a property for A, both flags stay true, no branch
                    // matches and the node stays unchecked and in no list.
                    if (isAnyScpHasTrackedAttribute && !isAnyScpHasNoTrackedAttribute)
                    {
                        if (attrNode.Checked != isAnyScpHasTrackedAttribute)
                            attrNode.Checked = isAnyScpHasTrackedAttribute;
                        if (!allRecordedList.Contains(masterPropId))
                            allRecordedList.Add(masterPropId);

                        Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(attrNode);

                    }
                    else if (!isAnyScpHasTrackedAttribute && !isAnyScpHasNoTrackedAttribute)
                    {
                        // Orange-red marks an attribute tracked by some but not all compared plant
                        // items.
                        attrNode.ForeColor = System.Drawing.Color.OrangeRed;
                        foundOneRecored = true;
                        partiallyRecordedList.Add(masterPropId);

                    }

                    else if (!isAnyScpHasTrackedAttribute && isAnyScpHasNoTrackedAttribute)
                    {
                                                 

                        // Not-tracked attributes keep their default colour and check state; only
                        // the list records them.
                        notRecordedList.Add(masterPropId);


                    }
                }
            }


            // The name table finds each tracked plant item's node; the node is checked, its
            // descendants follow it and ancestors are checked once all their children are.
            for (int index = 0; index < recordedSCList.Count; index++)
            {
                TreeNode scNode = ht[recordedSCList[index]] as TreeNode;

                if (!scNode.Checked) scNode.Checked = true;

                // Plant item nodes built here have no children, so this mainly serves the call
                // pattern shared with the handlers; the parent walk next may check "Plant Items"
                // and the master node.
                GetAllChildNodes(scNode);
                CheckIFParentNeedsToCheck(scNode);

                Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(scNode);
            }

            // The attribute header turns orange-red when at least one attribute is partly tracked.
            if (foundOneRecored)
            {
                attrHeaderNode.ForeColor = System.Drawing.Color.OrangeRed;

            }


            // A partial plant item colours its own node and both ancestors orange-red, so the
            // state shows even with the tree collapsed.
            for (int index = 0; index < parialScp.Count; index++)
            {
                string mp = parialScp[index];
                TreeNode scNode = ht[mp] as TreeNode;

                if (scNode != null)
                {
                    foundAtLeastOneMPorSCP = true;
                    scNode.ForeColor = System.Drawing.Color.OrangeRed;
                    masterPlantNode.ForeColor = System.Drawing.Color.OrangeRed;
                    headerSiteCompNode.ForeColor = System.Drawing.Color.OrangeRed;
                }
            }
            // Expanding both trees shows every plant item and attribute without user action.
            treeViewLeftRecordedTrended.ExpandAll();
            treeViewRightRecordedTrendedAttr.ExpandAll(); 

        }

        /// <summary>
        /// Re-evaluates the existing trees after a check change without rebuilding them. It reuses
        /// mpList and siteCompList, finds nodes by name instead of creating them, and in recorded
        /// mode reads entries through RecordedEntry so pending changes count. In trended mode it
        /// reads IsTrended from the site component property itself, not the pending trended
        /// entries.
        /// </summary>
        private void RefreshScreen()
        {
            bool foundOneRecored = false;

            if (treeViewRightRecordedTrendedAttr.Nodes.Count == 0)
            {
                return;
            }
            // The attribute header is assumed to be the first root of the right tree, as BindTree
            // creates it.
            TreeNode attrHeaderNode = treeViewRightRecordedTrendedAttr.Nodes[0];
            recordedSCList.Clear();
            recordedMasterPropList.Clear();
            notRecordedList.Clear();
            partiallyRecordedList.Clear();
            allRecordedList.Clear();


            List<string> parialScp = new List<string>();

            string temp = "";

            if (treeViewLeftRecordedTrended.Nodes.Count == 0)
            {
                return;
            }

            // The master plant node and its "Plant Items" child must exist as BindTree left them;
            // otherwise nothing is re-evaluated.
            TreeNode masterPlantNode = treeViewLeftRecordedTrended.Nodes[0]; 
            if (masterPlantNode == null) return;
  
            if (masterPlantNode.Nodes.Find("Plant Items", false).Length == 0) return;
            TreeNode headerSiteCompNode = masterPlantNode.Nodes.Find("Plant Items", false)[0];

            // Rebuilt from existing nodes, keyed by name as in BindTree, so later lookups by
            // recordedSCList and parialScp names resolve.
            Hashtable ht = new Hashtable();
        
            foreach (string masterPropId in mpList)
            {


                foreach (string siteCompId in siteCompList)
                {

                    BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteCompId, masterPropId);

                    BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompId);
                    if (scp != null)
                    {
                        
                        TreeNode siteCompNode = null;
                        if (siteCompObj != null)
                        {
                            temp = siteCompObj.Name;
                            // A plant item with no node under the header is skipped for this
                            // attribute.
                            if (headerSiteCompNode.Nodes.Find(siteCompObj.Name, false).Length == 0)
                            {
                                continue;
                            }

                            siteCompNode = headerSiteCompNode.Nodes.Find(siteCompObj.Name, false)[0];


                            // Restores the site component ID on the tag, which the left-tree
                            // handler reads.
                            siteCompNode.Tag = siteCompId;
                            if (!ht.ContainsKey(siteCompObj.Name))
                            {
                                ht.Add(siteCompObj.Name, siteCompNode);
                            }
                        }

                        // Recorded mode: a pending checked entry counts as tracked, a pending
                        // unchecked one as not tracked, and otherwise the model's saved entry
                        // decides.
                        if (!calledFromTrendsWindow)
                        {
                            BELLATORUserSpecificRecordedProperty usAtt = RecordedEntry(scp.ID);
                            if (usAtt != null)
                            {

                                if (siteCompNode != null)
                                {
                                    // Cleared before the check so the AfterCheck event it raises
                                    // is ignored and does not start another refresh.
                                    refreshScreen = false;
                                    if (!siteCompNode.Checked) siteCompNode.Checked = true;
                                }
                                
                                    
                                    if (!sitCompIDWithRecordedAttributes.Contains(siteCompId))
                                    {
                                        sitCompIDWithRecordedAttributes.Add(siteCompId);
                                    }
                                
                                if (!recordedMasterPropList.Contains(masterPropId))
                                {
                                    recordedMasterPropList.Add(masterPropId);
                                }
                            }
                        }
                        else
                        {
                            //Trended
                            if (scp.IsTrended)
                            {
                                // Trended mode counts a plant item as tracked from the property's
                                // own IsTrended flag.
                                if (siteCompNode != null)
                                {
                                    refreshScreen = false;
                                    if (!siteCompNode.Checked) siteCompNode.Checked = true;
                                }
                                    if (!sitCompIDWithRecordedAttributes.Contains(siteCompId))
                                    {
                                        sitCompIDWithRecordedAttributes.Add(siteCompId);
                                    }
                                
                                if (!recordedMasterPropList.Contains(masterPropId))
                                {
                                    recordedMasterPropList.Add(masterPropId);
                                }
                            }
                        }
                    }                 
                }
            }


            bool foundAtLeastOneMPorSCP = false;

            foreach (string masterPropId in mpList)
            {

                // Both flags start true, as in BindTree.
                bool isAnyScpHasNoTrackedAttribute = true;
                bool isAnyScpHasTrackedAttribute = true;
                // Same classification as in BindTree, over the plant items now in
                // sitCompIDWithRecordedAttributes, which the left-tree handler may have changed.
                foreach (string siteCompId in sitCompIDWithRecordedAttributes)
                {
                    BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteCompId, masterPropId);

                    BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteCompId);

                    if (scp != null)
                    {
                        if (!calledFromTrendsWindow)
                        {
                            // Pending changes take precedence, so unchecking an attribute makes
                            // its entries count as missing before Apply.
                            BELLATORUserSpecificRecordedProperty usAtt = RecordedEntry(scp.ID);
                            if (usAtt == null)
                            {
                                isAnyScpHasTrackedAttribute = false;
                                
                                if (!parialScp.Contains(siteCompObj.Name) && recordedMasterPropList.Contains(masterPropId)) parialScp.Add(siteCompObj.Name);
                               
                            }
                            else
                            {
                                if (!recordedSCList.Contains(siteCompObj.Name)) recordedSCList.Add(siteCompObj.Name);

                                isAnyScpHasNoTrackedAttribute = false;
                            }
                        }
                        else
                        {
                            // Unlike the recorded branch, a missing trend here does not add the
                            // plant item to the partial list.
                            if (!scp.IsTrended)
                            {
                                isAnyScpHasTrackedAttribute = false;

                            }
                            if (scp.IsTrended)
                            {
                                if (!recordedSCList.Contains(siteCompObj.Name)) recordedSCList.Add(siteCompObj.Name);

                                isAnyScpHasNoTrackedAttribute = false;
                            }
                        }
                    }

                }

                BELLATORMasterProperty masterPropObj = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(masterPropId);
                if (masterPropObj != null)
                {
                    
                    TreeNode[] attrNodeArr = attrHeaderNode.Nodes.Find(masterPropObj.Name, false);

                    // Attribute nodes are found by display name; an attribute without a node in
                    // the tree is skipped.
                    if (attrHeaderNode.Nodes.Find(masterPropObj.Name, false).Length == 0)
                    {
                        continue;
                    }

                    TreeNode attrNode = attrHeaderNode.Nodes.Find(masterPropObj.Name, false)[0];
                    // Only the fully tracked case changes the check state; refreshScreen is
                    // cleared first so that change is not handled as a new user action.
                    if (isAnyScpHasTrackedAttribute && !isAnyScpHasNoTrackedAttribute)
                    {
                        refreshScreen = false;
                        if (attrNode.Checked != isAnyScpHasTrackedAttribute)
                            attrNode.Checked = isAnyScpHasTrackedAttribute;

                        // No duplicate check is needed, since the list was cleared above and
                        // mpList holds distinct IDs.
                        allRecordedList.Add(masterPropId);

                        Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(attrNode);

                    }
                    else if (!isAnyScpHasTrackedAttribute && !isAnyScpHasNoTrackedAttribute)
                    {
                        attrNode.ForeColor = System.Drawing.Color.OrangeRed;

                        foundOneRecored = true;

                        partiallyRecordedList.Add(masterPropId);

                    }

                    else if (!isAnyScpHasTrackedAttribute && isAnyScpHasNoTrackedAttribute)
                    {
                        notRecordedList.Add(masterPropId);


                    }
                }
            }




            // Checks every tracked plant item node and walks ancestors as BindTree does; the walk
            // can set refreshScreen again when a parent becomes checked.
            for (int index = 0; index < recordedSCList.Count; index++)
            {
                refreshScreen = false;

                TreeNode scNode = ht[recordedSCList[index]] as TreeNode;

                if (!scNode.Checked) scNode.Checked = true;

                GetAllChildNodes(scNode);
                CheckIFParentNeedsToCheck(scNode);

                Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(scNode);
            }

            if (foundOneRecored)
            {
                attrHeaderNode.ForeColor = System.Drawing.Color.OrangeRed;
              
            }

            // Colours partial plant items and both ancestors orange-red, as in BindTree.
            for (int index = 0; index < parialScp.Count; index++)
            {
                string mp = parialScp[index];
                TreeNode scNode = ht[mp] as TreeNode;
                if (scNode != null)
                {
                    foundAtLeastOneMPorSCP = true;
                    scNode.ForeColor = System.Drawing.Color.OrangeRed;
                    masterPlantNode.ForeColor = System.Drawing.Color.OrangeRed;
                    headerSiteCompNode.ForeColor = System.Drawing.Color.OrangeRed;
                }
            }

        }

        /// <summary>
        /// The user's recorded entry for the property as the pending check changes leave it: the
        /// pending entry if checked, none if unchecked, else the model's.
        /// </summary>
        private BELLATORUserSpecificRecordedProperty RecordedEntry(string scpID)
        {
            BELLATORUserSpecificRecordedProperty pending = useSpecificAtts.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scpID);
            if (pending != null)
                return pending.IsTracked ? pending : null;
            return BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scpID);
        }

        /// <summary>
        /// Finds the site component by the node's text, then each child node's property by text
        /// among that component's properties, and returns the distinct property IDs. With no
        /// matching component, or no matching children, the list is empty.
        /// </summary>
        private List<string> GetSCPFromParentNode(TreeNode trvNode)
        {
            List<string> scpList = new List<string>();

            BELLATORSiteComponent siteCompObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(trvNode.Text.ToString());
            if (siteCompObj != null)
            {

                for (int count = 0; count < trvNode.Nodes.Count; count++)
                {

                    BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(siteCompObj.SiteComponentID).GetSiteCompPropFromName(trvNode.Nodes[count].Text.ToString());
                    if (scp != null)
                    {
                        if (!scpList.Contains(scp.ID)) scpList.Add(scp.ID);
                    }
                }
            }
            return scpList;

        }


        /// <summary>
        /// Recursively, depth first, gives every descendant the node's check state. refreshScreen
        /// is set for each child so the AfterCheck events raised by these changes are handled like
        /// user actions.
        /// </summary>
        private void GetAllChildNodes(TreeNode trvNode)
        {
            for (int count = 0; count < trvNode.Nodes.Count; count++)
            {
                // Set before the child's check changes, because that change raises AfterCheck at
                // once and the handler reads this flag.
                refreshScreen = true;
                TreeNode childNode = trvNode.Nodes[count];
                if (childNode.Checked != trvNode.Checked) childNode.Checked = trvNode.Checked;
                
                if (childNode.Nodes != null && childNode.Nodes.Count > 0)
                {
                    GetAllChildNodes(childNode);
                }
            }
        }

        /// <summary>
        /// Walks from the node to the root, checking a parent exactly when all its children are
        /// checked and unchecking it otherwise. For example, if "Plant Items" has three plant items
        /// and one is unchecked, "Plant Items" and the master node above it end unchecked.
        /// </summary>
        private void CheckIFParentNeedsToCheck(TreeNode trvNode)
        {
            if (trvNode.Parent != null)
            {
                bool allMatch = true;

                foreach (TreeNode childNode in trvNode.Parent.Nodes)
                {
                    if (!childNode.Checked) allMatch = false;
                }

                if (trvNode.Parent.Checked != allMatch)
                {
                    // Only a parent that becomes checked gets a handled AfterCheck; a parent
                    // becoming unchecked leaves refreshScreen false and its event is ignored.
                    refreshScreen = allMatch;
                    trvNode.Parent.Checked = allMatch;
                }
                // The walk goes on up even when this parent did not change, so every ancestor is
                // re-evaluated.
                CheckIFParentNeedsToCheck(trvNode.Parent);

            }
        }

        /// <summary>
        /// Finds or creates a three-level branch under the header: a main node keyed by property ID
        /// and property type, a qualifier node keyed by qualifier ID, and a lookup property node
        /// keyed by qualifier ID, lookup ID and property ID joined with "|". For property ID "7"
        /// and type "X", the main tag is "7|X". Every existing child must carry a non-null Tag,
        /// since ToString is called on it.
        /// </summary>
        private void AddGroupedProperties(string propID, TreeNode attrHeaderNode, BELLATORMasterProperty masterProp, BELLATORQualifier qual, BELLATORLookUpProperty lkupProp, BELLATORPropertyType propType, List<string> listNewSelectedAttributes)
        {
            TreeNode mainNode = null;
            TreeNode tempNode;
            foreach (var node in attrHeaderNode.Nodes)
            {
                tempNode = (TreeNode)node;
                // Matching is on the tag, so nodes with the same display text but another key stay
                // separate.
                if (tempNode.Tag.ToString() == masterProp.PropID + "|" + propType.PropertyType)
                {
                    mainNode = tempNode;
                    break;
                }
            }
            if (mainNode == null)
            {
                mainNode = new TreeNode(masterProp.Name + "-" + propType.PropertyType);
                mainNode.Tag = masterProp.PropID + "|" + propType.PropertyType;
                attrHeaderNode.Nodes.Add(mainNode);
            }

            TreeNode qualNode = null;
            foreach (var node in mainNode.Nodes)
            {
                tempNode = (TreeNode)node;
                if (tempNode.Tag.ToString() == qual.QualifierID)
                {
                    qualNode = tempNode;
                    break;
                }
            }
            if (qualNode == null)
            {
                qualNode = new TreeNode(qual.Name);
                qualNode.Tag = qual.QualifierID;
                mainNode.Nodes.Add(qualNode);
            }

            TreeNode lkupPropNode = null;
            foreach (var node in qualNode.Nodes)
            {
                tempNode = (TreeNode)node;
                if (tempNode.Tag.ToString() == qual.QualifierID + "|" + lkupProp.LookUpPropertiesID + "|" + masterProp.PropID)
                {
                    lkupPropNode = tempNode;
                    break;
                }
            }
            if (lkupPropNode == null)
            {
                lkupPropNode = new TreeNode(lkupProp.Name);
                lkupPropNode.Tag = qual.QualifierID + "|" + lkupProp.LookUpPropertiesID + "|" + masterProp.PropID;

                qualNode.Nodes.Add(lkupPropNode);
                // The check and the record in listNewSelectedAttributes happen only when the
                // lookup node is new, so a repeat call for the same key adds nothing twice.
                if (_listSelectedAttributes.Contains(propID))
                {
                    lkupPropNode.Checked = true;
                    listNewSelectedAttributes.Add(propID);
                }
            }
        }
        /// <summary>
        /// Two-level version of AddGroupedProperties: the main node is keyed by property ID and
        /// property type ID while its text uses the property type name, and the lookup node is
        /// keyed by property ID and lookup ID. As there, only a newly created lookup node can be
        /// checked and recorded as selected.
        /// </summary>
        private void AddDataArrays(string propID, TreeNode attrHeaderNode, BELLATORMasterProperty masterProp, BELLATORLookUpProperty lkupProp, BELLATORPropertyType propType, List<string> listNewSelectedAttributes)
        {
            TreeNode mainNode = null;
            TreeNode tempNode;
            foreach (var node in attrHeaderNode.Nodes)
            {
                tempNode = (TreeNode)node;
                if (tempNode.Tag.ToString() == masterProp.PropID + "|" + propType.ID)
                {
                    mainNode = tempNode;
                    break;
                }
            }
            if (mainNode == null)
            {
                mainNode = new TreeNode(masterProp.Name + "-" + propType.PropertyType);
                mainNode.Tag = masterProp.PropID + "|" + propType.ID;
                attrHeaderNode.Nodes.Add(mainNode);
            }

            TreeNode lkupPropNode = null;
            foreach (var node in mainNode.Nodes)
            {
                tempNode = (TreeNode)node;
                if (tempNode.Tag.ToString() == masterProp.PropID + "|" + lkupProp.LookUpPropertiesID )
                {
                    lkupPropNode = tempNode;
                    break;
                }
            }
            if (lkupPropNode == null)
            {
                lkupPropNode = new TreeNode(lkupProp.Name);
                lkupPropNode.Tag = masterProp.PropID + "|" + lkupProp.LookUpPropertiesID;
                mainNode.Nodes.Add(lkupPropNode);
                if (_listSelectedAttributes.Contains(propID))
                {
                    lkupPropNode.Checked = true;
                    listNewSelectedAttributes.Add(propID);
                }
            }
        }
        /// <summary>
        /// Saves pending plant item property changes first, then the pending user-specific entries.
        /// A checked entry is added to the in-memory model and committed only if the model has none
        /// yet for that user and property, so an entry already saved is not inserted again; an
        /// unchecked one deletes the model's entry.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
             // Pending site component property changes go to the database before the user-specific
             // entries.
             _bellatorApp.DBManagerObj.CommitCollection(BELLATORModel.SiteComponentPropertiesObj.GetChanges());

            BELLATORUserSpecificRecordedProperties userSpecificAttrsToBeAdded = new BELLATORUserSpecificRecordedProperties();
            BELLATORUserSpecificTrendedProperties userSpecificTrendedAttrsToBeAdded = new BELLATORUserSpecificTrendedProperties();
             // Each pending entry is compared with the model: tracked and unsaved becomes an add,
             // untracked and saved becomes a delete, and the other two cases need no change.
             foreach (BELLATORUserSpecificRecordedProperty usAttr in useSpecificAtts)
             {                
                    BELLATORUserSpecificRecordedProperty recorded = BELLATORModel.UserSpecificRecordedProperties.GetUserSpecificRecordedPropertyByUIDAndSCPID(usAttr.UID, usAttr.SiteComponentPropertyID);
                    if (usAttr.IsTracked && recorded == null)
                    {
                        usAttr.ObjectState = DBOperation.Added;
                        BELLATORModel.UserSpecificRecordedProperties.Add(usAttr);
                        userSpecificAttrsToBeAdded.Add(usAttr);
                    }
                    else if (!usAttr.IsTracked && recorded != null)
                    {
                        recorded.ObjectState = DBOperation.BeingDeleted;
                        BELLATORModel.UserSpecificRecordedProperties.Remove(recorded);
                        // The deleted saved entry goes into the same collection as the adds,
                        // marked BeingDeleted, so one commit writes both kinds.
                        userSpecificAttrsToBeAdded.Add(recorded);
                    }
             }
              // The commit runs only when something changed.
              if (userSpecificAttrsToBeAdded.Count > 0)
                {
                    _bellatorApp.DBManagerObj.CommitCollection(userSpecificAttrsToBeAdded);
                }

              // Same add-or-delete rule for pending trended entries, committed separately.
              foreach (BELLATORUserSpecificTrendedProperty usTrAttr in useSpecificTrAttrs)
              {
                  BELLATORUserSpecificTrendedProperty trended = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(usTrAttr.UID, usTrAttr.SiteComponentPropertyID);
                  if (usTrAttr.IsTracked && trended == null)
                  {
                      usTrAttr.ObjectState = DBOperation.Added;
                      BELLATORModel.UserSpecificTrendedProperties.Add(usTrAttr);
                      userSpecificTrendedAttrsToBeAdded.Add(usTrAttr);
                  }
                  else if (!usTrAttr.IsTracked && trended != null)
                  {
                      trended.ObjectState = DBOperation.BeingDeleted;
                      BELLATORModel.UserSpecificTrendedProperties.Remove(trended);
                      userSpecificTrendedAttrsToBeAdded.Add(trended);
                  }
              }
              if (userSpecificTrendedAttrsToBeAdded.Count > 0)
              {
                  _bellatorApp.DBManagerObj.CommitCollection(userSpecificTrendedAttrsToBeAdded);
              }
        
                 // Setting DialogResult closes a form shown with ShowDialog and hands OK back to
                 // the caller.
                 DialogResult = DialogResult.OK;
             
        }

        /// <summary>
        /// Undoes edits to site component properties made while the form was open. For each changed
        /// property with a non-None state, the top of its update stack is collected; the list is
        /// sorted with TimeComparer and each property still in Update state is rolled back. Pending
        /// user-specific entries are not touched here.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            TimeComparer comparer = new TimeComparer();

            ArrayList arrSCP = new ArrayList(); 


            // Only the property collection's changes are examined; the user-specific entry
            // collections are not.
            BELLATORSiteComponentProperties arrSPChanged = BELLATORModel.SiteComponentPropertiesObj.GetChanges();

            foreach (BaseObject bObj in arrSPChanged)
            {
               
                if (bObj.ObjectState != DBOperation.None) 
                {
                    if (bObj.UpdatedRecordStack.Count > 0)
                    {
                        // Peek reads the latest update record without removing it from the stack.
                        object objUpd = bObj.UpdatedRecordStack.Peek();
                        arrSCP.Add(objUpd);
                    }
                }
            }


            if (arrSCP.Count > 0)
            {
                // Sorting puts the rollbacks in the comparer's order before any is applied.
                arrSCP.Sort(comparer);
                foreach (UpdatedObject uObj in arrSCP)
                {
                    BaseObject bObj = uObj.BsObject;
                    if (bObj.ObjectState == DBOperation.Update)
                    {
                        bObj.RollBackChanges(true);
                    }
                }
                arrSCP.Clear();
            }
    
                 // Cancel is handed back to the caller and closes a modally shown form.
                 DialogResult = DialogResult.Cancel;
       }

        private void treeViewRecordedTrended_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles a check change on the right tree. The header (no tag) cascades to its attribute
        /// nodes, whose own AfterCheck events do the work for each attribute. An attribute node
        /// adds its property ID to mpS or tMps, then gives the pending entry of each plant item in
        /// sitCompIDWithRecordedAttributes the node's check state. RefreshScreen then re-evaluates
        /// both trees.
        /// </summary>
        private void treeViewRecordedTrendedAttr_AfterCheck_1(object sender, TreeViewEventArgs e)
        {
            // User clicks and key presses are always handled; programmatic changes only while
            // refreshScreen is set.
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse || refreshScreen)
            {
                TreeNode tNode = e.Node;

                if (tNode != null)                
                {

                    string nodeTag = string.Empty;
                    // An attribute node's tag is its property ID; the header has no tag and leaves
                    // nodeTag empty.
                    if (tNode.Tag != null)
                    {
                        nodeTag = tNode.Tag.ToString();
                    }
                    else
                    {

                        // Cascading raises AfterCheck on each child while refreshScreen is set, so
                        // every attribute is handled in a nested event before this one goes on.
                        GetAllChildNodes(tNode);
                        CheckIFParentNeedsToCheck(tNode);
                        Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(tNode);
                    }

                    // Remembering the attribute means later plant item checks in the left tree
                    // also update its entries.
                    if (!calledFromTrendsWindow)
                    {
                        if (nodeTag != null && nodeTag != "")
                        {
                            if (!mpS.Contains(nodeTag))
                            {
                                mpS.Add(nodeTag);
                            }
                        }
                    }
                    else
                    {
                        if (nodeTag != null && nodeTag != "")
                        {
                            if (!tMps.Contains(nodeTag))
                            {
                                tMps.Add(nodeTag);
                            }
                        }
                    }
                    
                    // Only plant items that take part in the evaluation get entries; a plant item
                    // without a property for this attribute is skipped.
                    foreach (string scId in sitCompIDWithRecordedAttributes)
                    {
                        BELLATORSiteComponent scObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scId);
                        if (scObj != null)
                        {

                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(scObj.SiteComponentID, nodeTag);
                            if (scp != null)
                            {

                                if (!calledFromTrendsWindow)
                                {


                                    BELLATORUserSpecificRecordedProperty arp = useSpecificAtts.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                                    // One pending entry per user and property. IsTracked holds the
                                    // node's latest state, which Apply adds or removes by.
                                    if (arp == null)
                                    {
                                        arp = new BELLATORUserSpecificRecordedProperty();
                                        arp.SiteComponentPropertyID = scp.ID;
                                        arp.ObjectState = DBOperation.Added;
                                        arp.UID = _bellatorApp.UID;
                                        arp.SiteComponentID = scp.ComponentID;
                                        arp.Name = scp.Name;
                                        useSpecificAtts.Add(arp);

                                    }
                                    arp.IsTracked = tNode.Checked;
                                }
                                else
                                {
                                    // Trended mode keeps its own pending entries, one per user and
                                    // property, with the same rule for IsTracked.
                                    BELLATORUserSpecificTrendedProperty usTrendArp = useSpecificTrAttrs.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                                    if (usTrendArp == null)
                                    {
                                        usTrendArp = new BELLATORUserSpecificTrendedProperty();
                                        usTrendArp.SiteComponentPropertyID = scp.ID;
                                        usTrendArp.ObjectState = DBOperation.Added;
                                        usTrendArp.UID = _bellatorApp.UID;
                                        usTrendArp.SiteComponentID = scp.ComponentID;
                                        usTrendArp.Name = scp.Name;
                                        useSpecificTrAttrs.Add(usTrendArp);

                                    }
                                    usTrendArp.IsTracked = tNode.Checked;
                                }
                            }
                        }
                       
                    }
                }
                // Runs after every handled change, so colours and check states reflect the pending
                // entries at once.
                RefreshScreen();
            }
        }

        /// <summary>
        /// Handles a check change on the left tree. A plant item node (tag is its site component
        /// ID) joins or leaves the set of compared plant items; a tagless node cascades to its
        /// children and walks ancestors. The pending recorded and trended entries of that plant
        /// item then follow the node, and RefreshScreen re-evaluates.
        /// </summary>
        private void treeViewRecordedTrended_AfterCheck_1(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse || refreshScreen)
            {
                TreeNode tNode = e.Node;

                string siteComponentID;
                
                // Only plant item nodes carry a tag; the master and "Plant Items" nodes do not.
                if (tNode.Tag != null)
                {
                    siteComponentID = string.Empty;

                    siteComponentID = tNode.Tag.ToString();
                    BELLATORSiteComponent bellatorSCObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentID); 
                        if (e.Node.Checked)
                        {
                            if (!sitCompIDWithRecordedAttributes.Contains(siteComponentID))
                            {
                                sitCompIDWithRecordedAttributes.Add(siteComponentID);
                            }
                        }
                        else
                        {
                            // An unchecked plant item leaves the comparison, so it no longer
                            // counts toward any attribute's classification.
                            if (sitCompIDWithRecordedAttributes.Contains(siteComponentID)) sitCompIDWithRecordedAttributes.Remove(siteComponentID);
                        }
                    
                }
                else
                {
                    // Checking the master or header node checks every plant item below it, and
                    // each of those raises its own handled AfterCheck.
                    GetAllChildNodes(tNode);
                    CheckIFParentNeedsToCheck(tNode);
                    Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversionOnLoad(tNode);
                }

                // For each attribute already known as recorded, this plant item's pending recorded
                // entry takes the node's state. The tMps loop below does the same for trended
                // entries. Both can run in the same event.
                if (mpS.Count > 0)
                {
                    if (tNode.Tag != null)
                    {
                        siteComponentID = string.Empty;
                        siteComponentID = tNode.Tag.ToString();
                        for (int countOfMP = 0; countOfMP < mpS.Count; countOfMP++)
                        {

                            string mp = mpS[countOfMP];

                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComponentID, mp);
                            if (scp != null)
                            {
                                BELLATORUserSpecificRecordedProperty arp = useSpecificAtts.GetUserSpecificRecordedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                                if (arp == null)
                                {
                                    arp = new BELLATORUserSpecificRecordedProperty();
                                    arp.SiteComponentPropertyID = scp.ID;
                                arp.ObjectState = DBOperation.Added;
                                    arp.UID = _bellatorApp.UID;
                                    arp.SiteComponentID = scp.ComponentID;
                                    arp.Name = scp.Name;
                                    useSpecificAtts.Add(arp);
                                }
                                arp.IsTracked = tNode.Checked;
                            }
                        }
                    }
                }
               
                if (tMps.Count > 0)
                {

                    if (tNode.Tag != null)
                    {
                        siteComponentID = string.Empty;
                        siteComponentID = tNode.Tag.ToString();
                        for (int countOfMP = 0; countOfMP < tMps.Count; countOfMP++)
                        {
                            string mp = tMps[countOfMP];
                            BELLATORSiteComponentProperty scp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(siteComponentID, mp);
                            if (scp != null)
                            {

                                BELLATORUserSpecificTrendedProperty arp = useSpecificTrAttrs.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID, scp.ID);
                                if (arp == null)
                                {
                                    arp = new BELLATORUserSpecificTrendedProperty();
                                    arp.SiteComponentPropertyID = scp.ID;
                                    arp.ObjectState = DBOperation.Added;
                                    arp.UID = _bellatorApp.UID;
                                    arp.SiteComponentID = scp.ComponentID;
                                    arp.Name = scp.Name;
                                    useSpecificTrAttrs.Add(arp);

                                }
                                arp.IsTracked = tNode.Checked;
                            }
                        }
                    }
                }
                // Re-evaluation runs after the pending entries are updated, so the new states are
                // seen.
                RefreshScreen();                

            }
         }

  
    }
}
