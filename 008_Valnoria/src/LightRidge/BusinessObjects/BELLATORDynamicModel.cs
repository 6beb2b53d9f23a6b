/*
 * Keeps process-wide static collections of dynamic site components, their properties and values,
 * group properties, group qualifier values and history mappings, all loaded from the database by
 * Initialize. Initialize fills fresh collections, links each property to its component and each
 * value to its property, then stamps every property with a unit from the current measurement
 * system. The getters are read-only and return whatever Initialize last stored, or the fresh
 * instances created at start-up. BELLATORModel.MeasurementSystems and the global model's
 * MeasSysDef must be loaded before Initialize, because its final step reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Valnoria;
using Valnoria.Database;
using Valnoria.Globals;

namespace Valnoria.LightRidge.BusinessObjects
{
	public class BELLATORDynamicModel
	{
		private static BELLATORDynamicSiteComponents _dynamicSiteComponents = new BELLATORDynamicSiteComponents();
		private static BELLATORDynamicSiteComponentProperties _dynamicSiteComponentProperties = new BELLATORDynamicSiteComponentProperties();
		private static BELLATORDynamicSiteComponentPropertyValues _dynamicSiteComponentPropertyValues = new BELLATORDynamicSiteComponentPropertyValues();
		private static BELLATORDynamicHistPropCompPropMappings _dynamicHistPropCompPropMappings = new BELLATORDynamicHistPropCompPropMappings();
		private static BELLATORDynamicSiteComponentGroupProperties _dynamicSiteCompGrpProps = new BELLATORDynamicSiteComponentGroupProperties();
		private static BELLATORDynamicSiteGroupPropertyQualifierValues _dynamicSiteGrpQualValues = new BELLATORDynamicSiteGroupPropertyQualifierValues();
		public BELLATORDynamicModel()
		{
		}

		/// <summary>
		/// Returns true when every step finishes and false on any exception that escapes the inner
		/// handlers. Each static field is replaced as soon as its collection is read, so a failure
		/// partway leaves earlier fields holding new data and later ones holding the old. Each call
		/// builds new objects, so properties and values are never linked twice onto one object.
		/// </summary>
		public static bool Initialize(DBManager dbManager)
		{
			try
			{
				BELLATORDynamicSiteComponents dynamicSiteComponents = new BELLATORDynamicSiteComponents();
				dbManager.PopulateCollection(dynamicSiteComponents);
				// The static field and the local refer to the same collection, so the links added
				// in the loops below show through the getter.
				_dynamicSiteComponents = dynamicSiteComponents;

				BELLATORDynamicSiteComponentProperties dynamicSiteComponentProperties = new BELLATORDynamicSiteComponentProperties();
				dbManager.PopulateCollection(dynamicSiteComponentProperties);
				_dynamicSiteComponentProperties = dynamicSiteComponentProperties;

				BELLATORDynamicSiteComponentPropertyValues dynamicSiteComponentPropVals = new BELLATORDynamicSiteComponentPropertyValues();
				dbManager.PopulateCollection(dynamicSiteComponentPropVals);
				_dynamicSiteComponentPropertyValues = dynamicSiteComponentPropVals;

				// Any exception while attaching one property to the component found by its
				// ComponentID is logged at SYSTEM level, and only that property is skipped, so one
				// bad row does not stop the load.
				IEnumerator ie = dynamicSiteComponentProperties.GetEnumerator();
				while (ie.MoveNext())
				{
					try
					{
						BELLATORDynamicSiteComponentProperty p = ie.Current as BELLATORDynamicSiteComponentProperty;
						BELLATORDynamicSiteComponent comp = dynamicSiteComponents.GetDynamicSiteComponentByID(p.ComponentID);
						comp.Properties.Add(p);
					}
					catch (Exception ex)
					{
						Valnoria.Utils.MessageLogger.Logger.LogMessage(ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.SYSTEM);
					}
				}

				// Values are attached to properties the same way, by SiteComponentPropertyID, with
				// each failure logged and that value skipped.
				IEnumerator ie1 = dynamicSiteComponentPropVals.GetEnumerator();
				while (ie1.MoveNext())
				{
					try
					{
						BELLATORDynamicSiteComponentPropertyValue val = ie1.Current as BELLATORDynamicSiteComponentPropertyValue;
						BELLATORDynamicSiteComponentProperty p = dynamicSiteComponentProperties.GetSiteCompPropFromID(val.SiteComponentPropertyID);
						p.Values.Add(val);
					}
					catch(Exception ex)
					{
						Valnoria.Utils.MessageLogger.Logger.LogMessage(ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.SYSTEM);
					}
				}

				BELLATORDynamicSiteComponentGroupProperties dynamicSiteGrpProps = new BELLATORDynamicSiteComponentGroupProperties();
				dbManager.PopulateCollection(dynamicSiteGrpProps);
				_dynamicSiteCompGrpProps = dynamicSiteGrpProps;

				BELLATORDynamicSiteGroupPropertyQualifierValues dynamicSiteGrpQvals = new BELLATORDynamicSiteGroupPropertyQualifierValues();
				dbManager.PopulateCollection(dynamicSiteGrpQvals);
				_dynamicSiteGrpQualValues = dynamicSiteGrpQvals;

				BELLATORDynamicHistPropCompPropMappings dynamicHistPropCompPropMappings = new BELLATORDynamicHistPropCompPropMappings();
				dbManager.PopulateCollection(dynamicHistPropCompPropMappings);
				_dynamicHistPropCompPropMappings = dynamicHistPropCompPropMappings;

				////Set the uom of each property from the current measurement system.
				SetModelUom();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Looks up the current measurement system and its unit type definitions once, then sets
		/// each loaded property's UOM to the unit that system gives for the property's UOMTypeID.
		/// Items that are not BELLATORDynamicSiteComponentProperty are skipped. An exception here
		/// reaches Initialize's catch, which returns false even though every collection has already
		/// been replaced.
		/// </summary>
		private static void SetModelUom()
		{
			IEnumerator ie = _dynamicSiteComponentProperties.GetEnumerator();
			BELLATORMeasurementSystem msObj = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
			BELLATORMeasurementSystemDefinitions defList = BELLATORModel.ChildModel.MeasSysDef.GetUOMTypesForMSID(msObj.ID);
			while (ie.MoveNext())
			{
				BELLATORDynamicSiteComponentProperty prop = ie.Current as BELLATORDynamicSiteComponentProperty;
				if (prop != null)
				{
					//Load uom from measurment system.
					string uom = defList.GetLocaleUOM(msObj.ID, prop.UOMTypeID);
					prop.UOM = uom;
				}
			}
		}

		#region Getters
		/// <summary>
		/// None of these static properties has a setter, so only Initialize replaces the
		/// collections.
		/// </summary>
		public static BELLATORDynamicSiteComponents DynamicSiteComponents
		{
			get
			{
				return _dynamicSiteComponents;
			}
		}
		public static BELLATORDynamicSiteComponentProperties DynamicSiteComponentProperties
		{
			get
			{
				return _dynamicSiteComponentProperties;
			}
		}
		public static BELLATORDynamicSiteComponentPropertyValues DynamicSiteComponentPropertyValues
		{
			get
			{
				return _dynamicSiteComponentPropertyValues;
			}
		}
		public static BELLATORDynamicHistPropCompPropMappings DynamicHistPropCompPropMappings
		{
			get
			{
				return _dynamicHistPropCompPropMappings;
			}
		}
		public static BELLATORDynamicSiteComponentGroupProperties DynamicSiteCompGrpProps
		{
			get
			{
				return _dynamicSiteCompGrpProps;
			}
		}
		public static BELLATORDynamicSiteGroupPropertyQualifierValues DynamicSiteGrpQualValues
		{
			get
			{
				return _dynamicSiteGrpQualValues;
			}
		}
		#endregion
	}
}
