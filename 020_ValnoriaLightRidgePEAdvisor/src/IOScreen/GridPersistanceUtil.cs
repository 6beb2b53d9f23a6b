using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Grid;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Saves and restores the layout of a view's grids (column widths, row heights, column and row
	/// moves and the height of each grid's panel) as the BELLATORGridControlSetting XML that is
	/// stored in a BELLATORUserSetting.
	/// </summary>
	public class GridPersistanceUtil
	{
		/// <summary>
		/// The moves made in the view, as three parallel lists: from, count and target. The view
		/// controllers add to them from their ColsMoved and RowsMoved handlers.
		/// </summary>
		public ArrayList[] _arrGridColMove = new ArrayList[] { new ArrayList(), new ArrayList(), new ArrayList() };
		public ArrayList[] _arrGridRowMove = new ArrayList[] { new ArrayList(), new ArrayList(), new ArrayList() };

		/// <summary>
		/// The view's panels, each holding one grid, in the order the view built them.
		/// </summary>
		private ArrayList _gridCollection = new ArrayList();
		private BELLATORGridControlSetting _gctlSetting = new BELLATORGridControlSetting();

		public ArrayList GridCollection
		{
			get { return _gridCollection; }
			set { _gridCollection = value; }
		}

		public BELLATORGridControlSetting GctlSetting
		{
			get { return _gctlSetting; }
			set { _gctlSetting = value; }
		}

		/// <summary>
		/// Reads the layout of every grid in GridCollection into GctlSetting.
		/// </summary>
		public void SaveGridSettings(bool isTranspose, bool isGroupByMode)
		{
			ArrayList grids = new ArrayList();
			foreach (Control panel in _gridCollection)
			{
				GridControlBase grid = FindGrid(panel);
				if (grid == null)
					continue;

				GridControlToSave gridToSave = new GridControlToSave();
				gridToSave.GridName = grid.Name;
				gridToSave.ParentPanelVarSize = panel.Height;

				gridToSave.GridControlColumns = new gcColumns[grid.ColCount + 1];
				for (int col = 0; col <= grid.ColCount; col++)
				{
					gridToSave.GridControlColumns[col] = new gcColumns();
					gridToSave.GridControlColumns[col].Width = grid.ColWidths[col];
				}
				gridToSave.GridControlRows = new gcRows[grid.RowCount + 1];
				for (int row = 0; row <= grid.RowCount; row++)
				{
					gridToSave.GridControlRows[row] = new gcRows();
					gridToSave.GridControlRows[row].Height = grid.RowHeights[row];
				}
				gridToSave.GridControlColMove = ToMoves(_arrGridColMove);
				gridToSave.GridControlRowMove = ToMoves(_arrGridRowMove);
				grids.Add(gridToSave);
			}

			_gctlSetting = new BELLATORGridControlSetting();
			_gctlSetting.IsTranspose = isTranspose;
			_gctlSetting.IsGroupByMode = isGroupByMode;
			_gctlSetting.gridInstance = (GridControlToSave[])grids.ToArray(typeof(GridControlToSave));
		}

		/// <summary>
		/// Applies GctlSetting to the grids in GridCollection, the n-th saved grid to the n-th grid.
		/// A layout saved for another arrangement of the view (transposed or grouped by mode) does not
		/// fit these grids and is not applied. Moves are replayed first, since the saved sizes were
		/// read after the moves.
		/// </summary>
		public void LoadGridSettings(bool isTranspose, bool isGroupByMode)
		{
			if (_gctlSetting == null || _gctlSetting.gridInstance == null)
				return;
			if (_gctlSetting.IsTranspose != isTranspose || _gctlSetting.IsGroupByMode != isGroupByMode)
				return;

			int index = 0;
			foreach (Control panel in _gridCollection)
			{
				GridControlBase grid = FindGrid(panel);
				if (grid == null)
					continue;
				if (index >= _gctlSetting.gridInstance.Length)
					break;
				GridControlToSave gridToSave = _gctlSetting.gridInstance[index++];

				if (gridToSave.GridControlColMove != null)
					foreach (gcColMove move in gridToSave.GridControlColMove)
						grid.Cols.MoveRange(move.From, move.Count, move.Target);
				if (gridToSave.GridControlRowMove != null)
					foreach (gcColMove move in gridToSave.GridControlRowMove)
						grid.Rows.MoveRange(move.From, move.Count, move.Target);

				if (gridToSave.GridControlColumns != null)
					for (int col = 0; col < gridToSave.GridControlColumns.Length && col <= grid.ColCount; col++)
						grid.ColWidths[col] = gridToSave.GridControlColumns[col].Width;
				if (gridToSave.GridControlRows != null)
					for (int row = 0; row < gridToSave.GridControlRows.Length && row <= grid.RowCount; row++)
						grid.RowHeights[row] = gridToSave.GridControlRows[row].Height;

				if (gridToSave.ParentPanelVarSize >= 0)
					panel.Height = gridToSave.ParentPanelVarSize;

				// The replayed moves are the view's moves from now on, so a later save keeps them.
				FromMoves(gridToSave.GridControlColMove, _arrGridColMove);
				FromMoves(gridToSave.GridControlRowMove, _arrGridRowMove);
			}
		}

		/// <summary>
		/// Loads the layout for a view controller of the given type: the transposed controllers save
		/// with isTranspose, the grouped-mode ones with isGroupByMode.
		/// </summary>
		public void LoadGridSettings(string viewType)
		{
			LoadGridSettings(viewType.IndexOf("Transposed") >= 0, viewType.IndexOf("GroupedMode") >= 0);
		}

		public byte[] GetUserSettingsXmlBytes()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(BELLATORGridControlSetting));
			using (MemoryStream stream = new MemoryStream())
			{
				serializer.Serialize(stream, _gctlSetting);
				return stream.ToArray();
			}
		}

		public void SetBytesToUserSettingsXml(byte[] userSettings)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(BELLATORGridControlSetting));
			using (MemoryStream stream = new MemoryStream(userSettings))
			{
				_gctlSetting = serializer.Deserialize(stream) as BELLATORGridControlSetting;
			}
		}

		private static GridControlBase FindGrid(Control parent)
		{
			if (parent is GridControlBase)
				return parent as GridControlBase;
			foreach (Control child in parent.Controls)
			{
				GridControlBase grid = FindGrid(child);
				if (grid != null)
					return grid;
			}
			return null;
		}

		private static gcColMove[] ToMoves(ArrayList[] log)
		{
			gcColMove[] moves = new gcColMove[log[0].Count];
			for (int i = 0; i < moves.Length; i++)
			{
				moves[i] = new gcColMove();
				moves[i].From = Convert.ToInt32(log[0][i]);
				moves[i].Count = Convert.ToInt32(log[1][i]);
				moves[i].Target = Convert.ToInt32(log[2][i]);
			}
			return moves;
		}

		private static void FromMoves(gcColMove[] moves, ArrayList[] log)
		{
			foreach (ArrayList list in log)
				list.Clear();
			if (moves == null)
				return;
			foreach (gcColMove move in moves)
			{
				log[0].Add(move.From);
				log[1].Add(move.Count);
				log[2].Add(move.Target);
			}
		}
	}
}
