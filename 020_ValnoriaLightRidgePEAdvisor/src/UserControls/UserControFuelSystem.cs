/*
 * Lays out fuel system options: a Fill-docked "Fuel System" group holds five radio-button groups
 * and a From/To range of two text boxes. The radio groups cover model connectivity,
 * reconciliation, site matrix status, heating value and fuel gas analysis. Radio buttons in the
 * same GroupBox uncheck each other, so each group holds at most one choice, and none is checked at
 * start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	/// <summary>
	/// Summary description for UserControFuelSystem.
	/// </summary>
	public class UserControFuelSystem : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Free-text bounds of the pseudo component range. Both start empty, and the control
		/// applies no check to their content or their order.
		/// </summary>
		private System.Windows.Forms.TextBox txtTo;
		private System.Windows.Forms.TextBox txtFrom;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Each option set sits in its own GroupBox, so checking a button in one group leaves the
		/// other groups unchanged.
		/// </summary>
		private System.Windows.Forms.GroupBox grpFuelGasAnalysisFuelSys;
		private System.Windows.Forms.RadioButton rbDryFuelSys;
		private System.Windows.Forms.RadioButton rbWetFuelSys;
		private System.Windows.Forms.GroupBox grpHeatingValueFuelSys;
		private System.Windows.Forms.RadioButton rbHHVFuelSys;
		private System.Windows.Forms.RadioButton LHVFuelSys;
		private System.Windows.Forms.GroupBox grpSiteMatrixStatusFuelSys;
		private System.Windows.Forms.RadioButton rbUnloadedFuelSys;
		private System.Windows.Forms.RadioButton rbLoadedFuelSys;
		/// <summary>
		/// The only group with three choices: reconcile to sources, to users or to mid point.
		/// </summary>
		private System.Windows.Forms.GroupBox grpReconciliationFuelSys;
		private System.Windows.Forms.RadioButton rbReconcileToMidPointFuelSys;
		private System.Windows.Forms.RadioButton rbReconcileToUserFuelSys;
		private System.Windows.Forms.RadioButton rbReconcileToSorceFuelSys;
		private System.Windows.Forms.GroupBox grpModelConnectivityFuelSys;
		private System.Windows.Forms.RadioButton rbFSIntegrated;
		private System.Windows.Forms.RadioButton rbFSStandard;
		/// <summary>
		/// Never assigned, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region "UserControFuelSystem"
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/UserControFuelSystem/UserControFuelSystemConstructorComment'/>
		public UserControFuelSystem()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		#endregion

		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/UserControFuelSystem/UserControFuelSystemDispose'/>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Disposing the control also disposes its child controls, so groupBox1 and everything
			// nested in it are released here.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/UserControFuelSystem/UserControFuelSystemInitializeComponent'/>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtTo = new System.Windows.Forms.TextBox();
			this.txtFrom = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.grpFuelGasAnalysisFuelSys = new System.Windows.Forms.GroupBox();
			this.rbDryFuelSys = new System.Windows.Forms.RadioButton();
			this.rbWetFuelSys = new System.Windows.Forms.RadioButton();
			this.grpHeatingValueFuelSys = new System.Windows.Forms.GroupBox();
			this.rbHHVFuelSys = new System.Windows.Forms.RadioButton();
			this.LHVFuelSys = new System.Windows.Forms.RadioButton();
			this.grpSiteMatrixStatusFuelSys = new System.Windows.Forms.GroupBox();
			this.rbUnloadedFuelSys = new System.Windows.Forms.RadioButton();
			this.rbLoadedFuelSys = new System.Windows.Forms.RadioButton();
			this.grpReconciliationFuelSys = new System.Windows.Forms.GroupBox();
			this.rbReconcileToMidPointFuelSys = new System.Windows.Forms.RadioButton();
			this.rbReconcileToUserFuelSys = new System.Windows.Forms.RadioButton();
			this.rbReconcileToSorceFuelSys = new System.Windows.Forms.RadioButton();
			this.grpModelConnectivityFuelSys = new System.Windows.Forms.GroupBox();
			this.rbFSIntegrated = new System.Windows.Forms.RadioButton();
			this.rbFSStandard = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.grpFuelGasAnalysisFuelSys.SuspendLayout();
			this.grpHeatingValueFuelSys.SuspendLayout();
			this.grpSiteMatrixStatusFuelSys.SuspendLayout();
			this.grpReconciliationFuelSys.SuspendLayout();
			this.grpModelConnectivityFuelSys.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.grpFuelGasAnalysisFuelSys);
			this.groupBox1.Controls.Add(this.grpHeatingValueFuelSys);
			this.groupBox1.Controls.Add(this.grpSiteMatrixStatusFuelSys);
			this.groupBox1.Controls.Add(this.grpReconciliationFuelSys);
			this.groupBox1.Controls.Add(this.grpModelConnectivityFuelSys);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(832, 336);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Fuel System";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtTo);
			this.groupBox2.Controls.Add(this.txtFrom);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(440, 176);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(328, 64);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Pseudo Component Range";
			// 
			// txtTo
			// 
			this.txtTo.Location = new System.Drawing.Point(216, 32);
			this.txtTo.Name = "txtTo";
			this.txtTo.Size = new System.Drawing.Size(89, 20);
			this.txtTo.TabIndex = 4;
			this.txtTo.Text = "";
			// 
			// txtFrom
			// 
			this.txtFrom.Location = new System.Drawing.Point(72, 32);
			this.txtFrom.Name = "txtFrom";
			this.txtFrom.Size = new System.Drawing.Size(91, 20);
			this.txtFrom.TabIndex = 3;
			this.txtFrom.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(176, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 24);
			this.label4.TabIndex = 2;
			this.label4.Text = "To";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 24);
			this.label3.TabIndex = 1;
			this.label3.Text = "From";
			// 
			// grpFuelGasAnalysisFuelSys
			// 
			this.grpFuelGasAnalysisFuelSys.Controls.Add(this.rbDryFuelSys);
			this.grpFuelGasAnalysisFuelSys.Controls.Add(this.rbWetFuelSys);
			this.grpFuelGasAnalysisFuelSys.Location = new System.Drawing.Point(440, 48);
			this.grpFuelGasAnalysisFuelSys.Name = "grpFuelGasAnalysisFuelSys";
			this.grpFuelGasAnalysisFuelSys.Size = new System.Drawing.Size(160, 88);
			this.grpFuelGasAnalysisFuelSys.TabIndex = 11;
			this.grpFuelGasAnalysisFuelSys.TabStop = false;
			this.grpFuelGasAnalysisFuelSys.Text = "Fuel Gas Analysis";
			// 
			// rbDryFuelSys
			// 
			this.rbDryFuelSys.Location = new System.Drawing.Point(16, 56);
			this.rbDryFuelSys.Name = "rbDryFuelSys";
			this.rbDryFuelSys.Size = new System.Drawing.Size(120, 24);
			this.rbDryFuelSys.TabIndex = 1;
			this.rbDryFuelSys.Text = "DRY";
			// 
			// rbWetFuelSys
			// 
			this.rbWetFuelSys.Location = new System.Drawing.Point(16, 24);
			this.rbWetFuelSys.Name = "rbWetFuelSys";
			this.rbWetFuelSys.Size = new System.Drawing.Size(120, 24);
			this.rbWetFuelSys.TabIndex = 0;
			this.rbWetFuelSys.Text = "WET";
			// 
			// grpHeatingValueFuelSys
			// 
			this.grpHeatingValueFuelSys.Controls.Add(this.rbHHVFuelSys);
			this.grpHeatingValueFuelSys.Controls.Add(this.LHVFuelSys);
			this.grpHeatingValueFuelSys.Location = new System.Drawing.Point(256, 176);
			this.grpHeatingValueFuelSys.Name = "grpHeatingValueFuelSys";
			this.grpHeatingValueFuelSys.Size = new System.Drawing.Size(160, 120);
			this.grpHeatingValueFuelSys.TabIndex = 10;
			this.grpHeatingValueFuelSys.TabStop = false;
			this.grpHeatingValueFuelSys.Text = "Heating Value";
			// 
			// rbHHVFuelSys
			// 
			this.rbHHVFuelSys.Location = new System.Drawing.Point(16, 56);
			this.rbHHVFuelSys.Name = "rbHHVFuelSys";
			this.rbHHVFuelSys.Size = new System.Drawing.Size(120, 24);
			this.rbHHVFuelSys.TabIndex = 1;
			this.rbHHVFuelSys.Text = "HHV";
			// 
			// LHVFuelSys
			// 
			this.LHVFuelSys.Location = new System.Drawing.Point(16, 24);
			this.LHVFuelSys.Name = "LHVFuelSys";
			this.LHVFuelSys.Size = new System.Drawing.Size(120, 24);
			this.LHVFuelSys.TabIndex = 0;
			this.LHVFuelSys.Text = "LHV";
			// 
			// grpSiteMatrixStatusFuelSys
			// 
			this.grpSiteMatrixStatusFuelSys.Controls.Add(this.rbUnloadedFuelSys);
			this.grpSiteMatrixStatusFuelSys.Controls.Add(this.rbLoadedFuelSys);
			this.grpSiteMatrixStatusFuelSys.Location = new System.Drawing.Point(256, 48);
			this.grpSiteMatrixStatusFuelSys.Name = "grpSiteMatrixStatusFuelSys";
			this.grpSiteMatrixStatusFuelSys.Size = new System.Drawing.Size(160, 88);
			this.grpSiteMatrixStatusFuelSys.TabIndex = 9;
			this.grpSiteMatrixStatusFuelSys.TabStop = false;
			this.grpSiteMatrixStatusFuelSys.Text = "Site Matrix Status ";
			// 
			// rbUnloadedFuelSys
			// 
			this.rbUnloadedFuelSys.Location = new System.Drawing.Point(16, 56);
			this.rbUnloadedFuelSys.Name = "rbUnloadedFuelSys";
			this.rbUnloadedFuelSys.Size = new System.Drawing.Size(120, 24);
			this.rbUnloadedFuelSys.TabIndex = 1;
			this.rbUnloadedFuelSys.Text = "Unloaded";
			// 
			// rbLoadedFuelSys
			// 
			this.rbLoadedFuelSys.Location = new System.Drawing.Point(16, 24);
			this.rbLoadedFuelSys.Name = "rbLoadedFuelSys";
			this.rbLoadedFuelSys.Size = new System.Drawing.Size(120, 24);
			this.rbLoadedFuelSys.TabIndex = 0;
			this.rbLoadedFuelSys.Text = "Loaded";
			// 
			// grpReconciliationFuelSys
			// 
			this.grpReconciliationFuelSys.Controls.Add(this.rbReconcileToMidPointFuelSys);
			this.grpReconciliationFuelSys.Controls.Add(this.rbReconcileToUserFuelSys);
			this.grpReconciliationFuelSys.Controls.Add(this.rbReconcileToSorceFuelSys);
			this.grpReconciliationFuelSys.Location = new System.Drawing.Point(56, 176);
			this.grpReconciliationFuelSys.Name = "grpReconciliationFuelSys";
			this.grpReconciliationFuelSys.Size = new System.Drawing.Size(176, 120);
			this.grpReconciliationFuelSys.TabIndex = 8;
			this.grpReconciliationFuelSys.TabStop = false;
			this.grpReconciliationFuelSys.Text = "Reconciliation";
			// 
			// rbReconcileToMidPointFuelSys
			// 
			this.rbReconcileToMidPointFuelSys.Location = new System.Drawing.Point(16, 88);
			this.rbReconcileToMidPointFuelSys.Name = "rbReconcileToMidPointFuelSys";
			this.rbReconcileToMidPointFuelSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconcileToMidPointFuelSys.TabIndex = 4;
			this.rbReconcileToMidPointFuelSys.Text = "Reconcile to mid point";
			// 
			// rbReconcileToUserFuelSys
			// 
			this.rbReconcileToUserFuelSys.Location = new System.Drawing.Point(16, 56);
			this.rbReconcileToUserFuelSys.Name = "rbReconcileToUserFuelSys";
			this.rbReconcileToUserFuelSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconcileToUserFuelSys.TabIndex = 3;
			this.rbReconcileToUserFuelSys.Text = "Reconcile to users";
			// 
			// rbReconcileToSorceFuelSys
			// 
			this.rbReconcileToSorceFuelSys.Location = new System.Drawing.Point(16, 24);
			this.rbReconcileToSorceFuelSys.Name = "rbReconcileToSorceFuelSys";
			this.rbReconcileToSorceFuelSys.Size = new System.Drawing.Size(136, 24);
			this.rbReconcileToSorceFuelSys.TabIndex = 2;
			this.rbReconcileToSorceFuelSys.Text = "Reconcile to sources";
			// 
			// grpModelConnectivityFuelSys
			// 
			this.grpModelConnectivityFuelSys.Controls.Add(this.rbFSIntegrated);
			this.grpModelConnectivityFuelSys.Controls.Add(this.rbFSStandard);
			this.grpModelConnectivityFuelSys.Location = new System.Drawing.Point(56, 48);
			this.grpModelConnectivityFuelSys.Name = "grpModelConnectivityFuelSys";
			this.grpModelConnectivityFuelSys.Size = new System.Drawing.Size(176, 120);
			this.grpModelConnectivityFuelSys.TabIndex = 7;
			this.grpModelConnectivityFuelSys.TabStop = false;
			this.grpModelConnectivityFuelSys.Text = "Model  Connectivity";
			// 
			// rbFSIntegrated
			// 
			this.rbFSIntegrated.Location = new System.Drawing.Point(16, 56);
			this.rbFSIntegrated.Name = "rbFSIntegrated";
			this.rbFSIntegrated.Size = new System.Drawing.Size(120, 24);
			this.rbFSIntegrated.TabIndex = 1;
			this.rbFSIntegrated.Text = "Integrated";
			// 
			// rbFSStandard
			// 
			this.rbFSStandard.Location = new System.Drawing.Point(16, 24);
			this.rbFSStandard.Name = "rbFSStandard";
			this.rbFSStandard.Size = new System.Drawing.Size(120, 24);
			this.rbFSStandard.TabIndex = 0;
			this.rbFSStandard.Text = "Standard";
			// 
			// UserControFuelSystem
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "UserControFuelSystem";
			this.Size = new System.Drawing.Size(832, 336);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.grpFuelGasAnalysisFuelSys.ResumeLayout(false);
			this.grpHeatingValueFuelSys.ResumeLayout(false);
			this.grpSiteMatrixStatusFuelSys.ResumeLayout(false);
			this.grpReconciliationFuelSys.ResumeLayout(false);
			this.grpModelConnectivityFuelSys.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
