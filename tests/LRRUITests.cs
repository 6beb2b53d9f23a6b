/*
 * Tests for the LRRUI drawing controls, driving them as the UI does. Property rows are read and
 * written through TypeDescriptor, as a PropertyGrid reads its SelectedObject, and labels make a
 * BinaryFormatter round trip. Non-public handlers (ProcessCmdKey, OnMouseDown/OnMouseUp,
 * ShowGridMenuItems) and private menu fields are reached by reflection. Each test builds its own
 * objects; GridRow is the only shared helper.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Lightridge.LRRUI.Controls.Tools;
using Xunit;
using PropertyTable = Valnoria.Lightridge.LRRUI.PropertyTable;

namespace Valnoria.Tests
{
    public class LRRUITests
    {
        /// <summary>
        /// The indexer returns null when the table exposes no row of that name, so GetValue or
        /// SetValue on the result would then throw a NullReferenceException.
        /// </summary>
        private static PropertyDescriptor GridRow(PropertyTable pt, string name)
        {
            // As the property grid reads the table it is given as SelectedObject.
            return TypeDescriptor.GetProperties(pt)[name];
        }

        [Fact]
        public void PropertyGridShowsAndEditsALinkThroughItsPropertyTable()
        {
            SimpleLink link = new SimpleLink(new PointF(0, 0), new PointF(40, 0));
            PropertyTable pt = new PropertyTable();
            // The last argument is the object the row reads and writes; binding it to the link
            // makes the row show the link's own value rather than the null default given before
            // it.
            pt.Properties.Add(new PropertySpec("EndCapSize", typeof(Size), "LineCap", "Arrow head size", null, "", "", link));

            // Before any write, the row reports the link's current cap size, 8 by 8.
            Assert.Equal(new Size(8, 8), GridRow(pt, "EndCapSize").GetValue(pt));

            GridRow(pt, "EndCapSize").SetValue(pt, new Size(12, 6));

            // The grid writes an integer Size, and the decorator holds a float SizeF: (12, 6)
            // arrives as (12f, 6f).
            Assert.Equal(new SizeF(12, 6), link.HeadDecorator.Size);
            // Reading back converts the other way, so the row shows the same Size the grid wrote.
            Assert.Equal(new Size(12, 6), GridRow(pt, "EndCapSize").GetValue(pt));
        }

        [Fact]
        public void PropertyTableDropsARowTheSymbolNoLongerHas()
        {
            SimpleLink link = new SimpleLink(new PointF(0, 0), new PointF(40, 0));
            PropertyTable pt = new PropertyTable();
            pt.Properties.Add(new PropertySpec("EndCapSize", typeof(Size), "LineCap", "", null, "", "", link));
            // The link has nothing named Removed, unlike EndCapSize, which it does have.
            pt.Properties.Add(new PropertySpec("Removed", typeof(string), "General", "", "old", "", "", link));

            // Only the side effect matters here: a single read is enough for the table to drop the
            // row, and the value read is discarded.
            GridRow(pt, "Removed").GetValue(pt);

            Assert.False(pt.Properties.Contains("Removed"));
            Assert.True(pt.Properties.Contains("EndCapSize"));
        }

        [Fact]
        public void RowBoundToAPlainStringKeepsWhatTheGridWrote()
        {
            PropertyTable pt = new PropertyTable();
            // Bound to a plain string rather than an object that has a Caption, the row has
            // nothing to delegate to.
            pt.Properties.Add(new PropertySpec("Caption", typeof(string), "General", "", "first", "", "", "caption"));

            Assert.Equal("first", GridRow(pt, "Caption").GetValue(pt));
            GridRow(pt, "Caption").SetValue(pt, "second");

            Assert.Equal("second", GridRow(pt, "Caption").GetValue(pt));
            // The table's indexer returns the value the grid wrote, so the row keeps that value
            // itself.
            Assert.Equal("second", pt["Caption"]);
        }

        [Fact]
        public void GridCellsPropertyGridEditsTheCellAndACopysEditsTheCopy()
        {
            GridCell cell = new GridCell();
            Valnoria.LightRidge.BusinessObjects.SiteItem pump = new Valnoria.LightRidge.BusinessObjects.SiteItem();
            // A cell's PT rows write through to the cell itself, as Assert.Same shows for the
            // plant item.
            GridRow(cell.PT, "PlantItem").SetValue(cell.PT, pump);
            Assert.Same(pump, cell.PlantItem);
            GridRow(cell.PT, "Text").SetValue(cell.PT, "42");
            Assert.Equal("42", cell.Text);

            // The clone has its own PT: the edit at 76 changes only the copy, and the original
            // keeps "42".
            GridCell copy = (GridCell)cell.Clone();
            GridRow(copy.PT, "Text").SetValue(copy.PT, "7");
            Assert.Equal("7", copy.Text);
            Assert.Equal("42", cell.Text);
        }

        [Fact]
        public void SourceSinksPropertyGridKeepsThePlantItemAndLinkPicked()
        {
            SourceSink node = new SourceSink();
            Valnoria.LightRidge.BusinessObjects.SiteItem pump = new Valnoria.LightRidge.BusinessObjects.SiteItem();
            GridRow(node.PT, "PlantItem").SetValue(node.PT, pump);
            Assert.Same(pump, node.PlantItem);
            Valnoria.LightRidge.BusinessObjects.GraphicalLink link = new Valnoria.LightRidge.BusinessObjects.GraphicalLink();
            GridRow(node.PT, "Link").SetValue(node.PT, link);
            Assert.Same(link, node.Link);
            // ID is checked only for being set after the rows were edited, not for any particular
            // value.
            Assert.NotNull(node.ID);
        }

        [Fact]
        public void VerticalLinkBendsAtTheHeadsXOnTheTailsY()
        {
            // From tail (0,0) to head (50,80), the bend takes the head's x and the tail's y,
            // giving (50,0).
            VerticalLink link = new VerticalLink(new[] { new PointF(0, 0), new PointF(50, 80) });
            Assert.Equal(new[] { new PointF(0, 0), new PointF(50, 0), new PointF(50, 80) }, link.PathPoints);

            // Moving the head moves the bend that is there rather than adding another.
            link.SetPoints(new[] { new PointF(0, 0), new PointF(50, 0), new PointF(90, 40) });
            // Given the old bend and the new head (90,40), the bend is recomputed to (90,0) and
            // there are still three points.
            Assert.Equal(new[] { new PointF(0, 0), new PointF(90, 0), new PointF(90, 40) }, link.PathPoints);

            // Ends one above the other need no bend.
            VerticalLink straight = new VerticalLink(new[] { new PointF(10, 0), new PointF(10, 60) });
            // Both ends have x = 10, so the path stays at its two end points.
            Assert.Equal(2, straight.PathPoints.Length);
        }

        [Fact]
        public void LinkCapsTakeTheLineColour()
        {
            SimpleLink link = new SimpleLink(new PointF(0, 0), new PointF(40, 0));
            // Only the line's colour is set, yet both the end cap's outline and its fill follow
            // it.
            link.LineStyle.LineColor = Color.Red;

            Assert.Equal(Color.Red, link.EndCapLineStyle.LineColor);
            Assert.Equal(Color.Red, link.EndCapFillStyle.Color);
        }

        [Fact]
        public void LabelSavedWithTheDrawingKeepsItsRoleAndAClonedLabelStartsUnbound()
        {
            BELLATORLabel label = new BELLATORLabel();
            label.IsCompare2 = true;
            label.IsUOM = true;
            label.ID = "label-1";
            label.ParentID = "parent-1";
            label.LabelColorCode = ErrorCode.TRUSTED | ErrorCode.GOOD;

            // BinaryFormatter round-trips the label just as a drawing saved to a stream would be.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, label);
            // The stream is rewound so Deserialize reads from the start, not from the end
            // Serialize left it at.
            stream.Position = 0;
            BELLATORLabel loaded = (BELLATORLabel)formatter.Deserialize(stream);

            Assert.Equal("label-1", loaded.ID);
            Assert.True(loaded.IsCompare2);
            Assert.True(loaded.IsUOM);
            Assert.Equal("parent-1", loaded.ParentID);
            Assert.Equal(ErrorCode.TRUSTED | ErrorCode.GOOD, loaded.LabelColorCode);

            // Unlike deserialization, Clone clears the binding flags and ParentID and gives the
            // copy a new Name.
            BELLATORLabel copy = (BELLATORLabel)label.Clone();
            Assert.False(copy.IsCompare2);
            Assert.False(copy.IsUOM);
            Assert.Equal("", copy.ParentID);
            Assert.NotEqual(label.Name, copy.Name);
        }

        [Fact]
        public void LabelIsAtMostOneOfCompare1Compare2AndReference()
        {
            BELLATORLabel label = new BELLATORLabel();
            label.IsCompare1 = true;
            // Setting IsRefrence after IsCompare1 clears IsCompare1, so only the role set last
            // stays.
            label.IsRefrence = true;

            Assert.False(label.IsCompare1);
            Assert.True(label.IsRefrence);
        }

        [Fact]
        public void ShiftUpAndShiftDownScrollToTheNearestAnchorAboveAndBelow()
        {
            Canvas canvas = new Canvas();
            canvas.VerticalAnchorList.AddRange(new float[] { 100, 300, 500 });
            // ProcessCmdKey is protected on Control; the Message passed in is the default one,
            // since only the key data is read.
            System.Reflection.MethodInfo key = typeof(Canvas).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            System.Windows.Forms.Message msg = new System.Windows.Forms.Message();

            canvas.View.Origin = new PointF(0, 400);
            // From Y = 400 with anchors at 100, 300 and 500, Shift+Up scrolls to the nearest
            // anchor above, 300.
            key.Invoke(canvas, new object[] { msg, System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Up });
            Assert.Equal(300f, canvas.View.Origin.Y);

            // From 300, Shift+Down passes over the anchor the view is on and scrolls to 500.
            key.Invoke(canvas, new object[] { msg, System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Down });
            Assert.Equal(500f, canvas.View.Origin.Y);
        }

        /// <summary>
        /// The value menu a drawing shares between grid cells and value labels: a two-row grid's
        /// cell menu under full control offers Remove Row; a value label (its value on the label as
        /// binding puts it) right-clicked after it opens its menu with the trend item and its
        /// separator shown again and the input item of the value's trust (temporarily trusted
        /// here) checked, not the uncertain one.
        /// </summary>
        [Fact]
        public void ADrawingsValueMenuOffersRemoveRowAndMarksALabelsTrustWithTheTrendShown()
        {
            System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
            {
                Canvas canvas = new Canvas();
                form.Controls.Add(canvas);
                // Showing the form creates the canvas's window handle, which the BeginInvoke in
                // the Popup handler needs.
                form.Show();
                System.Func<string, System.Windows.Forms.MenuItem> item = name => (System.Windows.Forms.MenuItem)typeof(Canvas).GetField(name, hidden).GetValue(canvas);
                System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)typeof(Canvas).GetField("labelContextMenu", hidden).GetValue(canvas);
                // Each menu closes as soon as it is up, as a click elsewhere closes it.
                menu.Popup += (sender, e) => canvas.BeginInvoke((System.Action)(() => typeof(System.Windows.Forms.ContextMenu).GetMethod("Hide", hidden).Invoke(menu, null)));

                DynamicGridcontainer grid = new DynamicGridcontainer();
                // A new grid container reports two rows, as asserted at 201; with its selected
                // cell, that brings up the cell menu's Remove Row.
                grid.SelectedCell = new GridCell();
                canvas.Model.Nodes.Add(grid);
                canvas.View.SelectionList.Add(grid);
                // ShowGridMenuItems works from the view's selection, so the grid has to be both in
                // the model and in SelectionList first.
                typeof(Canvas).GetMethod("ShowGridMenuItems", hidden).Invoke(canvas, null);
                Assert.Equal(2, grid.Rows);
                Assert.True(item("removeRow").Visible);

                Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue value = new Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue();
                value.ErrCode = ErrorCode.TEMPTRUSTED;
                // The rectangle spans x 200 to 280 and y 200 to 240, so the click at (240, 220)
                // lands at its centre.
                Syncfusion.Windows.Forms.Diagram.Rectangle symbol = new Syncfusion.Windows.Forms.Diagram.Rectangle(200, 200, 80, 40);
                BELLATORLabel label = new BELLATORLabel();
                label.Text = "12.50";
                // The value hung on the label's Tag, with its TEMPTRUSTED code, decides which
                // trust item gets checked at 220.
                label.Tag = value;
                label.Visible = true;
                symbol.Labels.Add(label);
                canvas.Model.Nodes.Add(symbol);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; // the pointer at rest, as a user right-clicks
                System.Windows.Forms.MouseEventArgs right = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, 240, 220, 0);
                // A right button down followed by a right button up is delivered, as one click
                // would be.
                typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", hidden).Invoke(canvas, new object[] { right });
                typeof(System.Windows.Forms.Control).GetMethod("OnMouseUp", hidden).Invoke(canvas, new object[] { right });

                Assert.True(item("viewTrend").Visible);
                Assert.True(item("labelNodeSeperator3").Visible);
                Assert.True(item("miItemTempTrustedInput").Checked);
                Assert.False(item("miItemUncertainInput").Checked);
            }
        }
    }
}
