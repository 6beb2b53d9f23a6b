/*
 * Hosts one stored Excel-based view as a form. The view id is looked up in the database, and its
 * ViewType picks a chart, multi-chart or named-range control, which is placed in a panel on the
 * form. Only the named-range control keeps the zoom toolbar: a chosen zoom text is parsed, applied
 * to the control, and the panel is resized to match, with _lastZoom remembering the last good
 * value. The container and view interface members are mostly empty with matching Supports flags,
 * and Open builds a separate panel around a freshly loaded control. The app object is read from
 * the AppDomain slot "AppObject" at construction, so it must be stored there first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using System.Drawing.Printing;
using Valnoria.LightRidge.PEAdvisor.Reports;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
	{
	/// <summary>
	/// Summary description for ExcelView.
	/// </summary>
	public class ExcelView : System.Windows.Forms.Form, ILRRUIContainer, ILRRView
	{
		private System.ComponentModel.IContainer components;
		private BELLATORApp _bellatorApp;
		private System.Windows.Forms.TabPage _parentTabPage;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem comboBoxBarItemZoom;
        /// <summary>
        /// Last zoom percent that was applied; Zoom falls back to it when the typed value cannot be
        /// parsed.
        /// </summary>
        private int _lastZoom = 100;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.UserControl _ucExcelView;
        private System.Windows.Forms.ImageList CanvasToolbarImages;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
        private System.Windows.Forms.Panel _pnlUC;
		
		/// <summary>
		/// Leaves _ucExcelView and _pnlUC null, so such an instance works through Open, but
		/// LastZoom and Zoom end in their catch blocks.
		/// </summary>
		public ExcelView()
		{
			InitializeComponent();
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }
		
		public ExcelView( string viewID)
		{
			InitializeComponent();
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_ucExcelView = LoadExcelView(viewID);
			_pnlUC = new System.Windows.Forms.Panel();
			// The panel copies the control's size and dock style, so a named-range view
			// (DockStyle.None) keeps its own size and the form's AutoScroll shows scroll bars when
			// it is larger than the window.
			_pnlUC.Size =  _ucExcelView.Size;
			_pnlUC.Dock = _ucExcelView.Dock;
			_pnlUC.Controls.Add(_ucExcelView);
			this.Controls.Add(_pnlUC);
			this.AutoScroll = true;

			// The comparison gives 0 only when the type test is false, so the zoom bar manager is
			// disposed for every control except the named-range view.
			if(0 == (_ucExcelView.GetType()==typeof(Valnoria.LightRidge.PEAdvisor.UserControls.UserControlExcelNamedRangeView)).CompareTo(false))
				childFrameBarManager1.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExcelView));
            this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Zoom");
            this.comboBoxBarItemZoom = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.CanvasToolbarImages = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
            this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
            this.childFrameBarManager1.Bars.Add(this.bar1);
            this.childFrameBarManager1.Categories.Add("Zoom");
            this.childFrameBarManager1.CurrentBaseFormType = "";
            this.childFrameBarManager1.DisabledImageList = null;
            this.childFrameBarManager1.DisabledLargeImageList = null;
            this.childFrameBarManager1.Form = this;
            this.childFrameBarManager1.ImageList = null;
            this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.comboBoxBarItemZoom});
            this.childFrameBarManager1.LargeImageList = null;
            // 
            // bar1
            // 
            this.bar1.BarName = "Zoom";
            this.bar1.Caption = "Zoom";
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.comboBoxBarItemZoom});
            this.bar1.Manager = this.childFrameBarManager1;
            // 
            // comboBoxBarItemZoom
            // 
            this.comboBoxBarItemZoom.CategoryIndex = 0;
            this.comboBoxBarItemZoom.ChoiceList.AddRange(new string[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "150%",
            "200%",
            "300%",
            "400%",
            "500%"});
            this.comboBoxBarItemZoom.Editable = false;
            this.comboBoxBarItemZoom.ID = "Zoom:";
            this.comboBoxBarItemZoom.ImageIndex = 17;
            this.comboBoxBarItemZoom.ImageList = this.CanvasToolbarImages;
            this.comboBoxBarItemZoom.Text = "Zoom:";
            this.comboBoxBarItemZoom.TextBoxValue = "100%";
            this.comboBoxBarItemZoom.Click += new System.EventHandler(this.comboBoxBarItemZoom_Click);
            // 
            // CanvasToolbarImages
            // 
            this.CanvasToolbarImages.ImageSize = new System.Drawing.Size(16, 16);
            this.CanvasToolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CanvasToolbarImages.ImageStream")));
            this.CanvasToolbarImages.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // ExcelView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1144, 741);
            this.Name = "ExcelView";
            this.Text = "ExcelView";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();

        }
		#endregion

		#region ILRRUIContainer Members

		/// <summary>
		/// The setter stores the value first; for the named-range view it then writes it to the
		/// zoom box, e.g. 150 becomes "150%", and Zoom re-parses and applies it. Any exception,
		/// including the null control left by the parameterless constructor, is swallowed after the
		/// value is stored.
		/// </summary>
		public int LastZoom
			{
			get	{ return _lastZoom; }
			set	{ 
					try
						{
						_lastZoom = value;
						if( 0 == (_ucExcelView.GetType()==typeof(Valnoria.LightRidge.PEAdvisor.UserControls.UserControlExcelNamedRangeView)).CompareTo(true))
						{
							comboBoxBarItemZoom.TextBoxValue = _lastZoom.ToString( SymConverter.Culture  )+"%";
							Zoom();
						}
						}
				catch{} }
			}
		// The implementations for these methods will be blank, as the Form can't be cut, copy, pasted, deleted, saved
		// printed or refreshed
		public void Refresh()
			{
			}
		public void Save()
			{
			}
		public void CopyMasterProperties()
			{
			}
		public void Paste()
			{
			}
		public void Copy()
			{
			}
		public void Print()
			{
			}
		public void Delete()
			{
			}
		public void ArrangeColumns()
			{}
		public void ClearFilter()
			{}
		public void InsertNewRows()
			{}
		public void ImportToExcel()
			{}
		public void Export()
			{}
		public void SelectionPaste()
			{}
		public void RightLevel()
			{}
		public void LeftLevel()
			{}
		public void UpLevel()
			{}
		public void DownLevel()
			{}
		public bool SupportsMasterPropertiesCopy()
			{
				return false;
			}
		public bool SupportsCopy()
			{
				return false;
			}
		public bool SupportsPaste()
			{
				return false;
			}
		
		
		public	bool SupportsExport()
			{
				return true;
			}
		public		bool SupportsSave()
			{
				return true;
			}
		public		bool SupportsRefresh()
			{
				return false;
			}
		public		bool SupportsDelete()
			{
				return false;
			}
		public		bool SupportsPrint()
			{
				return false;
			}
		public		bool SupportsArrangeColumns()
			{
				return false;
			}
		public		bool SupportsClearFilter()
			{
				return false;
			}
		public		bool SupportsInsertNewRows()
			{
				return false;
			}
		public		bool SupportsImportToExcel()
			{
				return false;
			}
		public		bool SupportsSelectionPaste()
			{
				return false;
			}
		public		bool SupportsLevel()
			{
				return false;
			}
		public System.Windows.Forms.TabControl ParentTabControl
			{
			get{ return _parentTabControl; }
			set{ _parentTabControl = value;}
			}

		public System.Windows.Forms.TabPage ParentTabPage 
			{
				get{ return _parentTabPage; }
				set{ _parentTabPage = value;}
			}
		public void ClearSort()
			{}
		public bool SupportsClearSort()
			{
				return false;
			}
		public void CopyUOMTypes()
			{}
		public bool SupportsCopyUOMTypes()
			{
				return false;
			}
		public	void PrintPreview()
			{}
		public	void ShowPropertyList()
			{}
		public	bool SupportsResultsFilter()
			{
				return false;
			}

		public	void ShowComponentList()
			{}

		public	void LeftColMovement()
			{}

		public	void RightColMovement()
			{}
		
		/// <summary>
		/// Creates a new GridGroupingPrint on each call and calls PageSetUp on it.
		/// </summary>
		public	void PageSetup()
		{

			GridUtilities.GridGroupingPrint _ggp = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridGroupingPrint();
			_ggp.PageSetUp();
		}
		
		public	void Undo()
			{}
		public	bool SupportsPageSetup()
		{
			return true;

		}
		public           bool SupportsUndo()
			{
				return false;
			}
		public		void OpenCompositeView()
			{}
		public		void TransposeView()
			{}
		public		void OpenQuery()
			{}
		public        void OpenView()
			{}

		public		bool SupportsCompositeView()
			{
				return false;
			}
		#endregion
		#region ILRRView Members

		/// <summary>
		/// Loads a new control for the id on each call, docked to fill the returned panel, without
		/// replacing _ucExcelView; LoadExcelView also sets this form's Text and, for named-range
		/// views, its BackColor. On any load failure the message and stack trace are logged and an
		/// empty panel is returned.
		/// </summary>
		public Panel Open(object id)
			{
			Panel _pnlTemp = new Panel();
			try
				{
				System.Windows.Forms.UserControl _ucTempView =  LoadExcelView(id.ToString());
				_ucTempView.Dock = System.Windows.Forms.DockStyle.Fill;
				_pnlTemp.Controls.Add(_ucTempView);

				}catch(Exception ex)
				{
				MessageLogger.Logger.LogMessage(typeof(ExcelView),"Could not load Excel View: "+ex.Message+ex.StackTrace,MessageLogger.Logger.Level.ERROR);
				}
				return _pnlTemp;
			}

		public bool PerformDirtyChk { get{return false;}}
				#endregion
		#region Private Methods
		private System.Windows.Forms.UserControl LoadExcelView(string viewID)
		{
			System.Windows.Forms.UserControl uc = null;
				BELLATORExcelView view = new BELLATORExcelView();
				// Single quotes in the id are doubled so they stay inside the SQL string literal,
				// and a null id becomes an empty string; e.g. ab'c is sent as 'ab''c'.
				_bellatorApp.DBManagerObj.PopulateObject(view,typeof(BELLATORExcelView)," WHERE ID='" + (viewID ?? "").Replace("'", "''") + "'");
				// Only "Chart", "Charts" and "Misc" are handled; for any other ViewType uc stays
				// null and reading uc.Text throws, which Open catches and logs but the viewID
				// constructor does not.
				switch(view.ViewType)
				{
					case "Chart": 
						uc = new UserControls.UserControlChart(view.ViewID);
						uc.Dock = DockStyle.Fill;
						break;
					case "Charts": 
						uc = new UserControls.UserControlCharts(view.ViewID);
						uc.Dock = DockStyle.Fill;
						break;
					case "Misc":
						uc = new UserControls.UserControlExcelNamedRangeView(view.ViewID);
						// The named-range view is not docked, so it keeps the size its own Zoom
						// gives it, starting at 100 percent; the form copies its background colour
						// so the area around it matches.
						uc.Dock = DockStyle.None;
						UserControls.UserControlExcelNamedRangeView a = uc as UserControls.UserControlExcelNamedRangeView;
						a.Zoom(100);
						BackColor = uc.BackColor;
						break;
				}
			Text = uc.Text;
			return uc;
		}

		/// <summary>
		/// Method to zoom the content inside the form.
		/// </summary>
		private void Zoom()
		{
			try
				{
				// Strips the percent sign and parses with the app's culture: "75%" gives 75, and
				// where the culture uses a point, "75.5%" is truncated to 75 and written back as
				// "75%".
				double textBoxZoomValue = double.Parse(comboBoxBarItemZoom.TextBoxValue.Replace("%","").Trim(),SymConverter.Culture  ) ;
				int ZoomValue = (int)textBoxZoomValue;
				comboBoxBarItemZoom.TextBoxValue = ZoomValue.ToString(SymConverter.Culture)+"%";
				// Only the named-range view is zoomed; the panel then takes the control's new
				// width and height so scrolling follows the zoomed size.
				if( 0 == (_ucExcelView.GetType()==typeof(Valnoria.LightRidge.PEAdvisor.UserControls.UserControlExcelNamedRangeView)).CompareTo(true))
					{
					UserControls.UserControlExcelNamedRangeView _ucExcelNamedRange = _ucExcelView as UserControls.UserControlExcelNamedRangeView;
					_ucExcelNamedRange.Zoom(ZoomValue);
					
						this._pnlUC.Width = _ucExcelNamedRange.Width;
						this._pnlUC.Height = _ucExcelNamedRange.Height;
					
				}

				// Reached only when parsing and zooming succeeded, so _lastZoom holds a value that
				// was accepted.
				_lastZoom = ZoomValue;
				}
			catch(Exception Err)
				{
				// Puts the last good zoom back in the box, e.g. typing "abc" after 150 shows
				// "150%" again, and logs the error.
				comboBoxBarItemZoom.TextBoxValue  = _lastZoom.ToString( SymConverter.Culture  )+"%";
				MessageLogger.Logger.LogMessage(typeof(ExcelView),"buttonZoom_Click Event:" + Err.Message,MessageLogger.Logger.Level.ERROR);
				}
		}
		#endregion

        #region "WinControl Event-Handlers"

        private void comboBoxBarItemZoom_Click(object sender, System.EventArgs e)
        {
            Zoom();
        }
        #endregion	
    }
}
