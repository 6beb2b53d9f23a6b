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
		LOW,

		//Names the data-quality analysis uses: the legend states, then the summary of a plant
		//item's tags by its most important bad tag (very high .. low), and the legend's overall
		//state that the status bar shows as good or bad
		DQNotAvailable,
		SomeDQNotAvailable,
		OnScan,
		NoTagsAvailable,
		eGOOD = GOOD,
		eNONE = NONE,
		eNOP = VERYHIGH,
		eHIGH = HIGH,
		eNORM = AVG,
		eLOW = LOW,
		NoFaults = GOOD,
		SomeTagsNotAvailable = BAD
	}
}
