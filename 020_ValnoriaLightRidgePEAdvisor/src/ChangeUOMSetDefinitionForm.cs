/*
 * Shows the model's measurement systems in a grid and lets the user pick one of them as the UOM
 * set. The constructor localizes the controls, then loads BELLATORModel.MeasurementSystems and
 * binds it to the grid. An unbound column tracks the selected rows. Moving the current cell
 * deselects any selected system whose ID differs from the current row's. Apply copies the first
 * selected system's ID into MeasSysID, and the button's OK result then closes the dialog.
 */
using System;
using System.Data;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;

using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;

using Valnoria.LightRidge.PEAdvisor;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using Valnoria.LightRidge.BusinessObjects;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for ChangeUOMSetDefinitionForm.
	/// </summary>
	public class ChangeUOMSetDefinitionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Splitter splitter1;
		private GridGroupingControl gridUOMSetDefns;

		/// <summary>
		/// Filled by InitDataSource; BindGrid reads its ItemType, so InitDataSource must run first.
		/// </summary>
		private BELLATORMeasurementSystems _bellatorMeasSys = null;
		/// <summary>
		/// Stays null until Apply finds a selected record or a caller assigns MeasSysID.
		/// </summary>
		private string _measSysID;

		/// <summary>
		/// Holds the row selection that both the Apply and cell-change handlers read through
		/// GetSelectedRecords.
		/// </summary>
		private GridUtilities.GridUnBoundColumn _unBound = new GridUtilities.GridUnBoundColumn();
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChangeUOMSetDefinitionForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			InternationalizationUtils.GetControlText(this, null);
			InitDataSource();
			BindGrid();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChangeUOMSetDefinitionForm));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.gridUOMSetDefns = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridUOMSetDefns)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnApply);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 136);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(474, 40);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApply.Location = new System.Drawing.Point(384, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.TabIndex = 0;
            this.btnApply.Tag = "SID_APPLY";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTop.Controls.Add(this.splitter1);
            this.pnlTop.Controls.Add(this.gridUOMSetDefns);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(474, 136);
            this.pnlTop.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 131);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(472, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // gridUOMSetDefns
            // 
            this.gridUOMSetDefns.BackColor = System.Drawing.SystemColors.Window;
            this.gridUOMSetDefns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUOMSetDefns.Location = new System.Drawing.Point(0, 0);
            this.gridUOMSetDefns.Name = "gridUOMSetDefns";
            this.gridUOMSetDefns.Size = new System.Drawing.Size(472, 134);
            this.gridUOMSetDefns.TabIndex = 0;
            this.gridUOMSetDefns.VersionInfo = "3.301.0.0";
            this.gridUOMSetDefns.TableControlCurrentCellChanged += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventHandler(this.gridUOMSetDefns_TableControlCurrentCellChanged);
            // 
            // ChangeUOMSetDefinitionForm
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(474, 176);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ChangeUOMSetDefinitionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_UOM_SET_DEF";
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridUOMSetDefns)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void InitDataSource()
		{
			_bellatorMeasSys = BELLATORModel.MeasurementSystems;
		}

		private void BindGrid()
		{
			// Builds the descriptor columns from the collection's item type. "Locale" and
			// "Description" must come out of this step, because the indexers further down look
			// them up by name.
			SyncGridUtilities.InitializeGridColumns(gridUOMSetDefns, gridUOMSetDefns.TableDescriptor,
                _bellatorMeasSys.ItemType, null, true, null, null, true);

            SyncGridUtilities.InitializeGridLookAndFeel(gridUOMSetDefns);

			gridUOMSetDefns.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_UOM_SET_SELECTION") + "{RecordCount}" + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			gridUOMSetDefns.TableDescriptor.AllowNew = false;
			gridUOMSetDefns.TableDescriptor.AllowEdit = true;
			gridUOMSetDefns.TableDescriptor.AllowRemove = false;
			gridUOMSetDefns.TableDescriptor.Relations.Clear();

			// The collection is bound before WireGrid and before the column changes, which act on
			// the bound descriptor.
			gridUOMSetDefns.DataSource = null;
			gridUOMSetDefns.DataSource = _bellatorMeasSys;

			_unBound.WireGrid(this.gridUOMSetDefns);
			// The two UOM columns are dropped from view, and Locale and Description are made
			// read-only, so only the unbound column can be edited.
			gridUOMSetDefns.TableDescriptor.Columns.Remove("ModelUOM");
			gridUOMSetDefns.TableDescriptor.Columns.Remove("UIUOM");
			gridUOMSetDefns.TableDescriptor.Columns["Locale"].Appearance.AnyRecordFieldCell.ReadOnly = true;
			gridUOMSetDefns.TableDescriptor.Columns["Description"].Appearance.AnyRecordFieldCell.ReadOnly = true;
		}				

		public string MeasSysID
		{
			get
			{
				return _measSysID;
			}

			set
			{
				_measSysID = value;
			}
		}

		/// <summary>
		/// Runs before the OK DialogResult closes the form. Only the first selected record counts;
		/// with no selection, or a non-measurement-system record, MeasSysID keeps its earlier
		/// value.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
            object[] objs = _unBound.GetSelectedRecords();
            if (objs.Length > 0)
            {
                BELLATORMeasurementSystem measSys = objs[0] as BELLATORMeasurementSystem;
                if (measSys != null)
                    MeasSysID = measSys.ID;
            }
		}

		private void gridUOMSetDefns_TableControlCurrentCellChanged(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlEventArgs e)
		{
			// Nothing is done when there is no current record or its data is not an
			// BELLATORMeasurementSystem.
			Record currentRecord = e.TableControl.Table.CurrentRecord;
			if (currentRecord == null)
				return;
			BELLATORMeasurementSystem measSys = currentRecord.GetData() as BELLATORMeasurementSystem;
			if (measSys == null)
				return;
            // Deselects each selected system whose ID differs from the current row's and refreshes
            // the grid. For example, if system A is selected and the user moves to system B, A is
            // cleared. B itself is not selected here.
            object[] objs = _unBound.GetSelectedRecords();
            for (int i = 0; i < objs.Length;i++)
            {
                BELLATORMeasurementSystem selectedMeasSys = objs[i] as BELLATORMeasurementSystem;
                if (selectedMeasSys.ID != measSys.ID)
                {
                    _unBound.SetRecord(selectedMeasSys, false);
                    gridUOMSetDefns.Refresh();
                }
            }
		}		
	}
}
