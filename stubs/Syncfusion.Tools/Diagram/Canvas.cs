// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram and .Controls): the control
// that draws a model's nodes and links over its background and grid, selects nodes with the mouse, moves
// them by dragging or nudging, copies and pastes them, takes a copy of a palette node dropped on it, and
// saves and loads the diagram with the binary formatter. The palette view lists a palette's symbols and
// starts a drag of the one the mouse drags; the overview control shows what the diagram holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram
{
    /// <summary>The events a diagram or its model raises: mouse work on nodes, selection, node list,
    /// node properties and places.</summary>
    public class EventSink
    {
        public event NodeMouseEventHandler NodeDoubleClick;
        public event CollectionExEventHandler SelectionListChanged;
        public event CollectionExEventHandler NodeCollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        public event PinPointChangedEventHandler PinPointChanged;

        internal void OnNodeDoubleClick(INode node)
        {
            NodeDoubleClick?.Invoke(new NodeMouseEventArgs(node));
        }

        internal void OnSelectionListChanged(CollectionExEventArgs e)
        {
            SelectionListChanged?.Invoke(e);
        }

        internal void OnNodeCollectionChanged(CollectionExEventArgs e)
        {
            NodeCollectionChanged?.Invoke(e);
        }

        internal void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(e);
        }

        internal void OnPinPointChanged(PinPointChangedEventArgs e)
        {
            PinPointChanged?.Invoke(e);
        }
    }

    /// <summary>Works on a diagram's nodes for the mouse and the edit commands.</summary>
    public class Controller
    {
        private static readonly List<Node> clipboard = new List<Node>();
        private readonly Controls.Diagram canvas;

        internal Controller(Controls.Diagram canvas)
        {
            this.canvas = canvas;
        }

        /// <summary>The nodes under the mouse at the last press, the top one last.</summary>
        public NodeCollection NodesHit { get; } = new NodeCollection();

        public NodeCollection SelectionList
        {
            get { return canvas.View.SelectionList; }
        }

        /// <summary>Where the mouse was last, in diagram coordinates.</summary>
        public PointF MouseLocation { get; internal set; }

        public bool CanCopy
        {
            get { return SelectionList.Count > 0; }
        }

        public bool CanCut
        {
            get { return SelectionList.Count > 0; }
        }

        public bool CanPaste
        {
            get { return clipboard.Count > 0; }
        }

        public void Delete()
        {
            foreach (INode node in Selected())
                canvas.Model.Nodes.Remove(node);
            SelectionList.Clear();
            canvas.Invalidate();
        }

        public void Copy()
        {
            clipboard.Clear();
            foreach (INode node in Selected())
                if (node is Node n)
                    clipboard.Add((Node)n.Clone());
        }

        public void Cut()
        {
            Copy();
            Delete();
        }

        /// <summary>Adds copies of the copied nodes, moved by the view's paste offset.</summary>
        public void Paste()
        {
            PasteAt(canvas.View.PasteOffsetX, canvas.View.PasteOffsetY, false);
        }

        /// <summary>Adds copies of the copied nodes with the first one's centre at location.</summary>
        public void Paste(string layerName, PointF location)
        {
            if (clipboard.Count == 0)
                return;
            PointF pin = clipboard[0].PinPoint;
            PasteAt(location.X - pin.X, location.Y - pin.Y, true);
        }

        private void PasteAt(float dx, float dy, bool absolute)
        {
            SelectionList.Clear();
            List<Node> copies = new List<Node>();
            foreach (Node node in clipboard)
            {
                Node copy = (Node)node.Clone();
                copy.MoveBy(dx, dy);
                canvas.Model.Nodes.Add(copy);
                SelectionList.Add(copy);
                copies.Add(copy);
            }
            if (!absolute)
            {
                clipboard.Clear();
                foreach (Node copy in copies)
                    clipboard.Add((Node)copy.Clone());
            }
            canvas.Invalidate();
        }

        public void SelectAll()
        {
            SelectionList.Clear();
            foreach (INode node in canvas.Model.Nodes)
                SelectionList.Add(node);
            canvas.Invalidate();
        }

        public void BringToFront()
        {
            foreach (INode node in Selected())
            {
                canvas.Model.Nodes.Remove(node);
                canvas.Model.Nodes.Add(node);
            }
            canvas.Invalidate();
        }

        public void SendToBack()
        {
            List<INode> selected = Selected();
            selected.Reverse();
            foreach (INode node in selected)
            {
                canvas.Model.Nodes.Remove(node);
                canvas.Model.Nodes.Insert(0, node);
            }
            canvas.Invalidate();
        }

        private List<INode> Selected()
        {
            List<INode> list = new List<INode>();
            foreach (INode node in SelectionList)
                list.Add(node);
            return list;
        }
    }

}

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>The diagram control: draws the model and works on it with the mouse and keys.</summary>
    public class Diagram : Control
    {
        private Model model;
        private View view;
        private readonly Dictionary<ControlNode, Control> hosted = new Dictionary<ControlNode, Control>();
        private PointF dragFrom;
        private bool dragging;

        public Diagram()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Controller = new Controller(this);
            EventSink = new EventSink();
            Model = new Model();
            View = new View();
            AllowDrop = true;
            // The select tool's arrow, which the project's menus compare with (Cursors.Arrow).
            Cursor = Cursors.Arrow;
        }

        public Model Model
        {
            get { return model; }
            set
            {
                model = value ?? new Model();
                model.Nodes.Changed += (s, e) => Invalidate();
                Invalidate();
            }
        }

        public View View
        {
            get { return view; }
            set
            {
                if (view != null)
                    view.SelectionList.Changed -= OnSelectionChanged;
                view = value ?? new View();
                view.Owner = this;
                view.SelectionList.Changed += OnSelectionChanged;
                Invalidate();
            }
        }

        public Controller Controller { get; }
        public EventSink EventSink { get; }

        /// <summary>Arranges the nodes; null leaves them where they are put.</summary>
        public object LayoutManager { get; set; }

        /// <summary>
        /// Of these settings, only NudgeIncrement is read by this stub's code. ScrollGranularity,
        /// SmartSizeBox, EnableIntelliMouse, HScroll and VScroll are only stored and change nothing
        /// here. In particular, setting HScroll or VScroll shows no scroll bar, whereas the
        /// library's control shows one.
        /// </summary>
        public float NudgeIncrement { get; set; } = 1f;
        public float ScrollGranularity { get; set; } = 1f;
        public bool SmartSizeBox { get; set; }
        public bool EnableIntelliMouse { get; set; }
        public bool HScroll { get; set; }
        public bool VScroll { get; set; }

        /// <summary>The tool the mouse works with next, by name.</summary>
        public string ActiveTool { get; private set; } = "SelectTool";

        public bool CanCopy
        {
            get { return Controller.CanCopy; }
        }

        public bool CanCut
        {
            get { return Controller.CanCut; }
        }

        public bool CanPaste
        {
            get { return Controller.CanPaste; }
        }

        /// <summary>
        /// Only the tool's name is kept here. No mouse handler reads ActiveTool, so a press always
        /// selects and drags. In the library, ActivateTool makes the named tool, such as a line or
        /// shape tool, take the mouse input that follows.
        /// </summary>
        public void ActivateTool(string toolName)
        {
            ActiveTool = toolName;
        }

        public void UpdateView()
        {
            Invalidate();
        }

        /// <summary>Loads a diagram saved as a DiagramDocument by the binary formatter.</summary>
        public void LoadBinary(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = Syncfusion.Runtime.Serialization.AppStateSerializer.CustomBinder;
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            DiagramDocument document = (DiagramDocument)formatter.Deserialize(stream);
            // The nodes read go into the model shown, so the handlers on its event sink see them inserted.
            Model.Nodes.Clear();
            foreach (Node node in new ArrayList(document.Model.Nodes))
            {
                document.Model.Nodes.Remove(node);
                Model.Nodes.Add(node);
            }
            Model.BackgroundStyle.Color = document.Model.BackgroundStyle.Color;
            Model.AttachDeserialized();
            View = document.View ?? new View();
        }

        public void NudgeUp()
        {
            Nudge(0, -NudgeIncrement);
        }

        public void NudgeDown()
        {
            Nudge(0, NudgeIncrement);
        }

        public void NudgeLeft()
        {
            Nudge(-NudgeIncrement, 0);
        }

        public void NudgeRight()
        {
            Nudge(NudgeIncrement, 0);
        }

        private void Nudge(float dx, float dy)
        {
            foreach (INode node in View.SelectionList)
                if (node is Node n)
                    n.PinPoint = new PointF(n.PinPoint.X + dx, n.PinPoint.Y + dy);
            Invalidate();
        }

        private void OnSelectionChanged(object sender, CollectionExEventArgs e)
        {
            EventSink.OnSelectionListChanged(e);
            Invalidate();
        }

        private float Scale
        {
            get { return View.Magnification / 100f; }
        }

        /// <summary>A point of the control in diagram coordinates.</summary>
        private PointF ToDiagram(Point p)
        {
            return new PointF(p.X / Scale + View.Origin.X, p.Y / Scale + View.Origin.Y);
        }

        private List<Node> HitNodes(PointF point)
        {
            List<Node> hits = new List<Node>();
            foreach (INode node in Model.Nodes)
                if (node is Node n && n.HitTest(point))
                {
                    hits.Add(n);
                    foreach (Label label in n.Labels)
                        if (label.HitTest(point))
                            hits.Add(label);
                }
            return hits;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush back = new SolidBrush(View.BackgroundColor))
                g.FillRectangle(back, ClientRectangle);
            g.SmoothingMode = Model.RenderingStyle.SmoothingMode;
            GraphicsState state = g.Save();
            g.ScaleTransform(Scale, Scale);
            g.TranslateTransform(-View.Origin.X, -View.Origin.Y);
            RectangleF visible = new RectangleF(View.Origin, new SizeF(Width / Scale, Height / Scale));
            using (Brush page = Model.BackgroundStyle.CreateBrush())
                g.FillRectangle(page, visible);
            DrawGrid(g, visible);
            foreach (INode node in Model.Nodes)
                if (node is Node n && !(n is ControlNode))
                    n.Draw(g);
            // The selection handles are only drawn in this stub. OnMouseDown tests a press on a
            // handle like any other point, so dragging a corner never resizes the node. The
            // library's select tool resizes a node by these handles.
            using (Pen pen = new Pen(View.HandleAnchorColor) { DashStyle = DashStyle.Dash })
            using (Brush handle = new SolidBrush(View.HandleColor))
                foreach (INode node in View.SelectionList)
                    if (node is Node n)
                    {
                        RectangleF b = n.BoundingRectangle;
                        g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
                        float h = View.HandleSize / Scale;
                        foreach (PointF c in new[] { b.Location, new PointF(b.Right, b.Top), new PointF(b.Left, b.Bottom), new PointF(b.Right, b.Bottom) })
                        {
                            g.FillRectangle(handle, c.X - h / 2, c.Y - h / 2, h, h);
                            g.DrawRectangle(Pens.Black, c.X - h / 2, c.Y - h / 2, h, h);
                        }
                    }
            g.Restore(state);
            PlaceHostedControls();
            base.OnPaint(e);
        }

        private void DrawGrid(Graphics g, RectangleF area)
        {
            GridInfo grid = View.Grid;
            if (!grid.Visible || grid.HorizontalSpacing <= 0 || grid.VerticalSpacing <= 0)
                return;
            float x0 = (float)Math.Floor(area.Left / grid.HorizontalSpacing) * grid.HorizontalSpacing;
            float y0 = (float)Math.Floor(area.Top / grid.VerticalSpacing) * grid.VerticalSpacing;
            if ((area.Width / grid.HorizontalSpacing) * (area.Height / grid.VerticalSpacing) > 40000)
                return;
            using (Pen pen = new Pen(grid.Color) { DashStyle = grid.DashStyle, DashOffset = grid.DashOffset })
            using (Brush dot = new SolidBrush(grid.Color))
            {
                if (grid.GridStyle == GridStyle.Line)
                {
                    for (float x = x0; x <= area.Right; x += grid.HorizontalSpacing)
                        g.DrawLine(pen, x, area.Top, x, area.Bottom);
                    for (float y = y0; y <= area.Bottom; y += grid.VerticalSpacing)
                        g.DrawLine(pen, area.Left, y, area.Right, y);
                }
                else
                {
                    for (float x = x0; x <= area.Right; x += grid.HorizontalSpacing)
                        for (float y = y0; y <= area.Bottom; y += grid.VerticalSpacing)
                            g.FillRectangle(dot, x, y, 1 / Scale, 1 / Scale);
                }
            }
        }

        /// <summary>The control nodes of the model and of its groups.</summary>
        private static IEnumerable<ControlNode> ControlNodes(Group group)
        {
            foreach (INode node in group.Nodes)
                if (node is ControlNode cn)
                    yield return cn;
                else if (node is Group g)
                    foreach (ControlNode inner in ControlNodes(g))
                        yield return inner;
        }

        /// <summary>Puts each control node's control over the node, and takes away those of removed nodes.</summary>
        private void PlaceHostedControls()
        {
            HashSet<ControlNode> present = new HashSet<ControlNode>();
            foreach (ControlNode cn in ControlNodes(Model))
                if (cn.HostingControl != null)
                {
                    present.Add(cn);
                    Control control = cn.HostingControl;
                    if (control.Parent != this)
                    {
                        Controls.Add(control);
                        hosted[cn] = control;
                        SelectOnClick(control, cn);
                    }
                    RectangleF b = cn.BoundingRectangle;
                    control.Bounds = System.Drawing.Rectangle.Round(new RectangleF((b.X - View.Origin.X) * Scale, (b.Y - View.Origin.Y) * Scale, b.Width * Scale, b.Height * Scale));
                    control.Visible = cn.Visible;
                }
            foreach (ControlNode gone in new List<ControlNode>(hosted.Keys))
                if (!present.Contains(gone))
                {
                    Controls.Remove(hosted[gone]);
                    hosted.Remove(gone);
                }
        }

        /// <summary>A press on a hosted control (or a control in it) selects its node.</summary>
        private void SelectOnClick(Control control, ControlNode node)
        {
            control.MouseDown += (s, e) =>
            {
                if (View.SelectionList.Count == 1 && View.SelectionList.Contains(node))
                    return;
                View.SelectionList.Clear();
                View.SelectionList.Add(node);
            };
            foreach (Control child in control.Controls)
                SelectOnClick(child, node);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            PointF point = ToDiagram(e.Location);
            Controller.MouseLocation = point;
            List<Node> hits = HitNodes(point);
            Controller.NodesHit.Clear();
            foreach (Node hit in hits)
                Controller.NodesHit.Add(hit);
            if (e.Button != MouseButtons.Left)
                return;
            Node top = hits.Count > 0 ? hits[hits.Count - 1] : null;
            if (top == null)
            {
                View.SelectionList.Clear();
            }
            else if (top.EditStyle.AllowSelect)
            {
                if ((ModifierKeys & Keys.Control) == 0 && !View.SelectionList.Contains(top))
                    View.SelectionList.Clear();
                if (!View.SelectionList.Contains(top))
                    View.SelectionList.Add(top);
                dragging = true;
                dragFrom = point;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF point = ToDiagram(e.Location);
            Controller.MouseLocation = point;
            if (!dragging || e.Button != MouseButtons.Left)
                return;
            float dx = point.X - dragFrom.X, dy = point.Y - dragFrom.Y;
            if (View.Grid.SnapToGrid && View.Grid.HorizontalSpacing > 0 && View.Grid.VerticalSpacing > 0)
            {
                dx = (float)Math.Round(dx / View.Grid.HorizontalSpacing) * View.Grid.HorizontalSpacing;
                dy = (float)Math.Round(dy / View.Grid.VerticalSpacing) * View.Grid.VerticalSpacing;
            }
            if (dx == 0 && dy == 0)
                return;
            foreach (INode node in View.SelectionList)
                if (node is Node n && n.EditStyle.Enabled)
                    n.PinPoint = new PointF(n.PinPoint.X + dx, n.PinPoint.Y + dy);
            dragFrom = new PointF(dragFrom.X + dx, dragFrom.Y + dy);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        /// <summary>The node a drag from a palette carries, else null.</summary>
        private static Node DraggedNode(IDataObject data)
        {
            if (data == null)
                return null;
            foreach (string format in data.GetFormats())
                if (data.GetData(format) is Node node)
                    return node;
            return null;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (DraggedNode(e.Data) != null)
                e.Effect = DragDropEffects.Copy;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (DraggedNode(e.Data) != null)
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>Adds a copy of the dropped palette node, centred on the drop point, and selects it.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            Node node = DraggedNode(e.Data);
            if (node == null)
                return;
            Node copy = (Node)node.Clone();
            PointF at = ToDiagram(PointToClient(new Point(e.X, e.Y)));
            PointF pin = copy.PinPoint;
            copy.MoveBy(at.X - pin.X, at.Y - pin.Y);
            Model.Nodes.Add(copy);
            View.SelectionList.Clear();
            View.SelectionList.Add(copy);
            ActiveTool = "SelectTool";
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            List<Node> hits = HitNodes(ToDiagram(e.Location));
            if (hits.Count > 0)
                EventSink.OnNodeDoubleClick(hits[hits.Count - 1]);
        }
    }
}

namespace Syncfusion.Windows.Forms.Diagram.Controls
{
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>A group bar whose items hold symbol palettes.</summary>
    public class PaletteGroupBar : Syncfusion.Windows.Forms.Tools.GroupBar
    {
    }

    /// <summary>Lists the symbols of a palette by name; dragging one starts a drag of its node.</summary>
    public class PaletteGroupView : ListBox
    {
        private SymbolPalette palette;
        private Point pressedAt;
        private int pressedIndex = -1;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressedAt = e.Location;
            pressedIndex = e.Button == MouseButtons.Left ? IndexFromPoint(e.Location) : -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (pressedIndex < 0 || palette == null || e.Button != MouseButtons.Left)
                return;
            Size drag = SystemInformation.DragSize;
            if (Math.Abs(e.X - pressedAt.X) < drag.Width && Math.Abs(e.Y - pressedAt.Y) < drag.Height)
                return;
            Node node = palette.Nodes[pressedIndex];
            pressedIndex = -1;
            DoDragDrop(node, DragDropEffects.Copy);
        }

        public SymbolPalette Palette
        {
            get { return palette; }
            set
            {
                palette = value;
                Items.Clear();
                if (palette != null)
                    foreach (INode node in palette.Nodes)
                        Items.Add(node.Name);
            }
        }

        /// <summary>Reads a palette saved by the binary formatter and lists it.</summary>
        public void LoadPalette(string fileName)
        {
            Palette = SymbolPalette.FromFile(fileName);
        }
    }

    /// <summary>A small picture of a whole diagram.</summary>
    public class OverviewControl : Control
    {
    }
}
