/*
 * Holds three hashtables, for symbols, business objects and symbol-to-object bindings, which the
 * constructor creates empty and whose property setters replace the whole table.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Lightridge.LRRUI;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Being serializable, the class carries its three tables when serialized, so every key and
	/// value placed in them must be serializable too.
	/// </summary>
	[Serializable]
	public class LabelController
	{
		private Hashtable symbolsCollection = null;
		private Hashtable businessObjectCollection = null;
        private Hashtable symbolObjectBinding = null;

		public LabelController()
		{
			this.symbolsCollection = new Hashtable();
			this.businessObjectCollection = new Hashtable();
            this.symbolObjectBinding = new Hashtable();
		}
		public Hashtable SymbolsCollection
		{
			get
			{
				return this.symbolsCollection;
			}
			set
			{
				this.symbolsCollection = value;
			}
		}

		public Hashtable BusinessObjectCollection
		{
			get
			{
				return this.businessObjectCollection;
			}
			set
			{
				this.businessObjectCollection = value;
			}
		}

        public Hashtable SymbolObjectBinding
        {
            get
            {
                return this.symbolObjectBinding;
            }
            set
            {
                this.symbolObjectBinding = value;
            }
        }

		/// <summary>
		/// Returns the symbols table itself, not a copy, so changes made through the result show in
		/// SymbolsCollection.
		/// </summary>
		private object GetBusinessObject()
		{
            object businessObject = new Object();
            businessObject = this.symbolsCollection;
            return businessObject;
		}
	}
}
