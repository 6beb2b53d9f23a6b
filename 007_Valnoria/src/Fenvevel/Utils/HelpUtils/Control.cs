namespace Fenvevel.Utils.HelpUtils
{
	/// <summary>
	/// Holds the help settings of a control.
	/// </summary>
	public class Control
	{
		/// <summary>
		/// Child controls, matched by ControlName. The field is public, so XML serialization reads
		/// and writes it.
		/// </summary>
		public Control[] controls;
		private string _helpString;
		private string _helpKeyword;
		private string _controlName;

		/// <summary>
		/// A parameterless constructor is needed for XML deserialization.
		/// </summary>
		public Control()
		{
		}

		/// <summary>
		/// Gets and Sets ControlName
		/// </summary>
		public string ControlName
		{
			get
			{
				return _controlName;
			}
			set
			{
				_controlName = value;
			}
		}

		/// <summary>
		/// Gets and Sets HelpString
		/// </summary>
		public string HelpString
		{
			get
			{
				return _helpString;
			}
			set
			{
				_helpString = value;
			}
		}

		/// <summary>
		/// Gets and Sets HelpKeyword
		/// </summary>
		public string HelpKeyword
		{
			get
			{
				return _helpKeyword;
			}
			set
			{
				_helpKeyword = value;
			}
		}
	}
}
