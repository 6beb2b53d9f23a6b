/*
 * Keeps a list of model equipment records and indexes each one two ways as it is added. One index
 * maps MasterCompID to a list of all records with that ID; the other maps the MasterCompID and
 * ModelID pair to a single record. GetModelInfoForEquipment and GetEquipmentForModel read these
 * indexes, so both reflect the IDs an item held when it was added, not any later change.
 */
using System;

using Valnoria.LightRidge.BusinessObjects;
using Valnoria.BusinessObjects;
using System.Collections;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
    ///<summary>
    /// Summary description for BELLATORExecutionEngineModelEquipments.
    ///</summary>
    public class BELLATORExecutionEngineModelEquipments : CustomCollection
    {
        /// <summary>
        /// Maps a MasterCompID to an ArrayList of every equipment record added with it.
        /// </summary>
        private EquipmentModelDictionary _modelEquipmentDictionary = null;
        /// <summary>
        /// Keyed by "MasterCompID|ModelID" to a single record; for example, MasterCompID "E1" and
        /// ModelID "M2" give the key "E1|M2".
        /// </summary>
        private Hashtable _equipmentModelDatas = null;
        public BELLATORExecutionEngineModelEquipments()
        {
            base.ItemType = typeof(BELLATORExecutionEngineModelEquipment);
            _modelEquipmentDictionary = new EquipmentModelDictionary();
            _equipmentModelDatas = new Hashtable();
            base.ItemAdded += new EventHandler(BELLATORExecutionEngineModelEquipments_ItemAdded);
        }

        public BELLATORExecutionEngineModelEquipment this[int index]
        {
            get { return (BELLATORExecutionEngineModelEquipment)base[index]; }
            set { base[index] = value; }
        }

        public BELLATORExecutionEngineModelEquipments GetChanges()
        {
            return (BELLATORExecutionEngineModelEquipments)base.GetChanges();
        }

        /// <summary>
        /// Treats sender as the added item, and any exception is swallowed. A null MasterCompID
        /// throws before either index changes. A repeated MasterCompID and ModelID pair adds the
        /// item to the per-ID list but leaves the first record in the pair table.
        /// </summary>
        private void BELLATORExecutionEngineModelEquipments_ItemAdded(object sender, EventArgs e)
        {
            try
            {
                BELLATORExecutionEngineModelEquipment equipment = sender as BELLATORExecutionEngineModelEquipment;
                _modelEquipmentDictionary.Add(equipment.MasterCompID, equipment);
                _equipmentModelDatas.Add(equipment.MasterCompID + "|" + equipment.ModelID, equipment);
            }
            catch { }
        }

        public ArrayList GetModelInfoForEquipment(string equipmentID)
        {
            return _modelEquipmentDictionary[equipmentID];
        }

        /// <summary>
        /// Builds the same "equipmentID|modelID" key as the ItemAdded handler and returns null when
        /// no item was added under it.
        /// </summary>
        public BELLATORExecutionEngineModelEquipment GetEquipmentForModel(string equipmentID, string modelID)
        {
            if (_equipmentModelDatas.Contains(equipmentID + "|" + modelID))
            {
                return (BELLATORExecutionEngineModelEquipment)_equipmentModelDatas[equipmentID + "|" + modelID];
            }
            else
            {
                return null;
            }
        }


    }

    /// <summary>
    /// Multimap from an equipment ID to an ArrayList of records: Add creates the list on first use
    /// and appends to it afterwards.
    /// </summary>
    public class EquipmentModelDictionary : DictionaryBase
    {
        public EquipmentModelDictionary()
        {
        }

        public void Add(string equipmentID, BELLATORExecutionEngineModelEquipment euipmentModelInfo)
        {
            ArrayList alequipmentModelInfo = null;

            // A missing key reads as null, so this branch starts a new list holding this record.
            if (Dictionary[equipmentID] == null)
            {
                alequipmentModelInfo = new ArrayList();
                Dictionary.Add(equipmentID, alequipmentModelInfo);
                alequipmentModelInfo.Add(euipmentModelInfo);
            }
            else
            {
                alequipmentModelInfo = (ArrayList)Dictionary[equipmentID];
                if (alequipmentModelInfo != null)
                    alequipmentModelInfo.Add(euipmentModelInfo);
            }
        }

        /// <summary>
        /// Returns null for an unknown ID, and the setter replaces the whole list.
        /// </summary>
        public ArrayList this[string equipmentID]
        {
            get
            {
                return Dictionary[equipmentID] as ArrayList;
            }
            set { Dictionary[equipmentID] = value; }
        }
    }
}
