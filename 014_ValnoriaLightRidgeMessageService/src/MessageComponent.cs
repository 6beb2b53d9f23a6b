/*
 * Fans change notifications out to connected clients. Every instance joins a static pool when it
 * is created, and clients attach handlers to its events. Broadcast methods either walk the whole
 * pool or, in the ForSubscribers variants, look up who subscribed to a source user and map each
 * subscriber ID to its component through the registered-client table. Each delivery runs a static
 * Raise method through BeginInvoke, so the caller does not wait for clients. A handler that throws
 * gets its component released. The pool, table and subscription dictionary are static and shared,
 * while the user ID and current subscription belong to one instance.
 */
using System;
using System.Collections;

namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// MessageComponent provides message distribution functionality to all connected
	/// rich and zero foot print clients.
	/// </summary>
	public class MessageComponent : MarshalByRefObject
	{
		/// <summary>
		/// Holds every live instance, added by the constructor and removed by Release; all uses of
		/// it in this class happen under a lock on this list.
		/// </summary>
		private static System.Collections.ArrayList _objectPool=new System.Collections.ArrayList();
		/// <summary>
		/// Maps a user ID to the UserNameMap that holds that client's component and display name.
		/// RegisterClient writes it, Release removes from it, and the subscriber broadcasts read it
		/// to find delivery targets.
		/// </summary>
		private static Hashtable _clientHash = new System.Collections.Hashtable();
		//stores all the subscribers
		private static SubscribersDictionary _subscribersDictionary = new SubscribersDictionary();

		#region Constructor
		/// <summary>
		/// Constructor, that adds the newly created MessageComponent to object pool.
		/// </summary>
		public MessageComponent()
		{
			// Locked because ArrayList is not thread-safe and instances may be created on
			// concurrent remoting threads.
			lock(_objectPool)
				_objectPool.Add(this);
		}

		#endregion

		#region Public Methods
		#region client session specific methods
		/// <summary>
		/// Records this component as the one serving userID. A later call with the same ID
		/// overwrites the entry, so the newest component wins and the older one stops receiving
		/// subscriber broadcasts.
		/// </summary>
		public void RegisterClient(string userID,string usenName)
		{
			UserNameMap userNameMap = new UserNameMap();
			userNameMap.ServerComponent = this;
			userNameMap.UserName = usenName;
			_userID = userID;

			_clientHash[userID] = userNameMap;
		}

		/// <summary>
		/// Records that currentUserID wants changes from sourceUserID in the listed modes. The same
		/// SubscriberData object is kept both in the shared dictionary and as this instance's
		/// current subscription. The modes list is stored by reference, so later edits to it change
		/// what gets delivered.
		/// </summary>
		public void SubscribeCurrentClientForSource(string sourceUserID, string currentUserID,System.Collections.ArrayList subscribedModes)
		{
			SubscriberData subsData = new SubscriberData();
			subsData.SubscriberUserID = currentUserID;
			subsData.SubscriberModes = subscribedModes;
			// Only the latest subscription is remembered, so UnSubscribeCurrentClientForSource and
			// RemoveSubscribedMode act on that one alone.
			_currentSubData = subsData;
			_subscribersDictionary.Add(sourceUserID,subsData);

		}

		/// <summary>
		/// Takes the current subscription object out of whichever source list holds it. The
		/// source's entry stays in the dictionary even when its list becomes empty.
		/// </summary>
		public void UnSubscribeCurrentClientForSource()
		{
			_subscribersDictionary.RemoveSubscriber(_currentSubData);
		}

		/// <summary>
		/// Edits the current subscription's modes list in place. The dictionary holds that same
		/// object, so the change applies to the next ForSubscribers broadcast. This needs a prior
		/// SubscribeCurrentClientForSource call; before that, _currentSubData is null and this
		/// throws.
		/// </summary>
		public void RemoveSubscribedMode(string modeID)
		{
			if(_currentSubData.SubscriberModes.Contains(modeID))
			{
				_currentSubData.SubscriberModes.Remove(modeID);
			}

		}

		/// <summary>
		/// Builds one row per registered client, with the user ID key in column 0 and the display
		/// name in column 1. With two clients the result is a 2 by 2 array; with none it is 0 by 2.
		/// Row order follows Hashtable enumeration, which is unspecified.
		/// </summary>
		public object[,] GetAvailabelUsers()
		{
			object[,] availableUsers = new object[_clientHash.Count,2];
			int index=0;
				
			foreach (DictionaryEntry dictionaryEntry in _clientHash)
			{
				UserNameMap userNameMap = dictionaryEntry.Value as UserNameMap;
				availableUsers.SetValue(dictionaryEntry.Key,index,0);
				availableUsers.SetValue(userNameMap.UserName,index,1);
				index++;
			}
			return availableUsers;
		}

		/// <summary>
		/// Returns the subscriber list stored for sourceUserID, or null if no one has subscribed to
		/// that user.
		/// </summary>
		public System.Collections.ArrayList GetSubscribersForUser(string sourceUserID)
		{
			return _subscribersDictionary.Get(sourceUserID);
		}


		#endregion

		#region Message Distribution Method
		/// <summary>
		/// Broadcasts key-value pair to all the potential (targets)
		/// of the key.
		/// </summary>
		/// <param name="propertyId">Unique Tagname of property/field, whose value is to be sent</param>
		/// <param name="propertyValue">New Value of property/field</param>
		public void BroadcastPropertyValueChanged(string propertyId,string propertyValue,string modeID)
		{
			// The lock is held for the whole loop, so the pool cannot change while it is walked. A
			// Release triggered by a failing delivery runs on another thread and waits until the
			// loop ends. The caller's own component is included.
			lock(_objectPool)
			for(int i = ObjectPool.Count-1;i>= 0;i--)
			{
				MessageComponent msgComponent = ObjectPool[i] as MessageComponent;
				RaisePropertyValueChangedDel d = new RaisePropertyValueChangedDel(MessageComponent.RaisePropertyValueChanged);
				// BeginInvoke queues the static raise method on a thread-pool thread and returns
				// at once, so one slow client does not hold up the rest.
				d.BeginInvoke(msgComponent,propertyId,propertyValue,modeID,null,null);
			}			
		}

		/// <summary>
		/// Uses the same pool walk as BroadcastPropertyValueChanged, except that the calling
		/// component is skipped, so the sender does not receive its own alert.
		/// </summary>
		public void BroadcastAlert(string msg)
		{
			lock(_objectPool)
			for(int i = ObjectPool.Count-1;i>= 0;i--)
			{
				MessageComponent msgComponent = ObjectPool[i] as MessageComponent;
				if(msgComponent != this)
				{
					RaiseAlertDel d = new RaiseAlertDel(MessageComponent.RaiseAlert);
					d.BeginInvoke(msgComponent,msg,null,null);
				}
			}
		}

		/// <summary>
		/// Delivers a grouped property change to every pooled component, including the caller, with
		/// no mode or subscription filter.
		/// </summary>
		public void BroadcastGroupedPropertyValueChanged(string lookupQualifierID,string groupPropID,string modeID,string groupPropVal)
		{
			lock(_objectPool)
			for(int i = ObjectPool.Count-1;i>= 0;i--)
			{
				MessageComponent msgComponent = ObjectPool[i] as MessageComponent;
				RaiseGroupedPropertyValueChangedDel d = new RaiseGroupedPropertyValueChangedDel(MessageComponent.RaiseGroupPropertyValueChanged);
				d.BeginInvoke(msgComponent,lookupQualifierID,groupPropID,modeID,groupPropVal,null,null);
			}			
		}


		/// <summary>
		/// Delivers a calibration change to every pooled component in the same way, including the
		/// caller.
		/// </summary>
		public void BroadcastCalibrationFactorChanged(string histTagID,string calibrationFactor,string preFilterUserOverride,string postFilterUserOverride)
		{
			lock(_objectPool)
			for(int i = ObjectPool.Count-1;i>= 0;i--)
			{
				MessageComponent msgComponent = ObjectPool[i] as MessageComponent;
				RaiseCalibrtationFactorChangedDel d = new RaiseCalibrtationFactorChangedDel(MessageComponent.RaiseCalibrtationFactorChanged);
				d.BeginInvoke(msgComponent,histTagID,calibrationFactor,preFilterUserOverride,postFilterUserOverride,null,null);
			}			
		}

		/// <summary>
		/// Sends only to clients subscribed to sourceUserID whose modes include modeID. For
		/// example, a subscriber with modes A and B gets a change for mode B but not one for mode
		/// C. A subscriber ID with no entry in the client table is skipped. Any exception ends the
		/// loop for the remaining subscribers.
		/// </summary>
		public void BroadcastPropertyValueChangeForSubscribers(string sourceUserID,string propertyId,string propertyValue,string modeID)
		{
			try
			{
				ArrayList subscribersList = _subscribersDictionary.Get(sourceUserID);

				if(subscribersList!= null)
				{
					foreach(SubscriberData subsData in subscribersList)
					{
						if(subsData.SubscriberModes.Contains(modeID))
						{
							string id = subsData.SubscriberUserID;
							// Maps the subscriber's user ID to the component that last registered
							// under it.
							UserNameMap userNMap = _clientHash[id] as UserNameMap;
							if(userNMap != null)
							{
								MessageComponent msgComponent = userNMap.ServerComponent;
								RaisePropertyValueChangedDel d = new RaisePropertyValueChangedDel(MessageComponent.RaisePropertyValueChanged);
								d.BeginInvoke(msgComponent,propertyId,propertyValue,modeID,null,null);
							}
						}
					}
				}
			}
			catch
			{
				//if exception occurs just igonre it
			}
		}

		/// <summary>
		/// Grouped-property counterpart of BroadcastPropertyValueChangeForSubscribers, with the
		/// same mode filter and error handling.
		/// </summary>
		public void BroadcastGroupedPropertyValueChangeForSubscribers(string sourceUserID,string lookupQualifierID, string groupPropID,string modeID, string groupPropVal)
		{
			try
			{
				ArrayList subscribersList = _subscribersDictionary.Get(sourceUserID);

				if(subscribersList!= null)
				{
					foreach(SubscriberData subsData in subscribersList)
					{
						if(subsData.SubscriberModes.Contains(modeID))
						{
							string id = subsData.SubscriberUserID;
							UserNameMap userNMap = _clientHash[id] as UserNameMap;
							if(userNMap != null)
							{
								MessageComponent msgComponent = userNMap.ServerComponent;
								RaiseGroupedPropertyValueChangedDel d = new RaiseGroupedPropertyValueChangedDel(MessageComponent.RaiseGroupPropertyValueChanged);
								d.BeginInvoke(msgComponent,lookupQualifierID,groupPropID,modeID,groupPropVal,null,null);
							}
						}
					}
				}
			}
			catch
			{
				//if exception occurs just igonre it
			}
		}
		
		/// <summary>
		/// Unlike the property broadcasts, this ignores modes. Every subscriber to sourceUserID
		/// that is still registered gets the calibration change.
		/// </summary>
		public void BroadcastCalibrationFactorChangeForSubscribers(string sourceUserID,string histTagID,string calibrationFactor,string preFilterUserOverride,string postFilterUserOverride)
		{
			try
			{
				ArrayList subscribersList = _subscribersDictionary.Get(sourceUserID);

				if(subscribersList!= null)
				{
					foreach(SubscriberData subsData in subscribersList)
					{
						string id = subsData.SubscriberUserID;
						UserNameMap userNMap = _clientHash[id] as UserNameMap;
						if(userNMap != null)
						{
							MessageComponent msgComponent = userNMap.ServerComponent;
							RaiseCalibrtationFactorChangedDel d = new RaiseCalibrtationFactorChangedDel(MessageComponent.RaiseCalibrtationFactorChanged);
							d.BeginInvoke(msgComponent,histTagID,calibrationFactor,preFilterUserOverride,postFilterUserOverride,null,null);
						}
	
					}
				}
			}
			catch
			{
				//if exception occurs just igonre it
			}
		}

		/// <summary>
		/// Tells every registered subscriber of sourceUserID to commit, regardless of mode, using
		/// the same target lookup as the calibration broadcast.
		/// </summary>
		public void BroadcastCommitUpdates(string sourceUserID)
		{
			try
			{
				ArrayList subscribersList = _subscribersDictionary.Get(sourceUserID);

				if(subscribersList!= null)
				{
					foreach(SubscriberData subsData in subscribersList)
					{
						string id = subsData.SubscriberUserID;
						UserNameMap userNMap = _clientHash[id] as UserNameMap;
						if(userNMap != null)
						{
							MessageComponent msgComponent = userNMap.ServerComponent;
							RaiseCommitUpdatesEvent d = new RaiseCommitUpdatesEvent(MessageComponent.RaiseCommitUpdates);
							d.BeginInvoke(msgComponent,null,null);
						}
					}
				}
			}
			catch
			{
				//if exception occurs just igonre it
			}
		}
		
		#endregion
		#endregion

		#region Event Methods
		/// <summary>
		/// Runs on a pool thread. It raises the target's event only if a handler is attached, and
		/// releases the target if any handler throws. With several handlers attached, one that
		/// throws stops the rest from running.
		/// </summary>
		private static void RaisePropertyValueChanged(MessageComponent msgCmponent, string propertyId,string propertyValue,string modeID)
		{
			try
			{
				if(msgCmponent.PropertyValueUpdate != null)
				{
					msgCmponent.PropertyValueUpdate(propertyId,propertyValue,modeID);
				}
			}
			catch (Exception)
			{
				// Release takes the component out of the pool, the client table and the
				// subscriptions, so one failure ends all further deliveries to it.
				msgCmponent.Release();
			}
		}

		/// <summary>
		/// Follows the same pattern as RaisePropertyValueChanged, for the grouped event.
		/// </summary>
		private static void RaiseGroupPropertyValueChanged(MessageComponent msgCmponent, string lookupQualifierID,string groupPropID,string modeID, string groupPropVal)
		{
			try
			{
				if(msgCmponent.GroupedPropertyValueUpdate != null)
				{
					msgCmponent.GroupedPropertyValueUpdate(lookupQualifierID,groupPropID,modeID,groupPropVal);
				}
			}
			catch (Exception)
			{
				msgCmponent.Release();
			}

		}

		private static void RaiseCalibrtationFactorChanged(MessageComponent msgCmponent, string histTagID,string calibrationFactor,string preFilterUserOverride,string postFilterUserOverride)
		{
			try
			{
				if(msgCmponent.CalibrationFactorUpdate != null)
				{
					msgCmponent.CalibrationFactorUpdate(histTagID,calibrationFactor,preFilterUserOverride,postFilterUserOverride);
				}
			}
			catch (Exception)
			{
				msgCmponent.Release();
			}

		}


		private static void RaiseCommitUpdates(MessageComponent msgCmponent)
		{
			try
			{
				if(msgCmponent.CommitUpdates != null)
				{
					msgCmponent.CommitUpdates();
				}
			}
			catch (Exception)
			{
				msgCmponent.Release();
			}

		}


		/// <summary>
		/// Follows the same pattern as RaisePropertyValueChanged, for the alert event.
		/// </summary>
		private static void RaiseAlert(MessageComponent msgCmponent, string msg)
		{
			try
			{
				if(msgCmponent.RaiseAlertUpdate != null)
				{
					msgCmponent.RaiseAlertUpdate(msg);
				}
			}
			catch (Exception)
			{
				msgCmponent.Release();
			}
		}

		#endregion

		#region Internal Properties
		/// <summary>
		/// Returns the pool list itself, which is the same object the class locks on.
		/// </summary>
		public static ArrayList ObjectPool
		{
			get
			{
				return _objectPool;
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Removes the current (this) MessageComponent from object pool, and
		/// disconnects it from the remoting
		/// </summary>
		public void Release()
		{
			// Takes the pool lock so that this removal cannot interleave with a broadcast loop
			// walking the pool.
			lock(_objectPool)
				ObjectPool.Remove(this);
			// Disconnects the object from .NET Remoting, so clients that hold a proxy to it no
			// longer reach it.
			System.Runtime.Remoting.RemotingServices.Disconnect(this);
			// Removes the client table entry only if it still points to this component. If the
			// same user ID has since registered again with a newer component, that entry is left
			// alone.
			UserNameMap ownMap = _userID != null ? _clientHash[_userID] as UserNameMap : null;
			if(ownMap != null && ownMap.ServerComponent == this)
				_clientHash.Remove(_userID);
			// Drops this instance's latest subscription from the source list that holds it.
			UnSubscribeCurrentClientForSource();// UnSubscribed the current client
			// Also removes the whole dictionary entry keyed by the current subscription's
			// subscriber user ID, which is the list of clients watching that user as a source.
			// Nothing happens when there is no current subscription.
			if(_userID != null)
				_subscribersDictionary.Remove(_currentSubData);
		}
		#endregion

		#region MarshalByRefObject implements ILease
		/// <summary>
		/// LightRidgeServer extends this class. So it has to implement (wants to act as own Sponsor)
		/// </summary>
		/// <returns>null, so that it would not timeout and expires </returns>
		public override object InitializeLifetimeService()
		{
			// this method is called when .NET Remoting determines that
			// the object could be automatically timed out. Other option is
			// to defines a specific ILease instance that determines the
			// object lifetime

		   // This object will "live" forever: never lose its lease
		   return null;
		}
		#endregion
		
		#region private member variables

		// aggregate event
		public event CalibrationFactorEvent CalibrationFactorUpdate;
		/// <summary>
		/// These events are raised on thread-pool threads by the static Raise methods, and a
		/// handler that throws causes this component to be released.
		/// </summary>
		public event RaiseAlertEvent RaiseAlertUpdate;
		public event PropertyValueChangedEvent PropertyValueUpdate;
		public event GroupedPropertyValueEvent GroupedPropertyValueUpdate;
		public event RequestCommitUpdatesEvent CommitUpdates;

		/// <summary>
		/// userId of the currently registered clients. set during RegisterClient method
		/// </summary>
		private string _userID;
		/// <summary>
		/// Holds the subscription made by the last SubscribeCurrentClientForSource call on this
		/// instance, and is null until then.
		/// </summary>
		private SubscriberData _currentSubData;

		#endregion
	}
}
