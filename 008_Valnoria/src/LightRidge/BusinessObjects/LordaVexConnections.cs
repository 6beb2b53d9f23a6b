/*
 * Typed collection of LordaVexConnection objects: the constructor sets ItemType, and the int
 * indexer and GetChanges cast what the base CustomCollection returns to the concrete types.
 */
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class LordaVexConnections : CustomCollection
    {
        public LordaVexConnections()
        {
            ItemType = typeof(LordaVexConnection);
        }

        public new LordaVexConnection this[int index]
        {
            get { return (LordaVexConnection)base[index]; }
            set { base[index] = value; }
        }

        public new LordaVexConnections GetChanges()
        {
            return (LordaVexConnections)base.GetChanges();
        }
    }
}
