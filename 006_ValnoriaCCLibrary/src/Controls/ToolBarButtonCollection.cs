using System;

using Valnoria.CCLibrary.Common;

namespace Valnoria.CCLibrary.Controls 
{
    /// <summary>
    /// Summary description for ToolBarButtonCollection.
    /// </summary>
    public class ToolBarButtonCollection : CollectionWithEvents
    {
        #region Class Methods

        /// <summary>
        /// Returns the same button passed in, so a call can be chained or assigned inline.
        /// </summary>
        public ToolBarButton Add (ToolBarButton value) 
        {
            this.List.Add(value);
            return value;
        }

        /// <summary>
        /// Adds one at a time in array order, so each add raises its own collection event; a null
        /// array throws.
        /// </summary>
        public void AddRange (ToolBarButton[] values) 
        {
            foreach (ToolBarButton item in values) 
            {
                this.Add(item);
            }
        }

        public void Remove(ToolBarButton value) 
        {
            this.List.Remove(value);
        }

        public void Insert(int index, ToolBarButton value) 
        {
            this.List.Insert(index, value);
        }

        // Returns true if the collection contains the specified object; otherwise, returns false.
        public Boolean Contains(ToolBarButton value) 
        {
            return (List.Contains(value));
        }

        // Locates a specified object within the collection and returns the index of its position.
        public int IndexOf(ToolBarButton value) 
        {
            return (List.IndexOf(value));
        }

        // Returns the ToolBarButton object at a specified index.
        public ToolBarButton this[int index] 
        {
            get 
            {
                // Yields null rather than throwing if a non-button object was put in the list.
                return (List[index] as ToolBarButton);
            }
        }

        #endregion Class Methods

        #region Properties

        /// <summary>
        /// Lookup by title always returns null whatever the title.
        /// </summary>
        public ToolBarButton this[string title] 
        {
            get 
            {
                return (null);
            }
        }
        #endregion Properties
    }
}
