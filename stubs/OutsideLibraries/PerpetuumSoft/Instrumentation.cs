// Stand-in for PerpetuumSoft Instrumentation (the IndicatorWidget control and its instrument
// model: circles, scales, sliders, needles, labels...). Only the members the dashboard controls
// call. An instrument is kept as a tree of named elements that its stream (plain XML, see
// PartStream.cs) describes; the widget draws the scales, values and labels plainly.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PerpetuumSoft.Framework.Drawing;

namespace PerpetuumSoft.Framework.Drawing
{
    /// <summary>A point or a size in instrument units.</summary>
    [Serializable]
    public struct Vector
    {
        private double _x;
        private double _y;

        public Vector(double x, double y) { _x = x; _y = y; }
        public Vector(Size size) : this(size.Width, size.Height) { }
        public Vector(SizeF size) : this(size.Width, size.Height) { }

        public double X { get { return _x; } set { _x = value; } }
        public double Y { get { return _y; } set { _y = value; } }
        public double Width { get { return _x; } set { _x = value; } }
        public double Height { get { return _y; } set { _y = value; } }

        public static implicit operator Vector(Size size) { return new Vector(size); }
        public static implicit operator Vector(SizeF size) { return new Vector(size); }

        public override string ToString()
        {
            return _x.ToString(CultureInfo.InvariantCulture) + ";" + _y.ToString(CultureInfo.InvariantCulture);
        }

        public static Vector Parse(string text)
        {
            string[] parts = text.Split(';');
            return new Vector(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}

namespace PerpetuumSoft.Instrumentation.Model
{
    /// <summary>A named part of an instrument; parts nest, and each knows its instrument.</summary>
    public class Element : PerpetuumSoft.Framework.IStreamPart
    {
        private string _name = "";
        private Element _parent;
        private ArrayList _children = new ArrayList();
        private string _style = "";
        private Vector _center;
        private Vector _size;
        private bool _recalculateAll;

        public string Name { get { return _name; } set { _name = value; } }
        public string Style { get { return _style; } set { _style = value; } }
        public Vector Center { get { return _center; } set { _center = value; } }
        public Vector Size { get { return _size; } set { _size = value; } }
        public bool RecalculateAll { get { return _recalculateAll; } set { _recalculateAll = value; } }

        [Browsable(false)]
        public Element Parent { get { return _parent; } }

        [Browsable(false)]
        public Instrument Instrument
        {
            get
            {
                Element e = this;
                while (e != null && !(e is Instrument)) e = e._parent;
                return e as Instrument;
            }
        }

        [Browsable(false)]
        public IList Children { get { return ArrayList.ReadOnly(_children); } }

        public void Add(Element child)
        {
            child._parent = this;
            _children.Add(child);
        }

        void PerpetuumSoft.Framework.IStreamPart.AddPart(PerpetuumSoft.Framework.IStreamPart child) { Add((Element)child); }

        /// <summary>The element of that name in this subtree, or null.</summary>
        public Element GetObject(string name)
        {
            if (_name == name) return this;
            foreach (Element child in _children)
            {
                Element found = child.GetObject(name);
                if (found != null) return found;
            }
            return null;
        }

        internal virtual void Draw(Graphics g, Font font) { }
    }

    public class Instrument : Element
    {
        /// <summary>Raised when a value or a text changes, so the widget showing it draws it again.</summary>
        internal event EventHandler Changed;

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal override void Draw(Graphics g, Font font)
        {
            foreach (Element child in Children) DrawTree(child, g, font);
        }

        private static void DrawTree(Element e, Graphics g, Font font)
        {
            e.Draw(g, font);
            foreach (Element child in e.Children) DrawTree(child, g, font);
        }
    }

    public class Circle : Element
    {
        private double _radius;
        public double Radius { get { return _radius; } set { _radius = value; } }

        internal override void Draw(Graphics g, Font font)
        {
            g.DrawEllipse(Pens.Gray, (float)(Center.X - _radius), (float)(Center.Y - _radius), (float)(2 * _radius), (float)(2 * _radius));
        }
    }

    public class Label : Element
    {
        private string _text = "";
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        public string Text { get { return _text; } set { _text = value; Instrument?.OnChanged(); } }
        public ContentAlignment TextAlign { get { return _textAlign; } set { _textAlign = value; } }

        /// <summary>
        /// TextAlign is never read in this stub: the text is always centred on Center, whereas the
        /// real label places its text by its alignment.
        /// </summary>
        internal override void Draw(Graphics g, Font font)
        {
            SizeF s = g.MeasureString(_text ?? "", font);
            g.DrawString(_text ?? "", font, Brushes.Black, (float)(Center.X - s.Width / 2), (float)(Center.Y - s.Height / 2));
        }
    }

    /// <summary>A value range; the sliders inside it point into it.</summary>
    public class Scale : Element
    {
        private double _minimum;
        private double _maximum = 100;
        public double Minimum { get { return _minimum; } set { _minimum = value; } }
        public double Maximum { get { return _maximum; } set { _maximum = value; } }

        /// <summary>Where value lies in the range, from 0 to 1 (clipped).</summary>
        public double Fraction(double value)
        {
            if (_maximum == _minimum) return 0;
            return Math.Max(0, Math.Min(1, (value - _minimum) / (_maximum - _minimum)));
        }

        internal override void Draw(Graphics g, Font font)
        {
            string text = _minimum.ToString("G4") + " .. " + _maximum.ToString("G4");
            SizeF s = g.MeasureString(text, font);
            g.DrawString(text, font, Brushes.DimGray, (float)(Center.X - s.Width / 2), (float)(Center.Y + Size.Height / 2 - s.Height));
        }
    }

    /// <summary>The value shown on a scale: the scale it sits in, or the instrument's first.</summary>
    public class Slider : Element
    {
        private double _value;
        public double Value { get { return _value; } set { _value = value; Instrument?.OnChanged(); } }

        [Browsable(false)]
        public Scale Scale
        {
            get
            {
                for (Element e = Parent; e != null; e = e.Parent)
                    if (e is Scale) return (Scale)e;
                return Instrument == null ? null : FirstScale(Instrument);
            }
        }

        private static Scale FirstScale(Element e)
        {
            if (e is Scale) return (Scale)e;
            foreach (Element child in e.Children)
            {
                Scale s = FirstScale(child);
                if (s != null) return s;
            }
            return null;
        }
    }

    /// <summary>Points from the centre at its slider's value: the start of the scale at the left, the end at the right.</summary>
    public class Needle : Element
    {
        internal override void Draw(Graphics g, Font font)
        {
            Slider slider = Parent as Slider;
            if (slider == null || slider.Scale == null) return;
            // The needle always sweeps a fixed half turn here, the minimum pointing left and the
            // maximum right, while the real needle follows the angular span of its circular scale.
            // For example, on a 0 to 100 scale a value of 50 gives a fraction of 0.5, so angle =
            // π·0.5 and the needle points straight up.
            double angle = Math.PI * (1 - slider.Scale.Fraction(slider.Value));
            double length = Size.X > 0 ? Size.X : 30;
            Pen pen = Style == "HotValue" ? Pens.Red : Pens.Black;
            g.DrawLine(pen, (float)Center.X, (float)Center.Y, (float)(Center.X + length * Math.Cos(angle)), (float)(Center.Y - length * Math.Sin(angle)));
            string text = slider.Value.ToString("G5");
            SizeF s = g.MeasureString(text, font);
            g.DrawString(text, font, Brushes.Black, (float)(Center.X - s.Width / 2), (float)(Center.Y + 4));
        }
    }

    /// <summary>A bar filled to its slider's value, from bottom to top.</summary>
    public class RingSector : Element
    {
        internal override void Draw(Graphics g, Font font)
        {
            Slider slider = Parent as Slider;
            if (slider == null || slider.Scale == null) return;
            float w = (float)Size.X, h = (float)Size.Y;
            float fill = (float)(h * slider.Scale.Fraction(slider.Value));
            float left = (float)(Center.X - w / 2), top = (float)(Center.Y - h / 2);
            // In this stub the sector is drawn as an upright bar filled from the bottom, not as
            // the arc-shaped sector of the real library. For example, with a height of 80 and a
            // value a quarter of the way along the scale, fill is 20, so the lowest 20 units are
            // painted.
            g.FillRectangle(Style == "HotValue" ? Brushes.Red : Brushes.SteelBlue, left, top + h - fill, w, fill);
            g.DrawRectangle(Pens.Gray, left, top, w, h);
        }
    }

    /// <summary>
    /// Ticks, ScaleLabels and CircularNotches draw nothing in this stub, because they keep the
    /// empty Draw of Element. In the real library they mark and label the scale.
    /// </summary>
    public class Ticks : Element
    {
        private double _distance;
        public double Distance { get { return _distance; } set { _distance = value; } }
    }

    public class ScaleLabels : Element
    {
        private double _distance;
        private int _divisions = 10;
        public double Distance { get { return _distance; } set { _distance = value; } }
        public int Divisions { get { return _divisions; } set { _divisions = value; } }
    }

    public class CircularNotches : Element
    {
        private double _radius;
        private double _length;
        public double Radius { get { return _radius; } set { _radius = value; } }
        public double Length { get { return _length; } set { _length = value; } }
    }

    /// <summary>A line from StartPoint to EndPoint (the column of a thermometer).</summary>
    public class Guide : Element
    {
        private Vector _startPoint;
        private Vector _endPoint;
        public Vector StartPoint { get { return _startPoint; } set { _startPoint = value; } }
        public Vector EndPoint { get { return _endPoint; } set { _endPoint = value; } }

        internal override void Draw(Graphics g, Font font)
        {
            g.DrawLine(Pens.Gray, (float)_startPoint.X, (float)_startPoint.Y, (float)_endPoint.X, (float)_endPoint.Y);
        }
    }

    /// <summary>Reads and writes an instrument as a stream (see PartStream).</summary>
    public static class InstrumentStream
    {
        public static Instrument Read(string xml)
        {
            Instrument instrument = PerpetuumSoft.Framework.PartStream.Read(xml, typeof(Element)) as Instrument;
            if (instrument == null) throw new FormatException("The stream does not hold an Instrument.");
            return instrument;
        }

        public static string Write(Instrument instrument)
        {
            return PerpetuumSoft.Framework.PartStream.Write(instrument);
        }
    }
}

namespace PerpetuumSoft.Instrumentation.Windows.Forms
{
    using PerpetuumSoft.Instrumentation.Model;

    /// <summary>
    /// Shows an instrument. Setting InstrumentationStream replaces the instrument by the one the
    /// stream describes; reading it gives the stream of the instrument as it is now.
    /// </summary>
    public class IndicatorWidget : UserControl
    {
        private Instrument _instrument = new Instrument();
        private double _maximum;
        private double _minimum;
        private bool _hideFocusRectangle;
        private string _stringRegKey = "";
        private double _zoomScale = 1;

        public IndicatorWidget()
        {
            _instrument.Name = "Instrument";
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [Browsable(false)]
        public Instrument Instrument { get { return _instrument; } }

        public string InstrumentationStream
        {
            get { return InstrumentStream.Write(_instrument); }
            set
            {
                _instrument = InstrumentStream.Read(value);
                _instrument.Changed += (s, e) => Invalidate();
                Invalidate();
            }
        }

        public double Maximum { get { return _maximum; } set { _maximum = value; } }
        public double Minimum { get { return _minimum; } set { _minimum = value; } }
        public bool HideFocusRectangle { get { return _hideFocusRectangle; } set { _hideFocusRectangle = value; } }
        public string StringRegKey { get { return _stringRegKey; } set { _stringRegKey = value; } }

        public double ZoomScale
        {
            get { return _zoomScale; }
            set { _zoomScale = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_zoomScale > 0 && !double.IsInfinity(_zoomScale))
                e.Graphics.ScaleTransform((float)_zoomScale, (float)_zoomScale);
            _instrument.Draw(e.Graphics, Font);
        }
    }
}
