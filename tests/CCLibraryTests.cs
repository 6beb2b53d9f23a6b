/*
 * Checks the alert list's per-column text filter and the multi-column list view sorters, whose
 * column table maps a column index to its sorting info.
 */
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using Valnoria.CCLibrary.Controls;
using Valnoria.Globals.Enums;
using Xunit;

namespace Valnoria.Tests
{
    public class CCLibraryTests
    {
        [Fact]
        public void AlertFilterKeepsMessagesMatchingEveryFilledColumnPrefix()
        {
            var messages = new AlertMessages();
            messages.AddMessage(new AlertMessage(MessageType.Type1, "Pump trip", "10:00"));
            messages.AddMessage(new AlertMessage(MessageType.Type1, "Valve open", "10:01"));
            messages.AddMessage(new AlertMessage(MessageType.Type2, "Pump start", "10:02"));
            var manager = new ListViewFilterManager(messages);

            // Each filled entry must match the start of its column, case aside: "type1" keeps both
            // Type1 messages and "pump" then drops "Valve open", leaving "Pump trip"; an empty
            // entry filters nothing.
            AlertMessages byTypeAndText = manager.FilterData(new[] { "type1", "pump", "" });
            Assert.Equal(1, byTypeAndText.Count);
            Assert.Equal("Pump trip", byTypeAndText[0].MsgText);

            // The first filled column need not be the first one.
            AlertMessages byTime = manager.FilterData(new[] { "", "", "10:0" });
            Assert.Equal(3, byTime.Count);

            // With every entry empty the filter gives null rather than the full list.
            Assert.Null(manager.FilterData(new[] { "", "", "" }));
        }

        [Fact]
        public void SortComparesHigherRankedColumnsFirstAndFlipsOnlyTheSortColumn()
        {
            var columns = new Hashtable();
            columns[0] = new ColumnSortingInfo(0, SortOrder.Ascending, typeof(ListViewTextSort));
            columns[1] = new ColumnSortingInfo(1, SortOrder.Descending, typeof(ListViewInt32Sort));
            var rows = new ArrayList
            {
                new ListViewItem(new[] { "B", "10" }),
                new ListViewItem(new[] { "A", "2" }),
                new ListViewItem(new[] { "A", "30" }),
            };

            // The entry whose first argument is 0 is compared first, so column 0 ascending puts
            // both A rows before B; the tie is broken by column 1 as numbers descending, giving 30
            // before 2, where a text comparison would put "2" first.
            rows.Sort(new ListViewInt32Sort(columns, 1, false, NumberFormatInfo.InvariantInfo, "dd/MM/yyyy", "HH:mm:ss"));

            var order = new ArrayList();
            foreach (ListViewItem row in rows)
                order.Add(row.SubItems[0].Text + row.SubItems[1].Text);
            Assert.Equal(new ArrayList { "A30", "A2", "B10" }, order);
        }

        [Fact]
        public void SortTreatsARowShortOfAHigherRankedColumnAsEmpty()
        {
            var columns = new Hashtable();
            columns[0] = new ColumnSortingInfo(1, SortOrder.Ascending, typeof(ListViewTextSort));
            columns[2] = new ColumnSortingInfo(0, SortOrder.Ascending, typeof(ListViewTextSort));
            var rows = new ArrayList
            {
                new ListViewItem(new[] { "C", "x", "1" }),
                new ListViewItem(new[] { "B", "y", "1" }),
                new ListViewItem("A"),
            };

            // Here column 2 carries the first argument 0 and is compared first; row A has no third
            // cell and counts as empty, so it comes first, and B and C, tied on "1", fall back to
            // column 0 ascending.
            rows.Sort(new ListViewTextSort(columns, 0, true, NumberFormatInfo.InvariantInfo, "dd/MM/yyyy", "HH:mm:ss"));

            var order = new ArrayList();
            foreach (ListViewItem row in rows)
                order.Add(row.Text);
            Assert.Equal(new ArrayList { "A", "B", "C" }, order);
        }
    }
}
