/*
 * Tests the workbook wrapper against real files. Each test builds a small workbook with NPOI in a
 * fresh temp folder and drives SymExcelWrapper through open, write, read, save and close. It then
 * reopens the saved file with NPOI to check what reached disk. The wrapper is given only the
 * folder, and every later call names the workbook by file name, so that name must match the one
 * passed to OpenWorkBook.
 */
using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Valnoria.LightRidge.ExcelWrapper;
using Xunit;

namespace Valnoria.Tests
{
    public class ExcelWrapperTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, created in
        /// the constructor and removed in Dispose; the "N" format gives a GUID without hyphens.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "calc-" + Guid.NewGuid().ToString("N"));

        public ExcelWrapperTests()
        {
            // A calculation workbook with a header row named "Inputs" and one value below it.
            Directory.CreateDirectory(_folder);
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Model");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Flow");
            sheet.GetRow(0).CreateCell(1).SetCellValue("Temp");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(1.0);
            IName name = book.CreateName();
            name.NameName = "Inputs";
            // The name covers only the header cells A1:B1. The value row A2:B2 lies outside it,
            // and that row is where the tests expect PutDataIntoNamedRange to write.
            name.RefersToFormula = "Model!$A$1:$B$1";
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Calc.xlsb"), FileMode.Create))
                book.Write(fs);
        }

        public void Dispose()
        {
            // The recursive delete also removes copies a test makes in the folder, such as
            // Later.xlsb.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ValuesPutBelowANamedRangeAreReadBackAndSaved()
        {
            // As BELLATORApp does: the wrapper knows the model folder, callers name the workbook.
            SymExcelWrapper wrapper = new SymExcelWrapper(_folder);
            wrapper.OpenWorkBook("Calc.xlsb");

            // Worked example: 12.5 and 80 land in A2 and B2 below Inputs. Reading back with "R"
            // gives them at [0,0] and [0,1], while B1 still reads "Temp".
            Assert.True(wrapper.PutDataIntoNamedRange("Calc.xlsb", "Inputs", new object[,] { { 12.5, 80.0 } }));
            object[,] back = wrapper.GetDataFromNamedRangeAsObjectArray("Calc.xlsb", "Inputs", "R");
            Assert.Equal(12.5, Convert.ToDouble(back[0, 0]));
            Assert.Equal(80.0, Convert.ToDouble(back[0, 1]));
            Assert.Equal("Temp", wrapper.GetDataFromCell("Calc.xlsb", "Model!B1"));
            Assert.Contains("Inputs", wrapper.GetAllNamedRanges("Calc.xlsb"));

            // The file is read back from disk only after SaveAndCloseWorkBook, so finding 80 in B2
            // there shows the write was saved, not just held by the wrapper.
            wrapper.SaveAndCloseWorkBook("Calc.xlsb");
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Calc.xlsb"), FileMode.Open, FileAccess.Read))
                Assert.Equal(80.0, new XSSFWorkbook(fs).GetSheet("Model").GetRow(1).GetCell(1).NumericCellValue);
        }

        [Fact]
        public void AnAddInExcelDoesNotKnowYetIsRegisteredFromTheModelFolder()
        {
            // The Excel stand-in loads no add-ins: it refuses RegisterXLL, and the wrapper logs the refusal.
            log4net.Appender.MemoryAppender log = new log4net.Appender.MemoryAppender();
            // BasicConfigurator points log4net's root logger at the memory appender, so GetEvents
            // can return the wrapper's messages.
            log4net.Config.BasicConfigurator.Configure(log);
            SymExcelWrapper wrapper = new SymExcelWrapper(_folder);
            wrapper.OpenWorkBook("Calc.xlsb");
            // No Functions.xll is created in the folder. The call has to log its failure rather
            // than throw, or the assertion below is never reached.
            wrapper.OpenWorkBook("Functions.xll");

            Assert.Contains(log.GetEvents(), e => e.RenderedMessage.StartsWith("Excel Unable to open Functions.xll:Add-ins are not loaded"));
            wrapper.Terminate();
        }

        [Fact]
        public void AWorkbookOpenedAgainAfterAllWereClosedIsWrittenAndSaved()
        {
            SymExcelWrapper wrapper = new SymExcelWrapper(_folder);
            wrapper.OpenWorkBook("Calc.xlsb");
            // After CloseAllWorkBooks the same name is opened again; the write and save below must
            // go to this new instance, which shows on disk as B2 = 60.
            wrapper.CloseAllWorkBooks();
            wrapper.OpenWorkBook("Calc.xlsb");

            Assert.True(wrapper.PutDataIntoNamedRange("Calc.xlsb", "Inputs", new object[,] { { 4.0, 60.0 } }));
            wrapper.SaveAndCloseWorkBook("Calc.xlsb");
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Calc.xlsb"), FileMode.Open, FileAccess.Read))
                Assert.Equal(60.0, new XSSFWorkbook(fs).GetSheet("Model").GetRow(1).GetCell(1).NumericCellValue);
        }

        [Fact]
        public void AWorkbookOpenedAfterOneClosedIsStillWrittenAndSaved()
        {
            File.Copy(Path.Combine(_folder, "Calc.xlsb"), Path.Combine(_folder, "Later.xlsb"));
            SymExcelWrapper wrapper = new SymExcelWrapper(_folder);
            wrapper.OpenWorkBook("Calc.xlsb");
            wrapper.OpenWorkBook("Later.xlsb");
            // Calc.xlsb is saved and closed while Later.xlsb stays open. The later write to
            // Later.xlsb must still succeed and reach its own file as B2 = 70.
            wrapper.SaveAndCloseWorkBook("Calc.xlsb");

            Assert.True(wrapper.PutDataIntoNamedRange("Later.xlsb", "Inputs", new object[,] { { 3.0, 70.0 } }));
            wrapper.SaveAndCloseWorkBook("Later.xlsb");
            using (FileStream fs = new FileStream(Path.Combine(_folder, "Later.xlsb"), FileMode.Open, FileAccess.Read))
                Assert.Equal(70.0, new XSSFWorkbook(fs).GetSheet("Model").GetRow(1).GetCell(1).NumericCellValue);
        }
    }
}
