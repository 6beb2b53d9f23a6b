/*
 * Maps an aggregate's properties to symbol bindings. GetDataSource lists the properties an
 * aggregate offers, and GetSelectedProperties matches a property table's bound entries to items in
 * a collection. AddSelection and UpdateSelection keep _selectedProps parallel to a caller's index
 * list, so slot i of one matches slot i of the other. An empty slot holds "Null" in the list and a
 * placeholder item named "NullValue" in the selection. AddSelection must build this alignment
 * before index-based calls are made.
 */
using System;
using Valnoria.LightRidge.BusinessObjects;
using System.Collections;
using Valnoria.BusinessObjects;
using Valnoria.Lightridge.LRRUI;
using System.ComponentModel;
using Valnoria.Utils.MessageLogger;
using PropertySpec = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag.PropertySpec;
using PropertyBag = Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.LightRidge.PEAdvisor
{
    public class AggregatesMapping : ISymbolPropertiesMapping
    {
        /// <summary>
        /// Selected items in slot order; this class only appends to it or swaps single slots and
        /// never clears it, so each AddSelection call adds to what earlier calls left.
        /// </summary>
        BELLATORPlantItemProperties _selectedProps = new BELLATORPlantItemProperties();

        #region ISymbolPropertiesMapping Members

        /// <summary>
        /// Returns a table keyed by item ID holding the items of customCollection that match a
        /// bound property by both ID and Name; specs in other categories, and ones whose object
        /// reference finds no aggregate property, are skipped.
        /// </summary>
        public Hashtable GetSelectedProperties(PropertyTable pt, CustomCollection customCollection)
        {
            PropertyTable properties = pt;

            Hashtable husBProperties = new Hashtable();
            PropertyBag.PropertySpecCollection pc = pt.Properties;
            
            foreach (PropertySpec ps in pc)
            {
                if (ps.Category == "Bound Properties")
                {
                    BELLATORAggregateProperty property = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(ps.ObjectRef.ToString());
                    if (property != null)
                    {
                        foreach (BELLATORPlantItemProperty p in customCollection)
                        {
                            if (p.ID == property.ID && p.Name == property.Name)
                            {
                                // The first matching item for an ID is kept; later items with the
                                // same ID are not added.
                                if (!husBProperties.ContainsKey(p.ID))
                                {
                                    husBProperties.Add(p.ID, p);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return husBProperties;
        }

        /// <summary>
        /// Appends exactly one item per entry of arryPropIndex, so the selection grows by its
        /// count. For ["A","Null"] with A in the collection, the selection gains A and then a
        /// "NullValue" item. A null list adds nothing.
        /// </summary>
        public void AddSelection(object collection, ArrayList arryPropIndex)
        {
            BELLATORPlantItemProperties sbPlantItemCollection = collection as BELLATORPlantItemProperties; 
            if (arryPropIndex != null)
            {
                for (int i = 0; i < arryPropIndex.Count; i++)
                {
                    if (arryPropIndex[i].ToString() == "Null")
                    {
                        BELLATORPlantItemProperty p = new BELLATORPlantItemProperty();
                        p.Name = "NullValue";
                        _selectedProps.Add(p);
                    }
                    else
                    {
                        // An ID with no match in the collection gets a "NullValue" placeholder, so
                        // later selections stay in line with their indexes.
                        bool found = false;
                        foreach (BELLATORPlantItemProperty p in sbPlantItemCollection)
                        {
                            if (p.ID == arryPropIndex[i].ToString())
                            {
                                _selectedProps.Add(p);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            BELLATORPlantItemProperty p = new BELLATORPlantItemProperty();
                            p.Name = "NullValue";
                            _selectedProps.Add(p);
                        }
                    }
                }
            }
        }

        public CustomCollection SelectedProperties
        {
            get 
            {
                return _selectedProps; 
            }
        }

        /// <summary>
        /// Toggles one property in the selection. If its ID is already in the list, that slot
        /// becomes "Null" and its item a placeholder; otherwise the property fills the first "Null"
        /// slot, and with no such slot nothing changes. With ["A","Null","C"], adding B gives
        /// ["A","B","C"], while adding A gives ["Null","Null","C"].
        /// </summary>
        public void UpdateSelection(object obj, ArrayList arryPropIndex)
        {
            BELLATORPlantItemProperty prop = null;
            try
            {
                prop = obj as BELLATORPlantItemProperty;
            }
            catch (System.Exception ex)
            {
                Logger.LogMessage(typeof(SiteCompPropHistorianMapping), "MappingWithoutPET:" + ex.Message, Logger.Level.ERROR);
                return;
            }
            
            // prop is null when obj is not an BELLATORPlantItemProperty, so this line then throws.
            if (arryPropIndex.Contains(prop.ID))
            {
                int index = arryPropIndex.IndexOf(prop.ID);
                arryPropIndex[index] = "Null";

                // Removing and then inserting at the same index swaps the item in place, so later
                // slots stay aligned with the list.
                _selectedProps.RemoveAt(index);

                BELLATORPlantItemProperty p = new BELLATORPlantItemProperty();
                p.Name = "NullValue";
                _selectedProps.Insert(index, p);
            }
            else
            {
                for (int i = 0; i < arryPropIndex.Count; i++)
                {
                    if (arryPropIndex[i].ToString() == "Null")
                    {
                        arryPropIndex[i] = prop.ID;
                        _selectedProps.RemoveAt(i);
                        _selectedProps.Insert(i, prop);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Throws for an index outside the selection; an empty slot returns "NullValue".
        /// </summary>
        public string GetSelectedPropertyNameByIndex(int index)
        {
            return _selectedProps[index].Name;
        }

        /// <summary>
        /// Builds a new list from the aggregate with the given ID, taking only properties whose
        /// ModeID is true; an unknown ID yields an empty list.
        /// </summary>
        public BELLATORPlantItemProperties GetDataSource(string siteItemID)
        {
            BELLATORAggregates aggregates = BELLATORModel.AggregatesObj;
            BELLATORAggregate aggregate = aggregates.GetAggregateFromID(siteItemID);
            BELLATORPlantItemProperties allObjects = new BELLATORPlantItemProperties();
            if (aggregate != null)
            {
                foreach (BELLATORAggregateProperty property in aggregate.AggregateProperties)
                {
                    if (property.ModeID)
                    {
                        BELLATORPlantItemProperty p = new BELLATORPlantItemProperty();

                        // The property's ID fills ID, PropertyID and SerializedID alike.
                        p.ID = property.ID;
                        p.PropertyID = property.ID;
                        p.Name = property.Name;
                        p.Description = property.Description;
                        p.SerializedID = property.ID;
                        if (property.ConditionalFormatXML != null) p.CondFormatsObj = property.ConditionalFormatsObj;
                        allObjects.Add(p);
                        p = null;
                    }
                }
            }
            // SortColumn is set before Sort so the list comes back ordered by Name.
            allObjects.SortColumn = "Name";
            allObjects.Sort();
            return allObjects;
        }
        #endregion
    }
}
