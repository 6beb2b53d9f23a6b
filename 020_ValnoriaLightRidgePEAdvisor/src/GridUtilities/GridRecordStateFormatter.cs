using System;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;
using System.Drawing;
using Valnoria.Utils.MessageLogger;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	#region Class GridRecordStateFormatter
	/// <summary>
	/// Code to handle colouring of inserts/updates made in an existing collection in a Gridcontrol.
	/// </summary>
	public class GridRecordStateFormatter
	
	{
		#region member variables
		private GridDataBoundGrid _grid = null;
		private GridGroupingControl _gridGrouping = null;
		private Color _insertColor = Color.Blue;
		private Color _updateColor = Color.Orange;
		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		public GridRecordStateFormatter()
		{				}

		/// <summary>
		/// Wire grid to this object. The current grid instance values in the Grid will be colored according to the state of the record's in the collection
		/// </summary>
		public void WireGrid(GridDataBoundGrid grid)
		{
			// Wiring the same grid a second time is a no-op, so its QueryCellInfo handler is never
			// attached twice.
			if (_grid != grid)
			{
				// UnwireGrid clears both the plain grid and the grouping grid. Wiring a new grid
				// of one kind therefore also detaches any grid of the other kind.
				if (_grid != null)
					//Unwire if we're already wired to another grid
					UnwireGrid();
                
				_grid = grid;
				// Smooth resizing is turned off for the plain grid only. The grouping overload
				// leaves that setting alone.
				_grid.SmoothControlResize = false;
				_grid.Model.QueryCellInfo += new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
			}
		}

		/// <summary>
		/// Wire grid to this object. The current grid instance values in the Grid will be colored according to the state of the record's in the collection
		/// </summary>
		public void WireGrid(GridGroupingControl grid)
		{
			if (_gridGrouping != grid)
			{
				if (_gridGrouping != null)
					//Unwire if we're already wired to another grid
					UnwireGrid();
                
				_gridGrouping = grid;
				_gridGrouping.TableControl.Model.QueryCellInfo += new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
			}
		}
		/// <summary>
		/// Unwires a grid from this formatter instance.
		/// </summary>
		public void UnwireGrid()
		{
			// Failures while detaching are logged as critical and then swallowed. If the detach
			// throws first, both fields stay set.
			try
			{
				if (_grid != null)
					_grid.Model.QueryCellInfo -=new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
				if (_gridGrouping != null)
					_gridGrouping.TableControl.Model.QueryCellInfo -=new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
				_gridGrouping = null;
				_grid = null;
			}
			catch(Exception e)
			{
				Logger.LogMessage(typeof(GridRecordStateFormatter), "UnwireGrid :" + e.Message, Logger.Level.CRITICAL);
			}
		}
	

		#region public properties

		/// <summary>
		/// Gets or sets the color used to indicate an insert.
		/// </summary>
		public Color InsertColor
		{
			get
			{
				return _insertColor;
			}
			set
			{
				_insertColor = value;
			}
		}
		/// <summary>
		/// Gets or sets the color used to indicate an update.
		/// </summary>
		public Color UpdateColor
		{
			get
			{
				return _updateColor;
			}
			set
			{
				_updateColor = value;
			}
		}
		#endregion // public properties

		#region private methods
		private void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
		{
            try
            {
                // For a plain grid, every row's colour comes from the row's object in the bound
                // CustomCollection. If the grid is not bound to one, or the row has no object behind
                // it, the lookup throws and is only logged, so the cell keeps its default colour.
                // For a grouping grid, the colour comes from the displayed record's object.
                BaseObject obj;
                if (_gridGrouping != null)
                {
                    Record rec = _gridGrouping.Table.DisplayElements[e.RowIndex].GetRecord();
                    if (rec == null)
                        return;
                    obj = rec.GetData() as BaseObject;
                }
                else
                {
                    int listRow = _grid.Binder.RowIndexToListManagerPosition(e.RowIndex);
                    CustomCollection c = _grid.Binder.DataSource as CustomCollection;
                    obj = c[listRow] as BaseObject;
                }
                // An update is checked before an insert, and each branch returns at once. A row
                // gets at most one colour, and rows in any other state are left untouched.
                if (obj.ObjectState == Enums.DBOperation.Update)
                {
                    e.Style.TextColor = Color.Orange;
                    return;
                }
                if (obj.ObjectState == Enums.DBOperation.Insert)
                {
                    e.Style.TextColor = Color.Blue;
                    return;
                }

            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(GridRecordStateFormatter), "Model_QueryCellInfo :" + ex.Message, Logger.Level.CRITICAL);
            }
		}
        
		#endregion // eof private methods
	}
	#endregion // GridRecordStateFormatter
}
