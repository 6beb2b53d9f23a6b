/*
 * Maps each unit type ID to a list of unit IDs, built up one ID at a time through Add and read
 * back through Get, which returns null for a null or unknown key. It keeps the serialization
 * constructor of its base dictionary.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.BusinessObjects
{
	[Serializable]
	public class UOMTypeXRefDictionary : Dictionary<string, List<string>>
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public UOMTypeXRefDictionary() : base()
		{
		}

		/// <summary>
		/// Serialization Constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected UOMTypeXRefDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Add Method
		/// </summary>
		/// <param name="uomTypeID"></param>
		/// <param name="uomID"></param>
		public void Add(string uomTypeID, string uomID)
		{
			List<string> uomIDList = null;
			// The first ID for a new type creates its list. Later IDs are appended, and Add never
			// appends an ID already in the list.
			if(!this.ContainsKey(uomTypeID))
			{
				uomIDList	= new List<string>();
				if(uomIDList != null)	
				{
					uomIDList.Add(uomID);
					base.Add(uomTypeID, uomIDList);
				}
			}
			else
			{		
				uomIDList = this[uomTypeID];
				if(uomIDList != null && !uomIDList.Contains(uomID))
					uomIDList.Add(uomID);
			}		
		}	

		/// <summary>
		/// Get Method
		/// </summary>
		/// <param name="uomTypeID"></param>
		/// <returns></returns>
		public List<string> Get(string uomTypeID)
		{
			if(uomTypeID != null && this.ContainsKey(uomTypeID))
			{
				return this[uomTypeID];
			}
			else
				return null;
		}
	}
}
