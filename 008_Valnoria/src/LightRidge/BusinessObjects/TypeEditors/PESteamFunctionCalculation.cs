/*
 * Evaluates steam-property formulas by calling the MXSteam methods of MXSTEAMALib with argument
 * values gathered from the model. CalulatePESteamFunction creates the shared MXSteam and MXUom
 * objects on first use and indexes the public MXSteam methods by upper-cased name. It then
 * resolves a formula's method name and hands the matching MethodInfo to EvaluatePESteamFunction,
 * which picks the library call by name. GetParamValues builds the string arguments after
 * SetCurrentValue refreshes each formula parameter through GetCurrentValue and
 * GetCurrentValueInUIUOM; those two read site component properties, group qualifier values or
 * historian data, and the second also converts units. All state is static and shared across calls,
 * and an error caught during evaluation is logged and reaches the caller as "0".
 */
using System;
using System.Reflection;
using MXSTEAMALib;
using System.Collections;
using System.Windows.Forms;
using Valnoria.Utils.MessageLogger;
using Valnoria.Globals;
using Valnoria.LightRidge.BusinessObjects.Utilities;


namespace Valnoria.LightRidge.BusinessObjects.TypeEditors
{
    /// <summary>
    /// Contains methods to handle PESteam Function calculation
    /// </summary>
    public static class PESteamFunctionCalculation
    {
        /// <summary>
        /// Maps each upper-cased MXSteam method name to its MethodInfo. It is filled in
        /// CalulatePESteamFunction when the MXSteam object is first created, and read there to
        /// resolve a formula's method name. Keys are upper-cased so the lookup ignores case, but
        /// the stored MethodInfo keeps the library's own casing, and the switch in
        /// EvaluatePESteamFunction compares against that casing.
        /// </summary>
        static Hashtable peFunctionMethodHash = new Hashtable();
        /// <summary>
        /// Library objects shared by every calculation; a null _mxSteamObj is what makes
        /// CalulatePESteamFunction run its one-time setup.
        /// </summary>
        private static MXSTEAMALib.MXSteam _mxSteamObj;
        private static MXSTEAMALib.MXUom _mxUom;
        /// <summary>
        /// Hold the values returned by the two get_Initialized calls during setup: the UOM result
        /// from passing false, the steam result from passing the UOM object.
        /// </summary>
        private static object _objMXUOM;
        private static object _objMXStm;

        /// <summary>
        /// Called whenever a pesteam function to be calculated
        /// </summary>
        /// <param name="mInfo">Method info</param>
        /// <param name="mxSteamObj">Mxsteam Object</param>
        /// <param name="fParams">LRRPESteamFormulaParams object</param>
        /// <returns></returns>
        public static String EvaluatePESteamFunction(MethodInfo mInfo, MXSTEAMALib.MXSteam mxSteamObj, LRRPESteamFormulaParams fParams)
        {
            // Each case resolves arguments, calls the MXSteam method of the same name and returns
            // the result's text. GetParamValues runs inside each try, so a short argument array
            // ends in the catch just as a library error does. The catch logs the message at INFO
            // level without rethrowing and returns the "Evalution Failed" marker, which
            // CalulatePESteamFunction turns into "0".
            object result = null;
            string[] pVals;

            // Cases are matched against MethodInfo.Name exactly as the library declares it, so
            // they must use that casing. Names beginning with get_ are property getters, which
            // reflection lists as methods. A name with no case falls through to return null.
            switch(mInfo.Name)
            { 
                case "EnthPT":
                    try
                    {
                        // The suffix passed here is upper-cased inside GetParamValues before it is
                        // stripped from parameter names, so its casing here does not matter;
                        // formula parameter names must carry the upper-case form, e.g. ending in
                        // "(ENTHPT)".
                        pVals = GetParamValues(mInfo, fParams, "(ENTHPT)");
                        // Most property calls take four string arguments. pVals is indexed by the
                        // position of the method's declared parameters, not by the order of the
                        // formula's parameters.
                        result = mxSteamObj.EnthPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch(Exception e)
                    {
                         Logger.LogMessage(e.Message,Logger.Level.INFO);
                         return "Evalution Failed";
                    }
                case "EntrPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(EntrPT)");
                        result = mxSteamObj.EntrPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "CpPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(CpPT)");
                        result = mxSteamObj.CpPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "CvPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(CvPT)");
                        result = mxSteamObj.CvPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "DensHP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(DensHP)");
                        result = mxSteamObj.DensHP(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "DensPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(DensPT)");
                        result = mxSteamObj.DensPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "EnthPS":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(EnthPS)");
                        result = mxSteamObj.EnthPS(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "EnthST":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(EnthST)");
                        result = mxSteamObj.EnthST(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "EntrHP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(EntrHP)");
                        result = mxSteamObj.EntrHP(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "QualHP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(QualHP)");
                        result = mxSteamObj.QualHP(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "QualHT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(QualHT)");
                        result = mxSteamObj.QualHT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "QualST":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(QualST)");
                        result = mxSteamObj.QualST(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatEnthPQ":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatEnthPQ)");
                        result = mxSteamObj.SatEnthPQ(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatEnthQT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatEnthQT)");
                        result = mxSteamObj.SatEnthQT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatEntrPQ":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatEntrPQ)");
                        result = mxSteamObj.SatEntrPQ(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatEntrQT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatEntrQT)");
                        result = mxSteamObj.SatEntrQT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatPresT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatPresT)");
                        // SatPresT and SatTempP take three arguments, so only the first three
                        // slots of pVals are read and any further formula parameters are ignored.
                        result = mxSteamObj.SatPresT(pVals[0], pVals[1], pVals[2]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "SatTempP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(SatTempP)");
                        result = mxSteamObj.SatTempP(pVals[0], pVals[1], pVals[2]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "TempHP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(TempHP)");
                        result = mxSteamObj.TempHP(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "TempWSupply":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(TempWSupply)");
                        // TempWSupply takes six arguments, so a formula with fewer than six
                        // parameters throws while the arguments are gathered or indexed. The try
                        // turns that into the failure marker.
                        result = mxSteamObj.TempWSupply(pVals[0], pVals[1], pVals[2], 
                                                        pVals[3], pVals[4], pVals[5]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "ThmCndPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(ThmCndPT)");
                        result = mxSteamObj.ThmCndPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "ThmExpCoefPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(ThmExpCoefPT)");
                        result = mxSteamObj.ThmExpCoefPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "UnitSymbol":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(UnitSymbol)");
                        // UnitSymbol, the get_C* getters and the get_TriplePt* getters each take
                        // two arguments.
                        result = mxSteamObj.UnitSymbol(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "VolHP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(VolHP)");
                        result = mxSteamObj.VolHP(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "VolPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(VolPT)");
                        result = mxSteamObj.VolPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "ZPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(ZPT)");
                        result = mxSteamObj.ZPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_CDens":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_CDens)");
                        result = mxSteamObj.get_CDens(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_CPres":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_CPres)");
                        result = mxSteamObj.get_CPres(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_CTemp":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_CTemp)");
                        result = mxSteamObj.get_CTemp(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_CVol":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_CVol)");
                        result = mxSteamObj.get_CVol(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_TriplePtP":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_TriplePtP)");
                        result = mxSteamObj.get_TriplePtP(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_TriplePtT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(get_TriplePtT)");
                        result = mxSteamObj.get_TriplePtT(pVals[0], pVals[1]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "JTCoefIsoPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(JTCoefIsoPT)");
                        result = mxSteamObj.JTCoefIsoPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "JTCoefPT":
                    try
                    {
                        pVals = GetParamValues(mInfo, fParams, "(JTCoefPT)");
                        result = mxSteamObj.JTCoefPT(pVals[0], pVals[1], pVals[2], pVals[3]);
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_Mw":
                    try
                    {
                        // Mw and Phase are read as properties with no arguments, so GetParamValues
                        // is not called for them and no parameter refresh happens.
                        result = mxSteamObj.Mw;
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                case "get_Phase":
                    try
                    {
                        result = mxSteamObj.Phase;
                        return result.ToString();
                    }
                    catch (Exception e)
                    {
                        Logger.LogMessage(e.Message, Logger.Level.INFO);
                        return "Evalution Failed";
                    }
                    
            }
            // Reached only when the name matches no case. CalulatePESteamFunction returns this
            // null unchanged, because it replaces only the failure marker.
            return null;
        }
        /// <summary>
        /// Gets the parameters of the pesteam function into an array from a LRRPESteamFormulaParams object. 
        /// Replaces the parameters with the current values
        /// </summary>
        /// <param name="minfo">MethodInfo of pesteam function</param>
        /// <param name="fParams">LRRPESteamFormulaParams objec</param>
        /// <param name="replacebleString">Replacable string</param>
        /// <returns></returns>
        public static string[] GetParamValues(MethodInfo minfo, LRRPESteamFormulaParams fParams, string replacebleString)
        {
            // Sized by the formula's parameter count but filled by the position of the method's
            // parameters. A slot stays null when no formula parameter matches its name. A matching
            // method parameter at a position at or past the formula's count throws
            // IndexOutOfRangeException.
            string[] retStr = new string[fParams.Count];
            
            // GetParameters returns parameters in declaration order, which fixes the argument
            // positions used by the calls in EvaluatePESteamFunction.
            ParameterInfo[] pis = minfo.GetParameters();

            //Refresh the current values of the formula params, then match 
            //each parameter of the function called with the param of the same name
            SetCurrentValue(fParams);
                        
            // Every formula parameter is compared with every method parameter; when several
            // formula parameters reduce to the same name, the last one in the collection wins.
            for (int i = 0; i < pis.Length; i++)
            {
                ParameterInfo pi = pis[i];

                foreach (LRRPESteamFormulaParam fParam in fParams)
                {
                    // String.Replace is case-sensitive, so only the upper-case suffix is removed
                    // before the rest is upper-cased. For example, "A(ENTHPT)" with suffix
                    // "(EnthPT)" gives "A". "A(EnthPT)" keeps its suffix and becomes "A(ENTHPT)",
                    // which never equals a plain parameter name.
                    string replacedPName = fParam.ParamName.Replace(replacebleString.ToUpper(), "").ToUpper();

                    if (replacedPName == pi.Name.ToUpper())
                    {
                        // CurrentValue is the model-unit value set by the SetCurrentValue call
                        // above, not the UI-unit value.
                        retStr[i] = fParam.CurrentValue;
                    }
                }
            }

            return retStr;
        }
        /// <summary>
        /// Updates both values of every parameter object in place. The model value is computed
        /// before the UI value, which matters because each getter can fall back on a field the
        /// other writes. With no source ID, a historian parameter's model value is copied from
        /// CurrentValueInUIUOM as it stood before this refresh. With no source ID, the UI value is
        /// copied from the CurrentValue just set.
        /// </summary>
        public static void SetCurrentValue(LRRPESteamFormulaParams localCopyOfPEParams)
        {
            foreach (LRRPESteamFormulaParam fParam in localCopyOfPEParams)
            {
                string cValue = GetCurrentValue(fParam);
                fParam.CurrentValue = cValue;

                string cValueInUI = GetCurrentValueInUIUOM(fParam);
                fParam.CurrentValueInUIUOM = cValueInUI;
            }
        }
        /// <summary>
        /// Gets the value of the bellatorPEFormulaParam based on the parameters that are passed to the function.
        /// </summary>
        /// <param name="bellatorPEFormulaParam">LRRPESteamFormulaParam object</param>
        /// <returns>string</returns>
        public static String GetCurrentValue(LRRPESteamFormulaParam bellatorPEFormulaParam)
        {
            // Chooses the source by comparing the trimmed SourceCollectioName with the full type
            // name that typeof(...).ToString() yields, so the stored name must include the
            // namespace. A parameter with no source ID keeps a value entered elsewhere. Whichever
            // branch runs, a null or blank result becomes "0" at the end; e.g. a site property
            // missing from the model yields "0".
            string cValue = "";
            //Check to see which collection the source object belongs to 

            if (bellatorPEFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
            {
                //It's an unknown value...Use the currentvalue as is
                if (bellatorPEFormulaParam.SourceOBJID == null || bellatorPEFormulaParam.SourceOBJID.Trim() == "")
                {
                    cValue = bellatorPEFormulaParam.CurrentValue;
                }
                else
                {
                    // The property is looked up twice: once to test for null and once to read the
                    // value for the parameter's mode. If it is not found, cValue stays empty and
                    // later becomes "0".
                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorPEFormulaParam.SourceOBJID) != null)
                        cValue = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorPEFormulaParam.SourceOBJID).GetValueForPropertyMode(bellatorPEFormulaParam.ModeID);
                }
            }
            else if (bellatorPEFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
            {
                if (bellatorPEFormulaParam.SourceOBJID == null || bellatorPEFormulaParam.SourceOBJID.Trim() == "")
                {
                    cValue = bellatorPEFormulaParam.CurrentValue;
                }
                else
                {
                    if (BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorPEFormulaParam.SourceOBJID) != null)
                    {
                        // When the parameter names a lookup qualifier, its QualifierID is resolved
                        // through ChildModel's qualifier list and used as a key for the qualifier
                        // value; otherwise an empty ID is passed.
                        string lookUpID = "";
                        if (bellatorPEFormulaParam.SourceLookUpQualifierID != null &&
                           bellatorPEFormulaParam.SourceLookUpQualifierID != "")
                            lookUpID = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorPEFormulaParam.SourceLookUpQualifierID).QualifierID;

                        // The qualifier value is selected by group property ID, lookup property
                        // ID, qualifier ID and mode; a null result leaves cValue empty, which ends
                        // as "0".
                        BELLATORSiteGroupPropertyQualifierValue bellatorSitePropQualifierValue = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorPEFormulaParam.SourceOBJID).GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(bellatorPEFormulaParam.SourceOBJID, bellatorPEFormulaParam.SourceLookUpPropertyID, lookUpID, bellatorPEFormulaParam.ModeID);
                        if (bellatorSitePropQualifierValue != null)
                        {
                            cValue = bellatorSitePropQualifierValue.PropertyValue;
                        }
                    }
                }
            }
            else if (bellatorPEFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORHistData).ToString())
            {
                if (bellatorPEFormulaParam.SourceOBJID == null || bellatorPEFormulaParam.SourceOBJID.Trim() == "")
                {
                    // A historian parameter with no tag ID falls back on its UI-unit value, not
                    // its model value; during SetCurrentValue this is the UI value from the
                    // previous refresh.
                    cValue = bellatorPEFormulaParam.CurrentValueInUIUOM;
                }
                else
                {
                    BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
                    // The source ID is used as the historian tag UID, and the model value is the
                    // tag's InterfaceValue as stored; this method does no unit conversion.
                    BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorPEFormulaParam.SourceOBJID);
                    cValue = bellatorHistData.InterfaceValue;
                }
            }
            //the current value is unknown. it may have come from elsewhere. 
            //Use it is as it is
            else
            {
                cValue = bellatorPEFormulaParam.CurrentValue;
            }

            // A parameter with no value therefore reaches the steam library as "0" rather than as
            // an empty string.
            if (cValue == null || cValue.Trim() == "") cValue = "0";
            return cValue;
        }
        /// <summary>
        /// Represents an interface to MXSteam objec in MXSTEAMA Library
        /// </summary>
        public static MXSTEAMALib.MXSteam MXSteamObj
        {
            // A null value here is what triggers setup in CalulatePESteamFunction; assigning a
            // non-null object beforehand skips the whole creation block, including the building of
            // the method table.
            get { return _mxSteamObj; }
            set { _mxSteamObj = value; }
        }

        /// <summary>
        /// Represents an interface to MXUOM object in MXSTEAMA Library
        /// </summary>
        public static MXSTEAMALib.MXUom MXUOMObj
        {
            get { return _mxUom; }
            set { _mxUom = value; }
        }
        /// <summary>
        /// Holds what MXUOMObj.get_Initialized(false) returns during setup.
        /// </summary>
        public static object ObjctMXUOM
        {
            get { return _objMXUOM; }
            set { _objMXUOM = value; }
        }
        /// <summary>
        /// Represents an interface to the "Steam" class in MXSTEAMA library
        /// </summary>
        public static object ObjectMXSteam
        {
            // Holds what MXSteamObj.get_Initialized returns when given the UOM object during
            // setup.
            get { return _objMXStm; }
            set { _objMXStm = value; }
        }
        /// <summary>
        /// Primary entry point for the calculation in this calculation engine.
        /// </summary>
        /// <param name="fParam">Formula parameter whose pesteam formula is to be calculated.</param>
        /// <returns>string</returns>
        public static string CalulatePESteamFunction(BELLATORFormulaParam fParam)
        {
            //get the pesteam object and get the methods of the mxsteamalib
            //Add the methods to the hashtable
            if (MXSteamObj == null)
            {
                // The UOM object is created and initialised before the steam object, because the
                // steam object's get_Initialized takes the UOM object as its argument.
                MXSteamObj = new MXSTEAMALib.MXSteamClass();
                MXUOMObj = new MXSTEAMALib.MXUomClass();
                ObjctMXUOM = MXUOMObj.get_Initialized(false);
                ObjectMXSteam = MXSteamObj.get_Initialized(MXUOMObj);
                // Lists only public instance methods declared on the concrete class; these include
                // the get_ accessors of its properties.
                MethodInfo[] mInfos = MXSteamObj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                foreach (MethodInfo mi in mInfos)
                {
                    // Licensing, operating-curve adjustment, warning and a few metadata getters
                    // are left out, so formulas naming them find no entry in the table. get_Mw and
                    // get_Phase stay in and are handled in EvaluatePESteamFunction.
                    if (mi.Name.ToString() != "KillLicense"
                        && mi.Name.ToString() != "License"
                        && mi.Name.ToString() != "OperCurveAdjust1Var"
                        && mi.Name.ToString() != "OperCurveAdjust2VarW"
                        && mi.Name.ToString() != "OperCurveAdjust2VarY"
                        && mi.Name.ToString() != "OperCurveAdjust3VarWZ"
                        && mi.Name.ToString() != "OperCurveAdjust3VarY"
                        && mi.Name.ToString() != "Warning"
                        && mi.Name.ToString() != "get_Properties"
                        && mi.Name.ToString() != "get_Initialized"
                        && mi.Name.ToString() != "get_LastError"
                        && mi.Name.ToString() != "get_Version"
                        && mi.Name.ToString() != "get__NewPropertiesEnum")
                    {
                        // Overloads share a name, so only the first MethodInfo listed for each
                        // upper-cased name is kept.
                        if (!peFunctionMethodHash.Contains(mi.Name.ToUpper()))
                        {
                            peFunctionMethodHash.Add(mi.Name.ToUpper(), mi);
                        }
                    }
                }
            }


            string calculatedValue = "";
            
            //Get the local copy of PEFormulaParams
            LRRPESteamFormula pesteamFact = BELLATORModel.PESteamFormulaObj.GetFormulaObjFromID(fParam.PESteamFormulaID);
            // The formula is found by the parameter's PESteamFormulaID. Its Params collection is
            // the one that SetCurrentValue updates and GetParamValues reads.
            LRRPESteamFormulaParams localCopyOfPEParams = pesteamFact.Params;
            // Only the name at the start of the expression is used; e.g. "EnthPT(...)" selects
            // ENTHPT. The argument values come from the parameter collection, not from the text
            // inside the parentheses.
            string strExpression = pesteamFact.Expression;
            // The method name is everything before the first '('; it is upper-cased to match the
            // hash keys, which are stored upper-cased, so the lookup ignores the name's case.
            string[] splitParams = strExpression.Split('(');
            string methodName = splitParams[0].ToUpper();
            // The as-cast gives null when the table has no entry for the name.
            MethodInfo mInfo = peFunctionMethodHash[methodName] as MethodInfo;

            calculatedValue = EvaluatePESteamFunction(mInfo, MXSteamObj, localCopyOfPEParams);
            // A caught error reaches the caller as "0". The null returned for a name with no case
            // is not replaced.
            if (calculatedValue == "Evalution Failed")
            {
                calculatedValue = "0";
            }
            return calculatedValue;
        }
       
        /// <summary>
        /// Gets the value of the bellatorFormulaParam in the user interface unit of measure.
        /// </summary>
        /// <param name="bellatorFormulaParam">LRRPESteamFormulaParam object</param>
        /// <returns>string</returns>
        public static String GetCurrentValueInUIUOM(LRRPESteamFormulaParam bellatorFormulaParam)
        {
            // Uses the same source dispatch as GetCurrentValue but converts the value to the unit
            // shown in the user interface. As a side effect it records that unit in the
            // parameter's UIUOM. When no source or no model entry applies, UIUOM is left as it
            // was, and a blank result again becomes "0".
            string cValue = "";
            //Check to see which collection the source object belongs to 

            if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteComponentPropertyValue).ToString())
            {
                //It's an unknown value...Use the currentvalue as is
                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                {
                    cValue = bellatorFormulaParam.CurrentValue;
                }
                else
                {
                    if (BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                    {
                        BELLATORSiteComponentProperty sProperty = BELLATORModel.SiteComponentPropertiesObj.GetSiteCompPropFromID(bellatorFormulaParam.SourceOBJID);
                        BELLATORSiteComponentPropertyValue siteCompPropValue = sProperty.GetValueObjectForPropertyMode(bellatorFormulaParam.ModeID);
                        if (siteCompPropValue != null)
                        {
                            // Converts the stored value from the value's own unit to the
                            // property's UI unit and saves that UI unit. A mode with no value
                            // object leaves cValue empty.
                            cValue = siteCompPropValue.GetPropertyValueForUOM(siteCompPropValue.GetUOMID(), sProperty.GetUIUOMID(), siteCompPropValue.PropertyValue);
                            bellatorFormulaParam.UIUOM = sProperty.GetUIUOMID();
                        }
                    }
                }
            }
            else if (bellatorFormulaParam.SourceCollectioName.Trim() == typeof(BELLATORSiteGroupPropertyQualifierValue).ToString())
            {
                if (bellatorFormulaParam.SourceOBJID == null || bellatorFormulaParam.SourceOBJID.Trim() == "")
                {
                    cValue = bellatorFormulaParam.CurrentValue;
                }
                else
                {
                    if (BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID) != null)
                    {
                        string lookUpID = "";
                        if (bellatorFormulaParam.SourceLookUpQualifierID != null &&
                           bellatorFormulaParam.SourceLookUpQualifierID != "")
                            lookUpID = BELLATORModel.ChildModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(bellatorFormulaParam.SourceLookUpQualifierID).QualifierID;

                        BELLATORSiteGroupPropertyQualifierValue bellatorSitePropQualifierValue = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorFormulaParam.SourceOBJID).GroupPptiesQualifierValues.GetQualifierValueObjectForPropertyMode(bellatorFormulaParam.SourceOBJID, bellatorFormulaParam.SourceLookUpPropertyID, lookUpID, bellatorFormulaParam.ModeID);
                        if (bellatorSitePropQualifierValue != null)
                        {
                            // The qualifier value's own LookUpQualifierID is resolved through
                            // BELLATORModel.LookUpQualifiers, not the ChildModel list used for the
                            // source qualifier above. A qualifier that is found supplies the unit
                            // type.
                            string lookUpQualifierID = bellatorSitePropQualifierValue.LookUpQualifierID;
                            BELLATORLookUpQualifier bellatorLookUpQualifier = BELLATORModel.LookUpQualifiers.getLookUpQualifierForLkupQualifierID(lookUpQualifierID);
                            if (bellatorLookUpQualifier != null)
                            {
                                string UOMTypeID = bellatorLookUpQualifier.UOMTypeID;

                                BELLATORMeasurementSystemDefinitions bellatorMeasSysDef = BELLATORModel.ChildModel.MeasSysDef;
                                // The UI unit is the locale unit for that unit type in the
                                // project's user-interface measurement system.
                                string strUIUOM = bellatorMeasSysDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, UOMTypeID);

                                cValue = ConvertUOM(bellatorSitePropQualifierValue.GetUOMID(), strUIUOM,
                                 bellatorSitePropQualifierValue.PropertyValue);
                                bellatorFormulaParam.UIUOM = strUIUOM;
                            }
                            else
                            {
                                // Without a qualifier, the unit type comes from the property type
                                // of the value's group property. If either is missing, cValue
                                // stays empty and becomes "0".
                                BELLATORSiteComponentGroupProperty sProperty = BELLATORModel.SiteComponentGroupPropertiesObj.GetSiteCompGroupPropFromID(bellatorSitePropQualifierValue.GroupPropertyID);
                                if (sProperty != null)
                                {
                                    string propertyID = sProperty.PropertyID;
                                    BELLATORPropertyType prop = BELLATORModel.ChildModel.PropertyTypes.getPropertyTypeForID(propertyID);
                                    if (prop != null)
                                    {
                                        BELLATORMeasurementSystemDefinitions bellatorMeasSysDef = BELLATORModel.ChildModel.MeasSysDef;
                                        string strUIUOM = bellatorMeasSysDef.GetLocaleUOM(BELLATORModel.ChildModel.BELLATORProjConfigObj.MeasurementSystemUserInterfaceID, prop.UOMTypeID);

                                        cValue = ConvertUOM(bellatorSitePropQualifierValue.GetUOMID(), strUIUOM,
                                         bellatorSitePropQualifierValue.PropertyValue);
                                        bellatorFormulaParam.UIUOM = strUIUOM;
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
                    cValue = bellatorFormulaParam.CurrentValue;
                }
                else
                {
                    BELLATORHistDatas bellatorHistDatas = BELLATORModel.HistDatas;
                    BELLATORHistData bellatorHistData = bellatorHistDatas.GetHistDataFromHistTagUID(bellatorFormulaParam.SourceOBJID);
                    // Historian data is converted from the tag's model unit to its interface unit,
                    // and the interface unit becomes the parameter's UIUOM.
                    string fromUOMID = bellatorHistData.ModelUOM;
                    string newUOMID = bellatorHistData.InterfaceUnits;

                    cValue = ConvertUOM(fromUOMID, newUOMID, bellatorHistData.InterfaceValue);
                    bellatorFormulaParam.UIUOM = newUOMID;
                }
            }
            //the current value is unknown. it may have come from elsewhere. 
            //Use it is as it is
            else
            {
                cValue = bellatorFormulaParam.CurrentValue;
            }

            if (cValue == null || cValue.Trim() == "") cValue = "0";
            return cValue;
        }
        /// <summary>
        /// Returns the value unchanged when both unit IDs are equal, including when both are null.
        /// It converts through UOMConversionUtility only when both IDs are non-empty and differ. An
        /// empty value, or differing IDs where one is empty, returns "", which the callers turn
        /// into "0"; e.g. from "" to "X" with value "5" gives "" and finally "0".
        /// </summary>
        private static string ConvertUOM(string fromUOMID, string newUOMID, string currentValue)
        {
            string ret = "";
            if (currentValue != null && currentValue != "")
            {
                if (fromUOMID == newUOMID)
                {
                    ret = currentValue;

                }
                else
                {
                    if (fromUOMID != null && fromUOMID != "" &&
                        newUOMID != null && newUOMID != "")
                    {
                        ret = UOMConversionUtility.ConvertUOM(fromUOMID, newUOMID, currentValue, null);
                    }

                }
            }
            return ret;
        }


    }




}
