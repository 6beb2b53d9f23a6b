/*
 * Pairs a row header's property name with an IsFkField flag; they start as null and false.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	public class RowHeaderInfo
	{
		private string _propName;
		private bool _fkField;

		public RowHeaderInfo()
		{
		}

		public string PropertyName
		{
			get { return _propName; }
			set { _propName = value; }
		}

		public bool IsFkField
		{
			get { return _fkField; }
			set { _fkField = value; }
		}
	}
}
