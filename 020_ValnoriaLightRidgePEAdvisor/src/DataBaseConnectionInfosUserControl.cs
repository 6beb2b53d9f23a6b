/*
 * Lets the user edit a CustomCollection in a grouping grid whose rows hold a file path, a database
 * type picked from a list and a check box. The collection comes from the constructor or the
 * CustCollection property, and it must be set before BindGrid runs. BindGrid styles the grid,
 * builds columns from the collection's item type, sets the cell type of each column and binds the
 * data last. Save sends only the changed items to the shared BELLATORApp.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.ExecutionEngine;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.BusinessObjects;
using System.IO;
namespace Valnoria.LightRidge.PEAdvisor
{
	public class DataBaseConnectionInfosUserControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel pnlFull;
		private GridGroupingControl gridInfo;
		private System.ComponentModel.Container components = null;
		private object _custCollection;
		private BELLATORApp _bellatorApp;
		public DataBaseConnectionInfosUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The shared BELLATORApp is read from the AppDomain slot "AppObject"; if it is missing,
			// later calls through _bellatorApp fail.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
		}
		/// <summary>
		/// Does the same setup as the parameterless constructor, and also stores the collection
		/// that BindGrid and Save cast and use.
		/// </summary>
		public DataBaseConnectionInfosUserControl(CustomCollection custCollection)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
			CustCollection = custCollection;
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlFull = new System.Windows.Forms.Panel();
			this.gridInfo = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlFull.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlFull
			// 
			this.pnlFull.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.gridInfo});
			this.pnlFull.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFull.Location = new System.Drawing.Point(0, 0);
			this.pnlFull.Name = "pnlFull";
			this.pnlFull.Size = new System.Drawing.Size(592, 392);
			this.pnlFull.TabIndex = 0;
			// 
			// gridInfo
			// 
			this.gridInfo.BackColor = System.Drawing.SystemColors.Window;
			this.gridInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridInfo.Location = new System.Drawing.Point(0, 0);
			this.gridInfo.Name = "gridInfo";
			this.gridInfo.Size = new System.Drawing.Size(592, 392);
			this.gridInfo.TabIndex = 0;
			this.gridInfo.TopLevelGroupOptions.IsExpandedInitialValue = true;
			this.gridInfo.TopLevelGroupOptions.ShowAddNewRecordAfterDetails = true;
			this.gridInfo.TopLevelGroupOptions.ShowAddNewRecordBeforeDetails = false;
			this.gridInfo.TopLevelGroupOptions.ShowCaptionPlusMinus = false;
			this.gridInfo.TopLevelGroupOptions.ShowColumnHeaders = true;
			this.gridInfo.VersionInfo = "3.301.0.0";
			this.gridInfo.TableControlCellButtonClicked += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventHandler(this.gridInfo_TableControlCellButtonClicked);
			this.gridInfo.TableControlCheckBoxClick += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventHandler(this.gridInfo_TableControlCheckBoxClick);
			// 
			// DataBaseConnectionInfosUserControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlFull});
			this.Name = "DataBaseConnectionInfosUserControl";
			this.Size = new System.Drawing.Size(592, 392);
			this.pnlFull.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInfo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void BindGrid()
		{
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridInfo);
			
			// CustCollection must hold a CustomCollection here, because the as cast gives null
			// otherwise and reading ItemType then throws.
			CustomCollection l_CustomCollection=this.CustCollection as CustomCollection;
			SyncGridUtilities.InitializeGridColumns(this.gridInfo,l_CustomCollection.ItemType,null,true,null);

			// The cell model is registered under the name EllipsisText so that the CellType string
			// given to column 1 below resolves to it.
			this.gridInfo.TableModel.Model.CellModels.Add("EllipsisText", new EllipsisCellModel(this.gridInfo.TableModel.Model));
			
			// Columns are picked by position, so this relies on the column order built from
			// ItemType. In column 1 the add-new row gets a plain text box, while existing records
			// get the ellipsis cell with its button.
			this.gridInfo.TableDescriptor.Columns[1].Appearance.AddNewRecordFieldCell.CellType="TextBox";
			this.gridInfo.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.CellType="EllipsisText";
			this.gridInfo.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.CellType="ComboBox";
			// The combo's choices are read from the application options once, when the grid is
			// bound.
			this.gridInfo.TableDescriptor.Columns[2].Appearance.AnyRecordFieldCell.DataSource=_bellatorApp.GetOptions().DBTypes;
			this.gridInfo.TableDescriptor.Columns[1].Appearance.AnyRecordFieldCell.ShowButtons =GridShowButtons.ShowCurrentCell ;
			
			this.gridInfo.TableDescriptor.Columns[5].Appearance.AnyRecordFieldCell.CellType="CheckBox";
			this.gridInfo.TableDescriptor.Columns[5].Appearance.AnyRecordFieldCell.HorizontalAlignment=GridHorizontalAlignment.Center;

			this.gridInfo.DataSource= l_CustomCollection;
		}
		public void Save()
		{
			CustomCollection l_custCollection=this.CustCollection as CustomCollection;

			// When the collection reports no changes, nothing is committed and no message is
			// shown.
			if(l_custCollection.GetChanges().Count>0)
			{
			  _bellatorApp.DBManagerObj.CommitCollection(l_custCollection.GetChanges());
			  BELLATORMessagBox.ShowMessage("SID_SAVEDINFO",true);
			}
		}

		public object CustCollection {get{return _custCollection;}set{_custCollection=value;}}


		private void gridInfo_TableControlCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellButtonClickedEventArgs e)
		{
			GridModel model = e.TableControl.Table.TableModel as GridModel;
			// Only buttons on ellipsis cells react; button clicks on any other cell type are
			// ignored.
			if(model.Model[e.Inner.RowIndex,e.Inner.ColIndex].CellType=="EllipsisText")
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter="*.mdb |";
				if(dlg.ShowDialog()==DialogResult.OK)
				{
					// GetFullPath turns the chosen name into an absolute path, and ApplyText
					// stores that path as the cell's new value.
					string fileName = System.IO.Path.GetFullPath(dlg.FileName);
					GridTableCellStyleInfo cellInfo = gridInfo.TableControl.Model[e.Inner.RowIndex,e.Inner.ColIndex];
					cellInfo.ApplyText(fileName);
				}
			}
		}

		private void gridInfo_TableControlCheckBoxClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
		}
	}
}
