namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// One site component property whose values are summed into the roll-up of its level:
	/// BELLATORApp.CalculateRollUpValues collects these per level, then adds the values of each
	/// property by mode into the level's roll-up value of the same roll-up type.
	/// </summary>
	public class RollUpValuesProperties
	{
		private string _levelID;
		private string _rollUpTypeID;
		private string _siteComponentPropertyID;

		public string LevelID
		{
			get { return _levelID; }
			set { _levelID = value; }
		}

		public string RollUpTypeID
		{
			get { return _rollUpTypeID; }
			set { _rollUpTypeID = value; }
		}

		public string SiteComponentPropertyID
		{
			get { return _siteComponentPropertyID; }
			set { _siteComponentPropertyID = value; }
		}
	}
}
