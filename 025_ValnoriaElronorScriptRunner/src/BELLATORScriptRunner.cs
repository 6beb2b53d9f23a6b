using System;
using System.Collections;
using Valnoria.Scripting;

namespace Valnoria.Elronor.ScriptRunner
{
    /// <summary>
    /// Entry Point for Scriptcode Execution
    /// </summary>
    public class BELLATORScriptRunner : MarshalByRefObject
    {
        //-------------------------------------------------------



        /// <summary>
        /// Initializes the lifetime service.
        /// This makes the instance eternal, and avoids using tickets
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoting lease no expiry, so the object lives as long as
            // its application domain and clients never have to renew it.
            return null;
        }

        /// <summary>
        /// Functioncall 
        /// </summary>
        /// <param name="paramNames"></param>
        /// <param name="paramValues"></param>
        /// <param name="script"></param>
        /// <returns></returns>
        public object Execute(string[] paramNames, object[] paramValues, string script)
        {

            //-------------------------------------------------------
            VsaScriptingHost host = null;
            try
            {
                //Hier werden Exception gefangen!
                object returnvalue = null;


                //
                // Erstmal das Scripting Zeugs fuer VBASIC Script
                //
                //Eindeutiger VsaHostingName
                string hostname = "MyScriptingHost";
                // A fresh GUID per call gives every host its own context id, so two calls never
                // share one.
                string contextId = string.Format("{0}://{1}", hostname, Guid.NewGuid().ToString());

                host = new VsaScriptingHost(VsaScriptingLanguages.VBASIC, "MyScriptingHost", contextId, @"Scripting", true);
                bool ouptut_result = false;


                //Ein kleiner Unterschied, wenn wir ein Script ohne "return" ausfuehren koennen, 
                //duerfen keine Argumente an Skripp uebergeben werden,
                //auch Keinen Ruckgabewert intialisieren

                Hashtable globalParams = new Hashtable();

                String valuestring = null;

                // Only the length of paramNames is checked; the loop walks paramValues, so
                // paramNames must be at least as long or indexing throws.
                if (paramNames != null && paramValues != null && paramNames.Length > 0)
                {

                    for (int i = 0; i < paramValues.Length; i++)
                    {
                        string paraname = paramNames[i];
                        object paravalue = paramValues[i];
                        valuestring = null;

                        // Types are matched by full name, so a renamed or moved class falls
                        // through and leaves valuestring null.
                        if (paramValues[i].GetType().ToString() == "Valnoria.Elronor.ScriptRunner.BELLATORPropertyValueTransferObject")
                        {
                            
                            if (paraname == "RESULT")
                            {

                                BELLATORPropertyValueTransferObject resultTransfer = paramValues[i] as BELLATORPropertyValueTransferObject ;
                                // Reads the property named by PropertyName through reflection; a
                                // null value becomes an empty string, so the skip test below
                                // catches it.
                                valuestring =  (resultTransfer.GetType().GetProperty(resultTransfer.PropertyName).GetValue(resultTransfer,null) == null ? "" : resultTransfer.GetType().GetProperty(resultTransfer.PropertyName).GetValue(resultTransfer,null).ToString());
                            }
                            else
                            {
                                valuestring = ((BELLATORPropertyValueTransferObject)paramValues[i]).PropertyValue;
                            }
                        }
                        else if (paramValues[i].GetType().ToString() == "Valnoria.Elronor.ScriptRunner.BELLATORHistDataTransferObject")
                        {
                            valuestring = ((BELLATORHistDataTransferObject)paramValues[i]).InterfaceValue;
                        }
                        else if (paramValues[i].GetType().ToString() == "Valnoria.Elronor.ScriptRunner.BELLATORConstantTransferObject")
                        {
                            valuestring = ((BELLATORConstantTransferObject)paramValues[i]).Value ;
                        }



                        // An empty, blank or "n/a" RESULT ends the call with null before anything
                        // is compiled or run.
                        if (paraname == "RESULT")
                        {
                            //Argumente, die hier dran haengen sind immer:  PropertyValue, Interface und komplette Item Objekte
                            if (valuestring == null || valuestring.Trim() == "" || valuestring.ToString() == "n/a")
                            {
                                //Wenn hier nichts aendern -> return null 
                                return null;
                            }

                            

                            // Only RESULT is put into the hashtable; without it globalParams stays empty and
                            // the script is never compiled or run.
                            host.CreateGlobalItem(paraname, paravalue, ouptut_result);
                            globalParams.Add(paraname, paravalue);
                        }
                        else
                        {
                            host.CreateGlobalItem(paraname, paravalue, ouptut_result);
                            // The value handed back is the last non-RESULT parameter, not anything
                            // the script computes.
                            returnvalue = paravalue;
                        }
                    }

                }

                //-------------------------------------------------------
                //Argumente im Skript benutzen
                if (globalParams.Count > 0)
                {
                    // The script reaches the RESULT parameter either as a global of its own name
                    // or through GLOBALPARAMS.
                    host.CreateGlobalItem("GLOBALPARAMS", globalParams, ouptut_result);


                    //
                    // Jetzt das eigentlich script compilen
                    //
                    host.Compile(script);


                    //
                    // Script ausfuehren
                    //
                    host.Run();

                    //
                    // Zugriff auf das Scripting VS ensorgen...
                    //
                    host.Dispose();
                    host = null;
                }

                // When no RESULT was given, no script runs but the last parameter value is still
                // returned.
                return returnvalue;
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (host != null)
                {
                    host.Dispose();
                }
            }


        }
    }
}
