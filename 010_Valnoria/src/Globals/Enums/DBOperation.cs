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
		UNCHANGED
	}
}
