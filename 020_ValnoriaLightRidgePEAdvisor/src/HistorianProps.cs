namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// One property mapped to a historian tag, as DataHistorianPointProperties lists it: the
	/// property's name and the name of its plant item ("" where the caller does not give one).
	/// </summary>
	public class HistorianProps
	{
		private string _propertyName;
		private string _siteComponentName;

		public HistorianProps(string propertyName, string siteComponentName)
		{
			_propertyName = propertyName;
			_siteComponentName = siteComponentName;
		}

		public string PropertyName
		{
			get { return _propertyName; }
		}

		public string SiteComponentName
		{
			get { return _siteComponentName; }
		}
	}
}
