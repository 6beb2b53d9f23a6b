/*
 * Maps one row of the MeasurementSystemDefinitions table, which ties a measurement system (MSID)
 * and a unit-of-measure type to the unit chosen for that pair, plus a Base flag. Rows come in
 * through CopyRecord, which assigns each non-null column through the property setters. They go out
 * through SetData, which fills the matching command parameters. The Sym attributes declare the
 * column mappings, key and foreign-key lookups for each property. The string setters pass old
 * values to MarkForUpdation, and each non-key setter calls SetDirtyFlag with its column name.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORMeasurementSystemDefinition.
	/// </summary>
	[SymDataTable("MeasurementSystemDefinitions")]
	public class BELLATORMeasurementSystemDefinition : BaseObject
	{
		private string _id;
		private string _msid;
		private string _uomTypeID;
		private string _uomID;
		private bool _base;

		public BELLATORMeasurementSystemDefinition()
		{
			// Every new definition gets a fresh GUID string as its key, and CopyRecord replaces it
			// when the row has an ID value; the ID setter calls no dirty flag.
			ID =System.Guid.NewGuid().ToString();
		}
		
		[SymDataField("ID","ID","ID",false,0,DisplayTypes.StringType,DisplayEditTypes.Fixed)]		
		[SymKeyField("ID")]
		public string ID
		{
			get { return _id;}
			set	{_id = value;}
		}

		[SymDataField("MSID", "MSID", "MSID", false, 0, Valnoria.Globals.Enums.DisplayTypes.CodeType, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
		[SymForeignKeyField("MSID", typeof(BELLATORMeasurementSystems), "Locale", "ID")]
		public string MSID
		{
			get { return _msid; }
			set { _msid = value; SetDirtyFlag("MSID"); }
		}

		[SymForeignKeyField("UOMTypeID", typeof(LRRUOMTypes), "Name", "UOMTypeID")]
		[SymDataField("UOMTypeID", "UOMTypeID", "SID_UOM_TYPE", true, 0, Valnoria.Globals.Enums.DisplayTypes.CodeType, Valnoria.Globals.Enums.DisplayEditTypes.Editable)]
		public string UOMTypeID
		{
			get { return _uomTypeID; }
			set
			{
                // The previous value goes to MarkForUpdation only when one was already set. The
                // first assignment, for example during CopyRecord on a new object, is not
                // recorded, but later changes are.
                if (_uomTypeID != null && _uomTypeID!="")
                {
                    MarkForUpdation("UOMTypeID", "UOMTypeID", DateTime.Now.Ticks, _uomTypeID);
                }
                _uomTypeID = value;
                SetDirtyFlag("UOMTypeID");
				
			}
		}

		[SymForeignKeyField("UOMID", typeof(LRRUOMs), "Name", "ID", "UOMTypeID", true)]
		[SymDataField("UOMID", "UOMID", "SID_UOMNAME", true, 1, DisplayTypes.CodeType, DisplayEditTypes.Editable)]
		[SymRelativeData("UOMTypeID", typeof(LRRUOMs), "Name", "ID")]
		public string UOMID
		{
			get { return _uomID; }
			set
			{
                if (_uomID != null && _uomID != "")
                {
                    MarkForUpdation("UOMID", "UOMID", DateTime.Now.Ticks, _uomID);
                }
                _uomID = value;
                SetDirtyFlag("UOMID");
				
			}
		}

		[SymDataField("Base", "Base", "Base", false, 4, DisplayTypes.BooleanType, DisplayEditTypes.Fixed)]
		public bool Base
		{
			get { return _base; }
			set
			{
				// Unlike the string fields, Base passes its old value to MarkForUpdation on every
				// assignment, including the first one from CopyRecord, since a bool always has a
				// value.
				MarkForUpdation("Base", "Base", DateTime.Now.Ticks, _base);
				_base = value;
                SetDirtyFlag("Base");
				
			}
		}
		
		#region overriden methods
		public override void CopyRecord(IDataRecord drec)
		{
			// Columns holding DBNull are skipped, so the property keeps its current value; for ID
			// that is the constructor's GUID.
			if (drec["ID"] != System.DBNull.Value)
			ID = (string)drec["ID"];
			if (drec["MSID"] != System.DBNull.Value)
			MSID = (string)drec["MSID"];
			if (drec["UOMTypeID"] != System.DBNull.Value)
			UOMTypeID = (string)drec["UOMTypeID"];
			if (drec["UOMID"] != System.DBNull.Value)
			UOMID = (string)drec["UOMID"];
			if (drec["Base"] != System.DBNull.Value)
			Base = (bool)drec["Base"];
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
                    case "MSID":
						param.Value = MSID;
						break;
					case "UOMTypeID":
						param.Value = UOMTypeID;
						break;
					case "UOMID":
						param.Value = UOMID;
						break;
					case "Base":
						param.Value = Base;
						break;
				} 
				// Any parameter still holding null, whether from a null property or an unmatched
				// name, is set to DBNull.Value so the command sends a database null.
				if (param.Value == null)
					param.Value = DBNull.Value;
			}
		}
		#endregion


	}
}
