/*
 * Handles the closing of a drop-down in the site component grid and applies the new choice to the
 * form's in-memory collections. When the focus is in a nested property row (no top-level current
 * record), a change to the simple/grouped, mode or UI unit column can do one of three things. It
 * can convert the existing per-mode values to the new unit, or refuse the edit. It can also ask
 * the user before discarding the old values and grouped properties, then rebuild them through the
 * Create* helpers. On a top-level row, changing the master plant item column can remove the
 * component's properties. When the preset-default option is on, ApplyDefaultSettings then clones
 * master properties, using as its template the existing component of that master type with the
 * highest InternalSortIndex. Index rule formulas are then built for inserted properties and
 * committed. Refused edits are undone with ResetCurrentCellWithoutDeactivate, and any exception is
 * logged instead of being thrown to the grid.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Valnoria.Globals.Enums;
using Valnoria.BusinessObjects;
using Fenvevel.Utils;
using Valnoria.Utils.MessageLogger;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.Options;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Grouping;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.PEAdvisor;
using Valnoria.Utils.MessageDispatcher;
using System.Collections.Generic;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for Manage Site Component.
	/// </summary>
	public partial class SiteComponentEntry : System.Windows.Forms.Form,ILRRUIContainer           
	{
		#region Events

		/// <summary>
		/// Runs after the user closes a drop-down in any cell of gridSiteComponent. It has two
		/// paths. The nested property-row path runs when the top-level table has no current record.
		/// The top-level path handles the site component row itself. The nested path may fall
		/// through to the top-level checks when it doesn't return.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventArgs e)
		{
			try
			{
				// The identity of the current cell tells whether the drop-down belonged to a
				// command cell instead of a data cell.
				GridGroupingControl grid = sender as GridGroupingControl;

                GridCurrentCell cc = grid.TableControl.CurrentCell;
                GridTableCellStyleInfoIdentity identity = grid.TableControl.Model[cc.RowIndex, cc.ColIndex].CellIdentity as GridTableCellStyleInfoIdentity;

                // For a command cell the handler only moves to the add-new record and stops. If
                // SetCurrent throws, the empty catch lets the handler continue with the normal
                // checks below.
                if (identity.TableCellType == GridTableCellType.CommandCell)
                {
                    try
                    {
                        grid.Table.AddNewRecord.SetCurrent();
                        return;
                    }
                    catch
                    {
                    }
                }

				// A null top-level current record means the focus sits inside a nested table, so
				// the edited row must be found by walking down the nested tables instead of
				// through CurrentRecord.
				if(gridSiteComponent.TableControl.Table.CurrentRecord ==  null)//To avoid record null ref exception in else block
				{
					Element oRecord = gridSiteComponent.TableControl.Table.CurrentElement;
					Element oInnerRecord = gridSiteComponent.TableControl.Table.GetInnerMostCurrentElement();
					if(oRecord==null)
						return;

					GridNestedTable gNestedTable = oRecord as GridNestedTable;
					GridNestedTable gNestedTableTemp = gNestedTable;
					GridTableDescriptor tableDescriptor = null;
					GridTableModel tableModel = new GridTableModel();

					// Each pass steps one nesting level deeper by following the current element of
					// the child's parent table. It stops when that element is not a nested table,
					// so gNestedTable ends at the deepest nested table that still has a child
					// table.
					while(gNestedTableTemp != null && gNestedTableTemp.ChildTable != null)
					{
						gNestedTable = gNestedTableTemp;
						gNestedTableTemp = gNestedTableTemp.ChildTable.ParentTable.CurrentElement as GridNestedTable;
						tableDescriptor = gNestedTable.ParentTable.ParentTableDescriptor;                 
					}

					// The table model of the deepest child table is the one whose row and column
					// indexes match the current cell, so headers and old text are read from it.
					GridChildTable childTab = gNestedTable.ChildTable;
					tableModel = childTab.ParentTable.TableModel;

					int rowindex = e.TableControl.CurrentCell.RowIndex;
					int Colindex = e.TableControl.CurrentCell.ColIndex;

					string strFldName = "";

					// The header text of the edited column decides the branch. It stays empty when
					// no column descriptor exists at that position, and then none of the
					// StartsWith tests below match.
					if(tableModel.GetColumnDescriptorAt(rowindex, Colindex) != null)
					{
						strFldName = tableModel.GetColumnDescriptorAt(rowindex, Colindex).HeaderText;
					}
                

				
					// Only the simple/grouped, mode and UI unit columns are handled here. Other
					// columns in nested rows skip straight to the table descriptor check further
					// down.
					if(strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_SIMPLEGROUP")) || strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_MODE"))|| strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_UIUOM")))
					{
						if (e.TableControl.CurrentCell.Renderer == null)
							return;
						
						string newText= e.TableControl.CurrentCell.Renderer.ControlText.ToString(SymConverter.Culture);
						string newValue= e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
						// The old formatted text comes from the model while the renderer still
						// holds the uncommitted choice. Equal texts mean the user picked the same
						// entry, so nothing is changed.
						string oldText=((GridStyleInfo) tableModel[rowindex, Colindex]).FormattedText; 
						if (newText == oldText)
							return;
						
						string propType="";
                    
                        // The edited site component property supplies its ID, type code, mode flag
                        // and master PropertyID. The existing grouped properties for that ID are
                        // also looked up before any of them change.
                        BELLATORSiteComponentProperty scp = ((Syncfusion.Grouping.Element) e.TableControl.Table.CurrentRecord).GetData() as BELLATORSiteComponentProperty;
                        String id = scp.ID;
                        propType = scp.Type;
                        Boolean modeid = scp.ModeID;
                        String PropertyId=scp.PropertyID;
                        BELLATORSiteComponentPropertyValues sitecompPropValuesColl = new BELLATORSiteComponentPropertyValues();
                        BELLATORSiteComponentGroupProperties sitecgpColl = _siteCompGroupedProperties.GetSiteCompGroupPropFromSiteCompPropID(id);
                      
                        ArrayList arl = new ArrayList();
                        // Existing property values are gathered from the "PropertyValues" child
                        // records only when the current record's Kind is not Record. Otherwise
                        // sitecompPropValuesColl stays empty.
                        if (!(((Element)e.TableControl.Table.CurrentRecord).Kind == DisplayElementKind.Record))
                        {
                            arl = GetChildRecords(e, "PropertyValues");
                        }
                        for (int i = 0; i < arl.Count; i++)
                            sitecompPropValuesColl.Add(arl[i]);

                        // The heavier handling below runs only when the property already has
                        // grouped properties or values that the change could affect.
                        if (sitecgpColl.Count > 0 || sitecompPropValuesColl.Count > 0)
						{
							// A unit change keeps the values and converts them. It compares
							// against the literal "UI UOM", not a header string.
							if(strFldName.StartsWith("UI UOM"))
							{
								Hashtable hset=new Hashtable();
								int masterModeCount = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ProjectModes.Count;
                                List<Valnoria.LightRidge.BusinessObjects.IPropertyValue> propvalues = BELLATORModel.PropertyValuesObj.GetPropValuesByPropID(scp.ID);
                                // hsetOfPropValue maps each mode ID to its value object. A second
                                // value with the same ModeID would make Hashtable.Add throw, which
                                // the outer catch logs.
                                Hashtable hsetOfPropValue = new Hashtable();

                                for (int i = 0; i < propvalues.Count; i++)
                                {
                                    BELLATORSiteComponentPropertyValue tempModeProp = propvalues[i] as BELLATORSiteComponentPropertyValue;
                                    hsetOfPropValue.Add(tempModeProp.ModeID, tempModeProp);
                                }

								// Modes are visited from masterModeCount down to 0, looking each
								// one up by its string form. For example, with 3 project modes the
								// keys "3", "2", "1" and "0" are tried, and missing modes are
								// skipped.
								for(int i = masterModeCount ; i >= 0 ; i--)
								{
                                    BELLATORSiteComponentPropertyValue tempModeProp = hsetOfPropValue[i.ToString(SymConverter.Culture)] as BELLATORSiteComponentPropertyValue;
                                    // scp.UOM still holds the unit from before the edit, because
                                    // the cell is only committed after this loop, so each value is
                                    // converted from the old unit to the chosen one.
                                    string strFromUom = scp.UOM;
                                    string strToUom = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();

                                    if (tempModeProp != null)
                                    {
                                        string newConvertedValue = UOMConversionUtility.ConvertUOM(strFromUom, strToUom, tempModeProp.PropertyValue, tempModeProp.BELLATORDataType);

                                        hset.Add(tempModeProp, newConvertedValue);
                                    }
								}
								// The new unit is committed to the cell only after every converted
								// value is computed. The converted strings are then written back
								// in a second pass.
								e.TableControl.CurrentCell.ConfirmChanges(true);

                                for (int i = masterModeCount; i >= 0; i--)
                                {
                                    BELLATORSiteComponentPropertyValue tempModeProp = hsetOfPropValue[i.ToString(SymConverter.Culture)] as BELLATORSiteComponentPropertyValue;
                                    // Only value objects that received a conversion in the first
                                    // loop are updated. A null conversion result is stored as
                                    // null.
                                    if (tempModeProp != null && hset.ContainsKey(tempModeProp))
									{
									
										string newValue1=hset[tempModeProp] == null ? null : hset[tempModeProp].ToString() ;
                                        tempModeProp.PropertyValue = newValue1;
									}
								}

								return;
							}

							// A null master PropertyID is treated as empty so the comparison below
							// covers both.
							PropertyId= (PropertyId==null)? "" : PropertyId;
							// A property tied to a master property may not switch between simple
							// and grouped. Its mode may not change while it has grouped
							// properties. Either case shows a message and restores the cell's
							// previous value.
							if ( (PropertyId!="") &&
                                (strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_SIMPLEGROUP")) || (sitecgpColl.Count > 0 && strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_MODE")))))
                            {
                                if (strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_MODE")))
                                    BELLATORMessagBox.ShowMessage("SID_MODECHANGE_RESTRICTED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                else
                                    BELLATORMessagBox.ShowMessage("SID_PROPCHANGE_RESTRICTED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

								e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
								return;
							}

                            ArrayList checkForSimpleMapping = null;
                            // A non-null but empty result allows the change after the user agrees
                            // to lose values. A null or non-empty result is reported as an
                            // existing mapping and the edit is refused.
                            checkForSimpleMapping = BELLATORModel.CheckForSimplePropertyMapping(scp);
                            if (checkForSimpleMapping != null && checkForSimpleMapping.Count <= 0)
                            {
                                DialogResult Message = BELLATORMessagBox.ShowMessage("SID_LOSE_PROPERTYVALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (Message == DialogResult.Yes)
                                {
                                    // Grouped properties are removed from the end backwards, each
                                    // together with its qualifier values, before the plain
                                    // property values are removed.
                                    for (int i = sitecgpColl.Count - 1; i >= 0; i--)
                                    {
                                        BELLATORSiteComponentGroupProperty sitecpgp = sitecgpColl[i];

                                        foreach (BELLATORSiteGroupPropertyQualifierValue val in sitecpgp.GroupPptiesQualifierValues)
                                            _siteGroupPropertyQualifierValues.Remove(val);
                                        _siteCompGroupedProperties.Remove(sitecpgp);
                                    }

                                    foreach (BELLATORSiteComponentPropertyValue spv in sitecompPropValuesColl)
                                        _siteComponentPropertyValues.Remove(spv);
                                }
                                else
                                {
                                    // Declining the data loss restores the previous cell value and
                                    // leaves all collections untouched.
                                    e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                    return;
                                }

                                // For the simple/grouped column the new structure is built with
                                // the property's current mode flag. A grouped choice uses newValue
                                // as the property type ID, and data-array types get their own
                                // group builder.
                                if (strFldName == "Simple/Grouped")
                                {
                                    if (newText == "Simple")
                                    {
                                        CreatePropertyValues(modeid, id);
                                    }
                                    else
                                    {
                                        BELLATORPropertyType proprtype = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(newValue);
                                        if (proprtype != null && proprtype.IsDataArray)
                                        {
                                            CreateGroupPropertiesForDataArrays(modeid, scp, newValue);
                                        }
                                        else
                                        {
                                            CreateGroupProperties(modeid, scp, newValue);
                                        }
                                    }
                                }
                                else if (strFldName == "Mode")
                                {
                                    // For the mode column the property's existing type drives the
                                    // rebuild, and the new mode comes from the chosen text "True"
                                    // or otherwise false.
                                    string strPropType = (object)scp.Type == null ? "" : scp.Type.ToString(SymConverter.Culture);
                                    if (newText == "True")
                                    {
                                        // Type "1" is rebuilt as plain per-mode values. Any other
                                        // type is rebuilt as grouped properties, split by whether
                                        // its property type is a data array.
                                        if (propType == "1")
                                        {
                                            CreatePropertyValues(true, id);
                                        }
                                        else
                                        {
                                            BELLATORPropertyType proprtype = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(strPropType);
                                            if (proprtype != null && proprtype.IsDataArray)
                                            {
                                                CreateGroupPropertiesForDataArrays(true, scp, strPropType);
                                            }
                                            else
                                            {
                                                CreateGroupProperties(true, scp, strPropType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (propType == "1")
                                        {
                                            CreatePropertyValues(false, id);
                                        }
                                        else
                                        {
                                            BELLATORPropertyType proprtype = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(strPropType);
                                            if (proprtype != null && proprtype.IsDataArray)
                                            {
                                                CreateGroupPropertiesForDataArrays(false, scp, strPropType);
                                            }
                                            else
                                            {
                                                CreateGroupProperties(false, scp, strPropType);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached when the mapping check returned null or a non-empty
                                // list. The edit is refused and the cell is restored.
                                BELLATORMessagBox.ShowMessage("SID_MAPPING_EXISTS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                                return;
						}
                        }
                        else if (scp.PropertyID == null || scp.PropertyID == "")
                        {
                            // A property with no grouped properties or values and no master
                            // PropertyID gets site-specific values created for its mode and ID.
                            CreateSiteSpecifeicPropertyValues(scp.ModeID, scp.ID);
                        }
                        else
                        {
                            // A property tied to a master property but with nothing to rebuild
                            // leaves without committing the cell here.
                            return;
                        }

						// Commits the drop-down choice after the collections have been adjusted
						// for it.
						e.TableControl.CurrentCell.ConfirmChanges();
					}
				}

				// For a foreign-key child table only the IsDerived column goes on. Its grid column
				// index is its field index plus the indent columns before the fields, and any
				// other column returns here.
				if (e.TableControl.TableDescriptor.IsForeignKeyRelationChildTableDescriptor())
				{
					int ColIdx = e.TableControl.TableDescriptor.Fields.IndexOf("IsDerived") + e.TableControl.TableDescriptor.GetColumnIndentCount();
					if (!(e.TableControl.CurrentCell.ColIndex == ColIdx))
					{
						return;
					}
				}
				else
				{
					// The rest applies to the top-level site component row. scItem is the bound
					// component whose MasterComponentType is compared with the new choice.
					BELLATORSiteComponent scItem = gridSiteComponent.CurrencyManager.Current as BELLATORSiteComponent;
					int mstrColIdx = gridSiteComponent.TableDescriptor.Fields.IndexOf("MasterComponentType") - 2;

					// Only a change in the master plant item column can replace the component's
					// properties and defaults.
					if(gridSiteComponent.TableModel.GetHeaderColumnDescriptorAt(e.TableControl.CurrentCell.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEM"))
					{
						if(e.TableControl.Table.CurrentRecord ==  null)
						{
							return;
						}

						// When the current record's Kind is not Record, its nested "Properties"
						// table is checked. If it has rows, a type change must first remove them.
						if(!(((Element)e.TableControl.Table.CurrentRecord).Kind == DisplayElementKind.Record))
						{
							if(((Group)e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable).Records.Count > 0)
							{
								// The filter bar row also shows this drop-down, and a choice made
								// there must not touch any data.
								if(e.TableControl.CurrentCell.Renderer.CurrentStyle.CellType == "FilterBarCell")
                            return;
                        
                        string newMCPType = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
                        string oldMCPType = scItem.MasterComponentType;

								// Picking the master type the component already has needs no
								// confirmation and no changes.
								if(oldMCPType != newMCPType)
                        {
                            DialogResult Message = BELLATORMessagBox.ShowMessage("SID_LOSE_PROPERTYVALUE", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (Message == DialogResult.Yes)
                            {
                                // Properties are removed from the last record backwards, each
                                // after its values are removed from _siteComponentPropertyValues.
                                for (int j = ((Group)e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable).Records.Count - 1; j >= 0; j--)
                                {
                                    object sitecompPropObj = (((Element)((Group)e.TableControl.Table.CurrentRecord.NestedTables["Properties"].ChildTable).Records[j]).GetData());
                                    BELLATORSiteComponentProperty sitecp = sitecompPropObj as BELLATORSiteComponentProperty;

                                    foreach (BELLATORSiteComponentPropertyValue spv in sitecp.Values)
                                        _siteComponentPropertyValues.Remove(spv);

                                    _siteCompProperties.Remove(sitecompPropObj);
                                }

                                // Default properties are applied only when the preset-default
                                // option is on. Without it the old properties are removed and none
                                // are added.
                                BELLATOROptions option = _app.GetOptions();
                                if (option.UsePreSetDefaultSetting == true)
                                {
                                    ApplyDefaultSettings(grid, e);

                                    // Properties added by ApplyDefaultSettings are in INSERT state
                                    // among the changes, and each gets index rule formulas before
                                    // formulasToCommit is committed in one call.
                                    foreach (BELLATORSiteComponentProperty prop in _siteCompProperties.GetChanges())
                                    {
                                        if (prop.ObjectState == DBOperation.INSERT)
                                        {
                                            CreateIndexRuleFormulas(prop);
                                        }
                                    }
                                    _app.DBManagerObj.CommitCollection(formulasToCommit);
                                }
                            }
                            else
                            {
                                // Declining restores the previous master type and keeps the
                                // existing properties.
                                e.TableControl.CurrentCell.ResetCurrentCellWithoutDeactivate();
                            }
                            
                        }
								
							}
							else
							{
								// A component without nested properties loses nothing, so defaults
								// are applied without asking.
								BELLATOROptions option = _app.GetOptions();
								if(option.UsePreSetDefaultSetting == true)
								{
									ApplyDefaultSettings(grid, e);

									foreach(BELLATORSiteComponentProperty prop in _siteCompProperties.GetChanges())
									{
										if(prop.ObjectState == DBOperation.INSERT)
										{
											CreateIndexRuleFormulas(prop);
										}
									}
									_app.DBManagerObj.CommitCollection(formulasToCommit);
								}
							}
						}
						else
						{
							// Same default handling for a current record whose Kind is Record.
							BELLATOROptions option = _app.GetOptions();
							if(option.UsePreSetDefaultSetting == true)
							{
								ApplyDefaultSettings(grid, e);

								foreach(BELLATORSiteComponentProperty prop in _siteCompProperties.GetChanges())
								{
									if(prop.ObjectState == DBOperation.INSERT)
									{
										CreateIndexRuleFormulas(prop);
									}
								}
								_app.DBManagerObj.CommitCollection(formulasToCommit);
							}
						}
					}
				}
		}
			catch(Exception ex)
			{
				// Every failure in the handler ends here and is logged with only its message, so a
				// bad drop-down choice does not propagate into the grid's event code.
				Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellCloseDropDown Event:" + ex.Message, Logger.Level.ERROR);
			}
		}

		/// <summary>
		/// Clones master properties onto the current site component when its master plant item
		/// changes. It reads the new choice from the renderer and the old text from the top-level
		/// table model. It then copies Direction and sets Derivation on the clones' values from the
		/// matching properties of a template component of the same master type.
		/// </summary>
		private void ApplyDefaultSettings(GridGroupingControl grid, GridTableControlPopupClosedEventArgs e)
		{
			int rowindex = e.TableControl.CurrentCell.RowIndex;
			int Colindex = e.TableControl.CurrentCell.ColIndex;

			string strFldName = "";

			if(gridSiteComponent.Table.TableModel.GetColumnDescriptorAt(rowindex, Colindex) != null)
			{
				strFldName = gridSiteComponent.Table.TableModel.GetColumnDescriptorAt(rowindex, Colindex).HeaderText;
			}

			// Only the master plant item column leads to default settings, matched by the start of
			// its header text.
			if(strFldName.StartsWith(BELLATORHeaderText.GetHeaderString("SID_MASTERPLANTITEM")))
			{
				BELLATORSiteComponent siteComponent = ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORSiteComponent;
				string newText = e.TableControl.CurrentCell.Renderer.ControlText.ToString(SymConverter.Culture);
				string newValue = e.TableControl.CurrentCell.Renderer.ControlValue.ToString();
				string oldText = ((GridStyleInfo)gridSiteComponent.Table.TableModel[rowindex, Colindex]).FormattedText;

				// An unchanged selection adds nothing.
				if(oldText == newText)
					return;

				// Candidates for a template are the existing site components already using the
				// newly chosen master component ID. With none, no defaults are applied.
				BELLATORSiteComponents scFilteredColl = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(newValue);

				if(scFilteredColl.Count > 0)
				{
					// Sorting descending by InternalSortIndex puts the component with the largest
					// index first, and that one becomes the template.
					scFilteredColl.SortColumn = "InternalSortIndex";
					scFilteredColl.SortingOrder = GenericComparer.SortOrder.Descending;
					scFilteredColl.Sort();
					BELLATORSiteComponent scTemp = scFilteredColl[0];
					BELLATORSiteComponentProperties scProps = scTemp.Properties;

					// Without template properties there is nothing to copy, so the new component
					// gets no default properties.
					if(scProps.Count > 0)
					{
						BELLATORMasterProperties mProps = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertiesByType(newValue);

						foreach(BELLATORMasterProperty mp in mProps)
						{
							foreach(BELLATORSiteComponentProperty scp in scProps)
							{
								String scpId = "";
								bool isCloned = false;
								// A master property is cloned once for every template property
								// that refers to it, so each matching pair adds one clone to both
								// collections.
								if(mp.PropID == scp.PropertyID)
								{
									// The clone belongs to the edited component, and its ID is
									// kept in scpId to find the values created for it below.
									BELLATORSiteComponentProperty scpCloned = ConverMaterPropToSiteCompProp(mp);
									scpId = scpCloned.ID;
									scpCloned.ComponentID = siteComponent.SiteComponentID;
									_siteCompProperties.Add(scpCloned);
									siteComponent.Properties.Add(scpCloned);
									// The type code is read from the template property's Type. "1"
									// creates plain per-mode values, and any other code converts
									// master grouped properties and marks the clone as grouped.
									string propType = (object)scpCloned.Type == null ? "" : scp.Type.ToString(SymConverter.Culture);
									if(propType == "1")
									{
										CreatePropertyValues(scpCloned.ModeID, scpCloned.ID);
									}
									else
									{
										ConvertMasterGrpPropertiesToSiteGroupProperties(scpCloned, false);
										isCloned = true;
									}


									#region PropertyValues

									if(!isCloned)
									{
										// Template values and the clone's freshly created values
										// are both fetched by property ID. The clone's values
										// exist only because CreatePropertyValues ran just above.
										BELLATORSiteComponentPropertyValues scpvProps = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(scp.ID);
										BELLATORSiteComponentPropertyValues scpvClonedProps = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(scpId);

										foreach(BELLATORSiteComponentPropertyValue scpv in scpvProps)
										{
											foreach(BELLATORSiteComponentPropertyValue scpvCloned in scpvClonedProps)
											{
												// Values are paired by mode. Direction is copied
												// from the template, and Derivation is then set from
												// the mode and the copied direction or value.
												if(scpv.ModeID == scpvCloned.ModeID)
												{
													scpvCloned.Direction = scpv.Direction;
													// Mode "1" uses "4" when the clone has a non-empty
													// value and "1" otherwise. Modes "2" and "3" use "7"
													// for direction "2". Other directions give "4" in
													// mode "2" and "22" in mode "3", so mode "3" with
													// direction "1" gets "22". Other modes keep their
													// Derivation.
													if(scpvCloned.ModeID == "1")
													{
														if((scpvCloned.PropertyValue != null) && (scpvCloned.PropertyValue != ""))
														{
															scpvCloned.Derivation = "4";
														}
														else
														{
															scpvCloned.Derivation = "1";
														}
													}
													else if(scpvCloned.ModeID == "2")
													{
														if(scpvCloned.Direction != "2")
														{
															scpvCloned.Derivation = "4";
														}
														else
														{
															scpvCloned.Derivation = "7";
														}
													}
													else if(scpvCloned.ModeID == "3")
													{
														if(scpvCloned.Direction != "2")
														{
															scpvCloned.Derivation = "22";
														}
														else
														{
															scpvCloned.Derivation = "7";
														}
													}
												}
											}
										}
									}

									#endregion
									else
									{
										#region Group Properties

										// For grouped clones the qualifier values of the template
										// and of the clone are fetched by their site component
										// property IDs.
										BELLATORSiteGroupPropertyQualifierValues scGroupQualifierColl = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromSiteComPropID(scp.ID);

										BELLATORSiteGroupPropertyQualifierValues scGroupQualifierClonedColl = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetGroupQualifierValuesFromSiteComPropID(scpId);

										foreach(BELLATORSiteGroupPropertyQualifierValue scGroupQualifier in scGroupQualifierColl)
										{
											foreach(BELLATORSiteGroupPropertyQualifierValue scGroupQualifierCloned in scGroupQualifierClonedColl)
											{
												// A qualifier value pairs with its clone only when
												// the qualifier, mode and lookup property IDs all
												// match. A pair then gets the template's Direction
												// and the same Derivation rules used for plain
												// values.
												if((scGroupQualifierCloned.LookUpQualifierID == scGroupQualifier.LookUpQualifierID)
												  && (scGroupQualifierCloned.ModeID == scGroupQualifier.ModeID)
												  && (scGroupQualifierCloned.LookUpPropertiesID == scGroupQualifier.LookUpPropertiesID))
												{
													scGroupQualifierCloned.Direction = scGroupQualifier.Direction;

													if(scGroupQualifierCloned.ModeID == "1")
													{
														if((scGroupQualifierCloned.PropertyValue != null) && (scGroupQualifierCloned.PropertyValue != ""))
														{
															scGroupQualifierCloned.Derivation = "4";
														}
														else
														{
															scGroupQualifierCloned.Derivation = "1";
														}
													}
													else if(scGroupQualifierCloned.ModeID == "2")
													{
														if(scGroupQualifierCloned.Direction != "2")
														{
															scGroupQualifierCloned.Derivation = "4";
														}
														else
														{
															scGroupQualifierCloned.Derivation = "7";
														}
													}
													else if(scGroupQualifierCloned.ModeID == "3")
													{
														if(scGroupQualifierCloned.Direction != "2")
														{
															scGroupQualifierCloned.Derivation = "22";
														}
														else
														{
															scGroupQualifierCloned.Derivation = "7";
														}
													}
												}
											}
										}

										#endregion
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
