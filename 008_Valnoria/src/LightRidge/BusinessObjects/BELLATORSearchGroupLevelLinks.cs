/*
 * Keeps a typed collection of level links together with a dictionary index keyed by ParentID and
 * ChildID joined with '|'. Handlers wired to the collection's add and delete events keep the index
 * in step, GetLevelLink reads it, and ClearCache empties it alongside the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORSearchGroupLevelLinks : CustomCollection
    {
        /// <summary>
        /// Holds at most one link per key: for parent "A" and child "B" the key is "A|B", and a
        /// later link with the same pair is not indexed.
        /// </summary>
        Dictionary<string, BELLATORSearchGroupLevelLink> _htLevelLinks = new Dictionary<string, BELLATORSearchGroupLevelLink>();

        public BELLATORSearchGroupLevelLinks()
        {
            this.ItemType = typeof(BELLATORSearchGroupLevelLink);
            ItemAdded += new EventHandler(BELLATORSearchGroupLevelLinks_ItemAdded);
            ItemDeleted += new EventHandler(BELLATORSearchGroupLevelLinks_ItemDeleted);
        }

        public BELLATORSearchGroupLevelLink this[int index]
        {
            get { return (BELLATORSearchGroupLevelLink)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORSearchGroupLevelLinks GetChanges()
        {
            return (BELLATORSearchGroupLevelLinks)base.GetChanges();
        }

        public BELLATORSearchGroupLevelLink GetLevelLink(string parentID, string childID)
        {
            // A null ID concatenates as empty text, so a null parent and an empty parent give the
            // same key; a missing key returns null rather than throwing.
            string key = parentID + "|" + childID;
            if (_htLevelLinks.ContainsKey(key))
                return _htLevelLinks[key];
            else
                return null;

        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (_htLevelLinks != null)
                _htLevelLinks.Clear();
        }

        private void BELLATORSearchGroupLevelLinks_ItemAdded(object sender, EventArgs e)
        {
            // Expects the sender to be the added link itself.
            BELLATORSearchGroupLevelLink LevelLink = sender as BELLATORSearchGroupLevelLink;
            if (!_htLevelLinks.ContainsKey(LevelLink.ParentID + "|" + LevelLink.ChildID))
                _htLevelLinks.Add(LevelLink.ParentID + "|" + LevelLink.ChildID, LevelLink);
        }

        void BELLATORSearchGroupLevelLinks_ItemDeleted(object sender, EventArgs e)
        {
            BELLATORSearchGroupLevelLinks collection = sender as BELLATORSearchGroupLevelLinks;
            // The sender is the collection, and the removed link is taken to be the last entry in
            // DeletedItems.
            BELLATORSearchGroupLevelLink LevelLink = collection.DeletedItems[collection.DeletedItems.Count - 1] as BELLATORSearchGroupLevelLink;
            _htLevelLinks.Remove(LevelLink.ParentID + "|" + LevelLink.ChildID);
        }
    }
}
