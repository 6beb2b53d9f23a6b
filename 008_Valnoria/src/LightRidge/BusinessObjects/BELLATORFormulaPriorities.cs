/*
 * Typed collection of BELLATORFormulaPriority records: the constructor sets the base item type and
 * subscribes an ItemAdded handler with an empty body, and the indexer and GetChanges cast the base
 * results to the priority types.
 */
using System;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORFormulaPriorities : CustomCollection
    {
        public BELLATORFormulaPriorities()
        {
            this.ItemType = typeof(BELLATORFormulaPriority);
            this.ItemAdded += new EventHandler(BELLATORFormulaPriorities_ItemAdded);
        }

        void BELLATORFormulaPriorities_ItemAdded(object sender, EventArgs e)
        {
           
        }


        public new BELLATORFormulaPriority this[int index]
        {
            get { return (BELLATORFormulaPriority)base[index]; }
            set { base[index] = value; }
        }
        public new BELLATORFormulaPriorities GetChanges()
        {
            return (BELLATORFormulaPriorities)base.GetChanges();
        }
    }
}
