// Stand-in for Syncfusion's grid family (Syncfusion.Drawing): brushes that the grids and charts paint with.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
    public enum BrushStyle { Solid, Pattern, Gradient }

    public enum GradientStyle { None, Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, BackwardDiagonalCenter, PathEllipse, PathRectangle }

    public enum PatternStyle { None, Solid, Percent05, Percent10, Percent50, Horizontal, Vertical, Cross, DiagonalCross, ForwardDiagonal, BackwardDiagonal }

    /// <summary>How a cell or series background is filled: one colour, a pattern of two, or a gradient.</summary>
    public class BrushInfo
    {
        Color[] colors;

        public BrushInfo() : this(Color.Empty) { }
        public BrushInfo(Color color) { Style = BrushStyle.Solid; colors = new[] { color }; }
        public BrushInfo(PatternStyle pattern, Color foreColor, Color backColor)
        {
            Style = pattern == PatternStyle.None || pattern == PatternStyle.Solid ? BrushStyle.Solid : BrushStyle.Pattern;
            PatternStyle = pattern;
            colors = new[] { backColor, foreColor };
        }
        public BrushInfo(GradientStyle gradient, Color start, Color end) : this(gradient, new[] { start, end }) { }
        public BrushInfo(GradientStyle gradient, Color[] colors)
        {
            Style = gradient == GradientStyle.None ? BrushStyle.Solid : BrushStyle.Gradient;
            GradientStyle = gradient;
            this.colors = colors == null || colors.Length == 0 ? new[] { Color.Empty } : (Color[])colors.Clone();
        }
        /// <summary>A copy of <paramref name="brush"/> made translucent by <paramref name="alpha"/> (0-255).</summary>
        public BrushInfo(int alpha, BrushInfo brush)
        {
            Style = brush.Style; GradientStyle = brush.GradientStyle; PatternStyle = brush.PatternStyle;
            colors = Array.ConvertAll(brush.colors, c => Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), c));
        }

        public BrushStyle Style { get; }
        public GradientStyle GradientStyle { get; }
        public PatternStyle PatternStyle { get; }
        /// <summary>The first colour: the back colour of a solid or patterned brush, the start of a gradient.</summary>
        public Color BackColor => colors[0];
        public Color ForeColor => colors.Length > 1 ? colors[1] : colors[0];
        public Color[] GradientColors => (Color[])colors.Clone();
        public bool IsEmpty => colors[0].IsEmpty;

        public Brush CreateBrush(Rectangle bounds)
        {
            // Only the linear styles are drawn as gradients, from the first colour to the last,
            // with any middle colours skipped; a pattern paints as its back colour alone and a
            // path gradient as a vertical one, where Syncfusion paints the hatch pattern and the
            // path.
            if (Style == BrushStyle.Gradient && colors.Length > 1 && bounds.Width > 0 && bounds.Height > 0)
            {
                var mode = GradientStyle == GradientStyle.Horizontal ? LinearGradientMode.Horizontal
                    : GradientStyle == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal
                    : GradientStyle == GradientStyle.BackwardDiagonal || GradientStyle == GradientStyle.BackwardDiagonalCenter ? LinearGradientMode.BackwardDiagonal
                    : LinearGradientMode.Vertical;
                return new LinearGradientBrush(bounds, colors[0], colors[colors.Length - 1], mode);
            }
            return new SolidBrush(BackColor);
        }

        public override bool Equals(object obj)
        {
            var b = obj as BrushInfo;
            if (b == null || b.Style != Style || b.GradientStyle != GradientStyle || b.PatternStyle != PatternStyle || b.colors.Length != colors.Length) return false;
            for (int i = 0; i < colors.Length; i++) if (b.colors[i] != colors[i]) return false;
            return true;
        }
        public override int GetHashCode() => colors[0].GetHashCode() ^ (int)Style;
        public override string ToString() => Style + " " + BackColor.Name;
    }
}
