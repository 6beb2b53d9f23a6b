/*
 * Data quality grades; BAD is 0, so an unset field reads as BAD.
 */
namespace Valnoria.Globals.Enums
{
	public enum DQStatus 
	{
		BAD,
		AVERAGE,
		GOOD,
		NONE
	}
}
