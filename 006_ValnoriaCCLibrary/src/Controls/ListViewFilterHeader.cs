using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Valnoria.CCLibrary.Win32;

namespace Valnoria.CCLibrary.Controls
{
    /// <summary>
    /// Wraps the header window of a list view in Details mode. With Filtered on, the header shows
    /// its filter bar, whose texts Filter reads one per column; the sort column, when there is
    /// one, carries the header's sort arrow.
    /// </summary>
    internal class ListViewFilterHeader : NativeWindow
    {
        private const int LVM_GETHEADER = (int)BaseCodes.LVM_FIRST + 31;
        private const int FilterTextMax = 256;

        private System.Windows.Forms.ListView _listView;
        private bool _filtered;

        public ListViewFilterHeader(System.Windows.Forms.ListView listView, bool filtered, int sortColumn, bool sortOrder)
        {
            _listView = listView;
            AssignHandle(new IntPtr(User32.SendMessage(listView.Handle, LVM_GETHEADER, 0, 0)));
            Filtered = filtered;

            // sortOrder true sorts down, false up.
            if (sortColumn >= 0 && sortColumn < _listView.Columns.Count)
            {
                Win32Defines.HDITEM item = new Win32Defines.HDITEM();
                item.mask = W32_HDI.HDI_FORMAT;
                User32.SendMessage(Handle, (int)W32_HDM.HDM_GETITEMA, sortColumn, ref item);
                item.fmt = (item.fmt & W32_HDF.HDF_NOSORT) | (sortOrder ? W32_HDF.HDF_SORTDOWN : W32_HDF.HDF_SORTUP);
                User32.SendMessage(Handle, (int)W32_HDM.HDM_SETITEMA, sortColumn, ref item);
            }
        }

        /// <summary>
        /// Shows or hides the header's filter bar; turning it on starts with empty filters.
        /// </summary>
        public bool Filtered
        {
            get
            {
                return (_filtered);
            }
            set
            {
                _filtered = value;
                int style = User32.GetWindowLong(Handle, (int)W32_GWL.GWL_STYLE);
                if (_filtered)
                    style |= (int)W32_HDS.HDS_FILTERBAR;
                else
                    style &= ~(int)W32_HDS.HDS_FILTERBAR;
                User32.SetWindowLong(Handle, (int)W32_GWL.GWL_STYLE, style);

                if (_filtered)
                    User32.SendMessage(Handle, (int)W32_HDM.HDM_CLEARFILTER, -1, 0);
            }
        }

        /// <summary>
        /// The filter text of each column, "" where none is entered; never fewer than three
        /// entries.
        /// </summary>
        public string[] Filter
        {
            get
            {
                string[] filters = new string[Math.Max(3, _listView.Columns.Count)];
                for (int i = 0; i < filters.Length; i++)
                    filters[i] = (_filtered && i < _listView.Columns.Count) ? GetFilterText(i) : "";
                return (filters);
            }
        }

        private string GetFilterText(int column)
        {
            Win32Defines.HDTEXTFILTER textFilter = new Win32Defines.HDTEXTFILTER();
            textFilter.pszText = new string('\0', FilterTextMax);
            textFilter.cchTextMax = FilterTextMax;

            IntPtr pFilter = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Win32Defines.HDTEXTFILTER)));
            try
            {
                Marshal.StructureToPtr(textFilter, pFilter, false);

                Win32Defines.HDITEM item = new Win32Defines.HDITEM();
                item.mask = W32_HDI.HDI_FILTER;
                item.type = (uint)W32_HDFT.HDFT_ISSTRING;
                item.pvFilter = pFilter;
                User32.SendMessage(Handle, (int)W32_HDM.HDM_GETITEMA, column, ref item);

                textFilter = (Win32Defines.HDTEXTFILTER)Marshal.PtrToStructure(pFilter, typeof(Win32Defines.HDTEXTFILTER));
                Marshal.DestroyStructure(pFilter, typeof(Win32Defines.HDTEXTFILTER));
                return (textFilter.pszText == null ? "" : textFilter.pszText);
            }
            finally
            {
                Marshal.FreeHGlobal(pFilter);
            }
        }
    }
}
