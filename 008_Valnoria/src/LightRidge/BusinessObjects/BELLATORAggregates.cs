/*
 * Keeps BELLATORAggregate items with three lookups filled by the ItemAdded handler: by
 * AggregateID, lists by EquipmentTypeID, and by Name. Lookups use these dictionaries or scan the
 * list. Filters build new BELLATORAggregates collections, which index their own items as they are
 * added. The nesting query combines the ID lookup, an equipment-type filter and an already-nested
 * set from BELLATORModel.AggregateEquipmentsObj. ClearCache empties all three lookups.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORAggregates : CustomCollection
    {
        /// <summary>
        /// By AggregateID, keeping the first item added for each ID.
        /// </summary>
        private Dictionary<string, BELLATORAggregate> aggHash = new Dictionary<string, BELLATORAggregate>();
        /// <summary>
        /// Equipment type ID to every aggregate of that type, in insertion order; a null type is
        /// stored under "".
        /// </summary>
        private Dictionary<string, List<BELLATORAggregate>> aggCompTypeHash = new Dictionary<string, List<BELLATORAggregate>>();
        private Dictionary<string, BELLATORAggregate> aggNameHash = new Dictionary<string, BELLATORAggregate>();

        public BELLATORAggregates()
        {
            this.ItemType = typeof(BELLATORAggregate);
            this.ItemAdded += new EventHandler(BELLATORAggregates_ItemAdded);
        }

        /// <summary>
        /// Returns the live dictionary. Assigning a new one means later additions and lookups use
        /// the replacement.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Dictionary<string, BELLATORAggregate> AggregatesHash
        {
            get
            {
                return aggHash;
            }
            set
            {
                aggHash = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public Dictionary<string, List<BELLATORAggregate>> AggCompTypeHash
        {
            get
            {
                return aggCompTypeHash;
            }
            set
            {
                aggCompTypeHash = value;
            }
        }

        public new BELLATORAggregate this[int index]
        {
            get
            {
                return (BELLATORAggregate)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORAggregates GetChanges()
        {
            return (BELLATORAggregates)base.GetChanges();
        }

        private void BELLATORAggregates_ItemAdded(object sender, EventArgs e)
        {
            BELLATORAggregate agg = sender as BELLATORAggregate;

            string chekey="";
            string aggtabkey = "";
                // This step has no guard. A null AggregateID makes ContainsKey throw
                // ArgumentNullException, and a sender that is not a BELLATORAggregate throws
                // NullReferenceException.
                if (!this.aggHash.ContainsKey(agg.AggregateID))
                    this.aggHash.Add(agg.AggregateID, agg);

                chekey = agg.AggregateID.ToString();

                aggtabkey = agg.EquipmentTypeID == null ? "" : agg.EquipmentTypeID.ToString();

                // Appends without checking for the item, so an aggregate added twice appears twice
                // in its type's list.
                if (!this.aggCompTypeHash.ContainsKey(aggtabkey))
                {
                    List<BELLATORAggregate> aggs = new List<BELLATORAggregate>();
                    aggs.Add(agg);
                    this.aggCompTypeHash.Add(aggtabkey, aggs);
                }
                else
                {
                    List<BELLATORAggregate> aggs = this.aggCompTypeHash[aggtabkey];
                    aggs.Add(agg);
                }

            

            // Null, empty or whitespace names are not indexed. With duplicate names, the first
            // aggregate added wins.
            if (agg.Name != null && agg.Name.Trim() !="" 
                && !this.aggNameHash.ContainsKey(agg.Name))
                this.aggNameHash.Add(agg.Name, agg);
        }

        public BELLATORAggregates GetAggregatesOfAggregateForParentAggregate(string parentAggregateID)
        {
            // The indexer throws KeyNotFoundException for an unknown parent ID and
            // ArgumentNullException for null.
            BELLATORAggregate parentAgg = aggHash[parentAggregateID];
            string parentAggEquipType = parentAgg.EquipmentTypeID;
            BELLATORAggregates aggregatesToNest = new BELLATORAggregates();
            Hashtable aggsAlreadyNested = BELLATORModel.AggregateEquipmentsObj.FileterAggregatsForAggOfAgg(parentAggregateID, true);
            BELLATORAggregates aggregates = this.GetAggregatesByMasterComponentID(parentAggEquipType);

            // Candidates share the parent's equipment type but exclude the parent itself and any
            // AggregateID already in the nested set. For example, with A, B and parent P of one
            // type and B already nested, the result is {A}.
            foreach (BELLATORAggregate agg in aggregates)
            {
                if (agg.AggregateID != parentAggregateID)
                {
                    if (!aggsAlreadyNested.ContainsKey(agg.AggregateID))
                    {
                        aggregatesToNest.Add(agg);
                    }
                }
            }

            return aggregatesToNest;
        }

        public BELLATORAggregate GetAggregateFromID(string ID)
        {
            if (ID != null && aggHash.ContainsKey(ID))
                return aggHash[ID];
            else
                return null;
        }

        public BELLATORAggregate GetAggregateFromName(string name)
        {
            try
            {
                 BELLATORAggregate retObj = null;

                // The name lookup is checked first. On a miss, the list is scanned and a match is
                // cached. A null name makes ContainsKey throw, and the catch returns null.
                if (this.aggNameHash.ContainsKey(name))
                    retObj = this.aggNameHash[name];

                if (retObj != null)
                {
                    return retObj;
                }


                foreach (BELLATORAggregate agg in this)
                {
                    if (agg.Name == name)
                    {
                        this.aggNameHash.Add(name, agg);
                        return agg;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public BELLATORAggregates GetAggregatesByMasterComponentID(string masterCompID)
        {
            BELLATORAggregates retAggregates = new BELLATORAggregates();
            foreach (BELLATORAggregate agg in this)
            {
                // Unlike the filter below, this scan does not skip null items; a null item throws
                // NullReferenceException here.
                if (agg.EquipmentTypeID == masterCompID)
                {
                    retAggregates.Add(agg);
                }
            }
            return retAggregates;
        }
        public BELLATORAggregates FilterAggregatesByMasterComponentType(string masterCompType)
        {
            BELLATORAggregates retAggregates = new BELLATORAggregates();
            foreach (BELLATORAggregate agg in this)
            {
                if (agg !=null && agg.EquipmentTypeID == masterCompType)
                {
                    retAggregates.Add(agg);
                }
            }
            return retAggregates;
        }
        /// <summary>
        /// Gets the BELLATORAggregates which has a PropertyType ,which is passed. 
        /// </summary>
        /// <param name="PropertyType">Property Type like Operating,Design,Penalty etc.</param>
        /// <returns>BELLATORAggregates</returns>
        public BELLATORAggregates FilterAggreGatesByPropertyType(string PropertyType)
        {
            BELLATORAggregates retAggregates = new BELLATORAggregates();
            foreach (BELLATORAggregate agg in this)
            {
                // Each master property is found by MasterPropertyID in the model. The loop breaks
                // at the first matching Type, so an aggregate is added at most once, and
                // properties with no master property are skipped.
                foreach (BELLATORAggregateProperty aggProp in agg.AggregateProperties)
                {
                    BELLATORMasterProperty masterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(aggProp.MasterPropertyID);
                    if (masterProp != null && masterProp.Type == PropertyType)
                    {
                        retAggregates.Add(agg);
                        break;
                    }
                }
            }
            return retAggregates;
        }


        /// <summary>
        /// Empties all three lookups after the base cache is cleared, so lookups do not return
        /// items from before the clear.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (aggHash != null)
                this.aggHash.Clear();
            if (aggCompTypeHash != null)
                this.aggCompTypeHash.Clear();
            if (aggNameHash != null)
                this.aggNameHash.Clear();
        }
    }
}
