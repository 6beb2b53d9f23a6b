namespace Valnoria.Globals.Enums
{
	public enum DisplayEditTypes
	{
		/// <summary>
		/// READONLY is the default value for any unset field of this type.
		/// </summary>
		READONLY,
		ALLOWEDIT
	}

}
