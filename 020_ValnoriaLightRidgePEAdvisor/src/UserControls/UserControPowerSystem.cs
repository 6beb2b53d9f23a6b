/*
 * Builds a fixed input panel: one group box titled "Power System" fills the control and holds six
 * Syncfusion grouping grids in two columns, plus two radio-button groups for model connectivity
 * and reconciliation. The constructor only runs InitializeComponent, and the class binds no data
 * and handles no events itself.
 */
#region Using directives

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;

#endregion

namespace Valnoria.LightRidge.PEAdvisor.UserControls
{
	public class UserControPowerSystem : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpReconciliationPowerSys;
        /// <summary>
        /// These three buttons share one group box, so WinForms allows only one of them to be
        /// checked; none starts checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbReconcileToMidPowerSys;
        private System.Windows.Forms.RadioButton rbReconciletousersPowerSys;
        private System.Windows.Forms.RadioButton rbReconciletosourcesPowerSys;
        private System.Windows.Forms.GroupBox grpModelConnectivityPowerSys;
        /// <summary>
        /// Standard and Integrated form their own exclusive pair, independent of the reconciliation
        /// choice.
        /// </summary>
        private System.Windows.Forms.RadioButton rbIntegratedPowerSys;
        private System.Windows.Forms.RadioButton rbStandardPowerSys;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridUtilitiesInternalDemand;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl griOnsiteGeneration;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridConstraints;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridPowerImport;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridPowerExport;
        private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteDemand;
		/// <summary> Required designer variable.</summary>
		private System.ComponentModel.Container components = null;
		
        public UserControPowerSystem()
		{
			InitializeComponent();
		}
		
		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, never on the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call disposes the child controls added to Controls.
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
            this.grpReconciliationPowerSys = new System.Windows.Forms.GroupBox();
            this.rbReconcileToMidPowerSys = new System.Windows.Forms.RadioButton();
            this.rbReconciletousersPowerSys = new System.Windows.Forms.RadioButton();
            this.rbReconciletosourcesPowerSys = new System.Windows.Forms.RadioButton();
            this.grpModelConnectivityPowerSys = new System.Windows.Forms.GroupBox();
            this.rbIntegratedPowerSys = new System.Windows.Forms.RadioButton();
            this.rbStandardPowerSys = new System.Windows.Forms.RadioButton();
            this.gridUtilitiesInternalDemand = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.griOnsiteGeneration = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridConstraints = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridPowerImport = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridPowerExport = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.gridSiteDemand = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.groupBox1.SuspendLayout();
            this.grpReconciliationPowerSys.SuspendLayout();
            this.grpModelConnectivityPowerSys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUtilitiesInternalDemand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.griOnsiteGeneration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstraints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteDemand)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grpReconciliationPowerSys);
            this.groupBox1.Controls.Add(this.grpModelConnectivityPowerSys);
            this.groupBox1.Controls.Add(this.gridUtilitiesInternalDemand);
            this.groupBox1.Controls.Add(this.griOnsiteGeneration);
            this.groupBox1.Controls.Add(this.gridConstraints);
            this.groupBox1.Controls.Add(this.gridPowerImport);
            this.groupBox1.Controls.Add(this.gridPowerExport);
            this.groupBox1.Controls.Add(this.gridSiteDemand);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(872, 520);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Power System";
            // 
            // grpReconciliationPowerSys
            // 
            this.grpReconciliationPowerSys.Controls.Add(this.rbReconcileToMidPowerSys);
            this.grpReconciliationPowerSys.Controls.Add(this.rbReconciletousersPowerSys);
            this.grpReconciliationPowerSys.Controls.Add(this.rbReconciletosourcesPowerSys);
            this.grpReconciliationPowerSys.Location = new System.Drawing.Point(680, 168);
            this.grpReconciliationPowerSys.Name = "grpReconciliationPowerSys";
            this.grpReconciliationPowerSys.Size = new System.Drawing.Size(160, 120);
            this.grpReconciliationPowerSys.TabIndex = 16;
            this.grpReconciliationPowerSys.TabStop = false;
            this.grpReconciliationPowerSys.Text = "Reconciliation";
            // 
            // rbReconcileToMidPowerSys
            // 
            this.rbReconcileToMidPowerSys.Location = new System.Drawing.Point(16, 88);
            this.rbReconcileToMidPowerSys.Name = "rbReconcileToMidPowerSys";
            this.rbReconcileToMidPowerSys.Size = new System.Drawing.Size(136, 24);
            this.rbReconcileToMidPowerSys.TabIndex = 4;
            this.rbReconcileToMidPowerSys.Text = "Reconcile to mid point";
            // 
            // rbReconciletousersPowerSys
            // 
            this.rbReconciletousersPowerSys.Location = new System.Drawing.Point(16, 56);
            this.rbReconciletousersPowerSys.Name = "rbReconciletousersPowerSys";
            this.rbReconciletousersPowerSys.Size = new System.Drawing.Size(136, 24);
            this.rbReconciletousersPowerSys.TabIndex = 3;
            this.rbReconciletousersPowerSys.Text = "Reconcile to users";
            // 
            // rbReconciletosourcesPowerSys
            // 
            this.rbReconciletosourcesPowerSys.Location = new System.Drawing.Point(16, 24);
            this.rbReconciletosourcesPowerSys.Name = "rbReconciletosourcesPowerSys";
            this.rbReconciletosourcesPowerSys.Size = new System.Drawing.Size(136, 24);
            this.rbReconciletosourcesPowerSys.TabIndex = 2;
            this.rbReconciletosourcesPowerSys.Text = "Reconcile to sources";
            // 
            // grpModelConnectivityPowerSys
            // 
            this.grpModelConnectivityPowerSys.Controls.Add(this.rbIntegratedPowerSys);
            this.grpModelConnectivityPowerSys.Controls.Add(this.rbStandardPowerSys);
            this.grpModelConnectivityPowerSys.Location = new System.Drawing.Point(680, 64);
            this.grpModelConnectivityPowerSys.Name = "grpModelConnectivityPowerSys";
            this.grpModelConnectivityPowerSys.Size = new System.Drawing.Size(160, 88);
            this.grpModelConnectivityPowerSys.TabIndex = 15;
            this.grpModelConnectivityPowerSys.TabStop = false;
            this.grpModelConnectivityPowerSys.Text = "Model  Connectivity";
            // 
            // rbIntegratedPowerSys
            // 
            this.rbIntegratedPowerSys.Location = new System.Drawing.Point(16, 56);
            this.rbIntegratedPowerSys.Name = "rbIntegratedPowerSys";
            this.rbIntegratedPowerSys.Size = new System.Drawing.Size(120, 24);
            this.rbIntegratedPowerSys.TabIndex = 1;
            this.rbIntegratedPowerSys.Text = "Integrated";
            // 
            // rbStandardPowerSys
            // 
            this.rbStandardPowerSys.Location = new System.Drawing.Point(16, 24);
            this.rbStandardPowerSys.Name = "rbStandardPowerSys";
            this.rbStandardPowerSys.Size = new System.Drawing.Size(120, 24);
            this.rbStandardPowerSys.TabIndex = 0;
            this.rbStandardPowerSys.Text = "Standard";
            // 
            // gridUtilitiesInternalDemand
            // 
            this.gridUtilitiesInternalDemand.BackColor = System.Drawing.SystemColors.Window;
            this.gridUtilitiesInternalDemand.Location = new System.Drawing.Point(368, 272);
            this.gridUtilitiesInternalDemand.Name = "gridUtilitiesInternalDemand";
            this.gridUtilitiesInternalDemand.Size = new System.Drawing.Size(304, 112);
            this.gridUtilitiesInternalDemand.TabIndex = 14;
            this.gridUtilitiesInternalDemand.Text = "gridGroupingControl7";
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.CaptionText = "Utilities Internal Demand: {RecordCount} Items";
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridUtilitiesInternalDemand.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridUtilitiesInternalDemand.VersionInfo = "3.301.0.0";
            // 
            // griOnsiteGeneration
            // 
            this.griOnsiteGeneration.BackColor = System.Drawing.SystemColors.Window;
            this.griOnsiteGeneration.Location = new System.Drawing.Point(368, 160);
            this.griOnsiteGeneration.Name = "griOnsiteGeneration";
            this.griOnsiteGeneration.Size = new System.Drawing.Size(304, 104);
            this.griOnsiteGeneration.TabIndex = 13;
            this.griOnsiteGeneration.Text = "gridGroupingControl6";
            this.griOnsiteGeneration.TopLevelGroupOptions.CaptionText = "Onsite Generation: {RecordCount} Items";
            this.griOnsiteGeneration.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.griOnsiteGeneration.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.griOnsiteGeneration.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.griOnsiteGeneration.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.griOnsiteGeneration.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.griOnsiteGeneration.VersionInfo = "3.301.0.0";
            // 
            // gridConstraints
            // 
            this.gridConstraints.BackColor = System.Drawing.SystemColors.Window;
            this.gridConstraints.Location = new System.Drawing.Point(368, 56);
            this.gridConstraints.Name = "gridConstraints";
            this.gridConstraints.Size = new System.Drawing.Size(304, 96);
            this.gridConstraints.TabIndex = 12;
            this.gridConstraints.Text = "gridGroupingControl4";
            this.gridConstraints.TopLevelGroupOptions.CaptionText = "Constraints: {RecordCount} Items";
            this.gridConstraints.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridConstraints.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridConstraints.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridConstraints.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridConstraints.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridConstraints.VersionInfo = "3.301.0.0";
            // 
            // gridPowerImport
            // 
            this.gridPowerImport.BackColor = System.Drawing.SystemColors.Window;
            this.gridPowerImport.Location = new System.Drawing.Point(72, 272);
            this.gridPowerImport.Name = "gridPowerImport";
            this.gridPowerImport.Size = new System.Drawing.Size(288, 112);
            this.gridPowerImport.TabIndex = 11;
            this.gridPowerImport.Text = "gridGroupingControl3";
            this.gridPowerImport.TopLevelGroupOptions.CaptionText = "Power Import: {RecordCount} Items";
            this.gridPowerImport.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridPowerImport.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridPowerImport.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridPowerImport.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridPowerImport.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridPowerImport.VersionInfo = "3.301.0.0";
            // 
            // gridPowerExport
            // 
            this.gridPowerExport.BackColor = System.Drawing.SystemColors.Window;
            this.gridPowerExport.Location = new System.Drawing.Point(72, 160);
            this.gridPowerExport.Name = "gridPowerExport";
            this.gridPowerExport.Size = new System.Drawing.Size(288, 104);
            this.gridPowerExport.TabIndex = 10;
            this.gridPowerExport.Text = "gridGroupingControl2";
            this.gridPowerExport.TopLevelGroupOptions.CaptionText = "Power Export: {RecordCount} Items";
            this.gridPowerExport.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridPowerExport.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridPowerExport.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridPowerExport.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridPowerExport.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridPowerExport.VersionInfo = "3.301.0.0";
            // 
            // gridSiteDemand
            // 
            this.gridSiteDemand.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteDemand.Location = new System.Drawing.Point(72, 56);
            this.gridSiteDemand.Name = "gridSiteDemand";
            this.gridSiteDemand.Size = new System.Drawing.Size(288, 96);
            this.gridSiteDemand.TabIndex = 9;
            this.gridSiteDemand.Text = "gridGroupingControl1";
            this.gridSiteDemand.TopLevelGroupOptions.CaptionText = "Site Demand: {RecordCount} Items";
            this.gridSiteDemand.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteDemand.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridSiteDemand.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridSiteDemand.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteDemand.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteDemand.VersionInfo = "3.301.0.0";
            // 
            // UserControPowerSystem
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "UserControPowerSystem";
            this.Size = new System.Drawing.Size(872, 520);
            this.groupBox1.ResumeLayout(false);
            this.grpReconciliationPowerSys.ResumeLayout(false);
            this.grpModelConnectivityPowerSys.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUtilitiesInternalDemand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.griOnsiteGeneration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridConstraints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridPowerExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteDemand)).EndInit();
            this.ResumeLayout(false);

		}
		
        #endregion
    }
}
