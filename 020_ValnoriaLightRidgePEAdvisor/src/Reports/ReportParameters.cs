/*
 * Declares an empty internal report-parameter class: no fields, and its constructor does nothing.
 */
namespace Valnoria.LightRidge.PEAdvisor.Reports
{
	internal class ReportParameters
	{
		public ReportParameters()
		{
		}
	}
}
