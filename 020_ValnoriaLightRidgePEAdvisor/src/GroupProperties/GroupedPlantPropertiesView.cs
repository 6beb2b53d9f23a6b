/*
 * Implements a Windows Forms screen for viewing grouped property values. The user ticks property
 * types, then lookup qualifiers and plant items tied to them, and the result panels built by a
 * grid controller show the values for that selection. Ticking rows in the property-type grid
 * rebuilds the qualifier master-detail grid and the plant-item grid. Execute or the transpose
 * button then checks the ticks, creates a controller, loads its panels and stacks them in
 * pnlGridContainer. Selections can be saved as search criteria and reloaded through the query
 * combo box, and Save commits edited qualifier values held by the shared model. The constructor
 * loads data before binding the grids and hands a keyed table to the static
 * BELLATORFormulaDataStore; Closing and Closed undo what it set on shared objects.
 */
namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Syncfusion.Grouping;
	using Syncfusion.Windows.Forms.Tools ;
	using Syncfusion.Windows.Forms;
	using Syncfusion.Windows.Forms.Grid.Grouping;
	using Syncfusion.Windows.Forms.Grid;
	using Syncfusion.Drawing;
	using Syncfusion.Windows.Forms.Tools.XPMenus;

	using Valnoria.LightRidge.BusinessObjects;
	using Valnoria.LightRidge.HistorianConnect;
	using Valnoria.Utils.MessageDispatcher;
	using ExceptionHandler=Valnoria.Utils.MessageLogger.Logger;
	using Valnoria.Utils.HeaderDispatcher;
	using Valnoria.Utils;
	using Valnoria.BusinessObjects;
	using Valnoria.Globals.Enums;
	using Valnoria.LightRidge.BusinessObjects.Utilities;
	using Valnoria.LightRidge.PEAdvisor.GridUtilities;
	using Valnoria.LightRidge.PEAdvisor.IOScreen;
	using Syncfusion.Windows.Forms.Grid;
	using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

	/// <summary>
	/// Acts as the active screen for the host's command bar: each ILRRUIContainer command either
	/// delegates to the current result controller in gridView, works on the criteria grids, or is
	/// an empty stub whose Supports method reports false.
	/// </summary>
	public class GroupedPlantPropertiesView : System.Windows.Forms.Form,ILRRUIContainer, ILRRUISpecificContainer
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlGroupedPropertiesOutput;
		private System.Windows.Forms.Panel pnlGroupedPropMain;
		/// <summary>
		/// Keys 0 to 6 are read by the static BELLATORFormulaDataStore. Key 6 holds whatever
		/// _objLookupQualifiers referenced when the constructor ran, so with the bool constructor,
		/// which skips InitDataSource, it holds null.
		/// </summary>
		private System.Collections.Hashtable bellatorFormulaGroupedProperties=new System.Collections.Hashtable() ;
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Replaced by a freshly populated collection in InitDataSource; the field initializer only
		/// gives InitDataSource something to clear.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties  _objLookUpProperties =new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpProperties() ;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemSave;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemCopy;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPaste;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemClear;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemDelete;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemArrangeCols;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemPrint;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItemExport;
		private System.Windows.Forms.Splitter splitter1;
		private Syncfusion.Windows.Forms.Tools.DockingManager dockingManager1;
		private System.Windows.Forms.Splitter splitter2;
		/// <summary>
		/// Data source of cmbQueryList, holding saved criteria with Source 'GP' or null that pass
		/// FilterForUserByUserID; SaveQuery swaps in a reloaded collection and rebinds the combo.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriterias _bellatorSearchCriterias;
		private System.Windows.Forms.ImageList imageList3;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.Panel pnlSeachMain;
		private System.Windows.Forms.Panel pnlQuery;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.Panel pnlSearchCriteria;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdQuality;
		private System.Windows.Forms.RadioButton rdGroupByItems;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridQualifiers;
		private System.Windows.Forms.Panel pnlGroupedProperties;
		private System.Windows.Forms.Panel pnlPlantItems;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridPlantItems;
		private System.Windows.Forms.Splitter splitter7;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGroupedProperties;
		private System.Windows.Forms.Button btnExecute;
		private System.Windows.Forms.Label lblQuery;
		private System.Windows.Forms.ComboBox cmbQueryList;
		private System.Windows.Forms.Splitter splitter5;
		private System.Windows.Forms.Panel pnlGrpPropQualifierModes;
		private System.Windows.Forms.Panel pnlGroupedProp;
		private System.Windows.Forms.Splitter splitter8;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel pnlQualifiers;
		private System.Windows.Forms.TabPage _parentTabPage;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btnTransPosed;
		private System.Windows.Forms.Button btnSaveView;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Floating results windows, reused across runs: Execute refills them, Activated shows them
		/// again if IsWindowOpen is set, and Deactivate hides them without clearing that flag.
		/// </summary>
		private ResultPropertiesWindow _rsProperties = new ResultPropertiesWindow();
		private ResultPropertiesWindow _rsComponents = new ResultPropertiesWindow();
		private GroupPropertiesSchemes _gutil = new GroupPropertiesSchemes();

		#region ILRRGridContainer Members
		/// <summary>
		/// Empty; SupportsRefresh returns false for this screen.
		/// </summary>
		public void Refresh()
		{
		}
		/// <summary>
		/// Commits only the changed qualifier-value rows of the shared model collection, so an
		/// unchanged screen reaches the "nothing saved" message without touching the database.
		/// </summary>
		public void Save()
		{
			BELLATORSiteGroupPropertyQualifierValues saveSiteGroupPropQualifValues;
			saveSiteGroupPropQualifValues=BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
			if (saveSiteGroupPropQualifValues.Count >0)
			{
				this._bellatorApp.DBManagerObj.CommitCollection(saveSiteGroupPropQualifValues);
				// On a commit error the method returns here, so the collection is not refreshed
				// and BPropertyValChanged keeps its value.
				if (saveSiteGroupPropQualifValues.HasError)
				{
					BELLATORMessagBox.ShowMessage("SID_PLANTEFFICTIVETIME_BLANK_ERROR",
						"SID_LABEL",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				else
				{
					foreach(BELLATORSiteGroupPropertyQualifierValue siteGroupPropQualifValue in saveSiteGroupPropQualifValues)
					{
						// Only saved rows whose Direction and Derivation equal these two string
						// codes are broadcast through MessagingClient; other rows are committed
						// but not announced.
						if(siteGroupPropQualifValue.Direction =="1" && siteGroupPropQualifValue.Derivation == "4")
						{
							MessagingClient.GroupedPropertyValueChanged(siteGroupPropQualifValue.LookUpQualifierID,
								siteGroupPropQualifValue.GroupPropertyID,
								siteGroupPropQualifValue.ModeID,
								siteGroupPropQualifValue.PropertyValue);
						}
					}
				}
				// Bindings are updated from the committed rows before RefreshCollection reloads
				// the model collection below.
				this._bellatorApp.SetGroupPropertyValueBinding(saveSiteGroupPropQualifValues);
				BELLATORMessagBox.ShowMessage("SID_UPDATED_QUALIFIER",
					"SID_LABEL",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			
				BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
			else
				BELLATORMessagBox.ShowMessage("SID_NODATASAVED", true);
			// Reached after a successful save and when there was nothing to save, but not after
			// the error return above.
			BPropertyValChanged=false;
			return ;
		}

		public void SaveOutput()
		{
			return;
		}
		/// <summary>
		/// The save dialog needs an executed query. Both branches show it; IsChanged is cleared
		/// only when the user confirms the dialog and the query is saved.
		/// </summary>
		public void SaveQuery()
		{
			// gridView stays null until Execute or the transpose button has created a result
			// controller.
			if(gridView == null)
			{
				MessageBox.Show("Please execute the query before saving!");
				return ;
			}

			// The dialog is prefilled with the combo text, except when the selected value is "0",
			// the blank entry Load selects at start; then it opens with an empty name.
			string queryName = cmbQueryList.Text;

			if (cmbQueryList.SelectedValue != null && cmbQueryList.SelectedValue.ToString()=="0")
				queryName = "";

			SaveQueryForm sForm = new SaveQueryForm(queryName,"Query");
			if (pnlGridContainer.Controls.Count > 1)
			{
				DialogResult dlgRes = sForm.ShowDialog();
				if(dlgRes == DialogResult.OK)
				{
					SaveQuery(sForm.queryName,sForm.queryDesc, sForm.SelectedLevel,sForm.IsPublished);
					IsChanged = false;
				}
			}
			else
			{
				DialogResult dlgRes = sForm.ShowDialog();
				if(dlgRes == DialogResult.OK)
				{
					SaveQuery(sForm.queryName,sForm.queryDesc, sForm.SelectedLevel,sForm.IsPublished);
					IsChanged = false;
				}
			}
		}
		public void CopyMasterProperties()
		{
			return;
		}
		public void Paste()
		{return;}
		public void Copy()
		{return;}
		/// <summary>
		/// Prints the result grid only; nothing happens before a query has run.
		/// </summary>
		public void Print()
		{
			if(gridView != null)
				gridView.Print();
		}
		public void Delete()
		{return;}
		public void ArrangeColumns()
		{return;}
		public void ClearFilter()
		{return;}
		public void InsertNewRows()
		{return;}
		public void ImportToExcel()
		{return;}
		/// <summary>
		/// Export is refused with a localized message when there is no result controller or it
		/// returns no export data.
		/// </summary>
		public void Export()
		{
			if (gridView != null && gridView.Export() != null)
			{
				ExportToExcel exportToExcel = new ExportToExcel(gridView.Export());
				exportToExcel.ShowDialog(this);
			}
			else
			{
				MessageBox.Show(this,HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
		}
		public void SelectionPaste()
		{return;}
		public void RightLevel()
		{return;}
		public void LeftLevel()
		{return;}
		public void UpLevel()
		{return;}
		public void DownLevel()
		{return;}
		/// <summary>
		/// The Supports methods return fixed values; for this screen export, save, print, clear
		/// filter, clear sort, results filter, page setup and UOM set change report true.
		/// </summary>
		public bool SupportsMasterPropertiesCopy()
		{return false;}
		public bool SupportsCopy()
		{
			return false;
		}
		public bool SupportsPaste()
		{return false;}
		public bool SupportsExport()
		{
			return true;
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
		{return false;}
		public bool SupportsPrint()
		{
			return true;
		}
		public bool SupportsArrangeColumns()
		{return false;}
		public bool SupportsClearFilter()
		{
			return true;
		}
		public bool SupportsInsertNewRows()
		{return false;}
		public bool SupportsImportToExcel()
		{return false;}
		public bool SupportsSelectionPaste()
		{return false;}
		public bool SupportsLevel()
		{return false;}

		public TabControl ParentTabControl
		{
			get
			{
				return _parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}
		public TabPage ParentTabPage
		{
			get
			{
				return _parentTabPage;
			}
			set
			{
				_parentTabPage = value;
			}
		}

		#endregion
		private System.Windows.Forms.ImageList imageList2;
		/// <summary>
		/// Public host of the result panels; Execute and the transpose button clear it and SetPanel
		/// fills it with the controller's panels and splitters.
		/// </summary>
		public System.Windows.Forms.Panel pnlGridContainer;
		private System.Windows.Forms.Splitter splitter6;
		/// <summary>
		/// Loaded in InitDataSource and then narrowed in BindGridGroupedProperties; the IsSelected
		/// flags on its items drive the qualifier list, the plant-item list and saved queries.
		/// </summary>
		BELLATORPropertyTypes _objPropertyTypes = null;			//Property Types
		/// <summary>
		/// Starts as the components that have at least one non-simple property;
		/// bindSiteComponentsOnCheckChanged replaces it with cloned components matching the ticked
		/// property types.
		/// </summary>
		BELLATORSiteComponents _objSiteComponents = null;		//Site Components
		BELLATORSiteComponents _objSelectedComponents = null;	//Site Components
		BELLATORModes _objSelectedModes = null;					//Modes
		BELLATORQualifiers _objQualifiers = null;				//Qualifiers	
		/// <summary>
		/// Full list of lookup qualifiers; ReBindQualifierGrid picks from it the qualifiers for
		/// each ticked property type.
		/// </summary>
		BELLATORLookUpQualifiers _objLookupQualifiers = null;	//Look UP Qualifiers	

		/// <summary>
		/// Current result controller. Before any code replaces it, ClearAllBindings and
		/// UnSubscribeReconnectCompleted are called on the old one, and the same happens on
		/// Closing.
		/// </summary>
		public 	IGroupGridFactory gridView ;
		#region ILRRUIContainer Members


		/// <summary>
		/// True after a run that produced panels; cleared when a query is saved, when a saved query
		/// is loaded and on Closing, and passed to the view-change check on Closing.
		/// </summary>
		public bool IsChanged=false;
		#endregion
		/// <summary>
		/// Order matters: InitDataSource must run before the three Bind methods, which bind to the
		/// collections it creates, and before key 6 of the formula table captures
		/// _objLookupQualifiers.
		/// </summary>
		public GroupedPlantPropertiesView()
		{
			InitializeComponent();

			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// The application-wide dirty check is switched off while this screen is open;
			// GroupedPlantPropertiesView_Closed switches it back on.
			_bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck = false;

			InitDataSource();

			BindGridQualifiers();

			BindGridGroupedProperties();

			BindGridPlantItems();

			// BELLATORFormulaDataStore is static and shared. It gets this screen's sources under keys 0
			// to 6, and Activated sets them again whenever the form regains focus.
			Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents masters = BELLATORModel.Model;
			bellatorFormulaGroupedProperties.Clear();
			bellatorFormulaGroupedProperties.Add(0,masters);
			bellatorFormulaGroupedProperties.Add(1,"MasterComponents");
			bellatorFormulaGroupedProperties.Add(2,"SiteComponentsObj");
			bellatorFormulaGroupedProperties.Add(3,"Properties");
			bellatorFormulaGroupedProperties.Add(4,"GroupPpties");
			bellatorFormulaGroupedProperties.Add(5,"GroupPptiesQualifierValues");
			bellatorFormulaGroupedProperties.Add(6,this._objLookupQualifiers);
			BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
			BELLATORFormulaDataStore.ModeFlag = true;
			BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
			this.Closing+=new CancelEventHandler(GroupedPlantPropertiesView_Closing);
			// ModesChanged belongs to the shared model, so this subscription outlives the form
			// unless GroupedPlantPropertiesView_Closing removes it, which it does.
			BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
		}
		/// <summary>
		/// Skips InitializeComponent, InitDataSource and grid binding, so controls and data
		/// collections stay null; it only sets the formula data store and wires Closing and
		/// ModesChanged.
		/// </summary>
		public GroupedPlantPropertiesView(bool b)
		{
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			Valnoria.LightRidge.BusinessObjects.BELLATORMasterComponents masters = BELLATORModel.Model;
			bellatorFormulaGroupedProperties.Clear();
			bellatorFormulaGroupedProperties.Add(0,masters);
			bellatorFormulaGroupedProperties.Add(1,"MasterComponents");
			bellatorFormulaGroupedProperties.Add(2,"SiteComponentsObj");
			bellatorFormulaGroupedProperties.Add(3,"Properties");
			bellatorFormulaGroupedProperties.Add(4,"GroupPpties");
			bellatorFormulaGroupedProperties.Add(5,"GroupPptiesQualifierValues");
			bellatorFormulaGroupedProperties.Add(6,this._objLookupQualifiers);
			BELLATORFormulaDataStore.ShowGroupedAttributes  = true;
			BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
			BELLATORFormulaDataStore.ModeFlag = true;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
			this.Closing+=new CancelEventHandler(GroupedPlantPropertiesView_Closing);
			BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the layout: a dockable "View Criteria" panel, auto-hidden on load, holds the
		/// query row, the property-type grid above the qualifier grid and the plant-item grid to
		/// the right; the fill panel holds pnlGridContainer for results. The transpose button is
		/// wired to button1_Click, and Qualifiers is the radio checked at start.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupedPlantPropertiesView));
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.pnlGroupedPropertiesOutput = new System.Windows.Forms.Panel();
			this.pnlGridContainer = new System.Windows.Forms.Panel();
			this.splitter6 = new System.Windows.Forms.Splitter();
			this.pnlGroupedPropMain = new System.Windows.Forms.Panel();
			this.pnlSeachMain = new System.Windows.Forms.Panel();
			this.pnlSearchCriteria = new System.Windows.Forms.Panel();
			this.pnlGroupedProperties = new System.Windows.Forms.Panel();
			this.pnlGrpPropQualifierModes = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlQualifiers = new System.Windows.Forms.Panel();
			this.gridQualifiers = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter8 = new System.Windows.Forms.Splitter();
			this.pnlGroupedProp = new System.Windows.Forms.Panel();
			this.gridGroupedProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter5 = new System.Windows.Forms.Splitter();
			this.pnlPlantItems = new System.Windows.Forms.Panel();
			this.gridPlantItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter7 = new System.Windows.Forms.Splitter();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.pnlQuery = new System.Windows.Forms.Panel();
			this.btnTransPosed = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cmbQueryList = new System.Windows.Forms.ComboBox();
			this.lblQuery = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdQuality = new System.Windows.Forms.RadioButton();
			this.rdGroupByItems = new System.Windows.Forms.RadioButton();
			this.btnExecute = new System.Windows.Forms.Button();
			this.btnSaveView = new System.Windows.Forms.Button();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.barItemSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemClear = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemArrangeCols = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItemExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.dockingManager1 = new Syncfusion.Windows.Forms.Tools.DockingManager(this.components);
			this.pnlGroupedPropertiesOutput.SuspendLayout();
			this.pnlGridContainer.SuspendLayout();
			this.pnlGroupedPropMain.SuspendLayout();
			this.pnlSeachMain.SuspendLayout();
			this.pnlSearchCriteria.SuspendLayout();
			this.pnlGroupedProperties.SuspendLayout();
			this.pnlGrpPropQualifierModes.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlQualifiers.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridQualifiers)).BeginInit();
			this.pnlGroupedProp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridGroupedProperties)).BeginInit();
			this.pnlPlantItems.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).BeginInit();
			this.pnlQuery.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList3
			// 
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.SystemColors.Desktop;
			this.imageList3.Images.SetKeyName(0, "");
			this.imageList3.Images.SetKeyName(1, "");
			this.imageList3.Images.SetKeyName(2, "");
			this.imageList3.Images.SetKeyName(3, "");
			this.imageList3.Images.SetKeyName(4, "");
			this.imageList3.Images.SetKeyName(5, "");
			this.imageList3.Images.SetKeyName(6, "");
			this.imageList3.Images.SetKeyName(7, "");
			this.imageList3.Images.SetKeyName(8, "");
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.SystemColors.Desktop;
			this.imageList2.Images.SetKeyName(0, "");
			this.imageList2.Images.SetKeyName(1, "");
			this.imageList2.Images.SetKeyName(2, "");
			this.imageList2.Images.SetKeyName(3, "");
			this.imageList2.Images.SetKeyName(4, "");
			this.imageList2.Images.SetKeyName(5, "");
			this.imageList2.Images.SetKeyName(6, "");
			this.imageList2.Images.SetKeyName(7, "");
			// 
			// pnlGroupedPropertiesOutput
			// 
			this.pnlGroupedPropertiesOutput.AutoScroll = true;
			this.pnlGroupedPropertiesOutput.Controls.Add(this.pnlGridContainer);
			this.pnlGroupedPropertiesOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGroupedPropertiesOutput.Location = new System.Drawing.Point(0, 2);
			this.pnlGroupedPropertiesOutput.Name = "pnlGroupedPropertiesOutput";
			this.pnlGroupedPropertiesOutput.Size = new System.Drawing.Size(1028, 619);
			this.pnlGroupedPropertiesOutput.TabIndex = 8;
			// 
			// pnlGridContainer
			// 
			this.pnlGridContainer.AutoScroll = true;
			this.pnlGridContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlGridContainer.Controls.Add(this.splitter6);
			this.pnlGridContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGridContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlGridContainer.Name = "pnlGridContainer";
			this.pnlGridContainer.Size = new System.Drawing.Size(1028, 619);
			this.pnlGridContainer.TabIndex = 9;
			// 
			// splitter6
			// 
			this.splitter6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter6.Location = new System.Drawing.Point(0, 614);
			this.splitter6.Name = "splitter6";
			this.splitter6.Size = new System.Drawing.Size(1026, 3);
			this.splitter6.TabIndex = 0;
			this.splitter6.TabStop = false;
			// 
			// pnlGroupedPropMain
			// 
			this.pnlGroupedPropMain.AutoScroll = true;
			this.pnlGroupedPropMain.Controls.Add(this.pnlSeachMain);
			this.pnlGroupedPropMain.Controls.Add(this.splitter2);
			this.dockingManager1.SetEnableDocking(this.pnlGroupedPropMain, true);
			this.pnlGroupedPropMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.pnlGroupedPropMain.Location = new System.Drawing.Point(1, 21);
			this.pnlGroupedPropMain.Name = "pnlGroupedPropMain";
			this.pnlGroupedPropMain.Size = new System.Drawing.Size(659, 597);
			this.pnlGroupedPropMain.TabIndex = 0;
			// 
			// pnlSeachMain
			// 
			this.pnlSeachMain.Controls.Add(this.pnlSearchCriteria);
			this.pnlSeachMain.Controls.Add(this.splitter3);
			this.pnlSeachMain.Controls.Add(this.pnlQuery);
			this.pnlSeachMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSeachMain.Location = new System.Drawing.Point(0, 2);
			this.pnlSeachMain.Name = "pnlSeachMain";
			this.pnlSeachMain.Size = new System.Drawing.Size(659, 595);
			this.pnlSeachMain.TabIndex = 2;
			// 
			// pnlSearchCriteria
			// 
			this.pnlSearchCriteria.Controls.Add(this.pnlGroupedProperties);
			this.pnlSearchCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSearchCriteria.Location = new System.Drawing.Point(0, 86);
			this.pnlSearchCriteria.Name = "pnlSearchCriteria";
			this.pnlSearchCriteria.Size = new System.Drawing.Size(659, 509);
			this.pnlSearchCriteria.TabIndex = 2;
			// 
			// pnlGroupedProperties
			// 
			this.pnlGroupedProperties.Controls.Add(this.pnlGrpPropQualifierModes);
			this.pnlGroupedProperties.Controls.Add(this.splitter5);
			this.pnlGroupedProperties.Controls.Add(this.pnlPlantItems);
			this.pnlGroupedProperties.Controls.Add(this.splitter7);
			this.pnlGroupedProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGroupedProperties.Location = new System.Drawing.Point(0, 0);
			this.pnlGroupedProperties.Name = "pnlGroupedProperties";
			this.pnlGroupedProperties.Size = new System.Drawing.Size(659, 509);
			this.pnlGroupedProperties.TabIndex = 8;
			// 
			// pnlGrpPropQualifierModes
			// 
			this.pnlGrpPropQualifierModes.Controls.Add(this.panel1);
			this.pnlGrpPropQualifierModes.Controls.Add(this.splitter8);
			this.pnlGrpPropQualifierModes.Controls.Add(this.pnlGroupedProp);
			this.pnlGrpPropQualifierModes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGrpPropQualifierModes.Location = new System.Drawing.Point(2, 0);
			this.pnlGrpPropQualifierModes.Name = "pnlGrpPropQualifierModes";
			this.pnlGrpPropQualifierModes.Size = new System.Drawing.Size(286, 509);
			this.pnlGrpPropQualifierModes.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pnlQualifiers);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 226);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(286, 283);
			this.panel1.TabIndex = 12;
			// 
			// pnlQualifiers
			// 
			this.pnlQualifiers.Controls.Add(this.gridQualifiers);
			this.pnlQualifiers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlQualifiers.Location = new System.Drawing.Point(0, 0);
			this.pnlQualifiers.Name = "pnlQualifiers";
			this.pnlQualifiers.Size = new System.Drawing.Size(286, 283);
			this.pnlQualifiers.TabIndex = 0;
			// 
			// gridQualifiers
			// 
			this.gridQualifiers.BackColor = System.Drawing.SystemColors.Window;
			this.gridQualifiers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQualifiers.Location = new System.Drawing.Point(0, 0);
			this.gridQualifiers.Name = "gridQualifiers";
			this.gridQualifiers.Size = new System.Drawing.Size(286, 283);
			this.gridQualifiers.TabIndex = 0;
			this.gridQualifiers.Text = "gridGroupingControl1";
			this.gridQualifiers.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridQualifiers.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridQualifiers.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridQualifiers.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridQualifiers.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridQualifiers.VersionInfo = "3.301.0.0";
			// 
			// splitter8
			// 
            this.splitter8.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter8.Location = new System.Drawing.Point(0, 224);
			this.splitter8.Name = "splitter8";
			this.splitter8.Size = new System.Drawing.Size(286, 2);
			this.splitter8.TabIndex = 11;
			this.splitter8.TabStop = false;
			// 
			// pnlGroupedProp
			// 
			this.pnlGroupedProp.Controls.Add(this.gridGroupedProperties);
			this.pnlGroupedProp.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlGroupedProp.Location = new System.Drawing.Point(0, 0);
			this.pnlGroupedProp.Name = "pnlGroupedProp";
			this.pnlGroupedProp.Size = new System.Drawing.Size(286, 224);
			this.pnlGroupedProp.TabIndex = 0;
			// 
			// gridGroupedProperties
			// 
			this.gridGroupedProperties.BackColor = System.Drawing.SystemColors.Window;
			this.gridGroupedProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridGroupedProperties.Location = new System.Drawing.Point(0, 0);
			this.gridGroupedProperties.Name = "gridGroupedProperties";
			this.gridGroupedProperties.Size = new System.Drawing.Size(286, 224);
			this.gridGroupedProperties.TabIndex = 0;
			this.gridGroupedProperties.Text = "gridGroupingControl3";
			this.gridGroupedProperties.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridGroupedProperties.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridGroupedProperties.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridGroupedProperties.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridGroupedProperties.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridGroupedProperties.VersionInfo = "3.301.0.0";
			this.gridGroupedProperties.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridGroupedProperties_RecordValueChanged);
			// 
			// splitter5
			// 
			this.splitter5.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter5.Location = new System.Drawing.Point(288, 0);
			this.splitter5.Name = "splitter5";
			this.splitter5.Size = new System.Drawing.Size(2, 509);
			this.splitter5.TabIndex = 3;
			this.splitter5.TabStop = false;
			// 
			// pnlPlantItems
			// 
			this.pnlPlantItems.Controls.Add(this.gridPlantItems);
			this.pnlPlantItems.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlPlantItems.Location = new System.Drawing.Point(290, 0);
			this.pnlPlantItems.Name = "pnlPlantItems";
			this.pnlPlantItems.Size = new System.Drawing.Size(369, 509);
			this.pnlPlantItems.TabIndex = 2;
			// 
			// gridPlantItems
			// 
			this.gridPlantItems.BackColor = System.Drawing.SystemColors.Window;
			this.gridPlantItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPlantItems.Location = new System.Drawing.Point(0, 0);
			this.gridPlantItems.Name = "gridPlantItems";
			this.gridPlantItems.Size = new System.Drawing.Size(369, 509);
			this.gridPlantItems.TabIndex = 0;
			this.gridPlantItems.Text = "gridGroupingControl2";
			this.gridPlantItems.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridPlantItems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridPlantItems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridPlantItems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridPlantItems.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridPlantItems.VersionInfo = "3.301.0.0";
			// 
			// splitter7
			// 
			this.splitter7.Location = new System.Drawing.Point(0, 0);
			this.splitter7.Name = "splitter7";
			this.splitter7.Size = new System.Drawing.Size(2, 509);
			this.splitter7.TabIndex = 1;
			this.splitter7.TabStop = false;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter3.Location = new System.Drawing.Point(0, 84);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(659, 2);
			this.splitter3.TabIndex = 1;
			this.splitter3.TabStop = false;
			// 
			// pnlQuery
			// 
			this.pnlQuery.Controls.Add(this.btnTransPosed);
			this.pnlQuery.Controls.Add(this.cmbQueryList);
			this.pnlQuery.Controls.Add(this.lblQuery);
			this.pnlQuery.Controls.Add(this.groupBox1);
			this.pnlQuery.Controls.Add(this.btnExecute);
			this.pnlQuery.Controls.Add(this.btnSaveView);
			this.pnlQuery.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlQuery.Location = new System.Drawing.Point(0, 0);
			this.pnlQuery.Name = "pnlQuery";
			this.pnlQuery.Size = new System.Drawing.Size(659, 84);
			this.pnlQuery.TabIndex = 0;
			// 
			// btnTransPosed
			// 
			this.btnTransPosed.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.btnTransPosed.ImageIndex = 11;
			this.btnTransPosed.ImageList = this.imageList1;
			this.btnTransPosed.Location = new System.Drawing.Point(575, 58);
			this.btnTransPosed.Name = "btnTransPosed";
			this.btnTransPosed.Size = new System.Drawing.Size(72, 24);
			this.btnTransPosed.TabIndex = 14;
			this.btnTransPosed.Tag = "SID_TRANSPOSE";
			this.btnTransPosed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnTransPosed.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.btnTransPosed.Click += new System.EventHandler(this.button1_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			this.imageList1.Images.SetKeyName(12, "");
			// 
			// cmbQueryList
			// 
			this.cmbQueryList.Location = new System.Drawing.Point(88, 24);
			this.cmbQueryList.Name = "cmbQueryList";
			this.cmbQueryList.Size = new System.Drawing.Size(192, 21);
			this.cmbQueryList.TabIndex = 13;
			this.cmbQueryList.Tag = "SID_QUERY_LIST";
			this.cmbQueryList.SelectedIndexChanged += new System.EventHandler(this.cmbQueryList_SelectedIndexChanged);
			this.cmbQueryList.DropDown += new System.EventHandler(this.cmbQueryList_DropDown);
			// 
			// lblQuery
			// 
			this.lblQuery.Location = new System.Drawing.Point(8, 24);
			this.lblQuery.Name = "lblQuery";
			this.lblQuery.Size = new System.Drawing.Size(72, 24);
			this.lblQuery.TabIndex = 12;
			this.lblQuery.Tag = "SID_QUERY";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdQuality);
			this.groupBox1.Controls.Add(this.rdGroupByItems);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.groupBox1.Location = new System.Drawing.Point(288, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 56);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "View Output By";
			// 
			// rdQuality
			// 
			this.rdQuality.Checked = true;
			this.rdQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.rdQuality.Location = new System.Drawing.Point(168, 24);
			this.rdQuality.Name = "rdQuality";
			this.rdQuality.Size = new System.Drawing.Size(88, 16);
			this.rdQuality.TabIndex = 6;
			this.rdQuality.TabStop = true;
			this.rdQuality.Text = "Qualifiers";
			this.rdQuality.CheckedChanged += new System.EventHandler(this.rdQuality_CheckedChanged);
			// 
			// rdGroupByItems
			// 
			this.rdGroupByItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.rdGroupByItems.Location = new System.Drawing.Point(24, 24);
			this.rdGroupByItems.Name = "rdGroupByItems";
			this.rdGroupByItems.Size = new System.Drawing.Size(136, 16);
			this.rdGroupByItems.TabIndex = 5;
			this.rdGroupByItems.Text = "Plant Item";
			this.rdGroupByItems.CheckedChanged += new System.EventHandler(this.rdGroupByItems_CheckedChanged);
			// 
			// btnExecute
			// 
			this.btnExecute.ImageAlign = System.Drawing.ContentAlignment.TopRight;
			this.btnExecute.ImageIndex = 8;
			this.btnExecute.ImageList = this.imageList3;
			this.btnExecute.Location = new System.Drawing.Point(575, 1);
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Size = new System.Drawing.Size(72, 24);
			this.btnExecute.TabIndex = 7;
			this.btnExecute.Tag = "SID_EXECUTE";
			this.btnExecute.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// btnSaveView
			// 
			this.btnSaveView.Location = new System.Drawing.Point(575, 29);
			this.btnSaveView.Name = "btnSaveView";
			this.btnSaveView.Size = new System.Drawing.Size(72, 24);
			this.btnSaveView.TabIndex = 7;
			this.btnSaveView.Tag = "SID_SAVE_VIEW";
			this.btnSaveView.Click += new System.EventHandler(this.btnSaveView_Click);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(659, 2);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// barItemSave
			// 
			this.barItemSave.CategoryIndex = -1;
			this.barItemSave.ID = "Save";
			this.barItemSave.ImageIndex = 0;
			this.barItemSave.ImageList = this.imageList2;
			this.barItemSave.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemSave.Tag = "SID_SAVE";
			this.barItemSave.Tooltip = "Click here to save";
			// 
			// barItemPrint
			// 
			this.barItemPrint.CategoryIndex = -1;
			this.barItemPrint.ID = "Print";
			this.barItemPrint.ImageIndex = 1;
			this.barItemPrint.ImageList = this.imageList2;
			this.barItemPrint.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemPrint.Tag = "SID_PRINT";
			this.barItemPrint.Tooltip = "Click here to print.";
			// 
			// barItemCopy
			// 
			this.barItemCopy.CategoryIndex = -1;
			this.barItemCopy.ID = "Copy";
			this.barItemCopy.ImageIndex = 2;
			this.barItemCopy.ImageList = this.imageList2;
			this.barItemCopy.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.barItemCopy.Tag = "SID_COPY";
			this.barItemCopy.Tooltip = "Click here to copy a row or the selection";
			// 
			// barItemPaste
			// 
			this.barItemPaste.CategoryIndex = -1;
			this.barItemPaste.ID = "Paste";
			this.barItemPaste.ImageIndex = 3;
			this.barItemPaste.ImageList = this.imageList2;
			this.barItemPaste.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.barItemPaste.Tag = "SID_PASTE";
			this.barItemPaste.Tooltip = "Click here to paste a row or the selection";
			// 
			// barItemDelete
			// 
			this.barItemDelete.CategoryIndex = -1;
			this.barItemDelete.ID = "Delete";
			this.barItemDelete.ImageIndex = 4;
			this.barItemDelete.ImageList = this.imageList2;
			this.barItemDelete.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemDelete.Tag = "SID_DEL";
			this.barItemDelete.Tooltip = "Click here to delete the row.";
			// 
			// barItemClear
			// 
			this.barItemClear.CategoryIndex = -1;
			this.barItemClear.ID = "Clear Filter";
			this.barItemClear.ImageIndex = 5;
			this.barItemClear.ImageList = this.imageList2;
			this.barItemClear.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemClear.Tag = "SID_CLEAR_FILTER";
			this.barItemClear.Tooltip = "Click here to clear the filter criteria specified.";
			// 
			// barItemArrangeCols
			// 
			this.barItemArrangeCols.CategoryIndex = -1;
			this.barItemArrangeCols.ID = "Arrange columns";
			this.barItemArrangeCols.ImageIndex = 7;
			this.barItemArrangeCols.ImageList = this.imageList2;
			this.barItemArrangeCols.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemArrangeCols.Tag = "SID_ARRANGE_COL";
			this.barItemArrangeCols.Tooltip = "Click here to specify the columns";
			// 
			// barItemExport
			// 
			this.barItemExport.CategoryIndex = -1;
			this.barItemExport.ID = "Export";
			this.barItemExport.ImageIndex = 6;
			this.barItemExport.ImageList = this.imageList2;
			this.barItemExport.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
			this.barItemExport.Tag = "SID_EXPORT";
			this.barItemExport.Tooltip = "Click here to export the data";
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1028, 2);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// dockingManager1
			// 
			this.dockingManager1.AutoHideInterval = 200;
			this.dockingManager1.CloseEnabled = false;
			this.dockingManager1.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("dockingManager1.DockLayoutStream")));
			this.dockingManager1.HostControl = this;
			this.dockingManager1.ShowToolTips = true;
			this.dockingManager1.AutoHideAnimationStart += new Syncfusion.Windows.Forms.Tools.AutoHideAnimationEventHandler(this.dockingManager1_AutoHideAnimationStart);
			this.dockingManager1.SetDockLabel(this.pnlGroupedPropMain, "View Criteria");
			this.dockingManager1.SetAutoHideOnLoad(this.pnlGroupedPropMain, true);
			// 
			// GroupedPlantPropertiesView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1028, 621);
			this.Controls.Add(this.pnlGroupedPropertiesOutput);
			this.Controls.Add(this.splitter1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GroupedPlantPropertiesView";
			this.Text = "Plant Item Properties(Grouped) View";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.GroupedPlantPropertiesView_Load);
			this.Closed += new System.EventHandler(this.GroupedPlantPropertiesView_Closed);
			this.Activated += new System.EventHandler(this.GroupedPlantPropertiesView_Activated);
			this.Deactivate += new System.EventHandler(this.GroupedPlantPropertiesView_Deactivate);
			this.pnlGroupedPropertiesOutput.ResumeLayout(false);
			this.pnlGridContainer.ResumeLayout(false);
			this.pnlGroupedPropMain.ResumeLayout(false);
			this.pnlSeachMain.ResumeLayout(false);
			this.pnlSearchCriteria.ResumeLayout(false);
			this.pnlGroupedProperties.ResumeLayout(false);
			this.pnlGrpPropQualifierModes.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlQualifiers.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridQualifiers)).EndInit();
			this.pnlGroupedProp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridGroupedProperties)).EndInit();
			this.pnlPlantItems.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridPlantItems)).EndInit();
			this.pnlQuery.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dockingManager1)).EndInit();
			this.ResumeLayout(false);

		}


		private void btnSaveView_Click(object sender, System.EventArgs e)
		{
			SaveQuery();
		}
		#region ILRRUIContainer Members
		/// <summary>
		/// Clears sorting on the three criteria grids and, when a query has run, on the result grid
		/// too.
		/// </summary>
		public void ClearSort()
		{
			SyncGridUtilities.ClearSort(gridPlantItems);
			SyncGridUtilities.ClearSort(gridQualifiers);
			SyncGridUtilities.ClearSort(gridGroupedProperties);
			if (gridView != null)
			{
				gridView.ClearSort();
			}
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
			return;
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		public void PrintPreview()
		{
			if(gridView != null)
				gridView.PrintPreview();
		}

		/// <summary>
		/// Setting IsWindowOpen lets Activated bring the window back after the form regains focus;
		/// Deactivate hides it but leaves the flag set.
		/// </summary>
		public void ShowPropertyList()
		{
			if (_rsProperties != null)
			{
				_rsProperties.IsWindowOpen = true;
				_rsProperties.Show();
			}
		}

		public bool SupportsResultsFilter()
		{
			return true;
		}

		public void ShowComponentList()
		{
			if (_rsComponents != null)
			{
				_rsComponents.IsWindowOpen = true;
				_rsComponents.Show();
			}

		}

		#endregion

		/// <summary>
		/// Restores the dirty check that the parameterless constructor turned off.
		/// </summary>
		private void GroupedPlantPropertiesView_Closed(object sender, EventArgs e)
		{
			_bellatorApp.LRRUIManagerObj.PerformDataDirtyCheck = true;
		}

		#region "UI Manipulations for Grid"

		/// <summary>
		/// Shared by all three criteria grids: the IsSelected column holds the select-all checkbox
		/// in its header, so a header click must not sort that column.
		/// </summary>
		private void gridGroupedProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if(e.Column.Name == "IsSelected")
			{
				e.AllowSort = false;
			}
		}
		/// <summary>
		/// When the hit test names the DragGroupHeader controller and the cell under the pointer is
		/// a CheckBox cell, the mouse-up is passed to that cell's renderer, so the header checkbox
		/// still receives the click.
		/// </summary>
		private void TableControl_MouseUp(object sender, MouseEventArgs e)
		{
			int row;
			int col;
			GridTableControl current = sender as GridTableControl;
			current.PointToRowCol(new Point(e.X, e.Y), out row, out col);
			GridTableCellStyleInfo info = current.Model[row, col];
			IMouseController mouseController;
			current.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mouseController);
			if ((mouseController != null) && (mouseController.Name == "DragGroupHeader") && (info.CellType == "CheckBox"))
			{
				current.GetCellRenderer(row, col).RaiseMouseUp(row, col, e);
			}
		}

		/// <summary>
		/// State shown by the select-all checkbox in the property-type grid header;
		/// gridGroupedProperties_SaveCellText writes it and QueryCellStyleInfo reads it.
		/// </summary>
		private bool CheckBoxValue = false;
		/// <summary>
		/// Scratch fields written by ColumnToRowColIndex in the three QueryCellStyleInfo handlers;
		/// only col is read afterwards. The MouseUp handlers use locals of the same names instead.
		/// </summary>
		int row;
		int col;

		/// <summary>
		/// Turns the column header cell of IsSelected into an editable checkbox. The header cell
		/// index is the field column plus one: if ColumnToRowColIndex gives col 2, the header cell
		/// with ColIndex 3 is styled.
		/// </summary>
		private void gridGroupedProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
			if ((e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell) && (e.TableCellIdentity.ColIndex == (col + 1)))
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				e.Style.CellValue = this.CheckBoxValue;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled = true;
			}
			// Set for every cell, not only the styled header cell.
			e.Handled = true;
		}

		/// <summary>
		/// Runs when the header checkbox is committed. bool.Parse accepts "True" or "False" in any
		/// letter case and throws on other text. Every property type gets the new value, then the
		/// qualifier and plant-item lists are rebuilt to match.
		/// </summary>
		private void gridGroupedProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo s = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo )e.Style;
		
			if(s.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				this.CheckBoxValue = bool.Parse(e.Text);
				foreach(BELLATORPropertyType bellatorPropType in this._objPropertyTypes)
				{
					if(bellatorPropType != null)
						bellatorPropType.IsSelected = this.CheckBoxValue;
				}
				gridGroupedProperties.Refresh();
				this.CheckUncheckGroupProps();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Child table "LookUpQualifiers" of gridQualifiers. ReBindQualifierGrid clears and refills
		/// this same instance, because it is the object registered with the grid engine.
		/// </summary>
		private  Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers _bellatorLookUpQualifiers = new Valnoria.LightRidge.BusinessObjects.BELLATORLookUpQualifiers() ;
		/// <summary>
		/// Parent table of gridQualifiers, holding the ticked property types; kept as one instance
		/// and refilled in place for the same reason.
		/// </summary>
		private  Valnoria.LightRidge.BusinessObjects.BELLATORPropertyTypes _bellatorPropertyTypes = new Valnoria.LightRidge.BusinessObjects.BELLATORPropertyTypes() ;

		/// <summary>
		/// Keyed by ID and filled in InitDataSource; Hashtable.Add throws on a repeated key, so the
		/// IDs added must be unique.
		/// </summary>
		Hashtable _AllQualifiers = new Hashtable();
		Hashtable _AllComponents = new Hashtable();
		BELLATORSiteComponents _bellatorSiteComps2=null;

		BELLATORSiteComponents _bellatorSiteCompsList = new BELLATORSiteComponents();

		ArrayList gridCollection = new ArrayList();
		ArrayList gridInstanceCollection = new ArrayList();

		/// <summary>
		/// Caches of saved query parts loaded in Load; cmbQueryList_SelectedIndexChanged narrows
		/// them to one query with ItemFilter, and SaveQuery reloads them.
		/// </summary>
		BELLATORSearchCriterias _SearchCriterias = new BELLATORSearchCriterias();
		BELLATORSearchCriteriaModes _SearchModes = new BELLATORSearchCriteriaModes();
		BELLATORSearchCriteriaItems _SearchCriteriaItems = new BELLATORSearchCriteriaItems();
		BELLATORSearchCriteriaQualifiers _SearchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
		BELLATORSearchCriteriaPropertyTypes _SearchCriteriaPropertyTypes = new BELLATORSearchCriteriaPropertyTypes();

		/// <summary>
		/// Replaces every criteria collection with freshly loaded data. Once it has run,
		/// _bellatorSiteCompoProps and _objQualifiers refer to shared model collections, so the
		/// Clear calls at the top would empty those shared collections if the method ran again.
		/// </summary>
		private void InitDataSource()
		{
			//Clear the old collections
			if(this._bellatorSiteCompoProps != null)
				this._bellatorSiteCompoProps.Clear();

			if(this._objPropertyTypes != null)
				this._objPropertyTypes.Clear();

			if(this._objSiteComponents != null)
				this._objSiteComponents.Clear();

			if(this._objQualifiers != null)
				this._objQualifiers.Clear();

			if(this._objLookupQualifiers != null)
				this._objLookupQualifiers.Clear();

			if(this._bellatorSearchCriterias != null)
				this._bellatorSearchCriterias.Clear();

			if(this._objLookUpProperties != null)
				this._objLookUpProperties.Clear();

			this._objPropertyTypes = new BELLATORPropertyTypes();
			// Property types are read with this fixed exclusion clause; the rows it removes never
			// reach the property-type grid.
			this._bellatorApp.DBManagerObj.PopulateCollection(this._objPropertyTypes," WHERE ID NOT IN ('0','1','2') ",false);

			this._objSiteComponents = new BELLATORSiteComponents();
			// A site component is kept only if the not-simple property lookup returns a non-null,
			// non-empty collection for its ID; for example, a component whose lookup returns 0
			// rows is dropped.
			foreach (BELLATORSiteComponent siteComponent in BELLATORModel.SiteComponentsObj)
			{
                BELLATORSiteComponentProperties dataArray = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPptiesByIDWithTypeNotSimple_DataArray(siteComponent.SiteComponentID);
				if(dataArray!=null)
				{
					if(dataArray.Count>0)
					{
						this._objSiteComponents.Add(siteComponent);
					}
				}
			}

			this._bellatorSiteCompoProps  = BELLATORModel.ChildModel.SiteComponentProperties;

			this._objQualifiers = new BELLATORQualifiers();
			// The new instance above is replaced at once, so _objQualifiers is
			// BELLATORModel.Qualifiers itself and the later RefreshCollection calls act on that
			// shared collection.
			this._objQualifiers = BELLATORModel.Qualifiers;


			this._objLookupQualifiers = new BELLATORLookUpQualifiers();
			this._bellatorApp.DBManagerObj.PopulateCollection(_objLookupQualifiers,false);

			this._bellatorSearchCriterias = new BELLATORSearchCriterias();
			this._bellatorApp.DBManagerObj.PopulateCollection(_bellatorSearchCriterias, " WHERE (Source = 'GP' OR  Source is null) ",false,true);
			// Keeps only the criteria visible to the current user; FilterForUserByUserID returns
			// the collection that the field then holds.
			this._bellatorSearchCriterias = this._bellatorSearchCriterias.FilterForUserByUserID();

			this._objLookUpProperties = new BELLATORLookUpProperties();
			this._bellatorApp.DBManagerObj.PopulateCollection(this._objLookUpProperties,false);

			for(int i=0;i<this._objQualifiers.Count;i++)
			{
				this._AllQualifiers.Add(this._objQualifiers[i].QualifierID,this._objQualifiers[i]);

			}
			for(int i=0;i<this._objSiteComponents.Count;i++)
			{
				this._AllComponents.Add(this._objSiteComponents[i].SiteComponentID,this._objSiteComponents[i]);
			}
		}

		/// <summary>
		/// One-shot guard for cmbQueryList_SelectedIndexChanged: SaveQuery sets it to false before
		/// rebinding the combo, the next event is skipped and the guard resets itself to true.
		/// </summary>
		bool bFlag=true;
		ArrayList arrPptytype=new ArrayList();

		private BELLATORPropertyTypes _bellatorPropTypes = null;
		ResultComponentsWindowGroupProp _resultComptsWindowGrpProp=new ResultComponentsWindowGroupProp();
		BELLATORSiteComponentProperties _bellatorSiteCompoProps = new BELLATORSiteComponentProperties();
		/// <summary>
		/// Binds a master-detail view: each ticked property type is a parent row and its lookup
		/// qualifiers are child rows. Both lists are empty at first and ReBindQualifierGrid fills
		/// them.
		/// </summary>
		private void BindGridQualifiers()
		{
			gridQualifiers.SuspendLayout();
			System.Collections.Hashtable hstCols = new System.Collections.Hashtable();
			System.Collections.Hashtable hstTypColWidth = new System.Collections.Hashtable();
            
			SyncGridUtilities.InitializeGridLookAndFeel(gridQualifiers);

			hstCols.Add("PropertyType",null);
			this.gridQualifiers.TableDescriptor.Relations.Clear();

			SyncGridUtilities.InitializeGridColumns(this.gridQualifiers,this._bellatorPropertyTypes.ItemType,null,true,hstCols);
			this.gridQualifiers.TableDescriptor.RecordFilters.Clear();
			gridQualifiers.TableDescriptor.AllowNew = false;
			gridQualifiers.TableDescriptor.AllowRemove = true;
			gridQualifiers.TableDescriptor.AllowEdit = true;
			this.gridQualifiers.TableDescriptor.Relations.Clear();
			this.gridQualifiers.Engine.SourceListSet.Add("ParentTable", this._bellatorPropertyTypes);
			this.gridQualifiers.DataSource = this._bellatorPropertyTypes;
			// These later settings win over the ones set before DataSource, so parent rows cannot
			// be edited, added or removed.
			this.gridQualifiers.TableDescriptor.AllowEdit = false;
			this.gridQualifiers.TableDescriptor.AllowNew = false;
			this.gridQualifiers.TableDescriptor.AllowRemove = false;

			GridRelationDescriptor relationDescriptor =new GridRelationDescriptor("Property Based Qualifier(s)");
			relationDescriptor.ChildTableName = "LookUpQualifiers";
			// Parent ID is matched to child PropertyID; for example, a property type with ID "12"
			// lists the qualifiers whose PropertyID is "12".
			relationDescriptor.RelationKeys.Add("ID", "PropertyID");
			relationDescriptor.RelationKind= Syncfusion.Grouping.RelationKind.RelatedMasterDetails;

			relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.Blue;
			relationDescriptor.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;

			this.gridQualifiers.ShowRelationFields = ShowRelationFields.ShowDisabledRelatedFields;

			relationDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.Interior =new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);

			this.gridQualifiers.TableDescriptor.Relations.Add(relationDescriptor);

			this.gridQualifiers.NestedTableGroupOptions.ShowFilterBar = false;
			this.gridQualifiers.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails=false;
			this.gridQualifiers.NestedTableGroupOptions.ShowAddNewRecordAfterDetails =false;
			relationDescriptor.ChildTableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Hide;



			// Registered under the same name as ChildTableName so the relation finds its child
			// list.
			this.gridQualifiers.Engine.SourceListSet.Add("LookUpQualifiers", this._bellatorLookUpQualifiers);

			System.Collections.Hashtable hstLookUpCol = new System.Collections.Hashtable();
			hstLookUpCol.Add("QualifierID",null);
			hstLookUpCol.Add("IsSelected",null);

			hstTypColWidth.Add("IsSelected",5);
			hstTypColWidth.Add("Name",40);

			SyncGridUtilities.InitializeGridColumns(this.gridQualifiers,relationDescriptor.ChildTableDescriptor,
				this._bellatorLookUpQualifiers.ItemType,
				hstTypColWidth,
				false,null,
				hstLookUpCol,
				true);

			// The qualifier name column must exist in the child descriptor; it is made read-only
			// and is not limited to its choice list.
			relationDescriptor.ChildTableDescriptor.Columns[ relationDescriptor.ChildTableDescriptor.Columns.IndexOf("QualifierID_Name")].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			relationDescriptor.ChildTableDescriptor.Columns[ relationDescriptor.ChildTableDescriptor.Columns.IndexOf("QualifierID_Name")].Appearance.AnyRecordFieldCell.ReadOnly = true;

			this.gridQualifiers.ResumeLayout(false);
			this.gridQualifiers.TableControlQueryAllowSortColumn+=new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridGroupedProperties_TableControlQueryAllowSortColumn);

			// Uses the MouseUp variant that looks up the nested "LookUpQualifiers" table control,
			// since the header checkbox it serves lives in the child tables.
			gridQualifiers.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp1);
			this.gridQualifiers.QueryCellStyleInfo+=new GridTableCellStyleInfoEventHandler(this.gridQualifiers_QueryCellStyleInfo);
			this.gridQualifiers.SaveCellText += new GridCellTextEventHandler(this.gridQualifiers_SaveCellText);

		}
		/// <summary>
		/// Binds the property-type grid in which only IsSelected can be edited. A tick raises
		/// RecordValueChanged, wired in InitializeComponent, and that rebuilds the qualifier and
		/// plant-item lists.
		/// </summary>
		private void BindGridGroupedProperties()
		{
			Hashtable hstTypColWidth = new Hashtable();
			Hashtable hstCols=new Hashtable();
			
			this.gridGroupedProperties.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridGroupedProperties);

			hstCols.Add("IsSelected",null);
			hstCols.Add("PropertyType",null);
			// The field now holds the filtered collection; everything that reads IsSelected later,
			// such as ReBindQualifierGrid and PrepareQuery, sees only these types.
			this._objPropertyTypes = this._objPropertyTypes.FilterPropertyTypesByDataArray(false);

			SyncGridUtilities.InitializeGridColumns(this.gridGroupedProperties,this._objPropertyTypes.ItemType,null,true,hstCols);
			hstTypColWidth.Add("IsSelected",16);
			hstTypColWidth.Add("PropertyType",80);

			SyncGridUtilities.InitializeGridColumnsWidth(this.gridGroupedProperties,hstTypColWidth);
			
			this.gridGroupedProperties.DataSource= this._objPropertyTypes;
			
			gridGroupedProperties.TableDescriptor.AllowNew = false;
			gridGroupedProperties.TableDescriptor.AllowRemove = false;
			gridGroupedProperties.TableDescriptor.AllowEdit = true;

			// All other columns are read-only.
			foreach(GridColumnDescriptor col in this.gridGroupedProperties.TableDescriptor.Columns)
			{
				if(col.MappingName != "IsSelected")
					col.ReadOnly = true;
			}

			this.gridGroupedProperties.ResumeLayout(false);
			this.gridGroupedProperties.Engine.SourceListSet.Add("ParentTable", this._objPropertyTypes);
			this.gridGroupedProperties.TableControlQueryAllowSortColumn+=new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridGroupedProperties_TableControlQueryAllowSortColumn);

			gridGroupedProperties.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp);
			this.gridGroupedProperties.QueryCellStyleInfo+=new GridTableCellStyleInfoEventHandler(this.gridGroupedProperties_QueryCellStyleInfo);
			this.gridGroupedProperties.SaveCellText += new GridCellTextEventHandler(this.gridGroupedProperties_SaveCellText);
		}

		/// <summary>
		/// Binds the plant-item grid to the components found by InitDataSource, sorted by Name,
		/// with a filter bar and only IsSelected editable.
		/// </summary>
		private void BindGridPlantItems()
		{
			System.Collections.Hashtable hstTypColWidth = new System.Collections.Hashtable();
            
			System.Collections.Hashtable hstCols=new System.Collections.Hashtable();
            
			this.gridPlantItems.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridPlantItems);

			hstCols.Add("IsSelected",null);
			hstCols.Add("Name",null);
			hstCols.Add("MasterComponentType",null);
            
			int n = this.gridPlantItems.TableDescriptor.SortedColumns.Add("Name");
			
			Dictionary<string,SymForeignKeyFieldAttribute> fks;
			Dictionary<string,SymChildDataAttribute> children;
			// Reads the foreign-key and child attributes declared on the site component type.
			BELLATORBusinessObjectUtilities.GetObjectInfo(this._objSiteComponents.ItemType,out fks,out children);
			
			Hashtable collect = new Hashtable();
			// For each foreign-key field the referenced collection is created through
			// Activator.CreateInstance, which needs a public parameterless constructor, filled
			// from the database once and passed to InitializeGridColumns under the field name.
			foreach(string fkey in fks.Keys)
			{
				SymForeignKeyFieldAttribute attr = fks[fkey];
				object cltn = Activator.CreateInstance(attr.CollectionType);
				this._bellatorApp.DBManagerObj.PopulateCollection(cltn,false);
				collect.Add(fkey,cltn);
			}
			
			// pass the cached lookup table via the collections param
			SyncGridUtilities.InitializeGridColumns(this.gridPlantItems,this._objSiteComponents.ItemType,null,true,hstCols,collect);
			
			hstTypColWidth.Add("IsSelected",5);
			hstTypColWidth.Add("Name",30);
			hstTypColWidth.Add("MasterComponentType_ComponentName",60);

			SyncGridUtilities.InitializeGridColumnsWidth(this.gridPlantItems,hstTypColWidth);
			
			// The caption puts the grid's {RecordCount} value between two localized header
			// strings.
			this.gridPlantItems.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS")+" {RecordCount} "+HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			
			gridPlantItems.TableDescriptor.AllowEdit = true;
			gridPlantItems.TableDescriptor.AllowNew = false;
			gridPlantItems.TableDescriptor.AllowRemove = false;
			
			this.gridPlantItems.TopLevelGroupOptions.ShowFilterBar = true;

			this.gridPlantItems.TableDescriptor.Appearance.AnyCell.ShowButtons = GridShowButtons.Hide;
			
			foreach(GridColumnDescriptor col in this.gridPlantItems.TableDescriptor.Columns)
			{
				if(col.MappingName != "IsSelected")
					col.ReadOnly = true;
			}
			
			// The grid stays bound to this collection object; bindSiteComponentsOnCheckChanged
			// later changes its contents through the CurrencyManager list rather than by setting
			// DataSource again.
			gridPlantItems.DataSource = this._objSiteComponents;
			this.gridPlantItems.ResumeLayout(false);
			this.gridPlantItems.Engine.SourceListSet.Add("ParentTable", this._objSiteComponents);
			this.gridPlantItems.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridGroupedProperties_TableControlQueryAllowSortColumn);

			gridPlantItems.TableControl.MouseUp += new MouseEventHandler(this.TableControl_MouseUp);
			this.gridPlantItems.QueryCellStyleInfo+=new GridTableCellStyleInfoEventHandler(this.gridPlantItems_QueryCellStyleInfo);
			this.gridPlantItems.SaveCellText += new GridCellTextEventHandler(this.gridPlantItems_SaveCellText);
		}
		#endregion
		#region "UI Control Events"
		/// <summary>
		/// Keeps the two radios mutually exclusive by hand and relabels the main frame's list bar
		/// item. Setting Checked to the value it already has raises no event, so the two handlers
		/// stop after one round: ticking Plant Item unchecks Qualifiers, whose handler sets Plant
		/// Item to true again without a further event.
		/// </summary>
		private void rdGroupByItems_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdGroupByItems.Checked)
			{
				rdQuality.Checked = false;
				_bellatorApp.MainFrame.barItemComponentList.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_QUALIFIER_LIST");
			}
			else
				rdQuality.Checked = true;
		}

		/// <summary>
		/// Mirror of rdGroupByItems_CheckedChanged; in Qualifiers mode the bar item gets the
		/// component-list label.
		/// </summary>
		private void rdQuality_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdQuality.Checked)
			{
				rdGroupByItems.Checked = false;
				_bellatorApp.MainFrame.barItemComponentList.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP_LIST");
			}
			else
				rdGroupByItems.Checked = true;
		}
		private void gridGroupedProperties_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			CheckUncheckGroupProps();
		}
		/// <summary>
		/// The qualifier list is rebuilt before the plant-item list; both read only the IsSelected
		/// flags on _objPropertyTypes.
		/// </summary>
		private void CheckUncheckGroupProps()
		{
			this.ReBindQualifierGrid();
			this.bindSiteComponentsOnCheckChanged();
		}
		/// <summary>
		/// Rebuilds both gridQualifiers lists from the ticked property types. Each qualifier is
		/// added once by LookUpQualifierID and each type once by ID, so a qualifier shared by two
		/// ticked types appears once. Every added qualifier is unticked, so any rebuild drops
		/// earlier qualifier ticks.
		/// </summary>
		private void ReBindQualifierGrid()
		{
			this._bellatorPropertyTypes.Clear();
			this._bellatorLookUpQualifiers.Clear();
			ArrayList lTypes = new ArrayList();
			ArrayList lQualifs = new ArrayList();
			foreach(BELLATORPropertyType type in this._objPropertyTypes)
			{
				if (type.IsSelected)
				{	
					// A null type ID is turned into "", which is then passed to the qualifier
					// lookup.
					string typeID =type.ID == null ? "" : type.ID.ToString(SymConverter.Culture);
					BELLATORLookUpQualifiers _bellatorQualifiers = _objLookupQualifiers.getLookUpQualifiersForPropType(typeID);
					foreach(BELLATORLookUpQualifier qualif in _bellatorQualifiers)
					{
						if(!lQualifs.Contains(qualif.LookUpQualifierID))
						{
							lQualifs.Add(qualif.LookUpQualifierID);
							qualif.IsSelected = false;
							this._bellatorLookUpQualifiers.Add(qualif);
						}
					}

					if(!lTypes.Contains(type.ID))
					{
						lTypes.Add(type.ID);
						this._bellatorPropertyTypes.Add(type);
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds the plant-item list as the union of items that carry any selected property
		/// type. Items are cloned, so ticking them in the grid does not change
		/// BELLATORModel.SiteComponentsObj. Duplicates are detected by SiteComponentID.
		/// </summary>
		private void bindSiteComponentsOnCheckChanged()
		{
			_bellatorSiteCompsList = new BELLATORSiteComponents();
			foreach(BELLATORPropertyType type in this._objPropertyTypes)
			{	
				if (type.IsSelected)
				{
					_bellatorSiteComps2 = new BELLATORSiteComponents();
					// _bellatorSiteComps2 ends up referring to the shared model collection; the
					// new instance above is replaced straight away.
					_bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
					_objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(type.ID.ToString(SymConverter.Culture)); 

					foreach(BELLATORSiteComponent comp in _objSelectedComponents)
					{
						
						BELLATORSiteComponent _siteComp = comp.Clone() as BELLATORSiteComponent;
						bool bFound=false;
						foreach(BELLATORSiteComponent comp1 in _bellatorSiteCompsList)
						{
							// Components are compared by ID string: a clone is skipped if a
							// component with the same SiteComponentID is already in the list, so a
							// component carrying two ticked types is listed once.
							if (comp1.SiteComponentID.Equals(_siteComp.SiteComponentID.ToString(SymConverter.Culture)))
								bFound = true;
						}
						if(!bFound)
							_bellatorSiteCompsList.Add(_siteComp);

					}
				}
				else
				{
					// For unticked types the flag is cleared on the model's own components, not on
					// the clones that the grid shows.
					_bellatorSiteComps2 = new BELLATORSiteComponents();
					_bellatorSiteComps2 = BELLATORModel.SiteComponentsObj;
					_objSelectedComponents = _bellatorSiteComps2.FilterSiteComponentsByPropertyType(type.ID); 

					foreach(BELLATORSiteComponent comp in _objSelectedComponents)
					{
						comp.IsSelected= false;
					}
				}
			}
			// _objSiteComponents and the grid's bound list end up as two collections holding the
			// same clone objects, so a tick made in the grid shows in _objSiteComponents.
			this._objSiteComponents = _bellatorSiteCompsList;
			this.gridPlantItems.CurrencyManager.List.Clear();
			foreach(BELLATORSiteComponent comp in this._objSiteComponents)
			{
				gridPlantItems.CurrencyManager.List.Add(comp);
			}
			// Read-only and hidden-button settings are set again after the list is refilled.
			this.gridPlantItems.TableDescriptor.Columns["Name"].ReadOnly = true;
			gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].ReadOnly = true;
			this.gridPlantItems.TableDescriptor.Columns["MasterComponentType_ComponentName"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;

			gridPlantItems.TableDescriptor.Appearance.AnyRecordFieldCell.ShowButtons=GridShowButtons.Hide;

		}
		private bool siteCompCheckBoxValue = false;
		/// <summary>
		/// Header checkbox state per PropertyID, because each nested qualifier table under a
		/// property type has its own header checkbox.
		/// </summary>
		Hashtable qualifiersCheckBoxValue = new Hashtable();
		/// <summary>
		/// Finds which nested table a header belongs to from the last element of that table, cast
		/// to a qualifier. For a table of three qualifiers with PropertyID "12", the third record
		/// gives "12" and the stored state for "12" is shown. If no qualifier is found, or no state
		/// is stored yet, the box shows unchecked.
		/// </summary>
		private void gridQualifiers_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
			if ((e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell) && (e.TableCellIdentity.ColIndex == (col + 1)))
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				bool isChecked = false;
				int cellValue = e.TableCellIdentity.Table.Elements.Count-1;
				BELLATORLookUpQualifier bellatorLookupQualifier = e.TableCellIdentity.Table.Elements[cellValue].GetData() as BELLATORLookUpQualifier;
				if(bellatorLookupQualifier != null)
				{
					string prptyID =bellatorLookupQualifier.PropertyID;
					if(qualifiersCheckBoxValue.ContainsKey(prptyID))
					{
						isChecked = (bool)qualifiersCheckBoxValue[prptyID];
					}
				}
				e.Style.CellValue = isChecked;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled = true;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Stores the new header state under the table's PropertyID and applies it to every
		/// qualifier in the child list with that PropertyID, so only that nested table is ticked or
		/// unticked.
		/// </summary>
		private void gridQualifiers_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo s = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo )e.Style;
			if(s.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				int cellValue = s.TableCellIdentity.Table.Elements.Count-1;
				BELLATORLookUpQualifier bellatorLookupQualifier = s.TableCellIdentity.Table.Elements[cellValue].GetData() as BELLATORLookUpQualifier;
				string prptyID=null;
				bool qualifierChecked = bool.Parse(e.Text);
				if(bellatorLookupQualifier != null)
				{
					prptyID =bellatorLookupQualifier.PropertyID;
					if(!qualifiersCheckBoxValue.ContainsKey(prptyID))
						qualifiersCheckBoxValue.Add(prptyID,qualifierChecked);
					else
					{
						qualifiersCheckBoxValue[prptyID]=qualifierChecked;
					}
				}
				foreach(BELLATORLookUpQualifier qualifier in this._bellatorLookUpQualifiers)
				{
					if((qualifier is BELLATORLookUpQualifier) && qualifier.PropertyID == prptyID)
						qualifier.IsSelected = qualifierChecked;
				}
				gridQualifiers.Refresh();
				e.Handled = true;
			}
		}
		private void gridPlantItems_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("IsSelected", out row, out col);
			if ((e.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell) && (e.TableCellIdentity.ColIndex == (col + 1)))
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				e.Style.CellValue = this.siteCompCheckBoxValue;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled = true;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Ticks or unticks every plant item in _objSiteComponents, which holds the same objects as
		/// the grid's list after the first rebuild.
		/// </summary>
		private void gridPlantItems_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo s = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo )e.Style;
			if(s.TableCellIdentity.TableCellType == Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				this.siteCompCheckBoxValue= bool.Parse(e.Text); 

				foreach(BELLATORSiteComponent cmp in this._objSiteComponents)
				{
					if(cmp != null)
						cmp.IsSelected = this.siteCompCheckBoxValue;
				}
				gridPlantItems.Refresh();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Ignores the sender and works on the nested "LookUpQualifiers" table control, reading the
		/// event coordinates in that control.
		/// </summary>
		private void TableControl_MouseUp1(object sender, MouseEventArgs e)
		{
			int row;
			int col;
			GridTableControl current = this.gridQualifiers.GetTableControl("LookUpQualifiers");
			current.PointToRowCol(new Point(e.X, e.Y), out row, out col);
			GridTableCellStyleInfo info = current.Model[row, col];
			IMouseController mouseController;
			current.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mouseController);
			if ((mouseController != null) && (mouseController.Name == "DragGroupHeader") && (info.CellType == "CheckBox"))
			{
				current.GetCellRenderer(row, col).RaiseMouseUp(row, col, e);
			}
		}

		#region "Add Search Criteria Item"
		/// <summary>
		/// Validates in a fixed order: at least one project mode with ViewSelection set, at least
		/// one ticked plant item, at least one ticked qualifier. Each failure shows its message and
		/// returns before anything on screen changes. Execute always builds the non-transposed
		/// controller and resets transposeFlag.
		/// </summary>
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			try
			{
				int n = 0;

				transposeFlag = false;

				BELLATORSiteComponents components = new BELLATORSiteComponents();
				BELLATORSiteComponents bellatorSiteComps = BELLATORModel.SiteComponentsObj;
				BELLATORLookUpQualifiers qualifiers = new BELLATORLookUpQualifiers();

				//Make sure Modes are selected
				foreach(BELLATORMode mode in BELLATORModel.ProjectModes)
				{
					if(mode.ViewSelection)
						n++;
				}

				if (n == 0)
				{
					BELLATORMessagBox.ShowMessage("SID_MODENOTSPECIFIED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);//"Please select Modes to continue!";
					return;
				}

				//Get the Plant Items selected by user
				foreach(BELLATORSiteComponent siteComp in this._objSiteComponents)
				{
					if(siteComp.IsSelected)
					{
						// The model's own component is looked up by ID, so the controller receives
						// model objects rather than the grid's clones.
						BELLATORSiteComponent comp = bellatorSiteComps.GetSiteComponentByID(siteComp.SiteComponentID);
						components.Add(comp);
					}
				}

				if(components.Count == 0)
				{
					BELLATORMessagBox.ShowMessage("SID_PLANTITEMNOTSPECIFIED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				foreach(BELLATORLookUpQualifier qualif in this._bellatorLookUpQualifiers)
				{
					if(qualif.IsSelected)
					{
						qualifiers.Add(qualif);
					}
				}

				if(qualifiers.Count == 0)
				{
					BELLATORMessagBox.ShowMessage("SID_QUALIFIERNOTSPECIFIED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
					this._objSiteComponents.RefreshCollection();
					return;
				}
				// From here on the old result is gone: the panel is cleared and the old controller
				// released before the limit checks below.
				this.pnlGridContainer.Controls.Clear();

				if(gridView != null)
				{
					gridView.ClearAllBindings();
					gridView.UnSubscribeReconnectCompleted();
				}
				if(rdGroupByItems.Checked)
				{
					gridView = new GridPlantViewController();
					// More than five plant items in plant mode, or more than five qualifiers in
					// qualifier mode, is refused after the output panel has been cleared.
					if(components.Count > 5)
					{
						BELLATORMessagBox.ShowMessage("SID_NERROW_DOWN_SEARCH","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				else
				{
					gridView = new GridQualifierViewController();
					if(qualifiers.Count > 5)
					{
						BELLATORMessagBox.ShowMessage("SID_NERROW_DOWN_SEARCH","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}
				BELLATORWaitWindowUtility.ShowPogressIndicator(HeaderDispatcher.BELLATORHeaderText.GetHeaderString(""));
				ArrayList parameter1 = new ArrayList();
				parameter1.Add(components);
				parameter1.Add(qualifiers);
				BELLATORSearchCriteriaItemGroupPropertiesUIUOMs uiuoms = null;
				// UI unit settings are loaded only for a saved query whose ID is not "0"; for the
				// blank entry or no selection the controller gets null. The ID passes through
				// EscapeSqlValue before it goes into the where clause.
				BELLATORSearchCriteria selectedCriteria = cmbQueryList.SelectedItem as BELLATORSearchCriteria;
				if(selectedCriteria != null)
				{
					if(!selectedCriteria.ID.Equals("0"))
					{
						uiuoms = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
						this._bellatorApp.DBManagerObj.PopulateCollection(uiuoms," where SearchCriteriaID = '"+EscapeSqlValue(selectedCriteria.ID)+"'");
					}
				}
				else
				{
					uiuoms = null;
				}

				gridView.LoadPanel(parameter1,uiuoms);
				// Plant-style controllers get a properties window and a qualifier window; the
				// qualifier controller gets grouped properties and a components window instead.
				if(gridView.GetType() == typeof(GridPlantViewController) || gridView.GetType() == typeof(GridPlantTransposedViewController))
				{
					BELLATORResultProperties resultProperties = SearchRetrievalUtility.ShowPlantPropertiesWIndow(qualifiers,components);
					_rsProperties.PropertyCollection = resultProperties ;
					_rsProperties.Text = "Result Properties Window";
					_rsProperties.BindGrid();
					_rsProperties.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsProperties_SelectedProperties);
					_rsProperties.Owner=this;
					BELLATORResultProperties resultCompts= SearchRetrievalUtility.ShowQualifiers(qualifiers,components);
					_rsComponents.PropertyCollection = resultCompts;
					_rsComponents.Text = "Result Qualifier Window"; 
					_rsComponents.BindGrid();
					_rsComponents.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
					_rsComponents.Owner=this;

				}
				else
				{
					BELLATORResultProperties resultProperties=SearchRetrievalUtility.ShowGroupedPropertiesWindow(components,qualifiers,gridView.GetType());
					_rsProperties.PropertyCollection =  resultProperties;
					_rsProperties.Text = "Result Properties Window";
					_rsProperties.BindGrid();
					_rsProperties.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsProperties_SelectedProperties);

					_rsProperties.Owner=this;
					BELLATORResultProperties resultCompts=SearchRetrievalUtility.ShowComponents(components,null);
					_rsComponents.PropertyCollection =resultCompts;
					_rsComponents.Text = "Result Components Window"; 
					_rsComponents.BindGrid();
					_rsComponents.SelectedProperties += new ResultPropertiesWindow.SelectedPropertiesChanged(_rsComponents_SelectedProperties);
					_rsComponents.Owner=this;
				}
				// Rows left unticked in the side windows are hidden in the new result grid
				// straight away.
				gridView.HideProperties(_rsProperties.UnSelectedRecords);
				gridView.HideComponents(_rsComponents.UnSelectedRecords);

				ArrayList pnlCollection = gridView.GetPanelCollection();
				// With no panels the user is asked to check the qualifiers, and IsChanged and the
				// filter bar stay as they were.
				if (pnlCollection.Count == 0)
				{
					BELLATORMessagBox.ShowMessage(this, "SID_VERIFY_QUALIFIERS",
						"SID_LABLE" , MessageBoxButtons.OK , MessageBoxIcon.Information);
					return;
				}
				this.SetPanel(pnlCollection);
				gridView.HideModes();
				if (this.dockingManager1 != null)
				{
					this.dockingManager1.HideAutoHiddenControl();
					// Leaves room on the left equal to the docking tab height, after the criteria
					// panel has been auto-hidden.
					this.pnlGroupedPropertiesOutput.DockPadding.Left = this.dockingManager1.DockTabHeight;
				}
				this._objSiteComponents.RefreshCollection();
				components.RefreshCollection();

				Bar barResultsFilter;
				barResultsFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
				((BarManager)this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager).GetCommandBarManager().SetBarVisibility(barResultsFilter,true);
				IsChanged = true;
			
	
			}
			catch(Exception ex)
			{
				// Errors are only logged; the finally block still ends the progress indicator, and
				// it runs on every exit, including the early returns.
				ExceptionHandler.LogMessage(typeof(GroupedPlantPropertiesView),"ExecuteClick: "+ex,Valnoria.Utils.MessageLogger.Logger.Level.EXCEPTION);
			}
			finally
			{
				BELLATORWaitWindowUtility.EndProgressIndicator();
			}
		}
		#endregion

		/// <summary>
		/// Handling Selected Properties Window Show Event
		/// </summary>
		/// <param name="arrayUnSelectedRecords"></param>
		private void _rsProperties_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			// Called by the properties window when the user changes its selection; it assumes a
			// result controller exists, which Execute sets up before the window is bound.
			this.gridView.HideProperties(arrayUnSelectedRecords);
		}

		private void _rsComponents_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			this.gridView.HideComponents(arrayUnSelectedRecords);
		}

		#region Group Properties Screen Events
		/// <summary>
		/// Loads all saved query parts once. The combo box is bound to _bellatorSearchCriterias and
		/// starts on the blank entry "0". The results filter bar stays hidden until a query runs.
		/// </summary>
		private void GroupedPlantPropertiesView_Load(object sender, System.EventArgs e)
		{
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriterias, " WHERE (Source = 'GP' OR  Source is null) ",false,true);
			this._SearchCriterias = this._SearchCriterias.FilterForUserByUserID();

			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchModes, " WHERE (Source = 'GP' OR  Source is null) ", false, true);
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaItems, " WHERE (Source = 'GP' OR  Source is null) ", false, true);
			// Property-type and qualifier parts are loaded without a Source filter.
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaPropertyTypes, "", false, true);
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaQualifiers, "", false, true);
			// With ValueMember "ID", SelectedValue is the criteria ID string, which SaveQuery
			// compares against "0".
			this.cmbQueryList.DataSource = this._bellatorSearchCriterias;
			this.cmbQueryList.DisplayMember = "Name";
			this.cmbQueryList.ValueMember = "ID";

			BELLATORSearchCriteria firstCriteria = this._bellatorSearchCriterias.GetSearchCriteriaByID("0");
			if (firstCriteria != null)
				this.cmbQueryList.SelectedItem = firstCriteria;
			
			Bar barResultsFilter;
			barResultsFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
			((BarManager)this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager).GetCommandBarManager().SetBarVisibility(barResultsFilter,false);

		}
		#endregion
		#region Query Selection Index Changed

		/// <summary>
		/// Loads a saved query's ticks into the criteria grids, or clears all ticks for the blank
		/// entry "0". For a saved query, components and property types are ticked to match the
		/// stored rows. ReBindQualifierGrid then resets the qualifiers, and the saved qualifiers
		/// are ticked again. The plant-item list is not rebuilt here, so only components already in
		/// _objSiteComponents can be ticked.
		/// </summary>
		private void cmbQueryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!bFlag)
			{
				bFlag = true;
				return;
			}
			BELLATORSearchCriteria bellatorCriteria = cmbQueryList.SelectedItem as BELLATORSearchCriteria;
			if(bellatorCriteria == null)
				return;
			this._objSiteComponents.RefreshCollection();
			this._objPropertyTypes.RefreshCollection();
			this._objQualifiers.RefreshCollection();

			if(!bellatorCriteria.ID.Equals("0"))
			{
				// Narrows each cached part list to the rows of the chosen query before matching.
				this._SearchModes.ItemFilter = "SearchCriteriaID = '" + bellatorCriteria.ID + "'";
				this._SearchCriteriaItems.ItemFilter = "SearchCriteriaID = '" + bellatorCriteria.ID + "'";
				this._SearchCriteriaPropertyTypes.ItemFilter = "SearchCriteriaID = '" + bellatorCriteria.ID + "'";
				this._SearchCriteriaQualifiers.ItemFilter = "SearchCriteriaID = '" + bellatorCriteria.ID + "'";

				foreach(BELLATORSearchCriteriaItem eachscItem in this._SearchCriteriaItems)
				{
					foreach(BELLATORSiteComponent cmp in this._objSiteComponents)
					{
						if(eachscItem.ItemID.Equals(cmp.SiteComponentID))
						{
							cmp.IsSelected = true;
						}
					}
				}

				foreach(BELLATORSearchCriteriaPropertyType eachsItem in this._SearchCriteriaPropertyTypes)
				{
					foreach(BELLATORPropertyType ptType in this._objPropertyTypes)
					{
						if(eachsItem.PropertyType.Equals(ptType.ID))
						{
							ptType.IsSelected = true;
						}
					}
				}
				this.ReBindQualifierGrid();
				foreach(BELLATORLookUpQualifier qualif in this._bellatorLookUpQualifiers)
				{
					qualif.IsSelected = false;
				}
				foreach(BELLATORSearchCriteriaQualifier seachqualif in this._SearchCriteriaQualifiers)
				{
					foreach(BELLATORLookUpQualifier qualif in this._bellatorLookUpQualifiers)
					{
						if(seachqualif.QualifierID.Equals(qualif.LookUpQualifierID))
						{
							qualif.IsSelected = true;
							// ReBindQualifierGrid holds each LookUpQualifierID once, so the first
							// match is the only one.
							break;
						}
					}
				}
				this.IsChanged = false;
			}
			else
			{
				foreach(BELLATORPropertyType lrrpType in this._objPropertyTypes)
				{
					lrrpType.IsSelected = false;
				}

				foreach(BELLATORSiteComponent cmp in this._objSiteComponents)
				{
					cmp.IsSelected = false;
				}
				// With every type unticked, the rebuild leaves both qualifier lists empty.
				this.ReBindQualifierGrid();
			}
			gridGroupedProperties.Refresh();
			gridPlantItems.Refresh();
			gridQualifiers.Refresh();
		}
		#endregion
		#region Based On Query

		/// <summary>
		/// Copies the current ticks into a GroupSearchCriteria on gridView.SearchQuery, so gridView
		/// must not be null. A null ID leaves the query ID unset. The template class names only the
		/// plant or qualifier controller, so a transposed view is saved as the non-transposed one.
		/// </summary>
		public void PrepareQuery(string searchQueryID)
		{
			GroupSearchCriteria searchCriteria = new GroupSearchCriteria();
			Valnoria.LightRidge.BusinessObjects.BELLATORSearchCriteria _SearchCriteria = new BELLATORSearchCriteria();
			if (searchQueryID != null)
			{
				_SearchCriteria.ID = searchQueryID;
			}
			_SearchCriteria.Source  = "GP";
			string TemplateClass = "";	

			if (rdGroupByItems.Checked)
			{
				TemplateClass ="Valnoria.LightRidge.PEAdvisor.GroupProperties.GridPlantViewController";
			
			}
			else
			{
				TemplateClass= "Valnoria.LightRidge.PEAdvisor.GroupProperties.GridQualifierViewController";
			}
			_SearchCriteria.TemplateClass = TemplateClass;
			
			BELLATORSearchCriteriaPropertyTypes _lrrpropTypes = new BELLATORSearchCriteriaPropertyTypes();
			foreach(BELLATORPropertyType item in this._objPropertyTypes)
			{
				if(item.IsSelected)
				{
					BELLATORSearchCriteriaPropertyType searchPropType = new BELLATORSearchCriteriaPropertyType();
					searchPropType.SearchCriteriaID = _SearchCriteria.ID;
					searchPropType.PropertyType = item.ID;
					_lrrpropTypes.Add(searchPropType);
				}
			}

			BELLATORSearchCriteriaItems _bellatorSearchCriteriaItems = new BELLATORSearchCriteriaItems();
			foreach(BELLATORSiteComponent comp in this._objSiteComponents)
			{
				if(comp.IsSelected)
				{
					BELLATORSearchCriteriaItem item = new BELLATORSearchCriteriaItem();
					item.SearchCriteriaID = _SearchCriteria.ID;
					item.ItemID = comp.SiteComponentID;
					item.Source="GP";
					_bellatorSearchCriteriaItems.Add(item);
				}
			}
			ArrayList bellatorCriteriaPp=new ArrayList();

			// This local shares its name with the field; it collects the output rows, while the
			// loop reads the field through this.
			BELLATORSearchCriteriaQualifiers _bellatorLookUpQualifiers = new BELLATORSearchCriteriaQualifiers();
			foreach(BELLATORLookUpQualifier item in this._bellatorLookUpQualifiers)
			{
				if(item.IsSelected)
				{
					BELLATORSearchCriteriaQualifier lookUpQualif = new BELLATORSearchCriteriaQualifier();
					lookUpQualif.SearchCriteriaID = _SearchCriteria.ID;
					lookUpQualif.QualifierID = item.LookUpQualifierID;
					_bellatorLookUpQualifiers.Add(lookUpQualif);
				}
			}

			searchCriteria.SearchQuery = _SearchCriteria;
			searchCriteria.SearchCriteriaItems = _bellatorSearchCriteriaItems;
			searchCriteria.SearchCriteriaPropTypes = _lrrpropTypes;
			searchCriteria.SearchCriteriaQualifiers = _bellatorLookUpQualifiers;
			this.gridView.SearchQuery = searchCriteria;
		}

		/// <summary>
		/// Saves the current selection as a named query. A name already used in
		/// BELLATORModel.ChildModel.SearchCriterias triggers a Yes/No question; No ends the method
		/// with nothing changed. Yes reuses the old ID, UserSettingsID and owner, deletes the old
		/// record, its group level and its level link, and then saves the new one through gridView.
		/// Afterwards all query caches and the combo box are reloaded.
		/// </summary>
		public void SaveQuery(string name, string desc,BELLATORSearchGroupLevel groupLevel,bool isPublished)
		{
			string searchQueryID= null; 
			string userSettingsID = null;
			string userID = this._bellatorApp.DBManagerObj.AccessControlModel.UserID;
			foreach(BELLATORSearchCriteria criteria in BELLATORModel.ChildModel.SearchCriterias)
			{
				if (criteria.Name == name)
				{
					DialogResult rsltQname = BELLATORMessagBox.ShowMessage("SID_QUERYNAME_DUPLICATE" ,
						"SID_LABEL",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
					if (rsltQname == DialogResult.No)
					{
						return;						
					}
					searchQueryID = criteria.ID;
					userSettingsID = criteria.UserSettingsID;
					criteria.ObjectState=Valnoria.Globals.Enums.DBOperation.Delete;
					this._bellatorApp.DBManagerObj.CommitObject(criteria);

					BELLATORSearchCriteria currentCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(criteria.ID);
					if (currentCriteria != null)
					{
						userID = currentCriteria.UserID;
					currentCriteria.ObjectState=Valnoria.Globals.Enums.DBOperation.Delete;
						BELLATORModel.ChildModel.SearchCriterias.Remove(currentCriteria);
						BELLATORSearchGroupLevel lvl = new BELLATORSearchGroupLevel();
						lvl.LevelID = currentCriteria.ID;
						lvl.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
						this._bellatorApp.DBManagerObj.CommitObject(lvl);
						BELLATORSearchGroupLevelLink link = new BELLATORSearchGroupLevelLink();
						this._bellatorApp.DBManagerObj.PopulateObject(link,typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSearchGroupLevelLink)," where ChildID = '"+EscapeSqlValue(currentCriteria.ID)+"'");
						link.ObjectState = DBOperation.Delete;
						this._bellatorApp.DBManagerObj.CommitObject(link);
					}
					// Only the first query with that name is replaced.
					break;
				}
			}

			// Any deletion above has already been committed by the time this check runs.
			if(this.gridView != null)
			{
				this.PrepareQuery(searchQueryID);
				// Falls back to the current user when the replaced query had no owner.
				if(userID == null || userID.Trim() == "")
					userID = this._bellatorApp.DBManagerObj.AccessControlModel.UserID;
				this.gridView.SearchQuery.UserID=userID;
				this.gridView.SearchQuery.SearchQuery.UserSettingsID = userSettingsID;
				this.gridView.Save(name,desc,groupLevel,isPublished);
			}
			else
				return;
			BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			// Makes cmbQueryList_SelectedIndexChanged skip the next event, so changing the combo's
			// DataSource below does not reload ticks from lists that are only half reloaded.
			bFlag = false;
			if (this._SearchModes != null)
				this._SearchModes.Clear();
			
			if (this._SearchCriterias != null)
				this._SearchCriterias = new BELLATORSearchCriterias();

			if (this._SearchCriteriaPropertyTypes != null)
				this._SearchCriteriaPropertyTypes.Clear();
			
			if (this._SearchCriteriaItems != null)
				this._SearchCriteriaItems.Clear();

			if (this._SearchCriteriaQualifiers != null)
				this._SearchCriteriaQualifiers.Clear();
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriterias, " WHERE (Source = 'GP' OR  Source is null) " ,false,true);
			this._SearchCriterias = this._SearchCriterias.FilterForUserByUserID();

			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaPropertyTypes, null ,false,true);
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaItems, " WHERE (Source = 'GP' OR  Source is null) " ,false,true);
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchCriteriaQualifiers, null,false ,true);
			this._bellatorApp.DBManagerObj.PopulateCollection(this._SearchModes, " WHERE (Source = 'GP' OR  Source is null) " , false, true);

			this._bellatorSearchCriterias = this._SearchCriterias;
			this.cmbQueryList.DataSource = this._bellatorSearchCriterias;

			// Looks the query up by the ID now held in gridView.SearchQuery; if it is not found,
			// the combo keeps whatever the rebinding selected.
			BELLATORSearchCriteria searchCriteria = _bellatorSearchCriterias.GetSearchCriteriaByID(this.gridView.SearchQuery.SearchQuery.ID);
			if (searchCriteria != null)
				this.cmbQueryList.SelectedItem = searchCriteria;
			BELLATORSearchCriterias searchCrit = new BELLATORSearchCriterias();
			// Reloads every saved query, with no Source filter, into the shared model, so the next
			// duplicate-name check sees the new query.
			this._bellatorApp.DBManagerObj.PopulateCollection(searchCrit,"",false,true);
			BELLATORModel.ChildModel.SearchCriterias=searchCrit;
		}
		#endregion

		/// <summary>
		/// Points the static formula data store back at this screen's table and flags each time the
		/// form gets focus, and reopens the side windows that were marked open.
		/// </summary>
		private void GroupedPlantPropertiesView_Activated(object sender, System.EventArgs e)
		{
			BELLATORFormulaDataStore.DataSource = bellatorFormulaGroupedProperties;
			BELLATORFormulaDataStore.ModeFlag = true;
			BELLATORFormulaDataStore.ShowGroupedAttributes = true;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
			if(_rsProperties != null && _rsProperties.IsWindowOpen)
				_rsProperties.Show();
			if(_rsComponents != null && _rsComponents.IsWindowOpen)
				_rsComponents.Show();

		}

		/// <summary>
		/// Hides both side windows but keeps their IsWindowOpen flags for Activated, and puts the
		/// shared bar item back to the component-list label.
		/// </summary>
		private void GroupedPlantPropertiesView_Deactivate(object sender, System.EventArgs e)
		{
			if(_rsProperties != null)
				_rsProperties.Hide();
			if(_rsComponents != null)
				_rsComponents.Hide();
			this._bellatorApp.MainFrame.barItemComponentList.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_COMP_LIST");
		}

		private void gridOutputModes_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
		}
		/// <summary>
		/// Handler for the shared model's mode changes; it re-applies mode hiding on the current
		/// result grid, if one exists.
		/// </summary>
		private void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			if (gridView != null)
				this.gridView.HideModes();
		}
		
		/// <summary>
		/// Passes IsChanged and the current controller to the shared view-change check before
		/// anything is torn down, then removes the ModesChanged subscription made in the
		/// constructor. Removing a new delegate for the same target and method matches the one
		/// added. The event is not cancelled here.
		/// </summary>
		private void GroupedPlantPropertiesView_Closing(object sender, CancelEventArgs e)
		{
			System.Windows.Forms.Form bellatorForm = sender as System.Windows.Forms.Form;

			GridCheckForViewChanges.CheckForViewChanges( IsChanged,null, gridView, bellatorForm, null, null, false,
				null, null, null, null, false);

			BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
			IsChanged = false;
			BPropertyValChanged = false;

			if(gridView != null)
			{
				gridView.ClearAllBindings();
				gridView.UnSubscribeReconnectCompleted();
			}
		}

		/// <summary>
		/// Widens the drop-down to fit the longest query name. Width is the larger of the current
		/// DropDownWidth and the widest measured name. The scroll bar width is added when there are
		/// more items than MaxDropDownItems, for example 10 items with a limit of 8.
		/// </summary>
		private void cmbQueryList_DropDown(object sender, EventArgs e)
		{
			// Set the dropdown width to a reasonable level
			ComboBox cmb = (ComboBox)sender;

			// Get the width of the widest item.
			int widestWidth = cmb.DropDownWidth;
			Graphics gr = cmb.CreateGraphics();
			Font fnt = cmb.Font;

			// Determine whether a scroll bar will be
			// displayed and account for its width.
			int vertScrollBarWidth =
				cmb.Items.Count > cmb.MaxDropDownItems
				? SystemInformation.VerticalScrollBarWidth : 0;

			int newWidth;
			string s;
			foreach (BELLATORSearchCriteria srchCriteria in ((ComboBox)sender).Items)
			{
				s = srchCriteria.Name;
				newWidth = (int)gr.MeasureString(s, fnt).Width
					+ vertScrollBarWidth;
				if (widestWidth < newWidth)
				{
					widestWidth = newWidth;
				}
			}

			cmb.DropDownWidth = widestWidth;
		}

		bool isOpen = false;
		/// <summary>
		/// While isOpen is false, each auto-hide animation start re-applies localized text to the
		/// components in this form's container.
		/// </summary>
		private void dockingManager1_AutoHideAnimationStart(object sender, Syncfusion.Windows.Forms.Tools.AutoHideAnimationEventArgs arg)
		{
			if(!isOpen)
			{
				InternationalizationUtils.GetControlText(this,components.Components);
			}
		}
		
		#endregion

		public void LeftColMovement()
		{
			if(this.gridView != null)
				this.gridView.LeftColMovement();
		}

		public void RightColMovement()
		{
			if(this.gridView != null)
				this.gridView.RightColMovement();
		}

		/// <summary>
		/// Opens page setup on a new GridGroupingPrint, independent of gridView.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint grdpo=new GridGroupingPrint();
			grdpo.PageSetUp();
		}

		public void Undo()
		{
			return;
		}
		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return false;
		}
		#region Composite View
		public void OpenCompositeView()
		{
			return;
		}
		#endregion

		public void TransposeView()
		{
			return;
		}

		public void OpenQuery()
		{
			return;
		}

		public void OpenView()
		{
			return;
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Only offered once a result exists; the chosen measurement system is applied only when
		/// the dialog returns OK with a non-null ID.
		/// </summary>
		public void ChangeUOMSet()
		{
			if(this.gridView != null)
			{
				ChangeUOMSetDefinitionForm uomSetForm = new ChangeUOMSetDefinitionForm();
				DialogResult dlgRes = uomSetForm.ShowDialog();
				if(dlgRes == DialogResult.OK && uomSetForm.MeasSysID != null)
				{
					this.gridView.ChangeUOMSet(uomSetForm.MeasSysID);
				}
			}
		}

		public bool SupportsChangeUOMSet()
		{
			return true;
		}

		/// <summary>
		/// Tracks whether the transpose button last switched to a transposed view; each Execute
		/// resets it to false.
		/// </summary>
		bool transposeFlag=false;
		/// <summary>
		/// Toggles transposeFlag and rebuilds the result from the current ticks with one of four
		/// controllers, picked by the flag and the radio. For example, with the flag on in plant
		/// mode it uses the transposed plant controller. It repeats Execute's item and qualifier
		/// checks but not the mode check or the five-item limit, and it leaves the side windows and
		/// IsChanged as they are.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if(!transposeFlag)
				transposeFlag=true;
			else
				transposeFlag=false;
			if(this.gridView != null)
			{
				gridView.ClearAllBindings();
				gridView.UnSubscribeReconnectCompleted();
			}
			if(transposeFlag && rdGroupByItems.Checked)
			{
				this.gridView = new GridPlantTransposedViewController();
			}
			else if(!transposeFlag && rdGroupByItems.Checked)
			{
				gridView = new GridPlantViewController();
			}
				
			if(!transposeFlag && !rdGroupByItems.Checked)
			{
				gridView = new GridQualifierViewController();
			}
			else if(transposeFlag && !rdGroupByItems.Checked)
			{
				gridView = new GridQualifierTransposedViewController();
			}
			// Layout is suspended for the rebuild and resumed in finally, so every early return
			// resumes it.
			this.SuspendLayout();
			try
			{
			BELLATORSiteComponents components = new BELLATORSiteComponents();
			BELLATORSiteComponents bellatorSiteComps = BELLATORModel.SiteComponentsObj;
			BELLATORLookUpQualifiers qualifiers = new BELLATORLookUpQualifiers();


			//Get the Plant Items selected by user
			foreach(BELLATORSiteComponent siteComp in this._objSiteComponents)
			{
				if(siteComp.IsSelected)
				{
					BELLATORSiteComponent comp = bellatorSiteComps.GetSiteComponentByID(siteComp.SiteComponentID);
					components.Add(comp);
				}
			}

			if(components.Count == 0)
			{
				BELLATORMessagBox.ShowMessage("SID_PLANTITEMNOTSPECIFIED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}


			foreach(BELLATORLookUpQualifier qualif in this._bellatorLookUpQualifiers)
			{
				if(qualif.IsSelected)
				{
					qualifiers.Add(qualif);
				}
			}

			if(qualifiers.Count == 0)
			{
				BELLATORMessagBox.ShowMessage("SID_QUALIFIERNOTSPECIFIED","SID_LABEL",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this._objSiteComponents.RefreshCollection();
				return;
			}
			ArrayList parameter1 = new ArrayList();
			parameter1.Add(components);
			parameter1.Add(qualifiers);
			BELLATORSearchCriteriaItemGroupPropertiesUIUOMs uiuoms = null;
			BELLATORSearchCriteria selectedCriteria = cmbQueryList.SelectedItem as BELLATORSearchCriteria;
			if(selectedCriteria != null)
			{
				if(!selectedCriteria.ID.Equals("0"))
				{
					uiuoms = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
					this._bellatorApp.DBManagerObj.PopulateCollection(uiuoms," where SearchCriteriaID = '"+EscapeSqlValue(selectedCriteria.ID)+"'");
				}
			}
			else
			{
				uiuoms = null;
			}
			gridView.LoadPanel(parameter1,uiuoms);
			ArrayList pnlCollection = gridView.GetPanelCollection();
			if (pnlCollection.Count == 0)
			{
				BELLATORMessagBox.ShowMessage(this, "SID_VERIFY_QUALIFIERS",
					"SID_LABLE" , MessageBoxButtons.OK , MessageBoxIcon.Information);
				return;
			}
			// Here the output panel is cleared only once panels exist, so a failed rebuild leaves
			// the old panels on screen.
			this.pnlGridContainer.Controls.Clear();
			this.SetPanel(pnlCollection);
			gridView.HideModes();
			if (this.dockingManager1 != null)
			{
				this.dockingManager1.HideAutoHiddenControl();
				this.pnlGroupedPropertiesOutput.DockPadding.Left = this.dockingManager1.DockTabHeight;
			}
			this._objSiteComponents.RefreshCollection();

			Bar barResultsFilter;
			barResultsFilter = this._bellatorApp.LRRUIManagerObj.MainFrameObj.BarResultsFilter;
			((BarManager)this._bellatorApp.LRRUIManagerObj.MainFrameObj.MainFrameBarManager).GetCommandBarManager().SetBarVisibility(barResultsFilter,true);
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		private void SetPanelHeight()
		{
			int panelCount = this.pnlGridContainer.Controls.Count / 2;
			if(panelCount != 0)
			{
				int totalHeigt = this.pnlGroupedPropertiesOutput.Height - SystemInformation.HorizontalScrollBarHeight;
				int heightPerPanel = totalHeigt / panelCount;
				foreach (Control control in this.pnlGridContainer.Controls)
				{
					if(control.GetType() == typeof(Panel))
					{
						control.Height = heightPerPanel;
					}
				}
			}
		}
		/// <summary>
		/// Gives each panel an equal share of the container height and adds the panels in reverse
		/// order with a top-docked splitter between them. For 3 panels in a 600-pixel container
		/// each gets 200, and Controls becomes last panel, splitter, middle panel, splitter, first
		/// panel. The control at index 0, the last panel of pnlCollection, is set to Fill. Callers
		/// pass at least one panel, since an empty collection would divide by zero.
		/// </summary>
		private void SetPanel(ArrayList pnlCollection)
		{
			int iPanelHeight = pnlGridContainer.Height / pnlCollection.Count;
			int count = 0;			
			for (int index = pnlCollection.Count-1; index >=0 ; index--)
			{
				Panel pnl = pnlCollection[index] as Panel;
				pnl.Height = iPanelHeight;
				pnlGridContainer.Controls.Add(pnl);
				if (count < pnlCollection.Count - 1)
				{
					Splitter spl = new Splitter();
					spl.Dock = DockStyle.Top;
					pnlGridContainer.Controls.Add(spl);
					count++;
				}
			}
			if (pnlGridContainer.Controls.Count > 0) 
				pnlGridContainer.Controls[0].Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal, so a'b becomes a''b; null
		/// stays null.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region "Class variables"
		/// <summary>
		/// Static, so one value is shared by every instance of this screen; Save and Closing reset
		/// it to false.
		/// </summary>
		public static bool BPropertyValChanged = false;
		#endregion

	}
}
