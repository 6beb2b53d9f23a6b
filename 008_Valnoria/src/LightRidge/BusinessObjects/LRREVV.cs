/*
 * Defines an EVV record tied to a unit-of-measure type and a color, mapped to the EVV table, plus
 * a collection that indexes its items by ID. The property setters log the previous value through
 * MarkForUpdation when one exists, then flag the field dirty. CopyRecord loads a row through those
 * setters, and SetData writes the properties into command parameters.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Valnoria.Globals;
using Valnoria.BusinessObjects;
using Enums = Valnoria.Globals.Enums;
namespace Valnoria.LightRidge.BusinessObjects
{
	[SymDataTable("EVV")]
	public class LRREVV:BaseObject
	{
		#region Private Variables
		private string _id;
		private string _uomTypeID;
		private string _evv;
		private int _color;
		#endregion

		#region Constructor
		public LRREVV()
		{
			// The GUID key is assigned through the ID setter, so a new record starts with its ID
			// already flagged dirty.
			ID = Guid.NewGuid().ToString();
		}
		#endregion

		#region Accessor Methods

		[SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.NONE)]
		[SymKeyField("ID")]
		public string ID
		{
			get{return _id;}
			set
			{
				_id = value;
				SetDirtyFlag("ID");
			}
		}

		/// <summary>
		/// UOMTypeID refers to an LRRUOMTypes entry and is displayed through that type's Name
		/// field.
		/// </summary>
		[SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
		[SymDataField("UOMTypeID", "UOMTypeID", "SID_UOMTYPE", false, 1, Enums.DisplayTypes.FOREIGNKEYREFERENCE, Enums.DisplayEditTypes.EDITABLE)]
		public string UOMTypeID
		{
			get{return _uomTypeID;}
			set
			{
				if(_uomTypeID != null && _uomTypeID != "")
				{
					this.MarkForUpdation("UOMTypeID","UOMTypeID", ((DateTime.Now).Ticks),_uomTypeID);
				}
				_uomTypeID = value;
				SetDirtyFlag("UOMTypeID");
			}
		}
		
		[SymDataField("EVV", "EVV", "SID_EVV", true, 2, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.EDITABLE)]
		public string EVV
		{
			get{return _evv;}
			set
			{
				if(_evv != null  && _evv != "")
				{
					this.MarkForUpdation("EVV","EVV", ((DateTime.Now).Ticks),_evv);
				}
				_evv = value;
				SetDirtyFlag("EVV");
			}
		}

		/// <summary>
		/// Because the old color is an int, its string form is never null or empty. Every
		/// assignment, including the first one from 0, therefore logs the previous value as text.
		/// </summary>
		[SymDataField("Color", "Color", "SID_ACTIVE_COLOR", true, 2, Enums.DisplayTypes.STRING, Enums.DisplayEditTypes.EDITABLE, 0.8)]
		public int Color
		{
			get{return _color;}
			set
			{
				if(_color.ToString() != null && _color.ToString() != "")
				{
					this.MarkForUpdation("Color", "Color", ((DateTime.Now).Ticks), _color.ToString());
				}
				_color = value;
				SetDirtyFlag("Color");
			}
		}
		#endregion

		#region Abstract methods

		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"]!=DBNull.Value)
				ID=(string)drec["ID"];
			if(drec["UOMTypeID"]!=DBNull.Value)
				UOMTypeID=(string)drec["UOMTypeID"];
			if(drec["EVV"]!=DBNull.Value)
				EVV=(string)drec["EVV"];
			// The Color column must hold a boxed 32-bit integer for this unboxing cast to succeed.
			if(drec["Color"]!=DBNull.Value)
				Color = (int)drec["Color"];		
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter objParam in IParams)
			{
				string strParamName = objParam.ParameterName.Replace("@", "");
				switch (strParamName)
				{
					case "ID":
						objParam.Value = ID;
						break;
						
					case "UOMTypeID":
						objParam.Value = UOMTypeID;
						break;
	
					case "EVV" :
						objParam.Value = EVV;
						break;

					// Color is passed as an int, unlike the string-valued fields.
					case "Color" :
						objParam.Value = Color;
						break;
				}
				if(objParam.Value == null)
					objParam.Value = DBNull.Value;
			}
		}

		#endregion
	}

	public class LRREVVs:CustomCollection
	{
		/// <summary>
		/// Public dictionary keyed by ID. This class adds entries on ItemAdded and removes them
		/// only in ClearCache.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, LRREVV> evvHash = new System.Collections.Generic.Dictionary<string, LRREVV>();
		#region Constructor
		public LRREVVs()
		{
			ItemType = typeof(LRREVV);
			ItemAdded+=new EventHandler(LRREVVs_ItemAdded);
		}
		#endregion


		#region Indexer

		public LRREVV this[int index] 
		{
			get 
			{ 
				return (LRREVV) base[index]; 
			} 
			set 
			{ 
				base[index] = value; 
			}
		}
		#endregion


		#region Public Functions
		public LRREVVs GetChanges()
		{
			return (LRREVVs) base.GetChanges();
		}

		/// <summary>
		/// Returns null for a null or unknown ID instead of throwing.
		/// </summary>
		public LRREVV GetEVVObjectFromID(string ID)
		{
			if(ID!=null)
			{
				if(evvHash.ContainsKey(ID))
					return evvHash[ID];
				else
					return null;
			}
			else
				return null;
		}
		
		#endregion

		#region Override Functions

		public override void ClearCache()
		{
			base.ClearCache();
			//hashtable
			if(evvHash!=null)
				evvHash.Clear();
		}
		/// <summary>
		/// The added item arrives as sender. An ID already present keeps the earlier item.
		/// </summary>
		void LRREVVs_ItemAdded(object sender, EventArgs e)
		{
			LRREVV evv = sender as LRREVV;

			if(!evvHash.ContainsKey(evv.ID))
				evvHash.Add(evv.ID, evv);
		}

		#endregion
	}
}
