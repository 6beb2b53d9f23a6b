/*
 * Lets the user tick which result properties to keep in a grouping grid and reports the choice
 * through events. BindGrid loads PropertyCollection, adds a read-only Name column sorted
 * ascending, and marks every record selected through the unbound checkbox column helper.
 * SetUnSelectedRecords can later restore a saved choice. A checkbox in the select column's header
 * mirrors whether all rows are ticked; it is kept in CheckBoxValue and updated from both header
 * and row edits. Apply gathers the unselected and selected IDs, raises the events and closes,
 * which only hides the form so its state survives reopening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	/// <summary>
	/// Summary description for ResultPropertiesWindow.
	/// </summary>
	public class ResultWindow : Form
	{
		#region Delegate
		/// <summary>
		/// Every event of the form uses this signature, and the list carries property IDs, not the
		/// property objects.
		/// </summary>
		public delegate void SelectedPropertiesChanged(ArrayList arrayUnSelectedRecords);
		#endregion

		#region Events
		public event SelectedPropertiesChanged SelectedProperties;
		public event SelectedPropertiesChanged UnSelectedProperties;
		public event SelectedPropertiesChanged TrendedProperties;
		public event SelectedPropertiesChanged UnTrendedProperties;

		#endregion

		private System.Windows.Forms.Panel pnlResultProperties;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridResultProperties;

		/// <summary>
		/// Backing store for PropertyCollection; the grid binds to it and the header select-all
		/// handling walks it.
		/// </summary>
		BELLATORResultProperties _bellatorResultProps = new BELLATORResultProperties();
        
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Helper that drives the checkbox select column; Apply and SaveCellText read the selected
		/// and unselected records back from it.
		/// </summary>
		GridUnBoundColumn _unBound = new GridUnBoundColumn();
		ArrayList _unSelectedRecords = new ArrayList();
		ArrayList _selectedRecords = new ArrayList();
		/// <summary>
		/// State of the header select-all checkbox. QueryCellStyleInfo draws it, and SaveCellText
		/// and SetUnSelectedRecords change it.
		/// </summary>
		private bool CheckBoxValue = true;
		private bool _isWindowOpen = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public ResultWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// For internationalization


			InternationalizationUtils.GetControlText(this, null);
			// MouseUp is hooked on the inner table control so a click on the header checkbox can
			// be forwarded to its cell renderer.
			this.gridResultProperties.TableControl.MouseUp+=new MouseEventHandler(TableControl_MouseUp);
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultWindow));
            this.pnlResultProperties = new System.Windows.Forms.Panel();
            this.gridResultProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlResultProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlResultProperties
            // 
            this.pnlResultProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlResultProperties.Controls.Add(this.gridResultProperties);
            this.pnlResultProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlResultProperties.Location = new System.Drawing.Point(0, 0);
            this.pnlResultProperties.Name = "pnlResultProperties";
            this.pnlResultProperties.Size = new System.Drawing.Size(472, 134);
            this.pnlResultProperties.TabIndex = 0;
            // 
            // gridResultProperties
            // 
            this.gridResultProperties.BackColor = System.Drawing.SystemColors.Window;
            this.gridResultProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResultProperties.Location = new System.Drawing.Point(0, 0);
            this.gridResultProperties.Name = "gridResultProperties";
            this.gridResultProperties.Size = new System.Drawing.Size(470, 132);
            this.gridResultProperties.TabIndex = 0;
            this.gridResultProperties.Text = "gridGroupingControl1";
            this.gridResultProperties.VersionInfo = "3.301.0.0";
            this.gridResultProperties.TableControlQueryAllowSortColumn += new Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventHandler(this.gridResultProperties_TableControlQueryAllowSortColumn);
            this.gridResultProperties.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(this.gridResultProperties_QueryCellStyleInfo);
            this.gridResultProperties.SaveCellText += new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.gridResultProperties_SaveCellText);
            this.gridResultProperties.SizeChanged += new System.EventHandler(this.gridResultProperties_SizeChanged);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.splitter1);
            this.pnlBottom.Controls.Add(this.btnApply);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 134);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(472, 40);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(376, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(80, 23);
            this.btnApply.TabIndex = 0;
            this.btnApply.Tag = "SID_APPLY";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(472, 2);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // ResultWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(472, 174);
            this.Controls.Add(this.pnlResultProperties);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultPropertiesWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.pnlResultProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridResultProperties)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Bind Grid

		public void BindGrid()
		{
			int height = 0;
			int width = 0;
			
			// When exactly two columns exist from an earlier bind, their current widths are saved
			// so the rebuild below keeps any resizing. height holds the select column's width and
			// width holds the Name column's.
			if(gridResultProperties.TableDescriptor.Columns.Count == 2)
			{
				height = gridResultProperties.TableDescriptor.Columns[HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
				width = gridResultProperties.TableDescriptor.Columns["Name"].Width;
			}

			this.gridResultProperties.SuspendLayout();
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridResultProperties);
			SyncGridUtilities.InitializeGridColumns(this.gridResultProperties, _bellatorResultProps.ItemType, null, true);
			this.gridResultProperties.Appearance.AnyHeaderCell.Font.Bold=true;
			
			this.gridResultProperties.Appearance.AnyHeaderCell.Interior =  new BrushInfo(SystemColors.InactiveCaptionText);
			this.gridResultProperties.BackColor = SystemColors.Window;
			this.gridResultProperties.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
            this.gridResultProperties.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);

            this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);

            // The grid fills in {RecordCount}, giving a caption such as the attributes heading,
            // then 12, then the items heading.
            this.gridResultProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			this.gridResultProperties.TableDescriptor.AllowNew = false;
			this.gridResultProperties.TableDescriptor.AllowEdit = true;
			this.gridResultProperties.TableDescriptor.AllowRemove = false;
			// Clearing DataSource first makes the grid drop the old binding before the collection
			// is attached again.
			this.gridResultProperties.SourceListSet.Add("Parent",_bellatorResultProps);
			this.gridResultProperties.TableDescriptor.Relations.Clear();
			this.gridResultProperties.DataSource = null;
			this.gridResultProperties.DataSource = this.PropertyCollection;
			this.gridResultProperties.TableDescriptor.Columns.Clear();
            
			

			//Following lines are added for Selected Properties subWindow
			_unBound.WireGrid(this.gridResultProperties);
			// Every property is passed as selected, so a fresh bind starts with all boxes ticked.
			object[] record = new object[this.PropertyCollection.Count];
			int i = 0;
			
			foreach(BELLATORResultProperty rec in this.PropertyCollection)
			{			
				record[i] = rec;
				i++;
			}
			_unBound.SetSelectedRecords(record);

			GridColumnDescriptor newColumn = new GridColumnDescriptor();
			newColumn.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");
			newColumn.MappingName = "Name";
			newColumn.AllowFilter=true;
			newColumn.Width=250;
			GridTableCellStyleInfo style = newColumn.Appearance.GetStyle(GridTableCellType.RecordFieldCell);
			style.ReadOnly = true;
			this.gridResultProperties.TableDescriptor.Columns.Add(newColumn);

			this.gridResultProperties.TableDescriptor.SortedColumns.Clear();
			this.gridResultProperties.TableDescriptor.SortedColumns.Add("Name",ListSortDirection.Ascending);

			// Saved widths are reapplied by position, column 0 then column 1, and only when a
			// width was captured above.
			if(height > 0)
				this.gridResultProperties.TableDescriptor.Columns[0].Width = height;
			if(width > 0)
				this.gridResultProperties.TableDescriptor.Columns[1].Width = width;
			this.gridResultProperties.ResumeLayout(true);

		}

		/// <summary>
		/// To set the unSelected Records
		/// </summary>
		/// <param name="arrIDs">Contains list of Unselected Ids</param>
		public void SetUnSelectedRecords(ArrayList arrIDs)
		{
			// The array is sized for the full collection but filled only with records whose ID is
			// not in arrIDs, so excluded entries leave null slots at the end. With 5 properties
			// and 2 listed IDs, i ends at 3 and the header checkbox is cleared.
			object[] record = new object[this.PropertyCollection.Count];
			int i = 0;
			//Reset Collection
			_unBound.ClearSelectedRecords();
			foreach(BELLATORResultProperty rec in this.PropertyCollection)
			{			
				if(!arrIDs.Contains(rec.ID))
				{
					record[i] = rec;
					i++;
				}
			}
			if(i == this.PropertyCollection.Count)
				CheckBoxValue = true;
			else
				CheckBoxValue = false;
			_unBound.SetSelectedRecords(record);
		}

		#endregion
		
		/// <summary>
		/// To control closing of the window, So instead of closing we are just hiding the window
		/// and preserving its previous state(selected records).
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Cancelling the close and hiding instead keeps the grid, the checkbox state and the
			// record lists intact. The Close call in Apply also ends up here.
			e.Cancel = true;
			this.IsWindowOpen = false;
			this.Hide();
		}

		#region Public Properties
		public BELLATORResultProperties PropertyCollection
		{
			get{return this._bellatorResultProps; }
			set{ _bellatorResultProps = value;}
		}
		public ArrayList UnSelectedRecords
		{
			get{return this._unSelectedRecords;}
			set{ _unSelectedRecords = value;}
		}
		public ArrayList SelectedRecords
		{
			get{return this._selectedRecords;}
			set{ _selectedRecords = value;}
		}
		public bool IsWindowOpen
		{
			set{this._isWindowOpen = value;}
			get{return this._isWindowOpen; }
		}


		#endregion

		#region Events

		/// <summary>
		/// To add unselected records in ArrayList "_unSelectedRecords" to pases to delegate SelectedPropertiesChanged.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Unselected IDs go to SelectedProperties and TrendedProperties, then selected IDs go
			// to UnSelectedProperties and UnTrendedProperties. Each event is raised only if it has
			// subscribers.
			ArrayList tempLlist = new ArrayList();
			object[] unSelectedProps = _unBound.GetUnSelectedRecords();

			for(int i = 0; i < unSelectedProps.Length; i++)
			{
				BELLATORResultProperty rec = unSelectedProps[i] as BELLATORResultProperty;
				tempLlist.Add(rec.ID);
			}
			_unSelectedRecords = tempLlist;
			if(SelectedProperties!=null)
				SelectedProperties(tempLlist);
            if (TrendedProperties != null)
                TrendedProperties(tempLlist);

			//Get Seclected Properties
			tempLlist = new ArrayList();
			object[] selectedProps = _unBound.GetSelectedRecords();

			for(int i = 0; i < selectedProps.Length; i++)
			{
				BELLATORResultProperty rec = selectedProps[i] as BELLATORResultProperty;
				tempLlist.Add(rec.ID);
			}
			_selectedRecords = tempLlist;
			if(UnSelectedProperties!=null)
				UnSelectedProperties(tempLlist);
			if(UnTrendedProperties!= null)
				UnTrendedProperties(tempLlist);

			this.Close();
		}
		/// <summary>
		/// Shared output slots for ColumnToRowColIndex in QueryCellStyleInfo, overwritten on each
		/// query.
		/// </summary>
		int row,col;
		private void gridResultProperties_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			// Locates the select column by its localized header text. The header cell one index
			// past the reported column becomes an editable checkbox that shows CheckBoxValue.
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"), out row, out col);
			if(e.TableCellIdentity.TableCellType==GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col+1)
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly=false;
				e.Style.CellAppearance = GridCellAppearance.Raised;
				e.Style.CellValue = CheckBoxValue;
				e.Style.CellValueType = typeof(System.Boolean);
				e.Style.Enabled=true;
			}

			// Handled is set for every cell, not only for the header checkbox.
			e.Handled=true;
		}

		private void gridResultProperties_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if(e.Column.Name == HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				e.AllowSort=false;
			}
		}

		private void gridResultProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{ 
			
			GridTableCellStyleInfo tempInfo =(GridTableCellStyleInfo) e.Style;

			// A header checkbox edit applies its new value to every non-null property in the
			// collection at once, then redraws so the row boxes follow.
			if(tempInfo.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType=="CheckBox")
			{
				CheckBoxValue = System.Boolean.Parse(e.Text);
				IEnumerator enumer = this._bellatorResultProps.GetEnumerator();
				ArrayList arr = new ArrayList();
				while(enumer.MoveNext())
				{
					BELLATORResultProperty prop = enumer.Current as BELLATORResultProperty;
					if(prop!= null)
						arr.Add(prop);
				}
				object[] props = new object[arr.Count];
				for(int i = 0; i < arr.Count; i++)
				{
					props[i] = arr[i];
				}
				_unBound.SetSelectedRecords(props, CheckBoxValue);
				gridResultProperties.Refresh();
				e.Handled=true;
			}
			else if(!System.Boolean.Parse(e.Text))
			{
				// Clearing any row box always clears the header box.
				CheckBoxValue = false;
				gridResultProperties.Refresh();
			}
			else
			{
				// Ticking a row box sets the header box when the collection count is one more than
				// the records the helper reports selected. For example, 8 properties with 7
				// reported selected turns the header box on.
				object[] selectedProps = _unBound.GetSelectedRecords();

				int length = selectedProps.Length;

				if(this._bellatorResultProps.Count == length+1)
				{
					CheckBoxValue = true;
					gridResultProperties.Refresh();
				}
			}
			
		}

		private void TableControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int r;
			int c;
			GridTableControl tableControl = sender as GridTableControl;
			tableControl.PointToRowCol(new Point(e.X, e.Y), out r, out c);
			GridTableCellStyleInfo styleInfo = tableControl.Model[r, c];
			Syncfusion.Windows.Forms.IMouseController mc;
			
			// When the hit test picks the group-header drag controller over a checkbox cell, the
			// mouse-up is passed to that cell's renderer so the click toggles the box.
			tableControl.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out mc);
			if(mc!=null && mc.Name == "DragGroupHeader" && styleInfo.CellType == "CheckBox")
			{
				tableControl.GetCellRenderer(r,c).RaiseMouseUp(r,c,e);
			}

		}

		private void gridResultProperties_SizeChanged(object sender, EventArgs e)
		{
			int totalWidth = 0;
			foreach(GridColumnDescriptor col in this.gridResultProperties.TableDescriptor.Columns)
			{
				totalWidth = totalWidth + col.Width;
			}
			// 3 - width of rightmost border of the grid
			// 2 * new VScrollBar().Width - bug in scroll control
            float ratio = ((this.gridResultProperties.Width - (3 + 2*new VScrollBar().Width)) / (float)totalWidth); 
			// With 400 pixels left after those deductions and columns totalling 500, the ratio is
			// 0.8, so a 250-pixel column becomes 200. Adding 0.5 rounds to the nearest pixel, and
			// a width of 0 is raised to 1.
			foreach(GridColumnDescriptor col in this.gridResultProperties.TableDescriptor.Columns)
			{
				col.Width = (int) (col.Width * ratio + 0.5);
				if(col.Width == 0) col.Width = 1;
			}
		}
		#endregion

		
	}
}
