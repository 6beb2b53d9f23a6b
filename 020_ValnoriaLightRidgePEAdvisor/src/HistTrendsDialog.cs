using System;
using System.Drawing;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Asks for the time span of a hist trend. The span is kept in the static startTime and
	/// endTime, which HistTrends reads when it opens and writes back when the user reloads it with
	/// another span, so every trend window opened in time mode starts with the last span chosen.
	/// The first span is the last day.
	/// </summary>
	public class HistTrendsDialog : Form
	{
		public static DateTime endTime = DateTime.Now;
		public static DateTime startTime = endTime.AddDays(-1);

		private Label labelStart;
		private Label labelEnd;
		private DateTimePicker dateTimePickerStart;
		private DateTimePicker dateTimePickerEnd;
		private Button btnOK;
		private Button btnCancel;

		public HistTrendsDialog()
		{
			InitializeComponent();
			dateTimePickerStart.Value = startTime;
			dateTimePickerEnd.Value = endTime;
		}

		private void InitializeComponent()
		{
			this.labelStart = new Label();
			this.labelEnd = new Label();
			this.dateTimePickerStart = new DateTimePicker();
			this.dateTimePickerEnd = new DateTimePicker();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// labelStart
			// 
			this.labelStart.Location = new Point(12, 16);
			this.labelStart.Size = new Size(80, 20);
			this.labelStart.Text = "Start Time";
			// 
			// dateTimePickerStart
			// 
			this.dateTimePickerStart.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
			this.dateTimePickerStart.Location = new Point(96, 12);
			this.dateTimePickerStart.Size = new Size(180, 20);
			// 
			// labelEnd
			// 
			this.labelEnd.Location = new Point(12, 46);
			this.labelEnd.Size = new Size(80, 20);
			this.labelEnd.Text = "End Time";
			// 
			// dateTimePickerEnd
			// 
			this.dateTimePickerEnd.CustomFormat = "dd-MMM-yyyy HH:mm:ss";
			this.dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
			this.dateTimePickerEnd.Location = new Point(96, 42);
			this.dateTimePickerEnd.Size = new Size(180, 20);
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(120, 80);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(201, 80);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// HistTrendsDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(290, 114);
			this.Controls.Add(this.labelStart);
			this.Controls.Add(this.dateTimePickerStart);
			this.Controls.Add(this.labelEnd);
			this.Controls.Add(this.dateTimePickerEnd);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Hist Trend";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Keeps the span for the trend windows; a span that does not end after it starts is
		/// refused and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (dateTimePickerEnd.Value <= dateTimePickerStart.Value)
			{
				MessageBox.Show(this, "The end time must be later than the start time.", "Valnoria", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			startTime = dateTimePickerStart.Value;
			endTime = dateTimePickerEnd.Value;
			DialogResult = DialogResult.OK;
		}
	}
}
