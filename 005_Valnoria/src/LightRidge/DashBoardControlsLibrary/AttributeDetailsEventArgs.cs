/*
 * Event data carrying one string, SiteCompPropValID, which DialControl fills from its
 * SourceObjectID when Show Attribute Details is chosen.
 */
using System;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
	public class AttributeDetailsEventArgs : EventArgs
	{
		#region Local Variables
		private string siteCompPropValID;
		#endregion

		#region Constructor
		public AttributeDetailsEventArgs()
		{
		}
		#endregion

		#region Properties
		public string SiteCompPropValID { get {return siteCompPropValID;} set {siteCompPropValID = value;} }
		#endregion
	}
}
