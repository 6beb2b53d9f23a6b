/*
 * Loads execution-engine models and model configurations from the database, opens each model's
 * workbook through the Excel wrapper, and turns the workbook's named ranges into per-model
 * structures: equipments, equipment sections, cell references, grouped-property sections and
 * data-array sections. Initialize runs internalInitialize on a delegate call while pumping the UI
 * message loop, then returns its result. internalInitialize writes the named ranges into a cache
 * file when that file is missing, reads the file back, and passes its lines to
 * SegregateNameRangesForModels, which creates equipments, calls LoadModelEquipmentSections to
 * attach sections to them, and then parses the remaining range kinds; ProcessModel then sizes each
 * equipment section's data array and maps its headers to column indexes. All of this state lives
 * in static fields, so models, opened workbooks and parsed ranges from an earlier call stay in
 * place for later calls.
 */
using System;
using System.Collections ;
using System.IO ;

using Fenvevel.Utils;

using Valnoria.Utils;
using Valnoria.Utils.HeaderDispatcher;
using Valnoria.Database;

using Valnoria.BusinessObjects;
using Valnoria.Globals;

using Valnoria.LightRidge.BusinessObjects ;
using Valnoria.LightRidge.ExcelWrapper ;

using Valnoria.LightRidge.ExecutionEngine;

using Valnoria.Utils.MessageLogger;
using System.Windows.Forms;

using MessageLogger = Valnoria.Utils.MessageLogger;
using Level = Valnoria.Utils.MessageLogger.Logger.Level;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    /// <summary>
    ///     This Class will provide the Executionengine model information to the
    ///     ExecutionEngine.
    /// </summary>
    public class LRREEModel
    {
        /// <summary>
        /// Execution-engine models filled from the database; internalInitialize sorts them by
        /// SequenceID and walks them to register models and open their workbooks.
        /// </summary>
        private static BELLATORExecutionEngineModels _eeModel = new BELLATORExecutionEngineModels();

        /// <summary>
        /// Model configurations filled from the database; the ModelConfigs setter replaces this
        /// shared instance outright.
        /// </summary>
        private static BELLATORModelConfigurations _modelConfigsObj = new BELLATORModelConfigurations();

        /// <summary>
        /// Models keyed by their ID, filled only for models whose workbook file exists; every
        /// parser looks a model up here with the ID taken from a named range, and a range whose ID
        /// is not found is skipped.
        /// </summary>
        private static Hashtable _modelHash = new Hashtable();

        private static ArrayList _opendWorkBook = new ArrayList();

        /// <summary>
        /// Names of workbooks already opened; each workbook is opened and its ranges collected once
        /// even when several models share it, and because the list is static this holds across
        /// repeated Initialize calls too.
        /// </summary>
        private static ArrayList _processedWorkBookList = new ArrayList();
        public LRREEModel()
        {
        }

        /// <summary>
        /// Shared configuration collection, filled by internalInitialize.
        /// </summary>
        public static BELLATORModelConfigurations ModelConfigs
        {
            get{ return _modelConfigsObj; }
            set{ _modelConfigsObj = value; }
        }

        /// <summary>
        /// Shared model collection, filled and sorted by internalInitialize.
        /// </summary>
        public static BELLATORExecutionEngineModels EEModel
        {
            get{ return _eeModel ; }
        }

        /// <summary>
        /// Sets every element to null by walking both dimensions up to GetUpperBound, and always
        /// returns true; for an array with a zero-length dimension the upper bound is -1, so the
        /// loops do nothing.
        /// </summary>
        private static bool InitializeNullValuesForObjectArray(object[,] array)
        {
            int upperRow = array.GetUpperBound(0);
            int upperColumn = array.GetUpperBound(1);

            for (int row = 0; row <= upperRow; row++)
            {
                for (int col = 0; col <= upperColumn; col++)
                {
                    array[row, col] = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Has the same signature as internalInitialize, so that method can be run through
        /// BeginInvoke and EndInvoke.
        /// </summary>
        private delegate bool ModelInitializeDel(DBManager dbManager, SymExcelWrapper symExcelWrapper, bool returnStatus);

		/// <summary>
		/// Initializes the Modelconfigurations from the DBManager.
		/// </summary>
		/// <param name="dbManager">Type: DBManager.
		/// dbManager.</param>
		/// <param name="symExcelWrapper">Type: SymExcelWrapper.
		/// symExcelWrapper.</param>
		public static bool Initialize(DBManager dbManager, SymExcelWrapper symExcelWrapper)
        {
            // Wraps internalInitialize so it can run asynchronously while this thread keeps the
            // user interface alive.
            ModelInitializeDel dlg = new ModelInitializeDel(internalInitialize);
            bool output = false;
            // No callback or state object is passed, so completion is detected by polling the
            // IAsyncResult below.
            IAsyncResult res = dlg.BeginInvoke(dbManager, symExcelWrapper, output, null, null);
            // Application.DoEvents processes pending window messages on each pass, so forms keep
            // repainting while the load runs; the calling thread does not return until the load
            // has finished.
            while (!res.IsCompleted)
            {
                Application.DoEvents();
            }
            // EndInvoke returns internalInitialize's bool and rethrows any exception that escaped
            // it.
            output = dlg.EndInvoke(res);

            return output;
        }

        /// <summary>
        /// Returns true when the load completes, including the case where the cache holds no named
        /// ranges (only a warning is logged), and false when an exception is caught, after deleting
        /// a partly written cache file.
        /// </summary>
        public static bool internalInitialize(DBManager dbManager, SymExcelWrapper symExcelWrapper, bool resultStatus)
		{
            // Non-null only while this call is creating the cache file; the catch block relies on
            // that to know a partial file exists.
            StreamWriter streamWriter = null;

            try
            {
                // True means the cache file already exists and its contents are reused, so named
                // ranges are not read from the workbooks; it is set to false below when the file
                // must be created.
                bool autoGenerateTheFile = true;


                dbManager.PopulateCollection(_eeModel, false);
                dbManager.PopulateCollection(_modelConfigsObj);

                // Ascending SequenceID order decides the order in which models are registered and
                // workbooks are opened.
                _eeModel.SortColumn = "SequenceID";
                _eeModel.SortingOrder = Valnoria.BusinessObjects.GenericComparer.SortOrder.Ascending;
                _eeModel.Sort();
                SymExcelWrapper symExcelWrapper1 = symExcelWrapper;

                //********************** GENERATE TEMP FILE ***********
             
                string tempFileName = dbManager.DatabaseInfo.DatabaseName;
                // The cache file name is built from the lower-cased database name, one output
                // character per input character.
                string modifiFileName = "";

                char[] charArr = tempFileName.ToLower().ToCharArray();

                // A 36-entry table: the letters a to z (character codes 97 to 122) followed by the
                // digits 0 to 9 (codes 48 to 57).
                ArrayList alphaBetList = new ArrayList();

                for (int i = 97; i < 123; i++)
                {
                    alphaBetList.Add(Convert.ToChar(i));
                }
                for (int i = 48; i < 58; i++)
                {
                    alphaBetList.Add(Convert.ToChar(i));
                }

                for (int i = 0; i < charArr.Length; i++)
                {
                    char c = charArr[i];
                    int num = Convert.ToInt32(c);
                    // Each character code is shifted by 5 and wrapped into the table: 'a' (97)
                    // gives 102 % 36 = 30, which is '4'; '1' (49) gives 54 % 36 = 18, which is
                    // 's'. Any character maps into the table, so the name holds only these 36
                    // symbols, and different database names can give the same name.
                    num = (num + 5) % alphaBetList.Count;
                    c = (char)alphaBetList[num];
                    modifiFileName += c;
                }

                // The cache lives in the application's startup folder with a .temp extension.
                string fileName = Application.StartupPath + "\\" + modifiFileName + ".temp";

                // The file is created and filled only when it is missing; an existing file is read
                // as it stands, so named-range changes in the workbooks are not picked up until
                // the file is removed.
                if (File.Exists(fileName) == false)
                {
                    autoGenerateTheFile = false;
                    streamWriter = new StreamWriter(fileName, false);
                }

                string loadStatus = "Loading Models Started...\r\n";

                Valnoria.Utils.MessageLogger.Logger.LogMessage("MODEL LOAD STATUS - " + loadStatus, Level.INFO);

                // This loop registers models and opens workbooks whether or not the cache already
                // exists; only the writing of range names depends on autoGenerateTheFile.
                foreach (BELLATORExecutionEngineModel engineModel in _eeModel)
                {
                    // A model whose workbook is not found under ExcelAppPath is skipped entirely
                    // and never enters _modelHash, so every named range that refers to it is
                    // ignored later.
                    if (File.Exists(symExcelWrapper1.ExcelAppPath + @"\" + engineModel.WorkBookName) == false)
                    {                        
                        continue;
                    }


                    // The guard keeps Hashtable.Add from throwing on a repeated ID, for example on
                    // a second Initialize call; the first model registered under an ID is the one
                    // kept.
                    if (_modelHash.Contains(engineModel.ID) == false)
                    {
                        _modelHash.Add(engineModel.ID, engineModel);
                    }
                    

                    // A workbook is opened only the first time any model names it; later models
                    // sharing that workbook add nothing to the cache.
                    if (_processedWorkBookList.Contains(engineModel.WorkBookName) == false)
                    {
                        _processedWorkBookList.Add(engineModel.WorkBookName);

                        symExcelWrapper1.OpenWorkBook(engineModel.WorkBookName);

                        if (autoGenerateTheFile == false)
                        {
                            // The range names come from the wrapper, which is given the workbook
                            // name and "_".
                            string[] allNamedRanges = symExcelWrapper.GetAllNamedRanges(engineModel.WorkBookName, "_");

                            // A null result writes nothing for this workbook, and since the name
                            // is already in the processed list it is not retried during this
                            // process.
                            if (allNamedRanges == null)
                            {
                                continue;
                            }

                            if (allNamedRanges.Length > 0)
                            {
                                for (int i = 0; i < allNamedRanges.Length; i++)
                                {
                                    // One range name per line; the lines are read back below by
                                    // splitting on line breaks.
                                    streamWriter.WriteLine(allNamedRanges[i].ToString());
                                }
                            }
                        }
                    }

                }

                // The writer must be closed before the same file is opened for reading below.
                if (streamWriter != null)
                {
                    streamWriter.Flush();
                    streamWriter.Close();
                    streamWriter = null;
                }

                // The cache is read back whether it was just written or already existed, so both
                // paths parse the same input.
                StreamReader cacheReader = new StreamReader(fileName);
                string[] splitString = { "\r\n", "\n" };

                string allText = cacheReader.ReadToEnd();
                cacheReader.Close();

                // RemoveEmptyEntries drops blank lines, so an empty cache gives zero entries and
                // takes the warning branch.
                string[] arrayAllNamedRanges = allText.Split(splitString, StringSplitOptions.RemoveEmptyEntries);

                if (arrayAllNamedRanges.Length > 0)
                {
                    // Order matters: ranges must be turned into equipments and sections before
                    // ProcessModel sizes their data arrays.
                    SegregateNameRangesForModels(arrayAllNamedRanges, symExcelWrapper1);

                    ProcessModel(symExcelWrapper1);

                    loadStatus = "Loading Models Completed\r\n";

                    Valnoria.Utils.MessageLogger.Logger.LogMessage("MODEL LOAD STATUS -" + loadStatus, Level.INFO);
                    resultStatus = true;

                    return true;
                }
                else
                {
                    // With no named ranges a warning text is fetched by its header key and logged,
                    // and the method still reports success.
                    string loadMessage = BELLATORHeaderText.GetHeaderString("SID_EXCEL_NAMERANGES_NOT_FOUND");

                    Valnoria.Utils.MessageLogger.Logger.LogMessage(loadMessage, Level.WARN);

                    return true;
                }
            }
            catch (Exception ex)
            {
                // If the failure happened while the cache was being written, the partial file is
                // closed and deleted so the next run rebuilds it instead of reusing an incomplete
                // list.
                if (streamWriter != null)
                {
                    // The path is read from the underlying FileStream before the writer is closed.
                    string partialFileName = ((FileStream)streamWriter.BaseStream).Name;
                    try
                    {
                        // Errors from Close are swallowed so the delete below still runs.
                        streamWriter.Close();
                    }
                    catch
                    {
                    }
                    File.Delete(partialFileName);
                }

                // The exception message is logged at INFO level and the method returns false.
                Valnoria.Utils.MessageLogger.Logger.LogMessage("MODEL LOAD STATUS -" + ex.Message, Level.INFO);

                resultStatus = false;
                return false;
            }
		}

		
         
        /// <summary>
        /// Works in two passes over the cached names: the first turns every "__ITEM." range into an
        /// equipment on its model, LoadModelEquipmentSections then attaches sections to those
        /// equipments, and the second pass parses cell-reference, grouped-property and data-array
        /// ranges onto their models.
        /// </summary>
        private static void SegregateNameRangesForModels(string[] allNamedRanges, SymExcelWrapper _symExcelWrapper)
        {
            for (int i = 0; i < allNamedRanges.Length; i++)
            {
                String allNamedRange = allNamedRanges[i];

                // Segments are split on '.', segment 2 gives the model ID once every 'R' and 'C'
                // is removed, and the last segment gives the master component ID:
                // "__ITEM.a.R12.b.S3.c.AB_1" yields model "12" and master component "AB-1". A name
                // with fewer than five segments throws, which fails the whole load in
                // internalInitialize.
                if (allNamedRange.StartsWith("__ITEM."))
                {
                    string[] arrNames = allNamedRange.Split('.');
                    string modelID = arrNames[2] ;
                    string modeID = arrNames[4];

                    modeID = modeID.Replace("S", "");
                    modelID = modelID.Replace("R", "");
                    modelID = modelID.Replace("C", "");

                    BELLATORExecutionEngineModel engineModel = _modelHash[modelID] as BELLATORExecutionEngineModel;

                    if (engineModel != null)
                    {
                        BELLATORExecutionEngineModelEquipment engineModelEquipment = new BELLATORExecutionEngineModelEquipment();

                        // The full range name is stored as CornerStoneName;
                        // LoadModelEquipmentSections reads its segment 2 again to match sections.
                        engineModelEquipment.CornerStoneName = allNamedRange;
                        engineModelEquipment.ModelID = modelID;

                        // The last segment is the master component ID, with every '_' turned into
                        // '-'.
                        string masterComponentID = arrNames[arrNames.Length - 1];
                        masterComponentID = masterComponentID.Replace("_", "-");
                        engineModelEquipment.MasterCompID = masterComponentID;

                        engineModel.ModelEquipments.Add(engineModelEquipment);

                    }

                }
            }

            // Must run after the first pass, because it matches ranges against the equipments
            // created there.
            LoadModelEquipmentSections(allNamedRanges);

            for (int i = 0; i < allNamedRanges.Length; i++)
            {
                string namedRange = allNamedRanges[i];

                // Names without the "__" prefix are not model ranges and are skipped.
                if (namedRange.StartsWith("__") == false)
                {
                    continue;
                }

                // Created for every "__" range; it is stored only when the range names a
                // registered model and a direction of "I" or "O".
                CellValueSource cellrefInfo = new CellValueSource();



                // Case-insensitive prefix check; segments are counted from the end: part 0 is the
                // source property value ID ('_' to '-'), part 1 the mode with 'M' removed, part 3
                // the direction and part 4 the model ID with '_' removed.
                // "__CELLREF.12.I.x.M2.AB_1" gives model "12", direction "I", mode "2" and ID
                // "AB-1".
                if (namedRange.ToUpper().StartsWith("__CELLREF."))
                {
                    string cellrefType = namedRange;
                    string[] arCellRef = cellrefType.Split('.');

                    // Counts segments from the last one, so the meaning of a segment does not
                    // depend on how many precede it.
                    int part = 0;

                    string modelID = "";

                    for (int j = arCellRef.Length - 1; j >= 0; j--)
                    {
                        string cellrefPart = arCellRef[j];

                        if (part == 0)
                        {
                            cellrefPart = cellrefPart.Replace("_", "-");
                            cellrefInfo.SourcePropertyValueID = cellrefPart;
                        }

                        if (part == 3)
                        {
                            cellrefInfo.Direction = cellrefPart;
                        }

                        if (part == 1)
                        {
                            cellrefPart = cellrefPart.Replace("M", "");
                            cellrefInfo.Mode = cellrefPart;
                        }

                        if (part == 4)
                        {
                            cellrefPart = cellrefPart.Replace("_", "");
                            modelID = cellrefPart;
                        }

                        part++;
                    }

                    // With fewer than five segments modelID stays empty, no model is found and the
                    // range is dropped.
                    BELLATORExecutionEngineModel engineModel = _modelHash[modelID] as BELLATORExecutionEngineModel;

                    if (engineModel != null)
                    {
                        // Only an exact "I" or "O" direction is stored; the range name becomes the
                        // key in the matching collection.
                        if (cellrefInfo.Direction == "I")
                        {
                            cellrefInfo.NamedRange = namedRange;
                            engineModel.InputCellRanges.Add(namedRange, cellrefInfo);
                        }
                        else if (cellrefInfo.Direction == "O")
                        {
                            cellrefInfo.NamedRange = namedRange;
                            engineModel.OutputCellRanges.Add(namedRange, cellrefInfo);
                        }
                    }
                }
                else if (namedRange.ToUpper().StartsWith("__CELLREFO."))
                {
                    // Same segment layout as the "__CELLREF." branch; "__CELLREFO." does not start
                    // with "__CELLREF." because 'O' follows the 'F', so the two branches never
                    // overlap.
                    string cellrefType = namedRange;
                    string[] arCellRef = cellrefType.Split('.');

                    int part = 0;

                    string modelID = "";

                    for (int j = arCellRef.Length - 1; j >= 0; j--)
                    {
                        string cellrefPart = arCellRef[j];

                        if (part == 0)
                        {
                            cellrefPart = cellrefPart.Replace("_", "-");
                            cellrefInfo.SourcePropertyValueID = cellrefPart;
                        }

                        if (part == 3)
                        {
                            cellrefInfo.Direction = cellrefPart;
                        }

                        if (part == 1)
                        {
                            cellrefPart = cellrefPart.Replace("M", "");
                            cellrefInfo.Mode = cellrefPart;
                        }

                        if (part == 4)
                        {
                            cellrefPart = cellrefPart.Replace("_", "");
                            modelID = cellrefPart;
                        }

                        part++;
                    }

                    // The only difference from the "__CELLREF." branch: the reference is marked as
                    // holding an overridden value only.
                    cellrefInfo.IsOverridenValueOnly = true;

                    BELLATORExecutionEngineModel engineModel = _modelHash[modelID] as BELLATORExecutionEngineModel;

                    if (engineModel != null)
                    {
                        if (cellrefInfo.Direction == "I")
                        {
                            cellrefInfo.NamedRange = namedRange;
                            engineModel.InputCellRanges.Add(namedRange, cellrefInfo);
                        }
                        else if (cellrefInfo.Direction == "O")
                        {
                            cellrefInfo.NamedRange = namedRange;
                            engineModel.OutputCellRanges.Add(namedRange, cellrefInfo);
                        }
                    }
                }
                else if (namedRange.StartsWith("__GPROP"))
                {
                    // Case-sensitive check; counted from the end, parts 0 to 2 are the lookup
                    // qualifier, property type and master component type ('_' to '-'), part 3 the
                    // mode without 'M', part 4 the section ID without 'S', part 5 the direction
                    // and part 6 an orientation letter followed by the model ID.
                    string cellrefType = namedRange;
                    string[] arCellRef = cellrefType.Split('.');

                    int part = 0;

                    BELLATORModelEngineGroupedPropSection grpPropSection = new BELLATORModelEngineGroupedPropSection();

                    for (int j = arCellRef.Length - 1; j >= 0; j--)
                    {
                        string cellrefPart = arCellRef[j];

                        if (part == 0)
                        {
                            cellrefPart = cellrefPart.Replace("_", "-");
                            grpPropSection.LookupQualifierID = cellrefPart;
                        }

                        if (part == 1)
                        {
                            cellrefPart = cellrefPart.Replace("_", "-");
                            grpPropSection.PropertyTypeID = cellrefPart;
                        }
                    
                        if (part == 2)
                        {
                            cellrefPart = cellrefPart.Replace("_", "-");
                            grpPropSection.MasterComponentType = cellrefPart;
                        }

                        if (part == 3)
                        {
                            cellrefPart = cellrefPart.Replace("M", "");
                            grpPropSection.Mode = cellrefPart;
                        }

                        if (part == 4)
                        {
                            cellrefPart = cellrefPart.Replace("S", "");
                            grpPropSection.SectionID = cellrefPart;
                        }

                        if (part == 5)
                        {
                            grpPropSection.Direction = cellrefPart;
                        }

                        // The orientation comes from the leading 'C' or 'R', and every occurrence
                        // of that letter is removed: "R12" gives orientation "R" and model "12".
                        // If the segment starts with neither letter, Orientation stays unset and
                        // the whole segment becomes the model ID.
                        if (part == 6)
                        {
                            if (cellrefPart.StartsWith("C"))
                            {
                                grpPropSection.Orientation = "C";
                                cellrefPart = cellrefPart.Replace("C", "");
                            }
                            else if (cellrefPart.StartsWith("R"))
                            {
                                grpPropSection.Orientation = "R";
                                cellrefPart = cellrefPart.Replace("R", "");
                            }

                            grpPropSection.ModelID = cellrefPart;

                        }



                        part++;
                    }

                    BELLATORExecutionEngineModel engineModel = _modelHash[grpPropSection.ModelID] as BELLATORExecutionEngineModel;

                    if (engineModel != null)
                    {
                        // Retrieving Row headers and column headers.
                        bool rowHeaderValid = false;
                        bool colHeaderValid = false;

                        int cols = 0;
                        // Column headers come from the wrapper for this range and orientation, and
                        // cols receives their count.
                        grpPropSection.Columns = _symExcelWrapper.GetColHeaders(engineModel.WorkBookName, namedRange, grpPropSection.Orientation, out cols);

                        // colHeaderValid becomes true as soon as any column header is null or
                        // blank; rowHeaderValid is set the same way from the row headers below.
                        foreach (string s in grpPropSection.Columns)
                        {
                            if (s == null || s.Trim() == "")
                            {
                                colHeaderValid = true;
                                break;
                            }
                        }


                        int rows = 0;
                        grpPropSection.Rows = _symExcelWrapper.GetRowHeaders(engineModel.WorkBookName, namedRange, grpPropSection.Orientation, out rows);

                        foreach (string s in grpPropSection.Rows)
                        {
                            if (s == null || s.Trim() == "")
                            {
                                rowHeaderValid = true;
                                break;
                            }
                        }

                        // A column orientation with a blank row header, or a row orientation with
                        // a blank column header, is logged as an error and the section is dropped;
                        // continue moves to the next name.
                        if (rowHeaderValid == true && grpPropSection.Orientation == "C")
                        {
                            MessageLogger.Logger.LogMessage(typeof(LRREEModel), "Invalid Column Orieintation and Row Header", Level.ERROR);
                            continue;
                        }

                        if (colHeaderValid == true && grpPropSection.Orientation == "R")
                        {
                            MessageLogger.Logger.LogMessage(typeof(LRREEModel), "Invalid Row Orieintation and Column Header", Level.ERROR);
                            continue;
                        }

                        // Any other blank header keeps the section but sets UseInternalSortIndex.
                        if (rowHeaderValid == true || colHeaderValid == true)
                        {
                            grpPropSection.UseInternalSortIndex = true;
                        }

                        // Sized one larger than the reported counts in each dimension: rows 3 and
                        // cols 4 give a 4 by 5 array, whereas data-array and equipment sections
                        // use the counts as they are.
                        grpPropSection.Data = new object[rows + 1, cols + 1];

                        InitializeNullValuesForObjectArray(grpPropSection.Data);

                        grpPropSection.NamedRange = namedRange;
                        engineModel.GroupedPropertiesSections.Add(grpPropSection);
                    }

                }
                else if (namedRange.StartsWith("__DAINPUT") || namedRange.StartsWith("__DAOUTPUT"))
                {
                    // Counted from the end, parts 0 to 2 are the master property, component type
                    // and property type ('_' to '-'), part 3 the mode without 'M', part 5 the
                    // direction and part 6 an orientation letter plus the model ID; part 4 is not
                    // read.
                    string sectionType = namedRange;
                    string[] stringArray = sectionType.Split('.');

                    int part = 0;

                    BELLATORModelEngineDataArrayPropSection dataArrayPropSection = new BELLATORModelEngineDataArrayPropSection();

                    for (int j = stringArray.Length - 1; j >= 0; j--)
                    {
                        string stringPart = stringArray[j];

                        if (part == 0)
                        {
                            stringPart = stringPart.Replace("_", "-");
                            dataArrayPropSection.MasterPropertyID = stringPart;
                        }

                        if (part == 1)
                        {
                            stringPart = stringPart.Replace("_", "-");
                            dataArrayPropSection.ComponentTypeID = stringPart;
                        }

                        if (part == 2)
                        {
                            stringPart = stringPart.Replace("_", "-");
                            dataArrayPropSection.PropertyTypeID = stringPart;
                        }

                        if (part == 3)
                        {
                            stringPart = stringPart.Replace("M", "");
                            dataArrayPropSection.Mode = stringPart;
                        }

                        if (part == 5)
                        {
                            dataArrayPropSection.Direction = stringPart;
                        }

                        if (part == 6)
                        {
                            if (stringPart.StartsWith("C"))
                            {
                                dataArrayPropSection.Orientation = "C";
                                stringPart = stringPart.Replace("C", "");
                            }
                            else if (stringPart.StartsWith("R"))
                            {
                                dataArrayPropSection.Orientation = "R";
                                stringPart = stringPart.Replace("R", "");
                            }

                            dataArrayPropSection.ModelID = stringPart;

                        }

                        part++;
                    }

                    string modelID = dataArrayPropSection.ModelID;

                    BELLATORExecutionEngineModel engineModel = _modelHash[modelID] as BELLATORExecutionEngineModel;

                    if (engineModel != null)
                    {
                        // Retrieving Row headers and column headers.
                        int cols = 0;
                        int rows = 0;

                        string[] headers;

                        try
                        {
                            // A wrapper failure is logged and skips only this range.
                            headers = _symExcelWrapper.GetHeadersForRange(engineModel.WorkBookName, namedRange, dataArrayPropSection.Orientation, out rows, out cols);
                        }
                        catch(Exception)
                        {
                            Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN THE NAMED RANGE - " + namedRange, Level.INFO);

                            continue;
                        }
                                                
                        foreach (string s in headers)
                        {
                            // Keeps the text after the last '.'; a header with no '.' is kept
                            // whole, since LastIndexOf returns -1 and Substring then starts at 0.
                            string header = s.Substring(s.LastIndexOf('.') + 1);
                            dataArrayPropSection.Headers.Add(header);
                        }

                        // Sized exactly rows by cols as reported by the wrapper.
                        dataArrayPropSection.Data = new object[rows, cols];

                        InitializeNullValuesForObjectArray(dataArrayPropSection.Data);

                        dataArrayPropSection.NamedRange = namedRange;
                        engineModel.DataArrayPropSections.Add(dataArrayPropSection);
                    }

                }
                else
                {
                    // Names with other "__" prefixes are handled elsewhere (__ITEM in the first
                    // pass, __INPUT, __OUTPUT, __PROP and __PROPO in LoadModelEquipmentSections),
                    // so they go straight to the next name.
                    continue;
                }

                #region UnProcessed Named Ranges
               
                string[] arrayNames = namedRange.Split('.');
                try
                {
                    string masterComponentID = arrayNames[6].Replace("_", "-");

                    if (namedRange.ToUpper().StartsWith("__INPUT.") || namedRange.ToUpper().StartsWith("__OUTPUT.") || namedRange.ToUpper().StartsWith("__ITEM."))
                    {
                        if (BELLATORModel.Model.GetMasterComponentByID(masterComponentID) == null)
                        {
                            string str = "Range Name: " + namedRange + "\r\n";

                            Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + str, Level.INFO);

                        }
                    }
                }
                catch
                {
                }

                #endregion

            }

        }

        /// <summary>
        /// For each equipment of each registered model, scans every cached name and attaches a
        /// section when the range's master component (or its property's component), orientation
        /// letter and the text after that letter match the equipment's __ITEM range; the work grows
        /// as equipments times names.
        /// </summary>
        private static void LoadModelEquipmentSections(string[] allNamedRanges)
        {
            
            foreach (BELLATORExecutionEngineModel modelObj in _modelHash.Values)
            {
                foreach (BELLATORExecutionEngineModelEquipment equipment in modelObj.ModelEquipments)
                {
                    #region Validate Named Range for 2 Directions

                    for (int i = 0; i < allNamedRanges.Length; i++)
                    {
                        string namedRange = allNamedRanges[i];

                        // CornerStoneName is the equipment's __ITEM range; its segment 2, such as
                        // "R12", gives orientation "R" and text "12", the same text that was used
                        // as the model ID.
                        string[] arr = equipment.CornerStoneName.Split('.');

                        string orientationFromCornerStone = "";
                        string strModeFromCornerStone = "";

                        // If segment 2 starts with neither letter, both values stay empty and only
                        // ranges whose segment also lacks the letter can match.
                        if (arr[2].StartsWith("R"))
                        {
                            orientationFromCornerStone = "R";
                            strModeFromCornerStone = arr[2].Replace("R", "");
                        }
                        else if (arr[2].StartsWith("C"))
                        {
                            orientationFromCornerStone = "C";
                            strModeFromCornerStone = arr[2].Replace("C", "");
                        }

                        #region Input and Output Direction

                        // "__ITEM." names are handled as inputs too, so an equipment's own
                        // seven-segment __ITEM range matches itself and becomes one of its INPUT
                        // sections.
                        if (namedRange.StartsWith("__INPUT.") || namedRange.StartsWith("__ITEM."))
                        {
                            string[] values = namedRange.Split('.');

                            // Exactly seven segments are required; any other count is logged as an
                            // invalid range, once for each equipment, because this check runs
                            // inside the equipment loop.
                            if (values.Length == 7)
                            {
                                string masterCompID = values[6].Replace("_", "-");
                                string orientationFromNamedRange = values[2];
                                string orientationFromNamedRangeOY = "";

                                if (orientationFromNamedRange.StartsWith("R"))
                                {
                                    orientationFromNamedRangeOY = "R";
                                    orientationFromNamedRange = orientationFromNamedRange.Replace("R", "");
                                }
                                else if (orientationFromNamedRange.StartsWith("C"))
                                {
                                    orientationFromNamedRangeOY = "C";
                                    orientationFromNamedRange = orientationFromNamedRange.Replace("C", "");
                                }

                                if (masterCompID == equipment.MasterCompID &&
                                    orientationFromNamedRangeOY == orientationFromCornerStone &&
                                    orientationFromNamedRange == strModeFromCornerStone)
                                {
                                    BELLATORExecutionEngineModelEquipmentSection section = new BELLATORExecutionEngineModelEquipmentSection();

                                    section.ModelEquipmentID = equipment.ID;
                                    section.RangeName = namedRange;
                                    section.SectionType = "INPUT";

                                    // Segment 5 less 'M' is the mode: "__INPUT.x.R12.y.z.M3.AB_1"
                                    // matches an equipment with master "AB-1" whose __ITEM segment
                                    // 2 is "R12", giving mode "3" and orientation "R".
                                    string strMode = values[5];
                                    strMode = strMode.Replace("M", "");
                                    section.ModeID = strMode;

                                    section.Orientation = orientationFromNamedRangeOY;

                                    equipment.ModelEquipmentSectionObj.Add(section);
                                }
                            }
                            else
                            {
                                string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                            }
                        }
                        else if (namedRange.StartsWith("__OUTPUT."))
                        {
                            // Same seven-segment layout and matching as the input branch, but the
                            // section type is "OUTPUT".
                            string[] values = namedRange.Split('.');

                            if (values.Length == 7)
                            {
                                string masterCompID = values[6].Replace("_", "-");
                                string orientationFromNamedRange = values[2];
                                string orientationFromNamedRangeOY = "";

                                if (orientationFromNamedRange.StartsWith("R"))
                                {
                                    orientationFromNamedRangeOY = "R";
                                    orientationFromNamedRange = orientationFromNamedRange.Replace("R", "");
                                }
                                else if (orientationFromNamedRange.StartsWith("C"))
                                {
                                    orientationFromNamedRangeOY = "C";
                                    orientationFromNamedRange = orientationFromNamedRange.Replace("C", "");
                                }

                                if (masterCompID == equipment.MasterCompID &&
                                    orientationFromNamedRangeOY == orientationFromCornerStone &&
                                    orientationFromNamedRange == strModeFromCornerStone)
                                {
                                    BELLATORExecutionEngineModelEquipmentSection section = new BELLATORExecutionEngineModelEquipmentSection();

                                    section.ModelEquipmentID = equipment.ID;
                                    section.RangeName = namedRange;
                                    section.SectionType = "OUTPUT";

                                    string strMode = values[5];
                                    strMode = strMode.Replace("M", "");
                                    section.ModeID = strMode;

                                    section.Orientation = orientationFromNamedRangeOY;

                                    equipment.ModelEquipmentSectionObj.Add(section);
                                }

                            }
                            else
                            {
                                string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                            }
                        }
                        else if (namedRange.StartsWith("__PROP."))
                        {
                            // Needs eight segments; the last one ('_' to '-') names a master
                            // property, and a section is attached only when that property's
                            // component is the equipment's master component and segment 3 matches
                            // the cornerstone's orientation and text.
                            string[] values = namedRange.Split('.');

                            if (values.Length == 8)
                            {
                                string propertyTypeID = values[7].Replace("_", "-");

                                // An unknown property ID is logged as an invalid range.
                                BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propertyTypeID);

                                if (masterProperty != null)
                                {
                                    string orientationFromNamedRange = values[3];
                                    string orientationFromNamedRangeOY = "";

                                    if (orientationFromNamedRange.StartsWith("R"))
                                    {
                                        orientationFromNamedRangeOY = "R";
                                        orientationFromNamedRange = orientationFromNamedRange.Replace("R", "");
                                    }
                                    else if (orientationFromNamedRange.StartsWith("C"))
                                    {
                                        orientationFromNamedRangeOY = "C";
                                        orientationFromNamedRange = orientationFromNamedRange.Replace("C", "");
                                    }

                                    if (masterProperty.ComponentID == equipment.MasterCompID &&
                                        orientationFromNamedRangeOY == orientationFromCornerStone &&
                                        orientationFromNamedRange == strModeFromCornerStone)
                                    {

                                        string ioType = values[4];
                                        // Direction letters "I" and "O" become "INPUT" and
                                        // "OUTPUT"; any other value is kept as the section type
                                        // unchanged.
                                        if (ioType == "O") ioType = "OUTPUT"; else if (ioType == "I") ioType = "INPUT";

                                        BELLATORExecutionEngineModelEquipmentSection section = new BELLATORExecutionEngineModelEquipmentSection();

                                        section.ModelEquipmentID = equipment.ID;
                                        section.RangeName = namedRange;
                                        section.SectionType = ioType;

                                        // Here the mode is in segment 6, one later than in the
                                        // seven-segment __INPUT and __OUTPUT names.
                                        string strMode = values[6];
                                        strMode = strMode.Replace("M", "");
                                        section.ModeID = strMode;

                                        section.Orientation = orientationFromNamedRangeOY;

                                        equipment.ModelEquipmentSectionObj.Add(section);
                                    }
                                }
                                else
                                {
                                    string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                                }
                            }
                            else
                            {
                                string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                            }
                        }
                        else if (namedRange.ToUpper().StartsWith("__PROPO."))
                        {
                            // Checked case-insensitively and after "__PROP.", which "__PROPO."
                            // does not match; layout and matching are the same as the __PROP
                            // branch.
                            string[] values = namedRange.Split('.');

                            if (values.Length == 8)
                            {
                                string propertyTypeID = values[7].Replace("_", "-");

                                BELLATORMasterProperty masterProperty = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(propertyTypeID);

                                if (masterProperty != null)
                                {
                                    string orientationFromNamedRangeOY = "";
                                    string orientationFromNamedRange = values[3];

                                    if (orientationFromNamedRange.StartsWith("R"))
                                    {
                                        orientationFromNamedRangeOY = "R";
                                        orientationFromNamedRange = orientationFromNamedRange.Replace("R", "");
                                    }
                                    else if (orientationFromNamedRange.StartsWith("C"))
                                    {
                                        orientationFromNamedRangeOY = "C";
                                        orientationFromNamedRange = orientationFromNamedRange.Replace("C", "");
                                    }


                                    if (masterProperty.ComponentID == equipment.MasterCompID &&
                                        orientationFromNamedRangeOY == orientationFromCornerStone &&
                                        orientationFromNamedRange == strModeFromCornerStone)
                                    {

                                        string ioType = values[4];
                                        if (ioType == "O") ioType = "OUTPUT"; else if (ioType == "I") ioType = "INPUT";

                                        BELLATORExecutionEngineModelEquipmentSection section = new BELLATORExecutionEngineModelEquipmentSection();

                                        section.ModelEquipmentID = equipment.ID;
                                        section.RangeName = namedRange;
                                        section.SectionType = ioType;

                                        string strMode = values[6];
                                        strMode = strMode.Replace("M", "");
                                        section.ModeID = strMode;

                                        section.Orientation = orientationFromNamedRangeOY;
                                        // The only difference from the __PROP branch: the section
                                        // is marked as holding overridden values only.
                                        section.IsOverridenValueOnly = true;

                                        equipment.ModelEquipmentSectionObj.Add(section);
                                    }
                                }
                                else
                                {
                                    string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                                }
                            }
                            else
                            {
                                string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                            }
                        }
                        else if (namedRange.StartsWith("__GPROP"))
                        {
                            // Here only the segment count is checked: a __GPROP name with other
                            // than eleven segments is logged as invalid, and no section is
                            // attached in either case.
                            string[] values = namedRange.Split('.');

                            if (values.Length == 11)
                            {


                                string keyPropertyToLookUp = values[8].Replace("_", "-");

                                string propertyToLookUp = values[9].Replace("_", "-");
                            }
                            else
                            {
                                string strNamedRange = "Range Name: " + namedRange + "\r\n";

                                Valnoria.Utils.MessageLogger.Logger.LogMessage("INVALID NAMED RANGE " + strNamedRange, Level.INFO);

                            }
                        }

                        #endregion
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// For every section of every equipment with orientation "R" or "C", asks the wrapper for
        /// the range's headers and size, allocates a null-filled rows by cols array, and records
        /// each non-blank header's column index, splitting headers into properties and attributes.
        /// </summary>
        private static void ProcessModel(SymExcelWrapper _symExcelWrapper)
        {
            foreach (BELLATORExecutionEngineModel engineModelObj in _modelHash.Values)
            {
                foreach (BELLATORExecutionEngineModelEquipment engineEquipment in engineModelObj.ModelEquipments)
                {
                    string masterCompID = engineEquipment.MasterCompID;

                    BELLATORMasterComponent masterCompObj = BELLATORModel.Model.GetMasterComponentByID(masterCompID);
                    string iWorkBookName = "";
                    string iWorkSheetName = "";
                    string iRangeName = "";
                    int iCol = 0;
                    int iRow = 0;

                    foreach (BELLATORExecutionEngineModelEquipmentSection section in engineEquipment.ModelEquipmentSectionObj)
                    {
                        iWorkBookName = engineModelObj.WorkBookName;
                        iWorkSheetName = engineModelObj.WorkSheetName;
                        iRangeName = section.RangeName;
                        iCol = 0;
                        iRow = 0;

                        // Sections with any other orientation get no data array and no header
                        // mapping.
                        if (section.Orientation == "R" || section.Orientation == "C")
                        {
                            string[] headers;
                            try
                            {
                                headers = _symExcelWrapper.GetHeadersForRange(iWorkBookName, iRangeName, section.Orientation, out iRow, out iCol);
                            }
                            catch(Exception)
                            {
                                Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN THE NAMED RANGE - " + iRangeName, Level.INFO);
                                // continue skips only this section; the rest of the equipment's
                                // sections are still processed.
                                continue;
                            }

                            // Sized exactly by the counts the wrapper returned, after the earlier
                            // value from iRow and iCol was reset to 0.
                            object[,] data = new object[iRow, iCol];
                            InitializeNullValuesForObjectArray(data);

                            section.EquipmentModelData.Data = data;

                            ArrayList arrPropList = new ArrayList();
                            ArrayList arrAttrList = new ArrayList();

                            for (int j = 0; j < headers.Length; j++)
                            {
                                string propID = headers[j];

                                // Blank headers are skipped, but j still advances, so later
                                // headers keep their real column positions.
                                if (propID.Trim() != "")
                                {
                                    // A '.' after the first character marks a property: "__P.AB_1"
                                    // becomes property "AB-1" at index j. A header with no '.', or
                                    // one only at position 0, is treated as an attribute and
                                    // stored as written.
                                    if (propID.IndexOf(".") > 0)
                                    {
                                        int lastOcc = propID.LastIndexOf(".");
                                        propID = propID.Substring(lastOcc + 1);

                                        propID = propID.Replace("_", "-");

                                        arrPropList.Add(propID);
                                        section.EquipmentModelData.Properties.Add(propID);

                                        try
                                        {
                                            // If Add throws, for example for a header already
                                            // mapped, a duplicate-header message is logged and the
                                            // loop goes on; the ID has already been added to
                                            // Properties.
                                            section.EquipmentModelData.PropertyIDIndex.Add(propID, j);
                                        }
                                        catch
                                        {
                                            string str = " MAPPING ERROR TOP " + "\r\n" + "Range Name:" + iRangeName + "\r\nWorkBook Name:" + iWorkBookName + "\r\nDesc: Duplicate Header" + propID + " " + "\r\n" + " \r\n--------------------------------------------------------------\r\n";

                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(str, Level.INFO);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The attribute is added to both lists before the
                                            // index Add, so it stays listed even when that Add
                                            // throws and the duplicate is logged.
                                            arrAttrList.Add(propID);
                                            section.EquipmentModelData.Arrtrs.Add(propID);
                                            section.EquipmentModelData.PropertyIDIndex.Add(propID, j);
                                        }
                                        catch
                                        {
                                            string str = " MAPPING ERROR BOTTOM " + "\r\n" + "Range Name:" + iRangeName + "\r\nWorkBook Name:" + iWorkBookName + "\r\nDesc: Duplicate Header" + propID + " " + "\r\n" + " \r\n--------------------------------------------------------------\r\n";

                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(str, Level.INFO);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
