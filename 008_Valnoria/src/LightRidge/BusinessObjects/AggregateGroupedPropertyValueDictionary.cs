/*
 * A two-level map from an aggregate group property ID to a lookup qualifier ID to a list of
 * values. Add creates the inner dictionary and the list the first time each key is used and
 * appends the value, keeping duplicates. Get returns the stored list itself, or null when either
 * key is null or missing.
 */
using System.Collections.Generic;
namespace Valnoria.LightRidge.BusinessObjects
{
    public class AggregateGroupedPropertyValueDictionary : Dictionary<string, Dictionary<string, List<BELLATORAggregateGroupedPropertyValue>>>
    {
        public AggregateGroupedPropertyValueDictionary()
            : base()
        { }

        /// <summary>
        /// Example: Add("G","Q",a), Add("G","Q",b) and Add("G","R",c) give {"G": {"Q": [a, b], "R":
        /// [c]}}. A null group ID throws ArgumentNullException from ContainsKey.
        /// </summary>
        public void Add(string aggregateGroupPropertyID, string lookupQualifierId, BELLATORAggregateGroupedPropertyValue scgpqValue)
        {
            Dictionary<string, List<BELLATORAggregateGroupedPropertyValue>> lookupGrpValues = null;
            List<BELLATORAggregateGroupedPropertyValue> propValues;

            // For a new group, the inner dictionary and its first list are built completely before
            // the group is stored in the outer map.
            if (!ContainsKey(aggregateGroupPropertyID))
            {
                lookupGrpValues = new Dictionary<string, List<BELLATORAggregateGroupedPropertyValue>>();
                propValues = new List<BELLATORAggregateGroupedPropertyValue>();

                propValues.Add(scgpqValue);
                lookupGrpValues.Add(lookupQualifierId, propValues);
                base.Add(aggregateGroupPropertyID, lookupGrpValues);
            }
            else
            {
                if (ContainsKey(aggregateGroupPropertyID))
                    lookupGrpValues = base[aggregateGroupPropertyID];
                else
                    lookupGrpValues = null;
                // For a known group and a known qualifier, the value is appended to the existing
                // list.
                if (lookupGrpValues != null && lookupGrpValues.ContainsKey(lookupQualifierId))
                {
                    propValues = lookupGrpValues[lookupQualifierId];
                    propValues.Add(scgpqValue);
                }
                else
                {
                    // For a known group and a new qualifier, a one-item list is started under that
                    // qualifier.
                    propValues = new List<BELLATORAggregateGroupedPropertyValue>();
                    propValues.Add(scgpqValue);
                    lookupGrpValues.Add(lookupQualifierId, propValues);
                }
            }
        }

        /// <summary>
        /// The returned list is the instance stored in this map, so the caller's changes to it show
        /// in later Get calls.
        /// </summary>
        public List<BELLATORAggregateGroupedPropertyValue> Get(string aggregateGroupPropertyID, string lookupQualifierId)
        {
            if (aggregateGroupPropertyID != null)
            {
                Dictionary<string, List<BELLATORAggregateGroupedPropertyValue>> lookupGrpValues = ContainsKey(aggregateGroupPropertyID) ? base[aggregateGroupPropertyID] : null;
                if (lookupGrpValues != null)
                {
                    if (lookupQualifierId != null && lookupGrpValues.ContainsKey(lookupQualifierId))
                    {
                        return lookupGrpValues[lookupQualifierId];
                    }
                }
            }
            // Reached when the group ID is null, the group is missing, or the qualifier is null or
            // missing in that group.
            return null;
        }
    }
}
