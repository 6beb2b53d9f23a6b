/*
 * Property bag that keeps a Hashtable of values keyed by property name. On every get and set it
 * also uses reflection on the spec's ObjectRef, so the grid reads and writes that object's
 * property of the same name.
 */
using System;
using System.Collections ;
namespace Valnoria.LightRidge.DashBoardControlsLibrary.PropertyBag
{
	/// <summary>
	/// Serializable PropertyTable.
	/// </summary>
	[System.Serializable]
	public class PropertyTable : PropertyBag
	{
		//internal hashtable to hold the properties table
		private Hashtable propValues ;
		public PropertyTable() 
		{
			propValues = new Hashtable ( );
		}

		/// <summary>
		/// The indexer works only on the table and never touches ObjectRef. A missing key returns
		/// null.
		/// </summary>
		public object this[string key]
		{
			get{return propValues[key] ; }
			set{ propValues[key] = value ; }
		}

		protected override void OnGetValue ( PropertySpecEventArgs e )		
		{
			// The cached value is replaced further down on every path, so the live object's
			// property, or the default, is what the grid sees.
			e.Value = propValues[e.Property.Name] ;
			base.OnGetValue (e);
            try
            {
                // When ObjectRef is a string, the spec's default value is used instead of
                // reflection.
                if (e.Property.ObjectRef.GetType() == typeof(System.String))
                {
                    e.Value = e.Property.DefaultValue;
                }
                else
                {
                    e.Value = e.Property.ObjectRef.GetType().GetProperty(e.Property.Name).GetValue(e.Property.ObjectRef, null);
                }

            }
            catch (Exception ex)
            {
                e.Value = e.Property.DefaultValue;
                System.Diagnostics.Debug.Assert(true,ex.Message);
            }
		}
		
		protected override void OnSetValue ( PropertySpecEventArgs e )
		{
			propValues[e.Property.Name] = e.Value ;
			base.OnSetValue(e);
            try
            {
                e.Property.ObjectRef.GetType().GetProperty(e.Property.Name).SetValue(e.Property.ObjectRef, e.Value, null);
            }
            catch (Exception ex)
            {
                // When the object has no writable property of that name, the value is kept as the
                // spec's default. The next get fails the same lookup and falls back to
                // DefaultValue, so it returns this value.
                e.Property.DefaultValue = e.Value;
                System.Diagnostics.Debug.Assert(true,ex.Message);
            }
		}
	}
}
