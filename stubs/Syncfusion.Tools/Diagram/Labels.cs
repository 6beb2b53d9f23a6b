// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): text labels of nodes.
// A label is placed at a position of its node's bounds plus an offset and drawn in its font and colours.
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Diagram
{
    [Serializable]
    public class Label : ICloneable, ISerializable, IStyleOwner
    {
        private string text = "";

        public Label()
        {
            Init();
        }

        public Label(Label src)
        {
            Init();
            text = src.text;
            Name = src.Name;
            OffsetX = src.OffsetX;
            OffsetY = src.OffsetY;
            Position = src.Position;
            PropertyBinding = src.PropertyBinding;
            Visible = src.Visible;
            Size = src.Size;
            WrapText = src.WrapText;
            HorizontalAlignment = src.HorizontalAlignment;
            VerticalAlignment = src.VerticalAlignment;
            FontStyle.CopyFrom(src.FontStyle);
            BackgroundStyle.CopyFrom(src.BackgroundStyle);
        }

        protected Label(SerializationInfo info, StreamingContext context)
        {
            Init();
            text = info.GetString("Text");
            Name = info.GetString("Name");
            OffsetX = info.GetSingle("OffsetX");
            OffsetY = info.GetSingle("OffsetY");
            Position = (Position)info.GetInt32("Position");
            PropertyBinding = info.GetString("PropertyBinding");
            Visible = info.GetBoolean("Visible");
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
        }

        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Text", text ?? "");
            info.AddValue("Name", Name ?? "");
            info.AddValue("OffsetX", OffsetX);
            info.AddValue("OffsetY", OffsetY);
            info.AddValue("Position", (int)Position);
            info.AddValue("PropertyBinding", PropertyBinding ?? "");
            info.AddValue("Visible", Visible);
            info.AddValue("FontFamily", FontStyle.Family);
            info.AddValue("FontSize", FontStyle.Size);
            info.AddValue("FontStyle", (int)FontStyle.Style);
            info.AddValue("FontColor", FontStyle.Color.ToArgb());
            info.AddValue("BackColor", BackgroundStyle.Color.ToArgb());
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        public virtual object Clone()
        {
            return new Label(this);
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }

        public virtual string Name { get; set; } = "";
        public virtual float OffsetX { get; set; }
        public virtual float OffsetY { get; set; }
        public virtual Position Position { get; set; } = Position.MiddleCenter;

        /// <summary>Name of the property whose value the label shows.</summary>
        public virtual string PropertyBinding { get; set; } = "";

        public bool Visible { get; set; } = true;
        public SizeF Size { get; set; }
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

        void IStyleOwner.OnStyleChanged(string container, string property)
        {
            Container?.OnPropertyChanged(container, property);
        }

        private RectangleF Place(RectangleF bounds, SizeF size)
        {
            int pos = (int)Position;
            float x = (pos % 3) == 0 ? bounds.Left : (pos % 3) == 1 ? bounds.Left + (bounds.Width - size.Width) / 2 : bounds.Right - size.Width;
            float y = pos / 3 == 0 ? bounds.Top : pos / 3 == 1 ? bounds.Top + (bounds.Height - size.Height) / 2 : bounds.Bottom - size.Height;
            return new RectangleF(x + OffsetX, y + OffsetY, size.Width, size.Height);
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
                    if (DirectionVertical)
                        format.FormatFlags |= StringFormatFlags.DirectionVertical;
                    if (DirectionRightToLeft)
                        format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                    g.DrawString(text, font, brush, box, format);
                }
            }
        }
    }

    /// <summary>The font and colour of a label's text.</summary>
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

        public bool Contains(Label label)
        {
            return List.Contains(label);
        }

        public int IndexOf(Label label)
        {
            return List.IndexOf(label);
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
