/*
 * Holds one persisted formula record and a type converter that renders a formula as its expression
 * text. Most data properties route assignment through the base-class helpers MarkForUpdation
 * (given the previous value) and SetDirtyFlag, then raise FormulaChanged, though several plain
 * properties skip some or all of these steps. CopyRecord fills the object from a data record
 * through those same setters, and SetData writes the current values into command parameters
 * matched by name. Setting UseExpression to true first switches it off on every formula in Parent,
 * so one formula in a collection is meant to hold the flag at a time.
 */
using System;
using System.Data;
using Valnoria.BusinessObjects;
using System.ComponentModel;
using System.Drawing.Design;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Valnoria.LightRidge.BusinessObjects.Utilities;
namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>
	/// Represents a formula used for calculations
	/// </summary>
	[TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[SymDataTable("Formulas")]
	[DefaultProperty("Expression")]
    [Editor(typeof(BELLATORFormulaEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class BELLATORFormula: BaseObject
	{
		/// <summary>
		/// Key of the record; the constructor fills it with a new GUID string, and CopyRecord
		/// replaces it with the stored ID when the column is not null.
		/// </summary>
		private string	 _id;

		private string _formulaName;
		private string _formulaDescription;
		private string _expression; 
		private bool _preCalc;
		private bool _postCalc;
		/// <summary>
		/// Defaults to true, so a new formula counts as a formula until it is set or loaded
		/// otherwise.
		/// </summary>
		private bool _isFormula = true;
		/// <summary>
		/// Child parameter collection, created in the constructor so Params is non-null unless its
		/// setter is given null.
		/// </summary>
		private BELLATORFormulaParams _params;
		//These are required for containment hierarhy query lookups
		private string _sourceCollectionName;
		private string _sourceObjectID;
		private string _sourceLookupPropID;
		private string _sourceLookupQualifierID;
		private bool _useExpression;
		/// <summary>
		/// These four start as empty strings rather than null, so their getters return "" before
		/// any load and SetData sends "" instead of DBNull for SourcePropertyID and ModeID.
		/// </summary>
		private string _userID = "";
		private string _timeID = "";
		private string _sourcePropertyID = "";
		private string _modeID = "";
		private string _methodName;
		private int _priority;
		private bool _isCustomFormula;
		/// <summary>
		/// Has no data attributes and is neither loaded by CopyRecord nor written by SetData, so it
		/// lives only in memory.
		/// </summary>
		private bool _isOverrided = false;
		/// <summary>
		/// Backs SortIndex; it is recomputed from FormulaIndexer each time SourceCollectionName is
		/// assigned.
		/// </summary>
		private int _index;

		public BELLATORFormula()
		{
			ID = System.Guid.NewGuid().ToString();
			_params = new BELLATORFormulaParams();

		}

		[SymDataField("ID", "ID", "Formula ID", false )]
		[SymKeyField("ID")]
		public string ID
		{
			get {return _id;}
			set {_id = value;}
		}


		[SymDataField("FormulaName", "FormulaName", "SID_FORMULANAME", true, 1, Globals.Enums.DisplayTypes.Normal)]
		public string FormulaName 
		{ 
			get{return _formulaName;}  
			set 
			{ 
				// The previous value is recorded only when it is non-empty, so the first
				// assignment, for example while CopyRecord loads a fresh object, records nothing
				// but still flags the field dirty and raises FormulaChanged.
				if (_formulaName != null && _formulaName.ToString() != "")
					MarkForUpdation("FormulaName", "FormulaName", DateTime.Now.Ticks, _formulaName.ToString());
				_formulaName = value; 
				SetDirtyFlag("FormulaName");
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymDataField("FormulaDescription", "FormulaDescription", "SID_DESCRIPTION", true, 2, Globals.Enums.DisplayTypes.Normal)]
		public string FormulaDescription 
		{ 
			get{return _formulaDescription;}  
			set 
			{ 
				if (_formulaDescription != null && _formulaDescription.ToString() != "")
					MarkForUpdation("FormulaDescription", "FormulaDescription", DateTime.Now.Ticks, _formulaDescription.ToString());
				_formulaDescription = value; 
				SetDirtyFlag("FormulaDescription");
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymDataField("Expression", "Expression", "SID_EXPRESSION", true, 4, Globals.Enums.DisplayTypes.Normal, Globals.Enums.DisplayEditTypes.Normal,0.5, typeof(BELLATORFormula), 4000)]
		public string Expression 
		{ 
			get{return _expression;}  
			set 
			{ 
				if (_expression != null && _expression.ToString() != "")
					MarkForUpdation("Expression", "Expression", DateTime.Now.Ticks, _expression.ToString());
				_expression = value; 
				SetDirtyFlag("Expression");
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymDataField("PreCalc", "PreCalc", "SID_PRECALC", true, 4, Globals.Enums.DisplayTypes.Check)]
		public bool PreCalc {
			get{return _preCalc;}
			set 
			{ 
				// A bool has no empty state, so the previous value is recorded on every
				// assignment, even when the new value equals the old one.
				MarkForUpdation("PreCalc", "PreCalc", DateTime.Now.Ticks, _preCalc);
				_preCalc = value; 
				SetDirtyFlag("PreCalc");
				if			(FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymDataField("PostCalc", "PostCalc", "SID_POSTCALC", true, 4, Globals.Enums.DisplayTypes.Check)]
		public bool PostCalc {
			get{return _postCalc;}
			set 
			{ 
				MarkForUpdation("PostCalc", "PostCalc", DateTime.Now.Ticks, _postCalc);
				_postCalc = value; 
				SetDirtyFlag("PostCalc");
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymChildData("ID", typeof(BELLATORFormulaParams),"FormulaID","FormulaID", true)]
		public BELLATORFormulaParams Params 
		{
			get
			{
				return	_params;
			}
			set
			{
				// The event fires before the dirty flag here, and the flag is set on "ID", the key
				// column that the SymChildData attribute uses to link the child rows' FormulaID.
				_params = value;
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
				SetDirtyFlag("ID");
			}
		}

		[SymDataField("SourceCollectionName", "SourceCollectionName", "SourceCollectionName", false, 4, Globals.Enums.DisplayTypes.Normal)]
		public string SourceCollectionName 
		{ 
			get{return _sourceCollectionName;}  
			set 
			{ 
				// No old value is recorded and no dirty flag is set; the only side effects are the
				// event and a fresh SortIndex looked up for the new collection name.
				_sourceCollectionName = value; 
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
				SortIndex = FormulaIndexer.GetFormulaIndex (_sourceCollectionName);		
			} 
		}

		[SymDataField("SourceObjectID", "SourceObjectID", "SourceObjectID", false, 4, Globals.Enums.DisplayTypes.Normal)]
		public string SourceObjectID 
		{ 
			get{return _sourceObjectID;}  
			set 
			{ 
				// Flags the field dirty but, unlike the name and expression setters, records no
				// previous value.
				_sourceObjectID = value; 
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
				SetDirtyFlag("SourceObjectID");
			} 



		}

		[SymDataField("SourceLookUpPropertyID", "SourceLookUpPropertyID", "SourceLookUpPropertyID", false, 10, Globals.Enums.DisplayTypes.Normal)]
		public string SourceLookUpPropertyID 
		{ 
			get{return _sourceLookupPropID;}  
			set { 
				// Both lookup IDs only raise FormulaChanged; they set no dirty flag and record no
				// previous value.
				_sourceLookupPropID = value; 
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}
		[SymDataField("SourceLookUpQualifierID", "SourceLookUpQualifierID", "SourceLookUpQualifierID", false, 11, Globals.Enums.DisplayTypes.Normal)]
		public string SourceLookUpQualifierID 
		{ 
			get{return _sourceLookupQualifierID;}  
			set 
			{ 
				_sourceLookupQualifierID = value; 
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymDataField("IsFormula", "IsFormula", "SID_IS_FORMULA", true, 4, Globals.Enums.DisplayTypes.Check)]
		public bool IsFormula 
		{ 
			get{return _isFormula;}
			set 
			{ 
				MarkForUpdation("IsFormula", "IsFormula", DateTime.Now.Ticks, _isFormula);
				_isFormula = value; 
				SetDirtyFlag("IsFormula");
				if (FormulaChanged != null)
				{
					FormulaChanged ( this , new System.EventArgs());
				}
			} 
		}

		[SymUserField("UID")]
		[SymDataField("UID", "UserID", "User ID", false)]
		public string UserID 
		{
			get {return _userID;}
			// Plain store; this value is loaded from the UID column by CopyRecord, but SetData has
			// no UID case.
			set {_userID = value;}
		}

		[SymTimeField("TID")]
		[SymDataField("TID", "TimeID","Time ID", false)]
		public string TimeID 
		{	
			// SetData does not read this value: its TID case writes the current local time
			// instead.
			get {return _timeID ;}
			set {_timeID = value;}
		}

		[SymDataField("SourcePropertyID", "SourcePropertyID", "SourcePropertyID", false, 4, Globals.Enums.DisplayTypes.Normal)]
		public string SourcePropertyID 
		{ 
			get{return _sourcePropertyID;}  
			set 
			{ 
				// SourcePropertyID, ModeID, IsCustomFormula and MethodName are plain stores that
				// raise no event and set no dirty flag.
				_sourcePropertyID = value; 
			} 
		}

		[SymDataField("ModeID", "ModeID", "ModeID", false, 4, Globals.Enums.DisplayTypes.Normal)]
		public string ModeID 
		{ 
			get{return _modeID;}  
			set 
			{ 
				_modeID = value; 
			} 
		}

		[SymDataField("IsCustomFormula", "IsCustomFormula", "IsCustomFormula", false, 5, Globals.Enums.DisplayTypes.Check)]
		public bool IsCustomFormula {
			get{return _isCustomFormula;}
			set 
			{ 
				_isCustomFormula = value; 
			} 
		}

		public bool IsOverrided
		{

			get
			{
				return _isOverrided;
			}
			set
			{
				_isOverrided = value;
			}
		}
		[SymDataField("MethodName", "MethodName", "MethodName", false, 6, Globals.Enums.DisplayTypes.Normal)]
		public string MethodName {
			get{return _methodName;}
			set 
			{ 
				_methodName = value; 
			} 
		}

		[SymForeignKeyField("Priority", typeof(BELLATORFormulaPriorities), "Priority", "ID")]
		[SymDataField("Priority", "Priority","Priority", true, 7, Globals.Enums.DisplayTypes.ForeignKey, Globals.Enums.DisplayEditTypes.Normal, 0.2)]
		public int Priority 
		{ 
			get{return _priority;}  
			set 
			{ 
				// An int's ToString is never null or empty, so the previous priority is recorded
				// on every assignment; unlike the other tracked setters, this one raises no
				// FormulaChanged.
				if (_priority.ToString() != null && _priority.ToString() != "")
					MarkForUpdation("Priority", "Priority", DateTime.Now.Ticks, _priority.ToString());
				_priority = value; 
				SetDirtyFlag("Priority");
			} 
		}

		public bool UseExpression 
		{
			get{return	_useExpression;}
			set
			{
				// The siblings are cleared before this flag is stored; if this formula is among
				// Parent's items, storing afterwards is what leaves it true.
				if (value == true) 	//set other formulas to false
					SetActiveState(false);

				_useExpression = value;
			}	
		}

		private void SetActiveState (bool state)
		{
			if (Parent!=null)
			{
				System.Collections.IEnumerator et = Parent.GetEnumerator();
				while (et.MoveNext())
				{
					// Each item is set through the property with state false, which skips the
					// clearing branch, so the walk does not recurse.
					BELLATORFormula form = et.Current as BELLATORFormula;
					form.UseExpression = state;
				}
			}
		}

		public int SortIndex
		{
			get
			{
				return _index;
			}
			set 
			{	
				_index = value;
			}
			}
		public override string ToString()
		{
			// Returns "" for a null expression, so callers never get null from ToString.
			return Expression==null? "":Expression;
		}
		/// <summary>
		/// Event that gets fired when the Expression is changed for this formula.  This is primarily used
		/// by the expression editor and should not be used for display type of usages
		/// </summary>
		public event EventHandler FormulaChanged;
		/// <summary> 
		/// Copies the values from the DataReader to the Business Object appropriately 
		/// </summary> 
		/// <param name="drec"> The DataReader instance </param> 
		///		
		public override void CopyRecord(IDataRecord drec)
		{ 
			// Null columns are skipped and keep the current or default value; every other column
			// goes through the property setters, so loading also records old values, flags fields
			// dirty and raises FormulaChanged.
			if (drec["ID"] != System.DBNull.Value)
				ID = (string) drec["ID"];	
			if (drec["FormulaName"] != System.DBNull.Value)
				FormulaName = (string) drec["FormulaName"];	
			if (drec["FormulaDescription"] != System.DBNull.Value)
				FormulaDescription = (string) drec["FormulaDescription"];
			if (drec["Expression"] != System.DBNull.Value)
				Expression = (string) drec["Expression"];
			if (drec["PreCalc"] != System.DBNull.Value)
				PreCalc = (bool) drec["PreCalc"];
			if (drec["PostCalc"] != System.DBNull.Value)
				PostCalc = (bool) drec["PostCalc"];
			if (drec["SourceCollectionName"] != System.DBNull.Value)
				SourceCollectionName = (string)drec["SourceCollectionName"];
			if (drec["SourceObjectID"] != System.DBNull.Value)
				SourceObjectID = (string)drec["SourceObjectID"];
			if (drec["SourceLookUpPropertyID"] != System.DBNull.Value)
				SourceLookUpPropertyID = (string) drec["SourceLookUpPropertyID"];
			if (drec["SourceLookUpQualifierID"] != System.DBNull.Value)
				SourceLookUpQualifierID = (string) drec["SourceLookUpQualifierID"];
			if (drec["IsFormula"] != System.DBNull.Value)
				IsFormula = (bool) drec["IsFormula"];	
			if (drec["IsCustomFormula"] != System.DBNull.Value)
				IsCustomFormula = (bool) drec["IsCustomFormula"];
			if (drec["MethodName"] != System.DBNull.Value)
				MethodName = (string)drec["MethodName"];
			// Priority is parsed from the column's text, so any integer column type works, for
			// example a short 3 becomes "3" and then 3.
			if (drec["Priority"] != System.DBNull.Value)
				Priority = int.Parse(drec["Priority"].ToString());
			// UID and TID go through plain setters, so they trigger no change tracking.
			if (drec["UID"] != System.DBNull.Value)
				UserID = (string)drec["UID"];
			if (drec["TID"] != System.DBNull.Value)
				TimeID = (string)drec["TID"];
			if (drec["SourcePropertyID"] != System.DBNull.Value)
				SourcePropertyID = (string)drec["SourcePropertyID"];
			if (drec["ModeID"] != System.DBNull.Value)
				ModeID = (string)drec["ModeID"];		
		} 

		/// <summary> 
		/// Sets the data into the Data Parameter Collection from the business object instance for the purpose of
		/// updating/inserting into the physical database
		/// This function is similar to CopyRecord but works on the data parameter collection 
		/// </summary> 
		/// <param name="IParams"> Collection of data parameter</param> 
		///		
		public override void SetData (IDataParameterCollection IParams)
		{
			// Each parameter is matched by its name with every "@" removed, so "@FormulaName" maps
			// to FormulaName; a name with no case keeps whatever value it already had.
			foreach (IDataParameter parameter in IParams)
			{
				switch (parameter.ParameterName.Replace("@", ""))
				{
					case "ID": 
						parameter.Value = ID;
						break;
					case "FormulaName":
						parameter.Value = FormulaName; 
						break;
					case "FormulaDescription":
						parameter.Value = FormulaDescription;
						break;
					case "Expression":
						parameter.Value = Expression;
						break;
					case "PostCalc":
						parameter.Value = PostCalc;
						break;
					case "PreCalc":
						parameter.Value = PreCalc;
						break;
					case "SourceCollectionName":
						parameter.Value = SourceCollectionName;
						break;
					case "SourceObjectID":
						parameter.Value = SourceObjectID;
						break;
					case "SourceLookUpPropertyID":
						parameter.Value = SourceLookUpPropertyID;
						break;
					case "SourceLookUpQualifierID":
						parameter.Value = SourceLookUpQualifierID;
						break;
					case "SourcePropertyID":
						parameter.Value = SourcePropertyID;
						break;
					case "IsFormula":
						parameter.Value = IsFormula;
						break;
					case "IsCustomFormula":
						parameter.Value = IsCustomFormula;
						break;
					case "MethodName":
						parameter.Value = MethodName;
						break;
					case "Priority":
						parameter.Value = Priority;
						break;
					case "ModeID":
						parameter.Value = ModeID;
						break;
					case "TID":
						// The stored time is the moment of the save, not the TimeID property, in
						// month-day-year order with a 24-hour clock, so five past two in the
						// afternoon gives a time part of 14:05:00.
						DateTime currentDateTime = System.DateTime.Now;
						string format="MM-dd-yyyy HH:mm:ss";
						string strCurrentDateTime= currentDateTime.ToString(format);
						parameter.Value = strCurrentDateTime;
						break;
				}
				// Runs for every parameter, matched or not, turning a null value into DBNull so
				// the provider sends a database null.
				if (parameter.Value == null)
					parameter.Value = System.DBNull.Value;
			}
		} 

		/// <summary>
		/// Builds a new collection holding only the parameters whose IsPESteamParam is true; Params
		/// itself is left as it is, and the result is empty when none match.
		/// </summary>
		public BELLATORFormulaParams GetAllPESteamParams( )
		{ 
			BELLATORFormulaParams TempParams = new BELLATORFormulaParams();  
			BELLATORFormulaParams parameters = Params; 
			foreach ( BELLATORFormulaParam param in parameters ) 
			{ 
				if(param.IsPESteamParam)
				{ 
					TempParams.Add(param); 
				} 
			} 
			return TempParams; 
		} 
	} 

	/// <summary>
	/// Treats a BELLATORFormula as a valid source type and, when asked to convert to the formula
	/// type, returns its Expression text; all other types go to the TypeConverter base.
	/// </summary>
	public class BELLATORFormulaConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(BELLATORFormula))
			{
				return true;
			}
			else
				return base.CanConvertFrom(context, sourceType);
		}
  
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(BELLATORFormula))
			{
				// The value must be a BELLATORFormula for this cast to succeed.
				BELLATORFormula formula = (BELLATORFormula)value;
				return formula.Expression;
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
