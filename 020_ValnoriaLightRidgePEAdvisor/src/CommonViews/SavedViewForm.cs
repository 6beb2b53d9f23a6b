/*
 * Builds a window where the user ticks items in a tree of plant data, runs them as a query into
 * one or more grid panels, and saves or reopens those queries. At construction the form loads
 * master components, component types, property types and saved queries, then builds the tree,
 * storing a SearchCriteria in the Tag of each selectable node. Checking nodes adds or removes
 * those criteria in _arrCollection. Execute splits them into site/aggregate criteria and value
 * criteria and hands both lists to a plain or transposed IUnifiedGridFactory, whose panels fill
 * the right-hand area. Picking a saved query in the combo box re-checks the matching nodes, which
 * rebuilds _arrCollection through the AfterCheck handler. The remaining members implement the host
 * container interfaces, forwarding print, export and unit-set commands to the current grid
 * controller and committing changed values on save.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GridUtilities = Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.Global;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.Utils;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
    /// <summary>
    ///Creating the Saved View form
    /// </summary>
    public class SavedViewForm : Form, ILRRUIContainer,ILRRUISpecificContainer
    {
        #region Private variables
        //Form Controls
        private System.Windows.Forms.TreeView trvMasterProps;   //Treeview control
        private System.Windows.Forms.Button btnExec;    //Execute button
        private System.Windows.Forms.Panel pnlGrid;     //Panel containing the grid(s)
        private System.Windows.Forms.Panel pnlTreeControl;  //Panel containing the tree control
        private System.Windows.Forms.Panel pnlButton;   //Panel containing the button controls
        private System.Windows.Forms.Panel pnlLeft;     //Panel which holds the tree and the buttons
        private System.Windows.Forms.Splitter splBottom;    
        private System.Windows.Forms.Splitter splVertical;
        private System.Windows.Forms.Button btnTranspose;
        private System.Windows.Forms.Button btnSaveView;
        private System.Windows.Forms.Panel pnlQuerySelector;
        private System.Windows.Forms.Panel pnlTreeView;
        private System.Windows.Forms.Label lblOpenQuery;
        private ComboBox cmbQuerySelector;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Read from the AppDomain data slot "AppObject" in the constructor; it supplies the DB
        /// manager used to load and commit collections and the main frame whose results filter bar
        /// is hidden.
        /// </summary>
        private BELLATORApp _bellatorApp;     //local variable to hold the reference to the BELLATOR application
        /// <summary>
        /// This empty instance is replaced by the shared BELLATORModel.Model in InitDataSource
        /// before the tree is built.
        /// </summary>
        private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();    //BELLATORMasterComponents object which holds all the master components
        private BELLATORPropertyTypes _bellatorPropertyTypes = null;  //BELLATORPropertyTypes object which holds all the property types
        private BELLATORComponentTypes _bellatorCompTypes = null;    //BELLATORComponentTypes object which holds all the PlantItem Types
        /// <summary>
        /// Holds the criteria of checked leaf nodes, each at most once. Execute and Transpose read
        /// it to build the grid. A checked leaf with no Tag contributes a null entry, which both
        /// readers skip with an "as" check.
        /// </summary>
        private ArrayList _arrCollection = new ArrayList();
        /// <summary>
        /// True while the current controller is the transposed one. Execute sets it from the
        /// selected query's template class, and Transpose flips it before choosing the controller
        /// to create.
        /// </summary>
        private bool _isTransposed = false;
        /// <summary>
        /// Saved queries bound to the combo box, sorted by Name. After a save it is replaced by the
        /// model's collection so that the new query appears in the list.
        /// </summary>
        private BELLATORUnifiedViewSearchCrtiterias _bellatorUnifiedSrchCriterias = new BELLATORUnifiedViewSearchCrtiterias();
        //Tab control which is the Parent
        private TabControl _parentTabControl = null;
        //the tabpage which contains this panel 
        private TabPage _parentTabPage = null;

        //ref to IUnifiedGridFactory IUnifiedGridFactory
        private IUnifiedGridFactory _gridView = null;
        /// <summary>
        /// object of the Result components window
        /// </summary>
        private ResultWindow _resultComponentsWindow;

        /// <summary>
        /// object of the Result properties window
        /// </summary>
        private ResultWindow _resultPropertiesWindow;
        /// <summary>
        /// Set when a query has run and cleared after a save and on close. CheckForChanges passes
        /// it to the view dirty check.
        /// </summary>
        public bool IsChanged = false;
        /// <summary>
        /// Static, so its value is shared by every instance of the form; this form only resets it,
        /// after Save and while closing.
        /// </summary>
        public static bool BPropertyValChanged = false;
        public Hashtable _scSCPHas = new Hashtable();
        #endregion

        #region Constructor
        /// <summary>
        ///Constructor for creating the Saved View form
        /// </summary>
        public SavedViewForm()
        {
            // The designer controls must exist before the tree utility, text lookup and data
            // binding below touch them.
            InitializeComponent();
            // Every later step that loads from the database or reaches the main frame goes through
            // this object, so a missing "AppObject" entry makes those calls fail.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            TreeViewUtility.WiredTreeView(trvMasterProps, null);
            InternationalizationUtils.GetControlText(this, null);
            // InitDataSource has to run before InitializeTree, because the tree is built from the
            // component types and master components it loads.
            InitDataSource();
            this.InitializeTree();
            // Binding the combo box can raise SelectedIndexChanged, and that handler reads
            // trvMasterProps.Nodes[0], so the tree has to be built first.
            InitializeQuerySelector();
            
            // A static event holds a reference to this form until Dispose removes the handler.
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);

            //Hiding the results filter bar
            Syncfusion.Windows.Forms.Tools.XPMenus.Bar barResultsFilter = _bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
            ((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)_bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager).GetCommandBarManager().SetBarVisibility(barResultsFilter, false);
          
            // Created once and reused. Execute fills their grids and attaches their selection
            // handlers; ShowPropertyList and ShowComponentList display them.
            _resultComponentsWindow = new ResultWindow();
            _resultPropertiesWindow = new ResultWindow();
        }


        /// <summary>
        /// Shows each saved query by its Name and uses its ID as the value; the collection was
        /// already sorted by Name in InitDataSource.
        /// </summary>
        private void InitializeQuerySelector()
        {
            cmbQuerySelector.DataSource = _bellatorUnifiedSrchCriterias;
            cmbQuerySelector.DisplayMember = "Name";
            cmbQuerySelector.ValueMember = "ID";
        }
        #endregion

        /// <summary>
        /// Disposes the designer components only when called with disposing true, but always
        /// detaches the static ModesChanged handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // A new delegate over the same method compares equal to the one added in the
            // constructor, so this removes that subscription.
            BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tree and the query selector in pnlLeft, with the save, execute and
        /// transpose buttons docked below them; pnlGrid and the highlighted vertical splitter are
        /// docked right. Transpose starts disabled until a query has run. Double-clicking the
        /// splitter collapses the left side.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SavedViewForm));
            this.trvMasterProps = new System.Windows.Forms.TreeView();
            this.btnExec = new System.Windows.Forms.Button();
            this.pnlTreeControl = new System.Windows.Forms.Panel();
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this.pnlQuerySelector = new System.Windows.Forms.Panel();
            this.cmbQuerySelector = new System.Windows.Forms.ComboBox();
            this.lblOpenQuery = new System.Windows.Forms.Label();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnSaveView = new System.Windows.Forms.Button();
            this.btnTranspose = new System.Windows.Forms.Button();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.splBottom = new System.Windows.Forms.Splitter();
            this.splVertical = new System.Windows.Forms.Splitter();
            this.pnlTreeControl.SuspendLayout();
            this.pnlTreeView.SuspendLayout();
            this.pnlQuerySelector.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // trvMasterProps
            // 
            this.trvMasterProps.CheckBoxes = true;
            this.trvMasterProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvMasterProps.Location = new System.Drawing.Point(0, 0);
            this.trvMasterProps.Name = "trvMasterProps";
            this.trvMasterProps.Size = new System.Drawing.Size(320, 383);
            this.trvMasterProps.TabIndex = 0;
            this.trvMasterProps.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvMasterProps_AfterCheck);
            // 
            // btnExec
            // 
            this.btnExec.Location = new System.Drawing.Point(93, 16);
            this.btnExec.Name = "btnExec";
            this.btnExec.Size = new System.Drawing.Size(75, 23);
            this.btnExec.TabIndex = 1;
            this.btnExec.Tag = "SID_EXECUTE";
            this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
            // 
            // pnlTreeControl
            // 
            this.pnlTreeControl.Controls.Add(this.pnlTreeView);
            this.pnlTreeControl.Controls.Add(this.pnlQuerySelector);
            this.pnlTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTreeControl.Location = new System.Drawing.Point(0, 0);
            this.pnlTreeControl.Name = "pnlTreeControl";
            this.pnlTreeControl.Size = new System.Drawing.Size(320, 414);
            this.pnlTreeControl.TabIndex = 2;
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.Controls.Add(this.trvMasterProps);
            this.pnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTreeView.Location = new System.Drawing.Point(0, 31);
            this.pnlTreeView.Name = "pnlTreeView";
            this.pnlTreeView.Size = new System.Drawing.Size(320, 383);
            this.pnlTreeView.TabIndex = 1;
            // 
            // pnlQuerySelector
            // 
            this.pnlQuerySelector.Controls.Add(this.cmbQuerySelector);
            this.pnlQuerySelector.Controls.Add(this.lblOpenQuery);
            this.pnlQuerySelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlQuerySelector.Location = new System.Drawing.Point(0, 0);
            this.pnlQuerySelector.Name = "pnlQuerySelector";
            this.pnlQuerySelector.Size = new System.Drawing.Size(320, 31);
            this.pnlQuerySelector.TabIndex = 0;
            // 
            // cmbQuerySelector
            // 
            this.cmbQuerySelector.FormattingEnabled = true;
            this.cmbQuerySelector.Location = new System.Drawing.Point(111, 5);
            this.cmbQuerySelector.Name = "cmbQuerySelector";
            this.cmbQuerySelector.Size = new System.Drawing.Size(161, 21);
            this.cmbQuerySelector.TabIndex = 0;
            this.cmbQuerySelector.SelectedIndexChanged += new System.EventHandler(this.cmbQuerySelector_SelectedIndexChanged);
            this.cmbQuerySelector.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbQuerySelector_KeyPress);
            this.cmbQuerySelector.DropDown += new System.EventHandler(this.cmbQuerySelector_DropDown);
            // 
            // lblOpenQuery
            // 
            this.lblOpenQuery.AutoSize = true;
            this.lblOpenQuery.Location = new System.Drawing.Point(12, 8);
            this.lblOpenQuery.Name = "lblOpenQuery";
            this.lblOpenQuery.Size = new System.Drawing.Size(0, 13);
            this.lblOpenQuery.TabIndex = 1;
            this.lblOpenQuery.Tag = "SID_OPEN/NEW_QUERY";
            // 
            // pnlGrid
            // 
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlGrid.Location = new System.Drawing.Point(320, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(592, 462);
            this.pnlGrid.TabIndex = 3;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.btnSaveView);
            this.pnlButton.Controls.Add(this.btnTranspose);
            this.pnlButton.Controls.Add(this.btnExec);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 414);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(320, 48);
            this.pnlButton.TabIndex = 4;
            // 
            // btnSaveView
            // 
            this.btnSaveView.Location = new System.Drawing.Point(12, 16);
            this.btnSaveView.Name = "btnSaveView";
            this.btnSaveView.Size = new System.Drawing.Size(75, 23);
            this.btnSaveView.TabIndex = 3;
            this.btnSaveView.Tag = "SID_SAVE_VIEW";
            this.btnSaveView.UseVisualStyleBackColor = true;
            this.btnSaveView.Click += new System.EventHandler(this.btnSaveView_Click);
            // 
            // btnTranspose
            // 
            this.btnTranspose.Enabled = false;
            this.btnTranspose.Location = new System.Drawing.Point(174, 16);
            this.btnTranspose.Name = "btnTranspose";
            this.btnTranspose.Size = new System.Drawing.Size(75, 23);
            this.btnTranspose.TabIndex = 2;
            this.btnTranspose.Tag = "SID_TRANSPOSE";
            this.btnTranspose.UseVisualStyleBackColor = true;
            this.btnTranspose.Click += new System.EventHandler(this.btnTranspose_Click);
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.splBottom);
            this.pnlLeft.Controls.Add(this.pnlTreeControl);
            this.pnlLeft.Controls.Add(this.pnlButton);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(320, 462);
            this.pnlLeft.TabIndex = 6;
            // 
            // splBottom
            // 
            this.splBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splBottom.Enabled = false;
            this.splBottom.Location = new System.Drawing.Point(0, 412);
            this.splBottom.Name = "splBottom";
            this.splBottom.Size = new System.Drawing.Size(320, 2);
            this.splBottom.TabIndex = 5;
            this.splBottom.TabStop = false;
            // 
            // splVertical
            // 
            this.splVertical.BackColor = System.Drawing.SystemColors.Highlight;
            this.splVertical.Dock = System.Windows.Forms.DockStyle.Right;
            this.splVertical.Location = new System.Drawing.Point(315, 0);
            this.splVertical.Name = "splVertical";
            this.splVertical.Size = new System.Drawing.Size(5, 462);
            this.splVertical.TabIndex = 7;
            this.splVertical.TabStop = false;
            this.splVertical.DoubleClick += new System.EventHandler(this.splitter2_DoubleClick);
            // 
            // SavedViewForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(912, 462);
            this.Controls.Add(this.splVertical);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SavedViewForm";
            this.Tag = "SID_UNIFIED_VIEWS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SavedViewForm_FormClosing);
            this.pnlTreeControl.ResumeLayout(false);
            this.pnlTreeView.ResumeLayout(false);
            this.pnlQuerySelector.ResumeLayout(false);
            this.pnlQuerySelector.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Private Methods
        /// <summary>
        /// Method which populates the properties
        /// </summary>
        private void InitDataSource()
        {
            // The shared model replaces the collection created when the field was initialized; the
            // tree filters master components from it by type.
            _bellatorMasterComps = BELLATORModel.Model;

            _bellatorPropertyTypes = BELLATORModel.ChildModel.PropertyTypes;
            _bellatorCompTypes = new BELLATORComponentTypes();
            // Component types and saved queries are loaded from the database each time a form is
            // constructed, not taken from the shared model.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompTypes);
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorUnifiedSrchCriterias);
            // Sorted here so that the combo box bound in InitializeQuerySelector lists queries
            // alphabetically.
            _bellatorUnifiedSrchCriterias.SortColumn = "Name";
            _bellatorUnifiedSrchCriterias.Sort();


        }

        /// <summary>
        /// Method which populates the Treeview
        /// </summary>
        private void InitializeTree()
        {
            // Builds one root header with a node per component type, and below it a node per
            // master component that has site components or aggregates. Under each master component
            // node are up to three headers: site components with their properties, aggregates with
            // their properties, and master attributes with qualifier and lookup property levels.
            // Leaf and item nodes carry a SearchCriteria in Tag. Execute reads these criteria, and
            // the saved-query loader compares against them.
            TreeNode hdrPlant = new TreeNode(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEMTYPE"));
            foreach (BELLATORComponentType bellatorPlantItemType in _bellatorCompTypes)
            {
                TreeNode typeNode1 = new TreeNode(bellatorPlantItemType.Name);
                BELLATORMasterComponents bellatorMasterCompsTemp = new BELLATORMasterComponents();
                // Master components whose component type ID matches; an empty result leaves the
                // type node out of the tree.
                BELLATORMasterComponents bellatorMasterCompsTemp1 = _bellatorMasterComps.FilterMasterComponentsByComponentTypeID(bellatorPlantItemType.ID);
                
                //Add the typeNode only if the component type record has master components attached to it
                if (bellatorMasterCompsTemp1.Count > 0)
                {
                    // The type node is attached only when the type has master components. Even so,
                    // it ends up with no children if none of those components has site components
                    // or aggregates.
                    hdrPlant.Nodes.Add(typeNode1);
                }
                //Adding the site comp and aggregates
                foreach (BELLATORMasterComponent bellatorMasterComp in bellatorMasterCompsTemp1)
                {
                    // Both the site components and the aggregates are looked up by the master
                    // component ID. Either list being non-empty is enough to create the master
                    // component node below.
                    BELLATORSiteComponents bellatorSiteCompsTemp = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(bellatorMasterComp.ID);
                    bellatorSiteCompsTemp.SortColumn = "Name";
                    bellatorSiteCompsTemp.Sort();
                    BELLATORAggregates bellatorAggregates = BELLATORModel.AggregatesObj.GetAggregatesByMasterComponentID(bellatorMasterComp.ID);
                    bellatorAggregates.SortColumn = "Name";
                    bellatorAggregates.Sort();
                                        
                    // A master component with neither site components nor aggregates is skipped
                    // entirely, so its master attributes are not shown either.
                    if (bellatorSiteCompsTemp.Count > 0 || bellatorAggregates.Count > 0)
                    {
                        TreeNode childNode = new TreeNode(bellatorMasterComp.ComponentName);
                        typeNode1.Nodes.Add(childNode);
                        if (bellatorSiteCompsTemp.Count > 0)
                        {
                            TreeNode hdrPlant1 = new TreeNode(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS"));
                            childNode.Nodes.Add(hdrPlant1);
                            foreach (BELLATORSiteComponent bellatorSiteComp in bellatorSiteCompsTemp)
                            {
                                TreeNode hdrPlant2 = new TreeNode(bellatorSiteComp.Name);
                                // A site component node carries one condition, SiteComponentID
                                // equal to its ID, under the ObjType BELLATORSiteComponent.
                                // Execute counts criteria of that type as component criteria
                                // rather than value criteria.
                                SearchCondition condition = GetConditionObj("SiteComponentID", bellatorSiteComp.SiteComponentID, "=", typeof(BELLATORSiteComponent));
                                SearchCriteria searchCriter = new SearchCriteria();
                                searchCriter.ObjType = typeof(BELLATORSiteComponent);
                                ArrayList arrListSearchCondition = new ArrayList();
                                arrListSearchCondition.Add(condition);
                                searchCriter.ArrListSearchCondition = arrListSearchCondition;
                                hdrPlant2.Tag = searchCriter;
                                hdrPlant1.Nodes.Add(hdrPlant2);

                                BELLATORSiteComponentProperties bellatorSiteCompProperties = bellatorSiteComp.Properties.FilterPropertiesByPropertyID(null);
                                foreach (BELLATORSiteComponentProperty bellatorSiteCompProperty in bellatorSiteCompProperties)
                                {
                                    TreeNode hdrPlant3 = new TreeNode(bellatorSiteCompProperty.Name);
                                    // The condition is typed as the property, but the criteria's
                                    // ObjType is the property value type. Execute therefore counts
                                    // these nodes as value criteria.
                                    SearchCondition condition1 = GetConditionObj("SiteComponentPropertyID", bellatorSiteCompProperty.ID, "=",
                                                                   typeof(BELLATORSiteComponentProperty));
                                    SearchCriteria searchCriter1 = new SearchCriteria();
                                    searchCriter1.ObjType = typeof(BELLATORSiteComponentPropertyValue);
                                    ArrayList arrListSearchCondition1 = new ArrayList();
                                    arrListSearchCondition1.Add(condition1);
                                    searchCriter1.ArrListSearchCondition = arrListSearchCondition1;
                                    hdrPlant3.Tag = searchCriter1;
                                    hdrPlant2.Nodes.Add(hdrPlant3);
                                }
                            }
                        }
                        if (bellatorAggregates.Count > 0)
                        {
                            TreeNode hdrPlant1 = new TreeNode(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_AGGREGATES"));
                            childNode.Nodes.Add(hdrPlant1);
                            foreach (BELLATORAggregate bellatorAgg in bellatorAggregates)
                            {
                                TreeNode hdrPlant2 = new TreeNode(bellatorAgg.Name);
                                // Aggregate nodes mirror site component nodes: one AggregateID
                                // condition under ObjType BELLATORAggregate, which Execute also
                                // counts as a component criterion.
                                SearchCondition condition = GetConditionObj("AggregateID", bellatorAgg.AggregateID, "=", typeof(BELLATORAggregate));
                                SearchCriteria searchCriter = new SearchCriteria();
                                searchCriter.ObjType = typeof(BELLATORAggregate);
                                ArrayList arrListSearchCondition = new ArrayList();
                                arrListSearchCondition.Add(condition);
                                searchCriter.ArrListSearchCondition = arrListSearchCondition;
                                hdrPlant2.Tag = searchCriter;
                                hdrPlant1.Nodes.Add(hdrPlant2);

                                BELLATORAggregateProperties bellatorAggProps = bellatorAgg.AggregateProperties.FilterPropertiesByMasterProperty(null);
                                foreach (BELLATORAggregateProperty bellatorAggProp in bellatorAggProps)
                                {
                                    TreeNode hdrPlant3 = new TreeNode(bellatorAggProp.Name);
                                    // Aggregate property nodes match on the property's ID and
                                    // request BELLATORAggregatePropertyValue objects, so Execute
                                    // counts them as value criteria.
                                    SearchCondition condition1 = GetConditionObj("ID", bellatorAggProp.ID, "=",
                                                                   typeof(BELLATORAggregateProperty));
                                    SearchCriteria searchCriter1 = new SearchCriteria();
                                    searchCriter1.ObjType = typeof(BELLATORAggregatePropertyValue);
                                    ArrayList arrListSearchCondition1 = new ArrayList();
                                    arrListSearchCondition1.Add(condition1);
                                    searchCriter1.ArrListSearchCondition = arrListSearchCondition1;
                                    hdrPlant3.Tag = searchCriter1;
                                    hdrPlant2.Nodes.Add(hdrPlant3);
                                }
                            }
                        }
                        // The header is created only when this list is non-empty. Every property
                        // added to it below comes from this list, so hdrPlant4 is never null where
                        // it is used.
                        BELLATORMasterProperties bellatorMasterProperties = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(bellatorMasterComp.ID);
                        TreeNode hdrPlant4 = null;
                        if (bellatorMasterProperties.Count > 0)
                        {
                            hdrPlant4 = new TreeNode(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MASTER_PLANT_ATTRIBUTES"));
                            childNode.Nodes.Add(hdrPlant4);
                        }

                        // There are four buckets. Prop collects properties whose Type is "1", and
                        // Prop2 holds those of them that also have aggregate properties. Prop1
                        // collects every other Type, and Prop3 holds those of them that also have
                        // aggregate grouped properties.
                        BELLATORMasterProperties bellatorMasterProp = new BELLATORMasterProperties();
                        BELLATORMasterProperties bellatorMasterProp1 = new BELLATORMasterProperties();
                        BELLATORMasterProperties bellatorMasterProp2 = new BELLATORMasterProperties();
                        BELLATORMasterProperties bellatorMasterProp3 = new BELLATORMasterProperties();

                        foreach (BELLATORPropertyType bellatorPropertyType in _bellatorPropertyTypes)
                        {
                            //filter the master properties with the proper propertyType available for this component 
                            BELLATORMasterProperties filteredMasterProperties = bellatorMasterProperties.GetMasterPropertiesByPropType(bellatorPropertyType.ID);
                            foreach (BELLATORMasterProperty bellatorMasterProperty in filteredMasterProperties)
                            {
                                // Properties that no site component of this master component
                                // carries are left out of every bucket.
                                if (ExistsInAllSiteComponetn(bellatorMasterProperty))
                                {
                                    // Type is compared as a string. Only the exact value "1" takes
                                    // this branch; every other value goes to the grouped buckets.
                                    if(bellatorMasterProperty.Type == "1")
                                    {
                                        bellatorMasterProp.Add(bellatorMasterProperty);
                                        // Aggregate properties are looked up by the master
                                        // property's PropID. Finding one or more marks the
                                        // property for the extra aggregate condition in the
                                        // aggregate level loop below.
                                        BELLATORAggregateProperties aggPeropties = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByMasterProperty(bellatorMasterProperty.PropID);
                                        if (aggPeropties != null)
                                        {
                                            if(aggPeropties.Count >0)
                                            {
                                                bellatorMasterProp2.Add(bellatorMasterProperty);
                                            }
                                        }
                                    }
                                    else 
                                    {
                                        bellatorMasterProp1.Add(bellatorMasterProperty);
                                        // Grouped aggregate properties are looked up by the
                                        // property's Type, not its PropID. This means every
                                        // property sharing that Type and having such groups lands
                                        // in Prop3.
                                        BELLATORAggregateGroupedProperties aggGroupProp = BELLATORModel.AggregateGroupedPropertiesObj.FilterGroupPropertiesByPropertyType(bellatorMasterProperty.Type);
                                        if (aggGroupProp != null)
                                        {
                                            if (aggGroupProp.Count > 0)
                                            {
                                                bellatorMasterProp3.Add(bellatorMasterProperty);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Sorting only orders the nodes as they are added; trvMasterProps.Sort at
                        // the end reorders every level by text anyway.
                        bellatorMasterProp1.SortColumn = "Name";
                        bellatorMasterProp1.Sort();
                        foreach (BELLATORMasterProperty bellatorMasterProperty in bellatorMasterProp1)
                        {
                            // The node text joins the property name and its type name. For
                            // example, a property "Flow" whose type is "Rate" is shown as
                            // "Flow-Rate".
                            BELLATORPropertyType bellatorPropertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(bellatorMasterProperty.Type);	
                            TreeNode hdrPlant5 = new TreeNode(bellatorMasterProperty.Name + "-" + bellatorPropertyType.PropertyType);
                            #region SiteComponent Node
                            hdrPlant4.Nodes.Add(hdrPlant5);
                            // this property doesnt have any datavalues
                            if (!bellatorPropertyType.IsDataArray)
                            {
                                // Types that are not data arrays get a qualifier level. Each
                                // qualifier linked to the type becomes a node, and each of those
                                // holds one node per lookup property of the type.
                                BELLATORLookUpQualifiers lookUpQualifierForPprpType = BELLATORModel.LookUpQualifiers.getLookUpQualifiersForPropType(bellatorPropertyType.ID);
                                BELLATORQualifiers bellatorQualifiers = new BELLATORQualifiers();
                                foreach (BELLATORLookUpQualifier bellatorLookUpQualifier in lookUpQualifierForPprpType)
                                {
                                    BELLATORQualifier bellatorQualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(bellatorLookUpQualifier.QualifierID);
                                    bellatorQualifiers.Add(bellatorQualifier);
                                }
                                // Qualifiers are collected through their lookup links, then sorted
                                // by Name so that the qualifier nodes appear alphabetically under
                                // the property.
                                bellatorQualifiers.SortColumn = "Name";
                                bellatorQualifiers.Sort();

                                #region Creating the Component Level Nodes
                                foreach (BELLATORQualifier bellatorQualifier in bellatorQualifiers)
                                {
                                    // Fetches the link record for this qualifier and property
                                    // type; its LookUpQualifierID is what the lookup property
                                    // criteria below filter on.
                                    BELLATORLookUpQualifier bellatorLookUpQualifier = BELLATORModel.LookUpQualifiers.GetLookUpQualifierForPropTypeAndQualifierID(bellatorQualifier.QualifierID, bellatorPropertyType.ID);
                                    TreeNode hdrPlant6 = new TreeNode(bellatorQualifier.Name);
                                    hdrPlant5.Nodes.Add(hdrPlant6);
                                    // The same lookup properties are fetched again for every
                                    // qualifier, so each qualifier node gets a complete set of
                                    // lookup property children.
                                    BELLATORLookUpProperties lookUpPropForLookUpQuali = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(bellatorPropertyType.ID);
                                    lookUpPropForLookUpQuali.SortColumn = "Name";
                                    lookUpPropForLookUpQuali.Sort();
                                    foreach (BELLATORLookUpProperty bellatorLookUpProperty in lookUpPropForLookUpQuali)
                                    {
                                        TreeNode hdrPlant7 = new TreeNode(bellatorLookUpProperty.Name);
                                        SearchCriteria searchCriter1 = new SearchCriteria();
                                        searchCriter1.ObjType = typeof(BELLATORSiteGroupPropertyQualifierValue);
                                        ArrayList arrListSearchCondition = new ArrayList();
                                        // Each lookup property node filters qualifier values on
                                        // three conditions: lookup property, lookup qualifier and
                                        // master property. The saved-query loader compares exactly
                                        // these three names when it re-checks nodes.
                                        SearchCondition condition1 = GetConditionObj("LookUpPropertiesID", bellatorLookUpProperty.LookUpPropertiesID, "=",
                                                                   typeof(BELLATORSiteGroupPropertyQualifierValue));
                                        arrListSearchCondition.Add(condition1);
                                        SearchCondition condition2 = GetConditionObj("LookUpQualifierID", bellatorLookUpQualifier.LookUpQualifierID, "=",
                                                                   typeof(BELLATORSiteGroupPropertyQualifierValue));
                                        arrListSearchCondition.Add(condition2);
                                        SearchCondition condition3 = GetConditionObj("MasterPropID", bellatorMasterProperty.PropID, "=",
                                                                       typeof(BELLATORSiteGroupPropertyQualifierValue));
                                        arrListSearchCondition.Add(condition3);

                                        #region Aggregate Group Properties
                                        // When this property is also in Prop3, three more
                                        // conditions with the same names, typed as
                                        // BELLATORAggregateGroupedPropertyValue, are appended. A
                                        // single match gives the criteria six conditions in total.
                                        foreach (BELLATORMasterProperty  bellatorMasterProp4 in bellatorMasterProp3)
                                        {
                                            if (bellatorMasterProp4.PropID == bellatorMasterProperty.PropID)
                                            {
                                                SearchCondition condition4 = GetConditionObj("LookUpPropertiesID", bellatorLookUpProperty.LookUpPropertiesID, "=",
                                                                   typeof(BELLATORAggregateGroupedPropertyValue));
                                                arrListSearchCondition.Add(condition4);
                                                SearchCondition condition5 = GetConditionObj("LookUpQualifierID", bellatorLookUpQualifier.LookUpQualifierID, "=",
                                                                   typeof(BELLATORAggregateGroupedPropertyValue));
                                                arrListSearchCondition.Add(condition5);
                                                SearchCondition condition6 = GetConditionObj("MasterPropID", bellatorMasterProperty.PropID, "=",
                                                                               typeof(BELLATORAggregateGroupedPropertyValue));
                                                arrListSearchCondition.Add(condition6);

                                            }
                                        }
                                        #endregion 
                                        searchCriter1.ArrListSearchCondition = arrListSearchCondition;
                                        hdrPlant7.Tag = searchCriter1;
                                        hdrPlant6.Nodes.Add(hdrPlant7);
                                    }
                                }
                                #endregion 
                            }
                            else
                            {
                                // Data array types skip the qualifier level. Lookup property nodes
                                // hang directly under the property node, and their criteria have
                                // no LookUpQualifierID condition.
                                BELLATORLookUpProperties lookUpPropForLookUpQuali = BELLATORModel.LookUpProperties.getLookUpPropertiesForPropTypeID(bellatorPropertyType.ID);
                                lookUpPropForLookUpQuali.SortColumn = "Name";
                                lookUpPropForLookUpQuali.Sort();

                                #region Component Level Nodes
                                foreach (BELLATORLookUpProperty bellatorLookUpProperty in lookUpPropForLookUpQuali)
                                {
                                    TreeNode hdrPlant7 = new TreeNode(bellatorLookUpProperty.Name);
                                    SearchCriteria searchCriter1 = new SearchCriteria();
                                    searchCriter1.ObjType = typeof(BELLATORSiteGroupPropertyQualifierValue);
                                    ArrayList arrListSearchCondition = new ArrayList();
                                    SearchCondition condition4 = null;
                                    SearchCondition condition5 = null;
                                    // Two qualifier-value conditions are added here, plus two
                                    // aggregate-grouped ones for each Prop3 match. With one match,
                                    // the criteria end up with four conditions.
                                    SearchCondition condition2 = GetConditionObj("LookUpPropertiesID", bellatorLookUpProperty.LookUpPropertiesID, "=",
                                                               typeof(BELLATORSiteGroupPropertyQualifierValue));
                                    arrListSearchCondition.Add(condition2);
                                    SearchCondition condition3 = GetConditionObj("MasterPropID", bellatorMasterProperty.PropID, "=",
                                                                   typeof(BELLATORSiteGroupPropertyQualifierValue));
                                    arrListSearchCondition.Add(condition3);

                                    #region Aggregate Group Properties
                                    foreach (BELLATORMasterProperty bellatorMasterProp5 in bellatorMasterProp3)
                                    {
                                        if (bellatorMasterProp5.PropID == bellatorMasterProperty.PropID)
                                        {
                                            condition4 = GetConditionObj("LookUpPropertiesID", bellatorLookUpProperty.LookUpPropertiesID, "=",
                                                               typeof(BELLATORAggregateGroupedPropertyValue));
                                            arrListSearchCondition.Add(condition4);
                                            condition5 = GetConditionObj("MasterPropID", bellatorMasterProperty.PropID, "=",
                                                               typeof(BELLATORAggregateGroupedPropertyValue));
                                            arrListSearchCondition.Add(condition5);
                                        }
                                    }
                                    #endregion

                                    searchCriter1.ArrListSearchCondition = arrListSearchCondition;
                                    hdrPlant7.Tag = searchCriter1;
                                    hdrPlant5.Nodes.Add(hdrPlant7);
                                }

                                #endregion
                            }
                            
                            #endregion 
                        }

                        #region Aggregate Level Nodes
                        // Properties whose Type is "1" become plain leaves directly under the
                        // master attributes header, sorted by Name.
                        bellatorMasterProp.SortColumn = "Name";
                        bellatorMasterProp.Sort();
                        foreach (BELLATORMasterProperty bellatorMasterProp6 in bellatorMasterProp)
                        {
                            BELLATORMasterProperty bellatorMasterProp8 = null;
                            SearchCondition aggcondition1 = null;
                            // Looks for the same PropID among the properties that have aggregate
                            // properties and stops at the first match. aggcondition1 stays null
                            // when there is none.
                            foreach (BELLATORMasterProperty bellatorMasterProp7 in bellatorMasterProp2)
                            {
                                bellatorMasterProp8 = bellatorMasterProp7;
                                if (bellatorMasterProp8.PropID == bellatorMasterProp6.PropID)
                                {
                                    aggcondition1 = GetConditionObj("ID", bellatorMasterProp6.PropID, "=",
                                                               typeof(BELLATORAggregatePropertyValue));
                                    break;
                                }
                            }
                            TreeNode hdrPlant8 = new TreeNode(bellatorMasterProp6.Name);
                            // The leaf requests site component property values whose
                            // SiteComponentPropertyID is the master property's PropID. The
                            // saved-query loader recognises such conditions by this name.
                            SearchCondition condition = GetConditionObj("SiteComponentPropertyID", bellatorMasterProp6.PropID, "=",
                                                           typeof(BELLATORSiteComponentPropertyValue));
                            SearchCriteria searchCriter = new SearchCriteria(); 
                            searchCriter.ObjType = typeof(BELLATORSiteComponentPropertyValue); 
                            ArrayList arrListSearchCondition = new ArrayList();
                            arrListSearchCondition.Add(condition);
                            // The ID condition is appended only for properties with aggregate
                            // properties, so these leaves carry one or two conditions.
                            if(aggcondition1 != null)
                                arrListSearchCondition.Add(aggcondition1); 
                            searchCriter.ArrListSearchCondition = arrListSearchCondition;
                            hdrPlant8.Tag = searchCriter; 
                            hdrPlant4.Nodes.Add(hdrPlant8);
                        }
                        #endregion
                    }
                }
                bellatorMasterCompsTemp.SortColumn = "ComponentName";
                bellatorMasterCompsTemp.Sort();
                foreach (BELLATORMasterComponent masterComponent in bellatorMasterCompsTemp)
                {
                    TreeNode hdrPlant2 = new TreeNode();
                    hdrPlant2.Text = masterComponent.ComponentName;
                    typeNode1.Nodes.Add(hdrPlant2);
                }
            }
            // The root is added only after all its children are attached, so the tree control
            // receives the finished hierarchy in one call.
            trvMasterProps.Nodes.Add(hdrPlant);
            // Sort orders nodes alphabetically by text at every level, so the final order does not
            // depend on the sorting done while building.
            trvMasterProps.Sort();
        }

        /// <summary>
        /// Returns true as soon as any site component of the property's master component has a
        /// property whose PropertyID equals the PropID. It returns false when none has one,
        /// including when the master component has no site components.
        /// </summary>
        private bool ExistsInAllSiteComponetn(BELLATORMasterProperty lrrmasteProp)
        {
            BELLATORMasterComponent lrrmasterComp = BELLATORModel.Model.GetMasterComponentByID(lrrmasteProp.ComponentID);
            BELLATORSiteComponents SiteComp = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(lrrmasterComp.ID);
            foreach(BELLATORSiteComponent SiteCom in SiteComp)
            {
                foreach(BELLATORSiteComponentProperty scProp in SiteCom.Properties)
                {
                    if(scProp.PropertyID == lrrmasteProp.PropID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Builds one search condition from a field name, a value, an operator and the type the
        /// field belongs to. Tree nodes and the saved-query loader combine these into
        /// SearchCriteria lists.
        /// </summary>
        private SearchCondition GetConditionObj(string name, string val, string oper, Type objectType)
        {
            SearchCondition  condition = new SearchCondition();
            condition.Name = name;
            condition.Value = val;
            condition.Operator = oper;
            condition.ObjType = objectType;
            return condition;
        }

        /// <summary>
        /// Walks the subtree under a checked or unchecked node, descending into every child that
        /// has children of its own.
        /// </summary>
        private void GetAllChildNodes(TreeNode trvNode)
        {
            for (int i = 0; i < trvNode.Nodes.Count; i++)
            {
                TreeNode childNode = trvNode.Nodes[i];
                if (childNode.Nodes != null && childNode.Nodes.Count > 0)
                {
                    GetAllChildNodes(childNode);
                }
                else
                {
                    CheckUncheckListItems(trvNode);
                }
            }
        }

        /// <summary>
        /// Adds the node's criteria when the node is checked and removes it when unchecked; the
        /// Contains checks keep each criteria in the list at most once. A node whose Tag is not a
        /// SearchCriteria contributes null.
        /// </summary>
        private void CheckUncheckListItems(TreeNode trvNode)
        {
            //The node's tag holds its search criteria
            SearchCriteria bellatorObj;
            bellatorObj =trvNode.Tag as SearchCriteria;
            if (trvNode.Checked)
            {
                if(!_arrCollection.Contains(bellatorObj))
                _arrCollection.Add(bellatorObj);
            }
            else
            {if (_arrCollection.Contains(bellatorObj)) 
                _arrCollection.Remove(bellatorObj);
                             
            }
        }
        /// <summary>
        /// Adds the controls to the panel
        /// </summary>
        /// <param name="pnlCollection"></param>
        private void SetPanel(ArrayList pnlCollection)
        {
            // An empty collection returns before the division on the next line, which would
            // otherwise divide by zero.
            if (pnlCollection.Count == 0)
                return;
            // The grid height is shared evenly using integer division; for example, 462 pixels
            // over 4 panels gives each panel 115.
            int pnlHeight = pnlGrid.Height / pnlCollection.Count;
            int j = 0;
            // Panels are added from last to first, with a docked splitter after each one except
            // the final iteration. Three panels give the order panel[2], splitter, panel[1],
            // splitter, panel[0].
            for (int i = pnlCollection.Count - 1; i >= 0; i--)
            {
                Panel _panel = pnlCollection[i] as Panel;
                _panel.Height = pnlHeight;
                pnlGrid.Controls.Add(_panel);
                if (j < pnlCollection.Count - 1)
                {
                    Splitter unifiedSplitter = new Splitter();
                    unifiedSplitter.Dock = DockStyle.Top;
                    pnlGrid.Controls.Add(unifiedSplitter);
                    j++;
                }
            }
            // Controls[0] is the first control added, which is the last panel of the collection.
            // It is set to fill whatever space the others leave.
            if (pnlGrid.Controls.Count > 0)
                pnlGrid.Controls[0].Dock = DockStyle.Fill;
        }
        #endregion Private Methods

       
        #region Events
        /// <summary>
        /// Event Handler which get called after checking a treeview node
        /// Objective is to pass all the child node to the GetAllChildNodes which then checks the individual Nodes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">TreeView event</param>
        private void trvMasterProps_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //Gets the parent node
            TreeNode trvNode = e.Node;
            //Checks whether child nodes are there
            if (trvNode.Nodes != null && trvNode.Nodes.Count > 0)
            {
                //call to the method whihc get all child nodes
                GetAllChildNodes(trvNode);
            }
            else
            {
                // A node without children adds or removes its own criteria directly.
                CheckUncheckListItems(trvNode);
            }
        }

        /// <summary>
        /// Event handler for the query execute button
        /// creates a grid based on the collection passed
        /// splits the panel and displays it
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Click event</param>
        private void btnExec_Click(object sender, EventArgs e)
        {
            try
            {
                
                // Site component and aggregate criteria go into the first list; every other
                // criteria type, such as property values and qualifier values, goes into the
                // second.
                ArrayList arrSiteCompCritlist = new ArrayList();
                ArrayList arrMasterPropCritList = new ArrayList();

                for (int i = 0 ; i < _arrCollection.Count; i++)
                {
                    SearchCriteria searchCrit = _arrCollection[i] as SearchCriteria;
                    if (searchCrit != null)
                    {
                        if (searchCrit.ObjType == typeof(BELLATORSiteComponent) || searchCrit.ObjType == typeof(BELLATORAggregate))
                         {
                             arrSiteCompCritlist.Add(searchCrit);
                         }
                         else
                         {
                             arrMasterPropCritList.Add(searchCrit);
                         }
                    }
                }

                // A query needs at least one component and at least one value criterion. If either
                // list is empty, a message is shown and nothing else changes.
                if(arrSiteCompCritlist.Count == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_ATLEASTSITE", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (arrMasterPropCritList.Count == 0)
                {
                    BELLATORMessagBox.ShowMessage("SID_ATLEASTPROP", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                
                BELLATORUnifiedViewSearchCrtiteria viewCriteria = null;
                // Keeps the previous controller so that its bindings can be released after the
                // replacement is created.
                IUnifiedGridFactory tempFact = _gridView; 
                if(this.cmbQuerySelector != null)
                {
                    viewCriteria = this.cmbQuerySelector.SelectedItem != null ? cmbQuerySelector.SelectedItem as BELLATORUnifiedViewSearchCrtiteria : null;
                    // The saved query's TemplateClass string selects the transposed controller. A
                    // new query, or any other template, gets the plain controller with the
                    // selected query's ID, or null when nothing is selected.
                    if(viewCriteria != null && viewCriteria.TemplateClass == "Valnoria.LightRidge.PEAdvisor.CommonViews.GridTransposedSavedViewController")
                    {
                        _gridView = new GridTransposedSavedViewController();
                        _gridView.SearchQueryID = viewCriteria.ID;
                         _isTransposed = true;
                }
                else
                {
                        _gridView = new GridSavedViewController();
                        _gridView.SearchQueryID = viewCriteria != null ? viewCriteria.ID : null;
                         _isTransposed = false;
                }
                }
                else
                {
                    _gridView = new GridSavedViewController();
                        _gridView.SearchQueryID = viewCriteria != null ? viewCriteria.ID : null;
                        _isTransposed = false;
                }
                // Releases the previous controller's bindings and its reconnect subscription
                // before its panels are removed from pnlGrid.
                if(tempFact != null)
                {
                    tempFact.ClearAllBindings();
                    tempFact.UnSubscribeReconnectCompleted();
                }
                BELLATORWaitWindowUtility.ShowPogressIndicator(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(""));
                Panel pnl = _gridView.LoadPanel(arrSiteCompCritlist, arrMasterPropCritList);
                // Old panels are cleared before the new controller's panels are laid out by
                // SetPanel.
                pnlGrid.Controls.Clear();
                SetPanel(_gridView.GetPanelCollection());
                _gridView.HideModes();

                // The component window lists what the site and aggregate criteria resolve to, and
                // the properties window lists what the value criteria resolve to. Unticking
                // entries in either window hides matching grid columns through the handlers below.
                BELLATORResultProperties bellatorResultProperties = CommonViewUtilities.GetSiteComponents(arrSiteCompCritlist);
                _resultComponentsWindow.PropertyCollection = bellatorResultProperties;
                _resultComponentsWindow.Text = "Result Components Window";
                _resultComponentsWindow.BindGrid();
                _resultComponentsWindow.SelectedProperties += new ResultWindow.SelectedPropertiesChanged(_resultComponentsWindow_SelectedProperties);
                _resultComponentsWindow.Owner = this;

                BELLATORResultProperties bellatorResultProperties1 = CommonViewUtilities.GetPropeties(arrMasterPropCritList);
                _resultPropertiesWindow.PropertyCollection = bellatorResultProperties1;
                _resultPropertiesWindow.Text = "Result Attributes Window";
                _resultPropertiesWindow.BindGrid();
                _resultPropertiesWindow.SelectedProperties += new ResultWindow.SelectedPropertiesChanged(_resultPropertiesWindow_SelectedProperties);
                _resultPropertiesWindow.Owner = this;
                // Transpose is enabled only after a successful run, because it rebuilds from the
                // criteria and query ID of the current controller.
                btnTranspose.Enabled = true;
                // Marks the view as changed so that the dirty check on close or in CheckForChanges
                // can prompt before it is lost.
                IsChanged = true;
            }
            catch (Exception exc)
            {
                // Any failure while building the grid is logged as fatal rather than shown,
                // leaving whatever the grid panel held before.
                Logger.LogMessage(typeof(SavedViewForm), "Execute Click: " + exc, Logger.Level.FATAL);
            }
            finally
            {
                BELLATORWaitWindowUtility.EndProgressIndicator();
            }
        }

        /// <summary>
        /// Handles the transpose button click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void btnTranspose_Click(object sender, EventArgs e)
        {
            // Flips the layout, then rebuilds the grid from the currently checked criteria with
            // the other controller type.
            if (_isTransposed)
                _isTransposed = false;
            else
                _isTransposed = true;
            // The old controller's bindings are released before a replacement is created.
            if(_gridView != null)
            {
                _gridView.ClearAllBindings();
                _gridView.UnSubscribeReconnectCompleted();
            }
            IUnifiedGridFactory oldView = _gridView;
            if (_isTransposed)
            {
                _gridView = new GridTransposedSavedViewController();
            }
            else
            {
                _gridView = new GridSavedViewController();
            }
            // The saved query ID carries over, so a later save after transposing still updates the
            // same query.
            _gridView.SearchQueryID = oldView != null ? oldView.SearchQueryID : null;
            ArrayList arrSiteCompCritlist = new ArrayList();
            ArrayList arrMasterPropCritList = new ArrayList();

            // Splits the criteria the same way Execute does, but without the checks that each list
            // is non-empty.
            for (int i = 0; i < _arrCollection.Count; i++)
            {
                SearchCriteria searchCrit = _arrCollection[i] as SearchCriteria;
                if (searchCrit != null)
                {
                    if (searchCrit.ObjType == typeof(BELLATORSiteComponent) || searchCrit.ObjType == typeof(BELLATORAggregate))
                    {
                        arrSiteCompCritlist.Add(searchCrit);
                    }
                    else
                    {
                        arrMasterPropCritList.Add(searchCrit);
                    }
                }
            }
            
            // Replaces the grid panels with the new controller's panels and re-applies its mode
            // hiding.
            Panel pnl =  _gridView.LoadPanel(arrSiteCompCritlist, arrMasterPropCritList);
            pnlGrid.Controls.Clear();
            SetPanel(_gridView.GetPanelCollection());
            _gridView.HideModes();
        }

        /// <summary>
        /// Event Handler for the doubleclick on the splitter
        /// </summary>
        /// <param name="sender">Object which raises the event</param>
        /// <param name="e">Passed Arguments</param>
        private void splitter2_DoubleClick(object sender, EventArgs e)
        {
            // Toggles the left panel. When hidden, the grid fills the form and the splitter moves
            // to the left edge; when shown, both dock right again.
            if (pnlLeft.Visible)
            {
                pnlLeft.Visible = false;
                pnlGrid.Dock = DockStyle.Fill;
                splVertical.Dock = DockStyle.Left;
                
            }
            else if (!pnlLeft.Visible)
            {
                pnlLeft.Visible = true;
                pnlGrid.Dock = DockStyle.Right;
                splVertical.Dock = DockStyle.Right;
            }
        }
       
        /// <summary>
        /// Re-applies mode hiding on the current grid when project modes change; nothing happens
        /// before a query has run.
        /// </summary>
        private void ProjectModes_ModesChanged(object sender, EventArgs e)
        {
            if(_gridView != null)
            _gridView.HideModes();
        }

        /// <summary>
        /// Selected Property Event handler for Clicking on unselect all button.
        /// It hides all plant item columns on the current grid.
        /// </summary>
        /// <param name="arrayUnSelectedRecords"></param>
        private void _resultComponentsWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
        {
            // Subscribed only in Execute, after _gridView has been assigned, so the controller
            // exists whenever this runs.
            _gridView.HideModes();

            _gridView.HideComponents(arrayUnSelectedRecords);
        }


        private void _resultPropertiesWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
        {
            // Hides the grid columns for the properties unticked in the result properties window.
            _gridView.HideProperties(arrayUnSelectedRecords);
        }

        #endregion The Events
        #region ILRRUIContainer Members

        /// <summary>
        /// Tab control which holds references to the tab pages which hold the various 
        /// grid forms
        /// </summary>
        public TabControl ParentTabControl
        {
            // Set by the host that places this form in a tab.
            get
            {
                return _parentTabControl;

            }
            set
            {
                _parentTabControl = value;
            }

        }
        /// <summary>
        /// the tabpage which contains this panel 
        /// </summary>
        public TabPage ParentTabPage
        {
            get
            {
                return _parentTabPage;

            }
            set
            {
                _parentTabPage = value;
            }
        }

        /// <summary>
        /// Refreshes the grid
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Saves the changes made to the grid
        /// </summary>
        public void Save()
        {
            // Commits only the collections that have pending changes and refreshes each one
            // afterwards. If neither values nor qualifiers changed, nothing is written and a "no
            // data saved" message is shown.
            BELLATORSiteComponentPropertyValues changedProperties = BELLATORModel.PropertyValuesObj.GetChanges();
            BELLATORSiteGroupPropertyQualifierValues changesQulifier = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
            if (changedProperties.Count > 0 || changesQulifier.Count > 0)
            {
                if (changedProperties.Count > 0)
                {
                    //saving the changed site component properties
                    _bellatorApp.DBManagerObj.CommitCollection(changedProperties);
                    BELLATORModel.PropertyValuesObj.RefreshCollection();
                }
                if (changesQulifier.Count > 0)
                {
                    //saving the changed qualifier values
                    _bellatorApp.DBManagerObj.CommitCollection(changesQulifier);
                    BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                }
                // The overrides typed in the grid (its controller adds them to the model).
                _bellatorApp.DBManagerObj.CommitCollection(BELLATORModel.ChildModel.Overrides.GetChanges());
                BELLATORModel.ChildModel.Overrides.RefreshCollection();
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
                }
                else
                {
                    BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
                }
            // Reset whether or not anything was saved.
            BPropertyValChanged = false;
            }

            /// <summary>
            /// Does nothing; SupportsMasterPropertiesCopy returns false.
            /// </summary>
            public void CopyMasterProperties()
            {
            }

        /// <summary>
        /// Does nothing; SupportsPaste returns false.
        /// </summary>
        public void Paste()
        {

        }

        /// <summary>
        /// Does nothing; SupportsCopy returns false.
        /// </summary>
        public void Copy()
        {

        }

        /// <summary>
        /// Displays the standard print dialog and prints the current 
        /// grid
        /// </summary>
        public void Print()
        {
            // Print and print preview do nothing until a query has run and created a controller.
            if (_gridView != null)
            {
                _gridView.Print();
            }
        }
        /// <summary>
        /// Displays the standard print preview dialog and 
        /// displays the multigrid 
        /// </summary>
        public void PrintPreview()
        {
            if (_gridView != null)
            {
                _gridView.PrintPreview();
            }
        }

        /// <summary>
        /// Page setup works without a grid, through a separate print helper instead of the current
        /// controller.
        /// </summary>
        public void PageSetup()
        {
            Valnoria.LightRidge.PEAdvisor.GridUtilities.GridControlPrint gridHeader = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridControlPrint();
            gridHeader.PageSetUp();


        }
        
        /// <summary>
        /// Undo, delete, column arrangement, filter clearing, row insertion, import, selection
        /// paste, level moves, sort clearing and UOM type copy are empty; their Supports methods
        /// all return false.
        /// </summary>
        public void Undo()
        {

        }
        public void Delete()
        {
        }
        public void ArrangeColumns()
        {

        }

        public void ClearFilter()
        {
        }
        public void InsertNewRows()
        {
        }
        public void ImportToExcel()
        {
        }
        /// <summary>
        /// exports grid data to excel
        /// </summary>
        public void Export()
        {
            // The export dialog opens only when a controller exists and its Export call returns
            // data.
            if (_gridView != null && (_gridView.Export()) != null)
            {
                ExportToExcel frmExp = new ExportToExcel(_gridView.Export());
                frmExp.ShowDialog(this);
            }
        }
        public void SelectionPaste()
        {
        }
        public void RightLevel()
        {
        }
        public void LeftLevel()
        {
        }
        public void UpLevel()
        {
        }
        public void DownLevel()
        {
        }
        public void ClearSort()
        {
        }

        public void CopyUOMTypes()
        {

        }

        /// <summary>
        /// The window was created in the constructor; its list is filled only after Execute has
        /// run.
        /// </summary>
        public void ShowPropertyList()
        {
            if (_resultPropertiesWindow != null)
            {
                _resultPropertiesWindow.IsWindowOpen = true;
                _resultPropertiesWindow.Show();
            }
        }

        public void ShowComponentList()
        {
            if (_resultComponentsWindow != null)
            {
                // IsWindowOpen is set before Show, for the window's own use.
                _resultComponentsWindow.IsWindowOpen = true;
                _resultComponentsWindow.Show();
            }
        }

        /// <summary>
        /// Column moves are forwarded to the current controller and ignored before any query has
        /// run.
        /// </summary>
        public void LeftColMovement()
        {
            if (_gridView != null)
                _gridView.LeftColMovement();
        }
        public void RightColMovement()
        {
            if (_gridView != null)
                _gridView.RightColMovement();
        }


        /// <summary>
        /// Placeholder
        /// </summary>
        public void OpenCompositeView()
        {
        }

        /// <summary>
        /// Placeholder
        /// </summary>
        public void TransposeView()
        {
        }

        /// <summary>
        /// Placeholder
        /// </summary>
        public void OpenQuery()
        {
        }

        /// <summary>
        /// Placeholder
        /// </summary>
        public void OpenView()
        {
        }

        #endregion
        /// <summary>
        /// Runs the shared view dirty check with this form's change flag and controller; fromRun is
        /// passed through from the caller.
        /// </summary>
        public void CheckForChanges(Form frm, bool fromRun)
        {
            GridUtilities.GridCheckForViewChanges.CheckForViewChanges(IsChanged, _gridView, null, 
                                                                                                       frm, 
                                                                                                       null, 
                                                                                                       null, 
                                                                                                       false,
                                                                                                       null,
                                                                                                       null,
                                                                                                       null,
                                                                                                       null,
                                                                                                       fromRun);
        }
        #region ILRRUISpecificContainer Members

        /// <summary>
        /// Opens the unit-set dialog only when a grid exists. The grid's unit set changes only
        /// after OK and when a measurement system was chosen.
        /// </summary>
        public void ChangeUOMSet()
        {
            if (_gridView != null)
            {
                ChangeUOMSetDefinitionForm frm = new ChangeUOMSetDefinitionForm();
                DialogResult rs = frm.ShowDialog();
                if (rs == DialogResult.OK)
                {
                    if (frm.MeasSysID != null)
                    {
                        _gridView.ChangeUOMSet(frm.MeasSysID);
                    }
                }
            }
        }

        #endregion

        #region ILRRUIContainer Members


        /// <summary>
        /// Capability flags for the host. Export, save, print, page setup, results filter and UOM
        /// set change return true, as does PerformDirtyChk; every other Supports method returns
        /// false.
        /// </summary>
        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }


        public bool SupportsCopy()
        {
            return false;
        }


        public bool SupportsPaste()
        {
            return false;
        }


        public bool SupportsExport()
        {
            return true;
        }


        public bool SupportsSave()
        {
            return true;
        }


        public bool SupportsRefresh()
        {
            return false;
        }


        public bool SupportsDelete()
        {
            return false;
        }


        public bool SupportsPrint()
        {
            return true;
        }


        public bool SupportsArrangeColumns()
        {
            return false;
        }


        public bool SupportsClearFilter()
        {
            return false;
        }


        public bool SupportsInsertNewRows()
        {
            return false;
        }


        public bool SupportsImportToExcel()
        {
            return false;
        }


        public bool SupportsSelectionPaste()
        {
            return false;
        }


        public bool SupportsLevel()
        {
            return false;
        }


        public bool SupportsClearSort()
        {
            return false;
        }


        public bool SupportsCopyUOMTypes()
        {
            return false;
        }


        public bool SupportsResultsFilter()
        {
            return true;
        }


        public bool SupportsCompositeView()
        {
            return false;
        }


        public bool SupportsPageSetup()
        {
            return true;
        }


        public bool SupportsUndo()
        {
            return false;
        }


        public bool PerformDirtyChk
        {
            // Always true, so the host always runs the dirty check for this form.
            get { return true; }
        }


        public bool SupportsChangeUOMSet()
        {
            return true;
        }


        #endregion
        /// <summary>
        /// Recursive method to get all the child nodes of a particular node.
        /// </summary>
        /// <param name="currentNode">
        /// The node whose descendants are collected.
        /// </param>
        /// <param name="parentNodeList">List that receives every descendant
        /// node of the tree
        /// </param>
        private void GetAllTreeLevels(TreeNode currentNode, ref List<TreeNode> parentNodeList)
        {
            // Collects descendants in pre-order: each node is added before its own children. For a
            // root R with children A (with child A1) and B, where the caller has already added R,
            // the list becomes R, A, A1, B.
            if(currentNode != null)
            {
                if( currentNode.Nodes.Count > 0)
                {
                    foreach (TreeNode node in currentNode.Nodes)
                    {
                        parentNodeList.Add(node);
                        GetAllTreeLevels(node, ref parentNodeList);
                    }
                }
                else
                {
                    foreach (TreeNode node in currentNode.Nodes)
                    {
                        parentNodeList.Add(node);
                    }
                }
            }
        }


        private void cmbQuerySelector_DropDown(object sender, EventArgs e)
        {
          
            // Widens the drop-down list to fit the longest query name before it opens; it never
            // narrows below the current width.
            ComboBox senderComboBox = (ComboBox)sender;
            int width = senderComboBox.DropDownWidth;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            // Adds room for the scroll bar only when the list will scroll. For example, 10 items
            // with MaxDropDownItems of 8 adds the scroll bar width to each measured name.
            int vertScrollBarWidth = (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;
            int newWidth;
            foreach (BELLATORUnifiedViewSearchCrtiteria s in ((ComboBox)sender).Items)
            {
                string str = s.Name;
                newWidth = (int)g.MeasureString(str, font).Width + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
        }
            senderComboBox.DropDownWidth = width;
        }

        private void btnSaveView_Click(object sender, EventArgs e)
        {
            // A controller exists only after Execute, so saving before a run just shows a message.
            if (this._gridView == null)
            {
                MessageBox.Show("Please execute the query before saving!");
            }
            else
            {
                // The save dialog is prefilled with the query name currently shown in the combo
                // box.
                string saveQry = cmbQuerySelector.Text;
                SaveQueryForm saveQueryForm = new SaveQueryForm(saveQry, "UnifiedView");
                InternationalizationUtils.GetControlText(saveQueryForm, null);
                DialogResult dgResult = saveQueryForm.ShowDialog();
                if (dgResult == DialogResult.OK)
                {
                    // The controller writes the query under the chosen name, description and
                    // level, then the change flag is cleared.
                    this._gridView.Save(saveQueryForm.queryName, saveQueryForm.queryDesc, saveQueryForm.SelectedLevel.LevelID);
                    IsChanged = false;
                    // Rebinds the combo box to the model's query collection so that the newly
                    // saved query appears, sorted by Name.
                    this._bellatorUnifiedSrchCriterias = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias;
                    _bellatorUnifiedSrchCriterias.SortColumn = "Name";
                    _bellatorUnifiedSrchCriterias.Sort();
                    cmbQuerySelector.DataSource = _bellatorUnifiedSrchCriterias;
                    // Selecting the saved query can raise SelectedIndexChanged, which re-checks
                    // the tree from the stored query.
                    if (_gridView.SearchQueryID != null)
                        cmbQuerySelector.SelectedItem = (_bellatorUnifiedSrchCriterias.GetUnifiedViewByID(_gridView.SearchQueryID));
                }
            }
        }

        private void SavedViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form form_sender = (Form)sender;
            // The dirty check runs before the flags are cleared, so unsaved changes can still be
            // offered to the user.
            this.CheckForChanges(form_sender, false);
            this.IsChanged = false;
            BPropertyValChanged = false;
            // Releases the controller's bindings and reconnect subscription as the form closes.
            if (_gridView != null)
            {
                _gridView.ClearAllBindings();
                _gridView.UnSubscribeReconnectCompleted();
            }
        }

        private void cmbQuerySelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The selection list is emptied first. Unchecking every node then removes their
                // criteria, and re-checked nodes add theirs back through AfterCheck.
                _arrCollection.Clear();
                // BeginUpdate suppresses repainting while many nodes change check state; both the
                // normal path and the catch call EndUpdate.
                trvMasterProps.BeginUpdate();
                TreeNode treeNode = trvMasterProps.Nodes[0];
                // The tree has a single root, and selecting it makes it the starting point for the
                // node walk below.
                trvMasterProps.SelectedNode = trvMasterProps.Nodes[0];
                BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedSrchObj = this.cmbQuerySelector.SelectedItem as BELLATORUnifiedViewSearchCrtiteria;
                TreeViewUtility.UncheckNodes(treeNode);
                TreeViewUtility.TreeViewColorConversion(treeNode);
                // The entry named "New Query" only clears the tree; any other selected query has
                // its stored items loaded.
                if(bellatorUnifiedSrchObj != null && bellatorUnifiedSrchObj.Name != "New Query")
                {
                    List<TreeNode> collectPath = new List<TreeNode>();
                    List<BELLATORSiteComponent> bellatorSiteComponents = new List<BELLATORSiteComponent>();
                    List<BELLATORAggregate> bellatorAggregates = new List<BELLATORAggregate>();
                    List<BELLATORMasterProperty> bellatorMasterProperties = new List<BELLATORMasterProperty>();
                    List<BELLATORAggregatePropertyValue> bellatorAggregateProperties = new List<BELLATORAggregatePropertyValue>();
                    List<BELLATORLookUpProperty> bellatorLookUpProperties = new List<BELLATORLookUpProperty>();
                    List<SearchCriteria> searchCriteria1 = new List<SearchCriteria>();
                    string queryID = bellatorUnifiedSrchObj.ID;
                    // Single quotes in the ID are doubled because the value is placed inside a
                    // single-quoted literal in the where clause below.
                    string safeQueryID = (queryID ?? string.Empty).Replace("'", "''");
                    BELLATORUnifiedViewSearchItems bellatorUnifiedViewSearchCrtiterias = new BELLATORUnifiedViewSearchItems();
                     // Items and their conditions are both filtered by the same query ID, then
                     // matched to each other by item ID in the loop.
                     _bellatorApp.DBManagerObj.PopulateCollection(bellatorUnifiedViewSearchCrtiterias, " where SearchCriteriaID = '"+safeQueryID+"'");
                    BELLATORUnifiedViewSearchItemConditions bellatorUnifiedViewSearchConds = new BELLATORUnifiedViewSearchItemConditions();
                     _bellatorApp.DBManagerObj.PopulateCollection(bellatorUnifiedViewSearchConds, " where SearchCriteriaID = '" + safeQueryID + "'");
                    foreach (BELLATORUnifiedViewSearchItem bellatorUnifiedSearchItem in bellatorUnifiedViewSearchCrtiterias)
                    {
                        // n counts the conditions of the current item, so a qualifier-value
                        // criteria is added only after its last condition. An item with 3
                        // conditions is added when n reaches 3; one with no conditions is never
                        // added.
                        int n = 1;
                        BELLATORUnifiedViewSearchItemConditions itemCondition = bellatorUnifiedViewSearchConds.GetItemConditionsByItemID(bellatorUnifiedSearchItem.ID);
                        SearchCriteria searchCrit1 = new SearchCriteria();
                        // The stored type string is turned into the ObjType that the tree nodes'
                        // criteria use, so the branches below can compare types.
                        searchCrit1.ObjType = CommonViewUtilities.GetType(bellatorUnifiedSearchItem.Type);
                        foreach (BELLATORUnifiedViewSearchItemCondition bellatorUnifiedSrchCond in itemCondition)
                        {
                            SearchCondition searchCondition = new SearchCondition();
                            searchCondition.Name = bellatorUnifiedSrchCond.Name;
                            searchCondition.Value = bellatorUnifiedSrchCond.ConditionValue;
                            searchCondition.Operator = bellatorUnifiedSrchCond.Oper;
                            // Qualifier-value items are rebuilt as whole criteria; the node walk
                            // compares them condition by condition.
                            if (searchCrit1.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                            {
                                searchCondition.ObjType = typeof(BELLATORSiteGroupPropertyQualifierValue);
                                searchCrit1.ArrListSearchCondition.Add(searchCondition);
                                if (n == itemCondition.Count)
                                {
                                    searchCriteria1.Add(searchCrit1);
                                }
                                n++;
                            }

                            // Site component and aggregate conditions resolve their IDs to model
                            // objects. Node text and ID are matched against these objects later,
                            // and unknown IDs are dropped.
                            if (searchCrit1.ObjType == typeof(BELLATORSiteComponent) || searchCrit1.ObjType == typeof(BELLATORAggregate))
                            {
                                if (searchCrit1.ObjType == typeof(BELLATORSiteComponent))
                                {
                                    searchCondition.ObjType = typeof(BELLATORSiteComponent);
                                    string val = searchCondition.Value.ToString();
                                    BELLATORSiteComponent BELLATORSiteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(val);
                                    if (BELLATORSiteComp != null)
                                    {
                                        bellatorSiteComponents.Add(BELLATORSiteComp);
                                    }
                                }
                                else
                                {
                                    searchCondition.ObjType = typeof(BELLATORAggregate);
                                    string val = searchCondition.Value.ToString();
                                    BELLATORAggregate bellatorAgg = BELLATORModel.AggregatesObj.GetAggregateFromID(val);
                                    if (bellatorAgg != null)
                                    {
                                        bellatorAggregates.Add(bellatorAgg);
                                    }
                                }
                            }
                            else
                            {
                                // Other conditions are identified by name. "ID" resolves to an
                                // aggregate property value and "SiteComponentPropertyID" resolves
                                // to a master property; other names are not kept.
                                if (searchCondition.Name == "ID")
                                {
                                    searchCondition.ObjType = typeof(BELLATORAggregatePropertyValue);
                                    string id = searchCondition.Value.ToString();
                                    BELLATORAggregatePropertyValue bellatorAggProp = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(id);
                                    if (bellatorAggProp != null)
                                    {
                                        bellatorAggregateProperties.Add(bellatorAggProp);
                                    }
                                }
                                else if (searchCondition.Name == "SiteComponentPropertyID")
                                {
                                    searchCondition.ObjType = typeof(BELLATORSiteComponentPropertyValue);
                                    string propId = searchCondition.Value.ToString();
                                    BELLATORMasterProperty bellatorMastProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propId);
                                    if(bellatorMastProp != null)
                                    {
                                        bellatorMasterProperties.Add(bellatorMastProp);
                                    }
                                }
                            }
                        }
                    }
                    // collectPath receives the root and then every descendant in pre-order, so the
                    // index loop below visits each node of the tree.
                    collectPath.Add(trvMasterProps.SelectedNode);
                    GetAllTreeLevels(trvMasterProps.SelectedNode, ref collectPath);

                    // GetNodeCount(true) counts every node in the tree, which equals the path
                    // length because there is only one root. For example, a root with 40
                    // descendants gives 41 entries, visited at indices 0 to 40.
                    for (int index = trvMasterProps.SelectedNode.Index; index < trvMasterProps.GetNodeCount(true); index++)
                    {
                        // These six holders are reset after each comparison. Values from one node
                        // or saved criteria therefore never carry over into the next.
                        string lookUpPropID = null, lookUpQualID = null, masterPropID = null, lookUpPropIDQ = null, lookUpQualIDQ = null, masterPropIDQ = null;
                        SearchCriteria ty = collectPath[index].Tag as SearchCriteria;
                        TreeNode hdrPlant6 = collectPath[index];
                        string text = hdrPlant6.Text;
                        // Qualifier-value nodes are matched on their lookup property, master
                        // property and lookup qualifier IDs.
                        if (ty != null && ty.ArrListSearchCondition != null && ty.ObjType == typeof(BELLATORSiteGroupPropertyQualifierValue))
                        {
                            foreach (object obj in ty.ArrListSearchCondition)
                            {
                                SearchCondition sCond3 = (SearchCondition)obj;

                                if (sCond3.Name == "LookUpPropertiesID") lookUpPropID = sCond3.Value;
                                if (sCond3.Name == "MasterPropID") masterPropID = sCond3.Value;
                                if (sCond3.Name == "LookUpQualifierID") lookUpQualID = sCond3.Value;
                            }
                            // A saved criteria matches when all three IDs are equal. For
                            // data-array nodes with no qualifier condition, both qualifier IDs are
                            // null and therefore equal.
                            foreach (SearchCriteria srchCriteria in searchCriteria1)
                            {
                                foreach (SearchCondition sCond in srchCriteria.ArrListSearchCondition)
                                {
                                    if (sCond.Name == "LookUpPropertiesID") lookUpPropIDQ = sCond.Value;
                                    if (sCond.Name == "MasterPropID") masterPropIDQ = sCond.Value;
                                    if (sCond.Name == "LookUpQualifierID") lookUpQualIDQ = sCond.Value;
                                }
                                // Setting Checked raises AfterCheck, which puts the node's
                                // criteria back into _arrCollection.
                                if ((lookUpPropIDQ == lookUpPropID) && (masterPropIDQ == masterPropID) && (lookUpQualIDQ == lookUpQualID))
                                {
                                    //Checks the node
                                    hdrPlant6.Checked = true;
                                    TreeViewUtility.CheckNodes(hdrPlant6);
                                    TreeViewUtility.TreeViewColorConversion(hdrPlant6);
                                }
                            // Cleared per saved criteria so that an ID missing from one criteria
                            // is not taken from the previous one.
                            lookUpPropIDQ = null;
                            lookUpQualIDQ = null;
                            masterPropIDQ = null;
                        }
                            lookUpPropID = null;
                            lookUpQualID = null;
                            masterPropID = null;
                        }
                        else if (ty != null && ty.ArrListSearchCondition != null)
                        {
                            foreach (object obj in ty.ArrListSearchCondition)
                            {
                                SearchCondition sCond2 = (SearchCondition)obj;   
                                // Other nodes match on their displayed text and their condition
                                // value together. Two nodes with the same text are told apart by
                                // ID.
                                if (sCond2.ObjType == typeof(BELLATORSiteComponent))
                                {
                                    foreach (BELLATORSiteComponent BELLATORSiteComp in bellatorSiteComponents)
                                    {
                                        // Site component nodes are checked only when the saved
                                        // query referenced a site component with this name and ID.
                                        if (BELLATORSiteComp.Name == text && BELLATORSiteComp.SiteComponentID == sCond2.Value)
                                        {
                                            hdrPlant6.Checked = true;
                                            TreeViewUtility.CheckNodes(hdrPlant6);
                                            TreeViewUtility.TreeViewColorConversion(hdrPlant6);
                                        }
                                    }
                                }
                                else if (sCond2.ObjType == typeof(BELLATORSiteComponentPropertyValue))
                                {
                                    foreach (BELLATORMasterProperty bellatorMastProp in bellatorMasterProperties)
                                    {
                                        // Master property leaves are matched by name and PropID
                                        // against the properties the saved query referenced.
                                        if (bellatorMastProp.Name == text && bellatorMastProp.PropID == sCond2.Value)
                                        {
                                            hdrPlant6.Checked = true;
                                            TreeViewUtility.CheckNodes(hdrPlant6);
                                            TreeViewUtility.TreeViewColorConversion(hdrPlant6);
                                        }
                                    }
                                }
                                else if (sCond2.ObjType == typeof(BELLATORAggregate))
                                {
                                    foreach (BELLATORAggregate bellatorAgg in bellatorAggregates)
                                    {
                                        // Aggregate nodes are matched by name and AggregateID
                                        // against the aggregates the saved query referenced.
                                        if (bellatorAgg.Name == text && bellatorAgg.AggregateID == sCond2.Value)
                                        {
                                            hdrPlant6.Checked = true;
                                            TreeViewUtility.CheckNodes(hdrPlant6);
                                            TreeViewUtility.TreeViewColorConversion(hdrPlant6);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // EndUpdate repaints the tree once, after all check changes are done.
                trvMasterProps.EndUpdate();
            }
            catch (Exception exc)
            {
                // The catch ends the update too, so a failed load does not leave the tree frozen.
                trvMasterProps.EndUpdate();
                Logger.LogMessage(typeof(SavedViewForm), "DropDown IndexChanged Click: " + exc, Logger.Level.FATAL);
            }
        }

        private void cmbQuerySelector_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every key press as handled keeps the user from typing in the combo box, so a
            // query can only be chosen from the list.
            e.Handled = true;
        }
    }
}
