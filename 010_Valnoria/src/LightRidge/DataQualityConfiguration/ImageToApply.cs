namespace Valnoria.LightRidge.DataQualityConfiguration
{
	public enum ImageToApply
	{
		/// <summary>
		/// Mixes good/bad states with level grades; NONE sits between them.
		/// </summary>
		GOOD,
		BAD,
		NONE,
		VERYHIGH,
		HIGH,
		AVG,
		LOW
	}
}
