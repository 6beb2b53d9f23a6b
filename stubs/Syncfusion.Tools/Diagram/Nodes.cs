// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): the nodes of a diagram.
// A node keeps its place and size, its styles, labels and ports, draws its outline and fill, and writes
// its state to the binary formatter and reads it back, so a saved diagram loads again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Diagram
{
    public interface INode
    {
        string Name { get; set; }
    }

    [Serializable]
    public class Node : INode, ICloneable, ISerializable, IDeserializationCallback, IStyleOwner
    {
        private string name = "";
        private Label[] pendingLabels;
        private Port[] pendingPorts;
        private PointF location;
        private SizeF size = new SizeF(50, 50);
        private LabelCollection labels;
        private PortCollection ports;
        // The symbol's own properties (its property containers other than the styles), by name.
        private Hashtable properties = new Hashtable();

        public Node()
        {
            Init();
        }

        public Node(Node src)
        {
            Init();
            name = src.name;
            location = src.location;
            size = src.size;
            Visible = src.Visible;
            Tag = src.Tag;
            LineStyle.CopyFrom(src.LineStyle);
            FillStyle.CopyFrom(src.FillStyle);
            EditStyle.CopyFrom(src.EditStyle);
            foreach (Label label in src.Labels)
                Labels.Add((Label)label.Clone());
            foreach (Port port in src.Ports)
                Ports.Add(port.Copy());
            properties = (Hashtable)src.properties.Clone();
        }

        protected Node(SerializationInfo info, StreamingContext context)
        {
            Init();
            name = info.GetString("Name");
            location = new PointF(info.GetSingle("X"), info.GetSingle("Y"));
            size = new SizeF(info.GetSingle("Width"), info.GetSingle("Height"));
            Visible = info.GetBoolean("Visible");
            FillStyle.Color = Color.FromArgb(info.GetInt32("FillColor"));
            FillStyle.ColorAlphaFactor = info.GetInt32("FillAlpha");
            LineStyle.LineColor = Color.FromArgb(info.GetInt32("LineColor"));
            LineStyle.LineWidth = info.GetSingle("LineWidth");
            LineStyle.DashStyle = (DashStyle)info.GetInt32("DashStyle");
            // The formatter fills the arrays only once the whole graph is read; see OnDeserialization.
            pendingLabels = (Label[])info.GetValue("Labels", typeof(Label[]));
            pendingPorts = (Port[])info.GetValue("Ports", typeof(Port[]));
            foreach (SerializationEntry entry in info)
                if (entry.Name == "Properties")
                    properties = (Hashtable)entry.Value;
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            AttachDeserialized();
        }

        /// <summary>Puts the labels, ports and children read by the formatter into their lists.</summary>
        internal virtual void AttachDeserialized()
        {
            if (pendingLabels != null)
                foreach (Label label in pendingLabels)
                    Labels.Add(label);
            if (pendingPorts != null)
                foreach (Port port in pendingPorts)
                    Ports.Add(port);
            pendingLabels = null;
            pendingPorts = null;
        }

        private void Init()
        {
            labels = new LabelCollection(this);
            ports = new PortCollection(this);
            LineStyle = new LineStyle { Owner = this, ContainerName = "LineStyle" };
            FillStyle = new FillStyle { Owner = this, ContainerName = "FillStyle" };
            EditStyle = new EditStyle { Owner = this, ContainerName = "EditStyle" };
            ShadowStyle = new ShadowStyle { Owner = this, ContainerName = "ShadowStyle" };
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", name);
            info.AddValue("X", location.X);
            info.AddValue("Y", location.Y);
            info.AddValue("Width", size.Width);
            info.AddValue("Height", size.Height);
            info.AddValue("Visible", Visible);
            info.AddValue("FillColor", FillStyle.Color.ToArgb());
            info.AddValue("FillAlpha", FillStyle.ColorAlphaFactor);
            info.AddValue("LineColor", LineStyle.LineColor.ToArgb());
            info.AddValue("LineWidth", LineStyle.LineWidth);
            info.AddValue("DashStyle", (int)LineStyle.DashStyle);
            Label[] labelArray = new Label[labels.Count];
            labels.CopyTo(labelArray);
            info.AddValue("Labels", labelArray);
            Port[] portArray = new Port[ports.Count];
            ports.CopyTo(portArray);
            info.AddValue("Ports", portArray);
            info.AddValue("Properties", properties);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        public virtual object Clone()
        {
            return new Node(this);
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        public object Tag { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>The group that holds the node, or null.</summary>
        public Group Parent { get; internal set; }

        public LabelCollection Labels
        {
            get { return labels; }
        }

        public PortCollection Ports
        {
            get { return ports; }
        }

        public LineStyle LineStyle { get; private set; }
        public FillStyle FillStyle { get; private set; }
        public EditStyle EditStyle { get; private set; }
        public ShadowStyle ShadowStyle { get; private set; }

        public virtual SizeF Size
        {
            get { return size; }
            set
            {
                SizeF old = size;
                size = value;
                if (old != value)
                    DoSizeRelatedActions(old, value);
            }
        }

        /// <summary>The centre of the node; setting it moves the node.</summary>
        public virtual PointF PinPoint
        {
            get { return new PointF(location.X + size.Width / 2, location.Y + size.Height / 2); }
            set
            {
                PointF old = PinPoint;
                MoveBy(value.X - old.X, value.Y - old.Y);
                Root?.RaisePinPointChanged(this, old, value);
            }
        }

        public virtual RectangleF BoundingRectangle
        {
            get { return new RectangleF(location, size); }
        }

        internal PointF TopLeft
        {
            get { return location; }
            set { location = value; }
        }

        internal virtual void MoveBy(float dx, float dy)
        {
            location = new PointF(location.X + dx, location.Y + dy);
        }

        /// <summary>The model at the top of the node's groups.</summary>
        internal Model Root
        {
            get
            {
                Node node = this;
                while (node.Parent != null)
                    node = node.Parent;
                return node as Model;
            }
        }

        /// <summary>Called after the size changes, to move or resize what depends on it.</summary>
        protected virtual void DoSizeRelatedActions(SizeF szOldSize, SizeF szNewSize)
        {
        }

        /// <summary>Called after a property of the node or of one of its styles changes.</summary>
        public virtual void OnPropertyChanged(string strPropertyContainerName, string strPropertyName)
        {
            Root?.RaisePropertyChanged(this, strPropertyContainerName, strPropertyName);
        }

        void IStyleOwner.OnStyleChanged(string container, string property)
        {
            OnPropertyChanged(container, property);
        }

        /// <summary>The style container of that name, else null.</summary>
        public object GetPropertyContainerByName(string name)
        {
            switch (name)
            {
                case "LineStyle": return LineStyle;
                case "FillStyle": return FillStyle;
                case "EditStyle": return EditStyle;
                case "ShadowStyle": return ShadowStyle;
            }
            // Else the symbol's own property of that name (read here by its own getters), or null.
            return properties[name];
        }

        /// <summary>Sets the symbol's own property of that name, which GetPropertyContainerByName reads.</summary>
        public void SetPropertyContainer(string name, object value)
        {
            properties[name] = value;
        }

        /// <summary>The outline of the node in diagram coordinates.</summary>
        protected virtual GraphicsPath CreateGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(BoundingRectangle);
            return path;
        }

        internal virtual void Draw(Graphics g)
        {
            if (!Visible)
                return;
            using (GraphicsPath path = CreateGraphicsPath())
            {
                if (ShadowStyle.Visible)
                    using (GraphicsPath shadow = (GraphicsPath)path.Clone())
                    using (Brush brush = new SolidBrush(Color.FromArgb(ShadowStyle.ColorAlphaFactor, ShadowStyle.Color)))
                    {
                        Matrix offset = new Matrix();
                        offset.Translate(ShadowStyle.OffsetX, ShadowStyle.OffsetY);
                        shadow.Transform(offset);
                        g.FillPath(brush, shadow);
                    }
                if (HasFill)
                    using (Brush brush = FillStyle.CreateBrush())
                        g.FillPath(brush, path);
                using (Pen pen = LineStyle.CreatePen())
                    g.DrawPath(pen, path);
            }
            DrawPorts(g);
            foreach (Label label in Labels)
                label.Draw(g, BoundingRectangle);
        }

        internal virtual bool HasFill
        {
            get { return true; }
        }

        internal void DrawPorts(Graphics g)
        {
            RectangleF bounds = BoundingRectangle;
            foreach (Port port in Ports)
                if (port.VisualType == PortVisualType.Circle)
                    using (Pen pen = new Pen(Color.Gray))
                        g.DrawEllipse(pen, bounds.X + port.OffsetX - 3, bounds.Y + port.OffsetY - 3, 6, 6);
        }

        internal virtual bool HitTest(PointF point)
        {
            if (!Visible)
                return false;
            RectangleF bounds = BoundingRectangle;
            bounds.Inflate(2, 2);
            return bounds.Contains(point);
        }
    }

    /// <summary>A node drawn from a path; the base of the shapes.</summary>
    [Serializable]
    public class PathNode : Node
    {
        public PathNode()
        {
        }

        public PathNode(PathNode src) : base(src)
        {
        }

        protected PathNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new PathNode(this);
        }
    }

    [Serializable]
    public class Rectangle : PathNode
    {
        public Rectangle(float x, float y, float width, float height)
        {
            TopLeft = new PointF(x, y);
            Size = new SizeF(width, height);
        }

        public Rectangle(Rectangle src) : base(src)
        {
        }

        protected Rectangle(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new Rectangle(this);
        }
    }

    /// <summary>A closed shape through the points given, scaled to the node's bounds.</summary>
    [Serializable]
    public class FilledPath : PathNode
    {
        private PointF[] points = new PointF[0];

        public FilledPath()
        {
        }

        public FilledPath(PointF[] pts)
        {
            SetShape(pts);
        }

        public FilledPath(FilledPath src) : base(src)
        {
            points = (PointF[])src.points.Clone();
        }

        protected FilledPath(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // A group (a FilledPath too) written before it was one has no points.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "Points")
                    points = (PointF[])entry.Value;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Points", points);
        }

        public override object Clone()
        {
            return new FilledPath(this);
        }

        private void SetShape(PointF[] pts)
        {
            if (pts == null || pts.Length == 0)
                return;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (PointF p in pts)
            {
                minX = Math.Min(minX, p.X);
                minY = Math.Min(minY, p.Y);
                maxX = Math.Max(maxX, p.X);
                maxY = Math.Max(maxY, p.Y);
            }
            points = Array.ConvertAll(pts, p => new PointF(p.X - minX, p.Y - minY));
            TopLeft = new PointF(minX, minY);
            Size = new SizeF(Math.Max(1, maxX - minX), Math.Max(1, maxY - minY));
            natural = Size;
        }

        private SizeF natural = new SizeF(1, 1);

        protected override GraphicsPath CreateGraphicsPath()
        {
            if (points.Length < 2)
                return base.CreateGraphicsPath();
            RectangleF b = BoundingRectangle;
            float sx = b.Width / natural.Width, sy = b.Height / natural.Height;
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(Array.ConvertAll(points, p => new PointF(b.X + p.X * sx, b.Y + p.Y * sy)));
            return path;
        }
    }

    /// <summary>A node that shows a picture.</summary>
    [Serializable]
    public class BitmapNode : Node
    {
        private Image image;

        public BitmapNode(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            image = Image.FromStream(stream);
            Size = image.Size;
        }

        public BitmapNode(BitmapNode src) : base(src)
        {
            image = src.image;
        }

        protected BitmapNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            byte[] data = (byte[])info.GetValue("Image", typeof(byte[]));
            if (data != null && data.Length > 0)
                image = Image.FromStream(new MemoryStream(data));
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            byte[] data = new byte[0];
            if (image != null)
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    data = ms.ToArray();
                }
            info.AddValue("Image", data);
        }

        public override object Clone()
        {
            return new BitmapNode(this);
        }

        internal override void Draw(Graphics g)
        {
            if (!Visible)
                return;
            if (image != null)
                g.DrawImage(image, BoundingRectangle);
            DrawPorts(g);
            foreach (Label label in Labels)
                label.Draw(g, BoundingRectangle);
        }
    }

    /// <summary>A node that shows a Windows Forms control; the diagram puts the control over the node.
    /// A serializable control is saved with the node, and a copy of the node hosts a new control of its kind.</summary>
    [Serializable]
    public class ControlNode : Node
    {
        [NonSerialized]
        private System.Windows.Forms.Control hostingControl;

        public ControlNode()
        {
        }

        public ControlNode(System.Windows.Forms.Control control)
        {
            HostingControl = control;
        }

        public ControlNode(ControlNode src) : base(src)
        {
            hostingControl = CopyOf(src.hostingControl);
            ActivateStyle = src.ActivateStyle;
        }

        protected ControlNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ActivateStyle = (ActivateStyle)info.GetInt32("ActivateStyle");
            foreach (SerializationEntry entry in info)
                if (entry.Name == "HostingControl")
                    hostingControl = entry.Value as System.Windows.Forms.Control;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ActivateStyle", (int)ActivateStyle);
            if (hostingControl != null && hostingControl.GetType().IsSerializable)
                info.AddValue("HostingControl", hostingControl);
        }

        /// <summary>A new control of the same kind and size.</summary>
        private static System.Windows.Forms.Control CopyOf(System.Windows.Forms.Control control)
        {
            if (control == null)
                return null;
            System.Windows.Forms.Control copy = (System.Windows.Forms.Control)Activator.CreateInstance(control.GetType());
            copy.Size = control.Size;
            return copy;
        }

        public override object Clone()
        {
            return new ControlNode(this);
        }

        public ActivateStyle ActivateStyle { get; set; }

        public System.Windows.Forms.Control HostingControl
        {
            get { return hostingControl; }
            set
            {
                hostingControl = value;
                if (value != null && Size.IsEmpty)
                    Size = value.Size;
            }
        }
    }

    /// <summary>A node made of other nodes.</summary>
    [Serializable]
    public class Group : FilledPath
    {
        private readonly NodeCollection nodes;

        public Group()
        {
            nodes = new NodeCollection(this);
        }

        public Group(Group src) : base(src)
        {
            nodes = new NodeCollection(this);
            foreach (Node child in src.Nodes)
                nodes.Add((Node)child.Clone());
        }

        [NonSerialized]
        private Node[] pendingNodes;

        protected Group(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            nodes = new NodeCollection(this);
            pendingNodes = (Node[])info.GetValue("Nodes", typeof(Node[]));
        }

        internal override void AttachDeserialized()
        {
            base.AttachDeserialized();
            if (pendingNodes != null)
                foreach (Node child in pendingNodes)
                    nodes.Add(child);
            pendingNodes = null;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Node[] children = new Node[nodes.Count];
            for (int i = 0; i < children.Length; i++)
                children[i] = nodes[i];
            info.AddValue("Nodes", children);
        }

        public override object Clone()
        {
            return new Group(this);
        }

        public NodeCollection Nodes
        {
            get { return nodes; }
        }

        public bool AppendChild(INode child)
        {
            nodes.Add(child);
            return true;
        }

        public void RemoveChild(INode child)
        {
            nodes.Remove(child);
        }

        internal override void MoveBy(float dx, float dy)
        {
            base.MoveBy(dx, dy);
            foreach (Node child in nodes)
                child.MoveBy(dx, dy);
        }

        internal override void Draw(Graphics g)
        {
            if (!Visible)
                return;
            foreach (Node child in nodes)
                child.Draw(g);
            foreach (Label label in Labels)
                label.Draw(g, BoundingRectangle);
        }

        internal override bool HitTest(PointF point)
        {
            if (!Visible)
                return false;
            foreach (Node child in nodes)
                if (child.HitTest(point))
                    return true;
            return nodes.Count == 0 && base.HitTest(point);
        }
    }

    [Serializable]
    public class Symbol : Group
    {
        public Symbol()
        {
        }

        public Symbol(Symbol src) : base(src)
        {
        }

        protected Symbol(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new Symbol(this);
        }
    }

    /// <summary>The nodes of a group, a model or a selection.</summary>
    public class NodeCollection : CollectionBase
    {
        private readonly Group owner;

        public NodeCollection()
        {
        }

        internal NodeCollection(Group owner)
        {
            this.owner = owner;
        }

        internal event EventHandler<CollectionExEventArgs> Changed;

        public Node this[int index]
        {
            get { return (Node)List[index]; }
        }

        /// <summary>The first node of that name, or null.</summary>
        public Node this[string name]
        {
            get
            {
                foreach (Node node in List)
                    if (node.Name == name)
                        return node;
                return null;
            }
        }

        public Node First
        {
            get { return Count > 0 ? this[0] : null; }
        }

        public Node Last
        {
            get { return Count > 0 ? this[Count - 1] : null; }
        }

        public int Add(INode node)
        {
            return List.Add(node);
        }

        public void Insert(int index, INode node)
        {
            List.Insert(index, node);
        }

        public void Remove(INode node)
        {
            if (List.Contains(node))
                List.Remove(node);
        }

        public bool Contains(INode node)
        {
            return List.Contains(node);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (owner != null && value is Node node)
                node.Parent = owner;
            Changed?.Invoke(this, new CollectionExEventArgs(CollectionExChangeType.Insert, value, new[] { value }));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (owner != null && value is Node node && node.Parent == owner)
                node.Parent = null;
            Changed?.Invoke(this, new CollectionExEventArgs(CollectionExChangeType.Remove, value, new[] { value }));
        }

        protected override void OnClear()
        {
            if (owner != null)
                foreach (object value in List)
                    if (value is Node node && node.Parent == owner)
                        node.Parent = null;
        }

        protected override void OnClearComplete()
        {
            Changed?.Invoke(this, new CollectionExEventArgs(CollectionExChangeType.Clear, null, new object[0]));
        }
    }

    /// <summary>A place on a node where links connect, offset from its top-left corner.</summary>
    [Serializable]
    public class Port
    {
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public PortVisualType VisualType { get; set; } = PortVisualType.Circle;

        internal Port Copy()
        {
            return (Port)MemberwiseClone();
        }
    }

    [Serializable]
    public class ConnectionPoint : Port
    {
    }

    public class PortCollection : CollectionBase
    {
        private readonly Node owner;

        internal PortCollection(Node owner)
        {
            this.owner = owner;
        }

        public Port this[int index]
        {
            get { return (Port)List[index]; }
        }

        public int Add(Port port)
        {
            return List.Add(port);
        }

        public void Remove(Port port)
        {
            List.Remove(port);
        }

        internal void CopyTo(Port[] array)
        {
            InnerList.CopyTo(array);
        }
    }
}
