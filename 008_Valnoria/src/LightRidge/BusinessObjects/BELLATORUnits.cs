/*
 * The constructor sets ItemType to BELLATORUnit. The indexer and GetChanges hide the base members
 * so their results come back cast to the unit types.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Typed collection of BELLATORUnit records.
	/// </summary>
	public class BELLATORUnits : CustomCollection
	{
		public BELLATORUnits()
		{
			this.ItemType = typeof(BELLATORUnit);
		}
		public new BELLATORUnit this[int index]
		{
			get { return (BELLATORUnit)base[index]; }
			set { base[index] = value; }
		}
		public new BELLATORUnits GetChanges()
		{
			return (BELLATORUnits)base.GetChanges();
		}

	}
}
