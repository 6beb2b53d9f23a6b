/*
 * Mutable row and column pair that locates one grid cell; the constructor sets both values and
 * each property reads or overwrites one.
 */
namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
    public class GridCellAddress
    {
        int _row;
        int _col;
        public GridCellAddress(int row, int col)
        {
            _row = row;
            _col = col;
        }

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }
        public int Col
        {
            get { return _col; }
            set { _col = value; }
        }
    }
}
