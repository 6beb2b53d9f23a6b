/*
 * Offers the installed font family names, minus the script faces that
 * BELLATORTypeConverter.GetFontTypes leaves out, as a fixed drop-down list. The names are read
 * once, in the constructor. Exclusive standard values limit the property to these names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
    /// <summary>
    /// To get font types
    /// </summary>
    public class FontTypeConverter : TypeConverter
    {
        private List<string> values;

        public FontTypeConverter()
        {
            this.values = BELLATORTypeConverter.GetFontTypes();
        }


        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            try
            {
                return new StandardValuesCollection(values);
            }
            catch (Exception ex)
            {
                // Any failure while building the collection is swallowed, and null is returned in
                // place of a list.
                string ss = ex.Message;
                return null;
            }
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
