using System;
using System.Collections;
using System.ComponentModel;

namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    /// <summary>
    /// Lists the master plant items a symbol can be bound to. Choosing one records its ID in
    /// BELLATORTypeConverter.MasterID, and the type of the symbol being configured in
    /// BELLATORTypeConverter.SymbolType, which the site item converters then read.
    /// </summary>
    public class SymbolTypeConverter : TypeConverter
    {
        private ArrayList values;

        public SymbolTypeConverter()
        {
            values = BELLATORTypeConverter.GetMasterItems();
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                BELLATORTypeConverter.SymbolType = context.Instance.GetType();
            return new StandardValuesCollection(values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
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
                MasterPlantItem item = GetMasterItemFromName((string)value);
                if (item != null)
                {
                    BELLATORTypeConverter.MasterID = item.ID;
                    if (context != null && context.Instance != null)
                        BELLATORTypeConverter.SymbolType = context.Instance.GetType();
                }
                return item;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Returns the master item of the given name, or null when none has it.
        /// </summary>
        private MasterPlantItem GetMasterItemFromName(string name)
        {
            foreach (MasterPlantItem item in values)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }
    }
}
