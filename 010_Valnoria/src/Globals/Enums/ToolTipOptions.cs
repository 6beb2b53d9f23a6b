using System;

namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for ToolTipOptions.
	/// </summary>
	[Serializable()]
	public enum ToolTipOptions
	{
		/// <summary>
		/// Values are not in order; OFF is 2 and SUMMARY is 4, and zero is not a member.
		/// </summary>
		DETAIL=1,
		SUMMARY=4,
		OFF=2,

		// The other names the parts use for the same modes.
		detail = DETAIL, summary = SUMMARY, none = OFF, OperationalIndicatorTool = SUMMARY,
	}
}
