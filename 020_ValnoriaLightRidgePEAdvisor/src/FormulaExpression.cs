/*
 * Builds aggregate formula strings from formula parameters and evaluates them against current
 * property values. The Hashtable overloads of WEIGHTEDAVERAGE, SUM, COUNT, AVERAGE, MAX and MIN
 * take a table keyed by mode ID whose values are BELLATORFormulaParams. They store one
 * FormulaExpressionObjects per mode in a table held by the instance. The BELLATORFormulaParams
 * overloads build and return a single object. Weighted averages first create extra parameters
 * whose names start with "WF" and attach them to the owning BELLATORFormula before the expression
 * is built. EvaluateFormula then either runs the string through the static Evaluator, substituting
 * each parameter's value in its UI unit of measure, or runs it as a script with the constructor's
 * parameters and data source.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;
using Valnoria.BusinessObjects;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using Fenvevel.Evaluator;


namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Summary description for FormulaExpression.
	/// </summary>
	public class FormulaExpression
	{
	    #region Members

	    BELLATORModes _bellatorModes;
	    /// <summary>
	    /// Replaced by the first constructor with the caller's collection; the second constructor
	    /// leaves this empty instance in place.
	    /// </summary>
	    BELLATORFormulaParams _objFormulaParamsParams = new BELLATORFormulaParams();
        string _methodType= "";
		/// <summary>
		/// Read from BELLATORFormulaDataStore.DataSource by both constructors; only the entry
		/// stored under the integer key 0 is used.
		/// </summary>
		Hashtable htdataSource = new Hashtable();
		/// <summary>
		/// Handed to InbuildFormulas when EvaluateFormula takes the script path. It is null when
		/// key 0 is missing or holds something other than a CustomCollection.
		/// </summary>
		CustomCollection dataSource = null;
		/// <summary>
		/// Flat copy of the first constructor's parameters, handed to InbuildFormulas on the script
		/// path; it stays empty when the Hashtable constructor is used.
		/// </summary>
		ArrayList paramsArray = new ArrayList();
		/// <summary>
		/// One script editor per instance. EvaluateFormula sets it as the script window and then
		/// reads its ScriptValue, so a script result is whatever this window holds after
		/// EvaluteFunction returns.
		/// </summary>
		ScriptEditor frmScriptEditor = new ScriptEditor();
		/// <summary>
		/// Collects the per-mode results of every Hashtable overload called on this instance and is
		/// returned by reference each time. Entries are added with Hashtable.Add, so a second such
		/// call that produces a mode ID already present throws ArgumentException; building for the
		/// same modes again needs a new instance.
		/// </summary>
		Hashtable FormulaExpHash = new Hashtable();
	
		BELLATORFormula _bellatorFormula =null;
		#endregion
		#region Constructors
		/// <summary>
        /// Parameterized constructor which accepts BELLATORFormulaParams object as an argument.
		/// </summary>
		/// <param name="objParams">Object of type BELLATORFormulaParams</param>
		public FormulaExpression(BELLATORFormulaParams objParams)
		{

			
			// If DataSource is not a Hashtable, the as-cast gives null and the indexer on the next
			// line throws NullReferenceException.
			htdataSource				= BELLATORFormulaDataStore.DataSource as Hashtable;
			dataSource					= htdataSource[0] as CustomCollection;
		
			

			
			
            _objFormulaParamsParams = objParams;

			// Each parameter is copied into paramsArray so the script path can pass a plain
			// ArrayList; the collection itself is still kept in _objFormulaParamsParams.
			foreach(BELLATORFormulaParam p in _objFormulaParamsParams)
			{
				paramsArray.Add(p);
            }
			
			_bellatorModes = BELLATORModel.Modes;

        }



        /// <summary>
        /// Parameterized constructor which accepts Hashtable object as an argument.
        /// This Hashtable is in condition when there is no formula at the setup time but 
        /// we are adding the BOM formula and on calcultion of formula it should not go
        /// in exception.
        /// </summary>
        /// <param name="objParamsCollectionHash">Hashtable</param>
        public FormulaExpression(Hashtable objParamsCollectionHash)
        {
            // objParamsCollectionHash is not read here. Only the data source and modes are set, so
            // paramsArray stays empty and the script path of EvaluateFormula receives no
            // parameters from this constructor.
            htdataSource = BELLATORFormulaDataStore.DataSource as Hashtable;
            dataSource = htdataSource[0] as CustomCollection;

            _bellatorModes = BELLATORModel.Modes;
        }

     
		#endregion

		#region Properties
		/// <summary>
        /// Get or set method type from BOM screen.
		/// </summary>
        /// <remarks>
        /// can be average, sum, max, min and count.
        /// </remarks>
		public string MethodType
		{
			get
			{
				return _methodType;
			}
			set
			{
				_methodType = value;
			}
		}

		#endregion

		#region BELLATORAggregatePropertyProperties
		/// <summary>
        /// Calculates formula expression for method type weighted average on conditional properties.
		/// </summary>
        /// <param name="objParamsCollectionHash">Hashtable</param>
        /// <param name="aggregateProperty">BELLATORAggregateProperty</param>
		/// <returns></returns>
        public Hashtable WEIGHTEDAVERAGE(Hashtable objParamsCollectionHash, BELLATORAggregateProperty aggregateProperty)
        {
            // Works in two passes. The first creates one weight parameter per source parameter and
            // mode, named WF plus the source name, and adds it to the owning formula. The second
            // pairs source and weight parameters per mode and writes ((P*WFP)+...)/(WFP+...). If
            // no weight parameter is created at all, nothing is added and the shared table comes
            // back unchanged.
            IEnumerator aggregate = objParamsCollectionHash.GetEnumerator();
            string strMasterPropertyID = aggregateProperty.MasterPropertyID;
            // The mapping for the aggregate's master property decides where weights come from:
            // either a property holding the weight (WeightedPropertyID) or one constant shared by
            // all parameters.
            BELLATORWeightedFacterMapping objWeightedFacterMapping = BELLATORModel.WeightedFacterMappings.GetWeightedFacterFromPropID(strMasterPropertyID);
            string strWeightedPropertyID = objWeightedFacterMapping.WeightedPropertyID;

            ArrayList objFormulaParamsArr = new ArrayList();

            // Property-based weights: for each mode and parameter, the sibling property that
            // carries the weight is located and its value in the same mode is taken. Parameters
            // whose source is neither an aggregate property value nor a site component property
            // value get no weight parameter.
            if (!objWeightedFacterMapping.IsConstant)
            {
                while (aggregate.MoveNext())
                {
                    DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                    string modeId = dt.Key.ToString();

                    // Getting the  BELLATORFormulaParams object for the Mode.
                    BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                    // Getting the wighted prop value.
                    foreach (BELLATORFormulaParam objFormulaParam in objFParams)
                    {
                        // SourceOBJID is used as the ID of the source property in the collection
                        // that SourceCollectioName names, aggregate or site component below.
                        string propertyId = objFormulaParam.SourceOBJID;
                        // Source kinds are recognised by comparing SourceCollectioName with full
                        // type names as literal strings. In this branch the weight is looked for
                        // among all properties of the aggregate that owns the source property.
                        if(objFormulaParam.SourceCollectioName=="Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValue")
                        {

                        
                        BELLATORAggregateProperty objAggregate = BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(propertyId);
                        BELLATORAggregateProperties objAggregateProperties = BELLATORModel.AggregatePropertiesObj.FilterPropertiesByAggregate(objAggregate.AggregateID);

                                foreach (BELLATORAggregateProperty objagProperty in objAggregateProperties)
                                {
                                    // Only the first sibling whose MasterPropertyID equals the
                                    // weighted property is used. The break after the value loop
                                    // ends the search even when that sibling has no value for this
                                    // mode, and then no weight parameter is made.
                                    if (objagProperty.MasterPropertyID == strWeightedPropertyID)
                                    {
                                        BELLATORAggregatePropertyValues objPropValue =
                                            BELLATORModel.AggregatePropertyValuesObj.GetPropValuesCollectionByPropID(
                                                objagProperty.ID);

                                        foreach (BELLATORAggregatePropertyValue objAggValues in objPropValue)
                                        {
                                            if (objAggValues.ModeID == modeId)
                                            {
                                                // The weight parameter copies formula ID, mode and
                                                // mode name from the source parameter but takes its
                                                // value, name and UOM from the weight property. For
                                                // a source parameter named P1 it is named WFP1,
                                                // which the pairing step later matches by prefix and
                                                // suffix.
                                                BELLATORFormulaParam objAggParam = new BELLATORFormulaParam();
                                                objAggParam.FormulaID = objFormulaParam.FormulaID ;
                                                objAggParam.ParamName ="WF"+objFormulaParam.ParamName;
                                                // Both property branches build the path from the
                                                // Aggregates prefix and the weight property's ID
                                                // formatted with SymConverter.Culture.
                                                objAggParam.ParamPath = @"Aggregates\" +objagProperty.ID.ToString(SymConverter.Culture);
                                                objAggParam.SourceOBJID = objagProperty.ID.ToString(SymConverter.Culture);
                                                objAggParam.SourceCollectioName = objAggValues.TypeOfObject.ToString();
                                                objAggParam.CurrentValue = objAggValues.PropertyValue;
                                                objAggParam.PropertyName = objagProperty.Name;
                                                objAggParam.ModeID = modeId;
                                                objAggParam.ModeName = objFormulaParam.ModeName;
                                                objAggParam.UOM= objagProperty.UOM ;
                                                objFormulaParamsArr.Add(objAggParam);
                                                // The first value whose ModeID matches is taken;
                                                // later values for the same mode are ignored.
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                        
                        }
                        else if(objFormulaParam.SourceCollectioName=="Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValue")
                        {
                            BELLATORSiteComponentProperty objSiteComponentProperty=BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(propertyId);
                            
                            // Site component branch: the weight is looked for among all properties
                            // of the component that owns the source property, matched by
                            // PropertyID rather than MasterPropertyID.
                            BELLATORSiteComponentProperties objcomponentProperties = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(objSiteComponentProperty.ComponentID);

                            foreach(BELLATORSiteComponentProperty objSiteComponents in objcomponentProperties)
                            {
                                if(objSiteComponents.PropertyID == strWeightedPropertyID)
                                {
                                    BELLATORSiteComponentPropertyValues objPropValues = BELLATORModel.PropertyValuesObj.GetPropValuesCollectionByPropID(objSiteComponents.ID);

                                    foreach(BELLATORSiteComponentPropertyValue objPropValue in objPropValues)
                                    {
                                        if(objPropValue.ModeID == modeId)
                                        {
                                            BELLATORFormulaParam objPropParam = new BELLATORFormulaParam();
                                            objPropParam.FormulaID = objFormulaParam.FormulaID;
                                            objPropParam.ParamName = "WF" + objFormulaParam.ParamName;
                                            objPropParam.ParamPath = @"Aggregates\" + objSiteComponents.ID.ToString(SymConverter.Culture);
                                            objPropParam.SourceOBJID = objSiteComponents.ID.ToString(SymConverter.Culture);
                                            objPropParam.SourceCollectioName = objPropValue.TypeOfObject.ToString();
                                            objPropParam.CurrentValue = objPropValue.PropertyValue;
                                            objPropParam.PropertyName = objSiteComponents.Name;
                                            objPropParam.ModeID = modeId;
                                            objPropParam.ModeName = objFormulaParam.ModeName;
                                            objPropParam.UOM = objSiteComponents.UOM;

                                            objFormulaParamsArr.Add(objPropParam);
                                            break;

                                        }

                                    }
                                    // As in the aggregate branch, the search stops at the first
                                    // property matching the weighted property ID, whether or not
                                    // it had a value for this mode.
                                    break;
                                }
                            }


                        }
                    }

                }
            }
            else
            {
                // Constant weights: every parameter of every mode gets a WF parameter holding the
                // mapping's ConstantValue. These parameters carry no ModeID, SourceOBJID or UOM.
                while (aggregate.MoveNext())
                {
                    DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                    string modeId = dt.Key.ToString();

                    // Getting the  BELLATORFormulaParams object for the Mode.
                    BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                    foreach (BELLATORFormulaParam objFormulaParam in objFParams)
                    {
                        BELLATORFormulaParam objDefaultConstant = new BELLATORFormulaParam();
                        objDefaultConstant.ParamName = "WF" + objFormulaParam.ParamName;

                        objDefaultConstant.PropertyName = objWeightedFacterMapping.ConstantName;
                        objDefaultConstant.CurrentValue = objWeightedFacterMapping.ConstantValue;
                        objDefaultConstant.FormulaID = objFormulaParam.FormulaID;
                        // Tagging the source as BELLATORConstant matches none of the type names
                        // GetCurrentValueInUIUOM checks, so it returns CurrentValue without
                        // conversion.
                        objDefaultConstant.SourceCollectioName = typeof(BELLATORConstant).ToString();



                        objFormulaParamsArr.Add(objDefaultConstant);
                    }
                }

            }

            // Expressions are built only when at least one weight parameter was created; otherwise
            // no entry is added for these modes.
            if (objFormulaParamsArr.Count > 0)
            {
                for (int i = 0; i < objFormulaParamsArr.Count ; i++)
                {
                    BELLATORFormulaParam  objFor = objFormulaParamsArr[i] as BELLATORFormulaParam ;

                    // Each weight parameter is attached to the BELLATORFormula with the same
                    // FormulaID, so it can later be found among FormulaObj.Params during
                    // evaluation.
                    BELLATORFormula objFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(objFor.FormulaID);
                    objFormula.Params.Add(objFor);
                }

                // Second pass over the same modes. The expression for each mode is built only from
                // the parameters found in that mode's own collection.
                IEnumerator obj = objParamsCollectionHash.GetEnumerator();

                while (obj.MoveNext())
                {
                    Hashtable htObjParam = new Hashtable();
                   
                    DictionaryEntry dt = (DictionaryEntry)obj.Current;
                    string modeId = dt.Key.ToString();

                    // Getting the  BELLATORFormulaParams object for the Mode.
                    BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                    foreach (BELLATORFormulaParam objFor in objFParams)
                    {
                        // Pairs each plain parameter with the first WF-prefixed parameter in the
                        // same collection whose name ends with the plain name. For P1 the match is
                        // WFP1, but a parameter named WFXP1 would also match if it came first in
                        // the collection.
                        if (!objFor.ParamName.StartsWith("WF"))
                        {
                            string paramname = objFor.ParamName;
                            foreach (BELLATORFormulaParam objParam in objFParams)
                            {
                                if (objParam.ParamName.StartsWith("WF"))
                                {
                                    if (objParam.ParamName.EndsWith(paramname))
                                    {
                                        htObjParam.Add(objFor, objParam);
                                        break;
                                    }

                                }

                            }
                        }
                        
                    }

                    // Numerator and denominator are built side by side from the pairs. Because
                    // htObjParam is a Hashtable, the order of the terms follows its hashing, not
                    // the collection order; the sums are the same either way.
                    string expressionString = "(";
                    string expressionString1 = "(";
                    string finalString= string.Empty;

                    foreach (DictionaryEntry objInner in htObjParam)
                    {
                        BELLATORFormulaParam objOuter = objInner.Key as BELLATORFormulaParam;
                        BELLATORFormulaParam objFormula = objInner.Value as BELLATORFormulaParam;

                        // For the pairs P1/WFP1 and P2/WFP2 this builds ((P1*WFP1)+(P2*WFP2)+ and
                        // (WFP1+WFP2+ before the trailing plus signs are removed.
                        expressionString = expressionString + "(" + objOuter.ParamName + "*" + objFormula.ParamName + ")" + "+";
                        expressionString1 = expressionString1 + objFormula.ParamName + "+";
                    }


                    // Removes the last plus and closes the bracket. If no pair was found,
                    // LastIndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
                    expressionString= expressionString.Remove(expressionString.LastIndexOf("+"), 1);
                    expressionString = expressionString +")";

                    expressionString1 = expressionString1.Remove(expressionString1.LastIndexOf("+"), 1);
                    expressionString1 = expressionString1 +")";

                    // Result for the example: ((P1*WFP1)+(P2*WFP2))/(WFP1+WFP2), the weighted mean
                    // of P1 and P2.
                    finalString= expressionString +"/" +expressionString1 ;

                    // Create an object of the dataobject..Store the expression string and the params object.                 

                    FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                    objExpression.FormulaExpression = finalString;
                    objExpression.Params = objFParams;
                    objExpression.IsFormula = true;
                    // Params is the mode's collection as passed in, by reference. IsFormula is
                    // true here, while MAX and MIN mark their script statements false.
                    FormulaExpHash.Add(modeId, objExpression);
                }
            }

            return FormulaExpHash;
        }

		/// <summary>
        /// Calculates formula expression for method type sum on conditional properties.
		/// </summary>
        /// <param name="FormulaParamsForMode">Hashtable</param>
		/// <returns></returns>
        public Hashtable SUM(Hashtable FormulaParamsForMode)
        {
            // Writes one sum per mode, e.g. (P1+P2+P3) for three parameters. A value that is not a
            // BELLATORFormulaParams becomes null and the foreach throws NullReferenceException.
            IEnumerator aggregate = FormulaParamsForMode.GetEnumerator();
            while (aggregate.MoveNext())
            {
                DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                string modeId = dt.Key.ToString();
                
                // Getting the  BELLATORFormulaParams object for the Mode.
                BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;
                                   
                string expressionString = "(";

                foreach (BELLATORFormulaParam objParam in objFParams)
                {
                    expressionString = expressionString + objParam.ParamName + "+";
                }

                // Drops the trailing plus before closing, so (P1+P2+ becomes (P1+P2). An empty
                // collection leaves no plus to remove, so Remove(-1, 1) throws
                // ArgumentOutOfRangeException.
                expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
                expressionString = expressionString +")";
                
                // Create an object of the dataobject..Store the expression string and the params object.

                FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                objExpression.FormulaExpression= expressionString;
                objExpression.Params = objFParams;
                objExpression.IsFormula = true;
                FormulaExpHash.Add(modeId,objExpression );
            }
            return FormulaExpHash;
            
        }

		/// <summary>
        /// Calculates formula expression for method type Count on Aggregate properties.
		/// </summary>
        /// <param name="FormulaParamsForMode">Hashtable</param>
        /// <param name="MasterPropertyID">Master property id</param>
		/// <returns></returns>
        public Hashtable COUNT(Hashtable FormulaParamsForMode, string MasterPropertyID)
        {

            // Returns null, adding nothing to the shared table, when the master property is not
            // found; callers have to check for null before using the result.
            BELLATORMasterProperty objMasProp = BELLATORModel.MasterComponentPropertiesObj.GetMasterPropertyByID(MasterPropertyID) ;

            if (objMasProp != null)
            {
                IEnumerator aggregate = FormulaParamsForMode.GetEnumerator();
                while (aggregate.MoveNext())
                {
                    DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                    string modeId = dt.Key.ToString();

                    // Getting the  BELLATORFormulaParams object for the Mode.
                    BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                    // The master property's CountIF is the first argument, followed by the
                    // parameter names. With CountIF X and parameters P1 and P2 the result is
                    // Count(X,P1,P2). With no parameters the comma after CountIF is the one
                    // removed, giving Count(X).
                    string expressionString = "Count(" + objMasProp.CountIF + ",";

                    foreach (BELLATORFormulaParam objParam in objFParams)
                    {
                        expressionString = expressionString + objParam.ParamName + ",";
                    }

                    expressionString = expressionString.Remove(expressionString.LastIndexOf(","), 1);
                    expressionString = expressionString + ")";

                    // Create an object of the dataobject..Store the expression string and the params object.

                    FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                    objExpression.FormulaExpression = expressionString;
                    objExpression.Params = objFParams;
                    objExpression.IsFormula = true;
                    FormulaExpHash.Add(modeId, objExpression);
                }
                return FormulaExpHash;
            }
            else return null;
        }

		

        /// <summary>
        /// Calculates formula expression for method type Average on Aggregate properties.
        /// </summary>
        /// <param name="FormulaParamsForMode">Hashtable</param>
        /// <returns></returns>
        public Hashtable AVERAGE(Hashtable FormulaParamsForMode)
        {
            // Divides the sum by the number of parameters in the mode, e.g. (P1+P2+P3)/3. The
            // divisor is fixed into the string from the count at build time.
            IEnumerator aggregate = FormulaParamsForMode.GetEnumerator();
            while (aggregate.MoveNext())
            {
                DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                string modeId = dt.Key.ToString();

                // Getting the  BELLATORFormulaParams object for the Mode.
                BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                string expressionString = "(";

                foreach (BELLATORFormulaParam objParam in objFParams)
                {
                    expressionString = expressionString + objParam.ParamName + "+";
                }

                expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
                expressionString = expressionString+")" + "/" + objFParams.Count;

                // Create an object of the dataobject..Store the expression string and the params object.

                FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                objExpression.FormulaExpression = expressionString;
                objExpression.Params = objFParams;
                objExpression.IsFormula = true;
                FormulaExpHash.Add(modeId, objExpression);
            }
            return FormulaExpHash;
        }

		/// <summary>
        /// This function evaluates the defined expression.
		/// </summary>
        /// <remarks>
        /// If the formula object is a formula the expression is calculated,
        /// otherwise it is run as a script and the script value is returned.
        /// </remarks>
        /// <param name="input">Expression</param>
        /// <param name="localCopyOfParams">BELLATORFormulaParams</param>
        /// <param name="FormulaObj">BELLATORFormula</param>
        /// <returns></returns>
        public string EvaluateFormula(string input, BELLATORFormulaParams localCopyOfParams, BELLATORFormula FormulaObj)
        {
            // The path is chosen from the BELLATORFormula passed in, not from the IsFormula flag
            // of any FormulaExpressionObjects built here.
            if (FormulaObj.IsFormula)
            {
                return Calculate(input, localCopyOfParams, FormulaObj);
            }
            else
            {
                // Script path: the instance's script editor receives the output of
                // EvaluteFunction, and its ScriptValue is returned as the result.
                // localCopyOfParams is not used on this path.
                InbuildFormulas objFormulFun = new InbuildFormulas(paramsArray, dataSource);
                objFormulFun.ScriptWnd = frmScriptEditor;
                objFormulFun.EvaluteFunction(input);
                return frmScriptEditor.ScriptValue;
            }
        }

        /// <summary>
        /// Function to Calculate the expression in the paramter .
        /// </summary>
        /// <param name="input"></param>
        /// <param name="localCopyOfParams"></param>
        /// <param name="FormulaObj"></param>
        /// <returns></returns>
        private string Calculate(string input, BELLATORFormulaParams localCopyOfParams, BELLATORFormula FormulaObj)
        {
            // The pattern is a character class of '[', '(', ')' or a word character, followed by a
            // literal ']'. Each match is therefore two characters: in A+[B] the match is B]. The
            // matches are collected before the condition check and used after it.
            var regex = new Regex(@"[[(\w)]]", RegexOptions.IgnoreCase);
            var numberofVariables = regex.Matches(input);
            int paramCounter = 0;

            // Maps names to parameters for the condition branch and for substitution. Two
            // parameters with the same ParamName make Dictionary.Add throw ArgumentException.
            Dictionary<string, BELLATORFormulaParam> htFormulaParam = new Dictionary<string, BELLATORFormulaParam>();

            foreach (BELLATORFormulaParam objParam in localCopyOfParams)
            {
                htFormulaParam.Add(objParam.ParamName, objParam);
            }

            // Conditional form cond?then:else. Only the first two parts of the split are used, so
            // any further question mark and the text after it are ignored.
            var slashnSplit = input.Split(new char[]{'?'});
            if (slashnSplit.Length>1)
            {
                string str = slashnSplit[0].ToString(SymConverter.Culture);
                char[] strSplit = { '=', '>', '<' };
                // Splitting the condition on =, > and < with empty entries removed gives the
                // operands: P1>=10 yields P1 and 10.
                string[] smallstr = str.Split(strSplit, StringSplitOptions.RemoveEmptyEntries);
                

                // The operator is found from positions. A '>' (checked before '<') directly
                // followed by the first '=' gives >=, otherwise >; the same holds for '<'; a lone
                // '=' gives equality. For P1>=10, '>' is at 2 and '=' at 3, so the operator is >=.
                int cond1 = str.IndexOf('>');
                int cond2 = str.IndexOf('<');
                int cond3 = str.IndexOf('=');
                string conditionType= null ;
                if (cond1 != -1)
                {
                    conditionType = cond3 == cond1 + 1 ? ">=" : ">";
                }
                else if (cond2 != -1)
                {
                    conditionType = cond3 == cond2 + 1 ? "<=" : "<";
                }
                else if (cond3 != -1)
                {
                    conditionType = "=";
                }
                // The left operand must be the exact name of a parameter after trimming. Otherwise
                // the whole input, question mark included, goes on to the evaluator below.
                if (smallstr.Length > 1)
                {
                    string sourcestring = smallstr[0].ToString(SymConverter.Culture).Trim();
                    string destinationString = smallstr[1].ToString(SymConverter.Culture).Trim();
                    if (htFormulaParam.ContainsKey(sourcestring))
                    {

                        BELLATORFormulaParam param = htFormulaParam[sourcestring];

                        // Get the current value defined in param
                        // Get the objects to get the UIUOM..
                        // check if thse values satisfy the condition and return the value accordingly
                        //eg cond?if exp: else expr
                        var resultarray = slashnSplit[1].Split(':');
                        // For P1>=10?5:7 with P1 at 12 in its UI unit this returns the string 5,
                        // and it returns 7 for values below 10. The chosen branch text is returned
                        // as it stands, without evaluation.
                        try
                        {
                            // The ordering comparisons use the value converted to the UI unit, so
                            // the constant in the condition is read in the unit the user sees.
                            // Both sides are parsed with SymConverter.Culture.
                            string sCurValue = GetCurrentValueInUIUOM(param);
                            switch (conditionType)
                            {
                                case ">=":
                                    if (Convert.ToDouble(sCurValue, SymConverter.Culture) >=
                                        Convert.ToDouble(destinationString, SymConverter.Culture))
                                        return resultarray[0].ToString(SymConverter.Culture);
                                    else
                                        return resultarray[1].ToString(SymConverter.Culture);
                                case "<=":
                                    if (Convert.ToDouble(sCurValue, SymConverter.Culture) <=
                                        Convert.ToDouble(destinationString, SymConverter.Culture))
                                        return resultarray[0].ToString(SymConverter.Culture);
                                    else
                                        return resultarray[1].ToString(SymConverter.Culture);
                                case ">":
                                    if (Convert.ToDouble(sCurValue, SymConverter.Culture) >
                                        Convert.ToDouble(destinationString, SymConverter.Culture))
                                        return resultarray[0].ToString(SymConverter.Culture);
                                    else
                                        return resultarray[1].ToString(SymConverter.Culture);
                                case "<": 
                                    if (Convert.ToDouble(sCurValue, SymConverter.Culture) <
                                        Convert.ToDouble(destinationString, SymConverter.Culture))
                                        return resultarray[0].ToString(SymConverter.Culture);
                                    else
                                        return resultarray[1].ToString(SymConverter.Culture);
                                case "=": 
                                    // Equality compares the raw CurrentValue with the operand as
                                    // strings, with no unit conversion or numeric parsing, so 10
                                    // and 10.0 differ.
                                    if (param.CurrentValue == destinationString)
                                        return resultarray[0].ToString(SymConverter.Culture);
                                    else
                                        return resultarray[1].ToString(SymConverter.Culture);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A non-numeric value or constant ends here, as does a missing else
                            // part when the condition is false. Debug.Assert only fires in debug
                            // builds, and callers receive the text Validation failed instead of a
                            // number.
                            Debug.Assert(false, ex.Message, ex.StackTrace);
                            return "Validation failed";
                        }
                     }
                }
            }

            // Variables belong to the Evaluator type, not to this instance, so this reset clears
            // values left from any earlier call before new ones are added.
            Evaluator.Variables = new Hashtable();
            Evaluator.ParseIt(input);

            // For every regex match, the parameters of FormulaObj (not localCopyOfParams) whose
            // name equals the match without its closing bracket are parsed and registered as
            // evaluator variables.
            for (int matchindex = 0; matchindex < numberofVariables.Count; matchindex++)
            {
                Match match = numberofVariables[matchindex];
                string TokenName = match.Value.TrimEnd(']');
                foreach (BELLATORFormulaParam objParam in FormulaObj.Params)
                {
                    if (objParam.ParamName == TokenName)
                    {
                        paramCounter++;
                        // Variable values are parsed as numbers with double.Parse. This runs outside
                        // the try block, so a non-numeric CurrentValue throws to the caller.
                        double propValue = double.Parse(objParam.CurrentValue, SymConverter.Culture);
                        // Only the first parameter with a given name is registered; later
                        // duplicates in FormulaObj.Params are parsed but not added.
                        if (!Evaluator.Variables.ContainsKey(objParam.ParamName))
                        {
                            Evaluator.Variables.Add(objParam.ParamName, propValue);
                        }
                    }
                }
            }
            // Failures in substitution and evaluation are turned into the text Validation failed
            // here.
            try
            {
                return CalculateFunctionsExpression(input, htFormulaParam);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message, ex.StackTrace);
                return "Validation failed";
            }
        }




        /// <summary>
        /// Gets the current value of the BELLATORFormulaParam in the current UI UOM.
        /// </summary>
        /// <param name="bellatorFormulaParam"></param>
        /// <returns></returns>
        private string GetCurrentValueInUIUOM(BELLATORFormulaParam bellatorFormulaParam)
        {
            // Resolves a parameter's value in the unit shown in the user interface, choosing the
            // lookup by the type name in SourceCollectioName. Where a unit is resolved it is also
            // written to the parameter's UIUOM, so evaluation changes the parameters passed in.
            // SourceCollectioName is trimmed without a null check, so for parameters that are not
            // PE steam parameters it must not be null.
            string sGetValue = "";
            if (!bellatorFormulaParam.IsPESteamParam)
            {
                if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
            {
                // A blank SourceOBJID means the value is not linked to a model object, so the
                // stored CurrentValue is used.
                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                    {
                        sGetValue = bellatorFormulaParam.CurrentValue;
                    }
                    else
                    {
                        // The value object for the parameter's mode is converted from its own UOM
                        // to the property's UI UOM. If the property or its value for this mode is
                        // not found, sGetValue stays empty and becomes 0 at the end.
                        if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(
                            bellatorFormulaParam.SourceOBJID) != null)
                        {
                            BELLATORSiteComponentProperty objSiteCompProperty =
                                BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID);
                            BELLATORSiteComponentPropertyValue objSiteCompPropValue =
                                objSiteCompProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
                            if (objSiteCompPropValue != null)
                            {
                                sGetValue = objSiteCompPropValue.GetPropertyValueForUOM(objSiteCompPropValue.GetUOMID(),
                                                                                        objSiteCompProperty.GetUIUOMID(),
                                                                                        objSiteCompPropValue.
                                                                                            ActualPropertyValue);
                                bellatorFormulaParam.UIUOM = objSiteCompProperty.GetUIUOMID();
                            }
                        }
                    }

                }
                else if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
                {
                    if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                    {
                        sGetValue = bellatorFormulaParam.CurrentValue;
                    }
                    else
                    {
                        if (BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(
                            bellatorFormulaParam.SourceOBJID) != null)
                        {
                            string sLookupQualifierId = "";
                            // The lookup-qualifier record named by SourceLookUpQualifierID is
                            // translated to its QualifierID before the group's qualifier values
                            // are searched; with no SourceLookUpQualifierID, an empty qualifier ID
                            // is passed.
                            if (bellatorFormulaParam.SourceLookUpQualifierID != null && bellatorFormulaParam.SourceLookUpQualifierID != "")
                                sLookupQualifierId =
                            BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).
                                    QualifierID;
                            BELLATORSiteGroupPropertyQualifierValue objSiteGrpPptyQualValue =
                                BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(
                                    bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.
                                    GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID,
                                                                           bellatorFormulaParam.SourceLookUpPropertyID,
                                                                           sLookupQualifierId, bellatorFormulaParam.ModeID);
                            if (objSiteGrpPptyQualValue != null)
                            {
                                string sLookupQualifierID2 = objSiteGrpPptyQualValue.LookUpQualifierID;
                                // The UI unit comes from the qualifier's UOM type and the
                                // project's user-interface measurement system, not from the group
                                // property.
                                BELLATORLookUpQualifier objlookUpQualifier =
                                    BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(sLookupQualifierID2);
                                if (objlookUpQualifier != null)
                                {
                                    string sUOMTypeID = objlookUpQualifier.UOMTypeID;
                                    BELLATORMeasurementSystemDefinitions measSysDef = BELLATORModel.ChildModel.MeasSysDef;
                                    string sUIUOMID = measSysDef.GetLocaleUOM(
                                        BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,
                                        sUOMTypeID);

                                    sGetValue = ConvertUOM(
                                        objSiteGrpPptyQualValue.GetUOMID(),
                                        sUIUOMID,
                                        objSiteGrpPptyQualValue.ActualPropertyValue);
                                    bellatorFormulaParam.UIUOM = sUIUOMID;
                                }
                                else
                                {
                                    //Can be a case when it is a beta property with no lookupqualifierid. use PropID and UOM
                                    BELLATORSiteComponentGroupProperty objGroupProp =
                                        BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(
                                            objSiteGrpPptyQualValue.GroupPropertyID);
                                    // The fallback reaches the UOM type through the group
                                    // property's PropertyID and its property type. If either is
                                    // missing, sGetValue stays empty and becomes 0.
                                    if (objGroupProp != null)
                                    {
                                        string sPropID = objGroupProp.PropertyID;
                                        BELLATORPropertyType objType =
                                            BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(sPropID);
                                        if (objType != null)
                                        {
                                            BELLATORMeasurementSystemDefinitions measSysDef = BELLATORModel.ChildModel.MeasSysDef;
                                            string sUIUOMID = measSysDef.GetLocaleUOM(
                                                BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID,
                                                objType.UOMTypeID);

                                            sGetValue = ConvertUOM(
                                                objSiteGrpPptyQualValue.GetUOMID(),
                                                sUIUOMID,
                                                objSiteGrpPptyQualValue.ActualPropertyValue);
                                            bellatorFormulaParam.UIUOM = sUIUOMID;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                else if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORHistData).ToString())
            {
                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                    {
                        sGetValue = bellatorFormulaParam.CurrentValue;
                    }
                    else
                    {
                        // Historian data: InterfaceValue is converted from ModelUOM to
                        // InterfaceUnits, and InterfaceUnits becomes the parameter's UIUOM.
                        BELLATORHistDatas objhistDatas = BELLATORModel.HistDatas;
                        BELLATORHistData objHistData =
                            objhistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
                        string sModelUOM = objHistData.ModelUOM;
                        string sUIUOM = objHistData.InterfaceUnits;
                        sGetValue = ConvertUOM(sModelUOM, sUIUOM, objHistData.InterfaceValue);
                        bellatorFormulaParam.UIUOM = sUIUOM;
                    }
                }
                else if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                {
                    if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                    {
                        sGetValue = bellatorFormulaParam.CurrentValue;
                    }
                    else
                    {
                        // Aggregate values follow the same steps as site component values, using
                        // the aggregate property's UI UOM.
                        if (BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID) != null)
                        {
                            BELLATORAggregateProperty objAggrProperty =
                                BELLATORModel.AggregatePropertiesObj.GetAggregatePropFromID(bellatorFormulaParam.SourceOBJID);
                            BELLATORAggregatePropertyValue objAggrPropValue =
                                objAggrProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
                            if (objAggrPropValue != null)
                            {
                                sGetValue = objAggrPropValue.GetPropertyValueForUOM(objAggrPropValue.GetUOMID(),
                                    objAggrProperty.GetUIUOMID(), objAggrPropValue.ActualPropertyValue);
                                bellatorFormulaParam.UIUOM = objAggrProperty.GetUIUOMID();
                            }
                        }
                    }
                }
                else
                    sGetValue = bellatorFormulaParam.CurrentValue;
            }
            else
            {
                // PE steam parameters are not converted here. CalculateFunctionsExpression
                // computes their values separately, but the condition branch of Calculate reaches
                // this line and compares CurrentValue.
                sGetValue = bellatorFormulaParam.CurrentValue;

            }
            // Any empty result, such as one from a failed lookup or a blank conversion, is
            // reported as 0, so numeric parsing later on succeeds.
            if (sGetValue == null || sGetValue.Trim() == "") sGetValue = "0";
            return sGetValue;
        }

        /// <summary>
        /// Converts UOM.
        /// </summary>
        /// <param name="fromUOMID"></param>
        /// <param name="newUOMID"></param>
        /// <param name="currentValue"></param>
        /// <returns></returns>
        private string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
        {
            // Returns an empty string when there is no value. When both units are equal, including
            // both null, the value is returned unchanged. When only one unit is known the result
            // is empty. Otherwise UOMConversionUtility converts the value. For an empty source
            // unit and a known target unit the result is empty, which GetCurrentValueInUIUOM
            // reports as 0.
            string convertedValue = "";
            if (currentValue != null && currentValue != "")
            {
                if (fromUOMID == newUOMID)
                {
                    convertedValue = currentValue;
                }
                else
                {
                    if (fromUOMID != null && fromUOMID != "" && newUOMID != null && newUOMID != "")
                    {
                        convertedValue = Valnoria.LightRidge.BusinessObjects.Utilities.
                            UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue, null);

                    }
                }
            }
            return convertedValue;

        }

        /// <summary>
        /// Function evaluate the expression...
        /// </summary>
        /// <remarks> 
        /// The expression should be given in terms of keys given in the hashtable haspparam.. 
        /// eg sum=(key1+key2+key3)
        /// </remarks>
        /// <param name="expression"></param>
        /// <param name="htFormulaParam"></param>
        /// <returns></returns>
        private string CalculateFunctionsExpression(string expression, Dictionary<string, BELLATORFormulaParam> htFormulaParam)
        {
            // Parses the expression into a queue of items and copies them into a new queue,
            // replacing each variable that names a parameter with its current value; the new queue
            // is then calculated. Sub-expression items are resolved recursively first.
            ExecutionQueue eqsInitial = Evaluator.ParseIt(expression);
            ExecutionQueue eqsFinal = new ExecutionQueue();
            while (eqsInitial.Count > 0)
            {
                ExecutionItem execItem = eqsInitial.Dequeue();
                switch (execItem.ItemType)
                {

                    case ItemType.Variable:
                        // Variables that are not parameter names pass through unchanged and are
                        // left for the evaluator to resolve.
                        if (htFormulaParam.ContainsKey(execItem.ItemString))
                        {
                            var formulaParam = htFormulaParam[execItem.ItemString];
                            if(!formulaParam.IsPESteamParam)
                            {
                                string sValue = GetCurrentValueInUIUOM(formulaParam);
                                double d;
                                // A value that parses as a number becomes a Number item; anything
                                // else is queued again as a Variable named by the value itself.
                                // TryParse is called without a format provider, so it uses the
                                // current culture.
                                if(double.TryParse(sValue, out d))
                                	eqsFinal.Enqueue(new ExecutionItem(ItemType.Number,sValue));
                                else
                                    eqsFinal.Enqueue(new ExecutionItem(ItemType.Variable, sValue));
                            }
                            else
                            {
                                // PE steam parameters get their value from
                                // PESteamFunctionCalculation instead of a unit conversion, with
                                // the same split between numbers and variables.
                                string sValue = PESteamFunctionCalculation.CalulatePESteamFunction(formulaParam);
                                double d;
                                if (double.TryParse(sValue, out d))
                                    eqsFinal.Enqueue(new ExecutionItem(ItemType.Number, sValue));
                                else
                                    eqsFinal.Enqueue(new ExecutionItem(ItemType.Variable, sValue));
                            }
                        }
                        else
                        {
                            eqsFinal.Enqueue(execItem);
                        }
                        break;
                    // Each string parameter of a sub-expression is evaluated with the same
                    // parameter map, and the item is queued with the result strings in place of
                    // the originals.
                    case ItemType.SubExpression:
                        StringCollection temp = new StringCollection();
                        foreach (string subExpr in execItem.ItemParams)
                        {
                            temp.Add(CalculateFunctionsExpression(subExpr, htFormulaParam));
                        }
                        execItem.ItemParams = temp;
                        eqsFinal.Enqueue(execItem);
                        break;
                    default:
                        eqsFinal.Enqueue(execItem);
                        break;
                }

            }
            // The result is returned as the text of the evaluator's value.
            Variant oResult= Evaluator.CalcIt(eqsFinal);
            return oResult.oValue.ToString();
        }

        /// <summary>
        /// Calculates formula expression for method type Max on Master properties.
        /// </summary>
        /// <param name="FormulaParamsForMode">Hashtable</param>
        /// <returns></returns>
        public Hashtable MAX(Hashtable FormulaParamsForMode)
        {
            // Writes a script statement, not an evaluator formula: for P1 and P2 the mode gets
            // RESULT = MAX(P1,P2); with IsFormula false. An empty collection has no comma to
            // remove, so Remove throws ArgumentOutOfRangeException.
            IEnumerator aggregate = FormulaParamsForMode.GetEnumerator();
            while (aggregate.MoveNext())
            {
                DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                string modeId = dt.Key.ToString();

                // Getting the  BELLATORFormulaParams object for the Mode.
                BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                string expressionString = "MAX(";

                foreach (BELLATORFormulaParam objParam in objFParams)
                {
                    expressionString = expressionString + objParam.ParamName + ",";
                }

                expressionString = expressionString.Remove(expressionString.LastIndexOf(","), 1);
                expressionString = expressionString + ")";

                expressionString = "RESULT = " + expressionString + ";";

                // Create an object of the dataobject..Store the expression string and the params object.

                FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                objExpression.FormulaExpression = expressionString;
                objExpression.Params = objFParams;
                objExpression.IsFormula = false;
                FormulaExpHash.Add(modeId, objExpression);
            }
            return FormulaExpHash;
        } 

        /// <summary>
        /// Calculates formula expression for method type Min on Master properties.
        /// </summary>
        /// <param name="FormulaParamsForMode">Hashtable</param>
        /// <returns></returns>
        public Hashtable MIN(Hashtable FormulaParamsForMode)
        {
            // Same as MAX but with MIN: P1 and P2 give RESULT = MIN(P1,P2); with IsFormula false.
            IEnumerator aggregate = FormulaParamsForMode.GetEnumerator();
            while (aggregate.MoveNext())
            {
                DictionaryEntry dt = (DictionaryEntry)aggregate.Current;
                string modeId = dt.Key.ToString();

                // Getting the  BELLATORFormulaParams object for the Mode.
                BELLATORFormulaParams objFParams = dt.Value as BELLATORFormulaParams;

                string expressionString = "MIN(";

                foreach (BELLATORFormulaParam objParam in objFParams)
                {
                    expressionString = expressionString + objParam.ParamName + ",";
                }

                expressionString = expressionString.Remove(expressionString.LastIndexOf(","), 1);
                expressionString = expressionString +")";

                expressionString = "RESULT = " + expressionString + ";";

                // Create an object of the dataobject..Store the expression string and the params object.

                FormulaExpressionObjects objExpression = new FormulaExpressionObjects();
                objExpression.FormulaExpression = expressionString;
                objExpression.Params = objFParams;
                objExpression.IsFormula = false;
                FormulaExpHash.Add(modeId, objExpression);
            }
            return FormulaExpHash;
        }

		#endregion
		#region BELLATORAggregateGroupedPropertyProperties
		/// <summary>
        /// Calculates formula expression for method type weighted average on grouped properties.
		/// </summary>
        /// <param name="objFormulaParams">BELLATORFormulaParams</param>
        /// <param name="aggGrpPropID">Aggregate grouped property id</param>
		/// <returns></returns>
        public FormulaExpressionObjects WEIGHTEDAVERAGE(BELLATORFormulaParams objFormulaParams, string aggGrpPropID)
        {
            // Grouped-property version of the weighted average. It builds weight parameters from
            // the site component groups mapped to the weighted property, attaches them to their
            // formulas, and returns one expression for the whole collection rather than one per
            // mode.
            BELLATORAggregateGroupedProperty objAggregateGroupedProp = BELLATORModel.AggregateGroupedPropertiesObj.GetAggregateGroupPropFromID(aggGrpPropID);
            string strMasterPropertyID = objAggregateGroupedProp.MasterPropID;
            BELLATORWeightedFacterMapping objWeightedFacterMapping = BELLATORModel.WeightedFacterMappings.GetWeightedFacterFromPropID(strMasterPropertyID);
            string strWeightedPropertyID = objWeightedFacterMapping.WeightedPropertyID;
            string mComponId = objWeightedFacterMapping.ComponentID;

            ArrayList objFormulaParamsArr= new ArrayList();

            // For each parameter the mode comes from the parameter itself, and its SourceOBJID is
            // looked up as a group property.
            if (!objWeightedFacterMapping.IsConstant)
            {
                foreach (BELLATORFormulaParam objFormulaParam in objFormulaParams)
                {
                    string modeId = objFormulaParam.ModeID;

                    // Getting the wighted prop value.

                    string propertyId = objFormulaParam.SourceOBJID;

                    // The group property leads to its site component property, and that leads to
                    // all properties of the same component, each of whose groups is searched.
                    BELLATORSiteComponentGroupProperty objSiteGrpProp = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(propertyId);
                    BELLATORSiteComponentProperty objSiteComponentProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(objSiteGrpProp.SiteComponentPropID);
                    BELLATORSiteComponentProperties objcomponentProperties = BELLATORModel.SiteComponentPropertiesObj.GetAllSiteComponentPropertiesByComponentID(objSiteComponentProperty.ComponentID);

                    foreach (BELLATORSiteComponentProperty objSelProp in objcomponentProperties)
                        {
                        // Unlike the aggregate version, these loops do not stop at the first
                        // match. Every group mapped to the weighted property whose AttributeName
                        // equals the parameter's PropertyName adds its own WF parameter.
                        if (objSelProp.GroupPpties.Count > 0)
                        {

                            foreach (BELLATORSiteComponentGroupProperty objPropGrp in objSelProp.GroupPpties)
                            {
                                // Groups not mapped to the weighted property are skipped, and
                                // scanning goes on to the later groups.
                                if (objPropGrp.MasterPropID != strWeightedPropertyID)
                                {
                                    continue;
                                }
                                if (objFormulaParam.PropertyName == objPropGrp.AttributeName)
                                {

                                    BELLATORSiteGroupPropertyQualifierValues objQualValues = objPropGrp.GroupPptiesQualifierValues;


                                    // Within one group only the first qualifier value for the mode
                                    // is used.
                                    foreach (BELLATORSiteGroupPropertyQualifierValue objPropValue in objQualValues)
                                    {
                                        if (objPropValue.ModeID == modeId)
                                        {
                                            BELLATORFormulaParam objPropParam = new BELLATORFormulaParam();
                                            objPropParam.FormulaID = objFormulaParam.FormulaID;
                                            // Named WF plus the source parameter's name, matching
                                            // the pairing rule below.
                                            objPropParam.ParamName = "WF" + objFormulaParam.ParamName;
                                            objPropParam.ParamPath = @"Aggregates\" + objPropGrp.GroupPropertyID.ToString(SymConverter.Culture);
                                            objPropParam.SourceOBJID = objPropGrp.GroupPropertyID.ToString(SymConverter.Culture);
                                            objPropParam.SourceCollectioName = objPropValue.TypeOfObject.ToString();

                                            // The lookup property and qualifier IDs are copied so
                                            // that GetCurrentValueInUIUOM can later find this
                                            // exact qualifier value.
                                            objPropParam.SourceLookUpPropertyID = objPropValue.LookUpPropertiesID;
                                            objPropParam.SourceLookUpQualifierID = objPropValue.LookUpQualifierID;

                                            objPropParam.CurrentValue = objPropValue.PropertyValue;
                                            objPropParam.PropertyName = objPropGrp.AttributeName;
                                            objPropParam.ModeID = modeId;
                                            objPropParam.ModeName = objFormulaParam.ModeName;
                                            objPropParam.UOM = objPropGrp.UOM;
                                            objFormulaParamsArr.Add(objPropParam);
                                            break;

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
                
                    
                    
                }
            else
            {
                    // Constant weights work as in the Hashtable overload: one WF parameter with
                    // the mapping's constant for each source parameter.
                    foreach (BELLATORFormulaParam objFormulaParam in objFormulaParams)
                    {
                        BELLATORFormulaParam objDefaultConstant = new BELLATORFormulaParam();
                        objDefaultConstant.ParamName = "WF" + objFormulaParam.ParamName ;

                        objDefaultConstant.PropertyName = objWeightedFacterMapping.ConstantName;
                        objDefaultConstant.CurrentValue = objWeightedFacterMapping.ConstantValue;
                        objDefaultConstant.FormulaID = objFormulaParam.FormulaID;
                        objDefaultConstant.SourceCollectioName = typeof(BELLATORConstant).ToString();



                        objFormulaParamsArr.Add(objDefaultConstant);
                    }

            }

            // Weight parameters go into the owning formula's Params. Unlike the Hashtable
            // overload, the expression below is built even when none was created.
            if (objFormulaParamsArr.Count > 0)
            {
                for (int i = 0; i < objFormulaParamsArr.Count ; i++)
                {
                    BELLATORFormulaParam  objFor = objFormulaParamsArr[i] as BELLATORFormulaParam ;

                    BELLATORFormula objFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(objFor.FormulaID);
                    objFormula.Params.Add(objFor);
                }
            }
            


            // Pairing and expression building match the Hashtable overload but run over the
            // collection passed in, under the same rule that a WF name must end with the plain
            // parameter name. If no pair exists, Remove(-1, 1) throws ArgumentOutOfRangeException.
            Hashtable paramsHash =new Hashtable() ;

                foreach (BELLATORFormulaParam objFor in objFormulaParams)
                {
                    if (!objFor.ParamName.StartsWith("WF"))
                    {
                        string paramname = objFor.ParamName;
                        foreach (BELLATORFormulaParam objParam in objFormulaParams)
                        {
                            if (objParam.ParamName.StartsWith("WF"))
                            {
                                if (objParam.ParamName.EndsWith(paramname))
                                {
                                    paramsHash.Add(objFor, objParam);
                                    break;
                                }

                            }

                        }
                    }
                }


                

                string expressionString = "(";
                string expressionString1 = "(";

                string finalString = string.Empty;

                foreach (DictionaryEntry objInner in paramsHash)
                {
                    BELLATORFormulaParam objOuter = objInner.Key as BELLATORFormulaParam;
                    BELLATORFormulaParam objFormula = objInner.Value as BELLATORFormulaParam;

                    expressionString = expressionString + "(" + objOuter.ParamName + "*" + objFormula.ParamName + ")" + "+";
                    expressionString1 = expressionString1 + objFormula.ParamName + "+" ;
                }


                expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
                expressionString = expressionString + ")";

                expressionString1 = expressionString1.Remove(expressionString1.LastIndexOf("+"), 1);
                expressionString1 = expressionString1 + ")";

                // For P1/WFP1 and P2/WFP2 the result is ((P1*WFP1)+(P2*WFP2))/(WFP1+WFP2).
                finalString = expressionString + "/" + expressionString1;

                FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();
                objFormulaExpressionObjects.FormulaExpression = finalString;
                objFormulaExpressionObjects.IsFormula = true;
                objFormulaExpressionObjects.Params = objFormulaParams;
               

            // Params holds the collection passed in, by reference.
            return objFormulaExpressionObjects;
                
            }

		/// <summary>
        /// Calculates formula expression for method type sum on Constants.
		/// </summary>
        /// <param name="_objFormulaParamsParams">BELLATORFormulaParams</param>
		/// <returns></returns>
        public FormulaExpressionObjects SUM(BELLATORFormulaParams _objFormulaParamsParams)
        {
            // Returns a single sum over the whole collection, e.g. (P1+P2); mode IDs do not split
            // it. An empty collection throws ArgumentOutOfRangeException at Remove.
            string expressionString = "(";
            string modeId = "";
            foreach (BELLATORFormulaParam objParam in _objFormulaParamsParams)
            {
                expressionString = expressionString + objParam.ParamName + "+";
                modeId = objParam.ModeID;
            }

            expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
            expressionString = expressionString + ")";

            FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();


            objFormulaExpressionObjects.FormulaExpression = expressionString;
            objFormulaExpressionObjects.IsFormula = true;
            objFormulaExpressionObjects.Params = _objFormulaParamsParams;
            return objFormulaExpressionObjects;
            
        }

		/// <summary>
        ///  Calculates formula expression for method type Count on master properties.
		/// </summary>
        /// <param name="_objFormulaParamsParams">BELLATORFormulaParams</param>
		/// <returns></returns>
        public FormulaExpressionObjects COUNT(BELLATORFormulaParams _objFormulaParamsParams)
        {
            // Counts by adding 1 per parameter instead of using parameter names, so three
            // parameters give (1+1+1), which evaluates to 3 whatever the values. An empty
            // collection throws ArgumentOutOfRangeException at Remove.
            string expressionString = "(";
            string modeId = "";
            foreach (BELLATORFormulaParam objParam in _objFormulaParamsParams)
            {
                // Each parameter counts one.
                expressionString = expressionString + "1+";
                modeId = objParam.ModeID;
            }


            expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
            expressionString = expressionString + ")";


            FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();

            objFormulaExpressionObjects.FormulaExpression = expressionString;
            objFormulaExpressionObjects.IsFormula = true;
            objFormulaExpressionObjects.Params = _objFormulaParamsParams;
            return objFormulaExpressionObjects;
        }

		

        /// <summary>
        /// Calculates formula expression for method type Average on Aggregate properties.
        /// </summary>
        /// <param name="_objFormulaParamsParams">BELLATORFormulaParams</param>
        /// <returns></returns>
        public FormulaExpressionObjects AVERAGE(BELLATORFormulaParams _objFormulaParamsParams)
        {
            // Same as SUM with the collection size as divisor: P1, P2 and P3 give (P1+P2+P3)/3.
            string expressionString = "(";
            string modeId = "";
            foreach (BELLATORFormulaParam objParam in _objFormulaParamsParams)
            {
                expressionString = expressionString + objParam.ParamName + "+";
                modeId = objParam.ModeID;
            }


            expressionString = expressionString.Remove(expressionString.LastIndexOf("+"), 1);
            expressionString = expressionString + ")";
            expressionString = expressionString + "/" + _objFormulaParamsParams.Count ;

            FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();

            objFormulaExpressionObjects.FormulaExpression = expressionString;
            objFormulaExpressionObjects.IsFormula = true;
            objFormulaExpressionObjects.Params = _objFormulaParamsParams;
            return objFormulaExpressionObjects;
        }

		/// <summary>
        /// Calculates formula expression for method type MaxOnConstants on constant properties.
		/// </summary>
        /// <param name="_objFormulaParamsParams">BELLATORFormulaParams</param>
		/// <returns></returns>
        public FormulaExpressionObjects MAX(BELLATORFormulaParams _objFormulaParamsParams)
        {
                // Script form as in the Hashtable MAX: P1 and P2 give RESULT = MAX(P1,P2); with
                // IsFormula false.
                string expressionString = "MAX(";
                string modeId = "";
                foreach (BELLATORFormulaParam objParam in _objFormulaParamsParams)
                {
                    expressionString = expressionString + objParam.ParamName + ",";
                    modeId = objParam.ModeID;
                }

                expressionString = expressionString.Remove(expressionString.LastIndexOf(","), 1);
                expressionString = expressionString + ")";

                expressionString = "RESULT = " + expressionString + ";";

                FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();


                objFormulaExpressionObjects.FormulaExpression = expressionString;
                objFormulaExpressionObjects.Params = _objFormulaParamsParams;
                objFormulaExpressionObjects.IsFormula = false;
                return objFormulaExpressionObjects;
            
        }

		/// <summary>
        /// Calculates formula expression for method type Min on Constants.
		/// </summary>
        /// <param name="_objFormulaParamsParams">BELLATORFormulaParams</param>
		/// <returns></returns>
        public FormulaExpressionObjects MIN(BELLATORFormulaParams _objFormulaParamsParams)
        {
                // Script form: P1 and P2 give RESULT = MIN(P1,P2); with IsFormula false. An empty
                // collection throws at Remove.
                string expressionString = "MIN(";
               string modeId = "";
               foreach (BELLATORFormulaParam objParam in _objFormulaParamsParams)
               {
                   expressionString = expressionString + objParam.ParamName + ",";
                   modeId = objParam.ModeID;
               }

                expressionString = expressionString.Remove(expressionString.LastIndexOf(","), 1);
                expressionString = expressionString + ")";

                expressionString = "RESULT = " + expressionString + ";";

                FormulaExpressionObjects objFormulaExpressionObjects = new FormulaExpressionObjects();


                objFormulaExpressionObjects.FormulaExpression = expressionString;
                objFormulaExpressionObjects.IsFormula = false;
                objFormulaExpressionObjects.Params = _objFormulaParamsParams;
                return objFormulaExpressionObjects;
            
        }

		#endregion
	}
}
