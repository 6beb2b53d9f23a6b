/*
 * Lays out a fixed steam-system panel: a group box docked to fill the control holds a panel whose
 * grouping grid fills it, with Initialize Steam and Confirm Selection buttons below. The grid
 * caption fills in the record count through its {RecordCount} token, and its top-level group
 * starts expanded.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControlSteamSystem : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlModes;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridModes;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button btnInitializeSteam;

		private System.ComponentModel.Container components = null;

		public UserControlSteamSystem()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, not from a finalizer.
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
			this.pnlModes = new System.Windows.Forms.Panel();
			this.gridModes = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.button6 = new System.Windows.Forms.Button();
			this.btnInitializeSteam = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.pnlModes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridModes)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pnlModes);
			this.groupBox1.Controls.Add(this.button6);
			this.groupBox1.Controls.Add(this.btnInitializeSteam);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(800, 376);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Steam System";
			// 
			// pnlModes
			// 
			this.pnlModes.Controls.Add(this.gridModes);
			this.pnlModes.Location = new System.Drawing.Point(24, 48);
			this.pnlModes.Name = "pnlSSModes";
			this.pnlModes.Size = new System.Drawing.Size(744, 272);
			this.pnlModes.TabIndex = 8;
			// 
			// gridModes
			// 
			this.gridModes.BackColor = System.Drawing.SystemColors.Window;
			this.gridModes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridModes.Location = new System.Drawing.Point(0, 0);
			this.gridModes.Name = "gridModes";
			this.gridModes.Size = new System.Drawing.Size(744, 272);
			this.gridModes.TabIndex = 0;
			this.gridModes.Text = "Modes";
			this.gridModes.TopLevelGroupOptions.CaptionText = "Steam System: {RecordCount} Items";
			this.gridModes.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridModes.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridModes.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridModes.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridModes.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridModes.VersionInfo = "3.301.0.0";
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(136, 328);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(104, 24);
			this.button6.TabIndex = 7;
			this.button6.Text = "Confirm Selection";
			// 
			// btnInitializeSteam
			// 
			this.btnInitializeSteam.Location = new System.Drawing.Point(24, 328);
			this.btnInitializeSteam.Name = "btnInitializeSteam";
			this.btnInitializeSteam.Size = new System.Drawing.Size(96, 24);
			this.btnInitializeSteam.TabIndex = 6;
			this.btnInitializeSteam.Text = "Initialize Steam";
			// 
			// UserControlSteamSystem
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControlSteamSystem";
			this.Size = new System.Drawing.Size(800, 376);
			this.groupBox1.ResumeLayout(false);
			this.pnlModes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridModes)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
