/*
 * Edits a trend compression period as a number plus a unit from hours to years, along with a point
 * count. The constructor selects hours and sets the localized period label before the
 * internationalization pass runs over the control. AdjustUnit rewrites an hour count into the
 * largest unit that divides it evenly. Validate checks both text boxes and, on the first problem,
 * shows a message box and returns false.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControlTrendCompressionResolution.
	/// </summary>
	public class UserControlTrendCompressionResolution : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Label labelPeriod;
		public System.Windows.Forms.TextBox textBoxPeriodValue;
		private System.Windows.Forms.Label labelNoOfPoints;
		public System.Windows.Forms.TextBox textBoxNoOfPoints;
		/// <summary>
		/// Item indices 0 to 4 run from hours to years, and AdjustUnit sets SelectedIndex by those
		/// positions.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxPeriodUnit;

		private System.ComponentModel.Container components = null;

		public UserControlTrendCompressionResolution()
		{
			InitializeComponent();
			
			comboBoxPeriodUnit.SelectedIndex = 0;

			labelPeriod.Text = BELLATORHeaderText.GetHeaderString("SID_PERIOD") + " 1:";

			InternationalizationUtils.GetControlText(this, null);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelPeriod = new System.Windows.Forms.Label();
			this.textBoxPeriodValue = new System.Windows.Forms.TextBox();
			this.comboBoxPeriodUnit = new System.Windows.Forms.ComboBox();
			this.labelNoOfPoints = new System.Windows.Forms.Label();
			this.textBoxNoOfPoints = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelPeriod
			// 
			this.labelPeriod.Location = new System.Drawing.Point(10, 8);
			this.labelPeriod.Name = "labelPeriod";
			this.labelPeriod.Size = new System.Drawing.Size(56, 23);
			this.labelPeriod.TabIndex = 0;
			// 
			// textBoxPeriodValue
			// 
			this.textBoxPeriodValue.Location = new System.Drawing.Point(134, 8);
			this.textBoxPeriodValue.Name = "textBoxPeriodValue";
			this.textBoxPeriodValue.Size = new System.Drawing.Size(48, 20);
			this.textBoxPeriodValue.TabIndex = 1;
			// 
			// comboBoxPeriodUnit
			// 
			this.comboBoxPeriodUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPeriodUnit.Items.AddRange(new object[] {
																	"Hr(s)",
																	"Day(s)",
																	"Week(s)",
																	"Months(s)",
																	"Years(s)"});
			this.comboBoxPeriodUnit.Location = new System.Drawing.Point(205, 8);
			this.comboBoxPeriodUnit.Name = "comboBoxPeriodUnit";
			this.comboBoxPeriodUnit.Size = new System.Drawing.Size(56, 21);
			this.comboBoxPeriodUnit.TabIndex = 2;
			// 
			// labelNoOfPoints
			// 
			this.labelNoOfPoints.AutoSize = true;
			this.labelNoOfPoints.Location = new System.Drawing.Point(310, 11);
			this.labelNoOfPoints.Name = "labelNoOfPoints";
			this.labelNoOfPoints.Size = new System.Drawing.Size(0, 13);
			this.labelNoOfPoints.TabIndex = 3;
			this.labelNoOfPoints.Tag = "NO_OF_INTERVALS";
			// 
			// textBoxNoOfPoints
			// 
			this.textBoxNoOfPoints.Location = new System.Drawing.Point(493, 8);
			this.textBoxNoOfPoints.Name = "textBoxNoOfPoints";
			this.textBoxNoOfPoints.Size = new System.Drawing.Size(64, 20);
			this.textBoxNoOfPoints.TabIndex = 4;
			// 
			// UserControlTrendCompressionResolution
			// 
			this.Controls.Add(this.textBoxNoOfPoints);
			this.Controls.Add(this.labelNoOfPoints);
			this.Controls.Add(this.comboBoxPeriodUnit);
			this.Controls.Add(this.textBoxPeriodValue);
			this.Controls.Add(this.labelPeriod);
			this.Name = "UserControlTrendCompressionResolution";
			this.Size = new System.Drawing.Size(668, 46);
			this.Load += new System.EventHandler(this.UserControlTrendCompressionResolution_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void UserControlTrendCompressionResolution_Load(object sender, System.EventArgs e)
		{
		}

		public void AdjustUnit()
		{
			if(comboBoxPeriodUnit.SelectedIndex==0)
			{
				int temp=int.Parse(textBoxPeriodValue.Text);

				// Units are tried from largest to smallest, with a year as 8760 hours and a month
				// as 720, so 336 becomes 2 weeks, 720 becomes 1 month rather than 30 days, and 0
				// becomes 0 years.
				if(temp%(24*365)==0)
				{
					textBoxPeriodValue.Text=(temp/(24*365)).ToString();
					comboBoxPeriodUnit.SelectedIndex=4;
				}
				else if(temp%(24*30)==0)
				{
					textBoxPeriodValue.Text=(temp/(24*30)).ToString();
					comboBoxPeriodUnit.SelectedIndex=3;
				}
				else if(temp%(24*7)==0)
				{
					textBoxPeriodValue.Text=(temp/(24*7)).ToString();
					comboBoxPeriodUnit.SelectedIndex=2;
				}
				else if(temp%24==0)
				{
					textBoxPeriodValue.Text=(temp/(24)).ToString();
					comboBoxPeriodUnit.SelectedIndex=1;
				}
				else
				{
					comboBoxPeriodUnit.SelectedIndex=0;
				}
			}
		}

		public bool Validate()
		{
			bool error=false;
			try
			{
				
				int result=int.Parse(textBoxPeriodValue.Text);

							
				// A zero or negative period sets error, so the outer catch shows this message; a
				// parse failure leaves error false and shows SID_INVALID_HOURS instead.
				if(!(result>0))
				{
					error=true;
					throw new Exception(BELLATORHeaderText.GetHeaderString("SID_NUMBER_HOURS_ERROR"));
				}

				try
				{
					// Zero points passes; an unparsable or negative count goes to the inner catch,
					// which returns false before the outer catch can run.
					int pointCount=int.Parse(textBoxNoOfPoints.Text);
					if(pointCount<0)
					{	
						throw new Exception(BELLATORHeaderText.GetHeaderString("SID_INVALID_POINTS_NUMBER"));
					}
				}
				catch
				{
					MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_INVALID_POINTS_NUMBER"),BELLATORHeaderText.GetHeaderString("SID_ERROR"));
					return false;
				}
		
			}
			catch(Exception e)
			{
				if(error)
					MessageBox.Show(this,e.Message,BELLATORHeaderText.GetHeaderString("SID_ERROR"));
				else
					MessageBox.Show(this,BELLATORHeaderText.GetHeaderString("SID_INVALID_HOURS"),BELLATORHeaderText.GetHeaderString("SID_ERROR"));
				return false;
			}
			return true;
		}



	}
}
