/*
 * Keeps an ordered, bindable list of SteamSystemInfo items on CollectionBase and IBindingList.
 * Every insert, removal, replacement or clear made through the inner List runs CollectionBase's
 * hooks. On insert they set the item's Parent to this list; otherwise they set it to null. They
 * then raise ListChanged so bound controls can refresh. The IBindingList AddNew path creates an
 * empty SteamSystemInfo and inserts it the same way. Sort and search members are declared
 * unsupported.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    [Serializable]
    public class SteamSystemInfos : CollectionBase, IBindingList
    {
        #region Collection Base method
        /// <summary>
        /// Assigning through List runs validation and OnSetComplete. Indexes outside 0 to Count-1
        /// throw ArgumentOutOfRangeException, and a null value throws ArgumentNullException.
        /// </summary>
        public SteamSystemInfo this[int index]
        {
            get { return (SteamSystemInfo)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// The return value is the old Count, so adding to an empty list returns 0. The same
        /// instance can be added twice.
        /// </summary>
        public int Add(SteamSystemInfo value)
        {
            return (List.Add(value));
        }

        /// <summary>
        /// Add new SteamSystemInfo
        /// </summary>
        /// <returns></returns>
        public SteamSystemInfo AddNew()
        {
            return (SteamSystemInfo)((IBindingList)this).AddNew();
        }

        /// <summary>
        /// Removes the first matching reference only; CollectionBase throws ArgumentException if
        /// the item is not present.
        /// </summary>
        public void Remove(SteamSystemInfo value)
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
        /// CollectionBase calls this before it empties the list, which is the last point at which
        /// the items can be reached to clear their Parent.
        /// </summary>
        protected override void OnClear()
        {
            foreach (SteamSystemInfo e in List)
                e.Parent = null;
        }

        /// <summary>
        /// Bound controls get a single Reset for the whole clear, not one deletion per item.
        /// </summary>
        protected override void OnClearComplete()
        {
            OnListChanged(resetEvent);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            SteamSystemInfo s = (SteamSystemInfo)value;
            // track the item so we can throw ListChanged events when it is updated
            s.Parent = this;
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// The index reported is the position the item held before it was removed.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            SteamSystemInfo s = (SteamSystemInfo)value;
            // stop tracking this item
            s.Parent = null;
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        /// <summary>
        /// Reference comparison: assigning the same instance again raises no event. A replacement
        /// is reported as ItemChanged at that index, and the new item's Parent is set to this list.
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (oldValue != newValue)
            {
                SteamSystemInfo oldSteamSystemInfo = (SteamSystemInfo)oldValue;
                SteamSystemInfo newSteamSystemInfo = (SteamSystemInfo)newValue;
                oldSteamSystemInfo.Parent = null;
                newSteamSystemInfo.Parent = this;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }
        #endregion

        #region aux SteamSystemInfos methods
        /// <summary>
        /// For an item outside this list, IndexOf gives -1, and ItemChanged is raised with -1 all
        /// the same.
        /// </summary>
        internal void SteamSystemInfoChanged(SteamSystemInfo SteamSystemInfo)
        {
            int index = List.IndexOf(SteamSystemInfo);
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
        /// Handlers are kept in the private onListChanged delegate, which OnListChanged tests
        /// before invoking.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { onListChanged += value; }
            remove { onListChanged -= value; }
        }

        /// <summary>
        /// Going through List rather than InnerList makes OnInsertComplete assign Parent and raise
        /// ItemAdded.
        /// </summary>
        object IBindingList.AddNew()
        {
            SteamSystemInfo newSteamSystemInfo = new SteamSystemInfo();
            List.Add(newSteamSystemInfo);
            return newSteamSystemInfo;
        }

        /// <summary>
        /// These members throw since SupportsSorting is false; binders that respect that flag never
        /// reach them.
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
        /// One Reset argument with index -1, shared by every clear.
        /// </summary>
        private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
        private ListChangedEventHandler onListChanged;
        #endregion
    }


}
