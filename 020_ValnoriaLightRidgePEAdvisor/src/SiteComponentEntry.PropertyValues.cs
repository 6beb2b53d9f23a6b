/*
 * Builds and maintains the per-mode value records, group-property qualifier values and index-rule
 * formulas that back the site component grid, plus a few grid and dialog helpers. The methods
 * share the form's _siteComponentPropertyValues and _siteGroupPropertyQualifierValues lists and
 * the BELLATORModel collections: a new value is added both to the form list and, when the model
 * already holds the owning property, to that property's Values. Index-rule formulas are cloned per
 * mode and queued in formulasToCommit. Refresh rebuilds the data source and then the grid,
 * unwiring the Excel formatter first and rewiring it last.
 */
using System;
using System.Collections;
using Syncfusion.Drawing;
using System.Data;
using System.Windows.Forms;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils;
using Valnoria.Utils.MessageDispatcher;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Diagram;
using Syncfusion.Grouping;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.LightRidge.ExcelWrapper;

namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class SiteComponentEntry : Form, ILRRUIContainer
	{
		#region Methods
		/// <summary>
		/// Keeps the group-property qualifier values in step with one site component property. A
		/// property still marked Add gets its group properties from the master definition.
		/// Otherwise the model works out the cascade, and the returned removals are applied before
		/// the additions, so an item listed in both ends up present.
		/// </summary>
		private void CreateGroupProperties(bool currentModeFlag, BELLATORSiteComponentProperty objCompProp,  string nControlVal)
		{
			string sSubCompID = objCompProp.PropertyID == null?"":objCompProp.PropertyID.ToString(SymConverter.Culture);
			string sControlVal = nControlVal ;	
			BELLATORLookUpProperties qualifierProp = new BELLATORLookUpProperties();
			string sSiteComponetformProperyValueID =  objCompProp.ID == null?"":objCompProp.ID.ToString(SymConverter.Culture);
			if (objCompProp.ObjectState == DBOperation.Add)
			{
				ConvertMasterGrpPropertiesToSiteGroupProperties(objCompProp, false);
			}
			else			
			{
				// Both lists are replaced by the out arguments of CascadeGPChanges; the empty
				// instances only give the variables a value.
				ArrayList itemsToRemove = new ArrayList();
				ArrayList itemsToAdd = new ArrayList();
				BELLATORModel.CascadeGPChanges(objCompProp, currentModeFlag, out itemsToRemove, out itemsToAdd);
				
				for (int i=0;i<itemsToRemove.Count;i++) 
				{
					BELLATORSiteGroupPropertyQualifierValue item = itemsToRemove[i] as BELLATORSiteGroupPropertyQualifierValue;
					_siteGroupPropertyQualifierValues.Remove(item);
				}
				for (int i=0;i<itemsToAdd.Count;i++) 
				{
					BELLATORSiteGroupPropertyQualifierValue item = itemsToAdd[i] as BELLATORSiteGroupPropertyQualifierValue;
					_siteGroupPropertyQualifierValues.Add(item);
				}

			}
		}

		/// <summary>
		/// Same steps as CreateGroupProperties, called on the data-array path; a change to one body
		/// needs the same change in the other.
		/// </summary>
		private void CreateGroupPropertiesForDataArrays(bool currentModeFlag, BELLATORSiteComponentProperty objCompProp, string nControlVal)
		{
			string sSubCompID = objCompProp.PropertyID == null?"":objCompProp.PropertyID.ToString(SymConverter.Culture);
			string sControlVal = nControlVal ;	
			BELLATORLookUpProperties qualifierProp = new BELLATORLookUpProperties();
			string sSiteComponetformProperyValueID =  objCompProp.ID == null?"":objCompProp.ID.ToString(SymConverter.Culture);
			if (objCompProp.ObjectState == DBOperation.Add)
			{
				ConvertMasterGrpPropertiesToSiteGroupProperties(objCompProp, false);
			}
			else			
			{
				ArrayList itemsToRemove = new ArrayList();
				ArrayList itemsToAdd = new ArrayList();
				BELLATORModel.CascadeGPChanges(objCompProp, currentModeFlag, out itemsToRemove, out itemsToAdd);
				
				for (int i=0;i<itemsToRemove.Count;i++) 
				{
					BELLATORSiteGroupPropertyQualifierValue item = itemsToRemove[i] as BELLATORSiteGroupPropertyQualifierValue;
					_siteGroupPropertyQualifierValues.Remove(item);
				}
				for (int i=0;i<itemsToAdd.Count;i++) 
				{
					BELLATORSiteGroupPropertyQualifierValue item = itemsToAdd[i] as BELLATORSiteGroupPropertyQualifierValue;
					_siteGroupPropertyQualifierValues.Add(item);
				}

			}
		}

		/// <summary>
		/// Gives every mode value of a property its own copy of the master property's index-rule
		/// formula; nothing happens when the master has no formula ID. Each copy's parameters are
		/// rebound from the master template to the sibling property on the same site component,
		/// read in the same mode as the value.
		/// </summary>
		private void CreateIndexRuleFormulas(BELLATORSiteComponentProperty lscp)
		{
			BELLATORMasterProperty mp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lscp.PropertyID);
			if ((mp.IndexRuleFormulaID != "") && (mp.IndexRuleFormulaID != null))
			{
				BELLATORFormula indexRuleFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(mp.IndexRuleFormulaID);
				BELLATORFormulaParams orgParams = indexRuleFormula.Params;

				BELLATORSiteComponentPropertyValues spVals = lscp.Values;
				// One new formula per value: a property with values in modes 1 and 2 yields two
				// formulas, each with its own parameter set and ModeID.
				foreach (BELLATORSiteComponentPropertyValue spVal in spVals)
				{
					BELLATORFormula formulaObject = new BELLATORFormula();
					formulaObject.FormulaName = "Auto Generated IndexRule Formula";
					BELLATORModel.FormulasObj.Add(formulaObject);
					formulaObject.Expression = indexRuleFormula.Expression;
					spVal.FormulaID = formulaObject.ID;
					spVal.FormulaObj = formulaObject;
					BELLATORFormulaParams newParams = new BELLATORFormulaParams();
					foreach (BELLATORFormulaParam param in orgParams)
					{
						// A parameter's SourceOBJID names a master property, which is mapped to
						// that property's site-level instance on the same component.
						BELLATORSiteComponentProperty sourceProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromMasterPropertyID(lscp.ComponentID, param.SourceOBJID);
						BELLATORFormulaParam newParam = new BELLATORFormulaParam();
						newParam.FormulaID = formulaObject.ID;
						newParam.ParamName = param.ParamName;
						newParam.ModeID = spVal.ModeID;
						BELLATORMode mode = BELLATORModel.Modes.GetModeByID(spVal.ModeID);
						newParam.ModeName = mode.ModeName;
						newParam.SourceCollectioName = "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue";
						BELLATORSiteComponent sourceSiteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sourceProperty.ComponentID);
						// For example, component Pump1, property Flow and mode Normal give the
						// path SiteComponents\Pump1\Flow-Normal.
						string paramPath = "SiteComponents\\"+sourceSiteComponent.Name+"\\"+sourceProperty.Name+"-"+newParam.ModeName;
						newParam.ParamPath = paramPath;
						// The source property must already hold a value for this mode, because the
						// lookup result is dereferenced directly.
						newParam.CurrentValue = sourceProperty.Values.GetPropValueBysiteCompAndModeID(sourceProperty.ID, newParam.ModeID).ActualPropertyValue;
						newParam.UOM = sourceProperty.UOM;
						newParam.UIUOM = sourceProperty.UIUomID ;
						newParam.SourceOBJID = sourceProperty.ID ;
						newParam.PropertyName = sourceProperty.Name;
						// The display value is converted from the property's stored UOM to its UI
						// UOM; an empty source value converts to an empty string.
						newParam.CurrentValueInUIUOM = this.ConvertUOM(sourceProperty.UOM, sourceProperty.UIUomID, newParam.CurrentValue, null); 

						newParams.Add(newParam);
					}
					formulaObject.ModeID = spVal.ModeID;
					formulaObject.Params = newParams;
					formulaObject.IsFormula = true ;
					formulaObject.SourceCollectionName = "Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue";
					formulaObject.SourceObjectID = spVal.ID;
					formulaObject.SourcePropertyID = lscp.ID;
					// The formulas are only collected here; they are committed together later from
					// formulasToCommit.
					formulasToCommit.Add(formulaObject);
				}
			}
		}

		/// <summary>
		/// Converts a value string between two unit IDs. Empty or null input returns "". Equal IDs
		/// return the input unchanged, even when both are null. Otherwise both IDs must be
		/// non-empty for the utility to be called; for example, from "A" to null returns "".
		/// </summary>
		private string ConvertUOM(string fromUOMID, string newUOMID, string currentValue, string bellatorDataTypeID)
		{
			string retVal = "";
			if ((currentValue != null) && (currentValue != ""))
			{
				if (fromUOMID == newUOMID)
				{
					retVal = currentValue;
				}
				else if ((fromUOMID != null)&&(fromUOMID != "")&&(newUOMID != null)&&(newUOMID != ""))
				{
					retVal = Valnoria.LightRidge.BusinessObjects.Utilities.UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue, bellatorDataTypeID);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Creates the blank value records for a newly added property. With currentModeFlag set, it
		/// makes one record for each project mode other than "0", each carrying the model UOM and
		/// the master property's direction. Without the flag, it makes a single mode "0" record
		/// with direction "1" and derivation "4".
		/// </summary>
		private void CreatePropertyValues(bool currentModeFlag, string sPropID)
		{
			if (currentModeFlag)
			{
				for(int i=0; i<BELLATORModel.ProjectModes.Count; i++)
				{
					BELLATORMode mode = BELLATORModel.ProjectModes[i];
					if(mode.ModeId != "0")		// Do not do it for Currentmode
					{
						// The measurement system and UOM lookups do not depend on the mode, yet
						// they are repeated on every pass through the loop.
						BELLATORMeasurementSystem less = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
						BELLATORMeasurementSystemDefinitions mesysDef = BELLATORModel.ChildModel.MeasSysDef.GetUOMTypesForMSID(less.ID);
						// The property must already be in the model here, since its UOM type and
						// master property ID are read without a null check.
						BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);
						BELLATORMasterProperty bellatorMasterProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(lscp.PropertyID);
						string sModelUOM = mesysDef.GetLocaleUOM(less.ID, lscp.UOMTypeID);
						BELLATORSiteComponentPropertyValue objCompProp = new BELLATORSiteComponentPropertyValue();
						objCompProp.ModeID = mode.ModeId ;
						objCompProp.ModelUOM = sModelUOM ;
						objCompProp.SiteComponentPropertyID = sPropID;
						objCompProp.IsEditable = true;
						objCompProp.ReadOnlyAccess = false;
						objCompProp.Direction = bellatorMasterProp.Direction;
						_siteComponentPropertyValues.Add(objCompProp);
						// The record is also attached to the property's own Values when the model
						// holds it, so both views see the same object.
						BELLATORSiteComponentProperty subComp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);	
						if (subComp != null)
						{
							subComp.Values.Add(objCompProp);
						}
					}
				}
			}
			else
			{
				BELLATORSiteComponentPropertyValue objCompProp = new BELLATORSiteComponentPropertyValue();
				objCompProp.ModeID = "0";
				objCompProp.SiteComponentPropertyID = sPropID;
				objCompProp.Direction = "1";
				objCompProp.Derivation = "4";
				objCompProp.IsEditable = true;
				objCompProp.ReadOnlyAccess = false;
				_siteComponentPropertyValues.Add(objCompProp);
				BELLATORSiteComponentProperty subComp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);	
				if (subComp != null)
				{
					subComp.Values.Add(objCompProp);
				}
			}						
		}

		/// <summary>
		/// Same as CreatePropertyValues except that the per-mode records take no direction from a
		/// master property, and a property missing from the model is tolerated.
		/// </summary>
		private void CreateSiteSpecifeicPropertyValues(bool currentModeFlag, string sPropID)
		{
			if (currentModeFlag)
			{
				for(int i=0; i<BELLATORModel.ProjectModes.Count; i++)
				{
					BELLATORMode mode = BELLATORModel.ProjectModes[i];
					if(mode.ModeId != "0")		// Do not do it for Currentmode
					{
						BELLATORMeasurementSystem less = BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
						BELLATORMeasurementSystemDefinitions mesysDef = BELLATORModel.ChildModel.MeasSysDef.GetUOMTypesForMSID(less.ID);
						BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);
						// An attribute still in the add-new line is not in the model yet: it has no UOM type to look up.
						string sModelUOM = mesysDef.GetLocaleUOM(less.ID, lscp == null ? null : lscp.UOMTypeID);
						BELLATORSiteComponentPropertyValue objCompProp = new BELLATORSiteComponentPropertyValue();
						objCompProp.ModeID = mode.ModeId ;
						objCompProp.ModelUOM = sModelUOM ;
						objCompProp.SiteComponentPropertyID = sPropID;
						objCompProp.IsEditable = true;
						objCompProp.ReadOnlyAccess = false;
						_siteComponentPropertyValues.Add(objCompProp);
						BELLATORSiteComponentProperty subComp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);	
						if (subComp != null)
						{
							subComp.Values.Add(objCompProp);
						}
					}
				}
			}
			else
			{
				BELLATORSiteComponentPropertyValue objCompProp = new BELLATORSiteComponentPropertyValue();
				objCompProp.ModeID = "0";
				objCompProp.SiteComponentPropertyID = sPropID;
				objCompProp.Direction = "1";
				objCompProp.Derivation = "4";
				objCompProp.IsEditable = true;
				objCompProp.ReadOnlyAccess = false;
				_siteComponentPropertyValues.Add(objCompProp);
				BELLATORSiteComponentProperty subComp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sPropID);	
				if (subComp != null)
				{
					subComp.Values.Add(objCompProp);
				}
			}						
		}

		/// <summary>
		/// Collects the data objects of the current record's child rows in the named nested table,
		/// walking from the last row to the first, so rows r0, r1, r2 come back as [r2, r1, r0].
		/// </summary>
		private ArrayList GetChildRecords(GridTableControlPopupClosedEventArgs e,string childGrid)
		{
			ArrayList lstRecords = new ArrayList();
			for( int intArrIndex = ((GridDataBoundGroup)e.TableControl.Table.CurrentRecord.NestedTables[childGrid].ChildTable).Records.Count - 1 ; intArrIndex >= 0 ; intArrIndex-- )
			{
				object child = ((GridDataBoundGroup)e.TableControl.Table.CurrentRecord.NestedTables[childGrid].ChildTable).Records[intArrIndex].GetData();
				lstRecords.Add(child);
			}
			return lstRecords;
		} 


		/// <summary>
		/// Adds a uniform-child-list relation that binds the nested rows to the given collection
		/// property. The descriptor is returned so the caller can configure it further.
		/// </summary>
		private GridRelationDescriptor AddRelation(string name, GridRelationDescriptorCollection relations, string propName)
		{
			GridRelationDescriptor rd= new GridRelationDescriptor();
			rd.RelationKind = RelationKind.UniformChildList;
			rd.MappingName = propName;
			rd.Name = name;
			relations.Add(rd);
			return rd;
		}

		/// <summary>
		/// Shows the clipboard's text content in a message box.
		/// </summary>
		private void barPaste_Click(object sender, System.EventArgs e)
		{		
			System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
			string txtCopied =  (string)iData.GetData(System.Windows.Forms.DataFormats.Text);
			MessageBox.Show(txtCopied);
		}

        /// <summary>
        /// When a site component property is added, creates one value record for each mode-set
        /// definition, taking its direction from bellatorMasterPropertyDirections keyed by the
        /// master property ID. The new records go only into _siteComponentPropertyValues, not into
        /// the property's Values, and the grid is then refreshed.
        /// </summary>
        private void _siteCompPropsUserAndTimes_ItemAdded(object sender, System.EventArgs e) 
		{

			BELLATORSiteComponentProperty siteCompProp = sender as BELLATORSiteComponentProperty;
            if (siteCompProp.ModeID)
            {
                BELLATORModeSetDefinitions modeSetDefs = (BELLATORModeSetDefinitions)_app.BELLATORDataStoreObj.GetDataStoreObject(typeof(BELLATORModeSetDefinitions));
                foreach (BELLATORModeSetDefinition modeSetDef in modeSetDefs)
                {
                    BELLATORSiteComponentPropertyValue propVal = new BELLATORSiteComponentPropertyValue();
                    propVal.ModeID = modeSetDef.ModeID;
                    propVal.SiteComponentPropertyID = siteCompProp.ID;
                    string Direction = bellatorMasterPropertyDirections[siteCompProp.PropertyID.ToString(SymConverter.Culture)].ToString();
                    propVal.Direction = Direction;
                    // An input/output property ("Input/Output" or "3") is narrowed to input ("1")
                    // in mode "1"; every other mode keeps the master direction.
                    if (Direction == "Input/Output" || Direction == "3")
                    {
                        if (modeSetDef.ModeID == "1")
                            propVal.Direction = "1";
                    }
                    _siteComponentPropertyValues.Add(propVal);
                }
                gridSiteComponent.Refresh();
            }
		}

		/// <summary>
		/// Opens the override history for the value in the grid's innermost current row. Before the
		/// dialog appears, the owning property row must be marked IsTracked.
		/// </summary>
		private void Override(object sender, EventArgs e)
		{

			Element childTable = gridSiteComponent.Table.GetInnerMostCurrentElement();
			Element currentElement = gridSiteComponent.TableControl.Table.CurrentElement;
			GridNestedTable nestedTable = currentElement as GridNestedTable;

			GridNestedTable parent = nestedTable;
			GridTableDescriptor parentTableDescriptor = null;
			GridTableModel model = new GridTableModel();
			
			// Climbs the nested-table chain one level per pass until the current element is no
			// longer a nested table, so nestedTable ends as the last nested table reached, and its
			// ParentRecord supplies the IsTracked flag.
			while (parent!= null && parent.ChildTable !=null)
			{
				nestedTable = parent;
				parent = ((GridDataBoundGroup)nestedTable.ChildTable.ParentTable).CurrentElement as GridNestedTable;
				parentTableDescriptor = nestedTable.ParentTable.ParentTableDescriptor;
			}

			bool isCheck = (bool)(nestedTable.ParentRecord.GetValue("IsTracked"));
			BELLATORSiteComponentPropertyValue lscpv = ((GridRecord)childTable.GetRecord()).GetData() as BELLATORSiteComponentPropertyValue;
			if( !(((GridRecord)childTable.GetRecord()).GetData() == null) && isCheck)
			{
				BELLATORSiteComponentPropertyValueChanges bellatorChanges = new BELLATORSiteComponentPropertyValueChanges();
				BELLATORMode mode = new BELLATORMode();
				// Both queries splice record IDs into literal SQL, so each ID is passed through
				// EscapeSqlValue first.
				_app.DBManagerObj.PopulateCollection(bellatorChanges," WHERE SiteComponentPropertyID ='" + EscapeSqlValue(lscpv.SiteComponentPropertyID) + "' and ModeID = '" + EscapeSqlValue(lscpv.ModeID) + "' ");                 
                _app.DBManagerObj.PopulateObject(mode, typeof(BELLATORMode),@" Where ModeID = '" + EscapeSqlValue(lscpv.ModeID) + @"'");               
                // With no recorded changes, the current value is shown as the single entry so the
                // dialog never opens empty.
                if (bellatorChanges.Count == 0)
                {
                    bellatorChanges.Add(ConvertChanges(lscpv));
                }
                SiteComponentPropertyValueOverrides frmValEntry = new SiteComponentPropertyValueOverrides(bellatorChanges);
                frmValEntry.Text = frmValEntry.Text +" [" + mode.ModeName +"]";
                frmValEntry.ShowDialog(this);
            }
			else
			{
				Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_PROPVALUE_OVERRIDE","SID_LABEL",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Doubles each single quote so an ID can sit inside a quoted SQL literal: a'b becomes
		/// a''b, and null stays null.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Copies the identifying fields, value and effective plant time of a value record into a
		/// new change record.
		/// </summary>
		private BELLATORSiteComponentPropertyValueChange ConvertChanges(BELLATORSiteComponentPropertyValue objPropValue)
		{
			BELLATORSiteComponentPropertyValueChange objPropValChange = new BELLATORSiteComponentPropertyValueChange();
			objPropValChange.SiteComponentPropertyValueID = objPropValue.ID;
			objPropValChange.SiteComponentPropertyID = objPropValue.SiteComponentPropertyID;
			objPropValChange.PropertyValue = objPropValue.PropertyValue;
			objPropValChange.ModeID = objPropValue.ModeID;
			objPropValChange.EffectivePlantTime = objPropValue.EffectivePlantTime;
			return objPropValChange;
		}

		/// <summary>
		/// Reloads the form's data and rebuilds the grid, keeping the wait cursor up for the
		/// duration.
		/// </summary>
		public void Refresh()
		{
			this.Cursor = Cursors.WaitCursor;
			_gridExcelFormatter.UnwireGrid();

			// _called selects the reload that is scoped to _siteCompontId; otherwise the
			// parameterless InitDataSource is used.
			if(_called)
			{
                InitDataSource(_siteCompontId);
			}
            else
            {
                InitDataSource();
            }
			// clear the cell model to rebind it.
			gridSiteComponent.TableModel.CellModels.Remove("DropDownTree");
			// Relations are cleared so that InitializeGrid can add them again without duplicates.
			gridSiteComponent.TableDescriptor.Relations.Clear();

			// Detaching the QueryCellStyleInfo handler first means at most one copy stays attached
			// if InitializeGrid subscribes it again.
			gridSiteComponent.QueryCellStyleInfo -= new GridTableCellStyleInfoEventHandler(gridSiteComponent_QueryCellStyleInfo);
			InitializeGrid();	
			// The Excel formatter is rewired only once the grid has been fully rebuilt.
			_gridExcelFormatter.WireGrid(gridSiteComponent);
			this.Cursor = Cursors.Default;
		}
		#endregion Methods
	}
}
