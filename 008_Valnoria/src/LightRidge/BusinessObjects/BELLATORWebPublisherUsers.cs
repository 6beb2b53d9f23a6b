/*
 * Keeps a list of web publisher users and, beside it, a dictionary that indexes each item by its
 * PublisherUID as it is added. The ItemAdded handler wired in the constructor fills the
 * dictionary, and GetWebPublishUserFromID reads from it without scanning the list.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORWebPublisherUsers : CustomCollection
    {
        private Dictionary<string, BELLATORWebPublisherUser> _webPublisher = new Dictionary<string, BELLATORWebPublisherUser>();
        private Dictionary<string, BELLATORWebPublisherUser> _webPublishDict = new Dictionary<string, BELLATORWebPublisherUser>();
        public BELLATORWebPublisherUsers()
            : base()
        {
            this.ItemType = typeof(BELLATORWebPublisherUser);
            this.ItemAdded += new EventHandler(BELLATORWebPublisherUsers_ItemAdded);            
        }

        public BELLATORWebPublisherUser this[int index]
        {
            get { return (BELLATORWebPublisherUser)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Relies on the base GetChanges returning an instance of this collection type; any other
        /// type makes the cast throw.
        /// </summary>
        public BELLATORWebPublisherUsers GetChanges()
        {
            return (BELLATORWebPublisherUsers)(base.GetChanges());
        }

        public BELLATORWebPublisherUser GetWebPublishUserFromID(string id)
        {          
            try
            {
                // The lookup key is the publisher UID, not the record ID. A null id makes
                // ContainsKey throw, and the catch turns that into a null result.
                if (this._webPublishDict.ContainsKey(id))
                {
                    return _webPublishDict[id];
                }
                else return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Treats the sender as the added item. The first item with a given PublisherUID stays
        /// indexed and later duplicates are left out. A null PublisherUID throws inside the try, so
        /// that item is never indexed. The key is read only once, so changing PublisherUID later
        /// does not move the entry.
        /// </summary>
        public void BELLATORWebPublisherUsers_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORWebPublisherUser pusr = sender as BELLATORWebPublisherUser;
                if (!_webPublishDict.ContainsKey(pusr.PublisherUID))
                    _webPublishDict.Add(pusr.PublisherUID, pusr);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
            }
        }     
    }
}
