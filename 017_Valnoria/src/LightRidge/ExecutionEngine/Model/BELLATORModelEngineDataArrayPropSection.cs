/*
 * Describes one section of a model data array: a two-dimensional object grid, its headers, and the
 * string IDs and settings that place it. Also defines a typed collection of such sections. Every
 * property wraps a field with no checks, so any value, null included, is stored as given.
 */
using System.Collections;
using System.Data;
using Valnoria.BusinessObjects;

namespace Valnoria.LightRidge.ExecutionEngine.Model
{
	/// <summary>
	/// Typed collection of BELLATORModelEngineDataArrayPropSection items.
	/// </summary>
	public class BELLATORModelEngineDataArrayPropSections : CustomCollection
	{
		public BELLATORModelEngineDataArrayPropSections()
		{
			// ItemType makes the base collection hold sections; the indexer and GetChanges cast
			// results back to this type.
			ItemType = typeof(BELLATORModelEngineDataArrayPropSection);
		}
		public BELLATORModelEngineDataArrayPropSection this[int index]
		{
			get
			{
				return (BELLATORModelEngineDataArrayPropSection)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public BELLATORModelEngineDataArrayPropSections GetChanges() 
		{
			return (BELLATORModelEngineDataArrayPropSections)base.GetChanges();
		}
	}
	public class BELLATORModelEngineDataArrayPropSection : BaseObject
	{
		/// <summary>
		/// Data has no initial value and stays null until assigned, so readers must check it before
		/// indexing.
		/// </summary>
		private object[,] _data;
		private string _componentTypeID;
		private string _propertyTypeID;
		private string _mode;
		private string _orientation;
		private string _direction;
		private string _namedRange;
		private string _modelID;
		private string _masterPropertyID;
		/// <summary>
		/// Headers starts as an empty list and can be appended to right after construction; the
		/// setter can still replace it with null.
		/// </summary>
		private ArrayList _headers = new ArrayList();
		public BELLATORModelEngineDataArrayPropSection() {}

		public object[,] Data
		{
			get{return _data;}
			set{_data = value;}
		}

		public ArrayList Headers
		{
			get{return _headers;}
			set{_headers = value;}
		}

		public string ComponentTypeID
		{
			get{return _componentTypeID;}
			set{_componentTypeID = value;}
		}

		public string PropertyTypeID
		{
			get{return _propertyTypeID;}
			set{_propertyTypeID = value;}
		}

		public string MasterPropertyID
		{
			get{return _masterPropertyID;}
			set{_masterPropertyID = value;}
		}

		public string Mode
		{
			get{return _mode;}
			set{_mode = value;}
		}

		public string Orientation
		{
			get{return _orientation;}
			set{_orientation = value;}
		}

		public string Direction
		{
			get{return _direction;}
			set{_direction = value;}
		}

		public string NamedRange
		{
			get{return _namedRange;}
			set{_namedRange = value;}	
		}

		public string ModelID
		{
			get{return _modelID;}
			set{_modelID = value;}	
		}

		#region BaseObject Members

		/// <summary>
		/// Both BaseObject overrides have empty bodies. Copying from a data record or filling
		/// parameters leaves the section unchanged, so it is populated only through its properties.
		/// </summary>
		public override void CopyRecord(IDataRecord drec) 
		{
		}

		public override void SetData(IDataParameterCollection IParams) 
		{
		}
		#endregion
	}
}
