using System;
using System.Collections.Generic;

namespace Valnoria.Database
{
    /// <summary>
    /// Query Dictionary
    /// </summary>
    public class QueryDictionary : Dictionary<Type, List<AttributeInfoObject>>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public QueryDictionary()
        {
        }

        /// <summary>
        /// Adds specified object type.
        /// </summary>
        /// <param name="objType">Type of the object.</param>
        /// <param name="propertyInfo">The property info object.</param>
        public void Add(Type objType, AttributeInfoObject propertyInfo)
        {
            List<AttributeInfoObject> lstObjects = null;
            // The first entry for a type creates its list. A null propertyInfo creates no key at
            // all, so Get keeps returning null rather than an empty list.
            if (!ContainsKey(objType))
            {
                lstObjects = new List<AttributeInfoObject>();
                if (propertyInfo != null)
                {
                    lstObjects.Add(propertyInfo);
                    base.Add(objType, lstObjects);
                }
            }
            else
            {
                lstObjects = base[objType];
                // The same object is never added twice to one list.
                if (lstObjects != null && !lstObjects.Contains(propertyInfo))
                    lstObjects.Add(propertyInfo);
            }
        }

        /// <summary>
        /// Gets the specified object type.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns>Return a list of AttributeInfoObject by the specified object type.</returns>
        public List<AttributeInfoObject> Get(Type objType)
        {
            // An unknown type gives null, not an empty list, so every caller checks for null
            // before iterating.
            if (ContainsKey(objType))
            {
                return base[objType];
            }
            return null;
        }
    }
}
