/*
 * Holds BELLATORRollUpType items and offers two lookups. IDs are found through a dictionary filled
 * from the ItemAdded event, and names through an ordered scan of the list.
 */
using System.Collections.Generic;
using System;


namespace Valnoria.LightRidge.BusinessObjects
{	
	public class BELLATORRollUpTypes: Valnoria.BusinessObjects.CustomCollection
	{
	    /// <summary>
	    /// Keys are the IDs the items had when they were added.
	    /// </summary>
	    private Dictionary<string, BELLATORRollUpType> RollUpHash = new Dictionary<string, BELLATORRollUpType>();

		public BELLATORRollUpTypes()
		{
			this.ItemType = typeof(BELLATORRollUpType);
			this.ItemAdded += new EventHandler(BELLATORRollUpTypes_ItemAdded);
		}
        public BELLATORRollUpType this[int index]
        {
            get
            {
                return (BELLATORRollUpType)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATORRollUpTypes GetChanges()
        {
            return (BELLATORRollUpTypes)base.GetChanges();
        }

        void BELLATORRollUpTypes_ItemAdded(object sender, EventArgs e)
        {
            BELLATORRollUpType rollUp = sender as BELLATORRollUpType;
            // A duplicate ID is ignored, so GetRollUpTypeByID returns the first item added with
            // that ID.
            if(!RollUpHash.ContainsKey(rollUp.ID))
                RollUpHash.Add(rollUp.ID, rollUp);
        }

        public BELLATORRollUpType GetRollUpTypeByID(string ID)
        {
            // The null check is needed because a Dictionary throws on a null key. A null ID and an
            // unknown ID both return null.
            if (ID != null)
                if (RollUpHash.ContainsKey(ID))
                    return RollUpHash[ID];
            return null;
        }

        public BELLATORRollUpType GetRollUpTypeByName(string rollUpTypeName)
        {
            // Compares names with ordinal, case-sensitive equality and returns the first match in
            // list order, or null if there is none.
            System.Collections.IEnumerator en = GetEnumerator();
            while (en.MoveNext())
            {
                BELLATORRollUpType rollUpType = en.Current as BELLATORRollUpType;
                if (rollUpType.RollUpType == rollUpTypeName)
                {
                    return rollUpType;
                }
            }
            return null;
        }
    }
}
