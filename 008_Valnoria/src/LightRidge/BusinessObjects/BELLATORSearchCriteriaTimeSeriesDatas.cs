using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection for time-series criteria rows. The constructor registers the element type
    /// with CustomCollection, and the indexer and GetChanges only cast base results to that type.
    /// </summary>
    public class BELLATORSearchCriteriaTimeSeriesDatas : CustomCollection
	{
		public BELLATORSearchCriteriaTimeSeriesDatas()
		{
            this.ItemType = typeof(BELLATORSearchCriteriaTimeSeriesData);
		}

		public BELLATORSearchCriteriaTimeSeriesData this[int index]
		{
			get
			{
				return (BELLATORSearchCriteriaTimeSeriesData)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

        public new BELLATORSearchCriteriaTimeSeriesDatas GetChanges()
		{
            return (BELLATORSearchCriteriaTimeSeriesDatas)base.GetChanges();
		}
	}
}
