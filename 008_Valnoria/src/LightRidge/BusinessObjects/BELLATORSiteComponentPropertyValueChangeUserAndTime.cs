/*
 * Maps rows of the SiteComponentPropertyValueChangeUserAndTimeRecording table to objects, and
 * provides a collection that can be queried for those objects. The record class loads a row
 * through CopyRecord and exposes each column as a property whose setter calls SetDirtyFlag. It
 * writes its values back into command parameters through SetData. The collection keeps a private
 * two-level index, run ID and then site component property ID, which its ItemAdded handler fills
 * so that GetSiteComponetValueUAT can answer without a scan. Its other queries walk every item in
 * order and either build a new collection or return distinct values, and several resolve each
 * item's property and component through the global BELLATORModel lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Valnoria.Globals;
using Valnoria;
using Valnoria.BusinessObjects;
using System.Collections;
using DisplayTypes = Valnoria.Globals.Enums.DisplayTypes;
using DisplayEditTypes = Valnoria.Globals.Enums.DisplayEditTypes;

namespace Valnoria.LightRidge.BusinessObjects
{
    /// <summary>
    /// The table name here ties the class to its stored rows. Each property's SymDataFieldAttribute
    /// names its column, and the same name strings reappear in CopyRecord, SetData and the
    /// SetDirtyFlag calls, so renaming a column means changing all four places together.
    /// </summary>
    [SymDataTableAttribute("SiteComponentPropertyValueChangeUserAndTimeRecording")]
    public class BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording : BaseObject
    {
        string _id; //ID Key
        string _siteComponentPropertyID;
        string _propertyValue;
        string _propertyValue_SCEN;
        string _propertyValue_SS;
        string _runID;
        string _masterPlantItemName;
        string _siteComponentPropertyValueID;
        /// <summary>
        /// Start and end times are kept as text, not as DateTime. The collection's filters and time
        /// lookups compare them by exact string equality, so two spellings of the same instant
        /// count as different times.
        /// </summary>
        string _startTime;
        string _endTime;
        /// <summary>
        /// Defaults to false for a new object; CopyRecord overwrites it only when the IsRecorded
        /// column is not DBNull.
        /// </summary>
        bool _isRecorded;
        string _masterPlantItemAttributeName;
        string _plantItemName;
        string _modeName;
        string _equipmentTag;
        string _gpAndDADetails;

        /// <summary>
        /// /default constructor
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording()
        {
            // Every new object gets a fresh GUID string as its key, set through the property so
            // the ID is flagged dirty. CopyRecord replaces it when the loaded row has a non-null
            // ID, and otherwise the generated one stays.
            ID = Guid.NewGuid().ToString();
        }


        /// <summary>
        /// ID is the key field. Like every property below, its setter stores the value and then
        /// calls SetDirtyFlag with the property's own name, with no equality check, so assigning
        /// the same value again still marks it dirty.
        /// </summary>
        [SymKeyFieldAttribute("ID")]
        [SymDataFieldAttribute("ID", "ID", "ID", false, 0, DisplayTypes.GridControl)]
        public string ID
        {
            get { return _id; }
            set
            {
                _id = value;
                SetDirtyFlag("ID");
            }

        }

        /// <summary>
        /// Second level of the collection's index key, paired with RunID. Changing it after the
        /// object has been added to a collection does not move its index entry, because the
        /// collection writes its index only when an item is added.
        /// </summary>
        [SymDataFieldAttribute("SiteComponentPropertyID", "SiteComponentPropertyID", "SiteComponentPropertyID", false, 0, DisplayTypes.GridControl)]
        public string SiteComponentPropertyID
        {
            get { return _siteComponentPropertyID; }
            set
            {
                _siteComponentPropertyID = value;
                SetDirtyFlag("SiteComponentPropertyID");
            }

        }

        /// <summary>
        /// PropertyValue, PropertyValue_SS and PropertyValue_SCEN share the same display settings
        /// and pass a grid text box edit type, which the ID-style string columns do not.
        /// </summary>
        [SymDataFieldAttribute("PropertyValue", "PropertyValue", "Property Value",
            false, 1, DisplayTypes.GridControl, DisplayEditTypes.GridTextBoxControl)]
        public string PropertyValue
        {
            get { return _propertyValue; }
            set
            {
                _propertyValue = value;
                SetDirtyFlag("PropertyValue");
            }

        }

        [SymDataFieldAttribute("PropertyValue_SS", "PropertyValue_SS", "Property Value SS",
            false, 1, DisplayTypes.GridControl, DisplayEditTypes.GridTextBoxControl)]
        public string PropertyValue_SS
        {
            get { return _propertyValue_SS; }
            set
            {
                _propertyValue_SS = value;
                SetDirtyFlag("PropertyValue_SS");
            }

        }

        [SymDataFieldAttribute("PropertyValue_SCEN", "PropertyValue_SCEN", "Property Value SCEN",
            false, 1, DisplayTypes.GridControl, DisplayEditTypes.GridTextBoxControl)]
        public string PropertyValue_SCEN
        {
            get { return _propertyValue_SCEN; }
            set
            {
                _propertyValue_SCEN = value;
                SetDirtyFlag("PropertyValue_SCEN");
            }

        }

        /// <summary>
        /// RunID is the first level of the collection's index. It must be set, and non-null, before
        /// the object is added to a collection, because Dictionary rejects a null key.
        /// </summary>
        [SymDataFieldAttribute("RunID", "RunID", "RunID", false, 0, DisplayTypes.GridControl)]
        public string RunID
        {
            get { return _runID; }
            set
            {
                _runID = value;
                SetDirtyFlag("RunID");
            }

        }

        [SymDataFieldAttribute("SiteComponentPropertyValueID", "SiteComponentPropertyValueID", "SiteComponentPropertyValueID", false, 0, DisplayTypes.GridControl)]
        public string SiteComponentPropertyValueID
        {
            get { return _siteComponentPropertyValueID; }
            set
            {
                _siteComponentPropertyValueID = value;
                SetDirtyFlag("SiteComponentPropertyValueID");
            }

        }

        [SymDataFieldAttribute("MasterPlantItemName", "MasterPlantItemName", "MasterPlantItemName", false, 0, DisplayTypes.GridControl)]
        public string MasterPlantItemName
        {
            get { return _masterPlantItemName; }
            set
            {
                _masterPlantItemName = value;
                SetDirtyFlag("MasterPlantItemName");
            }

        }

        [SymDataFieldAttribute("MasterPlantItemAttributeName", "MasterPlantItemAttributeName", "MasterPlantItemAttributeName", false, 0, DisplayTypes.GridControl)]
        public string MasterPlantItemAttributeName
        {
            get { return _masterPlantItemAttributeName; }
            set
            {
                _masterPlantItemAttributeName = value;
                SetDirtyFlag("MasterPlantItemAttributeName");
            }

        }

        [SymDataFieldAttribute("PlantItemName", "PlantItemName", "PlantItemName", false, 0, DisplayTypes.GridControl)]
        public string PlantItemName
        {
            get { return _plantItemName; }
            set
            {
                _plantItemName = value;
                SetDirtyFlag("PlantItemName");
            }

        }

        [SymDataFieldAttribute("ModeName", "ModeName", "ModeName", false, 0, DisplayTypes.GridControl)]
        public string ModeName
        {
            get { return _modeName; }
            set
            {
                _modeName = value;
                SetDirtyFlag("ModeName");
            }

        }

        [SymDataFieldAttribute("GPAndDADetails", "GPAndDADetails", "GPAndDADetails", false, 0, DisplayTypes.GridControl)]
        public string GPAndDADetails
        {
            get { return _gpAndDADetails; }
            set
            {
                _gpAndDADetails = value;
                SetDirtyFlag("GPAndDADetails");
            }

        }

        [SymDataFieldAttribute("EquipmentTag", "EquipmentTag", "EquipmentTag", false, 0, DisplayTypes.GridControl)]
        public string EquipmentTag
        {
            get { return _equipmentTag; }
            set
            {
                _equipmentTag = value;
                SetDirtyFlag("EquipmentTag");
            }

        }
        
        /// <summary>
        /// StartTime, EndTime and IsRecorded use text box and check box displays rather than the
        /// grid control used by the columns above.
        /// </summary>
        [SymDataFieldAttribute("StartTime", "StartTime", "StartTime", false, 1, DisplayTypes.TextBox)]
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                SetDirtyFlag("StartTime");
            }

        }

        [SymDataFieldAttribute("EndTime", "EndTime", "EndTime", false, 1, DisplayTypes.TextBox)]
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                SetDirtyFlag("EndTime");
            }

        }

        [SymDataFieldAttribute("IsRecorded", "IsRecorded", "IsRecorded", false, 1, DisplayTypes.CheckBox)]
        public bool IsRecorded
        {
            get { return _isRecorded; }
            set
            {
                _isRecorded = value;
                SetDirtyFlag("IsRecorded");
            }

        }
       
        /// <summary>
        /// Copies one data row into this object column by column. Every named column must exist in
        /// the record, and each non-null value must already hold the cast type (a string for the
        /// text columns, a bool for IsRecorded), or the cast throws. DBNull columns are skipped, so
        /// the property keeps what it held before. Each assignment goes through the setter, so
        /// every copied field is flagged dirty.
        /// </summary>
        public override void CopyRecord(IDataRecord drec)
        {

            if (drec["ID"] != DBNull.Value) ID = (string)drec["ID"];
            if (drec["SiteComponentPropertyID"] != DBNull.Value) SiteComponentPropertyID = (string)drec["SiteComponentPropertyID"];
            if (drec["PropertyValue"] != DBNull.Value) PropertyValue = (string)drec["PropertyValue"];
            if (drec["PropertyValue_SS"] != DBNull.Value) PropertyValue_SS = (string)drec["PropertyValue_SS"];
            if (drec["PropertyValue_SCEN"] != DBNull.Value) PropertyValue_SCEN = (string)drec["PropertyValue_SCEN"];
            if (drec["RunID"] != DBNull.Value) RunID = (string)drec["RunID"];
            if (drec["SiteComponentPropertyValueID"] != DBNull.Value) SiteComponentPropertyValueID = (string)drec["SiteComponentPropertyValueID"];
            if (drec["MasterPlantItemName"] != DBNull.Value) MasterPlantItemName = (string)drec["MasterPlantItemName"];
            if (drec["MasterPlantItemAttributeName"] != DBNull.Value) MasterPlantItemAttributeName = (string)drec["MasterPlantItemAttributeName"];
            if (drec["PlantItemName"] != DBNull.Value) PlantItemName = (string)drec["PlantItemName"];
            if (drec["ModeName"] != DBNull.Value) ModeName = (string)drec["ModeName"];
            if (drec["EquipmentTag"] != DBNull.Value) EquipmentTag = (string)drec["EquipmentTag"];
            if (drec["GPAndDADetails"] != DBNull.Value) GPAndDADetails = (string)drec["GPAndDADetails"];
            if (drec["StartTime"] != DBNull.Value) StartTime = (string)drec["StartTime"];
            if (drec["EndTime"] != DBNull.Value) EndTime = (string)drec["EndTime"];
            if (drec["IsRecorded"] != DBNull.Value) IsRecorded = (bool)drec["IsRecorded"];
        }

        public override void SetData(IDataParameterCollection IParams)
        {
            foreach (IDataParameter SqlParams in IParams)
            {
                switch (SqlParams.ParameterName.Replace("@", ""))
                {
                    case "SiteComponentPropertyID":
                        SqlParams.Value = SiteComponentPropertyID;
                        break;
                    case "ID":
                        SqlParams.Value = ID;
                        break;
                    case "PropertyValue":
                        SqlParams.Value = PropertyValue;
                        break;
                    case "PropertyValue_SS":
                        SqlParams.Value = PropertyValue_SS;
                        break;
                    case "PropertyValue_SCEN":
                        SqlParams.Value = PropertyValue_SCEN;
                        break;
                    case "RunID":
                        SqlParams.Value = RunID;
                        break;
                    case "SiteComponentPropertyValueID":
                        SqlParams.Value = SiteComponentPropertyValueID;
                        break;
                    case "MasterPlantItemName":
                        SqlParams.Value = MasterPlantItemName;
                        break;
                    case "MasterPlantItemAttributeName":
                        SqlParams.Value = MasterPlantItemAttributeName;
                        break;
                    case "PlantItemName":
                        SqlParams.Value = PlantItemName;
                        break;
                    case "ModeName":
                        SqlParams.Value = ModeName;
                        break;
                    case "EquipmentTag":
                        SqlParams.Value = EquipmentTag;
                        break;
                    case "GPAndDADetails":
                        SqlParams.Value = GPAndDADetails;
                        break;
                    case "EndTime":
                        SqlParams.Value = EndTime;
                        break;
                    case "StartTime":
                        SqlParams.Value = StartTime;
                        break;
                    case "IsRecorded":
                        SqlParams.Value = IsRecorded;
                        break;
                }
                // Runs for every parameter, matched or not, turning a null .NET value into
                // DBNull.Value so the provider sends SQL NULL. IsRecorded is a bool, so it never
                // takes this path.
                if (SqlParams.Value == null) SqlParams.Value = DBNull.Value;
            }
        }

    }
    /// <summary>
    /// public class BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings
    /// </summary>
    public class BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings : CustomCollection
    {
        /// <summary>
        /// Index from RunID to a map of SiteComponentPropertyID to item. Only the ItemAdded handler
        /// writes it. It holds the first item added for each run and property pair; later
        /// duplicates stay in the collection but not in the index.
        /// </summary>
        Dictionary<string, Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording>> _dictLSCPVUAT;

        /// <summary>
        /// Sets the item type for the base collection and wires the index handler, so every
        /// instance keeps its own index, including the ones the query methods below create.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings()
        {
            ItemType = typeof(BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording);
            _dictLSCPVUAT = new Dictionary<string, Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording>>();
            ItemAdded += new EventHandler(BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording_ItemAdded);
        }

        /// <summary>
        /// Treats the sender as the item just added. Example: adding (run R1, property P1) creates
        /// the R1 map holding P1. A second (R1, P1) item is ignored by the index, and (R1, P2)
        /// joins the existing R1 map. Both keys must be non-null, since Dictionary rejects null
        /// keys.
        /// </summary>
        private void BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording_ItemAdded(object sender, EventArgs e)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchuat = sender as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
            Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording> dictScpvucw = null;
            if (_dictLSCPVUAT.ContainsKey(lscpvchuat.RunID))
            {
                dictScpvucw = _dictLSCPVUAT[lscpvchuat.RunID];
                if (!dictScpvucw.ContainsKey(lscpvchuat.SiteComponentPropertyID))
                {
                    dictScpvucw.Add(lscpvchuat.SiteComponentPropertyID, lscpvchuat);
                }
            }
            else
            {
                dictScpvucw = new Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording>();
                dictScpvucw.Add(lscpvchuat.SiteComponentPropertyID, lscpvchuat);
                _dictLSCPVUAT.Add(lscpvchuat.RunID, dictScpvucw);
            }
        }
        /// <summary>
        /// Index a BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording object
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording this[int index]
        {
            // The cast throws InvalidCastException if the base list holds an object of another
            // type at that position.
            get { return (BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording)base[index]; }
            set { base[index] = value; }
        }

        public new BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings GetChanges()
        {
            // The cast succeeds only when base.GetChanges returns an instance of this collection
            // type.
            return (BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings)base.GetChanges();
        }

        /// <summary>
        /// Linear scan that keeps items matching the property ID and both times by exact string
        /// equality; a null argument matches only items whose field is also null. Matches are added
        /// to the new collection in the order they are enumerated.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings FilterSiteComponentsBySiteComponentID
            (string siteCompPropID, string startTime, string endTime)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchangetime = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (lscpvchangetime.SiteComponentPropertyID == siteCompPropID && lscpvchangetime.StartTime == startTime && lscpvchangetime.EndTime == endTime)
                {
                    lscpvuats.Add(lscpvchangetime);
                }
            }
            return lscpvuats;

        }

        /// <summary>
        /// Returns distinct component names for one run, in first-seen order. The property and
        /// component lookups run for every record, including records from other runs; records whose
        /// property or component cannot be resolved are skipped. Null names are left out.
        /// </summary>
        public ArrayList GetSiteComponentsByRunID(string runID)
        {
            ArrayList compNames = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                // Resolution goes through the static BELLATORModel lookups, so the result depends
                // on what the model holds at the time of the call.
                BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchanges.SiteComponentPropertyID);
                if (lscp == null) continue;
                BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                if (siteComponent == null) continue;
                if (lscpvchanges.RunID == runID && !compNames.Contains(siteComponent.Name))
                {
                    if (siteComponent.Name != null)
                    {
                        compNames.Add(siteComponent.Name);
                    }
                }
            }
            return compNames;
        }

        /// <summary>
        /// Scans all items and keeps those whose RunID and SiteComponentPropertyID both equal the
        /// arguments. Unlike GetSiteComponetValueUAT, it returns every duplicate, not just the
        /// first indexed item.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings GetSCPVChangeUserAndTimesByRunIDandSCPID
            (string runID, string sitecomppropid)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (lscpvchanges.RunID == runID && lscpvchanges.SiteComponentPropertyID == sitecomppropid)
                {
                    lscpvuats.Add(lscpvchanges);
                }
            }
            return lscpvuats;
        }

        /// <summary>
        /// Returns a new collection with every item of the given run, in enumeration order. An
        /// unknown run gives an empty collection, never null.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings GetSCPVChangeUserAndTimesByRunID
            (string runID)
        {
            BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings lscpvuats = new BELLATORSiteComponentPropertyValueChangeUserAndTimeRecordings();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (lscpvchanges.RunID == runID)
                {
                    lscpvuats.Add(lscpvchanges);
                }
            }
            return lscpvuats;
        }
        
        /// <summary>
        /// Maps each distinct StartTime in the run to the EndTime of the first item seen with it.
        /// Example: items (R, '08:00', '09:00') then (R, '08:00', '10:00') give one entry, '08:00'
        /// to '09:00'. Every item of the run must have a non-null StartTime, since Hashtable
        /// rejects null keys. The table's enumeration order is not insertion order.
        /// </summary>
        public Hashtable GetTimeDetails(string runID)
        {
            Hashtable htTimeDetails = new Hashtable();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (lscpvchanges.RunID == runID && !htTimeDetails.ContainsKey(lscpvchanges.StartTime))
                {
                    htTimeDetails.Add(lscpvchanges.StartTime, lscpvchanges.EndTime);
                }
            }
            return htTimeDetails;
        }

        /// <summary>
        /// Returns the run's distinct start times in first-seen order. ArrayList accepts null, so a
        /// null StartTime appears at most once.
        /// </summary>
        public ArrayList GetStartTimeList(string runID)
        {
            ArrayList starttimelist = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (lscpvchanges.RunID == runID && !starttimelist.Contains(lscpvchanges.StartTime))
                {
                    starttimelist.Add(lscpvchanges.StartTime);
                }
            }
            return starttimelist;
        }

        /// <summary>
        /// Returns the distinct SiteComponentPropertyIDs of the run whose resolved component name
        /// equals plantItemName exactly. The model lookups run for every item before the run check,
        /// and items whose property or component does not resolve are skipped.
        /// </summary>
        public ArrayList GetSiteComponentPropsByPlantItemandRunID(string plantItemName, string runID)
        {
            ArrayList siteCompProps = new ArrayList();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchanges = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchanges.SiteComponentPropertyID);
                if (lscp != null)
                {
                    BELLATORSiteComponent siteComponent = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                    if (siteComponent != null && lscpvchanges.RunID == runID && !siteCompProps.Contains(lscpvchanges.SiteComponentPropertyID)
                        && siteComponent.Name == plantItemName)
                    {
                        siteCompProps.Add(lscpvchanges.SiteComponentPropertyID);
                    }

                }
            }
            return siteCompProps;
        }

        /// <summary>
        /// Groups the resolved properties of all items, across every run, by component name. The
        /// returned list holds distinct names in first-seen order, and the out dictionary maps each
        /// name to its properties. dictSuccessSCP lets each property enter only once, even when
        /// many items point at it. Example: three items on P1 and one on P2, both under component
        /// 'Pump', give ['Pump'] and {'Pump': [P1, P2]}. Component names must be non-null because
        /// they become dictionary keys.
        /// </summary>
        public List<string> GetSiteComponentsNameAndProperties(out Dictionary<string, BELLATORSiteComponentProperties> SiteCompPropWithCompName)
        {
            List<string> SiteCompNameWithoutDelete = new List<string>();
            SiteCompPropWithCompName = new Dictionary<string, BELLATORSiteComponentProperties>();
            Dictionary<string, BELLATORSiteComponentProperty> dictSuccessSCP = new Dictionary<string, BELLATORSiteComponentProperty>();
            IEnumerator enumList = GetEnumerator();
            while (enumList.MoveNext())
            {
                BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording lscpvchangeuat = enumList.Current as BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording;
                if (!string.IsNullOrEmpty(lscpvchangeuat.SiteComponentPropertyID))
                {
                    BELLATORSiteComponentProperty lscp = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(lscpvchangeuat.SiteComponentPropertyID);
                    if (lscp != null)
                    {
                        BELLATORSiteComponent lsc = BELLATORModel.SiteComponentsObj.GetSiteComponentByID(lscp.ComponentID);
                        if (lsc != null)
                        {
                            if (!SiteCompNameWithoutDelete.Contains(lsc.Name))
                                SiteCompNameWithoutDelete.Add(lsc.Name);
                            BELLATORSiteComponentProperties lscpProps = null;
                            if (SiteCompPropWithCompName.ContainsKey(lsc.Name))
                            {
                                lscpProps = SiteCompPropWithCompName[lsc.Name];
                            }
                            else
                            {
                                lscpProps = new BELLATORSiteComponentProperties();
                                SiteCompPropWithCompName.Add(lsc.Name, lscpProps);
                            }
                            if (!dictSuccessSCP.ContainsKey(lscp.ID))
                            {
                                lscpProps.Add(lscp);
                                dictSuccessSCP.Add(lscp.ID, lscp);
                            }

                        }
                    }
                }
            }
            return SiteCompNameWithoutDelete;
        }

        /// <summary>
        /// Constant-time lookup through the index rather than a scan. It returns the first item
        /// added for the run and property pair, or null when either level is missing. Both
        /// arguments must be non-null.
        /// </summary>
        public BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording GetSiteComponetValueUAT(string runID, string lscpID)
        {
            if (_dictLSCPVUAT.ContainsKey(runID))
            {
                Dictionary<string, BELLATORSiteComponentPropertyValueChangeUserAndTimeRecording> dictSCPUAT = _dictLSCPVUAT[runID];
                if (dictSCPUAT.ContainsKey(lscpID))
                {
                    return dictSCPUAT[lscpID];
                }
            }
            return null;
        }
    }
}
