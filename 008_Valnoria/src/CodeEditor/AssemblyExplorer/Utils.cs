using System.Reflection;
using System.Text;
using System;

namespace Valnoria.CodeEditor.AssemblyExplorer
{
	//This class contains utility functions used by
	//the Assembly Explorer.
	public class Utils
	{
		//ListAttributes returns a list of attributes defined by
		//the given Attribute type and value. It is used to convert
		//a set of enumeration values (defind as bitwise flags) into
		//a textual representation.
		public static string ListAttributes(Type attribType, int iAttribValue)
		{
			if(!attribType.IsEnum)
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			FieldInfo[] attribFields = 
				attribType.GetFields
				(
				BindingFlags.Static | BindingFlags.Public
				);

			for(int i=0; i<attribFields.Length; i++)
			{
				// Each public static field of an enum is one of its named values. The value is
				// unboxed to int, so this only works for enums whose underlying type is int.
				int iFlagVal = (int)attribFields[i].GetValue(null);
				// A flag is listed when all of its bits are present, unless another member that is
				// present holds them too: such a flag is a lesser value of a multi-bit field (Family
				// within Public) or the zero value, listed only when nothing else is.
				bool bWithinOther = false;
				for(int j=0; j<attribFields.Length; j++)
				{
					int iOtherVal = (int)attribFields[j].GetValue(null);
					if(iOtherVal != iFlagVal && (iOtherVal & iFlagVal) == iFlagVal && (iOtherVal & iAttribValue) == iOtherVal)
						bWithinOther = true;
				}
				if((iFlagVal & iAttribValue) == iFlagVal && !bWithinOther)
				{
					sb.AppendFormat("{0},",attribFields[i].Name);
				}
			}

			// This drops the trailing comma. For example, "A,B," becomes "A,B".
			if(sb.Length > 0)
				sb.Remove(sb.Length-1,1);

			return sb.ToString();
		}

		//ListObjects returns a comma seperated string containing the
		//ToString() of all the passed objects.
		public static string ListObjects(Object[] obj)
		{
			StringBuilder sb = new StringBuilder();

			// A null element is formatted as an empty string. The result has no spaces between
			// items.
			for(int i=0;i<obj.Length;i++)
				sb.AppendFormat("{0},",obj[i]);

			if(sb.Length>0)
				sb.Remove(sb.Length-1,1);

			return sb.ToString();
		}

	}
}
