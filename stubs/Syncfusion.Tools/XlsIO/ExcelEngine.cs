// Stand-in for Syncfusion's spreadsheet package (Syncfusion.XlsIO): workbooks, worksheets and cell ranges
// that read and write real .xlsx and .xls files by handing on to NPOI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NpoiWorkbook = NPOI.SS.UserModel.IWorkbook;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Workbooks kept in memory by NPOI: the application records every workbook it creates or
    /// opens, and the sheet and cell objects are thin wrappers built anew on each access. A new
    /// workbook counts as unsaved, an opened one as saved, and any cell or row-height write marks
    /// it unsaved until SaveAs succeeds. Disposing the engine forgets all workbooks and throws when
    /// one was unsaved and ThrowNotSavedOnDestroy is set. SaveAs picks .xls or .xlsx by the file
    /// extension, and switching between them rebuilds the workbook from cell values and row heights
    /// alone, so formulas become their cached results and styles and column widths are dropped.
    /// </summary>
    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        /// <summary>A new workbook with one empty sheet.</summary>
        IWorkbook Add();

        /// <summary>The workbook in the file, to change and save.</summary>
        IWorkbook Add(string fileName);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        void SaveAs(string fileName);
    }

    public interface IWorksheets : IEnumerable
    {
        IWorksheet this[int index] { get; }
    }

    public interface IWorksheet
    {
        /// <summary>The used rows, from the first row to the last that holds anything.</summary>
        IRange[] Rows { get; }

        IRanges Range { get; }
    }

    /// <summary>Cells of a sheet by row and column, both counted from 1.</summary>
    public interface IRanges
    {
        IRange this[int row, int column] { get; }
    }

    public interface IRange
    {
        /// <summary>The cell's value: a string, a double, a bool, or null when empty.</summary>
        object Value2 { get; set; }

        /// <summary>Height of the range's row in points.</summary>
        double RowHeight { get; set; }
    }

    /// <summary>Starts the spreadsheet engine; Excel holds its workbooks.</summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application application = new Application();

        public IApplication Excel
        {
            get { return application; }
        }

        /// <summary>Whether disposing the engine with unsaved workbooks throws.</summary>
        public bool ThrowNotSavedOnDestroy { get; set; } = true;

        public void Dispose()
        {
            bool unsaved = false;
            foreach (Workbook book in application.Books)
                unsaved |= book.Dirty;
            application.Books.Clear();
            if (unsaved && ThrowNotSavedOnDestroy)
                throw new InvalidOperationException("A workbook was not saved before the engine was disposed.");
        }
    }

    internal class Application : IApplication, IWorkbooks
    {
        internal readonly List<Workbook> Books = new List<Workbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Add()
        {
            XSSFWorkbook book = new XSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Keep(new Workbook(book));
        }

        public IWorkbook Add(string fileName)
        {
            NpoiWorkbook book;
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    book = WorkbookFactory.Create(stream);
            }
            catch (IOException ex) when (Workbook.IsSharingViolation(ex))
            {
                throw new ExternalException(ex.Message, -2147287008);
            }
            if (book.NumberOfSheets == 0)
                book.CreateSheet("Sheet1");
            Workbook opened = new Workbook(book);
            opened.Dirty = false;
            return Keep(opened);
        }

        private Workbook Keep(Workbook book)
        {
            Books.Add(book);
            return book;
        }

    }

    internal class Workbook : IWorkbook, IWorksheets
    {
        private NpoiWorkbook book;

        internal Workbook(NpoiWorkbook book)
        {
            this.book = book;
            Dirty = true;
        }

        internal bool Dirty { get; set; }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet this[int index]
        {
            get { return new Worksheet(this, book.GetSheetAt(index)); }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < book.NumberOfSheets; i++)
                yield return this[i];
        }

        /// <summary>Writes the workbook as .xls when the name ends so, else as .xlsx.</summary>
        public void SaveAs(string fileName)
        {
            bool wantXls = string.Equals(Path.GetExtension(fileName), ".xls", StringComparison.OrdinalIgnoreCase);
            if (wantXls != (book is HSSFWorkbook))
                book = Convert(book, wantXls ? (NpoiWorkbook)new HSSFWorkbook() : new XSSFWorkbook());
            try
            {
                using (MemoryStream buffer = new MemoryStream())
                {
                    book.Write(buffer);
                    File.WriteAllBytes(fileName, buffer.ToArray());
                }
            }
            catch (IOException ex) when (IsSharingViolation(ex))
            {
                throw new ExternalException(ex.Message, -2147287007);
            }
            Dirty = false;
        }

        internal void Touch()
        {
            Dirty = true;
        }

        internal static bool IsSharingViolation(IOException ex)
        {
            int code = ex.HResult & 0xFFFF;
            return code == 32 || code == 33;
        }

        /// <summary>Copies each sheet's cell values and row heights into a workbook of the other file kind.</summary>
        private static NpoiWorkbook Convert(NpoiWorkbook source, NpoiWorkbook target)
        {
            for (int s = 0; s < source.NumberOfSheets; s++)
            {
                ISheet from = source.GetSheetAt(s);
                ISheet to = target.CreateSheet(from.SheetName);
                for (int r = from.FirstRowNum; r <= from.LastRowNum; r++)
                {
                    IRow row = from.GetRow(r);
                    if (row == null)
                        continue;
                    IRow copy = to.CreateRow(r);
                    if (row.IsFormatted || row.Height != from.DefaultRowHeight)
                        copy.HeightInPoints = row.HeightInPoints;
                    foreach (ICell cell in row.Cells)
                        Cells.Set(copy.CreateCell(cell.ColumnIndex), Cells.Get(cell));
                }
            }
            return target;
        }
    }

    internal class Worksheet : IWorksheet, IRanges
    {
        private readonly Workbook workbook;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            Sheet = sheet;
        }

        public IRange[] Rows
        {
            get
            {
                if (Sheet.PhysicalNumberOfRows == 0)
                    return new IRange[0];
                IRange[] rows = new IRange[Sheet.LastRowNum + 1];
                for (int r = 0; r < rows.Length; r++)
                    rows[r] = new Range(workbook, this, r + 1, 1);
                return rows;
            }
        }

        public IRanges Range
        {
            get { return this; }
        }

        public IRange this[int row, int column]
        {
            get
            {
                if (row < 1 || column < 1)
                    throw new ArgumentOutOfRangeException(row < 1 ? "row" : "column", "Rows and columns are counted from 1.");
                return new Range(workbook, this, row, column);
            }
        }
    }

    internal class Range : IRange
    {
        private readonly Workbook workbook;
        private readonly Worksheet sheet;

        internal Range(Workbook workbook, Worksheet sheet, int row, int column)
        {
            this.workbook = workbook;
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        internal int Row { get; }
        internal int Column { get; }

        private IRow GetRow(bool create)
        {
            IRow row = sheet.Sheet.GetRow(Row - 1);
            if (row == null && create)
                row = sheet.Sheet.CreateRow(Row - 1);
            return row;
        }

        private ICell GetCell(bool create)
        {
            IRow row = GetRow(create);
            if (row == null)
                return null;
            ICell cell = row.GetCell(Column - 1);
            if (cell == null && create)
                cell = row.CreateCell(Column - 1);
            return cell;
        }

        public object Value2
        {
            get
            {
                ICell cell = GetCell(false);
                return cell == null ? null : Cells.Get(cell);
            }
            set
            {
                Cells.Set(GetCell(true), value);
                workbook.Touch();
            }
        }

        public double RowHeight
        {
            get
            {
                IRow row = GetRow(false);
                return row == null ? sheet.Sheet.DefaultRowHeightInPoints : row.HeightInPoints;
            }
            set
            {
                GetRow(true).HeightInPoints = (float)value;
                workbook.Touch();
            }
        }
    }

    internal static class Cells
    {
        internal static object Get(ICell cell)
        {
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        internal static void Set(ICell cell, object value)
        {
            if (value == null)
                cell.SetCellType(CellType.Blank);
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is DateTime)
                cell.SetCellValue(((DateTime)value).ToOADate());
            else if (value is string)
                cell.SetCellValue((string)value);
            else if (value is IConvertible && IsNumber(value))
                cell.SetCellValue(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
            else
                cell.SetCellValue(value.ToString());
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }
    }
}
