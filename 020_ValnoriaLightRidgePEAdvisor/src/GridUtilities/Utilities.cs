/*
 * Runs the formulas attached to a run and checks edited collections for repeated values before a
 * save. CheckDuplicate finds attribute-tagged properties by reflection and tests a cloned
 * collection with filter strings. FormatNumber and ConvertCultureSpecficToPlainString convert
 * numbers between the app's numeric culture and plain text. InitiatePreCalc, InitiatePostCalc and
 * InitiateAggregateFormulaCalculation walk formula lists taken from BELLATORModel. Plain formulas
 * go through Calculate, which handles a single 'cond ? a : b' test or passes the text to
 * CalculateFunctionsExpression, and the result is written to the target object. Script formulas go
 * through ExceuteScript, which binds parameters as globals in a fresh VB scripting host, and
 * errors are logged at INFO level and swallowed.
 */
using System;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using Valnoria.Utils.MessageDispatcher;
using Valnoria.Utils.MessageLogger;
using Valnoria.BusinessObjects;
using Fenvevel.Evaluator;
using Valnoria.Scripting;
using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.LightRidge.PEAdvisor.GridUtilities
{
	/// <summary>
	///Utilities class to initiate Pre Run and Post Run Calculation
	///</summary>
	public class Utilities
	{
        /// <summary>
        /// Returns true when a save must stop. That happens when a changed item has a blank value
        /// in the column tagged propName, or when another item with a different primary key shares
        /// both that value and the parentKey column value. Only public instance properties declared
        /// on the item type itself are searched, not inherited ones. A message box is shown before
        /// returning true.
        /// </summary>
        public static bool CheckDuplicate(object targetObject, string propName, string parentKey)
        {
            CustomCollection _targetObject, copyTargetObject;
            _targetObject = targetObject as CustomCollection;
            // Filters are set on this clone, not on the collection passed in, and each filter is
            // tested against the clone's items.
            copyTargetObject = _targetObject.Clone() as CustomCollection;
            object testObject = Activator.CreateInstance(_targetObject.ItemType);
            string propName1 = null;
            string propName2 = null, primaryKeyPropName = null;

            // When several properties carry SymKeyField, the last one enumerated becomes the
            // primary key name.
            foreach (PropertyInfo pInfo in _targetObject.ItemType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                //Check or each property whether SymDataField attribute is there. If There then get that property in AttribInfo
                SymDataFieldAttribute[] attribInfo = (SymDataFieldAttribute[])pInfo.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
                if (attribInfo.Length > 0)
                {
                    // Only the first SymDataField attribute on a property is read.
                    SymDataFieldAttribute _attribInfo = attribInfo[0];
                    // When this matches, propName1 equals propName itself, so the later
                    // GetProperty calls look the value up under that same name.
                    if (_attribInfo.PropName == propName)
                    {
                        propName1 = _attribInfo.PropName;
                    }
                    else
                    {
                        // This sits in the else branch, so a property already matched to propName
                        // is never also taken as the parent key column.
                        if (_attribInfo.PropName == parentKey)
                        {
                            propName2 = _attribInfo.PropName;
                        }
                    }
                }
                SymKeyFieldAttribute[] attribPrimaryKey = (SymKeyFieldAttribute[])pInfo.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
                if (attribPrimaryKey.Length > 0)
                {
                    primaryKeyPropName = pInfo.Name;
                }

            }
            
            // Only the items returned by GetChanges are checked. length sizes the arrays to that
            // count, but items with ObjectState None are skipped and leave trailing slots unused.
            CustomCollection temp = copyTargetObject.GetChanges();
            int length = temp.Count;
           
            // With no changes there is nothing to check, and the method returns false.
            if (temp.Count != 0)
            {
                int i = 0;
                string[] propFocus = new string[length];
                string[] primaryKeys = new string[length];
                string[] propFocus2 = new string[length];

                foreach (BaseObject bObj in temp)
                {
                    // Items whose ObjectState is None are skipped and do not advance i.
                    if (bObj.ObjectState != Valnoria.Globals.Enums.DBOperation.None)
                    {
                        // Values become strings for the filter. The checked value is trimmed, the
                        // key and parent values are not, and null becomes an empty string.
                        propFocus[i] = bObj.GetType().GetProperty(propName1).GetValue(bObj, null) == null ? "" : bObj.GetType().GetProperty(propName1).GetValue(bObj, null).ToString().Trim();
                        primaryKeys[i] = bObj.GetType().GetProperty(primaryKeyPropName).GetValue(bObj, null) == null ? "" : bObj.GetType().GetProperty(primaryKeyPropName).GetValue(bObj, null).ToString();
                        propFocus2[i] = bObj.GetType().GetProperty(propName2).GetValue(bObj, null) == null ? "" : bObj.GetType().GetProperty(propName2).GetValue(bObj, null).ToString();

                        // i counts the items recorded so far, so the inner loop re-tests every
                        // earlier item, not only the current one.
                        i++;
                        for (int j = 0; j < i; j++)
                        {
                            string filter;
                            // Single quotes are doubled so a value containing an apostrophe stays
                            // inside its quoted literal. Example: value O'Neil, parent 7, key 12
                            // give a filter like Name = 'O''Neil' and Parent =  '7' and Key !=
                            // '12', which matches any other item with that name under that parent.
                            filter = propName1 + " = '" + propFocus[j].Replace("'", "''") + "' and " + propName2 + " =  '" + propFocus2[j].Replace("'", "''") + "' and " + primaryKeyPropName + " != '" + primaryKeys[j].Replace("'", "''") + "' ";
                            // A blank value is not compared; it is reported and stops the save.
                            if (propFocus[j] == "")
                            {
                                BELLATORMessagBox.ShowMessage("SID_BLANKROWS", "SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return true;
                            }
                            copyTargetObject.ItemFilter = filter;
                            // Example: two new items both named Pump under parent 7, with keys 1
                            // and 2. When the first is tested, its filter excludes key 1 but
                            // matches key 2, so Count is 1 and the save is blocked.
                            if (copyTargetObject.Count > 0)
                            {
                                MessageBox.Show("Duplicate attribute name - '" + propFocus[j] + "' exists. Can not continue with save operation!");
                                copyTargetObject = null;
                                return true;
                            }
                        }

                    }
                }

            }
            copyTargetObject = null;
            return false;
        }
       

		/// <summary>
		/// Same check as the overload above but without a parent column. A changed item fails when
		/// its value is blank, or when another item with a different primary key has the same
		/// trimmed value anywhere in the collection.
		/// </summary>
		public static bool CheckDuplicate(object targetObject , string propName)
		{
			CustomCollection _targetObject, copyTargetObject;
			_targetObject = targetObject as CustomCollection;
			copyTargetObject = _targetObject.Clone() as CustomCollection;
			object testObject = Activator.CreateInstance(_targetObject.ItemType);
			string propName1 = null;
			string primaryKeyPropName=null;

		
			foreach ( PropertyInfo pInfo in _targetObject.ItemType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
			
				//Check or each property whether SymDataField attribute is there. If There then get that property in AttribInfo
				SymDataFieldAttribute[] attribInfo = (SymDataFieldAttribute[ ])pInfo.GetCustomAttributes(typeof(SymDataFieldAttribute), false);
				if(attribInfo.Length > 0)
				{
					SymDataFieldAttribute _attribInfo = attribInfo[0];
					if(  _attribInfo.PropName == propName)
					{
						propName1 = _attribInfo.PropName;
					}
				
				}
				SymKeyFieldAttribute[] attribPrimaryKey = (SymKeyFieldAttribute[ ])pInfo.GetCustomAttributes(typeof(SymKeyFieldAttribute), false);
				if(attribPrimaryKey.Length > 0)
				{
					primaryKeyPropName = pInfo.Name;
				}
		
			}
			CustomCollection temp = copyTargetObject.GetChanges ();
			int length = temp.Count;
		
			if( temp.Count != 0)
			{
				int i=0;
				string[] propFocus = new string[length];
				string[] primaryKeys = new string[length];

				foreach (BaseObject bObj in temp)
				{
					if(bObj.ObjectState != Valnoria.Globals.Enums.DBOperation.None)
					{
						propFocus[i] = bObj.GetType().GetProperty(propName1).GetValue(bObj, null) == null? "" : bObj.GetType().GetProperty(propName1).GetValue(bObj, null).ToString().Trim();
						// As in the overload above, a null primary key is turned into an
						// empty string here.
						primaryKeys[i] = bObj.GetType().GetProperty(primaryKeyPropName).GetValue(bObj, null) == null ? "" : bObj.GetType().GetProperty(primaryKeyPropName).GetValue(bObj, null).ToString();
						i++;
						for(int j=0; j<i; j++)
						{
							string filter;
							// Example: Name = 'Pump' and Key != '3'. With no parent part,
							// duplicates are found across the whole collection rather than within
							// one parent.
							filter = propName1 + " = '" + propFocus[j].Replace("'", "''") + "' and " + primaryKeyPropName + " != '" + primaryKeys[j].Replace("'", "''") + "' ";
							if(propFocus[j]=="")
							{
								BELLATORMessagBox.ShowMessage("SID_BLANKROWS","SID_LABEL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return true;
							}
							copyTargetObject.ItemFilter = filter;
							if(copyTargetObject.Count > 0)
							{
								MessageBox.Show("Duplicate attribute name - '"+ propFocus[j] + "' exists. Can not continue with save operation!");
								copyTargetObject = null;
								return true;
							}
						}
					}
				}
			}
			copyTargetObject = null;
			return false;
		}

        /// <summary>
        /// Returns the formatted string based on the culture.
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <param name="_app"></param>
        /// <returns></returns>
        public static String FormatNumber(String stringToConvert, BELLATORApp _app)
        {
            String result = stringToConvert;
            // An empty culture name gives the invariant culture, so a null CurrentNumericFormat
            // parses with invariant rules.
            CultureInfo cultureInfo = new CultureInfo(_app.CurrentNumericFormat == null ? "" : _app.CurrentNumericFormat);
            double d;
            // NumberStyles.Number allows surrounding whitespace, a sign, group separators and a
            // decimal point of the chosen culture, but not a currency symbol or an exponent.
            if (Double.TryParse(stringToConvert,
                  NumberStyles.Number, cultureInfo, out d))
            {
                if ((_app.CurrentNumericFormat != null) && _app.CurrentNumericFormat.Trim() != "")
                {
                    // Format N adds group separators and the culture's default number of decimals,
                    // so 1234.5 under en-US becomes 1,234.50. Text that fails to parse, or a blank
                    // format setting, is returned unchanged.
                    result = d.ToString("N", cultureInfo.NumberFormat);
                }
            }

            return result;
        }
        /// <summary>
        /// Converts number formatted based on culture to plain string.
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <param name="_app"></param>
        /// <returns></returns>
        public static String ConvertCultureSpecficToPlainString(String stringToConvert, BELLATORApp _app)
        {
            String result = stringToConvert;
            // The culture is chosen the same way as in FormatNumber.
            CultureInfo cultureInfo = new CultureInfo(_app.CurrentNumericFormat == null ? "" : _app.CurrentNumericFormat);
            double d;
            if (Double.TryParse(stringToConvert,
                  NumberStyles.Number, cultureInfo, out d))
                result = d.ToString();

            return result;
        }

        /// <summary>
        /// It will fetch formula which has been nominated for  Pre Calc Execution and then execute the script.
        /// </summary>
        public void InitiatePreCalc()
        {
            // One try wraps the whole loop, so the first formula that throws ends pre-calculation
            // for all remaining formulas; the error is only logged.
            try
            {
                BELLATORFormulas _formulasObj = BELLATORModel.FormulasObj.FilterFormulasByPreCalc();
                foreach (BELLATORFormula _bellatorFormula in _formulasObj)
                {
                    BELLATORFormulaParams _bellatorFormulaParams = _bellatorFormula.Params;
                    String script = _bellatorFormula.Expression;
                    if (_bellatorFormula.IsFormula)
                    {
                        
                        // Unlike InitiatePostCalc, the expression and parameters go to Calculate
                        // without a check for null or empty.
                        String result = Calculate(_bellatorFormulaParams, script);

                        // The target is chosen by comparing SourceCollectionName with a full type
                        // name string. The three tests are separate ifs, but the names differ, so
                        // at most one matches. A name that matches none leaves the result unused.
                        if (_bellatorFormula.SourceCollectionName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                        {
                            // SourceObjectID is read as a site component property ID here, as a
                            // hist tag UID below, and as an aggregate value ID after that.
                            BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                        }
                        if (_bellatorFormula.SourceCollectionName == typeof(BELLATORHistData).ToString())
                        {
                            BELLATORHistDatas _bellatorHistDatasObj = BELLATORModel.HistDatas;
                            BELLATORHistData _bellatorHistData = _bellatorHistDatasObj.GetHistDataFromHistTagUID(_bellatorFormula.SourceObjectID);
                            _bellatorHistData.InterfaceValue = result;
                        }
                        if (_bellatorFormula.SourceCollectionName == typeof(BELLATORAggregatePropertyValue).ToString())
                        {
                            // The aggregate target is written only if the lookup finds it. The
                            // lookup runs twice: once for the test and once for the write.
                            if (BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID) != null)
                                BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                        }

                    }
                    else
                    {
                        // Script formulas produce their output through the RESULT global, when
                        // ExceuteScript can bind one.
                        ExceuteScript(_bellatorFormulaParams, script, _bellatorFormula);
                    }
                }
               
               
            }
            catch (Exception e) { Logger.LogMessage(typeof(Utilities), "InitiatePreCalc :" + e.Message, Logger.Level.INFO); }
        }


        
        /// <summary>
        /// It will fetch formula which has been nominated for Post Calc Execution and then execute the script.
        /// </summary>
        public void InitiatePostCalc()
        {
            try
            {
                // Unlike InitiatePreCalc, each formula has its own try, so a failing formula is
                // logged by name and the rest still run.
                BELLATORFormulas _formulasObj = BELLATORModel.FormulasObj.FilterFormulasByPostCalc();
                foreach (BELLATORFormula _bellatorFormula in _formulasObj)
                {
                    try
                    {
                        BELLATORFormulaParams _bellatorFormulaParams = _bellatorFormula.Params;
                        String script = _bellatorFormula.Expression;
                        if (_bellatorFormula.IsFormula)
                        {
                            // If the expression is null or empty, or there are no parameters,
                            // Calculate is skipped and the target is still assigned the empty
                            // string.
                            String result = "";

                            if (script != null && script != "" && _bellatorFormulaParams != null)
                            {
                                result = Calculate(_bellatorFormulaParams, script);
                            }
                            if (_bellatorFormula.SourceCollectionName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                            }
                            if (_bellatorFormula.SourceCollectionName == typeof(BELLATORHistData).ToString())
                            {
                                BELLATORHistDatas _bellatorHistDatasObj = BELLATORModel.HistDatas;
                                BELLATORHistData _bellatorHistData = _bellatorHistDatasObj.GetHistDataFromHistTagUID(_bellatorFormula.SourceObjectID);
                                _bellatorHistData.InterfaceValue = result;
                            }
                            if (_bellatorFormula.SourceCollectionName == typeof(BELLATORAggregatePropertyValue).ToString())
                            {
                                if (BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID) != null)
                                    BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                            }
                        }
                        else
                        {
                            ExceuteScript(_bellatorFormulaParams, script, _bellatorFormula);
                        }

                    }
                    catch { Logger.LogMessage("Error Executing Function for " + _bellatorFormula.FormulaName, Logger.Level.INFO); }

                }
                
            }
            catch (Exception e) { Logger.LogMessage(typeof(Utilities), "InitiatePostCalc :" + e.Message, Logger.Level.INFO); }
        }

        /// <summary>
        /// Runs a script formula in a new Visual Basic scripting host. Each recognised parameter is
        /// exposed as a global under its ParamName, the formula's target object is exposed as
        /// RESULT, and then the script text is executed. Any exception, from binding or from the
        /// script, is logged and not rethrown, so callers get no signal that the script failed.
        /// </summary>
        public void ExceuteScript(BELLATORFormulaParams bellatorFormulaParams, String script, BELLATORFormula bellatorFormula)
        {
            try
            {
                String scriptingEngineName = "MyScriptingHost";
                String scriptingEngineUri = String.Format("{0}://{1}", scriptingEngineName, Guid.NewGuid().ToString());
                VsaScriptingHost scriptingHost = new VsaScriptingHost(VsaScriptingLanguages.VISUALBASIC, "MyScriptingHost", scriptingEngineUri, "Scripting", true);
                // Stays true until RESULT is bound, so RESULT is created at most once even when
                // many parameters qualify.
                bool createResultGlobaVariable = true;
                // A parameter whose SourceCollectioName matches none of the three type names below
                // is not bound, so the script has no global for it.
                foreach (BELLATORFormulaParam _bellatorFormulaParam in bellatorFormulaParams)
                {
                    if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                    {
                        // The property lookup runs twice, once as a test and once to fetch. A
                        // property that is not found binds neither the parameter nor RESULT in
                        // this branch.
                        if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID) != null)
                        {
                            // The global is the value object for the parameter's ModeID, not the
                            // property itself. When that mode has no value object, no global is
                            // created under ParamName.
                            BELLATORSiteComponentPropertyValue _bellatorSiteComponentPropertyValue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID).GetValueObjectForPropertyMode(_bellatorFormulaParam.ModeID);
                            if (_bellatorSiteComponentPropertyValue != null)
                            {
                                scriptingHost.CreateGlobalItem(_bellatorFormulaParam.ParamName, _bellatorSiteComponentPropertyValue, false);
                            }
                            // RESULT is bound here only when the formula's target type matches,
                            // and only once, on the first parameter where the lookup succeeds. If
                            // no lookup succeeds, it is bound after the loop from the target type.
                            BELLATORSiteComponentPropertyValue _bellatorSiteComponentPropertyValueResult = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(bellatorFormula.SourceObjectID);
                            if (bellatorFormula.SourceCollectionName == typeof(BELLATORSiteComponentPropertyValue).ToString() && _bellatorSiteComponentPropertyValueResult != null && createResultGlobaVariable)
                            {
                                scriptingHost.CreateGlobalItem("RESULT", _bellatorSiteComponentPropertyValueResult, false);
                                createResultGlobaVariable = false;
                            }
                        }
                    }
                    // Hist data parameters bind the object found by their tag UID; a tag that is
                    // not found gets no global.
                    if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
                    {
                        BELLATORHistDatas _bellatorHistDatasObj = BELLATORModel.HistDatas;
                        BELLATORHistData _bellatorHistData = _bellatorHistDatasObj.GetHistDataFromHistTagUID(_bellatorFormulaParam.SourceOBJID);
                        if (_bellatorHistData != null)
                        {
                            scriptingHost.CreateGlobalItem(_bellatorFormulaParam.ParamName, _bellatorHistData, false);
                        }
                        // This target lookup uses the formula's SourceObjectID, not the
                        // parameter's, and it repeats for each hist data parameter until RESULT is
                        // bound.
                        BELLATORHistData _bellatorHistDatResult = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(bellatorFormula.SourceObjectID);
                        if (bellatorFormula.SourceCollectionName == typeof(BELLATORHistData).ToString() && _bellatorHistDatResult != null && createResultGlobaVariable)
                        {
                            scriptingHost.CreateGlobalItem("RESULT", _bellatorHistDatResult, false);
                            createResultGlobaVariable = false;
                        }
                    }
                    // Constant parameters need no model lookup; CurrentValue is copied as is.
                    if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORConstant).ToString())
                    {
                        // Constants are wrapped in an BELLATORConstant so the script reaches them
                        // through .Value in the same way as other globals.
                        BELLATORConstant _bellatorConstant = new BELLATORConstant();
                        _bellatorConstant.Value = _bellatorFormulaParam.CurrentValue;
                        scriptingHost.CreateGlobalItem(_bellatorFormulaParam.ParamName, _bellatorConstant, false);
                    }
                }
                // This fallback also covers aggregate targets, which the loop never binds. When
                // the target lookup returns null, the script runs without RESULT.
                if (createResultGlobaVariable)
                {
                    object resultObject = null;
                    if (bellatorFormula.SourceCollectionName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                        resultObject = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(bellatorFormula.SourceObjectID);
                    else if (bellatorFormula.SourceCollectionName == typeof(BELLATORHistData).ToString())
                        resultObject = BELLATORModel.HistDatas.GetHistDataFromHistTagUID(bellatorFormula.SourceObjectID);
                    else if (bellatorFormula.SourceCollectionName == typeof(BELLATORAggregatePropertyValue).ToString())
                        resultObject = BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(bellatorFormula.SourceObjectID);
                    if (resultObject != null)
                        scriptingHost.CreateGlobalItem("RESULT", resultObject, false);
                }
                scriptingHost.Execute(script);

            }
            catch (Exception e)
            {
                Logger.LogMessage(typeof(Utilities), "ExceuteScript :" + e.Message, Logger.Level.INFO);
            }
        }

        /// <summary>
        /// Evaluates a plain formula to a string. Parameters are first indexed by ParamName.
        /// Hashtable.Add throws on a repeated or null name, and that exception is not caught here
        /// but passes to the caller. A formula containing '?' is tried as one comparison that picks
        /// between two literal values. Any other formula, or a conditional whose left side is not a
        /// parameter name, goes to CalculateFunctionsExpression whole.
        /// </summary>
        public String Calculate(BELLATORFormulaParams bellatorFormulaParams, String formula)
        {
            Hashtable htFunctionParam = new Hashtable();
            foreach (BELLATORFormulaParam _bellatorFormulaParam in bellatorFormulaParams)
            {
                htFunctionParam.Add(_bellatorFormulaParam.ParamName, _bellatorFormulaParam);

            }

            // Example: A>5?10:20 splits into A>5 and 10:20. Only the first two parts are read, so
            // the branch text is whatever lies between the first and second '?'.
            String[] formulas = formula.Split('?');
            if (formulas.Length > 1)
            {
                //This means expression has IF condition
                String conditionString;
                conditionString = formulas[0].ToString(SymConverter.Culture);
                // Splitting on the operator characters with empty entries removed turns both A>5
                // and A>=5 into A and 5.
                String[] conditions = conditionString.Split(new char[] { '=', '>', '<' }, StringSplitOptions.RemoveEmptyEntries);
                int GTIndex = conditionString.IndexOf('>');
                int LTIndex = conditionString.IndexOf('<');
                int EqIndex = conditionString.IndexOf('=');
                String conditionOperator = null;
                // When several operators appear, '>=' is taken first, then '<=', '>', '<' and '='.
                if (conditionString.IndexOf(">=") != -1)
                {
                    conditionOperator = ">=";
                }
                else if (conditionString.IndexOf("<=") != -1)
                {
                    conditionOperator = "<=";
                }
                else if (GTIndex != -1)
                {
                    conditionOperator = ">";
                }
                else if (LTIndex != -1)
                {
                    conditionOperator = "<";
                }
                else if (EqIndex != -1)
                {
                    conditionOperator = "=";
                }
                // With fewer than two operands, for example when no operator comes before '?', the
                // conditional path is dropped and the whole text is evaluated as an expression.
                if (conditions.Length > 1)
                {
                    String conditionobject1 = conditions[0].ToString(SymConverter.Culture).Trim();
                    String conditionObject2 = conditions[1].ToString(SymConverter.Culture).Trim();
                    String result = null;
                    // The left operand must be a parameter name; the right operand is always taken
                    // as a literal.
                    if (htFunctionParam.Contains(conditionobject1))
                    {
                        // values[0] is the result when the comparison holds and values[1]
                        // otherwise. Both are returned as text and never evaluated.
                        String[] values = formulas[1].Split(':');

                        try
                        {


                            BELLATORFormulaParam _bellatorFormulaParam = htFunctionParam[conditionobject1] as BELLATORFormulaParam;
                            String valueforComparison = "";

                            if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                // A parameter with no source object uses its stored CurrentValue.
                                // Otherwise the live value for its ModeID is read; if the property
                                // lookup fails, valueforComparison stays empty and later becomes
                                // 0.
                                if ((_bellatorFormulaParam.SourceOBJID == null) || _bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    valueforComparison = _bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID) != null)
                                    valueforComparison = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID).GetValueForPropertyMode(_bellatorFormulaParam.ModeID);
                                }
                            }
                            else if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
                            {
                                if ((_bellatorFormulaParam.SourceOBJID == null) || _bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    valueforComparison = _bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    BELLATORHistDatas _bellatorHistDatasObj = BELLATORModel.HistDatas;
                                    BELLATORHistData _bellatorHistData = _bellatorHistDatasObj.GetHistDataFromHistTagUID(_bellatorFormulaParam.SourceOBJID);
                                    // A missing tag makes this line throw, and the catch below
                                    // logs it, so Calculate returns null.
                                    valueforComparison = _bellatorHistData.InterfaceValue;
                                }
                            }
                            else
                            {
                                valueforComparison = _bellatorFormulaParam.CurrentValue;
                            }
                            // Blank values compare as 0, so with an unset parameter A the formula
                            // A>5?10:20 yields 20.
                            if ((valueforComparison == null) || valueforComparison.Trim() == "")
                                valueforComparison = "0";
                            


                        // The numeric cases convert both sides with SymConverter.Culture. Text
                        // that is not a number throws FormatException, which is logged, and null
                        // is returned.
                        switch (conditionOperator)
                        {
                            case ">":
                                double left = Convert.ToDouble(valueforComparison, SymConverter.Culture);
                                double right = Convert.ToDouble(conditionObject2, SymConverter.Culture);
                                // Example: A holds 7 and the formula is A>5?10:20, so 7 > 5 and
                                // the result is 10.
                                if (left > right)
                                {
                                        result = values[0].ToString(SymConverter.Culture);
                                    break;
                                }
                                else
                                {
                                        result = values[1].ToString(SymConverter.Culture);
                                    break;
                                }

                            case "<":
                                    double left_a = Convert.ToDouble(valueforComparison, SymConverter.Culture);
                                    double right_a = Convert.ToDouble(conditionObject2, SymConverter.Culture);
                                    if (left_a < right_a)
                                    {
                                            result = values[0].ToString(SymConverter.Culture);
                                        break;
                                    }
                                    else
                                    {
                                            result = values[1].ToString(SymConverter.Culture);
                                        break;
                                    }

                            // '>=' and '<=' compare numerically like '>' and '<' but include
                            // equality, so A>=5?10:20 with A at 5 yields 10.
                            case ">=":
                                if (Convert.ToDouble(valueforComparison, SymConverter.Culture) >= Convert.ToDouble(conditionObject2, SymConverter.Culture))
                                    result = values[0].ToString(SymConverter.Culture);
                                else
                                    result = values[1].ToString(SymConverter.Culture);
                                break;

                            case "<=":
                                if (Convert.ToDouble(valueforComparison, SymConverter.Culture) <= Convert.ToDouble(conditionObject2, SymConverter.Culture))
                                    result = values[0].ToString(SymConverter.Culture);
                                else
                                    result = values[1].ToString(SymConverter.Culture);
                                break;

                            case "=":
                                // '=' is an ordinal string comparison, not a numeric one. The
                                // right side is trimmed and the left is not, so a value of 5.0
                                // does not equal 5, and a value with surrounding spaces never
                                // matches.
                                if(valueforComparison == conditionObject2)
                                {
                                        result = values[0].ToString(SymConverter.Culture);
                                    break;
                                }
                                else
                                {
                                        result = values[1].ToString(SymConverter.Culture);
                                    break;
                                }
                        }

                    }
                    catch (Exception e) { Logger.LogMessage(typeof(Utilities), "Calculate :" + e.Message, Logger.Level.INFO); }

                    // Null when a conversion or lookup threw, or when the part after '?' has no
                    // ':' and the false branch was chosen.
                    return result;
                }
                }
            }
            //No  IF expression found

            return CalculateFunctionsExpression(formula ,htFunctionParam);
           
             
        }
        /// <summary>
        /// Substitutes parameter values into a parsed expression and evaluates it with
        /// Fenvevel.Evaluator. Items are taken from the parse queue in order and copied to a second
        /// queue. An operand that names a parameter is replaced by that parameter's value, each
        /// function argument is resolved by calling this method recursively on its text, and other
        /// items pass through unchanged. The second queue is then calculated.
        /// </summary>
        private String CalculateFunctionsExpression(String expression , Hashtable htFormulaParam )
        {
            ExecutionQueue eqOne = Evaluator.ParseIt(expression);
            ExecutionQueue eqTwo = new ExecutionQueue();

            
            while (eqOne.Count > 0)
            {
                ExecutionItem eiTemp = eqOne.Dequeue();
                switch (eiTemp.ItemType)
                {
                    case ItemType.Operand:
                        // Operands that are not parameter names are passed on unchanged for the
                        // evaluator to handle.
                        if (htFormulaParam.Contains(eiTemp.ItemString))
                        {
                            BELLATORFormulaParam _bellatorFormulaParam = htFormulaParam[eiTemp.ItemString] as BELLATORFormulaParam;
                            String valueforFormula = "";

                            if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                if ((_bellatorFormulaParam.SourceOBJID == null) || _bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    valueforFormula = _bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID) != null)
                                    valueforFormula = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(_bellatorFormulaParam.SourceOBJID).GetValueForPropertyMode(_bellatorFormulaParam.ModeID);
                                }
                            }
                            else if (_bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
                            {
                                // Parameters read their values by the same rules as in Calculate:
                                // CurrentValue when there is no source object, otherwise the live
                                // mode or hist value. A missing hist tag throws, and nothing here
                                // catches it.
                                if ((_bellatorFormulaParam.SourceOBJID == null) || _bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    valueforFormula = _bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    BELLATORHistDatas _bellatorHistDatasObj = BELLATORModel.HistDatas;
                                    BELLATORHistData _bellatorHistData = _bellatorHistDatasObj.GetHistDataFromHistTagUID(_bellatorFormulaParam.SourceOBJID);
                                    valueforFormula = _bellatorHistData.InterfaceValue;
                                }
                            }
                            else
                            {
                                valueforFormula = _bellatorFormulaParam.CurrentValue;
                            }
                            // As in Calculate, a blank value becomes 0.
                            if ((valueforFormula == null) || valueforFormula.Trim() == "")
                                valueforFormula = "0";

                            // The TryParse below uses the current thread culture, unlike the
                            // SymConverter.Culture conversions in Calculate. A numeric value
                            // becomes a Value item, so parameter A at 3.5 enters as 3.5, while
                            // other text is passed on as an operand.
                            double d;
                            //Condition to decide whether it is variable or value
                            if (Double.TryParse(valueforFormula, out d))
                                eqTwo.Enqueue(new ExecutionItem(ItemType.Value, valueforFormula));
                            else eqTwo.Enqueue(new ExecutionItem(ItemType.Operand, valueforFormula));
                        }
                        else
                        {
                            eqTwo.Enqueue(eiTemp);
                        }
                        break;
                    case ItemType.Function:
                        StringCollection strcolTemp = new StringCollection();
                            foreach (String strTEMP in eiTemp.ItemParams)
                        {
                            // Each argument is evaluated before the call and replaced by the text
                            // of its result, so a function receives computed values rather than
                            // parameter names.
                            strcolTemp.Add(CalculateFunctionsExpression(strTEMP, htFormulaParam));
                        }
                        // The item taken from the parse queue is changed in place and then
                        // re-queued.
                        eiTemp.ItemParams = strcolTemp;
                        eqTwo.Enqueue(eiTemp);
                        break;
                    default:
                        eqTwo.Enqueue(eiTemp);
                        break;
                }
            }
            // The evaluated value is returned through its ToString text.
            Variant vTemp = Evaluator.CalcIt(eqTwo);
            return vTemp.oValue.ToString();
        }

        /// <summary>
        /// Recalculates the formulas whose IDs are listed, writing only to aggregate property
        /// values. Each ID is the ToString of a list element, and formulas that target any other
        /// collection are skipped. Calculation and scripts run through _app.RunControllerObj rather
        /// than through this instance.
        /// </summary>
        public void InitiateAggregateFormulaCalculation(ArrayList arAggregateFormulas , BELLATORApp _app)
        {
            for (int i = 0; i < arAggregateFormulas.Count; i++)
            {
                 
                    String formulaID = arAggregateFormulas[i].ToString();
                    // The formula lookup and the Params read are outside the try, so an exception
                    // there leaves the method and the remaining IDs are not processed.
                    BELLATORFormula _bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaID);
                    BELLATORFormulaParams _bellatorFormulaParams = _bellatorFormula.Params;
                
                    try
                    {

                        // Trim lets a SourceCollectionName with surrounding spaces still match the
                        // aggregate type name; InitiatePreCalc and InitiatePostCalc compare
                        // without trimming.
                        if (_bellatorFormula.SourceCollectionName.Trim() != typeof(BELLATORAggregatePropertyValue).ToString())
                            continue;

                        String script = _bellatorFormula.Expression;
                        if (_bellatorFormula.IsFormula)
                        {
                            String result = "";

                            // Unlike InitiatePostCalc, an empty expression or missing parameters
                            // leave the aggregate value untouched instead of writing an empty
                            // string.
                            if (script != null && script != "" && _bellatorFormulaParams != null)
                            {
                                result = _app.RunControllerObj.Calculate(_bellatorFormulaParams, script);


                                if (_bellatorFormula.SourceCollectionName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                                {
                                    if (BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID) != null)
                                        BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                                }
                            }
                        }
                        else
                        {
                            // Script formulas marked as custom are skipped entirely.
                            if (!_bellatorFormula.IsCustomFormula)
                            {
                                String result = "";
                                _app.RunControllerObj.ExceuteScript(_bellatorFormulaParams, script, _bellatorFormula);


                                // After the script runs, the aggregate target keeps the value the
                                // script wrote; the local result is written only when it is set.
                                if (_bellatorFormula.SourceCollectionName.Trim() == typeof(BELLATORAggregatePropertyValue).ToString())
                                {
                                    if (result != "" && BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID) != null)
                                        BELLATORModel.AggregatePropertyValuesObj.FindAggregatePropertyValueByID(_bellatorFormula.SourceObjectID).PropertyValue = result;
                                }


                            }
                        }
                    }
                    catch { Logger.LogMessage("Aggregate Formula: Error Executing Formula for " + _bellatorFormula.FormulaName, Logger.Level.INFO); }

                    
                }
            }

        }
    }
