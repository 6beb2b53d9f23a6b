/*
 * Edits one Excel chart view through five text boxes (workbook, sheet, chart, display name and
 * description) and copies their values to and from a BELLATORChart. AddNewExcelView rejects a
 * display name that BELLATORModel.ChildModel.ExcelCharts already holds. Otherwise it builds a
 * linked chart and excel-view pair, fills the chart through UpdateChartObject, marks both for
 * insert and adds them to the child model. PopulateChart loads an existing chart and leaves its
 * display name read-only. Only Reset makes it editable again, so Reset must run before the control
 * is reused for a new chart. Label captions are not set here; each label's Tag holds a header
 * string ID.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using Valnoria.Utils.HeaderDispatcher ;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlChartsConfig.
	/// </summary>
	public class UserControlChartsConfig : UserControl
	{
		private Label labelWorkBookName;
		private TextBox textBoxWorkBookName;
		private Label labelSheetName;
		private TextBox textBoxSheetName;
		private Label labelChartName;
		private TextBox textBoxChartName;
		private Label labelDisplayName;
		private TextBox textBoxDisplayName;
		private Label labelDescription;
		private TextBox textBoxDescription;
		private IContainer components = null;
		private BELLATORApp _app = null ;

		public UserControlChartsConfig()
		{
            InitializeComponent();
            this._app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    if( disposing )
			    if(components != null)
				    components.Dispose();
		    base.Dispose( disposing );
		}


        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            labelWorkBookName = new System.Windows.Forms.Label();
            textBoxWorkBookName = new System.Windows.Forms.TextBox();
            labelSheetName = new System.Windows.Forms.Label();
            textBoxSheetName = new System.Windows.Forms.TextBox();
            labelChartName = new System.Windows.Forms.Label();
            textBoxChartName = new System.Windows.Forms.TextBox();
            labelDisplayName = new System.Windows.Forms.Label();
            textBoxDisplayName = new System.Windows.Forms.TextBox();
            labelDescription = new System.Windows.Forms.Label();
            textBoxDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelWorkBookName
            // 
            this.labelWorkBookName.AutoSize = true;
            this.labelWorkBookName.Location = new System.Drawing.Point(13, 19);
            this.labelWorkBookName.Name = "labelWorkBookName";
            this.labelWorkBookName.Size = new System.Drawing.Size(0, 13);
            this.labelWorkBookName.TabIndex = 0;
            this.labelWorkBookName.Tag = "SID_WORKBOOK_NAME";
            // 
            // textBoxWorkBookName
            // 
            this.textBoxWorkBookName.Location = new System.Drawing.Point(140, 16);
            this.textBoxWorkBookName.Name = "textBoxWorkBookName";
            this.textBoxWorkBookName.Size = new System.Drawing.Size(143, 20);
            this.textBoxWorkBookName.TabIndex = 1;
            // 
            // labelSheetName
            // 
            this.labelSheetName.AutoSize = true;
            this.labelSheetName.Location = new System.Drawing.Point(13, 45);
            this.labelSheetName.Name = "labelSheetName";
            this.labelSheetName.Size = new System.Drawing.Size(0, 13);
            this.labelSheetName.TabIndex = 2;
            this.labelSheetName.Tag = "SID_SHEETNAME";
            // 
            // textBoxSheetName
            // 
            this.textBoxSheetName.Location = new System.Drawing.Point(140, 42);
            this.textBoxSheetName.Name = "textBoxSheetName";
            this.textBoxSheetName.Size = new System.Drawing.Size(143, 20);
            this.textBoxSheetName.TabIndex = 3;
            // 
            // labelChartName
            // 
            this.labelChartName.AutoSize = true;
            this.labelChartName.Location = new System.Drawing.Point(13, 71);
            this.labelChartName.Name = "labelChartName";
            this.labelChartName.Size = new System.Drawing.Size(0, 13);
            this.labelChartName.TabIndex = 4;
            this.labelChartName.Tag = "SID_CHART_NAME";
            // 
            // textBoxChartName
            // 
            this.textBoxChartName.Location = new System.Drawing.Point(140, 68);
            this.textBoxChartName.Name = "textBoxChartName";
            this.textBoxChartName.Size = new System.Drawing.Size(143, 20);
            this.textBoxChartName.TabIndex = 5;
            // 
            // labelDisplayName
            // 
            this.labelDisplayName.AutoSize = true;
            this.labelDisplayName.Location = new System.Drawing.Point(13, 97);
            this.labelDisplayName.Name = "labelDisplayName";
            this.labelDisplayName.Size = new System.Drawing.Size(0, 13);
            this.labelDisplayName.TabIndex = 6;
            this.labelDisplayName.Tag = "SID_DISPLAYNAME";
            // 
            // textBoxDisplayName
            // 
            this.textBoxDisplayName.Location = new System.Drawing.Point(140, 94);
            this.textBoxDisplayName.Name = "textBoxDisplayName";
            this.textBoxDisplayName.Size = new System.Drawing.Size(143, 20);
            this.textBoxDisplayName.TabIndex = 7;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(13, 121);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(0, 13);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Tag = "SID_DESCRIPTION";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(140, 121);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(143, 54);
            this.textBoxDescription.TabIndex = 9;
            // 
            // UserControlChartsConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDisplayName);
            this.Controls.Add(this.labelDisplayName);
            this.Controls.Add(this.textBoxChartName);
            this.Controls.Add(this.labelChartName);
            this.Controls.Add(this.textBoxSheetName);
            this.Controls.Add(this.labelSheetName);
            this.Controls.Add(this.textBoxWorkBookName);
            this.Controls.Add(this.labelWorkBookName);
            this.Name = "UserControlChartsConfig";
            this.Size = new System.Drawing.Size(310, 203);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		public BELLATORChart AddNewExcelView()
		{
			// check for existing excelviews
			// with same display name
			if(BELLATORModel.ChildModel.ExcelCharts.GetChartFromDisplayName(textBoxDisplayName.Text) != null)
			{
				// The conflicting display name is blanked before the exception is thrown, so the
				// user sees an empty box; the message comes from the SID_EXCEL_VIEW_EXISTS header
				// string.
				textBoxDisplayName.Text = "" ;
				throw new DuplicateNameException(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXCEL_VIEW_EXISTS")) ;
			}

			BELLATORExcelView excelViewObj = new BELLATORExcelView();
			BELLATORChart chartObj = new BELLATORChart();

			// The view refers to its chart by copying the chart's ID, so the chart is created
			// first.
			excelViewObj.ViewID = chartObj.ID;
			excelViewObj.ViewType = "Chart";

			UpdateChartObject(chartObj);

			// DataType is set after UpdateChartObject, which copies only the five text fields.
			chartObj.DataType = "ChartData";

			excelViewObj.ObjectState = DBOperation.Insert;
			chartObj.ObjectState = DBOperation.Insert;

			// Both objects enter the collections marked DBOperation.Insert, and the chart is
			// returned to the caller.
			BELLATORModel.ChildModel.ExcelCharts.Add(chartObj);
			BELLATORModel.ChildModel.ExcelViews.Add(excelViewObj);
			return chartObj;
		}

		/// <summary>
		/// Clears all fields and makes the display name editable again.
		/// </summary>
	     public void Reset()
		 {
			textBoxDisplayName.ReadOnly = false;
			textBoxWorkBookName.Text = string.Empty;
			textBoxSheetName.Text = string.Empty;
			textBoxChartName.Text = string.Empty;
			textBoxDisplayName.Text = string.Empty;
			textBoxDescription.Text = string.Empty;

		 }

		public void PopulateChart(BELLATORChart bellatorChart)
		{
			textBoxWorkBookName.Text = bellatorChart.WorkBookName;
			textBoxSheetName.Text = bellatorChart.SheetName;
			textBoxChartName.Text = bellatorChart.ChartName;

			textBoxDisplayName.ReadOnly = false;
			textBoxDisplayName.Text = bellatorChart.DisplayName;
			textBoxDisplayName.ReadOnly = true;
			textBoxDescription.Text = bellatorChart.Description;
		}
		public void UpdateChartObject(BELLATORChart bellatorChart)
		{
			bellatorChart.WorkBookName = textBoxWorkBookName.Text ;
			bellatorChart.SheetName = textBoxSheetName.Text;
			bellatorChart.ChartName = textBoxChartName.Text;
			bellatorChart.DisplayName = textBoxDisplayName.Text;
			bellatorChart.Description = textBoxDescription.Text;
		}

	}
}
