using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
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
			ShowWindow(provider, window);
			return window.FormulaObj;
		}

		/// <summary>
		/// Shows the window through the property grid's editor service when there is one,
		/// else as a dialog of its own.
		/// </summary>
		internal static void ShowWindow(IServiceProvider provider, Form window)
		{
			IWindowsFormsEditorService editorService = null;
			if (provider != null)
				editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (editorService != null)
				editorService.ShowDialog(window);
			else
				window.ShowDialog();
		}
	}

	/// <summary>
	/// Property grid editor of a conversion formula: opens ConversionFormulaWindow.
	/// </summary>
	public class BELLATORConversionFormulaEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ConversionFormulaWindow window = new ConversionFormulaWindow(value as BELLATORFormula);
			BELLATORFormulaEditor.ShowWindow(provider, window);
			return window.FormulaObj;
		}
	}

	/// <summary>
	/// Property grid editor of a custom formula: opens CustomFormulaWindow.
	/// </summary>
	public class BELLATORCustomFormulaEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			CustomFormulaWindow window = new CustomFormulaWindow(value as BELLATORFormula);
			BELLATORFormulaEditor.ShowWindow(provider, window);
			return window.FormulaObj;
		}
	}

	/// <summary>
	/// Property grid editor of a master property's index rule formula: opens IndexRuleFormulaWindow.
	/// </summary>
	public class BELLATORIndexRuleFormulaEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IndexRuleFormulaWindow window = new IndexRuleFormulaWindow(value as BELLATORFormula);
			BELLATORFormulaEditor.ShowWindow(provider, window);
			return window.FormulaObj;
		}
	}
}
