/*
 * Shows saved graphics views in an operator window, one tab per view, with a pan-and-zoom panel
 * docked beside the tabs. The constructor reads the shared application object from AppDomain data,
 * creates the graphics managers and applies their modes once. OpenFiles relies on both, so it must
 * only run after construction. It reuses an open tab when one holds a canvas with the same FileID.
 * Otherwise it loads a canvas, copies the saved view's details from the database onto it, binds
 * symbols in operator mode and adds a tab. The container members answer false to every Supports
 * query, and their command methods do nothing.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI.Controls;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Operator's graphics window. Each saved view opened here becomes a tab whose only control
	/// is the view's canvas, bound in operator mode. A pan-and-zoom panel sits beside the tabs.
	/// </summary>
	public class OperatorsScreen : System.Windows.Forms.Form, ILRRUIContainer
	{
		private System.Windows.Forms.Panel pnlCanvasHeader;
		private System.Windows.Forms.TabControl tabCanvas;
		private System.Windows.Forms.Panel pnlPanAndZoom;
		private Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl overviewControl1;

		private GraphicsManagers gms = null;
		private BELLATORApp _bellatorApp = null;
		private BELLATORSavedViews bellatorSavedViews = null;
		/// <summary>
		/// Holds the requested visibility apart from pnlPanAndZoom.Visible, because a control's
		/// Visible getter reads false while any parent is hidden.
		/// </summary>
		private bool _panAndZoomVisible = true;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		public OperatorsScreen()
		{
			InitializeComponent();
			// The `as` cast yields null when "AppObject" is absent or of another type; OpenFiles
			// later reads DBManagerObj from this field.
			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			gms = new GraphicsManagers();
			// Modes are applied once here, and every OpenFiles call binds with the resulting
			// gms.SelectedModes.
			gms.ApplyModes();
			bellatorSavedViews = new BELLATORSavedViews();
		}

		private void InitializeComponent()
		{
			this.pnlCanvasHeader = new System.Windows.Forms.Panel();
			this.tabCanvas = new System.Windows.Forms.TabControl();
			this.pnlPanAndZoom = new System.Windows.Forms.Panel();
			this.overviewControl1 = new Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl();
			this.pnlPanAndZoom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCanvasHeader
			// 
			this.pnlCanvasHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlCanvasHeader.Name = "pnlCanvasHeader";
			this.pnlCanvasHeader.Size = new System.Drawing.Size(800, 24);
			// 
			// tabCanvas
			// 
			this.tabCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCanvas.Name = "tabCanvas";
			// 
			// overviewControl1
			// 
			this.overviewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.overviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.overviewControl1.Name = "overviewControl1";
			// 
			// pnlPanAndZoom
			// 
			this.pnlPanAndZoom.Controls.Add(this.overviewControl1);
			this.pnlPanAndZoom.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlPanAndZoom.Name = "pnlPanAndZoom";
			this.pnlPanAndZoom.Size = new System.Drawing.Size(165, 127);
			// 
			// OperatorsScreen
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.tabCanvas);
			this.Controls.Add(this.pnlPanAndZoom);
			this.Controls.Add(this.pnlCanvasHeader);
			this.Name = "OperatorsScreen";
			this.Text = "Operator's Screen";
			this.pnlPanAndZoom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public System.Windows.Forms.TabControl GetTabControl()
		{
			return tabCanvas;
		}

		public bool GetPanAndZoomVisibility()
		{
			return _panAndZoomVisible;
		}

		public void SetPanAndZoomVisibility(bool visible)
		{
			_panAndZoomVisible = visible;
			pnlPanAndZoom.Visible = visible;
		}

		/// <summary>
		/// Opens the saved view as a new tab, or selects its tab when it is already open.
		/// </summary>
		public void OpenFiles(string fileID)
		{
			foreach (TabPage tp in tabCanvas.TabPages)
			{
				// Each tab is assumed to hold at least one control; a tab whose first control is
				// not a Canvas gives null and is never matched.
				Canvas opened = tp.Controls[0] as Canvas;
				if (opened != null && opened.FileID == fileID)
				{
					tabCanvas.SelectedTab = tp;
					return;
				}
			}

			// A new manager is created for every newly opened view, and the canvas is loaded
			// through gms.ActiveManager.
			gms.CreateGraphicsManager();
			Canvas canvas = gms.ActiveManager.LoadCanvas(fileID);
			// Clearing first keeps entries from earlier opens from piling up. The reload on each
			// open also finds views saved after this screen was created.
			bellatorSavedViews.Clear();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSavedViews);
			BELLATORSavedView bellatorSaveView = bellatorSavedViews.GetSavedViewFromID(fileID);
			canvas.FileDescription = bellatorSaveView.SavedViewDescription;
			canvas.FileName = bellatorSaveView.SavedViewName;
			// FileID comes from the saved-view record, and it is the value the reuse check at the
			// top compares against fileID.
			canvas.FileID = bellatorSaveView.ID;
			canvas.Name = fileID;
			// Binding runs after the canvas details are set, in OPEN mapping and OPERATOR user
			// mode.
			gms.ActiveManager.BindSymbols(gms.SelectedModes, GraphicsManagers.PropertiesMappingMode.OPEN, GraphicsManagers.UserMode.OPERATOR);
			canvas.Dock = DockStyle.Fill;

			// The tab caption is the saved view's name, not its ID.
			TabPageAdv page = new TabPageAdv(canvas.FileName);
			page.Controls.Add(canvas);
			tabCanvas.TabPages.Add(page);
			// Selecting the new tab brings it to the front, as the reuse path does for an existing
			// one.
			tabCanvas.SelectedTab = page;
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// ILRRUIContainer: the screen offers none of the toolbar's commands; Refresh is the
		/// form's own repaint.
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

		/// <summary>
		/// These command methods have empty bodies, so calling them changes nothing on this screen.
		/// </summary>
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
		/// Every Supports query answers false, matching the empty command bodies above.
		/// </summary>
		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return false; }
		public bool SupportsRefresh() { return false; }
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

		#endregion
	}
}
