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
		PARTIALCONTROL
	}
}
