//*******************************************************************************
// FILE:
//      BELLATORExecutionEngine.cs
// SUBSYSTEM:
//      Execution Engine
// OVERVIEW:
//      This class contains the core implementation of the Execution Engine.
//*******************************************************************************
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Valnoria.LightRidge.ExecutionEngine.Model;
using Valnoria.LightRidge.ExcelWrapper;
using Valnoria.LightRidge.Options;
using Valnoria.LightRidge.Runcontrol;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using Valnoria.Utils.Validator;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge.ExecutionEngine
{
    /// <summary>
    /// Moves values between the static plant model in LRREEModel and BELLATORModel and the named
    /// ranges and single cells of workbooks reached through SymExcelWrapper.
    /// internalExecuteWriteCycle builds each input section's array from site components, properties
    /// and qualifier values, then pushes it into its range. internalExecuteReadCycle reads output
    /// ranges and returns PropertyValueTransfer records; it does not assign property or qualifier
    /// values itself. Every value passes the effective-plant-time check, which blanks written cells
    /// or replaces read values with PET_UI_CONSTANT. The three reference fields must be set,
    /// through the first constructor or the properties, before any cycle runs.
    /// </summary>
    public class BELLATORExecutionEngine
    {
        private delegate bool ExecuteCycleDel();

        /// <summary>
        /// Reported as the PropertyValue of a read transfer in place of the engine's cell text
        /// whenever the effective-plant-time chain for that value is false. The equipment, grouped,
        /// data-array and single-cell read paths all use it.
        /// </summary>
        private const string PET_UI_CONSTANT = "N/E";
        private const string PET_MODEL_CONSTANT = "";

        /// <summary>
        /// Single gateway for opening workbooks, reading and writing named ranges and cells,
        /// copying arrays and running the entry macro. Nothing in this class checks it for null, so
        /// it has to be assigned before OpenAllWorkBooks, either cycle or ExecuteEntryPointMethod.
        /// </summary>
        private SymExcelWrapper         _symExcelWrapper;
        /// <summary>
        /// Only ReadInputsFromEngine is used here. Both write paths read it to decide whether
        /// engine contents are merged back into the model. internalExecuteWriteCycle sets it to
        /// false at its end, so the merge happens on one write cycle each time the flag is raised.
        /// </summary>
        private BELLATOROptions              _options                         = null;
        /// <summary>
        /// Provides DataWindowObj.StartTime for CheckForEffectivePlantTime. It is also the sole
        /// argument that ExecuteEntryPointMethod hands to the entry-point macro.
        /// </summary>
        private RunControlSet           _activeRuncontrolSet             = null;
        /// <summary>
        /// Starts true, so the effective-plant-time check applies unless CheckPET is set to false.
        /// While it is false every check returns true and the run control set is not consulted for
        /// it.
        /// </summary>
        private bool                    _checkPET                        = true;

        /// <summary>
        /// Keeps the three references exactly as passed. None is validated here, so a null reaches
        /// whichever method first dereferences it.
        /// </summary>
        public BELLATORExecutionEngine(SymExcelWrapper excelWrapper, BELLATOROptions options, RunControlSet activeRunControlSet)
        {
            _symExcelWrapper         = excelWrapper;
            _options                 = options;
            _activeRuncontrolSet     = activeRunControlSet;     
        }

        /// <summary>
        /// Leaves wrapper, options and run control set null, so SymExcelWrapperObj, OptionsObj and
        /// RunControlSetObj must be assigned before any cycle. CheckPET keeps its default of true,
        /// which means RunControlSetObj is needed as soon as any value is checked.
        /// </summary>
        public BELLATORExecutionEngine()
        {
            _symExcelWrapper         = null;
            _options                 = null;
            _activeRuncontrolSet     = null;       
        }


        /// <summary>
        /// Opens the workbook named by each execution model in LRREEModel.EEModel, in collection
        /// order. The first exception stops the loop, is logged under this type and turns the
        /// result into false. Workbooks after the failing one are not attempted. True means every
        /// OpenWorkBook call returned without throwing.
        /// </summary>
        public bool OpenAllWorkBooks()
        {
            try
            {
                // Both cycles walk this same static collection and address each model's
                // WorkBookName. A successful call therefore opens every workbook they later read
                // and write.
                foreach (BELLATORExecutionEngineModel model in LRREEModel.EEModel)
                {
                    _symExcelWrapper.OpenWorkBook(model.WorkBookName);
                   
                }
               
                return true;
            }
            catch (Exception e)
            {
                // Only the exception message reaches the log; the exception is not rethrown, so
                // callers see nothing but the false result.
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), e.Message, Logger.Level.Kernel);
                return false;
            }
        }
        /// <summary>
        /// Runs one write pass over every execution model: equipment sections first, then
        /// grouped-property sections, then data-array sections. Each pass fills its in-memory array
        /// and hands it to the wrapper for its named range. When ReadInputsFromEngine is set, each
        /// range's engine contents are first merged and read back into the model. Afterwards
        /// WriteSingleCellValues handles single input cells and the flag is cleared. An exception
        /// in the section loops abandons the remaining models, but the single-cell pass still runs
        /// and the method returns true.
        /// </summary>
        public bool internalExecuteWriteCycle()
        {
            try
            {
                // The static model collections are captured once. The loops below read from, and
                // during the engine merge write into, the objects held inside them.
                BELLATORExecutionEngineModels EEModelArray = LRREEModel.EEModel;
                BELLATORMasterComponents MasterCompsObj = BELLATORModel.Model;
                // Shared out target for every Validator.CanConvertToDouble call in this method.
                // Each call overwrites it, and it is stored into a cell only on the branch where
                // that call returned true.
                object objectValue;

                foreach (BELLATORExecutionEngineModel model in EEModelArray)
                {
                    foreach (BELLATORExecutionEngineModelEquipment equip in model.ModelEquipments)
                    {
                        foreach (BELLATORExecutionEngineModelEquipmentSection equipSec in equip.ModelEquipmentSectionObj)
                        {
                            // Every equipment section whose SectionType is not "OUTPUT" is
                            // written, so "INPUT" and any other type take this path. The read
                            // cycle skips only "INPUT", so a section of a third type is both
                            // written and read.
                            if (equipSec.SectionType != "OUTPUT")
                            {

                                string message = "WorkBook Name: Write Cycle - 1 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                // The master component supplies the site components whose values
                                // fill the section. When the ID is unknown the section is logged
                                // and skipped. Its named range is left as it was, and the engine
                                // merge below is not attempted for it.
                                BELLATORMasterComponent MasterComponentObj = MasterCompsObj.GetMasterComponentByID(equip.MasterCompID);
                                if (MasterComponentObj == null)
                                {
                                    string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("WRITE ERROR IN " + sectionDetails, Logger.Level.Kernel);
                                    continue;
                                }

                                // Position of the current site component within the section. It is
                                // advanced once at the end of each iteration, so it always equals
                                // i. It fixes the row (layout "R") or the column (any other
                                // layout) that the component occupies.
                                int iRow = 0;
                                // Number of components to place, read before sorting. It is
                                // compared below with the size of the section's array.
                                int iLen = MasterComponentObj.SiteComponentsObj.Count;
                                // Sorting by InternalSortIndex ascending fixes which component
                                // lands in which slot. ExecuteInternalRead applies the same sort,
                                // so the read-back after an engine merge maps each slot to the
                                // same component. Example: indexes 4, 1 and 9 order the components
                                // as 1, 4, 9, and the component with index 1 takes slot 0.
                                MasterComponentObj.SiteComponentsObj.SortColumn = "InternalSortIndex";
                                MasterComponentObj.SiteComponentsObj.SortingOrder = GenericComparer.SortOrder.Ascending;
                                MasterComponentObj.SiteComponentsObj.Sort();

                                // Data.Length counts every cell of the two-dimensional array, rows
                                // times columns. Example: 5 components against a 3 by 4 array
                                // compares 5 with 12 and proceeds. Against a 2 by 2 array, 5
                                // exceeds 4, so the mismatch is logged and the whole section,
                                // including its range write, is skipped.
                                if (iLen > equipSec.EquipmentModelData.Data.Length)
                                {
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("Mismatch in the number of Site Items and Range length-- \r\n NamedRange: " + equipSec.RangeName + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                    continue;                                    
                                }

                                // Indexed access after the sort, so component i is the one with
                                // the i-th lowest InternalSortIndex.
                                for (int i = 0; i < iLen; i++)
                                {
                                    BELLATORSiteComponent siteItemObj = MasterComponentObj.SiteComponentsObj[i];
                                    // The flag starts from the component's own effective plant
                                    // time and is then narrowed by each property and value object
                                    // below. It is only recomputed while still true, so once false
                                    // it stays false for every later cell of this component.
                                    bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);
                                    // "R" puts one component per row, with attributes and
                                    // properties in columns found through PropertyIDIndex. Every
                                    // other Orientation value falls to the else branch, which
                                    // transposes this layout and puts one component per column.
                                    if (equipSec.Orientation == "R")
                                    {
                                        // Arrtrs lists the fixed attributes to write. "Name",
                                        // "PlantUnit" and "Tag" each have their own independent
                                        // test, and any other entry writes nothing in this loop.
                                        foreach (Object value in equipSec.EquipmentModelData.Arrtrs)
                                        {
                                            if ((string)value == "Name")
                                            {
                                                // In this layout PropertyIDIndex yields the column
                                                // for an attribute or property ID, and the local row
                                                // is the component's slot. Example: with
                                                // PropertyIDIndex["Name"] = 0, the third component
                                                // (iRow 2) writes its Name into Data[2, 0].
                                                int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex["Name"];
                                                int LocalRow = iRow;
                                                string propName = siteItemObj.Name;
                                                // Each cell write has its own try, so a failed
                                                // write, such as an index past the array bounds,
                                                // loses only that cell. The failure is logged with
                                                // the range and orientation, and the loop continues
                                                // with the next attribute.
                                                try
                                                {
                                                    equipSec.EquipmentModelData.Data[(LocalRow), (iRowNumberForProp)] = propName;

                                                    message = "WorkBook Name: Write Cycle - 2 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {
                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                                }
                                            }
                                            // Tested independently of "Name", so an entry can only
                                            // ever satisfy one of the three attribute tests.
                                            if ((string)value == "PlantUnit")
                                            {
                                                int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];
                                                int LocalRow = iRow;

                                                // The cell receives the plant level name from
                                                // BELLATORModel.ChildModel.GetPlantLevelName rather
                                                // than the raw PlantUnit value. The read paths put
                                                // the raw PlantUnit into their arrays instead.
                                                string propName = BELLATORModel.ChildModel.GetPlantLevelName(siteItemObj.PlantUnit);
                                                try
                                                {
                                                    equipSec.EquipmentModelData.Data[(LocalRow), (iRowNumberForProp)] = propName;
                                                    message = "WorkBook Name: Write Cycle - 3 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {

                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                            }
                                            try
                                            {
                                                if ((string)value == "Tag")
                                                {
                                                    int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex["Tag"];
                                                    int LocalRow = iRow;
                                                    // The component's EquipmentTag goes into the "Tag"
                                                    // column. ExecuteInternalRead later copies that
                                                    // cell's text back into EquipmentTag, so Tag is the
                                                    // one attribute that can flow both ways.
                                                    string propName = siteItemObj.EquipmentTag;
                                                    try
                                                    {
                                                        equipSec.EquipmentModelData.Data[ (LocalRow), (iRowNumberForProp) ] = propName;
                                                        message = "WorkBook Name: Write Cycle - 4 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                        Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                    }
                                                    catch (Exception exptionObj)
                                                    {

                                                        string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                        message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                        Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                    }

                                                }
                                            }
                                            catch
                                            {
                                            }

                                        }

                                        // Properties holds master property IDs.
                                        // GetPropertyFromMasterPropID maps each one to this
                                        // component's own property object, and the result is null
                                        // when the component does not carry that property.
                                        foreach ( Object value in equipSec.EquipmentModelData.Properties)
                                        {
                                            BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);
                                            // Stays empty when the component has no value object
                                            // for the section's mode, so such a cell is written as
                                            // an empty string.
                                            string propertyValue = "";
                                            if (propObj != null)
                                            {
                                                // Chaining the flag means a property's time only
                                                // matters while the component and all earlier
                                                // properties passed. Example: the component passes
                                                // and property A fails. A's cell is blanked, and
                                                // because the flag is not reset, every later
                                                // property cell of this component is blanked as
                                                // well.
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(propObj.EffectivePlantTime);

                                                // The value object for the section's ModeID. Its own
                                                // effective plant time is checked only while the
                                                // flag is still true.
                                                BELLATORSiteComponentPropertyValue valueObj = propObj.GetValueObjectForPropertyMode(equipSec.ModeID);
                                                if (valueObj != null && bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(valueObj.EffectivePlantTime);

                                                // Sections flagged IsOverridenValueOnly carry only
                                                // overrides. An overridden value object that passes
                                                // the flag contributes ActualPropertyValue; every
                                                // non-overridden or failing value becomes an empty
                                                // string.
                                                if (equipSec.IsOverridenValueOnly)
                                                {
                                                    if (valueObj != null)
                                                    {
                                                        if (valueObj.IsOverrided && bPETFlag)
                                                            propertyValue = valueObj.ActualPropertyValue;
                                                        else
                                                            propertyValue = string.Empty;
                                                    }
                                                }
                                                else if (valueObj != null)
                                                {
                                                    // Ordinary sections: a failed flag blanks the cell.
                                                    // For value objects whose ModeID is not "2", an
                                                    // override contributes ActualOverridedValue. In
                                                    // every other case, including all mode "2" values,
                                                    // ActualPropertyValue is used.
                                                    if (!bPETFlag)
                                                        propertyValue = string.Empty;
                                                    else if (valueObj.ModeID != "2" && valueObj.IsOverrided)
                                                        propertyValue = valueObj.ActualOverridedValue;
                                                    else
                                                        propertyValue = valueObj.ActualPropertyValue;
                                                }

                                                // The slot is found by the component property's
                                                // PropertyID, not by the master ID taken from the
                                                // list. PropertyIDIndex therefore has to be keyed by
                                                // those IDs.
                                                int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];
                                                int LocalRow = iRow;
                                                try
                                                {
                                                    // When Validator.CanConvertToDouble reports true,
                                                    // the converted object it returned is stored;
                                                    // otherwise the raw string is. An empty string
                                                    // therefore goes in as text unless that call accepts
                                                    // it.
                                                    if (Validator.CanConvertToDouble(propertyValue, out objectValue))
                                                    {
                                                        equipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp] = objectValue;
                                                        message = "WorkBook Name: Write Cycle - 5 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    }
                                                    else
                                                    {
                                                        equipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp] = propertyValue;
                                                        message = "WorkBook Name: Write Cycle - 6 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    }
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {
                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                            }
                                            else
                                            {
                                                // A property missing on this component leaves its
                                                // cell holding whatever the array already contained.
                                                // Only the range and orientation are logged.
                                                string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                Valnoria.Utils.MessageLogger.Logger.LogMessage("WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- -------------------------\r\n", Logger.Level.Kernel);
                                            }
                                        }
                                    }
                                    else // case where the orientation is "C"
                                    {
                                        // Transposed layout: PropertyIDIndex now yields the row
                                        // and the component slot yields the column. Example: with
                                        // PropertyIDIndex["PlantUnit"] = 1, the component at slot
                                        // 3 writes Data[1, 3].
                                        foreach (Object value in equipSec.EquipmentModelData.Arrtrs)
                                        {
                                            if ((string)value == "Name")
                                            {
                                                string propName = siteItemObj.Name;

                                                // The variable names are swapped relative to their
                                                // use in this branch. iRowNumberForProp holds the
                                                // component's column and LocalRow holds the
                                                // attribute's row.
                                                int iRowNumberForProp = iRow;
                                                int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex["Name"];
                                                try
                                                {
                                                    equipSec.EquipmentModelData.Data[ (LocalRow), (iRowNumberForProp)] = propName;

                                                    message = "WorkBook Name: Write Cycle - 7 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {

                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                                }
                                            }
                                            if ((string)value == "PlantUnit")
                                            {
                                                string propName = BELLATORModel.ChildModel.GetPlantLevelName(siteItemObj.PlantUnit);

                                                int iRowNumberForProp = iRow;
                                                // The row comes from PropertyIDIndex["PlantUnit"],
                                                // and the cell again receives the plant level name
                                                // rather than the raw value.
                                                int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];
                                                try
                                                {
                                                    equipSec.EquipmentModelData.Data[LocalRow, (iRowNumberForProp)] = propName;

                                                    message = "WorkBook Name: Write Cycle - 8 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {

                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                                }
                                            }
                                            try
                                            {
                                                if ((string)value == "Tag")
                                                {
                                                    string propName = siteItemObj.EquipmentTag;

                                                    int iRowNumberForProp = iRow;
                                                    // Tag row in the transposed layout. Example: with
                                                    // PropertyIDIndex["Tag"] = 2, component slot 0
                                                    // writes Data[2, 0].
                                                    int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex["Tag"];
                                                    try
                                                    {
                                                        equipSec.EquipmentModelData.Data[LocalRow, (iRowNumberForProp)] = propName;

                                                        message = "WorkBook Name: Write Cycle - 9 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                        Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                    }
                                                    catch (Exception exptionObj)
                                                    {
                                                        string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                        message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                        Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // Same flag chaining and value choice as the row layout.
                                        // Only the indexes are transposed: the property row comes
                                        // from PropertyIDIndex and the column from the component
                                        // slot.
                                        foreach (Object value in equipSec.EquipmentModelData.Properties)
                                        {
                                            BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);
                                            string propertyValue = "";
                                            if (propObj != null)
                                            {

                                                // The flag is not reset between properties here
                                                // either, so one failing property blanks every later
                                                // property of the same component.
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(propObj.EffectivePlantTime);

                                                BELLATORSiteComponentPropertyValue valueObj = propObj.GetValueObjectForPropertyMode(equipSec.ModeID);
                                                if (valueObj != null && bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(valueObj.EffectivePlantTime);

                                                // Override-only rule, identical to the row layout:
                                                // an overridden and effective value gives
                                                // ActualPropertyValue, and anything else gives an
                                                // empty string.
                                                if (equipSec.IsOverridenValueOnly)
                                                {
                                                    if (valueObj != null)
                                                    {
                                                        if (valueObj.IsOverrided && bPETFlag)
                                                            propertyValue = valueObj.ActualPropertyValue;
                                                        else
                                                            propertyValue = string.Empty;
                                                    }
                                                }
                                                else if (valueObj != null)
                                                {
                                                    if (!bPETFlag)
                                                        propertyValue = string.Empty;
                                                    else if (valueObj.ModeID != "2" && valueObj.IsOverrided)
                                                        propertyValue = valueObj.ActualOverridedValue;
                                                    else
                                                        propertyValue = valueObj.ActualPropertyValue;
                                                }

                                                int iRowNumberForProp = iRow;
                                                // Row of this property in the transposed array,
                                                // keyed by the component property's PropertyID.
                                                int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];
                                                try
                                                {
                                                    if (Validator.CanConvertToDouble(propertyValue, out objectValue))
                                                    {
                                                        equipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp] = objectValue;
                                                        message = "WorkBook Name: Write Cycle - 10 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    }
                                                    else
                                                    {
                                                        equipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp] = propertyValue;
                                                        message = "WorkBook Name: Write Cycle - 11 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                                    }
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                                catch (Exception exptionObj)
                                                {
                                                    string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                    message = "WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- " + exptionObj.Message + "-------------------------\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                                }
                                            }
                                            else
                                            {
                                                string sectionDetails = "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                Valnoria.Utils.MessageLogger.Logger.LogMessage("WRITE ERROR IN " + sectionDetails + "ACTUAL Message -- -------------------------\r\n", Logger.Level.Kernel);
                                            }
                                        }
                                    }

                                    // Advanced even when properties were missing or writes failed,
                                    // so every component keeps the slot its sorted position gives
                                    // it.
                                    iRow++;

                                }

                                // With ReadInputsFromEngine set, the range's current engine
                                // contents are read first. When the sizes agree they are combined
                                // with the model-built array through CopyObjectArrayData, the
                                // result is written to the range, and ExecuteInternalRead re-reads
                                // the range into the model. Otherwise the model-built array is
                                // written on its own.
                                if (_options.ReadInputsFromEngine)
                                {
                                    // Read with the section's own orientation, so the engine array
                                    // is laid out the same way as the one built above.
                                    object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, equipSec.RangeName, equipSec.Orientation);

                                    // Compares total cell counts, so arrays of different shapes
                                    // but equal size, such as 2 by 6 and 3 by 4, pass this test.
                                    if (sectionDataOutside.Length == equipSec.EquipmentModelData.Data.Length)
                                    {
                                        // CopyObjectArrayData receives the engine array and the
                                        // section array for this range and workbook. The section
                                        // array is then written, so the range carries whatever
                                        // CopyObjectArrayData left in it.
                                        _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, equipSec.EquipmentModelData.Data, equipSec.RangeName, model.WorkBookName);
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, equipSec.RangeName, equipSec.Orientation, equipSec.EquipmentModelData.Data);
                                        // Re-reads the range just written and pushes its cells
                                        // into the site components. It uses the same master
                                        // component and sort, so slots match.
                                        ExecuteInternalRead(equipSec, equip.MasterCompID, model.WorkBookName);
                                    }
                                    else
                                    {
                                        // On a size mismatch nothing is read back into the model.
                                        // The model-built array is still written, so the range
                                        // shows the current model values.
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + equipSec.RangeName + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                        //Restore the write Data back into the Engine

                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, equipSec.RangeName, equipSec.Orientation, equipSec.EquipmentModelData.Data);
                                    }
                                }
                                else
                                {

                                    // Path taken once ReadInputsFromEngine is false: the array
                                    // built above is logged and written to the named range as it
                                    // is.
                                    message = "WorkBook Name: Write Cycle - 12 " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "Orientation:" + equipSec.Orientation + "\r\n";
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);

                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, equipSec.RangeName, equipSec.Orientation, equipSec.EquipmentModelData.Data);
                                }
                            }
                        }
                    }

                    // Grouped sections write qualifier values of grouped properties. Only
                    // Direction "I" with Orientation "C" or "R" is handled here. Direction "O"
                    // sections are read by internalExecuteReadCycle, and any other combination is
                    // ignored.
                    foreach (BELLATORModelEngineGroupedPropSection section in model.GroupedPropertiesSections)
                    {
                        //write data to engine
                        if (section.Direction == "I" && section.Orientation == "C")
                        {
                            // Without the internal sort index the layout comes from the section
                            // itself. Columns lists site component IDs, one per column, and Rows
                            // lists lookup property IDs, one per row. Cell [j, i] joins row j's
                            // lookup property with column i's component.
                            if (!section.UseInternalSortIndex)
                            {
                                // An alias of section.Data, not a copy, so every assignment below
                                // changes the array that is later written to the range.
                                object[,] sectionData = section.Data;
                                int i = 0;

                                for (; i < section.Columns.Count; i++)
                                {
                                    string siteItemID = "";
                                    siteItemID = section.Columns[i].ToString();

                                    // Empty IDs leave their column untouched. An unknown ID is
                                    // logged and its column skipped.
                                    if (siteItemID != "")
                                    {
                                        BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                        if(siteItemObj == null)
                                        {
                                             Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                            continue;
                                        }


                                        // One flag per component, carried through all rows. A
                                        // failing property or qualifier time blanks that cell and
                                        // every later row for the same component.
                                        bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                        int j = 0;
                                        for (; j < section.Rows.Count; j++)
                                        {
                                            string lookUpPropertyID = section.Rows[j].ToString();

                                            // Filtered again on each row for the same component. A
                                            // component with no property of the section's
                                            // PropertyTypeID leaves its whole column untouched.
                                            BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(section.PropertyTypeID);

                                            if (componentProperties.Count > 0)
                                            {
                                                // In the below code we assume that the resultant property for groupped property will be a
                                                // single property.
                                                BELLATORSiteComponentProperty componentProperty = componentProperties[0];

                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                                // Pairs the component's property ID with the row's
                                                // lookup property ID. A null or empty result leaves
                                                // the cell untouched.
                                                string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                                if (siteGroupPropID != null && siteGroupPropID != "")
                                                {
                                                    // The value text and the qualifier object come from
                                                    // two lookups with the same three keys. The object
                                                    // supplies the effective plant time and gates the
                                                    // write; the text supplies the value.
                                                    string actualPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetActualQualifierValue(siteGroupPropID,
                                                                                                                                                        section.LookupQualifierID,
                                                                                                                                                        section.Mode);
                                                    BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(siteGroupPropID,
                                                                                                                                                                                 section.LookupQualifierID,
                                                                                                                                                                                 section.Mode);

                                                    // A missing qualifier object is logged, and only
                                                    // this row is skipped for this component; continue
                                                    // moves on to the next j.
                                                    if (qualifierValueObj == null)
                                                    {
                                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                                      
                                                        continue;
                                                    }

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    // Numeric text is stored as the object returned by
                                                    // Validator.CanConvertToDouble, and any other text
                                                    // as the string. Either way, a failed flag stores an
                                                    // empty string instead.
                                                    if ((Validator.CanConvertToDouble(actualPropertyValue, out objectValue)) == true)
                                                    {
                                                        if (bPETFlag)
                                                            sectionData[j, i] = objectValue;
                                                        else
                                                            sectionData[j, i] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        if (bPETFlag)
                                                            sectionData[j, i] = actualPropertyValue;
                                                        else
                                                            sectionData[j, i] = string.Empty;                                                           
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Same engine merge as for equipment sections, but the range is
                                // read and written with the "R/C" orientation string. The
                                // read-back goes through ExecuteInternalReadGroupedProperties,
                                // using the section's own array.
                                if (_options.ReadInputsFromEngine)
                                {
                                    //Extract values that are written back from the Engine

                                    object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, "R/C");

                                    // Total cell counts are compared. On a mismatch the
                                    // model-built array is written and nothing is read back.
                                    if (sectionDataOutside.Length == section.Data.Length)
                                    {
                                        _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                        //Now write the Data back into the named range
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                        //Process the written back data
                                        ExecuteInternalReadGroupedProperties(section, section.Data, model);
                                    }
                                    else
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                    }
                                }
                                else
                                {
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                }
                            }
                            else if (section.UseInternalSortIndex)
                            {
                                // With the internal sort index the columns come from the model.
                                // Every site component of MasterComponentType that exposes the
                                // section's property type takes the column given by its position
                                // after sorting by InternalSortIndex ascending. Example: indexes
                                // 7, 2 and 5 put the component with 2 in column 0, 5 in column 1
                                // and 7 in column 2.
                                object[,] sectionData = section.Data;

                                //Get all the site components that need to be in this Array

                                string masterComponentID = section.MasterComponentType;
                                // The filter combines property type and master component type.
                                // ExecuteInternalReadGroupedProperties and the read cycle call it
                                // with the same arguments, so all three see the same set.
                                BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID(section.PropertyTypeID, masterComponentID);

                                int iLength = siteComponents.Count;
                                siteComponents.SortColumn = "InternalSortIndex";
                                siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending;
                                siteComponents.Sort();

                                int rowIndex = 0;

                                for (; rowIndex < iLength; rowIndex++)
                                {
                                    string siteItemID = "";
                                    // Each entry is looked up again by its ID in
                                    // BELLATORModel.SiteComponentsObj. A null result is logged and
                                    // that column is skipped.
                                    siteItemID = siteComponents[rowIndex].SiteComponentID;

                                    if (siteItemID != "")
                                    {
                                        BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                        if (siteItemObj == null)
                                        {
                                            Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                            continue;
                                        }

                                        // The flag is reset per component and chained through the
                                        // rows exactly as in the unsorted variant.
                                        bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                        int j = 0;
                                        for (; j < section.Rows.Count; j++)
                                        {
                                            string lookUpPropertyID = section.Rows[j].ToString();

                                            BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(section.PropertyTypeID);

                                            if (componentProperties.Count > 0)
                                            {
                                                // In the below code we assume that the resultant property for groupped property will be a
                                                // single property.
                                                BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);
                                                string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                                if (siteGroupPropID != null && siteGroupPropID != "")
                                                {
                                                    string actualPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetActualQualifierValue(siteGroupPropID,
                                                                                                                                                        section.LookupQualifierID,
                                                                                                                                                        section.Mode);
                                                    BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(siteGroupPropID,
                                                                                                                                                                                 section.LookupQualifierID,
                                                                                                                                                                                 section.Mode);

                                                    if (qualifierValueObj == null)
                                                    {
                                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                                        continue;
                                                    }

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if ((Validator.CanConvertToDouble(actualPropertyValue, out objectValue)) == true)
                                                    {
                                                        // In this column layout rowIndex is the column
                                                        // index. Cell [j, rowIndex] holds row j's lookup
                                                        // property for the component at sorted position
                                                        // rowIndex.
                                                        if (bPETFlag)
                                                            sectionData[j, rowIndex] = objectValue;
                                                        else
                                                            sectionData[j, rowIndex] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        if (bPETFlag)
                                                            sectionData[j, rowIndex] = actualPropertyValue;
                                                        else
                                                            sectionData[j, rowIndex] = string.Empty;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // ExecuteInternalReadGroupedProperties rebuilds the same filtered,
                                // sorted list, so each read-back column maps to the component it
                                // was written from.
                                if (_options.ReadInputsFromEngine)
                                {
                                    //Extract values that are written back from the Engine

                                    object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, "R/C");

                                    if (sectionDataOutside.Length == section.Data.Length)
                                    {
                                        _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                        //Now write the Data back into the named range
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                        //Process the written back data
                                        ExecuteInternalReadGroupedProperties(section, section.Data, model);
                                    }
                                    else
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                    }
                                }
                                else
                                {
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                }
                            }
                        }
                        else if (section.Direction == "I" && section.Orientation == "R")
                        {
                            // Row layout without the sort index. Rows lists site component IDs,
                            // one per row, and Columns lists lookup property IDs. Cell [i, j]
                            // joins component i with lookup property j, the transpose of the "C"
                            // case.
                            if (!section.UseInternalSortIndex)
                            {
                                object[,] sectionData = section.Data;
                                int i = 0;

                                for (; i < section.Rows.Count; i++)
                                {
                                    string siteItemID = "";
                                    // Each row's ID names a site component; empty IDs leave that
                                    // row untouched.
                                    siteItemID = section.Rows[i].ToString();

                                    if (siteItemID != "")
                                    {
                                        BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                        if (siteItemObj == null)
                                        {
                                            Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                            continue;
                                        }

                                        // Reset for each component; the chaining across columns
                                        // matches the column layout.
                                        bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                        int j = 0;
                                        for (; j < section.Columns.Count; j++)
                                        {

                                            string lookUpPropertyID = section.Columns[j].ToString();

                                            BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(section.PropertyTypeID);

                                            if (componentProperties.Count > 0)
                                            {
                                                // In the below code we assume that the resultant property for groupped property will be a
                                                // single property.
                                                BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                                if(bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                                // Joins the component's first property of the
                                                // section type with column j's lookup property.
                                                // Without a match the cell keeps its previous
                                                // contents.
                                                string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                                if (siteGroupPropID != null && siteGroupPropID != "")
                                                {
                                                    string actualPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetActualQualifierValue(siteGroupPropID,
                                                                                                                                                        section.LookupQualifierID,
                                                                                                                                                        section.Mode);
                                                    BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(siteGroupPropID,
                                                                                                                                                                                 section.LookupQualifierID,
                                                                                                                                                                                 section.Mode);

                                                    if (qualifierValueObj == null)
                                                    {
                                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                                        continue;
                                                    }

                                                    if(bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if ((Validator.CanConvertToDouble(actualPropertyValue, out objectValue)) == true)
                                                    {
                                                        // Example: a component in row 2 whose lookup
                                                        // property sits in column 1 stores its value in
                                                        // sectionData[2, 1].
                                                        if (bPETFlag)
                                                            sectionData[i, j] = objectValue;
                                                        else
                                                            sectionData[i, j] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        if (bPETFlag)
                                                            sectionData[i, j] = actualPropertyValue;
                                                        else
                                                            sectionData[i, j] = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (_options.ReadInputsFromEngine)
                                {
                                    //Extract values that are written back from the Engine

                                    object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, "R/C");

                                    // On equal cell counts the merged array is written and read
                                    // back into the qualifiers; otherwise only the model-built
                                    // array is written.
                                    if (sectionDataOutside.Length == section.Data.Length)
                                    {
                                        _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                        //Now write the Data back into the named range
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                        //Process the written back data
                                        ExecuteInternalReadGroupedProperties(section, section.Data, model);
                                    }
                                    else
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                    }
                                }
                                else
                                {
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                }
                            }
                            else if (section.UseInternalSortIndex)
                            {
                                // Sorted row layout: components of MasterComponentType that expose
                                // the property type are ordered by InternalSortIndex, and each
                                // component's position becomes its row.
                                object[,] sectionData = section.Data;

                                string masterComponentID = section.MasterComponentType;
                                //
                                // Get all the site components that need to be of the following master component type and have
                                // valid properties exposed with the given property type.
                                BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID(section.PropertyTypeID, masterComponentID);
                                int iLength = siteComponents.Count;
                                siteComponents.SortColumn = "InternalSortIndex";
                                siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending;
                                siteComponents.Sort();

                                int rowIndex = 0;

                                for (; rowIndex < iLength; rowIndex++)
                                {
                                    string siteItemID = "";
                                    // Only the ID is taken from the sorted list; the component
                                    // object itself comes from the global collection below.
                                    siteItemID = siteComponents[rowIndex].SiteComponentID;

                                    if (siteItemID != "")
                                    {
                                        BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                        if (siteItemObj == null)
                                        {
                                            Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                            continue;
                                        }

                                        bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                        int j = 0;
                                        for (; j < section.Columns.Count; j++)
                                        {

                                            string lookUpPropertyID = section.Columns[j].ToString();

                                            BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(section.PropertyTypeID);

                                            if (componentProperties.Count > 0)
                                            {
                                                // In the below code we assume that the resultant property for groupped property will be a
                                                // single property.
                                                BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                                string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                                if (siteGroupPropID != null && siteGroupPropID != "")
                                                {
                                                    string actualPropertyValue = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetActualQualifierValue(siteGroupPropID,
                                                                                                                                                        section.LookupQualifierID,
                                                                                                                                                        section.Mode);
                                                    BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject(siteGroupPropID,
                                                                                                                                                                                 section.LookupQualifierID,
                                                                                                                                                                                 section.Mode);

                                                    if (qualifierValueObj == null)
                                                    {
                                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + section.NamedRange, Logger.Level.Kernel);
                                                        continue;
                                                    }

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if ((Validator.CanConvertToDouble(actualPropertyValue, out objectValue)) == true)
                                                    {
                                                        // The position in the sorted list selects the row
                                                        // here, so cell [rowIndex, j] holds column j's
                                                        // lookup property for that component.
                                                        if(bPETFlag)
                                                            sectionData[rowIndex, j] = objectValue;
                                                        else
                                                            sectionData[rowIndex, j] = string.Empty;
                                                    }
                                                    else
                                                    {
                                                        if(bPETFlag)
                                                            sectionData[rowIndex, j] = actualPropertyValue;
                                                        else
                                                            sectionData[rowIndex, j] = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Read-back uses ExecuteInternalReadGroupedProperties, which
                                // rebuilds the same sorted list, so rows map to the same
                                // components.
                                if (_options.ReadInputsFromEngine)
                                {
                                    //Extract values that are written back from the Engine

                                    object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, "R/C");

                                    if (sectionDataOutside.Length == section.Data.Length)
                                    {
                                        _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                        //Now write the Data back into the named range
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                        //Process the written back data
                                        ExecuteInternalReadGroupedProperties(section, section.Data, model);
                                    }
                                    else
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                        _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                    }
                                }
                                else
                                {
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, "R/C", section.Data);
                                }
                            }
                        }
                    }

                    // Data-array sections write one property per component across a set of lookup
                    // properties listed in Headers. Only Direction "I" with Orientation "C" or "R"
                    // is handled. Components come from FilterSiteComponentsByMasterComponentID in
                    // collection order, with no sort.
                    foreach (BELLATORModelEngineDataArrayPropSection section in model.DataArrayPropSections)
                    {
                        if (section.Direction == "I" && section.Orientation == "C")
                        {
                            // the data has to have the same length as the number of equipments in a particular module.
                            object[,] sectionData = section.Data;

                            // ExecuteInternalReadDataArrays and the read cycle call the same
                            // filter with the same argument, so all three walk the same components
                            // in the same order.
                            BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(section.ComponentTypeID);

                            // One column per component, in the order returned by the filter. It is
                            // advanced after every component, so a component with no matching
                            // property still occupies a column that stays untouched.
                            int i = 0;

                            foreach (BELLATORSiteComponent siteItemObj in siteComponents)
                            {
                                bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                foreach (BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                                {
                                    // Only the property whose Type equals PropertyTypeID and whose
                                    // PropertyID equals MasterPropertyID is written. If a
                                    // component had several such properties, the later one would
                                    // overwrite the same column.
                                    if (propertyObj.Type == section.PropertyTypeID)
                                    {
                                        if (propertyObj.PropertyID != section.MasterPropertyID)
                                        {
                                            continue;
                                        }

                                        // The flag chain runs component, then property, then each
                                        // qualifier value, and it is not reset between headers.
                                        if (bPETFlag)
                                            bPETFlag = CheckForEffectivePlantTime(propertyObj.EffectivePlantTime);

                                        int j = 0;
                                        // One row per header; Headers.Count bounds the row index
                                        // j.
                                        for (; j < section.Headers.Count; j++)
                                        {
                                            string lookUpPropertyID = section.Headers[j].ToString();
                                            // Keyed by the component property's ID, the header's
                                            // lookup property ID and the section mode. A null
                                            // result leaves the cell untouched.
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, section.Mode);
                                            if (qualifierValueObj != null)
                                            {
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                // Unlike in grouped sections, ActualPropertyValue is
                                                // stored as a string with no numeric conversion. A
                                                // failed flag stores an empty string.
                                                if(bPETFlag)
                                                    sectionData[j, i] = qualifierValueObj.ActualPropertyValue;
                                                else
                                                    sectionData[j, i] = string.Empty;
                                            }
                                        }
                                    }
                                }

                                i++;
                            }

                            // Same merge as the other sections, but the range is read and written
                            // with the section's own Orientation. The read-back goes through
                            // ExecuteInternalReadDataArrays, which walks the components in the
                            // same order.
                            if (_options.ReadInputsFromEngine)
                            {
                                //Extract values that are written back from the Engine

                                object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, section.Orientation);

                                if (sectionDataOutside.Length == section.Data.Length)
                                {
                                    _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                    //Now write the Data back into the named range
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                                    //Process the written back data
                                    ExecuteInternalReadDataArrays(section, section.Data);
                                }
                                else
                                {
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                                }
                            }
                            else
                            {
                                _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                            }
                        }
                        else if (section.Direction == "I" && section.Orientation == "R")
                        {
                            object[,] sectionData = section.Data;

                            // Row layout: one row per component from the same unsorted filter,
                            // with headers across the columns. Cell [i, j] holds header j for
                            // component i.
                            BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(section.ComponentTypeID);

                            int i = 0;

                            foreach (BELLATORSiteComponent siteItemObj in siteComponents)
                            {

                                bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                foreach (BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                                {
                                    if (propertyObj.Type == section.PropertyTypeID)
                                    {
                                        if (propertyObj.PropertyID != section.MasterPropertyID)
                                        {
                                            continue;
                                        }

                                        if (bPETFlag)
                                            bPETFlag = CheckForEffectivePlantTime(propertyObj.EffectivePlantTime);

                                        int j = 0;
                                        for (; j < section.Headers.Count; j++)
                                        {
                                            string lookUpPropertyID = section.Headers[j].ToString();
                                            // Same three-part key as the column layout; only the
                                            // cell indexes are swapped.
                                            BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, section.Mode);
                                            if (qualifierValueObj != null)
                                            {
                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                if(bPETFlag)
                                                    sectionData[i, j] = qualifierValueObj.ActualPropertyValue;
                                                else
                                                    sectionData[i, j] = string.Empty;
                                            }
                                        }
                                    }
                                }

                                i++;
                            }

                            if (_options.ReadInputsFromEngine)
                            {
                                //Extract values that are written back from the Engine

                                object[,] sectionDataOutside = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, section.NamedRange, section.Orientation);

                                // A size mismatch skips the read-back and writes only the
                                // model-built array.
                                if (sectionDataOutside.Length == section.Data.Length)
                                {
                                    _symExcelWrapper.CopyObjectArrayData(sectionDataOutside, section.Data, section.NamedRange, model.WorkBookName);
                                    //Now write the Data back into the named range
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                                    //Process the written back data
                                    ExecuteInternalReadDataArrays(section, section.Data);
                                }
                                else
                                {
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN Extract Data From Engine Array Size Mismatch -- \r\n NamedRange: " + section.NamedRange + "\r\n WorkBook:" + model.WorkBookName + "\r\n ----------", Logger.Level.Kernel);
                                    _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                                }
                            }
                            else
                            {
                                _symExcelWrapper.PutDataIntoNamedRange(model.WorkBookName, section.NamedRange, section.Orientation, section.Data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the section loops ends the write for all remaining sections and
                // models. It is logged, and control continues to the single-cell pass below.
                Valnoria.Utils.MessageLogger.Logger.LogMessage("ERROR IN WRITE CYCLE " + ex.Message, Logger.Level.Kernel);
            }

            // This functions writes all the individual input cells
            WriteSingleCellValues();

            //if we have this is the very first write cycle after having read the engine initially, then set the flag to false.

            if (_options.ReadInputsFromEngine)
            {
                // Cleared only after WriteSingleCellValues, so the single-cell merge still sees
                // the flag as set in the same cycle. Later cycles write model values without
                // consulting engine contents.
                _options.ReadInputsFromEngine = false;
            }
            // The result is true whenever the method returns; failures show up only in the log.
            return true;
        }

        /// <summary>
        /// Reads every non-input equipment section, output grouped-property section and output
        /// data-array section, then the single output cells, and reports engine values as
        /// PropertyValueTransfer records. arrPropValuesTransferList receives property values keyed
        /// by value-object ID. arrGroupPropValuesTransferList receives qualifier values keyed by
        /// SiteGroupPropertyQualifierValueID. Only non-overridden values produce records, and
        /// values failing the plant-time chain carry PET_UI_CONSTANT. There is no try block here,
        /// so an exception outside ReadSingleCellValues reaches the caller.
        /// </summary>
        public bool internalExecuteReadCycle( out ArrayList arrPropValuesTransferList, out ArrayList arrGroupPropValuesTransferList)
        {
            // Both lists are created fresh on every call, so records from earlier cycles are not
            // carried over.
            arrPropValuesTransferList = new ArrayList();
            arrGroupPropValuesTransferList = new ArrayList();

            BELLATORExecutionEngineModels EEModelArray = LRREEModel.EEModel;
            BELLATORMasterComponents MasterCompsObj = BELLATORModel.Model;
            
            foreach (BELLATORExecutionEngineModel model in EEModelArray)
            {
                foreach (BELLATORExecutionEngineModelEquipment equip in model.ModelEquipments)
                {
                    foreach (BELLATORExecutionEngineModelEquipmentSection equipSec in equip.ModelEquipmentSectionObj)
                    {
                        string message = "Read Cycle 1: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                        Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                        // Only "INPUT" sections are skipped, so "OUTPUT" and any other type are
                        // read.
                        if (equipSec.SectionType == "INPUT")
                        {
                            continue;
                        }

                        // Replaces the section's array with the range contents. The Name and
                        // PlantUnit writes below land in this new array, and the value cells are
                        // read from it.
                        equipSec.EquipmentModelData.Data = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, equipSec.RangeName, equipSec.Orientation);

                        // Unknown master component: logged and the section skipped. Its freshly
                        // read array stays in place.
                        BELLATORMasterComponent MasterComponentObj = MasterCompsObj.GetMasterComponentByID(equip.MasterCompID);
                        if (MasterComponentObj == null)
                        {
                            string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                            Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + sectionDetails, Logger.Level.Kernel);
                         
                            continue;
                        }

                        int iRow = 0;

                        // Components are enumerated in the collection's current order; this method
                        // does not sort, and iRow is the slot each component reads from.
                        foreach (BELLATORSiteComponent siteItemObj in MasterComponentObj.SiteComponentsObj)
                        {
                            bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                            if (equipSec.Orientation == "R")
                            {
                                foreach (Object value in equipSec.EquipmentModelData.Arrtrs)
                                {
                                    // Name and the raw PlantUnit are written into the freshly read
                                    // array. Tag is not handled on this path.
                                    if ((string)value == "Name")
                                    {
                                        int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex["Name"];
                                        int LocalRow = iRow;
                                        string propName = siteItemObj.Name;
                                        equipSec.EquipmentModelData.Data[ (LocalRow), (iRowNumberForProp) ] = propName;
                                    }
                                    if ((string)value == "PlantUnit")
                                    {
                                        int iRowNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];
                                        int LocalRow = iRow;
                                        string propName = siteItemObj.PlantUnit;
                                        equipSec.EquipmentModelData.Data[ (LocalRow), (iRowNumberForProp) ] = propName;
                                    }
                                }                            
                                foreach ( Object value in equipSec.EquipmentModelData.Properties)
                                {
                                    // Null when this component lacks the master property. That
                                    // case is logged below and produces no record.
                                    BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);
                                    string propertyValue = "";
                                    if (propObj != null)
                                    {
                                        message = "Read Cycle 2: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);

                                        if (bPETFlag)
                                             bPETFlag = CheckForEffectivePlantTime(propObj.EffectivePlantTime);

                                        propertyValue = propObj.GetValueForPropertyMode(equipSec.ModeID);
                                        if (propObj != null)
                                        {
                                            // Column of the property in this row layout, found by
                                            // the component property's PropertyID.
                                            int iColNumberForProp = (int)equipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];

                                            // A property without a Values collection produces no
                                            // record and no log entry.
                                            BELLATORSiteComponentPropertyValues valuesObj = propObj.Values;
                                            if (valuesObj != null)
                                            {
                                                // Every value object whose ModeID equals the
                                                // section's ModeID and that is not overridden
                                                // produces its own record from the same cell. Two
                                                // such objects for one mode therefore yield two
                                                // records.
                                                foreach (BELLATORSiteComponentPropertyValue valueObj in valuesObj)
                                                {
                                                    if (valueObj.ModeID == equipSec.ModeID)
                                                    {
                                                        // Overridden values produce no record, so the
                                                        // engine's output does not reach them through this
                                                        // list.
                                                        if (valueObj.IsOverrided == false)
                                                        {
                                                            PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                            // The record is keyed by the value object's ID; the
                                                            // caller matches transfers to model values by that
                                                            // ID.
                                                            pvt.PropValueID = valueObj.ID;
                                                            // Check for Effective Plant Date on the overridden Value of the component

                                                            if (bPETFlag)
                                                                bPETFlag = CheckForEffectivePlantTime(valueObj.EffectivePlantTime);

                                                            // Only while the whole chain holds is the engine
                                                            // cell reported; otherwise the record carries
                                                            // PET_UI_CONSTANT.
                                                            if (bPETFlag)
                                                            {
                                                                message = "Read Cycle 3: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                                Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);

                                                                // Only the row count is checked. When iRow is past
                                                                // the last row the message is logged, and the record
                                                                // added below carries no value from the range.
                                                                if (iRow < equipSec.EquipmentModelData.Data.GetLength(0))
                                                                    pvt.PropertyValue = Convert.ToString(equipSec.EquipmentModelData.Data[iRow, iColNumberForProp]);
                                                                else
                                                                {

                                                                    string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), "INDEX OUT OF RANGE IN LINE 1281:" + sectionDetails, Logger.Level.Kernel);
                                                                }
                                                            }
                                                            else
                                                                pvt.PropertyValue = PET_UI_CONSTANT;

                                                            // The record is added whether the cell or
                                                            // PET_UI_CONSTANT supplied its value.
                                                            arrPropValuesTransferList.Add(pvt);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + sectionDetails, Logger.Level.Kernel);
                                    }
                                }


                            }
                            else // case where the orientation is "C"
                            {

                                // Column layout: PropertyIDIndex yields the row and iRow the
                                // column, the transpose of the "R" branch.
                                foreach (Object value in equipSec.EquipmentModelData.Arrtrs)
                                {
                                    if ((string)value == "Name")
                                    {
                                        string propName = siteItemObj.Name;


                                        int iRowNumberForProp = iRow;
                                        int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex["Name"];
                                        // Example: with PropertyIDIndex["Name"] = 0, the component
                                        // at slot 4 writes Data[0, 4].
                                        equipSec.EquipmentModelData.Data[ (LocalRow), (iRowNumberForProp) ] = propName;
                                    }
                                    if ((string)value == "PlantUnit")
                                    {
                                        string propName = siteItemObj.PlantUnit;

                                        int iRowNumberForProp = iRow;
                                        int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];

                                        equipSec.EquipmentModelData.Data[LocalRow, (iRowNumberForProp)] = propName;
                                    }
                                }
                                
                                foreach ( Object value in equipSec.EquipmentModelData.Properties)
                                {
                                    BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);

                                    if (propObj != null)
                                    {

                                        if (bPETFlag)
                                            bPETFlag = CheckForEffectivePlantTime(propObj.EffectivePlantTime);

                                        int iRowNumberForProp = iRow;
                                        // Row of the property in the transposed layout; the column
                                        // is the component slot iRow.
                                        int LocalRow = (int)equipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];

                                        BELLATORSiteComponentPropertyValues valuesObj = propObj.Values;
                                        if (valuesObj != null)
                                        {
                                            foreach (BELLATORSiteComponentPropertyValue valueObj in valuesObj)
                                            {
                                                // Same mode match as the row layout; other modes'
                                                // value objects are ignored.
                                                if (valueObj.ModeID == equipSec.ModeID)
                                                {
                                                    if (valueObj.IsOverrided == false)
                                                    {
                                                        PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                        pvt.PropValueID = valueObj.ID;

                                                        // The value object's own time narrows the flag last,
                                                        // after the component and the property.
                                                        if (bPETFlag)
                                                            bPETFlag = CheckForEffectivePlantTime(valueObj.EffectivePlantTime);
                                                        // A null cell is reported as an empty string.
                                                        if (bPETFlag)
                                                            pvt.PropertyValue = Convert.ToString(equipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp]);
                                                        else
                                                            pvt.PropertyValue = PET_UI_CONSTANT;

                                                        arrPropValuesTransferList.Add(pvt);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + equipSec.RangeName + "\r\nOrientation:" + equipSec.Orientation + "\r\n";
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + sectionDetails, Logger.Level.Kernel);
                                    }
                                }

                            }

                            // Advanced for every component, whether or not its properties were
                            // found.
                            iRow++;
                        }
                    }
                }
                   
                // Output grouped sections are read here with the same traversal the write cycle
                // uses for input sections. Each cell maps to a qualifier value by component and
                // lookup property.
                foreach(BELLATORModelEngineGroupedPropSection sec in model.GroupedPropertiesSections)
                {
                    if(sec.Direction == "O" && sec.Orientation == "C")
                    {
                        if(!sec.UseInternalSortIndex)
                        {
                            // The whole range is read once per section with the "R/C" orientation
                            // string, before any component lookup.
                            object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, "R/C");

                            int i = 0;
                            for(; i < sec.Columns.Count; i++)
                            {
                                string siteItemID = "";
                                // Column i's header names the site component whose qualifiers fill
                                // that column.
                                siteItemID = sec.Columns[i].ToString();

                                if(siteItemID != "")
                                {
                                    BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                    if (siteItemObj == null)
                                    {
                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + sec.NamedRange, Logger.Level.Kernel);
                                        continue;
                                    }

                                    // The flag is chained across rows for each component, as in
                                    // the write cycle.
                                    bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                    int j = 0;
                                    for(; j < sec.Rows.Count; j ++)
                                    {
                                        string lookUpPropertyID = sec.Rows[j].ToString();

                                        BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                        if (componentProperties.Count > 0)
                                        {
                                            // In the below code we assume that the resultant property for groupped property will be a
                                            // single property.
                                            BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                            if (bPETFlag)
                                                bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                            // A null or empty group property ID means this
                                            // component has no qualifier for the row, so no record
                                            // is made.
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                // Cells beyond the read array's bounds are skipped.
                                                // A range smaller than Rows by Columns yields
                                                // records only for the positions it covers.
                                                if (j >= readData.GetLength(0) || i >= readData.GetLength(1))
                                                    continue;
                                                // Convert.ToString turns a null cell into an empty
                                                // string rather than throwing.
                                                string propValue = Convert.ToString(readData[j, i]);
                                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject( siteGroupPropID,
                                                                                                                                                                             sec.LookupQualifierID,
                                                                                                                                                                             sec.Mode
                                                                                                                                                                        );
                                                  // Records are made only for qualifier values that
                                                  // exist and are not overridden. Both other cases are
                                                  // logged with the range and orientation.
                                                  if (qualifierValueObj != null  && qualifierValueObj.IsOverrided == false)
                                                {
                                                    PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                    // Group records are keyed by the qualifier value's
                                                    // own ID, not by a property value ID.
                                                    pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if(bPETFlag)
                                                    {
                                                         // The engine cell text is reported unchanged; no
                                                         // numeric conversion happens on the read side.
                                                         pvt.PropertyValue = propValue;
                                                    }
                                                    else
                                                    {
                                                        pvt.PropertyValue = PET_UI_CONSTANT;
                                                    }
                                                    arrGroupPropValuesTransferList.Add(pvt);
                                                }
                                                else
                                                {
                                                     string message = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                                     Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                                                }
                                            }
                                        }

                                            
                                    }
                                }
                            }
                        }
                        else if(sec.UseInternalSortIndex)
                        {

                            // Sorted column layout: the columns are the components of
                            // MasterComponentType that expose the section's property type, ordered
                            // by InternalSortIndex ascending to match the write cycle.
                            object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, "R/C");
                    
                            string masterComponentID = sec.MasterComponentType;
                            //
                            // Get all the site components that need to be of the following master component type and have
                            // valid properties exposed with the given property type.
                            BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID( sec.PropertyTypeID, masterComponentID);
                            // Example: three components with indexes 3, 1 and 2 are read from
                            // columns 2, 0 and 1 respectively.
                            int iLength = siteComponents.Count;
                            siteComponents.SortColumn = "InternalSortIndex";
                            siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending ;
                            siteComponents.Sort() ;

                            int rowIndex = 0;

                            for (; rowIndex < iLength; rowIndex++ )
                            {
                                string siteItemID = "";
                                siteItemID = siteComponents[rowIndex].SiteComponentID ;

                                if(siteItemID != "")
                                {

                                    BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                    if (siteItemObj == null)
                                    {
                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + sec.NamedRange, Logger.Level.Kernel);
                                        continue;
                                    }


                                    bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                    int j = 0;
                                    for(; j < sec.Rows.Count; j ++)
                                    {
                                        string lookUpPropertyID = sec.Rows[j].ToString();

                                        BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                        if (componentProperties.Count > 0)
                                        {
                                            // In the below code we assume that the resultant property for groupped property will be a
                                            // single property.
                                            BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                            if (bPETFlag)
                                                bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null  && siteGroupPropID != "")
                                            {
                                                // Cell [j, rowIndex]: the lookup property's row and
                                                // the component's sorted position as the column.
                                                string propValue = readData[j, rowIndex].ToString();
                                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject( siteGroupPropID,
                                                                                                                                                                             sec.LookupQualifierID,
                                                                                                                                                                             sec.Mode
                                                                                                                                                                        );

                                                // Only non-overridden qualifier values become
                                                // records; overridden and missing ones are logged.
                                                if (qualifierValueObj != null && qualifierValueObj.IsOverrided == false)
                                                {
                                                    PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                    pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;
                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if(bPETFlag)
                                                        pvt.PropertyValue = propValue ;
                                                    else
                                                        pvt.PropertyValue = PET_UI_CONSTANT;

                                                    arrGroupPropValuesTransferList.Add(pvt);
                                                }
                                                else
                                                {
                                                     string message = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                                     Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if(sec.Direction == "O" && sec.Orientation == "R")
                    {
                        if(!sec.UseInternalSortIndex)
                        {
                            // Unsorted row layout: Rows lists component IDs and Columns lists
                            // lookup property IDs. Cell [rowIndex, j] is read for component
                            // rowIndex and lookup property j.
                            object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, "R/C");

                            int rowIndex = 0;
                            for(; rowIndex < sec.Rows.Count; rowIndex++)
                            {
                                string siteItemID = "";
                                siteItemID = sec.Rows[rowIndex].ToString();

                                if(siteItemID != "")
                                {
                                    BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                    if (siteItemObj == null)
                                    {
                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + sec.NamedRange, Logger.Level.Kernel);

                                        continue;
                                    }
              
                                    // Reset per component row and chained across the columns of
                                    // that row.
                                    bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                    int j = 0;
                                    for(; j < sec.Columns.Count; j ++)
                                    {
                                        string lookUpPropertyID = sec.Columns[j].ToString();

                                        BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                        if (componentProperties.Count > 0)
                                        {

                                            // In the below code we assume that the resultant property for groupped property will be a
                                            // single property.
                                            BELLATORSiteComponentProperty componentProperty = componentProperties[0];

                                            if (bPETFlag)
                                                bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);
                                            // Joins the component's first property of the section
                                            // type with column j's lookup property.
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                string propValue = readData[rowIndex, j].ToString();
                                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject( siteGroupPropID,
                                                                                                                                                                             sec.LookupQualifierID,
                                                                                                                                                                             sec.Mode
                                                                                                                                                                        );
                                                // Same acceptance rule as the column layout: the
                                                // qualifier must exist and must not be overridden.
                                                if (qualifierValueObj != null  && qualifierValueObj.IsOverrided == false)
                                                {
                                                    PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                    pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if (bPETFlag)
                                                        pvt.PropertyValue = propValue;
                                                    else
                                                        pvt.PropertyValue = PET_UI_CONSTANT;

                                                    arrGroupPropValuesTransferList.Add(pvt);
                                                }
                                                else
                                                {
                                                     string message = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                                     Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if(sec.UseInternalSortIndex)
                        {

                            // Sorted row layout: component rows follow InternalSortIndex
                            // ascending, the same order used when the input range was written.
                            object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, "R/C");
                    
                            string masterComponentID = sec.MasterComponentType;
                            //
                            // Get all the site components that need to be of the following master component type and have
                            // valid properties exposed with the given property type.
                            BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID( sec.PropertyTypeID, masterComponentID);
                            int iLength = siteComponents.Count;
                            siteComponents.SortColumn = "InternalSortIndex";
                            siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending ;
                            siteComponents.Sort() ;

                            int rowIndex = 0;

                            // rowIndex is both the position in the sorted list and the row read
                            // from the range.
                            for (; rowIndex < iLength; rowIndex++ )
                            {
                                string siteItemID = "";
                                siteItemID = siteComponents[rowIndex].SiteComponentID ;

                                if(siteItemID != "")
                                {

                                    BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                                    if (siteItemObj == null)
                                    {
                                        Logger.LogMessage("ERROR IN WRITE CYCLE " + sec.NamedRange, Logger.Level.Kernel);
                                        continue;
                                    }

                                    bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                                    int j = 0;
                                    for(; j < sec.Columns.Count; j ++)
                                    {
                                        string lookUpPropertyID = sec.Columns[j].ToString();

                                        BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                        if (componentProperties.Count > 0)
                                        {
                                            // In the below code we assume that the resultant property for groupped property will be a
                                            // single property.
                                            BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                            if (bPETFlag)
                                                bPETFlag = CheckForEffectivePlantTime(componentProperty.EffectivePlantTime);

                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null  && siteGroupPropID != "")
                                            {
                                                string propValue = null;

                                                // Only the row index is checked. Beyond the last row
                                                // the message is logged and propValue stays null, so
                                                // a record made below carries null.
                                                if (rowIndex < readData.GetLength(0))
                                                    propValue = readData[rowIndex, j].ToString();
                                                else
                                                {
                                                    string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                                    Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), "INDEX OUT OF RANGE IN LINE 1709:" + sectionDetails, Logger.Level.Kernel);
                                                }

                                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObject( siteGroupPropID,
                                                                                                                                                                             sec.LookupQualifierID,
                                                                                                                                                                             sec.Mode
                                                                                                                                                                        );
                                                if (qualifierValueObj != null && qualifierValueObj.IsOverrided == false)
                                                {
                                                    PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                    pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;

                                                    if (bPETFlag)
                                                        bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                    if(bPETFlag)
                                                        pvt.PropertyValue = propValue ;
                                                    else
                                                        pvt.PropertyValue = PET_UI_CONSTANT;

                                                    arrGroupPropValuesTransferList.Add(pvt);
                                                }
                                                else
                                                {
                                                     string message = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                                     Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Output data-array sections: one column (layout "C") or one row (layout "R") per
                // component of ComponentTypeID, in collection order, with Headers giving the
                // lookup properties. This is the same traversal the write cycle uses.
                foreach(BELLATORModelEngineDataArrayPropSection sec in model.DataArrayPropSections)
                {
                    if(sec.Direction == "O" && sec.Orientation == "C")
                    {

                        // Read with the section's own Orientation, unlike grouped sections, which
                        // use "R/C".
                        object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, sec.Orientation);

                        BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sec.ComponentTypeID);

                        // Slot of the current component. It is advanced for every component, so
                        // components without a matching property still consume a slot.
                        int i = 0;

                        foreach(BELLATORSiteComponent siteItemObj in siteComponents)
                        {

                            bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                            foreach(BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                            {
                                if (propertyObj.Type == sec.PropertyTypeID)
                                {
                                    // Only the property matching both the type and
                                    // MasterPropertyID is read.
                                    if (propertyObj.PropertyID != sec.MasterPropertyID)
                                    {
                                        continue;
                                    }

                                    if (bPETFlag)
                                        bPETFlag = CheckForEffectivePlantTime(propertyObj.EffectivePlantTime);

                                    int j = 0;
                                    for (; j < sec.Headers.Count; j++)
                                    {
                                        string lookUpPropertyID = sec.Headers[j].ToString();
                                        // Same key as the write cycle: component property ID,
                                        // header lookup ID and section mode.
                                        BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, sec.Mode);
                                        // Existing, non-overridden qualifier values produce
                                        // records. Overridden ones are skipped without a log
                                        // entry, while a missing one is logged.
                                        if (qualifierValueObj != null)
                                        {
                                            if (qualifierValueObj.IsOverrided == false)
                                            {

                                                PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;

                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                // ToString on the cell, so the value is the engine
                                                // cell's text for header j of component i.
                                                if (bPETFlag)
                                                    pvt.PropertyValue = readData[j, i].ToString();
                                                else
                                                    pvt.PropertyValue = PET_UI_CONSTANT;
                                                arrGroupPropValuesTransferList.Add(pvt);

                                            }
                                        }
                                        else
                                        {
                                             string message = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                             Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);
                                        }
                                    }
                                }
                            }

                            i++;
                        }
                    }
                    else if (sec.Direction == "O" && sec.Orientation == "R")
                    {
                        // Row layout: the same component order as the column layout, with headers
                        // across the columns.
                        object[,] readData  = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(model.WorkBookName, sec.NamedRange, sec.Orientation);

                        BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sec.ComponentTypeID);

                        int i = 0;

                        foreach(BELLATORSiteComponent siteItemObj in siteComponents)
                        {

                            bool bPETFlag = CheckForEffectivePlantTime(siteItemObj.EffectivePlantTime);

                            foreach(BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                            {
                                if (propertyObj.Type == sec.PropertyTypeID)
                                {
                                    if (propertyObj.PropertyID != sec.MasterPropertyID)
                                    {
                                        continue;
                                    }

                                    if (bPETFlag)
                                        bPETFlag = CheckForEffectivePlantTime(propertyObj.EffectivePlantTime);

                                    int j = 0;
                                    for (; j < sec.Headers.Count; j++)
                                    {
                                        string lookUpPropertyID = sec.Headers[j].ToString();
                                        BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, sec.Mode);
                                        if (qualifierValueObj != null)
                                        {
                                            if (qualifierValueObj.IsOverrided == false)
                                            {

                                                PropertyValueTransfer pvt = new PropertyValueTransfer();
                                                pvt.PropValueID = qualifierValueObj.SiteGroupPropertyQualifierValueID;

                                                if (bPETFlag)
                                                    bPETFlag = CheckForEffectivePlantTime(qualifierValueObj.EffectivePlantTime);

                                                // Row layout: cell [i, j] is component i, header j.
                                                if (bPETFlag)
                                                    pvt.PropertyValue = readData[i, j].ToString();
                                                else
                                                    pvt.PropertyValue = PET_UI_CONSTANT;
                                                arrGroupPropValuesTransferList.Add(pvt);
                                            }
                                        }
                                        else
                                        {
                                            string sectionDetails = "WorkBook Name: " + model.WorkBookName + "Range Name: " + sec.NamedRange + "\r\nOrientation:" + sec.Orientation + "\r\n";
                                            string message = "READ ERROR IN " + sectionDetails;
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(message, Logger.Level.Kernel);
                                        }
                                    }
                                }
                            }

                            // Advanced after every component, keeping rows aligned with the write
                            // cycle's slots.
                            i++;
                        }
                    }
                }
            }

            // Single output cells are appended to the property list last, after all range
            // sections.
            ReadSingleCellValues(ref arrPropValuesTransferList);
            return true;
        }


        /// <summary>
        /// Applies a just-written equipment range back to the model during the engine merge. It
        /// re-reads the range into the section's array, sorts the master component's site
        /// components as the write cycle did, and writes Name and raw PlantUnit into the array. It
        /// copies the Tag cell into EquipmentTag and sets PropertyValue on each non-overridden
        /// value object of the section's mode from its cell. Unlike the read cycle it assigns model
        /// values directly and applies no plant-time check.
        /// </summary>
        private void ExecuteInternalRead(BELLATORExecutionEngineModelEquipmentSection modelEquipSec, string MasterCompID, string WorkBookName)
        {
            // The array is replaced before the master component check, so an unknown ID still
            // leaves the section holding the range contents.
            modelEquipSec.EquipmentModelData.Data = _symExcelWrapper.GetDataFromNamedRangeAsObjectArray(WorkBookName, modelEquipSec.RangeName, modelEquipSec.Orientation);

            BELLATORMasterComponent MasterComponentObj = BELLATORModel.Model.GetMasterComponentByID(MasterCompID);
            if (MasterComponentObj == null)
                return;

            int iRow = 0;
            // Same sort as the write cycle, so slot i is the component that was written into slot
            // i.
            int iLen = MasterComponentObj.SiteComponentsObj.Count;
            MasterComponentObj.SiteComponentsObj.SortColumn = "InternalSortIndex";
            MasterComponentObj.SiteComponentsObj.SortingOrder = GenericComparer.SortOrder.Ascending;
            MasterComponentObj.SiteComponentsObj.Sort();

            for (int i = 0; i < iLen; i++)
            {
                BELLATORSiteComponent siteItemObj = MasterComponentObj.SiteComponentsObj[i];
                string message = "Read Cycle 4:  Range Name: " + modelEquipSec.RangeName + "\r\nOrientation:" + modelEquipSec.Orientation + "\r\n"; ;
                Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);

                if (modelEquipSec.Orientation == "R")
                {
                    foreach (Object value in modelEquipSec.EquipmentModelData.Arrtrs)
                    {
                        if ((string)value == "Name")
                        {
                            int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["Name"];
                            int LocalRow = iRow;
                            string propName = siteItemObj.Name;
                            // Name and PlantUnit are written into the array, overwriting what the
                            // range returned for those cells. PlantUnit goes in raw, not as the
                            // plant level name the write cycle wrote.
                            modelEquipSec.EquipmentModelData.Data[(LocalRow), (iRowNumberForProp)] = propName;
                        }
                        if ((string)value == "PlantUnit")
                        {
                            int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];
                            int LocalRow = iRow;
                            string propName = siteItemObj.PlantUnit;
                            modelEquipSec.EquipmentModelData.Data[(LocalRow), (iRowNumberForProp)] = propName;
                        }
                        // The Tag cell is the only attribute copied from the range into the
                        // component. ToString on a null cell throws NullReferenceException, which
                        // is caught and logged, leaving EquipmentTag unchanged.
                        try
                        {
                            if ((string)value == "Tag")
                            {
                                int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["Tag"];
                                int LocalRow = iRow;
                                string propName = modelEquipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp].ToString();
                                siteItemObj.EquipmentTag = propName;
                            }
                        }
                        catch (Exception exception)
                        {
                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), "Internal Read Error for 'Tag' Property" + exception.Message, Logger.Level.Kernel);
                        }

                    }                    
                    // For each listed master property on this component, every value object of the
                    // section's mode that is not overridden takes the text of the property's cell.
                    foreach ( Object value in modelEquipSec.EquipmentModelData.Properties)
                    {
                        BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);
                        string propertyValue = "";
                        if (propObj != null)
                        {
                            propertyValue = propObj.GetValueForPropertyMode(modelEquipSec.ModeID);
                            if (propObj != null)
                            {
                                // Column of the property, keyed by the component property's
                                // PropertyID, the same key the write cycle used.
                                int iColNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];

                                BELLATORSiteComponentPropertyValues valuesObj = propObj.Values;
                                if (valuesObj != null)
                                {
                                    foreach (BELLATORSiteComponentPropertyValue valueObj in valuesObj)
                                    {
                                        if (valueObj.ModeID == modelEquipSec.ModeID)
                                        {
                                            if (valueObj.IsOverrided == false)
                                            {
                                                message = "Read Cycle 5:  Range Name: " + modelEquipSec.RangeName + "\r\nOrientation:" + modelEquipSec.Orientation + "\r\n";
                                                Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);

                                                // A null cell sets an empty string, so a blank
                                                // engine cell clears the model value. Overridden
                                                // values are not touched here.
                                                if (modelEquipSec.EquipmentModelData.Data[iRow, iColNumberForProp] != null)
                                                {
                                                    valueObj.PropertyValue = modelEquipSec.EquipmentModelData.Data[iRow, iColNumberForProp].ToString();
                                                }
                                                else
                                                {
                                                    valueObj.PropertyValue = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                }
                else // case where the orientation is "C"
                {
                    foreach (Object value in modelEquipSec.EquipmentModelData.Arrtrs)
                    {
                        if ((string)value == "Name")
                        {
                            int iRow1 = iRow;
                            int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["Name"];
                            string propName = siteItemObj.Name;
                            // Column layout: the attribute's row comes from PropertyIDIndex and
                            // the component slot is the column.
                            modelEquipSec.EquipmentModelData.Data[ (iRowNumberForProp), (iRow1)] = propName;
                        }
                        if ((string)value == "PlantUnit")
                        {
                            int iRow1 = iRow;
                            int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["PlantUnit"];
                            string propName = siteItemObj.PlantUnit;
                            modelEquipSec.EquipmentModelData.Data[ (iRowNumberForProp), (iRow1)] = propName;
                        }
                        try
                        {
                            if ((string)value == "Tag")
                            {
                                int iRowNumberForProp = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex["Tag"];
                                // Reads the Tag at [attribute row, component slot]; a null cell
                                // throws, and the catch below logs it.
                                string propName = modelEquipSec.EquipmentModelData.Data[iRowNumberForProp, iRow].ToString();

                                siteItemObj.EquipmentTag = propName;
                            }
                        }
                        catch (Exception exception)
                        {
                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), "Internal Read Error for 'Tag' Property" + exception.Message, Logger.Level.Kernel);
                        }
                    }

                    foreach( Object value in modelEquipSec.EquipmentModelData.Properties )
                    {
                        BELLATORSiteComponentProperty propObj = siteItemObj.GetPropertyFromMasterPropID((string)value);
                        if (propObj != null)
                        {
                            int iRowNumberForProp = iRow;
                            // Row of the property in the transposed array; the column is the
                            // component slot.
                            int LocalRow = (int)modelEquipSec.EquipmentModelData.PropertyIDIndex[propObj.PropertyID];

                            BELLATORSiteComponentPropertyValues valuesObj = propObj.Values;
                            if (valuesObj != null)
                            {
                                foreach (BELLATORSiteComponentPropertyValue valueObj in valuesObj)
                                {
                                    if (valueObj.ModeID == modelEquipSec.ModeID)
                                    {
                                        if (valueObj.IsOverrided == false)
                                        {
                                            message = "Read Cycle 6:  Range Name: " + modelEquipSec.RangeName + "\r\nOrientation:" + modelEquipSec.Orientation + "\r\n";
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage("READ ERROR IN " + message, Logger.Level.Kernel);

                                            // Same null rule as the row layout, with the indexes
                                            // transposed: [property row, component slot].
                                            if (modelEquipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp] != null)
                                            {
                                                valueObj.PropertyValue = modelEquipSec.EquipmentModelData.Data[LocalRow, iRowNumberForProp].ToString();
                                            }
                                            else
                                            {
                                                valueObj.PropertyValue = string.Empty;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                iRow++;
            }
        }
        /// <summary>
        /// Applies a grouped input range, read back after the engine merge, to the model. It
        /// handles only Direction "I" sections and walks them exactly as the write cycle did. Each
        /// cell, [lookup, component] in layout "C" or [component, lookup] in layout "R", goes back
        /// to the qualifier it came from through SetQualifierValue, keyed by group property ID,
        /// LookupQualifierID and Mode. Null cells become empty strings, and no plant-time check is
        /// applied.
        /// </summary>
        private void ExecuteInternalReadGroupedProperties(BELLATORModelEngineGroupedPropSection sec, object[,] dataArray, BELLATORExecutionEngineModel model)
        {
            if(sec.Direction == "I" && sec.Orientation == "C")
            {
                if(!sec.UseInternalSortIndex)
                {
                    int i = 0;
                    for(; i < sec.Columns.Count; i++)
                    {
                        string siteItemID = "";
                        // Column i's header names the component, exactly as when the range was
                        // filled.
                        siteItemID = sec.Columns[i].ToString();

                        if(siteItemID != "")
                        {
                            BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                            // A component ID that no longer resolves is skipped without logging,
                            // unlike in the write cycle.
                            if(siteItemObj != null)
                            {
                                int j = 0;
                                for(; j < sec.Rows.Count; j ++)
                                {
                                    string lookUpPropertyID = sec.Rows[j].ToString();

                                    // Only the first property of the section type is used,
                                    // matching the property the write cycle read from.
                                    BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                    if (componentProperties.Count > 0)
                                    {
                                        // In the below code we assume that the resultant property for groupped property will be a
                                        // single property.
                                        BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                        // Each cell has its own try, so one failing lookup,
                                        // out-of-range index or set is logged and the rest of the
                                        // section still applies.
                                        try
                                        {
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                string propValue ;
                                                if (dataArray[j, i] != null)
                                                {
                                                    propValue = dataArray[j, i].ToString();
                                                }
                                                else
                                                {
                                                    propValue = string.Empty;
                                                }
                                                // Keyed by the same group property, qualifier and
                                                // mode used to fetch the value when writing.
                                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.SetQualifierValue( siteGroupPropID,
                                                                                                                sec.LookupQualifierID,
                                                                                                                sec.Mode,
                                                                                                                propValue);
                                            }
                                        }
                                        catch(Exception exception)
                                        {
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), exception.Message, Logger.Level.Kernel); 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if(sec.UseInternalSortIndex)
                {
                    string masterComponentID = sec.MasterComponentType;
                    //
                    // Get all the site components that need to be of the following master component type and have
                    // valid properties exposed with the given property type.
                    BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID( sec.PropertyTypeID, masterComponentID);
                    // Rebuilds the same filtered list and sort as the write cycle, so column i is
                    // the same component as when the range was filled.
                    int iLength = siteComponents.Count;
                    siteComponents.SortColumn = "InternalSortIndex";
                    siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending ;
                    siteComponents.Sort() ;

                    int i = 0;

                    for (; i < iLength; i++ )
                    {
                        string siteItemID = "";
                        siteItemID = siteComponents[i].SiteComponentID ;

                        if(siteItemID != "")
                        {

                            BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                            if(siteItemObj != null)
                            {
                                int j = 0;
                                for(; j < sec.Rows.Count; j ++)
                                {
                                    string lookUpPropertyID = sec.Rows[j].ToString();

                                    BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                    if (componentProperties.Count > 0)
                                    {
                                        // In the below code we assume that the resultant property for groupped property will be a
                                        // single property.
                                        BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                        try
                                        {
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                string propValue;
                                                // Column layout: cell [j, i] is lookup row j for the
                                                // component at sorted position i.
                                                if (dataArray[j, i] != null)
                                                {
                                                    propValue = dataArray[j , i].ToString();
                                                }
                                                else
                                                {
                                                     propValue = string.Empty;
                                                }

                                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.SetQualifierValue( siteGroupPropID,
                                                                                                                sec.LookupQualifierID,
                                                                                                                sec.Mode,
                                                                                                                propValue);
                                            }
                                        }
                                        catch(Exception exception)
                                        {
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), exception.Message, Logger.Level.Kernel); 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if(sec.Direction == "I" && sec.Orientation == "R")
            {
                if(!sec.UseInternalSortIndex)
                {

                    int i = 0;
                    // Row layout without the sort index: row i names the component and column j
                    // the lookup property.
                    for (; i < sec.Rows.Count; i++)
                    {
                        string siteItemID = "";
                        siteItemID = sec.Rows[i].ToString();

                        if(siteItemID != "")
                        {
                            BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                            if(siteItemObj != null)
                            {
                                int j = 0;
                                for (; j < sec.Columns.Count; j++)
                                {

                                    string lookUpPropertyID = sec.Columns[j].ToString();
                                    BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                    if (componentProperties.Count > 0)
                                    {
                                        // In the below code we assume that the resultant property for groupped property will be a
                                        // single property.
                                        BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                        try
                                        {
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                // Starts empty and is replaced only for a non-null
                                                // cell, giving the same result as the column
                                                // layout's explicit else.
                                                string propValue = string.Empty;
                                                if (dataArray[i, j] != null)
                                                {
                                                    propValue = dataArray[i, j].ToString();
                                                }
                                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.SetQualifierValue( siteGroupPropID,
                                                                                                                sec.LookupQualifierID,
                                                                                                                sec.Mode,
                                                                                                                propValue);
                                            }
                                        }
                                        catch(Exception exception)
                                        {
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), exception.Message, Logger.Level.Kernel); 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if(sec.UseInternalSortIndex)
                {

                    string masterComponentID = sec.MasterComponentType;
                    //
                    // Get all the site components that need to be of the following master component type and have
                    // valid properties exposed with the given property type.
                    BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByPropertyTypeAndMasterComponentID( sec.PropertyTypeID, masterComponentID);
                    // Same filter and InternalSortIndex order as the write cycle, so row i maps to
                    // the same component.
                    int iLength = siteComponents.Count;
                    siteComponents.SortColumn = "InternalSortIndex";
                    siteComponents.SortingOrder = GenericComparer.SortOrder.Ascending ;
                    siteComponents.Sort() ;

                    int i = 0;

                    for (; i < iLength; i++ )
                    {
                        string siteItemID = "";
                        siteItemID = siteComponents[i].SiteComponentID ;

                        if(siteItemID != "")
                        {

                            BELLATORSiteComponent siteItemObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteItemID);

                            if(siteItemObj != null)
                            {
                                int j = 0;
                                for(; j < sec.Columns.Count; j ++)
                                {
                                    string lookUpPropertyID = sec.Columns[j].ToString();

                                    BELLATORSiteComponentProperties componentProperties = siteItemObj.Properties.FilterPropertiesByPropertyType(sec.PropertyTypeID);

                                    if (componentProperties.Count > 0)
                                    {
                                        // In the below code we assume that the resultant property for groupped property will be a
                                        // single property.
                                        BELLATORSiteComponentProperty componentProperty = componentProperties[0];
                                        try
                                        {
                                            string siteGroupPropID = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteGroupPropID(componentProperty.ID, lookUpPropertyID);

                                            if (siteGroupPropID != null && siteGroupPropID != "")
                                            {
                                                string propValue = string.Empty;
                                                // Cell [i, j]: the component at sorted row i and
                                                // lookup property column j.
                                                if (dataArray[i, j] != null)
                                                {
                                                    propValue = dataArray[i, j].ToString();
                                                }

                                                BELLATORModel.SiteGroupPropertyQualifierValuesObj.SetQualifierValue( siteGroupPropID,
                                                                                                                sec.LookupQualifierID,
                                                                                                                sec.Mode,
                                                                                                                propValue);
                                            }
                                        }
                                        catch(Exception exception)
                                        {
                                            Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(BELLATORExecutionEngine), exception.Message, Logger.Level.Kernel); 
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a read-back data-array range into the qualifier values. Overridden values are
        /// kept, and null cells clear non-overridden values. As in the write cycle, only the
        /// MasterPropertyID property of the matching type is applied.
        /// </summary>
        private void ExecuteInternalReadDataArrays(BELLATORModelEngineDataArrayPropSection sec, object[,] dataArray)
        {

            // The traversal repeats the write cycle's: components of ComponentTypeID in collection
            // order, one column each in layout "C" and one row each in layout "R", with headers on
            // the other axis. Example: the second component's value for the third header is
            // dataArray[2, 1] in layout "C" and dataArray[1, 2] in layout "R".
            if(sec.Direction == "I" && sec.Orientation == "C")
            {
                // the data has to have the same length as the number of equipments in a particular module.

                BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sec.ComponentTypeID);

                // Advanced after every component, matching the write cycle, so slots line up even
                // for components without a matching property.
                int i = 0;

                foreach (BELLATORSiteComponent siteItemObj in siteComponents)
                {
                    foreach (BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                    {
                        if (propertyObj.Type == sec.PropertyTypeID)
                        {
                            // Only the MasterPropertyID property of the section type is applied;
                            // other properties of that type are passed over.
                            if (propertyObj.PropertyID != sec.MasterPropertyID)
                            {
                                continue;
                            }
                            int j = 0;
                            for (; j < sec.Headers.Count; j++)
                            {
                                string lookUpPropertyID = sec.Headers[j].ToString();
                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, sec.Mode);
                                if (qualifierValueObj != null)
                                {
                                    // Non-null cells set the text and null cells clear the value.
                                    // In both branches, overridden qualifier values are left as
                                    // they are.
                                    if (dataArray[j, i] != null)
                                    {
                                        if (!qualifierValueObj.IsOverrided)
                                        {
                                            qualifierValueObj.PropertyValue = dataArray[j, i].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (!qualifierValueObj.IsOverrided)
                                        {
                                            qualifierValueObj.PropertyValue = string.Empty;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    i++;
                }

            }
            else if (sec.Direction == "I" && sec.Orientation == "R")
            {
                // the data has to have the same length as the number of equipments in a particular module.

                BELLATORSiteComponents siteComponents = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sec.ComponentTypeID);

                // Row layout: component slot i selects the row and header j the column.
                int i = 0;

                foreach (BELLATORSiteComponent siteItemObj in siteComponents)
                {
                    foreach (BELLATORSiteComponentProperty propertyObj in siteItemObj.Properties)
                    {
                        if (propertyObj.Type == sec.PropertyTypeID)
                        {
                            if (propertyObj.PropertyID != sec.MasterPropertyID)
                            {
                                continue;
                            }
                            int j = 0;
                            for (; j < sec.Headers.Count; j++)
                            {
                                string lookUpPropertyID = sec.Headers[j].ToString();
                                BELLATORSiteGroupPropertyQualifierValue qualifierValueObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetQualifierValueObjectForModeSiteCompAndLookUpProp(propertyObj.ID, lookUpPropertyID, sec.Mode);
                                if (qualifierValueObj != null)
                                {
                                    if (dataArray[i, j] != null)
                                    {
                                        if (!qualifierValueObj.IsOverrided)
                                        {
                                            qualifierValueObj.PropertyValue = dataArray[i, j].ToString();
                                        }
                                    }
                                    else
                                    {
                                        if (!qualifierValueObj.IsOverrided)
                                        {
                                            qualifierValueObj.PropertyValue = string.Empty;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    i++;
                }
            }
        }
        /// <summary>
        /// Writes each single input cell of every model from one site component property value. It
        /// resolves the component through SourceItemID or the property's ComponentID, then chains
        /// the plant-time check over component, property and mode value. It picks the value by the
        /// override rules and writes it as a 1 by 1 array. With ReadInputsFromEngine set, an engine
        /// cell that is non-empty while the model value is empty is kept and pushed into the model
        /// through ReadInternalSingleCellValues. Each cell has its own try.
        /// </summary>
        public void WriteSingleCellValues()
        {
            try
            {
                BELLATORExecutionEngineModels EEModelArray = LRREEModel.EEModel;

                foreach (BELLATORExecutionEngineModel model in EEModelArray)
                {
                    // Only sources with Direction "I" are written; any other direction is passed
                    // over by continue.
                    foreach (CellValueSource valueSource in model.InputCellRanges.Values)
                    {
                        try
                        {
                            if (valueSource.Direction == "I")
                            {
                                string sourceItemID = valueSource.SourceItemID;
                                string sourcePropID = valueSource.SourcePropertyValueID;
                                string currMode = valueSource.Mode;
                                string propValue = "";

                                BELLATORSiteComponent componentObj = null;
                                // A null item ID falls back to the component that owns the source
                                // property.
                                if (sourceItemID != null)
                                    componentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sourceItemID);

                                //To get the Component Proper Effective Plant Time 
                                bool bPETFlag = true;
                                // SourcePropertyValueID is looked up as a site component property
                                // ID. The result feeds the fallback component lookup and the
                                // property's plant-time check.
                                BELLATORSiteComponentProperty componentPropertyObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourcePropID);

                                // When neither SourceItemID nor the property's ComponentID
                                // resolves a component, the flag stays true on the component side,
                                // and only the property and value times can clear it.
                                if (componentObj != null)
                                    bPETFlag = CheckForEffectivePlantTime(componentObj.EffectivePlantTime);
                                else
                                {

                                    if (componentPropertyObj != null)
                                    {
                                        //if check is made in LDP. This is never expected to be null
                                        string siteComponentId = componentPropertyObj.ComponentID;
                                        componentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentId);
                                    }

                                    if (componentObj != null)
                                        bPETFlag = CheckForEffectivePlantTime(componentObj.EffectivePlantTime);
                                }
                                //Proper effective Plant time is not expected to be NULL. 

                                if (componentPropertyObj != null)
                                {

                                    // The property's time narrows the flag only after the
                                    // component passed.
                                    if (bPETFlag)
                                        bPETFlag = CheckForEffectivePlantTime(componentPropertyObj.EffectivePlantTime);
                                }



                                // Same lookup as componentPropertyObj. A null result is logged and
                                // the cell is not written at all.
                                BELLATORSiteComponentProperty siteCompMasterPropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourcePropID);
                               if (siteCompMasterPropObj == null)
                               {
                                   Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle" + valueSource.NamedRange, Logger.Level.Kernel);
                                   continue;
                               }
                               // The value object for the source's mode. When it is missing the
                               // source is logged and skipped, so its cell keeps its previous
                               // contents.
                               BELLATORSiteComponentPropertyValue siteCompValueObj = siteCompMasterPropObj.GetValueObjectForPropertyMode(currMode);
                               if (siteCompValueObj == null)
                               {
                                   Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle" + valueSource.NamedRange, Logger.Level.Kernel);
                                   continue;
                               }
                               if (siteCompValueObj != null && bPETFlag)

                                   bPETFlag = CheckForEffectivePlantTime(siteCompValueObj.EffectivePlantTime);

                                // Overridden-only cells: an overridden value that passes the flag
                                // gives ActualPropertyValue; anything else gives an empty string.
                                if (valueSource.IsOverridenValueOnly)
                                {
                                    if (siteCompValueObj == null)
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle" + valueSource.NamedRange, Logger.Level.Kernel);
                                        continue;
                                    }
                                    if (siteCompValueObj.IsOverrided)
                                    {
                                        if (bPETFlag)
                                            propValue = siteCompValueObj.ActualPropertyValue;
                                        else
                                            propValue = string.Empty;
                                    }
                                    else
                                    {
                                        if (bPETFlag)
                                            propValue = string.Empty;
                                        else
                                            propValue = string.Empty;
                                    }
                                }
                                else
                                {
                                    if (siteCompValueObj == null)
                                    {
                                        Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle" + valueSource.NamedRange, Logger.Level.Kernel);
                                        continue;
                                    }
                                    // Outside mode "2", an override gives ActualOverridedValue and
                                    // a non-override gives ActualPropertyValue. In mode "2",
                                    // ActualPropertyValue is used whether or not the value is
                                    // overridden. A failed flag gives an empty string in every
                                    // branch.
                                    if (siteCompValueObj.ModeID != "2")
                                    {
                                        if (siteCompValueObj.IsOverrided)
                                        {
                                            if (bPETFlag)
                                                propValue = siteCompValueObj.ActualOverridedValue;
                                            else
                                                propValue = string.Empty;

                                        }
                                        else
                                        {
                                            if (bPETFlag)
                                                propValue = siteCompValueObj.ActualPropertyValue;
                                            else
                                                propValue = string.Empty;

                                        }
                                    }
                                    else
                                    {
                                        if (bPETFlag)
                                            propValue = siteCompValueObj.ActualPropertyValue;
                                        else
                                            propValue = string.Empty;
                                    }
                                }

                                // PutDataToCell takes a two-dimensional array, so the single value
                                // goes in slot [0, 0].
                                object[,] cellValue = new object[1, 1];
                                object objectValue;

                                // Numeric text is stored as the object returned by
                                // Validator.CanConvertToDouble, other text as the string.
                                if ((Validator.CanConvertToDouble(propValue, out objectValue)) == true)
                                {
                                    cellValue[0, 0] = objectValue;
                                }
                                else
                                {
                                    cellValue[0, 0] = propValue;
                                }
                                if (_options.ReadInputsFromEngine)
                                {
                                    // The engine cell is read before this cycle writes it, so it
                                    // still holds what the engine or the workbook left there.
                                    string engineData = _symExcelWrapper.GetDataFromCell(model.WorkBookName, valueSource.NamedRange);
                                    bool updateProperty = false;

                                    string CellData;

                                    if (cellValue[0, 0] != null)
                                    {
                                        CellData = cellValue[0, 0].ToString();
                                    }
                                    else
                                    {
                                        CellData = string.Empty;
                                    }
                                    // The engine value is kept only when the model value is empty
                                    // and the engine cell is not. Example: the model gives "" and
                                    // the cell holds "42", so the cell is rewritten with the
                                    // string "42" and the model property takes "42". With model
                                    // value "7", the cell gets 7 and the model is unchanged.
                                    if (CellData == null || CellData == string.Empty)
                                    {
                                        if (engineData != null)
                                        {
                                            if (engineData != string.Empty)
                                            {
                                                cellValue[0, 0] = engineData;
                                                updateProperty = true;
                                            }
                                        }
                                    }
                                    // The cell is written in both cases. When updateProperty is
                                    // set, it receives the engine's own text.
                                    _symExcelWrapper.PutDataToCell(model.WorkBookName, valueSource.NamedRange, cellValue);
                                    // Applied after the cell write, so the model ends up holding
                                    // the same text as the cell.
                                    if(updateProperty)
                                    {
                                        //backend proper will be updated after reading the cell value.
                                        ReadInternalSingleCellValues(valueSource, engineData);
                                    }
                                }
                                else
                                {
                                    // Path without the merge: the model value is written with no
                                    // engine read.
                                    _symExcelWrapper.PutDataToCell(model.WorkBookName, valueSource.NamedRange, cellValue);
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        catch
                        {
                            // A failure in one source is logged with its named range, and the loop
                            // moves on to the next source.
                            Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle" + valueSource.NamedRange , Logger.Level.Kernel);
                        }
                      
                    }
                }
            }
            catch
            {
                // Reached only by exceptions outside the per-source try, such as during model
                // enumeration. In that case the remaining cells are not written.
                Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Write Cycle", Logger.Level.Kernel);
            } 
        } 

        /// <summary>
        /// Runs the configured entry-point macro of the startup workbook, passing the active run
        /// control set as its only argument. The workbook name ("StartupWB") and the macro name
        /// ("EntryPoint") both come from LRREEModel.ModelConfigs. If no file exists at ExcelAppPath
        /// joined with that workbook name, nothing happens and nothing is logged.
        /// </summary>
        public void ExecuteEntryPointMethod()
        {
            // The path is built with one backslash separator between ExcelAppPath and the
            // configured workbook name.
            if (File.Exists(_symExcelWrapper.ExcelAppPath + @"\" + LRREEModel.ModelConfigs.GetValueForParam("StartupWB")))
            {
                Object[] ooParams = new Object[1];

                // Read through RunControlSetObj, so a null run control set is passed on as a null
                // argument.
                ooParams.SetValue(RunControlSetObj, 0);
    
                _symExcelWrapper.ExecuteMacro(LRREEModel.ModelConfigs.GetValueForParam("StartupWB"), LRREEModel.ModelConfigs.GetValueForParam("EntryPoint"), ooParams);
            }
        }

        /// <summary>
        /// Appends one PropertyValueTransfer per single output cell of every model to the list
        /// passed in, keyed by the value object's ID. The engine cell text is reported when the
        /// plant-time chain over component, property and mode value holds, and PET_UI_CONSTANT
        /// otherwise. Overridden or missing value objects add nothing. A source property that
        /// cannot be found is logged at Error level and skipped. The list is only appended to,
        /// never cleared.
        /// </summary>
        public void ReadSingleCellValues(ref ArrayList arrPropValuesList)
        {
            try
            {
                BELLATORExecutionEngineModels EEModelArray = LRREEModel.EEModel;

                foreach (BELLATORExecutionEngineModel model in EEModelArray)
                {
                    foreach (CellValueSource valueSource in model.OutputCellRanges.Values)
                    {
                        // Only sources with Direction "O" are read; all others are passed over.
                        if (valueSource.Direction == "O")
                        {
                             string sourceItemID = valueSource.SourceItemID;
                            string sourcePropID = valueSource.SourcePropertyValueID;
                            string currMode = valueSource.Mode;
                            // The cell is read before any model lookup, even for sources that are
                            // skipped below.
                            string updatePropValue = _symExcelWrapper.GetDataFromCell( model.WorkBookName, valueSource.NamedRange);

                            //To get the Component Proper Effective Plant Time 
                            bool bPETFlag = true;
                            BELLATORSiteComponent componentObj = null;
                            // The component comes from SourceItemID when one is given, otherwise
                            // from the source property's ComponentID.
                            if (sourceItemID != null)
                                componentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(sourceItemID);
                            BELLATORSiteComponentProperty sourcePropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourcePropID);


                            if (componentObj != null)
                                bPETFlag = CheckForEffectivePlantTime(componentObj.EffectivePlantTime);
                            else
                            {
                                // With no component and no property there is nothing to check
                                // against, so the source is logged and skipped.
                                if (sourcePropObj == null)
                                {
                                    Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Read Cycle - The Plant Item Attribute in the range does not exist - Range is - " + valueSource.NamedRange + "   ", Logger.Level.Error);
                                    continue;
                                }
                                string siteComponentId = sourcePropObj.ComponentID;
                                componentObj = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(siteComponentId);

                                if (componentObj != null)
                                {
                                    bPETFlag = CheckForEffectivePlantTime(componentObj.EffectivePlantTime);
                                }
                            }
                            //if check is made in LDP. This is never expected to be null
                            if (sourcePropObj == null)
                            {
                                // Covers sources whose component resolved directly but whose
                                // property does not exist.
                                Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Read Cycle - The Plant Item Attribute in the range does not exist - Range is - " + valueSource.NamedRange + "   ", Logger.Level.Error);
                                continue;
                            }
                            // The property's time narrows the flag after the component's, as on
                            // the write side.
                            if (bPETFlag)
                                bPETFlag = CheckForEffectivePlantTime(sourcePropObj.EffectivePlantTime);


                             BELLATORSiteComponentPropertyValue sitePropValueObj = sourcePropObj.GetValueObjectForPropertyMode(currMode);
                             // Only an existing, non-overridden value object yields a record;
                             // otherwise nothing is added and nothing is logged.
                             if( sitePropValueObj != null && sitePropValueObj.IsOverrided == false)
                             {
                                 PropertyValueTransfer pvt = new PropertyValueTransfer();
                                 pvt.PropValueID = sitePropValueObj.ID;

                                 if (bPETFlag)
                                     bPETFlag = CheckForEffectivePlantTime(sitePropValueObj.EffectivePlantTime);
                                 
                                 if(bPETFlag)
                                 {
                                    pvt.PropertyValue = updatePropValue;
                                 }
                                 else
                                 {
                                     // The value chain failed, so the placeholder replaces the
                                     // engine text.
                                     pvt.PropertyValue = PET_UI_CONSTANT;
                                 }
                                 arrPropValuesList.Add(pvt);
                             }
                        }
                        else
                        {
                            continue;
                        }

                    }
                }
            }
            catch
            {
                // One try covers every model and cell, so an exception stops the remaining cells.
                // Records already appended stay in the list.
                Valnoria.Utils.MessageLogger.Logger.LogMessage("Error in Read Cycle", Logger.Level.Error); 
            }
        }

        /// <summary>
        /// Pushes engine text from a single input cell into the model value of the source property
        /// for the source's mode. Only Direction "I" sources are handled. A missing property or
        /// value object leaves the model as it is, and overridden values are not replaced.
        /// </summary>
        public void ReadInternalSingleCellValues(CellValueSource cvs, string data)
        {
            if (cvs.Direction == "I")
            {
                string sourcePropID = cvs.SourcePropertyValueID;
                string currMode = cvs.Mode;
                BELLATORSiteComponentProperty sourcePropObj = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourcePropID);
                if (sourcePropObj != null)
                {
                    BELLATORSiteComponentPropertyValue sitePropValueObj = sourcePropObj.GetValueObjectForPropertyMode(currMode);
                    if (sitePropValueObj != null)
                    {
                        if (!sitePropValueObj.IsOverrided)
                        {
                            // The property is looked up again by the same ID, and the raw cell
                            // text is written through WriteValueForPropertyMode for the source's
                            // mode.
                            BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(sourcePropID).WriteValueForPropertyMode(currMode, data);
                        }
                    }
                }
            }
        }//end function 

        /// <summary>
        /// Checks for effective plant time
        /// </summary>
        private bool CheckForEffectivePlantTime(DateTime effectivePlantTime)
        {
            // With CheckPET off, every value counts as effective and RunControlSetObj is not read.
            if (!CheckPET)
                return true;
            // True only when the data window start is strictly later than the effective plant
            // time. Example: a start of 10:00 and an effective time of 09:30 give a positive
            // difference and true. Equal times give zero ticks and false, as does any later
            // effective time. RunControlSetObj and its DataWindowObj must be set while CheckPET is
            // on.
            if (RunControlSetObj.DataWindowObj.StartTime.Subtract(effectivePlantTime).Ticks > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Options whose ReadInputsFromEngine flag controls the engine merge. Setting this property
        /// replaces the object both write paths consult.
        /// </summary>
        public BELLATOROptions OptionsObj
        {
            get { return _options; }
            set { _options = value; }
        }

        /// <summary>
        /// Run control set used for the data window start time and as the entry macro argument. It
        /// must be set after the parameterless constructor whenever CheckPET is true.
        /// </summary>
        public RunControlSet RunControlSetObj
        {
            get { return _activeRuncontrolSet; }
            set { _activeRuncontrolSet = value; }
        }

        /// <summary>
        /// Wrapper used for all workbook access. Every public cycle and workbook operation here
        /// dereferences it.
        /// </summary>
        public SymExcelWrapper SymExcelWrapperObj
        {
            get { return _symExcelWrapper; }
            set { _symExcelWrapper = value; }
        }

        /// <summary>
        /// Turns the effective-plant-time check on or off for all later calls. While it is false,
        /// no value is blanked or replaced with PET_UI_CONSTANT.
        /// </summary>
        public bool CheckPET
        {
            get { return _checkPET; }
            set { _checkPET = value; }
        }
    }
}
