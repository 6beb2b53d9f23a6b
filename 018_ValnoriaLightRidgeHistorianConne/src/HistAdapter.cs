/*
 * Public class with only an empty constructor and no fields, state or methods.
 */
namespace Valnoria.LightRidge.HistorianConnect
{
	public class HistAdapter
	{
		public HistAdapter()
		{
		}
	}
}
