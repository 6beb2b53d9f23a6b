using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI.Controls;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Implementer's graphics window. Each saved view opened here becomes a tab whose only control
	/// is the view's canvas, bound in implementer mode. The symbol palettes (009's SymbolsList) sit on the
	/// left, their symbols dragged onto the selected tab's canvas; a pan-and-zoom panel sits on the right.
	/// </summary>
	public class ImplementerScreen : System.Windows.Forms.Form, ILRRUIContainer
	{
		private System.Windows.Forms.Panel pnlCanvasHeader;
		private System.Windows.Forms.TabControl tabCanvas;
		private System.Windows.Forms.Panel pnlPanAndZoom;
		private Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl overviewControl1;
		private SymbolsList symbolsList;
		private PropertyEditor propertyEditor;

		private GraphicsManagers gms = null;
		private BELLATORApp _bellatorApp = null;
		private BELLATORSavedViews bellatorSavedViews = null;
		private bool _panAndZoomVisible = true;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;

		public ImplementerScreen()
		{
			InitializeComponent();
			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			gms = new GraphicsManagers();
			gms.ApplyModes();
			gms.MapProperties += new EventHandler(gms_MapProperties);
			bellatorSavedViews = new BELLATORSavedViews();
			NewFile();
		}

		private void InitializeComponent()
		{
			this.pnlCanvasHeader = new System.Windows.Forms.Panel();
			this.tabCanvas = new System.Windows.Forms.TabControl();
			this.pnlPanAndZoom = new System.Windows.Forms.Panel();
			this.overviewControl1 = new Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl();
			this.symbolsList = new SymbolsList();
			this.propertyEditor = new PropertyEditor();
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
			this.tabCanvas.SelectedIndexChanged += new System.EventHandler(this.tabCanvas_SelectedIndexChanged);
			// 
			// symbolsList
			// 
			this.symbolsList.Dock = System.Windows.Forms.DockStyle.Left;
			this.symbolsList.Size = new System.Drawing.Size(160, 600);
			// 
			// overviewControl1
			// 
			this.overviewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.overviewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.overviewControl1.Name = "overviewControl1";
			// 
			// propertyEditor
			// 
			this.propertyEditor.Dock = System.Windows.Forms.DockStyle.Top;
			this.propertyEditor.Size = new System.Drawing.Size(165, 360);
			// 
			// pnlPanAndZoom
			// 
			this.pnlPanAndZoom.Controls.Add(this.overviewControl1);
			this.pnlPanAndZoom.Controls.Add(this.propertyEditor);
			this.pnlPanAndZoom.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlPanAndZoom.Name = "pnlPanAndZoom";
			this.pnlPanAndZoom.Size = new System.Drawing.Size(165, 127);
			// 
			// ImplementerScreen
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.tabCanvas);
			this.Controls.Add(this.symbolsList);
			this.Controls.Add(this.pnlPanAndZoom);
			this.Controls.Add(this.pnlCanvasHeader);
			this.Name = "ImplementerScreen";
			this.Text = "Implementer's Screen";
			this.pnlPanAndZoom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>The palettes drop onto the canvas of the selected tab, whose selected symbol the property editor shows.</summary>
		private void tabCanvas_SelectedIndexChanged(object sender, EventArgs e)
		{
			symbolsList.Canvas = tabCanvas.SelectedTab == null ? null : tabCanvas.SelectedTab.Controls[0] as Canvas;
			if (symbolsList.Canvas != null)
				propertyEditor.Canvas = symbolsList.Canvas;
		}

		/// <summary>The node menu's Select display attribute binds the selected symbol to its plant item's attributes.</summary>
		private void gms_MapProperties(object sender, EventArgs e)
		{
			gms.OnMapProperties(GraphicsManagers.UserMode.IMPLEMENTOR);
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
				Canvas opened = tp.Controls[0] as Canvas;
				if (opened != null && opened.FileID == fileID)
				{
					tabCanvas.SelectedTab = tp;
					return;
				}
			}

			gms.CreateGraphicsManager();
			Canvas canvas = gms.ActiveManager.LoadCanvas(fileID);
			bellatorSavedViews.Clear();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSavedViews);
			BELLATORSavedView bellatorSaveView = bellatorSavedViews.GetSavedViewFromID(fileID);
			canvas.FileDescription = bellatorSaveView.SavedViewDescription;
			canvas.FileName = bellatorSaveView.SavedViewName;
			canvas.FileID = bellatorSaveView.ID;
			canvas.Name = fileID;
			gms.ActiveManager.BindSymbols(gms.SelectedModes, GraphicsManagers.PropertiesMappingMode.OPEN, GraphicsManagers.UserMode.IMPLEMENTOR);
			canvas.Dock = DockStyle.Fill;

			TabPageAdv page = new TabPageAdv(canvas.FileName);
			page.Controls.Add(canvas);
			tabCanvas.TabPages.Add(page);
			tabCanvas.SelectedTab = page;
			symbolsList.Canvas = canvas;
			propertyEditor.Canvas = canvas;
		}

		/// <summary>
		/// Starts a new, untitled drawing in its own tab, on the canvas of a new graphics manager:
		/// the screen opens with one (the menu that opens it creates a site overview).
		/// </summary>
		private void NewFile()
		{
			gms.CreateGraphicsManager();
			Canvas canvas = gms.ActiveManager.CanvasObj;
			canvas.Dock = DockStyle.Fill;
			TabPageAdv page = new TabPageAdv("");
			page.Controls.Add(canvas);
			tabCanvas.TabPages.Add(page);
			tabCanvas.SelectedTab = page;
			symbolsList.Canvas = canvas;
			propertyEditor.Canvas = canvas;
		}

		/// <summary>
		/// Writes the canvas as its saved view: the view's row (name, description) and its data
		/// row with the diagram, serialized as the diagram's LoadBinary reads it back.
		/// </summary>
		private void SaveFile(Canvas canvas)
		{
			MemoryStream ms = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = Syncfusion.Runtime.Serialization.AppStateSerializer.CustomBinder;
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			formatter.Serialize(ms, new Syncfusion.Windows.Forms.Diagram.DiagramDocument(canvas.Model, canvas.View));
			bellatorSavedViews.Clear();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSavedViews);
			BELLATORSavedView view = bellatorSavedViews.GetSavedViewFromID(canvas.FileID);
			BELLATORSavedViewData data = (view == null ? null : GraphicsUtilities.GetCanvasData(canvas.FileID)) ?? new BELLATORSavedViewData();
			if (view == null) view = new BELLATORSavedView();
			view.ID = data.ID = canvas.FileID;
			view.SavedViewName = canvas.FileName;
			view.SavedViewDescription = canvas.FileDescription;
			data.ViewBlob = ms.ToArray();
			_bellatorApp.DBManagerObj.CommitObject(view);
			_bellatorApp.DBManagerObj.CommitObject(data);
			if (BELLATORModel.SavedViews.GetSavedViewFromID(view.ID) == null)
				BELLATORModel.SavedViews.Add(view);
			canvas.Model.Modified = false;
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// ILRRUIContainer: of the toolbar's commands the screen offers Save; Refresh is the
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
		/// Saves the drawing of the selected tab; an untitled one is first given a name in the
		/// save-as dialog, which files it under a level of the saved views.
		/// </summary>
		public void Save()
		{
			Canvas canvas = tabCanvas.SelectedTab == null ? null : tabCanvas.SelectedTab.Controls[0] as Canvas;
			if (canvas == null) return;
			if (canvas.FileID == null)
			{
				FileDialog dlg = new FileDialog(GraphicsManagers.FileDialogMode.SaveAs, GraphicsManagers.UserMode.IMPLEMENTOR);
				if (dlg.ShowDialog(this) != DialogResult.OK) return;
				// The name first: setting it makes a new FileID, and the drawing is filed under the dialog's.
				canvas.FileName = tabCanvas.SelectedTab.Text = dlg.FileName;
				canvas.FileID = dlg.FileID;
				canvas.FileDescription = dlg.FileDescription;
			}
			SaveFile(canvas);
		}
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

		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return true; }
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
