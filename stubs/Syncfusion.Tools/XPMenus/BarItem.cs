// Stand-in for Syncfusion's XPMenus package (Syncfusion.Windows.Forms.Tools.XPMenus): the command items of
// menus and toolbars. A BarItem is a menu item that keeps what the designer code sets (ID, category, image
// list and index, tooltip, shortcut) and raises Click; bars and parent items show it through copies that follow it.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    /// <summary>How an item shows on a toolbar and in a menu.</summary>
    public enum PaintStyle
    {
        Default,
        ImageAndText,
        ImageAndTextOnRight,
        TextOnlyInMenu,
        Form,
        WindowsXP,
        WhidbeyStyle
    }

    public delegate void ContainmentChangedEventHandler(object sender, ContainmentChangedEventArgs args);

    /// <summary>Tells an item that it was put into, or taken out of, a bar or a parent item.</summary>
    public class ContainmentChangedEventArgs : EventArgs
    {
        public ContainmentChangedEventArgs(object container, bool added)
        {
            Container = container;
            Added = added;
        }

        public object Container { get; }
        public bool Added { get; }
    }

    /// <summary>
    /// In this stub an item is itself a ToolStripMenuItem, and bars and parent items show copies
    /// made by CreateView; Syncfusion's BarItem is a component that is not a tool strip item and is
    /// drawn by Syncfusion's own bars and menus.
    /// </summary>
    public class BarItem : ToolStripMenuItem
    {
        private ImageList imageList;
        private int imageIndex = -1;
        private Shortcut shortcut = Shortcut.None;
        private PaintStyle paintStyle = PaintStyle.Default;

        public BarItem()
        {
        }

        public BarItem(string text) : base(text)
        {
        }

        public BarItem(string text, EventHandler clickHandler) : base(text, null, clickHandler)
        {
        }

        public event ContainmentChangedEventHandler ContainmentChanged;

        /// <summary>Raised when any property that a shown copy follows changes.</summary>
        internal event EventHandler Changed;

        /// <summary>
        /// In this stub ID, CategoryIndex, MergeOrder, IsRecentlyUsedItem, LargeImageList and Style
        /// are only stored, and nothing in this stub reads them, so they do not change how the item
        /// shows or where it goes when menus merge, as the Syncfusion properties do.
        /// </summary>
        public string ID { get; set; }
        public int CategoryIndex { get; set; } = -1;
        public int MergeOrder { get; set; }
        public bool IsRecentlyUsedItem { get; set; } = true;
        public ImageList LargeImageList { get; set; }
        public VisualStyle Style { get; set; }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; OnItemChanged(); }
        }

        public new int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; OnItemChanged(); }
        }

        /// <summary>The image set directly, else the one at ImageIndex in ImageList (read when asked, since
        /// the designer fills the image list after pointing items at it).</summary>
        public override Image Image
        {
            get
            {
                Image own = base.Image;
                if (own != null)
                    return own;
                if (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count)
                    return imageList.Images[imageIndex];
                return null;
            }
            set { base.Image = value; OnItemChanged(); }
        }

        public PaintStyle PaintStyle
        {
            get { return paintStyle; }
            set { paintStyle = value; OnItemChanged(); }
        }

        public string Tooltip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        public Shortcut Shortcut
        {
            get { return shortcut; }
            set
            {
                shortcut = value;
                Keys keys = (Keys)value;
                ShortcutKeys = ToolStripManager.IsValidShortcut(keys) ? keys : Keys.None;
            }
        }

        public string ShortcutText
        {
            get { return ShortcutKeyDisplayString; }
            set { ShortcutKeyDisplayString = value; }
        }

        /// <summary>Shown or hidden; unlike a tool strip item's own Visible it does not depend on the
        /// item being on screen.</summary>
        public new bool Visible
        {
            get { return Available; }
            set { Available = value; }
        }

        internal void OnContainmentChanged(object container, bool added)
        {
            ContainmentChanged?.Invoke(this, new ContainmentChangedEventArgs(container, added));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnItemChanged();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OnItemChanged();
        }

        protected override void OnAvailableChanged(EventArgs e)
        {
            base.OnAvailableChanged(e);
            OnItemChanged();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            OnItemChanged();
        }

        internal void OnItemChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A copy of this item for a menu (inMenu) or a toolbar, which follows the item and
        /// hands its clicks back to it.</summary>
        internal virtual ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            EventHandler sync = (s, e) => SyncView(view, inMenu);
            sync(this, EventArgs.Empty);
            Changed += sync;
            view.Disposed += (s, e) => Changed -= sync;
            view.Click += (s, e) => PerformClick();
            return view;
        }

        internal void SyncView(ToolStripItem view, bool inMenu)
        {
            view.Text = Text;
            view.Image = Image;
            view.Enabled = Enabled;
            view.Available = Available;
            view.ToolTipText = ToolTipText;
            view.Tag = this;
            if (view is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = Checked;
                menuItem.ShortcutKeys = ShortcutKeys;
                menuItem.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            }
            else if (view is ToolStripButton button)
            {
                button.Checked = Checked;
            }
            view.DisplayStyle = DisplayFor(inMenu, view.Image != null);
        }

        private ToolStripItemDisplayStyle DisplayFor(bool inMenu, bool hasImage)
        {
            if (inMenu || !hasImage)
                return hasImage ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            switch (paintStyle)
            {
                case PaintStyle.ImageAndText:
                case PaintStyle.ImageAndTextOnRight:
                    return ToolStripItemDisplayStyle.ImageAndText;
                default:
                    return ToolStripItemDisplayStyle.Image;
            }
        }
    }

    /// <summary>An item that opens a list of items: a top-level menu or a submenu.</summary>
    public class ParentBarItem : BarItem
    {
        private readonly BarItems items;

        public ParentBarItem()
        {
            items = new BarItems(this);
            items.Changed += (s, e) => OnItemChanged();
        }

        public ParentBarItem(string text) : this()
        {
            Text = text;
        }

        public new BarItems Items
        {
            get { return items; }
        }

        /// <summary>Positions in Items before which a separator line is drawn.</summary>
        public IntList SeparatorIndices { get; } = new IntList();

        public void BeginGroupAt(BarItem item)
        {
            int index = items.IndexOf(item);
            if (index >= 0 && !SeparatorIndices.Contains(index))
                SeparatorIndices.Add(index);
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripMenuItem view = new ToolStripMenuItem();
            EventHandler sync = (s, e) =>
            {
                SyncView(view, true);
                view.DisplayStyle = inMenu || view.Image == null ? view.DisplayStyle : ToolStripItemDisplayStyle.ImageAndText;
                FillMenu(view.DropDownItems);
            };
            sync(this, EventArgs.Empty);
            Changed += sync;
            view.Disposed += (s, e) => Changed -= sync;
            return view;
        }

        internal virtual void FillMenu(ToolStripItemCollection target)
        {
            foreach (ToolStripItem old in new ArrayList(target))
                old.Dispose();
            target.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                if (SeparatorIndices.Contains(i) && i > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(items[i].CreateView(true));
            }
        }
    }

    /// <summary>A list of whole numbers, as ParentBarItem.SeparatorIndices.</summary>
    public class IntList : CollectionBase
    {
        public int this[int index]
        {
            get { return (int)List[index]; }
            set { List[index] = value; }
        }

        public int Add(int value)
        {
            return List.Add(value);
        }

        public void AddRange(int[] values)
        {
            foreach (int v in values)
                List.Add(v);
        }

        public bool Contains(int value)
        {
            return List.Contains(value);
        }

    }

    /// <summary>The items of a bar, a parent item, a toolbar or a manager. Callers also treat it as a
    /// plain ArrayList.</summary>
    public class BarItems : ArrayList
    {
        private readonly object owner;

        public BarItems()
        {
        }

        internal BarItems(object owner)
        {
            this.owner = owner;
        }

        internal event EventHandler Changed;

        public new BarItem this[int index]
        {
            get { return (BarItem)base[index]; }
            set { Put(index, value); }
        }

        private void Put(int index, object value)
        {
            object old = base[index];
            base[index] = value;
            Contained(old, false);
            Contained(value, true);
            OnChanged();
        }

        public int Add(BarItem item)
        {
            return Add((object)item);
        }

        public override int Add(object value)
        {
            int index = base.Add(value);
            Contained(value, true);
            OnChanged();
            return index;
        }

        public void AddRange(BarItem[] items)
        {
            AddRange((ICollection)items);
        }

        public override void AddRange(ICollection c)
        {
            base.AddRange(c);
            foreach (object item in c)
                Contained(item, true);
            OnChanged();
        }

        public override void Insert(int index, object value)
        {
            base.Insert(index, value);
            Contained(value, true);
            OnChanged();
        }

        public override void Remove(object obj)
        {
            int index = IndexOf(obj);
            if (index >= 0)
                RemoveAt(index);
        }

        public override void RemoveAt(int index)
        {
            object old = base[index];
            base.RemoveAt(index);
            Contained(old, false);
            OnChanged();
        }

        public override void Clear()
        {
            ArrayList old = new ArrayList(this);
            base.Clear();
            foreach (object item in old)
                Contained(item, false);
            OnChanged();
        }

        public override void Sort(IComparer comparer)
        {
            base.Sort(comparer);
            OnChanged();
        }

        private void Contained(object item, bool added)
        {
            if (owner != null && item is BarItem barItem)
                barItem.OnContainmentChanged(owner, added);
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>An item holding a drop-down list of choices with an edit box.</summary>
    public class ComboBoxBarItem : BarItem
    {
        private string textBoxValue = "";

        public ComboBoxBarItem()
        {
            ChoiceList.Changed += (s, e) => OnItemChanged();
        }

        public ChoiceList ChoiceList { get; } = new ChoiceList();
        public bool Editable { get; set; } = true;
        public int MinWidth { get; set; }

        /// <summary>The text in the edit box.</summary>
        public string TextBoxValue
        {
            get { return textBoxValue; }
            set { textBoxValue = value ?? ""; OnItemChanged(); }
        }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripComboBox view = new ToolStripComboBox();
            bool syncing = false;
            EventHandler sync = (s, e) =>
            {
                syncing = true;
                view.Enabled = Enabled;
                view.Available = Available;
                view.ToolTipText = string.IsNullOrEmpty(ToolTipText) ? Text : ToolTipText;
                view.DropDownStyle = Editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                if (MinWidth > 0)
                    view.Width = MinWidth;
                view.Items.Clear();
                foreach (string choice in ChoiceList)
                    view.Items.Add(choice);
                int index = view.Items.IndexOf(textBoxValue);
                if (index >= 0)
                    view.SelectedIndex = index;
                else if (Editable)
                    view.Text = textBoxValue;
                syncing = false;
            };
            sync(this, EventArgs.Empty);
            Changed += sync;
            view.Disposed += (s, e) => Changed -= sync;
            EventHandler picked = (s, e) =>
            {
                if (syncing)
                    return;
                textBoxValue = view.Text;
                PerformClick();
            };
            view.SelectedIndexChanged += picked;
            view.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) picked(s, e); };
            return view;
        }
    }

    /// <summary>The choices of a ComboBoxBarItem.</summary>
    public class ChoiceList : CollectionBase
    {
        internal event EventHandler Changed;

        public string this[int index]
        {
            get { return (string)List[index]; }
            set { List[index] = value; }
        }

        public int Add(string value)
        {
            return List.Add(value);
        }

        public void AddRange(string[] values)
        {
            foreach (string v in values)
                List.Add(v);
        }

        public int IndexOf(string value)
        {
            return List.IndexOf(value);
        }

        protected override void OnInsertComplete(int index, object value) { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A parent item that lists the open MDI child windows of the form it sits on.</summary>
    public class MdiListBarItem : ParentBarItem
    {
        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripMenuItem view = (ToolStripMenuItem)base.CreateView(inMenu);
            view.DropDownOpening += (s, e) =>
            {
                ToolStripItem top = view;
                while (top.OwnerItem != null)
                    top = top.OwnerItem;
                Form frame = top.Owner?.FindForm();
                if (frame == null || !frame.IsMdiContainer)
                    return;
                view.DropDownItems.Clear();
                foreach (Form child in frame.MdiChildren)
                {
                    Form target = child;
                    ToolStripMenuItem entry = new ToolStripMenuItem(child.Text);
                    entry.Checked = child == frame.ActiveMdiChild;
                    entry.Click += (o, a) => target.Activate();
                    view.DropDownItems.Add(entry);
                }
                if (view.DropDownItems.Count == 0)
                    FillMenu(view.DropDownItems);
            };
            return view;
        }

        /// <summary>Keeps an entry in the list, so that it opens; the open windows replace it as it opens.</summary>
        internal override void FillMenu(ToolStripItemCollection target)
        {
            base.FillMenu(target);
            if (target.Count == 0)
                target.Add(new ToolStripMenuItem(" "));
        }
    }

    /// <summary>Colours of the menus and command bars, set once by the main window.</summary>
    public static class MenuColors
    {
        public static Color MenuBGColor { get; set; } = SystemColors.Menu;
        public static Color DropDownBorderColor { get; set; } = SystemColors.ControlDark;
        public static Color CheckedSelColor { get; set; } = SystemColors.Highlight;
        public static Color MenuLeftStripColor { get; set; } = SystemColors.Control;
        public static Color PressedSelColor { get; set; } = SystemColors.Highlight;
        public static Color SelBorderColor { get; set; } = SystemColors.Highlight;
        public static Color SelColor { get; set; } = SystemColors.Highlight;
        public static Color CommandBarBackColor { get; set; } = SystemColors.Control;
        public static Color MainMenuBackColor { get; set; } = SystemColors.Menu;
        public static Color StatusBarBackColor { get; set; } = SystemColors.Control;
        public static Color ExpandedMenuStripBackColor { get; set; } = SystemColors.Menu;
        public static Color FloatingCommandBarCaptionColor { get; set; } = SystemColors.ActiveCaption;
        public static Color MenuTextColor { get; set; } = SystemColors.MenuText;
        public static Color MenuActiveTextColor { get; set; } = SystemColors.HighlightText;
        public static Color DisabledMenuTextColorBase { get; set; } = SystemColors.GrayText;
        public static Color DisabledToolbarItemTextColorBase { get; set; } = SystemColors.GrayText;
        public static int InactiveItemAlphaBlendFactor { get; set; } = 255;
    }
}
