/*
 * Names the database table for a class or struct, along with an optional update stored procedure
 * name.
 */
using System;

namespace Valnoria.BusinessObjects
{
	/// <summary>
	/// Summary description for SymDataTableAttribute.
	/// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class SymDataTableAttribute : Attribute
	{
		private string tableName;
        /// <summary>
        /// Empty until set by name, because the constructor takes only the table name.
        /// </summary>
        private string updateStoredProcedure = "";

		public SymDataTableAttribute(string tableName)
		{
			this.tableName = tableName;
		}

        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public string UpdateStoredProcedure
        {
            get { return updateStoredProcedure; }
            set { updateStoredProcedure = value; }
        }
	}
}
