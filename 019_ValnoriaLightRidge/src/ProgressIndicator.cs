/*
 * Starts and stops an external ProgressIndicator.exe from the application path, passing the
 * message in quotes as one argument. One static Process handle is shared, so each show replaces it
 * and ending kills only the latest one.
 */
using System;
using System.Diagnostics;
using Valnoria.Utils.MessageLogger;

namespace Valnoria.LightRidge
{
    /// <summary>
    /// Progress indicator
    /// </summary>   
    public class ProgressIndicator
    {
        private static System.Diagnostics.Process p1;

        
        internal static void ShowProgressIndicator(string screenName,string AppPath)
        {
            // Prepare child processor using default processinfo.

            p1 = new System.Diagnostics.Process();


            p1.StartInfo.WorkingDirectory = AppPath;
            p1.StartInfo.FileName = "ProgressIndicator.exe";
            p1.StartInfo.Arguments = "\""+screenName+"\"";

            p1.Start();

            p1.Refresh();
        }

        internal static void EndProgressIndicator()
        {
            try
            {
                
                // Fails, and is only logged, when no window was shown or the process has already
                // exited.
                p1.Kill();
               
            }
            catch (Exception ex)
            {
                Logger.LogMessage(typeof(ProgressIndicator),ex.Message,Logger.Level.Critical);
                

            }

        }

    }
}
