/*
 * Hosts two panes, pnlIO and pnlGraphics, split by splitter1, and fills each with a query grid, a
 * unified view grid, a graphics canvas, an Excel view or a nested composite view. Content arrives
 * through OpenCompositeView, from a saved record whose QueryID feeds pnlIO and ViewID feeds
 * pnlGraphics, or through Open, from a pick list. Both paths record the IDs and types in
 * queryID/type1 and viewID/type2, which Save writes back as a record with a search group level and
 * link. gmsType1 serves pnlIO and gmsType2 the other pane. GridView holds the last grid created.
 */
using System;
using System.Collections;
using Valnoria.LightRidge.BusinessObjects;
using System.Windows.Forms;
using System.Data;
using Valnoria.Lightridge.LRRUI.Controls;
using System.Drawing;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using System.Reflection;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Windows.Forms.Diagram.Controls;
using System.ComponentModel;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using Valnoria.LightRidge.PEAdvisor.ScreenManagement;
using System.IO;
using Valnoria.LightRidge.PEAdvisor.CommonViews;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Besides being a Form, implements ILRRUIContainer; most of that interface's members here have
	/// empty bodies or return false, and the working code is in the open, save, layout and graphics
	/// event methods.
	/// </summary>
	public class CompositeView : System.Windows.Forms.Form, ILRRUIContainer
	{
		private Syncfusion.Windows.Forms.Diagram.Controls.Diagram editor1;
		private System.Windows.Forms.Panel pnlFull;
		private System.Windows.Forms.Panel pnlGraphics;
		private System.Windows.Forms.Panel pnlIO;
		
		/// <summary>
		/// Lookup collections rebuilt by InitDataSource. _bellatorSearchCriteriaPropertyTypes is
		/// later filtered by OpenQueryForSearchID to find a query's property types,
		/// _bellatorSearchCriterias feeds the open-query dialog, and _bellatorCompositeViews is
		/// filled by the parameterless OpenCompositeView.
		/// </summary>
		BELLATORSearchCriterias _bellatorSearchCriterias = null;
		BELLATORSiteComponents _bellatorSiteComponents = null;
		BELLATORSavedViews _bellatorSavedViews =null;	
		BELLATORCompositeViews _bellatorCompositeViews = null;
		BELLATORSearchCriteriaQualifiers _BELLATORSearchCriteriaQualifiers= null;
		BELLATORSearchCriteriaPropertyTypes _bellatorSearchCriteriaPropertyTypes = null;
		BELLATORPropertyTypes _objPropertyTypes = null;
		
		private System.ComponentModel.IContainer components;		
		/// <summary>
		/// True while pnlGraphics is docked at the bottom, as the designer lays it out; false after
		/// a transpose has docked it to the right. Every transpose method reads it to pick the
		/// direction and then flips it.
		/// </summary>
		bool _bTransposeFlag = true;
	
		/// <summary>
		/// One graphics manager set per pane: gmsType1 serves pnlIO and gmsType2 serves
		/// pnlGraphics, so a canvas in each pane keeps its own bindings and event wiring. Dispose
		/// disposes both and sets them to null.
		/// </summary>
		GraphicsManagers gmsType1 = null;
		GraphicsManagers gmsType2 = null;

		/// <summary>
		/// Scratch collection of saved views, cleared and reloaded from the database each time a
		/// canvas is opened, only to read that canvas's name and description.
		/// </summary>
		BELLATORSavedViews bellatorSavedViews = null;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private BELLATORApp _bellatorApp;
		System.Windows.Forms.ToolTip _toolTip = null;
		/// <summary>
		/// Despite their names, queryID and type1 describe whatever fills pnlIO, and viewID and
		/// type2 whatever fills pnlGraphics; the type fields hold the list item type string such as
		/// Query, Graphics or CompositeViews. Save does nothing while either ID is null and writes
		/// all four into the composite view record.
		/// </summary>
		private string viewID;
		private string queryID;
		private string type1;
		private string type2;
		/// <summary>
		/// Grid controller created by the most recent query or unified view load. It is typed as
		/// object because it may be an IGridFactory, an IGroupGridFactory or an
		/// IUnifiedGridFactory, and every caller tests these interfaces in turn. Since it is one
		/// field for both panes, the grid loaded last is the one that receives column moves and
		/// mode changes.
		/// </summary>
		private object _gridView;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// ID of the composite view record this form shows; empty until OpenCompositeView or a save
		/// sets it. CompositeView_Closing looks the record up by this ID to store the layout.
		/// </summary>
		private string _compositeViewID = "";

		/// <summary>
		/// Result windows for I/O queries, filled by OpenQueryForSearchID; _resultComponentsWindow
		/// and _resultPropertiesWindow below play the same role for unified views. Only these two
		/// are hidden on Deactivate and shown again on Activated.
		/// </summary>
		private Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow _rsProperties ;
		private Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow _rsComponents ;

		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemTransposeView;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem comboBoxBarItemZoom;
		/// <summary>
		/// Zoom percentage written back into the combo when Zoom cannot parse its text; it starts
		/// at 100.
		/// </summary>
		private int _lastZoom = 100;

		CommonViews.ResultWindow _resultComponentsWindow;
		CommonViews.ResultWindow _resultPropertiesWindow;
		/// <summary>
		/// Canvas last clicked in either pane, the one Zoom acts on; pnl1_Click sets it to null
		/// when the sender is not a canvas.
		/// </summary>
		Valnoria.Lightridge.LRRUI.Controls.Canvas _zoomCanvas = null;
		private Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl overviewControl1;
		private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager1;
		private Syncfusion.Windows.Forms.Diagram.Controls.Diagram diagram1;
		/// <summary>
		/// Name offered as the default in the save dialog; set when a composite view is opened or
		/// saved.
		/// </summary>
		private string _currentCompositeViewName = "";

		/// <summary>
		/// Builds an empty composite view; its panes stay empty until OpenCompositeView, OpenQuery
		/// or OpenView fills them.
		/// </summary>
		public CompositeView()
		{	
			InitCompositeView();			
		}
		
		/// <summary>
		/// Used for a nested composite view whose pnlFull is moved into a pane of an outer form.
		/// The renames give the nested graphics panel and splitter names that tell a first-pane
		/// (IO) child from a second-pane one and that differ from the outer form's own pnlGraphics
		/// and splitter1.
		/// </summary>
		public CompositeView(bool is1stChild)
		{	
			InitCompositeView();
			if(is1stChild ==true)
			{
				this.pnlGraphics.Name = "pnlGraphics1stChild";
				this.splitter1.Name = "splitter11stChild";
			}
			else
			{
				this.pnlGraphics.Name = "pnlGraphics2ndChild";
				this.splitter1.Name = "splitter12ndChild";
			}
		}

		/// <summary>
		/// Shared setup for the two constructors that do not take a record. InitializeComponent
		/// must run first because the controls used below, such as comboBoxBarItemZoom, are created
		/// there, and _bellatorApp must be read from the AppDomain slot AppObject before
		/// InitDataSource, which queries through its DBManagerObj. If that slot is empty the cast
		/// gives null and the first database call throws.
		/// </summary>
		public void InitCompositeView()
		{
			InitializeComponent();	

			_bellatorApp = ((BELLATORApp)System.AppDomain.CurrentDomain.GetData("AppObject"));	
			InitDataSource();			
			gmsType1 = new GraphicsManagers();
			gmsType2 = new GraphicsManagers();
			bellatorSavedViews = new BELLATORSavedViews();
			_toolTip =new System.Windows.Forms.ToolTip();
			
			// Both managers apply the current project modes now; later changes arrive through
			// ModesChanged, a static model event, so the handler stays attached to this instance
			// until CompositeView_Closing removes it.
			gmsType1.ApplyModes();
			gmsType2.ApplyModes();
			BELLATORModel.ProjectModes.ModesChanged+=new EventHandler(ProjectModes_ModesChanged);
			
			// Load hides the overview, Activated and Deactivate show and hide the zoom combo and
			// query result windows, and Closing saves the layout and releases bindings.
			this.Closing+=new CancelEventHandler(CompositeView_Closing);
			this.Load+=new EventHandler(CompositeView_Load);
			this.Activated+=new EventHandler(CompositeView_Activated);
			this.Deactivate+=new EventHandler(CompositeView_Deactivate);

			_rsProperties = new  Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow();
			_rsComponents = new  Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow();
			// Tooltips shown by the MouseEnter handlers disappear after 2000 milliseconds.
			_toolTip.AutoPopDelay = 2000;
			((ArrayList)((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)_bellatorApp.MainFrame.MainFrameBarManager).Items).Add(this.comboBoxBarItemZoom);
			((ArrayList)_bellatorApp.MainFrame.CompositeViewBarObj.Items).Add(this.comboBoxBarItemZoom);
			// The zoom combo has just been added to both the main frame bar manager's items and
			// the composite view bar's items; it stays hidden until CompositeView_Activated shows
			// it, and Deactivate hides it again.
			this.comboBoxBarItemZoom.Visible = false;
			_resultComponentsWindow = new  Valnoria.LightRidge.PEAdvisor.CommonViews.ResultWindow();
			_resultPropertiesWindow = new  Valnoria.LightRidge.PEAdvisor.CommonViews.ResultWindow();
		}

		/// <summary>
		/// Opens a saved composite view directly. It repeats the setup in InitCompositeView but
		/// calls OpenCompositeView before the zoom combo is added to the bars, then titles the
		/// window with the record's name; a view named Pumps gives Composite View-[Pumps].
		/// </summary>
		public CompositeView(BELLATORCompositeView compositeView)
		{
			InitializeComponent();	
           
			_bellatorApp = ((BELLATORApp)System.AppDomain.CurrentDomain.GetData("AppObject"));	
		
			InitDataSource();			
			gmsType1 = new GraphicsManagers();
			gmsType2 = new GraphicsManagers();
			bellatorSavedViews = new BELLATORSavedViews();
			_toolTip =new System.Windows.Forms.ToolTip();
			
			gmsType1.ApplyModes();
			gmsType2.ApplyModes();
			BELLATORModel.ProjectModes.ModesChanged+=new EventHandler(ProjectModes_ModesChanged);
			
			this.Closing+=new CancelEventHandler(CompositeView_Closing);
			this.Load+=new EventHandler(CompositeView_Load);
			this.Activated+=new EventHandler(CompositeView_Activated);
			this.Deactivate+=new EventHandler(CompositeView_Deactivate);

			_rsProperties = new  Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow();
			_rsComponents = new  Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow();
			_toolTip.AutoPopDelay = 2000;
			_resultComponentsWindow = new  Valnoria.LightRidge.PEAdvisor.CommonViews.ResultWindow();
			_resultPropertiesWindow = new  Valnoria.LightRidge.PEAdvisor.CommonViews.ResultWindow();

			OpenCompositeView(compositeView);
			this.Text = "Composite View-["+compositeView.Name+"]";

			((ArrayList)((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)_bellatorApp.MainFrame.MainFrameBarManager).Items).Add(this.comboBoxBarItemZoom);
			((ArrayList)_bellatorApp.MainFrame.CompositeViewBarObj.Items).Add(this.comboBoxBarItemZoom);
			this.comboBoxBarItemZoom.Visible = false;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns dockingManager1, which InitializeComponent creates with it, so the
			// docking manager is disposed together with the form on the disposing path only.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// Mono disposes a closed MDI child twice (its MDI client, then WM_CLOSE).
			if (gmsType1 != null)
			{
				// gmsType2 is disposed under gmsType1's null check because every constructor
				// creates the two together.
				gmsType1.Dispose();
				gmsType2.Dispose();
			}

			// With both fields null, any later call to Dispose skips the managers and only reaches
			// the base class.
			gmsType1 = null;
			gmsType2 = null;

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompositeView));
			this.pnlFull = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlIO = new System.Windows.Forms.Panel();
			this.pnlGraphics = new System.Windows.Forms.Panel();
			this.overviewControl1 = new Syncfusion.Windows.Forms.Diagram.Controls.OverviewControl();
			this.barItemTransposeView = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.comboBoxBarItemZoom = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
			this.pnlFull.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFull
			// 
			this.pnlFull.Controls.Add(this.splitter1);
			this.pnlFull.Controls.Add(this.pnlIO);
			this.pnlFull.Controls.Add(this.pnlGraphics);
			this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFull.Location = new System.Drawing.Point(0, 0);
			this.pnlFull.Name = "pnlFull";
			this.pnlFull.Size = new System.Drawing.Size(744, 486);
			this.pnlFull.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 155);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(744, 3);
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// pnlIO
			// 
			this.pnlIO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlIO.Location = new System.Drawing.Point(0, 0);
			this.pnlIO.Name = "pnlIO";
			this.pnlIO.Size = new System.Drawing.Size(744, 158);
			this.pnlIO.TabIndex = 2;
			this.pnlIO.Click += new System.EventHandler(this.pnlIO_Click);
			// 
			// pnlGraphics
			// 
			this.pnlGraphics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlGraphics.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlGraphics.Location = new System.Drawing.Point(0, 158);
			this.pnlGraphics.Name = "pnlGraphics";
			this.pnlGraphics.Size = new System.Drawing.Size(744, 328);
			this.pnlGraphics.TabIndex = 0;
			// 
			// overviewControl1
			// 
			this.overviewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.dockingManager1.SetEnableDocking(this.overviewControl1, true);
			this.overviewControl1.ForeColor = System.Drawing.Color.Red;
			this.overviewControl1.Location = new System.Drawing.Point(1, 1);
			this.overviewControl1.Name = "overviewControl1";
			this.overviewControl1.Size = new System.Drawing.Size(165, 127);
			this.overviewControl1.TabIndex = 0;
			// 
			// barItemTransposeView
			// 
			this.barItemTransposeView.CategoryIndex = -1;
			this.barItemTransposeView.ID = "";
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
			this.comboBoxBarItemZoom.Text = "Zoom:";
			this.comboBoxBarItemZoom.TextBoxValue = "100%";
			this.comboBoxBarItemZoom.Click += new System.EventHandler(this.comboBoxBarItemZoom_Click);
			// 
			// dockingManager1
			// 
			this.dockingManager1.AutoHideInterval = 200;
			this.dockingManager1.CloseEnabled = false;
			this.dockingManager1.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager1.DockLayoutStream")));
			this.dockingManager1.HostControl = this;
			this.dockingManager1.PersistState = true;
			this.dockingManager1.ShowToolTips = true;
			this.dockingManager1.SetDockLabel(this.overviewControl1, "Pan and Zoom");
			this.dockingManager1.SetFloatOnly(this.overviewControl1, true);
			// 
			// CompositeView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.ClientSize = new System.Drawing.Size(744, 486);
			this.Controls.Add(this.pnlFull);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CompositeView";
			this.Tag = "SID_22";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.pnlFull.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
			this.ResumeLayout(false);

		}
		
		#endregion		

		#region KeyEvents
		/// <summary>
		/// Column moves go to the active grid: an I/O grid (IGridFactory) is tried first, then a
		/// unified grid; with a group grid or no grid at all the key has no effect.
		/// </summary>
		public void LeftColMovement()
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory gridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory;
			if (gridFactory != null)
				gridFactory.LeftColMovement();
			else
			{
				Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory unifiedGridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory;
				if (unifiedGridFactory != null)
					unifiedGridFactory.LeftColMovement();
			}
		}

		/// <summary>
		/// Same dispatch as LeftColMovement, moving right instead.
		/// </summary>
		public void RightColMovement()
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory gridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory;
			if (gridFactory != null)
				gridFactory.RightColMovement();
			else
			{
				Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory unifiedGridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory;
				if (unifiedGridFactory != null)
					unifiedGridFactory.RightColMovement();
			}
		}

		#endregion

		#region UI Controls Handling

		/// <summary>
		/// Opens the properties window of whichever result set has entries, preferring the I/O
		/// query window over the unified view one; with both collections empty nothing opens. For
		/// the I/O window, IsWindowOpen is what CompositeView_Activated checks to show it again
		/// after the form regains focus.
		/// </summary>
		public void ShowPropertyList()
		{
			if(_rsProperties !=null&&_rsProperties.PropertyCollection.Count > 0)
			{
				_rsProperties.Show();
				_rsProperties.IsWindowOpen = true;
			}
			else if(_resultPropertiesWindow!=null &&_resultPropertiesWindow.PropertyCollection.Count>0)
			{
				_resultPropertiesWindow.IsWindowOpen = true;
				_resultPropertiesWindow.Show();
				
			}
		}
		
		public bool SupportsResultsFilter()
		{						
			return false;
		}
		
		/// <summary>
		/// Builds a fresh GridGroupingPrint on each call and runs only its page setup; nothing from
		/// this view is passed to it.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint gridGroupingPrint = new GridGroupingPrint();
			gridGroupingPrint.PageSetUp();
		}		
		
		public void Undo()
		{
		}
		
		/// <summary>
		/// Of this class's capability queries, only SupportsPageSetup, SupportsCompositeView and
		/// SupportsSave return true, along with the PerformDirtyChk property; every other Supports
		/// method returns false.
		/// </summary>
		public bool SupportsPageSetup()
		{			
			return true;			
		}		
		public bool SupportsUndo()
		{			
			return false;			
		}

		#endregion
				
		#region Binding
		

		/// <summary>
		/// Counterpart of ShowPropertyList for the components windows, with the same preference for
		/// the I/O query window.
		/// </summary>
		public void ShowComponentList()
		{
			if(_rsComponents!=null &&_rsComponents.PropertyCollection.Count>0)
			{
				_rsComponents.Show();
				_rsComponents.IsWindowOpen = true;
			}
			else if(_resultComponentsWindow!=null && _resultComponentsWindow.PropertyCollection.Count>0)
			{
				_resultComponentsWindow.IsWindowOpen = true;
				_resultComponentsWindow.Show();			
			}
		}

		
		/// <summary>
		/// Lets the user pick a saved composite view. The collection is loaded from the database
		/// and then replaced by its user-filtered copy before the dialog sees it. On OK the
		/// selection is opened in this form, replacing the content of both panes; on cancel nothing
		/// changes.
		/// </summary>
		public void OpenCompositeView()
		{
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorCompositeViews,"",false,true);
            _bellatorCompositeViews = _bellatorCompositeViews.FilterForUserByUserID();
			CompositeFileDialog dlgOpenQuery = new CompositeFileDialog(_bellatorCompositeViews);
			DialogResult dlgResult = dlgOpenQuery.ShowDialog(this);
			
			if(dlgResult == System.Windows.Forms.DialogResult.OK)
			{
                BELLATORCompositeView objCompositeView = dlgOpenQuery.ObjSelected as BELLATORCompositeView;
				_currentCompositeViewName = objCompositeView.Name;
                OpenCompositeView(objCompositeView);
			}
		}
		
		/// <summary>
		/// Toggles the split direction. From the bottom layout, pnlGraphics moves to the right edge
		/// at half the working area width, so a 1920-pixel-wide working area gives 960; from the
		/// right layout it returns to the bottom at half the working area height. pnlIO always
		/// fills what is left, and both panes then rebalance their stacked sub-panels.
		/// </summary>
		public void TransposeView()
		{	
			if(_bTransposeFlag)
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Right;
				pnlGraphics.Width = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Width*0.5);				
				splitter1.Dock= System.Windows.Forms.DockStyle.Right;		
				splitter1.Width = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;				
				SetPanelHeight(pnlIO);
				SetPanelHeight(pnlGraphics);
				_bTransposeFlag = false;
			}
			else
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Bottom;
				pnlGraphics.Height = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Height*0.5);
				splitter1.Dock =System.Windows.Forms.DockStyle.Bottom;					
				splitter1.Height = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;				
				SetPanelHeight(pnlIO);
				SetPanelHeight(pnlGraphics);
				_bTransposeFlag = true;
			}
		}


		/// <summary>
		/// Same toggle as TransposeView, but pnlGraphics keeps its current width or height, so only
		/// the docking side changes.
		/// </summary>
		public void TransposeViewWithoutResizing()
		{	
			if(_bTransposeFlag)
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Right;				
				splitter1.Dock= System.Windows.Forms.DockStyle.Right;		
				splitter1.Width = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;				
				SetPanelHeight(pnlIO);
				SetPanelHeight(pnlGraphics);
				_bTransposeFlag = false;
			}
			else
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Bottom;				
				splitter1.Dock =System.Windows.Forms.DockStyle.Bottom;					
				splitter1.Height = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;				
				SetPanelHeight(pnlIO);
				SetPanelHeight(pnlGraphics);
				_bTransposeFlag = true;
			}
		}
		/// <summary>
		/// Replaces pnlIO's content with an item chosen from a ScreenListView; Open then records
		/// the item in queryID and type1. Cancelling leaves the pane untouched.
		/// </summary>
		public void OpenQuery()
		{
			ScreenListView screenListView = new ScreenListView(1);
			DialogResult dlgResult = screenListView.ShowDialog(this);
			if (dlgResult == DialogResult.OK)
			{
				pnlIO.Controls.Clear();
				ListItem listItem = screenListView.SelectedItemObj;
				Open(listItem, pnlIO, "IO");
			}

		}

		/// <summary>
		/// Graphics-pane counterpart of OpenQuery: the chosen item replaces pnlGraphics's content
		/// and is recorded in viewID and type2.
		/// </summary>
		public void OpenView()
		{
			ScreenListView screenListView = new ScreenListView(1);
			DialogResult dlgResult = screenListView.ShowDialog(this);
			if (dlgResult == DialogResult.OK)
			{
				
				pnlGraphics.Controls.Clear();
 
				ListItem listItem = screenListView.SelectedItemObj;
				Open(listItem, pnlGraphics, "Graphics");
               
			}
		}
		public bool SupportsOpenCompositeView()
		{			
			return false;			
		}
		public bool SupportsTransposeView()
		{			
			return false;			
		}
		public bool SupportsOpenQuery()
		{			
			return false;			
		}
		public bool SupportsOpenView()
		{			
			return false;			
		}
		public bool SupportsCompositeView()
		{			
			return true;			
		}
		public bool PerformDirtyChk
		{			
			get
			{
				return true;
			}
		}
		#endregion
		
		#region Edit

		
		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{			
			return false;			
		}

		public void PrintPreview()
		{
		}

		#endregion

		#region ILRRUIContainer Members

		public void ClearSort()
		{
		}

		public bool SupportsClearSort()
		{
			return false;
		}

		public void Refresh()
		{
		}

		/// <summary>
		/// Saving needs content recorded for both panes, so the call does nothing while viewID or
		/// queryID is null. The save dialog opens with the current composite view name as its
		/// default.
		/// </summary>
		public void Save()
		{
			if (viewID != null && queryID!=null)
			{

				SaveQueryForm saveQuery = new SaveQueryForm(_currentCompositeViewName, "Composite View", "CompositeViews");
				DialogResult dlgResult = saveQuery.ShowDialog(this);
				if (dlgResult == DialogResult.OK)
				{
					SaveCompositeView(saveQuery);
				}
			}
		}

		/// <summary>
		/// Writes the two panes' IDs and types as a composite view record. When the chosen name
		/// already exists and the user agrees to overwrite, the old record, its search group level
		/// and its group link are deleted, but their ID and UserSettingsID are kept so the
		/// replacement reuses them. The record is then committed, filed under the level picked in
		/// the dialog, and committed a second time with the layout key from
		/// SaveCompositeViewSettings.
		/// </summary>
		private void SaveCompositeView(SaveQueryForm saveQuery)
		{
			this._currentCompositeViewName = saveQuery.queryName;
			string userSettingsID = null;
			string compositeViewID = null;			
			BELLATORCompositeViews compositeViews = BELLATORModel.ChildModel.CompositeViews;

			// Names are compared exactly; answering No to the overwrite question ends the whole
			// save before anything is written.
			if (compositeViews.Count > 0)
			{
				foreach (BELLATORCompositeView viewKey in compositeViews)
				{
					if (viewKey.Name == saveQuery.queryName)
					{
						DialogResult res = BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (res == DialogResult.No)
						{
							return;
						}
						else
						{
							// The old identity is read before deletion so the new record, level
							// and link take over the same ID and any existing layout key.
							compositeViewID = viewKey.ID;
							userSettingsID = viewKey.UserSettingsID;
						
							viewKey.ObjectState = DBOperation.Delete;
							_bellatorApp.DBManagerObj.CommitObject(viewKey);

							BELLATORSearchGroupLevel searchGrpLevel =
								BELLATORModel.SearchGroupLevels.GetLevelFromID(viewKey.ID);
							if (searchGrpLevel != null)
							{
								searchGrpLevel.ObjectState = DBOperation.Delete;
								_bellatorApp.DBManagerObj.CommitObject(searchGrpLevel);
							}
							BELLATORSearchGroupLevelLink link = new BELLATORSearchGroupLevelLink();
							// The link row is looked up by ChildID, the composite view's ID, which
							// is quoted through EscapeSqlValue.
							_bellatorApp.DBManagerObj.PopulateObject(
								link,
								typeof(BELLATORSearchGroupLevelLink),
								" where ChildID = '" + EscapeSqlValue(viewKey.ID) + "'");
							
							if (link != null)
							{
								link.ObjectState = DBOperation.Delete;
								_bellatorApp.DBManagerObj.CommitObject(link);
							}

							viewKey.ObjectState = DBOperation.Delete;
							BELLATORModel.ChildModel.CompositeViews.Remove(viewKey);
							// The search stops at the first match, which also ends the foreach
							// right after that item is removed from the collection being
							// enumerated.
							break;

						}

					}
				}
			}

			// Only the overwrite path sets ID and UserSettingsID explicitly; otherwise they keep
			// whatever values the new BELLATORCompositeView object has.
			BELLATORCompositeView newCompView = new BELLATORCompositeView();
			if (compositeViewID != null)
				newCompView.ID = compositeViewID;

			if (userSettingsID != null)
				newCompView.UserSettingsID = userSettingsID;
			
			newCompView.Name = saveQuery.queryName;
			newCompView.Description = saveQuery.queryDesc;
			newCompView.ViewID = viewID;
			newCompView.QueryID = queryID;
			newCompView.Type1 = type1;
			newCompView.Type2 = type2;
			
			// The first commit stores the pane IDs and types; the level and link built below read
			// newCompView.ID after it.
			_bellatorApp.DBManagerObj.CommitObject(newCompView);

			BELLATORModel.ChildModel.CompositeViews.Add(newCompView);

			// Each saved composite view gets a search group level with the same ID and type
			// CompositeViews, carrying the name, description and published flag from the dialog,
			// and a link making it a child of the level chosen there.
			BELLATORSearchGroupLevel lvl = new BELLATORSearchGroupLevel();
			lvl.LevelID = newCompView.ID;
			lvl.Name = saveQuery.queryName;
			lvl.Description = saveQuery.queryDesc;
			lvl.Type = "CompositeViews";
			lvl.IsPublished = saveQuery.IsPublished;
			lvl.ObjectState = DBOperation.Add;

			BELLATORSearchGroupLevelLink linkLevel = new BELLATORSearchGroupLevelLink();
			linkLevel.ChildID = newCompView.ID;
			linkLevel.ParentID = saveQuery.SelectedLevel.LevelID;
			linkLevel.ObjectState = DBOperation.Add;

			_bellatorApp.DBManagerObj.CommitObject(lvl);
			_bellatorApp.DBManagerObj.CommitObject(linkLevel);
			BELLATORModel.ChildModel.SearchGroupLevels.Add(lvl);

			// _compositeViewID is set before the layout is saved so that CompositeView_Closing can
			// find this record later; the returned layout key becomes UserSettingsID and the
			// record is committed again as an update.
			_compositeViewID = newCompView.ID;
			string layout = ApplicationPersistanceUtil.SaveCompositeViewSettings(this, newCompView, _bellatorApp);
			newCompView.UserSettingsID = layout;
			newCompView.ObjectState = DBOperation.Update;
			_bellatorApp.DBManagerObj.CommitObject(newCompView);

			BELLATORMessagBox.ShowMessage("SID_COMPOSITEVIEW_SAVED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
		{
		}

		public void ClearFilter()
		{
		}

		public void InsertNewRows()
		{
		}

		public void ImportToExcel()
		{
		}

		public void Export()
		{
		}

		public void SelectionPaste()
		{
		}

		public void RightLevel()
		{
		}

		public void LeftLevel()
		{
		}

		public void UpLevel()
		{
		}

		public void DownLevel()
		{
		}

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

		public bool SupportsExport()
		{
			return false;
		}

		public bool SupportsSave()
		{
			return true;
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsClearFilter()
		{
			return false;
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		#endregion

		public bool SupportsLevel()
		{
			return false;
		}

		#region ILRRUIContainer Members

		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return this._parentTabControl;
			}
			set
			{
				this._parentTabControl = value;
			}
		}

		public System.Windows.Forms.TabPage ParentTabPage
		{
			get
			{
				return this._parentTabPage;
			}
			set
			{
				this._parentTabPage = value;
			}
		}
		/// <summary>
		/// Normalises and applies the zoom combo text. The percent sign and surrounding spaces are
		/// removed, the number is parsed with SymConverter.Culture and cut to its integer part, so
		/// 150% gives 150 and is written back as 150%. That value goes to the last clicked canvas,
		/// if there is one. Text that fails to parse is replaced by _lastZoom and the error is
		/// logged.
		/// </summary>
		private void Zoom()
		{
			try
			{
				double wf = double.Parse(comboBoxBarItemZoom.TextBoxValue.Replace("%", "").Trim(), SymConverter.Culture);
				int w = (int)wf;
                comboBoxBarItemZoom.TextBoxValue = w.ToString(SymConverter.Culture) + "%";
				if (this._zoomCanvas != null)
				{
					this._zoomCanvas.Zoom(w.ToString());
				}
			}
			catch (Exception ex)
			{
                comboBoxBarItemZoom.TextBoxValue = this._lastZoom.ToString(SymConverter.Culture) + "%";
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(ExcelView), "buttonZoom_Click Event:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
			}
		}

		#endregion

		#region Common Methods
		/// <summary>
		/// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
		/// a'b becomes a''b. Null passes through, and concatenating null into the filter strings
		/// below yields an empty string.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Loads one pick-list item into pnl. The slot is decided by name: a panel named pnlIO
		/// releases gmsType1's canvas and any other releases gmsType2's, and the overview is hidden
		/// until a canvas is clicked. ListItemType then selects the loader, and panelType IO or
		/// Graphics decides whether the ID and type go to queryID/type1 or viewID/type2. An
		/// unrecognised item type adds nothing to the pane.
		/// </summary>
		void Open(ListItem listItem, Panel pnl, string panelType)
		{
			if (pnl.Name == "pnlIO")
			{
				ClearGraphicsManagersType1();
				dockingManager1.SetDockVisibility(overviewControl1, false);
			}
			else
			{
				ClearGraphicsManagersType2();
				dockingManager1.SetDockVisibility(overviewControl1, false);
			}
			switch (listItem.ListItemType)
			{
				case "Query":
					{
						BELLATORSearchCriteria query = listItem.ListItemObject as BELLATORSearchCriteria;

						// The IDs are recorded even when the query returns no panels, after the
						// invalid-query message; the main frame's results filter bar is made
						// visible in either case.
						ArrayList alArray = OpenQueryForSearchID(query.ID);
						if (alArray != null && alArray.Count > 0)
						{
							SetPanel(alArray, pnl);
						}
						else
						{
							BELLATORMessagBox.ShowMessage(this, "SID_INVALID_QUERY", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}

						if (panelType == "IO")
						{
							queryID = query.ID;
							type1 = "Query";
						}
						else
						{
							viewID = query.ID;
							type2 = "Query";
						}
						
						Bar resultsFilterBar = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
						this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(resultsFilterBar, true);
						break;
					}
				case "Graphics":
					{
						// The saved view ID loads a canvas through the pane's own manager. The
						// returned wrapper panel holds the canvas as its only child, which is why
						// Controls[0] receives the click handler that drives zoom and the
						// overview. Nothing is recorded when loading failed and null came back.
						BELLATORSavedView savedView = listItem.ListItemObject as BELLATORSavedView;
						Panel aPanel = null;
						if (pnl.Name == "pnlIO")
							 aPanel = OpenFilesForType1(savedView.ID);
						else
							aPanel = OpenFilesForType2(savedView.ID);
						if (aPanel != null)
						{
							aPanel.Controls[0].Click += new EventHandler(pnl1_Click);
							aPanel.Dock = DockStyle.Fill;
							pnl.Controls.Add(aPanel);
							pnl.BackColor = aPanel.BackColor;
							if (panelType == "IO")
							{
								queryID = savedView.ID;
								type1 = "Graphics";
							}
							else
							{
								viewID = savedView.ID;
								type2 = "Graphics";
							}
						}
						
						break;
					}
				case "CompositeViews":
					{
						// A nested composite view: a separate CompositeView is built for the child
						// slot, its pnlFull is moved into pnl, and only then is the record opened
						// on that instance so its panes fill in place. Every canvas now under pnl
						// gets the zoom click handler. Any panelType other than IO or Graphics
						// instead replaces this form's own panes with the chosen view.
						BELLATORCompositeView cview = listItem.ListItemObject as BELLATORCompositeView;
						if (panelType == "IO" || panelType == "Graphics")
						{
							CompositeView cv = null;
							if (panelType == "IO")
								cv = new CompositeView(true);
							else
								cv = new CompositeView(false);

							Control[] ctll = cv.Controls.Find("pnlFull", true);
							if (ctll.Length > 0)
							{
								foreach (Control parentControl in ctll)
								{
									if (parentControl.Name == "pnlFull")
									{
										pnl.Controls.Add(parentControl);
									}
								}
							}

							
							cv.OpenCompositeView(cview);
							if (panelType == "IO")
							{

								queryID = cview.ID;
								type1 = "CompositeViews";
							}
							else
							{
								viewID = cview.ID;
								type2 = "CompositeViews";
							}
							SetCanvasClickEventForInnerCVs(pnl);
						}
						else
							OpenCompositeView(cview);

						break;
					}

				case "ExcelView":
					{
						// ExcelView.Open builds the panel for the ID, and that panel fills the
						// pane.
						BELLATORExcelView exceview = listItem.ListItemObject as BELLATORExcelView;
						ExcelView ev = new ExcelView();
						Panel exlvpl = ev.Open(exceview.ID);
						exlvpl.Dock = DockStyle.Fill;
						pnl.Controls.Add(exlvpl);
						if (panelType == "IO")
						{
							queryID = exceview.ID;
							type1 = "ExcelView";
						}
						else
						{
							viewID = exceview.ID;
							type2 = "ExcelView";
						}

						break;
					}
				case "UnifiedView":
					{
						BELLATORUnifiedViewSearchCrtiteria UnView = listItem.ListItemObject as BELLATORUnifiedViewSearchCrtiteria;

						// Panels are added only when the unified view returns some; unlike the
						// Query case no message is shown when it returns none, and the IDs are
						// recorded either way.
						ArrayList arrCollection = openUnifiedViewForSearchID(UnView.ID);
						if (arrCollection != null && arrCollection.Count > 0)
						{
							SetPanel(arrCollection, pnl);
						}

						if (panelType == "IO")
						{
							queryID = UnView.ID;
							type1 = "UnifiedView";
						}
						else
						{
							viewID = UnView.ID;
							type2 = "UnifiedView";
						}

						break;
					}
			}
		}

		/// <summary>
		/// Attached to every canvas this form shows. A canvas sender becomes the zoom target, the
		/// combo is enabled and shows its current magnification, for example 100%, and the overview
		/// is shown; any other sender clears the target, hides the overview and disables the combo.
		/// </summary>
		private void pnl1_Click(object sender, EventArgs e)
		{
			Valnoria.Lightridge.LRRUI.Controls.Canvas canvasCtrl = sender as Valnoria.Lightridge.LRRUI.Controls.Canvas;
			_zoomCanvas = canvasCtrl;
			if (canvasCtrl != null)
			{
				this.comboBoxBarItemZoom.Enabled = true;
				comboBoxBarItemZoom.TextBoxValue = canvasCtrl.View.Magnification + "%";
				dockingManager1.SetDockVisibility(overviewControl1, true);
			}
			else
			{
				dockingManager1.SetDockVisibility(overviewControl1, false);
				this.comboBoxBarItemZoom.Enabled = false;
			}
		}

		/// <summary>
		/// Loads the saved view fileID onto a new canvas for pnlIO. A fresh graphics manager is
		/// created in gmsType1, the canvas takes its file name, description and ID from the saved
		/// view record, symbols are bound and the pane's events wired, and the canvas is wrapped in
		/// a new panel whose only child it is. Callers depend on that single child when they attach
		/// the click handler.
		/// </summary>
		Panel OpenFilesForType1(string fileID)
		{
			try
			{
				gmsType1.CreateGraphicsManager();
				Valnoria.Lightridge.LRRUI.Controls.Canvas canvas = gmsType1.ActiveManager.LoadCanvas(fileID);
				// The whole saved view collection is reloaded from the database on every open and
				// then searched by ID for this canvas's name and description.
				bellatorSavedViews.Clear();
				_bellatorApp.DBManagerObj.PopulateCollection(bellatorSavedViews);
				BELLATORSavedView bellatorSaveView = bellatorSavedViews.GetSavedViewFromID(fileID);
				canvas.FileDescription = bellatorSaveView.SavedViewDescription;
				canvas.FileName = bellatorSaveView.SavedViewName;
				canvas.FileID = bellatorSaveView.ID;
				canvas.Name = fileID;
				// Symbols are bound in OPEN mapping mode as an OPERATOR, using the modes gmsType1
				// currently has selected; the events are wired only once loading has got this far.
				gmsType1.ActiveManager.BindSymbols(gmsType1.SelectedModes, GraphicsManagers.PropertiesMappingMode.OPEN, GraphicsManagers.UserMode.OPERATOR);
				WireGmsType1Events();
				Panel aPanel = new Panel();
				aPanel.Controls.Add(canvas);
				canvas.View.BackgroundColor = canvas.Model.BackgroundStyle.Color;

				return aPanel;

			}
			catch (Exception ex)
			{
				// Any failure is logged at FATAL and gives null, which callers treat as nothing to
				// show.
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CompositeView), ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
				return null;
			}
		}

		/// <summary>
		/// Releases pnlIO's canvas: its data bindings are removed, the manager is dropped by ID and
		/// the pane's events are unwired. With no active manager it does nothing, so it can run
		/// before anything has been opened.
		/// </summary>
		void ClearGraphicsManagersType1()
		{
			if (gmsType1.ActiveManager != null)
			{
				gmsType1.ActiveManager.BELLATORBindingManagerObj.RemoveBinding();
				gmsType1.RemoveGraphicsManager(gmsType1.ActiveManager.ID);
				UnWireGmsType1Events();
			}
		}

		/// <summary>
		/// Same as OpenFilesForType1, but through gmsType2 for pnlGraphics.
		/// </summary>
		Panel OpenFilesForType2(string fileID)
		{
			try
			{
				gmsType2.CreateGraphicsManager();
                Valnoria.Lightridge.LRRUI.Controls.Canvas canvas = gmsType2.ActiveManager.LoadCanvas(fileID);
				bellatorSavedViews.Clear();
				_bellatorApp.DBManagerObj.PopulateCollection(bellatorSavedViews);
				BELLATORSavedView bellatorSaveView = bellatorSavedViews.GetSavedViewFromID(fileID);
				canvas.FileDescription = bellatorSaveView.SavedViewDescription;
				canvas.FileName = bellatorSaveView.SavedViewName;
				canvas.FileID = bellatorSaveView.ID;
				canvas.Name = fileID;
				
				gmsType2.ActiveManager.BindSymbols(gmsType2.SelectedModes, GraphicsManagers.PropertiesMappingMode.OPEN, GraphicsManagers.UserMode.OPERATOR);
				WireGmsType2Events();
				Panel aPanel = new Panel();
				aPanel.Controls.Add(canvas);
				canvas.View.BackgroundColor = canvas.Model.BackgroundStyle.Color;
				return aPanel;

			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CompositeView), ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
				return null;
			}
		}

		/// <summary>
		/// pnlGraphics counterpart of ClearGraphicsManagersType1.
		/// </summary>
		void ClearGraphicsManagersType2()
		{
			if (gmsType2.ActiveManager != null)
			{
				gmsType2.ActiveManager.BELLATORBindingManagerObj.RemoveBinding();
				gmsType2.RemoveGraphicsManager(gmsType2.ActiveManager.ID);
				UnWireGmsType2Events();
			}
		}

		/// <summary>
		/// Subscribes pnlIO's handlers to gmsType1. UnWireGmsType1Events removes them with new
		/// delegate instances, which works because delegates compare equal when target and method
		/// match. Each wire has to be paired with one unwire, or a handler would run once per extra
		/// subscription.
		/// </summary>
		void WireGmsType1Events()
		{
			gmsType1.LabelPropertyValueChanged+=new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gmsType1_LabelPropertyValueChanged);
			gmsType1.MouseEnter+=new NodeMouseEventHandler(gmsType1_MouseEnter);
			gmsType1.ShowAttributeDetails+=new EventHandler(gmsType1_ShowAttributeDetails);						
			gmsType1.SelectDisplayUOM+=new EventHandler(gmsType1_SelectDisplayUOM);
		    gmsType1.ViewTrend +=new EventHandler(gmsType1_ViewTrend);
			gmsType1.LabelDoubleClick+=new NodeMouseEventHandler(gmsType1_LabelDoubleClick);
			gmsType1.OverrideValueClick+=new EventHandler(gmsType1_OverrideValueClick);
			// The diagram double-click hookup only takes place when diagram1 has been assigned.
			if (this.diagram1 != null)
				this.diagram1.EventSink.NodeDoubleClick +=new NodeMouseEventHandler(diagram1_NodeDoubleClick);
		}

        /// <summary>
        /// Opens the link carried by a double-clicked symbol on pnlIO's canvas. A click whose last
        /// hit node is a BELLATORLabel is ignored, and only nodes whose direct base class is Symbol
        /// are considered; their Link property is read by reflection and handed to OpenLink when it
        /// holds a GraphicalLink.
        /// </summary>
        private void gmsType1_NodeDoubleClick(object sender, NodeMouseEventArgs evtArgs)
        {
            if (this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() != typeof(Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel))
            {
                if (evtArgs.Node.GetType().BaseType == typeof(Syncfusion.Windows.Forms.Diagram.Symbol))
                {
                    Valnoria.LightRidge.BusinessObjects.GraphicalLink gphLink = evtArgs.Node.GetType().GetProperty("Link").GetValue(evtArgs.Node, null) as Valnoria.LightRidge.BusinessObjects.GraphicalLink;
                    if (gphLink != null)
                    {
                       OpenLink(gphLink);
                    }
                }
            }
        }
		
		void UnWireGmsType1Events()
		{
			gmsType1.LabelPropertyValueChanged-=new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gmsType1_LabelPropertyValueChanged);
			gmsType1.MouseEnter-=new NodeMouseEventHandler(gmsType1_MouseEnter);
			gmsType1.ShowAttributeDetails-=new EventHandler(gmsType1_ShowAttributeDetails);						
			gmsType1.SelectDisplayUOM-=new EventHandler(gmsType1_SelectDisplayUOM);
			gmsType1.ViewTrend -=new EventHandler(gmsType1_ViewTrend);
			gmsType1.LabelDoubleClick-=new NodeMouseEventHandler(gmsType1_LabelDoubleClick);
			gmsType1.OverrideValueClick-=new EventHandler(gmsType1_OverrideValueClick);
			if (this.diagram1 != null)
				this.diagram1.EventSink.NodeDoubleClick -=new NodeMouseEventHandler(diagram1_NodeDoubleClick);
		}

		/// <summary>
		/// pnlGraphics counterpart of WireGmsType1Events, subscribing the gmsType2 handlers.
		/// </summary>
		void WireGmsType2Events()
		{
			gmsType2.LabelPropertyValueChanged+=new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gmsType2_LabelPropertyValueChanged);
			gmsType2.MouseEnter+=new NodeMouseEventHandler(gmsType2_MouseEnter);
			gmsType2.ShowAttributeDetails+=new EventHandler(gmsType2_ShowAttributeDetails);						
			gmsType2.SelectDisplayUOM+=new EventHandler(gmsType2_SelectDisplayUOM);
			gmsType2.ViewTrend +=new EventHandler(gmsType2_ViewTrend);
			gmsType2.LabelDoubleClick+=new NodeMouseEventHandler(gmsType2_LabelDoubleClick);
			gmsType2.OverrideValueClick+=new EventHandler(gmsType2_OverrideValueClick);
			if (this.diagram1 != null)
				this.diagram1.EventSink.NodeDoubleClick +=new NodeMouseEventHandler(diagram1_NodeDoubleClick);
		}

		/// <summary>
		/// Same link-opening logic as gmsType1_NodeDoubleClick, except that the label test reads
		/// the last hit node from gmsType2's canvas.
		/// </summary>
		private void diagram1_NodeDoubleClick(Syncfusion.Windows.Forms.Diagram.NodeMouseEventArgs evtArgs)
		{
            if (this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() != typeof(Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel))
            {
                if (evtArgs.Node.GetType().BaseType == typeof(Syncfusion.Windows.Forms.Diagram.Symbol))
                {
                    Valnoria.LightRidge.BusinessObjects.GraphicalLink gphLink = evtArgs.Node.GetType().GetProperty("Link").GetValue(evtArgs.Node, null) as Valnoria.LightRidge.BusinessObjects.GraphicalLink;
                    if (gphLink != null)
                    {
                        OpenLink(gphLink);
                    }
                }
            }
		}
		
		void UnWireGmsType2Events()
		{
			gmsType2.LabelPropertyValueChanged-=new Valnoria.LightRidge.BusinessObjects.PropertyChanged(gmsType2_LabelPropertyValueChanged);
			gmsType2.MouseEnter-=new NodeMouseEventHandler(gmsType2_MouseEnter);
			gmsType2.ShowAttributeDetails-=new EventHandler(gmsType2_ShowAttributeDetails);						
			gmsType2.SelectDisplayUOM-=new EventHandler(gmsType2_SelectDisplayUOM);
			gmsType2.ViewTrend -=new EventHandler(gmsType2_ViewTrend);
			gmsType2.LabelDoubleClick-=new NodeMouseEventHandler(gmsType2_LabelDoubleClick);
			gmsType2.OverrideValueClick-=new EventHandler(gmsType2_OverrideValueClick);
			if (this.diagram1 != null)
				this.diagram1.EventSink.NodeDoubleClick -=new NodeMouseEventHandler(diagram1_NodeDoubleClick);
		}

		

		/// <summary>
		/// Reads one saved view data row by ID and returns the first row of the result. Any
		/// exception, including one raised by the lookup itself, is logged at FATAL and gives null.
		/// </summary>
		BELLATORSavedViewData GetCanvasData(string fileID)
		{
			try
			{
				string strfilter = " WHERE ID = '" + EscapeSqlValue(fileID) + "'";
				BELLATORSavedViewDatas savedViewDatas = new BELLATORSavedViewDatas();
				_bellatorApp.DBManagerObj.PopulateCollection(savedViewDatas, strfilter);
				return savedViewDatas[0];
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CompositeView), ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
				return null;
			}
		}
	
		/// <summary>
		/// Replaces pnlIO's content with a query picked from the model's search criteria without
		/// the new-query entry. Only queryID is updated here; type1 keeps whatever it held before.
		/// </summary>
		private void barItemOpenQuery_Click(object sender, EventArgs e)
		{
			_bellatorSearchCriterias = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriasWithoutNewQuery();
			CompositeFileDialog dlgOpenQuery = new CompositeFileDialog(_bellatorSearchCriterias);
			DialogResult dlgResult = dlgOpenQuery.ShowDialog(this);
			if(dlgResult == System.Windows.Forms.DialogResult.OK)
			{
				pnlIO.Controls.Clear();
				BELLATORSearchCriteria srchCrit = dlgOpenQuery.ObjSelected as BELLATORSearchCriteria;
				SetPanel(OpenQueryForSearchID(srchCrit.ID), pnlIO);
				queryID = srchCrit.ID;
			}
		}

		/// <summary>
		/// Reloads the lookup collections this form uses. _bellatorCompositeViews starts empty and is
		/// filled only when the open dialog runs.
		/// </summary>
		void InitDataSource()
		{
			if (_bellatorSiteComponents != null)
				_bellatorSiteComponents.Clear();
			if (_bellatorCompositeViews != null)
				_bellatorCompositeViews.Clear();
			if (_bellatorSearchCriteriaPropertyTypes != null)
				_bellatorSearchCriteriaPropertyTypes.Clear();
			if (_BELLATORSearchCriteriaQualifiers != null)
				_BELLATORSearchCriteriaQualifiers.Clear();
			if (_objPropertyTypes != null)
				_objPropertyTypes.Clear();

			// Search criteria come from the in-memory model; the property types, qualifiers,
			// property type list and site components below are read from the database.
			_bellatorSearchCriterias = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriasWithoutNewQuery();
			_bellatorSearchCriteriaPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();
			_BELLATORSearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
			_objPropertyTypes  = new BELLATORPropertyTypes();
             
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriteriaPropertyTypes,"",false,true);
			_bellatorApp.DBManagerObj.PopulateCollection(_BELLATORSearchCriteriaQualifiers,"",false,true);
			_bellatorApp.DBManagerObj.PopulateCollection(_objPropertyTypes, false);
			_bellatorSiteComponents = new BELLATORSiteComponents();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSiteComponents, false);
			_bellatorCompositeViews = new BELLATORCompositeViews();
		}

		/// <summary>
		/// Builds the grid for a unified view. The saved views and property results for searchID
		/// are gathered, the view's TemplateClass is instantiated as an IUnifiedGridFactory and
		/// loaded with them, and that grid becomes GridView. The two unified result windows are
		/// bound to components and attributes derived from the same data, their unselected rows are
		/// hidden at once, and the grid's panel collection is returned.
		/// </summary>
		ArrayList openUnifiedViewForSearchID(string searchID)
		{
			ArrayList alSavedView = new ArrayList();
			ArrayList alPropResult = new ArrayList();
			CommonViewUtilities.GetCollection(searchID, out alSavedView, out alPropResult);
			BELLATORUnifiedViewSearchCrtiteria objUnifiedViewSearchCrtiteria = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(searchID);
			string strTemplateClass = objUnifiedViewSearchCrtiteria.TemplateClass;
			// A missing or blank TemplateClass falls back to the GridSavedViewController class in
			// CommonViews.
			if (strTemplateClass == null || strTemplateClass.Trim() == "")
			{
				strTemplateClass = "Valnoria.LightRidge.PEAdvisor.CommonViews.GridSavedViewController";
			}
            
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library, so a TemplateClass naming a type elsewhere must carry
            // its assembly in the string.
            Type type = Type.GetType(strTemplateClass);
			IUnifiedGridFactory objIGridFactory;
			object obj = Activator.CreateInstance(type);
			objIGridFactory = obj as IUnifiedGridFactory;
			objIGridFactory.SearchQueryID = searchID;
			IUnifiedGridFactory objIGridFactory1 = objIGridFactory;
			objIGridFactory1.LoadPanel(alSavedView, alPropResult);

			BELLATORResultProperties objpropComponent = CommonViewUtilities.GetSiteComponents(alSavedView);
			BELLATORResultProperties objpropAttribute = CommonViewUtilities.GetPropeties(alPropResult);

			ArrayList arrCollec = new ArrayList();
			arrCollec.Add(objIGridFactory1);
			arrCollec.Add(objpropComponent);
			arrCollec.Add(objpropAttribute);
			IUnifiedGridFactory gFactory = arrCollec[0] as IUnifiedGridFactory;
			ArrayList arrCollection = gFactory.GetPanelCollection();

			// This grid becomes GridView, so mode changes, column moves and the unified result
			// windows act on it from now on.
			this.GridView = objIGridFactory;
			objIGridFactory.HideModes();
			_resultComponentsWindow.PropertyCollection = objpropComponent;
			_resultComponentsWindow.Text = "Result Components Window";
			_resultComponentsWindow.BindGrid();
			// Each window's SelectedProperties event hides the rows the user unselects; the two
			// calls to HideProperties and HideComponents below apply the initial unselected rows
			// straight away.
			_resultComponentsWindow.SelectedProperties += new CommonViews.ResultWindow.SelectedPropertiesChanged(_resultComponentsWindow_SelectedProperties);
			_resultComponentsWindow.Owner = this;

			_resultPropertiesWindow.PropertyCollection = objpropAttribute;
			_resultPropertiesWindow.Text = "Result Attributes Window";
			_resultPropertiesWindow.BindGrid();
			_resultPropertiesWindow.SelectedProperties += new CommonViews.ResultWindow.SelectedPropertiesChanged(_resultPropertiesWindow_SelectedProperties);
			_resultPropertiesWindow.Owner = this;

			gFactory.HideProperties(_resultPropertiesWindow.UnSelectedRecords);
			gFactory.HideComponents(_resultComponentsWindow.UnSelectedRecords);

			return gFactory.GetPanelCollection();
		}
		/// <summary>
		/// Builds the grid panels for a saved query. Site components and aggregates are fetched
		/// first; an ID unknown to the model returns null. An I/O query gets an IOScreen grid with
		/// two result windows, and any other source gets a group grid loaded from property types or
		/// qualifiers. Either way the new grid becomes GridView and its panel collection is
		/// returned.
		/// </summary>
		ArrayList OpenQueryForSearchID(string searchID)
		{
			BELLATORModes objBELLATORModes = BELLATORModel.ProjectModes;
			SearchRetrievalUtility searchRetrievalUtility = new SearchRetrievalUtility();
			BELLATORSiteComponents lstBELLATORSiteComponents = searchRetrievalUtility.PopulateSiteComponents(searchID);
			BELLATORAggregates lstBELLATORAggregates = searchRetrievalUtility.PopulateAggregates(searchID);
			Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteria objBELLATORSearchCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(searchID);
			if (objBELLATORSearchCriteria == null)
				return null;
			// A null Source counts as an empty mode string, which takes the group grid branch.
			string modeType = (objBELLATORSearchCriteria.Source == null ? "" : objBELLATORSearchCriteria.Source.ToString(SymConverter.Culture));
			if (modeType == "I/O")
			{
				string gridType = objBELLATORSearchCriteria.TemplateClass;
				// Older view class names are mapped to the IOScreen controller classes; any other
				// TemplateClass is used unchanged.
				switch (gridType)
				{
					case "Valnoria.LightRidge.PEAdvisor.GridSimpleView":
						gridType = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController";
						break;
					case "Valnoria.LightRidge.PEAdvisor.GridTransposedView":
						gridType = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedViewController";
						break;

					case "Valnoria.LightRidge.PEAdvisor.GridSimpleGroupedModeView":
						gridType = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleGroupedModeViewController";
						break;

					case "Valnoria.LightRidge.PEAdvisor.GridTransposedGroupedModeView":
						gridType = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedGroupedModeViewController";
						break;
				}

				Type type = Type.GetType(gridType);

				object obj = Activator.CreateInstance(type);
				this.GridView = obj;
				IGridFactory iGridFactory = obj as IGridFactory;

				ArrayList arrCollection = new ArrayList();
				arrCollection.Add(lstBELLATORSiteComponents);
				arrCollection.Add(lstBELLATORAggregates);
				// The query's stored user settings key is handed to the grid's search query before
				// the panel is loaded.
				iGridFactory.SearchQuery.SearchQuery.UserSettingsID = objBELLATORSearchCriteria.UserSettingsID;

				BELLATORSearchCriteriaItemProperties objBELLATORSearchCriteriaItemProperties = new BELLATORSearchCriteriaItemProperties();

				_bellatorApp.DBManagerObj.PopulateCollection(objBELLATORSearchCriteriaItemProperties, " where SearchCriteriaID = '" + EscapeSqlValue(searchID) + "'", false, true);

				iGridFactory.LoadPanel(arrCollection, objBELLATORSearchCriteriaItemProperties);

				// Two result windows are built from the same site components and aggregates: one
				// lists properties and one lists components, and each hides unselected rows in the
				// I/O grid through its SelectedProperties event.
				BELLATORResultProperties objpropWindow = SearchRetrievalUtility.ShowPropertiesWindow(lstBELLATORSiteComponents, lstBELLATORAggregates);

				_rsProperties.PropertyCollection = objpropWindow;
				_rsProperties.Text = "Result Properties Window";
				_rsProperties.BindGrid();
				_rsProperties.SelectedProperties += new IOScreen.ResultPropertiesWindow.SelectedPropertiesChanged(_rsProperties_SelectedProperties);
				_rsProperties.Owner = this;


				BELLATORResultProperties objpropwindowcomponents = SearchRetrievalUtility.ShowComponents(lstBELLATORSiteComponents, lstBELLATORAggregates);

				_rsComponents.PropertyCollection = objpropwindowcomponents;
				_rsComponents.Text = "Result Components Window";
				_rsComponents.BindGrid();
				_rsComponents.SelectedProperties += new IOScreen.ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
				_rsComponents.Owner = this;

				iGridFactory.HideProperties(_rsProperties.UnSelectedRecords);
				iGridFactory.HideComponents(_rsComponents.UnSelectedRecords);

				return iGridFactory.GetPanelCollection();
			}
			else
			{

				// Group grid branch: TemplateClass is instantiated unchanged and used through
				// IGroupGridFactory.
				Type type = Type.GetType(objBELLATORSearchCriteria.TemplateClass);
				
				object obj = Activator.CreateInstance(type);
				this.GridView = obj;
				GroupProperties.IGroupGridFactory iGroupGridFactory = obj as GroupProperties.IGroupGridFactory;

				BELLATORLookUpQualifiers lstBELLATORLookUpQualifiers = new BELLATORLookUpQualifiers();

				BELLATORSiteComponents allBELLATORSiteComponents = BELLATORModel.SiteComponentsObj;
				BELLATORSiteComponents lstBELLATORSiteComponents_New = new BELLATORSiteComponents();
				string lstSearchCriteriaQualifiersID = "";
				ArrayList arrCollection = new ArrayList();
                // Entries returned by the search are resolved to the full site component objects
                // held by the model.
                foreach (BELLATORSiteComponent objsiteComponentID in lstBELLATORSiteComponents)
                {
                    BELLATORSiteComponent objSiteComp = allBELLATORSiteComponents.GetSiteComponentByID(objsiteComponentID.SiteComponentID);
                    lstBELLATORSiteComponents_New.Add(objSiteComp);
                }
                
                BELLATORSearchCriteriaPropertyTypes allBELLATORSearchCriteriaPropertyTypes = _bellatorSearchCriteriaPropertyTypes.FilterBySearchCriteriaID(objBELLATORSearchCriteria.ID);

				// The first property type decides the loader input. Data arrays pass property
				// types then site components; otherwise the qualifiers linked to this query are
				// loaded and the input is site components then qualifiers. With no property types
				// the collection handed to LoadPanel stays empty.
				if (allBELLATORSearchCriteriaPropertyTypes.Count > 0)
				{
					BELLATORSearchCriteriaPropertyType objBELLATORSearchCriteriaPropertyType = allBELLATORSearchCriteriaPropertyTypes[0];
					BELLATORPropertyType objBELLATORPropertyType = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(objBELLATORSearchCriteriaPropertyType.PropertyType);
					//Added for queries with data arrays.
					if (objBELLATORPropertyType != null && objBELLATORPropertyType.IsDataArray == true)
					{
						BELLATORPropertyTypes bellatorPropertyTypes = new BELLATORPropertyTypes();
						foreach (BELLATORSearchCriteriaPropertyType searchCriteriaPropertyType in allBELLATORSearchCriteriaPropertyTypes)
						{
							BELLATORPropertyType ppe = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(searchCriteriaPropertyType.PropertyType);

							bellatorPropertyTypes.Add(ppe);
						}
						arrCollection.Add(bellatorPropertyTypes);
						arrCollection.Add(lstBELLATORSiteComponents_New);
					}

					else
					{
						BELLATORSearchCriteriaQualifiers objBELLATORSearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
						_bellatorApp.DBManagerObj.PopulateCollection(objBELLATORSearchCriteriaQualifiers,"",false,true);
						BELLATORSearchCriteriaQualifiers objBELLATORSearchCriteriaQualifiers1 = objBELLATORSearchCriteriaQualifiers.FilterBySearchCriteriaID(searchID);
						
						// Builds the quoted, comma-separated list for the IN clause; qualifier IDs
						// Q1 and Q2 give 'Q1','Q2'.
						foreach (BELLATORSearchCriteriaQualifier objID in objBELLATORSearchCriteriaQualifiers1)
						{
							if (lstSearchCriteriaQualifiersID == "")
							{
								lstSearchCriteriaQualifiersID = "'" + EscapeSqlValue(objID.QualifierID) + "'";
							}
							else
								lstSearchCriteriaQualifiersID = (lstSearchCriteriaQualifiersID + ",'" + EscapeSqlValue(objID.QualifierID) + "'");
						}
                        _bellatorApp.DBManagerObj.PopulateCollection(lstBELLATORLookUpQualifiers," WHERE LookupQualifierID IN (" + lstSearchCriteriaQualifiersID + ")", false);
								
						arrCollection.Add(lstBELLATORSiteComponents_New);
						arrCollection.Add(lstBELLATORLookUpQualifiers);
					}
				}

				// The per-query UI units of measure are loaded and passed along with the
				// collection, and modes are hidden as for the other grid kinds.
				BELLATORSearchCriteriaItemGroupPropertiesUIUOMs lstBELLATORSearchCriteriaItemGroupPropertiesUIUOMs = null;
				lstBELLATORSearchCriteriaItemGroupPropertiesUIUOMs = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
				_bellatorApp.DBManagerObj.PopulateCollection(lstBELLATORSearchCriteriaItemGroupPropertiesUIUOMs, " where SearchCriteriaID = '" + EscapeSqlValue(searchID) + "'");
                
				iGroupGridFactory.LoadPanel(arrCollection, lstBELLATORSearchCriteriaItemGroupPropertiesUIUOMs);
				iGroupGridFactory.HideModes();
				return iGroupGridFactory.GetPanelCollection();
			}
		}

		/// <summary>
		/// Stacks the grid panels in the container. Each gets an equal share of the height, and
		/// panels are added from last to first with a splitter after every one except the final
		/// panel. With three panels in a 300-pixel container each is 100 high and the controls end
		/// up as panel 2, splitter, panel 1, splitter, panel 0. The first control added, panel 2
		/// here, then fills the remaining space. A null or empty collection only shows the
		/// invalid-query message.
		/// </summary>
		void SetPanel(ArrayList pnlCollection, Panel pnlGridContainer)
		{
			if (pnlCollection == null || pnlCollection.Count == 0)
			{
				BELLATORMessagBox.ShowMessage(this, "SID_INVALID_QUERY", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
				
			}
			else
			{
				int iPanelHeight = pnlGridContainer.Height / pnlCollection.Count;
				int iSplitCounter = 0;

				for (int j = (pnlCollection.Count - 1); j >= 0; j--)
				{
					Panel pnl = pnlCollection[j] as Panel;
					pnl.Height = iPanelHeight;
					pnlGridContainer.Controls.Add(pnl);
					if (iSplitCounter < pnlCollection.Count - 1)
					{
						Splitter spltr = new Splitter();
						spltr.Dock = System.Windows.Forms.DockStyle.Top;
						pnlGridContainer.Controls.Add(spltr);
						iSplitCounter++;
					}
				}
				if(pnlGridContainer.Controls.Count>0)
					pnlGridContainer.Controls[0].Dock = DockStyle.Fill;
			}
		}
		/// <summary>
		/// Shares a pane's height between its Panel children, taking half the child count as the
		/// number of panels, since panels and splitters are added in alternation. For example, four
		/// children in a 400-pixel pane give two panels, each 400 minus the horizontal scroll bar
		/// height, divided by two. Only children whose exact type is Panel are resized, and fewer
		/// than two children change nothing.
		/// </summary>
		void SetPanelHeight(Panel pnl)
		{
			int controlCount = (pnl).Controls.Count / 2;
			if (controlCount != 0)
			{
				int availHeight = (pnl).Height - SystemInformation.HorizontalScrollBarHeight;
				int panelHeight = availHeight / controlCount;
                
				foreach (Control ctrl in (pnl).Controls)
				{
					if (ctrl.GetType() == typeof(Panel))
					{
						ctrl.Height = panelHeight;
					}
				}
			}
		}
		/// <summary>
		/// Walks Panel children recursively and adds the zoom click handler to each Canvas found.
		/// The walk only descends through controls that are Panels, so a canvas held in any other
		/// kind of container is not reached.
		/// </summary>
		void SetCanvasClickEventForInnerCVs(Control ctl)
		{
			if (ctl is Panel)
			{
				foreach (Control ctrl in ctl.Controls)
				{
					SetCanvasClickEventForInnerCVs(ctrl);
				}
			}
			else if (ctl is Valnoria.Lightridge.LRRUI.Controls.Canvas)
			{
				ctl.Click += new EventHandler(pnl1_Click);
			}
		}

		private object GridView
		{
			get
			{
				return _gridView;
			}
			set
			{
				_gridView = value;
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Shows a saved composite view in this form, replacing both panes. Names and IDs are taken
		/// from the record, both panes are emptied, both canvases released and the overview hidden,
		/// and then each pane is filled according to its type string. Finally the record's ID is
		/// kept for the closing-time layout save and the stored layout is applied.
		/// </summary>
		public void OpenCompositeView(BELLATORCompositeView bellatorCompView)
		{
			_currentCompositeViewName = bellatorCompView.Name;
			viewID = bellatorCompView.ViewID;
			queryID = bellatorCompView.QueryID;
			pnlIO.Controls.Clear();
			pnlGraphics.Controls.Clear();
			ClearGraphicsManagersType1();
			ClearGraphicsManagersType2(); 
			dockingManager1.SetDockVisibility(overviewControl1, false);
			type1 = bellatorCompView.Type1;
			type2 = bellatorCompView.Type2;
			// Type1 selects how pnlIO is filled and QueryID is its source; the second switch does
			// the same for pnlGraphics with Type2 and ViewID. A type string matching no case
			// leaves that pane empty.
			switch (bellatorCompView.Type1)
			{
				case "CompositeViews":

					// The nested record is resolved from the model by ID; its pnlFull is moved
					// into pnlIO, the record is opened recursively on the separate instance, and
					// the loop stops at the first control named pnlFull.
					BELLATORCompositeView cv = BELLATORModel.ChildModel.CompositeViews.GetCompositeViewFromID(bellatorCompView.QueryID);
					CompositeView cView = new CompositeView(true);
					Control[] ctrls = cView.Controls.Find("pnlFull", true);
					if (ctrls.Length > 0)
                    {
                        foreach (Control parentControl in ctrls)
                        {
                            if (parentControl.Name == "pnlFull")
                            {
                                pnlIO.Controls.Add(parentControl);
                                cView.OpenCompositeView(cv);
                                SetCanvasClickEventForInnerCVs(pnlIO);
                                break;
                            }
                        }
					}
					break;
				case "Query":

					// SetPanel is called even for a null or empty result and then shows the
					// invalid-query message itself; the results filter bar is shown only when
					// panels came back.
					ArrayList alArray = OpenQueryForSearchID(bellatorCompView.QueryID);
					SetPanel(alArray, pnlIO);
					if (alArray != null && alArray.Count > 0)
					{
						Bar resultsFilterBar = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
						this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(resultsFilterBar, true);
					}
					break;
				case "Graphics":
					// Same canvas handling as Open: the wrapper's single child, the canvas, gets
					// the zoom click handler.
					Panel aPanel = OpenFilesForType1(bellatorCompView.QueryID);
					if (aPanel != null)
					{
						aPanel.Controls[0].Click += new EventHandler(pnl1_Click);
						aPanel.Dock = DockStyle.Fill;
						pnlIO.Controls.Add(aPanel);
					}
					break;

				case "ExcelView":
					ExcelView ev = new ExcelView();
					Panel exlvpl = ev.Open(bellatorCompView.QueryID);
					exlvpl.Dock = DockStyle.Fill;
					pnlIO.Controls.Add(exlvpl);

					break;
				case "UnifiedView":

					ArrayList arrCollec = openUnifiedViewForSearchID(bellatorCompView.QueryID);
					SetPanel(arrCollec, pnlIO);
					if (arrCollec != null && arrCollec.Count > 0)
					{
						Bar resultsFilterBar = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
						this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(resultsFilterBar, true);
					}
					break;

			}

			switch (bellatorCompView.Type2)
			{
				case "CompositeViews":
					BELLATORCompositeView cview = BELLATORModel.ChildModel.CompositeViews.GetCompositeViewFromID(bellatorCompView.ViewID);
					CompositeView cv = new CompositeView(false);
					Control[] ccCtrl = cv.Controls.Find("pnlFull", true);
					if (ccCtrl.Length > 0)
					{
						foreach (Control ctrl in ccCtrl)
						{
							if (ctrl.Name == "pnlFull")
							{
								pnlGraphics.Controls.Add(ctrl);
								cv.OpenCompositeView(cview);
								SetCanvasClickEventForInnerCVs(pnlGraphics);
								break;
							}
						}
					}
					break;
				case "Query":
					ArrayList alArray = OpenQueryForSearchID(bellatorCompView.ViewID);
					SetPanel(alArray, pnlGraphics);
					if (alArray != null && alArray.Count > 0)
					{
						Bar resultsFilterBar = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
						this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(resultsFilterBar, true);
					}
					break;
				case "Graphics":
					Panel aPanel = OpenFilesForType2(bellatorCompView.ViewID);
					if (aPanel != null)
					{
						aPanel.Controls[0].Click += new EventHandler(pnl1_Click);
						aPanel.Dock = DockStyle.Fill;
						pnlGraphics.Controls.Add(aPanel);
					}
					break;

				case "ExcelView":
					ExcelView ev = new ExcelView();
					Panel exlvpl = ev.Open(bellatorCompView.ViewID);
					exlvpl.Dock = DockStyle.Fill;
					pnlGraphics.Controls.Add(exlvpl);

					break;
				case "UnifiedView":
					ArrayList arrCollec = openUnifiedViewForSearchID(bellatorCompView.ViewID);
					SetPanel(arrCollec, pnlGraphics);
					if (arrCollec != null && arrCollec.Count > 0)
					{
						Bar resultsFilterBar = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
						this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager.GetCommandBarManager().SetBarVisibility(resultsFilterBar, true);
					}
					break;
			}
            // _compositeViewID is set and the stored layout applied only after both panes have
            // been filled.
            _compositeViewID = bellatorCompView.ID;
			ApplicationPersistanceUtil.ApplyCompositeViewSettings((Form)this, bellatorCompView, _bellatorApp);
		}

		#endregion

		/// <summary>
		/// Toolbar version of TransposeView; after the toggle it rebalances only pnlIO's
		/// sub-panels, not those of pnlGraphics.
		/// </summary>
		private void barItemTransposeView_Click(object sender, EventArgs e)
		{
			if(_bTransposeFlag)
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Right;
				pnlGraphics.Width = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Width*0.5);
				splitter1.Dock= System.Windows.Forms.DockStyle.Right;
				splitter1.Width = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;
				SetPanelHeight(pnlIO);
				_bTransposeFlag = false;
			}
			else
			{
				pnlGraphics.Dock =System.Windows.Forms.DockStyle.Bottom;
				pnlGraphics.Height = (int)(System.Windows.Forms.SystemInformation.WorkingArea.Height*0.5);
				splitter1.Dock =System.Windows.Forms.DockStyle.Bottom;
				splitter1.Height = 3;
				pnlIO.Dock = System.Windows.Forms.DockStyle.Fill;
				SetPanelHeight(pnlIO);
				_bTransposeFlag = true;
			}
		}

		/// <summary>
		/// Hides modes again on the active grid after a project mode change, trying the I/O, group
		/// and unified grid interfaces in that order.
		/// </summary>
		private void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory gridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory;
			if (gridFactory != null)
				gridFactory.HideModes();
			else
			{
				GroupProperties.IGroupGridFactory groupGridFactory = this.GridView as GroupProperties.IGroupGridFactory;
				if (groupGridFactory != null)
					groupGridFactory.HideModes();
				else
				{
					Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory unifiedGridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.CommonViews.IUnifiedGridFactory;
					if (unifiedGridFactory != null)
						unifiedGridFactory.HideModes();
				}
			}
		}

		/// <summary>
		/// Everything here runs only when _compositeViewID resolves to a record in the model: the
		/// layout is saved and committed, the mode handler removed, I/O grid bindings cleared, the
		/// query result windows unsubscribed and disposed, the property details dialog hidden, both
		/// canvases released and the composite view bar hidden. A view never opened from or saved
		/// as a record skips all of it.
		/// </summary>
		private void CompositeView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {            
			BELLATORCompositeView compView = BELLATORModel.ChildModel.CompositeViews.GetCompositeViewFromID(_compositeViewID);

            if (compView != null)
            {
	            string layout = ApplicationPersistanceUtil.SaveCompositeViewSettings(this, compView, _bellatorApp);
				compView.UserSettingsID = layout;
				compView.ObjectState = DBOperation.Update;
	            _bellatorApp.DBManagerObj.CommitObject(compView);
                
                BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);

                Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory gridFactory = this.GridView as Valnoria.LightRidge.PEAdvisor.IOScreen.IGridFactory;
                if (gridFactory != null)
                {
                    gridFactory.ClearAllBindings();
                    gridFactory.UnSubscribeReconnectCompleted();
                }

                _rsProperties.SelectedProperties -= new Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow.SelectedPropertiesChanged(_rsProperties_SelectedProperties);
                _rsComponents.SelectedProperties -= new Valnoria.LightRidge.PEAdvisor.IOScreen.ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
                _rsProperties.Dispose();
                _rsComponents.Dispose();
                _bellatorApp.LRRUIManagerObj.HidePropertyDetailsDialog();
                //Closing the GmsType1 and GmsType2.
                ClearGraphicsManagersType1();
                ClearGraphicsManagersType2();
				((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)_bellatorApp.MainFrame.MainFrameBarManager).GetCommandBarManager().SetBarVisibility(_bellatorApp.MainFrame.CompositeViewBarObj, false);
			}
		}

		#region Event Handling

		/// <summary>
		/// The overview stays hidden until a canvas is clicked.
		/// </summary>
		private void CompositeView_Load(object sender, System.EventArgs e)
		{
			this.dockingManager1.SetDockVisibility(this.overviewControl1, false);
		}

		/// <summary>
		/// The zoom combo is shared with the main frame bars, so each composite view hides it when
		/// it loses focus. Only the I/O query result windows are hidden here; Activated shows them
		/// again according to IsWindowOpen.
		/// </summary>
		private void CompositeView_Deactivate(object sender, System.EventArgs e)
		{
			comboBoxBarItemZoom.Visible = false;
			if (_rsProperties != null) _rsProperties.Hide();
			if (_rsComponents != null) _rsComponents.Hide();
		}

		private void CompositeView_Activated(object sender, System.EventArgs e)
		{
			comboBoxBarItemZoom.Visible = true;
			if (_rsProperties != null && _rsProperties.IsWindowOpen == true)
				_rsProperties.Show();
            if (_rsComponents != null && _rsComponents.IsWindowOpen == true)
                _rsComponents.Show();
		}

		/// <summary>
		/// Passes the rows unselected in the properties window to the I/O grid; other grid kinds
		/// ignore them.
		/// </summary>
		private void _rsProperties_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IGridFactory gridFactory = this.GridView as IGridFactory;
			if (gridFactory != null)
				gridFactory.HideProperties(arrayUnSelectedRecords);
		}

		/// <summary>
		/// Same as _rsProperties_SelectedProperties, but hides components instead of properties.
		/// </summary>
		private void _rsComponents_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IGridFactory gridFactory = this.GridView as IGridFactory;
			if (gridFactory != null)
				gridFactory.HideComponents(arrayUnSelectedRecords);
		}

		/// <summary>
		/// Unified view counterpart: modes are hidden again before the unselected components are
		/// hidden.
		/// </summary>
		private void _resultComponentsWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IUnifiedGridFactory unifiedFactory = this.GridView as IUnifiedGridFactory;
			if (unifiedFactory != null)
            {
                unifiedFactory.HideModes();
				unifiedFactory.HideComponents(arrayUnSelectedRecords);
            }
		}

		private void _resultPropertiesWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IUnifiedGridFactory unifiedFactory = this.GridView as IUnifiedGridFactory;
			if (unifiedFactory != null)
				unifiedFactory.HideProperties(arrayUnSelectedRecords);
			
		}

		private void gmsType1_LabelPropertyValueChanged(object sender, string propertyName)
		{
		}

		/// <summary>
		/// Shows the tooltip for the node under the mouse on pnlIO's canvas.
		/// </summary>
		private void gmsType1_MouseEnter(NodeMouseEventArgs evtArgs)
		{
			GraphicsUtilities.ActivateToolTip(evtArgs, this._toolTip, gmsType1);
		}

		/// <summary>
		/// Shows the property details dialog and fills it from gmsType1; any failure is logged
		/// instead of being thrown.
		/// </summary>
		private void gmsType1_ShowAttributeDetails(object sender, EventArgs e)
		{
			try
			{
				this._bellatorApp.LRRUIManagerObj.ShowPropertyDetailsDialog();
				this._bellatorApp.LRRUIManagerObj.UpdatePropertyDetailsPanel(this.gmsType1);		
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CompositeView), "gmsType1_LabelDoubleClick :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
			}
		}

		/// <summary>
		/// Switches the display unit for the label under the last hit node on pnlIO's canvas; grid
		/// cells are left alone. The first label of the hit node is taken, and its container's
		/// parent node is searched for the first UOM label sharing its ParentID that has both an ID
		/// and a Tag. That label's unit type is changed through GraphicsUtilities, and the search
		/// stops there.
		/// </summary>
		private void gmsType1_SelectDisplayUOM(object sender, EventArgs e)
		{
			object hitNode = this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last;
			
			if(hitNode.GetType()== typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
			{
				return;
			}

			Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel bellatorLblName = ((PathNode)this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
			PathNode p = bellatorLblName.Container.Parent as PathNode;

			if (bellatorLblName != null)
			{
				foreach (Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel bellatorLabel in p.Labels)
				{
					if (bellatorLabel.IsUOM == true
						&& bellatorLabel.ParentID == bellatorLblName.ParentID)
					{
						if (bellatorLabel.ID != null && bellatorLabel.Tag != null)
						{
							Valnoria.LightRidge.BusinessObjects.LRRUOMType uom = bellatorLabel.Tag as Valnoria.LightRidge.BusinessObjects.LRRUOMType;
							if (uom != null)
								GraphicsUtilities.ChangeUOMClick(bellatorLabel, uom.UOMTypeID);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// The clicked menu item's text is the trend key. For a grid cell the site component
		/// property is looked up by the cell's PropertyID and shown with the cell's mode and UI
		/// unit; for any other node the first label is handed to GraphicsUtilities. A sender that
		/// is not a menu item does nothing.
		/// </summary>
		private void gmsType1_ViewTrend(object sender, EventArgs e)
		{
			System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
			if (mitem != null)
			{
				string trendKey = mitem.Text;
				if (this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
				{	
					//Show the trend for site components
					Valnoria.Lightridge.LRRUI.Controls.GridCell gridCell = (Valnoria.Lightridge.LRRUI.Controls.GridCell)((PathNode)this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
					Valnoria.LightRidge.BusinessObjects.IProperty property = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gridCell.PropertyID);
					_bellatorApp.LRRUIManagerObj.ShowTrend(trendKey, property, gridCell.ModeID, gridCell.UIUOMID);
				}
				else
				{
					Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblName = (Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel)((PathNode)this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
					GraphicsUtilities.OnVeiwTrend(trendKey,lblName);
				}
			}
		}
		
		/// <summary>
		/// Same as gmsType1_ShowAttributeDetails but without the try/catch.
		/// </summary>
		private void gmsType1_LabelDoubleClick(NodeMouseEventArgs evtArgs)
		{
			this._bellatorApp.LRRUIManagerObj.ShowPropertyDetailsDialog();
			this._bellatorApp.LRRUIManagerObj.UpdatePropertyDetailsPanel(this.gmsType1);
		}

		/// <summary>
		/// Overrides the value behind the last hit node on pnlIO's canvas. For a grid cell, a site
		/// component value is paired with its property from the model by PropertyID, any other
		/// value goes through the group property path, and the cell is recoloured. For a label, a
		/// site component value takes its property from the parent label's Tag, and no recolouring
		/// follows. A null Tag does nothing.
		/// </summary>
		private void gmsType1_OverrideValueClick(object sender, System.EventArgs e)
		{
			if (this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
			{	
				Valnoria.Lightridge.LRRUI.Controls.GridCell gridCell = (Valnoria.Lightridge.LRRUI.Controls.GridCell)((PathNode)this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
				object objValue = gridCell.Tag;
				Valnoria.LightRidge.BusinessObjects.IPropertyValue property = gridCell.Tag as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
				System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
				if (objValue != null)
				{
					Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue siteCompPropValue = property as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue;
					if (siteCompPropValue != null)
					{
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty siteProp = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gridCell.PropertyID);
						GraphicsSiteComponentUtilities.OnOverrideValueClickForSiteComponent(mitem, property, siteProp);
						GraphicsUtilities.SetColor(gridCell, property);
					}
					else
					{
						GraphicsSiteComponentUtilities.OnOverrideValueClickForGroupProp(mitem, property);
						GraphicsUtilities.SetColor(gridCell, property);
					}
				}
			}
			else
			{
				Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblName = ((PathNode)this.gmsType1.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
				object objValue = lblName.Tag;

				Valnoria.LightRidge.BusinessObjects.IPropertyValue property = lblName.Tag as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
				System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
				if (objValue != null)
				{
					
					if (property  is Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue)
					{
						Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel objBELLATORParentLebel = GraphicsUtilities.GetParentLabel(lblName);
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty siteProp = objBELLATORParentLebel.Tag as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty;
						GraphicsSiteComponentUtilities.OnOverrideValueClickForSiteComponent(mitem, property,siteProp);
						
					}
					else
					{
						GraphicsSiteComponentUtilities.OnOverrideValueClickForGroupProp(mitem, property);
					}
				}
			}
		}

		private void gmsType2_LabelPropertyValueChanged(object sender, string propertyName)
		{
		}

		/// <summary>
		/// The gmsType2 handlers from here on mirror the gmsType1 ones, reading hit nodes from
		/// gmsType2's canvas and feeding dialogs from gmsType2.
		/// </summary>
		private void gmsType2_MouseEnter(NodeMouseEventArgs evtArgs)
		{
			GraphicsUtilities.ActivateToolTip(evtArgs, this._toolTip, gmsType2);

		}

		private void gmsType2_ShowAttributeDetails(object sender, EventArgs e)
		{
			try
			{
				this._bellatorApp.LRRUIManagerObj.ShowPropertyDetailsDialog();
				this._bellatorApp.LRRUIManagerObj.UpdatePropertyDetailsPanel(this.gmsType2);
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(CompositeView), "gmsType2_LabelDoubleClick :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
			}
		}

		private void gmsType2_SelectDisplayUOM(object sender, EventArgs e)
		{
            object hitNode = this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last;

            if (hitNode.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
            {
                return;
            }

            Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel bellatorLblName = ((PathNode)this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
            PathNode p = bellatorLblName.Container.Parent as PathNode;
            if (bellatorLblName != null)
            {
                foreach (Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel bellatorLabel in p.Labels)
                {
                    if (bellatorLabel.IsUOM == true
                        && bellatorLabel.ParentID == bellatorLblName.ParentID)
                    {
                        if (bellatorLabel.ID != null && bellatorLabel.Tag != null)
                        {
                            Valnoria.LightRidge.BusinessObjects.LRRUOMType uom = bellatorLabel.Tag as Valnoria.LightRidge.BusinessObjects.LRRUOMType;
                            if (uom != null)
                                GraphicsUtilities.ChangeUOMClick(bellatorLabel, uom.UOMTypeID);
                            break;
                        }
                    }
                }

			}
		}

		/// <summary>
		/// Same trend lookup as gmsType1_ViewTrend for pnlGraphics's canvas, with the menu item
		/// text as the trend key.
		/// </summary>
		private void gmsType2_ViewTrend(object sender, EventArgs e)
		{
			System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
            string trendKey = mitem.Text;
            if (this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
            {
                //Show the trend for site components
                Valnoria.Lightridge.LRRUI.Controls.GridCell gridCell = (Valnoria.Lightridge.LRRUI.Controls.GridCell)((PathNode)this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
                Valnoria.LightRidge.BusinessObjects.IProperty property = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gridCell.PropertyID);
                _bellatorApp.LRRUIManagerObj.ShowTrend(trendKey, property, gridCell.ModeID, gridCell.UIUOMID);
			}
			else
			{
				Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblName = (Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel)((PathNode)this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
				GraphicsUtilities.OnVeiwTrend(trendKey,lblName);
			}
		}

		private void gmsType2_LabelDoubleClick(NodeMouseEventArgs evtArgs)
		{
			this._bellatorApp.LRRUIManagerObj.ShowPropertyDetailsDialog();
			this._bellatorApp.LRRUIManagerObj.UpdatePropertyDetailsPanel(this.gmsType2);
		}

		/// <summary>
		/// Same override logic as gmsType1_OverrideValueClick for pnlGraphics's canvas; again only
		/// the grid cell path recolours.
		/// </summary>
		private void gmsType2_OverrideValueClick(object sender, System.EventArgs e)
		{
            if (this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last.GetType() == typeof(Valnoria.Lightridge.LRRUI.Controls.GridCell))
            {
                Valnoria.Lightridge.LRRUI.Controls.GridCell gridCell = (Valnoria.Lightridge.LRRUI.Controls.GridCell)((PathNode)this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0];
                object objValue = gridCell.Tag;
                Valnoria.LightRidge.BusinessObjects.IPropertyValue property = gridCell.Tag as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
                System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
                if (objValue != null)
                {
                    Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue siteCompPropValue = property as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue;
                    if (siteCompPropValue != null)
                    {
                        Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty siteProp = Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(gridCell.PropertyID);
                        GraphicsSiteComponentUtilities.OnOverrideValueClickForSiteComponent(mitem, property, siteProp);
                        GraphicsUtilities.SetColor(gridCell, property);
                    }
                    else
                    {
                        GraphicsSiteComponentUtilities.OnOverrideValueClickForGroupProp(mitem, property);
                        GraphicsUtilities.SetColor(gridCell, property);
                    }
                }
            }
		
			else
			{
				Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel lblName = ((PathNode)this.gmsType2.ActiveManager.CanvasObj.Controller.NodesHit.Last).Labels[0] as Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel;
				object objValue = lblName.Tag;

				Valnoria.LightRidge.BusinessObjects.IPropertyValue property = lblName.Tag as Valnoria.LightRidge.BusinessObjects.IPropertyValue;
				System.Windows.Forms.MenuItem mitem = sender as System.Windows.Forms.MenuItem;
				if (objValue != null)
				{

					if (property  is Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue)
					{
						Valnoria.Lightridge.LRRUI.Controls.BELLATORLabel objBELLATORParentLebel = GraphicsUtilities.GetParentLabel(lblName);
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty siteProp = objBELLATORParentLebel.Tag as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty;
						GraphicsSiteComponentUtilities.OnOverrideValueClickForSiteComponent(mitem, property,siteProp);
						
					}
					else
					{
						GraphicsSiteComponentUtilities.OnOverrideValueClickForGroupProp(mitem, property);
					}
				}
			}
		}


		#endregion

        /// <summary>
        /// Zoom runs on every click of the combo, applying whatever text it holds at that moment.
        /// </summary>
        private void comboBoxBarItemZoom_Click(object sender, EventArgs e)
        {
			Zoom();
        }
	    /// <summary>
	    /// Opens the target of a graphical link in its own window. The link's ID is looked up in
	    /// the model collection that matches its type, and the result is passed to the matching
	    /// BELLATORViewManager opener. A link type with no case here does nothing.
	    /// </summary>
	    private void OpenLink(Valnoria.LightRidge.BusinessObjects.GraphicalLink gphLink)
		{
			string objID = gphLink.ID;
			switch (gphLink.LinkTypeID)
			{
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.VIEW:
					{
						BELLATORSavedView objBELLATORSavedView = BELLATORModel.SavedViews.GetSavedViewFromID(objID);
						Valnoria.LightRidge.PEAdvisor.ScreenManagement.BELLATORViewManager.OpenGraphics(objBELLATORSavedView);
						break;
					}
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.QUERY:
					{
						BELLATORSearchCriteria objBELLATORSearchCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(objID);
						BELLATORViewManager.OpenQuery(objBELLATORSearchCriteria);
						break;
					}
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.UNIFIEDVIEW:
					{
						BELLATORUnifiedViewSearchCrtiteria objBELLATORUnifiedViewSearchCrtiteria = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(objID);
						Valnoria.LightRidge.PEAdvisor.ScreenManagement.BELLATORViewManager.OpenUnifiedView(objBELLATORUnifiedViewSearchCrtiteria);
						break;
					}
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.COMPOSITEVIEW:
					{
						BELLATORCompositeView objComposite = BELLATORModel.ChildModel.CompositeViews.GetCompositeViewFromID(objID);
                      	
						BELLATORViewManager.OpenCompositeView(objComposite);
						break;
					}
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.EXCELVIEW:
					{
						BELLATORExcelView bellatorExcelView = BELLATORModel.ChildModel.ExcelViews.GetExcelViewFromID(objID);
						BELLATORViewManager.OpenExcelView(bellatorExcelView);
						break;
					}
				case Valnoria.LightRidge.BusinessObjects.GraphicalLink.LinkType.MULTITREND:
					{
						BELLATORMultiAttributeTrendInfo objBELLATORMultiAttributeTrendInfo = BELLATORModel.ChildModel.MultiTrendInfosObj.GetMultiTrendFromID(objID);
						Valnoria.LightRidge.PEAdvisor.ScreenManagement.BELLATORViewManager.OpenMultiTrend(objBELLATORMultiAttributeTrendInfo);
						break;
					}
			}
		}

		private void pnlIO_Click(object sender, EventArgs e)
		{
		}

    }
}
