/*
 * Typed collection of saved-case qualifier value records: the constructor sets ItemType to
 * BELLATORSiteGroupPropertyQualifierValueSavedCase, the indexer casts the base entries back to
 * that type, and GetChanges casts the collection that the base returns.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Collection class BELLATORSiteGroupPropertyQualifierValueSavedCases
	/// </summary>
	public class BELLATORSiteGroupPropertyQualifierValueSavedCases : CustomCollection
	{
		public BELLATORSiteGroupPropertyQualifierValueSavedCases()
		{
			ItemType = typeof(BELLATORSiteGroupPropertyQualifierValueSavedCase);
		}

		public BELLATORSiteGroupPropertyQualifierValueSavedCase this[int index]
		{
				get
				{
					return (BELLATORSiteGroupPropertyQualifierValueSavedCase)base[index];
				}
				set
				{
					base[index] = value;
				}
		}

		public BELLATORSiteGroupPropertyQualifierValueSavedCases GetChanges()
		{
			return (BELLATORSiteGroupPropertyQualifierValueSavedCases)base.GetChanges();
		}
	}
}
