// Stand-in for Microsoft.Office.Interop.Excel, the object model of the Excel host program
// (Application, Workbooks, Workbook, Sheets, Worksheet, Names, Range, ...). Only the members the
// Excel wrapper calls. Workbooks are real .xls/.xlsx files read, edited and saved through NPOI;
// a range is a named range or a cell address, optionally qualified as 'Book.xlsx'!Name. A formula
// cell is worked out by NPOI's formula evaluator when read. There is no macro language (of the
// Excel 4 macros only SET.NAME is run) and no picture rendering: Run, other macros, RegisterXLL
// and CopyPicture throw NotSupportedException.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135, xlCalculationSemiautomatic = 2 }
    public enum XlPictureAppearance { xlScreen = 1, xlPrinter = 2 }
    public enum XlCopyPictureFormat { xlBitmap = 2, xlPicture = -4147 }

    public interface Application { }

    [ProgId("Excel.Application")]
    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks;
        private readonly AddIns _addIns = new AddIns();

        public ApplicationClass() { _workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get { return _workbooks; } }
        public AddIns AddIns { get { return _addIns; } }
        public bool IgnoreRemoteRequests { get; set; }
        public int MaxIterations { get; set; }
        /// <summary>
        /// Only stored here: a formula is worked out whenever its cell is read, whatever the mode,
        /// unlike Excel, which recalculates by this setting.
        /// </summary>
        public XlCalculation Calculation { get; set; }
        public bool Visible { get; set; }

        /// <summary>A range given as [‘Book’!]Name or [‘Book’!][Sheet!]A1[:B2]; the book must be open.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell2 is ignored here, while Excel takes it as the far corner of the range; with no
            // quoted book, the book opened last serves as the active one.
            string text = Convert.ToString(Cell1);
            string book = null;
            if (text.StartsWith("'"))
            {
                int end = text.IndexOf("'!", 1, StringComparison.Ordinal);
                if (end < 0) throw new COMException("Bad range reference: " + text);
                book = text.Substring(1, end - 1);
                text = text.Substring(end + 2);
            }
            Workbook wb = book == null ? _workbooks.Active : _workbooks.Find(book);
            if (wb == null) throw new COMException("The workbook is not open: " + (book ?? "(none)"));
            return wb.Resolve(text);
        }

        private readonly Hashtable _macroNames = new Hashtable();

        /// <summary>
        /// Runs SET.NAME("name", value), which keeps a value under a name of the application;
        /// no other Excel 4 macro is run.
        /// </summary>
        public object ExecuteExcel4Macro(string String)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(String ?? "",
                "^\\s*SET\\.NAME\\(\\s*\"([^\"]*)\"\\s*,\\s*(\"([^\"]*)\"|[^)]*?)\\s*\\)\\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success) throw new NotSupportedException("Only SET.NAME is run by the Excel stand-in: " + String);
            _macroNames[m.Groups[1].Value] = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[2].Value.Trim();
            return true;
        }

        public object RegisterXLL(string Filename)
        {
            throw new NotSupportedException("Add-ins are not loaded by the Excel stand-in.");
        }

        public object Run(params object[] args)
        {
            throw new NotSupportedException("Macros are not run by the Excel stand-in.");
        }

        public void Quit()
        {
            // Books are closed here without saving or asking, where Excel asks about unsaved
            // changes while its alerts are on.
            for (int i = _workbooks.Count; i > 0; i--) _workbooks[i].Close(false, Type.Missing, Type.Missing);
        }
    }

    public class AddIn
    {
        public bool Installed { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    /// <summary>The add-ins known to the application (none are installed by the stand-in).</summary>
    public class AddIns : IEnumerable
    {
        private readonly ArrayList _items = new ArrayList();
        public int Count { get { return _items.Count; } }
        public AddIn this[object index] { get { return (AddIn)_items[Convert.ToInt32(index) - 1]; } }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>The open workbooks, numbered from 1 in the order they were opened.</summary>
    public class Workbooks : IEnumerable
    {
        private readonly ApplicationClass _app;
        private readonly ArrayList _items = new ArrayList();

        internal Workbooks(ApplicationClass app) { _app = app; }

        public int Count { get { return _items.Count; } }

        public Workbook this[object index]
        {
            get
            {
                if (index is string)
                {
                    Workbook wb = Find((string)index);
                    if (wb == null) throw new COMException("No open workbook " + index);
                    return wb;
                }
                int i = Convert.ToInt32(index);
                if (i < 1 || i > _items.Count) throw new COMException("No workbook at " + i);
                return (Workbook)_items[i - 1];
            }
        }

        /// <summary>Opens an .xls or .xlsx file.</summary>
        public Workbook Open(string Filename)
        {
            string path = System.IO.Path.GetFullPath(Filename);
            IWorkbook book;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                book = WorkbookFactory.Create(fs);
            Workbook wb = new Workbook(_app, book, path);
            _items.Add(wb);
            return wb;
        }

        internal Workbook Active { get { return _items.Count == 0 ? null : (Workbook)_items[_items.Count - 1]; } }

        internal Workbook Find(string name)
        {
            foreach (Workbook wb in _items)
                if (string.Equals(wb.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(wb.FullName, name, StringComparison.OrdinalIgnoreCase))
                    return wb;
            return null;
        }

        internal void Remove(Workbook wb) { _items.Remove(wb); }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    public class Workbook
    {
        private readonly ApplicationClass _app;
        private readonly IWorkbook _book;
        private readonly string _path;

        internal Workbook(ApplicationClass app, IWorkbook book, string path)
        {
            _app = app; _book = book; _path = path;
        }

        internal IWorkbook Book { get { return _book; } }

        public ApplicationClass Application { get { return _app; } }
        public string Name { get { return System.IO.Path.GetFileName(_path); } }
        public string FullName { get { return _path; } }
        public Sheets Worksheets { get { return new Sheets(this); } }
        public Sheets Charts { get { return new Sheets(this, true); } }
        public Names Names { get { return new Names(this); } }

        /// <summary>
        /// Empty here, unlike Excel: the book opened last stays the one get_Range uses when no book
        /// is named.
        /// </summary>
        public void Activate() { }

        public void Save()
        {
            using (FileStream fs = new FileStream(_path, FileMode.Create, FileAccess.Write))
                _book.Write(fs);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // Without a true SaveChanges the changes are dropped without asking, where Excel would
            // ask; Filename is ignored, where Excel uses it as the name to save under.
            if (SaveChanges is bool && (bool)SaveChanges) Save();
            _app.Workbooks.Remove(this);
        }

        /// <summary>A defined name, or a cell area such as Sheet1!A1:B2 (the first sheet when none is given).</summary>
        internal Range Resolve(string reference)
        {
            IName name = _book.GetName(reference);
            string formula = name != null ? name.RefersToFormula : reference;
            if (formula.StartsWith("=")) formula = formula.Substring(1);
            AreaReference area = new AreaReference(formula);
            CellReference first = area.FirstCell, last = area.LastCell;
            string sheetName = first.SheetName;
            // A reference with no sheet reads the first sheet here, where Excel uses the active
            // sheet.
            ISheet sheet = sheetName != null ? _book.GetSheet(sheetName) : _book.GetSheetAt(0);
            if (sheet == null) throw new COMException("No sheet " + sheetName);
            return new Range(sheet, first.Row, first.Col, last.Row - first.Row + 1, last.Col - first.Col + 1);
        }
    }

    /// <summary>The worksheets (or, for Charts, the chart sheets, of which NPOI sees none) of a workbook.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook _wb;
        private readonly bool _charts;

        internal Sheets(Workbook wb, bool charts = false) { _wb = wb; _charts = charts; }

        public int Count { get { return _charts ? 0 : _wb.Book.NumberOfSheets; } }

        public object this[object index]
        {
            get
            {
                if (_charts) throw new COMException("No chart sheet " + index);
                ISheet sheet = index is string ? _wb.Book.GetSheet((string)index) : _wb.Book.GetSheetAt(Convert.ToInt32(index) - 1);
                if (sheet == null) throw new COMException("No sheet " + index);
                return new Worksheet(sheet);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }
    }

    public class Worksheet
    {
        private readonly ISheet _sheet;
        internal Worksheet(ISheet sheet) { _sheet = sheet; }
        public string Name { get { return _sheet.SheetName; } }
        public Shapes Shapes { get { return new Shapes(); } }
    }

    /// <summary>The drawn objects of a sheet; NPOI gives the stand-in none to draw.</summary>
    public class Shapes
    {
        public int Count { get { return 0; } }
        public Shape Item(object Index) { throw new COMException("No shape " + Index); }
    }

    public class Shape
    {
        public string Name { get; set; }
        public void CopyPicture(object Appearance, object Format)
        {
            throw new NotSupportedException("Pictures are not drawn by the Excel stand-in.");
        }
    }

    public class Chart
    {
        public string Name { get; set; }
        public void CopyPicture(object Appearance, object Format, object Size)
        {
            throw new NotSupportedException("Pictures are not drawn by the Excel stand-in.");
        }
    }

    /// <summary>A defined name of a workbook (what the object model calls Name).</summary>
    public class DefinedName
    {
        internal DefinedName(string name, string refersTo) { Name = name; RefersTo = refersTo; }
        public string Name { get; private set; }
        public string RefersTo { get; private set; }
    }

    /// <summary>The defined names of a workbook, numbered from 1.</summary>
    public class Names
    {
        private readonly Workbook _wb;
        internal Names(Workbook wb) { _wb = wb; }

        public int Count { get { return _wb.Book.NumberOfNames; } }

        public DefinedName Item(object Index, object IndexLocal, object RefersTo)
        {
            IName n = Index is string ? _wb.Book.GetName((string)Index) : _wb.Book.GetNameAt(Convert.ToInt32(Index) - 1);
            if (n == null) throw new COMException("No name " + Index);
            return new DefinedName(n.NameName, "=" + n.RefersToFormula);
        }
    }

    /// <summary>A block of cells of one sheet.</summary>
    public class Range
    {
        private readonly ISheet _sheet;
        private readonly int _row, _col, _rows, _cols;

        internal Range(ISheet sheet, int row, int col, int rows, int cols)
        {
            _sheet = sheet; _row = row; _col = col; _rows = rows; _cols = cols;
        }

        public Range get_Offset(object RowOffset, object ColumnOffset)
        {
            return new Range(_sheet, _row + Convert.ToInt32(RowOffset), _col + Convert.ToInt32(ColumnOffset), _rows, _cols);
        }

        /// <summary>
        /// One cell: its value (double, string, bool or null). Several: an array indexed from 1
        /// by row and column. Setting a value fills the whole block; setting an array fills its
        /// cells from the top left, as far as both reach.
        /// </summary>
        public object Value2
        {
            get
            {
                if (_rows == 1 && _cols == 1) return Read(_row, _col);
                Array a = Array.CreateInstance(typeof(object), new int[] { _rows, _cols }, new int[] { 1, 1 });
                for (int r = 0; r < _rows; r++)
                    for (int c = 0; c < _cols; c++)
                        a.SetValue(Read(_row + r, _col + c), r + 1, c + 1);
                return a;
            }
            set
            {
                Array a = value as Array;
                for (int r = 0; r < _rows; r++)
                    for (int c = 0; c < _cols; c++)
                    {
                        if (a == null) { Write(_row + r, _col + c, value); continue; }
                        if (a.Rank != 2) throw new ArgumentException("A range takes a two-dimensional array.");
                        int ar = a.GetLowerBound(0) + r, ac = a.GetLowerBound(1) + c;
                        // Cells beyond the array keep their contents here, while Excel fills them
                        // with #N/A.
                        if (ar <= a.GetUpperBound(0) && ac <= a.GetUpperBound(1)) Write(_row + r, _col + c, a.GetValue(ar, ac));
                    }
            }
        }

        /// <summary>Puts the cells on the clipboard as tab-separated text.</summary>
        public object Copy(object Destination)
        {
            // Destination is ignored and only the values go on the clipboard, as text, where Excel
            // pastes the cells themselves at Destination when one is given.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int r = 0; r < _rows; r++)
            {
                for (int c = 0; c < _cols; c++)
                {
                    if (c > 0) sb.Append('\t');
                    sb.Append(Convert.ToString(Read(_row + r, _col + c)));
                }
                sb.Append("\r\n");
            }
            System.Windows.Forms.Clipboard.SetText(sb.ToString());
            return true;
        }

        private object Read(int row, int col)
        {
            IRow r = _sheet.GetRow(row);
            ICell cell = r == null ? null : r.GetCell(col);
            if (cell == null) return null;
            CellType type = cell.CellType == CellType.Formula ? _sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateFormulaCell(cell) : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                // An error cell gives null here, while Excel's Value2 gives an Int32 error code.
                default: return null;
            }
        }

        private void Write(int row, int col, object value)
        {
            IRow r = _sheet.GetRow(row) ?? _sheet.CreateRow(row);
            ICell cell = r.GetCell(col) ?? r.CreateCell(col);
            // A string is always stored as text here, so "=A1" or "12" stays text, while Excel
            // takes a leading = as a formula and a number-like string as a number.
            if (value == null) cell.SetCellType(CellType.Blank);
            else if (value is bool) cell.SetCellValue((bool)value);
            else if (value is string) cell.SetCellValue((string)value);
            else if (value is IConvertible && !(value is char)) cell.SetCellValue(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
            else cell.SetCellValue(value.ToString());
        }
    }
}
