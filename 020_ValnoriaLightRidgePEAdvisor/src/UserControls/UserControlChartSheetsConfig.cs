/*
 * Holds the input fields for one chart-sheet chart and moves their values to and from
 * BELLATORChart objects. The owning control calls Reset for a fresh entry or PopulateChart to show
 * an existing chart. It then calls AddNewExcelView to create a new chart, or UpdateChartObject to
 * write the fields into an existing one. Reset and PopulateChart switch the display name's
 * read-only state, so the name can be typed only for a new chart.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Sub-panel of UserControlExcelViewConfig for an Excel chart sheet: a chart that is a
	/// sheet of its own, so the chart is stored with DataType "ChartData" and no sheet name.
	/// </summary>
	public class UserControlChartSheetsConfig : UserControl
	{
		private Label labelWorkBookName;
		private TextBox textBoxWorkBookName;
		private Label labelChartName;
		private TextBox textBoxChartName;
		private Label labelDisplayName;
		private TextBox textBoxDisplayName;
		private Label labelDescription;
		private TextBox textBoxDescription;
		private IContainer components = null;

		public UserControlChartSheetsConfig()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			labelWorkBookName = new System.Windows.Forms.Label();
			textBoxWorkBookName = new System.Windows.Forms.TextBox();
			labelChartName = new System.Windows.Forms.Label();
			textBoxChartName = new System.Windows.Forms.TextBox();
			labelDisplayName = new System.Windows.Forms.Label();
			textBoxDisplayName = new System.Windows.Forms.TextBox();
			labelDescription = new System.Windows.Forms.Label();
			textBoxDescription = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.labelWorkBookName.AutoSize = true;
			this.labelWorkBookName.Location = new System.Drawing.Point(13, 19);
			this.labelWorkBookName.Name = "labelWorkBookName";
			this.labelWorkBookName.TabIndex = 0;
			this.labelWorkBookName.Tag = "SID_WORKBOOK_NAME";
			this.textBoxWorkBookName.Location = new System.Drawing.Point(140, 16);
			this.textBoxWorkBookName.Name = "textBoxWorkBookName";
			this.textBoxWorkBookName.Size = new System.Drawing.Size(143, 20);
			this.textBoxWorkBookName.TabIndex = 1;
			this.labelChartName.AutoSize = true;
			this.labelChartName.Location = new System.Drawing.Point(13, 45);
			this.labelChartName.Name = "labelChartName";
			this.labelChartName.TabIndex = 2;
			this.labelChartName.Tag = "SID_CHART_SHEET";
			this.textBoxChartName.Location = new System.Drawing.Point(140, 42);
			this.textBoxChartName.Name = "textBoxChartName";
			this.textBoxChartName.Size = new System.Drawing.Size(143, 20);
			this.textBoxChartName.TabIndex = 3;
			this.labelDisplayName.AutoSize = true;
			this.labelDisplayName.Location = new System.Drawing.Point(13, 71);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.TabIndex = 4;
			this.labelDisplayName.Tag = "SID_DISPLAYNAME";
			this.textBoxDisplayName.Location = new System.Drawing.Point(140, 68);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(143, 20);
			this.textBoxDisplayName.TabIndex = 5;
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(13, 97);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.TabIndex = 6;
			this.labelDescription.Tag = "SID_DESCRIPTION";
			this.textBoxDescription.Location = new System.Drawing.Point(140, 94);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(143, 54);
			this.textBoxDescription.TabIndex = 7;
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.textBoxChartName);
			this.Controls.Add(this.labelChartName);
			this.Controls.Add(this.textBoxWorkBookName);
			this.Controls.Add(this.labelWorkBookName);
			this.Name = "UserControlChartSheetsConfig";
			this.Size = new System.Drawing.Size(310, 203);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Builds a chart-sheet chart and its "Chart" view from the fields and adds both to the
		/// model. A display name already in use clears the box and throws DuplicateNameException.
		/// </summary>
		public BELLATORChart AddNewExcelView()
		{
			// The check runs before any object is built, so a duplicate name adds nothing to the
			// model.
			if(BELLATORModel.ChildModel.ExcelCharts.GetChartFromDisplayName(textBoxDisplayName.Text) != null)
			{
				textBoxDisplayName.Text = "" ;
				throw new DuplicateNameException(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXCEL_VIEW_EXISTS")) ;
			}
			BELLATORExcelView excelViewObj = new BELLATORExcelView();
			BELLATORChart chartObj = new BELLATORChart();
			// The view takes the chart's ID before the fields are copied, and that ID links the
			// two.
			excelViewObj.ViewID = chartObj.ID;
			excelViewObj.ViewType = "Chart";
			UpdateChartObject(chartObj);
			// This is set after UpdateChartObject, which copies only the text fields and the empty
			// sheet name.
			chartObj.DataType = "ChartData";
			excelViewObj.ObjectState = DBOperation.Insert;
			chartObj.ObjectState = DBOperation.Insert;
			BELLATORModel.ChildModel.ExcelCharts.Add(chartObj);
			BELLATORModel.ChildModel.ExcelViews.Add(excelViewObj);
			return chartObj;
		}

		public void Reset()
		{
			// This lifts the read-only state that PopulateChart sets, so a new display name can be
			// typed.
			textBoxDisplayName.ReadOnly = false;
			textBoxWorkBookName.Text = string.Empty;
			textBoxChartName.Text = string.Empty;
			textBoxDisplayName.Text = string.Empty;
			textBoxDescription.Text = string.Empty;
		}

		/// <summary>
		/// Fills the fields from an existing chart sheet; the display name stays read-only.
		/// </summary>
		public void PopulateChart(BELLATORChart bellatorChart)
		{
			textBoxWorkBookName.Text = bellatorChart.WorkBookName;
			textBoxChartName.Text = bellatorChart.ChartName;
			textBoxDisplayName.Text = bellatorChart.DisplayName;
			textBoxDisplayName.ReadOnly = true;
			textBoxDescription.Text = bellatorChart.Description;
		}

		/// <summary>
		/// Copies the fields into the chart. The sheet name is emptied: that is what marks a
		/// chart sheet rather than a chart embedded in a worksheet.
		/// </summary>
		public void UpdateChartObject(BELLATORChart bellatorChart)
		{
			bellatorChart.WorkBookName = textBoxWorkBookName.Text;
			bellatorChart.SheetName = string.Empty;
			bellatorChart.ChartName = textBoxChartName.Text;
			// For an existing chart this is the read-only value that PopulateChart put in the box,
			// so it is written back unchanged.
			bellatorChart.DisplayName = textBoxDisplayName.Text;
			bellatorChart.Description = textBoxDescription.Text;
		}
	}
}
