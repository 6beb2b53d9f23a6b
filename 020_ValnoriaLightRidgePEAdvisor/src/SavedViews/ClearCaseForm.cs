/*
 * Shows the saved cases now loaded into the compare 1, compare 2 and reference mode slots, and
 * lets the user clear some of them. The constructor gets the shared application object, builds one
 * row per loaded case, then binds the rows with every row pre-selected in an unbound selection
 * column. On OK, each unselected row's open-case record for the current user is deleted. The
 * matching slots are reset to local data over the active data window, and those modes' property
 * values are reloaded from the database into the in-memory model before overrides and bindings are
 * reapplied.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.PEAdvisor.GridUtilities ;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.Database;
using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.TimerUtils;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// Summary description for ClearCaseForm.
	/// </summary>
	public class ClearCaseForm : System.Windows.Forms.Form
	{
		#region Member Variables 

		private System.Windows.Forms.Panel pnlGrid;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridClearCase;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Application-wide object read from the AppDomain; the mode slots, the active data window
		/// and the database manager are all reached through it.
		/// </summary>
		private BELLATORApp _bellatorApp ;
		/// <summary>
		/// Every saved case in the database, loaded in InitDataSource and then filtered in memory.
		/// </summary>
		private BELLATORSavedCases _bellatorSavedCases ;
		/// <summary>
		/// Only the cases held by a slot, one row per case; this is the grid's data source and the
		/// set of rows btnOk_Click can clear.
		/// </summary>
		private BELLATORClearCases _bellatorClearCases ;

		/// <summary>
		/// Selection column wired onto the grid in BindGrid; btnOk_Click asks it which rows were
		/// left unselected.
		/// </summary>
		GridUnBoundColumn _unBoundColumn;

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor

		//constructor
		public ClearCaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//for internationalization
			InternationalizationUtils.GetControlText(this, null);

			// Fetched with as, so this is null if the AppDomain holds no BELLATORApp;
			// InitDataSource and btnOk_Click both use it without a check.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			// Must run before BindGrid, which binds and pre-selects the _bellatorClearCases collection
			// built here.
			InitDataSource();
			BindGrid();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released on the disposing path; base.Dispose runs
			// either way.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClearCaseForm));
			this.pnlGrid = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.gridClearCase = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridClearCase)).BeginInit();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlGrid
			// 
			this.pnlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlGrid.Controls.Add(this.splitter1);
			this.pnlGrid.Controls.Add(this.gridClearCase);
			this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlGrid.Location = new System.Drawing.Point(0, 0);
			this.pnlGrid.Name = "pnlGrid";
			this.pnlGrid.Size = new System.Drawing.Size(470, 232);
			this.pnlGrid.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 227);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(468, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// gridClearCase
			// 
			this.gridClearCase.BackColor = System.Drawing.SystemColors.Window;
			this.gridClearCase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridClearCase.Location = new System.Drawing.Point(0, 0);
			this.gridClearCase.Name = "gridClearCase";
			this.gridClearCase.Size = new System.Drawing.Size(468, 230);
			this.gridClearCase.TabIndex = 0;
			this.gridClearCase.Text = "gridGroupingControl1";
			this.gridClearCase.VersionInfo = "3.301.0.0";
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOk);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 124);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(470, 40);
			this.pnlBottom.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(296, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Tag = "SID_OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// ClearCaseForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(470, 164);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClearCaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_CLEAR_CASE";
			this.pnlGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridClearCase)).EndInit();
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// To initialize required information for application.
		/// </summary>
		#region InitAppInfo

		private void InitDataSource()
		{		
			// The case IDs the three slots hold right now; a saved case that matches none of them
			// gets no row.
			string compare1CaseID = _bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.CaseID;
			string compare2CaseID = _bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.CaseID;
			string refCaseID = _bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.CaseID;

			_bellatorSavedCases = new BELLATORSavedCases() ;
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSavedCases);
			_bellatorClearCases = new BELLATORClearCases() ;
			foreach(BELLATORSavedCase objSavedCase in _bellatorSavedCases)
			{
				// A case held by more than one slot gives a single row with several flags set. For
				// example, a case that is both compare 1 and reference yields one row with
				// Compare1 and Reference true.
				if(objSavedCase.ID == compare1CaseID || objSavedCase.ID == refCaseID || objSavedCase.ID == compare2CaseID)
				{
					BELLATORClearCase objClearCase = new BELLATORClearCase();
					if(objSavedCase.ID == compare1CaseID)
					{
						objClearCase.SavedCaseID = objSavedCase.ID;			
						objClearCase.Name = objSavedCase.Name;
						objClearCase.Compare1 = true;
					}
					if(objSavedCase.ID == refCaseID)
					{
						objClearCase.SavedCaseID = objSavedCase.ID;			
						objClearCase.Name = objSavedCase.Name;
						objClearCase.Reference = true;
					}
					if(objSavedCase.ID == compare2CaseID)
					{
						objClearCase.SavedCaseID = objSavedCase.ID;			
						objClearCase.Name = objSavedCase.Name;
						objClearCase.Compare2 = true;
					}
					_bellatorClearCases.Add(objClearCase);

				}
			}
		}
		#endregion

		/// <summary>
		/// To bind a collection as datasource to grid
		/// </summary>
		#region BindGrid

		private void BindGrid()
		{
			// Layout stays suspended while columns and appearance are rebuilt, and is resumed at
			// the end of this method.
			gridClearCase.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(gridClearCase);			
			// Builds columns from the item type; they are replaced by the fixed set further down.
			SyncGridUtilities.InitializeGridColumns(gridClearCase, _bellatorClearCases.ItemType,null,true);
			gridClearCase.Appearance.AnyHeaderCell.Font.Bold = true;
			gridClearCase.Appearance.AnyHeaderCell.Interior=new BrushInfo(SystemColors.InactiveCaptionText);

			gridClearCase.BackColor = SystemColors.Window;
			gridClearCase.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior=new BrushInfo(SystemColors.InactiveCaptionText);
			gridClearCase.TableDescriptor.Appearance.AnyHeaderCell.Interior=new BrushInfo(SystemColors.ControlLight);
				
			gridClearCase.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			
			gridClearCase.TableDescriptor.Appearance.GroupCaptionCell.Interior=new BrushInfo(PatternStyle.None,SystemColors.WindowText, Color.RoyalBlue);

			// The caption wraps the grid's {RecordCount} placeholder in two localized strings, so
			// it shows how many cases are listed.
			gridClearCase.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_SAVED_CASES") + " {RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			gridClearCase.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			// Rows can't be added or removed; editing is allowed, but every data column is set
			// read-only below.
			gridClearCase.TableDescriptor.AllowNew = false;
			gridClearCase.TableDescriptor.AllowEdit = true;
			gridClearCase.TableDescriptor.AllowRemove = false;

			//
			// Add the child object collection to a SourceListSet
			//
			gridClearCase.SourceListSet.Add("Parent", _bellatorClearCases);
			//
			// Clear any left over Relations
			//
			gridClearCase.TableDescriptor.Relations.Clear();
			//
			// Bind the Parent collection 
			//
			gridClearCase.DataSource = null;
			gridClearCase.DataSource = _bellatorClearCases;

			// Replaces the generated columns with four fixed ones whose indexes 0 to 3 follow the
			// order of these Add calls, so the index-based settings below depend on that order.
			gridClearCase.TableDescriptor.Columns.Clear();
			gridClearCase.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_NAME"), "Name");
			gridClearCase.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridClearCase.TableDescriptor.Columns[0].Appearance.AnyRecordFieldCell.Interior=new BrushInfo(SystemColors.ControlLight);
			gridClearCase.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_COMAPARE1"), "Compare1");
			// The slot flags show as read-only check boxes; the only thing the user can change is
			// the selection column.
			gridClearCase.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			gridClearCase.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridClearCase.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.Interior=new BrushInfo(SystemColors.ControlLight);
			gridClearCase.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_COMAPARE2"), "Compare2");
			gridClearCase.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			gridClearCase.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridClearCase.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.Interior=new BrushInfo(SystemColors.ControlLight);
			gridClearCase.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_REFERENCE"), "Reference");
			gridClearCase.TableDescriptor.Columns[3].Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			gridClearCase.TableDescriptor.Columns[3].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridClearCase.TableDescriptor.Columns[3].Appearance.AnyRecordFieldCell.Interior=new BrushInfo(SystemColors.ControlLight);

			// The unbound column adds a per-row selection to the grid without changing
			// BELLATORClearCase.
			_unBoundColumn = new GridUnBoundColumn();
			_unBoundColumn.WireGrid(gridClearCase);
			// Every row starts selected, so nothing is cleared unless the user deselects it; with
			// no slotted cases the array is empty.
			object[] arrObject = new object[_bellatorClearCases.Count];    
			int i=0;
			foreach(BELLATORClearCase objClearCase in _bellatorClearCases)
			{
				arrObject[i] = objClearCase;
				i++;
			}

			_unBoundColumn.SetSelectedRecords(arrObject);	
			gridClearCase.ResumeLayout(true);
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null comes back as null, which concatenation then renders as empty
		/// text.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// btnOk carries DialogResult.OK, so this handler runs before the modal form closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
		
			// Each flag becomes true if any unselected row held that slot; the mode IDs stay null
			// for slots that aren't cleared.
			bool compare1 = false;
			bool refCase = false;
			bool compare2 = false;
			string compare1Mode = null;
			string refMode = null;
			string compare2Mode = null;

			// Wait cursor while the database work below runs.
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();

			HiPerfTimer timer = new HiPerfTimer();
			timer.Start();

			Logger.LogMessage("Clear Case Start Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.DEBUG);

			// Unselected rows are the cases to clear; if there are none, nothing is deleted, no
			// slot is reset and all three mode IDs stay null.
			object [] objt = _unBoundColumn.GetUnSelectedRecords();

			for(int i = 0; i<objt.GetLength(0) ; i++)
			{
				BELLATORClearCase objClearCase = objt.GetValue(i) as BELLATORClearCase;
				if(objClearCase.Compare1 == true)
					compare1 = true;
				if(objClearCase.Reference == true)
					refCase = true;
				if(objClearCase.Compare2 == true)
					compare2 = true;
				BELLATORSavedCaseUserMap objCaseUserMap = new BELLATORSavedCaseUserMap();
				// Loads the row linking this saved case to the current user, marks it deleted and
				// commits it; rows for other users of the same case are left alone.
				_bellatorApp.DBManagerObj.PopulateObject(objCaseUserMap, typeof(BELLATORSavedCaseUserMap), " where SavedCaseID = '"+EscapeSql(objClearCase.SavedCaseID)+ "' AND CaseOpenedByUserID = '"
					+ EscapeSql(_bellatorApp.DBManagerObj.AccessControlModel.UserID) + "'");
				objCaseUserMap.ObjectState = DBOperation.DELETED;
					
				_bellatorApp.DBManagerObj.CommitObject(objCaseUserMap);
			}

			// A cleared slot drops its case ID, switches to local data and takes its time range
			// from the active data window.
			if(compare1 == true) 
			{
				// The mode ID found for type "1" is what the property-value queries below filter
				// on.
				compare1Mode = BELLATORModel.ProjectModes.GetModeByType("1").ModeId;	/*Compare1*/
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source = SourceEnum.LOCAL;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.CaseID = "";
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
			}
			if(refCase == true) 
			{
				refMode = BELLATORModel.ProjectModes.GetModeByType("2").ModeId;		/*Reference*/
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.Source = SourceEnum.LOCAL;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.CaseID = "";
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
			}
			if(compare2 == true) 
			{
				compare2Mode = BELLATORModel.ProjectModes.GetModeByType("3").ModeId;	/*Compare2*/
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source = SourceEnum.LOCAL;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.CaseID = "";
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
			}
			bool clearOverrides = false;
			// Saved-case overrides are cleared only when one of the looked-up mode IDs equals "3";
			// a null ID never matches.
			if(compare1Mode == "3" || compare2Mode == "3" || refMode == "3")
			{
				clearOverrides = true;	
			}
			if(clearOverrides == true)
				_bellatorApp.OverridesWindow.ClearSavedCaseOverrides();
			BELLATORAggregatePropertyValues objAggImpArrForMode = new BELLATORAggregatePropertyValues();
			// All three queries use the same three-mode filter; a slot that wasn't cleared adds an
			// empty '' literal to the list.
			_bellatorApp.DBManagerObj.PopulateCollection(objAggImpArrForMode, " WHERE ModeID IN ('"+ EscapeSql(compare1Mode) +"','" + EscapeSql(refMode) + "','" + EscapeSql(compare2Mode) +"')");
			
			BELLATORSiteComponentPropertyValues objSiteCompImpArrForMode = new BELLATORSiteComponentPropertyValues();
			_bellatorApp.DBManagerObj.PopulateCollection(objSiteCompImpArrForMode, " WHERE ModeID IN ('"+ EscapeSql(compare1Mode) +"','" + EscapeSql(refMode) + "','" + EscapeSql(compare2Mode) +"')");
						
			BELLATORSiteGroupPropertyQualifierValues objSiteGrpCompImpArrForMode = new BELLATORSiteGroupPropertyQualifierValues();
			_bellatorApp.DBManagerObj.PopulateCollection(objSiteGrpCompImpArrForMode, " WHERE ModeID IN ('"+ EscapeSql(compare1Mode) +"','" + EscapeSql(refMode) + "','" + EscapeSql(compare2Mode) +"')");

			// Copies stored values onto in-memory objects with the same ID; rows with no in-memory
			// match are skipped, and nothing new is added to the model.
			foreach(BELLATORAggregatePropertyValue objAggPropVal in objAggImpArrForMode)
			{
				BELLATORAggregatePropertyValue objCurAggPropVal = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(objAggPropVal.ID);
				if(objCurAggPropVal != null)
				{
					objCurAggPropVal.PropertyValue = objAggPropVal.PropertyValue;
					objCurAggPropVal.ReadOnlyAccess = objAggPropVal.ReadOnlyAccess;
							
				}
			}
			foreach(BELLATORSiteComponentPropertyValue objSiteCompPropVal in objSiteCompImpArrForMode)
			{
				BELLATORSiteComponentPropertyValue objCurSiteCompPropVal = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(objSiteCompPropVal.ID);
				if(objCurSiteCompPropVal != null)
				{
					objCurSiteCompPropVal.ReadOnlyAccess = objSiteCompPropVal.ReadOnlyAccess;
					objCurSiteCompPropVal.IsEditable = objSiteCompPropVal.IsEditable;
					objCurSiteCompPropVal.PropertyValue = objSiteCompPropVal.PropertyValue;
				}
			}
			foreach(BELLATORSiteGroupPropertyQualifierValue objSiteCompPropVal in objSiteGrpCompImpArrForMode)
			{
				// Qualifier values are matched on SiteGroupPropertyQualifierValueID rather than
				// ID.
				BELLATORSiteGroupPropertyQualifierValue objCurSiteCompPropVal = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(objSiteCompPropVal.SiteGroupPropertyQualifierValueID);
				if(objCurSiteCompPropVal != null)
				{
					objCurSiteCompPropVal.ReadOnlyAccess = objSiteCompPropVal.ReadOnlyAccess;
					objCurSiteCompPropVal.IsEditable = objSiteCompPropVal.IsEditable;
					objCurSiteCompPropVal.PropertyValue = objSiteCompPropVal.PropertyValue;
				}
			}
			// Runs after all three copy loops, so overrides and then bindings are applied to the
			// reloaded values.
			_bellatorApp.ApplyOverrides();
			_bellatorApp.ApplyGroupOverrides();

			_bellatorApp.SetPropertyValueBinding();
			_bellatorApp.SetGroupPropertyValueBinding();
					
			Logger.LogMessage("Clear Case End Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.DEBUG);

			timer.Stop();
			// Logs the elapsed time from the timer started at the top of the handler, at debug
			// level like the start and end times.
			Logger.LogMessage("Clear Case Difference:" + timer.Duration.ToString(SymConverter.Culture), Logger.Level.DEBUG);
			Cursor.Hide();
		}
	}
}
