/*
 * Chooses whether potential value is ignored or included; IgnorePotentialValue is 0, the default.
 */
using System;

namespace Valnoria.Globals.Enums
{
	[Serializable()]
	public enum LetDownLostValues
	{
		IgnorePotentialValue,
		IncludePotentialValue
	}
}
