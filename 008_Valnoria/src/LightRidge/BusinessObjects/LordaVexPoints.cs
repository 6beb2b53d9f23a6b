/*
 * Two typed collections, each keeping a side dictionary filled from its ItemAdded handler.
 * LordaVexPoints indexes each LordaVexPoint by HistTag, so GetHistPointFromHistTag can return a
 * point or null. LordaVexPointsByHistTag holds LordaVexPointForHistTrend items and stores, per
 * DataSetID, only that item's AverageValueForPeriodEntered, which GetAvgValueFromDataSetID reads.
 * In both classes, ClearHash empties only the dictionary, while ClearCache also clears the base
 * cache.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class LordaVexPoints : CustomCollection
    {
        private Dictionary <string, LordaVexPoint> htPoints = new Dictionary<string, LordaVexPoint>();

        public LordaVexPoints()
        {
            ItemType = typeof(LordaVexPoint);
            ItemAdded += new EventHandler(LordaVexPoints_ItemAdded);
        }

        public new LordaVexPoint this[int index]
        {
            get { return (LordaVexPoint)base[index]; }
            set { base[index] = value; }
        }

        public new LordaVexPoints GetChanges()
        {
            return (LordaVexPoints)base.GetChanges();
        }

        public LordaVexPoint GetHistPointFromHistTag(string histTag)
        {
            if (histTag != null && htPoints.ContainsKey(histTag)) return htPoints[histTag];
            return null;
        }

        /// <summary>
        /// The items stay in the collection, so GetHistPointFromHistTag returns null for them until
        /// they are added again.
        /// </summary>
        public void ClearHash()
        {
            htPoints.Clear();
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (htPoints != null) htPoints.Clear();
        }

        /// <summary>
        /// The sender must be an LordaVexPoint, otherwise p is null and this throws.
        /// </summary>
        private void LordaVexPoints_ItemAdded(object sender, EventArgs e)
        {
            LordaVexPoint p = sender as LordaVexPoint;
            // Points with a null tag, or with a tag already indexed, are skipped, so the first
            // point for each tag stays.
            if (p.HistTag != null && !htPoints.ContainsKey(p.HistTag)) htPoints.Add(p.HistTag, p);
        }
    }

    public class LordaVexPointsByHistTag : CustomCollection
    {
        /// <summary>
        /// The average is stored as it was when the item was added, so a later change to the item's
        /// average does not show here.
        /// </summary>
        private Dictionary<string, string> htPoints = new Dictionary<string, string>();

        public LordaVexPointsByHistTag()
        {
            ItemType = typeof(LordaVexPointForHistTrend);
            ItemAdded += new EventHandler(LordaVexPoints_ItemAdded);
        }

        /// <summary>
        /// The items are LordaVexPointForHistTrend, so this cast to LordaVexPoint throws.
        /// </summary>
        public new LordaVexPoint this[int index]
        {
            get { return (LordaVexPoint)base[index]; }
            set { base[index] = value; }
        }

        public new LordaVexPoints GetChanges()
        {
            return (LordaVexPoints)base.GetChanges();
        }

        public string GetAvgValueFromDataSetID(string dataSetID)
        {
            // A null dataSetID makes ContainsKey throw, and the catch turns that into null, the
            // same answer as for an unknown ID.
            try
            {
                if (htPoints.ContainsKey(dataSetID)) return htPoints[dataSetID];
                return null;
            }
            catch { return null; }
        }

        public void ClearHash()
        {
            htPoints.Clear();
        }

        public override void ClearCache()
        {
            base.ClearCache();
            if (htPoints != null) htPoints.Clear();
        }

        private void LordaVexPoints_ItemAdded(object sender, EventArgs e)
        {
            LordaVexPointForHistTrend p = sender as LordaVexPointForHistTrend;
            // The first item for each DataSetID wins. A null DataSetID throws here, outside any
            // catch.
            if (!htPoints.ContainsKey(p.DataSetID))
                htPoints.Add(p.DataSetID, p.AverageValueForPeriodEntered);

        }
    }
}
