// Stand-in for Syncfusion's tools package (Syncfusion.Windows.Forms.Tools): the tree view and its nodes.
// TreeViewAdv is a Windows Forms TreeView whose nodes are TreeNodeAdv; it shows a node's help text as a tip.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>
    /// Maps the tree onto the Windows Forms TreeView it derives from. Node lists are wrappers over
    /// the base TreeNodeCollection, made new on every read. A node's help text is its ToolTipText,
    /// and the left image list is the base ImageList. The selection and check events are raised
    /// from the base OnAfterSelect and OnAfterCheck overrides. The border, thumb-track,
    /// scroll-position and mouse-selection settings are only stored, and nothing here reads them
    /// back.
    /// </summary>
    public delegate void TreeNodeAdvEventHandler(object sender, TreeNodeAdvEventArgs e);

    public class TreeNodeAdvEventArgs : EventArgs
    {
        public TreeNodeAdvEventArgs(TreeNodeAdv node)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; }
    }

    /// <summary>Style settings of the nodes, kept by name in TreeViewAdv.BaseStylePairs.</summary>
    public class TreeNodeAdvStyleInfo
    {
        public bool EnsureDefaultOptionedChild { get; set; }
    }

    public class StyleNamePair
    {
        public StyleNamePair(string name, TreeNodeAdvStyleInfo style)
        {
            Name = name;
            Style = style;
        }

        public string Name { get; }
        public TreeNodeAdvStyleInfo Style { get; }
    }

    public class StyleNamePairCollection : CollectionBase
    {
        public StyleNamePair this[int index]
        {
            get { return (StyleNamePair)List[index]; }
        }

        public int Add(StyleNamePair pair)
        {
            return List.Add(pair);
        }

        public void AddRange(StyleNamePair[] pairs)
        {
            foreach (StyleNamePair pair in pairs)
                List.Add(pair);
        }
    }

    /// <summary>A small text box that the tree shows over itself (its tooltip and help text).</summary>
    public class TipTextControl : Label
    {
        private Syncfusion.Drawing.BrushInfo backgroundColor = new Syncfusion.Drawing.BrushInfo();

        /// <summary>The fill of the tip; a solid or empty brush also sets BackColor.</summary>
        public Syncfusion.Drawing.BrushInfo BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                backgroundColor = value ?? new Syncfusion.Drawing.BrushInfo();
                if (!backgroundColor.IsEmpty)
                    BackColor = backgroundColor.BackColor;
            }
        }

        public Border3DStyle Border3DStyle { get; set; }
        public ButtonBorderStyle BorderSingle { get; set; }
        public bool IgnoreKeys { get; set; }
        public bool InheritHostCursor { get; set; }

        /// <summary>Widest the tip may grow, 0 for no limit.</summary>
        public int RestrictWidth { get; set; }
    }

    public class TreeNodeAdvCollection : IEnumerable
    {
        private readonly TreeNodeCollection nodes;

        internal TreeNodeAdvCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public TreeNodeAdv this[int index]
        {
            get { return (TreeNodeAdv)nodes[index]; }
        }

        public int Add(TreeNodeAdv node)
        {
            return nodes.Add(node);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        /// <summary>Puts the nodes in order of their text.</summary>
        public void Sort(SortOrder order)
        {
            if (order == SortOrder.None)
                return;
            TreeNode[] sorted = new TreeNode[nodes.Count];
            nodes.CopyTo(sorted, 0);
            Array.Sort(sorted, (a, b) => order == SortOrder.Ascending
                ? string.Compare(a.Text, b.Text, StringComparison.CurrentCulture)
                : string.Compare(b.Text, a.Text, StringComparison.CurrentCulture));
            nodes.Clear();
            nodes.AddRange(sorted);
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    public class TreeNodeAdv : TreeNode
    {
        private int[] leftImageIndices = new int[0];

        public TreeNodeAdv()
        {
        }

        public TreeNodeAdv(string text) : base(text)
        {
        }

        public new TreeNodeAdvCollection Nodes
        {
            get { return new TreeNodeAdvCollection(base.Nodes); }
        }

        public new TreeNodeAdv Parent
        {
            get { return base.Parent as TreeNodeAdv; }
        }

        public new TreeNodeAdv NextNode
        {
            get { return base.NextNode as TreeNodeAdv; }
        }

        public bool HasChildren
        {
            get { return base.Nodes.Count > 0; }
        }

        /// <summary>Text the tree shows in its help tip while the mouse is over the node.</summary>
        public string HelpText
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        /// <summary>Images drawn left of the text, from the tree's LeftImageList; the tree draws the first.</summary>
        public int[] LeftImageIndices
        {
            get { return leftImageIndices; }
            set
            {
                leftImageIndices = value ?? new int[0];
                if (leftImageIndices.Length > 0)
                {
                    ImageIndex = leftImageIndices[0];
                    SelectedImageIndex = leftImageIndices[0];
                }
            }
        }
    }

    public class TreeViewAdv : TreeView, System.ComponentModel.ISupportInitialize
    {
        /// <summary>The designer brackets its settings with these; nothing here waits for EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private EventHandler afterSelect;

        /// <summary>
        /// Help text shows through the base tree's own node tooltips. The two tip controls are
        /// hidden and never added to Controls, so setting their style properties changes nothing on
        /// screen.
        /// </summary>
        public TreeViewAdv()
        {
            ShowNodeToolTips = true;
            ToolTipControl.Visible = false;
            HelpTextControl.Visible = false;
        }

        public new TreeNodeAdvCollection Nodes
        {
            get { return new TreeNodeAdvCollection(base.Nodes); }
        }

        public new TreeNodeAdv SelectedNode
        {
            get { return base.SelectedNode as TreeNodeAdv; }
            set { base.SelectedNode = value; }
        }

        /// <summary>The nodes chosen; a plain tree holds at most its selected node.</summary>
        public ArrayList SelectedNodes { get; } = new ArrayList();

        public StyleNamePairCollection BaseStylePairs { get; } = new StyleNamePairCollection();
        public TipTextControl ToolTipControl { get; } = new TipTextControl();
        public TipTextControl HelpTextControl { get; } = new TipTextControl();
        public bool AllowMouseBasedSelection { get; set; }
        public Border3DStyle Border3DStyle { get; set; }
        public Color BorderColor { get; set; }
        public bool HorizontalThumbTrack { get; set; }
        public bool VerticalThumbTrack { get; set; }
        public bool KeepDottedSelection { get; set; }
        public bool KeepDragCapturePoint { get; set; }
        public bool SmartSizeBox { get; set; }
        public int VScrollPos { get; set; }

        public ImageList LeftImageList
        {
            get { return ImageList; }
            set { ImageList = value; }
        }

        /// <summary>Raised after the selected node changes.</summary>
        public new event EventHandler AfterSelect
        {
            add { afterSelect += value; }
            remove { afterSelect -= value; }
        }

        public new event TreeNodeAdvEventHandler AfterCheck;

        public TreeNodeAdv GetNodeAtPoint(int x, int y)
        {
            return GetNodeAt(x, y) as TreeNodeAdv;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            SelectedNodes.Clear();
            if (e.Node != null)
                SelectedNodes.Add(e.Node);
            afterSelect?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            AfterCheck?.Invoke(this, new TreeNodeAdvEventArgs(e.Node as TreeNodeAdv));
        }
    }
}
