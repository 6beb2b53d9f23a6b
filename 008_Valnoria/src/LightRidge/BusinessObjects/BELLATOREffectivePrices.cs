/*
 * Holds BELLATOREffectivePrice records, gives typed access by index and by level, and indexes each
 * added record by ID through the base collection's ItemAdded event, whose sender the handler
 * treats as the added item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATOREffectivePrices : CustomCollection
    {
        private Dictionary<string, BELLATOREffectivePrice> EffectivePriceHash = new Dictionary<string, BELLATOREffectivePrice>();
        public BELLATOREffectivePrices()
        {
            this.ItemType = typeof(BELLATOREffectivePrice);
            this.ItemAdded += new EventHandler(BELLATOREffectivePrices_ItemAdded);
        }

        void BELLATOREffectivePrices_ItemAdded(object sender, EventArgs e)
        {
            BELLATOREffectivePrice pr = sender as BELLATOREffectivePrice;
            // The first record with a given ID is kept; a later record with the same ID is not
            // indexed.
            if(!EffectivePriceHash.ContainsKey(pr.ID))
                EffectivePriceHash.Add(pr.ID,pr);
        }


        public new BELLATOREffectivePrice this[int index]
        {
            get { return (BELLATOREffectivePrice)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATOREffectivePrices GetChanges()
        {
            return (BELLATOREffectivePrices)base.GetChanges();
        }

        public BELLATOREffectivePrice GetEffectivePriceObjForLevel(string levelID)
        {
            // Scans the collection in order and returns the first record whose LevelID equals
            // levelID, or null when none does; the ID index is not used here.
            IEnumerator myEnum = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                BELLATOREffectivePrice eff = myEnum.Current as BELLATOREffectivePrice;
                if (eff.LevelID == levelID)
                {
                    return eff;
                }
            }
            return null;
        }
    }
}
