/*
 * Looks up aggregate properties in two ways. The Filter methods ignore this instance's items and
 * scan the model-wide BELLATORModel.AggregatePropertiesObj, returning a new collection of matches.
 * The Get methods read three local caches: name and ID caches filled by the ItemAdded handler, and
 * propertyDict, which that handler fills and which GetAggregatePropFromMasterPropertyID also fills
 * after a scan of the model. ClearCache empties all three along with the base cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of aggregate properties with caches by name, by ID and by aggregate then master
    /// property, filled only through ItemAdded.
    /// </summary>
    public class BELLATORAggregateProperties : CustomCollection
    {
        /// <summary>
        /// Uses the default case-sensitive string comparer, so "Speed" and "speed" are separate
        /// keys.
        /// </summary>
        private Dictionary<string, BELLATORAggregateProperty> propNameHash = new Dictionary<string, BELLATORAggregateProperty>();
        private Dictionary<string, BELLATORAggregateProperty> propIDHash = new Dictionary<string, BELLATORAggregateProperty>();
        /// <summary>
        /// Holds one inner dictionary per AggregateID; the lookup below checks that inner
        /// dictionary by master property ID and treats a null from Get as a miss.
        /// </summary>
        private AggregatePropertyDictionary propertyDict = new AggregatePropertyDictionary();
        public BELLATORAggregateProperties()
            : base()
        {
            this.ItemType = typeof(BELLATORAggregateProperty);
            // The handler receives the added property as sender, so the caches hold only what this
            // instance raised ItemAdded for.
            this.ItemAdded += new EventHandler(BELLATORAggregateProperties_ItemAdded);
        }

        public BELLATORAggregateProperty this[int index]
        {
            get
            {
                return (BELLATORAggregateProperty)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public BELLATORAggregateProperties GetChanges()
        {
            return (BELLATORAggregateProperties)base.GetChanges();
        }

        /// <summary>
        /// Filters the model's full property list, not this collection, so the result does not
        /// depend on which instance is called.
        /// </summary>
        public BELLATORAggregateProperties FilterPropertiesByAggregate(string AggID)
        {
            BELLATORAggregateProperties filteredPropertes = new BELLATORAggregateProperties();
            // Compared with string ==, so a null AggID matches properties whose AggregateID is
            // null.
            IEnumerator enumerator = BELLATORModel.AggregatePropertiesObj.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateProperty aggrProp = ((BELLATORAggregateProperty)enumerator.Current);
                if (aggrProp.AggregateID == AggID)
                    filteredPropertes.Add(aggrProp);
            }

            return filteredPropertes;
        }

        /// <summary>
        /// Same scan as FilterPropertiesByAggregate; one master property can back several
        /// aggregates, so this may return many items.
        /// </summary>
        public BELLATORAggregateProperties FilterPropertiesByMasterProperty(string sMasterPropertyID)
        {
            BELLATORAggregateProperties aggregateProperties = new BELLATORAggregateProperties();
            IEnumerator enumerator = BELLATORModel.AggregatePropertiesObj.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateProperty aggregateProperty = ((BELLATORAggregateProperty)enumerator.Current);
                if (aggregateProperty.MasterPropertyID == sMasterPropertyID)
                    aggregateProperties.Add(aggregateProperty);
            }

            return aggregateProperties;
        }

        /// <summary>
        /// Returns a collection, not one item: empty when nothing matches, and every match if the
        /// model holds repeated IDs.
        /// </summary>
        public BELLATORAggregateProperties FilterPropertiesByID(string aggregatePropID)
        {
            BELLATORAggregateProperties aggregateProperties = new BELLATORAggregateProperties();
            IEnumerator enumerator = BELLATORModel.AggregatePropertiesObj.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateProperty aggregateProperty = ((BELLATORAggregateProperty)enumerator.Current);
                if (aggregateProperty.ID == aggregatePropID)
                    aggregateProperties.Add(aggregateProperty);
            }

            return aggregateProperties;
        }

        public BELLATORAggregateProperty GetAggregatePropFromName(string propName)
        {
            // The null check is needed because ContainsKey throws on a null key; an unknown name
            // gives null without falling back to the model.
            if (propName != null && propNameHash.ContainsKey(propName))
                return propNameHash[propName];

            return null;
        }

        public BELLATORAggregateProperty GetAggregatePropFromID(string propID)
        {
            if (propID != null && propIDHash.ContainsKey(propID))
                return propIDHash[propID];

            return null;
        }

        /// <summary>
        /// Checks the per-aggregate cache first, then scans the model and caches a hit; a miss is
        /// not cached, so it rescans next time, and any exception gives null.
        /// </summary>
        public BELLATORAggregateProperty GetAggregatePropFromMasterPropertyID(string aggregateID, string masterPropID)
        {
            try
            {
                Dictionary<string, BELLATORAggregateProperty> dictOfMasterProps = propertyDict.Get(aggregateID);
                BELLATORAggregateProperty aggregateProperty = null;
                // Example: for aggregate A and master property M, the first call misses, scans the
                // model and caches the hit under A; a second call for (A, M) is served from the
                // dictionary.
                if (dictOfMasterProps != null && dictOfMasterProps.ContainsKey(masterPropID))
                {
                    aggregateProperty = dictOfMasterProps[masterPropID];
                }
                else
                {
                    aggregateProperty = GetAggregatePropertyFromMasterPropertyID(aggregateID, masterPropID);
                    if (aggregateProperty != null)
                        propertyDict.Add(aggregateProperty.AggregateID, aggregateProperty);
                }
                return aggregateProperty;
            }
            catch
            {
                // The bare catch also turns errors such as ContainsKey with a null masterPropID
                // into a null result.
                return null;
            }
        }
        private BELLATORAggregateProperty GetAggregatePropertyFromMasterPropertyID(string aggrID, string masterPropID)
        {
            IEnumerator enumerator = BELLATORModel.AggregatePropertiesObj.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateProperty aggregateProperty = ((BELLATORAggregateProperty)enumerator.Current);
                // Returns the first match in model order, so later properties with the same pair
                // are never found.
                if (aggregateProperty.AggregateID == aggrID && aggregateProperty.MasterPropertyID == masterPropID)
                    return aggregateProperty;
            }

            return null;
        }

        /// <summary>
        /// Properties whose master property is not found are left out.
        /// </summary>
        public BELLATORAggregateProperties FilterPropertiesByPropertyType(string PropertyType)
        {
            BELLATORAggregateProperties aggregateProperties = new BELLATORAggregateProperties();
            IEnumerator enumerator = BELLATORModel.AggregatePropertiesObj.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATORAggregateProperty aggrProp = ((BELLATORAggregateProperty)enumerator.Current);
                // One master-property lookup per aggregate property; Type is compared with ==, so
                // matching is case-sensitive.
                BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggrProp.MasterPropertyID);
                if (masterProp != null && masterProp.Type == PropertyType)
                    aggregateProperties.Add(aggrProp);
            }

            return aggregateProperties;
        }

        public override void ClearCache()
        {
            // Afterwards the name and ID lookups return null until items are added again, while
            // the master-property lookup rescans the model.
            base.ClearCache();
            if (propNameHash != null) propNameHash.Clear();

            if (propIDHash != null) propIDHash.Clear();

            if (propertyDict != null)
                propertyDict.Clear();
        }

        private void BELLATORAggregateProperties_ItemAdded(object sender, EventArgs e)
        {
            BELLATORAggregateProperty prop = sender as BELLATORAggregateProperty;
            // A null Name throws here, since Dictionary keys cannot be null; for duplicate names
            // or IDs the first property added wins.
            if (prop != null && !propNameHash.ContainsKey(prop.Name))
            {
                propNameHash.Add(prop.Name, prop);
            }

            // A null ID throws in ContainsKey just as a null Name does above.
            if (prop != null && !propIDHash.ContainsKey(prop.ID))
            {
                propIDHash.Add(prop.ID, prop);
            }

            // Properties without an AggregateID are kept out of propertyDict, which is grouped by
            // aggregate.
            if (prop != null && prop.AggregateID != null)
                propertyDict.Add(prop.AggregateID, prop);
        }
    }
}
