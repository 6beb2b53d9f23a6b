using System;
using System.ComponentModel;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;

namespace Valnoria.LightRidge.PEAdvisor
{
	partial class EffectivePricesMapping
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EffectivePricesMapping));
            this.panelTree = new System.Windows.Forms.Panel();
            this.trvLevels = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gridMasterProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbMasterPlantItems = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridPriceMappings = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.panelTree.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterProperties)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPriceMappings)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTree
            // 
            this.panelTree.Controls.Add(this.trvLevels);
            this.panelTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTree.Location = new System.Drawing.Point(0, 0);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(153, 495);
            this.panelTree.TabIndex = 0;
            // 
            // trvLevels
            // 
            this.trvLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvLevels.Location = new System.Drawing.Point(0, 0);
            this.trvLevels.Name = "trvLevels";
            this.trvLevels.Size = new System.Drawing.Size(153, 495);
            this.trvLevels.TabIndex = 6;
            this.trvLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvLevels_AfterSelect);
            this.trvLevels.MouseMove += new System.Windows.Forms.MouseEventHandler(this.trvLevels_MouseMove);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter1.Location = new System.Drawing.Point(153, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 495);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.panel2);
            this.panelTop.Controls.Add(this.splitter3);
            this.panelTop.Controls.Add(this.panel1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(156, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(618, 371);
            this.panelTop.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridMasterProperties);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 63);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(618, 308);
            this.panel2.TabIndex = 7;
            // 
            // gridMasterProperties
            // 
            this.gridMasterProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridMasterProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMasterProperties.Location = new System.Drawing.Point(0, 0);
            this.gridMasterProperties.Name = "gridMasterProperties";
            this.gridMasterProperties.Size = new System.Drawing.Size(618, 308);
            this.gridMasterProperties.TabIndex = 2;
            this.gridMasterProperties.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridMasterProperties.Text = "gridGroupingControl1";
            this.gridMasterProperties.TopLevelGroupOptions.CaptionText = "Constants for Formula: {RecordCount} Items";
            this.gridMasterProperties.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridMasterProperties.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridMasterProperties.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridMasterProperties.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridMasterProperties.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridMasterProperties.VersionInfo = "3.301.0.0";
            this.gridMasterProperties.CurrentRecordContextChange += new Syncfusion.Grouping.CurrentRecordContextChangeEventHandler(this.gridMasterProperties_CurrentRecordContextChange);
            // 
            // splitter3
            // 
            this.splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter3.Location = new System.Drawing.Point(0, 60);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(618, 3);
            this.splitter3.TabIndex = 6;
            this.splitter3.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbMasterPlantItems);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 60);
            this.panel1.TabIndex = 5;
            // 
            // cmbMasterPlantItems
            // 
            this.cmbMasterPlantItems.FormattingEnabled = true;
            this.cmbMasterPlantItems.Location = new System.Drawing.Point(398, 19);
            this.cmbMasterPlantItems.Name = "cmbMasterPlantItems";
            this.cmbMasterPlantItems.Size = new System.Drawing.Size(133, 21);
            this.cmbMasterPlantItems.TabIndex = 5;
            this.cmbMasterPlantItems.SelectedIndexChanged += new System.EventHandler(this.cmbMasterPlantItems_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 1;
            this.label1.Tag = "SID_EFFECTIVE_PRICES";
            this.label1.Text = "label1";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(110, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(237, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 3;
            this.label2.Tag = "SID_SELE_MASTER_COMP_TYPE";
            this.label2.Text = "label2";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(569, 19);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 23);
            this.button3.TabIndex = 2;
            this.button3.Tag = "SID_MAPPPTY";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(156, 371);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(618, 3);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridPriceMappings);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(156, 374);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(618, 121);
            this.panelGrid.TabIndex = 5;
            // 
            // gridPriceMappings
            // 
            this.gridPriceMappings.BackColor = System.Drawing.SystemColors.Window;
            this.gridPriceMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPriceMappings.Location = new System.Drawing.Point(0, 0);
            this.gridPriceMappings.Name = "gridPriceMappings";
            this.gridPriceMappings.Size = new System.Drawing.Size(618, 121);
            this.gridPriceMappings.TabIndex = 1;
            this.gridPriceMappings.TableOptions.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Any;
            this.gridPriceMappings.Text = "gridGroupingControl1";
            this.gridPriceMappings.TopLevelGroupOptions.CaptionText = "Constants for Formula: {RecordCount} Items";
            this.gridPriceMappings.TopLevelGroupOptions.IsExpandedInitialValue = true;
            this.gridPriceMappings.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
            this.gridPriceMappings.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
            this.gridPriceMappings.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
            this.gridPriceMappings.TopLevelGroupOptions.ShowColumnHeaders = true;
            this.gridPriceMappings.VersionInfo = "3.301.0.0";
            this.gridPriceMappings.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridMasterPlantItems_TableControlCheckBoxClick);
            // 
            // EffectivePricesMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(774, 495);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EffectivePricesMapping";
            this.Tag = "SID_EFFECTIVE_PRICE_MAPPING";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelTree.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMasterProperties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPriceMappings)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}
}
