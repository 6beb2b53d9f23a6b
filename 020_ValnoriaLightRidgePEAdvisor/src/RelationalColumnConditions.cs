/*
 * Keeps a record's unit fields consistent when a grid edit changes its unit-of-measure type or its
 * interface unit, working on any record object through reflection on fixed property names. The
 * constructor loads project configurations and measurement system definitions from the database
 * once. ConditionApplyForFilterUOMbasedOnUomType reads them when UOMTypeID changes and passes
 * InterfaceUnits changes to ConvertUOM, which converts the stored values into the new unit.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
    using System;
    using System.Data;
    using System.Reflection;
    using System.Windows.Forms;

    using Valnoria.LightRidge.BusinessObjects;
    using Valnoria.LightRidge.BusinessObjects.Utilities;

    using Valnoria.LightRidge.PEAdvisor.Global;

    using Valnoria.BusinessObjects;

    public class RelationalColumnConditions 
    {
		private BELLATORProjectConfigurations _bellatorProjConfigs;
		private BELLATORMeasurementSystemDefinitions _bellatorMeasSystemDefs;
		private BELLATORApp _app;

        public RelationalColumnConditions() 
        {
			// Both collections are loaded through DBManagerObj, so the application object must
			// already be stored in AppDomain data under AppObject.
			_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;

			if (_bellatorProjConfigs != null)
				_bellatorProjConfigs.Clear();

			_bellatorProjConfigs = new BELLATORProjectConfigurations();
			_app.DBManagerObj.PopulateCollection(_bellatorProjConfigs, false);

			if (_bellatorMeasSystemDefs != null)
				_bellatorMeasSystemDefs.Clear();

			_bellatorMeasSystemDefs = new BELLATORMeasurementSystemDefinitions();
			_app.DBManagerObj.PopulateCollection(_bellatorMeasSystemDefs, false);
		}

        #region ActionMethod

		/// <summary>
		/// Any propName other than UOMTypeID and InterfaceUnits is ignored. The record must expose
		/// every property named below; otherwise GetProperty returns null and the call throws.
		/// </summary>
		public void ConditionApplyForFilterUOMbasedOnUomType(object recordObject, string newValue, string oldValue, string propName)
		{
			if (propName == "UOMTypeID")
			{ 
				// Only the first project configuration is used. newValue is the UOM type passed to
				// both locale lookups, one for the model measurement system and one for the
				// user-interface measurement system.
				BELLATORProjectConfiguration bellatorProjCfg = _bellatorProjConfigs[0];
				string modelUOM = _bellatorMeasSystemDefs.GetLocaleUOM(bellatorProjCfg.MeasurementSystemCEID, newValue); 
				string interfaceUOM = _bellatorMeasSystemDefs.GetLocaleUOM(bellatorProjCfg.MeasurementSystemUserInterfaceID, newValue);
		
				if (modelUOM != null && modelUOM.Trim() != "")
				{
					recordObject.GetType().GetProperty("ModelUOM").SetValue(recordObject, modelUOM, null);
				}
				else
				{
					recordObject.GetType().GetProperty("ModelUOM").SetValue(recordObject, "", null);
				}

				recordObject.GetType().GetProperty("InterfaceUnits").SetValue(recordObject, interfaceUOM, null);                
				// Historical units and the interface value are cleared, so the record holds no
				// value under the new unit type.
				recordObject.GetType().GetProperty("HistUnits").SetValue(recordObject, "", null);
				recordObject.GetType().GetProperty("InterfaceValue").SetValue(recordObject, "", null);
			}
			else if (propName == "InterfaceUnits")
			{
				ConvertUOM(recordObject, oldValue, newValue);
			}
			
		}

		private void ConvertUOM(object recordObj, string oldUom, string newUom)
		{
			string  dblValue = recordObj.GetType().GetProperty("InterfaceValue").GetValue(recordObj, null) == null ? "" : recordObj.GetType().GetProperty("InterfaceValue").GetValue(recordObj, null).ToString();
			string  postfilterUserOverride = recordObj.GetType().GetProperty("PostFilterUserOverride").GetValue(recordObj, null) == null ? "" : recordObj.GetType().GetProperty("PostFilterUserOverride").GetValue(recordObj, null).ToString();
			
			// The record's current InterfaceUnits is read before it is overwritten and is the
			// source unit for the override. The oldUom parameter is the source unit for the
			// interface value.
			string oldUOM = recordObj.GetType().GetProperty("InterfaceUnits").GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty("InterfaceUnits").GetValue(recordObj, null).ToString();


			recordObj.GetType().GetProperty("InterfaceUnits").SetValue(recordObj, newUom, null);
			// PostFilterUserOverride is converted only when it is non-empty and the unit actually
			// changes.
			if( postfilterUserOverride!=null && postfilterUserOverride!="")
			{

			if (oldUOM != newUom)
			{
				string ed = UOMConversionUtility.ConvertUOM(oldUOM, newUom, postfilterUserOverride, false, null).ToString();

				recordObj.GetType().GetProperty("PostFilterUserOverride").SetValue(recordObj, ed, null);

			}
			
			}


			// With no interface value, the underlying value and its units become the source.
			// Example: UnderlyingInterfaceUnits m, UnderlyingInterfaceValue 5 and newUom m copy 5
			// into InterfaceValue and return; with newUom ft, the code goes on and converts 5 from
			// m to ft.
			if (dblValue == null || dblValue == "")
			{
				oldUom = recordObj.GetType().GetProperty("UnderlyingInterfaceUnits").GetValue(recordObj, null) == null ? "" : recordObj.GetType().GetProperty("UnderlyingInterfaceUnits").GetValue(recordObj, null).ToString();
				dblValue = recordObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(recordObj, null) == null ? "" : recordObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(recordObj, null).ToString();

				if (oldUom == newUom)
				{
					recordObj.GetType().GetProperty("InterfaceValue").SetValue(recordObj, dblValue, null);
					return;
				}
			}


				// DisplayInterfaceValue is set only when the value and both units are non-empty.
				// The same-unit branch is reached only when InterfaceValue was non-empty, because
				// the fallback path returns when the units are equal.
				if (dblValue != null && dblValue != "" && oldUom != null && oldUom != "" && newUom != null && newUom != "")
				{

					if (oldUom != newUom)
					{
						string d = UOMConversionUtility.ConvertUOM(oldUom, newUom, dblValue, null);
						recordObj.GetType().GetProperty("DisplayInterfaceValue").SetValue(recordObj, d, null);
					}
					else
					{
						string d = recordObj.GetType().GetProperty("InterfaceValue").GetValue(recordObj, null) == null ? "" : recordObj.GetType().GetProperty("InterfaceValue").GetValue(recordObj, null).ToString();
						recordObj.GetType().GetProperty("DisplayInterfaceValue").SetValue(recordObj, d, null);
					}
				}

		}
        #endregion
    }
}
