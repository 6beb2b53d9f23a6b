/*
 * Maps a source user ID to the list of SubscriberData objects watching that user, on top of
 * DictionaryBase's Hashtable. Add creates or extends a list, RemoveSubscriber takes one
 * subscription out, Remove drops a whole entry, and Get returns a list or null.
 */
using System;
using System.Collections;

namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// Class that is used to maintain the connected clients Id and corresponding MessageComponent object
	/// </summary>
	public class SubscribersDictionary : System.Collections.DictionaryBase
	{
		#region Constructor
		public SubscribersDictionary()
		{
		}
		#endregion

		#region Public Methods
		public void Add(string sourceUserID,SubscriberData currentSubsData)
		{
			ArrayList subscribersList = null;
			// A missing key reads as null, so this branch means the source has no subscriber yet.
			if(this.Dictionary[sourceUserID] == null)
			{
				// It is the first time that client is subscribing for currentUserID
				// Create a new list and add the subscriber to the list
				// Add the new entry to the dictionary
				subscribersList = new ArrayList();
				subscribersList.Add(currentSubsData);
				this.Dictionary.Add(sourceUserID,subscribersList);
			}
			else
			{				
				// This client had already subscribed to some variable of the source client
				// add the new variable of source client also to the subscribed list
				subscribersList = (ArrayList)this.Dictionary[sourceUserID];
				if(subscribersList != null)
				{
					// Contains compares by reference, so adding the same object twice is ignored,
					// while a new object with equal values is still added.
					if(!subscribersList.Contains(currentSubsData))
					{
						subscribersList.Add(currentSubsData);
					}
				}
			}
		}

		public void RemoveSubscriber(SubscriberData currentSubData)
		{
			ArrayList subscribersList = null;

			foreach (DictionaryEntry dictEntry in Dictionary)
			{
				subscribersList = dictEntry.Value as ArrayList;
				if(subscribersList != null && subscribersList.Contains(currentSubData))
				{
					subscribersList.Remove(currentSubData);
					// Stops after the first match. The loop changes only a list, never the
					// dictionary, so the enumeration stays valid.
					break;
				}
				
			}
		
		}

		public void Remove(SubscriberData currentSubsData)
		{
			// client userId is removed for sepecific data of its subscription 
			// basically the SubscriberData contains the ModeID and the userId of the 
			// Current client connected.
			if(currentSubsData != null)
			{
				if(Dictionary[currentSubsData.SubscriberUserID] != null)
				{
					// Uses the subscriber's own user ID as the source key, so this drops the list
					// of clients subscribed to that user.
					Dictionary.Remove(currentSubsData.SubscriberUserID);
				}
			}
		}

		public ArrayList Get(string userID)
		{
			return this.Dictionary[userID] as ArrayList;
		}

		#endregion
	}
}
