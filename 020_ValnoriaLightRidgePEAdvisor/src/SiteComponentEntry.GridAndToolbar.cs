/*
 * Builds and runs a plant-items editor on a Syncfusion grouping grid, with site components at the
 * top level and three nested tables: Properties, PropertyValues under each property, and
 * AdditionalInfos. InitializeGrid registers every source list by relation name, creates columns
 * from each list's item type, and hooks dropdown, style and expand handlers. The toolbar adds
 * master properties to the current component: they are converted to component properties, then
 * given simple values or grouped properties. Deleting is split across two methods that share
 * fields. ProcessCmdKey checks the role's delete permission and sets _isDeletePress, and
 * gridSiteComponent_RecordDeleting reads that flag and records its decision in _isRecordeDel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;

using Util = Valnoria.Utils;

namespace Valnoria.LightRidge.PEAdvisor
{

	#region SiteComponentEntry
	public partial class SiteComponentEntry : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer
	{
		#region InitializeGrid
		/// <summary>
		/// Rebuilds the whole grid hierarchy from the current collections. Filters, relations and
		/// source lists are cleared first, so calling it again does not stack a second copy of each
		/// relation or named source list.
		/// </summary>
		private void InitializeGrid()
		{
			// Layout stays suspended while the descriptors change and resumes only after the last
			// relation is added.
			gridSiteComponent.SuspendLayout();
			gridSiteComponent.TableDescriptor.RecordFilters.Clear();
			gridSiteComponent.TopLevelGroupOptions.CaptionText = Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_PLANT_ITEMS") + " {RecordCount} " + Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			gridSiteComponent.TableDescriptor.AllowNew = true;
			gridSiteComponent.TableDescriptor.AllowRemove = true;
			gridSiteComponent.TableDescriptor.AllowEdit = true;
			gridSiteComponent.TableControlCurrentCellCloseDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlPopupClosedEventHandler(gridSiteComponent_TableControlCurrentCellCloseDropDown);
			gridSiteComponent.TableControlCurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventHandler(gridSiteComponent_TableControlCurrentCellShowingDropDown);

			gridSiteComponent.TableDescriptor.Relations.Clear();
			gridSiteComponent.Engine.SourceListSet.Clear();

			// Maps each foreign-key property name to a collection loaded from the database.
			// InitializeGridColumns can use these lists as the lookup data for the matching
			// columns.
			Hashtable fkList = new Hashtable();
			System.Collections.Generic.Dictionary<string, Valnoria.BusinessObjects.SymForeignKeyFieldAttribute> fKeys;
			System.Collections.Generic.Dictionary<string, Valnoria.BusinessObjects.SymChildDataAttribute> cDatas;
			Valnoria.LightRidge.BusinessObjects.BELLATORBusinessObjectUtilities.GetObjectInfo(_siteComponents.ItemType, out fKeys, out cDatas);
			foreach (string propName in fKeys.Keys)
			{
				Valnoria.BusinessObjects.SymForeignKeyFieldAttribute fAttrb = fKeys[propName];
				// The attribute names only a collection type, so an empty instance is created here
				// and then filled by PopulateCollection.
				object obj = Activator.CreateInstance(fAttrb.CollectionType);
				_app.DBManagerObj.PopulateCollection(obj, false);
				// fKeys is a dictionary, so its keys are unique and this Add cannot meet a
				// duplicate name.
				fkList.Add(propName, obj);
			}
			SyncGridUtilities.InitializeGridColumns(gridSiteComponent, _siteComponents.ItemType, null, fkList);
			// The name "ParentTable" is what the engine uses to find the top-level list; each
			// nested relation below is matched by its own ChildTableName.
			gridSiteComponent.Engine.SourceListSet.Add("ParentTable", _siteComponents);
			// Setting null first makes the assignment a real change, so the grid rebinds even when
			// _siteComponents is the same object it was bound to before.
			gridSiteComponent.DataSource = null;
			gridSiteComponent.DataSource = _siteComponents;

			GridRelationDescriptor childDesc = new GridRelationDescriptor("Properties");

			childDesc.ChildTableName = "Properties";
			// Links a component to its properties: the parent's SiteComponentID is matched against
			// ComponentID in each Properties row.
			childDesc.RelationKeys.Add("SiteComponentID", "ComponentID");
			childDesc.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;

			childDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.DarkGoldenrod;
			childDesc.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			childDesc.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ATTRIBUTES") + " {RecordCount} " + Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			// ShowDisabledRelatedFields controls how relation fields appear in the grid.
			gridSiteComponent.ShowRelationFields = Syncfusion.Grouping.ShowRelationFields.ShowDisabledRelatedFields;
			childDesc.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = Color.LightYellow;

			gridSiteComponent.TableDescriptor.Relations.Add(childDesc);
			gridSiteComponent.NestedTableGroupOptions.ShowFilterBar = true;
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
			gridSiteComponent.Engine.SourceListSet.Add("Properties", _siteCompProperties);

			// The cell model is added only when absent, so running InitializeGrid again does not
			// register DropDownTree twice.
			if (!gridSiteComponent.TableModel.CellModels.ContainsKey("DropDownTree"))
				gridSiteComponent.TableModel.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(gridSiteComponent.TableModel, new PlantLevelTreeControlStructure()));
			
			// Columns for Properties are created from the item type of _siteCompProperties. The
			// UOM and HistTagID lookups below depend on those columns already existing.
			SyncGridUtilities.InitializeGridColumns(gridSiteComponent, childDesc.ChildTableDescriptor, _siteCompProperties.ItemType, null);
			gridSiteComponent.QueryCellStyleInfo += new Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventHandler(gridSiteComponent_QueryCellStyleInfo);
			childDesc.ChildTableDescriptor.RecordExpanding += new Syncfusion.Grouping.RecordEventHandler(ChildTableDescriptor_RecordExpanding);
			childDesc.ChildTableDescriptor.RecordCollapsing += new Syncfusion.Grouping.RecordEventHandler(ChildTableDescriptor_RecordCollapsing);
			childDesc.ChildTableDescriptor.Columns["UOM"].AllowFilter=false;
			childDesc.ChildTableDescriptor.Columns["HistTagID"].AllowFilter=false;
			// HistTagID becomes a list cell bound to _bellatorHistdata. It stores HistTagUID in
			// the record and shows the HistTag text.
			childDesc.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell.CellType="GridListControl";
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo UOMList = childDesc.ChildTableDescriptor.Columns["UOM"].Appearance.AnyRecordFieldCell;			
			UOMList.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			// A non-exclusive choice list lets the UOM cell keep a value that is not among its
			// dropdown entries.
			UOMList.ExclusiveChoiceList = false;
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo HistTagList = childDesc.ChildTableDescriptor.Columns["HistTagID"].Appearance.AnyRecordFieldCell;
			HistTagList.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			HistTagList.DataSource = _bellatorHistdata;
			HistTagList.ValueMember = "HistTagUID";
			HistTagList.DisplayMember = "HistTag";
			
			//Adding PropertyValues relationship
			GridRelationDescriptor descPropValues = new GridRelationDescriptor("PropertyValues");
			
			descPropValues.ChildTableName = "PropertyValues";
			// Links a property to its values: the property's ID is matched against
			// SiteComponentPropertyID.
			descPropValues.RelationKeys.Add("ID", "SiteComponentPropertyID");
			descPropValues.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;
			descPropValues.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.OrangeRed;
			descPropValues.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			descPropValues.ChildTableDescriptor.AllowEdit = true;
			// Value rows can be edited but not added or removed by hand. They change only through
			// code, such as CreatePropertyValues and the removals in
			// gridSiteComponent_RecordDeleting.
			descPropValues.ChildTableDescriptor.AllowRemove = false;
			descPropValues.ChildTableDescriptor.AllowNew = false;
			descPropValues.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_VALUES") + " {RecordCount} " + Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");
			descPropValues.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor= Color.LightYellow;
			childDesc.ChildTableDescriptor.Relations.Add(descPropValues);
			// The Properties engine gets its own named source lists, so the PropertyValues
			// relation under it can resolve "PropertyValues".
			childDesc.ChildTableDescriptor.Engine.SourceListSet.Add("Properties", _siteCompProperties);
			childDesc.ChildTableDescriptor.Engine.SourceListSet.Add("PropertyValues", _siteComponentPropertyValues);
			gridSiteComponent.NestedTableGroupOptions.ShowFilterBar = true;
			descPropValues.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = false;
			// These nested options are set again when AdditionalInfos is added, and the last
			// assignment wins. The filter bar ends up shown, with the add-new row after the
			// details and not before.
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = false;
			SyncGridUtilities.InitializeGridColumns(gridSiteComponent, descPropValues.ChildTableDescriptor, _siteComponentPropertyValues.ItemType, null);
			(descPropValues.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell).ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			(descPropValues.ChildTableDescriptor.Columns[0].Appearance.AnyRecordFieldCell).ExclusiveChoiceList = false;
			Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cellModelUOM= descPropValues.ChildTableDescriptor.Columns["ModelUOM"].Appearance.AnyRecordFieldCell;
			cellModelUOM.ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
			cellModelUOM.ExclusiveChoiceList = false;

			descPropValues.ChildTableDescriptor.GroupExpanding += new Syncfusion.Grouping.GroupEventHandler(ChildTableDescriptor_GroupExpanding);
			
			GridRelationDescriptor childAdditionalInfos = new GridRelationDescriptor("AddInfos");
			
			childAdditionalInfos.ChildTableName = "AdditionalInfos";
			// AdditionalInfos uses the same key pair as Properties, so both detail tables of a
			// component are filtered by its SiteComponentID.
			childAdditionalInfos.RelationKeys.Add("SiteComponentID", "ComponentID");
			childAdditionalInfos.RelationKind = Syncfusion.Grouping.RelationKind.RelatedMasterDetails;

			childAdditionalInfos.ChildTableDescriptor.Appearance.GroupCaptionCell.BackColor = Color.Maroon;
			childAdditionalInfos.ChildTableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			childAdditionalInfos.ChildTableDescriptor.TopLevelGroupOptions.CaptionText = Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ADDITIONAL_INFO") + " {RecordCount} " + Util.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ITEMS");

			childAdditionalInfos.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor= Color.LavenderBlush;

			gridSiteComponent.TableDescriptor.Relations.Add(childAdditionalInfos);
			gridSiteComponent.NestedTableGroupOptions.ShowFilterBar = true;
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordBeforeDetails = false;
			gridSiteComponent.NestedTableGroupOptions.ShowAddNewRecordAfterDetails = true;
			gridSiteComponent.Engine.SourceListSet.Add("AdditionalInfos", _siteCompAdditionalinfos);
			SyncGridUtilities.InitializeGridColumns(gridSiteComponent, childAdditionalInfos.ChildTableDescriptor, _siteCompAdditionalinfos.ItemType, null);

			gridSiteComponent.ResumeLayout(true);
			// Each row pairs a column name with a value, and the table is handed to Validations
			// together with the grid.
			string [,]validationPlanItem = {{"Description","255"},{"Comments","255"}};
			Valnoria.LightRidge.PEAdvisor.GridUtilities.Validations validatePlanItem = new Validations(gridSiteComponent, validationPlanItem);
		}
		
		/// <summary>
		/// Takes the current site component from the grid's CurrencyManager and reads its
		/// AdditionaInfo; nothing happens when the list, the current item or that value is null.
		/// </summary>
		private void SetDataSourceForAdditionalInfo()
		{
			if(_siteComponents != null)
			{
				CurrencyManager cm = (CurrencyManager)this.gridSiteComponent.BindingContext[gridSiteComponent.DataSource];
				Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent siteComp = (Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent)cm.Current;
				if(siteComp != null)
				{
					object obj = siteComp.AdditionaInfo;
					if(obj != null)
					{
					}	
				}
			}
		}

		#endregion /* InitializeGrid() */

		#region EquipmentEntry Load
		/// <summary>
		/// Sets the initializing flag, hooks the delete handler, and wires the Excel formatter to
		/// the grid. EquipmentEntry_Closed unwires the formatter again.
		/// </summary>
		private void EquipmentEntry_Load(object sender, System.EventArgs e)
		{
			initializing = true;
			gridSiteComponent.RecordDeleting += new Syncfusion.Grouping.RecordEventHandler(gridSiteComponent_RecordDeleting);
			_gridExcelFormatter.WireGrid(gridSiteComponent);
		}
		#endregion

		#region ConverMaterPropToSiteCompProp
		/// <summary>
		/// Turns a master property into a new, unsaved component property. It copies the identity
		/// and type fields and looks up a UOM for the current model's measurement system and the
		/// property's UOM type.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty ConverMaterPropToSiteCompProp(Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperty lmpObj)
		{
			Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty lscpObj = new Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty();
			lscpObj.ComponentID = lmpObj.ComponentID;
			lscpObj.Name = lmpObj.Name;
			lscpObj.Description = lmpObj.Description;
			lscpObj.UOMTypeID = lmpObj.MasterPropertyUOMTypeID;
			Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions lmsds = (Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions)this._app.BELLATORDataStoreObj.GetDataStoreObject(typeof(Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions));
			Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystem lms = Valnoria.LightRidge.BusinessObjects.BELLATORModel.MeasurementSystems.GetCurrentModelUOM();
			string lmsID = lms.ID;
			lscpObj.UOM = lmsds.GetLocaleUOM(lmsID, lscpObj.UOMTypeID);

			// Keeps the first direction seen for each PropID. For example, if "P1" comes first
			// with "In" and later with "Out", the map keeps "In". A null direction is stored as
			// "".
			if (!bellatorMasterPropertyDirections.Contains(lmpObj.PropID))
			{//Ignore duplicate entries as they overwrite previous values
				if (lmpObj.Direction == null)
					bellatorMasterPropertyDirections.Add(lmpObj.PropID, "");
				else
					bellatorMasterPropertyDirections.Add(lmpObj.PropID, lmpObj.Direction);
			}
			
			lscpObj.Type = lmpObj.Type;
			lscpObj.ModeID = lmpObj.ModeID;
			lscpObj.PropertyID = lmpObj.PropID;

			return lscpObj;
		}
		#endregion /* ConverMaterPropToSiteCompProp */

		#region ConvertMasterGrpPropertiesToSiteGroupProperties
		/// <summary>
		/// Asks BELLATORModel for the grouped properties and qualifier values that belong to lscp
		/// and appends them to the form's collections. bar_Click passes false, so its additions
		/// stay in memory only.
		/// </summary>
		public void ConvertMasterGrpPropertiesToSiteGroupProperties(
			Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty lscp,
			bool isCommitChanges)
		{
			ArrayList retSiteCompGrpProps = new ArrayList();
			ArrayList retSiteGrpPropQualifierProps = new ArrayList();

			Valnoria.LightRidge.BusinessObjects.BELLATORModel.CreateGroupedProperties(lscp,
				out retSiteCompGrpProps, out retSiteGrpPropQualifierProps);

			for(int i = 0; i < retSiteCompGrpProps.Count; i++)
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentGroupProperty lscgp =
					retSiteCompGrpProps[i] as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentGroupProperty;
				// Items are cast with as, so anything that is not a
				// BELLATORSiteComponentGroupProperty is added as null.
				_siteCompGroupedProperties.Add(lscgp);
			}
			for(int i = 0; i < retSiteGrpPropQualifierProps.Count; i++)
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue lsgqpv =
					retSiteGrpPropQualifierProps[i] as Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValue;
				_siteGroupPropertyQualifierValues.Add(lsgqpv);                
			}

			if (isCommitChanges)
			{
				// Qualifier values are committed before grouped properties. Both collections are
				// then refreshed, so they reflect what the database holds after the commit.
				_app.DBManagerObj.CommitCollection(_siteGroupPropertyQualifierValues);
				_app.DBManagerObj.CommitCollection(_siteCompGroupedProperties);

				_siteGroupPropertyQualifierValues.RefreshCollection();
				_siteCompGroupedProperties.RefreshCollection();
			}
		}
		#endregion ConvertMasterGrpPropertiesToSiteGroupProperties
		/// <summary>
		/// Only the "MP" item does work: it loads the master properties for the current component's
		/// type, shows AddMasterProperties, and adds whatever was ticked. For any other item, the
		/// current component is only read.
		/// </summary>
		private void bar_Click(object sender, System.EventArgs e)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem bar = sender as  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem;
			if(bar.ID == "MP") //masterproperty
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent equipment = (Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent)gridSiteComponent.CurrencyManager.Current;
				Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperties bellatorMasterProperty = new Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperties();
				if (equipment!=null)
				{
					if(equipment.MasterComponentType!=null)
						if(!equipment.MasterComponentType.Trim().Equals(""))
						{
							// Single quotes are doubled so the type can sit inside the quoted SQL
							// literal. The NOT IN subquery leaves out PropertyIDs this component
							// already has.
							string componentType = equipment.MasterComponentType.Replace("'", "''");
							_app.DBManagerObj.PopulateCollection(bellatorMasterProperty, " WHERE ComponentTypeID ='" + componentType+ "' AND PropertyID NOT IN(SELECT PropertyID FROM SiteComponentProperties WHERE ComponentID = '"+ equipment.SiteComponentID+"' AND PropertyID IS NOT NULL)");
						}
				}
				// The empty collection is built before this check, but with no current component
				// the method returns before the dialog opens.
				if (equipment == null)
					return;
				AddMasterProperties am = new AddMasterProperties(bellatorMasterProperty,equipment.SiteComponentID);
				am.ShowDialog(this);

				// Only the properties ticked in the dialog are converted and added to the item and to
				// the attributes the screen saves, with their values or grouped attributes, as
				// CopyMasterProperties adds them.
				foreach (Valnoria.LightRidge.BusinessObjects.BELLATORMasterProperty property in bellatorMasterProperty)
				{
					if (property.IsSelected)
					{
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty itemProperty = ConverMaterPropToSiteCompProp(property);
						itemProperty.ComponentID = equipment.SiteComponentID;
						_siteCompProperties.Add(itemProperty);
						equipment.Properties.Add(itemProperty);
						// Type "1" gets per-mode values from CreatePropertyValues, keyed by the
						// new property's ModeID and ID. Every other type gets grouped properties
						// and qualifier values instead.
						if (itemProperty.Type == "1")
							CreatePropertyValues(itemProperty.ModeID, itemProperty.ID);
						else
							ConvertMasterGrpPropertiesToSiteGroupProperties(itemProperty, false);
					}
				}

			}
			else
			{
				Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent equipment = gridSiteComponent.CurrencyManager.Current as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent;
			}
		}
		private void EquipmentEntry_Closed(object sender, System.EventArgs e)
		{
			_gridExcelFormatter.UnwireGrid();
		}

		/// <summary>
		/// Saving is left entirely to Save; the toolbar handler adds nothing of its own.
		/// </summary>
		private void barSave_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		#region ProcessCmdkey 
		/// <summary>
		/// Only Delete is handled here. Every other key, and Delete without a UI entity or an
		/// access entry, returns false and never reaches base.ProcessCmdKey.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData==Keys.Delete)
			{
				// The flag is cleared before any check, so a refused attempt never leaves it set
				// for gridSiteComponent_RecordDeleting.
				_isDeletePress= false;
				Valnoria.LightRidge.BusinessObjects.LRRUIEntity uiEntity = Valnoria.LightRidge.BusinessObjects.BELLATORModel.UIEntities.GetUIEntityByName("Plant Items Attributes");
				if(uiEntity!=null)
				{
					Valnoria.LightRidge.BusinessObjects.BELLATORAccessControlUIEntity entity =  Valnoria.LightRidge.BusinessObjects.BELLATORModel.AccessControlUIEntities.GetUIAccessControlByRoleIDandEntityID(Valnoria.LightRidge.BusinessObjects.BELLATORModel.CurrentRoleID,uiEntity.UIEntitiesID);
					if(entity !=null)
					{
						// Delete is allowed when the role's AccessPermissions string for "Plant
						// Items Attributes" contains "D". Only then is the flag set and the key
						// passed on to the base handler, which raises the grid's delete.
						if(!entity.AccessPermissions.Contains("D"))
						{
							MessageBox.Show(" User "+_app.LoggedUser+" does not have the deleting previlages for this screen ","PE-Advisor", MessageBoxButtons.OK,MessageBoxIcon.Error);
							return false;
						}
						else
						{
							_isDeletePress= true;
							return base.ProcessCmdKey(ref msg,keyData);	
						}
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Decides whether a grid delete goes ahead. A delete that follows a permitted Delete key
		/// press asks for confirmation, and for a property it also checks mappings and aggregates.
		/// Without such a key press, _isRecordeDel as left by the last prompt decides: true lets
		/// the delete continue, false cancels it.
		/// </summary>
		private void gridSiteComponent_RecordDeleting(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			if(_isDeletePress)
			{
				while(gridSiteComponent.TableControl.Updating) gridSiteComponent.TableControl.CancelUpdate();
				DialogResult messageResult;
				messageResult=Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage(this,"SID_DELETE_RECORD","SID_LABEL",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(messageResult == DialogResult.Yes)
				{
					if (e.Record.GetData().GetType() == typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty))
					{
						string strErrorResult = string.Empty;
						// A false result from CheckForDelete blocks the delete, and the text it
						// wrote into strErrorResult is shown to the user.
						bool isMappingExists = CheckForDelete(ref strErrorResult);
						if (!isMappingExists)
						{
							MessageBox.Show(this,"Mapping Exists Cannot Delete selected attribute." + "\n\n" + "Details: " + '\n' + strErrorResult + '\n' + "Check Log for further reference.", 
								"PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cancel = true;
							// Both flags are cleared so that a blocked property leaves no pending
							// approval for later RecordDeleting events.
							_isDeletePress = false;
							_isRecordeDel = false;
							return;
						}
						else
						{
							// A property that passes the mapping check can still be blocked when
							// IsAggregatePropExists reports it is part of an aggregate.
							if(IsAggregatePropExists(ref strErrorResult))
							{
								MessageBox.Show(this,"The selected attribute is a part of existing aggregate(s)."+ '\n' +  "Details: " + '\n' + strErrorResult + '\n' + "Check Log for further reference.",
									"PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);
								e.Cancel = true;
								_isDeletePress = false;
								_isRecordeDel = false;
								return;
							}
						}
					}
					// Reached after a Yes for any record type. Only property records go through
					// the mapping and aggregate checks above.
					_isRecordeDel = true;
				}
				else
				{
					_isRecordeDel = false;
				}
				_isDeletePress = false;
			}
			if(_isRecordeDel)
			{
				// A component can be deleted only if none of its stored properties has a mapping.
				// Type "1" properties are checked with CheckForSimplePropertyMapping, and all
				// others with CheckForMapping, whose null result is skipped.
				if (e.Record.GetData().GetType() == typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent))
				{
					Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent currentEquipment = e.Record.GetData() as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent;
					Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperties siteComponentProperties =
						Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(currentEquipment.SiteComponentID);
					ArrayList lstHistPropCompPropmappings = new ArrayList();
					foreach (Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty property in siteComponentProperties)
					{
						if (property.Type == "1")
							lstHistPropCompPropmappings.AddRange(Valnoria.LightRidge.BusinessObjects.BELLATORModel.CheckForSimplePropertyMapping(property));
						else
						{
							ArrayList propertyMappings = Valnoria.LightRidge.BusinessObjects.BELLATORModel.CheckForMapping(property);
							if (propertyMappings != null)
								lstHistPropCompPropmappings.AddRange(propertyMappings);
						}
					}
					if (lstHistPropCompPropmappings!=null && lstHistPropCompPropmappings.Count > 0)
					{
						string strResult = string.Empty;
						for (int i = 0; i < lstHistPropCompPropmappings.Count; i++)
						{
							Valnoria.LightRidge.BusinessObjects.BELLATORHistPropCompPropMapping mappingObject = lstHistPropCompPropmappings[i] as Valnoria.LightRidge.BusinessObjects.BELLATORHistPropCompPropMapping;
							// Each mapping adds one line, "name Mapped With HistTag tag", to the
							// message, and a WARN entry with the same content is logged.
							strResult = strResult + mappingObject.ComponentPropertyName + " Mapped With HistTag " + mappingObject.HistTag + '\n';
							Util.MessageLogger.Logger.LogMessage(mappingObject.ComponentPropertyName + "  Mapped With HistTag  " + mappingObject.HistTag, Util.MessageLogger.Logger.Level.WARN);
						}

						MessageBox.Show(this,"Mapping Exists Cannot Delete SiteComponent" + "\n\n" + "Details: " + '\n' + strResult + '\n' + "Check Log for further reference.", "PE-Advisor", MessageBoxButtons.OK, MessageBoxIcon.Error);

						e.Cancel= true;
						return;
					}
					else
					{
						Syncfusion.Grouping.NestedTable nestProperty = e.Record.NestedTables["Properties"];
						// Both loops run from the last record down, so removing rows from the
						// source lists cannot shift the index of a record not yet visited. For
						// example, a component with 2 properties and 3 values each removes 6
						// values and then 2 properties.
						for (int i = nestProperty.ChildTable.Records.Count - 1; i >= 0; i--)
						{

							Syncfusion.Grouping.NestedTable nestAttrValues = nestProperty.ChildTable.Records[i].NestedTables["PropertyValues"];

							for (int j = nestAttrValues.ChildTable.Records.Count - 1; j >= 0; j--)
							{
								object objPropValue = nestAttrValues.ChildTable.Records[j].GetData();
								this._siteComponentPropertyValues.Remove(objPropValue);
							}

							object objProperty = nestProperty.ChildTable.Records[i].GetData();
							this._siteCompProperties.Remove(objProperty);

						}
					}

				}
				else
				{
					// A property record is removed from its owning component's Properties, if that
					// component is found by ComponentID. Its value rows are then removed from
					// _siteComponentPropertyValues.
					if (e.Record.GetData().GetType() == typeof(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty))
					{
						Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty currProperty = e.Record.GetData() as Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentProperty;
						if (currProperty != null)
						{
							Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponent currentEquipment =
								Valnoria.LightRidge.BusinessObjects.BELLATORModel.SiteComponentsObj.GetSiteComponentByID(currProperty.ComponentID);
							if (currentEquipment != null)
							{
								currentEquipment.Properties.Remove(currProperty);
							}
						}
						Syncfusion.Grouping.NestedTable nestAttrValues = e.Record.NestedTables["PropertyValues"];

						for (int j = nestAttrValues.ChildTable.Records.Count - 1; j >= 0; j--)
						{
							object objPropValue = nestAttrValues.ChildTable.Records[j].GetData();
							this._siteComponentPropertyValues.Remove(objPropValue);
						}
					}
				}
			}
			else
			{
				e.Cancel = true;
			}
		}
	#endregion /* SiteComponentEntry */
	}
}
