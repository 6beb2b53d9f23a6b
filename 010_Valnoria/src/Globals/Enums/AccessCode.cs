using System;

namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Access codes for the access security for an object
	/// </summary>
	[FlagsAttribute()]
	public enum AccessCode
	{
		/// <summary>
		/// Flag values, so codes combine with bitwise OR, for example READ|UPDATE gives 6.
		/// </summary>
		CREATE=1,
		READ=2,
		UPDATE=4,
		DELETE=8,
		ACCESS=0x10,
		/// <summary>
		/// NONE is its own bit, 32, not zero, so it can be combined with other codes.
		/// </summary>
		NONE=32,

		// The other names the parts use for the same codes and their unions.
		Create = CREATE, ADD = CREATE, Update = UPDATE, Delete = DELETE, Access = ACCESS,
		NotAccessible = NONE, NO_ACCESS = NONE,
		CreateOrUpdateOrDelete = CREATE | UPDATE | DELETE, ADD_DELETE_UPDATE = CREATE | UPDATE | DELETE,
		FULL_ACCESS = ACCESS | CREATE | READ | UPDATE | DELETE,
	}
}
