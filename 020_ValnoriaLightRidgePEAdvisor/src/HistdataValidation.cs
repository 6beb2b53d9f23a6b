/*
 * Builds an editing grid for the historian tag records that are missing required settings. The
 * constructor checks every record in BELLATORModel.HistDatas and keeps the failing ones in two
 * places: a list sorted by HistTag and a table keyed by HistTagUID. It then lays out one grid row
 * per failing record and one column per property in absoluteFields, showing foreign-key properties
 * as combo boxes or a level tree. Two lists line up with the grid: ColInfo[row] gives the record's
 * HistTagUID and RowInfo[col] gives the property name. Each event handler resolves its cell
 * through them, then reads or writes the property by reflection on records from
 * BELLATORModel.HistDatas; changing a UOM type also resets the dependent unit cells in that row.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Reflection;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.MessageDispatcher;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using MessageLogger = Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Lists the tags from BELLATORModel.HistDatas that lack required settings, one tag per grid row and
	/// one setting per grid column, and writes edits straight back to the shared BELLATORHistData
	/// objects.
	/// </summary>
	public class HistdataValidation : System.Windows.Forms.Form
	{
	    /// <summary>
	    /// Public instance properties declared directly on the item type of the collection passed
	    /// to the constructor; initializeData searches them by name for
	    /// SymForeignKeyFieldAttribute. BindingFlags.DeclaredOnly leaves inherited properties out.
	    /// </summary>
	    PropertyInfo[] props;

        /// <summary>
        /// The shared record collection from BELLATORModel; every record in it is run through
        /// CheackForValidation.
        /// </summary>
        private BELLATORHistDatas _histDatas = null;
        /// <summary>
        /// Records that failed at least one check, sorted by HistTag; this order decides which grid
        /// row each record gets, starting at row 1.
        /// </summary>
        private BELLATORHistDatas _histDatasValidateFalied = new BELLATORHistDatas();
        /// <summary>
        /// Maps HistTagUID to the failing BELLATORHistData, so a grid row can be resolved from ColInfo
        /// back to its object.
        /// </summary>
        private Hashtable _histHash = new Hashtable();

        /// <summary>
        /// Copy of the grid's RowCount, taken when the grid is created.
        /// </summary>
        int ROW_COUNT;
        /// <summary>
        /// One RowHeaderInfo per grid column, indexed by column number: index 0 is the placeholder
        /// for the header column added by createGrid, and index k holds the property name shown in
        /// column k.
        /// </summary>
        ArrayList RowInfo = new ArrayList();
        /// <summary>
        /// Property names in column order; column k shows absoluteFields[k - 1].
        /// </summary>
        ArrayList absoluteFields = new ArrayList();
        /// <summary>
        /// One ColomnHeaderInfo per grid row, indexed by row number: index 0 is the header-row
        /// placeholder with ID "1", and index r holds the HistTagUID of the record in row r, which
        /// is the key into _histHash.
        /// </summary>
        ArrayList ColInfo = new ArrayList();
        /// <summary>
        /// Total column count including header column 0, so 13 property columns; it has to grow
        /// together with absoluteFields.
        /// </summary>
        int COL_COUNT = 14;

        /// <summary>
        /// Per-cell flag set in initializeData when the current property carries
        /// SymForeignKeyFieldAttribute; every branch that acts on it clears it again, so it never
        /// carries over to the next cell.
        /// </summary>
        bool _isFkField = false;
        /// <summary>
        /// Plant levels loaded from the database in the constructor.
        /// </summary>
        private BELLATORLevels _levels;
        /// <summary>
        /// Application object read from the AppDomain slot "AppObject"; its DBManagerObj fills the
        /// level, configuration and measurement-system collections.
        /// </summary>
        private BELLATORApp  _app;
        /// <summary>
        /// Project configurations; gridControl1_CurrentCellCloseDropDown reads the first entry when
        /// it applies a changed dropdown value, so at least one must be loaded by then.
        /// </summary>
        private BELLATORProjectConfigurations _bellatorProjConfigs;
        /// <summary>
        /// Measurement system definitions used to map a chosen UOM type to the project's locale
        /// unit when a dropdown value changes.
        /// </summary>
        private BELLATORMeasurementSystemDefinitions _bellatorMeasSystemDefs;

		private GridControl gridControl1;
		private System.Windows.Forms.Panel panel2;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Takes the collection whose ItemType supplies the property metadata for foreign-key
		/// lookups; the records themselves come from BELLATORModel.HistDatas, not from cc.
		/// </summary>
		public HistdataValidation(CustomCollection cc)
		{
            // Any exception during the build is logged and swallowed, so the constructor returns
            // normally, possibly with a partly built grid; the progress indicator is closed in
            // finally in both cases.
            try
            {
            InitializeComponent();
            BELLATORWaitWindowUtility.ShowPogressIndicator(this.Text);
            // Cast with as, so a missing or differently typed "AppObject" leaves _app null, and
            // the PopulateCollection call below then throws into the catch block.
            _app = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
            _histDatas = BELLATORModel.HistDatas;
         
            // Fills _histDatasValidateFalied and _histHash; this must run before the grid is
            // sized, because the row count comes from the failing list.
            foreach (BELLATORHistData lhd in _histDatas)
            {
                CheackForValidation(lhd);
            }
            // Sorting after all the adds fixes the row order by HistTag; _histHash is keyed by UID
            // and does not depend on order.
            _histDatasValidateFalied.SortColumn = "HistTag";
            _histDatasValidateFalied.Sort();

            if (_levels != null)
                _levels.Clear();

            _levels = new BELLATORLevels();
            _app.DBManagerObj.PopulateCollection(_levels,false);

            // Get Properties for cc ItemType
            props = cc.ItemType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

            // Equals the number of failing records; with none, the grid has only its header row.
            int rowCount = getGridRowCount();

            // Create the grid.
            createGrid(rowCount, COL_COUNT);

            // Create a control for editing DropDownGrid style cells
            this.gridControl1.CellModels.Add("DropDownTree", new PlantLevelUserFormTreeControl(
                this.gridControl1.Model, new PlantLevelTreeControlStructure()));

            // Order matters here. createGrid has already put the index-0 placeholders into RowInfo
            // and ColInfo, so the entries added next line up with grid indices. absoluteFields
            // must be filled before initializeColHeader reads it, and both lists must be complete
            // before initializeData walks them.
            fillAbsoluteFiledList();
            // Initialize the grid with the data
            initializeRowHeader();
            initializeColHeader();
            // Reads each displayed value from the records in _histHash, so the validation pass
            // must already have filled that table.
            initializeData();
            // Loaded after the grid is filled; of the methods here, only the dropdown-close
            // handler uses these collections.
            initDataSource();
            // Attached after the grid is filled, so the writes made by initializeData happen
            // before this handler is registered.
            this.gridControl1.Model.SaveCellInfo += new GridSaveCellInfoEventHandler(Model_SaveCellInfo);
        }
            catch (Exception ex)
            {
                // The exception text goes only to the log; nothing is shown to the user.
                MessageLogger.Logger.LogMessage(typeof(HistdataValidation), "Validation Load: " + ex, Logger.Level.ERROR);
            }
            finally
            {
                BELLATORWaitWindowUtility.EndProgressIndicator();
            }
        }

        /// <summary>
        /// Handles grid writes to DropDownTree cells, which initializeData assigns only to the
        /// PlantUnit column. The cell value is a level ID: the handler shows the level's name as
        /// the cell text and stores the ID on the record. Example: picking a level whose LevelID is
        /// "L7" for a tag with an empty PlantUnit gives a dbValue of "", which differs from "L7",
        /// so the cell turns white and PlantUnit becomes "L7". Picking the level already stored
        /// changes nothing.
        /// </summary>
        private void Model_SaveCellInfo(object sender, GridSaveCellInfoEventArgs e)
        {

            // Cells of every other type are ignored here and reach the record through the
            // validating and dropdown handlers instead.
            if (e.Style.CellType.Equals("DropDownTree"))
            {
                string id = (e.Style.CellValue).ToString();
                if (!id.Equals("") && id != null)
                {

                    GridModel gm = sender as GridModel;
                    string oldValue = gridControl1.CurrentCell.Renderer.ControlValue == null ? "" : (gridControl1.CurrentCell.Renderer.ControlValue).ToString();
                    // Levels come from BELLATORModel.ChildModel, not from the _levels copy loaded
                    // in the constructor.
                    BELLATORLevels Levels = BELLATORModel.ChildModel.Levels;
                    BELLATORLevel Level = Levels.getLevelByLevelID(id);
                    e.Style.FormattedText = Level.Name;
                    string newValue = Level.LevelID;
                    string newValueText = Level.Name;
                    int intRw = e.RowIndex;
                    int intCol = e.ColIndex;

                    // ColInfo is indexed by row and RowInfo by column, so this pair resolves the
                    // cell to a HistTagUID and a property name.
                    ColomnHeaderInfo chi = ColInfo[intRw] as ColomnHeaderInfo;
                    RowHeaderInfo rhi = RowInfo[intCol] as RowHeaderInfo;

                    string histTagID = chi.ID;
                    string propName = rhi.PropertyName;
                    object HistTaghash = _histHash[histTagID];
                    // The record to write is looked up again by UID in BELLATORModel.HistDatas.
                    BELLATORHistData _bellatorHistData = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(histTagID);

                    // The current value is read from the hashed object, while the new value is
                    // written to the object from BELLATORModel; the comparison treats null as an empty
                    // string.
                    string dbValue = _bellatorHistData.GetType().GetProperty(propName).GetValue(HistTaghash, null) == null ? "" : _bellatorHistData.GetType().GetProperty(propName).GetValue(HistTaghash, null).ToString();

                    if (!newValue.Equals(dbValue))
                    {
                        // Blue is used only when the level found has an empty LevelID; in that
                        // case the record is left unchanged.
                        if (!(newValue.Equals("")))
                        {
                            e.Style.BackColor = Color.White;
                            _bellatorHistData.GetType().GetProperty(propName).SetValue(_bellatorHistData, newValue, null);
                        }
                        else
                        {
                            e.Style.BackColor = Color.Blue;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Fixes the order of the 13 property columns: column 1 is CalibrationFactor and column 13
        /// is FilterSelection. HistUnits and FilterSelection are shown even though
        /// CheackForValidation does not test them. Each call appends the names again, so it runs
        /// only once per form.
        /// </summary>
        private void fillAbsoluteFiledList()
        {
            absoluteFields.Add("CalibrationFactor");
            absoluteFields.Add("HistUnits");
            absoluteFields.Add("UOMTypeID"); 
            absoluteFields.Add("InterfaceUnits");
            absoluteFields.Add("PlantUnit");
            absoluteFields.Add("MeasType");
            absoluteFields.Add("OffConditionSubstituteValue");
            absoluteFields.Add("OnOffThresholdLowerLimit");
            absoluteFields.Add("OnOffThresholdUpperLimit");
            absoluteFields.Add("ServerID");
            absoluteFields.Add("ValidRangeLowerLimit");
            absoluteFields.Add("ValidRangeUpperLimit");
            absoluteFields.Add("FilterSelection");
        }

        //Method for initialize grid
        private void createGrid(int rowCount, int colCount)
        {
            // ColCount counts the columns after header column 0, so 13 gives columns 0 through 13:
            // the header column plus one column per absoluteFields entry.
            gridControl1.ColCount = COL_COUNT - 1;
            gridControl1.RowCount = rowCount;
            gridControl1.NumberedRowHeaders = false;

            gridControl1.ExcelLikeSelectionFrame = true;
            gridControl1.Properties.BackgroundColor = Color.White;

            // Top-left corner cell, above the column of tag names.
            gridControl1[0, 0].Text = "Hist Tag";

            // These placeholders at index 0 of RowInfo and ColInfo stand for the header column and
            // the header row, so later list indices equal grid column and row numbers.
            RowHeaderInfo rhi = new RowHeaderInfo();
            rhi.PropertyName = "Properties";
            RowInfo.Add(rhi);

            ColomnHeaderInfo chi = new ColomnHeaderInfo();
            chi.ID = "1";
            chi.ObjectType = null;
            ColInfo.Add(chi);
            // Width of the tag-name column; initializeColHeader gives the property columns the
            // same width.
            gridControl1.ColWidths[0] = 150;

            this.ROW_COUNT = gridControl1.RowCount;
        }

        //Initialize row header
        private void initializeRowHeader()
        {

            // The loop variable is used as the grid row. Row counter + 1 gets the tag name in
            // column 0, and ColInfo[counter + 1] gets its HistTagUID. Example: with failing tags
            // sorted as A, B, row 1 shows A and row 2 shows B.
            int colIndex = 1;
            for (int counter = 0; counter < _histDatasValidateFalied.Count; counter++)
            {
                ColomnHeaderInfo chi = new ColomnHeaderInfo();
                chi.ID = _histDatasValidateFalied[counter].HistTagUID;
                chi.ObjectType = _histDatasValidateFalied[counter].TypeOfObject;
                gridControl1[colIndex, 0].Text = _histDatasValidateFalied[counter].HistTag;
                ColInfo.Add(chi);
                colIndex++;
            }
        }

        //Initialize column header
        private void initializeColHeader()
        {
            // Writes each property name into header row 0 at column counter + 1 and appends its
            // RowHeaderInfo, so RowInfo[k] names the property in column k.
            int colIndex = 1;
            for (int counter = 0; counter < absoluteFields.Count; counter++)
            {
                RowHeaderInfo rhi = new RowHeaderInfo();
                rhi.PropertyName = absoluteFields[counter].ToString();
                gridControl1[0, colIndex].Text = absoluteFields[counter].ToString();
                gridControl1[0, colIndex].WrapText = false;
                gridControl1.ColWidths[colIndex] = 150;
                RowInfo.Add(rhi);
                colIndex++;
            }
        }
       
        //Initialize data
        private void initializeData()
        {
            //Get the foreign key field attributes           
            CustomCollection custCollection = null;
            // These three values are declared outside the loops and keep the last foreign-key
            // property's settings; they are read only inside the _isFkField branch of the same
            // cell that set them.
            string valueMember = "";
            string displayMember = "";

            // The outer loop walks grid rows, one per failing tag, from 1 to skip the header
            // placeholder; the inner loop walks the property columns from 1.
            for (int colIndex = 1; colIndex < ColInfo.Count; colIndex++)
            {
                ColomnHeaderInfo chi = ColInfo[colIndex] as ColomnHeaderInfo;
                string id = chi.ID;
                
                for (int i = 1; i < RowInfo.Count; i++)
                {
                    RowHeaderInfo rhi = RowInfo[i] as RowHeaderInfo;
                    string propertyName = rhi.PropertyName;
                    // Linear search for the property by name. The first name match ends the search
                    // whether or not it has the attribute, and a name not found in props leaves
                    // the cell as plain text.
                    for (int counter = 0; counter < props.Length; counter++)
                    {
                        PropertyInfo pi = props[counter];
                        if (pi.Name == propertyName)
                        {
                            SymForeignKeyFieldAttribute[] attributes;
                            attributes = (SymForeignKeyFieldAttribute[])pi.GetCustomAttributes(typeof(SymForeignKeyFieldAttribute), false);
                            if (attributes.Length > 0)
                            {
                                SymForeignKeyFieldAttribute fkAttribute = attributes[0];
                                // Copy of the referenced collection from BELLATORModel, used as
                                // the combo or tree data source; DisplayMemeber and ValueMemeber
                                // name the fields that are shown and stored.
                                custCollection = BELLATORModel.GetObjectCopy(fkAttribute.CollectionType);
                                displayMember = fkAttribute.DisplayMemeber;
                                valueMember = fkAttribute.ValueMemeber;
                                _isFkField = true;
                                break;
                            }
                            break;
                        }
                    }    

                    // Both variables refer to the same hashed record; _HistData gives typed access
                    // to UOMTypeID for the unit columns.
                    BELLATORHistData _HistData = _histHash[id] as BELLATORHistData;
                    object measurementPoint = _histHash[id];

                    // Read by reflection on the record's runtime type; null becomes "".
                    string _val = measurementPoint.GetType().GetProperty(propertyName).GetValue(measurementPoint, null) == null ? "" : measurementPoint.GetType().GetProperty(propertyName).GetValue(measurementPoint, null).ToString();

                    // Empty values are marked light blue so the missing settings stand out; later
                    // steps can replace this colour in foreign-key and UOM columns.
                    if (_val != "")
                    {
                        gridControl1[colIndex, i].Text = _val;
                        gridControl1[colIndex, i].BackColor = System.Drawing.Color.White;

                    }
                    else
                    {
                        gridControl1[colIndex, i].Text = "";
                        gridControl1[colIndex, i].BackColor = System.Drawing.Color.LightBlue;
                    }

                    if (_isFkField)
                    {
                        rhi.IsFkField = true;
                        // The unit columns depend on the record's UOMTypeID, with three cases. If
                        // the type is found and has at least one UOM, the cell becomes a combo
                        // bound to the foreign-key collection. If the type is found but has no
                        // UOMs, the combo shows "No Uom(s) defined" in blue, replacing any stored
                        // text, and gets no data source. If the type is not found, the cell is the
                        // bound combo again.
                        if (propertyName == "HistUnits" || propertyName == "InterfaceUnits" )
                        {
                            string _uomTypeID = _HistData.UOMTypeID;
                            LRRUOMType _uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(_uomTypeID);
                            if (_uomType != null)
                            {
                                LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(_uomType.UOMTypeID);
                                if (uoms.Count > 0)
                                {
                                    this.gridControl1.Model[colIndex, i].CellType = "ComboBox";
                                    this.gridControl1.Model[colIndex, i].DisplayMember = displayMember;
                                    this.gridControl1.Model[colIndex, i].ValueMember = valueMember;
                                    this.gridControl1.Model[colIndex, i].DataSource = custCollection;
                                    this.gridControl1.Model[colIndex, i].ExclusiveChoiceList = false;
                                    _isFkField = false;
                                }
                                else
                                {
                                    gridControl1[colIndex, i].CellType = "ComboBox";
                                    gridControl1[colIndex, i].Text = "No Uom(s) defined";
                                    this.gridControl1.Model[colIndex, i].DisplayMember = displayMember;
                                    this.gridControl1.Model[colIndex, i].ValueMember = valueMember;
                                    gridControl1[colIndex, i].TextColor = Color.Blue ;
                                    gridControl1[colIndex, i].BackColor = Color.White;
                                    this.gridControl1.Model[colIndex, i].ExclusiveChoiceList = false;
                                    _isFkField = false;
                                }
                            }
                            else
                            {
                                this.gridControl1.Model[colIndex, i].CellType = "ComboBox";
                                this.gridControl1.Model[colIndex, i].DisplayMember = displayMember;
                                this.gridControl1.Model[colIndex, i].ValueMember = valueMember;
                                this.gridControl1.Model[colIndex, i].DataSource = custCollection;
                                this.gridControl1.Model[colIndex, i].ExclusiveChoiceList = false;
                                _isFkField = false;
                            }
                        }
                        else if (propertyName.ToUpper().Equals("PLANTUNIT"))
                        {
                            this.gridControl1.Model[colIndex, i].CellType = "DropDownTree";
                            string tmp = (this.gridControl1.Model[colIndex, i].CellValue).ToString();
                            if (!tmp.Equals("") && tmp != null)
                            {
                                BELLATORLevel lvl = BELLATORModel.ChildModel.Levels.getLevelByLevelID(tmp);
                                this.gridControl1.Model[colIndex, i].FormattedText = lvl.Name;
                            }

                            this.gridControl1.Model[colIndex, i].DisplayMember = displayMember;
                            this.gridControl1.Model[colIndex, i].ValueMember = valueMember;
                            this.gridControl1.Model[colIndex, i].DataSource = custCollection;
                            _isFkField = false;
                            
                        }
                        else
                        {
                            this.gridControl1.Model[colIndex, i].CellType = "ComboBox";
                            this.gridControl1.Model[colIndex, i].DisplayMember = displayMember;
                            this.gridControl1.Model[colIndex, i].ValueMember = valueMember;
                            this.gridControl1.Model[colIndex, i].DataSource = custCollection;
                            this.gridControl1.Model[colIndex, i].ExclusiveChoiceList = false;
                            _isFkField = false;
                        }
                    }

                    // InterfaceUnits and UOMTypeID cells always get light green, overriding the
                    // light blue or white set above, whether or not they hold a value.
                    if (propertyName == "InterfaceUnits"  || propertyName == "UOMTypeID")
                    {
                        this.gridControl1.Model[colIndex, i].BackColor = System.Drawing.Color.FromArgb(204, 255, 204);
                    }


                }
            }
        }

        //Initialize datasource
        private void initDataSource()
        {
            if (_bellatorProjConfigs != null)
                _bellatorProjConfigs.Clear();

            if (_bellatorMeasSystemDefs != null)
                _bellatorMeasSystemDefs.Clear();

            // Both collections are filled from the database; gridControl1_CurrentCellCloseDropDown
            // uses the first project configuration's measurement system IDs to look up locale
            // units in the definitions.
            _bellatorProjConfigs = new BELLATORProjectConfigurations();
            _app.DBManagerObj.PopulateCollection(_bellatorProjConfigs, false);

            _bellatorMeasSystemDefs = new BELLATORMeasurementSystemDefinitions();
            _app.DBManagerObj.PopulateCollection(_bellatorMeasSystemDefs, false);
        }

        private int getGridRowCount()
        {
            // One grid row per failing record; the grid's RowCount and ROW_COUNT are set from
            // this.
            return _histDatasValidateFalied.Count;
        }

        /// <summary>
        /// Marks a record as failing when any required setting is null or empty; msg only serves as
        /// a non-empty flag, and its text is never used. Example: an empty CalibrationFactor and
        /// MeasType give "CalibrationFactor : MeasType", and an empty MeasType alone gives " :
        /// MeasType"; both cases add the record. A record with every tested field set passes and
        /// never appears in the grid.
        /// </summary>
        private void CheackForValidation( BELLATORHistData lhd)
        {
            string msg = "";
            string[] attributeNames = new string[1];
            attributeNames[0] = lhd.HistTag;

            if (lhd.CalibrationFactor == null || lhd.CalibrationFactor == "")
            {
                msg = "CalibrationFactor";
            }
                                              
            if (lhd.MeasType == null || lhd.MeasType == "")
            {
                msg += " : MeasType";
            }

            if (lhd.OffConditionSubstituteValue == null || lhd.OffConditionSubstituteValue == "")
            {  
                msg += " : OffConditionSubstituteValue";
            }
                                             
            if (lhd.OnOffThresholdLowerLimit == null || lhd.OnOffThresholdLowerLimit == "")
            {
                msg += " : OnOffThresholdLowerLimit";
            }

            if (lhd.OnOffThresholdUpperLimit == null || lhd.OnOffThresholdUpperLimit == "")
            {
            msg += " : OnOffThresholdUpperLimit";
            }
                                            
            if (lhd.PlantUnit == null || lhd.PlantUnit == "")
            {
                msg += " : PlantUnit";
            }
                                           
            if (lhd.ServerID==null || lhd.ServerID=="")
            {
               msg +=" : ServerID";
            }
                                       
            if (lhd.ValidRangeLowerLimit == null || lhd.ValidRangeLowerLimit == "")
            {
                msg += " : ValidRangeLowerLimit";
            }

            if (lhd.ValidRangeUpperLimit == null || lhd.ValidRangeUpperLimit == "")
            {
                msg += " : ValidRangeUpperLimit";
            }

            if (lhd.UOMTypeID == null || lhd.UOMTypeID == "")
            {
                msg += " : UomType";
            }

            // InterfaceUnits is required only when UOMTypeID is set, names a known UOM type that
            // is not EVV, and that type has at least one UOM. Whitespace-only InterfaceUnits
            // counts as empty here, unlike the other fields, which are compared with "" untrimmed.
            if (lhd.UOMTypeID != null && lhd.UOMTypeID != "")
            {
                LRRUOMType uomType = BELLATORModel.ChildModel.UomTypes.GetUOMTypeObjectFromID(lhd.UOMTypeID);
                if (uomType != null)
                {
                    if (!uomType.IsEVV)
                    {
                        LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomType.UOMTypeID);
                        if (uoms.Count > 0)
                        {
                            if (lhd.InterfaceUnits == null || lhd.InterfaceUnits.Trim() == "")
                            {
                                msg += " : InterfaceUnits";
                            }
                        }
                    }
                }
            }

            // A failing record goes into both the sorted list and the table. Hashtable.Add throws
            // on a null HistTagUID or one already present, which ends the build in the
            // constructor's catch block.
            if (msg != "")
            {
                this._histDatasValidateFalied.Add(lhd);
                this._histHash.Add(lhd.HistTagUID, lhd);
            }

        }
        
        //Methods for and events handling

        private void gridControl1_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            
            // Runs when a combo or tree dropdown closes. It applies the chosen key to the record
            // and, when the edited column is UOMTypeID, resets the dependent unit cells in the
            // same row.
            object measurementPoint = null;
            string valueMember = "";
            string id = "";
            string apparentUOMTypeID = "";

            // This local shadows the field; InitializeComponent attaches the handler to the form's
            // grid.
            GridControl gridControl1= sender as GridControl;

            int rowIndex = gridControl1.Model.CurrentCellInfo.RowIndex;
            int colIndex = gridControl1.Model.CurrentCellInfo.ColIndex;

            ColomnHeaderInfo chi = ColInfo[rowIndex] as ColomnHeaderInfo;
            RowHeaderInfo rhi = RowInfo[colIndex] as RowHeaderInfo;
            
            id = chi.ID;
            measurementPoint = _histHash[id];
            valueMember = rhi.PropertyName;

            BELLATORHistData mp = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(id);

            string newValue = gridControl1.CurrentCell.Renderer.ControlText.ToString();
            // ControlValue holds the chosen key; null becomes an empty string, which the check
            // below treats as no choice.
            string newValueKey = gridControl1.CurrentCell.Renderer.ControlValue == null ? "" : (gridControl1.CurrentCell.Renderer.ControlValue).ToString();

            // apparentUOMTypeID is the value the chosen key is compared with: ModelUOM for the two
            // unit columns, HistUOMTypeID for UOMTypeID, and "" for any other property, so for
            // other properties any non-empty choice counts as a change.
            if (valueMember == "InterfaceUnits" || valueMember == "HistUnits")
            {
                apparentUOMTypeID = mp.ModelUOM;
            }

            if (valueMember == "UOMTypeID")
            {
                apparentUOMTypeID = mp.HistUOMTypeID;
            }

            // Nothing is written when the chosen key is empty or equals apparentUOMTypeID.
            // Example: editing UOMTypeID and choosing the key already in HistUOMTypeID leaves the
            // record and the row unchanged.
            if (newValueKey.Trim() != "" && newValueKey != null)
            {

                if (newValueKey != apparentUOMTypeID)
                {
                    // Written by reflection to the record from BELLATORModel.HistDatas, before the
                    // dependent updates below.
                    mp.GetType().GetProperty(valueMember).SetValue(mp, newValueKey, null);
                    // measurementPoint is the hashed record for this row, so it is non-null for
                    // every row built from the failing list.
                    if (measurementPoint != null)
                    {
                        RelationalColumnConditions rcc = new RelationalColumnConditions();
                        // Applies the UOM filter conditions to the hashed record, using the new
                        // key, the previous comparison value and the property name.
                        rcc.ConditionApplyForFilterUOMbasedOnUomType(measurementPoint, newValueKey, apparentUOMTypeID, valueMember);

                        // First project configuration; its two measurement system IDs select the
                        // locale units for the new key.
                        BELLATORProjectConfiguration proj = _bellatorProjConfigs[0];
                        string strProjectUOMTypeID = _bellatorMeasSystemDefs.GetLocaleUOM(proj.MeasurementSystemCEID, newValueKey);
                        string strProjectUserInterfaceUOMTypeID = _bellatorMeasSystemDefs.GetLocaleUOM(proj.MeasurementSystemUserInterfaceID, newValueKey);
                        // The unit for the user-interface measurement system; if it is found, it
                        // becomes the new InterfaceUnits cell value below.
                        LRRUOM uom = BELLATORModel.ChildModel.UOMs.GetUOMObjectFromID(strProjectUserInterfaceUOMTypeID);
                        LRRUOMs uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(newValueKey);

                        int interfaceUOMsIndex = 0;
                        int histTimeIntervalUnitsIndex = 0;

                        // Only a UOMTypeID change locates and rewrites the unit columns. For other
                        // properties both indices stay 0, which makes the index checks in the
                        // brush section skip those cells.
                        if (valueMember == "UOMTypeID")
                        {
                            

                            // Scans header row 0 for the column titled InterfaceUnits over columns
                            // 0 through ColCount - 1; the index stays 0 if nothing matches.
                            for (int i = 0; i < this.gridControl1.ColCount; i++)
                            {
                                if (this.gridControl1[0, i].Text == "InterfaceUnits")
                                {
                                    interfaceUOMsIndex = i;
                                    break;
                                }
                            }

                            for (int i = 0; i < this.gridControl1.ColCount; i++)
                            {
                                if (this.gridControl1[0, i].Text == "HistUnits")
                                {
                                    histTimeIntervalUnitsIndex = i;
                                    break;
                                }
                            }

                            //Clear the hist ti units  when the uomtype is chnaged.
                            // the historian fail to write values if the historian time interval unit having values
                            // other than the set historian time interval unit as "Per Hist Snapshot" or "Engineering"
                            if (mp.MeasType != "C" && mp.MeasType != "N")
                            {
                                // With MeasType C or N this block is skipped, so HistUOMTypeID and
                                // the HistUnits cell keep their values.
                                this.gridControl1[rowIndex, histTimeIntervalUnitsIndex].CellValue = "";
                                this.gridControl1[rowIndex, histTimeIntervalUnitsIndex].FormattedText = "";
                                // Blue text marks an earlier "No Uom(s) defined" notice, so it is
                                // set back to black once the cell is cleared.
                                if (this.gridControl1[rowIndex, histTimeIntervalUnitsIndex].TextColor == System.Drawing.Color.Blue)
                                {
                                    this.gridControl1[rowIndex, histTimeIntervalUnitsIndex].TextColor = System.Drawing.Color.Black;
                                }
                                mp.GetType().GetProperty("HistUOMTypeID").SetValue(mp, newValueKey, null);
                            }


                            // Needs both the locale unit ID and its UOM object; otherwise the
                            // InterfaceUnits cell is emptied. Only the grid cell is set here; this
                            // method does not assign mp.InterfaceUnits.
                            if (uom != null && strProjectUserInterfaceUOMTypeID != null && strProjectUserInterfaceUOMTypeID.Trim() != "")
                            {
                                //Set the interface units to the project default when the uomtype is chnaged.
                                this.gridControl1[rowIndex, interfaceUOMsIndex].CellValue = strProjectUserInterfaceUOMTypeID;
                                this.gridControl1[rowIndex, interfaceUOMsIndex].FormattedText = uom.Name;
                                if (this.gridControl1[rowIndex, interfaceUOMsIndex].TextColor == System.Drawing.Color.Blue)
                                {
                                    this.gridControl1[rowIndex, interfaceUOMsIndex].TextColor = System.Drawing.Color.Black;
                                }
                            }
                            else
                            {
                                this.gridControl1[rowIndex, interfaceUOMsIndex].CellValue = "";
                                this.gridControl1[rowIndex, interfaceUOMsIndex].FormattedText = "";
                            }
                        }


                        //Set the brushes
                        string uomTypeVal = mp.UOMTypeID;
                        // Both values are read after the writes above, so they reflect the new UOM
                        // type.
                        string histUomTypeVal = mp.HistUOMTypeID;
                        if (uomTypeVal != null && uomTypeVal != "")
                        {
                            LRRUOMs mdlUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeVal);
                            // interfaceUOMsIndex is non-zero only after a UOMTypeID edit, so the
                            // notice appears only then.
                            if (mdlUOMs.Count == 0 && interfaceUOMsIndex != 0)
                            {
                                gridControl1[rowIndex, interfaceUOMsIndex].Text = "No Uom(s) defined";
                                gridControl1[rowIndex, interfaceUOMsIndex].TextColor = Color.Blue;
                            }
                            else if (mdlUOMs.Count != 0)
                            {
                                gridControl1[rowIndex, colIndex].Text = "";
                            }
                        }

                        // Shows the notice in HistUnits when the hist UOM type has no units and
                        // clears the cell text otherwise; the background is white in both cases.
                        if (histUomTypeVal != null && histUomTypeVal != "" && histTimeIntervalUnitsIndex != 0)
                        {
                            LRRUOMs chilUOMs = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(histUomTypeVal);
                            if (chilUOMs.Count == 0)
                            {
                                gridControl1[rowIndex, histTimeIntervalUnitsIndex].Text = "No Uom(s) defined";
                                gridControl1[rowIndex, histTimeIntervalUnitsIndex].TextColor = Color.Blue;
                                gridControl1[rowIndex, histTimeIntervalUnitsIndex].BackColor = Color.White;
                            }
                            else
                            {
                                gridControl1[rowIndex, histTimeIntervalUnitsIndex].Text = "";
                                gridControl1[rowIndex, histTimeIntervalUnitsIndex].BackColor = Color.White;
                            }
                        }



                    }
                }
            }
        }

        /// <summary>
        /// Runs after a cell's edit is accepted. When the shown text changed, it writes the
        /// editor's value to the record and then sets the background. Example: changing ServerID
        /// from empty to "S1" writes "S1" and turns the cell white. Clearing a text cell writes ""
        /// and keeps its colour. InterfaceUnits and UOMTypeID go back to light green either way.
        /// </summary>
        private void gridControl1_CurrentCellValidated(object sender, System.EventArgs e)
        {
            GridControl gridControl1 = sender as GridControl;
            int rowIndex = gridControl1.Model.CurrentCellInfo.RowIndex;
            int colIndex = gridControl1.Model.CurrentCellInfo.ColIndex;

            ColomnHeaderInfo chi = ColInfo[rowIndex] as ColomnHeaderInfo;
            RowHeaderInfo rhi = RowInfo[colIndex] as RowHeaderInfo;

            string id = chi.ID;
            object measurementPoint = _histHash[id];
            string propertyName = rhi.PropertyName;

            string oldText = gridControl1.Model[rowIndex, colIndex].FormattedText;
            string newText = gridControl1.CurrentCell.Renderer.ControlText.ToString();
            // A null ControlValue is treated as an empty string, as in the validating handler.
            string newValue = (gridControl1.CurrentCell.Renderer.ControlValue == null) ? "" : (gridControl1.CurrentCell.Renderer.ControlValue).ToString();
            
            // The comparison uses the stored formatted text, so a combo whose display text did not
            // change is not written, even if its key did.
            if (newText != oldText)
            {
                BELLATORHistData mp = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(id);
                // gridControl1_CurrentCellValidating makes the same reflective write.
                mp.GetType().GetProperty(propertyName).SetValue(mp, newValue, null);
                
                if (newValue != "" && (propertyName != "InterfaceUnits" && propertyName != "UOMTypeID"))
                {
                    // Set the color to white
                    gridControl1[rowIndex, colIndex].BackColor = Color.White;
                }
                else if(propertyName == "InterfaceUnits" || propertyName == "UOMTypeID")
                {
                    gridControl1[rowIndex, colIndex].BackColor = Color.FromArgb(204, 255, 204);
                }
            }

        }

        /// <summary>
        /// Before a unit list opens, rebinds the cell to the UOMs of the record's current type:
        /// InterfaceUnits uses UOMTypeID and HistUnits uses HistUOMTypeID. This way the choices
        /// follow a UOM type changed earlier in the grid. An empty list is still bound, and a
        /// message box reports it; an empty type, or a null UOM list, leaves the binding set by
        /// initializeData.
        /// </summary>
        private void gridControl1_CurrentCellShowingDropDown(object sender, GridCurrentCellShowingDropDownEventArgs e)
        {

            GridControl gridControl1 = sender as GridControl;
            int rowIndex = gridControl1.Model.CurrentCellInfo.RowIndex;
            int colIndex = gridControl1.Model.CurrentCellInfo.ColIndex;

            ColomnHeaderInfo chi = ColInfo[rowIndex] as ColomnHeaderInfo;
            RowHeaderInfo rhi = RowInfo[colIndex] as RowHeaderInfo;
            
            string propertyName = rhi.PropertyName;
            string id = chi.ID;

            object measurementPoint = _histHash[id];
            BELLATORHistData mp = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(id);
            string uomTypeValue = mp.UOMTypeID;
            string histuomTypeValue = mp.HistUOMTypeID;
            LRRUOMs uoms;

            if (propertyName == "InterfaceUnits" )
            {
                if (uomTypeValue != null && uomTypeValue.Trim() != "")
                {
                    uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(uomTypeValue);

                    if (uoms != null)
                    {
                        gridControl1[rowIndex, colIndex].DataSource = uoms;
                        
                        if (uoms.Count == 0)
                        {
                            BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            if ( propertyName == "HistUnits")
            {
                if (histuomTypeValue != null && histuomTypeValue.Trim() != "")
                {
                    uoms = BELLATORModel.ChildModel.GetUOMsFromUOMTypeID(histuomTypeValue);

                    if (uoms != null)
                    {
                        gridControl1[rowIndex, colIndex].DataSource = uoms;
                        
                        if (uoms.Count == 0)
                        {
                            BELLATORMessagBox.ShowMessage("SID_UOMNOTDEFINED", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the editor's value to the record whenever the shown text differs from the stored
        /// formatted text. It never sets e.Cancel, so no edit is rejected here.
        /// </summary>
        private void gridControl1_CurrentCellValidating(object sender, CancelEventArgs e)
        {
            GridControl gridControl1 = sender as GridControl;
            int rowIndex = gridControl1.Model.CurrentCellInfo.RowIndex;
            int colIndex = gridControl1.Model.CurrentCellInfo.ColIndex;

            ColomnHeaderInfo chi = ColInfo[rowIndex] as ColomnHeaderInfo;
            RowHeaderInfo rhi = RowInfo[colIndex] as RowHeaderInfo;

            string id = chi.ID;
            object measurementPoint = _histHash[id];
            string propertyName = rhi.PropertyName;

            string oldText = gridControl1.Model[rowIndex, colIndex].FormattedText;
            string newText = gridControl1.CurrentCell.Renderer.ControlText.ToString();
            string newValue = (gridControl1.CurrentCell.Renderer.ControlValue == null) ? "" : (gridControl1.CurrentCell.Renderer.ControlValue).ToString();

            if (newText != oldText)
            {
                BELLATORHistData mp = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(id);
                mp.GetType().GetProperty(propertyName).SetValue(mp, newValue, null);
            }
        }

        /// <summary>
        /// Marks the Delete key as handled in the current cell so the grid does not act on it.
        /// </summary>
        private void gridControl1_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// In ComboBox cells, key presses are marked as handled, so typed characters are not
        /// entered and values come only from the list.
        /// </summary>
        private void gridControl1_CurrentCellKeyPress(object sender, KeyPressEventArgs e)
        {
            GridControl gridControl1 = sender as GridControl;

            if (gridControl1[gridControl1.CurrentCell.RowIndex, gridControl1.CurrentCell.ColIndex].CellType == "ComboBox")
                e.Handled = true;

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistdataValidation));
            this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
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
            this.gridControl1.Size = new System.Drawing.Size(853, 381);
            this.gridControl1.SmartSizeBox = false;
            this.gridControl1.TabIndex = 1;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControl1_CurrentCellKeyPress);
            this.gridControl1.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.gridControl1_CurrentCellCloseDropDown);
            this.gridControl1.CurrentCellValidating += new System.ComponentModel.CancelEventHandler(this.gridControl1_CurrentCellValidating);
            this.gridControl1.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_CurrentCellKeyDown);
            this.gridControl1.CurrentCellShowingDropDown += new Syncfusion.Windows.Forms.Grid.GridCurrentCellShowingDropDownEventHandler(this.gridControl1_CurrentCellShowingDropDown);
            this.gridControl1.CurrentCellValidated += new System.EventHandler(this.gridControl1_CurrentCellValidated);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(853, 381);
            this.panel2.TabIndex = 4;
            // 
            // HistdataValidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 381);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HistdataValidation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "SID_HIST_DATA_VALIDATION";
            this.Text = "HistdataValidation";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
