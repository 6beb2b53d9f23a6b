using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.UserControls  
{
	public class UserControWaterSystem : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox grpModelSelectionWaterSys;
		private System.Windows.Forms.CheckBox chkBoxCoolingTowerWaterSys;
		private System.Windows.Forms.CheckBox chkBoxPumpOptimizeWaterSys;
		private System.Windows.Forms.GroupBox grpReconciliationWaterSys;
		private System.Windows.Forms.RadioButton rbReconcileToMidWaterSys;
		private System.Windows.Forms.RadioButton rbReconcileWaterSys;
		private System.Windows.Forms.RadioButton rbReconciletosourcesWaterSys;
		private System.Windows.Forms.GroupBox grpModelConnectivityWaterSys;
		private System.Windows.Forms.RadioButton rbIntegratedWaterSys;
		private System.Windows.Forms.RadioButton rbStandardWaterSys;
		private System.ComponentModel.Container components = null;

		public UserControWaterSystem()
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
			this.grpModelSelectionWaterSys = new System.Windows.Forms.GroupBox();
			this.chkBoxCoolingTowerWaterSys = new System.Windows.Forms.CheckBox();
			this.chkBoxPumpOptimizeWaterSys = new System.Windows.Forms.CheckBox();
			this.grpReconciliationWaterSys = new System.Windows.Forms.GroupBox();
			this.rbReconcileToMidWaterSys = new System.Windows.Forms.RadioButton();
			this.rbReconcileWaterSys = new System.Windows.Forms.RadioButton();
			this.rbReconciletosourcesWaterSys = new System.Windows.Forms.RadioButton();
			this.grpModelConnectivityWaterSys = new System.Windows.Forms.GroupBox();
			this.rbIntegratedWaterSys = new System.Windows.Forms.RadioButton();
			this.rbStandardWaterSys = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.grpModelSelectionWaterSys.SuspendLayout();
			this.grpReconciliationWaterSys.SuspendLayout();
			this.grpModelConnectivityWaterSys.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.grpModelSelectionWaterSys);
			this.groupBox1.Controls.Add(this.grpReconciliationWaterSys);
			this.groupBox1.Controls.Add(this.grpModelConnectivityWaterSys);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(728, 224);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Water System";
			// 
			// grpModelSelectionWaterSys
			// 
			this.grpModelSelectionWaterSys.Controls.Add(this.chkBoxCoolingTowerWaterSys);
			this.grpModelSelectionWaterSys.Controls.Add(this.chkBoxPumpOptimizeWaterSys);
			this.grpModelSelectionWaterSys.Location = new System.Drawing.Point(456, 64);
			this.grpModelSelectionWaterSys.Name = "grpModelSelectionWaterSys";
			this.grpModelSelectionWaterSys.Size = new System.Drawing.Size(264, 120);
			this.grpModelSelectionWaterSys.TabIndex = 5;
			this.grpModelSelectionWaterSys.TabStop = false;
			this.grpModelSelectionWaterSys.Text = "Model Selections ";
			// 
			// chkBoxCoolingTowerWaterSys
			// 
			this.chkBoxCoolingTowerWaterSys.Location = new System.Drawing.Point(24, 56);
			this.chkBoxCoolingTowerWaterSys.Name = "chkBoxCoolingTowerWaterSys";
			this.chkBoxCoolingTowerWaterSys.Size = new System.Drawing.Size(256, 16);
			this.chkBoxCoolingTowerWaterSys.TabIndex = 1;
			this.chkBoxCoolingTowerWaterSys.Text = "Cooling tower cell distribution  optimization";
			// 
			// chkBoxPumpOptimizeWaterSys
			// 
			this.chkBoxPumpOptimizeWaterSys.Location = new System.Drawing.Point(24, 24);
			this.chkBoxPumpOptimizeWaterSys.Name = "chkBoxPumpOptimizeWaterSys";
			this.chkBoxPumpOptimizeWaterSys.Size = new System.Drawing.Size(176, 16);
			this.chkBoxPumpOptimizeWaterSys.TabIndex = 0;
			this.chkBoxPumpOptimizeWaterSys.Text = "Pump optimization (on/off)";
			// 
			// grpReconciliationWaterSys
			// 
			this.grpReconciliationWaterSys.Controls.Add(this.rbReconcileToMidWaterSys);
			this.grpReconciliationWaterSys.Controls.Add(this.rbReconcileWaterSys);
			this.grpReconciliationWaterSys.Controls.Add(this.rbReconciletosourcesWaterSys);
			this.grpReconciliationWaterSys.Location = new System.Drawing.Point(232, 64);
			this.grpReconciliationWaterSys.Name = "grpReconciliationWaterSys";
			this.grpReconciliationWaterSys.Size = new System.Drawing.Size(192, 120);
			this.grpReconciliationWaterSys.TabIndex = 4;
			this.grpReconciliationWaterSys.TabStop = false;
			this.grpReconciliationWaterSys.Text = "Reconciliation";
			// 
			// rbReconcileToMidWaterSys
			// 
			this.rbReconcileToMidWaterSys.Location = new System.Drawing.Point(16, 88);
			this.rbReconcileToMidWaterSys.Name = "rbReconcileToMidWaterSys";
			this.rbReconcileToMidWaterSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconcileToMidWaterSys.TabIndex = 4;
			this.rbReconcileToMidWaterSys.Text = "Reconcile to mid point";
			// 
			// rbReconcileWaterSys
			// 
			this.rbReconcileWaterSys.Location = new System.Drawing.Point(16, 56);
			this.rbReconcileWaterSys.Name = "rbReconcileWaterSys";
			this.rbReconcileWaterSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconcileWaterSys.TabIndex = 3;
			this.rbReconcileWaterSys.Text = "Reconcile to users";
			// 
			// rbReconciletosourcesWaterSys
			// 
			this.rbReconciletosourcesWaterSys.Location = new System.Drawing.Point(16, 24);
			this.rbReconciletosourcesWaterSys.Name = "rbReconciletosourcesWaterSys";
			this.rbReconciletosourcesWaterSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconciletosourcesWaterSys.TabIndex = 2;
			this.rbReconciletosourcesWaterSys.Text = "Reconcile to sources";
			// 
			// grpModelConnectivityWaterSys
			// 
			this.grpModelConnectivityWaterSys.Controls.Add(this.rbIntegratedWaterSys);
			this.grpModelConnectivityWaterSys.Controls.Add(this.rbStandardWaterSys);
			this.grpModelConnectivityWaterSys.Location = new System.Drawing.Point(8, 64);
			this.grpModelConnectivityWaterSys.Name = "grpModelConnectivityWaterSys";
			this.grpModelConnectivityWaterSys.Size = new System.Drawing.Size(192, 120);
			this.grpModelConnectivityWaterSys.TabIndex = 3;
			this.grpModelConnectivityWaterSys.TabStop = false;
			this.grpModelConnectivityWaterSys.Text = "Model  Connectivity";
			// 
			// rbIntegratedWaterSys
			// 
			this.rbIntegratedWaterSys.Location = new System.Drawing.Point(16, 56);
			this.rbIntegratedWaterSys.Name = "rbIntegratedWaterSys";
			this.rbIntegratedWaterSys.Size = new System.Drawing.Size(120, 24);
			this.rbIntegratedWaterSys.TabIndex = 1;
			this.rbIntegratedWaterSys.Text = "Integrated";
			// 
			// rbStandardWaterSys
			// 
			this.rbStandardWaterSys.Location = new System.Drawing.Point(16, 24);
			this.rbStandardWaterSys.Name = "rbStandardWaterSys";
			this.rbStandardWaterSys.Size = new System.Drawing.Size(120, 24);
			this.rbStandardWaterSys.TabIndex = 0;
			this.rbStandardWaterSys.Text = "Standard";
			// 
			// UserControWaterSystem
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControWaterSystem";
			this.Size = new System.Drawing.Size(728, 224);
			this.groupBox1.ResumeLayout(false);
			this.grpModelSelectionWaterSys.ResumeLayout(false);
			this.grpReconciliationWaterSys.ResumeLayout(false);
			this.grpModelConnectivityWaterSys.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
