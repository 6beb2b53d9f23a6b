using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Shows the comment of the grid cell under the mouse (its CellTipText: the property, unit or
	/// value note the view controllers put there) as a tool tip. It never takes the mouse over, so
	/// clicks and drags stay with the grid.
	/// </summary>
	public class CommentMouseController : IMouseController
	{
		private GridControlBase _grid;
		private ToolTip _toolTip = new ToolTip();
		private string _shownComment = null;

		public CommentMouseController(GridControlBase grid)
		{
			_grid = grid;
		}

		public string Name
		{
			get { return "CommentMouseController"; }
		}

		public int HitTest(MouseEventArgs e, IMouseController controller)
		{
			int row, col;
			string comment = null;
			if (_grid.PointToRowCol(e.Location, out row, out col))
				comment = _grid[row, col].CellTipText;

			if (string.IsNullOrEmpty(comment))
			{
				_toolTip.Hide(_grid);
				_shownComment = null;
			}
			else if (comment != _shownComment)
			{
				_toolTip.Show(comment, _grid, e.X, e.Y + 16);
				_shownComment = comment;
			}
			return 0;
		}
	}
}
