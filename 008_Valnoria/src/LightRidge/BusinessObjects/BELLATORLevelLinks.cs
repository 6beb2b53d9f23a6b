using System.Collections;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Collection class which holds the collection of LevelLink objects.
    /// </summary>
    public class BELLATORLevelLinks : CustomCollection
    {
        /// <summary>
        /// Typed collection of BELLATORLevelLink items.
        /// </summary>
        public BELLATORLevelLinks() : base()
        {
            ItemType=typeof(BELLATORLevelLink);
        }


        public BELLATORLevelLink this[int index]
        {
            get {
                return (BELLATORLevelLink)base[index];
            }
            set {
                base[index]=value;
            }
        }

        /// <summary>
        /// This method returns a collection of LevelLink objects, whose any one of the dirty flag is set to true.
        /// </summary>
        /// <returns></returns>
        public new BELLATORLevelLinks GetChanges()
        {
            return (BELLATORLevelLinks)base.GetChanges();
        }

        /// <summary>
        /// This method returns the links whose parent is the given level
        /// </summary>
       
        public BELLATORLevelLinks GetAllChildLevels(string parentLevelID)
        {
            BELLATORLevelLinks levelLinks = new BELLATORLevelLinks();
            IEnumerator enu = this.GetEnumerator();
            while(enu.MoveNext())
            {
                BELLATORLevelLink levelLink = enu.Current as BELLATORLevelLink;
                if(levelLink.ParentID == parentLevelID)
                {
                    levelLinks.Add(levelLink);
                }
            }
            return levelLinks;
        }

    }
}
