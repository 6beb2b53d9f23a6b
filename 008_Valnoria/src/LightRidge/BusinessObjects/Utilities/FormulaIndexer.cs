/*
 * Maps a source collection's full type name to a formula index: the five listed names give 1 to 5,
 * and any other string gives 0.
 */
using System.Windows.Forms;
using Valnoria.ColorSchemes;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
	/// <summary>
	/// Provides methods to return index of the given formula.
	/// </summary>
	public class FormulaIndexer
	{
		#region Constructor
		public FormulaIndexer() {}
		#endregion

		#region Public Methods
		public static int GetFormulaIndex(string sSourceCollectionName)
		{
			int iIndex = 0;

			// Matching is exact and case-sensitive on the full namespace-qualified name, so a
			// short name such as "LRRUCF" or a null string falls through to 0.
			switch (sSourceCollectionName)
			{
				case "Valnoria.LightRidge.BusinessObjects.LRRUCF":
					iIndex = 1;
					break;
				case "Valnoria.LightRidge.BusinessObjects.BELLATORHistData":
					iIndex = 2;
					break;
				case "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue":
					iIndex = 3;
					break;
				case "Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue":
					iIndex = 4;
					break;
				case "Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue":
					iIndex = 5;
					break;
			}
			return iIndex;
		}
		#endregion
	}
}
