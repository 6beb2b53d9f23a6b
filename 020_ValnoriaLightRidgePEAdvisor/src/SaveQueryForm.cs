/*
 * Shows a save dialog where the user names an item, picks the group level it goes under from a
 * tree, and can tick a publish box. The constructor loads every group level and level link, builds
 * the tree from them, and then appends the current user's items of the requested type that are not
 * yet filed under any level. Label edits in the tree are written straight back through the DB
 * manager: renamed levels are updated, and nodes without a level get a new level and link.
 * Selection handlers keep the chosen target on a level node, which becomes SelectedLevel. When OK
 * passes validation, the caller reads queryName, queryDesc, SelectedLevel and IsPublished.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Modal dialog whose results are read from public members after it closes; btnOK and btnCancel
    /// carry the OK and Cancel dialog results.
    /// </summary>
    public class SaveQueryForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblQueryName;
        private System.Windows.Forms.TextBox txtQuery;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDescription;
    
        /// <summary>
        /// Set from the name box only when OK passes validation; the box's starting text comes from
        /// the constructor argument.
        /// </summary>
        public string queryName ;
        /// <summary>
        /// Application object fetched from the AppDomain; the parameterless constructor leaves it
        /// null.
        /// </summary>
        BELLATORApp _bellatorApp = null;

        private System.Windows.Forms.TextBox textBox1;
       
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView trvGroups;
        private System.Windows.Forms.ContextMenu contMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem mnuAdd;
        private System.Windows.Forms.MenuItem mnuRename;
        private System.Windows.Forms.MenuItem mnuInsert;

        /// <summary>
        /// Item kind this dialog saves, such as "Query" or "CompositeViews"; it decides which
        /// non-level tree nodes are shown and which icon they get.
        /// </summary>
        private string _type = null;
        public string queryDesc = "";

        /// <summary>
        /// Full level and link collections, kept for the dialog's lifetime so tree edits can be
        /// committed back and refreshed.
        /// </summary>
        private BELLATORSearchGroupLevels _bellatorSearchGroupLevels = null;
        private BELLATORSearchGroupLevelLinks _bellatorSearchGroupLevelLinks = null;
        
        /// <summary>
        /// Last highlighted node, so its colour can be reset when another node is selected.
        /// </summary>
        private TreeNode prevSelNode = null;
        /// <summary>
        /// Level under which the item is saved; OK refuses to close while it is null.
        /// </summary>
        private BELLATORSearchGroupLevel _selectedLevel = null;

        private CheckBox chkPublish;
        /// <summary>
        /// Copied from the publish check box only on a successful OK.
        /// </summary>
        private bool _isPublished = false;
		
        /// <summary>
        /// Builds the controls and localises them, but loads no data and leaves the tree empty.
        /// </summary>
        public SaveQueryForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InternationalizationUtils.GetControlText(this, null);
            
        }

        public SaveQueryForm(string queryName, string type)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InternationalizationUtils.GetControlText(this, null);

            // Every later step reads the DB manager and image list from this object, so it must be
            // fetched first.
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			// Fills both collections before PopulateTreeView reads them.
			InitDataSource();

            this.txtQuery.Text = queryName;

            this._type = type;
            // The image list is attached before nodes are built, so their image indices resolve
            // against it.
            this.trvGroups.ImageList = _bellatorApp.MainFrame.ImageList3;
            this.trvGroups.ImageIndex = 24;
            this.trvGroups.SelectedImageIndex = 24;

            // The bool result is ignored; a failed build leaves the tree empty or partial and only
            // writes a debug log entry.
            this.PopulateTreeView(trvGroups, _bellatorSearchGroupLevels, _bellatorSearchGroupLevelLinks);
            this.trvGroups.Sort();
        }

        /// <summary>
        /// Chains to the two-argument constructor, so data loading and localisation finish before
        /// the label text is replaced.
        /// </summary>
        public SaveQueryForm(string queryName, string labelText, string type) : this(queryName, type)
        {
            // Runs after GetControlText, so the caller's text is not overwritten by the localised
            // one.
            this.lblQueryName.Text = labelText;
        }
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
      protected override void
        Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveQueryForm));
            this.lblQueryName = new System.Windows.Forms.Label();
            this.txtQuery = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.trvGroups = new System.Windows.Forms.TreeView();
            this.contMenu = new System.Windows.Forms.ContextMenu();
            this.mnuAdd = new System.Windows.Forms.MenuItem();
            this.mnuRename = new System.Windows.Forms.MenuItem();
            this.mnuInsert = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.chkPublish = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblQueryName
            // 
            this.lblQueryName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblQueryName.Location = new System.Drawing.Point(8, 360);
            this.lblQueryName.Name = "lblQueryName";
            this.lblQueryName.Size = new System.Drawing.Size(128, 16);
            this.lblQueryName.TabIndex = 0;
            this.lblQueryName.Tag = "SID_QUERYNAME";
            // 
            // txtQuery
            // 
            this.txtQuery.Location = new System.Drawing.Point(96, 360);
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(200, 20);
            this.txtQuery.Text = queryName;
            this.txtQuery.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(304, 416);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = "SID_SAVES";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(392, 416);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Tag = "SID_CANCEL";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(96, 392);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(200, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(8, 392);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(88, 16);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Tag = "SID_DESCRIPTION";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(136, 360);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(160, 20);
            this.textBox1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 360);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Description :";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(392, 416);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Cancel";
            // 
            // trvGroups
            // 
            this.trvGroups.AllowDrop = true;
            this.trvGroups.LabelEdit = true;
            this.trvGroups.Location = new System.Drawing.Point(8, 16);
            this.trvGroups.Name = "trvGroups";
            this.trvGroups.ShowNodeToolTips = true;
            this.trvGroups.Size = new System.Drawing.Size(456, 304);
            this.trvGroups.TabIndex = 0;
            this.trvGroups.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.trvGroups_NodeMouseHover);
            this.trvGroups.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvGroups_AfterLabelEdit);
            this.trvGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvGroups_AfterSelect);
            this.trvGroups.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.trvGroups_BeforeLabelEdit);
            this.trvGroups.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvGroups_BeforeSelect);
            this.trvGroups.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvGroups_MouseDown);
            // 
            // contMenu
            // 
            this.contMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAdd,
            this.mnuRename,
            this.mnuInsert,
            this.menuItem1});
            this.contMenu.Popup += new System.EventHandler(this.contMenu_Popup);
            // 
            // mnuAdd
            // 
            this.mnuAdd.Index = 0;
            this.mnuAdd.Text = "Add";
            this.mnuAdd.Click += new System.EventHandler(this.mnuAdd_Click);
            // 
            // mnuRename
            // 
            this.mnuRename.Index = 1;
            this.mnuRename.Text = "Rename";
            this.mnuRename.Click += new System.EventHandler(this.mnuRename_Click);
            // 
            // mnuInsert
            // 
            this.mnuInsert.Index = 2;
            this.mnuInsert.Text = "Insert";
            this.mnuInsert.Click += new System.EventHandler(this.mnuInsert_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // chkPublish
            // 
            this.chkPublish.Location = new System.Drawing.Point(16, 328);
            this.chkPublish.Name = "chkPublish";
            this.chkPublish.Size = new System.Drawing.Size(392, 24);
            this.chkPublish.TabIndex = 1;
            this.chkPublish.Tag = "SID_PUBLISHTOOTHERUSERS";
            // 
            // SaveQueryForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(474, 448);
            this.Controls.Add(this.chkPublish);
            this.Controls.Add(this.trvGroups);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtQuery);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblQueryName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveQueryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_SAVEAS";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Written by trvGroups_AfterSelect from the selected node's tag; callers may also set it
        /// directly.
        /// </summary>
        public BELLATORSearchGroupLevel SelectedLevel
        {
            get
            {
                return _selectedLevel;
            }
            set
            {
                _selectedLevel = value;
            }
        }

        public bool IsPublished
        {
            get
            {
                return _isPublished;
            }
            set
            {
                _isPublished = value;
            }
        }


        #region Populate Tree

        /// <summary>
        /// Loads all levels and all level links through the DB manager into fresh collections.
        /// </summary>
        private void InitDataSource()
        {
            _bellatorSearchGroupLevels = new BELLATORSearchGroupLevels();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevels);

            _bellatorSearchGroupLevelLinks = new BELLATORSearchGroupLevelLinks();
            _bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchGroupLevelLinks);
        }

        /// <summary>
        /// Builds the level hierarchy in three passes: one tree node per parent ID, then nesting of
        /// those subtrees, then attaching the node for level "0" as root. Any exception is logged
        /// at debug level and yields false. The treeView argument is not used; trvGroups is filled
        /// directly.
        /// </summary>
        private bool PopulateTreeView(TreeView treeView, BELLATORSearchGroupLevels levels, BELLATORSearchGroupLevelLinks levelLinks)
        {
            this.trvGroups.Nodes.Clear();

            try
            {
                // levelHT maps level ID to level, levelLinkHT maps parent ID to the node built for
                // that parent, and hash maps child ID to parent ID.
                Hashtable levelHT = new Hashtable();
                Hashtable levelLinkHT = new Hashtable();
                Hashtable hash = new Hashtable();
              
                foreach(BELLATORSearchGroupLevel level in levels)
                {
                    // Hashtable.Add throws on a repeated LevelID, which ends the build in the
                    // catch below.
                    levelHT.Add(level.LevelID, level);
                }
               
                foreach(BELLATORSearchGroupLevelLink levelLink in levelLinks)
                {
                    // A child with two parent links keeps only its last parent here.
                    hash[levelLink.ChildID] = levelLink.ParentID;

                    // Later links of an already seen parent add their child as a leaf under that
                    // parent's node.
                    if(levelLinkHT.ContainsKey(levelLink.ParentID))
                    {
                        TreeNode node  =levelLinkHT[levelLink.ParentID] as TreeNode;
                        
                        BELLATORSearchGroupLevel childLevel = levelHT[levelLink.ChildID] as BELLATORSearchGroupLevel;
                        
                        // Only child levels of type "Level" or of this dialog's _type are shown;
                        // other children are skipped.
                        if(childLevel != null && (childLevel.Type == "Level" || childLevel.Type == this._type))
                        {
                            TreeNode childNode = new TreeNode(childLevel.Name);
							childNode.Tag = childLevel;
                            
                            if(childLevel.Type == "Level")
                            {
                                childNode.ImageIndex = 24;
                                childNode.SelectedImageIndex = 24;
                            }
                            else
                            {
                                int imgIndex = this.GetImageIndex(childLevel.Type, childLevel);
                                childNode.ImageIndex = imgIndex;
                                childNode.SelectedImageIndex = imgIndex;
                            }

                            node.Nodes.Add(childNode);
                        }

                    }
                    else
                    {
                        // First link seen for this parent: a node is made for the parent with this
                        // child as its first leaf. If the child is filtered out, no node is
                        // registered and a later link of the same parent tries again.
                        BELLATORSearchGroupLevel level = levelHT[levelLink.ParentID] as BELLATORSearchGroupLevel;
                        BELLATORSearchGroupLevel childLevel = levelHT[levelLink.ChildID] as BELLATORSearchGroupLevel;
                        
                        if(childLevel != null && (childLevel.Type == "Level" || childLevel.Type == this._type))
                        {
                            // A parent ID missing from levelHT leaves level null and throws here,
                            // ending the build through the catch.
                            TreeNode node = new TreeNode(level.Name);
                            node.Tag = level;
                            
                            TreeNode childNode = new TreeNode(childLevel.Name);
							childNode.Tag = childLevel;
                            
                            if(childLevel.Type == "Level")
                            {
                                childNode.ImageIndex = 24;
                                childNode.SelectedImageIndex = 24;
                            }
                            else
                            {
                                int imgIndex = this.GetImageIndex(childLevel.Type, childLevel);
                                childNode.ImageIndex = imgIndex;
                                childNode.SelectedImageIndex = imgIndex;
                            }

                            node.Nodes.Add(childNode);

                            // Registers the parent's node so later links and the nesting pass can
                            // find it by ID.
                            levelLinkHT.Add(levelLink.ParentID, node);
                        }
                    }
                }
                
                // Group root nodes
                foreach(object childID in hash.Keys)
                {
                    // Nesting pass: a child that is itself a parent has a full subtree in
                    // levelLinkHT, which replaces the bare leaf built for it under its parent.
                    // Example: links 0→A, 0→B and A→C give node0 with leaves A and B, plus nodeA
                    // holding C; here the A leaf in node0 is swapped for nodeA.
                    string cID = (string)childID;
                    string parentID = (string)hash[childID];

                    TreeNode childNode = null;
                    TreeNode parentNode = null;

                    if(levelLinkHT.ContainsKey(cID))
                    {
                        childNode = levelLinkHT[cID] as TreeNode;
                    }

					if(levelLinkHT.ContainsKey(parentID))
					{
						parentNode = levelLinkHT[parentID] as TreeNode;
					}

                    // Children with no subtree of their own (plain leaves) are left as they are.
                    if(parentNode != null && childNode != null)
                    {
                        int index = -1;
                        foreach(TreeNode node in parentNode.Nodes)
                        {
                            // Tags are compared by reference; both come from levelHT, so the same
                            // level gives the same object.
                            if(node.Tag == childNode.Tag)
                            {
                                index = node.Index;
                                break;
                            }
                        }

                        // A filtered-out child has no leaf to replace, so its subtree is left out
                        // of the tree.
                        if(index != -1)
                            parentNode.Nodes[index] = childNode;
                    }
                }

                TreeNode rootNode = null;

				if(levelLinkHT.Count > 0)
				{
					// The root is the node built for parent "0"; if links exist but none from "0"
					// survived the filter, rootNode is null and the add below throws into the
					// catch.
					rootNode = levelLinkHT["0"] as TreeNode;
				}
				else
				{
					// With no links at all, the root is a bare node for level "0".
					BELLATORSearchGroupLevel level = levelHT["0"] as BELLATORSearchGroupLevel;
					rootNode = new TreeNode(level.Name);
                    rootNode.Tag = level;
                    rootNode.ImageIndex = 24;
                    rootNode.SelectedImageIndex = 24;
				}
				
				this.trvGroups.Nodes.Add(rootNode);

                // Unfiled items are appended directly under the root.
                this.AddNodesFromViews(rootNode);

				this.trvGroups.Nodes[0].Expand();

                return true;
            }
            catch(Exception e)
            {
                // Errors are only logged at debug level and not shown to the user.
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(SaveQueryForm), "PopulateTreeView :" + e.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
            }
            
            return false;
        }
        
        /// <summary>
        /// Picks an image-list index for a level node from its type; types other than the three
        /// checked here keep the default 9.
        /// </summary>
        private int GetImageIndex(string type,BELLATORSearchGroupLevel level)
        {
            int ImageIndex = 9;

            // For queries, the index depends on the Source of the search criteria whose ID equals
            // the level ID; an unknown criteria or other source keeps 9.
            if(type == "Query")
            {
                BELLATORSearchCriteria criteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(level.LevelID);
                
                if(criteria != null)
                {
                    if(criteria.Source == "I/O")
                    {
                        ImageIndex = 44;
                    }
                    if(criteria.Source == "GP")
                    {
                        ImageIndex = 51;
                    }
                    if(criteria.Source == "DA")
                    {
                        ImageIndex = 51;
                    }
                }
            }
            if(type == "CompositeViews")
            {
                ImageIndex = 42;
            }
            if(type == "UnifiedView")
            {
                ImageIndex = 47;
            }
                    
            return ImageIndex;
                    
        }
        
        /// <summary>
        /// Adds, under trvNode, each item of the dialog's type that belongs to the current user and
        /// has no level with its ID. These nodes get no Tag, so BeforeSelect refuses to select
        /// them.
        /// </summary>
        private void AddNodesFromViews(TreeNode trvNode)
        {
            #region TreeView

            // Same source-to-image mapping as GetImageIndex, applied to the criteria directly.
            if(this._type == "Query")
            {
                foreach(BELLATORSearchCriteria criteria in BELLATORModel.ChildModel.SearchCriterias)
                {
                    // An item that already has a level of the same ID is already in the tree from
                    // PopulateTreeView, so it is skipped here.
                    BELLATORSearchGroupLevel existLevel = this._bellatorSearchGroupLevels.GetLevelFromID(criteria.ID);
                
                    if(existLevel == null && criteria.UserID == this._bellatorApp.DBManagerObj.AccessControlModel.UserID)
                    {
                        TreeNode node = new TreeNode(criteria.Name);
                    
                        int ImageIndex = 9;
                    
                        if(criteria.Source == "I/O")
                        {
                            ImageIndex = 44;
                        }
                        if(criteria.Source == "GP")
                        {
                            ImageIndex = 51;
                        }
                        if(criteria.Source == "DA")
                        {
                            ImageIndex = 51;
                        }
                    
                        node.ImageIndex = ImageIndex;
                        node.SelectedImageIndex = ImageIndex;
                    
                        trvNode.Nodes.Add(node);
                    }
                }
            }

            // Composite views always use image 42; types other than "Query" and "CompositeViews"
            // add nothing.
            if(this._type == "CompositeViews")
            {
                foreach(BELLATORCompositeView composite in BELLATORModel.ChildModel.CompositeViews)
                {
                    BELLATORSearchGroupLevel existLevel = this._bellatorSearchGroupLevels.GetLevelFromID(composite.ID);

                    if(existLevel == null && composite.UserID == this._bellatorApp.DBManagerObj.AccessControlModel.UserID)
                    {
                        TreeNode node = new TreeNode(composite.Name);
                        node.ImageIndex = 42;
                        node.SelectedImageIndex = 42;
                    
                        trvNode.Nodes.Add(node);
                    }
                }
            }

            #endregion
        }
        
        #endregion


        #region Events

        /// <summary>
        /// Creates a new "Level" for an edited node and links it to the level tagged on the node's
        /// parent. Both collections are committed and refreshed at once. A node without a parent,
        /// or whose parent has no level tag, throws and is only logged.
        /// </summary>
        private void AddToCollection(TreeNode tn, string text)
        {
            try
            {
                BELLATORSearchGroupLevel level = new BELLATORSearchGroupLevel();

                BELLATORSearchGroupLevel fLevel = tn.Parent.Tag as BELLATORSearchGroupLevel;

                level.Name = text;
                level.Type = "Level";
                // Tagging the node makes a later label edit on it go down the rename path instead
                // of creating another level.
                tn.Tag = level;

                this._bellatorSearchGroupLevels.Add(level);

                // The link's ChildID is read from the new level after it has been added to the
                // collection.
                BELLATORSearchGroupLevelLink link = new BELLATORSearchGroupLevelLink();
                link.ChildID = level.LevelID;
                link.ParentID = fLevel.LevelID;

                this._bellatorSearchGroupLevelLinks.Add(link);

                // Commit new levels and levellinks
                BELLATORSearchGroupLevels levelChanges = this._bellatorSearchGroupLevels.GetChanges();
                // Only pending changes are committed; the levels commit comes first, so the child
                // level is stored before the link that names it.
                BELLATORSearchGroupLevelLinks levelLinkChanges = this._bellatorSearchGroupLevelLinks.GetChanges();
                        
                this._bellatorApp.DBManagerObj.CommitCollection(levelChanges);
                this._bellatorApp.DBManagerObj.CommitCollection(levelLinkChanges);

                // Refresh after commit so the in-memory collections match what was stored.
                this._bellatorSearchGroupLevels.RefreshCollection();
                this._bellatorSearchGroupLevelLinks.RefreshCollection();
            }
            catch(Exception e)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(SaveQueryForm), "AddToCollection :" + e.Message, Valnoria.Utils.MessageLogger.Logger.Level.DEBUG);
            }
        }
        
        /// <summary>
        /// Adds an empty child under the selected node and opens its label for editing;
        /// AfterLabelEdit then names the node and stores it.
        /// </summary>
        private void mnuAdd_Click(object sender, System.EventArgs e)
        {
            TreeNode node = new TreeNode("");
		                
            if(this.trvGroups.SelectedNode != null)
            {
                this.trvGroups.SelectedNode.Nodes.Add(node);
                this.trvGroups.SelectedNode = node;
                node.BeginEdit();
            }
        }
        
        /// <summary>
        /// Inserts an empty sibling just before the selected node, at that node's index. The root
        /// has no parent, so nothing is inserted next to it.
        /// </summary>
        private void mnuInsert_Click(object sender, System.EventArgs e)
        {
            TreeNode node = this.trvGroups.SelectedNode;
            
            if(node != null)
            {
                int index = node.Index;

                TreeNode treeNode = new TreeNode("");
                if(node.Parent != null)
                {
                    TreeNode parentNode = node.Parent;
                    
                    parentNode.Nodes.Insert(index, treeNode);
                    this.trvGroups.SelectedNode = treeNode;
                    treeNode.BeginEdit();
                }
            }
        }
        
        private void mnuRename_Click(object sender, System.EventArgs e)
        {
            if(this.trvGroups.SelectedNode != null)
            this.trvGroups.SelectedNode.BeginEdit();
        }

		/// <summary>
		/// Every item is re-enabled on each popup, so a disable from the last popup never carries
		/// over.
		/// </summary>
		private void contMenu_Popup(object sender, System.EventArgs e)
		{
            mnuAdd.Enabled = true;
            mnuInsert.Enabled = true;
            mnuRename.Enabled = true;

            if(this.trvGroups.Nodes.Count > 0)
            {
                BELLATORSearchGroupLevel groupLevel = this.trvGroups.SelectedNode.Tag as BELLATORSearchGroupLevel;
                // The root level "0" cannot be renamed.
                if(groupLevel.LevelID == "0")
                {
                    this.mnuRename.Enabled = false;
                }

            }
		}
        
        /// <summary>
        /// Setting DialogResult to None cancels the close that btnOK's own OK result would
        /// otherwise cause, keeping the dialog open after an error. A blank or whitespace name is
        /// checked before the level.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if(txtQuery.Text == null || txtQuery.Text.Trim() == "")
            {
                BELLATORMessagBox.ShowMessage(this, "SID_NAME_NULL_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
            else if(this.SelectedLevel == null)
            {
                BELLATORMessagBox.ShowMessage(this, "SID_VALIDLEVEL", "SID_INVAL_LEVE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
            else
            {
                // Results are copied to the public members only on this path, so a cancelled or
                // rejected dialog leaves them unchanged.
                queryName = txtQuery.Text;
                queryDesc = txtDescription.Text;
                this._isPublished = this.chkPublish.Checked;
            }
        }

		
        /// <summary>
        /// Validates a finished label edit and stores it, renaming an existing level or creating a
        /// new one.
        /// </summary>
        private void trvGroups_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
                // A null label means the text was not changed; for a node that is still blank, the
                // user is told and the editor is reopened.
                if(e.Label == null || e.Label.Trim() == "")
                {
					if(e.Node.Text.Trim() == "")
					{
						BELLATORMessagBox.ShowMessage("SID_TREENODELEBEL_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						e.Node.BeginEdit();
					}
                }
                else
                {
                    if(e.Label.Length > 0)
                    {
                        // Labels containing '@', '.', ',' or '!' are rejected: the edit is
                        // cancelled and the editor reopened.
                        if(e.Label.IndexOfAny(new char[]{'@', '.', ',', '!'}) == -1)
                        {
							BELLATORSearchGroupLevel level = e.Node.Tag as BELLATORSearchGroupLevel;

							// A node tagged with a level from the collection is a rename; only
							// that change is committed, and the level's type is forced to "Level".
							if(this._bellatorSearchGroupLevels.Contains(level))
							{
								level.Name = e.Label;
								level.Type = "Level";

								BELLATORSearchGroupLevels changes = this._bellatorSearchGroupLevels.GetChanges();
                        
								this._bellatorApp.DBManagerObj.CommitCollection(changes);
								this._bellatorSearchGroupLevels.RefreshCollection();
							}
                          else
                          {
							// Otherwise the node is treated as new and gets its own level and
							// link.
							AddToCollection(e.Node, e.Label);
						  }
                        }
                        else
                        {
                            BELLATORMessagBox.ShowMessage("SID_TREENODE_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.CancelEdit = true;
                            e.Node.BeginEdit();
                        }

                    }
                    else if(e.Label.Length == 0)
                    {
                        BELLATORMessagBox.ShowMessage("SID_TREENODELEBEL_NULL", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
        }

        private void trvGroups_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
        }

        /// <summary>
        /// Records the selected node's level and recolours nodes so only the current one is blue.
        /// </summary>
        private void trvGroups_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.SelectedLevel = e.Node.Tag as BELLATORSearchGroupLevel;
            
            if(prevSelNode != null)
            {
                prevSelNode.ForeColor = Color.Black;
            }

            e.Node.ForeColor = Color.Blue;
            prevSelNode = e.Node;

        }
        
        /// <summary>
        /// Selects the "Level" node under the mouse on any button press, so a right-click also
        /// moves the selection the menu acts on; item nodes are left alone.
        /// </summary>
        private void trvGroups_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
           Point screenPoint = new Point(e.X, e.Y);
           TreeNode node = this.trvGroups.GetNodeAt(screenPoint);
           
           if(node != null)
           {
                BELLATORSearchGroupLevel searchGroupLevel = node.Tag as BELLATORSearchGroupLevel;
                if(searchGroupLevel != null && searchGroupLevel.Type == "Level")
                this.trvGroups.SelectedNode = node;
           }
        }

        /// <summary>
        /// Only level nodes and the root "0" may be selected. Untagged nodes are refused outright.
        /// Picking an existing item copies its name and description into the text boxes and moves
        /// the selection to its parent, so the save target stays a level.
        /// </summary>
        private void trvGroups_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;

            if(node != null)
           {
                BELLATORSearchGroupLevel searchGroupLevel = node.Tag as BELLATORSearchGroupLevel;
                if(searchGroupLevel == null || (searchGroupLevel.Type != "Level" && searchGroupLevel.LevelID != "0"))
                {
                    if(searchGroupLevel != null && searchGroupLevel.Type != "Level" && searchGroupLevel.LevelID != "0")
                    {
                        this.txtQuery.Text = searchGroupLevel.Name;
                        this.txtDescription.Text = searchGroupLevel.Description;
                        // This nested selection of the parent goes through this handler again
                        // before the original selection is cancelled below.
                        this.trvGroups.SelectedNode = e.Node.Parent;
                    }
                    e.Cancel = true;
                }
           }
        }

        /// <summary>
        /// Builds a node's tooltip from its level's description and TimeID, using localised header
        /// strings; nodes without a tag keep their tooltip.
        /// </summary>
        private void trvGroups_NodeMouseHover(object sender, System.Windows.Forms.TreeNodeMouseHoverEventArgs e)
        {
            string toolTip = "";

            TreeNode node = e.Node;

            if(node != null && node.Tag != null)
            {
                BELLATORSearchGroupLevel searchGroupLevel = node.Tag as BELLATORSearchGroupLevel;

                string description = searchGroupLevel.Description;

                // Without a description, only the created-time line is shown; otherwise the
                // description comes first, then a line break and the time.
                if(string.IsNullOrEmpty(description))
                {
                    toolTip = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + searchGroupLevel.TimeID;
                }
                else
                {
                    toolTip = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION") + " : " + searchGroupLevel.Description + " \n" + Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_CREATED_DATE_TIME") + " : " + searchGroupLevel.TimeID;
                }
                node.ToolTipText = toolTip;
            }
        }
        #endregion
    }
}
