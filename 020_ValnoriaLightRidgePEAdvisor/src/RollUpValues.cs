/*
 * Lets the user tick plant levels in a tree built from parent–child level links, then on the
 * execute button builds a grid of stored roll-up values, with one row per roll-up type and one
 * column per ticked level and project mode. The constructor loads levels, level links and roll-up
 * types and builds the tree, and trvLevels_AfterCheck keeps selectedLevels in tick order.
 * button1_Click creates a fresh grid and runs CreateHeader, HideDefauleModeCol and
 * PopulteRollUpValues in that order, because the later two index the header lists that
 * CreateHeader fills. Each grid is paired with a GridControlManager in gridManagerHash, which the
 * cell handlers and Export/Print use. Picking a new unit in the UOM column converts that row's
 * shown values, and Save commits changed roll-up values and reloads them.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Level Rollup Values
	/// </summary>
	public class RollUpValues : Form ,ILRRUIContainer
	{
		/// <summary>
		/// The grid layout: row 0 is the header row, row 1 holds level names and row 2 mode names;
		/// column 1 holds roll-up type names and column 2 their UOM. Data starts at row 3 and
		/// column 3, so data row r maps to list index r - 3 and data column c to index c - 3.
		/// </summary>
		private const int ROLLUP_TYPE_COL = 1;
		private const int MODES_ROW = 2;
		private const int COMPONENT_ROW = 1;
		private const int HEADER_ROW = 0;
		private const int COL_SPAN = 2;
		private const int UOM_COL = 2;
		private const int UOM_ROW = 2;
		private const int DATA_COL_START = 3;
		private const int DATA_ROW_START = 3;
		/// <summary>
		/// Rows 0 to 1 and columns 0 to 1 are frozen so the headers stay in view while scrolling.
		/// </summary>
		private const int FREEZE_ROW_START = 0;
		private const int FREEZE_ROW_END = 1;
		private const int FREEZE_COL_START = 0;
		private const int FREEZE_COL_END = 1;
		private TreeView trvLevels;
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private Panel panelDown;
		private Panel panelTree;
		private Splitter splitter1;
		private Valnoria.LightRidge.BusinessObjects.BELLATORLevels _levels;
		private Valnoria.LightRidge.BusinessObjects.BELLATORLevelLinks _bellatorLevelLinks;
		private Valnoria.LightRidge.BusinessObjects.BELLATORRollUpTypes _rollUpTypes;
		private BELLATORApp _bellatorApp;

		/// <summary>
		/// The grid code looks values up through BELLATORModel.RollUpValues; this field is read
		/// only in trvLevels_AfterSelect.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORRollUPValues _rollUpValues;
		private System.Windows.Forms.TreeNode prevSelNode = null;

		/// <summary>
		/// Maps each GridControl created by button1_Click to its GridControlManager. The cell
		/// handlers find the manager through the sender, and Export, Print and PrintPreview pass
		/// the whole table on.
		/// </summary>
		private Hashtable gridManagerHash = new Hashtable();
		private Button button1;
		private Splitter splitter2;
		private Panel panelMain;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		private Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory iGridView;
		/// <summary>
		/// Levels ticked in the tree, in tick order; button1_Click builds one block of mode columns
		/// per entry.
		/// </summary>
		private ArrayList selectedLevels = new ArrayList();
		
		/// <summary>
		/// Builds the form, loads its data and fills the level tree; with no levels the tree stays
		/// empty, otherwise it is built and then sorted with TreeNodeSorter.
		/// </summary>
		public RollUpValues()
		{
			InitializeComponent();

			Valnoria.LightRidge.PEAdvisor.Global.TreeViewUtility.WiredTreeView(trvLevels, null);

			// Must be set before InitDataSource, which reads DBManagerObj from it to load the
			// level links.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			if(_levels.Count > 0)
			{
				InitializeTreeView(trvLevels, _levels, _bellatorLevelLinks);
				trvLevels.TreeViewNodeSorter = new TreeNodeSorter();
				trvLevels.Sort();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RollUpValues));
			this.trvLevels = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelTree = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelDown = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.panelMain = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panelTree.SuspendLayout();
			this.panelDown.SuspendLayout();
			this.SuspendLayout();
			// 
			// trvLevels
			// 
			this.trvLevels.CheckBoxes = true;
			this.trvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvLevels.Location = new System.Drawing.Point(0, 0);
			this.trvLevels.Name = "trvLevels";
			this.trvLevels.Size = new System.Drawing.Size(167, 334);
			this.trvLevels.TabIndex = 7;
			this.trvLevels.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvLevels_AfterCheck);
			this.trvLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvLevels_AfterSelect);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panelTree);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.panelDown);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(167, 376);
			this.panel1.TabIndex = 8;
			// 
			// panelTree
			// 
			this.panelTree.Controls.Add(this.trvLevels);
			this.panelTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTree.Location = new System.Drawing.Point(0, 0);
			this.panelTree.Name = "panelTree";
			this.panelTree.Size = new System.Drawing.Size(167, 334);
			this.panelTree.TabIndex = 9;
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 334);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(167, 3);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// panelDown
			// 
			this.panelDown.Controls.Add(this.button1);
			this.panelDown.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelDown.Location = new System.Drawing.Point(0, 337);
			this.panelDown.Name = "panelDown";
			this.panelDown.Size = new System.Drawing.Size(167, 39);
			this.panelDown.TabIndex = 10;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(79, 9);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 9;
			this.button1.Tag = "SID_EXECUTE";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Location = new System.Drawing.Point(167, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(3, 376);
			this.splitter2.TabIndex = 9;
			this.splitter2.TabStop = false;
			// 
			// panelMain
			// 
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(170, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(375, 376);
			this.panelMain.TabIndex = 10;
			// 
			// RollUpValues
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(545, 376);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RollUpValues";
			this.Tag = "SID_PLANT_LVL_ROLLUP_VALUES";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panel1.ResumeLayout(false);
			this.panelTree.ResumeLayout(false);
			this.panelDown.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Builds the level hierarchy from parent–child links and returns false when it cannot.
		/// Example: links 1→0, 2→1, 3→1 first give node 0 with leaf 1, and node 1 with leaves 2 and
		/// 3; the second pass swaps leaf 1 under node 0 for the node 1 subtree, giving 0 &gt; 1
		/// &gt; {2, 3}.
		/// </summary>
		private bool InitializeTreeView(TreeView treeView,BELLATORLevels levels,BELLATORLevelLinks levelLinks)
		{
			treeView.Nodes.Clear();

			try
			{
				// levelHash maps LevelID to level, exisitngParent maps a parent ID to the one
				// TreeNode built for it, and allvalues maps child ID to parent ID. levelHash.Add
				// throws on a repeated LevelID, which ends in the catch and a false return.
				Hashtable levelHash = new Hashtable();
				Hashtable exisitngParent = new Hashtable();
				Hashtable allvalues = new Hashtable();

				foreach(BELLATORLevel level in levels)
					levelHash.Add(level.LevelID,level);

				// A lone level with no links is shown only when its ID is "0"; any other single
				// level gives false and an empty tree.
				if(levelLinks.Count == 0 && levels.Count == 1)
				{
					BELLATORLevel level = levelHash["0"] as BELLATORLevel;
					if(level != null)
					{
						TreeNode node = new TreeNode(level.Name);
						node.Tag = level ;
						treeView.Nodes.Add(node);

						return true;
					}

					return false;
				}

				foreach(BELLATORLevelLink levelLink in levelLinks)
				{
					// Each child ID may appear in only one link: a second link for the same child
					// makes Add throw, so the whole build fails and returns false.
					allvalues.Add(levelLink.ChildID,levelLink.ParentID);

					// Each parent gets one node, created the first time it is seen; later links
					// only append child leaves to it. A child that is itself a parent also gets a
					// separate node, joined up in the second pass.
					if(exisitngParent.ContainsKey(levelLink.ParentID))
					{
						
						TreeNode exist = exisitngParent[levelLink.ParentID] as TreeNode;

						BELLATORLevel childt = levelHash[levelLink.ChildID] as BELLATORLevel;
						TreeNode node = new TreeNode(childt.Name);
						node.Tag = childt;
						
						exist.Nodes.Add(node);
					}
					else
					{
						// A link whose parent or child ID is not in levelHash yields a null level
						// here and a NullReferenceException on Name, which the catch below
						// handles.
						BELLATORLevel parentt = levelHash[levelLink.ParentID] as BELLATORLevel;
						BELLATORLevel childt = levelHash[levelLink.ChildID] as BELLATORLevel;

						TreeNode parentNode = new TreeNode(parentt.Name);
						parentNode.Tag = parentt;

						TreeNode childNode = new TreeNode(childt.Name);
						childNode.Tag= childt;

						parentNode.Nodes.Add(childNode);

						exisitngParent.Add(levelLink.ParentID,parentNode);
					}
				}

				// Second pass: a child that is itself a parent has its leaf replaced by its own
				// subtree node. Tags are compared by reference, so this relies on both nodes
				// carrying the same BELLATORLevel from levelHash. The Hashtable gives no fixed order
				// here, but because whole node objects are swapped, the nesting comes out the same
				// in any order.
				foreach(object key in allvalues.Keys)
				{
					string child = (string)key;
					string parent = (string)allvalues[key];

					TreeNode childNode = null;
					TreeNode parentNode = null;

					if(exisitngParent.ContainsKey(child))
					{
						childNode = exisitngParent[child] as TreeNode;
					}

					if(exisitngParent.ContainsKey(parent))
					{
						parentNode = exisitngParent[parent] as TreeNode;
					}

					if(parentNode != null && childNode != null)
					{
						int i = -1;
						foreach(TreeNode node in parentNode.Nodes)
						{
							if(node.Tag == childNode.Tag)
							{
								i = node.Index;
								break;
							}
						}
						if(i != -1)
							parentNode.Nodes[i] = childNode;
					}
				}


				// The root must be the level with ID "0" and must appear as a parent in some link;
				// otherwise top is null, ExpandAll throws and the method returns false.
				TreeNode top = exisitngParent["0"] as TreeNode;
				top.ExpandAll();
				treeView.Nodes.Add(top);


				return true;
			}
			catch(Exception ex)
			{
				// The tree was cleared at the start and nodes are only added on success, so any
				// failure leaves it empty and is logged.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Valnoria.LightRidge.PEAdvisor.PlantLevels),"PopulateLevels:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				return false;
			}
		}
		/// <summary>
		/// Levels, roll-up values and roll-up types come from BELLATORModel, while the level links
		/// are read from the database into a new collection on each call.
		/// </summary>
		private void InitDataSource()
		{
			_levels = BELLATORModel.ChildModel.Levels;
			_rollUpValues = BELLATORModel.RollUpValues;

			_bellatorLevelLinks = new BELLATORLevelLinks();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorLevelLinks);
			
			_rollUpTypes = BELLATORModel.RollUpTypes;
		}

		/// <summary>
		/// Records the selected node and looks up the roll-up values for its level; the node's Tag
		/// must be a BELLATORLevel, because LevelID is read without a null check.
		/// </summary>
		private void trvLevels_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			prevSelNode = e.Node;

			BELLATORLevel lvl = prevSelNode.Tag as BELLATORLevel;
			BELLATORRollUPValues rollUpValues = this._rollUpValues.GetRollUpValuesCollByLevel( lvl.LevelID);
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// Of the ILRRUIContainer commands, only Export, Print, PrintPreview and Save have bodies;
		/// among the Supports methods only SupportsSave returns true.
		/// </summary>
		public void ArrangeColumns()
		{

		}

		public void ClearFilter()
		{

		}

		public void ClearSort()
		{

		}
		public void Copy()
		{

		}
		public void CopyMasterProperties()
		{

		}
		public void CopyUOMTypes()
		{

		}
		public void Delete()
		{

		}

		public void DownLevel()
		{
			
		}

		/// <summary>
		/// Hands the grid-to-manager table to the shared IO-screen export routine.
		/// </summary>
		public void Export()
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IOScreenUtilities.Export(this.gridManagerHash);
		}

		public void ImportToExcel()
		{

		}

		public void InsertNewRows()
		{

		}

		public void LeftColMovement()
		{

		}

		public void LeftLevel()
		{

		}

		public void OpenCompositeView()
		{

		}

		public void OpenQuery()
		{

		}

		public void OpenView()
		{

		}

		public void PageSetup()
		{

		}

		public TabControl ParentTabControl
		{
			get
			{
				return this._parentTabControl;
			}
			set
			{
				this._parentTabControl = value;
			}
		}

		public TabPage ParentTabPage
		{
			get
			{
				return this._parentTabPage;
			}
			set
			{
				this._parentTabPage = value;
			}
		}

		public void Paste()
		{

		}

		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		public void Print()
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IOScreenUtilities.Print(this.gridManagerHash);
		}

		public void PrintPreview()
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IOScreenUtilities.PrintPreview(this.gridManagerHash);
		}

		public void RightColMovement()
		{

		}

		public void RightLevel()
		{

		}
		

		public void Save()
		{
			// Only changed roll-up value rows are written, then the collection is reloaded from the store.
			BELLATORRollUPValues changedObjects = BELLATORModel.RollUpValues.GetChanges();
			// With no changes the database is not touched and only the nothing-saved message is
			// shown.
			if (changedObjects.Count > 0)
			{
                _bellatorApp.DBManagerObj.CommitCollection(changedObjects);
				// RefreshCollection runs only after CommitCollection returns; if the commit
				// throws, nothing here catches it and the success message is not shown.
				BELLATORModel.RollUpValues.RefreshCollection();
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
			else
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_NODATASAVED",true);
			}
		}

		public void SelectionPaste()
		{

		}

		public void ShowComponentList()
		{

		}

		

		public void ShowPropertyList()
		{

		}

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

		}

		public void Undo()
		{

		}

		public void UpLevel()
		{

		}

		#endregion

		/// <summary>
		/// Builds a new grid for the ticked levels, replacing whatever panelMain showed. The
		/// progress indicator is closed in finally on every path, including the early return when
		/// no mode is selected, and any exception is only logged.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try 
			{
				BELLATORWaitWindowUtility.ShowPogressIndicator ( Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString ("SID_EXECUTING"));

				this.panelMain.Controls.Clear();

				// At least one project mode must have ViewSelection set, or the user is sent to
				// the modes dialog and no grid is built. The column count below uses all project
				// modes, not just the selected ones.
				int validityModes = 0;
				foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
				{
					if(mode.ViewSelection)
						validityModes++;
				}

				if ( validityModes ==  0) 
				{
					Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SELECT_MODE","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this._bellatorApp.LRRUIManagerObj.ShowModesDialog();
					return;
				}

				#region Create Grid

				Syncfusion.Windows.Forms.Grid.GridControl gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
				gridControl1.ResumeLayout();
				
				ragisterGridEvents(gridControl1);
				gridControl1.Dock = DockStyle.Fill;
				this.panelMain.Controls.Add(gridControl1);

				Valnoria.LightRidge.PEAdvisor.IOScreen.IOScreenUtilities.InitializeGrid(gridControl1);

				#endregion

				#region setGridProperties
				// Each ticked level gets one column per project mode after the two fixed columns.
				// Example: 2 levels and 3 modes give 2 * 3 + 3 - 1 = 8, so data columns 3 to 8.
				int gridNumCols =this.selectedLevels.Count * BELLATORModel.ProjectModes.Count + DATA_COL_START - 1;

				// Add levels list which is selected for execute
				BELLATORLevels levels = new BELLATORLevels();
				// Copied into a fresh BELLATORLevels so the header code can read the ticked
				// levels, in tick order, from GridData[0,0].
				for(int j = 0; j < selectedLevels.Count; j++)
				{
					BELLATORLevel bellatorLevel = this.selectedLevels[j] as BELLATORLevel;
					levels.Add(bellatorLevel);
				}

				// One data row per roll-up type from row 3; with 4 types RowCount is 4 + 3 - 1 =
				// 6.
				int gridNumRows = this._rollUpTypes.Count + DATA_ROW_START - 1;
				gridControl1.RowCount = gridNumRows;
				gridControl1.ColCount = gridNumCols;

				object[,] gridData = new object[1, 1];
				gridData[0, 0] = levels;

				gridControl1.Rows.FreezeRange(FREEZE_ROW_START, FREEZE_ROW_END);
				gridControl1.Cols.FreezeRange(FREEZE_COL_START, FREEZE_COL_END);

				#endregion

				#region Initialize GridCollections
				Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridManager = new Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager();

				gridManager.GridData = gridData;

				// Registered before the headers are built so the cell handlers can find the
				// manager; each run adds a new key, and nothing in this class removes earlier
				// ones.
				this.gridManagerHash.Add(gridControl1, gridManager);

				ArrayList sortManagerList = new ArrayList();
				ArrayList colHeaderCellList = new ArrayList();
				Hashtable rowHeader = new Hashtable();
				Hashtable colHeader = new Hashtable();

				gridManager.SortManagerList = sortManagerList;
				gridManager.ColHeaderCellList = colHeaderCellList;
				gridManager.RowHeader = rowHeader;
				gridManager.ColHeader = colHeader;

				// RowHeader and ColHeader must be empty before CreateHeader, which fills them with
				// Add and would throw on a repeated key.
				ClearHeaders(gridManager);
				
				#endregion

				// Set the Last RowNum and last ColNum
				int gridLastColNum =  DATA_COL_START;
				// Both counters start at the first data row and column; CreateHeader moves them
				// past the rows and columns it lays out.
				int gridLastRowNum = DATA_ROW_START;

				#region populate Grid

				// The order is required: CreateHeader fills the sort-manager and column-header
				// lists that HideDefauleModeCol and PopulteRollUpValues then index by row and
				// column.
				CreateHeader(gridControl1, gridManager, ref gridLastRowNum, ref gridLastColNum);

				HideDefauleModeCol(gridControl1, gridManager,  ref gridLastRowNum, ref gridLastColNum);

				PopulteRollUpValues(gridControl1, gridManager,  ref gridLastRowNum, ref gridLastColNum);

				#endregion

			} 
			catch (Exception ex) 
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORRollUPValues),"ExecuteClick: " + ex,Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
			}
			finally
			{
				BELLATORWaitWindowUtility.EndProgressIndicator();
			}
		}

		/// <summary>
		/// The three handlers together keep every column but UOM read-only and convert a row's
		/// values when its unit changes.
		/// </summary>
		private void ragisterGridEvents(Syncfusion.Windows.Forms.Grid.GridControl grid)
		{
			//set the currentCell Events to enable the cell type combine box
            grid.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(grid_CurrentCellCloseDropDown);
            grid.CurrentCellValidating += new System.ComponentModel.CancelEventHandler(grid_CurrentCellValidating);
            grid.CurrentCellStartEditing += new System.ComponentModel.CancelEventHandler(grid_CurrentCellStartEditing);
		}

		/// <summary>
		/// Editing is cancelled in every column except the UOM column, so roll-up values cannot be
		/// typed in. Grids not in gridManagerHash are left alone.
		/// </summary>
		private void grid_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.GridControl gridControl = sender as Syncfusion.Windows.Forms.Grid.GridControl;
			int iRow = gridControl.CurrentCell.RowIndex;
			int iCol = gridControl.CurrentCell.ColIndex;

			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridControlManager = gridManagerHash[gridControl] as Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager;

			if (gridControlManager == null)
				return;

			if (iCol != UOM_COL)
				e.Cancel = true;
		}

		private void grid_CurrentCellValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.GridControl gridControl = sender as Syncfusion.Windows.Forms.Grid.GridControl;
			int iRow = gridControl.CurrentCell.RowIndex;
			int iCol = gridControl.CurrentCell.ColIndex;

			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridControlManager = gridManagerHash[gridControl] as Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager;

			if (gridControlManager == null)
				return;

			// Only data rows of the UOM column trigger a conversion; the header rows in that
			// column are ignored.
			if ((iRow > 2) && iCol == 2)
			{
				changePropertyValueForUOM(gridControl, gridControlManager, iRow, iCol);
			}
		}

		/// <summary>
		/// Converts each value in one roll-up type row from the row's old unit to the newly chosen
		/// one. Example: row 4 reads sortManagerList[1], the second roll-up type; column 5 reads
		/// colHeaderCellList[2], which with 3 modes is the first level's third mode.
		/// </summary>
		private void changePropertyValueForUOM(Syncfusion.Windows.Forms.Grid.GridControl gridControl,
			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridControlManager, int iRow, int iCol)
		{
			ArrayList sortManagerList = gridControlManager.SortManagerList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList;

			// The combo's ValueMember is ID, so this is the new UOM ID; a null value becomes an
			// empty string.
			string strNewUOMID = gridControl.CurrentCell.Renderer.ControlValue == null ? "" : gridControl.CurrentCell.Renderer.ControlValue.ToString();
			string propID, oldUOMID;

			#region Retrieve PropID and the OldUOM
				Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager sortManager = sortManagerList[iRow-DATA_ROW_START] as Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager;

				propID = sortManager.ID;
				// Read once before the loop, so every column converts from the same original unit
				// even though sortManager.UOMID is overwritten inside the loop.
				oldUOMID = sortManager.UOMID;
			#endregion

			// Walks every column up to ColCount, including those hidden for mode "0"; cells with
			// no value object keep their text.
			for (int iColNum = DATA_COL_START; iColNum <= gridControl.ColCount; iColNum++ ) 
			{
				#region retireve levelID
				Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell colHeaderCell = colHeaderCellList[iColNum - DATA_COL_START] as Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell;

				Type objectType = colHeaderCell.ObjectType;
				string modeID = colHeaderCell.ModeID;
				string levelID = colHeaderCell.ID;
				#endregion

				BELLATORRollUpValue rollupValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(levelID, propID, modeID);
				if(rollupValue != null)
				{
					String oldValue = gridControl.Model[iRow,iColNum].Text;
					// The conversion works on the cell's displayed text, and the result replaces
					// it.
					String newValue = Valnoria.LightRidge.BusinessObjects.Utilities.UOMConversionUtility.ConvertUOM (oldUOMID, strNewUOMID, oldValue,null);

					gridControl.Model[iRow,iColNum].Text = newValue;

					// The row's stored unit changes only when at least one column has a value
					// object; otherwise the old UOMID stays.
					sortManager.UOMID = strNewUOMID;
					sortManager.UOMDisplayName = BELLATORModel.ChildModel.GetUOMNameFromID(strNewUOMID);
				}
			}
		}

		 /// <summary>
		 /// Commits the choice from the UOM drop-down as soon as the list closes and redraws the
		 /// grid.
		 /// </summary>
		 private void grid_CurrentCellCloseDropDown(object sender,Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		 {
				Syncfusion.Windows.Forms.Grid.GridControl gridControl = sender as Syncfusion.Windows.Forms.Grid.GridControl;
				gridControl.CurrentCell.ConfirmChanges();
				gridControl.Refresh();
		}

		/// <summary>
		/// Fills each data cell with the stored roll-up value for its roll-up type (row), level and
		/// mode (column), and registers a binding between the value object's RollUpValue and the
		/// cell's Text with the manager's BindingManager.
		/// </summary>
		private void PopulteRollUpValues(Syncfusion.Windows.Forms.Grid.GridControl gridControl1, 
			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridControlManager, ref int gridLastRowNum, ref int gridLastColNum) 
		{
			#region populate the Data
			int modesCount = BELLATORModel.ProjectModes.Count;

			ArrayList sortManagerList = gridControlManager.SortManagerList;
			ArrayList colHeaderCellList = gridControlManager.ColHeaderCellList; 
			Hashtable rowHeader = gridControlManager.RowHeader;
			Hashtable colHeader = gridControlManager.ColHeader;

			// rowHeader holds one entry per roll-up type, so rows run from 3 to 3 + types - 1.
			for(int iRowNum=DATA_ROW_START;iRowNum <= (rowHeader.Count + DATA_ROW_START - 1);iRowNum++)
			{
				// colHeader holds two fixed entries plus one per distinct level, so
				// colHeader.Count - 3 + 1 is the level count. Example: 2 levels and 3 modes give
				// (4 - 3 + 1) * 3 + 3 = 9, so columns 3 to 8.
				for (int iColNum = DATA_COL_START; iColNum < ( colHeader.Count - DATA_COL_START + 1 ) * modesCount + DATA_COL_START;  iColNum++) 
				{
					#region Retriveing propID, UOM, LevelID and modeID
					// Each cell has its own try, so a failing lookup is logged and the rest of the
					// grid is still filled.
					try
					{
						Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager sortManager = sortManagerList[iRowNum-DATA_ROW_START] as Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager;

						string propID = sortManager.ID; 
						string headerUOM = sortManager.UOMID;

						Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell colHeaderCell = colHeaderCellList[iColNum - DATA_COL_START] as Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell;

						Type objectType = colHeaderCell.ObjectType;
						string modeID = colHeaderCell.ModeID; 
						string levelID = colHeaderCell.ID;
						#endregion

						BELLATORRollUpValue rollupValue = BELLATORModel.RollUpValues.GetRollUpValueObjByLevelAndRollUpTypeAndMode(levelID, propID, modeID);
						// Cells with no matching value object stay blank and get no binding.
						if(rollupValue != null)
						{
							gridControl1.Model[iRowNum, iColNum].Text = rollupValue.RollUpValue;

							Syncfusion.Windows.Forms.Grid.GridStyleInfo styleInfo = gridControl1.Model[iRowNum, iColNum];
							gridControlManager.BindingManager.AddBinding(rollupValue,"RollUpValue",styleInfo,"Text");
						}
					}
					catch(Exception ex)
					{
						Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController),"Exception in rendering SiteComponentProperty Value:- " + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR );
					}
				}
			}

			#endregion
		}

		private void ClearBindings(Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager GridControlManager)
		{
		}

		/// <summary>
		/// Hides every column whose mode ID is "0"; list index i maps to grid column i + 3. The two
		/// ref counters are not used here.
		/// </summary>
		private void HideDefauleModeCol (Syncfusion.Windows.Forms.Grid.GridControl gridControl1, 
			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum)
		{
			ArrayList sortManagerList = gridManager.SortManagerList;
			ArrayList colHeaderCellList = gridManager.ColHeaderCellList;
			Hashtable rowHeader = gridManager.RowHeader;
			Hashtable colHeader = gridManager.ColHeader;

			for(int i = 0; i < colHeaderCellList.Count; i++)
			{
				Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell colHeaderCell = colHeaderCellList[i] as Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell;
				if(colHeaderCell.ModeID == ("0"))
				{
					colHeaderCell.IsVisible = false;

					gridControl1.ColHiddenEntries.Add(new Syncfusion.Windows.Forms.Grid.GridColHidden(i+DATA_COL_START));
				}
			}
		}

		/// <summary>
		/// Lays out the fixed header cells, one row per roll-up type with its UOM combo, and one
		/// block of mode columns per distinct level, filling the lists that later steps index by
		/// position. On return gridLastRowNum is 3 plus the roll-up type count, and gridLastColNum
		/// is the column after the last mode column.
		/// </summary>
		private void CreateHeader(Syncfusion.Windows.Forms.Grid.GridControl gridControl1, 
			Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridManager, ref int gridLastRowNum, ref int gridLastColNum)
		{
			#region Create Header HardComponents
			//darken the grid header columns
			gridControl1[MODES_ROW ,ROLLUP_TYPE_COL].BackColor = System.Drawing.Color.LightGray;
			gridControl1[MODES_ROW ,UOM_COL].BackColor = System.Drawing.Color.LightGray;

			ArrayList sortManagerList = gridManager.SortManagerList;
			ArrayList colHeaderCellList = gridManager.ColHeaderCellList;
			Hashtable rowHeader = gridManager.RowHeader;
			Hashtable colHeader = gridManager.ColHeader;

			// Last colNum of hardcoded ColumnsIndex
			int iHardColIndex = gridLastColNum;

			//Total Columns Per Level appened with mode columns
			int gridColLevelNum = BELLATORModel.ProjectModes.Count;

			String ID = "";
			String headerStr = "";

			#region Hard coded
			/// -------------------------------------------------------------------------
			/// -                      Hard Coded Part of Gid Control                   - 
			/// -                                                                       -
			/// -       Rows : One for Hard Coded Header and one for UOM Description    - 
			/// -       Cols : Row headers and col headers holds distinct Ids of each   - 
			/// -              points in the grid for easy access of the cell values    -
			/// -------------------------------------------------------------------------
			gridControl1[COMPONENT_ROW,ROLLUP_TYPE_COL].Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ROLL_UP_TYPE");
			gridControl1[COMPONENT_ROW,ROLLUP_TYPE_COL].BackColor = System.Drawing.Color.LightGray;
			gridControl1[COMPONENT_ROW,UOM_COL].Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM");
			gridControl1[COMPONENT_ROW,UOM_COL].BackColor = System.Drawing.Color.LightGray;

			// Keyed by the ints 0 and 1, which never equal a string level ID such as "0", so these
			// two entries sit beside the level entries and count toward colHeader's size in
			// PopulteRollUpValues.
			colHeader.Add(HEADER_ROW,Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ROLL_UP_TYPE"));
			colHeader.Add(COMPONENT_ROW ,Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM"));
			#endregion

			for (int i = 0; i < this._rollUpTypes.Count; i++) 
			{
				BELLATORRollUpType rollupType = this._rollUpTypes[i];

				#region retrievingRollUpTypeDesc
				headerStr = rollupType.RollUpType;

				// Each roll-up type gets an IOSortManager whose place in sortManagerList is its
				// grid row minus 3; the UOM handlers read the row's unit from it.
				Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager iOSortManager = new Valnoria.LightRidge.PEAdvisor.IOScreen.IOSortManager();

				ID = rollupType.ID;
				iOSortManager.ID = ID;
				iOSortManager.Name = headerStr;
				string rollUpTYpeUOM = rollupType.UOM;
				iOSortManager.UOMTypeId = rollupType.UOMTypeID;
				iOSortManager.ObjectType = rollupType.GetType();
				string uomDesc = "";
				// With a blank UOM the manager keeps no UOMID, and the UOM cell shows an empty
				// description.
				if(rollUpTYpeUOM != null && rollUpTYpeUOM.Trim() != "")
				{
					uomDesc = BELLATORModel.ChildModel.GetUOMNameFromID(rollUpTYpeUOM);
					iOSortManager.UOMName = uomDesc;
					iOSortManager.UOMID = rollUpTYpeUOM;
				}

				#endregion

				// Roll-up type IDs must be distinct: rowHeader.Add below throws on a repeated ID,
				// and the exception reaches button1_Click's catch.
				if (!rowHeader.Contains(ID)) 
				{
					sortManagerList.Add(iOSortManager);
				}

				rowHeader.Add(ID,headerStr);

				//darken the column
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].Text = headerStr;
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].BackColor = System.Drawing.Color.LightGray;
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].ReadOnly = true;
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].CellTipText = headerStr;
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;				
				gridControl1[gridLastRowNum,ROLLUP_TYPE_COL].TextMargins.Left = 5;

				// The UOMs of the roll-up type's unit type become the drop-down choices, sorted by
				// name, with ID as the value read by changePropertyValueForUOM.
				LRRUOMs uoms = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(rollupType.UOMTypeID);

				string strUOMDesc= "", strUOM= "";
				if(rollUpTYpeUOM != null && rollUpTYpeUOM.Trim() != "")
				{
					strUOMDesc= BELLATORModel.ChildModel.GetUOMNameFromID(rollUpTYpeUOM);
				}
				else
				{
					strUOM = strUOMDesc;
				}

				try
				{
					iOSortManager.UOMDisplayName = strUOMDesc;
					
					gridControl1.Model[gridLastRowNum,UOM_COL].Text = strUOMDesc;
					gridControl1.Model[gridLastRowNum,UOM_COL].CellType = "ComboBox";
					gridControl1.Model[gridLastRowNum,UOM_COL].DataSource = uoms;
					uoms.SortColumn = "Name";
					uoms.Sort();
					gridControl1.Model[gridLastRowNum,UOM_COL].DisplayMember = "Name";
					gridControl1.Model[gridLastRowNum,UOM_COL].ValueMember = "ID";
					gridControl1.Model[gridLastRowNum,UOM_COL].BackColor = Valnoria.LightRidge.PEAdvisor.IOScreen.IOSchemes.UOM_BACK_COLOR;
					gridControl1.Model[gridLastRowNum,UOM_COL].HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;	

					// UIUOMHash gets one entry per roll-up type ID; a repeated ID keeps the first.
					if(!gridManager.UIUOMHash.ContainsKey(iOSortManager.ID))
						gridManager.UIUOMHash.Add(iOSortManager.ID,iOSortManager.UIUOMId);
				}
				catch(Exception ex)
				{
					Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController),"Exception in rendering UOM:- " + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR );
				}
				//Incremeents rows in the sheet
				gridLastRowNum = gridLastRowNum + 1;
			}


			// The ticked levels that button1_Click stored in GridData[0,0].
			BELLATORLevels compColl = gridManager.GridData[0,0] as BELLATORLevels;
			
			foreach (BELLATORLevel bellatorLevel in compColl)
			{
				#region retrivingComponentsDesc
				ID = bellatorLevel.LevelID;
				headerStr = bellatorLevel.Name;
				#endregion

				// A level already in colHeader gets no columns, so each distinct level ID appears
				// once.
				if (!colHeader.Contains(ID)) 
				{
					colHeader.Add(ID, headerStr);

					//Column Spanning the component name for all the appended mode columns
					gridControl1.CoveredRanges.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Cells(COMPONENT_ROW, gridLastColNum, COMPONENT_ROW, gridLastColNum + gridColLevelNum - 1));
					
					gridControl1[COMPONENT_ROW,gridLastColNum].Text = headerStr;
					gridControl1[COMPONENT_ROW,gridLastColNum].CellTipText = headerStr;

					// One column per project mode in ProjectModes order, with iHardColIndex as the
					// running grid column. Example: with 3 modes the first level takes columns 3
					// to 5 and the second 6 to 8.
					for (int j = 0; j < BELLATORModel.ProjectModes.Count; j++) 
					{
						BELLATORMode mode = BELLATORModel.ProjectModes[j];

						#region Retrieving Mode Header
						try
						{
							gridControl1.ColWidths.SetSize(iHardColIndex,Valnoria.LightRidge.PEAdvisor.IOScreen.IOSchemes.MODE_COL_SIZE);
							gridControl1[MODES_ROW,iHardColIndex].WrapText =  false;
							gridControl1[MODES_ROW,iHardColIndex].AutoSize = true;
							gridControl1[MODES_ROW,iHardColIndex].Text = mode.ModeDisplayName;
							gridControl1[MODES_ROW,iHardColIndex].CellTipText = mode.ModeName;
							gridControl1[MODES_ROW,iHardColIndex].BackColor = Valnoria.LightRidge.PEAdvisor.IOScreen.IOSchemes.GetModeBackColor(mode.ModeId);
							gridControl1[MODES_ROW,iHardColIndex].TextColor = Valnoria.LightRidge.PEAdvisor.IOScreen.IOSchemes.GetModeTextColor(mode.ModeId);
						}
						catch(Exception ex)
						{
							Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController),"Exception in rendering Mode:- " + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR );
						}

						#endregion

						#region Add the headerCells to the Collelction

						// Added in column order, so colHeaderCellList[c - 3] describes grid column
						// c; the cell handlers, HideDefauleModeCol and PopulteRollUpValues rely on
						// this.
						Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell colHeaderCell = new Valnoria.LightRidge.PEAdvisor.IOScreen.ColHeaderCell();

						colHeaderCell.ID = ID;
						colHeaderCell.ModeID = mode.ModeId;
						colHeaderCell.ObjectType = (bellatorLevel.GetType());
						
						colHeaderCellList.Add(colHeaderCell);
					
						#endregion

						//increments the colNum after populating the mode header columns
						iHardColIndex++;
					}

					gridControl1[COMPONENT_ROW,gridLastColNum].BackColor = Valnoria.LightRidge.PEAdvisor.IOScreen.IOSchemes.COMPONENT_BACK_COLOR;
					gridLastColNum=gridLastColNum + 1;
				}
				// Sets the start of the next level's block to the column right after this level's
				// last mode column.
				gridLastColNum = iHardColIndex;
			}
			#endregion
		}

		/// <summary>
		/// Empties the header tables that CreateHeader adds to.
		/// </summary>
		private void ClearHeaders(Valnoria.LightRidge.PEAdvisor.IOScreen.GridControlManager gridManager)
		{
			gridManager.RowHeader.Clear();
			gridManager.ColHeader.Clear();
		}

		private void trvLevels_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Tag is the BELLATORLevel set when the tree was built.
			BELLATORLevel l = e.Node.Tag as BELLATORLevel;

			// selectedLevels keeps tick order. Unticking removes the first matching BELLATORLevel
			// object.
			if(e.Node.Checked)
				this.selectedLevels.Add(l);
			else
				this.selectedLevels.Remove(l);
		}
	}
}
