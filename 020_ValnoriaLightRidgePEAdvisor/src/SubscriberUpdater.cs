using System;
using System.Collections;
using System.Threading;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Uploads the values a run cycle changed to the other users through the messaging server.
	/// RunController queues each changed value in ServerUpdateQue and raises Update while it
	/// queues; the update timer leaves the queue alone while Update is raised and otherwise
	/// sends every queued property and grouped-property value, then commits the updates.
	/// </summary>
	public class SubscriberUpdater
	{
		private const int UPDATE_INTERVAL = 1000;

		private Queue _serverUpdateQue = Queue.Synchronized(new Queue());
		private volatile bool _update = false;
		private Timer _updateTimer;

		public SubscriberUpdater()
		{
			_updateTimer = new Timer(new TimerCallback(updateTimer_Tick), null, UPDATE_INTERVAL, UPDATE_INTERVAL);
		}

		/// <summary>
		/// The changed values waiting to be sent.
		/// </summary>
		public Queue ServerUpdateQue
		{
			get { return _serverUpdateQue; }
		}

		/// <summary>
		/// Raised while a run cycle queues its changes; the queue is sent once it is lowered.
		/// </summary>
		public bool Update
		{
			get { return _update; }
			set { _update = value; }
		}

		private void updateTimer_Tick(object state)
		{
			if (_update || _serverUpdateQue.Count == 0)
				return;
			lock (this)
			{
				bool sent = false;
				while (!_update && _serverUpdateQue.Count > 0)
				{
					object val = _serverUpdateQue.Dequeue();
					BELLATORSiteComponentPropertyValue propVal = val as BELLATORSiteComponentPropertyValue;
					BELLATORSiteGroupPropertyQualifierValue groupVal = val as BELLATORSiteGroupPropertyQualifierValue;
					if (propVal != null)
					{
						MessagingClient.PropertyValueChanged(propVal.SiteComponentPropertyID, propVal.PropertyValue, propVal.ModeID);
						sent = true;
					}
					else if (groupVal != null)
					{
						MessagingClient.GroupedPropertyValueChanged(groupVal.LookUpQualifierID, groupVal.GroupPropertyID, groupVal.ModeID, groupVal.PropertyValue);
						sent = true;
					}
				}
				if (sent)
					MessagingClient.CommitUpdates();
			}
		}
	}
}
