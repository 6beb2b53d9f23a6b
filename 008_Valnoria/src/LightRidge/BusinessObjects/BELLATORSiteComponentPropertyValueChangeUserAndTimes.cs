/*
 * Holds a collection of BELLATORSiteComponentPropertyValueChangeUserAndTime items and answers
 * queries over them by run, property, start time and component. A private two-level index, keyed
 * by run ID and then site component property ID, is filled by the ItemAdded handler and read only
 * by GetSiteComponetValueUAT; every other query walks the whole collection in order. The filtering
 * queries return new collections of this same type, each with its own index, while the name and ID
 * queries return distinct values. Component-based queries resolve each item through the global
 * BELLATORModel property and component lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valnoria;
using Valnoria.Globals;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// public class BELLATORSiteComponentPropertyValueChangeUserAndTimes
    /// </summary>
    public class BELLATORSiteComponentPropertyValueChangeUserAndTimes : CustomCollection
    {
        /// <summary>
        /// Maps run ID to property ID to item. It keeps only the first item added for each pair,
        /// and only the add handler writes it, so the entry does not move when an item's keys
        /// change after it was added.
        /// </summary>
        Dictionary<string, Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTime>> _dictLSCPVUAT;

        /// <summary>
        /// Holds BELLATORSiteComponentPropertyValueChangeUserAndTime items. The query methods mirror the
        /// recording collection one for one, so changes to one usually belong in both.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimes()
        {
            ItemType = typeof(BELLATORSiteComponentPropertyValueChangeUserAndTime);
            _dictLSCPVUAT = new Dictionary<string, Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTime>>();
            ItemAdded += new EventHandler(BELLATORSiteComponentPropertyValueChangeUserAndTime_ItemAdded);
        }

        /// <summary>
        /// Casts the sender to the item type and files it under its RunID and
        /// SiteComponentPropertyID, creating the inner map when a run's first item arrives. Both
        /// keys must be set and non-null before Add, because Dictionary rejects null keys.
        /// </summary>
        private void BELLATORSiteComponentPropertyValueChangeUserAndTime_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchuat = sender as BELLATORSiteComponentPropertyValueChangeUserAndTime;
            Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTime> dictScpvucw = null;
            if (_dictLSCPVUAT.ContainsKey(lscpvchuat.RunID))
            {
                dictScpvucw = _dictLSCPVUAT[lscpvchuat.RunID];
                if (!dictScpvucw.ContainsKey(lscpvchuat.SiteComponentPropertyID))
                {
                    dictScpvucw.Add(lscpvchuat.SiteComponentPropertyID, lscpvchuat);
                }
            }
            else
            {
                dictScpvucw = new Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTime>();
                dictScpvucw.Add(lscpvchuat.SiteComponentPropertyID, lscpvchuat);
                _dictLSCPVUAT.Add(lscpvchuat.RunID, dictScpvucw);
            }
        }
        /// <summary>
        /// Index a BELLATORSiteComponentPropertyValueChangeUserAndTime object
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new BELLATORSiteComponentPropertyValueChangeUserAndTime this[int index]
        {
            // The cast throws InvalidCastException if the base list holds some other type at that
            // position.
            get { return (BELLATORSiteComponentPropertyValueChangeUserAndTime)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSiteComponentPropertyValueChangeUserAndTimes GetChanges()
        {
            // Narrows the base change set to this type. The cast holds only if the base returns an
            // instance of this collection.
            return (BELLATORSiteComponentPropertyValueChangeUserAndTimes)base.GetChanges();
        }

        /// <summary>
        /// Exact string matches on property ID, start time and end time. An end time that differs
        /// only in format, such as '9:00' against '09:00', does not match.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimes FilterSiteComponentsBySiteComponentID
            (string siteCompPropID, string startTime, string endTime)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimes lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchangetime = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (lscpvchangetime.SiteComponentPropertyID == siteCompPropID && lscpvchangetime.StartTime == startTime && lscpvchangetime.EndTime == endTime)
                {
                    lscpvuats.Add(lscpvchangetime);
                }
            }
            return lscpvuats;

        }

        /// <summary>
        /// Resolves the property and component for every item, not only those in the requested run,
        /// and skips items whose references no longer resolve. Names are distinct and in first-seen
        /// order.
        /// </summary>
        public ArrayList GetSiteComponentsByRunID(string runID)
        {
            ArrayList compNames = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchanges.SiteComponentPropertyID);
                // The conditional keeps GetSiteComponentByID from being called when the property
                // lookup fails. Both lookups still run for items of other runs.
                BELLATORSiteComponent siteComponent = lscp == null ? null : BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                if (siteComponent != null && lscpvchanges.RunID == runID && !compNames.Contains(siteComponent.Name))
                {
                    if (siteComponent.Name != null)
                    {
                        compNames.Add(siteComponent.Name);
                    }
                }
            }
            return compNames;
        }

        /// <summary>
        /// Returns all items of the run for one property, duplicates included;
        /// GetSiteComponetValueUAT gives only the first one indexed.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimes GetSCPVChangeUserAndTimesByRunIDandSCPID
            (string runID, string sitecomppropid)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimes lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (lscpvchanges.RunID == runID && lscpvchanges.SiteComponentPropertyID == sitecomppropid)
                {
                    lscpvuats.Add(lscpvchanges);
                }
            }
            return lscpvuats;
        }

        /// <summary>
        /// Returns an empty collection, not null, when no item carries the run ID.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimes GetSCPVChangeUserAndTimesByRunID
            (string runID)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimes lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimes();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (lscpvchanges.RunID == runID)
                {
                    lscpvuats.Add(lscpvchanges);
                }
            }
            return lscpvuats;
        }

        /// <summary>
        /// The first EndTime wins for each StartTime: items (R, 'a', 'b') and (R, 'a', 'c') yield a
        /// single entry, 'a' to 'b'. StartTime must be non-null for every item of the run, since it
        /// becomes a Hashtable key, and the table does not keep insertion order.
        /// </summary>
        public Hashtable GetTimeDetails(string runID)
        {
            Hashtable htTimeDetails = new Hashtable();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (lscpvchanges.RunID == runID && !htTimeDetails.ContainsKey(lscpvchanges.StartTime))
                {
                    htTimeDetails.Add(lscpvchanges.StartTime, lscpvchanges.EndTime);
                }
            }
            return htTimeDetails;
        }

        /// <summary>
        /// Use this rather than the Hashtable keys when order matters: start times come out
        /// distinct and in the order first met.
        /// </summary>
        public ArrayList GetStartTimeList(string runID)
        {
            ArrayList starttimelist = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (lscpvchanges.RunID == runID && !starttimelist.Contains(lscpvchanges.StartTime))
                {
                    starttimelist.Add(lscpvchanges.StartTime);
                }
            }
            return starttimelist;
        }

        /// <summary>
        /// Collects each matching SiteComponentPropertyID once. The comparison with the component
        /// name is exact and case sensitive.
        /// </summary>
        public ArrayList GetSiteComponentPropsByPlantItemandRunID(string plantItemName, string runID)
        {
            ArrayList siteCompProps = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchanges.SiteComponentPropertyID);
                if (lscp != null)
                {
                    BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                    if (siteComponent != null && lscpvchanges.RunID == runID && !siteCompProps.Contains(lscpvchanges.SiteComponentPropertyID)
                        && siteComponent.Name == plantItemName)
                    {
                        siteCompProps.Add(lscpvchanges.SiteComponentPropertyID);
                    }

                }
            }
            return siteCompProps;
        }

        /// <summary>
        /// Covers items of every run. dictSuccessSCP tracks property IDs already placed, so a
        /// property referenced by many items enters its component's list only once. Component names
        /// become dictionary keys and must be non-null. The returned list and the dictionary's keys
        /// hold the same set of names.
        /// </summary>
        public List<string> GetSiteComponentsNameAndProperties(out Dictionary<string, BELLATORSiteComponentProperties> SiteCompPropWithCompName)
        {
            List<string> SiteCompNameWithoutDelete = new List<string>();
            SiteCompPropWithCompName = new Dictionary<string, BELLATORSiteComponentProperties>();
            Dictionary<string, BELLATORSiteComponentProperty> dictSuccessSCP = new Dictionary<string, BELLATORSiteComponentProperty>();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTime lscpvchangeuat = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTime;
                if (!string.IsNullOrEmpty(lscpvchangeuat.SiteComponentPropertyID))
                {
                    BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchangeuat.SiteComponentPropertyID);
                    if (lscp != null)
                    {
                        BELLATORSiteComponent lsc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                        if (lsc != null)
                        {
                            if (!SiteCompNameWithoutDelete.Contains(lsc.Name))
                                SiteCompNameWithoutDelete.Add(lsc.Name);
                            BELLATORSiteComponentProperties lscpProps = null;
                            if (SiteCompPropWithCompName.ContainsKey(lsc.Name))
                            {
                                lscpProps = SiteCompPropWithCompName[lsc.Name];
                            }
                            else
                            {
                                lscpProps = new BELLATORSiteComponentProperties();
                                SiteCompPropWithCompName.Add(lsc.Name, lscpProps);
                            }
                            if (!dictSuccessSCP.ContainsKey(lscp.ID))
                            {
                                lscpProps.Add(lscp);
                                dictSuccessSCP.Add(lscp.ID, lscp);
                            }

                        }
                    }
                }
            }
            return SiteCompNameWithoutDelete;
        }

        /// <summary>
        /// Reads only the index, so it sees the first item added for the pair and returns null when
        /// the run or the property is absent.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTime GetSiteComponetValueUAT(string runID, string lscpID)
        {
            if (_dictLSCPVUAT.ContainsKey(runID))
            {
                Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTime> dictSCPUAT = _dictLSCPVUAT[runID];
                if (dictSCPUAT.ContainsKey(lscpID))
                {
                    return dictSCPUAT[lscpID];
                }
            }
            return null;
        }
    }
}
