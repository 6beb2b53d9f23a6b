/*
 * Makes a diagram node that draws a table: a header label followed by GridCell labels, each
 * holding its own row index, column index and spans. The header is added first, so it sits at
 * index 0 of Labels, and every index-based loop here starts after it. Changing a cell's RowSpan or
 * ColSpan fires handlers that either remove the cells a growing cell now covers or split a
 * shrinking cell into single cells. Setting Rows runs ChangeRows, which adds or removes whole
 * rows. The resize methods move label offsets, and most layout changes end in ChangeBounds, which
 * rebuilds the node's connection ports. Grid-wide settings are pushed to every non-header label
 * and kept in fields that GetObjectData writes and the serialization constructor reads back under
 * the same keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeConverters;

namespace Valnoria.Lightridge.LRRUI.Controls
{
    [Serializable]
    public class DynamicGridcontainer : Node
    {
        #region Data Members

        /// <summary>
        /// Font size given to new cells by AddRows and applied to all cells by CellsFontSize; it is
        /// serialized.
        /// </summary>
        private int _gridCellFont = 12;
        /// <summary>
        /// Font family given to new cells by AddRows; when empty, the CellsFontFamily and
        /// CellsBackColor getters refresh from the first grid cell.
        /// </summary>
        private string _gridCellFontFamily = "Arial";
        private int _oldBoderWidth;
        private int _oldCols;
        private Color _oldColor;
        private bool _oldIsVisible;
        private int _oldRows;
        /// <summary>
        /// Current row count, always written together with _oldRows when Rows is set; AddRows
        /// lowers it and then raises it again one row band at a time.
        /// </summary>
        private int _rows = 2;
        private int _cols = 2;
        /// <summary>
        /// Column width last given to ResizeAllColumnsWidth, kept within ValidateDimension's lower
        /// bound of 1.
        /// </summary>
        private float _colWidth = 50;
        /// <summary>
        /// Row height last given to ResizeAllRowsHeight, also kept at 1 or more.
        /// </summary>
        private float _rowHeight = 20;
        /// <summary>
        /// Height of the header strip; new cells are placed below it by adding it to their OffsetY.
        /// </summary>
        private float _topLabelHeight = 20;
        private Color _gridlineColor = Color.DimGray;
        private int _gridBorderWidth;
        /// <summary>
        /// Font colour for all cells; Color.Empty means labels keep their own colour, both here and
        /// in AddRows.
        /// </summary>
        private Color _cellsForeColor;
        private Color _cellsBackColor;
        /// <summary>
        /// Cell chosen by the last click in cellCtrl_GridCellClick; ResizeColumn, ResizeRow and
        /// RemoveRow act on it.
        /// </summary>
        private GridCell _selectedCell;
        /// <summary>
        /// Parent model, cached by the click handler the first time the parent is exactly a Model.
        /// </summary>
        private Model _model;
        /// <summary>
        /// Holds the fill style exposed through FillStyle; each constructor builds a new one rather
        /// than copying it.
        /// </summary>
        private Syncfusion.Windows.Forms.Diagram.Rectangle outerRect;
        private GridHeaderCell headerCell;
        // A loaded grid gets its labels only once the whole drawing is read, so the header cell is
        // looked up on first use.
        private GridHeaderCell _headerCell
        {
            get { return headerCell ?? (headerCell = GetHeaderCell()); }
            set { headerCell = value; }
        }
        /// <summary>
        /// Raised by RemoveRows and RemoveRow with the removed cell as sender, only for cells whose
        /// IsBinded is true.
        /// </summary>
        public event EventHandler GridCellRemoved;
        private bool _showGridlines = true;

        #endregion

        #region Constructor(s)

        public DynamicGridcontainer()
        {
            // Every new instance gets a fresh GUID string rather than sharing one.
            ID = Guid.NewGuid().ToString();
            outerRect = new Syncfusion.Windows.Forms.Diagram.Rectangle(0, 0, 100, 40);
            outerRect.Name = "OuterRectangle";
            outerRect.FillStyle.Type = Syncfusion.Windows.Forms.Diagram.FillStyleType.Solid;
            outerRect.FillStyle.Color = Color.Orange;
            outerRect.ShadowStyle.Visible = true;

            // Dragging handles resizes the grid by default instead of moving it.
            EditStyle.DefaultHandleEditMode = Syncfusion.Windows.Forms.Diagram.HandleEditMode.Resize;
            // The header must exist before FontFamily is set below, because that property writes
            // straight to the header label.
            AddHeader();

            SetPropertyTable();

            this.FontFamily = "Arial";
        }

        /// <summary>
        /// Creates a deep copy of the DynamicGridContainer object
        /// </summary>
        /// <param name="src"></param>
        public DynamicGridcontainer(DynamicGridcontainer src)
            : base(src)
        {
            // The copy starts from base(src); the fields and styles below are then copied one by
            // one onto it.
            DynamicGridcontainer source = src;
            DynamicGridcontainer copy = this;
            // The outer rectangle is built new, not shared, so the two grids' fill styles stay
            // independent.
            copy.outerRect = new Syncfusion.Windows.Forms.Diagram.Rectangle(0, 0, 100, 40);
            copy.outerRect.Name = "OuterRectangle";
            copy.outerRect.ShadowStyle.Visible = true;

            copy.PT = null;
            copy._oldCols = source.Columns;
            copy._oldRows = source.Rows;
            // Counts go straight into the fields, not through Rows, whose setter would run
            // ChangeRows and add or remove cells.
            copy._cols = source.Columns;
            copy._rows = source.Rows;
            // These setters run ResizeAllRowsHeight and ResizeAllColumnsWidth, so every label in
            // the copy is repositioned; the column pass needs a header label to be present in
            // Labels.
            copy.RowHeight = source.RowHeight;
            copy.ColumnWidth = source.ColumnWidth;
            // Header properties reach the header through _headerCell, which in a copy is found by
            // searching the labels on first use.
            copy.FontFamily = source.FontFamily;
            copy.CellsFontFamily = source.CellsFontFamily;
            copy.FontSize = source.FontSize;
            copy.BorderColor = source.BorderColor;
            copy.BorderWidth = source.BorderWidth;
            copy.CellsBackColor = source.CellsBackColor;
            copy.CellsForeColor = source.CellsForeColor;
            copy.GridBorderColor = source.GridBorderColor;
            copy.GridBorderWidth = source.GridBorderWidth;
            copy.EditStyle.AllowRotate = source.EditStyle.AllowRotate;
            copy.EditStyle.AllowSelect = source.EditStyle.AllowSelect;
            copy.EditStyle.AllowVertexEdit = source.EditStyle.AllowVertexEdit;
            copy.EditStyle.DefaultHandleEditMode = source.EditStyle.DefaultHandleEditMode;
            copy.EditStyle.Enabled = source.EditStyle.Enabled;
            copy.FillStyle.ColorAlphaFactor = source.FillStyle.ColorAlphaFactor;
            copy.FillStyle.Color = source.FillStyle.Color;
            copy.FillStyle.GradientAngle = source.FillStyle.GradientAngle;
            copy.FillStyle.Texture = source.FillStyle.Texture;
            copy.FillStyle.TextureWrapMode = source.FillStyle.TextureWrapMode;
            copy.FillStyle.Type = source.FillStyle.Type;
            copy.LineStyle.DashCap = source.LineStyle.DashCap;
            copy.LineStyle.DashOffset = source.LineStyle.DashOffset;
            copy.LineStyle.DashStyle = source.LineStyle.DashStyle;
            copy.LineStyle.EndCap = source.LineStyle.EndCap;
            copy.LineStyle.LineColor = source.LineStyle.LineColor;
            copy.LineStyle.LineJoin = source.LineStyle.LineJoin;
            copy.LineStyle.LineWidth = source.LineStyle.LineWidth;
            copy.LineStyle.MiterLimit = source.LineStyle.MiterLimit;
            copy.TextStyle = source.TextStyle;
            copy.HorizontalAlignment = source.HorizontalAlignment;
            copy.VerticalAlignment = source.VerticalAlignment;
            copy.ShowGridLines = source.ShowGridLines;
            copy.Visible = source.Visible;
            SetPropertyTable();
        }

        /// <summary>
        /// Restores the DynamicGridContainer object from serialized data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected DynamicGridcontainer(System.Runtime.Serialization.SerializationInfo info,
                                       System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The keys must match those written in GetObjectData; a missing key throws here, and
            // the fields from that point on keep their declared defaults.
            try
            {
                _gridlineColor = (Color) info.GetValue("_gridlineColor", typeof (Color));
                _gridBorderWidth = info.GetInt32("_gridBorderWidth");
                _colWidth = info.GetInt32("_colWidth");
                _showGridlines = info.GetBoolean("_showGridlines");
                _cols = info.GetInt32("_cols");
                _rows = info.GetInt32("_rows");
                _topLabelHeight = info.GetSingle("_topLabelHeight");
                _gridCellFont = info.GetInt32("_gridCellFont");
                _gridCellFontFamily = info.GetString("_gridCellFontFamily");
                _cellsForeColor = (Color) info.GetValue("_cellsForeColor", typeof (Color));
                _cellsBackColor = (Color) info.GetValue("_cellsBackColor", typeof (Color));
            }
            catch (Exception ex)
            {
            }
            // The outer rectangle is not part of the stored data, so it is rebuilt with the same
            // settings the default constructor uses.
            outerRect = new Syncfusion.Windows.Forms.Diagram.Rectangle(0, 0, 100, 40);
            outerRect.Name = "OuterRectangle";
            outerRect.FillStyle.Type = Syncfusion.Windows.Forms.Diagram.FillStyleType.Solid;
            outerRect.FillStyle.Color = Color.Orange;
            outerRect.ShadowStyle.Visible = true;
        }

        /// <summary>
        /// Returns a deep copy built by the copy constructor, so the grid settings travel with the
        /// cloned node.
        /// </summary>
        public override object Clone()
        {
            return new DynamicGridcontainer(this);
        }
        #endregion

        #region Public Methods

        #region *** Private Methods ***

        /// <summary>
        /// Compares the new ColSpan with the last accepted one: a larger span tries a merge,
        /// anything else tries a split; on failure the span is reset, and on success OldColumnSpan
        /// is updated so the next change is measured from it.
        /// </summary>
        private void grdCell_ColumnSpanChanged(object sender, System.EventArgs e)
        {
            try
            {
                GridCell changedCell = sender as GridCell;
                if (changedCell.OldColumnSpan < changedCell.ColSpan)
                {
                    if (!MergeHorizontal(changedCell))
                    {
                        changedCell.ResetColSpan();
                    }
                    else
                    {
                        changedCell.OldColumnSpan = changedCell.ColSpan;
                    }
                }

                else
                {
                    // UnMergeVertical also handles columns: with the row span unchanged it skips
                    // its row branch and splits by OldColumnSpan.
                    if (!UnMergeVertical(changedCell))
                    {
                        changedCell.ResetColSpan();
                    }
                    else
                    {
                        changedCell.OldColumnSpan = changedCell.ColSpan;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Grows a cell to the right by deleting the cells it now covers, but only after checking
        /// that no covered cell sticks out of the new rectangle. Returns true only when at least
        /// one cell was removed.
        /// </summary>
        private bool MergeHorizontal(GridCell grdCell)
        {
            int cols = this.Columns;
            float centerHChange = 0;
            float widthChange = 0;

            // For example, a cell at column 2 asking for span 2 in a 3-column grid gives 2 + 2 > 3
            // and is refused.
            if (grdCell.ColumnIndex + grdCell.ColSpan > cols)//Cannot span outside the grid
                return false;

            // Loops run from the end down to index 1, leaving out the header at index 0, and
            // walking backwards keeps the indexes valid while labels are removed.
            for (int i = this.Labels.Count; i > 0; i--)
            {
                if (i != 1)
                {
                    GridCell currCell = this.Labels[i - 1] as GridCell;

                    // Refuses when a cell starting in a newly covered column begins above this
                    // cell's top row yet reaches into it, or when it starts inside this cell's
                    // rows but runs past its bottom row.
                    if (currCell.ColumnIndex > grdCell.ColumnIndex && currCell.ColumnIndex <= grdCell.ColumnIndex + grdCell.ColSpan - 1 &&
                        (currCell).RowIndex < grdCell.RowIndex && (currCell).RowIndex + (currCell).RowSpan > grdCell.RowIndex
                          && currCell != grdCell)
                    {
                        return false;
                    }
                    else if (currCell.ColumnIndex > grdCell.ColumnIndex && currCell.ColumnIndex <= grdCell.ColumnIndex + grdCell.ColSpan - 1
                        && currCell.RowIndex >= grdCell.RowIndex
                        && currCell.RowIndex < grdCell.RowIndex + grdCell.RowSpan
                        && currCell != grdCell && currCell.RowIndex + currCell.RowSpan > grdCell.RowIndex + grdCell.RowSpan)

                    {
                        return false;
                    }

                }
            }
            // Second pass, reached only if no conflict was found: removes every cell whose start
            // lies in the newly covered columns and within this cell's rows.
            for (int i = this.Labels.Count; i > 0; i--)
            {
                if (i != 1)
                {
                    GridCell currCell = this.Labels[i - 1] as GridCell;

                    if (currCell.ColumnIndex > grdCell.ColumnIndex && currCell.ColumnIndex <= grdCell.ColumnIndex + grdCell.ColSpan - 1
                        && currCell.RowIndex >= grdCell.RowIndex
                        && currCell.RowIndex < grdCell.RowIndex + grdCell.RowSpan
                        && currCell != grdCell)
                    {
                        // The removed cell's width is scaled by its share of the merged rows; any
                        // positive total means something was merged.
                        widthChange += currCell.Size.Width / grdCell.RowSpan * currCell.RowSpan;
                        centerHChange += (currCell.Size.Width / grdCell.RowSpan * currCell.RowSpan) / 2;
                        this.Labels.Remove(currCell);
                    }
                }
            }
            if (widthChange > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Vertical counterpart of MergeHorizontal: grows the cell downward by removing cells in
        /// the newly covered rows, once no covered cell sticks out to the left or right. Returns
        /// true only when a cell was removed.
        /// </summary>
        private bool MergeVertical(GridCell grdCell)
        {
            int rows = this.Rows;
            float centerVChange = 0;
            float heightChange = 0;

            // For example, a cell at row 3 with span 2 in a 4-row grid gives 3 + 2 > 4 and is
            // refused.
            if (grdCell.RowIndex + grdCell.RowSpan > rows)
                return false;

            for (int i = this.Labels.Count; i > 0; i--)
            {
                if (i != 1)
                {
                    GridCell currCell = this.Labels[i - 1] as GridCell;

                    // A cell that starts left of this column but spans into it would be cut in two
                    // by the merge.
                    if (currCell.RowIndex > grdCell.RowIndex && currCell.RowIndex <= grdCell.RowIndex + grdCell.RowSpan - 1
                                     &&
                                     currCell.ColumnIndex < grdCell.ColumnIndex &&
                                     currCell.ColumnIndex + currCell.ColSpan > grdCell.ColumnIndex && currCell != grdCell)
                    {
                        return false;
                    }
                    // A cell that starts inside this cell's columns but reaches past its right
                    // edge would also be cut.
                    if (currCell.RowIndex > grdCell.RowIndex && currCell.RowIndex <= grdCell.RowIndex + grdCell.RowSpan - 1
                        && currCell.ColumnIndex >= grdCell.ColumnIndex
                        && currCell.ColumnIndex < grdCell.ColumnIndex + grdCell.ColSpan && currCell != grdCell &&
                        currCell.ColumnIndex + currCell.ColSpan > grdCell.ColumnIndex + grdCell.ColSpan)
                    {
                        return false;
                    }
                }
            }
            // Removal pass, walking backwards so removals do not shift the labels still to be
            // visited.
            for (int i = this.Labels.Count; i > 0; i--)
            {
                if (i != 1)
                {
                    GridCell currCell = this.Labels[i - 1] as GridCell;

                    if (currCell.RowIndex > grdCell.RowIndex && currCell.RowIndex <= grdCell.RowIndex + grdCell.RowSpan - 1
                        && currCell.ColumnIndex >= grdCell.ColumnIndex
                        && currCell.ColumnIndex < grdCell.ColumnIndex + grdCell.ColSpan && currCell != grdCell)
                    {
                        heightChange += currCell.Size.Height / grdCell.ColSpan * currCell.ColSpan;
                        centerVChange += (currCell.Size.Height / grdCell.ColSpan * currCell.ColSpan) / 2;
                        this.Labels.Remove(currCell);
                    }
                }
            }
            if (heightChange > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Splits a merged cell back into single cells, handling a row span change first and then a
        /// column span change. It only allows a split down to a span of 1; any other shrink returns
        /// false. It also returns true when neither span has changed.
        /// </summary>
        private bool UnMergeVertical(GridCell grdCell)
        {
            // OldRowSpan is the last accepted span, so a difference means this call was triggered
            // by a row span change.
            if (grdCell.RowSpan != grdCell.OldRowSpan)
            {
                if (grdCell.RowSpan != 1)
                {
                    return false;
                }
                // Positions come from the indexes times fixed steps of 20 per row and 50 per
                // column, plus _topLabelHeight.
                float gridY = grdCell.RowIndex * 20;
                // For example, a cell at row 1, column 0, 60 high, with OldRowSpan 3, gives three
                // cells 20 high at rows 1, 2 and 3, with OffsetY 50, 70 and 90 and OffsetX half
                // the width.
                for (int i = 0; i < grdCell.OldRowSpan; i++)
                {
                    float w = grdCell.Size.Width;
                    float h = grdCell.Size.Height / grdCell.OldRowSpan;
                    float x = grdCell.ColumnIndex * 50;
                    int newRowSpan = 0;
                    GridCell newC = new GridCell();
                    this.Labels.Add(newC);
                    newC.Position = Syncfusion.Windows.Forms.Diagram.Position.MiddleCenter;
                    newC.OffsetX = x + w / 2;
                    newC.OffsetY = gridY + h / 2 + _topLabelHeight;
                    newC.ReadOnly = false;
                    newC.RowIndex = grdCell.RowIndex + i;
                    newC.ColumnIndex = grdCell.ColumnIndex;
                    newC.OldRowSpan = grdCell.RowSpan;
                    newC.OldColumnSpan = grdCell.ColSpan;
                    newC.RowSpan = grdCell.RowSpan;
                    newC.ColSpan = grdCell.ColSpan;
                    // New cells are wired to the same handlers so that they can be merged or split
                    // again later.
                    newC.ColumnSpanChanged += grdCell_ColumnSpanChanged;
                    newC.RowSpanChanged += grdCell_RowSpanChanged;
                    gridY += h;
                    newRowSpan++;
                    _gridlineColor = Color.DimGray;
                    _gridBorderWidth = 1;
                    _gridCellFont = 12;
                }
                // The merged cell is removed only after its replacements have been added.
                this.Labels.Remove(grdCell);
            }
            // Column split: OldColumnSpan cells, each with an equal share of the width, placed
            // side by side from the cell's column.
            if (grdCell.OldColumnSpan != grdCell.ColSpan)
            {
                if (grdCell.ColSpan != 1)
                {
                    return false;
                }
                float gridX = grdCell.ColumnIndex * 50;

                for (int i = 0; i < grdCell.OldColumnSpan; i++)
                {
                    float w = grdCell.Size.Width / grdCell.OldColumnSpan;
                    float h = grdCell.Size.Height;
                    float y = grdCell.RowIndex * 20;
                    int newColSpan = 0;
                    GridCell newC = new GridCell();
                    this.Labels.Add(newC);
                    newC.Position = Syncfusion.Windows.Forms.Diagram.Position.MiddleCenter;
                    newC.OffsetX = gridX + w / 2;
                    newC.OffsetY = y + h / 2 + _topLabelHeight;
                    newC.ReadOnly = false;
                    newC.RowIndex = grdCell.RowIndex;
                    newC.ColumnIndex = grdCell.ColumnIndex + i;
                    newC.RowSpan = grdCell.RowSpan;
                    newC.ColSpan = grdCell.ColSpan;
                    newC.OldRowSpan = grdCell.RowSpan;
                    newC.OldColumnSpan = grdCell.ColSpan;
                    newC.ColumnSpanChanged += grdCell_ColumnSpanChanged;
                    newC.RowSpanChanged += grdCell_RowSpanChanged;
                    gridX += w;
                    newColSpan++;
                    _gridlineColor = Color.DimGray;
                    _gridBorderWidth = 1;
                    _gridCellFont = 12;
                }
                this.Labels.Remove(grdCell);

            }
            // Reached when no refusal happened, including when there was nothing to split.
            return true;
        }

        /// <summary>
        /// Same rule as the column handler: a larger RowSpan tries MergeVertical, anything else
        /// tries UnMergeVertical; a failure resets the span and a success records it in OldRowSpan.
        /// </summary>
        private void grdCell_RowSpanChanged(object sender, System.EventArgs e)
        {
            GridCell changedCell = sender as GridCell;
            if (changedCell.OldRowSpan < changedCell.RowSpan)
            {
                if (!MergeVertical(changedCell))
                {
                    changedCell.ResetRowSpan();
                }
                else
                {
                    changedCell.OldRowSpan = changedCell.RowSpan;
                }
            }

            else
            {
                if (!UnMergeVertical(changedCell))
                {
                    changedCell.ResetRowSpan();
                }
                else
                {
                    changedCell.OldRowSpan = changedCell.RowSpan;
                }
            }
        }

        /// <summary>
        /// Writes the grid fields under their own names; the serialization constructor reads back
        /// exactly these keys.
        /// </summary>
        protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                              System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_gridlineColor", _gridlineColor);
            info.AddValue("_gridBorderWidth", _gridBorderWidth);
            info.AddValue("_colWidth", _colWidth);
            info.AddValue("_showGridlines", _showGridlines);
            info.AddValue("_cols", _cols);
            info.AddValue("_rows", _rows);
            info.AddValue("_topLabelHeight", _topLabelHeight);
            info.AddValue("_gridCellFont", _gridCellFont);
            info.AddValue("_gridCellFontFamily", _gridCellFontFamily);
            info.AddValue("_cellsForeColor", _cellsForeColor);
            info.AddValue("_cellsBackColor", _cellsBackColor);
        }
        /// <summary>
        /// Rebuilds the ports as invisible connection points around the grid edge: one per column
        /// line along the top and bottom, and one at the left and right ends of each inner row
        /// line.
        /// </summary>
        private void ChangeBounds()
        {
            int i;
            // All existing ports are removed first, from the end, so ports from an earlier size do
            // not remain.
            for (i = this.Ports.Count; i > 0; i--)
                this.Ports.Remove(this.Ports[i - 1]);
            PointF p;
            PointF[] pts;
            Matrix mat;
            Syncfusion.Windows.Forms.Diagram.ConnectionPoint p1;
            Syncfusion.Windows.Forms.Diagram.ConnectionPoint p2;

            float upperX = X;
            float upperY = Y;
            int rows = this.Rows;
            int cols = this.Columns;
            float gridCellHeight = 0;
            float cellY = 0;
            float cellHeight = 0;
            float cellX = 0;
            // Body rows share the height left after the header. For example, with height 60,
            // header 20 and 2 rows, each row is 20.
            gridCellHeight = (this.Size.Height - this.HeaderCell.Size.Height) / rows;
            cellHeight = this.HeaderCell.Size.Height;
            // Passes 0 and rows + 1 are the top and bottom lines. With 2 rows, 2 columns and a 100
            // by 60 node, the ports sit at Y offsets 0, 20, 40 and 60 from PinPoint.Y: three
            // points on the first and last lines and two on each middle line, ten in all.
            for (int rowCnt = 0; rowCnt < rows + 2; rowCnt++)
            {
                if (rowCnt == 0)
                {
                    cellY = 0;
                    cellHeight = 0;
                }
                else
                {
                    cellHeight = this.HeaderCell.Size.Height;
                }
                cellX = 0;
                for (int colCnt = 0; colCnt < cols + 1; colCnt++)
                {
                    // Top and bottom lines get a point at every column boundary, cols + 1 in all.
                    if (rowCnt == 0 || rowCnt == rows + 1)
                    {
                        p = new PointF(upperX + cellX, this.PinPoint.Y + cellY + cellHeight);
                        PointF[] pointList = new PointF[] { p };
                        pts = pointList;

                        mat = new Matrix();
                        mat.Invert();
                        mat.TransformPoints(pts);

                        p1 = new Syncfusion.Windows.Forms.Diagram.ConnectionPoint();
                        p1.VisualType = Syncfusion.Windows.Forms.Diagram.PortVisualType.None;

                        p1.OffsetX = pts[0].X;
                        p1.OffsetY = pts[0].Y;
                        this.Ports.Add(p1);
                    }
                    else
                    {
                        // Inner lines only get the two outer points, at the left and right edges.
                        if (colCnt == 0 || colCnt == cols)
                        {
                            p = new PointF(upperX + cellX, this.PinPoint.Y + cellY + cellHeight);
                            PointF[] pointList = new PointF[] { p };
                            pts = pointList;
                            mat = new Matrix();
                            mat.Invert();
                            mat.TransformPoints(pts);
                            p2 = new Syncfusion.Windows.Forms.Diagram.ConnectionPoint();
                            p2.VisualType = Syncfusion.Windows.Forms.Diagram.PortVisualType.None;
                            p2.OffsetX = pts[0].X;
                            p2.OffsetY = pts[0].Y;
                            this.Ports.Add(p2);

                        }
                    }
                    // Column boundaries are evenly spaced over the node width, whatever the real
                    // cell widths are.
                    cellX = cellX + this.Size.Width / cols;
                }
                // cellY only starts growing after the top line, so the first inner line sits
                // exactly one header height down.
                if (rowCnt != 0)
                {
                    cellY = cellY + gridCellHeight;
                }
            }
        }

        /// <summary>
        /// Builds the grey, bold, centred header label; it is added before any cell, so index 0
        /// belongs to it.
        /// </summary>
        private void AddHeader()
        {
            GridHeaderCell topHeader = new GridHeaderCell();
            this.Labels.Add(topHeader);
            topHeader.Position = Syncfusion.Windows.Forms.Diagram.Position.MiddleCenter;
            // The header is centred vertically within the _topLabelHeight strip.
            topHeader.OffsetY = _topLabelHeight / 2;
            topHeader.BackgroundStyle.Color = Color.LightGray;
            topHeader.Text = "Header";
            topHeader.FontStyle.Bold = true;
            topHeader.FontStyle.PointSize = 10;
            topHeader.HorizontalAlignment = StringAlignment.Center;
            topHeader.VerticalAlignment = StringAlignment.Center;
            // Storing it here saves the later search that GetHeaderCell would otherwise make.
            _headerCell = topHeader;
        }
      
        /// <summary>
        /// Visits only the public instance properties declared on this class. Properties marked
        /// Browsable(false) and the three named ones are skipped, and each remaining property's
        /// category falls back to "*Miscellaneous*" when it has no CategoryAttribute.
        /// </summary>
        private void SetPropertyTable()
        {
            if (this.PT == null)
            {
                try
                {
                    PropertyInfo[] properties =
                        this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    foreach (PropertyInfo property in properties)
                    {
                        BrowsableAttribute[] browsableAttributes = (BrowsableAttribute[])property.GetCustomAttributes(typeof(BrowsableAttribute), false);
                        if (browsableAttributes.Length > 0)
                        {
                            if (browsableAttributes[0].Browsable == false)
                            {
                                continue;
                            }
                        }
                        string propName = property.Name;
                        if (propName == "MasterPlantItem" || propName == "PlantItem" || propName == "Link")
                            continue;

                        string category = "*Miscellaneous*";
                        object[] categoryAttrib = property.GetCustomAttributes(typeof(CategoryAttribute), true);
                        if (categoryAttrib.Length > 0)
                            category = ((CategoryAttribute)categoryAttrib[0]).Category;

                        string converterName = "";
                        object[] converterAttrib = property.GetCustomAttributes(typeof(TypeConverterAttribute), false);
                        if (converterAttrib.Length > 0)
                            converterName = ((TypeConverterAttribute)converterAttrib[0]).ConverterTypeName;
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Function to add/remove rows to the dynamic grid
        /// </summary>
        /// <param name="rows">variable to contain the number of rows to be added or removed</param>
        private void ChangeRows(int rows)
        {
            // The current row count is taken from the last label, on the basis that it lies in the
            // bottom row. For example, with the last cell at row index 3, there are 4 rows.
            GridCell cell = this.Labels[this.Labels.Count - 1] as GridCell;
            int currentRows = cell.RowIndex + 1;
            int addRows = (rows - currentRows);
            // Fewer rows than now removes the extra rows; otherwise AddRows runs, and it adds
            // nothing when the count is unchanged.
            if (addRows < 0)
            {
                this.RemoveRows(rows);
            }
            else
            {
                this.AddRows(rows);
            }
            ChangeBounds();
        }
        /// <summary>
        /// Adds row bands below the old bottom row until the new count is reached. Each band has
        /// one cell per column and copies the row span of the old bottom-right cell.
        /// </summary>
        private void AddRows(int rows)
        {
            // The bottom-right cell before the change sets both where new rows start and the row
            // span each band takes.
            GridCell cell = this.GetGridCellForRowColIndex(_oldRows - 1, _cols - 1);
            int rCnt = _oldRows;
            // For example, going from 2 to 4 rows: Rows has already set _rows to 4, it drops to 2
            // here, and each single-span band adds 1 until it is back at 4.
            int addRows = (rows - rCnt);
            float height = 20;
            float gridX = 0;
            _rows -= addRows;
            float h = 0;
            // The first band starts below the old bottom cell: with a 20 header and the old bottom
            // cell at row 1, span 1, gridY = 20 + 2 * 20 = 60, so the new cells' OffsetY is 70 and
            // then 90.
            float gridY = _topLabelHeight + (cell.RowIndex + cell.RowSpan) * height;
            int newRowSpan = 0;
            for (; newRowSpan < addRows; )
            {
                GridCell c = cell;
                gridX = 0;
                float yPlus = height * cell.RowSpan;
                // Horizontal placement follows the cells covering the old last row, so a merged
                // cell above gives each column under it an equal share of its width.
                for (int j = 0; j < this.Columns; j++)
                {
                    c = GetGridCellForRowColIndex(rCnt - 1, j);

                    GridCell newC = new GridCell();
                    this.Labels.Add(newC);
                    newC.Position = Syncfusion.Windows.Forms.Diagram.Position.MiddleCenter;
                    // The centre is half of that column's share past the running left edge gridX.
                    newC.OffsetX = gridX + c.Size.Width / c.ColSpan / 2;
                    newC.OffsetY = gridY + height * cell.RowSpan / 2;
                    newC.ReadOnly = true;
                    // Row indexes continue directly after the old bottom cell's last row.
                    newC.RowIndex = newRowSpan + cell.RowIndex + cell.RowSpan;
                    newC.ColumnIndex = j;
                    newC.FontFamily = _gridCellFontFamily;
                    newC.BackgroundStyle.Color = _cellsBackColor;
                    newC.FontSize = _gridCellFont;
                    // An empty fore colour leaves the new label's default colour as it is.
                    if (!_cellsForeColor.IsEmpty)
                        newC.FontStyle.Color = _cellsForeColor;
                    newC.RowSpan = cell.RowSpan;
                    newC.ColSpan = 1;
                    newC.OldRowSpan = cell.RowSpan;
                    newC.OldColumnSpan = 1;
                    gridX += (c.Size.Width) / (c.ColSpan);
                    newC.ColumnSpanChanged += grdCell_ColumnSpanChanged;
                    newC.RowSpanChanged += grdCell_RowSpanChanged;
                }
                gridY += yPlus;
                // The band size is added to the loop counter and to _rows, so spans larger than 1
                // take fewer passes.
                newRowSpan += cell.RowSpan;
                _rows += cell.RowSpan;
            }
            GetHeaderCell();
            ChangeBounds();
        }

        /// <summary>
        /// Drops the rows from index rows up to the current bottom, walking each row from the last
        /// column to the first and raising GridCellRemoved for bound cells.
        /// </summary>
        private void RemoveRows(int rows)
        {
            LabelCollection tmpLabels = this.Labels;
            GridCell cell = tmpLabels[tmpLabels.Count - 1] as GridCell;


            // For example, with the last cell at row 3, span 1, rowCnt is 4; asking for 2 rows
            // gives cellCnt 2, so rows 2 and 3 are removed.
            int rowCnt = cell.RowIndex + cell.RowSpan;
            int cellCnt = (rowCnt - rows);
            // Because i counts down, the row rowCnt - i goes upward from the first row being
            // dropped.
            for (int i = cellCnt; i > 0; i--)
            {
                for (int j = this.Columns; j > 0; j--)
                {
                    GridCell c = GetGridCellForRowColIndex(rowCnt - i, j - 1);
                    if (c != null)
                    {
                        // A cell spanning several rows is first cut down to span 1. The lookup
                        // then runs again, because the label covering this position may be a
                        // different object afterwards.
                        if (c.RowSpan > 1)
                        {
                            c.RowSpan = 1;
                            c = GetGridCellForRowColIndex(rowCnt - i, j - 1);
                        }
                        c.ColumnSpanChanged -= grdCell_ColumnSpanChanged;
                        c.RowSpanChanged -= grdCell_RowSpanChanged;
                        // Handlers are detached first so the removed cell no longer calls back
                        // into this grid.
                        if (GridCellRemoved != null)
                        {
                            if (c.IsBinded)
                                GridCellRemoved(c, new EventArgs());
                        }
                        tmpLabels.Remove(c);
                    }
                }
            }

            cell = tmpLabels[tmpLabels.Count - 1] as GridCell;

            ChangeBounds();
        }

        /// <summary>
        /// Removes the selected cell's row, moves every lower cell up by the selected cell's
        /// height, and lowers each of their row indexes by one. Returns false when nothing is
        /// selected, when _rows is 0, or when a merged cell blocks the removal.
        /// </summary>
        public bool RemoveRow()
        {
            bool removed = false;
            if (SelectedCell != null)
            {
                if (_rows > 0)
                {
                    int selectedRow = SelectedCell.RowIndex;
                    float shiftUpYBy = SelectedCell.Size.Height;
                    LabelCollection tmpLabels = this.Labels;
                    // Refuses when any cell spanning several rows starts or ends on the selected
                    // row; this early return also skips ChangeBounds.
                    for (int i = tmpLabels.Count - 1; i > 0; i--)
                    {
                        GridCell currCell = tmpLabels[i] as GridCell;
                        if ((currCell.RowIndex + currCell.RowSpan - 1 == selectedRow || (currCell.RowIndex == selectedRow && currCell.RowSpan > 1)) && currCell.RowSpan > 1)
                        {
                            return false;
                        }
                    }
                    // Walks backwards down to index 1, so the header is never touched and removals
                    // do not shift the labels still to be visited.
                    for (int i = tmpLabels.Count - 1; i > 0; i--)
                    {
                        GridCell currCell = tmpLabels[i] as GridCell;
                        if (currCell.RowIndex == selectedRow)
                        {
                            currCell.ColumnSpanChanged -= grdCell_ColumnSpanChanged;
                            currCell.RowSpanChanged -= grdCell_RowSpanChanged;
                            if (GridCellRemoved != null)
                            {
                                if (currCell.IsBinded)
                                    GridCellRemoved(currCell, new EventArgs());
                            }
                            tmpLabels.Remove(currCell);

                        }
                        // A removed cell fails this test, since its row index equals the selected
                        // row, so only lower cells move.
                        if (currCell.RowIndex > selectedRow)
                        {
                            currCell.OffsetY = currCell.OffsetY - shiftUpYBy;
                            currCell.RowIndex = currCell.RowIndex - 1;
                        }
                    }


                    this._rows--;
                    removed = true;
                } 
            }
            ChangeBounds();
            return removed;

        }
        /// <summary>
        /// Allows row and column counts from 1 to 30 inclusive; the setters ignore anything else
        /// without error.
        /// </summary>
        private bool ValidateRowColumns(int count)
        {
            if (count < 1 || count > 30)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Raises any dimension below 1 to 1; for example 0.5 becomes 1, while 1 and larger pass
        /// through unchanged.
        /// </summary>
        private float ValidateDimension(float dimension)
        {
            if (dimension < 1)
            {
                return 1;
            }
            else
            {
                return dimension;
            }
        }

        /// <summary>
        /// Returns the first label whose exact type is GridHeaderCell, or null when there is none;
        /// subclasses do not match.
        /// </summary>
        private GridHeaderCell GetHeaderCell()
        {
            GridHeaderCell headerCell = null;
            LabelCollection tmpLabels = this.Labels;
            foreach (Label lbl in tmpLabels)
            {
                if (lbl.GetType() == typeof(GridHeaderCell))
                {
                    headerCell = lbl as GridHeaderCell;
                    break;
                }
            }

            return headerCell;
        }

        /// <summary>
        /// Returns the first GridCell whose spanned rectangle contains the given row and column, or
        /// null.
        /// </summary>
        private GridCell GetGridCellForRowColIndex(int rowIndex, int colIndex)
        {
            GridCell requiredCell = null;
            LabelCollection tmpLabels = this.Labels;
            foreach (Label lbl in tmpLabels)
            {
                if (lbl is GridCell)
                {
                    GridCell cell = lbl as GridCell;
                    // For example, a cell at row 1, column 0 with RowSpan 2 and ColSpan 3 covers
                    // rows 1 to 2 and columns 0 to 2, so it is returned for (2, 2).
                    if (cell.RowIndex <= rowIndex
                        && cell.RowIndex + (cell).RowSpan - 1 >= rowIndex
                        && cell.ColumnIndex <= colIndex
                        && cell.ColumnIndex + cell.ColSpan - 1 >= colIndex)
                    {
                        requiredCell = cell;
                        break;
                    }
                }
            }
            return requiredCell;
        }

        /// <summary>
        /// Function to resize the column of the selected cell
        /// </summary>
        /// <param name="newColumnWidth"> New column width for the cells</param>
        public void ResizeColumn(float newColumnWidth)
        {
            // Needs SelectedCell set. Nothing happens if the width is already the requested one.
            if (SelectedCell.Size.Width == newColumnWidth)
                return;
            // Every cell starting in the selected column must have the same ColSpan; if any
            // differ, the method returns without moving anything.
            int colSpan = -1;
            LabelCollection tmpLabels = this.Labels;
            foreach (Label lbl in tmpLabels)
            {
                if (lbl.GetType() != typeof(GridHeaderCell))
                {
                    GridCell currCell = lbl as GridCell;
                    if (SelectedCell.ColumnIndex == currCell.ColumnIndex)
                    {
                        if (colSpan == -1)
                        {
                            colSpan = currCell.ColSpan;
                        }
                        if (colSpan != currCell.ColSpan)
                        {
                            return;
                        }
                    }
                }
            }
            // xdiff is set when the header is met and then used for the cells, so the header has
            // to come before the cells in Labels, as AddHeader ensures.
            float xdiff = -1;
            float oldColWidth = 0;

            oldColWidth = SelectedCell.Size.Width;
            if (SelectedCell != null)
            {
                foreach (Label lbl in tmpLabels)
                {
                    // The header moves by half the change so it stays centred over the widened
                    // grid.
                    if (lbl.GetType() == typeof(GridHeaderCell))
                    {
                        xdiff = (newColumnWidth - oldColWidth) / 2;
                        lbl.OffsetX = lbl.OffsetX + xdiff;
                    }
                    else
                    {
                        GridCell cell = lbl as GridCell;
                        if (SelectedCell.ColumnIndex == cell.ColumnIndex)
                        {
                            lbl.OffsetX = lbl.OffsetX + xdiff;
                        }
                        else if (SelectedCell.ColumnIndex <= cell.ColumnIndex && SelectedCell.ColumnIndex < cell.ColumnIndex)
                        {
                            // Cells in columns to the right move by the full change, while cells
                            // in the selected column move by half so their centres stay in the
                            // middle. For example, going from 50 to 70 moves those by 10 and the
                            // ones to the right by 20.
                            lbl.OffsetX = lbl.OffsetX + xdiff * 2;
                        }
                    }
                }
            }
            ChangeBounds();
        }

        /// <summary>
        /// Same shifting as the other overload but for a given cell and without the early checks.
        /// Each offset is scaled by the moved label's own ColSpan.
        /// </summary>
        public void ResizeColumn(GridCell selectedCell, float newColumnWidth)
        {
            float xdiff = -1;
            float oldColWidth = 0;

            oldColWidth = selectedCell.Size.Width;
            if (selectedCell != null)
            {
                LabelCollection tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    if (lbl.GetType() == typeof(GridHeaderCell))
                    {
                        xdiff = (newColumnWidth - oldColWidth) / 2;
                        lbl.OffsetX = lbl.OffsetX + xdiff;
                    }
                    else
                    {
                        GridCell cell = lbl as GridCell;
                        if (selectedCell.ColumnIndex == cell.ColumnIndex)
                        {
                            // For example, going from 50 to 70 gives xdiff 10: a cell spanning 2
                            // columns in the same column moves 20, and one further right moves 40.
                            lbl.OffsetX = lbl.OffsetX + xdiff * cell.ColSpan;
                        }
                        else if (selectedCell.ColumnIndex <= cell.ColumnIndex && selectedCell.ColumnIndex < cell.ColumnIndex)
                        {
                            lbl.OffsetX = lbl.OffsetX + xdiff * (cell.ColSpan * 2);
                        }
                        
                    }
                }
            }
            ChangeBounds();
        }

        

        /// <summary>
        /// Function to resize the row of the selected cell
        /// </summary>
        /// <param name="newRowHeight"> New row height for the cells</param>
        public void ResizeRow(float newRowHeight)
        {
            // Needs SelectedCell set. It returns early when the height is unchanged or when cells
            // starting on the selected row have different RowSpans.
            if (SelectedCell.Size.Height == newRowHeight)
                return;
            int rowSpan = -1;
            LabelCollection tmpLabels = this.Labels;
            foreach (Label lbl in tmpLabels)
            {
                if (lbl.GetType() != typeof(GridHeaderCell))
                {
                    GridCell currCell = lbl as GridCell;
                    if (SelectedCell.RowIndex == currCell.RowIndex)
                    {
                        if (rowSpan == -1)
                        {
                            rowSpan = currCell.RowSpan;
                        }
                        if (rowSpan != currCell.RowSpan)
                        {
                            return;
                        }
                    }
                }
            }
            float ydiff = -1;
            float oldRowHeight = 0;

            oldRowHeight = SelectedCell.Size.Height;
            if (SelectedCell != null)
            {
                tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    // Unlike ResizeColumn, the header is not moved here; meeting it only sets
                    // ydiff, so it has to come before the cells.
                    if (lbl.GetType() == typeof(GridHeaderCell))
                    {
                        ydiff = (newRowHeight - oldRowHeight) / 2;
                    }
                    else
                    {
                        GridCell cell = lbl as GridCell;
                        if (SelectedCell.RowIndex == cell.RowIndex)
                        {
                            // For example, going from 20 to 30 gives ydiff 5: cells on the
                            // selected row move 5 and rows below move 10.
                            lbl.OffsetY = lbl.OffsetY + ydiff;
                        }
                        else if (SelectedCell.RowIndex <= cell.RowIndex && SelectedCell.RowIndex < cell.RowIndex)
                        {
                            lbl.OffsetY = lbl.OffsetY + ydiff * 2;
                        }
                    }
                }
            }
            ChangeBounds();
        }

        /// <summary>
        /// Given-cell version of ResizeRow. ydiff is worked out again for every label, so it does
        /// not depend on where the header sits.
        /// </summary>
        public void ResizeRow(GridCell selectedCell, float newRowHeight)
        {
            if (newRowHeight == selectedCell.Size.Height)
                return;
            float ydiff = -1;
            float oldRowHeight = 0;

            oldRowHeight = selectedCell.Size.Height;
            if (selectedCell != null)
            {
                LabelCollection tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    if (lbl.GetType() == typeof(GridHeaderCell))
                    {
                        ydiff = (newRowHeight - oldRowHeight) / 2;
                    }
                    else
                    {
                        ydiff = (newRowHeight - oldRowHeight) / 2;
                        GridCell cell = lbl as GridCell;
                        if (selectedCell.RowIndex == cell.RowIndex)
                        {
                            lbl.OffsetY = lbl.OffsetY + ydiff;
                        }
                        else if (selectedCell.RowIndex <= cell.RowIndex && selectedCell.RowIndex < cell.RowIndex)
                        {
                            lbl.OffsetY = lbl.OffsetY + ydiff * 2;
                        }
                    }
                }
            }
            ChangeBounds();
        }

        /// <summary>
        /// Function to Resize the width of all the columns simultaneously
        /// </summary>
        /// <param name="newColumnWidth">The new width of all the columns</param>
        public void ResizeAllColumnsWidth(float newColumnWidth)
        {
            GridHeaderCell headerCell = null;
            float totalWidth = 0;
            LabelCollection tmpLabels = this.Labels;

            foreach (Label lbl in tmpLabels)
            {
                if (lbl.GetType() == typeof(GridHeaderCell))
                {
                    headerCell = lbl as GridHeaderCell;
                }
                else if (lbl is GridCell)
                {
                    GridCell cell = lbl as GridCell;
                    int colSpan = cell.ColSpan;
                    // Centres each cell at (ColumnIndex + ColSpan / 2) * width. For example, width
                    // 60 at column 1 with span 2 gives 120.
                    lbl.OffsetX = (float)((cell.ColumnIndex + 0.5 * (cell.ColSpan)) * newColumnWidth);
                    // The width of the top row's labels, summed as they are now, sets the header's
                    // centre.
                    if (cell.RowIndex == 0)
                    {
                        totalWidth += lbl.Size.Width;
                    }
                }
            }
            // Needs a header label among the labels; headerCell is still null if none was found.
            headerCell.OffsetX = totalWidth / 2;
            ChangeBounds();
        }

        /// <summary>
        /// Function to Resize the height of all the rows simultaneously
        /// </summary>
        /// <param name="newRowHeight">The new height of all the rows</param>
        public void ResizeAllRowsHeight(float newRowHeight)
        {
            GridHeaderCell headerCell = null;
            float totalHeight = 0;
            LabelCollection tmpLabels = this.Labels;
            foreach (Label lbl in tmpLabels)
            {
                if (lbl.GetType() == typeof(GridHeaderCell))
                {
                    headerCell = lbl as GridHeaderCell;
                }
                else if (lbl is GridCell)
                {
                    GridCell cell = lbl as GridCell;
                    int rowSpan = cell.RowSpan;
                    // Centres each cell below the header at header height + (RowIndex + RowSpan /
                    // 2) * height. For example, header 20, height 25, row 2 and span 1 give 82.5.
                    // The header must come before the cells in Labels, because its height is read
                    // here.
                    lbl.OffsetY = headerCell.Size.Height + (float)((cell.RowIndex + 0.5 * (cell.RowSpan)) * newRowHeight);
                    if (cell.ColumnIndex == 0)
                    {
                        totalHeight += lbl.Size.Height;
                    }
                }
            }
            ChangeBounds();
        }
        #endregion


        #endregion

        #region Public Properties(s)

        /// <summary>
        /// X and Y are the two parts of PinPoint; setting one replaces PinPoint and keeps the other
        /// part.
        /// </summary>
        [Browsable(true)]
        public float X
        {
            get { return PinPoint.X; }
            set { PinPoint = new PointF(value, this.PinPoint.Y); }
        }
        [Browsable(true)]
        public float Y
        {
            get { return PinPoint.Y; }
            set { PinPoint = new PointF(this.PinPoint.X, value); }
        }
        [Browsable(false)]
        public PropertyTable PT
        {
            get
            {
                PT = new PropertyTable();
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// === Property - Rows ==
        /// Contians the number of rows the grid. 
        /// </summary>
        [Browsable(true)]
        public int Rows
        {
            get { return _rows; }
            set
            {
                // Counts outside 1 to 30 are ignored. A valid count saves the old value, stores
                // the new one and then runs ChangeRows, which builds or removes the cells.
                if (ValidateRowColumns(value))
                {
                    _oldRows = _rows;
                    _rows = value;
                    ChangeRows(value);
                }
            }
        }
        /// <summary>
        /// === Property - Columns ==
        /// Contains the number of columns in the grid
        /// </summary>
        [Browsable(true)]
        public int Columns
        {
            get { return _cols; }
            set
            {
                // Only the stored counts change here, with the previous count kept in _oldCols.
                if (ValidateRowColumns(value))
                {
                    _oldCols = _cols;
                    _cols = value;
                }
            }
        }
        [Browsable(false)]
        public float ColumnWidth
        {
            get
            {
                return _colWidth;
            }
            set
            {
                // The value is raised to at least 1, and then every cell is repositioned to the
                // new width.
                _colWidth = ValidateDimension(value);
                ResizeAllColumnsWidth(_colWidth);
            }
        }
        [Browsable(false)]
        public float RowHeight
        {
            get
            {
                return _rowHeight;
            }
            set
            {
                // The value is raised to at least 1, and then every cell is repositioned to the
                // new height.
                _rowHeight = ValidateDimension(value);
                ResizeAllRowsHeight(_rowHeight);
            }
        }
        [Browsable(false)]
        public GridCell SelectedCell
        {
            get
            {
                return _selectedCell;
            }
            set
            {
                _selectedCell = value;
            }
        }
        [Browsable(false)]
        public new string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
            }
        }
        [ReadOnly(false)]
        [Browsable(false)]
        public string ID
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        [ReadOnly(false)]
        [TypeConverter(typeof (LinkTypeConverter))]
        [Browsable(false)]
        public GraphicalLink Link
        {
            get
            {
                return new GraphicalLink();
            }
            set
            {
                this.Labels["Link"].Text = Link.Name;
            }
        }
        /// <summary>
        /// ==== Property - FillStyle
        /// This property allows to set the fill style of the parent node of the dynamic grid
        /// </summary>
        [Browsable(true), Category("Header Information")]
        public FillStyle FillStyle
        {
            // This is the outer rectangle's fill style, not the node's own; the copy constructor
            // copies its settings field by field.
            get { return this.outerRect.FillStyle; }
        }
        /// <summary>
        /// === Property - BorderColor ==
        /// Contains the line color of the header cell
        /// </summary>
        public Color BorderColor
        {
            // This property and those that follow, down to HorizontalAlignment, read and write the
            // header label, which is found on first use after loading.
            get
            {
                return this._headerCell.LineStyle.LineColor;
            }
            set
            {
                this._headerCell.LineStyle.LineColor = value;
            }
        }

        [Browsable(true), Category("Header Information"), ReadOnly(false)]
        public bool ShowHeader
        {
            get { return _headerCell.Visible; }
            set
            {
                _headerCell.Visible = value;

            }
        }
        [Category("Header Information"), Browsable(true)]
        public float BorderWidth
        {
            get { return _headerCell.LineStyle.LineWidth; }
            set { _headerCell.LineStyle.LineWidth = value; }
        }
        /// <summary>
        /// Text shown in the header cell
        /// </summary>
        [Category("Header Information"), Browsable(true)]
        public string Text
        {
            get { return _headerCell.Text; }
            set { _headerCell.Text = value; }
        }

        [Browsable(true), Category("Header Information")]
        public float FontSize
        {
            get { return _headerCell.FontStyle.Size;}
            set { _headerCell.FontStyle.Size = value; }
        }
        [Browsable(true), Category("Header Information")]
        public System.Drawing.FontStyle TextStyle
        {
            get { return _headerCell.FontStyle.Style; }
            set { _headerCell.FontStyle.Style = value; }
        }

        [Category("Header Information"), Browsable(true), ReadOnly(false), TypeConverter(typeof (FontTypeConverter))]
        public string FontFamily
        {
            get { return _headerCell.FontStyle.Family; }
            set { _headerCell.FontStyle.Family = value; }
        }
        [Browsable(true), Category("Header Information")]
        public StringAlignment VerticalAlignment
        {
            get { return _headerCell.VerticalAlignment; }
            set { _headerCell.VerticalAlignment = value; }
        }
        [Browsable(true), Category("Header Information")]
        public StringAlignment HorizontalAlignment
        {
            get { return _headerCell.HorizontalAlignment; }
            set { _headerCell.HorizontalAlignment = value; }
        }
        /// <summary>
        /// === Property - ShowGridLines ==
        /// Displays the gridlines
        /// </summary>
        [Browsable(true), Category("Grid Information")]
        public bool ShowGridLines
        {
            get
            {
                return _showGridlines;
            }
            set
            {
                // Only stores the flag; nothing on this class reads it except the getter and
                // serialization.
                _showGridlines = value;
                _oldIsVisible = value;
            }
        }
        /// <summary>
        /// === Property - GridBorderColor ==
        /// Contains the color of the gridline.The defult value of the gridlinecolor s dimGray
        /// </summary>
        [Browsable(true), Category("Grid Information")]
        public Color GridBorderColor
        {
            get
            {
                return _gridlineColor;
            }
            set
            {
                _gridlineColor = value;
            }
        }
        /// <summary>
        /// === Property - GridBorderWidth ==
        /// Contains the width of the gridlines
        /// </summary>
        [Browsable(true), Category("Grid Information"), ReadOnly(false)]
        public int GridBorderWidth
        {
            get
            {
                return _gridBorderWidth;
            }
            set
            {
                _gridBorderWidth = value;
            }
        }
        /// <summary>
        /// === Property - CellsFontSize ==
        /// This controls the font size of all the cells in the grid
        /// </summary>
        [Category("Grid Information"), Browsable(true), ReadOnly(false)]
        public int CellsFontSize
        {
            get
            {
                return _gridCellFont;
            }
            set
            {
                // Every non-header label is treated as a GridCell, so other label types in the
                // collection would fail the cast here.
                LabelCollection tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    if (lbl.GetType() != typeof(GridHeaderCell))
                    {
                        GridCell cell = lbl as GridCell;
                        cell.FontStyle.Size = value;
                    }
                }
                _gridCellFont = value;
            }
        }
        /// <summary>
        /// === Property - CellsForeColor ==
        /// This controls the font color of all the cells in the grid
        /// </summary>
        [ReadOnly(false)]
        [Category("Grid Information"), Browsable(true)]
        public Color CellsForeColor
        {
            get
            {
                return _cellsForeColor;
            }
            set
            {
                // Color.Empty is stored but not pushed to the labels, so cells keep their current
                // colour.
                if (!value.IsEmpty)
                {
                    LabelCollection tmpLabels = this.Labels;
                    foreach (Label lbl in tmpLabels)
                    {
                        if (lbl.GetType() != typeof(GridHeaderCell))
                        {
                            lbl.FontStyle.Color = value;
                        }
                    }
                }
                _cellsForeColor = value;
            }
        }
        /// <summary>
        /// === Property - CellsBackColor ==
        /// This controls the background color of all the cells
        /// </summary>
        [Category("Grid Information"), ReadOnly(false), Browsable(true)]
        public Color CellsBackColor
        {
            get
            {
                LabelCollection tmpLabels = this.Labels;
                // When the stored font family is empty, the colour is refreshed from the label at
                // index 1, the first one after the header.
                if (_gridCellFontFamily == String.Empty && tmpLabels[1] != null)
                {
                    _cellsBackColor = tmpLabels[1].BackgroundStyle.Color;
                }
                return _cellsBackColor;
            }
            set
            {
                LabelCollection tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    if (lbl.GetType() != typeof(GridHeaderCell))
                    {
                        lbl.BackgroundStyle.Color = value;
                    }
                }
                _cellsBackColor = value;
            }
        }
        /// <summary>
        /// === Property - CellsFontFamily ==
        /// This controls the font family of all the cells in the grid
        /// </summary>
        [Category("Grid Information"), TypeConverter(typeof (FontTypeConverter)), Browsable(true), ReadOnly(false)]
        public string CellsFontFamily
        {
            get
            {
                LabelCollection tmpLabels = this.Labels;
                // Same refresh as CellsBackColor: an empty family is filled in from the label at
                // index 1.
                if (_gridCellFontFamily == String.Empty && tmpLabels[1] != null)
                {
                    _gridCellFontFamily = tmpLabels[1].FontStyle.Family;
                }
                return _gridCellFontFamily;
            }
            set
            {
                LabelCollection tmpLabels = this.Labels;
                foreach (Label lbl in tmpLabels)
                {
                    if (lbl.GetType() != typeof(GridHeaderCell))
                    {
                        lbl.FontStyle.Family = value;
                    }
                }
                _gridCellFontFamily = value;
            }
        }

        /// <summary>
        /// Lets ChangeBounds reach the header, and with it the header height that sets where the
        /// grid's inner port lines are placed.
        /// </summary>
        internal GridHeaderCell HeaderCell
        {
            get
            {
                return this._headerCell;
            } 
        }
        #endregion

        #region ** Property - AllowRotate**
        /// <summary>
        /// It specifies whether the grid can be rotated or not.
        /// </summary>
        [ReadOnly(false), Browsable(true), Category("Grid Information")]
        public bool AllowRotate
        {
            get
            {
                return EditStyle.AllowRotate;
            }
            set
            {
                this.EditStyle.AllowRotate = value;
            }
        }
        #endregion

        #region event handler
        /// <summary>
        /// Makes the clicked GridCell the selection; a sender of any other type clears it.
        /// </summary>
        public void cellCtrl_GridCellClick(object sender, NodeMouseEventArgs evtArgs)
        {
            // Clicking the cell that is already selected changes nothing.
            if (SelectedCell != null && sender == SelectedCell)
                return;
            if (sender.GetType() == typeof(GridCell))
            {
                SelectedCell = sender as GridCell;
            }
            else
            {
                SelectedCell = null;
            }

            // The parent is cached only once, and only when its type is exactly Model.
            if (_model == null && this.Parent != null && this.Parent.GetType() == typeof(Model))
            {
                _model = this.Parent as Model;
            }
        }

        #endregion
    };

}
