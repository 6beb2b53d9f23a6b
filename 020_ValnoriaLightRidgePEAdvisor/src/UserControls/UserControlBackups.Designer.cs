#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.BusinessObjects;
using Valnoria;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlBackups : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtLastRemoteBackup;
		private System.Windows.Forms.Label lblLastRemoteBackup;
		private System.Windows.Forms.Button btnBkupAuxPath;
		private System.Windows.Forms.Button btnBackupToPrimaryBackupPath;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.TextBox txtBkupInterval;
		private System.Windows.Forms.Label lblEvery;
		private System.Windows.Forms.Label lblAuxBackupPath;
		private System.Windows.Forms.Label lblRemoteBackupPath;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.TextBox txtAuxBackupPath;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox txtRemoteBackupPath;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox txtPrimaryBackupPath;
		private System.Windows.Forms.Label lblPrimaryBkupPath;
		private System.Windows.Forms.CheckBox chkBackupOnInterval;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControlBackups()
		{
			// This call is required by the Windows.Forms Designer.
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
			this.txtLastRemoteBackup = new System.Windows.Forms.TextBox();
			this.lblLastRemoteBackup = new System.Windows.Forms.Label();
			this.btnBkupAuxPath = new System.Windows.Forms.Button();
			this.btnBackupToPrimaryBackupPath = new System.Windows.Forms.Button();
			this.lblTime = new System.Windows.Forms.Label();
			this.txtBkupInterval = new System.Windows.Forms.TextBox();
			this.lblEvery = new System.Windows.Forms.Label();
			this.lblAuxBackupPath = new System.Windows.Forms.Label();
			this.lblRemoteBackupPath = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.txtAuxBackupPath = new System.Windows.Forms.TextBox();
			this.button3 = new System.Windows.Forms.Button();
			this.txtRemoteBackupPath = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.txtPrimaryBackupPath = new System.Windows.Forms.TextBox();
			this.lblPrimaryBkupPath = new System.Windows.Forms.Label();
			this.chkBackupOnInterval = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtLastRemoteBackup);
			this.groupBox1.Controls.Add(this.lblLastRemoteBackup);
			this.groupBox1.Controls.Add(this.btnBkupAuxPath);
			this.groupBox1.Controls.Add(this.btnBackupToPrimaryBackupPath);
			this.groupBox1.Controls.Add(this.lblTime);
			this.groupBox1.Controls.Add(this.txtBkupInterval);
			this.groupBox1.Controls.Add(this.lblEvery);
			this.groupBox1.Controls.Add(this.lblAuxBackupPath);
			this.groupBox1.Controls.Add(this.lblRemoteBackupPath);
			this.groupBox1.Controls.Add(this.button4);
			this.groupBox1.Controls.Add(this.txtAuxBackupPath);
			this.groupBox1.Controls.Add(this.button3);
			this.groupBox1.Controls.Add(this.txtRemoteBackupPath);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.txtPrimaryBackupPath);
			this.groupBox1.Controls.Add(this.lblPrimaryBkupPath);
			this.groupBox1.Controls.Add(this.chkBackupOnInterval);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(856, 320);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Back Ups";
			// 
			// txtLastRemoteBackup
			// 
			this.txtLastRemoteBackup.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.txtLastRemoteBackup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLastRemoteBackup.Enabled = false;
			this.txtLastRemoteBackup.Location = new System.Drawing.Point(200, 248);
			this.txtLastRemoteBackup.Name = "txtLastRemoteBackup";
			this.txtLastRemoteBackup.Size = new System.Drawing.Size(240, 20);
			this.txtLastRemoteBackup.TabIndex = 58;
			this.txtLastRemoteBackup.Text = "";
			// 
			// lblLastRemoteBackup
			// 
			this.lblLastRemoteBackup.Location = new System.Drawing.Point(72, 248);
			this.lblLastRemoteBackup.Name = "lblLastRemoteBackup";
			this.lblLastRemoteBackup.Size = new System.Drawing.Size(104, 24);
			this.lblLastRemoteBackup.TabIndex = 57;
			this.lblLastRemoteBackup.Text = "Last remote backup";
			// 
			// btnBkupAuxPath
			// 
			this.btnBkupAuxPath.Location = new System.Drawing.Point(640, 248);
			this.btnBkupAuxPath.Name = "btnBkupAuxPath";
			this.btnBkupAuxPath.Size = new System.Drawing.Size(184, 32);
			this.btnBkupAuxPath.TabIndex = 56;
			this.btnBkupAuxPath.Text = "Backup Now to Auxiliary Backup Path";
			// 
			// btnBackupToPrimaryBackupPath
			// 
			this.btnBackupToPrimaryBackupPath.Location = new System.Drawing.Point(448, 248);
			this.btnBackupToPrimaryBackupPath.Name = "btnBackupToPrimaryBackupPath";
			this.btnBackupToPrimaryBackupPath.Size = new System.Drawing.Size(184, 32);
			this.btnBackupToPrimaryBackupPath.TabIndex = 55;
			this.btnBackupToPrimaryBackupPath.Text = "Backup Now to Primary Backup Path";
			// 
			// lblTime
			// 
			this.lblTime.Location = new System.Drawing.Point(480, 184);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(40, 24);
			this.lblTime.TabIndex = 54;
			this.lblTime.Text = "time";
			// 
			// txtBkupInterval
			// 
			this.txtBkupInterval.Location = new System.Drawing.Point(408, 184);
			this.txtBkupInterval.Name = "txtBkupInterval";
			this.txtBkupInterval.Size = new System.Drawing.Size(56, 20);
			this.txtBkupInterval.TabIndex = 53;
			this.txtBkupInterval.Text = "";
			// 
			// lblEvery
			// 
			this.lblEvery.Location = new System.Drawing.Point(360, 184);
			this.lblEvery.Name = "lblEvery";
			this.lblEvery.Size = new System.Drawing.Size(40, 24);
			this.lblEvery.TabIndex = 52;
			this.lblEvery.Text = "Every";
			// 
			// lblAuxBackupPath
			// 
			this.lblAuxBackupPath.Location = new System.Drawing.Point(80, 128);
			this.lblAuxBackupPath.Name = "lblAuxBackupPath";
			this.lblAuxBackupPath.Size = new System.Drawing.Size(120, 16);
			this.lblAuxBackupPath.TabIndex = 51;
			this.lblAuxBackupPath.Text = "Auxiliary Back up Path";
			// 
			// lblRemoteBackupPath
			// 
			this.lblRemoteBackupPath.Location = new System.Drawing.Point(80, 88);
			this.lblRemoteBackupPath.Name = "lblRemoteBackupPath";
			this.lblRemoteBackupPath.Size = new System.Drawing.Size(120, 16);
			this.lblRemoteBackupPath.TabIndex = 50;
			this.lblRemoteBackupPath.Text = "Remote Back up Path";
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(464, 128);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 24);
			this.button4.TabIndex = 49;
			this.button4.Text = "&Browse";
			// 
			// txtAuxBackupPath
			// 
			this.txtAuxBackupPath.Location = new System.Drawing.Point(208, 128);
			this.txtAuxBackupPath.Name = "txtAuxBackupPath";
			this.txtAuxBackupPath.Size = new System.Drawing.Size(240, 20);
			this.txtAuxBackupPath.TabIndex = 48;
			this.txtAuxBackupPath.Text = "";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(464, 88);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 24);
			this.button3.TabIndex = 47;
			this.button3.Text = "&Browse";
			// 
			// txtRemoteBackupPath
			// 
			this.txtRemoteBackupPath.Location = new System.Drawing.Point(208, 88);
			this.txtRemoteBackupPath.Name = "txtRemoteBackupPath";
			this.txtRemoteBackupPath.Size = new System.Drawing.Size(240, 20);
			this.txtRemoteBackupPath.TabIndex = 46;
			this.txtRemoteBackupPath.Text = "";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(464, 48);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 24);
			this.button2.TabIndex = 45;
			this.button2.Text = "&Browse";
			// 
			// txtPrimaryBackupPath
			// 
			this.txtPrimaryBackupPath.Location = new System.Drawing.Point(208, 48);
			this.txtPrimaryBackupPath.Name = "txtPrimaryBackupPath";
			this.txtPrimaryBackupPath.Size = new System.Drawing.Size(240, 20);
			this.txtPrimaryBackupPath.TabIndex = 44;
			this.txtPrimaryBackupPath.Text = "";
			// 
			// lblPrimaryBkupPath
			// 
			this.lblPrimaryBkupPath.Location = new System.Drawing.Point(80, 48);
			this.lblPrimaryBkupPath.Name = "lblPrimaryBkupPath";
			this.lblPrimaryBkupPath.Size = new System.Drawing.Size(120, 16);
			this.lblPrimaryBkupPath.TabIndex = 43;
			this.lblPrimaryBkupPath.Text = "Primary Back up Path";
			// 
			// chkBackupOnInterval
			// 
			this.chkBackupOnInterval.Location = new System.Drawing.Point(80, 184);
			this.chkBackupOnInterval.Name = "chkBackupOnInterval";
			this.chkBackupOnInterval.Size = new System.Drawing.Size(256, 16);
			this.chkBackupOnInterval.TabIndex = 42;
			this.chkBackupOnInterval.Text = "Backup to Remote Backup Path on Interval";
			// 
			// UserControlBackups
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControlBackups";
			this.Size = new System.Drawing.Size(856, 320);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
