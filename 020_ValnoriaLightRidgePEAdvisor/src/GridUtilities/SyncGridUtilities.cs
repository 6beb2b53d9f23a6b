/*
 * Builds and maintains Syncfusion grids over business object collections whose properties carry
 * SymDataField, SymViewField, SymForeignKeyField and SymRelativeData attributes, read by
 * reflection. Column setup turns those attributes into bound columns or table descriptor columns.
 * Foreign keys become either combo boxes or related child tables. Row helpers (insert, paste down
 * a selection, delete, import from Excel) find the target collection either from the top-level
 * source list or, inside a nested table, through GetDataSource, which leaves the collection,
 * relation field name and parent key value in static fields that the helpers read right after.
 * Rollback helpers gather the latest UpdatedObject of each changed item into a shared static list,
 * order it with TimeComparer and undo one or all entries, while style helpers attach handlers that
 * gray out read-only records and cancel clicks on formula cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;


using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.Globals.Enums;
using Valnoria.Utils;
using Valnoria.LightRidge.BusinessObjects;
using HeaderDispatcher = Valnoria.Utils.HeaderDispatcher;



using Syncfusion.Drawing;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	/// Summary description for SyncGridUtilities.
	/// </summary>
	/// 

	public class SyncGridUtilities
	{
		/// <summary>
		/// The table descriptor for which the styles have to be applied.
		/// </summary>
		static GridTableDescriptor _gridTableDescriptor = null;
		/// <summary>
		/// Set together with _gridTableDescriptor by ApplyViewStyleOnGrid; because these are
		/// static, a later call for another grid overwrites both.
		/// </summary>
		static GridGroupingControl _gridGroupingControl = null;
		static GridTableDescriptor _gridTableDescriptor1 = null;
		static GridGroupingControl _gridGroupingControl1 = null;
		#region Private Variables
		private static object _oCollection;
		/// <summary>
		/// Shared scratch list for both RollBackChanges overloads: filled with the top
		/// UpdatedObject of each changed item, sorted, consumed and then cleared, but only when it
		/// held at least one entry.
		/// </summary>
		private static ArrayList baseObjects = new ArrayList();
		#endregion

		/// <summary>
		/// Consulted by the GridDataBoundGrid overload of InitializeGridColumns before it reflects
		/// over a type; when the type is a key, its stored property array is used instead of a
		/// fresh GetProperties call.
		/// </summary>
		private static Dictionary<Type, PropertyInfo[]> _propInfoForType =new Dictionary<Type, PropertyInfo[]>();
		/// <summary>
		/// Set by GetDataSource to the source list whose name matches the child table of the
		/// relation at the current nested position. ImportFromExcel, InsertNewRows, PasteSelection
		/// and DeleteRecords read it right after calling GetDataSource. It keeps its earlier value
		/// when no entry matches or there is no current element.
		/// </summary>
		public static IList sDataSource = null;
		/// <summary>
		/// Child key field name taken from the first relation key by GetDataSource; InsertNewRows
		/// writes parentID into this property of each new item, and ImportFromExcel passes it to
		/// ExcelMapping.
		/// </summary>
		public static string relation = null;
		/// <summary>
		/// The parent record's key value as a string, read from the ParentKeyFieldName of the same
		/// relation key, whatever type the key really has.
		/// </summary>
		public static string parentID = null;
		/// <summary>
		/// Creates a SQL filter string based on the values in the filter row
		/// </summary>
		/// <param name="gridInstance">The grid instance for which the filter evaluation is required.</param>
		/// <returns>Returns the filter string.</returns>
		public static string PrepareFilterString(GridDataBoundGrid gridInstance)
		{

			// Any exception is logged and an empty string is returned, so a caller gets the same
			// result for a failure as for an empty filter row.
			try
			{

				// Clauses take the form "MappingName = value" joined by " AND ", with values
				// unquoted; for example filter cells of columns Status and Region holding 3 and
				// North give "Status = 3 AND Region = North".
				string filterString="";

				// Only a grid with exactly one header row, which SetFilterHeader sets up as the
				// filter row, is read; any other header count returns the empty string.
				if(gridInstance.Model.Rows.HeaderCount==1)
				{
					//Bring in the filter row values.

					int	nColNo=-1;
					// The current cell is read through its renderer rather than through the model,
					// and its column is skipped in the loop below, so its clause comes first and
					// appears only once.
					GridCurrentCell cell=gridInstance.CurrentCell;

					//Check the cell type

					if(cell.RowIndex == 1)
					{
						// Grid column indexes start at 1 after the row header, so
						// GridBoundColumns[nColNo-1] is the bound column under cell column nColNo.
						nColNo=cell.ColIndex;

						// For a combo box the cell value (its value member) is tested and used;
						// for other cell types the display text only decides whether the cell
						// counts as empty, and the cell value is still what goes into the clause.
						if(cell.Renderer.StyleInfo.CellType=="ComboBox")
						{
							if(cell.Renderer.GetCellValue() != null && cell.Renderer.GetCellValue().ToString()!="")
								filterString=filterString+gridInstance.GridBoundColumns[nColNo-1].MappingName+" = " + cell.Renderer.GetCellValue().ToString();
						}

						else
						{
							if(cell.Renderer.GetDisplayText() != null && cell.Renderer.GetDisplayText()!="")
								filterString=filterString+gridInstance.GridBoundColumns[nColNo-1].MappingName+" = " + cell.Renderer.GetCellValue().ToString();

						}
						

						
					}

					//Get the columns data for all the headers in the main.

					for (int colNo =0;colNo <= gridInstance.GridBoundColumns.Count ;colNo++)
					{

						if (colNo==nColNo)
							continue;


						else
						{
							// Every other column is read straight from row 1 of the model; the
							// combo and non-combo branches build the same clause.
							if(gridInstance[1,colNo].CellType=="ComboBox")
							{
								if(gridInstance[1,colNo].CellValue != null && gridInstance[1,colNo].CellValue.ToString()!="")
								{
									// Whether " AND " is needed depends only on filterString
									// already holding text, which includes a clause added from the
									// current cell above.
									if (filterString=="")
										filterString=filterString+gridInstance.GridBoundColumns[colNo-1].MappingName+" = " + gridInstance[1,colNo].CellValue.ToString();
									else
										filterString=filterString+" AND "+gridInstance.GridBoundColumns[colNo-1].MappingName+" = " + gridInstance[1,colNo].CellValue.ToString();
								}

							}
							
							else
							{
								// Cells with no value, such as the row header, are skipped.
								if(gridInstance[1,colNo].CellValue != null && gridInstance[1,colNo].CellValue.ToString()!="")
								{
									if (filterString=="")
										filterString=filterString+gridInstance.GridBoundColumns[colNo-1].MappingName+" = " + gridInstance[1,colNo].CellValue.ToString();

									else
										filterString=filterString+" AND "+gridInstance.GridBoundColumns[colNo-1].MappingName+" = " + gridInstance[1,colNo].CellValue.ToString();
								
								}
							}



						}
						
					}

					return filterString;
				}
				else
					return filterString;
			}

			catch (Exception e)
			{
				// The method name is put in front of the message so the log entry shows where it
				// came from.
				Logger.LogMessage(typeof(SyncGridUtilities),"PrepareFilterString :" + e.Message ,Logger.Level.EXCEPTION);
				return "";
			}


		}

		/// <summary>
		/// Appends the filter row to the grid.
		/// </summary>
		/// <param name="gridInstance">The type of instance the grid is bound to.</param>
		public static void SetFilterHeader(GridDataBoundGrid gridInstance )
		{
			try
			{

				// One style object is reused for every column. Settings from a checkbox column,
				// ReadOnly and gray, are reset for every other column.
				GridStyleInfo gridstyleInfo=new GridStyleInfo();
				// Each filter cell starts from the column header style with a Khaki background and
				// a text box cell type.
				gridstyleInfo.BaseStyle="Column Header";
				gridstyleInfo.CellType="TextBox";
				gridstyleInfo.BackColor=Color.Khaki;
				gridstyleInfo.ImageIndex=0;


				//set the header count of grid model to 1 and then set the filter row
				gridInstance.Model.Rows.HeaderCount=1;
				// Freezing the one header row keeps the filter row in place when the records
				// scroll.
				gridInstance.Model.Rows.FrozenCount=1;

				// Model column i maps to GridBoundColumns[i-1]; each filter cell copies its
				// column's data source, display member and value member so a combo filter offers
				// the same choices as the column.
				for (int i=1;i < gridInstance.Model.ColCount + 1;i++)
				{

					GridStyleInfo currentCellStyleInfo=gridInstance.GridBoundColumns[i-1].StyleInfo;
					gridstyleInfo.DataSource = currentCellStyleInfo.DataSource;

					// Check box columns get a gray, read-only text cell instead, so nothing can be
					// typed into their filter cell.
					if (currentCellStyleInfo.CellType == "CheckBox")
					{
						gridstyleInfo.ReadOnly = true;
						gridstyleInfo.CellType = "TextBox";
						gridstyleInfo.BackColor = Color.Gray;
					}
					else
					{
						// These resets are needed because the same style object is reused; without
						// them a column after a check box column would stay gray and read-only.
						gridstyleInfo.ReadOnly = false;
						gridstyleInfo.BackColor = Color.Khaki;
						gridstyleInfo.CellType=currentCellStyleInfo.CellType;
					}

					gridstyleInfo.DisplayMember = currentCellStyleInfo.DisplayMember;
					gridstyleInfo.ValueMember = currentCellStyleInfo.ValueMember;

					// ChangeCells applies the current contents of the shared style object to cell
					// (1, i), row 1 being the header row set above.
					gridInstance.Model.ChangeCells(GridRangeInfo.Cell(1,i),gridstyleInfo);
					
				}

			}
			catch(Exception e)
			{
				// A failure is only logged, so part of the filter row may already be styled while
				// later columns are not.
				Logger.LogMessage(typeof(SyncGridUtilities),"SetFilterHeader :" + e.Message ,Logger.Level.EXCEPTION);
			}
		}

		/// <summary>
		/// Initializes the grid structure and creates the table.
		/// </summary>
		/// <param name="gridInstance">The grid instance to bind the data with.</param>
		/// <param name="type">The type of the instance where the grid is bound to</param>
		/// <param name="relativeColumnsData">Hashtable of relative columns where the key is the mapping name and the data is a creator object.</param>
		public static void InitializeGridColumns(GridDataBoundGrid gridInstance, System.Type type,Hashtable relativeColumnsData)
		{

			// Any exception is logged and swallowed, and columns added before it stay in the grid.
			try
			{
				// relativeColumnsData works as an output: it is cleared here and then filled with
				// property name to SymRelativeDataAttribute for each property that carries one.
				if (relativeColumnsData!=null)
					relativeColumnsData.Clear();

				PropertyInfo[] p=null;


				if (_propInfoForType.ContainsKey(type))
				{
					p=_propInfoForType[type];
				}
				else
				{
					// Only public instance properties declared on the type itself are read;
					// inherited properties get no column.
					p=type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
				}
				ArrayList columns= new ArrayList();
				Hashtable strucInfo=new Hashtable();
				foreach(PropertyInfo pr in p)
				{

					// For each attribute kind only the first instance on a property is used.
					SymDataFieldAttribute[] attribs=(SymDataFieldAttribute[])pr.GetCustomAttributes(typeof(SymDataFieldAttribute),false);
					

					if(attribs.Length>0)
					{
						SymDataFieldAttribute attrib=attribs[0];
						// A hidden data field gets no column but still takes part in the foreign
						// key and relative data lookups below.
						if(attrib.IsVisible)
							columns.Add(attrib);
					}

					SymForeignKeyFieldAttribute[] attribsFK=(SymForeignKeyFieldAttribute[])pr.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute),false);

					if(attribsFK.Length>0)
					{
						SymForeignKeyFieldAttribute attrib=attribsFK[0];
						// strucInfo lets the column loop find the foreign key settings of a combo
						// box or list column by its PropName.
						strucInfo.Add(pr.Name,attrib);
					}

					if (relativeColumnsData!=null)
					{
						SymRelativeDataAttribute[] attribsRel=(SymRelativeDataAttribute[])pr.GetCustomAttributes(typeof(SymRelativeDataAttribute),false);

						if(attribsRel.Length>0)
						{
							SymRelativeDataAttribute attrib=attribsRel[0];

							relativeColumnsData.Add(pr.Name,attrib);
						}
					}
				}

				// ArrayList.Sort uses the attribute's own comparison, so the column order is
				// whatever SymDataFieldAttribute defines as its ordering.
				columns.Sort();

				// Existing bound columns are dropped first, so calling this again replaces the
				// layout rather than appending to it.
				gridInstance.GridBoundColumns.Clear();

				for (int i=0;i<columns.Count;i++)
				{
					//Defining the columns
					SymDataFieldAttribute attrib=columns[i] as SymDataFieldAttribute;
					GridBoundColumn boundCol=new GridBoundColumn();
					GridStyleInfo interiorStyle=new GridStyleInfo();
					interiorStyle.BaseStyle="Standard";
					interiorStyle.AutoSize=true;

					if(attrib.DisplayEdit==DisplayEditTypes.READONLY)
					{

						interiorStyle.ReadOnly=true;
						// Read-only columns get a light gray background as well as the ReadOnly
						// flag.
						interiorStyle.BackColor=Color.LightGray;
					}

					if (attrib.DisplayType==DisplayTypes.COMBOBOX)
					{

						interiorStyle.CellType="ComboBox";
						interiorStyle.VerticalScrollbar=true;

						// A combo box column without a foreign key attribute on its property gets
						// no data source, so its list stays empty.
						if(strucInfo.ContainsKey(attrib.PropName))
						{
							SymForeignKeyFieldAttribute fkAttrib=(SymForeignKeyFieldAttribute)strucInfo[attrib.PropName];
							
							try
							{
								// The choices are a copy from BELLATORModel of the foreign key's
								// collection type; if getting it throws, the error is logged and
								// the column is still added, only without a data source.
								object o=BELLATORModel.GetObjectCopy(fkAttrib.CollectionType);

								interiorStyle.DisplayMember = fkAttrib.DisplayMemeber;
								interiorStyle.ValueMember = fkAttrib.ValueMemeber;

								interiorStyle.DataSource=o;
								// ExclusiveChoiceList keeps entries limited to the values in the
								// list.
								interiorStyle.ExclusiveChoiceList=true;
							}
							catch(Exception e)
							{
								Logger.LogMessage(typeof(SyncGridUtilities),"InitializeGridColumns :" + e.Message ,Logger.Level.EXCEPTION);
							}
						}


					}


					else if (attrib.DisplayType==DisplayTypes.TEXTBOX)
					{
						
						// When a property type is given, setting CellValueType leaves the choice
						// of cell type to the grid; without one the cell is forced to a plain text
						// box.
						if (attrib.PropType!=null)
						{
							interiorStyle.CellValueType=attrib.PropType;
						}
						else
							interiorStyle.CellType="TextBox";
					}

					else if (attrib.DisplayType==DisplayTypes.CHECKBOX)
					{
						interiorStyle.HorizontalAlignment= GridHorizontalAlignment.Center;
						interiorStyle.VerticalAlignment = GridVerticalAlignment.Middle;
						
						interiorStyle.CellValueType=typeof(System.Boolean);
					}

					else if (attrib.DisplayType==DisplayTypes.LIST)
					{
						// A list column takes its foreign key data source the same way as a combo
						// box, but without ExclusiveChoiceList.
						interiorStyle.CellType="GridListControl";

						
						if(strucInfo.ContainsKey(attrib.PropName))
						{
							SymForeignKeyFieldAttribute fkAttrib=(SymForeignKeyFieldAttribute)strucInfo[attrib.PropName];
							
							try
							{
								object o=BELLATORModel.GetObjectCopy(fkAttrib.CollectionType);

								interiorStyle.DisplayMember = fkAttrib.DisplayMemeber;
								interiorStyle.ValueMember = fkAttrib.ValueMemeber;

								interiorStyle.DataSource=o;
							}
							catch(Exception e)
							{
								Logger.LogMessage(typeof(SyncGridUtilities),"InitializeGridColumns :" + e.Message ,Logger.Level.EXCEPTION);
							}
						}
						
					}

					else if (attrib.DisplayType==DisplayTypes.CALENDAR)
					{
						interiorStyle.CellType="MonthCalendar";
						interiorStyle.HorizontalAlignment= GridHorizontalAlignment.Center;
						interiorStyle.VerticalAlignment = GridVerticalAlignment.Middle;
						interiorStyle.Format = "HH:m , dd MM yyyy";						
					}
					


					// Header text is a lookup of DisplayName through HeaderDispatcher, not the
					// DisplayName itself.
					boundCol.HeaderText=HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);

					boundCol.MappingName=attrib.PropName;
					boundCol.StyleInfo=interiorStyle;

					gridInstance.GridBoundColumns.Add(boundCol);
					// The width is the grid width times ColWidthPercantage, a fraction, minus the
					// scroll bar width spread over one fewer than the column count (at least 1);
					// for example width 800, fraction 0.25, scroll bar 17 and 5 columns give 200 -
					// 17/4 = 200 - 4 = 196. Column i+1 is used because model column 0 is the row
					// header.
					gridInstance.Model.ColWidths[i+1]=
						(int)(gridInstance.Width*(attrib.ColWidthPercantage))				// Percentage
						-	SystemInformation.VerticalScrollBarWidth/Math.Max(columns.Count-1, 1);		// and a slight adjustment for the verical scroll bar width
				}

			}
			catch(Exception e)
			{
				Logger.LogMessage(typeof(SyncGridUtilities),"InitializeGridColumns :" + e.Message ,Logger.Level.EXCEPTION);
			}

		}

		#region ESTABLISHING COLUMNS FROM DATA SOURCE OR XML

	

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData)
		{
			// Passing false for restorePreviousColumnWidths means the column widths are recomputed
			// by InitializeGridColumnsWidth at the end.
			internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, null, null, false);
		}

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, Hashtable foreignKeysColumnData)
		{
			// The true here goes to restorePreviousColumnWidths, so existing widths are kept by
			// header text and the even width pass is skipped; foreign key lists come from
			// foreignKeysColumnData instead of BELLATORModel.
			internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, true, foreignKeysColumnData, null, false);
		}

		public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor childTableDescriptor, Type type, Hashtable relativeColumnsData)
		{
			// The columns go to the given child table descriptor rather than to the grid's top
			// table descriptor.
			internalInitializeGridColumns(gridInstance, childTableDescriptor, type, relativeColumnsData, false, null, null, false);
		}

		/// <summary>
		/// A child table's columns without relative columns data.
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor childTableDescriptor, Type type)
		{
			// Passing null for relativeColumnsData means relative data attributes are not
			// collected.
			InitializeGridColumns(gridInstance, childTableDescriptor, type, null);
		}
		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor childTableDescriptor, Type type, Hashtable relativeColumnsData, Hashtable foreignKeysColumnData)
		{
			// As the top-level overload with foreign key data, this keeps previous widths and
			// takes lists from foreignKeysColumnData, but builds the columns on the child
			// descriptor.
			internalInitializeGridColumns(gridInstance, childTableDescriptor, type, relativeColumnsData, true, foreignKeysColumnData, null, false);
		}





		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool restorePreviousColumnWidths)
		{
			// The caller chooses whether to keep existing widths by header text or to recompute
			// them evenly.
			internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, restorePreviousColumnWidths, null, null, false);
		}

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected, Hashtable selectedFields)
		{
			// selectedFields becomes columnsToDisplay, limiting the columns to properties whose
			// names are keys in it, and check box columns become real CheckBox cells holding
			// Boolean values.
			internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, null, selectedFields, true);
		}

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected, Hashtable selectedFields, Hashtable foreignKeysColumnData)
		{
			// Same as the selected-fields overload, with foreign key lists taken from
			// foreignKeysColumnData by property name.
			internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, foreignKeysColumnData, selectedFields, true);
		}

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor mainTd, Type type, Hashtable relativeColumnsData, bool restorePreviousColumnWidths, Hashtable foreignKeysColumnData, Hashtable columnsToDisplay, bool blnDisplayIsSelected)
		{
			// Forwards every option unchanged for callers that need full control over target
			// descriptor, widths, lists and filtering.
			internalInitializeGridColumns(gridInstance, mainTd, type, relativeColumnsData, restorePreviousColumnWidths, foreignKeysColumnData, columnsToDisplay, blnDisplayIsSelected);
		}


		

		#region ADD,DELETE, COPY APPEND ROWS
		/// <summary>
		/// Applies a fixed appearance: bold headers, alternating record color, blue group captions
		/// with white text, a pale yellow filter bar, and the grid docked to fill its parent.
		/// </summary>
		public static void InitializeGridLookAndFeel(GridGroupingControl gridGroupControl)
		{


			gridGroupControl.Appearance.AnyHeaderCell.Font.Bold = true;
			gridGroupControl.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
			gridGroupControl.BackColor = SystemColors.Window;
			gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			gridGroupControl.Location = new System.Drawing.Point(0, 0);
			gridGroupControl.Size = new System.Drawing.Size(784, 144);
			gridGroupControl.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(SystemColors.InactiveCaptionText);
			gridGroupControl.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.ShowButtons = GridShowButtons.ReserveSpace;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextMargins.Left = 2;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = GridVerticalAlignment.Middle;
			gridGroupControl.TableDescriptor.Appearance.FilterBarCell.BackColor = Color.FromArgb(255, 255, 139);
			gridGroupControl.TableOptions.CaptionRowHeight = 20;
			gridGroupControl.TableOptions.ColumnHeaderRowHeight = 30;
			gridGroupControl.Text = "gridGroupingControl1";
			gridGroupControl.ThemesEnabled = false;
			// Top-level groups start expanded.
			gridGroupControl.TopLevelGroupOptions.IsExpandedInitialValue = true;
			gridGroupControl.VersionInfo = "3.301.0.0";
		}

		/// <summary>
		/// Identical to InitializeGridLookAndFeel except that header cells and alternate record
		/// rows use LightSteelBlue.
		/// </summary>
		public static void InitializeMasterGridLookAndFeel(GridGroupingControl gridGroupControl)
		{


			gridGroupControl.Appearance.AnyHeaderCell.Font.Bold = true;
			gridGroupControl.Appearance.AnyHeaderCell.Interior = new BrushInfo(Color.LightSteelBlue);
			gridGroupControl.BackColor = SystemColors.Window;
			gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
			gridGroupControl.Location = new System.Drawing.Point(0, 0);
			gridGroupControl.Size = new System.Drawing.Size(784, 144);
			gridGroupControl.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(Color.LightSteelBlue);
			gridGroupControl.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(SystemColors.ControlLight);
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.RoyalBlue);
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.ShowButtons = GridShowButtons.ReserveSpace;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextColor = Color.White;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextMargins.Left = 2;
			gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = GridVerticalAlignment.Middle;
			gridGroupControl.TableDescriptor.Appearance.FilterBarCell.BackColor = Color.FromArgb(255, 255, 139);
			gridGroupControl.TableOptions.CaptionRowHeight = 20;
			gridGroupControl.TableOptions.ColumnHeaderRowHeight = 30;
			gridGroupControl.Text = "gridGroupingControl1";
			gridGroupControl.ThemesEnabled = false;
			gridGroupControl.TopLevelGroupOptions.IsExpandedInitialValue = true;
			gridGroupControl.VersionInfo = "3.301.0.0";
		}

		/// <summary>
		/// Opens the ExcelMapping dialog modally for the collection at the current grid position;
		/// nothing happens unless a cell is active.
		/// </summary>
		public static void ImportFromExcel(GridGroupingControl gridGroupControl)
		{

			ArrayList lst = new ArrayList();

			if (gridGroupControl.TableControl.CurrentCell.IsActive)
			{
				// A null current record at top level is taken as a position inside a nested table,
				// so GetDataSource is used to find the child collection and its parent link.
				if (gridGroupControl.TableControl.Table.CurrentRecord == null)
				{
					GetDataSource(gridGroupControl);
					lst.Add(sDataSource as CustomCollection);

					// The nested case also passes parentID and relation from GetDataSource to
					// ExcelMapping; the top-level case below passes only the list.
					ExcelMapping frmExcelMapping = new ExcelMapping(lst,parentID,relation);
					frmExcelMapping.ShowDialog();

				}
				else
				{
					//Values from SourceList
					IList lstList = gridGroupControl.Engine.Table.SourceList;
					lst.Add(lstList);

					ExcelMapping frmExcelMapping = new ExcelMapping(lst);
					frmExcelMapping.ShowDialog();
				}

			}

		}

		/// <summary>
		/// Insert a new blank record at the end of the grid
		/// </summary>
		/// <param name="gridGroupControl"></param>
		public static void InsertNewRows(GridGroupingControl gridGroupControl, int iNumofRows)
		{
			// Nothing is added unless a cell is active; a count of zero or less adds nothing.
			if (gridGroupControl.TableControl.CurrentCell.IsActive)
			{
				if (gridGroupControl.TableControl.Table.CurrentRecord == null)
				{
					// GetDataSource fills sDataSource, relation and parentID, which the loop below
					// reads.
					GetDataSource(gridGroupControl);
					for (int i = 0; i < iNumofRows; i++)
					{
						CustomCollection o = sDataSource as CustomCollection;
						// Each new item comes from the collection's ItemType through its
						// parameterless constructor.
						object newObject = Activator.CreateInstance(o.ItemType);
						// The child's relation property receives parentID as a string, linking the
						// new row to the current parent record; reflection SetValue throws if that
						// property can't take a string.
						newObject.GetType().GetProperty(relation).SetValue(newObject, parentID, null);
						o.Add(newObject);
						// The grid is refreshed after each added item so it shows the new rows.
						gridGroupControl.Refresh();
					}
				}
				else
				{
					//Values from SourceList
					for (int i = 0; i < iNumofRows; i++)
					{
						// Top-level rows are added without any key value being set.
						IList lstList = gridGroupControl.Engine.Table.SourceList;
						CustomCollection o = lstList as CustomCollection;
						object newObject = Activator.CreateInstance(o.ItemType);
						o.Add(newObject);
						gridGroupControl.Refresh();
					}
				}
			}
		}

		public static void GetDataSource(GridGroupingControl gridGroupControl)
		{


			// The current element of the top-level table; when it is a nested table the loop below
			// walks down to the innermost one.
			Element ele = gridGroupControl.TableControl.Table.CurrentElement;


			// With no current element nothing is changed, so the static fields keep the values
			// from the previous call.
			if (ele != null)
			{
				string strParentKeyFieldName = null;

				GridNestedTable nt = ele as GridNestedTable;
				GridNestedTable outerMostNestedTable = nt;
				GridTableDescriptor ptd = null;


				// Each pass makes nt the current nested table and looks one level deeper for
				// another nested table, while ptd takes the parent table descriptor of nt's table;
				// the walk stops when the next current element is not a nested table.
				while (outerMostNestedTable != null && outerMostNestedTable.ChildTable != null)
				{
					nt = outerMostNestedTable;
					outerMostNestedTable = ((GridNestedTable)nt.ChildTable.ParentTable).CurrentElement as GridNestedTable;
					ptd = nt.ParentTable.ParentTableDescriptor;
				}
				

				// The child table's descriptor name is used as the relation name in ptd.Relations,
				// and only the first relation key pair is read.
				string t = nt.ChildTable.ParentTableDescriptor.Name ;
				relation = ptd.Relations[t].RelationKeys[0].ChildKeyFieldName;
				strParentKeyFieldName = ptd.Relations[t].RelationKeys[0].ParentKeyFieldName;
				// The parent key value is turned into a string, whatever its type.
				parentID = nt.ParentRecord.GetValue(strParentKeyFieldName).ToString();

				string relatedTableName = ptd.Relations[t].ChildTableName;

				// The source list whose name equals the relation's ChildTableName becomes
				// sDataSource; if several match the last one wins, and if none match the old value
				// stays.
				foreach (SourceListSetEntry sle in gridGroupControl.Engine.SourceListSet)
				{
					if (sle.Name == relatedTableName)
						sDataSource = sle.List;
				}
			}
		}

		#endregion ADD,DELETE, COPY APPEND ROWS

		#region COPY RANGE
		/// <summary>
		/// Paste selection
		/// </summary>
		/// <param name="gridGroupingControl"></param>
		public static void PasteSelection(GridGroupingControl gridGroupingControl)
		{

			// Copies the values in the top row of one selected cell range into every other row of
			// that range, column by column, by writing to the bound objects through reflection.
			// Any exception ends the paste silently through the empty catch below.
			try
			{

				if (gridGroupingControl.TableControl.CurrentCell.IsActive)
				{
					//The current Row Index and Col index
					int iCurrentRowIndex = gridGroupingControl.TableControl.CurrentCell.RowIndex;
					int iCurrentColIndex = gridGroupingControl.TableControl.CurrentCell.ColIndex;

					bool isForeignKeyField = false;
					object d = null;

					//BaseObject where to copy value
					BaseObject objToCopy = null;

					// A null current record at top level is taken as a position inside a nested
					// table, so the child collection is found through GetDataSource.
					if (gridGroupingControl.TableControl.Table.CurrentRecord == null)
					{
						//Values from collection instance
						GetDataSource(gridGroupingControl);
						CustomCollection o = sDataSource as CustomCollection;

						// The property list is used only to look up the IsMandatory flag of each
						// copied column.
						PropertyInfo[] p = o.ItemType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

						//Copied Range
						Element el = gridGroupingControl.Table.GetInnerMostCurrentElement();
						Element el1 = gridGroupingControl.TableControl.Table.CurrentElement;

						//parent element
						Element el2 = el1.ParentElement;

						///Copy Range
						GridTable parentTable = el.ParentTable as GridTable;
						// The innermost current element's parent table holds the table model whose
						// selection is pasted.
						if (parentTable != null)
						{
							//Get the selected ranges from the model
							GridRangeInfoList range = parentTable.TableModel.SelectedRanges;

							// Only a single rectangle of cells is handled; several ranges, or
							// whole rows or columns, do nothing.
							if ((range.Count == 1) && (range.ActiveRange.IsCells == true))
							{

								GridRangeInfo rangeInfo = range.ActiveRange;

								for (int j = rangeInfo.Left; j <= rangeInfo.Right; j++)
								{
									isForeignKeyField = false;

									//Get The data to copy
									//Check for the FK
									string cpyFieldName = parentTable.TableModel.GetColumnDescriptorAt(rangeInfo.Top, j).MappingName;

									// A mapping name with an underscore is taken as a foreign key
									// display column, built as PropName + "_" + display member in
									// internalInitializeGridColumns; the part before the first
									// underscore is the key property, so the key rather than the
									// shown text is copied. For example "UnitId_Name" copies
									// UnitId. A property whose own name holds an underscore is
									// treated the same way.
									if (cpyFieldName.IndexOf("_") == -1)
										isForeignKeyField = false;
									else
										isForeignKeyField = true;

									if (isForeignKeyField)
									{
										char[] myDelims = { '_' };
										string[] parts = cpyFieldName.Split(myDelims);
										cpyFieldName = parts[0];

										objToCopy = parentTable.TableModel.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
										if (objToCopy != null)
											d = objToCopy.GetType().GetProperty(cpyFieldName).GetValue(objToCopy, null);

									}


									else
									{
										//Check if field is Mandatory
										for (int k = 0; k < p.Length; k++)
										{
											PropertyInfo p3 = p[k];
											SymDataFieldAttribute[] attribs3 = (SymDataFieldAttribute[])p3.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
											if (attribs3.Length > 0)
											{
												SymDataFieldAttribute attrib3 = attribs3[0];

												if (attrib3.PropName == cpyFieldName)
												{
													if (attrib3.IsMandatory == true)
													{
														return;
													}
												}
											}

										}
										objToCopy = parentTable.TableModel.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
										if (objToCopy != null)
											d = objToCopy.GetType().GetProperty(cpyFieldName).GetValue(objToCopy, null);

									}



									//Copy into the records from the copy range.
									ArrayList arrRowIndex = new ArrayList();

									// Targets are rows Top+1 through Bottom; a row whose display
									// element lookup throws is logged and skipped.
									for (int i = rangeInfo.Top + 1; i <= rangeInfo.Bottom; i++)
									{
										try
										{
											BaseObject rowObject = parentTable.TableModel.GetDisplayElementAt(i).GetData() as BaseObject;
											arrRowIndex.Add(rowObject);
										}
										catch (Exception e)
										{
											Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + e.Message, Logger.Level.EXCEPTION);
										}

									}

									for (int k = 0; k < arrRowIndex.Count; k++)
									{
										BaseObject targetObject = arrRowIndex[k] as BaseObject;
										// The value is written straight to the property of each
										// target object, bypassing cell editing and validation in
										// the grid.
										targetObject.GetType().GetProperty(cpyFieldName).SetValue(targetObject, d, null);
									}

								}
							}
						}

					}
					else
					{
						//Values from SourceList
						IList lstList = gridGroupingControl.Engine.Table.SourceList;

						// The same steps as the nested branch, run against the top-level table
						// control model and the engine's source list.
						CustomCollection o = lstList as CustomCollection;

						PropertyInfo[] p = o.ItemType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);


						//SingleObject Values
						//Logic for copying

						string cpyFieldName = gridGroupingControl.TableModel.GetColumnDescriptorAt(iCurrentRowIndex, iCurrentColIndex).MappingName;

						//Copy range
						GridRangeInfoList range = gridGroupingControl.TableControl.Model.SelectedRanges;

						if ((range.Count == 1) && (range.ActiveRange.IsCells == true))
						{


							GridRangeInfo rangeInfo = range.ActiveRange;

							for (int j = rangeInfo.Left; j <= rangeInfo.Right; j++)
							{
								string cellType = gridGroupingControl.TableControl.Model[rangeInfo.Top, j].CellType;
								cpyFieldName = gridGroupingControl.TableModel.GetColumnDescriptorAt(rangeInfo.Top, j).MappingName;
								//Get The data to copy
								//Check for the FK
								if (cpyFieldName.IndexOf("_") == -1)
									isForeignKeyField = false;
								else
									isForeignKeyField = true;

								if (isForeignKeyField)
								{
									char[] myDelims = { '_' };
									string[] parts = cpyFieldName.Split(myDelims);
									cpyFieldName = parts[0];

									objToCopy = gridGroupingControl.TableControl.Model.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
									if (objToCopy != null)
										d = objToCopy.GetType().GetProperty(cpyFieldName).GetValue(objToCopy, null);
								}
								else
								{

									//Check if field is Mandatory
									for (int k = 0; k < p.Length; k++)
									{
										PropertyInfo p3 = p[k];
										SymDataFieldAttribute[] attribs3 = (SymDataFieldAttribute[])p3.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
										if (attribs3.Length > 0)
										{
											SymDataFieldAttribute attrib3 = attribs3[0];

											if (attrib3.PropName == cpyFieldName)
											{
												if (attrib3.IsMandatory == true)
												{
													return;
												}
											}
										}

									}
									objToCopy = gridGroupingControl.TableControl.Model.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
									if (objToCopy != null)
										d = objToCopy.GetType().GetProperty(cpyFieldName).GetValue(objToCopy, null);
								}

								//Copy into the records from the range.
								ArrayList arrRowIndex = new ArrayList();

								for (int i = rangeInfo.Top + 1; i <= rangeInfo.Bottom; i++)
								{
									try
									{
										BaseObject rowObject = gridGroupingControl.TableControl.Model.GetDisplayElementAt(i).GetData() as BaseObject;
										arrRowIndex.Add(rowObject);
									}
									catch (Exception e)
									{
										Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + e.Message, Logger.Level.EXCEPTION);
									}

								}

								for (int k = 0; k < arrRowIndex.Count; k++)
								{
									BaseObject targetObject = arrRowIndex[k] as BaseObject;
									targetObject.GetType().GetProperty(cpyFieldName).SetValue(targetObject, d, null);
								}
							}
						}

					}

					// The grid is refreshed so it shows the values written directly to the
					// objects.
					gridGroupingControl.Refresh();
				}
			}
			catch
			{

			}
		}

		#endregion COPY RANGE

		#region CLEAR SORT AND FILTER
		/// <summary>
		/// Clears the sort order on the group control
		/// </summary>
		public static void ClearSort(GridGroupingControl gridGroupControl)
		{
			// Clears the top descriptor's sort, then recurses only through RelatedMasterDetails
			// relations, so child tables of ForeignKeyReference relations built by
			// internalInitializeGridColumns keep their sort on the display member.
			gridGroupControl.TableDescriptor.SortedColumns.Clear();

			for (int i = 0, count = gridGroupControl.TableDescriptor.Relations.Count; i < count; i++)
			{
				GridRelationDescriptor grd = gridGroupControl.TableDescriptor.Relations[i];
				if (grd.RelationKind == RelationKind.RelatedMasterDetails)
				{
					ClearChildSort(grd);
				}
			}
		}

		/// <summary>
		/// Recursive clearing of the sort 
		/// </summary>
		/// <param name="grd"></param>
		private static void ClearChildSort(GridRelationDescriptor grd)
		{
			// Recursion goes one level per nested master-detail relation and stops at descriptors
			// that have none.
			grd.ChildTableDescriptor.SortedColumns.Clear();


			for (int i = 0, count = grd.ChildTableDescriptor.Relations.Count; i < count; i++)
			{
				GridRelationDescriptor grdInner = grd.ChildTableDescriptor.Relations[i];
				if (grdInner.RelationKind == RelationKind.RelatedMasterDetails)
				{
					ClearChildSort(grdInner);
				}
			}
		}

		/// <summary>
		/// Clears the filter on the group control.
		/// </summary>
		public static void ClearFilter(GridGroupingControl gridGroupControl)
		{
			// Clears the top descriptor's record filters, then those of every child reached
			// through RelatedMasterDetails relations; foreign key reference children keep their
			// filters.
			gridGroupControl.TableDescriptor.RecordFilters.Clear();

			for (int i = 0, count = gridGroupControl.TableDescriptor.Relations.Count; i < count; i++)
			{
				GridRelationDescriptor grd = gridGroupControl.TableDescriptor.Relations[i];
				if (grd.RelationKind == RelationKind.RelatedMasterDetails)
				{
					ClearChildFilter(grd);
				}
			}
		}

		/// <summary>
		/// Recursive clearing of the filter.
		/// </summary>
		/// <param name="grd"></param>
		private static void ClearChildFilter(GridRelationDescriptor grd)
		{
			// Recursion goes one level per nested master-detail relation, as in ClearChildSort.
			grd.ChildTableDescriptor.RecordFilters.Clear();

			for (int i = 0, count = grd.ChildTableDescriptor.Relations.Count; i < count; i++)
			{
				GridRelationDescriptor grdInner = grd.ChildTableDescriptor.Relations[i];
				if (grdInner.RelationKind == RelationKind.RelatedMasterDetails)
				{
					ClearChildFilter(grdInner);
				}
			}
		}

		#endregion CLEAR SORT AND FILTER

		#region ADD AND DELETE RECORDS FROM COLLECTION
		/// <summary>
		/// Deletes the record from the collection.
		/// </summary>
		/// <param name="gridInstance">The instance of the grid from which the records are to be deleted.</param>
		public static void DeleteRecords(GridGroupingControl gridInstance)
		{
			// Nothing happens unless the top descriptor allows removal and a cell is active.
			if (gridInstance.TableControl.TableDescriptor.AllowRemove)
			{
				if (gridInstance.TableControl.CurrentCell.IsActive)
				{
					// A null current record at top level is taken as a position inside a nested
					// table, so the child collection is found through GetDataSource.
					if (gridInstance.TableControl.Table.CurrentRecord == null)
					{
						//Value from collection instance
						GetDataSource(gridInstance);
						CustomCollection o = sDataSource as CustomCollection;

						Element el = gridInstance.Table.GetInnerMostCurrentElement();
						Element el1 = gridInstance.TableControl.Table.CurrentElement;

						GridTable parentTable = el.ParentTable as GridTable;

						GridNestedTable nt = el1 as GridNestedTable;
						GridNestedTable outerMostNestedTable = nt;
						GridTableDescriptor ptd = null;

						// The same walk as in GetDataSource, here to reach the innermost nested
						// table whose child table holds the selected records.
						while (outerMostNestedTable != null && outerMostNestedTable.ChildTable != null)
						{
							nt = outerMostNestedTable;
							outerMostNestedTable = ((GridNestedTable)nt.ChildTable.ParentTable).CurrentElement as GridNestedTable;
							ptd = nt.ParentTable.ParentTableDescriptor;
						}

						GridChildTable gtd = nt.ChildTable;

						GridRangeInfoList range = parentTable.TableModel.SelectedRanges;
						// In a nested table the child's own descriptor must also allow removal.
						if (gtd.ParentTableDescriptor.AllowRemove)
						{
							// Only one selected range is handled; with none or several nothing is
							// deleted.
							if (range.Count == 1)
							{

								GridRangeInfo rangeInfo = range.ActiveRange;
								// The range height is the number of records removed.
								int iNoOfRowsSelected = rangeInfo.Height;

								int iTopRow;
								int iBottomRow;
								// Display rows are turned into record indexes by subtracting the
								// rows above the records: 2 in a nested table, or 3 with its
								// filter bar. For example a selection of rows 5 to 7 without a
								// filter bar gives records 3 to 5.
								if (gridInstance.NestedTableGroupOptions.ShowFilterBar)
								{
									iTopRow = rangeInfo.Top - 3;
									iBottomRow = rangeInfo.Bottom - 3;
								}
								else
								{
									iTopRow = rangeInfo.Top - 2;
									iBottomRow = rangeInfo.Bottom - 2;
								}
								// The user confirms through BELLATORMessagBox with string ids;
								// answering No returns with the selection unchanged.
								DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

								if (result == DialogResult.Yes)
								{
									// Removal starts at the bottom record and moves up one per
									// selected row, so removing a record never shifts the index of
									// a record still to be removed.
									for (int j = iNoOfRowsSelected; j > 0; j--)
									{
										object rowData = (((Group)gtd).Records[iBottomRow] as Element).GetData();
										
										o.Remove(rowData);
										iBottomRow--;
									}
									// The selection is cleared because its rows no longer refer to
									// the deleted records.
									range.Clear();
								}
								else
								{
									return;
								}
							}
						}
					}
					else
					{
						//Values from SourceList
						IList lstList = gridInstance.Engine.Table.SourceList;

						CustomCollection o = lstList as CustomCollection;

						GridRangeInfoList range = gridInstance.TableControl.Model.SelectedRanges;

						if (range.Count == 1)
						{
							GridRangeInfo rangeInfo = range.ActiveRange;
							int iNoOfRowsSelected = rangeInfo.Height;
							int iTopRow;
							int iBottomRow;

							// At top level the offset is 3 rows, or 4 with the filter bar; for
							// example rows 6 to 8 without a filter bar give records 3 to 5.
							if (gridInstance.TopLevelGroupOptions.ShowFilterBar)
							{
								iTopRow = rangeInfo.Top - 4;
								iBottomRow = rangeInfo.Bottom - 4;
							}
							else
							{
								iTopRow = rangeInfo.Top - 3;
								iBottomRow = rangeInfo.Bottom - 3;
							}
							DialogResult result = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							if (result == DialogResult.Yes)
							{
								for (int j = iNoOfRowsSelected; j > 0; j--)
								{
									// An exception for one row is ignored and the loop goes on.
									try
									{
										object rowData = (gridInstance.TableModel.Table.Records[iBottomRow] as Element).GetData();
										o.Remove(rowData);
										iBottomRow--;
									}
									catch
									{

									}
								}
								range.Clear();
							}
							else
							{
								return;
							}
						}
					}


				}
			}
		}
		#endregion ADD AND DELETE RECORDS FROM COLLECTION

		#region ROLLBACKS CHANGES

		/// <summary>
		/// Undoes one recorded change across all source lists of the grid: the entry that comes
		/// first once TimeComparer has ordered them.
		/// </summary>
		public static void RollBackChanges(GridGroupingControl gridGroupingControl)
		{
			TimeComparer timecomp = new TimeComparer();

			foreach (SourceListSetEntry sle in gridGroupingControl.Engine.SourceListSet)
			{
				//Get All the data sources from the grid ...

				CustomCollection o = sle.List as CustomCollection;

				// Two passes per list add the top of each item's UpdatedRecordStack: first for
				// items not marked deleted, then for items from GetChanges in the UPDATE state, so
				// an updated item can be added twice.
				foreach (BaseObject bso in o)
				{
					if (bso.ObjectState != DBOperation.DELETE)
					{
						if (bso.UpdatedRecordStack.Count > 0)
						{
							object u = bso.UpdatedRecordStack.Peek();
							baseObjects.Add( u );
							
						}
					}

				}

				//Get changed objects in the collection

				foreach (BaseObject bso in o.GetChanges())
				{
					if (bso.ObjectState == DBOperation.UPDATE)
					{
						if (bso.UpdatedRecordStack.Count > 0)
						{
							object u = bso.UpdatedRecordStack.Peek();
							baseObjects.Add( u );
						}

					}
				}

			}

			// With no recorded changes nothing happens.
			if (baseObjects.Count > 0)
			{
				baseObjects.Sort(timecomp);

				// Only the first entry after sorting is undone, so three recorded changes take
				// three calls to undo.
				UpdatedObject u = baseObjects[0] as UpdatedObject;
				BaseObject changedObject = u.BsObject;

				// An insert is undone by the collection that owns the item; any other state is
				// undone by the object itself.
				if (u.ObjectState == DBOperation.INSERT)
				{
					CustomCollection o = u.Collection;
					o.RollBackChanges(changedObject);
				}
				else
				{
					changedObject.RollBackChanges();

					#region Update GridChangedRecord RollBack Stack

					// The rolled back object is also removed from each GridChangedRecord list
					// whose DataTypeStored equals its full type name.
					if (GridChangedRecordLists.GetInstance().Count > 0)
					{
						System.Collections.IEnumerator GenEn;
						GenEn = GridChangedRecordLists.GetInstance().GetEnumerator();
						while (GenEn.MoveNext())
						{
							string sType = ((GridChangedRecord)GenEn.Current).DataTypeStored;

							if (changedObject.GetType().ToString() == sType)
							{
								if (((GridChangedRecord)GenEn.Current).ChangedRecordList != null)
								{
									// The Remove runs only when the list contains the
									// object.
									if (((GridChangedRecord)GenEn.Current).ChangedRecordList.Contains(changedObject))
										((GridChangedRecord)GenEn.Current).ChangedRecordList.Remove(changedObject);
								}
							}
						}
					}


					#endregion Update GridChangedRecord RollBack Stack
				}

				// The list is cleared so the next call starts from an empty collection.
				baseObjects.Clear();
			}

		}

		/// <summary>
		/// Collects entries the same way as the single-step overload but undoes every one in sorted
		/// order; GridChangedRecordLists is not updated here.
		/// </summary>
		public static void RollBackChanges(GridGroupingControl gridGroupingControl, bool isRollBackAll)
		{
			TimeComparer timecomp = new TimeComparer();

			foreach (SourceListSetEntry sle in gridGroupingControl.Engine.SourceListSet)
			{
				//Get All the data sources from the grid ...

				CustomCollection o = sle.List as CustomCollection;

				foreach (BaseObject bso in o)
				{
					if (bso.ObjectState != DBOperation.DELETE)
					{
						if (bso.UpdatedRecordStack.Count > 0)
						{
							baseObjects.Add(bso.UpdatedRecordStack.Peek());
						}
					}
				}

				//Get changed objects in the collection

				foreach (BaseObject bso in o.GetChanges())
				{
					if (bso.ObjectState == DBOperation.UPDATE)
					{
						if (bso.UpdatedRecordStack.Count > 0)
						{
							baseObjects.Add(bso.UpdatedRecordStack.Peek());
						}
					}
				}
			}

			if (baseObjects.Count > 0)
			{
				baseObjects.Sort(timecomp);

				//Roll back every recorded change
				foreach (UpdatedObject u in baseObjects)
				{
					BaseObject changedObject = u.BsObject;

					if (u.ObjectState == DBOperation.INSERT)
					{
						CustomCollection o = u.Collection;
						o.RollBackChanges(changedObject);
					}
					else
					{
						// Value changes take isRollBackAll; collection-level rollbacks of inserts
						// ignore it.
						changedObject.RollBackChanges(isRollBackAll);
					}
				}

				// The list is cleared after all entries are processed.
				baseObjects.Clear();
			}
		}


		#endregion ROLLBACKS CHANGES

		/// <summary>
		/// Initializes the grid columns
		/// </summary>
		private static void internalInitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor mainTd, Type type, Hashtable relativeColumnsData, bool restorePreviousColumnWidths, Hashtable foreignKeysColumnData, Hashtable columnsToDisplay, bool blnDisplayIsSelected)
		{
			// Any exception is logged and swallowed; the cell click handler at the end is attached
			// even then.
			try
			{

				// Clear up the relative data columns
				if (relativeColumnsData != null)
					relativeColumnsData.Clear();

				// Access the properties info for the type to establish each column
				PropertyInfo[] p;

				// With a display list, all public properties are read, inherited ones included,
				// and then filtered by name; otherwise only those declared on the type itself.
				if (columnsToDisplay != null)
				{
					p = type.GetProperties();
				}
				else
				{
					p = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
				}

				ArrayList columns = new ArrayList();
				Hashtable structInfo = new Hashtable();
				Hashtable structInfoChildFields = new Hashtable();

				// Create each grid columns
				foreach (PropertyInfo pr in p)
				{
					//If the columns to display contains only limited prop name then go ahead
					if (columnsToDisplay != null && columnsToDisplay.ContainsKey(pr.Name) == false)
					{
						// Only the keys of columnsToDisplay matter; a property whose name isn't a
						// key gets no column, foreign key entry or relative data entry.
						continue;
					}

					//Get all the SymDataField Attributes where ever defined
					SymDataFieldAttribute[] attribs = (SymDataFieldAttribute[])pr.GetCustomAttributes(typeof(SymDataFieldAttribute), false);

					if (attribs.Length > 0)
					{
						SymDataFieldAttribute attrib = attribs[0];
						// The short form, a column with its header given by name (BELLATORHistData),
						// is the property's own column: shown when the header is a string key, a
						// drop-down where the property has a foreign key, as the long forms of its
						// twin BELLATORUserHistData give them.
						if (attrib.PropName == "")
						{
							attrib.PropName = pr.Name;
							attrib.IsVisible = attrib.DisplayName.StartsWith("SID_");
							if (pr.IsDefined(typeof(SymForeignKeyFieldAttribute), false))
								attrib.DisplayType = DisplayTypes.COMBOBOX;
						}
						if (attrib.IsVisible)
							columns.Add(attrib);
					}

					//Get all the SymViewField Attributes where ever defined
					SymViewFieldAttribute[] attribsView = (SymViewFieldAttribute[])pr.GetCustomAttributes(typeof(SymViewFieldAttribute), false);

					//Since the ViewField Attributes are defined, we create SymDataFieldAttribute
					//on the fly and create the datacolumns based on this field as well.
					if (attribsView.Length > 0)
					{
						//Populate the SymFieldAttribute
						SymViewFieldAttribute attrib = attribsView[0];
						// A view field is turned into a SymDataFieldAttribute so it goes through
						// the same sorting and column building as a data field.
						SymDataFieldAttribute viewDataAttrib = new SymDataFieldAttribute(
							attrib.ColumnName,
							attrib.PropName,
							attrib.DisplayName,
							attrib.IsVisible,
							attrib.DisplayIndex,
							attrib.DisplayType,
							attrib.DisplayEdit,
							attrib.ColWidthPercantage,
							attrib.PropType);

						// The short form of a view field, as that of a data field above.
						if (string.IsNullOrEmpty(viewDataAttrib.PropName))
						{
							viewDataAttrib.PropName = pr.Name;
							viewDataAttrib.IsVisible = viewDataAttrib.DisplayName.StartsWith("SID_");
						}
						if (viewDataAttrib.IsVisible)
							columns.Add(viewDataAttrib);
					}

					//Get any SymForeignKeyFieldAttribute
					SymForeignKeyFieldAttribute[] attribsFK = (SymForeignKeyFieldAttribute[])pr.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);

					if (attribsFK.Length > 0)
					{
						SymForeignKeyFieldAttribute attrib = attribsFK[0];
						// structInfo lets the column loop find each foreign key's settings by
						// PropName.
						structInfo.Add(pr.Name, attrib);
					}

					if (relativeColumnsData != null)
					{
						//Get any SymRelativeDataAttribute
						SymRelativeDataAttribute[] attribsRel = (SymRelativeDataAttribute[])pr.GetCustomAttributes(typeof(SymRelativeDataAttribute), false);

						if (attribsRel.Length > 0)
						{
							SymRelativeDataAttribute attrib = attribsRel[0];

							relativeColumnsData.Add(pr.Name, attrib);
						}
					}
				}

				//Sort the columns
				columns.Sort();

				//Store previous column widths
				Hashtable previousColumnWidth = new Hashtable();

				// Widths are saved by header text; after each new column is added, any column
				// whose header text matches a saved one gets its old width back.
				if (restorePreviousColumnWidths)
				{
					foreach (GridColumnDescriptor c in mainTd.Columns)
					{
						previousColumnWidth.Add(c.HeaderText, c.Width);
					}
				}

				//Clear up the grid columns
				mainTd.Columns.Clear();

				// Create each grid columns
				for (int i = 0; i < columns.Count; i++)
				{
					//Instantiate the grid bound column
					SymDataFieldAttribute attrib = columns[i] as SymDataFieldAttribute;
					GridColumnDescriptor gColumnDescriptor = new GridColumnDescriptor();
					// The style is the column's AnyRecordFieldCell appearance, so these settings
					// apply to every record cell of the column.
					GridStyleInfo gStyleInfo = gColumnDescriptor.Appearance.GetStyle(GridTableCellType.AnyRecordFieldCell);
					gStyleInfo.BaseStyle = "Standard";
					gStyleInfo.AutoSize = true;
					gStyleInfo.AllowEnter = false;

					//Check the attributes and handle the columns according to it.
					if (attrib.DisplayEdit == DisplayEditTypes.READONLY)
					{
						gStyleInfo.ReadOnly = true;
						gStyleInfo.BackColor = Color.LightGray;
					}


					if (attrib.DisplayType == DisplayTypes.COMBOBOX)
					{
						if (structInfo.ContainsKey(attrib.PropName))
						{
							SymForeignKeyFieldAttribute fkAttrib = (SymForeignKeyFieldAttribute)structInfo[attrib.PropName];

							try
							{

								object o;

								// Choices come from foreignKeysColumnData by property name when
								// that table is given, otherwise from a BELLATORModel copy of the
								// collection type.
								if (foreignKeysColumnData == null)
								{
									o = BELLATORModel.GetObjectCopy(fkAttrib.CollectionType);
								}


								else
								{
									o = foreignKeysColumnData[attrib.PropName];
								}

								//If SHOWSIMPLE is true then simple combobox in recorrd else create child tables

								if (fkAttrib.ShowSimple)
								{
									gStyleInfo.CellType = "ComboBox";
									gStyleInfo.VerticalScrollbar = true;

									gStyleInfo.DisplayMember = fkAttrib.DisplayMemeber;
									gStyleInfo.ValueMember = fkAttrib.ValueMemeber;

									gStyleInfo.DataSource = o;
									gStyleInfo.ExclusiveChoiceList = true;

									gColumnDescriptor.MappingName = attrib.PropName;
									gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
									gColumnDescriptor.AllowFilter = true;
									mainTd.Columns.Add(gColumnDescriptor);
								}
								else
								{
									// loading sourcelist with child data
									IList lstSourceList = o as IList;
									
									// The list is registered under the property name, which is
									// also the relation's ChildTableName, so the engine can find
									// the child data.
									gridInstance.Engine.SourceListSet.Add(attrib.PropName, lstSourceList);

									// Defining the relations with child details

									GridRelationDescriptor gRelDesc = new GridRelationDescriptor(attrib.PropName);

									mainTd.Relations.Add(gRelDesc);

									gRelDesc.Name = attrib.PropName;
									gRelDesc.RelationKind = RelationKind.ForeignKeyReference;
									gRelDesc.ChildTableName = attrib.PropName;
									// The relation key pairs the master property with the child's
									// value member field.
									gRelDesc.RelationKeys.Add(attrib.PropName, fkAttrib.ValueMemeber);

									gRelDesc.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = System.Drawing.Color.Beige;
									gRelDesc.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
									

									//clear any default column in the Child table
									gRelDesc.ChildTableDescriptor.VisibleColumns.Clear();


									//If DisplayMembers [] in FK is not null user has specified columns for child record
									if (fkAttrib.DisplayMembers != null)
									{

										// With SortByID the source collection is sorted by the
										// first property marked SymKeyField; if none has it, an
										// empty column name is passed on.
										if (fkAttrib.SortByID)
										{
											CustomCollection cc = lstSourceList as CustomCollection;
											Type t2 = cc.ItemType;

											string sortColumn = "";
											PropertyInfo[] p1 = t2.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

											foreach (PropertyInfo pInfo in p1)
											{
												SymKeyFieldAttribute[] attr = (SymKeyFieldAttribute[])pInfo.GetCustomAttributes(typeof(SymKeyFieldAttribute), true);

												if (attr.Length > 0)
												{
													sortColumn = pInfo.Name;
													break;
												}
											}
											cc.SortColumn = sortColumn;
											cc.Sort();

										}
										// Hide key fields and make display members visible for each child reocrd grids
										for (int k = 0; k < fkAttrib.DisplayMembers.Length; k++)
										{

											// Each display member becomes a visible child column,
											// all sharing the master's header text; the child is
											// read-only and, unless SortByID, sorted by every
											// display member in order.
											gRelDesc.ChildTableDescriptor.VisibleColumns.Add(fkAttrib.DisplayMembers[k]);
											gRelDesc.ChildTableDescriptor.Columns[fkAttrib.DisplayMembers[k]].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
											gRelDesc.ChildTableDescriptor.AllowEdit = false;
											gRelDesc.ChildTableDescriptor.AllowNew = false;
											gRelDesc.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;

											if (!(fkAttrib.SortByID))
												gRelDesc.ChildTableDescriptor.SortedColumns.Add(fkAttrib.DisplayMembers[k]);
										}


										//Create GridColumn using the display members. This would be the display values for the column in Master
										GridColumnDescriptor col = new GridColumnDescriptor();
										// The master column maps to PropName + "_" + first display
										// member, for example "UnitId_Name" for UnitId with
										// members Name and Code; PasteSelection relies on this
										// underscore form.
										col.MappingName = attrib.PropName + "_" + fkAttrib.DisplayMembers[0];
										col.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
										col.AllowFilter = true;
										(col.Appearance.AnyRecordFieldCell).DropDownStyle = GridDropDownStyle.Exclusive;

										mainTd.Columns.Add(col);
									}
									else
									{
										// Specified only the display member for master display. Hence we do not hide it
										GridVisibleColumnDescriptor c = new GridVisibleColumnDescriptor();

										gRelDesc.ChildTableDescriptor.VisibleColumns.Add(fkAttrib.DisplayMemeber);
										gRelDesc.ChildTableDescriptor.Columns[fkAttrib.DisplayMemeber].HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
										gRelDesc.ChildTableDescriptor.AllowEdit = false;
										gRelDesc.ChildTableDescriptor.AllowNew = false;
										gRelDesc.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
										// Existing sort columns are reset so the child table is
										// sorted by the display member alone.
										gRelDesc.ChildTableDescriptor.ResetSortedColumns();
										gRelDesc.ChildTableDescriptor.SortedColumns.Add(fkAttrib.DisplayMemeber);

										//Create GridColumn using the display member.
										gColumnDescriptor.MappingName = attrib.PropName + "_" + fkAttrib.DisplayMemeber;
										// The single display member case builds the same kind of
										// master column, reusing the descriptor created for this
										// attribute.
										gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
										gColumnDescriptor.AllowFilter = true;
										(gColumnDescriptor.Appearance.AnyRecordFieldCell).DropDownStyle = GridDropDownStyle.Exclusive;
										(gColumnDescriptor.Appearance.AnyRecordFieldCell).ExclusiveChoiceList = true;
										mainTd.Columns.Add(gColumnDescriptor);


									}


								}

							}
							catch (Exception e)
							{
								Logger.LogMessage(typeof(SyncGridUtilities), "internalInitializeGridColumns :" + e.Message, Logger.Level.EXCEPTION);
							}
						}


					}
					else if (attrib.DisplayType == DisplayTypes.TEXTBOX)
					{
						// Displayed as a textbox
						gStyleInfo.CellType = "TextBox";
						gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
					}
					else if (attrib.DisplayType == DisplayTypes.NONE)
					{
						//Set the value type which in turn becomes the cell type.
						gStyleInfo.CellValueType = attrib.PropType;

						gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
					}

					else if (attrib.DisplayType == DisplayTypes.CHECKBOX)
					{
						//Show as a check box and display it in a centered position
						gStyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
						gStyleInfo.VerticalAlignment = GridVerticalAlignment.Middle;

						// A DisplayName of a single space means the property name is used as the
						// header key instead.
						if (attrib.DisplayName != " ")
						{
							gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
						}
						else
						{
							gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.PropName);
						}

						// Only when blnDisplayIsSelected is set does the column get real CheckBox
						// cells with Boolean values; otherwise only its alignment changes.
						if (blnDisplayIsSelected)
						{
							gStyleInfo.CellType = "CheckBox";
							gStyleInfo.CellValueType = typeof(System.Boolean);
						}

					}
					else if (attrib.DisplayType == DisplayTypes.CALENDAR)
					{
						//Display as date time picker
						gStyleInfo.CellType = "MonthCalendar";
						// Calendar cells hold DateTime values shown as month-day-year with a
						// 24-hour time.
						gStyleInfo.CellValueType = DateTime.Now.GetType();
						gStyleInfo.Format = "MM-dd-yyyy HH:mm:ss";
						gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
					}

					//If the property is a foreign key field we need not add it to the descriptor since the child tables handle it.
					if (structInfo.ContainsKey(attrib.PropName))
					{
						// A foreign key column was added in the combo box branch above, if at all,
						// so here it is only marked filterable; a foreign key property with any
						// other display type gets no column.
						gColumnDescriptor.AllowFilter = true;
					}
					else
					{
						// Every other property maps its column straight to the property name.
						gColumnDescriptor.MappingName = attrib.PropName;
						// This matches by text on the style's string form. Any style whose
						// description mentions BELLATORFormula has its filter turned off.
						if (gStyleInfo.ToString().IndexOf("BELLATORFormula") != -1)
						{
							// Filtering is turned off and the filter bar cell can't be entered.
							gColumnDescriptor.AllowFilter = false;
							//Disable filter cell text
							(gColumnDescriptor.Appearance.FilterBarCell).AllowEnter = false;
						}
						else
						{
							gColumnDescriptor.AllowFilter = true;
							//Enable filter cell text
							(gColumnDescriptor.Appearance.FilterBarCell).AllowEnter = true;

							// The header is set again here, so it matches the rule used for check
							// box columns, whatever branch ran above.
							if (attrib.DisplayName != " ")
							{
								gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.DisplayName);
							}
							else
							{
								gColumnDescriptor.HeaderText = HeaderDispatcher.BELLATORHeaderText.GetHeaderString(attrib.PropName);
							}
						}
						mainTd.Columns.Add(gColumnDescriptor);
					}

					//Retain the previous column widths
					foreach (GridColumnDescriptor c in mainTd.Columns)
					{
						if (previousColumnWidth.ContainsKey(c.HeaderText))
						{
							c.Width = (int)previousColumnWidth[c.HeaderText];
						}
					}

				}

				// Without restoring, widths are evened by InitializeGridColumnsWidth, which works
				// on the grid's top table descriptor even when mainTd is a child descriptor.
				if (!restorePreviousColumnWidths)
					InitializeGridColumnsWidth(gridInstance);
			}

			catch (Exception e)
			{
				Logger.LogMessage(typeof(SyncGridUtilities), "internalInitializeGridColumns :" + e.Message, Logger.Level.EXCEPTION);
			}


			// Attached on every call, whether or not the column setup succeeded; the handler
			// cancels clicks on BELLATORFormula cells.
			gridInstance.TableControlCellClick += new GridTableControlCellClickEventHandler(gridInstance_TableControlCellClick);
		}

		/// <summary>
		/// Initializes the gird column widths
		/// </summary>
		public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance)
		{

			// Splits 100 percent over the column count plus one, rounding down, and uses whole
			// pixels per percent; for example width 850 and 4 columns give 100/5 = 20 percent,
			// 850/100 = 8 pixels each, so a target of 160.
			int columnCount = gridInstance.TableDescriptor.Columns.Count + 1;

			int remainder;
			int percentWidth = Math.DivRem(100, columnCount, out remainder);             // the regular width of each column is initialized

			int pixelWidth = Math.DivRem(gridInstance.Size.Width, 100, out remainder);   // the width of the grid in pixels

			int colWidth = pixelWidth * percentWidth;                                    // the width that each column in the grid is likely to hold...

			int i = 0;

			foreach (GridColumnDescriptor col in gridInstance.TableDescriptor.Columns)
			{
				// The current width is read from the table control at index i, counted alongside
				// the descriptors in order; only narrower columns are widened, and wider ones keep
				// their width.
				if (gridInstance.TableControl.GetColWidth(i) < colWidth)
					col.Width = colWidth;
				i = i + 1;
			}
		}

		/// <summary>
		/// Initializes the gird column widths
		/// </summary>
		public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance, Hashtable RelativeWidths)
		{

			// RelativeWidths maps a column name to a whole percent held as a boxed int; for
			// example width 850 and 30 give 8 * 30 = 240 pixels. Columns not in the table keep
			// their width.
			int columnCount = gridInstance.TableDescriptor.Columns.Count;

			int percentWidth;

			int remainder;
			int pixelWidth = Math.DivRem(gridInstance.Size.Width, 100, out remainder);   // the width of the grid in pixels

			int colWidth;

			foreach (GridColumnDescriptor col in gridInstance.TableDescriptor.Columns)
			{
				string mappingName = col.GetName();

				if (RelativeWidths.Contains(mappingName))
				{
					percentWidth = (int)RelativeWidths[(object)mappingName];

					colWidth = pixelWidth * percentWidth;                                    // the width that each column in the grid is likely to hold...

					col.Width = colWidth;
				}
			}
		}

		/// <summary>
		/// Initializes the gird column widths
		/// </summary>
		public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance, int minWidth)
		{

			// Every column gets the even width times minWidth, with no comparison to its current
			// width; for example width 850, 4 columns and minWidth 2 give 160 * 2 = 320.
			int columnCount = gridInstance.TableDescriptor.Columns.Count + 1;

			int remainder;
			int percentWidth = Math.DivRem(100, columnCount, out remainder);             // the regular width of each column is initialized

			int pixelWidth = Math.DivRem(gridInstance.Size.Width, 100, out remainder);   // the width of the grid in pixels

			int colWidth = pixelWidth * percentWidth;                                    // the width that each column in the grid is likely to hold...

			foreach (GridColumnDescriptor col in gridInstance.TableDescriptor.Columns)
			{
				col.Width = colWidth * minWidth;
			}
		}
		#endregion ESTABLISHING COLUMNS FROM DATA SOURCE OR XML

		#region APPLYING STYLES TO GRIDS
		/// <summary>
		/// Apply the styles on the grid for the group control tables.
		/// </summary>
		/// <param name="gridGroupControl">The group control instance</param>
		/// <param name="gridTableDescriptor">All the tables that needs the table style.</param>
		public static void ApplyViewStyleOnGrid(GridGroupingControl gridGroupControl, GridTableDescriptor gridTableDescriptor)
		{

			// Each call attaches another style handler, even to a grid that already has one.
			_gridGroupingControl = gridGroupControl;
			_gridTableDescriptor = gridTableDescriptor;
			gridGroupControl.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridGroupControl_QueryCellStyleInfo);
		}

		/// <summary>
		/// Override the QueryCellStyleInfo event to style the cells as required.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void gridGroupControl_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
		{

			// Cells with RowIndex -1 are skipped; only record rows whose data item is a BaseObject
			// with ReadOnlyAccess set are styled.
			if (((GridStyleInfoIdentity)e.TableCellIdentity).RowIndex != -1)
			{
				if (e.TableCellIdentity.DisplayElement is GridRecordRow)
				{
					BaseObject bObject = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as BaseObject;

					if (bObject != null)
					{
						if (bObject.ReadOnlyAccess == true)
						{
							if (((GridStyleInfoIdentity)e.TableCellIdentity).ColIndex > 0)
							{
								// Filter bar, description, header and row header cells are left
								// alone, so only field cells after column 0 are grayed and locked.
								if (e.Style.CellType != "FilterBarCell" && e.TableCellIdentity.TableCellType != GridTableCellType.DescriptionCell && e.TableCellIdentity.TableCellType != GridTableCellType.HeaderCell && e.TableCellIdentity.TableCellType != GridTableCellType.RowHeaderCell )
							
								{
									// The style is applied each time the grid queries it, so a
									// change to ReadOnlyAccess shows the next time the cell is
									// drawn.
									e.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, SystemColors.WindowText, Color.LightGray);
									e.Style.ReadOnly = true;
								}
							}
						}

					}
					


				}

			}

		}

		#endregion APPLYING STYLES TO GRIDS

		#region COPY RANGE
		private static void gridInstance_TableControlCellClick(object sender, GridTableControlCellClickEventArgs e)
		{

			// The clicked cell is looked up by the row and column of the inner event arguments.
			GridTableCellStyleInfo c = e.TableControl.Model[((GridCellCancelEventArgs)e.Inner).RowIndex, ((GridCellCancelEventArgs)e.Inner).ColIndex];

			// A click on a cell whose value type is BELLATORFormula is cancelled, so the cell
			// can't be entered by clicking; the column setup also turns off the filter for such
			// columns.
			if (c.CellValueType == typeof(BELLATORFormula))
			{
				((System.ComponentModel.CancelEventArgs)e.Inner).Cancel = true;
			}

		}


		#endregion COPY RANGE
	}




}
