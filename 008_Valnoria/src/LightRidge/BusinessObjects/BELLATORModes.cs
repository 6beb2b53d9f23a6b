/*
 * Typed collection of BELLATORMode items that keeps two lookup tables, one by ModeId and one by
 * ModeName. The ItemAdded handler fills them as items are added, and ClearCache empties them.
 * GetModeByID and GetModeByName read those tables, while GetModeByType scans the items. Nothing in
 * the class raises ModesChanged except RaiseChangeOfModes.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORModes.
    /// </summary>
    public class BELLATORModes : CustomCollection
    {
        public BELLATORModes()
        {
            ItemType = typeof(BELLATORMode);
            ItemAdded += new EventHandler(BELLATORModes_ItemAdded);
        }

        public BELLATORMode this[int index]
        {
            get { return (BELLATORMode)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Returns the changed records
        /// </summary>
        /// <returns></returns>
        public BELLATORModes GetChanges()
        {
            return (BELLATORModes)base.GetChanges();
        }

        public BELLATORMode GetModeByID(string ID)
        {
            // Lookups go through the table, so a mode whose ModeId changed after it was added is
            // still found under its old key; null or unknown IDs return null.
            if (ID != null && _modeFinder.ContainsKey(ID))
                return _modeFinder[ID];
            else
                return null;
        }

        public BELLATORMode GetModeByType(string typeID)
        {
            // Returns the first mode, in collection order, whose ModeTypeID equals typeID, or null
            // when none matches or the scan throws.
            try
            {
                IEnumerator itemEnum = GetEnumerator();
                while (itemEnum.MoveNext())
                {
                    BELLATORMode mode = itemEnum.Current as BELLATORMode;
                    if (mode.ModeTypeID == typeID)
                        return mode;
                }
            }
            catch
            {
                return null;
            }
            return null;
        }
        public BELLATORMode GetModeByName(string name)
        {
            if (name != null && _modeFinderByName.ContainsKey(name))
                return _modeFinderByName[name];
            else
                return null;
        }

        /// <summary>
        /// Event handler for items in list updated.
        /// </summary>
        public event EventHandler ModesChanged;
        

        /// <summary>
        /// Raises the ModesChanged event.
        /// </summary>
        public void RaiseChangeOfModes()
        {
            if (ModesChanged != null)
                ModesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Both tables compare keys case-sensitively, so "Edit" and "edit" are separate names.
        /// </summary>
        Dictionary<string, BELLATORMode> _modeFinder = new Dictionary<string, BELLATORMode>();
        Dictionary<string, BELLATORMode> _modeFinderByName = new Dictionary<string, BELLATORMode>();

        /// <summary>
        /// Clear cached memory
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (_modeFinder != null) _modeFinder.Clear();
            if (_modeFinderByName != null) _modeFinderByName.Clear();
        }

        /// <summary>
        /// When an item is added update the look up tables.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BELLATORModes_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORMode mode = sender as BELLATORMode;
                // A null key, or one already present, is skipped, so the first mode with a given
                // ID or name wins. Any exception, including one from a sender that is not a mode,
                // is swallowed and leaves the item unindexed.
                if (mode.ModeId != null && !_modeFinder.ContainsKey(mode.ModeId))
                    _modeFinder.Add(mode.ModeId, mode);

                if (mode.ModeName != null && !_modeFinderByName.ContainsKey(mode.ModeName))
                    _modeFinderByName.Add(mode.ModeName, mode);
            }
            catch (Exception)
            {
            }
        }
    }
}
