/*
 * Cell model for a drop-down cell whose list is a grid. It holds that grid, creating it on first
 * use, and creates a DropDownGridCellRenderer that reads the grid from this model.
 */
namespace DropdownGrid
{
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using Syncfusion.Windows.Forms.Grid;

	public class DropDownGridCellModel : GridDropDownGridCellModel
	{
		private GridControlBase _embbeddedGrid;

		public GridControlBase EmbeddedGrid
		{
			get
			{
				// Created on first read, so the renderer always gets a grid even when none was
				// assigned. A set replaces it for later reads.
				if(_embbeddedGrid == null)
				    _embbeddedGrid = new GridControlBaseImp();
				return _embbeddedGrid;
			}
			set
			{
				_embbeddedGrid = value;
			}
		}

		protected DropDownGridCellModel(SerializationInfo info, StreamingContext context)
						: base(info, context)
		{
		}

		public DropDownGridCellModel(GridModel grid)
					: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
		    return new DropDownGridCellRenderer(control, this);
		}
	}
}
