/*
 * Lays out a resizable form with two stacked grid panels, one for complex equipments and one for
 * their components, above a bottom row of buttons. The Resize and Activated handlers both
 * recompute the panel widths and heights from the form's current size. The two handlers hold the
 * same sizing formula, so a change to one must be made to the other.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Form that shows the complex equipments and their components.
	/// </summary>
	public class ComplexEquipmentView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblComplexEquipment;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel pnlComplexEquip;
		private System.Windows.Forms.Panel pnlEquiConnection;
		private System.Windows.Forms.Panel pnlOperation;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSearch;		
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridComplexEquip;		
		private System.Windows.Forms.Label lblCompInCompEquip;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridCompInCompEquip;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ComplexEquipmentView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only when called through Dispose(), so the designer container is
			// released only on that path.
			if( disposing )
			{
				if (components != null) 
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
			this.pnlComplexEquip = new System.Windows.Forms.Panel();
			this.gridComplexEquip = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.lblComplexEquipment = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();			
			this.pnlEquiConnection = new System.Windows.Forms.Panel();
			this.gridCompInCompEquip = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.lblCompInCompEquip = new System.Windows.Forms.Label();
			this.pnlOperation = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.pnlComplexEquip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridComplexEquip)).BeginInit();
			this.pnlEquiConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCompInCompEquip)).BeginInit();
			this.pnlOperation.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlComplexEquip
			// 
			this.pnlComplexEquip.Controls.Add(this.gridComplexEquip);
			this.pnlComplexEquip.Controls.Add(this.lblComplexEquipment);
			this.pnlComplexEquip.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlComplexEquip.Location = new System.Drawing.Point(0, 0);
			this.pnlComplexEquip.Name = "pnlComplexEquip";
			this.pnlComplexEquip.Size = new System.Drawing.Size(392, 144);
			this.pnlComplexEquip.TabIndex = 0;
			// 
			// gridComplexEquip
			// 
			this.gridComplexEquip.AllowDragSelectedCols = true;
			this.gridComplexEquip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridComplexEquip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridComplexEquip.Location = new System.Drawing.Point(0, 24);
			this.gridComplexEquip.Name = "gridComplexEquip";
			this.gridComplexEquip.OptimizeInsertRemoveCells = true;
			this.gridComplexEquip.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridComplexEquip.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridComplexEquip.Size = new System.Drawing.Size(392, 120);
			this.gridComplexEquip.SmartSizeBox = false;
			this.gridComplexEquip.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.RefreshSetForAnySortRelatedActivity;
			this.gridComplexEquip.TabIndex = 4;
			this.gridComplexEquip.Text = "gridDataBoundGrid1";
			this.gridComplexEquip.UseListChangedEvent = true;
			// 
			// lblComplexEquipment
			// 
			this.lblComplexEquipment.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblComplexEquipment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblComplexEquipment.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblComplexEquipment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComplexEquipment.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblComplexEquipment.Location = new System.Drawing.Point(0, 0);
			this.lblComplexEquipment.Name = "lblComplexEquipment";
			this.lblComplexEquipment.Size = new System.Drawing.Size(392, 24);
			this.lblComplexEquipment.TabIndex = 3;
			this.lblComplexEquipment.Text = "Complex Equipments";
			this.lblComplexEquipment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 144);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(392, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// pnlEquiConnection
			// 
			this.pnlEquiConnection.Controls.Add(this.gridCompInCompEquip);
			this.pnlEquiConnection.Controls.Add(this.lblCompInCompEquip);
			this.pnlEquiConnection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlEquiConnection.Location = new System.Drawing.Point(0, 147);
			this.pnlEquiConnection.Name = "pnlEquiConnection";
			this.pnlEquiConnection.Size = new System.Drawing.Size(392, 155);
			this.pnlEquiConnection.TabIndex = 2;
			// 
			// gridCompInCompEquip
			// 
			this.gridCompInCompEquip.AllowDragSelectedCols = true;
			this.gridCompInCompEquip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridCompInCompEquip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridCompInCompEquip.Location = new System.Drawing.Point(0, 24);
			this.gridCompInCompEquip.Name = "gridCompInCompEquip";
			this.gridCompInCompEquip.OptimizeInsertRemoveCells = true;
			this.gridCompInCompEquip.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.gridCompInCompEquip.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridCompInCompEquip.Size = new System.Drawing.Size(392, 131);
			this.gridCompInCompEquip.SmartSizeBox = false;
			this.gridCompInCompEquip.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.RefreshSetForAnySortRelatedActivity;
			this.gridCompInCompEquip.TabIndex = 5;
			this.gridCompInCompEquip.Text = "gridDataBoundGrid2";
			this.gridCompInCompEquip.UseListChangedEvent = true;
			// 
			// lblCompInCompEquip
			// 
			this.lblCompInCompEquip.BackColor = System.Drawing.SystemColors.ControlDark;
			this.lblCompInCompEquip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCompInCompEquip.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCompInCompEquip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCompInCompEquip.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.lblCompInCompEquip.Location = new System.Drawing.Point(0, 0);
			this.lblCompInCompEquip.Name = "lblCompInCompEquip";
			this.lblCompInCompEquip.Size = new System.Drawing.Size(392, 24);
			this.lblCompInCompEquip.TabIndex = 4;
			this.lblCompInCompEquip.Text = "Complex Equipments";
			this.lblCompInCompEquip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlOperation
			// 
			this.pnlOperation.Controls.Add(this.btnSave);
			this.pnlOperation.Controls.Add(this.btnClose);
			this.pnlOperation.Controls.Add(this.btnSearch);
			this.pnlOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOperation.Location = new System.Drawing.Point(0, 302);
			this.pnlOperation.Name = "pnlOperation";
			this.pnlOperation.Size = new System.Drawing.Size(392, 40);
			this.pnlOperation.TabIndex = 17;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(231, 10);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(72, 24);
			this.btnSave.TabIndex = 14;
			this.btnSave.Text = "&Save";			
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(311, 10);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 13;
			this.btnClose.Text = "&Close";
			// 
			// btnSearch
			// 
			this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSearch.Location = new System.Drawing.Point(151, 10);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(72, 24);
			this.btnSearch.TabIndex = 12;
			this.btnSearch.Text = "Fi&lter";			
			// 
			// ComplexEquipmentView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 342);
			this.Controls.Add(this.pnlEquiConnection);
			this.Controls.Add(this.pnlOperation);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlComplexEquip);
			this.Name = "ComplexEquipmentView";
			this.Text = "ComplexEquipmentView";
			this.Resize += new System.EventHandler(this.ComplexEquipmentView_Resize);
			this.Load += new System.EventHandler(this.ComplexEquipmentView_Load);
			this.Activated += new System.EventHandler(this.ComplexEquipmentView_Activated);
			this.pnlComplexEquip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridComplexEquip)).EndInit();
			this.pnlEquiConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridCompInCompEquip)).EndInit();
			this.pnlOperation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		
		private void ComplexEquipmentView_Load(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// Each grid panel gets half the form height less 23 px, and each of the three panels gets
		/// the form width less 20 px. For example, Height 400 gives 400*.5-23 = 177 and Width 400
		/// gives 380. Convert.ToInt32 rounds a .5 result to the even integer: Height 401 gives
		/// 177.5, which becomes 178.
		/// </summary>
		private void ComplexEquipmentView_Resize(object sender, System.EventArgs e)
		{
			this.pnlComplexEquip.Width = this.Width - 20;
			this.pnlEquiConnection.Width = this.Width - 20;	
			this.pnlOperation.Width = this.Width-20;
			this.pnlComplexEquip.Height =  Convert.ToInt32(this.Height * .5 -  23  , Valnoria.BusinessObjects.SymConverter.Culture);
			this.pnlEquiConnection.Height = Convert.ToInt32(this.Height * .5 -  23   , Valnoria.BusinessObjects.SymConverter.Culture);
		}

		/// <summary>
		/// Applies the same sizing as the Resize handler, so the split is set when the form gains
		/// focus even if it was never resized.
		/// </summary>
		private void ComplexEquipmentView_Activated(object sender, System.EventArgs e)
		{
			this.pnlComplexEquip.Width = this.Width - 20;
			this.pnlEquiConnection.Width = this.Width - 20;	
			this.pnlOperation.Width = this.Width-20;
			this.pnlComplexEquip.Height = Convert.ToInt32(this.Height * .5 - 23 , Valnoria.BusinessObjects.SymConverter.Culture);
			this.pnlEquiConnection.Height = Convert.ToInt32(this.Height * .5 - 23 , Valnoria.BusinessObjects.SymConverter.Culture);
		}
	}
}
