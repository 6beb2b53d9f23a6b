/*
 * Carries the details of a run start as six independent get/set properties, each over its own
 * private field. The parameterless constructor assigns nothing, so strings stay null and integers
 * zero until a caller sets them.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor
{
	//Event Arguments class for RunStarted event
	public class RunStartedEventArgs : EventArgs 
	{
		#region Data Members
		private string _startTime;
		private string _endTime;
		private int		 _totalPoints;
		private string _databaseType;
		private int          _dataWindowSize;
		private string _dataWindowUnits;
		
		#endregion

		#region Constructor
		public RunStartedEventArgs() 
		{		
		}
		#endregion 

		/// <summary>
		/// Start and end times are held as text, so nothing here parses them or checks that start
		/// comes before end.
		/// </summary>
		public string StartTime
		{
			get{return _startTime ;}
			set{_startTime = value;}
		}

		public string EndTime
		{
			get{return _endTime;}
			set{_endTime = value;}
		}

		public int TotalPoints
		{
			get{return _totalPoints;}
			set{_totalPoints = value;}
		}

		public string DatabaseType
		{
			get{return _databaseType;}
			set{_databaseType = value;}
		}

		public int DataWindowSize
		{
			get{return _dataWindowSize;}
			set{_dataWindowSize = value ;}
		}

		public string DataWindowUnits
		{
			get{return _dataWindowUnits;}
			set{_dataWindowUnits = value ;}
		}

	}
}
