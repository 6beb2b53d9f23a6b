using System;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using System.Collections.Generic;
using Enums = Valnoria.Globals.Enums;


namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
    /// Collection class which holds the collection of Level objects.
	/// </summary>
    public class BELLATORLevels : CustomCollection
	{
        #region "Properties Declaration"

        /// <summary>
        /// LevelsHash is keyed by LevelID and LevelsName by Name; both are filled only through
        /// ItemAdded and emptied by ClearCache.
        /// </summary>
        private Dictionary<string, BELLATORLevel> LevelsHash = new Dictionary<string, BELLATORLevel>();
        private Dictionary<string, BELLATORLevel> LevelsName = new Dictionary<string, BELLATORLevel>();

        #endregion

        /// <summary>
        /// Constructor. Also handles the Item Adding event.
        /// </summary>
        public BELLATORLevels() : base()
		{
			ItemType=typeof(BELLATORLevel);
			// The lookup dictionaries depend on this handler; the sender is cast to BELLATORLevel, so
			// every added item must be a level.
			base.ItemAdded+=new EventHandler(BELLATORLevels_ItemAdded);
		}

        /// <summary>
        /// Indexer Property.
        /// </summary>
        public BELLATORLevel this[int index]
		{
			get {
				return (BELLATORLevel)base[index];
			}
			set {
				base[index]=value;
			}
		}

        /// <summary>
        /// This method returns a collection of Level objects, whose any one of the dirty flag is set to true.
        /// </summary>
        /// <returns></returns>
        public new BELLATORLevels GetChanges()
		{
			return (BELLATORLevels)base.GetChanges();
		}

        /// <summary>
        /// Gets the Level Name
        /// </summary>
        /// <param name="levl"></param>
        /// <param name="levelName"></param>
        /// <returns></returns>
        public bool FindLevelByLevelName(BELLATORLevel levl, string levelName)
        {
            bool bret = false;
            try
            {
                if (levl != null)
                {
                    IEnumerator enu = this.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        BELLATORLevel lvel = enu.Current as BELLATORLevel;
                        if (lvel.LevelID != levl.LevelID)
                        {
                            if (lvel.Name == levl.Name)
                            {
                                bret = true;
                                break;
                            }
                        }
                    }
                }
                else if (LevelsName.ContainsKey(levelName))
                {
                    BELLATORLevel lvel = LevelsName[levelName];
                    // Names are compared in upper case and match only when the level is not deleted.
                    if (lvel.Name.ToUpper() == levelName.ToUpper() && lvel.ObjectState != Enums.DBOperation.Deleted)
                    {
                        bret = true;
                    }
                }
            }
            catch
            {
                return bret;
            }
            return bret;
        }
        /// <summary>
        /// Gets the level object based on LevelID
        /// </summary>
        /// <param name="sLevelID"></param>
        /// <returns></returns>
        public BELLATORLevel getLevelByLevelID(string sLevelID)
        {
            // A null ID returns null instead of reaching ContainsKey, which throws on a null key.
            if (sLevelID != null && LevelsHash.ContainsKey(sLevelID))
                return LevelsHash[sLevelID];
            else
                return null;
        }

        /// <summary>
        /// Event to handle collection item added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BELLATORLevels_ItemAdded(object sender, EventArgs e)
        {
            BELLATORLevel levl = sender as BELLATORLevel;
            // When a LevelID is added twice, the first object stays in the map.
            if (!LevelsHash.ContainsKey(levl.LevelID))
                LevelsHash.Add(levl.LevelID, levl);
            // Levels without a name are indexed by ID only.
            if (levl.Name != null)
            {
                if (!LevelsName.ContainsKey(levl.Name))
                    LevelsName.Add(levl.Name, levl);
                else
                {
                    BELLATORLevel sLevlInHash = LevelsName[levl.Name];
                    // A newly inserted level takes over a name only when the level holding it is
                    // marked deleted; in every other case the existing entry is kept.
                    if (levl.ObjectState == Enums.DBOperation.Insert)
                    {
                        if (sLevlInHash.ObjectState == Enums.DBOperation.Deleted)
                        {
                            LevelsName.Remove(sLevlInHash.Name);
                            // The key is free only after the deleted holder is removed.
                            LevelsName.Add(levl.Name, levl);
                        }
                    }
                   
                }
            }
        }
        /// <summary>
        /// Clear Memory
        /// </summary>
        public override void ClearCache()
        {
            // The dictionaries are cleared together with the base cache so that lookups don't
            // return objects removed from it.
            base.ClearCache();
            if (LevelsName != null)
                LevelsName.Clear();
            if (LevelsHash != null)
                LevelsHash.Clear();
        }
	}
}
