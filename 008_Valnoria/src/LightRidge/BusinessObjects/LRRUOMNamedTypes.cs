/*
 * Collection of LRRUOMNamedType objects. The constructor sets ItemType, and the indexer and
 * GetChanges hide the base versions to return typed values.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class LRRUOMNamedTypes : CustomCollection
	{
		public LRRUOMNamedTypes()
		{
			this.ItemType = typeof(LRRUOMNamedType);
		}
		public new LRRUOMNamedType this[int index]
		{
			get { return (LRRUOMNamedType)base[index]; }
			set { base[index] = value; }
		}
		public new LRRUOMNamedTypes GetChanges()
		{
			return (LRRUOMNamedTypes)base.GetChanges();
		}

	}
}
