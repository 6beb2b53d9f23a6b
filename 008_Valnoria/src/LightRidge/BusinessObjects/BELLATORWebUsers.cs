/*
 * Holds WebUser objects in list order and indexes them by ID in idHash as they are added, so
 * GetBELLATORWebUserFromID finds a user without scanning.
 */
using System;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using System.Collections.Generic;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORWebUsers:CustomCollection
	{
        Dictionary<string, BELLATORWebUser> idHash = new Dictionary<string,BELLATORWebUser>();

        public BELLATORWebUsers()
			: base()
		{
			this.ItemType = typeof(BELLATORWebUser);
			this.ItemAdded += new EventHandler(BELLATORWebUsers_ItemAdded);
		}

        public BELLATORWebUser this[int index]
		{
			get { return (BELLATORWebUser)base[index]; }
			set { base[index] = value; }
		}

        public BELLATORWebUsers GetChanges()
		{
            return (BELLATORWebUsers)(base.GetChanges());
		}

        /// <summary>
        /// A sender that is not a web user is ignored, and a repeated ID keeps the first user. ID
        /// must be non-null at this point, because the dictionary rejects null keys.
        /// </summary>
        private void BELLATORWebUsers_ItemAdded(object sender, EventArgs e)
        {
            BELLATORWebUser user = sender as BELLATORWebUser;
            if (user != null)
            {
                if (!idHash.ContainsKey(user.ID))
                {
                    idHash.Add(user.ID, user);
                }
            }
        }


        public BELLATORWebUser GetBELLATORWebUserFromID(string sID)
        {
            // The null check comes first because ContainsKey throws on a null key. Unknown IDs
            // return null.
            if (sID != null && idHash.ContainsKey(sID))
                return (idHash[sID]);
            else
                return null;
        }
	}
}
