/*
 * Maps rows of the ComplexEquipGroupings table, each pairing a complex-equipment ID with an
 * equipment ID that refers to a site component, onto objects and back into command parameters. It
 * also gives a typed collection that can pick out pairings by complex ID, or by both IDs.
 * CopyRecord fills an object from a data record through its property setters, so the same
 * SetDirtyFlag and MarkForUpdation calls run as for an edit. SetData later copies the values into
 * named parameters.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Valnoria.BusinessObjects;
using Valnoria.Globals;
using Enums = Valnoria.Globals.Enums;

namespace Valnoria.LightRidge.BusinessObjects
{
	[ SymDataTable("ComplexEquipGroupings") ]
	public class BELLATORComplexEquipGrouping  : BaseObject
	{
		#region Private Fields
		private string _ComplexEquipGroupingsID;
		private string _complexEquipID;
		private string _equipmentID;
		#endregion
		#region Constructor
		public BELLATORComplexEquipGrouping()
		{
			// Every new grouping gets a fresh GUID string as its key. The assignment goes through
			// the property, so SetDirtyFlag runs for the key at construction.
			this.ComplexEquipGroupingsID=System.Guid.NewGuid().ToString();
		}
		#endregion
		#region Public Properties
		[SymKeyField("ComplexEquipGroupingsID")]
		[SymDataField("ComplexEquipGroupingsID", "ComplexEquipGroupingsID", "Complex Equipment Group ID", false, 0, Enums.DisplayTypes.ShowInGridTextBox, Enums.DisplayEditTypes.NonEditable)]
		public  string ComplexEquipGroupingsID 
		{
			get
			{				
				return this._ComplexEquipGroupingsID;
			}
			set
			{
				this._ComplexEquipGroupingsID=value;
				SetDirtyFlag("ComplexEquipGroupingsID");
			}
		}
		
		
		[SymDataField("ComplexEquipID", "ComplexEquipID", "ComplexEquipment ID", false, 0, Enums.DisplayTypes.ShowInGridCombobox, Enums.DisplayEditTypes.NonEditable, 0.2)]
		[SymForeignKeyField("ComplexEquipID", typeof(BELLATORComplexEquipments),"Name","ComplexEquipID")]
		public  string ComplexEquipID 
		{
			get
			{				
				return this._complexEquipID;
			}
			set
			{
				this._complexEquipID=value;
				SetDirtyFlag("ComplexEquipID");
			}
		}
		
		
		[SymDataField("EquipmentID", "EquipmentID", "SID_PLANTITEM", true, 0, Enums.DisplayTypes.ShowInGridCombobox, Enums.DisplayEditTypes.Editable, 0.2)]
		[SymForeignKeyField("EquipmentID", typeof(BELLATORSiteComponents),"Name","SiteComponentID")]
		public  string EquipmentID 
		{
			get
			{				
				return this._equipmentID;
			}
			set
			{
							
				// MarkForUpdation is called only when an old value existed. The first assignment
				// from null or "", as when CopyRecord fills a new object, records nothing. A later
				// change from "A" to "B" passes "A" with the current tick count.
				if(this._equipmentID!=null && this._equipmentID!="" )
				{
					string sOldValue=this._equipmentID;
					this.MarkForUpdation("EquipmentID","EquipmentID",DateTime.Now.Ticks, sOldValue);
				}
				this._equipmentID=value;
				SetDirtyFlag("EquipmentID");
			}
		}
		
		#endregion
		#region Abstract Methods
		public override void CopyRecord(IDataRecord drec)
		{
				

			// A column is copied only when it is not DBNull, so a null column leaves the existing
			// value, such as the constructor's GUID, in place. A non-string value makes the cast
			// throw InvalidCastException.
			if(drec["ComplexEquipGroupingsID"] != System.DBNull.Value )
				this.ComplexEquipGroupingsID =(string) drec["ComplexEquipGroupingsID"];
			if(drec["ComplexEquipID"] != System.DBNull.Value )
				this.ComplexEquipID =(string) drec["ComplexEquipID"];
			if(drec["EquipmentID"] != System.DBNull.Value )
				this.EquipmentID =(string) drec["EquipmentID"];
		}

		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter param in IParams)
			{
				// Replace strips every "@", so "@EquipmentID" and "EquipmentID" both match a case.
				// The switch leaves parameters with other names untouched.
				string ParamName=param.ParameterName.Replace("@","");
				switch(ParamName)
				{
					case "ComplexEquipGroupingsID":
						param.Value=this.ComplexEquipGroupingsID;
						break;
					case "ComplexEquipID":
						param.Value=this.ComplexEquipID;
						break;
					case "EquipmentID":
						param.Value=this.EquipmentID;
						break;
				}
				// Any parameter still holding null, including an unmatched one that had no value,
				// is sent as DBNull.
				if(param.Value == null)
					param.Value = System.DBNull.Value;
			}
		}


		public event PropertyChanged PropertyValueChanged;
		#endregion
	}
	
	
	 public class BELLATORComplexEquipGroupings:CustomCollection
	{
		#region Constuctor
		public BELLATORComplexEquipGroupings()
			: base()
		{
			this.ItemType = typeof(BELLATORComplexEquipGrouping);
            
		}
		#endregion

		#region Public Properties
		public BELLATORComplexEquipGrouping this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if an element of another type was stored.
				return (BELLATORComplexEquipGrouping)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		#endregion
		#region Public Methods
		public BELLATORComplexEquipGroupings GetChanges()
		{
			return (BELLATORComplexEquipGroupings)base.GetChanges();
		}

		public BELLATORComplexEquipGroupings FilterComplexEquipItemsByComplexEquipmentID(string sComplexEquipmentID)
		{
			// Builds a new collection of the elements whose ComplexEquipID equals the argument, in
			// enumeration order. The comparison is ordinal and case-sensitive, a null argument
			// matches only null IDs, and when nothing matches the collection is empty.
			BELLATORComplexEquipGroupings cegroups = new BELLATORComplexEquipGroupings();
			System.Collections.IEnumerator ie = this.GetEnumerator();
			while(ie.MoveNext())
			{
				BELLATORComplexEquipGrouping cegroup = ie.Current as BELLATORComplexEquipGrouping;
				if(cegroup.ComplexEquipID == sComplexEquipmentID)
					cegroups.Add(cegroup);
			}
			return cegroups;
		}

		public BELLATORComplexEquipGroupings GetItemsByComplexEquipmentIDSiteCompID(string sComplexEquipmentID,string sComponentID)
		{
			// Same walk as the filter above, but both IDs must match. With arguments ("C1", "E2"),
			// an element ("C1", "E3") is skipped.
			BELLATORComplexEquipGroupings cegroups = new BELLATORComplexEquipGroupings();
			System.Collections.IEnumerator ie = this.GetEnumerator();
			while(ie.MoveNext())
			{
				BELLATORComplexEquipGrouping cegroup = ie.Current as BELLATORComplexEquipGrouping;
				if((cegroup.ComplexEquipID == sComplexEquipmentID)&&(cegroup.EquipmentID==sComponentID))
					cegroups.Add(cegroup);
			}
			return cegroups;
		}

		#endregion
	}
}
