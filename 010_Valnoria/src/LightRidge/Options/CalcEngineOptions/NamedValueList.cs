/*
 * Keeps a bindable, serializable list of items of one type, used through the typed subclasses at
 * the end. Every change goes through CollectionBase's List, whose completion hooks set or clear
 * each item's Parent by reflection and then raise ListChanged, so bound controls refresh and each
 * item points at its owner. AddNew builds a default item and adds it the same way. Sorting and
 * searching are reported as unsupported, and their members throw.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace Valnoria.LightRidge.Options.CalcEngineOptions
{
    /// <summary>
    /// Bindable list of named values of one kind, as PowerExports and SiteDemands are: it raises
    /// ListChanged for add, remove, replace and clear so bound controls refresh, and it keeps
    /// each item's Parent pointing at this list.
    /// </summary>
    [Serializable]
    public class NamedValueList<T> : CollectionBase, IBindingList where T : new()
    {
        /// <summary>
        /// Looked up once per closed generic type. It is null when T has no public Parent property,
        /// and SetParent then does nothing.
        /// </summary>
        private static readonly PropertyInfo ParentProperty = typeof(T).GetProperty("Parent");

        public T this[int index]
        {
            get { return (T)List[index]; }
            set { List[index] = value; }
        }

        public int Add(T value)
        {
            return List.Add(value);
        }

        public T AddNew()
        {
            // Goes through the explicit interface member, so an item added here also gets its
            // Parent set and raises ItemAdded.
            return (T)((IBindingList)this).AddNew();
        }

        public void Remove(T value)
        {
            List.Remove(value);
        }

        protected virtual void OnListChanged(ListChangedEventArgs ev)
        {
            // The handler field is null when nobody has subscribed and after deserialization, so
            // the check is needed before calling it.
            if (onListChanged != null)
                onListChanged(this, ev);
        }

        private static void SetParent(object item, object parent)
        {
            if (ParentProperty != null)
                ParentProperty.SetValue(item, parent, null);
        }

        protected override void OnClear()
        {
            // Runs before the items are removed, which is the only point at which they can still
            // be enumerated to detach them.
            foreach (object e in List)
                SetParent(e, null);
        }

        protected override void OnClearComplete()
        {
            // Reset with index -1 tells binders to reread the whole list rather than one row.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            SetParent(value, this);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            SetParent(value, null);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            // Compares references, so putting the same item back at its index clears no Parent and
            // raises no event.
            if (oldValue != newValue)
            {
                SetParent(oldValue, null);
                SetParent(newValue, this);
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        #region IBindingList Members
        bool IBindingList.AllowEdit { get { return true; } }
        bool IBindingList.AllowNew { get { return true; } }
        bool IBindingList.AllowRemove { get { return true; } }
        bool IBindingList.SupportsChangeNotification { get { return true; } }
        bool IBindingList.SupportsSearching { get { return false; } }
        bool IBindingList.SupportsSorting { get { return false; } }

        public event ListChangedEventHandler ListChanged
        {
            add { onListChanged += value; }
            remove { onListChanged -= value; }
        }

        /// <summary>
        /// new T() relies on the new() constraint. Adding through List runs OnInsertComplete, so
        /// the returned item already has its Parent and the binder has already been told of it.
        /// </summary>
        object IBindingList.AddNew()
        {
            T item = new T();
            List.Add(item);
            return item;
        }

        /// <summary>
        /// SupportsSorting and SupportsSearching above report false, so binders that check those
        /// first never reach these members.
        /// </summary>
        bool IBindingList.IsSorted { get { throw new NotSupportedException(); } }
        ListSortDirection IBindingList.SortDirection { get { throw new NotSupportedException(); } }
        PropertyDescriptor IBindingList.SortProperty { get { throw new NotSupportedException(); } }
        void IBindingList.AddIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        int IBindingList.Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        void IBindingList.RemoveSort() { throw new NotSupportedException(); }
        #endregion

        /// <summary>
        /// Not serialized, so subscribers such as bound controls stay out of the stream; after
        /// deserialization the list starts with no handlers.
        /// </summary>
        [NonSerialized]
        private ListChangedEventHandler onListChanged;
    }

    /// <summary>Power imports of the power system options.</summary>
    [Serializable]
    public class PowerImports : NamedValueList<PowerImport> { }

    /// <summary>On-site generations of the power system options.</summary>
    [Serializable]
    public class OnSiteGenerations : NamedValueList<OnSiteGeneration> { }

    /// <summary>Internal demands of the utilities in the power system options.</summary>
    [Serializable]
    public class UtilitiesInternalDemands : NamedValueList<UtilitiesInternalDemand> { }

    /// <summary>Constraints of the power system options.</summary>
    [Serializable]
    public class Constraints : NamedValueList<Constraint> { }
}
