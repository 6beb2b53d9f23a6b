/*
 * Shows the current user's trended properties in a grid. The grid is built on Load from the
 * model's user-specific collection, with a site component name lookup and an unbound "Select"
 * checkbox column. Closing only hides the form, so the same instance is shown again later, and
 * OnActivated then marks every record as selected again. Confirmed edits set records to untracked
 * with a Delete state and gather them in removedUserSpecificTrendedProps, which SaveCellText and
 * OnDeactivate commit through the app's DB manager. OnDeactivate also batch-updates site component
 * properties whose changed columns include IsTrended.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for TrendedPropertiesDialog.
	/// </summary>
	public class TrendedPropertiesDialog : System.Windows.Forms.Form
	{
		#region Private Instance Variables

		/// <summary>
		/// Not assigned or read anywhere in this class.
		/// </summary>
		private CustomCollection _bellatorTrendedVals;
		private BELLATORApp _bellatorApp;
		/// <summary>
		/// Created fresh on each grid initialization but not read elsewhere in this class.
		/// </summary>
		private BELLATORTrendedProperties bellatorTrendedProps;
		/// <summary>
		/// The collection bound to the grid; SaveCellText removes unchecked records from it after
		/// they are committed.
		/// </summary>
		private BELLATORUserSpecificTrendedProperties _bellatorUserSpecificTrendedProps;
		GridUnBoundColumn _unBound = new GridUnBoundColumn();
		/// <summary>
		/// Set once OnClosing has hidden the form; from then on OnActivated marks all records as
		/// selected on each activation.
		/// </summary>
		bool _isClose = false;
        /// <summary>
        /// row and col are output slots for ColumnToRowColIndex("Select") in QueryCellStyleInfo;
        /// col is compared there with the cell's column index.
        /// </summary>
        int row;
        int col;
        /// <summary>
        /// Value shown by the Select checkbox cell; SaveCellText replaces it with the parsed text
        /// of each confirmed checkbox edit.
        /// </summary>
        bool CheckBoxValue = true;
		/// <summary>
		/// Collects records marked Delete by both SaveCellText branches; it is committed in
		/// SaveCellText (uncheck-all case) and again in OnDeactivate whenever it is not empty.
		/// </summary>
		BELLATORUserSpecificTrendedProperties removedUserSpecificTrendedProps = new BELLATORUserSpecificTrendedProperties();

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridTrendedProperties;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrendedPropertiesDialog));
			this.gridTrendedProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			((System.ComponentModel.ISupportInitialize)(this.gridTrendedProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// gridTrendedProperties
			// 
			this.gridTrendedProperties.BackColor = System.Drawing.SystemColors.Window;
			this.gridTrendedProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridTrendedProperties.Location = new System.Drawing.Point(0, 0);
			this.gridTrendedProperties.Name = "gridTrendedProperties";
			this.gridTrendedProperties.Size = new System.Drawing.Size(391, 359);
			this.gridTrendedProperties.TabIndex = 0;
			this.gridTrendedProperties.Text = "gridGroupingControl1";
			this.gridTrendedProperties.VersionInfo = "3.302.0.0";
			this.gridTrendedProperties.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridTrendedProperties_TableControlQueryAllowSortColumn);
			this.gridTrendedProperties.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridTrendedProperties_QueryCellStyleInfo);
			this.gridTrendedProperties.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridTrendedProperties_SaveCellText);
			// 
			// TrendedPropertiesDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(391, 359);
			this.Controls.Add(this.gridTrendedProperties);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TrendedPropertiesDialog";
			this.Tag = "SID_TRENDED_PROPS";
			((System.ComponentModel.ISupportInitialize)(this.gridTrendedProperties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
		public TrendedPropertiesDialog()
		{

			// Runs first so the grid exists before the handlers below are attached to it and its
			// TableControl.
			InitializeComponent();

			InternationalizationUtils.GetControlText(this,null);

			// Null when the app domain holds no "AppObject" BELLATORApp, and the close, activate and
			// deactivate handlers dereference it without a check.
			_bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			// The grid is filled on Load rather than here, so the data binding runs when the form
			// is first shown.
			this.Load += new System.EventHandler(this.TrendedPropertiesDialog_Load);
			this.gridTrendedProperties.SizeChanged += new System.EventHandler(this.gridTrendedProperties_SizeChanged);
			// Lets TableControl_MouseUp pass mouse-ups that the drag-group-header controller
			// catches on to checkbox cells.
			this.gridTrendedProperties.TableControl.MouseUp +=new MouseEventHandler(TableControl_MouseUp);
		}

		private void TrendedPropertiesDialog_Load(object sender, System.EventArgs e)
		{
			InitializeTrendPropsGrid();
		}

		/// <summary>
		/// This is to initialize the Grid
		/// </summary>
		private void InitializeTrendPropsGrid()
		{
			//Instantiate the Business Proxy Object
			bellatorTrendedProps = new BELLATORTrendedProperties();
			// Taken from the model at load time; SaveCellText's else branch removes from
			// BELLATORModel.UserSpecificTrendedProperties directly rather than from this field.
			_bellatorUserSpecificTrendedProps = BELLATORModel.UserSpecificTrendedProperties;
            Hashtable topLevelHeaders = new Hashtable();
            Hashtable excludedCols = new Hashtable();
			
			gridTrendedProperties.SuspendLayout();

			#region LookAndFeel
			//InitializeGridLookAndFeel
			SyncGridUtilities.InitializeGridLookAndFeel(gridTrendedProperties);
			#endregion

			#region AddUnboundColumns
			//Which columns are to be Excluded while initializing Grid along with it's attributes.
			excludedCols.Add("Name",null);
			excludedCols.Add("IsTracked",null);
			// With SiteComponentID excluded, the lookup list set up below supplies the read-only
			// SiteComponentID_Name column instead of raw IDs.
			excludedCols.Add("SiteComponentID",null);//Need to display SiteComponentID_Name....

			//Primary Info Lookup for SiteComponentID column.
			//This is to avoid to change the values in SiteComponentID 
			//and to display SiteComponentID_Name column...
			gridTrendedProperties.Engine.SourceListSet.Add("Parent",_bellatorUserSpecificTrendedProps);
			// Registered without a name, next to the "Parent" list, so the grid engine can resolve
			// SiteComponentID to the component's name.
			gridTrendedProperties.Engine.SourceListSet.Add(BELLATORModel.SiteComponentsObj);
			#endregion

			#region InitializeGridColumns
			//Initialize Columns
			SyncGridUtilities.InitializeGridColumns(gridTrendedProperties,
				_bellatorUserSpecificTrendedProps.ItemType,
				null,
				true,
				excludedCols);

			//Refer Not-Editable field
			gridTrendedProperties.TableDescriptor.Columns["SiteComponentID_Name"].ReadOnly = true;
			gridTrendedProperties.TableDescriptor.Columns["SiteComponentID_Name"].Appearance.AnyRecordFieldCell.ExclusiveChoiceList = false;
			
			gridTrendedProperties.TableDescriptor.Columns["SiteComponentID_Name"].Width = 225;
			gridTrendedProperties.TableDescriptor.Columns["SiteComponentID_Name"].Appearance.AnyRecordFieldCell.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Hide;
			//RefreshCaption
			gridTrendedProperties.TopLevelGroupOptions.CaptionText = BELLATORHeaderText.GetHeaderString("SID_TRENDED_PROPS")+" {RecordCount} "+BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			#endregion

			// Percentages of the grid width for InitializeGridColumnsWidth; the three entries sum
			// to 75.
			topLevelHeaders.Add("SiteComponentID_Name",30);
			topLevelHeaders.Add("Name",30);
			topLevelHeaders.Add("IsTracked",15);

			//Set PercentageWidth to Header of Grid..
			SyncGridUtilities.InitializeGridColumnsWidth(gridTrendedProperties,topLevelHeaders);

			//Assign the result dataset to DataSource.
			gridTrendedProperties.DataSource = _bellatorUserSpecificTrendedProps;
			//Control boundmode options...
			//All new rows should be added manually...
			gridTrendedProperties.TableDescriptor.AllowNew = false;
			//User can't remove any record...
			gridTrendedProperties.TableDescriptor.AllowRemove = false;
			// Editing stays on so the Select checkbox and the other editable cells fire
			// SaveCellText, while Name is set read-only just below.
			gridTrendedProperties.TableDescriptor.AllowEdit = true;
			gridTrendedProperties.TableDescriptor.Columns["Name"].ReadOnly = true;
			gridTrendedProperties.TableDescriptor.Columns["Name"].Width = 161;
			//To enable filterbar.
			gridTrendedProperties.TopLevelGroupOptions.ShowFilterBar = true; 
						
			gridTrendedProperties.ResumeLayout();

			// Wired after ResumeLayout so the columns and data source set above already exist.
			_unBound.WireGrid(gridTrendedProperties);
            // Copies every bound record into an array so all rows start out selected; an empty
            // collection passes an empty array.
            object[] records = new object[_bellatorUserSpecificTrendedProps.Count];
            		
			int i=0;
			foreach(BELLATORUserSpecificTrendedProperty userProp in _bellatorUserSpecificTrendedProps)
			{					
				records[i] = userProp;
				i++;
			}
			_unBound.SetSelectedRecords(records);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancelling and hiding keeps this instance and its grid state alive for the next time
			// it is shown.
			e.Cancel=true;
			this.Hide();
			_isClose=true;
			_bellatorApp.MainFrame.Activate();
			// Clears the flag only after the main frame has been activated.
			_bellatorApp.LRRUIManagerObj.IsTrendedPropsWindowActive = false;

			//Enable Export Option only when there is atleast one MDI Child window
			if(_bellatorApp.LRRUIManagerObj.MainFrameObj.TabbedMDIChildList.TabCount == 0)
			{
				_bellatorApp.LRRUIManagerObj.MainFrameObj.tlbExport.Enabled = false;
			}
			else
			{
				_bellatorApp.LRRUIManagerObj.MainFrameObj.tlbExport.Enabled = true;
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			if(_isClose)
			{
                // Rebuilt from the current collection on each activation, so records removed by
                // SaveCellText are not selected again; with zero records the call is skipped.
                object[] records = new object[_bellatorUserSpecificTrendedProps.Count];
				if(_bellatorUserSpecificTrendedProps.Count >0)
				{
					for(int i = 0; i<_bellatorUserSpecificTrendedProps.Count;i++)
					{
						records[i] = _bellatorUserSpecificTrendedProps[i];

					}
					_unBound.SetSelectedRecords(records,true);
				}

			}
			
		}

		protected override void OnDeactivate(EventArgs e)
		{
			BELLATORSiteComponentProperties siteCompProps = new BELLATORSiteComponentProperties();
			// Only changed site component properties whose updated column list names IsTrended are
			// forwarded to ExecuteBatchUpdate.
			BELLATORSiteComponentProperties siteCompPropsObj = BELLATORModel.SiteComponentPropertiesObj.GetChanges();

			foreach(BELLATORSiteComponentProperty siteCompProp in siteCompPropsObj)
			{
				if(siteCompProp.ArrListUpdatedColNames.Contains("IsTrended"))
				{
					siteCompProps.Add(siteCompProp);
				}
			}

			// Commits any pending Delete records before the site component batch update runs.
			if(removedUserSpecificTrendedProps.Count > 0)
			{
				_bellatorApp.DBManagerObj.CommitCollection(removedUserSpecificTrendedProps);
			}

			if(siteCompProps.Count != 0)
			{
				_bellatorApp.DBManagerObj.ExecuteBatchUpdate(siteCompProps);
			}

			base.OnDeactivate (e);
		}

		private void TableControl_MouseUp(object sender, MouseEventArgs e)
		{
			int rowIndex,columnIndex;
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl tableCtrl = sender as  Syncfusion.Windows.Forms.Grid.Grouping.GridTableControl;
			// Turns the mouse position into the grid row and column used for both the style lookup
			// and the renderer call.
			tableCtrl.PointToRowCol(new Point(e.X,e.Y),out rowIndex,out columnIndex);
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cellStyleInfo = tableCtrl.Model[rowIndex,columnIndex];

			Syncfusion.Windows.Forms.IMouseController MouseControll = null;
			tableCtrl.MouseControllerDispatcher.HitTest (new Point(e.X,e.Y),e.Button,e.Clicks,out MouseControll);

			if(MouseControll != null)
			{
				// Only when the hit test hands the click to "DragGroupHeader" over a CheckBox cell
				// is the mouse-up passed straight to that cell's renderer.
				if(MouseControll.Name == "DragGroupHeader" && cellStyleInfo.CellType=="CheckBox")
				{
					tableCtrl.GetCellRenderer(rowIndex,columnIndex).RaiseMouseUp(rowIndex,columnIndex,e);
				}
			}
		}

		/// <summary>
		/// To scale the columns so that they fill the width of the grid....
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridTrendedProperties_SizeChanged (object sender, System.EventArgs e)
		{
			int totalColWidth = 0;

			foreach(Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col in gridTrendedProperties.TableDescriptor.Columns)
			{
				totalColWidth+=col.Width;
			}

			// Space is 5 pixels plus a vertical scrollbar width. Example: a 391-pixel grid with a
			// 17-pixel scrollbar and columns totalling 400 gives (391-22)/400 = 0.9225.
			float widthRatio = (float)(this.gridTrendedProperties.Width - (5+new VScrollBar().Width))/totalColWidth;
			foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor col in gridTrendedProperties.TableDescriptor.Columns)
			{ 
				// Rounds to the nearest pixel: with ratio 0.9225, a 225-wide column becomes
				// (int)(207.56+0.5) = 208; a result of 0 is raised to 1.
				col.Width = (int) (col.Width * widthRatio + 0.5);
				if(col.Width == 0)col.Width = 1;
			}
		}

		/// <summary>
		/// To allow sorting except for Select - unbound column
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridTrendedProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if (e.Column.Name == "Select"){
				e.AllowSort = false;
			}
		}

		private void gridTrendedProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			// Writes the Select column's position into the row and col fields each time a cell
			// style is queried.
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex("Select", out  row, out  col);
			// Matches only cells whose TableCellType casts to 12 and whose column index, less one,
			// equals the Select column's col.
			if ((int)e.TableCellIdentity.TableCellType == 12 && e.TableCellIdentity.ColIndex-1 == col)
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
				// Every matching checkbox cell shows the shared CheckBoxValue, not a per-record
				// value.
				e.Style.CellValue  = CheckBoxValue;
				e.Style.CellValueType = typeof(System.Boolean);
				e.Style.Enabled = true;
			}
			// Set for every cell, not only the matched checkbox cells.
			e.Handled = true;
		}

		private void gridTrendedProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			// The prompt appears for every saved cell; on any answer other than Yes nothing in the
			// collections changes.
			DialogResult result = MessageBox.Show("This will reset all the trended attributes. Would you like to continue?"
				," ", MessageBoxButtons.YesNo);
			if (result.ToString() == "Yes")
			{
				Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cellInfo = (Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style;
				if ((int)cellInfo.TableCellIdentity.TableCellType == 12 && e.Style.CellType == "CheckBox")
				{
					// Boolean.Parse accepts only "True" or "False" (case-insensitive) and throws
					// FormatException on any other text.
					CheckBoxValue = System.Boolean.Parse(e.Text);
					if (CheckBoxValue)
					{
						// Checking the box only stores true for the checkbox display; no records
						// are changed.
						return;
					}

					foreach (BELLATORUserSpecificTrendedProperty userProp in _bellatorUserSpecificTrendedProps)
					{
						//Uncheck All
						BELLATORUserSpecificTrendedProperty uselrrTrendedProp = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID,userProp.SiteComponentPropertyID);
						if(uselrrTrendedProp!=null)
						{
							uselrrTrendedProp.IsTracked=false;
							uselrrTrendedProp.UID = _bellatorApp.UID;
							uselrrTrendedProp.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
							removedUserSpecificTrendedProps.Add(uselrrTrendedProp);
						}
					}
					if(removedUserSpecificTrendedProps.Count > 0)
					{
						// Committed right away here, and the same collection is committed again on
						// deactivation.
						_bellatorApp.DBManagerObj.CommitCollection(removedUserSpecificTrendedProps); 
					} 
					// Removing happens after enumeration ends, because removing inside the loop
					// over _bellatorUserSpecificTrendedProps would invalidate it.
					foreach (BELLATORUserSpecificTrendedProperty removedProp in removedUserSpecificTrendedProps)
					{
						_bellatorUserSpecificTrendedProps.Remove(removedProp);
					}
				}
				else
				{
					// Any other confirmed edit acts on the grid's current record, found through
					// its CurrencyManager.
					Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl grid = sender as Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl;
					BELLATORUserSpecificTrendedProperty selectedUserProperty = grid.CurrencyManager.Current as BELLATORUserSpecificTrendedProperty;
					if(selectedUserProperty!=null)
					{
						BELLATORUserSpecificTrendedProperty uselrrTrendedProp = BELLATORModel.UserSpecificTrendedProperties.GetUserSpecificTrendedPropertyByUIDAndSCPID(_bellatorApp.UID,selectedUserProperty.SiteComponentPropertyID);		
						if(uselrrTrendedProp!=null)
						{
							uselrrTrendedProp.IsTracked=false;
							uselrrTrendedProp.UID = _bellatorApp.UID;
							uselrrTrendedProp.ObjectState = Valnoria.Globals.Enums.DBOperation.Delete;
							removedUserSpecificTrendedProps.Add(uselrrTrendedProp);
							// Removed from the model's collection now; its Delete state is
							// committed later, when OnDeactivate runs.
							BELLATORModel.UserSpecificTrendedProperties.Remove(uselrrTrendedProp);							
						}	
					}
				}
			}
		}
	}
}
