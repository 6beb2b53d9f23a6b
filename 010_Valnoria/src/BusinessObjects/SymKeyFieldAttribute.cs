/*
 * Marks a key property and adds nothing to the column name it passes to SymFieldAttribute.
 */
using System;

namespace Valnoria.BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SymKeyFieldAttribute : SymFieldAttribute
    {        

        public SymKeyFieldAttribute(string columnName) : base(columnName) { }
    }
}
