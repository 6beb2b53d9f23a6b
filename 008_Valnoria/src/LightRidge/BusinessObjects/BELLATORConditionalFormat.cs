/*
 * Maps one ConditionalFormat row to an object with ID, PropertyID and a byte-array FormatXml.
 * CopyRecord loads a data record into the properties, and SetData copies them into command
 * parameters matched by name. Each setter passes its column name to SetDirtyFlag.
 */
using System;
using Valnoria.BusinessObjects;
using System.Data;
using Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Summary description for BELLATORConditionalFormat.
	/// </summary>
	[SymDataTable("ConditionalFormat")]
	public class BELLATORConditionalFormat : BaseObject
	{		
		private string _id;
		private string _propertyId;
		private byte[] _formatXML;

		/// <summary>
		/// The new GUID goes through the ID setter, so a fresh object already has ID flagged;
		/// CopyRecord replaces it when the row's ID is not DBNull.
		/// </summary>
		public BELLATORConditionalFormat()
		{
			ID					= System.Guid.NewGuid().ToString();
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

		[SymDataField("PropertyID","PropertyID","PropertyID",false,0,DisplayTypes.UniqueIDString,DisplayEditTypes.Edit)]
		public string PropertyID
		{
			get{return _propertyId;}
			set{
				_propertyId=value;
				SetDirtyFlag("PropertyID");
			}
		}

		[SymDataField("FormatXml","FormatXml","Format",false,3,DisplayTypes.String,DisplayEditTypes.Edit)]
		public byte[] FormatXml
		{
			get{return _formatXML;}
			set{
				_formatXML=value;
				SetDirtyFlag("FormatXml");
			}
		}
		#endregion

		#region Overrides
		// Copies properties from the dataset interface
		public override void CopyRecord(IDataRecord drec)
		{
			// A DBNull column leaves the property as it was rather than setting it to null.
			if(drec["ID"] != System.DBNull.Value) ID = (string)drec["ID"];
			if(drec["PropertyID"] != System.DBNull.Value) PropertyID = (string)drec["PropertyID"];
			if(drec["FormatXml"] != System.DBNull.Value) FormatXml = (byte[])drec["FormatXml"];
		}

		// Sets command parameters for the insert, update and delete commands
		public override void SetData(IDataParameterCollection IParams)
		{
			string param_name = "";

			foreach(IDataParameter cmdparam in IParams)
			{
				// Replace strips every '@', so '@PropertyID' matches the PropertyID case.
				param_name = cmdparam.ParameterName.Replace("@","");

				switch(param_name)
				{
					case "ID":
						cmdparam.Value = ID;
						break;

					case "PropertyID":
						cmdparam.Value = PropertyID;
						break;
					case "FormatXml":
						cmdparam.Value = FormatXml;
						break;								
				}

				// Runs for every parameter, matched or not, so any null value, such as an unset
				// FormatXml, is sent as DBNull.
				if(cmdparam.Value == null) cmdparam.Value = System.DBNull.Value;
			}
		}
		#endregion
	}
	public class ConditionalFormatter
	{
		public ConditionalFormatter()
		{
		}
		public void ApplyConditionalFormatting(IProperty prop, string condition,double value)
		{
			switch (condition)
			{
				case "between":
					break;
				case "not between":
					break;
				case "equal to":
					break;
				case "not equal to":
					break;
				case "greater than":
					break;
				case "less than":
					break;
				case "greater than or equal to":
					break;
				case "less than or equal to":
					break;
			}
		}
	}
}
