namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for PlantItemType.
	/// </summary>
	public enum PlantItemType
	{
		/// <summary>
		/// Numbered from 1, so the default zero value is not a valid member.
		/// </summary>
		SIMPLE=1,
		AGGREGATE=2,

		// The other names the parts use: a site item (production unit) or an aggregation.
		SiteItem = SIMPLE, ProdUnit = SIMPLE,
		Aggregate = AGGREGATE, Aggregation = AGGREGATE
	}
}
