/*
 * Binds and refreshes the aggregate and plant-item grids of the input/output view, and restores a
 * saved search when one is chosen in the open combo. The IsSelected flags on master components
 * drive the filtering: checkAggregates and checkPlantItems choose aggregates and site components
 * by them, and createAggregateProperties adds the selected aggregates' master components and
 * properties to the shared lists. cmbOpen_SelectedIndexChanged clears those shared lists and
 * flags, then reapplies the chosen criteria's component types, master items, tree levels, item
 * properties and aggregates, and resets the change flags. The Load handler binds the run time
 * boxes and combos and restores the docking layout.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.XPath;

using Valnoria.LightRidge.PEAdvisor.Global;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Microsoft.Reporting.WinForms;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	public partial class InputOutputViews : System.Windows.Forms.Form, ILRRUIContainer,ILRRUISpecificContainer
	{
		#region GridAggregates
		/// <summary>
		/// Sets up the aggregate grid's columns, captions and edit rules, binds it to
		/// _bellatorGridAggregates and hooks its events.
		/// </summary>
		public void BindAggregates()
		{
			#region Syncfusion GroupControl for Aggregates

			// Keys name the grid columns handed to InitializeGridColumns; every value here is
			// null.
			Hashtable columnDisplayText = new Hashtable();
			columnDisplayText.Add("IsSelected",null);
			columnDisplayText.Add("Name",null);
			columnDisplayText.Add("EquipmentTypeID",null);

			#region Syncfusion grid banding for group control
			// Layout is suspended until ResumeLayout(false) below, so the column, width and
			// caption changes are applied as one batch.
			gridAggregates.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridAggregates);
			gridAggregates.TableDescriptor.SortedColumns.Add("Name");

			SyncGridUtilities.InitializeGridColumns(gridAggregates,
				((CustomCollection)this._bellatorGridAggregates).ItemType,
				null,
				true,columnDisplayText);
			// Relative widths for the same three columns: 10 for the check box, 30 each for name
			// and equipment type.
			Hashtable columnWidthText = new Hashtable();
			columnWidthText.Add("IsSelected",10);
			columnWidthText.Add("Name",30);
			columnWidthText.Add("EquipmentTypeID",30);
			
			SyncGridUtilities.InitializeGridColumnsWidth(gridAggregates,columnWidthText);

			// Syncfusion replaces the {RecordCount} token with the current record count, so four
			// aggregates show as the SID_AGGREGATES text, then 4, then the SID_ITEMS text.
			gridAggregates.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_AGGREGATES")+" {RecordCount} "+ BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			// Only existing rows can be edited; rows cannot be added or removed from the grid, so
			// _bellatorGridAggregates changes only through code such as checkAggregates.
			gridAggregates.TableDescriptor.AllowEdit = true;
			gridAggregates.TableDescriptor.AllowNew =false;
			gridAggregates.TableDescriptor.AllowRemove =false;

			// The list is registered under "ParentTable" in the source list set before it becomes
			// the DataSource.
			gridAggregates.SourceListSet.Add("ParentTable", this._bellatorGridAggregates);
			gridAggregates.DataSource = this._bellatorGridAggregates;

			#region Column_Customization

				gridAggregates.TableDescriptor.Columns["Name"].ReadOnly = true;

				// EquipmentTypeID_ComponentName is the related display column for EquipmentTypeID;
				// it is made read-only like Name, so of the three columns only IsSelected is left
				// editable by these settings.
				gridAggregates.TableDescriptor.Columns["EquipmentTypeID_ComponentName"].ReadOnly = true;
			
			// ExclusiveChoiceList false lets the cell show text that is not one of its list
			// choices.
			gridAggregates.TableDescriptor.Columns["EquipmentTypeID_ComponentName"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			
			gridAggregates.TableDescriptor.Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;			
			

			#endregion Column_Customization
			gridAggregates.ResumeLayout(false);
			#endregion Syncfusion grid banding for group control

				#endregion Syncfusion GroupControl for Aggregates
			// The sort-permission handler is shared with the plant-items grid. Each call of
			// BindAggregates adds these four handlers again, so a second call would make every
			// handler run twice per event.
			gridAggregates.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridPlantItems_TableControlQueryAllowSortColumn);

			gridAggregates.TableControl.MouseUp+=new MouseEventHandler(this.TableControl_MouseUp);

			this.gridAggregates.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridAggregates_QueryCellStyleInfo);

			this.gridAggregates.SaveCellText+=new GridCellTextEventHandler(gridAggregates_SaveCellText);
		}
		#endregion GridAggregates
		#region private event handlers

		/// <summary>
		/// Rebuilds the plant-item grid from _bellatorSiteComps2, hiding items whose master component
		/// type is unselected, then refreshes the property lists.
		/// </summary>
		private void checkPlantItems()
		{
			// selectCount counts selected master components plus site items whose master type is
			// not in _bellatorMasterComponents; filtering happens only when it is non-zero.
			int selectCount = 0;
			bool isDuplicate=false;
			BELLATORSiteComponents bellatorSitendPlantCollection = new BELLATORSiteComponents();
			BELLATORSiteComponents bellatorSiteCollection = new BELLATORSiteComponents();
			// With no source list the method returns before touching the grid, leaving the
			// previous rows shown.
			if (this._bellatorSiteComps2 == null) return;
			_bellatorSiteComp =
				new BELLATORSiteComponent[this._bellatorSiteComps2.Count];

			// Snapshot of _bellatorSiteComps2 kept in the _bellatorSiteComp field and used as the
			// source of the loop below.
			this._bellatorSiteComps2.CopyTo(_bellatorSiteComp, 0);

			// Removes duplicates by SiteComponentID, keeping the first item seen. An item whose
			// SiteComponentID is null is never marked a duplicate, so every such item is kept.
			foreach (BELLATORSiteComponent bellatorSite in this._bellatorSiteComp)
			{
				isDuplicate = false;
				foreach (BELLATORSiteComponent bellatorSitendPlant in bellatorSiteCollection)
				{
					//null pointer exception when the master has null component
					if (bellatorSite.SiteComponentID != null)
					{
						if (bellatorSite.SiteComponentID.Equals(bellatorSitendPlant.SiteComponentID))
						{
							isDuplicate = true;
							break;
						}
					}
				}
				if (!isDuplicate) bellatorSiteCollection.Add(bellatorSite);
			}

			// IDs of all master components, used below to find site items whose type matches no
			// master at all.
			ArrayList arrMaterComponents = new ArrayList();
			
			// Example: masters A (selected) and B (not selected), site items x of type A, y of
			// type B and z of type C. A raises selectCount to 1; y is queued for removal.
			foreach (BELLATORMasterComponent bellatorMasterComponent in this._bellatorMasterComponents)
			{
				arrMaterComponents.Add(bellatorMasterComponent.ID);
				if (!bellatorMasterComponent.IsSelected)
				{
					foreach (BELLATORSiteComponent bellatorSite in bellatorSiteCollection)
					{
						if (bellatorSite.MasterComponentType != null)
						{
							if (bellatorSite.MasterComponentType.Equals(bellatorMasterComponent.ID))
							{
								bellatorSitendPlantCollection.Add(bellatorSite);
							}
						}
					}
				}
				else
					selectCount++;
			}
			// Continuing the example, z's type C is not a master ID, so z is queued and
			// selectCount becomes 2. Items with a null MasterComponentType are never queued.
			foreach (BELLATORSiteComponent bellatorSite in bellatorSiteCollection)
			{
				if (bellatorSite.MasterComponentType != null)
				{
					if (!arrMaterComponents.Contains(bellatorSite.MasterComponentType))
					{
						bellatorSitendPlantCollection.Add(bellatorSite);
						selectCount++;
					}
				}

			}
			// Here y and z are removed and only x is shown. If no master is selected and every
			// item's type is a known master, selectCount stays 0 and every item stays, even those
			// of unselected types.
			if (selectCount != 0)
			{
				foreach (BELLATORSiteComponent bellatorSite in bellatorSitendPlantCollection)
				{
					bellatorSiteCollection.Remove(bellatorSite);
				}
			}

			// The bound list is cleared and refilled in place, so the grid keeps its data binding
			// while its rows change.
			gridPlantItems.CurrencyManager.List.Clear();
			foreach (BELLATORSiteComponent bellatorSiteComponent in bellatorSiteCollection)
			{
				gridPlantItems.CurrencyManager.List.Add(bellatorSiteComponent);
			}
			gridPlantItems.TableDescriptor.Columns["Name"].ReadOnly = true;
			gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].ReadOnly = true;
			gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			
			gridPlantItems.TableDescriptor.Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
			
			// Property lists are rebuilt after the plant items, then the aggregates' master
			// components and properties are added to them.
			createMasterAndSiteSpecificProperties();
			createAggregateProperties();

		}

		/// <summary>
		/// Sets the check state on the node and, depth first, on every descendant at any depth.
		/// </summary>
		private void CheckUncheckAllItemsForTreeView(TreeNode winTreeNode, bool boolStatus)
		{
			winTreeNode.Checked = boolStatus;
			foreach (TreeNode winTreeNode1 in winTreeNode.Nodes)
			{
				winTreeNode1.Checked = boolStatus;
				if (winTreeNode1.Nodes.Count > 0)
				{
					CheckUncheckAllItemsForTreeView(winTreeNode1, boolStatus);
				}
			}
		}

		/// <summary>
		/// Rebuilds the aggregate grid list: an aggregate is listed when its EquipmentTypeID equals
		/// the ID of a selected master component, once for each such master.
		/// </summary>
		private void checkAggregates()
		{
			this._bellatorGridAggregates.Clear();
			foreach (BELLATORMasterComponent bellatorMasterComp in _bellatorMasterComponents)
			{
				if (bellatorMasterComp.IsSelected)
				{
					foreach (BELLATORAggregate bellatorAgg in _bellatorAggregates)
					{
						if (bellatorAgg.EquipmentTypeID == bellatorMasterComp.ID)
						{
							this._bellatorGridAggregates.Add(bellatorAgg);
						}
					}
				}
			}
		}
	
		/// <summary>
		/// For each selected aggregate, adds its master component to _bellatorMasterComponents2 and
		/// its master properties to _bellatorMasterProperties, skipping entries already present so
		/// repeated calls add no duplicates.
		/// </summary>
		private void createAggregateProperties()
		{
			foreach(BELLATORAggregate bellatorAggregate in this._bellatorGridAggregates)
			{
				if(bellatorAggregate.IsSelected)
				{
					BELLATORMasterComponent bellatorMasterComp = _bellatorMasterComponents.GetMasterComponentByID(bellatorAggregate.EquipmentTypeID);
					if(!this._bellatorMasterComponents2.Contains(bellatorMasterComp))
					{
						this._bellatorMasterComponents2.Add(bellatorMasterComp);
					}
					BELLATORAggregateProperties bellatorAggregateProps = _bellatorAggregateProperties.FilterPropertiesByAggregate(bellatorAggregate.AggregateID);
					foreach(BELLATORAggregateProperty bellatorAggregateProp in bellatorAggregateProps)
					{
						BELLATORMasterProperty bellatorMasterProp = bellatorMasterProperties.GetMasterPropertyByID(bellatorAggregateProp.MasterPropertyID);
						// With bImplementer set every property of the aggregate is added;
						// otherwise only properties with IsExposed set are.
						if(bImplementer)
						{
							if(!this._bellatorMasterProperties.Contains(bellatorMasterProp))
								this._bellatorMasterProperties.Add(bellatorMasterProp);
						}
						else
						{
							if(bellatorMasterProp.IsExposed)
							{
								if(!this._bellatorMasterProperties.Contains(bellatorMasterProp))
									this._bellatorMasterProperties.Add(bellatorMasterProp);
							}
						}

					}
				}
			}
		}
		#endregion

		#region IUI Controls Grid State
		/// <summary>
		/// Any move of the current cell reruns the full plant-item filtering.
		/// </summary>
		private void gridPlantItems2_CurrentCellChanged(object sender, System.EventArgs e)
		{
			this.checkPlantItems();
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The static run start and end times are copied to the text boxes on every repaint of
			// the panel.
			textBox1.Text = InputOutputViews.sRunStartTime;
			textBox2.Text=InputOutputViews.sRunEndTime;
		}

		private void InputOutputViews_Load(object sender, System.EventArgs e)
		{
			_rsProperties = new ResultPropertiesWindow();
		_rsComponents = new ResultPropertiesWindow();
			// Existing bindings are cleared first because WinForms rejects a second binding to the
			// same "Text" property.
			this.txtRunStartTime.DataBindings.Clear();
			this.txtRunEndTime.DataBindings.Clear();
			this.txtRunStartTime.DataBindings.Add("Text", this._bellatorApp.ActiveRunControlSet.DataWindowObj, "StartTimeValue");
			this.txtRunEndTime.DataBindings.Add("Text", this._bellatorApp.ActiveRunControlSet.DataWindowObj, "EndTimeValue");
			this.pnlRun.Visible = false;

			if (this._siteComponents == null)
			{
				this._siteComponents = new BELLATORSiteComponents();
			}

			this.cmbMasterPlantItem.DataSource = this._bellatorSearchTables;
			this.cmbMasterPlantItem.DisplayMember ="TableName"; 
			this.cmbMasterPlantItem.ValueMember = "ID";

			this.cmbOpen.DataSource = this._bellatorSearchCriterias;
			this.cmbOpen.DisplayMember ="Name"; 
			this.cmbOpen.ValueMember = "ID";
			// Criteria "0" is selected at load when it exists; picking it later in cmbOpen only
			// resets the screen.
			BELLATORSearchCriteria bellatorSearchCriteria = this._bellatorSearchCriterias.GetSearchCriteriaByID("0");
			if(bellatorSearchCriteria!=null) 
				this.cmbOpen.SelectedItem = bellatorSearchCriteria;
			
			// Saved docking layout and filter panel grid settings are restored, and the main
			// frame's results filter bar is hidden while this view loads.
			this.dockingManager1.LoadDockState();
			ApplicationPersistanceUtil.ApplyGridSettings(this.pnlFilterSection, this, 200);
			Bar barFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
			this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(barFilter, false);
		}

		#endregion

		private void cmbOpen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// While bFlag is false the event only sets it and returns, so exactly one
				// selection change is ignored before criteria start loading.
				if(!this.bFlag) 
				{
					this.bFlag = true;
					return;
				}
			
				BELLATORSearchCriteria bellatorOpenFile = cmbOpen.SelectedItem as BELLATORSearchCriteria;
				if(bellatorOpenFile==null) return;
				// Every tree level is unchecked from the root and the shared selection lists and
				// master flags are cleared, so the chosen criteria loads onto an empty state.
				this.trvLevels.SelectedNode =this.trvLevels.Nodes[0];
				this.CheckUncheckAllItemsForTreeView(this.trvLevels.SelectedNode,false);
				TreeViewUtility.TreeViewColorConversion(this.trvLevels.SelectedNode);

				this._bellatorSiteComps.Clear();
				this._bellatorMasterComponents2.Clear();
				this._bellatorMasterProperties.Clear();
				this.siteComponentPlantSpecific.Clear();
				this.siteComponentPlantSpecificProps.Clear();
				this._bellatorGridAggregates.Clear();
				this.arLevels.Clear();
				foreach(BELLATORMasterComponent bellatorMasterComp in this._bellatorMasterComponents)
				{
					bellatorMasterComp.IsSelected=false;
				}
				// All component types are checked as the default; a criteria other than "0"
				// replaces this below with its own type set.
				for (int j = 0; j < checkedListBox1.Items.Count; j++)
				{
					checkedListBox1.SetItemCheckState(j,CheckState.Checked);
				}
				if(!bellatorOpenFile.ID.Equals("0"))
				{

				// The three lists are narrowed by a filter string; for ID 5 it reads
				// SearchCriteriaID = '5'.
				this._SearchModes.ItemFilter ="SearchCriteriaID = '" + bellatorOpenFile.ID + "'";
				this._SearchLevels.ItemFilter ="SearchCriteriaID = '" + bellatorOpenFile.ID + "'";
				this._SearchCriteriaItems.ItemFilter ="SearchCriteriaID = '" + bellatorOpenFile.ID + "'";

				BELLATORSearchCriteriaItemProperties bellatorCriteriaItemProps = this._SearchCriteriaItemProperties.FilterItemsBySearchCriteriaID(bellatorOpenFile.ID);
				BELLATORSearchCriteriaAggregateItems bellatorCriteriaItemAggs = this._SearchCriteriaAggregateItems.FilterAggregateItemsBySearchCriteriaID(bellatorOpenFile.ID);


				BELLATORSearchCriteriaComponentTypes bellatorSearchComponentTypes = 
				this._SearchCriteriaComponentTypes.FilterCompTypesBySearchCriteriaID(bellatorOpenFile.ID);

				BELLATORSearchCriteriaMasterItems bellatorSearchMasterItems = 
				this._SearchCriteriaMasterItems.FilterMasterItemsBySearchCriteriaID(bellatorOpenFile.ID);

				// Only component types stored with the criteria end up checked, matched on the
				// list item's text against the type name; the break checks just the first entry
				// with that name.
				for (int j = 0; j < checkedListBox1.Items.Count; j++)
				{
					checkedListBox1.SetItemCheckState(j, CheckState.Unchecked);
				}
				foreach(BELLATORSearchCriteriaComponentType bellatorSearchASSName  in bellatorSearchComponentTypes)
				{
					for(int j=0;j<checkedListBox1.Items.Count;j++)
					{
						if(checkedListBox1.Items[j].ToString() == this.bellatorComptypes.
							GetComponentTypeByID(bellatorSearchASSName.ComponentType).Name)
						{
							checkedListBox1.SetItemCheckState(j,CheckState.Checked);
							break;
						}
					}
				}

				foreach(BELLATORSearchCriteriaMasterItem bellatorSearchMasterItem in bellatorSearchMasterItems)
				{
					foreach(BELLATORMasterComponent bellatorMasterComp in _bellatorMasterComponents)
					{	
						if(bellatorMasterComp.ID == bellatorSearchMasterItem.ComponentID)
						{
							bellatorMasterComp.IsSelected = true;
						}
					}
				}
				
				// Keyed by LevelID so each stored level appears once; only membership is used
				// below.
				Hashtable distinctHash = new Hashtable();
				foreach (BELLATORSearchCriteriaLevel bellatorSearchLevels in this._SearchLevels)
				{
					if (!distinctHash.Contains(bellatorSearchLevels.LevelID))
					{
						distinctHash.Add(bellatorSearchLevels.LevelID, bellatorSearchLevels);
					}
				}
				this.trvLevels.SelectedNode = this.trvLevels.Nodes[0];
				
				//Convert all the tree nodes to list.
				System.Collections.Generic.List<TreeNode> listTree = new System.Collections.Generic.List<TreeNode>();
				listTree.Add(this.trvLevels.SelectedNode);
				GetAllTreeLevels(this.trvLevels.SelectedNode,ref listTree);
				// Walks the flattened node list from the root, checking and recoloring each node
				// whose level is in the criteria and making each visited node the selection in
				// turn.
				for(int i =trvLevels.SelectedNode.Index ;i<this.trvLevels.GetNodeCount(true);i++)
				{
					TreeNode treeNode = listTree[i];
					BELLATORLevel bellatorLevel = listTree[i].Tag as BELLATORLevel;
					
					if (distinctHash.Contains(bellatorLevel.LevelID))
					{
						//Current Level is checked
						treeNode.Checked = true;
						TreeViewUtility.TreeViewColorConversion(treeNode);
					}
					treeNode.TreeView.SelectedNode = treeNode;
				}
				this.trvLevels.SelectedNode = this.trvLevels.Nodes[0];

				//For Filters
				foreach(BELLATORSearchCriteriaItem bellatorSearchCriteriaItem in this._SearchCriteriaItems)
				{
					// A site component whose ID is a criteria item is marked selected; matching
					// properties are marked selected and take the stored UIUomID, and the
					// component is added once to siteComponentPlantSpecific.
					foreach(BELLATORSiteComponent bellatorSiteComponent in this._bellatorSiteComps)
					{
						if(bellatorSearchCriteriaItem.ItemID.Equals(bellatorSiteComponent.SiteComponentID))
						{
							bellatorSiteComponent.IsSelected =true;
							foreach(BELLATORSiteComponentProperty bellatorSiteCompProp in bellatorSiteComponent.Properties)
							{
								foreach(BELLATORSearchCriteriaItemProperty bellatorSiteCompItemProp in bellatorCriteriaItemProps)
								{
									if(bellatorSiteCompItemProp.ItemPropertyID==bellatorSiteCompProp.ID)
									{
										bellatorSiteCompProp.IsSelected=true;
										bellatorSiteCompProp.UIUomID = bellatorSiteCompItemProp.UIUomID;
										if(!this.siteComponentPlantSpecific.Contains(bellatorSiteComponent))
											this.siteComponentPlantSpecific.Add(bellatorSiteComponent);
									}
								}
							// Every property of a matched component is appended here, whether or
							// not it matched a stored property.
							this.siteComponentPlantSpecificProps.Add(bellatorSiteCompProp);
							}
						}
					}
				}
				createMasterAndSiteSpecificProperties();

				// All master properties are cleared first so only those stored with the criteria
				// end up selected, each with its stored unit.
				foreach(BELLATORMasterProperty bellatorMasterProp in _bellatorMasterProperties)
				{
					bellatorMasterProp.IsSelected=false;
				}
				foreach(BELLATORSearchCriteriaItemProperty bellatorSearchCriteriaProp in bellatorCriteriaItemProps)
				{
					foreach(BELLATORMasterProperty bellatorMasterProp in _bellatorMasterProperties)
					{
						if(bellatorSearchCriteriaProp.ItemPropertyID == bellatorMasterProp.PropID)
						{
							bellatorMasterProp.IsSelected=true;
							bellatorMasterProp.UIUomID = bellatorSearchCriteriaProp.UIUomID;
						}
					}
				}

				//For Aggregates				
				foreach(BELLATORAggregate bellatorAggItem in this._bellatorAggregates)
				{
					foreach(BELLATORSearchCriteriaAggregateItem bellatorCriteriaAggItems in bellatorCriteriaItemAggs)
					{
						if(bellatorCriteriaAggItems.AggregateItemID == bellatorAggItem.AggregateID)
						{
							bellatorAggItem.IsSelected=true;
							this._bellatorGridAggregates.Add(bellatorAggItem);
							break;
						}
					}
				}

				}
				// A freshly loaded criteria counts as unchanged, and _isLastQuerySaved is set to
				// false.
				this.gridPlantItems.Refresh();
				this.trvLevels.Refresh();
				this.IsChanged = false;
				this._isLastQuerySaved =false;
			}
			catch(Exception exc)
			{
				// Any exception is logged at error level and the method returns, leaving whatever
				// reset and reloading had already been done.
				Logger.LogMessage(typeof(InputOutputViews), " SearchResult Query: " + exc.Message, Logger.Level.ERROR);
				return;
			}
		}

		private void cmbMasterPlantItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
