/*
 * Describes one historian connection: identity, name and description, historian type, database
 * kind, location, database name, server, port and an active flag. Parent is a back-reference that
 * a HistorianConnectionInfos collection sets when the item is inserted and clears on removal.
 * Changing DatabaseName raises DatabaseNameChanged so listeners can react to a renamed database.
 */
using System;
using Valnoria;
using Valnoria.Globals.Enums;
using Valnoria.LightRidge.Options.HistOptions;
using System.Xml.Serialization;

namespace Valnoria.LightRidge.Options.HistOptions
{
	/// <summary>
	/// Summary description for HistorianConnectionInfo.
	/// </summary>
	[Serializable()]
	public class HistorianConnectionInfo
	{
		#region private fields
		private string _historianID="";
		private string _historianName = "";
		private string _historianDescription = "";
		/// <summary>
		/// There is no initializer, so the field starts at DBType's first member, ACCESS, and
		/// _dbLocation starts null while the other strings start as "".
		/// </summary>
		private DBType _databaseType;
		private string _dbLocation;
		private string _databaseName="";
		private string _serverName="";
		private int _portNumber=0;
		private bool _isActive=false;
		private object _parent;
		/// <summary>
		/// Starts at LIVE, the first HistTypes member.
		/// </summary>
		HistTypes _historianTypes;
		#endregion

		#region public constructors
		public HistorianConnectionInfo()
		{}
		#endregion
		#region public properties
		public string HistorianName
		{
			get{return _historianName;}
			set{_historianName=value;}
		}
		public string HistorianDescription
		{
			get{return _historianDescription;}
			set{_historianDescription=value;}
		}

		/// <summary>
		/// XmlSerializer names elements after public properties, so renaming HistorainType would
		/// change the element name it reads and writes.
		/// </summary>
		public HistTypes HistorainType
		{
			get{return _historianTypes;}
			set{_historianTypes=value;}
		}
		public DBType DatabaseType
		{
			get{return _databaseType;}
			set{_databaseType=value;}
		}
		public string DBLocation
		{
			get{return _dbLocation;}
			set{_dbLocation=value;}
		}
		public string HistorianID
		{
			get{return _historianID;}
			set{_historianID=value;}
		}
		public  string DatabaseName
		{
			get{return _databaseName;}
			set
			{
				// The value is stored before the event fires, so handlers read the new name. The
				// event fires even when the new name equals the old one.
				_databaseName=value;
				if(DatabaseNameChanged!= null)
					DatabaseNameChanged(this,new EventArgs());
			}
		}
		public string ServerName
		{
			get{return _serverName;}
			set{_serverName=value;}
		}
		public int PortNumber
		{
			get{return _portNumber;}
			set{_portNumber= value;}
		}

		public bool IsActive
		{
			get{return _isActive;}
			set{_isActive=value;}
		}
		/// <summary>
		/// Parent is kept out of XML output, which avoids writing the owning collection, and is
		/// hidden from property grids.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.Browsable(false)]
		public object Parent
		{
			get{return _parent;}
			set{_parent=value;}
		}
		#endregion
		#region events
		public event EventHandler DatabaseNameChanged;

		#endregion
	}
}
