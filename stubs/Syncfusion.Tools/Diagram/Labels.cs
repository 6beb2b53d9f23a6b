// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): text labels of nodes.
// A label is placed at a position of its node's bounds plus an offset and drawn in its font and colours.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram
{
    /// <summary>What a label shows: the value of a property of its node, by name.</summary>
    [Serializable]
    public class LabelPropertyBinding
    {
        public LabelPropertyBinding(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    /// <summary>A text on a node. A label is itself a node, so the mouse can hit it.</summary>
    [Serializable]
    public class Label : Node
    {
        private string text = "";

        public Label()
        {
            Init();
        }

        public Label(Label src) : base(src)
        {
            Init();
            text = src.text;
            OffsetX = src.OffsetX;
            OffsetY = src.OffsetY;
            Position = src.Position;
            PropertyBinding = src.PropertyBinding;
            ReadOnly = src.ReadOnly;
            WrapText = src.WrapText;
            NoClip = src.NoClip;
            LineLimit = src.LineLimit;
            MeasureTrailingSpaces = src.MeasureTrailingSpaces;
            FitBlackBox = src.FitBlackBox;
            DirectionRightToLeft = src.DirectionRightToLeft;
            DirectionVertical = src.DirectionVertical;
            HorizontalAlignment = src.HorizontalAlignment;
            VerticalAlignment = src.VerticalAlignment;
            FontStyle.CopyFrom(src.FontStyle);
            FontStyle.Color = src.FontStyle.Color;
            BackgroundStyle.CopyFrom(src.BackgroundStyle);
        }

        protected Label(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Init();
            text = info.GetString("Text");
            OffsetX = info.GetSingle("OffsetX");
            OffsetY = info.GetSingle("OffsetY");
            Position = (Position)info.GetInt32("Position");
            PropertyBinding = (LabelPropertyBinding)info.GetValue("PropertyBinding", typeof(LabelPropertyBinding));
            ReadOnly = info.GetBoolean("ReadOnly");
            FontStyle.Family = info.GetString("FontFamily");
            FontStyle.Size = info.GetSingle("FontSize");
            FontStyle.Style = (System.Drawing.FontStyle)info.GetInt32("FontStyle");
            FontStyle.Color = Color.FromArgb(info.GetInt32("FontColor"));
            BackgroundStyle.Color = Color.FromArgb(info.GetInt32("BackColor"));
        }

        private void Init()
        {
            FontStyle = new LabelFontStyle { Owner = this, ContainerName = "FontStyle" };
            BackgroundStyle = new FillStyle { Owner = this, ContainerName = "BackgroundStyle", Color = Color.Transparent };
            base.Size = SizeF.Empty;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Text", text ?? "");
            info.AddValue("OffsetX", OffsetX);
            info.AddValue("OffsetY", OffsetY);
            info.AddValue("Position", (int)Position);
            info.AddValue("PropertyBinding", PropertyBinding);
            info.AddValue("ReadOnly", ReadOnly);
            info.AddValue("FontFamily", FontStyle.Family);
            info.AddValue("FontSize", FontStyle.Size);
            info.AddValue("FontStyle", (int)FontStyle.Style);
            info.AddValue("FontColor", FontStyle.Color.ToArgb());
            info.AddValue("BackColor", BackgroundStyle.Color.ToArgb());
        }

        public override object Clone()
        {
            return new Label(this);
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }

        public virtual float OffsetX { get; set; }
        public virtual float OffsetY { get; set; }
        public virtual Position Position { get; set; } = Position.MiddleCenter;
        public virtual LabelPropertyBinding PropertyBinding { get; set; }

        /// <summary>Whether the user may not edit the text.</summary>
        public bool ReadOnly { get; set; }
        public bool WrapText { get; set; } = true;
        public bool NoClip { get; set; }
        public bool LineLimit { get; set; }
        public bool MeasureTrailingSpaces { get; set; }
        public bool FitBlackBox { get; set; }
        public bool DirectionRightToLeft { get; set; }
        public bool DirectionVertical { get; set; }
        public StringAlignment HorizontalAlignment { get; set; } = StringAlignment.Center;
        public StringAlignment VerticalAlignment { get; set; } = StringAlignment.Center;
        public LabelFontStyle FontStyle { get; private set; }
        public FillStyle BackgroundStyle { get; private set; }

        /// <summary>The node that holds the label.</summary>
        public Node Container { get; internal set; }

        public override void OnPropertyChanged(string strPropertyContainerName, string strPropertyName)
        {
            if (Container != null)
                Container.OnPropertyChanged(strPropertyContainerName, strPropertyName);
            else
                base.OnPropertyChanged(strPropertyContainerName, strPropertyName);
        }

        /// <summary>Where the label is drawn: at its position on its node, moved by its offsets.</summary>
        public override RectangleF BoundingRectangle
        {
            get
            {
                RectangleF bounds = Container == null ? RectangleF.Empty : Container.BoundingRectangle;
                SizeF size = Size;
                if (size.IsEmpty)
                    using (Font font = FontStyle.CreateFont())
                        size = TextRenderer.MeasureText(text, font);
                return Place(bounds, size);
            }
        }

        private RectangleF Place(RectangleF bounds, SizeF size)
        {
            int pos = (int)Position;
            float x = (pos % 3) == 0 ? bounds.Left : (pos % 3) == 1 ? bounds.Left + (bounds.Width - size.Width) / 2 : bounds.Right - size.Width;
            float y = pos / 3 == 0 ? bounds.Top : pos / 3 == 1 ? bounds.Top + (bounds.Height - size.Height) / 2 : bounds.Bottom - size.Height;
            return new RectangleF(x + OffsetX, y + OffsetY, size.Width, size.Height);
        }

        internal override void Draw(Graphics g)
        {
            Draw(g, Container == null ? RectangleF.Empty : Container.BoundingRectangle);
        }

        internal void Draw(Graphics g, RectangleF bounds)
        {
            if (!Visible || string.IsNullOrEmpty(text))
                return;
            using (Font font = FontStyle.CreateFont())
            {
                SizeF size = Size.IsEmpty ? g.MeasureString(text, font) : Size;
                RectangleF box = Place(bounds, size);
                if (BackgroundStyle.Color.A > 0)
                    using (Brush back = BackgroundStyle.CreateBrush())
                        g.FillRectangle(back, box);
                using (StringFormat format = new StringFormat())
                using (Brush brush = new SolidBrush(FontStyle.Color))
                {
                    format.Alignment = HorizontalAlignment;
                    format.LineAlignment = VerticalAlignment;
                    if (!WrapText)
                        format.FormatFlags |= StringFormatFlags.NoWrap;
                    if (NoClip)
                        format.FormatFlags |= StringFormatFlags.NoClip;
                    if (LineLimit)
                        format.FormatFlags |= StringFormatFlags.LineLimit;
                    if (MeasureTrailingSpaces)
                        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    if (FitBlackBox)
                        format.FormatFlags |= StringFormatFlags.FitBlackBox;
                    if (DirectionVertical)
                        format.FormatFlags |= StringFormatFlags.DirectionVertical;
                    if (DirectionRightToLeft)
                        format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                    g.DrawString(text, font, brush, box, format);
                }
            }
        }

        internal override bool HitTest(PointF point)
        {
            return Visible && !string.IsNullOrEmpty(text) && BoundingRectangle.Contains(point);
        }
    }

    /// <summary>The font and colour of a label's text.</summary>
    [Serializable]
    public class LabelFontStyle : FontStyleInfo
    {
        public Color Color { get; set; } = Color.Black;
    }

    public class LabelCollection : CollectionBase
    {
        private readonly Node owner;

        public LabelCollection()
        {
        }

        internal LabelCollection(Node owner)
        {
            this.owner = owner;
        }

        public Label this[int index]
        {
            get { return (Label)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>The first label of that name, or null.</summary>
        public Label this[string name]
        {
            get
            {
                foreach (Label label in List)
                    if (label.Name == name)
                        return label;
                return null;
            }
        }

        public int Add(Label label)
        {
            return List.Add(label);
        }

        public void Insert(int index, Label label)
        {
            List.Insert(index, label);
        }

        public void Remove(Label label)
        {
            if (List.Contains(label))
                List.Remove(label);
        }

        internal void CopyTo(Label[] array)
        {
            InnerList.CopyTo(array);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (owner != null)
                ((Label)value).Container = owner;
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (owner != null)
                ((Label)newValue).Container = owner;
        }
    }
}
