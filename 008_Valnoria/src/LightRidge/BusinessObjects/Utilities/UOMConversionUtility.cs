/*
 * Converts numeric strings between units of measure and evaluates formula expressions whose
 * parameters are bound to model data. The ConvertUOM overloads look up a unit conversion factor
 * for a unit pair in the shared BELLATORModel, follow its formula ID to a formula, and pass the
 * expression and parameters to Calculate. Calculate answers a one-test conditional form directly
 * and otherwise calls CalculateFunctionsExpression, which parses the expression with the Fenvevel
 * evaluator, replaces parameter identifiers with values from their source collections, recurses
 * into function arguments and evaluates the rewritten queue. CalculateHistorianConversionFormula
 * follows a parallel path that resolves values through GetCurrentValueInUIUOM, which can itself
 * call ConvertUOM, and it replaces the evaluator's static Variables table on each call. Some
 * rounding paths temporarily change the decimal digits of the shared SymConverter.Culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;
using Valnoria.BusinessObjects;
using Valnoria.CodeEditor.AssemblyExplorer;
using Valnoria.ColorSchemes;
using Valnoria.Globals.Enums;
using Valnoria.Utils.MessageLogger;
using Valnoria.Utils.Validator;
using Valnoria.LightRidge.BusinessObjects.TypeEditors;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    /// <summary>
    /// Every method is static, so callers use the type name and need no instance.
    /// </summary>
    public class UOMConversionUtility
    {
        #region Data Members
        private LRRUCFs _bellatorUCFs = new LRRUCFs();
        #endregion Data Members


        #region Constructors
        public UOMConversionUtility()
        {
        }
        #endregion Constructors

        #region Methods
        #region Overloaded

        /// <summary>
        /// This function returns the formula based string after converting from source to target UOM 
        /// </summary>
        /// <param name="fromUnit">From Unit</param>
        /// <param name="toUnit">To Unit</param>
        /// <param name="originalValue">Original Value</param>
        /// <returns>Calculated String based on the UCF Equation</returns>
        public static string ConvertUOM(string fromUnit, string toUnit, string originalValue)
        {
            // The three lookups run outside the try block, so an exception from them reaches the
            // caller; a missing UCF, blank formula ID or unknown formula returns an empty string
            // instead.
            double calcValue = 0;
            string calculatedVal = "";
            string formulaID = "";
            string formulaString = "";
            BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();
            BELLATORFormula bellatorFormula = null;
            LRRUCF bellatorUCF = BELLATORModel.ChildModel.GetUCFFromConversionUnits(fromUnit, toUnit);
            if (bellatorUCF == null)
                return calculatedVal;

            // The formula ID is ConversionFormula rendered as text under the shared culture, and a
            // null ConversionFormula counts as no formula.
            formulaID = bellatorUCF.ConversionFormula == null ? "" : bellatorUCF.ConversionFormula.ToString(SymConverter.Culture);
            if (formulaID == "")
                return calculatedVal;
            bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaID);
            if (bellatorFormula == null)
                return calculatedVal;

            formulaString = bellatorFormula.Expression == null ? "" : bellatorFormula.Expression.ToString(SymConverter.Culture);
            // Calculate resolves identifiers against the formula's own parameter collection, so
            // the empty collection created above is replaced before use.
            formulaParams = bellatorFormula.Params;
            try
            {
                // A null or empty input skips evaluation and yields the empty string, not the
                // input.
                if (originalValue != null && originalValue != "")
                {
                    // Parsing and reformatting normalizes the input; under a culture with a period
                    // decimal separator, 1.50 becomes 1.5. Non-numeric text throws here, and
                    // because the assignment never happens the catch hands back the caller's text
                    // unchanged.
                    originalValue = double.Parse(originalValue, SymConverter.Culture).ToString(SymConverter.Culture);
                    // Calculate catches its own errors and returns the normalized input, so a
                    // failing formula does not reach the catch below.
                    calculatedVal = Calculate(formulaParams, formulaString, originalValue);
                }

                return calculatedVal;
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UOMConversionUtility), "ConvertUOM:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                return originalValue;
            }
        }

        /// <summary>
        /// This function returns the formula based string after converting from source to target UOM 
        /// </summary>
        /// <param name="fromUnit">From Unit</param>
        /// <param name="toUnit">To Unit</param>
        /// <param name="originalValue">Original Value</param>
        /// <returns>Calculated String based on the UCF Equation</returns>
        public static string ConvertUOM(string fromUnit, string toUnit, string originalValue, string bellatorDataTypeID)
        {
            // Takes the same lookup and normalization path as the three-argument overload, then
            // rounds the converted string by a rule encoded in the data type's name.
            double calcValue = 0;
            string calculatedVal = "";
            string formulaID = "";
            string formulaString = "";
            BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();
            BELLATORFormula bellatorFormula = null;
            LRRUCF bellatorUCF = BELLATORModel.ChildModel.GetUCFFromConversionUnits(fromUnit, toUnit);
            if (bellatorUCF == null)
                return calculatedVal;

            formulaID = bellatorUCF.ConversionFormula == null ? "" : bellatorUCF.ConversionFormula.ToString(SymConverter.Culture);
            if (formulaID == "")
                return calculatedVal;
            bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaID);
            if (bellatorFormula == null)
                return calculatedVal;

            formulaString = bellatorFormula.Expression == null ? "" : bellatorFormula.Expression.ToString(SymConverter.Culture);
            formulaParams = bellatorFormula.Params;
            try
            {
                if (originalValue != null && originalValue != "")
                {
                    originalValue = double.Parse(originalValue, SymConverter.Culture).ToString(SymConverter.Culture);
                    calculatedVal = Calculate(formulaParams, formulaString, originalValue);

                    // The data type name carries the rounding rule as "BELLATORNumber" followed by
                    // "precision,scale". Without a comma, the value is returned unrounded.
                    if (bellatorDataTypeID != null)
                    {
                        // If the lookup yields null, reading Name throws inside the try and the
                        // method ends in the catch below.
                        BELLATORDataType bellatorDataType = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(bellatorDataTypeID);
                        string dataType = bellatorDataType.Name;
                        if (dataType.StartsWith("BELLATORNumber"))
                        {
                            // For a name such as BELLATORNumber10,3, stripping the prefix leaves
                            // 10,3, which splits at the first comma into 10 and 3.
                            string numberDataType = dataType.Remove(0, ("BELLATORNumber").Length);
                            string[] typeDetails = numberDataType.Split(new char[] { ',' }, 2);
                            if (typeDetails.Length > 1)
                            {
                                // Both parts must parse as integers under the shared culture or
                                // the exception abandons rounding; the rounding below depends on
                                // the scale alone.
                                int precision = int.Parse(typeDetails[0], SymConverter.Culture);
                                int scale = int.Parse(typeDetails[1], SymConverter.Culture);

                                string roundOffValue = calculatedVal;
                                if (roundOffValue != null && roundOffValue.Trim() != "")
                                {
                                    // Splitting at the first period separates the integer and
                                    // fraction parts, and the fraction length decides between
                                    // trimming, padding and the whole-number path.
                                    string[] roundOffValueData = roundOffValue.Split(new char[] { '.' }, 2);
                                    if (roundOffValueData.Length > 1)
                                    {
                                        // A fraction containing an exponent, as in 1.5E-07, skips
                                        // all rounding and is returned as produced.
                                        int indexOfE = roundOffValueData[1].ToUpper().IndexOf("E");
                                        if (indexOfE == -1)
                                        {
                                            // Only results with more fraction digits than the
                                            // scale are rounded here; 1234.56789 at scale 2 rounds
                                            // to 1234.57.
                                            if (roundOffValueData[1].Length > scale)
                                            {
                                                string workValue = roundOffValue;
                                                // The N format takes its digit count from
                                                // NumberDecimalDigits, so the shared culture is set
                                                // to the scale for the format call and then reset;
                                                // until then the change is visible to anything else
                                                // using SymConverter.Culture.
                                                int oldDigitPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                                SymConverter.Culture.NumberFormat.NumberDecimalDigits = scale;
                                                try
                                                {
                                                    object y = 0.0;
                                                    // Validator.CanConvertToDouble supplies the parsed
                                                    // number through y; when it reports failure,
                                                    // workValue keeps the unrounded text.
                                                    if (Validator.CanConvertToDouble(workValue, out y))
                                                    {
                                                        double doubleValue = Math.Round((double)y, scale);
                                                        // N also inserts the culture's group separators, so
                                                        // large values come back with thousands separators
                                                        // in the text.
                                                        workValue = doubleValue.ToString("N", SymConverter.Culture);
                                                    }
                                                    SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldDigitPrecision;
                                                }
                                                catch
                                                {
                                                }
                                                roundOffValue = workValue;
                                            }
                                            else
                                            {
                                                // This path uses the thread's current culture, not
                                                // the shared culture, and the format pads to the
                                                // scale. With scale 3, "2.5" becomes "2.500".
                                                double doubleValue = Convert.ToDouble(roundOffValue);
                                                roundOffValue = doubleValue.ToString("N" + scale.ToString(SymConverter.Culture), SymConverter.Culture);
                                            }
                                        }
                                        else
                                        {
                                            roundOffValue = roundOffValue;
                                        }
                                    }
                                    else
                                    {
                                        // A result with no period is treated as a whole number: it
                                        // is rounded to zero places and formatted with N at zero
                                        // digits, so it gains group separators but is never padded
                                        // to the scale; 42 at scale 3 stays 42.
                                        string workValue = roundOffValue;
                                        object y = 0.0;
                                        if (Validator.CanConvertToDouble(workValue, out y))
                                        {
                                            int oldDigitPrecision = SymConverter.Culture.NumberFormat.NumberDecimalDigits;
                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = 0;
                                            double doubleValue = Math.Round((double)y, 0);
                                            workValue = doubleValue.ToString("N", SymConverter.Culture);
                                            SymConverter.Culture.NumberFormat.NumberDecimalDigits = oldDigitPrecision;
                                        }
                                        roundOffValue = workValue;
                                    }
                                }
                                // Only data types that carry both precision and scale replace the
                                // converted value; any other data type leaves the Calculate result
                                // as it is.
                                calculatedVal = roundOffValue;
                            }
                        }
                    }
                }
                return calculatedVal;
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UOMConversionUtility), "ConvertUOM:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                // By this point a successful parse has already replaced originalValue with its
                // normalized form, so a failure during rounding returns that form rather than the
                // converted value.
                return originalValue;
            }
        }

        /// <summary>
        /// This function returns the formula based string after converting from source to target UOM 
        /// </summary>
        /// <param name="fromUnit">From Unit</param>
        /// <param name="toUnit">To Unit</param>
        /// <param name="originalValue">Original Value</param>
        /// <returns>Calculated String based on the UCF Equation</returns>
        public static string ConvertUOM(string fromUnit, string toUnit, string originalValue, bool roundOffValue, string bellatorDataTypeID)
        {
            double calcValue = 0;
            // Unlike the other overloads, the result starts as the input, so a missing UCF, blank
            // formula ID or unknown formula returns the caller's value unchanged instead of an
            // empty string.
            string calculatedVal = originalValue;
            string formulaID = "";
            string formulaString = "";
            BELLATORFormulaParams formulaParams = new BELLATORFormulaParams();
            BELLATORFormula bellatorFormula = null;
            LRRUCF bellatorUCF = BELLATORModel.ChildModel.GetUCFFromConversionUnits(fromUnit, toUnit);
            if (bellatorUCF == null)
                return calculatedVal;

            formulaID = bellatorUCF.ConversionFormula == null ? "" : bellatorUCF.ConversionFormula.ToString(SymConverter.Culture);
            if (formulaID == "")
                return calculatedVal;
            bellatorFormula = BELLATORModel.FormulasObj.GetFormulaObjFromID(formulaID);
            if (bellatorFormula == null)
                return calculatedVal;

            formulaString = bellatorFormula.Expression == null ? "" : bellatorFormula.Expression.ToString(SymConverter.Culture);
            formulaParams = bellatorFormula.Params;
            try
            {
                if (originalValue != null && originalValue != "")
                {
                    // With rounding on, both the input and the result are rounded to two places;
                    // for a formula that doubles its input, 3.14159 becomes 3.14 and then 6.28.
                    if (roundOffValue)
                    {
                        originalValue = Math.Round(double.Parse(originalValue, SymConverter.Culture), 2).ToString(SymConverter.Culture);
                    }
                    else
                    {
                        originalValue = double.Parse(originalValue, SymConverter.Culture).ToString(SymConverter.Culture);
                    }
                    calculatedVal = Calculate(formulaParams, formulaString, originalValue);
                    // The result is parsed again under the shared culture in both branches.
                    // Non-numeric output from Calculate, such as branch text chosen by a
                    // conditional formula, therefore throws, and the catch returns the normalized
                    // input.
                    if (roundOffValue)
                    {
                        calculatedVal = Math.Round(double.Parse(calculatedVal, SymConverter.Culture), 2).ToString(SymConverter.Culture);
                    }
                    else
                    {
                        calculatedVal = double.Parse(calculatedVal, SymConverter.Culture).ToString(SymConverter.Culture);
                    }
                }
                return calculatedVal;
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UOMConversionUtility), "ConvertUOM:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                return originalValue;
            }
        }
        #endregion Overloaded

        /// <summary>
        /// Returns the formula's value as text for the given input, or originalValue when anything
        /// throws. A formula of the form name = value ? a : b is answered by a direct string test
        /// before any expression evaluation.
        /// </summary>
        public static string Calculate(BELLATORFormulaParams bellatorFormulaParams, string formula, string originalValue)
        {
            string calculatedVal = originalValue;
            try
            {
                // When two parameters share a name, only the first in collection order is used for
                // lookups and substitution.
                Dictionary<string, BELLATORFormulaParam> htFormulaParam = new Dictionary<string, BELLATORFormulaParam>();
                foreach (BELLATORFormulaParam bellatorFormulaParam in bellatorFormulaParams)
                {
                    if (!htFormulaParam.ContainsKey(bellatorFormulaParam.ParamName))
                        htFormulaParam.Add(bellatorFormulaParam.ParamName, bellatorFormulaParam);
                }
                // Only the text before the first ? is inspected as a condition. A formula without
                // ?, without = on that side, or naming an unknown parameter falls through to full
                // evaluation.
                string[] formulaCheck = formula.Split('?');
                if (formulaCheck.Length > 1)
                {
                    string remove = formulaCheck[0].ToString(SymConverter.Culture);
                    string[] getParameters = remove.Split('=');
                    if (getParameters.Length > 1)
                    {
                        string paramName = getParameters[0].ToString(SymConverter.Culture).Trim();
                        string conditionValue = getParameters[1].ToString(SymConverter.Culture).Trim();
                        if (htFormulaParam.ContainsKey(paramName))
                        {

                            BELLATORFormulaParam bellatorFormulaParamRef = htFormulaParam[paramName];
                            string[] conditionResult = formulaCheck[1].Split(':');
                            // The test is an exact string match of CurrentValue against the
                            // trimmed text after =, so 1 and 1.0 differ. For Mode = 1 ? 10 : 20
                            // with CurrentValue 1, the result is the untrimmed text " 10 ". A
                            // branch part without a colon makes index 1 throw when the test fails,
                            // and the catch returns originalValue.
                            if (bellatorFormulaParamRef.CurrentValue == conditionValue)
                            {
                                return conditionResult[0].ToString(SymConverter.Culture);
                            }
                            else
                            {
                                return conditionResult[1].ToString(SymConverter.Culture);
                            }

                        }
                    }
                }
                return CalculateFunctionsExpression(formula, htFormulaParam, originalValue);
            }
            catch (Exception ex)
            {
                Valnoria.Utils.MessageLogger.Logger.LogMessage(typeof(UOMConversionUtility), "Calculate:" + ex.Message, Valnoria.Utils.MessageLogger.Logger.Level.ERROR);
                return calculatedVal;
            }
        }

        /// <summary>
        /// Rewrites the parsed token queue of an expression, replacing each identifier that names a
        /// parameter with a concrete value, then evaluates the rewritten queue and returns the
        /// result as text. Identifiers that match no parameter pass to the evaluator unchanged.
        /// </summary>
        private static string CalculateFunctionsExpression(string expression, Dictionary<string, BELLATORFormulaParam> htFormulaParam, string originalValue)
        {
            Fenvevel.Evaluator.ExecutionQueue executionQueue = Fenvevel.Evaluator.Evaluator.ParseIt(expression);
            Fenvevel.Evaluator.ExecutionQueue calculatedExecutionQueue = new Fenvevel.Evaluator.ExecutionQueue();
            while (executionQueue.Count > 0)
            {
                Fenvevel.Evaluator.ExecutionItem executionItem = executionQueue.Dequeue();
                switch (executionItem.ItemType)
                {
                    case Fenvevel.Evaluator.ItemType.IT_ID:
                        if (htFormulaParam.ContainsKey(executionItem.ItemString))
                        {
                            BELLATORFormulaParam bellatorFormulaParam = htFormulaParam[executionItem.ItemString];
                            string eValue = "";
                            // SourceCollectioName is compared with full type names. A site
                            // component property value comes from CurrentValue when no source ID
                            // is set; otherwise it is the referenced property's value for the
                            // parameter's mode, and it stays empty if that property is not found.
                            if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORSiteComponentPropertyValue).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    eValue = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                                        eValue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID).GetValueForPropertyMode(bellatorFormulaParam.ModeID);
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORHistData).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    eValue = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    // Historian sources use the record's InterfaceValue as stored,
                                    // with no unit conversion; GetCurrentValueInUIUOM reads a
                                    // different value from the same record.
                                    BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
                                    BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
                                    // If the tag lookup yields null, this line throws, and
                                    // Calculate's catch returns the input.
                                    eValue = bellatorHistData.InterfaceValue;
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(BELLATORConstant).ToString())
                            {
                                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                                {
                                    eValue = bellatorFormulaParam.CurrentValue;
                                }
                                else
                                {
                                    // Constant sources read the defined constant's Value as text;
                                    // a null lookup result throws into Calculate's catch.
                                    BELLATORConstants bellatorConstants = BELLATORModel.ChildModel.ConstantsDefined;
                                    BELLATORConstant bellatorConstant = bellatorConstants.GetConstantFromID(bellatorFormulaParam.SourceOBJID);
                                    eValue = bellatorConstant.Value == null ? "" : bellatorConstant.Value.ToString(SymConverter.Culture);
                                }
                            }
                            else if (bellatorFormulaParam.SourceCollectioName == typeof(LRRUCF).ToString())
                            {
                                // A parameter sourced from the conversion itself receives the
                                // value being converted. With input 100, a formula that multiplies
                                // it by 1.8 and adds 32 evaluates to 212, and an empty input
                                // counts as 0.
                                eValue = originalValue == "" ? "0" : originalValue;
                            }

                            // Blank values, and any parameter whose source matches none of the
                            // four types, become 0, so every matched identifier is replaced by
                            // some value.
                            if (eValue == null || eValue.Trim() == "")
                                eValue = "0";
                            double tempVal = 0.0;
                            // double.TryParse here uses the current thread culture. Text that
                            // parses becomes a numeric token, and anything else is queued again as
                            // an identifier that carries the value text.
                            if (double.TryParse(eValue, out tempVal))
                                calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_NUM, eValue));
                            else
                                calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_ID, eValue));
                        }
                        else
                        {
                            calculatedExecutionQueue.Enqueue(executionItem);
                        }
                        break;
                    case Fenvevel.Evaluator.ItemType.IT_FUNCTION:
                        // Each function argument is an expression string of its own. It is
                        // rewritten and evaluated recursively, and the argument list is replaced
                        // by the results before the function token is queued.
                        StringCollection param = new StringCollection();
                        foreach (string tempParam in executionItem.ItemParams)
                        {
                            param.Add(CalculateFunctionsExpression(tempParam, htFormulaParam, originalValue));
                        }
                        executionItem.ItemParams = param;
                        calculatedExecutionQueue.Enqueue(executionItem);
                        break;
                    default:
                        calculatedExecutionQueue.Enqueue(executionItem);
                        break;
                }
            }
            // The returned text is oValue.ToString(), so its format follows the runtime type of
            // oValue and the current culture.
            Fenvevel.Evaluator.Variant variant = Fenvevel.Evaluator.Evaluator.CalcIt(calculatedExecutionQueue);
            return variant.oValue.ToString();
        }

        /// <summary>
        /// This method is used to calculate the Historian Conversion Formula Value
        /// </summary>
        /// <param name="localCopyOfParams">Parameters</param>
        /// <param name="expression">Expression</param>
        /// <returns>Value of the string Expression</returns>
        public static string CalculateHistorianConversionFormula(BELLATORFormulaParams localCopyOfParams, string expression, BELLATORFormula formula)
        {
            // Evaluates a historian conversion expression, first trying a one-test conditional
            // with >, < or =, and otherwise evaluating the full expression with parameter values
            // in their UI units. Errors in either path raise a debug assertion and return the text
            // Validation failed, and a matched condition returns its branch text untrimmed.
            Regex r = new Regex("[[(\\w)]]", RegexOptions.IgnoreCase);
            string strExpression = expression;
            // The matches are taken from the untouched expression and only drive the
            // variable-loading loop further down.
            MatchCollection mc = r.Matches(strExpression);
            int j = 0;
            Dictionary<string, BELLATORFormulaParam> htFormulaParam = new Dictionary<string, BELLATORFormulaParam>();
            // This lookup table is built from localCopyOfParams, while the variable loop below
            // reads formula.Params, so the two collections feed different steps.
            foreach (BELLATORFormulaParam bellatorFormulaParam in localCopyOfParams)
            {
                if (!htFormulaParam.ContainsKey(bellatorFormulaParam.ParamName))
                {
                    htFormulaParam.Add(bellatorFormulaParam.ParamName, bellatorFormulaParam);
                }
            }

            string[] formulaCheck = strExpression.Split('?');
            if (formulaCheck.Length > 1)
            {
                string remove = formulaCheck[0].ToString(SymConverter.Culture);
                // The condition side is split at any =, > or <, and the operator is chosen by
                // precedence, > over < over =, wherever each appears.
                string[] getOperator = remove.Split(new char[] { '=', '>', '<' });
                int pos_greaterThan = remove.IndexOf('>');
                int pos_lessThan = remove.IndexOf('<');
                int pos_equal = remove.IndexOf('=');

                String resultType = null;
                if (pos_greaterThan != -1)
                {
                    resultType = ">";
                }
                else if (pos_lessThan != -1)
                {
                    resultType = "<";
                }
                else if (pos_equal != -1)
                {
                    resultType = "=";
                }
                if (getOperator.Length > 1)
                {
                    string paramName = getOperator[0].ToString(SymConverter.Culture).Trim();
                    string conditionValue = getOperator[1].ToString(SymConverter.Culture).Trim();
                    if (htFormulaParam.ContainsKey(paramName))
                    {
                        BELLATORFormulaParam bellatorFormulaParamRef = htFormulaParam[paramName];
                        string[] result = formulaCheck[1].Split(':');
                        try
                        {
                            // GetCurrentValueInUIUOM runs before the comparison. For a historian
                            // source with differing units it sets the parameter's UIUOM, and an
                            // exception inside it lands in the catch below.
                            string valuforUI = GetCurrentValueInUIUOM(bellatorFormulaParamRef);
                            switch (resultType)
                            {
                                case ">":
                                    // Greater-than and less-than compare numerically under the
                                    // shared culture; a null CurrentValue converts to 0, and
                                    // non-numeric text throws into the catch. For Level > 50 ? 1 :
                                    // 0 with CurrentValue 75, the result is " 1 ".
                                    if (Convert.ToDouble(bellatorFormulaParamRef.CurrentValue, SymConverter.Culture) > Convert.ToDouble(conditionValue, SymConverter.Culture))
                                    {
                                        return result[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        return result[1].ToString(SymConverter.Culture);
                                    }
                                    break;
                                case "<":
                                    if (Convert.ToDouble(bellatorFormulaParamRef.CurrentValue, SymConverter.Culture) < Convert.ToDouble(conditionValue, SymConverter.Culture))
                                    {
                                        return result[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        return result[1].ToString(SymConverter.Culture);
                                    }
                                    break;
                                case "=":
                                    // Equality writes 0 into a null CurrentValue on the shared
                                    // parameter object before an exact string comparison, so that
                                    // change persists after the call.
                                    if (bellatorFormulaParamRef.CurrentValue == null) bellatorFormulaParamRef.CurrentValue = "0";
                                    if (Convert.ToString(bellatorFormulaParamRef.CurrentValue) == conditionValue)
                                    {
                                        return result[0].ToString(SymConverter.Culture);
                                    }
                                    else
                                    {
                                        return result[1].ToString(SymConverter.Culture);
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Debug.Assert shows its failure only in debug builds; in release the
                            // method simply returns the Validation failed text.
                            Debug.Assert(false, ex.Message, ex.StackTrace);
                            return "Validation failed";
                        }

                    }
                }
            }

            // The evaluator's static Variables table is replaced on every call, which discards
            // entries from earlier evaluations for every user of that evaluator.
            Fenvevel.Evaluator.Evaluator.Variables = new Hashtable();
            Fenvevel.Evaluator.Evaluator.ParseIt(expression);

            // For each match, parameters of the formula with that exact name get their site
            // component property value for the parameter's mode, parsed as a number. Unparseable
            // text is stored as 0, and only the first entry per name is added.
            for (int i = 0; i < mc.Count; i++)
            {
                Match m = mc[i];
                string paramName = m.Value.TrimEnd(new char[] { ']' });
                foreach (BELLATORFormulaParam bellatorFormulaParam in formula.Params)
                {
                    if (bellatorFormulaParam.ParamName == paramName)
                    {
                        j++;
                        BELLATORSiteComponentPropertyValue bellatorSiteComponentPropertyValue = BELLATORModel.PropertyValuesObj.GetPropValueBysiteCompAndModeID(bellatorFormulaParam.SourceOBJID, bellatorFormulaParam.ModeID);
                        if (bellatorSiteComponentPropertyValue != null)
                        {
                            if (bellatorSiteComponentPropertyValue.ActualPropertyValue != null)
                            {
                                double actualValue;
                                double.TryParse(bellatorSiteComponentPropertyValue.ActualPropertyValue, out actualValue);
                                if (!Fenvevel.Evaluator.Evaluator.Variables.ContainsKey(bellatorFormulaParam.ParamName))
                                {
                                    Fenvevel.Evaluator.Evaluator.Variables.Add(bellatorFormulaParam.ParamName, actualValue);
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                // Parameters in htFormulaParam are substituted through the public overload, and
                // any exception there, including one from the evaluator, returns Validation
                // failed.
                return CalculateFunctionsExpression(expression, htFormulaParam);
            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message, ex.StackTrace);
                return "Validation failed";
            }
        }

        /// <summary>
        /// Performs the same token rewrite as the private overload, but takes values from
        /// GetCurrentValueInUIUOM, or from PESteamFunctionCalculation for parameters flagged
        /// IsPESteamParam, and has no input value to substitute. Function arguments are rewritten
        /// recursively through this same overload.
        /// </summary>
        public static string CalculateFunctionsExpression(string expression, Dictionary<string, BELLATORFormulaParam> htFormulaParam)
        {
            Fenvevel.Evaluator.ExecutionQueue executionQueue = Fenvevel.Evaluator.Evaluator.ParseIt(expression);
            Fenvevel.Evaluator.ExecutionQueue calculatedExecutionQueue = new Fenvevel.Evaluator.ExecutionQueue();
            while (executionQueue.Count > 0)
            {
                Fenvevel.Evaluator.ExecutionItem executionItem = executionQueue.Dequeue();
                switch (executionItem.ItemType)
                {
                    case Fenvevel.Evaluator.ItemType.IT_ID:
                        if (htFormulaParam.ContainsKey(executionItem.ItemString))
                        {
                            BELLATORFormulaParam bellatorFormulaParam = htFormulaParam[executionItem.ItemString];
                            if (!bellatorFormulaParam.IsPESteamParam)
                            {
                                string eValue = GetCurrentValueInUIUOM(bellatorFormulaParam);
                                double tempVal = 0.0;
                                if (double.TryParse(eValue, out tempVal))
                                    calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_NUM, eValue));
                                else
                                    calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_ID, eValue));
                            }
                            else
                            {
                                string eValue = PESteamFunctionCalculation.CalulatePESteamFunction(bellatorFormulaParam);
                                double tempVal = 0.0;
                                if (double.TryParse(eValue, out tempVal))
                                    calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_NUM, eValue));
                                else
                                    calculatedExecutionQueue.Enqueue(new Fenvevel.Evaluator.ExecutionItem(Fenvevel.Evaluator.ItemType.IT_ID, eValue));
                            }
                        }
                        else
                        {
                            calculatedExecutionQueue.Enqueue(executionItem);
                        }
                        break;
                    case Fenvevel.Evaluator.ItemType.IT_FUNCTION:
                        StringCollection param = new StringCollection();
                        foreach (string tempParam in executionItem.ItemParams)
                        {
                            param.Add(CalculateFunctionsExpression(tempParam, htFormulaParam));
                        }
                        executionItem.ItemParams = param;
                        calculatedExecutionQueue.Enqueue(executionItem);
                        break;
                    default:
                        calculatedExecutionQueue.Enqueue(executionItem);
                        break;
                }
            }
            Fenvevel.Evaluator.Variant variant = Fenvevel.Evaluator.Evaluator.CalcIt(calculatedExecutionQueue);
            return variant.oValue.ToString();
        }

        /// <summary>
        /// Returns a parameter's value as text that is never blank, because null or empty results
        /// become 0. Parameters flagged IsPESteamParam skip every lookup and so yield 0 here; the
        /// public CalculateFunctionsExpression sends them to PESteamFunctionCalculation instead.
        /// </summary>
        public static string GetCurrentValueInUIUOM(BELLATORFormulaParam bellatorFormulaParam)
        {
            string eValue = "";

            if (!bellatorFormulaParam.IsPESteamParam)
            {
                // SourceCollectioName is trimmed before the comparison, so a null name throws.
                // Only historian sources get unit handling, and all other sources return
                // CurrentValue.
                if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(Valnoria.LightRidge.BusinessObjects.BELLATORHistData).ToString())
                {
                    if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                    {
                        eValue = bellatorFormulaParam.CurrentValue;
                    }
                    else
                    {
                        BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
                        BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
                        string fromUnit = bellatorHistData.ModelUOM;
                        string toUnit = bellatorHistData.InterfaceUnits;
                        // Conversion runs only when the model unit and the interface unit are both
                        // set and differ, and it applies the three-argument ConvertUOM to
                        // ActiveFilterReturnValue. When no UCF exists for the pair, that overload
                        // returns empty text, which ends as 0.
                        if (fromUnit != null && fromUnit != "" && toUnit != null && toUnit != "")
                        {
                            if (fromUnit == toUnit)
                            {
                                eValue = bellatorHistData.ActiveFilterReturnValue;
                            }
                            else
                            {
                                eValue = ConvertUOM(fromUnit, toUnit, bellatorHistData.ActiveFilterReturnValue);
                                // The interface unit is recorded on the parameter only when a
                                // conversion was attempted, so UIUOM keeps any earlier value when
                                // the units match or are missing.
                                bellatorFormulaParam.UIUOM = toUnit;
                            }
                        }
                        else
                        {
                            eValue = bellatorHistData.ActiveFilterReturnValue;
                        }
                    }
                }
                else
                {
                    eValue = bellatorFormulaParam.CurrentValue;
                }
            }
            if (eValue == null || eValue.Trim() == "")
                eValue = "0";
            return eValue;
        }

        #endregion Methods
    }
}
