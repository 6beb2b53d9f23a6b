/*
 * Typed collection of dashboard templates: the indexer and GetChanges cast base results to the
 * template types, and no lookup dictionaries are kept.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardTemplates.
	/// </summary>
	public class BELLATORDashBoardTemplates : CustomCollection
	{
		
		public BELLATORDashBoardTemplates()
		{
			ItemType	= typeof(BELLATORDashBoardTemplate);			
		}

		public BELLATORDashBoardTemplate this[int index]
		{
			get{ return(BELLATORDashBoardTemplate)base[index]; }
			set{ base[index] = value; }
		}
		
		public BELLATORDashBoardTemplates GetChanges()
		{
			return (BELLATORDashBoardTemplates)base.GetChanges();
		}
	}
}
