/*
 * Collects BELLATORTuningOverride items and keeps a lookup from a composite text key to each item,
 * filled when CustomCollection raises ItemAdded with the new item as sender. The key joins the
 * start and end times, each formatted with Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC, followed
 * by UserName, PlantItem, Mode and Attribute, with no separators; null strings add nothing.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// It represents the collection of BELLATORTuningOverride.
    /// </summary>
    public class BELLATORTuningOverrides : CustomCollection
    {
        Dictionary<string, BELLATORTuningOverride> tuningOverrideFinder = new Dictionary<string, BELLATORTuningOverride>();
        /// <summary>
        /// Base Constructor.
        /// </summary>
        public BELLATORTuningOverrides()
            : base()
        {
            this.ItemType = typeof(BELLATORTuningOverride);
            this.ItemAdded += new EventHandler(BELLATORTuningOverrides_ItemAdded);
        }

        private void BELLATORTuningOverrides_ItemAdded(object sender, EventArgs e)
        {
            BELLATORTuningOverride tuningOverride;
            string startTime, endTime;
            string sError;

            try
            {
                tuningOverride = sender as BELLATORTuningOverride;
                startTime = tuningOverride.StartTime.ToString(Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC);
                endTime = tuningOverride.EndTime.ToString(Constants.DEFAULT_DATETIMEFORMAT_WITH_24HSEC);
                // The key is built from the item's values at the moment it is added, and only the
                // first item with a given key is kept. Later changes to the item's fields do not
                // re-key it.
                if (!tuningOverrideFinder.ContainsKey(startTime + endTime + tuningOverride.UserName + tuningOverride.PlantItem + tuningOverride.Mode + tuningOverride.Attribute))
                {
                    tuningOverrideFinder.Add(startTime + endTime + tuningOverride.UserName +
                    tuningOverride.PlantItem + tuningOverride.Mode + tuningOverride.Attribute, tuningOverride);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a sender that is not an BELLATORTuningOverride, is swallowed and
                // the item is simply not indexed.
                sError = ex.Message;  
            }
        }

        public BELLATORTuningOverride GetTuningOverrideByParams(string starTime, string endtime, string plantItem, string userName, string mode, string attribute)
        {
            try
            {
                // Callers must pass times already formatted with the same format string, and the
                // arguments are joined in this order. A missing key throws KeyNotFoundException,
                // which is caught so that null is returned.
                return tuningOverrideFinder[starTime + endtime + userName + plantItem + mode + attribute];
            }
            catch (Exception)
            { 
                // no action required
            }
            return null;
        }
    }
}
