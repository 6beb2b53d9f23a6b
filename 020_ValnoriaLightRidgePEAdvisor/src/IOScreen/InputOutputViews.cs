/*
 * Builds a docked results-view form in which a tree of levels controls which site components
 * appear in the plant items grid. The constructor takes the shared BELLATORApp from the AppDomain,
 * loads data, fills the level tree and binds the grids, and only then attaches its tree, list and
 * mode handlers. Checking or unchecking a node runs trvLevels_AfterCheck. That handler spreads the
 * check state to ancestors and descendants through CheckNodes or UncheckNodes, keeps arLevels in
 * step, and rebinds gridPlantItems from model site components filtered by each checked level. Each
 * spread check change fires the handler again, so rebuildGrid, isRootSelected and rootLevel
 * coordinate these nested calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.Global;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public partial class InputOutputViews : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer, Valnoria.BusinessObjects.ILRRUISpecificContainer
    {
        private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager1;
        private Syncfusion.Windows.Forms.Tools.GroupView gpVPlantItems;
        private Syncfusion.Windows.Forms.Tools.GroupView gpVTemplates;
        private Syncfusion.Windows.Forms.Tools.GroupView gpvScenarios;
        private Syncfusion.Windows.Forms.Tools.GroupView gpVModes;
        private System.Windows.Forms.RadioButton rdBtnSavedViews;
        private System.Windows.Forms.Panel pnlScenarios;
        private System.Windows.Forms.RadioButton rdBtDynamicCase;
        private System.Windows.Forms.ComboBox cmbUsers;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Panel pnlFilterSection;
        private System.Windows.Forms.Panel pnlTemplates;
        private System.Windows.Forms.CheckedListBox chkLstTemplates;
        private System.Windows.Forms.Panel pnlModes;
        private System.Windows.Forms.CheckedListBox chkLstModes;
        private ImageList imageList1;
        private IContainer components;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemCopy;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemClear;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemArrangeCols;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemExport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnExecute;
        private ImageList imageList3;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
        private ImageList imageList4;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlCombo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbMasterPlantItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbOpen;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlUp;
        private System.Windows.Forms.Splitter splitter4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker dtPickerEnd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtPickerStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkTimeSeriesData;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridPlantItems;
        private ImageList imageList2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnExec;
        private IGridFactory iGridView;
        /// <summary>
        /// Read from the AppDomain data slot "AppObject" by both constructors. It supplies the UI
        /// manager's dirty-check flag and, through the DB manager, the user's role.
        /// </summary>
        private BELLATORApp _bellatorApp;
        private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponents _siteComponents = null;
        private BELLATORModes _modes = new BELLATORModes();
        private Valnoria.LightRidge.BusinessObjects.LRRUOMs _uoms = new LRRUOMs();
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridPlantItems2;
        private Hashtable modes = new Hashtable();
        ArrayList gridCollection = new ArrayList();
        ArrayList gridInstanceCollection = new ArrayList();
        private ResultPropertiesWindow _rsProperties;
        private ResultPropertiesWindow _rsComponents;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label lblRunStartTime;
        private System.Windows.Forms.Panel pnlFull;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView trvLevels;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.CheckBox chkAutomatic;
        /// <summary>
        /// Holds the BELLATORLevel objects taken from the Tag of each checked tree node. They are
        /// kept in the order they were checked, and each appears once because of the Contains
        /// tests. The grid rebuild walks this list in order.
        /// </summary>
        ArrayList arLevels = new ArrayList();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriterias _SearchCriterias = new BELLATORSearchCriterias();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaModes _SearchModes = new BELLATORSearchCriteriaModes();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaLevels _SearchLevels = new BELLATORSearchCriteriaLevels();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaItems _SearchCriteriaItems = new BELLATORSearchCriteriaItems();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaItemProperties _SearchCriteriaItemProperties = new BELLATORSearchCriteriaItemProperties();
        Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaComponentTypes _SearchCriteriaComponentTypes = new BELLATORSearchCriteriaComponentTypes();
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridDropDownProperties;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteSpecificProperties;
        private System.Windows.Forms.Panel pnlGridMasterPlantItems;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridMasterPlantItems;
        private Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaMasterItems _SearchCriteriaMasterItems = new BELLATORSearchCriteriaMasterItems();
        private Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteriaAggregateItems _SearchCriteriaAggregateItems = new BELLATORSearchCriteriaAggregateItems();
        Valnoria.LightRidge.PEAdvisor.LRRUIManager _bellatorUI = new LRRUIManager();
        private System.Windows.Forms.Panel panel8;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridProperties2;
        private System.Windows.Forms.TabControl _parentTabControl;
        private System.Windows.Forms.CheckBox chkGroupMode;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel pnlSiteComps;
        private Syncfusion.Windows.Forms.Tools.ComboBoxBase comboBoxBase1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter3;
        private TabPage _parentTabPage;

        /// <summary>
        /// When false, trvLevels_AfterCheck skips the grid rebuild. The checked branch of that
        /// handler clears and sets it around programmatic child checks.
        /// </summary>
        bool rebuildGrid = true;
        private System.Windows.Forms.Panel panel2;
        private Splitter splitter5;
        private Panel pnlAggregates;
        private GridGroupingControl gridAggregates;
        /// <summary>
        /// Set when automatic selection checks the level whose LevelID is "0". While it is true,
        /// nested AfterCheck calls take the manual-cascade branch and skip the grid rebuild.
        /// </summary>
        bool isRootSelected = false;
        /// <summary>
        /// Remembers the level that set isRootSelected. When the handler reaches this level's Tag
        /// again, it clears isRootSelected so the outermost call can rebuild.
        /// </summary>
        Valnoria.LightRidge.BusinessObjects.BELLATORLevel rootLevel = null;
        private Panel panel6;
        private Splitter splitter8;
        private Panel pnlRun;
        private Button btnTranspose;
        private GroupBox groupBox2;
        private Label lblRunStart;
        private Label lblEndRun;
        private TextBox txtRunStartTime;
        private TextBox txtRunEndTime;
        private Panel pnlGridContainer;
        private Splitter splitter1;
        private Panel panel7;
        private Panel panel9;
        private Splitter splitter6;
        private Panel panel10;
        private CheckBox chkRecTrendingFlag;
        private Button btnSaveView;
        bool transposeFlag = false;

        bool bFlag = true;

        /// <summary>
        /// Loaded before the tree is filled. The constructor reads its Count to decide whether
        /// PopulateLevels runs at all.
        /// </summary>
        BELLATORLevels _bellatorLevels = null;
        BELLATORLevelLinks _bellatorLevelLinks = null;
        BELLATORModes _bellatorModes = null;
        /// <summary>
        /// Recreated on every grid rebuild and then bound as gridPlantItems' data source. It holds
        /// one component per distinct Name across the checked levels.
        /// </summary>
        BELLATORSiteComponents _bellatorSiteComps = null;
        /// <summary>
        /// Recreated and filled alongside _bellatorSiteComps during each rebuild, with the same
        /// components added in the same order.
        /// </summary>
        BELLATORSiteComponents _bellatorSiteComps2 = null;
        BELLATORSiteComponents _bellatorSiteComps3 = null;
        BELLATORResultViewTemplates _bellatorResultViewTemplates = null;
        BELLATORSearchTables _bellatorSearchTables = null;
        BELLATORSearchCriterias _bellatorSearchCriterias = null;
        BELLATORMasterComponents _bellatorMasterComponents = null;
        BELLATORMasterComponents _bellatorMasterComponents2 = null;
        BELLATORMasterProperties _bellatorMasterProperties = null;
        BELLATORMasterProperties bellatorMasterProperties = null;
        BELLATORSiteComponent[] _bellatorSiteComp = null;
        BELLATORSiteComponents siteComponents2 = null;
        BELLATORSiteComponents siteComponentPlantSpecific = null;
        BELLATORSiteComponentProperties siteComponentPlantSpecificProps = null;
        BELLATORComponentTypes bellatorComptypes = null;

        BELLATORAggregates _bellatorAggregates = null;
        BELLATORAggregateProperties _bellatorAggregateProperties = null;
        BELLATORAggregatePropertyValues _bellatorAggregatePropertyValues = null;
        BELLATORAggregates _bellatorGridAggregates = null;
        BELLATORAggregates _bellatorResultAggregates = null;
        int row;
        int col;
        int row1;
        int col1;
        int aggrRow;
        int aggrCol;
        /// <summary>
        /// True only when the access control model reports user role type "1". Any other role
        /// leaves it false.
        /// </summary>
        bool bImplementer = false;
        private System.Collections.ArrayList _arrProperties = new System.Collections.ArrayList();
        public bool IsChanged = false;
        int _newSavedQueryCount = 0;
        bool _isLastQuerySaved = false;
        bool CheckBoxValue = false;
        Hashtable propertiesCheckBoxValue = new Hashtable();
        Hashtable siteSpecificPropsCheckBoxValue = new Hashtable();
        bool aggrCheckBoxValue = false;
        bool isOpen = false;

        #region Public Methods********************

        /// <summary>
        /// Constructor for results view Window
        /// </summary>
        public InputOutputViews()
        {
            InitializeComponent();
            // If the slot holds no BELLATORApp, the as-cast yields null and the next line throws a
            // NullReferenceException.
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck = false;
            // InitDataSource must run before the level counts are read below, because _bellatorLevels
            // and _bellatorLevelLinks start null.
            InitDataSource();

            // The tree is filled when levels exist: the plant level alone is its root node.
            if (_bellatorLevels.Count > 0)
            {
                this.PopulateLevels(this.trvLevels, this._bellatorLevels, this._bellatorLevelLinks);
                // ExpandAll shows every level at once, and EnsureVisible scrolls the first
                // top-level node into view.
                this.trvLevels.ExpandAll();
                this.trvLevels.Nodes[0].EnsureVisible();
            }
            // All grids are bound and the tree is filled before the event handlers below are
            // attached.
            BindGridPlantItems();
            BindGridProperties();
            BindGridMasterPlantItems();
            BindGridPlantSpecficProperties();
            string sUserRole = _bellatorApp.DBManagerObj.AccessControlModel.UserRoleTypeID;

            // The role ID is compared as a string, so only the exact text "1" matches.
            if (sUserRole == "1")
            {
                bImplementer = true;
            }
            BindAggregates();
            BindChkBoxListMastCompType();

            this.gridPlantItems2.CurrentCellChanged += new EventHandler(gridPlantItems2_CurrentCellChanged);

            _bellatorUI.PerformDataDirtyCheck = false;

            this.trvLevels.AfterCheck += new TreeViewEventHandler(trvLevels_AfterCheck);
            this.checkedListBox1.ItemCheck += new ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);

            // Note the pairing: the start time comes from dateTimePicker2 and the end time from
            // dateTimePicker1.
            startDateTime = this.dateTimePicker2.Value;
            endDateTime = this.dateTimePicker1.Value;
			
			this.Activated += new EventHandler(InputOutputViews_Activated);
			this.Deactivate += new EventHandler(InputOutputViews_Deactivate);
        }

        /// <summary>
        /// Reacts to a user or programmatic check change on a level node. Keeps arLevels in step
        /// with the checked levels, then rebuilds the plant items grid from them. Programmatic
        /// checks made here re-enter this handler, so rebuildGrid is cleared while cascading to hold back
        /// the rebuild until the outer call finishes.
        /// </summary>
        private void trvLevels_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // BeginUpdate here is matched by EndUpdate on every exit: the early return in the
                // level loop, the normal end of the try block, and the catch block.
                TreeView tv = sender as TreeView;
                tv.BeginUpdate();

                // Collects the component names already added during this rebuild. A name found in
                // a later level is skipped, so the first checked level that holds it wins.
                ArrayList arrname = new ArrayList();

                BELLATORLevel level = e.Node.Tag as BELLATORLevel;

                // Node state has already changed when AfterCheck fires, so Checked reflects the
                // new value.
                if (e.Node.Checked)
                {

                    // Without automatic selection and with no root cascade running, a newly
                    // checked node only joins arLevels, and its children stay as they are.
                    if (!isRootSelected)
                    {
                        // this is to enable or disable automatic child level selection
                        if (chkAutomatic.Checked)
                        {


                            // Only the level with LevelID "0" starts a root cascade. Checking any
                            // other level keeps isRootSelected false, so every nested call can
                            // rebuild the grid.
                            if (level.LevelID == "0")
                            {
                                isRootSelected = true;
                                rootLevel = level;
                            }

                            // The loop body only clears the flag. The flag is therefore false
                            // after the loop if the node has any children, and unchanged if it has
                            // none.
                            foreach (TreeNode tn in e.Node.Nodes)
                            {
                                rebuildGrid = false;
                            }

                            // TreeViewAction.Unknown marks a change made in code. Only a user's
                            // own click cascades through CheckNodes; the nested calls that
                            // CheckNodes triggers do not cascade again.
                            if (e.Action != TreeViewAction.Unknown)
                            {
                                CheckNodes(e.Node);
                            }

                            rebuildGrid = false;

                            // The flag always leaves this branch set to true, so the rebuild test
                            // below depends only on isRootSelected.
                            rebuildGrid = true;
                        }

                    }
                    else   // if root is checked then to manually check
                    {
                        // This branch runs for nested calls during a root cascade. Setting each
                        // child's Checked fires this handler again for that child, which checks
                        // its own children in turn, so the whole subtree fills depth first.
                        foreach (TreeNode tn in e.Node.Nodes)
                        {
                            rebuildGrid = false;
                            tn.Checked = true;
                        }

                        rebuildGrid = true;
                    }
                    #region Color management for node
                    // color for nodes
                    Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversion(e.Node);
                    #endregion
                    // The Contains test keeps arLevels free of duplicates when a node is checked
                    // again by a later cascade.
                    if (!arLevels.Contains(e.Node.Tag))
                        arLevels.Add(e.Node.Tag);
                    // Example: a user checks the root with automatic selection on. isRootSelected
                    // becomes true, so every nested call skips the rebuild. When control returns
                    // here in the outer call, the flag clears, and that call alone rebuilds the
                    // grid.
                    if (e.Node.Tag.Equals(rootLevel))
                        isRootSelected = false;
                }
                else // node is Unchecked
                {

                    // Unchecks made in code, including those from UncheckNodes, fall through with
                    // no work. UncheckNodes already removes those nodes' levels from arLevels.
                    if (e.Action != TreeViewAction.Unknown)
                    {
                        e.Node.ForeColor = Color.Black;

                        if (arLevels.Contains(e.Node.Tag))
                            arLevels.Remove(e.Node.Tag);

                        // Unchecking here also unchecks every ancestor, not only the descendants.
                        UncheckNodes(e.Node);

                        #region Color management for node
                        // color for nodes
                        Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.TreeViewColorConversion(e.Node);
                        #endregion
                    }
                }

                // displays the mis components list for multiple chkboxes checked
                if (rebuildGrid && !isRootSelected)
                {
                    // The current layout is saved before the grid is torn down and is applied
                    // again after the new data source is bound.
                    ApplicationPersistanceUtil.SaveGridSettings(this.gridPlantItems, this, this.Tag);
                    Hashtable htProperties = new Hashtable();
                    Hashtable htFilterProperties = new Hashtable();
                    // Only the keys matter here. Each one names a column that
                    // InitializeGridColumns receives as a filter property, and each value is null.
                    htFilterProperties.Add("IsSelected", null);
                    htFilterProperties.Add("Name", null);
                    htFilterProperties.Add("MasterComponentType", null);

                    this.gridPlantItems.SuspendLayout();
                    SyncGridUtilities.InitializeGridLookAndFeel(gridPlantItems);
                    // The source list, data source and relations are all cleared first, so no
                    // columns or relations from the previous binding remain.
                    gridPlantItems.Engine.SourceListSet.Clear();
                    gridPlantItems.DataSource = null;
                    gridPlantItems.TableDescriptor.Relations.Clear();
                    _bellatorSiteComps = new BELLATORSiteComponents();
                    _bellatorSiteComps2 = new BELLATORSiteComponents();
                    
                    SyncGridUtilities.InitializeGridColumns(gridPlantItems, _bellatorSiteComps.ItemType, null, true, htFilterProperties);
                    // Example: suppose levels A and B are checked, both hold a component named
                    // "P1", and B also holds "P2". The rows are A's P1 and then B's P2. B's P1 is
                    // dropped because arrname already has that name.
                    for (int i = 0; i < arLevels.Count; i++)
                    {
                        // Tags that are not BELLATORLevel make lvl null. The loop then ends and returns
                        // early without binding the grid. Note that lvl.LevelLinks is read before
                        // the null test.
                        BELLATORLevel lvl = arLevels[i] as BELLATORLevel;
                        BELLATORLevelLinks levLinks = lvl.LevelLinks;
                        int count = levLinks.Count;

                        if (lvl != null)
                        {
                            BELLATORSiteComponents siteComsCloned = BELLATORModel.SiteComponentsObj.Clone() as BELLATORSiteComponents;
                            foreach (BELLATORSiteComponent site in siteComsCloned)
                            {
                                // IsSelected is cleared on every component of the cloned
                                // collection, so every row starts unselected before filtering.
                                site.IsSelected = false;
                            }

                            // Only components whose level matches this checked level go on to the
                            // name check.
                            BELLATORSiteComponents clonedSiteCompsByID = siteComsCloned.FilterSiteComponentsByLevelID(lvl.LevelID);
                            foreach (BELLATORSiteComponent comps in clonedSiteCompsByID)
                            {
                                if (!arrname.Contains(comps.Name))
                                {
                                    _bellatorSiteComps.Add(comps);
                                    _bellatorSiteComps2.Add(comps);
                                    arrname.Add(comps.Name);
                                }
                            }

                        }
                        else
                        {                            
                            tv.EndUpdate();
                            return;
                        }
                    }
                }              

                tv.EndUpdate();              
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(InputOutputViews), "TreeView:" + ex.Message, Logger.Level.ERROR);
                this.trvLevels.EndUpdate();
                this.gridPlantItems.ResumeLayout(true);
                return;
            }
            // Refreshed and add columns to the grid when node is checked/unchecked
            if (rebuildGrid && !isRootSelected)
            {
                gridPlantItems.DataSource = _bellatorSiteComps;
                gridPlantItems.Engine.SourceListSet.Add(_bellatorSiteComps);
                ApplicationPersistanceUtil.ApplyGridSettings(this.gridPlantItems, this, this.Tag);
                this.gridPlantItems.ResumeLayout(true);
                // Runs after the saved layout is reapplied, so it works on the newly bound rows.
                checkPlantItems();
            }

            // Runs after every completed handler call, including nested calls and calls that
            // skipped the rebuild. It is skipped only by an early return or an exception.
            this.FilterSiteComponents();
           
        }

        /// <summary>
        /// Spreads winTreeNode's check state upward, where all siblings agree, and downward to
        /// every descendant. Each change to Checked fires trvLevels_AfterCheck again with
        /// TreeViewAction.Unknown.
        /// </summary>
        private void CheckNodes(TreeNode winTreeNode)
        {
            List<TreeNode> parentNodeList = new List<TreeNode>();

            // Ancestors are listed nearest first. A parent is therefore updated before the
            // grandparent's children are tested, so a full set of children can check its ancestors
            // in turn.
            GetParentList(winTreeNode, ref parentNodeList);
            
            foreach (TreeNode node in parentNodeList)
            {
                // An ancestor takes the node's state only when all its direct children are
                // checked. Example: parent P has children A and B, and B is already checked.
                // Checking A then checks P.
                if (AllChildCheck(node))
                {
                    if (node.Checked != winTreeNode.Checked)
                    {
                        node.Checked = winTreeNode.Checked;
                    }

                }
            }
            // for child nodes
            foreach (TreeNode node in winTreeNode.Nodes)
            {
                node.Checked = winTreeNode.Checked;

                if (node.Nodes.Count > 0)
                {
                    CheckNodes(node);
                }
            }

        }

        /// <summary>
        /// Uncheck the nodes
        /// </summary>
        /// <param name="winTreeNode"></param>
        private void UncheckNodes(TreeNode winTreeNode)
        {
            // Gives winTreeNode's state to every ancestor and every descendant, removing their
            // levels from arLevels. Unlike CheckNodes, it sets ancestors without testing their
            // other children, so unchecking one leaf unchecks the whole chain up to the top-level
            // node.
            List<TreeNode> parentNodeList = new List<TreeNode>();

            GetParentList(winTreeNode, ref parentNodeList);

            foreach (TreeNode node in parentNodeList)
            {

                // An ancestor's level is removed only when its state actually changes here. A
                // level belonging to an ancestor that was already unchecked is left in arLevels.
                if (node.Checked != winTreeNode.Checked)
                {
                    node.Checked = winTreeNode.Checked;
                    if (arLevels.Contains(node.Tag))
                        arLevels.Remove(node.Tag);
                }
            }
            // for child nodes
            foreach (TreeNode node in winTreeNode.Nodes)
            {
                node.Checked = winTreeNode.Checked;

                if (arLevels.Contains(node.Tag))
                    arLevels.Remove(node.Tag);

                if (node.Nodes.Count > 0)
                {
                    UncheckNodes(node);
                }
            }
        }

        /// <summary>
        /// Get the parent nodelist
        /// </summary>
        /// <param name="trNode"></param>
        /// <param name="parentNodeList"></param>
        private void GetParentList(TreeNode trNode, ref List<TreeNode> parentNodeList)
        {
            // Walks up through Parent, nearest first, until it reaches a top-level node. A
            // top-level node produces an empty list.
            if (trNode.Parent != null)
            {
                TreeNode tnParent = trNode.Parent;
                parentNodeList.Add(tnParent);
                GetParentList(tnParent, ref parentNodeList);
            }
        }

        /// <summary>
        /// Check whether the alll child nodes are checked/unchecked
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
        private bool AllChildCheck(TreeNode tn)
        {
            // A node with no children returns true. The loop stops at the first unchecked child.
            bool allSelect = true;
            foreach (TreeNode tn2 in tn.Nodes)
            {
                if (!tn2.Checked)
                {
                    allSelect = false;
                    return allSelect;
                }


            }
            return allSelect;
        }


        /// <summary>
        /// This overload does not call InitializeComponent or load data. Only _bellatorApp is set, so
        /// the form's controls stay null.
        /// </summary>
        public InputOutputViews(bool b)
        {
            _bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only when disposing is true and it
            // exists. The base Form cleanup runs in every case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recursively fill in the list of tree nodes
        /// </summary>
        /// <param name="currentNode"></param>
        /// <param name="parentNodeList"></param>
        /// <returns></returns>
        private void GetAllTreeLevels(TreeNode currentNode, ref List<TreeNode> parentNodeList)
        {

            // Adds descendants depth first, each before its own children, and never adds
            // currentNode itself. A null node leaves the list unchanged.
            if (currentNode != null)
            {
                if (currentNode.Nodes.Count > 0)
                {
                    foreach (TreeNode tn in currentNode.Nodes)
                    {
                        parentNodeList.Add(tn);
                        GetAllTreeLevels(tn, ref parentNodeList);
                    }
                }
                else
                {
                    foreach (TreeNode tn in currentNode.Nodes)
                    {

                        parentNodeList.Add(tn);

                    }
                }
            }
        }
        #endregion
    }
}
