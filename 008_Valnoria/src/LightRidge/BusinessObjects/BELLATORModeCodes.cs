using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Summary description for BELLATORModeCodes.
    /// </summary>
    public class BELLATORModeCodes : CustomCollection
    {
        Dictionary<string, string> modeCodeHash = new Dictionary<string, string>();

        public BELLATORModeCodes()
        {
            ItemType = typeof(BELLATORModeCode);
            ItemAdded += new EventHandler(BELLATORModeCodes_ItemAdded);
        }

        public BELLATORModeCode this[int index]
        {
            get { return (BELLATORModeCode)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Returns the changed records
        /// </summary>
        /// <returns></returns>
        public BELLATORModeCodes GetChanges()
        {
            return (BELLATORModeCodes)base.GetChanges();
        }

        /// <summary>
        /// Looks up the mode associated with a derivation code.
        /// </summary>
        /// <param name="ID">string containing derivation text for this mode</param>
        /// <returns>Mode ID of the mode of associated by this derivation</returns>
        public string GetModeIDFromDerivation(string ID)
        {
            // Returns null for a null or unknown code. Items whose Code changes after being added
            // keep their old key.
            if (ID != null && modeCodeHash.ContainsKey(ID))
                return modeCodeHash[ID];
            else
                return null;
        }

        /// <summary>
        /// Clear cached memory
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (modeCodeHash != null)
                modeCodeHash.Clear();
        }

        /// <summary>
        /// Event handler for ItemAdded.
        /// Update the Hash Table that cache all the modes.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void BELLATORModeCodes_ItemAdded(object sender, EventArgs e)
        {
            // A null Code is never cached. For duplicate codes the first item added keeps the
            // entry.
            BELLATORModeCode itemCode = sender as BELLATORModeCode;
            if (itemCode.Code != null && !modeCodeHash.ContainsKey(itemCode.Code))
                modeCodeHash.Add(itemCode.Code, itemCode.ModeID);
        }
    }
}
