// Stand-in for Syncfusion's tools package (Syncfusion.Windows.Forms.Tools): the group bar (a stack of
// headed items, one open at a time, showing its client control), and the small controls the project
// names: group view, combo box base, status bar panel, tab page and the tabbed MDI manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public delegate void GroupBarItemSelectionChangingEventHandler(object sender, GroupBarItemSelectionChangingEventArgs args);

    public class GroupBarItemSelectionChangingEventArgs : CancelEventArgs
    {
        public GroupBarItemSelectionChangingEventArgs(int oldSelected, int newSelected)
        {
            OldSelected = oldSelected;
            NewSelected = newSelected;
        }

        public int OldSelected { get; }
        public int NewSelected { get; }
    }

    /// <summary>One headed item of a group bar; its client control shows while it is the open item.</summary>
    public class GroupBarItem : Component
    {
        private Control client;

        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public Control Client
        {
            get { return client; }
            set { client = value; }
        }
    }

    public class GroupBarItemCollection : CollectionBase
    {
        private readonly GroupBar owner;

        internal GroupBarItemCollection(GroupBar owner)
        {
            this.owner = owner;
        }

        public GroupBarItem this[int index]
        {
            get { return (GroupBarItem)List[index]; }
        }

        public int Add(GroupBarItem item)
        {
            return List.Add(item);
        }

        public int IndexOf(GroupBarItem item)
        {
            return List.IndexOf(item);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            owner.OnItemsChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            owner.OnItemsChanged();
        }
    }

    public class GroupBar : Panel
    {
        private readonly List<Label> headers = new List<Label>();
        private int selectedItem = -1;
        private int groupBarItemHeight = 22;

        public GroupBar()
        {
            GroupBarItems = new GroupBarItemCollection(this);
        }

        public GroupBarItemCollection GroupBarItems { get; }
        public VisualStyle VisualStyle { get; set; }

        /// <summary>Headers of the closed items stack below the open one.</summary>
        public bool StackedMode { get; set; }

        public event GroupBarItemSelectionChangingEventHandler GroupBarItemSelectionChanging;

        public int GroupBarItemHeight
        {
            get { return groupBarItemHeight; }
            set { groupBarItemHeight = value; OnItemsChanged(); }
        }

        public int SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (value == selectedItem || value < -1 || value >= GroupBarItems.Count)
                    return;
                GroupBarItemSelectionChangingEventArgs args = new GroupBarItemSelectionChangingEventArgs(selectedItem, value);
                GroupBarItemSelectionChanging?.Invoke(this, args);
                if (args.Cancel)
                    return;
                selectedItem = value;
                OnItemsChanged();
            }
        }

        /// <summary>Lays out the headers, the open item's client under its header, the others' headers below.</summary>
        internal void OnItemsChanged()
        {
            if (selectedItem < 0 && GroupBarItems.Count > 0)
                selectedItem = 0;
            foreach (Label header in headers)
            {
                Controls.Remove(header);
                header.Dispose();
            }
            headers.Clear();
            SuspendLayout();
            for (int i = GroupBarItems.Count - 1; i >= 0; i--)
            {
                GroupBarItem item = GroupBarItems[i];
                // A label, as Mono draws no text in a button as low as the 20 pixels SymbolsList sets.
                Label header = new Label();
                header.BorderStyle = BorderStyle.FixedSingle;
                header.TextAlign = ContentAlignment.MiddleCenter;
                header.Text = item.Text;
                header.Height = groupBarItemHeight;
                header.Dock = i <= selectedItem ? DockStyle.Top : DockStyle.Bottom;
                int index = i;
                header.Click += (s, e) => SelectedItem = index;
                headers.Insert(i <= selectedItem ? headers.Count : 0, header);
                if (item.Client != null)
                {
                    item.Client.Visible = i == selectedItem;
                    if (i == selectedItem)
                        item.Client.Dock = DockStyle.Fill;
                }
            }
            // The last control added docks first: top headers go last to first, bottom ones first to last.
            foreach (Label header in headers)
                Controls.Add(header);
            if (selectedItem >= 0 && GroupBarItems[selectedItem].Client != null)
                GroupBarItems[selectedItem].Client.BringToFront();
            ResumeLayout(true);
        }
    }

    /// <summary>A list of items shown as large icons.</summary>
    public class GroupView : Control
    {
    }

    /// <summary>A combo box frame around a text box.</summary>
    public class ComboBoxBase : Control
    {
        public ComboBoxBase()
        {
            TextBox = new TextBox();
            TextBox.Dock = DockStyle.Fill;
            Controls.Add(TextBox);
        }

        public TextBox TextBox { get; }
    }

    /// <summary>A panel of a status bar.</summary>
    public class StatusBarAdvPanel : Label
    {
    }

    public class TabPageAdv : TabPage
    {
        public TabPageAdv()
        {
        }

        public TabPageAdv(string text) : base(text)
        {
        }
    }

    /// <summary>A named group of MDI child forms shown as tabs.</summary>
    public class TabbedGroup
    {
        public TabbedGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public List<Form> Forms { get; } = new List<Form>();

        public void AddForm(Form form)
        {
            if (!Forms.Contains(form))
                Forms.Add(form);
            form.Show();
            form.Activate();
        }
    }

    public class TabbedGroupedMDIManager : Component
    {
        private readonly Dictionary<string, TabbedGroup> groups = new Dictionary<string, TabbedGroup>();

        public TabbedGroupCollection TabbedGroups
        {
            get { return new TabbedGroupCollection(groups); }
        }
    }

    public class TabbedGroupCollection
    {
        private readonly Dictionary<string, TabbedGroup> groups;

        internal TabbedGroupCollection(Dictionary<string, TabbedGroup> groups)
        {
            this.groups = groups;
        }

        /// <summary>The group of that name, made when first asked for.</summary>
        public TabbedGroup this[string name]
        {
            get
            {
                TabbedGroup group;
                if (!groups.TryGetValue(name, out group))
                {
                    group = new TabbedGroup(name);
                    groups[name] = group;
                }
                return group;
            }
        }
    }
}
