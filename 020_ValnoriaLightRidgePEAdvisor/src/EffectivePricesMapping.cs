/*
 * Maps each plant level to master properties for four effective-price slots: fuel, power, steam
 * and dividing factor. The constructor loads the shared model collections and the level links,
 * fills the price-type and component combos, binds the price grid and builds the level tree.
 * Choosing a level or a price type loads that level's price object. If the chosen slot already
 * holds an ID, the owning component is selected and its property is marked in gridMasterProperties
 * through gridUnBoundSiteItem. button3 writes the one marked property's PropID into the chosen
 * slot of the level's object in BELLATORModel.EffectivePrices, and Save commits only the changed
 * objects. prevSelNode, comboBox1's text and gridUnBoundSiteItem carry the current level, slot and
 * property between handlers.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Syncfusion.Styles;
using Syncfusion.Drawing;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageLogger;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using MessageLogger = Valnoria.Utils.MessageLogger;
using BELLATORConnection = System.Data.SqlClient.SqlConnection;



namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class EffectivePricesMapping : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region Data Members

		#region Private
		/// <summary>
		/// Holds the record marks for gridMasterProperties once BindMasterPropertiesGrid wires it
		/// in. GetSelectedRecords gives the candidate property for button3, SetRecord marks or
		/// unmarks one record, and ClearSelectedRecords drops all marks.
		/// </summary>
		GridUnBoundColumn gridUnBoundSiteItem = new GridUnBoundColumn();
        /// <summary>
        /// The level node last chosen in the tree; its Tag is the current BELLATORLevel. It stays
        /// null until the first selection, so before then button3 writes nothing and
        /// comboBox1_SelectedIndexChanged returns early. It is also used to turn the old node black
        /// again when another node is chosen.
        /// </summary>
        TreeNode prevSelNode = null;
        /// <summary>
        /// Overwritten by each lookup in trvLevels_AfterSelect and comboBox1_SelectedIndexChanged;
        /// it may be null when the level has no price object.
        /// </summary>
        BELLATOREffectivePrice _effectivePrice = new BELLATOREffectivePrice();
        /// <summary>
        /// Data source of gridPriceMappings. trvLevels_AfterSelect clears it and adds at most the
        /// one price object of the chosen level, so it holds zero or one item.
        /// </summary>
        BELLATOREffectivePrices _effectivePrices = new BELLATOREffectivePrices();
		
		private BELLATORLevels _levels = null;
		private BELLATORLevelLinks _bellatorLevelLinks = null;

		/// <summary>
		/// Supplies DBManagerObj, which InitDataSource uses to load the level links and Save uses
		/// to commit.
		/// </summary>
		BELLATORApp _bellatorApp = null;

	
		BELLATORMasterComponents _bellatorMasterComponents;
		BELLATORMasterProperties _bellatorMasterProperties;
        
        
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
        /// <summary>
        /// Price-slot flags set by button3_Click from comboBox1's text; a recognised choice leaves
        /// exactly one of them true. As fields they keep their last values when comboBox1 has
        /// nothing selected, and all four start false, so a first click with no price type writes
        /// no slot.
        /// </summary>
        bool FUEL_E_P_ID;
        bool POWER_E_P_ID;
        bool STEAM_E_P_ID;
        bool DIVIDING_FACTOR_ID;
        private System.Windows.Forms.Panel panelTree;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panelGrid;
        private GridGroupingControl gridPriceMappings;
        private TreeView trvLevels;
        private Label label1;
        private ComboBox comboBox1;
        private Button button3;
        private Label label2;
        private Panel panel1;
        private Splitter splitter3;
        private Panel panel2;
        private GridGroupingControl gridMasterProperties;
        private ComboBox cmbMasterPlantItems;
		#endregion
		#endregion

		#region contructors and deconstructors

		/// <summary>
		/// _bellatorApp must be set before InitDataSource, which uses its DBManagerObj. The data must
		/// load before the combos and grids are bound. The tree is only built when the model has
		/// levels.
		/// </summary>
		public EffectivePricesMapping()
		{
			// The AppDomain slot "AppObject" must hold a BELLATORApp. Otherwise the 'as' yields
			// null, and InitDataSource fails when it reads DBManagerObj.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// Controls must exist before the bind steps below fill the combos and grids.
			InitializeComponent();
			InitDataSource();
            BindPricesCombo();
			BindMasterPlantItems();
            BindGrid();
			// With no levels the tree stays empty, so no level can be chosen and the mapping
			// handlers never get a level.
			if(_levels.Count > 0)
			{
				InitializeTreeView(trvLevels,_levels,_bellatorLevelLinks);
				// Sort reorders the finished tree using the sorter set just above, so it runs
				// after the nodes are built.
				trvLevels.TreeViewNodeSorter= new Valnoria.LightRidge.PEAdvisor.TreeNodeSorter();
				trvLevels.Sort();
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Fills the component combo from the shared master component collection and shows each
		/// item by ComponentName. trvLevels_AfterSelect and comboBox1_SelectedIndexChanged later
		/// search these items by name to preselect a component.
		/// </summary>
		private void BindMasterPlantItems()
		{
			ArrayList componentCollection = new ArrayList();
			foreach(BELLATORMasterComponent maCom in _bellatorMasterComponents)
			{
				// ArrayList.Contains compares with Equals, so whether two components count as
				// duplicates depends on how BELLATORMasterComponent defines equality.
				if(!componentCollection.Contains(maCom))
					componentCollection.Add(maCom);				
			}

			this.cmbMasterPlantItems.DataSource = componentCollection;
			this.cmbMasterPlantItems.DisplayMember = "ComponentName";
          
		}
		/// <summary>
		/// Rebinds gridPriceMappings to _effectivePrices and rebuilds four read-only columns over
		/// the Display* properties of the price object. It runs at startup and again after each
		/// load or mapping change, so the grid shows the edited values.
		/// </summary>
		void BindGrid()
		{
            this.gridPriceMappings.DataSource = _effectivePrices;
            Valnoria.LightRidge.PEAdvisor.GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridPriceMappings);
            // COnfigure the grid            
            this.gridPriceMappings.TableDescriptor.Columns.Clear();
            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
            // The grid orders its columns power, fuel, steam, dividing factor, while comboBox1
            // lists fuel first; the two orders are not linked.
            col1.HeaderText	=  Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_E_PRICES");
            col1.MappingName = "DisplayPowerEffectivePriceID";
            col1.AllowFilter = true;
            this.gridPriceMappings.TableDescriptor.Columns.Add(col1);
			(col1.Appearance.AnyRecordFieldCell as GridStyleInfo).ReadOnly = true;

            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col2 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
            col2.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FUEL_E_PRICES");
            col2.MappingName = "DisplayFuelEffectivePriceID";
            col2.AllowFilter = true;
            this.gridPriceMappings.TableDescriptor.Columns.Add(col2);
			(col2.Appearance.AnyRecordFieldCell as GridStyleInfo).ReadOnly = true;

            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col3 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
            col3.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STEAM_E_PRICES");
            col3.MappingName = "DisplaySteamEffectivePriceID";
            col3.AllowFilter = true;
            this.gridPriceMappings.TableDescriptor.Columns.Add(col3);
			(col3.Appearance.AnyRecordFieldCell as GridStyleInfo).ReadOnly = true;

            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col4 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
            col4.HeaderText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DIVIDING_FACTOR");
            col4.MappingName = "DisplayDividingFactorID";
            col4.AllowFilter = true;
            this.gridPriceMappings.TableDescriptor.Columns.Add(col4);
			(col4.Appearance.AnyRecordFieldCell as GridStyleInfo).ReadOnly = true;
            // Enables the grid's command stack, then Refresh redraws the table with the new
            // columns.
            this.gridPriceMappings.TableModel.CommandStack.Enabled = true;
            this.gridPriceMappings.TableControl.Refresh();
		}


        /// <summary>
        /// The four localized header strings become the price-type choices. Handlers identify the
        /// chosen slot by comparing comboBox1.Text with these same GetHeaderString calls, so the
        /// four strings must differ or the earlier branch always wins.
        /// </summary>
        void BindPricesCombo()
        {
            comboBox1.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FUEL_E_PRICES"));
            comboBox1.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_E_PRICES"));
            comboBox1.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STEAM_E_PRICES"));
            comboBox1.Items.Add(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DIVIDING_FACTOR"));
        }

		/// <summary>
		/// Collections come from the shared BELLATORModel, so edits made here are seen by Save. Level
		/// links are loaded fresh from the database.
		/// </summary>
		void InitDataSource()
		{
			_bellatorMasterComponents = BELLATORModel.Model;
			_bellatorMasterProperties = BELLATORModel.MasterComponentPropertiesObj;
			_levels = BELLATORModel.ChildModel.Levels;
			_bellatorLevelLinks = new BELLATORLevelLinks();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLevelLinks);
		}
		
		/// <summary>
		/// Builds the level hierarchy from parent-child links and puts the node for level "0" at
		/// the top. The tree is cleared first, so any exception leaves it empty: it is logged and
		/// the method returns false. Such exceptions include a duplicate LevelID or ChildID
		/// (Hashtable.Add throws), a link naming an unknown level (the null level's Name throws)
		/// and no link with parent "0".
		/// </summary>
		private bool InitializeTreeView(TreeView treeView,BELLATORLevels levels,BELLATORLevelLinks levelLinks)
		{
			treeView.Nodes.Clear();
			try
			{
				Hashtable levelMapping = new Hashtable();
				foreach(BELLATORLevel level in levels)
				{
					levelMapping.Add(level.LevelID,level);
				}

				Hashtable tempTable = new Hashtable();
				Hashtable linkWaitingTable = new Hashtable();

				// With one level and no links, that level must have ID "0" to be shown alone.
				// Otherwise the method returns false and the tree stays empty.
				if (levelLinks.Count == 0 && levels.Count == 1)
				{
					BELLATORLevel bellatorLevel = levelMapping["0"] as BELLATORLevel;

					if(bellatorLevel != null)
					{
						TreeNode treeNode = new TreeNode(bellatorLevel.Name);
						treeNode.Tag = bellatorLevel;
						treeView.Nodes.Add(treeNode);
						return true;
					}
					else
					{
						return false ;
					}
				}

				// First pass. linkWaitingTable records child to parent, so each child ID may
				// appear in only one link. tempTable keeps one node per parent ID, and each child
				// gets a fresh leaf node under it.
				foreach(BELLATORLevelLink levelLink in levelLinks)
				{
					linkWaitingTable.Add(levelLink.ChildID,levelLink.ParentID);

					if (tempTable.ContainsKey(levelLink.ParentID))
					{
						// The parent already has a node, so the child becomes one more leaf under
						// it.
						TreeNode parentNode = tempTable[levelLink.ParentID] as TreeNode;

						BELLATORLevel bellatorChildLevel = levelMapping[levelLink.ChildID] as BELLATORLevel;

						TreeNode childNode = new TreeNode(bellatorChildLevel.Name);
						childNode.Tag = bellatorChildLevel;

						parentNode.Nodes.Add(childNode);
					}
					else
					{
						// First link for this parent: its node is created with this child as the
						// first leaf and stored under the parent ID.
						BELLATORLevel parentLevel = levelMapping[levelLink.ParentID] as BELLATORLevel;
						BELLATORLevel childLevel = levelMapping[levelLink.ChildID] as BELLATORLevel;

						TreeNode parentTreeNode = new TreeNode(parentLevel.Name);
						parentTreeNode.Tag = parentLevel;

						TreeNode childTreeNode = new TreeNode(childLevel.Name);
						childTreeNode.Tag = childLevel;

						parentTreeNode.Nodes.Add(childTreeNode);
						tempTable.Add(levelLink.ParentID,parentTreeNode);
					}
				}

				// The second pass replaces each leaf copy with the node built for that level as a
				// parent, which links the subtrees together. For links 0->A and A->B, the first
				// pass makes node 0 with leaf A and node A with leaf B. This pass then swaps leaf
				// A for node A, giving 0 > A > B. Tags are compared by reference, which works
				// because both nodes carry the same BELLATORLevel object from levelMapping.
				foreach(object obj in linkWaitingTable.Keys)
				{
					string child = (string)obj;
					string parent = (string)linkWaitingTable[obj];


					TreeNode childTNode = null,parentTNode = null;

					if(tempTable.ContainsKey(child))
					{
						childTNode = tempTable[child] as TreeNode;
					}

					if(tempTable.ContainsKey(parent))
					{
						parentTNode = tempTable[parent] as TreeNode;
					}

					// Only levels that are parents in some link have a node in tempTable. A child
					// that is never a parent keeps its leaf node from the first pass.
					if(parentTNode != null && childTNode != null)
					{
						int nodeIndex = -1;
						foreach(TreeNode vTreeNode in parentTNode.Nodes)
						{
							if(vTreeNode.Tag == childTNode.Tag)
							{
								nodeIndex = vTreeNode.Index;
								break;
							}
						}
						if(nodeIndex != -1)
							parentTNode.Nodes[nodeIndex] = childTNode;
					}
				}

				// The root is the node built for parent "0". If no link has that parent, this is
				// null and ExpandAll throws into the catch below.
				TreeNode rootNode = tempTable["0"] as TreeNode;
				
				rootNode.ExpandAll();

				treeView.Nodes.Add(rootNode);

				return true;	
			}
			catch(Exception e)
			{
				// The constructor ignores the false return, so after a failure the form opens with
				// an empty tree.
				MessageLogger.Logger.LogMessage(typeof(PlantLevels), "PopulateLevels:" + e.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				return false;
			}

		}

		#endregion

		#region ILRRUIContainer Members

		public void ArrangeColumns()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ClearFilter()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ClearSort()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Copy()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void CopyMasterProperties()
		{
			throw new Exception("The method or operation is not implemented.");

		}

		public void CopyUOMTypes()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Delete()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void DownLevel()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Export()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ImportToExcel()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void InsertNewRows()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void LeftColMovement()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void LeftLevel()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void OpenCompositeView()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void OpenQuery()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void OpenView()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void PageSetup()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Plain backing-field property; getting or setting it has no other effect.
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
		/// Plain backing-field property, like ParentTabControl.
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

		public void Paste()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Always reports true.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		public void Print()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void PrintPreview()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RightColMovement()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void RightLevel()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// GetChanges collects the changed price objects in the shared collection that
		/// button3_Click edits. Only those are committed, and the collection is then refreshed.
		/// When nothing changed, no database call is made and SID_NODATASAVED is shown.
		/// </summary>
		public void Save()
		{
            BELLATOREffectivePrices _updatedPrices = BELLATORModel.EffectivePrices.GetChanges();
			if (_updatedPrices.Count > 0)
            {
                this._bellatorApp.DBManagerObj.CommitCollection(_updatedPrices);
                BELLATORModel.EffectivePrices.RefreshCollection();

                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);

            }
            else
            {
                MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
            }
		}

		public void SelectionPaste()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ShowComponentList()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ShowPropertyList()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Of the capability queries here, only SupportsSave returns true.
		/// </summary>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsClearFilter()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return false;
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public bool SupportsExport()
		{
			return false;
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public bool SupportsPageSetup()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public bool SupportsSave()
		{
			return true;
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public bool SupportsUndo()
		{
			return false;
		}

		public void TransposeView()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Undo()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void UpLevel()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion

        /// <summary>
        /// Shows the chosen level's mapping. It empties _effectivePrices, clears the component
        /// choice, highlights the new node blue and loads the level's price object. If the level
        /// has none, nothing more is loaded; button3_Click creates the object when a mapping is
        /// first made.
        /// </summary>
        private void trvLevels_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this._effectivePrices.Clear();
            // A change to -1 raises cmbMasterPlantItems_SelectedIndexChanged with no selected
            // item, which binds an empty property list and clears the marks.
            this.cmbMasterPlantItems.SelectedIndex = -1;
            if (prevSelNode != null)
            {
                prevSelNode.ForeColor = Color.Black;
            }
            e.Node.ForeColor = Color.Blue;
            prevSelNode = e.Node;
            BELLATORLevel bellatorLevel = new BELLATORLevel();
            // Tag holds the BELLATORLevel that InitializeTreeView attached to the node.
            bellatorLevel = e.Node.Tag as BELLATORLevel;
            _effectivePrice = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(bellatorLevel.LevelID);
            
            if (_effectivePrice != null)
            {
                this._effectivePrices.Add(_effectivePrice);
                string id = null;
                // Picks the ID stored in the slot named by comboBox1's text. An empty or null ID,
                // or no price type chosen, leaves id null, so no property is preselected.
                if (this.comboBox1.SelectedItem != null)
                {
                    string selItem = comboBox1.Text;
                    if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FUEL_E_PRICES"))
                    {
                        if (_effectivePrice.FuelEffectivePriceID != "" && _effectivePrice.FuelEffectivePriceID != null)
                        {
                            id = _effectivePrice.FuelEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_E_PRICES"))
                    {
                        if (_effectivePrice.PowerEffectivePriceID != "" && _effectivePrice.PowerEffectivePriceID != null)
                        {
                            id = _effectivePrice.PowerEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STEAM_E_PRICES"))
                    {
                        if (_effectivePrice.SteamEffectivePriceID != "" && _effectivePrice.SteamEffectivePriceID != null)
                        {
                            id = _effectivePrice.SteamEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DIVIDING_FACTOR"))
                    {
                        if (_effectivePrice.DividingFactorID != "" && _effectivePrice.DividingFactorID != null)
                        {
                            id = _effectivePrice.DividingFactorID;
                        }
                    }
                }
                // Selecting the component rebinds the property grid and clears its marks through
                // cmbMasterPlantItems_SelectedIndexChanged. The property can only be marked after
                // that, or the mark would be wiped.
                if (id != null)
                {
                    BELLATORMasterProperty prop = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(id);
                    BELLATORMasterComponent masComponent = BELLATORModel.Model.GetMasterComponentByID(prop.ComponentID);
                    for (int i = 0; i < cmbMasterPlantItems.Items.Count; i++)
                    {
                        BELLATORMasterComponent _masterComponent = cmbMasterPlantItems.Items[i] as BELLATORMasterComponent;
                        // The loop does not stop at a match, so if two components share a name the
                        // last one is selected.
                        if (_masterComponent.ComponentName == masComponent.ComponentName)
                        {
                            cmbMasterPlantItems.SelectedIndex = i;
                        }
                    }
                    this.gridUnBoundSiteItem.SetRecord(prop,true);
                }

                // Rebinds so the grid shows the price object just added.
                this.BindGrid();
            }
           
        }
        
        /// <summary>
        /// Writes the marked property into the chosen slot of the current level's price object. It
        /// needs a chosen level and exactly one marked property, and writes nothing without either.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            object[] selectedRecs = this.gridUnBoundSiteItem.GetSelectedRecords();
            // If more than one property is marked, the user is warned and LastRecord is unmarked.
            // selectedRecs was read before that, so its first element is still used below.
            if (selectedRecs.Length > 1)
            {
                Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_PROPSELECTION_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.gridUnBoundSiteItem.SetRecord(this.gridUnBoundSiteItem.LastRecord, false);
            }

            BELLATOREffectivePrice objEffectivePrice=null;
            bool isNewObj=false;
            // If the level has no price object yet, one is created with that LevelID and added to
            // the shared collection at once, before the property check further down. isNewObj then
            // lets an empty slot be filled without asking.
            if (prevSelNode != null)
            {
                BELLATORLevel bellatorLevel = prevSelNode.Tag as BELLATORLevel;
                objEffectivePrice = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(bellatorLevel.LevelID);
                if (objEffectivePrice == null)
                {
                    objEffectivePrice = new BELLATOREffectivePrice();
                    objEffectivePrice.LevelID = bellatorLevel.LevelID;
                    BELLATORModel.EffectivePrices.Add(objEffectivePrice);
                    isNewObj=true;
                }
            }

            // Turns the price-type text into one true flag. If comboBox1 has nothing selected, the
            // flags keep their values from the previous click.
            if (comboBox1.SelectedItem != null)
            {
                string selItem = comboBox1.Text;
                if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FUEL_E_PRICES"))
                {
                    FUEL_E_P_ID=true;
                    POWER_E_P_ID=false;
                    STEAM_E_P_ID=false;
                    DIVIDING_FACTOR_ID = false;
                }
                else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_E_PRICES"))
                {
                    
                    FUEL_E_P_ID = false;
                    POWER_E_P_ID = true;
                    STEAM_E_P_ID = false;
                    DIVIDING_FACTOR_ID = false;
                }
                else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STEAM_E_PRICES"))
                {
                    FUEL_E_P_ID = false;
                    POWER_E_P_ID = false;
                    STEAM_E_P_ID = true;
                    DIVIDING_FACTOR_ID = false;
                }
                else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DIVIDING_FACTOR"))
                {
                    FUEL_E_P_ID = false;
                    POWER_E_P_ID = false;
                    STEAM_E_P_ID = false;
                    DIVIDING_FACTOR_ID = true;
                }
            }
           

            BELLATORMasterProperty selProperty = null;
            if (selectedRecs != null && selectedRecs.Length > 0)
            {
                selProperty = selectedRecs[0] as BELLATORMasterProperty;
                
            }
            // An empty or null slot is filled directly. A filled slot asks via
            // SID_DUPLICATE_HISTMAPPING, and only Yes overwrites. For example, with Fuel chosen
            // and FuelEffectivePriceID holding P1, marking P2 and answering Yes stores P2, while
            // No keeps P1.
            if (selProperty != null && objEffectivePrice != null)
            {
                if (FUEL_E_P_ID)
                {

                    if (isNewObj)
                        objEffectivePrice.FuelEffectivePriceID = selProperty.PropID;
                    else
                    {
                        if (objEffectivePrice.FuelEffectivePriceID == "" || objEffectivePrice.FuelEffectivePriceID == null)
                        {
                            objEffectivePrice.FuelEffectivePriceID = selProperty.PropID;
                        }
                        else
                        {
                            DialogResult ButtonClicked = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (ButtonClicked == DialogResult.Yes)
                            {
                                objEffectivePrice.FuelEffectivePriceID = selProperty.PropID;
                            }
                        }
                    }
                }
                else if (POWER_E_P_ID)
                {

                    if (isNewObj)
                        objEffectivePrice.PowerEffectivePriceID = selProperty.PropID;
                    else
                    {
                        if (objEffectivePrice.PowerEffectivePriceID == "" || objEffectivePrice.PowerEffectivePriceID == null)
                        {
                            objEffectivePrice.PowerEffectivePriceID = selProperty.PropID;
                        }
                        else
                        {
                            DialogResult ButtonClicked = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (ButtonClicked == DialogResult.Yes)
                            {
                                objEffectivePrice.PowerEffectivePriceID = selProperty.PropID;
                            }
                        }
                    }

                }
                else if (STEAM_E_P_ID)
                {
                    if (isNewObj)
                        objEffectivePrice.SteamEffectivePriceID = selProperty.PropID;
                    else
                    {
                        if (objEffectivePrice.SteamEffectivePriceID == "" || objEffectivePrice.SteamEffectivePriceID == null)
                        {
                            objEffectivePrice.SteamEffectivePriceID = selProperty.PropID;
                        }
                        else
                        {
                            DialogResult ButtonClicked = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (ButtonClicked == DialogResult.Yes)
                            {
                                objEffectivePrice.SteamEffectivePriceID = selProperty.PropID;
                            }
                        }
                    }
                }
                else if (DIVIDING_FACTOR_ID)
                {
                    if (isNewObj)
                        objEffectivePrice.DividingFactorID = selProperty.PropID;
                    else
                    {
                        if (objEffectivePrice.DividingFactorID == "" || objEffectivePrice.DividingFactorID == null)
                        {
                            objEffectivePrice.DividingFactorID = selProperty.PropID;
                        }
                        else
                        {
                            DialogResult ButtonClicked = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DUPLICATE_HISTMAPPING", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (ButtonClicked == DialogResult.Yes)
                            {
                                objEffectivePrice.DividingFactorID = selProperty.PropID;
                            }
                        }
                    }
                }

                // Rebinding refreshes gridPriceMappings after the slot assignment.
                BindGrid();
            }

        }
       
        private void gridMasterPlantItems_TableControlCheckBoxClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {

        }

        private void trvLevels_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Rebinds the property grid for the chosen component. A null selection binds an empty
        /// list. The marks are then cleared so a property of the previous component is not carried
        /// over.
        /// </summary>
        private void cmbMasterPlantItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            BELLATORMasterComponent  selectedMasterComponent = new BELLATORMasterComponent();
            selectedMasterComponent = this.cmbMasterPlantItems.SelectedItem as BELLATORMasterComponent;
            BindMasterPropertiesGrid(selectedMasterComponent);
            gridUnBoundSiteItem.ClearSelectedRecords();
        }
        
        /// <summary>
        /// Shows the chosen component's master properties with the marking column wired in, or an
        /// empty BELLATORMasterProperties when the component is null. Name and Description are
        /// read-only, and RollUpTypeID is a read-only combo showing the RollUpType text for its ID.
        /// None of these three bound columns accepts edits even though the table allows editing.
        /// </summary>
        private void BindMasterPropertiesGrid(BELLATORMasterComponent masterComp)
        {
            BELLATORMasterProperties masterProps = new BELLATORMasterProperties();
            if (masterComp != null)
            {
                masterProps = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(masterComp.ID);
            }

            SyncGridUtilities.InitializeGridLookAndFeel(this.gridMasterProperties);

            this.gridMasterProperties.TableDescriptor.Columns.Clear();
            gridUnBoundSiteItem.WireGrid(this.gridMasterProperties);
            gridMasterProperties.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME"),
                                                               "Name");
            gridMasterProperties.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"),
                                                              "Description");
            gridMasterProperties.TableDescriptor.Columns.Add(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ROLL_UP_TYPE"),
                                                              "RollUpTypeID");
                        


            // Widths are keyed by mapping name and applied by InitializeGridColumnsWidth.
            System.Collections.Hashtable columnWidthProps = new System.Collections.Hashtable();
            columnWidthProps.Add("Name", 30);
            columnWidthProps.Add("Description", 30);
            columnWidthProps.Add("RollUpTypeID", 30);

            SyncGridUtilities.InitializeGridColumnsWidth(this.gridMasterProperties, columnWidthProps);
            this.gridMasterProperties.DataSource = masterProps;
            this.gridMasterProperties.TableDescriptor.AllowEdit = true;
            // AllowNew is false, so no property rows can be added from this grid.
            this.gridMasterProperties.TableDescriptor.AllowNew = false;
           
            gridMasterProperties.TableDescriptor.Columns["Name"].ReadOnly = true;
            gridMasterProperties.TableDescriptor.Columns["Description"].ReadOnly = true;

			gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell.CellType = "ComboBox";
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).ExclusiveChoiceList = false;
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).ShowButtons = GridShowButtons.Show;
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).ExclusiveChoiceList = false;
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).ReadOnly = true;
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).DataSource = BELLATORModel.RollUpTypes;
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).DisplayMember = "RollUpType";
			(gridMasterProperties.TableDescriptor.Columns["RollUpTypeID"].Appearance.AnyRecordFieldCell as GridStyleInfo).ValueMember = "ID";					  
			this.gridMasterProperties.ResumeLayout(false);
        }

        /// <summary>
        /// Keeps the property grid to one mark. When a record's status changes and more than one
        /// record is marked, the user is warned and the record held as LastRecord is unmarked.
        /// </summary>
        private void gridMasterProperties_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
        {
            if (e.Action == CurrentRecordAction.RecordStatusChanged)
            {

                object[] selectedRecs = this.gridUnBoundSiteItem.GetSelectedRecords();
                if (selectedRecs.Length > 1)                
                {
                    Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this, "SID_PROPSELECTION_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    this.gridUnBoundSiteItem.SetRecord(this.gridUnBoundSiteItem.LastRecord, false);
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// A new price type drops the current marks and component, then reloads the current level's
        /// mapping for that slot as trvLevels_AfterSelect does. Unlike that handler, it does not
        /// clear or refill _effectivePrices.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.gridUnBoundSiteItem.ClearSelectedRecords();
            // As in trvLevels_AfterSelect, resetting to -1 rebinds the property grid as empty
            // before any preselection below.
            this.cmbMasterPlantItems.SelectedIndex = -1;

            if (prevSelNode == null)
                return;

            BELLATORLevel bellatorLevel = new BELLATORLevel();
            bellatorLevel = prevSelNode.Tag as BELLATORLevel;
            
            // Looks up the level's object again rather than reusing _effectivePrice, so a price
            // object added by button3_Click for this level is found.
            _effectivePrice = BELLATORModel.EffectivePrices.GetEffectivePriceObjForLevel(bellatorLevel.LevelID);

            if (_effectivePrice != null)
            {                
                string id = null;
                if (this.comboBox1.SelectedItem != null)
                {
                    string selItem = comboBox1.Text;

                    if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_FUEL_E_PRICES"))
                    {
                        if (_effectivePrice.FuelEffectivePriceID != "" && _effectivePrice.FuelEffectivePriceID != null)
                        {
                            id = _effectivePrice.FuelEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_POWER_E_PRICES"))
                    {
                        if (_effectivePrice.PowerEffectivePriceID != "" && _effectivePrice.PowerEffectivePriceID != null)
                        {
                            id = _effectivePrice.PowerEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_STEAM_E_PRICES"))
                    {
                        if (_effectivePrice.SteamEffectivePriceID != "" && _effectivePrice.SteamEffectivePriceID != null)
                        {
                            id = _effectivePrice.SteamEffectivePriceID;
                        }
                    }
                    else if (selItem == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DIVIDING_FACTOR"))
                    {
                        if (_effectivePrice.DividingFactorID != "" && _effectivePrice.DividingFactorID != null)
                        {
                            id = _effectivePrice.DividingFactorID;
                        }
                    }
                }
                // The component is selected before SetRecord because the combo's handler clears
                // the marks.
                if (id != null)
                {
                    BELLATORMasterProperty prop = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(id);
                    BELLATORMasterComponent masComponent = BELLATORModel.Model.GetMasterComponentByID(prop.ComponentID);
                    for (int i = 0; i < cmbMasterPlantItems.Items.Count; i++)
                    {
                        BELLATORMasterComponent _masterComponent = cmbMasterPlantItems.Items[i] as BELLATORMasterComponent;
                        // As in trvLevels_AfterSelect, a repeated ComponentName leaves the last
                        // match selected.
                        if (_masterComponent.ComponentName == masComponent.ComponentName)
                        {
                            cmbMasterPlantItems.SelectedIndex = i;
                        }
                    }
                    this.gridUnBoundSiteItem.SetRecord(prop, true);
                }

                // Rebinds gridPriceMappings to _effectivePrices, which this handler does not
                // change.
                this.BindGrid();
            }
        }
}
}
