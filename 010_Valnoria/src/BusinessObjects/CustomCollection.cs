using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Valnoria.Globals.Enums;

namespace Valnoria.BusinessObjects
{
    /// <summary>
    /// Base class for the collections of BaseObjects. ItemType names the record class the
    /// collection holds (the DBManager builds its queries from it); the subclasses add a typed
    /// indexer and a typed GetChanges over the untyped members here.
    /// 
    /// ItemAdded is raised with the added item as sender, ItemDeleted with the collection as
    /// sender after the removed item was put at the end of DeletedItems.
    ///
    /// ItemFilter narrows what the indexer, Count and foreach show to the items that match it;
    /// the items themselves stay in the collection.
    /// </summary>
    [Serializable]
    public class CustomCollection : CollectionBase, ISortable
    {
        /// <summary>
        /// Set once the program has loaded its model; until then objects neither track their
        /// changes nor report them to their collection.
        /// </summary>
        private static bool _isInitialized = false;

        public static bool IsInitialized
        {
            get { return _isInitialized; }
            set { _isInitialized = value; }
        }

        private Type _itemType = typeof(BaseObject);
        private ArrayList _deletedItems = new ArrayList();

        public event EventHandler ItemAdded;
        public event EventHandler ItemDeleted;
        public event EventHandler ItemChanged;

        public CustomCollection()
        {
        }

        /// <summary>
        /// The record class held by this collection.
        /// </summary>
        public Type ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        /// <summary>
        /// Items removed from the collection that still have to be deleted from the database.
        /// </summary>
        public ArrayList DeletedItems
        {
            get { return _deletedItems; }
        }

        public object this[int index]
        {
            get { return _filtered != null ? _filtered[index] : List[index]; }
            set
            {
                if (_filtered != null)
                {
                    List[List.IndexOf(_filtered[index])] = value;
                    _filtered[index] = value;
                }
                else
                    List[index] = value;
            }
        }

        private string _itemFilter = "";
        private ArrayList _filtered = null;

        /// <summary>
        /// A filter of the form "Name = 'value' and Other != value": each condition compares an
        /// item property (by its name or its SymDataField name), as text and ignoring case, with
        /// the value, quoted or not, by = or != (&lt;&gt;). The matching items are taken when the
        /// filter is set and again when items are added or removed; an empty filter shows all.
        /// </summary>
        public string ItemFilter
        {
            get { return _itemFilter; }
            set
            {
                _itemFilter = value == null ? "" : value;
                ApplyFilter();
            }
        }

        /// <summary>
        /// The number of items shown (those that match ItemFilter).
        /// </summary>
        public new int Count
        {
            get { return _filtered != null ? _filtered.Count : InnerList.Count; }
        }

        public new IEnumerator GetEnumerator()
        {
            return _filtered != null ? _filtered.GetEnumerator() : InnerList.GetEnumerator();
        }

        private void ApplyFilter()
        {
            if (_itemFilter.Trim() == "")
            {
                _filtered = null;
                return;
            }
            string[] conditions = System.Text.RegularExpressions.Regex.Split(_itemFilter, @"\s+and\s+",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            ArrayList filtered = new ArrayList();
            foreach (object item in InnerList)
            {
                bool matches = true;
                foreach (string condition in conditions)
                {
                    if (!Matches(item, condition))
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches)
                    filtered.Add(item);
            }
            _filtered = filtered;
        }

        private static bool Matches(object item, string condition)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(condition,
                @"^\s*(\w+)\s*(!=|<>|=)\s*(?:'((?:[^']|'')*)'|(\S*))\s*$");
            if (!m.Success)
                throw new ArgumentException("ItemFilter condition not understood: " + condition);
            PropertyInfo property = FindProperty(item.GetType(), m.Groups[1].Value);
            if (property == null)
                throw new ArgumentException("ItemFilter names no property of " + item.GetType().Name + ": " + m.Groups[1].Value);
            string expected = m.Groups[3].Success ? m.Groups[3].Value.Replace("''", "'") : m.Groups[4].Value;
            object value = property.GetValue(item, null);
            string actual = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            bool equal = String.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
            return m.Groups[2].Value == "=" ? equal : !equal;
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property != null)
                return property;
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (SymDataFieldAttribute a in p.GetCustomAttributes(typeof(SymDataFieldAttribute), true))
                {
                    if (String.Equals(a.PropName, name, StringComparison.OrdinalIgnoreCase)
                        || String.Equals(a.ColumnName, name, StringComparison.OrdinalIgnoreCase))
                        return p;
                }
            }
            return null;
        }

        /// <summary>
        /// A new collection of the same class, with the same settings, holding a copy of each item
        /// (so edits to the copy leave this collection's items as they are) and the same removed
        /// items.
        /// </summary>
        public virtual object Clone()
        {
            CustomCollection copy = (CustomCollection)Activator.CreateInstance(GetType());
            copy._itemType = _itemType;
            copy._sortColumn = _sortColumn;
            copy._sortingOrder = _sortingOrder;
            copy._sortObjectType = _sortObjectType;
            foreach (object item in InnerList)
            {
                ICloneable cloneable = item as ICloneable;
                object itemCopy = cloneable != null ? cloneable.Clone() : item;
                BaseObject bo = itemCopy as BaseObject;
                if (bo != null && itemCopy != item)
                    bo.Parent = null;
                copy.List.Add(itemCopy);
            }
            copy._deletedItems.AddRange(_deletedItems);
            copy.ItemFilter = _itemFilter;
            return copy;
        }

        public int Add(object item)
        {
            return List.Add(item);
        }

        public void Insert(int index, object item)
        {
            List.Insert(index, item);
        }

        /// <summary>An item no longer in the collection is left as it is (020 removes a value again that it removed already).</summary>
        public void Remove(object item)
        {
            if (List.Contains(item))
                List.Remove(item);
        }

        /// <summary>
        /// Undoes one item's pending change: an item added since the last commit leaves the
        /// collection and is not kept as deleted; a changed one takes back its earlier values.
        /// </summary>
        public void RollBackChanges(BaseObject item)
        {
            if (item.ObjectState == DBOperation.INSERT)
            {
                Remove(item);
                _deletedItems.Remove(item);
            }
            else
            {
                item.RollBackChanges();
            }
        }

        public bool Contains(object item)
        {
            return List.Contains(item);
        }

        public int IndexOf(object item)
        {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Returns a new collection of the same class holding the items that are new, changed or
        /// marked for deletion, with the removed items still to be deleted from the database.
        /// </summary>
        public CustomCollection GetChanges()
        {
            CustomCollection changes = (CustomCollection)Activator.CreateInstance(GetType());
            foreach (object item in InnerList)
            {
                BaseObject bo = item as BaseObject;
                if (bo != null && bo.ObjectState != DBOperation.UNCHANGED)
                    changes.InnerList.Add(bo);
            }
            foreach (object item in _deletedItems)
            {
                BaseObject bo = item as BaseObject;
                if (bo != null && bo.ObjectState == DBOperation.DELETE && !changes.InnerList.Contains(bo))
                    changes.InnerList.Add(bo);
            }
            return changes;
        }

        /// <summary>
        /// Marks the items just committed (changed ones) as saved, every item as unchanged, and forgets the
        /// removed items; an item made in memory and never changed (a default value the model made at its
        /// load) stays unsaved, so a later edit inserts it.
        /// </summary>
        public virtual void RefreshCollection()
        {
            foreach (object item in InnerList)
            {
                BaseObject bo = item as BaseObject;
                if (bo != null)
                {
                    if (bo.ObjectState != DBOperation.UNCHANGED) bo.IsPersistent = true;
                    bo.ResetObjectState();
                }
            }
            _deletedItems.Clear();
        }

        private string _sortColumn = "";
        private GenericComparer.SortOrder _sortingOrder = GenericComparer.SortOrder.Ascending;
        private Type _sortObjectType = null;

        /// <summary>
        /// The property Sort orders the items by.
        /// </summary>
        public string SortColumn
        {
            get { return _sortColumn; }
            set { _sortColumn = value; }
        }

        public GenericComparer.SortOrder SortingOrder
        {
            get { return _sortingOrder; }
            set { _sortingOrder = value; }
        }

        /// <summary>
        /// The class whose property SortColumn names; ItemType when not set.
        /// </summary>
        public Type SortObjectType
        {
            get { return _sortObjectType == null ? _itemType : _sortObjectType; }
            set { _sortObjectType = value; }
        }

        /// <summary>
        /// Orders the items by the value of the SortColumn property.
        /// </summary>
        public void Sort()
        {
            GenericComparer comparer = new GenericComparer();
            comparer.ObjectType = SortObjectType;
            comparer.SortColumn = _sortColumn;
            comparer.SortingOrder = (int)_sortingOrder;
            InnerList.Sort(comparer);
        }

        /// <summary>
        /// The subclasses clear their lookup tables here; the base keeps no cache of its own.
        /// </summary>
        public virtual void ClearCache()
        {
        }

        /// <summary>
        /// Called by an item of this collection when one of its fields was changed.
        /// </summary>
        public void CollectionChanged(BaseObject item)
        {
            if (ItemChanged != null)
                ItemChanged(item, EventArgs.Empty);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            BaseObject bo = value as BaseObject;
            if (bo != null && bo.Parent == null)
                bo.Parent = this;
            if (ItemAdded != null)
                ItemAdded(value, EventArgs.Empty);
            if (_filtered != null)
                ApplyFilter();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            BaseObject bo = newValue as BaseObject;
            if (bo != null && bo.Parent == null)
                bo.Parent = this;
        }

        /// <summary>
        /// A removed item is put at the end of DeletedItems; one that came from the database is
        /// also marked for deletion, so that GetChanges hands it on to be deleted there.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            BaseObject bo = value as BaseObject;
            if (bo != null)
            {
                if (bo.Parent == this)
                    bo.Parent = null;
                if (bo.IsPersistent && bo.ObjectState != DBOperation.INSERT)
                    bo.MarkForDeletion();
            }
            _deletedItems.Add(value);
            if (_filtered != null)
                ApplyFilter();
            if (ItemDeleted != null)
                ItemDeleted(this, EventArgs.Empty);
        }

        private bool _hasError = false;

        /// <summary>
        /// Set when committing one of the items failed: the DBManager marks the failed item and
        /// the collection that holds it. A collection of changes holds the items of another one,
        /// so a failed item in it counts as well.
        /// </summary>
        public bool HasError
        {
            get
            {
                if (_hasError)
                    return true;
                foreach (object item in InnerList)
                {
                    BaseObject bo = item as BaseObject;
                    if (bo != null && bo.HasError)
                        return true;
                }
                return false;
            }
            set { _hasError = value; }
        }

        /// <summary>
        /// Copies the items shown (those that match ItemFilter) into the array from the index on.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            (_filtered != null ? _filtered : InnerList).CopyTo(array, index);
        }
    }
}
