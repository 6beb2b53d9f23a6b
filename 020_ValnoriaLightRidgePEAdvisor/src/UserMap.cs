/*
 * Pairs a user id with a user name through two read-write string properties, both null until they
 * are set.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for UserMap.
	/// </summary>
	public class UserMap
	{
		string _userID;
		string _userName;
		public UserMap()
		{
		}
		#region Properties
		public string UserID
		{
			set
			{
				_userID = value;
			}
			get
			{
				return _userID;
			}
		}
		public string UserName
		{
			set
			{
				_userName = value;
			}
			get
			{
				return _userName;
			}
		}
		#endregion
		

	}
}
