/*
 * Lays out two grouping grids, each with a caption label above it, inside a group box that fills
 * the control. The code here only builds the layout; it binds no data and handles no events.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlCaseMgmnt : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridCase2;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridCase1;
		private System.Windows.Forms.Label lblCase2;
		private System.Windows.Forms.Label lblCase1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControlCaseMgmnt()
		{
			// The grids show their column headers and start expanded.
			InitializeComponent();
			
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gridCase2 = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.gridCase1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.lblCase2 = new System.Windows.Forms.Label();
			this.lblCase1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCase2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCase1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gridCase2);
			this.groupBox1.Controls.Add(this.gridCase1);
			this.groupBox1.Controls.Add(this.lblCase2);
			this.groupBox1.Controls.Add(this.lblCase1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(920, 424);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Case Management";
			// 
			// gridCase2
			// 
            this.gridCase2.BackColor = System.Drawing.SystemColors.Window;
            this.gridCase2.Location = new System.Drawing.Point(8, 248);
            this.gridCase2.Name = "gridCase2";
            this.gridCase2.Size = new System.Drawing.Size(896, 136);
            this.gridCase2.TabIndex = 13;
            this.gridCase2.Text = "gridGroupingControl2";
            this.gridCase2.TopLevelGroupOptions.CaptionText = "Flexible Case Source: {RecordCount} Items";
            this.gridCase2.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridCase2.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridCase2.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridCase2.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridCase2.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridCase2.VersionInfo = "3.301.0.0";
            // 
            // gridCase1
            // 
            this.gridCase1.BackColor = System.Drawing.SystemColors.Window;
			this.gridCase1.Location = new System.Drawing.Point(8, 64);
			this.gridCase1.Name = "gridCase1";
			this.gridCase1.Size = new System.Drawing.Size(896, 136);
			this.gridCase1.TabIndex = 12;
			this.gridCase1.Text = "gridGroupingControl1";
            this.gridCase1.TopLevelGroupOptions.CaptionText = "Flexible Case Source: {RecordCount} Items";
            this.gridCase1.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridCase1.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridCase1.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridCase1.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridCase1.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridCase1.VersionInfo = "3.301.0.0";
			// 
			// lblCase2
			// 
			this.lblCase2.Location = new System.Drawing.Point(8, 224);
			this.lblCase2.Name = "lblCase2";
			this.lblCase2.Size = new System.Drawing.Size(216, 16);
			this.lblCase2.TabIndex = 11;
			this.lblCase2.Text = "Flexible Case 2 Source";
			// 
			// lblCase1
			// 
			this.lblCase1.Location = new System.Drawing.Point(8, 40);
			this.lblCase1.Name = "lblCase1";
			this.lblCase1.Size = new System.Drawing.Size(216, 16);
			this.lblCase1.TabIndex = 10;
			this.lblCase1.Text = "Flexible Case 1 Source";
			// 
			// UserControlCaseMgmnt
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControlCaseMgmnt";
			this.Size = new System.Drawing.Size(920, 424);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridCase2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridCase1)).EndInit();
			this.ResumeLayout(false);
			
	}
		#endregion

	}
}
