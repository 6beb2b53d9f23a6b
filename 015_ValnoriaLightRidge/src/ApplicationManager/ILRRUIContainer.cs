namespace Valnoria.LightRidge.ApplicationManager
{
	/// <summary>
	/// What MainWindow's toolbar and menus ask of the screen shown in its container: reload it,
	/// open the properties of the selected row, delete the selected row. Each command has a
	/// Supports method the screen answers.
	/// </summary>
	public interface ILRRUIContainer
	{
		void Refresh();
		void Properties();
		void Delete();
		bool SupportsRefresh();
		bool SupportsProperties();
		bool SupportsDelete();
	}
}
