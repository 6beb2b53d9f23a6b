/*
 * Holds a mutable row and column pair naming one grid cell; GridControlManager maps property value
 * IDs to these to say where a colour change lands.
 */
namespace Valnoria.LightRidge.PEAdvisor.CommonViews
{
	/// <summary>
	/// Summary description for GridCellAddress.
	/// </summary>
	public class GridCellAddress
	{
		public GridCellAddress(int row, int col)
		{
			_row = row;
			_col = col;
		}

		private int _row;
		private int _col;

		#region Properties
		
		public int Row 
		{
			
			get 
			{
				return _row;
			}
			set 
			{
				_row = value;
			}

		}

		public int Col
		{
			get
			{
				return _col;
			}
			set
			{
				_col = value;
			}
		}

		#endregion
	}
}
