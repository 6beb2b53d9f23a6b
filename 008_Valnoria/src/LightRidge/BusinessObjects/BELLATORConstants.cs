/*
 * Holds BELLATORConstant objects and keeps two dictionaries beside the base list, one keyed by
 * constant name and one by ID. An ItemAdded handler registered in the constructor fills both of
 * them. getConstantName and GetConstantFromID answer from those dictionaries rather than by
 * scanning the list, and ClearCache empties them along with the base cache.
 */
using System;
using System.Collections.Generic;

using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of BELLATORConstant with two side lookups, by Name and by ID. Both are filled only as
    /// items are added and are emptied by ClearCache.
    /// </summary>
    public class BELLATORConstants : CustomCollection
    {
        #region Variables

        private Dictionary<string, BELLATORConstant> ConstantName = new Dictionary<string, BELLATORConstant>();
        private Dictionary<string, BELLATORConstant> ConstantHash = new Dictionary<string, BELLATORConstant>();
        #endregion Variables

        #region Public Methods

        public BELLATORConstants() : base()
        {
            base.ItemType = typeof(BELLATORConstant);
            // Attached here so that every item the base reports as added is indexed. The handler
            // treats the event sender as the added constant.
            base.ItemAdded += new EventHandler(BELLATORConstants_ItemAdded);
        }
       
        #endregion Public Methods

         #region Public Properties
        /// <summary>
        /// get/Set the Obejct based on the passed index
        /// </summary>
        public BELLATORConstant this[int index]
        {
            set { base[index] = value; }
            get { return (BELLATORConstant)base[index]; }
        }          
        
        public BELLATORConstants GetChanges()
        {
            return (BELLATORConstants)base.GetChanges();
        }
        #endregion Public Properties

        #region Public methods

        public BELLATORConstant getConstantName(string constantName)
        {
            // Returns null for a null or unknown name. Names are taken as they were when each item
            // was added, so a later rename is not seen.
            if(constantName!=null&&ConstantName.ContainsKey(constantName))
                return ConstantName[constantName];
            else
                return null;            
        }
        #endregion Pubic methods

        #region Events
               

        void BELLATORConstants_ItemAdded(object sender, EventArgs e)
        {
            BELLATORConstant constant = sender as BELLATORConstant;        
            // Duplicates are skipped, so the first constant added under a given name or ID is the
            // one returned. A constant with a null Name is left out of the name lookup.
            if (constant.Name!=null&&!ConstantName.ContainsKey(constant.Name))
                ConstantName.Add(constant.Name, constant);

            if (!ConstantHash.ContainsKey(constant.ID))
                ConstantHash.Add(constant.ID, constant);
        }

        public BELLATORConstant GetConstantFromID(string sID)
        {
            // Returns null for a null or unknown ID, in the same way as getConstantName.
            if (sID!=null && ConstantHash.ContainsKey(sID))
                return ConstantHash[sID];

            return null;
        }

        #endregion Events
        public override void ClearCache()
        {
            // The base cache is cleared first and then both lookups, so a lookup made right after
            // returns null until items are added again.
            base.ClearCache();
            if (ConstantName != null)
                ConstantName.Clear();            
            if (ConstantHash != null)
                ConstantHash.Clear();
        }
    }
}
