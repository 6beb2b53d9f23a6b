using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// It represents the collection of LRRUCF.
    /// </summary>
    public class LRRUCFs : CustomCollection
    {
		#region Constructor

        /// <summary>
        /// Base Constructor.
        /// </summary>
        public LRRUCFs()
            : base()
		{
            this.ItemType = typeof(LRRUCF);
            this.ItemAdded += new EventHandler(LRRUCFs_ItemAdded);
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
        /// Gets the LRRUCF object from the given index.
		/// </summary>
		/// <param name="index">Zero Based position</param>
		/// <returns>LRRUCF object</returns>
        public new LRRUCF this[int index]
		{
			get
			{
				return (LRRUCF) base[index];
			}
			set
			{
				base[index]=value;
			}
		}
		
		/// <summary>
        /// Gets the modified from all the LRRUCF objects from the collection.
		/// </summary>
		/// <returns>Collection of LRRUCF objects</returns>
        public new LRRUCFs GetChanges()
		{
			return (LRRUCFs) base.GetChanges();
		}

        //For fast access to UCFs
        public Dictionary<string, LRRUCF> UCFCombHash = new Dictionary<string, LRRUCF>();

        private Dictionary<string, LRRUCF> UCFHash = new Dictionary<string, LRRUCF>();
		
		
		#endregion
        void LRRUCFs_ItemAdded(object sender, EventArgs e)
        {
            LRRUCF bellatorUCF = sender as LRRUCF;
            string sKey = "";
            string fromUnit = "";
            string toUnit = "";
            fromUnit = (bellatorUCF.FromUnit == null) ? "" : bellatorUCF.FromUnit;
            toUnit = (bellatorUCF.ToUnit == null) ? "" : bellatorUCF.ToUnit;
            // Missing units are treated as empty strings, so a unit pair with no ToUnit gives a
            // key like "kg|".
            sKey = fromUnit + "|" + toUnit;
            //Build a hashtable of LRRUCF
            if (!UCFCombHash.ContainsKey(sKey)) UCFCombHash.Add(sKey, bellatorUCF);
            // An item whose ID is null would throw here, since Dictionary does not accept null
            // keys.
            if (!UCFHash.ContainsKey(bellatorUCF.ID)) UCFHash.Add(bellatorUCF.ID, bellatorUCF);
        }

        //For fast access to UCFs
        public LRRUCF GetUCFByFromToComb(string sUCFCombKey)
        {
            LRRUCF bellatorUCF = null; ;
            // A null key returns null rather than throwing from the dictionary lookup.
            if (sUCFCombKey == null) return bellatorUCF;
            if (UCFCombHash.ContainsKey(sUCFCombKey))
            {
                bellatorUCF = UCFCombHash[sUCFCombKey];
            }
            return bellatorUCF;
        }

        //For fast access to UCFs
        public LRRUCF GetUCFFromID(string ID)
        {
            if (ID == null) return null;
            if (UCFHash.ContainsKey(ID)) return UCFHash[ID];
            return null;
        }

        public override void ClearCache()
        {
            base.ClearCache();
            // Both lookup tables are emptied along with the base cache so they never point at
            // items that are no longer held.
            if (UCFHash != null) UCFHash.Clear();
            if (UCFCombHash != null) UCFCombHash.Clear();
        }
    }
}
