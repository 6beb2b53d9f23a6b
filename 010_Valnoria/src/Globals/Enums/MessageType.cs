using Valnoria.LightRidge;

namespace Valnoria.Globals.Enums
{
	public enum MessageType
	{
		/// <summary>
		/// The numbered types have no meaning in this file; only MSgUpdate and ScriptFailed are named for an
		/// event.
		/// </summary>
		Type1,
		Type2,
		Type3,
		Type4,
		MSgUpdate,
		ScriptFailed,
		/// <summary>
		/// The kinds of alert shown in the message panel.
		/// </summary>
		Error,
		Warning,
		Info,
		Violation,
		Information = Info,
		INFORMATION = Info,
	}

}
