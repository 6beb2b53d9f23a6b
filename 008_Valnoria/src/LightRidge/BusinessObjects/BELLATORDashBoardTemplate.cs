/*
 * Maps one DashBoardTemplate row to an object holding ID, Name and a byte-array SettingsXml.
 * CopyRecord loads the row's non-DBNull columns into the properties. SetData writes them into
 * command parameters matched by name once '@' is stripped. Each setter passes its column name to
 * SetDirtyFlag.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardTemplate
	/// </summary>
	[SymDataTable("DashBoardTemplate")]
	public class BELLATORDashBoardTemplate : BaseObject
	{
		private string _id;
		private string _name;
		private byte[] _settingsXml;

		public BELLATORDashBoardTemplate()
		{	
			// ID is a new GUID string, flagged through the setter, until CopyRecord reads a
			// non-DBNull ID from a row.
			ID = System.Guid.NewGuid().ToString();
		}	

		#region Properties

		[SymDataField("ID","ID","ID",false,0,DisplayTypes.UniqueIDString,DisplayEditTypes.Edit)]
		[SymKeyField("ID")]
		public string ID
		{
			get{return _id;}
			set{
				_id=value;
				SetDirtyFlag("ID");
			}
		}

		[SymDataField("Name","Name","Name",false,0,DisplayTypes.UniqueIDString,DisplayEditTypes.Edit)]
		public string Name
		{
			get{return _name;}
			set{
				_name=value;
				SetDirtyFlag("Name");
			}
		}

		[SymDataField("SettingsXml","SettingsXml","Settings Xml",false,3,DisplayTypes.String,DisplayEditTypes.Edit)]
		public byte[] SettingsXml
		{
			get{return _settingsXml;}
			set{
				_settingsXml=value;
				SetDirtyFlag("SettingsXml");
			}
		}
		#endregion

		#region Overrides
		// Copies properties from the dataset interface
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if(drec["Name"] != System.DBNull.Value) Name = (string)drec["Name"];
			if(drec["SettingsXml"] != System.DBNull.Value) SettingsXml = (byte[])drec["SettingsXml"];
		}

		// Sets command parameters for the insert, update and delete commands
		public override void SetData(IDataParameterCollection IParams)
		{
			string param_name = "";

			foreach(IDataParameter cmdparam in IParams)
			{
				param_name = cmdparam.ParameterName.Replace("@","");

				// Parameters with other names keep their current value.
				switch(param_name)
				{
					case "ID":
						cmdparam.Value = ID;
						break;

					case "Name":
						cmdparam.Value = Name;
						break;

					case "SettingsXml":
						cmdparam.Value = SettingsXml;
						break;								
				}

				// Any parameter still null, including an unset SettingsXml, is sent as DBNull.
				if(cmdparam.Value == null) cmdparam.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
}
