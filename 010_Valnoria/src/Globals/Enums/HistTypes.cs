namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for HistTypes.
	/// </summary>
	public enum HistTypes
	{
		/// <summary>
		/// LIVE is the default value for a new connection's historian type.
		/// </summary>
		LIVE,
		OFFLINE,
		TUNING
	}
}
