/*
 * Maps an aggregate property ID to a list of property values. Add ignores null values and values
 * already in the list. A null value for a new ID creates no entry. Get returns the stored list, or
 * null.
 */
using System;
using System.Collections.Generic;
namespace Valnoria.LightRidge.BusinessObjects
{
    public class AggregatePropertyValueDictionary : Dictionary<string, List<IPropertyValue>>
    {
        public AggregatePropertyValueDictionary()
            : base()
        { }

        public void Add(string aggregatePropertyID, BELLATORAggregatePropertyValue aggrValue)
        {
            List<IPropertyValue> dict = null;
            if (!ContainsKey(aggregatePropertyID))
            {
                dict = new List<IPropertyValue>();
                // The list is new at this point, so in practice only the null check can skip the
                // add. A null value therefore adds no key.
                if (aggrValue != null && !dict.Contains(aggrValue))
                {
                    dict.Add(aggrValue);
                    base.Add(aggregatePropertyID, dict);
                }
            }
            else
            {
                dict = base[aggregatePropertyID];

                // Contains compares values with Equals and scans the whole list, so each Add takes
                // time in proportion to the list's length.
                if (aggrValue != null && !dict.Contains(aggrValue))
                    dict.Add(aggrValue);
            }
        }
        public List<IPropertyValue> Get(string aggregatePropertyID)
        {
            if (aggregatePropertyID != null && ContainsKey(aggregatePropertyID))
                return base[aggregatePropertyID];
            else
                return null;
        }
    }
}
