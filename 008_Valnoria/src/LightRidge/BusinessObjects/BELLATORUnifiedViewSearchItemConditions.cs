/*
 * Holds search item conditions and offers two linear lookups over the base enumerator. One gathers
 * every condition that belongs to an item into a new collection, and the other returns a single
 * matching condition.
 */
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORUnifiedViewSearchItemConditions : CustomCollection
	{
		public BELLATORUnifiedViewSearchItemConditions()
		{
			this.ItemType = typeof(BELLATORUnifiedViewSearchItemCondition);
		}
		public new BELLATORUnifiedViewSearchItemCondition this[int index]
		{
			get{return (BELLATORUnifiedViewSearchItemCondition)base[index];}
			set{base[index] = value;}
		}
		public new BELLATORUnifiedViewSearchItemConditions GetChanges()
		{
			return (BELLATORUnifiedViewSearchItemConditions)base.GetChanges();
		}

		/// <summary>
		/// Adds each condition whose SearchCriteriaItemID equals itemID to a fresh collection. When
		/// none match, the result is an empty collection, not null.
		/// </summary>
		public BELLATORUnifiedViewSearchItemConditions GetItemConditionsByItemID(string itemID)
		{
			BELLATORUnifiedViewSearchItemConditions ret = new BELLATORUnifiedViewSearchItemConditions();

			System.Collections.IEnumerator ienum = this.GetEnumerator();
			while (ienum.MoveNext())
			{
				BELLATORUnifiedViewSearchItemCondition c = ienum.Current as BELLATORUnifiedViewSearchItemCondition;
				if (c.SearchCriteriaItemID == itemID)
					ret.Add(c);

			}
			return ret;
		}

		/// <summary>
		/// Compares itemID with each condition's ConditionValue, not its SearchCriteriaItemID.
		/// Returns the first equal one, or null if none is equal.
		/// </summary>
		public BELLATORUnifiedViewSearchItemCondition GetItemConditionByItemID(string itemID)
		{
			System.Collections.IEnumerator ienum = this.GetEnumerator();
			while (ienum.MoveNext())
			{
				BELLATORUnifiedViewSearchItemCondition c = ienum.Current as BELLATORUnifiedViewSearchItemCondition;
				if (c.ConditionValue == itemID)
				{
					return c;
				}

			}
			return null;
		}


	}
}
