/*
 * Collects, by reflection, the public instance properties that a type declares itself and that
 * carry a SymForeignKeyFieldAttribute or a SymChildDataAttribute. It fills two new dictionaries
 * keyed by property name, and a property with both attributes appears in both.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
    public class BELLATORBusinessObjectUtilities
    {
        public BELLATORBusinessObjectUtilities()
        {
        }

        public static void GetObjectInfo(Type type, out Dictionary<string, SymForeignKeyFieldAttribute> foreignKeys, out Dictionary<string, SymChildDataAttribute> childTables)
        {
            // DeclaredOnly leaves out properties inherited from base types, so a derived type
            // reports only its own foreign keys and child tables.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);

            foreignKeys = new Dictionary<string, SymForeignKeyFieldAttribute>();
            childTables = new Dictionary<string, SymChildDataAttribute>();

            foreach (PropertyInfo prop in properties)
            {
                // Inherited attributes are not searched (false), and only the first attribute of
                // each kind on a property is kept.
                SymForeignKeyFieldAttribute[] fkArr = (SymForeignKeyFieldAttribute[])prop.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                if (fkArr.Length > 0)
                {
                    SymForeignKeyFieldAttribute fk = fkArr[0];
                    foreignKeys.Add(prop.Name, fk);
                }

                SymChildDataAttribute[] childTableArr = (SymChildDataAttribute[])prop.GetCustomAttributes(typeof(SymChildDataAttribute), false);
                if (childTableArr.Length > 0)
                {
                    SymChildDataAttribute childTable = childTableArr[0];
                    childTables.Add(prop.Name, childTable);
                }
            }
        }
    }

}
