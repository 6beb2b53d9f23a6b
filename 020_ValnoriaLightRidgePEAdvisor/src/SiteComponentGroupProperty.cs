/*
 * Shows a collection of site component group property qualifier values in a grouping grid on a
 * fixed-size dialog. The constructor builds the designer controls first and then binds the
 * collection passed in. It applies the shared look and column setup from SyncGridUtilities and
 * hides the Mode column. Finally it replaces the designer caption with localized header strings
 * around the grid's record count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.BusinessObjects;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for SiteComponentGroupProperty.
	/// </summary>
	public class SiteComponentGroupProperty : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridQualifierValue;
		private BELLATORApp _app;
		private BELLATORSiteGroupPropertyQualifierValues _objQualifierValues;
		private BELLATORHistDatas _bellatorHist;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The collection is both the grid's data source and, through its ItemType, the template
		/// the columns are built from, so it must not be null.
		/// </summary>
		public SiteComponentGroupProperty(BELLATORSiteGroupPropertyQualifierValues collectionBase)
		{
			
			// InitializeComponent must run first, because gridQualifierValue is created there and
			// every step below configures it.
			InitializeComponent();
			// This is null if the application domain holds no "AppObject" of type BELLATORApp.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			_objQualifierValues = collectionBase;
			gridQualifierValue.DataSource = _objQualifierValues;
			// HistDatas is read once here and becomes the lookup list behind the HistTagID combo
			// cells.
			_bellatorHist = BELLATORModel.HistDatas;
			#region Initializing Grid
			SyncGridUtilities.InitializeGridLookAndFeel(gridQualifierValue);
			// Columns must exist before the Mode and HistTagID settings below, which look them up
			// by name.
			SyncGridUtilities.InitializeGridColumns(gridQualifierValue,_objQualifierValues.ItemType,null);
			//Setting Special Properties for Grid Columns
			gridQualifierValue.TableModel.HideCols["Mode"] = true;
			// The stored HistTagUID is shown as its HistTag text, looked up in BELLATORModel.HistDatas.
			// The cell is read-only and its drop-down button is hidden, so it can only be
			// displayed.
			GridTableCellStyleInfo gdTableCellStyleInfoHistDAtaTag=gridQualifierValue.TableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell;
			gdTableCellStyleInfoHistDAtaTag.ShowButtons = GridShowButtons.Hide;
			gdTableCellStyleInfoHistDAtaTag.ReadOnly = true;
			// With the combo cell type, the stored value is matched against HistTagUID in the list
			// and HistTag is shown in its place.
			gdTableCellStyleInfoHistDAtaTag.CellType = "ComboBox";
			gdTableCellStyleInfoHistDAtaTag.DisplayMember="HistTag";
			gdTableCellStyleInfoHistDAtaTag.ValueMember="HistTagUID";
			gdTableCellStyleInfoHistDAtaTag.ReadOnly = true;
			gdTableCellStyleInfoHistDAtaTag.DataSource = _bellatorHist;
			gdTableCellStyleInfoHistDAtaTag.AutoSize = true;
			//End--------------Setting Special Properties for Grid Columns
			gridQualifierValue.TopLevelGroupOptions.CaptionText=BELLATORHeaderText.GetHeaderString("SID_SITECOMPGRPPROPQUALVAL")+"  {RecordCount} "+BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			#endregion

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SiteComponentGroupProperty));
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridQualifierValue = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridQualifierValue)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridQualifierValue);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(474, 224);
			this.panel1.TabIndex = 0;
			// 
			// gridQualifierValue
			// 
			this.gridQualifierValue.BackColor = System.Drawing.SystemColors.Window;
			this.gridQualifierValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQualifierValue.Location = new System.Drawing.Point(0, 0);
			this.gridQualifierValue.Name = "gridQualifierValue";
			this.gridQualifierValue.Size = new System.Drawing.Size(474, 224);
			this.gridQualifierValue.TabIndex = 1;
			this.gridQualifierValue.TableDescriptor.AllowNew = false;
			this.gridQualifierValue.TableDescriptor.AllowRemove = false;
			this.gridQualifierValue.TableDescriptor.Appearance.AddNewRecordRowHeaderCell.AllowEnter = false;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridQualifierValue.TableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridQualifierValue.TableOptions.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)((((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Range) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Region) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
				| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell)));
			this.gridQualifierValue.TableOptions.ListBoxSelectionColorOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionColorOptions.None;
			this.gridQualifierValue.TableOptions.ListBoxSelectionCurrentCellOptions = Syncfusion.Windows.Forms.Grid.Grouping.GridListBoxSelectionCurrentCellOptions.None;
			this.gridQualifierValue.TableOptions.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gridQualifierValue.Text = "gridQualifierValue";
			this.gridQualifierValue.ThemesEnabled = false;
			this.gridQualifierValue.TopLevelGroupOptions.CaptionText = "Site Component Group Property Qualifier Value: {RecordCount} Items";
			this.gridQualifierValue.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridQualifierValue.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridQualifierValue.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridQualifierValue.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridQualifierValue.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridQualifierValue.TopLevelGroupOptions.ShowFilterBar = true;
			this.gridQualifierValue.VersionInfo = "3.301.0.0";
			// 
			// SiteComponentGroupProperty
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 164);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SiteComponentGroupProperty";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag="SID_SITECOMPGRPPROPQUALVAL";
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridQualifierValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
