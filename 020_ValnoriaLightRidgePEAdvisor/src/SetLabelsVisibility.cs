/*
 * Shows the labels of one diagram symbol in a grouping grid, with a Visible column and a read-only
 * Text column. The Load handler fills an ArrayList from the symbol's labels, binds the grid to it
 * and then restores saved grid settings. The Closing handler saves those settings under the same
 * Tag key. Load reads the symbol passed to the two-argument constructor, so the form needs that
 * constructor before it is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Diagram;

using Valnoria.Lightridge.LRRUI.Controls;
using Valnoria.Lightridge.LRRUI;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Visibility of Labels are controlled from this form
	/// </summary>
	public class SetLabelsVisibility : System.Windows.Forms.Form
	{
		#region GridGrouping Control

		private System.Windows.Forms.Panel pnlFill;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Splitter splitter1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridLabels;
		
		#endregion

		#region Default Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="SetLabelsVisibility"/> class.
		/// </summary>
		public SetLabelsVisibility()
		{
			InitializeComponent();
		}
		#endregion

		#region Application Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="SetLabelsVisibility"/> class.
		/// </summary>
		/// <param name="smbl">Symbol whose labels are listed</param>
		/// <param name="mdl">Diagram model</param>
		public SetLabelsVisibility(Syncfusion.Windows.Forms.Diagram.PathNode smbl,Model mdl)
		{
			InitializeComponent();
			
			// Load reads these fields, so they must be set before the form is shown.
			_smbl = smbl;
			_mdl = mdl;
		}
		#endregion
	
		#region Clean Up Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Private Members
		private Syncfusion.Windows.Forms.Diagram.PathNode _smbl = null;
		/// <summary>
		/// Holds the label objects the grid binds to; only the Load handler fills it.
		/// </summary>
		private ArrayList lblsvisible = new ArrayList();
		private Model _mdl = null;
		private System.ComponentModel.Container components = null;
		#endregion
		
		#region Private Methods
		/// <summary>
		/// This Function is used to Initialize DataSource for the Labels
		/// </summary>
		private void InitDataSource()
		{
			SyncGridUtilities.InitializeGridLookAndFeel(gridLabels);

			gridLabels.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;

			gridLabels.TableDescriptor.AllowNew = false;

		
			gridLabels.TableDescriptor.Relations.Clear();

			// Clearing the source first makes the grid drop any earlier binding before the list is
			// attached.
			gridLabels.DataSource = null;
			gridLabels.DataSource = lblsvisible;

			gridLabels.TableDescriptor.Columns["Visible"].AllowDropDownCell = false;

			this.gridLabels.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridLabels_CurrentRecordContextChange);

		}		
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor gridBoundColumnDescriptor6 = new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor();
			this.pnlFill = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.gridLabels = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlFill.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridLabels)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFill
			// 
			this.pnlFill.Controls.Add(this.splitter1);
			this.pnlFill.Controls.Add(this.pnlBottom);
			this.pnlFill.Controls.Add(this.pnlTop);
			this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFill.Location = new System.Drawing.Point(0, 0);
			this.pnlFill.Name = "pnlFill";
			this.pnlFill.Size = new System.Drawing.Size(464, 262);
			this.pnlFill.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 224);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(464, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.btnClose);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBottom.Location = new System.Drawing.Point(0, 224);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(464, 38);
			this.pnlBottom.TabIndex = 1;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(376, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "&Close";
			// 
			// pnlTop
			// 
			this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTop.Controls.Add(this.gridLabels);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(464, 224);
			this.pnlTop.TabIndex = 0;
			// 
			// gridLabels
			// 
			this.gridLabels.BackColor = System.Drawing.SystemColors.Window;
			this.gridLabels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridLabels.Location = new System.Drawing.Point(0, 0);
			this.gridLabels.Name = "gridLabels";
			this.gridLabels.Size = new System.Drawing.Size(462, 222);
			this.gridLabels.TabIndex = 0;
			this.gridLabels.TableDescriptor.AllowNew = false;
			this.gridLabels.TableDescriptor.AllowRemove = false;
			gridBoundColumnDescriptor6.MappingName = "Text";
			gridBoundColumnDescriptor6.ReadOnly = true;
			this.gridLabels.TableDescriptor.Columns.AddRange(new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor[] {
																																  new Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor("Visible", "Visible"),
																																  gridBoundColumnDescriptor6});
			this.gridLabels.TableOptions.ShowRowHeader = false;
			this.gridLabels.Text = "gridGroupingControl1";
			this.gridLabels.TopLevelGroupOptions.CaptionText = "{RecordCount} Items";
			this.gridLabels.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridLabels.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridLabels.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridLabels.VersionInfo = "3.301.0.0";
			// 
			// SetLabelsVisibility
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 262);
			this.Controls.Add(this.pnlFill);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SetLabelsVisibility";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "Dialog_SetLabelVisibility";
			this.Text = "Set Header Visibility";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SetLabelsVisibility_Closing);
			this.Load += new System.EventHandler(this.SetLabelsVisibility_Load);
			this.pnlFill.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridLabels)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region SetLabelsVisibility_Load
		private void SetLabelsVisibility_Load(object sender, System.EventArgs e)
		{
			// For other symbol types the list gets the first label, then each parent label not yet
			// listed, then any label named "Link". A DynamicGridcontainer lists only its first
			// label.
			if (_smbl.GetType() != typeof(Valnoria.Lightridge.LRRUI.Controls.DynamicGridcontainer))
			{
				// Labels[0] is read without a count check, so the symbol must have at least one
				// label.
				lblsvisible.Add(_smbl.Labels[0]);
				
				foreach(BELLATORLabel lblInstance in _smbl.Labels)
				{
					if (lblInstance.IsParent&& !lblsvisible.Contains(lblInstance))
						lblsvisible.Add(lblInstance);
					else if (lblInstance.Name=="Link")
						lblsvisible.Add(lblInstance);
				}

				
			}
			else
			{
				lblsvisible.Add(_smbl.Labels[0]);
			}
			// The list is filled before binding, so the grid shows these labels when the form
			// first opens.
			InitDataSource();
			ApplicationPersistanceUtil.ApplyGridSettings(gridLabels, this as ILRRUIContainer, this.Tag);
		}
		#endregion

		#region SetLabelsVisibility_Closing
		private void SetLabelsVisibility_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{	
			// The same Tag is used as in Load, so the settings saved here come back on the next
			// Load.
			ApplicationPersistanceUtil.SaveGridSettings(gridLabels, this as ILRRUIContainer, this.Tag);
		}
		#endregion

		#region GridGrouping Control Event Handlers
		private void gridLabels_CurrentRecordContextChange(object sender, Syncfusion.Grouping.CurrentRecordContextChangeEventArgs e)
		{
		}
		#endregion
	}	
}
