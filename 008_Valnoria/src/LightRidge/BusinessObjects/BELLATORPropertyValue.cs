/*
 * Holds one value of a site component property, with its mode, derivation, direction, effective
 * plant time, default flag and linked formula, and maps it to and from database records. Setters
 * for most fields pass the previous value to MarkForUpdation when there was one, and then set a
 * dirty flag for the column. CopyRecord fills the fields through those setters, and SetData writes
 * them back into command parameters by column name. The formula is held both as an ID and as a
 * BELLATORFormula object. A change event on the formula object pushes its new ID back into
 * FormulaID.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents a BELLATORPropertyValue for a SiteComponentProperty
	/// </summary>
	public class BELLATORPropertyValue:BaseObject
	{
		#region Class Level Variable Declaration
		private string _propertyValue;
		private string _modeID;
		private DateTime _effectivePlantTime;
		private bool _isDefault;		
		/// <summary>
		/// Starts as an empty string, so the first FormulaID assignment records no previous value.
		/// </summary>
		private string _formulaID="";
		private string _derivation;
		private BELLATORFormula _formulaObj=null;
		private string _direction;
		/// <summary>
		/// Backing delegate for PropertyValueChanged; the PropertyValue setter invokes it with the
		/// name "PropertyValue".
		/// </summary>
		private PropertyChanged _propertyValueChanged;
		#endregion

		/// <summary>
		/// Begins with an empty formula object and listens for its changes; removing the handler
		/// before adding it keeps the subscription to exactly one.
		/// </summary>
		public BELLATORPropertyValue()
		{
			_formulaObj=new BELLATORFormula();
			FormulaObj.FormulaChanged-=new EventHandler(FormulaObj_FormulaChanged);
			FormulaObj.FormulaChanged+=new EventHandler(FormulaObj_FormulaChanged);
		}



		#region Public Properties

		[SymDataField("PropertyValue","PropertyValue","SID_PROPERTYVALUE",true,1,Valnoria.Globals.Enums.DisplayTypes.Normal, Valnoria.Globals.Enums.DisplayEditTypes.NonNegativeDecimalTextBox)]
		public string PropertyValue
		{
			// Synchronized locks on this instance for both get and set, so threads reading and
			// writing PropertyValue take turns; the other properties have no such lock.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get{return _propertyValue;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// The old value goes to MarkForUpdation only when it was non-null and non-empty,
				// so the first assignment on a new object logs nothing. The & operator evaluates
				// both sides, and comparing a null string with "" is valid, so a null old value
				// cannot throw here.
				if(_propertyValue !=null & _propertyValue !="")
				{
					MarkForUpdation("PropertyValue","PropertyValue",DateTime.Now.Ticks,_propertyValue);
				}
				_propertyValue=value;
				// Listeners run after the field is updated, so they read the new value.
				if(_propertyValueChanged !=null)_propertyValueChanged(this,"PropertyValue");
				this.SetDirtyFlag("PropertyValue");
			}
		}


		[SymForeignKeyField("DerivationType",typeof(BELLATORPropertyDerivationTypes),"DerivationType","ID")]
		[SymDataField("DerivationType","Derivation","SID_INPUTSOURCE",true,2,Globals.Enums.DisplayTypes.ReferenceValue,Globals.Enums.DisplayEditTypes.ComboBox,0.4)]
		public string Derivation
		{
			get{return _derivation;}
			set
			{
				if(_derivation !=null & _derivation !="")
				{
					MarkForUpdation("DerivationType","Derivation",DateTime.Now.Ticks,_derivation);
				}
				_derivation=value;
				this.SetDirtyFlag("DerivationType");
			}
		}

		[SymDataField("ModeID","ModeID","SID_MODE",true,0,Valnoria.Globals.Enums.DisplayTypes.ReferenceValue, Valnoria.Globals.Enums.DisplayEditTypes.Normal)]
		[SymForeignKeyField("ModeID", typeof(BELLATORModes), "ModeName", "ModeId")]
		public string ModeID
		{
                    get
                    {
                        return _modeID;
                    }
                    set
                    {
                        if (_modeID != null & _modeID != "")
                        {
                            MarkForUpdation("ModeID", "ModeID", DateTime.Now.Ticks, _modeID);
                        }
                        _modeID = value;
                        this.SetDirtyFlag("ModeID");
                    }
		}


		[SymDataField("EffectivePlantTime","EffectivePlantTime","SID_EFFECTIVEPLANTTIME",true,4,Valnoria.Globals.Enums.DisplayTypes.AbsoluteDate, Valnoria.Globals.Enums.DisplayEditTypes.ActiveDatePicker,0.2)]
		public DateTime EffectivePlantTime
		{
			get{return _effectivePlantTime;}
			set
			{
				// Unlike the string setters, this always records the old value, including the
				// default DateTime on the first assignment.
				MarkForUpdation("EffectivePlantTime","EffectivePlantTime",DateTime.Now.Ticks,_effectivePlantTime.ToString());
				_effectivePlantTime=value;
				this.SetDirtyFlag("EffectivePlantTime");
			}
		}

		[SymDataField("Formula","Formula","Formula",false,5,	Globals.Enums.DisplayTypes.Normal, Valnoria.Globals.Enums.DisplayEditTypes.NonNegativeDecimalTextBox,0.8,typeof(BELLATORFormula))]
		[SymComplexField("Formula",typeof(BELLATORFormula),"ID","FormulaID","FormulaObj")]
		
		public string FormulaID
		{
			get{return _formulaID;}
			set
			{
				// A null assignment is ignored and the previous ID is kept; an empty string is
				// accepted.
				if(value!=null)
				{
					if(_formulaID!=null & _formulaID!="")
					{
						MarkForUpdation("Formula","Formula",DateTime.Now.Ticks,_formulaID);
					}
					_formulaID=value;	
					this.SetDirtyFlag("Formula");
				}
			}
		}
		[SymForeignKeyField("DirectionType",typeof(BELLATORPropertyDirections),"Direction","ID")]
		[SymDataField("DirectionType","Direction","SID_I/O",true,3,Globals.Enums.DisplayTypes.ReferenceValue,Globals.Enums.DisplayEditTypes.ComboBox,0.4)]
		public string Direction
		{
			get{return _direction;}
			set
			{
				if(_direction !=null & _direction !="")
				{
					MarkForUpdation("DirectionType","Direction",DateTime.Now.Ticks,_direction);
				}
				_direction=value;
				this.SetDirtyFlag("DirectionType");
			}
		}

		[SymViewField("FormulaObj","FormulaObj","SID_FORMULA",true,5,Globals.Enums.DisplayTypes.Control,Globals.Enums.DisplayEditTypes.ComboBox,0.8,typeof(BELLATORFormula))]
		public BELLATORFormula FormulaObj
		{
			get{return _formulaObj;}
			set
			{
				// A null object is ignored. Otherwise FormulaID is synced through its own setter,
				// so an object whose ID is null leaves FormulaID unchanged.
				if(value !=null)
				{
				_formulaObj=value;
				FormulaID=_formulaObj.ID;
				// Removing before adding keeps one handler on the object even when the same
				// formula is assigned twice.
				_formulaObj.FormulaChanged-=new EventHandler(FormulaObj_FormulaChanged);
				_formulaObj.FormulaChanged+=new EventHandler(FormulaObj_FormulaChanged);
					this.SetDirtyFlag("FormulaObj");
				}
			}
		}

		[SymDataField("IsDefault","IsDefault","IsDefault",false,0,Globals.Enums.DisplayTypes.ReferenceValue,Globals.Enums.DisplayEditTypes.Normal)]
		public bool IsDefault
		{
			get{return _isDefault;}
			set
			{
				_isDefault=value;
				this.SetDirtyFlag("IsDefault");
			}

		}
		#endregion
		public event PropertyChanged PropertyValueChanged
		{
			add
			{
				_propertyValueChanged+=value;
			}
			remove
			{
				_propertyValueChanged-=value;
			}
		}
		#region Private /Protected Methods
		/// <summary>
		/// Keeps FormulaID in step with whichever formula raised the change.
		/// </summary>
		private void FormulaObj_FormulaChanged(object sender, EventArgs e)
		{
			BELLATORFormula dAssForm=sender as BELLATORFormula;
			FormulaID=dAssForm.ID;
		}

		#endregion
		#region "Base Object Implementation"
		/// <summary>
		/// Columns holding DBNull are skipped and their fields keep their current values; the rest
		/// go through the setters, so previous values are recorded and dirty flags set.
		/// </summary>
		public override void CopyRecord(IDataRecord drec)
		{
		
			if(drec["PropertyValue"]!=System.DBNull.Value)PropertyValue=(string)drec["PropertyValue"];
			if(drec["DerivationType"]!=System.DBNull.Value)Derivation=(string)drec["DerivationType"];
			if(drec["ModeID"]!=System.DBNull.Value)ModeID=(string)drec["ModeID"];
			// SymConverter turns the column's runtime type into a DateTime.
			if(drec["EffectivePlantTime"]!=System.DBNull.Value)EffectivePlantTime=(DateTime)SymConverter.Convert(drec["EffectivePlantTime"].GetType(),drec["EffectivePlantTime"],EffectivePlantTime.GetType());
			// The formula ID is read from the "Formula" column, the same name used in SetData.
			if(drec["Formula"]!=System.DBNull.Value)FormulaID=(string)drec["Formula"];
			if(drec["DirectionType"]!=System.DBNull.Value)Direction=(string)drec["DirectionType"];
			if(drec["IsDefault"]!=System.DBNull.Value)IsDefault=(bool)drec["IsDefault"];
		}
		public override void SetData(IDataParameterCollection IParams)
		{
			foreach(IDataParameter par in IParams)
			{
				switch(par.ParameterName.Replace("@",""))
				{
					case "ModeID":
						par.Value=this.ModeID;
						break;
					case "Formula":
						par.Value=this.FormulaID;
						break;
					case "DerivationType":
						par.Value=this.Derivation;
						break;
					case "DirectionType":
						par.Value=this.Direction;
						break;
					case "PropertyValue":
						par.Value=this.PropertyValue;
						break;
					case "EffectivePlantTime":
						// The effective plant time is sent as a string produced by SymConverter,
						// not as a DateTime.
						par.Value=SymConverter.Convert(typeof(DateTime),this.EffectivePlantTime,typeof(string));
						break;
					case "IsDefault":
						par.Value=this.IsDefault;
						break;
					
				}
				
				// Any parameter still null becomes DBNull, including one whose name matched no
				// case.
				if(par.Value==null)par.Value=System.DBNull.Value;

			}
		}
		#endregion
	}
}
