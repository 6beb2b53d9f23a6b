/*
 * Edits unit-of-measure types and the units that belong to each type in two linked grids: types on
 * the left, and on the right the selected type's unit cross-references with their multipliers.
 * InitDataSource loads the types, a full cross-reference list and the unit grid's own list through
 * the application's DBManagerObj, and the bind methods attach them to the grids. Entering a type
 * row filters the unit list again from the full list. The Delete key, unit value changes and
 * allowed unit deletions are tracked in private flags that the record handlers and Save read. Save
 * checks and commits types, measurement system definitions and unit cross-references, builds or
 * rewrites unit conversion factors with their formulas, then reloads and rebinds both grids while
 * keeping the current type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Globals.Enums;
using MessageLogger = Valnoria.Utils.MessageLogger;
using MessageDispatcher = Valnoria.Utils.MessageDispatcher;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// This class used for Unit of Measurement Type Definition.UI part of Measurement Monitor
	/// </summary>
	public class UserControUOMTypeDefinition : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		#region private variables
		
		/// <summary>
		/// Application object read from the AppDomain data slot "AppObject". Every load and commit
		/// goes through its DBManagerObj, so it must be set before InitDataSource runs, as the
		/// constructor does.
		/// </summary>
		private BELLATORApp _app;
		/// <summary>
		/// Tab control and page that host this screen; they are only stored and handed back through
		/// the ParentTabControl and ParentTabPage properties.
		/// </summary>
		private System.Windows.Forms.TabControl _parentTabControl;
		private System.Windows.Forms.TabPage _parentTabPage;

		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter1;
		private GridGroupingControl gridUOMTye;

		/// <summary>
		/// Types loaded with the IsEVV=false filter. It is the type grid's data source and the
		/// collection whose changes Save checks and commits.
		/// </summary>
		private LRRUOMTypes _bellatorUOMTypes=null;
		/// <summary>
		/// Unit cross-references shown in the unit grid. After a type row is entered this is the
		/// subset of _orgUOMTypeXRefs for that type; otherwise it is the full list loaded by
		/// InitDataSource. Save checks and commits the changes of whichever list it holds at that
		/// moment.
		/// </summary>
		private LRRUOMTypeXRefs _bellatorUOMTypeXRefs=null;

		private GridGroupingControl gridUOM;
		/// <summary>
		/// Wired to both grids in the constructor, before either grid is bound.
		/// </summary>
		private GridExcelFormatter _gridExcelFormatter= new GridExcelFormatter();
		/// <summary>
		/// Set when a unit row deletion is allowed. It tells Save to commit the deleted
		/// cross-references first, and it is cleared only after such a commit has taken place.
		/// </summary>
		private bool _uomXRef=false;
		/// <summary>
		/// String flag: "1" after any value change in the unit grid, "0" after Refresh or Save.
		/// Leaving a type row while it is "1" prompts the user to save.
		/// </summary>
		private string _recordValueChanged="0";
		/// <summary>
		/// Full list of unit cross-references. Each type change filters from this list, so an
		/// earlier filter never narrows the next one.
		/// </summary>
		private LRRUOMTypeXRefs _orgUOMTypeXRefs=null;
		/// <summary>
		/// ID of the type that was current when the data were last reloaded, or null.
		/// InitDataSource sets it and BindGridgridUOMTye uses it to make that row current again.
		/// </summary>
		private string _selTypeID=null;
		#endregion
		
		/// <summary>
		/// Private variable to hold the components object 
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by ProcessCmdKey on the Delete key and cleared by the deleting handlers once they
		/// have asked, so only a delete that follows a key press shows the prompt.
		/// </summary>
		private bool _isDeletePress=false;
		/// <summary>
		/// Answer to the last delete prompt. It stays set between deletes, so a deletion raised
		/// without a new Delete key press follows the previous answer.
		/// </summary>
		private bool _isRecordeDel =false;
		#region Constructors

		/// <summary>
		/// Constructor to load Init the controls
		/// </summary>
		public UserControUOMTypeDefinition()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			// InitDataSource needs the application object, so it is fetched before the data load.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// The grids have no data source yet at this point, so InitDataSource finds no current
			// type and the unit grid starts with all cross-references.
			InitDataSource();
			//Initializing the Grid & Setting the data source.
			_gridExcelFormatter.WireGrid(gridUOMTye);
			_gridExcelFormatter.WireGrid(gridUOM);
			
			SyncGridUtilities.InitializeGridLookAndFeel(gridUOMTye);
			SyncGridUtilities.InitializeGridLookAndFeel(gridUOM);
			BindGridgridUOMTye();
			BindGridgridUOM();
				
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Disposes the designer's component container when disposing. The panels and grids are
		/// child controls, so the base call disposes them.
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
		
		/// <summary>
		/// Only records that the Delete key was pressed. The key still goes on to the base
		/// handling, which lets the grid start the delete that the RecordDeleting handlers then
		/// confirm.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			if(keyData == Keys.Delete)
			{
				_isDeletePress =true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
			this.gridUOMTye = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.gridUOM = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUOMTye)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUOM)).BeginInit();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.gridUOMTye);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panelUOMTD3";
			this.panel3.Size = new System.Drawing.Size(432, 592);
			this.panel3.TabIndex = 9;
			// 
			// gridUOMTye
			// 
			this.gridUOMTye.BackColor = System.Drawing.SystemColors.Window;
			this.gridUOMTye.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUOMTye.Location = new System.Drawing.Point(0, 0);
			this.gridUOMTye.Name = "gridUOMTye";
			this.gridUOMTye.Size = new System.Drawing.Size(432, 592);
			this.gridUOMTye.TabIndex = 2;
			this.gridUOMTye.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this.gridUOMTye.Text = "gridGroupingControl1";
			this.gridUOMTye.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridUOMTye.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridUOMTye.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridUOMTye.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridUOMTye.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridUOMTye.VersionInfo = "3.301.0.0";
			this.gridUOMTye.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridUOMTye_TableControlPrepareViewStyleInfo);
			this.gridUOMTye.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridUOMTye_QueryCellStyleInfo);
			this.gridUOMTye.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridUOMTye_CurrentRecordContextChange);
			this.gridUOMTye.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(gridUOMTye_RecordDeleting);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridUOM);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(432, 0);
			this.panel2.Name = "panelUOMTD2";
			this.panel2.Size = new System.Drawing.Size(360, 592);
			this.panel2.TabIndex = 8;
			// 
			// gridUOM
			// 
			this.gridUOM.BackColor = System.Drawing.SystemColors.Window;
			this.gridUOM.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUOM.Location = new System.Drawing.Point(0, 0);
			this.gridUOM.Name = "gridUOM";
			this.gridUOM.Size = new System.Drawing.Size(360, 592);
			this.gridUOM.TabIndex = 2;
			this.gridUOM.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
			this.gridUOM.Text = "gridGroupingControl2";
			this.gridUOM.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridUOM.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridUOM.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridUOM.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridUOM.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridUOM.VersionInfo = "3.301.0.0";
			this.gridUOM.TableControlPrepareViewStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventHandler(this.gridUOM_TableControlPrepareViewStyleInfo);
			this.gridUOM.RecordValueChanged += new Syncfusion.Grouping.RecordValueChangedEventHandler(this.gridUOM_RecordValueChanged);
			this.gridUOM.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(this.gridUOM_RecordDeleting);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(432, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 592);
			this.splitter1.TabIndex = 10;
			this.splitter1.TabStop = false;
			// 
			// UserControUOMTypeDefinition
			// 
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel3);
			this.Name = "UserControUOMTypeDefinition";
			this.Size = new System.Drawing.Size(792, 592);
			this.Tag = "SID_UOMTYPEDEFN";
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUOMTye)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUOM)).EndInit();
			this.ResumeLayout(false);

		}

        private void BindGridgridUOMTye()
        {
            // BeginUpdate and SuspendLayout stop repainting while columns and data source change;
            // ResumeLayout and EndUpdate below end that.
            gridUOMTye.TableModel.BeginUpdate();
            gridUOMTye.SuspendLayout();
            Dictionary<string, SymForeignKeyFieldAttribute> keyFields;
            Dictionary<string, SymChildDataAttribute> childFields;
            // GetObjectInfo lists the foreign-key fields of the type item. Each field's referenced
            // collection is created, filled from the database and stored in st under the field
            // name, and st is handed to InitializeGridColumns.
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUOMTypes.ItemType, out keyFields, out childFields);
            Hashtable st = new Hashtable();
            foreach (string key in keyFields.Keys)
            {
                SymForeignKeyFieldAttribute att = keyFields[key];
                object coll = Activator.CreateInstance(att.CollectionType);
                _app.DBManagerObj.PopulateCollection(coll, false);
                st.Add(key, coll);
            } // for each key in keyFields.
            SyncGridUtilities.InitializeGridColumns(this.gridUOMTye, gridUOMTye.TableDescriptor, _bellatorUOMTypes.ItemType, null, true, st, null, false);
            // The {RecordCount} token sits between two header strings, so the caption shows the
            // number of type rows.
            this.gridUOMTye.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LRRUOM_TYPES") + "{RecordCount}" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            #region BELLATOR Specific Code
            gridUOMTye.DataSource = _bellatorUOMTypes;
            gridUOMTye.ResumeLayout(false);
            gridUOMTye.TableModel.EndUpdate();
            // The type list is also registered in the grid engine's source list set under the name
            // ParentTable.
            gridUOMTye.Engine.SourceListSet.Add("ParentTable", _bellatorUOMTypes);
            // The type current before a reload is made current again, so Save gives the units shown to it.
            foreach (Record rec in gridUOMTye.Table.Records)
            {
                LRRUOMType recType = rec.GetData() as LRRUOMType;
                if (_selTypeID != null && recType != null && recType.UOMTypeID == _selTypeID)
                {
                    rec.SetCurrent();
                    break;
                }
            }
            // Base is hidden but still read by gridUOMTye_QueryCellStyleInfo and
            // gridUOMTye_RecordDeleting to lock base types.
            gridUOMTye.TableModel.Model.HideCols["Base"] = true;
            string[,] validcols ={ { "Description", "255" } };
            // Validations receives the grid and column/value pairs; Description is the only column
            // listed.
            Validations val = new Validations(this.gridUOMTye, validcols);
            #endregion
        }
        /// <summary>
        /// Binds the type grid like BindGridgridUOMTye, but sets no caption, does not make the
        /// previous type current, leaves the Base column visible and adds no Validations.
        /// </summary>
        private void BindGridgridUOMTye1()
        {
            gridUOMTye.TableModel.BeginUpdate();
            gridUOMTye.SuspendLayout();
            Dictionary<string, SymForeignKeyFieldAttribute> keyFields;
            Dictionary<string, SymChildDataAttribute> childFields;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUOMTypes.ItemType, out keyFields, out childFields);
            Hashtable st = new Hashtable();
            foreach (string key in keyFields.Keys)
            {
                SymForeignKeyFieldAttribute att = keyFields[key];
                object coll = Activator.CreateInstance(att.CollectionType);
                _app.DBManagerObj.PopulateCollection(coll, false);
                st.Add(key, coll);
            } // for each key in keyFields.
            SyncGridUtilities.InitializeGridColumns(this.gridUOMTye, gridUOMTye.TableDescriptor,
            _bellatorUOMTypes.ItemType, null, true, st, null, false);

            #region BELLATOR Specific Code
            gridUOMTye.DataSource = _bellatorUOMTypes;
            gridUOMTye.ResumeLayout(false);
            gridUOMTye.TableModel.EndUpdate();

            gridUOMTye.Engine.SourceListSet.Add("ParentTable", _bellatorUOMTypes);
            #endregion

        }
        /// <summary>
        /// Binds the unit grid to whatever _bellatorUOMTypeXRefs currently refers to. After a type row
        /// is entered, that is only the units of the selected type.
        /// </summary>
        private void BindGridgridUOM()
        {
            Hashtable unitMeasFWMap = new Hashtable();
            gridUOM.SuspendLayout();
            Dictionary<string, SymForeignKeyFieldAttribute> keyFields;
            Dictionary<string, SymChildDataAttribute> childFields;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUOMTypeXRefs.ItemType, out keyFields, out childFields);
            Hashtable st = new Hashtable();
            foreach (string key in keyFields.Keys)
            {
                SymForeignKeyFieldAttribute att = keyFields[key];
                object coll = Activator.CreateInstance(att.CollectionType);
                _app.DBManagerObj.PopulateCollection(coll, false);
                st.Add(key, coll);
            } // for each key in keyFields.
            SyncGridUtilities.InitializeGridColumns(this.gridUOM, _bellatorUOMTypeXRefs.ItemType, null, st);
            // Fixed widths for the Name and Description columns, passed by column name to
            // InitializeGridColumnsWidth.
            unitMeasFWMap.Add("Name", 50);
            unitMeasFWMap.Add("Description", 95);

            SyncGridUtilities.InitializeGridColumnsWidth(this.gridUOM, unitMeasFWMap);
            #region BELLATOR Specific Code
            // Each call sets the grid to the list _bellatorUOMTypeXRefs holds now and registers
            // that list again under ParentTable.
            gridUOM.DataSource = _bellatorUOMTypeXRefs;
            gridUOM.Engine.SourceListSet.Add("ParentTable", _bellatorUOMTypeXRefs);
            #endregion
            gridUOM.ResumeLayout(false);
            // Adding, removing and editing unit rows are all enabled; removal still passes through
            // gridUOM_RecordDeleting.
            gridUOM.TableDescriptor.AllowNew = true;
            gridUOM.TableDescriptor.AllowRemove = true;
            gridUOM.TableDescriptor.AllowEdit = true;
            // UOM_Name is read-only without a drop-down button in existing rows, but editable with
            // an exclusive choice list in the add-new row, so a unit is picked only when a row is
            // added, and only from the list.
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AnyRecordFieldCell.ReadOnly = true;
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AnyRecordFieldCell.ShowButtons = GridShowButtons.Hide;
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AddNewRecordFieldCell.ReadOnly = false;
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AddNewRecordFieldCell.ShowButtons = GridShowButtons.Show;
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
            gridUOM.TableDescriptor.Columns["UOM_Name"].Appearance.AddNewRecordFieldCell.ExclusiveChoiceList = true;
            this.gridUOM.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_LRRUOM_XREF_TYPE") + "{RecordCount}" + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
            string[,] validcols ={ { "Description", "255" } };
            Validations val = new Validations(this.gridUOM, validcols);
        }


		#endregion

		#region Private Methods
		/// <summary>
		/// Reloads the three collections from the database and keeps the unit list filtered to the
		/// type that was current. Collections that already exist are cleared and refreshed in
		/// place, so the type grid stays bound to the same collection object.
		/// </summary>
		private void InitDataSource()
        {
			_selTypeID = null;
			// The current type is read first, before the clear below empties the list the type
			// grid is bound to. Position -1 means no row is current.
			if (gridUOMTye.DataSource != null && gridUOMTye.CurrencyManager.Position != -1)
			{
				LRRUOMType curType = gridUOMTye.CurrencyManager.Current as LRRUOMType;
				if (curType != null)
				{
					_selTypeID = curType.UOMTypeID;
				}
			}
			if (_bellatorUOMTypes!=null)
			{
				_bellatorUOMTypes.Clear();
				_bellatorUOMTypes.RefreshCollection();
			}
			else
			{
				_bellatorUOMTypes= new LRRUOMTypes();
			}
			if (_orgUOMTypeXRefs!=null)
			{
				_orgUOMTypeXRefs.Clear();
				_orgUOMTypeXRefs.RefreshCollection();
			}
			else
			{
				_orgUOMTypeXRefs=new LRRUOMTypeXRefs();
			}
			if (_bellatorUOMTypeXRefs!=null)
			{
				_bellatorUOMTypeXRefs.Clear();
				_bellatorUOMTypeXRefs.RefreshCollection();
			}
			else
			{
				_bellatorUOMTypeXRefs= new LRRUOMTypeXRefs();
			}
			// Only types whose IsEVV is false are loaded, so types with IsEVV set are neither
			// shown nor checked by Save.
			_app.DBManagerObj.PopulateCollection(_bellatorUOMTypes," WHERE IsEVV=false", false);
			// The full cross-reference list is always loaded here. The unit grid's list is either
			// its subset for the remembered type or, when no type was current, a separate full
			// load.
			_app.DBManagerObj.PopulateCollection(_orgUOMTypeXRefs, false);
			if (_selTypeID != null)
			{
				_bellatorUOMTypeXRefs = _orgUOMTypeXRefs.getUOMsForUOMType(_selTypeID);
			}
			else
			{
				_app.DBManagerObj.PopulateCollection(_bellatorUOMTypeXRefs, false);
			}
        }
		#endregion

		#region ILRRUIContainer Members
        public void Refresh()
        {

            // ConfirmPendingChanges closes any open edit in the unit grid before the data are
            // reloaded.
            gridUOM.TableModel.ConfirmPendingChanges();
            InitDataSource();
            BindGridgridUOMTye();
            BindGridgridUOM();
            // The reload replaces the collections' contents, so the changed flag goes back to "0".
            _recordValueChanged = "0";
			}
		/// <summary>
		/// Commits in a fixed order: pending unit deletions, type name checks, new measurement
		/// system definitions, type changes, unit changes for the current type, and last the
		/// conversion factors and formulas built from those units. A failed check shows a message
		/// and returns before the grids are reloaded, so the user's edits stay on screen, but
		/// anything committed before that point stays committed.
		/// </summary>
		public void Save()
		{ 
			// EndEdit moves an unfinished cell edit in the unit grid into its record, so
			// GetChanges below sees it.
			gridUOM.Table.EndEdit();
            BELLATORFormulaParams newUcfParams= new BELLATORFormulaParams();
			BELLATORFormulaParams origUcfParams= new BELLATORFormulaParams();

			// Deletions are committed before any check, so they are saved even if a later check
			// aborts Save.
			if (_uomXRef)
			{
				LRRUOMTypeXRefs uomXRef= new LRRUOMTypeXRefs();
				// Only records whose state is Delete are taken here; added and modified records
				// wait for the later steps. If none is found, _uomXRef stays true.
				foreach (LRRUOMTypeXRef delRecord in _bellatorUOMTypeXRefs.GetChanges())
				{
					if (delRecord.ObjectState == DBOperation.Delete)
					{
						uomXRef.Add(delRecord);
					}
				}
				if (uomXRef.Count>0)
				{
					_app.DBManagerObj.CommitCollection(uomXRef);
					OptionsUserControl.saved=true;
					_uomXRef=false;
				}
			}
			LRRUOMType selUOMTypeObj=null;
			// The current type is taken before types are committed and reloaded. Unit changes
			// below are stamped with this type, and when no type row is current all unit steps are
			// skipped.
			if (gridUOMTye.CurrencyManager.Position !=-1)
			{
					selUOMTypeObj=gridUOMTye.CurrencyManager.Current as LRRUOMType ;
			} 
			//Check for Duplicate Names And display error many
			foreach (LRRUOMType UOMType in _bellatorUOMTypes)
			{
				string name=(UOMType.Name==null) ? "" : UOMType.Name.ToString(SymConverter.Culture);
				string id=(UOMType.UOMTypeID==null) ? "" : UOMType.UOMTypeID.ToString(SymConverter.Culture);
				if (name=="")
				{
					MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL", "SID_LABEL", MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
				foreach (LRRUOMType UOMTypeComp in _bellatorUOMTypes )
				{
					if(UOMTypeComp.UOMTypeID!=id && UOMTypeComp.ObjectState!=DBOperation.Delete)
					{
						string nameComp=(UOMTypeComp.Name==null) ? "" : UOMTypeComp.Name.ToString(SymConverter.Culture);
						if (nameComp.ToUpper() ==name.ToUpper())
						{
							string[] str = new string[1];
							str[0]=nameComp;
							MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROP_DUPLICATE", "SID_LABEL", str, MessageBoxButtons.OK,MessageBoxIcon.Error);
							return;
						}
					}
				}
			}
			BELLATORMeasurementSystems msystems = BELLATORModel.MeasurementSystems;
			LRRUOMTypes measurementChanges = this._bellatorUOMTypes.GetChanges();
			// For each measurement system and each newly added type, a non-base definition with a
			// new GUID is queued in the model. With 3 systems and 2 new types, 6 definitions are
			// queued; they are committed after the types.
			foreach(BELLATORMeasurementSystem ms in msystems)
			{
				foreach(LRRUOMType uomType in measurementChanges)
				{
					if (uomType.ObjectState == DBOperation.Add)
					{
						BELLATORMeasurementSystemDefinition measSysDef = new BELLATORMeasurementSystemDefinition();
						measSysDef.ID = Guid.NewGuid().ToString();
						measSysDef.UOMTypeID = uomType.UOMTypeID;
						measSysDef.MSID = ms.ID;
						measSysDef.Base = false;
						BELLATORModel.ChildModel.MeasSysDef.Add(measSysDef);
					}
				}
			}

			// If there are modified records in Parent table.
			if(this._bellatorUOMTypes.GetChanges().Count >0)
			{
				// GetChanges is called again here; the commit takes only the changed types.
				LRRUOMTypes uomTypes = this._bellatorUOMTypes.GetChanges();
				_app.DBManagerObj.CommitCollection(uomTypes);
				OptionsUserControl.saved = true;
				
			}
 
			//If parent table saving has errored, pop a message.
			if (this._bellatorUOMTypes.HasError)
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
			else
			{
				// If there were no errors during commit, refresh the collection.
				this._bellatorUOMTypes.RefreshCollection();
				// The model's types (the UOM Type lists of the other screens) are read again, so a saved type is offered at once.
				BELLATORModel.ChildModel.UomTypes.Clear();
				_app.DBManagerObj.PopulateCollection(BELLATORModel.ChildModel.UomTypes);
			}

			//If the measurement system child table is modified commit those changes also
			if (BELLATORModel.ChildModel.MeasSysDef.GetChanges().Count > 0)
			{
				this._app.DBManagerObj.CommitCollection(BELLATORModel.ChildModel.MeasSysDef.GetChanges());
				OptionsUserControl.saved = true;
				BELLATORModel.ChildModel.MeasSysDef.RefreshCollection();
			}
			// If there are modified records in Child table - UOMTypeXRefs.

			LRRUOMTypeXRefs uomChanges = this._bellatorUOMTypeXRefs.GetChanges();

			// The unit steps run only when a type row was current at the start of Save.
			if (selUOMTypeObj != null)
			{
				//If something is modified in UOM of this UOM Type, then assign UOM Type of current record to all UOMS of this UOM Type

				if (uomChanges.Count > 0)
				{
					foreach(LRRUOMTypeXRef record in uomChanges)
					{
						// Every changed unit row gets the current type's ID, including rows added
						// through the add-new row.
						record.UOMType = selUOMTypeObj.UOMTypeID;
					}
				}

				//If any UOM is empty return

				foreach (LRRUOMTypeXRef record in this._bellatorUOMTypeXRefs)
				{
					// This check covers every row in the unit list, while the multiplier checks
					// below cover only changed rows.
					if (record.UOM == null || record.UOM == "")
					{
						Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_UOM_NULL", "SID_LABLE", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
				}

				//If multiplier is empty display error and return

				foreach (LRRUOMTypeXRef record in this._bellatorUOMTypeXRefs.GetChanges())
				{
					if (record.Multiplier == null || record.Multiplier == "")
					{
						Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_MULTIPLIER_NULL", "SID_LABLE", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
					// Only the exact string "0" is rejected here; a value written as "0.0" passes
					// this check.
					if (record.Multiplier=="0")
					{
						Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEABORT_MULTIPLIER_ZERO", "SID_LABLE", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						return;
					}
				}

				//If there are modified records in Child table - UOMTypeXRefs.
				if (uomChanges.GetChanges().Count>0)
				{
					foreach (LRRUOMTypeXRef record in uomChanges.GetChanges())
					{
						// If a record with the same ID as already present in connection object collection is attempted to be added,an error occurs		
						// To avoid this error the existing record is replaced by the modified one
						bool contains = false;
						LRRUOMTypeXRef bellatorUOMTypeXRef = null;
						// The whole model list is scanned, and the last entry with the same ID is
						// the one replaced, so the model then holds the edited record in place of
						// the old one.
						foreach (LRRUOMTypeXRef mUomTypeXRef in BELLATORModel.ChildModel.UOMTypeXRefs)
						{  
							if (record.ID == mUomTypeXRef.ID) 
							{  
								bellatorUOMTypeXRef = mUomTypeXRef;
								contains = true;
							} 
						}
						if (contains) 
						{
							BELLATORModel.ChildModel.UOMTypeXRefs.Remove(bellatorUOMTypeXRef); 
							BELLATORModel.ChildModel.UOMTypeXRefs.Add(record);
						}
						else
						{
							BELLATORModel.ChildModel.UOMTypeXRefs.Add(record);
						}
					}
					// After the commit, the model's cross-references are refreshed, and the
					// lookups below (getUOMsForUOMType, GetMultiplierForUOMID) run on that
					// refreshed list.
					this._app.DBManagerObj.CommitCollection(uomChanges);
					BELLATORModel.ChildModel.UOMTypeXRefs.RefreshCollection();
					OptionsUserControl.saved = true;
				}
				// If there were errors during child table save, pop a message.
				if (uomChanges.HasError)
				{
					Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVE_WITHERROR", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
				else
				{
					//for new Added present in the grid generate UCF items
					foreach (LRRUOMTypeXRef record in uomChanges)
					{
					
						string typeId =(record.UOMType == null) ? "" : record.UOMType.ToString(SymConverter.Culture);
						string uomId =(record.UOM == null) ? "" : record.UOM.ToString(SymConverter.Culture);
						string refUOM ="";
						// UCFVisited holds the from|to pairs created for this row. It is new for
						// every row, so it only stops repeats within one row's loop.
						ArrayList UCFVisited= new ArrayList();
									// Get the base UOM.

						LRRUOM baseUOMObj=BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(uomId);
		
						LRRUOMs uoms= BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(typeId);
						LRRUOMTypeXRefs xrefs=BELLATORModel.ChildModel.UOMTypeXRefs.getUOMsForUOMType(typeId);
		
						foreach (LRRUOMTypeXRef xref in xrefs)
						{
							try
							{
								// A multiplier that cannot be parsed throws; the exception is
								// caught, only reported through Debug.Assert, and the search moves
								// on to the next cross-reference.
								if (double.Parse(xref.Multiplier,SymConverter.Culture)==1)
								{
									refUOM=xref.UOM;
									break;
								}
							}
							catch(Exception exc)
							{
								System.Diagnostics.Debug.Assert(false,exc.Message,exc.StackTrace);
							}
						}

						bool isBaseUOMFound=false;
						bool generalException=false;
						if (refUOM != "")
						{
							isBaseUOMFound=true;
						}
	
						//New UCFS are generated for all Added UOMS&&UOMSType using reference UOM
						foreach (LRRUOM uomObj in uoms)
						{
							string uomTo = (uomObj.ID == null) ? "" : uomObj.ID.ToString(SymConverter.Culture);
							// The unit itself is skipped, and a pair already created for this row
							// is not built again.
							if (!uomId.Equals(uomTo) && !UCFVisited.Contains(uomId+ "|" +uomTo))
							{
								// Factors are looked up by a "from|to" key in both directions.
								// Each missing direction is created; each existing one has its
								// expression rewritten.
								LRRUCF ucfObjFT=BELLATORModel.ChildModel.UCFs.GetUCFByFromToComb(uomId+"|"+uomTo);
								LRRUCF ucfObjTF=BELLATORModel.ChildModel.UCFs.GetUCFByFromToComb(uomTo+"|"+uomId);
								if (ucfObjFT==null)
								{
									if (isBaseUOMFound)
									{
										LRRUCF ucf= new LRRUCF();
										string multiplier =record.Multiplier.ToString(SymConverter.Culture);
										string refUOMMult = BELLATORModel.ChildModel.UOMTypeXRefs.GetMultiplierForUOMID(uomTo,typeId);
										if (multiplier!=null && multiplier!="" && refUOMMult!=null && refUOMMult!="")
										{
											// The expression multiplies A by the other unit's
											// multiplier and divides by the changed unit's. For
											// example, a changed unit with "1000" and another unit
											// with "1" give "A*1/1000", and the reverse factor
											// below gets "A*1000/1".
											string formula1 = "A*"+refUOMMult+"/"+multiplier;
											ucf.ToUnit=uomTo;
											ucf.FromUnit=uomId;
											ucf.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											BELLATORFormula formula= new BELLATORFormula();
											// The factor refers to the formula by the formula's
											// ID, and the formula refers back through
											// SourceObjectID. Both are added to the model lists
											// and committed after the loop.
											ucf.ConversionFormula = formula.ID;
											// The conditional covers the whole concatenation, so
											// when the changed unit has no name the formula name
											// is empty.
											formula.FormulaName= (baseUOMObj.Name == null) ? "" :  baseUOMObj.Name.ToString(SymConverter.Culture)+"  to  "+((uomObj.Name == null) ? "" :  uomObj.Name.ToString(SymConverter.Culture));
											formula.Expression=formula1;
											formula.SourceCollectionName = "Valnoria.LightRidge.BusinessObjects.LRRUCF";
											formula.SourceObjectID = ucf.ID;
											formula.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											// Each new formula gets one parameter named A, the
											// name used in the expression. It is also collected in
											// newUcfParams for a commit of its own.
											BELLATORFormulaParam param= new BELLATORFormulaParam();
											param.FormulaID=formula.ID;
											param.ParamName = "A";
											param.SourceCollectioName = "Valnoria.LightRidge.BusinessObjects.LRRUCF";
											param.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											formula.Params.Add(param);
											UCFVisited.Add(uomId+"|"+uomTo);
											ucf.ConversionFormulaObj = formula;
											BELLATORModel.ChildModel.UCFs.Add(ucf);
											BELLATORModel.FormulasObj.Add(formula);
											newUcfParams.Add(param);
										}
										else
										{
											generalException=true;
										}
									}
									else
									{
										generalException=true;
									}
								}
								else
								{
									ucfObjFT=ucfObjFT;
									// The existing formula is found through the factor's
									// ConversionFormula ID; only its expression and user change
									// and no new objects are made. This path does not need the
									// reference unit.
									BELLATORFormula formulaFT = BELLATORModel.FormulasObj.GetFormulaObjFromID(ucfObjFT.ConversionFormula);
									string multiplier =record.Multiplier.ToString(SymConverter.Culture);
									string refUOMMult = BELLATORModel.ChildModel.UOMTypeXRefs.GetMultiplierForUOMID(uomTo,typeId);
									if (multiplier!=null && multiplier!="" && refUOMMult!=null && refUOMMult!="")
									{
										string formula1 = "A*"+refUOMMult+"/"+multiplier;
										formulaFT.Expression=formula1;
										formulaFT.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
									}
									else
									{
										generalException=true;
									}
								}
								if (ucfObjTF==null)
								{
									if (isBaseUOMFound)
									{
										LRRUCF ucf= new LRRUCF();
										string multiplier =record.Multiplier.ToString(SymConverter.Culture);
										string refUOMMult = BELLATORModel.ChildModel.UOMTypeXRefs.GetMultiplierForUOMID(uomTo,typeId);
										if (multiplier!=null && multiplier!="" && refUOMMult!=null && refUOMMult!="")
										{
											string formula2 = "A*"+multiplier+"/"+refUOMMult;
											
											// The reverse factor swaps the units and converts from
											// the other unit to the changed one, so its name is
											// also built the other way round.
											ucf.ToUnit=uomId;
											ucf.FromUnit=uomTo;
											ucf.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											BELLATORFormula formula= new BELLATORFormula();
											ucf.ConversionFormula = formula.ID;
											formula.FormulaName= (uomObj.Name == null) ? "" :  uomObj.Name.ToString(SymConverter.Culture)+"  to  "+((baseUOMObj.Name == null) ? "" :  baseUOMObj.Name.ToString(SymConverter.Culture));
											formula.Expression=formula2;
											formula.SourceCollectionName = "Valnoria.LightRidge.BusinessObjects.LRRUCF";
											formula.SourceObjectID = ucf.ID;
											formula.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											BELLATORFormulaParam param= new BELLATORFormulaParam();
											param.FormulaID=formula.ID;
											param.ParamName = "A";
											param.SourceCollectioName = "Valnoria.LightRidge.BusinessObjects.LRRUCF";
											formula.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
											formula.Params.Add(param);
											UCFVisited.Add(uomTo+"|"+uomId);
											ucf.ConversionFormulaObj = formula;
											BELLATORModel.ChildModel.UCFs.Add(ucf);
											BELLATORModel.FormulasObj.Add(formula);
											newUcfParams.Add(param);
										}
										else
										{
											generalException=true;
										}
									}
									else
									{
										generalException=true;
									}
								}
								else
								{
									ucfObjTF=ucfObjTF;
									// The existing reverse formula is rewritten the same way, and
									// here the factor's own UserID is also updated.
									BELLATORFormula formulaTF = BELLATORModel.FormulasObj.GetFormulaObjFromID(ucfObjTF.ConversionFormula);
									string multiplier =record.Multiplier.ToString(SymConverter.Culture);
									string refUOMMult = BELLATORModel.ChildModel.UOMTypeXRefs.GetMultiplierForUOMID(uomTo,typeId);
									if (multiplier!=null && multiplier!="" && refUOMMult!=null && refUOMMult!="")
									{
										string formula2 = "A*"+multiplier+"/"+refUOMMult;
										formulaTF.Expression=formula2;
										formulaTF.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
										ucfObjTF.UserID = (this._app.DBManagerObj.AccessControlModel.UserID == null) ? "" : this._app.DBManagerObj.AccessControlModel.UserID.ToString(SymConverter.Culture);
									}
									else
									{
										generalException=true;
									}
								}
							} 
						}
						// Set when a factor could not be built or rewritten because the reference
						// unit or a multiplier was missing. One error is logged per changed unit
						// row, with the type's name.
						if (generalException)
						{
							MessageLogger.Logger.LogMessage(typeof(UserControUOMTypeDefinition), "Base UOM or other multiplier(s) for UOM not found for UomType "+ BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(record.UOMType).Name +"! Some or all UCF cannot be generated for the addition/modification of UOM(Multiplier).", Logger.Level.ERROR);
						}
					}
					// New or edited factors and formulas are committed from the model lists, then
					// the parameters collected for new formulas.
					if (BELLATORModel.ChildModel.UCFs.GetChanges().Count>0)
					{
						this._app.DBManagerObj.CommitCollection(BELLATORModel.ChildModel.UCFs.GetChanges());
					}
					if (BELLATORModel.FormulasObj.GetChanges().Count>0)
					{	
						this._app.DBManagerObj.CommitCollection(BELLATORModel.FormulasObj.GetChanges());
					}
					if (newUcfParams.Count>0)
					{
						this._app.DBManagerObj.CommitCollection(newUcfParams.GetChanges());
						this._app.DBManagerObj.CommitCollection(origUcfParams.GetChanges());
					}
					BELLATORModel.ChildModel.UCFs.RefreshCollection();
					BELLATORModel.FormulasObj.RefreshCollection();
					uomChanges.RefreshCollection();
				}
			}
			// Both grids are reloaded inside BeginUpdate and EndUpdate. InitDataSource keeps the
			// current type, so the unit grid shows that type's units again.
			gridUOMTye.BeginUpdate();
			gridUOM.BeginUpdate();
			InitDataSource();
			BindGridgridUOMTye();
			BindGridgridUOM();
			_recordValueChanged = "0";
			gridUOMTye.EndUpdate(false);
			gridUOM.EndUpdate(false);
		}
        /// <summary>
        /// Interface members with an empty body do nothing on this screen.
        /// </summary>
        public void CopyMasterProperties()
        {
        }
        public void Paste()
        {
        }
        public void Copy()
        {
        }

        /// <summary>
        /// This method have been implemented in order to print the gridData
        /// </summary>
        public void Print()
        {
            // Only a grid whose current cell is active is printed, so nothing prints when neither
            // is active. PrintPreview makes the same call with true.
            if (this.gridUOM.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrintObj = new GridGroupingPrint();
                gridPrintObj.PrintData(this.gridUOM, false);
            }
            if (this.gridUOMTye.TableControl.CurrentCell.IsActive)
            {
                GridGroupingPrint gridPrintObj = new GridGroupingPrint();
                gridPrintObj.PrintData(this.gridUOMTye, false);
            }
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
        public bool SupportsSelectionPaste()
        {
            return true;
        }
        public void SelectionPaste()
        {
            // Selection paste goes to both grids, the unit grid first.
            SyncGridUtilities.PasteSelection(this.gridUOM);
            SyncGridUtilities.PasteSelection(this.gridUOMTye);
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
        /// These Supports methods tell the host which commands the screen offers. Copy, delete,
        /// arrange columns, master property copy and levels are reported as not offered.
        /// </summary>
        public bool SupportsCopy()
        {
            return false;
        }
        public bool SupportsPaste()
        {
            return true;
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
            return true;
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
            return true;
        }
        public bool SupportsMasterPropertiesCopy()
        {
            return false;
        }
        public bool SupportsInsertNewRows()
        {
            return true;
        }
        public bool SupportsImportToExcel()
        {
            return true;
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

        #region ILRRUIContainer Members

        /// <summary>
        /// Set and read by the host; the control itself only stores the value.
        /// </summary>
        public System.Windows.Forms.TabControl ParentTabControl
        {
            get { return _parentTabControl; }
            set { _parentTabControl = value; }
        }

        public System.Windows.Forms.TabPage ParentTabPage
        {
            get { return _parentTabPage; }
            set { _parentTabPage = value; }
        }
        #endregion

        /// <summary>
        /// Rebinds the unit grid to the current _bellatorUOMTypeXRefs without rebuilding its columns.
        /// Clearing the data source first forces the grid to take the new list.
        /// </summary>
        private void RefreshGridUOMs()
        {
            gridUOM.DataSource = null;
            Dictionary<string, SymForeignKeyFieldAttribute> keyFields;
            Dictionary<string, SymChildDataAttribute> childFields;
            BELLATORBusinessObjectUtilities.GetObjectInfo(_bellatorUOMTypeXRefs.ItemType, out keyFields, out childFields);
            Hashtable st = new Hashtable();
            foreach (string key in keyFields.Keys)
            {
                SymForeignKeyFieldAttribute att = keyFields[key];
                object coll = Activator.CreateInstance(att.CollectionType);
                _app.DBManagerObj.PopulateCollection(coll, false);
                st.Add(key, coll);
            } 
            // The foreign-key collections are loaded as in BindGridgridUOM, but the columns,
            // widths and UOM_Name settings made there are kept.
            gridUOM.DataSource = _bellatorUOMTypeXRefs;
            gridUOM.Engine.SourceListSet.Add("ParentTable", _bellatorUOMTypeXRefs);
           
        }
		/// <summary>
		/// Keeps the unit grid in step with the current type row. Entering a type with an ID
		/// filters the unit list to it, and entering the add-new row binds the list for a null
		/// type. Leaving a type row while unit values have changed offers to save first. Any
		/// exception is logged, not rethrown.
		/// </summary>
		private void gridUOMTye_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
			try
			{
				LRRUOMType selUOMTypeObj=null;
				// With no current row, or an empty type list, nothing is done.
				if (gridUOMTye.CurrencyManager.Position !=-1)
				{
					selUOMTypeObj=gridUOMTye.CurrencyManager.Current as LRRUOMType ;
					if (this.gridUOMTye.CurrencyManager.Count==0)
					{
						return;
					}
				}
				else
				{
					return;
				}
				if(e.Table.CurrentRecord!=null)
				{
					if (e.Record!=null && e.Action==CurrentRecordAction.EnterRecordComplete)
					{
						if (selUOMTypeObj != null)
						{
							string selectedUOMTypeID = (selUOMTypeObj.UOMTypeID == null) ? "" : selUOMTypeObj.UOMTypeID.ToString(SymConverter.Culture);
							if (selectedUOMTypeID != "")
							{
								// Filtering starts from the full _orgUOMTypeXRefs list every time.
								this._bellatorUOMTypeXRefs = this._orgUOMTypeXRefs;
								this._bellatorUOMTypeXRefs =this._bellatorUOMTypeXRefs.getUOMsForUOMType(selectedUOMTypeID);
								BindGridgridUOM();
								// The handler returns here, so the leave check below does not run
								// for this event.
								e.Cancel =true;
								return;
							}
						}
					}    
				}
				if(e.Table.CurrentRecord != null)
				{
					if ((e.Table.CurrentRecord).GetType()==typeof(GridAddNewRecord) && e.Action==CurrentRecordAction.EnterRecordCalled )
					{
						this._bellatorUOMTypeXRefs = this._orgUOMTypeXRefs;
						// The add-new row has no type ID yet, so the list for a null type is
						// bound.
						this._bellatorUOMTypeXRefs =this._bellatorUOMTypeXRefs.getUOMsForUOMType(null);
						BindGridgridUOM();
						return;
					}
				}
				if (gridUOMTye.CurrencyManager.Count>0)
				{
                    if (selUOMTypeObj != null)
                    {
                        // On leaving a type row with changed unit values, a yes/no prompt appears.
                        // Yes cancels the move and runs Save; No only clears the flag.
                        if (e.Action == CurrentRecordAction.LeaveRecordCalled)
                        {
							/*	The saving will not be called if only child table is modified. So if the user 
								clicks on another parent record the dirty checking will happen for the child table.
							 */
                            if (this._recordValueChanged=="1")
                            {
                                DialogResult result = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_SAVEINFO_QUESTION", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if(result==DialogResult.Yes)
                                {
									e.Cancel=true;
									Save();
                                }
                                else
                                    _recordValueChanged = "0";
                            }
                        }
                    }
                }
			}
			catch(Exception exc)
			{
				MessageLogger.Logger.LogMessage(typeof(UserControUOMTypeDefinition),"gridUOMTye_CurrentRecordContextChange Event :" +exc.Message,Logger.Level.ERROR);
			}      
		}
		/// <summary>
		/// Locks base types. On record rows, cells with a column index above 0 are grey and
		/// read-only when the type's Base is true, and white and editable otherwise, including rows
		/// with no type object. Column 0 is left as it is.
		/// </summary>
		private void gridUOMTye_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			if (((GridStyleInfoIdentity)e.TableCellIdentity).RowIndex != -1 && e.TableCellIdentity.DisplayElement is GridRecordRow)
			{
				LRRUOMType defObj=(e.TableCellIdentity.DisplayElement.ParentRecord.GetData()) as LRRUOMType;
				if (defObj!=null)
				{
					if (defObj.Base ==true)
					{
						if (((GridStyleInfoIdentity)e.TableCellIdentity).ColIndex>0)
						{
							e.Style.Interior = new Syncfusion.Drawing.BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.LightGray);
							e.Style.ReadOnly =true;
						}
					}
					else
					{
						if (((GridStyleInfoIdentity)e.TableCellIdentity).ColIndex>0)
						{
							e.Style.Interior = new Syncfusion.Drawing.BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.White);
							e.Style.ReadOnly =false;
						}
					}
				}
				else
				{
					if (((GridStyleInfoIdentity)e.TableCellIdentity).ColIndex>0)
					{
						e.Style.Interior = new Syncfusion.Drawing.BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.White);
						e.Style.ReadOnly =false;
					}
				}
			}
		}
		private void gridUOMTye_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
		}
		/// <summary>
		/// Confirms unit row deletions. Only a delete that follows a Delete key press shows the
		/// prompt, and the answer is kept in _isRecordeDel. An allowed delete sets _uomXRef so Save
		/// commits it; a refused one is cancelled.
		/// </summary>
		private void gridUOM_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if (this._isDeletePress)
			{
				DialogResult response = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
				if (response==DialogResult.Yes)
				{
					this._isRecordeDel=true;
				}
				else
				{
					this._isRecordeDel=false;
				}
				this._isDeletePress=false;
			}
			if (_isRecordeDel )
			{
				this._uomXRef=true;
			}
			else
			{
				e.Cancel=true;
			}
		}

		/// <summary>
		/// Any value change in the unit grid marks unit edits as unsaved, for the leave check in
		/// gridUOMTye_CurrentRecordContextChange.
		/// </summary>
		private void gridUOM_RecordValueChanged(object sender, Syncfusion.Grouping.RecordValueChangedEventArgs e)
		{
			this._recordValueChanged="1";
		}
		private void gridUOM_TableControlPrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPrepareViewStyleInfoEventArgs e)
		{
			
		}
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

        public void ClearSort()
        {

            // Sorting is cleared on both grids, the unit grid first.
            SyncGridUtilities.ClearSort(this.gridUOM);
            SyncGridUtilities.ClearSort(this.gridUOMTye);
        }
        public bool SupportsClearSort()
        {
            return true;
        }
		/// <summary>
		/// Base types can never be deleted from the grid. Other types go through the same prompt as
		/// unit rows, but an allowed type delete sets no flag: Save commits it with the other type
		/// changes.
		/// </summary>
		private void gridUOMTye_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			LRRUOMType defObj = (e.Record == null) ? null : e.Record.GetData() as LRRUOMType;
				
			if (defObj != null && defObj.Base)
			{
				e.Cancel=true;
			}
			else
			{
				if (this._isDeletePress)
				{
					DialogResult response = Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
					if (response==DialogResult.Yes)
					{
						this._isRecordeDel=true;
					}
					else
					{
						this._isRecordeDel=false;
					}
					this._isDeletePress=false;
				}
				if (!_isRecordeDel )
				{
					e.Cancel=true;
				}
			}

			
		}
		#region ILRRUIContainer Members


		public void CopyUOMTypes()
		{
		}
		public bool SupportsCopyUOMTypes()
		{
			return false;
		}
	
		public void PrintPreview()
		{
			// Same choice of grid as Print, but passes true to PrintData.
			if (this.gridUOM.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridPrintObj = new GridGroupingPrint();
				gridPrintObj.PrintData(this.gridUOM, true);
			}
			if (this.gridUOMTye.TableControl.CurrentCell.IsActive)
			{
				GridGroupingPrint gridPrintObj = new GridGroupingPrint();
				gridPrintObj.PrintData(this.gridUOMTye, true);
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
            // Page setup uses a new GridGroupingPrint and is not tied to either grid.
            GridGroupingPrint gridPrintObj = new GridGroupingPrint();
            gridPrintObj.PageSetUp();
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

        public bool PerformDirtyChk
        {
            get { return true; }
        }
		#endregion
        
	}//End of Class UserControUOMTypeDefinition
}//End of NameSpace
