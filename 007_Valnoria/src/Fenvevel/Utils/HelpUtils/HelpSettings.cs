namespace Fenvevel.Utils.HelpUtils
{
	/// <summary>
	/// Holds the help settings of all forms.
	/// </summary>
	public class HelpSettings
	{
		/// <summary>
		/// Top-level entries, one per form, matched on the form Name.
		/// </summary>
		public Control[] forms;

		public HelpSettings()
		{
		}
	}
}
