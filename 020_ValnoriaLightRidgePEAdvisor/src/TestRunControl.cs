/*
 * Lets the user pick a historian connection, a saved set and a start and end time, then start a
 * run. The constructor builds the controls, takes the application object from the AppDomain and
 * initializes the RunController. On Load, the historian combo is bound to the controller's
 * connections. Choosing a historian passes its index to the controller and binds the set,
 * start-time and end-time combos to one shared saved-sets list. Run checks the connection, asks
 * about saving, then hands the two time texts to the controller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Description of TestRunControl.
	/// </summary>
	public class TestRunControl : System.Windows.Forms.UserControl
	{
		#region "TestRunControl"
		private System.Windows.Forms.Button cmdAutoRun;
		private System.Windows.Forms.Button cmdRun;
		private System.Windows.Forms.ComboBox cmbEndtime;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbStartTime;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblSavedSets;
		private System.Windows.Forms.ComboBox cmbSelectSet;

		private BELLATORApp _app;
		private System.Windows.Forms.ComboBox cmdHistorianConnections;
		private System.Windows.Forms.Label lblHistorian;
		/// <summary>
		/// Shared data source of the set, start-time and end-time combos; the historian selection
		/// handler binds all three to it.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORHistSavedSets _bellatorSavedSets = new Valnoria.LightRidge.BusinessObjects.BELLATORHistSavedSets();
		private RunController _runController = new RunController();
		/// <summary>
		/// Never assigned, so it stays null and Dispose only calls the base class.
		/// </summary>
		private System.ComponentModel.Container components = null;


		/// <include file='jhelp/HLP_PW_ValnoriaUI.xml' path='HelpFiles/File/TestRunControl/ConstructorHelpComment'/>
		public TestRunControl()
		{
			InitializeComponent();
			
			// The "as" cast yields null if the AppDomain slot "AppObject" is unset or holds
			// another type. The slot must be filled with an BELLATORApp before this control is built,
			// because cmdRun_Click uses _app without a null check.
			_app = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// Runs in the constructor, before the Load handler reads HistorianConnections from the
			// same controller.
			_runController.Initialize();
		}
		#endregion

		#region "Dispose"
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
		private void InitializeComponent()
		{
			this.cmdAutoRun = new System.Windows.Forms.Button();
			this.cmdRun = new System.Windows.Forms.Button();
			this.cmbEndtime = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbStartTime = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblSavedSets = new System.Windows.Forms.Label();
			this.cmbSelectSet = new System.Windows.Forms.ComboBox();
			this.cmdHistorianConnections = new System.Windows.Forms.ComboBox();
			this.lblHistorian = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdAutoRun
			// 
			this.cmdAutoRun.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cmdAutoRun.Location = new System.Drawing.Point(152, 152);
			this.cmdAutoRun.Name = "cmdAutoRun";
			this.cmdAutoRun.Size = new System.Drawing.Size(88, 32);
			this.cmdAutoRun.TabIndex = 31;
			this.cmdAutoRun.Tag = "SID_AUTORUN";
			this.cmdAutoRun.UseVisualStyleBackColor = false;
			this.cmdAutoRun.Click += new System.EventHandler(this.cmdAutoRun_Click);
			// 
			// cmdRun
			// 
			this.cmdRun.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cmdRun.Location = new System.Drawing.Point(48, 152);
			this.cmdRun.Name = "cmdRun";
			this.cmdRun.Size = new System.Drawing.Size(88, 32);
			this.cmdRun.TabIndex = 30;
			this.cmdRun.Tag = "SID_RUN";
			this.cmdRun.UseVisualStyleBackColor = false;
			this.cmdRun.Click += new System.EventHandler(this.cmdRun_Click);
			// 
			// cmbEndtime
			// 
			this.cmbEndtime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbEndtime.Location = new System.Drawing.Point(72, 112);
			this.cmbEndtime.Name = "cmbEndtime";
			this.cmbEndtime.Size = new System.Drawing.Size(200, 21);
			this.cmbEndtime.TabIndex = 29;
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 24);
			this.label2.TabIndex = 28;
			this.label2.Tag = "SID_ENDTIME";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbStartTime
			// 
			this.cmbStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbStartTime.Location = new System.Drawing.Point(72, 72);
			this.cmbStartTime.Name = "cmbStartTime";
			this.cmbStartTime.Size = new System.Drawing.Size(200, 21);
			this.cmbStartTime.TabIndex = 27;
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 24);
			this.label1.TabIndex = 26;
			this.label1.Tag = "SID_STARTTIME";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSavedSets
			// 
			this.lblSavedSets.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblSavedSets.Location = new System.Drawing.Point(8, 40);
			this.lblSavedSets.Name = "lblSavedSets";
			this.lblSavedSets.Size = new System.Drawing.Size(64, 24);
			this.lblSavedSets.TabIndex = 25;
			this.lblSavedSets.Tag = "SID-SAVEDSETS";
			this.lblSavedSets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbSelectSet
			// 
			this.cmbSelectSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbSelectSet.BackColor = System.Drawing.SystemColors.Menu;
			this.cmbSelectSet.Location = new System.Drawing.Point(72, 40);
			this.cmbSelectSet.Name = "cmbSelectSet";
			this.cmbSelectSet.Size = new System.Drawing.Size(200, 21);
			this.cmbSelectSet.TabIndex = 24;
			// 
			// cmdHistorianConnections
			// 
			this.cmdHistorianConnections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cmdHistorianConnections.BackColor = System.Drawing.SystemColors.Menu;
			this.cmdHistorianConnections.Location = new System.Drawing.Point(72, 8);
			this.cmdHistorianConnections.Name = "cmdHistorianConnections";
			this.cmdHistorianConnections.Size = new System.Drawing.Size(200, 21);
			this.cmdHistorianConnections.TabIndex = 32;
			this.cmdHistorianConnections.SelectedIndexChanged += new System.EventHandler(this.cmdHistorianConnections_SelectedIndexChanged);
			// 
			// lblHistorian
			// 
			this.lblHistorian.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblHistorian.Location = new System.Drawing.Point(8, 8);
			this.lblHistorian.Name = "lblHistorian";
			this.lblHistorian.Size = new System.Drawing.Size(56, 24);
			this.lblHistorian.TabIndex = 33;
			this.lblHistorian.Tag = "SID_HISTORIAN";
			this.lblHistorian.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TestRunControl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.Controls.Add(this.lblHistorian);
			this.Controls.Add(this.cmdHistorianConnections);
			this.Controls.Add(this.cmdAutoRun);
			this.Controls.Add(this.cmdRun);
			this.Controls.Add(this.cmbEndtime);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbStartTime);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblSavedSets);
			this.Controls.Add(this.cmbSelectSet);
			this.Name = "TestRunControl";
			this.Size = new System.Drawing.Size(288, 192);
			this.Load += new System.EventHandler(this.TestRunControl_Load);
			this.Resize += new System.EventHandler(this.TestRunControl_Resize);
			this.ResumeLayout(false);
		}
		#endregion

		private void TestRunControl_Resize(object sender, System.EventArgs e)
		{
		}

		private void TestRunControl_Load(object sender, System.EventArgs e)
		{
			// When the list is not empty, setting DataSource selects its first item. That raises
			// SelectedIndexChanged, so the saved-set combos are bound at once.
			cmdHistorianConnections.DataSource = _runController.HistorianConnections;
			cmdHistorianConnections.DisplayMember = "HistConnectionName";
		}
		#endregion

		#region "Run"
		private void cmdRun_Click(object sender, System.EventArgs e)
		{
			// When the connection check fails, the run stops before any save prompt.
			if(!_app.CheckConnection())
				return;
			_app.CheckForSaveBeforeRun();

			// The time combos keep the default editable style, so this text may be typed by hand
			// rather than a bound StartTime or EndTime.
			_runController.Run(cmbStartTime.Text, cmbEndtime.Text);
				
			return;
		}
		#endregion

		#region "HistorianConnections_SelectedIndexChanged"
		private void cmdHistorianConnections_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected and is passed on unchanged.
			_runController.ActiveHistorianIndex = cmdHistorianConnections.SelectedIndex;
			
			// The three combos share one source, so on the same form they share one current
			// position. Picking, say, the third set also moves the time combos to that set's
			// StartTime and EndTime.
			cmbSelectSet.DataSource = _bellatorSavedSets;
			cmbSelectSet.DisplayMember = "Name";
			// SelectedValue then yields the chosen set's ID, while the list shows its Name.
			cmbSelectSet.ValueMember = "ID";
			
			cmbStartTime.DataSource = _bellatorSavedSets; 
			cmbStartTime.DisplayMember = "StartTime";

			cmbEndtime.DataSource = _bellatorSavedSets; 
			cmbEndtime.DisplayMember = "EndTime";
		}
		#endregion

		#region "AUTORUN"
		private void cmdAutoRun_Click(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
