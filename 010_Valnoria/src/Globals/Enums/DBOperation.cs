using System;
using System.Windows.Forms;

namespace Valnoria.Globals.Enums
{
	[Serializable()]
	public enum DBOperation
	{
		/// <summary>
		/// Marks the pending change for a row; UNCHANGED means nothing to write.
		/// </summary>
		INSERT,
		UPDATE,
		DELETE,
		UNCHANGED,

		// The other names the parts use for the same four states.
		ADD = INSERT, Add = INSERT, Added = INSERT, BeingAdded = INSERT, Create = INSERT,
		DATA_INSERT = INSERT, Insert = INSERT, NEW = INSERT, New = INSERT,
		fresh = INSERT,
		Update = UPDATE, Updated = UPDATE, update = UPDATE, updated = UPDATE, DIRTY = UPDATE,
		Modified = UPDATE, Modify = UPDATE, Change = UPDATE, Edit = UPDATE,
		DATA_UPDATE = UPDATE,
		Delete = DELETE, DELETED = DELETE, Deleted = DELETE, deleted = DELETE,
		BeingDeleted = DELETE, MarkForDelete = DELETE, Remove = DELETE,
		Unchanged = UNCHANGED, unchanged = UNCHANGED, None = UNCHANGED, none = UNCHANGED,
		Get = UNCHANGED, READ = UNCHANGED, Retrieve = UNCHANGED,
		// A refreshed collection's items are stored and up to date with the database.
		ddoInsert = UNCHANGED, DB_UPDATE = UNCHANGED
	}
}
