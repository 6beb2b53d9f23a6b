// Stand-in for Syncfusion's grid family (Syncfusion.Styles, Syncfusion.Windows.Forms base types): style objects that keep
// only the values set on them and fall back to a base style, and the popup and mouse types the grids share.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Styles
{
    public class StyleInfoProperty
    {
        public StyleInfoProperty(string name, Type type) { PropertyName = name; PropertyType = type; }
        public string PropertyName { get; }
        public Type PropertyType { get; }
        public override string ToString() => PropertyName;
    }

    public class StyleChangedEventArgs : EventArgs
    {
        public StyleChangedEventArgs(StyleInfoProperty sip) { Sip = sip; }
        public StyleInfoProperty Sip { get; }
    }

    public delegate void StyleChangedEventHandler(object sender, StyleChangedEventArgs e);

    public enum StyleModifyType { Override, ApplyNew, Copy, Remove, Changes }

    /// <summary>A bag of named values: a value not set here comes from the base style, else is the default.</summary>
    public abstract class StyleInfoBase
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly Dictionary<string, StyleInfoProperty> props = new Dictionary<string, StyleInfoProperty>();

        public event StyleChangedEventHandler Changed;

        /// <summary>The style that supplies the values not set here.</summary>
        protected internal virtual StyleInfoBase Fallback => null;

        protected T Get<T>(string name, T dflt = default(T))
        {
            object v;
            if (values.TryGetValue(name, out v)) return (T)v;
            var fb = Fallback;
            return fb != null ? fb.Get(name, dflt) : dflt;
        }

        protected void Set<T>(string name, T value)
        {
            values[name] = value;
            OnChanged(name, typeof(T));
        }

        protected void Reset(string name)
        {
            if (values.Remove(name)) OnChanged(name, typeof(object));
        }

        public bool HasValue(string name) => values.ContainsKey(name);

        protected virtual void OnChanged(string name, Type type)
        {
            var h = Changed;
            if (h == null) return;
            StyleInfoProperty p;
            if (!props.TryGetValue(name, out p)) props[name] = p = new StyleInfoProperty(name, type);
            h(this, new StyleChangedEventArgs(p));
        }

        public bool IsEmpty => values.Count == 0;

        public virtual void ModifyStyle(StyleInfoBase style, StyleModifyType mt)
        {
            if (style == null) return;
            if (mt == StyleModifyType.Copy) values.Clear();
            foreach (var kv in style.values)
            {
                if (mt == StyleModifyType.Remove) values.Remove(kv.Key);
                else if (mt == StyleModifyType.ApplyNew && values.ContainsKey(kv.Key)) continue;
                else values[kv.Key] = kv.Value;
            }
            OnChanged("*", typeof(object));
        }

        public virtual void CopyFrom(StyleInfoBase style) => ModifyStyle(style, StyleModifyType.Copy);

        public virtual void Clear() { values.Clear(); }
    }
}

namespace Syncfusion.Windows.Forms
{
    public enum PopupCloseType { None, Done, Canceled, Deactivated }

    public class PopupClosedEventArgs : EventArgs
    {
        public PopupClosedEventArgs(PopupCloseType popupCloseType) { PopupCloseType = popupCloseType; }
        public PopupCloseType PopupCloseType { get; }
    }

    public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);

    /// <summary>Something that takes over mouse input of a control while it is hit.</summary>
    public interface IMouseController
    {
        string Name { get; }
        /// <summary>Nonzero when the controller wants the mouse at this point.</summary>
        int HitTest(System.Windows.Forms.MouseEventArgs e, IMouseController controller);
    }

    /// <summary>Hands a control's mouse input to the controllers added to it.</summary>
    public class MouseControllerDispatcher
    {
        readonly List<IMouseController> controllers = new List<IMouseController>();
        public void Add(IMouseController controller) { if (!controllers.Contains(controller)) controllers.Add(controller); }
        public void Remove(IMouseController controller) => controllers.Remove(controller);
        public IMouseController Find(string name) => controllers.Find(c => c.Name == name);
        public IEnumerable<IMouseController> Controllers => controllers;

        /// <summary>The first controller that wants the mouse at this point; 0 when none does.</summary>
        public int HitTest(System.Drawing.Point point, System.Windows.Forms.MouseButtons button, int clicks, out IMouseController controller)
        {
            var e = new System.Windows.Forms.MouseEventArgs(button, clicks, point.X, point.Y, 0);
            foreach (var c in controllers)
            {
                int hit = c.HitTest(e, null);
                if (hit != 0) { controller = c; return hit; }
            }
            controller = null;
            return 0;
        }
    }
}
