// Stand-in for PerpetuumSoft Charts (the ChartViewer control, its chart model of titles and
// series, and its named data sources). Only the members the dashboard line chart calls. A chart
// is kept as named parts described by its stream (plain XML, see PartStream.cs); the
// viewer draws the title and each series as a plain line through the points of its data source.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PerpetuumSoft.Framework.Data
{
    /// <summary>A list of points or values under a name that series refer to.</summary>
    public class ChartDataSource
    {
        private object _dataSource;
        private string _name;

        public ChartDataSource(object dataSource, string name)
        {
            _dataSource = dataSource;
            _name = name;
        }

        public object DataSource { get { return _dataSource; } set { _dataSource = value; } }
        public string Name { get { return _name; } set { _name = value; } }
    }

    public class ChartDataSourceCollection : CollectionBase
    {
        public int Add(ChartDataSource source) { return List.Add(source); }

        /// <summary>The source of that name, or null.</summary>
        public ChartDataSource GetByName(string name)
        {
            foreach (ChartDataSource s in List)
                if (s.Name == name) return s;
            return null;
        }
    }
}

namespace PerpetuumSoft.Charts
{
    /// <summary>A named part of a chart.</summary>
    public class ChartElement : PerpetuumSoft.Framework.IStreamPart
    {
        private string _name = "";
        private ArrayList _children = new ArrayList();

        public string Name { get { return _name; } set { _name = value; } }

        [Browsable(false)]
        public IList Children { get { return ArrayList.ReadOnly(_children); } }

        public void Add(ChartElement child) { _children.Add(child); }

        void PerpetuumSoft.Framework.IStreamPart.AddPart(PerpetuumSoft.Framework.IStreamPart child) { Add((ChartElement)child); }

        public ChartElement GetObject(string name)
        {
            if (_name == name) return this;
            foreach (ChartElement child in _children)
            {
                ChartElement found = child.GetObject(name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Chart : ChartElement { }

    public class Title : ChartElement
    {
        private string _text = "";
        public string Text { get { return _text; } set { _text = value; } }
    }

    /// <summary>A line through the points of the data source it names.</summary>
    public class Series : ChartElement
    {
        private string _dataSource = "";
        public string DataSource { get { return _dataSource; } set { _dataSource = value; } }
    }

    /// <summary>Reads and writes a chart as a stream (see PartStream).</summary>
    public static class ChartStreamFormat
    {
        public static Chart Read(string xml)
        {
            Chart chart = PerpetuumSoft.Framework.PartStream.Read(xml, typeof(ChartElement)) as Chart;
            if (chart == null) throw new FormatException("The stream does not hold a Chart.");
            return chart;
        }

        public static string Write(Chart chart)
        {
            return PerpetuumSoft.Framework.PartStream.Write(chart);
        }
    }
}

namespace PerpetuumSoft.Charts.Windows.Forms
{
    using PerpetuumSoft.Charts;
    using PerpetuumSoft.Framework.Data;

    /// <summary>
    /// Shows a chart. Setting ChartStream replaces the chart by the one the stream describes;
    /// Reload redraws it from the current contents of the data sources.
    /// </summary>
    public class ChartViewer : UserControl
    {
        private Chart _chart = new Chart();
        private ChartDataSourceCollection _dataSources = new ChartDataSourceCollection();
        private string _stringRegKey = "";
        private bool _toolBarVisible;

        public ChartViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [Browsable(false)]
        public Chart Chart { get { return _chart; } }

        [Browsable(false)]
        public ChartDataSourceCollection DataSources { get { return _dataSources; } }

        public string ChartStream
        {
            get { return ChartStreamFormat.Write(_chart); }
            set { _chart = ChartStreamFormat.Read(value); Invalidate(); }
        }

        public string StringRegKey { get { return _stringRegKey; } set { _stringRegKey = value; } }
        public bool ToolBarVisible { get { return _toolBarVisible; } set { _toolBarVisible = value; } }

        public void Reload() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float top = 2;
            foreach (ChartElement part in _chart.Children)
            {
                Title title = part as Title;
                if (title != null)
                {
                    g.DrawString(title.Text ?? "", Font, Brushes.Black, 2, top);
                    top += Font.Height + 2;
                }
            }
            RectangleF area = new RectangleF(4, top, Math.Max(1, Width - 8), Math.Max(1, Height - top - 4));
            g.DrawRectangle(Pens.Gray, area.X, area.Y, area.Width, area.Height);
            foreach (ChartElement part in _chart.Children)
            {
                Series series = part as Series;
                if (series == null) continue;
                ChartDataSource source = _dataSources.GetByName(series.DataSource);
                IList list = source == null ? null : source.DataSource as IList;
                if (list == null || list.Count == 0) continue;
                DrawSeries(g, area, list);
            }
        }

        private static void DrawSeries(Graphics g, RectangleF area, IList list)
        {
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            PointF[] pts = new PointF[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                double x = i, y;
                if (list[i] is Point) { x = ((Point)list[i]).X; y = ((Point)list[i]).Y; }
                else if (list[i] is PointF) { x = ((PointF)list[i]).X; y = ((PointF)list[i]).Y; }
                else y = Convert.ToDouble(list[i], CultureInfo.InvariantCulture);
                pts[i] = new PointF((float)x, (float)y);
                minX = Math.Min(minX, x); maxX = Math.Max(maxX, x); minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
            }
            double spanX = maxX > minX ? maxX - minX : 1, spanY = maxY > minY ? maxY - minY : 1;
            for (int i = 0; i < pts.Length; i++)
                pts[i] = new PointF(area.X + (float)((pts[i].X - minX) / spanX * area.Width), area.Bottom - (float)((pts[i].Y - minY) / spanY * area.Height));
            if (pts.Length > 1) g.DrawLines(Pens.SteelBlue, pts);
            foreach (PointF p in pts) g.FillEllipse(Brushes.SteelBlue, p.X - 2, p.Y - 2, 4, 4);
        }
    }
}
