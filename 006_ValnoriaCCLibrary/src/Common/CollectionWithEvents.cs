/*
 * Raises events around the list changes CollectionBase makes. Clearing, Inserting and Removing
 * fire before the inner list changes, and Cleared, Inserted and Removed fire after. A handler that
 * throws from Inserting or Removing stops the change. Clear raises only the two clear events,
 * never Removed for each item.
 */
using System;
using System.Collections;

namespace Valnoria.CCLibrary.Common
{
    /// <summary>
    /// A collection that tells its listeners before and after each insert, remove and clear.
    /// </summary>
    public class CollectionWithEvents : CollectionBase
    {
        public event CollectionClear Clearing;
        public event CollectionClear Cleared;
        public event CollectionChange Inserting;
        public event CollectionChange Inserted;
        public event CollectionChange Removing;
        public event CollectionChange Removed;

        protected override void OnClear()
        {
            if (Clearing != null)
                Clearing();
        }

        protected override void OnClearComplete()
        {
            if (Cleared != null)
                Cleared();
        }

        protected override void OnInsert(int index, Object value)
        {
            if (Inserting != null)
                Inserting(index, value);
        }

        /// <summary>
        /// If an Inserted handler throws, CollectionBase takes the item back out before rethrowing.
        /// </summary>
        protected override void OnInsertComplete(int index, Object value)
        {
            if (Inserted != null)
                Inserted(index, value);
        }

        protected override void OnRemove(int index, Object value)
        {
            if (Removing != null)
                Removing(index, value);
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            if (Removed != null)
                Removed(index, value);
        }
    }
}
