// Stand-in for Syncfusion's diagram package (Syncfusion.Windows.Forms.Diagram): links, lines through a list
// of points with a decorator (an arrow head) at either end.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace Syncfusion.Windows.Forms.Diagram
{
    /// <summary>The shape drawn at one end of a link.</summary>
    [Serializable]
    public class Decorator
    {
        public SizeF Size { get; set; } = new SizeF(8, 8);
        public FillStyle FillStyle { get; } = new FillStyle { Color = Color.Black };
        public LineStyle LineStyle { get; } = new LineStyle();

        internal void Draw(Graphics g, PointF tip, PointF from)
        {
            double angle = Math.Atan2(tip.Y - from.Y, tip.X - from.X);
            float len = Size.Width, half = Size.Height / 2;
            PointF back = new PointF(tip.X - (float)(Math.Cos(angle) * len), tip.Y - (float)(Math.Sin(angle) * len));
            PointF left = new PointF(back.X + (float)(Math.Sin(angle) * half), back.Y - (float)(Math.Cos(angle) * half));
            PointF right = new PointF(back.X - (float)(Math.Sin(angle) * half), back.Y + (float)(Math.Cos(angle) * half));
            PointF[] arrow = { tip, left, right };
            using (Brush brush = FillStyle.CreateBrush())
                g.FillPolygon(brush, arrow);
            using (Pen pen = LineStyle.CreatePen())
                g.DrawPolygon(pen, arrow);
        }
    }

    /// <summary>One end of a link.</summary>
    public class EndPoint
    {
        private readonly Link link;
        private readonly bool head;

        internal EndPoint(Link link, bool head)
        {
            this.link = link;
            this.head = head;
        }

        public PointF Location
        {
            get
            {
                PointF[] pts = link.PathPoints;
                return pts.Length == 0 ? PointF.Empty : head ? pts[pts.Length - 1] : pts[0];
            }
        }
    }

    [Serializable]
    public class Link : Node
    {
        private List<PointF> points = new List<PointF>();

        public Link()
        {
            HeadDecorator = new Decorator();
        }

        public Link(PointF ptStart, PointF ptEnd) : this(new[] { ptStart, ptEnd })
        {
        }

        public Link(PointF[] pts) : this()
        {
            SetPoints(pts);
        }

        public Link(Link src) : base(src)
        {
            points = new List<PointF>(src.points);
            HeadDecorator = src.HeadDecorator;
            TailDecorator = src.TailDecorator;
        }

        protected Link(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            points = new List<PointF>((PointF[])info.GetValue("Points", typeof(PointF[])));
            HeadDecorator = (Decorator)info.GetValue("HeadDecorator", typeof(Decorator));
            TailDecorator = (Decorator)info.GetValue("TailDecorator", typeof(Decorator));
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Points", points.ToArray());
            info.AddValue("HeadDecorator", HeadDecorator);
            info.AddValue("TailDecorator", TailDecorator);
        }

        public override object Clone()
        {
            return new Link(this);
        }

        public Decorator HeadDecorator { get; set; }
        public Decorator TailDecorator { get; set; }

        public EndPoint HeadEndPoint
        {
            get { return new EndPoint(this, true); }
        }

        public EndPoint TailEndPoint
        {
            get { return new EndPoint(this, false); }
        }

        public PointF[] PathPoints
        {
            get { return points.ToArray(); }
        }

        public override RectangleF BoundingRectangle
        {
            get
            {
                if (points.Count == 0)
                    return RectangleF.Empty;
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                foreach (PointF p in points)
                {
                    minX = Math.Min(minX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxX = Math.Max(maxX, p.X);
                    maxY = Math.Max(maxY, p.Y);
                }
                return RectangleF.FromLTRB(minX, minY, maxX, maxY);
            }
        }

        public void SetPoints(PointF[] pts)
        {
            points = new List<PointF>(pts ?? new PointF[0]);
            OnVertexChanged(VertexChangeType.Move, -1, PointF.Empty);
        }

        public void InsertPoint(int index, PointF point)
        {
            points.Insert(index, point);
        }

        public void SetPoint(int index, PointF point)
        {
            points[index] = point;
        }

        /// <summary>Called after a point of the link is added, moved or removed.</summary>
        public virtual void OnVertexChanged(VertexChangeType changeType, int nVertexIdx, PointF ptLocation)
        {
        }

        internal override void MoveBy(float dx, float dy)
        {
            for (int i = 0; i < points.Count; i++)
                points[i] = new PointF(points[i].X + dx, points[i].Y + dy);
        }

        /// <summary>The line through the points.</summary>
        protected virtual GraphicsPath CreateLogicalGraphicsPath(PointF[] pts)
        {
            GraphicsPath path = new GraphicsPath();
            if (pts.Length > 1)
                path.AddLines(pts);
            return path;
        }

        protected override GraphicsPath CreateGraphicsPath()
        {
            return CreateLogicalGraphicsPath(points.ToArray());
        }

        internal override bool HasFill
        {
            get { return false; }
        }

        internal override void Draw(Graphics g)
        {
            if (!Visible || points.Count < 2)
                return;
            base.Draw(g);
            int n = points.Count;
            HeadDecorator?.Draw(g, points[n - 1], points[n - 2]);
            TailDecorator?.Draw(g, points[0], points[1]);
        }

        internal override bool HitTest(PointF point)
        {
            if (!Visible || points.Count < 2)
                return false;
            using (GraphicsPath path = CreateGraphicsPath())
            using (Pen pen = new Pen(Color.Black, Math.Max(6, LineStyle.LineWidth + 4)))
                return path.IsOutlineVisible(point, pen);
        }
    }

    /// <summary>A straight line between two points.</summary>
    [Serializable]
    public class LineConnector : Link
    {
        public LineConnector(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd)
        {
        }

        public LineConnector(PointF[] pts) : base(pts)
        {
        }

        public LineConnector(LineConnector src) : base(src)
        {
        }

        protected LineConnector(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new LineConnector(this);
        }
    }

    /// <summary>A line through several points.</summary>
    [Serializable]
    public class PolyLineConnector : Link
    {
        public PolyLineConnector(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd)
        {
        }

        public PolyLineConnector(PointF[] pts) : base(pts)
        {
        }

        public PolyLineConnector(PolyLineConnector src) : base(src)
        {
        }

        protected PolyLineConnector(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new PolyLineConnector(this);
        }
    }

    /// <summary>A line of horizontal and vertical runs between two points.</summary>
    [Serializable]
    public class OrthogonalConnector : Link
    {
        public OrthogonalConnector(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd)
        {
        }

        public OrthogonalConnector(OrthogonalConnector src) : base(src)
        {
        }

        protected OrthogonalConnector(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override object Clone()
        {
            return new OrthogonalConnector(this);
        }

        /// <summary>Turns each step between points into a horizontal run, then a vertical one.</summary>
        protected override GraphicsPath CreateLogicalGraphicsPath(PointF[] pts)
        {
            List<PointF> runs = new List<PointF>();
            for (int i = 0; i < pts.Length; i++)
            {
                if (i > 0 && pts[i].X != pts[i - 1].X && pts[i].Y != pts[i - 1].Y)
                    runs.Add(new PointF(pts[i].X, pts[i - 1].Y));
                runs.Add(pts[i]);
            }
            return base.CreateLogicalGraphicsPath(runs.ToArray());
        }
    }
}
