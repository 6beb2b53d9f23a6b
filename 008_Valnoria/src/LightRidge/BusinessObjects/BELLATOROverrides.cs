/*
 * Holds BELLATOROverride items in a CustomCollection and offers two lookups: a linear scan by site
 * component property and mode, and a dictionary lookup by ID. The dictionary is filled by the
 * ItemAdded handler hooked in the constructor. ID lookups therefore see only items that came in
 * through that event, while the scan walks whatever the enumerator yields.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATOROverrides : CustomCollection
    {
        /// <summary>
        /// Keyed by override ID. The first item added with a given ID stays, and later items with
        /// the same ID are not stored here.
        /// </summary>
        private Dictionary<string, BELLATOROverride> overrideHash = new Dictionary<string, BELLATOROverride>();

        public BELLATOROverrides()
        {
            ItemType = typeof(BELLATOROverride);
            this.ItemAdded += new EventHandler(BELLATOROverrides_ItemAdded);
        }

        /// <summary>
        /// Treats the event sender as the added item and indexes it by its ID, skipping IDs already
        /// present.
        /// </summary>
        void BELLATOROverrides_ItemAdded(object sender, EventArgs e)
        {
            BELLATOROverride overrideObj = sender as BELLATOROverride;
            string ID=overrideObj.ID;
            if (!overrideHash.ContainsKey(ID))
                overrideHash.Add(ID, overrideObj);
        }

        public new BELLATOROverride this[int index]
        {
            get
            {
                return (BELLATOROverride)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        public new BELLATOROverrides GetChanges()
        {
            return (BELLATOROverrides)base.GetChanges();
        }

        /// <summary>
        /// Returns the first item whose property and mode IDs both match by string value. Returns
        /// null when no item matches or the collection is empty.
        /// </summary>
        public BELLATOROverride GetOverrideObjectByPropertyAndModeID(string siteCompProp,string modeID)
        {
            System.Collections.IEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BELLATOROverride overrideSetting = enumerator.Current as BELLATOROverride;
                if (overrideSetting.SiteComponentPropertyID == siteCompProp && overrideSetting.ModeID == modeID)
                {
                   return overrideSetting;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null or unknown ID. Any exception during the lookup is swallowed and
        /// also yields null.
        /// </summary>
        public BELLATOROverride GetOverrideObjByID(string ID)
        {
            BELLATOROverride settingObj=null;
            try
            {
                if (ID != null)
                {
                    if (overrideHash.ContainsKey(ID))
                    {
                        settingObj = overrideHash[ID];
                    }
                }
            }
            catch (Exception)
            {
            }
            return settingObj;
        }
    }
}
