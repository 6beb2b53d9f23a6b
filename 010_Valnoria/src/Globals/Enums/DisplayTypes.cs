namespace Valnoria.Globals.Enums
{
	public enum DisplayTypes
	{
		/// <summary>
		/// Picks the editor used for a column; TEXT is the default.
		/// </summary>
		TEXT,
		LIST,
		BOOL,
		DATETIME,
		TABLE,
		CUSTOM
	}

}
