using System;
using System.Threading;
using System.Diagnostics;

namespace ExcelAutoClose
{
    internal class AutoKill
    {
        [STAThread]
        static void Main(string[] args)
        {

            int pid = Int32.Parse(args[0]);
            int hostId = -1;

            while (true)
            {

                bool hostGone = true;
                Process[] working = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor");
                // The first host process seen fixes hostId; later passes treat a different Id as a
                // restart and leave hostGone true.
                if ((working.Length > 0)) { if (hostId == -1) { hostId = working[0].Id; } if (hostId == working[0].Id) { hostGone = false; } }
                else
                {

                    // These names are checked only when the main executable has none running; any
                    // one matching hostId keeps the loop going.
                    working = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor.vshost");
                    if ((working.Length > 0)) { if (hostId == -1) { hostId = working[0].Id; } if (hostId == working[0].Id) { hostGone = false; } }

                    working = Process.GetProcessesByName("Valnoria.LightRidge.ApplicationManager.vshost");
                    if ((working.Length > 0)) { if (hostId == -1) { hostId = working[0].Id; } if (hostId == working[0].Id) { hostGone = false; } }
                    working = Process.GetProcessesByName("Valnoria.LightRidge.ApplicationManager");
                    if ((working.Length > 0)) { if (hostId == -1) { hostId = working[0].Id; } if (hostId == working[0].Id) { hostGone = false; } }

                }
                // True here means no host matched hostId, including when none ran on the first pass,
                // so the kill happens immediately.
                if (hostGone == true)
                {
                    Process[] excel = Process.GetProcessesByName("EXCEL");
                    foreach (Process worker in excel)
                    {
                        // Only an EXCEL process with the given id is killed; if none exists, the
                        // helper simply exits.
                        if (worker.Id == pid)
                        {
                            worker.Kill();
                            break;
                        }
                    }
                    return;
                }
                Thread.Sleep(TimeSpan.FromSeconds(5));
            }
        }
    }
}
