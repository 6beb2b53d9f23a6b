/*
 * Typed collection of BELLATORMessagingServerInfo items; the indexer and GetChanges only cast the
 * base collection's results to the specific types, with no caching or extra lookup.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORMessagingServerInfos.
	/// </summary>
	public class  BELLATORMessagingServerInfos : CustomCollection
    {
        public BELLATORMessagingServerInfos()
		{
            ItemType = typeof(BELLATORMessagingServerInfo);
		}


		public BELLATORMessagingServerInfo this[int index]
		{
			get { return (BELLATORMessagingServerInfo)base[index]; }
			set { base[index] = value; }
		}
		
		/// <summary>
		/// Returns the changed records
		/// </summary>
		/// <returns></returns>
		public BELLATORMessagingServerInfos GetChanges()
		{
            return (BELLATORMessagingServerInfos)base.GetChanges();
        }

    }
}
