/*
 * Public class with only an empty constructor; it holds no state or behavior.
 */
namespace Valnoria.LightRidge.HistorianConnect
{
    public class Enums
    {
        public Enums()
        {
        }
    }
}
