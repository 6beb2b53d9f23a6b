/*
 * Keeps the check marks and text colours of a Windows Forms TreeView consistent when the user
 * checks or unchecks a node. WiredTreeView subscribes winTreeView_AfterCheck to the tree's
 * AfterCheck event. That handler passes the new state to descendants and ancestors through
 * CheckNodes or UncheckNodes, then recolours the branch with TreeViewColorConversion, blue for
 * checked and black for unchecked. Setting Checked in code raises AfterCheck again with
 * TreeViewAction.Unknown, and the handler ignores those events, so each user action drives a
 * single cascade. GetParentList and the child-scanning helpers supply the ancestor lists and child
 * tests that the cascades and colourings walk.
 */
namespace Valnoria.LightRidge.PEAdvisor.Global
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using System.Drawing;

    using Valnoria.Utils.MessageLogger;

    internal class TreeViewUtility
    {
        public TreeViewUtility()
        {
        }
        public static void WiredTreeView(TreeView winTreeView, TreeViewAdv syncTreeView)
        {
            // The comparison is on the exact type, so subclasses of TreeView or TreeViewAdv are
            // not wired; if winTreeView qualifies, syncTreeView is ignored.
            if (winTreeView != null && winTreeView.GetType() == typeof(TreeView))
                winTreeView.AfterCheck += new TreeViewEventHandler(winTreeView_AfterCheck);
            else if (syncTreeView != null && syncTreeView.GetType() == typeof(TreeViewAdv))
                syncTreeView.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(syncTreeView_AfterCheck);
        }

        private static void winTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeView senderControl = sender as TreeView;
                // Repainting is suspended while the cascade changes many nodes, and the tree
                // repaints once at the matching EndUpdate.
                senderControl.BeginUpdate();

                TreeNode node = e.Node;

                // Changes made in code, including this cascade's own Checked assignments, arrive
                // with TreeViewAction.Unknown; skipping them keeps each assignment from starting a
                // new cascade of its own.
                if (e.Action != TreeViewAction.Unknown && node.Checked)
                {
                    CheckNodes(node);
                }
                else if (e.Action != TreeViewAction.Unknown && !node.Checked)
                {
                    UncheckNodes(node);
                }

                if (e.Action != TreeViewAction.Unknown)
                    TreeViewColorConversion(node);
                senderControl.EndUpdate();

            }
            catch (System.Exception ex)
            {
                // An exception from the cascade or recolouring is logged at error level and not
                // rethrown to the event source.
                Logger.LogMessage(typeof(TreeView), "TreeOperation:" + ex.Message, Logger.Level.ERROR);
            }
        }

        private static void syncTreeView_AfterCheck(object sender, Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventArgs e)
        {
        }

        /// <summary>
        /// Ancestors come nearest first, so a parent checked here is already checked when its own
        /// parent's children are tested. Example: P has children A and B, with B checked; checking
        /// A leaves every child of P checked, so P is checked; P's parent G, whose other child Q is
        /// unchecked, is left alone. Every descendant then takes the node's state.
        /// </summary>
        public static void CheckNodes(TreeNode winTreeNode)
        {
            List<TreeNode> parentNodeList = new List<TreeNode>();
            GetParentList(winTreeNode, ref parentNodeList);

            foreach (TreeNode item in parentNodeList)
            {
                if (AllChildCheck(item))
                {
                    if (item.Checked != winTreeNode.Checked)
                    {
                        item.Checked = winTreeNode.Checked;
                    }
                }
            }

            foreach (TreeNode item in winTreeNode.Nodes)
            {
                // Each assignment raises AfterCheck with TreeViewAction.Unknown, which the handler
                // ignores.
                item.Checked = winTreeNode.Checked;
                if (item.Nodes.Count > 0)
                {
                    CheckNodes(item);
                }
            }
        }

        /// <summary>
        /// Unlike CheckNodes, there is no child test: every ancestor up to the root takes the
        /// node's state, so unchecking one leaf clears the whole ancestor chain even while its
        /// siblings stay checked.
        /// </summary>
        public static void UncheckNodes(TreeNode winTreeNode)
        {
            List<TreeNode> parentNodeList = new List<TreeNode>();
            GetParentList(winTreeNode, ref parentNodeList);

            foreach (TreeNode item in parentNodeList)
            {
                if (item.Checked != winTreeNode.Checked)
                {
                    item.Checked = winTreeNode.Checked;
                }
            }

            foreach (TreeNode item in winTreeNode.Nodes)
            {
                item.Checked = winTreeNode.Checked;
                if (item.Nodes.Count > 0)
                {
                    UncheckNodes(item);
                }
            }
        }

        public static void TreeViewColorConversion(TreeNode winTreeNode)
        {
            if (winTreeNode.Checked)
            {
                winTreeNode.ForeColor = Color.Blue;

                List<TreeNode> parentNodeList = new List<TreeNode>();
                GetParentList(winTreeNode, ref parentNodeList);
                // A root node has no ancestors, so its own checked descendants are recoloured
                // instead.
                if (parentNodeList.Count != 0)
                {
                    foreach (TreeNode tn in parentNodeList)
                    {
                        tn.ForeColor = Color.Blue;
                        if (tn.Nodes.Count > 0)
                        {
                            ChangeColorForChecked(tn);
                        }
                    }
                }
                else
                {
                    ChangeColorForChecked(winTreeNode);
                }
            }
            else
            {
                winTreeNode.ForeColor = Color.Black;

                List<TreeNode> checkParentNodeList = new List<TreeNode>();
                GetParentList(winTreeNode, ref checkParentNodeList);

                if (winTreeNode.Nodes.Count > 0)
                {

                    // Descends only through unchecked children, so a checked subtree below keeps
                    // its colour.
                    ChangeColorForUnchecked(winTreeNode);


                }
                // Ancestors are visited nearest first; the first one with a checked leaf anywhere
                // beneath it ends the method, leaving that ancestor and every higher one
                // unchanged.
                foreach (TreeNode tn in checkParentNodeList)
                {
                    bool boolVal = false;
                    if (!CheckForChildCheck(tn, ref boolVal))
                        tn.ForeColor = Color.Black;
                    else
                        return;
                }

            }
        }

        /// <summary>
        /// Same as TreeViewColorConversion for a checked node; for an unchecked node its own colour
        /// is left unchanged and ancestors are repainted differently.
        /// </summary>
        public static void TreeViewColorConversionOnLoad(TreeNode winTreeNode)
        {

            if (winTreeNode.Checked)
            {
                winTreeNode.ForeColor = Color.Blue;

                List<TreeNode> parentNodeList = new List<TreeNode>();
                GetParentList(winTreeNode, ref parentNodeList);
                if (parentNodeList.Count != 0)
                {
                    foreach (TreeNode tn in parentNodeList)
                    {
                        tn.ForeColor = Color.Blue;
                        if (tn.Nodes.Count > 0)
                        {
                            ChangeColorForChecked(tn);
                        }
                    }
                }
                else
                {
                    ChangeColorForChecked(winTreeNode);
                }
            }
            else
            {
                List<TreeNode> checkParentNodeList = new List<TreeNode>();
                GetParentList(winTreeNode, ref checkParentNodeList);

                if (winTreeNode.Nodes.Count > 0)
                {
                    ChangeColorForUnchecked(winTreeNode);
                    // Unchecked descendants go black first, then checked children and their
                    // checked descendants go blue.
                    ChangeColorForChecked(winTreeNode);
                }
                // Each ancestor with a checked leaf beneath it turns blue and the walk continues;
                // the first one without one turns black and the walk stops.
                foreach (TreeNode tn in checkParentNodeList)
                {
                    bool boolVal = false;
                    if (!CheckForChildCheck(tn, ref boolVal))
                        tn.ForeColor = Color.Black;
                    if (boolVal)
                        tn.ForeColor = Color.Blue;
                    else
                        return;
                }
            }
        }

        /// <summary>
        /// Recurses only through checked nodes, so a checked node below an unchecked one is not
        /// reached.
        /// </summary>
        public static void ChangeColorForChecked(TreeNode tn)
        {
            foreach (TreeNode item in tn.Nodes)
            {
                if (item.Checked)
                {
                    item.ForeColor = Color.Blue;
                    if (item.Nodes.Count > 0)
                        ChangeColorForChecked(item);
                }
            }
        }

        /// <summary>
        /// Mirror of ChangeColorForChecked: recursion passes only through unchecked nodes.
        /// </summary>
        public static void ChangeColorForUnchecked(TreeNode tn)
        {
            foreach (TreeNode item in tn.Nodes)
            {
                if (!item.Checked)
                {
                    item.ForeColor = Color.Black;
                    if (item.Nodes.Count > 0)
                        ChangeColorForUnchecked(item);
                }
            }
        }

        /// <summary>
        /// Only leaves count: a checked inner node whose leaves are all unchecked gives false. The
        /// ref flag is shared across the recursion; the recursive call's return value is dropped
        /// because the flag carries it, and the loop stops at its next step. Callers pass false.
        /// </summary>
        private static bool CheckForChildCheck(TreeNode tn, ref bool boolVal)
        {
            foreach (TreeNode item in tn.Nodes)
            {
                if (boolVal)
                    return boolVal;

                if (item.Nodes.Count == 0)
                {
                    if (item.Checked)
                    {
                        boolVal = true;
                        return boolVal;
                    }
                }
                else
                {
                    CheckForChildCheck(item, ref boolVal);
                }
            }
            return boolVal;
        }

        /// <summary>
        /// Appends ancestors nearest first, excluding the node itself; a root node adds nothing.
        /// </summary>
        private static void GetParentList(TreeNode trNode, ref List<TreeNode> parentNodeList)
        {
            if (trNode.Parent != null)
            {
                TreeNode trParentNode = trNode.Parent;
                parentNodeList.Add(trParentNode);
                GetParentList(trParentNode, ref parentNodeList);
            }
        }

        /// <summary>
        /// Looks at direct children only; a null node or a node without children gives false.
        /// </summary>
        private static bool AnyChildChecked(TreeNode tn)
        {
            bool anyChecked = false;
            if (tn != null)
            {
                foreach (TreeNode item in tn.Nodes)
                {
                    if (item.Checked)
                    {
                        anyChecked = true;
                        return anyChecked;
                    }
                }
            }
            return anyChecked;
        }

        /// <summary>
        /// Looks at direct children only; a node without children gives true.
        /// </summary>
        private static bool AllChildCheck(TreeNode tn)
        {
            bool allChecked = true;
            foreach (TreeNode item in tn.Nodes)
            {
                if (!item.Checked)
                {
                    allChecked = false;
                    return allChecked;
                }
            }
            return allChecked;
        }
    }
}
