using Valnoria.LightRidge.BusinessObjects.Utilities;

namespace Valnoria.LightRidge.PEAdvisor.Global
{
	/// <summary>
	/// The deviation code of a property value that no limit check has flagged: the validator
	/// starts from ErrorCode.NONE and only sets a deviation flag when a limit is crossed.
	/// </summary>
	public class PropertyDeviation
	{
		public const ErrorCode NoLimitCheck = ErrorCode.NONE;
	}
}
