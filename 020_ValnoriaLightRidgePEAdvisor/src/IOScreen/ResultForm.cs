/*
 * Shows the results of a saved search as one or more grid panels stacked in a form, and passes the
 * host's commands (save, print, export, sort, column moves, UOM set change) to the grid controller
 * held in GridView. A search criteria ID goes through OpenQuery, which builds the controller,
 * loads its panels and two floating result windows, then calls InitForm; callers that already have
 * a controller call InitForm directly. InitForm lays out the panels, wires both windows so that
 * unchecking items hides them in the grid, applies the saved hidden items, and subscribes to mode
 * and form events. Closing removes those subscriptions and asks whether to commit or roll back
 * pending property value edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	public class ResultForm : System.Windows.Forms.Form, ILRRUIContainer, ILRRUISpecificContainer 
	{
		private TabControl _parentTabControl = null;
		private TabPage _parentTabPage = null;
		private System.Windows.Forms.Panel panel1;
		private BELLATORApp _bellatorApp=null;
		/// <summary>
		/// Static, so one dirty flag is shared by every ResultForm; Save and closing both reset it
		/// to false.
		/// </summary>
		public static bool BIOViewsResultFormChange=false;
		/// <summary>
		/// Static as well, so every form instance reads and replaces the same collection through
		/// RollBackPropertyValues.
		/// </summary>
		private static BELLATORSiteComponentPropertyValues _rollBackPropertyValues = new BELLATORSiteComponentPropertyValues();
		/// <summary>
		/// Held as object and cast to IGridFactory at each use; commands on the form do nothing
		/// while it is null or not an IGridFactory.
		/// </summary>
		private object _gridView;
		/// <summary>
		/// Both result windows are assigned in InitForm only after panels were found, so they stay
		/// null when the query has no panels; the handlers below test for null where they can run
		/// before that.
		/// </summary>
		private ResultPropertiesWindow _rsResultWindow = null;
		private ResultPropertiesWindow _rsResultComponentsWindow = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ResultForm()
		{

			InitializeComponent();
			
			// Fills control texts from resources after the designer has created the controls, so
			// it must follow InitializeComponent.
			InternationalizationUtils.GetControlText(this,null);
			
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			
		}
		public static BELLATORSiteComponentPropertyValues RollBackPropertyValues
		{
			get
			{
				return _rollBackPropertyValues;
			}
			set
			{
				_rollBackPropertyValues = value;
			}

		}


		/// <summary>
		/// No separate InitializeComponent call here because InitForm makes it first.
		/// </summary>
		public ResultForm(IGridFactory gridView,ResultPropertiesWindow rsPropertiesWindow, ResultPropertiesWindow rsComponentsWindow)
		{
			InitForm(gridView,rsPropertiesWindow,rsComponentsWindow);
		}
		/// <summary>
		/// InitializeComponent runs inside InitForm, which OpenQuery reaches only for I/O sources;
		/// the title is set afterwards from the SID_RESULT header text and the criteria name, e.g.
		/// "&lt;header&gt;-[My Query]".
		/// </summary>
		public ResultForm(string searchCriteriaID)
		{

			// Must be read before OpenQuery, which uses _bellatorApp to register the windows and
			// to query the database.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			BELLATORSearchCriteria bellatorSrchCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(searchCriteriaID);

			OpenQuery(bellatorSrchCriteria);
			

			this.Text = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RESULT")+"-["+bellatorSrchCriteria.Name+"]";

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Valnoria.LightRidge.PEAdvisor.IOScreen.ResultForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(832, 582);
			this.panel1.TabIndex = 2;
			// 
			// ResultForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(832, 582);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ResultForm";
			this.Text = "";
			this.Tag = "SID_RESULT";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
			
		}
	
		#region ILRRUIContainer Members

		public void Refresh()
		{
			
		}

		/// <summary>
		/// Saves through the grid, then reloads the shared property values so the model matches the
		/// database, clears the shared dirty flag and confirms to the user.
		/// </summary>
		public void Save()
		{
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!=null)
			{
				gridView.Save();
				BELLATORModel.PropertyValuesObj.RefreshCollection();
				BIOViewsResultFormChange = false;
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO",true);
			}
			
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
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!= null)
				gridView.Print();
	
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
		public void ImportToExcel()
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
		/// <summary>
		/// The Supports methods report which commands this form handles; only export, save, print,
		/// clear sort, page setup, results filter and UOM set change return true, and the matching
		/// empty methods do nothing.
		/// </summary>
		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public void SelectionPaste()
		{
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
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return true;
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsClearFilter()
		{
			return false;
		}

		public bool SupportsMasterPropertiesCopy()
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

		public bool SupportsLevel()
		{
			return false;
		}

		public void InsertNewRows()
		{
			
		}
		public void Export()
		{
			IGridFactory gridView = GridView as IGridFactory;
			// Export is called once to test for null and again to build the dialog, so the dialog
			// gets the second call's result; a missing controller or a null export shows the error
			// text instead.
			if (gridView!= null && gridView.Export()!=null)
			{ 
				ExportToExcel exportFrm = new ExportToExcel(gridView.Export());
				exportFrm.ShowDialog(this);
			}
			else
			{
				MessageBox.Show(this,HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXPORT_ERROR"));
			}
			
		}
		#endregion

		#region ILRRUISpecificContainer Members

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
		/// <summary>
		/// Order matters: panels are laid out first, and when the controller returns none the
		/// method stops after the message, so no windows are wired and no form or mode events are
		/// subscribed.
		/// </summary>
		public void InitForm(IGridFactory gridView,ResultPropertiesWindow rsPropertiesWindow, ResultPropertiesWindow rsComponentsWindow)
		{
			InitializeComponent();
			
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			GridView = gridView;
			ArrayList pnlCollection = gridView.GetPanelCollection();
			// The Count check also keeps SetPanel from dividing its height by zero.
			if (pnlCollection.Count>0)
				SetPanel(pnlCollection);
			else
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage(this,"SID_INVALID_QUERY","SID_LABEL",MessageBoxButtons.OK,	MessageBoxIcon.Stop);
				return;
			}
			//Result Properties Window
			_rsResultWindow = rsPropertiesWindow;
			// Each window raises this with the list of items the user left unchecked, and the
			// handler hides them in the grid.
			_rsResultWindow.SelectedProperties +=new ResultPropertiesWindow.SelectedPropertiesChanged(rsPropertiesWindow_SelectedProperties);
			_rsResultWindow.Owner = this;

			//Result Components Window
			_rsResultComponentsWindow = rsComponentsWindow;
			_rsResultComponentsWindow.SelectedProperties+=new ResultPropertiesWindow.SelectedPropertiesChanged(_rsResultComponentsWindow_SelectedProperties);
			_rsResultComponentsWindow.Owner = this;

			BELLATORSearchCriteriaItems bellatorSrchCriteriaItems = new BELLATORSearchCriteriaItems();
			// Doubles quotes in the query ID before it is placed in the quoted where clause;
			// OpenQuery must have set this ID on the controller before calling here.
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaItems," where SearchCriteriaID = '"+EscapeSqlLiteral(gridView.SearchQuery.SearchQuery.ID)+"'");
			
			BELLATORSearchCriteriaUserSpecificItems bellatorSrchCriteriaUserSpItems = new BELLATORSearchCriteriaUserSpecificItems();	
			// The user specific item and UOM tables are loaded without a filter and matched by ID
			// in the loops below.
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaUserSpItems);
			
			BELLATORSearchCriteriaItemProperties bellatorSrchCriteriaItemProperties = new BELLATORSearchCriteriaItemProperties();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaItemProperties," where SearchCriteriaID = '"+EscapeSqlLiteral(gridView.SearchQuery.SearchQuery.ID)+"'");
			
			BELLATORSearchCriteriaUserSpecificUIUOMs bellatorSrchCriteriaUIUOMs = new BELLATORSearchCriteriaUserSpecificUIUOMs();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaUIUOMs);

			_rsResultComponentsWindow.UnSelectedRecords.Clear();
			ArrayList alUnSelectedComponents = new ArrayList();
			// An item is hidden only when a user specific row exists and is marked not visible;
			// items without such a row stay shown.
			foreach(BELLATORSearchCriteriaItem bellatorSrchCriteriaItem in bellatorSrchCriteriaItems)
			{
				BELLATORSearchCriteriaUserSpecificItem bellatorSrchCriteriaUserSpItem = bellatorSrchCriteriaUserSpItems.GetUIItemObjectByItemID(bellatorSrchCriteriaItem.ID);
				if (bellatorSrchCriteriaUserSpItem!=null && !bellatorSrchCriteriaUserSpItem.IsVisible)
				{ 
					_rsResultComponentsWindow.UnSelectedRecords.Add(bellatorSrchCriteriaItem.ItemID);
					alUnSelectedComponents.Add(bellatorSrchCriteriaItem.ItemID);
				}
			}
			// The window gets its own list copy, so clearing UnSelectedRecords after
			// HideComponents leaves that copy intact.
			_rsResultComponentsWindow.SetUnSelectedRecords(alUnSelectedComponents);
			gridView.HideComponents(_rsResultComponentsWindow.UnSelectedRecords);
			_rsResultComponentsWindow.UnSelectedRecords.Clear();
			ArrayList alUnSelectedProps = new ArrayList();
			// Same rule for properties: a UOM row marked not visible hides its property, while a
			// property with no row stays visible.
			foreach(BELLATORSearchCriteriaItemProperty bellatorSrhCriteriaPropItem in bellatorSrchCriteriaItemProperties)
			{
				BELLATORSearchCriteriaUserSpecificUIUOM bellatorSrchCriteriaUIUOM = bellatorSrchCriteriaUIUOMs.GetUIUOMObjectByPropertyID(bellatorSrhCriteriaPropItem.ID);
				if (bellatorSrchCriteriaUIUOM!=null && !bellatorSrchCriteriaUIUOM.IsVisible)
				{ 
					_rsResultWindow.UnSelectedRecords.Add(bellatorSrhCriteriaPropItem.ItemPropertyID);
					alUnSelectedProps.Add(bellatorSrhCriteriaPropItem.ItemPropertyID);
				}
			}
				_rsResultWindow.SetUnSelectedRecords(alUnSelectedProps);
				gridView.HideProperties(_rsResultWindow.UnSelectedRecords);			
			
			#region events
			// The mode event lives on the shared model, so ResultForm_Closing removes this handler
			// to stop the model from keeping the form alive.
			BELLATORModel.ProjectModes.ModesChanged+=new EventHandler(ProjectModes_ModesChanged);
			Closing += new CancelEventHandler(ResultForm_Closing);
			Activated+=new EventHandler(ResultForm_Activated);
			Deactivate+=new EventHandler(ResultForm_Deactivate);
			#endregion
            }

		/// <summary>
		/// Only criteria whose Source reads "I/O" are opened; for any other source no controller is
		/// created and InitForm never runs.
		/// </summary>
		private void OpenQuery(BELLATORSearchCriteria bellatorSrchCriteria)
		{
			ResultPropertiesWindow rsPropertiesWindow;
			ResultPropertiesWindow rsComponentsWindow;

			// Fresh windows are built per query and handed both to the main frame's list view and,
			// through InitForm, to this form.
			_bellatorApp.MainFrame.BELLATORScreenListView.RsProperties = rsPropertiesWindow = new ResultPropertiesWindow();
			_bellatorApp.MainFrame.BELLATORScreenListView.RsComponents = rsComponentsWindow = new ResultPropertiesWindow();

			string searchCriteriaID = bellatorSrchCriteria.ID;
			BELLATORModes bellatorModes = BELLATORModel.ProjectModes;

			SearchRetrievalUtility _srchRetrUtil = new SearchRetrievalUtility();
			BELLATORSiteComponents bellatorSiteComponents = _srchRetrUtil.PopulateSiteComponents(searchCriteriaID);
			BELLATORAggregates bellatorAggregates = _srchRetrUtil.PopulateAggregates(searchCriteriaID);

			BELLATORSearchCriteria srchCriteria = bellatorSrchCriteria;

			// A null Source becomes an empty string, so it falls through the I/O test rather than
			// failing on ToString.
			string srchCriteriaSource = (srchCriteria.Source == null)?"":srchCriteria.Source.ToString(SymConverter.Culture);
				
			if (srchCriteriaSource == "I/O")	
			{
				string viewClass;
				viewClass = srchCriteria.TemplateClass;
				// Maps the older grid view class names to their controller classes.
				switch(viewClass)
				{
					case "Valnoria.LightRidge.PEAdvisor.GridSimpleView":
						viewClass = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleViewController";
						break;
					case "Valnoria.LightRidge.PEAdvisor.GridTransposedView":
						viewClass = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedViewController";
						break;
					case "Valnoria.LightRidge.PEAdvisor.GridSimpleGroupedModeView":
						viewClass = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridSimpleGroupedModeViewController";
						break;
					case "Valnoria.LightRidge.PEAdvisor.GridTransposedGroupedModeView":
						viewClass = "Valnoria.LightRidge.PEAdvisor.IOScreen.GridTransposedGroupedModeViewController";
						break;
					default:
						break;
				}

				Type objectType = null;
				// Names not in the switch pass through unchanged; Type.GetType without an assembly
				// name searches only the calling assembly and mscorlib, so the class must live
				// there.
				objectType = Type.GetType(viewClass);
				object gridView = System.Activator.CreateInstance(objectType);
				GridView = gridView;
				IGridFactory gridViewFactory = gridView as IGridFactory;

				// Site components go in before aggregates, in the order LoadPanel receives them.
				ArrayList sqCollection = new ArrayList();
				sqCollection.Add(bellatorSiteComponents);
				sqCollection.Add(bellatorAggregates);
				// The IDs are set on the controller before LoadPanel and InitForm, which both rely
				// on the search query ID.
				gridViewFactory.SearchQuery.SearchQuery.UserSettingsID = srchCriteria.UserSettingsID;
				gridViewFactory.SearchQuery.SearchQuery.ID = srchCriteria.ID;

				BELLATORSearchCriteriaItemProperties bellatorSrchCriteriaItemProperties = new BELLATORSearchCriteriaItemProperties();
				_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaItemProperties," where SearchCriteriaID = '"+EscapeSqlLiteral(searchCriteriaID)+"'");

				gridViewFactory.LoadPanel(sqCollection, bellatorSrchCriteriaItemProperties);
				
				//the resultPropertiesCollection
				BELLATORResultProperties resultPropertiesCollection = SearchRetrievalUtility.ShowPropertiesWindow(bellatorSiteComponents, bellatorAggregates);

				rsPropertiesWindow.PropertyCollection = resultPropertiesCollection;
				rsPropertiesWindow.Text = "Result Properties Window";
				rsPropertiesWindow.BindGrid();
				//the resultComponents Collection
				BELLATORResultProperties resultComponents = SearchRetrievalUtility.ShowComponents(bellatorSiteComponents, bellatorAggregates);
				rsComponentsWindow.PropertyCollection = resultComponents;
				rsComponentsWindow.Text = "Result Components Window";
				rsComponentsWindow.BindGrid();

				InitForm(gridViewFactory,rsPropertiesWindow,rsComponentsWindow); 
			}

		}
		/// <summary>
		/// Doubles each single quote so the value fits inside a SQL string literal; for example
		/// O'Neil becomes O''Neil, and null stays null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		/// <summary>
		/// Splits panel1's height evenly, e.g. 582 pixels over 3 panels gives 194 each, and adds
		/// the panels last to first with a top docked splitter after each but the final one, so 3
		/// panels yield panel2, splitter, panel1, splitter, panel0.
		/// </summary>
		private void SetPanel(ArrayList pnlCollection)
		{
			bool height=true;
			int height1 = panel1.Height/(pnlCollection.Count);
			int i=0;
			for(int j=pnlCollection.Count-1;j>=0;j--)
			{
				Panel panel = pnlCollection[j] as Panel;
				// Names use the panel's index in the collection, e.g. SavedViews:0 for the first
				// panel.
				panel.Name = "SavedViews:"+j;
				if(height)
				{
					panel.Height = height1;
				}
				panel1.Controls.Add(panel);
				if (i < (pnlCollection.Count-1))
				{
					//Set the splitter
					Splitter splitter = new Splitter();
					splitter.Dock = DockStyle.Top;
					panel1.Controls.Add(splitter);
					i++;
				}
			}
			// Controls[0] is the first control added, the collection's last panel, and it fills
			// whatever height the others leave.
			if(panel1.Controls.Count>0)
				panel1.Controls[0].Dock = DockStyle.Fill;
				
		}
		public void ClearSort()
		{
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!=null)
				gridView.ClearSort();
		}
		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
			
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		#endregion
		#region event methods
		private void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!=null)
				gridView.HideModes();
		}
		/// <summary>
		/// Bindings and reconnect subscriptions are released before pending edits are checked, so
		/// the grid no longer reacts to the rollback or refresh below.
		/// </summary>
		private void ResultForm_Closing(object sender, CancelEventArgs e)
		{
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!=null)
			{
				gridView.ClearAllBindings();
				gridView.UnSubscribeReconnectCompleted();
			}
			BELLATORSiteComponentPropertyValues bellatorSspvChanges= BELLATORModel.PropertyValuesObj.GetChanges();
			if (bellatorSspvChanges.Count>0)
			{
				// Yes commits all pending property value changes; No rolls back each one through
				// the model's value object, found by mode, property ID and the owning component.
				// The collection is refreshed after either answer.
				DialogResult dlgRes=MessageDispatcher.BELLATORMessagBox.ShowMessage(this,"SID_SAVE_PROPVALUE","SID_LABEL",MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				//to save property values if not save rollback the changes
				if (dlgRes==DialogResult.Yes)
				{
					_bellatorApp.DBManagerObj.CommitCollection(bellatorSspvChanges);
				}
				else if (dlgRes==DialogResult.No)
				{
					foreach (BELLATORSiteComponentPropertyValue bellatorSpv in bellatorSspvChanges)
					{
						BELLATORSiteComponentProperty bellatorSiteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorSpv.SiteComponentPropertyID);
						BELLATORSiteComponentPropertyValue bellatorSiteCompPropVal = BELLATORModel.GetPropertyValueObject(typeof(BELLATORSiteComponent),bellatorSpv.ModeID,bellatorSpv.SiteComponentPropertyID, bellatorSiteCompProp.ComponentID) as BELLATORSiteComponentPropertyValue;
						
							bellatorSiteCompPropVal.RollBackChanges(true);
						
					}
				}
				BELLATORModel.PropertyValuesObj.RefreshCollection();
			}
			BIOViewsResultFormChange = false;
			// Removing with a new delegate works because delegates compare equal when target and
			// method match.
			BELLATORModel.ProjectModes.ModesChanged-=new EventHandler(ProjectModes_ModesChanged);
			_rsResultWindow.SelectedProperties-=new ResultPropertiesWindow.SelectedPropertiesChanged(rsPropertiesWindow_SelectedProperties);
			_rsResultComponentsWindow.SelectedProperties-=new ResultPropertiesWindow.SelectedPropertiesChanged(_rsResultComponentsWindow_SelectedProperties);
			// The windows are disposed here, so this form cannot be reopened with them afterwards.
			_rsResultWindow.Dispose();
			_rsResultComponentsWindow.Dispose();
		}

		#endregion event methods
		#region helper methods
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
		#endregion helper methods
			#region Forms ILRRUIContainer members
		public void PrintPreview()
		{
			IGridFactory gridView = GridView as IGridFactory;
			if (gridView!= null)
				gridView.PrintPreview();
		}
		#endregion
		#region ResultProperties Window 
		private void rsPropertiesWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IGridFactory gridView= GridView as IGridFactory;
			gridView.HideProperties(arrayUnSelectedRecords);
		}
		#endregion 
		#region ResultForm events
		private void ResultForm_Activated(object sender, EventArgs e)
		{
			// Windows the user opened via ShowPropertyList or ShowComponentList keep IsWindowOpen
			// set, so they come back each time the form is activated.
			if(_rsResultWindow!=null && _rsResultWindow.IsWindowOpen)
				_rsResultWindow.Show();
			if(_rsResultComponentsWindow!=null && _rsResultComponentsWindow.IsWindowOpen)
				_rsResultComponentsWindow.Show();
		}

		/// <summary>
		/// Hides both windows without clearing IsWindowOpen, so they follow the form rather than
		/// staying on screen over other forms.
		/// </summary>
		private void ResultForm_Deactivate(object sender, EventArgs e)
		{
			if(_rsResultWindow!=null)
				_rsResultWindow.Hide();
			if(_rsResultComponentsWindow!=null)
				_rsResultComponentsWindow.Hide();			
		}
		#endregion ResultForm events
		#region ILRRUIContainer Members
		public void ShowPropertyList()
		{
			// Opens the window only when it has properties to list, and marks it open so
			// activation shows it again.
			if(_rsResultWindow!=null && _rsResultWindow.PropertyCollection.Count > 0)
			{
				_rsResultWindow.Show();
				_rsResultWindow.IsWindowOpen = true;
			}
		}

		public void ShowComponentList()
		{
			if(_rsResultComponentsWindow!=null && _rsResultComponentsWindow.PropertyCollection.Count>0)
			{
				_rsResultComponentsWindow.Show();
				_rsResultComponentsWindow.IsWindowOpen = true;
			}
		}

		public bool SupportsResultsFilter()
		{
			return true;
		}
		private void _rsResultComponentsWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			IGridFactory gridView= GridView as IGridFactory;
			gridView.HideComponents(arrayUnSelectedRecords); 
		}
		#endregion
		#region Print
		public void LeftColMovement()
		{
			IGridFactory _gridView = GridView as IGridFactory;
			if (_gridView!=null)
				_gridView.LeftColMovement();
		}

		public void RightColMovement()
		{
			IGridFactory _gridView = GridView as IGridFactory;
			if (_gridView!=null)
				_gridView.RightColMovement();
		}
		/// <summary>
		/// Uses a new print helper on every call, independent of the current grid controller.
		/// </summary>
		public void PageSetup()
		{
			Valnoria.LightRidge.PEAdvisor.GridUtilities.GridControlPrint _print = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridControlPrint();
			_print.PageSetUp();
		}
		public void Undo()
		{

		}
		public bool SupportsPageSetup()
		{
			return true;  
		}
		public bool SupportsUndo()
		{
			return false;
		}
		#endregion
		#region Forms ILRRUISpecificContainer members
		public void OpenCompositeView()
		{
		}
		public void TransposeView()
		{
		}
		public void OpenQuery()
		{
		}

		public void OpenView()
		{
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
			return false;
		}
		#endregion Forms ILRRUISpecificContainer members

		public bool PerformDirtyChk
		{
			get
			{
				return true; 
			}
		}
		/// <summary>
		/// The grid's unit set changes only when the dialog returns OK with a chosen measurement
		/// system ID; cancelling or choosing nothing leaves the grid as it is.
		/// </summary>
		public void ChangeUOMSet()
		{
			IGridFactory gridView= GridView as IGridFactory;
			if(gridView!=null)
			{
				ChangeUOMSetDefinitionForm uomSetForm = new ChangeUOMSetDefinitionForm();
				DialogResult result=uomSetForm.ShowDialog();
				if(result==DialogResult.OK && uomSetForm.MeasSysID!=null)
				{
					gridView.ChangeUOMSet(uomSetForm.MeasSysID);
				}
			}
		}

		public bool SupportsChangeUOMSet()
		{
			return true;
		}
	}
}
