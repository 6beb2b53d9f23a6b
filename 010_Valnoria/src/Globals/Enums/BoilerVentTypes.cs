using System;

namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Summary description for BoilerVentTypes.
	/// </summary>
	[Serializable()]
	public enum BoilerVentTypes
	{
		/// <summary>
		/// Chooses how venting and boiler output are adjusted against each other.
		/// </summary>
		BoilerFixedAdjustVent,
		MinimizeVentReduceBoiler
	}
}
