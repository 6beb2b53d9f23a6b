using System;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// Typed collection of plant item properties; its items are BELLATORPlantItemProperty.
    /// </summary>
    public class BELLATORPlantItemProperties : CustomCollection
    {
        public BELLATORPlantItemProperties()
        {
            this.ItemType = typeof(BELLATORPlantItemProperty);
        }

        /// <summary>
        /// Return the BELLATORPlantItemProperty object found at specified index 
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>BELLATORPlantItemProperty object</returns>
        public BELLATORPlantItemProperty this[int index]
        {
            get { return (BELLATORPlantItemProperty)base[index]; }
            set { base[index] = value; }
        }

        
        /// <summary>
        /// Get changes on BELLATORPlantItemProperties object since the retrieval of this instance
        /// </summary>
        /// <returns>BELLATORPlantItemProperties object</returns>
        public BELLATORPlantItemProperties GetChanges()
        {
            return (BELLATORPlantItemProperties)base.GetChanges();
        }
    }
}
