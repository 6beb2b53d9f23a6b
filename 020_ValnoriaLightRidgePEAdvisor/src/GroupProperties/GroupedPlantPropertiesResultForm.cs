/*
 * Hosts one or more grouped plant-property grid panels for a saved search and routes the host's
 * container commands to the grid controller held in GridView. The search-ID constructor goes
 * through OpenQuery, which loads the site components, property types, lookup qualifiers and UI
 * units of measure for the criteria. It creates the grid controller by reflection, feeds that data
 * to its LoadPanel, and then calls InitForm. InitForm lays the returned panels out with splitters
 * and keeps mode columns hidden across project-mode changes. Most commands are empty, with their
 * Supports method returning false. Closing unhooks events, offers to save or roll back pending
 * qualifier-value changes in the shared model, and clears the static per-controller flags.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using System.Resources;
using System.Runtime.Remoting;
using Syncfusion.Windows.Forms.Grid;

namespace Valnoria.LightRidge.PEAdvisor.GroupProperties
{
	/// <summary>
	/// Summary description for ResultForm.
	/// </summary>
	public class GroupedPlantPropertiesResultForm : System.Windows.Forms.Form, ILRRUIContainer, ILRRUISpecificContainer
	{
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;

        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Static, so these flags are shared by every instance; Save and closing clear only the
        /// flag whose controller type exactly matches the current grid.
        /// </summary>
        static public bool BGroupedPlantPropertiesResultFormChange = false;
        static public bool BGroupedPlantPropertiesDataArrayResultFormChange = false;
 		private BELLATORApp _bellatorApp;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GroupedPlantPropertiesResultForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// No separate InitializeComponent call is needed because InitForm performs it; this path
		/// leaves _bellatorApp unset, and only OpenQuery reads it.
		/// </summary>
		public GroupedPlantPropertiesResultForm(IGroupGridFactory gridView)
		{
			InitForm(gridView);
		}


		/// <summary>
		/// Reads the application object from the AppDomain before OpenQuery, which dereferences
		/// _bellatorApp.
		/// </summary>
		public GroupedPlantPropertiesResultForm(string searchCriteriaID)
		{
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			BELLATORSearchCriteria bellatorSrchCriteria = BELLATORModel.ChildModel.SearchCriterias.GetSearchCriteriaByID(searchCriteriaID);
			OpenQuery(bellatorSrchCriteria);
			// The title is the localized header string followed by the criteria name in brackets,
			// so a criteria named "Pumps" adds the suffix "-[Pumps]".
			this.Text = Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_RESULT") + "-[" + bellatorSrchCriteria.Name + "]";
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
		/// panel1 fills the form and receives every grid panel; the form opens maximized.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupedPlantPropertiesResultForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			
			// 
			// panel1
			// 
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(832, 582);
			this.panel1.TabIndex = 2;
		
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(832, 582);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GroupedPlantPropertiesResultForm";
			this.Text = "Result";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}

		public void Refresh()
		{
		}

		/// <summary>
		/// Does nothing unless GridView implements IGroupGridFactory. After the grid saves, the
		/// shared qualifier-value collection is refreshed. The type checks use exact GetType
		/// equality, so a subclass of either controller clears neither flag.
		/// </summary>
		public void Save()
		{
			IGroupGridFactory gridView = this.GridView as IGroupGridFactory;
			if(gridView != null)
			{
				gridView.Save();
                BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
				if(this.GridView.GetType() == typeof(GridQualifierViewController))
				{
					BGroupedPlantPropertiesResultFormChange = false;								
				}
				else if(this.GridView.GetType() == typeof(GridDataArrayViewController))
				{
					BGroupedPlantPropertiesDataArrayResultFormChange = false;								
				}
				BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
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
			IGroupGridFactory gridView = this.GridView as IGroupGridFactory;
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
			return false;
		}

		/// <summary>
		/// Save, Print, ClearSort, ResultsFilter, PageSetup and ChangeUOMSet are the capabilities
		/// this container reports as true; every other Supports method returns false.
		/// </summary>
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
		}


		public System.Windows.Forms.TabControl ParentTabControl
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

		public System.Windows.Forms.TabPage ParentTabPage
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

		private void OpenQuery(BELLATORSearchCriteria bellatorSrchCriteria)
		{
			// Fresh property and component result windows replace the ones on the main frame's
			// screen list view before the new query is loaded.
			_bellatorApp.MainFrame.BELLATORScreenListView.RsProperties = new ResultPropertiesWindow();
			ResultPropertiesWindow rsPropertiesObj  = _bellatorApp.MainFrame.BELLATORScreenListView.RsProperties;

			_bellatorApp.MainFrame.BELLATORScreenListView.RsComponents	=	new ResultPropertiesWindow();
			ResultPropertiesWindow rsComponentsObj  = _bellatorApp.MainFrame.BELLATORScreenListView.RsComponents;
		
			string searchcriteriaID		=	bellatorSrchCriteria.ID;
			BELLATORModes projModes			= BELLATORModel.ProjectModes;
			
			SearchRetrievalUtility srchUtil					=	new SearchRetrievalUtility();
			// Both the site components and the aggregates are retrieved by criteria ID through the
			// same utility.
			BELLATORSiteComponents bellatorSiteComponents				=	srchUtil.PopulateSiteComponents(searchcriteriaID);
			BELLATORAggregates bellatorAggregates						=	srchUtil.PopulateAggregates(searchcriteriaID);
			BELLATORSearchCriteria srchCriteria					=	bellatorSrchCriteria;

			string source	= srchCriteria.Source==null?"":srchCriteria.Source.ToString(SymConverter.Culture);			

			// The grid controller is built from the criteria's TemplateClass type name using its
			// parameterless constructor; Type.GetType resolves a bare name only in the calling
			// assembly or mscorlib, otherwise an assembly-qualified name is needed.
			Type type	= Type.GetType(srchCriteria.TemplateClass);
			object 		resultFormObj	= Activator.CreateInstance(type);
			
			this.GridView	=	resultFormObj;

			IGroupGridFactory gridView = resultFormObj as IGroupGridFactory;
			BELLATORLookUpQualifiers arlQualifierForLookups = new BELLATORLookUpQualifiers();


			BELLATORSiteComponents  arrSiteCompCollForGroups = BELLATORModel.SiteComponentsObj;
			BELLATORSiteComponents  arrSiteCompCollForSelectedGroups = new BELLATORSiteComponents();


			string groupIds ="";
			ArrayList arrCollection = new ArrayList();

			// Each retrieved component is swapped for the model's own instance with the same ID,
			// so the grid edits the shared model objects.
			foreach (BELLATORSiteComponent d in bellatorSiteComponents)
			{
				BELLATORSiteComponent chkSiteComp = arrSiteCompCollForGroups.GetSiteComponentByID(d.SiteComponentID);
				arrSiteCompCollForSelectedGroups.Add(chkSiteComp);
			}


			BELLATORSearchCriteriaPropertyTypes groupPropertyTypes = _bellatorApp.MainFrame.BELLATORScreenListView.BELLATORSrchCriteriaPropertyTypes.FilterBySearchCriteriaID(srchCriteria.ID);

			// Only the first property type of the criteria decides the layout. For a data-array
			// type the collection is [property types, site components]; otherwise it is [site
			// components, lookup qualifiers]. With no property types the collection stays empty.
			if(groupPropertyTypes.Count > 0)
			{

				BELLATORSearchCriteriaPropertyType propType = groupPropertyTypes[0];
				BELLATORPropertyType itemProperty				=	BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propType.PropertyType);

				if( (itemProperty != null) && itemProperty.IsDataArray)
				{
					BELLATORPropertyTypes arrCollForDA = new BELLATORPropertyTypes();

					foreach(BELLATORSearchCriteriaPropertyType itemProp in groupPropertyTypes)
					{
						BELLATORPropertyType prop = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(itemProp.PropertyType);
						arrCollForDA.Add(prop);

					}
	
					arrCollection.Add(arrCollForDA);
					arrCollection.Add(arrSiteCompCollForSelectedGroups);

				}
				else
				{

					BELLATORSearchCriteriaQualifiers bellatorSrchCriteriaQualifiers = new BELLATORSearchCriteriaQualifiers();
					_bellatorApp.DBManagerObj.PopulateCollection(bellatorSrchCriteriaQualifiers, false);
					BELLATORSearchCriteriaQualifiers arrLookUpqualifiers = bellatorSrchCriteriaQualifiers.FilterBySearchCriteriaID(searchcriteriaID);

					// Build the list of qualifier IDs used to look up the qualifiers
					foreach (BELLATORSearchCriteriaQualifier srchCriteriaQualifier in arrLookUpqualifiers)
					{
						// Single quotes are doubled before quoting, so IDs A and O'B build
						// 'A','O''B'; a null QualifierID contributes ''.
						string qualifierID = srchCriteriaQualifier.QualifierID == null ? null : srchCriteriaQualifier.QualifierID.Replace("'", "''");
						if (groupIds == "")
						{
							groupIds = "'" +qualifierID+"'";
						}
						else
							groupIds = groupIds + ",'" +qualifierID+"'";

					}

					// If the search has no qualifiers, groupIds stays empty and the lookup
					// qualifier list is left empty.
					if (groupIds != "")
						_bellatorApp.DBManagerObj.PopulateCollection(arlQualifierForLookups, " WHERE LookupQualifierID IN (" + groupIds + ")", false);

					arrCollection.Add(arrSiteCompCollForSelectedGroups);
					arrCollection.Add(arlQualifierForLookups);
				}
				
			}

			BELLATORSearchCriteriaItemGroupPropertiesUIUOMs groupUIUoms = null;
			groupUIUoms = new BELLATORSearchCriteriaItemGroupPropertiesUIUOMs();
			// The same quote doubling is applied to the criteria ID used in the UOM filter.
			string escapedSearchCriteriaID = searchcriteriaID == null ? null : searchcriteriaID.Replace("'", "''");
			_bellatorApp.DBManagerObj.PopulateCollection(groupUIUoms, " where SearchCriteriaID = '" + escapedSearchCriteriaID + "'");

			// The query ID, UOMs and user settings are set on the grid before LoadPanel, which
			// receives the collection built above.
			gridView.SearchQuery.SearchQuery.ID = srchCriteria.ID;
			gridView.SearchQuery.SearchCriteriaItemGroupPropertiesUIUOMs = groupUIUoms;
			gridView.SearchQuery.SearchQuery.UserSettingsID = srchCriteria.UserSettingsID;

			gridView.LoadPanel(arrCollection, groupUIUoms);
			
			// InitForm runs InitializeComponent, so panel1 only exists from this point on.
			InitForm((resultFormObj as IGroupGridFactory));
				
		}


		/// <summary>
		/// InitializeComponent must run before SetPanel because SetPanel sizes against panel1 and
		/// adds controls to it. HideModes is applied once here and again on each ModesChanged
		/// event.
		/// </summary>
		public void InitForm(IGroupGridFactory gridView)
		{
			InitializeComponent();		
			this.GridView = gridView;
			ArrayList pnlCollection = gridView.GetPanelCollection();
			SetPanel(pnlCollection);
			gridView.HideModes();
            // Subscribes to the static project-modes event so mode columns stay hidden after every
            // mode change. The handler is removed again when the form closes.
            BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);
			this.FormClosing +=new FormClosingEventHandler(GroupedPlantPropertiesResultForm_FormClosing);

		}

		/// <summary>
		/// Removing a new delegate works because delegates for the same method and target compare
		/// equal. Bindings are cleared before the dirty check, and the close itself is never
		/// cancelled here.
		/// </summary>
		private void GroupedPlantPropertiesResultForm_FormClosing(object sender,System.Windows.Forms.FormClosingEventArgs e)
		{
			BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
			IGroupGridFactory gridfactory = this.GridView as IGroupGridFactory;
			if(gridfactory != null)
			{
				gridfactory.ClearAllBindings();
				gridfactory.UnSubscribeReconnectCompleted();
			}
			
			// Changes are read from the model-wide qualifier-value collection, not only from this
			// form's grid.
			BELLATORSiteGroupPropertyQualifierValues chkChanges = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();

			if(chkChanges.Count > 0)
			{

				// Yes goes through Save, which also refreshes the collection and shows the saved
				// message.
				DialogResult result = BELLATORMessagBox.ShowMessage(this, "SID_SAVE_PROPVALUE","SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					Save();
				}
				else
				{
					// canceling the olds changes by rolling back
					foreach(BELLATORSiteGroupPropertyQualifierValue val in chkChanges)
					{
						// Each changed value is located again in the model through its site-group
						// property ID, looked up from the site component property ID and lookup
						// properties ID, and then rolled back.
						BELLATORSiteComponentProperty siteCompProp =	BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(val.SiteComponentPropID);
						string siteGroupPropID =BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(val.SiteComponentPropID,val.LookUpPropertiesID);
								
						BELLATORSiteGroupPropertyQualifierValue GrpPropQualifierValue  =	BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGroupPropID,val.LookUpPropertiesID,val.QualifierID,val.ModeID);
						GrpPropQualifierValue.RollBackChanges(true);
					
					}	
				}
				// Refreshes after either choice so the collection no longer reports the handled
				// changes.
				BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
			}


			if(gridfactory != null)
			{
				if(gridfactory.GetType() == typeof(GridQualifierViewController))
				{
					if(BGroupedPlantPropertiesResultFormChange)
						BGroupedPlantPropertiesResultFormChange = false;								
				}
				else if(gridfactory.GetType() == typeof(GridDataArrayViewController))
				{
					if(BGroupedPlantPropertiesDataArrayResultFormChange)
						BGroupedPlantPropertiesDataArrayResultFormChange = false;								
				}
			}
		}
		private void SetPanel(ArrayList pnlCollection)
		{
			// pnlCollection must hold at least one panel because its count is the divisor; a
			// 582-pixel panel1 with 3 panels gives each a height of 194.
			int height = panel1.Height / pnlCollection.Count;

			int i = 0;

			// Panels are added from the last to the first, with a splitter after each one except
			// the final panel. For three panels, panel1.Controls becomes [GPPanel2, splitter,
			// GPPanel1, splitter, GPPanel0], and i stops at 2.
			for( int pnl = pnlCollection.Count-1 ; pnl>= 0 ; pnl--)
			{
				Panel resultProperties  = pnlCollection[pnl] as Panel;
				resultProperties.Name = "GPPanel" + pnl;
				resultProperties.Height = height;
				panel1.Controls.Add(resultProperties);
				if(i < pnlCollection.Count-1)
				{
					System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
					splitter.Dock = System.Windows.Forms.DockStyle.Top;
					panel1.Controls.Add(splitter);
					i++;
				}
			}
				// Controls[0] is the first panel added, which is the last in the list; it is set
				// to fill the space left over.
				if(panel1.Controls.Count > 0)
					panel1.Controls[0].Dock = DockStyle.Fill;
		}

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
		#region ILRRUISpecificContainer Members

		/// <summary>
		/// Null-safe, unlike Print and PrintPreview, which call the grid directly.
		/// </summary>
		public void ClearSort()
		{
			IGroupGridFactory factory = this.GridView as IGroupGridFactory;
			if (factory != null)
				factory.ClearSort();
		
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void PrintPreview()
		{
			IGroupGridFactory gridView = this.GridView as IGroupGridFactory;
			gridView.PrintPreview();
		}

		public void ShowPropertyList()
		{

		}

		public bool SupportsResultsFilter()
		{
			return true;
		}

		public void ShowComponentList()
		{
		}

		/// <summary>
		/// Re-applies HideModes after every project-mode change while the form is open.
		/// </summary>
		private void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			IGroupGridFactory factory = this.GridView as IGroupGridFactory;
			if (factory != null)
				factory.HideModes();
		}

		/// <summary>
		/// Holds the grid controller as a plain object; callers cast it to IGroupGridFactory. It is
		/// set by both OpenQuery and InitForm.
		/// </summary>
		public object GridView
		{
			get { return _gridView; }
			set { _gridView = value; }
		}
		#endregion
		private object _gridView;

		public void LeftColMovement()
		{
			IGroupGridFactory factory = this.GridView as IGroupGridFactory;
			if (factory != null)
				factory.LeftColMovement();
		}

		public void RightColMovement()
		{
			IGroupGridFactory factory = this.GridView as IGroupGridFactory;
			if (factory != null)
				factory.RightColMovement();
		}

		/// <summary>
		/// Uses a new GridGroupingPrint instead of the grid controller, so page setup does not
		/// depend on GridView.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint gridPrint = new GridGroupingPrint();
			gridPrint.PageSetUp();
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

		/// <summary>
		/// Always requests a dirty check from the host.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The UOM set is changed only when the dialog returns OK with a non-null measurement
		/// system ID, and only if a grid controller is present.
		/// </summary>
		public void ChangeUOMSet()
		{
			IGroupGridFactory factory = this.GridView as IGroupGridFactory;
			if(factory != null)
			{
				ChangeUOMSetDefinitionForm frm = new ChangeUOMSetDefinitionForm();
				DialogResult result = frm.ShowDialog();
				if(result == DialogResult.OK &&
					frm.MeasSysID != null)
				{
					factory.ChangeUOMSet(frm.MeasSysID);
				}
			}
		}

		public bool SupportsChangeUOMSet()
		{
			return true;
		}
	}
}
