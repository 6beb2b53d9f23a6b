/*
 * Shows the manual-entry historian records of one tag in an editable grid and writes the edited
 * rows back when OK is pressed. The data constructor fetches the app object, loads the records
 * through InitDataSource, and then lays out the grid in BindGrid, which needs the loaded
 * collection's item type. Loading and saving both pick the tuning or offline historian by
 * comparing the configured database type with localized header strings. Either historian is used
 * only when it is among the loaded off-line assemblies. btnOK_Click sends only the changed records
 * to that historian.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for ViewHistoryManualHistPoints.
	/// </summary>
	public class ViewHistoryManualHistPoints : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlGrid;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridViewHistory;

		/// <summary>
		/// Record collection bound to the grid; InitDataSource replaces it, and BindGrid and
		/// btnOK_Click read it.
		/// </summary>
		private BELLATORManualEntryHistorianDataSetDatas _bellatorManualEntryHistDataSetDatas;
		private BELLATORApp  _bellatorApp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls: no app object is fetched and no data is loaded, because
		/// InitDataSource and BindGrid are not run here.
		/// </summary>
		public ViewHistoryManualHistPoints()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Designer-free constructor for one measurement point. _bellatorApp must be set before
		/// InitDataSource, which reads the options and loaded historians from it.
		/// </summary>
		public ViewHistoryManualHistPoints(BELLATORManualEntryHistorianDataSetData histDataPoint)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent so that the form's controls already exist when it is
			// called.
			InternationalizationUtils.GetControlText(this, null);
			_bellatorApp = System.AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// InitDataSource must come before BindGrid, because BindGrid reads ItemType from the
			// collection and binds to it.
			InitDataSource(histDataPoint.HistTag);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewHistoryManualHistPoints));
			this.pnlGrid = new System.Windows.Forms.Panel();
			this.gridViewHistory = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistory)).BeginInit();
			this.pnlBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlGrid
			// 
			this.pnlGrid.Controls.Add(this.gridViewHistory);
			this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGrid.Location = new System.Drawing.Point(0, 0);
			this.pnlGrid.Name = "pnlGrid";
			this.pnlGrid.Size = new System.Drawing.Size(470, 164);
			this.pnlGrid.TabIndex = 0;
			// 
			// gridViewHistory
			// 
			this.gridViewHistory.BackColor = System.Drawing.SystemColors.Window;
			this.gridViewHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridViewHistory.Location = new System.Drawing.Point(0, 0);
			this.gridViewHistory.Name = "gridViewHistory";
			this.gridViewHistory.Size = new System.Drawing.Size(470, 164);
			this.gridViewHistory.TabIndex = 1;
			this.gridViewHistory.Text = "gridGroupingControl1";
			this.gridViewHistory.VersionInfo = "3.301.0.0";
			// 
			// pnlBottom
			// 
			this.pnlBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnOK);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 124);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(470, 40);
			this.pnlBottom.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(384, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Tag = "SID_CANCEL";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(296, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Tag = "SID_OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// ViewHistoryManualHistPoints
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(470, 164);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewHistoryManualHistPoints";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_VIEW_HISTORY";
			this.pnlGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistory)).EndInit();
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private void BindGrid()
		{
			this.gridViewHistory.SuspendLayout();

			//Standard appearance features
			SyncGridUtilities.InitializeGridLookAndFeel(gridViewHistory);
			// Columns are generated from the collection's item type, so the lookups of HistTag and
			// UOM by name below depend on those fields existing.
			SyncGridUtilities.InitializeGridColumns(gridViewHistory,_bellatorManualEntryHistDataSetDatas.ItemType,null,true,null);

			this.gridViewHistory.Appearance.AnyHeaderCell.Font.Bold = true;
			this.gridViewHistory.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo( SystemColors.InactiveCaptionText);
			this.gridViewHistory.BackColor = SystemColors.Window;
			
			this.gridViewHistory.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.InactiveCaptionText);
			this.gridViewHistory.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.ControlLight);
			this.gridViewHistory.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridViewHistory.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None,SystemColors.WindowText, Color.RoyalBlue);
			// {RecordCount} is left for the grid to fill in, so the caption shows the current
			// record count between the two localized strings.
			this.gridViewHistory.TableDescriptor.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_HIST_POINTS") + ":{RecordCount} " + BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridViewHistory.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			// Rows can be edited and removed in the grid but not added.
			this.gridViewHistory.TableDescriptor.AllowNew = false;
			this.gridViewHistory.TableDescriptor.AllowEdit=true;
			this.gridViewHistory.TableDescriptor.AllowRemove=true;

			this.gridViewHistory.SourceListSet.Add("Parent",_bellatorManualEntryHistDataSetDatas);
			gridViewHistory.TableDescriptor.Relations.Clear();

			// Setting the source to null first makes the grid drop any earlier binding before the
			// new collection is attached.
			this.gridViewHistory.DataSource = null;
			this.gridViewHistory.DataSource = this._bellatorManualEntryHistDataSetDatas;

			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo c = gridViewHistory.TableDescriptor.Columns["HistTag"].Appearance.AnyRecordFieldCell;
			c.ReadOnly = true;

			// PlantUnit_Name is removed from display, and the tag, unit and time columns are made
			// read-only, so only the remaining columns can be edited.
			gridViewHistory.TableDescriptor.Columns.Remove("PlantUnit_Name");

			// The unit column is looked up by its field name, as the tag column is.
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo c1 =	gridViewHistory.TableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;
			c1.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
			c1.ExclusiveChoiceList = false;
			c1.ReadOnly = true;

			// Adds a column titled with the localized SID_TIME text over EffectiveTime; the next
			// line finds it again by that same title.
			gridViewHistory.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_TIME"), "EffectiveTime");
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo c2 = gridViewHistory.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_TIME")].Appearance.AnyRecordFieldCell;
			c2.ReadOnly = true;
			
			this.gridViewHistory.ResumeLayout();
			
		}

		private void InitDataSource(String histTag)
		{
			// The old records are cleared and an empty collection is created, so the grid still
			// binds to an empty list when no matching historian type is configured or loaded.
			if(this._bellatorManualEntryHistDataSetDatas != null)
				this._bellatorManualEntryHistDataSetDatas.Clear();
			this._bellatorManualEntryHistDataSetDatas =  new BELLATORManualEntryHistorianDataSetDatas();
			Valnoria.LightRidge.Options.BELLATORManualEntryHistorianDataBase histDB = this._bellatorApp.GetOptions().ManualEntryHistorianDataBaseObj;
			// The configured type is compared with the localized header text of SID_TUNING here
			// and of SID_OFFLINE below; each block replaces the collection only if its historian
			// is loaded.
			if((histDB!=null) && (histDB.Type == BELLATORHeaderText.GetHeaderString("SID_TUNING")) )
			{
				if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.TUNNING)==true)
				{
					Valnoria.LightRidge.HistorianConnect.TuningHistorian tunningHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.TUNNING] as Valnoria.LightRidge.HistorianConnect.TuningHistorian;
					this._bellatorManualEntryHistDataSetDatas = tunningHist.GetManualEntryHistDataSetDatasByHistTag(histTag);
				}
			}
			if((histDB!=null) && (histDB.Type == BELLATORHeaderText.GetHeaderString("SID_OFFLINE")))
			{
				if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.OFFLINE)==true)
				{
					Valnoria.LightRidge.HistorianConnect.OffLineHistorian offlineHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.OFFLINE] as Valnoria.LightRidge.HistorianConnect.OffLineHistorian;
					this._bellatorManualEntryHistDataSetDatas = offlineHist.GetManualEntryHistDataSetDatasByHistTag(histTag);
				}

			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Only changed records are sent; when there are none, nothing is committed and no
			// message appears.
			BELLATORManualEntryHistorianDataSetDatas changedData = this._bellatorManualEntryHistDataSetDatas.GetChanges();
			if(changedData.Count > 0)
			{
				Valnoria.LightRidge.Options.BELLATORManualEntryHistorianDataBase histDB = _bellatorApp.GetOptions().ManualEntryHistorianDataBaseObj;
				// A type that matches neither historian shows a configuration error, while a
				// matching type whose historian assembly is not loaded commits nothing and shows
				// no message.
				if (histDB!=null && histDB.Type == BELLATORHeaderText.GetHeaderString("SID_TUNING") )
				{
					if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.TUNNING)==true)
					{
						Valnoria.LightRidge.HistorianConnect.TuningHistorian tunningHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.TUNNING] as Valnoria.LightRidge.HistorianConnect.TuningHistorian;
						tunningHist.CommitCollection(changedData);
					}
				}
				else if (histDB!=null && histDB.Type == BELLATORHeaderText.GetHeaderString("SID_OFFLINE") )
				{
					if(_bellatorApp.LoadedOffLineHistorianAssemblies.ContainsKey(_bellatorApp.OFFLINE)==true)
					{
						Valnoria.LightRidge.HistorianConnect.OffLineHistorian offlineHist = _bellatorApp.LoadedOffLineHistorianAssemblies[_bellatorApp.OFFLINE] as Valnoria.LightRidge.HistorianConnect.OffLineHistorian;
						offlineHist.CommitCollection(changedData);
					}
				}
				else
				{
					// btnOK's DialogResult is OK, so a modal dialog closes after this handler even
					// when this error message was shown.
					BELLATORMessagBox.ShowMessage("SID_MANUAL_HISTDB_CONFIG","SID_LABEL",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}


	}
}
