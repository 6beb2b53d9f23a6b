using System;
using System.Collections;
using System.Reflection;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Valnoria.BusinessObjects;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.HeaderDispatcher;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities 
{
	/// <summary>
	/// Provides functionality to handle with Unbound Checkbox selection column
	/// </summary>
	public class GridUnBoundColumn 
	{
		/// <summary>
		/// Holds the data object of the row whose checkbox was last saved; it is set only by the
		/// SaveValue handlers.
		/// </summary>
		private object _lastRecord = null;
		/// <summary>
		/// Maps each row's data object to its last checkbox value. Keys are the objects returned by
		/// Record.GetData(), so selection follows the object and not the row position, and sorting
		/// or grouping keeps it.
		/// </summary>
		private Hashtable checkboxvalues = new Hashtable();
		private string[] pKeys = new string[0];
		/// <summary>
		/// The checkbox column is not sortable until AllowSorting is set to true.
		/// </summary>
		private bool _allowSort = false;
		#region Constructor
		/// <summary>
		/// Default Constructor of GridUnBoundColumn class
		/// </summary>
		public  GridUnBoundColumn()
		{
			
		}
		#endregion
		#region Public Methods
		#region WireGrid Methods
		/// <summary>
		/// Wires the grid with main table.
		/// </summary>
		/// <param name="gridGroupingControl"></param>
		public void WireGrid(GridGroupingControl gridGroupingControl)
		{
			// We first clear the UnboundFields collection to ensure 
			// that there aren't any conflict. 
			gridGroupingControl.TableDescriptor.UnboundFields.Clear();
			// Add the selection field to the UnboundFields collection.
			gridGroupingControl.TableDescriptor.UnboundFields.Add(BELLATORHeaderText.GetHeaderString("SID_SELECT"));
			
			// Explicitly add the selection field to the table decriptor's Columns collection. 
			gridGroupingControl.TableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_SELECT"));

			// Set this field using CheckBox.
			gridGroupingControl.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_SELECT")].Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			// The column name comes from BELLATORHeaderText at every call, so the field, column and
			// handler checks all depend on it giving back the same text each time.
			gridGroupingControl.TableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_SELECT")].Appearance.AnyRecordFieldCell.HorizontalAlignment = GridHorizontalAlignment.Center;

			// Register QueryValue and SaveValue event handlers. 
			// This is how you plug in the unbound field functionality.
			gridGroupingControl.TableDescriptor.QueryValue += new FieldValueEventHandler(unboundField_QueryValue);
			// These handlers keep the checkbox state in checkboxvalues rather than in the bound
			// object, so the business objects never get a selection property.
			gridGroupingControl.TableDescriptor.SaveValue += new FieldValueEventHandler(unboundField_SaveValue);
			
			// Query for every column we just add
			gridGroupingControl.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridGroupingControl_TableControlQueryAllowSortColumn);

		}

		/// <summary>
		/// Wires the grid with child table.
		/// </summary>
		/// <param name="gridGroupingControl"></param>
		/// <param name="ChileTable"></param>
		public void WireGrid(GridGroupingControl gridGroupingControl, string ChileTable)
		{
			// Unlike the main-table overload, this one does not clear UnboundFields first, so
			// calling it twice on the same child table adds the selection field twice.
			GridTableDescriptor tableDescriptor = gridGroupingControl.GetTableDescriptor(ChileTable);
			// Add the selection field to the UnboundFields collection.
			tableDescriptor.UnboundFields.Add(BELLATORHeaderText.GetHeaderString("SID_SELECT"));
			
			// Explicitly add the selection field to the table decriptor's Columns collection. 
			tableDescriptor.Columns.Add(BELLATORHeaderText.GetHeaderString("SID_SELECT"));

			// Set this field using CheckBox.
			tableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_SELECT")].Appearance.AnyRecordFieldCell.CellType = "CheckBox";
			tableDescriptor.Columns[BELLATORHeaderText.GetHeaderString("SID_SELECT")].Appearance.AnyRecordFieldCell.HorizontalAlignment = GridHorizontalAlignment.Center;

			// Register QueryValue and SaveValue event handlers. 
			// This is how you plug in the unbound field functionality.
			tableDescriptor.QueryValue += new FieldValueEventHandler(tableDescriptor_QueryValue);
			// Every call attaches another pair of handlers; wiring the same descriptor more than
			// once makes each query and save run once per call.
			tableDescriptor.SaveValue += new FieldValueEventHandler(tableDescriptor_SaveValue);

			// Query for every column we just add
			gridGroupingControl.TableControlQueryAllowSortColumn += new GridQueryAllowSortColumnEventHandler(gridGroupingControl_TableControlQueryAllowSortColumn);

		}

		private void tableDescriptor_SaveValue(object sender, FieldValueEventArgs e)
		{
			if(e.Field.Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				// The same object can appear in the main table and in a child table, and both
				// share this single map, so checking it in one place checks it in the other.
				checkboxvalues[e.Record.GetData()]= e.Value;
				this.LastRecord=e.Record.GetData();
			}
		}

		private void tableDescriptor_QueryValue(object sender, FieldValueEventArgs e)
		{
			if(e.Field.Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				// A record that was never toggled has no entry and gets null, so e.Value is left
				// at the grid's default and the box shows unchecked.
				object value = checkboxvalues[e.Record.GetData()];
				if(value != null)
					e.Value=value;
			}
		}

		#endregion

		#region Data Retrival Methods

		/// <summary>
		/// Gets the selected records.
		/// </summary>
		/// <returns></returns>
		public object[] GetSelectedRecords()
		{
			// Returns the checked data objects in Hashtable order, which is not the grid's display
			// order; use the sortBy overload when order matters.
			IDictionaryEnumerator enumerator;
			ArrayList retVal = new ArrayList();
			enumerator = checkboxvalues.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				// The value is compared as text because SaveValue stores whatever the cell gives
				// back, which may be a bool or a string. A null value throws here.
				if(enumerator.Value.ToString()==true.ToString(SymConverter.Culture))
				{
					retVal.Add(enumerator.Key);
				}  
			} 
			object[] returnObject = new object[retVal.Count];
			for(int i=0 ; i < retVal.Count ; i++)
				returnObject[i]=retVal[i];
			return returnObject;
		}

		/// <summary>
		/// Gets the Records in the sorted order as specified
		/// </summary>
		/// <param name="sortBy"></param>
		/// <returns></returns>
		public object[] GetSelectedRecords(string sortBy)
		{
			IDictionaryEnumerator enumerator;
			ArrayList retVal = new ArrayList();
			enumerator = checkboxvalues.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				if(enumerator.Value.ToString()==true.ToString(SymConverter.Culture))
				{
					retVal.Add(enumerator.Key);
				}  
			} 
			// Sorts the checked objects by the property named in sortBy, using
			// ObjectPropertyComparer.
			ObjectPropertyComparer propComparer = new ObjectPropertyComparer(sortBy);
			retVal.Sort(propComparer);
			object[] returnObject = new object[retVal.Count];
			for(int i=0 ; i < retVal.Count ; i++)
				returnObject[i]=retVal[i];
			return returnObject;
		}

		/// <summary>
		/// Gets the unselected records.
		/// </summary>
		/// <returns></returns>
		public object[] GetUnSelectedRecords()
		{
			IDictionaryEnumerator enumerator;
			ArrayList retVal = new ArrayList();
			enumerator = checkboxvalues.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				// Only entries explicitly stored as false are returned; rows that were never
				// toggled have no entry and are not listed.
				if(enumerator.Value.ToString()==false.ToString(SymConverter.Culture))
				{
					retVal.Add(enumerator.Key);
				}  
			} 
			object[] returnObject = new object[retVal.Count];
			for(int i=0 ; i < retVal.Count ; i++)
				returnObject[i]=retVal[i];
			return returnObject;
		}

		/// <summary>
		/// Gets the primary keys.
		/// </summary>
		/// <returns></returns>
		public string[] GetPrimaryKeys()
		{
			ArrayList retVal = new ArrayList();
			IDictionaryEnumerator enumerator;
			enumerator = checkboxvalues.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				// Collects keys only from checked objects whose type has SymDataTableAttribute,
				// whether declared or inherited.
				if(enumerator.Value.ToString()==true.ToString(SymConverter.Culture))
				{
					Type type = enumerator.Key.GetType();
					SymDataTableAttribute[] attributes = (SymDataTableAttribute[])
						type.GetCustomAttributes(typeof(SymDataTableAttribute), true);

					if(attributes.Length > 0)
					{
						//Get a list of all the public declared properties of the type
						PropertyInfo[] properties = type.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
		
						//Enumerate through the list of properties.
						
						foreach (PropertyInfo p in properties) 
						{
							// Only properties declared on the concrete type are read because of
							// DeclaredOnly; key properties inherited from a base class are
							// skipped.
							SymKeyFieldAttribute[] keyAttributes = (SymKeyFieldAttribute[])
								p.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);

							if(keyAttributes.Length >0 )
							{
								// Null check
								if(p.GetValue(enumerator.Key,null) == null)
									continue;
								// Only string key properties are returned; a key of another type
								// is skipped. An object with two string keys adds two entries, so
								// the result is not one key per row.
								if(p.PropertyType==typeof(String))
								{
									retVal.Add(p.GetValue(enumerator.Key,null));
								}

							}
						}			
					}
				}
			}
			string[] returnObject = new string[retVal.Count];
			for(int i=0 ; i < retVal.Count ; i++)
				returnObject[i]=retVal[i].ToString();
			return returnObject;
		}

		#endregion

		#region Data Setting Methods

		/// <summary>
		/// Sets the selected records.
		/// By default it sets records to true, which meens it selects them.
		/// </summary>
		/// <param name="obj">
		/// Records you wish to select
		/// </param>
		public  void SetSelectedRecords(object[] obj)
		{
			// Replaces the whole selection; objects left out of obj drop back to unchecked. Null
			// entries are skipped, and a null array throws.
			this.checkboxvalues.Clear();
			IEnumerator enumerator=obj.GetEnumerator();
			while(enumerator.MoveNext())
			{
				if(enumerator.Current != null)
					checkboxvalues[enumerator.Current]=true;
			}

		}

		/// <summary>
		/// Sets the selected records.
		/// </summary>
		/// <param name="obj">
		/// Array of Records
		/// </param>
		/// <param name="checkBoxValue">
		/// if checkBoxValue is true selects records mentioned else Deselects them
		/// </param>
		public  void SetSelectedRecords(object[] obj,bool checkBoxValue)
		{
			// This also clears first, so passing false stores explicit unchecked entries that
			// GetUnSelectedRecords will then return.
			this.checkboxvalues.Clear();
			IEnumerator enumerator=obj.GetEnumerator();
			while(enumerator.MoveNext())
			{
				if(enumerator.Current != null)
					checkboxvalues[enumerator.Current]=checkBoxValue;
			}
		}

		/// <summary>
		/// Clears the selected records.
		/// </summary>
		public void ClearSelectedRecords() 
		{
			this.checkboxvalues.Clear();
		}

		/// <summary>
		/// Sets the record.
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="checkState"></param>
		public void SetRecord(object  obj,bool checkState)
		{
			// Changes one entry and keeps the others; a null obj throws, because Hashtable keys
			// cannot be null.
			checkboxvalues[obj]=checkState;

		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Same logic as the child-table handler, attached to the main table descriptor.
		/// </summary>
		private void unboundField_QueryValue(object sender, FieldValueEventArgs e)
		{
			if(e.Field.Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				object value = checkboxvalues[e.Record.GetData()];
				if(value != null)
					e.Value=value;
			}
		}

		private void unboundField_SaveValue(object sender, FieldValueEventArgs e)
		{
			if(e.Field.Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				checkboxvalues[e.Record.GetData()]= e.Value;
				this.LastRecord=e.Record.GetData();
			}
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// This is raised for every column, so only the selection column is changed and other
		/// columns keep their own sort setting.
		/// </summary>
		private void gridGroupingControl_TableControlQueryAllowSortColumn(object sender, GridQueryAllowSortColumnEventArgs e)
		{
			if(e.Column.Name == BELLATORHeaderText.GetHeaderString("SID_SELECT"))
			{
				if(!this.AllowSorting)
					e.AllowSort = false;
				else
					e.AllowSort = true;
			}
		}
	
		#endregion

		#region Properties

		public object LastRecord
		{
			get
			{
				return this._lastRecord;
			}
			set
			{
				this._lastRecord=value;
			}		
		}

		public bool AllowSorting
		{
			get
			{
				return _allowSort;
			}
			set
			{
				_allowSort = value;
			}
		}
		#endregion
	}
}
