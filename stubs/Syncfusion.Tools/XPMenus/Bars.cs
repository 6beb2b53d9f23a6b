// Stand-in for Syncfusion's XPMenus package (Syncfusion.Windows.Forms.Tools.XPMenus): bars and the bar
// managers of a frame. A manager shows its bars on its form when the form loads: the main-menu bar as a
// MenuStrip, the others as ToolStrips, each item through a copy that follows it and hands clicks back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    [Flags]
    public enum BarStyle
    {
        None = 0,
        Visible = 1,
        AllowQuickCustomizing = 2,
        AllowQuickCustomize = 4,
        IsMainMenu = 8,
        RotateWhenVertical = 16,
        RotateImageOnVertical = 32,
        DrawDragBorder = 64,
        UseMonoFontStyle = 128,
        HoverShadow = 256
    }

    /// <summary>A named row of items, shown as a menu bar or a toolbar by its manager.</summary>
    public class Bar
    {
        private BarStyle barStyle = BarStyle.Visible;
        private ToolStrip strip;

        public Bar(BarManager manager, string barName)
        {
            BarName = barName;
            Caption = barName;
            Manager = manager;
            Items = new BarItems(this);
            Items.Changed += (s, e) => Refresh();
        }

        public Bar(BarManager manager, string barName, BarStyle barStyle, string caption, BarItem[] items)
            : this(manager, barName)
        {
            this.barStyle = barStyle;
            if (caption != null)
                Caption = caption;
            if (items != null)
                Items.AddRange(items);
        }

        public BarManager Manager { get; set; }
        public BarItems Items { get; }
        public string BarName { get; set; }
        public string Caption { get; set; }
        public bool AllowCustomizing { get; set; } = true;
        public bool AllowHiding { get; set; } = true;

        public BarStyle BarStyle
        {
            get { return barStyle; }
            set { barStyle = value; if (strip != null) strip.Visible = Visible; }
        }

        public bool Visible
        {
            get { return (barStyle & BarStyle.Visible) != 0; }
            set
            {
                barStyle = value ? barStyle | BarStyle.Visible : barStyle & ~BarStyle.Visible;
                if (strip != null)
                    strip.Visible = value;
            }
        }

        internal bool IsShown
        {
            get { return strip != null && strip.Parent != null; }
        }

        internal bool IsMainMenu
        {
            get { return (barStyle & BarStyle.IsMainMenu) != 0; }
        }

        /// <summary>The strip that shows this bar, made on the first call.</summary>
        internal ToolStrip GetStrip()
        {
            if (strip == null)
            {
                strip = IsMainMenu ? new MenuStrip() : new ToolStrip();
                strip.Text = Caption;
                strip.Name = BarName;
                strip.BackColor = IsMainMenu ? MenuColors.MainMenuBackColor : MenuColors.CommandBarBackColor;
                strip.Visible = Visible;
                Refresh();
            }
            return strip;
        }

        internal void Refresh()
        {
            if (strip == null)
                return;
            foreach (ToolStripItem old in new ArrayList(strip.Items))
                old.Dispose();
            strip.Items.Clear();
            foreach (BarItem item in Items)
                strip.Items.Add(item.CreateView(IsMainMenu));
        }
    }

    /// <summary>The bars of a manager.</summary>
    public class BarCollection : CollectionBase
    {
        private readonly BarManager manager;

        internal BarCollection(BarManager manager)
        {
            this.manager = manager;
        }

        public Bar this[int index]
        {
            get { return (Bar)List[index]; }
        }

        public int Add(Bar bar)
        {
            return List.Add(bar);
        }

        public void Remove(Bar bar)
        {
            List.Remove(bar);
        }

        public bool Contains(Bar bar)
        {
            return List.Contains(bar);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            Bar bar = (Bar)value;
            if (bar.Manager == null)
                bar.Manager = manager;
            manager.OnBarAdded(bar);
        }
    }

    /// <summary>Shows and hides a manager's bars.</summary>
    public class CommandBarManager
    {
        private readonly BarManager manager;

        internal CommandBarManager(BarManager manager)
        {
            this.manager = manager;
        }

        public void SetBarVisibility(Bar bar, bool visible)
        {
            if (bar != null)
                bar.Visible = visible;
        }

        /// <summary>Whether the bar is set to show, whether or not it is on screen now.</summary>
        public bool GetUserVisibilityPrefOfBar(Bar bar)
        {
            return bar != null && bar.Visible;
        }

        /// <summary>Whether the bar is showing on its form now.</summary>
        public bool IsBarVisible(Bar bar)
        {
            return bar != null && bar.Visible && bar.IsShown;
        }
    }

    /// <summary>Holds the items, categories and bars of a form and puts the bars on it.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private Form form;
        private bool shown;
        private readonly CommandBarManager commandBarManager;

        public BarManager()
        {
            Bars = new BarCollection(this);
            commandBarManager = new CommandBarManager(this);
        }

        public BarManager(IContainer container, Form form) : this()
        {
            container?.Add(this);
            Form = form;
        }

        public BarItems Items { get; } = new BarItems();
        public BarCollection Bars { get; }
        public StringCollectionList Categories { get; } = new StringCollectionList();
        public ImageList ImageList { get; set; }
        public ImageList LargeImageList { get; set; }
        public ImageList DisabledImageList { get; set; }
        public ImageList DisabledLargeImageList { get; set; }
        public VisualStyle Style { get; set; }
        public bool ResetCustomization { get; set; }
        public string CurrentBaseFormType { get; set; } = "";

        /// <summary>The saved places of the bars, as the designer stored them.</summary>
        public MemoryStream BarPositionInfo { get; set; }

        public Form Form
        {
            get { return form; }
            set
            {
                if (form == value)
                    return;
                if (form != null)
                    form.Load -= OnFormLoad;
                form = value;
                if (form != null)
                {
                    form.Load += OnFormLoad;
                    if (form.IsHandleCreated)
                        ShowBars();
                }
            }
        }

        public CommandBarManager GetCommandBarManager()
        {
            return commandBarManager;
        }

        /// <summary>The designer brackets its settings with these; the bars are only put on the form when it loads, so nothing waits for EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Puts the bars as the designer laid them out (the designer's order).</summary>
        public void LoadDesignerBarState()
        {
            ShowBars();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            ShowBars();
        }

        internal void OnBarAdded(Bar bar)
        {
            if (shown)
                AddStrip(bar);
        }

        /// <summary>Adds each bar's strip to the form, the main menu last so that it docks above the toolbars.</summary>
        protected virtual void ShowBars()
        {
            if (shown || form == null)
                return;
            shown = true;
            form.SuspendLayout();
            List<Bar> ordered = new List<Bar>();
            foreach (Bar bar in Bars)
                if (!bar.IsMainMenu)
                    ordered.Insert(0, bar);
            foreach (Bar bar in Bars)
                if (bar.IsMainMenu)
                    ordered.Add(bar);
            foreach (Bar bar in ordered)
                AddStrip(bar);
            form.ResumeLayout(true);
        }

        private void AddStrip(Bar bar)
        {
            ToolStrip strip = bar.GetStrip();
            if (strip.Parent != null)
                return;
            strip.Dock = DockStyle.Top;
            form.Controls.Add(strip);
            if (strip is MenuStrip menu && form.MainMenuStrip == null)
                form.MainMenuStrip = menu;
        }
    }

    /// <summary>The manager of an MDI frame; the managers of its child windows register with it.</summary>
    public class MainFrameBarManager : BarManager
    {
        private static readonly Dictionary<Form, MainFrameBarManager> frames = new Dictionary<Form, MainFrameBarManager>();

        public MainFrameBarManager()
        {
        }

        public MainFrameBarManager(IContainer container, Form form) : base(container, form)
        {
            if (form != null)
                frames[form] = this;
        }

        public ArrayList ChildManagers { get; } = new ArrayList();

        internal static MainFrameBarManager ForFrame(Form frame)
        {
            MainFrameBarManager manager;
            return frame != null && frames.TryGetValue(frame, out manager) ? manager : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Form != null)
                frames.Remove(Form);
            base.Dispose(disposing);
        }
    }

    /// <summary>The manager of an MDI child window; it joins its frame's manager when the window loads.</summary>
    public class ChildFrameBarManager : BarManager
    {
        private MainFrameBarManager mainFrameBarManager;

        public ChildFrameBarManager()
        {
        }

        public ChildFrameBarManager(IContainer container, Form form) : base(container, form)
        {
        }

        public MainFrameBarManager MainFrameBarManager
        {
            get { return mainFrameBarManager; }
            set
            {
                mainFrameBarManager?.ChildManagers.Remove(this);
                mainFrameBarManager = value;
                if (value != null && !value.ChildManagers.Contains(this))
                    value.ChildManagers.Add(this);
            }
        }

        protected override void ShowBars()
        {
            if (mainFrameBarManager == null && Form != null)
                MainFrameBarManager = MainFrameBarManager.ForFrame(Form.MdiParent);
            base.ShowBars();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                MainFrameBarManager = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>The category names of a manager.</summary>
    public class StringCollectionList : CollectionBase
    {
        public string this[int index]
        {
            get { return (string)List[index]; }
        }

        public int Add(string value)
        {
            return List.Add(value);
        }

    }

    /// <summary>A toolbar control placed directly on a form or panel, holding its items itself.</summary>
    public class XPToolBar : ToolStrip
    {
        private Bar bar;
        private readonly BarItems items;

        public XPToolBar()
        {
            bar = new Bar(null, "");
            items = new BarItems(this);
            items.Changed += (s, e) => Refresh();
        }

        public Bar Bar
        {
            get { return bar; }
            set { bar = value ?? new Bar(null, ""); }
        }

        /// <summary>The toolbar's own items; the strip shows a copy of each.</summary>
        public new BarItems Items
        {
            get { return items; }
        }

        private new void Refresh()
        {
            foreach (ToolStripItem old in new ArrayList(base.Items))
                old.Dispose();
            base.Items.Clear();
            foreach (BarItem item in items)
                base.Items.Add(item.CreateView(false));
        }

        public bool ThemesEnabled { get; set; }
        public VisualStyle Style { get; set; }
    }
}
