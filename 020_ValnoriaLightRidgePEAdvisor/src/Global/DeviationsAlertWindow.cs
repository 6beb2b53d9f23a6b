/*
 * Shows, in a grid, the plant item properties that have a limit-checked value in at least one
 * project mode, with one value column per mode coloured by its deviation state. On load it builds
 * the columns and fills rows from the model, then keeps them current through the validator
 * singleton's deviation events, which AddAlert and DelAlert handle on the UI thread. The list
 * _arrIPropIDs mirrors the grid rows, so entry i belongs to row i+1, and _itemCount tracks the row
 * count. Sorting reorders the rows and rebuilds that list from the hidden ID column. Closing by
 * the user only hides the form, so rows and subscriptions persist.
 */
#region Using Namespaces

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.Utils;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;
using PropertyChanged = Valnoria.LightRidge.BusinessObjects.PropertyChanged;
#endregion

namespace Valnoria.LightRidge.PEAdvisor.Global
{
	/// <summary>
	/// Lists the plant item properties whose values deviate from their limits.
	/// </summary>
	public class DeviationsAlertWindow : System.Windows.Forms.Form
	{		
		private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;

		/// <summary>
		/// Lets a cross-thread event call AddAlert or DelAlert through Control.Invoke.
		/// </summary>
		private delegate void AddAlertDel(BELLATORSiteComponentProperty scp);
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here; the handlers added to the validator
			// singleton in Load are not removed.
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
			this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(704, 343);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			// 
			// DeviationsAlertWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(704, 343);
			this.Controls.Add(this.gridControl1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviationsAlertWindow";
			this.ShowInTaskbar = false;
			this.Text = "DeviationsAlertWindow";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviationsAlertWindow_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;		

		/// <summary>
		/// Property IDs in grid row order: index i holds the ID shown in row i+1, column 4, and
		/// AddAlert and DelAlert search it to find a property's row.
		/// </summary>
		private ArrayList _arrIPropIDs = new ArrayList();

		/// <summary>
		/// Number of data rows; AddAlert uses it as the index of the row it appends.
		/// </summary>
		private int _itemCount = 0;

		public DeviationsAlertWindow()
		{
			InitializeComponent();

			this.Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_DEVIATION_ALERT_WINDOW");
			this.Load +=new EventHandler(DeviationsAlertWindow_Load);
			this.Size = new System.Drawing.Size(910, 377);
		}

		private void DeviationsAlertWindow_Load(object sender, EventArgs e)
		{
			// Columns 1 to 4 are fixed and one column follows per mode, so with 3 modes ColCount
			// is 7 and modes fill columns 5, 6 and 7.
			gridControl1.ColCount = 4 + BELLATORModel.ProjectModes.Count;
			gridControl1.RowCount = 0;
			gridControl1[0,0].Text = "";
			gridControl1[0,1].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANTITEM");
			gridControl1.Cols.Size[1] = 250;
			gridControl1[0,2].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PROPERTY");
			gridControl1.Cols.Size[2] = 250;
			gridControl1[0,3].Text = HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_UOM");
			// Column 4 holds the property ID with zero width, hidden but readable by SortCol and
			// the row lookups.
			gridControl1.Cols.Size[4] = 0;

			int i = 5;
			
			foreach(BELLATORMode m in BELLATORModel.ProjectModes)
			{
				gridControl1[0,i].Text = m.ModeName;
				i++;
			}

			// Subscribed only once the grid has its columns, so events never reach an unbuilt
			// grid.
			PropertyValueValidator.GetInstance().DeviationCodeChanged+=new PropertyChanged(DeviationsAlertWindow_DeviationCodeChanged);
			PropertyValueValidator.GetInstance().DeviationCodeUnChanged+=new PropertyChanged(DeviationsAlertWindow_DeviationCodeUnChanged);

			this.gridControl1.CellClick+=new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridControl1_CellClick);

			// Initial fill: a property gets a row if any mode has a non-null value whose deviation
			// code is not NoLimitCheck.
			foreach(BELLATORSiteComponentProperty scp in BELLATORModel.SiteComponentPropertiesObj)
			{
				bool hasLimitCheck = false;

				foreach (BELLATORMode mode in BELLATORModel.ProjectModes) 
				{
					BELLATORSiteComponentPropertyValue scpv = scp.GetPropertyValueForMode(mode.ModeId) as BELLATORSiteComponentPropertyValue;

					if(scpv!=null && scpv.PropertyValue!=null)
					{
						if(scpv.DeviationCode != PropertyDeviation.NoLimitCheck)
						{
							hasLimitCheck = true;
							break;
						}
					}
				}

				if(hasLimitCheck)
				{
					this.AddAlert(scp);
				}
			}
		}

		private void gridControl1_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			if(e.MouseEventArgs.Button == MouseButtons.Left)
			{
				// Only a left click on the header row sorts.
				if(e.RowIndex == 0)
				{
					Syncfusion.Windows.Forms.Grid.GridControl popcontrl = sender as Syncfusion.Windows.Forms.Grid.GridControl;
					popcontrl.ResetVolatileData();
					
					// BeginUpdate and EndUpdate around the sort avoid repainting while rows move.
					popcontrl.BeginUpdate();
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					Cursor.Show();
					SortCol(e.ColIndex
						, popcontrl);
					popcontrl.EndUpdate();
					Cursor.Hide();
				}
			}
		}

		private void DeviationsAlertWindow_DeviationCodeUnChanged(object sender, string propertyName)
		{
			// The validator may raise this on a worker thread, so the call is marshalled to the UI
			// thread; if the window handle does not exist yet the event is dropped, and any
			// exception from Invoke is swallowed.
			if(this.InvokeRequired)
			{
				if(this.IsHandleCreated)
				{
					AddAlertDel del = new AddAlertDel(DelAlert);

					try
					{
						// Passes the sender as the property. The delegate expects an
						// BELLATORSiteComponentProperty.
						this.Invoke(del, new object[]{sender});
					}
					catch
					{}
				}
			}
			else
				DelAlert(sender as BELLATORSiteComponentProperty);
		}

		private void DeviationsAlertWindow_DeviationCodeChanged(object sender, string propertyName)
		{
			if(this.InvokeRequired)
			{
				if(this.IsHandleCreated)
				{
					AddAlertDel del = new AddAlertDel(AddAlert);

					try
					{
						this.Invoke(del, new object[]{sender});
					}
					catch
					{}
				}
			}
			else
				AddAlert(sender as BELLATORSiteComponentProperty);
		}

		/// <summary>
		/// A user close is cancelled and the form hidden, so it can be shown again with its rows
		/// intact; other close reasons dispose it normally.
		/// </summary>
		private void DeviationsAlertWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		/// <summary>
		/// The header cell's Tag remembers the last direction: the first click sorts ascending and
		/// each later click on the same column flips it.
		/// </summary>
		public void SortCol(int col, Syncfusion.Windows.Forms.Grid.GridControl gridControl)
		{
			ListSortDirection sortDir = ListSortDirection.Ascending;
			if(gridControl[0,col].HasTag)
			{
				if((ListSortDirection)gridControl[0,col].Tag == ListSortDirection.Ascending)
					sortDir = ListSortDirection.Descending;
			}
			gridControl[0,col].Tag = sortDir;

			gridControl.Data.SortByColumn(col, sortDir);
			
			gridControl.Refresh();
			// Sorting moves rows, so the ID list is rebuilt from column 4 to keep index i matching
			// row i+1.
			_arrIPropIDs.Clear();

			for(int i =1 ; i <= gridControl.RowCount ;i++)
			{
				_arrIPropIDs.Add(gridControl[i,4].Text);
			}

		}

		public void Clear()
		{
			_arrIPropIDs.Clear();
			_itemCount = 0;
			gridControl1.RowCount = 0;
		}

		//The row is removed only when no mode of the property is in deviation any more
		//(deviation code 512). Otherwise the row is kept and its values are recalculated.
		public void DelAlert(BELLATORSiteComponentProperty scp)
		{
			// A property with no row is ignored.
			if(this._arrIPropIDs.Contains(scp.ID))
			{
				int j = -1;
				for( int i = 0 ; i < _arrIPropIDs.Count; i++)
				{
					if(_arrIPropIDs[i].Equals(scp.ID))
					{
						bool noLimitCheck = true;
					    foreach (BELLATORMode mode in BELLATORModel.ProjectModes) 
					    {
						   
						    BELLATORSiteComponentPropertyValue scpv = scp.GetPropertyValueForMode(mode.ModeId) as BELLATORSiteComponentPropertyValue;

						    if(scpv!=null)
						    {
							    // Unlike Load, a value counts here even when its PropertyValue is
							    // null.
							    if(scpv.DeviationCode != PropertyDeviation.NoLimitCheck)
							    {
								    noLimitCheck = false;
								    break;
							    }
						    }
					    }
					    if(noLimitCheck)
					    {
						    // RemoveRange takes a first and last row index, and both are i+1, so
						    // only this property's row is removed.
						    this.gridControl1.Rows.RemoveRange(i+1, i+1 );

						    j = i;
					    }
					    else
							AddAlert(scp);
					     
					    break;
					}
				}

				if(j != -1)
				{
					// The ID is removed after the loop, not inside it, so the list does not shrink
					// while being indexed.
					this._arrIPropIDs.RemoveAt(j);
					_itemCount--;
				}
			}
		}

		public void AddAlert(BELLATORSiteComponentProperty scp)
		{
			// An unseen ID appends a new row; a known ID takes the else branch, which rewrites the
			// UOM and mode cells of its existing row.
			if(!this._arrIPropIDs.Contains(scp.ID))
			{
				string str = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(scp.ComponentID).Name;
				string propname = scp.Name;

				_itemCount ++;

                gridControl1.RowCount = _itemCount;

				gridControl1[_itemCount,0].Text = "";
				gridControl1[_itemCount,1].Text = str;
				gridControl1[_itemCount,1].ReadOnly = true;
				gridControl1[_itemCount,2].Text = propname;
				gridControl1[_itemCount,2].ReadOnly = true;
				gridControl1[_itemCount,4].Text = scp.ID;

				string stdUOMID = scp.UOM;
				string localeUOM = null;
				string UOMTypeID = null;
				string currentpropertytargetcontext = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
				// If the locale UOM lookup throws, the standard UOM is used; an empty or null
				// standard UOM leaves localeUOM null and the UOM cell blank.
				try
				{
					if(stdUOMID != "" && stdUOMID != null)
					{
						UOMTypeID = scp.UOMTypeID;
						localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(currentpropertytargetcontext, UOMTypeID);
					}
				}
					
				catch
				{
					localeUOM = stdUOMID;
				}
				if(localeUOM != null && localeUOM != "")
				{
					LRRUOM lrruom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(localeUOM);
					gridControl1[_itemCount,3].Text = lrruom.Name;
				}
				gridControl1[_itemCount,3].ReadOnly = true;

				int count = 5;

				// count walks the mode columns from 5 in the same order as the headers built in
				// Load, so each value lands under its mode.
				foreach (BELLATORMode mode in BELLATORModel.ProjectModes) 
				{
					
					BELLATORSiteComponentPropertyValue scpv = scp.GetPropertyValueForMode(mode.ModeId) as BELLATORSiteComponentPropertyValue;

					if(scpv!=null)
					{
						// The cell is made writable before its text is set, then locked again.
						gridControl1[_itemCount,count].ReadOnly = false;
						IPropertyValue iProp = scpv as IPropertyValue;
						string str1 = "";
						// If GetPropertyValue succeeds but the UOM conversion throws, str1 keeps
						// the unconverted value; if GetPropertyValue itself throws, the cell is
						// empty.
						try
						{
							str1 = iProp.GetPropertyValue();
							str1 = iProp.GetPropertyValueForUOM(stdUOMID,localeUOM, str1);
						}
						catch
						{
						}
						
						gridControl1[_itemCount,count].Text = str1;
						SetColor(scpv, this.gridControl1.Model[_itemCount, count]);
						gridControl1[_itemCount,count].ReadOnly = true;
					}

					count ++;
				}

				_arrIPropIDs.Add(scp.ID);
			}
			else
			{
				for( int i = 0 ; i < _arrIPropIDs.Count; i++)
				{
					if(_arrIPropIDs[i].Equals(scp.ID))
					{
						int count = 5;
						string currentpropertytargetcontext = BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID;
						// The row's cells are read-only, so IgnoreReadOnly is turned on for the
						// rewrite and off again after it.
						gridControl1.Model.IgnoreReadOnly = true;

						string stdUOMID = scp.UOM;
						string localeUOM = null;
						string UOMTypeID = null;
						try
						{
							if(stdUOMID != "" && stdUOMID != null)
							{
								UOMTypeID = scp.UOMTypeID;
								localeUOM = BELLATORModel.ChildModel.MeasSysDef.GetLocaleUOM(currentpropertytargetcontext, UOMTypeID);
							}
						}
					
						catch
						{
							localeUOM = stdUOMID;
						}
						if(localeUOM != null && localeUOM != "")
						{
							LRRUOM lrruom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(localeUOM);
							gridControl1[i+1,3].Text = lrruom.Name;
						}

						foreach (BELLATORMode mode in BELLATORModel.ProjectModes) 
						{
							BELLATORSiteComponentPropertyValue scpv = scp.GetPropertyValueForMode(mode.ModeId) as BELLATORSiteComponentPropertyValue;

							if(scpv!=null)
							{
								IPropertyValue iProp = scpv as IPropertyValue;
								string str1 = "";
								if(iProp != null)
								{	
									try
									{
										str1 = iProp.GetPropertyValue();
										str1 = iProp.GetPropertyValueForUOM(stdUOMID,localeUOM, str1);
									}
									catch
									{
									}
									
									gridControl1[i+1,count].Text = str1;
									SetColor(scpv, this.gridControl1.Model[i+1, count]);
								}
							}

							count ++;
						}

						gridControl1.Model.IgnoreReadOnly = false;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Copies the value's display state onto a cell: back and text colours, underline, and a
		/// thick solid top and left border in its border colour when the thickness is 2, otherwise
		/// no borders; any exception leaves the cell as it was at that point.
		/// </summary>
		private void SetColor(IPropertyValue iPropValue, GridStyleInfo gsInfo)
		{
			try
			{
				if(iPropValue != null)
				{
				
					gsInfo.BackColor = iPropValue.GetBackColor();
					gsInfo.TextColor = iPropValue.GetForeColor();
					Color c = iPropValue.GetBorderColor();
					int thickness = iPropValue.GetBorderThickness();
					if(thickness == 2)
					{
						GridBorder gb= new GridBorder(GridBorderStyle.Solid,c,GridBorderWeight.Thick);
						gsInfo.Borders.Top = gb;
						gsInfo.Borders.Left = gb;
					}
					else
					{
						gsInfo.Borders.ResetAll();
					}

					gsInfo.Font.Underline = iPropValue.GetUnderLine();
				}
			}
			catch
			{
			}
		}
	}
}
