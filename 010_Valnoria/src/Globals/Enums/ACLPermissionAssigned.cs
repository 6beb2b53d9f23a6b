namespace Valnoria.Globals.Enums
{
	/// <summary>
	/// Order is not by rank; NOPERMISSIONS sits between read-only and full control.
	/// </summary>
	public enum ACLPermissionAssigned
	{
		READONLY,
		NOPERMISSIONS,
		FULLCONTROL,
		PARTIALCONTROL,

		// The other names the parts use for the same permissions.
		READ_ONLY = READONLY, ReadOnlyAccess = READONLY,
		NO_PERMISSION = NOPERMISSIONS, NotAccessible = NOPERMISSIONS,
		FULL_CONTROL = FULLCONTROL, FullAccess = FULLCONTROL,

		/// <summary>
		/// The choices of a historian tag's user permission, shown by their names: write, read, none.
		/// </summary>
		W,
		R,
		Deny
	}
}
