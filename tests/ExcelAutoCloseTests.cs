/*
 * Checks a built ExcelAutoClose.exe from outside, run under mono with an EXCEL process id. While
 * the host runs, it must keep waiting and leave EXCEL alive. Once no host is left, it must exit
 * and end EXCEL. Each instance has its own temp folder for the renamed copies, and finally blocks
 * kill whatever still runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Valnoria.Tests
{
    // ExcelAutoClose finds processes by name: EXCEL is a copy of `sleep` under that name, the host
    // is the real ApplicationManager started as the README says, through the runtime named after it.
    public class ExcelAutoCloseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "eac-" + Guid.NewGuid().ToString("N"));

        public ExcelAutoCloseTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        private Process StartNamed(string name)
        {
            string path = Path.Combine(_dir, name);
            // The copy's file name becomes the process name, so StartNamed("EXCEL") gives a
            // process named EXCEL.
            File.Copy("/bin/sleep", path);
            File.SetAttributes(path, FileAttributes.Normal);
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            // Sleeping 300 s outlasts every wait below, so EXCEL ends only when something kills
            // it.
            return Process.Start(new ProcessStartInfo(path, "300") { UseShellExecute = false });
        }

        private Process StartAutoClose(int excelPid)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAutoClose.exe");
            return Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + excelPid) { UseShellExecute = false });
        }

        private static Process StartApplicationManager()
        {
            // Walks up from the test output folder to the one holding Valnoria.sln.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Valnoria.sln"))) dir = Path.GetDirectoryName(dir);
            dir = Path.Combine(dir, "015_ValnoriaLightRidge", "bin", "Debug");
            return Process.Start(new ProcessStartInfo(Path.Combine(dir, "Valnoria.LightRidge.ApplicationManager"),
                "Valnoria.LightRidge.ApplicationManager.exe") { UseShellExecute = false, WorkingDirectory = dir });
        }

        [Fact]
        public void WaitsForTheHostAndThenEndsExcel()
        {
            Process host = StartApplicationManager();
            Process excel = StartNamed("EXCEL");
            Process autoClose = null;
            try
            {
                // Polls up to 100 times, 100 ms apart (about 10 s), until the host is listed by
                // name under its own id or has already exited.
                for (int i = 0; i < 100 && !host.HasExited && !Array.Exists(Process.GetProcessesByName("Valnoria.LightRidge.ApplicationManager"), p => p.Id == host.Id); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.False(host.HasExited);
                autoClose = StartAutoClose(excel.Id);
                // False means that after 8 s with the host alive, ExcelAutoClose has still not
                // exited.
                Assert.False(autoClose.WaitForExit(8000));
                Assert.False(excel.HasExited);

                // Killing the host is what ExcelAutoClose must react to within 15 s, and EXCEL
                // must then be gone within 5 s more.
                host.Kill();
                Assert.True(autoClose.WaitForExit(15000));
                Assert.True(excel.WaitForExit(5000));
            }
            finally
            {
                // autoClose is still null if a step fails before it is started, hence the null
                // check.
                foreach (Process p in new[] { host, excel, autoClose }) { try { if (p != null && !p.HasExited) p.Kill(); } catch { } }
            }
        }

        [Fact]
        public void EndsExcelAtOnceWhenNoHostRuns()
        {
            Process excel = StartNamed("EXCEL");
            Process autoClose = StartAutoClose(excel.Id);
            try
            {
                Assert.True(autoClose.WaitForExit(10000));
                Assert.True(excel.WaitForExit(5000));
            }
            finally
            {
                foreach (Process p in new[] { excel, autoClose }) { try { if (!p.HasExited) p.Kill(); } catch { } }
            }
        }
    }
}
