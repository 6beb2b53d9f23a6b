/*
 * Shows aggregates grouped by data-array property type in a tree-driven form. Three grids work
 * alongside the tree. The main grid nests each aggregate's properties, their grouped properties,
 * and the grouped values. Two side grids list the site components and the other aggregates of the
 * current aggregate's equipment type, and unbound selection columns mark which of them the
 * aggregate links to. Picking a tree node filters the model collections and rebuilds the main
 * grid. Moving the current record refilters the side grids, and on a value row it publishes IDs,
 * site components and master properties into the static BELLATORFormulaDataStore. The lookup
 * tables htSiteComponents and bellatorSiteComponentList add up across calls, so callers clear them
 * before reuse. Save commits only changed grouped values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils;
using System.Collections.Generic;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	public class GroupedAggregates : System.Windows.Forms.Form,ILRRUIContainer
	{
		private System.Windows.Forms.TreeView trvGroupType;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlAggregares;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlSitecomps;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Panel pnlAggregatesOfAggregates;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregates;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregateEqpmnts;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridAggregateOfAggregates;

        /// <summary>
        /// Read from AppDomain data in the constructor. Its DBManagerObj loads every lookup
        /// collection and commits the changes in Save.
        /// </summary>
        private BELLATORApp _bellatorApp = null;

		/// <summary>
		/// Property types that form the first level of the tree. They are reloaded from the
		/// database each time InitDataSource runs.
		/// </summary>
		private BELLATORPropertyTypes _bellatorPropertyTypes = null;
		private BELLATORLookUpQualifiers _bellatorLookUpQualifiers = null;
		private TabControl _parentTabControl = null;
		private TabPage _parentTabPage = null;
        /// <summary>
        /// The collection bound to the main grid. It starts as the full model set and is replaced
        /// by a filtered collection on each tree selection.
        /// </summary>
        private BELLATORAggregates _bellatorAggregates = null;
        /// <summary>
        /// Aggregates listed in the lower-right grid. The filter methods and the record-change
        /// handler each replace this reference rather than editing it in place.
        /// </summary>
        private BELLATORAggregates _bellatorAggregatesforAggregates = null;
        private BELLATORAggregates _bellatorOrgAggregates = null;
        private BELLATORAggregateEquipments _bellatorAggregateEquipments = null;
        private BELLATORAggregateEquipments _bellatorAggregateEquipmentsforSite = null;
        /// <summary>
        /// Site components listed in the lower-left grid. Each filter builds a new collection and
        /// rebinds the grid to it, so no filter ever mutates the old list.
        /// </summary>
        private BELLATORSiteComponents _siteComponentsList = null;
        private BELLATORAggregateProperties _bellatorAggregateProperties = null;        
        private BELLATORAggregateGroupedPropertyValues _bellatorAggregatePropertyValues = null;
        private String _LocaleID;
        private BELLATORMasterProperties _bellatorMasterCompPpties = null;
        private BELLATORFormulas _bellatorTotalFormulas = null;
        private Hashtable _AllEquips = new Hashtable();
        /// <summary>
        /// Unbound selection column for the equipment grid. Its selected records show which site
        /// components the current aggregate links to directly.
        /// </summary>
        GridUnBoundColumn gridUnBoundEquip = new GridUnBoundColumn();
        /// <summary>
        /// Unbound selection column for the other-aggregates grid. ApplyFinerFilterForAggGroupGrid
        /// reads its selected records to work out which components those child aggregates already
        /// cover.
        /// </summary>
        GridUnBoundColumn gridUnBoundAgg = new GridUnBoundColumn();
        /// <summary>
        /// Pending-change marker kept as the text "0" or "1". It is compared with "1" when a record
        /// entry completes, and Save and the decline path both set it back to "0".
        /// </summary>
        private String _recordValueChanged = "0";
        /// <summary>
        /// ID of the aggregate to drop when the user declines to save. An empty string means there
        /// is nothing to remove.
        /// </summary>
        private String _recordAggID = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private BELLATORAggregateGroupedProperties _bellatorAggregateGroupedProperties = null;
        System.Collections.Hashtable bellatorMasterPropertyDirections = new System.Collections.Hashtable();
        private BELLATORMasterComponents _bellatorMasterComps = new BELLATORMasterComponents();
        private BELLATORFormulas _bellatorFormulas = null;
        /// <summary>
        /// Integer-keyed table handed to BELLATORFormulaDataStore. Slot 0 holds the model, slots 1
        /// to 5 hold collection names, and slot 6 holds the lookup qualifiers.
        /// </summary>
        Hashtable bellatorFormulaSiteComponents = new Hashtable();
        /// <summary>
        /// Equipment ID to site component, filled by GetSiteComponentsForAggregates. Entries keep
        /// adding up until a caller clears the table.
        /// </summary>
        Dictionary<string, BELLATORSiteComponent> bellatorSiteComponentList = new Dictionary<string, BELLATORSiteComponent>();
        String _sSiteComponentList = "";
        AggregateFormula objAggregateFormula = new AggregateFormula();

        BELLATORAggregates _Aggregates = new BELLATORAggregates();
        BELLATORFormulas objFormulas = new BELLATORFormulas();
        ArrayList _arrAggregates = new ArrayList();
        ArrayList _arrAggregateEquipment = new ArrayList();
        ArrayList _arrSiteComponent = new ArrayList();
        ArrayList _arrAggregateProperties = new ArrayList();
        ArrayList _arrAggregatePropertyValues = new ArrayList();
        /// <summary>
        /// Candidate site components keyed by SiteComponentID. The filter methods union new entries
        /// into it, and it is cleared on navigation and when a new record is added.
        /// </summary>
        private Hashtable htSiteComponents = new Hashtable();
        /// <summary>
        /// The last tree node painted blue, so the next selection can paint it black again.
        /// </summary>
        TreeNode prevSelNode = null;
        /// <summary>
        /// Set by ProcessCmdKey when Delete is pressed and consumed by the record-deleting handler.
        /// </summary>
        private bool _isDeletePress = false;
        private bool _isRecordeDel = false;
		public GroupedAggregates()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The "AppObject" entry must already be set. Otherwise InitDataSource would
            // dereference a null _bellatorApp and the constructor would throw.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // The order matters. InitDataSource creates _siteComponentsList and
            // _bellatorAggregatesforAggregates, and the two Bind calls after the tree read their
            // ItemType.
            InitDataSource();
            BindTreeViewGPType();
            BindAggregateEqpmntsGrid();
            BindAggregateOfAggregatesGrid();
            BELLATORMasterComponents masterComps = BELLATORModel.Model;
            // Clearing first keeps the keyed Adds below from throwing a duplicate-key exception on
            // a table that already holds entries.
            bellatorFormulaSiteComponents.Clear();
            bellatorFormulaSiteComponents.Add(0, masterComps);
            bellatorFormulaSiteComponents.Add(1,"MasterComponents");
            bellatorFormulaSiteComponents.Add(2,"SiteComponentsObj");
            bellatorFormulaSiteComponents.Add(3,"Properties");
            bellatorFormulaSiteComponents.Add(4,"GroupPpties");
            bellatorFormulaSiteComponents.Add(5, "GroupPptiesQualifierValues");
            bellatorFormulaSiteComponents.Add(6, BELLATORModel.ChildModel.LookUpQualifiers);
            // BELLATORFormulaDataStore is set through static members. The same settings are reapplied
            // in the Activated handler so the store describes this screen again whenever it
            // regains focus.
            BELLATORFormulaDataStore.DataSource = bellatorFormulaSiteComponents;
            BELLATORFormulaDataStore.ModeFlag = true;
            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
            // A fresh formula collection separate from the model's FormulasObj, which
            // InitDataSource stores in _bellatorTotalFormulas.
            _bellatorFormulas = new BELLATORFormulas();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the component container; the base class handles the
			// rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.trvGroupType = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlAggregares = new System.Windows.Forms.Panel();
            this.gridAggregates = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlSitecomps = new System.Windows.Forms.Panel();
            this.gridAggregateEqpmnts = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.pnlAggregatesOfAggregates = new System.Windows.Forms.Panel();
            this.gridAggregateOfAggregates = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlAggregares.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).BeginInit();
            this.pnlSitecomps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateEqpmnts)).BeginInit();
            this.pnlAggregatesOfAggregates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateOfAggregates)).BeginInit();
            this.SuspendLayout();
            // 
            // trvGroupType
            // 
            this.trvGroupType.Dock = System.Windows.Forms.DockStyle.Left;
            this.trvGroupType.ImageIndex = -1;
            this.trvGroupType.Location = new System.Drawing.Point(0, 0);
            this.trvGroupType.Name = "trvGroupType";
            this.trvGroupType.SelectedImageIndex = -1;
            this.trvGroupType.Size = new System.Drawing.Size(184, 746);
            this.trvGroupType.TabIndex = 0;
            this.trvGroupType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvGroupType_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(184, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 746);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlAggregares
            // 
            this.pnlAggregares.Controls.Add(this.gridAggregates);
            this.pnlAggregares.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAggregares.Location = new System.Drawing.Point(187, 0);
            this.pnlAggregares.Name = "pnlAggregares";
            this.pnlAggregares.Size = new System.Drawing.Size(841, 368);
            this.pnlAggregares.TabIndex = 2;
            // 
            // gridAggregates
            // 
            this.gridAggregates.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregates.Location = new System.Drawing.Point(0, 0);
            this.gridAggregates.Name = "gridAggregates";
            this.gridAggregates.Size = new System.Drawing.Size(841, 368);
            this.gridAggregates.TableDescriptor.AllowEdit = false;
            this.gridAggregates.TableDescriptor.AllowNew = false;
            this.gridAggregates.TableDescriptor.AllowRemove = false;
            this.gridAggregates.TabIndex = 0;
            this.gridAggregates.Text = "gridGroupingControl1";
            this.gridAggregates.VersionInfo = "3.301.0.0";
            this.gridAggregates.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridAggregates_RecordDeleting);
            this.gridAggregates.RecordExpanding += new Syncfusion.Grouping.RecordEventHandler(this.gridAggregates_RecordExpanding);
            this.gridAggregates.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridAggregates_CurrentRecordContextChange);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(187, 368);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(841, 3);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // pnlSitecomps
            // 
            this.pnlSitecomps.Controls.Add(this.gridAggregateEqpmnts);
            this.pnlSitecomps.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSitecomps.Location = new System.Drawing.Point(187, 371);
            this.pnlSitecomps.Name = "pnlSitecomps";
            this.pnlSitecomps.Size = new System.Drawing.Size(397, 375);
            this.pnlSitecomps.TabIndex = 4;
            // 
            // gridAggregateEqpmnts
            // 
            this.gridAggregateEqpmnts.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateEqpmnts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateEqpmnts.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateEqpmnts.Name = "gridAggregateEqpmnts";
            this.gridAggregateEqpmnts.Size = new System.Drawing.Size(397, 375);
            this.gridAggregateEqpmnts.TableDescriptor.AllowEdit = false;
            this.gridAggregateEqpmnts.TableDescriptor.AllowNew = false;
            this.gridAggregateEqpmnts.TableDescriptor.AllowRemove = false;
            this.gridAggregateEqpmnts.TabIndex = 0;
            this.gridAggregateEqpmnts.Text = "gridGroupingControl2";
            this.gridAggregateEqpmnts.VersionInfo = "3.301.0.0";
            // 
            // splitter3
            // 
            this.splitter3.Location = new System.Drawing.Point(584, 371);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 375);
            this.splitter3.TabIndex = 5;
            this.splitter3.TabStop = false;
            // 
            // pnlAggregatesOfAggregates
            // 
            this.pnlAggregatesOfAggregates.Controls.Add(this.gridAggregateOfAggregates);
            this.pnlAggregatesOfAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAggregatesOfAggregates.Location = new System.Drawing.Point(587, 371);
            this.pnlAggregatesOfAggregates.Name = "pnlAggregatesOfAggregates";
            this.pnlAggregatesOfAggregates.Size = new System.Drawing.Size(441, 375);
            this.pnlAggregatesOfAggregates.TabIndex = 6;
            // 
            // gridAggregateOfAggregates
            // 
            this.gridAggregateOfAggregates.BackColor = System.Drawing.SystemColors.Window;
            this.gridAggregateOfAggregates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAggregateOfAggregates.Location = new System.Drawing.Point(0, 0);
            this.gridAggregateOfAggregates.Name = "gridAggregateOfAggregates";
            this.gridAggregateOfAggregates.Size = new System.Drawing.Size(441, 375);
            this.gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
            this.gridAggregateOfAggregates.TableDescriptor.AllowNew = false;
            this.gridAggregateOfAggregates.TableDescriptor.AllowRemove = false;
            this.gridAggregateOfAggregates.TabIndex = 0;
            this.gridAggregateOfAggregates.Text = "gridGroupingControl3";
            this.gridAggregateOfAggregates.VersionInfo = "3.301.0.0";
            // 
            // GroupedAggregates
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1028, 746);
            this.Controls.Add(this.pnlAggregatesOfAggregates);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.pnlSitecomps);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.pnlAggregares);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.trvGroupType);
            this.Name = "GroupedAggregates";
            this.Text = "GroupedAggregates";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.GroupedAggregates_Activated);
            this.pnlAggregares.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregates)).EndInit();
            this.pnlSitecomps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateEqpmnts)).EndInit();
            this.pnlAggregatesOfAggregates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAggregateOfAggregates)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region BindMethods
		#region InitData SourceMethod
		/// <summary>
		/// Reloads property types and qualifiers from the database and points the working fields at
		/// the shared model collections. It then copies the links, properties, values and site
		/// components into plain ArrayLists. Those snapshots reflect the model as it was at this
		/// call until the next Refresh.
		/// </summary>
		private void InitDataSource()
		{
			// On Refresh the old collections are emptied before new ones replace them.
			if(_bellatorPropertyTypes!=null)
				_bellatorPropertyTypes.Clear();
			if(_bellatorLookUpQualifiers!=null)
				_bellatorLookUpQualifiers.Clear();
			_bellatorPropertyTypes = new BELLATORPropertyTypes();
			// The filter keeps property types flagged as data arrays and leaves out three fixed
			// IDs. These become the first-level tree nodes.
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, " WHERE ID NOT IN ('0','1','2') and IsDataArray=true ");
			
			_bellatorLookUpQualifiers = new BELLATORLookUpQualifiers();			
			// All qualifiers are loaded here, and CreateQualifiersChildForNode picks out those for
			// each property type.
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLookUpQualifiers);
            
            if (_bellatorAggregatesforAggregates != null)
                _bellatorAggregatesforAggregates.Clear();
            // These empty collections exist mainly so the bind methods can read their ItemType
            // before any filter fills them.
            _siteComponentsList = new BELLATORSiteComponents();
            _bellatorAggregatesforAggregates = new BELLATORAggregates();
            
            // New lists so that a repeated call does not append a second copy of every item.
            _arrAggregates = new ArrayList();
            _arrAggregateEquipment = new ArrayList();
            _arrAggregateProperties = new ArrayList();
            _arrAggregatePropertyValues = new ArrayList();
            _arrSiteComponent = new ArrayList();           

            // These fields all reference the same model objects. _bellatorAggregates and
            // _bellatorOrgAggregates stay identical until a tree selection replaces _bellatorAggregates with
            // a filtered collection, while _bellatorOrgAggregates keeps the full model set.
            _Aggregates = BELLATORModel.AggregatesObj;
            _bellatorAggregates = BELLATORModel.AggregatesObj;
            _bellatorAggregateEquipments = BELLATORModel.AggregateEquipmentsObj;
            _bellatorAggregateEquipmentsforSite = BELLATORModel.AggregateEquipmentsObj;
            _bellatorOrgAggregates = BELLATORModel.AggregatesObj;
            _bellatorAggregateProperties = BELLATORModel.AggregatePropertiesObj;
            _bellatorAggregateGroupedProperties = BELLATORModel.AggregateGroupedPropertiesObj;
            _bellatorAggregatePropertyValues = BELLATORModel.AggregateGroupedPropertyValuesObj;
            _bellatorMasterCompPpties = BELLATORModel.MasterComponentPropertiesObj;
            _bellatorTotalFormulas = BELLATORModel.FormulasObj;
            //For Aggregate Property Values
            _bellatorAggregatePropertyValues.SortColumn = "ModeID";
            _bellatorAggregatePropertyValues.Sort();
            BELLATORSiteComponents SCList = BELLATORModel.SiteComponentsObj;
            // Copies into _arrAggregates. The other snapshots feed GetSiteComponentsForAggregates
            // and the aggregate lookup in the record-change handler.
            foreach (BELLATORAggregate agg in _bellatorAggregates)
            {
                _arrAggregates.Add(agg);
            }
            foreach (BELLATORSiteComponent SC in SCList)
            {
                _arrSiteComponent.Add(SC);
            }
            // The "as" cast yields a null entry for any item that is not an
            // BELLATORAggregatePropertyValue, rather than throwing.
            foreach (object aggVal in _bellatorAggregatePropertyValues)
            {
                _arrAggregatePropertyValues.Add(aggVal as BELLATORAggregatePropertyValue);
            }
            foreach (BELLATORAggregateProperty aggValAttr in _bellatorAggregateProperties)
            {
                _arrAggregateProperties.Add(aggValAttr);
            }
            // The link snapshot scanned by GetSiteComponentsForAggregates. Links added to the
            // model later are not seen until InitDataSource runs again.
            foreach (BELLATORAggregateEquipment AggEqui in _bellatorAggregateEquipments)
            {
                _arrAggregateEquipment.Add(AggEqui);
            }
		}
		#endregion

		#region Bind Tree View Group Type
		/// <summary>
		/// Builds a single root with one child per property type, each carrying its qualifiers, and
		/// selects the root. Rebuilding clears every earlier node.
		/// </summary>
		private void BindTreeViewGPType()
		{			
			// Sorted makes the tree order nodes alphabetically by text regardless of the order of
			// the collections.
			trvGroupType.Sorted = true;
			trvGroupType.Nodes.Clear();
			trvGroupType.SuspendLayout();
			System.Windows.Forms.TreeNode oRootNode = new TreeNode();
			oRootNode.Text = "Group Data Arrays";
			
			oRootNode.Expand();
			oRootNode = CreateChildForNode(oRootNode);
			trvGroupType.Nodes.Add(oRootNode);
			if(trvGroupType.Nodes.Count > 0)
				trvGroupType.SelectedNode = trvGroupType.Nodes[0];
			trvGroupType.ResumeLayout(true);
		}

		/// <summary>
		/// Adds one node per loaded property type under oNode and returns the same node. The Tag is
		/// set to the type because AfterSelect filters by the type's ID.
		/// </summary>
		private TreeNode CreateChildForNode(TreeNode oNode)
		{
			foreach (BELLATORPropertyType oPropType in _bellatorPropertyTypes)
			{
				TreeNode oChildNode = new TreeNode();
				oChildNode.Tag = oPropType;
				oChildNode.Text = oPropType.PropertyType;			
				oChildNode = CreateQualifiersChildForNode(oChildNode,oPropType.ID);
				oNode.Nodes.Add(oChildNode);
			}
			return oNode;
		}

		/// <summary>
		/// Adds one child node per lookup qualifier of the property type. The node's Tag is the
		/// BELLATORLookUpQualifier, which is what AfterSelect switches on.
		/// </summary>
		private TreeNode CreateQualifiersChildForNode(TreeNode oNode, string sPropTypeID)
		{
			BELLATORLookUpQualifiers qualifiers = _bellatorLookUpQualifiers.getLookUpQualifiersForPropType(sPropTypeID);
			foreach (BELLATORLookUpQualifier qualifier in qualifiers)
			{
				TreeNode oChildNode = new TreeNode();
				oChildNode.Tag = qualifier;				
				BELLATORQualifier bellatorQualifier = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(qualifier.QualifierID);
				// A lookup qualifier with no matching qualifier object gets no node, so it never
				// appears in the tree.
				if(bellatorQualifier != null)
				{
					// A qualifier without a name shows as an empty label rather than being
					// skipped.
					oChildNode.Text = bellatorQualifier.Name == null ? "" : bellatorQualifier.Name.ToString(SymConverter.Culture);
					oNode.Nodes.Add(oChildNode);
				}
			}
			return oNode;
		}
		#endregion
	
		#region Bind grid
		/// <summary>
		/// Rebuilds the main grid from scratch on every call. The top level is bound to
		/// _bellatorAggregates, with three nested relations under it: Properties, then
		/// GroupedProperties, then Values. The Values level is the only one set to allow editing.
		/// </summary>
		private void BindAggregateGrid()
		{
            Hashtable htValidations = new Hashtable();
			gridAggregates.SuspendLayout();
			// Clearing relations, source lists and the data source keeps a repeated call from
			// stacking a second set of relations on the grid.
			gridAggregates.TableDescriptor.Relations.Clear();
			gridAggregates.Engine.SourceListSet.Clear();
			gridAggregates.DataSource = null;
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregates);
            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
			Dictionary<string, SymChildDataAttribute> childCollections;
            // Reflection on the item type returns its foreign-key fields. For each one, the loop
            // creates the referenced collection type, loads it from the database, and keys it by
            // field name for the lookup columns.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregates.ItemType, out foreignKeys, out childCollections);
			Hashtable htForeignKeyCollections = new Hashtable();
			foreach(string key in foreignKeys.Keys)
			{
				SymForeignKeyFieldAttribute attribute = foreignKeys[key];
				object collection = Activator.CreateInstance(attribute.CollectionType);					
				_bellatorApp.DBManagerObj.PopulateCollection(collection);				
				htForeignKeyCollections.Add(key,collection);
			}

			gridAggregates.QueryCellStyleInfo +=new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridAggregates_QueryCellStyleInfo);
			
            // Generates the top-level columns from the item type, using the foreign-key
            // collections to fill the lookup columns.
            SyncGridUtilities.InitializeGridColumns(gridAggregates,_bellatorAggregates.ItemType, null, htForeignKeyCollections);
          
            //For DropDowns for Show Buttons & UOMType & Time Shift Calculations
            ((GridStyleInfo)gridAggregates.TableDescriptor.Columns[gridAggregates.TableDescriptor.Columns.IndexOf("IsAggregateOfAggregates")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)gridAggregates.TableDescriptor.Columns[gridAggregates.TableDescriptor.Columns.IndexOf("IsAggregateOfAggregates")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
            ((GridStyleInfo)gridAggregates.TableDescriptor.Columns[gridAggregates.TableDescriptor.Columns.IndexOf("EquipmentTypeID_ComponentName")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)gridAggregates.TableDescriptor.Columns[gridAggregates.TableDescriptor.Columns.IndexOf("EquipmentTypeID_ComponentName")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            // Maps a column name to the width value given to InitializeGridColumnsWidth. Columns
            // not listed keep the width they already have.
            htValidations.Add("Name", 30);
            htValidations.Add("Description", 30);
            htValidations.Add("IsAggregateOfAggregates", 10);
            htValidations.Add("EquipmentTypeID_ComponentName", 25);

            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregates, htValidations);

			// The key name "ParentTable" is what the engine uses to find the top-level list.
			gridAggregates.Engine.SourceListSet.Add("ParentTable",_bellatorAggregates);

            gridAggregates.DataSource = _bellatorAggregates;
            //For Nested Grids
			GridRelationDescriptor oRelationFirstLevel = new GridRelationDescriptor("Properties");
			oRelationFirstLevel.ChildTableName = "Properties";
			oRelationFirstLevel.RelationKeys.Add("AggregateID", "AggregateID");
			oRelationFirstLevel.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
            oRelationFirstLevel.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.DarkGoldenrod;
            oRelationFirstLevel.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			oRelationFirstLevel.ChildTableDescriptor.TopLevelGroupOptions.CaptionText ="Attributes: {RecordCount} Items";
      oRelationFirstLevel.ChildTableDescriptor.AllowRemove=false;
      oRelationFirstLevel.ChildTableDescriptor.AllowNew = false;
      oRelationFirstLevel.ChildTableDescriptor.AllowEdit = false;
            // With this option the relation key fields stay visible in child rows but are shown
            // disabled.
            gridAggregates.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDisabledParentFields;
            oRelationFirstLevel.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;
			gridAggregates.TableDescriptor.Relations.Add(oRelationFirstLevel);
			// The same three options are set again near the end of the method. The later
			// assignments are the ones in effect.
			gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails=false;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails=true;

			//Prepare grid for BELLATORAggregateProperty Collection
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregateProperties.ItemType, out foreignKeys, out childCollections);			
			htForeignKeyCollections = new Hashtable();
			foreach(string key in foreignKeys.Keys)
			{
				SymForeignKeyFieldAttribute attribute = foreignKeys[key];
				object collection = Activator.CreateInstance(attribute.CollectionType);					
				_bellatorApp.DBManagerObj.PopulateCollection(collection);				
				htForeignKeyCollections.Add(key,collection);
			}
		
            SyncGridUtilities.InitializeGridColumns(gridAggregates, oRelationFirstLevel.ChildTableDescriptor,_bellatorAggregateProperties.ItemType, null, htForeignKeyCollections);

			// The child list is registered on the first-level child engine under the same name as
			// the relation's ChildTableName, which is how the relation finds it.
			oRelationFirstLevel.ChildTableDescriptor.Engine.SourceListSet.Add("Properties",_bellatorAggregateProperties);
            oRelationFirstLevel.ChildTableDescriptor.Columns["Name"].ReadOnly = true;
            oRelationFirstLevel.ChildTableDescriptor.Columns["Description"].ReadOnly = true;
            //BELLATORAggregateGroupedProperites
            GridRelationDescriptor oRelationGroupPptis = new GridRelationDescriptor("GroupedProperties");
            oRelationGroupPptis.ChildTableName = "GroupedProperties";
            oRelationGroupPptis.RelationKeys.Add("ID", "AggregatePropertyID");
            oRelationGroupPptis.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
            oRelationGroupPptis.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.Red;
            oRelationGroupPptis.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            oRelationGroupPptis.ChildTableDescriptor.AllowEdit = false;
            oRelationGroupPptis.ChildTableDescriptor.AllowRemove = false;
            oRelationGroupPptis.ChildTableDescriptor.AllowNew = false;
            oRelationGroupPptis.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = "Grouped Properties: {RecordCount} Items";
            oRelationGroupPptis.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;
            oRelationFirstLevel.ChildTableDescriptor.Relations.Add(oRelationGroupPptis);
            oRelationFirstLevel.ChildTableDescriptor.Engine.SourceListSet.Add("GroupedProperties", _bellatorAggregateGroupedProperties);
            // No foreign-key collections are passed for grouped properties, so this level gets no
            // lookup lists built from the database here.
            SyncGridUtilities.InitializeGridColumns(gridAggregates, oRelationGroupPptis.ChildTableDescriptor, _bellatorAggregateGroupedProperties.ItemType, null);

            //For DropDowns for Show Buttons & UOMType & Time Shift Calculations
            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("UOM_Name")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("UOM_Name")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationGroupPptis.ChildTableDescriptor.Columns[oRelationGroupPptis.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            // HistTagID is dropped from the grouped-properties level only. The Properties level
            // keeps it with its button hidden below.
            oRelationGroupPptis.ChildTableDescriptor.Columns.Remove("HistTagID");

            //Aggregate Property Values
			GridRelationDescriptor oRelationSecondLevel = new GridRelationDescriptor("Values");
			oRelationSecondLevel.ChildTableName = "Values";
			oRelationSecondLevel.RelationKeys.Add("AggregateGroupedPropertyID", "AggregateGroupPropertyID");
			oRelationSecondLevel.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
            oRelationSecondLevel.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.OrangeRed;
            oRelationSecondLevel.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            oRelationSecondLevel.ChildTableDescriptor.AllowEdit = true;
			oRelationSecondLevel.ChildTableDescriptor.AllowRemove=false;
			oRelationSecondLevel.ChildTableDescriptor.AllowNew = false;

            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("Formula_Expression")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("Formula_Expression")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
           
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("HistTagID")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("HistTagID")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;

            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell).ShowButtons = GridShowButtons.Hide;
            ((GridStyleInfo)oRelationFirstLevel.ChildTableDescriptor.Columns[oRelationFirstLevel.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
			oRelationSecondLevel.ChildTableDescriptor.TopLevelGroupOptions.CaptionText ="Values: {RecordCount} Items";
			oRelationSecondLevel.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;
            oRelationGroupPptis.ChildTableDescriptor.Relations.Add(oRelationSecondLevel);
            
			//Prepare grid for BELLATORAggregatePropertyValue Collection
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregatePropertyValues.ItemType, out foreignKeys, out childCollections);			
			htForeignKeyCollections = new Hashtable();
			foreach(string key in foreignKeys.Keys)
			{
				SymForeignKeyFieldAttribute attribute = foreignKeys[key];
				object collection = Activator.CreateInstance(attribute.CollectionType);					
				_bellatorApp.DBManagerObj.PopulateCollection(collection);				
				htForeignKeyCollections.Add(key,collection);
			}
			
            SyncGridUtilities.InitializeGridColumns(gridAggregates, oRelationSecondLevel.ChildTableDescriptor,_bellatorAggregatePropertyValues.ItemType, null, htForeignKeyCollections);
			// The Values list is registered on the first-level child engine, the same engine that
			// holds "Properties" and "GroupedProperties".
			oRelationFirstLevel.ChildTableDescriptor.Engine.SourceListSet.Add("Values",_bellatorAggregatePropertyValues);

            // The mode column in Values is read-only with no dropdown button, so only the other
            // value columns can be edited.
            GridStyleInfo oTimeShiftCell = oRelationSecondLevel.ChildTableDescriptor.Columns["ModeID_ModeName"].Appearance.AnyRecordFieldCell;
			oTimeShiftCell.ShowButtons = GridShowButtons.Hide;
            oRelationSecondLevel.ChildTableDescriptor.Columns["ModeID_ModeName"].ReadOnly = true;
            ((GridStyleInfo)oRelationSecondLevel.ChildTableDescriptor.Columns["ModeID_ModeName"].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
			gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails=false;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails=false;
			gridAggregates.NestedTableGroupOptions.ShowFilterBar = true;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails=false;
			gridAggregates.NestedTableGroupOptions.ShowAddNewRecordAfterDetails=true;
            // Properties under each aggregate are listed sorted by Name.
            gridAggregates.TableDescriptor.Relations["Properties"].ChildTableDescriptor.SortedColumns.Add("Name");
            gridAggregates.TableOptions.AllowSelection = GridSelectionFlags.Any;
			gridAggregates.ResumeLayout(false);
            // Pairs the Description column with "255" and passes it to Validations for this grid.
            // The created object is not kept in a field.
            String[,] expColInfo = { { "Description", "255" } };
            Validations validationPropertyValues = new Validations(gridAggregates, expColInfo);
		}

        /// <summary>
        /// Binds the lower-left grid to _siteComponentsList. The columns generated from the item
        /// type are then cleared and replaced by the unbound selection column plus Name and
        /// Description.
        /// </summary>
        private void BindAggregateEqpmntsGrid()
        {
            gridAggregateEqpmnts.SuspendLayout();
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregateEqpmnts);
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
            Dictionary<string, SymChildDataAttribute> childCollections;
            // At construction _siteComponentsList is still empty; only its ItemType is used here.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponentsList.ItemType, out foreignKeys, out childCollections);
            Hashtable htForeignKeyCollections = new Hashtable();

            foreach (string key in foreignKeys.Keys)
            {
                SymForeignKeyFieldAttribute attribute = foreignKeys[key];
                object collection = Activator.CreateInstance(attribute.CollectionType);
                _bellatorApp.DBManagerObj.PopulateCollection(collection);
                htForeignKeyCollections.Add(key, collection);
            }

            gridAggregateEqpmnts.QueryCellStyleInfo += 
			  new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridAggregateEqpmnts_QueryCellStyleInfo);

            SyncGridUtilities.InitializeGridColumns(gridAggregateEqpmnts,_siteComponentsList.ItemType, null, htForeignKeyCollections);

            // Clearing drops the generated columns. WireGrid then attaches the unbound selection
            // column before the two named columns are added back.
            gridAggregateEqpmnts.TableDescriptor.Columns.Clear();
            gridUnBoundEquip.WireGrid(gridAggregateEqpmnts);
            gridAggregateEqpmnts.TableDescriptor.Columns.Add("Name", "Name");
            gridAggregateEqpmnts.TableDescriptor.Columns.Add("Description", "Description");
            
            Hashtable htValidations = new Hashtable();
            htValidations.Add("Name", 40);
            htValidations.Add("Description", 40);
            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregateEqpmnts, htValidations);
            gridAggregateEqpmnts.Engine.SourceListSet.Add("ParentTable", _siteComponentsList);
            gridAggregateEqpmnts.DataSource = _siteComponentsList;
            gridAggregateEqpmnts.TableDescriptor.AllowEdit = false;
            gridAggregateEqpmnts.TableDescriptor.AllowNew = false;
            // Combined with AllowEdit false, this leaves only the unbound selection column for the
            // user to act on.
            gridAggregateEqpmnts.TableDescriptor.Columns["Name"].ReadOnly = true;
            gridAggregateEqpmnts.TableOptions.AllowSelection = GridSelectionFlags.Any;
            gridAggregateEqpmnts.ResumeLayout(false);
        }

        /// <summary>
        /// Binds the lower-right grid to _bellatorAggregatesforAggregates with the same
        /// clear-and-replace column setup as the equipment grid.
        /// </summary>
        private void BindAggregateOfAggregatesGrid()
        {
            gridAggregateOfAggregates.SuspendLayout();
            gridAggregateOfAggregates.DataSource = null;
            SyncGridUtilities.InitializeGridLookAndFeel(gridAggregateOfAggregates);
            gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
            Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
            Dictionary<string, SymChildDataAttribute> childCollections;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorAggregatesforAggregates.ItemType, out foreignKeys, out childCollections);
            Hashtable htForeignKeyCollections = new Hashtable();

            foreach (string key in foreignKeys.Keys)
            {
                SymForeignKeyFieldAttribute attribute = foreignKeys[key];
                object collection = Activator.CreateInstance(attribute.CollectionType);
                _bellatorApp.DBManagerObj.PopulateCollection(collection);
                htForeignKeyCollections.Add(key, collection);
            }

            gridAggregateOfAggregates.QueryCellStyleInfo +=
			  new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridAggregateOfAggregates_QueryCellStyleInfo);

            SyncGridUtilities.InitializeGridColumns(gridAggregateOfAggregates,_bellatorAggregatesforAggregates.ItemType, null, htForeignKeyCollections);

            gridAggregateOfAggregates.TableDescriptor.Columns.Clear();
            gridUnBoundAgg.WireGrid(gridAggregateOfAggregates);
            gridAggregateOfAggregates.TableDescriptor.Columns.Add("Name", "Name");
            gridAggregateOfAggregates.TableDescriptor.Columns.Add("Description", "Description");

            Hashtable htValidations = new Hashtable();
            htValidations.Add("Name", 60);
            htValidations.Add("Description", 60);
            SyncGridUtilities.InitializeGridColumnsWidth(gridAggregateOfAggregates, htValidations);
            // At construction this list is empty, and it is filled only when a record is entered
            // in the main grid.
            gridAggregateOfAggregates.Engine.SourceListSet.Add("ParentTable", _bellatorAggregatesforAggregates);
            gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;
            gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
            gridAggregateOfAggregates.TableDescriptor.AllowNew = false;
            gridAggregateOfAggregates.TableOptions.AllowSelection = GridSelectionFlags.Any;
            gridAggregateOfAggregates.ResumeLayout(false);
        }

		#endregion Bind Grid
		#endregion BindMethods

        #region FilterMethod

        /// <summary>
        /// Shows the components of type sCompType that no selected child aggregate already covers.
        /// It unions the type's components into htSiteComponents, then removes every component
        /// reached from each selected aggregate in gridUnBoundAgg, and lists what remains. For
        /// example, with components A, B and C of the type and one selected child aggregate linking
        /// A, the grid shows B and C.
        /// </summary>
        private void ApplyFinerFilterForAggGroupGrid(String sAggregateID, String sCompType, bool bAggSelected)
        {
            _siteComponentsList = new BELLATORSiteComponents();
            BELLATORSiteComponents masterCompSC = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompType);


            foreach (BELLATORSiteComponent sc in masterCompSC)
            {
                // Contains guards Hashtable.Add, which throws when a component already collected
                // by an earlier call is added again.
                if (!htSiteComponents.Contains(sc.SiteComponentID))
                    htSiteComponents.Add(sc.SiteComponentID, sc);
            }

            // Used only when bAggSelected is true, to remove the aggregate's own components as
            // well.
            var objAgg = _bellatorAggregates.GetAggregateFromID(sAggregateID);
            object[] SelectedCollection = gridUnBoundAgg.GetSelectedRecords();

            foreach (var obj in SelectedCollection)
            {
                // Only selected records whose ToString text equals the full aggregate type name
                // are processed. Any other selected record is ignored.
                if (obj.ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORAggregate")
                {
                    BELLATORAggregate aggregate = obj as BELLATORAggregate;
                    // The aggregate being edited is removed from its own candidate list only when
                    // bAggSelected asks for it. Every other selected aggregate is always removed.
                    if (aggregate.AggregateID == sAggregateID && bAggSelected == true)
                    {
                        // GetSiteComponentsForAggregates adds to bellatorSiteComponentList. The list is
                        // cleared after each aggregate so its components do not carry into the
                        // next pass.
                        GetSiteComponentsForAggregates(aggregate, _bellatorAggregatesforAggregates);
                        _sSiteComponentList = "";
                        foreach (object item in bellatorSiteComponentList.Keys)
                        {
                            _sSiteComponentList = item.ToString();
                            if (htSiteComponents.Contains(_sSiteComponentList))
                                htSiteComponents.Remove(_sSiteComponentList);
                        }
                        bellatorSiteComponentList.Clear();
                        _sSiteComponentList = "";
                    }
                    else if (aggregate.AggregateID != sAggregateID)
                    {
                        GetSiteComponentsForAggregates(aggregate, _bellatorAggregatesforAggregates);
                        _sSiteComponentList = "";
                        foreach (object item in bellatorSiteComponentList.Keys)
                        {
                            _sSiteComponentList = item.ToString();
                            if (htSiteComponents.Contains(_sSiteComponentList))
                                htSiteComponents.Remove(_sSiteComponentList);
                        }
                        bellatorSiteComponentList.Clear();
                        _sSiteComponentList = "";
                    }
                }

            }
            // Here the walk for the aggregate being edited resolves children through
            // _bellatorAggregates, not _bellatorAggregatesforAggregates.
            if (bAggSelected == true)
            {
                GetSiteComponentsForAggregates(objAgg, _bellatorAggregates);
                _sSiteComponentList = "";
                foreach (object item in bellatorSiteComponentList.Keys)
                {
                    _sSiteComponentList = item.ToString();
                    if (htSiteComponents.Contains(_sSiteComponentList))
                        htSiteComponents.Remove(_sSiteComponentList);
                }
                bellatorSiteComponentList.Clear();
                _sSiteComponentList = "";
            }


            // What survives the removals becomes the new equipment list.
            foreach (object item in htSiteComponents.Keys)
            {
                String sSiteComponentID = item.ToString();
                if (htSiteComponents.Contains(sSiteComponentID))
                {
                    _siteComponentsList.Add(htSiteComponents[sSiteComponentID]);
                }

            }

            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
            // Setting the data source to null before the new list forces the grid to rebind even
            // if the engine would treat the list as unchanged.
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.DataSource = _siteComponentsList;
        }

        /// <summary>
        /// Rebuilds both side lists for an aggregate of aggregates. Other aggregates are the full
        /// set minus sAggregateID, narrowed to sCompType. Equipment is htSiteComponents unioned
        /// with the type's components.
        /// </summary>
        private void ApplyFiltersForAggDtlGrids(String sCompType, String sAggregatable, String sAggregateID, bool bAddNew)
        {
            String sFilter = "";
            _siteComponentsList = new BELLATORSiteComponents();
            if (bAddNew == true)
                sFilter = sAggregateID + "|";
            else
                sFilter = sAggregateID + "|" + sCompType;

            _bellatorAggregatesforAggregates = new BELLATORAggregates();
            // Starts from _bellatorOrgAggregates, so the result does not depend on the tree filter
            // currently applied to the main grid.
            foreach (BELLATORAggregate aggregate in _bellatorOrgAggregates)
            {
                if (aggregate.AggregateID != sAggregateID)
                    _bellatorAggregatesforAggregates.Add(aggregate);
            }

            _bellatorAggregatesforAggregates = _bellatorAggregatesforAggregates.GetAggregatesByMasterComponentID(sCompType);
            sFilter = "MasterComponentType = '" + sCompType + "'";
            
            BELLATORSiteComponents masterCompSC = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sCompType);



            // Entries already in htSiteComponents from earlier calls stay unless the caller
            // cleared the table first. The record-change handler clears it on navigation and for
            // new records.
            foreach (BELLATORSiteComponent sc in masterCompSC)
            {
                if (!htSiteComponents.Contains(sc.SiteComponentID))
                    htSiteComponents.Add(sc.SiteComponentID, sc);
            }

            foreach (object item in htSiteComponents.Keys)
            {
                String sSiteComponentID = item.ToString();
                if (htSiteComponents.Contains(sSiteComponentID))
                {
                    _siteComponentsList.Add(htSiteComponents[sSiteComponentID]);
                }
                
            }
            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
            gridAggregateEqpmnts.DataSource = null;
            gridAggregateEqpmnts.DataSource = _siteComponentsList;

            // Both grids are rebound by clearing relations and the data source before the new list
            // is assigned.
            gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
            gridAggregateOfAggregates.DataSource = null;
            gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;


        }

        /// <summary>
        /// Returns the links whose parent ID (when blnParent is true) or child ID (when false)
        /// equals sAggregateID. It scans the model link collection, not the snapshot. For example,
        /// true with "A7" returns every link whose ParentAggregateID is "A7".
        /// </summary>
        private BELLATORAggregateEquipments FilterAggregateEquipment(bool blnParent, String sAggregateID)
        {
            BELLATORAggregateEquipments bellatorAggregateEquipments = new BELLATORAggregateEquipments();
            for (int i = 0; i < _bellatorAggregateEquipments.Count; i++)
            {
                BELLATORAggregateEquipment bellatorAggregateEquipment = _bellatorAggregateEquipments[i];
                if (blnParent == true)
                {
                    if (bellatorAggregateEquipment.ParentAggregateID == sAggregateID)
                        bellatorAggregateEquipments.Add(bellatorAggregateEquipment);
                }
                else
                {
                    if (bellatorAggregateEquipment.ChildAggregateID == sAggregateID)
                        bellatorAggregateEquipments.Add(bellatorAggregateEquipment);
                }
            }
            return bellatorAggregateEquipments;
        }

        /// <summary>
        /// Maps master property ID to master property for each property of the aggregate.
        /// Dictionary.Add throws if two properties of one aggregate share a master property ID. A
        /// null AggregateID compares as "", so such properties match only an empty aggregateID.
        /// </summary>
        private Dictionary<String, BELLATORMasterProperty> GetMasterCompPptiesForAggregateID(String aggregateID)
        {
            Dictionary<String, BELLATORMasterProperty> masterProperties = new Dictionary<string, BELLATORMasterProperty>();

            String sAggregateID = "";
            String sMasterCompID = "";
            foreach (BELLATORAggregateProperty aggregateProperty in _bellatorAggregateProperties)
            {
                sAggregateID = aggregateProperty.AggregateID == null ? "" : aggregateProperty.AggregateID.ToString(SymConverter.Culture);
                if (sAggregateID == aggregateID)
                {
                    sMasterCompID = aggregateProperty.MasterPropertyID == null ? "" : aggregateProperty.MasterPropertyID.ToString(SymConverter.Culture);
                    masterProperties.Add(sMasterCompID, _bellatorMasterCompPpties.GetMasterPropertyByID(sMasterCompID));
                }
            }
            return masterProperties;
        }

        /// <summary>
        /// Walks the aggregate's links. Each link with a child aggregate is followed by recursion,
        /// and each link without one adds its equipment to bellatorSiteComponentList once. Results add
        /// up across calls, so callers clear the list first. The walk ends only if the child links
        /// form no cycle.
        /// </summary>
        public void GetSiteComponentsForAggregates(BELLATORAggregate objAggregate,BELLATORAggregates objAggregates)
        {
            String sequipmentID = "";
            String sAggregateID = "";
            String sParentAggID = "";
            String sAggID = "";
            // A null aggregate adds nothing, and a child ID that resolves to null ends that branch
            // of the walk.
            if (objAggregate != null)
            {
                sAggID = objAggregate.AggregateID == null ? "" : objAggregate.AggregateID.ToString(SymConverter.Culture);
                bool sIsAggOfAgg = objAggregate.IsAggregateOfAggregates;
                // The walk scans the snapshot taken in InitDataSource, so it reflects links as
                // they stood at the last load.
                for (int i = 0; i < _arrAggregateEquipment.Count; i++)
                {
                    BELLATORAggregateEquipment AggEqui = _arrAggregateEquipment[i] as BELLATORAggregateEquipment;
                    sParentAggID = AggEqui.ParentAggregateID == null ? "" : AggEqui.ParentAggregateID.ToString(SymConverter.Culture);
                    if (sParentAggID == sAggID)
                    {
                        sequipmentID = "";
                        sAggregateID = "";
                        sAggregateID = AggEqui.ChildAggregateID == null ? "" : AggEqui.ChildAggregateID.ToString(SymConverter.Culture);
                        if (sAggregateID != "")
                        {
                            BELLATORAggregate Agg = objAggregates.GetAggregateFromID(sAggregateID);
                            GetSiteComponentsForAggregates(Agg,objAggregates);
                        }
                        else
                        {
                            sequipmentID = AggEqui.EquipmentID == null ? "" : AggEqui.EquipmentID.ToString(SymConverter.Culture);
                            // The key check stops a component reached through two links or two
                            // branches from triggering a duplicate-key exception.
                            if (!bellatorSiteComponentList.ContainsKey(sequipmentID))
                                bellatorSiteComponentList.Add(sequipmentID, BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sequipmentID));
                        }
                    }
                }
            }
        }
        #endregion

    
		/// <summary>
		/// Rebuilds the main grid for the chosen node. A property-type node filters aggregates,
		/// properties, grouped properties and their values by the type's ID. The root filters
		/// aggregates with a null type. Any exception is logged at FATAL level and not rethrown.
		/// </summary>
		private void trvGroupType_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The progress window opens only for mouse selections; the finally block ends it
                // on the same test.
                if (e.Action == TreeViewAction.ByMouse)
                    BELLATORWaitWindowUtility.ShowPogressIndicator(e.Node.Text);
				// Saves the layout of the grid as it was under the previous node, before the
				// rebuild replaces it.
				ApplicationPersistanceUtil.SaveGridSettings(gridAggregates, this, this.Tag);
                // Only one node is blue at a time: the previous one goes back to black.
                if (prevSelNode != null) prevSelNode.ForeColor = Color.Black;
                e.Node.ForeColor = Color.Blue;
                prevSelNode = e.Node;
				BELLATORPropertyType  bellatorPropertyType = null;
				BELLATORLookUpQualifier bellatorPropertyQualifier = null;

				// Each selection starts from empty collections. A qualifier node never refills
				// them, so it shows a grid with no aggregates. _bellatorAggregateGroupedProperties
				// keeps its previous value in that case.
				_bellatorAggregatePropertyValues = new BELLATORAggregateGroupedPropertyValues();
				_bellatorAggregateProperties = new BELLATORAggregateProperties();
				_bellatorAggregates = new BELLATORAggregates();
                _bellatorAggregatePropertyValues = new BELLATORAggregateGroupedPropertyValues();
				if(trvGroupType.SelectedNode.Tag != null)
				{
					// The Tag's full type name picks the case. Any other tag type leaves both
					// locals null.
					string tagType = trvGroupType.SelectedNode.Tag.GetType().ToString();
					switch(tagType)
					{
						case "Valnoria.LightRidge.BusinessObjects.BELLATORPropertyType":
							bellatorPropertyType = trvGroupType.SelectedNode.Tag as BELLATORPropertyType;
							break;
						case "Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifier":
							bellatorPropertyQualifier = trvGroupType.SelectedNode.Tag as BELLATORLookUpQualifier;
							break;
					}
					if(bellatorPropertyType != null)
					{
                        _bellatorAggregates = BELLATORModel.AggregatesObj.FilterAggreGatesByPropertyType(bellatorPropertyType.ID);
						_bellatorAggregateProperties = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByPropertyType(bellatorPropertyType.ID);
                        _bellatorAggregateGroupedProperties = BELLATORModel.AggregateGroupedPropertiesObj.FilterGroupPropertiesByPropertyType(bellatorPropertyType.ID);
                        foreach (BELLATORAggregateGroupedProperty aggGPproty in _bellatorAggregateGroupedProperties)
                        {
                            BELLATORAggregateGroupedPropertyValues BELLATORAggregateGroupedPropertyValue;
                            // Grouped values are gathered per grouped property of the type and
                            // merged into one collection for the Values level.
                            BELLATORAggregateGroupedPropertyValue = BELLATORModel.AggregateGroupedPropertyValuesObj.GetGroupedValuesFromGroupPropID(aggGPproty.AggregateGroupedPropertyID);
                            foreach (BELLATORAggregateGroupedPropertyValue objaggregateGroupedPropertyValue in BELLATORAggregateGroupedPropertyValue)
                            {
                                _bellatorAggregatePropertyValues.Add(objaggregateGroupedPropertyValue);
                            }
                        }
					}
					BindAggregateGrid();
				}
				else
				{
                    // Reached for the root, whose Tag is null.
                    _bellatorAggregates = BELLATORModel.AggregatesObj.FilterAggreGatesByPropertyType(null);
					BindAggregateGrid();
				}
				this.Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(GroupedAggregates),"AfterCheck: " + ex,MessageLogger.Logger.Level.FATAL);
			}
            finally
            {
                if (e.Action == TreeViewAction.ByMouse)
                    BELLATORWaitWindowUtility.EndProgressIndicator();
            }
		}

        /// <summary>
        /// Gives header and stacked-header cells a tooltip looked up by the key "SID_" plus the
        /// header text plus "_DESC". For example, a "Name" header uses "SID_Name_DESC". Errors are
        /// shown in a message box.
        /// </summary>
        private void gridAggregates_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			try
			{
                if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.StackedHeaderCell)
                {
					String headerToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText = headerToolTipText;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}			
		}
		/// <summary>
		/// Same header tooltip lookup as the main grid, applied to the equipment grid.
		/// </summary>
		private void gridAggregateEqpmnts_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			try
			{
                if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.StackedHeaderCell)
                {
					String headerToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText = headerToolTipText;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}			
		}
		/// <summary>
		/// Same header tooltip lookup, applied to the other-aggregates grid.
		/// </summary>
		private void gridAggregateOfAggregates_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			try
			{
                if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell || e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.StackedHeaderCell)
                {
					String headerToolTipText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText = headerToolTipText;
				}
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
			}			
		}

        private void gridAggregates_RecordExpanding(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
           
        }

        /// <summary>
        /// Reacts to the main grid's record changes in three phases. NavigateCalled on a nested
        /// Values row publishes that value's context to BELLATORFormulaDataStore. EnterRecordCalled
        /// refilters and preselects the side grids. EnterRecordComplete with a pending change asks
        /// whether to save. Exceptions are logged and swallowed.
        /// </summary>
        private void gridAggregates_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                String strType = "";
                String aggID = "";
                String Aggregatable = "";
                // Each navigation starts from no selections and an empty candidate table.
                if (e.Action == Syncfusion.Grouping.CurrentRecordAction.NavigateCalled)
                {
                    gridUnBoundEquip.ClearSelectedRecords();
                    gridUnBoundAgg.ClearSelectedRecords();

                    htSiteComponents.Clear();
                // A null top-level current record means the current element lies inside a nested
                // table.
                if (gridAggregates.TableControl.Table.CurrentRecord == null)
                {
                    Syncfusion.Grouping.Element cel = gridAggregates.TableControl.Table.CurrentElement;
                    Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable nTab = cel as Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable;
                    Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable ntab2 = nTab;
                    Syncfusion.Windows.Forms.Grid.Grouping.GridTableDescriptor tableDesc = null;
                    Syncfusion.Windows.Forms.Grid.Grouping.GridTableModel tableModel;
                    tableModel = new Syncfusion.Windows.Forms.Grid.Grouping.GridTableModel();
                    // Descends through each nested table's current element until the last one with
                    // a child table. nTab ends as that innermost nested table and tableDesc as its
                    // parent descriptor.
                    while (ntab2 != null && ntab2.ChildTable != null)
                    {
                        nTab = ntab2;
                        ntab2 = nTab.ChildTable.ParentTable.CurrentElement as Syncfusion.Windows.Forms.Grid.Grouping.GridNestedTable;
                        tableDesc = nTab.ParentTable.ParentTableDescriptor;
                    }

                    if (nTab != null)
                    {
                        strType = nTab.ParentRecord.GetValue("Type") == null ? "" : nTab.ParentRecord.GetValue("Type").ToString();
                        Syncfusion.Windows.Forms.Grid.Grouping.GridChildTable childtable = nTab.ChildTable;
                        if (childtable != null)
                        {
                            // The child table name is kept in Aggregatable. When it is not empty,
                            // the save prompt during EnterRecordComplete is skipped.
                            Aggregatable = childtable.Name == null ? "" : childtable.Name.ToString();
                            if (childtable.Name.Equals("Values"))
                            {
                                // Caption rows carry no value record, so they are ignored.
                                if (e.Record.IsCaption())
                                    return;
                                    String sModeID = e.Record.GetRecord().GetValue("ModeID") == null ? "" : e.Record.GetRecord().GetValue("ModeID").ToString();
                                    String sAggGroupPptyValueID = e.Record.GetRecord().GetValue("AggregateGroupedPropertyValueID") == null ? "" : e.Record.GetRecord().GetValue("AggregateGroupedPropertyValueID").ToString();
                                    String sAggGroupPptyID = e.Record.GetRecord().GetValue("AggregatePropertyID") == null ? "" : e.Record.GetRecord().GetValue("AggregatePropertyID").ToString();

                                    string sAggregateID = "";
                                    //BELLATORAggregateProperty
                                    for (int i = 0; i < _arrAggregateProperties.Count; i++)
                                    {
                                        BELLATORAggregateProperty AggregatePpty = _arrAggregateProperties[i] as BELLATORAggregateProperty;
                                        if (AggregatePpty.ID == sAggGroupPptyID)
                                        {
                                            sAggregateID = AggregatePpty.AggregateID == null ? "" : AggregatePpty.AggregateID.ToString(SymConverter.Culture);
                                        }
                                    }
                                    // These static settings tell the formula data store which
                                    // value, mode and property are current. They stay in place
                                    // until the next value row or Activated overrides them.
                                    BELLATORFormulaDataStore.SourceObjectID = sAggGroupPptyValueID;
                                    BELLATORFormulaDataStore.ModeID = sModeID;
                                    BELLATORFormulaDataStore.SourcePropertyID = sAggGroupPptyID;
                                    BELLATORFormulaDataStore.ShowGroupedAttributes = true;
                                    BELLATORFormulaDataStore.SourceLookupPropertyID = null;
                                    BELLATORFormulaDataStore.SourceLookupQualifierID = null;
                                    BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
                                

                                    BELLATORAggregate objAggregate = _bellatorAggregates.GetAggregateFromID(sAggregateID);
                                    if (objAggregate != null)
                                    {
                                        // Clearing first makes the list hold only this aggregate's
                                        // components, because GetSiteComponentsForAggregates only
                                        // ever adds.
                                        bellatorSiteComponentList.Clear();
                                        GetSiteComponentsForAggregates(objAggregate,_bellatorAggregates);
                                        BELLATORFormulaDataStore.SiteComponents = bellatorSiteComponentList;
                                        BELLATORFormulaDataStore.MasterProperties = GetMasterCompPptiesForAggregateID(sAggregateID);
                                    }
                            }
                        }
                    }
                }
                }
                if (e.Action == Syncfusion.Grouping.CurrentRecordAction.EnterRecordCalled)
                {
                    if (e.Table.CurrentRecord != null)
                    {
                        // The record kind is compared by its enum name to detect the add-new row.
                        if (((System.Enum)e.Table.CurrentRecord.Kind).ToString(SymConverter.Culture) == "AddNewRecord")
                        {
                            BELLATORAggregate objAggregate = e.Table.CurrentRecord.GetData() as BELLATORAggregate;
                            _siteComponentsList = new BELLATORSiteComponents();
                            gridUnBoundEquip.ClearSelectedRecords();
                            gridUnBoundAgg.ClearSelectedRecords();
                            
                            htSiteComponents.Clear();
                            // A new row without an equipment type stops here, leaving the
                            // other-aggregates grid read-only and skipping all type-based
                            // filtering.
                            if (objAggregate == null || objAggregate.EquipmentTypeID == null || objAggregate.EquipmentTypeID.ToString(SymConverter.Culture) == "")
                            {
                                gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
                                _bellatorAggregatesforAggregates.RefreshCollection();
                                gridAggregateOfAggregates.TableControl.Refresh();
                                gridAggregateEqpmnts.TableControl.Refresh();
                                return;
                            }
                        }
                    }
                }
				// With an empty currency manager there is no current aggregate, so the side grids
				// are left as they are.
				if (gridAggregates.CurrencyManager.Count > 0)
				{
					// When Current is not an BELLATORAggregate, the AggregateID read happens before the
					// null check and throws. The catch below then logs it.
					BELLATORAggregate objAggregateInfo = gridAggregates.CurrencyManager.Current as BELLATORAggregate;
                    aggID = objAggregateInfo.AggregateID == null ? "" : objAggregateInfo.AggregateID.ToString(SymConverter.Culture);
                    if (objAggregateInfo != null)
                    {
                        if (e.Action == Syncfusion.Grouping.CurrentRecordAction.EnterRecordComplete)
                        {
                            if (_recordValueChanged == "1" && Aggregatable == "")
                            {
                                DialogResult dlgResult = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dlgResult == DialogResult.Yes)
                                {
                                    // Cancelling keeps the user on the current record while Save
                                    // runs.
                                    e.Cancel = true;
                                    Save();
                                }
                                else
                                {
                                    _recordValueChanged = "0";
                                    if (_recordAggID != "")
                                    {
                                        // Declining removes the aggregate named by _recordAggID
                                        // from the list and from both hash indexes.
                                        BELLATORAggregate objAggre = _bellatorAggregates.GetAggregateFromID(_recordAggID);

                                        int index = _bellatorAggregates.IndexOf(_bellatorAggregates.GetAggregateFromID(_recordAggID));
                                        _bellatorAggregates.RemoveAt(index);

                                        Dictionary<String, BELLATORAggregate> htAggregatesHash = new Dictionary<string, BELLATORAggregate>();
                                        htAggregatesHash = _bellatorAggregates.AggregatesHash;
                                        if (htAggregatesHash.ContainsKey(_recordAggID))
                                            htAggregatesHash.Remove(_recordAggID);

                                        Dictionary<String, List<BELLATORAggregate>> htAggCompTypeHash = new Dictionary<string, List<BELLATORAggregate>>();
                                        htAggCompTypeHash = _bellatorAggregates.AggCompTypeHash;
                                        String sAggCompTypeID = "";
                                        // AggCompTypeHash keys take the form "aggregateID|typeID".
                                        // Both the empty-type key and the typed key are removed.
                                        // For example, aggregate "12" of type "5" drops "12|" and
                                        // "12|5".
                                        sAggCompTypeID = _recordAggID + "|" + sAggCompTypeID;
                                        if (htAggCompTypeHash.ContainsKey(sAggCompTypeID))
                                            htAggCompTypeHash.Remove(sAggCompTypeID);
                                        sAggCompTypeID = objAggre.EquipmentTypeID;
                                        sAggCompTypeID = _recordAggID + "|" + sAggCompTypeID;
                                        if (htAggCompTypeHash.ContainsKey(sAggCompTypeID))
                                            htAggCompTypeHash.Remove(sAggCompTypeID);

                                        _bellatorAggregates.AggCompTypeHash = htAggCompTypeHash;

                                        _bellatorAggregates.AggregatesHash = htAggregatesHash;
                                    }

                                    // The other-aggregates list goes back to the full set, and
                                    // both side grids lose their selections.
                                    _bellatorAggregatesforAggregates = _bellatorOrgAggregates;
                                    gridUnBoundEquip.ClearSelectedRecords();
                                    gridUnBoundAgg.ClearSelectedRecords();
                                    _siteComponentsList = new BELLATORSiteComponents();
                                    htSiteComponents.Clear();
                                    gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
                                    gridAggregateEqpmnts.Refresh();
                                    gridAggregateOfAggregates.Refresh();
                                    _recordAggID = "";
                                    e.Cancel = true;
                                }
                            }
                        }
                    if (e.Action == Syncfusion.Grouping.CurrentRecordAction.EnterRecordCalled)
                    {
                            gridUnBoundEquip.ClearSelectedRecords();
                            gridUnBoundAgg.ClearSelectedRecords();

                        String sMasterCompID = objAggregateInfo.EquipmentTypeID == null ? "" : objAggregateInfo.EquipmentTypeID.ToString(SymConverter.Culture);
                            // Links where this aggregate is the parent. They drive both
                            // preselections below.
                            BELLATORAggregateEquipments bellatorAggregateEquipmentByAggID = FilterAggregateEquipment(true, aggID);
                            //For Setting Values for UnBoundColumns
                            var myRecords = new object[bellatorAggregateEquipmentByAggID.Count];
                            //For Equipments
                            gridAggregateEqpmnts.TableDescriptor.Relations.Clear();
                            gridAggregateEqpmnts.DataSource = null;
                            _siteComponentsList = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sMasterCompID);
                            gridAggregateEqpmnts.DataSource = _siteComponentsList;
                            for (int k = 0; k < _siteComponentsList.Count; k++)
                            {
                                BELLATORSiteComponent oSiteComponent = _siteComponentsList[k];
                                for (int j = 0; j < bellatorAggregateEquipmentByAggID.Count; j++)
                                {
                                    BELLATORAggregateEquipment oAggEquipment = bellatorAggregateEquipmentByAggID[j];
                                    if (oAggEquipment.EquipmentID == oSiteComponent.SiteComponentID)
                                        myRecords[j] = oSiteComponent;
                                }
                            }
                            //For Aggregate Of Aggregates
                            if (objAggregateInfo.IsAggregateOfAggregates == false)
                            {
                                gridAggregateOfAggregates.TableDescriptor.Relations.Clear();
                                gridAggregateOfAggregates.DataSource = null;
                                _bellatorAggregatesforAggregates = _bellatorOrgAggregates.GetAggregatesByMasterComponentID(sMasterCompID);
                                gridAggregateOfAggregates.DataSource = _bellatorAggregatesforAggregates;
                                gridAggregateOfAggregates.TableDescriptor.AllowEdit = false;
                            }
                            //For Selecting Existing Aggregates
                            if (objAggregateInfo.IsAggregateOfAggregates == true)
                            {
                                var myObjRecords = new object[bellatorAggregateEquipmentByAggID.Count];
                                string sEquiTypeID = objAggregateInfo.EquipmentTypeID == null ? "" : objAggregateInfo.EquipmentTypeID.ToString(SymConverter.Culture);
                                // Rebuilds both side lists without this aggregate before the child
                                // aggregates are matched against them.
                                ApplyFiltersForAggDtlGrids(sEquiTypeID, "true", aggID, false);
                                for (int k = 0; k < _bellatorAggregatesforAggregates.Count; k++)
                                {
                                    BELLATORAggregate oAggregate = _bellatorAggregatesforAggregates[k];
                                    for (int j = 0; j < bellatorAggregateEquipmentByAggID.Count; j++)
                                    {
                                        BELLATORAggregateEquipment oAggEquipment = bellatorAggregateEquipmentByAggID[j];
                                        if (oAggEquipment.ChildAggregateID == oAggregate.AggregateID)
                                            myObjRecords[j] = oAggregate;
                                    }
                                }
                                // The selection must be in place before
                                // ApplyFinerFilterForAggGroupGrid runs, because that method reads
                                // it to decide which components to hide.
                                gridUnBoundAgg.SetSelectedRecords(myObjRecords);
                                gridAggregateOfAggregates.TableDescriptor.AllowEdit = true;
                                gridAggregateOfAggregates.TableDescriptor.Columns["Name"].ReadOnly = true;
                                gridAggregateOfAggregates.TableControl.Refresh();
                                // Passing false keeps this aggregate's own components in the
                                // equipment list. Only components covered by the selected children
                                // are hidden.
                                ApplyFinerFilterForAggGroupGrid(aggID, sEquiTypeID, false);
                            }

                            // Marks the directly linked components after the equipment grid has
                            // been rebound.
                            gridUnBoundEquip.SetSelectedRecords(myRecords);
                            gridAggregateEqpmnts.Refresh();
                    }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged under the AggregateDetails type rather than this form's type.
                MessageLogger.Logger.LogMessage(typeof(AggregateDetails), exc.Message, MessageLogger.Logger.Level.FATAL);
            }

            this.Cursor = Cursors.Default;
        }
      
        /// <summary>
        /// Points the static formula store back at this form whenever the form regains focus. The
        /// per-record fields set in the record-change handler are left as they are.
        /// </summary>
        private void GroupedAggregates_Activated(object sender, System.EventArgs e)
        {
            BELLATORFormulaDataStore.DataSource = bellatorFormulaSiteComponents;
            BELLATORFormulaDataStore.ModeFlag = true;
            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
            BELLATORFormulaDataStore.ObjectSource = typeof(BELLATORAggregateGroupedPropertyValue).ToString();
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
        }

		#region IUIContainer Members

		/// <summary>
		/// Reloads the data and rebinds all three grids, then selects the root. It hides
		/// Control.Refresh, so a call made through a Control reference still reaches the base
		/// repaint instead.
		/// </summary>
		public void Refresh()
		{
			InitDataSource();
			BindAggregateGrid();
            BindAggregateOfAggregatesGrid();
            BindAggregateEqpmntsGrid();
            trvGroupType.SelectedNode = trvGroupType.Nodes[0];
		}

		/// <summary>
		/// Commits only changed grouped values, taken from the model's collection so that those
		/// changed under an earlier tree node are included. A commit error shows a message, clears the
		/// pending-change markers and returns without refreshing. Finding no changes shows "nothing
		/// saved".
		/// </summary>
		public void Save()
		{
			bool savedResult = false;
			// Reads from the model's collection, not the filtered local one, so values changed
			// under any tree node are committed together.
			if(BELLATORModel.AggregateGroupedPropertyValuesObj.GetChanges().Count > 0)
			{
				BELLATORAggregateGroupedPropertyValues changedChildren = BELLATORModel.AggregateGroupedPropertyValuesObj.GetChanges();
				_bellatorApp.DBManagerObj.CommitCollection(changedChildren);
				if(changedChildren.HasError)
				{
					MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_recordValueChanged = "0";
                    _recordAggID = "";
                        return;
				}
				else
				{
					savedResult = true;
					// Only a successful commit refreshes the model collection.
					BELLATORModel.AggregateGroupedPropertyValuesObj.RefreshCollection();
				}
			}
			if(!savedResult)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
			}

		}

		public void CopyMasterProperties()
		{
		}

		public void Paste()
		{
		}

		public void Copy()
		{
		}

		/// <summary>
		/// Prints every grid whose current cell is active. If more than one qualifies, each is
		/// printed in turn.
		/// </summary>
		public void Print()
		{
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregates.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregates, false);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateEqpmnts.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregateEqpmnts, false);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateOfAggregates.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregateOfAggregates, false);
            }
		}

		public void Delete()
		{
		}

		public void ArrangeColumns()
		{
		}

		/// <summary>
		/// Clears the filters on all three grids at once.
		/// </summary>
		public void ClearFilter()
		{
            SyncGridUtilities.ClearFilter(gridAggregates);
            SyncGridUtilities.ClearFilter(gridAggregateEqpmnts);
            SyncGridUtilities.ClearFilter(gridAggregateOfAggregates);
		}

		public void InsertNewRows()
		{
		}

		public void ImportToExcel()
		{
		}

		/// <summary>
		/// Opens an export dialog for each grid whose current cell is active, one after another.
		/// </summary>
		public void Export()
		{
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregates.TableControl).CurrentCell.IsActive)
            {
                ExportToExcel objExport = new ExportToExcel(this.gridAggregates);
                objExport.ShowDialog(this);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateEqpmnts.TableControl).CurrentCell.IsActive)
            {
                ExportToExcel objExport = new ExportToExcel(this.gridAggregateEqpmnts);
                objExport.ShowDialog(this);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateOfAggregates.TableControl).CurrentCell.IsActive)
            {
                ExportToExcel objExport = new ExportToExcel(this.gridAggregateOfAggregates);
                objExport.ShowDialog(this);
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

		/// <summary>
		/// These flags tell the container which commands this form handles. True is returned for
		/// save, refresh, export, print, page setup, undo, clear filter and clear sort.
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
			return true;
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
			return true;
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

		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}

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

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		/// <summary>
		/// Clears the sort on all three grids.
		/// </summary>
		public void ClearSort()
		{
            SyncGridUtilities.ClearSort(gridAggregates);
            SyncGridUtilities.ClearSort(gridAggregateEqpmnts);
            SyncGridUtilities.ClearSort(gridAggregateOfAggregates); 
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		/// <summary>
		/// Same active-cell test as Print, but passes true to PrintData.
		/// </summary>
		public void PrintPreview()
		{
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregates.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregates, true);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateEqpmnts.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregateEqpmnts, true);
            }
            if (((Syncfusion.Windows.Forms.Grid.GridControlBase)this.gridAggregateOfAggregates.TableControl).CurrentCell.IsActive)
            {
                GridGroupingPrint objGridPrint = new GridGroupingPrint();
                objGridPrint.PrintData(this.gridAggregateOfAggregates, true);
            }
		}

		public void ShowPropertyList()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void PageSetup()
		{
            GridGroupingPrint objGridPrint = new GridGroupingPrint();
            objGridPrint.PageSetUp();
		}

		/// <summary>
		/// Rolls back each grid's changes, then reloads everything through this form's own Refresh.
		/// </summary>
		public void Undo()
		{
            SyncGridUtilities.RollBackChanges(gridAggregateEqpmnts);
            SyncGridUtilities.RollBackChanges(gridAggregateOfAggregates);
            SyncGridUtilities.RollBackChanges(gridAggregates);
            this.Refresh();
		}

		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return true;
		}

        public void OpenCompositeView()
        {
        }

        public void TransposeView()
        {
        }

        public void OpenQuery()
        {
        }

        public void OpenView()
        {
        }

        public bool SupportsCompositeView()
        {
            return false;
        }

		#endregion

        /// <summary>
        /// The flag is set before base processing, so a deletion triggered by this key sees it in
        /// the record-deleting handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Delete))
            {
                _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// A deletion after the Delete key asks for confirmation and stores the answer in
        /// _isRecordeDel. The answer persists after the key flag resets, so a later deletion
        /// without the key follows the last answer. Before any answer the field is false, and
        /// deletion is cancelled.
        /// </summary>
        private void gridAggregates_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (_isDeletePress)
            {
                DialogResult dlgResult = MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    _isRecordeDel = true;
                }
                else
                {
                    _isRecordeDel = false;
                }
                _isDeletePress = false;
            }
            if (!_isRecordeDel)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool PerformDirtyChk
        {
            get
            {
                return true;
            }
        }
	}
}
