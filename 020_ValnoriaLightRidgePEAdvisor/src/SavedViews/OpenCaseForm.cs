/*
 * Lets the user pick a saved case from a grid and apply it to the running application, or delete
 * one of their own cases. The constructor loads the saved cases and the open-history rows through
 * the database manager, keeps only the current user's cases plus published ones, and binds them to
 * the grid. A cell click stores the grid's current row as the selection. OK pushes that case into
 * the three time-window mode slots, copies its stored property values onto the live model objects,
 * and records that this user opened it. Deleting a row goes through RecordDeleting, which reads a
 * flag set by ProcessCmdKey to decide whether to ask for confirmation.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using System.Resources;
using Valnoria.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor;


using Valnoria.Utils.TimerUtils;

namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// Modal picker: btnOk and btnCancel carry DialogResult values, so either button closes the
	/// form after its Click handler runs.
	/// </summary>
	public class OpenCaseForm : System.Windows.Forms.Form
	{
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSavedCase;
		private System.Windows.Forms.Panel pnlGrid;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Application object read from the AppDomain in the constructor; every database call and
		/// time-window update goes through it.
		/// </summary>
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Every saved case returned by the database manager, before the visibility filter in
		/// InitDataSource.
		/// </summary>
		private BELLATORSavedCases _bellatorSavedCases;
		/// <summary>
		/// Filtered list bound to the grid: cases the current user owns plus published cases.
		/// </summary>
		private BELLATORSavedCases _savedCases;
		private BELLATORSavedCase _selectedCase;
		/// <summary>
		/// Open-history rows (case ID, opening user ID), read once when the form is built; both OK
		/// and the delete check consult this in-memory list.
		/// </summary>
		private BELLATORSavedCaseUserMaps _savedCaseUserMaps;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by ProcessCmdKey when Delete is pressed and cleared once RecordDeleting has asked
		/// for confirmation.
		/// </summary>
		private bool _isDeletePress = false;
		/// <summary>
		/// Last confirmation answer. It is kept between deletions, so a RecordDeleting call not
		/// preceded by a Delete key press reuses the previous answer.
		/// </summary>
		private bool _isRecordeDel = false;

		public OpenCaseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent so the controls it localizes already exist.
			InternationalizationUtils.GetControlText(this, null);

			// The as-cast gives null if no "AppObject" is stored, and InitDataSource dereferences
			// the result at once, so the object must be registered before this form is created.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// Order matters: BindGrid binds _savedCases, which only exists after InitDataSource
			// has filled it.
			InitDataSource();
			BindGrid();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OpenCaseForm));

			gridSavedCase = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			pnlGrid = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			pnlBottom = new System.Windows.Forms.Panel();
			btnCancel = new System.Windows.Forms.Button();
			btnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)this.gridSavedCase).BeginInit();
			pnlGrid.SuspendLayout();
			pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridSavedCase
			// 
			this.gridSavedCase.BackColor = System.Drawing.SystemColors.Window;
			this.gridSavedCase.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridSavedCase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSavedCase.Location = new System.Drawing.Point(0, 0);
			this.gridSavedCase.Name = "gridSavedCase";
			this.gridSavedCase.Size = new System.Drawing.Size(468, 114);
			this.gridSavedCase.TabIndex = 0;
			this.gridSavedCase.TableDescriptor.AllowEdit = false;
			this.gridSavedCase.TableDescriptor.AllowNew = false;
			this.gridSavedCase.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row));
			this.gridSavedCase.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridSavedCase.Text = "gridGroupingControl1";
			this.gridSavedCase.VersionInfo = "3.301.0.0";
			gridSavedCase.TableControlCellClick += new GridTableControlCellClickEventHandler(gridSavedCase_TableControlCellClick);
			// 
			// pnlGrid
			// 
			pnlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			pnlGrid.Controls.AddRange(new System.Windows.Forms.Control[] {
									this.splitter1,
									this.gridSavedCase});
			pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			pnlGrid.Location = new System.Drawing.Point(0, 0);
			pnlGrid.Name = "pnlGrid";
			pnlGrid.Size = new System.Drawing.Size(470, 116);
			pnlGrid.TabIndex = 1;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Enabled = false;
			this.splitter1.Location = new System.Drawing.Point(0, 111);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(468, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// pnlBottom
			// 
			pnlBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
									btnCancel,
									btnOk});
			pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			pnlBottom.Location = new System.Drawing.Point(0, 116);
			pnlBottom.Name = "pnlBottom";
			pnlBottom.Size = new System.Drawing.Size(470, 48);
			pnlBottom.TabIndex = 2;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(390, 16);
			btnCancel.Name = "btnCancel";
			btnCancel.TabIndex = 1;
			btnCancel.Tag = "SID_CANCEL";
			// 
			// btnOk
			// 
			btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(302, 16);
			btnOk.Name = "btnOk";
			btnOk.TabIndex = 0;
			btnOk.Tag = "SID_OK";
			btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// OpenCaseForm
			// 
			this.AcceptButton = btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(470, 164);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
										   pnlGrid,
										   pnlBottom});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenCaseForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_OPEN_CASE";
			((System.ComponentModel.ISupportInitialize)this.gridSavedCase).EndInit();
			pnlGrid.ResumeLayout(false);
			pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void InitDataSource()
		{
			_bellatorSavedCases = new BELLATORSavedCases();
			_bellatorApp.DBManagerObj.PopulateCollection(_bellatorSavedCases);

			_savedCaseUserMaps = new BELLATORSavedCaseUserMaps();
			_bellatorApp.DBManagerObj.PopulateCollection(_savedCaseUserMaps);

			_savedCases = new BELLATORSavedCases();

			// Example: a case owned by another user is shown only if IsPublished is true; the
			// user's own cases are always shown, published or not.
			foreach(BELLATORSavedCase savedCase in _bellatorSavedCases)
			{
				if (savedCase.UserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID || savedCase.IsPublished)
				{
					_savedCases.Add(savedCase);
				}
			}
		}

		private void BindGrid()
		{
			gridSavedCase.SuspendLayout();

			GridUtilities.SyncGridUtilities.InitializeGridLookAndFeel(gridSavedCase);

			// Creates the grid columns from the bound collection's item type before the data
			// source is assigned below.
			GridUtilities.SyncGridUtilities.InitializeGridColumns(gridSavedCase, _savedCases.ItemType, null, true, null);

			gridSavedCase.Appearance.AnyHeaderCell.Font.Bold = true;
			gridSavedCase.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			gridSavedCase.BackColor = SystemColors.Window;

			gridSavedCase.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			gridSavedCase.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);
				
			gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
			// The {RecordCount} token stays in the text so the grouping grid can put the record
			// count into the caption.
			gridSavedCase.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_SAVED_CASES") + " {RecordCount}" +" "+BELLATORHeaderText.GetHeaderString("SID_ITEMS");

				gridSavedCase.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;

			
			gridSavedCase.TableDescriptor.AllowNew = false;
			gridSavedCase.TableDescriptor.AllowEdit = false;

			// Enable deleting
			gridSavedCase.TableDescriptor.AllowRemove = true;

			// Registers the list under "Parent", clears any relations and resets DataSource to
			// null before assigning, so the assignment always rebinds the grid to _savedCases.
			gridSavedCase.SourceListSet.Add("Parent", _savedCases);
			gridSavedCase.TableDescriptor.Relations.Clear();
			gridSavedCase.DataSource = null;
			gridSavedCase.DataSource = _savedCases;

			gridSavedCase.ResumeLayout(true);
			// Hooked after binding, so every row removal the grid attempts goes through the owner
			// and open-history checks.
			gridSavedCase.TableDescriptor.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(TableDescriptor_RecordDeleting);
		}

		/// <summary>
		/// Holds the row chosen by the last cell click; RecordDeleting clears it after a successful
		/// delete.
		/// </summary>
		private BELLATORSavedCase SelectedCase
		{
			get
			{
				return _selectedCase;
			}
			set
			{
				_selectedCase = value;
			}
		}

		/// <summary>
		/// Applies the selected case. Each section depends on the previous one: pending overrides
		/// are settled first, then the mode slots, then the saved values, and the open history is
		/// written last.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With nothing selected nothing is applied, yet btnOk's DialogResult still closes the
			// dialog with OK.
			if(SelectedCase == null)
				return;

			// Only pending changes count; answering No leaves them uncommitted but still pending
			// in the model.
			BELLATOROverrides changedOverrides = BELLATORModel.ChildModel.Overrides.GetChanges();
			BELLATORGroupOverrides changedGroupOverrides = BELLATORModel.ChildModel.GroupOverrides.GetChanges();

			if (changedOverrides.Count>0 || changedGroupOverrides.Count>0)
			{
				DialogResult dr = MessageBox.Show("Do you want to save overrides ?", "Save Overrides", MessageBoxButtons.YesNo);
				if (dr == DialogResult.Yes)
				{
					if (changedOverrides.Count > 0)
						_bellatorApp.DBManagerObj.CommitCollection(changedOverrides);

					if (changedGroupOverrides.Count > 0)
						_bellatorApp.DBManagerObj.CommitCollection(changedGroupOverrides);
				}
			}

			// Alias used by the value-restoring loops, which read IsDynamic from it.
			BELLATORSavedCase case1 = SelectedCase;
			string caseID = case1.ID;

			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();				

			// A case this user has already opened is applied again, but no new map row is written
			// for it unless the open history is cleared below.
			bool alreadyOpened = false;
			foreach(BELLATORSavedCaseUserMap savedCaseUserMap in _savedCaseUserMaps)
			{
				if (savedCaseUserMap.SavedCaseID == caseID && 
					savedCaseUserMap.CaseOpenedByUserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
				{
					alreadyOpened = true;
					break;
				}
			}


			#region Performance
			// Times the whole apply step; the duration is logged at the end together with the
			// start and end timestamps.
			HiPerfTimer performTester1 = new HiPerfTimer();
			performTester1.Start();

			Logger.LogMessage("Open Case Start Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.INFO);
			#endregion
			
			#region 01 WindowsModes_01 - Presentation merger between perf window settings and cases
			// Set Compare1 window parameters
			if (SelectedCase.Compare1)
			{					
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.CaseID = SelectedCase.ID;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.CaseName = SelectedCase.Name;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.StartTime = SelectedCase.StartTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.EndTime = SelectedCase.EndTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source = SourceEnum.REMOTE;
			}
			else
			{
				// Slots the case doesn't fill keep a REMOTE or LIVE source untouched. Any other
				// source is reset to the active data window and marked LOCAL. Example: with
				// Compare1 false and Source LIVE, Compare1 stays as it is.
				if (_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source != SourceEnum.REMOTE && 
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source != SourceEnum.LIVE)
				{
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare1Mode.Source = SourceEnum.LOCAL;
				}
			}

			// Set ref window parameters
			if (SelectedCase.Reference)
			{
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.CaseID = SelectedCase.ID;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.CaseName = SelectedCase.Name;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.StartTime = SelectedCase.StartTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.EndTime = SelectedCase.EndTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.Source = SourceEnum.REMOTE;
			}
			else
			{
				// Same fallback as Compare1: only a slot that is neither REMOTE nor LIVE is moved
				// to the active data window.
				if (_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.Source != SourceEnum.REMOTE && 
					_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.Source != SourceEnum.LIVE)
				{
					_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.RefMode.Source = SourceEnum.LOCAL;
				}
			}

			// Set Compare2 window parameters
			if (SelectedCase.Compare2)
			{
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.CaseID = SelectedCase.ID;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.CaseName = SelectedCase.Name;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.StartTime = SelectedCase.StartTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.EndTime = SelectedCase.EndTime;
				_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source = SourceEnum.REMOTE;
			}
			else
			{
				// Same fallback as the other two slots.
				if (_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source != SourceEnum.REMOTE && 
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source != SourceEnum.LIVE)
				{
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.StartTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.StartTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.EndTime = _bellatorApp.ActiveRunControlSet.DataWindowObj.EndTimeValue;
					_bellatorApp.TimeWindowObj.ModeSlotsObj.Compare2Mode.Source = SourceEnum.LOCAL;
				}				
			}
			#endregion

			#region 02 AggregatePropertyValues_12_06
			// Doubles single quotes so the ID can sit inside the quoted SQL filters below; for
			// example, a'b becomes a''b, and a null ID becomes an empty string.
			string safeCaseID = (caseID ?? string.Empty).Replace("'", "''");

			// Get all saved values for this case
			BELLATORAggregatePropertyValueSavedCases bellatorAggregateProps = new BELLATORAggregatePropertyValueSavedCases();
			// Each of the three queries loads only the rows saved for this case.
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorAggregateProps, " where SavedCaseID = '" + safeCaseID + "'");

			BELLATORSiteComponentPropertyValueSavedCases bellatorSiteCompProps = new BELLATORSiteComponentPropertyValueSavedCases();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSiteCompProps, " where SavedCaseID = '" + safeCaseID + "'");

			BELLATORSiteGroupPropertyQualifierValueSavedCases bellatorSiteGrpPropQuals = new BELLATORSiteGroupPropertyQualifierValueSavedCases();
			_bellatorApp.DBManagerObj.PopulateCollection(bellatorSiteGrpPropQuals, " where SavedCaseID = '" + safeCaseID + "'");

			// Fetch values from AggregatePropertyValueSavedCase and assign to AggregatePropertyValue
			foreach(BELLATORAggregatePropertyValueSavedCase aps in bellatorAggregateProps)
			{
				string aggPropID = aps.AggregateID;
				string modeID = null;

				// A non-dynamic case stores a mode type, which is resolved to the project's mode
				// ID for that type. A dynamic case stores the mode ID itself.
				if (! case1.IsDynamic)
				{
					string modeTypeID = aps.ModeTypeID;
					modeID = BELLATORModel.ProjectModes.GetModeByType(modeTypeID).ModeId;
				}
				else
				{
					modeID = aps.ModeID;
				}

				BELLATORAggregateProperty bellatorAggregateProp = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(aggPropID);
				BELLATORAggregatePropertyValue bellatorAggrPropVal = bellatorAggregateProp.GetValueObjectForPropertyMode(modeID);

				// A property with no value object for the resolved mode is skipped.
				if (bellatorAggrPropVal != null)
					bellatorAggrPropVal.PropertyValue = aps.PropertyValue;
			}
			#endregion
			#region 03 20_03_SiteComponentPropertyValues
			// Fetch values from SiteComponentPropertyValueSavedCase and assign to SiteComponentPropertyValue
			foreach(BELLATORSiteComponentPropertyValueSavedCase ss in bellatorSiteCompProps)
			{
				string siteComponentPropID = ss.SiteComponentPropertyID;
				string modeID = null;

				if (! case1.IsDynamic)
				{
					string modeTypeID = ss.ModeTypeID;
					modeID = BELLATORModel.ProjectModes.GetModeByType(modeTypeID).ModeId;
				}
				else
				{
					modeID = ss.ModeID;
				}

				List<IPropertyValue> propValues = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(siteComponentPropID);

				if (propValues != null)
				{
					// Every value of the property is checked, and only the one whose ModeID
					// matches the resolved mode is overwritten.
					for(int i = 0; i < propValues.Count; i++)
					{
						// The as-cast yields null for values of another type, and the next line
						// dereferences it, so every value returned for a site component property
						// ID must be an BELLATORSiteComponentPropertyValue.
						BELLATORSiteComponentPropertyValue bellatorPropValue = propValues[i] as BELLATORSiteComponentPropertyValue;

						if (bellatorPropValue.ModeID == modeID)
						{
							// Values restored from a non-dynamic case are locked against editing;
							// dynamic-case values stay editable.
							if (! case1.IsDynamic)
							{
								bellatorPropValue.ReadOnlyAccess = true;
								bellatorPropValue.IsEditable = false;
							}

							bellatorPropValue.PropertyValue = ss.PropertyValue;
							// For mode ID "1" the direct binding is also removed. Cascaded
							// bindings are removed for every matched value, taking its override
							// flag into account.
							if (modeID == "1")
								_bellatorApp.RemoveBinding(bellatorPropValue);
                            _bellatorApp.RemoveCascadedBindings(bellatorPropValue, bellatorPropValue.IsOverrided);
						}
					}
				}
			}
			#endregion

			#region 04 _SiteGroupPropertyQualifierValue
			// Fetch values from SiteGroupPropertyQualifierValueSavedCase and assign to SiteGroupPropertyQualifierValue
			foreach(BELLATORSiteGroupPropertyQualifierValueSavedCase lookup in bellatorSiteGrpPropQuals)
			{
				string lookupPropID = lookup.LookUpPropertiesID;
				string siteGrpPropID = lookup.GroupPropertyID;
				string lookupQualifierID = lookup.LookUpQualifierID;
				string siteGrpPropQualID = lookup.QualifierID;
				string modeID = null;

				if (! case1.IsDynamic)
				{
					string modeTypeID = lookup.ModeTypeID;
					modeID = BELLATORModel.ProjectModes.GetModeByType(modeTypeID).ModeId;
				}
				else
				{
					modeID = lookup.ModeID;
				}

				// The target qualifier value is looked up by group property, lookup property,
				// qualifier and mode together; if no object matches, the saved row is skipped.
				BELLATORSiteGroupPropertyQualifierValue bellatorSiteGrpPropQual = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForPropertyMode(siteGrpPropID, lookupPropID, siteGrpPropQualID, modeID);
				if (bellatorSiteGrpPropQual != null)
				{
					// Same locking rule as for site component values.
					if (! case1.IsDynamic)
					{
						bellatorSiteGrpPropQual.ReadOnlyAccess = true;
						bellatorSiteGrpPropQual.IsEditable = false;
					}

					bellatorSiteGrpPropQual.PropertyValue = lookup.PropertyValue;
					if (modeID == "1")
						_bellatorApp.RemoveGroupPropBinding(bellatorSiteGrpPropQual);
					_bellatorApp.RemoveCascadedBindings(bellatorSiteGrpPropQual, 
						bellatorSiteGrpPropQual.GroupPropertyID, 
						bellatorSiteGrpPropQual.LookUpPropertiesID, 
						bellatorSiteGrpPropQual.QualifierID, 
						bellatorSiteGrpPropQual.IsOverrided);
				}
			}
			#endregion

			#region 05 ClearSavedCaseUserMap
			// Only a case that fills all three slots clears the open history, and only this
			// user's rows of it: other users' opens still block deleting their cases. This runs
			// before the new map row is committed, so the row for this open survives.
			if (SelectedCase.Compare1 && SelectedCase.Reference && SelectedCase.Compare2)
			{
				// Collects this user's rows from the in-memory history for a single batch delete.
				BELLATORSavedCaseUserMaps userMaps = new BELLATORSavedCaseUserMaps();
				foreach(BELLATORSavedCaseUserMap savedCaseUserMap in _savedCaseUserMaps)
				{
					if (savedCaseUserMap.CaseOpenedByUserID == _bellatorApp.DBManagerObj.AccessControlModel.UserID)
						userMaps.Add(savedCaseUserMap);
				}
				_bellatorApp.DBManagerObj.ExecuteBatchDelete(userMaps);
				// Forces a fresh map row below even if this case was opened before.
				alreadyOpened = false;
			}
			#endregion

			// Recording the open is what later blocks the owner from deleting the case; a second
			// open by the same user writes no extra row.
			if (!alreadyOpened)
			{
				// Marked as Add so CommitObject inserts it.
				BELLATORSavedCaseUserMap userMap = new BELLATORSavedCaseUserMap();
				userMap.SavedCaseID = caseID;
				userMap.CaseOpenedByUserID = _bellatorApp.DBManagerObj.AccessControlModel.UserID;
				userMap.ObjectState = Valnoria.Globals.Enums.DBOperation.Add;
				_bellatorApp.DBManagerObj.CommitObject(userMap);
			}

			Logger.LogMessage("Open Case End Time:" + DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss", SymConverter.Culture), Logger.Level.INFO);

			performTester1.Stop();

			Logger.LogMessage("Open Case Difference:" + performTester1.Duration.ToString(SymConverter.Culture), Logger.Level.INFO);

			Cursor.Hide();
		}

		/// <summary>
		/// Selection follows the grid's current record rather than the clicked cell; if the current
		/// item isn't a saved case, SelectedCase becomes null.
		/// </summary>
		private void gridSavedCase_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			CurrencyManager myManager = (CurrencyManager)gridSavedCase.BindingContext[gridSavedCase.DataSource];
			SelectedCase = myManager.Current as BELLATORSavedCase;
		}

		/// <summary>
		/// Only records that Delete was pressed; the key still reaches the grid through the base
		/// call, and the grid then raises RecordDeleting.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.Delete)
			{
				_isDeletePress = true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void TableDescriptor_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			// The case is taken from the currency manager's current item, not from the event's
			// record. When it isn't a saved case, nothing below runs and the removal is not
			// cancelled.
			CurrencyManager myManager = (CurrencyManager)gridSavedCase.BindingContext[gridSavedCase.DataSource];
			BELLATORSavedCase savedcase = myManager.Current as BELLATORSavedCase;

			if (savedcase!=null)
			{
				bool status=false;
				// Only the owner may delete. Any open-history row for the case, by any user,
				// blocks deletion.
				if(savedcase.UserID==_bellatorApp.DBManagerObj.AccessControlModel.UserID)
				{
					foreach(BELLATORSavedCaseUserMap savedCaseUserMap in _savedCaseUserMaps)
					{
						if (savedCaseUserMap.SavedCaseID==savedcase.ID)
						{
							status=true;
							break;
						}

					}
					if(status==true)
					{
						System.Windows.Forms.MessageBox.Show(this,"Case has been opened. Cannot Delete the case.","",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						e.Cancel=true;
					}
					else
					{
						// The confirmation is asked only when the removal came from a Delete key
						// press; the flag is cleared afterwards so each key press asks once.
						if(_isDeletePress==true)
						{
							DialogResult result=Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question);

							if(result==DialogResult.Yes)
							{
								_isRecordeDel=true;
							}
							else
							{
								_isRecordeDel=false;
							}

							_isDeletePress=false;
						}
						if(_isRecordeDel==true)
						{
							// Deletes the case in the database and removes it from the model's
							// saved-case list. The grid removes the row itself because the event
							// is not cancelled.
							savedcase.ObjectState=Valnoria.Globals.Enums.DBOperation.Delete;
							_bellatorApp.DBManagerObj.CommitObject(savedcase);	

							BELLATORModel.ChildModel.SavedCases.Remove(savedcase);

							SelectedCase=null;
						}
						else
						{
							e.Cancel=true;
						}
						
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(this,"Case cannot be deleted by the user.Permission Denied.","",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					e.Cancel=true;
				}
			}
		}
	}
}
