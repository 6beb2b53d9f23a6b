// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): the styles a node, label or
// link keeps (fill, line, font, shadow, editing) and the events of a diagram.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Windows.Forms.Diagram
{
    public enum Position { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public enum HandleEditMode { None, Resize }

    public enum GridStyle { Point, Line }

    public enum ActivateStyle { None, LinkSelect }

    public enum PortVisualType { None, Circle }

    public enum FillStyleType { Solid }

    public enum VertexChangeType { Insert, Move, Delete }

    /// <summary>Tells a style's owner which property changed.</summary>
    internal interface IStyleOwner
    {
        void OnStyleChanged(string container, string property);
    }

    [Serializable]
    public abstract class StyleBase
    {
        [NonSerialized]
        internal IStyleOwner Owner;
        internal string ContainerName;

        protected void Changed(string property)
        {
            Owner?.OnStyleChanged(ContainerName, property);
        }
    }

    [Serializable]
    public class FillStyle : StyleBase
    {
        private Color color = Color.White;

        public Color Color
        {
            get { return color; }
            set { color = value; Changed("Color"); }
        }

        /// <summary>Opacity of the fill, 0 to 255.</summary>
        public int ColorAlphaFactor { get; set; } = 255;
        public float GradientAngle { get; set; }
        public Image Texture { get; set; }
        public WrapMode TextureWrapMode { get; set; } = WrapMode.Tile;
        public FillStyleType Type { get; set; }

        internal Brush CreateBrush()
        {
            if (Texture != null)
                return new TextureBrush(Texture, TextureWrapMode);
            return new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, ColorAlphaFactor * color.A / 255)), color));
        }

        internal void CopyFrom(FillStyle src)
        {
            color = src.color;
            ColorAlphaFactor = src.ColorAlphaFactor;
            GradientAngle = src.GradientAngle;
            Texture = src.Texture;
            TextureWrapMode = src.TextureWrapMode;
            Type = src.Type;
        }
    }

    [Serializable]
    public class LineStyle : StyleBase
    {
        private Color lineColor = Color.Black;

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Changed("LineColor"); }
        }

        public float LineWidth { get; set; } = 1f;
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
        public DashCap DashCap { get; set; } = DashCap.Flat;
        public float DashOffset { get; set; }
        public LineCap EndCap { get; set; } = LineCap.Flat;
        public LineJoin LineJoin { get; set; } = LineJoin.Miter;
        public float MiterLimit { get; set; } = 10f;

        internal Pen CreatePen()
        {
            Pen pen = new Pen(lineColor, Math.Max(LineWidth, 0.1f));
            pen.DashStyle = DashStyle == DashStyle.Custom ? DashStyle.Solid : DashStyle;
            pen.DashCap = DashCap;
            pen.DashOffset = DashOffset;
            pen.EndCap = EndCap;
            pen.LineJoin = LineJoin;
            pen.MiterLimit = MiterLimit;
            return pen;
        }

        internal void CopyFrom(LineStyle src)
        {
            lineColor = src.lineColor;
            LineWidth = src.LineWidth;
            DashStyle = src.DashStyle;
            DashCap = src.DashCap;
            DashOffset = src.DashOffset;
            EndCap = src.EndCap;
            LineJoin = src.LineJoin;
            MiterLimit = src.MiterLimit;
        }
    }

    [Serializable]
    public class EditStyle : StyleBase
    {
        public bool AllowSelect { get; set; } = true;
        public bool AllowRotate { get; set; } = true;
        public bool AllowVertexEdit { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public HandleEditMode DefaultHandleEditMode { get; set; } = HandleEditMode.Resize;

        internal void CopyFrom(EditStyle src)
        {
            AllowSelect = src.AllowSelect;
            AllowRotate = src.AllowRotate;
            AllowVertexEdit = src.AllowVertexEdit;
            Enabled = src.Enabled;
            DefaultHandleEditMode = src.DefaultHandleEditMode;
        }
    }

    [Serializable]
    public class ShadowStyle : StyleBase
    {
        public bool Visible { get; set; }
        public float OffsetX { get; set; } = 3f;
        public float OffsetY { get; set; } = 3f;
        public Color Color { get; set; } = Color.Gray;
        public int ColorAlphaFactor { get; set; } = 128;
    }

    /// <summary>The font of a label, kept by its parts.</summary>
    [Serializable]
    public class FontStyleInfo : StyleBase
    {
        private string family = "Arial";
        private float size = 8f;
        private System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

        public string Family
        {
            get { return family; }
            set { family = value; Changed("Family"); }
        }

        public string Name
        {
            get { return family; }
            set { Family = value; }
        }

        public float Size
        {
            get { return size; }
            set { size = value; Changed("Size"); }
        }

        public float PointSize
        {
            get { return size; }
            set { Size = value; }
        }

        public System.Drawing.FontStyle Style
        {
            get { return style; }
            set { style = value; Changed("Style"); }
        }

        public bool Bold
        {
            get { return (style & System.Drawing.FontStyle.Bold) != 0; }
            set { Set(System.Drawing.FontStyle.Bold, value); }
        }

        public bool Italic
        {
            get { return (style & System.Drawing.FontStyle.Italic) != 0; }
            set { Set(System.Drawing.FontStyle.Italic, value); }
        }

        public bool Underline
        {
            get { return (style & System.Drawing.FontStyle.Underline) != 0; }
            set { Set(System.Drawing.FontStyle.Underline, value); }
        }

        public bool Strikeout
        {
            get { return (style & System.Drawing.FontStyle.Strikeout) != 0; }
            set { Set(System.Drawing.FontStyle.Strikeout, value); }
        }

        public bool Regular
        {
            get { return style == System.Drawing.FontStyle.Regular; }
            set { if (value) Style = System.Drawing.FontStyle.Regular; }
        }

        private void Set(System.Drawing.FontStyle flag, bool on)
        {
            Style = on ? style | flag : style & ~flag;
        }

        internal Font CreateFont()
        {
            try
            {
                return new Font(family, Math.Max(1f, size), style);
            }
            catch (ArgumentException)
            {
                return new Font(FontFamily.GenericSansSerif, Math.Max(1f, size), style);
            }
        }

        internal void CopyFrom(FontStyleInfo src)
        {
            family = src.family;
            size = src.size;
            style = src.style;
        }
    }

    [Serializable]
    public class RenderingStyle
    {
        public SmoothingMode SmoothingMode { get; set; } = SmoothingMode.AntiAlias;
    }

    public class NodeMouseEventArgs : EventArgs
    {
        public NodeMouseEventArgs(INode node)
        {
            Node = node;
        }

        public INode Node { get; }
    }

    public delegate void NodeMouseEventHandler(NodeMouseEventArgs evtArgs);

    public delegate void NodeSelectedEventHandler(NodeMouseEventArgs evtArgs);

    public enum CollectionExChangeType { Insert, Remove, Clear }

    /// <summary>Tells that nodes were added to or taken from a list (the selection).</summary>
    public class CollectionExEventArgs : EventArgs
    {
        public CollectionExEventArgs(CollectionExChangeType changeType, object element, System.Collections.ICollection elements)
        {
            ChangeType = changeType;
            Element = element;
            Elements = elements;
        }

        public CollectionExChangeType ChangeType { get; }
        public object Element { get; }
        public System.Collections.ICollection Elements { get; }
    }

    public delegate void CollectionExEventHandler(CollectionExEventArgs evtArgs);

    public class PinPointChangedEventArgs : EventArgs
    {
        public PinPointChangedEventArgs(INode node, PointF oldPinPoint, PointF newPinPoint)
        {
            Node = node;
            OldPinPoint = oldPinPoint;
            NewPinPoint = newPinPoint;
        }

        public INode Node { get; }
        public PointF OldPinPoint { get; }
        public PointF NewPinPoint { get; }
    }

    public delegate void PinPointChangedEventHandler(PinPointChangedEventArgs evtArgs);

    /// <summary>Tells that a property of a node's style or of the node changed.</summary>
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(INode node, string containerName, string propertyName)
        {
            Node = node;
            ContainerName = containerName;
            PropertyName = propertyName;
        }

        public INode Node { get; }
        public string ContainerName { get; }
        public string PropertyName { get; }
    }

    public delegate void PropertyChangedEventHandler(PropertyChangedEventArgs evtArgs);
}
