/*
 * Shows the records selected in a grouping grid in transposed form. Each visible property of the
 * collection's item type becomes a row and each selected record becomes a column. The constructor
 * sizes the grid from the attributed properties and the selected row ranges, fills it by
 * reflection, then appends three read-only rows for model UOM and interface values. RowInfo and
 * ColInfo are filled in step with the grid, so a cell's row index names a property and its column
 * index a record ID, and recordHash maps that ID back to the record object. The cell event
 * handlers use these lookups to write edits straight into the records through reflection and to
 * refresh dependent UOM rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.BusinessObjects;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Globals;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using System.Reflection;


namespace Valnoria.LightRidge.PEAdvisor 
{
	/// <summary>
	/// Summary description for TransPosedView.
	/// </summary>
	public class TransPosedView : System.Windows.Forms.Form
	{
		/// <summary>
		/// Row 0 holds the column captions and column 0 the property captions; every other cell
		/// shows one property of one record.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Only its ItemType is read, for the property list, and its runtime type is stored in each
		/// column header entry.
		/// </summary>
		private Valnoria.BusinessObjects.CustomCollection cCollection;
		/// <summary>
		/// Parallel to the grid rows, so entry r describes grid row r. Entry 0 is the placeholder
		/// from createGrid, then one entry per visible property in the order initializeGrid meets
		/// them, then the three read-only rows. Handlers index it with the current cell's row, so
		/// rows and entries must always be added together.
		/// </summary>
		private ArrayList RowInfo = new ArrayList();
		/// <summary>
		/// Indexed by grid column to get a record ID. Entry 0 is a placeholder from createGrid.
		/// initializeGrid appends one entry per record for every visible property, so with n
		/// records the entries from the first visible property, indices 1 to n, are the ones column
		/// lookups reach; later entries repeat the same IDs.
		/// </summary>
		private ArrayList ColInfo = new ArrayList();
		/// <summary>
		/// Maps the key field's text to the record object shown under that ID. For a duplicate key
		/// the first record seen is kept and later ones are not added.
		/// </summary>
		private Hashtable recordHash= new Hashtable();
		/// <summary>
		/// Set once any foreign-key property has been passed and not reset inside the property
		/// loop, so every later row is flagged as a foreign-key row too.
		/// </summary>
		private bool _isFkField;
		private GridGroupingControl gridGroupControl;
		private GridRangeInfoList list;
		/// <summary>
		/// Public instance properties declared on the item type itself, not inherited ones; their
		/// attributes decide both the row count and the row contents.
		/// </summary>
		private System.Reflection.PropertyInfo[] props;
		private Valnoria.LightRidge.BusinessObjects.LRRUOMs bellatorUoms;
		/// <summary>
		/// Grid RowCount just after createGrid, equal to the number of visible properties; the
		/// read-only rows are placed at ROW_COUNT + 1 to ROW_COUNT + 3.
		/// </summary>
		private int ROW_COUNT;
		/// <summary>
		/// True once initializeGrid fills one of its two branches, false when neither applies or an
		/// exception is caught; keeps its default false when the constructor gets a null
		/// collection.
		/// </summary>
		private bool _showForm;
		/// <summary>
		/// Application object read from the AppDomain data slot; its DBManagerObj loads the
		/// configuration collections in initDataSource.
		/// </summary>
		private BELLATORApp _app;
		/// <summary>
		/// Only the first entry is read, for its measurement system IDs, when a UOM type changes in
		/// a drop-down.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORProjectConfigurations _bellatorProjConfigs;
		/// <summary>
		/// Maps a UOM type ID to the locale UOM of a given measurement system.
		/// </summary>
		private Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions _bellatorMeasSystemDefs;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// After construction the caller should read ShowForm. With bAddNewRecord the grid has one
		/// value column for the grouping grid's current record; otherwise it has one column per
		/// selected row. A null collection skips all setup, including InitializeComponent, and only
		/// shows a message.
		/// </summary>
		public TransPosedView(CustomCollection cc,GridGroupingControl grid,bool bAddNewRecord)
		{
			if(cc!=null)
			{
	
				// Must run first, because every later step uses gridControl1.
				InitializeComponent();
				// The cast yields null if the slot holds no BELLATORApp; initDataSource
				// dereferences _app.
				_app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
				
				//Localization Code
				
				InternationalizationUtils.GetControlText(this,null);

				this.cCollection = cc;
				this.gridGroupControl = grid;
				// Shared UOM list, bound to every ModelUOM cell so the stored ID shows by name.
				this.bellatorUoms = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.UOMs;
				// The column count comes from the top-level selection here, while initializeGrid
				// may read a nested table's selection through getSelectedRange.
				GridRangeInfoList rangeList =  grid.TableModel.SelectedRanges;
				this.props = this.cCollection.ItemType.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);

				// Example: two selected ranges of 2 and 3 rows give 5 value columns; adding a new
				// record always gives 1.
				if(bAddNewRecord)
				{
					createGrid(getGridRowCount(props),1);
				}
				else
				{
					createGrid(getGridRowCount(props),getGridColCount(rangeList));
				}

				// Both custom cell types must be registered before initializeGrid assigns the
				// "EllipsisText" and "DropDownTree" cell types.
				gridControl1.CellModels.Add("EllipsisText", new EllipsisCellModel(gridControl1.Model));
				gridControl1.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(
					gridControl1.Model, 
					new PlantLevelTreeControlStructure()));

				// Fills the property rows and RowInfo, ColInfo and recordHash.
				// initializeReadOnlyProperties must follow, because it appends its rows after
				// ROW_COUNT and its RowInfo entries after the property entries.
				this.initializeGrid(props, grid, bAddNewRecord);
				this.initializeReadOnlyProperties(grid, bAddNewRecord);
				// Loads the collections that the drop-down close handler reads when a UOM type
				// changes.
				initDataSource();
				// Hooked last, once RowInfo, ColInfo and recordHash are complete, because the
				// handler indexes them by cell position.
				gridControl1.Model.SaveCellInfo+=new GridSaveCellInfoEventHandler(Model_SaveCellInfo); 
			}
			else
			{
				// Nothing is built on this path, so _showForm stays false.
				BELLATORWaitWindowUtility.EndProgressIndicator();
				MessageBox.Show("Atleast Select one record for edit");
			}
		}

		/// <summary>
		/// Replaces both configuration collections with fresh copies from the database, clearing
		/// any existing ones first; called from the constructor.
		/// </summary>
		private void initDataSource()
		{
			if(_bellatorProjConfigs != null)
				_bellatorProjConfigs.Clear();
			if(_bellatorMeasSystemDefs != null)
				_bellatorMeasSystemDefs.Clear();

			_bellatorProjConfigs = new Valnoria.LightRidge.BusinessObjects.BELLATORProjectConfigurations();
			_app.DBManagerObj.PopulateCollection(_bellatorProjConfigs, false);

			_bellatorMeasSystemDefs = new Valnoria.LightRidge.BusinessObjects.BELLATORMeasurementSystemDefinitions();
			_app.DBManagerObj.PopulateCollection(_bellatorMeasSystemDefs, false);
		}

		/// <summary>
		/// Writes a tree drop-down choice back to the record. Only "DropDownTree" cells with a
		/// non-empty value are handled; the column's ID finds the record and the row's property
		/// name finds the property. The value is treated as a level ID, the level's name becomes
		/// the shown text, and the property is set only when the level ID is non-blank and differs
		/// from the current value. Other cell types pass through untouched.
		/// </summary>
		private void Model_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
		{

			if(e.Style.CellType=="DropDownTree")
			{
				object recordObj=null;
				string prop = "";		
				string id = "";
				string savedCellVal = e.Style.CellValue.ToString();
				string updatedLevelID="";
				string updatedLevelName = "";
				if (savedCellVal != "" && savedCellVal != null)
				{
					// Column gives the record ID and row gives the property name, through the
					// lists built in initializeGrid.
					ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[e.ColIndex] as ColomnHeaderInfo;
					RowHeaderInfo rowHeaderInfo = this.RowInfo[e.RowIndex] as RowHeaderInfo;
					id = colomnHeaderInfo.ID;
					prop = rowHeaderInfo.PropertyName;
					recordObj = this.recordHash[id];

					string localeCellVal = this.gridControl1.CurrentCell.Renderer.ControlValue.ToString();
					// The saved cell value is the level ID; the level's name is looked up only for
					// display.
					BELLATORLevel level = Valnoria.LightRidge.BusinessObjects.BELLATORModel.ChildModel.Levels.getLevelByLevelID(savedCellVal);
					e.Style.FormattedText=level.Name;//save the plant level Name on screen.
					// A null property value compares as empty text, so any non-blank level ID
					// counts as a change.
					string existingPropValue = recordObj.GetType().GetProperty(prop).GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty(prop).GetValue(recordObj,null).ToString();
					if (level.LevelID != null)
					{
						updatedLevelID = level.LevelID;
						updatedLevelName = level.Name;
					}
					if (updatedLevelID != existingPropValue)
					{
						if (updatedLevelID != null && updatedLevelID.Trim() != "")
							recordObj.GetType().GetProperty(prop).SetValue(recordObj, updatedLevelID,null);//set in DB

					}

				}

			}
		}


		/// <summary>
		/// Get the selected Grid records
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="isParentGrid"></param>
		/// <returns></returns>
		private GridRangeInfoList getSelectedRange(GridGroupingControl grid, out bool isParentGrid)
		{
			GridRangeInfoList list;

			// A null current record on the top table means the current element sits in a nested
			// child table. In that case the ranges come from the innermost current element's
			// parent table and isParentGrid is false; otherwise the top-level selection is
			// returned with isParentGrid true.
			if(grid.TableControl.Table.CurrentRecord == null)
			{
				Element elementObj = grid.Table.GetInnerMostCurrentElement();
				Element element = grid.TableControl.Table.CurrentElement;

				GridTable gridTable = elementObj.ParentTable as GridTable;

				GridNestedTable table = element as GridNestedTable;
				GridNestedTable nestedTable = table;
				GridTableDescriptor gridTableDesc = null;
				// Descends through nested tables by way of each child table's current element
				// until no deeper nested table is current.
				while(nestedTable != null && nestedTable.ChildTable != null)
				{
					table = nestedTable;
					nestedTable = nestedTable.ChildTable.ParentTable.CurrentElement as GridNestedTable;
					gridTableDesc = table.ParentTable.ParentTableDescriptor;
				}

				GridChildTable childTable = table.ChildTable;

				// Callers fill value cells only when isParentGrid is true, so a nested selection
				// yields captions but no record values.
				list = gridTable.TableModel.SelectedRanges;
				isParentGrid = false;
			}
			else
			{
				list = grid.TableModel.SelectedRanges;
				isParentGrid = true; 
			}

			return list;
		}

		/// <summary>
		/// Update the Readonly properties
		/// </summary>
		/// <param name="recordObj"></param>
		/// <param name="col"></param>
		private void updateReadOnlyProperties(object recordObj, int col)
		{
			// Refreshes the three read-only rows of one column from the record. Every RowInfo
			// entry is checked by property name, so the rows are found wherever
			// initializeReadOnlyProperties placed them, and null values show as empty text. Called
			// after edits that may change these derived values.
			for(int i=0; i< this.RowInfo.Count;i++)
			{
				RowHeaderInfo rowHeaderInfo = this.RowInfo[i] as RowHeaderInfo;
				
				string prop = rowHeaderInfo.PropertyName;

				if(prop == "ModelUOM")
				{
					string modelUOM = recordObj.GetType().GetProperty("ModelUOM").GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty("ModelUOM").GetValue(recordObj,null).ToString();
					this.gridControl1[i,col].Text=modelUOM;
					
				}
				else if(prop == "UnderlyingInterfaceValue")
				{
					string underlyingInterfaceVal = recordObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(recordObj,null)==null? "":recordObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(recordObj,null).ToString();
					this.gridControl1[i,col].Text=underlyingInterfaceVal;

				}
				else if(prop == "DisplayInterfaceValue")
				{
					string displayIntVal = recordObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(recordObj,null)==null?"":recordObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(recordObj,null).ToString();

					this.gridControl1[i,col].Text=displayIntVal;
					
				}
				}
			}
			
			

		/// <summary>
		/// Makes some of the cell's readonly depending on the user interaction
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="bAddNewRecord"></param>
		private void initializeReadOnlyProperties(GridGroupingControl grid, bool bAddNewRecord)
		{
			// Appends three rows after the property rows (ModelUOM, display interface value and
			// underlying interface value) and fills them read-only for each column. Exceptions go
			// only to Debug.Assert, which release builds drop, so a failure here leaves _showForm
			// as initializeGrid set it, without these values.
			try
			{
				bool isParentGrid = false;
				GridRangeInfoList list = getSelectedRange(grid, out isParentGrid);
				int topCell, bottomCell;
				// Same branch choice as initializeGrid, so the columns filled here are the ones it
				// created.
				if(list.Info != "")
				{
					int rowCount = this.ROW_COUNT;
					// Example: with 5 property rows the grid grows to 8 rows, and rows 6, 7 and 8
					// get the captions below. RowInfo already holds entries 0 to 5, so the three
					// entries added here become 6 to 8 and match those rows.
					gridControl1.RowCount = rowCount + 3;
					///Add ModelUOM row
					this.gridControl1[rowCount + 1, 0].Text = "ModelUOM";
					RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
					rowHeaderInfo.PropertyName = "ModelUOM";
					this.RowInfo.Add(rowHeaderInfo);
					///Add Interface Value
					this.gridControl1[rowCount + 2, 0].Text = "Interface Value";
					RowHeaderInfo rowHeaderInfo2 = new RowHeaderInfo();
					rowHeaderInfo2.PropertyName = "DisplayInterfaceValue";
					this.RowInfo.Add(rowHeaderInfo2);
					this.gridControl1[rowCount + 3, 0].Text = "InternalInterfaceValue";
					RowHeaderInfo rowHeaderInfo1 = new RowHeaderInfo();
					rowHeaderInfo1.PropertyName = "UnderlyingInterfaceValue";
					this.RowInfo.Add(rowHeaderInfo1);
					// Column counter that walks the records in the same order as initializeGrid,
					// so each value lands under its own record.
					int gridRowIndex = 1;
					for(int i=0;i<list.Count;i++)
					{
						GridRangeInfo rangeObj = list[i];
						// Rows from a nested selection get no values here.
						if(isParentGrid)
						{
							if(grid.TopLevelGroupOptions.ShowFilterBar)
							{
								// Same table-model-to-record offset as initializeGrid; for
								// example, a range with Top 7 and the filter bar shown starts at
								// record 3.
								topCell = rangeObj.Top - 4;//Atleast moving down 4
								bottomCell = rangeObj.Bottom - 4;
							}
							else
							{
								topCell = rangeObj.Top - 3;//Atleast moving down 3
								bottomCell = rangeObj.Bottom - 3;
							}

							int height = rangeObj.Height;
							for(int j=0;j<height; j++)
							{
								object modelObj = grid.Table.Records[topCell].GetData();
						
								string modelUOMObj = modelObj.GetType().GetProperty("ModelUOM").GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty("ModelUOM").GetValue(modelObj,null).ToString();
								string displayInterfaceValue = modelObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(modelObj,null) == null ? "": modelObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(modelObj,null).ToString();
								string underlyingInterfValue = modelObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(modelObj,null) == null ? "": modelObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(modelObj,null).ToString();

								

								// The combo shows the UOM name for the stored ID but cannot be
								// changed.
								this.gridControl1[rowCount+1, gridRowIndex].CellType = "ComboBox";
								this.gridControl1[rowCount+1, gridRowIndex].ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
								this.gridControl1[rowCount+1, gridRowIndex].Text = modelUOMObj;

								this.gridControl1[rowCount+1, gridRowIndex].DataSource = this.bellatorUoms;
								this.gridControl1[rowCount + 1, gridRowIndex].DisplayMember = "Name";
								this.gridControl1[rowCount+1, gridRowIndex].ValueMember = "ID";
								this.gridControl1[rowCount+1, gridRowIndex].ReadOnly = true;//We are taking ModelUOM property to be readonly as Model UOM is a sync fld on Hist unts


								this.gridControl1[rowCount + 2, gridRowIndex].Text = displayInterfaceValue;
								this.gridControl1[rowCount + 2, gridRowIndex].ReadOnly = true;
								this.gridControl1[rowCount+3, gridRowIndex].Text = underlyingInterfValue;
								this.gridControl1[rowCount+3, gridRowIndex].ReadOnly = true;
								gridRowIndex++;
								topCell++;
							}

						}

					}
				}
					///New Record from trans posed grid only – extra column
				else if(list.Info == "" && bAddNewRecord == true)
				{
					int rowCount = ROW_COUNT;
					gridControl1.RowCount = rowCount + 3;
					///Add ModelUOM row
					this.gridControl1[rowCount + 1, 0].Text = "ModelUOM";
					RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
					rowHeaderInfo.PropertyName = "ModelUOM";
					this.RowInfo.Add(rowHeaderInfo);

					this.gridControl1[rowCount + 2, 0].Text = "Interface Value";
					RowHeaderInfo rowHeaderInfo2 = new RowHeaderInfo();
					rowHeaderInfo2.PropertyName = "DisplayInterfaceValue";
					this.RowInfo.Add(rowHeaderInfo2);
					this.gridControl1[rowCount + 3, 0].Text = "InternalInterfaceValue";
					RowHeaderInfo rowHeaderInfo1 = new RowHeaderInfo();
					rowHeaderInfo1.PropertyName = "UnderlyingInterfaceValue";
					this.RowInfo.Add(rowHeaderInfo1);
					object modelObj = grid.Table.CurrentRecord.GetData();
						
					///Set Model,Interface,Unconverted Prod values
					string modelUOMObj = modelObj.GetType().GetProperty("ModelUOM").GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty("ModelUOM").GetValue(modelObj,null).ToString();
					string displayInterfaceValue = modelObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(modelObj,null) == null ? "": modelObj.GetType().GetProperty("DisplayInterfaceValue").GetValue(modelObj,null).ToString();
					string underlyingInterfValue = modelObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(modelObj,null) == null ? "": modelObj.GetType().GetProperty("UnderlyingInterfaceValue").GetValue(modelObj,null).ToString();

					//get the grid's row count
					for(int gridRowCount =0; gridRowCount<= gridControl1.RowCount;gridRowCount++)
					{
						// The rows are located by the captions written above. Only column 1 is
						// filled, because it is the only value column in add-new mode.
						if (gridControl1[gridRowCount, 0].Text == "ModelUOM")
						{
							this.gridControl1[gridRowCount, 1].CellType = "ComboBox";
							this.gridControl1[gridRowCount, 1].ShowButtons = Syncfusion.Windows.Forms.Grid.GridShowButtons.Show;
							this.gridControl1[gridRowCount, 1].Text = modelUOMObj;

							this.gridControl1[gridRowCount, 1].DataSource = this.bellatorUoms;
							this.gridControl1[gridRowCount, 1].DisplayMember = "Name";
							this.gridControl1[gridRowCount, 1].ValueMember = "ID";
							this.gridControl1[gridRowCount, 1].ReadOnly = true;//modelUOM Read only
						}

						if (gridControl1[gridRowCount, 0].Text == "Interface Value")
						{
							this.gridControl1[gridRowCount, 1].Text = displayInterfaceValue;
							this.gridControl1[gridRowCount, 1].ReadOnly = true;
						}

						if (gridControl1[gridRowCount, 0].Text == "InternalInterfaceValue")
						{
							this.gridControl1[gridRowCount, 1].Text = underlyingInterfValue;
							this.gridControl1[gridRowCount, 1].ReadOnly = true;
						}
					}
				}
			}
		
			catch(Exception e)
			{
				Debug.Assert(false,e.Message);
			}
		}
		
		/// <summary>
		/// Initializes the grid
		/// </summary>
		/// <param name="props"></param>
		/// <param name="grid"></param>
		/// <param name="bAddNewRecord"></param>
		private void initializeGrid(PropertyInfo[] props,GridGroupingControl grid,bool bAddNewRecord)
		{
			// Fills the property rows. Properties are walked in props order. A key attribute sets
			// fieldValue, the property whose value becomes the column ID. A foreign-key attribute
			// loads a copy of its collection plus display and value member names, which stay in
			// force for every later property until another foreign-key attribute replaces them. A
			// property gets a row when its first SymDataFieldAttribute is visible or, lacking one,
			// its first SymViewFieldAttribute is visible, the same test getGridRowCount counts
			// with.
			try
			{
				string startingDisplayPropertyName = "";
				string startingValuePropertyName = "";
				int topCell ,bottomCell;
				string fieldValue="";

				this._isFkField  = false;

				//To check whether the cofnig type depende on the dataline selection
				bool isParentGrid;
				GridRangeInfoList list = getSelectedRange(grid, out isParentGrid);

				//To add Fk values to the combo box
				CustomCollection fkCustomCollection=null;
				#region Read-Only property setting
				///*****Make the some of cells readonly depending on the interactions***
				
				if(list.Info != "")
				{
					// Despite its name, gridColIndex is used as the grid row of the current
					// property, and gridRowIndex below as the value column.
					int gridColIndex = 0;
					this._showForm = true;
					foreach(PropertyInfo prop in props)
					{
						SymKeyFieldAttribute[] keys = (SymKeyFieldAttribute[])prop.GetCustomAttributes(typeof(SymKeyFieldAttribute),
							false); 
						// Must be met at or before the first visible property, because every
						// visible property reads the record ID through fieldValue.
						if(keys.Length >0)
						{
							fieldValue = prop.Name;
						}

						SymForeignKeyFieldAttribute[] foreignKeys =(SymForeignKeyFieldAttribute[]) prop.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute),
							false);
						if(foreignKeys.Length >0)
						{
							SymForeignKeyFieldAttribute foreignKey =foreignKeys[0];
							fkCustomCollection =Valnoria.LightRidge.BusinessObjects.BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
							startingDisplayPropertyName = foreignKey.DisplayMemeber;
							startingValuePropertyName = foreignKey.ValueMemeber;
							this._isFkField = true;
						}
						SymDataFieldAttribute[] dataMems =(SymDataFieldAttribute[]) prop.GetCustomAttributes(typeof(SymDataFieldAttribute),
							false);
						SymViewFieldAttribute[] viewMems =(SymViewFieldAttribute[]) prop.GetCustomAttributes(typeof(SymViewFieldAttribute),
							false);

						if(dataMems.Length >0)
						{
							#region SymDataFieldAttribute

							SymDataFieldAttribute dataMem = dataMems[0];

							if(dataMem.IsVisible)
							{
								// Rows start at 1 because row 0 holds the captions.
								gridColIndex++;
								int gridRowIndex = 1;

								//Add the column header information only if its a visible property
								
								
									//Add the grid's First colum text
									gridControl1[gridColIndex,0].Text = BELLATORHeaderText.GetHeaderString(dataMem.DisplayName);
									//Add the RowInfo
									RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
									rowHeaderInfo.PropertyName = dataMem.PropName;
									if(this._isFkField)
									{
										rowHeaderInfo.IsFkField = true;
									}
									this.RowInfo.Add(rowHeaderInfo);
							
									// Each property restarts the columns at 1 and walks the ranges
									// in the same order, so a column always holds the same record
									// for every property.
									for(int i=0;i<list.Count;i++)
									{
										
										GridRangeInfo rangeObj = list[i];
										int rowCount = rangeObj.Height;
										bottomCell = rangeObj.Bottom;
										topCell = rangeObj.Top;
										// Range rows are table-model rows of the grouping grid;
										// subtracting 4 with the filter bar shown, or 3 without
										// it, gives the index into Table.Records. Example: Top 5
										// without the filter bar reads record 2.
										if(isParentGrid)
										{
											if(grid.TopLevelGroupOptions.ShowFilterBar)
											{
												topCell = rangeObj.Top - 4;//We should atlease move down by 4 because of grid group option and sync gird header
												bottomCell = rangeObj.Bottom - 4;
											}
											else 
											{
												topCell = rangeObj.Top - 3;
												bottomCell = rangeObj.Bottom - 3;
											}

											for(int j=0; j< rowCount; j++)
											{
												ColomnHeaderInfo colHeader = new ColomnHeaderInfo();
												
												object modelObj = grid.Table.Records[topCell].GetData();

												// Column ID is the key property's value as text,
												// with null giving an empty string.
												string IDObj = modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null).ToString();

												// With duplicate keys the first record is kept, so
												// both columns resolve to it in every handler
												// lookup.
												if(!this.recordHash.Contains(IDObj))
													this.recordHash.Add(IDObj,modelObj);
												//Add ColomnHeader
												colHeader.ID=IDObj;
												colHeader.ObjectType = this.cCollection.GetType();
												this.ColInfo.Add(colHeader);

												topCell++;

												//Fill the cell values
												if(modelObj != null)
												{
													//Fill the table content from table 
													string cellValue = modelObj.GetType().GetProperty(dataMem.PropName).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(dataMem.PropName).GetValue(modelObj,null).ToString();

													if(cellValue != null)
													{
														this.gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
													}
													else
													{
														this.gridControl1[gridColIndex,gridRowIndex].Text = " ";

													}

													//String preprocessing done above in BELLATORModel. So dont need to check at this level. 
													#region Plant Level User Interface
													if(dataMem.PropName == "PlantUnit")
													{
														// PlantUnit holds a level ID. The cell keeps the ID
														// as its value but shows the level name, and binds
														// to the most recent foreign-key collection.
														this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "DropDownTree";
														string plantUID=this.gridControl1.Model[gridColIndex, gridRowIndex].CellValue.ToString();
														if(plantUID != "" && plantUID != null)
														{
															BELLATORLevel level = BELLATORModel.ChildModel.Levels.getLevelByLevelID(plantUID);
															this.gridControl1.Model[gridColIndex, gridRowIndex].FormattedText  = level.Name;
														}
														this.gridControl1.Model[gridColIndex, gridRowIndex].DisplayMember = startingDisplayPropertyName ;
														this.gridControl1.Model[gridColIndex, gridRowIndex].ValueMember = startingValuePropertyName;
														this.gridControl1.Model[gridColIndex, gridRowIndex].DataSource  = fkCustomCollection;
													}
														#endregion 
													else if(dataMem.PropName == "ErrorStatus")
													{
														// ErrorStatus is forced to a plain text box whatever
														// its display type.
														this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "TextBox";
														this.gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
													}
														#region Text Box & Combo Box
													else if(dataMem.DisplayType == Valnoria.Globals.Enums.DisplayTypes.CmbBox)
													{   
														// Combo cells use the most recent foreign-key
														// collection and member names, which may come from
														// an earlier property.
														this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "ComboBox";
														this.gridControl1.Model[gridColIndex, gridRowIndex].DisplayMember = startingDisplayPropertyName ;
														this.gridControl1.Model[gridColIndex, gridRowIndex].ValueMember = startingValuePropertyName;
														this.gridControl1.Model[gridColIndex, gridRowIndex].DataSource  = fkCustomCollection;
													}
														#endregion
												}
												gridRowIndex++;
											
											}
										}

									
									}
								
								
							}
							#endregion
						}
						else if(viewMems.Length > 0)
						{
							#region SymViewFieldAttribute

							// View fields get the same row and column bookkeeping as data fields,
							// but their cells are text boxes, or ellipsis cells for EListBox, with
							// no combo or tree handling.
							SymViewFieldAttribute viewMem = viewMems[0];
							if(viewMem.IsVisible)
							{
								gridColIndex++;
								int gridRowIndex = 1;
								//Add the column header information only if its a visible property
								
								//Add the grid's First colum text
								gridControl1[gridColIndex,0].Text = BELLATORHeaderText.GetHeaderString(viewMem.DisplayName);
								//Add the RowInfo
								RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
								rowHeaderInfo.PropertyName = viewMem.PropName;
								if(this._isFkField)
								{
									rowHeaderInfo.IsFkField = true;
								}
								this.RowInfo.Add(rowHeaderInfo);
								for(int i=0;i<list.Count;i++)
								{
									
									GridRangeInfo rangeObj = list[i];
									int rowCount = rangeObj.Height;
									bottomCell = rangeObj.Bottom;
									topCell = rangeObj.Top;
									if(isParentGrid)
									{
										if(grid.TopLevelGroupOptions.ShowFilterBar)
										{
											topCell = rangeObj.Top - 4;//We should atlease move down by 4 because of grid group option and sync gird header
											bottomCell = rangeObj.Bottom - 4;
										}
										else 
										{
											topCell = rangeObj.Top - 3;
											bottomCell = rangeObj.Bottom - 3;
										}

										for(int j=0; j< rowCount; j++)
										{
											ColomnHeaderInfo colHeader = new ColomnHeaderInfo();
												
											object modelObj = grid.Table.Records[topCell].GetData();

											string IDObj = modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null).ToString();

											if(!this.recordHash.Contains(IDObj))
												this.recordHash.Add(IDObj,modelObj);
											//Add ColomnHeader
											colHeader.ID=IDObj;
											colHeader.ObjectType = this.cCollection.GetType();
											this.ColInfo.Add(colHeader);

											topCell++;

											//Fill the cell values
											if(modelObj != null)
											{
												//Fill the table content from table 
												string cellValue = modelObj.GetType().GetProperty(viewMem.PropName).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(viewMem.PropName).GetValue(modelObj,null).ToString();
												//Atlease  show an empty string
												if(cellValue != null)
												{
													gridControl1.Model[gridColIndex,gridRowIndex].CellType = "TextBox";
													this.gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
												}
												else
												{
													this.gridControl1[gridColIndex,gridRowIndex].Text = " ";
												}
												if(viewMem.DisplayType == Valnoria.Globals.Enums.DisplayTypes.EListBox)
												{
													// Replaces the TextBox type set just above.
													this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "EllipsisText";
												}
											}
											gridRowIndex++;
										}
									
									}
								}
							}
							#endregion
						}
					}
				}
				#endregion

				#region New adding record

				else if(bAddNewRecord && list.Info == "")
				{
					// Add-new path with one value column. Each visible property adds one ColInfo
					// entry, all with the same ID, so ColInfo[1] resolves to the current record.
					int gridColIndex = 0;

					this._showForm = true;

					foreach(PropertyInfo prop in props)
					{
						SymKeyFieldAttribute[] keys = (SymKeyFieldAttribute[])prop.GetCustomAttributes(typeof(SymKeyFieldAttribute),
							false); 
						if(keys.Length >0)
						{
							fieldValue = prop.Name;
						}

						SymForeignKeyFieldAttribute[] foreignKeys =(SymForeignKeyFieldAttribute[]) prop.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute),
							false);
						if(foreignKeys.Length >0)
						{
							SymForeignKeyFieldAttribute foreignKey =foreignKeys[0];
							fkCustomCollection =Valnoria.LightRidge.BusinessObjects.BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
							startingDisplayPropertyName = foreignKey.DisplayMemeber;
							startingValuePropertyName = foreignKey.ValueMemeber;
							this._isFkField = true;
						}
						SymDataFieldAttribute[] dataMems =(SymDataFieldAttribute[]) prop.GetCustomAttributes(typeof(SymDataFieldAttribute),
							false);
						SymViewFieldAttribute[] viewMems =(SymViewFieldAttribute[]) prop.GetCustomAttributes(typeof(SymViewFieldAttribute),
							false);

						if(dataMems.Length >0)
						{
							SymDataFieldAttribute dataMem = dataMems[0];
							if(dataMem.IsVisible)
							{
								gridColIndex++;
								int gridRowIndex = 1;
								//Add the column header information only if its a visible property

								//Add the grid's First colum text
								gridControl1[gridColIndex,0].Text = BELLATORHeaderText.GetHeaderString(dataMem.DisplayName);
								//Add the RowInfo
								RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
								rowHeaderInfo.PropertyName = dataMem.PropName;
								if(this._isFkField)
								{
									rowHeaderInfo.IsFkField = true;
								}
								this.RowInfo.Add(rowHeaderInfo);

								ColomnHeaderInfo colHeader = new ColomnHeaderInfo();
								
								// Read once per visible property; the grouping grid must have a
								// current record here.
								object modelObj = grid.Table.CurrentRecord.GetData();

								string IDObj = modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null).ToString();

								if(!this.recordHash.Contains(IDObj))
									this.recordHash.Add(IDObj,modelObj);
								//Add ColomnHeader
								colHeader.ID=IDObj;
								colHeader.ObjectType = this.cCollection.GetType();
								this.ColInfo.Add(colHeader);
								if(modelObj != null)
								{
									//Fill the table content from table 
									string cellValue = modelObj.GetType().GetProperty(dataMem.PropName).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(dataMem.PropName).GetValue(modelObj,null).ToString();

									if(cellValue != null)
									{
										gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
									}
									else
									{
										gridControl1[gridColIndex,gridRowIndex].Text = " ";

									}
									//String preprocessing done above in BELLATORModel. So dont need to check at this level. 
									#region Plant Level User Interface
									if(dataMem.PropName == "PlantUnit")
									{
										this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "DropDownTree";
										string plantUID=this.gridControl1.Model[gridColIndex, gridRowIndex].CellValue.ToString();
										if(plantUID != "" && plantUID != null)
										{
											BELLATORLevel level = BELLATORModel.ChildModel.Levels.getLevelByLevelID(plantUID);
											this.gridControl1.Model[gridColIndex, gridRowIndex].FormattedText  = level.Name;
										}
										this.gridControl1.Model[gridColIndex, gridRowIndex].DisplayMember = startingDisplayPropertyName ;
										this.gridControl1.Model[gridColIndex, gridRowIndex].ValueMember = startingValuePropertyName;
										this.gridControl1.Model[gridColIndex, gridRowIndex].DataSource  = fkCustomCollection;
									}
										#endregion
									else if(dataMem.PropName == "ErrorStatus")
									{
										this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "TextBox";
										this.gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
									}
										#region Text Box & Combo Box
									else if(dataMem.DisplayType == Valnoria.Globals.Enums.DisplayTypes.CmbBox)
									{   
										this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "ComboBox";
										this.gridControl1.Model[gridColIndex, gridRowIndex].DisplayMember = startingDisplayPropertyName ;
										this.gridControl1.Model[gridColIndex, gridRowIndex].ValueMember = startingValuePropertyName;
										// These two unit combos start with no list bound.
										if(dataMem.PropName == "InterfaceUnits" || dataMem.PropName == "HistUnits")
										{
											gridControl1[gridColIndex, gridRowIndex].DataSource = null;
										}
										else
										this.gridControl1.Model[gridColIndex, gridRowIndex].DataSource  = fkCustomCollection;
									}
										#endregion
								}
							}
						}
						else if(viewMems.Length > 0)
						{
							// Same as the view-field handling above, applied to column 1 only.
							SymViewFieldAttribute viewMem = viewMems[0];
							if(viewMem.IsVisible)
							{
								gridColIndex++;
								int gridRowIndex = 1;
								//Add the column header information only if its a visible property
								//Add the grid's First colum text
								gridControl1[gridColIndex,0].Text = BELLATORHeaderText.GetHeaderString(viewMem.DisplayName);
								//Add the RowInfo
								RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
								rowHeaderInfo.PropertyName = viewMem.PropName;

								if(this._isFkField)
								{
									rowHeaderInfo.IsFkField = true;
								}

								this.RowInfo.Add(rowHeaderInfo);

								ColomnHeaderInfo colHeader = new ColomnHeaderInfo();
								
								object modelObj = grid.Table.CurrentRecord.GetData();

								string IDObj = modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null)==null?"":modelObj.GetType().GetProperty(fieldValue).GetValue(modelObj,null).ToString();

								if(!this.recordHash.Contains(IDObj))
									this.recordHash.Add(IDObj,modelObj);
								//Add ColomnHeader
								colHeader.ID=IDObj;
								colHeader.ObjectType = this.cCollection.GetType();
								this.ColInfo.Add(colHeader);
								if(modelObj != null)
								{
									//Fill the table content from table 
									string cellValue = modelObj.GetType().GetProperty(viewMem.PropName).GetValue(modelObj,null) == null ? "" : modelObj.GetType().GetProperty(viewMem.PropName).GetValue(modelObj,null).ToString();
									//Atlease  show an empty string
									if(cellValue != null)
									{
										gridControl1.Model[gridColIndex,gridRowIndex].CellType = "TextBox";
										this.gridControl1[gridColIndex,gridRowIndex].Text = cellValue;
									}
									else
									{
										this.gridControl1[gridColIndex,gridRowIndex].Text = " ";
									}
									if(viewMem.DisplayType == Valnoria.Globals.Enums.DisplayTypes.EListBox)
									{
										this.gridControl1.Model[gridColIndex, gridRowIndex].CellType = "EllipsisText";
									}
									
								}
							}
						}
					}
				}
				#endregion
				else 
				{
					// Neither a selection nor add-new mode applies; nothing is filled and ShowForm
					// reports false.
					this._showForm = false;
				}
			}
			catch(Exception e)
			{
				// Unlike initializeReadOnlyProperties, a failure here is shown to the user and
				// marks the form as not to be shown.
				Debug.Assert(false,e.Message);
				this._showForm = false;
				BELLATORWaitWindowUtility.EndProgressIndicator();
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// Creates the Grid
		/// </summary>
		/// <param name="rowCount"></param>
		/// <param name="colCount"></param>
		private void createGrid(int rowCount, int colCount)
		{
			///Assign row col count
			gridControl1.ColCount = colCount;
			// Row 0 and column 0 hold captions in addition to these counts, so rowCount property
			// rows and colCount value columns sit at index 1 and up.
			gridControl1.RowCount = rowCount;

			///Disbale RowHeader
			this.gridControl1.NumberedRowHeaders=false;
			this.gridControl1.ExcelLikeSelectionFrame = true;
			this.gridControl1.Properties.BackgroundColor = Color.White;

			//Add the first cell text
			gridControl1[0,0].Text = "Coloumn Header";

			RowHeaderInfo rowHeaderInfo = new RowHeaderInfo();
			rowHeaderInfo.PropertyName = "Properties";
			// Placeholder so RowInfo index 0 lines up with caption row 0.
			this.RowInfo.Add(rowHeaderInfo);
			
			//Add column Collection info
			ColomnHeaderInfo colHeader = new ColomnHeaderInfo();
			colHeader.ID = "1";
			colHeader.ObjectType = null;
			// Placeholder so ColInfo index 0 lines up with caption column 0.
			this.ColInfo.Add(colHeader);
			
			gridControl1.ColWidths[0] =150;
		
			for(int i=1; i<=gridControl1.ColCount; i++)
			{
				gridControl1[0,i].Text = "Values";
				gridControl1.ColWidths[i] = 175;
			}

			// Fixed before initializeReadOnlyProperties grows RowCount, so it marks where the
			// three extra rows begin.
			this.ROW_COUNT = gridControl1.RowCount;
		}

		/// <summary>
		/// One value column per selected row: the heights of all ranges are summed. For example,
		/// ranges of 2 and 3 rows give 5, and an empty list gives 0.
		/// </summary>
		private int getGridColCount(GridRangeInfoList list)
		{

			int count = 0;

			for (int i=0;i<list.Count;i++)
			{
				count = count + list[i].Height;
			}

			return count;
		
		}
		/// <summary>
		/// Counts the rows initializeGrid will fill, using the same rule: a visible
		/// SymDataFieldAttribute or, only when a property has none, a visible
		/// SymViewFieldAttribute. A property whose data attribute is hidden is not counted, even if
		/// it also has a visible view attribute.
		/// </summary>
		private int getGridRowCount(PropertyInfo[] props)
		{
			int rowCount = 0;
			
			for(int i =0;i<props.Length;i++)
			{
				PropertyInfo prop = props[i];
				SymDataFieldAttribute[] dataMems =(SymDataFieldAttribute[]) prop.GetCustomAttributes(typeof(SymDataFieldAttribute),
					false);
				SymViewFieldAttribute[] viewMems =(SymViewFieldAttribute[]) prop.GetCustomAttributes(typeof(SymViewFieldAttribute),
					false);
				if(dataMems.Length >0)
				{
					SymDataFieldAttribute dataMem = dataMems[0];
					if(dataMem.IsVisible)
					{
						rowCount ++;
					}
				}
				else if(viewMems.Length >0)
				{
					SymViewFieldAttribute viewMem = viewMems[0];
					if(viewMem.IsVisible)
					{
						rowCount ++;
						}
					}
			}
			
			return rowCount;
		}

		/// <summary>
		/// Disposes designer components before the base form cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Read by the caller after construction to decide whether the form has anything to show.
		/// </summary>
		public bool ShowForm
		{
			get
			{
				return _showForm;
			}
			set
			{
				_showForm=value;
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(448, 210);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			this.gridControl1.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridControl1_CellClick);
			this.gridControl1.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.gridControl1_CurrentCellCloseDropDown);
			this.gridControl1.CurrentCellValidating += new System.ComponentModel.CancelEventHandler(this.gridControl1_CurrentCellValidating);
			this.gridControl1.CurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.GridCurrentCellShowingDropDownEventHandler(this.gridControl1_CurrentCellShowingDropDown);
			this.gridControl1.CurrentCellValidated += new System.EventHandler(this.gridControl1_CurrentCellValidated);
			this.gridControl1.CurrentCellEditingComplete += new System.EventHandler(this.gridControl1_CurrentCellEditingComplete);
			this.gridControl1.CellButtonClicked += new Syncfusion.Windows.Forms.Grid.GridCellButtonClickedEventHandler(this.gridControl1_CellButtonClicked);
			this.gridControl1.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControl1_CurrentCellKeyPress);
			this.gridControl1.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_CurrentCellKeyDown);
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 210);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(448, 56);
			this.panel1.TabIndex = 1;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.gridControl1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(448, 210);
			this.panel2.TabIndex = 2;
			// 
			// TransPosedView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 266);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "TransPosedView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "SID_TRANSPOSED_VIEW";
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Commits a combo choice when its drop-down closes. The renderer's control value, the
		/// stored ID, is written to the record's property only if it is non-blank and the shown
		/// text differs from the cell's text before editing. Relational column conditions then run.
		/// A change of UOM type also rewrites the dependent UOM rows in the same column, found by
		/// caption text. Finally the three read-only rows are refreshed.
		/// </summary>
		private void gridControl1_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{
			object recordObj=null;
			string prop = "";		
			string id = "";

			GridControl grid = sender as GridControl;
			
			int rowIndex = grid.Model.CurrentCellInfo.RowIndex;
			int colIndex = grid.Model.CurrentCellInfo.ColIndex;
			string originalTxt=grid.Model[rowIndex,colIndex].Text;
			// Control text is what the user sees; control value is the ID that gets stored.
			string localeCellVal = grid.CurrentCell.Renderer.ControlText.ToString();
			string savedCellVal = grid.CurrentCell.Renderer.ControlValue.ToString();
			if(savedCellVal != null && savedCellVal.Trim() !="")
			{
				// Picking the entry already shown writes nothing.
				if(localeCellVal != originalTxt)
				{
					ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
					RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
					id = colomnHeaderInfo.ID;
					recordObj = this.recordHash[id];
					// Read below when an interface UOM type changes; null if the record is not a
					// BELLATORHistData.
					BELLATORHistData currHistData = recordObj as BELLATORHistData;
					prop = rowHeaderInfo.PropertyName;

					//re-Call the Model Save method to call rules etc., 
					recordObj.GetType().GetProperty(prop).SetValue(recordObj,savedCellVal,null);

					#region If UOM Type changed
					RelationalColumnConditions relCondsObject;
					if (recordObj != null)
					{
						relCondsObject = new RelationalColumnConditions();
						// Receives the new ID, the previous shown text and the property name.
						relCondsObject.ConditionApplyForFilterUOMbasedOnUomType(recordObj, savedCellVal, originalTxt, prop);
					}

					int intfUOMRowCnt=0;
					int histUOMRowCnt=0;
					int histUOMTypRow =0;
					int intfUOMTypRow = 0;
					// Each caption search keeps the first matching row. If a caption is missing,
					// its index stays 0 and the writes for it land in the caption row.
					if (prop == "HistUOMTypeID")
					{
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "Historian UOM")
							{
								histUOMRowCnt = rowCnt;
								break;
							}
						}
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "Historian UOM Type")
							{
								histUOMTypRow = rowCnt;
								break;
							}
						}
						// The type row takes the new ID as value and the picked text for display.
						grid[histUOMTypRow,colIndex].CellValue = savedCellVal;
						grid[histUOMTypRow,colIndex].FormattedText = localeCellVal;
						// Requires at least one loaded project configuration; only the first is
						// read.
						BELLATORProjectConfiguration prjConf = _bellatorProjConfigs[0];
						string uiUom = _bellatorMeasSystemDefs.GetLocaleUOM(prjConf.MeasurementSystemCEID,savedCellVal);
						string modelUom = _bellatorMeasSystemDefs.GetLocaleUOM(prjConf.MeasurementSystemUserInterfaceID,savedCellVal);
						
						LRRUOM smallestUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(modelUom);
						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(savedCellVal);

						//Clear the Drop down list. Need to select HistUOM after changing UOM Type.
						grid[histUOMRowCnt,colIndex].CellValue = "";
						grid[histUOMRowCnt,colIndex].FormattedText = "";

						//Set the drop down list
						if (uoms!=null)
						grid[histUOMRowCnt,colIndex].DataSource = uoms;
					}
					else if (prop == "UOMTypeID")
					{
						// An interface UOM type change resets the interface UOM to that type's
						// locale UOM in the user-interface measurement system, shown by name. If
						// no UOM has that ID, the cell is left blank, and the UOM list is switched
						// to the new type.
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "Historian UOM")
							{
								histUOMRowCnt = rowCnt;
								break;
							}
						}
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "Historian UOM Type")
							{
								histUOMTypRow = rowCnt;
								break;
							}
						}

						// Interface rows are located the same way as the historian rows.
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "Interface UOM")
							{
								intfUOMRowCnt = rowCnt;
								break;
							}
						}
						for (int rowCnt=0; rowCnt<grid.RowCount;rowCnt++)
						{
							if (grid[rowCnt,0].Text == "UOM Type")
							{
								intfUOMTypRow = rowCnt;
								break;
							}
						}

						BELLATORProjectConfiguration prjConf = _bellatorProjConfigs[0];
						string uiUom = _bellatorMeasSystemDefs.GetLocaleUOM(prjConf.MeasurementSystemCEID,savedCellVal);
						string modelUom = _bellatorMeasSystemDefs.GetLocaleUOM(prjConf.MeasurementSystemUserInterfaceID,savedCellVal);
						
						LRRUOM smallestUOM = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(modelUom);
						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(savedCellVal);

						if (savedCellVal != null && savedCellVal.Trim() !="")
						{
							grid[intfUOMTypRow,colIndex].CellValue = savedCellVal;
							grid[intfUOMTypRow,colIndex].FormattedText = localeCellVal;
						}
						// Example: if modelUom is set but names no known UOM, the value written
						// here is cleared again just below.
						if (modelUom != null && modelUom.Trim() !="")
							grid[intfUOMRowCnt,colIndex].CellValue = modelUom;
						if (smallestUOM != null)
							grid[intfUOMRowCnt,colIndex].FormattedText = smallestUOM.Name;
						else
						{
							grid[intfUOMRowCnt,colIndex].CellValue = "";
							grid[intfUOMRowCnt,colIndex].FormattedText = "";
						}
						if (uoms!=null)
							grid[intfUOMRowCnt,colIndex].DataSource = uoms;

						// For measurement types other than C and N, the historian UOM type follows
						// the interface UOM type and the historian UOM is cleared for a new pick.
						// gridControl1_CurrentCellShowingDropDown blocks choosing the historian
						// type directly in that case.
						if (currHistData.MeasType!= "C" && currHistData.MeasType!= "N" && currHistData.MeasType!= null && currHistData.MeasType != "")
						{
							recordObj.GetType().GetProperty("HistUOMTypeID").SetValue(recordObj,savedCellVal,null);
							grid[histUOMTypRow,colIndex].CellValue = savedCellVal;
							grid[histUOMTypRow,colIndex].FormattedText = localeCellVal;
							grid[histUOMRowCnt,colIndex].CellValue = "";
							grid[histUOMRowCnt,colIndex].FormattedText = "";
							//Set the drop down list
							if (uoms!=null)
								grid[histUOMRowCnt,colIndex].DataSource = uoms;
						}
					}
					#endregion
					// Re-read by ID so the read-only rows of this column show the record's current
					// values after the setters ran.
					recordObj = this.recordHash[id];
					this.updateReadOnlyProperties(recordObj,colIndex);

				}
			}
		}
		private void gridControl1_CurrentCellConfirmChangesFailed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Writes typed text from non-combo cells back to the record when it differs from the
		/// cell's formatted text; combo cells are committed by the drop-down close handler instead.
		/// The value is passed as a string, so the target property must accept one, and a null
		/// active text is written as empty.
		/// </summary>
		private void gridControl1_CurrentCellValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridControl grid = sender as GridControl;
			int rowIndex = grid.Model.CurrentCellInfo.RowIndex;
			int colIndex = grid.Model.CurrentCellInfo.ColIndex;
			if(grid.Model[rowIndex,colIndex].CellType != "ComboBox")
			{
				ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
				RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
				string id = colomnHeaderInfo.ID;
				object recordObj = this.recordHash[id];
				string prop = rowHeaderInfo.PropertyName;
				string localeCell = grid.Model[rowIndex,colIndex].FormattedText;

				string newValue = (grid.Model[rowIndex,colIndex].CellModel.GetActiveText(rowIndex,colIndex)) == null ? "": grid.Model[rowIndex,colIndex].CellModel.GetActiveText(rowIndex,colIndex).ToString(); 
				
				if(newValue != localeCell)
				{
					recordObj.GetType().GetProperty(prop).SetValue(recordObj,newValue,null);
				}
			}
		}

		private void gridControl1_CurrentCellEditingComplete(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Repeats the comparison and write of gridControl1_CurrentCellValidating after validation
		/// completes, again skipping combo cells.
		/// </summary>
		private void gridControl1_CurrentCellValidated(object sender, System.EventArgs e)
		{
			GridControl grid = sender as GridControl;
			int rowIndex = grid.Model.CurrentCellInfo.RowIndex;
			int colIndex = grid.Model.CurrentCellInfo.ColIndex;
			///To remove some weird interactions only do this for non-combo box type
			if(grid.Model[rowIndex,colIndex].CellType != "ComboBox")
			{
				ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
				RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
				string id = colomnHeaderInfo.ID;
				object recordObj = this.recordHash[id];
				string prop = rowHeaderInfo.PropertyName;
				string localeCell = grid.Model[rowIndex,colIndex].FormattedText;

				string newValue =grid.Model[rowIndex,colIndex].CellModel.GetActiveText(rowIndex,colIndex).ToString();
				if(newValue != localeCell)
				{
					recordObj.GetType().GetProperty(prop).SetValue(recordObj,newValue,null);
				}
			}

		}

		/// <summary>
		/// Checks a drop-down before it opens. The column ID is treated as a hist tag UID; when it
		/// names no hist data, nothing is checked and the drop-down opens.
		/// </summary>
		private void gridControl1_CurrentCellShowingDropDown(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellShowingDropDownEventArgs e)
		{
			GridControl grid = sender as GridControl;
			int rowIndex = grid.Model.CurrentCellInfo.RowIndex;
			int colIndex = grid.Model.CurrentCellInfo.ColIndex;
			ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
			RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
			string prop = rowHeaderInfo.PropertyName;
			string id = colomnHeaderInfo.ID;
			object recordObj = this.recordHash[id];
			BELLATORHistData histData = Valnoria.LightRidge.BusinessObjects.BELLATORModel.HistDatas.GetHistDataFromHistTagUID(id);
			string uomTypeID = histData != null ? histData.UOMTypeID : null;
			string histTypeID = histData != null ? histData.HistUOMTypeID : null;
			if(histData != null)
			{
				// Interface units need a non-empty UOM type that has at least one UOM; otherwise a
				// message is shown and the drop-down is cancelled.
				if(prop == "InterfaceUnits")
				{
					if (uomTypeID != "" && uomTypeID != null)
					{
						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeID);
						if(uoms.Count == 0)
						{
							BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL",
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							e.Cancel = true;
						}
					}
					else
					{
						BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
					}
				}
				// Historian units follow the same rule, using the historian UOM type.
				if(prop == "HistUnits")
				{
					if (histTypeID != "" && histTypeID != null)
					{
						LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(histTypeID);
						if(uoms.Count == 0)
						{
							BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL",
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							e.Cancel = true;
						}
					}
					else
					{
						BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
					}
				}
				// For measurement types other than C and N the historian UOM type is set from the
				// interface UOM type, so its list is cancelled without a message.
				if (prop == "HistUOMTypeID")
				{
					if (histData.MeasType!= "C" && histData.MeasType!= "N" && histData.MeasType!= null && histData.MeasType != "")
					{
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Only the three formula rows react. The record's formula object opens in its modal
		/// dialog, then the cell text is rebuilt from the property's string form and the read-only
		/// rows are refreshed. Buttons in other rows do nothing.
		/// </summary>
		private void gridControl1_CellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.GridCellButtonClickedEventArgs e)
		{
			int rowIndex = e.RowIndex;
			int colIndex = e.ColIndex;

			ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
			RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
			string prop = rowHeaderInfo.PropertyName;
			string id = colomnHeaderInfo.ID;
			object recordObj = this.recordHash[id];

			if(prop == "FormulaObj" || prop == "ConversionFormulaObj" || prop == "CustomFormulaObj")
			{
				BELLATORFormula formulaObj = null;
				if(prop == "FormulaObj")
				{
					formulaObj = recordObj.GetType().GetProperty("FormulaObj").GetValue(recordObj,null) as BELLATORFormula;
					FormulaWindow sInspectionFormulaDialog = new FormulaWindow(formulaObj);
					sInspectionFormulaDialog.ShowDialog();
				}
				else if(prop == "ConversionFormulaObj")
				{
					formulaObj = recordObj.GetType().GetProperty("ConversionFormulaObj").GetValue(recordObj,null) as BELLATORFormula;
					ConversionFormulaWindow sProductFormulaDialog = new ConversionFormulaWindow(formulaObj);
					sProductFormulaDialog.ShowDialog();
				}
				else
				{
					formulaObj = recordObj.GetType().GetProperty("CustomFormulaObj").GetValue(recordObj,null) as BELLATORFormula;
					CustomFormulaWindow sCustomFormulaDialog = new CustomFormulaWindow(formulaObj);
					sCustomFormulaDialog.ShowDialog();
				}

				recordObj = this.recordHash[id];

				if(recordObj != null)
				{
					if(prop == "FormulaObj")
					{
						string value = recordObj.GetType().GetProperty("FormulaObj").GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty("FormulaObj").GetValue(recordObj,null).ToString();
						gridControl1[rowIndex,colIndex].Text = value;
					}
					if(prop == "ConversionFormulaObj")
					{
						string value = recordObj.GetType().GetProperty("ConversionFormulaObj").GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty("ConversionFormulaObj").GetValue(recordObj,null).ToString();
						gridControl1[rowIndex,colIndex].Text = value;
					}
					if(prop == "CustomFormulaObj")
					{
						string value = recordObj.GetType().GetProperty("CustomFormulaObj").GetValue(recordObj,null) == null ? "" : recordObj.GetType().GetProperty("CustomFormulaObj").GetValue(recordObj,null).ToString();
						gridControl1[rowIndex,colIndex].Text = value;
					}

					//Update only the readonly properties
					updateReadOnlyProperties(recordObj,colIndex);
				}
			}
		}

		private void gridControl1_CellClick(object sender, GridCellClickEventArgs e)
		{
		}

		/// <summary>
		/// Marks Delete as handled so the grid does not act on it.
		/// </summary>
		private void gridControl1_CurrentCellKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Delete)
				e.Handled = true;
					
		}


		/// <summary>
		/// Typed characters are dropped in combo cells and in formula rows, so those values change
		/// only through drop-downs and dialogs.
		/// </summary>
		private void gridControl1_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
		{
			GridControl grid = sender as GridControl;
			if(grid[grid.CurrentCell.RowIndex,grid.CurrentCell.ColIndex].CellType == "ComboBox")
			{
				e.Handled = true;
			}

			int rowIndex = grid.Model.CurrentCellInfo.RowIndex;
			int colIndex = grid.Model.CurrentCellInfo.ColIndex;
			ColomnHeaderInfo colomnHeaderInfo = this.ColInfo[colIndex] as ColomnHeaderInfo;
			RowHeaderInfo rowHeaderInfo = this.RowInfo[rowIndex] as RowHeaderInfo;
			string prop = rowHeaderInfo.PropertyName;

			//Formula cells are not editable.
			if(prop == "FormulaObj" || prop == "ConversionFormulaObj" || prop == "CustomFormulaObj" )
			{
				e.Handled = true;
			}
	
		}
	}
	

}
