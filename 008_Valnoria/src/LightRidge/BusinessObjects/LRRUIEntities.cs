/*
 * Collects LRRUIEntity items and indexes them by ItemName for lookup, filling the index when
 * CustomCollection raises ItemAdded with the new item as sender. The typed indexer and GetChanges
 * cast the base collection's results to LRRUIEntity and LRRUIEntities.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
    public class LRRUIEntities : CustomCollection
    {
        private Dictionary<string, LRRUIEntity> dictUIEntities = new Dictionary<string, LRRUIEntity>();

        #region Constructor

        /// <summary>
        /// Base Constructor.
        /// </summary>
        public LRRUIEntities()
            : base()
        {
            this.ItemType = typeof(LRRUIEntity);
            this.ItemAdded += new EventHandler(LRRUIEntities_ItemAdded);
        }
        #endregion

        private void LRRUIEntities_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                LRRUIEntity bellatorUIEntitity = sender as LRRUIEntity;
                // Only the first entity with a given ItemName is indexed, and the name is read at
                // add time, so later renames are not reflected. A null ItemName, or a sender of
                // another type, throws here; the exception is swallowed and the item stays
                // unindexed.
                if (!dictUIEntities.ContainsKey(bellatorUIEntitity.ItemName))
                {
                    dictUIEntities.Add(bellatorUIEntitity.ItemName, bellatorUIEntitity);
                }
            }
            catch (Exception ex)
            {
                string ss = ex.Message;
            }
        }


        #region Properties

        /// <summary>
        /// Gets the LRRUIEntity object from the given index.
        /// </summary>
        /// <param name="index">Zero Based position</param>
        /// <returns>LRRUIEntity object</returns>
        public new LRRUIEntity this[int index]
        {
            get
            {
                return (LRRUIEntity)base[index];
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Gets the modified from all the LRRUIEntity objects from the collection.
        /// </summary>
        /// <returns>Collection of LRRUIEntity objects</returns>
        public new LRRUIEntities GetChanges()
        {
            // The cast requires base.GetChanges to return an LRRUIEntities instance.
            return (LRRUIEntities)base.GetChanges();
        }

        public LRRUIEntity GetUIEntityByName(string name)
        {
            // name must not be null, since Dictionary.ContainsKey throws ArgumentNullException for
            // a null key. An unknown name returns null.
            if (dictUIEntities.ContainsKey(name))
            {
                return dictUIEntities[name];
            }
            return null;
        }

        #endregion
    }
}
