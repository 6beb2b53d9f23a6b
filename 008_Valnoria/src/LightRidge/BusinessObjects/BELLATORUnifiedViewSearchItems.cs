using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Typed collection of BELLATORUnifiedViewSearchItem; ItemType tells the base collection which
	/// object to build for each row.
	/// </summary>
	public class BELLATORUnifiedViewSearchItems : CustomCollection
	{
		public BELLATORUnifiedViewSearchItems()
		{
			ItemType = typeof(BELLATORUnifiedViewSearchItem);
		}
		public new BELLATORUnifiedViewSearchItem this[int index]
		{
			get { return (BELLATORUnifiedViewSearchItem)base[index]; }
			set { base[index] = value; }
		}
		public new BELLATORUnifiedViewSearchItems GetChanges()
		{
			return (BELLATORUnifiedViewSearchItems)base.GetChanges();
		}


	}
}
