/*
 * Keeps an ordered, bindable list of project option entries, built the same way as the historian
 * connection list. The typed Add, Remove and indexer go through CollectionBase.List, whose hooks
 * give each member this collection as Parent, clear it when the item leaves, and raise ListChanged
 * with the change type and index. Binding controls can add, edit and remove entries, while
 * sorting, searching and index members throw NotSupportedException. SelectedIndex is held only as
 * a number and does not follow inserts or removals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Valnoria.LightRidge.ProjectOptions.ProjectInfo
{
	/// <summary>
	/// Summary description for ProjectInfos.
	/// </summary>
	public class ProjectInfos : System.Collections.CollectionBase,IBindingList
	{
		#region private fields
		/// <summary>
		/// Holds the ListChanged subscribers; it is null until a handler subscribes.
		/// </summary>
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// One Reset argument object with index -1, shared by every Clear.
		/// </summary>
		private ListChangedEventArgs resetEvent =
			new ListChangedEventArgs(ListChangedType.Reset,-1);
		/// <summary>
		/// Never checked against Count and never shifted when items move, so it can point past the
		/// end after removals.
		/// </summary>
		private int _selectedIndex = 0;
		#endregion
		#region public properties
		public int SelectedIndex
		{
			get{return _selectedIndex;}
			set{_selectedIndex = value;}
		}
		#endregion
		#region public indexers
		public ProjectInfo this[int index]
		{
			get{return (ProjectInfo)List[index];}
			// Going through List makes assignment run OnSetComplete, which moves Parent from the
			// old item to the new one.
			set{List[index]=value;}
		}
		#endregion
		#region public methods
		public int Add(ProjectInfo value)
		{return List.Add(value);}
		public ProjectInfo AddNew()
		{
			// Delegates to the explicit IBindingList.AddNew so that typed callers and binding
			// controls create entries the same way.
			return (ProjectInfo)((IBindingList)this).AddNew();
		}
		public void Remove(ProjectInfo value)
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
		/// Runs while the items are still in the list, detaching each Parent; OnClearComplete then
		/// reports one Reset instead of one deletion per item.
		/// </summary>
		protected override void OnClear()
		{
			ProjectInfo ProjectInfoObj;
			foreach(object obj in List)
			{
				ProjectInfoObj= (ProjectInfo)obj;
				ProjectInfoObj.Parent = null;
			}
		}
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}
		protected override void OnInsertComplete(int index, object value)
		{
			ProjectInfo ProjectInfoObj;
			ProjectInfoObj = (ProjectInfo)value;
			ProjectInfoObj.Parent = this;
			// The event carries the insert position; appending a first item reports index 0.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			ProjectInfo ProjectInfoObj;
			ProjectInfoObj = (ProjectInfo)value;
			ProjectInfoObj.Parent = null;
			// Parent is cleared after removal so the item no longer points at a collection that no
			// longer holds it.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}
		/// <summary>
		/// Assigning the same reference is silent; a different item is reported as ItemChanged at the
		/// index, and it takes this collection as Parent in place of the old item.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Both parameters are typed object, so this is a reference comparison.
			if(oldValue != newValue)		
			{
				ProjectInfo oldItem;
				ProjectInfo newItem;
			
				oldItem = (ProjectInfo)oldValue;
				newItem = (ProjectInfo)newValue;
				oldItem.Parent = null;
				newItem.Parent = this;

				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged,index));
			
			}
		}
		#endregion
		#region internal methods
		/// <summary>
		/// IndexOf yields -1 for an entry not in the list, and the ItemChanged event is then raised
		/// with index -1.
		/// </summary>
		internal void ProjectInfoChanged(ProjectInfo ProjectInfo)
		{
			int index = List.IndexOf(ProjectInfo);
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
		/// Its accessors wrap onListChanged; this public event also serves as
		/// IBindingList.ListChanged.
		/// </summary>
		public event ListChangedEventHandler ListChanged
		{
			add{onListChanged += value;}
			remove{onListChanged -= value;}
		}
		object IBindingList.AddNew()
		{
			// The name constructor with "" gives the same state as the parameterless one, since
			// both fields already start empty; List.Add then sets Parent and raises ItemAdded.
			ProjectInfo ProjectInfoObj = new ProjectInfo("");
			List.Add(ProjectInfoObj);
			return ProjectInfoObj;
		}
		/// <summary>
		/// Like every sort and index member below, this throws NotSupportedException, matching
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
