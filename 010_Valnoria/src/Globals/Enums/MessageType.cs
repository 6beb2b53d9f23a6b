using Valnoria.LightRidge;

namespace Valnoria.Globals.Enums
{
	public enum MessageType
	{
		/// <summary>
		/// The numbered types have no meaning in this file; only the last two are named for an
		/// event.
		/// </summary>
		Type1,
		Type2,
		Type3,
		Type4,
		MSgUpdate,
		ScriptFailed,
	}

}
