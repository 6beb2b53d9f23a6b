using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Valnoria.LightRidge.DataQualityConfiguration
{
	/// <summary>
	/// class that stores the collection of the data quality configuration.
	/// </summary>
	public class DQSettings : CollectionBase, IBindingList, IList, ICollection, IEnumerable
	{
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// Only stored; it is never used by this class.
		/// </summary>
		private int _selectedIndex = 0;

		/// <summary>
		/// Gets or sets the current DQ Setting.
		/// </summary>
		public new DQSetting this[int index]  // New keyword required because IBindingList.this[] will be using the 
		{                                  // explicit interface implementation
			get
			{
				return (DQSetting)List[index];
			}
			set
			{
				// The cast makes assigning a non-DQSetting through this indexer fail before the
				// list is touched.
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds the value to the collection.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(DQSetting value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Adds a new item to the collection.
		/// </summary>
		/// <returns></returns>
		public DQSetting AddNew()
		{
			// Routes through the IBindingList implementation so code and grid-created rows are
			// built the same way.
			return (DQSetting)((IBindingList)this).AddNew();
		}

		/// <summary>
		/// Removes the specified value from the collection.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(DQSetting value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// called when [list changed].
		/// </summary>
		/// <param name="ev">The ListChangedEventArgs.</param>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}

		/// <summary>
		/// performs additional custom processes when clearing the contents of the collection.
		/// </summary>
		protected override void OnClear()
		{
			foreach(DQSetting setting in List)
					setting.Parent = null;
		}

		/// <summary>
		/// performs additional custom processes after clearing the contents of the collection.
		/// </summary>
		protected override void OnClearComplete()
		{
			// One Reset event is raised for a whole clear, not one event per removed item.
			OnListChanged(resetEvent);
		}

		/// <summary>
		/// performs additional custom processes when inserting a new element into the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which to insert value.</param>
		/// <param name="value">The new value of the element at index</param>
		/// <exception cref="System.ArgumentOutOfRangeException">The index is not a valid index for List.</exception>
		/// <exception cref="System.NullReferenceException">value is null, and the collection does not accept null values.</exception>
		/// <exception cref="System.InvalidCastException">value cannot be cast to Type.</exception>
		protected override void OnInsertComplete(int index, Object value)
		{
			DQSetting obj = (DQSetting)value;
			obj.Parent = this;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// performs additional custom processes when removing a new element into the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which value can be found.</param>
		/// <param name="value">The value of the element to remove from index.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">The index is not a valid index for List.</exception>
		/// <exception cref="System.NullReferenceException">value is null, and the collection does not accept null values.</exception>
		/// <exception cref="System.InvalidCastException">value cannot be cast to Type.</exception>
		protected override void OnRemoveComplete(int index, Object value)
		{
			DQSetting obj = (DQSetting)value;
			// Parent is set to this collection even after removal, so a removed setting still
			// refers to it.
			obj.Parent = this;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// performs additional custom processes after setting a value in the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which the oldValue can be found.</param>
		/// <param name="oldValue">The value to replace with newValue.</param>
		/// <param name="newValue">The new value of the element at index</param>
		/// <exception cref="System.ArgumentOutOfRangeException">The index is not a valid index for List.</exception>
		/// <exception cref="System.NullReferenceException">value is null, and the collection does not accept null values.</exception>
		/// <exception cref="System.InvalidCastException">value cannot be cast to Type.</exception>
		protected override void OnSetComplete(int index, Object oldValue, object newValue)
		{
			// A different item at the same slot is announced as ItemChanged; replacing an item with
			// itself raises nothing.
			if(oldValue != newValue)
			{
				DQSetting oldSetting = (DQSetting)oldValue;
				DQSetting newSetting = (DQSetting)newValue;
				oldSetting.Parent = null;
				newSetting.Parent = this;
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
			}
		}

		/// <summary>
		/// IndexOf gives -1 for a setting not in this list, and that value is still sent in the
		/// event.
		/// </summary>
		internal void DBInfoChanged (DQSetting dbInfo)
		{
			int index = List.IndexOf(dbInfo);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		//IBindingList interface params starts here
		bool IBindingList.AllowEdit
		{
			get { return true; }
		}

		bool IBindingList.AllowNew
		{
			get { return true; }
		}

		bool IBindingList.AllowRemove
		{
			get { return true; }
		}

		bool IBindingList.SupportsChangeNotification
		{
			get { return true; }
		}

		/// <summary>
		/// Searching is not supported; Find below throws NotSupportedException.
		/// </summary>
		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		public event ListChangedEventHandler ListChanged
		{
			add
			{
				onListChanged += value;
			}
			remove
			{
				onListChanged -= value;
			}
		}

		object IBindingList.AddNew()
		{
			// Grid-added rows start with empty bounds, a null colour and status NONE.
			DQSetting dbInfo = new DQSetting();
			List.Add(dbInfo);	
			return dbInfo;
		}

		bool IBindingList.IsSorted
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
	}
}
