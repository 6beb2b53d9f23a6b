using System;
using System.Windows.Forms;
using Valnoria.LightRidge.PEAdvisor.SavedViews;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The time window of the application: the reference mode and the two compare modes
	/// (ModeSlotsObj) that the views, the print header and the case forms read. LRRUIManager
	/// creates it once, hands it to BELLATORApp.TimeWindowObj and shows or hides it; while
	/// shown it lists each slot's source, start time, end time and case.
	/// </summary>
	public class TimeWindow : System.Windows.Forms.Form
	{
		private ModeSlots _modeSlots = new ModeSlots();
		private System.Windows.Forms.ListView lvModeSlots;

		public TimeWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lvModeSlots = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// lvModeSlots
			// 
			this.lvModeSlots.Columns.Add("Mode", 100, HorizontalAlignment.Left);
			this.lvModeSlots.Columns.Add("Source", 80, HorizontalAlignment.Left);
			this.lvModeSlots.Columns.Add("Start Time", 130, HorizontalAlignment.Left);
			this.lvModeSlots.Columns.Add("End Time", 130, HorizontalAlignment.Left);
			this.lvModeSlots.Columns.Add("Case", 100, HorizontalAlignment.Left);
			this.lvModeSlots.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvModeSlots.FullRowSelect = true;
			this.lvModeSlots.Name = "lvModeSlots";
			this.lvModeSlots.View = System.Windows.Forms.View.Details;
			// 
			// TimeWindow
			// 
			this.ClientSize = new System.Drawing.Size(560, 110);
			this.Controls.Add(this.lvModeSlots);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "TimeWindow";
			this.ShowInTaskbar = false;
			this.Text = "Time Window";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The reference and compare modes.
		/// </summary>
		public ModeSlots ModeSlotsObj
		{
			get { return _modeSlots; }
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
			{
				lvModeSlots.Items.Clear();
				AddSlot("Reference", _modeSlots.RefMode);
				AddSlot("Compare 1", _modeSlots.Compare1Mode);
				AddSlot("Compare 2", _modeSlots.Compare2Mode);
			}
			base.OnVisibleChanged(e);
		}

		private void AddSlot(string name, ModeSlot slot)
		{
			ListViewItem item = new ListViewItem(name);
			item.SubItems.Add(Convert.ToString(slot.Source));
			item.SubItems.Add(Convert.ToString(slot.StartTime));
			item.SubItems.Add(Convert.ToString(slot.EndTime));
			item.SubItems.Add(Convert.ToString(slot.CaseID));
			lvModeSlots.Items.Add(item);
		}
	}
}
