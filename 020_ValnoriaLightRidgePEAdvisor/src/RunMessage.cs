/*
 * Plain holder for one run's data: start and end times, automatic-run start and end times, an
 * automatic-run boundaries flag, and the message state, run type and run condition. Times are
 * stored as strings, with no parsing or checking.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Carries the timing and state of a run.
	/// </summary>
	public class RunMessage
	{
		#region Private Data Members
		private string _startTime;
		private string _endTime;
		private string _autoRunStartTime;
		private string _autoRunEndTime;
		private MessageStateEnum _msgState;
		private RunTypeEnum _runType;
		private RunConditionEnum _runCondition;
		/// <summary>
		/// Starts false, while the string fields start null and the enum fields start at their
		/// default value.
		/// </summary>
		private bool _autoRunBoundariesON = false;
		#endregion

		public RunMessage()
		{
		}

		#region Public properties

		public string StartTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}

		public string EndTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		public string AutoRunStartTime
		{
			get { return _autoRunStartTime; }
			set { _autoRunStartTime = value; }
		}

		public string AutoRunEndTime
		{
			get { return _autoRunEndTime; }
			set { _autoRunEndTime = value; }
		}

		public bool AutoRunBoundariesON
		{
			get { return _autoRunBoundariesON; }
			set { _autoRunBoundariesON = value; }
		}

		public MessageStateEnum MsgState
		{
			get { return _msgState; }
			set { _msgState = value; }
		}

		public RunTypeEnum RunType
		{
			get { return _runType; }
			set { _runType = value; }
		}

		public RunConditionEnum RunCondition
		{
			get { return _runCondition; }
			set { _runCondition = value; }
		}

		#endregion
	}
}
