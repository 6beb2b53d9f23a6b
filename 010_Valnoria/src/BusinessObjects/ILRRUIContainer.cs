/*
 * Declares the commands that a hosted view offers its shell: save, refresh, clipboard, printing,
 * level and column movement, filter and sort clearing, import, export and view opening. Many
 * commands have a matching Supports query that reports whether the view offers it. A dirty-check
 * flag and the TabControl and TabPage that hold the view complete the contract.
 */
using System.Windows.Forms;

namespace Valnoria.BusinessObjects
{
	public interface ILRRUIContainer
	{
		void Refresh();
		void Save();
		void CopyMasterProperties();
		void Paste();
		void Copy();
		void Print();
		void PrintPreview();
		void PageSetup();
		void Undo();
		void Delete();
		void ArrangeColumns();
		void ClearFilter();
		void InsertNewRows();
		void ImportToExcel();
		void Export();
		void SelectionPaste();
		void RightLevel();
		void LeftLevel();
		void UpLevel();
		void DownLevel();
		void ClearSort();
		void CopyUOMTypes();
		void ShowPropertyList();
		void ShowComponentList();
		void LeftColMovement();
		void RightColMovement();
		void OpenCompositeView();
		void TransposeView();
		void OpenQuery();
		void OpenView();
		/// <summary>
		/// Read-only here; the interface declares no setter.
		/// </summary>
		bool PerformDirtyChk
		{
			get;
		}
		bool SupportsMasterPropertiesCopy();
		bool SupportsCopy();
		bool SupportsPaste();
		bool SupportsExport();
		bool SupportsSave();
		bool SupportsRefresh();
		bool SupportsDelete();
		bool SupportsPrint();
		bool SupportsArrangeColumns();
		bool SupportsClearFilter();
		bool SupportsInsertNewRows();
		bool SupportsImportToExcel();
		bool SupportsSelectionPaste();
		/// <summary>
		/// One query covers all four level moves: RightLevel, LeftLevel, UpLevel and DownLevel.
		/// </summary>
		bool SupportsLevel();
		bool SupportsClearSort();
		bool SupportsCopyUOMTypes();
		/// <summary>
		/// No command method in this interface corresponds to this query.
		/// </summary>
		bool SupportsResultsFilter();
		bool SupportsCompositeView();
		bool SupportsPageSetup();
		bool SupportsUndo();
		/// <summary>
		/// Both holder properties are settable, so the containing tab control and page can be
		/// assigned after construction.
		/// </summary>
		TabControl ParentTabControl
		{
			get;
			set;
		}
		TabPage ParentTabPage
		{
			get;
			set;
		}
	}
}
