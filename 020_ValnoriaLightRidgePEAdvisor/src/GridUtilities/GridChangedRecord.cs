/*
 * Holds a changed-record list, which the constructor creates empty, along with a screen name, a
 * stored data type string and a public user-change flag. It has no logic of its own.
 */
using System.Collections;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Summary description for ChangedRecord.
	/// </summary>
	public class GridChangedRecord
	{
		private string _screenName;
		public bool valueChangedByUser = false;
		private string _dataTypeStored;

		public ArrayList ChangedRecordList;
		
		public GridChangedRecord()
		{
			ChangedRecordList = new ArrayList();
		}
		public string DataTypeStored
		{
			get
			{
				return _dataTypeStored;
			}
			set
			{
				_dataTypeStored = value;
			}
		}

		public string ScreenName
		{
			get
			{
				return _screenName;
			}
			set
			{
				_screenName = value;
			}
		}



	}
}
