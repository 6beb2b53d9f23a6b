/*
 * Dialog that lists the formula overrides for one site-component property and lets the user add,
 * edit and delete them and choose which one is active; on OK it writes the result back to the
 * model and commits it through the application's DB manager. The property comes from the shared
 * BELLATORFormulaDataStore.SourceObjectID. InitDataSource loads that property's overrides into a
 * filtered collection and makes sure a default override exists. BindGrid then shows them, with an
 * unbound checkbox column marking the active one. Add and Edit open FormulaWindow modally and
 * reload through InitDataSource and BindGrid, while the cell-changing handler moves the check mark
 * and records the chosen override. The IsOverrided and IsEdit flags on the data store are set by
 * Add and Edit and cleared again when the dialog closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for OverrideFormulaWindow.
	/// </summary>
	public class OverrideFormulaWindow : System.Windows.Forms.Form
	{
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridFormulaOverrides;
		private System.Windows.Forms.Panel pnlRight;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		/// <summary>
		/// Overrides for the current SourceObjectID only; this is the grid's data source, and it is
		/// rebuilt on every InitDataSource call.
		/// </summary>
		private BELLATORFormulaOverrides _bellatorFormulaOverrides;
		/// <summary>
		/// Model-wide override collection from BELLATORModel.FormulaOverridesObj; new defaults and
		/// deletions are applied to it as well as to the filtered collection, and OK commits its
		/// changes.
		/// </summary>
		BELLATORFormulaOverrides _bellatorFormulaOverrideModelObject;
		private System.Windows.Forms.Button btnok;
		private System.Windows.Forms.Button btncancel;
		private BELLATORApp _app;
		/// <summary>
		/// Default override for the property's formula, either found in the collection or built by
		/// InitDataSource or AddDefaultFormula.
		/// </summary>
		private BELLATORFormulaOverride defaultFormula;
		/// <summary>
		/// Override the user last checked or opened for editing; OK copies its fields onto the
		/// property's formula.
		/// </summary>
		private BELLATORFormulaOverride activeFormulaOverride;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnDelete;
		private System.ComponentModel.Container components = null;
		private bool _isEdit = false;
		/// <summary>
		/// Checkbox column added to the grid by WireGrid; records passed to SetRecord with true are
		/// the ones shown as active, and GetSelectedRecords returns them.
		/// </summary>
		GridUnBoundColumn _unBound = new GridUnBoundColumn();
		/// <summary>
		/// Set when the user moves the active mark or when OK replaces a deleted active override
		/// with the default; together with IsEdit, it decides whether OK rewrites the property's
		/// formula.
		/// </summary>
		bool isActiveChanged = false;
		Hashtable bellatorFormuladatasource = new Hashtable();

		public OverrideFormulaWindow()
		{
			InitializeComponent();
			// Localizes the controls, whose Tag values hold SID_ resource keys.
			InternationalizationUtils.GetControlText(this, null);
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorFormulaOverrideModelObject = BELLATORModel.FormulaOverridesObj;
			// InitDataSource must run before BindGrid, because BindGrid binds to the collection
			// that InitDataSource assigns.
			InitDataSource();
			BindGrid();
		}

		/// <summary>
		/// Loads the overrides for the property in BELLATORFormulaDataStore.SourceObjectID and makes
		/// sure a default override exists for its formula. When none is active, the active mark
		/// goes to the default.
		/// </summary>
		private void InitDataSource()
		{
			string SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
			// FilterFormulasBySourceObjectID returns a new collection, so anything added later has
			// to go into both this collection and the model collection.
			_bellatorFormulaOverrides = BELLATORModel.FormulaOverridesObj.FilterFormulasBySourceObjectID(SourceObjectID);

			BELLATORSiteComponentPropertyValue propertyValueObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(SourceObjectID);

			if (propertyValueObj != null)
			{
				BELLATORFormula formulaObj = propertyValueObj.FormulaObj;
				// A non-null SourceObjectID means the formula is already tied to this property; a
				// null one means it still has to be registered in FormulasObj.
				if (formulaObj.SourceObjectID != null)
				{
					defaultFormula = _bellatorFormulaOverrides.GetDefaultFormulaObj(formulaObj.ID);
					// If AddDefaultFormula runs, it creates the default already active, so the
					// loop below finds an active override and setActiveFormulaOnUI is skipped.
					if (defaultFormula == null)
					{
						//Default must be created and added with default information
						AddDefaultFormula(SourceObjectID);
					}

					bool activeFormula = false;
					foreach (BELLATORFormulaOverride fo in _bellatorFormulaOverrides)
					{
						if (fo.IsActive)
						{
							activeFormula = true;
						}
					}

					// With no active override, this only puts the check mark on the default
					// override in the grid; IsActive on the objects stays false.
					if (!activeFormula)
						setActiveFormulaOnUI(formulaObj.ID);

					activeFormula = false;

				}
				else
				{

					// An existing default override found by source object supplies the ID, name
					// and description, so the new formula and its override share one FormulaID.
					BELLATORFormulaOverride def = _bellatorFormulaOverrides.GetDefaultFormulaObjbysourceobjectID(SourceObjectID);
					if (def != null)
					{
						//Create formula object with ID same as default Formula override
						formulaObj.ID = def.FormulaID;
						formulaObj.SourceObjectID = SourceObjectID;
						formulaObj.FormulaName = def.FormulaName;
						formulaObj.FormulaDescription = def.FormulaDescription;
						BELLATORModel.FormulasObj.Add(formulaObj);
						// ObjectState Add marks the formula for insertion when the model is
						// committed.
						formulaObj.ObjectState=Valnoria.Globals.Enums.DBOperation.Add;
					}
					else
					{
						// Only runs when the formula is not registered yet, so repeated reloads do
						// not add it twice.
						if (BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaObj.ID) == null)
						{
							BELLATORModel.FormulasObj.Add(formulaObj);
							formulaObj.SourceObjectID = SourceObjectID;
							formulaObj.FormulaName = "Default";
							formulaObj.FormulaDescription = "For internal implementation.Not to be used for calculation";
							formulaObj.ObjectState=Valnoria.Globals.Enums.DBOperation.Add;

							defaultFormula = _bellatorFormulaOverrides.GetDefaultFormulaObj(formulaObj.ID);
							if (defaultFormula == null)
							{
								BELLATORSiteComponentPropertyValue propertyValuesObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(SourceObjectID);

								// Builds the default override by copying each field of the
								// property's formula, in the same way AddDefaultFormula does.
								BELLATORFormula formula = propertyValuesObj.FormulaObj;
								defaultFormula = new BELLATORFormulaOverride();
								defaultFormula.FormulaID = formula.ID;
								defaultFormula.Expression = formula.Expression;
								defaultFormula.FormulaName = formula.FormulaName;
								defaultFormula.FormulaDescription = formula.FormulaDescription;
								defaultFormula.Params = formula.Params;
								defaultFormula.IsCustomFormula = formula.IsCustomFormula;
								defaultFormula.IsFormula = formula.IsFormula;
								defaultFormula.MethodName = formula.MethodName;
								defaultFormula.PostCalc = formula.PostCalc;
								defaultFormula.PreCalc = formula.PreCalc;
								defaultFormula.SourceCollectionName = formula.SourceCollectionName;
								defaultFormula.SourceLookUpPropertyID = formula.SourceLookUpPropertyID;
								defaultFormula.SourceLookUpQualifierID = formula.SourceLookUpQualifierID;
								defaultFormula.SourceObjectID = formula.SourceObjectID;
								defaultFormula.SourcePropertyID = formula.SourcePropertyID;
								defaultFormula.ModeID = formula.ModeID;
								defaultFormula.IsDefault = true;
								bool activeFormula = false;

								foreach (BELLATORFormulaOverride fo in _bellatorFormulaOverrides)
								{
									if (fo.IsActive)
									{
										activeFormula = true;
									}
								}

								// The new default becomes active only when no other override is
								// active, so at most one override is marked active by this path.
								if (!activeFormula)
								{
									defaultFormula.IsActive = true;
									_unBound.SetRecord(defaultFormula, true);
									setActiveFormulaOnUI(formulaObj.ID);
								}
								else
								{
									defaultFormula.IsActive = false;
								}
								activeFormula = false;
								// Added to both collections, so the grid shows it and OK's commit
								// includes it.
								_bellatorFormulaOverrides.Add(defaultFormula);

								_bellatorFormulaOverrideModelObject.Add(defaultFormula);
							}
						}
					}
				}
			}
		}
		//Default must be created with default information
		private void AddDefaultFormula(string sourceObjID)
		{

			BELLATORSiteComponentPropertyValue propertyValuesObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(sourceObjID);

			// Copies every formula field into a new override flagged IsDefault and IsActive,
			// checks it in the grid and adds it to the filtered and model collections.
			BELLATORFormula formula = propertyValuesObj.FormulaObj;
			defaultFormula = new BELLATORFormulaOverride();
			defaultFormula.FormulaID = formula.ID;
			defaultFormula.Expression = formula.Expression;
			defaultFormula.FormulaName = formula.FormulaName;
			defaultFormula.FormulaDescription = formula.FormulaDescription;
			defaultFormula.Params = formula.Params;
			defaultFormula.IsCustomFormula = formula.IsCustomFormula;
			defaultFormula.IsFormula = formula.IsFormula;
			defaultFormula.MethodName = formula.MethodName;
			defaultFormula.PostCalc = formula.PostCalc;
			defaultFormula.PreCalc = formula.PreCalc;
			defaultFormula.SourceCollectionName = formula.SourceCollectionName;
			defaultFormula.SourceLookUpPropertyID = formula.SourceLookUpPropertyID;
			defaultFormula.SourceLookUpQualifierID = formula.SourceLookUpQualifierID;
			defaultFormula.SourceObjectID = formula.SourceObjectID;
			defaultFormula.SourcePropertyID = formula.SourcePropertyID;
			defaultFormula.ModeID = formula.ModeID;
			defaultFormula.IsDefault = true;
			defaultFormula.IsActive = true;
			_unBound.SetRecord(defaultFormula, true);
			_bellatorFormulaOverrides.Add(defaultFormula);
			_bellatorFormulaOverrideModelObject.Add(defaultFormula);
		}

		private void BindGrid()
		{
			// Passing null for the column list exposes all properties of the override item type as
			// grid columns.
			GridUtilities.SyncGridUtilities.InitializeGridColumns(this.gridFormulaOverrides,
																			 this.gridFormulaOverrides.TableDescriptor,
																			 this._bellatorFormulaOverrides.ItemType,
																			 null /* all the columns can be accessed*/, true, null, null, true);

			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(this.gridFormulaOverrides);

			// {RecordCount} sits between the two localized strings as the grid's caption token for
			// the number of rows.
			this.gridFormulaOverrides.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_OVERRIDE_FORMULA") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridFormulaOverrides.TableDescriptor.AllowNew = false;

			//BindData

			this.gridFormulaOverrides.TableDescriptor.Relations.Clear();
			// Clearing DataSource before assigning it again makes the grid rebind, even when the
			// reloaded collection replaces one it already showed.
			this.gridFormulaOverrides.DataSource = null;
			this.gridFormulaOverrides.DataSource = _bellatorFormulaOverrides;

			//ChangeHeaderText of grid
			bool isFound = false;
			// Only the first active override is checked here, because the loop breaks at the first
			// match.
			foreach (BELLATORFormulaOverride fo in _bellatorFormulaOverrides)
			{
				if (fo.IsActive)
				{
					_unBound.SetRecord(fo, true);
					isFound = true;
					break;
				}
			}

			// The column is wired after SetRecord, so the grid picks up the check marks when the
			// column is attached.
			_unBound.WireGrid(gridFormulaOverrides);
			isFound = false;
			for (int i = 0; i < gridFormulaOverrides.TableDescriptor.Columns.Count; i++)
			{
				// The unbound column is found by its localized SID_SELECT name, and only its
				// header text is replaced with "IsActive".
				if (gridFormulaOverrides.TableDescriptor.Columns[i].Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
				{
					gridFormulaOverrides.TableDescriptor.Columns[i].HeaderText = "IsActive";

					break;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on an explicit Dispose, not during finalization.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OverrideFormulaWindow));
            this.gridFormulaOverrides = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnok = new System.Windows.Forms.Button();
            this.btncancel = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaOverrides)).BeginInit();
            this.pnlRight.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridFormulaOverrides
            // 
            this.gridFormulaOverrides.BackColor = System.Drawing.SystemColors.Window;
            this.gridFormulaOverrides.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFormulaOverrides.Location = new System.Drawing.Point(0, 0);
            this.gridFormulaOverrides.Name = "gridFormulaOverrides";
            this.gridFormulaOverrides.Size = new System.Drawing.Size(554, 261);
            this.gridFormulaOverrides.TabIndex = 0;
            this.gridFormulaOverrides.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row));
            this.gridFormulaOverrides.Text = "gridGroupingControl1";
            this.gridFormulaOverrides.VersionInfo = "3.301.0.0";
            this.gridFormulaOverrides.TableControlCurrentCellChanged += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(this.gridFormulaOverrides_TableControlCurrentCellChanged);
            this.gridFormulaOverrides.TableControlCurrentCellChanging += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventHandler(this.gridFormulaOverrides_TableControlCurrentCellChanging);
            // 
            // pnlRight
            // 
            this.pnlRight.Controls.Add(this.gridFormulaOverrides);
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRight.Location = new System.Drawing.Point(0, 0);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(554, 261);
            this.pnlRight.TabIndex = 1;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.btnAdd);
            this.pnlLeft.Controls.Add(this.btnEdit);
            this.pnlLeft.Controls.Add(this.btnDelete);
            this.pnlLeft.Controls.Add(this.btnok);
            this.pnlLeft.Controls.Add(this.btncancel);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlLeft.Location = new System.Drawing.Point(0, 264);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(554, 48);
            this.pnlLeft.TabIndex = 2;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(144, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Tag = "SID_ADD";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(224, 16);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Tag = "SID_EDIT";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(304, 16);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Tag = "SID_DELETE";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnok
            // 
            this.btnok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnok.Location = new System.Drawing.Point(392, 16);
            this.btnok.Name = "btnok";
            this.btnok.TabIndex = 2;
            this.btnok.Tag = "SID_OK";
            this.btnok.Click += new System.EventHandler(this.btnok_Click);
            // 
            // btncancel
            // 
            this.btncancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btncancel.Location = new System.Drawing.Point(472, 16);
            this.btncancel.Name = "btncancel";
            this.btncancel.TabIndex = 3;
            this.btncancel.Tag = "SID_CANCEL";
            this.btncancel.Click += new System.EventHandler(this.btncancel_Click);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 261);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(554, 3);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlRight);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 261);
            this.panel1.TabIndex = 6;
            // 
            // OverrideFormulaWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(554, 312);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OverrideFormulaWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_OVERRIDE_FORMULA";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OverrideFormulaWindow_Closing);
            this.Load += new System.EventHandler(this.OverrideFormulaWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridFormulaOverrides)).EndInit();
            this.pnlRight.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load handler wired by the designer; it has no body.
		/// </summary>
		private void OverrideFormulaWindow_Load(object sender, System.EventArgs e)
		{

		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// A blank formula that carries only the property's current formula ID, so
			// FormulaWindow creates an override for that formula.
			BELLATORFormula formulaObj = new BELLATORFormula();
			string SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
			BELLATORSiteComponentPropertyValue propertyValuesObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(SourceObjectID);

			BELLATORFormula formula = propertyValuesObj.FormulaObj;
			if (formula != null)
			{
				formulaObj.ID = formula.ID;
			}
			// Shared flag telling FormulaWindow it is creating an override instead of editing the
			// base formula.
			BELLATORFormulaDataStore.IsOverrided = true;
			FormulaWindow formulaWindow = new FormulaWindow(formulaObj);
			formulaWindow.ShowDialog();

			// Reloads after the modal dialog returns, so the new override appears in the grid.
			InitDataSource();
			BindGrid();

		}

		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this handler returns.
		/// </summary>
		private void btnok_Click(object sender, System.EventArgs e)
		{
			//In OK,The active override formula will be selected from model which can be commited to the database
			//For save operation
			if (activeFormulaOverride != null)
			{
				BELLATORModel.FormulaOverridesObj.SetActiveFormulaOverride(activeFormulaOverride);
			}


			// Only changes in this property's overrides decide whether anything is committed; if
			// there are none, the commit and refresh are skipped.
			BELLATORFormulaOverrides _bellatorFormulaOverridesChanges = _bellatorFormulaOverrides.GetChanges();

			if (_bellatorFormulaOverridesChanges.Count > 0)
			{
				//If a deleted entry is the active one,then the default formula should be chosen as 
				//the active one
				for (int i = 0; i < _bellatorFormulaOverridesChanges.Count; i++)
				{
					BELLATORFormulaOverride formulaOverride = _bellatorFormulaOverridesChanges[i];
					if (formulaOverride.ObjectState == Valnoria.Globals.Enums.DBOperation.Delete)
					{
						if (formulaOverride.IsActive)
						{
							// The replacement default is looked up by the deleted override's
							// FormulaID, so it belongs to the same formula.
							BELLATORFormulaOverride defaultFormulaOverride = this._bellatorFormulaOverrideModelObject.GetDefaultFormulaObj(formulaOverride.FormulaID);
							if (defaultFormulaOverride != null)
							{

								this._bellatorFormulaOverrideModelObject.SetActiveFormulaOverride(defaultFormulaOverride);
								activeFormulaOverride = defaultFormulaOverride;
								isActiveChanged = true;
								_unBound.SetRecord(defaultFormulaOverride, true);
								this.gridFormulaOverrides.Refresh();
							}
							// Removed from the model collection only after the default has been
							// activated. _bellatorFormulaOverrides is not touched here.
							this._bellatorFormulaOverrideModelObject.Remove(formulaOverride);
						}
					}
				}
				// Commits the model collection's changes, which include new defaults, added
				// overrides and deletions, and then refreshes it.
				_app.DBManagerObj.CommitCollection(_bellatorFormulaOverrideModelObject.GetChanges());
				_bellatorFormulaOverrideModelObject.RefreshCollection();
			}
			if (isActiveChanged || BELLATORFormulaDataStore.IsEdit)
			{
				string SourceObjectID = BELLATORFormulaDataStore.SourceObjectID;
				BELLATORSiteComponentPropertyValue propertyValuesObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(SourceObjectID);

				// Re-fetches the formula from FormulasObj by ID and assigns it back, so the
				// property and the formula collection hold the same object before its fields are
				// copied.
				BELLATORFormula formulaObj = BELLATORModel.FormulasObj.GetFormulaObjFromID(propertyValuesObj.FormulaObj.ID);
				propertyValuesObj.FormulaObj = formulaObj;

				object[] objs = _unBound.GetSelectedRecords();

				// The loop runs once for each checked record, and each pass copies from
				// activeFormulaOverride; if nothing is checked, the formula is left as it is.
				for (int i = 0; i < objs.Length; i++)
				{
					formulaObj.Expression = activeFormulaOverride.Expression;
					propertyValuesObj.FormulaObj.Expression = activeFormulaOverride.Expression;
					formulaObj.FormulaName = activeFormulaOverride.FormulaName;
					formulaObj.FormulaDescription = activeFormulaOverride.FormulaDescription;
					//Save change for Paramater table
					formulaObj.Params = activeFormulaOverride.Params;

					formulaObj.IsCustomFormula = activeFormulaOverride.IsCustomFormula;
					formulaObj.IsFormula = activeFormulaOverride.IsFormula;
					formulaObj.MethodName = activeFormulaOverride.MethodName;
					formulaObj.PostCalc = activeFormulaOverride.PostCalc;
					formulaObj.PreCalc = activeFormulaOverride.PreCalc;
					formulaObj.SourceCollectionName = activeFormulaOverride.SourceCollectionName;
					formulaObj.SourceLookUpPropertyID = activeFormulaOverride.SourceLookUpPropertyID;
					formulaObj.SourceLookUpQualifierID = activeFormulaOverride.SourceLookUpQualifierID;
					formulaObj.SourceObjectID = activeFormulaOverride.SourceObjectID;
					formulaObj.SourcePropertyID = activeFormulaOverride.SourcePropertyID;
					formulaObj.ModeID = activeFormulaOverride.ModeID;

					// IsOverrided is false when the default is active, so choosing the default
					// again marks the property as not overridden.
					if (activeFormulaOverride.IsDefault)
					{
						formulaObj.IsOverrided = false;
					}
					else
					{
						formulaObj.IsOverrided = true;
					}
				}
			}

			// The shared BELLATORFormulaDataStore flags outlive this dialog, so they are reset on OK,
			// on Cancel and on closing.
			BELLATORFormulaDataStore.IsOverrided = false;

		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{

			// Both flags stay set while FormulaWindow is open; IsEdit is cleared again for a
			// default record or when the dialog closes.
			BELLATORFormulaDataStore.IsEdit = true;
			BELLATORFormulaDataStore.IsOverrided = true;
			// Edit acts on the checked (active) records in the unbound column, not on the
			// highlighted row.
			object[] objs = this._unBound.GetSelectedRecords();
			for (int i = 0; i < objs.Length; i++)
			{
				BELLATORFormulaOverride formulaOverride = objs[i] as BELLATORFormulaOverride;
				if (!formulaOverride.IsDefault)
				{
					activeFormulaOverride = formulaOverride;
					// Fields of the override are copied onto a new BELLATORFormula, so
					// FormulaWindow shows the override's values without changing the property's
					// own formula.
					BELLATORFormulaParams paramObj = new BELLATORFormulaParams();
					// get the samples of the formula
					BELLATORFormula tempFormulaObj = new BELLATORFormula();
					tempFormulaObj.ID = formulaOverride.FormulaID;
					tempFormulaObj.Expression = formulaOverride.Expression;
					tempFormulaObj.SourceObjectID = formulaOverride.SourceObjectID;
					tempFormulaObj.UserID = formulaOverride.UserID;
					tempFormulaObj.FormulaName = formulaOverride.FormulaName;
					tempFormulaObj.FormulaDescription = formulaOverride.FormulaDescription;
					tempFormulaObj.ModeID = formulaOverride.ModeID;
					tempFormulaObj.IsFormula = formulaOverride.IsFormula;
					tempFormulaObj.IsCustomFormula = formulaOverride.IsCustomFormula;
					tempFormulaObj.MethodName = formulaOverride.MethodName;
					tempFormulaObj.PostCalc = formulaOverride.PostCalc;
					tempFormulaObj.PreCalc = formulaOverride.PreCalc;
					tempFormulaObj.SourceCollectionName = formulaOverride.SourceCollectionName;
					tempFormulaObj.SourceLookUpPropertyID = formulaOverride.SourceLookUpPropertyID;
					tempFormulaObj.SourceLookUpQualifierID = formulaOverride.SourceLookUpQualifierID;
					tempFormulaObj.SourcePropertyID = formulaOverride.SourcePropertyID;
					tempFormulaObj.Params = formulaOverride.Params;

					FormulaWindow formulaWindow = new FormulaWindow(tempFormulaObj);
					// FormulaOverrideObj gives FormulaWindow the override object itself, so its
					// edits can be applied to it.
					formulaWindow.FormulaOverrideObj = formulaOverride;
					formulaWindow.ShowDialog();
					// Reload after the modal window closes so the grid shows the edited values.
					InitDataSource();
					BindGrid();
				}
				else
				{
					// Default overrides cannot be edited, so IsEdit is cleared to keep OK from
					// treating this as an edit.
					BELLATORMessagBox.ShowMessage("SID_EDIT_DEFAULT_FORMULA_WARNING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					BELLATORFormulaDataStore.IsEdit = false;

				}
			}
		}

		/// <summary>
		/// Designer-wired handler with no body; the work is done in the Changing handler.
		/// </summary>
		private void gridFormulaOverrides_TableControlCurrentCellChanged(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventArgs e)
		{

		}



		/// <summary>
		/// Checks every active override and every default whose FormulaID matches; for example,
		/// with nothing active, only the matching default is checked.
		/// </summary>
		private void setActiveFormulaOnUI(string formulaID)
		{
			foreach (BELLATORFormulaOverride fo in _bellatorFormulaOverrides)
			{
				if (fo.IsActive || (fo.IsDefault && fo.FormulaID == formulaID))
				{
					_unBound.SetRecord(fo, true);
				}
			}
		}

		private void btncancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel; nothing in the model is undone here, and only
			// the flag is cleared.
			BELLATORFormulaDataStore.IsOverrided = false;
		}

		private void OverrideFormulaWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on any close, including OK and Cancel, so both shared flags are cleared
			// whichever way the dialog ends.
			BELLATORFormulaDataStore.IsOverrided = false;
			BELLATORFormulaDataStore.IsEdit = false;
		}

		private void gridFormulaOverrides_TableControlCurrentCellChanging(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCancelEventArgs e)
		{
			// The record of the row whose cell is changing is the candidate for the new active
			// override.
			BELLATORFormulaOverride neworrec = ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORFormulaOverride;
			// Assumed true and set back to false when the click lands on the record that is
			// already active.
			isActiveChanged = true;
			object[] objs = this._unBound.GetSelectedRecords();
			if (objs.Length > 0)
			{
				for (int i = 0; i < objs.Length; i++)
				{
					BELLATORFormulaOverride record = objs[i] as BELLATORFormulaOverride;
					// Clicking a different row unchecks the old active record and takes the new
					// one as active; the cell change itself is not cancelled here.
					if (record.ID != neworrec.ID)
					{
						_unBound.SetRecord(record, false);
						activeFormulaOverride = neworrec;
						this.gridFormulaOverrides.Refresh();
					}
					else if (neworrec.ID == neworrec.ID)
					{
						//active record cant be unselected
						isActiveChanged = false;
						// Cancelling keeps the only active record checked, so the user cannot
						// leave no override active.
						e.Inner.Cancel = true;
					}
				}
			}
			else
			{
				// With nothing checked yet, the clicked record is checked directly and becomes
				// active.
				_unBound.SetRecord(neworrec, true);
				activeFormulaOverride = neworrec;
				this.gridFormulaOverrides.Refresh();
			}
			// Ends the cell edit at once, so the checkbox change takes effect without leaving the
			// cell.
			e.TableControl.CurrentCell.Deactivate(false);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int firstRecord;
			int lastRecord;
			bool isDefault = false;
			// Delete needs an active current cell and exactly one selected range; otherwise the
			// click does nothing.
			if (gridFormulaOverrides.TableControl.CurrentCell.IsActive)
			{
				GridRangeInfoList selectedRanges = this.gridFormulaOverrides.TableControl.Model.SelectedRanges;
				if (selectedRanges.Count == 1)
				{
					GridRangeInfo range = selectedRanges.ActiveRange;
					int rowCount = range.Height;
					if (this.gridFormulaOverrides.TopLevelGroupOptions.ShowFilterBar)
					{
						// Grid rows above the data are skipped: 4 with the filter bar and 3
						// without. For example, rows 5–6 without the filter bar give records 2–3,
						// with rowCount 2.
						firstRecord = (range.Top - 4);
						lastRecord = (range.Bottom - 4);
					}
					else
					{
						firstRecord = (range.Top - 3);
						lastRecord = (range.Bottom - 3);
					}
					int rowsLeft;
					// Walks from the bottom of the range (lastRecord) upward, so each removal leaves the
					// indexes of the rows still to be visited unchanged.
					for (rowsLeft = rowCount; rowsLeft > 0; rowsLeft--)
					{
						// Visits lastRecord down to firstRecord; if any default is in the range,
						// the whole delete is stopped after one warning.
						object recordData = this.gridFormulaOverrides.TableModel.Table.Records[firstRecord + rowsLeft - 1].GetData();
						BELLATORFormulaOverride record = recordData as BELLATORFormulaOverride;
						if (record.IsDefault)
						{
							BELLATORMessagBox.ShowMessage("SID_EDIT_DEFAULT_FORMULA_WARNING", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							isDefault = true;
							break;
						}
					}
					if (!isDefault)
					{
						DialogResult resutl = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (resutl == DialogResult.Yes)
						{
							for (rowsLeft = rowCount; rowsLeft > 0; rowsLeft--)
							{
								try
								{
									// Removes the record at lastRecord and then moves up; in the
									// example it removes record 3 and then record 2, taking each
									// from both the filtered and the model collections.
									object recordData = this.gridFormulaOverrides.TableModel.Table.Records[lastRecord].GetData();
									this._bellatorFormulaOverrides.Remove(recordData);
									BELLATORModel.FormulaOverridesObj.Remove(recordData);
									lastRecord--;
								}
								catch
								{
								}
							}
							// Clears the grid selection after a confirmed delete.
							selectedRanges.Clear();
						}
						else
						{
							return;
						}

					}
				}
			}
		}


	}
}
