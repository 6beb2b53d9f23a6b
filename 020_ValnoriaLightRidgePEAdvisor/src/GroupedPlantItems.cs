using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Resources;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Globals.Enums;
using Syncfusion.XlsIO;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Grid grouping based Plant Item entry form
	/// Displays plant item and properties in grid grouping
	/// Grid grouping also allows arranging the plant items entered when printed
	/// </summary>
	public class GroupedPlantItems : System.Windows.Forms.Form, ILRRUIContainer
	{
		#region Member variables

		/// <summary>
		/// Called for adding/removing Tab Pages in application UI
		/// </summary>
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;

		/// <summary>
		/// Application object
		/// </summary>
		private BELLATORApp _bellatorApp;

		/// <summary>
		/// Property Types
		/// </summary>
		BELLATORPropertyTypes _bellatorPropertyTypes;

		/// <summary>
		/// LookUp Qualifiers for different property type like oil gravity
		/// </summary>
		BELLATORLookUpQualifiers _bellatorLookUpQualifiers;

		/// <summary>
		/// Histrorical Tags collection
		/// </summary>
		BELLATORHistDatas _bellatorHistdata;

		/// <summary>
		/// Unit of Measures
		/// </summary>
		LRRUOMs _bellatorUOMs;

		BELLATORSiteComponents _siteComponents = null;
		BELLATORSiteComponentProperties _siteCompProperties = null;
		BELLATORSiteComponentGroupProperties _siteCompGroupedProperties = null;
        string _sSelectedQualifierID;
		BELLATORSiteGroupPropertyQualifierValues _siteGroupPropertyQualifierValues = null;
		Hashtable _bellatorFormulaGroupedProperties = new Hashtable();

		/// <summary>
		/// Holds aggregates values
		/// </summary>
		BELLATORAggregates _bellatorAggregates;

        private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();

        private System.Windows.Forms.TreeView trvGroupType;
		private System.Windows.Forms.Splitter splitter1;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGP;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        bool editFlag = true;
        #endregion

		#region Initialization
		/// <summary>
		/// Constructor
		/// </summary>
		public GroupedPlantItems()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridGP);

			InitDataSource();


			_gridExcelFormatter.WireGrid(gridGP);

			BindGridGPType(); 
		}

		private bool initializing = false;

		/// <summary>
		/// Supporting data structures gets initialized here.
		/// </summary>
		private void InitDataSource()
		{

			// The old collections are emptied before new instances replace them, so other holders
			// of the old references see them empty.
			if( _bellatorPropertyTypes != null ) _bellatorPropertyTypes.Clear();
			if( _bellatorLookUpQualifiers != null ) _bellatorLookUpQualifiers.Clear();
			_bellatorPropertyTypes = new BELLATORPropertyTypes();
			// Property types with ID 0, 1 or 2 are excluded, as are data-array types. Those types
			// never get a tree node.
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorPropertyTypes, " WHERE ID NOT IN ('0','1','2') and IsDataArray=false ", false);
			_bellatorLookUpQualifiers=new BELLATORLookUpQualifiers();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLookUpQualifiers, false);
			
			_siteComponents = BELLATORModel.SiteComponentsObj;
			_siteCompProperties = BELLATORModel.SiteComponentPropertiesObj;			
			_siteCompGroupedProperties = BELLATORModel.SiteComponentGroupPropertiesObj;
			_siteGroupPropertyQualifierValues = BELLATORModel.SiteGroupPropertyQualifierValuesObj;
			_bellatorHistdata = BELLATORModel.HistDatas;
			_bellatorUOMs = BELLATORModel.ChildModel.UOMs;
            _bellatorAggregates = BELLATORModel.AggregatesObj;
            // This is the default qualifier, used for the value table caption until a qualifier
            // node is selected. It must resolve to an existing qualifier, or the caption in
            // BindGridGP throws.
            _sSelectedQualifierID = "6";

            BELLATORMasterComponents model = BELLATORModel.Model;
            // Keys 0 to 7 form a positional layout read through BELLATORFormulaDataStore.DataSource.
            // Reordering or renumbering the keys changes what each slot holds.
            _bellatorFormulaGroupedProperties.Clear();
            _bellatorFormulaGroupedProperties.Add(0, model);
			_bellatorFormulaGroupedProperties.Add(1, "MasterComponents");
			_bellatorFormulaGroupedProperties.Add(2, "SiteComponentsObj");
			_bellatorFormulaGroupedProperties.Add(3, "Properties");
			_bellatorFormulaGroupedProperties.Add(4, "GroupPpties");
			_bellatorFormulaGroupedProperties.Add(5, "GroupPptiesQualifierValues");
			_bellatorFormulaGroupedProperties.Add(6, _bellatorLookUpQualifiers);
			_bellatorFormulaGroupedProperties.Add(7, _bellatorAggregates);

			// The same settings are reapplied in GroupedPlantItems_Activated, because the data
			// store is shared and another form may have changed it.
			BELLATORFormulaDataStore.DataSource=_bellatorFormulaGroupedProperties;
			BELLATORFormulaDataStore.SourceCollectionName=typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
            BELLATORFormulaDataStore.ModeFlag = true;
            BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
		
            // This sort must run after the collection is taken from the model and before any grid
            // binding.
            _siteGroupPropertyQualifierValues.SortColumn="ModeID";// the grid sorts by group, so the group properties are sorted to be initialised properly
            _siteGroupPropertyQualifierValues.Sort();
		}

		/// <summary>
		/// Builds the tree of property types and their qualifiers
		/// </summary>
		private void BindGridGPType()
		{
			// Sorted must be set before the nodes are added. The custom sorter assigned after
			// ResumeLayout then re-sorts all nodes by text.
			trvGroupType.Sorted = true;
			trvGroupType.Nodes.Clear();
			trvGroupType.SuspendLayout();

			TreeNode rootNode = new TreeNode();
			rootNode.Text = "Group Attributes Type";
			rootNode.Expand();
			rootNode = CreateChildForNode(rootNode);
			trvGroupType.Nodes.Add(rootNode);

			// Setting SelectedNode from code raises AfterSelect with an Unknown action, which the
			// handler ignores. The grid is therefore not bound until the user selects a node.
			if (trvGroupType.Nodes.Count > 0)
				trvGroupType.SelectedNode = trvGroupType.Nodes[0];

			trvGroupType.ResumeLayout(true);
			trvGroupType.TreeViewNodeSorter = new NodeTextSorter();
			trvGroupType.Sort();
		}

		TreeNode CreateChildForNode(TreeNode oNode)
		{
			foreach(BELLATORPropertyType propType in _bellatorPropertyTypes)
			{
				TreeNode node = new TreeNode();
				node.Tag = propType;						
				node.Text = propType.PropertyType;
				
				// for each property we have Qualifiers
				node = CreateQualifiersChildForNode(node, propType.ID);
				
				oNode.Nodes.Add(node);
			}
			return oNode;
		}

		TreeNode CreateQualifiersChildForNode(TreeNode oNode, string sPropTypeID)
		{
			// This local shadows the field and holds only the qualifiers of one property type.
			BELLATORLookUpQualifiers _bellatorLookUpQualifiers=this._bellatorLookUpQualifiers.getLookUpQualifiersForPropType(sPropTypeID);
			foreach(BELLATORLookUpQualifier lkupqualif in _bellatorLookUpQualifiers)
			{
				TreeNode node = new TreeNode();
				node.Tag = lkupqualif;
				BELLATORQualifier qualifier=BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(lkupqualif.QualifierID);

                // A qualifier that cannot be found in the model gets no node.
                if (qualifier != null)
                {
                    node.Text = ((qualifier.Name) == null ? "" : qualifier.Name.ToString(SymConverter.Culture));
                    oNode.Nodes.Add(node);
                }

			}
			return oNode;
		}
		#endregion

		#region Grid Handling

		/// <summary>
		/// Grid binding for Site Components for grouped plant item entry.
		/// Child tables are grid properties and grid group properties
		/// Qualifier value child table is embedded into gropup properties
		/// </summary>
		private void BindGridGP()
		{
			this.gridGP.SuspendLayout();
			this.gridGP.TableDescriptor.RecordFilters.Clear();
            this.gridGP.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			
			// hash table to cache the lookup collections of foreign keys

			this.gridGP.TableDescriptor.Relations.Clear();
			this.gridGP.Engine.SourceListSet.Clear();
			
			Dictionary<string, SymForeignKeyFieldAttribute> foreignKeyFields;
			Dictionary<string, SymChildDataAttribute> childKeyFields;
			BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponents.ItemType, out foreignKeyFields, out childKeyFields);

			Hashtable lookUpCollectionObj=new Hashtable();
			// Each foreign key column gets its lookup collection loaded from the database on every
			// bind. An empty dictionary simply means no lookup lists.
			foreach(string colname in foreignKeyFields.Keys)
			{
				SymForeignKeyFieldAttribute attrib=foreignKeyFields[colname];
				object fieldkeyCollection=Activator.CreateInstance(attrib.CollectionType);
				_bellatorApp.DBManagerObj.PopulateCollection(fieldkeyCollection,false);
				lookUpCollectionObj.Add(colname,fieldkeyCollection);
			}

            SyncGridUtilities.InitializeGridColumns(gridGP, _siteComponents.ItemType, null, lookUpCollectionObj);

			
			this.gridGP.DataSource = _siteComponents;
			// The name "ParentTable" and the child names "Properties", "GroupedProperties" and
			// "GroupPropertyValues" must match the ChildTableName values below. The key press,
			// sort and navigation handlers also compare against those names.
			this.gridGP.Engine.SourceListSet.Add("ParentTable",_siteComponents);


			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
		
			this.gridGP.TableDescriptor.AllowRemove = false;
			this.gridGP.TableDescriptor.AllowNew = false;
			this.gridGP.TableDescriptor.AllowEdit = true;
	
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("PlantUnit_Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;				
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("MasterComponentType_ComponentName")].Appearance.AnyRecordFieldCell.ReadOnly = true;	
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;	
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("EquipmentTag")].Appearance.AnyRecordFieldCell.ReadOnly = true;				
			gridGP.TableDescriptor.Columns[gridGP.TableDescriptor.Columns.IndexOf("EffectivePlantTime")].Appearance.AnyRecordFieldCell.ReadOnly = true;	
	

			// begin defining child tables here
		
			GridRelationDescriptor relGridPDescriptor = new GridRelationDescriptor("Properties");
			relGridPDescriptor.ChildTableName="Properties";
			// A plant item's SiteComponentID links to ComponentID in its properties. Properties
			// then link to grouped properties through their ID and SiteComponentPropID, and
			// grouped properties link to values through GroupPropertyID.
			relGridPDescriptor.RelationKeys.Add("SiteComponentID","ComponentID");
			relGridPDescriptor.RelationKind=RelationKind.RelatedMasterDetails;
			relGridPDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.DarkGoldenrod;
			relGridPDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
            relGridPDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridGP.ShowRelationFields = ShowRelationFields.Hide;
			relGridPDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor= Color.LightYellow;
			this.gridGP.TableDescriptor.Relations.Add(relGridPDescriptor);
			
			this.gridGP.Engine.SourceListSet.Add("Properties",_siteCompProperties);

            SyncGridUtilities.InitializeGridColumns(gridGP, relGridPDescriptor.ChildTableDescriptor, _siteCompProperties.ItemType, null);
			relGridPDescriptor.ChildTableDescriptor.Columns["UOM"].AllowFilter=false;
			relGridPDescriptor.ChildTableDescriptor.Columns["HistTagID"].AllowFilter=false;

            relGridPDescriptor.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType = "GridListControl"; 

			GridTableCellStyleInfo uomStyle = relGridPDescriptor.ChildTableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;
			uomStyle.ShowButtons = GridShowButtons.Hide;
			uomStyle.ExclusiveChoiceList = false;

			// remove HistTagID
			relGridPDescriptor.ChildTableDescriptor.Columns.Remove("HistTagID");
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;


			relGridPDescriptor.ChildTableDescriptor.AllowRemove = false;
			relGridPDescriptor.ChildTableDescriptor.AllowNew = false;
			relGridPDescriptor.ChildTableDescriptor.AllowEdit = true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOMTypeID_Name")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("UOM")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("Type_PropertyType")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("IsTracked")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("IsTrended")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("EffectivePlantTime")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridPDescriptor.ChildTableDescriptor.Columns[relGridPDescriptor.ChildTableDescriptor.Columns.IndexOf("Name")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			
			GridRelationDescriptor relGridGPDescriptor = new GridRelationDescriptor("GroupedProperties");
			relGridGPDescriptor.ChildTableName="GroupedProperties";
			relGridGPDescriptor.RelationKeys.Add("ID","SiteComponentPropID");
			relGridGPDescriptor.RelationKind=RelationKind.RelatedMasterDetails;
			relGridGPDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.Red;
			relGridGPDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			relGridGPDescriptor.ChildTableDescriptor.AllowEdit=true;
			relGridGPDescriptor.ChildTableDescriptor.AllowRemove=false;
			relGridGPDescriptor.ChildTableDescriptor.AllowNew=false;
            relGridGPDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_GRP_PROPERTIES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			relGridGPDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor=Color.LightYellow;
			relGridPDescriptor.ChildTableDescriptor.Relations.Add(relGridGPDescriptor);
			
			relGridPDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("GroupedProperties",_siteCompGroupedProperties);
            SyncGridUtilities.InitializeGridColumns(gridGP, relGridGPDescriptor.ChildTableDescriptor, _siteCompGroupedProperties.ItemType, null);
			relGridGPDescriptor.ChildTableDescriptor.Columns[relGridGPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridGPDescriptor.ChildTableDescriptor.Columns[relGridGPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

			// remove HistTagID
			relGridGPDescriptor.ChildTableDescriptor.Columns.Remove("HistTagID");
			
			relGridGPDescriptor.ChildTableDescriptor.Columns[relGridGPDescriptor.ChildTableDescriptor.Columns.IndexOf("AttributeName")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			relGridGPDescriptor.ChildTableDescriptor.Columns[relGridGPDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID")].Appearance.AnyRecordFieldCell.ReadOnly=true;
			
			GridRelationDescriptor relGridGPQualifierDescriptor = new GridRelationDescriptor("GroupPropertyValues");
			relGridGPQualifierDescriptor.ChildTableName="GroupPropertyValues";
			relGridGPQualifierDescriptor.RelationKeys.Add("GroupPropertyID","GroupPropertyID");
			relGridGPQualifierDescriptor.RelationKind=RelationKind.RelatedMasterDetails;
			relGridGPQualifierDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.OrangeRed;
			relGridGPQualifierDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			relGridGPQualifierDescriptor.ChildTableDescriptor.AllowEdit=true;
			relGridGPQualifierDescriptor.ChildTableDescriptor.AllowRemove=true;
			relGridGPQualifierDescriptor.ChildTableDescriptor.AllowNew=false;
            // Name is dereferenced without a null check, so an unknown _sSelectedQualifierID
            // throws here.
            relGridGPQualifierDescriptor.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_VALUES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS") + " For Qualifier - " + "" + BELLATORModel.Qualifiers.getQualifierObjectForQualifierID(_sSelectedQualifierID).Name.ToString(SymConverter.Culture);
			relGridGPQualifierDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor=Color.LightYellow;
			relGridGPDescriptor.ChildTableDescriptor.Relations.Add(relGridGPQualifierDescriptor);
			
			relGridGPDescriptor.ChildTableDescriptor.Engine.SourceListSet.Add("GroupPropertyValues",_siteGroupPropertyQualifierValues);
            SyncGridUtilities.InitializeGridColumns(gridGP, relGridGPQualifierDescriptor.ChildTableDescriptor, _siteGroupPropertyQualifierValues.ItemType, null);

            // Column 0 is addressed by position, so it depends on the column order that
            // InitializeGridColumns produces.
            relGridGPQualifierDescriptor.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;


			// Show a comboBox for Unit of measures
			GridTableCellStyleInfo ChoiceStyle = relGridGPQualifierDescriptor.ChildTableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell;
			ChoiceStyle.CellType = "ComboBox";
			ChoiceStyle.DataSource = _bellatorUOMs;
			ChoiceStyle.DisplayMember = "Name";		
			ChoiceStyle.ValueMember = "ID";
			ChoiceStyle.ShowButtons = GridShowButtons.Hide;
			ChoiceStyle.ExclusiveChoiceList=false;


			this.gridGP.NestedTableGroupOptions.ShowFilterBar = true;

			relGridGPQualifierDescriptor.ChildTableDescriptor.Columns[relGridGPQualifierDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID_ModeName")].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
			relGridGPQualifierDescriptor.ChildTableDescriptor.Columns[relGridGPQualifierDescriptor.ChildTableDescriptor.Columns.IndexOf("ModeID_ModeName")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            
			relGridGPQualifierDescriptor.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType = "GridListControl"; 
			GridTableCellStyleInfo histChoiceStyle = relGridGPQualifierDescriptor.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell;									
			histChoiceStyle.ShowButtons = GridShowButtons.Hide;
			histChoiceStyle.DataSource=_bellatorHistdata;
			histChoiceStyle.ValueMember = "HistTagUID";
			histChoiceStyle.DisplayMember = "HistTag";

			#region Events
			// These handlers are attached on every bind. The grid-level handlers are detached
			// first so that repeated tree selections keep a single subscription.
			relGridGPQualifierDescriptor.ChildTableDescriptor.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(ChildTableDescriptor_RecordDeleting);
			this.gridGP.RecordExpanding -= new Syncfusion.Grouping.RecordEventHandler(gridGP_RecordExpanding);
			this.gridGP.QueryCellStyleInfo -= new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridGP_QueryCellStyleInfo);
			this.gridGP.TableControlQueryAllowSortColumn -= new GridQueryAllowSortColumnEventHandler(gridGP_TableControlQueryAllowSortColumn);
			this.gridGP.RecordExpanding += new Syncfusion.Grouping.RecordEventHandler(gridGP_RecordExpanding);
			this.gridGP.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridGP_QueryCellStyleInfo);
			this.gridGP.TableControlQueryAllowSortColumn+=new GridQueryAllowSortColumnEventHandler(gridGP_TableControlQueryAllowSortColumn);
			#endregion

			this.gridGP.ResumeLayout(true);
							
		}


		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.trvGroupType.HideSelection = false;
            this.trvGroupType.ImageIndex = -1;
            this.trvGroupType.Location = new System.Drawing.Point(0, 0);
            this.trvGroupType.Name = "trvGroupType";
            this.trvGroupType.SelectedImageIndex = -1;
            this.trvGroupType.Size = new System.Drawing.Size(216, 557);
            this.trvGroupType.TabIndex = 0;
            this.trvGroupType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvGroupType_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(216, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 557);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // gridGP
            // 
            this.gridGP.BackColor = System.Drawing.SystemColors.Window;
            this.gridGP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGP.Location = new System.Drawing.Point(219, 0);
            this.gridGP.Name = "gridGP";
            this.gridGP.Size = new System.Drawing.Size(509, 557);
            this.gridGP.TabIndex = 2;
            this.gridGP.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.None | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Alpha)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Numeric)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlock)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.TableDefault)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaTyping)
                        | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Unit)));
            this.gridGP.Text = "gridGroupingControl1";
            this.gridGP.VersionInfo = "3.301.0.0";
            this.gridGP.TableControlCurrentCellKeyPress += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventHandler(this.gridGP_TableControlCurrentCellKeyPress);
            this.gridGP.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridGP_RecordDeleting);
            this.gridGP.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridGP_CurrentRecordContextChange);
            // 
            // GroupedPlantItems
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(728, 557);
            this.Controls.Add(this.gridGP);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.trvGroupType);
            this.Name = "GroupedPlantItems";
            this.Tag = "SID_GROUP_PLATITEM";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.GroupedPlantItems_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gridGP)).EndInit();
            this.Load += new System.EventHandler(this.EquipmentEntry_Load);
            this.Closed += new System.EventHandler(this.EquipmentEntry_Closed);
            this.ResumeLayout(false);

        }
		#endregion

		#region ILRRUIContainer Members

		/// <summary>
		/// Called by the framework to reload the entire form
		/// User request for refresh
		/// </summary>
		public void Refresh()
		{
			// The formatter is unwired before the rebuild and wired again afterwards, so that it
			// does not stay attached twice.
			_gridExcelFormatter.UnwireGrid();
			// clear appropriate collections
			InitDataSource();
			BindGridGPType();
			
			_gridExcelFormatter.WireGrid(gridGP);

            // This assumes BindGridGPType always adds the root node, which it does.
            this.trvGroupType.SelectedNode = this.trvGroupType.Nodes[0];
		}

		/// <summary>
		/// Called by the framework to save data on the current page
		/// </summary>
		public void Save()
		{
			// commit site components
			bool bDataModified = false;
			bool bCommitError = false;
			
			// Each collection's pending changes are committed in order from parent to child: plant
			// items, then properties, then grouped properties, then qualifier values. They are taken
			// from the model's collections, because a node selection replaces the grid's collections
			// and would leave out the changes made under an earlier node.
			if(BELLATORModel.SiteComponentsObj.GetChanges().Count > 0)
			{
				BELLATORSiteComponents siteComponentsToDelete=BELLATORModel.SiteComponentsObj.GetChanges();
				_bellatorApp.DBManagerObj.CommitCollection(siteComponentsToDelete);
			    if (siteComponentsToDelete.HasError)
			    {
			        BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
			    }
                bDataModified = true;
			}
			if(BELLATORModel.SiteComponentPropertiesObj.GetChanges().Count > 0)
			{
				BELLATORSiteComponentProperties siteComponentsToDelete=BELLATORModel.SiteComponentPropertiesObj.GetChanges();
				_bellatorApp.DBManagerObj.CommitCollection(siteComponentsToDelete);
                if (siteComponentsToDelete.HasError)
                {
                    BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                bDataModified = true;
			}
			if(BELLATORModel.SiteComponentGroupPropertiesObj.GetChanges().Count > 0)
			{
				BELLATORSiteComponentGroupProperties siteGroupedProperties=BELLATORModel.SiteComponentGroupPropertiesObj.GetChanges();
				
				_bellatorApp.DBManagerObj.CommitCollection(siteGroupedProperties);
				if (siteGroupedProperties.HasError)
				{
					bCommitError = true;
					BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				bDataModified = true;
			}
			if(BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges().Count > 0)
			{
				BELLATORSiteGroupPropertyQualifierValues toSaveQualifierValues=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();  				
                // Derivations must be set before the commit so that they are stored with the
                // values.
                setDerivations(toSaveQualifierValues);
				_bellatorApp.DBManagerObj.CommitCollection(toSaveQualifierValues);

				//Click on site generics require this line of code to be executed seperately.
				if (toSaveQualifierValues.HasError)
				{
					bCommitError = true;
					BELLATORMessagBox.ShowMessage("SID_HASH_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
			    _bellatorApp.SetGroupPropertyValueBinding(toSaveQualifierValues);
				bDataModified = true;
			}
			
			// The collections are reloaded only when something was committed. Commit errors are
			// reported but still count as data modified.
			if( ! bDataModified )
			{
                BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
				return;
			}
			else
			{
				//reload the collection
				BELLATORModel.SiteComponentsObj.RefreshCollection();
				BELLATORModel.SiteComponentPropertiesObj.RefreshCollection();
				BELLATORModel.SiteComponentGroupPropertiesObj.RefreshCollection();
				BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
				
				//prompt user that data's been saved
				if (!bCommitError)
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
		}

		/// <summary>
		/// This method is responsible for saving derivations of qualifier values.
		/// Major conditions include;
		/// Histrorian tag is spot or not
		/// Source property and target properties are same or not
		/// Derivations are dealt with this major conditions.
		/// </summary>
		/// <param name="toSaveQualifierValues"></param>
        private void setDerivations(BELLATORSiteGroupPropertyQualifierValues toSaveQualifierValues)
		{
			foreach(BELLATORSiteGroupPropertyQualifierValue siteGpQualifierValue in toSaveQualifierValues)
			{
				if(siteGpQualifierValue.FormulaObj!=null)
				{		
					// Only qualifier values whose formula is newly added are adjusted. Existing
					// formulas keep their stored derivation.
					if(siteGpQualifierValue.FormulaObj.ObjectState==DBOperation.Add)
					{
						BELLATORModel.FormulasObj.Add((siteGpQualifierValue.FormulaObj));

						//A new property is created and a historian tag is bound
						if(siteGpQualifierValue.ModeID=="1")	//Historical Tag
						{
							if(siteGpQualifierValue.HistTagID == null || siteGpQualifierValue.HistTagID == "")
							{
								siteGpQualifierValue.Derivation="5";//Manual
							}
						}
						//If there is a direction, second qualifier value is stored. Only one set of derivations is stored.
						else
						{
							// For other modes, only Direction "1" is forced to manual. This
							// matches the rule that only the second qualifier value of a direction
							// keeps its derivation.
							if(siteGpQualifierValue.Direction=="1")
							{
                                siteGpQualifierValue.Derivation = "5";//Manual
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copying master attributes is not supported
		/// </summary>
		public void CopyMasterProperties()
		{
		}


		/// <summary>
		/// Paste event handler - not implemented yet
		/// </summary>
		public void Paste()
		{
		}

		/// <summary>
		/// Copy event  handler - not implemented yet
		/// </summary>
		public void Copy()
		{
		}

		/// <summary>
		/// Called by the framework to print page contents
		/// </summary>
		public void Print()
		{			
			// Printing is skipped silently when no cell is active. Export reports an error in the
			// same situation.
			if(this.gridGP.TableControl.CurrentCell.IsActive)
			{
                GridGroupingPrint gp = new GridGroupingPrint();
				gp.PrintData(gridGP, false);
			}
		}

		/// <summary>
		/// called by the framework on clicking delete icon on toolbar
		/// </summary>
		public void Delete()
		{				
        }
		/// <summary>
		/// Arranging colulmns - not implemented yet
		/// </summary>
		public void ArrangeColumns()
		{			
		}

		/// <summary>
		/// called by the framework to clear all filters applied
		/// </summary>
		public void ClearFilter()
		{
			SyncGridUtilities.ClearFilter(gridGP);
		}		
		/// <summary>
		/// Insert new rows - not implemented yet
		/// </summary>
		public void InsertNewRows()
		{
		}

		/// <summary>
		/// Import functionality - not implemented yet
		/// </summary>
		public void ImportToExcel()
		{
		}

		/// <summary>
		/// Export page content to Excel
		/// </summary>
		public void Export()
		{			
			if(this.gridGP.TableControl.CurrentCell.IsActive)
			{
				ExportToExcel frmEE= new ExportToExcel(gridGP);
				frmEE.ShowDialog(this);
			}
			else
			{
				MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
		}

		/// <summary>
		/// Paste handler for selection cells - not implemented yet
		/// </summary>
		public void SelectionPaste()
		{
		}

		/// <summary>
		/// Called by framework to navigate up the hierarchy
		/// </summary>
		public void RightLevel()
		{
			
		}

		/// <summary>
		/// Called by framework to navigate up the hierarchy
		/// </summary>
		public void LeftLevel()
		{
		}

		/// <summary>
		/// CRequest to perform expand all child tables - handled in grid
		/// </summary>
		public void UpLevel()
		{
			
		}

		/// <summary>
		/// Request to perform collapse all the child tables - handled in grid
		/// </summary>
		public void DownLevel()
		{
		}




		/// <summary>
		/// Master copy is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}
		
		/// <summary>
		/// Copy is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsCopy()
		{
			return false;
		}
	
		/// <summary>
		/// Paste is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsPaste()
		{
			return false;
		}

        /// <summary>
        /// Query to support export to excel
        /// </summary>
        /// <returns></returns>
        public bool SupportsExport()
        {
            return true;
        }

		/// <summary>
		/// Save is supported 
		/// </summary>
		/// <returns></returns>
		public bool SupportsSave()
		{
			return true;
		}

		/// <summary>
		/// Refersh is supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsRefresh()
		{
			return true;
		}

		/// <summary>
		/// Delete is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsDelete()
		{
			return false;
		}

		/// <summary>
		/// Print supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsPrint()
		{
			return true;
		}

		/// <summary>
		/// Arranging columns is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		/// <summary>
		/// Clear filters supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearFilter()
		{
			return true;
		}

		/// <summary>
		/// Insert rows is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsInsertNewRows()
		{
			return false;
		}
	
		/// <summary>
		/// Import to excel is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsImportToExcel()
		{
			return false;
		}

		/// <summary>
		/// Paste of cell selections is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsSelectionPaste()
		{
			return false;
		}

		/// <summary>
		/// Level navigation is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsLevel()
		{
			return false;
		}
		
		
		/// <summary>
		/// Name of the TaBBED control that owns this UI - used for Tabbed user controls
		/// </summary>
		public System.Windows.Forms.TabControl ParentTabControl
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

		/// <summary>
		/// Name of the Tab page that owns this UI - used for Tabbed user controls
		/// </summary>
		public System.Windows.Forms.TabPage ParentTabPage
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
		/// LeftColMovement is not supported
		/// </summary>
		public void LeftColMovement()
		{
		}
		/// <summary>
		/// RightColMovement is notsupported
		/// </summary>
		public void RightColMovement()
		{
		}
		/// <summary>
		/// Clear Sort is supported
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridGP);
		}

		/// <summary>
		/// ClearSort is supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearSort()
		{
			return true;
		}

		/// <summary>
		/// MasterCopyUOMTypes is not supported
		/// </summary>
		public void CopyUOMTypes()
		{
		}
		/// <summary>
		/// MasterCopyUOMTypes is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		
		/// <summary>
		/// Print Preview is supported
		/// </summary>
		public void PrintPreview()
		{
			if(this.gridGP.TableControl.CurrentCell.IsActive)
			{				
                GridGroupingPrint gp = new GridGroupingPrint();
				gp.PrintData(gridGP,true);
			}
		}		
		
		/// <summary>
		/// ShowPropertyList is not supported
		/// </summary>
		public void ShowPropertyList()
		{
		}
			
		/// <summary>
		/// ResultsFilter is not supported
		/// </summary>
		/// <returns></returns>
		public bool SupportsResultsFilter()
		{
			return false;
		}
	
		/// <summary>
		/// ShowCompononetList is not supported
		/// </summary>
		public void ShowComponentList()
		{
		}

		/// <summary>
		/// Page setup is supported
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint gp = new GridGroupingPrint();
			gp.PageSetUp();
		}
	
		/// <summary>
		/// Supports undo - Roll Back changes
		/// </summary>
		public void Undo()
		{
            // Pending grid edits are rolled back first, and the whole form is then reloaded from
            // the model.
            SyncGridUtilities.RollBackChanges(gridGP);	
			this.Refresh();
		}

		/// <summary>
		/// Supports page setup
		/// </summary>
		/// <returns></returns>
		public bool SupportsPageSetup()
		{
			return true;
		}

		/// <summary>
		/// Suppoprt undo
		/// </summary>
		/// <returns></returns>
		public bool SupportsUndo()
		{
			return true;
		}

		/// <summary>
		/// Dirty check is performed for this page
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region Events

		private void gridGP_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			try
			{
				if (e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell ||
					e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.RecordFieldCell)
				{
					// The tooltip key is built from the cell's displayed text, for example
					// "SID_Name_DESC" for a cell showing "Name".
					string helpmessage = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText = helpmessage;
				}
			}
			catch(Exception ex)
			{
				// This handler runs for each cell paint, so a recurring failure shows a message
				// box repeatedly.
				MessageBox.Show(ex.Message);
			}			
		}

        /// <summary>
        /// Handles property type or qualifier node click of the plant items definitions page
        /// Populating the grid components and properties collections as one node is clicked.
        /// </summary>
        private void trvGroupType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //Do not highlight if action is known. To highlight the grid when user clicks on this treeview.
            //Do not want to highlight the grid when refresh button is clicked. Therefore item is hilighted,
            //but the mouse is not over the element.
            try
            {
                // Selections made in code, such as the initial selection in BindGridGPType, report
                // Unknown. Returning here keeps those selections from rebinding the grid or
                // showing the progress window.
                if (e.Action == TreeViewAction.Unknown) return;

                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                    BELLATORWaitWindowUtility.ShowPogressIndicator(e.Node.Text);
                //save the user preferred colwidths of the parent grid to database
                ApplicationPersistanceUtil.SaveGridSettings(this.gridGP, this, this.Tag);

                this.Cursor = Cursors.WaitCursor;

                BELLATORPropertyType propType = null;
                BELLATORLookUpQualifier lkupQualifier = null;

                // A fresh collection is created on every selection. When the node is a property
                // type rather than a qualifier, the grid is therefore bound with no grouped
                // properties.
                _siteCompGroupedProperties = new BELLATORSiteComponentGroupProperties();

                if (this.trvGroupType.SelectedNode.Tag != null)
                {
                    switch (this.trvGroupType.SelectedNode.Tag.GetType().ToString())
                    {
                        case "Valnoria.LightRidge.BusinessObjects.BELLATORPropertyType":
                            propType = this.trvGroupType.SelectedNode.Tag as BELLATORPropertyType;
                            break;
                        case "Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifier":
                            lkupQualifier = this.trvGroupType.SelectedNode.Tag as BELLATORLookUpQualifier;
                            break;
                    }

                    if (propType != null)
                    {
                        // A property type node swaps only the plant item list. The property and
                        // qualifier value collections keep whatever the previous selection left in
                        // them.
                        _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(propType.ID);
                    }

                    if (lkupQualifier != null)
                    {
                        _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyType(lkupQualifier.PropertyID);
                        _siteCompProperties = BELLATORModel.SiteComponentPropertiesObj.FilterPropertiesByPropertyType(lkupQualifier.PropertyID);

                        foreach (BELLATORSiteComponentProperty siteProperty in _siteCompProperties)
                        {
                            BELLATORSiteComponentGroupProperties gpProperties = siteProperty.GroupPpties;
                            foreach (BELLATORSiteComponentGroupProperty siteGProperty in gpProperties)
                            {
                                _siteCompGroupedProperties.Add(siteGProperty);
                            }
                        }


                        // The caption of the qualifier value table is built from this ID in
                        // BindGridGP, so it must be assigned before the call to BindGridGP below.
                        _sSelectedQualifierID = lkupQualifier.QualifierID;
                        _siteGroupPropertyQualifierValues =
                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromLkupQualID(
                                lkupQualifier.LookUpQualifierID);
                    }
                    BindGridGP();
                }
                else
                {
                    // The root node has no Tag. It therefore binds the list that
                    // FilterSiteComponentsByID returns for a null ID.
                    _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByID(null);
                    BindGridGP();
                }

                // Column widths are saved before rebinding and reapplied afterwards, because
                // BindGridGP rebuilds all column descriptors.
                ApplicationPersistanceUtil.ApplyGridSettings(this.gridGP, this, this.Tag);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Errors are only logged. The cursor reset above is skipped in that case, so the
                // wait cursor can remain after a failure.
                Logger.LogMessage(typeof(GroupedPlantItems), "AfterCheck: " + ex, Logger.Level.ERROR);
            }
            finally
            {
                // This matches the condition that showed the progress indicator, so it is closed
                // only when it was opened.
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                    BELLATORWaitWindowUtility.EndProgressIndicator();
            }

        }

        private void gridGP_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            if (e.Action == CurrentRecordAction.NavigateComplete)
            {
                if (this.gridGP.TableControl.Table.CurrentRecord == null)
                {
                    //Walk down the nested tables to the innermost current child table
                    //ex; Qualifier Value Property/Property Group/Property(Plant Item)
                    Element currentElement = this.gridGP.TableControl.Table.CurrentElement;
                    GridNestedTable nestedTable, parent;
                    GridTableDescriptor tableDesc = null;
                    GridTableModel tableModel = new GridTableModel();
                    nestedTable = currentElement as GridNestedTable; ;
                    parent = nestedTable;

                    // The loop walks down the nested tables through each table's current element
                    // until it reaches one with no nested child. The last nested table it visits
                    // is the innermost open table, for example Qualifier Values under Grouped
                    // Properties under Properties under a plant item.
                    while (parent != null && parent.ChildTable != null)
                    {
                        nestedTable = parent;
                        parent = ((Table)nestedTable.ChildTable.ParentTable).CurrentElement as GridNestedTable; ;
                        tableDesc = nestedTable.ParentTable.ParentTableDescriptor;
                    }
                    //nestedTable is Qualifier Values
                    //("Type","PropertyType") is the column to find whether the plant item is a feed
                    string sPlantItemPropertyType = (nestedTable.ParentRecord.GetValue("Type") == null ? "" : nestedTable.ParentRecord.GetValue("Type").ToString());

                    GridChildTable childTable = nestedTable.ChildTable;

                    // Cleared before the record is inspected so any navigation that does not land
                    // in a GroupPropertyValues row leaves the cell read-only for editing. It is
                    // set true again only when no parent PropertyID is found, when the bound
                    // record cannot be read, or when the record reports itself editable.
                    editFlag = false;

                    if (childTable.Name.Equals("GroupPropertyValues"))
                    {
                        string sModeID = (e.Record.GetRecord().GetValue("ModeID") == null ? "" : e.Record.GetRecord().GetValue("ModeID").ToString());

                        string sPlantItemModeID = (nestedTable.ParentRecord.GetValue("ModeID") == null ? "" : nestedTable.ParentRecord.GetValue("ModeID").ToString());

                        string _sSelectedRecordID = (e.Record.GetRecord().GetValue("ID") == null ? "" : e.Record.GetRecord().GetValue("ID").ToString());

                        BELLATORFormulaDataStore.ModeID = sModeID;
                        BELLATORFormulaDataStore.ShowGroupedAttributes = true;

                        BELLATORFormulaDataStore.SourceObjectID = (e.Record.GetRecord().GetValue("SiteGroupPropertyQualifierValueID") == null ? "" : e.Record.GetRecord().GetValue("SiteGroupPropertyQualifierValueID").ToString());
                        BELLATORFormulaDataStore.SourcePropertyID = (e.Record.GetRecord().GetValue("GroupPropertyID") == null ? "" : e.Record.GetRecord().GetValue("GroupPropertyID").ToString());
                        BELLATORFormulaDataStore.SourceLookupPropertyID = (e.Record.GetRecord().GetValue("LookUpPropertiesID") == null ? "" : e.Record.GetRecord().GetValue("LookUpPropertiesID").ToString()); ;
                        BELLATORFormulaDataStore.SourceLookupQualifierID = (e.Record.GetRecord().GetValue("LookUpQualifierID") == null ? "" : e.Record.GetRecord().GetValue("LookUpQualifierID").ToString());
                        BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
                        string sPropertyID = (nestedTable.ParentRecord.GetValue("PropertyID") == null ? "" : nestedTable.ParentRecord.GetValue("PropertyID").ToString());

                        BELLATORSiteGroupPropertyQualifierValue gpPropertyQualifierValue = null;
                        try
                        {
                            // GetData can throw for rows that do not wrap a qualifier value. The
                            // exception is swallowed so that a null value selects the fallback
                            // path below.
                            gpPropertyQualifierValue = (BELLATORSiteGroupPropertyQualifierValue)e.Record.GetData();
                        }
                        catch (Exception) { }

                        if (gpPropertyQualifierValue != null)
                        {
                            // The group property ID of the bound object takes precedence over the
                            // one read from the record's field. The parent's PropertyID is used
                            // only when the object could not be obtained.
                            BELLATORFormulaDataStore.SourcePropertyID = gpPropertyQualifierValue.GroupPropertyID;
                        }
                        else
                        {
                            BELLATORFormulaDataStore.SourcePropertyID = sPropertyID;
                        }

                        if (sPropertyID != "")
                        {
                            if (gpPropertyQualifierValue != null)
                            {
                                IPropertyValue gpPropertyValue = gpPropertyQualifierValue;
                                editFlag = gpPropertyValue.GetEditableState();
                            }
                            else
                            {
                                editFlag = true;
                            }
                        }
                        else
                        {
                            editFlag = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expanding groups restricted for Plant Item Master Table
        /// </summary>
        private void gridGP_RecordExpanding(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            if (this.trvGroupType.SelectedNode.Tag != null)
            {
                if (this.trvGroupType.SelectedNode.Tag.GetType().ToString() == "Valnoria.LightRidge.BusinessObjects.BELLATORPropertyType")
                {
                    // When a property type node is selected, only plant items are shown. Expanding
                    // a record is cancelled and its Properties table is forced closed.
                    e.Record.GetRecord().NestedTables["Properties"].IsExpanded = false;
                    e.Cancel = true;
                }
            }
        }

		private void EquipmentEntry_Load(object sender, EventArgs e)
		{
			// WireGrid is also called in the constructor, so loading the form wires the formatter
			// a second time.
			initializing = true;
			_gridExcelFormatter.WireGrid(gridGP);
		}

		private void EquipmentEntry_Closed(object sender, EventArgs e)
		{
			_gridExcelFormatter.UnwireGrid();
		}

		#region Unsupported Functions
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

		#endregion

		private void GroupedPlantItems_Activated(object sender, EventArgs e)
		{
            BELLATORFormulaDataStore.ObjectSource = null;
			BELLATORFormulaDataStore.DataSource = _bellatorFormulaGroupedProperties;
			BELLATORFormulaDataStore.SourceCollectionName = typeof(BELLATORSiteGroupPropertyQualifierValue).ToString();
			BELLATORFormulaDataStore.ModeFlag = true;
			BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
		}

		// records that the delete key has been pressed
		bool _isDeletePress = false;
		
		private bool _isRecordeDel = false;

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Delete)
			{
				// The flag is only set, never reset, and nothing reads it.
				_isDeletePress = true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void gridGP_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
		}

        private void ChildTableDescriptor_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
        {
            // Deletion of qualifier value rows is always cancelled, even though AllowRemove is
            // true on that table.
            e.Cancel = true;
        }

        private void gridGP_TableControlCurrentCellKeyPress(object sender, GridTableControlKeyPressEventArgs e)
        {
            if (e.TableControl.TableDescriptor.Name == "GroupPropertyValues")
            {
                Record rec = e.TableControl.Table.CurrentRecord;
                BELLATORSiteGroupPropertyQualifierValue gpProperty = ((Element)(e.TableControl.Table.CurrentRecord)).GetData() as BELLATORSiteGroupPropertyQualifierValue;
                if (gpProperty != null)
                {
                    // A keystroke is consumed, and so blocks typing, when Direction is null, empty
                    // or "2". Only rows with another Direction value accept keyboard edits.
                    if (gpProperty.Direction == null || gpProperty.Direction == "" || gpProperty.Direction == "2")
                        e.Inner.Handled = true;
                    else
                        e.Inner.Handled = false;
                }
            }
        }

		private void gridGP_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
		{
			if (e.TableControl.TableDescriptor.Name == "GroupPropertyValues")
				{
				// Sorting this table is disallowed because InitDataSource pre-sorts the qualifier
				// values by ModeID so that grouped properties initialise correctly. A user sort
				// would undo that order.
				e.AllowSort = false;						
			}	
		}
	}

    /// <summary>
    /// Sorting comparer for TreeView nodes
    /// </summary>
    public class NodeTextSorter : IComparer
    {
        /// <summary>
        /// Compares the texts of two tree nodes.
        /// </summary>
        public int Compare(object x, object y)
        {
            // Only x is checked for null. A non-node y reaches string.Compare with null text and
            // throws.
            TreeNode tx = x as TreeNode;
            TreeNode ty = y as TreeNode;
            // Compare the node texts.
            if (tx != null )
                return string.Compare(tx.Text, ty.Text);

            // Otherwise treat them as equal.
            return 0;
        }
    }
}
