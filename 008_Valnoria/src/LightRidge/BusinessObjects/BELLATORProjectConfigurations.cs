using Valnoria.BusinessObjects;


namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Business Objects Collection for the BELLATOR_ProjectConfigurations class
    /// </summary>
    public class BELLATORProjectConfigurations : CustomCollection
    {
        /// <summary>
        /// Items in this collection are BELLATORProjectConfiguration.
        /// </summary>
        public BELLATORProjectConfigurations()
        {
            this.ItemType = typeof(BELLATORProjectConfiguration);
        }
        /// <summary>
        /// Returns the BELLATORProjectConfiguration object at a particular index in the collection
        /// </summary>
        public BELLATORProjectConfiguration this[int index]
        {
            get { return (BELLATORProjectConfiguration)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Method to get the changes that might have occured in the collection
        /// since the last retrieval
        /// </summary>
        /// <returns>BELLATORProjectConfigurations class object</returns>
        public BELLATORProjectConfigurations GetChanges()
        {
            // The base result is cast back to this type, so the base must build an instance of it.
            return (BELLATORProjectConfigurations)base.GetChanges();
        }

       
    }
}
