/*
 * Static helpers configure Syncfusion grids from attributes on business-object properties and edit
 * the collections bound to them. For a GridDataBoundGrid they build bound columns and a filter
 * header row, and turn that row into an "AND" filter string. For a GridGroupingControl,
 * internalInitializeGridColumns builds column descriptors and foreign-key lookup relations;
 * several public overloads only forward to it. Other helpers add, fill down and delete records,
 * clear sorts and filters through master-details relations, size columns, and style read-only
 * rows. GetDataSource walks the current nested table and stores the child key field name and the
 * parent key value in the static fields relation and parentID, which InsertNewRows then reads
 * along with sDataSource.
 */
using System;
using System.Collections;
using Valnoria.BusinessObjects;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;
using Valnoria.LightRidge.BusinessObjects;
using System.Reflection;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.HeaderDispatcher;
using Syncfusion.Drawing;

// ReSharper disable once CheckNamespace
namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
    /// <summary>
    /// Summary description for SyncGridUtilities.
    /// </summary>
    public class SyncGridUtilities
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SyncGridUtilities()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a filter string
        /// Checks all filterable cells if they have values in them
        /// Dynamically builds the filter string if more than a cell has values in it
        /// </summary>        

        public static string PrepareFilterString(GridDataBoundGrid gridInstance)
        {
            // Returns an empty string unless the grid has exactly one header row, which is the
            // state SetFilterHeader sets up. Otherwise it builds a list of "MappingName = value"
            // clauses from row 1: first the active filter cell, then every other column with a
            // non-empty value, joined by " AND ". Values are written as their ToString text, with
            // no quoting or escaping.
            try
            {
                String returnString = "";
                if (gridInstance.Model.Rows.HeaderCount == 1)
                {
                    //Row Level Filtering
                    int colIndex = -1;
                    // The active cell is read through its renderer, so a value still being edited
                    // is included before the grid commits it to the cell. Only an active cell on
                    // row 1 sets colIndex; otherwise it stays -1 and the column loop reads every
                    // column from the stored cell values.
                    GridCurrentCell currentCell = gridInstance.CurrentCell;
                    if (currentCell.RowIndex == 1)//filter header is on 1st row always
                    {
                        colIndex = currentCell.ColIndex;//active column
                        if (currentCell.Renderer.StyleInfo.CellType == "ComboBox")
                        {
                            if (currentCell.Renderer.GetCellValue() != null && currentCell.Renderer.GetCellValue().ToString() != "")
                            {
                                // Grid columns start at 1, but GridBoundColumns is zero-based, so
                                // column 3 maps to GridBoundColumns[2]. For example, a combo in
                                // column 3 bound to "Status" with value 2 gives "Status = 2".
                                returnString += gridInstance.GridBoundColumns[colIndex - 1].MappingName + " = " +
                                    currentCell.Renderer.GetCellValue().ToString();
                            }
                        }
                        else
                        {
                            // Non-combo cells are tested by their display text. The clause still
                            // takes the renderer's cell value, just as the combo branch does.
                            if (currentCell.Renderer.GetDisplayText() != null && currentCell.Renderer.GetDisplayText() != "")
                            {
                                returnString += gridInstance.GridBoundColumns[colIndex - 1].MappingName + " = " +
                                    currentCell.Renderer.GetCellValue().ToString();
                            }
                        }
                    }


                    //Column Level Filtering

                    for (int j = 1; j <= gridInstance.GridBoundColumns.Count; ++j)
                    {
                        // The active column was already written from its renderer, so it is
                        // skipped here to avoid adding its clause a second time.
                        if (j == colIndex) continue;
                        if (gridInstance[1, j].CellType == "ComboBox")
                        {
                            if (gridInstance[1, j].CellValue != null && gridInstance[1, j].CellValue.ToString() != "")
                            {
                                // The first clause gets no prefix and each later one is prefixed
                                // with " AND ". With "A" typed into an active Name cell and a Type
                                // combo holding 3, the result is "Name = A AND Type = 3". The
                                // active column's clause always comes first.
                                if (returnString == "")
                                    returnString += gridInstance.GridBoundColumns[j - 1].MappingName + " = " +
                                        gridInstance[1, j].CellValue.ToString();
                                else
                                    returnString += " AND " +
                                        gridInstance.GridBoundColumns[j - 1].MappingName + " = " +
                                        gridInstance[1, j].CellValue.ToString();
                            }
                        }
                        else
                        {
                            // An empty non-combo filter cell is skipped.
                            if (gridInstance[1, j].CellValue != null && gridInstance[1, j].CellValue.ToString() != "")
                            {
                                if (returnString == "")
                                    returnString += gridInstance.GridBoundColumns[j - 1].MappingName + " = " +
                                        gridInstance[1, j].CellValue.ToString();
                                else
                                    returnString += " AND " +
                                        gridInstance.GridBoundColumns[j - 1].MappingName + " = " +
                                        gridInstance[1, j].CellValue.ToString();
                            }
                        }
                    }
                    // Both returns give the same string. When HeaderCount is not 1, the method
                    // skips all the work above and returns the empty string.
                    return returnString;
                }
                return returnString;
            }
            catch (Exception ex)
            {
                // ReSharper disable once PossibleNullReferenceException
                Logger.LogMessage(typeof(SyncGridUtilities), "PrepareFilterString :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                // On failure the caller gets the same empty string that means "no filter", so an
                // error cannot be told apart from an empty filter row.
                return "";
            }
        }

        /// <summary>
        /// Sets the Filter Header for the grid
        /// Applied on the grid passed in as parameter 
        /// Makes the first row as filterable
        /// </summary>
        public static void SetFilterHeader(GridDataBoundGrid gridInstance)
        {
            // Row 1 is turned into the only header row and frozen, so it stays in view while
            // scrolling, and PrepareFilterString's HeaderCount == 1 test passes. A single
            // GridStyleInfo object is filled per column and pushed into cell (1, i).
            try
            {
                GridStyleInfo filterInfo = new GridStyleInfo();
                filterInfo.BaseStyle = "Column Header";
                filterInfo.CellType = "TextBox";
                filterInfo.BackColor = System.Drawing.Color.Khaki;
                filterInfo.ImageIndex = 0;
                gridInstance.Model.Rows.HeaderCount = 1;
                gridInstance.Model.Rows.FrozenCount = 1;

                // The loop runs over the model's ColCount but indexes GridBoundColumns at i - 1,
                // so each model column needs a bound column. If one is missing, the index
                // exception is logged and the cells styled before it keep their new style.
                for (var i = 1; i < gridInstance.Model.ColCount + 1; i++)
                {
                    GridStyleInfo style = gridInstance.GridBoundColumns[i - 1].StyleInfo;
                    // The filter cell takes its data source and its display and value members from
                    // the column's own style. A combo column's filter cell therefore offers the
                    // same choice list as the data cells below it.
                    filterInfo.DataSource = style.DataSource;
                    // filterInfo is reused across columns, so ReadOnly and the background are
                    // reset for each column before a checkbox column sets them.
                    filterInfo.ReadOnly = false;
                    filterInfo.BackColor = System.Drawing.Color.Khaki;
                    // A checkbox column gets a gray, read-only TextBox as its filter cell, so no
                    // filter value can be typed into it.
                    if (style.CellType == "CheckBox")
                    {
                        filterInfo.ReadOnly = true;
                        filterInfo.CellType = "TextBox";
                        filterInfo.BackColor = System.Drawing.Color.Gray;
                    }
                    else
                        filterInfo.CellType = style.CellType;

                    filterInfo.DisplayMember = style.DisplayMember;
                    filterInfo.ValueMember = style.ValueMember;
                    // ChangeCells applies the current state of the shared filterInfo to this one
                    // cell. Later changes to filterInfo for other columns do not alter cells
                    // already styled.
                    gridInstance.Model.ChangeCells(GridRangeInfo.Cell(1, i), filterInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SyncGridUtilities), "SetFilterHeader :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
        }

        /// <summary>
        /// Intializes the columns for the grid passed as parameter
        /// Namespace relegates to the object on which grid is binded 
        /// </summary>
        public static void InitializeGridColumns(GridDataBoundGrid gridInstance, Type type, Hashtable relativeColumnsData)
        {
            // Rebuilds the bound columns of a GridDataBoundGrid from the public, declared-only
            // instance properties of the given type. Each property with a visible
            // SymDataFieldAttribute becomes a column, styled by its DisplayType and DisplayEdit.
            // SymForeignKeyFieldAttribute supplies combo lookup lists, and
            // SymRelativeDataAttribute entries are reported back through relativeColumnsData. Any
            // exception is logged as FATAL and the columns are left as far as they got.
            try
            {
                // relativeColumnsData belongs to the caller. It is emptied and refilled with
                // property name to SymRelativeDataAttribute pairs. Passing null skips that
                // collection entirely.
                if (relativeColumnsData != null)
                    relativeColumnsData.Clear();

                // DeclaredOnly leaves out properties inherited from base classes, so only members
                // declared on the type itself can become columns.
                PropertyInfo[] properties = type.GetProperties(BindingFlags.Public |
                                                                BindingFlags.DeclaredOnly |
                                                                BindingFlags.Instance);

                ArrayList columns = new ArrayList();

                Hashtable foreignKeysToBeAdded = new Hashtable();

                foreach (PropertyInfo property in properties)
                {
                    // Attributes are read without inheritance, and only the first attribute of
                    // each kind counts.
                    SymDataFieldAttribute[] attributes =
                        (SymDataFieldAttribute[])property.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
                    if (attributes.Length > 0)
                    {
                        SymDataFieldAttribute attribute = attributes[0];
                        if (attribute.IsVisible)
                            columns.Add(attribute);
                    }
                    SymForeignKeyFieldAttribute[] foreignKeyAttributes =
                        (SymForeignKeyFieldAttribute[])property.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                    if (foreignKeyAttributes.Length > 0)
                    {
                        SymForeignKeyFieldAttribute foreignKeyAtt = foreignKeyAttributes[0];
                        // The lookup is keyed by property name, while the column loop searches it
                        // by the data-field attribute's PropName. A column therefore gets its
                        // lookup list only when the two names are equal.
                        foreignKeysToBeAdded.Add(property.Name, foreignKeyAtt);
                    }
                    if (relativeColumnsData != null)
                    {
                        SymRelativeDataAttribute[] symRelativeAttributes =
                            (SymRelativeDataAttribute[])property.GetCustomAttributes(typeof(SymRelativeDataAttribute), false);
                        if (symRelativeAttributes.Length > 0)
                        {
                            SymRelativeDataAttribute symRelativeAttribute = symRelativeAttributes[0];
                            relativeColumnsData.Add(property.Name, symRelativeAttribute);
                        }
                    }

                }

                // ArrayList.Sort uses the attributes' own IComparable comparison, and the
                // resulting order becomes the left-to-right column order. If the attribute type
                // cannot be compared, Sort throws before the existing columns are cleared, and the
                // outer catch logs it.
                columns.Sort();

                // Existing bound columns are dropped, so the grid shows only the columns rebuilt
                // below.
                gridInstance.GridBoundColumns.Clear();
                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    SymDataFieldAttribute columnAttribute = columns[colIndex] as SymDataFieldAttribute;
                    GridBoundColumn gridBoundColumn = new GridBoundColumn();
                    GridStyleInfo columnStyle = new GridStyleInfo();
                    columnStyle.BaseStyle = "Standard";
                    columnStyle.AutoSize = true;
                    // The DisplayOnly check runs before the DisplayType branches, so read-only and
                    // gray apply together with whatever cell type is chosen next.
                    if (columnAttribute.DisplayEdit == DisplayEditTypes.DisplayOnly) // type 0
                    {
                        // Display data only not editable cell
                        columnStyle.ReadOnly = true;
                        columnStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    // A foreign-key column is always a combo box. It only gets a data source when
                    // a matching SymForeignKeyFieldAttribute was collected; without one it stays a
                    // combo with no list.
                    if (columnAttribute.DisplayType == DisplayTypes.ForeignKey)// Type 1
                    {
                        // Foreign Key column
                        columnStyle.CellType = "ComboBox";
                        columnStyle.VerticalScrollbar = true;
                        // Lookup data is a copy from BELLATORModel, so edits in this column's list do
                        // not touch the shared model collection.
                        if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                        {
                            SymForeignKeyFieldAttribute foreignKey = (SymForeignKeyFieldAttribute)foreignKeysToBeAdded[columnAttribute.PropName];
                            try
                            {
                                // If fetching the lookup collection fails, that is logged for this
                                // column only. The column is still added, but with no choice list.
                                object obj = BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
                                columnStyle.DisplayMember = foreignKey.DisplayMemeber;
                                columnStyle.ValueMember = foreignKey.ValueMemeber;
                                columnStyle.DataSource = obj;
                                // ExclusiveChoiceList limits entries to the items in the lookup
                                // list.
                                columnStyle.ExclusiveChoiceList = true;

                            }
                            catch (Exception ex)
                            {
                                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                            }
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.PlainText)
                    { // Type 0 
                        //Plain text column
                        if (columnAttribute.PropType != null) columnStyle.CellValueType = columnAttribute.PropType;
                        else
                        {
                            // With a PropType set, only the cell value type is set and the cell
                            // type stays at the base style. TextBox is forced only when PropType
                            // is null.
                            columnStyle.CellType = "TextBox";
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.CheckBox)
                    {
                        // Type 2
                        //Check box column
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        // Checkbox columns are only centered and typed as bool. The cell type
                        // itself is not set in this branch.
                        columnStyle.CellValueType = typeof(bool);
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.DateTime)
                    {
                        //Type 3 
                        //Date time column
                        columnStyle.CellType = "MonthCalendar";
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        // A custom .NET date format. The single "m" writes minutes without a
                        // leading zero, while "HH", "dd" and "MM" are padded to two digits.
                        columnStyle.Format = "HH:m , dd MM yyyy";
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.GridListType)
                    {
                        // GridListControl
                        columnStyle.CellType = "GridListControl";
                        // A GridListType column loads its lookup list the same way as a
                        // foreign-key column, but does not set ExclusiveChoiceList or a vertical
                        // scrollbar.
                        if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                        {
                            SymForeignKeyFieldAttribute foreignKey = (SymForeignKeyFieldAttribute)foreignKeysToBeAdded[columnAttribute.PropName];
                            try
                            {
                                object obj = BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
                                columnStyle.DisplayMember = foreignKey.DisplayMemeber;
                                columnStyle.ValueMember = foreignKey.ValueMemeber;
                                columnStyle.DataSource = obj;
                            }
                            catch (Exception ex)
                            {
                                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                            }
                        }
                    }
                    // The header text is looked up from the attribute's DisplayName, not taken
                    // from the property name.
                    gridBoundColumn.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);

                    gridBoundColumn.MappingName = columnAttribute.PropName;
                    gridBoundColumn.StyleInfo = columnStyle;
                    gridInstance.GridBoundColumns.Add(gridBoundColumn);
                    // Column 0 is the row header, so grid column colIndex + 1 is the one being
                    // sized. Division binds first, so the scroll bar width is split across count -
                    // 1 columns and that share is taken off each. For example, a width of 800, a
                    // value of 0.25, a scroll bar width of 17 and 5 columns give 200 - 17 / 4 =
                    // 200 - 4 = 196. With exactly one column the divisor is zero, so the integer
                    // division throws after that column is added, and the outer catch logs it.
                    gridInstance.Model.ColWidths[colIndex + 1] = (int)(gridInstance.Width * columnAttribute.ColWidthPercantage) -
                                                                 System.Windows.Forms.SystemInformation.VerticalScrollBarWidth / (columns.Count - 1);
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
        }
        /// <summary>
        /// Same column build as the overload above, with three differences. When useIsSelected is
        /// true, all public properties are read, including inherited and static ones. Every column
        /// starts read-only, and only a checkbox column in sorted position 0 becomes editable.
        /// </summary>
        public static void InitializeGridColumns(GridDataBoundGrid gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected)
        {
            try
            {
                if (relativeColumnsData != null)
                    relativeColumnsData.Clear();

                PropertyInfo[] properties;

                // When useIsSelected is false, the properties read are the same declared-only set
                // as the first overload.
                if (useIsSelected == false)
                {
                    properties = type.GetProperties(BindingFlags.Public |
                                                                   BindingFlags.DeclaredOnly |
                                                                   BindingFlags.Instance);
                }
                else
                {
                    // GetProperties() with no flags returns all public instance and static
                    // properties, including inherited ones, so fields declared on base types can
                    // become columns.
                    properties = type.GetProperties();
                }


                ArrayList columns = new ArrayList();

                Hashtable foreignKeysToBeAdded = new Hashtable();

                foreach (PropertyInfo property in properties)
                {
                    SymDataFieldAttribute[] attributes =
                        (SymDataFieldAttribute[])property.GetCustomAttributes(typeof(SymDataFieldAttribute), true);
                    if (attributes.Length > 0)
                    {
                        SymDataFieldAttribute attribute = attributes[0];
                        if (attribute.IsVisible)
                            columns.Add(attribute);
                    }
                    SymForeignKeyFieldAttribute[] foreignKeyAttributes =
                        (SymForeignKeyFieldAttribute[])property.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                    if (foreignKeyAttributes.Length > 0)
                    {
                        SymForeignKeyFieldAttribute foreignKeyAtt = foreignKeyAttributes[0];
                        foreignKeysToBeAdded.Add(property.Name, foreignKeyAtt);
                    }
                    if (relativeColumnsData != null)
                    {
                        SymRelativeDataAttribute[] symRelativeAttributes =
                            (SymRelativeDataAttribute[])property.GetCustomAttributes(typeof(SymRelativeDataAttribute), false);
                        if (symRelativeAttributes.Length > 0)
                        {
                            SymRelativeDataAttribute symRelativeAttribute = symRelativeAttributes[0];
                            relativeColumnsData.Add(property.Name, symRelativeAttribute);
                        }
                    }

                }

                columns.Sort();

                gridInstance.GridBoundColumns.Clear();
                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    SymDataFieldAttribute columnAttribute = columns[colIndex] as SymDataFieldAttribute;
                    GridBoundColumn gridBoundColumn = new GridBoundColumn();
                    GridStyleInfo columnStyle = new GridStyleInfo();
                    columnStyle.BaseStyle = "Standard";
                    columnStyle.AutoSize = true;
                    // Every column is read-only by default. The DisplayOnly branch below only adds
                    // the gray background.
                    columnStyle.ReadOnly = true;
                    if (columnAttribute.DisplayEdit == DisplayEditTypes.DisplayOnly) // type 0
                    {
                        // Display data only not editable cell
                        columnStyle.ReadOnly = true;
                        columnStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    if (columnAttribute.DisplayType == DisplayTypes.ForeignKey)// Type 1
                    {
                        // Foreign Key column
                        columnStyle.CellType = "ComboBox";
                        if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                        {
                            SymForeignKeyFieldAttribute foreignKey = (SymForeignKeyFieldAttribute)foreignKeysToBeAdded[columnAttribute.PropName];
                            try
                            {

                                object obj = BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
                                columnStyle.DisplayMember = foreignKey.DisplayMemeber;
                                columnStyle.ValueMember = foreignKey.ValueMemeber;
                                columnStyle.DataSource = obj;
                                columnStyle.ExclusiveChoiceList = true;

                            }
                            catch (Exception ex)
                            {
                                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                            }
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.PlainText)
                    { // Type 0 
                        //Plain text column
                        if (columnAttribute.PropType != null) columnStyle.CellValueType = columnAttribute.PropType;
                        else
                        {
                            columnStyle.CellType = "TextBox";
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.CheckBox)
                    {
                        // Type 2
                        //Check box column
                        if (colIndex == 0) columnStyle.ReadOnly = false;
                        // The preceding line makes a checkbox column editable only when it sorts
                        // first (colIndex 0). Any other checkbox column stays read-only.
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        columnStyle.CellValueType = typeof(bool);
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.DateTime)
                    {
                        //Type 3 
                        //Date time column
                        columnStyle.CellType = "MonthCalendar";
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        columnStyle.Format = "HH:m , dd MM yyyy";
                    }
                    // A GridListType attribute matches none of the branches in this overload, so
                    // its column gets only the base style.
                    gridBoundColumn.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);

                    gridBoundColumn.MappingName = columnAttribute.PropName;
                    gridBoundColumn.StyleInfo = columnStyle;
                    gridInstance.GridBoundColumns.Add(gridBoundColumn);
                    // Same width rule as the first overload, including the zero divisor when only
                    // one column is visible.
                    gridInstance.Model.ColWidths[colIndex + 1] = (int)(gridInstance.Width * columnAttribute.ColWidthPercantage) -
                                                                 System.Windows.Forms.SystemInformation.VerticalScrollBarWidth / (columns.Count - 1);
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
        }
        /// <summary>
        /// Builds columns like the overload above, but only for properties whose names are keys in
        /// selectedFields; the values stored under those keys are ignored. If selectedFields is
        /// null, the first lookup throws before GridBoundColumns.Clear. The exception is logged and
        /// the old columns remain.
        /// </summary>
        public static void InitializeGridColumns(GridDataBoundGrid gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected, Hashtable selectedFields)
        {
            try
            {
                if (relativeColumnsData != null)


                    relativeColumnsData.Clear();

                PropertyInfo[] properties;

                if (useIsSelected == false)
                {
                    properties = type.GetProperties(BindingFlags.Public |
                                                                   BindingFlags.DeclaredOnly |
                                                                   BindingFlags.Instance);
                }
                else
                {
                    properties = type.GetProperties();
                }


                ArrayList columns = new ArrayList();

                Hashtable foreignKeysToBeAdded = new Hashtable();

                foreach (PropertyInfo property in properties)
                {
                    // A property outside selectedFields is skipped entirely. Its foreign-key and
                    // relative-data attributes are not collected either.
                    if (!selectedFields.ContainsKey(property.Name))
                        continue;
                    SymDataFieldAttribute[] attributes =
                        (SymDataFieldAttribute[])property.GetCustomAttributes(typeof(SymDataFieldAttribute), true);
                    if (attributes.Length > 0)
                    {
                        SymDataFieldAttribute attribute = attributes[0];
                        if (attribute.IsVisible)
                            columns.Add(attribute);
                    }
                    SymForeignKeyFieldAttribute[] foreignKeyAttributes =
                        (SymForeignKeyFieldAttribute[])property.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                    if (foreignKeyAttributes.Length > 0)
                    {
                        SymForeignKeyFieldAttribute foreignKeyAtt = foreignKeyAttributes[0];
                        foreignKeysToBeAdded.Add(property.Name, foreignKeyAtt);
                    }
                    if (relativeColumnsData != null)
                    {
                        SymRelativeDataAttribute[] symRelativeAttributes =
                            (SymRelativeDataAttribute[])property.GetCustomAttributes(typeof(SymRelativeDataAttribute), false);
                        if (symRelativeAttributes.Length > 0)
                        {
                            SymRelativeDataAttribute symRelativeAttribute = symRelativeAttributes[0];
                            relativeColumnsData.Add(property.Name, symRelativeAttribute);
                        }
                    }

                }

                columns.Sort();

                gridInstance.GridBoundColumns.Clear();
                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    SymDataFieldAttribute columnAttribute = columns[colIndex] as SymDataFieldAttribute;
                    GridBoundColumn gridBoundColumn = new GridBoundColumn();
                    GridStyleInfo columnStyle = new GridStyleInfo();
                    columnStyle.BaseStyle = "Standard";
                    columnStyle.AutoSize = true;
                    // As in the overload above, columns start read-only, and only a first-position
                    // checkbox column is editable.
                    columnStyle.ReadOnly = true;
                    if (columnAttribute.DisplayEdit == DisplayEditTypes.DisplayOnly) // type 0
                    {
                        // Display data only not editable cell
                        columnStyle.ReadOnly = true;
                        columnStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    if (columnAttribute.DisplayType == DisplayTypes.ForeignKey)// Type 1
                    {
                        // Foreign Key column
                        columnStyle.CellType = "ComboBox";
                        if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                        {
                            SymForeignKeyFieldAttribute foreignKey = (SymForeignKeyFieldAttribute)foreignKeysToBeAdded[columnAttribute.PropName];
                            try
                            {

                                object obj = BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
                                columnStyle.DisplayMember = foreignKey.DisplayMemeber;
                                columnStyle.ValueMember = foreignKey.ValueMemeber;
                                columnStyle.DataSource = obj;
                                columnStyle.ExclusiveChoiceList = true;

                            }
                            catch (Exception ex)
                            {
                                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                            }
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.PlainText)
                    { // Type 0 
                        //Plain text column
                        if (columnAttribute.PropType != null) columnStyle.CellValueType = columnAttribute.PropType;
                        else
                        {
                            columnStyle.CellType = "TextBox";
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.CheckBox)
                    {
                        // Type 2
                        //Check box column
                        if (colIndex == 0) columnStyle.ReadOnly = false;
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        columnStyle.CellValueType = typeof(bool);
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.DateTime)
                    {
                        //Type 3 
                        //Date time column
                        columnStyle.CellType = "MonthCalendar";
                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        columnStyle.Format = "HH:m , dd MM yyyy";
                    }
                    gridBoundColumn.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);

                    gridBoundColumn.MappingName = columnAttribute.PropName;
                    gridBoundColumn.StyleInfo = columnStyle;
                    gridInstance.GridBoundColumns.Add(gridBoundColumn);
                    gridInstance.Model.ColWidths[colIndex + 1] = (int)(gridInstance.Width * columnAttribute.ColWidthPercantage) -
                                                                 System.Windows.Forms.SystemInformation.VerticalScrollBarWidth / (columns.Count - 1);
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SyncGridUtilities), "InitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
        }

        /// <summary>
        /// Intializes the columns for the GridGrouping control passed as parameter
        /// This function initializes the columns for the maintable only
        /// </summary>

        public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData)
        {

            // Builds the top-level table's columns. Foreign-key lookups are copied from the model,
            // and widths are recalculated rather than restored.
            internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, null, null, false);
        }

        public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, Hashtable foreignKeysColumnData)
        {
            // Lookups come from foreignKeysColumnData, keyed by property name. This overload also
            // passes true for restorePreviousColumnWidths, so widths are kept by header text and
            // InitializeGridColumnsWidth is not called.
            internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, true, foreignKeysColumnData, null, false);
        }

        public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor childTableDescriptor, Type type, Hashtable relativeColumnsData)
        {
            // Same as the first grouping overload, but the columns go into the given child table
            // descriptor instead of the top-level one.
            internalInitializeGridColumns(gridInstance, childTableDescriptor, type, relativeColumnsData, false, null, null, false);
        }

        public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor childTableDescriptor, Type type, Hashtable relativeColumnsData, Hashtable foreignKeysColumnData)
        {
            // Child descriptor variant with caller-supplied lookup lists. Like the other
            // foreignKeysColumnData overload, it restores previous widths.
            internalInitializeGridColumns(gridInstance, childTableDescriptor, type, relativeColumnsData, true, foreignKeysColumnData, null, false);
        }

        public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool restorePreviousColumnWidths)
        {
            // The caller chooses whether widths are restored from the current columns or
            // recalculated.
            internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, restorePreviousColumnWidths, null, null, false);
        }

        //This function is used for SelectionField model type only
        public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected, Hashtable selectedFields)
        {
            // Reads all public properties, keeps only those named in selectedFields, and passes
            // true so checkbox columns get a CheckBox cell type with bool values.
            internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, null, selectedFields, true);
        }

        //This function is used for SelectionField model type only
        public static void InitializeGridColumns(GridGroupingControl gridInstance, Type type, Hashtable relativeColumnsData, bool useIsSelected, Hashtable selectedFields, Hashtable foreignKeysColumnData)
        {
            // Same as the overload above, but foreign-key lookups come from foreignKeysColumnData
            // instead of model copies.
            internalInitializeGridColumns(gridInstance, gridInstance.TableDescriptor, type, relativeColumnsData, false, foreignKeysColumnData, selectedFields, true);
        }
        public static void InitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor mainTd, Type type,
                                             Hashtable relativeColumnsData, bool restorePreviousColumnWidths,
                                             Hashtable foreignKeysColumnData, Hashtable columnsToDisplay,
                                             bool blnDisplayIsSelected)
        {
            // Exposes every option of internalInitializeGridColumns directly to callers.
            internalInitializeGridColumns(gridInstance, mainTd, type, relativeColumnsData, restorePreviousColumnWidths, foreignKeysColumnData, columnsToDisplay, blnDisplayIsSelected);
        }

        /// <summary>
        /// initializes the GridGroupingControl LookandFeel.
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl for which LookandFeel is to be
        /// initialized.</param>		
        public static void InitializeGridLookAndFeel(GridGroupingControl gridGroupControl)
        {
            // Sets fixed colors, fonts, caption and header row heights, and group options. Groups
            // start expanded. Only the appearance properties set here are changed.
            gridGroupControl.Appearance.AnyHeaderCell.Font.Bold = true;
            gridGroupControl.Appearance.AnyHeaderCell.Interior = new BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
            gridGroupControl.BackColor = System.Drawing.SystemColors.Window;
            // With Dock set to Fill, Windows Forms sizes the control to its parent's client area
            // at layout. The Location and Size set below only hold until then.
            gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridGroupControl.Location = new System.Drawing.Point(0, 0);
            gridGroupControl.Size = new System.Drawing.Size(784, 144);
            gridGroupControl.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(System.Drawing.SystemColors.InactiveCaptionText);
            gridGroupControl.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(System.Drawing.SystemColors.ControlLight);
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.ShowButtons = GridShowButtons.Show;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextMargins.Left = 2;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = GridVerticalAlignment.Middle;
            // The filter bar cells get a fixed RGB back color, and InitializeMasterGridLookAndFeel
            // uses the same one.
            gridGroupControl.TableDescriptor.Appearance.FilterBarCell.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(139)));
            gridGroupControl.TableOptions.CaptionRowHeight = 20;
            gridGroupControl.TableOptions.ColumnHeaderRowHeight = 30;
            gridGroupControl.Text = "gridGroupingControl1";
            gridGroupControl.ThemesEnabled = false;
            gridGroupControl.TopLevelGroupOptions.IsExpandedInitialValue = true;
            gridGroupControl.VersionInfo = "3.301.0.0";
        }

        /// <summary>
        /// initializes the GridGroupingControl LookandFeel for master records.
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl for which LookandFeel is to be
        /// initialized.</param>		
        public static void InitializeMasterGridLookAndFeel(GridGroupingControl gridGroupControl)
        {
            // Identical to InitializeGridLookAndFeel except that the any-header and
            // alternating-record interiors use LightSteelBlue.
            gridGroupControl.Appearance.AnyHeaderCell.Font.Bold = true;
            gridGroupControl.Appearance.AnyHeaderCell.Interior = new BrushInfo(System.Drawing.Color.LightSteelBlue);
            gridGroupControl.BackColor = System.Drawing.SystemColors.Window;
            gridGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridGroupControl.Location = new System.Drawing.Point(0, 0);
            gridGroupControl.Size = new System.Drawing.Size(784, 144);
            gridGroupControl.TableDescriptor.Appearance.AlternateRecordFieldCell.Interior = new BrushInfo(System.Drawing.Color.LightSteelBlue);
            gridGroupControl.TableDescriptor.Appearance.AnyHeaderCell.Interior = new BrushInfo(System.Drawing.SystemColors.ControlLight);
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.Interior = new BrushInfo(PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.RoyalBlue);
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.ShowButtons = GridShowButtons.Show;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextColor = System.Drawing.Color.White;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.TextMargins.Left = 2;
            gridGroupControl.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = GridVerticalAlignment.Middle;
            gridGroupControl.TableDescriptor.Appearance.FilterBarCell.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(139)));
            gridGroupControl.TableOptions.CaptionRowHeight = 20;
            gridGroupControl.TableOptions.ColumnHeaderRowHeight = 30;
            gridGroupControl.Text = "gridGroupingControl1";
            gridGroupControl.ThemesEnabled = false;
            gridGroupControl.TopLevelGroupOptions.IsExpandedInitialValue = true;
            gridGroupControl.VersionInfo = "3.301.0.0";
        }

       

        /// <summary>
        /// inserts the new row in the grid
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl in which new rows to be inserted.</param>
        /// <param name="iNumofRows">Number of rows to be inserted</param>
        public static void InsertNewRows(GridGroupingControl gridGroupControl,int iNumofRows)
        {
            // Adds iNumofRows new, default-constructed items, and only while the current cell is
            // active. Nothing is caught here, so a failing constructor, property lookup or add
            // propagates to the caller.
            if(gridGroupControl.TableControl.CurrentCell.IsActive)            
            {
                // A null CurrentRecord in the top table means the current element is not a
                // top-level record, for example a row in a nested table. The new items then go
                // into the nested child collection.
                if (gridGroupControl.TableControl.Table.CurrentRecord == null)
                {             
                    // GetDataSource must run first because it sets relation and parentID.
                    // sDataSource must already reference the child collection, since it is cast
                    // and added to in the loop.
                    GetDataSource(gridGroupControl);
                    for (int i = 0; i < iNumofRows; i++)
                    {
                        CustomCollection obj = sDataSource as CustomCollection;
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // collection's ItemType.
                        object newObj = Activator.CreateInstance(obj.ItemType);
                        // The child's key property, named by relation, is set to parentID by
                        // reflection so the new row belongs to the current parent record. parentID
                        // is a string, so the property must accept a string value.
                        newObj.GetType().GetProperty(SyncGridUtilities.relation).SetValue(newObj, SyncGridUtilities.parentID, null);
                        obj.Add(newObj);
                        // The grid is refreshed after every single add, not once at the end.
                        gridGroupControl.Refresh();
                    }
                }
                else
                {
                    for (int i = 0; i < iNumofRows; i++)
                    {
                        // In the top-level path the engine's source list receives the item, with
                        // no key property set.
                        IList obj = gridGroupControl.Engine.Table.SourceList;
                        CustomCollection col = obj as CustomCollection;


                        object newObj = Activator.CreateInstance(col.ItemType);
                        col.Add(newObj);
                        gridGroupControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// gets the data source of the selected grid in the nested table
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl</param>
        public static void GetDataSource(GridGroupingControl  gridGroupControl)
        {
            // Walks from the top table's current element down through nested tables to the
            // innermost one that still has a current nested element. It then reads that relation's
            // first key pair. Nothing is caught, so a current element that is not a
            // GridNestedTable fails on the par.ChildTable access below and the exception reaches
            // the caller.
            Element elem = gridGroupControl.TableControl.Table.CurrentElement;

            if (null != elem)
            {

                string parentKey = null;

                GridNestedTable par = elem as GridNestedTable;
                GridNestedTable grandPar = par;

                GridTableDescriptor grandParentTableDescriptor = null;

                // Each pass moves one level deeper. par becomes the nested table being examined,
                // and grandParentTableDescriptor becomes the descriptor of the table that contains
                // it. The loop stops when the child table's current element is no longer a nested
                // table.
                while (null != grandPar && null != grandPar.ChildTable)
                {
                    par = grandPar;
                    grandPar = par.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                    grandParentTableDescriptor = par.ParentTable.ParentTableDescriptor;
                }


                // The child table descriptor's name is used as the relation name inside the
                // containing table's descriptor.
                string SourceListDecriptor = par.ChildTable.ParentTableDescriptor.Name;


                // Only the first key pair of the relation is used. Its child field name becomes
                // relation, the property set on new child items.
                relation = grandParentTableDescriptor.Relations[SourceListDecriptor].RelationKeys[0].ChildKeyFieldName;

                parentKey = grandParentTableDescriptor.Relations[SourceListDecriptor].RelationKeys[0].ParentKeyFieldName;

                // parentID is the current parent record's key value in string form. A null key
                // value makes ToString throw.
                parentID = par.ParentRecord.GetValue(parentKey).ToString();

                string ChildTableName = grandParentTableDescriptor.Relations[SourceListDecriptor].ChildTableName;
            }
        }

        /// <summary>
        /// pastes the copied values in the selected cells
        /// </summary>
        /// <param name="gridGroupingControl">GridGroupingControl for which paste is to 
        /// be performed</param>
        public static void PasteSelection(GridGroupingControl gridGroupingControl)
        {
            // Fills down. For each column of a single selected cell range, the value on the
            // range's top row is copied into every row below it, through reflection on the bound
            // objects. Any exception escaping the body is swallowed by the empty catch, so a
            // failed paste leaves no trace beyond the per-row logging.
            try
            {
                if (gridGroupingControl.TableControl.CurrentCell.IsActive)
                {
                    // The current cell's row and column are used only in the top-level path, to
                    // read an initial mapping name before the range loop replaces it.
                    int iRow = gridGroupingControl.TableControl.CurrentCell.RowIndex; // current row
                    int iCol = gridGroupingControl.TableControl.CurrentCell.ColIndex; // current col   

                    bool blnCopyFromForeign = false;

                    object propValue = null; // Store the value copied from the clipboard.


                    BaseObject selObj = null;  // Holds the Physical Entitiy Object

                    // A null CurrentRecord selects the nested-table path, whose item type comes
                    // from the static sDataSource.
                    if (gridGroupingControl.TableControl.Table.CurrentRecord == null)
                    {
                        GetDataSource(gridGroupingControl);
                        CustomCollection obj = sDataSource as CustomCollection;
                        PropertyInfo[] pInfo;

                        // The item type's declared properties are used below to find
                        // SymDataFieldAttribute.IsMandatory for the column being filled.
                        pInfo = obj.ItemType.
                            GetProperties(BindingFlags.Public |
                                                BindingFlags.DeclaredOnly |
                                                BindingFlags.Instance);

                        Element innerCurrElement = gridGroupingControl.Table.GetInnerMostCurrentElement();
                        Element currElement = gridGroupingControl.TableControl.Table.CurrentElement;
                        Element parentElement = currElement.ParentElement;

                        // The innermost current element's table supplies the selection and the
                        // display elements of the nested grid, not the outer grid.
                        GridTable gridTable = innerCurrElement.ParentTable as GridTable;

                        // Check if Blocked Operations
                        if (gridTable != null)
                        {
                            GridRangeInfoList infoList = gridTable.TableModel.SelectedRanges;
                            //Check if Multiple Selection

                            if (infoList.Count == 1 && infoList.ActiveRange.IsCells)
                            {
                                // Only a single range made of cells is handled. Row, column, table
                                // or multiple selections do nothing.
                                GridRangeInfo rangeInfo = infoList.ActiveRange;
                                // Columns are processed left to right. The top-row value is read
                                // and written for each column in turn.
                                for (int i = rangeInfo.Left; i <= rangeInfo.Right; i++)
                                {
                                    #region LISTENER

                                    string mappingName = gridTable.TableModel.GetColumnDescriptorAt(rangeInfo.Top, i).MappingName;

                                    // A mapping name with an underscore is treated as the
                                    // "Property_DisplayMember" form built for foreign-key lookup
                                    // columns. For example, "UnitId_Name" is cut to "UnitId" at
                                    // the first underscore, so the key value is copied rather than
                                    // the displayed text.
                                    if (mappingName.IndexOf("_") != -1)
                                        blnCopyFromForeign = true;
                                    else
                                        blnCopyFromForeign = false;

                                    if (blnCopyFromForeign)
                                    {
                                        string[] strValues = mappingName.Split('_');
                                        mappingName = strValues[0];
                                        //Get Actual Physical Entity
                                        selObj = gridTable.TableModel.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
                                        if (selObj != null)
                                            propValue = selObj.GetType().GetProperty(mappingName).GetValue(selObj, null);
                                    }
                                    else
                                    {
                                        //--------------Check for Mandatory Attribirte----------
                                        for (int j = 0; j < pInfo.Length; j++)
                                        {
                                            // If the column's property is marked IsMandatory, the
                                            // whole method returns at once. Later columns are
                                            // skipped and the final Refresh does not run, but
                                            // columns already filled keep their new values.
                                            PropertyInfo pInfos = pInfo[j];
                                            SymDataFieldAttribute[] attributes =
                                                (SymDataFieldAttribute[])pInfos.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
                                            if (attributes.Length > 0)
                                            {
                                                SymDataFieldAttribute attribute = attributes[0];
                                                if (attribute.PropName == mappingName)
                                                {
                                                    if (attribute.IsMandatory)
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                        }

                                        //Get Actual Physical Entity
                                        selObj = gridTable.TableModel.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
                                        // The source value is read by reflection from the object
                                        // bound to the range's top row.
                                        if (selObj != null)
                                            propValue = selObj.GetType().GetProperty(mappingName).GetValue(selObj, null);
                                    }
                                    ArrayList list = new ArrayList();
                                    // Every row below the top is collected. A row whose data
                                    // cannot be read is logged and left out.
                                    for (int j = (rangeInfo.Top + 1); j <= rangeInfo.Bottom; j++)
                                    {
                                        try
                                        {
                                            BaseObject obj1 = gridTable.TableModel.GetDisplayElementAt(j).GetData() as BaseObject;
                                            list.Add(obj1);
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                                        }
                                    }
                                    for (int j = 0; j < list.Count; j++)
                                    {
                                        BaseObject item = list[j] as BaseObject;
                                        // Each collected object's property is set to the top-row
                                        // value. For a reference-type property every row receives
                                        // the same instance.
                                        item.GetType().GetProperty(mappingName).SetValue(item, propValue, null);
                                    }
                                }
                                #endregion

                            }
                        }
                    }
                    else
                    {
                        // In the top-level path the engine's source list provides the item type
                        // used for the mandatory check.
                        IList obj = gridGroupingControl.Engine.Table.SourceList;
                        CustomCollection col = obj as CustomCollection;
                        PropertyInfo[] pInfo;

                        pInfo = col.ItemType.GetProperties(BindingFlags.Public |
                                                                      BindingFlags.DeclaredOnly |
                                                                      BindingFlags.Instance);

                        // In the top-level path the mapping name is read again for each column in
                        // the range, at the top row of the selection.
                        string mappingName = gridGroupingControl.TableModel.GetColumnDescriptorAt(iRow, iCol).MappingName;
                        GridRangeInfoList infoList = gridGroupingControl.TableControl.Model.SelectedRanges;
                        if (infoList.Count == 1 && infoList.ActiveRange.IsCells)
                        {
                            GridRangeInfo rangeInfo = infoList.ActiveRange;
                            for (int i = rangeInfo.Left; i <= rangeInfo.Right; i++)
                            {
                                #region LISTENER

                                mappingName = gridGroupingControl.TableModel.GetColumnDescriptorAt(rangeInfo.Top, i).MappingName;

                                string cellType = gridGroupingControl.TableControl.Model[rangeInfo.Top, i].CellType;


                                if (mappingName.IndexOf("_") != -1)
                                    blnCopyFromForeign = true;
                                else
                                    blnCopyFromForeign = false;

                                if (blnCopyFromForeign)
                                {
                                    string[] strValues = mappingName.Split('_');
                                    mappingName = strValues[0];
                                    //Get Actual Physical Entity
                                    selObj = gridGroupingControl.TableControl.Model.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
                                    if (selObj != null)
                                        propValue = selObj.GetType().GetProperty(mappingName).GetValue(selObj, null);
                                }
                                else
                                {
                                    //--------------Check for Mandatory Attribirte----------
                                    for (int j = 0; j < pInfo.Length; j++)
                                    {
                                        PropertyInfo pInfos = pInfo[j];
                                        SymDataFieldAttribute[] attributes =
                                            (SymDataFieldAttribute[])pInfos.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
                                        if (attributes.Length > 0)
                                        {
                                            SymDataFieldAttribute attribute = attributes[0];
                                            if (attribute.PropName == mappingName)
                                            {
                                                if (attribute.IsMandatory)
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }

                                    //Get Actual Physical Entity
                                    selObj = gridGroupingControl.TableControl.Model.GetDisplayElementAt(rangeInfo.Top).GetData() as BaseObject;
                                    if (selObj != null)
                                        propValue = selObj.GetType().GetProperty(mappingName).GetValue(selObj, null);
                                }

                                ArrayList list = new ArrayList();
                                for (int j = (rangeInfo.Top + 1); j <= rangeInfo.Bottom; j++)
                                {
                                    try
                                    {
                                        BaseObject obj1 = gridGroupingControl.TableControl.Model.GetDisplayElementAt(j).GetData() as BaseObject;
                                        list.Add(obj1);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.LogMessage(typeof(SyncGridUtilities), "PasteSelection :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                                    }
                                }
                                for (int j = 0; j < list.Count; j++)
                                {
                                    BaseObject item = list[j] as BaseObject;
                                    item.GetType().GetProperty(mappingName).SetValue(item, propValue, null);
                                }
                                #endregion listener
                            }
                        }
                    }
                    // The grid is redrawn once after all columns are filled, and only when no
                    // mandatory column or exception ended the method early.
                    gridGroupingControl.Refresh();
                } // Current Cell if palce
            } // try place
            catch
            {
            }


        }
        
        /// <summary>
        /// Clears sorting by parent grid in nested tables
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl</param>
        public static void ClearSort(GridGroupingControl gridGroupControl)
        {
            // Clears the sort of the top-level descriptor and, recursively, of every
            // RelatedMasterDetails child. ForeignKeyReference relations are skipped, so the lookup
            // tables keep the sort set in internalInitializeGridColumns.
            gridGroupControl.TableDescriptor.SortedColumns.Clear();

            for (int i = 0, n = gridGroupControl.TableDescriptor.Relations.Count; i < n; ++i)
            {
                GridRelationDescriptor grd = gridGroupControl.TableDescriptor.Relations[i];
                if (grd.RelationKind == RelationKind.RelatedMasterDetails)
                    ClearChildSort(grd);
            }
        }

        private static void ClearChildSort(GridRelationDescriptor grd)
        {
            // The recursion follows master-details relations to any depth. Each child clears its
            // own sort before descending further.
            grd.ChildTableDescriptor.SortedColumns.Clear();

            for (int i = 0, n = grd.ChildTableDescriptor.Relations.Count; i < n; ++i)
            {
                GridRelationDescriptor grd1 = grd.ChildTableDescriptor.Relations[i];
                if (grd1.RelationKind == RelationKind.RelatedMasterDetails)
                    ClearChildSort(grd1);
            }
        }


        /// <summary>
        /// Clears filters by parent grid in nested tables
        /// </summary>
        /// <param name="gridGroupControl">GridGroupingControl</param>
        public static void ClearFilter(GridGroupingControl gridGroupControl)
        {
            // Clears the record filters of the top-level descriptor and of every
            // RelatedMasterDetails child descriptor at any depth. Foreign-key lookup tables are
            // left alone.
            gridGroupControl.TableDescriptor.RecordFilters.Clear();
            for (int i = 0, n = gridGroupControl.TableDescriptor.Relations.Count; i < n; ++i)
            {
                GridRelationDescriptor grd = gridGroupControl.TableDescriptor.Relations[i];
                if (grd.RelationKind == RelationKind.RelatedMasterDetails)
                    ClearChildFilter(grd);
            }
        }

        private static void ClearChildFilter(GridRelationDescriptor grd)
        {
            // Same recursion as ClearChildSort, applied to RecordFilters.
            grd.ChildTableDescriptor.RecordFilters.Clear();
            for (int i = 0, n = grd.ChildTableDescriptor.Relations.Count; i < n; ++i)
            {
                GridRelationDescriptor grd1 = grd.ChildTableDescriptor.Relations[i];
                if (grd1.RelationKind == RelationKind.RelatedMasterDetails)
                    ClearChildFilter(grd1);
            }
        }

        /// <summary>
        /// deletes selected values from the grid
        /// </summary>
        /// <param name="gridInstance">GridGroupingControl in which selected rows to be deleted.</param>
        public static void DeleteRecords(GridGroupingControl gridInstance)
        {
            // Deletes the selected block of rows after a Yes/No confirmation. This needs the top
            // descriptor to allow removal, an active current cell and exactly one selected range.
            // Items are removed from the bound collection, bottom row first.
            if (gridInstance.TableControl.TableDescriptor.AllowRemove)
            {
                if (gridInstance.TableControl.CurrentCell.IsActive)
                {
                    int fromRow, toRow;
                    CustomCollection obj;
                    Element innerCurrElement, currElement;
                    GridTable gridTable;
                    GridNestedTable dispElement;
                    GridNestedTable parent;
                    GridTableDescriptor parentTableDescriptor;
                    GridRangeInfoList infoList;
                    GridRangeInfo rangeInfo;
                    int topForwarder;
                    int newTop;
                    System.Windows.Forms.DialogResult value;

                    // A null CurrentRecord means the selection is in a nested table. Items are
                    // then removed from the static sDataSource, and the rows are read from the
                    // innermost child table found below.
                    if (gridInstance.TableControl.Table.CurrentRecord == null)
                    {
                        GetDataSource(gridInstance);
                        obj = sDataSource as CustomCollection;
                        innerCurrElement = gridInstance.Table.GetInnerMostCurrentElement();
                        currElement = gridInstance.TableControl.Table.CurrentElement;
                        gridTable = innerCurrElement.ParentTable as GridTable;

                        dispElement = currElement as GridNestedTable;
                        parent = dispElement;

                        parentTableDescriptor = null;

                        // The same walk as GetDataSource. It ends with dispElement as the
                        // innermost nested table whose child table holds the selection.
                        while (null != parent && null != parent.ChildTable)
                        {
                            dispElement = parent;
                            parent = dispElement.ChildTable.ParentTable.CurrentElement as GridNestedTable;
                            parentTableDescriptor = dispElement.ParentTable.ParentTableDescriptor;
                        }

                        GridChildTable childTable = dispElement.ChildTable as GridChildTable;



                        // Check if Blocked Operations
                        if (childTable.ParentTableDescriptor.AllowRemove)
                        {
                            // Removal also requires the child table's descriptor to allow it.
                            // Otherwise nothing happens and no dialog is shown.
                            infoList = gridTable.TableModel.SelectedRanges;
                            //Check if Multiple Selection
                            if (infoList.Count == 1)
                            {
                                rangeInfo = infoList.ActiveRange;
                                // The range height is the number of records to remove.
                                topForwarder = rangeInfo.Height;
                                if (gridInstance.NestedTableGroupOptions.ShowFilterBar == true)
                                {
                                    // Subtracting 2, or 3 when the nested filter bar is shown,
                                    // turns the selection's grid row into an index into
                                    // childTable.Records.
                                    fromRow = rangeInfo.Top - 3;
                                    toRow = rangeInfo.Bottom - 3;
                                }
                                else
                                {
                                    fromRow = rangeInfo.Top - 2;
                                    toRow = rangeInfo.Bottom - 2;
                                }
                                newTop = topForwarder;

                                // Answering No returns at once and keeps the selection. Any other
                                // answer than Yes does the same.
                                value = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                                if (value == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Removal starts at the bottom record and moves up, so the
                                    // index of each remaining row above is not shifted by earlier
                                    // removals. For example, rows 5 to 7 with no filter bar give
                                    // toRow 5 and height 3, so records 5, 4 and 3 are removed in
                                    // that order.
                                    while (newTop > 0)
                                    {
                                        object val = childTable.Records[toRow].GetData();
                                        obj.Remove(val);
                                        toRow--;
                                        newTop--;
                                    }
                                }
                                else
                                    return;
                                // The selection is cleared after deletion, so the removed rows are
                                // not left highlighted.
                                infoList.Clear();
                            }
                        }
                    }
                    else
                    {
                        // At top level, items are removed from the engine's source list, cast to
                        // CustomCollection.
                        IList collection = gridInstance.Engine.Table.SourceList;
                        obj = collection as CustomCollection;

                        infoList = gridInstance.TableControl.Model.SelectedRanges;

                        if (infoList.Count == 1)
                        {
                            rangeInfo = infoList.ActiveRange;
                            topForwarder = rangeInfo.Height;
                            if (gridInstance.TopLevelGroupOptions.ShowFilterBar == true)
                            {
                                // The top-level offset is one row larger than the nested one: 3,
                                // or 4 with the top-level filter bar.
                                fromRow = rangeInfo.Top - 4;
                                toRow = rangeInfo.Bottom - 4;
                            }
                            else
                            {
                                fromRow = rangeInfo.Top - 3;
                                toRow = rangeInfo.Bottom - 3;
                            }
                            newTop = topForwarder;
                            value = BELLATORMessagBox.ShowMessage("SID_DELETE_RECORD", "SID_LABEL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                            if (value == System.Windows.Forms.DialogResult.Yes)
                            {
                                while (newTop > 0)
                                {
                                    // A failing removal is ignored. toRow is then not decremented
                                    // while newTop is, so the next pass tries the same index
                                    // again.
                                    try
                                    {
                                        object val = gridInstance.TableModel.Table.Records[toRow].GetData();
                                        obj.Remove(val);
                                        toRow--;
                                    }
                                    catch
                                    { }
                                    newTop--;
                                }
                            }
                            else
                                return;
                            infoList.Clear();
                        }
                    }
                }
            }
        }
        #endregion

        #region helper methods


        /// <summary>
        /// Shared worker for every GridGroupingControl overload. It collects visible data-field and
        /// view-field attributes from the type's properties, sorts them, and rebuilds mainTd's
        /// columns. It also adds ForeignKeyReference relations for lookup columns that are not
        /// simple, then restores or recalculates widths. Exceptions are logged, and the click
        /// handler is attached in every case.
        /// </summary>
        private static void internalInitializeGridColumns(GridGroupingControl gridInstance, GridTableDescriptor mainTd, Type type,
                                                        Hashtable relativeColumnsData, bool restorePreviousColumnWidths,
                                                         Hashtable foreignKeysColumnData,
                                                         Hashtable columnsToDisplay,
                                                        bool blnDisplayIsSelected
                                                        )
        {
            try
            {


                // As in the data-bound overloads, relativeColumnsData is cleared and refilled by
                // property name, and null skips it.
                if (relativeColumnsData != null)
                    relativeColumnsData.Clear();

                PropertyInfo[] properties;

                //minor hack for call from SelectionFields
                if (columnsToDisplay != null)
                {
                    // A non-null columnsToDisplay switches to all public properties, including
                    // inherited and static ones, so selection models can show base-class fields.
                    properties = type.GetProperties();
                }
                else
                {
                    properties = type.GetProperties(BindingFlags.Public |
                                                           BindingFlags.DeclaredOnly |
                                                           BindingFlags.Instance);
                }


                #region get all the details from datafield attributes R & D

                ArrayList columns = new ArrayList();
                Hashtable foreignKeysToBeAdded = new Hashtable();
                Hashtable tempProperties = new Hashtable();


                foreach (PropertyInfo property in properties)
                {

                    // When columnsToDisplay is given, only properties whose names are its keys are
                    // processed at all.
                    if (columnsToDisplay != null && !columnsToDisplay.ContainsKey(property.Name))
                        continue;

                    SymDataFieldAttribute[] attributes =
                                (SymDataFieldAttribute[])property.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
                    if (attributes.Length > 0)
                    {
                        SymDataFieldAttribute attribute = attributes[0];
                        if (attribute.IsVisible)
                            columns.Add(attribute);
                    }
                    // A SymViewFieldAttribute is turned into an equivalent SymDataFieldAttribute,
                    // so both kinds are styled the same way. A property carrying both kinds of
                    // attribute contributes two column entries.
                    SymViewFieldAttribute[] viewAttributes = (SymViewFieldAttribute[])property.GetCustomAttributes(typeof(SymViewFieldAttribute), false);
                    if (viewAttributes.Length > 0)
                    {
                        SymViewFieldAttribute attribute = viewAttributes[0];
                        SymDataFieldAttribute df = new SymDataFieldAttribute(attribute.ColumnName, attribute.PropName, attribute.DisplayName, attribute.IsVisible, attribute.DisplayIndex, attribute.DisplayType, attribute.DisplayEdit, attribute.ColWidthPercantage, attribute.PropType);
                        if (df.IsVisible)
                            columns.Add(df);
                    }
                    SymForeignKeyFieldAttribute[] foreignKeyAttributes =
                        (SymForeignKeyFieldAttribute[])property.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                    if (foreignKeyAttributes.Length > 0)
                    {
                        SymForeignKeyFieldAttribute foreignKeyAtt = foreignKeyAttributes[0];
                        // Hashtable.Add throws on a duplicate name. With all public properties
                        // included, two properties of the same name would abort the build through
                        // the outer catch.
                        foreignKeysToBeAdded.Add(property.Name, foreignKeyAtt);
                    }
                    if (relativeColumnsData != null)
                    {
                        SymRelativeDataAttribute[] symRelativeAttributes =
                            (SymRelativeDataAttribute[])property.GetCustomAttributes(typeof(SymRelativeDataAttribute), false);
                        if (symRelativeAttributes.Length > 0)
                        {
                            SymRelativeDataAttribute symRelativeAttribute = symRelativeAttributes[0];
                            relativeColumnsData.Add(property.Name, symRelativeAttribute);
                        }
                    }

                }
                // The attributes' own comparison decides the final column order.
                columns.Sort();
                #endregion

                // Netsed grid changes :

                Hashtable columnWidths = new Hashtable();

                // Current widths are saved by header text before the columns are cleared, so
                // columns rebuilt with the same header keep their width. Two existing columns with
                // the same header make Add throw, and the outer catch logs it before any column is
                // rebuilt.
                if (restorePreviousColumnWidths)
                {
                    foreach (GridColumnDescriptor gridColumnDescriptor in mainTd.Columns)
                    {
                        columnWidths.Add(gridColumnDescriptor.HeaderText, gridColumnDescriptor.Width);
                    }
                }

                // All columns of the target descriptor are removed. Relations already on it are
                // not cleared.
                mainTd.Columns.Clear();


                // iterate thanks each column attribute:
                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    #region Get Details from Ataributes In To Column Descriptor


                    SymDataFieldAttribute columnAttribute = columns[colIndex] as SymDataFieldAttribute;
                    GridColumnDescriptor gridColumnDescriptor = new GridColumnDescriptor();
                    // The style is the descriptor's own AnyRecordFieldCell appearance, so each
                    // change to columnStyle changes the column directly.
                    GridStyleInfo columnStyle = gridColumnDescriptor.Appearance.AnyRecordFieldCell;
                    columnStyle.BaseStyle = "Standard";
                    columnStyle.AutoSize = true;
                    // AllowEnter is false on every record cell.
                    columnStyle.AllowEnter = false;
                    if (columnAttribute.DisplayEdit == DisplayEditTypes.DisplayOnly) // type 0
                    {
                        // Display data only not editable cell
                        columnStyle.ReadOnly = true;
                        columnStyle.BackColor = System.Drawing.Color.LightGray;
                    }
                    if (columnAttribute.DisplayType == DisplayTypes.ForeignKey)// Type 1
                    {

                        if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                        {
                            SymForeignKeyFieldAttribute foreignKey = (SymForeignKeyFieldAttribute)foreignKeysToBeAdded[columnAttribute.PropName];
                            try
                            {
                                object obj;
                                // Caller-supplied lookup lists take priority; the model copy is
                                // used only when no table is given. With a table that lacks the
                                // property's key, obj is null.
                                if (foreignKeysColumnData == null)
                                {
                                    obj = BELLATORModel.GetObjectCopy(foreignKey.CollectionType);
                                }
                                else
                                {
                                    obj = foreignKeysColumnData[columnAttribute.PropName];
                                }

                                // ShowSimple gives a plain combo box bound to the lookup list and
                                // mapped straight to the key property. Such a column is added here
                                // rather than in the common step below.
                                if (foreignKey.ShowSimple)
                                {
                                    ///Simple column will appear
                                    columnStyle.CellType = "ComboBox";
                                    columnStyle.VerticalScrollbar = true;
                                    columnStyle.DisplayMember = foreignKey.DisplayMemeber;
                                    columnStyle.ValueMember = foreignKey.ValueMemeber;
                                    columnStyle.DataSource = obj;
                                    columnStyle.ExclusiveChoiceList = true;
                                    //Column Descriptor Part
                                    gridColumnDescriptor.MappingName = columnAttribute.PropName;
                                    gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                                    gridColumnDescriptor.AllowFilter = true;
                                    mainTd.Columns.Add(gridColumnDescriptor);
                                }
                                else
                                {
                                    IList col = obj as IList;
                                    // The lookup list is registered in the engine under the
                                    // property name, so the relation below can use it as its child
                                    // table.
                                    gridInstance.Engine.SourceListSet.Add(columnAttribute.PropName, col);

                                    GridRelationDescriptor relationDescriptor = new GridRelationDescriptor(columnAttribute.PropName);
                                    mainTd.Relations.Add(relationDescriptor);
                                    relationDescriptor.Name = columnAttribute.PropName;
                                    relationDescriptor.RelationKind = RelationKind.ForeignKeyReference;
                                    relationDescriptor.ChildTableName = columnAttribute.PropName;
                                    // A ForeignKeyReference relation named after the property
                                    // matches the row's key property to the lookup item's
                                    // ValueMemeber. This lets the column show lookup fields
                                    // instead of the raw key.
                                    relationDescriptor.RelationKeys.Add(columnAttribute.PropName, foreignKey.ValueMemeber);

                                    relationDescriptor.ChildTableDescriptor.Appearance.AlternateRecordFieldCell.BackColor = System.Drawing.Color.Beige;
                                    relationDescriptor.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;
                                    // Visible columns of the lookup table are cleared, so only the
                                    // display members added below appear in its drop-down.
                                    relationDescriptor.ChildTableDescriptor.VisibleColumns.Clear();

                                    if (foreignKey.DisplayMembers != null)
                                    {
                                        // need to sort by IId if sorty by ID set
                                        if (foreignKey.SortByID)
                                        {
                                            // With SortByID set, the lookup collection is sorted
                                            // by the first property on its item type that carries
                                            // SymKeyFieldAttribute. This sorts the data, not the
                                            // descriptor. The cast requires the lookup list to be
                                            // a CustomCollection.
                                            CustomCollection iList = col as CustomCollection;

                                            System.Type typ1 = iList.ItemType;
                                            String idPropName = "";

                                            PropertyInfo[] properties1 = typ1.GetProperties(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
                                            foreach (PropertyInfo property1 in properties1)
                                            {
                                                SymKeyFieldAttribute[] attributes1 =
                                                    (SymKeyFieldAttribute[])property1.GetCustomAttributes(typeof(SymKeyFieldAttribute), true);
                                                if (attributes1.Length > 0)
                                                {
                                                    idPropName = property1.Name;
                                                    break;
                                                }
                                            }

                                            iList.SortColumn = idPropName;
                                            iList.Sort();
                                        }

                                        for (int i = 0; i < foreignKey.DisplayMembers.Length; i++)
                                        {
                                            relationDescriptor.ChildTableDescriptor.VisibleColumns.Add(foreignKey.DisplayMembers[i]);
                                            // Each display member's header is set from the owning
                                            // column's DisplayName, so every visible lookup column
                                            // shows the same caption.
                                            relationDescriptor.ChildTableDescriptor.Columns[foreignKey.DisplayMembers[i]].HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                                            relationDescriptor.ChildTableDescriptor.AllowEdit = false;
                                            relationDescriptor.ChildTableDescriptor.AllowNew = false;
                                            relationDescriptor.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;

                                            // if sort by ID not set then set the ChildTable sortedcolumns to the sub prop
                                            if (!foreignKey.SortByID)
                                            {
                                                // Without SortByID, each display member is added as
                                                // a sort column of the lookup table, in array order.
                                                relationDescriptor.ChildTableDescriptor.SortedColumns.Add(foreignKey.DisplayMembers[i]);
                                            }

                                        }
                                        //Column Descriptor Part
                                        GridColumnDescriptor cd = new GridColumnDescriptor();
                                        // The mapping name joins the relation name (the property)
                                        // and the first display member with an underscore, for
                                        // example "UnitId_Name". PasteSelection relies on this
                                        // form when it splits at the underscore. In this branch
                                        // the descriptor cd is added instead of
                                        // gridColumnDescriptor.
                                        cd.MappingName = columnAttribute.PropName + "_" + foreignKey.DisplayMembers[0];
                                        cd.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                                        cd.AllowFilter = true;
                                        cd.Appearance.AnyRecordFieldCell.DropDownStyle = GridDropDownStyle.Exclusive;

                                        mainTd.Columns.Add(cd);
                                    }
                                    else
                                    {
                                        GridVisibleColumnDescriptor vcd = new GridVisibleColumnDescriptor();
                                        relationDescriptor.ChildTableDescriptor.VisibleColumns.Add(foreignKey.DisplayMemeber);
                                        relationDescriptor.ChildTableDescriptor.Columns[foreignKey.DisplayMemeber].HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                                        relationDescriptor.ChildTableDescriptor.AllowEdit = false;
                                        relationDescriptor.ChildTableDescriptor.AllowNew = false;
                                        relationDescriptor.ChildTableDescriptor.TopLevelGroupOptions.ShowFilterBar = true;

                                        relationDescriptor.ChildTableDescriptor.ResetSortedColumns();
                                        // With a single DisplayMemeber, any earlier sort on the
                                        // lookup table is reset before sorting by that member.
                                        relationDescriptor.ChildTableDescriptor.SortedColumns.Add(foreignKey.DisplayMemeber);

                                        //Column Descriptor Part
                                        gridColumnDescriptor.MappingName = columnAttribute.PropName + "_" + foreignKey.DisplayMemeber;
                                        // The mapping name set just above follows the same
                                        // "Property_DisplayMember" form used for multi-member
                                        // lookups.
                                        gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                                        gridColumnDescriptor.AllowFilter = true;
                                        gridColumnDescriptor.Appearance.AnyRecordFieldCell.DropDownStyle = GridDropDownStyle.Exclusive;
                                        gridColumnDescriptor.Appearance.AnyRecordFieldCell.ExclusiveChoiceList = true;
                                        mainTd.Columns.Add(gridColumnDescriptor);
                                    }


                                }

                            }
                            catch (Exception ex)
                            {
                                // A failure here is logged and only this lookup column is lost.
                                // The remaining columns are still built.
                                Logger.LogMessage(typeof(SyncGridUtilities), "internalInitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
                            }
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.PlainText)
                    { // Type 0 
                        //Plain text column
                        columnStyle.CellType = "TextBox";
                        // In this method PlainText always uses a TextBox. PropType is not applied,
                        // unlike the Numeric branch below.
                        gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.Numeric)
                    {

                        // Numeric columns take the attribute's PropType as their cell value type,
                        // for example a numeric or formula type.
                        columnStyle.CellValueType = columnAttribute.PropType;
                        gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.CheckBox)
                    {
                        // Type 2
                        //Check box column

                        columnStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
                        columnStyle.VerticalAlignment = GridVerticalAlignment.Middle;
                        // A DisplayName of a single space falls back to PropName for the header,
                        // so the column never has a blank caption.
                        if (columnAttribute.DisplayName != " ")
                        {
                            gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                        }
                        else
                        {
                            gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.PropName);
                        }
                        // A real CheckBox cell type is set only when blnDisplayIsSelected is true.
                        // Otherwise only the alignment changes.
                        if (blnDisplayIsSelected)
                        {
                            columnStyle.CellType = "CheckBox";
                            columnStyle.CellValueType = typeof(bool);
                        }
                    }
                    else if (columnAttribute.DisplayType == DisplayTypes.DateTime)
                    {
                        //Type 3 
                        //Date time column
                        columnStyle.CellType = "MonthCalendar";
                        columnStyle.CellValueType = DateTime.Now.GetType();
                        // Month and day first, with a 24-hour time and two-digit seconds.
                        columnStyle.Format = "MM-dd-yyyy HH:mm:ss";
                        gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                    }

                    // Foreign-key columns were already added (or left out) in their branch. Here
                    // they only get filtering switched on.
                    if (foreignKeysToBeAdded.ContainsKey(columnAttribute.PropName))
                    {
                        gridColumnDescriptor.AllowFilter = true;
                    }
                    else
                    {
                        gridColumnDescriptor.MappingName = columnAttribute.PropName;

                        // The style's text form is searched for the name BELLATORFormula. When
                        // found, filtering is turned off for the column. The same type is what
                        // makes gridInstance_TableControlCellClick cancel clicks.
                        if (columnStyle.ToString().IndexOf("BELLATORFormula") != -1)
                        {
                            // if formula type dont allow filter
                            gridColumnDescriptor.AllowFilter = false;
                            gridColumnDescriptor.Appearance.FilterBarCell.AllowEnter = false;
                        }
                        else
                        {
                            gridColumnDescriptor.AllowFilter = true;
                            gridColumnDescriptor.Appearance.FilterBarCell.AllowEnter = true;
                            if (columnAttribute.DisplayName != " ")
                            {
                                gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.DisplayName);
                            }
                            else
                            {
                                gridColumnDescriptor.HeaderText = BELLATORHeaderText.GetHeaderString(columnAttribute.PropName);
                            }
                        }

                        // Every column that is not a foreign key is added here, mapped straight to
                        // its property name.
                        mainTd.Columns.Add(gridColumnDescriptor);
                    }


                    #endregion

                    #region Restore Column Width


                    // This runs after every added column and over all columns so far, so earlier
                    // columns are reassigned several times. The end result equals one pass made
                    // after the last column.
                    foreach (GridColumnDescriptor gd in mainTd.Columns)
                    {
                        if (columnWidths.ContainsKey(gd.HeaderText))
                        {
                            gd.Width = (int)columnWidths[gd.HeaderText];
                        }
                    }


                    #endregion

                }
                // Without restore, widths come from InitializeGridColumnsWidth. That method sizes
                // gridInstance.TableDescriptor, whichever descriptor mainTd is.
                if (!restorePreviousColumnWidths)
                    InitializeGridColumnsWidth(gridInstance);

            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(SyncGridUtilities), "internalInitializeGridColumns :" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.FATAL);
            }
            // Attached after the try block, so it also runs after a failure. Each call adds
            // another subscription of the same static handler, and cancelling a click again has
            // the same effect.
            gridInstance.TableControlCellClick += new GridTableControlCellClickEventHandler(gridInstance_TableControlCellClick);
        }




        /// <summary>
        /// Initializes the width of the columns in the grid passed as arguements
        /// The width of the columns depends on the width of the grid                                   
        /// </summary> 
        public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance)
        {
            // Splits the width evenly over the column count plus one, using integer percent and
            // pixel steps. For example, 5 columns at 784 pixels give 100 / 6 = 16 percent and 784
            // / 100 = 7 pixels per percent, so 112 pixels per column.
            int count = gridInstance.TableDescriptor.Columns.Count + 1;                    //Total Columns
            int PerColWidth;
            PerColWidth = 100 / count;                                            //Basic % for the columns depending on their number
            int PixelPerPercentage;
            PixelPerPercentage = gridInstance.Size.Width / 100;                         //Number of Pixels for a a % of total width of the grid
            int PixelsperCol = PixelPerPercentage * PerColWidth;                    //Number of pixels for a Column
            int i = 0;
            foreach (GridColumnDescriptor column in gridInstance.TableDescriptor.Columns)
            {

                // A column is only widened, never narrowed. The table control's width at the same
                // index i is compared with the share.
                if (gridInstance.TableControl.GetColWidth(i) < PixelsperCol)
                    column.Width = PixelsperCol; //Update the Column Width 
                i++;

            }
        }

        // Overloaded function for InitializeGridColumnsWidth
        /// <summary>
        /// Initializes the width of the columns in the grid passed as arguements
        /// The relative width of the columns depends upon the relativity defined
        /// </summary>        
        public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance, Hashtable RelativeWidths)
        {
            // Each column whose name is a key in RelativeWidths gets that many whole percent of
            // the grid width. For example, 20 at 784 pixels gives 7 * 20 = 140. Other columns keep
            // their width.
            int count = gridInstance.TableDescriptor.Columns.Count ;           // No. of Columns
            int perColWidth;                                                            
            int pixelPerPercentage;
            int pixelsperCol;
            pixelPerPercentage = gridInstance.Size.Width / 100;    

            foreach (GridColumnDescriptor column in gridInstance.TableDescriptor.Columns)
            {
                string colName = column.GetName(); 
                if (RelativeWidths.Contains(colName))
                {
                    // The stored value is unboxed as int, so a non-int value throws. Nothing here
                    // catches it.
                    perColWidth = (int)RelativeWidths[colName];
                    pixelsperCol = pixelPerPercentage * perColWidth;
                    column.Width = pixelsperCol;
                }
            }
        }

        /// <summary>
        /// The overloaded function is used to set all colums the same width
        /// based on integer passed as parameter minWidth
        /// </summary>        

        public static void InitializeGridColumnsWidth(GridGroupingControl gridInstance, int minWidth)
        {
            // Same per-column share as the one-argument overload, multiplied by minWidth and
            // applied to every column without comparing. For example, 5 columns at 784 pixels with
            // minWidth 2 give 112 * 2 = 224.
            int count = gridInstance.TableDescriptor.Columns.Count + 1;                    //Total Columns
            int PerColWidth;
            PerColWidth = 100 / count;                                            //Basic % for the columns depending on their number
            int PixelPerPercentage;
            PixelPerPercentage = gridInstance.Size.Width / 100;                         //Number of Pixels for a a % of total width of the grid
            int PixelsperCol = PixelPerPercentage * PerColWidth;                    //Number of pixels for a Column
            foreach (GridColumnDescriptor column in gridInstance.TableDescriptor.Columns)
            {
                column.Width = PixelsperCol * minWidth; //Update the Column Width                   
            }
        }


        /// <summary>
        /// Applies view style on the grid passed as parameter
        /// Somewhat dirty implementation : Moreover rarely used
        /// </summary>        
        public static void ApplyViewStyleOnGrid(GridGroupingControl gridGroupControl, GridTableDescriptor gridTableDescriptor)
        {
            // The grid and descriptor are kept in static fields, and the style handler is
            // subscribed. Calling this again for the same grid adds a second subscription.
            _gridGroupingControl = gridGroupControl;            
            _gridTableDescriptor = gridTableDescriptor;
            gridGroupControl.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridGroupControl_QueryCellStyleInfo); 
        }

        private static void gridGroupControl_QueryCellStyleInfo(object sender, GridTableCellStyleInfoEventArgs e)
        {
            // Only real rows whose display element is a record row are styled. Other elements keep
            // the grid's style.
            if (e.TableCellIdentity.RowIndex != -1)
            {
                if (e.TableCellIdentity.DisplayElement is GridRecordRow)
                {
                    // The check reads ReadOnlyAccess from the record's bound BaseObject. Records
                    // bound to other types are not styled.
                    BaseObject obj = e.TableCellIdentity.DisplayElement.ParentRecord.GetData() as BaseObject;
                    if (obj != null)
                    {
                        if (obj.ReadOnlyAccess == true)
                        {
                            // This condition styles the record field cells of rows whose object
                            // has ReadOnlyAccess set, graying them and making them read-only.
                            if (e.TableCellIdentity.ColIndex > 0)
                            {
                                // The filter bar, caption, column header and record row header
                                // cells are left unstyled, even on a read-only record row.
                                if (e.Style.CellType != "FilterBarCell" &&
                                    e.TableCellIdentity.TableCellType != GridTableCellType.CaptionCell &&
                                    e.TableCellIdentity.TableCellType != GridTableCellType.ColumnHeaderCell &&
                                    e.TableCellIdentity.TableCellType != GridTableCellType.RecordRowHeaderCell)
                                {
                                    e.Style.Interior = new BrushInfo(Syncfusion.Drawing.PatternStyle.None, System.Drawing.SystemColors.WindowText, System.Drawing.Color.LightGray);
                                    e.Style.ReadOnly = true;

                                }
                            }
                        }
                    }
                }
            }
        }

        private static void gridInstance_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            // The style of the clicked cell decides whether the click goes on to the grid's
            // default handling.
            Syncfusion.Windows.Forms.Grid.Grouping.GridTableCellStyleInfo cell = e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex];

            // Setting Cancel stops the click on formula-typed cells, so their computed values
            // cannot be entered from a click.
            if (cell.CellValueType == typeof(BELLATORFormula))
            {
                e.Inner.Cancel = true;
            }
            else
            {
                if (cell.TableCellIdentity.Column != null)
                {
                    // Columns whose header matches the localized "SID_INTERFACEUOM" or
                    // "SID_HISTUOM" header text also refuse clicks. The match is on header text,
                    // so renaming those headers changes the behavior.
                    if (cell.TableCellIdentity.Column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_INTERFACEUOM") || cell.TableCellIdentity.Column.HeaderText == BELLATORHeaderText.GetHeaderString("SID_HISTUOM"))
                    {
                        e.Inner.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set by ApplyViewStyleOnGrid. Being static, they hold only the most recent grid and
        /// descriptor.
        /// </summary>
        private static GridTableDescriptor _gridTableDescriptor = null;
        private static GridGroupingControl _gridGroupingControl = null;

        private static GridTableDescriptor _gridTableDescriptor1 = null;
        private static GridGroupingControl _gridGroupingControl1 = null;


        private static ArrayList baseObjects = new ArrayList();
        #endregion

        /// <summary>
        /// Shared by every grid in the process. InsertNewRows, PasteSelection and DeleteRecords
        /// cast it to CustomCollection in their nested-table paths, so it must point at the current
        /// child collection before they run.
        /// </summary>
        public static IList sDataSource = null;
        /// <summary>
        /// The child key property name, written by GetDataSource and read by InsertNewRows.
        /// </summary>
        public static string relation = null;
        /// <summary>
        /// The string form of the current parent record's key, written by GetDataSource and
        /// assigned to new child items by InsertNewRows.
        /// </summary>
        public static string parentID = null;

        private static object _oCollection;

    }
}
