using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection of BELLATORMode items indexed both by ModeId and by ModeName. For duplicate keys the
    /// first item added wins in each index.
    /// </summary>
    public class BELLATORDefinedModes : CustomCollection
    {
        Dictionary<String, BELLATORMode> _modeFinder = new Dictionary<String, BELLATORMode>();
        Dictionary<String, BELLATORMode> _modeFinderByName = new Dictionary<String, BELLATORMode>();

        public BELLATORDefinedModes()
            : base()
        {
            this.ItemType = typeof(BELLATORMode);
            this.ItemAdded += new EventHandler(BELLATORModes_ItemAdded);
        }

        // C# v1.x indexers for us C# v2.0 guys
        public new BELLATORMode this[int index]
        {
            get { return (BELLATORMode)base[index]; }
            set { base[index] = value; }
        }

        // C# v2.0 features
        // get rid of explicit casting of objects
        public new BELLATORModes GetChanges()
        {
            // The base result is cast to BELLATORModes, not to this class, so it throws unless the base
            // returns an BELLATORModes.
            return (BELLATORModes)base.GetChanges();
        }

        // find mode from repository by ID
        public BELLATORMode GetModeByID(String ID)
        {
            if (ID != null)
            {
                if (_modeFinder.ContainsKey(ID))
                    return _modeFinder[ID];
                else
                    return null;
            }

            return null;
        }

        /// <summary>
        /// The lookup is case-sensitive, so a name is found only with exactly the same letters.
        /// </summary>
        public BELLATORMode GetModeByName(String name)
        {
            if (name != null)
            {
                if (_modeFinderByName.ContainsKey(name))
                    return _modeFinderByName[name];
                else
                    return null;
            }

            return null;
        }

        public event EventHandler ModesChanged;

        // raises change of modes to all clients.
        public void RaiseChangeOfModes()
        {
            // Subscribers are notified only when this is called explicitly; adding or clearing
            // items does not raise the event.
            if (ModesChanged != null)
                ModesChanged(this, new EventArgs());
        }

        // call if you changed the functionalities and features of this repository
        public override void ClearCache()
        {
            // Both name and ID indexes are emptied along with the base cache, keeping them in
            // step.
            base.ClearCache();

            if (_modeFinder != null)
                _modeFinder.Clear();
            if (_modeFinderByName != null)
                _modeFinderByName.Clear();
            
        }

        private void BELLATORModes_ItemAdded(Object sender, EventArgs e)
        {
            // Any exception, such as a sender that is not an BELLATORMode, is caught and dropped, so
            // the item stays in the list but may be missing from one or both indexes.
            try
            {
                BELLATORMode mode =
                    sender as BELLATORMode;

                if (mode.ModeId != null)
                {
                    if (!_modeFinder.ContainsKey(mode.ModeId))
                        _modeFinder.Add(mode.ModeId, mode);
                }

                // The name index is filled independently, so a mode with a null ID can still be
                // found by name.
                if (mode.ModeName != null)
                {
                    if (!_modeFinderByName.ContainsKey(mode.ModeName))
                        _modeFinderByName.Add(mode.ModeName, mode);
                }
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
            }
        
        }
        }
}
