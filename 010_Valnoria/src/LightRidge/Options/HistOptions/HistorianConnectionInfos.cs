/*
 * Keeps an ordered list of historian connections that Windows Forms controls can bind to. The
 * typed Add, Remove and indexer go through CollectionBase.List, so its insert, remove, set and
 * clear hooks always run. Those hooks keep each item's Parent pointing at this collection while it
 * belongs to it, and raise ListChanged with the matching change type and index. Sorting, searching
 * and indexing are reported as unsupported, and their members throw. SelectedIndex is stored only:
 * it is never checked or shifted as the list changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.HistOptions
{
	/// <summary>
	/// Summary description for HistorianConnectionInfos.
	/// </summary>
	public class HistorianConnectionInfos : System.Collections.CollectionBase,IBindingList
	{
		#region private fields
		/// <summary>
		/// Holds the ListChanged handlers; it stays null until a handler subscribes, which is why
		/// OnListChanged tests for null.
		/// </summary>
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// One Reset argument object with index -1, reused for every Clear.
		/// </summary>
		private ListChangedEventArgs resetEvent = 
			new ListChangedEventArgs(ListChangedType.Reset,-1);
		/// <summary>
		/// Not checked against Count and not adjusted when items are inserted or removed, so it can
		/// point past the end.
		/// </summary>
		private int _selectedIndex = 0;
		#endregion
		#region public properties
		public int SelectedIndex
		{
			get{return _selectedIndex;}
			set{_selectedIndex = value;}
		}
		public HistorianConnectionInfo this[int index]
		{
			// The setter goes through List rather than InnerList, so assigning triggers
			// OnSetComplete, which moves the Parent and reports the change.
			get{return (HistorianConnectionInfo)List[index];}
			set{List[index]=value;}
		}
		#endregion
		#region public methods
		public int Add(HistorianConnectionInfo value)
		{return List.Add(value);}
		public HistorianConnectionInfo AddNew()
		{
			// Calls the explicit IBindingList.AddNew, so a default item is created, added and
			// reported exactly as any other insert.
			return (HistorianConnectionInfo)((IBindingList)this).AddNew();
		}
		public void Remove(HistorianConnectionInfo value)
		{List.Remove(value);}
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
			{
				onListChanged(this,ev);
			}
		}
		#endregion
		#region protected methods
		/// <summary>
		/// Runs before the list empties, while the items are still present, to clear each Parent;
		/// OnClearComplete then raises a single Reset instead of one ItemDeleted per item.
		/// </summary>
		protected override void OnClear()
		{
			HistorianConnectionInfo dbInfo;
			foreach(object obj in List)
			{
				dbInfo = (HistorianConnectionInfo)obj;
				dbInfo.Parent = null;
			}
		}
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}
		protected override void OnInsertComplete(int index, object value)
		{
			HistorianConnectionInfo dbInfo;
			dbInfo = (HistorianConnectionInfo)value;
			dbInfo.Parent = this;
			// The event carries the insert position; Add appends, so adding a third item reports
			// index 2.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			HistorianConnectionInfo dbInfo;
			dbInfo = (HistorianConnectionInfo)value;
			dbInfo.Parent = null;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}
		/// <summary>
		/// Replacing an item with the same reference raises nothing; a different item is reported
		/// as ItemChanged at that index. The new item takes this collection as Parent and the old one loses it.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Both parameters are typed object, so != compares references rather than content.
			if(oldValue != newValue)		
			{
				HistorianConnectionInfo oldItem;
				HistorianConnectionInfo newItem;
			
				oldItem = (HistorianConnectionInfo)oldValue;
				newItem = (HistorianConnectionInfo)newValue;
				oldItem.Parent = null;
				newItem.Parent = this;

				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,index));
			
			}
		}
		#endregion
		#region internal methods
		/// <summary>
		/// IndexOf returns -1 for an item not in the list, and the ItemChanged event is then raised
		/// with index -1.
		/// </summary>
		internal void DBInfoChanged(HistorianConnectionInfo dbInfo)
		{
			int index = List.IndexOf(dbInfo);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,index));
		}
		#endregion
		#region IBindingList Interface implementation
		bool IBindingList.AllowEdit
		{
			get{return true;}
		}
		bool IBindingList.AllowNew
		{
			get{return true;}
		}
		bool IBindingList.AllowRemove
		{
			get{return true;}
		}
		bool IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}
		bool IBindingList.SupportsSearching
		{
			// Reports searching as unsupported, since Find below throws NotSupportedException.
			get{return false;}
		}
		bool IBindingList.SupportsSorting
		{
			get{return false;}
		}

		/// <summary>
		/// Its accessors add to and remove from onListChanged; this public event also serves as the
		/// IBindingList.ListChanged event.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add{onListChanged += value;}
			remove{onListChanged -= value;}
		}
		/// <summary>
		/// List.Add runs OnInsertComplete, which sets Parent and raises ItemAdded before the new
		/// item is returned.
		/// </summary>
		object IBindingList.AddNew()
		{
			HistorianConnectionInfo dbInfo = new HistorianConnectionInfo();
			List.Add(dbInfo);
			return dbInfo;
		}
		/// <summary>
		/// Like the sort and index members that follow, this throws NotSupportedException, matching
		/// SupportsSorting reporting false.
		/// </summary>
		bool IBindingList.IsSorted
		{
			get{throw new System.NotSupportedException();}
		}
		ListSortDirection IBindingList.SortDirection
		{
			get{throw new System.NotSupportedException();}
		}
		PropertyDescriptor IBindingList.SortProperty
		{
			get{throw new System.NotSupportedException();}
		}
		void IBindingList.AddIndex(PropertyDescriptor property)
		{throw new System.NotSupportedException();}

		void IBindingList.ApplySort( PropertyDescriptor property, ListSortDirection direction)
		{throw new System.NotSupportedException();}

		int IBindingList.Find( PropertyDescriptor property, object key)
		{throw new System.NotSupportedException();}

		void IBindingList.RemoveIndex( PropertyDescriptor property)
		{throw new System.NotSupportedException();}
		void IBindingList.RemoveSort()
		{throw new System.NotSupportedException();}
		#endregion
	}
}
