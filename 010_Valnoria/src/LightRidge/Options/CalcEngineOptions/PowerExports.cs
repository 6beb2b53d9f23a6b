/*
 * Keeps an ordered list of PowerExport items that Windows Forms data binding can use, built on
 * CollectionBase and IBindingList. Every change made through the inner List passes through
 * CollectionBase's hooks. On insert these hooks set the item's Parent to this list; on removal,
 * replacement or clear they set it to null. They then raise ListChanged with the matching type and
 * index. New items come from the AddNew path, which adds an empty PowerExport through List.Add so
 * the same hooks run. Sorting and searching are unsupported.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class PowerExports : CollectionBase, IBindingList
    {
        #region Collection Base method
        /// <summary>
        /// The setter goes through List, so CollectionBase validation and OnSetComplete run. An
        /// index outside 0 to Count-1 throws ArgumentOutOfRangeException, and a null value is
        /// rejected with ArgumentNullException.
        /// </summary>
        public PowerExport this[int index]
        {
            get { return (PowerExport)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Returns the index the item landed at, which is the old Count: adding to a two-item list
        /// returns 2. The same instance may be added more than once.
        /// </summary>
        public int Add(PowerExport value)
        {
            return (List.Add(value));
        }

        /// <summary>
        /// Add new PowerExport
        /// </summary>
        /// <returns></returns>
        public PowerExport AddNew()
        {
            return (PowerExport)((IBindingList)this).AddNew();
        }

        /// <summary>
        /// Removes the first matching reference; CollectionBase throws ArgumentException when the
        /// item is not in the list.
        /// </summary>
        public void Remove(PowerExport value)
        {
            List.Remove(value);
        }

        #endregion


        #region Call Event methos
        protected virtual void OnListChanged(ListChangedEventArgs ev)
        {
            if (onListChanged != null)
                onListChanged(this, ev);
        }
        #endregion

        #region aux CollectionBase virtual methods
        /// <summary>
        /// Runs before CollectionBase empties the list, so the items can still be reached here to
        /// detach them; by OnClearComplete the list is already empty.
        /// </summary>
        protected override void OnClear()
        {
            foreach (PowerExport e in List)
                e.Parent = null;
        }

        /// <summary>
        /// A single Reset event covers the whole clear, instead of one ItemDeleted per item.
        /// </summary>
        protected override void OnClearComplete()
        {
            OnListChanged(resetEvent);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            PowerExport s = (PowerExport)value;
            // track the item so we can throw ListChanged events when it is updated
            s.Parent = this;
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            PowerExport s = (PowerExport)value;
            // stop tracking this item
            s.Parent = null;
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        /// <summary>
        /// Reference comparison only; the same instance set again raises nothing. Replacement is
        /// reported as ItemChanged, and the new item's Parent is set to this list.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (oldValue != newValue)
            {
                PowerExport oldPowerExport = (PowerExport)oldValue;
                PowerExport newPowerExport = (PowerExport)newValue;
                oldPowerExport.Parent = null;
                newPowerExport.Parent = this;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }
        #endregion

        #region aux PowerExports methods
        /// <summary>
        /// IndexOf returns -1 for an item that is not in this list, and the ItemChanged event is
        /// still raised with index -1.
        /// </summary>
        internal void PowerExportChanged(PowerExport PowerExport)
        {
            int index = List.IndexOf(PowerExport);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }
        #endregion

        #region IBindingList Members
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
        /// Searching is not supported; Find throws NotSupportedException.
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
        /// The explicit accessors store handlers in the private onListChanged delegate, which
        /// OnListChanged tests for null before invoking.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { onListChanged += value; }
            remove { onListChanged -= value; }
        }

        /// <summary>
        /// Adding through List rather than InnerList makes OnInsertComplete run, so the new item
        /// gets its Parent and an ItemAdded event.
        /// </summary>
        object IBindingList.AddNew()
        {
            PowerExport newPowerExport = new PowerExport();
            List.Add(newPowerExport);
            return newPowerExport;
        }

        /// <summary>
        /// These members throw because SupportsSorting is false; a binder that checks that flag
        /// does not call them.
        /// </summary>
        bool IBindingList.IsSorted
        {
            get { throw new NotSupportedException(); }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { throw new NotSupportedException(); }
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

        #endregion

        #region privates variables
        /// <summary>
        /// One Reset argument with index -1, reused for every clear.
        /// </summary>
        private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
        private ListChangedEventHandler onListChanged;
        #endregion
    }


}
