/*
 * Keeps search-criteria objects in a CustomCollection. The constructor records the element type,
 * the indexer and GetChanges cast what the base returns, and GetUnifiedViewByID scans the elements
 * for one ID.
 */
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORUnifiedViewSearchCrtiterias : CustomCollection
	{
		public BELLATORUnifiedViewSearchCrtiterias()
		{
			this.ItemType = typeof(BELLATORUnifiedViewSearchCrtiteria);
		}
		public new BELLATORUnifiedViewSearchCrtiteria this[int index]
		{
			get{return (BELLATORUnifiedViewSearchCrtiteria)base[index];}
			set{base[index] = value;}
		}
		public new BELLATORUnifiedViewSearchCrtiterias GetChanges()
		{
			return (BELLATORUnifiedViewSearchCrtiterias)base.GetChanges();
		}
		/// <summary>
		/// Scans in enumeration order and stops at the first element whose ID equals id by string
		/// equality. Returns null when nothing matches or the collection is empty.
		/// </summary>
		public BELLATORUnifiedViewSearchCrtiteria GetUnifiedViewByID(string id)
		{
			BELLATORUnifiedViewSearchCrtiteria ret = null;

			System.Collections.IEnumerator ienum = this.GetEnumerator();
			while (ienum.MoveNext())
			{
				// Elements are assumed to be BELLATORUnifiedViewSearchCrtiteria; any other type makes c
				// null and the ID read throws.
				BELLATORUnifiedViewSearchCrtiteria c = ienum.Current as BELLATORUnifiedViewSearchCrtiteria;
				if (c.ID == id)
				{
					ret = c;
					break;
				}

			}
			return ret;
		}

		
	}
}
