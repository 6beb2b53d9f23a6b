/*
 * A Windows Forms list view that shows alert messages bound from an AlertMessages collection,
 * colours each row by message type, and shows the text of a right-clicked cell as a tooltip.
 * BindMessages loads the existing messages and then mirrors the collection's insert, remove and
 * clear events, marshalling each change to the UI thread. When the handle is created, the native
 * header window is found and wrapped, so the header can raise filter-button notifications and
 * paint events. WndProc and the key and selection overrides turn native messages into events such
 * as Filter, ShowDealTicket and RequestGroupCheck. On each header paint, sort arrows are drawn
 * straight onto the header from the sorting info supplied by the caller.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;

using Valnoria.BusinessObjects;
using Valnoria.Globals;

using Valnoria.CCLibrary.Common;
using Valnoria.CCLibrary.Win32;

#endregion

namespace Valnoria.CCLibrary.Controls
{
    using Enums = Valnoria.Globals.Enums;
    public class ListView : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Raised by OnKeyDown once for each selected item, with that item as the sender.
        /// </summary>
        public event RequestGroupCheckEvent RequestGroupCheck;
        /// <summary>
        /// Raised once by BindMessages after all existing messages have been added.
        /// </summary>
        public event SortedEvent Sorted;
        /// <summary>
        /// Raised after each message that is inserted while binding is not suspended.
        /// </summary>
        public event ReSortEventHandler ReSort;
        /// <summary>
        /// Raised by ReFormatListItemBackColor, with the row index passed as the sender argument.
        /// </summary>
        public event ReFormatBackColorEvent ReFormatBackColor;
        /// <summary>
        /// Raised on a left double-click; when it has subscribers, the native double-click handling
        /// is skipped.
        /// </summary>
        public event ShowDealTicketEvent ShowDealTicket;
        /// <summary>
        /// Receives the shared three-entry filter array each time a header filter button is
        /// clicked.
        /// </summary>
        public event FilterDelegate Filter;

        private const int WM_PAINT = 0x000F;
        private const int WM_NOTIFY = 0x004E;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        private const int LVM_SETITEMSTATE = 0x102B;
        private const int TTM_SETMAXTIPWIDTH = 0x0418;
        /// <summary>
        /// Header notification code for a filter button click, matched in NotifyHeaderMessage
        /// against the code of a WM_NOTIFY that comes from the header.
        /// </summary>
        private const int HDN_FILTERBTNCLICK = -313;

        private System.ComponentModel.Container components;
        protected bool _showHeader = false;
        protected Color _headerBackColor;
        protected Color _headerTextColor;
        protected Color _infoBackColor;
        protected Color _infoForeColor;
        protected Color _errorBackColor;
        protected Color _errorForeColor;
        protected Color _tradeDoneForeColor;
        protected Color _tradeDoneBackColor;
        protected Color _warningForeColor;
        protected Color _warningBackColor;
        protected System.Windows.Forms.ToolTip _toopTip;
        /// <summary>
        /// Bounds of the cell whose text the tooltip shows; while it is not empty, OnMouseMove
        /// clears the tooltip once the pointer leaves it.
        /// </summary>
        Rectangle capturedRect;
        /// <summary>
        /// When set, WndProc drops the LVM_SETITEMSTATE messages that change an item's check state;
        /// OnSelectedIndexChanged overwrites it on every selection change.
        /// </summary>
        private bool bSkipCheckedItemStateMessages = false;
        /// <summary>
        /// Client width at which the last column was last stretched; starting at -1, it makes the
        /// first Details-mode paint that has columns do the stretch.
        /// </summary>
        private int _filledWidth = -1;

        private ColorSequence colorSeq;
        private bool bMsgsBindingSuspended;
        private bool bDealsBindingSuspended;

        private Point rightMouseClickPoint = new Point(); 
        /// <summary>
        /// One array is reused for every filter click, so a handler that keeps the reference sees
        /// it change on the next click.
        /// </summary>
        private string[] filter = new string[3];

        #region Instance Data

        private ListViewFilterHeader hdr_contrl;
        private bool hdr_filter = false;
        private int _columnToSort = -1;
        /// <summary>
        /// These two are only read when the header wrapper is built in OnHandleCreated.
        /// </summary>
        private int srt_column = -1;
        private bool srt_sorder = false;

        private System.Windows.Forms.SortOrder _sortOrder;
        private int _SortColumnOld = -1;
        private bool _isSingleColumn = true;
        private int _column = -1;
        /// <summary>
        /// Stays zero until OnHandleCreated finds the header; the sort arrow painting draws on this
        /// window.
        /// </summary>
        private IntPtr HeaderHandleValue;
        private HdrListenerClass _hdrListener;
        /// <summary>
        /// Keyed by column index, with ColumnSortingInfo values; read on each header paint.
        /// </summary>
        private Hashtable _columnSortingInfoList;

        #endregion //Instance Data

        #region Constructor

        public ListView()
        {
            // The constructor's colour values match the DefaultValue attributes of the colour
            // properties, so the designer treats them as defaults.
            InitializeComponent();

            this.InfoBackColor = Color.White;
            this.InfoForeColor = Color.Black;

            this.WarningBackColor = Color.Red;
            this.WarningForeColor = Color.White;

            this.TradeDoneBackColor = Color.Green;
            this.TradeDoneForeColor = Color.White;

            this.ErrorBackColor = Color.Red;
            this.ErrorForeColor = Color.White;

            _toopTip = new ToolTip();
            _toopTip.ShowAlways = false;

            this.bMsgsBindingSuspended = false;
            this.bDealsBindingSuspended = false;
        }

        #endregion //Constructor

        #region Disposer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion //Disposer

        #region Events Wire Up
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Any exception here is swallowed, so a tooltip failure never reaches the message
            // loop.
            try	// On App Exit may Crash!
            {
                if (!capturedRect.IsEmpty)
                {
                    if (!capturedRect.Contains(new Point(e.X, e.Y)))
                        _toopTip.SetToolTip(this, "");
                }
            }
            catch { }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            try
            {
                // Only a right click sets the tooltip; any other button empties capturedRect, so
                // later mouse moves stop clearing the tooltip.
                if (e.Button == MouseButtons.Right)
                {
                    rightMouseClickPoint.X = e.X;
                    rightMouseClickPoint.Y = e.Y;

                    ListViewItem lvitem = GetItemAt(e.X, e.Y);
                    if (lvitem != null)
                    {
                        Rectangle lvRect = lvitem.GetBounds(ItemBoundsPortion.ItemOnly);
                        Int32 intCurr = 0;
                        Rectangle currRect;
                        // Walks the columns in collection order and adds up their widths to find
                        // the cell under the pointer. Example: widths 100 and 200 and the item at
                        // X=0, a click at X=150 misses 0..100, then hits 100..300, so subitem 1's
                        // text is shown.
                        foreach (ColumnHeader col in lvitem.ListView.Columns)
                        {
                            currRect = new Rectangle(new Point(lvRect.X + intCurr, lvRect.Y + 2), new Size(col.Width, lvRect.Height));
                            if (currRect.Contains(e.X, e.Y) && lvitem.Text != null)
                            {
                                _toopTip.SetToolTip(this, lvitem.SubItems[col.Index].Text);
                                if (_toopTip.Active)
                                {
                                    // The tooltip window handle is not public, so reflection reads
                                    // the Handle property. TTM_SETMAXTIPWIDTH is then set to half
                                    // the form's width, which makes long cell text wrap.
                                    Object handle = _toopTip.GetType().InvokeMember("Handle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, _toopTip, null);
                                    IntPtr hwnd = (IntPtr)handle;
                                    User32.SendMessage(hwnd, TTM_SETMAXTIPWIDTH, 0, lvitem.ListView.FindForm().Width / 2);
                                    capturedRect = currRect;
                                }
                                // Stops at the first matching column, so only one cell's text is
                                // ever shown.
                                return;
                            }
                            intCurr += col.Width;
                        }
                    }
                    else
                        _toopTip.SetToolTip(this, "");
                }
                else
                    capturedRect = new Rectangle(0, 0, 0, 0);
            }
            catch { }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            try
            {
                base.OnMouseLeave(e);
                _toopTip.SetToolTip(this, "");
            }
            catch { }
        }
        #endregion // Events Wire Up

        #region Painting
        /// <summary>
        /// Rows are added later with a regular-style copy of this bold font, so only the header
        /// keeps the bold look.
        /// </summary>
        private void InitializeComponent()
        {
            this.Font = new Font("Arial", 9F, ((FontStyle.Regular | FontStyle.Bold)), GraphicsUnit.Point, ((Byte)(0)));
            this.Size = new System.Drawing.Size(472, 96);
        }
        #endregion

        #region Design Properties

        [Category("Valnoria Properties")]
        [Description("In Details mode, the header will display filter controls.")]
        [DefaultValue(false)]
        public bool Filtered
        {
            get
            {
                return (hdr_filter);
            }
            set
            {
                if (hdr_filter != value)
                {
                    hdr_filter = value;
                    // The header wrapper exists only while the handle does; before that, the value
                    // is kept in hdr_filter and passed in when OnHandleCreated builds the wrapper.
                    if (hdr_contrl != null)
                        hdr_contrl.Filtered = hdr_filter;

                    Refresh();
                }
            }
        }

        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.Black")]
        public Color InfoForeColor
        {
            get
            {
                return _infoForeColor;
            }
            set
            {
                _infoForeColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.White")]
        public Color InfoBackColor
        {
            get
            {
                return _infoBackColor;
            }
            set
            {
                _infoBackColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.Red")]
        public Color ErrorBackColor
        {
            get
            {
                return _errorBackColor;
            }
            set
            {
                _errorBackColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.White")]
        public Color ErrorForeColor
        {
            get
            {
                return _errorForeColor;
            }
            set
            {
                _errorForeColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.White")]
        public Color TradeDoneForeColor
        {
            get
            {
                return _tradeDoneForeColor;
            }
            set
            {
                _tradeDoneForeColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.Green")]
        public Color TradeDoneBackColor
        {
            get
            {
                return _tradeDoneBackColor;
            }
            set
            {
                _tradeDoneBackColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.White")]
        public Color WarningForeColor
        {
            get
            {
                return _warningForeColor;
            }
            set
            {
                _warningForeColor = value;
            }
        }
        [Category("Valnoria Properties")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(true), DefaultValue(typeof(Color), "Color.Red")]
        public Color WarningBackColor
        {
            get
            {
                return _warningBackColor;
            }
            set
            {
                _warningBackColor = value;
            }
        }


        /// <summary>
        /// OnSelectedIndexChanged resets this on each selection change, so a value set here lasts
        /// only until the selection changes.
        /// </summary>
        public bool SkipCheckedItemStateMessages
        {
            get { return bSkipCheckedItemStateMessages; }
            set { bSkipCheckedItemStateMessages = value; }
        }

        /// <summary>
        /// Set on each right button press to the client coordinates of the click.
        /// </summary>
        public Point RightMouseClickPoint
        {
            get { return rightMouseClickPoint; }
            set { rightMouseClickPoint = value; }
        }

        public int ColumnToSort
        {
            get { return _columnToSort; }
            set { _columnToSort = value; }
        }

        public SortOrder SortOrderType
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        /// <summary>
        /// Updated by VisualizeOrder to the last column that got an arrow, or -1 when an order of
        /// None was requested.
        /// </summary>
        public int SortColumnOld
        {
            get { return _SortColumnOld; }
            set { _SortColumnOld = value; }
        }

        public Hashtable ColumnSortingInfoList
        {
            set { _columnSortingInfoList = value; }
        }

        /// <summary>
        /// Used on header paint in single-column mode as the key of the one entry to draw.
        /// </summary>
        public int ColumnNumber
        {
            set { _column = value; }
        }

        /// <summary>
        /// True draws a single column's arrow after erasing the arrows of the first three columns;
        /// false draws an arrow for every entry.
        /// </summary>
        public bool IsSingleColumn
        {
            set { _isSingleColumn = value; }
        }
        #endregion //Design Properties

        #region Binding to generic collection

        /// <summary>
        /// Each call adds another set of handlers, so binding the same collection twice would add
        /// every later message twice.
        /// </summary>
        public void BindMessages(AlertMessages msgs)
        {
            msgs.Inserted += new CollectionChange(msgs_Inserted);
            msgs.Removed += new CollectionChange(msgs_Removed);
            msgs.Cleared += new CollectionClear(msgs_Cleared);

            for (int i = 0; i < msgs.Count; i++)
            {
                AlertMessage msg = msgs[i];
                AddItem(msg);
            }

            if (Sorted != null)
                Sorted(this, new EventArgs());
        }

        #endregion Binding to generic collection

        #region Adding to ListView

        /// <summary>
        /// Takes object so it matches WaitCallback and can post itself back through BeginInvoke.
        /// The cast comes before the try, so a value that is not an AlertMessage throws to the
        /// caller. Called off the UI thread, it returns at once and the row appears later.
        /// </summary>
        public void AddItem(object messageContent)
        {
            AlertMessage msg = (AlertMessage)messageContent;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new WaitCallback(AddItem), new object[] { msg });
                return;
            }

            try
            {
                System.Windows.Forms.ListViewItem list_itm = new System.Windows.Forms.ListViewItem();

                list_itm.Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular);
                // Columns are filled in the order type name, message text and timestamp, so the
                // list's first three columns have to follow that order.
                list_itm.Text = msg.MessgeTypeEnum.ToString(SymConverter.Culture);

                // Rows for Error, Info and Warning messages get fixed colours here; messages of
                // any other type keep the list's default colours.
                if (msg.MessgeTypeEnum == Enums.MessageType.Error)
                {
                    list_itm.BackColor = Color.Red;
                    list_itm.ForeColor = Color.Black;
                }

                if (msg.MessgeTypeEnum == Enums.MessageType.Info)
                {
                    list_itm.BackColor = Color.White;
                    list_itm.ForeColor = Color.Blue;

                }
                if (msg.MessgeTypeEnum == Enums.MessageType.Warning)
                {
                    list_itm.BackColor = Color.White;
                    list_itm.ForeColor = Color.Black;
                }

                list_itm.UseItemStyleForSubItems = true;

                BeginUpdate();


                ListViewItem.ListViewSubItem msg_sbi = new ListViewItem.ListViewSubItem();
                msg_sbi = new ListViewItem.ListViewSubItem();
                msg_sbi.Text = msg.MsgText;
                list_itm.SubItems.Add(msg_sbi);

                msg_sbi = new ListViewItem.ListViewSubItem();
                msg_sbi.Text = msg.TimeStamp;
                list_itm.SubItems.Add(msg_sbi);

                // New rows always go at the end, whatever index the collection reported.
                this.Items.Add(list_itm);

                EndUpdate();

                // Scrolls so that the newest message is visible.
                list_itm.EnsureVisible();
            }
            catch { }
        }

        public void SetColorSequence()
        {
            colorSeq = ColorSequence.ODD;
        }

        #endregion Adding to ListView

        #region Default ListItem Formatting
        /// <summary>
        /// Synchronized locks on this instance for the whole call, so concurrent callers raise
        /// ReFormatBackColor one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ReFormatListItemBackColor(int index)
        {
            if (ReFormatBackColor != null)
                ReFormatBackColor(index, new EventArgs());
        }

        /// <summary>
        /// Exact, case-sensitive match on header text, returning the first hit or -1.
        /// VisualizeOrder and VisualizeOrderClear add five trailing spaces to non-left-aligned
        /// headers, so after that a match has to include the spaces.
        /// </summary>
        public int GetColumIndex(string columnName)
        {
            for (int i = 0; i < this.Columns.Count; i++)
            {
                if (Columns[i].Text == columnName)
                    return i;
            }
            return -1;
        }

        #endregion Default ListItem Formatting

        /// <summary>
        /// While suspended, insert, remove and clear events from the bound collection are ignored,
        /// so the list no longer mirrors the collection.
        /// </summary>
        public void SuspendMsgsBinding() { bMsgsBindingSuspended = true; }

        public void ResumeMsgsBinding() { bMsgsBindingSuspended = false; }

        public void SuspendDealsBinding() { bDealsBindingSuspended = true; }

        public void ResumeDealsBinding() { bDealsBindingSuspended = false; }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            // Without user32 (Mono) there is no native header to hook: the list works unfiltered.
            try { HeaderHandleValue = User32.ChildWindowFromPoint(this.Handle, 5, 5); }
            catch (DllNotFoundException) { return; }
            catch (EntryPointNotFoundException) { return; }

            // The wrapper and the paint listener both need a live native header, so they are
            // rebuilt every time the handle is created.
            hdr_contrl = new ListViewFilterHeader(this, hdr_filter, srt_column, srt_sorder);
            _hdrListener = new HdrListenerClass(this, HeaderHandleValue);
            _hdrListener.HeaderPaint += new System.EventHandler(this._hdrListener_HeaderPaint);

        }
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            // Nulling the wrapper makes WndProc stop matching header notifications until a new
            // handle builds a fresh wrapper.
            if (hdr_contrl != null)
            {
                hdr_contrl.ReleaseHandle();
                hdr_contrl = null;
            }
            if (_hdrListener != null)
            {
                _hdrListener.ReleaseHandle();
                _hdrListener = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                case WM_PAINT:

                    if (View == View.Details &&
                        Columns.Count > 0 && _filledWidth != ClientSize.Width)
                    {
                        // Width -2 makes the native list view size the last column to fill the
                        // rest of the client area; it is reapplied when the list's width changes,
                        // so it keeps up with resizes (under Mono each set repaints the list).
                        _filledWidth = ClientSize.Width;
                        Columns[Columns.Count - 1].Width = -2;
                    }
                    break;

                case WM_NOTIFY:
                    // In WM_NOTIFY, lParam points to a notification header, and only those sent by
                    // the wrapped header window are forwarded.
                    Win32Defines.NMHEADER nmhdr = (Win32Defines.NMHEADER)message.GetLParam(typeof(Win32Defines.NMHEADER));
                    if (hdr_contrl != null &&
                        nmhdr.hdr.hwndFrom == hdr_contrl.Handle)
                        NotifyHeaderMessage(nmhdr);
                    break;
            }

            // Returning before base.WndProc keeps the native list view from seeing the
            // double-click.
            if (message.Msg == WM_LBUTTONDBLCLK)
            {
                if (ShowDealTicket != null)
                {
                    ShowDealTicket(this, new EventArgs());
                    return;
                }
            }
            if (bSkipCheckedItemStateMessages)
            {
                if (message.Msg == LVM_SETITEMSTATE)
                {
                    object lParam = message.GetLParam(typeof(Win32Defines.LVITEM));
                    Win32Defines.LVITEM lvItem = (Win32Defines.LVITEM)lParam;

                    // Mask 0x8 with stateMask 0xF000 is a state-image change; images 1 and 2 are
                    // the ones list views with check boxes use for unchecked and checked. With
                    // more than one item selected, these changes are swallowed here.
                    if (lvItem.mask == 0x8 && lvItem.stateMask == 0xF000)
                    {
                        if (lvItem.state == 0x1000)
                            return;
                        if (lvItem.state == 0x2000)
                            return;
                    }
                }
            }
            base.WndProc(ref message);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // These key values work out to Ctrl+Left and Ctrl+Right, with the modifier flag
            // included.
            if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Control) ||
                e.KeyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control))
            {
                if (RequestGroupCheck != null)
                    foreach (ListViewItem li in this.Items)
                    {
                        if (li.Selected)
                            RequestGroupCheck(li, new EventArgs());
                    }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Check-state messages are blocked while more than one row is selected and let through
            // again once one or none is.
            if (SelectedIndices.Count > 1)
                bSkipCheckedItemStateMessages = true;
            else
                bSkipCheckedItemStateMessages = false;

            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// The index is ignored and the message is appended, so row order follows arrival order
        /// rather than collection order.
        /// </summary>
        private void msgs_Inserted(int index, object value)
        {
            if (bMsgsBindingSuspended)
                return;

            if (value == null)
                return;

            // A value that is not an AlertMessage throws here instead of producing null.
            AlertMessage msg = (AlertMessage)value;
            if (msg == null)
                return;

            AddItem(msg);

            if (ReSort != null)
                ReSort(this, new EventArgs());
        }

        /// <summary>
        /// Removes by position, which is only correct while the list's rows line up with the
        /// collection's indices.
        /// </summary>
        private void msgs_Removed(int index, object value)
        {
            if (bMsgsBindingSuspended)
                return;

            // Calls from other threads are queued behind earlier AddItem posts on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.Items.RemoveAt(index); });
                return;
            }

            this.Items.RemoveAt(index);
        }

        private void msgs_Cleared()
        {
            if (bMsgsBindingSuspended)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate { this.Items.Clear(); });
                return;
            }

            this.Items.Clear();
        }

        /// <summary>
        /// Runs each time the header repaints, because the arrows are drawn straight onto the
        /// header and are lost when it repaints.
        /// </summary>
        private void _hdrListener_HeaderPaint(object sender, System.EventArgs e)
        {
            if (_columnSortingInfoList != null &&
                _columnSortingInfoList.Count > 0)
            {
                if (_isSingleColumn)
                {
                    // Erases arrows on column indexes 0 to 2, so single-column mode requires at
                    // least three columns.
                    for (int i = 0; i < 3; i++)
                        VisualizeOrderClear(i);

                    VisualizeOrder((ColumnSortingInfo)_columnSortingInfoList[_column]);
                }
                else
                {
                    foreach (int idx in _columnSortingInfoList.Keys)
                        VisualizeOrder((ColumnSortingInfo)_columnSortingInfoList[idx]);
                }
            }
        }

        /// <summary>
        /// Draws a small filled triangle next to the column's header text, pointing up for
        /// ascending and down for descending. An index of -1 draws nothing, and an order of None
        /// only resets SortColumnOld.
        /// </summary>
        public void VisualizeOrder(ColumnSortingInfo columnSortInfo)
        {
            if (columnSortInfo.ColumnIndex == -1)
                return;

            if (columnSortInfo.SortingOrder == SortOrder.None)
            {
                _SortColumnOld = -1;
                return;
            }

            Graphics headerGraphics = Graphics.FromHwnd(this.HeaderHandleValue);
            Label measureLabel = new Label();
            measureLabel.Font = this.Font;
            measureLabel.AutoSize = true;

            // Non-left-aligned headers get five trailing spaces, once only thanks to the TrimEnd
            // check, so the arrow has room beside the text.
            if (Columns[columnSortInfo.ColumnIndex].TextAlign != HorizontalAlignment.Left)
            {
                if (Columns[columnSortInfo.ColumnIndex].Text.TrimEnd() == Columns[columnSortInfo.ColumnIndex].Text)
                    Columns[columnSortInfo.ColumnIndex].Text += "     ";
            }
            measureLabel.Text = Columns[columnSortInfo.ColumnIndex].Text;

            Point[] points = new Point[3];
            // The arrow's X is the measured text width plus 13, or the column width minus 13 when
            // that would leave less than 15 pixels, plus the widths of the columns before it.
            // Example: text 40 wide in a 120-wide column after a 100-wide column gives 53, and
            // since 68 ≤ 120 it stays 53, so the result is 153.
            int width = measureLabel.Width + 13;
            if ((width + 15) > Columns[columnSortInfo.ColumnIndex].Width)
                width = Columns[columnSortInfo.ColumnIndex].Width - 13;

            for (int i = 0; i < columnSortInfo.ColumnIndex; i++)
                width += Columns[i].Width;

            // Vertical placement is taken from the measured label height, not from the header's
            // real height.
            int height = measureLabel.Height / 2 + 2;
            if (columnSortInfo.SortingOrder == SortOrder.Ascending)
            {
                points[0].X = width - 1;
                points[0].Y = height + 4;
                points[1].X = width + 9;
                points[1].Y = height + 4;
                points[2].X = width + 4;
                points[2].Y = height - 2;
            }
            else
            {
                points[0].X = width;
                points[0].Y = height - 1;
                points[1].X = width + 9;
                points[1].Y = height - 1;
                points[2].X = width + 4;
                points[2].Y = height + 4;
            }

            headerGraphics.FillPolygon(SystemBrushes.ControlDark, points);
            this.SortColumnOld = columnSortInfo.ColumnIndex;
            headerGraphics.Dispose();
        }

        /// <summary>
        /// Repeats VisualizeOrder's position maths and fills a 10-by-6 rectangle with the control
        /// colour, covering either arrow shape. Any change to the arrow's placement has to be made
        /// here too, or old arrows will stay visible.
        /// </summary>
        public void VisualizeOrderClear(int columnIndex)
        {
            Graphics headerGraphics = Graphics.FromHwnd(this.HeaderHandleValue);
            Label measureLabel = new Label();
            measureLabel.Font = this.Font;
            measureLabel.AutoSize = true;

            if (Columns[columnIndex].TextAlign != HorizontalAlignment.Left)
            {
                if (Columns[columnIndex].Text.TrimEnd() == Columns[columnIndex].Text)
                    Columns[columnIndex].Text += "     ";
            }
            measureLabel.Text = Columns[columnIndex].Text;

            int width = measureLabel.Width + 13;
            if ((width + 15) > Columns[columnIndex].Width)
                width = Columns[columnIndex].Width - 13;

            for (int i = 0; i < columnIndex; i++)
                width += Columns[i].Width;

            int height = measureLabel.Height / 2 + 2;
            // The rectangle spans X to X+10 and Y-1 to Y+5, which covers the points of both the
            // ascending and the descending triangle.
            Rectangle rec = new Rectangle(width, height - 1, 10, 6);
            headerGraphics.FillRectangle(SystemBrushes.Control, rec);
            headerGraphics.Dispose();
        }

        #region Implementation

        private void NotifyHeaderMessage(Win32Defines.NMHEADER hdr)
        {
            int code = hdr.hdr.code;

            // We're only handling the filter button notification!
            if (code != HDN_FILTERBTNCLICK)
                return;

            // Notify out filter change event hanlder.
            if (Filter != null)
            {
                // Reads three entries from the wrapper's filter values, so the header has to
                // provide at least three. They are trimmed and lower-cased so handlers can compare
                // them without regard to case.
                filter[0] = hdr_contrl.Filter[0].Trim().ToLower();
                filter[1] = hdr_contrl.Filter[1].Trim().ToLower();
                filter[2] = hdr_contrl.Filter[2].Trim().ToLower();
                Filter(filter);
            }
        }
        #endregion //Implementation

    }
}
