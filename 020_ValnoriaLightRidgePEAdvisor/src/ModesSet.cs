#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.Utils;

using Syncfusion.Runtime;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

using BELLATORComponents = Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

#endregion

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class ModesSet : UserControl, Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region Interface implementation
		/// <summary>
		/// To get the parent tab control for the User Control
		/// </summary>
		public TabControl ParentTabControl
		{
			get	{ return _parentTabControl; }
			set	{ _parentTabControl = value; }
		}

		/// <summary>
		/// To get the parent tab page for the UserControl
		/// </summary>
		public TabPage  ParentTabPage
		{
			get	{ return _parentTabPage; }
			set	{ _parentTabPage = value; }
		}

		/// <summary>
		/// Refresh UserControl
		/// </summary>
		public new void Refresh()
		{
		}

		/// <summary>
		/// Saves the data
		/// </summary>
		public void Save()
		{
			BELLATORComponents.BELLATORModes modes = new BELLATORComponents.BELLATORModes();
			// Only modes whose checkbox is ticked go into the set that gets saved. The new
			// collection starts empty.
			foreach(BELLATORComponents.BELLATORMode mode in _bellatorModesSelected)
			{
				if(mode.Selected)
				{						
					modes.Add(mode);
				}
				else
				{
					BELLATORComponents.BELLATORMode tempMode = modes.GetModeByID(mode.ModeId);
					if(tempMode!= null)
						modes.Remove(tempMode);
				}
			}
			// Nothing is written unless ValidateModeSetInfo passes. When it does, derivation types
			// are created first, then the mode set, then the empty per-mode property values for
			// that set.
			if(ValidateModeSetInfo())
			{					
				CreatePropertyDerivations();
				GroupedPropertiesUtility propertyUtility = new GroupedPropertiesUtility();
				propertyUtility.UpdateGroupedPropertiesByMode(modes);

				CreateModeSetPropertyValue(modes);	
				MessageBox.Show("Mode set saved successfully.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}	
		}

		public void CopyMasterProperties()
		{
		}

		/// <summary>
		/// Paste the selection
		/// </summary>
		public void Paste()
		{
		}

		/// <summary>
		/// Copy the selection
		/// </summary>
		public void Copy()
		{
		}

		/// <summary>
		/// Print the data
		/// </summary>
		public void Print()
		{
			// Printing happens only while the grid's current cell is active. Otherwise the call
			// does nothing. PrintPreview follows the same rule.
			if(gridModesSelected.TableControl.CurrentCell.IsActive)
			{
				GridUtilities.GridGroupingPrint gridGroupingPrint = new GridUtilities.GridGroupingPrint();
				// The second argument is false here and true in PrintPreview, which is the only
				// difference between the two calls.
				gridGroupingPrint.PrintData(this.gridModesSelected,false);
			}
		}

		/// <summary>
		/// To delete the selection.
		/// </summary>
		public void Delete()
		{
		}

		public void ArrangeColumns()
		{
		}

		/// <summary>
		/// To clear the filter in the grid
		/// </summary>
		public void ClearFilter()
		{
		}

		public void ImportToExcel()
		{
		}
		public bool SupportsSelectionPaste()
		{
			return true;
		}

		public void SelectionPaste()
		{
		}

		/// <summary>
		/// Right level in case of hierarchical users controls
		/// </summary>
		public void RightLevel()
		{
		}

		/// <summary>
		/// Left level in case of hierarchical users controls
		/// </summary>
		public void LeftLevel()
		{
		}

		/// <summary>
		/// Up level in case of hierarchical users controls
		/// </summary>
		public void UpLevel()
		{
		}

		/// <summary>
		/// Down level in case of hierarchical users controls
		/// </summary>
		public void DownLevel()
		{
		}

		/// <summary>
		/// Does User Control support copy?
		/// </summary>
		/// <returns></returns>
		public bool SupportsCopy()
		{
			return false;
		}

		/// <summary>
		/// Does User Control support paste?
		/// </summary>
		/// <returns></returns>
		public bool SupportsPaste()
		{
			return true;
		}

		/// <summary>
		/// Does User Control support export?
		/// </summary>
		/// <returns></returns>
		public bool SupportsExport()
		{
			return true;
		}

		/// <summary>
		/// Does User Control support save?
		/// </summary>
		/// <returns></returns>
		public bool SupportsSave()
		{
			return false;
		}

		/// <summary>
		/// Does User Control support refresh?
		/// </summary>
		/// <returns></returns>
		public bool SupportsRefresh()
		{
			return true;
		}

		/// <summary>
		/// Does User Control support delete?
		/// </summary>
		/// <returns></returns>
		public bool SupportsDelete()
		{
			return false;
		}

		/// <summary>
		/// Does User Controls support print?
		/// </summary>
		/// <returns></returns>

		public bool SupportsPrint()
		{
			return true;
		}

		/// <summary>
		/// To indicate the support for arrange columns
		/// </summary>
		/// <returns></returns>
		public bool SupportsArrangeColumns()
		{
			return false;
		}

		/// <summary>
		/// Does User Control clear filter?
		/// </summary>
		/// <returns></returns>
		public bool SupportsClearFilter()
		{
			return true;
		}

		/// <summary>
		/// To check whether user control supports master properties copy
		/// </summary>
		/// <returns></returns>
		public bool SupportsMasterPropertiesCopy()
		{
			return false;
		}

		/// <summary>
		/// To insert new rows
		/// </summary>
		/// <returns></returns>
		public bool SupportsInsertNewRows()
		{
			return true;
		}

		/// <summary>
		/// To support the import to excel functionality
		/// </summary>
		/// <returns></returns>
		public bool SupportsImportToExcel()
		{
			return true;
		}

		/// <summary>
		/// To support the level right movement in case of Component list level/Property list level UserControls
		/// </summary>
		/// <returns></returns>
		public bool SupportsLevel()
		{
			return false;
		}

		/// <summary>
		/// To call insert new rows
		/// </summary>
		public void InsertNewRows()
		{
		}

		/// <summary>
		/// To Export the design time data
		/// </summary>
		public void Export()
		{
		}
		#endregion
		#region Global member declarations
		//Tabcontrol and TabPage of the parnet Form
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;
		private Panel panelModesSet;
		private GridGroupingControl gridModesSelected;

		//Modes collection business object
		private BELLATORComponents.BELLATORModes _bellatorModesSelected = null;
		private BELLATORApp _bellatorApp;

		private Hashtable _hshSelectedModes = new  Hashtable();

		#endregion

		#region Designer code
		private System.Windows.Forms.Panel panel1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ModesSet() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The caption keeps the literal " { RecordCount } " between the two header strings, so
			// the grid can show the number of records in the caption.
			this.gridModesSelected.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_BELLATOR_MODES")+" { RecordCount } " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		}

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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridModesSelected = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.panelModesSet = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.gridModesSelected)).BeginInit();
			this.panelModesSet.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridModesSelected
			// 
			this.gridModesSelected.BackColor = System.Drawing.SystemColors.Window;
			this.gridModesSelected.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridModesSelected.Location = new System.Drawing.Point(0, 0);
			this.gridModesSelected.Name = "gridModesSelected";
			this.gridModesSelected.Size = new System.Drawing.Size(568, 264);
			this.gridModesSelected.TabIndex = 0;
			this.gridModesSelected.TableOptions.AllowDragColumns = false;
			this.gridModesSelected.TableOptions.AllowSortColumns = false;
			this.gridModesSelected.Text = "Mode\tSet";
			this.gridModesSelected.VersionInfo = "3.301.0.0";
			this.gridModesSelected.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridModesSelected_TableControlPrepareViewStyleInfo);
			// 
			// panelModesSet
			// 
			this.panelModesSet.Controls.Add(this.gridModesSelected);
			this.panelModesSet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelModesSet.Location = new System.Drawing.Point(0, 0);
			this.panelModesSet.Name = "panelModesSet";
			this.panelModesSet.Size = new System.Drawing.Size(568, 264);
			this.panelModesSet.TabIndex = 0;
			// 
			// ModesSet
			// 
			this.Controls.Add(this.panelModesSet);
			this.Name = "ModesSet";
			this.Size = new System.Drawing.Size(568, 264);
			this.Tag = "SID_MODESETt";
			this.Load += new System.EventHandler(this.ModesSet_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridModesSelected)).EndInit();
			this.panelModesSet.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EventHandlers

		private void btnSave_Click(object sender, System.EventArgs e)
		{
		
		}

		private void ModesSet_Load(object sender, System.EventArgs e)
		{
			// _bellatorApp must be read before LoadModes runs, because LoadModes fills the collection
			// through _bellatorApp.DBManagerObj.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			
			// Modes are loaded, and default modes are marked Selected, before the grid is bound.
			// This lets SetSelectedModes at the end of this method find default modes already
			// checked and lock them.
			LoadModes();
			
			Hashtable sizeSettings = new Hashtable();
			Hashtable settings = new Hashtable();
			this.gridModesSelected.SuspendLayout();

			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(this.gridModesSelected);

			#region Setting the datasource for the grid control
			// Only the Selected and ModeName properties become grid columns. Their widths (16 and
			// 85) are set by the same names just below.
			settings.Add("Selected",null);
			settings.Add("ModeName",null);
			GridUtilities.SyncGridUtilities.InitializeGridColumns(this.gridModesSelected, _bellatorModesSelected.ItemType, null, true, settings);
								
			sizeSettings.Add("Selected", 16);
			sizeSettings.Add("ModeName", 85);
			GridUtilities.SyncGridUtilities.InitializeGridColumnsWidth(this.gridModesSelected, sizeSettings);
			
			this.gridModesSelected.DataSource = _bellatorModesSelected;
			// Column 0 is the Selected checkbox column, so it takes the installed-mode header
			// text.
			this.gridModesSelected.TableDescriptor.Columns[0].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_MODE_INSTALLED");
			#endregion end data source
		
			this.gridModesSelected.TableDescriptor.AllowNew = false;
			this.gridModesSelected.TableDescriptor.AllowRemove = false;
			this.gridModesSelected.TableDescriptor.AllowEdit = true;
			
			// The mode name can't be edited. Only the checkbox column stays editable under
			// AllowEdit.
			this.gridModesSelected.TableDescriptor.Columns["ModeName"].ReadOnly = true;
			this.gridModesSelected.ResumeLayout(false);

			this.gridModesSelected.Engine.SourceListSet.Add("ParentTable", _bellatorModesSelected);

			// This must run last, after the grid is bound and laid out, because it reads the
			// checkbox values from the table model.
			this.SetSelectedModes();
		}
		
		private void gridModesSelected_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			// Each entry maps a row index to column 1. A cell is locked only if its row was
			// checked when the control loaded and it is still checked now. Checkboxes the user
			// ticks later stay editable.
			foreach(DictionaryEntry hashEntry in this._hshSelectedModes)
			{
				if((int)hashEntry.Key == e.Inner.RowIndex && (int)hashEntry.Value == e.Inner.ColIndex)
				{
					if(this.gridModesSelected.TableModel[e.Inner.RowIndex, e.Inner.ColIndex].CellType == "CheckBox")
					{
						object cellData = this.gridModesSelected.TableModel.Model[e.Inner.RowIndex,1].CellValue;
						if(cellData != null)
						{
							// Values are compared as strings against true formatted in
							// SymConverter.Culture. This matches the check in SetSelectedModes.
							if(cellData.ToString() == true.ToString(SymConverter.Culture))
							{
								// A ReadOnly cell type with a grey background stops a locked
								// (default) mode from being unticked.
								e.Inner.Style.CellType = "ReadOnly";
								
								e.Inner.Style.BackColor = Color.LightGray;
							}
						}
					}
				}
			}
		}
		#endregion

		#region Class Specific Methods
		private void LoadModes()
		{
			// A fresh collection is built on every load, so earlier Selected flags are not kept.
			_bellatorModesSelected = new BELLATORComponents.BELLATORModes();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorModesSelected);
			foreach(BELLATORComponents.BELLATORMode mode in _bellatorModesSelected)
			{
				if(mode.IsDefault)
				{
					// Default modes always start selected, whatever was stored for them.
					mode.Selected = true;
				}

			}
			this._bellatorModesSelected.RefreshCollection();
			this.gridModesSelected.Refresh();
		}

		private void CreateModeSetPropertyValue(BELLATORModes modeSet)
		{
			// The code walks every site component property of every master component in the model.
			// Only properties flagged with ModeID get per-mode values.
			BELLATORMasterComponents mComponents = BELLATORComponents.BELLATORModel.Model;
			BELLATORSiteComponentPropertyValues values = new BELLATORSiteComponentPropertyValues();
			foreach(BELLATORMasterComponent mComponent in mComponents)
			{
				foreach(BELLATORSiteComponent sComponent in mComponent.SiteComponentsObj)
				{
					foreach(BELLATORSiteComponentProperty sProperty in sComponent.Properties)
					{
						if(sProperty.ModeID == true)
						{
							foreach(BELLATORMode mode in modeSet)
							{
								BELLATORSiteComponentPropertyValue valueObject = sProperty.GetValueObjectForPropertyMode(mode.ModeId);
								// A value row is added only when none exists for this property and
								// mode, and only for non-default modes. Running Save twice
								// therefore adds no duplicates. Each new row carries just the
								// property ID and mode ID, with no value.
								if(valueObject == null && mode.IsDefault == false)
								{
									BELLATORSiteComponentPropertyValue c = new BELLATORSiteComponentPropertyValue();
									c.SiteComponentPropertyID = sProperty.ID;
									c.ModeID = mode.ModeId;
									values.Add(c);
								}
							}
						}
					}
				}
			}
			// Only the new rows, taken through GetChanges, are committed. An empty change set is
			// still passed to CommitCollection.
			_bellatorApp.DBManagerObj.CommitCollection(values.GetChanges());
		}

		private void SetSelectedModes()
		{
			// Rows are scanned from Records.Count+2 down to 1, and column 1 holds the Selected
			// value. Row numbers are table-model indexes, not record indexes.
			for(int i = this.gridModesSelected.Table.Records.Count+2; i > 0 ; i--)
			{
				if(this.gridModesSelected.TableModel[i, 1].CellValue.ToString() == true.ToString(SymConverter.Culture))
				{
					if(! this._hshSelectedModes.Contains(i))
					{
						// The Contains check keeps a row from being added twice when this runs
						// again on the same hashtable.
						this._hshSelectedModes.Add(i, 1);
					}
				}
			}
		}

		/// <summary>
		/// A mode set can be saved when at least one mode is ticked and every ticked mode has an ID
		/// and a name; otherwise the user is told so and nothing is saved.
		/// </summary>
		private bool ValidateModeSetInfo()
		{
			int selected = 0;
			foreach(BELLATORComponents.BELLATORMode mode in _bellatorModesSelected)
			{
				if(!mode.Selected)
					continue;
				if(mode.ModeId == null || mode.ModeId == "" || mode.ModeName == null || mode.ModeName == "")
				{
					MessageBox.Show("Every mode of the set needs an ID and a name.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				selected++;
			}
			if(selected == 0)
			{
				MessageBox.Show("Select at least one mode for the mode set.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		private void CreatePropertyDerivations()
		{
			BELLATORComponents.BELLATORPropertyDerivationTypes propertyDerivations = new BELLATORComponents.BELLATORPropertyDerivationTypes();
			// Every existing derivation type is loaded first, so GetPropertyDerivationTypeByID can
			// spot ones already saved.
			_bellatorApp.DBManagerObj.PopulateCollection(propertyDerivations, false);

			for(int currMode = 0; currMode < this._bellatorModesSelected.Count; currMode++)
			{
				BELLATORComponents.BELLATORMode mode = this._bellatorModesSelected[currMode];
				if(mode.Selected)
				{
					//Getting the mode id into a string variable

					string strModeId = mode.ModeId == null ? "" : mode.ModeId.ToString(Valnoria.BusinessObjects.SymConverter.Culture);

					// Mode IDs "0" and "1" never get a custom derivation type. A null ModeId
					// becomes "", which is not "0" or "1", so it passes this check.
					if(strModeId != "0" && strModeId != "1")
					{
						//creating unique id from the mod ids.
						//This id is used to get the pre existing property derivations if any.
						//By Concatenating the modeid to itself atleast one record will exist which gives
						//the default derivation.
						//Here it is needs to be noted get the only one record for all the 2 record combinations
						//( 3-4 and 4-3) coz for derivations id is unique combinations 3-4 is not equal
						//to 4-3. So if the records in both the combos exists it wont effect the property derivations
						string id = strModeId + strModeId;

						BELLATORComponents.BELLATORPropertyDerivationType derivation = 
							propertyDerivations.GetPropertyDerivationTypeByID(id);
						if(derivation == null)
						{
							BELLATORComponents.BELLATORPropertyDerivationType tempPD = new BELLATORComponents.BELLATORPropertyDerivationType();
							// For example, a mode named "Summer" gives the derivation type
							// "SummerSupplied".
							tempPD.DerivationType = mode.ModeName.ToString(Valnoria.BusinessObjects.SymConverter.Culture) + "Supplied";
							tempPD.Description = "Custom DerivationType";
							tempPD.ID = id;
							propertyDerivations.Add(tempPD);
						}
					}
				}
			}
			BELLATORComponents.BELLATORPropertyDerivationTypes changes = propertyDerivations.GetChanges();
			// The commit is skipped when every selected mode already had its derivation type.
			if(changes.Count>0)
			{
				_bellatorApp.DBManagerObj.CommitCollection(changes);
			}
		}
		#endregion
		#region ILRRUserControl Members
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
			return false;
		}

		public void PrintPreview()
		{
			if(this.gridModesSelected.TableControl.CurrentCell.IsActive)
			{
				GridUtilities.GridGroupingPrint gridGroupingPrint = new GridUtilities.GridGroupingPrint();
				gridGroupingPrint.PrintData(this.gridModesSelected, true);
			}
		}

		public void ShowPropertyList()
		{

		}

		public void ShowComponentList()
		{

		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void LeftColMovement()
		{

		}

		public void RightColMovement()
		{

		}

		public void PageSetup()
		{
			GridUtilities.GridGroupingPrint gridGroupingPrint = new GridUtilities.GridGroupingPrint();
			gridGroupingPrint.PageSetUp();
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
		/// Checks if the panel is dirty or not.
		/// </summary>
		public bool PerformDirtyChk
		{
			get{ return true; }
		}
		#endregion
	}
}
