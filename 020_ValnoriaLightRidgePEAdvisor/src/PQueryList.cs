using System;
using System.Collections;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// The IDs of the search criterias, saved views, composite views and excel views that are
	/// selected in the main window's screen list. PEMainWindow fills it (GetPQueryList) and
	/// restores the selection from it (SetPQueryList); the application settings store it with
	/// the XmlSerializer, so the list is a public field.
	/// </summary>
	[Serializable]
	public class PQueryList
	{
		public ArrayList arrPQueries;
	}
}
