/*
 * Shows the result properties in a grouping grid with a checkbox column for picking which ones to
 * use, and a header checkbox that checks or clears every row. BindGrid binds PropertyCollection,
 * wires the unbound checkbox column, checks every row and adds a read-only Name column sorted
 * ascending. SetUnSelectedRecords later restores the checks from a list of IDs. Apply sends the
 * unchecked IDs to SelectedProperties and TrendedProperties, then the checked IDs to
 * UnSelectedProperties and UnTrendedProperties, then closes, which only hides the form.
 * CheckBoxValue holds the header checkbox state; the grid event handlers both read and change it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms ;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using System.Runtime;

using Syncfusion.Windows.Forms;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	public class ResultPropertiesWindow : System.Windows.Forms.Form
	{
		#region Delegate Declaration

		/// <summary>
		/// Handlers receive a list of property IDs, not the property objects themselves.
		/// </summary>
		public delegate void SelectedPropertiesChanged(System.Collections.ArrayList arrayUnSelectedRecords);	

		#endregion

		#region Controls Declaration
		private System.Windows.Forms.Panel pnlResultProperties;
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridResultProperties;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Splitter splitter1;
		#endregion

		#region Variable Declaration
		/// <summary>
		/// OnClosing sets this to false; other code can read or set it through IsWindowOpen.
		/// </summary>
		private bool _isWindowOpen;
		private bool _calledFromTrendWindow;

		private System.ComponentModel.Container components = null;


		#endregion
		/// <summary>
		/// Starts as an empty collection; assigning PropertyCollection does not rebind, so call
		/// BindGrid after replacing it.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORResultProperties _bellatorResultProps = new Valnoria.LightRidge.BusinessObjects.BELLATORResultProperties();
		/// <summary>
		/// Tracks which records are checked; all row-check reads and writes in this form go through
		/// it.
		/// </summary>
		private GridUnBoundColumn _unBound = new Valnoria.LightRidge.PEAdvisor.GridUtilities.GridUnBoundColumn();
		/// <summary>
		/// Filled with IDs by btnApply_Click, replacing whatever list was there.
		/// </summary>
		private ArrayList _unSelectedRecords = new ArrayList();
		private ArrayList _selectedRecords = new ArrayList();
		private SelectedPropertiesChanged _selectedPropertiesHandler, _unSelectedPropertiesHandler, _trendedPropertiesHandler, _unTrendedPropertiesHandler;
		/// <summary>
		/// Output slots for ColumnToRowColIndex, overwritten on every QueryCellStyleInfo call.
		/// </summary>
		private int row,col;
		/// <summary>
		/// True means every row is checked; QueryCellStyleInfo draws the header checkbox from it.
		/// </summary>
		private bool CheckBoxValue = true;

		/// <summary>
		/// The MouseUp hook forwards clicks on the header checkbox that the grid would otherwise
		/// treat as the start of a column drag.
		/// </summary>
		public ResultPropertiesWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//Function To Set Language.
			InternationalizationUtils.GetControlText (this,null);

			((Control)gridResultProperties.TableControl).MouseUp += new MouseEventHandler(TableControl_MouseUp);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed; the grid and buttons are released by
			// base.Dispose through the Controls collection.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultPropertiesWindow));
			this.pnlResultProperties = new System.Windows.Forms.Panel();
			this.gridResultProperties = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.btnApply = new System.Windows.Forms.Button();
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

			this.gridResultProperties.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridResultProperties_TableControlQueryAllowSortColumn);
			this.gridResultProperties.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridResultProperties_QueryCellStyleInfo);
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
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(472, 2);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Location = new System.Drawing.Point(376, 8);
			this.btnApply.Name = "btnApply";
			this.btnApply.Tag = "SID_APPLY";
			this.btnApply.Size = new System.Drawing.Size(80, 23);
			this.btnApply.TabIndex = 0;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// ResultPropertiesWindow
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

		/// <summary>
		/// Can be called again to rebind. If the grid already has its two columns, their current
		/// widths are saved first and reapplied after the columns are rebuilt. On the first bind
		/// both widths stay 0, so the Name column keeps its width of 250.
		/// </summary>
		public void BindGrid()
		{
			int firstColoumnWidth = 0;
			int secondColumnWidth = 0;

			if (this.gridResultProperties.TableDescriptor.Columns.Count == 2)
			{
				// The select column is looked up by its localized header text, so this must match
				// the header that the unbound column uses.
				firstColoumnWidth = this.gridResultProperties.TableDescriptor.Columns[Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT")].Width;
				secondColumnWidth = this.gridResultProperties.TableDescriptor.Columns["Name"].Width;
			}
		
			//Suspend Layout to make Binding Process Faster
			this.gridResultProperties.SuspendLayout();		
			//Initialize LookandFeel
			SyncGridUtilities.InitializeGridLookAndFeel(this.gridResultProperties);
			SyncGridUtilities.InitializeGridColumns(this.gridResultProperties, _bellatorResultProps.ItemType, null, true);
			this.gridResultProperties.Appearance.AnyHeaderCell.Font.Bold = true;
			this.gridResultProperties.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
			this.gridResultProperties.BackColor = System.Drawing.SystemColors.Window ;
			this.gridResultProperties.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
			this.gridResultProperties.TableDescriptor.Appearance.AnyHeaderCell.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.ControlLight);
			this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
			this.gridResultProperties.TableDescriptor.TopLevelGroupOptions.CaptionText = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES")+" {RecordCount} "+Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			this.gridResultProperties.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
			this.gridResultProperties.TableDescriptor.AllowNew=false;
			this.gridResultProperties.TableDescriptor.AllowEdit =true;
			this.gridResultProperties.TableDescriptor.AllowRemove =false;
			
			// Registers the collection under the name Parent before it is bound as the DataSource.
			gridResultProperties.SourceListSet.Add("Parent", _bellatorResultProps);
			gridResultProperties.TableDescriptor.Relations.Clear();
			gridResultProperties.DataSource = null;
			gridResultProperties.DataSource = this.PropertyCollection;	
			// Columns are cleared so that only the unbound checkbox column and Name remain. The
			// width restore below assumes they end up at indexes 0 and 1.
			gridResultProperties.TableDescriptor.Columns.Clear();
			_unBound.WireGrid(this.gridResultProperties);

			// After each bind every property starts out checked; use SetUnSelectedRecords to bring
			// back an earlier choice.
			object[] selectedObjArray = new object [this.PropertyCollection.Count];
			int i=0;
			foreach (Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty rProperty in this.PropertyCollection)
			{
				selectedObjArray[i] = rProperty;
				i++;
			}
			_unBound.SetSelectedRecords(selectedObjArray);
			
			GridColumnDescriptor column = new GridColumnDescriptor();
			column.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_NAME");
			column.MappingName = "Name";
			column.AllowFilter = true;
			column.Width = 250;
			// Names are display-only; only the checkbox cells are meant to change.
			GridTableCellStyleInfo gridTableCellStyleInfo = column.Appearance.GetStyle(GridTableCellType.RecordFieldCell);
			gridTableCellStyleInfo.ReadOnly = true;
			gridResultProperties.TableDescriptor.Columns.Add(column);
			gridResultProperties.TableDescriptor.SortedColumns.Clear();
			gridResultProperties.TableDescriptor.SortedColumns.Add("Name", ListSortDirection.Ascending);
			// A width of 0 means there was no earlier binding, so the default widths are kept.
			if (firstColoumnWidth > 0)
				gridResultProperties.TableDescriptor.Columns[0].Width = firstColoumnWidth;
			if (secondColumnWidth > 0)
				gridResultProperties.TableDescriptor.Columns[1].Width = secondColumnWidth;
			this.gridResultProperties.ResumeLayout(true);
		}

		/// <summary>
		/// Checks every property whose ID is not in arrIDs. The array is sized to the whole
		/// collection, so slots after the last match stay null. Example: 5 properties and 2 IDs in
		/// arrIDs gives 3 filled slots, i = 3, and the header set to false. An empty list checks
		/// all rows and sets the header to true. The grid is not refreshed here.
		/// </summary>
		public void SetUnSelectedRecords(ArrayList arrIDs)
		{
			object[] selectedObjArray = new object [this.PropertyCollection.Count];
			int i=0;
			this._unBound.ClearSelectedRecords();
			foreach (Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty rProperty in this.PropertyCollection)
			{
				if (!arrIDs.Contains(rProperty.ID))
				{
					selectedObjArray[i] = rProperty;
					i++;
				}
			}
			if (i == this.PropertyCollection.Count)
				this.CheckBoxValue = true;
			else
				this.CheckBoxValue = false;
			this._unBound.SetSelectedRecords(selectedObjArray);
		}

		/// <summary>
		/// The close is cancelled and the form is hidden, so the same instance keeps its binding
		/// and checks and can be shown again. Close() in btnApply_Click also ends up here.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Called When Window is Closing
			
			// Cancel the Close
			e.Cancel = true;
			// Indicate that Window is closed
			this._isWindowOpen = false;
			// Hide Window
			this.Hide();
		}

		/// <summary>
		/// Synchronized accessors lock on the instance while adding or removing handlers.
		/// </summary>
		public event SelectedPropertiesChanged SelectedProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add{_selectedPropertiesHandler+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove{_selectedPropertiesHandler-=value;}
		}	
		public event SelectedPropertiesChanged UnSelectedProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add{_unSelectedPropertiesHandler+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove{_unSelectedPropertiesHandler-=value;}
		}
		
		public event SelectedPropertiesChanged TrendedProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add{_trendedPropertiesHandler+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove{_trendedPropertiesHandler-=value;}
		}	
		public event SelectedPropertiesChanged UnTrendedProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add{_unTrendedPropertiesHandler+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove{_unTrendedPropertiesHandler-=value;}
		}
		public Valnoria.LightRidge.BusinessObjects.BELLATORResultProperties PropertyCollection
		{
			get{return _bellatorResultProps;}
			set{_bellatorResultProps = value;}
		}

		/// <summary>
		/// Holds the IDs of the rows that were unchecked at the last Apply, or whatever list a
		/// caller assigned.
		/// </summary>
		public ArrayList UnSelectedRecords
		{
			get{return this._unSelectedRecords;}
			set{this._unSelectedRecords = value;}
		}
		
		/// <summary>
		/// Holds the IDs of the rows that were checked at the last Apply.
		/// </summary>
		public ArrayList SelectedRecords
		{
			get{return this._selectedRecords;}
			set{this._selectedRecords = value;}
		}

		public bool IsWindowOpen
		{
			get {return this._isWindowOpen;}
			set {this._isWindowOpen=value;}
		}

		#region Events
		/// <summary>
		/// Reads the checks from the unbound column. Unchecked IDs go to SelectedProperties and
		/// then TrendedProperties. Checked IDs then go to UnSelectedProperties and then
		/// UnTrendedProperties. Each list is also stored in its matching field before the handlers
		/// run.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			ArrayList idFilterLists = new ArrayList();
			object [] selectedObjArray = _unBound.GetUnSelectedRecords();
			for (int i=0; i< selectedObjArray.Length; i++)
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty rProperty = selectedObjArray[i] as Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty;
				idFilterLists.Add(rProperty.ID);
			}
			this._unSelectedRecords = idFilterLists;
			if (_selectedPropertiesHandler!=null)
				_selectedPropertiesHandler(this._unSelectedRecords);
			if (_trendedPropertiesHandler!=null)
				_trendedPropertiesHandler(this._unSelectedRecords);
			
			// A new list is created so that the list already handed to the first two handlers is
			// not changed.
			idFilterLists = new ArrayList();
			selectedObjArray = _unBound.GetSelectedRecords();
			for (int i=0; i< selectedObjArray.Length; i++)
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty rProperty = selectedObjArray[i] as Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty;
				idFilterLists.Add(rProperty.ID);
			}
			this._selectedRecords = idFilterLists;
			if (_unSelectedPropertiesHandler!=null)
				_unSelectedPropertiesHandler(this._selectedRecords);
			if (_unTrendedPropertiesHandler!=null)
				_unTrendedPropertiesHandler(this._selectedRecords);
			
			this.Close();
		}

		private void gridResultProperties_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{
			// Looks up the select column's position on every call, so the header checkbox follows
			// the column if it moves.
			e.Style.TableCellIdentity.Table.TableDescriptor.ColumnToRowColIndex(Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT"),out row,out col);
			// Only the column header whose ColIndex equals col+1 becomes a checkbox; its value
			// comes from CheckBoxValue each time the cell is drawn.
			if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.TableCellIdentity.ColIndex == col+1)
			{
				e.Style.CellType = "CheckBox";
				e.Style.ReadOnly = false;
				e.Style.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
				
				e.Style.CellValue = CheckBoxValue;
				e.Style.CellValueType = typeof(bool);
				e.Style.Enabled = true;
			}
			// Handled is set for every cell, not only for the header checkbox.
			e.Handled = true;
		}

		private void gridResultProperties_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
		{
			// Sorting is turned off for the select column, so a click on its header checkbox is
			// not taken as a sort request.
			if (e.Column.Name == Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_SELECT") )
			{	
				e.AllowSort = false;
			}
		}

		/// <summary>
		/// Handles two cases. A save on the header checkbox sets every row to the new value. A save
		/// on a row checkbox keeps the header in step: clearing any row clears the header, and
		/// checking a row sets the header only when that row completes the set. bool.Parse throws
		/// if the text is not a boolean.
		/// </summary>
		private void gridResultProperties_SaveCellText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo info=(Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo)e.Style;
			if(info.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeaderCell && e.Style.CellType == "CheckBox")
			{
				this.CheckBoxValue = bool.Parse(e.Text);
				IEnumerator iEnumerator = this._bellatorResultProps.GetEnumerator();
				ArrayList _arrayOfCol = new ArrayList();
				while (iEnumerator.MoveNext())
				{
					// The as-cast yields null for items of other types, which the check below
					// filters out.
					Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty rProperty = iEnumerator.Current as Valnoria.LightRidge.BusinessObjects.BELLATORResultProperty;
					// Items that are not BELLATORResultProperty are skipped.
					if(rProperty != null)
						_arrayOfCol.Add(rProperty);
				}
				object [] arrayOfCol = new object [_arrayOfCol.Count];
				for (int i=0;i<_arrayOfCol.Count;i++)
				{
					arrayOfCol[i] = _arrayOfCol[i];
				}
				// Applies the header value to every collected record at once; Refresh then redraws
				// the header and all rows.
				this._unBound.SetSelectedRecords(arrayOfCol,this.CheckBoxValue);
				this.gridResultProperties.Refresh();
				e.Handled = true;
			}
			else
			{
				if (!bool.Parse(e.Text))
				{
					this.CheckBoxValue = false;
					this.gridResultProperties.Refresh();
				}
				else
				{
					object [] selectedRecord = this._unBound.GetSelectedRecords();
					int iSelCnt = selectedRecord.Length;
					// The +1 stands for the row being checked, which this comparison assumes
					// GetSelectedRecords does not yet include. Example: 10 properties with 9
					// already checked gives 10 == 9 + 1, so the header becomes checked.
					if (this._bellatorResultProps.Count == (iSelCnt + 1))
					{
					this.CheckBoxValue = true;
					this.gridResultProperties.Refresh();
					}
				}
			}
		}
		
		/// <summary>
		/// Hit-tests the release point. If the grid's active mouse controller is DragGroupHeader
		/// and the cell is a checkbox, the mouse-up is passed straight to that cell's renderer so
		/// the checkbox still toggles.
		/// </summary>
		private void TableControl_MouseUp(object sender, MouseEventArgs e)
		{
			GridTableControl table = sender as GridTableControl;
			int rowIndex, colIndex;
			table.PointToRowCol(new Point(e.X,e.Y),out rowIndex,out colIndex );
			GridTableCellStyleInfo info = table.Model[rowIndex,colIndex];
			IMouseController controller;
			table.MouseControllerDispatcher.HitTest(new Point(e.X, e.Y), e.Button, e.Clicks, out controller);
			if ( controller != null && controller.Name == "DragGroupHeader" &&
				info.CellType == "CheckBox")
			{
				table.GetCellRenderer ( rowIndex ,colIndex ).RaiseMouseUp ( rowIndex , colIndex , e );
			}
		}

		#endregion

		/// <summary>
		/// Scales every column by the same factor so the total width fits the grid minus 3 pixels
		/// and two scrollbar widths. Example: columns of 100 and 250 (total 350), a grid 470 wide
		/// and a 17-pixel scrollbar give a factor of 433/350 ≈ 1.237, so the widths become 124 and
		/// 309.
		/// </summary>
		private void gridResultProperties_SizeChanged(object sender, System.EventArgs e)
		{
			// This Method will resize the column according to Grid

            int tcw = 0;
            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor cd in this.gridResultProperties.TableDescriptor.Columns)
                tcw += cd.Width;

            // The new scrollbar is used only to read the default scrollbar width.
            VScrollBar vs = new VScrollBar();

            float w = (float)(this.gridResultProperties.Width - (3 + 2 * vs.Width)) / (float)tcw;

            foreach (Syncfusion.Windows.Forms.Grid.Grouping.GridColumnDescriptor cd in this.gridResultProperties.TableDescriptor.Columns)
            {
                // Adding 0.5 before the cast rounds to the nearest pixel; a width of 0 is raised
                // to 1 so the column does not disappear.
                cd.Width = (int)((float)cd.Width * w + 0.5);
                if (cd.Width == 0)
                    cd.Width = 1;
            }
		}
	}
}
