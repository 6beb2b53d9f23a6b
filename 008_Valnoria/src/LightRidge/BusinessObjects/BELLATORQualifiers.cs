/*
 * Typed collection of qualifiers with two lookup caches, one by QualifierID and one by Name. Both
 * are filled from the base collection's ItemAdded event and emptied by ClearCache. The lookup
 * methods read only these dictionaries and never scan the collection.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORQualifiers : CustomCollection
    {
        #region "Created for Object Caching"

        /// <summary>
        /// Keys are the QualifierID each item had when it was added; changing an item's ID later
        /// does not move its entry.
        /// </summary>
        Dictionary<string, BELLATORQualifier> QualifierHash = new Dictionary<string, BELLATORQualifier>();
        /// <summary>
        /// Keys are item names as they were when added; the match is exact and case-sensitive.
        /// </summary>
        Dictionary<string, BELLATORQualifier> QualifierName = new Dictionary<string, BELLATORQualifier>();
        #endregion

        public BELLATORQualifiers()
        {
            this.ItemType = typeof(BELLATORQualifier);
            // The handler takes the sender as the added item, so the caches are only filled for
            // additions that raise this event.
            this.ItemAdded += new EventHandler(BELLATORQualifiers_ItemAdded);
        }

        public BELLATORQualifier this[int index]
        {
            get
            {
                return (BELLATORQualifier)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
        // Returns the changes as the derived collection type.
        
        public new BELLATORQualifiers GetChanges()
        {
            return (BELLATORQualifiers)base.GetChanges();
        }

        private void BELLATORQualifiers_ItemAdded(object sender, EventArgs e)
        {
            BELLATORQualifier custUser = sender as BELLATORQualifier;
            // Blank or whitespace IDs are not cached. For a duplicate ID the first item stays, and
            // later ones are not indexed.
            if (custUser.QualifierID != null && custUser.QualifierID.Trim() != "" && !QualifierHash.ContainsKey(custUser.QualifierID))
                QualifierHash.Add(custUser.QualifierID, custUser);
            // Null names are skipped, but an empty name is cached. A duplicate name keeps the
            // first item.
            if (custUser.Name != null) 
                if(!QualifierName.ContainsKey(custUser.Name))
               QualifierName.Add(custUser.Name, custUser);
        }

        /// <summary>
        /// Returns null for a null ID or an ID not in the cache.
        /// </summary>
        public BELLATORQualifier getQualifierObjectForQualifierID(string QualifierID)
        {
            if (QualifierID != null && QualifierHash.ContainsKey(QualifierID))
                return QualifierHash[QualifierID];
            else
                return null;
            
        }

        /// <summary>
        /// Returns null for a null name or a name not in the cache.
        /// </summary>
        public BELLATORQualifier getQualifierFromName(string QualifiersName)
        {
            if (QualifiersName != null && QualifierName.ContainsKey(QualifiersName))
                return QualifierName[QualifiersName];
            else
                return null;
        }

        /// <summary>
        /// Both dictionaries are cleared after the base cache, so they cannot return items the base
        /// collection has dropped.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();

            if (QualifierHash != null)
                QualifierHash.Clear();

            if (QualifierName != null)
                QualifierName.Clear();
        }



    }
}
