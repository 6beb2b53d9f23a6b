/*
 * Typed collection of BELLATORSiteComponentAdditionalInformation items over CustomCollection; its
 * indexer and GetChanges cast base results to the concrete types, so a stored item of another type
 * makes the indexer throw InvalidCastException.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORSiteComponentAdditionalInformations.
	/// </summary>
	
	public class BELLATORSiteComponentAdditionalInformations : CustomCollection
	{
		public BELLATORSiteComponentAdditionalInformations()
		{
			this.ItemType = typeof(BELLATORSiteComponentAdditionalInformation);
		}

		public BELLATORSiteComponentAdditionalInformation this[int index]
		{
			get
			{
				return (BELLATORSiteComponentAdditionalInformation) base[index];
			}
			set
			{
				base[index] = value;
			}
		}


		public BELLATORSiteComponentAdditionalInformations GetChanges()
		{
			return (BELLATORSiteComponentAdditionalInformations) base.GetChanges();
		}

	}
}
