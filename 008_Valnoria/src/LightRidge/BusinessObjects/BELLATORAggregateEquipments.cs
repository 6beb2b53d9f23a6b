using System;
using System.Collections;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Collection of BELLATORAggregateEquipment items that keeps an ID dictionary in step with additions
	/// so single lookups avoid a scan.
	/// </summary>
	public class BELLATORAggregateEquipments : CustomCollection
	{
		private System.Collections.Hashtable _filteredAggregateHash;
		private System.Collections.Generic.Dictionary<string, BELLATORAggregateEquipment> aggEquipHash = new Dictionary<string, BELLATORAggregateEquipment>();

		public BELLATORAggregateEquipments() : base()
		{
			this.ItemType = typeof(BELLATORAggregateEquipment);
			this.ItemAdded += new EventHandler(BELLATORAggregateEquipments_ItemAdded);

			
		}

		public BELLATORAggregateEquipment this[int index]
		{
			get
			{
				return (BELLATORAggregateEquipment)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public new BELLATORAggregateEquipments GetChanges()
		{
			return (BELLATORAggregateEquipments)base.GetChanges();
		}

		/// <summary>
		/// Indexes each added item by ID. A duplicate ID keeps the first item registered. Items
		/// that are not BELLATORAggregateEquipment are ignored.
		/// </summary>
		private void BELLATORAggregateEquipments_ItemAdded(object sender, EventArgs e)
		{
			BELLATORAggregateEquipment aggEquip = sender as BELLATORAggregateEquipment;

			if (aggEquip != null)
			{
				if (!aggEquipHash.ContainsKey(aggEquip.ID))
					aggEquipHash.Add(aggEquip.ID, aggEquip);
			}
		}

		/// <summary>
		/// This method gets the agg equip object from an unique aggregateEquipmentID from Hashtable instead of a For Loop.
		/// </summary>
		/// <param name="ID">aggregateEquipmentID</param>
		/// <returns></returns>
		public BELLATORAggregateEquipment GetAggregateEquipFromID(string ID)
		{
			// A null ID returns null here rather than throwing from the dictionary lookup.
			if(ID != null && aggEquipHash.ContainsKey(ID))
				return aggEquipHash[ID];
			
			return null;
		}

		public BELLATORAggregateEquipments GetAggregateEquipsFromSiteCompID(string sSiteCompID)
		{
			BELLATORAggregateEquipments aggregateEqupColObj = new BELLATORAggregateEquipments();
			foreach (object loopObj in this)
			{
				BELLATORAggregateEquipment aggregateEquipObj = loopObj as BELLATORAggregateEquipment;
				if (aggregateEquipObj != null)
				{
					if (aggregateEquipObj.EquipmentID == sSiteCompID)
						aggregateEqupColObj.Add(aggregateEquipObj);
				}
			}
			return aggregateEqupColObj;
		}

		/// <summary>
		/// Scans the model-wide collection BELLATORModel.AggregateEquipmentsObj, not this instance, so
		/// the result does not depend on which collection it is called on.
		/// </summary>
		public bool CheckIfAggExistsinAggOfAgg(string aggregateID)
		{
			foreach (BELLATORAggregateEquipment aggEquipOfAgg in BELLATORModel.AggregateEquipmentsObj)
			{
				//Check if the aggregate to be deleted is present in Aggregate of Aggregates
				if (aggEquipOfAgg.ChildAggregateID != null && aggEquipOfAgg.ChildAggregateID != String.Empty)
				{
					if (aggEquipOfAgg.ChildAggregateID == aggregateID)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns a new collection of the equipment rows from the model-wide collection whose
		/// ChildAggregateID equals the given ID. Null or empty child IDs never match.
		/// </summary>
		public BELLATORAggregateEquipments aggregateEquipsForChildAggID(string childAggregateID)
		{
			BELLATORAggregateEquipments aggregateEqupColObj = new BELLATORAggregateEquipments();
			foreach (BELLATORAggregateEquipment aggEquipOfAgg in BELLATORModel.AggregateEquipmentsObj)
			{
				//Check if the aggregate is present in Aggregate of Aggregates
				if (aggEquipOfAgg.ChildAggregateID != null && aggEquipOfAgg.ChildAggregateID != String.Empty)
				{
					if (aggEquipOfAgg.ChildAggregateID == childAggregateID)
					{
						aggregateEqupColObj.Add(aggEquipOfAgg);
					}
				}
			}
			return aggregateEqupColObj;
		}

		public Hashtable FilteredAggregatesHash
		{
			get
			{
                return this._filteredAggregateHash; 
			}
			set
			{
                this._filteredAggregateHash = value;  
			}
		}

		// A Reccursive function.
		public Hashtable FileterAggregatsForAggOfAgg(string aggregateID, bool isFirstCall)
		{
			// Condition for the Initial Aggregate Id or First Call
			if (isFirstCall)
			{
				// Reset only on the first call. Deeper calls must add to the same table.
				FilteredAggregatesHash = new Hashtable();
			}

			// Get AggregateEquipments for the given AggregateID
			BELLATORAggregateEquipments aggEquipments = aggregateEquipsForChildAggID(aggregateID);

			// Iterate the AggregateEquipments for the given AggregateID
			foreach (BELLATORAggregateEquipment aggEquip in aggEquipments)
			{
				// Get the ParentAggregate of the AggregateEquipment
				BELLATORAggregate aggregate = BELLATORModel.AggregatesObj.GetAggregateFromID(aggEquip.ParentAggregateID);

				// Condition for Checking the FilteredAggregatesHash if contains the Aggregate
				if (!FilteredAggregatesHash.Contains(aggregate.AggregateID))
				{
					FilteredAggregatesHash.Add(aggregate.AggregateID, aggregate);

					// Call the Same Function.
					FileterAggregatsForAggOfAgg(aggregate.AggregateID, false);
				}

			}

			return FilteredAggregatesHash;
		}

		/// <summary>
		/// Exact string match on ParentAggregateID. A null argument matches items whose
		/// ParentAggregateID is null.
		/// </summary>
		public BELLATORAggregateEquipments GetAggregateEquipsFromParentAggregateID(string sParentAggregateID)
		{
			BELLATORAggregateEquipments aggregateEqupColObj = new BELLATORAggregateEquipments();
			foreach (object loopObj in this)
			{
				BELLATORAggregateEquipment aggregateEquipObj = loopObj as BELLATORAggregateEquipment;
				if (aggregateEquipObj.ParentAggregateID == sParentAggregateID)
					aggregateEqupColObj.Add(aggregateEquipObj);

			}
			return aggregateEqupColObj;
		}

        /// <summary>
        /// Also clears the ID index so lookups do not return items dropped from the cached list.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (aggEquipHash != null)
                aggEquipHash.Clear();
        }
    }
}
