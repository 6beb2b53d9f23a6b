using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag;

namespace Valnoria.Lightridge.LRRUI
{
    /// <summary>
    /// To use PropertyTable derive from PropertyBag and use Properties.Add to add 
    /// PropertySpecs. Add overrides of OnGetValue and OnSetValue to manage the properties.
    /// </summary>
    [Serializable()]
    public class PropertyTable : PropertyBag
    {
        #region [ Variables ]

        // Hashtable that stores the properties
        private Hashtable propValues;

        #endregion [ Variables ]

        #region [ Constructor ]

        /// <summary>
        /// Values are kept per instance under the property name and are used only when the target
        /// object's own property cannot be read.
        /// </summary>
        public PropertyTable()
        {
            propValues = new Hashtable();
        }

        #endregion [ Constructor ]

        #region [ Public Methods ]

        /// <summary>
        /// Get the value for dictionary key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]
        {
            get
            {
                // A missing key yields null, since Hashtable returns null for unknown keys rather
                // than throwing.
                return propValues[key];
            }
            set
            {
                propValues[key] = value;
            }
        }

        #endregion [ Public Methods ]

        #region [ Protected Methods ]

        /// <summary>
        /// Get the property values
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            // The cached value is set first so that handlers of the base GetValue event see it
            // before the target object is queried.
            e.Value = propValues[e.Property.Name];
            base.OnGetValue(e);
            try
            {
                // When the bound object is a plain string there is no property to reflect on, so
                // the spec's default value stands in as the value.
                if (e.Property.ObjectRef.GetType() == typeof(string))
                    e.Value = e.Property.DefaultValue;
                else
                {
                    // A property the target type no longer has is dropped from the table, so the
                    // grid stops listing it on the next read.
                    if (e.Property.ObjectRef.GetType().GetProperty(e.Property.Name) != null)
                        e.Value = e.Property.ObjectRef.GetType().GetProperty(e.Property.Name).GetValue(e.Property.ObjectRef, null);
                    else if (Properties.Contains(e.Property.Name))
                        Properties.Remove(e.Property.Name);
                }
            }
            catch (Exception)
            {
                // Any failure while reading, including a null ObjectRef, falls back to the default
                // value instead of surfacing in the grid.
                e.Value = e.Property.DefaultValue;
            }
        }

        /// <summary>
        /// Updates the property values
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            // The value is cached before the base event fires, so a later read still returns it
            // even when the reflective set fails.
            propValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
            try
            {
                // This throws when ObjectRef is null or the type has no writable property of that
                // name; the catch below then handles it.
                e.Property.ObjectRef.GetType().GetProperty(e.Property.Name).SetValue(e.Property.ObjectRef, e.Value, null);
            }
            catch (Exception)
            {
                // On failure the value is stored as the spec's default, which is what OnGetValue
                // shows for string-bound or unreadable properties.
                e.Property.DefaultValue = e.Value;
            }
        }

        #endregion [ Protected Methods ]
    }
}
