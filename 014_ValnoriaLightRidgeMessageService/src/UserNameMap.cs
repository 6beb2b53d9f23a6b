/*
 * Pairs a registered client's display name with the MessageComponent serving it; MessageComponent
 * stores one per user ID in its static client table.
 */
using System;

namespace Valnoria.LightRidge.MessageService
{
	/// <summary>
	/// Summary description for UserNameMap.
	/// </summary>
	[Serializable]
	public class UserNameMap
	{
		private MessageComponent _msgComponent;
		private string _userName;

		public UserNameMap()
		{

		}

		public MessageComponent ServerComponent
		{
			set{_msgComponent = value;}
			get{return _msgComponent;}
		}

		public string UserName
		{
			set{_userName = value;}
			get{return _userName;}
		}
	}
}
