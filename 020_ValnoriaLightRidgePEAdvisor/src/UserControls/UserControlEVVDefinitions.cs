/*
 * A Windows Forms user control for editing EVV definitions in a master/detail pair of grids. The
 * upper grid lists the UOM types returned by GetUOMTypesOfTypeEvvs. The lower grid lists the EVVs
 * whose UOMTypeID matches the current UOM row, and it is rebuilt and rebound each time that row
 * changes. A color column opens a ColorDialog and paints each cell with the stored ARGB value.
 * Save validates UOM names, mirrors additions and removals into BELLATORModel.ChildModel, commits
 * both change sets through the application's DBManagerObj and refreshes every collection; of the
 * ILRRUIContainer queries, only refresh and save report support.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Utils;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using DBOperation = Valnoria.Globals.Enums.DBOperation;
namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlEVVDefinitions : System.Windows.Forms.UserControl, ILRRUIContainer 
	{
		private System.Windows.Forms.Panel pnlFull;
		/// <summary>
		/// Upper, master grid, bound to _bellatorUOMTypes; changing its current record drives what
		/// the lower grid shows.
		/// </summary>
		private GridGroupingControl gridUOMTye;
		private System.Windows.Forms.Panel pnlUOMType;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Lower, detail grid, bound to whatever collection _bellatorEVVs holds at the time of the
		/// last BindGridEVV call.
		/// </summary>
		private GridGroupingControl gridEVVs;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read from the AppDomain slot "AppObject"; the `as` cast gives null if that slot holds
		/// another type. Its DBManagerObj is used both to populate lookup collections and to commit
		/// changes.
		/// </summary>
		private BELLATORApp _app;
		/// <summary>
		/// Starts empty, so the EVV grid shows no rows until a UOM row becomes current.
		/// GetEVVsForUOMTypeID replaces the instance, so the grid must be rebound after every
		/// replacement.
		/// </summary>
		private LRREVVs _bellatorEVVs = new LRREVVs() ;
		/// <summary>
		/// Stays null until InitDataSource runs.
		/// </summary>
		private LRRUOMTypes _bellatorUOMTypes = null;
		/// <summary>
		/// Filled in the constructor with the names of all KnownColor members.
		/// </summary>
		private string []origArraySymbolColor = null ;

		/// <summary>
		/// constructor
		/// </summary>
		public UserControlEVVDefinitions()
		{
			// Required designer file
			InitializeComponent();

			//..Initialize all the private variable
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// Must run before BindGridgridUOMTye, which reads _bellatorUOMTypes.ItemType and would
			// otherwise meet a null collection.
			InitDataSource();

			//Grid Initialization
			SyncGridUtilities.InitializeGridLookAndFeel(gridEVVs);
			SyncGridUtilities.InitializeGridLookAndFeel(gridUOMTye);
			// Registers the "EllipsisText" cell type; this must happen before BindGridEVV assigns
			// that type to the Color column.
			this.gridEVVs.TableModel.CellModels.Add("EllipsisText", new EllipsisCellModel(this.gridEVVs.TableModel.Model));
			origArraySymbolColor = System.Enum.GetNames(typeof(KnownColor));
			BindGridgridUOMTye();
			BindGridEVV();
		}

		/// <summary>
		/// overrided dispose() of the usercontrol
		/// </summary>
		/// <param name="disposing">true - to dispose objects</param>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlFull = new System.Windows.Forms.Panel();
			this.gridEVVs = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlUOMType = new System.Windows.Forms.Panel();
			this.gridUOMTye = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlFull.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEVVs)).BeginInit();
			this.pnlUOMType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUOMTye)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFull
			// 
			this.pnlFull.Controls.Add(this.gridEVVs);
			this.pnlFull.Controls.Add(this.splitter1);
			this.pnlFull.Controls.Add(this.pnlUOMType);
			this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFull.Location = new System.Drawing.Point(0, 0);
			this.pnlFull.Name = "pnlFull";
			this.pnlFull.Size = new System.Drawing.Size(560, 504);
			this.pnlFull.TabIndex = 0;
			// 
			// gridEVVs
			// 
			this.gridEVVs.BackColor = System.Drawing.SystemColors.Window;
			this.gridEVVs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridEVVs.Location = new System.Drawing.Point(0, 355);
			this.gridEVVs.Name = "gridEVVs";
			this.gridEVVs.Size = new System.Drawing.Size(560, 149);
			this.gridEVVs.TabIndex = 3;
			this.gridEVVs.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
			this.gridEVVs.Text = "gridGroupingControl1";
			this.gridEVVs.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridEVVs.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridEVVs.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridEVVs.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridEVVs.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridEVVs.VersionInfo = "3.301.0.0";
			this.gridEVVs.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridEVVs_TableControlPrepareViewStyleInfo);
			this.gridEVVs.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridEVVs_DragDrop);
			this.gridEVVs.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(this.gridEVVs_TableControlCurrentCellCloseDropDown);
			this.gridEVVs.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridEVVs_QueryCellStyleInfo);
			this.gridEVVs.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridEVVs_TableControlCellButtonClicked);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 352);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(560, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// pnlUOMType
			// 
			this.pnlUOMType.Controls.Add(this.gridUOMTye);
			this.pnlUOMType.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlUOMType.Location = new System.Drawing.Point(0, 0);
			this.pnlUOMType.Name = "pnlUOMType";
			this.pnlUOMType.Size = new System.Drawing.Size(560, 352);
			this.pnlUOMType.TabIndex = 1;
			// 
			// gridUOMTye
			// 
			this.gridUOMTye.BackColor = System.Drawing.SystemColors.Window;
			this.gridUOMTye.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUOMTye.Location = new System.Drawing.Point(0, 0);
			this.gridUOMTye.Name = "gridUOMTye";
			this.gridUOMTye.Size = new System.Drawing.Size(560, 352);
			this.gridUOMTye.TabIndex = 0;
			this.gridUOMTye.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Keyboard) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.MixRangeType));
			this.gridUOMTye.Text = "gridGroupingControl1";
			this.gridUOMTye.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridUOMTye.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridUOMTye.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridUOMTye.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridUOMTye.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridUOMTye.VersionInfo = "3.301.0.0";
			this.gridUOMTye.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridUOMTye_CurrentRecordContextChange);
			// 
			// UserControlEVVDefinitions
			// 
			this.Controls.Add(this.pnlFull);
			this.Name = "UserControlEVVDefinitions";
			this.Size = new System.Drawing.Size(560, 504);
			this.pnlFull.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridEVVs)).EndInit();
			this.pnlUOMType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUOMTye)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clears any previous UOM collection before replacing it with a fresh query of EVV-type
		/// UOM types.
		/// </summary>
		private void InitDataSource()
		{
			if(_bellatorUOMTypes != null) _bellatorUOMTypes.Clear();
			_bellatorUOMTypes = BELLATORModel.ChildModel.UomTypes.GetUOMTypesOfTypeEvvs();
		}

		/// <summary>
		/// bind the gridgridUOMTye control
		/// </summary>
		private void BindGridgridUOMTye()
		{
			Hashtable columnLabels = new Hashtable();
			Hashtable disableCols = new Hashtable();

			//..lock the grid
			gridUOMTye.TableModel.BeginUpdate();
			gridUOMTye.SuspendLayout();

			//..get the foriegn keys
			Dictionary<string, SymForeignKeyFieldAttribute> foriegnKeys;
			Dictionary<string, SymChildDataAttribute> childKeys;
			// Returns, by property name, the foreign-key and child-data attributes declared on the
			// item type.
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUOMTypes.ItemType, out foriegnKeys, out childKeys);

			Hashtable foriegnCollections = new Hashtable();

			//..populate the child collections in the case of combox box
			foreach (object key in foriegnKeys.Keys)
			{
				string propertyName = (string)key;
				SymForeignKeyFieldAttribute attribute = foriegnKeys[propertyName];
				// Each foreign-key property gets its own collection, created from the attribute's
				// CollectionType and filled from the database, so InitializeGridColumns can offer
				// its values in a combo box.
				object col = Activator.CreateInstance(attribute.CollectionType);
				_app.DBManagerObj.PopulateCollection(col, false);
				foriegnCollections.Add(propertyName, col);
			}

			// Builds the default columns and lookups. The column list is then cleared and only
			// Name and Description are added back, with header text taken from the resource ids.
			SyncGridUtilities.InitializeGridColumns(gridUOMTye, gridUOMTye.TableDescriptor, _bellatorUOMTypes.ItemType, null, true, foriegnCollections, null, false);
			
			//..clear it off
			gridUOMTye.TableDescriptor.Columns.Clear();
			gridUOMTye.TableDescriptor.Columns.Add(Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME"), "Name");
			gridUOMTye.TableDescriptor.Columns.Add(Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DESCRIPTION"), "Description");
			gridUOMTye.DataSource = _bellatorUOMTypes;
			
			//..unlock the grid
			gridUOMTye.ResumeLayout(false);
			gridUOMTye.TableModel.EndUpdate();

			// Registers the bound collection under the name "ParentTable" in the grid engine's
			// source list set.
			gridUOMTye.Engine.SourceListSet.Add("ParentTable", _bellatorUOMTypes);
		}
		/// <summary>
		/// BindGridEVV() used to bind thegridEVV grid using synfusion
		/// </summary>
		private void BindGridEVV()
		{
			Hashtable columnLabels = new Hashtable();
			Hashtable disableCols = new Hashtable();
			gridEVVs.SuspendLayout();

			//..get the foriegn keys
			Dictionary<string, SymForeignKeyFieldAttribute> foriegnKeys;
			Dictionary<string, SymChildDataAttribute> childKeys;
			BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorEVVs.ItemType, out foriegnKeys, out childKeys);

			Hashtable foriegnCollections = new Hashtable();

			//..populate the child collections in the case of combox box
			foreach (object key in foriegnKeys.Keys)
			{
				string propertyName = (string)key;
				SymForeignKeyFieldAttribute attribute = foriegnKeys[propertyName];
				object col = Activator.CreateInstance(attribute.CollectionType);
				// The instance created on the line above is replaced, so every foreign-key combo
				// in the EVV grid lists the EVV-type UOM types.
				col = BELLATORModel.ChildModel.UomTypes.GetUOMTypesOfTypeEvvs();
				foriegnCollections.Add(propertyName, col);
			}

			SyncGridUtilities.InitializeGridColumns(gridEVVs, gridEVVs.TableDescriptor, _bellatorEVVs.ItemType, null, true, foriegnCollections, null, false);
			// The ellipsis button in the Color cells raises TableControlCellButtonClicked, which
			// opens the color picker.
			gridEVVs.TableDescriptor.Columns["Color"].Appearance.AnyRecordFieldCell.CellType = "EllipsisText";
			gridEVVs.DataSource = _bellatorEVVs;
			// The EVV grid allows adding, removing and editing rows. Pending grid edits become
			// visible to Save only after EndEdit.
			gridEVVs.TableDescriptor.AllowNew = true;
			gridEVVs.TableDescriptor.AllowRemove = true;
			gridEVVs.TableDescriptor.AllowEdit = true;

			gridEVVs.ResumeLayout(false);

			gridEVVs.Engine.SourceListSet.Add("ParentTable", _bellatorEVVs);
			
		}

		/// <summary>
		/// returns the EVVs that belong to the given UOM type
		/// </summary>
		private LRREVVs GetEVVsForUOMTypeID(string uomTypeID)
		{
			// Replaces the field as well as returning it, so callers and the grid share the same
			// new instance. A null uomTypeID matches EVVs whose UOMTypeID is null.
			_bellatorEVVs = new LRREVVs();

			foreach(LRREVV evv in BELLATORModel.ChildModel.EVVs)
			{
				// An exception on one EVV is logged at FATAL level and that item is skipped; the
				// loop goes on with the rest.
				try
				{
					if(evv != null)
					{
						if(evv.UOMTypeID == uomTypeID) _bellatorEVVs.Add(evv);
					}
				}
				catch(Exception exp)
				{
					Logger.LogMessage( typeof(UserControlEVVDefinitions), "gridEVVs_CurrentRecordContextChange Event :"
						+ exp.Message, Logger.Level.FATAL ) ;
				}
			}

			return _bellatorEVVs;
		}

		#region  - ILRRUIContainer Members

		/// <summary>
		/// The ILRRUIContainer members with empty bodies do nothing when called.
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

		/// <summary>
		/// Paired with Refresh, which rebinds both grids.
		/// </summary>
		public bool SupportsRefresh()
		{
			return true;
		}

		public void Undo()
		{
		}

		public bool SupportsCopy()
		{
			return false;
		}

		public void SelectionPaste()
		{
		}

		/// <summary>
		/// Always reports no parent tab page; assignments are discarded.
		/// </summary>
		public TabPage ParentTabPage
		{
			get
			{
				return null;
			}
			set
			{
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
			return false;
		}

		public bool SupportsDelete()
		{
			return false;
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
			return false;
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

		/// <summary>
		/// Rebinds both grids from the collections already in memory. It does not call
		/// InitDataSource, so the UOM types are not requeried.
		/// </summary>
		public void Refresh()
		{
			//..Refresh the grid with latest
			BindGridgridUOMTye() ;
			BindGridEVV() ;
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

		/// <summary>
		/// Paired with Save.
		/// </summary>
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

		public void Save()
		{
			// Commits any cell still being edited into its bound object, so GetChanges below sees
			// that edit.
			gridEVVs.Table.EndEdit();
			gridUOMTye.Table.EndEdit();
			string selectedUomTypeId = null;
			// Nothing is validated or committed unless the UOM grid has a current position; with
			// position -1, only the add-new row is selected.
			if(gridUOMTye.CurrencyManager.Position != -1)
			{
				// The remembered ID becomes the UOMTypeID of each newly added EVV. It stays null
				// when the current UOM type is marked for removal.
				LRRUOMType oldUOMType = gridUOMTye.CurrencyManager.Current as LRRUOMType;
				if(oldUOMType.ObjectState != DBOperation.Remove)
				{
					if(oldUOMType != null)
					{
						selectedUomTypeId = oldUOMType.UOMTypeID;
					}
				}
				LRRUOMTypes uomChanges = _bellatorUOMTypes.GetChanges();

				// This validation pass runs before anything is written. The first empty or
				// duplicate name shows a message and returns, leaving every change unsaved.
				foreach(LRRUOMType uomType in uomChanges)
				{
					if(uomType.ObjectState != DBOperation.Remove)
					{
						string newName = uomType.Name == null ? "" : uomType.Name.ToString(SymConverter.Culture);
						string selectedUMId = uomType.UOMTypeID == null ? "" : uomType.UOMTypeID.ToString(SymConverter.Culture);

						//..check if the name is empty
						if(newName == "" )
						{
							Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL","SID_LABEL", 
								MessageBoxButtons.OK, MessageBoxIcon.Error);

							return;
						}

						//..check if the name already exists
						foreach(LRRUOMType umType in _bellatorUOMTypes)
						{
							// Each changed name is compared, case-insensitively through ToUpper,
							// with every other non-removed UOM type; the changed item itself is
							// excluded by ID. For example, a new "volts" beside an existing
							// "Volts" is rejected and the message shows "Volts".
							if(umType.UOMTypeID != selectedUMId && umType.ObjectState != DBOperation.Remove)
							{
								string propName = umType.Name == null ? "" : umType.Name.ToString(SymConverter.Culture);
								if(propName.ToUpper() == newName.ToUpper())
								{
									string[] parameters = {propName};

									Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE","SID_LABEL", 
										parameters, MessageBoxButtons.OK, MessageBoxIcon.Error);

									return;
								}
							}
						}
					}
				}

				// The second pass mirrors the changes into the shared model. Added UOM types are
				// forced to IsEVV and added. Removed ones are taken out, and their EVVs are queued
				// in _bellatorEVVs.DeletedItems so the EVV commit below deletes them.
				foreach(LRRUOMType uomType in uomChanges)
				{
					string curr = uomType.UOMTypeID;
					if(uomType.ObjectState == DBOperation.Add)
					{
						if(!uomType.IsEVV)
						{
							uomType.IsEVV = true;
						}
						BELLATORModel.ChildModel.UomTypes.Add(uomType);
						
					}

					if(uomType.ObjectState == DBOperation.Remove)
					{
						BELLATORModel.ChildModel.UomTypes.Remove(BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(curr));
						LRREVVs _bellatorEvvs = BELLATORModel.ChildModel.GetEVVsFromUOMTypeID(curr);

						for(int i=0; i<_bellatorEvvs.Count; i++)
						{
							_bellatorEVVs.DeletedItems.Add(_bellatorEvvs[i]);
							BELLATORModel.ChildModel.EVVs.Remove(_bellatorEvvs[i]);
						}
						
					}
				}

				// UOM changes are committed only when there are some; OptionsUserControl.saved is
				// then set to true.
				if(uomChanges.Count > 0)
				{
					_app.DBManagerObj.CommitCollection(uomChanges);

					//..to open the srf file dialog
					OptionsUserControl.saved = true;

				}

				// HasError is checked after the commit. On error a message is shown and the
				// collection is left unrefreshed at this point.
				if(_bellatorUOMTypes.HasError)
				{
					Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					_bellatorUOMTypes.RefreshCollection();
				}
				LRREVVs changes = _bellatorEVVs.GetChanges();
				if(changes.Count > 0)
				{
					foreach(LRREVV evv in changes)
					{
						if(evv.ObjectState == DBOperation.Add)
						{
							// Each new EVV gets a fresh GUID string as its ID and the UOM type
							// remembered above before it joins the model.
							evv.ID = System.Guid.NewGuid().ToString();
							evv.UOMTypeID = selectedUomTypeId;
							BELLATORModel.ChildModel.EVVs.Add(evv);
						}
						if(evv.ObjectState == DBOperation.Remove)
						{
							// A removed EVV is taken out of the model only if an EVV with the same
							// ID is still there, so a second removal is skipped.
							if(BELLATORModel.ChildModel.EVVs.Contains(BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(evv.ID)))
								BELLATORModel.ChildModel.EVVs.Remove(BELLATORModel.ChildModel.EVVs.GetEVVObjectFromID(evv.ID));
						}

					}

					_app.DBManagerObj.CommitCollection(changes);

					//..to open the srf file dialog
					OptionsUserControl.saved = true;

				}

				if(_bellatorEVVs.HasError)
				{
					Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					_bellatorEVVs.RefreshCollection();
				}

				// The model and local collections are refreshed whatever the outcome of the error
				// checks above.
				BELLATORModel.ChildModel.UomTypes.RefreshCollection();

				_bellatorUOMTypes.RefreshCollection();
				BELLATORModel.ChildModel.EVVs.RefreshCollection();
				_bellatorEVVs.RefreshCollection();
			}
			// Runs even when nothing was saved, moving focus to the UOM grid's add-new row.
			gridUOMTye.Table.AddNewRecord.SetCurrent();
			gridUOMTye.Table.AddNewRecord.SetSelected(true);
		}

		public TabControl ParentTabControl
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		#endregion

		/// <summary>
		/// Selecting an existing UOM row reloads and rebinds the EVVs for its ID. Moving onto the
		/// add-new row during an Add action instead loads the EVVs whose UOMTypeID is null.
		/// </summary>
		private void gridUOMTye_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			if(e.Record != null && e.Action == Syncfusion.Grouping.CurrentRecordAction.ChangeCurrentRecord)
			{
				LRRUOMType uomType = (LRRUOMType)e.Record.GetData();
				if(uomType != null)
				{
					_bellatorEVVs = GetEVVsForUOMTypeID(uomType.UOMTypeID);
					BindGridEVV();
				}
			}
			
			if(e.Table.CurrentRecord != null)
			{
				if(e.Table.CurrentRecord.GetType() == typeof(GridAddNewRecord) && e.Action == CurrentRecordAction.Add)
				{
					_bellatorEVVs = GetEVVsForUOMTypeID(null);
					BindGridEVV();
				}
			}
		}

		/// <summary>
		/// The clicked cell is activated and the matching record made current first, so the chosen
		/// color lands on that row's EVV. The record index is RowIndex minus 3: RowIndex 5 maps to
		/// record 2 when at least 3 records exist, otherwise to the add-new record.
		/// </summary>
		private void gridEVVs_TableControlCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventArgs e)
		{
			gridEVVs.TableControl.GetCellRenderer(e.Inner.RowIndex, e.Inner.ColIndex).CurrentCell.Activate(e.Inner.RowIndex, e.Inner.ColIndex);
			gridEVVs.TableControl.GetCellRenderer(e.Inner.RowIndex, e.Inner.ColIndex).SupportsFocusControl= true;
			gridEVVs.TableControl.GetCellRenderer(e.Inner.RowIndex, e.Inner.ColIndex).AlwaysRaiseCellClick = true;
			if(e.Inner.RowIndex - 3 < gridEVVs.TableControl.Table.Records.Count)
				gridEVVs.TableControl.Table.Records[e.Inner.RowIndex - 3].SetCurrent();
			else
				gridEVVs.TableControl.Table.AddNewRecord.SetCurrent();
			// If the dialog is cancelled, nothing changes. On OK, the color is stored as an ARGB
			// integer and the cell is refreshed and reactivated to show it.
			System.Windows.Forms.ColorDialog cd = new ColorDialog();
			if (DialogResult.OK == cd.ShowDialog(this)) 
			{
				Color currColor = cd.Color;
				if(e.TableControl.Table.CurrentRecord != null)
				{
					LRREVV evv = e.TableControl.Table.CurrentRecord.GetData() as LRREVV;
					if(evv != null)
					{
						evv.Color = currColor.ToArgb();
						e.TableControl.CurrentCell.Refresh();
						e.TableControl.CurrentCell.Reactivate();
					}
					
				}
			}
		}

		/// <summary>
		/// This handler and the other empty handlers are wired in InitializeComponent but do
		/// nothing.
		/// </summary>
		private void gridEVVs_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
		{
			
		}

		private void gridEVVs_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
		
		}

		private void gridEVVs_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			// Applies only to rows above index 2, and only in the column whose header equals the
			// SID_ACTIVE_COLOR header text.
			if(e.Inner.RowIndex > 2)
			{
				Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor gridCol = gridEVVs.TableModel.GetColumnDescriptorAt(e.Inner.RowIndex, e.Inner.ColIndex);
				if(gridCol != null)
				{
					string colHeaderTxt = gridCol.HeaderText;
					if(colHeaderTxt == Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ACTIVE_COLOR"))
					{
						object colVal =  gridEVVs.TableModel[e.Inner.RowIndex,e.Inner.ColIndex].CellValue;
						// The cell holds the color as an integer string. For example, "-65536"
						// matches an EVV whose Color is -65536, and Color.FromArgb(-65536) is
						// opaque red.
						if(colVal != null && colVal != (object)"")
						{
							// Every EVV is scanned for each painted cell. Back and text colors are
							// set to the same value, so the number is hidden behind a plain color
							// swatch.
							foreach(LRREVV evv in _bellatorEVVs)
							{
								if(evv.Color.ToString() == colVal.ToString())
								{
									Color col = Color.FromArgb(evv.Color);
									e.Inner.Style.BackColor = col;
									e.Inner.Style.TextColor = col;
								}
							}
						}
					}
				}
			}
		}

		private void gridEVVs_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
		
		}
	}

}
