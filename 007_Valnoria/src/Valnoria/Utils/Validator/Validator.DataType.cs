using Valnoria.LightRidge.BusinessObjects;

namespace Valnoria.Utils.Validator
{
	/// <summary>
	/// The check of a typed value against a property's data type, looked up in the model.
	/// </summary>
	public partial class Validator
	{
		/// <summary>
		/// Checks newValue against the data type whose ID is dataTypeID: a number type
		/// (BELLATORNumber...) takes only numbers; text types and unknown IDs take anything.
		/// ErrorStatus is true when the value does not fit.
		/// </summary>
		public static ErrorInfo validateDataType(string dataTypeID, string newValue)
		{
			ErrorInfo errorInfo = new ErrorInfo();
			BELLATORDataType dataType = BELLATORModel.ChildModel.DataTypes.GetDataTypeObjByID(dataTypeID);
			if (dataType == null || dataType.Name == null)
				return errorInfo;
			if (dataType.Name.StartsWith("BELLATORNumber") && newValue != null && newValue.Trim() != "" && !IsNumber(newValue))
			{
				errorInfo.ErrorStatus = true;
				errorInfo.ErrorMsg = Valnoria.Utils.HeaderDispatcher.BELLATORHeaderText.GetHeaderString("SID_ENTER_NO");
				errorInfo.ErrorSource = dataType.Name;
			}
			return errorInfo;
		}
	}
}
