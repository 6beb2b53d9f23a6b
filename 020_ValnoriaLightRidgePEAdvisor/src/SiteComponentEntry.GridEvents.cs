/*
 * Handles events for a Syncfusion grouping grid that shows site components, with nested tables of
 * properties, values and grouped properties, and implements the form's ILRRUIContainer commands.
 * The drop-down handler first checks whether the outer table has a current record. If it has none,
 * the focus is in a nested row: the handler walks down to the innermost table model, fills or
 * blocks the drop-down by column and by the property's Type. If it has one, a component row is
 * current, and the drop-down is blocked when any of that component's properties has a mapping. Key
 * handlers swallow input on "PropertyValues" rows according to editFlag, Direction and
 * related-field columns, and expand handlers limit nested tables by the record's Type. Both
 * Activated handlers configure the static BELLATORFormulaDataStore, and the Delete key handler
 * removes the mappings of properties that are in _siteCompProperties.DeletedItems.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Valnoria.LightRidge.BusinessObjects;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.LightRidge.PEAdvisor.GridUtilities;
using Valnoria.Utils.MessageDispatcher;
namespace Valnoria.LightRidge.PEAdvisor
{
	public partial class SiteComponentEntry : System.Windows.Forms.Form, Valnoria.BusinessObjects.ILRRUIContainer
	{
		public static bool copyToAll = false ;

		/// <summary>
		/// Runs before the current cell's drop-down opens; setting e.Inner.Cancel keeps it closed.
		/// The cell identity is read from the grid model at the current row and column, and sender
		/// must be the GridGroupingControl itself.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCurrentCellShowingDropDownEventArgs e)
		{
			GridCurrentCell currentCell = e.TableControl.CurrentCell;
			GridCellModelBase model = currentCell.Model;
			GridTableCellStyleInfoIdentity gridTableCellStyleInfoIdentity = e.TableControl.Model[ currentCell.RowIndex, currentCell.ColIndex ].CellIdentity as GridTableCellStyleInfoIdentity;
			GridGroupingControl gridGroupingControl = sender as GridGroupingControl;

			if (gridTableCellStyleInfoIdentity.TableCellType == GridTableCellType.FormulaCell)	//Formula cells are left alone.
				return;

			// A null CurrentRecord on the outer table means the current cell sits inside a nested
			// table, so the nested branch below handles it and the component branch is skipped.
			if (((Table)gridGroupingControl.TableControl.Table).CurrentRecord == null)
			{
				//Get the innermost control
				Element innermostControl = ((Table)gridGroupingControl.TableControl.Table).CurrentElement;

				//If the innermode control is a Group Row, then enumerate to the innermost table
				GridNestedTable gridNestedTable = innermostControl as GridNestedTable;
				GridNestedTable prevgridNestedTable = gridNestedTable;
				GridTableDescriptor gridDescriptor = null;
				// Each pass remembers the current nested table, then steps to the current element
				// of its child table if that element is itself a nested table. When the loop ends,
				// prevgridNestedTable is the deepest nested table that still has a child table.
				while (gridNestedTable != null && gridNestedTable.ChildTable != null)
				{
					prevgridNestedTable = gridNestedTable;
					gridNestedTable = ((Table)gridNestedTable.ChildTable.ParentTable).CurrentElement as GridNestedTable;
					gridDescriptor =  prevgridNestedTable.ParentTable.ParentTableDescriptor;
				}
												
				//get the TableModel for the innermost control
				GridChildTable gridChildTable =  prevgridNestedTable.ChildTable;
				// Column descriptors are looked up in this innermost model, using the grid's
				// current row and column indices.
				GridTableModel tableModel = gridChildTable.ParentTable.TableModel;
				int rowIndex = e.TableControl.CurrentCell.RowIndex;
				int ColIndex =  e.TableControl.CurrentCell.ColIndex;
				// colHeaderText stays empty when no descriptor exists, but the null check just
				// below returns before any column test uses it.
				string colHeaderText = "" ;
				if(tableModel.GetColumnDescriptorAt(rowIndex,ColIndex)!= null)
				{
					colHeaderText = tableModel.GetColumnDescriptorAt(rowIndex,ColIndex).HeaderText;
				}

				if (tableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex) == null)
					return;
				// For the UOM column, the choice list is bound to the UOMs of the current
				// property's UOM type. If the current record is missing or is not a
				// BELLATORSiteComponentProperty, the empty catch leaves uomtype empty, and the
				// list is left untouched.
				if (tableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "UOM")
				{
					string uomtype = "";
					try
					{
						uomtype = ((BELLATORSiteComponentProperty)((Element)e.TableControl.Table.CurrentRecord).GetData()).UOMTypeID;
					}
					catch
					{ }

					if(uomtype != "" && uomtype != null)
					{
						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomtype);
						GridComboBoxCellRenderer renderer = e.TableControl.CurrentCell.Renderer as GridComboBoxCellRenderer;
						renderer.ListBoxPart.DataSource = uoms;
						// The list is sorted by Name after it is bound, and the combo's own choice
						// list is switched off on the renderer's model.
						uoms.SortColumn = "Name";
						uoms.Sort();
						((GridDropDownCellModel)renderer.Model).SupportsChoiceList = false;
						// When the UOM type has no UOMs, the current cell's changes are confirmed
						// and an information message is shown. The drop-down is not cancelled.
						if (uoms.Count == 0)
						{
							e.TableControl.CurrentCell.ConfirmChanges();
							Valnoria.Utils.MessageDispatcher.BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}	
				else if (tableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).MappingName == "UOMTypeID_Name")
				{
					//Check if Value Type Property				
					BELLATORSiteComponentProperty scpropTemp = ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORSiteComponentProperty;	
					// Only a property whose Type is "1" may pick a UOM type. Any other Type,
					// including null, shows a message and cancels the drop-down.
					if (scpropTemp.Type != "1")
					{
						BELLATORMessagBox.ShowMessage(this, "SID_UOM_CHECK", "SID_LABLE", MessageBoxButtons.OK, MessageBoxIcon.Information);
						e.Inner.Cancel = true;
					}

				}
				else if(colHeaderText.Trim().ToUpper().StartsWith(BELLATORHeaderText.GetHeaderString("SID_UOM_TYPE").Trim().ToUpper()))
				{
					try
					{
						BELLATORSiteComponentProperty scpropTemp = ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORSiteComponentProperty;	
						if (scpropTemp.Type != "1" && scpropTemp.Type != null )
						{
							BELLATORMessagBox.ShowMessage(this, "SID_UOM_CHECK", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Inner.Cancel = true;
							return;
						}
					}
					catch(Exception ex)
					{
						Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(MasterPlantItems),"gridMasterPlantItems_TableControlCurrentCellCloseDropDown :"+ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.Error);
					}
				}
			}
			else
			{
				// Component row: all properties of the current component are fetched. The first
				// property with any mapping shows one message, logs each mapping's
				// ComponentPropertyName with its HistTag, cancels the drop-down and stops the
				// loop; later properties are not checked.
				BELLATORSiteComponent stemp = ((Element)((Table)gridTableCellStyleInfoIdentity.Table).CurrentRecord).GetData() as BELLATORSiteComponent ;

				BELLATORSiteComponentProperties spTemp = BELLATORModel.SiteComponentPropertiesObj.GetSiteComponentPropertiesByComponentID(stemp.SiteComponentID);
				foreach (BELLATORSiteComponentProperty sp in spTemp)
				{
					ArrayList mappingList = null;
					// Properties of Type "1" are checked with CheckForSimplePropertyMapping; every
					// other Type, null included, goes to CheckForMapping.
					if(sp.Type=="1")
					{
						mappingList = BELLATORModel.CheckForSimplePropertyMapping(sp);
					}
					else
					{
						mappingList = BELLATORModel.CheckForMapping(sp);
					}
					
					if(mappingList != null && mappingList.Count >0)
					{
						BELLATORMessagBox.ShowMessage("SID_RESTRICT_CHANGE_MPI", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Information);
						for (int i = 0; i < mappingList.Count; i++)
						{
							BELLATORHistPropCompPropMapping mapping = mappingList[i] as BELLATORHistPropCompPropMapping;
							Valnoria.Utils.MessageLogger.Logger.LogMessage(mapping.ComponentPropertyName + "  Mapped With HistTag  " + mapping.HistTag, Valnoria.Utils.MessageLogger.Logger.Level.Info);
						}
						e.Inner.Cancel = true;
						break;
					}
				}

			}
		}

		private void TableDescriptor_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
		}

		private void SiteComponentEntry_Activated(object sender, System.EventArgs e)
		{
			BELLATORFormulaDataStore.DataSource				= this.bellatorFormulaSiteComponents ;
			BELLATORFormulaDataStore.SourceCollectionName	= typeof(BELLATORSiteComponentPropertyValue).ToString();
			BELLATORFormulaDataStore.ModeFlag				= true ;
			BELLATORFormulaDataStore.ShowGroupedAttributes	= true ;

			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;


		}

		/// <summary>
		/// A right click opens gridContext only in the "PropertyValues" table. The screen mouse
		/// position is converted to grid client coordinates so the menu appears under the pointer.
		/// </summary>
		private void gridSiteComponent_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
		{
			if (e.Inner.MouseEventArgs.Button == MouseButtons.Right)
			{
				if (((SourceListDescriptor)e.TableControl.TableDescriptor).Name == "PropertyValues")
				{
					this.gridContext.Show(gridSiteComponent, gridSiteComponent.PointToClient(System.Windows.Forms.Control.MousePosition));
				}
			}
		}

		/// <summary>
		/// Adds one BELLATORSiteComponentGroupProperty per lookup property to
		/// _siteCompGroupedProperties. Names, descriptions and IDs come from the lookup property,
		/// while MasterPropID, SiteComponentPropID, UOMTypeID and ModeID come from the grid's
		/// innermost current element. That element must therefore be a
		/// BELLATORSiteComponentProperty row when this is called.
		/// </summary>
		public void AddToGroupGrid(BELLATORLookUpProperties bellatorLookUpProperties)
		{
			BELLATORSiteComponentProperty scprop = ((Table)this.gridSiteComponent.TableControl.Table).GetInnerMostCurrentElement().GetData() as BELLATORSiteComponentProperty ;
			foreach (BELLATORLookUpProperty prop in bellatorLookUpProperties)
			{
				BELLATORSiteComponentGroupProperty sp = new BELLATORSiteComponentGroupProperty();
				sp.AttributeName		= prop.Name ;
				sp.AttributeDescription = prop.Description ;
				sp.PropertyID			= prop.PropertyID ;
				sp.LookUpPropertiesID	= prop.LookUpPropertiesID ;
				sp.MasterPropID			= scprop.PropertyID ;
				sp.SiteComponentPropID	= scprop.ID ;
				sp.UOMTypeID			= scprop.UOMTypeID ;
				sp.ModeID				= scprop.ModeID ;
				this._siteCompGroupedProperties.Add(sp);
			}
		}

		private void ChildTableDescriptor_GroupExpanding(object sender, Syncfusion.Grouping.GroupEventArgs e)
		{
			GridChildTable gridTableDescriptor1 = e.Group as GridChildTable;
			// Grouped child tables open only under a parent record of Type "1". A null Type
			// counts as empty.
			object typeValue = gridTableDescriptor1.ParentNestedTable.ParentRecord.GetValue("Type");
			string type = typeValue == null ? "" : typeValue.ToString() ;
			if (type != "1")
				e.Cancel = true;
		}

		/// <summary>
		/// Header cells take their tooltip from the key "SID_" + header text + "_DESC"; for
		/// example, a header "Name" looks up "SID_Name_DESC". Lookup errors are shown in a message
		/// box, and the handler then goes on to the Level column check.
		/// </summary>
		private void gridSiteComponent_QueryCellStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfoEventArgs e)
		{
			try
			{
				if (e.TableCellIdentity.TableCellType == GridTableCellType.ColumnHeader || e.TableCellIdentity.TableCellType == GridTableCellType.NestedTableColumnHeader)
				{
					//Display Grid Headers Descrptions as Tool tips.
					string sHeaderDescription = BELLATORHeaderText.GetHeaderString("SID_" + e.Style.Text + "_DESC");
					e.Style.CellTipText = sHeaderDescription;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			if (e.TableCellIdentity.RowIndex < 0)
				return;
			if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex) == null)
				return;
			// Only rows with RowIndex above 3 in the Level column become DropDownTree cells. They
			// display the name of the level whose ID is the record's PlantUnit value, and an empty
			// or null PlantUnit leaves the text unchanged.
			if (e.TableCellIdentity.Table.TableModel.GetColumnDescriptorAt(e.TableCellIdentity.RowIndex, e.TableCellIdentity.ColIndex).HeaderText == BELLATORHeaderText.GetHeaderString("SID_LEVEL") && e.TableCellIdentity.RowIndex > 3)
			{
				e.Style.CellType = "DropDownTree";
				string plantUnit = e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit")== null ? "": e.TableCellIdentity.DisplayElement.GetRecord().GetValue("PlantUnit").ToString();
				if (plantUnit != "")
				{
					BELLATORLevel level = BELLATORModel.ChildModel.Levels.getLevelByLevelID(plantUnit);

					// _levels serves as scratch space: the level is added, entry 0 is read, and
					// the list is cleared, so it is empty again between calls. Because e.Style is
					// assigned to the new variable, the text, wrap and autosize settings land on
					// the cell's own style.
					if (_levels != null )
					{
						this._levels.Add(level);
						GridTableCellStyleInfo gridTableCellStyleInfo = new GridTableCellStyleInfo();
						gridTableCellStyleInfo = e.Style;
						if (gridTableCellStyleInfo != null)
						{
							if (_levels.Count > 0)
								gridTableCellStyleInfo.FormattedText = _levels[0].Name;
							gridTableCellStyleInfo.WrapText = true;
							gridTableCellStyleInfo.AutoSize = true;
						}

						this._levels.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Sets the same formula data store values as the other Activated handler, and also sets
		/// ObjectSource to the full type name of BELLATORSiteComponent. It then clears
		/// initializing. Type.ToString() yields the namespace-qualified name.
		/// </summary>
		private void SiteComponentEntry_Activated_1(object sender, System.EventArgs e)
		{
			BELLATORFormulaDataStore.DataSource				= this.bellatorFormulaSiteComponents ;
			BELLATORFormulaDataStore.SourceCollectionName	= typeof(BELLATORSiteComponentPropertyValue).ToString();
			BELLATORFormulaDataStore.ModeFlag				= true ;
			BELLATORFormulaDataStore.ObjectSource =typeof(BELLATORSiteComponent).ToString() ;
			BELLATORFormulaDataStore.ShowGroupedAttributes	= true ;
			BELLATORFormulaDataStore.SourceLookupPropertyID = null;
			BELLATORFormulaDataStore.SourceLookupQualifierID = null;
			this.initializing = false;
		}

		/// <summary>
		/// Both blocks test the same table name. The second block overwrites Handled, so on
		/// "PropertyValues" rows only Direction decides the result: null, empty or "2" swallows the
		/// key press, and any other value lets it through. Other tables are left unhandled.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellKeyPress(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyPressEventArgs e)
		{
			if (((SourceListDescriptor)e.TableControl.TableDescriptor).Name == "PropertyValues")
			{
				if(!this.editFlag)
				{
					e.Inner.Handled=true;
				}
			}
			if (((SourceListDescriptor)e.TableControl.TableDescriptor).Name == "PropertyValues")
			{
				Record rec = e.TableControl.Table.CurrentRecord; 
				BELLATORSiteComponentPropertyValue spv = ((Element)e.TableControl.Table.CurrentRecord).GetData() as BELLATORSiteComponentPropertyValue ;

				if((spv.Direction == null) || (spv.Direction == "") || (spv.Direction == "2"))
					e.Inner.Handled=true;
				else
					e.Inner.Handled=false;
			}

		}

		/// <summary>
		/// Tab and the arrow keys return at once so they keep the grid's normal navigation. Other
		/// keys are swallowed on "PropertyValues" rows while editFlag is false.
		/// </summary>
		private void gridSiteComponent_TableControlCurrentCellKeyDown(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
		{
			try
			{
				if (e.Inner.KeyCode == Keys.Tab || e.Inner.KeyCode == Keys.Left || e.Inner.KeyCode == Keys.Right || e.Inner.KeyCode == Keys.Up || e.Inner.KeyCode == Keys.Down )
				{
					return;
				}
			}
			catch (Exception ex)
			{
				Valnoria.Utils.MessageLogger.Logger.LogMessage (typeof (SiteComponentEntry),"gridSiteComponent_TableControlCurrentCellKeyDown Event:" + ex.Message,Valnoria.Utils.MessageLogger.Logger.Level.Error);			
			}
			if (((SourceListDescriptor)e.TableControl.TableDescriptor).Name == "PropertyValues")
			{
				if(!this.editFlag)
				{
					e.Inner.Handled=true;
				}
			}
			try
			{
				// The indent columns are subtracted, so only data columns are tested. For example,
				// with two indent columns, ColIndex 3 gives 1 and is checked, while ColIndex 2
				// gives 0 and is skipped.
				int colIndex = e.TableControl.CurrentCell.ColIndex - e.TableControl.TableDescriptor.GetColumnIndentCount();
				if (colIndex > 0)
				{
					// Related (lookup) fields take no key input. The column is the current row's (a nested
					// table's own for its rows), as the grid's column index counts it.
					if (e.TableControl.Table.TableModel.GetColumnDescriptorAt(e.TableControl.CurrentCell.RowIndex, e.TableControl.CurrentCell.ColIndex).FieldDescriptor.IsRelatedField())
						e.Inner.Handled = true;
				}
			}
			catch (Exception ex){Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(SiteComponentEntry), "gridSiteComponent_TableControlCurrentCellKeyDown Event:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.Error);}
		}

		/// <summary>
		/// Records whose Type is anything other than "0", "1", "2" or empty still expand, but their
		/// "GroupedProperties" nested table is collapsed. A null Type counts as empty.
		/// </summary>
		private void ChildTableDescriptor_RecordExpanding(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			string recordType = e.Record.GetValue("Type") == null ?  "": e.Record.GetValue("Type").ToString();
			if (recordType != "0" && recordType != "1" && recordType != "2" && recordType != "")
			{
				if (((Element)e.Record).GetRecord().NestedTables["GroupedProperties"] != null)
					((Element)e.Record).GetRecord().NestedTables["GroupedProperties"].IsExpanded= false;
			}
		}

		private void ChildTableDescriptor_RecordCollapsing(object sender, Syncfusion.Grouping.RecordEventArgs e)
		{
			string recordType = e.Record.GetValue("Type") == null ?  "": e.Record.GetValue("Type").ToString();
		}


		#region ILRRUIContainer Members

		public void ClearSort()
		{

			// Clearing sort is delegated to SyncGridUtilities for the whole grid;
			// SupportsClearSort reports true so the container offers this command.
			SyncGridUtilities.ClearSort(gridSiteComponent);		

		}

		public bool SupportsClearSort()
		{
			return true;
		}

		public void CopyUOMTypes()
		{
		}

		public bool SupportsCopyUOMTypes()
		{
			return false;
		}

		public void PrintPreview()
		{
			// Printing starts only while the grid's current cell is active; otherwise the command
			// does nothing.
			if(this.gridSiteComponent.TableControl.CurrentCell.IsActive == true)
			{
				GridGroupingPrint prt = new GridGroupingPrint();
				prt.PrintData(this.gridSiteComponent,true);
			}
		}
			

		public void ShowPropertyList()
		{
		}

		public void ShowComponentList()
		{
		}

		public bool SupportsResultsFilter()
		{
			return false;
		}

		public void LeftColMovement()
		{
		}

		public void RightColMovement()
		{
		}

		public void PageSetup()
		{
			GridGroupingPrint prt = new GridGroupingPrint();
			prt.PageSetUp();
		}

		public void Undo()
		{
			// Rolls back pending grid changes, repaints the form, then rebuilds the grid through
			// InitializeGrid so it shows the rolled-back data.
			SyncGridUtilities.RollBackChanges(this.gridSiteComponent);
			this.Refresh();
			this.InitializeGrid();
		}

		public bool SupportsPageSetup()
		{
			return true;
		}

		public bool SupportsUndo()
		{
			return true;
		}

		/// <summary>
		/// Always true, so the container runs its dirty check for this form.
		/// </summary>
		public bool PerformDirtyChk
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Commit Save DialogLogic

		private void gridSiteComponent_KeyUp(object sender, KeyEventArgs e)
		{
		}
			

		/// <summary>
		/// On key release of Delete, every property in _siteCompProperties.DeletedItems has its
		/// mappings, filtered by the property's ID, removed from BELLATORModel.HistPropMaps.
		/// </summary>
		private void gridSiteComponent_TableControlKeyUp(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlKeyEventArgs e)
		{
			if (e.Inner.KeyCode == Keys.Delete)
			{
				if (this._siteCompProperties.DeletedItems.Count > 0)
				{
					foreach (BELLATORSiteComponentProperty siteCompProp in this._siteCompProperties.DeletedItems)
					{
						BELLATORHistPropCompPropMappings hcpmaps = BELLATORModel.HistPropMaps.FilterBySiteCompPropID(siteCompProp.ID);
						if (hcpmaps.Count > 0)
						{
							// The index runs from Count down to 1 and reads i - 1, so the entries
							// are visited from the last to the first. For example, with 3 mappings
							// it visits 2, 1, 0.
							for (int i = hcpmaps.Count; i > 0; i--)
							{
								BELLATORHistPropCompPropMapping hpcpmap = hcpmaps[i - 1];
								BELLATORModel.HistPropMaps.Remove(hpcpmap) ;
							}
						}
					}
				}
			}
		}

		#endregion
		#region ILRRUIContainer Members

		public void OpenCompositeView()
		{
		}

		public void TransposeView()
		{
		}

		public void OpenQuery()
		{
		}

		public void OpenView()
		{
		}


		public bool SupportsOpenCompositeView()
		{
			return false;
		}

		public bool SupportsTransposeView()
		{
			return false;
		}

		public bool SupportsOpenQuery()
		{
			return false;
		}

		public bool SupportsOpenView()
		{
			return false;
		}

		public bool SupportsCompositeView()
		{
			return false;
		}

		#endregion
		
		
		/// <summary>
		/// Column sorting is disabled only in the "PropertyValues" table; other tables keep the
		/// grid's default setting.
		/// </summary>
		private void gridSiteComponent_TableControlQueryAllowSortColumn(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridQueryAllowSortColumnEventArgs e)
		{
			if (((SourceListDescriptor)e.TableControl.TableDescriptor).Name == "PropertyValues")
			{
				e.AllowSort = false;
			}
		}


		/// <summary>
		/// Opens OverrideFormulaWindow modally; its dialog result is not read.
		/// </summary>
		private void menuoverrideformula_Click(object sender, System.EventArgs e)
		{
			OverrideFormulaWindow ofw = new OverrideFormulaWindow();
			ofw.ShowDialog();
		}



		
	}
}
