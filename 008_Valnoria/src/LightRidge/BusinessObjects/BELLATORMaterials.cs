using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of BELLATORMaterial. The casts assume only BELLATORMaterial items are stored.
    /// </summary>
    public class BELLATORMaterials : CustomCollection
    {
        public BELLATORMaterials()
        {
            ItemType = typeof(BELLATORMaterial);
        }
        public BELLATORMaterial this[int index]
        {
            get { return (BELLATORMaterial)base[index]; }
            set { base[index] = value; }

        }

        /// <summary>
        /// Returns the base change set cast to the typed collection.
        /// </summary>
        public BELLATORMaterials GetChanges()
        {
            return (BELLATORMaterials)base.GetChanges();
        }
    }
}
