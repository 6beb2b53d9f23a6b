/*
 * Holds BELLATORMeasurementSystemDefinition items and keeps a lookup from a measurement system and
 * unit type to a unit ID. The lookup is filled only by the ItemAdded handler as each item is added
 * and is emptied by ClearCache. GetLocaleUOM therefore reflects items as they were when they were
 * added, not later edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORMeasurementSystemDefinitions.
	/// </summary>
	public class  BELLATORMeasurementSystemDefinitions : CustomCollection
	{
		/// <summary>
		/// Keys are MSID and UOMTypeID joined by a bar, and values are the UOMID; for example, MSID
		/// "M1" with type "LEN" gives the key "M1|LEN".
		/// </summary>
		Dictionary<String, String> _dictLocaleUOM = new Dictionary<String, String>();

		public BELLATORMeasurementSystemDefinitions()
		{
			ItemType = typeof(BELLATORMeasurementSystemDefinition);
			ItemAdded += new EventHandler(BELLATORMeasurementSystemDefinitions_ItemAdded);
		}


		void BELLATORMeasurementSystemDefinitions_ItemAdded(object sender, EventArgs e)
		{
			BELLATORMeasurementSystemDefinition bellatorMSDefinition = sender as BELLATORMeasurementSystemDefinition;

			// Items with a null or empty MSID or UOMTypeID are not indexed, and when two items
			// share a key the first one added keeps it.
			if (bellatorMSDefinition.MSID != null && bellatorMSDefinition.UOMTypeID != null &&
				bellatorMSDefinition.MSID != string.Empty && bellatorMSDefinition.UOMTypeID != string.Empty)
			{
				if (!_dictLocaleUOM.ContainsKey(bellatorMSDefinition.MSID + "|" + bellatorMSDefinition.UOMTypeID))
					_dictLocaleUOM.Add(bellatorMSDefinition.MSID + "|" + bellatorMSDefinition.UOMTypeID, bellatorMSDefinition.UOMID);
			}
		}




		public BELLATORMeasurementSystemDefinition this[int index]
		{
			get { return (BELLATORMeasurementSystemDefinition)base[index]; }
			set { base[index] = value; }
		}

		/// <summary>
		/// Returns the changed records
		/// </summary>
		/// <returns></returns>
		public BELLATORMeasurementSystemDefinitions GetChanges()
		{
			return (BELLATORMeasurementSystemDefinitions) base.GetChanges();
		}

		public string GetLocaleUOM(string localeID, string uomTypeID)
		{
			string uomID = "";
			// Returns an empty string, not null, when either argument is null or empty or the pair
			// was never indexed.
			if (localeID != null && uomTypeID != null &&
				localeID != string.Empty && uomTypeID != string.Empty)
			{
				if (_dictLocaleUOM.ContainsKey(localeID + "|" + uomTypeID))
					uomID = _dictLocaleUOM[localeID + "|" + uomTypeID];
			}
			return uomID;
		}

		public BELLATORMeasurementSystemDefinitions GetUOMTypesForMSID(string sMSID)
		{
			// Adding to the new collection fires its own ItemAdded, so the result builds its own
			// lookup. Matching uses string equality, so a null sMSID selects the items whose MSID
			// is null.
			BELLATORMeasurementSystemDefinitions bellatorMSDefs = new BELLATORMeasurementSystemDefinitions();
			IEnumerator itemEnum = GetEnumerator();
			while (itemEnum.MoveNext())
			{
				BELLATORMeasurementSystemDefinition bellatorMSDef = itemEnum.Current as BELLATORMeasurementSystemDefinition;
				if (bellatorMSDef.MSID == sMSID)
					bellatorMSDefs.Add(bellatorMSDef);
			}
			return bellatorMSDefs;
		}

		public override void ClearCache()
		{
			base.ClearCache();
			if (_dictLocaleUOM != null)
				_dictLocaleUOM.Clear();
		}
	}
}
