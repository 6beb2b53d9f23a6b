/*
 * Marks a property by its presence alone and carries no values.
 */
using System;

namespace Valnoria.BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SymIsSelectedAttribute : Attribute
    {
        public SymIsSelectedAttribute() { }
    }
}
