using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using MessageLogger = Valnoria.Utils.MessageLogger;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;
using Valnoria.BusinessObjects;

//Main Excel UTIL
namespace Valnoria.LightRidge.ExcelWrapper
{
	public class SymExcelWrapper : IDisposable
	{
		private Microsoft.Office.Interop.Excel.ApplicationClass _excelApp;
		private string _excelAppPath;
		private Hashtable _workIndexHash = new Hashtable();


		public SymExcelWrapper( string excelAppPath )
		{
			_excelAppPath = excelAppPath;
		}

		public string ExcelAppPath
		{
			get { return _excelAppPath; }
			set { _excelAppPath = value; }
		}

		public void OpenWorkBook( string workBook )
		{
			// createdApplication is set only when this call created the application, so a failure tears down
			// Excel only in that case and leaves an instance created by an earlier call running.
			bool createdApplication = false;
			try
			{
				if ( _excelApp == null )
				{
					createdApplication = true;

					// The ids of every EXCEL process running before the application object is
					// created are recorded, so that the one process that appears afterwards can be
					// told apart from instances that were already open.
					var processes = Process.GetProcessesByName( "EXCEL" );
					ArrayList existingProcesseIds = new ArrayList();
					foreach ( var pr in processes )
					{
						existingProcesseIds.Add( pr.Id );
					}

					//First create Excel
					_excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
				
					var processesAfter = Process.GetProcessesByName( "EXCEL" );
					// Only the first EXCEL process whose id was not in the earlier snapshot is
					// passed to ExcelAutoClose.exe, which is started from the application's
					// startup folder with that process id as its only argument.
					foreach ( var pr in processesAfter )
					{
						if ( !existingProcesseIds.Contains( pr.Id ) )
						{
							var autoClose = new ProcessStartInfo( System.Windows.Forms.Application.StartupPath + "\\ExcelAutoClose.exe" );
							autoClose.Arguments = pr.Id.ToString();
							Process.Start( autoClose );
							break;
						}
					}

					// Setting IgnoreRemoteRequests can throw on some hosts, and a failure here is
					// ignored so that opening the workbook still goes on.
					try
					{
						_excelApp.IgnoreRemoteRequests = true;
					}
					catch ( Exception e )
					{}
					// The Excel 4 macro defines the name PARENT_NAME in the new application
					// instance; Terminate later defines PARENT_STATUS the same way before
					// quitting.
					string macro = "SET.NAME(\"PARENT_NAME\", \"ZEUS\" )";
					_excelApp.ExecuteExcel4Macro( macro );

				}
				// Only workbooks ending in ".xlsb" are recorded in the index table, and the check
				// is case-sensitive, so ".XLSB" falls through to the ".xll" test.
				if ( workBook.EndsWith( ".xlsb" ) )
				{
					// A workbook already in the table keeps its first index; repeated calls with
					// the same name add nothing and do not change the calculation settings.
					if ( !_workIndexHash.ContainsKey( workBook ) )
					{
						// Calculation is switched to manual with a single iteration before the
						// workbook is recorded, so later writes into cells do not trigger a full
						// recalculation.
						_excelApp.MaxIterations = 1;
						_excelApp.Calculation = XlCalculation.xlCalculationManual;
						_excelApp.Workbooks.Open( System.IO.Path.Combine( _excelAppPath, workBook ) );
						// The stored index is the value of Workbooks.Count once the workbook is
						// open; every later lookup by workbook name goes through this table, so a
						// name not added here makes those lookups fail.
						_workIndexHash.Add( workBook, _excelApp.Workbooks.Count );
					}
				}
				else if ( workBook.EndsWith( ".xll" ) )
				{
					bool alreadyRegistered = false;
					string s = "\r\n";
					// Add-ins are indexed from 1 up to and including Count, matching the one-based
					// COM collection.
					for ( int i = 1; i <= _excelApp.AddIns.Count; i++ )
					{
						AddIn addin = _excelApp.AddIns[ i ];
						string installationStatus = addin.Installed.ToString( SymConverter.Culture );
						string path = addin.Path;
						string assemblyName = addin.Name;
						s = s + assemblyName + "\r\n ";
						// The add-in name is compared with the whole given string, ignoring case,
						// so the caller has to pass the bare add-in file name rather than a full
						// path.
						if ( assemblyName.ToUpper() == workBook.ToUpper() )
						{
							// Turning Installed off and back on reloads an add-in that is already
							// installed before it is registered again.
							addin.Installed = false;
							addin.Installed = true;
							_excelApp.RegisterXLL( assemblyName );
							alreadyRegistered = true;
						}
					}
					// An add-in Excel does not know yet is registered from the model folder, where
					// the workbooks are opened from.
					if ( !alreadyRegistered )
						_excelApp.RegisterXLL( System.IO.Path.Combine( _excelAppPath, workBook ) );
				}
			}
			catch ( Exception exception )
			{
				// Debug.Assert only shows its dialog in debug builds; the log entry below is what
				// records the failure in release builds.
				Debug.Assert( false, "Excel Unable to open " + workBook + ":" + exception.Message, exception.StackTrace );
				MessageLogger.Logger.LogMessage( typeof( SymExcelWrapper ), "Excel Unable to open " + workBook + ":" + exception.Message + exception.StackTrace, MessageLogger.Logger.Level.High );
				if ( createdApplication )
					Terminate();
			}
		}

		public void SaveAndCloseWorkBook( string workBookFileName )
		{
			try
			{
				// A name not in the table makes the unboxing cast throw, and the empty catch turns
				// that into a silent no-op.
				int index = ( int )_workIndexHash[ workBookFileName ];

				_excelApp.Workbooks[ index ].Save();
				_excelApp.Workbooks[ index ].Close( false, Type.Missing, Type.Missing );
				// The entry is removed only after Save and Close succeed; if either throws, the
				// name stays in the table.
				_workIndexHash.Remove( workBookFileName );
				// Closing renumbers the workbooks opened after this one, so their recorded
				// indices move down by one.
				foreach ( string name in new ArrayList( _workIndexHash.Keys ) )
					if ( ( int )_workIndexHash[ name ] > index )
						_workIndexHash[ name ] = ( int )_workIndexHash[ name ] - 1;
			}
			catch
			{}
		}

		/// <summary>
		/// Save all the workbooks that are open
		/// </summary>
		public void SaveAllWorkBooks()
		{
			if ( _excelApp == null ) return;
			// Only workbooks recorded by OpenWorkBook are saved; other open workbooks and add-ins
			// are left alone.
			foreach ( int workbookIndex in _workIndexHash.Values )
			{
				_excelApp.Workbooks[ workbookIndex ].Save();
			}
		}

		/// <summary>
		/// Close All Workbooks
		/// </summary>
		public void CloseAllWorkBooks()
		{
			if ( _excelApp == null ) return;
			try
			{
				// Workbooks are closed from the highest index down to 1, because closing one
				// renumbers every workbook after it; counting upwards would skip entries.
				int workBookIndex = _excelApp.Workbooks.Count;
				while ( workBookIndex > 0 )
				{
					// Passing false for SaveChanges discards unsaved edits, so SaveAllWorkBooks
					// has to run first when changes must be kept.
					_excelApp.Workbooks[ workBookIndex ].Close( false, Type.Missing, Type.Missing );
					workBookIndex--;
				}
				// No recorded workbook is open any more, so OpenWorkBook opens them again.
				_workIndexHash.Clear();
			}
			catch
			{}
		}

		/// <summary>
		/// Return a ZEUS acceptable graphic
		/// </summary>
		/// <param name="workBooks"></param>
		/// <param name="sheetNames"></param>
		/// <param name="chartNames"></param>
		public Image[] GetCharts( string[] workBooks, string[] sheetNames, string[] chartNames )
		{
			if ( _excelApp == null ) return null;
			// All three arrays must have the same length; otherwise null is returned and no chart
			// is copied.
			if ( workBooks.Length == sheetNames.Length && workBooks.Length == chartNames.Length )
			{
				int len = sheetNames.Length;
				Image[] retValue = new Image[ len ];
				for ( int i = 0; i < len; i++ )
					retValue[ i ] = GetChart( workBooks[ i ], sheetNames[ i ], chartNames[ i ] );

				return retValue;
			}
			return null;
		}

		/// <summary>
		/// Return a ZEUS acceptable graphic
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="chartName"></param>
		public Image GetChart( string workBook, string chartName )
		{
			if ( _excelApp == null ) return null;
			return GetChart( workBook, null, chartName, false );
		}

		/// <summary>
		/// Return a ZEUS acceptable graphic
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="sheetName"></param>
		/// <param name="chartName"></param>
		public Image GetChart( string workBook, string sheetName, string chartName )
		{
			if ( _excelApp == null ) return null;
			// A null or blank sheet name means the chart is a chart sheet of the workbook rather
			// than a shape embedded in a worksheet.
			if ( sheetName == null ) return GetChart( workBook, chartName );
			if ( sheetName.Trim() == "" ) return GetChart( workBook, chartName );
			return GetChart( workBook, sheetName, chartName, true );
		}

		/// <summary>
		/// Return a ZEUS acceptable graphic
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="sheetName"></param>
		/// <param name="chartName"></param>
		/// <param name="isEmbeddedInSheet"></param>
		/// <returns></returns>
		private Image GetChart( string workBook, string sheetName, string chartName, bool isEmbeddedInSheet )
		{
			if ( _excelApp == null ) return null;
			try
			{
				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				Sheets sheets = workBookRef.Worksheets;
				Bitmap retValue = null;

				if ( isEmbeddedInSheet )
				{
					Worksheet worksheet = ( Worksheet )sheets[ sheetName ];
					// Shapes are indexed from 1 to Count. Every shape with the given name is
					// copied, so when names repeat the last match is what ends up on the
					// clipboard.
					for ( int i = 1; i <= worksheet.Shapes.Count; i++ )
					{
						Microsoft.Office.Interop.Excel.Shape shape = worksheet.Shapes.Item( i );
						// A shape whose Name or CopyPicture throws is skipped so the loop
						// continues with the other shapes.
						try
						{
							if ( shape.Name == chartName )
							{
								shape.CopyPicture( XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlBitmap );
							}
						}
						catch
						{
						}
					}
				}
				else
				{
					Microsoft.Office.Interop.Excel.Chart chartRef = workBookRef.Charts[ chartName ] as Microsoft.Office.Interop.Excel.Chart;
					chartRef.CopyPicture( XlPictureAppearance.xlScreen, XlCopyPictureFormat.xlBitmap, XlPictureAppearance.xlScreen );
				}
				// The image is handed over through the system clipboard, so this has to run on a
				// thread that can use the Windows Forms clipboard, and it replaces whatever the
				// clipboard held.
				IDataObject dataObject = Clipboard.GetDataObject();
				// If no bitmap is on the clipboard, for example because no shape matched, null is
				// returned instead of throwing.
				if ( dataObject.GetDataPresent( DataFormats.Bitmap ) )
				{
					retValue = ( Bitmap )dataObject.GetData( DataFormats.Bitmap );
				}
				workBookRef = null;
				return retValue;
			}
			catch ( Exception exception )
			{
				Debug.Assert( false, exception.Message, exception.StackTrace );
				return null;
			}
		}

		/// <summary>
		/// Get Headers for a given Range,2-dim-array alway contains row and col headers,both. We are looking for header row,take first row,Strings are delimited by |
		/// </summary>
		/// <returns></returns>
		public string[] GetHeadersForRange( string workBook, string namedRange, out int maxRowCount, out int maxColCount )
		{
			maxRowCount = 0;
			maxColCount = 0;

			if ( _excelApp == null )
			{
				return new string[] { "" };
			}

			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			// The range is addressed as 'workbook'!name; the quotes allow spaces and other special
			// characters in the workbook name.
			Range range = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
			// Value2 of a multi-cell range is a one-based two-dimensional array, so the upper
			// bounds equal the row and column counts.
			Array arData = ( Array )range.Value2;
			int upperBound = arData.GetUpperBound( 1 );
			maxRowCount = arData.GetUpperBound( 0 );
			maxColCount = upperBound;
			String str = "";
			// Only the first row is read. Each cell becomes one segment joined with "|", and an
			// empty cell becomes a single space so that positions are kept; for example A, empty,
			// C gives "A| |C" and splits into three entries.
			for ( int j = 1; j <= upperBound; j++ )
			{
				if ( arData.GetValue( 1, j ) != null )
				{
					if ( str != "" )
					{
						str = str + "|" + arData.GetValue( 1, j ).ToString();
					}
					else
					{
						str = arData.GetValue( 1, j ).ToString();
					}
				}
				else
				{
					if ( str != "" )
					{
						str += "| ";
					}
					else
					{
						str = " ";
					}
				}
			}
			// A header text that itself contains "|" is split into more entries than there are
			// columns.
			string[] sRet = str.Split( '|' );
			range = null;
			workBookRef = null;
			return sRet;
		}

		public string[] GetHeadersForRange( string workBook, string namedRange, string orientation, out int maxRowCount, out int maxColCount )
		{
			maxRowCount = 0;
			maxColCount = 0;
			if ( _excelApp == null )
			{
				return new string[] { "" };
			}

			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			Range range = null;
			try
			{
				range = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
			}
			catch ( System.Runtime.InteropServices.COMException ex )
			{
			}
			Array arData = null;
			// A single-cell range returns a scalar from Value2 instead of an array. A string is
			// wrapped in a one-by-one array, but that array is zero-based, so its upper bounds are
			// 0 and the loops below, which start at 1, read nothing.
			if ( range.Value2.GetType() == typeof( string ) )
			{
				arData = Array.CreateInstance( typeof( string ), 1, 1 );
				arData.SetValue( range.Value2, 0, 0 );
			}
			else
				arData = ( Array )range.Value2;

			int upperBound = arData.GetUpperBound( 1 );
			maxRowCount = arData.GetUpperBound( 0 );
			maxColCount = upperBound;
			string str = "";
			// Orientation "R" takes the headers from the first row across the columns; any other
			// value takes them from the first column down the rows.
			if ( orientation == "R" )
			{
				for ( int j = 1; j <= upperBound; j++ )
				{
					if ( arData.GetValue( 1, j ) != null )
					{
						if ( str != "" )
						{
							str = str + "|" + arData.GetValue( 1, j ).ToString();
						}
						else
						{
							str = arData.GetValue( 1, j ).ToString();
						}
					}
					else
					{
						if ( str != "" )
						{
							str += "| ";
						}
						else
						{
							str = " ";
						}
					}
				}
			}
			else
			{
				for ( int j = 1; j <= maxRowCount; j++ )
				{
					if ( arData.GetValue( j, 1 ) != null )
					{
						if ( str != "" )
						{
							str = str + "|" + arData.GetValue( j, 1 ).ToString();
						}
						else
						{
							str = arData.GetValue( j, 1 ).ToString();
						}
					}
					else
					{
						if ( str != "" )
						{
							str += "| ";
						}
						else
						{
							str = " ";
						}
					}
				}
			}
			string[] sRet = str.Split( '|' );
			range = null;
			workBookRef = null;
			return sRet;
		}

		/// <summary>
		/// PutDataIntoNamedRange(): put data into workbook just below the given location
		/// </summary>
		/// <returns></returns>
		public bool PutDataIntoNamedRange( string workBook, string namedRange, string[ , ] data )
		{
			if ( _excelApp == null ) return false;
			bool retValue = false;
			try
			{
				_excelApp.MaxIterations = 1;
				_excelApp.Calculation = XlCalculation.xlCalculationManual;
				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				Range r = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				// The data is written starting one row below the named range. The written block
				// takes the size of the named range, not of the array, so the range and the array
				// should have the same dimensions.
				Range outRange = r.get_Offset( 1, 0 );
				outRange.Value2 = data;
				retValue = true;
				outRange = null;
				r = null;
				workBookRef = null;
				retValue = true;
			}
			catch
			{
				retValue = false;
			}
			return retValue;
		}
	

	

		public bool PutDataIntoNamedRange( string workBook, string namedRange, object[ , ] data )
		{
			if ( _excelApp == null ) return false;
			bool retValue = false;
			try
			{
				_excelApp.MaxIterations = 1;
				_excelApp.Calculation = XlCalculation.xlCalculationManual;

				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				Range r = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				Range outRange = r.get_Offset( 1, 0 );
				outRange.Value2 = data;
				retValue = true;
				outRange = null;
				r = null;
				workBookRef = null;
				retValue = true;
			}
			catch
			{
				retValue = false;
			}
			return retValue;
		}
		public bool PutDataIntoNamedRange( string workBook, string namedRange, string orientation, string[ , ] data )
		{
			if ( _excelApp == null ) return false;
			bool retValue = false;

			try
			{
				_excelApp.MaxIterations = 1;
				_excelApp.Calculation = XlCalculation.xlCalculationManual;

				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				Range initRange = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				Range outRange = null;
				// "R" writes one row below the name, "C" one column to the right and "R/C" one row
				// down and one column right, so the header row, column or both are skipped. Any
				// other value leaves outRange null, the assignment throws, and false is returned.
				if ( orientation == "R" )
				{
					outRange = initRange.get_Offset( 1, 0 );
				}
				else if ( orientation == "C" )
				{
					outRange = initRange.get_Offset( 0, 1 );
				}
				else if ( orientation == "R/C" )
				{
					outRange = initRange.get_Offset( 1, 1 );
				}
				outRange.Value2 = data;
				retValue = true;
				outRange = null;
				initRange = null;
				workBookRef = null;
				retValue = true;
			}
			catch
			{
				retValue = false;
			}
			return retValue;
		}

		public bool PutDataIntoNamedRange( string workBook, string namedRange, string orientation, object[ , ] data )
		{
			if ( _excelApp == null ) return false;
			bool retValue = false;
			try
			{
				Range initRange = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				Range outRange = null;
				// Unlike the other overloads, this one does not look the workbook up in the index
				// table, so it also works for a workbook that OpenWorkBook never recorded.
				_excelApp.MaxIterations = 1;
				_excelApp.Calculation = XlCalculation.xlCalculationManual;

				if ( orientation == "R" )
				{
					outRange = initRange.get_Offset( 1, 0 );
				}
				else if ( orientation == "C" )
				{
					outRange = initRange.get_Offset( 0, 1 );
				}
				else if ( orientation == "R/C" )
				{
					outRange = initRange.get_Offset( 1, 1 );
				}
				outRange.Value2 = data;
				retValue = true;
				outRange = null;
				initRange = null;
				retValue = true;
			}
			catch
			{
				retValue = false;
			}
			return retValue;
		}

		public Image GetDataFromNamedRangeAsImage( string workBook, string namedRange )
		{
			if ( _excelApp == null ) return null;
			Bitmap bmp = null;
			try
			{
				//Work Book
				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];

				Range range = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				if ( range != null )
				{
					// Range.Copy puts the cells on the clipboard; only when a bitmap format is
					// offered among the copied formats is an image returned, otherwise the result
					// is null.
					range.Copy( Type.Missing );

					IDataObject dataObject = Clipboard.GetDataObject();
					if ( dataObject.GetDataPresent( DataFormats.Bitmap ) )
					{
						bmp = ( Bitmap )dataObject.GetData( DataFormats.Bitmap );
					}
					return bmp;
				}
				return null;
			}
			catch ( Exception exception )
			{
				Debug.Assert( false, exception.Message, exception.StackTrace );
				MessageLogger.Logger.LogMessage( typeof( SymExcelWrapper ), exception.Message, MessageLogger.Logger.Level.High );
				return null;
			}
		}

		/// <summary>
		///  Get Data From Any Range in Excel as an Object Array.This can be direcly used by any Zeuc Charting functions.
		/// Empty cells are returned as empty strings
		/// orientations of data from worksheet are row,col and row/col
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="namedRange"></param>
		/// <param name="orientation"></param>
		/// <returns></returns>
		public object[ , ] GetDataFromNamedRangeAsObjectArray( string workBook, string namedRange, string orientation )
		{
			if ( _excelApp == null ) return null;
			object[ , ] objArrayReturn = null;
			try
			{
				//Get the specific range as defined by the clent which is defined as a name
				Range rangeProp = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
				Range rangeActual = null;

				// The offset follows the same rule as PutDataIntoNamedRange: "R" skips one row,
				// "C" one column and "R/C" both; any other orientation returns null.
				if ( orientation == "R" )
				{
					rangeActual = rangeProp.get_Offset( 1, 0 );
				}
				else if ( orientation == "C" )
				{
					rangeActual = rangeProp.get_Offset( 0, 1 );
				}
				else if ( orientation == "R/C" )
				{
					rangeActual = rangeProp.get_Offset( 1, 1 );
				}

				if ( rangeActual != null )
				{
					Array array = ( Array )( rangeActual.Value2 );
					// The upper bounds of the one-based array are the row and column counts, so a
					// 3 by 4 range gives a zero-based 3 by 4 result filled from array indices 1..3
					// and 1..4.
					int rowCount = array.GetUpperBound( 0 );
					int colCount = array.GetUpperBound( 1 );

					objArrayReturn = new object[ rowCount, colCount ];

					for ( int rowIndex = 0; rowIndex < rowCount; rowIndex++ )
					{
						for ( int colIndex = 0; colIndex < colCount; colIndex++ )
						{
							if ( array.GetValue( rowIndex + 1, colIndex + 1 ) != null )
							{
								objArrayReturn[ rowIndex, colIndex ] = array.GetValue( rowIndex + 1, colIndex + 1 );

							}
							else
							{
								// Empty cells become "" so that callers never see null inside the
								// returned array.
								objArrayReturn[ rowIndex, colIndex ] = "";
							}
						}
					}
				}

				rangeProp = null;
				rangeActual = null;
			}
			catch ( Exception eX )
			{
				objArrayReturn = null;
			}
			return objArrayReturn;
		}

		/// <summary>
		/// Gets an individual cell and its data, based on Cell Name
		/// </summary>
		/// <param name="cellName"></param>
		/// <returns></returns>
		public string GetDataFromCell( string workBook, string cellName )
		{
			if ( _excelApp == null ) return "";
			//1.Copy Data From Wookbook into a string//
			string retValue = "";
			try
			{
				//Get the specific range as defined by the clent which is defined as a name
				Range range = _excelApp.get_Range( "'" + workBook + "'!" + cellName, Type.Missing );
				// The value is converted with ToString, so numbers and dates come back as strings
				// formatted in the current culture.
				if ( range.Value2 != null )
					retValue = range.Value2.ToString();
				else
					retValue = "";
				range = null;
			}
			catch ( Exception ex )
			{
				MessageLogger.Logger.LogMessage( "READ ERROR into \r\n WorkBookName : " + workBook + "\r\n CELL Name:" + cellName + "\r\n--------", MessageLogger.Logger.Level.High );
				retValue = "";
			}

			return retValue;
		}

		/// <summary>
		/// Puts data into an individual cell, based on Cell Name
		/// </summary>
		/// <param name="cellName"></param>
		/// <returns></returns>
		public bool PutDataToCell( string workBook, string cellName, object[ , ] data )
		{
			if ( _excelApp == null ) return false;
			bool retValue = false;
			try
			{
				_excelApp.MaxIterations = 1;
				_excelApp.Calculation = XlCalculation.xlCalculationManual;

				//Get the specific range as defined by the clent which is defined as a name
				Range range = _excelApp.get_Range( "'" + workBook + "'!" + cellName, Type.Missing );
				// Value2 is set to the whole array, so a named range wider than one cell receives
				// the whole block.
				range.Value2 = data;
				retValue = true;
				range = null;
			}
			catch ( Exception ex )
			{
				MessageLogger.Logger.LogMessage( "WRITE ERROR into \r\n WorkBookName : " + workBook + "\r\n CELL Name: " + cellName + "\r\n--------", MessageLogger.Logger.Level.High );
				retValue = false;
			}

			return retValue;
		}

		/// <summary>
		/// Get All NamedRanges In Excel file and return them as a string array..By This we can also check if any named range is missing and if required add it
		/// before exporting the excel to server
		/// </summary>
		/// <param name="workBook"></param>
		/// <returns></returns>
		public string[] GetAllNamedRanges( string workBook )
		{
			if ( _excelApp == null ) return null;
			try
			{
				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				ArrayList list = new ArrayList();
				// The result has one slot per workbook name and is filled after sorting, so names
				// come back in ascending order.
				string[] sRanges = new string[ workBookRef.Names.Count ];
				Names names = workBookRef.Names;
				object missingValue = Missing.Value;
				for ( int i = 0; i < names.Count; i++ )
				{
					// The Names collection is one-based, hence i + 1.
					list.Add( names.Item( ( i + 1 ), missingValue, missingValue ).Name );
				}
				list.Sort();
				for ( int i = 0; i < names.Count; i++ )
				{
					sRanges[ i ] = ( string )list[ i ];
				}
				workBookRef = null;
				return sRanges;
			}
			catch ( Exception e )
			{
				return null;
			}
		}

		/// <summary>
		/// Get All NamedRanges In Excel file which start with a given string and return them as a string array..By This we can also check if any named range is missing and if required add it
		/// before exporting the excel to server
		/// </summary>
		/// <param name="workBook"></param>
		/// <returns></returns>
		public string[] GetAllNamedRanges( string workBook, string startsWith )
		{
			if ( _excelApp == null ) return null;
			try
			{
				Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
				ArrayList list = new ArrayList();
				int count = workBookRef.Names.Count;
				Names names = workBookRef.Names;
				object missingValue = Missing.Value;
				for ( int i = 0; i < count; i++ )
				{
					string str = names.Item( ( i + 1 ), missingValue, missingValue ).Name;
					// StartsWith uses the current culture and is case-sensitive.
					if ( str.StartsWith( startsWith ) )
						list.Add( str );
				}
				list.Sort();
				int len = list.Count;
				string[] sRanges = new string[ len ];
				for ( int i = 0; i < len; i++ )
				{
					sRanges[ i ] = ( string )list[ i ];
				}
				workBookRef = null;
				return sRanges;
			}
			catch ( Exception e )
			{
				return null;
			}
		}

		/// <summary>
		/// Function to execute the macro on the application.
		/// </summary>
		/// <param name="workBook">the workbook holding the macro</param>
		/// <param name="function">Macro name</param>
		public void ExecuteMacro( string workBook, string function )
		{
			if ( _excelApp == null ) return;
			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			// The macro is called as 'workbook'!macro, so a macro of the same name in another open
			// workbook is not picked by mistake.
			RunMacro( _excelApp, new object[ ] { "\'" + workBook + "\'!" + function } );
			workBookRef = null;
		}

		/// <summary>
		/// Function to execute the macro on the application.
		/// </summary>
		/// <param name="workBook">the workbook holding the macro</param>
		/// <param name="function">Macro name</param>
		/// <param name="functionparams">Macro arguments</param>
		public void ExecuteMacro( string workBook, string function, object[ ] functionparams )
		{
			if ( _excelApp == null ) return;

			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			// Slot 0 holds the qualified macro name and the caller's arguments follow from slot 1,
			// which is the argument layout Application.Run expects.
			object[ ] oRunArgs = new object[ functionparams.Length + 1 ];
			for ( int i = 0; i < oRunArgs.Length; i++ )
			{
				if ( i == 0 )
					oRunArgs[ i ] = "\'" + workBook + "\'!" + function;
				else
					oRunArgs[ i ] = functionparams[ i - 1 ];
			}
			// The workbook is activated before the run so that a macro relying on the active
			// workbook works on this one.
			workBookRef.Activate();
			RunMacro( workBookRef.Application, oRunArgs );
			workBookRef = null;
		}

		private void RunMacro( object oApp, Object[ ] oRunArgs )
		{
			if ( _excelApp == null ) return;
			try
			{
				MemberInfo aInfo = oApp.GetType().GetMethod( "Run" );
				// Run is invoked late-bound, which passes any number of arguments without filling
				// the optional parameters. Exceptions from the macro are caught and dropped, so
				// the caller cannot tell whether it ran.
				oApp.GetType().InvokeMember( "Run",
					  System.Reflection.BindingFlags.InvokeMethod,
					  null,
					  oApp,
					  oRunArgs );
			}
			catch ( Exception ex )
			{
			}
		}

		public void Terminate()
		{
			if ( _excelApp != null )
			{
				try
				{
					_excelApp.IgnoreRemoteRequests = false;

				}
				catch
				{}
				// PARENT_STATUS is set to CLOSED before the workbooks are closed, while the
				// application can still run macros.
				string macro = "SET.NAME(\"PARENT_STATUS\", \"CLOSED\" )";
				_excelApp.ExecuteExcel4Macro( macro );

				// Workbooks are closed without saving before Quit, so the application does not
				// stop to ask whether to save changes.
				CloseAllWorkBooks();
				_excelApp.Quit();
				// The COM reference is released and the field cleared, so a second call to
				// Terminate or Dispose does nothing.
				if ( Marshal.IsComObject( _excelApp ) ) Marshal.ReleaseComObject( _excelApp );
				_excelApp = null;
				// Collecting, waiting for finalizers and collecting again releases the runtime
				// wrappers still holding Excel objects, which would otherwise keep the EXCEL
				// process alive after Quit.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
			}
		}

		/// <summary>
		/// Show / Hide Excel...
		/// </summary>
		/// <param name="visibleFlag"></param>
		public void ShowWindow( bool visibleFlag )
		{
			if ( _excelApp == null ) return;
			_excelApp.Visible = visibleFlag;
		}

		/// <summary>
		/// GetColHeaders:Retreive column headers in Excel with names and names will delightedly shown rotated..extract properly
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="namedRange"></param>
		/// <param name="orientation"></param>
		/// <param name="maxColCount"></param>
		/// <returns>ArrayList</returns>
		public ArrayList GetColHeaders( string workBook, string namedRange, string orientation, out int maxColCount )
		{
			maxColCount = 0;
			if ( _excelApp == null )
			{
				return new ArrayList();
			}
			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			ArrayList list = new ArrayList();
			Range range = null;
			try
			{
				range = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
			}
			catch ( System.Runtime.InteropServices.COMException ex )
			{
			}
			Array arData = null;
			if ( range.Value2.GetType() == typeof( string ) )
			{
				arData = Array.CreateInstance( typeof( string ), 1, 1 );
				arData.SetValue( range.Value2, 0, 0 );
			}
			else
				arData = ( Array )range.Value2;

			// The first column is treated as the row label column and skipped, so a range five
			// columns wide reports four column headers taken from columns 2 to 5 of the first row.
			int upperBound = arData.GetUpperBound( 1 ) - 1;
			maxColCount = upperBound;
			if ( orientation == "C" || orientation == "R" )//col
			{
				for ( int i = 2; i <= maxColCount + 1; i++ )
				{
					object valueString = arData.GetValue( 1, i );
					if ( valueString != null )
					{

						// Only the text after the last "." is kept, so "Sales.Region.East" gives
						// "East" and a value without a dot is kept whole.
						string[] strArr = valueString.ToString().Split( '.' );
						string s = strArr[ strArr.Length - 1 ].ToString( SymConverter.Culture );
						list.Add( s );
					}
					else
					{
						list.Add( "" );
					}
				}
			}
			else//row
			{

			}
			range = null;
			workBookRef = null;
			return list;
		}

		/// <summary>
		/// GetRowHeaders:Retreive Row headers in Excel with names and names will delightedly shown rotated..extract properly
		/// </summary>
		/// <param name="workBook"></param>
		/// <param name="namedRange"></param>
		/// <param name="orientation"></param>
		/// <param name="maxRowCount"></param>
		/// <returns>ArrayList</returns>
		public ArrayList GetRowHeaders( string workBook, string namedRange, string orientation, out int maxRowCount )
		{
			maxRowCount = 0;
			if ( _excelApp == null )
			{
				return new ArrayList();
			}
			Workbook workBookRef = _excelApp.Workbooks[ ( int )_workIndexHash[ workBook ] ];
			ArrayList list = new ArrayList();
			Range range = null;
			try
			{
				range = _excelApp.get_Range( "'" + workBook + "'!" + namedRange, Type.Missing );
			}
			catch ( System.Runtime.InteropServices.COMException ex )
			{
			}
			Array arData = null;
			if ( range.Value2.GetType() == typeof( string ) )
			{
				arData = Array.CreateInstance( typeof( string ), 1, 1 );
				arData.SetValue( range.Value2, 0, 0 );
			}
			else
				arData = ( Array )range.Value2;

			// The first row is treated as the header row and skipped, so a range six rows high
			// reports five row headers taken from rows 2 to 6 of the first column.
			maxRowCount = arData.GetUpperBound( 0 ) - 1;
			if ( orientation == "C" || orientation == "R" )//col
			{
				for ( int i = 2; i <= maxRowCount + 1; i++ )
				{
					object valueString = arData.GetValue( i, 1 );
					if ( valueString != null )
					{

						string[] strArr = valueString.ToString().Split( '.' );
						string s = strArr[ strArr.Length - 1 ].ToString( SymConverter.Culture );
						list.Add( s );
					}
					else
					{
						list.Add( "" );
					}
				}
			}
			else//row
			{

			}
			range = null;
			workBookRef = null;
			return list;
		}

		/// <summary>
		/// For all empty destination data put in source data.
		/// </summary>
		/// <param name="srcData"></param>
		/// <param name="targetData"></param>
		/// <returns></returns>
		public bool CopyArrayData( string[ , ] srcData, string[ , ] targetData, string namedRange, string WorkBookName )
		{
			try
			{
				// The loops use the bounds of targetData, so srcData must be at least as large in
				// both dimensions or an index error ends the copy and false is returned.
				int lastRow = targetData.GetUpperBound( 0 );
				int lastColumn = targetData.GetUpperBound( 1 ); ;

				for ( int i = 0; i <= lastRow; i++ )
				{
					for ( int j = 0; j <= lastColumn; j++ )
					{
						string sourceValue = srcData[ i, j ];
						string destData = targetData[ i, j ];

						// A target cell counts as empty when it is null, "" or the two-character
						// text of a pair of double quotes; only such cells are filled and filled
						// cells are never overwritten.
						if ( destData == null || destData == "" || destData == "\"\"" )
						{
							if ( sourceValue != null && sourceValue != "" )
							{
								targetData[ i, j ] = sourceValue;
								MessageLogger.Logger.LogMessage( "Engine Extract Input GOOD VALUE \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

							}
							else
							{ targetData[ i, j ] = ""; }
						}
					}
				}
				return true;

			}
			catch
			{
				MessageLogger.Logger.LogMessage( "Engine Extract Input ERROR \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

				return false;

			}
		}
	

		/// <summary>
		/// For all empty destination data put in source data.
		/// </summary>
		/// <param name="srcData"></param>
		/// <param name="targetData"></param>
		/// <returns></returns>
		public bool CopyObjectArrayData( object[ , ] srcData, object[ , ] targetData, string namedRange, string WorkBookName )
		{
			try
			{
				int lastRow = targetData.GetUpperBound( 0 );
				int lastColumn = targetData.GetUpperBound( 1 ); ;

				for ( int i = 0; i <= lastRow; i++ )
				{
					for ( int j = 0; j <= lastColumn; j++ )
					{
						object sourceValue = srcData[ i, j ];
						string destData = null;

						// Target values are compared through ToString, so a numeric zero is not
						// empty and is kept.
						if ( targetData[ i, j ] != null )
							destData = targetData[ i, j ].ToString();
						else
							destData = "";

						if ( destData == null || destData == "" || destData == "\"\"" )
						{
							if ( sourceValue != null && sourceValue.ToString() != "" )
							{
								targetData[ i, j ] = sourceValue;
								MessageLogger.Logger.LogMessage( "Engine Extract Input GOOD VALUE \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

							}
							else
							{ targetData[ i, j ] = null; }
						}
					}
				}
				return true;

			}
			catch
			{
				MessageLogger.Logger.LogMessage( "Engine Extract Input ERROR \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

				return false;

			}
		}
	

		/// <summary>
		/// For all empty destination data put in source data By R/C Index
		/// </summary>
		/// <param name="srcData"></param>
		/// <param name="targetData"></param>
		/// <returns></returns>
		public bool CopyArrayData( string[ , ] srcData, string[ , ] targetData, string namedRange, string WorkBookName,string type )
		{
			try
			{
				// Only type "R/C" is handled; any other value returns false and leaves the target
				// untouched.
				if ( type == "R/C" )
				{
					int lastRow = targetData.GetUpperBound( 0 );
					int lastColumn = targetData.GetUpperBound( 1 ); ;

					// The loops stop one short of each upper bound, so the last row and the last
					// column of targetData are never filled.
					for ( int i = 0; i < lastRow; i++ )
					{
						for ( int j = 0; j < lastColumn; j++ )
						{
							// The source is read one row down and one column right of the target
							// cell, which skips the header row and column in srcData.
							string sourceValue = srcData[ i + 1, j + 1 ];
							string destData = targetData[ i, j ];

							// Here a single apostrophe, or an apostrophe between double quotes,
							// also counts as empty.
							if ( destData == null || destData == "" || destData == "\"'\"" || destData =="'")
							{
								if ( sourceValue != null && sourceValue != "" )
								{
									targetData[ i, j ] = sourceValue;
									MessageLogger.Logger.LogMessage( "Engine Extract Input GOOD VALUE \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

								}
								else
								{ targetData[ i, j ] = ""; }
							}
						}
					}
					return true;
				}
				return false;

			}
			catch
			{
				MessageLogger.Logger.LogMessage( "Engine Extract Input ERROR \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );
				return false;
			}
		}
			
		/// <summary>
		/// For all empty destination data put in source data.By Type
		/// </summary>
		/// <param name="srcData"></param>
		/// <param name="targetData"></param>
		/// <returns></returns>
		public bool CopyObjectArrayData( object[ , ] srcData, object[ , ] targetData, string namedRange, string WorkBookName, string type )
		{
			try
			{
				if ( type == "R/C" )
				{
					int lastRow = targetData.GetUpperBound( 0 );
					int lastColumn = targetData.GetUpperBound( 1 ); ;

					for ( int i = 0; i < lastRow; i++ )
					{
						for ( int j = 0; j < lastColumn; j++ )
						{
							// Unlike the string version, the source is shifted only by one column
							// and not by one row.
							object sourceValue = srcData[ i, j + 1 ];
							string destData = null;

							if ( targetData[ i, j ] != null )
								destData = targetData [ i, j ].ToString();
							else
								destData = "";

							if ( destData == null || destData == "" || destData == "\"'\"" || destData == "'" )
							{
								if ( sourceValue != null && sourceValue.ToString() != "" )
								{
									targetData[ i, j ] = sourceValue;
									MessageLogger.Logger.LogMessage( "Engine Extract Input GOOD VALUE \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

								}
								else
								{ targetData[ i, j ] = null; }
							}
						}
					}
					return true;
				}
				return false;

			}
			catch
			{
				MessageLogger.Logger.LogMessage( "Engine Extract Input ERROR \r\n Named Range:" + namedRange + "\r\n WorkBook:" + WorkBookName + "\r\n ------------- \r\n", MessageLogger.Logger.Level.High );

				return false;

			}
		}

		public void Dispose()
		{
			// Dispose quits Excel through Terminate, so the wrapper is unusable afterwards until
			// OpenWorkBook creates a new application.
			Terminate();
		}
	}
}
