/*
 * Typed collection of BELLATORMeasurementSystem items that also exposes a UIUomChanged event and
 * finds the system flagged as the model's unit system.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORMeasurementSystems : CustomCollection
    {

        public BELLATORMeasurementSystems()
        {
            ItemType = typeof(BELLATORMeasurementSystem);
        }


        public BELLATORMeasurementSystem this[int index]
        {
            get { return (BELLATORMeasurementSystem)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Returns the changed records
        /// </summary>
        /// <returns></returns>
        public BELLATORMeasurementSystems GetChanges()
        {
            return (BELLATORMeasurementSystems)base.GetChanges();
        }

        public event EventHandler UIUomChanged;

        public void RaiseUIUomChanged()
        {
            // The null check skips the call when no handler is subscribed; handlers receive this
            // collection as the sender.
            if (UIUomChanged != null)
                UIUomChanged(this, new EventArgs());

        }

        /// <summary>
        /// The Current UOM System used by the model.
        /// </summary>
        /// <returns>Current UOM System, or null if no ModelUOM flag was found</returns>
        public BELLATORMeasurementSystem GetCurrentModelUOM()
        {
            IEnumerator itemEnum = GetEnumerator();
            while (itemEnum.MoveNext())
            {
                BELLATORMeasurementSystem bellatorMS = itemEnum.Current as BELLATORMeasurementSystem;
                // Scans in collection order and returns the first item with ModelUOM set, so if
                // several are flagged the later ones are never returned.
                if (bellatorMS.ModelUOM)
                {
                    return bellatorMS;
                }
            }
            return null;
        }
    }

    
}
