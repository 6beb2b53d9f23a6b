/*
 * Keeps an ordered, bindable list of DBInfo connection entries and raises ListChanged for adds,
 * removals, replacements and clears, and for item edits reported through DBInfoChanged. Insertions
 * and replacements set an entry's Parent to this collection. A clear sets every Parent to null and
 * then fires one Reset. IsChanged reads the entries' dirty flags and RefreshCollection clears
 * them, and a selected index is stored alongside. Sorting, indexes and searching are declared
 * unsupported and throw NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.DBOptions
{
	public class DBConnectionInfos : CollectionBase, IBindingList, IList, ICollection, IEnumerable
	{
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// A plain stored value that starts at 0. It is not range-checked and is not adjusted when
		/// items are inserted, removed or cleared.
		/// </summary>
		private int _selectedIndex = 0;

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set { _selectedIndex = value; }
		}

		/// <summary>
		/// The typed setter goes through CollectionBase, so OnSetComplete runs after a replacement.
		/// </summary>
		public new DBInfo this[int index]
		{
			get
			{
				return (DBInfo)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// True as soon as one entry is dirty; an empty collection gives false. XmlIgnore keeps
		/// this computed value out of XML output.
		/// </summary>
		[XmlIgnore()]
		public bool IsChanged
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].IsDirty == true)
						return true;
				}

				return false;
			}
		}
		/// <summary>
		/// Clears the dirty flag of every connection info in the collection.
		/// </summary>
		public void RefreshCollection()
		{
			for (int i = 0; i < Count; i++)
			{
				DBInfo info = this[i];
				if (info.IsDirty)
					info.IsDirty = false;
			}
		}

		public int Add(DBInfo value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Goes through the explicit IBindingList.AddNew, so the new entry is a DBInfo with an
		/// empty database name. It is appended and announced through OnInsertComplete.
		/// </summary>
		public DBInfo AddNew()
		{
			return (DBInfo)((IBindingList)this).AddNew();
		}

		public void Remove(DBInfo value)
		{
			List.Remove(value);
		}

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}

		/// <summary>
		/// Runs before the list is emptied, while every entry can still be reached to drop its
		/// Parent link.
		/// </summary>
		protected override void OnClear()
		{
			foreach (DBInfo info in List)
				info.Parent = null;
		}

		/// <summary>
		/// One Reset with index -1 stands in for per-item events when the list is cleared.
		/// </summary>
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		protected override void OnInsertComplete(int index, Object value)
		{
			DBInfo info = (DBInfo)value;
			info.Parent = this;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnRemoveComplete(int index, Object value)
		{
			DBInfo info = (DBInfo)value;
			info.Parent = this;
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Replacing an item with the same reference raises nothing; a different one is reported as
		/// ItemChanged at that index, and takes this collection as Parent in place of the old one.
		/// </summary>
		protected override void OnSetComplete(int index, Object oldValue, object newValue)
		{
			if(oldValue != newValue)
			{
				DBInfo info1 = (DBInfo)oldValue;
				DBInfo info2 = (DBInfo)newValue;
				info1.Parent = null;
				info2.Parent = this;
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
			}
		}

		/// <summary>
		/// Raises ItemChanged at the entry's position; IndexOf gives -1 for an entry not in the
		/// list, and that -1 is passed on unchanged.
		/// </summary>
		internal void DBInfoChanged (DBInfo dbInfo)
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
		/// False here matches Find below, which throws NotSupportedException.
		/// </summary>
		bool IBindingList.SupportsSearching
		{
			get { return false; }
		}

		bool IBindingList.SupportsSorting
		{
			get { return false; }
		}

		/// <summary>
		/// The accessors keep handlers in onListChanged, which OnListChanged invokes; with no
		/// handler attached, nothing is raised.
		/// </summary>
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
			DBInfo dbInfo = new DBInfo("");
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
