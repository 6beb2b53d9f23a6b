// Stand-in for Syncfusion's grid family (Syncfusion.ComponentModel): what a collection editor needs to be shown on a
// form outside the designer, and the editor of the grids' collections.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Syncfusion.ComponentModel
{
    /// <summary>Shows an editor's dialog or drop-down and keeps the dialog's result.</summary>
    public class WindowsFormsEditorServiceContainer : IWindowsFormsEditorService, IServiceProvider
    {
        readonly IServiceProvider parent;
        public WindowsFormsEditorServiceContainer(IServiceProvider parent) { this.parent = parent; }
        public DialogResult DialogResult { get; private set; } = DialogResult.None;

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IWindowsFormsEditorService)) return this;
            return parent?.GetService(serviceType);
        }

        public DialogResult ShowDialog(Form dialog) => DialogResult = dialog.ShowDialog();
        public void DropDownControl(Control control)
        {
            using (var f = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterParent, ClientSize = control.Size })
            {
                f.Controls.Add(control);
                f.Deactivate += (s, e) => f.Close();
                f.ShowDialog();
                f.Controls.Remove(control);
            }
        }
        public void CloseDropDown() { foreach (Form f in Application.OpenForms) if (f.FormBorderStyle == FormBorderStyle.None && f.Modal) { f.Close(); break; } }
    }

    /// <summary>The object and property an editor works on.</summary>
    public class TypeDescriptorContext : ITypeDescriptorContext
    {
        public TypeDescriptorContext(object instance, PropertyDescriptor propertyDescriptor) { Instance = instance; PropertyDescriptor = propertyDescriptor; }
        public object Instance { get; }
        public PropertyDescriptor PropertyDescriptor { get; }
        public IServiceProvider ServiceProvider { get; set; }
        public IContainer Container => null;
        public object GetService(Type serviceType) => ServiceProvider?.GetService(serviceType);
        public bool OnComponentChanging() => true;
        public void OnComponentChanged() { }
    }
}

namespace Syncfusion.Grouping
{
    /// <summary>Edits a collection of the grouping grid's descriptors in the standard collection dialog.</summary>
    public class GroupingCollectionEditor : CollectionEditor
    {
        public GroupingCollectionEditor(Type type) : base(type) { }
    }
}
