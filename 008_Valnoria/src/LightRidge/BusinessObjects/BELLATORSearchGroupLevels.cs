/*
 * Typed collection of search group levels with a lookup of a level by its LevelID.
 */
using System;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Holds BELLATORSearchGroupLevel items; the ItemAdded handler does nothing.
    /// </summary>
    public class BELLATORSearchGroupLevels : CustomCollection
    {
        public BELLATORSearchGroupLevels() 
        {
            this.ItemType = typeof(BELLATORSearchGroupLevel);
            ItemAdded += new EventHandler(BELLATORSearchGroupLevels_ItemAdded);
        }

        public BELLATORSearchGroupLevel this[int index]
        {
            get { return (BELLATORSearchGroupLevel)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the base GetChanges returns anything other than
        /// this collection type.
        /// </summary>
        public BELLATORSearchGroupLevels GetChanges()
        {
            return (BELLATORSearchGroupLevels)base.GetChanges();
        }

        private void BELLATORSearchGroupLevels_ItemAdded(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Scans the items in order and returns the first whose LevelID equals levelID under
        /// ordinal, case-sensitive string comparison, or null when none matches; the cost grows
        /// linearly with the count.
        /// </summary>
        public BELLATORSearchGroupLevel GetLevelFromID(string levelID)
        {
            foreach (BELLATORSearchGroupLevel searchGroupLevel in this)
            {
                if (searchGroupLevel.LevelID == levelID)
                    return searchGroupLevel;
            }
            return null;
        }
    }
}
