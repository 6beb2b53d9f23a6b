/*
 * Two-valued choice of access-control entity, UI or DB; UI is 0.
 */
namespace Valnoria.Globals.Enums
{
	public enum ACLEntityType
	{
		UI,
		DB
	}
}
