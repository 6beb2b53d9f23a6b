/*
 * Rewrites formula scripts into C# text and back. ScriptParser wraps each formula parameter in a
 * Double.Parse call on a property chosen by the data-source type and suffixes RESULT. It then
 * hands the text to parseForLogicalOperation, which prefixes each known library function name with
 * FunctionsLib. ReverseParser strips those additions again, using LocalVariable to find declared
 * variables whose closing parentheses must also go. The parameters, collection and valueHash are
 * static, so every call overwrites the state left by the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Valnoria.BusinessObjects;
using FunctionsLibrary;

namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    public class BELLATORScriptParser
    {
        /// <summary>
        /// Marker for the result variable; it is swapped with a plain substring replace, so every
        /// occurrence of this text gets the suffix.
        /// </summary>
        private const string RESULT = "RESULT";
        private static List<string> _functionList = new List<string>();
        private static BELLATORFormulaParams fParams = null;
        private static CustomCollection dataSource = null;
        /// <summary>
        /// Keyed by the first index at which a function name appears in the script; emptied at the
        /// start of each parseForLogicalOperation so positions from an earlier script cannot block
        /// new entries.
        /// </summary>
        private static Dictionary<int, string> valueHash = new Dictionary<int, string>();

        public BELLATORScriptParser()
        {

        }

        public static List<string> PreDefineFunctions
        {
            get { return BELLATORScriptParser._functionList; }
            set { BELLATORScriptParser._functionList = value; }
        }

        /// <summary>               
        /// ScriptParser Method               
        /// This method is used to parse a String.              
        /// After parsing, the string contains '.InterfaceValue' & 'Double.Parse' keyWords               
        /// </summary>               
        /// <param name="str">Unparsed String</param>               
        /// <returns>Parsed String</returns>
        public static string ScriptParser(string str, BELLATORFormulaParams formulaParams, CustomCollection collection)
        {
            // These static fields are overwritten on each call, and only this method reads them.
            fParams = formulaParams;
            bool canAdd = false;
            dataSource = collection;
            // Starts null and grows only through the character loop, so an empty str leaves it
            // null.
            string parsedString = null;
            ArrayList aList = new ArrayList();
            string[] stringArray = new String[str.Length];
            char[] stringToCharArray = str.ToCharArray();
            int count = 0;
            // Collects parameters whose names start with "WF"; these multi-character names are
            // replaced by the whole-name pass after the character loop, since that loop compares
            // one character at a time.
            foreach (BELLATORFormulaParam obj in fParams)
            {
                if (obj.ParamName.StartsWith("WF"))
                {
                    if (!aList.Contains(obj.ParamName))
                    {
                        aList.Add(obj);
                    }
                }
            }
            // Copies the script one character at a time, writing a Double.Parse call in place of a
            // character that equals a one-character parameter name and is followed by ',', ';' or
            // ')'. The last character is always copied as is, because a match needs a following
            // character. Example: in "WFA," the A is preceded by "WF" and is left for the WF pass.
            for (int p = 0; p < stringToCharArray.Length; p++)
            {
                canAdd = false;
                foreach (BELLATORFormulaParam obj in fParams)
                {
                    // A one-character parameter matches only when a next character exists and is not an
                    // uppercase A-Z and the two before it do not form "WF"; the neighbours are read
                    // only where they exist.
                    if (((obj.ParamName == stringToCharArray[p].ToString() && p + 1 < stringToCharArray.Length && ((stringToCharArray[p + 1] > 90 || stringToCharArray[p + 1] < 65) && (p < 2 || stringToCharArray[p - 1] != 'F' || stringToCharArray[p - 2] != 'W')))))
                    {
                        // Example: with A a non-constant parameter and a BELLATORHistDatas source, "A,"
                        // becomes "Double.Parse(A.InterfaceValue),".
                        if (stringToCharArray[p + 1] == ',' || stringToCharArray[p + 1] == ';' || stringToCharArray[p + 1] == ')')
                        {
                            // Only BELLATORHistDatas and BELLATORMasterComponents are handled; other source
                            // types leave parameters as written.
                            if (dataSource.GetType() == typeof(BELLATORHistDatas))
                            {
                                string tempString;
                                // A parameter from the constant collection reads .Value for either
                                // handled source; other parameters read .InterfaceValue here and
                                // .ActualPropertyValue for BELLATORMasterComponents.
                                if (obj.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORConstant")
                                {
                                    tempString = "Double.Parse(" + stringToCharArray[p].ToString() + ".Value)";
                                    parsedString += tempString;
                                    stringArray[count] = tempString;
                                    count++;
                                    canAdd = true;
                                    // Leaves the parameter loop once this character is replaced;
                                    // canAdd then stops the raw character from also being
                                    // appended.
                                    break;
                                }
                                else
                                {
                                    tempString = "Double.Parse(" + stringToCharArray[p].ToString() + ".InterfaceValue)";
                                    parsedString += tempString;
                                    stringArray[count] = tempString;
                                    count++;
                                    canAdd = true;
                                    break;
                                }
                            }
                            else if (dataSource.GetType() == typeof(BELLATORMasterComponents))
                            {
                                string tempString;
                                if (obj.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORConstant")
                                {
                                    tempString = "Double.Parse(" + stringToCharArray[p].ToString() + ".Value)";
                                    parsedString += tempString;
                                    stringArray[count] = tempString;
                                    count++;
                                    canAdd = true;
                                    break;
                                }
                                else
                                {
                                    tempString = "Double.Parse(" + stringToCharArray[p].ToString() + ".ActualPropertyValue)";
                                    parsedString += tempString;
                                    stringArray[count] = tempString;
                                    count++;
                                    canAdd = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (!canAdd)
                {
                    parsedString += stringToCharArray[p].ToString();
                }
            }
            // Runs after the character loop on its output, so only whole identifiers equal to a WF
            // name change. Example: with WF1 a non-constant parameter and a BELLATORHistDatas
            // source, "WF1*2" becomes "Double.Parse(WF1.InterfaceValue)*2".
            for (int r = 0; r < aList.Count; r++)
            {
                BELLATORFormulaParam _param = aList[r] as BELLATORFormulaParam;
                string paramName = _param.ParamName;

                if (dataSource.GetType() == typeof(BELLATORHistDatas))
                {
                    if (_param.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORConstant")
                    {
                        // Only whole names are replaced, not ones inside a longer name that
                        // contains this one.
                        parsedString = ReplaceWholeName(parsedString, paramName, "Double.Parse(" + paramName + ".Value)");
                    }
                    else
                    {
                        parsedString = ReplaceWholeName(parsedString, paramName, "Double.Parse(" + paramName + ".InterfaceValue)");
                    }
                }
                else if (dataSource.GetType() == typeof(BELLATORMasterComponents))
                {
                    if (_param.SourceCollectioName == "Valnoria.LightRidge.BusinessObjects.BELLATORConstant")
                    {
                        parsedString = ReplaceWholeName(parsedString, paramName, "Double.Parse(" + paramName + ".Value)");
                    }
                    else
                    {
                        parsedString = ReplaceWholeName(parsedString, paramName, "Double.Parse(" + paramName + ".ActualPropertyValue)");
                    }
                }
            }
            // RESULT takes .InterfaceValue or .PropertyValue depending on the source type; any
            // other source type leaves it unchanged.
            if (dataSource.GetType() == typeof(BELLATORHistDatas))
            {
                parsedString = parsedString.Replace(RESULT, "RESULT.InterfaceValue");
            }
            else if (dataSource.GetType() == typeof(BELLATORMasterComponents))
            {
                parsedString = parsedString.Replace(RESULT, "RESULT.PropertyValue");
            }
            // Function prefixing runs last, on text that already holds the Double.Parse wrappers.
            parsedString = parseForLogicalOperation(parsedString);
            return parsedString;
        }

        /// <summary>
        /// Replaces name only where the characters on both sides, if any, are not letters, digits
        /// or underscores, so a dot or bracket counts as a boundary. Example: in "WF1+WF10" with
        /// name WF1, only the first is replaced. The replacement comes from a match evaluator, so a
        /// '$' in it is inserted literally rather than read as a group reference.
        /// </summary>
        private static string ReplaceWholeName(string text, string name, string replacement)
        {
            string pattern = "(?<![A-Za-z0-9_])" + Regex.Escape(name) + "(?![A-Za-z0-9_])";
            return Regex.Replace(text, pattern, delegate(Match m) { return replacement; });
        }

        /// <summary>   
        /// Local Variable               
        /// This method is used to get the local variables declared in script.     
        /// </summary>               
        /// <param name="strValue">Script String</param>               
        /// <returns>List of local variables</returns>
        private static ArrayList LocalVariable(string strValue, int startingIndex, ArrayList localVariable)
        {
            // Finds the next "var" at or after startingIndex, reads up to the first '=' or ';',
            // and strips spaces, "var" and that terminator to get the name. Example: "var x = 5;"
            // reads "var x =", which becomes "x". If neither terminator follows, nothing is added.
            // The method then calls itself one character past that "var", so each occurrence is
            // visited once and recursion ends when none remains; the same list is filled and
            // returned.
            string str = strValue;
            string variableName = "";
            char[] locVariableCharArray = str.ToCharArray();
            if (str.IndexOf("var", startingIndex) > -1)
            {
                int newStartingIndex = str.IndexOf("var", startingIndex);
                string local = "";
                for (int index = (str.IndexOf("var", startingIndex)); index < locVariableCharArray.Length; index++)
                {
                    local += locVariableCharArray[index];
                    if (locVariableCharArray[index] == '=')
                    {
                        local = local.Replace(" ", "");
                        local = local.Replace("var", "");
                        variableName = local.Replace("=", "");
                        LogicalOperationProperties lop = new LogicalOperationProperties();
                        lop.LocalVariable = variableName;
                        localVariable.Add(lop);
                        break;
                    }
                    else if (locVariableCharArray[index] == ';')
                    {
                        local = local.Replace(" ", "");
                        local = local.Replace("var", "");
                        variableName = local.Replace(";", "");
                        LogicalOperationProperties lop = new LogicalOperationProperties();
                        lop.LocalVariable = variableName;
                        localVariable.Add(lop);
                        break;
                    }
                }
                LocalVariable(strValue, newStartingIndex + 1, localVariable);
            }
            return localVariable;
        }

        /// <summary>               
        /// parseForLogicalOperation Method               
        /// This method is used to adding logical operator in FunctionsLibrary for used to every logicalOperation.              
        /// After parsing, the string contains 'FunctionsLib.' & '.InterfaceValue' & 'Double.Parse' keyWords               
        /// </summary>               
        /// <param name="parsedString">Unparsed String</param>               
        /// <returns>Parsed String</returns>
        private static string parseForLogicalOperation(string parsedString)
        {
            FunctionComparer fComparer = new FunctionComparer();
            string value = parsedString;
            ArrayList logicalFunctions = new ArrayList();
            // valueHash must be emptied first, because logicalOperation skips any start index
            // already in it.
            valueHash.Clear();
            logicalFunctions = logicalOperation(value, logicalFunctions);
            logicalFunctions.Sort(fComparer);
            for (int i = 0; i < logicalFunctions.Count; i++)
            {
                LogicalOperationProperties obj = logicalFunctions[i] as LogicalOperationProperties;
                string functionName = obj.LogicalOperation;
                // String.Replace prefixes every occurrence of the name, not only the one at its
                // StartIndex; the order set by FunctionComparer decides which name is handled
                // first.
                value = value.Replace(functionName, "FunctionsLib." + functionName);
            }
            return value;
        }

        /// <summary>               
        /// LogicalOperation Method               
        /// This method is used to get the logicalfunctions from the methodList.           
        /// </summary>               
        /// <param name="strValue">Unparsed String</param>               
        /// <returns>List of logical functions found</returns>
        private static ArrayList logicalOperation(string strValue, ArrayList logicalFunctions)
        {
            // The method list is filled again on each call before it is read.
            FunctionsLibrary.FunctionsLib.FillMethodList();
            ArrayList methodList = FunctionsLibrary.FunctionsLib.MethodList;
            ArrayList operationMethodList = logicalFunctions;
            for (int i = 0; i < methodList.Count; i++)
            {
                LogicalFunctions method = methodList[i] as LogicalFunctions;
                if (strValue.Contains(method.FunctionName))
                {
                    if (strValue.IndexOf(method.FunctionName) >= 0)
                    {
                        LogicalOperationProperties logicalOp = new LogicalOperationProperties();
                        logicalOp.LogicalOperation = method.FunctionName;
                        logicalOp.StartIndex = strValue.IndexOf(method.FunctionName);
                        // Each name is recorded at its first index only, and each start index is
                        // taken once: if two names first appear at the same position, only the one
                        // earlier in MethodList is kept.
                        if (!valueHash.ContainsKey(strValue.IndexOf(method.FunctionName)))
                        {
                            operationMethodList.Add(logicalOp);
                            valueHash.Add(strValue.IndexOf(method.FunctionName), method.FunctionName);
                        }
                    }
                }
            }
            return operationMethodList;
        }

        /// <summary>               
        /// ReverseParser Method               
        /// This method is used to convert the Parse String into Unparse String.              
        /// </summary>               
        /// <param name="stringVal">Parsed String</param>               
        /// <returns>Unparsed String</returns>
        public static string ReverseParser(string stringVal)
        {
            // Skips "void" and the character after it, and collects local variables from the rest
            // before the text is cut at the first '{'.
            int indexVal = stringVal.IndexOf("void");
            string parseStr = stringVal.Substring(indexVal + 5);
            ArrayList localsVariableList = new ArrayList();
            localsVariableList = LocalVariable(parseStr, 0, localsVariableList);
            indexVal = parseStr.IndexOf('{');
            parseStr = parseStr.Substring(indexVal + 1);
            // The forms ending in ')' are removed before the bare suffixes so the wrapper's
            // closing parenthesis goes with them. Example: "Double.Parse(A.InterfaceValue)" loses
            // ".InterfaceValue)" and then "Double.Parse(", leaving "A"; "RESULT.InterfaceValue"
            // becomes "RESULT".
            parseStr = parseStr.Replace(".InterfaceValue)", "");
            parseStr = parseStr.Replace(".ActualPropertyValue)", "");
            parseStr = parseStr.Replace(".InterfaceValue", "");
            parseStr = parseStr.Replace(".PropertyValue", "");
            parseStr = parseStr.Replace("FunctionsLib.", "");
            parseStr = parseStr.Replace("Double.Parse(", "");
            // A local variable wrapped as "Double.Parse(x)" is left as "x)" by the removals above;
            // this loop drops that ')'.
            for (int i = 0; i < localsVariableList.Count; i++)
            {
                LogicalOperationProperties lopObj = localsVariableList[i] as LogicalOperationProperties;
                string variableName = lopObj.LocalVariable;
                parseStr = parseStr.Replace(variableName + ")", variableName);
            }
            char[] charsString = new char[] { '}' };
            // Cuts the text at the last '}' twice, which removes the last two closing braces and
            // everything after them; the text must hold at least two '}' after the first '{', or
            // Remove(-1) throws.
            for (int index = 0; index < 2; index++)
            {
                indexVal = parseStr.LastIndexOfAny(charsString);
                parseStr = parseStr.Remove(indexVal);
            }
            return parseStr;
        }
    }
}
