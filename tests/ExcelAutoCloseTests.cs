using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Valnoria.Tests
{
    // ExcelAutoClose finds processes by name, so each test starts copies of `sleep` under the
    // names it looks for: EXCEL, and the PEAdvisor host.
    public class ExcelAutoCloseTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "eac-" + Guid.NewGuid().ToString("N"));

        public ExcelAutoCloseTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        private Process StartNamed(string name)
        {
            string path = Path.Combine(_dir, name);
            File.Copy("/bin/sleep", path);
            File.SetAttributes(path, FileAttributes.Normal);
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return Process.Start(new ProcessStartInfo(path, "300") { UseShellExecute = false });
        }

        private Process StartAutoClose(int excelPid)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAutoClose.exe");
            return Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + excelPid) { UseShellExecute = false });
        }

        [Fact]
        public void WaitsForTheHostAndThenEndsExcel()
        {
            Process host = StartNamed("Valnoria.LightRidge.PEAdvisor");
            Process excel = StartNamed("EXCEL");
            Process autoClose = StartAutoClose(excel.Id);
            try
            {
                Assert.False(autoClose.WaitForExit(3000));
                Assert.False(excel.HasExited);

                host.Kill();
                Assert.True(autoClose.WaitForExit(15000));
                Assert.True(excel.WaitForExit(5000));
            }
            finally
            {
                foreach (Process p in new[] { host, excel, autoClose }) { try { if (!p.HasExited) p.Kill(); } catch { } }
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
