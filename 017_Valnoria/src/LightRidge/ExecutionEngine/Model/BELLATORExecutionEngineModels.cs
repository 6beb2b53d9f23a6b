/*
 * Holds the execution engine's model data: typed collections of models and of equipment
 * properties, and a holder for a grid of raw values. Each equipment property added to
 * BELLATORExecutionEngineModelEquipmentProperties is also filed, through the ItemAdded event, in
 * an EquipmentModelPropertyDictionary keyed by equipment and model. GetProperties can then return
 * all properties for one pair without scanning the collection.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
	/// <summary>
	/// Typed collection of BELLATORExecutionEngineModel items; ItemType tells the base collection which
	/// type it holds.
	/// </summary>
	public class BELLATORExecutionEngineModels : CustomCollection
	{
		public BELLATORExecutionEngineModels() 
		{
			ItemType = typeof(BELLATORExecutionEngineModel);
		}
		public BELLATORExecutionEngineModel this[int index]
		{
			get
			{
				return (BELLATORExecutionEngineModel)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		/// <summary>
		/// Hides the base GetChanges with a typed result; the cast assumes the base returns an
		/// instance of this same collection type.
		/// </summary>
		public BELLATORExecutionEngineModels GetChanges() 
		{
			return (BELLATORExecutionEngineModels)base.GetChanges();
		}
	}

	public class BELLATORExecutionEngineModelEquipmentProperties: CustomCollection
	{
		/// <summary>
		/// Filled only by the ItemAdded handler; nothing here removes entries from it.
		/// </summary>
		private EquipmentModelPropertyDictionary _equipmentModelPropertyDictionary = new EquipmentModelPropertyDictionary();
		public BELLATORExecutionEngineModelEquipmentProperties()
		{
			ItemType = typeof(BELLATORExecutionEngineModelEquipmentProperty);
			// Subscribing in the constructor means every later addition that raises ItemAdded is
			// also filed in the dictionary.
			ItemAdded += new EventHandler(BELLATORExecutionEngineModelEquipmentProperties_ItemAdded);
		}
		public BELLATORExecutionEngineModelEquipmentProperty this[int index]
		{
			get
			{
				return (BELLATORExecutionEngineModelEquipmentProperty)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public BELLATORExecutionEngineModelEquipmentProperties GetChanges() 
		{
			return (BELLATORExecutionEngineModelEquipmentProperties)base.GetChanges();
		}

		/// <summary>
		/// The handler casts the sender, not the event args, so a sender that isn't an
		/// BELLATORExecutionEngineModelEquipmentProperty throws on the null dereference.
		/// </summary>
		private void BELLATORExecutionEngineModelEquipmentProperties_ItemAdded(object sender, EventArgs e)
		{
			// Files the property under its own EquipmentID and ModelID, so properties sharing both
			// IDs end up in one list, in the order they were added.
			BELLATORExecutionEngineModelEquipmentProperty equipmentProperty = sender as BELLATORExecutionEngineModelEquipmentProperty;
			_equipmentModelPropertyDictionary.Add(equipmentProperty.EquipmentID, equipmentProperty.ModelID, equipmentProperty);

		}

		public ArrayList GetProperties(string equipment, string model)
		{
			// Returns the stored list itself, or null when nothing was added for the pair, so
			// changes a caller makes to the list show up in later calls.
			return _equipmentModelPropertyDictionary[equipment, model];
        }
	}

	public class EquipmentModelPropertyDictionary: DictionaryBase
	{
        public EquipmentModelPropertyDictionary()
        {

        }

		public void Add(string equipmentID, string modelID, BELLATORExecutionEngineModelEquipmentProperty euipmentModelProperty)
		{
			ArrayList modelProperties = null;

			// The key joins the two IDs with a pipe, so EquipmentID "E1" and ModelID "M2" give
			// "E1|M2". A key that is missing reads as null and starts a new list; otherwise the
			// property is appended, duplicates included.
			if(Dictionary[equipmentID + "|" + modelID] == null)
			{
				modelProperties = new ArrayList();
				Dictionary.Add(equipmentID + "|" + modelID, modelProperties);
				modelProperties.Add(euipmentModelProperty);
			}
			else
			{
				modelProperties = (ArrayList)Dictionary[equipmentID + "|" + modelID];
				if(modelProperties!=null)
					modelProperties.Add(euipmentModelProperty);
			}
		}

		public ArrayList this[string equipmentID, string modelID]
		{
			get
			{
				return Dictionary[equipmentID + "|" + modelID] as ArrayList;
			}
			set
			{
				Dictionary[equipmentID + "|" + modelID] = value;
			}
		}
	}


	/// <summary>
	/// A plain carrier with no logic; nothing here fills Data or keeps the two index tables in step
	/// with it.
	/// </summary>
	public class BELLATOREquipmentModelData
	{
		private object[,] _data;
		private Hashtable _propertyIDIndexes;
		private Hashtable _equipmentIDIndexes;
		private ArrayList _attrs;
		private ArrayList _properties;

		public BELLATOREquipmentModelData()
		{
			// The tables and lists start empty, but Data stays null until it is assigned.
			_propertyIDIndexes = new Hashtable();
			_equipmentIDIndexes = new Hashtable();
			_properties = new ArrayList();
			_attrs = new ArrayList();
		}

		public ArrayList Properties
		{
			get{return _properties;}
			set{_properties = value;}
		}

		public ArrayList Arrtrs
		{
			get{return _attrs;}
			set{_attrs = value;}
		}

		public Hashtable PropertyIDIndex
		{
			get{return _propertyIDIndexes;}
			set{_propertyIDIndexes = value;}
		}

		public Hashtable EquipmentIDIndexes
		{
			get{return _equipmentIDIndexes;}
			set{_equipmentIDIndexes = value;}
		}


		public object[,] Data
		{
			get{return _data;}
			set{_data = value;}
		}
	}
}
