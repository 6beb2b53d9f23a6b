/*
 * Two-way option of SteamBalance or HeadersOnly; SteamBalance is 0, the default.
 */
using System;
using System.Xml.Serialization;

namespace Valnoria.Globals.Enums
{
	[Serializable()]
	public enum OptionBalanceControl
	{
		SteamBalance,
		HeadersOnly
	}
}
