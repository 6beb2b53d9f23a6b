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
		AGGREGATE=2
	}
}
