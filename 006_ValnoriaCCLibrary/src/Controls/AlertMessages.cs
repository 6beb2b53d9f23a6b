/*
 * Keeps an ordered list of AlertMessage entries on top of CollectionBase and reports changes
 * through events. Items go in through AddMessage and out through Remove or the inherited Clear.
 * CollectionBase then calls the overridden OnInsertComplete, OnRemoveComplete and OnClearComplete
 * hooks, which raise Inserted, Removed and Cleared to subscribers. Event subscription uses
 * lock-free compare-and-swap on private delegate fields, while the public methods and the indexer
 * getter are marked Synchronized, so they lock on the instance. Clone builds a new collection that
 * holds the same message objects.
 */
using System;
using System.Collections;
using System.Threading;
using Valnoria.Globals.Enums;

namespace Valnoria.CCLibrary.Controls
{
  public class AlertMessages : System.Collections.CollectionBase,ICloneable
  {

    // ----------------------------------------------------------------------------
    //Collection Events.
    // ----------------------------------------------------------------------------
    #region Collection Events.
    private CollectionClear ClearingEvent;
    /// <summary>
    /// These delegate fields back the events below; each holds the combined handler list, or null
    /// when no handler is subscribed.
    /// </summary>
    private CollectionClear ClearedEvent;
    private CollectionChange InsertingEvent;
    private CollectionChange InsertedEvent;
    private CollectionChange RemovingEvent;
    private CollectionChange RemovedEvent;
    /// <summary>
    /// Subscription is lock-free: it builds a combined delegate from a snapshot of the field and
    /// stores it only if the field still holds that snapshot, retrying otherwise, so concurrent
    /// adds and removes are not lost.
    /// </summary>
    public event CollectionClear Clearing
    {
      add
      {
        CollectionClear oldEventHandler;
        CollectionClear currentEventHandler = this.ClearingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionClear newEventHandler =
            (CollectionClear)System.Delegate.Combine(oldEventHandler, value);
          // CompareExchange returns the value the field held before the call; if another thread
          // changed the field after the snapshot, that value differs from oldEventHandler, the
          // write is skipped, and the loop recomputes from the newer value.
          currentEventHandler =
            Interlocked.CompareExchange(ref this.ClearingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      // Removal uses the same retry loop; Delegate.Remove takes off the last matching occurrence,
      // and removing a handler that was never added leaves the list unchanged.
      remove
      {
        CollectionClear oldEventHandler;
        CollectionClear currentEventHandler = this.ClearingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionClear newEventHandler =
            (CollectionClear)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.ClearingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }
    /// <summary> 
    /// Occurs after the values for the entire System.Collections.ArrayList are
    /// cleared.
    /// </summary>
    public event CollectionClear Cleared
    {
      // This is the same pattern as Clearing, applied to ClearedEvent, which OnClearComplete
      // raises after the inherited Clear empties the list.
      add
      {
        CollectionClear oldEventHandler;
        CollectionClear currentEventHandler = this.ClearedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionClear newEventHandler =
            (CollectionClear)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.ClearedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        CollectionClear oldEventHandler;
        CollectionClear currentEventHandler = this.ClearedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionClear newEventHandler =
            (CollectionClear)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.ClearedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }
    /// <summary>
    /// The same subscription pattern, applied to InsertingEvent.
    /// </summary>
    public event CollectionChange Inserting
    {
      add
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.InsertingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.InsertingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.InsertingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.InsertingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }
    /// <summary>
    /// Occurs after an element is inserted in the System.Collections.ArrayList.
    /// </summary>
    public event CollectionChange Inserted
    {
      // Handlers added here receive the new index and the item after each insertion, through
      // OnInsertComplete.
      add
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.InsertedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.InsertedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.InsertedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.InsertedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }
    public event CollectionChange Removing
    {
      add
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.RemovingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.RemovingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.RemovingEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.RemovingEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }
    /// <summary>
    /// Occurs after an element is removed from the System.Collections.ArrayList.
    /// </summary>
    public event CollectionChange Removed
    {
      // Handlers added here receive the former index and the removed item, through
      // OnRemoveComplete.
      add
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.RemovedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Combine(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.RemovedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
      remove
      {
        CollectionChange oldEventHandler;
        CollectionChange currentEventHandler = this.RemovedEvent;
        do
        {
          oldEventHandler = currentEventHandler;
          CollectionChange newEventHandler =
            (CollectionChange)System.Delegate.Remove(oldEventHandler, value);
          currentEventHandler =
            Interlocked.CompareExchange(ref this.RemovedEvent, newEventHandler,
                                        oldEventHandler);
        } while (currentEventHandler != oldEventHandler);
      }
    }

    #endregion

    #region " Constructors "
    // ----------------------------------------------------------------------
    //Constructors
    // ----------------------------------------------------------------------
    public AlertMessages()
    {

    }

    #endregion

    #region " Methods "
    // ----------------------------------------------------------------------
    //Methods
    // ----------------------------------------------------------------------
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddMessage(AlertMessage msg )
    {
      //Add the message
      List.Add(msg);


    }
    /// <summary>
    /// Locks on this instance, as AddMessage does. On an empty collection the call does nothing.
    /// Otherwise an index outside 0 to Count-1 makes RemoveAt throw ArgumentOutOfRangeException,
    /// and a valid index shifts later items down by one and raises Removed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void Remove(int index)
    {
      if (this.Count > 0 )
      {
        List.RemoveAt(index);
      }
    }

    #endregion

    #region " Properties "
    // ----------------------------------------------------------------------
    //Properties
    // ----------------------------------------------------------------------

    public AlertMessage this[int Index]
    {
      // The getter locks on the instance and casts the stored object to AlertMessage; there is no
      // setter here.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      get { return (AlertMessage)List[Index]; }
    }

    /// <summary>
    /// Searches linearly by InternalID, not by list position. It returns the first match in list
    /// order, so with duplicate IDs the lowest index wins, and it returns null when nothing matches
    /// or the list is empty. The indexer call inside locks again on the same object, which Monitor
    /// allows.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public AlertMessage GetAlertMessage(int internalId)
    {
      for (int i = 0; i < this.Count; i++)
      {
        AlertMessage message = this[i];
        if (message.InternalID == internalId)
        {
          return message;
        }
      }
      return null;

    }
    #endregion

    #region " Overrides and Overloads "
    // ----------------------------------------------------------------------
    //Overrides and Overloads
    // ----------------------------------------------------------------------
    protected override void OnInsertComplete(int index, Object value)
    {
      // CollectionBase calls this after an item is added, whether through AddMessage or its IList
      // members; index is the new position. Nothing is raised when there are no subscribers.
      if (InsertedEvent != null)
      {
        InsertedEvent(index, value);
      }
    }

    /// <summary>
    /// Called after an item has left the list; index is the position it held, and value is the
    /// removed item.
    /// </summary>
    protected override void OnRemoveComplete(int index, Object value)
    {
      if (RemovedEvent != null)
      {
        RemovedEvent(index, value);
      }
    }

    /// <summary>
    /// Called after the inherited Clear has emptied the list; Cleared carries no arguments, so
    /// handlers cannot see what was removed.
    /// </summary>
    protected override void OnClearComplete()
    {
      if (ClearedEvent != null)
      {
        ClearedEvent();
      }
    }
    /// <summary>
    /// Makes a shallow copy: the new collection refers to the same AlertMessage objects, so an edit
    /// to one message shows in both. No event subscribers are copied, so the Inserted events raised
    /// while filling the copy reach no handler.
    /// </summary>
    public Object Clone()
    {
      AlertMessages am = new AlertMessages();
      foreach (AlertMessage m in this.List)
      {
        am.AddMessage(m);
      }
      return am;

    }



    #endregion
  }
}
