/*
 * Holds the input fields for one named-range chart, including a colour button, and moves their
 * values to and from BELLATORChart objects. The owning control calls Reset or PopulateChart to
 * fill the panel, then AddNewExcelView for a new chart or UpdateChartObject for an existing one.
 * Between those calls the background colour lives only as the button's BackColor.
 * UpdateChartObject writes it out as text and PopulateChart parses it back, both through
 * SymConverter.Culture, so the number format matches both ways.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Globals.Enums;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Sub-panel of UserControlExcelViewConfig for an Excel named range shown as a picture
	/// (UserControlExcelNamedRangeView). The chart row has DataType "TabularData", the range
	/// name in ChartName and the background colour as "r,g,b" in SheetName; its view is "Misc".
	/// </summary>
	public class UserControlExcelNamedRangeConfig : UserControl
	{
		private Label labelWorkBookName;
		private TextBox textBoxWorkBookName;
		private Label labelNamedRange;
		private TextBox textBoxNamedRange;
		private Label labelBackColor;
		private Button buttonBackColor;
		private Label labelDisplayName;
		private TextBox textBoxDisplayName;
		private Label labelDescription;
		private TextBox textBoxDescription;
		private IContainer components = null;

		public UserControlExcelNamedRangeConfig()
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
			labelNamedRange = new System.Windows.Forms.Label();
			textBoxNamedRange = new System.Windows.Forms.TextBox();
			labelBackColor = new System.Windows.Forms.Label();
			buttonBackColor = new System.Windows.Forms.Button();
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
			this.labelNamedRange.AutoSize = true;
			this.labelNamedRange.Location = new System.Drawing.Point(13, 45);
			this.labelNamedRange.Name = "labelNamedRange";
			this.labelNamedRange.TabIndex = 2;
			this.labelNamedRange.Tag = "SID_NAME_RANGE";
			this.textBoxNamedRange.Location = new System.Drawing.Point(140, 42);
			this.textBoxNamedRange.Name = "textBoxNamedRange";
			this.textBoxNamedRange.Size = new System.Drawing.Size(143, 20);
			this.textBoxNamedRange.TabIndex = 3;
			this.labelBackColor.AutoSize = true;
			this.labelBackColor.Location = new System.Drawing.Point(13, 71);
			this.labelBackColor.Name = "labelBackColor";
			this.labelBackColor.TabIndex = 4;
			this.labelBackColor.Tag = "SID_BACKCOLOR";
			this.buttonBackColor.BackColor = System.Drawing.Color.White;
			this.buttonBackColor.Location = new System.Drawing.Point(140, 68);
			this.buttonBackColor.Name = "buttonBackColor";
			this.buttonBackColor.Size = new System.Drawing.Size(143, 20);
			this.buttonBackColor.TabIndex = 5;
			this.buttonBackColor.UseVisualStyleBackColor = false;
			this.buttonBackColor.Click += new System.EventHandler(this.buttonBackColor_Click);
			this.labelDisplayName.AutoSize = true;
			this.labelDisplayName.Location = new System.Drawing.Point(13, 97);
			this.labelDisplayName.Name = "labelDisplayName";
			this.labelDisplayName.TabIndex = 6;
			this.labelDisplayName.Tag = "SID_DISPLAYNAME";
			this.textBoxDisplayName.Location = new System.Drawing.Point(140, 94);
			this.textBoxDisplayName.Name = "textBoxDisplayName";
			this.textBoxDisplayName.Size = new System.Drawing.Size(143, 20);
			this.textBoxDisplayName.TabIndex = 7;
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(13, 123);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.TabIndex = 8;
			this.labelDescription.Tag = "SID_DESCRIPTION";
			this.textBoxDescription.Location = new System.Drawing.Point(140, 120);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(143, 54);
			this.textBoxDescription.TabIndex = 9;
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDisplayName);
			this.Controls.Add(this.labelDisplayName);
			this.Controls.Add(this.buttonBackColor);
			this.Controls.Add(this.labelBackColor);
			this.Controls.Add(this.textBoxNamedRange);
			this.Controls.Add(this.labelNamedRange);
			this.Controls.Add(this.textBoxWorkBookName);
			this.Controls.Add(this.labelWorkBookName);
			this.Name = "UserControlExcelNamedRangeConfig";
			this.Size = new System.Drawing.Size(310, 203);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void buttonBackColor_Click(object sender, EventArgs e)
		{
			using(ColorDialog dlg = new ColorDialog())
			{
				// The dialog opens on the current colour, Cancel leaves the button as it was, and
				// the using block disposes the dialog.
				dlg.Color = buttonBackColor.BackColor;
				if(dlg.ShowDialog(this) == DialogResult.OK)
					buttonBackColor.BackColor = dlg.Color;
			}
		}

		/// <summary>
		/// Builds a "TabularData" chart and its "Misc" view from the fields and adds both to the
		/// model. A display name already in use clears the box and throws DuplicateNameException.
		/// </summary>
		public BELLATORChart AddNewExcelView()
		{
			// The check runs before anything is built, so a duplicate name adds nothing to the
			// model.
			if(BELLATORModel.ChildModel.ExcelCharts.GetChartFromDisplayName(textBoxDisplayName.Text) != null)
			{
				textBoxDisplayName.Text = "" ;
				throw new DuplicateNameException(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_EXCEL_VIEW_EXISTS")) ;
			}
			BELLATORExcelView excelViewObj = new BELLATORExcelView();
			BELLATORChart chartObj = new BELLATORChart();
			// The view takes the chart's ID, and that ID links the two.
			excelViewObj.ViewID = chartObj.ID;
			excelViewObj.ViewType = "Misc";
			UpdateChartObject(chartObj);
			// This is set after UpdateChartObject, which leaves DataType alone.
			chartObj.DataType = "TabularData";
			excelViewObj.ObjectState = DBOperation.Insert;
			chartObj.ObjectState = DBOperation.Insert;
			BELLATORModel.ChildModel.ExcelCharts.Add(chartObj);
			BELLATORModel.ChildModel.ExcelViews.Add(excelViewObj);
			return chartObj;
		}

		public void Reset()
		{
			textBoxDisplayName.ReadOnly = false;
			textBoxWorkBookName.Text = string.Empty;
			textBoxNamedRange.Text = string.Empty;
			// White is also the colour that PopulateChart falls back to.
			buttonBackColor.BackColor = Color.White;
			textBoxDisplayName.Text = string.Empty;
			textBoxDescription.Text = string.Empty;
		}

		/// <summary>
		/// Fills the fields from an existing named-range chart; a colour string that is not
		/// "r,g,b" leaves white, as UserControlExcelNamedRangeView does.
		/// </summary>
		public void PopulateChart(BELLATORChart bellatorChart)
		{
			textBoxWorkBookName.Text = bellatorChart.WorkBookName;
			textBoxNamedRange.Text = bellatorChart.ChartName;
			// The colour is reset before parsing, so a chart with no stored colour does not keep
			// the colour of the chart shown before it.
			buttonBackColor.BackColor = Color.White;
			// A null SheetName is split as an empty string, which gives one token and so no
			// colour; for "0, 128, 255" the three trimmed tokens parse to 0, 128 and 255.
			string[] tokens = (bellatorChart.SheetName ?? "").Split(',');
			int r, g, b;
			if(tokens.Length == 3 && int.TryParse(tokens[0].Trim(), System.Globalization.NumberStyles.Integer, SymConverter.Culture, out r)
				&& int.TryParse(tokens[1].Trim(), System.Globalization.NumberStyles.Integer, SymConverter.Culture, out g)
				&& int.TryParse(tokens[2].Trim(), System.Globalization.NumberStyles.Integer, SymConverter.Culture, out b))
				buttonBackColor.BackColor = Color.FromArgb(255, r, g, b);
			textBoxDisplayName.Text = bellatorChart.DisplayName;
			textBoxDisplayName.ReadOnly = true;
			textBoxDescription.Text = bellatorChart.Description;
		}

		/// <summary>
		/// Copies the fields into the chart; the background colour goes to SheetName as "r,g,b".
		/// </summary>
		public void UpdateChartObject(BELLATORChart bellatorChart)
		{
			Color c = buttonBackColor.BackColor;
			bellatorChart.WorkBookName = textBoxWorkBookName.Text;
			bellatorChart.ChartName = textBoxNamedRange.Text;
			// Only R, G and B are written, each from 0 to 255; a mid-blue gives "0,128,255", which
			// PopulateChart reads back as the same opaque colour.
			bellatorChart.SheetName = c.R.ToString(SymConverter.Culture) + "," + c.G.ToString(SymConverter.Culture) + "," + c.B.ToString(SymConverter.Culture);
			bellatorChart.DisplayName = textBoxDisplayName.Text;
			bellatorChart.Description = textBoxDescription.Text;
		}
	}
}
