/*
 * Collects BELLATORDetailsForWebApp records and indexes them by user ID as they are added, so the
 * per-user lookup needs no scan. The constructor sets the item type for the base collection and
 * subscribes to its ItemAdded event. The handler treats the sender as the added item and files it
 * in a dictionary keyed by UserID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORDetailsForWebApps : CustomCollection
    {
        private Dictionary<string, BELLATORDetailsForWebApp> _detWebAppDict = new Dictionary<string, BELLATORDetailsForWebApp>();
        System.Collections.Hashtable detWebAppHas = new Hashtable();

        private Dictionary<string, BELLATORDetailsForWebApp> _detWebAppFinderDictionary = new Dictionary<string, BELLATORDetailsForWebApp>();

        public BELLATORDetailsForWebApps()
        {
            this.ItemType = typeof(BELLATORDetailsForWebApp);
            this.ItemAdded += new EventHandler(BELLATORDetailsForWebApps_ItemAdded);
        }

        private void BELLATORDetailsForWebApps_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORDetailsForWebApp tag = sender as BELLATORDetailsForWebApp;
                // A later record with the same UserID is not stored, so the first one added for a
                // user stays indexed; a null UserID makes ContainsKey throw, and the catch below
                // leaves that item out of the index.
                if (!_detWebAppDict.ContainsKey(tag.UserID))
                    _detWebAppDict.Add(tag.UserID, tag);

            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }
        #region ' Collection Overrides '
        public new BELLATORDetailsForWebApps GetChanges()
        {
            return (BELLATORDetailsForWebApps)base.GetChanges();
        }

        public BELLATORDetailsForWebApp GetWebAppDetailForCurrentTimeandUID(string uid)
        {
            try
            {
                // Returns null when the user has no indexed record.
                if (_detWebAppDict.ContainsKey(uid))
                {
                    return _detWebAppDict[uid];
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        #endregion ' Collection Overrides '
    }
}
