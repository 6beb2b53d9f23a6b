using System;
using Microsoft.VisualBasic.FileIO;

namespace Valnoria.LightRidge.PEAdvisor.TestAutomation
{
	/// <summary>
	/// Reads a comma separated test data file one record at a time. Fields may be enclosed in
	/// double quotes (then they may hold commas).
	/// </summary>
	public class CSVParser : IDisposable
	{
		private TextFieldParser _parser;

		public CSVParser(string fileName)
		{
			_parser = new TextFieldParser(fileName);
			_parser.TextFieldType = FieldType.Delimited;
			_parser.SetDelimiters(",");
			_parser.HasFieldsEnclosedInQuotes = true;
		}

		/// <summary>The fields of the next record, or null at the end of the file.</summary>
		public string[] GetCSVLine()
		{
			if (_parser.EndOfData)
				return null;
			return _parser.ReadFields();
		}

		public void Dispose()
		{
			if (_parser != null)
			{
				_parser.Close();
				_parser = null;
			}
		}
	}
}
