using System;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The overrides window: one row per override of the model (mode, plant item, attribute,
	/// pre- and post-override value, UOM, data confidence level). LRRUIManager creates it once and
	/// hands it to BELLATORApp.OverridesWindow. The grids tell it when an override's data
	/// confidence level changes; the case forms and Terminate clear the overrides of the saved
	/// case mode (mode type "3", the mode a saved case loads into), which are removed from the
	/// model's overrides so the next commit deletes them.
	/// </summary>
	public class OverridesWindow : System.Windows.Forms.Form
	{
		public const string SAVED_CASE_MODE_TYPE = "3";

		private System.Windows.Forms.ListView lvOverrides;

		public OverridesWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lvOverrides = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lvOverrides
			// 
			this.lvOverrides.Columns.Add("Mode", 90, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("SiteComponents", 140, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("Attribute", 140, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("Pre Override", 90, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("Post Override", 90, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("UOM", 70, HorizontalAlignment.Left);
			this.lvOverrides.Columns.Add("Data Confidence", 100, HorizontalAlignment.Left);
			this.lvOverrides.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvOverrides.FullRowSelect = true;
			this.lvOverrides.Name = "lvOverrides";
			this.lvOverrides.View = System.Windows.Forms.View.Details;
			// 
			// OverridesWindow
			// 
			this.ClientSize = new System.Drawing.Size(740, 260);
			this.Controls.Add(this.lvOverrides);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "OverridesWindow";
			this.ShowInTaskbar = false;
			this.Text = "Overrides";
			this.ResumeLayout(false);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
				FillOverrides();
			base.OnVisibleChanged(e);
		}

		private void FillOverrides()
		{
			lvOverrides.Items.Clear();
			foreach (BELLATOROverride aoverride in BELLATORModel.ChildModel.Overrides)
			{
				BELLATORMode mode = BELLATORModel.Modes.GetModeByID(aoverride.ModeID);
				BELLATORSiteComponent siteComp = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(aoverride.SiteComponentID);
				BELLATORSiteComponentProperty siteCompProp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(aoverride.SiteComponentPropertyID);
				ListViewItem item = new ListViewItem(mode == null ? aoverride.ModeID : mode.ModeName);
				item.SubItems.Add(siteComp == null ? aoverride.SiteComponentID : siteComp.Name);
				item.SubItems.Add(siteCompProp == null ? aoverride.SiteComponentPropertyID : siteCompProp.Name);
				item.SubItems.Add(aoverride.PreOverrideValue);
				item.SubItems.Add(aoverride.PostOverrideValue);
				item.SubItems.Add(aoverride.UOM);
				item.SubItems.Add(aoverride.DataConfidenceLevelID);
				item.Tag = aoverride.ID;
				lvOverrides.Items.Add(item);
			}
		}

		/// <summary>
		/// Shows the data confidence level now held by the override with this ID (an override
		/// of any kind: property, group, aggregate or grouped aggregate).
		/// </summary>
		public void SetDataConfidanceLevel(string overrideID)
		{
			foreach (BELLATOROverride aoverride in BELLATORModel.ChildModel.Overrides)
			{
				if (aoverride.ID != overrideID)
					continue;
				foreach (ListViewItem item in lvOverrides.Items)
				{
					if ((string)item.Tag == overrideID)
						item.SubItems[6].Text = aoverride.DataConfidenceLevelID;
				}
			}
		}

		/// <summary>
		/// Removes the overrides of the saved case mode from the model's overrides.
		/// </summary>
		public void ClearSavedCaseOverrides()
		{
			BELLATORMode savedCaseMode = BELLATORModel.ProjectModes.GetModeByType(SAVED_CASE_MODE_TYPE);
			if (savedCaseMode == null)
				return;
			BELLATOROverrides overrides = BELLATORModel.ChildModel.Overrides;
			ArrayList toRemove = new ArrayList();
			foreach (BELLATOROverride aoverride in overrides)
			{
				if (aoverride.ModeID == savedCaseMode.ModeId)
					toRemove.Add(aoverride);
			}
			foreach (BELLATOROverride aoverride in toRemove)
				overrides.Remove(aoverride);
			if (this.Visible)
				FillOverrides();
		}
	}
}
