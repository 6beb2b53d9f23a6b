/*
 * Customizes the Syncfusion grouping collection editor: after the base class builds its dialog,
 * the dialog's second inner layout panel is disabled and the rest of the form is left as built.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public class BELLATORGroupingCollectionEditor : GroupingCollectionEditor
    {
        public BELLATORGroupingCollectionEditor(Type type) : base(type) { }

        protected override CollectionEditor.CollectionForm CreateCollectionForm()
        {
            CollectionEditor.CollectionForm c = base.CreateCollectionForm();
            Form frm = c as Form;
            TableLayoutPanel subPanel = frm.Controls[0] as TableLayoutPanel;
            if (subPanel != null)
            {
                // The exact type test skips subclasses of TableLayoutPanel; disabling a container
                // also disables every control inside it.
                if (subPanel.Controls[1] != null && subPanel.Controls[1].GetType() == typeof(TableLayoutPanel))
                {
                    subPanel.Controls[1].Enabled = false;
                }
            }
            return c;
        }
    }
}
