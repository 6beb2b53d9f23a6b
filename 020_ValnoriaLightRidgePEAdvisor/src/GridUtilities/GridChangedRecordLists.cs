using System.Collections;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// The one list, shared by all screens, of the GridChangedRecord entries that hold each
	/// screen's edited records until the screen is saved or its changes are dropped.
	/// </summary>
	public class GridChangedRecordLists : IEnumerable
	{
		private static GridChangedRecordLists _instance = null;
		private ArrayList _changedRecords = new ArrayList();

		private GridChangedRecordLists()
		{
		}

		public static GridChangedRecordLists GetInstance()
		{
			if (_instance == null)
				_instance = new GridChangedRecordLists();
			return _instance;
		}

		public int Count
		{
			get { return _changedRecords.Count; }
		}

		public void Add(GridChangedRecord changedRecord)
		{
			_changedRecords.Add(changedRecord);
		}

		/// <summary>
		/// Drops the entries of the named screen.
		/// </summary>
		public void Remove(string screenName)
		{
			for (int i = _changedRecords.Count - 1; i >= 0; i--)
			{
				if (((GridChangedRecord)_changedRecords[i]).ScreenName == screenName)
					_changedRecords.RemoveAt(i);
			}
		}

		/// <summary>
		/// Walks a copy, as the close check removes a screen's entries (Remove) while it walks.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new ArrayList(_changedRecords).GetEnumerator();
		}
	}
}
