using Valnoria.BusinessObjects;
using System.Collections;
using System;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
	/// <summary>
	/// Business class collection that the holds the global constants BELLATORModelConfiguration used within LightRidge 
	/// </summary>
	public class BELLATORModelConfigurations : CustomCollection
	{
        /// <summary>
        /// Caches ParamName to ParamValue as items are added. It is filled only by ItemAdded and
        /// never updated afterwards.
        /// </summary>
        private Hashtable _params = new Hashtable();
		/// <summary>
		/// Constructor
		/// </summary>
		public BELLATORModelConfigurations()
		{
            base.ItemType = typeof(BELLATORModelConfiguration);
            base.ItemAdded += new EventHandler(BELLATORModelConfigurations_ItemAdded);
		}
		
		/// <summary>
		/// Indexer returns a type-cast BELLATORModelConfiguration object
		/// </summary>
		public BELLATORModelConfiguration this[int index]
		{
			get{ return (BELLATORModelConfiguration)base[index]; }
			set{  base[index]=value; } 
		}

		/// <summary>
		/// Type cast method returns only changed BELLATORModelConfiguration objects, or a NULL collection
		/// </summary>
		public BELLATORModelConfigurations GetChanges()
		{
			return (BELLATORModelConfigurations)base.GetChanges(); 
		}

        /// <summary>
        /// Returns an empty string both for an unknown name and for a name whose cached value is
        /// empty. A name stored with a null value returns null.
        /// </summary>
        public string GetValueForParam(string paramName)
        {
            if (_params.ContainsKey(paramName))
                return (string)_params[paramName];
            else
                return "";
        }

        /// <summary>
        /// The first item added with a given name wins, and later duplicates are ignored. ParamName
        /// must not be null, because Hashtable throws on a null key. The cast assumes the event
        /// sender is the added item.
        /// </summary>
        private void BELLATORModelConfigurations_ItemAdded(object sender, EventArgs e)
        {
            BELLATORModelConfiguration config = sender as BELLATORModelConfiguration;
            if (!_params.ContainsKey(config.ParamName))
                _params.Add(config.ParamName, config.ParamValue);
        }

	}
}
