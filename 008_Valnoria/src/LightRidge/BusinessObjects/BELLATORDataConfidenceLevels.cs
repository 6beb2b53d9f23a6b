/*
 * Collects BELLATORDataConfidenceLevel records in the base CustomCollection and keeps a dictionary
 * from ID to record for direct lookup. The ItemAdded handler fills the dictionary as items arrive,
 * GetConfidenceLevelFromID reads it, and ClearCache empties it along with the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDataConfidenceLevels : CustomCollection
    {
        private Dictionary<string, BELLATORDataConfidenceLevel> IDHash =
                                                   new Dictionary<string, BELLATORDataConfidenceLevel>();
        public BELLATORDataConfidenceLevels()
            : base()
        {
            this.ItemType = typeof(BELLATORDataConfidenceLevel);

            this.ItemAdded += new EventHandler(BELLATORDataConfidenceLevels_ItemAdded);
        }

        #region PROPERTIES
        public new BELLATORDataConfidenceLevel this[int index]
        {
            get { return (BELLATORDataConfidenceLevel)base[index]; }
            set { base[index] = value; }
        }
        #endregion
        public new BELLATORDataConfidenceLevels GetChanges()
        {
            return (BELLATORDataConfidenceLevels)base.GetChanges();
        }

        void BELLATORDataConfidenceLevels_ItemAdded(object sender, EventArgs e)
        {
            BELLATORDataConfidenceLevel co = sender as BELLATORDataConfidenceLevel;
            // The handler skips senders that are not confidence levels and items with a null ID.
            // For a duplicate ID the first item is kept, so a later duplicate stays in the list
            // but cannot be found by ID. The key is read at add time, and changing an ID
            // afterwards leaves the old key in place.
            if (co != null && co.ID != null && !IDHash.ContainsKey(co.ID))
                IDHash.Add(co.ID, co);
        }

        public BELLATORDataConfidenceLevel GetConfidenceLevelFromID(string sID)
        {
            // A null ID returns null rather than reaching the dictionary, which would throw on a
            // null key.
            if (sID != null)
            {
                if (IDHash.ContainsKey(sID))

                    return IDHash[sID];
                return null;
            }

            return null;

        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (IDHash != null)
                IDHash.Clear();
        }
    }
}
