/*
 * Maps rows of the Condition table, each a GUID key, a condition type and a description, to
 * objects and back into command parameters, and gives a typed collection of such conditions.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[ SymDataTable("Condition") ]
	public class BELLATORCondition  : BaseObject
	{
		#region Private Fields
		private string _id;
		private string _type;
		private string _description;
		#endregion
		#region Constructor
		public BELLATORCondition()
		{
			// New conditions get a fresh GUID key. Loading a record with a non-null ID replaces
			// it.
			this.ID = System.Guid.NewGuid().ToString();
		}
		#endregion
		#region Public Properties
		[SymDataField("ID", "ID", "ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		[SymKeyField("ID")]
		public  string ID 
		{
			get
			{				
				return this._id;
			}
			set
			{
				this._id=value;
				SetDirtyFlag("ID");
			}
		}
		
		
		[SymDataField("Type", "Type", "Condition", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable, 0.2)]
		public  string Type 
		{
			get
			{				
				return this._type;
			}
			set
			{
				// Type only calls SetDirtyFlag. Description below also passes a previous non-empty
				// value to MarkForUpdation with the current tick count.
				this._type=value;
				SetDirtyFlag("Type");
			}
		}
		
		
		[SymDataField("Description", "Description", "SID_DESCRIPTION", true, 1, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.Editable, 0.2)]
		public  string Description 
		{
			get
			{				
				return this._description;
			}
			set
			{
							
				if(this._description!=null && this._description!="" )
				{
					string sOldValue=this._description;
					this.MarkForUpdation("Description","Description",DateTime.Now.Ticks, sOldValue);
				}
				this._description=value;
				SetDirtyFlag("Description");
			}
		}
		
		#endregion
		#region Abstract Methods
		public override void CopyRecord(IDataRecord drec)
		{
				

			// DBNull columns are skipped, so the constructor's GUID survives a null ID and a first
			// Description load records no old value.
			if(drec["ID"] != System.DBNull.Value )
				this.ID =(string) drec["ID"];
			if(drec["Type"] != System.DBNull.Value )
				this.Type =(string) drec["Type"];
			if(drec["Description"] != System.DBNull.Value )
				this.Description =(string) drec["Description"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter param in IParams)
			{
				// Matching ignores "@". Any parameter left null, including one with an unmatched
				// name, is sent as DBNull.
				string ParamName=param.ParameterName.Replace("@","");
				switch(ParamName)
				{
					case "ID":
						param.Value=this.ID;
						break;
					case "Type":
						param.Value=this.Type;
						break;
					case "Description":
						param.Value=this.Description;
						break;
				}
				if(param.Value == null)
					param.Value = System.DBNull.Value;
			}
		}

		
		#endregion
	}
	
	
	 public class BELLATORConditions:CustomCollection
	{
		#region Constuctor
		public BELLATORConditions()
			: base()
		{
			// The collection adds only the element type and typed casts to the base.
			this.ItemType = typeof(BELLATORCondition);
            
		}
		#endregion
		#region Public Properties
		public BELLATORCondition this[int index]
		{
			get
			{
				return (BELLATORCondition)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		#endregion
		#region Public Methods
		public BELLATORConditions GetChanges()
		{
			return (BELLATORConditions)base.GetChanges();
		}
		#endregion
	}
}
