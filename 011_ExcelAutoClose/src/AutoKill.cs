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
            int main = -1;

            while (true)
            {

                bool alive = true;
                Process[] working = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor");
                // The first host process seen fixes main; later passes treat a different Id as a
                // restart and leave alive true.
                if ((working.Length > 0)) { if (main == -1) { main = working[0].Id; } if (main == working[0].Id) { alive = false; } }
                else
                {

                    // These names are checked only when the main executable has none running; any
                    // one matching main keeps the loop going.
                    working = Process.GetProcessesByName("Valnoria.LightRidge.PEAdvisor.vshost");
                    if ((working.Length > 0)) { if (main == -1) { main = working[0].Id; } if (main == working[0].Id) { alive = false; } }

                    working = Process.GetProcessesByName("Valnoria.LightRidge.ApplicationManager.vshost");
                    if ((working.Length > 0)) { if (main == -1) { main = working[0].Id; } if (main == working[0].Id) { alive = false; } }
                    working = Process.GetProcessesByName("Valnoria.LightRidge.ApplicationManager");
                    if ((working.Length > 0)) { if (main == -1) { main = working[0].Id; } if (main == working[0].Id) { alive = false; } }

                }
                // True here means no host matched main, including when none ran on the first pass,
                // so the kill happens immediately.
                if (alive == true)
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
