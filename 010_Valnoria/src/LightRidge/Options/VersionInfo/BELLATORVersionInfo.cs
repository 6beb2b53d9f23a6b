/*
 * Serializable pair of strings holding the client version and release date-time, both null until
 * set. Neither string is parsed or checked.
 */
using System;

namespace Valnoria.LightRidge.Options.VersionInfo
{
	/// <summary>
	/// Summary description for BELLATORVersionInfo.
	/// </summary>
	[Serializable()]
	public class BELLATORVersionInfo
	{
		#region private fields
		private string _clientVersion;	
		/// <summary>
		/// Kept as text, so no date format is imposed on it.
		/// </summary>
		private string _releaseDateTime;
		#endregion
		#region public constructors
		public BELLATORVersionInfo()
		{}
		#endregion
		#region public properties
		public string ClientVersion
		{
			get{return _clientVersion;}
			set{_clientVersion=value;}
		}
		public string ReleaseDateTime
		{
			get{return _releaseDateTime;}
			set{_releaseDateTime=value;}
		}
		#endregion
	}
}
