/*
 * Shows the static BELLATORModel.RollUpTypes collection in an editable grid and commits the grid's
 * changes. The constructor takes the application object, wires a GridExcelFormatter and the shared
 * look and feel to the grid, and then binds. Binding loads every foreign-key lookup collection
 * from the database through DBManagerObj before the columns are built, and Refresh repeats all of
 * it. Save checks the inserted rows, commits the change set and refreshes the collection when it
 * reports no error. Print and PrintPreview are the only other operations with a body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Grid.Grouping;

using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Options page "RollUp Type" (SID_ROLL_UP_TYPE): the model's roll-up types in a grid, each
	/// with its name, UOM type and UOM. The grid edits BELLATORModel.RollUpTypes itself, the
	/// collection that the roll-up values and the master properties look their types up in.
	/// </summary>
	public class UserControlRollUpType : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		private BELLATORApp _app;
		private TabControl _parentTabControl;
		private TabPage _parentTabPage;
		private GridGroupingControl gridRollUpTypes;
		/// <summary>
		/// Wired to the grid once in the constructor; Refresh rebinds data and columns but does not
		/// wire it again.
		/// </summary>
		private GridExcelFormatter _gridExcelFormatter = new GridExcelFormatter();
		/// <summary>
		/// Stays null, as the designer code adds nothing to it, so Dispose only passes on to the
		/// base class.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControlRollUpType()
		{
			InitializeComponent();
			// If the slot is empty or holds another type, _app is null, and binding fails at the
			// first foreign-key collection it loads.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_gridExcelFormatter.WireGrid(gridRollUpTypes);
			SyncGridUtilities.InitializeGridLookAndFeel(gridRollUpTypes);
			BindGridRollUpTypes();
		}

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
		private void InitializeComponent()
		{
			this.gridRollUpTypes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridRollUpTypes)).BeginInit();
			this.SuspendLayout();
			this.gridRollUpTypes.BackColor = System.Drawing.SystemColors.Window;
			this.gridRollUpTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRollUpTypes.Location = new System.Drawing.Point(0, 0);
			this.gridRollUpTypes.Name = "gridRollUpTypes";
			this.gridRollUpTypes.Size = new System.Drawing.Size(368, 440);
			this.gridRollUpTypes.TabIndex = 0;
			this.gridRollUpTypes.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this.gridRollUpTypes.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridRollUpTypes.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridRollUpTypes.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridRollUpTypes.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridRollUpTypes.TopLevelGroupOptions.ShowFilterBar = false;
			this.gridRollUpTypes.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.Controls.Add(this.gridRollUpTypes);
			this.Name = "UserControlRollUpType";
			this.Size = new System.Drawing.Size(368, 440);
			this.Tag = "SID_ROLL_UP_TYPE";
			((System.ComponentModel.ISupportInitialize)(this.gridRollUpTypes)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Builds the columns from the roll-up type's fields, with the foreign-key columns shown
		/// through their lookup collections, and binds the model's collection.
		/// </summary>
		private void BindGridRollUpTypes()
		{
			BELLATORRollUpTypes rollUpTypes = BELLATORModel.RollUpTypes;
			// Layout stays suspended while columns and data source change and is resumed with a
			// layout pass once the source is set.
			gridRollUpTypes.SuspendLayout();
			Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys;
			Dictionary<string, SymChildDataAttribute> childData;
			// Fills foreignKeys by property name with the attribute of each foreign-key field of
			// the item type; childData is not used here.
			BELLATORBusinessObjectUtilities.GetObjectInfo(rollUpTypes.ItemType, out foreignKeys, out childData);
			Hashtable fkCollections = new Hashtable();
			foreach (string propName in foreignKeys.Keys)
			{
				// A fresh instance of the attribute's CollectionType is filled from the database
				// on every bind, so Refresh reloads the lookup values too; dictionary keys are
				// unique, so Hashtable.Add never meets a duplicate.
				object fkCollection = Activator.CreateInstance(foreignKeys[propName].CollectionType);
				_app.DBManagerObj.PopulateCollection(fkCollection, false);
				fkCollections.Add(propName, fkCollection);
			}
			SyncGridUtilities.InitializeGridColumns(gridRollUpTypes, rollUpTypes.ItemType, null, fkCollections);
			gridRollUpTypes.DataSource = rollUpTypes;
			gridRollUpTypes.ResumeLayout(true);
			// Set after binding; {RecordCount} sits between the two localized strings for the grid
			// to fill in with the number of rows.
			gridRollUpTypes.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_ROLL_UP_TYPE") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// Binds the model's roll-up types again.
		/// </summary>
		public void Refresh()
		{
			BindGridRollUpTypes();
		}

		/// <summary>
		/// Commits the new, changed and removed roll-up types. A new one without a name stops the
		/// save before anything is written, and so does a name another type already has.
		/// </summary>
		public void Save()
		{
			BELLATORRollUpTypes rollUpTypes = BELLATORModel.RollUpTypes;
			BELLATORRollUpTypes changes = rollUpTypes.GetChanges();
			if (changes.Count > 0)
			{
				foreach (BELLATORRollUpType rollUpType in changes)
				{
					// Only inserted rows are checked; changed and deleted rows go to the commit as
					// they are.
					if (rollUpType.ObjectState != Valnoria.Globals.Enums.DBOperation.Insert)
						continue;
					// Null, empty and all-blank names such as "   " are rejected, and the first
					// failure returns before anything is committed.
					if (rollUpType.RollUpType == null || rollUpType.RollUpType.Trim() == "")
					{
						BELLATORMessagBox.ShowMessage("SID_NAME_NULL_ERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					// The lookup searches the whole collection, so a match that is not this row
					// itself means another type, saved or new, already holds the name.
					if (rollUpTypes.GetRollUpTypeByName(rollUpType.RollUpType) != rollUpType)
					{
						BELLATORMessagBox.ShowMessage("SID_NAME_EXIST", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				// The change set is committed in one call, and the saved flag is set before the
				// error check below runs.
				_app.DBManagerObj.CommitCollection(changes);
				OptionsUserControl.saved = true;
			}
			// HasError is read from the whole collection, not from the change set;
			// RefreshCollection runs only when it is clear, and also when nothing changed.
			if (rollUpTypes.HasError)
			{
				BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				rollUpTypes.RefreshCollection();
			}
		}

		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }

		/// <summary>
		/// Print and PrintPreview share GridGroupingPrint and differ only in the flag, false here
		/// and true for the preview.
		/// </summary>
		public void Print()
		{
			new GridGroupingPrint().PrintData(gridRollUpTypes, false);
		}

		public void PrintPreview()
		{
			new GridGroupingPrint().PrintData(gridRollUpTypes, true);
		}

		/// <summary>
		/// The remaining operations have empty bodies; only SupportsSave, SupportsRefresh and
		/// SupportsPrint below return true.
		/// </summary>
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

		public bool PerformDirtyChk
		{
			get { return true; }
		}

		public bool SupportsMasterPropertiesCopy() { return false; }
		public bool SupportsCopy() { return false; }
		public bool SupportsPaste() { return false; }
		public bool SupportsExport() { return false; }
		public bool SupportsSave() { return true; }
		public bool SupportsRefresh() { return true; }
		public bool SupportsDelete() { return false; }
		public bool SupportsPrint() { return true; }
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

		public TabControl ParentTabControl
		{
			get { return _parentTabControl; }
			set { _parentTabControl = value; }
		}

		public TabPage ParentTabPage
		{
			get { return _parentTabPage; }
			set { _parentTabPage = value; }
		}

		#endregion
	}
}
