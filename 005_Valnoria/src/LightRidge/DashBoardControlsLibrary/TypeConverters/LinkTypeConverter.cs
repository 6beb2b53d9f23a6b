using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;

namespace Valnoria.LightRidge.DashBoardControlsLibrary.TypeConverters
{
	public class LinkTypeConverter : TypeConverter
	{
		private System.Collections.ArrayList values;
		private System.Type _type;
		private System.Reflection.MethodInfo _miLinkType;
		private System.Reflection.Assembly _assembly = null;


		public LinkTypeConverter()
		{

			_assembly = Assembly.Load("Valnoria.LightRidge.PEAdvisor");
			_type = _assembly.GetType("Valnoria.LightRidge.BusinessObjects.TypeConverters.DashBoardTypeConverter");
			// Getting the method info of the function which this class will invoke
			_miLinkType		= _type.GetMethod("GetLinkType");
			
			if(_miLinkType != null)
			{
				
				Object linkTypes;
				// Invoked with no arguments; if it returns null or a non-ArrayList, values stays
				// null.
				linkTypes	  = _miLinkType.Invoke("",null);

				if(linkTypes != null)
				{
					values = linkTypes as ArrayList;
				}
			}
		}

		// Indicates whether this object supports a standard set of values
		// that can be picked from a list.
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		// Indicates the set of standard values that this object contains.
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			try
			{
				// When values is null an empty collection results rather than an error.
				return new TypeConverter.StandardValuesCollection(values);
			}
			catch(Exception ex)
			{
				return null;
			}
		}

		// Determines if this object can convert from the source type to the destination type.
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		// Converts from the given value to this converter's native format.
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// A null value throws here, because GetType is called before any check.
			if (value.GetType() == typeof(string))
			{
				return GetLinkFromName((string)value);
			}
			return base.ConvertFrom(context, culture, value);
		}


		
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive: the editor accepts only names from the standard list, not typed text.
			return true;
		}


		// Get Link from Name
		private DashboardLink GetLinkFromName(string name)
		{
			// Returns the first link whose Name matches, or null when none does; throws if values
			// was never set.
			foreach(DashboardLink link  in values)
			{
				if(link.Name == name)
				{
					return link;
				}
			
			}
			return null;

		}
	}
}
