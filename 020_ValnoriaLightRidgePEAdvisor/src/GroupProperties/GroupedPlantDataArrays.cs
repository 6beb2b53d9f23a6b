/*
 * Shows a tree of data-array property types with their qualifiers on the left, and a nested grid
 * on the right. The grid has four levels: site components, their properties, grouped properties
 * and group qualifier values. The constructor loads types and qualifiers from the database, takes
 * shared collections from BELLATORModel and builds the tree. Selecting a property-type node
 * filters components and properties by that type, gathers their grouped rows into fresh
 * collections and rebuilds the grid. The static BELLATORFormulaDataStore is primed on load and on
 * activation, and is refined whenever a qualifier-value record is entered. Save commits pending
 * changes from the four model collections and then refreshes them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Grouping;

using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
    /// <summary>
    /// Summary description for GroupedPlantDataArrays.
    /// </summary>
    public class GroupedPlantDataArrays : System.Windows.Forms.Form, ILRRUIContainer
    {
        #region Declaration

        /// <summary>
        /// Separates the tree, docked left, from the grid, which fills the rest of the form.
        /// </summary>
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Holds one root node, then one node per property type, then one node per qualifier; each
        /// node's Tag keeps the business object it was built from.
        /// </summary>
        private System.Windows.Forms.TreeView trvGroupType;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Read from the AppDomain in the constructor; its DBManagerObj does every populate and
        /// commit in this form.
        /// </summary>
        private BELLATORApp _bellatorApp;
        /// <summary>
        /// Reloaded in InitDataSource; only these types become tree nodes.
        /// </summary>
        private BELLATORPropertyTypes _bellatorPropertyTypes;
        /// <summary>
        /// Holds all lookup qualifiers; it supplies the tree's qualifier nodes and slot 6 of the
        /// formula hashtable.
        /// </summary>
        private BELLATORLookUpQualifiers _bellatorLookUpQualifiers;
        /// <summary>
        /// Starts as the model's full collection and is replaced by a filtered one when a
        /// property-type node is selected; it is the grid's top-level source.
        /// </summary>
        private BELLATORSiteComponents _siteComponents = null;
        /// <summary>
        /// Same lifecycle as _siteComponents; it is the source list behind the "Properties"
        /// relation.
        /// </summary>
        private BELLATORSiteComponentProperties _siteCompProperties = null;
        /// <summary>
        /// Recreated empty on every tree selection, then filled with the grouped properties of the
        /// filtered properties.
        /// </summary>
        private BELLATORSiteComponentGroupProperties _siteCompGroupedProperties = null;
        /// <summary>
        /// Recreated with _siteCompGroupedProperties on every selection and filled from the model
        /// by GroupPropertyID.
        /// </summary>
        private BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues = null;
        /// <summary>
        /// Used as the list source of the HistTagID cells in the values table.
        /// </summary>
        private BELLATORHistDatas _bellatorHistdata;
        /// <summary>
        /// Used as the combo source of the ModelUOM cells in the values table.
        /// </summary>
        private LRRUOMs _bellatorUOMs;
        private string _sSelectedQualifierID;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGP;
        /// <summary>
        /// Taken from BELLATORModel and stored at key 7 of the formula hashtable.
        /// </summary>
        private BELLATORAggregates _bellatorAggregates;
        /// <summary>
        /// Keyed 0 to 7 and filled in InitDataSource; the same instance is reinstalled as the
        /// formula store's DataSource every time the form is activated.
        /// </summary>
        private Hashtable _bellatorFormulaGroupedProperties = new Hashtable();
        private string _groupPropId = null;
        private System.Windows.Forms.TabControl _parentTabControl;
        private System.Windows.Forms.TabPage _parentTabPage;
        /// <summary>
        /// Attached to gridGP once, in the constructor.
        /// </summary>
        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
        /// <summary>
        /// Remembers the last selected tree node so its blue highlight can be reset to black on the
        /// next selection.
        /// </summary>
        private System.Windows.Forms.TreeNode prevSelNode = null;
        /// <summary>
        /// Set to true by ProcessCmdKey whenever the Delete key reaches the form.
        /// </summary>
        private bool _isDeletePress = false;
        private bool _isRecordeDel = false;
        #endregion


        #region Constructor
        /// <summary>
        /// Runs the designer layout, loads data, builds the tree and wires the Excel formatter, in
        /// that order.
        /// </summary>
        public GroupedPlantDataArrays()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The application object must already be stored in the AppDomain under "AppObject".
            // Otherwise _bellatorApp is null and InitDataSource fails when it uses DBManagerObj.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            // Look and feel is applied before any data source is bound.
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridGP);

            // The data has to be loaded before the tree is built, because the tree nodes come from
            // _bellatorPropertyTypes and _bellatorLookUpQualifiers.
            InitDataSource();
            // Selecting the root node from code raises AfterSelect with TreeViewAction.Unknown,
            // which the handler ignores, so the grid is first bound when the user picks a node.
            BindGridGPType();
            _gridExcelFormatter.WireGrid(this.gridGP);
        }
        #endregion //Constructor

        #region Members

        /// <summary>
        /// Lets the hosting shell store the tab control this form is shown in.
        /// </summary>
        public TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        /// <summary>
        /// Lets the hosting shell store the tab page this form is shown in.
        /// </summary>
        public TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }
        #endregion




        #region Initialisation


        #region Clean up any resources being used.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, so the designer container is
            // released only then; the base class is always disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Wires the tree selection, grid key press, record deleting and record context change
        /// handlers, plus the form's Activated handler; the sort, cell style and child-table delete
        /// handlers are attached later in BindGridGP.
        /// </summary>
        private void InitializeComponent()
        {
            this.trvGroupType = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridGP = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridGP)).BeginInit();
            this.SuspendLayout();
            // 
            // trvGroupType
            // 
            this.trvGroupType.Dock = System.Windows.Forms.DockStyle.Left;
            this.trvGroupType.ImageIndex = -1;
            this.trvGroupType.Location = new System.Drawing.Point(0, 0);
            this.trvGroupType.Name = "trvGroupType";
            this.trvGroupType.SelectedImageIndex = -1;
            this.trvGroupType.Size = new System.Drawing.Size(176, 390);
            this.trvGroupType.Sorted = true;
            this.trvGroupType.TabIndex = 0;
            this.trvGroupType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvGroupType_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(176, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 390);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // gridGP
            // 
            this.gridGP.BackColor = System.Drawing.SystemColors.Window;
            this.gridGP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGP.Location = new System.Drawing.Point(179, 0);
            this.gridGP.Name = "gridGP";
            this.gridGP.Size = new System.Drawing.Size(541, 390);
            this.gridGP.TabIndex = 2;
            this.gridGP.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
            this.gridGP.Text = "gridGP";
            this.gridGP.VersionInfo = "3.301.0.0";
            this.gridGP.TableControlCurrentCellKeyPress += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventHandler(this.gridGP_TableControlCurrentCellKeyPress);
            this.gridGP.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridGP_RecordDeleting);
            this.gridGP.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridGP_CurrentRecordContextChange);
            // 
            // GroupedPlantDataArrays
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(720, 390);
            this.Controls.Add(this.gridGP);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.trvGroupType);
            this.Name = "GroupedPlantDataArrays";
            this.Text = "GroupedPlantDataArrays";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.GroupedPlantDataArrays_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gridGP)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
  
        #region  Databinding and Populating UI

        /// <summary>
        /// Called by the constructor and by Refresh, so it must be safe to run again; every
        /// collection and the formula hashtable are rebuilt each time.
        /// </summary>
        private void InitDataSource()
        {
            // Empties the previous lists before the fields point at new instances, so other
            // holders of the old references see them cleared.
            if (_bellatorPropertyTypes != null) _bellatorPropertyTypes.Clear();
            if (_bellatorLookUpQualifiers != null) _bellatorLookUpQualifiers.Clear();

            _bellatorPropertyTypes = new BELLATORPropertyTypes();
            // The WHERE clause keeps only data-array types and leaves out those three IDs; every
            // property-type node in the tree comes from this result.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, " WHERE ID NOT IN ('0','1','2') and IsDataArray=true ");

            _bellatorLookUpQualifiers = new BELLATORLookUpQualifiers();
            // Loads every lookup qualifier; the per-type filtering is done later by
            // getLookUpQualifiersForPropType.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorLookUpQualifiers);

            _bellatorAggregates = BELLATORModel.AggregatesObj;
           
            // These four fields are set to the model's shared, unfiltered collections; AfterSelect
            // later replaces them with filtered or rebuilt ones.
            _siteComponents = BELLATORModel.SiteComponentsObj;
            _siteCompProperties = BELLATORModel.SiteComponentPropertiesObj;
            _siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;
            _siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;

            _bellatorHistdata = BELLATORModel.HistDatas;
            _bellatorUOMs = BELLATORModel.ChildModel.UOMs;
            _sSelectedQualifierID = "6";
            BELLATORMasterComponents areaMasterObj = BELLATORModel.Model;
            // The keys 0 to 7 and their order form the layout handed to BELLATORFormulaDataStore. Keys
            // 1 to 5 hold collection names as strings, and keys 0, 6 and 7 hold the objects
            // themselves.
            _bellatorFormulaGroupedProperties.Clear();
            _bellatorFormulaGroupedProperties.Add(0, areaMasterObj);
            _bellatorFormulaGroupedProperties.Add(1, "MasterComponents");
            _bellatorFormulaGroupedProperties.Add(2, "SiteComponentsObj");
            _bellatorFormulaGroupedProperties.Add(3, "Properties");
            _bellatorFormulaGroupedProperties.Add(4, "GroupPpties");
            _bellatorFormulaGroupedProperties.Add(5, "GroupPptiesQualifierValues");
            _bellatorFormulaGroupedProperties.Add(6, _bellatorLookUpQualifiers);
            _bellatorFormulaGroupedProperties.Add(7, _bellatorAggregates);

            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
            // The formula store is static, so these assignments affect any other screen that reads
            // it until that screen installs its own values.
            BELLATORFormulaDataStore.DataSource = _bellatorFormulaGroupedProperties;
            BELLATORFormulaDataStore.ModeFlag = true;
            // Lookup IDs start as null and are filled only when a GroupPropertyValues record is
            // entered in the grid.
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
            BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
        }
        /// <summary>
        /// Rebuilds the tree from the freshly loaded types and qualifiers; any previous nodes and
        /// the selection are lost.
        /// </summary>
        private void BindGridGPType()
        {
            trvGroupType.Sorted = true;
            this.trvGroupType.Nodes.Clear();
            trvGroupType.SuspendLayout();
            TreeNode tnGroupType = new TreeNode();
            tnGroupType.Text = "Group Data Arrays";
            tnGroupType.Expand();
            // Attaches one child per property type, each already carrying its qualifier children,
            // before the root is added to the tree.
            tnGroupType = CreateChildForNode(tnGroupType);
            trvGroupType.Nodes.Add(tnGroupType);
            // A selection made here in code is ignored by AfterSelect, so the grid is not rebound
            // by this line.
            if(trvGroupType.Nodes.Count>0) trvGroupType.SelectedNode = trvGroupType.Nodes[0];
            trvGroupType.ResumeLayout(true);
            // Setting the custom sorter and calling Sort reorders all nodes with TreeNodeSorter in
            // place of the plain text order.
            trvGroupType.TreeViewNodeSorter = new TreeNodeSorter();
            trvGroupType.Sort();
        }

        /// <summary>
        /// Returns the same node it was given, after appending one child per loaded property type;
        /// for an empty type list it returns the node with no children.
        /// </summary>
        private TreeNode CreateChildForNode(TreeNode oNode)
        {
            foreach (BELLATORPropertyType prptyType in _bellatorPropertyTypes)
            {
                TreeNode tmpNode = new TreeNode();
                tmpNode.Tag = prptyType;
                tmpNode.Text = prptyType.PropertyType;
                // The type's ID selects which qualifiers become grandchildren of the root.
                tmpNode = CreateQualifiersChildForNode(tmpNode, prptyType.ID);
                oNode.Nodes.Add(tmpNode);
            }
            return oNode;
        }

        /// <summary>
        /// Adds one child per lookup qualifier of the given type; a lookup whose QualifierID has no
        /// match in BELLATORModel.Qualifiers gets no node at all.
        /// </summary>
        private TreeNode CreateQualifiersChildForNode(TreeNode oNode, string sPropTypeID)
        {
            BELLATORLookUpQualifiers qualObjs = _bellatorLookUpQualifiers.getLookUpQualifiersForPropType(sPropTypeID);
            foreach (BELLATORLookUpQualifier bellatorQalObj in qualObjs)
            {
                TreeNode tmpNode = new TreeNode();
                tmpNode.Tag = bellatorQalObj;
                BELLATORQualifier qualifierObj = BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(bellatorQalObj.QualifierID);
                if (qualifierObj != null)
                {
                    // A qualifier with a null name still gets a node, with empty text.
                    tmpNode.Text = qualifierObj.Name == null ? "" : qualifierObj.Name.ToString(SymConverter.Culture);
                    oNode.Nodes.Add(tmpNode);
                }
            }
            return oNode;
        }

        /// <summary>
        /// Tears down and rebuilds the whole grid hierarchy from the current collection fields.
        /// Components link to Properties on SiteComponentID = ComponentID. Properties link to
        /// GroupedProperties on ID = SiteComponentPropID. Grouped properties link to
        /// GroupPropertyValues on GroupPropertyID = GroupPropertyID.
        /// </summary>
        private void BindGridGP()
        {
            // Paired with ResumeLayout and EndUpdate at the end, so the grid repaints once after
            // the rebuild.
            this.gridGP.BeginUpdate();
            this.gridGP.SuspendLayout();

            //Clearning for filters on other tables
            this.gridGP.TableDescriptor.RecordFilters.Clear();
            // The grid replaces {RecordCount} in the caption with the number of records at that
            // level.
            this.gridGP.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");

            // Old relations and source lists must be cleared first, or the Add calls below would
            // meet the names left from the previous bind.
            this.gridGP.TableDescriptor.Relations.Clear();
            this.gridGP.Engine.SourceListSet.Clear();

            // Populate FK objects
            Dictionary<string, SymForeignKeyFieldAttribute> lookupAttributes;
            Dictionary<string, SymChildDataAttribute> childAttributes;
            // Reflects over the component item type; lookupAttributes maps each foreign-key field
            // name to its attribute, which gives the lookup collection type.
            Valnoria.LightRidge.BusinessObjects.BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponents.ItemType, out lookupAttributes, out childAttributes);
            Hashtable fkObjs = new Hashtable();

            foreach (string fkField in lookupAttributes.Keys)
            {
                SymForeignKeyFieldAttribute attribute = lookupAttributes[fkField];
                // Each lookup collection is created from the attribute's CollectionType and fully
                // loaded from the database on every rebind.
                object fkObj = Activator.CreateInstance(attribute.CollectionType);
                _bellatorApp.DBManagerObj.PopulateCollection(fkObj);
                // Keyed by field name so InitializeGridColumns can pair each foreign-key column
                // with its lookup list.
                fkObjs.Add(fkField, fkObj);
            }

            // Creates the top-level columns; the IndexOf lookups below rely on this call having
            // produced those column names.
            SyncGridUtilities.InitializeGridColumns(this.gridGP, _siteComponents.ItemType, null, fkObjs);

            this.gridGP.DataSource = _siteComponents;
            // Registers the same filtered component collection under "ParentTable", alongside the
            // DataSource assignment.
            this.gridGP.Engine.SourceListSet.Add("ParentTable", _siteComponents);

            // Hiding the drop-down button and making the choice list non-exclusive lets these
            // lookup columns show their text without offering a picker.
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            // Components cannot be added or removed here; editing stays on, but the key columns
            // below are read-only.
            gridGP.TableDescriptor.AllowRemove = false;
            gridGP.TableDescriptor.AllowNew = false;
            gridGP.TableDescriptor.AllowEdit = true;

            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("EquipmentTag")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("EffectivePlantTime")].Appearance.AnyRecordFieldCell.ReadOnly = true;

            GridRelationDescriptor reltnDescPropertyValues = new GridRelationDescriptor("Properties");
            reltnDescPropertyValues.ChildTableName = "Properties";
            // The first argument is the parent's field and the second the child's field.
            reltnDescPropertyValues.RelationKeys.Add("SiteComponentID", "ComponentID");
            reltnDescPropertyValues.RelationKind = RelationKind.ForeignKey;
            reltnDescPropertyValues.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.DarkGoldenrod;
            reltnDescPropertyValues.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            //Setting Child Group Caption Here
            reltnDescPropertyValues.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            // Relation fields show descriptive values rather than raw keys.
            this.gridGP.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDescriptiveFields;
            reltnDescPropertyValues.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;
            this.gridGP.TableDescriptor.Relations.Add(reltnDescPropertyValues);

            // The name must equal the relation's ChildTableName, because the grid finds the child
            // list by that name.
            this.gridGP.Engine.SourceListSet.Add("Properties", _siteCompProperties);

            // Creates the property-level columns, which the settings below then adjust by name.
            SyncGridUtilities.InitializeGridColumns(this.gridGP, reltnDescPropertyValues.ChildTableDescriptor, _siteCompProperties.ItemType);
            reltnDescPropertyValues.ChildTableDescriptor.Columns["UOM"].AllowFilter = false;
            reltnDescPropertyValues.ChildTableDescriptor.Columns["HistTagID"].AllowFilter = false;

            reltnDescPropertyValues.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType="GridListControl";

            GridTableCellStyleInfo gridUniquePropUOM = reltnDescPropertyValues.ChildTableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;
            gridUniquePropUOM.ShowButtons = GridShowButtons.Hide;
            gridUniquePropUOM.ExclusiveChoiceList = false;

            // HistTagID is taken off the property level, so tags are shown only at the values
            // level.
            reltnDescPropertyValues.ChildTableDescriptor.Columns.Remove("HistTagID");


            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;


            // Properties cannot be added or removed; the columns listed next are read-only, so
            // only the others stay editable.
            reltnDescPropertyValues.ChildTableDescriptor.AllowRemove = false;
            reltnDescPropertyValues.ChildTableDescriptor.AllowNew = false;
            reltnDescPropertyValues.ChildTableDescriptor.AllowEdit = true;

            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("IsTrended")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("EffectivePlantTime")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescPropertyValues.ChildTableDescriptor.Columns[reltnDescPropertyValues.ChildTableDescriptor.Columns.IndexOf("Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;

            // The property's ID links to SiteComponentPropID in the grouped properties.
            GridRelationDescriptor reltnDescGpPropValues = new GridRelationDescriptor("GroupedProperties");
            reltnDescGpPropValues.ChildTableName = "GroupedProperties";
            reltnDescGpPropValues.RelationKeys.Add("ID", "SiteComponentPropID");
            reltnDescGpPropValues.RelationKind = RelationKind.ForeignKey;
            reltnDescGpPropValues.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.Red;
            reltnDescGpPropValues.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            reltnDescGpPropValues.ChildTableDescriptor.AllowEdit = true;
            reltnDescGpPropValues.ChildTableDescriptor.AllowRemove = false;
            reltnDescGpPropValues.ChildTableDescriptor.AllowNew = false;
            //Setting Child Group Caption Here
            reltnDescGpPropValues.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_VALUES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            reltnDescGpPropValues.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;

            // Added under the Properties descriptor, so this table appears nested inside each
            // property row and not at the top level.
            reltnDescPropertyValues.ChildTableDescriptor.Relations.Add(reltnDescGpPropValues);

            // Points at the collection rebuilt by the last AfterSelect, which holds only the
            // grouped properties of the filtered properties.
            this.gridGP.Engine.SourceListSet.Add("GroupedProperties", _siteCompGroupedProperties);

            SyncGridUtilities.InitializeGridColumns(this.gridGP, reltnDescGpPropValues.ChildTableDescriptor, _siteCompGroupedProperties.ItemType);

            reltnDescGpPropValues.ChildTableDescriptor.Columns[reltnDescGpPropValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescGpPropValues.ChildTableDescriptor.Columns[reltnDescGpPropValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            // HistTagID is hidden at this level too; only AttributeName and ModeID are made
            // read-only.
            reltnDescGpPropValues.ChildTableDescriptor.Columns.Remove("HistTagID");
            reltnDescGpPropValues.ChildTableDescriptor.Columns[reltnDescGpPropValues.ChildTableDescriptor.Columns.IndexOf("AttributeName")].Appearance.AnyRecordFieldCell.ReadOnly = true;
            reltnDescGpPropValues.ChildTableDescriptor.Columns[reltnDescGpPropValues.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ReadOnly = true;

            // Values are matched to their grouped property by GroupPropertyID on both sides.
            GridRelationDescriptor reltnDescGpPropertyValueValues = new GridRelationDescriptor("GroupPropertyValues");
            reltnDescGpPropertyValueValues.ChildTableName = "GroupPropertyValues";
            reltnDescGpPropertyValueValues.RelationKeys.Add("GroupPropertyID", "GroupPropertyID");
            reltnDescGpPropertyValueValues.RelationKind = RelationKind.ForeignKey;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.OrangeRed;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.AllowEdit = true;
            // Removal is enabled here, but the RecordDeleting handler attached below cancels every
            // delete in this table.
            reltnDescGpPropertyValueValues.ChildTableDescriptor.AllowRemove = true;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.AllowNew = false;
            //Setting Child Group Caption Here
            reltnDescGpPropertyValueValues.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_VALUES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;

            reltnDescGpPropValues.ChildTableDescriptor.Relations.Add(reltnDescGpPropertyValueValues);

            // Same name as the ChildTableName above, so this collection feeds the deepest table.
            this.gridGP.Engine.SourceListSet.Add("GroupPropertyValues", _siteGroupPropertyQualifierValues);

            SyncGridUtilities.InitializeGridColumns(this.gridGP, reltnDescGpPropertyValueValues.ChildTableDescriptor, _siteGroupPropertyQualifierValues.ItemType);

            // default this to hide
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;

            // The ModelUOM cell edits through a combo that displays the unit's Name and stores its
            // ID.
            GridTableCellStyleInfo colEditModelUOM = reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell;
            colEditModelUOM.CellType = "ComboBox";
            colEditModelUOM.DataSource = _bellatorUOMs;
            colEditModelUOM.DisplayMember = "Name";
            colEditModelUOM.ValueMember = "ID";


            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns[reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns.IndexOf("ModelUOM")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns[reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns.IndexOf("ModelUOM")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            // Gives every nested table its own filter bar.
            this.gridGP.NestedTableGroupOptions.ShowFilterBar = true;

            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns[reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns.IndexOf("ModeID_ModeName")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns[reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns.IndexOf("ModeID_ModeName")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

            // The tag cell lists the historian data, shows HistTag and stores HistTagUID in the
            // record.
            reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType = "GridListControl";
            GridTableCellStyleInfo gridPropHistDataID = reltnDescGpPropertyValueValues.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell;
            gridPropHistDataID.ShowButtons = GridShowButtons.Hide;
            gridPropHistDataID.DataSource = _bellatorHistdata;
            gridPropHistDataID.ValueMember = "HistTagUID";
            gridPropHistDataID.DisplayMember = "HistTag";
            
            // Removing before adding keeps exactly one subscription, however many times BindGridGP
            // runs.
            gridGP.TableControlQueryAllowSortColumn -= new GridQueryAllowSortColumnEventHandler(gridGP_TableControlQueryAllowSortColumn);
            gridGP.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridGP_TableControlQueryAllowSortColumn);
           this.gridGP.QueryCellStyleInfo -= new GridTableCellStyleInfoEventHandler(gridGP_QueryCellStyleInfo);
           this.gridGP.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridGP_QueryCellStyleInfo);

           // The descriptor is created anew on each bind, so this attaches one handler per
           // descriptor instance.
           reltnDescGpPropertyValueValues.ChildTableDescriptor.RecordDeleting += new RecordEventHandler(ChildTableDescriptor_RecordDeleting);

            this.gridGP.ResumeLayout(true);
            this.gridGP.EndUpdate(false);
        }
        #endregion
        #endregion

        /// <summary>
        /// Rebinds the grid for the chosen node: a property-type node filters everything by that
        /// type, while the root node shows components by a null ID. Grid layout settings are saved
        /// before the rebind and reapplied after it.
        /// </summary>
        private void trvGroupType_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
         try
         {
            // Selections made from code arrive with Unknown, so they neither rebind nor save
            // settings.
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            // The progress window opens only for mouse or keyboard selections; the finally block
            // closes it under the same test.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                BELLATORWaitWindowUtility.ShowPogressIndicator(e.Node.Text);
            this.Cursor = Cursors.WaitCursor;
            // Stores the current layout before the grid is rebuilt, so ApplyGridSettings can
            // restore it afterwards.
            ApplicationPersistanceUtil.SaveGridSettings(gridGP, this, this.Tag);
            // The previously selected node goes back to black and the new one turns blue.
            if(prevSelNode!= null)
                prevSelNode.ForeColor = Color.Black;
            e.Node.ForeColor = Color.Blue;
            prevSelNode = e.Node;
            
            BELLATORPropertyType prptyType=null;

                // Both grouped collections are recreated on every selection. Save therefore takes
                // its changes from the model's collections, which keep those made under an earlier
                // node.
                _siteCompGroupedProperties = new BELLATORSiteComponentGroupProperties();
                _siteGroupPropertyQualifierValues = new BELLATORSiteGroupPropertyQualifierValues();

                // The root node has no Tag, so it takes the else branch. Property type nodes carry
                // an BELLATORPropertyType. Qualifier nodes carry an BELLATORLookUpQualifier, match no case,
                // and rebind with the component and property collections left by the previous
                // selection.
                if (trvGroupType.SelectedNode.Tag != null)
                {
                    // The match is on the full type name string, so a renamed or moved
                    // BELLATORPropertyType class would never match this case.
                    switch (trvGroupType.SelectedNode.Tag.GetType().ToString())
                    {
                        case "Valnoria.LightRidge.BusinessObjects.BELLATORPropertyType":
                            // Only a property-type node sets prptyType; for any other Tag it stays
                            // null.
                            prptyType = trvGroupType.SelectedNode.Tag as BELLATORPropertyType;
                            break;
                    }

                if (prptyType != null)
                {
                    // Filters the model's full collections by the type ID; the form's fields then
                    // reference the filtered results.
                    _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(prptyType.ID);
                    _siteCompProperties = BELLATORModel.SiteComponentPropertiesObj.FilterPropertiesByPropertyType(prptyType.ID);

                    // Gathers each filtered property's grouped properties, and for each one every
                    // model qualifier value with that GroupPropertyID. For example, two properties
                    // with three and one grouped properties give four GroupedProperties rows, and
                    // their values are gathered in the same pass.
                    foreach (BELLATORSiteComponentProperty bellatorSitePtyObj in _siteCompProperties)
                    {
                        BELLATORSiteComponentGroupProperties _bellatorSiteCompGrpTempObj = bellatorSitePtyObj.GroupPpties;                        
                        foreach (BELLATORSiteComponentGroupProperty bellatorSitePtyGrpObj in _bellatorSiteCompGrpTempObj)
                        {                            
                            _siteCompGroupedProperties.Add(bellatorSitePtyGrpObj);
                                List<IPropertyValue> bellatorGrpQalues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromGroupPropID(bellatorSitePtyGrpObj.GroupPropertyID);
                                // A grouped property with no values returns null here and adds
                                // nothing to the values collection.
                                if (bellatorGrpQalues != null)
                                {
                                    foreach (BELLATORSiteGroupPropertyQualifierValue bellatorRow in bellatorGrpQalues)
                                    {
                                        _siteGroupPropertyQualifierValues.Add(bellatorRow);
                                    }
                                }
                        }
                    }
                }
                // Runs for every node with a Tag, so a qualifier node rebinds with the component
                // and property collections of the last type selection.
                BindGridGP();
                }
                else
                {
                    // The grouped collections were just emptied, so the two deepest levels have no
                    // rows when the root is shown.
                    _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByID(null);
                    BindGridGP();
                }
                // Reapplies the layout saved above to the rebuilt grid.
                ApplicationPersistanceUtil.ApplyGridSettings(gridGP, this, this.Tag);
                    this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any failure during the rebind is logged with its full text and not rethrown.
                Logger.LogMessage(typeof(GroupedPlantDataArrays), "AfterSelect : " + ex, Logger.Level.Exception);
            }
            finally
            {
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                    BELLATORWaitWindowUtility.EndProgressIndicator();    
            }
        }
        /// <summary>
        /// Runs for every cell the grid paints, but only header cells get work. The tooltip key is
        /// built from the header text: a header reading "Name" looks up "SID_Name_DESC".
        /// </summary>
        void gridGP_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            try
            {
                if (e.TableCellIdentity.TableCellType == GridTableCellType.Header || e.TableCellIdentity.TableCellType == GridTableCellType.DetailsViewHeader)
                {
                    string toolTipText = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
                    e.Style.CellTipText = toolTipText;
                }
            }
            catch (Exception ex)
            {
                // Errors while building a tooltip are shown in a message box rather than logged.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// When a record is entered in a nested table, the top table has no current record. The
        /// handler then finds the innermost nested table and, for a GroupPropertyValues record,
        /// copies that record's IDs into the static formula store.
        /// </summary>
        private void gridGP_CurrentRecordContextChange(object sender, CurrentRecordContextChangeEventArgs e)
        {
            if (e.Action == CurrentRecordAction.EnteredRecord)
            {
                // A null current record at the top level means the focus is inside a nested table,
                // not in a component row.
                if (gridGP.TableControl.Table.CurrentRecord == null)
                {
                    Element el = gridGP.TableControl.Table.CurrentElement;
                    GridNestedTable childNestedTable = el as GridNestedTable;
                    GridNestedTable nestedTab = childNestedTable;
                    GridTableDescriptor parentGridTableDesc = null;
                    GridTableModel parentgridTableModel = new GridTableModel();
                    // Walks down while the current element of each level is another nested table;
                    // childNestedTable is left holding the deepest one.
                    while (nestedTab != null && nestedTab.ChildTable != null)
                    {
                        childNestedTable = nestedTab;
                        nestedTab = childNestedTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                        parentGridTableDesc = childNestedTable.ParentTable.ParentTableDescriptor;
                    }
                    string typeID = childNestedTable.ParentRecord.GetValue("Type") == null ? "" : childNestedTable.ParentRecord.GetValue("Type").ToString();
                    GridChildTable childTable = childNestedTable.ChildTable;

                    // Only the values table feeds the formula store; entering records at the other
                    // levels leaves it unchanged.
                    if (childTable.Name.Equals("GroupPropertyValues"))
                    {
                        // Caption rows carry no record data, so they are skipped.
                        if (e.Record.IsCaption()) return;
                        // Each field read from the record becomes an empty string when null, so
                        // the store never receives null for these IDs.
                        string sModeID = (e.Record.GetRecord().GetValue("ModeID") == null ? "" : e.Record.GetRecord().GetValue("ModeID").ToString());
                        BELLATORFormulaDataStore.ModeID = sModeID;
                        BELLATORFormulaDataStore.SourceObjectID = e.Record.GetRecord().GetValue("SiteGroupPropertyQualifierValueID") == null ? "" : e.Record.GetRecord().GetValue("SiteGroupPropertyQualifierValueID").ToString();
                        BELLATORFormulaDataStore.SourcePropertyID = e.Record.GetRecord().GetValue("GroupPropertyID") == null ? "" : e.Record.GetRecord().GetValue("GroupPropertyID").ToString();
                        BELLATORFormulaDataStore.SourceLookupPropertyID = e.Record.GetRecord().GetValue("LookUpPropertiesID") == null ? "" : e.Record.GetRecord().GetValue("LookUpPropertiesID").ToString();
                        BELLATORFormulaDataStore.SourceLookupQualifierID = e.Record.GetRecord().GetValue("LookUpQualifierID") == null ? "" : e.Record.GetRecord().GetValue("LookUpQualifierID").ToString();
                        BELLATORFormulaDataStore.ShowGroupedAttributes = true;
                        BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
                    }
                }
            }
        }

        #region ILRRUIContainer Members

        /// <summary>
        /// Reloads property types and qualifiers from the database, rebuilds the tree and selects
        /// its root.
        /// </summary>
        public void Refresh()
        {
            InitDataSource();
            BindGridGPType();
            trvGroupType.SelectedNode = trvGroupType.Nodes[0];
        }

        /// <summary>
        /// Commits components, then properties, then grouped properties, then qualifier values,
        /// each taken from the model's shared collections. The form's filtered copies are
        /// reassigned only in AfterSelect.
        /// </summary>
        public void Save()
        {

            bool actionFound = false;
            // Each of the model's collections commits only its own pending changes, including those
            // made under an earlier node. A commit error shows a message but still counts as an
            // action, so the refresh below still runs.
            if (BELLATORModel.SiteComponentsObj.GetChanges().Count > 0)
            {
                // GetChanges is called a second time to get the collection to commit; the first
                // call only tested its count.
                BELLATORSiteComponents toSaveSiteComponents = BELLATORModel.SiteComponentsObj.GetChanges();
                _bellatorApp.DBManagerObj.CommitCollection(toSaveSiteComponents);
                if (toSaveSiteComponents.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                actionFound = true;
            }
            
            if (BELLATORModel.SiteComponentPropertiesObj.GetChanges().Count > 0)
            {
                BELLATORSiteComponentProperties _toSaveSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetChanges();
                _bellatorApp.DBManagerObj.CommitCollection(_toSaveSiteCompProp);
                if (_toSaveSiteCompProp.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                actionFound = true;
            }
            if (BELLATORModel.SiteComponentGroupPropertiesObj.GetChanges().Count > 0)
            {
                BELLATORSiteComponentGroupProperties _toSaveGroupedProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetChanges();
                _bellatorApp.DBManagerObj.CommitCollection(_toSaveGroupedProp);
                if (_toSaveGroupedProp.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                actionFound = true;
            }

            if (BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges().Count > 0)
            {
// Setting Derivations
                BELLATORSiteGroupPropertyQualifierValues _toSaveGrpQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
                // Derivations and new formulas must be set before the commit, so they are saved in
                // the same call.
                setDerivations(_toSaveGrpQualifierValues);
                _bellatorApp.DBManagerObj.CommitCollection(_toSaveGrpQualifierValues);
                if (_toSaveGrpQualifierValues.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                actionFound = true;
            }

            // Shows the no-data message only when all four collections had no changes.
            if (!actionFound)
            {
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
            else
            {
                // After any commit all four model collections are refreshed, whichever of them
                // were saved.
                BELLATORModel.SiteComponentsObj.RefreshCollection();
                BELLATORModel.SiteComponentPropertiesObj.RefreshCollection();
                BELLATORModel.SiteComponentGroupPropertiesObj.RefreshCollection();
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
                BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
            }

        }

        /// <summary>
        /// Acts only on values whose formula is in the Add state. Each such formula is added to the
        /// model's FormulasObj, and Derivation becomes "5" in two cases: ModeID "1" with a null or
        /// empty HistTagID, or any other ModeID with Direction "1". For example, ModeID "1" with
        /// HistTagID "" gets "5", while ModeID "2" with Direction "2" keeps its current Derivation.
        /// </summary>
        private void setDerivations(BELLATORSiteGroupPropertyQualifierValues toSaveQualifierValues)
        {
      // Need to save formula before adding the derivation values.
            foreach (BELLATORSiteGroupPropertyQualifierValue bellatorSitegrpqlfrobj in toSaveQualifierValues)
            {
                if (bellatorSitegrpqlfrobj.FormulaObj != null)
                {
                    if (bellatorSitegrpqlfrobj.FormulaObj.ObjectState == Valnoria.Globals.Enums.DBOperation.Add)
                    {
                        BELLATORModel.FormulasObj.Add(bellatorSitegrpqlfrobj.FormulaObj);
                        // Based on the Mode ID the Derivation may be set to 
                        // 5 - No Data, 
                        if (bellatorSitegrpqlfrobj.ModeID == "1")
                        {
                            if(bellatorSitegrpqlfrobj.HistTagID==null || bellatorSitegrpqlfrobj.HistTagID == "")
                            {
                                bellatorSitegrpqlfrobj.Derivation = "5";
                            }
                        }
                        else
                        {
                            if (bellatorSitegrpqlfrobj.Direction == "1")// Write only Formula
                            {
                                bellatorSitegrpqlfrobj.Derivation = "5";
                            }
                        }
                    }
                }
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
        /// Prints only when the grid's current cell is active; false sends the grid straight to the
        /// printer, while PrintPreview passes true.
        /// </summary>
        public void Print()
        {
            if (gridGP.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGPPrint = new GridGroupingPrint();
                gridGPPrint.PrintData(this.gridGP, false);
            }
        }

        public void Delete()
        {
        }

        public void ArrangeColumns()
        {
        }

        /// <summary>
        /// Clears filters through the shared grid helper.
        /// </summary>
        public void ClearFilter()
        {
            SyncGridUtilities.ClearFilter(this.gridGP);
        }

        public void InsertNewRows()
        {
        }

        public void ImportToExcel()
        {
        }

        /// <summary>
        /// Opens the export dialog only when the grid's current cell is active; otherwise a
        /// localized error message is shown.
        /// </summary>
        public void Export()
        {
            if (gridGP.TableControl.CurrentCell.IsActive)
            {
                ExportToExcel export = new ExportToExcel(gridGP);
                export.ShowDialog(this);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this, BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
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
        /// Each Supports* method returns a constant. The ones that return true belong to the
        /// commands whose methods here have bodies: Export, Save, Refresh, Print, ClearFilter,
        /// ClearSort, PageSetup and Undo.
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


        #endregion


        #region ILRRUIContainer Members


        public void LeftColMovement()
        {
        }

        public void RightColMovement()
        {
        }

        #endregion

        #region ILRRUIContainer Members

        /// <summary>
        /// Clears sorting through the shared grid helper.
        /// </summary>
        public void ClearSort()
        {
            SyncGridUtilities.ClearSort(this.gridGP);
        }

        public bool SupportsClearSort()
        {
            return true;
        }

        #endregion

        #region ILRRUIContainer Members

        public void CopyUOMTypes()
        {
            
        }

        public bool SupportsCopyUOMTypes()
        {
            return false;
        }

  
        #endregion

        #region ILRRUIContainer Members

        /// <summary>
        /// Same active-cell test as Print, but passes true to show a preview.
        /// </summary>
        public void PrintPreview()
        {
            if (gridGP.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridGPPrint = new GridGroupingPrint();
                gridGPPrint.PrintData(this.gridGP,true);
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
            // Opens page setup on a new print helper, with no grid attached.
            GridGroupingPrint gridGPPrint = new GridGroupingPrint();
            gridGPPrint.PageSetUp();
        }

        public void Undo()
        {
            // Rolls back the grid's pending edits, then reloads types, qualifiers and the tree
            // through Refresh.
            SyncGridUtilities.RollBackChanges(this.gridGP);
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
        #region Event Handlers
        /// <summary>
        /// BELLATORFormulaDataStore is shared by all screens through static members. Each time this form
        /// is activated it reinstalls its own data source and mode, so formula editing uses this
        /// screen's collections.
        /// </summary>
        private void GroupedPlantDataArrays_Activated(object sender, EventArgs e)
        {
            // Each activation reinstalls this form's hashtable and collection name in the shared
            // static store.
            BELLATORFormulaDataStore.DataSource = _bellatorFormulaGroupedProperties;
            BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
            BELLATORFormulaDataStore.ModeFlag = true;
            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
            // The lookup IDs are reset to null; they are filled again only when a
            // GroupPropertyValues record is entered.
            BELLATORFormulaDataStore.SourceLookupPropertyID = null;
            BELLATORFormulaDataStore.SourceLookupQualifierID = null;
        }
        /// <summary>
        /// Records a Delete key press and still passes the key on, so the grid processes it
        /// normally.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
{
            if (keyData == (Keys.Delete))
            {
          _isDeletePress = true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void gridGP_RecordDeleting(object sender, RecordEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// In the values table, a row whose Direction is null, empty or "2" has every keystroke
        /// marked handled, so typing does not reach the cell. Any other Direction, for example "1",
        /// lets keys through.
        /// </summary>
        private void gridGP_TableControlCurrentCellKeyPress(object sender, GridTableControlKeyPressEventArgs e)
        {
            if (e.TableControl.TableDescriptor.Name == "GroupPropertyValues")
            {
                Record rc = e.TableControl.Table.CurrentRecord;
                // A null current record, or data of another type, leaves the keystroke untouched.
                BELLATORSiteGroupPropertyQualifierValue siteGrpQlfrObj = rc == null ? null : ((Element)rc).GetData() as BELLATORSiteGroupPropertyQualifierValue;
                if (siteGrpQlfrObj != null)
                {
                    if (siteGrpQlfrObj.Direction == null || siteGrpQlfrObj.Direction == "" || siteGrpQlfrObj.Direction == "2")
                        e.Inner.Handled = true;
                    else
                        e.Inner.Handled = false;

                }
            }
        }
        /// <summary>
        /// Cancels every record deletion attempted in the GroupPropertyValues table.
        /// </summary>
        private void ChildTableDescriptor_RecordDeleting(object sender, RecordEventArgs e)
        {
            ((CancelEventArgs)e).Cancel = true;
        }

        /// <summary>
        /// Column sorting is turned off only in the values table; the other levels keep the grid's
        /// default.
        /// </summary>
        private void gridGP_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
        {
            if (e.TableControl.TableDescriptor.Name == "GroupPropertyValues")
            {
                e.AllowSort = false;
            }
    
        }



        #region ILRRUIContainer Members


        /// <summary>
        /// Always asks the host to run its dirty-data check.
        /// </summary>
        public bool PerformDirtyChk
        {
            get { return true; }
        }
        #endregion
    }
}
