/*
 * Serializable record of an ID, a name and a numeric link type, stored whole in a DialControl's
 * serialized data under the key Link; ToString returns the name.
 */
using System;

namespace Valnoria.LightRidge.DashBoardControlsLibrary
{
	[Serializable]
	public class DashboardLink
	{
		string _id;
		public string ID { get {return _id;} set {_id = value;} }

		string _name;
		public string Name { get {return _name;} set {_name = value;} }

		int _linkTypeID;
		public int LinkTypeID { get {return _linkTypeID;} set {_linkTypeID = value;} }

		public override string ToString() { return _name; }
	}
}
