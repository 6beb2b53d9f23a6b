/*
 * Dialog that edits the tuning settings of the app's active run control set: least square mode,
 * number of passes, cycles per data set and how often the tracking file is saved. The constructor
 * localizes tagged controls and then loads the current values. OK parses the boxes and writes them
 * back, and Cancel sets DialogResult to Cancel. The passes box is enabled, validated and saved
 * only while least square mode is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for TuningToolSettingsDialog.
	/// </summary>
	public class TuningToolSettingsDialog : System.Windows.Forms.Form
	{
	
		#region Local Variables
		/// <summary>
		/// Reference to BELLATORApp
		/// </summary>
		private BELLATORApp _bellatorApp = null;

		#endregion

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.CheckBox checkBoxLeastSquareMode;
		private System.Windows.Forms.TextBox textBoxNoOfPasses;
		private System.Windows.Forms.Label labelNoOfPasses;
		private System.Windows.Forms.TextBox textBoxCyclesPerDataSet;
		private System.Windows.Forms.Label labelCyclesPerDataSet;
		private System.Windows.Forms.TextBox textBoxSaveTrackingFileEveryXthRun;
		private System.Windows.Forms.Label labelSaveTrackingFileEveryXthRun;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The app object is read from the AppDomain slot "AppObject". It is null when that slot
		/// holds anything other than an BELLATORApp.
		/// </summary>
		public TuningToolSettingsDialog()
		{
			InitializeComponent();

			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// The text boxes have no Tag, so localizing first does not touch the values loaded
			// below.
			InternationalizationUtils.GetControlText(this, null);

			// If the loaded value is true, CheckedChanged fires and enables the passes box, which
			// starts disabled.
			checkBoxLeastSquareMode.Checked = _bellatorApp.ActiveRunControlSet.LeastSqureMode;
			textBoxNoOfPasses.Text = _bellatorApp.ActiveRunControlSet.NumberOfPasses.ToString();
			textBoxCyclesPerDataSet.Text = _bellatorApp.ActiveRunControlSet.CyclesPerDataSet.ToString();
			textBoxSaveTrackingFileEveryXthRun.Text = _bellatorApp.ActiveRunControlSet.SaveTrackingFileEveryXthRun.ToString();
		}

		/// <summary>
		/// LeastSquareModeChecked event handled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxLeastSquareMode_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxNoOfPasses.Enabled = checkBoxLeastSquareMode.Checked;
			// When unchecked, OK is always enabled because passes is then ignored. When checked,
			// OK is disabled only for non-integer passes text and is otherwise left as it was.
			if(!checkBoxLeastSquareMode.Checked)
			{
				buttonOK.Enabled = true;
			}
			else
			{
				int iTemp;
				if(!int.TryParse(textBoxNoOfPasses.Text,out iTemp))
				{
					buttonOK.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Cancel button clicked event handled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// Save the settings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The mode is written before any parse, so if a later parse fails, the mode is
				// already saved, along with any value parsed before the failure.
				_bellatorApp.ActiveRunControlSet.LeastSqureMode = checkBoxLeastSquareMode.Checked;
				if(checkBoxLeastSquareMode.Checked)
				{
					_bellatorApp.ActiveRunControlSet.NumberOfPasses = int.Parse(textBoxNoOfPasses.Text);
				}
				// The cycles and tracking-file boxes are not checked as the user types, so text
				// such as "abc" first fails here with a FormatException.
				_bellatorApp.ActiveRunControlSet.CyclesPerDataSet = int.Parse(textBoxCyclesPerDataSet.Text);
				_bellatorApp.ActiveRunControlSet.SaveTrackingFileEveryXthRun = int.Parse(textBoxSaveTrackingFileEveryXthRun.Text);
				// Reached only when every parse succeeds. Otherwise the catch shows why and
				// leaves the dialog open.
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}
		/// <summary>
		/// Number of Passes text is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxNoOfPasses_TextChanged(object sender, System.EventArgs e)
		{
			int iTemp;
			// Any non-integer text, including an empty box, clears the box and disables OK, while
			// "-3" parses and is accepted.
			if(!int.TryParse(textBoxNoOfPasses.Text,out iTemp))
			{
				textBoxNoOfPasses.Text = "";
				buttonOK.Enabled= false;
			}
			else
			{
				// Re-enables OK on valid passes text, whatever the other two boxes hold.
				buttonOK.Enabled = true;
			}
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TuningToolSettingsDialog));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxLeastSquareMode = new System.Windows.Forms.CheckBox();
			this.textBoxNoOfPasses = new System.Windows.Forms.TextBox();
			this.labelNoOfPasses = new System.Windows.Forms.Label();
			this.textBoxCyclesPerDataSet = new System.Windows.Forms.TextBox();
			this.labelCyclesPerDataSet = new System.Windows.Forms.Label();
			this.textBoxSaveTrackingFileEveryXthRun = new System.Windows.Forms.TextBox();
			this.labelSaveTrackingFileEveryXthRun = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(69, 212);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Tag = "SID_OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(192, 212);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Tag = "SID_CANCEL";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// checkBoxLeastSquareMode
			// 
			this.checkBoxLeastSquareMode.AutoSize = true;
			this.checkBoxLeastSquareMode.Location = new System.Drawing.Point(37, 34);
			this.checkBoxLeastSquareMode.Name = "checkBoxLeastSquareMode";
			this.checkBoxLeastSquareMode.Size = new System.Drawing.Size(15, 14);
			this.checkBoxLeastSquareMode.TabIndex = 2;
			this.checkBoxLeastSquareMode.Tag = "SID_LEAST_SQUARE_MODE";
			this.checkBoxLeastSquareMode.UseVisualStyleBackColor = true;
			this.checkBoxLeastSquareMode.CheckedChanged += new System.EventHandler(this.checkBoxLeastSquareMode_CheckedChanged);
			// 
			// textBoxNoOfPasses
			// 
			this.textBoxNoOfPasses.Enabled = false;
			this.textBoxNoOfPasses.Location = new System.Drawing.Point(249, 65);
			this.textBoxNoOfPasses.Name = "textBoxNoOfPasses";
			this.textBoxNoOfPasses.Size = new System.Drawing.Size(55, 20);
			this.textBoxNoOfPasses.TabIndex = 3;
			this.textBoxNoOfPasses.Text = "7";
			this.textBoxNoOfPasses.TextChanged += new System.EventHandler(this.textBoxNoOfPasses_TextChanged);
			// 
			// labelNoOfPasses
			// 
			this.labelNoOfPasses.AutoSize = true;
			this.labelNoOfPasses.Location = new System.Drawing.Point(34, 76);
			this.labelNoOfPasses.Name = "labelNoOfPasses";
			this.labelNoOfPasses.Size = new System.Drawing.Size(0, 13);
			this.labelNoOfPasses.TabIndex = 4;
			this.labelNoOfPasses.Tag = "SID_NO_OF_PASSES";
			// 
			// textBoxCyclesPerDataSet
			// 
			this.textBoxCyclesPerDataSet.Location = new System.Drawing.Point(249, 115);
			this.textBoxCyclesPerDataSet.Name = "textBoxCyclesPerDataSet";
			this.textBoxCyclesPerDataSet.Size = new System.Drawing.Size(55, 20);
			this.textBoxCyclesPerDataSet.TabIndex = 5;
			this.textBoxCyclesPerDataSet.Text = "1";
			// 
			// labelCyclesPerDataSet
			// 
			this.labelCyclesPerDataSet.AutoSize = true;
			this.labelCyclesPerDataSet.Location = new System.Drawing.Point(34, 119);
			this.labelCyclesPerDataSet.Name = "labelCyclesPerDataSet";
			this.labelCyclesPerDataSet.Size = new System.Drawing.Size(0, 13);
			this.labelCyclesPerDataSet.TabIndex = 6;
			this.labelCyclesPerDataSet.Tag = "SID_CYCLES_PER_DATASET";
			// 
			// textBoxSaveTrackingFileEveryXthRun
			// 
			this.textBoxSaveTrackingFileEveryXthRun.Location = new System.Drawing.Point(249, 160);
			this.textBoxSaveTrackingFileEveryXthRun.Name = "textBoxSaveTrackingFileEveryXthRun";
			this.textBoxSaveTrackingFileEveryXthRun.Size = new System.Drawing.Size(55, 20);
			this.textBoxSaveTrackingFileEveryXthRun.TabIndex = 7;
			this.textBoxSaveTrackingFileEveryXthRun.Text = "1";
			// 
			// labelSaveTrackingFileEveryXthRun
			// 
			this.labelSaveTrackingFileEveryXthRun.AutoSize = true;
			this.labelSaveTrackingFileEveryXthRun.Location = new System.Drawing.Point(34, 167);
			this.labelSaveTrackingFileEveryXthRun.Name = "labelSaveTrackingFileEveryXthRun";
			this.labelSaveTrackingFileEveryXthRun.Size = new System.Drawing.Size(0, 13);
			this.labelSaveTrackingFileEveryXthRun.TabIndex = 8;
			this.labelSaveTrackingFileEveryXthRun.Tag = "SID_SAVE_TRACKING_FILE_EVERY_XTH_RUN";
			// 
			// TuningToolSettingsDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(338, 247);
			this.Controls.Add(this.labelSaveTrackingFileEveryXthRun);
			this.Controls.Add(this.textBoxSaveTrackingFileEveryXthRun);
			this.Controls.Add(this.labelCyclesPerDataSet);
			this.Controls.Add(this.textBoxCyclesPerDataSet);
			this.Controls.Add(this.labelNoOfPasses);
			this.Controls.Add(this.textBoxNoOfPasses);
			this.Controls.Add(this.checkBoxLeastSquareMode);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TuningToolSettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "SID_TUNING_TOOL_SETTINGS_DIALOG";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
