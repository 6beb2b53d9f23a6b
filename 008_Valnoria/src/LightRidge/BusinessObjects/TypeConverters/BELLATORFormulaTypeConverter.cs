/*
 * Declares a TypeConverter subclass that adds nothing to the base converter.
 */
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Valnoria.LightRidge.BusinessObjects.TypeConverters
{
	public class BELLATORFormulaTypeConverter : TypeConverter 
	{
		public BELLATORFormulaTypeConverter()
		{
		}

	
	}

}
