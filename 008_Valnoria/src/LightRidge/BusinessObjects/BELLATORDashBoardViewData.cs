/*
 * Maps one DashBoardData row to an ID and a binary blob. CopyRecord reads the blob from the
 * ViewObj column into ViewBlob. SetData writes ID and ViewBlob into parameters named ID and
 * ViewObj once '@' is stripped.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using System.IO;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORDashBoardViewData.
	/// </summary>
	[SymDataTable("DashBoardData")]
	public class BELLATORDashBoardViewData:BaseObject
	{

		private string _id;
		private string _viewID;
		private byte[] _view;
		
		public BELLATORDashBoardViewData()
		{	
			// Gets a fresh GUID ID; the ID setter does not call SetDirtyFlag, so only ViewBlob
			// changes are flagged.
			ID					= System.Guid.NewGuid().ToString();
		}

		#region Properties

		[SymKeyField("ID")]
		[SymDataField("ID","ID","Saved View",false )]
		public string ID
		{
			get{return _id;}
			set{_id = value;}
		}

		[SymDataField("ViewObj","ViewBlob","Binary of the Saved View",false,3,DisplayTypes.String,DisplayEditTypes.Stream)]
		public byte[] ViewBlob
		{
			get{return _view;}
			set{
				   _view=value;
				   // Flags the column name ViewObj, not the property name.
				   SetDirtyFlag("ViewObj");
			}
		}

		#endregion

		#region Base Method Overwrites
		// Copies properties from the dataset interface
		public override void CopyRecord(IDataRecord drec)
		{
			if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if(drec["ViewObj"] != System.DBNull.Value) ViewBlob = (byte[])drec["ViewObj"];		
		}

		// Sets command parameters for the insert, update and delete commands
		public override void SetData(IDataParameterCollection IParams)
		{
			string param_name = "";

			foreach(IDataParameter cmdparam in IParams)
			{

				param_name = cmdparam.ParameterName.Replace("@","");

				switch(param_name)
				{
					case "ID":
						cmdparam.Value = ID;
						break;
																
					case "ViewObj":
						cmdparam.Value = ViewBlob;
						break;						
				}

				// A null blob or ID is sent as DBNull.
				if(cmdparam.Value == null) cmdparam.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
}
