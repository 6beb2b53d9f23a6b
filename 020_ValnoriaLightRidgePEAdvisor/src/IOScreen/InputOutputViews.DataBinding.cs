/*
 * Loads the screen's business-object collections from the database and binds them to a tree view,
 * a checked list box and four Syncfusion grouping grids, where the user picks plant items, master
 * plant items and their properties. InitDataSource must run first, because it recreates every
 * collection that the bind methods later pass to the grids as DataSource or SourceListSet entries.
 * PopulateLevels turns flat level and level-link records into one nested TreeNode hierarchy rooted
 * at level "0". The two property grids are master-details views whose child rows are joined to
 * parent rows through a relation named "Properties". The bind methods also attach the sort, mouse,
 * cell-style, save-text and key handlers that react to the user's edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	public partial class InputOutputViews : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer, Valnoria.BusinessObjects.ILRRUISpecificContainer
	{
		private void btnSaveView_Click(object sender, System.EventArgs e)
		{
		    // Code for Saving the query build by the user
			SaveQuery();
		}

        /// <summary>
        /// Method to clear all the BO's and load up the data from Database again
        /// </summary>
        private void InitDataSource()
        {

            // Old collections are emptied before their fields are replaced, so any control still
            // holding an old instance sees it empty. The null checks cover the first call, when
            // nothing has been created yet.
            if (_bellatorLevels != null)
                _bellatorLevels.Clear();
            if (_bellatorLevelLinks != null)
                _bellatorLevelLinks.Clear();
            if (_bellatorModes != null)
                _bellatorModes.Clear();
            if (_bellatorSiteComps != null)
                _bellatorSiteComps.Clear();
            if (_bellatorSearchTables != null)
                _bellatorSearchTables.Clear();
            if (_bellatorResultViewTemplates != null)
                _bellatorResultViewTemplates.Clear();
            if (_bellatorSearchCriterias != null)
                _bellatorSearchCriterias.Clear();
            if (bellatorComptypes != null)
                bellatorComptypes.Clear();
            if (_bellatorAggregates != null)
                _bellatorAggregates.Clear();
            if (_bellatorAggregateProperties != null)
                _bellatorAggregateProperties.Clear();
            if (_bellatorAggregatePropertyValues != null)
                _bellatorAggregatePropertyValues.Clear();

            // From here on, each field gets a new instance. The PopulateCollection(collection,
            // false) calls fill a collection from the database with no WHERE clause. Collections
            // that are only constructed, such as _bellatorSiteComps, _bellatorSiteComps3 and
            // _bellatorMasterComponents2, are left empty by this method.
            _bellatorLevels = new BELLATORLevels();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorLevels, false);
            _bellatorLevelLinks = new BELLATORLevelLinks();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorLevelLinks, false);
            _bellatorSiteComps = new BELLATORSiteComponents();
            _bellatorSiteComps3 = new BELLATORSiteComponents();
            _bellatorSearchCriterias = new BELLATORSearchCriterias();
            // Only criteria whose Source is 'I/O' or null are read. The result of
            // FilterForUserByUserID then replaces the field, so the field holds the user-filtered
            // collection rather than the one just populated.
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriterias, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            _bellatorSearchCriterias = _bellatorSearchCriterias.FilterForUserByUserID();
            _bellatorMasterComponents = new BELLATORMasterComponents();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorMasterComponents, false);
            _bellatorMasterComponents2 = new BELLATORMasterComponents();
            _bellatorMasterProperties = new BELLATORMasterProperties();
            // The field without the underscore takes the model's shared master component property
            // collection; this is a reference to the model's object, not a database read.
            bellatorMasterProperties = BELLATORModel.MasterComponentPropertiesObj;
            bellatorComptypes = new BELLATORComponentTypes();
            _bellatorApp.DBManagerObj.PopulateCollection(bellatorComptypes, false);
            // Taken from a Clone of the model's site components rather than read from the
            // database. The as cast yields null if Clone returns any other type.
            siteComponents2 = BELLATORModel.SiteComponentsObj.Clone() as BELLATORSiteComponents;

            siteComponentPlantSpecificProps = new BELLATORSiteComponentProperties();
            siteComponentPlantSpecific = new BELLATORSiteComponents();
            _bellatorAggregates = new BELLATORAggregates();
            
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorAggregates, false);
            
            // _bellatorGridAggregates and _bellatorResultAggregates start empty, unlike
            // _bellatorAggregates, which is read from the database above.
            _bellatorGridAggregates = new BELLATORAggregates();
            _bellatorAggregateProperties = new BELLATORAggregateProperties();

            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorAggregateProperties, false);
            
            _bellatorAggregatePropertyValues = new BELLATORAggregatePropertyValues();
            
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorAggregatePropertyValues, false);

            _bellatorResultAggregates = new BELLATORAggregates();
            
            // The _Search collections below are populated but are not created or cleared in this
            // method, so they must already be non-null when InitDataSource runs. The I/O source
            // clause is used for criteria, modes, criteria items and aggregate items. Levels, item
            // properties, master items and component types get an empty clause.
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriterias, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            
            _SearchCriterias = _SearchCriterias.FilterForUserByUserID();
            
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchModes, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);
            
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchLevels, "", false, true);
     
            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItems, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);

            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaItemProperties, "", false, true);

            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaAggregateItems, " WHERE (Source = 'I/O' OR  Source is null) ", false, true);

            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaMasterItems, "", false, true);

            _bellatorApp.DBManagerObj.PopulateCollection(_SearchCriteriaComponentTypes, "", false, true);
        }

        
        /// <summary>
        /// Appends one entry per component type name to checkedListBox1, in collection order, and
        /// marks each entry checked so that every type starts selected. The list is not cleared
        /// first. bellatorComptypes must already be loaded by InitDataSource, or reading Count
        /// throws.
        /// </summary>
        private void BindChkBoxListMastCompType()
        {
            for (int i = 0; i < bellatorComptypes.Count; i++)
            {
                BELLATORComponentType compType = bellatorComptypes[i];
                checkedListBox1.Items.Add(compType.Name, CheckState.Checked);
            }
        }
        
         /// <summary>
        /// Binds the Levels for tree view
        /// </summary>
        /// <param name="treeView"></param>
        /// <param name="levels"></param>
        /// <param name="levelLinks"></param>
        private bool PopulateLevels(TreeView treeView, Valnoria.LightRidge.BusinessObjects.BELLATORLevels levels, Valnoria.LightRidge.BusinessObjects.BELLATORLevelLinks levelLinks)
        {
            // Returns true once the whole hierarchy is attached to treeView. Any exception is
            // logged and makes the method return false. Because treeView.Nodes.Add is the last
            // step, a failure partway through leaves treeView unchanged.
            try
            {
                // htableLevel maps LevelID to its level. htableTree maps each parent ID to a node
                // built for it, with that parent's direct children as leaves.
                // htableLevelChildParent maps each child ID to its parent ID for the stitching
                // pass below.
                Hashtable htableLevel = new Hashtable();
                Hashtable htableTree = new Hashtable();

                Hashtable htableLevelChildParent = new Hashtable();
                foreach (BELLATORLevel level in levels)
                {
                    // A duplicate LevelID throws here, and a link to a level that is not in levels
                    // leaves a null BELLATORLevel, which throws when its Name is read.
                    htableLevel.Add(level.LevelID, level);
                }
                
                foreach (BELLATORLevelLink levelLink in levelLinks)
                {
                    // A child listed under two parents makes this Add throw a duplicate-key
                    // exception, which ends in a false return, so each level can have only one
                    // parent.
                    htableLevelChildParent.Add(levelLink.ChildID, levelLink.ParentID);
                    
                    // The first link for a parent builds that parent's node, and later links for
                    // the same parent add further leaves to it. The child is always added here as
                    // a plain leaf, even when it has children of its own; the next loop swaps such
                    // leaves for full subtrees.
                    if (htableTree.ContainsKey(levelLink.ParentID))
                    {
                        TreeNode treeNodeParent = htableTree[levelLink.ParentID] as TreeNode;
                        BELLATORLevel levelChild = htableLevel[levelLink.ChildID] as BELLATORLevel;
                        TreeNode treeNodeChild = new TreeNode(levelChild.Name);
                        treeNodeChild.Tag = levelChild;
                        treeNodeParent.Nodes.Add(treeNodeChild);
                    }
                    else
                    {
                        BELLATORLevel levelParent = htableLevel[levelLink.ParentID] as BELLATORLevel;
                        BELLATORLevel levelChild = htableLevel[levelLink.ChildID] as BELLATORLevel;
                        TreeNode treeNodeParent = new TreeNode(levelParent.Name);
                        treeNodeParent.Tag = levelParent;
                        TreeNode treeNodeChild = new TreeNode(levelChild.Name);
                        treeNodeChild.Tag = levelChild;
                        treeNodeParent.Nodes.Add(treeNodeChild);
                        htableTree.Add(levelLink.ParentID, treeNodeParent);
                    }
                }
                // Stitching pass: for each child that is itself a parent, its leaf under the
                // parent's node is replaced by the child's own subtree node. Example: links 0→A
                // and A→B give node 0 with leaf A, and node A with leaf B. For key A, the leaf A
                // under node 0 is replaced by node A, giving 0→A→B. Nodes are swapped as shared
                // objects, so Hashtable's unordered key enumeration gives the same tree in any
                // order.
                foreach (Object childKey in htableLevelChildParent.Keys)
                {
                    // IDs are cast to string here. A non-string ChildID or ParentID throws
                    // InvalidCastException, which is caught, so the method returns false.
                    string child = (string)childKey;
                    string parent = (string)htableLevelChildParent[childKey];
                    TreeNode ch = null;
                    TreeNode p = null;
                    if (htableTree.ContainsKey(child))
                    {
                        ch = htableTree[child] as TreeNode;
                    }
                    if (htableTree.ContainsKey(parent))
                    {
                        p = htableTree[parent] as TreeNode;
                    }

                    // When the child has no children of its own, ch stays null and its leaf is
                    // left as built.
                    if (p != null && ch != null)
                    {
                        int i = -1;
                        foreach (TreeNode th in p.Nodes)
                        {
                            // The leaf and the subtree node share the same BELLATORLevel object as Tag,
                            // so a reference comparison finds the slot to replace.
                            if (th.Tag == ch.Tag)
                            {
                                i = th.Index;
                                break;
                            }
                        }
                        if (!(i == -1))
                            p.Nodes[i] = ch;
                    }
                }
                // The root is the node built for the parent ID "0"; with no link under it, the
                // plant level "0" alone.
                TreeNode rootNode = htableTree["0"] as TreeNode ?? new TreeNode(((BELLATORLevel)htableLevel["0"]).Name) { Tag = htableLevel["0"] };
                // Nodes already in treeView are kept, and the new root is appended after them.
                treeView.Nodes.Add(rootNode);
                return true;
            }
            catch (Exception ex)
            {
                string exception = ex.Message.ToString(SymConverter.Culture);
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(InputOutputViews), "PopulateLevels:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Binds the DataSource for the Listview - BoundFieldWithCheckBox IsSelected column will be displayed
        /// </summary>
        private void BindGridPlantItems()
        {
            // First bind the Columns;
            Hashtable hashSelectableColumnNames = new Hashtable();

            // Layout is suspended while look and feel, columns, sort, widths and the data source
            // are set up. ResumeLayout(false) then resumes it without forcing an immediate layout
            // pass.
            this.gridPlantItems.SuspendLayout();

            SyncGridUtilities.InitializeGridLookAndFeel(this.gridPlantItems);

            // Only these names are passed as selectable to InitializeGridColumns, which builds the
            // grid's columns from the item type of _bellatorSiteComps.
            hashSelectableColumnNames.Add("IsSelected", null);
            hashSelectableColumnNames.Add("Name", null);
            hashSelectableColumnNames.Add("MasterComponentType", null);

            int sortId = this.gridPlantItems.TableDescriptor.SortedColumns.Add("Name");

            SyncGridUtilities.InitializeGridColumns(this.gridPlantItems, _bellatorSiteComps.ItemType, null, true, hashSelectableColumnNames);
            
            // Hash for the column names with the width
            Hashtable hashGridColumns = new System.Collections.Hashtable();

            // bind the column name with the width
            hashGridColumns.Add("IsSelected", 10);
            hashGridColumns.Add("Name", 30);
            hashGridColumns.Add("MasterComponentType", 30);
            
           //Set the column widths to grid
            SyncGridUtilities.InitializeGridColumnsWidth(this.gridPlantItems, hashGridColumns);

            // {RecordCount} is left in the caption text for the grid to replace with the current
            // number of records, between the two localized header strings.
            this.gridPlantItems.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_SITECOMPONENTS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            // Editing is allowed at table level so that the IsSelected cells can change, while
            // Name and the master component type name are set read-only below. Rows can be neither
            // added nor removed.
            this.gridPlantItems.TableDescriptor.AllowEdit = true;
            this.gridPlantItems.TableDescriptor.AllowNew = false;
            this.gridPlantItems.TableDescriptor.AllowRemove = false;
            // The site component collection is registered as ParentTable and is also bound as
            // DataSource, so the grid shows the collection object that InitDataSource created.
            this.gridPlantItems.SourceListSet.Add("ParentTable", _bellatorSiteComps);
            this.gridPlantItems.DataSource = _bellatorSiteComps;
            this.gridPlantItems.TableDescriptor.Columns["Name"].ReadOnly = true;
            this.gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].ReadOnly = true;
            // Turns off ExclusiveChoiceList on that read-only column and shows cell buttons on all
            // record field cells.
            this.gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            this.gridPlantItems.TableDescriptor.Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Show;
            
            this.gridPlantItems.ResumeLayout(false);

            // Sort permission, mouse-up, cell style and save-text handlers for this grid. The sort
            // handler is also used by the two property grids below.
            this.gridPlantItems.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridPlantItems_TableControlQueryAllowSortColumn);
            this.gridPlantItems.TableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(TableControl_MouseUp);
            this.gridPlantItems.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(this.gridPlantItems_QueryCellStyleInfo);
            this.gridPlantItems.SaveCellText += new GridCellTextEventHandler(gridPlantItems_SaveCellText);
        }

        /// <summary>
        /// Binds the Grid for Master Plant Items - BoundFieldWithCheckBox IsSelected column will be displayed
        /// </summary>
        private void BindGridMasterPlantItems()
        {
            // First bind the Columns;
            Hashtable hashSelectableColumnNames = new System.Collections.Hashtable();

            // Same setup as the plant items grid, with these differences: the sort is added before
            // the look-and-feel call, no ParentTable entry is registered, and no event handlers
            // are attached.
            this.gridMasterPlantItems.SuspendLayout();

            int sortId = this.gridMasterPlantItems.TableDescriptor.SortedColumns.Add("ComponentName");
            SyncGridUtilities.InitializeGridLookAndFeel(this.gridMasterPlantItems);

            hashSelectableColumnNames.Add("IsSelected", null);
            hashSelectableColumnNames.Add("ComponentName", null);
            
            SyncGridUtilities.InitializeGridColumns(this.gridMasterPlantItems, _bellatorMasterComponents.ItemType, null, true, hashSelectableColumnNames);
            
            
            Hashtable hashGridColumns = new System.Collections.Hashtable();

            hashGridColumns.Add("IsSelected", 15);
            hashGridColumns.Add("ComponentName", 67);
            SyncGridUtilities.InitializeGridColumnsWidth(this.gridMasterPlantItems, hashGridColumns);

            this.gridMasterPlantItems.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_MASTER_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridMasterPlantItems.TableDescriptor.AllowEdit = true;
            this.gridMasterPlantItems.TableDescriptor.AllowNew = false;
            this.gridMasterPlantItems.TableDescriptor.AllowRemove = false;
            this.gridMasterPlantItems.TableDescriptor.Columns["ComponentName"].ReadOnly = true;
            // The data source is bound after the columns, widths and read-only flag are
            // configured. Only IsSelected is left editable among the selectable columns.
            this.gridMasterPlantItems.DataSource = _bellatorMasterComponents;
            
            this.gridMasterPlantItems.ResumeLayout(false);
        }

		
        /// <summary>
        /// Builds a master-details grid. Each master component in _bellatorMasterComponents2 is a
        /// parent row, and its rows from _bellatorMasterProperties appear nested under it. On the
        /// parent level, ComponentName is the only selectable column; on the child level, Name and
        /// IsSelected are the selectable columns. Key, mouse, style and save-text handlers are
        /// attached after layout resumes.
        /// </summary>
        private void BindGridProperties()
		{
            this.gridProperties2.SuspendLayout();
            Hashtable hashSelectableColumnNames = new System.Collections.Hashtable();
            Hashtable hashGridColumns = new System.Collections.Hashtable();

            SyncGridUtilities.InitializeGridLookAndFeel(this.gridProperties2);
            hashSelectableColumnNames.Add("ComponentName", null);

            // Relations and record filters from any earlier binding are cleared, so the relation
            // added below is the only one on the table.
            this.gridProperties2.TableDescriptor.Relations.Clear();
            SyncGridUtilities.InitializeGridColumns(this.gridProperties2, _bellatorMasterComponents2.ItemType, null, true, hashSelectableColumnNames);
            
            this.gridProperties2.TableDescriptor.RecordFilters.Clear();
            this.gridProperties2.TopLevelGroupOptions.ShowFilterBar = false;
            this.gridProperties2.TableDescriptor.AllowNew = false;
            // The edit, new and remove flags are set here and again after binding. The later
            // values, which turn editing off on the parent table, are the ones in effect.
            this.gridProperties2.TableDescriptor.AllowRemove = true;
            this.gridProperties2.TableDescriptor.AllowEdit = true;

            this.gridProperties2.TableDescriptor.Relations.Clear();
            this.gridProperties2.Engine.SourceListSet.Add("ParentTable", _bellatorMasterComponents2);
            this.gridProperties2.DataSource = _bellatorMasterComponents2;

            this.gridProperties2.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_MASTER_PLANT_ITEMS") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridProperties2.TableDescriptor.AllowEdit = false;
            this.gridProperties2.TableDescriptor.AllowNew = false;
            this.gridProperties2.TableDescriptor.AllowRemove = false;

            // The child table name "Properties" must match the name under which
            // _bellatorMasterProperties is added to SourceListSet below. Rows are linked by parent ID
            // to child ComponentID.
            Syncfusion.Windows.Forms.Grid.Grouping.GridRelationDescriptor gridRD = new Syncfusion.Windows.Forms.Grid.Grouping.GridRelationDescriptor("Properties");
            gridRD.ChildTableName = "Properties";
            gridRD.RelationKeys.Add("ID", "ComponentID");
            gridRD.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
            gridRD.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.Blue;
            gridRD.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            gridRD.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            // ShowDisabledFields keeps the relation key fields visible but not editable.
            this.gridProperties2.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDisabledFields;

            gridRD.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            this.gridProperties2.TableDescriptor.Relations.Add(gridRD);

            // The nested tables show no filter bar and no add-new row before or after their
            // records.
            this.gridProperties2.NestedTableGroupOptions.ShowFilterBar = false;
            this.gridProperties2.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridProperties2.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = false;

            this.gridProperties2.Engine.SourceListSet.Add("Properties", _bellatorMasterProperties);
            // Current-cell key-down and key-press handlers are attached only to this grid.
            this.gridProperties2.TableControlCurrentCellKeyDown += new GridTableControlKeyEventHandler(gridProperties2_TableControlCurrentCellKeyDown);
            this.gridProperties2.TableControlCurrentCellKeyPress += new GridTableControlKeyPressEventHandler(gridProperties2_TableControlCurrentCellKeyPress);

            Hashtable properties = new Hashtable();
            
            properties.Add("Name", null);
            properties.Add("IsSelected", null);
            hashGridColumns.Add("IsSelected", 5);
            hashGridColumns.Add("Name", 40);
            // This overload sets up the columns of the child table descriptor from the property
            // item type, with Name and IsSelected as selectable columns and widths 5 and 40.
            SyncGridUtilities.InitializeGridColumns(this.gridProperties2, gridRD.ChildTableDescriptor, _bellatorMasterProperties.ItemType, hashGridColumns, false, null, properties, true);
            
            this.gridProperties2.ResumeLayout(false);

            // The parent ComponentName width is set to 170 after the generic column setup, so this
            // value replaces whatever width that setup gave it.
            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col = this.gridProperties2.TableDescriptor.Columns["ComponentName"];
            col.Width = 170;
           
            // The sort query handler is the one written for gridPlantItems. The mouse-up handler
            // is this grid's own variant.
            this.gridProperties2.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(this.gridPlantItems_TableControlQueryAllowSortColumn);
            this.gridProperties2.TableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(TableControl_MouseUp1);
            this.gridProperties2.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(this.gridProperties2_QueryCellStyleInfo);
            this.gridProperties2.SaveCellText += new GridCellTextEventHandler(gridProperties2_SaveCellText);
        }

        /// <summary>
        /// Binds the grid of the plant specific Site Components with their properties
        /// </summary>
        private void BindGridPlantSpecficProperties()
        {
            // Mirrors BindGridProperties for plant-specific site components. Parent rows come from
            // siteComponentPlantSpecific and nested rows from siteComponentPlantSpecificProps,
            // joined on the parent SiteComponentID and the child ComponentID. Only Name is passed
            // as a selectable column for the parent rows.
            this.gridSiteSpecificProperties.SuspendLayout();
            Hashtable hashSelectableColumnNames = new System.Collections.Hashtable();
            Hashtable hashGridColumns = new System.Collections.Hashtable();

            SyncGridUtilities.InitializeGridLookAndFeel(this.gridSiteSpecificProperties);
            hashSelectableColumnNames.Add("Name", null);

            this.gridSiteSpecificProperties.TableDescriptor.Relations.Clear();
            SyncGridUtilities.InitializeGridColumns(this.gridSiteSpecificProperties, siteComponentPlantSpecific.ItemType, null, true, hashSelectableColumnNames);
            
            this.gridSiteSpecificProperties.TableDescriptor.RecordFilters.Clear();
            this.gridSiteSpecificProperties.TableDescriptor.AllowNew = false;
            this.gridSiteSpecificProperties.TableDescriptor.AllowRemove = true;
            this.gridSiteSpecificProperties.TableDescriptor.AllowEdit = true;

            this.gridSiteSpecificProperties.TableDescriptor.Relations.Clear();
            this.gridSiteSpecificProperties.Engine.SourceListSet.Add("ParentTable", siteComponentPlantSpecific);
            this.gridSiteSpecificProperties.DataSource = siteComponentPlantSpecific;

            // Unlike the other grids, the caption is set through the table descriptor's group
            // options, and it uses the attributes header rather than the master plant items
            // header.
            this.gridSiteSpecificProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridSiteSpecificProperties.TableDescriptor.AllowEdit = false;
            this.gridSiteSpecificProperties.TableDescriptor.AllowNew = false;
            this.gridSiteSpecificProperties.TableDescriptor.AllowRemove = false;

            // The relation name, ChildTableName and the SourceListSet key added below are all
            // "Properties"; the nested rows are found by that shared name.
            Syncfusion.Windows.Forms.Grid.Grouping.GridRelationDescriptor gridRDs = new Syncfusion.Windows.Forms.Grid.Grouping.GridRelationDescriptor("Properties");
            gridRDs.ChildTableName = "Properties";
            gridRDs.RelationKeys.Add("SiteComponentID", "ComponentID");
            gridRDs.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
            gridRDs.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = System.Drawing.Color.Blue;
            gridRDs.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            gridRDs.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            this.gridSiteSpecificProperties.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDisabledFields;

            gridRDs.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
            this.gridSiteSpecificProperties.TableDescriptor.Relations.Add(gridRDs);

            this.gridSiteSpecificProperties.NestedTableGroupOptions.ShowFilterBar = false;
            this.gridSiteSpecificProperties.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteSpecificProperties.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = false;

            // The child list is registered after the relation is added, under the same name as
            // ChildTableName.
            this.gridSiteSpecificProperties.Engine.SourceListSet.Add("Properties", siteComponentPlantSpecificProps);
            
            Hashtable properties = new Hashtable();

            
            properties.Add("Name", null);
            properties.Add("IsSelected", null);
            hashGridColumns.Add("IsSelected", 10);
            hashGridColumns.Add("Name", 95);
            // The child table gets Name and IsSelected as selectable columns, with widths 10 and
            // 95.
            SyncGridUtilities.InitializeGridColumns(this.gridSiteSpecificProperties, gridRDs.ChildTableDescriptor, siteComponentPlantSpecificProps.ItemType, hashGridColumns, false, null, properties, true);
            
            this.gridSiteSpecificProperties.ResumeLayout(false);
            // The parent Name column gets a fixed width of 168, set after the generic column setup
            // and after layout resumes.
            Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col = this.gridSiteSpecificProperties.TableDescriptor.Columns["Name"];
            col.Width = 168;

            // Handlers are wired as in BindGridProperties, except that no key handlers are
            // attached and mouse-up goes to TableControl_MouseUp2.
            this.gridSiteSpecificProperties.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(this.gridPlantItems_TableControlQueryAllowSortColumn);
            this.gridSiteSpecificProperties.TableControl.MouseUp += new System.Windows.Forms.MouseEventHandler(TableControl_MouseUp2);
            this.gridSiteSpecificProperties.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(this.gridSiteSpecificProperties_QueryCellStyleInfo);
            this.gridSiteSpecificProperties.SaveCellText += new GridCellTextEventHandler(gridSiteSpecificProperties_SaveCellText);
        }
    }
}
