/*
 * Plain data holders that describe a printed page section: a header with its font and position,
 * and a table of label/value rows. PrintData owns one PrintDataTable, which holds an array of
 * PrintRow entries. Each row styles its label and value separately by width, color and font. The
 * header font is the only default here; the header text, table and rows stay null until a caller
 * assigns them.
 */
namespace Valnoria.LightRidge.PEAdvisor
{
	/// <summary>
	/// Header and table of rows to be printed.
	/// </summary>
	public class PrintData
	{
		private string header;
		private System.Drawing.Font headerPrintFont;
		private System.Drawing.Point location;

		/// <summary>
		/// Null until assigned through PrintDataTableObj, because the constructor creates only the
		/// header font.
		/// </summary>
		private PrintDataTable dataTable;

		public PrintData()
		{
			// Only the font gets a default (Arial, 14 points); Location starts at the default
			// Point, which is (0, 0).
			headerPrintFont = new System.Drawing.Font("Arial", 14);

		}

		public string HeaderName
		{
			get { return this.header; }
			set { this.header = value; }
		}

		public System.Drawing.Font HeaderPrintFont
		{
			get { return this.headerPrintFont; }
			set { this.headerPrintFont = value; }
		}

		public System.Drawing.Point Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		public PrintDataTable PrintDataTableObj
		{
			get { return this.dataTable; }
			set { this.dataTable = value; }
		}
	}

	public class PrintDataTable
	{
		/// <summary>
		/// No empty array is created here, so Rows is null until set, and code that walks it must
		/// handle that case.
		/// </summary>
		private PrintRow[] rows;

		public PrintDataTable()
		{

		}

		public PrintRow[] Rows
		{
			get{ return this.rows; }
			set{ this.rows = value; }
		}
	}

	public class PrintRow
	{
		/// <summary>
		/// The label and value widths are floats, and each is set on its own; with the defaults a
		/// row spans 100 + 400 = 500 units.
		/// </summary>
		private float labelWidth;
		private System.Drawing.Color labelForeColor;
		private string labelName;
		private System.Drawing.Font labelPrintFont;

		private float valueWidth;
		private System.Drawing.Color valueForeColor;
		private string valueName;
		private System.Drawing.Font valuePrintFont;

		public PrintRow()
		{
			// All defaults are fixed in the constructor: a 100-wide bold Tahoma 10 label and a
			// 400-wide Arial 10 value, both black with empty text.
			labelWidth = 100;
			labelForeColor = System.Drawing.Color.Black;
			labelName = "";
			labelPrintFont = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);

			valueWidth = 400;
			valueForeColor = System.Drawing.Color.Black;
			valueName = "";
			valuePrintFont = new System.Drawing.Font("Arial", 10);
		}

		public string LabelName
		{
			get {return this.labelName; }
			set {this.labelName = value; }
		}

		public string ValueName
		{
			get { return this.valueName; }
			set { this.valueName = value; }
		}

		public float LabelWidth
		{
			get { return this.labelWidth; }
			set { this.labelWidth = value; }
		}

		public float ValueWidth
		{
			get { return this.valueWidth; }
			set { this.valueWidth = value; }
		}


		public System.Drawing.Color LabelForeColor
		{
			get { return this.labelForeColor; }
			set { this.labelForeColor = value; }
		}

		public System.Drawing.Color ValueForeColor
		{
			get { return this.valueForeColor; }
			set { this.valueForeColor = value; }
		}

		public System.Drawing.Font LabelPrintFont
		{
			get{ return this.labelPrintFont; }
			set{ this.labelPrintFont = value; }
		}

		public System.Drawing.Font ValuePrintFont
		{
			get{ return this.valuePrintFont; }
			set{ this.valuePrintFont = value; }
		}

	}

}
