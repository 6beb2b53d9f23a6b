/*
 * Provides a grid cell type whose drop-down button opens a modal dialog holding a tree of plant
 * levels, and writes the dialog's chosen value back into the cell. The cell model keeps the dialog
 * instance and passes it to each renderer it creates, and the renderer does the work when the
 * button is clicked. On the first click the renderer loads all levels and parent-child links
 * through the application object stored in the app domain and builds the tree, which later clicks
 * reuse. Each click then seeds the dialog from the cell text, places it above or below the cell,
 * selects the matching node and shows it.
 */
#region Namespace Declarations

using System;
using System.Data;
using System.Collections;
using System.Drawing;
using Valnoria.Utils.MessageLogger;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;

using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Grid;		//	for GridStaticCellModel

#endregion Namespace Declarations

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// class to create grid cell types with a drop-down button, User can select a plant level from a tree.
	/// </summary>
	public class PlantLevelUserFormTreeControl : GridStaticCellModel
        {

            #region Class Level Declarations

            /// <summary>
            /// Dialog holding treeView1; the same instance is handed to every renderer this model
            /// creates, so all cells of this type share one dialog and one tree.
            /// </summary>
            internal PlantLevelTreeControlStructure pltcs;
            #endregion
		/// <summary>
		/// Deserialization constructor, used when the cell model is rebuilt from serialized data;
		/// it leaves pltcs unset.
		/// </summary>
		protected PlantLevelUserFormTreeControl(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the PlantLevelUserFormTreeControl class
		/// </summary>
		/// <param name="grid"></param>
		public PlantLevelUserFormTreeControl(GridModel grid, PlantLevelTreeControlStructure pltcs):base(grid)
		{
			this.pltcs = pltcs;
            // Room reserved at the right of the cell for the drop-down button.
            ButtonBarSize = new Size(14, 14);
		}

		/// <summary>
		/// provide new instance of grid cell renderer class for the plant level tree control.
		/// </summary>
        public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			// Passes this model so the renderer can pick up pltcs from it.
			return new PlantLevelUserFormTreeControlRenderer(control, this);
		}


		/// <summary>
		/// for preferred size.
		/// </summary>
		protected override Size OnQueryPrefferedClientSize(System.Drawing.Graphics g, int rowIndex, int colIndex, GridStyleInfo style, GridQueryBounds queryBounds)
		{
			Size s = base.OnQueryPrefferedClientSize(g, rowIndex, colIndex, style, queryBounds);
			// Widens the base size by the button bar so the text is not hidden under the drop-down
			// button, e.g. a 60-pixel text width becomes 74.
			s.Width = s.Width + ButtonBarSize.Width;
			return s;
		}


		/// <summary>
		/// class to render the plant level tree control in grid cells.
		/// </summary>
		public class PlantLevelUserFormTreeControlRenderer : GridStaticCellRenderer
		{
            #region Class Level Declarations

            /// <summary>
            /// Copied from the owning model in the constructor.
            /// </summary>
            internal PlantLevelTreeControlStructure pltcs;
            #endregion
			private BELLATORApp _app;

            public void initDataStore()
            {
                // The application object must be stored under "AppObject" in the app domain before
                // the first click; otherwise the as-cast yields null and the next line throws,
                // uncaught by OnButtonClicked.
                _app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
                _bellatorLevels = new BELLATORLevels();
                _app.DBManagerObj.PopulateCollection(_bellatorLevels,false);
                _bellatorLevelLinks = new BELLATORLevelLinks();
                _app.DBManagerObj.PopulateCollection(_bellatorLevelLinks, false);
            }
           private BELLATORLevels _bellatorLevels=null;
           private BELLATORLevelLinks _bellatorLevelLinks = null;
                      /// <summary>
                      /// Set after the first load whatever populateTree returns, so the data is
                      /// read and the tree built at most once per renderer.
                      /// </summary>
                      private bool isPopulate = false;

           
                      
                      
                       /// <summary>
                       /// Maps a level name to the first TreeNode registered for it; later nodes
                       /// with the same name are not added.
                       /// </summary>
                       private Hashtable _levelNodeMap = new Hashtable();
                     

			/// <summary>
			/// Initializes a new instance of the PlantLevelUserFormTreeControlRenderer class
			/// </summary>
			/// <param name="grid"></param>
			/// <param name="cellModel"></param>
			public PlantLevelUserFormTreeControlRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel)
			{
                // Assumes the model is a PlantLevelUserFormTreeControl, which holds because
                // CreateRenderer passes itself.
                pltcs = ((PlantLevelUserFormTreeControl)Model).pltcs;
                // Clicking this button raises OnButtonClicked.
                AddButton(new GridCellComboBoxButton(this));
                
			}


            protected override void OnButtonClicked(int rowIndex, int colIndex, int button)
			{
                GridCurrentCell prev = Grid.CurrentCell;
                if (!isPopulate)
                {
                    initDataStore();
                    populateTree(pltcs.treeView1,_bellatorLevels,_bellatorLevelLinks);
                    isPopulate = true;
                }
                pltcs.treeView1.ExpandAll();
                // Makes the clicked cell current before the dialog opens.
                Grid.CurrentCell.MoveTo(rowIndex, colIndex);
                // Seeds the dialog with the cell's existing text before it is shown.
                pltcs.SetValuesFromString(Grid.Model[rowIndex, colIndex].Text);
                
                Rectangle cellBounds = Grid.RangeInfoToRectangle(GridRangeInfo.Cell(rowIndex, colIndex));
                int screenHeight = SystemInformation.WorkingArea.Height;
                int topBalance = screenHeight - pltcs.Height;
                // Opens above the cell when the space below looks too small. With a working area
                // 1000 high, a dialog 400 high and a 20-high cell ending at 500, 500+400+20+60 =
                // 980 fits, so it opens below; a cell ending at 550 gives 1030, so the dialog's
                // top goes to the cell top minus 400.
                if ((cellBounds.Bottom + pltcs.Height+cellBounds.Height+60) > screenHeight)
                {
                    pltcs.Location = Grid.PointToScreen(new Point(cellBounds.Left, (cellBounds.Top-pltcs.Height)));
                }
                else
                {
                    pltcs.Location = Grid.PointToScreen(new Point(cellBounds.Left, cellBounds.Bottom));
                }
                SetActiveNode(Grid.Model[rowIndex, colIndex].Text);
                
                // The cell text changes only on OK; Cancel or closing leaves it as it was.
                if (pltcs.ShowDialog() == DialogResult.OK)
                {
                    Grid.Model[rowIndex, colIndex].Text = pltcs.GetValuesToString();
                }
			}

            /// <summary>
            /// Builds the tree in two passes. Pass one makes, for each parent ID, a node holding
            /// one leaf per child; pass two swaps each leaf for that child's own node when the
            /// child is itself a parent. With links 0→A and A→B, pass one gives 0[A-leaf] and A[B];
            /// pass two replaces A-leaf with A[B], giving 0[A[B]]. The level with ID "0" must
            /// appear as a parent; it becomes the single root.
            /// </summary>
            private bool populateTree(TreeView treeView, BELLATORLevels levels, BELLATORLevelLinks levelLinks)
            {
                treeView.Nodes.Clear();
                try
                {
                    Hashtable nodeList = new Hashtable(); // contains node Id and the corresponding stand alone Nodes
                    Hashtable nodeMap = new Hashtable(); // contains parent node and combined node of parent and child
                    Hashtable hashLinkPair = new Hashtable(); // contains childid and parent id mapping of node structure
                    foreach (BELLATORLevel level in levels)
                    {
                        // Hashtable.Add throws on a duplicate LevelID, which ends the build
                        // through the catch below.
                        nodeList.Add(level.LevelID, level);
                    }

                    foreach (BELLATORLevelLink link in levelLinks)
                    {

                        // A child listed under two parents also makes Add throw, so each level may
                        // have only one parent.
                        hashLinkPair.Add(link.ChildID, link.ParentID);

                        if (nodeMap.ContainsKey(link.ParentID))
                        {
                            TreeNode tnTemp = nodeMap[link.ParentID] as TreeNode;
                            BELLATORLevel childNode = nodeList[link.ChildID] as BELLATORLevel;
                            TreeNode tnTemp1 = new TreeNode(childNode.Name);
                            tnTemp1.Tag = childNode;
                            tnTemp.Nodes.Add(tnTemp1);
                            if(!_levelNodeMap.ContainsKey(childNode.Name))
                                _levelNodeMap.Add(childNode.Name, tnTemp1);
                        }
                        else
                        {
                            BELLATORLevel parentNode = nodeList[link.ParentID] as BELLATORLevel;
                            BELLATORLevel childNode = nodeList[link.ChildID] as BELLATORLevel;
                            TreeNode tnTemp = new TreeNode(parentNode.Name);
                            tnTemp.Tag = parentNode;
                            TreeNode tnTemp1 = new TreeNode(childNode.Name);
                            tnTemp1.Tag = childNode;
                            tnTemp.Nodes.Add(tnTemp1);
                            nodeMap.Add(link.ParentID, tnTemp);
                            if (!_levelNodeMap.ContainsKey(childNode.Name))
                                _levelNodeMap.Add(childNode.Name, tnTemp1);
                            if (!_levelNodeMap.ContainsKey(parentNode.Name))
                                _levelNodeMap.Add(parentNode.Name, tnTemp);
                        }
                    }

                    foreach (object objTemp in hashLinkPair.Keys)
                    {
                        string s = (string)objTemp;
                        string sParent = (string)hashLinkPair[objTemp];

                        TreeNode tmpChild = null;
                        TreeNode tmpParent = null;
                        // Only children that are parents themselves have an entry in nodeMap; leaf
                        // levels keep the leaf made in pass one.
                        if (nodeMap.ContainsKey(s))
                        {
                            tmpChild = nodeMap[s] as TreeNode;
                        }

                        if (nodeMap.ContainsKey(sParent))
                        {
                            tmpParent = nodeMap[sParent] as TreeNode;
                        }

                        if (tmpParent != null && tmpChild != null)
                        {
                            int indexOfChildNode = -1;
                            foreach (TreeNode node in tmpParent.Nodes)
                            {
                                // Matching is by the BELLATORLevel object in Tag, the same instance
                                // taken from nodeList in both passes, not by the displayed name.
                                if (node.Tag == tmpChild.Tag)
                                {
                                    indexOfChildNode = node.Index;
                                    break;
                                }
                            }
                            if (indexOfChildNode != -1)
                                tmpParent.Nodes[indexOfChildNode] = tmpChild;
                        }
                    }
                    // The IDs are compared as strings, and the cast on the keys above requires
                    // ChildID values to be strings.
                    TreeNode tn = nodeMap["0"] as TreeNode;
                    treeView.Nodes.Add(tn);
                    return true;
                }
                catch (Exception ex)
                {
                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(PlantLevelUserFormTreeControl), "populateTree:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.CATCH);
                    // On failure the view is left empty, since it was cleared first; SetActiveNode
                    // then fails on Nodes[0] and logs it.
                    return false;
                }
            }
            public void SetActiveNode(string name)
            {
                try
                {
                    // Searches only below the root, so a name equal to the root's text is not
                    // matched and ends in the root being selected anyway.
                    if (!SetSelected(pltcs.treeView1.Nodes[0], name))
                    {
                        pltcs.treeView1.SelectedNode = pltcs.treeView1.Nodes[0]; //unable to find the level... so , set to parent.
                    }
                }
                catch (Exception ex)
                {
                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(PlantLevelUserFormTreeControl), "SetActiveNode:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.CATCH);
                }
            }

            private bool SetSelected(TreeNode tn, string treeNodeText)
            { 
                // Depth-first in display order; the first node whose text equals the cell text
                // wins, so duplicate names select the earliest one.
                foreach (TreeNode item in tn.Nodes)
                {
                    if (item.Text == treeNodeText)
                    {
                        pltcs.treeView1.SelectedNode = item;
                        // Gives the tree focus so the selection is shown when the dialog opens.
                        pltcs.treeView1.Select();
                        pltcs.treeView1.Refresh();
                        return true;
                    }
                    else
                    {
                        if (item.Nodes.Count > 0)
                        {
                            if (SetSelected(item, treeNodeText))
                                return true;
                        }
                    }
                }
                return false;
            }

		}
	}
}
