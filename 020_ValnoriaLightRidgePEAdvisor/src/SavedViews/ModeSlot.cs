namespace Valnoria.LightRidge.PEAdvisor.SavedViews
{
	/// <summary>
	/// One mode slot of the time window (reference or compare mode): the case it shows, where the
	/// data comes from, and the case's time range.
	/// </summary>
	public class ModeSlot
	{
		private string _caseID = "";
		private string _caseName = "";
		private SourceEnum _source = SourceEnum.LOCAL;
		private string _startTime;
		private string _endTime;

		public ModeSlot()
		{
		}

		public string CaseID
		{
			get {return _caseID;}
			set {_caseID = value;}
		}

		public string CaseName
		{
			get {return _caseName;}
			set {_caseName = value;}
		}

		public SourceEnum Source
		{
			get {return _source;}
			set {_source = value;}
		}

		public string StartTime
		{
			get {return _startTime;}
			set {_startTime = value;}
		}

		public string EndTime
		{
			get {return _endTime;}
			set {_endTime = value;}
		}
	}
}
