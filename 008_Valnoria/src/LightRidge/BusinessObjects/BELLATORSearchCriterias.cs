/*
 * Holds BELLATORSearchCriteria objects and keeps a dictionary from ID to criterion, filled by the
 * ItemAdded handler the constructor subscribes, so GetSearchCriteriaByID can find an entry without
 * a scan. The filter methods each build a new collection with its own dictionary. One drops
 * entries whose ID is "0", and two keep the entries the current user may read or change, checked
 * through BELLATORModel's search group levels and view sharings. ClearCache empties the dictionary
 * along with the base cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORSearchCriterias: CustomCollection
	{
        /// <summary>
        /// Keyed by the ID each item had when it was added, so an ID changed later leaves the old
        /// key in place. Items with null or blank IDs are not indexed.
        /// </summary>
        private Dictionary<string, BELLATORSearchCriteria> searchHash = new Dictionary<string, BELLATORSearchCriteria>();

		public BELLATORSearchCriterias()
		{
			this.ItemType = typeof(BELLATORSearchCriteria);
            this.ItemAdded += new EventHandler(BELLATORSearchCriterias_ItemAdded);
		}

		public BELLATORSearchCriteria this[int index]
		{
			get
			{
				return (BELLATORSearchCriteria)base[index];
			}

			set
			{
				base[index] = value;
			}
		}

		public new BELLATORSearchCriterias GetChanges()
		{
			return (BELLATORSearchCriterias)base.GetChanges();
		}

        public BELLATORSearchCriteria GetSearchCriteriaByID(string ID)
        {
            // The null check matters because Dictionary.ContainsKey throws ArgumentNullException
            // on a null key. Lookups are case-sensitive ordinal matches.
            if (ID != null && searchHash.ContainsKey(ID))
                return searchHash[ID];
            else
                return null;                                   
        }       

        public BELLATORSearchCriterias GetSearchCriteriasWithoutNewQuery()
        {
            BELLATORSearchCriterias newCriteriaList = new BELLATORSearchCriterias();

            foreach (BELLATORSearchCriteria searchCriteria in this)
            {
                if(searchCriteria.ID != "0")
                    newCriteriaList.Add(searchCriteria);
            }
            return newCriteriaList;
        }

        /// <summary>
        /// Entries with ID "0" are always kept. For the others, if a group level exists for the ID
        /// and a sharing record exists for the current user and that level's LevelID, only
        /// ReadPermission decides, even for the owner. With no sharing record, or no level at all,
        /// the entry is kept only when its UserID equals the current user's.
        /// </summary>
        public BELLATORSearchCriterias FilterForUser()
        {
            BELLATORSearchCriterias newCriteriaList = new BELLATORSearchCriterias();

            foreach(BELLATORSearchCriteria searchCriteria in this)
            {
                if (searchCriteria.ID != "0")
                {
					BELLATORSearchGroupLevel viewLevel = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(searchCriteria.ID);

					/*
					 * The condition is true if the view has some level of sharing defined.
					 * If the particular user has a read permission, then the view shuld be be present in the list.
					 */
					if (viewLevel != null)
					{
						string viewID = viewLevel.LevelID;
						string userID = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
						BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(userID, viewID);

						if (viewSharing != null)
						{
							if (viewSharing.ReadPermission)
								newCriteriaList.Add(searchCriteria);
						}
						else if (searchCriteria.UserID == userID)
						{
							newCriteriaList.Add(searchCriteria);
						}
					}
					else if (searchCriteria.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID)
					{
						newCriteriaList.Add(searchCriteria);
					}
                }
                else
                    newCriteriaList.Add(searchCriteria);
            }
            return newCriteriaList;
        }

		/// <summary>
		/// Same rules as FilterForUser, except that a sharing record is judged by ChangePermission
		/// instead of ReadPermission.
		/// </summary>
		public BELLATORSearchCriterias FilterForUserByUserID()
		{
			BELLATORSearchCriterias newCriteriaList = new BELLATORSearchCriterias();

			foreach (BELLATORSearchCriteria searchCriteria in this)
			{
				if (searchCriteria.ID != "0")
				{
					BELLATORSearchGroupLevel viewLevel = BELLATORModel.ChildModel.SearchGroupLevels.GetLevelFromID(searchCriteria.ID);

					/*
					 * The condition is true if the view has some level of sharing defined.
					 * If the particular user has a change permission, then the view shuld be be present in the list.
					 */
					if (viewLevel != null)
					{
						string viewID = viewLevel.LevelID;
						string userID = BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID;
						BELLATORViewSharing viewSharing = BELLATORModel.ChildModel.ViewSharings.GetViewSharingByUserIDAndViewID(userID, viewID);

						if (viewSharing != null)
						{
							if (viewSharing.ChangePermission)
								newCriteriaList.Add(searchCriteria);
						}
						else if (searchCriteria.UserID == userID)
						{
							newCriteriaList.Add(searchCriteria);
						}
					}
					else if (searchCriteria.UserID == BELLATORModel.DatabaseManagerObj.AccessControlModel.UserID)
					{
						newCriteriaList.Add(searchCriteria);
					}
				}
				else
					newCriteriaList.Add(searchCriteria);
			}
			return newCriteriaList;
		}

        /// <summary>
        /// After this call GetSearchCriteriaByID returns null for every ID until items are added
        /// again.
        /// </summary>
        public override void ClearCache()
        {
            base.ClearCache();
            if (searchHash != null)
                searchHash.Clear();
        }

        /// <summary>
        /// sender is cast with "as", so a sender that is not BELLATORSearchCriteria gives null and fails
        /// at item.ID. When IDs repeat, the first item added wins.
        /// </summary>
        void BELLATORSearchCriterias_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSearchCriteria item = sender as BELLATORSearchCriteria;
            if (item.ID != null && item.ID.Trim() != "")
            {
                if (!searchHash.ContainsKey(item.ID))
                {
                    searchHash.Add(item.ID, item);
                }
            }
        }
	}
}
