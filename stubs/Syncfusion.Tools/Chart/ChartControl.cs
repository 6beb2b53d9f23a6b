// Stand-in for Syncfusion's chart package (Syncfusion.Windows.Forms.Chart): a control that keeps series of
// points and draws them plainly over two axes (a date or number axis across, a number axis up), with
// grid lines, strip lines, point symbols and a legend. Axis labels pass through ChartFormatAxisLabel and
// point styles through each series' PrepareStyle, as the project's handlers expect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Chart
{
    /// <summary>
    /// Keeps the points of each series in a model whose lists raise Changed, so adding, removing or
    /// clearing a point or a series repaints the control once it has a handle. On each paint the
    /// control sets a fixed plot area and finds the X span and each Y axis' span, from a set range
    /// or from the points. It then draws grid lines and labels, vertical strip bands, each series
    /// scaled to its own Y axis, and symbols. Each symbol's style is a copy of the series style
    /// passed through PrepareStyle, and symbols that carry a tool tip leave hit boxes that mouse
    /// moves look up.
    /// </summary>
    public enum ChartSeriesType { Line, Spline, StepLine, Column, Area, Scatter, Custom }

    public enum ChartSymbolShape { None, Circle, Diamond, Square, Triangle, Cross }

    public enum ChartValueType { Double, DateTime }

    public enum ChartColumnWidthMode { FixedWidthMode, RelativeWidthMode, DataPointMinDistanceWidth, Series }

    public enum ChartDateTimeIntervalType { Auto, Millisecond, Milliseconds, Seconds, Minutes, Hours, Days, Months, Years }

    public enum ChartAxisLocationType { Auto, Set, Plot }

    public enum ChartAxisRangeType { Auto, Set }

    /// <summary>Smallest and largest value of an axis and the step between its labels.</summary>
    public class MinMaxInfo
    {
        public MinMaxInfo(double min, double max, double interval)
        {
            Min = min;
            Max = max;
            Interval = interval;
        }

        public double Min { get; set; }
        public double Max { get; set; }
        public double Interval { get; set; }
    }

    /// <summary>The span of a date axis and the step between its labels.</summary>
    public class ChartDateTimeRange
    {
        public ChartDateTimeRange(DateTime start, DateTime end, double interval, ChartDateTimeIntervalType type)
        {
            Start = start;
            End = end;
            Interval = interval;
            Type = type;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
        public double Interval { get; }
        public ChartDateTimeIntervalType Type { get; }

        internal double IntervalDays
        {
            get
            {
                switch (Type)
                {
                    case ChartDateTimeIntervalType.Millisecond:
                    case ChartDateTimeIntervalType.Milliseconds: return Interval / 86400000d;
                    case ChartDateTimeIntervalType.Seconds: return Interval / 86400d;
                    case ChartDateTimeIntervalType.Minutes: return Interval / 1440d;
                    case ChartDateTimeIntervalType.Hours: return Interval / 24d;
                    case ChartDateTimeIntervalType.Months: return Interval * 30.4375;
                    case ChartDateTimeIntervalType.Years: return Interval * 365.25;
                    case ChartDateTimeIntervalType.Days: return Interval;
                    default: return 0;
                }
            }
        }
    }

    public class ChartPoint
    {
        public ChartPoint(double x, double[] yValues)
        {
            X = x;
            YValues = yValues ?? new double[0];
        }

        public ChartPoint(DateTime x, double[] yValues) : this(x.ToOADate(), yValues)
        {
            IsDate = true;
        }

        public double X { get; set; }
        public double[] YValues { get; set; }
        internal bool IsDate { get; private set; }

        public DateTime DateX
        {
            get { return DateTime.FromOADate(X); }
            set
            {
                X = value.ToOADate();
                IsDate = true;
            }
        }
    }

    public class ChartPointIndexer : IEnumerable
    {
        private readonly List<ChartPoint> points = new List<ChartPoint>();
        internal event EventHandler Changed;

        public int Count
        {
            get { return points.Count; }
        }

        public ChartPoint this[int index]
        {
            get { return points[index]; }
        }

        public void Add(ChartPoint point)
        {
            points.Add(point);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Add(DateTime x, params double[] yValues)
        {
            Add(new ChartPoint(x, yValues));
        }

        public void Add(double x, params double[] yValues)
        {
            Add(new ChartPoint(x, yValues));
        }

        public void Remove(int index)
        {
            points.RemoveAt(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            points.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator GetEnumerator()
        {
            return points.GetEnumerator();
        }
    }

    public class ChartSymbolInfo
    {
        public ChartSymbolShape Shape { get; set; } = ChartSymbolShape.None;
        public Color Color { get; set; } = Color.Empty;
        public Size Size { get; set; } = new Size(6, 6);
    }

    /// <summary>How a series, or one point of it, is drawn.</summary>
    public class ChartStyleInfo
    {
        public BrushInfo Interior { get; set; }
        public ChartSymbolInfo Symbol { get; set; } = new ChartSymbolInfo();
        public string ToolTip { get; set; }
        public bool DisplayShadow { get; set; }

        internal ChartStyleInfo Copy()
        {
            ChartStyleInfo copy = new ChartStyleInfo();
            copy.Interior = Interior;
            copy.Symbol = new ChartSymbolInfo { Shape = Symbol.Shape, Color = Symbol.Color, Size = Symbol.Size };
            copy.ToolTip = ToolTip;
            copy.DisplayShadow = DisplayShadow;
            return copy;
        }
    }

    public delegate void ChartPrepareStyleInfoHandler(object sender, ChartPrepareStyleInfoEventArgs args);

    /// <summary>Lets a handler change the style of the point at Index before it is drawn.</summary>
    public class ChartPrepareStyleInfoEventArgs : EventArgs
    {
        public ChartPrepareStyleInfoEventArgs(ChartStyleInfo style, int index)
        {
            Style = style;
            Index = index;
        }

        public ChartStyleInfo Style { get; }
        public int Index { get; }
        public bool Handled { get; set; }
    }

    public enum ChartOrientation
    {
        Horizontal,
        Vertical
    }

    public delegate void ChartFormatAxisLabelEventHandler(object sender, ChartFormatAxisLabelEventArgs args);

    /// <summary>Lets a handler replace the text of an axis label.</summary>
    public class ChartFormatAxisLabelEventArgs : EventArgs
    {
        public ChartFormatAxisLabelEventArgs(ChartAxis axis, double value, string label, bool isAxisPrimary)
        {
            Axis = axis;
            Value = value;
            Label = label;
            IsAxisPrimary = isAxisPrimary;
        }

        public ChartAxis Axis { get; }
        public double Value { get; }
        public string Label { get; set; }
        public bool IsAxisPrimary { get; }
        public ChartOrientation AxisOrientation
        {
            get { return Axis.IsVertical ? ChartOrientation.Vertical : ChartOrientation.Horizontal; }
        }
        public bool Handled { get; set; }

        public DateTime ValueAsDate
        {
            get { return DateTime.FromOADate(Value); }
        }
    }

    public class ChartSeries
    {
        private ChartSeriesType type = ChartSeriesType.Line;

        public ChartSeries()
        {
        }

        public ChartSeries(string name)
        {
            Name = name;
            Text = name;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public ChartPointIndexer Points { get; } = new ChartPointIndexer();
        public ChartStyleInfo Style { get; } = new ChartStyleInfo();

        /// <summary>The axis the series' values are measured on; null for the primary Y axis.</summary>
        public ChartAxis YAxis { get; set; }

        public ChartSeriesType Type
        {
            get { return type; }
            set { type = value; }
        }

        public event ChartPrepareStyleInfoHandler PrepareStyle;

        /// <summary>The style of the point at index, after the PrepareStyle handlers.</summary>
        internal ChartStyleInfo GetPointStyle(int index)
        {
            ChartStyleInfo style = Style.Copy();
            PrepareStyle?.Invoke(this, new ChartPrepareStyleInfoEventArgs(style, index));
            return style;
        }
    }

    public class ChartSeriesCollection : IEnumerable
    {
        private readonly List<ChartSeries> list = new List<ChartSeries>();
        internal event EventHandler Changed;

        public int Count
        {
            get { return list.Count; }
        }

        public ChartSeries this[int index]
        {
            get { return list[index]; }
        }

        public int Add(ChartSeries series)
        {
            list.Add(series);
            series.Points.Changed += OnChanged;
            OnChanged(this, EventArgs.Empty);
            return list.Count - 1;
        }

        public void Remove(ChartSeries series)
        {
            if (list.Remove(series))
                series.Points.Changed -= OnChanged;
            OnChanged(this, EventArgs.Empty);
        }

        public int IndexOf(ChartSeries series)
        {
            return list.IndexOf(series);
        }

        public bool Contains(ChartSeries series)
        {
            return list.Contains(series);
        }

        public void Clear()
        {
            foreach (ChartSeries series in list)
                series.Points.Changed -= OnChanged;
            list.Clear();
            OnChanged(this, EventArgs.Empty);
        }

        private void OnChanged(object sender, EventArgs e)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>The data of a chart: its series.</summary>
    public class ChartModel
    {
        public ChartSeriesCollection Series { get; } = new ChartSeriesCollection();

        /// <summary>A new, empty series; it joins the chart when added to Series.</summary>
        public ChartSeries NewSeries(string name)
        {
            return new ChartSeries(name);
        }

    }

    public class ChartLineInfo
    {
        public Color ForeColor { get; set; } = Color.LightGray;
        public float Width { get; set; } = 1f;
    }

    /// <summary>A band or line across the plot at a place on the X axis, repeated every PeriodDate.</summary>
    public class ChartStripLine
    {
        public bool Enabled { get; set; } = true;
        public bool Vertical { get; set; }
        public bool StartAtAxisPosition { get; set; }
        public TimeSpan DateOffset { get; set; }
        public TimeSpan PeriodDate { get; set; }

        /// <summary>Width of each band along the axis.</summary>
        public TimeSpan WidthDate { get; set; }
        public string Text { get; set; } = "";
        public Font Font { get; set; } = Control.DefaultFont;
        public BrushInfo Interior { get; set; } = new BrushInfo(Color.LightGray);
        public Color TextColor { get; set; } = Color.Black;
    }

    public class ChartStripLineCollection : IEnumerable
    {
        private readonly List<ChartStripLine> list = new List<ChartStripLine>();

        public int Add(ChartStripLine line)
        {
            list.Add(line);
            return list.Count - 1;
        }

        public void Remove(ChartStripLine line)
        {
            list.Remove(line);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    public class ChartAxis
    {
        private Font font = Control.DefaultFont;

        public ChartAxis()
        {
        }

        public ChartValueType ValueType { get; set; }
        public ChartDateTimeRange DateTimeRange { get; set; }
        public ChartLineInfo GridLineType { get; } = new ChartLineInfo();
        public string Title { get; set; } = "";
        public MinMaxInfo Range { get; set; }
        public ChartAxisRangeType RangeType { get; set; }
        public bool PreferZero { get; set; }
        public PointF Location { get; set; }
        public ChartAxisLocationType LocationType { get; set; }
        /// <summary>
        /// Location, LocationType and OpposedPosition are stored but never read here, so this stub
        /// always draws the X axis at the bottom and the Y axis at the left. The library's chart
        /// places its axes by these settings.
        /// </summary>
        public bool OpposedPosition { get; set; }
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>Whether grid lines are drawn across the plot at the axis labels.</summary>
        public bool DrawGrid { get; set; } = true;
        public ChartStripLineCollection StripLines { get; } = new ChartStripLineCollection();
        public string SmartDateZoomDayLevelLabelFormat { get; set; } = "g";
        public string SmartDateZoomMonthLevelLabelFormat { get; set; } = "m";

        public Font Font
        {
            get { return font; }
            set { font = value ?? Control.DefaultFont; }
        }

        /// <summary>Length of the axis on screen (width across, height up), set when the chart lays out.</summary>
        public Size Size { get; internal set; } = new Size(1, 1);

        internal bool IsVertical { get; set; }
    }

    public class ChartAxisCollection : IEnumerable
    {
        private readonly List<ChartAxis> list = new List<ChartAxis>();
        internal event EventHandler Changed;

        public int Count
        {
            get { return list.Count; }
        }

        public ChartAxis this[int index]
        {
            get { return list[index]; }
        }

        public int Add(ChartAxis axis)
        {
            list.Add(axis);
            Changed?.Invoke(this, EventArgs.Empty);
            return list.Count - 1;
        }

        public void Remove(ChartAxis axis)
        {
            list.Remove(axis);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>The legend: a box listing each series with its colour.</summary>
    public class ChartLegend : Control
    {
        private readonly ChartControl chart;

        internal ChartLegend(ChartControl chart)
        {
            this.chart = chart;
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 4;
            int i = 0;
            foreach (ChartSeries series in chart.Series)
            {
                using (Brush brush = new SolidBrush(chart.SeriesColor(series, i++)))
                    e.Graphics.FillRectangle(brush, 4, y + 3, 10, 10);
                TextRenderer.DrawText(e.Graphics, series.Text ?? series.Name ?? "", Font, new Point(18, y), ForeColor);
                y += Font.Height + 4;
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.Gray, ButtonBorderStyle.Solid);
        }
    }

    public class ChartToolBar
    {
        public Point Location { get; set; }
    }

    public class ChartControl : Control
    {
        private static readonly Color[] palette =
        {
            Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.Goldenrod, Color.MediumPurple,
            Color.Teal, Color.Crimson, Color.SaddleBrown
        };

        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<KeyValuePair<RectangleF, string>> tips = new List<KeyValuePair<RectangleF, string>>();
        private string shownTip;

        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Model = new ChartModel();
            Model.Series.Changed += (s, e) => Redraw();
            Axes.Changed += (s, e) => Redraw();
            // The legend is created but never added to the chart's Controls, so in this stub it
            // does not appear inside the chart. The library's chart shows its legend within
            // itself.
            Legend = new ChartLegend(this);
            PrimaryXAxis = new ChartAxis();
            PrimaryYAxis = new ChartAxis { IsVertical = true };
            Axes.Add(PrimaryXAxis);
            Axes.Add(PrimaryYAxis);
        }

        public ChartModel Model { get; }

        public ChartSeriesCollection Series
        {
            get { return Model.Series; }
        }

        public ChartLegend Legend { get; }
        public ChartAxis PrimaryXAxis { get; }
        public ChartAxis PrimaryYAxis { get; }
        public ChartAxisCollection Axes { get; } = new ChartAxisCollection();
        public ChartToolBar ToolBar { get; } = new ChartToolBar();
        /// <summary>
        /// ColumnWidthMode, Spacing, Tilt, the zoom factors and the zoom and menu switches are only
        /// stored in this stub and change nothing that is drawn. In the library's chart,
        /// ZoomFactorX and ZoomFactorY zoom the X and Y axes.
        /// </summary>
        public ChartColumnWidthMode ColumnWidthMode { get; set; }
        public float Spacing { get; set; } = 10f;
        public float Tilt { get; set; }
        public double ZoomFactorX { get; set; } = 1d;
        public double ZoomFactorY { get; set; } = 1d;
        public double ZoomOutIncrement { get; set; } = 1.5d;
        public bool ShowToolTips { get; set; }
        public bool DisplayChartContextMenu { get; set; } = true;
        public bool EnableYZooming { get; set; }
        public bool KeyZoom { get; set; }

        public event ChartFormatAxisLabelEventHandler ChartFormatAxisLabel;

        private void Redraw()
        {
            if (IsHandleCreated)
                Invalidate(true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Redraw();
        }

        internal Color SeriesColor(ChartSeries series, int index)
        {
            if (series.Style.Interior != null && !series.Style.Interior.IsEmpty)
                return series.Style.Interior.BackColor;
            return palette[index % palette.Length];
        }

        private RectangleF PlotArea()
        {
            int top = (string.IsNullOrEmpty(Text) ? 8 : Font.Height + 12);
            RectangleF plot = new RectangleF(60, top, Math.Max(1, Width - 80), Math.Max(1, Height - top - 50));
            PrimaryXAxis.Size = new Size(Math.Max(1, (int)plot.Width), 1);
            PrimaryYAxis.Size = new Size(1, Math.Max(1, (int)plot.Height));
            return plot;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            PlotArea();
        }

        /// <summary>Span of the X values: the axis' date range if set, else the points'.</summary>
        private void XRange(out double min, out double max)
        {
            if (PrimaryXAxis.DateTimeRange != null)
            {
                min = PrimaryXAxis.DateTimeRange.Start.ToOADate();
                max = PrimaryXAxis.DateTimeRange.End.ToOADate();
            }
            else if (PrimaryXAxis.RangeType == ChartAxisRangeType.Set && PrimaryXAxis.Range != null)
            {
                min = PrimaryXAxis.Range.Min;
                max = PrimaryXAxis.Range.Max;
            }
            else
            {
                min = double.MaxValue;
                max = double.MinValue;
                foreach (ChartSeries series in Series)
                    foreach (ChartPoint p in series.Points)
                    {
                        min = Math.Min(min, p.X);
                        max = Math.Max(max, p.X);
                    }
            }
            Widen(ref min, ref max, false);
        }

        /// <summary>Span of the Y values measured on the axis (the primary one when axis is null).</summary>
        private void YRange(ChartAxis axis, out double min, out double max)
        {
            ChartAxis measured = axis ?? PrimaryYAxis;
            bool set = measured.RangeType == ChartAxisRangeType.Set && measured.Range != null;
            if (set)
            {
                min = measured.Range.Min;
                max = measured.Range.Max;
            }
            else
            {
                min = double.MaxValue;
                max = double.MinValue;
                foreach (ChartSeries series in Series)
                {
                    if ((series.YAxis ?? PrimaryYAxis) != measured)
                        continue;
                    // Only the first Y value is drawn (a trend's second one is its symbol's thickness).
                    foreach (ChartPoint p in series.Points)
                        foreach (double y in p.YValues.Take(1))
                        {
                            if (double.IsNaN(y) || double.IsInfinity(y))
                                continue;
                            min = Math.Min(min, y);
                            max = Math.Max(max, y);
                        }
                }
            }
            Widen(ref min, ref max, measured.PreferZero && !set);
        }

        private static void Widen(ref double min, ref double max, bool preferZero)
        {
            if (min > max)
            {
                min = 0;
                max = 1;
            }
            if (preferZero)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            if (max - min < 1e-12)
            {
                double pad = Math.Abs(min) > 0 ? Math.Abs(min) * 0.1 : 1;
                min -= pad;
                max += pad;
            }
        }

        private string FormatLabel(ChartAxis axis, double value, bool isDate)
        {
            string label = isDate ? DateTime.FromOADate(value).ToString(axis.SmartDateZoomDayLevelLabelFormat)
                                  : value.ToString("G5");
            ChartFormatAxisLabelEventArgs args = new ChartFormatAxisLabelEventArgs(axis, value, label, axis == PrimaryXAxis || axis == PrimaryYAxis);
            // The handler's Label is used whether or not the handler sets Handled. The library
            // applies a changed label only when Handled is set to true.
            ChartFormatAxisLabel?.Invoke(this, args);
            return args.Label;
        }

        private bool XIsDate()
        {
            if (PrimaryXAxis.ValueType == ChartValueType.DateTime || PrimaryXAxis.DateTimeRange != null)
                return true;
            foreach (ChartSeries series in Series)
                if (series.Points.Count > 0)
                    return series.Points[0].IsDate;
            return false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            tips.Clear();
            RectangleF plot = PlotArea();
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Font, new Rectangle(0, 4, Width, Font.Height + 4), ForeColor, TextFormatFlags.HorizontalCenter);

            double xMin, xMax, yMin, yMax;
            XRange(out xMin, out xMax);
            YRange(null, out yMin, out yMax);
            bool xDate = XIsDate();
            Func<double, float> sx = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);

            DrawGrid(g, plot, xMin, xMax, yMin, yMax, xDate, sx);
            DrawStripLines(g, plot, xMin, xMax, sx);

            int index = 0;
            foreach (ChartSeries series in Series)
            {
                double aMin, aMax;
                // A series on another axis is scaled to that axis' span, but in this stub only the
                // primary axes get lines, labels and titles. The library's chart draws every axis
                // in Axes.
                YRange(series.YAxis, out aMin, out aMax);
                Func<double, float> sy = y => plot.Bottom - (float)((y - aMin) / (aMax - aMin) * plot.Height);
                DrawSeries(g, plot, series, SeriesColor(series, index++), sx, sy);
            }

            using (Pen axisPen = new Pen(Color.Black))
            {
                g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
            }
            if (!string.IsNullOrEmpty(PrimaryXAxis.Title))
                TextRenderer.DrawText(g, PrimaryXAxis.Title, PrimaryXAxis.Font, new Rectangle((int)plot.Left, Height - PrimaryXAxis.Font.Height - 2, (int)plot.Width, PrimaryXAxis.Font.Height + 2), ForeColor, TextFormatFlags.HorizontalCenter);
            if (!string.IsNullOrEmpty(PrimaryYAxis.Title))
                TextRenderer.DrawText(g, PrimaryYAxis.Title, PrimaryYAxis.Font, new Point(2, (int)plot.Top - PrimaryYAxis.Font.Height), ForeColor);
        }

        private void DrawGrid(Graphics g, RectangleF plot, double xMin, double xMax, double yMin, double yMax, bool xDate, Func<double, float> sx)
        {
            using (Pen xGrid = new Pen(PrimaryXAxis.GridLineType.ForeColor, PrimaryXAxis.GridLineType.Width))
            using (Pen yGrid = new Pen(PrimaryYAxis.GridLineType.ForeColor, PrimaryYAxis.GridLineType.Width))
            {
                double yStep = PrimaryYAxis.RangeType == ChartAxisRangeType.Set && PrimaryYAxis.Range != null && PrimaryYAxis.Range.Interval > 0
                    ? PrimaryYAxis.Range.Interval : (yMax - yMin) / 5;
                int guard = 0;
                for (double y = yMin; y <= yMax + yStep / 1000 && guard++ < 100; y += yStep)
                {
                    float py = plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);
                    if (PrimaryYAxis.DrawGrid)
                        g.DrawLine(yGrid, plot.Left, py, plot.Right, py);
                    string label = FormatLabel(PrimaryYAxis, y, false);
                    Size size = TextRenderer.MeasureText(label, PrimaryYAxis.Font);
                    TextRenderer.DrawText(g, label, PrimaryYAxis.Font, new Point((int)plot.Left - size.Width - 2, (int)py - size.Height / 2), PrimaryYAxis.ForeColor);
                }

                double xStep = (xMax - xMin) / 5;
                if (xDate && PrimaryXAxis.DateTimeRange != null && PrimaryXAxis.DateTimeRange.IntervalDays > 0)
                    xStep = Math.Max(PrimaryXAxis.DateTimeRange.IntervalDays, (xMax - xMin) / 20);
                guard = 0;
                float labelsEnd = float.MinValue;
                for (double x = xMin; x <= xMax + xStep / 1000 && guard++ < 100; x += xStep)
                {
                    float px = sx(x);
                    if (PrimaryXAxis.DrawGrid)
                        g.DrawLine(xGrid, px, plot.Top, px, plot.Bottom);
                    string label = FormatLabel(PrimaryXAxis, x, xDate);
                    Size size = TextRenderer.MeasureText(label, PrimaryXAxis.Font);
                    // A label that would overlap the one drawn before it is left out, so the drawn ones stay readable.
                    if (px - size.Width / 2 < labelsEnd)
                        continue;
                    TextRenderer.DrawText(g, label, PrimaryXAxis.Font, new Point((int)px - size.Width / 2, (int)plot.Bottom + 3), PrimaryXAxis.ForeColor);
                    labelsEnd = px + size.Width / 2 + 4;
                }
            }
        }

        private void DrawStripLines(Graphics g, RectangleF plot, double xMin, double xMax, Func<double, float> sx)
        {
            foreach (ChartStripLine strip in PrimaryXAxis.StripLines)
            {
                if (!strip.Enabled || !strip.Vertical)
                    continue;
                double start = xMin + strip.DateOffset.TotalDays;
                double period = strip.PeriodDate.TotalDays;
                int guard = 0;
                using (Brush brush = strip.Interior.CreateBrush(Rectangle.Round(plot)))
                {
                    for (double x = start; x <= xMax && guard++ < 100; x += period > 0 ? period : double.MaxValue)
                    {
                        float left = sx(x);
                        double width = strip.WidthDate.TotalDays > 0 ? strip.WidthDate.TotalDays : period;
                        float right = width > 0 ? Math.Min(sx(x + width), plot.Right) : left + 2;
                        g.FillRectangle(brush, left, plot.Top, Math.Max(1, right - left), plot.Height);
                        if (!string.IsNullOrEmpty(strip.Text))
                            TextRenderer.DrawText(g, strip.Text, strip.Font, new Point((int)left + 2, (int)plot.Top + 2), strip.TextColor);
                    }
                }
            }
        }

        private void DrawSeries(Graphics g, RectangleF plot, ChartSeries series, Color color, Func<double, float> sx, Func<double, float> sy)
        {
            int count = series.Points.Count;
            if (count == 0)
                return;
            PointF[] pts = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                ChartPoint p = series.Points[i];
                double y = p.YValues.Length > 0 ? p.YValues[0] : 0;
                pts[i] = new PointF(sx(p.X), sy(double.IsNaN(y) ? 0 : y));
            }
            Region clip = g.Clip;
            g.SetClip(plot);
            using (Pen pen = new Pen(color, 2))
            using (Brush fill = new SolidBrush(Color.FromArgb(120, color)))
            {
                switch (series.Type)
                {
                    case ChartSeriesType.Column:
                        float width = Math.Max(2, plot.Width / Math.Max(1, count) * 0.6f);
                        foreach (PointF pt in pts)
                            g.FillRectangle(fill, pt.X - width / 2, Math.Min(pt.Y, plot.Bottom), width, Math.Abs(plot.Bottom - pt.Y));
                        break;
                    case ChartSeriesType.Area:
                        if (count > 1)
                        {
                            List<PointF> poly = new List<PointF>(pts);
                            poly.Add(new PointF(pts[count - 1].X, plot.Bottom));
                            poly.Add(new PointF(pts[0].X, plot.Bottom));
                            g.FillPolygon(fill, poly.ToArray());
                        }
                        break;
                    case ChartSeriesType.Scatter:
                        break;
                    case ChartSeriesType.StepLine:
                        for (int i = 1; i < count; i++)
                        {
                            g.DrawLine(pen, pts[i - 1].X, pts[i - 1].Y, pts[i].X, pts[i - 1].Y);
                            g.DrawLine(pen, pts[i].X, pts[i - 1].Y, pts[i].X, pts[i].Y);
                        }
                        break;
                    case ChartSeriesType.Spline:
                        if (count > 1)
                            g.DrawCurve(pen, pts);
                        break;
                    default:
                        if (count > 1)
                            g.DrawLines(pen, pts);
                        break;
                }
            }
            // Symbols are drawn whole, also those of points on the plot's border (a trend's last point).
            g.Clip = clip;
            for (int i = 0; i < count; i++)
            {
                if (pts[i].X < plot.Left - 1 || pts[i].X > plot.Right + 1 || pts[i].Y < plot.Top - 1 || pts[i].Y > plot.Bottom + 1)
                    continue;
                ChartStyleInfo style = series.GetPointStyle(i);
                ChartSymbolShape shape = style.Symbol.Shape;
                if (series.Type == ChartSeriesType.Scatter && shape == ChartSymbolShape.None)
                    shape = ChartSymbolShape.Circle;
                RectangleF box = new RectangleF(pts[i].X - style.Symbol.Size.Width / 2f, pts[i].Y - style.Symbol.Size.Height / 2f,
                                                style.Symbol.Size.Width, style.Symbol.Size.Height);
                DrawSymbol(g, shape, style.Symbol.Color.IsEmpty ? color : style.Symbol.Color, box);
                if (!string.IsNullOrEmpty(style.ToolTip))
                {
                    RectangleF hit = box;
                    hit.Inflate(3, 3);
                    tips.Add(new KeyValuePair<RectangleF, string>(hit, style.ToolTip));
                }
            }
        }

        private static void DrawSymbol(Graphics g, ChartSymbolShape shape, Color color, RectangleF box)
        {
            using (Brush brush = new SolidBrush(color))
            using (Pen pen = new Pen(color, 2))
            {
                float cx = box.Left + box.Width / 2, cy = box.Top + box.Height / 2;
                switch (shape)
                {
                    case ChartSymbolShape.Circle:
                        g.FillEllipse(brush, box);
                        break;
                    case ChartSymbolShape.Square:
                        g.FillRectangle(brush, box);
                        break;
                    case ChartSymbolShape.Diamond:
                        g.FillPolygon(brush, new[] { new PointF(cx, box.Top), new PointF(box.Right, cy), new PointF(cx, box.Bottom), new PointF(box.Left, cy) });
                        break;
                    case ChartSymbolShape.Triangle:
                        g.FillPolygon(brush, new[] { new PointF(cx, box.Top), new PointF(box.Right, box.Bottom), new PointF(box.Left, box.Bottom) });
                        break;
                    case ChartSymbolShape.Cross:
                        g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                        g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
                        break;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!ShowToolTips)
                return;
            string tip = null;
            foreach (KeyValuePair<RectangleF, string> entry in tips)
                if (entry.Key.Contains(e.Location))
                {
                    tip = entry.Value;
                    break;
                }
            if (tip != shownTip)
            {
                shownTip = tip;
                if (tip == null)
                    toolTip.Hide(this);
                else
                    toolTip.Show(tip, this, e.X + 12, e.Y + 12);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
