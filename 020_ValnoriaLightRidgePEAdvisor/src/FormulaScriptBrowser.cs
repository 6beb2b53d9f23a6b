/*
 * Shows the formulas held in BELLATORModel.FormulasObj as a sorted list, and shows the selected
 * formula's expression in a read-only monospaced box. Each row carries its formula in Tag, so the
 * selection handler reaches the expression without any lookup. Column captions come from
 * BELLATORHeaderText before the first fill. As an ILRRUIContainer, the form answers the host's
 * commands: Refresh rebuilds the list from the model, and every other command does nothing and is
 * reported as unsupported.
 */
using System;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Lists the formulas of the loaded model (BELLATORModel.FormulasObj) by name, description and
	/// source, and shows the script of the selected one, read only. Refresh lists them again.
	/// </summary>
	public class FormulaScriptBrowser : Form, ILRRUIContainer
	{
		/// <summary>
		/// Set by the host that places this form in a tab. Nothing in this form reads them except
		/// the matching properties.
		/// </summary>
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ListView lvFormulas;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.ColumnHeader colSource;
		private System.Windows.Forms.TextBox txtScript;

		public FormulaScriptBrowser()
		{
			InitializeComponent();
			// Captions are assigned here, after InitializeComponent, so they come from
			// BELLATORHeaderText strings instead of fixed text.
			colName.Text = BELLATORHeaderText.GetHeaderString("SID_FORMULANAME");
			colDescription.Text = BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION");
			colSource.Text = BELLATORHeaderText.GetHeaderString("SID_SOURCE");
			BindFormulas();
		}

		/// <summary>One row a formula, sorted by name; the row's Tag is the formula.</summary>
		private void BindFormulas()
		{
			lvFormulas.BeginUpdate();
			// The script box is cleared as well, so a rebuilt list never shows text for a formula
			// that is no longer selected.
			lvFormulas.Items.Clear();
			txtScript.Text = "";
			// The model's collection is read at call time, so each fill reflects whatever is
			// currently loaded. Rows come out ordered by name because Sorting is Ascending, which
			// sorts on the first column's text.
			foreach (BELLATORFormula formula in BELLATORModel.FormulasObj)
			{
				ListViewItem item = new ListViewItem(new string[] { formula.FormulaName, formula.FormulaDescription, formula.SourceCollectionName });
				item.Tag = formula;
				lvFormulas.Items.Add(item);
			}
			lvFormulas.EndUpdate();
		}

		private void lvFormulas_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With MultiSelect off there is at most one selected row. An empty selection, which
			// also occurs briefly while the selection moves, clears the box.
			BELLATORFormula formula = lvFormulas.SelectedItems.Count > 0 ? lvFormulas.SelectedItems[0].Tag as BELLATORFormula : null;
			txtScript.Text = formula == null ? "" : formula.Expression;
		}

		private void InitializeComponent()
		{
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.lvFormulas = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.colSource = new System.Windows.Forms.ColumnHeader();
			this.txtScript = new System.Windows.Forms.TextBox();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.lvFormulas);
			this.splitContainer1.Panel2.Controls.Add(this.txtScript);
			this.splitContainer1.Size = new System.Drawing.Size(1054, 776);
			this.splitContainer1.SplitterDistance = 450;
			this.splitContainer1.TabIndex = 0;
			// 
			// lvFormulas
			// 
			this.lvFormulas.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colName,
			this.colDescription,
			this.colSource});
			this.lvFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFormulas.FullRowSelect = true;
			this.lvFormulas.HideSelection = false;
			this.lvFormulas.MultiSelect = false;
			this.lvFormulas.Name = "lvFormulas";
			this.lvFormulas.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvFormulas.TabIndex = 0;
			this.lvFormulas.View = System.Windows.Forms.View.Details;
			this.lvFormulas.SelectedIndexChanged += new System.EventHandler(this.lvFormulas_SelectedIndexChanged);
			// 
			// colName
			// 
			this.colName.Width = 160;
			// 
			// colDescription
			// 
			this.colDescription.Width = 160;
			// 
			// colSource
			// 
			this.colSource.Width = 120;
			// 
			// txtScript
			// 
			this.txtScript.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtScript.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtScript.Multiline = true;
			this.txtScript.Name = "txtScript";
			this.txtScript.ReadOnly = true;
			this.txtScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtScript.TabIndex = 0;
			this.txtScript.WordWrap = false;
			// 
			// FormulaScriptBrowser
			// 
			this.ClientSize = new System.Drawing.Size(1054, 776);
			this.Controls.Add(this.splitContainer1);
			this.Name = "FormulaScriptBrowser";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// ILRRUIContainer: the browser only reads, so Refresh is its one command.
		/// </summary>
		public new void Refresh()
		{
			// The new keyword hides Control.Refresh. Calls through this type or the interface
			// rebuild the list; a call through a plain Control reference only repaints.
			BindFormulas();
		}

		public bool SupportsRefresh()
		{
			return true;
		}

		/// <summary>
		/// Nothing here is editable, so there is never anything to check before closing.
		/// </summary>
		public bool PerformDirtyChk
		{
			get { return false; }
		}

		public TabControl ParentTabControl
		{
			get { return this._parentTabControl; }
			set { this._parentTabControl = value; }
		}

		public TabPage ParentTabPage
		{
			get { return this._parentTabPage; }
			set { this._parentTabPage = value; }
		}

		public void Save() { }
		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }
		public void Print() { }
		public void PrintPreview() { }
		public void PageSetup() { }
		public void Undo() { }
		public void Delete() { }
		public void ArrangeColumns() { }
		public void ClearFilter() { }
		public void InsertNewRows() { }
		public void ImportToExcel() { }
		public void Export() { }
		public void SelectionPaste() { }
		public void RightLevel() { }
		public void LeftLevel() { }
		public void UpLevel() { }
		public void DownLevel() { }
		public void ClearSort() { }
		public void CopyUOMTypes() { }
		public void ShowPropertyList() { }
		public void ShowComponentList() { }
		public void LeftColMovement() { }
		public void RightColMovement() { }
		public void OpenCompositeView() { }
		public void TransposeView() { }
		public void OpenQuery() { }
		public void OpenView() { }

		/// <summary>
		/// Every Supports method except SupportsRefresh returns false, matching the empty command
		/// methods above.
		/// </summary>
		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return false; }
		public bool SupportsDelete() { return false; }
		public bool SupportsPrint() { return false; }
		public bool SupportsArrangeColumns() { return false; }
		public bool SupportsClearFilter() { return false; }
		public bool SupportsInsertNewRows() { return false; }
		public bool SupportsImportToExcel() { return false; }
		public bool SupportsSelectionPaste() { return false; }
		public bool SupportsLevel() { return false; }
		public bool SupportsClearSort() { return false; }
		public bool SupportsCopyUOMTypes() { return false; }
		public bool SupportsResultsFilter() { return false; }
		public bool SupportsCompositeView() { return false; }
		public bool SupportsPageSetup() { return false; }
		public bool SupportsUndo() { return false; }
	}
}
