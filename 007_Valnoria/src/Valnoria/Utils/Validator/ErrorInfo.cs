namespace Valnoria.Utils.Validator
{
	/// <summary>
	/// Summary description for ErrorInfo.
	/// </summary>
	public class ErrorInfo
	{
		/// <summary>
		/// Plain holder for an error message, status, source and code; it has no behaviour of its
		/// own.
		/// </summary>
		public ErrorInfo()
		{
		}
				
		#region Declarations
		private string _errorMsg;
		/// <summary>
		/// Defaults to false until set, so a new instance reports no error.
		/// </summary>
		private bool _errorStatus;
		private string _errorSource;
		/// <summary>
		/// Defaults to zero until set.
		/// </summary>
		private int _errorCode;		
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets and Sets ErrorMsg.
		/// </summary>
		public string ErrorMsg
		{
			get
			{
				return _errorMsg;
			}
			set
			{
				_errorMsg = value;
			}
		}
		/// <summary>
		/// Gets and Sets ErrorStatus
		/// </summary>
		public bool ErrorStatus
		{
			get
			{
				return _errorStatus;
			}
			set
			{
				_errorStatus = value;
			}
		}
		/// <summary>
		/// Gets and Sets ErrorSource
		/// </summary>
		public string ErrorSource
		{
			get
			{
				return _errorSource;
			}
			set
			{
				_errorSource = value;
			}
		}
		/// <summary>
		/// Gets and Sets ErrorCode
		/// </summary>
		public int ErrorCode
		{
			get
			{
				return _errorCode;
			}
			set
			{
				_errorCode = value;
			}
		}		
		#endregion

	}
}
