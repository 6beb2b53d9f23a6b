using System;

namespace Valnoria.LightRidge.PEAdvisor.IOScreen
{
	/// <summary>
	/// Ids of the header texts the input/output grids show in their tips and context menus. Each is
	/// looked up with BELLATORHeaderText.GetHeaderString, under the same id the other views use.
	/// </summary>
	public class IOUIMessages
	{
		public const string SID_RECORDED = "SID_RECORDED";
		public const string SID_TRENDED = "SID_TRENDED";
		public const string SID_RECORDED_AND_TRENDED = "SID_RECORDED_AND_TRENDED";
		public const string SID_HISTTAG = "SID_HISTTAG";
		public const string SID_RECORDE_PROP_VALUE = "SID_RECORDE_PROP_VALUE";
		public const string SID_TREND_PROP_VALUE = "SID_TREND_PROP_VALUE";
		public const string SID_VIEW_TREND = "SID_VIEW_TREND";
		public const string SID_OVERRIDE_VAL_OFF = "SID_OVERRIDE_VAL_OFF";
		public const string SID_UNCERTAIN_INPUT = "SID_UNCERTAIN_INPUT";
		public const string SID_TRUSTED_INPUT = "SID_TRUSTED_INPUT";
		public const string SID_TEMP_TRUSTER_INPUT = "SID_TEMP_TRUSTER_INPUT";
		public const string SID_UNCERTAIN_OVERRIDE = "SID_UNCERTAIN_OVERRIDE";
		public const string SID_TRUSTED_OVERRIDE = "SID_TRUSTED_OVERRIDE";
		public const string SID_TEMP_TRUSTER_OVERRIDE = "SID_TEMP_TRUSTER_OVERRIDE";
	}
}
