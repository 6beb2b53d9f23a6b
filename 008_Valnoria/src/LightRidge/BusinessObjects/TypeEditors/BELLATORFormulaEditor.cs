using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
	/// <summary>
	/// Property grid editor of a BELLATORFormula: opens FormulaWindow on the edited formula.
	/// The window writes its changes into the formula it was given, so the editor hands back
	/// the window's FormulaObj once the window has closed.
	/// </summary>
	public class BELLATORFormulaEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			FormulaWindow window = new FormulaWindow(value as BELLATORFormula);
			IWindowsFormsEditorService editorService = null;
			if (provider != null)
				editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (editorService != null)
				editorService.ShowDialog(window);
			else
				window.ShowDialog();
			return window.FormulaObj;
		}
	}
}
