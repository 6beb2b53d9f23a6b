/*
 * A Windows Forms result window that hosts a grid controller implementing IUnifiedGridFactory and
 * stacks its panels, with splitters between them, inside one docked panel. It is built either from
 * a ready grid plus two property collections, or from a saved unified view ID. In the second case
 * the controller type is created by name through reflection, loaded with the view's criteria and
 * conditions, and the two collections are derived from them. Two ResultWindow instances report
 * properties or components the user has deselected, and the form forwards these to the grid. On
 * closing, pending changes in the shared BELLATORModel are either saved through the grid or rolled
 * back, and a static change flag is cleared.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	/// <summary>
	/// Each command method has a Supports* partner. Empty commands such as Copy, Paste and Delete
	/// report false. Save, Print and PageSetup have bodies and report true.
	/// </summary>
	public class UnifiedViewResultForm : System.Windows.Forms.Form, ILRRUIContainer, ILRRUISpecificContainer
	{
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private System.Windows.Forms.Panel panel1;
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// The controller that Save, Print and the column and filter commands delegate to. It stays
		/// null after the parameterless constructor, which is why those members check it first.
		/// </summary>
		private IUnifiedGridFactory _gridView;
		/// <summary>
		/// Lists result attributes. Its deselection event hides properties in the grid.
		/// </summary>
		private ResultWindow _rsResultAttributesWindow;
		/// <summary>
		/// Lists result components. Its deselection event hides modes and components in the grid.
		/// </summary>
		private ResultWindow _rsResultComponentsWindow;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public bool _overrideRemoved = true;

		#region  Constructors and Destructors
		/// <summary>
		/// Only builds the designer layout. No grid or result windows are attached, so the
		/// null-guarded commands do nothing.
		/// </summary>
		public UnifiedViewResultForm()
		{
			InitializeComponent();
			// The as-cast leaves _bellatorApp null if the "AppObject" slot is empty or holds
			// another type.
			this._bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		public UnifiedViewResultForm(IUnifiedGridFactory gridView, BELLATORResultProperties resultComponents, BELLATORResultProperties resultAttributes)
		{
			this.InitForm(gridView, resultComponents, resultAttributes);
			this._bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		/// <summary>
		/// Title example: a view named "Pumps" gives the SID_RESULT header text followed by
		/// "-[Pumps]".
		/// </summary>
		public UnifiedViewResultForm(string bellatorUnifiedViewID)
		{
			this._bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedView = BELLATORModel.ChildModel.UnifiedViewSearchCrtiterias.GetUnifiedViewByID(bellatorUnifiedViewID);
			this.OpenUnifiedView(bellatorUnifiedView);
			this.Text = BELLATORHeaderText.GetHeaderString("SID_RESULT") + "-[" + bellatorUnifiedView.Name + "]";
		}
		#endregion

		#region  Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing a delegate that was never added is a no-op for a C# event, so disposing
				// a form made with the parameterless constructor still works.
				BELLATORModel.ProjectModes.ModesChanged -= new EventHandler(ProjectModes_ModesChanged);
				if (components != null) 
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(UnifiedViewResultForm));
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
			// UnifiedViewResultForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(832, 582);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GroupedPlantPropertiesResultForm";
			this.Text = "Result";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds the controller from a saved view: it loads criteria and conditions, creates the
		/// template class, loads its panel, derives the component and attribute collections, then
		/// hands everything to InitForm.
		/// </summary>
		private void OpenUnifiedView(BELLATORUnifiedViewSearchCrtiteria bellatorUnifiedView)
		{
			ArrayList arrSearchCriterias = new ArrayList();
			ArrayList arrSearchConditions = new ArrayList();

			// The out parameters replace the two empty lists created above.
			CommonViewUtilities.GetCollection(bellatorUnifiedView.ID, out arrSearchCriterias, out arrSearchConditions);

			string templateClass = bellatorUnifiedView.TemplateClass;

			// A null, empty or whitespace-only template class falls back to the default saved-view
			// controller.
			if (templateClass == null || templateClass.Trim() == "")
			{
				templateClass = "Valnoria.LightRidge.PEAdvisor.CommonViews.GridSavedViewController";
			}

			string bellatorUnifiedViewID = bellatorUnifiedView.ID;

			// Type.GetType with a name that has no assembly part resolves only types in the
			// calling assembly or mscorlib. The type also needs a public parameterless constructor
			// for CreateInstance.
			Type gridViewType = System.Type.GetType(templateClass);
			object objInstance  = Activator.CreateInstance(gridViewType);
			// The created type must implement IUnifiedGridFactory. Otherwise the as-cast yields
			// null and the next line throws.
			GridView = objInstance as IUnifiedGridFactory;
			GridView.SearchQueryID = bellatorUnifiedView.ID;
           
			IUnifiedGridFactory bGridView = objInstance as IUnifiedGridFactory;

			BELLATORUnifiedViewSearchItemConditions unifiedViewSearchCriterias = new BELLATORUnifiedViewSearchItemConditions();
			//init GridView.
			bGridView.LoadPanel(arrSearchCriterias, arrSearchConditions);

			// Components come from the criteria list and attributes from the conditions list.
			BELLATORResultProperties compProps = CommonViewUtilities.GetSiteComponents(arrSearchCriterias);				
			BELLATORResultProperties resultAttributes = CommonViewUtilities.GetPropeties(arrSearchConditions);

			ArrayList instances = new ArrayList();
			instances.Add(bGridView);
			instances.Add(compProps);
			instances.Add(resultAttributes);

			// instances[0] is the same object as bGridView, so InitForm receives the controller
			// loaded above.
			IUnifiedGridFactory gridView = instances[0] as IUnifiedGridFactory;
			
			// InitForm calls InitializeComponent itself, which is why this constructor path does
			// not call it directly.
			this.InitForm(gridView, compProps,resultAttributes);
		}

		private void InitForm(IUnifiedGridFactory gridView, BELLATORResultProperties resultComponents,BELLATORResultProperties resultAttributes)
		{
			InitializeComponent();

			GridView = gridView;
			ArrayList pnlCollection = gridView.GetPanelCollection();

			// SetPanel divides by the panel count, so the controller must return at least one
			// panel.
			SetPanel(pnlCollection);

			// Modes are hidden once here and again every time ProjectModes raises ModesChanged.
			gridView.HideModes();
			// This handler is static-model wide and is removed in Dispose, so the form does not
			// stay reachable through ProjectModes after it is disposed.
			BELLATORModel.ProjectModes.ModesChanged += new EventHandler(ProjectModes_ModesChanged);

			this._rsResultAttributesWindow = new ResultWindow();
			this._rsResultAttributesWindow.PropertyCollection = resultAttributes;
			this._rsResultAttributesWindow.Text = "Result Attributes Window";
			// BindGrid runs after PropertyCollection is assigned, so the window binds the
			// collection passed in.
			this._rsResultAttributesWindow.BindGrid();
			this._rsResultAttributesWindow.SelectedProperties+=new ResultWindow.SelectedPropertiesChanged(_rsResultAttributesWindow_SelectedProperties);

			this._rsResultComponentsWindow = new ResultWindow();
			this._rsResultComponentsWindow.PropertyCollection = resultComponents;
			this._rsResultComponentsWindow.Text = "Result Components Window";
			this._rsResultComponentsWindow.BindGrid();
			this._rsResultComponentsWindow.SelectedProperties+=new ResultWindow.SelectedPropertiesChanged(_rsResultComponentsWindow_SelectedProperties);

			this.FormClosing += new FormClosingEventHandler(UnifiedViewResultForm_FormClosing);
		}

		/// <summary>
		/// For each changed property value, looks for a pending override with the same component
		/// property and mode. Only values with an override are rolled back, together with that
		/// override. The collection is refreshed once after the loop.
		/// </summary>
		public void ProcessRollBackforPropertyValues(BELLATORSiteComponentPropertyValues scpvs)
		{
			foreach(BELLATORSiteComponentPropertyValue spv in scpvs)
			{
				BELLATOROverride objProp = BELLATORModel.ChildModel.Overrides.GetChanges().GetOverrideObjectByPropertyAndModeID(spv.SiteComponentPropertyID, spv.ModeID);
				if ( objProp != null)
				{
					BELLATORModel.ChildModel.Overrides.RollBackChanges(objProp);
					spv.RollBackChanges(true);
				}
			}

			BELLATORModel.PropertyValuesObj.RefreshCollection();
		}

		/// <summary>
		/// Matches group overrides by qualifier value ID across the whole GroupOverrides
		/// collection, not only its pending changes.
		/// </summary>
		public void ProcessRollBackforQValues(BELLATORSiteGroupPropertyQualifierValues scqvs)
		{
			foreach(BELLATORSiteGroupPropertyQualifierValue spv in scqvs)
			{
				BELLATORGroupOverride objProp = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(spv.SiteGroupPropertyQualifierValueID);
				if ( objProp != null)
				{
					BELLATORModel.ChildModel.GroupOverrides.RollBackChanges(objProp);
					spv.RollBackChanges(true);
				}
			}

			BELLATORModel.SiteGroupPropertyQualifierValuesObj.RefreshCollection();
		} 

		/// <summary>
		/// Re-applies overrides. For each override found live by ID, the matching value by
		/// component property and mode takes the post-override value, is flagged as overridden and
		/// is revalidated.
		/// </summary>
		public void ProcessRollbackforPVOverrides(BELLATOROverrides pvoverrides)
		{
			foreach(BELLATOROverride propValOveride in pvoverrides)
			{
				BELLATOROverride objProp = BELLATORModel.ChildModel.Overrides.GetOverrideObjByID(propValOveride.ID);

				if ( objProp != null )
				{
					BELLATORSiteComponentPropertyValue propValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(objProp.SiteComponentPropertyID,
						objProp.ModeID);

					if ( propValue != null )
					{
						propValue.SetOverrideState(true);
						propValue.PropertyValue = objProp.PostOverrideValue;
						propValue.IsOverrided = true;
						propValue.Validate();
						// The Contains check keeps an override from being added twice.
						if ( !BELLATORModel.ChildModel.Overrides.Contains( objProp ))
						{
							BELLATORModel.ChildModel.Overrides.Add( objProp );
						}
					}
				}
			}
		}

		/// <summary>
		/// Same steps as ProcessRollbackforPVOverrides, for group qualifier values keyed by value
		/// ID.
		/// </summary>
		public void ProcessRollBackforQVOverrides(BELLATORGroupOverrides qvOverrides)
		{
			foreach(BELLATORGroupOverride groupOveride in qvOverrides)
			{
				BELLATORGroupOverride objProp = BELLATORModel.ChildModel.GroupOverrides.GetOverrideObjectByValueID(groupOveride.SiteGroupPropertyQualifierValueID);

				if ( objProp != null )
				{
					BELLATORSiteGroupPropertyQualifierValue spqv = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(objProp.SiteGroupPropertyQualifierValueID);

					if( spqv != null)
					{
						spqv.SetOverrideState(true);
						spqv.PropertyValue = objProp.PostOverrideValue;
						spqv.IsOverrided = true;
						spqv.Validate();
						if ( !BELLATORModel.ChildModel.GroupOverrides.Contains( objProp ))
						{
							BELLATORModel.ChildModel.GroupOverrides.Add( objProp );
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Change sets are snapshotted before the prompt. Only property value or qualifier value
		/// changes trigger it; aggregate changes alone do not, and they are rolled back only on a
		/// No answer.
		/// </summary>
		private void UnifiedViewResultForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			BELLATORSiteComponentPropertyValues	 scpv_context	        =	BELLATORModel.PropertyValuesObj.GetChanges();
			BELLATORAggregatePropertyValues       apv_context            =   BELLATORModel.AggregatePropertyValuesObj.GetChanges();
			BELLATORSiteGroupPropertyQualifierValues	 sgqvs_context	    =	BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetChanges();
			BELLATORGroupOverrides gqoverrides_context = BELLATORModel.ChildModel.GroupOverrides.GetChanges();
			if(scpv_context.Count > 0 || sgqvs_context.Count > 0)
			{
				DialogResult _dlg = BELLATORMessagBox.ShowMessage(this, "SID_SAVE_PROPVALUE",
					"SID_LABEL", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if (_dlg == DialogResult.Yes)
				{
					GridView.Save();
				}
				else
				{
					ProcessRollBackforPropertyValues(scpv_context);
					ProcessRollBackforQValues(sgqvs_context);

					foreach(BELLATORAggregatePropertyValue apv in apv_context) 
						apv.RollBackChanges(true);
				}
				// The shared flag is cleared whichever answer is chosen.
				BUnifiedResultFormChange = false;
			}

			// Bindings and the reconnect subscription are released on every close, whether or not
			// the prompt appeared.
			if( this._gridView != null )
			{
				this._gridView.ClearAllBindings();
				this._gridView.UnSubscribeReconnectCompleted();
			}
		}

		#region ILRRForm Members
		public void Refresh()
		{

		}

		/// <summary>
		/// Clears the static change flag only when a grid exists to save through.
		/// </summary>
		public void Save()
		{
			if (this.GridView != null)
			{
				this.GridView.Save();
				BUnifiedResultFormChange = false;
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
			if( this.GridView != null)
				GridView.Print();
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

		#endregion

		#region ILRRTabControl Members

		public System.Windows.Forms.TabControl ParentTabControl
		{
			get { return this._parentTabControl; }
			set { this._parentTabControl = value;}
		}

		public TabPage ParentTabPage
		{
			get { return this._parentTabPage; }
			set	{ this._parentTabPage = value; }
		}
		#endregion

		/// <summary>
		/// Example with the designer height 582 and three panels: each gets 582 / 3 = 194. Panels
		/// are added from last to first, with a splitter after every one but the final one, giving
		/// panel 2, splitter, panel 1, splitter, panel 0.
		/// </summary>
		private void SetPanel(ArrayList pnlCollection)
		{
			int tempHeight = this.panel1.Height / pnlCollection.Count;

			int i = 0;
			for (int j = pnlCollection.Count-1; j >= 0; j--)
			{
				Panel pnl = pnlCollection[j] as Panel;
				pnl.Height = tempHeight;
				this.panel1.Controls.Add(pnl);

				if (i < pnlCollection.Count - 1)
				{
					Splitter spltr = new Splitter();
					spltr.Dock=DockStyle.Top;
					this.panel1.Controls.Add(spltr);
					i++;
				}
			}

			// Controls[0] is the first control added, which is the last panel in the collection.
			// It fills whatever space the other docked controls leave.
			if (this.panel1.Controls.Count > 0)
				this.panel1.Controls[0].Dock = DockStyle.Fill;
		}

		public void CopyUOMTypes()
		{

		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		public void ClearSort()
		{
		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void PrintPreview()
		{
			if( this.GridView != null)
				GridView.PrintPreview();
		}
		
		/// <summary>
		/// Shown only when there is at least one attribute to pick from.
		/// </summary>
		public void ShowPropertyList()
		{
			if(this._rsResultAttributesWindow != null && this._rsResultAttributesWindow.PropertyCollection.Count > 0)
			{
				this._rsResultAttributesWindow.Show();
				this._rsResultAttributesWindow.IsWindowOpen = true;
			}
		}

		public bool SupportsResultsFilter()
		{
            return true;
		}

		public void ShowComponentList()
		{
			// Same rule as ShowPropertyList, for the components window.
			if(this._rsResultComponentsWindow != null && this._rsResultComponentsWindow.PropertyCollection.Count > 0)
			{
				this._rsResultComponentsWindow.Show();
				this._rsResultComponentsWindow.IsWindowOpen = true;
			}
		}

		/// <summary>
		/// Reapplies mode hiding after the project's modes change.
		/// </summary>
		private void ProjectModes_ModesChanged(object sender, EventArgs e)
		{
			if(this.GridView != null)
				this.GridView.HideModes();
		}

		private IUnifiedGridFactory GridView
		{
			get {return this._gridView;}
			set {this._gridView = value;}
		}

		public void LeftColMovement()
		{
			if(this.GridView != null)
				this.GridView.LeftColMovement();
		}

		public void RightColMovement()
		{
			if(this.GridView != null)
				this.GridView.RightColMovement();
		}

		/// <summary>
		/// Uses a new GridGroupingPrint that is independent of the hosted grid.
		/// </summary>
		public void PageSetup()
		{
			GridGroupingPrint pageSetup = new GridGroupingPrint();
			pageSetup.PageSetUp();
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
		/// Always true, so dirty checking is requested for this form.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		public void ChangeUOMSet()
		{
			
		}

		public bool SupportsChangeUOMSet()
		{
			return true;
		}
		
		/// <summary>
		/// Receives the records the user left unselected and hides those properties in the grid.
		/// </summary>
		private void _rsResultAttributesWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			if(this.GridView != null)
				this.GridView.HideProperties(arrayUnSelectedRecords);
		}
		
		private void _rsResultComponentsWindow_SelectedProperties(ArrayList arrayUnSelectedRecords)
		{
			if(this.GridView != null)
			{
				// Modes are re-hidden before components are hidden.
				this.GridView.HideModes();
				this.GridView.HideComponents(arrayUnSelectedRecords);
			}
		}

		/// <summary>
		/// Static, so every instance of this form shares it. This class only resets it to false, in
		/// Save and on closing.
		/// </summary>
		public static bool BUnifiedResultFormChange = false;
	}

	/// <summary>
	/// Pairs a Type with a list of search conditions. The list starts empty rather than null.
	/// </summary>
	public class SearchCriteria
	{
		public SearchCriteria()
		{
		}

		private Type _objType;
		private ArrayList _arrSearchCondition = new ArrayList();

		public Type ObjType
		{
			get { return _objType; }
			set	{ this._objType = value; }
		}

		public ArrayList ArrListSearchCondition
		{
			get { return _arrSearchCondition; }
			set { _arrSearchCondition = value; }
		}
	}
}
