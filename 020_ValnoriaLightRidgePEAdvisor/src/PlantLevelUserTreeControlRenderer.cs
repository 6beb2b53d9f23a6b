using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using Valnoria;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Renders a grid cell with a drop-down tree of plant levels.
	/// </summary>
	public class PlantLevelUserTreeControlRenderer : GridStaticCellRenderer
	{
		/// <summary>
		/// Set from the cell model in the constructor; this is the control placed inside the
		/// drop-down container.
		/// </summary>
		internal PlantLevelTreeStructure	plts;
		private BELLATORApp _app;

		#region Data Store Intialization

		public void initDataStore()
		{
			// The host must have stored an BELLATORApp under "AppObject" in the AppDomain; otherwise
			// _app is null and the next line throws.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorLevels = new BELLATORLevels();
			_app.DBManagerObj.PopulateCollection(_bellatorLevels,false);
			_bellatorLevelLinks = new BELLATORLevelLinks();
			_app.DBManagerObj.PopulateCollection(_bellatorLevelLinks, false);
		}

		#endregion

		#region Data Structures

		private BELLATORLevels _bellatorLevels = null;
		private BELLATORLevelLinks _bellatorLevelLinks = null;

		#endregion

		public PlantLevelUserTreeControlRenderer(GridControlBase grid, GridCellModelBase cellModel):
			base(grid, cellModel)
		{
			// The cell model must be a PlantLevelUserTreeControl, or this cast throws.
			plts = ((PlantLevelUserTreeControl) Model).plts;

			// Hidden until the drop-down is shown
			plts.Visible = false;

			this.DropDownPart = new GridDropDownCellImp(this);
			this.DropDownButton = new GridCellComboBoxButton(this);
			plts.save +=new EventHandler(Opt_save);
			plts.cancel +=new EventHandler(Opt_cancel);
		}

		/// <summary>
		/// Set after the first drop-down builds the tree, whether or not populateTree succeeded, so
		/// levels are read from the database once per renderer.
		/// </summary>
		private bool		isPopulate = false;

		/// <summary>
		/// Gets the GridDropDownContainer, the container associated with this cell. 
		/// Note that each cell that has a dropdown portion has its own 
		/// GridDropDownContainer.
		/// </summary>
		public GridDropDownContainer DropDownContainer
		{
			get
			{
				return base.DropDownContainer;
			}
		}

		/// <summary>
		/// Adds the tree selection control to the drop-down container.
		/// </summary>
		protected override void InitializeDropDownContainer()
		{
			base.InitializeDropDownContainer();

			if(DropDownContainer!=null)
			{
				DropDownContainer.Controls.Add(plts);
			}
		}

		protected override void OnBeginEdit()
		{
			base.OnBeginEdit ();
			GridCurrentCell cell = Grid.CurrentCell;
		}

		/// <summary>
		/// Called when the dropdown container is about to append a drop-down control. 
		/// </summary>
		public override void DropDownContainerShowingDropDown (System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridCurrentCell cell = Grid.CurrentCell;
			// The container takes the pane's size, and OnDraw keeps the pane's width equal to the
			// last drawn cell.
			DropDownContainer.Size = plts.Size;
			// Selections are reloaded from the cell text on every opening, so choices from a
			// cancelled opening do not carry over.
			plts.SetValuesFromString(ControlText);
			plts.Visible = true;
			if(!isPopulate)
			{
				initDataStore();
				populateTree(plts.treeView1, _bellatorLevels, _bellatorLevelLinks);
				plts.treeView1.ExpandAll();
				isPopulate = true;
			}
		}

		/// <summary>
		/// Called after the dropdown container appended a drop-down control.
		/// </summary>
		public override void DropDownContainerShowedDropDown (System.Object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when the dropdown container has closed the drop-down control 
		/// </summary>
		public override void DropDownContainerCloseDropDown (System.Object sender, PopupClosedEventArgs e)
		{
			// Only a Done close writes back. Canceled and other close types leave the cell value
			// untouched, as does a handler that vetoes NotifyCurrentCellChanging.
			if(e.PopupCloseType == PopupCloseType.Done)
			{
				if (NotifyCurrentCellChanging())
				{
					this.ControlValue = plts.GetValuesToString();
					NotifyCurrentCellChanged();
				}
			}

			// make sure this happens now
			Grid.CurrentCell.EndEdit();
			// force redraw
			Grid.CurrentCell.Refresh();

			base.DropDownContainerCloseDropDown (sender, e);
		}

		/// <summary>
		/// Draws the cell and keeps the drop-down pane as wide as the cell.
		/// </summary>
		protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
			base.OnDraw (g, clientRectangle, rowIndex, colIndex, style);
			plts.Width = clientRectangle.Width;
		}

		/// <summary>
		/// Sets up the drop-down pane before it appears. 
		/// </summary>
		protected override void OnInitialize(int rowIndex, int colIndex)
		{
			base.OnInitialize (rowIndex, colIndex);
			plts.SetValuesFromString(Grid.Model[rowIndex, colIndex].Text);
		}

		/// <summary>
		/// Handles save of changes from the drop-down pane
		/// </summary>
		protected override bool OnSaveChanges()
		{
			string strSelectedValues = plts.GetValuesToString();
			Grid.Model[RowIndex, ColIndex].Text = strSelectedValues;
			// Let the base move to next cell
			return true;
		}

		/// <summary>
		/// The pane's save and cancel events map to Done and Canceled, which
		/// DropDownContainerCloseDropDown uses to decide whether the value is written.
		/// </summary>
		private void Opt_save(object sender, EventArgs e)
		{
			this.Grid.CurrentCell.CloseDropDown(PopupCloseType.Done);
		}
		private void Opt_cancel(object sender, EventArgs e)
		{
			this.Grid.CurrentCell.CloseDropDown(PopupCloseType.Canceled);
		}

		/// <summary>
		/// Starts editing the current cell when it is clicked.
		/// </summary>
		protected override void OnClick(int rowIndex, int colIndex, System.Windows.Forms.MouseEventArgs e)
		{
			base.OnClick (rowIndex, colIndex, e);
			// This wakes up the control but does not put a cursor in it
			GridCurrentCell cell = Grid.CurrentCell;
			cell.BeginEdit(true);
		}

		/// <summary>
		/// Builds the tree from parent-child links and shows the subtree rooted at level ID "0".
		/// Any exception is logged and false is returned. The tree is then left empty, since
		/// Nodes.Clear runs before the try and nodes are only added at the end.
		/// </summary>
		private bool populateTree(TreeView treeView, BELLATORLevels levels, BELLATORLevelLinks levelLinks)
		{
			treeView.Nodes.Clear();
			try
			{
				Hashtable levelHash = new Hashtable();
				Hashtable nodeHash = new Hashtable();
				Hashtable childParentHash = new Hashtable();
				foreach(BELLATORLevel l in levels)
				{
					// Duplicate LevelIDs make Add throw, which fails the whole build.
					levelHash.Add(l.LevelID,l);
				}
				foreach(BELLATORLevelLink link in levelLinks)
				{
					// Each child may have only one parent. A second link for the same ChildID
					// throws here.
					childParentHash.Add(link.ChildID,link.ParentID);
					
					// nodeHash holds only levels that appear as parents. A child is first added as
					// a plain leaf node.
					if(nodeHash.ContainsKey(link.ParentID))
					{
						TreeNode tmpNode = nodeHash[link.ParentID] as TreeNode;
						// A link naming an ID missing from levels gives null here, and the build
						// fails.
						BELLATORLevel l = levelHash[link.ChildID] as BELLATORLevel;
						TreeNode childNode = new TreeNode(l.Name);
						childNode.Tag = l;
						tmpNode.Nodes.Add(childNode);
					}
					else
					{
						BELLATORLevel l0 = levelHash[link.ParentID] as BELLATORLevel;
						BELLATORLevel l1 = levelHash[link.ChildID] as BELLATORLevel;
						TreeNode tmpParentNode = new TreeNode(l0.Name);
						tmpParentNode.Tag = l0;
						TreeNode tmpChildNode = new TreeNode(l1.Name);
						tmpChildNode.Tag = l1;
						tmpParentNode.Nodes.Add(tmpChildNode);
						nodeHash.Add(link.ParentID,tmpParentNode);
					}
				}

				// The second pass swaps each leaf copy for the child's own node from nodeHash, so
				// grandchildren become reachable. Example: links 0→5 and 5→9 first give 0 with
				// leaf 5, and 5 with leaf 9. Here the leaf 5 under 0 is replaced by the node that
				// holds 9.
				foreach(object key in childParentHash.Keys)
				{
					// IDs must be strings; other key types make these casts throw.
					String strChildID = (String)key;
					String strParentID = (String)childParentHash[key];
					TreeNode tmpChildNode = null;
					TreeNode tmpParentNode = null;
					if(nodeHash.ContainsKey(strChildID))
					{
						tmpChildNode = nodeHash[strChildID] as TreeNode;
					}
					if(nodeHash.ContainsKey(strParentID))
					{
						tmpParentNode = nodeHash[strParentID] as TreeNode;
					}
					if(tmpParentNode!=null && tmpChildNode!=null)
					{
						int index = -1;
						foreach(TreeNode child in tmpParentNode.Nodes)
						{
							// Matching is by reference on the BELLATORLevel from levelHash, which both
							// copies share as Tag.
							if(child.Tag == tmpChildNode.Tag) 
							{
								index = child.Index; 
								break;
							}
						}
						if(index != -1)
							tmpParentNode.Nodes[index] = tmpChildNode;
						
					}
				}

				// Only levels reachable from ID "0" are shown.
				TreeNode showNode = nodeHash["0"] as TreeNode;
				treeView.Nodes.Add(showNode);
			}
			catch(Exception ex)
			{
				MessageLogger.Logger.LogMessage(typeof(PlantLevelUserTreeControl),"populateTree:" + ex.Message,Logger.Level.ERROR);
				return false;
			}
			return true;
		}
	}
}
