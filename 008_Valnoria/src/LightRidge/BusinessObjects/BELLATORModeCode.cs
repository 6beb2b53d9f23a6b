/*
 * Maps one row of the ModeCodes table, a code string tied to a mode ID, with a GUID key.
 * CopyRecord copies non-null columns in, and SetData fills matching parameters out, turning nulls
 * into DBNull.Value.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORModeCode.
	/// </summary>
	[SymDataTable("ModeCodes")]
	public class BELLATORModeCode : BaseObject
	{		
		private string _id ;
		private string _modeID ;
		private string _code ;
		
		public BELLATORModeCode()
		{
			// The GUID key is set through a setter that flags nothing, and CopyRecord replaces it
			// when the row has an ID.
			ID =System.Guid.NewGuid().ToString();
		}

		[SymKeyField("ID")]
		[SymDataField("ID","ID","ID",false,0,DisplayTypes.StringType,DisplayEditTypes.Fixed)]
		public string ID
		{
			get { return this._id;}
			set	{this._id = value;}
		}

		[SymDataField("ModeID", "ModeID", "Mode", false, 3, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Fixed)]
		public string ModeID
		{
			get { return this._modeID;}
			// ModeID and Code call SetDirtyFlag on every assignment but never MarkForUpdation, so
			// no previous value is passed along.
			set	{this._modeID = value; SetDirtyFlag("ModeID");}
		}

		[SymDataField("Code", "Code", "Code", false, 4, Valnoria.Globals.Enums.DisplayTypes.StringType, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
        public string Code
		{
			get { return this._code;}
            set { this._code = value; SetDirtyFlag("Code"); }
		}
		
		#region overriden methods
		public override void CopyRecord(IDataRecord drec)
		{
			if (drec["ID"] != System.DBNull.Value)
			ID = (string)drec["ID"];
			if (drec["ModeID"] != System.DBNull.Value)
			ModeID = (string)drec["ModeID"];
			if (drec["Code"] != System.DBNull.Value)
			Code = (string)drec["Code"];
		} 

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach (IDataParameter param in IParams)
			{
				string paramName = param.ParameterName.Replace("@","");
				switch(paramName)
				{
					case "ID":
						param.Value = ID;
						break;
					case "ModeID":
						param.Value = ModeID;
						break;
					case "Code":
						param.Value = Code;
						break;
				} 
				// A parameter matching no case keeps its value; only null is turned into
				// DBNull.Value.
				if (param.Value == null)
					param.Value = DBNull.Value;
			}
		}
		#endregion


	}
}
