/*
 * Holds one subscription: the subscribing user's ID and the modes it wants. Equality is by
 * reference, so the dictionary treats two objects with the same values as different subscribers.
 */
using System.Collections;

namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// Summary description for SubscriberData.
	/// </summary>
	public class SubscriberData
	{
		#region Private Members
		private string _subscriberUserID;
		private ArrayList _subscriberModes;
		#endregion
		
		#region Constructor
		public SubscriberData()
		{
		}
		#endregion

		#region Public Properties
		public string SubscriberUserID
		{
			get
			{
				return _subscriberUserID;
			}
			set
			{
				_subscriberUserID = value;
			}
		}

		public ArrayList SubscriberModes
		{
			get
			{
				return _subscriberModes;
			}
			set
			{
				_subscriberModes = value;
			}
		}

		#endregion
	}
}
