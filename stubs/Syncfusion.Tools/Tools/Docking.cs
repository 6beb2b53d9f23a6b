// Stand-in for Syncfusion's tools package (Syncfusion.Windows.Forms.Tools): docking of panels in a host
// form. A panel enabled for docking is put in the host, in a pane under a caption with its label, on the edge
// its Dock names (the left when it names none); one in auto-hide mode folds away behind a tab on that edge
// that shows it again over the host's other controls when clicked. The state (auto-hidden and visible panels) is saved to and loaded
// from DockLayoutStream.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public delegate void AutoHideAnimationEventHandler(object sender, AutoHideAnimationEventArgs arg);

    /// <summary>Tells that an auto-hidden panel starts to slide in or out.</summary>
    public class AutoHideAnimationEventArgs : EventArgs
    {
        public AutoHideAnimationEventArgs(Control control, bool show)
        {
            Control = control;
            Show = show;
        }

        public Control Control { get; }
        public bool Show { get; }
    }

    public class DockingManager : Component, ISupportInitialize
    {
        private class DockInfo
        {
            public string Label = "";
            public bool Enabled;
            public bool FloatOnly;
            public bool AutoHide;
            public bool AutoHideOnLoad;
            public Button Tab;
            public Panel Pane;
            public Label Caption;
        }

        /// <summary>The tab that stands for an auto-hidden panel; on a side edge its label reads downwards.</summary>
        private class EdgeTab : Button
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                if (Height <= Width)
                {
                    base.OnPaint(e);
                    return;
                }
                e.Graphics.Clear(BackColor);
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                e.Graphics.TranslateTransform(Width, 4);
                e.Graphics.RotateTransform(90);
                using (Brush brush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(Text, Font, brush, 0, (Width - Font.Height) / 2);
            }
        }

        private readonly Dictionary<Control, DockInfo> docked = new Dictionary<Control, DockInfo>();
        private Control hostControl;

        public DockingManager()
        {
        }

        public DockingManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event AutoHideAnimationEventHandler AutoHideAnimationStart;

        public int AutoHideInterval { get; set; } = 200;
        public bool CloseEnabled { get; set; } = true;
        public bool ShowToolTips { get; set; }
        public bool PersistState { get; set; }

        /// <summary>Width of the tabs that stand for auto-hidden panels.</summary>
        public int DockTabHeight { get; set; } = 22;

        /// <summary>The saved layout, as the designer stored it and as SaveDockState writes it.</summary>
        public MemoryStream DockLayoutStream { get; set; }

        public Control HostControl
        {
            get { return hostControl; }
            set
            {
                if (hostControl != null)
                    hostControl.HandleCreated -= OnHostReady;
                hostControl = value;
                if (hostControl != null)
                    hostControl.HandleCreated += OnHostReady;
            }
        }

        private DockInfo Info(Control control)
        {
            DockInfo info;
            if (!docked.TryGetValue(control, out info))
            {
                info = new DockInfo();
                docked[control] = info;
            }
            return info;
        }

        /// <summary>The pane that hosts the control, else the control itself.</summary>
        private Control Shown(Control control)
        {
            return Info(control).Pane ?? control;
        }

        public void SetEnableDocking(Control control, bool enable)
        {
            Info(control).Enabled = enable;
            if (enable && hostControl != null && hostControl.IsHandleCreated)
                Host(control);
        }

        /// <summary>Puts the control in a pane under a caption with its label, docked on the host's edge before
        /// the host's own controls.</summary>
        private void Host(Control control)
        {
            DockInfo info = Info(control);
            if (!info.Enabled || info.Pane != null)
                return;
            Panel pane = new Panel();
            pane.Dock = control.Dock == DockStyle.Fill || control.Dock == DockStyle.None ? DockStyle.Left : control.Dock;
            Label caption = new Label();
            caption.Text = info.Label;
            caption.Dock = DockStyle.Top;
            caption.Height = DockTabHeight;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            caption.BackColor = SystemColors.ActiveCaption;
            caption.ForeColor = SystemColors.ActiveCaptionText;
            pane.Size = new Size(control.Width, control.Height + caption.Height);
            control.Dock = DockStyle.Fill;
            pane.Controls.Add(control);
            pane.Controls.Add(caption);
            hostControl.Controls.Add(pane);
            pane.SendToBack();
            info.Pane = pane;
            info.Caption = caption;
        }

        public void SetDockLabel(Control control, string label)
        {
            DockInfo info = Info(control);
            info.Label = label ?? "";
            if (info.Tab != null)
                info.Tab.Text = info.Label;
            if (info.Caption != null)
                info.Caption.Text = info.Label;
        }

        public void SetFloatOnly(Control control, bool floatOnly)
        {
            Info(control).FloatOnly = floatOnly;
        }

        public void SetDockVisibility(Control control, bool visible)
        {
            DockInfo info = Info(control);
            if (info.Tab != null)
                info.Tab.Visible = visible;
            Shown(control).Visible = visible && !info.AutoHide;
        }

        public bool GetDockVisibility(Control control)
        {
            DockInfo info = Info(control);
            return Shown(control).Visible || (info.Tab != null && info.Tab.Visible);
        }

        public void SetAutoHideOnLoad(Control control, bool autoHide)
        {
            Info(control).AutoHideOnLoad = autoHide;
            if (autoHide && hostControl != null && hostControl.IsHandleCreated)
                SetAutoHideMode(control, true);
        }

        /// <summary>Folds the panel away behind a tab on the edge where it is docked, or puts it back.</summary>
        public void SetAutoHideMode(Control control, bool autoHide)
        {
            DockInfo info = Info(control);
            if (info.AutoHide == autoHide)
                return;
            info.AutoHide = autoHide;
            Control shown = Shown(control);
            if (autoHide)
            {
                if (info.Tab == null && shown.Parent != null)
                {
                    Button tab = new EdgeTab();
                    tab.Text = info.Label;
                    tab.FlatStyle = FlatStyle.Flat;
                    DockStyle edge = shown.Dock == DockStyle.Fill || shown.Dock == DockStyle.None ? DockStyle.Left : shown.Dock;
                    tab.Dock = edge;
                    if (edge == DockStyle.Left || edge == DockStyle.Right)
                        tab.Width = DockTabHeight;
                    else
                        tab.Height = DockTabHeight;
                    Control target = control;
                    tab.Click += (s, e) => ToggleAutoHidden(target);
                    shown.Parent.Controls.Add(tab);
                    shown.Parent.Controls.SetChildIndex(tab, shown.Parent.Controls.GetChildIndex(shown));
                    info.Tab = tab;
                }
                shown.Visible = false;
            }
            else
            {
                if (info.Tab != null)
                {
                    info.Tab.Parent?.Controls.Remove(info.Tab);
                    info.Tab.Dispose();
                    info.Tab = null;
                }
                shown.Visible = true;
            }
        }

        /// <summary>Shows the auto-hidden panel over the host's other controls, or hides it again.</summary>
        private void ToggleAutoHidden(Control control)
        {
            Control shown = Shown(control);
            bool show = !shown.Visible;
            AutoHideAnimationStart?.Invoke(this, new AutoHideAnimationEventArgs(control, show));
            shown.Visible = show;
            if (show)
                shown.BringToFront();
        }

        /// <summary>Slides back every auto-hidden panel that is shown.</summary>
        public void HideAutoHiddenControl()
        {
            foreach (KeyValuePair<Control, DockInfo> entry in docked)
                if (entry.Value.AutoHide && Shown(entry.Key).Visible)
                {
                    AutoHideAnimationStart?.Invoke(this, new AutoHideAnimationEventArgs(entry.Key, false));
                    Shown(entry.Key).Visible = false;
                }
        }

        /// <summary>Writes which panels are auto-hidden and which are shown, by name, to DockLayoutStream.</summary>
        public void SaveDockState()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(docked.Count);
            foreach (KeyValuePair<Control, DockInfo> entry in docked)
            {
                writer.Write(entry.Key.Name ?? "");
                writer.Write(entry.Value.AutoHide);
                writer.Write(GetDockVisibility(entry.Key));
            }
            writer.Flush();
            stream.Position = 0;
            DockLayoutStream = stream;
        }

        /// <summary>Applies the state that SaveDockState wrote; a stream in another form is ignored.</summary>
        public void LoadDockState()
        {
            if (DockLayoutStream == null || DockLayoutStream.Length == 0)
                return;
            Dictionary<string, Control> byName = new Dictionary<string, Control>();
            foreach (Control control in docked.Keys)
                byName[control.Name ?? ""] = control;
            DockLayoutStream.Position = 0;
            BinaryReader reader = new BinaryReader(DockLayoutStream);
            List<KeyValuePair<Control, bool[]>> states = new List<KeyValuePair<Control, bool[]>>();
            try
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string name = reader.ReadString();
                    bool autoHide = reader.ReadBoolean();
                    bool visible = reader.ReadBoolean();
                    Control control;
                    if (byName.TryGetValue(name, out control))
                        states.Add(new KeyValuePair<Control, bool[]>(control, new[] { autoHide, visible }));
                }
            }
            catch (EndOfStreamException)
            {
                return;
            }
            foreach (KeyValuePair<Control, bool[]> state in states)
            {
                SetAutoHideMode(state.Key, state.Value[0]);
                SetDockVisibility(state.Key, state.Value[1]);
            }
        }

        private void OnHostReady(object sender, EventArgs e)
        {
            foreach (KeyValuePair<Control, DockInfo> entry in new List<KeyValuePair<Control, DockInfo>>(docked))
                Host(entry.Key);
            foreach (KeyValuePair<Control, DockInfo> entry in new List<KeyValuePair<Control, DockInfo>>(docked))
                if (entry.Value.AutoHideOnLoad)
                    SetAutoHideMode(entry.Key, true);
        }

        /// <summary>The designer brackets its settings with these; each docking call takes effect as it is made, so nothing waits for EndInit.</summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The panel that fills the space the docked panels leave.</summary>
    public class DockingClientPanel : Panel
    {
    }
}
