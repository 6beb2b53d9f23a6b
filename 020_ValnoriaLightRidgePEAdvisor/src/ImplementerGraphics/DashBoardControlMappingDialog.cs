/*
 * Defines a fixed tool-window dialog with a read-only grouping grid, whose caption shows its
 * record count, next to an empty "Modes" group box and above an OK and Cancel bar. The constructor
 * only builds this layout. Nothing shown here fills the grid or adds controls to the group box,
 * and the dialog result comes only from the buttons' DialogResult settings.
 */
#region Using Directives
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using Syncfusion.Windows.Forms.Diagram;
using Valnoria.Lightridge.LRRUI.Controls;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Globals;
using Valnoria.LightRidge.PEAdvisor.IOScreen;
using Valnoria.LightRidge.PEAdvisor.GroupProperties;
#endregion
namespace Valnoria.LightRidge.PEAdvisor.ImplementerGraphics 
{
	public class DashBoardControlMappingDialog : System.Windows.Forms.Form
	{
		#region controls
		private System.Windows.Forms.Splitter spltrBottom;
		private System.Windows.Forms.Button btnCncl;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridSiteCompProps;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlGrid;
		private System.Windows.Forms.Panel pnlLeft;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlMain;
		#endregion

		#region "Dispose"
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region "VS GENERATED CODE"	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.spltrBottom = new System.Windows.Forms.Splitter();
            this.btnCncl = new System.Windows.Forms.Button();
            this.gridSiteCompProps = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlMain = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // spltrBottom
            // 
            this.spltrBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.spltrBottom.Enabled = false;
            this.spltrBottom.Location = new System.Drawing.Point(0, 293);
            this.spltrBottom.Name = "spltrBottom";
            this.spltrBottom.Size = new System.Drawing.Size(729, 3);
            this.spltrBottom.TabIndex = 1;
            this.spltrBottom.TabStop = false;
            // 
            // btnCncl
            // 
            this.btnCncl.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCncl.Location = new System.Drawing.Point(551, 13);
            this.btnCncl.Name = "btnCncl";
            this.btnCncl.Size = new System.Drawing.Size(75, 23);
            this.btnCncl.TabIndex = 1;
            this.btnCncl.Text = "Cancel";
            // 
            // gridSiteCompProps
            // 
            this.gridSiteCompProps.BackColor = System.Drawing.SystemColors.Window;
            this.gridSiteCompProps.CausesValidation = false;
            this.gridSiteCompProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSiteCompProps.Location = new System.Drawing.Point(0, 0);
            this.gridSiteCompProps.Name = "gridSiteCompProps";
            // 
            // gridSiteCompProps.TableDescriptor
            // 
            this.gridSiteCompProps.TableDescriptor.AllowEdit = false;
            this.gridSiteCompProps.TableDescriptor.AllowNew = false;
            this.gridSiteCompProps.TableDescriptor.AllowRemove = false;
            this.gridSiteCompProps.Size = new System.Drawing.Size(471, 293);
            this.gridSiteCompProps.TabIndex = 0;
            this.gridSiteCompProps.Text = "gridGroupingControl1";
            this.gridSiteCompProps.TopLevelGroupOptions.CaptionText = "Attributes: {RecordCount} Items";
            this.gridSiteCompProps.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridSiteCompProps.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridSiteCompProps.VersionInfo = "3.301.0.0";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(639, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBottom.Controls.Add(this.btnCncl);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 296);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(729, 48);
            this.pnlBottom.TabIndex = 0;
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.gridSiteCompProps);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(471, 293);
            this.pnlGrid.TabIndex = 0;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.groupBox1);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(474, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(255, 293);
            this.pnlLeft.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(24, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 256);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Modes";
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.pnlLeft);
            this.pnlTop.Controls.Add(this.splitter1);
            this.pnlTop.Controls.Add(this.pnlGrid);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(729, 293);
            this.pnlTop.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(471, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 293);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Controls.Add(this.spltrBottom);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(729, 344);
            this.pnlMain.TabIndex = 1;
            // 
            // DashBoardControlMappingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 344);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DashBoardControlMappingDialog";
            this.Text = "DashBoardControlMappingDialog";
            ((System.ComponentModel.ISupportInitialize)(this.gridSiteCompProps)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Never assigned in the code shown, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		#endregion

		#region Private Methods
        /// <summary>
        /// Constructor.
        /// </summary>
		public DashBoardControlMappingDialog()
		{	
			// Only builds the designer layout; no data is bound to the grid here.
			InitializeComponent();
        }
		#endregion
    }
}
