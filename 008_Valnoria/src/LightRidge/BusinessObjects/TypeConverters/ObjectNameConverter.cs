/*
 * Supplies the drop-down list and the string conversion for a property that names a site item or
 * an aggregate. LoadValues picks the list by the static BELLATORTypeConverter.SymbolType and
 * filters it by the static MasterID, so both must be set before the converter is built or queried.
 * ConvertFrom turns a chosen display name back into the matching SiteItem by searching the same
 * list. It therefore depends on whichever list was loaded last. Exclusive standard values restrict
 * input to the listed names.
 */
using System;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Valnoria.LightRidge.DashBoardControlsLibrary;


namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    /// <summary>
    /// To get the site items related to a master item
    /// </summary>
    public class ObjectNameConverter : TypeConverter
    {
        /// <summary>
        /// Replaced as a whole by each LoadValues call; this is the list GetSiteItemFromName
        /// searches.
        /// </summary>
        private ArrayList values;

        /// <summary>
        /// Which list is offered depends on the static SymbolType, so it must be set before the
        /// converter is created. The list is built again each time the standard values are asked
        /// for, so it follows MasterID.
        /// </summary>
        public ObjectNameConverter()
        {
            LoadValues();
        }

        private void LoadValues()
        {
            // Matching uses the simple type name. A null SymbolType throws here: from the
            // constructor the exception escapes, while from GetStandardValues it is caught and
            // null is returned.
            if (BELLATORTypeConverter.SymbolType.Name == "Aggregates")
            {
                values = BELLATORTypeConverter.GetAggregates();
            }
            else
                if (BELLATORTypeConverter.SymbolType.Name == "DynamicGridcontainer")
                {
                    // Site items come first, then a separator SiteItem with only a Name, then the
                    // aggregates, each part sorted by name on its own. With an empty MasterID both
                    // lookups return empty lists, so the list holds only the separator.
                    values = BELLATORTypeConverter.GetSiteItems();
                    SiteItem sample = new SiteItem();
                    sample.Name = "[----AGGREGATES----]";
                    values.Add(sample);
                    values.AddRange(BELLATORTypeConverter.GetAggregates());
                }
                else
                    if (BELLATORTypeConverter.SymbolType.Name == "DashBoardControlProperties") //For dashboard
                    {
                        values = BELLATORTypeConverter.GetSiteItems();
                        SiteItem sample = new SiteItem();
                        sample.Name = "[----AGGREGATES----]";
                        values.Add(sample);
                        values.AddRange(BELLATORTypeConverter.GetAggregates());
                    }
                    else
                    {
                        // Any other symbol type gets site items only, and gets an empty list when
                        // MasterID is empty.
                        values = BELLATORTypeConverter.GetSiteItems();
                    }
        }


        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                LoadValues();
                return new StandardValuesCollection(values);
            }
            catch (Exception ex)
            {
                // Errors are swallowed, and null is returned in place of a collection.
                string ss = ex.Message;
                return null;
            }
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // A null value throws at GetType, before any lookup.
            if (value.GetType() == typeof(string))
            {
                // Yields null when no loaded item has exactly that name. Choosing the separator
                // returns the separator SiteItem itself.
                return GetSiteItemFromName(value.ToString());
            }
            else
                return base.ConvertFrom(context, culture, value);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Returns thesite item from the given name.
        /// </summary>
        /// <param name="name">name of the item</param>
        /// <returns>site item</returns>
        private SiteItem GetSiteItemFromName(string name)
        {
            // The first match wins. If a site item and an aggregate share a display name, the site
            // item is returned because it was added earlier.
            foreach (SiteItem item in values)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }

            return null;

        }
    }
}
