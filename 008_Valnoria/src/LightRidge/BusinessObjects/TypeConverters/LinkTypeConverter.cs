/*
 * Gives a property grid a fixed drop-down of GraphicalLink entries and turns the chosen text back
 * into the matching link.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    /// <summary>
    /// Lists the views, queries, unified views, composite views, Excel views and trends a symbol
    /// can link to, under their group headers, as BELLATORTypeConverter.GetLinkType builds them.
    /// </summary>
    public class LinkTypeConverter : TypeConverter
    {
        private ArrayList values;

        public LinkTypeConverter()
        {
            // The list is read once, when the converter is made, so links added later appear only
            // in a new converter instance.
            values = BELLATORTypeConverter.GetLinkType();
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the grid offers only the drop-down list, with no free typing.
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Every entry is cast to GraphicalLink. The first whose Name equals the text
                // exactly, case included, is returned; text that matches no name gives null rather
                // than an exception.
                foreach (GraphicalLink link in values)
                {
                    if (link.Name == (string)value)
                        return link;
                }
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
