/*
 * Maps an aggregate ID to a dictionary of aggregate properties keyed by MasterPropertyID. Add
 * keeps only the first property stored for each MasterPropertyID and ignores later ones. A
 * property with a null MasterPropertyID is not stored. Get returns the inner dictionary, or null.
 */
using System.Collections.Generic;
namespace Valnoria.LightRidge.BusinessObjects
{
    public class AggregatePropertyDictionary : Dictionary<string, Dictionary<string, BELLATORAggregateProperty>>
    {
        public AggregatePropertyDictionary()
            : base()
        { }

        public void Add(string aggregateID, BELLATORAggregateProperty aggrProperty)
        {
            Dictionary<string, BELLATORAggregateProperty> dict = null;
            if (!ContainsKey(aggregateID))
            {
                dict = new Dictionary<string, BELLATORAggregateProperty>();
                // When MasterPropertyID is null, no outer entry is created, so Get on that
                // aggregateID still returns null.
                if (dict != null && aggrProperty.MasterPropertyID != null && !dict.ContainsKey(aggrProperty.MasterPropertyID))
                {
                    dict.Add(aggrProperty.MasterPropertyID, aggrProperty);
                    base.Add(aggregateID, dict);
                }
            }
            else
            {
                if (ContainsKey(aggregateID))
                    dict = base[aggregateID];
                else
                    dict = null;

                // If the MasterPropertyID is already present, the call does nothing and the first
                // property stays.
                if (dict != null && aggrProperty.MasterPropertyID != null && !dict.ContainsKey(aggrProperty.MasterPropertyID))
                    dict.Add(aggrProperty.MasterPropertyID, aggrProperty);
            }
        }
        public Dictionary<string, BELLATORAggregateProperty> Get(string aggregateID)
        {
            if (aggregateID != null && ContainsKey(aggregateID))
                return base[aggregateID];
            else
                return null;
        }

    }
}
