/*
 * Defines serializable connector types for diagram links, each a thin layer over a Syncfusion
 * connector base. OrthogonalLink, SimpleLink and VerticalLink expose their head and tail
 * decorators as LineCap property-grid entries. When the line's LineColor changes, those three
 * types repaint both decorators in that colour. VerticalLink also reshapes its path on every
 * vertex change so that point 1 sits at the head's X and the tail's Y. Each type clones through
 * its copy constructor and leaves serialization wholly to its base.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;

using Syncfusion.Windows.Forms.Diagram;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Lightridge.LRRUI.Controls.Tools;
namespace Valnoria.Lightridge.LRRUI.Controls.Tools
{
    /// <summary>
    /// NOTE:  This class must be serializable to allow links to be saved with the drawing.
    /// </summary>
    [Serializable]
    public class OrthogonalLink : OrthogonalConnector
    {
        private OrthogonalLine _line;

        public OrthogonalLink(PointF ptStart, PointF ptEnd) : base(ptStart, ptEnd)
        {
        }

        /// <summary>
        /// Only the first and last points are passed on; interior points are dropped. An empty
        /// array throws on pts[0], and a one-point array gives a link that starts and ends at the
        /// same place.
        /// </summary>
        public OrthogonalLink(PointF[] pts)
            : base(pts[0], pts[(pts.Length - 1)])
        {
        }

        public OrthogonalLink(OrthogonalLink src)
            : base(src)
        {
        }

        /// <summary>
        /// deserialization constructor.  Used when doing file/softwre open
        /// </summary>
        protected OrthogonalLink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Builds the clone through the copy constructor, so the result keeps the OrthogonalLink
        /// type rather than the base connector type.
        /// </summary>
        public override object Clone()
        {
            return new OrthogonalLink(this);
        }

        protected override GraphicsPath CreateLogicalGraphicsPath(PointF[] pts)
        {
            return base.CreateLogicalGraphicsPath(pts);
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Head decorator size in whole units; it reads 0 x 0 when there is no head decorator.
        /// ToSize truncates, so a 10.7 x 6.2 decorator reads as 10 x 6. Setting the value needs a
        /// head decorator to be present.
        /// </summary>
        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        public Size EndCapSize
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { HeadDecorator.Size = value; }
        }

        /// <summary>
        /// Same as EndCapSize, but for the tail decorator.
        /// </summary>
        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        [DefaultValue(typeof(Size), null)]
        public Size StartCapSize
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { TailDecorator.Size = value; }
        }

        /// <summary>
        /// Returns the tail decorator's own FillStyle object, so edits made through it change the
        /// decorator directly. Null when there is no tail decorator.
        /// </summary>
        [Category("LineCap")]
        public FillStyle StartCapFillStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.FillStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public FillStyle EndCapFillStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.FillStyle;
                else
                    return null;
            }
        }

        /// <summary>
        /// Head decorator's own LineStyle object, or null when there is no head decorator.
        /// </summary>
        [Category("LineCap")]
        public LineStyle EndCapLineStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.LineStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public LineStyle StartCapLineStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.LineStyle;
                else
                    return null;
            }
        }

        /// <summary>
        /// After the base handles the change, any property named LineColor, whatever its container,
        /// copies the connector's line colour into both decorators' line and fill colours so the
        /// caps match the line. A missing decorator is skipped.
        /// </summary>
        public override void OnPropertyChanged(string strPropertyContainerName, string strPropertyName)
        {
            base.OnPropertyChanged(strPropertyContainerName, strPropertyName);
            if (strPropertyName == "LineColor")
            {

                if (HeadDecorator != null)
                {
                    HeadDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    HeadDecorator.FillStyle.Color = LineStyle.LineColor;
                }
                if (TailDecorator != null)
                {
                    TailDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    TailDecorator.FillStyle.Color = LineStyle.LineColor;
                }
            }
        }
    }

    /// <summary>
    /// Line connector built from a point array; it has no LineCap properties and no colour syncing.
    /// </summary>
    [Serializable]
    public class RightAngleLink : LineConnector
    {
        private Polyline _line;
        private PointF ptStartPoint;
        private PointF ptEndPoint;
        /// <summary>
        /// Starts true. Only the point-array constructor sets it false, so copies and deserialized
        /// links keep true.
        /// </summary>
        private bool _isDrawn = true;

        public RightAngleLink(PointF[] pts)
            : base(pts)
        {

            base.SetPoints(pts);
            _isDrawn = false;

        }

        public RightAngleLink(RightAngleLink src)
            : base(src)
        {
        }

        /// <summary>
        /// deserialization constructor.  Used when doing file/softwre open
        /// </summary>
        protected RightAngleLink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new RightAngleLink(this);
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

    }

    /// <summary>
    /// Straight line connector with the same LineCap properties and LineColor syncing as
    /// OrthogonalLink.
    /// </summary>
    [Serializable]
    public class SimpleLink : LineConnector
    {
        public SimpleLink(PointF ptStart, PointF ptEnd)
            : base(ptStart, ptEnd) { }
        public SimpleLink(PointF[] pts)
            : base(pts) { }
        public SimpleLink(SimpleLink src)
            : base(src)
        {
        }

        /// <summary>
        /// deserialization constructor.  Used when doing file/softwre open
        /// </summary>
        protected SimpleLink(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new SimpleLink(this);
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Adds nothing to the base vertex handling; unlike VerticalLink, the path is not reshaped
        /// here.
        /// </summary>
        public override void OnVertexChanged(VertexChangeType changeType, int nVertexIdx, PointF ptLocation)
        {
            base.OnVertexChanged(changeType, nVertexIdx, ptLocation);
        }

        /// <summary>
        /// Same cap accessors as OrthogonalLink: 0 x 0 or null when a decorator is absent, and
        /// setting a size needs that decorator.
        /// </summary>
        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        public Size EndCapSize
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { HeadDecorator.Size = value; }
        }

        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        [DefaultValue(typeof(Size), null)]
        public Size StartCapSize
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { TailDecorator.Size = value; }
        }

        [Category("LineCap")]
        public FillStyle StartCapFillStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.FillStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public FillStyle EndCapFillStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.FillStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public LineStyle EndCapLineStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.LineStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public LineStyle StartCapLineStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.LineStyle;
                else
                    return null;
            }
        }

        /// <summary>
        /// Same LineColor syncing into both decorators as OrthogonalLink.
        /// </summary>
        public override void OnPropertyChanged(string strPropertyContainerName, string strPropertyName)
        {
            base.OnPropertyChanged(strPropertyContainerName, strPropertyName);
            if (strPropertyName == "LineColor")
            {

                if (HeadDecorator != null)
                {
                    HeadDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    HeadDecorator.FillStyle.Color = LineStyle.LineColor;
                }
                if (TailDecorator != null)
                {
                    TailDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    TailDecorator.FillStyle.Color = LineStyle.LineColor;
                }
            }
        }
    }
    /// <summary>
    /// Polyline connector whose path is reshaped on every vertex change so that its first interior
    /// point lies at the head's X and the tail's Y.
    /// </summary>
    [Serializable]
	public class VerticalLink : PolyLineConnector
	{
		private PolyLineConnector _line;
		/// <summary>
		/// Working copies of the tail and head locations, refreshed at the start of each
		/// OnVertexChanged.
		/// </summary>
		private PointF ptStartPoint;
		private PointF ptEndPoint;

		public VerticalLink(PointF[] pts) : base(pts)
		{
			
		}

		public VerticalLink(VerticalLink src):base(src)
		{
		}

		/// <summary>
		/// deserialization constructor.  Used when doing file/softwre open
		/// </summary>
		protected VerticalLink(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Same cap accessors as the other link types, returning 0 x 0 or null when a decorator is
        /// absent.
        /// </summary>
        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        public Size EndCapSize
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { HeadDecorator.Size = value; }
        }

        [Category("LineCap")]
        [TypeConverter(typeof(System.Drawing.SizeConverter))]
        [DefaultValue(typeof(Size), null)]
        public Size StartCapSize
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.Size.ToSize();
                else
                    return new Size(0, 0);
            }
            set { TailDecorator.Size = value; }
        }

        [Category("LineCap")]
        public FillStyle StartCapFillStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.FillStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public FillStyle EndCapFillStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.FillStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public LineStyle EndCapLineStyle
        {
            get
            {
                if (HeadDecorator != null)
                    return HeadDecorator.LineStyle;
                else
                    return null;
            }
        }

        [Category("LineCap")]
        public LineStyle StartCapLineStyle
        {
            get
            {
                if (TailDecorator != null)
                    return TailDecorator.LineStyle;
                else
                    return null;
            }
        }
		public override object Clone()
		{
			return new VerticalLink(this);
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Runs on every vertex change, whatever the changeType or index, and reshapes the path
		/// before the base handler sees the change.
		/// </summary>
		public override void OnVertexChanged(VertexChangeType changeType, int nVertexIdx, PointF ptLocation)
		{
			// The tail end is treated as the start and the head end as the end.
			ptStartPoint = this.TailEndPoint.Location;
			ptEndPoint = this.HeadEndPoint.Location;

			// When both ends share an X value and there is no bend, the line is already vertical,
			// and the path is left as it is.
			if (ptEndPoint.X != ptStartPoint.X || this.PathPoints.Length >= 3 )
			{
				// Always placed at (end X, start Y), giving a horizontal run from the tail and
				// then a vertical run to the head. For example, tail (10,50) and head (80,20) give
				// waypoint (80,50).
				PointF ptWaypoint;
				
				// If we only have two points in the path then we need to insert another point
				if( this.PathPoints.Length < 3 )
				{
					// A two-point path gains a third point at index 1, so later changes take the
					// else branch.
					ptWaypoint = new PointF( ptEndPoint.X, ptStartPoint.Y );
					// Add a point at index 1
					this.InsertPoint( 1, ptWaypoint );
				}
				else
				{
					// With three or more points only index 1 moves; any later interior points stay
					// where they are. If the ends now share an X, the waypoint lands on the tail:
					// tail (10,50) and head (10,20) give (10,50).
					ptWaypoint = new PointF( ptEndPoint.X, ptStartPoint.Y );
					// Change the location of the intermediate point at index 1
					this.SetPoint( 1, ptWaypoint );
				}
			}

			// Called last, so the base processes the path after index 1 has been placed.
			base.OnVertexChanged( changeType, nVertexIdx, ptLocation );
		}

		protected override GraphicsPath CreateLogicalGraphicsPath(PointF[] pts)
		{
			return base.CreateLogicalGraphicsPath( pts );
		}

        /// <summary>
        /// Same LineColor syncing into both decorators as the other link types.
        /// </summary>
        public override void OnPropertyChanged(string strPropertyContainerName, string strPropertyName)
        {
            base.OnPropertyChanged(strPropertyContainerName, strPropertyName);
            if (strPropertyName == "LineColor")
            {

                if (HeadDecorator != null)
                {
                    HeadDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    HeadDecorator.FillStyle.Color = LineStyle.LineColor;
                }
                if (TailDecorator != null)
                {
                    TailDecorator.LineStyle.LineColor = LineStyle.LineColor;
                    TailDecorator.FillStyle.Color = LineStyle.LineColor;
                }
            }
        }
    }
}
