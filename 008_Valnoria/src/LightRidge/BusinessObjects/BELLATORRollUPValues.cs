/*
 * Holds BELLATORRollUpValue items and finds them by level, roll-up type and mode. Each item
 * reported through ItemAdded is also indexed by ID in a dictionary. The search methods themselves
 * scan the list in order.
 */
using System.Collections.Generic;
using System;


namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORRollUPValues : Valnoria.BusinessObjects.CustomCollection
	{
        /// <summary>
        /// Keyed by each item's ID at the moment it was added; a later change to that ID is not
        /// reflected here.
        /// </summary>
        private Dictionary<string, BELLATORRollUpValue> RollUpValuesHash = new Dictionary<string,BELLATORRollUpValue>();
        public BELLATORRollUPValues()
		{
			this.ItemType = typeof(BELLATORRollUpValue);
            this.ItemAdded += new EventHandler(BELLATORRollUPValues_ItemAdded);
        }

        void BELLATORRollUPValues_ItemAdded(object sender, EventArgs e)
        {
            BELLATORRollUpValue rollUpValue = sender as BELLATORRollUpValue;
            // The sender is taken to be the added item. A second item whose ID is already present
            // is not indexed, so the first one stays.
            if (!RollUpValuesHash.ContainsKey(rollUpValue.ID))
                RollUpValuesHash.Add(rollUpValue.ID, rollUpValue);
        }
        public BELLATORRollUpValue this[int index]
        {
            get
            {
                return (BELLATORRollUpValue)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORRollUPValues GetChanges()
        {
            return (BELLATORRollUPValues)base.GetChanges();
        }

		/// <summary>
		/// get the value object for the given level, roll-up type and mode
		/// </summary>
		/// <param name="levelID">level id</param>
		/// <param name="rollUpTypeID">roll-up type id</param>
		/// <param name="ModeID">mode id</param>
		/// <returns></returns>
		public BELLATORRollUpValue GetRollUpValueObjByLevelAndRollUpTypeAndMode(string levelID, string rollUpTypeID, string ModeID)
		{
			// Linear scan using ordinal, case-sensitive string equality. The first item matching
			// all three IDs wins, and null comes back when none match.
			System.Collections.IEnumerator en = GetEnumerator();
			while(en.MoveNext())
			{
				BELLATORRollUpValue RollUpValues = en.Current as BELLATORRollUpValue;
                if (RollUpValues.LevelID == levelID && RollUpValues.RollUpTypeID == rollUpTypeID && RollUpValues.ModeID == ModeID)
				{
					return RollUpValues;
				}
			}
			return null;
		}
        public BELLATORRollUPValues GetRollUpValuesCollByLevel(string levelID)
        {
            // Returns a new collection, which is empty rather than null when no item has the given
            // level.
            BELLATORRollUPValues rollUpValues = new BELLATORRollUPValues();
            System.Collections.IEnumerator en = GetEnumerator();
            while (en.MoveNext())
            {
                BELLATORRollUpValue value = en.Current as BELLATORRollUpValue;
                if (value.LevelID == levelID)
                {
                    rollUpValues.Add(value);
                }
            }
            return rollUpValues;
        }

	}
}
