/*
 * Shows the site levels as a tree built from the level collection and the link collection, lets
 * the user add, rename and delete levels, and commits the changes through the application's
 * database manager. The constructor loads the data with InitDataSource before PopulateLevels
 * builds the tree, and Refresh repeats the same pair. Every edit marks a level or link with an
 * ObjectState (INSERT, UPDATE or DELETE) on the collections. Save then commits only what
 * GetChanges returns. Each tree node's Tag holds its level, which is how the handlers get from a
 * node back to the data.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Plant levels window: the tree of site levels (the level "0" at its root, each level under
	/// its parent by the level links). A new level is added under the selected one, a level is
	/// renamed in place and deleted with the levels below it; Save writes the changed levels and
	/// links.
	/// </summary>
	public class PlantLevels : Form, ILRRUIContainer
	{
		/// <summary>
		/// Level ID the tree starts from; when no level has this ID the tree stays empty.
		/// </summary>
		private const string ROOT_LEVEL_ID = "0";

		private TreeView trvLevels;
		private Panel panelDown;
		private Button btnAdd;
		private Button btnDelete;
		private System.ComponentModel.IContainer components = null;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		/// <summary>
		/// Read from the AppDomain slot "AppObject" in the constructor; the as-cast leaves it null
		/// when the slot holds anything else.
		/// </summary>
		private BELLATORApp _bellatorApp;
		private BELLATORLevels _levels;
		private BELLATORLevelLinks _levelLinks;

		public PlantLevels()
		{
			InitializeComponent();
			// Must be set before InitDataSource, which reaches the database through its
			// DBManagerObj.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			InitDataSource();
			PopulateLevels();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.trvLevels = new System.Windows.Forms.TreeView();
			this.panelDown = new System.Windows.Forms.Panel();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.panelDown.SuspendLayout();
			this.SuspendLayout();
			// 
			// trvLevels
			// 
			this.trvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvLevels.HideSelection = false;
			this.trvLevels.LabelEdit = true;
			this.trvLevels.Name = "trvLevels";
			this.trvLevels.TabIndex = 0;
			this.trvLevels.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvLevels_AfterLabelEdit);
			// 
			// panelDown
			// 
			this.panelDown.Controls.Add(this.btnAdd);
			this.panelDown.Controls.Add(this.btnDelete);
			this.panelDown.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelDown.Height = 39;
			this.panelDown.Name = "panelDown";
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 9);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(89, 9);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// PlantLevels
			// 
			this.ClientSize = new System.Drawing.Size(400, 376);
			this.Controls.Add(this.trvLevels);
			this.Controls.Add(this.panelDown);
			this.Name = "PlantLevels";
			this.Tag = "SID_LEVELS";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panelDown.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void InitDataSource()
		{
			// The model's levels, as the other screens edit the model's collections, so a level saved
			// here is found by the screens that look levels up in the model.
			_levels = BELLATORModel.ChildModel.Levels;
			// A new link collection is filled from the database on every call, so Refresh rereads
			// the links while the levels stay the model's shared collection.
			_levelLinks = new BELLATORLevelLinks();
			_bellatorApp.DBManagerObj.PopulateCollection(_levelLinks, false);
		}

		/// <summary>
		/// Builds the level tree from the root level "0" down the links. Returns false, with the
		/// error logged, when the tree cannot be built.
		/// </summary>
		private bool PopulateLevels()
		{
			// Cleared first so a repeated call from Refresh replaces the tree instead of adding a
			// second root.
			trvLevels.Nodes.Clear();
			try
			{
				BELLATORLevel root = _levels.getLevelByLevelID(ROOT_LEVEL_ID);
				// With no root level the method returns false with nothing logged and the tree
				// left empty.
				if (root == null)
					return false;
				TreeNode top = CreateNode(root);
				trvLevels.Nodes.Add(top);
				top.ExpandAll();
				return true;
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(PlantLevels), "PopulateLevels:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
				return false;
			}
		}

		/// <summary>
		/// Builds the subtree depth first: a node for the level, then for each link
		/// GetAllChildLevels returns for its LevelID, the level named by the link's ChildID,
		/// recursively. Links whose ChildID matches no level are skipped.
		/// </summary>
		private TreeNode CreateNode(BELLATORLevel level)
		{
			TreeNode node = new TreeNode(level.Name);
			node.Tag = level;
			foreach (BELLATORLevelLink link in _levelLinks.GetAllChildLevels(level.LevelID))
			{
				BELLATORLevel child = _levels.getLevelByLevelID(link.ChildID);
				if (child != null)
					node.Nodes.Add(CreateNode(child));
			}
			return node;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// The selected node becomes the new level's parent; with nothing selected nothing is
			// added.
			TreeNode parentNode = trvLevels.SelectedNode;
			if (parentNode == null)
				return;
			BELLATORLevel parent = (BELLATORLevel)parentNode.Tag;

			BELLATORLevel level = new BELLATORLevel();
			// INSERT puts the level in the set that Save's GetChanges returns.
			level.ObjectState = DBOperation.INSERT;
			// Named once in the list: a level added with a name is keyed by it, and the keys stay unique.
			_levels.Add(level);
			level.Name = "New Level";

			BELLATORLevelLink link = new BELLATORLevelLink();
			link.ParentID = parent.LevelID;
			// The link takes the new level's LevelID as it stands after the Add above.
			link.ChildID = level.LevelID;
			link.ObjectState = DBOperation.INSERT;
			_levelLinks.Add(link);

			TreeNode node = new TreeNode(level.Name);
			node.Tag = level;
			parentNode.Nodes.Add(node);
			parentNode.Expand();
			trvLevels.SelectedNode = node;
			// Starts the rename straight away; the typed name is applied in
			// trvLevels_AfterLabelEdit.
			node.BeginEdit();
		}

		private void trvLevels_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// An empty or cancelled edit keeps the old name.
			if (e.Label == null || e.Label.Trim() == "")
			{
				// CancelEdit puts the old text back on the node, and the level's Name is left as
				// it was.
				e.CancelEdit = true;
				return;
			}
			BELLATORLevel level = (BELLATORLevel)e.Node.Tag;
			level.Name = e.Label.Trim();
			// Only UNCHANGED becomes UPDATE, so a level renamed before its first save stays INSERT
			// and is committed as new.
			if (level.ObjectState == DBOperation.UNCHANGED)
				level.ObjectState = DBOperation.UPDATE;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			Delete();
		}

		/// <summary>
		/// Removes the level and the links of the levels below it, after confirmation; the root
		/// level stays.
		/// </summary>
		private void RemoveLevel(TreeNode node)
		{
			// Children go first, so the whole subtree's levels and links are marked and removed
			// before this level.
			foreach (TreeNode child in node.Nodes)
				RemoveLevel(child);
			BELLATORLevel level = (BELLATORLevel)node.Tag;
			// The loop runs over an ArrayList copy because the Remove below changes _levelLinks
			// while it is enumerated.
			foreach (BELLATORLevelLink link in new ArrayList(_levelLinks))
			{
				// Both directions match: the link to this level's parent and any link to its
				// children.
				if (link.ChildID == level.LevelID || link.ParentID == level.LevelID)
				{
					link.ObjectState = DBOperation.DELETE;
					_levelLinks.Remove(link);
				}
			}
			level.ObjectState = DBOperation.DELETE;
			_levels.Remove(level);
		}

		#region ILRRUIContainer Members

		public void Save()
		{
			BELLATORLevels changedLevels = _levels.GetChanges();
			BELLATORLevelLinks changedLinks = _levelLinks.GetChanges();
			// When neither collection has changes, nothing is committed and the user is told no
			// data was saved.
			if (changedLevels.Count > 0 || changedLinks.Count > 0)
			{
				// Levels are committed before the links that refer to them; the collections are
				// refreshed only after both commits.
				_bellatorApp.DBManagerObj.CommitCollection(changedLevels);
				_bellatorApp.DBManagerObj.CommitCollection(changedLinks);
				_levels.RefreshCollection();
				_levelLinks.RefreshCollection();
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
			else
			{
				BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
			}
		}

		/// <summary>
		/// The new modifier hides Control.Refresh, so only calls made through PlantLevels or the
		/// interface reload the data.
		/// </summary>
		public new void Refresh()
		{
			InitDataSource();
			PopulateLevels();
		}

		public void Delete()
		{
			TreeNode node = trvLevels.SelectedNode;
			// With no selection, or with the root selected (a node with no parent), nothing is
			// deleted.
			if (node == null || node.Parent == null)
				return;
			if (MessageBox.Show(this, "Delete the level " + node.Text + " and the levels below it?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			RemoveLevel(node);
			// The node leaves the tree only after its levels and links have been removed from the
			// data.
			node.Remove();
		}

		public bool PerformDirtyChk
		{
			// Always true.
			get { return true; }
		}

		public TabControl ParentTabControl
		{
			get { return this._parentTabControl; }
			set { this._parentTabControl = value; }
		}

		public TabPage ParentTabPage
		{
			get { return this._parentTabPage; }
			set { this._parentTabPage = value; }
		}

		/// <summary>
		/// Interface members this window does not act on; each returns without doing anything.
		/// </summary>
		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }
		public void Print() { }
		public void PrintPreview() { }
		public void PageSetup() { }
		public void Undo() { }
		public void ArrangeColumns() { }
		public void ClearFilter() { }
		public void InsertNewRows() { }
		public void ImportToExcel() { }
		public void Export() { }
		public void SelectionPaste() { }
		public void RightLevel() { }
		public void LeftLevel() { }
		public void UpLevel() { }
		public void DownLevel() { }
		public void ClearSort() { }
		public void CopyUOMTypes() { }
		public void ShowPropertyList() { }
		public void ShowComponentList() { }
		public void LeftColMovement() { }
		public void RightColMovement() { }
		public void OpenCompositeView() { }
		public void TransposeView() { }
		public void OpenQuery() { }
		public void OpenView() { }

		/// <summary>
		/// Only Save, Refresh and Delete report support, matching the members that do work above.
		/// </summary>
		public bool SupportsSave() { return true; }
		public bool SupportsRefresh() { return true; }
		public bool SupportsDelete() { return true; }
		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsPrint() { return false; }
		public bool SupportsArrangeColumns() { return false; }
		public bool SupportsClearFilter() { return false; }
		public bool SupportsInsertNewRows() { return false; }
		public bool SupportsImportToExcel() { return false; }
		public bool SupportsSelectionPaste() { return false; }
		public bool SupportsLevel() { return false; }
		public bool SupportsClearSort() { return false; }
		public bool SupportsCopyUOMTypes() { return false; }
		public bool SupportsResultsFilter() { return false; }
		public bool SupportsCompositeView() { return false; }
		public bool SupportsPageSetup() { return false; }
		public bool SupportsUndo() { return false; }

		#endregion
	}
}
