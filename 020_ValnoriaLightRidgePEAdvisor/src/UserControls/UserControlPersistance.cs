/*
 * Shows the user-interface preferences kept in the application's BELLATOROptions as five check
 * boxes and a list of tool-tip modes, and writes them back. The constructor keeps the options
 * object and fills the list with the three ToolTipOptions values. Only then does it call LoadData,
 * because SelectedItem can match only an item already in the list. Refresh reloads from the same
 * kept object. Save writes only when some value differs, also passes the persistence switch to
 * ApplicationPersistanceUtil, and sets the shared OptionsUserControl.saved flag.
 */
using System;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.Options;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Options page "Preferences" (SID_PERSISTANCE): the user-interface preferences that the
	/// options file keeps. It shows them from the application's BELLATOROptions and Save writes
	/// the changed ones back; the options file is written from there when the application ends.
	/// </summary>
	public class UserControlPersistance : System.Windows.Forms.UserControl, ILRRUIContainer
	{
		/// <summary>
		/// Stays null, as the designer code adds nothing to it, so Dispose only passes on to the
		/// base class.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkDisablePersistance;
		private System.Windows.Forms.CheckBox chkUsePreSetDefaultSetting;
		private System.Windows.Forms.CheckBox chkShowRunStatus;
		private System.Windows.Forms.CheckBox chkShowLabels;
		private System.Windows.Forms.CheckBox chkReadInputsFromEngine;
		private System.Windows.Forms.Label lblToolTipOptions;
		private System.Windows.Forms.ComboBox cmbToolTipOptions;

		/// <summary>
		/// Kept from the constructor on; LoadData and Save both work on this one instance, the
		/// object GetOptions returned at construction.
		/// </summary>
		private BELLATOROptions _bellatorOptionsObj = null;
		private TabControl _parentTabControl = null;
		private TabPage _parentTabPage = null;

		public UserControlPersistance()
		{
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			// If the slot is empty or holds another type, app is null and the next line throws
			// NullReferenceException.
			BELLATORApp app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_bellatorOptionsObj = app.GetOptions();
			// The items are the boxed enum values themselves, so Save can cast SelectedItem
			// straight back to ToolTipOptions, and the DropDownList style set in the designer
			// allows no other entry.
			cmbToolTipOptions.Items.AddRange(new object[] { ToolTipOptions.DETAIL, ToolTipOptions.SUMMARY, ToolTipOptions.OFF });
			LoadData();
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
			this.chkDisablePersistance = new System.Windows.Forms.CheckBox();
			this.chkUsePreSetDefaultSetting = new System.Windows.Forms.CheckBox();
			this.chkShowRunStatus = new System.Windows.Forms.CheckBox();
			this.chkShowLabels = new System.Windows.Forms.CheckBox();
			this.chkReadInputsFromEngine = new System.Windows.Forms.CheckBox();
			this.lblToolTipOptions = new System.Windows.Forms.Label();
			this.cmbToolTipOptions = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			this.chkDisablePersistance.Location = new System.Drawing.Point(24, 24);
			this.chkDisablePersistance.Name = "chkDisablePersistance";
			this.chkDisablePersistance.Size = new System.Drawing.Size(320, 24);
			this.chkDisablePersistance.TabIndex = 0;
			this.chkDisablePersistance.Tag = "SID_DISABLE_PERSISTANCE";
			this.chkUsePreSetDefaultSetting.Location = new System.Drawing.Point(24, 56);
			this.chkUsePreSetDefaultSetting.Name = "chkUsePreSetDefaultSetting";
			this.chkUsePreSetDefaultSetting.Size = new System.Drawing.Size(320, 24);
			this.chkUsePreSetDefaultSetting.TabIndex = 1;
			this.chkUsePreSetDefaultSetting.Tag = "SID_USE_PRESET_DEFAULT";
			this.chkShowRunStatus.Location = new System.Drawing.Point(24, 88);
			this.chkShowRunStatus.Name = "chkShowRunStatus";
			this.chkShowRunStatus.Size = new System.Drawing.Size(320, 24);
			this.chkShowRunStatus.TabIndex = 2;
			this.chkShowRunStatus.Tag = "SID_SHOW_RUN_STATUS";
			this.chkShowLabels.Location = new System.Drawing.Point(24, 120);
			this.chkShowLabels.Name = "chkShowLabels";
			this.chkShowLabels.Size = new System.Drawing.Size(320, 24);
			this.chkShowLabels.TabIndex = 3;
			this.chkShowLabels.Tag = "SID_SHOW_LABELS";
			this.chkReadInputsFromEngine.Location = new System.Drawing.Point(24, 152);
			this.chkReadInputsFromEngine.Name = "chkReadInputsFromEngine";
			this.chkReadInputsFromEngine.Size = new System.Drawing.Size(320, 24);
			this.chkReadInputsFromEngine.TabIndex = 4;
			this.chkReadInputsFromEngine.Tag = "SID_READ_INPUTS_FROM_ENGINE";
			this.lblToolTipOptions.Location = new System.Drawing.Point(24, 188);
			this.lblToolTipOptions.Name = "lblToolTipOptions";
			this.lblToolTipOptions.Size = new System.Drawing.Size(140, 20);
			this.lblToolTipOptions.TabIndex = 5;
			this.lblToolTipOptions.Tag = "SID_TOOLTIP_OPTIONS";
			this.cmbToolTipOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbToolTipOptions.Location = new System.Drawing.Point(168, 186);
			this.cmbToolTipOptions.Name = "cmbToolTipOptions";
			this.cmbToolTipOptions.Size = new System.Drawing.Size(176, 21);
			this.cmbToolTipOptions.TabIndex = 6;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.cmbToolTipOptions);
			this.Controls.Add(this.lblToolTipOptions);
			this.Controls.Add(this.chkReadInputsFromEngine);
			this.Controls.Add(this.chkShowLabels);
			this.Controls.Add(this.chkShowRunStatus);
			this.Controls.Add(this.chkUsePreSetDefaultSetting);
			this.Controls.Add(this.chkDisablePersistance);
			this.Name = "UserControlPersistance";
			this.Size = new System.Drawing.Size(552, 328);
			this.Tag = "SID_PERSISTANCE";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the preferences as the options hold them now.
		/// </summary>
		private void LoadData()
		{
			chkDisablePersistance.Checked = _bellatorOptionsObj.DisablePersistance;
			chkUsePreSetDefaultSetting.Checked = _bellatorOptionsObj.UsePreSetDefaultSetting;
			chkShowRunStatus.Checked = _bellatorOptionsObj.ShowRunStatus;
			chkShowLabels.Checked = _bellatorOptionsObj.ShowLabels;
			chkReadInputsFromEngine.Checked = _bellatorOptionsObj.ReadInputsFromEngine;
			cmbToolTipOptions.SelectedItem = _bellatorOptionsObj.ToolTipOptions;
		}

		/// <summary>
		/// Shows the read-inputs-from-engine state that the engine or the caller set elsewhere.
		/// </summary>
		public void SetReadInputFromEngineState(bool state)
		{
			// Sets only the check box, not the options: the state reaches the options when Save
			// next runs and sees it differ, and a Refresh before that shows the stored value
			// again.
			chkReadInputsFromEngine.Checked = state;
		}

		#region ILRRUIContainer Members

		/// <summary>
		/// Drops unsaved edits and shows the options again.
		/// </summary>
		public void Refresh()
		{
			LoadData();
		}

		/// <summary>
		/// Writes the edited preferences into the options. Nothing changed leaves the saved flag
		/// alone. Turning persistence off takes effect at once for the window settings.
		/// </summary>
		public void Save()
		{
			// With nothing selected the stored value is used, so an empty list never counts as a
			// change; e.g. stored SUMMARY and no selection compares SUMMARY with SUMMARY.
			ToolTipOptions toolTipOptions = cmbToolTipOptions.SelectedItem == null ? _bellatorOptionsObj.ToolTipOptions : (ToolTipOptions)cmbToolTipOptions.SelectedItem;
			// All six values are compared before any is written, so an unchanged page returns
			// without setting the saved flag or touching ApplicationPersistanceUtil.
			if (_bellatorOptionsObj.DisablePersistance == chkDisablePersistance.Checked
				&& _bellatorOptionsObj.UsePreSetDefaultSetting == chkUsePreSetDefaultSetting.Checked
				&& _bellatorOptionsObj.ShowRunStatus == chkShowRunStatus.Checked
				&& _bellatorOptionsObj.ShowLabels == chkShowLabels.Checked
				&& _bellatorOptionsObj.ReadInputsFromEngine == chkReadInputsFromEngine.Checked
				&& _bellatorOptionsObj.ToolTipOptions == toolTipOptions)
				return;
			_bellatorOptionsObj.DisablePersistance = chkDisablePersistance.Checked;
			_bellatorOptionsObj.UsePreSetDefaultSetting = chkUsePreSetDefaultSetting.Checked;
			_bellatorOptionsObj.ShowRunStatus = chkShowRunStatus.Checked;
			_bellatorOptionsObj.ShowLabels = chkShowLabels.Checked;
			_bellatorOptionsObj.ReadInputsFromEngine = chkReadInputsFromEngine.Checked;
			_bellatorOptionsObj.ToolTipOptions = toolTipOptions;
			// Taken from the same check box as the options value, so the static switch and the
			// options agree after every save that writes.
			ApplicationPersistanceUtil.DisablePersistance = chkDisablePersistance.Checked;
			OptionsUserControl.saved = true;
		}

		/// <summary>
		/// The remaining operations have empty bodies; among the Supports methods below only
		/// SupportsSave and SupportsRefresh return true.
		/// </summary>
		public void CopyMasterProperties() { }
		public void Paste() { }
		public void Copy() { }
		public void Print() { }
		public void PrintPreview() { }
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
		public bool SupportsPrint() { return false; }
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

		/// <summary>
		/// Only stored; nothing in this class reads the parent tab control or tab page.
		/// </summary>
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
