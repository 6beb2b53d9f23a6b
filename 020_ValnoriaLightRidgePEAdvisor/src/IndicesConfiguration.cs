/*
 * Lets the user pick a site component whose master component has component type COMPPROD,
 * COMPRAWMAT or COMPPRODLINE, and edit the index cross-references tied to it in a grid. The
 * constructor fills the combo from the model and loads the first entry. A combo change reloads the
 * cross-references for the new component, keyed by the static selectedSiteItem ID. The Add button
 * passes the component's current cross-referenced site components and this form to an
 * AddIndicesItems dialog, and BindSiteItemGridWithXref rebinds the grid to a list it is given.
 * Save pushes the list's pending creates and deletes into the model collection, then commits them
 * and any pending usage changes through the app's database manager; Undo rolls back grid edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for IndicesConfiguration.
	/// </summary>
	public class IndicesConfiguration : System.Windows.Forms.Form, ILRRUIContainer
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TextBox txtIndicesDesc;
		private System.Windows.Forms.ComboBox cmbProdrawmatlist;
		private System.Windows.Forms.Button btnAddIndElements;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridIndicesItems;
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;
		private System.Windows.Forms.Label lblprod;
		private System.Windows.Forms.Label lbldesc;
		private Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn gridUnBoundSiteItem = new GridUnBoundColumn(); 

		private BELLATORSiteComponents _siteComponentsList;
		private BELLATORApp _app;

		/// <summary>
		/// Set within one Save call to record whether anything was committed; Save resets it to
		/// false at both its start and its end.
		/// </summary>
		private bool isSaved;
		private string _LocaleID;
		/// <summary>
		/// Union of the master components of the three component types, built once by
		/// InitializeIndicesCombo.
		/// </summary>
		private BELLATORMasterComponents _mastercomponentsComboList = null;
		/// <summary>
		/// Site components added in the same order as their names go into the combo; handed to the
		/// AddIndicesItems dialog as its candidate list.
		/// </summary>
		private BELLATORSiteComponents _siteComponentsComboList = null;
		/// <summary>
		/// Cross-references shown in the grid; Save commits only this object's pending changes, and
		/// BindSiteItemGridWithXref replaces it wholesale.
		/// </summary>
		private BELLATORIndicesXRefs _indicesXrefsList = null;
		/// <summary>
		/// ID of the site component chosen in the combo. Being static, one value is shared by every
		/// instance of this form; it stays null until some instance selects a component, which the
		/// Add button checks.
		/// </summary>
		private static string selectedSiteItem;
		private BELLATORIndicesUsages _lrrindUsages;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constuctors and Deconstructors
		public IndicesConfiguration()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this,null);
			// Null if the AppDomain slot is unset or holds another type; Save dereferences it
			// without a check.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			// Runs last because it sets SelectedIndex, which raises SelectedIndexChanged and
			// touches the text box and grid, so those controls must already exist.
			InitializeIndicesCombo();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not when called from
			// the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IndicesConfiguration));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbldesc = new System.Windows.Forms.Label();
			this.lblprod = new System.Windows.Forms.Label();
			this.btnAddIndElements = new System.Windows.Forms.Button();
			this.txtIndicesDesc = new System.Windows.Forms.TextBox();
			this.cmbProdrawmatlist = new System.Windows.Forms.ComboBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.gridIndicesItems = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridIndicesItems)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lbldesc);
			this.panel1.Controls.Add(this.lblprod);
			this.panel1.Controls.Add(this.btnAddIndElements);
			this.panel1.Controls.Add(this.txtIndicesDesc);
			this.panel1.Controls.Add(this.cmbProdrawmatlist);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 80);
			this.panel1.TabIndex = 0;
			// 
			// lbldesc
			// 
			this.lbldesc.Location = new System.Drawing.Point(32, 48);
			this.lbldesc.Name = "lbldesc";
			this.lbldesc.TabIndex = 4;
			this.lbldesc.Tag = "SID_DESCRIPTION";
			// 
			// lblprod
			// 
			this.lblprod.Location = new System.Drawing.Point(32, 16);
			this.lblprod.Name = "lblprod";
			this.lblprod.TabIndex = 3;
			this.lblprod.Tag = "SID_IND_PRODUCT";
			// 
			// btnAddIndElements
			// 
			this.btnAddIndElements.Location = new System.Drawing.Point(368, 16);
			this.btnAddIndElements.Name = "btnAddIndElements";
			this.btnAddIndElements.TabIndex = 2;
			this.btnAddIndElements.Tag = "SID_ADD";
			this.btnAddIndElements.Click += new System.EventHandler(this.btnAddIndElements_Click);
			// 
			// txtIndicesDesc
			// 
			this.txtIndicesDesc.BackColor = System.Drawing.Color.White;
			this.txtIndicesDesc.Location = new System.Drawing.Point(152, 48);
			this.txtIndicesDesc.Name = "txtIndicesDesc";
			this.txtIndicesDesc.ReadOnly = true;
			this.txtIndicesDesc.Size = new System.Drawing.Size(288, 20);
			this.txtIndicesDesc.TabIndex = 1;
			this.txtIndicesDesc.Text = "";
			// 
			// cmbProdrawmatlist
			// 
			this.cmbProdrawmatlist.Location = new System.Drawing.Point(152, 16);
			this.cmbProdrawmatlist.MaxDropDownItems = 10;
			this.cmbProdrawmatlist.Name = "cmbProdrawmatlist";
			this.cmbProdrawmatlist.Size = new System.Drawing.Size(176, 21);
			this.cmbProdrawmatlist.TabIndex = 0;
			this.cmbProdrawmatlist.SelectedIndexChanged += new System.EventHandler(this.cmbProdrawmatlist_SelectedIndexChanged);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 80);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(600, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// gridIndicesItems
			// 
			this.gridIndicesItems.BackColor = System.Drawing.SystemColors.Window;
			this.gridIndicesItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridIndicesItems.Location = new System.Drawing.Point(0, 83);
			this.gridIndicesItems.Name = "gridIndicesItems";
			this.gridIndicesItems.Size = new System.Drawing.Size(600, 259);
			this.gridIndicesItems.TabIndex = 1;
			this.gridIndicesItems.TableDescriptor.AllowEdit = false;
			this.gridIndicesItems.TableDescriptor.AllowNew = false;
			this.gridIndicesItems.TableDescriptor.AllowRemove = false;
			this.gridIndicesItems.Tag = "SID_PLANT_INDICES";
			this.gridIndicesItems.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridIndicesItems.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridIndicesItems.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridIndicesItems.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridIndicesItems.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridIndicesItems.VersionInfo = "3.301.0.0";
			this.gridIndicesItems.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridIndicesItems_TableControlCellButtonClicked);
			this.gridIndicesItems.TableControlCellClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridIndicesItems_TableControlCellClick);
			// 
			// IndicesConfiguration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 342);
			this.Controls.Add(this.gridIndicesItems);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IndicesConfiguration";
			this.Tag = "SID_PLANT_INDICES";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridIndicesItems)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Grid Initializations
		/// <summary>
		/// Replaces the list object for the current selectedSiteItem; unsaved edits held in the
		/// previous list are no longer reachable by Save.
		/// </summary>
		private void InitializeDataSource()
		{
			// collecting the site items which is equal to similar index value
			_indicesXrefsList= BELLATORModel.IndicesXRefs.GetSiteItemXRefsByIndexID(selectedSiteItem);
		}

		/// <summary>
		/// Binds the grid to _indicesXrefsList with Name read-only and editing otherwise allowed;
		/// used after every combo selection.
		/// </summary>
		private void BindSiteItemsGrid()
		{
			gridIndicesItems.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridIndicesItems);
			gridIndicesItems.DataSource = null;
			// Removed before being added so repeated binds replace the EllipsisText cell model
			// instead of registering the key twice.
			gridIndicesItems.TableModel.CellModels.Remove("EllipsisText");
			gridIndicesItems.TableModel.CellModels.Add("EllipsisText", new EllipsisCellModel(gridIndicesItems.TableModel.Model));

			gridIndicesItems.TableDescriptor.Columns.Clear();

			gridIndicesItems.DataSource = _indicesXrefsList; 

			gridIndicesItems.TableDescriptor.Columns.Add("Name","Name");
			gridIndicesItems.TableDescriptor.Columns.Add("Description","Description");
			gridIndicesItems.TableDescriptor.Columns.Add("Usage","UsageValue");
			gridIndicesItems.TableDescriptor.Columns.Add("MasterComponentType", "MasterComponentType");
			Hashtable colwidthtable = new Hashtable();
			colwidthtable.Add("Name",40);
			colwidthtable.Add("Description",60);
			colwidthtable.Add("MasterComponentType",40);
			colwidthtable.Add("Usage",20);
			// The column named Usage shows the UsageValue property through the ellipsis cell type,
			// whose button click opens UsageWindow in
			// gridIndicesItems_TableControlCellButtonClicked.
			gridIndicesItems.TableDescriptor.Columns["Usage"].Appearance.AnyRecordFieldCell.CellType = "EllipsisText";
			gridIndicesItems.TableDescriptor.AllowEdit=true;
			gridIndicesItems.TableDescriptor.AllowNew=false;
			gridIndicesItems.TableDescriptor.Columns["Name"].ReadOnly=true;

			gridIndicesItems.ResumeLayout(false);
		}

		/// <summary>
		/// Unlike the parameterless overload, this one clears grid relations and also makes
		/// MasterComponentType read-only. It reads _indicesXrefsList.ItemType, so that field must
		/// already be non-null; BindSiteItemGridWithXref assigns the new list only after this
		/// returns.
		/// </summary>
		private void BindSiteItemsGrid(BELLATORIndicesXRefs indexXrefs)
		{
			gridIndicesItems.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridIndicesItems);
			gridIndicesItems.DataSource = null;
			//Clear Relations
			gridIndicesItems.TableDescriptor.Relations.Clear();

			Dictionary<string, SymForeignKeyFieldAttribute> objRelColl;
			Dictionary<string,SymChildDataAttribute> objDataColl;

			BELLATORBusinessObjectUtilities.GetObjectInfo(_indicesXrefsList.ItemType,out objRelColl,out objDataColl);
			gridIndicesItems.TableModel.CellModels.Remove("EllipsisText");
			gridIndicesItems.TableModel.CellModels.Add("EllipsisText", new EllipsisCellModel(gridIndicesItems.TableModel.Model));

			gridIndicesItems.TableDescriptor.Columns.Clear();

			gridIndicesItems.DataSource = indexXrefs; 
			
			gridIndicesItems.TableDescriptor.Columns.Add("Name","Name");
			gridIndicesItems.TableDescriptor.Columns.Add("Description","Description");
			gridIndicesItems.TableDescriptor.Columns.Add("Usage","UsageValue");
			gridIndicesItems.TableDescriptor.Columns.Add("MasterComponentType", "MasterComponentType");
			
			Hashtable colwidthtable = new Hashtable();
			colwidthtable.Add("Name",40);
			colwidthtable.Add("Description",60);
			colwidthtable.Add("MasterComponentType",40);
			colwidthtable.Add("Usage",20);
			gridIndicesItems.TableDescriptor.Columns["Usage"].Appearance.AnyRecordFieldCell.CellType = "EllipsisText";
			gridIndicesItems.TableDescriptor.AllowEdit				= true;
			gridIndicesItems.TableDescriptor.AllowNew				= false;
			gridIndicesItems.TableDescriptor.Columns["Name"].ReadOnly		= true;
			gridIndicesItems.TableDescriptor.Columns["MasterComponentType"].ReadOnly		= true;
			gridIndicesItems.ResumeLayout(false);
		}

		private void InitializeIndicesCombo()
		{
			_mastercomponentsComboList = new BELLATORMasterComponents();
			BELLATORMasterComponents _mastercomponentsCombolistTmp = BELLATORModel.Model.FilterMasterComponentsByComponentTypeID("COMPPROD");
			BELLATORMasterComponents _mastercomponentsCombolistTmp1 = BELLATORModel.Model.FilterMasterComponentsByComponentTypeID("COMPRAWMAT");
			BELLATORMasterComponents _mastercomponentsCombolistTmp2 = BELLATORModel.Model.FilterMasterComponentsByComponentTypeID("COMPPRODLINE");
			foreach(BELLATORMasterComponent _mastercomponent in _mastercomponentsCombolistTmp)
				_mastercomponentsComboList.Add(_mastercomponent);
			foreach(BELLATORMasterComponent _mastercomponent in _mastercomponentsCombolistTmp1)
				_mastercomponentsComboList.Add(_mastercomponent);
			foreach(BELLATORMasterComponent _mastercomponent in _mastercomponentsCombolistTmp2)
				_mastercomponentsComboList.Add(_mastercomponent);

			//Populate the combo with SiteComponents specified by the user
			_siteComponentsComboList = new BELLATORSiteComponents();
			// Each site component goes into the list and the combo together, so combo index i
			// names the component at index i of _siteComponentsComboList.
			foreach (BELLATORMasterComponent _mastercomponent in _mastercomponentsComboList)
			{
				BELLATORSiteComponents _siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(_mastercomponent.ID);
					foreach(BELLATORSiteComponent _siteComponent in _siteComponents)
				{
                    _siteComponentsComboList.Add(_siteComponent);
					cmbProdrawmatlist.Items.Add(_siteComponent.Name);
				}
			}

			// With no matching site components the combo stays empty, no grid is bound, and
			// selectedSiteItem keeps whatever value it already had.
			if (_siteComponentsComboList.Count>0 )
			{
				//Load the SiteComponent Grid 
				cmbProdrawmatlist.SelectedIndex = 0;

				// The combo holds only names, so the component object is looked up again by its
				// name.
				BELLATORSiteComponent _siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(cmbProdrawmatlist.SelectedItem.ToString());
				txtIndicesDesc.Text = _siteComp.Description;
				selectedSiteItem =_siteComp.SiteComponentID;
				InitializeDataSource();
				BindSiteItemsGrid();
			}
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// ILRRUIContainer members: Undo and Save are the only commands with bodies, and
		/// SupportsUndo and SupportsSave are the only capability checks returning true.
		/// </summary>
		public void LeftColMovement()
		{
		}

		public void ClearSort()
		{
		}

		public void RightLevel()
		{
		}

		public void UpLevel()
		{
		}

		public bool SupportsImportToExcel()
		{
			return false;
		}

		public bool SupportsLevel()
		{
			return false;
		}

		public bool PerformDirtyChk
		{
			get
			{
				return false;
			}
		}

		public bool SupportsRefresh()
		{
			return false;
		}

		public void Undo()
		{
			// Refresh on the next line resolves to the bodiless Refresh declared in this class,
			// which hides Control.Refresh.
			SyncGridUtilities.RollBackChanges(gridIndicesItems);
			this.Refresh();
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public void SelectionPaste()
		{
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

		public void PageSetup()
		{
		}

		public void OpenQuery()
		{
		}

		public void Copy()
		{
		}

		public bool SupportsInsertNewRows()
		{
			return false;
		}

		public bool SupportsPageSetup()
		{
			return false;
		}

		public void ShowPropertyList()
		{
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		public bool SupportsClearSort()
		{
			return false;
		}

		public void RightColMovement()
		{
		}

		public void LeftLevel()
		{
		}

		public bool SupportsClearFilter()
		{
			return false ;
		}

		public bool SupportsDelete()
		{
			return false ;
		}

		public void PrintPreview()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public bool SupportsPaste()
		{
			return false;
		}

		public void Print()
		{
		}

		public bool SupportsArrangeColumns()
		{
			return false;
		}

		public bool SupportsPrint()
		{
			return false;
		}

		public void OpenView()
		{
		}

		public void TransposeView()
		{
		}

		public void ArrangeColumns()
		{
		}

		public void Export()
		{
		}

		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		public void ShowComponentList()
		{
		}

		public void ClearFilter()
		{
		}

		public void OpenCompositeView()
		{
		}

		public void Delete()
		{
		}

		public bool SupportsUndo()
		{
			return true;
		}

		public bool SupportsExport()
		{
			return false;
		}

		public void CopyUOMTypes()
		{
		}

		public void ImportToExcel()
		{
		}

		public void Refresh()
		{
		}

		public bool SupportsSelectionPaste()
		{
			return false;
		}

		public void DownLevel()
		{
		}

		public void Paste()
		{
		}

		public bool SupportsSave()
		{
			return true;
		}

		public void InsertNewRows()
		{
		}

		public void CopyMasterProperties()
		{
		}


		/// <summary>
		/// Changed cross-references are first mirrored into the model-wide IndicesXRefs collection
		/// (Create added, Delete removed), then committed and the local list refreshed.
		/// </summary>
		public void Save()
		{
			isSaved = false;
			if (_indicesXrefsList != null && _indicesXrefsList.GetChanges().Count > 0)
			{
				foreach (BELLATORIndicesXRef indxref in _indicesXrefsList.GetChanges())

				{
					// Records in any other state leave the model collection untouched but are
					// still included in the commit below.
					if(indxref.ObjectState==Valnoria.Globals.Enums.DBOperation.Create)
					{
						BELLATORModel.IndicesXRefs.Add(indxref);
					}
					else if (indxref.ObjectState==Valnoria.Globals.Enums.DBOperation.Delete)
					{
						BELLATORModel.IndicesXRefs.Remove(indxref);
					}
				}
				BELLATORModel.IndicesXRefs.RefreshCollection();
				
				_app.DBManagerObj.CommitCollection(_indicesXrefsList.GetChanges());
				_indicesXrefsList.RefreshCollection();
				isSaved =true;
			}
			// Usage changes come from the model-wide IndicesUsages collection and are committed
			// even when no cross-reference changed.
			if (BELLATORModel.IndicesUsages.GetChanges().Count >0)
			{
				_app.DBManagerObj.CommitCollection(BELLATORModel.IndicesUsages.GetChanges());
				BELLATORModel.IndicesUsages.RefreshCollection();
				isSaved=true;
			}
			Refresh();

			// A single message covers both commits; nothing is shown when there were no changes.
			if (isSaved)
			{
				MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEDINFO", true);
			}
			isSaved =false;
			// The grid layout is saved under the form's Tag key on every Save, even when nothing
			// was committed.
			ApplicationPersistanceUtil.SaveGridSettings(gridIndicesItems,this,this.Tag);
			
		}


		public System.Windows.Forms.TabControl ParentTabControl
		{
			get
			{
				return 	_parentTabControl;
			}
			set
			{
				_parentTabControl = value;
			}
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		#endregion

		#endregion

		#region Control Event Handlers
		/// <summary>
		/// Same reload sequence as the initial load: the description is shown, the static ID is
		/// updated, the list is refetched, and the grid is rebound.
		/// </summary>
		private void cmbProdrawmatlist_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BELLATORSiteComponent _siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByName(cmbProdrawmatlist.SelectedItem.ToString());
			txtIndicesDesc.Text = _siteComp.Description;
			selectedSiteItem =_siteComp.SiteComponentID;
			InitializeDataSource();
			BindSiteItemsGrid();
		}

		private void btnAddIndElements_Click(object sender, System.EventArgs e)
		{
			BELLATORSiteComponents bellatorSiteComponenttmpCllctn = new BELLATORSiteComponents();
			if(selectedSiteItem!=null)
			{
				// Gathers the site components already cross-referenced to the selected component
				// and passes them to the dialog as the current set.
				foreach (BELLATORIndicesXRef indexXref in BELLATORModel.IndicesXRefs.GetSiteItemXRefsByIndexID(selectedSiteItem))
				{
					BELLATORSiteComponent _bellatorSiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(indexXref.SiteComponentID);
					bellatorSiteComponenttmpCllctn.Add(_bellatorSiteComponent);
				}
				AddIndicesItems frmAddIndicesItems = new AddIndicesItems(_siteComponentsComboList,selectedSiteItem,bellatorSiteComponenttmpCllctn,this);
				frmAddIndicesItems.ShowDialog();
			}
		}

		/// <summary>
		/// Takes a list supplied by a caller. The layout is saved before the rebind and reapplied
		/// after it because rebinding clears and re-adds the columns.
		/// </summary>
		public void BindSiteItemGridWithXref(BELLATORIndicesXRefs indexXrefs)
		{
			ApplicationPersistanceUtil.SaveGridSettings(gridIndicesItems,null,this.Tag);
			BindSiteItemsGrid(indexXrefs);
			ApplicationPersistanceUtil.ApplyGridSettings(gridIndicesItems,null,this.Tag);
			_indicesXrefsList = indexXrefs;
		}

		public void RecieveUsages(BELLATORIndicesUsages indUsages)
		{
			// Stores the usages passed in by a caller.
			_lrrindUsages = indUsages;
		}

        
		private void gridIndicesItems_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{	

		}

		private void gridIndicesItems_TableControlCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventArgs e)
		{
            // The column and record are resolved from the clicked cell and the table's current
            // record; the cast yields null if the record is not a cross-reference.
            GridColumnDescriptor _columnDescriptor = e.TableControl.Table.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex);
            BELLATORIndicesXRef _BELLATORIndicesXRef= (((Syncfusion.Grouping.Table)e.TableControl.Table).CurrentRecord.GetData()) as BELLATORIndicesXRef;
            String _colname=  _columnDescriptor.Name;
            if(_colname == "Usage")
            {
                UsageWindow frmUsageWindow = new UsageWindow(_BELLATORIndicesXRef);
                frmUsageWindow.ShowDialog();
            }
            // Selection is cleared whichever column's button was clicked.
            gridIndicesItems.TableModel.Table.SelectedRecords.Clear();
        }
		#endregion
	}
}
