/*
 * Maps the text "True" or "False" to 1 or 0 for MSSQL; every other database kind yields 1.
 */
using Valnoria.Globals;

namespace Valnoria.Database
{
	using Enums = Valnoria.Globals.Enums;
	public class DBDataTypeConvertor
	{
		#region variable
		private Enums.DBType _dbType;
		#endregion variable
		
		#region constructor
		public DBDataTypeConvertor(Enums.DBType dbType)
		{
			_dbType = dbType;
		}
		#endregion constructor

		public int GetConvertedValue(string bValue)
		{
			if (_dbType == Enums.DBType.MSSQL) {
				switch (bValue) {
					case "True":
						return 1;
					case "False":
						return 0;
				}
				// The string switch compares case-sensitively, so any other text, including
				// "true", gives 1.
				return 1;
			} else
				return 1;
		}
	}
}
