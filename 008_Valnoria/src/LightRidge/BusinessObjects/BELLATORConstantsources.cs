using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORConstantsource records; ItemType tells the base collection what it
    /// holds.
    /// </summary>
    public class BELLATORConstantsources : CustomCollection
    {

        public BELLATORConstantsources()
            : base()
        {
            this.ItemType = typeof(BELLATORConstantsource);
        }

        public new BELLATORConstantsource this[int index]
        {
            get { return (BELLATORConstantsource)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Hides the base method only to cast its result to this collection type.
        /// </summary>
        public new BELLATORConstantsources GetChanges()
        {
            return (BELLATORConstantsources)base.GetChanges();
        }
    }
}
